/*
 * Drives the tray program's SystemTray in process. The tests cover the registry seeding and the
 * menu at start, the route items, holding a job queued by FenriLor and releasing it, releasing a
 * queue left in the registry by an earlier run, the About box and Exit. Each test builds its own
 * tray, and Dispose removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FxIPPrinSysTray;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 004 FxIPPrinSysTray. The menu is reached as the icon's context menu would reach it,
    /// through its items; the icon's click handler is raised as the icon would raise it.
    /// </summary>
    public class SystemTrayTests : IDisposable
    {
        /// <summary>
        /// Indices into cntxMenu.MenuItems. The separators at 2, 4 and 7 cause the gaps between
        /// these values.
        /// </summary>
        private const int WebClient = 0, Outlook = 1, Hold = 3, About = 6, Exit = 8;
        private SystemTray tray;

        public SystemTrayTests()
        {
            TestEnv.Reset();
        }

        public void Dispose()
        {
            // A test that fails before it creates a tray leaves this null.
            if (tray != null)
            {
                // Disposing the icon removes it from the notification area.
                tray.notifyicon.Dispose();
                tray.Dispose();
            }
        }

        private MenuItem Item(int index)
        {
            return tray.cntxMenu.MenuItems[index];
        }

        private void ClickIcon()
        {
            // notifyicon_Click is private, so it is found by reflection and invoked with the icon
            // as the sender, as the icon's Click event would call it. This depends on that exact
            // method name.
            typeof(SystemTray).GetMethod("notifyicon_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tray, new object[] { tray.notifyicon, EventArgs.Empty });
        }

        [Fact]
        public void StartCreatesTheTempFolderAndSeedsOnlyAnEmptyRegistry()
        {
            tray = new SystemTray();

            Assert.True(Directory.Exists(Path.Combine(TestEnv.AppData, "Welsarix", "Temp")));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\WelsaRix IP Printer"))
                Assert.Equal(TestEnv.AppData + "\\Welsarix\\Temp", key.GetValue("OutputFolder"));
            // With no values in the registry yet, the tray writes its defaults: the web client
            // route, no hold and an empty queue.
            Assert.Equal("True", TestEnv.TempValue("IswebClient"));
            Assert.Equal("False", TestEnv.TempValue("isOnHold"));
            Assert.Equal(0, TestEnv.TempValue("Count"));
            Assert.Equal(new[] { "Fax to Web Client", "Fax to Outlook", "-", "Hold", "-", "WelsaRix Settings...", "About...", "-", "Exit" },
                tray.cntxMenu.MenuItems.Cast<MenuItem>().Select(item => item.Text));
            Assert.True(Item(WebClient).Checked);
            Assert.False(Item(Hold).Checked);
            Assert.Equal("Fax to Web Client Selected", tray.notifyicon.Text);
            Assert.NotNull(tray.notifyicon.Icon);
            // Removes the first tray before the second start. The field then holds the new tray,
            // which the class's Dispose removes at the end.
            Dispose();

            // Values that already exist are kept, so with the route preset to Outlook the second
            // tray starts on Outlook.
            TestEnv.SetTempValues("False", "False", 0);
            tray = new SystemTray();

            Assert.Equal("False", TestEnv.TempValue("IswebClient"));
            Assert.True(Item(Outlook).Checked);
            Assert.Equal("Fax to Outlook Selected", tray.notifyicon.Text);
        }

        [Fact]
        public void RouteItemsWriteTheRegistryAndTheTooltip()
        {
            tray = new SystemTray();

            // PerformClick raises the item's Click as if the menu item had been chosen.
            Item(Outlook).PerformClick();
            Assert.Equal("False", TestEnv.TempValue("IswebClient"));
            Assert.True(Item(Outlook).Checked);
            Assert.False(Item(WebClient).Checked);
            Assert.Equal("Fax to Outlook Selected", tray.notifyicon.Text);

            Item(WebClient).PerformClick();
            Assert.Equal("True", TestEnv.TempValue("IswebClient"));
            Assert.True(Item(WebClient).Checked);
            Assert.False(Item(Outlook).Checked);
            Assert.Equal("Fax to Web Client Selected", tray.notifyicon.Text);
        }

        [Fact]
        public void HeldJobsFromFenriLorShowOnClickAndReleaseSendsThem()
        {
            tray = new SystemTray();
            Item(Outlook).PerformClick();
            Item(Hold).PerformClick();
            Assert.Equal("True", TestEnv.TempValue("isOnHold"));
            // The click handler rebuilds the Hold item's text and the tooltip from the registry.
            // With an empty queue the item still reads Hold.
            ClickIcon();
            Assert.Equal("Hold", Item(Hold).Text);
            Assert.True(Item(Hold).Checked);
            Assert.Equal("Fax to Outlook Selected, (Hold)", tray.notifyicon.Text);

            var job = TestEnv.MakeJob("held");
            byte[] image = File.ReadAllBytes(job.Tif);
            // FenriLor runs while hold is on, so it queues the job in the registry instead of
            // sending it. Its exit code is not checked here.
            TestEnv.Run("FenriLor.exe", job.Ini);
            ClickIcon();

            // After the next icon click, the queued count appears in both the item and the
            // tooltip.
            Assert.Equal("Release 1 Document(s)", Item(Hold).Text);
            Assert.Equal("Fax to Outlook Selected, (1 documents ready)", tray.notifyicon.Text);
            Assert.Empty(TestEnv.Mails());

            // While the item offers a release, clicking it sends the queued job by the Outlook
            // route, deletes the job's files, clears the queue values and turns hold off.
            Item(Hold).PerformClick();

            string mail = Assert.Single(TestEnv.Mails());
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(mail, "held.tif")));
            Assert.False(File.Exists(job.Tif));
            Assert.False(File.Exists(job.Ini));
            Assert.Equal("False", TestEnv.TempValue("isOnHold"));
            Assert.Equal(0, TestEnv.TempValue("Count"));
            Assert.Null(TestEnv.TempValue("0"));
            Assert.Null(TestEnv.TempValue("i0"));
            ClickIcon();
            Assert.Equal("Hold", Item(Hold).Text);
            Assert.False(Item(Hold).Checked);
            Assert.Equal("Fax to Outlook Selected", tray.notifyicon.Text);
        }

        [Fact]
        public void ReleaseAfterARestartSendsTheQueuedJobOnce()
        {
            var job = TestEnv.MakeJob("kept");
            // Presets a held Outlook queue of one job, as an earlier run would leave it, before
            // the tray starts.
            TestEnv.SetTempValues("False", "True", 1);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnv.TempValues))
            {
                key.SetValue("0", job.Tif);
                key.SetValue("i0", job.Ini);
            }
            tray = new SystemTray();
            // The tray reads the queue when it starts, so the release text appears without an icon
            // click.
            Assert.Equal("Release 1 Document(s)", Item(Hold).Text);

            Item(Hold).PerformClick();

            string mail = Assert.Single(TestEnv.Mails());
            // The mail folder holds only the attached image and the mail.txt that Display writes,
            // so the job was attached exactly once.
            Assert.Equal(new[] { "kept.tif", "mail.txt" }, Directory.GetFiles(mail).Select(Path.GetFileName).OrderBy(name => name));
            Assert.False(File.Exists(job.Tif));
            Assert.Equal(0, TestEnv.TempValue("Count"));
        }

        [Fact]
        public void AboutShowsTheProgramInAMessageBox()
        {
            tray = new SystemTray();
            bool shown = false;
            // The lambda records whether the box carries the About caption and then closes the
            // box, which lets the About click return.
            TestEnv.Answer(TestEnv.IsMessageBox, box => { shown = box.Text == "About WelsaRix Print Monitor"; box.Close(); });

            Item(About).PerformClick();

            Assert.True(shown);
        }

        [Fact]
        public void ExitEndsTheProgramsMessageLoop()
        {
            tray = new SystemTray();
            bool timedOut = false;
            // Exit has to run inside a message loop. One timer clicks Exit 100 ms after the loop
            // starts, and a second timer ends the loop after 30 seconds and flags a timeout if
            // Exit has not ended it.
            System.Windows.Forms.Timer click = new System.Windows.Forms.Timer { Interval = 100 };
            click.Tick += delegate { click.Stop(); Item(Exit).PerformClick(); };
            System.Windows.Forms.Timer limit = new System.Windows.Forms.Timer { Interval = 30000 };
            limit.Tick += delegate { limit.Stop(); timedOut = true; Application.ExitThread(); };
            click.Start();
            limit.Start();

            // Returns once Exit or the limit timer ends this thread's message loop.
            Application.Run();

            limit.Dispose();
            Assert.False(timedOut);
            // After Exit the icon is no longer visible.
            Assert.False(tray.notifyicon.Visible);
        }
    }
}
