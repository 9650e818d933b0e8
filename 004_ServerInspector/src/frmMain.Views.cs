/*
 * Builds and drives the main window of the monitoring console. The constructor loads the shared
 * server list, sets the UI culture from the stored language and then localizes captions. The Load
 * handler prepares the license page, checks for a second running instance and builds the
 * navigation tree of groups and servers. Selecting a tree node either switches the hidden-tab page
 * or opens a modal configuration dialog. The status, server, user, group and log views are each
 * rebuilt from scratch on every call. GServers is read once at construction and read again only by
 * ShowStatus after its first call, using the FirstGServerUpdate flag.
 */
#region

#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net.Mail;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MessageBox = System.Windows.Forms.MessageBox;
using Assert=System.Diagnostics.Trace;
using ConnectionState=System.Data.ConnectionState;
using ControlCollection=System.Windows.Forms.Control.ControlCollection;
using Cursors=System.Windows.Forms.Cursors;
using DataReceivedEventArgs=System.Diagnostics.DataReceivedEventArgs;
using DialogResult=System.Windows.Forms.DialogResult;
using File=System.IO.File;
using FileAccess=System.IO.FileAccess;
using FileMode=System.IO.FileMode;
using FileShare=System.IO.FileShare;
using FileStream=System.IO.FileStream;
using Graphics=System.Drawing.Graphics;
using Image=System.Drawing.Image;
using ImageFormat=System.Drawing.Imaging.ImageFormat;
using Path=System.IO.Path;
using Regex=System.Text.RegularExpressions.Regex;
using Size=System.Drawing.Size;
using Stream=System.IO.Stream;
using StreamWriter=System.IO.StreamWriter;
using StringWriter=System.IO.StringWriter;
using Thread=System.Threading.Thread;
using TypeConverter=System.ComponentModel.TypeConverter;
using UInt32=System.UInt32;

#endregion

namespace ServerInspector
{
    /// <summary>
    ///     Main Form.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reloads the shared GServers collection in place. The constructor calls it, and
        /// ShowStatus calls it on later refreshes, so every view that walks GServers.ServerList
        /// afterwards sees the refreshed data.
        /// </summary>
        private void ReadServersGlobal()
        {
            GServers.Read();
        }

        #region Variables

        // Resource Manager for Localisation UI
        private ResourceManager m_ResourceManager =
            new ResourceManager("ServerInspector.ServerInspector", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Both cultures are created once and assigned to the UI thread in the constructor;
        /// ResourceManager.GetString calls without an explicit culture resolve against that thread
        /// culture.
        /// </summary>
        private CultureInfo m_EnglishCulture = new CultureInfo("en-US");
        private CultureInfo m_GermanCulture = new CultureInfo("de-DE");
        /// <summary>
        /// Starts as true; nothing in this part of the class assigns or reads it.
        /// </summary>
        public bool DemoExpired = true;
        /// <summary>
        /// Shared server list used by the tree, the status list and the server list; it is filled
        /// by ReadServersGlobal.
        /// </summary>
        private Servers GServers = new Servers();

        /// <summary>
        /// Because this lambda sits in a field initializer it cannot reach instance members, so
        /// both LocalDomainName and GetDomainName have to be static; the thread is only constructed
        /// here, not started.
        /// </summary>
        private Thread thread = new Thread(new ThreadStart(() =>
            {
                // Stores the result of SICore.GetDomainName in the static LocalDomainName when the
                // thread body runs.
                LocalDomainName = GetDomainName();
            }));

        #endregion

        #region Constructor

        /// <summary>
        /// The order matters: servers are read before anything walks GServers, and the culture is
        /// set before Localize pulls translated strings.
        /// </summary>
        public frmMain()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // This is the first read of the server list; the flag on the next line lets the first
            // ShowStatus call reuse this data instead of reading it again.
            ReadServersGlobal();

            // ShowStatus checks this flag, skips its own re-read once, and then clears it so later
            // calls refresh.
            FirstGServerUpdate = true;

            // set culture
            Config cfg = new Config();
            // Only the English setting selects en-US; every other language value falls through to
            // de-DE.
            if (cfg.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            {
                // CurrentUICulture, not CurrentCulture, is what ResourceManager uses for lookups,
                // so only texts change here, not date or number formats.
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
            }
            else
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
            }

            //
            // Einstellungen lvServerObjects
            //
            lvwColumnSorter = new ListViewColumnSorter();
            // Each list view gets its own sorter instance so that sort column and direction are
            // kept separately per list.
            lvServerObjects.ListViewItemSorter = lvwColumnSorter;

            //
            // dasselbe noch für lvStatus
            //
            lvwColumnSorter2 = new ListViewColumnSorter();
            // The status list gets its own sorter so that sorting it does not change the order in
            // the server objects list.
            lvStatus.ListViewItemSorter = lvwColumnSorter2;

            // dasselbe noch für lvServers
            lvwColumnSorterServers = new ListViewColumnSorter();
            // The servers list likewise keeps its own sort state.
            lvServers.ListViewItemSorter = lvwColumnSorterServers;

            // Must run after the culture assignment above, otherwise the strings would resolve
            // against the default culture.
            Localize();
        }

        #endregion

        #region Localization

