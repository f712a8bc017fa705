// Stands in for MetroFramework (MetroModernUI), which cannot be had here:
// the style manager that gives its Owner the colours of a theme and a style.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;

namespace MetroFramework
{
    public enum MetroColorStyle
    {
        Silver
    }

    public enum MetroThemeStyle
    {
        Light
    }
}

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component, ISupportInitialize
    {
        public MetroStyleManager(IContainer container)
        {
            container.Add(this);
        }

        public Form Owner { get; set; }
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            if (Owner == null) return;
            Owner.BackColor = Color.White;
            Owner.ForeColor = Color.Black;
            foreach (Control control in Owner.Controls)
            {
                if (control is MetroTile)
                {
                    control.BackColor = Color.Silver;
                }
            }
        }
    }
}
