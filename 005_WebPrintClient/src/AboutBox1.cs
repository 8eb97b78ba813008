/*
 * Builds the About dialog entirely in code: a label with the program name, the executing
 * assembly's version and a one-line purpose, and an OK button that closes the form.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WebPrintClient
{
    /// <summary>
    /// Help > About: the program's name, version and purpose.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            Text = "About WebPrint";
            Label info = new Label
            {
                Name = "lblInfo",
                Text = "WebPrint\r\nVersion " + Assembly.GetExecutingAssembly().GetName().Version +
                       "\r\n\r\nSends a printed fax to the fax server.",
                Location = new Point(12, 12),
                Size = new Size(300, 80)
            };
            // DialogResult OK closes the form when it is shown with ShowDialog; the Click handler
            // also closes it when it is shown with Show.
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(235, 100), Size = new Size(75, 23) };
            ok.Click += delegate { Close(); };
            Controls.Add(info);
            Controls.Add(ok);
            // Enter presses OK.
            AcceptButton = ok;
            ClientSize = new Size(324, 135);
            // The fixed border and the missing maximize and minimize boxes keep the hand-placed
            // controls inside the 324 by 135 client area.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
