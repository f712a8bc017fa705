// Stands in for MetroFramework (MetroModernUI), which cannot be had here:
// its controls, on the WinForms controls that Mono has.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroTextBox : TextBox
    {
    }

    public class MetroTile : Button
    {
    }

    public class MetroLabel : Label
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }
}
