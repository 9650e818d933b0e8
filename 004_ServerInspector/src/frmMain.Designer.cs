namespace ServerInspector
{
    public partial class frmMain
    {
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            global::System.Windows.Forms.TreeNode treeNode1 = new global::System.Windows.Forms.TreeNode("Monitored Servers", 21, 21);
            global::System.Windows.Forms.TreeNode treeNode2 = new global::System.Windows.Forms.TreeNode("Monitoring Status", 40, 40);
            global::System.Windows.Forms.TreeNode treeNode3 = new global::System.Windows.Forms.TreeNode("General", 49, 49);
            global::System.Windows.Forms.TreeNode treeNode4 = new global::System.Windows.Forms.TreeNode("E-Mail", 2, 4);
            global::System.Windows.Forms.TreeNode treeNode5 = new global::System.Windows.Forms.TreeNode("SMS", 48, 48);
            global::System.Windows.Forms.TreeNode treeNode6 = new global::System.Windows.Forms.TreeNode("Notifications", 37, 37, new global::System.Windows.Forms.TreeNode[] { treeNode4, treeNode5 });
            global::System.Windows.Forms.TreeNode treeNode7 = new global::System.Windows.Forms.TreeNode("Users", 43, 43);
            global::System.Windows.Forms.TreeNode treeNode8 = new global::System.Windows.Forms.TreeNode("Groups", 45, 45);
            global::System.Windows.Forms.TreeNode treeNode9 = new global::System.Windows.Forms.TreeNode("Alert Recipients", 17, 17, new global::System.Windows.Forms.TreeNode[] { treeNode7, treeNode8 });
            global::System.Windows.Forms.TreeNode treeNode10 = new global::System.Windows.Forms.TreeNode("Journal Database", 47, 47);
            global::System.Windows.Forms.TreeNode treeNode11 = new global::System.Windows.Forms.TreeNode("Monitoring Service");
            global::System.Windows.Forms.TreeNode treeNode12 = new global::System.Windows.Forms.TreeNode("Smartphone Access");
            global::System.Windows.Forms.TreeNode treeNode13 = new global::System.Windows.Forms.TreeNode("Web Output", 51, 51);
            global::System.Windows.Forms.TreeNode treeNode14 = new global::System.Windows.Forms.TreeNode("Configuration", 1, 1, new global::System.Windows.Forms.TreeNode[] { treeNode3, treeNode6, treeNode9, treeNode10, treeNode11, treeNode12, treeNode13 });
            global::System.Windows.Forms.TreeNode treeNode15 = new global::System.Windows.Forms.TreeNode("Log", 32, 32);
            global::System.Windows.Forms.TreeNode treeNode16 = new global::System.Windows.Forms.TreeNode("Reports", 14, 14);
            global::System.Windows.Forms.TreeNode treeNode17 = new global::System.Windows.Forms.TreeNode("Tools", new global::System.Windows.Forms.TreeNode[] { treeNode15, treeNode16 });
            global::System.Windows.Forms.TreeNode treeNode18 = new global::System.Windows.Forms.TreeNode("License", 24, 24);
            global::System.Windows.Forms.TreeNode treeNode19 = new global::System.Windows.Forms.TreeNode("Version", 23, 23);
            global::System.Windows.Forms.TreeNode treeNode20 = new global::System.Windows.Forms.TreeNode("Server Inspector", new global::System.Windows.Forms.TreeNode[] { treeNode1, treeNode2, treeNode14, treeNode17, treeNode18, treeNode19 });
            this.cmServers = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddServer = new global::System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new global::System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsiOpen = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsiSave = new global::System.Windows.Forms.ToolStripMenuItem();
            this.importConfigurationToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.saveConfigurationToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new global::System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.addANewServerToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.addAMonitoringCheckToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ToolstoolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.reportWizardToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.visitDefSuncomToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ggToolStripMenuItem = new global::System.Windows.Forms.ToolStripSeparator();
            this.infoToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.dateiToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.openConfigurationToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.exportConfigurationToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.bearbeitenToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.germanToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.hilfeToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.brivoRioHomepageToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new global::System.Windows.Forms.StatusStrip();
            this.imglTree = new global::System.Windows.Forms.ImageList(this.components);
            this.splitContainer = new global::System.Windows.Forms.SplitContainer();
            this.tvMain = new global::System.Windows.Forms.TreeView();
            this.tabMain = new Crownwood.Magic.Controls.TabControl();
            this.tabStatus = new Crownwood.Magic.Controls.TabPage();
            this.lvStatus = new global::System.Windows.Forms.ListView();
            this.columnHeader1 = new global::System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new global::System.Windows.Forms.ColumnHeader();
            this.chStatusDescription = new global::System.Windows.Forms.ColumnHeader();
            this.chStatusInterval = new global::System.Windows.Forms.ColumnHeader();
            this.chStatusAlerts = new global::System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new global::System.Windows.Forms.ColumnHeader();
            this.cmStatus = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem4 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.resetMonitoringStatusToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tabServerObjects = new Crownwood.Magic.Controls.TabPage();
            this.lvServerObjects = new global::System.Windows.Forms.ListView();
            this.chObjectName = new global::System.Windows.Forms.ColumnHeader();
            this.chObjectDescription = new global::System.Windows.Forms.ColumnHeader();
            this.chObjectInterval = new global::System.Windows.Forms.ColumnHeader();
            this.chObjectAlerts = new global::System.Windows.Forms.ColumnHeader();
            this.chObjectStatus = new global::System.Windows.Forms.ColumnHeader();
            this.cmResources = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiResourceAdd = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editMonitoringCheckToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResourceDelete = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetMonitoringStatus = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tabOverview = new Crownwood.Magic.Controls.TabPage();
            this.lblHome_Resources = new global::System.Windows.Forms.Label();
            this.ixiOverlay = new global::System.Windows.Forms.PictureBox();
            this.lblTools = new global::System.Windows.Forms.Label();
            this.lblConfiguration = new global::System.Windows.Forms.Label();
            this.lblVersionInformation = new global::System.Windows.Forms.Label();
            this.lblHome_DocumentationOverview = new global::System.Windows.Forms.Label();
            this.lblHome_ContactUs = new global::System.Windows.Forms.Label();
            this.lblHome_GettingStarted = new global::System.Windows.Forms.Label();
            this.lblHome_ReportWizard = new global::System.Windows.Forms.Label();
            this.lblHome_ShowLog = new global::System.Windows.Forms.Label();
            this.lblHome_ConfigureSMS = new global::System.Windows.Forms.Label();
            this.lblHome_ConfigureEMail = new global::System.Windows.Forms.Label();
            this.lblHome_ConfigureDatabase = new global::System.Windows.Forms.Label();
            this.lblHome_ConfigureEnngine = new global::System.Windows.Forms.Label();
            this.lblHome_Title = new global::System.Windows.Forms.Label();
            this.lblHome_License = new global::System.Windows.Forms.Label();
            this.lblHome_Version = new global::System.Windows.Forms.Label();
            this.lblHome_Headline = new global::System.Windows.Forms.Label();
            this.pbHome = new global::System.Windows.Forms.PictureBox();
            this.tabVersion = new Crownwood.Magic.Controls.TabPage();
            this.lblVersion = new global::System.Windows.Forms.Label();
            this.lblVersion_TopHeadline = new global::System.Windows.Forms.Label();
            this.lblVersion_Headline = new global::System.Windows.Forms.Label();
            this.lbVisitWebsite = new global::System.Windows.Forms.LinkLabel();
            this.lbCheckForNewVersion = new global::System.Windows.Forms.LinkLabel();
            this.lblCopyright = new global::System.Windows.Forms.Label();
            this.pbVersion = new global::System.Windows.Forms.PictureBox();
            this.tabUsers = new Crownwood.Magic.Controls.TabPage();
            this.lvUsers = new global::System.Windows.Forms.ListView();
            this.chName = new global::System.Windows.Forms.ColumnHeader();
            this.chDescription = new global::System.Windows.Forms.ColumnHeader();
            this.cmUsers = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddUser = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editUserToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteUser = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tabGroups = new Crownwood.Magic.Controls.TabPage();
            this.lvGroups = new global::System.Windows.Forms.ListView();
            this.chNam = new global::System.Windows.Forms.ColumnHeader();
            this.chDesc = new global::System.Windows.Forms.ColumnHeader();
            this.cmGroups = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddGroup = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editGroupToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteGroup = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tabLog = new Crownwood.Magic.Controls.TabPage();
            this.toolStrip1 = new global::System.Windows.Forms.ToolStrip();
            this.tsbLogRefresh = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbLogClear = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbLogExportText = new global::System.Windows.Forms.ToolStripButton();
            this.tsbLogExportPDF = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tslLogLabel = new global::System.Windows.Forms.ToolStripLabel();
            this.tscbLogLines = new global::System.Windows.Forms.ToolStripComboBox();
            this.tbLog = new global::System.Windows.Forms.TextBox();
            this.tabLicense = new Crownwood.Magic.Controls.TabPage();
            this.lblLicense_Headline = new global::System.Windows.Forms.Label();
            this.lblLicenseHeadline = new global::System.Windows.Forms.Label();
            this.lblLicenseusr = new global::System.Windows.Forms.Label();
            this.lblLicenseKey = new global::System.Windows.Forms.Label();
            this.lblLicenseUsername = new global::System.Windows.Forms.Label();
            this.lblKey = new global::System.Windows.Forms.Label();
            this.lblLicenseKeyInfo = new global::System.Windows.Forms.Label();
            this.btnAddLicense = new global::System.Windows.Forms.Button();
            this.lblKeyDescription = new global::System.Windows.Forms.Label();
            this.pbLicense = new global::System.Windows.Forms.PictureBox();
            this.tabServers = new Crownwood.Magic.Controls.TabPage();
            this.lvServers = new global::System.Windows.Forms.ListView();
            this.chServerName = new global::System.Windows.Forms.ColumnHeader();
            this.chServerDescription = new global::System.Windows.Forms.ColumnHeader();
            this.cmServerList = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddServerToList = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editServerToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteServer = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tableLayoutPanel4 = new global::System.Windows.Forms.TableLayoutPanel();
            this.pictureBox10 = new global::System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            this.pictureBox12 = new global::System.Windows.Forms.PictureBox();
            this.imglMisc = new global::System.Windows.Forms.ImageList(this.components);
            this.cmAddResource = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmniAddRes = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editServerToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.deleteServerToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip2 = new global::System.Windows.Forms.ToolStrip();
            this.tsbControl = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbAddServer = new global::System.Windows.Forms.ToolStripButton();
            this.tsbAddCheck = new global::System.Windows.Forms.ToolStripButton();
            this.Separator10 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbEdit = new global::System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new global::System.Windows.Forms.ToolStripButton();
            this.Separator = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbAddUser = new global::System.Windows.Forms.ToolStripButton();
            this.tsbAddGroup = new global::System.Windows.Forms.ToolStripButton();
            this.Separator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbShowLog = new global::System.Windows.Forms.ToolStripButton();
            this.tsbReportWizard = new global::System.Windows.Forms.ToolStripButton();
            this.Separator9 = new global::System.Windows.Forms.ToolStripSeparator();
            this.tsbShowMainHelp = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelrefresh = new global::System.Windows.Forms.ToolStripLabel();
            this.cbRefreshInerval = new global::System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelSeconds = new global::System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.imglBgrs = new global::System.Windows.Forms.ImageList(this.components);
            this.timerUpdateRessources = new global::System.Windows.Forms.Timer(this.components);
            this.imglToolBar = new global::System.Windows.Forms.ImageList(this.components);
            this.timerEngineStatus = new global::System.Windows.Forms.Timer(this.components);
            this.savePDFDlg = new global::System.Windows.Forms.SaveFileDialog();
            this.saveTXTLog = new global::System.Windows.Forms.SaveFileDialog();
            this.fdConfig = new global::System.Windows.Forms.FolderBrowserDialog();
            this.fdExport = new global::System.Windows.Forms.FolderBrowserDialog();
            this.tsbClearLog = new global::System.Windows.Forms.ToolStripButton();
            this.tspLogSave = new global::System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new global::System.Windows.Forms.ToolStripButton();
            this.tsbControlEngine = new global::System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new global::System.Windows.Forms.ToolStripButton();
            this.tsbSave = new global::System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new global::System.Windows.Forms.ToolStripButton();
            this.pictureBox11 = new global::System.Windows.Forms.PictureBox();
            this.pictureBox13 = new global::System.Windows.Forms.PictureBox();
            this.pictureBox14 = new global::System.Windows.Forms.PictureBox();
            this.cmServers.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.cmStatus.SuspendLayout();
            this.tabServerObjects.SuspendLayout();
            this.cmResources.SuspendLayout();
            this.tabOverview.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ixiOverlay)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbHome)).BeginInit();
            this.tabVersion.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbVersion)).BeginInit();
            this.tabUsers.SuspendLayout();
            this.cmUsers.SuspendLayout();
            this.tabGroups.SuspendLayout();
            this.cmGroups.SuspendLayout();
            this.tabLog.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabLicense.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbLicense)).BeginInit();
            this.tabServers.SuspendLayout();
            this.cmServerList.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            this.cmAddResource.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            this.SuspendLayout();
            // 
            // cmServers
            // 
            this.cmServers.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddServer});
            this.cmServers.Name = "cmServers";
            this.cmServers.Size = new global::System.Drawing.Size(132, 26);
            // 
            // tsmiAddServer
            // 
            this.tsmiAddServer.Name = "tsmiAddServer";
            this.tsmiAddServer.Size = new global::System.Drawing.Size(131, 22);
            this.tsmiAddServer.Text = "Add Server";
            this.tsmiAddServer.Click += new global::System.EventHandler(this.tsmiAddServer_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.ToolstoolStripMenuItem,
            this.helpToolStripMenuItem1});
            this.menuStrip1.Location = new global::System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new global::System.Drawing.Size(918, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsiOpen,
            this.tsiSave,
            this.importConfigurationToolStripMenuItem,
            this.saveConfigurationToolStripMenuItem,
            this.toolStripSeparator11,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new global::System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // tsiOpen
            // 
            this.tsiOpen.Name = "tsiOpen";
            this.tsiOpen.Size = new global::System.Drawing.Size(185, 22);
            this.tsiOpen.Text = "Open";
            this.tsiOpen.Click += new global::System.EventHandler(this.tsiOpen_Click);
            // 
            // tsiSave
            // 
            this.tsiSave.Name = "tsiSave";
            this.tsiSave.Size = new global::System.Drawing.Size(185, 22);
            this.tsiSave.Text = "Save";
            this.tsiSave.Click += new global::System.EventHandler(this.tsiSave_Click);
            // 
            // importConfigurationToolStripMenuItem
            // 
            this.importConfigurationToolStripMenuItem.Name = "importConfigurationToolStripMenuItem";
            this.importConfigurationToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.importConfigurationToolStripMenuItem.Text = "Import configuration";
            this.importConfigurationToolStripMenuItem.Click += new global::System.EventHandler(this.importConfigurationToolStripMenuItem_Click);
            // 
            // saveConfigurationToolStripMenuItem
            // 
            this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
            this.saveConfigurationToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.saveConfigurationToolStripMenuItem.Text = "Export configuration";
            this.saveConfigurationToolStripMenuItem.Click += new global::System.EventHandler(this.saveConfigurationToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new global::System.Drawing.Size(182, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new global::System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.addANewServerToolStripMenuItem,
            this.addAMonitoringCheckToolStripMenuItem,
            this.toolStripMenuItem2,
            this.propertiesToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new global::System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // addANewServerToolStripMenuItem
            // 
            this.addANewServerToolStripMenuItem.Name = "addANewServerToolStripMenuItem";
            this.addANewServerToolStripMenuItem.Size = new global::System.Drawing.Size(202, 22);
            this.addANewServerToolStripMenuItem.Text = "Add a new server";
            this.addANewServerToolStripMenuItem.Click += new global::System.EventHandler(this.tsbAddServer_Click);
            // 
            // addAMonitoringCheckToolStripMenuItem
            // 
            this.addAMonitoringCheckToolStripMenuItem.Name = "addAMonitoringCheckToolStripMenuItem";
            this.addAMonitoringCheckToolStripMenuItem.Size = new global::System.Drawing.Size(202, 22);
            this.addAMonitoringCheckToolStripMenuItem.Text = "Add a monitoring check";
            this.addAMonitoringCheckToolStripMenuItem.Click += new global::System.EventHandler(this.tsbAddCheck_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new global::System.Drawing.Size(199, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Enabled = false;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new global::System.Drawing.Size(202, 22);
            this.propertiesToolStripMenuItem.Text = "&Edit selected item";
            this.propertiesToolStripMenuItem.Click += new global::System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new global::System.Drawing.Size(202, 22);
            this.deleteToolStripMenuItem.Text = "&Remove selected item";
            this.deleteToolStripMenuItem.Click += new global::System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // ToolstoolStripMenuItem
            // 
            this.ToolstoolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.reportWizardToolStripMenuItem});
            this.ToolstoolStripMenuItem.Name = "ToolstoolStripMenuItem";
            this.ToolstoolStripMenuItem.Size = new global::System.Drawing.Size(48, 20);
            this.ToolstoolStripMenuItem.Text = "Tools";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new global::System.Drawing.Size(148, 22);
            this.logToolStripMenuItem.Text = "Log";
            this.logToolStripMenuItem.Click += new global::System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // reportWizardToolStripMenuItem
            // 
            this.reportWizardToolStripMenuItem.Name = "reportWizardToolStripMenuItem";
            this.reportWizardToolStripMenuItem.Size = new global::System.Drawing.Size(148, 22);
            this.reportWizardToolStripMenuItem.Text = "Report Wizard";
            this.reportWizardToolStripMenuItem.Click += new global::System.EventHandler(this.reportWizardToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem2,
            this.toolStripMenuItem3,
            this.checkForUpdatesToolStripMenuItem,
            this.visitDefSuncomToolStripMenuItem,
            this.ggToolStripMenuItem,
            this.infoToolStripMenuItem});
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new global::System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem1.Text = "&Help";
            // 
            // helpToolStripMenuItem2
            // 
            this.helpToolStripMenuItem2.Name = "helpToolStripMenuItem2";
            this.helpToolStripMenuItem2.Size = new global::System.Drawing.Size(170, 22);
            this.helpToolStripMenuItem2.Text = "H&elp";
            this.helpToolStripMenuItem2.Click += new global::System.EventHandler(this.tsbShowMainHelp_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new global::System.Drawing.Size(167, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new global::System.Drawing.Size(170, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for updates";
            this.checkForUpdatesToolStripMenuItem.Visible = false;
            // 
            // visitDefSuncomToolStripMenuItem
            // 
            this.visitDefSuncomToolStripMenuItem.Name = "visitDefSuncomToolStripMenuItem";
            this.visitDefSuncomToolStripMenuItem.Size = new global::System.Drawing.Size(170, 22);
            this.visitDefSuncomToolStripMenuItem.Text = "www.contoso-tools.example";
            this.visitDefSuncomToolStripMenuItem.Click += new global::System.EventHandler(this.visitDefSuncomToolStripMenuItem_Click);
            // 
            // ggToolStripMenuItem
            // 
            this.ggToolStripMenuItem.Name = "ggToolStripMenuItem";
            this.ggToolStripMenuItem.Size = new global::System.Drawing.Size(167, 6);
            this.ggToolStripMenuItem.Visible = false;
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new global::System.Drawing.Size(170, 22);
            this.infoToolStripMenuItem.Text = "Info";
            this.infoToolStripMenuItem.Visible = false;
            this.infoToolStripMenuItem.Click += new global::System.EventHandler(this.infoToolStripMenuItem_Click);
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.openConfigurationToolStripMenuItem,
            this.exportConfigurationToolStripMenuItem,
            this.beendenToolStripMenuItem});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new global::System.Drawing.Size(35, 20);
            this.dateiToolStripMenuItem.Text = "&File";
            // 
            // openConfigurationToolStripMenuItem
            // 
            this.openConfigurationToolStripMenuItem.Image = global::ServerInspector.Properties.Resources.folder;
            this.openConfigurationToolStripMenuItem.Name = "openConfigurationToolStripMenuItem";
            this.openConfigurationToolStripMenuItem.Size = new global::System.Drawing.Size(184, 22);
            this.openConfigurationToolStripMenuItem.Text = "Open Configuration";
            // 
            // exportConfigurationToolStripMenuItem
            // 
            this.exportConfigurationToolStripMenuItem.Image = global::ServerInspector.Properties.Resources.disk_blue;
            this.exportConfigurationToolStripMenuItem.Name = "exportConfigurationToolStripMenuItem";
            this.exportConfigurationToolStripMenuItem.Size = new global::System.Drawing.Size(184, 22);
            this.exportConfigurationToolStripMenuItem.Text = "Export Configuration";
            // 
            // beendenToolStripMenuItem
            // 
            this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
            this.beendenToolStripMenuItem.Size = new global::System.Drawing.Size(184, 22);
            this.beendenToolStripMenuItem.Text = "&Exit";
            this.beendenToolStripMenuItem.Click += new global::System.EventHandler(this.beendenToolStripMenuItem_Click);
            // 
            // bearbeitenToolStripMenuItem
            // 
            this.bearbeitenToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.englishToolStripMenuItem,
            this.germanToolStripMenuItem});
            this.bearbeitenToolStripMenuItem.Name = "bearbeitenToolStripMenuItem";
            this.bearbeitenToolStripMenuItem.Size = new global::System.Drawing.Size(66, 20);
            this.bearbeitenToolStripMenuItem.Text = "&Language";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new global::System.Drawing.Size(116, 22);
            this.englishToolStripMenuItem.Text = "&English";
            // 
            // germanToolStripMenuItem
            // 
            this.germanToolStripMenuItem.Name = "germanToolStripMenuItem";
            this.germanToolStripMenuItem.Size = new global::System.Drawing.Size(116, 22);
            this.germanToolStripMenuItem.Text = "&German";
            // 
            // hilfeToolStripMenuItem
            // 
            this.hilfeToolStripMenuItem.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.toolStripMenuItem1,
            this.brivoRioHomepageToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
            this.hilfeToolStripMenuItem.Size = new global::System.Drawing.Size(40, 20);
            this.hilfeToolStripMenuItem.Text = "&Help";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Image = global::ServerInspector.Properties.Resources.help2;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new global::System.Drawing.Size(174, 22);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new global::System.Drawing.Size(171, 6);
            // 
            // brivoRioHomepageToolStripMenuItem
            // 
            this.brivoRioHomepageToolStripMenuItem.Name = "brivoRioHomepageToolStripMenuItem";
            this.brivoRioHomepageToolStripMenuItem.Size = new global::System.Drawing.Size(174, 22);
            this.brivoRioHomepageToolStripMenuItem.Text = "Contoso Homepage";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new global::System.Drawing.Size(174, 22);
            this.aboutToolStripMenuItem.Text = "About";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new global::System.Drawing.Point(0, 653);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new global::System.Drawing.Size(918, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // imglTree
            // 
            this.imglTree.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglTree.ImageStream")));
            this.imglTree.TransparentColor = global::System.Drawing.Color.White;
            this.imglTree.Images.SetKeyName(0, "PC.bmp");
            this.imglTree.Images.SetKeyName(1, "properties.jpg");
            this.imglTree.Images.SetKeyName(2, "E-Mail.jpg");
            this.imglTree.Images.SetKeyName(3, "settings.jpg");
            this.imglTree.Images.SetKeyName(4, "E-Mail.jpg");
            this.imglTree.Images.SetKeyName(5, "folder.jpg");
            this.imglTree.Images.SetKeyName(6, "help.jpg");
            this.imglTree.Images.SetKeyName(7, "info.jpg");
            this.imglTree.Images.SetKeyName(8, "NetSend.jpg");
            this.imglTree.Images.SetKeyName(9, "pc2.jpg");
            this.imglTree.Images.SetKeyName(10, "PC.bmp");
            this.imglTree.Images.SetKeyName(11, "properties.jpg");
            this.imglTree.Images.SetKeyName(12, "report1.jpg");
            this.imglTree.Images.SetKeyName(13, "report2.jpg");
            this.imglTree.Images.SetKeyName(14, "report3.jpg");
            this.imglTree.Images.SetKeyName(15, "settings.jpg");
            this.imglTree.Images.SetKeyName(16, "users2.jpg");
            this.imglTree.Images.SetKeyName(17, "users.jpg");
            this.imglTree.Images.SetKeyName(18, "zahnrad2.jpg");
            this.imglTree.Images.SetKeyName(19, "zahnrad.jpg");
            this.imglTree.Images.SetKeyName(20, "zahnrad3.jpg");
            this.imglTree.Images.SetKeyName(21, "server.jpg");
            this.imglTree.Images.SetKeyName(22, "tools.jpg");
            this.imglTree.Images.SetKeyName(23, "info2.jpg");
            this.imglTree.Images.SetKeyName(24, "key.jpg");
            this.imglTree.Images.SetKeyName(25, "handheld.jpg");
            this.imglTree.Images.SetKeyName(26, "status.jpg");
            this.imglTree.Images.SetKeyName(27, "stop.jpg");
            this.imglTree.Images.SetKeyName(28, "Open.png");
            this.imglTree.Images.SetKeyName(29, "save.png");
            this.imglTree.Images.SetKeyName(30, "mm-Play.png");
            this.imglTree.Images.SetKeyName(31, "mm-Stop.png");
            this.imglTree.Images.SetKeyName(32, "Summary.png");
            this.imglTree.Images.SetKeyName(33, "SummaryEdit.png");
            this.imglTree.Images.SetKeyName(34, "phone.png");
            this.imglTree.Images.SetKeyName(35, "Users-2.png");
            this.imglTree.Images.SetKeyName(36, "User-2.png");
            this.imglTree.Images.SetKeyName(37, "Support.png");
            this.imglTree.Images.SetKeyName(38, "Database copy.jpg");
            this.imglTree.Images.SetKeyName(39, "Computer.png");
            this.imglTree.Images.SetKeyName(40, "Kopie von Monitor.png");
            this.imglTree.Images.SetKeyName(41, "HTML-Page.png");
            this.imglTree.Images.SetKeyName(42, "preferences.png");
            this.imglTree.Images.SetKeyName(43, "user3.png");
            this.imglTree.Images.SetKeyName(44, "users2.png");
            this.imglTree.Images.SetKeyName(45, "users3.png");
            this.imglTree.Images.SetKeyName(46, "gear.png");
            this.imglTree.Images.SetKeyName(47, "data.png");
            this.imglTree.Images.SetKeyName(48, "mobilephone1.png");
            this.imglTree.Images.SetKeyName(49, "environment.png");
            this.imglTree.Images.SetKeyName(50, "icq.ico");
            this.imglTree.Images.SetKeyName(51, "document.png");
            this.imglTree.Images.SetKeyName(52, "environment_view_16.png");
            this.imglTree.Images.SetKeyName(53, "16_iphone_icons.png");
            this.imglTree.Images.SetKeyName(54, "16_iphone.png");
            // 
            // splitContainer
            // 
            this.splitContainer.BackColor = global::System.Drawing.SystemColors.Control;
            this.splitContainer.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer.Location = new global::System.Drawing.Point(0, 50);
            this.splitContainer.Margin = new global::System.Windows.Forms.Padding(0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvMain);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = global::System.Drawing.Color.White;
            this.splitContainer.Panel2.Controls.Add(this.tabMain);
            this.splitContainer.Size = new global::System.Drawing.Size(909, 603);
            this.splitContainer.SplitterDistance = 237;
            this.splitContainer.TabIndex = 30;
            // 
            // tvMain
            // 
            this.tvMain.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.tvMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tvMain.ImageIndex = 0;
            this.tvMain.ImageList = this.imglTree;
            this.tvMain.Location = new global::System.Drawing.Point(0, 0);
            this.tvMain.Name = "tvMain";
            treeNode1.ContextMenuStrip = this.cmServers;
            treeNode1.ImageIndex = 21;
            treeNode1.Name = "mServers";
            treeNode1.SelectedImageIndex = 21;
            treeNode1.Text = "Monitored Servers";
            treeNode2.ImageIndex = 40;
            treeNode2.Name = "mStatus";
            treeNode2.SelectedImageIndex = 40;
            treeNode2.Text = "Monitoring Status";
            treeNode3.ImageIndex = 49;
            treeNode3.Name = "mGeneral";
            treeNode3.SelectedImageIndex = 49;
            treeNode3.Text = "General";
            treeNode4.ImageIndex = 2;
            treeNode4.Name = "mEMail";
            treeNode4.SelectedImageIndex = 4;
            treeNode4.Text = "E-Mail";
            treeNode5.ImageIndex = 48;
            treeNode5.Name = "mSMS";
            treeNode5.SelectedImageIndex = 48;
            treeNode5.Text = "SMS";
            treeNode6.ImageIndex = 37;
            treeNode6.Name = "mNotifications";
            treeNode6.SelectedImageIndex = 37;
            treeNode6.Text = "Notifications";
            treeNode7.ImageIndex = 43;
            treeNode7.Name = "mUsers";
            treeNode7.SelectedImageIndex = 43;
            treeNode7.Text = "Users";
            treeNode8.ImageIndex = 45;
            treeNode8.Name = "mGroups";
            treeNode8.SelectedImageIndex = 45;
            treeNode8.Text = "Groups";
            treeNode9.ImageIndex = 17;
            treeNode9.Name = "mAlertRecipients";
            treeNode9.SelectedImageIndex = 17;
            treeNode9.Text = "Alert Recipients";
            treeNode10.ImageIndex = 47;
            treeNode10.Name = "mDatabase";
            treeNode10.SelectedImageIndex = 47;
            treeNode10.Text = "Journal Database";
            treeNode11.ImageKey = "gear.png";
            treeNode11.Name = "mServiceCfg";
            treeNode11.SelectedImageIndex = 46;
            treeNode11.Text = "Monitoring Service";
            treeNode12.ImageKey = "16_iphone.png";
            treeNode12.Name = "mSmartphoneAccess";
            treeNode12.SelectedImageIndex = 54;
            treeNode12.Text = "Smartphone Access";
            treeNode13.ImageIndex = 51;
            treeNode13.Name = "mWebOutput";
            treeNode13.SelectedImageIndex = 51;
            treeNode13.Text = "Web Output";
            treeNode14.ImageIndex = 1;
            treeNode14.Name = "mConfiguration";
            treeNode14.SelectedImageIndex = 1;
            treeNode14.Text = "Configuration";
            treeNode15.ImageIndex = 32;
            treeNode15.Name = "mLog";
            treeNode15.SelectedImageIndex = 32;
            treeNode15.Text = "Log";
            treeNode16.ImageIndex = 14;
            treeNode16.Name = "mReportWizard";
            treeNode16.SelectedImageIndex = 14;
            treeNode16.Text = "Reports";
            treeNode17.ImageKey = "tools.jpg";
            treeNode17.Name = "Knoten4";
            treeNode17.SelectedImageIndex = 22;
            treeNode17.Text = "Tools";
            treeNode18.ImageIndex = 24;
            treeNode18.Name = "mLicense";
            treeNode18.SelectedImageIndex = 24;
            treeNode18.Text = "License";
            treeNode19.ImageIndex = 23;
            treeNode19.Name = "mVersion";
            treeNode19.SelectedImageIndex = 23;
            treeNode19.Text = "Version";
            treeNode20.Name = "mServerInspector";
            treeNode20.Text = "Server Inspector";
            this.tvMain.Nodes.AddRange(new global::System.Windows.Forms.TreeNode[] {
            treeNode20});
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new global::System.Drawing.Size(233, 599);
            this.tvMain.TabIndex = 0;
            this.tvMain.AfterSelect += new global::System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterSelect);
            this.tvMain.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.tvMain_MouseUp);
            // 
            // tabMain
            // 
            this.tabMain.AutoSize = true;
            this.tabMain.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tabMain.BackColor = global::System.Drawing.Color.White;
            this.tabMain.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tabMain.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.HideUsingLogic;
            this.tabMain.Location = new global::System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.SelectedTab = this.tabStatus;
            this.tabMain.Size = new global::System.Drawing.Size(664, 599);
            this.tabMain.TabIndex = 0;
            this.tabMain.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
            this.tabStatus,
            this.tabServerObjects,
            this.tabOverview,
            this.tabVersion,
            this.tabUsers,
            this.tabGroups,
            this.tabLog,
            this.tabLicense,
            this.tabServers});
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.lvStatus);
            this.tabStatus.Location = new global::System.Drawing.Point(0, 0);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new global::System.Drawing.Size(664, 574);
            this.tabStatus.TabIndex = 0;
            // 
            // lvStatus
            // 
            this.lvStatus.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.lvStatus.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5,
            this.chStatusDescription,
            this.chStatusInterval,
            this.chStatusAlerts,
            this.columnHeader6});
            this.lvStatus.ContextMenuStrip = this.cmStatus;
            this.lvStatus.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lvStatus.FullRowSelect = true;
            this.lvStatus.Location = new global::System.Drawing.Point(0, 0);
            this.lvStatus.MultiSelect = false;
            this.lvStatus.Name = "lvStatus";
            this.lvStatus.Size = new global::System.Drawing.Size(664, 574);
            this.lvStatus.TabIndex = 1;
            this.lvStatus.UseCompatibleStateImageBehavior = false;
            this.lvStatus.View = global::System.Windows.Forms.View.Details;
            this.lvStatus.ColumnClick += new global::System.Windows.Forms.ColumnClickEventHandler(this.lvStatus_ColumnClick);
            this.lvStatus.DoubleClick += new global::System.EventHandler(this.lvStatus_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 124;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Server";
            this.columnHeader5.Width = 140;
            // 
            // chStatusDescription
            // 
            this.chStatusDescription.Text = "Description";
            this.chStatusDescription.Width = 170;
            // 
            // chStatusInterval
            // 
            this.chStatusInterval.Text = "Interval";
            this.chStatusInterval.Width = 85;
            // 
            // chStatusAlerts
            // 
            this.chStatusAlerts.Text = "Alerts";
            this.chStatusAlerts.Width = 55;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Status";
            this.columnHeader6.Width = 80;
            // 
            // cmStatus
            // 
            this.cmStatus.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.resetMonitoringStatusToolStripMenuItem});
            this.cmStatus.Name = "cmResources";
            this.cmStatus.Size = new global::System.Drawing.Size(200, 70);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new global::System.Drawing.Size(199, 22);
            this.toolStripMenuItem4.Text = "Add monitoring check";
            this.toolStripMenuItem4.Click += new global::System.EventHandler(this.tsmiResourceAdd_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new global::System.Drawing.Size(199, 22);
            this.toolStripMenuItem5.Text = "Edit monitoring check";
            this.toolStripMenuItem5.Click += new global::System.EventHandler(this.lvStatus_DoubleClick);
            // 
            // resetMonitoringStatusToolStripMenuItem
            // 
            this.resetMonitoringStatusToolStripMenuItem.Name = "resetMonitoringStatusToolStripMenuItem";
            this.resetMonitoringStatusToolStripMenuItem.Size = new global::System.Drawing.Size(199, 22);
            this.resetMonitoringStatusToolStripMenuItem.Text = "Reset monitoring status";
            this.resetMonitoringStatusToolStripMenuItem.Click += new global::System.EventHandler(this.resetMonitoringStatusToolStripMenuItem_Click);
            // 
            // tabServerObjects
            // 
            this.tabServerObjects.Controls.Add(this.lvServerObjects);
            this.tabServerObjects.Location = new global::System.Drawing.Point(0, 0);
            this.tabServerObjects.Name = "tabServerObjects";
            this.tabServerObjects.Selected = false;
            this.tabServerObjects.Size = new global::System.Drawing.Size(664, 574);
            this.tabServerObjects.TabIndex = 9;
            // 
            // lvServerObjects
            // 
            this.lvServerObjects.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.lvServerObjects.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.chObjectName,
            this.chObjectDescription,
            this.chObjectInterval,
            this.chObjectAlerts,
            this.chObjectStatus});
            this.lvServerObjects.ContextMenuStrip = this.cmResources;
            this.lvServerObjects.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lvServerObjects.FullRowSelect = true;
            this.lvServerObjects.Location = new global::System.Drawing.Point(0, 0);
            this.lvServerObjects.MultiSelect = false;
            this.lvServerObjects.Name = "lvServerObjects";
            this.lvServerObjects.Size = new global::System.Drawing.Size(664, 574);
            this.lvServerObjects.TabIndex = 0;
            this.lvServerObjects.UseCompatibleStateImageBehavior = false;
            this.lvServerObjects.View = global::System.Windows.Forms.View.Details;
            this.lvServerObjects.ColumnClick += new global::System.Windows.Forms.ColumnClickEventHandler(this.lvServerObjects_ColumnClick);
            this.lvServerObjects.SelectedIndexChanged += new global::System.EventHandler(this.lvServerObjects_SelectedIndexChanged);
            this.lvServerObjects.DoubleClick += new global::System.EventHandler(this.lvServerObjects_DoubleClick);
            this.lvServerObjects.MouseLeave += new global::System.EventHandler(this.lvServerObjects_MouseLeave);
            // 
            // chObjectName
            // 
            this.chObjectName.Text = "Name";
            this.chObjectName.Width = 155;
            // 
            // chObjectDescription
            // 
            this.chObjectDescription.Text = "Description";
            this.chObjectDescription.Width = 285;
            // 
            // chObjectInterval
            // 
            this.chObjectInterval.Text = "Interval";
            this.chObjectInterval.Width = 85;
            // 
            // chObjectAlerts
            // 
            this.chObjectAlerts.Text = "Alerts";
            this.chObjectAlerts.Width = 55;
            // 
            // chObjectStatus
            // 
            this.chObjectStatus.Text = "Status";
            this.chObjectStatus.Width = 90;
            // 
            // cmResources
            // 
            this.cmResources.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiResourceAdd,
            this.editMonitoringCheckToolStripMenuItem,
            this.tsmiResourceDelete,
            this.tsmiResetMonitoringStatus});
            this.cmResources.Name = "cmResources";
            this.cmResources.Size = new global::System.Drawing.Size(205, 92);
            this.cmResources.Closed += new global::System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmResources_Closed);
            // 
            // tsmiResourceAdd
            // 
            this.tsmiResourceAdd.Name = "tsmiResourceAdd";
            this.tsmiResourceAdd.Size = new global::System.Drawing.Size(204, 22);
            this.tsmiResourceAdd.Text = "Add monitoring check";
            this.tsmiResourceAdd.Click += new global::System.EventHandler(this.tsmiResourceAdd_Click);
            // 
            // editMonitoringCheckToolStripMenuItem
            // 
            this.editMonitoringCheckToolStripMenuItem.Name = "editMonitoringCheckToolStripMenuItem";
            this.editMonitoringCheckToolStripMenuItem.Size = new global::System.Drawing.Size(204, 22);
            this.editMonitoringCheckToolStripMenuItem.Text = "Edit monitoring check";
            this.editMonitoringCheckToolStripMenuItem.Click += new global::System.EventHandler(this.editMonitoringCheckToolStripMenuItem_Click);
            // 
            // tsmiResourceDelete
            // 
            this.tsmiResourceDelete.Name = "tsmiResourceDelete";
            this.tsmiResourceDelete.Size = new global::System.Drawing.Size(204, 22);
            this.tsmiResourceDelete.Text = "Delete monitoring check";
            this.tsmiResourceDelete.Click += new global::System.EventHandler(this.tsmiResourceDelete_Click);
            // 
            // tsmiResetMonitoringStatus
            // 
            this.tsmiResetMonitoringStatus.Name = "tsmiResetMonitoringStatus";
            this.tsmiResetMonitoringStatus.Size = new global::System.Drawing.Size(204, 22);
            this.tsmiResetMonitoringStatus.Text = "Reset monitoring status";
            this.tsmiResetMonitoringStatus.Click += new global::System.EventHandler(this.tsmiResetMonitoringStatus_Click);
            // 
            // tabOverview
            // 
            this.tabOverview.BackColor = global::System.Drawing.Color.White;
            this.tabOverview.Controls.Add(this.lblHome_Resources);
            this.tabOverview.Controls.Add(this.ixiOverlay);
            this.tabOverview.Controls.Add(this.lblTools);
            this.tabOverview.Controls.Add(this.lblConfiguration);
            this.tabOverview.Controls.Add(this.lblVersionInformation);
            this.tabOverview.Controls.Add(this.lblHome_DocumentationOverview);
            this.tabOverview.Controls.Add(this.lblHome_ContactUs);
            this.tabOverview.Controls.Add(this.lblHome_GettingStarted);
            this.tabOverview.Controls.Add(this.lblHome_ReportWizard);
            this.tabOverview.Controls.Add(this.lblHome_ShowLog);
            this.tabOverview.Controls.Add(this.lblHome_ConfigureSMS);
            this.tabOverview.Controls.Add(this.lblHome_ConfigureEMail);
            this.tabOverview.Controls.Add(this.lblHome_ConfigureDatabase);
            this.tabOverview.Controls.Add(this.lblHome_ConfigureEnngine);
            this.tabOverview.Controls.Add(this.lblHome_Title);
            this.tabOverview.Controls.Add(this.lblHome_License);
            this.tabOverview.Controls.Add(this.lblHome_Version);
            this.tabOverview.Controls.Add(this.lblHome_Headline);
            this.tabOverview.Controls.Add(this.pbHome);
            this.tabOverview.Location = new global::System.Drawing.Point(0, 0);
            this.tabOverview.Name = "tabOverview";
            this.tabOverview.Selected = false;
            this.tabOverview.Size = new global::System.Drawing.Size(664, 574);
            this.tabOverview.TabIndex = 10;
            // 
            // lblHome_Resources
            // 
            this.lblHome_Resources.AutoSize = true;
            this.lblHome_Resources.BackColor = global::System.Drawing.Color.White;
            this.lblHome_Resources.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblHome_Resources.Location = new global::System.Drawing.Point(12, 492);
            this.lblHome_Resources.Name = "lblHome_Resources";
            this.lblHome_Resources.Size = new global::System.Drawing.Size(64, 15);
            this.lblHome_Resources.TabIndex = 19;
            this.lblHome_Resources.Text = "Resources";
            // 
            // ixiOverlay
            // 
            this.ixiOverlay.Image = ((global::System.Drawing.Image)(resources.GetObject("ixiOverlay.Image")));
            this.ixiOverlay.Location = new global::System.Drawing.Point(122, 433);
            this.ixiOverlay.Name = "ixiOverlay";
            this.ixiOverlay.Size = new global::System.Drawing.Size(523, 131);
            this.ixiOverlay.TabIndex = 18;
            this.ixiOverlay.TabStop = false;
            // 
            // lblTools
            // 
            this.lblTools.AutoSize = true;
            this.lblTools.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblTools.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblTools.Location = new global::System.Drawing.Point(23, 394);
            this.lblTools.Name = "lblTools";
            this.lblTools.Size = new global::System.Drawing.Size(36, 15);
            this.lblTools.TabIndex = 17;
            this.lblTools.Text = "Tools";
            // 
            // lblConfiguration
            // 
            this.lblConfiguration.AutoSize = true;
            this.lblConfiguration.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblConfiguration.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblConfiguration.Location = new global::System.Drawing.Point(23, 228);
            this.lblConfiguration.Name = "lblConfiguration";
            this.lblConfiguration.Size = new global::System.Drawing.Size(83, 15);
            this.lblConfiguration.TabIndex = 16;
            this.lblConfiguration.Text = "Configuration";
            // 
            // lblVersionInformation
            // 
            this.lblVersionInformation.AutoSize = true;
            this.lblVersionInformation.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblVersionInformation.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblVersionInformation.Location = new global::System.Drawing.Point(23, 125);
            this.lblVersionInformation.Name = "lblVersionInformation";
            this.lblVersionInformation.Size = new global::System.Drawing.Size(119, 15);
            this.lblVersionInformation.TabIndex = 15;
            this.lblVersionInformation.Text = "Version Information";
            // 
            // lblHome_DocumentationOverview
            // 
            this.lblHome_DocumentationOverview.AutoSize = true;
            this.lblHome_DocumentationOverview.BackColor = global::System.Drawing.Color.White;
            this.lblHome_DocumentationOverview.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_DocumentationOverview.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_DocumentationOverview.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_DocumentationOverview.Location = new global::System.Drawing.Point(40, 565);
            this.lblHome_DocumentationOverview.Name = "lblHome_DocumentationOverview";
            this.lblHome_DocumentationOverview.Size = new global::System.Drawing.Size(125, 13);
            this.lblHome_DocumentationOverview.TabIndex = 13;
            this.lblHome_DocumentationOverview.Text = "Documentation overview";
            this.lblHome_DocumentationOverview.Click += new global::System.EventHandler(this.label10_Click);
            // 
            // lblHome_ContactUs
            // 
            this.lblHome_ContactUs.AutoSize = true;
            this.lblHome_ContactUs.BackColor = global::System.Drawing.Color.White;
            this.lblHome_ContactUs.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ContactUs.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ContactUs.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ContactUs.Location = new global::System.Drawing.Point(40, 543);
            this.lblHome_ContactUs.Name = "lblHome_ContactUs";
            this.lblHome_ContactUs.Size = new global::System.Drawing.Size(58, 13);
            this.lblHome_ContactUs.TabIndex = 12;
            this.lblHome_ContactUs.Text = "Contact us";
            this.lblHome_ContactUs.Click += new global::System.EventHandler(this.label9_Click);
            // 
            // lblHome_GettingStarted
            // 
            this.lblHome_GettingStarted.AutoSize = true;
            this.lblHome_GettingStarted.BackColor = global::System.Drawing.Color.White;
            this.lblHome_GettingStarted.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_GettingStarted.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_GettingStarted.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_GettingStarted.Location = new global::System.Drawing.Point(40, 520);
            this.lblHome_GettingStarted.Name = "lblHome_GettingStarted";
            this.lblHome_GettingStarted.Size = new global::System.Drawing.Size(76, 13);
            this.lblHome_GettingStarted.TabIndex = 11;
            this.lblHome_GettingStarted.Text = "Getting started";
            this.lblHome_GettingStarted.Click += new global::System.EventHandler(this.label8_Click);
            // 
            // lblHome_ReportWizard
            // 
            this.lblHome_ReportWizard.AutoSize = true;
            this.lblHome_ReportWizard.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ReportWizard.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ReportWizard.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ReportWizard.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ReportWizard.Location = new global::System.Drawing.Point(23, 455);
            this.lblHome_ReportWizard.Name = "lblHome_ReportWizard";
            this.lblHome_ReportWizard.Size = new global::System.Drawing.Size(75, 13);
            this.lblHome_ReportWizard.TabIndex = 10;
            this.lblHome_ReportWizard.Text = "Report Wizard";
            this.lblHome_ReportWizard.Click += new global::System.EventHandler(this.lblHome_ReportWizard_Click);
            // 
            // lblHome_ShowLog
            // 
            this.lblHome_ShowLog.AutoSize = true;
            this.lblHome_ShowLog.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ShowLog.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ShowLog.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ShowLog.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ShowLog.Location = new global::System.Drawing.Point(23, 426);
            this.lblHome_ShowLog.Name = "lblHome_ShowLog";
            this.lblHome_ShowLog.Size = new global::System.Drawing.Size(51, 13);
            this.lblHome_ShowLog.TabIndex = 9;
            this.lblHome_ShowLog.Text = "Show log";
            this.lblHome_ShowLog.Click += new global::System.EventHandler(this.lblHome_ShowLog_Click);
            // 
            // lblHome_ConfigureSMS
            // 
            this.lblHome_ConfigureSMS.AutoSize = true;
            this.lblHome_ConfigureSMS.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ConfigureSMS.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ConfigureSMS.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ConfigureSMS.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ConfigureSMS.Location = new global::System.Drawing.Point(23, 349);
            this.lblHome_ConfigureSMS.Name = "lblHome_ConfigureSMS";
            this.lblHome_ConfigureSMS.Size = new global::System.Drawing.Size(137, 13);
            this.lblHome_ConfigureSMS.TabIndex = 8;
            this.lblHome_ConfigureSMS.Text = "Configure SMS notifications";
            this.lblHome_ConfigureSMS.Click += new global::System.EventHandler(this.lblHome_ConfigureSMS_Click);
            // 
            // lblHome_ConfigureEMail
            // 
            this.lblHome_ConfigureEMail.AutoSize = true;
            this.lblHome_ConfigureEMail.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ConfigureEMail.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ConfigureEMail.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ConfigureEMail.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ConfigureEMail.Location = new global::System.Drawing.Point(23, 319);
            this.lblHome_ConfigureEMail.Name = "lblHome_ConfigureEMail";
            this.lblHome_ConfigureEMail.Size = new global::System.Drawing.Size(141, 13);
            this.lblHome_ConfigureEMail.TabIndex = 7;
            this.lblHome_ConfigureEMail.Text = "Configure e-mail notifications";
            this.lblHome_ConfigureEMail.Click += new global::System.EventHandler(this.lblHome_ConfigureEMail_Click);
            // 
            // lblHome_ConfigureDatabase
            // 
            this.lblHome_ConfigureDatabase.AutoSize = true;
            this.lblHome_ConfigureDatabase.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ConfigureDatabase.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ConfigureDatabase.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ConfigureDatabase.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ConfigureDatabase.Location = new global::System.Drawing.Point(23, 290);
            this.lblHome_ConfigureDatabase.Name = "lblHome_ConfigureDatabase";
            this.lblHome_ConfigureDatabase.Size = new global::System.Drawing.Size(99, 13);
            this.lblHome_ConfigureDatabase.TabIndex = 6;
            this.lblHome_ConfigureDatabase.Text = "Configure database";
            this.lblHome_ConfigureDatabase.Click += new global::System.EventHandler(this.lblHome_ConfigureDatabase_Click);
            // 
            // lblHome_ConfigureEnngine
            // 
            this.lblHome_ConfigureEnngine.AutoSize = true;
            this.lblHome_ConfigureEnngine.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblHome_ConfigureEnngine.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.lblHome_ConfigureEnngine.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHome_ConfigureEnngine.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblHome_ConfigureEnngine.Location = new global::System.Drawing.Point(23, 259);
            this.lblHome_ConfigureEnngine.Name = "lblHome_ConfigureEnngine";
            this.lblHome_ConfigureEnngine.Size = new global::System.Drawing.Size(140, 13);
            this.lblHome_ConfigureEnngine.TabIndex = 5;
            this.lblHome_ConfigureEnngine.Text = "Configure monitoring service";
            this.lblHome_ConfigureEnngine.Click += new global::System.EventHandler(this.lblHome_ConfigureEnngine_Click);
            // 
            // lblHome_Title
            // 
            this.lblHome_Title.AutoSize = true;
            this.lblHome_Title.Location = new global::System.Drawing.Point(69, 25);
            this.lblHome_Title.Name = "lblHome_Title";
            this.lblHome_Title.Size = new global::System.Drawing.Size(385, 15);
            this.lblHome_Title.TabIndex = 4;
            this.lblHome_Title.Text = "Get an overview of Server Inspector and perform top management tasks";
            // 
            // lblHome_License
            // 
            this.lblHome_License.AutoSize = true;
            this.lblHome_License.Location = new global::System.Drawing.Point(23, 183);
            this.lblHome_License.Name = "lblHome_License";
            this.lblHome_License.Size = new global::System.Drawing.Size(86, 15);
            this.lblHome_License.TabIndex = 3;
            this.lblHome_License.Text = "License: DEMO";
            // 
            // lblHome_Version
            // 
            this.lblHome_Version.AutoSize = true;
            this.lblHome_Version.Location = new global::System.Drawing.Point(23, 153);
            this.lblHome_Version.Name = "lblHome_Version";
            this.lblHome_Version.Size = new global::System.Drawing.Size(73, 15);
            this.lblHome_Version.TabIndex = 2;
            this.lblHome_Version.Text = "Version: XXX";
            // 
            // lblHome_Headline
            // 
            this.lblHome_Headline.AutoSize = true;
            this.lblHome_Headline.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblHome_Headline.Location = new global::System.Drawing.Point(15, 78);
            this.lblHome_Headline.Name = "lblHome_Headline";
            this.lblHome_Headline.Size = new global::System.Drawing.Size(101, 15);
            this.lblHome_Headline.TabIndex = 1;
            this.lblHome_Headline.Text = "Server Inspector";
            // 
            // pbHome
            // 
            this.pbHome.BackColor = global::System.Drawing.Color.White;
            this.pbHome.Image = global::ServerInspector.Properties.Resources.home;
            this.pbHome.Location = new global::System.Drawing.Point(0, 0);
            this.pbHome.Name = "pbHome";
            this.pbHome.Size = new global::System.Drawing.Size(671, 609);
            this.pbHome.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbHome.TabIndex = 0;
            this.pbHome.TabStop = false;
            // 
            // tabVersion
            // 
            this.tabVersion.BackColor = global::System.Drawing.Color.White;
            this.tabVersion.Controls.Add(this.lblVersion);
            this.tabVersion.Controls.Add(this.lblVersion_TopHeadline);
            this.tabVersion.Controls.Add(this.lblVersion_Headline);
            this.tabVersion.Controls.Add(this.lbVisitWebsite);
            this.tabVersion.Controls.Add(this.lbCheckForNewVersion);
            this.tabVersion.Controls.Add(this.lblCopyright);
            this.tabVersion.Controls.Add(this.pbVersion);
            this.tabVersion.Location = new global::System.Drawing.Point(0, 0);
            this.tabVersion.Name = "tabVersion";
            this.tabVersion.Selected = false;
            this.tabVersion.Size = new global::System.Drawing.Size(664, 574);
            this.tabVersion.TabIndex = 3;
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblVersion.Location = new global::System.Drawing.Point(22, 119);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new global::System.Drawing.Size(46, 15);
            this.lblVersion.TabIndex = 20;
            this.lblVersion.Text = "Version";
            // 
            // lblVersion_TopHeadline
            // 
            this.lblVersion_TopHeadline.AutoSize = true;
            this.lblVersion_TopHeadline.Location = new global::System.Drawing.Point(73, 25);
            this.lblVersion_TopHeadline.Name = "lblVersion_TopHeadline";
            this.lblVersion_TopHeadline.Size = new global::System.Drawing.Size(46, 15);
            this.lblVersion_TopHeadline.TabIndex = 19;
            this.lblVersion_TopHeadline.Text = "Version";
            // 
            // lblVersion_Headline
            // 
            this.lblVersion_Headline.AutoSize = true;
            this.lblVersion_Headline.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblVersion_Headline.Location = new global::System.Drawing.Point(13, 78);
            this.lblVersion_Headline.Name = "lblVersion_Headline";
            this.lblVersion_Headline.Size = new global::System.Drawing.Size(49, 15);
            this.lblVersion_Headline.TabIndex = 17;
            this.lblVersion_Headline.Text = "Version";
            // 
            // lbVisitWebsite
            // 
            this.lbVisitWebsite.AutoSize = true;
            this.lbVisitWebsite.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lbVisitWebsite.Location = new global::System.Drawing.Point(22, 204);
            this.lbVisitWebsite.Name = "lbVisitWebsite";
            this.lbVisitWebsite.Size = new global::System.Drawing.Size(91, 15);
            this.lbVisitWebsite.TabIndex = 15;
            this.lbVisitWebsite.TabStop = true;
            this.lbVisitWebsite.Text = "www.contoso-tools.example";
            this.lbVisitWebsite.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbVisitWebsite_LinkClicked);
            // 
            // lbCheckForNewVersion
            // 
            this.lbCheckForNewVersion.AutoSize = true;
            this.lbCheckForNewVersion.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lbCheckForNewVersion.Location = new global::System.Drawing.Point(328, 191);
            this.lbCheckForNewVersion.Name = "lbCheckForNewVersion";
            this.lbCheckForNewVersion.Size = new global::System.Drawing.Size(103, 15);
            this.lbCheckForNewVersion.TabIndex = 13;
            this.lbCheckForNewVersion.TabStop = true;
            this.lbCheckForNewVersion.Text = "Check for updates";
            this.lbCheckForNewVersion.Visible = false;
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblCopyright.Location = new global::System.Drawing.Point(21, 155);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new global::System.Drawing.Size(308, 15);
            this.lblCopyright.TabIndex = 14;
            this.lblCopyright.Text = "Copyright © 2013 Contoso Tools Ltd.";
            // 
            // pbVersion
            // 
            this.pbVersion.Image = global::ServerInspector.Properties.Resources.Version;
            this.pbVersion.Location = new global::System.Drawing.Point(0, 0);
            this.pbVersion.Name = "pbVersion";
            this.pbVersion.Size = new global::System.Drawing.Size(671, 609);
            this.pbVersion.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbVersion.TabIndex = 16;
            this.pbVersion.TabStop = false;
            // 
            // tabUsers
            // 
            this.tabUsers.Controls.Add(this.lvUsers);
            this.tabUsers.Location = new global::System.Drawing.Point(0, 0);
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Selected = false;
            this.tabUsers.Size = new global::System.Drawing.Size(664, 574);
            this.tabUsers.TabIndex = 4;
            // 
            // lvUsers
            // 
            this.lvUsers.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.lvUsers.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chDescription});
            this.lvUsers.ContextMenuStrip = this.cmUsers;
            this.lvUsers.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lvUsers.FullRowSelect = true;
            this.lvUsers.Location = new global::System.Drawing.Point(0, 0);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new global::System.Drawing.Size(664, 574);
            this.lvUsers.TabIndex = 0;
            this.lvUsers.UseCompatibleStateImageBehavior = false;
            this.lvUsers.View = global::System.Windows.Forms.View.Details;
            this.lvUsers.SelectedIndexChanged += new global::System.EventHandler(this.lvUsers_SelectedIndexChanged);
            this.lvUsers.DoubleClick += new global::System.EventHandler(this.lvUsers_DoubleClick);
            // 
            // chName
            // 
            this.chName.Text = "Name";
            this.chName.Width = 325;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 324;
            // 
            // cmUsers
            // 
            this.cmUsers.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddUser,
            this.editUserToolStripMenuItem,
            this.tsmiDeleteUser});
            this.cmUsers.Name = "cmUsers";
            this.cmUsers.Size = new global::System.Drawing.Size(134, 70);
            this.cmUsers.Opening += new global::System.ComponentModel.CancelEventHandler(this.cmUsers_Opening);
            // 
            // tsmiAddUser
            // 
            this.tsmiAddUser.Name = "tsmiAddUser";
            this.tsmiAddUser.Size = new global::System.Drawing.Size(133, 22);
            this.tsmiAddUser.Text = "Add User";
            this.tsmiAddUser.Click += new global::System.EventHandler(this.tsmiAddUser_Click);
            // 
            // editUserToolStripMenuItem
            // 
            this.editUserToolStripMenuItem.Name = "editUserToolStripMenuItem";
            this.editUserToolStripMenuItem.Size = new global::System.Drawing.Size(133, 22);
            this.editUserToolStripMenuItem.Text = "Edit User";
            this.editUserToolStripMenuItem.Click += new global::System.EventHandler(this.editUserToolStripMenuItem_Click);
            // 
            // tsmiDeleteUser
            // 
            this.tsmiDeleteUser.Name = "tsmiDeleteUser";
            this.tsmiDeleteUser.Size = new global::System.Drawing.Size(133, 22);
            this.tsmiDeleteUser.Text = "Delete User";
            this.tsmiDeleteUser.Click += new global::System.EventHandler(this.tsmiDeleteUser_Click);
            // 
            // tabGroups
            // 
            this.tabGroups.Controls.Add(this.lvGroups);
            this.tabGroups.Location = new global::System.Drawing.Point(0, 0);
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Selected = false;
            this.tabGroups.Size = new global::System.Drawing.Size(664, 574);
            this.tabGroups.TabIndex = 5;
            // 
            // lvGroups
            // 
            this.lvGroups.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.lvGroups.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.chNam,
            this.chDesc});
            this.lvGroups.ContextMenuStrip = this.cmGroups;
            this.lvGroups.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lvGroups.FullRowSelect = true;
            this.lvGroups.Location = new global::System.Drawing.Point(0, 0);
            this.lvGroups.MultiSelect = false;
            this.lvGroups.Name = "lvGroups";
            this.lvGroups.Size = new global::System.Drawing.Size(664, 574);
            this.lvGroups.TabIndex = 0;
            this.lvGroups.UseCompatibleStateImageBehavior = false;
            this.lvGroups.View = global::System.Windows.Forms.View.Details;
            this.lvGroups.SelectedIndexChanged += new global::System.EventHandler(this.lvGroups_SelectedIndexChanged);
            this.lvGroups.DoubleClick += new global::System.EventHandler(this.lvGroups_DoubleClick);
            // 
            // chNam
            // 
            this.chNam.Text = "Name";
            this.chNam.Width = 325;
            // 
            // chDesc
            // 
            this.chDesc.Text = "Description";
            this.chDesc.Width = 324;
            // 
            // cmGroups
            // 
            this.cmGroups.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddGroup,
            this.editGroupToolStripMenuItem,
            this.tsmiDeleteGroup});
            this.cmGroups.Name = "cmGroups";
            this.cmGroups.Size = new global::System.Drawing.Size(144, 70);
            // 
            // tsmiAddGroup
            // 
            this.tsmiAddGroup.Name = "tsmiAddGroup";
            this.tsmiAddGroup.Size = new global::System.Drawing.Size(143, 22);
            this.tsmiAddGroup.Text = "Add Group";
            this.tsmiAddGroup.Click += new global::System.EventHandler(this.tsmiAddGroup_Click);
            // 
            // editGroupToolStripMenuItem
            // 
            this.editGroupToolStripMenuItem.Name = "editGroupToolStripMenuItem";
            this.editGroupToolStripMenuItem.Size = new global::System.Drawing.Size(143, 22);
            this.editGroupToolStripMenuItem.Text = "Edit group";
            this.editGroupToolStripMenuItem.Click += new global::System.EventHandler(this.editGroupToolStripMenuItem_Click);
            // 
            // tsmiDeleteGroup
            // 
            this.tsmiDeleteGroup.Name = "tsmiDeleteGroup";
            this.tsmiDeleteGroup.Size = new global::System.Drawing.Size(143, 22);
            this.tsmiDeleteGroup.Text = "Delete Group";
            this.tsmiDeleteGroup.Click += new global::System.EventHandler(this.tsmiDeleteGroup_Click);
            // 
            // tabLog
            // 
            this.tabLog.Controls.Add(this.toolStrip1);
            this.tabLog.Controls.Add(this.tbLog);
            this.tabLog.Location = new global::System.Drawing.Point(0, 0);
            this.tabLog.Name = "tabLog";
            this.tabLog.Selected = false;
            this.tabLog.Size = new global::System.Drawing.Size(664, 574);
            this.tabLog.TabIndex = 6;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsbLogRefresh,
            this.toolStripSeparator4,
            this.tsbLogClear,
            this.toolStripSeparator6,
            this.tsbLogExportText,
            this.tsbLogExportPDF,
            this.toolStripSeparator5,
            this.tslLogLabel,
            this.tscbLogLines});
            this.toolStrip1.Location = new global::System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new global::System.Drawing.Size(664, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbLogRefresh
            // 
            this.tsbLogRefresh.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLogRefresh.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbLogRefresh.Image")));
            this.tsbLogRefresh.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbLogRefresh.Name = "tsbLogRefresh";
            this.tsbLogRefresh.Size = new global::System.Drawing.Size(23, 22);
            this.tsbLogRefresh.ToolTipText = "Refresh";
            this.tsbLogRefresh.Click += new global::System.EventHandler(this.tsbLogRefresh_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbLogClear
            // 
            this.tsbLogClear.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLogClear.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbLogClear.Image")));
            this.tsbLogClear.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbLogClear.Name = "tsbLogClear";
            this.tsbLogClear.Size = new global::System.Drawing.Size(23, 22);
            this.tsbLogClear.ToolTipText = "Clear log";
            this.tsbLogClear.Click += new global::System.EventHandler(this.tsbLogClear_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbLogExportText
            // 
            this.tsbLogExportText.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLogExportText.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbLogExportText.Image")));
            this.tsbLogExportText.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbLogExportText.Name = "tsbLogExportText";
            this.tsbLogExportText.Size = new global::System.Drawing.Size(23, 22);
            this.tsbLogExportText.ToolTipText = "Export to text";
            this.tsbLogExportText.Click += new global::System.EventHandler(this.tsbLogExportText_Click);
            // 
            // tsbLogExportPDF
            // 
            this.tsbLogExportPDF.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLogExportPDF.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbLogExportPDF.Image")));
            this.tsbLogExportPDF.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbLogExportPDF.Name = "tsbLogExportPDF";
            this.tsbLogExportPDF.Size = new global::System.Drawing.Size(23, 22);
            this.tsbLogExportPDF.ToolTipText = "Export to PDF";
            this.tsbLogExportPDF.Click += new global::System.EventHandler(this.tsbLogExportPDF_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tslLogLabel
            // 
            this.tslLogLabel.Name = "tslLogLabel";
            this.tslLogLabel.Size = new global::System.Drawing.Size(37, 22);
            this.tslLogLabel.Text = "Lines:";
            // 
            // tscbLogLines
            // 
            this.tscbLogLines.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbLogLines.Items.AddRange(new object[] {
            "10",
            "50",
            "100",
            "250",
            "500",
            "1000",
            "All"});
            this.tscbLogLines.Name = "tscbLogLines";
            this.tscbLogLines.Size = new global::System.Drawing.Size(121, 25);
            this.tscbLogLines.DropDownClosed += new global::System.EventHandler(this.tscbLogLines_DropDownClosed);
            // 
            // tbLog
            // 
            this.tbLog.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left)));
            this.tbLog.BackColor = global::System.Drawing.Color.White;
            this.tbLog.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.tbLog.Location = new global::System.Drawing.Point(0, 28);
            this.tbLog.Multiline = true;
            this.tbLog.Name = "tbLog";
            this.tbLog.ReadOnly = true;
            this.tbLog.ScrollBars = global::System.Windows.Forms.ScrollBars.Vertical;
            this.tbLog.Size = new global::System.Drawing.Size(661, 546);
            this.tbLog.TabIndex = 1;
            // 
            // tabLicense
            // 
            this.tabLicense.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(220)))), ((int)(((byte)(246)))));
            this.tabLicense.Controls.Add(this.lblLicense_Headline);
            this.tabLicense.Controls.Add(this.lblLicenseHeadline);
            this.tabLicense.Controls.Add(this.lblLicenseusr);
            this.tabLicense.Controls.Add(this.lblLicenseKey);
            this.tabLicense.Controls.Add(this.lblLicenseUsername);
            this.tabLicense.Controls.Add(this.lblKey);
            this.tabLicense.Controls.Add(this.lblLicenseKeyInfo);
            this.tabLicense.Controls.Add(this.btnAddLicense);
            this.tabLicense.Controls.Add(this.lblKeyDescription);
            this.tabLicense.Controls.Add(this.pbLicense);
            this.tabLicense.Location = new global::System.Drawing.Point(0, 0);
            this.tabLicense.Name = "tabLicense";
            this.tabLicense.Selected = false;
            this.tabLicense.Size = new global::System.Drawing.Size(664, 574);
            this.tabLicense.TabIndex = 7;
            // 
            // lblLicense_Headline
            // 
            this.lblLicense_Headline.AutoSize = true;
            this.lblLicense_Headline.Font = new global::System.Drawing.Font("Segoe UI", 12F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblLicense_Headline.Location = new global::System.Drawing.Point(16, 78);
            this.lblLicense_Headline.Name = "lblLicense_Headline";
            this.lblLicense_Headline.Size = new global::System.Drawing.Size(48, 15);
            this.lblLicense_Headline.TabIndex = 20;
            this.lblLicense_Headline.Text = "License";
            // 
            // lblLicenseHeadline
            // 
            this.lblLicenseHeadline.AutoSize = true;
            this.lblLicenseHeadline.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblLicenseHeadline.Location = new global::System.Drawing.Point(73, 25);
            this.lblLicenseHeadline.Name = "lblLicenseHeadline";
            this.lblLicenseHeadline.Size = new global::System.Drawing.Size(46, 15);
            this.lblLicenseHeadline.TabIndex = 19;
            this.lblLicenseHeadline.Text = "License";
            // 
            // lblLicenseusr
            // 
            this.lblLicenseusr.AutoSize = true;
            this.lblLicenseusr.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblLicenseusr.Font = new global::System.Drawing.Font("Tahoma", 11F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblLicenseusr.Location = new global::System.Drawing.Point(22, 123);
            this.lblLicenseusr.Name = "lblLicenseusr";
            this.lblLicenseusr.Size = new global::System.Drawing.Size(68, 13);
            this.lblLicenseusr.TabIndex = 16;
            this.lblLicenseusr.Text = "Username:";
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblLicenseKey.Font = new global::System.Drawing.Font("Tahoma", 11F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblLicenseKey.Location = new global::System.Drawing.Point(22, 140);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new global::System.Drawing.Size(76, 13);
            this.lblLicenseKey.TabIndex = 11;
            this.lblLicenseKey.Text = "License Key:";
            // 
            // lblLicenseUsername
            // 
            this.lblLicenseUsername.AutoSize = true;
            this.lblLicenseUsername.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblLicenseUsername.Location = new global::System.Drawing.Point(117, 123);
            this.lblLicenseUsername.Name = "lblLicenseUsername";
            this.lblLicenseUsername.Size = new global::System.Drawing.Size(60, 15);
            this.lblLicenseUsername.TabIndex = 17;
            this.lblLicenseUsername.Text = "Username";
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblKey.Location = new global::System.Drawing.Point(117, 140);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new global::System.Drawing.Size(41, 15);
            this.lblKey.TabIndex = 12;
            this.lblKey.Text = "DEMO";
            // 
            // lblLicenseKeyInfo
            // 
            this.lblLicenseKeyInfo.AutoSize = true;
            this.lblLicenseKeyInfo.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblLicenseKeyInfo.Font = new global::System.Drawing.Font("Tahoma", 11F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.World);
            this.lblLicenseKeyInfo.Location = new global::System.Drawing.Point(22, 164);
            this.lblLicenseKeyInfo.Name = "lblLicenseKeyInfo";
            this.lblLicenseKeyInfo.Size = new global::System.Drawing.Size(78, 13);
            this.lblLicenseKeyInfo.TabIndex = 13;
            this.lblLicenseKeyInfo.Text = "License Info:";
            // 
            // btnAddLicense
            // 
            this.btnAddLicense.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.btnAddLicense.Location = new global::System.Drawing.Point(25, 194);
            this.btnAddLicense.Name = "btnAddLicense";
            this.btnAddLicense.Size = new global::System.Drawing.Size(75, 23);
            this.btnAddLicense.TabIndex = 14;
            this.btnAddLicense.Text = "Edit";
            this.btnAddLicense.UseVisualStyleBackColor = false;
            this.btnAddLicense.Click += new global::System.EventHandler(this.button1_Click);
            // 
            // lblKeyDescription
            // 
            this.lblKeyDescription.AutoSize = true;
            this.lblKeyDescription.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(246)))), ((int)(((byte)(244)))));
            this.lblKeyDescription.Location = new global::System.Drawing.Point(117, 164);
            this.lblKeyDescription.Name = "lblKeyDescription";
            this.lblKeyDescription.Size = new global::System.Drawing.Size(342, 15);
            this.lblKeyDescription.TabIndex = 15;
            this.lblKeyDescription.Text = "Demo Version. Allows an unlimited count of servers to monitor.";
            // 
            // pbLicense
            // 
            this.pbLicense.Image = global::ServerInspector.Properties.Resources.Bgr_License;
            this.pbLicense.Location = new global::System.Drawing.Point(0, 0);
            this.pbLicense.Name = "pbLicense";
            this.pbLicense.Size = new global::System.Drawing.Size(671, 609);
            this.pbLicense.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbLicense.TabIndex = 18;
            this.pbLicense.TabStop = false;
            // 
            // tabServers
            // 
            this.tabServers.Controls.Add(this.lvServers);
            this.tabServers.Location = new global::System.Drawing.Point(0, 0);
            this.tabServers.Name = "tabServers";
            this.tabServers.Selected = false;
            this.tabServers.Size = new global::System.Drawing.Size(664, 574);
            this.tabServers.TabIndex = 8;
            // 
            // lvServers
            // 
            this.lvServers.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.lvServers.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.chServerName,
            this.chServerDescription});
            this.lvServers.ContextMenuStrip = this.cmServerList;
            this.lvServers.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.lvServers.FullRowSelect = true;
            this.lvServers.Location = new global::System.Drawing.Point(0, 0);
            this.lvServers.MultiSelect = false;
            this.lvServers.Name = "lvServers";
            this.lvServers.Size = new global::System.Drawing.Size(664, 574);
            this.lvServers.SmallImageList = this.imglTree;
            this.lvServers.TabIndex = 0;
            this.lvServers.UseCompatibleStateImageBehavior = false;
            this.lvServers.View = global::System.Windows.Forms.View.Details;
            this.lvServers.ColumnClick += new global::System.Windows.Forms.ColumnClickEventHandler(this.lvServers_ColumnClick);
            this.lvServers.SelectedIndexChanged += new global::System.EventHandler(this.lvServers_SelectedIndexChanged);
            this.lvServers.DoubleClick += new global::System.EventHandler(this.lvServers_DoubleClick);
            this.lvServers.MouseLeave += new global::System.EventHandler(this.lvServers_MouseLeave);
            // 
            // chServerName
            // 
            this.chServerName.Text = "Server";
            this.chServerName.Width = 334;
            // 
            // chServerDescription
            // 
            this.chServerDescription.Text = "Description";
            this.chServerDescription.Width = 330;
            // 
            // cmServerList
            // 
            this.cmServerList.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddServerToList,
            this.editServerToolStripMenuItem,
            this.tsmiDeleteServer});
            this.cmServerList.Name = "cmServerList";
            this.cmServerList.Size = new global::System.Drawing.Size(143, 70);
            // 
            // tsmiAddServerToList
            // 
            this.tsmiAddServerToList.Name = "tsmiAddServerToList";
            this.tsmiAddServerToList.Size = new global::System.Drawing.Size(142, 22);
            this.tsmiAddServerToList.Text = "Add Server";
            this.tsmiAddServerToList.Click += new global::System.EventHandler(this.tsmiAddServerToList_Click);
            // 
            // editServerToolStripMenuItem
            // 
            this.editServerToolStripMenuItem.Name = "editServerToolStripMenuItem";
            this.editServerToolStripMenuItem.Size = new global::System.Drawing.Size(142, 22);
            this.editServerToolStripMenuItem.Text = "Edit Server";
            this.editServerToolStripMenuItem.Click += new global::System.EventHandler(this.editServerToolStripMenuItem_Click);
            // 
            // tsmiDeleteServer
            // 
            this.tsmiDeleteServer.Name = "tsmiDeleteServer";
            this.tsmiDeleteServer.Size = new global::System.Drawing.Size(142, 22);
            this.tsmiDeleteServer.Text = "Delete Server";
            this.tsmiDeleteServer.Click += new global::System.EventHandler(this.tsmiDeleteServer_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel4.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel4.Controls.Add(this.pictureBox10, 0, 0);
            this.tableLayoutPanel4.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.Size = new global::System.Drawing.Size(200, 100);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // pictureBox10
            // 
            this.pictureBox10.Image = global::ServerInspector.Properties.Resources.bottom_copyright;
            this.pictureBox10.Location = new global::System.Drawing.Point(0, 0);
            this.pictureBox10.Margin = new global::System.Windows.Forms.Padding(0);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new global::System.Drawing.Size(130, 17);
            this.pictureBox10.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox10.TabIndex = 0;
            this.pictureBox10.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox12, 0, 0);
            this.tableLayoutPanel1.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new global::System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pictureBox12
            // 
            this.pictureBox12.Image = global::ServerInspector.Properties.Resources.bottom_copyright;
            this.pictureBox12.Location = new global::System.Drawing.Point(0, 0);
            this.pictureBox12.Margin = new global::System.Windows.Forms.Padding(0);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new global::System.Drawing.Size(130, 17);
            this.pictureBox12.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox12.TabIndex = 0;
            this.pictureBox12.TabStop = false;
            // 
            // imglMisc
            // 
            this.imglMisc.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imglMisc.ImageSize = new global::System.Drawing.Size(16, 16);
            this.imglMisc.TransparentColor = global::System.Drawing.Color.Transparent;
            // 
            // cmAddResource
            // 
            this.cmAddResource.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsmniAddRes,
            this.editServerToolStripMenuItem1,
            this.deleteServerToolStripMenuItem});
            this.cmAddResource.Name = "cmAddResource";
            this.cmAddResource.Size = new global::System.Drawing.Size(194, 70);
            // 
            // tsmniAddRes
            // 
            this.tsmniAddRes.Name = "tsmniAddRes";
            this.tsmniAddRes.Size = new global::System.Drawing.Size(193, 22);
            this.tsmniAddRes.Text = "Add monitoring check";
            this.tsmniAddRes.Click += new global::System.EventHandler(this.tsmniAddRes_Click);
            // 
            // editServerToolStripMenuItem1
            // 
            this.editServerToolStripMenuItem1.Name = "editServerToolStripMenuItem1";
            this.editServerToolStripMenuItem1.Size = new global::System.Drawing.Size(193, 22);
            this.editServerToolStripMenuItem1.Text = "Edit Server";
            this.editServerToolStripMenuItem1.Click += new global::System.EventHandler(this.editServerToolStripMenuItem1_Click);
            // 
            // deleteServerToolStripMenuItem
            // 
            this.deleteServerToolStripMenuItem.Name = "deleteServerToolStripMenuItem";
            this.deleteServerToolStripMenuItem.Size = new global::System.Drawing.Size(193, 22);
            this.deleteServerToolStripMenuItem.Text = "Delete server";
            this.deleteServerToolStripMenuItem.Click += new global::System.EventHandler(this.deleteServerToolStripMenuItem_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.tsbControl,
            this.toolStripSeparator7,
            this.tsbAddServer,
            this.tsbAddCheck,
            this.Separator10,
            this.tsbEdit,
            this.tsbDelete,
            this.Separator,
            this.tsbAddUser,
            this.tsbAddGroup,
            this.Separator2,
            this.tsbShowLog,
            this.tsbReportWizard,
            this.Separator9,
            this.tsbShowMainHelp,
            this.toolStripSeparator12,
            this.toolStripLabelrefresh,
            this.cbRefreshInerval,
            this.toolStripLabelSeconds});
            this.toolStrip2.Location = new global::System.Drawing.Point(0, 24);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new global::System.Drawing.Size(918, 25);
            this.toolStrip2.TabIndex = 0;
            // 
            // tsbControl
            // 
            this.tsbControl.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbControl.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbControl.Image")));
            this.tsbControl.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbControl.Name = "tsbControl";
            this.tsbControl.Size = new global::System.Drawing.Size(23, 22);
            this.tsbControl.Text = "toolStripButton3";
            this.tsbControl.ToolTipText = "Start/Stop monitoring";
            this.tsbControl.Click += new global::System.EventHandler(this.tsbControl_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbAddServer
            // 
            this.tsbAddServer.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddServer.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbAddServer.Image")));
            this.tsbAddServer.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbAddServer.Name = "tsbAddServer";
            this.tsbAddServer.Size = new global::System.Drawing.Size(23, 22);
            this.tsbAddServer.ToolTipText = "Add server";
            this.tsbAddServer.Click += new global::System.EventHandler(this.tsbAddServer_Click);
            // 
            // tsbAddCheck
            // 
            this.tsbAddCheck.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddCheck.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbAddCheck.Image")));
            this.tsbAddCheck.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbAddCheck.Name = "tsbAddCheck";
            this.tsbAddCheck.Size = new global::System.Drawing.Size(23, 22);
            this.tsbAddCheck.ToolTipText = "Add monitoring check";
            this.tsbAddCheck.Click += new global::System.EventHandler(this.tsbAddCheck_Click);
            // 
            // Separator10
            // 
            this.Separator10.Name = "Separator10";
            this.Separator10.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbEdit
            // 
            this.tsbEdit.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEdit.Enabled = false;
            this.tsbEdit.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbEdit.Image")));
            this.tsbEdit.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbEdit.Name = "tsbEdit";
            this.tsbEdit.Size = new global::System.Drawing.Size(23, 22);
            this.tsbEdit.ToolTipText = "Edit";
            this.tsbEdit.Click += new global::System.EventHandler(this.tsbEdit_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Enabled = false;
            this.tsbDelete.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
            this.tsbDelete.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new global::System.Drawing.Size(23, 22);
            this.tsbDelete.Text = "toolStripButton3";
            this.tsbDelete.ToolTipText = "Delete";
            this.tsbDelete.Click += new global::System.EventHandler(this.tsbDelete_Click);
            // 
            // Separator
            // 
            this.Separator.Name = "Separator";
            this.Separator.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbAddUser
            // 
            this.tsbAddUser.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddUser.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbAddUser.Image")));
            this.tsbAddUser.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbAddUser.Name = "tsbAddUser";
            this.tsbAddUser.Size = new global::System.Drawing.Size(23, 22);
            this.tsbAddUser.Text = "tsbAddUser";
            this.tsbAddUser.Click += new global::System.EventHandler(this.tsbAddUser_Click);
            // 
            // tsbAddGroup
            // 
            this.tsbAddGroup.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddGroup.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbAddGroup.Image")));
            this.tsbAddGroup.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbAddGroup.Name = "tsbAddGroup";
            this.tsbAddGroup.Size = new global::System.Drawing.Size(23, 22);
            this.tsbAddGroup.Text = "toolStripButton4";
            this.tsbAddGroup.Click += new global::System.EventHandler(this.tsbAddGroup_Click);
            // 
            // Separator2
            // 
            this.Separator2.Name = "Separator2";
            this.Separator2.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbShowLog
            // 
            this.tsbShowLog.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowLog.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbShowLog.Image")));
            this.tsbShowLog.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbShowLog.Name = "tsbShowLog";
            this.tsbShowLog.Size = new global::System.Drawing.Size(23, 22);
            this.tsbShowLog.Text = "toolStripButton3";
            this.tsbShowLog.ToolTipText = "Show log";
            this.tsbShowLog.Click += new global::System.EventHandler(this.tsbShowLog_Click);
            // 
            // tsbReportWizard
            // 
            this.tsbReportWizard.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbReportWizard.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbReportWizard.Image")));
            this.tsbReportWizard.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbReportWizard.Name = "tsbReportWizard";
            this.tsbReportWizard.Size = new global::System.Drawing.Size(23, 22);
            this.tsbReportWizard.Text = "toolStripButton4";
            this.tsbReportWizard.ToolTipText = "Reports";
            this.tsbReportWizard.Click += new global::System.EventHandler(this.tsbReportWizard_Click);
            // 
            // Separator9
            // 
            this.Separator9.Name = "Separator9";
            this.Separator9.Size = new global::System.Drawing.Size(6, 25);
            // 
            // tsbShowMainHelp
            // 
            this.tsbShowMainHelp.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowMainHelp.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbShowMainHelp.Image")));
            this.tsbShowMainHelp.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbShowMainHelp.Name = "tsbShowMainHelp";
            this.tsbShowMainHelp.Size = new global::System.Drawing.Size(23, 22);
            this.tsbShowMainHelp.ToolTipText = "Help";
            this.tsbShowMainHelp.Click += new global::System.EventHandler(this.tsbShowMainHelp_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new global::System.Drawing.Size(6, 25);
            this.toolStripSeparator12.Visible = false;
            // 
            // toolStripLabelrefresh
            // 
            this.toolStripLabelrefresh.Name = "toolStripLabelrefresh";
            this.toolStripLabelrefresh.Size = new global::System.Drawing.Size(111, 22);
            this.toolStripLabelrefresh.Text = "Refresh status every";
            this.toolStripLabelrefresh.Visible = false;
            // 
            // cbRefreshInerval
            // 
            this.cbRefreshInerval.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRefreshInerval.Items.AddRange(new object[] {
            "10",
            "30",
            "60"});
            this.cbRefreshInerval.Name = "cbRefreshInerval";
            this.cbRefreshInerval.Size = new global::System.Drawing.Size(75, 25);
            this.cbRefreshInerval.Visible = false;
            // 
            // toolStripLabelSeconds
            // 
            this.toolStripLabelSeconds.Name = "toolStripLabelSeconds";
            this.toolStripLabelSeconds.Size = new global::System.Drawing.Size(50, 22);
            this.toolStripLabelSeconds.Text = "seconds";
            this.toolStripLabelSeconds.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
            // 
            // imglBgrs
            // 
            this.imglBgrs.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglBgrs.ImageStream")));
            this.imglBgrs.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imglBgrs.Images.SetKeyName(0, "BgrMain.jpg");
            // 
            // timerUpdateRessources
            // 
            this.timerUpdateRessources.Enabled = true;
            this.timerUpdateRessources.Interval = 13500;
            this.timerUpdateRessources.Tick += new global::System.EventHandler(this.timerUpdateRessources_Tick);
            // 
            // imglToolBar
            // 
            this.imglToolBar.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglToolBar.ImageStream")));
            this.imglToolBar.TransparentColor = global::System.Drawing.Color.Transparent;
            this.imglToolBar.Images.SetKeyName(0, "mm-Play.png");
            this.imglToolBar.Images.SetKeyName(1, "mm-Stop.png");
            // 
            // timerEngineStatus
            // 
            this.timerEngineStatus.Enabled = true;
            this.timerEngineStatus.Interval = 3000;
            this.timerEngineStatus.Tick += new global::System.EventHandler(this.timerEngineStatus_Tick);
            // 
            // savePDFDlg
            // 
            this.savePDFDlg.FileName = "Log.pdf";
            this.savePDFDlg.Filter = "PDF files|*.pdf";
            // 
            // saveTXTLog
            // 
            this.saveTXTLog.FileName = "Log.txt";
            this.saveTXTLog.Filter = "TXT files|*.txt";
            // 
            // tsbClearLog
            // 
            this.tsbClearLog.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearLog.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbClearLog.Image")));
            this.tsbClearLog.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbClearLog.Name = "tsbClearLog";
            this.tsbClearLog.Size = new global::System.Drawing.Size(23, 22);
            // 
            // tspLogSave
            // 
            this.tspLogSave.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tspLogSave.Image = global::ServerInspector.Properties.Resources.disk_blue;
            this.tspLogSave.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tspLogSave.Name = "tspLogSave";
            this.tspLogSave.Size = new global::System.Drawing.Size(23, 22);
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrint.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbPrint.Image")));
            this.tsbPrint.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new global::System.Drawing.Size(23, 22);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((global::System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new global::System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // tsbControlEngine
            // 
            this.tsbControlEngine.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbControlEngine.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbControlEngine.Image")));
            this.tsbControlEngine.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbControlEngine.Name = "tsbControlEngine";
            this.tsbControlEngine.Size = new global::System.Drawing.Size(23, 22);
            // 
            // tsbOpen
            // 
            this.tsbOpen.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpen.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbOpen.Image")));
            this.tsbOpen.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new global::System.Drawing.Size(23, 22);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new global::System.Drawing.Size(23, 22);
            // 
            // tsbHelp
            // 
            this.tsbHelp.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHelp.Image = ((global::System.Drawing.Image)(resources.GetObject("tsbHelp.Image")));
            this.tsbHelp.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Size = new global::System.Drawing.Size(23, 22);
            // 
            // pictureBox11
            // 
            this.pictureBox11.Image = global::ServerInspector.Properties.Resources.bottom_url;
            this.pictureBox11.Location = new global::System.Drawing.Point(563, 0);
            this.pictureBox11.Margin = new global::System.Windows.Forms.Padding(0);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new global::System.Drawing.Size(84, 17);
            this.pictureBox11.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox11.TabIndex = 1;
            this.pictureBox11.TabStop = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.Image = global::ServerInspector.Properties.Resources.bottom_url;
            this.pictureBox13.Location = new global::System.Drawing.Point(563, 0);
            this.pictureBox13.Margin = new global::System.Windows.Forms.Padding(0);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new global::System.Drawing.Size(84, 17);
            this.pictureBox13.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox13.TabIndex = 1;
            this.pictureBox13.TabStop = false;
            // 
            // pictureBox14
            // 
            this.pictureBox14.Image = global::ServerInspector.Properties.Resources.bottom_url;
            this.pictureBox14.Location = new global::System.Drawing.Point(563, 0);
            this.pictureBox14.Margin = new global::System.Windows.Forms.Padding(0);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new global::System.Drawing.Size(84, 17);
            this.pictureBox14.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox14.TabIndex = 1;
            this.pictureBox14.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(918, 675);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Server Inspector Manager";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new global::System.EventHandler(this.frmMain_Load);
            this.Shown += new global::System.EventHandler(this.frmMain_Shown);
            this.Resize += new global::System.EventHandler(this.frmMain_Resize);
            this.cmServers.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.cmStatus.ResumeLayout(false);
            this.tabServerObjects.ResumeLayout(false);
            this.cmResources.ResumeLayout(false);
            this.tabOverview.ResumeLayout(false);
            this.tabOverview.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.ixiOverlay)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbHome)).EndInit();
            this.tabVersion.ResumeLayout(false);
            this.tabVersion.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbVersion)).EndInit();
            this.tabUsers.ResumeLayout(false);
            this.cmUsers.ResumeLayout(false);
            this.tabGroups.ResumeLayout(false);
            this.cmGroups.ResumeLayout(false);
            this.tabLog.ResumeLayout(false);
            this.tabLog.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabLicense.ResumeLayout(false);
            this.tabLicense.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pbLicense)).EndInit();
            this.tabServers.ResumeLayout(false);
            this.cmServerList.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            this.cmAddResource.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
