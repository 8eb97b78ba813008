/*
 * Shows a profile for editing, or empty fields for a new one. The fields are laid out by
 * DialogLayout in rows 0 to 7 with the buttons in row 8, and the stored password is decrypted
 * before it is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FXC.WebPrint;
using WebPrintClient.Security;

namespace WebPrintClient
{
    /// <summary>
    /// The profile dialog. Form1 reads the fields back by name from Controls after OK, so every
    /// field sits directly on the form.
    /// </summary>
    public class EditFrm : Form
    {
        private TextBox txtProfile = new TextBox();
        private TextBox txtUser = new TextBox();
        private TextBox txtPass = new TextBox();
        private TextBox txtCompany = new TextBox();
        private TextBox txtSender = new TextBox();
        private CheckBox chkRememberPass = new CheckBox();
        private CheckBox chkAutoClose = new CheckBox();
        private CheckBox chkRawFax = new CheckBox();

        /// <summary>
        /// When isNew is true, or no profile is given, every field stays empty and unchecked.
        /// </summary>
        public EditFrm(bool isNew, fProfile profile)
        {
            InitializeComponent();
            if (!isNew && profile != null)
            {
                txtProfile.Text = profile.ProfileName;
                txtUser.Text = profile.FXUserName;
                // FXPass was encrypted with FXUserName as the key, so the same profile's user name
                // decrypts it. An FXPass that is null or not hexadecimal throws here, before the
                // dialog appears.
                txtPass.Text = Secure.FXCDecrypt(profile.FXPass, profile.FXUserName);
                txtCompany.Text = profile.CompanyName;
                txtSender.Text = profile.SenderName;
                chkRememberPass.Checked = profile.SavePassword;
                chkAutoClose.Checked = profile.AutoClose;
                chkRawFax.Checked = profile.ManualRawFax;
            }
        }

        private void InitializeComponent()
        {
            txtPass.PasswordChar = '*';
            DialogLayout.AddField(this, "txtProfile", txtProfile, "Profile name:", 0);
            DialogLayout.AddField(this, "txtUser", txtUser, "User name:", 1);
            DialogLayout.AddField(this, "txtPass", txtPass, "Password:", 2);
            DialogLayout.AddField(this, "txtCompany", txtCompany, "Company:", 3);
            DialogLayout.AddField(this, "txtSender", txtSender, "Sender:", 4);
            DialogLayout.AddField(this, "chkRememberPass", chkRememberPass, "Remember password", 5);
            DialogLayout.AddField(this, "chkAutoClose", chkAutoClose, "Close when done", 6);
            DialogLayout.AddField(this, "chkRawFax", chkRawFax, "Raw fax", 7);
            DialogLayout.AddButtons(this, 8);
        }
    }
}
