/*
 * Checks ContObject both in process and through the example host: the mail route, a settings file
 * that names several images, the hold queue and its release, and the web route, which waits for
 * WebPrint to close.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>001 ContObject: a settings file by its route, and the release of the queue.</summary>
    public class ContObjectTests
    {
        public ContObjectTests()
        {
            // xUnit makes a new instance for every test, so Reset runs before each one.
            TestEnv.Reset();
        }

        [Fact]
        public void MailRouteAttachesTheImageAndDeletesBothFiles()
        {
            var job = TestEnv.MakeJob("mail");
            byte[] image = File.ReadAllBytes(job.Tif);

            new ContObject.ContObject().ProcessArgument(job.Ini);

            // Assert.Single fails unless exactly one mail folder exists, and it returns that
            // folder's path.
            string mail = Assert.Single(TestEnv.Mails());
            // The attachment keeps the image's file name. The bytes are compared with those read
            // before the original was deleted.
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(mail, "mail.tif")));
            Assert.False(File.Exists(job.Tif));
            Assert.False(File.Exists(job.Ini));
        }

        [Fact]
        public void SettingsFileWithSeveralFilesSendsTheLastOne()
        {
            var first = TestEnv.MakeJob("first");
            var last = TestEnv.MakeJob("last");
            // Rewrites the first settings file so that its [TIF] section lists two images, File0
            // and then File1.
            File.WriteAllText(first.Ini, "[TIF]\nFileCount=2\nFile0=" + first.Tif + "\nFile1=" + last.Tif + "\n");

            new ContObject.ContObject().ProcessArgument(first.Ini);

            string mail = Assert.Single(TestEnv.Mails());
            Assert.True(File.Exists(Path.Combine(mail, "last.tif")));
            Assert.False(File.Exists(Path.Combine(mail, "first.tif")));
        }

        [Fact]
        public void HoldQueuesTheJobsAndReleaseSendsTheFirstAndDeletesThemAll()
        {
            var one = TestEnv.MakeJob("one");
            var two = TestEnv.MakeJob("two");
            var controller = new ContObject.ContObject { ishold = true };

            controller.ProcessArgument(one.Ini);
            controller.ProcessArgument(two.Ini);

            // While held, nothing is sent, and each job's image path and settings path are
            // appended in order to arraylist and iniArrayList.
            Assert.Equal(2, controller.count);
            Assert.Equal(new object[] { one.Tif, two.Tif }, controller.arraylist.ToArray());
            Assert.Equal(new object[] { one.Ini, two.Ini }, controller.iniArrayList.ToArray());
            Assert.Empty(TestEnv.Mails());
            Assert.True(File.Exists(one.Tif) && File.Exists(two.Ini));

            // The release is the same call the example host makes: the first queued image, with 1
            // as the second argument.
            controller.ProcessArgument(controller.arraylist[0].ToString(), 1);

            string mail = Assert.Single(TestEnv.Mails());
            Assert.True(File.Exists(Path.Combine(mail, "one.tif")));
            // A release deletes every queued file, not only the one that was sent, and it empties
            // count and both lists.
            foreach (string file in new[] { one.Tif, one.Ini, two.Tif, two.Ini })
                Assert.False(File.Exists(file), file);
            Assert.Equal(0, controller.count);
            Assert.Empty(controller.arraylist);
            Assert.Empty(controller.iniArrayList);
        }

        [Fact]
        public void ExampleWebRouteStartsWebPrintAndDeletesTheFilesAfterItCloses()
        {
            var job = TestEnv.MakeJob("web");

            // Runs the example host as a process on the web route. It exits only after WebPrint,
            // opened on the image, has been closed.
            using (var example = TestEnv.Start("ContObjectExample.exe", "web", job.Ini))
            {
                Assert.True(TestEnv.CloseWebPrint(job.Tif));
                Assert.True(example.WaitForExit(30000));
                Assert.Equal(0, example.ExitCode);
            }
            Assert.False(File.Exists(job.Tif));
            Assert.False(File.Exists(job.Ini));
        }
    }
}
