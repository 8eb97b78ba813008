/*
 * Main window of a client that uploads the file named on the command line to a print server over
 * HTTP and then shows the server's follow-up page in the embedded browser. Startup sets the UI
 * culture from settings, then reads the server list file and appSettings in LoadConfiguration,
 * then the per-user profiles in LoadProfiles. For Windows authentication or SSO it starts a
 * one-shot timer that launches the flow by itself; otherwise the user logs in on the login panel.
 * Every path ends in ConnectToServer, which calls FileUpload and navigates the browser to the
 * first line of the reply. Shared fields such as raw, autoclose, username, password and locale are
 * set by profile selection and login and read later when the URLs and request are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Timers;
using System.Xml;
using System.Net.Cache;
using System.Configuration;
using System.Web;
using FXC.WebPrint;
using WebPrintClient.Security;
using System.Security.Principal;
using System.Resources;


namespace WebPrintClient
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Whether the window closes once a server page shows a result; set from the selected
        /// profile, never from appSettings.
        /// </summary>
        private bool autoclose;
        private bool winsAuth;
        private bool isSSO;
        /// <summary>
        /// Sent as xuser in the upload query; btnLogin_Click replaces it with the trimmed login
        /// name.
        /// </summary>
        private string username = "admin";
        /// <summary>
        /// Sent as xpass in the query and as the xPID header; after a manual login it holds the
        /// Secure.FXCEncrypt result of the typed password, not the typed text.
        /// </summary>
        private string password = "123";
        /// <summary>
        /// "1" or "0", copied into the raw= parameter; profiles set it from ManualRawFax, and the
        /// isRaw setting is read only when no server file exists.
        /// </summary>
        private string raw = "0";
        private string welsarixserver = "localhost";
        private int port = 80;
        private string urlInterface = String.Empty;
        private string urlPost = String.Empty;
        private string servername = String.Empty;
        private string filepath = String.Empty;
        /// <summary>
        /// "1" picks https in WinsServerUrl and checks chkSSL; any other value means http.
        /// </summary>
        private string ssl = "0";
        private string urlWinsInterface = String.Empty;
        private string urlWinsPost = String.Empty;
        private string urlSSO = String.Empty;
        /// <summary>
        /// Both profile combo boxes hold the same fProfile objects as this list, which lets Remove
        /// by SelectedItem find the entry to drop.
        /// </summary>
        private Profiles profiles = new Profiles();
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Index 0 of this list decides winsAuth, isSSO and the base URL from WinsServerUrl.
        /// </summary>
        private FServers servers = new FServers();
        /// <summary>
        /// Sent as the lang parameter of every print driver URL.
        /// </summary>
        private string locale = "en-US";

        #region Constructor

        /// <summary>
        /// path[0] is the file to upload; with no arguments the index throws, the catch below shows
        /// the error, and configuration and profiles are never loaded.
        /// </summary>
        public Form1(string[] path)
        {

            locale = GetLocale();

            // Must precede InitializeComponent, because its ApplyResources calls pick text and
            // layout by the current UI culture; this is the only place the culture is applied.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(locale);
            InitializeComponent();

            panLogin.Visible = true;

            try
            {
                filepath = path[0];

                // LoadConfiguration must run first: it sets winsAuth and isSSO, which the check
                // below reads, and an error in it skips everything after it in this block.
                LoadConfiguration();
                LoadProfiles();

                webBrowser1.Navigate("about:blank");                             
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(webBrowser1_Navigated);
                webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);


                // 1000 ms; timer_Elapsed disables the timer on entry, so each enabling gives
                // exactly one run.
                timer.Interval = new TimeSpan(0, 0, 1).TotalMilliseconds;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
                // Elapsed runs on the form's thread, since it works on the form's controls.
                timer.SynchronizingObject = this;

                // The automatic flow runs from the timer, not here, so it starts on the form's
                // thread after the constructor has returned.
                if (this.winsAuth || this.isSSO)
                {
                    this.panLogin.Visible = false;
                    this.webBrowser1.Visible = true;
                    timer.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.ErrApplicationError + " " + ex.Message
                    );
            }

        }

        #endregion

        #region "Timer"

        /// <summary>
        /// Disables the timer before anything else so it does not tick again. SSO first passes
        /// through a browser page; Windows authentication uploads straight away.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Enabled = false;

            if (this.isSSO)
            {
                LaunchSSO();
            }
            else
            {
                LaunchWinPrintDriver();
            }
           
        }

        #endregion

        #region "Launch SSO"

        private void LaunchSSO()
        {          
            // Only navigates; the upload follows when webBrowser1_DocumentCompleted finds a
            // non-empty ssoLogin element on the page that comes back.
            webBrowser1.Navigate(this.urlSSO);
        }

        #endregion

        #region "Launch Windows Authentication"

        private void LaunchWinPrintDriver()
        {
            // With no profiles, company and sender go out empty and raw and autoclose keep their
            // current values. LoadProfiles selects index 0 whenever there are items, so
            // SelectedItem is set here.
            if (this.comProSel.Items.Count > 0)
            {
                fProfile data = (fProfile)this.comProSel.SelectedItem;

                /* Set local settings for manual register workflow from profile */
                this.autoclose = data.AutoClose;

                if (data.ManualRawFax) { this.raw = "1"; } else { this.raw = "0"; }
                
                ConnectToServer(data.CompanyName, data.SenderName);
            }
            else
            {
                ConnectToServer("", "");
            }
        }
        #endregion

        #region "Web Browser Event Handler"

        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

            // Runs for every completed document, including about:blank at startup; the two element
            // ids below are the only signals read from server pages.
            HtmlDocument doc = webBrowser1.Document;

            // A non-empty result element ends the flow; the window closes only when the profile
            // asked for auto close.
            if ((doc.GetElementById("labeling_lblResult") != null) && !string.IsNullOrEmpty((doc.GetElementById("labeling_lblResult").InnerHtml)))
            {

                if (this.autoclose)
                {
                    Close();
                }
            }
               
            else if ((doc.GetElementById("ssoLogin") != null) && !string.IsNullOrEmpty((doc.GetElementById("ssoLogin").InnerHtml)))
            {              

                // After an SSO login page this uploads the file and navigates to the print driver
                // page, whose result is then handled by the first branch.
                LaunchWinPrintDriver();

            }


        }
        void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            tsStatus.Text = WebPrintClient.Properties.Resources.StatReady;
        }

        /// <summary>
        /// Navigating and Navigated bracket each navigation in the status bar: connection text
        /// while loading, ready text afterwards.
        /// </summary>
        void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            tsStatus.Text = WebPrintClient.Properties.Resources.StatConnection;
        }
              

        #endregion

        #region FileUpload
        /// <summary>
        /// Posts the whole file at filepath as the request body and returns the response body, or
        /// an empty string after showing an error, in which case ConnectToServer does nothing.
        /// </summary>
        private string FileUpload(string path)
        {
            string line = string.Empty;
            this.tsStatus.Text = WebPrintClient.Properties.Resources.StatLogin;

            try
            {
                // File upload
                byte[] postData;
                // The cast of a length over Int32.MaxValue wraps to a negative number, and
                // ReadBytes then throws, which the catch reports.
                using (BinaryReader bReader = new BinaryReader(File.OpenRead(this.filepath)))
                    postData = bReader.ReadBytes((Int32)bReader.BaseStream.Length);

                UriBuilder uri;

                // Windows authentication and SSO post to WinsServerUrl plus urlWinsPost; plain
                // logins use the server picked in cboLoginServer plus urlPost. User name and
                // password are URL-encoded, e.g. "a b&c" becomes "a+b%26c", so they cannot split
                // the query.
                if (this.winsAuth || this.isSSO)
                {
                    uri = new UriBuilder(WinsServerUrl() + urlWinsPost + "?xuser=" + HttpUtility.UrlEncode(this.username) + "&xpass=" + HttpUtility.UrlEncode(this.password));
                }
                else
                {
                    // cboLoginServer only has items when the server file exists; with no selection
                    // the cast yields null, the next line throws, and the catch reports it.
                    fServer localServer = this.cboLoginServer.SelectedItem as fServer;
                    uri = new UriBuilder(localServer.WelsaRixServerUrl + urlPost + "?xuser=" + HttpUtility.UrlEncode(this.username) + "&xpass=" + HttpUtility.UrlEncode(this.password));
                }

                // A process-wide setting, so it also holds for every later request made by this
                // process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls |
			                                                   System.Net.SecurityProtocolType.Tls11 |
			                                                   System.Net.SecurityProtocolType.Tls12;

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri.Uri);
                // Fixed header values except xPID, which carries the same password as xpass.
                req.Headers.Add("xFileName", "fax-1.tif");
                req.Headers.Add("xPID", this.password);
                req.Headers.Add("xSender", "");
                req.Headers.Add("xCompany", "");
                req.Method = "POST";
                req.ContentLength = postData.Length;
                // Windows authentication sends the logged-on user's network credentials; SSO sends
                // none, and a plain login sends only xuser and xpass.
                if (winsAuth)
                {
                    req.ImpersonationLevel = TokenImpersonationLevel.Impersonation;
                    req.Credentials = CredentialCache.DefaultNetworkCredentials;
                }

                else if (isSSO)
                {
                    req.ImpersonationLevel = TokenImpersonationLevel.None;             
                }

                // The body must be fully written before GetResponse, and its length matches the
                // ContentLength set above.
                using (Stream _webstream = req.GetRequestStream())
                    _webstream.Write(postData, 0, postData.Length);

                ServicePointManager.Expect100Continue = false;
                // Get response
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                using (StreamReader reader2 = new StreamReader(response.GetResponseStream()))
                    line = reader2.ReadToEnd();
            }
            catch (Exception ex)
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.ErrFilePost + " " + ex.Message
                    );
            }

            return line;
        }
        #endregion

        #region ConnectToServer
        /// <summary>
        /// Turns the upload reply into the page to show: both parameters are URL-encoded as UTF-8
        /// and appended with raw and locale, then the login panel is hidden and the browser
        /// navigates there.
        /// </summary>
        private void ConnectToServer(string companyname, string sendername)
        {
            string resp = FileUpload(this.filepath);

            string url = string.Empty;

            // An empty reply, from a failed upload or an empty body, leaves the window as it is.
            if (!string.IsNullOrEmpty(resp))
            {
                if (winsAuth || isSSO)
                {
                    url = WinsServerUrl() + "/printdriverwin/" + resp.Substring(0, resp.IndexOf("\r\n")) +
                          "&raw=" + this.raw + "&company=" + HttpUtility.UrlEncode(companyname, System.Text.Encoding.UTF8) + "&sender=" + HttpUtility.UrlEncode(sendername, System.Text.Encoding.UTF8) + "&lang=" + locale;
                }
                else
                {
                    // Plain logins take the server chosen on the login panel and the /printdriver/
                    // path.
                    fServer localServer = this.cboLoginServer.SelectedItem as fServer;
                    url = localServer.WelsaRixServerUrl + "/printdriver/" + resp.Substring(0, resp.IndexOf("\r\n")) +
                          "&raw=" + this.raw + "&company=" + HttpUtility.UrlEncode(companyname, System.Text.Encoding.UTF8) + "&sender=" + HttpUtility.UrlEncode(sendername, System.Text.Encoding.UTF8) + "&lang=" + locale;
                }

                // Each backslash in the built string becomes two before the Uri is created.
                url = url.Replace(@"\", "\\\\");

                Uri launchUrl = new Uri(url);

                this.panLogin.Visible = false;
                this.webBrowser1.Visible = true;
                // Only Windows authentication sets AllowNavigation here; other paths keep the
                // control's current value.
                if (winsAuth)
                {
                    this.webBrowser1.AllowNavigation = true;
                }
                webBrowser1.Navigate(launchUrl);
                
            }

        }

        // The first server of FXServers.config; without that file, the server of the settings.
        private string WinsServerUrl()
        {
            if (servers.WelsaRixServer.Count > 0)
            {
                return servers.WelsaRixServer[0].WelsaRixServerUrl;
            }
            return (ssl.Equals("1") ? "https://" : "http://") + this.welsarixserver + ":" + this.port;
        }
        #endregion

        #region "Load Configuration"

        /// <summary>
        /// Clears both server combos before refilling, so it can be called again after any save or
        /// removal. Any exception, such as a missing appSettings key (ToString on null) or a
        /// non-numeric port, is rethrown wrapped with ErrConfigLoad.
        /// </summary>
        private void LoadConfiguration()
        {
            cboServerList.Items.Clear();
            cboLoginServer.Items.Clear();

            try
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"/FXServers.config"))
                {
                    using (FileStream fs1 = new FileStream(AppDomain.CurrentDomain.BaseDirectory + @"/FXServers.config", FileMode.Open, FileAccess.Read))
                    {
                        XmlReader reader = new XmlTextReader(fs1);
                        XmlSerializer xmlSerial = new XmlSerializer(typeof(FXC.WebPrint.FServers));

                        // A file that deserializes to nothing leaves servers null, and no servers
                        // are listed.
                        servers = xmlSerial.Deserialize(reader) as FXC.WebPrint.FServers;

                        reader.Close();
                        fs1.Close();

                        if (servers != null)
                        {
                            for (int i = 0; i < servers.WelsaRixServer.Count; i++)
                            {
                                cboLoginServer.Items.Add(servers.WelsaRixServer[i]);
                                cboServerList.Items.Add(servers.WelsaRixServer[i]);
                            }

                            // Both combos start on the first server; the placeholder entry is
                            // added after that selection and to cboServerList only, never to
                            // servers.
                            if (servers.WelsaRixServer.Count > 0)
                            {
                                cboLoginServer.SelectedIndex = 0;
                                cboServerList.SelectedIndex = 0;

                                //Add New 
                                cboServerList.Items.Add(new fServer(WebPrintClient.Properties.Resources.cboAddNew, "Add new...", false));

                                // With the server file, the authentication mode comes from the
                                // first server alone; the WinsAuth, isRaw and https settings are
                                // not read on this branch, so raw and ssl keep their current
                                // values.
                                winsAuth = servers.WelsaRixServer[0].WindowsaAuthentication;
                                isSSO = servers.WelsaRixServer[0].SAMLSSO;
                            }
                        }

                        urlInterface = System.Configuration.ConfigurationManager.AppSettings["urlMsgInterface"].ToString();
                        urlPost = System.Configuration.ConfigurationManager.AppSettings["urlMsgPost"].ToString();

                        this.welsarixserver = System.Configuration.ConfigurationManager.AppSettings["server"].ToString();
                        this.port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["port"].ToString());


                       
                        urlWinsInterface = System.Configuration.ConfigurationManager.AppSettings["urlWinMsgInterface"].ToString();
                        urlWinsPost = System.Configuration.ConfigurationManager.AppSettings["urlWinMsgPost"].ToString();
                        urlSSO = System.Configuration.ConfigurationManager.AppSettings["urlSsoMsgPost"].ToString();
                    }
                }
                else
                {
                    urlInterface = System.Configuration.ConfigurationManager.AppSettings["urlMsgInterface"].ToString();
                    urlPost = System.Configuration.ConfigurationManager.AppSettings["urlMsgPost"].ToString();

                    this.welsarixserver = System.Configuration.ConfigurationManager.AppSettings["server"].ToString();
                    this.port = int.Parse(System.Configuration.ConfigurationManager.AppSettings["port"].ToString());



                    urlWinsInterface = System.Configuration.ConfigurationManager.AppSettings["urlWinMsgInterface"].ToString();
                    urlWinsPost = System.Configuration.ConfigurationManager.AppSettings["urlWinMsgPost"].ToString();
                    // Read as an integer: "0" gives false, any other integer true, and a
                    // non-number throws. isSSO is not set on this branch.
                    winsAuth = Convert.ToBoolean(int.Parse(System.Configuration.ConfigurationManager.AppSettings["WinsAuth"].ToString()));
                    urlSSO = System.Configuration.ConfigurationManager.AppSettings["urlSsoMsgPost"].ToString();

                    this.raw = System.Configuration.ConfigurationManager.AppSettings["isRaw"].ToString();
                    this.ssl = System.Configuration.ConfigurationManager.AppSettings["https"].ToString();
                }

                // An empty server setting leaves nothing to connect to, so the edit panel replaces
                // the login panel.
                if (!string.IsNullOrEmpty(this.welsarixserver))
                {
                    this.txtPort.Text = this.port.ToString();
                    this.txtServer.Text = this.welsarixserver;
                    if (raw.Equals("1"))
                    {
                        this.chkisRaw.Checked = true;
                    }
                    else
                    {
                        this.chkisRaw.Checked = false;
                    }

                    // At startup autoclose still has its field value here, since the constructor
                    // loads profiles after this.
                    if (this.autoclose)
                    {
                        this.chkAutoClose.Checked = true;
                    }
                    else
                    {
                        this.chkAutoClose.Checked = false;
                    }

                    // Changing chkSSL.Checked raises chkSSL_CheckedChanged, which overwrites the
                    // port just written: port 8080 with https "1" on an unchecked box leaves
                    // txtPort at 443. With no change in state, the configured port stays.
                    if (ssl.Equals("1"))
                    {
                        this.chkSSL.Checked = true;
                    }
                    else
                    {
                        this.chkSSL.Checked = false;
                    }

                }
                else
                {
                    this.panLogin.Visible = false;
                    this.panEdit.Visible = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(WebPrintClient.Properties.Resources.ErrConfigLoad + " " + ex.ToString());
            }
        }

        #endregion

        #region Load Profiles

        /// <summary>
        /// Clears the edit text boxes, then fills both profile combos from the per-user profile
        /// file under the application data folder; any failure is shown in a message box, not
        /// thrown.
        /// </summary>
        private void LoadProfiles()
        {

            txtSenderName.Text = string.Empty;
            txtPass.Text = string.Empty;
            txtUser.Text = string.Empty;
            txtCompName.Text = string.Empty;

            if (System.IO.File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\WelsaRix\\Printer\\Profiles.config"))
            {
                try
                {
                    using (FileStream fs1 = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\WelsaRix\\Printer\\Profiles.config", FileMode.Open))
                    {
                        try
                        {
                            XmlSerializer xs1 = new XmlSerializer(typeof(Profiles));
                            profiles = (Profiles)xs1.Deserialize(fs1);
                            
                            this.comProSel.Items.Clear();
                            this.comEditPro.Items.Clear();

                            foreach (fProfile fProfile in profiles.UserProfile)
                            {
                                this.comProSel.Items.Add(fProfile);
                                this.comEditPro.Items.Add(fProfile);
                            }

                            // Setting SelectedIndex raises both SelectedIndexChanged handlers,
                            // which fill the login and edit fields from the first profile.
                            if (this.comProSel.Items.Count > 0)
                            {
                                this.comProSel.SelectedIndex = 0;
                                this.comEditPro.SelectedIndex = 0;
                            }

                        }
                        catch (Exception ex)
                        {
                            // The outer catch shows this message; profiles keeps its previous
                            // content because the assignment above did not happen.
                            throw new Exception(WebPrintClient.Properties.Resources.ErrDeserialize + " " + ex.Message, ex.InnerException);
                        }
                        finally { fs1.Close(); }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(WebPrintClient.Properties.Resources.ErrProfileLoad + " " + ex.Message);
                }

            }
            else
            {
                // A missing file only creates the folder, so a later SaveProfiles can write the
                // file there; the combos stay as they were.
                System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\WelsaRix\\Printer");
            }
        }

        #endregion

        #region "Save Profiles"

        /// <summary>
        /// Overwrites the whole file with data, then always reloads, even after a failed write, so
        /// the combos reflect what is on disk.
        /// </summary>
        private void SaveProfiles(Profiles data)
        {
            try
            {
                XmlSerializer xmlSerial = new XmlSerializer(typeof(Profiles));
                using (StreamWriter sw = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\WelsaRix\\Printer\\Profiles.config", false))
                {
                    xmlSerial.Serialize(sw, data);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.ErrProfileSave + " " + ex.Message);
            }
            LoadProfiles();
        }

        #endregion

        #region "Save Configuration"

        /// <summary>
        /// The type is compared upper-cased, so "profile" and "PROFILE" match; only PROFILE edits
        /// and writes the server list, and every case ends in LoadConfiguration.
        /// </summary>
        private void SaveConfig(string type)
        {
            switch (type.ToUpper())
            {
                case "PROFILE":

                    // No selection, which happens when the server list is empty, opens the dialog
                    // for a new server; a confirmed dialog appends it.
                    if (cboServerList.SelectedItem == null)
                    {
                        try
                        {

                            #region
                            SvrFrm frm = new SvrFrm(null, servers);
                            frm.Text = WebPrintClient.Properties.Resources.frmNewServer;
                            if (frm.ShowDialog(this) == DialogResult.OK)
                            {
                                FXC.WebPrint.fServer newserver = new fServer();

                                // The dialog's values are read by control name, so renaming those
                                // controls in SvrFrm breaks this and the edit branch below.
                                newserver.WelsaRixServerName = frm.Controls["txtServerName"].Text;
                                newserver.WelsaRixServerUrl = frm.Controls["txtServerUrl"].Text;

                                CheckBox chkAuth = (CheckBox)frm.Controls["cboWinAuth"];
                                newserver.WindowsaAuthentication = chkAuth.Checked;

                                CheckBox chkSSO = (CheckBox)frm.Controls["cboSSO"];
                                newserver.SAMLSSO = chkSSO.Checked;


                                if (servers == null)
                                {
                                    servers = new FServers();
                                }

                                servers.WelsaRixServer.Add(newserver);
                            }
                            #endregion

                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("530: " + ex.ToString());
                        }
                    }
                    else
                    {
                        SvrFrm frm = new SvrFrm(cboServerList.SelectedItem as fServer, null);
                        frm.Text = WebPrintClient.Properties.Resources.frmEditServer;
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            fServer localserver = new fServer();

                            localserver.WelsaRixServerName = frm.Controls["txtServerName"].Text;
                            localserver.WelsaRixServerUrl = frm.Controls["txtServerUrl"].Text;

                            CheckBox chkAuth = (CheckBox)frm.Controls["cboWinAuth"];
                            localserver.WindowsaAuthentication = chkAuth.Checked;

                            CheckBox chkSSO = (CheckBox)frm.Controls["cboSSO"];
                            localserver.SAMLSSO = chkSSO.Checked;

                            // The selected entry is removed and the new one appended, so an edited
                            // server moves to the end; editing the first server thus changes which
                            // one LoadConfiguration uses for winsAuth, isSSO and WinsServerUrl.
                            servers.WelsaRixServer.Remove(cboServerList.SelectedItem as fServer);
                            servers.WelsaRixServer.Add(localserver);
                        }
                    }                    

                    // The list is written back after either dialog, confirmed or cancelled, and
                    // then reloaded into both combos.
                    XmlSerializer xmlSerial = new XmlSerializer(typeof(FXC.WebPrint.FServers));
                    using (StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"FXServers.config"))
                    {
                        xmlSerial.Serialize(sw, servers);
                    }
                    LoadConfiguration();
                
                    break;

                case "LOGIN":
                    // LOGIN and any other type only reload the configuration.
                    LoadConfiguration();

                    break;

                default:
                    LoadConfiguration();

                    break;
            }
        }

        #endregion

        #region "Delete Temp File"

        /// <summary>
        /// The existence check keeps File.Delete from throwing on a path whose folder is missing.
        /// </summary>
        private void DeleteOutput(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }


        #endregion

        #region "Language Support"

        /// <summary>
        /// Read once in the constructor. AppSettings.Get returns null for a missing key, which
        /// falls back to en-US like an empty value; "de-DE" in settings returns de-DE.
        /// </summary>
        private string GetLocale()
        {
            string returnLocale = string.Empty;

            try
            {
                returnLocale = ConfigurationManager.AppSettings.Get("Locale");

            }
            catch (Exception ex)
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.ErrLoadLang + " " + ex.Message);
                returnLocale = "en-US";
            }

            if (string.IsNullOrEmpty(returnLocale))
            {
                returnLocale = "en-US";
            }

            return returnLocale;
        }

        private void UpdateLocale(string culture)
        {
            try
            {
                // Writes the executable's own config file, which needs write access to the
                // application folder; errors are shown, not thrown.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // Remove the key in AppSettings
                config.AppSettings.Settings.Remove("Locale");

                // Add the new key in AppSettings
                config.AppSettings.Settings.Add("Locale", culture);
                // Save configuration file

                config.Save(ConfigurationSaveMode.Modified);

                // Force a reload of the changed section.
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.ErrSaveLang + " " + ex.Message);
            }
        }

        #endregion

        #region "Form Controls Handling"

        /*
         * Methods for handling form controls
         */

        //Exit
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the message loop for every open form, not just this one.
            Application.Exit();
        }

        //About
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 display = new AboutBox1();
            // Modeless, owned by this form, so the main window stays usable.
            display.Show(this);
        }

        //Save Profile
        private void btnSaveProfile_Click(object sender, EventArgs e)
        {
            // Only UnauthorizedAccessException is caught here; after it the panels still switch
            // back to the login view.
            tsStatus.Text = WebPrintClient.Properties.Resources.StatSave;

            try
            {
                SaveConfig("PROFILE");
            }

            catch (UnauthorizedAccessException uex)
            {
                MessageBox.Show(this, "You have no permission to change this file.\r\n " + uex.Message,
                                  "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.panEdit.Visible = false;
            this.panLogin.Visible = true;

            tsStatus.Text = WebPrintClient.Properties.Resources.StatSaved;
        }

        //Profile Menu Event
        private void profileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows only the edit panel, hiding the browser and the login panel.
            if (this.webBrowser1.Visible)
            {
                this.webBrowser1.Visible = false;
            }
            if (!this.panEdit.Visible)
            {
                this.panEdit.Visible = true;
            }
            this.panLogin.Visible = false;
        }

        //Login Menu Event
        private void loginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With Windows authentication this connects at once with the selected profile's
            // company and sender but, unlike btnLogin_Click, does not copy autoclose or raw, which
            // keep the values from the last profile selection. Without it, including SSO-only
            // servers, it just shows the login panel.
            if (this.winsAuth)
            {
                // The upload runs synchronously on this thread, so the wait cursor covers the
                // whole request.
                this.Cursor = Cursors.WaitCursor;

                if (this.comProSel.Items.Count > 0)
                {
                    fProfile data = (fProfile)this.comProSel.SelectedItem;
                    ConnectToServer(data.CompanyName, data.SenderName);
                }
                else
                {
                    ConnectToServer("", "");
                }

                this.Cursor = Cursors.Default;
            }
            else
            {
                if (this.webBrowser1.Visible)
                {
                    this.webBrowser1.Visible = false;
                }
                if (!this.panLogin.Visible)
                {
                    this.panLogin.Visible = true;
                }
                this.panEdit.Visible = false;
            }
        }

        /*
        * Mouse Hover Event Handlers
        */

        private void aboutToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // The menu item's tooltip text serves as its status bar hint, and MouseLeave restores
            // the ready text.
            tsStatus.Text = aboutToolStripMenuItem.ToolTipText;
        }

        private void aboutToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            tsStatus.Text = WebPrintClient.Properties.Resources.StatReady;
        }

        private void exitToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            tsStatus.Text = exitToolStripMenuItem.ToolTipText;
        }

        private void exitToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            tsStatus.Text = WebPrintClient.Properties.Resources.StatReady;
        }

        private void profileToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            tsStatus.Text = profileToolStripMenuItem.ToolTipText;
        }

        private void profileToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            tsStatus.Text = WebPrintClient.Properties.Resources.StatReady;
        }

        //Statusbar display or hide
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when Click fires, so this reads the new
            // state.
            if (statusBarToolStripMenuItem.Checked)
            {
                statusStrip1.Visible = true;
                return;
            }
            statusStrip1.Visible = false;
        }      

        //Login Button Event
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Windows authentication skips the typed credentials: username and password keep
            // whatever values they hold.
            if (this.winsAuth)
            {
                this.Cursor = Cursors.WaitCursor;

                if (this.comProSel.Items.Count > 0)
                {
                    fProfile data = (fProfile)this.comProSel.SelectedItem;

                    /* Set local settings for manual register workflow from profile */
                    this.autoclose = data.AutoClose;

                    if (data.ManualRawFax) { this.raw = "1"; } else { this.raw = "0"; }

                    ConnectToServer(data.CompanyName, data.SenderName);
                }
                else
                {
                    ConnectToServer("", "");
                }

                this.Cursor = Cursors.Default;
                return;
            }

            //validation on empty strings
            if (string.IsNullOrEmpty(this.txtLoginUser.Text.Trim()) || string.IsNullOrEmpty(this.txtLoginPwd.Text.Trim()))
            {
                MessageBox.Show(WebPrintClient.Properties.Resources.MsgAuthEmtpy);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            this.username = this.txtLoginUser.Text.Trim();
            // The user name is the second argument, the same pairing used when profiles store
            // FXPass.
            this.password = Secure.FXCEncrypt(this.txtLoginPwd.Text.Trim(), this.username);

            if (this.comProSel.Items.Count > 0)
            {
                fProfile data = (fProfile)this.comProSel.SelectedItem;

                /* Set local settings for manual register workflow from profile */
                this.autoclose = data.AutoClose;

                if (data.ManualRawFax) { this.raw = "1"; } else { this.raw = "0"; }

                ConnectToServer(data.CompanyName, data.SenderName);
            }
            else
            {
                ConnectToServer("", "");
            }

            this.Cursor = Cursors.Default;
        }

        //select profile

        private void comProSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Assumes a selected profile. A saved password goes through Secure.FXCDecrypt with the
            // profile's user name; without SavePassword the password box keeps its previous text.
            fProfile data = comProSel.SelectedItem as fProfile;
            this.txtLoginUser.Text = data.FXUserName;

            /* Set local settings for manual register workflow from profile */
            this.autoclose = data.AutoClose;

            if (data.ManualRawFax) { this.raw = "1"; } else { this.raw = "0"; }

            if (data.SavePassword)
            {
                this.txtLoginPwd.Text = Secure.FXCDecrypt(data.FXPass, data.FXUserName);
            }
        }

        //select profie for edit
        private void comEditPro_SelectedIndexChanged(object sender, EventArgs e)
        {
            // txtPass receives FXPass as stored, without FXCDecrypt.
            fProfile data = comEditPro.SelectedItem as fProfile;
            this.txtCompName.Text = data.CompanyName;
            this.txtPass.Text = data.FXPass;
            this.txtSenderName.Text = data.SenderName;
            this.txtUser.Text = data.FXUserName;
            this.chkSavePass.Checked = data.SavePassword;
            this.chkAutoClose.Checked = data.AutoClose;
            this.chkisRaw.Checked = data.ManualRawFax;
        }

        //Add new profile
        private void btnAddNewP_Click(object sender, EventArgs e)
        {
            try
            {
                // EditFrm values are read by control name. After saving, the reload selects the
                // first profile again, not the new one.
                EditFrm frm = new EditFrm(true, null);
                frm.Text = WebPrintClient.Properties.Resources.frmNewProfile;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtCompName.Text = frm.Controls["txtCompany"].Text;
                    this.txtPass.Text = frm.Controls["txtPass"].Text;
                    this.txtSenderName.Text = frm.Controls["txtSender"].Text;
                    this.txtUser.Text = frm.Controls["txtUser"].Text;

                    string pro = frm.Controls["txtProfile"].Text;
                    bool savepass = ((System.Windows.Forms.CheckBox)frm.Controls["chkRememberPass"]).Checked;
                    bool autoclose = ((System.Windows.Forms.CheckBox)frm.Controls["chkAutoClose"]).Checked;
                    bool rawfax = ((System.Windows.Forms.CheckBox)frm.Controls["chkRawFax"]).Checked;

                    fProfile new_profile = new fProfile();
                    new_profile.CompanyName = this.txtCompName.Text.Trim();
                    new_profile.FXUserName = this.txtUser.Text.Trim();
                    new_profile.ProfileName = pro;
                    new_profile.SenderName = this.txtSenderName.Text.Trim();
                    new_profile.SavePassword = savepass;
                    new_profile.AutoClose = autoclose;
                    new_profile.ManualRawFax = rawfax;
                    // When the password is not to be saved, FXPass still gets the FXCEncrypt
                    // result of an empty string.
                    new_profile.FXPass = Secure.FXCEncrypt(savepass ? this.txtPass.Text.Trim() : string.Empty, this.txtUser.Text.Trim());

                    this.profiles.UserProfile.Add(new_profile);

                    SaveProfiles(this.profiles);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Launch Add Error: " + ex.Message);
            }
        }

        //Remove a profile
        private void btnRemoveP_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(WebPrintClient.Properties.Resources.MsgRemoveProfileConf, "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                try
                {
                    // Removes the same object the combo shows, then saving reloads and selects the
                    // first remaining profile.
                    profiles.UserProfile.Remove(this.comEditPro.SelectedItem as fProfile);
                    SaveProfiles(this.profiles);
                }
                catch (Exception ex) { MessageBox.Show(WebPrintClient.Properties.Resources.ErrProfileDel + " " + ex.Message); }
            }
        }

        //Launch edit profile window
        private void btnEditP_Click(object sender, EventArgs e)
        {
            try
            {
                EditFrm frm = new EditFrm(false, this.comEditPro.SelectedItem as fProfile);
                frm.Text = WebPrintClient.Properties.Resources.frmEditServer;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtCompName.Text = frm.Controls["txtCompany"].Text;
                    this.txtPass.Text = frm.Controls["txtPass"].Text;
                    this.txtSenderName.Text = frm.Controls["txtSender"].Text;
                    this.txtUser.Text = frm.Controls["txtUser"].Text;

                    string pro = frm.Controls["txtProfile"].Text;
                    bool savepass = ((System.Windows.Forms.CheckBox)frm.Controls["chkRememberPass"]).Checked;
                    bool autoclose = ((System.Windows.Forms.CheckBox)frm.Controls["chkAutoClose"]).Checked;
                    bool rawfax = ((System.Windows.Forms.CheckBox)frm.Controls["chkRawFax"]).Checked;

                    fProfile edit_profile = new fProfile();
                    edit_profile.CompanyName = this.txtCompName.Text.Trim();
                    edit_profile.FXUserName = this.txtUser.Text.Trim();
                    edit_profile.ProfileName = pro;
                    edit_profile.SenderName = this.txtSenderName.Text.Trim();
                    edit_profile.SavePassword = savepass;
                    edit_profile.ManualRawFax = rawfax;
                    edit_profile.AutoClose = autoclose;
                    edit_profile.FXPass = Secure.FXCEncrypt(savepass ? this.txtPass.Text.Trim() : string.Empty, this.txtUser.Text.Trim());

                    //remove the old one
                    this.profiles.UserProfile.Remove(this.comEditPro.SelectedItem as fProfile);
                    //add new one
                    this.profiles.UserProfile.Add(edit_profile);

                    SaveProfiles(this.profiles);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error launch edit: " + ex.Message);
            }
        }

        /// <summary>
        /// Also fires when LoadConfiguration sets Checked, replacing any configured port with 443
        /// or 80.
        /// </summary>
        private void chkSSL_CheckedChanged(object sender, EventArgs e)
        {            
            if (this.chkSSL.Checked)
            {
                this.txtPort.Text = "443";
            }
            else
            {
                this.txtPort.Text = "80";
            }
        }

        private void btnRemoveSvr_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(WebPrintClient.Properties.Resources.RemoveServer, "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                try
                {
                    // The finally block reloads from the file either way, so after a failed write
                    // the removed server shows up again.
                    servers.WelsaRixServer.Remove(cboServerList.SelectedItem as fServer);

                    XmlSerializer xmlSerial = new XmlSerializer(typeof(FXC.WebPrint.FServers));

                    using (StreamWriter sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"FXServers.config"))
                    {
                        xmlSerial.Serialize(sw, servers);
                    }
                }
                catch (UnauthorizedAccessException uex)
                {
                    MessageBox.Show(this, "You have no permission to change this file.\r\n " + uex.Message,
                                      "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(WebPrintClient.Properties.Resources.ErrProfileDel + " " + ex.Message);
                }
                finally
                {
                    this.LoadConfiguration();
                }
            }
        }
        #endregion

        #region "Language Support Event Handling"

        /// <summary>
        /// Only the saved setting changes; the UI culture was fixed in the constructor, hence the
        /// restart prompt. The locale field changes now, so later print driver URLs already send
        /// the new lang value.
        /// </summary>
        private void defaultEnglishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateLocale("en-US");
            locale = "en-US";

            MessageBox.Show("Language updated to Default (English). Restart application to apply changes.",
                                              "Language Changed", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Same steps as the English item, with de-DE.
        /// </summary>
        private void germanGermanyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateLocale("de-DE");
            locale = "de-DE";

            MessageBox.Show("Language updated to German. Restart application to apply changes.",
                                              "Language Changed", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        private void btnSaveNExit_Click(object sender, EventArgs e)
        {
        }
    }
}
