using System;
using System.Drawing;
using System.Windows.Forms;
using FXC.WebPrint;

namespace WebPrintClient
{
    /// <summary>
    /// The server dialog: a new server when none is given, else the given one to edit. Form1 reads
    /// the fields back by name from Controls after OK.
    /// </summary>
    public class SvrFrm : Form
    {
        private TextBox txtServerName = new TextBox();
        private TextBox txtServerUrl = new TextBox();
        private CheckBox cboWinAuth = new CheckBox();
        private CheckBox cboSSO = new CheckBox();

        public SvrFrm(fServer server, FServers servers)
        {
            InitializeComponent();
            if (server != null)
            {
                txtServerName.Text = server.WelsaRixServerName;
                txtServerUrl.Text = server.WelsaRixServerUrl;
                cboWinAuth.Checked = server.WindowsaAuthentication;
                cboSSO.Checked = server.SAMLSSO;
            }
        }

        private void InitializeComponent()
        {
            DialogLayout.AddField(this, "txtServerName", txtServerName, "Server name:", 0);
            DialogLayout.AddField(this, "txtServerUrl", txtServerUrl, "Server URL:", 1);
            DialogLayout.AddField(this, "cboWinAuth", cboWinAuth, "Windows authentication", 2);
            DialogLayout.AddField(this, "cboSSO", cboSSO, "SAML single sign-on", 3);
            DialogLayout.AddButtons(this, 4);
        }
    }
}
