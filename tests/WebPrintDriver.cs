using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs WebPrint's Form1 in an application domain of its own, as WebPrint.exe runs: its config
    /// file is WebPrint.exe.config and FXServers.config lies beside it. The test calls it across the
    /// domains, on its own thread.
    /// </summary>
    public class WebPrintDriver : MarshalByRefObject
    {
        private Form form;
        private bool answered;

        public static WebPrintDriver Start(string file)
        {
            // As for a program, the folder ends with a separator: WebPrint appends file names to it.
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            AppDomain domain = AppDomain.CreateDomain("WebPrint", null, new AppDomainSetup
            {
                ApplicationBase = folder,
                ConfigurationFile = Path.Combine(folder, "WebPrint.exe.config")
            });
            WebPrintDriver driver = (WebPrintDriver)domain.CreateInstanceAndUnwrap(typeof(WebPrintDriver).Assembly.FullName, typeof(WebPrintDriver).FullName);
            driver.Open(file);
            return driver;
        }

        public static void Stop(WebPrintDriver driver)
        {
            AppDomain domain = driver.Domain();
            driver.Close();
            AppDomain.Unload(domain);
        }

        private AppDomain Domain()
        {
            return AppDomain.CurrentDomain;
        }

        private void Open(string file)
        {
            // As on Windows under a debugger: a control used from another thread than its own throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            form = new WebPrintClient.Form1(new[] { file });
            form.Show();
            Application.DoEvents();
        }

        private void Close()
        {
            if (!form.IsDisposed)
                form.Dispose();
        }

        private Control Find(string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        public string Text(string name)
        {
            return Find(name).Text;
        }

        public void SetText(string name, string text)
        {
            Find(name).Text = text;
        }

        public void Check(string name, bool value)
        {
            ((CheckBox)Find(name)).Checked = value;
        }

        public bool Visible(string name)
        {
            return Find(name).Visible;
        }

        public string[] Items(string comboBox)
        {
            ComboBox combo = (ComboBox)Find(comboBox);
            return combo.Items.Cast<object>().Select(item => combo.GetItemText(item)).ToArray();
        }

        public string Locale()
        {
            return (string)form.GetType().GetField("locale", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public string UICulture()
        {
            return Thread.CurrentThread.CurrentUICulture.Name;
        }

        public bool IsClosed()
        {
            return form.IsDisposed || !form.Visible;
        }

        public string[] OpenForms()
        {
            return Application.OpenForms.Cast<Form>().Select(open => open.GetType().Name).ToArray();
        }

        /// <summary>Clicks a button by its name, or a menu item by its name, as its user can.</summary>
        public void Click(string name)
        {
            Control[] controls = form.Controls.Find(name, true);
            if (controls.Length > 0 && !controls[0].CanSelect)
                throw new InvalidOperationException(name + " is not shown");
            if (controls.Length > 0)
                ((Button)controls[0]).PerformClick();
            else
                MenuItem(((MenuStrip)Find("menuStrip1")).Items, name).PerformClick();
            Application.DoEvents();
        }

        private static ToolStripItem MenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripItem found = item.Name == name ? item
                    : item is ToolStripMenuItem menu ? MenuItem(menu.DropDownItems, name) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Answers the next dialog of this type with the given field values (name=value; True or
        /// False for a check box), then OK.
        /// </summary>
        public void AnswerDialog(string type, params string[] fields)
        {
            TestEnv.Answer(open => open.GetType().Name == type, dialog =>
            {
                foreach (string field in fields)
                {
                    string[] pair = field.Split(new[] { '=' }, 2);
                    Control control = dialog.Controls[pair[0]];
                    if (control is CheckBox box)
                        box.Checked = bool.Parse(pair[1]);
                    else
                        control.Text = pair[1];
                }
                dialog.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Closes the next message box with OK; Answered tells whether one came.</summary>
        public void AnswerMessageBox()
        {
            answered = false;
            TestEnv.Answer(TestEnv.IsMessageBox, box => { answered = true; box.DialogResult = DialogResult.OK; });
        }

        public bool Answered()
        {
            return answered;
        }

        /// <summary>Lets the program's own events and timers run for a while.</summary>
        public void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
