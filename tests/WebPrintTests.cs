using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Xml.Serialization;
using FXC.WebPrint;
using WebPrintClient.Security;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 005 WebPrint, with the fax server stand-in where a file is sent. The pages that follow a
    /// send are the browser's, which Mono cannot show.
    /// </summary>
    public class WebPrintTests : IDisposable
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string ServersConfig = Path.Combine(Folder, "FXServers.config");
        private static readonly string ProgramConfig = Path.Combine(Folder, "WebPrint.exe.config");
        private readonly string profilesConfig = Path.Combine(TestEnv.AppData, "WelsaRix", "Printer", "Profiles.config");
        private readonly string received = Path.Combine(TestEnv.Home, "faxserver");
        private readonly (string Tif, string Ini) job;
        private WebPrintDriver webPrint;
        private Process server;
        private string serverUrl = "http://localhost:9";

        public WebPrintTests()
        {
            TestEnv.Reset();
            File.Delete(ServersConfig);
            File.Copy(Path.Combine(TestEnv.Bin, "WebPrint.exe.config"), ProgramConfig, true);
            if (Directory.Exists(received))
                Directory.Delete(received, true);
            job = TestEnv.MakeJob("fax");
        }

        public void Dispose()
        {
            if (webPrint != null)
                WebPrintDriver.Stop(webPrint);
            if (server != null)
            {
                server.Kill();
                server.Dispose();
            }
        }

        private void StartServer()
        {
            int port = TestEnv.FreePort();
            server = TestEnv.Start("FaxServer.exe", port.ToString(), received);
            serverUrl = "http://localhost:" + port;
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("localhost", port))
                        return;
                }
                catch (SocketException) when (i < 100)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        private void SaveServers(params fServer[] servers)
        {
            FServers config = new FServers();
            config.WelsaRixServer.AddRange(servers);
            using (StreamWriter writer = new StreamWriter(ServersConfig))
                new XmlSerializer(typeof(FServers)).Serialize(writer, config);
        }

        private FServers Servers()
        {
            using (StreamReader reader = new StreamReader(ServersConfig))
                return (FServers)new XmlSerializer(typeof(FServers)).Deserialize(reader);
        }

        private Profiles SavedProfiles()
        {
            using (StreamReader reader = new StreamReader(profilesConfig))
                return (Profiles)new XmlSerializer(typeof(Profiles)).Deserialize(reader);
        }

        private string ReceivedJob(int seconds)
        {
            string details = Path.Combine(received, "1.txt");
            for (int i = 0; i < seconds * 10 && !File.Exists(details); i++)
                webPrint.Wait(100);
            Assert.True(File.Exists(details), "the server received no file");
            Assert.Equal(File.ReadAllBytes(job.Tif), File.ReadAllBytes(Path.Combine(received, "1.tif")));
            return File.ReadAllText(details);
        }

        [Fact]
        public void FirstStartSaveAddsTheServerToTheConfigAndBothLists()
        {
            webPrint = WebPrintDriver.Start(job.Tif);
            Assert.True(webPrint.Visible("panLogin"));
            Assert.False(webPrint.Visible("panEdit"));

            webPrint.Click("profileToolStripMenuItem");
            webPrint.AnswerDialog("SvrFrm", "txtServerName=Local", "txtServerUrl=" + serverUrl, "cboWinAuth=False", "cboSSO=False");
            webPrint.Click("btnSaveSvr");

            fServer saved = Assert.Single(Servers().WelsaRixServer);
            Assert.Equal("Local", saved.WelsaRixServerName);
            Assert.Equal(serverUrl, saved.WelsaRixServerUrl);
            Assert.Equal(new[] { "Local" }, webPrint.Items("cboLoginServer"));
            Assert.Equal(new[] { "Local", "Add new..." }, webPrint.Items("cboServerList"));
            Assert.True(webPrint.Visible("panLogin"));
        }

        [Fact]
        public void LoginRefusesAnEmptyPasswordThenSendsTheFileWithTheEncryptedPassword()
        {
            StartServer();
            SaveServers(new fServer("Local", serverUrl, false));
            webPrint = WebPrintDriver.Start(job.Tif);
            webPrint.SetText("txtLoginUser", "r&d");

            webPrint.AnswerMessageBox();
            webPrint.Click("btnLogin");
            Assert.True(webPrint.Answered());
            Assert.False(Directory.Exists(received) && Directory.GetFiles(received).Length > 0);

            webPrint.SetText("txtLoginPwd", "s3cret");
            webPrint.Click("btnLogin");

            string details = ReceivedJob(30);
            Assert.Contains("path=/printdriver/upload", details);
            Assert.Contains("xuser=r&d", details);
            Assert.Contains("xFileName=fax-1.tif", details);
            string password = details.Split('\n')[2].Trim().Substring("xpass=".Length);
            Assert.NotEqual("s3cret", password);
            Assert.Equal("s3cret", Secure.FXCDecrypt(password, "r&d"));
            Assert.False(webPrint.Visible("panLogin"));
            Assert.True(webPrint.Visible("webBrowser1"));
        }

        [Fact]
        public void WindowsAuthenticationServerSendsByItself()
        {
            StartServer();
            SaveServers(new fServer("Local", serverUrl, true));

            webPrint = WebPrintDriver.Start(job.Tif);

            Assert.False(webPrint.Visible("panLogin"));
            Assert.Contains("path=/printdriverwin/upload", ReceivedJob(30));
        }

        [Fact]
        public void WindowsAuthenticationInTheSettingsSendsToTheSettingsServerWithoutServersConfig()
        {
            StartServer();
            File.WriteAllText(ProgramConfig, File.ReadAllText(ProgramConfig)
                .Replace("key=\"WinsAuth\" value=\"0\"", "key=\"WinsAuth\" value=\"1\"")
                .Replace("key=\"port\" value=\"80\"", "key=\"port\" value=\"" + new Uri(serverUrl).Port + "\""));

            webPrint = WebPrintDriver.Start(job.Tif);
            webPrint.AnswerMessageBox();

            Assert.Contains("path=/printdriverwin/upload", ReceivedJob(30));
            Assert.False(webPrint.Answered());
        }

        [Fact]
        public void ProfilesAreAddedEditedSelectedAndRemoved()
        {
            webPrint = WebPrintDriver.Start(job.Tif);
            webPrint.Click("profileToolStripMenuItem");

            webPrint.AnswerDialog("EditFrm", "txtProfile=Work", "txtUser=bob", "txtPass=pw1", "txtCompany=ACME", "txtSender=Bob B", "chkRememberPass=True");
            webPrint.Click("btnAddNewP");

            fProfile added = Assert.Single(SavedProfiles().UserProfile);
            Assert.Equal("Work", added.ProfileName);
            Assert.Equal("bob", added.FXUserName);
            Assert.Equal("pw1", Secure.FXCDecrypt(added.FXPass, "bob"));
            Assert.Equal(new[] { "Work" }, webPrint.Items("comProSel"));
            Assert.Equal("bob", webPrint.Text("txtLoginUser"));
            Assert.Equal("pw1", webPrint.Text("txtLoginPwd"));

            webPrint.AnswerDialog("EditFrm", "txtProfile=Home", "txtCompany=Other");
            webPrint.Click("btnEditP");

            fProfile edited = Assert.Single(SavedProfiles().UserProfile);
            Assert.Equal("Home", edited.ProfileName);
            Assert.Equal("Other", edited.CompanyName);
            Assert.Equal("Bob B", edited.SenderName);
            Assert.Equal("pw1", Secure.FXCDecrypt(edited.FXPass, "bob"));

            webPrint.AnswerDialog("EditFrm", "chkRememberPass=False");
            webPrint.Click("btnEditP");

            Assert.Equal("", Secure.FXCDecrypt(Assert.Single(SavedProfiles().UserProfile).FXPass, "bob"));

            webPrint.AnswerMessageBox();
            webPrint.Click("btnRemoveP");

            Assert.Empty(SavedProfiles().UserProfile);
        }

        [Fact]
        public void ServersAreEditedAndRemovedInTheConfig()
        {
            SaveServers(new fServer("Old", "http://localhost:1", false));
            webPrint = WebPrintDriver.Start(job.Tif);
            webPrint.Click("profileToolStripMenuItem");

            webPrint.AnswerDialog("SvrFrm", "txtServerName=New", "txtServerUrl=" + serverUrl, "cboWinAuth=True");
            webPrint.Click("btnSaveSvr");

            fServer edited = Assert.Single(Servers().WelsaRixServer);
            Assert.Equal("New", edited.WelsaRixServerName);
            Assert.Equal(serverUrl, edited.WelsaRixServerUrl);
            Assert.True(edited.WindowsaAuthentication);

            webPrint.AnswerMessageBox();
            webPrint.Click("profileToolStripMenuItem");
            webPrint.Click("btnRemoveSvr");

            Assert.Empty(Servers().WelsaRixServer);
        }

        [Fact]
        public void GermanIsSavedAndUsedAtTheNextStart()
        {
            webPrint = WebPrintDriver.Start(job.Tif);
            webPrint.AnswerMessageBox();
            webPrint.Click("germanGermanyToolStripMenuItem");
            Assert.Contains("<add key=\"Locale\" value=\"de-DE\" />", File.ReadAllText(ProgramConfig));
            WebPrintDriver.Stop(webPrint);

            webPrint = WebPrintDriver.Start(job.Tif);

            Assert.Equal("de-DE", webPrint.UICulture());
            Assert.Equal("de-DE", webPrint.Locale());
        }

        [Fact]
        public void MenusSwitchPanelsToggleTheStatusBarShowAboutAndExit()
        {
            webPrint = WebPrintDriver.Start(job.Tif);

            webPrint.Click("profileToolStripMenuItem");
            Assert.True(webPrint.Visible("panEdit"));
            Assert.False(webPrint.Visible("panLogin"));
            webPrint.Check("chkSSL", true);
            Assert.Equal("443", webPrint.Text("txtPort"));
            webPrint.Check("chkSSL", false);
            Assert.Equal("80", webPrint.Text("txtPort"));
            webPrint.Click("loginToolStripMenuItem");
            Assert.True(webPrint.Visible("panLogin"));
            Assert.False(webPrint.Visible("panEdit"));

            webPrint.Click("statusBarToolStripMenuItem");
            Assert.False(webPrint.Visible("statusStrip1"));
            webPrint.Click("statusBarToolStripMenuItem");
            Assert.True(webPrint.Visible("statusStrip1"));

            webPrint.Click("aboutToolStripMenuItem");
            Assert.Contains("AboutBox1", webPrint.OpenForms());

            webPrint.Click("exitToolStripMenuItem");
            Assert.True(webPrint.IsClosed());
        }
    }
}
