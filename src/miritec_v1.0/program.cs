/*
 * Enables visual styles, makes GDI text rendering the default and runs the main form's message
 * loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace miritec
{
    static class Program
    {
        /// <summary>
        /// Uygulamanın ana girdi noktası.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainForm());
        }
    }
}