        /// <summary>
        ///     Localize the UI.
        /// </summary>
        private void Localize()
        {
            // Tree captions are set by fixed child positions under the root node, for example
            // Nodes[0].Nodes[2] is Configuration and its children 0 to 5 are General,
            // Notifications, Alert recipients, Database, Service and Smartphone. Reordering nodes
            // in the designer would put captions on the wrong nodes.
            Config cfg = new Config();
            // Sets the website link captions in the menu and on the home page, choosing a branch
            // by the stored language.
            if (cfg.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            {
                this.visitDefSuncomToolStripMenuItem.Text = "www.vendor.example";
                this.lbVisitWebsite.Text = "www.vendor.example";
            }
            else
            {
                this.visitDefSuncomToolStripMenuItem.Text = "www.vendor.example";
                this.lbVisitWebsite.Text = "www.vendor.example";
            }

            // mServerInspector
            tvMain.Nodes[0].Nodes[0].Text = m_ResourceManager.GetString("MonitoredServers");
            // mStatus
            tvMain.Nodes[0].Nodes[1].Text = m_ResourceManager.GetString("MonitoringStatus");
            // mServerInspector->mConfiguration
            tvMain.Nodes[0].Nodes[2].Text = m_ResourceManager.GetString("Configuration");
            //mServerInspector->mGeneral
            tvMain.Nodes[0].Nodes[2].Nodes[0].Text = m_ResourceManager.GetString("General");
            // mServerInspector->mAlertrecipients
            tvMain.Nodes[0].Nodes[2].Nodes[2].Text = m_ResourceManager.GetString("AlertRecipients");
            // mServerInspector->mAlertrecipients->mUsers
            tvMain.Nodes[0].Nodes[2].Nodes[2].Nodes[0].Text = m_ResourceManager.GetString("Recipients");
            // mServerInspector->mAlertrecipients->mGroups
            tvMain.Nodes[0].Nodes[2].Nodes[2].Nodes[1].Text = m_ResourceManager.GetString("Groups");
            // mServerInspector->mNotifications
            tvMain.Nodes[0].Nodes[2].Nodes[1].Text = m_ResourceManager.GetString("Notifications");
            // mServerInspector->mNotifications->mEMail
            tvMain.Nodes[0].Nodes[2].Nodes[1].Nodes[0].Text = m_ResourceManager.GetString("EMail");
            // mServerInspector->mNotifications->mSMS
            tvMain.Nodes[0].Nodes[2].Nodes[1].Nodes[1].Text = m_ResourceManager.GetString("SMS");
            // mTool
            tvMain.Nodes[0].Nodes[3].Text = m_ResourceManager.GetString("Tools");
            // mLicense
            tvMain.Nodes[0].Nodes[4].Text = m_ResourceManager.GetString("License");
            // mVersion
            tvMain.Nodes[0].Nodes[5].Text = m_ResourceManager.GetString("Version");
            // engine settings
            tvMain.Nodes[0].Nodes[2].Nodes[4].Text = m_ResourceManager.GetString("MonitoringService");
            // database settings
            tvMain.Nodes[0].Nodes[2].Nodes[3].Text = m_ResourceManager.GetString("MonitoringDatabase");
            // Smartphone
            tvMain.Nodes[0].Nodes[2].Nodes[5].Text = m_ResourceManager.GetString("SmartphoneAccess");

            // From here on, each toolbar, menu, label and column caption takes a resource string
            // looked up by key in the current UI culture.
            tsiOpen.Text = m_ResourceManager.GetString("Open");
            tsiSave.Text = m_ResourceManager.GetString("SaveAs");
            tsbAddGroup.Text = m_ResourceManager.GetString("AddGroup");
            tsbAddUser.Text = m_ResourceManager.GetString("AddRecipient");
            // The leading ampersand makes the first letter of the caption the Alt-key mnemonic for
            // the top-level menu.
            fileToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("File");
            editToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("Edit");
            ToolstoolStripMenuItem.Text = "&" + m_ResourceManager.GetString("Tools");
            helpToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("Help");
            helpToolStripMenuItem1.Text = "&" + m_ResourceManager.GetString("Help");
            // Export and import menu captions also get an ampersand, so their first letters act as
            // access keys inside the File menu.
            saveConfigurationToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("ExportConfiguration");
            importConfigurationToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("ImportConfiguration");
            exitToolStripMenuItem.Text = "&" + m_ResourceManager.GetString("Exit");
            helpToolStripMenuItem2.Text = "&" + m_ResourceManager.GetString("Help");
            addANewServerToolStripMenuItem.Text = m_ResourceManager.GetString("AddNewServer");
            addAMonitoringCheckToolStripMenuItem.Text = m_ResourceManager.GetString("AddNewCheck");
            propertiesToolStripMenuItem.Text = m_ResourceManager.GetString("EditSelectedItem");
            deleteToolStripMenuItem.Text = m_ResourceManager.GetString("RemoveSelectedItem");
            toolStripLabelSeconds.Text = m_ResourceManager.GetString("Seconds");
            toolStripLabelrefresh.Text = m_ResourceManager.GetString("RefreshStatusEvery");
            tsbControl.ToolTipText = m_ResourceManager.GetString("StartStopMonitoring");
            tsbAddServer.ToolTipText = m_ResourceManager.GetString("AddNewServer");
            tsbAddCheck.ToolTipText = m_ResourceManager.GetString("AddNewCheck");
            tsbEdit.ToolTipText = m_ResourceManager.GetString("EditSelectedItem");
            tsbDelete.ToolTipText = m_ResourceManager.GetString("RemoveSelectedItem");
            tsbShowLog.ToolTipText = m_ResourceManager.GetString("ShowLog");
            tsbShowMainHelp.ToolTipText = m_ResourceManager.GetString("Help");
            lblHome_Title.Text = m_ResourceManager.GetString("GetAnOverview");
            lblHome_ShowLog.Text = m_ResourceManager.GetString("ShowLog");
            lblConfiguration.Text = m_ResourceManager.GetString("Configuration");
            lblTools.Text = m_ResourceManager.GetString("Tools");
            lblHome_ConfigureEnngine.Text = m_ResourceManager.GetString("ConfigureService");
            lblHome_ConfigureDatabase.Text = m_ResourceManager.GetString("ConfigureDatabase");
            lblHome_ConfigureEMail.Text = m_ResourceManager.GetString("ConfigureEMail");
            lblHome_ConfigureSMS.Text = m_ResourceManager.GetString("ConfigureSMS");
            lblHome_Resources.Text = m_ResourceManager.GetString("Resources");
            lblHome_GettingStarted.Text = m_ResourceManager.GetString("GettingStarted");
            lblHome_ContactUs.Text = m_ResourceManager.GetString("ContactUs");
            lblHome_DocumentationOverview.Text = m_ResourceManager.GetString("DocumentationOverview");
            lblLicenseHeadline.Text = m_ResourceManager.GetString("License");
            lblLicense_Headline.Text = m_ResourceManager.GetString("License");
            // A colon is appended in code so the resource strings themselves stay plain words that
            // can be reused elsewhere.
            lblLicenseusr.Text = m_ResourceManager.GetString("Username") + ":";
            lblLicenseKey.Text = m_ResourceManager.GetString("LicenseKey") + ":";
            lblLicenseKeyInfo.Text = m_ResourceManager.GetString("LicenseInfo") + ":";
            // The license button reuses the generic Edit string rather than a button-specific key.
            btnAddLicense.Text = m_ResourceManager.GetString("Edit");
            chServerDescription.Text = m_ResourceManager.GetString("Description");
            chDescription.Text = m_ResourceManager.GetString("Description");
            chDesc.Text = m_ResourceManager.GetString("Description");
            chObjectDescription.Text = m_ResourceManager.GetString("Description");
            chObjectAlerts.Text = m_ResourceManager.GetString("Alerts");
            chObjectInterval.Text = m_ResourceManager.GetString("Interval");
            tslLogLabel.Text = m_ResourceManager.GetString("Lines") + ":";
            tsbLogRefresh.ToolTipText = m_ResourceManager.GetString("Refresh");
            tsbLogClear.ToolTipText = m_ResourceManager.GetString("ClearLog");
            tsbLogExportPDF.ToolTipText = m_ResourceManager.GetString("ExportPDF");
            tsbLogExportText.ToolTipText = m_ResourceManager.GetString("ExportText");
            tsmiAddUser.Text = m_ResourceManager.GetString("AddUser");
            tsmiAddGroup.Text = m_ResourceManager.GetString("AddGroup");
            tsmiDeleteGroup.Text = m_ResourceManager.GetString("DeleteGroup");
            tsmiDeleteUser.Text = m_ResourceManager.GetString("DeleteUser");
            tsmiAddServer.Text = m_ResourceManager.GetString("AddServer");
            tsmiAddServerToList.Text = m_ResourceManager.GetString("AddServer");
            editServerToolStripMenuItem.Text = m_ResourceManager.GetString("EditServer");
            tsmiDeleteServer.Text = m_ResourceManager.GetString("DeleteServer");
            editServerToolStripMenuItem1.Text = m_ResourceManager.GetString("EditServer");
            deleteServerToolStripMenuItem.Text = m_ResourceManager.GetString("DeleteServer");
            tsmniAddRes.Text = m_ResourceManager.GetString("AddCheck");
            tsmiResourceAdd.Text = m_ResourceManager.GetString("AddCheck");
            editMonitoringCheckToolStripMenuItem.Text = m_ResourceManager.GetString("EditCheck");
            tsmiResourceDelete.Text = m_ResourceManager.GetString("DeleteCheck");
            editUserToolStripMenuItem.Text = m_ResourceManager.GetString("EditUser");
            editGroupToolStripMenuItem.Text = m_ResourceManager.GetString("EditGroup");
            // The first column of the objects list is captioned with the Type string, matching the
            // resource type text that ShowStatus puts into that column.
            chObjectName.Text = m_ResourceManager.GetString("Type");
            chStatusDescription.Text = m_ResourceManager.GetString("Description");
            chStatusAlerts.Text = m_ResourceManager.GetString("Alerts");
            chStatusInterval.Text = m_ResourceManager.GetString("Interval");
            // Both the context menu item and the main menu item for resetting the monitoring
            // status share one resource key.
            tsmiResetMonitoringStatus.Text = m_ResourceManager.GetString("ResetMonitoringStatus");
            resetMonitoringStatusToolStripMenuItem.Text = m_ResourceManager.GetString("ResetMonitoringStatus");
        }

        #endregion

        #region Methods

        #region ShowServiceStatus

        /// <summary>
        ///     Server Status.
        /// </summary>
        private void ShowServiceStatus()
        {
            // Looks up the Windows service by name; querying Status fails when the service is not
            // installed or cannot be reached.
            ServiceController service = new ServiceController("Server Inspector Monitoring Engine");
            // Any failure is swallowed, so the toolbar icon simply keeps whatever image it already
            // had.
            try
            {
                // Image index 1 marks a running service; every other state, including stopped and
                // pending, gets index 0.
                if (service.Status == ServiceControllerStatus.Running)
                {
                    tsbControl.Image = imglToolBar.Images[1];
                }
                else
                {
                    tsbControl.Image = imglToolBar.Images[0];
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region frmMain_Load

        /// <summary>
        ///     Form Load.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The Config instance is created here but is not read later in this method.
            Config cfg = new Config();

            // Creates the license registry key before ShowLicenseInformation reads the key further
            // down.
            SICore.CreateLicenseRegistryKey();

            // Tab headers are always hidden, so the tree on the left is the only way to move
            // between pages.
            tabMain.HideTabsMode = Crownwood.Magic.Controls.TabControl.HideTabsModes.HideAlways;

            // 55000 ms is a starting value; FillTreeNodeWithServers later sets 55 or 20 seconds
            // depending on how many servers there are.
            timerUpdateRessources.Interval = 55000;
            

            // The labels become children of the picture boxes so that a transparent background
            // shows the picture behind them instead of the form.
            pbHome.Controls.Add(lblHome_Headline);
            pbHome.Controls.Add(lblHome_License);
            pbHome.Controls.Add(lblHome_Version);
            pbHome.Controls.Add(lblHome_Title);

            pbLicense.Controls.Add(lblLicense_Headline);

            pbVersion.Controls.Add(lblVersion_Headline);
            pbVersion.Controls.Add(lblVersion_TopHeadline);

            // FromArgb with alpha 0 keeps each label's RGB colour but makes it fully transparent
            // over the parent picture.
            lblHome_Headline.BackColor = Color.FromArgb(0, lblHome_Headline.BackColor);
            lblHome_License.BackColor = Color.FromArgb(0, lblHome_License.BackColor);
            lblHome_Version.BackColor = Color.FromArgb(0, lblHome_Version.BackColor);
            lblHome_Title.BackColor = Color.FromArgb(0, lblHome_Title.BackColor);
            lblLicense_Headline.BackColor = Color.FromArgb(0, lblLicense_Headline.BackColor);
            lblVersion_Headline.BackColor = Color.FromArgb(0, lblVersion_Headline.BackColor);
            lblVersion_TopHeadline.BackColor = Color.FromArgb(0, lblVersion_TopHeadline.BackColor);
            lblLicense_Headline.BackColor = Color.FromArgb(0, lblLicense_Headline.BackColor);

            // The license page labels are re-parented onto the license picture for the same reason
            // as the home labels.
            pbLicense.Controls.Add(lblLicenseusr);
            pbLicense.Controls.Add(lblLicenseUsername);
            pbLicense.Controls.Add(lblLicenseKey);
            pbLicense.Controls.Add(lblKey);
            pbLicense.Controls.Add(lblLicenseKeyInfo);
            pbLicense.Controls.Add(lblKeyDescription);

            // The same zero-alpha step is applied to the license labels now that they sit on the
            // picture.
            lblLicenseusr.BackColor = Color.FromArgb(0, lblLicenseusr.BackColor);
            lblLicenseUsername.BackColor = Color.FromArgb(0, lblLicenseUsername.BackColor);
            lblLicenseKey.BackColor = Color.FromArgb(0, lblLicenseKey.BackColor);
            lblKey.BackColor = Color.FromArgb(0, lblKey.BackColor);
            lblLicenseKeyInfo.BackColor = Color.FromArgb(0, lblLicenseKeyInfo.BackColor);
            lblKeyDescription.BackColor = Color.FromArgb(0, lblKeyDescription.BackColor);

            // Fills the license labels right after they have been re-parented and made
            // transparent.
            ShowLicenseInformation();

            
            // The message appears only when all three hold: no license key, an invalid demo
            // period, and more than one configured server. With a single server no message
            // appears.
            if (SICore.getLicenseKey().Trim() == string.Empty && SICore.IsDemoValid() == false
                && GServers.ServerList.Count > 1)
            {
                MessageBox.Show(m_ResourceManager.GetString("DemoExpired"), "Information",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
				// check if already one instance is running and then close
				string processName = Process.GetCurrentProcess().ProcessName + ".exe";
				// Asks SICore for the process names on the local host, with empty credential
				// arguments.
				ArrayList processList = SICore.GetProcessList("127.0.0.1", "", "", "");

				// The current process is in the list too, so a count of 1 means only this instance
				// is running.
				int found = 0;
				// Each entry is compared case-insensitively against this executable's name with
				// the .exe suffix.
				foreach(string process in processList)
				{
					if (processName.ToUpper() == process.ToUpper()) 
					{
						found = found + 1;
					}
				}

				// A second match means another copy is running, so this window is closed.
				if (found > 1)
				{
					// No return follows Close, so the rest of this block still executes.
					Close();
				}
								
                // -1 marks that no object is selected yet.
                selectedObject = -1;				
				
                // Sets the key description label fully transparent after it has already been moved
                // onto the license picture.
                lblKeyDescription.BackColor = Color.Transparent;

                // The same fixed margins, 8 pixels of width and 98 of height, are applied on every
                // resize in frmMain_Resize.
                splitContainer.Width = this.Width - 8;
                splitContainer.Height = this.Height - 98;

                // service status
                ShowServiceStatus();
                // add servers to tree
                FillTreeNodeWithServers();
                // The tree is collapsed right after the servers are added, and then LoadTreeView
                // runs.
                tvMain.CollapseAll();

                // Runs after the servers have been added to the tree and the tree has been
                // collapsed.
                LoadTreeView();
                // Versionshinweis unten definieren

                lblHome_Version.Text = "Version: 3.3.4";
                // The version text is written into both the home page label and the version page
                // label.
                lblVersion.Text = "Version: 3.3.4";

                lblCopyright.Text = "Copyright © " + DateTime.Now.Year.ToString() + " Example Vendor Ltd.";

				// The overlay control is hidden before the form is first displayed.
				ixiOverlay.Visible = false;
                                                
                // Copyright
                lblCopyright.Text = "Copyright © " + DateTime.Now.Year.ToString() + " Example Vendor Ltd.";
                // seit Version 3.3.2 nicht mehr noetig				
                tvMain.Nodes[0].Nodes[2].Nodes["mSmartphoneAccess"].Remove();				
            }
            catch (Exception err)
            {
                // Any exception from the steps above is logged, and the form still opens with
                // whatever was done before the exception.
                SICore.WriteDebugLog("frmMain_Load", err);
            }
        }

        #endregion

        #region GetDomainName

        /// <summary>
        /// Static so the field-initializer thread can call it; it forwards to SICore.GetDomainName.
        /// </summary>
        private static string GetDomainName()
        {
            return SICore.GetDomainName();
        }

        #endregion

        #region ShowLicenseInformation

        /// <summary>
        ///     Fill Licensing Page with Data
        /// </summary>
        private void ShowLicenseInformation()
        {
            // The result is not used further in this method.
            bool validLicense = SICore.IsDemoValid();

            // An empty or whitespace-only key is treated as demo mode and the key label shows
            // DEMO.
            if (SICore.getLicenseKey().Trim() == string.Empty)
            {
                lblKey.Text = "DEMO";
                lblKeyDescription.Text = "DEMO";

                // The expiry date is only appended when SICore returns one, for example "DEMO ("
                // followed by the short date and ")".
                if (SICore.GetDemoExpirationDate() != null)
                {
                    lblKeyDescription.Text += " (" + Convert.ToDateTime(SICore.GetDemoExpirationDate()).ToShortDateString() +
                                              ")";
                    lblHome_License.Text = "DEMO (" + Convert.ToDateTime(SICore.GetDemoExpirationDate()).ToShortDateString() + ")";
                }
            }
            else
            {
                // Defaults for the out values of ValidateKey; a server count of 0 is treated as no
                // valid count below.
                string check = string.Empty;
                string key_version_expected = string.Empty;
                int key_servercount_expected = 0;
                DateTime? key_expiration = null;
                string key_usercount_expected = string.Empty;
                string key_domain_expected = string.Empty;

                // Decodes the stored key into version, server count, expiry and domain; the user
                // count local is not passed to it.
                Licensing.ValidateKey(SICore.getLicenseKey(), out check, out key_version_expected,
                                      out key_servercount_expected, out key_expiration,
                                      out key_domain_expected);

                // Converts the nullable expiry to a short date string that is not used afterwards.
                if (key_expiration != null)
                {
                    DateTime dt = (DateTime) key_expiration;
                    string st = dt.ToShortDateString();
                }

                // The raw key is shown as is, and the home license text starts empty before the
                // checks below fill it.
                lblKey.Text = SICore.getLicenseKey();
                lblHome_License.Text = "";

                // The key is non-empty on this branch, so the positive server count case below
                // decides the text.
                if (SICore.getLicenseKey().Trim() == string.Empty && key_servercount_expected == 0)
                {
                    lblKey.Text = "-";
                    lblKeyDescription.Text = m_ResourceManager.GetString("InvalidLicense");
                }
                else if (SICore.getLicenseKey().Trim() != string.Empty && key_servercount_expected > 0)
                {
                    // With a count of 5 this reads as the LicenseFor text, then 5, then the
                    // LicenseServers text, on both labels.
                    lblHome_License.Text = m_ResourceManager.GetString("LicenseFor") + " " +
                                           key_servercount_expected.ToString() + " " +
                                           m_ResourceManager.GetString("LicenseServers");
                    lblKeyDescription.Text = m_ResourceManager.GetString("LicenseFor") + " " +
                                             key_servercount_expected.ToString() + " " +
                                             m_ResourceManager.GetString("LicenseServers");
                }

                // An expiry date on a non-demo key is appended directly to the home text and
                // replaces the key description.
                if (key_expiration != null && key_version_expected != "0")
                {
                    lblHome_License.Text += m_ResourceManager.GetString("License") + " " +
                                            m_ResourceManager.GetString("ValidUntil") + " " + ((DateTime) key_expiration).ToShortDateString();
                    lblKeyDescription.Text = m_ResourceManager.GetString("LicenseValidUntil") + " " + ((DateTime) key_expiration).ToShortDateString();
                }

                // Version "0" marks a demo key, so both labels show DEMO with the demo expiry
                // date.
                if (key_version_expected == "0")
                {
                    lblKeyDescription.Text = "DEMO (" + Convert.ToDateTime(SICore.GetDemoExpirationDate()).ToShortDateString() + ")";
                    lblHome_License.Text = "DEMO (" + Convert.ToDateTime(SICore.GetDemoExpirationDate()).ToShortDateString() + ")";
                }

                // Any version other than "3.3", including "0", runs last and overwrites both
                // labels with the wrong-version text.
                if (key_version_expected != "3.3")
                {
                    lblKeyDescription.Text = m_ResourceManager.GetString("LicenseWrongVersion") + " (" +
                                             key_version_expected + ")";
                    lblHome_License.Text = m_ResourceManager.GetString("LicenseWrongVersion") + " (" + key_version_expected + ")";
                }
            }

            // The username labels are hidden whatever the license state.
            lblLicenseUsername.Visible = false;
            lblLicenseusr.Visible = false;
        }

        #endregion

        #region FillTreeNodeWithServers

        /// <summary>
        ///     Fill treeview with monitored servers.
        /// </summary>
        private void FillTreeNodeWithServers()
        {
            // Group and server nodes are added under the Monitored servers node,
            // Nodes[0].Nodes[0].
            Server server = new Server();

            TreeNode m_Node;

            // Existing children are cleared first, so group nodes always get indices 0 to n-1 in
            // the order of lstGroups.
            tvMain.Nodes[0].Nodes[0].Nodes.Clear();
            tvMain.BeginUpdate();

            // Group names come from a fresh Servers instance, while the servers themselves come
            // from GServers.
            Servers servers = new Servers();
            List<string> lstGroups = servers.GetGroups();
            ArrayList re = new ArrayList();

            TreeNode group;

            // Name and Tag use "group_" plus the lowercased name, while Text keeps the original
            // case.
            foreach (string group_name in lstGroups)
            {
                group = new TreeNode();
                group.Name = "group_" + group_name.ToLower();
                group.Tag = "group_" + group_name.ToLower();

                group.Text = group_name;
                group.ImageKey = "5";
                group.ImageIndex = 5;
                group.SelectedImageIndex = 5;

                // re holds the original-case names in the same order as the group nodes, so a
                // name's index in re is also its node index; for groups Web and DB, "DB" gives 1
                // and so Nodes[1].
                re.Add(group_name);
                tvMain.Nodes[0].Nodes[0].Nodes.Add(group);
            }

            // Each server becomes a node inside its group node, or directly under the servers node
            // when it has no group.
            for (int i = 0; i < GServers.ServerList.Count; i++)
            {
                m_Node = new TreeNode();
                server = (Server) GServers.ServerList[i];

                // The "server_" prefix is what tvMain_AfterSelect looks for to show the objects
                // page for a server.
                m_Node.Name = "server_" + server.Host;
                m_Node.Text = server.Host;

                // A description is shown in brackets after the host, for example host srv1 with
                // description Mail becomes "srv1 (Mail)".
                if (server.Description != string.Empty)
                {
                    m_Node.Text += " (" + server.Description + ")";
                }

                // Deactivated servers are marked orange, the same colour used in ShowServers and
                // ShowStatus.
                if (server.Deactivated)
                {
                    m_Node.BackColor = Color.Orange;
                }

                // The Tag holds the server Id as a string; AfterSelect copies it into
                // selectedServer.
                m_Node.Tag = server.Id.ToString();
                m_Node.ImageKey = "21";
                m_Node.ImageIndex = 21;
                m_Node.SelectedImageIndex = 21;
                // Right-clicking a server node opens the add-resource context menu.
                m_Node.ContextMenuStrip = cmAddResource;


                // IndexOf compares the group names exactly, case included, against the names
                // collected above.
                if (server.Group.Length > 0)
                {
                    int id = re.IndexOf(server.Group);

                    tvMain.Nodes[0].Nodes[0].Nodes[id].Nodes.Add(m_Node);
                }
                else
                {
                    tvMain.Nodes[0].Nodes[0].Nodes.Add(m_Node);                    
                }
            }

            // Ends the batch update begun before the nodes were added, so the tree redraws once.
            tvMain.EndUpdate();

            // More than 10 servers sets a 55 second refresh; 10 or fewer set 20 seconds.
            if (GServers.ServerList.Count > 10)
            {
                timerUpdateRessources.Interval = 55000;
            }
            else
            {
                timerUpdateRessources.Interval = 20000;
            }
        }

        #endregion

        #region Treeview Events

        /// <summary>
        /// The Edit and Delete buttons are disabled on each selection and re-enabled only by the
        /// server branch or by the one-shot flag below.
        /// </summary>
        private void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Config cfg = new Config();
            tsbEdit.Enabled = false;

            // EnableDeleteButton acts once: when set, it enables both buttons for this selection
            // and is cleared at once.
            if (!EnableDeleteButton)
            {
                tsbDelete.Enabled = false;
                tsbEdit.Enabled = false;
            }
            else
            {
                tsbDelete.Enabled = true;
                tsbEdit.Enabled = true;
                EnableDeleteButton = false;
            }

            // The menu versions of Edit and Delete are re-enabled only when a server node is
            // selected.
            propertiesToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem.Enabled = false;

            // Fixed node names pick either a tab page or a modal dialog; the Status, Users,
            // Groups, Log and Servers branches also rebuild their list.
            if (tvMain.SelectedNode.Name == "mServerInspector")
            {
                tabMain.SelectedTab = tabOverview;
            }
                // Engine Settings
            else if (tvMain.SelectedNode.Name == "mServiceCfg")
            {
                // Selecting the service node calls ConfigureService instead of switching to a tab
                // page.
                ConfigureService();
            }
                // Versions
            else if (tvMain.SelectedNode.Name == "mVersion")
            {
                tabMain.SelectedTab = tabVersion;
            }
            else if (tvMain.SelectedNode.Name == "mStatus")
            {
                tabMain.SelectedTab = tabStatus;
                // ShowStatus returns at once unless the status tab is selected, so the tab is
                // switched first.
                ShowStatus();
            }
            else if (tvMain.SelectedNode.Name == "mUsers")
            {
                tabMain.SelectedTab = tabUsers;
                ShowUsers();
            }
            else if (tvMain.SelectedNode.Name == "mGroups")
            {
                tabMain.SelectedTab = tabGroups;
                ShowGroups();
            }
            else if (tvMain.SelectedNode.Name == "mLog")
            {                
                tabMain.SelectedTab = tabLog;                
                // The log is loaded after the tab switch, so the log page is already shown while
                // it fills.
                ShowLog();
            }
            else if (tvMain.SelectedNode.Name == "mLicense")
            {
                tabMain.SelectedTab = tabLicense;
            }
            else if (tvMain.SelectedNode.Name == "mWebOutput")
            {
                // Dialog-opening nodes stay selected afterwards, so clicking the same node again
                // does not raise AfterSelect.
                frmWebOutput frm = new frmWebOutput();
                frm.ShowDialog();
            }
            else if (tvMain.SelectedNode.Name == "mServers")
            {
                // The server list is rebuilt from GServers before its tab is shown.
                ShowServers();

                tabMain.SelectedTab = tabServers;
            }
            else if (tvMain.SelectedNode.Name == "mEMail")
            {
                frmConfigureEMail frm = new frmConfigureEMail();                
                frm.ShowDialog();
            }
            else if (tvMain.SelectedNode.Name == "mICQ")
            {
                frmConfigureICQ frm = new frmConfigureICQ();
                frm.ShowDialog();
            }
            else if (tvMain.SelectedNode.Name == "mSMS")
            {
                frmConfigureSMS frm = new frmConfigureSMS();
                frm.ShowDialog();
            }
            else if (tvMain.SelectedNode.Name == "mDatabase")
            {
                frmConfigureDatabase frm = new frmConfigureDatabase();
                frm.ShowDialog();
            }
            else if (tvMain.SelectedNode.Name == "mReportWizard")
            {
                RunReportWizard();
            }
            else if (tvMain.SelectedNode.Name == "mGeneral")
            {
                frmConfigureGeneral frm = new frmConfigureGeneral();
                frm.ShowDialog();
            }
            else if(tvMain.SelectedNode.Name == "mSmartphoneAccess")
            {
            	frmConfigureSmartphoneAccess frm = new frmConfigureSmartphoneAccess();
                frm.ShowDialog();
            }
            // This check is a separate if rather than another else, and is tested after the name
            // checks above.
            if (tvMain.SelectedNode.Name.StartsWith("server_"))
            {
                // Starts the resource update timer once a server is selected.
                timerUpdateRessources.Enabled = true;
                tabMain.SelectedTab = tabServerObjects;
                // When the Tag is null, selectedServer keeps its previous value, and that value is
                // passed to readServerResources.
                if (tvMain.SelectedNode.Tag != null)
                {
                    selectedServer = tvMain.SelectedNode.Tag.ToString();
                    tsbEdit.Enabled = true;
                    tsbDelete.Enabled = true;
                    propertiesToolStripMenuItem.Enabled = true;
                    deleteToolStripMenuItem.Enabled = true;

                    // Clears any selection in both list views so that Edit and Delete act on the
                    // tree selection.
                    if (lvServers.SelectedItems.Count > 0)
                        lvServers.SelectedItems[0].Selected = false;

                    if (lvServerObjects.SelectedItems.Count > 0)
                        lvServerObjects.SelectedItems[0].Selected = false;
                }

                // The second argument is passed as true when loading the selected server's
                // resources.
                readServerResources(selectedServer, true);
            }
        }

        #endregion

        #region RunReportWizard

        /// <summary>
        ///     Run Report Wizard.
        /// </summary>
        private void RunReportWizard()
        {
            // Builds the path from the base path and replaces backslashes with the platform's
            // directory separator before starting the wizard executable.
            Process.Start((SICore.getBasePath() + @"report wizard\ReportWizard.exe").Replace('\\', Path.DirectorySeparatorChar));
        }

        #endregion

        #region ShowLog

        /// <summary>
        ///     Show Log File.
        /// </summary>
        private void ShowLog()
        {
            // DoEvents lets the wait cursor paint before the database read blocks the UI thread.
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            // The combo box starts at 50 and is replaced by the stored value when one exists.
            tscbLogLines.Text = "50";

            Config cfg = new Config();

            // An empty stored value is set to "50" on the Config instance.
            if (cfg.LogLines == string.Empty)
            {
                cfg.LogLines = "50";
            }
            else
            {
                tscbLogLines.Text = cfg.LogLines;
            }

            try
            {
                string sLogEntry = string.Empty;

                tbLog.Clear();

                // Opens the Jet OLE DB Access file Log.mdb under the local application data db
                // folder as user admin.
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                                            SICore.GetLocalApplicationDataDirectory() + "db\\Log.mdb" +
                                          ";User Id=admin;Password=;";

                using (OleDbConnection sCon = new OleDbConnection(connectionString))
                {
                    OleDbCommand sCom = new OleDbCommand();

                    // Both "ALL" and "ALLE", checked case-insensitively, return every row, newest
                    // first.
                    if (tscbLogLines.Text.ToUpper() == "ALL" || tscbLogLines.Text.ToUpper() == "ALLE")
                        sCom.CommandText = "SELECT CheckTime,Log FROM Log ORDER By CheckTime DESC";
                    else
                    {
                        int logLines;
                        // The row count comes from the stored config value; a value that is not a
                        // number, or is below 1, falls back to 50, so "200" gives SELECT TOP 200.
                        if (!int.TryParse(cfg.LogLines, out logLines) || logLines < 1)
                            logLines = 50;

                        // The number is an int at this point, so only digits reach the SQL text.
                        sCom.CommandText = "SELECT TOP " + logLines.ToString() + " CheckTime,Log FROM Log " +
                                           "ORDER By CheckTime DESC";
                    }

                    sCom.Connection = sCon;

                    sCon.Open();

                    OleDbDataReader sRead = sCom.ExecuteReader();

                    // Each row becomes "timestamp - text" on its own line, in descending time
                    // order.
                    while (sRead.Read())
                    {
                        sLogEntry = sLogEntry + sRead.GetDateTime(0).ToString() + " - " + sRead.GetString(1) + Environment.NewLine;
                    }

                    // The reader is not closed on its own; closing the connection ends the read.
                    sCon.Close();
                }


                // The text box is filled once, after all rows have been read.
                tbLog.Text = sLogEntry;
            }
            catch (Exception err)
            {
                // The cursor is reset inside the catch, and again after it, so it is restored on
                // both paths.
                Cursor = Cursors.Default;
                SICore.WriteDebugLog("ShowLog - ", err);
            }

            Cursor = Cursors.Default;
        }

        #endregion

        #region ShowStatus        

        /// <summary>
        ///     Load Current Status.
        /// </summary>
        private void ShowStatus()
        {
            // Leaves at once unless the status tab is showing, so timer-driven calls do no work
            // for hidden pages.
            if (tabMain.SelectedTab != tabStatus)
                return;

            // Updates are batched until EndUpdate so the list redraws once.
            lvStatus.BeginUpdate();

            // Every call after the first re-reads the server list, and that also refreshes the
            // data used by other views.
            if(FirstGServerUpdate == false)
                ReadServersGlobal();

            FirstGServerUpdate = false;


            // The list is rebuilt from scratch each time, so any selection in it is lost.
            lvStatus.Items.Clear();
            
            // Adds one row per resource of each server, not one per server.
            for (int i = 0; i < GServers.ServerList.Count; i++)
            {
                Server server = (Server) GServers.ServerList[i];

                for (int o = 0; o < server.Resources.Count; o++)
                {
                    Resource resource = (Resource) server.Resources[o];
                    ListViewItem lvItemMaster = new ListViewItem();
                    
                    // The columns are type, host with optional description, resource description,
                    // interval, alert count and status.
                    lvItemMaster.Text = GetRessourceTypeString(resource);
                    lvItemMaster.Tag = resource.Id.ToString();

                    if (server.Description.Trim() == string.Empty)
                    {
                        lvItemMaster.SubItems.Add(server.Host);
                    }
                    else
                    {
                        lvItemMaster.SubItems.Add(server.Host + " (" + server.Description + ")");
                    }

                    lvItemMaster.SubItems.Add(resource.Description);

                    // Only the hours unit gets the Hours label; every other unit is labelled as
                    // minutes.
                    if (resource.IntervalUnit == Resource.IntervalType.itHours)
                        lvItemMaster.SubItems.Add(resource.Interval.ToString() + " " + m_ResourceManager.GetString("Hours"));
                    else
                        lvItemMaster.SubItems.Add(resource.Interval.ToString() + " " + m_ResourceManager.GetString("Minutes"));

                    lvItemMaster.SubItems.Add(resource.TotalAlerts.ToString());
                    // The server Id is stored on the host column subitem, and the resource Id on
                    // the item Tag.
                    lvItemMaster.SubItems[1].Tag = server.Id.ToString();

                    ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem(lvItemMaster,
                                                                                            resource.Status);

                    // Must be false, otherwise the status subitem colours below would be ignored
                    // and the item style used.
                    lvItemMaster.UseItemStyleForSubItems = false;

                    // "OK" shows green, the localized maintenance text shows orange, and any other
                    // status shows red.
                    if (resource.Status == "OK")
                    {
                        subItem.ForeColor = Color.Green;
                    }
                    else if (resource.Status == m_ResourceManager.GetString("Maintenance"))
                    {
                        subItem.ForeColor = Color.Orange;
                    }
                    else
                    {
                        subItem.ForeColor = Color.Red;
                    }

                    // A deactivated resource or server overrides the status text and colours,
                    // whatever the status was.
                    if (resource.Deactivated || server.Deactivated)
                    {
                        subItem.BackColor = Color.Orange;
                        subItem.Text = m_ResourceManager.GetString("Deactivated");
                        subItem.ForeColor = Color.Black;
                    }



                    // The status subitem is added last so that it is the sixth column.
                    lvItemMaster.SubItems.Add(subItem);

                    lvStatus.Items.Add(lvItemMaster);
                }
            }

            lvStatus.EndUpdate();            
        }

        #endregion

        #region ShowUsers

        /// <summary>
        ///     List of users for alert mail.
        /// </summary>
        private void ShowUsers()
        {
            // Users are re-read from configuration on every call, and the item Tag holds the user
            // Id.
            lvUsers.Items.Clear();

            CfgUsersGroups cfg = new CfgUsersGroups();
            // Each call reads the user configuration again, so the list reflects edits saved by
            // the user dialog.
            cfg.Read();

            for (int i = 0; i < cfg.UserList.Count; i++)
            {
                CfgUser user = new CfgUser();
                ListViewItem item = new ListViewItem();
                user = (CfgUser) cfg.UserList[i];
                item.Tag = user.Id;

                item.Text = user.Name;
                item.SubItems.Add(user.Description);
                lvUsers.Items.Add(item);
            }
        }

        #endregion

        #region ShowServers

        /// <summary>
        ///     List of monitored servers.
        /// </summary>
        private void ShowServers()
        {
            // The list is rebuilt from GServers, and the Tag holds the server Id in the type
            // Server uses.
            lvServers.Items.Clear();

            for (int i = 0; i < GServers.ServerList.Count; i++)
            {
                Server server = (Server) GServers.ServerList[i];
                ListViewItem item = new ListViewItem();
                item.Text = server.Host;
                item.SubItems.Add(server.Description);
                item.Tag = server.Id;
                item.ImageIndex = 21;

                // Deactivated servers get an orange row, the same marker used in the tree and
                // status views.
                if (server.Deactivated)
                {
                    item.BackColor = Color.Orange;
                }

                lvServers.Items.Add(item);
            }
        }

        #endregion

        #region frmMain_Resize

        /// <summary>
        ///     Resize forms.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            // Keeps the split container within the form, using the same margins as in the Load
            // handler.
            splitContainer.Width = this.Width - 8;
            splitContainer.Height = this.Height - 98;
        }

        #endregion

        #region menu - quit

        /// <summary>
        ///     Label Exit Click.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            // Application.Exit closes every open form of the application, not just this one.
            Application.Exit();
        }

        /// <summary>
        ///     Quit.
        /// </summary>
        private void beendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exits through the same call as the exit label.
            Application.Exit();
        }

