/*
 * Runs FenriLor.exe as a child process, with the route, the hold state and the queue count preset
 * in the registry by SetTempValues. Each test then checks the mail outbox, the queue values in the
 * registry and which job files remain.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 002 FenriLor: one printed job by the route and hold state in the registry. FenriLor ends
    /// itself with Kill, so it runs as a child process and exits with 137.
    /// </summary>
    public class FenriLorTests
    {
        /// <summary>
        /// Every run here expects this exit code, so a FenriLor that ended normally would fail
        /// these tests.
        /// </summary>
        private const int Killed = 137;

        public FenriLorTests()
        {
            TestEnv.Reset();
        }

        [Fact]
        public void OutlookRoutePutsTheImageIntoAMailAndDeletesBothFiles()
        {
            // The arguments are the web-client flag, the hold flag and the queue count, so this
            // run takes the Outlook route without holding.
            TestEnv.SetTempValues("False", "False", 0);
            var job = TestEnv.MakeJob("mail");
            byte[] image = File.ReadAllBytes(job.Tif);

            Assert.Equal(Killed, TestEnv.Run("FenriLor.exe", job.Ini));

            string mail = Assert.Single(TestEnv.Mails());
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(mail, "mail.tif")));
            Assert.False(File.Exists(job.Tif));
            Assert.False(File.Exists(job.Ini));
        }

        [Fact]
        public void HoldAppendsEachJobToTheRegistryQueueAndKeepsTheFiles()
        {
            TestEnv.SetTempValues("False", "True", 0);
            var one = TestEnv.MakeJob("one");
            var two = TestEnv.MakeJob("two");

            Assert.Equal(Killed, TestEnv.Run("FenriLor.exe", one.Ini));
            // Count goes up by one for each held run, so the second run has to see the count the
            // first run left.
            Assert.Equal(1, TestEnv.TempValue("Count"));
            Assert.Equal(Killed, TestEnv.Run("FenriLor.exe", two.Ini));

            Assert.Equal(2, TestEnv.TempValue("Count"));
            // Queue entries are named by position: "0" and "1" hold the images, and "i0" and "i1"
            // hold the settings files.
            Assert.Equal(one.Tif, TestEnv.TempValue("0"));
            Assert.Equal(one.Ini, TestEnv.TempValue("i0"));
            Assert.Equal(two.Tif, TestEnv.TempValue("1"));
            Assert.Equal(two.Ini, TestEnv.TempValue("i1"));
            Assert.Empty(TestEnv.Mails());
            // Held jobs keep both of their files until they are released.
            foreach (string file in new[] { one.Tif, one.Ini, two.Tif, two.Ini })
                Assert.True(File.Exists(file), file);
        }

        [Fact]
        public void WebRouteStartsWebPrintWithTheImageAndDeletesTheFilesAfterItCloses()
        {
            TestEnv.SetTempValues("True", "False", 0);
            var job = TestEnv.MakeJob("web");

            // Started rather than run, because FenriLor deletes the files only after WebPrint
            // closes, and the test must close WebPrint first.
            using (var fenriLor = TestEnv.Start("FenriLor.exe", job.Ini))
            {
                Assert.True(TestEnv.CloseWebPrint(job.Tif));
                Assert.True(fenriLor.WaitForExit(30000));
            }
            Assert.False(File.Exists(job.Tif));
            Assert.False(File.Exists(job.Ini));
        }
    }
}
