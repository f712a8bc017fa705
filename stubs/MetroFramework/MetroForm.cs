// Stands in for MetroFramework (MetroModernUI), which cannot be had here:
// a Form that shows its Text as the title in the space left at the top.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font titleFont = new Font(Font.FontFamily, 18f))
            {
                TextRenderer.DrawText(e.Graphics, Text, titleFont, new Point(20, 20), ForeColor);
            }
        }
    }
}
