/*
 * Declares the fields of the application's main window, which is a partial Form class, and
 * disposes of it. The fields hold the designer-built controls: a menu bar, toolbars, a status
 * strip, a split container holding a tree view and a tabbed area, list views with context menus,
 * timers, and file and folder dialogs. Alongside them are three list-view sorters and a few public
 * state values such as the selected server and selected object, license and delete-button flags,
 * and a static thread-start delegate. The Dispose override releases the component container before
 * the base Form releases its own resources.
 */
using System.ComponentModel;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Xml.Serialization;
using System.Management;

using Crownwood.Magic.Controls;

using Microsoft.Win32;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace ServerInspector
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for non-control components such as timers and image lists. Dispose empties it
		/// only on an explicit dispose, so anything registered here is released together with the
		/// form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bearbeitenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Divides the window into two panes, with the tree view on one side and the tabbed content
		/// area on the other.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.ImageList imglTree;
		private System.Windows.Forms.TreeView tvMain;
		/// <summary>
		/// Third-party tab control, not the System.Windows.Forms one. The tab pages below are
		/// Crownwood TabPage instances and must stay that type to be hosted here.
		/// </summary>
		private Crownwood.Magic.Controls.TabControl tabMain;
		private Crownwood.Magic.Controls.TabPage tabOverview;
		private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.PictureBox pictureBox10;
		private System.Windows.Forms.PictureBox pictureBox11;
		private System.Windows.Forms.PictureBox pictureBox13;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.PictureBox pictureBox12;
		private System.Windows.Forms.PictureBox pictureBox14;
		private Crownwood.Magic.Controls.TabPage tabVersion;
		private Crownwood.Magic.Controls.TabPage tabUsers;
		/// <summary>
		/// User list with two columns, name and description. Its right-click menu, cmUsers, offers
		/// add and delete.
		/// </summary>
		private System.Windows.Forms.ListView lvUsers;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ContextMenuStrip cmUsers;
		private System.Windows.Forms.ToolStripMenuItem tsmiAddUser;
		private System.Windows.Forms.ToolStripMenuItem tsmiDeleteUser;
		private Crownwood.Magic.Controls.TabPage tabGroups;
		/// <summary>
		/// Group list. It has its own column header fields, chNam and chDesc, because a
		/// ColumnHeader instance can belong to only one ListView at a time.
		/// </summary>
		private System.Windows.Forms.ListView lvGroups;
		private System.Windows.Forms.ColumnHeader chNam;
		private System.Windows.Forms.ColumnHeader chDesc;
		private System.Windows.Forms.ContextMenuStrip cmGroups;
		private System.Windows.Forms.ToolStripMenuItem tsmiAddGroup;
		private System.Windows.Forms.ToolStripMenuItem tsmiDeleteGroup;
		private System.Windows.Forms.LinkLabel lbCheckForNewVersion;
		private System.Windows.Forms.LinkLabel lbVisitWebsite;
		private System.Windows.Forms.Label lblCopyright;
		private Crownwood.Magic.Controls.TabPage tabLog;
		private System.Windows.Forms.TextBox tbLog;
		private Crownwood.Magic.Controls.TabPage tabLicense;
		private System.Windows.Forms.Label lblKeyDescription;
		private System.Windows.Forms.Button btnAddLicense;
		private System.Windows.Forms.Label lblLicenseKeyInfo;
		private System.Windows.Forms.Label lblKey;
		private System.Windows.Forms.Label lblLicenseKey;
		private Crownwood.Magic.Controls.TabPage tabServers;
		private Crownwood.Magic.Controls.TabPage tabServerObjects;
		private System.Windows.Forms.ImageList imglMisc;
		private System.Windows.Forms.ContextMenuStrip cmServers;
		private System.Windows.Forms.ToolStripMenuItem tsmiAddServer;
		/// <summary>
		/// Server list with name and description columns. Two context menus, cmServers and
		/// cmServerList, are declared for server actions.
		/// </summary>
		private System.Windows.Forms.ListView lvServers;
		private System.Windows.Forms.ColumnHeader chServerName;
		private System.Windows.Forms.ColumnHeader chServerDescription;
		private System.Windows.Forms.ContextMenuStrip cmServerList;
		private System.Windows.Forms.ToolStripMenuItem tsmiAddServerToList;
		private System.Windows.Forms.ToolStripMenuItem tsmiDeleteServer;
		/// <summary>
		/// Lists the monitored objects of a server in five columns: name, interval, description,
		/// status and alerts.
		/// </summary>
		private System.Windows.Forms.ListView lvServerObjects;
		private System.Windows.Forms.ColumnHeader chObjectName;
		private System.Windows.Forms.ColumnHeader chObjectInterval;
		private System.Windows.Forms.ColumnHeader chObjectDescription;
		private System.Windows.Forms.ColumnHeader chObjectStatus;
		private System.Windows.Forms.ColumnHeader chObjectAlerts;
		private System.Windows.Forms.ContextMenuStrip cmResources;
		private System.Windows.Forms.ToolStripMenuItem tsmiResourceAdd;
		private System.Windows.Forms.ToolStripMenuItem tsmiResourceDelete;
		private System.Windows.Forms.ContextMenuStrip cmAddResource;
		private System.Windows.Forms.ToolStripMenuItem tsmniAddRes;
		private System.Windows.Forms.ToolStripMenuItem deleteServerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editServerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editServerToolStripMenuItem1;
		private Crownwood.Magic.Controls.TabPage tabStatus;
		private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem germanToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem brivoRioHomepageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripButton tsbControlEngine;
		private System.Windows.Forms.ToolStripButton tsbOpen;
		private System.Windows.Forms.ToolStripButton tsbSave;
		private System.Windows.Forms.ToolStripButton tsbHelp;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem openConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tspLogSave;
		private System.Windows.Forms.ToolStripButton tsbClearLog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton tsbPrint;
		private System.Windows.Forms.Label lblLicenseUsername;
		private System.Windows.Forms.Label lblLicenseusr;
		private System.Windows.Forms.PictureBox pbHome;
		private System.Windows.Forms.ImageList imglBgrs;
		private System.Windows.Forms.PictureBox pbLicense;
		private System.Windows.Forms.PictureBox pbVersion;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		/// <summary>
		/// A Windows Forms Timer raises Tick on the UI thread, so a handler can touch the controls
		/// directly, but a slow handler will freeze the window while it runs.
		/// </summary>
		private System.Windows.Forms.Timer timerUpdateRessources;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem visitDefSuncomToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator ggToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tsbControl;
		private System.Windows.Forms.ImageList imglToolBar;
		private System.Windows.Forms.ToolStripButton tsbReportWizard;
		/// <summary>
		/// Second UI-thread timer. Its interval and enabled state are independent of
		/// timerUpdateRessources.
		/// </summary>
		private System.Windows.Forms.Timer timerEngineStatus;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbLogRefresh;
		private System.Windows.Forms.ToolStripButton tsbLogExportText;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton tsbLogExportPDF;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripLabel tslLogLabel;
		/// <summary>
		/// Combo box hosted in the log toolbar, placed next to the tslLogLabel label.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox tscbLogLines;
		private System.Windows.Forms.ToolStripButton tsbLogClear;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		/// <summary>
		/// There are two separate save dialogs, one for PDF output and one for plain-text log
		/// output, so each keeps its own filter and last-used folder.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog savePDFDlg;
		private System.Windows.Forms.SaveFileDialog saveTXTLog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripSeparator Separator;
		private System.Windows.Forms.ToolStripButton tsbEdit;
		private System.Windows.Forms.ToolStripButton tsbDelete;
		private System.Windows.Forms.ToolStripButton tsbShowMainHelp;
		private System.Windows.Forms.ToolStripSeparator Separator9;
		private System.Windows.Forms.ToolStripMenuItem editMonitoringCheckToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tsbAddServer;
		private System.Windows.Forms.ToolStripSeparator Separator10;
		private System.Windows.Forms.ToolStripButton tsbAddCheck;
		private System.Windows.Forms.ToolStripMenuItem ToolstoolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem reportWizardToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton tsbShowLog;
		private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveConfigurationToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.Label lblHome_Headline;
		private System.Windows.Forms.Label lblHome_License;
		private System.Windows.Forms.Label lblHome_Version;
		private System.Windows.Forms.Label lblHome_Title;
		private System.Windows.Forms.Label lblHome_ConfigureEnngine;
		private System.Windows.Forms.Label lblHome_ConfigureDatabase;
		private System.Windows.Forms.Label lblHome_ReportWizard;
		private System.Windows.Forms.Label lblHome_ShowLog;
		private System.Windows.Forms.Label lblHome_ConfigureSMS;
		private System.Windows.Forms.Label lblHome_ConfigureEMail;
		private System.Windows.Forms.Label lblHome_DocumentationOverview;
		private System.Windows.Forms.Label lblHome_ContactUs;
		private System.Windows.Forms.Label lblHome_GettingStarted;
		private System.Windows.Forms.Label lblVersion_Headline;
		private System.Windows.Forms.Label lblVersion_TopHeadline;
		private System.Windows.Forms.Label lblLicenseHeadline;
		private System.Windows.Forms.Label lblLicense_Headline;
		private System.Windows.Forms.ToolStripMenuItem addANewServerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addAMonitoringCheckToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripLabel toolStripLabelrefresh;
		/// <summary>
		/// Toolbar combo box placed between the labels toolStripLabelrefresh and
		/// toolStripLabelSeconds. Any text it holds must be parsed before it can be used as a
		/// number.
		/// </summary>
		private System.Windows.Forms.ToolStripComboBox cbRefreshInerval;
		private System.Windows.Forms.ToolStripLabel toolStripLabelSeconds;
		private System.Windows.Forms.Label lblVersionInformation;
		private System.Windows.Forms.Label lblTools;
		private System.Windows.Forms.Label lblConfiguration;
		private System.Windows.Forms.PictureBox ixiOverlay;
		private System.Windows.Forms.Label lblHome_Resources;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.ToolStripMenuItem tsiOpen;
		private System.Windows.Forms.ToolStripMenuItem tsiSave;
		/// <summary>
		/// Folder browsers return a directory path, not a file name. Code using fdConfig or
		/// fdExport has to build any file names inside the chosen folder itself.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog fdConfig;
		private System.Windows.Forms.ToolStripMenuItem editUserToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editGroupToolStripMenuItem;
		private System.Windows.Forms.FolderBrowserDialog fdExport;
		private System.Windows.Forms.ToolStripMenuItem importConfigurationToolStripMenuItem;
		/// <summary>
		/// Status list with six column headers. It has a context menu, cmStatus, and a
		/// reset-monitoring-status menu item.
		/// </summary>
		private System.Windows.Forms.ListView lvStatus;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader chStatusDescription;
		private System.Windows.Forms.ColumnHeader chStatusInterval;
		private System.Windows.Forms.ColumnHeader chStatusAlerts;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ContextMenuStrip cmStatus;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripButton tsbAddUser;
		private System.Windows.Forms.ToolStripButton tsbAddGroup;
		private System.Windows.Forms.ToolStripSeparator Separator2;
		private System.Windows.Forms.ToolStripMenuItem tsmiResetMonitoringStatus;
		private System.Windows.Forms.ToolStripMenuItem resetMonitoringStatusToolStripMenuItem;

		/// <summary>
		/// The three sorter objects are fields, so each one's state lasts for the form's lifetime
		/// instead of being rebuilt on every column click.
		/// </summary>
		private ListViewColumnSorter lvwColumnSorter;
		private ListViewColumnSorter lvwColumnSorterServers;
		private ListViewColumnSorter lvwColumnSorter2;

		/// <summary>
		/// Public and mutable, so any holder of the form can read or change it. Null until first
		/// assigned.
		/// </summary>
		public string selectedServer;
		/// <summary>
		/// As an int field this defaults to 0, so a reader cannot tell an unset value from an
		/// assigned 0.
		/// </summary>
		public int selectedObject ;
		
		/// <summary>
		/// Defaults to false until something sets it, so a check made before that point sees the
		/// license as not accepted.
		/// </summary>
		public bool LicenseKeyOK;
		/// <summary>
		/// Public flag, false by default.
		/// </summary>
		public bool EnableDeleteButton;
		
		/// <summary>
		/// Public flag, false by default.
		/// </summary>
		public bool FirstGServerUpdate;
		/// <summary>
		/// Static, so one delegate is shared by every frmMain instance rather than held per window.
		/// It is null until assigned, and ThreadStart takes no arguments and returns nothing.
		/// </summary>
		private static ThreadStart g;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True only when Dispose() is called explicitly. On the finalizer path it is false,
			// and managed objects must not be touched there because they may already be finalized.
			if( disposing )
			{
				// The container may never have been created, and calling Dispose on a null
				// reference would throw a NullReferenceException.
				if(components != null)
				{
					// Releases every component added to the container, for example timers, so
					// their events stop after the form closes.
					components.Dispose();
				}
			}
			// Runs on both paths, explicit dispose and finalizer, so the base Form still releases
			// its window handle and child controls. Skipping it would leak those resources.
			base.Dispose( disposing );
		}
	}
}
