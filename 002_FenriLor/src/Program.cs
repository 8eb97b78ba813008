/*
 * Passes the first real command-line argument, or an empty string, to ControllerApp.ReadRegistry,
 * which handles it and ends the process.
 */
using System;
using System.Windows.Forms;

namespace FenriLor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            String commandLineArgument = String.Empty;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            String[] arguments = Environment.GetCommandLineArgs();
            ControllerApp controllerApp = new ControllerApp();
            // arguments[0] is the executable path, so the ini path is at index 1.
            if (1 < arguments.Length)
            {
                commandLineArgument = arguments[1];
            }
            controllerApp.ReadRegistry(commandLineArgument);
            Application.Run();
        }
    }
}