        #endregion

        #region Recipients & Groups handling

        #region Recipients handling

        /// <summary>
        ///     Add User.
        /// </summary>

        private void tsmiAddUser_Click(object sender, EventArgs e)
        {
            // Delegates to AddUser so that the menu item and the toolbar can share one path.
            AddUser();
        }

        /// <summary>
        /// The user list is reloaded after the modal dialog closes, whatever result it returned.
        /// </summary>
        private void AddUser()
        {
            frmUser frm = new frmUser();
            frm.IsEdit = false;
            frm.ShowDialog();
            ShowUsers();
        }

        #endregion

        #region Group handling

        /// <summary>
        ///     Add Group.
        /// </summary>
        private void tsmiAddGroup_Click(object sender, EventArgs e)
        {
            AddGroup();
        }

        /// <summary>
        /// The group list is refreshed after the modal dialog closes, whatever result it returned.
        /// </summary>
        private void AddGroup()
        {
            frmGroup frm = new frmGroup();
            frm.IsEdit = false;
            frm.ShowDialog();
            ShowGroups();
        }

        /// <summary>
        /// Groups are re-read from configuration on every call, and the item Tag holds the group
        /// Id.
        /// </summary>
        private void ShowGroups()
        {
            lvGroups.Items.Clear();

            CfgGroups cfg = new CfgGroups();
            cfg.Read();

            for (int i = 0; i < cfg.GroupList.Count; i++)
            {
                CfgGroup group = new CfgGroup();
                ListViewItem item = new ListViewItem();
                group = (CfgGroup) cfg.GroupList[i];
                item.Tag = group.Id;

                item.Text = group.Name;
                item.SubItems.Add(group.Description);
                lvGroups.Items.Add(item);
            }
        }

        #endregion

        /// <summary>
        ///     List of Users.
        /// </summary>
        private void lvUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     Doubleclick edit user
        /// </summary>
        private void lvUsers_DoubleClick(object sender, EventArgs e)
        {
            // Only the first selected user is opened for editing.
            if (lvUsers.SelectedItems != null && lvUsers.SelectedItems.Count > 0)
            {
                frmUser frm = new frmUser();
                // The Tag is cast back to Guid, matching the user Id that ShowUsers stores in each
                // item.
                frm.UserId = (Guid) lvUsers.SelectedItems[0].Tag;
                frm.UsrName = lvUsers.SelectedItems[0].Text;
                frm.IsEdit = true;
                frm.ShowDialog();
                // The list is reloaded after the dialog closes so that any changed name or
                // description appears.
                ShowUsers();
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
