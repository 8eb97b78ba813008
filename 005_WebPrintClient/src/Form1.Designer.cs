namespace WebPrintClient
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultEnglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.germanGermanyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.freToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.czechCzechRepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hungarianHungaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.norwegianNorwayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slovakSlovakiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spanishSpainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turkeyTurkeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseHKToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseTaiwanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.japaneseJapanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.koreanKoreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.malayMalaysiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panEdit = new System.Windows.Forms.Panel();
            this.btnRemoveSvr = new System.Windows.Forms.Button();
            this.cboServerList = new System.Windows.Forms.ComboBox();
            this.chkSSL = new System.Windows.Forms.CheckBox();
            this.chkSavePass = new System.Windows.Forms.CheckBox();
            this.btnEditP = new System.Windows.Forms.Button();
            this.btnAddNewP = new System.Windows.Forms.Button();
            this.btnRemoveP = new System.Windows.Forms.Button();
            this.txtCompName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSenderName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.comEditPro = new System.Windows.Forms.ComboBox();
            this.chkisRaw = new System.Windows.Forms.CheckBox();
            this.btnSaveSvr = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.chkAutoClose = new System.Windows.Forms.CheckBox();
            this.panLogin = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.cboLoginServer = new System.Windows.Forms.ComboBox();
            this.comProSel = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSaveNExit = new System.Windows.Forms.Button();
            this.btnDelnExit = new System.Windows.Forms.Button();
            this.txtLoginPwd = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtLoginUser = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panEdit.SuspendLayout();
            this.panLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.CausesValidation = false;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsStatus
            // 
            this.tsStatus.Name = "tsStatus";
            resources.ApplyResources(this.tsStatus, "tsStatus");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.exitToolStripMenuItem.MouseEnter += new System.EventHandler(this.exitToolStripMenuItem_MouseEnter);
            this.exitToolStripMenuItem.MouseLeave += new System.EventHandler(this.exitToolStripMenuItem_MouseLeave);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profileToolStripMenuItem,
            this.loginToolStripMenuItem,
            this.toolStripSeparator1,
            this.languageToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // profileToolStripMenuItem
            // 
            this.profileToolStripMenuItem.Name = "profileToolStripMenuItem";
            resources.ApplyResources(this.profileToolStripMenuItem, "profileToolStripMenuItem");
            this.profileToolStripMenuItem.Click += new System.EventHandler(this.profileToolStripMenuItem_Click);
            this.profileToolStripMenuItem.MouseEnter += new System.EventHandler(this.profileToolStripMenuItem_MouseEnter);
            this.profileToolStripMenuItem.MouseLeave += new System.EventHandler(this.profileToolStripMenuItem_MouseLeave);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            resources.ApplyResources(this.loginToolStripMenuItem, "loginToolStripMenuItem");
            this.loginToolStripMenuItem.Click += new System.EventHandler(this.loginToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultEnglishToolStripMenuItem,
            this.germanGermanyToolStripMenuItem,
            this.freToolStripMenuItem,
            this.czechCzechRepToolStripMenuItem,
            this.hungarianHungaryToolStripMenuItem,
            this.norwegianNorwayToolStripMenuItem,
            this.slovakSlovakiaToolStripMenuItem,
            this.spanishSpainToolStripMenuItem,
            this.turkeyTurkeToolStripMenuItem,
            this.chineseHKToolStripMenuItem,
            this.chineseTaiwanToolStripMenuItem,
            this.japaneseJapanToolStripMenuItem,
            this.koreanKoreaToolStripMenuItem,
            this.malayMalaysiaToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // defaultEnglishToolStripMenuItem
            // 
            this.defaultEnglishToolStripMenuItem.Name = "defaultEnglishToolStripMenuItem";
            resources.ApplyResources(this.defaultEnglishToolStripMenuItem, "defaultEnglishToolStripMenuItem");
            this.defaultEnglishToolStripMenuItem.Tag = "en-US";
            this.defaultEnglishToolStripMenuItem.Click += new System.EventHandler(this.defaultEnglishToolStripMenuItem_Click);
            // 
            // germanGermanyToolStripMenuItem
            // 
            this.germanGermanyToolStripMenuItem.Name = "germanGermanyToolStripMenuItem";
            resources.ApplyResources(this.germanGermanyToolStripMenuItem, "germanGermanyToolStripMenuItem");
            this.germanGermanyToolStripMenuItem.Tag = "de-DE";
            this.germanGermanyToolStripMenuItem.Click += new System.EventHandler(this.germanGermanyToolStripMenuItem_Click);
            // 
            // freToolStripMenuItem
            // 
            this.freToolStripMenuItem.Name = "freToolStripMenuItem";
            resources.ApplyResources(this.freToolStripMenuItem, "freToolStripMenuItem");
            this.freToolStripMenuItem.Tag = "fr-FR";
            // 
            // czechCzechRepToolStripMenuItem
            // 
            this.czechCzechRepToolStripMenuItem.Name = "czechCzechRepToolStripMenuItem";
            resources.ApplyResources(this.czechCzechRepToolStripMenuItem, "czechCzechRepToolStripMenuItem");
            this.czechCzechRepToolStripMenuItem.Tag = "cz-CZ";
            // 
            // hungarianHungaryToolStripMenuItem
            // 
            this.hungarianHungaryToolStripMenuItem.Name = "hungarianHungaryToolStripMenuItem";
            resources.ApplyResources(this.hungarianHungaryToolStripMenuItem, "hungarianHungaryToolStripMenuItem");
            this.hungarianHungaryToolStripMenuItem.Tag = "hu-HU";
            // 
            // norwegianNorwayToolStripMenuItem
            // 
            this.norwegianNorwayToolStripMenuItem.Name = "norwegianNorwayToolStripMenuItem";
            resources.ApplyResources(this.norwegianNorwayToolStripMenuItem, "norwegianNorwayToolStripMenuItem");
            this.norwegianNorwayToolStripMenuItem.Tag = "nb-NO";
            // 
            // slovakSlovakiaToolStripMenuItem
            // 
            this.slovakSlovakiaToolStripMenuItem.Name = "slovakSlovakiaToolStripMenuItem";
            resources.ApplyResources(this.slovakSlovakiaToolStripMenuItem, "slovakSlovakiaToolStripMenuItem");
            this.slovakSlovakiaToolStripMenuItem.Tag = "sk-SK";
            // 
            // spanishSpainToolStripMenuItem
            // 
            this.spanishSpainToolStripMenuItem.Name = "spanishSpainToolStripMenuItem";
            resources.ApplyResources(this.spanishSpainToolStripMenuItem, "spanishSpainToolStripMenuItem");
            this.spanishSpainToolStripMenuItem.Tag = "es-ES";
            // 
            // turkeyTurkeToolStripMenuItem
            // 
            this.turkeyTurkeToolStripMenuItem.Name = "turkeyTurkeToolStripMenuItem";
            resources.ApplyResources(this.turkeyTurkeToolStripMenuItem, "turkeyTurkeToolStripMenuItem");
            this.turkeyTurkeToolStripMenuItem.Tag = "tr-TR";
            // 
            // chineseHKToolStripMenuItem
            // 
            this.chineseHKToolStripMenuItem.Name = "chineseHKToolStripMenuItem";
            resources.ApplyResources(this.chineseHKToolStripMenuItem, "chineseHKToolStripMenuItem");
            this.chineseHKToolStripMenuItem.Tag = "zh-HK";
            // 
            // chineseTaiwanToolStripMenuItem
            // 
            this.chineseTaiwanToolStripMenuItem.Name = "chineseTaiwanToolStripMenuItem";
            resources.ApplyResources(this.chineseTaiwanToolStripMenuItem, "chineseTaiwanToolStripMenuItem");
            this.chineseTaiwanToolStripMenuItem.Tag = "zh-TW";
            // 
            // japaneseJapanToolStripMenuItem
            // 
            this.japaneseJapanToolStripMenuItem.Name = "japaneseJapanToolStripMenuItem";
            resources.ApplyResources(this.japaneseJapanToolStripMenuItem, "japaneseJapanToolStripMenuItem");
            this.japaneseJapanToolStripMenuItem.Tag = "ja-JP";
            // 
            // koreanKoreaToolStripMenuItem
            // 
            this.koreanKoreaToolStripMenuItem.Name = "koreanKoreaToolStripMenuItem";
            resources.ApplyResources(this.koreanKoreaToolStripMenuItem, "koreanKoreaToolStripMenuItem");
            this.koreanKoreaToolStripMenuItem.Tag = "ko-KR";
            // 
            // malayMalaysiaToolStripMenuItem
            // 
            this.malayMalaysiaToolStripMenuItem.Name = "malayMalaysiaToolStripMenuItem";
            resources.ApplyResources(this.malayMalaysiaToolStripMenuItem, "malayMalaysiaToolStripMenuItem");
            this.malayMalaysiaToolStripMenuItem.Tag = "ms-MY";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            resources.ApplyResources(this.statusBarToolStripMenuItem, "statusBarToolStripMenuItem");
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.MouseEnter += new System.EventHandler(this.aboutToolStripMenuItem_MouseEnter);
            this.aboutToolStripMenuItem.MouseLeave += new System.EventHandler(this.aboutToolStripMenuItem_MouseLeave);
            // 
            // panEdit
            // 
            resources.ApplyResources(this.panEdit, "panEdit");
            this.panEdit.BackColor = System.Drawing.Color.White;
            this.panEdit.Controls.Add(this.btnRemoveSvr);
            this.panEdit.Controls.Add(this.cboServerList);
            this.panEdit.Controls.Add(this.chkSSL);
            this.panEdit.Controls.Add(this.chkSavePass);
            this.panEdit.Controls.Add(this.btnEditP);
            this.panEdit.Controls.Add(this.btnAddNewP);
            this.panEdit.Controls.Add(this.btnRemoveP);
            this.panEdit.Controls.Add(this.txtCompName);
            this.panEdit.Controls.Add(this.label12);
            this.panEdit.Controls.Add(this.txtSenderName);
            this.panEdit.Controls.Add(this.label11);
            this.panEdit.Controls.Add(this.label10);
            this.panEdit.Controls.Add(this.comEditPro);
            this.panEdit.Controls.Add(this.chkisRaw);
            this.panEdit.Controls.Add(this.btnSaveSvr);
            this.panEdit.Controls.Add(this.label4);
            this.panEdit.Controls.Add(this.label5);
            this.panEdit.Controls.Add(this.txtPass);
            this.panEdit.Controls.Add(this.txtUser);
            this.panEdit.Controls.Add(this.label3);
            this.panEdit.Controls.Add(this.label2);
            this.panEdit.Controls.Add(this.label1);
            this.panEdit.Controls.Add(this.txtPort);
            this.panEdit.Controls.Add(this.txtServer);
            this.panEdit.Controls.Add(this.chkAutoClose);
            this.panEdit.Name = "panEdit";
            // 
            // btnRemoveSvr
            // 
            resources.ApplyResources(this.btnRemoveSvr, "btnRemoveSvr");
            this.btnRemoveSvr.Name = "btnRemoveSvr";
            this.btnRemoveSvr.UseVisualStyleBackColor = true;
            this.btnRemoveSvr.Click += new System.EventHandler(this.btnRemoveSvr_Click);
            // 
            // cboServerList
            // 
            this.cboServerList.DisplayMember = "WelsaRixServerName";
            this.cboServerList.FormattingEnabled = true;
            resources.ApplyResources(this.cboServerList, "cboServerList");
            this.cboServerList.Name = "cboServerList";
            this.cboServerList.ValueMember = "WelsaRixServerUrl";
            // 
            // chkSSL
            // 
            resources.ApplyResources(this.chkSSL, "chkSSL");
            this.chkSSL.Name = "chkSSL";
            this.chkSSL.UseVisualStyleBackColor = true;
            this.chkSSL.CheckedChanged += new System.EventHandler(this.chkSSL_CheckedChanged);
            // 
            // chkSavePass
            // 
            resources.ApplyResources(this.chkSavePass, "chkSavePass");
            this.chkSavePass.Name = "chkSavePass";
            this.chkSavePass.UseVisualStyleBackColor = true;
            // 
            // btnEditP
            // 
            resources.ApplyResources(this.btnEditP, "btnEditP");
            this.btnEditP.Name = "btnEditP";
            this.toolTip1.SetToolTip(this.btnEditP, resources.GetString("btnEditP.ToolTip"));
            this.btnEditP.UseVisualStyleBackColor = true;
            this.btnEditP.Click += new System.EventHandler(this.btnEditP_Click);
            // 
            // btnAddNewP
            // 
            resources.ApplyResources(this.btnAddNewP, "btnAddNewP");
            this.btnAddNewP.Name = "btnAddNewP";
            this.toolTip1.SetToolTip(this.btnAddNewP, resources.GetString("btnAddNewP.ToolTip"));
            this.btnAddNewP.UseVisualStyleBackColor = true;
            this.btnAddNewP.Click += new System.EventHandler(this.btnAddNewP_Click);
            // 
            // btnRemoveP
            // 
            resources.ApplyResources(this.btnRemoveP, "btnRemoveP");
            this.btnRemoveP.Name = "btnRemoveP";
            this.toolTip1.SetToolTip(this.btnRemoveP, resources.GetString("btnRemoveP.ToolTip"));
            this.btnRemoveP.UseVisualStyleBackColor = true;
            this.btnRemoveP.Click += new System.EventHandler(this.btnRemoveP_Click);
            // 
            // txtCompName
            // 
            resources.ApplyResources(this.txtCompName, "txtCompName");
            this.txtCompName.Name = "txtCompName";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // txtSenderName
            // 
            resources.ApplyResources(this.txtSenderName, "txtSenderName");
            this.txtSenderName.Name = "txtSenderName";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // comEditPro
            // 
            this.comEditPro.DisplayMember = "ProfileName";
            this.comEditPro.FormattingEnabled = true;
            resources.ApplyResources(this.comEditPro, "comEditPro");
            this.comEditPro.Name = "comEditPro";
            this.toolTip1.SetToolTip(this.comEditPro, resources.GetString("comEditPro.ToolTip"));
            this.comEditPro.SelectedIndexChanged += new System.EventHandler(this.comEditPro_SelectedIndexChanged);
            // 
            // chkisRaw
            // 
            resources.ApplyResources(this.chkisRaw, "chkisRaw");
            this.chkisRaw.Name = "chkisRaw";
            this.toolTip1.SetToolTip(this.chkisRaw, resources.GetString("chkisRaw.ToolTip"));
            this.chkisRaw.UseVisualStyleBackColor = true;
            // 
            // btnSaveSvr
            // 
            this.btnSaveSvr.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSaveSvr, "btnSaveSvr");
            this.btnSaveSvr.Name = "btnSaveSvr";
            this.toolTip1.SetToolTip(this.btnSaveSvr, resources.GetString("btnSaveSvr.ToolTip"));
            this.btnSaveSvr.UseVisualStyleBackColor = false;
            this.btnSaveSvr.Click += new System.EventHandler(this.btnSaveProfile_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtPass
            // 
            resources.ApplyResources(this.txtPass, "txtPass");
            this.txtPass.Name = "txtPass";
            // 
            // txtUser
            // 
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(65)))), ((int)(((byte)(238)))));
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtPort
            // 
            resources.ApplyResources(this.txtPort, "txtPort");
            this.txtPort.Name = "txtPort";
            this.toolTip1.SetToolTip(this.txtPort, resources.GetString("txtPort.ToolTip"));
            // 
            // txtServer
            // 
            resources.ApplyResources(this.txtServer, "txtServer");
            this.txtServer.Name = "txtServer";
            this.toolTip1.SetToolTip(this.txtServer, resources.GetString("txtServer.ToolTip"));
            // 
            // chkAutoClose
            // 
            resources.ApplyResources(this.chkAutoClose, "chkAutoClose");
            this.chkAutoClose.Name = "chkAutoClose";
            this.toolTip1.SetToolTip(this.chkAutoClose, resources.GetString("chkAutoClose.ToolTip"));
            this.chkAutoClose.UseVisualStyleBackColor = true;
            // 
            // panLogin
            // 
            resources.ApplyResources(this.panLogin, "panLogin");
            this.panLogin.BackColor = System.Drawing.Color.White;
            this.panLogin.Controls.Add(this.label13);
            this.panLogin.Controls.Add(this.cboLoginServer);
            this.panLogin.Controls.Add(this.comProSel);
            this.panLogin.Controls.Add(this.label9);
            this.panLogin.Controls.Add(this.btnSaveNExit);
            this.panLogin.Controls.Add(this.btnDelnExit);
            this.panLogin.Controls.Add(this.txtLoginPwd);
            this.panLogin.Controls.Add(this.label7);
            this.panLogin.Controls.Add(this.txtLoginUser);
            this.panLogin.Controls.Add(this.btnLogin);
            this.panLogin.Controls.Add(this.label6);
            this.panLogin.Controls.Add(this.label8);
            this.panLogin.Cursor = System.Windows.Forms.Cursors.Default;
            this.panLogin.Name = "panLogin";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // cboLoginServer
            // 
            this.cboLoginServer.DisplayMember = "WelsaRixServerName";
            this.cboLoginServer.FormattingEnabled = true;
            resources.ApplyResources(this.cboLoginServer, "cboLoginServer");
            this.cboLoginServer.Name = "cboLoginServer";
            this.cboLoginServer.ValueMember = "WelsaRixServerUrl";
            // 
            // comProSel
            // 
            this.comProSel.BackColor = System.Drawing.SystemColors.Window;
            this.comProSel.DisplayMember = "ProfileName";
            this.comProSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comProSel.FormattingEnabled = true;
            resources.ApplyResources(this.comProSel, "comProSel");
            this.comProSel.Name = "comProSel";
            this.toolTip1.SetToolTip(this.comProSel, resources.GetString("comProSel.ToolTip"));
            this.comProSel.SelectedIndexChanged += new System.EventHandler(this.comProSel_SelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // btnSaveNExit
            // 
            resources.ApplyResources(this.btnSaveNExit, "btnSaveNExit");
            this.btnSaveNExit.Name = "btnSaveNExit";
            this.btnSaveNExit.UseVisualStyleBackColor = true;
            this.btnSaveNExit.Click += new System.EventHandler(this.btnSaveNExit_Click);
            // 
            // btnDelnExit
            // 
            resources.ApplyResources(this.btnDelnExit, "btnDelnExit");
            this.btnDelnExit.Name = "btnDelnExit";
            this.btnDelnExit.UseVisualStyleBackColor = true;
            // 
            // txtLoginPwd
            // 
            resources.ApplyResources(this.txtLoginPwd, "txtLoginPwd");
            this.txtLoginPwd.Name = "txtLoginPwd";
            this.toolTip1.SetToolTip(this.txtLoginPwd, resources.GetString("txtLoginPwd.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtLoginUser
            // 
            resources.ApplyResources(this.txtLoginUser, "txtLoginUser");
            this.txtLoginUser.Name = "txtLoginUser";
            this.toolTip1.SetToolTip(this.txtLoginUser, resources.GetString("txtLoginUser.ToolTip"));
            // 
            // btnLogin
            // 
            resources.ApplyResources(this.btnLogin, "btnLogin");
            this.btnLogin.Name = "btnLogin";
            this.toolTip1.SetToolTip(this.btnLogin, resources.GetString("btnLogin.ToolTip"));
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(65)))), ((int)(((byte)(238)))));
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Name = "label8";
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panLogin);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.panEdit);
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panEdit.ResumeLayout(false);
            this.panEdit.PerformLayout();
            this.panLogin.ResumeLayout(false);
            this.panLogin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatus;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem profileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel panEdit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Button btnSaveSvr;
        private System.Windows.Forms.Panel panLogin;
        private System.Windows.Forms.TextBox txtLoginPwd;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtLoginUser;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSaveNExit;
        private System.Windows.Forms.Button btnDelnExit;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkisRaw;
        private System.Windows.Forms.CheckBox chkAutoClose;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comProSel;
        private System.Windows.Forms.TextBox txtCompName;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSenderName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comEditPro;
        private System.Windows.Forms.Button btnEditP;
        private System.Windows.Forms.Button btnAddNewP;
        private System.Windows.Forms.Button btnRemoveP;
        private System.Windows.Forms.CheckBox chkSavePass;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkSSL;
        private System.Windows.Forms.ComboBox cboServerList;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cboLoginServer;
        private System.Windows.Forms.Button btnRemoveSvr;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultEnglishToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem germanGermanyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem freToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem czechCzechRepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hungarianHungaryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem norwegianNorwayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem slovakSlovakiaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spanishSpainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turkeyTurkeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chineseHKToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chineseTaiwanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem japaneseJapanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem koreanKoreaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem malayMalaysiaToolStripMenuItem;
    }
}
