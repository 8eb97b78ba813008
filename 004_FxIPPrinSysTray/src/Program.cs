using System;
using System.Windows.Forms;

namespace FxIPPrinSysTray
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var tray = new SystemTray();
            // No form is passed, so the loop runs until Exit_Click calls Application.Exit.
            Application.Run();
        }
    }
}
