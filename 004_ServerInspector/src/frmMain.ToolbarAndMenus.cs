/*
 * Handles the main window's toolbar buttons, menu items, home-page links and list events. It
 * exports the check log from the local Access database to a text file, edits and deletes servers
 * and checks, saves and restores the tree's expansion state in an INI file, and backs up or
 * restores the configuration INI files. Most handlers that change data load the server
 * configuration with Servers.Read, modify it, and write it back. They then refresh the views by
 * calling ReadServersGlobal, FillTreeNodeWithServers and ShowServers in that order. The
 * selectedServer field, set elsewhere, holds the id of the server that edit, delete, sort and
 * reset act on.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using ServerInspector;
using Crownwood.Magic.Controls;
using Org.Mentalis.Files;

namespace ServerInspector {
	public partial class frmMain : System.Windows.Forms.Form {

		/// <summary>
		/// Static, so one value is shared by every frmMain instance; it starts as an empty string.
		/// </summary>
		private static string	LocalDomainName	= string.Empty;

#region Events
		/// <summary>
		/// Reads every log row, newest first, into memory and closes the database. Only then does
		/// it write the rows to the file the user picked, so the database is not held open during
		/// file output. Cancelling the dialog does nothing.
		/// </summary>
		private void tsbLogExportText_Click(object sender, System.EventArgs e) {
			// Exportiere Log in eine TXT Datei
			if( this.saveTXTLog.ShowDialog() == DialogResult.OK) {
				this.Cursor	=	Cursors.WaitCursor;
				// Lets the wait cursor paint before the blocking database read begins.
				Application.DoEvents();
				Config				oConfig		=	new Config();
				ArrayList			oArrayList	=	new ArrayList();
				// Uses the Jet 4.0 OLE DB provider on db\Log.mdb under the local application data
				// directory; the directory path must end with a separator because the file name is
				// appended directly.
				string	Connect	=	"Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Log.mdb;" + "User Id=admin;Password=;";
				using( System.Data.OleDb.OleDbConnection OleConn	=	 new System.Data.OleDb.OleDbConnection( Connect )) {
					System.Data.OleDb.OleDbCommand OleCommand	=	new System.Data.OleDb.OleDbCommand();
					OleCommand.CommandText	=	"SELECT CheckTime,Log FROM Log ORDER By CheckTime DESC";
					OleCommand.Connection	=	OleConn;
					OleConn.Open();
					string	Zeile	=	string.Empty;
					System.Data.OleDb.OleDbDataReader oReader	=	OleCommand.ExecuteReader();
					while( oReader.Read()) {
						// Each row becomes one line, for example a CheckTime value followed by " -
						// Disk low" and a newline. GetDateTime and GetString throw if the column
						// holds DBNull.
						Zeile	=	oReader.GetDateTime(0).ToString() + " - " + oReader.GetString(1) + System.Environment.NewLine;
						oArrayList.Add( Zeile );
					}
					OleConn.Close();			
				}
				// FileMode.Create replaces any existing file at that path, and FileShare.ReadWrite
				// lets other processes open it while it is written.
				using( System.IO.FileStream fs = new System.IO.FileStream( this.saveTXTLog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite)) {
					using( System.IO.StreamWriter oStream = new System.IO.StreamWriter(fs) ) {
						for (int i=0;i<oArrayList.Count;i++) {
							// Each entry already ends with Environment.NewLine, so Write is used
							// instead of WriteLine.
							oStream.Write( oArrayList[i].ToString() );
						}
						oStream.Close();
						fs.Close();
						this.Cursor	=	Cursors.Default;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// When a check is selected, the form switches to single-check mode (selectedObject = 3)
		/// and enables edit and delete. It also clears the server list selection so that
		/// tsbEdit_Click does not also open the server dialog. If the selection becomes empty,
		/// nothing is changed or disabled here.
		/// </summary>
		private void lvServerObjects_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lvServerObjects.SelectedItems.Count > 0) {
				selectedObject = 3;	// Es wird ein Einzelner Check mit einem einzelnen Server verbunden
				
				// Buttons enablen und disabeln
				tsbEdit.Enabled = true;
                EnableDeleteButton = true;

                tsbDelete.Enabled = true;
				
				// Menüeinträge enablen und disabeln
                propertiesToolStripMenuItem.Enabled = true;
				deleteToolStripMenuItem.Enabled = true;

                //ListView und Tag vom Objekt überprüfen ob es gewolt ist das 2 elemente selected sind
				if (lvServers.SelectedItems.Count > 0)	{
					lvServers.SelectedItems[0].Selected = false;
				}
			}
		}

		/// <summary>
		/// Tests the tree, the server list and the check list as three separate if blocks rather
		/// than an else-if chain, so one click can run more than one branch. Both server branches
		/// edit the server whose id is in selectedServer, and they refresh only when the dialog
		/// returns OK.
		/// </summary>
		private void tsbEdit_Click(object sender, System.EventArgs e) {
			if(tvMain.SelectedNode != null && tvMain.SelectedNode.Name.StartsWith("server_")) {
                frmServer editServer = new frmServer();
                editServer.IsEdit = true;
                editServer.ServerId = selectedServer;
                if (editServer.ShowDialog() == DialogResult.OK) {
                    // Waits one second before re-reading the configuration. After that, the tree
                    // branch also reloads the selected server's checks with readServerResources.
                    Thread.Sleep(new TimeSpan(0, 0, 1));
					// Server-Liste einlesen
					ReadServersGlobal();
					FillTreeNodeWithServers();
					ShowServers();
					readServerResources(selectedServer,true);
				}
			}
			if (lvServers.SelectedItems.Count != 0)	{
				//Bearbeiten des Servers
                frmServer editServer = new frmServer();
                editServer.IsEdit = true;
                editServer.ServerId = selectedServer;
                if (editServer.ShowDialog() == DialogResult.OK) {
					//Update des here zutreffende Servers
					ReadServersGlobal();
					FillTreeNodeWithServers();
					ShowServers();
				}
			}
			// Check editing reuses the double-click handler, which is called with null event args.
			if (lvServerObjects.SelectedItems.Count != 0)	{
				//An dieser Stelle wird der einzelne selektierte Type "Resource" Bearbeitet
				this.lvServerObjects_DoubleClick( this, null );
			}
		}

		/// <summary>
		/// A selected check takes priority: it is deleted through tsmiResourceDelete_Click and the
		/// method returns. Otherwise, a confirmed server delete stops the monitoring service
		/// through frmRestartService and removes the server's checks and then the server. The views
		/// are refreshed, and the service is started again only if it was running before. The edit
		/// and delete buttons are disabled whether or not the user confirms.
		/// </summary>
		private void tsbDelete_Click(object sender, System.EventArgs e) {
			if(lvServerObjects.SelectedItems.Count != 0) {
				this.tsmiResourceDelete_Click( this, null );
				return;
			}
			
			if (selectedServer != string.Empty) {
                if (MessageBox.Show(m_ResourceManager.GetString("ReallyDeleteServer"), "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					//Überprüfen ob Monitorodinservice läuft
					bool	bServiceRunning	=	false;
					// ServiceController.Status throws InvalidOperationException if no service with
					// this name is installed.
					ServiceController svcController	=	new ServiceController( "Server Inspector Monitoring Engine" );
					if( svcController.Status == System.ServiceProcess.ServiceControllerStatus.Running ) {
						bServiceRunning	=	true;
					}
					// ServiceStart = false makes the dialog stop the service. The same dialog
					// instance is reused below with true to start it again.
					frmRestartService oService	=	new frmRestartService();
					oService.ServiceStart	=	false;
					oService.ShowDialog();
					
					// Server und Resourcen löschen
					Server		oServer			=	new Server();
					Servers		oServers		=	new Servers();
					oServers.Read();
					
					// Server suchen
					for (int i=0;i<oServers.ServerList.Count;i++) {
						oServer	=	(Server) oServers.ServerList[i];
						if (oServer.Id.ToString()	==	selectedServer) {
							break;
						}
					}
					
					// Ressourcen löschen die zum Server gehören laut Server::Ressource
					for (int y=0;y<oServer.Resources.Count;y++) {
						Resource	oResource	=	new Resource();
						oResource	=	(Resource) oServer.Resources[y];
						oServers.RemoveResource( oResource.Id.ToString() );
					}
					
					// Server direct aus der Liste löschen
					for (int y=0;y<oServers.ServerList.Count;y++) {
						oServer	=	(Server) oServers.ServerList[y];
						if (oServer.Id.ToString()	==	selectedServer) {
							oServers.RemoveServer( selectedServer );
						}
					}
					// The check list is emptied because it showed checks of the server just
					// removed.
					lvServerObjects.Items.Clear();
					//Aktualisierung der Liste
					ReadServersGlobal();
					FillTreeNodeWithServers();
					ShowServers();
					// Clearing the id makes a further delete click a no-op until a server is
					// selected again.
					this.selectedServer	=	string.Empty;
					if( bServiceRunning == true ) {
						oService.ServiceStart	=	true;
						oService.ShowDialog();
					}
				}
				tsbDelete.Enabled = false;
				tsbEdit.Enabled = false;
			}
		}

		/// <summary>
		/// Editing a check from the context menu shares its logic with double-clicking the check.
		/// </summary>
		private void editMonitoringCheckToolStripMenuItem_Click(object sender, System.EventArgs e) {
            //An dieser Stelle wird der einzelne selektierte Type "Resource" Bearbeitet
			lvServerObjects_DoubleClick( this, null );
		}
		private void tsbAddServer_Click(object sender, System.EventArgs e) {
			this.AddServer();
		}

		private void tsbAddCheck_Click(object sender, System.EventArgs e) {
			this.AddCheck();
		}
		
		/// <summary>
		/// The delete menu item and the toolbar button share one code path.
		/// </summary>
		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e) {
			tsbDelete_Click( this, null );
		}

		/// <summary>
		/// The properties menu item and the toolbar edit button share one code path.
		/// </summary>
		private void propertiesToolStripMenuItem_Click(object sender, System.EventArgs e) {
			tsbEdit_Click( this, null );
		}

		private void lvServerObjects_MouseLeave(object sender, System.EventArgs e) {
			int a = lvServerObjects.SelectedItems.Count;
		}

		private void lvServers_MouseLeave(object sender, System.EventArgs e) {
			int a = lvServers.SelectedItems.Count;
		}

		/// <summary>
		/// Switches to the log tab before ShowLog loads its content.
		/// </summary>
		private void tsbShowLog_Click(object sender, System.EventArgs e) {
			tabMain.SelectedTab = tabLog;
			ShowLog();
		}
		
		private void logToolStripMenuItem_Click(object sender, System.EventArgs e) {
			tabMain.SelectedTab = tabLog;
			ShowLog();
		}

		private void reportWizardToolStripMenuItem_Click(object sender, System.EventArgs e) {
			RunReportWizard();
		}

		private void tsbReportWizard_Click(object sender, System.EventArgs e) {
			RunReportWizard();
		}
		
		/// <summary>
		/// Opens the Windows Services console by passing services.msc to the shell.
		/// </summary>
		private void ConfigureService() {
			string	szService	=	string.Empty;
			szService	=	m_ResourceManager.GetString("Note") + ":" + System.Environment.NewLine + m_ResourceManager.GetString("ServiceHint1") + System.Environment.NewLine + System.Environment.NewLine + m_ResourceManager.GetString("ServiceHint2");
			Process.Start( "services.msc");	
		}

		private void lblHome_ConfigureEnngine_Click(object sender, System.EventArgs e) {
			this.ConfigureService();
		}

		/// <summary>
		/// Opens the database settings dialog modally; nothing is refreshed afterwards.
		/// </summary>
		private void lblHome_ConfigureDatabase_Click(object sender, System.EventArgs e) {
			frmConfigureDatabase frmConfigureDatabase = new frmConfigureDatabase();
			frmConfigureDatabase.ShowDialog();
		}

		private void lblHome_ConfigureEMail_Click(object sender, System.EventArgs e) {
			frmConfigureEMail frmConfigureEMail = new frmConfigureEMail();
			frmConfigureEMail.ShowDialog();
		}

		private void lblHome_ConfigureSMS_Click(object sender, System.EventArgs e) {
			frmConfigureSMS frmConfigureSMS = new frmConfigureSMS();
			frmConfigureSMS.ShowDialog();
		}		

		private void lblHome_ReportWizard_Click(object sender, System.EventArgs e) {
			RunReportWizard();
		}

		private void lblHome_ShowLog_Click(object sender, System.EventArgs e) {
			tabMain.SelectedTab = tabLog;
			ShowLog();
		}

		/// <summary>
		/// This link opens frmConfigureICQ modally.
		/// </summary>
		private void lblHome_ConfigureNetSend_Click(object sender, System.EventArgs e) {
			frmConfigureICQ frmConfigureICQ = new frmConfigureICQ();
			frmConfigureICQ.ShowDialog();
		}

        private void tsbShowMainHelp_Click(object sender, EventArgs e) {
			this.ShowHelp();
        }

		/// <summary>
		/// Opens a web page in the default browser; the address is chosen by the application
		/// language that Config reports.
		/// </summary>
		private void label4_Click(object sender, System.EventArgs e) {
			Config	oConfig		=	new Config();
			string	szTitle		=	string.Empty;
			string	szContent	=	string.Empty;

			if( oConfig.GetAppLanguage() == ApplicationLanguage.AlGerman ) {
				Process.Start("http://www.syvivik.example");
			} else {
				Process.Start("http://www.syvivik.example");
			}

		}

		/// <summary>
		/// Like label4_Click, this picks the web page by application language; the non-German
		/// branch opens a different page.
		/// </summary>
		private void label9_Click(object sender, System.EventArgs e) {
			Config	oConfig		=	new Config();
			string	szTitle		=	string.Empty;
			string	szContent	=	string.Empty;

			if( oConfig.GetAppLanguage() == ApplicationLanguage.AlGerman ) {
				Process.Start("http://www.syvivik.example");
			} else {
				Process.Start("http://www.syvivik.example/support");
			}
		}

		/// <summary>
		/// Opens help.chm from the base path through the shell, so the file's associated viewer
		/// shows it. getBasePath must return a path ending in a separator. Several home-page labels
		/// and the toolbar help button call this method.
		/// </summary>
		private void ShowHelp()
		{
			string	szHelpFile		=	string.Empty;
			Config	oConfig			=	new Config();
			szHelpFile	=	SICore.getBasePath() + "help.chm";
			Process.Start(szHelpFile);
		}

		private void label5_Click(object sender, System.EventArgs e) {
			this.ShowHelp();
		}

		private void label3_Click(object sender, System.EventArgs e) {
			this.ShowHelp();
		}

		private void label8_Click(object sender, System.EventArgs e) {
			this.ShowHelp();
		}

		private void label10_Click(object sender, System.EventArgs e) {
			this.ShowHelp();
		}

		/// <summary>
		/// Starts bin\Svc_Cred.exe from the application base path as a separate process.
		/// </summary>
		private void label13_Click(object sender, System.EventArgs e) {
			Process.Start( SICore.getBasePath() + @"bin\Svc_Cred.exe");
		}

		private void infoToolStripMenuItem_Click(object sender, System.EventArgs e) {
		}

		private void label12_Click(object sender, System.EventArgs e) {
			frmConfigureDatabase frmConfigureDatabase = new frmConfigureDatabase();
			frmConfigureDatabase.ShowDialog();			
		}

		private void label7_Click(object sender, System.EventArgs e) {
			frmConfigureEMail frmConfigureEMail = new frmConfigureEMail();
			frmConfigureEMail.ShowDialog();			
		}

		private void label17_Click(object sender, System.EventArgs e) {
			frmConfigureSMS frmConfigureSMS = new frmConfigureSMS();
			frmConfigureSMS.ShowDialog();			
		}

		private void label6_Click(object sender, System.EventArgs e) {
			frmConfigureICQ frmConfigureICQ = new frmConfigureICQ();
			frmConfigureICQ.ShowDialog();			
		}

		/// <summary>
		/// Switches to the groups tab and reloads the group list.
		/// </summary>
		private void label14_Click(object sender, System.EventArgs e) {
			tabMain.SelectedTab	=	this.tabGroups;
			ShowGroups();
		}

		/// <summary>
		/// Switches to the users tab and reloads the user list.
		/// </summary>
		private void label16_Click(object sender, System.EventArgs e) {
			tabMain.SelectedTab	=	this.tabUsers;
			ShowUsers();			
		}

		/// <summary>
		/// Each section name in treeview.ini is a node Name, and Find searches the whole tree for
		/// it, using only the first match. Toggle flips the node's state, so a saved "True" expands
		/// the node only if it is collapsed at this point. Names that match no node are ignored.
		/// </summary>
		private void LoadTreeView() {
			IniReader	oIniReader				=	new IniReader( SICore.GetLocalApplicationDataDirectory() + "misc\\treeview.ini");
            ArrayList	alSections				=	new ArrayList();
			alSections							=	oIniReader.GetSectionNames();
			if(alSections != null) {
                foreach(string step in alSections) {
                    TreeNode[] Knoten = tvMain.Nodes.Find(step, true);
                    TreeNode treeNode = null;
                    foreach(TreeNode node in Knoten) {
                        treeNode = node;
                        break;
                    }
                    if(treeNode != null)
						if( oIniReader.ReadString( step, "Expanded" ).ToUpper() == "TRUE" ) {
							treeNode.Toggle();
						}
				}
			}
		}
		
		/// <summary>
		/// Walks the tree depth first and writes one section per node, keyed by node Name, with an
		/// Expanded value of "True" or "False". Nodes that share a Name write to the same section,
		/// so the last one visited wins.
		/// </summary>
		private void SaveTreeState( TreeNodeCollection nodes ) {
            IniReader iniReader = new IniReader(SICore.GetLocalApplicationDataDirectory() + "misc\\treeview.ini");
            foreach (TreeNode oNode in nodes) {
                iniReader.Write(oNode.Name, "Expanded", oNode.IsExpanded.ToString());
                // GetNodeCount(true) is above zero exactly when the node has children, so the
                // recursion stops at leaves.
                if (oNode.GetNodeCount(true) > 0) {
					SaveTreeState( oNode.Nodes );
				}
			}
		}

		/// <summary>
		/// The file is cleared first so that sections for nodes no longer in the tree do not
		/// survive; the current state is then written.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
			SICore.ClearFile( SICore.GetLocalApplicationDataDirectory() + "misc\\treeview.ini" );
			SaveTreeState( tvMain.Nodes );
		}

        /// <summary>
        /// Copies the server and check INI files into the chosen folder, overwriting existing
        /// copies. It then points the configuration directory there, so later reads and writes use
        /// the new copies. File.Copy throws if a source file does not exist.
        /// </summary>
        private void tsiSave_Click(object sender, EventArgs e) {
            if(fdConfig.ShowDialog() == DialogResult.OK) {
                if(!System.IO.Directory.Exists(fdConfig.SelectedPath)) {
					System.IO.Directory.CreateDirectory( fdConfig.SelectedPath ); 
				}
				System.IO.File.Copy( SICore.getServersConfigFile(), fdConfig.SelectedPath + "\\Servers.ini", true);
				System.IO.File.Copy( SICore.getRessourcesConfigFile(), fdConfig.SelectedPath + "\\Ressources.ini", true);
				// A trailing backslash is added because the configuration directory is used as a
				// prefix for file names.
				SICore.SetConfigDir( fdConfig.SelectedPath + "\\");
			}
		}

		/// <summary>
		/// Only switches the configuration directory to the chosen folder and copies nothing. A
		/// folder that does not exist yet is created, but it then holds no configuration files.
		/// </summary>
		private void tsiOpen_Click(object sender, System.EventArgs e) {
			if(fdConfig.ShowDialog() == DialogResult.OK) {
                if(!System.IO.Directory.Exists(fdConfig.SelectedPath)) {
					System.IO.Directory.CreateDirectory( fdConfig.SelectedPath ); 
				}
				SICore.SetConfigDir( fdConfig.SelectedPath + "\\");
			}
		}

		/// <summary>
		/// The selected item's Tag must hold a Guid, or the cast throws. The user list is reloaded
		/// after the dialog closes whatever its result.
		/// </summary>
		private void editUserToolStripMenuItem_Click(object sender, System.EventArgs e) {
			if(lvUsers.SelectedItems.Count > 0) {
                frmUser formUser = new frmUser();
                formUser.UserId = (Guid)lvUsers.SelectedItems[0].Tag;
                formUser.UsrName = lvUsers.SelectedItems[0].Text;
                formUser.IsEdit = true;
                formUser.ShowDialog();
				ShowUsers();
			}
		}

		/// <summary>
		/// The selected item's Tag must hold a Guid. The group list is reloaded after the dialog
		/// closes whatever its result.
		/// </summary>
		private void editGroupToolStripMenuItem_Click(object sender, System.EventArgs e) {
			if(lvGroups.SelectedItems.Count > 0) {
                frmGroup formGroup = new frmGroup();
                formGroup.GroupId = (Guid)lvGroups.SelectedItems[0].Tag;
                formGroup.IsEdit = true;
                formGroup.GroupName = lvGroups.SelectedItems[0].Text;
                formGroup.ShowDialog();
				ShowGroups();
			}			
		}

		/// <summary>
		/// Sorts the check list and then saves the displayed order as the server's stored check
		/// order. Clicking the same column twice changes ascending to descending; clicking a new
		/// column starts ascending. The saved list contains exactly those checks whose ids match a
		/// list item's Tag, in display order.
		/// </summary>
		private void lvServerObjects_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			// Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorter.SortColumn ) {
				// Reverse the current sort direction for this column.
				if (lvwColumnSorter.Order == SortOrder.Ascending) {
					lvwColumnSorter.Order = SortOrder.Descending;
				} else {
					lvwColumnSorter.Order = SortOrder.Ascending;
				}
			} else {
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			this.lvServerObjects.Sort();

			Servers		oServers		=	new Servers();
			Server		oServer			=	new Server();
			ArrayList	oOrderedArray	=	new ArrayList();
			
			oServers.Read();
			bool		bFound			=	false;
			// Server suchen
			for (int x=0;x<oServers.ServerList.Count;x++) {
				oServer	=	(Server) oServers.ServerList[x];
				if (oServer.Id.ToString()	==	selectedServer) {
					bFound	=	true;
					break;
				}
			}
			// If selectedServer matches no stored server, only the view is sorted and nothing is
			// saved.
			if (!bFound) {
				return;
			}
			for(int i = 0; i < lvServerObjects.Items.Count; i++) {
				for (int y=0;y < oServer.Resources.Count; y++) {
					Resource	oResource	=	new Resource();
					oResource	=	(Resource) oServer.Resources[y];
					if (oResource.Id.ToString() == lvServerObjects.Items[i].Tag.ToString()) {
						oOrderedArray.Add( oResource );
						break;
					}
				}
			}
			// Replaces the server's check list with the ordered copy before writing, so the file
			// order follows the display order.
			oServer.Resources.Clear();
			oServer.Resources	=	oOrderedArray;
			oServers.WriteFile( true, "" );
			//Aktualisierung der Liste
			ReadServersGlobal();
			FillTreeNodeWithServers();
			ShowServers();
		}

		/// <summary>
		/// Same sort-toggle rule as the check list. Afterwards the stored server list is rebuilt in
		/// display order by matching each item's Tag against server ids, then written and reloaded.
		/// </summary>
		private void lvServers_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			// Determine if clicked column is already the column that is being sorted.
			if ( e.Column == lvwColumnSorterServers.SortColumn ) {
				// Reverse the current sort direction for this column.
				if (lvwColumnSorterServers.Order == SortOrder.Ascending) {
					lvwColumnSorterServers.Order = SortOrder.Descending;
				} else {
					lvwColumnSorterServers.Order = SortOrder.Ascending;
				}
			} else {
				// Set the column number that is to be sorted; default to ascending.
				lvwColumnSorterServers.SortColumn = e.Column;
				lvwColumnSorterServers.Order = SortOrder.Ascending;
			}

			// Perform the sort with these new sort options.
			this.lvServers.Sort();
			
			Servers		oServers		=	new Servers();
			Server		oServer			=	new Server();
			oServers.Read();
			ArrayList	oOrderedArray	=	new ArrayList();
			
			for(int i = 0; i < lvServers.Items.Count; i++) {
				for (int y=0;y < oServers.ServerList.Count; y++) {
					oServer	=	(Server) oServers.ServerList[y];
					if (oServer.Id.ToString() == lvServers.Items[i].Tag.ToString()) {
						oOrderedArray.Add( oServer );
						break;
					}
				}
			}
			oServers.ServerList.Clear();
			oServers.ServerList		=	oOrderedArray;
			oServers.WriteFile( true, "" );
			//Aktualisierung der Liste
			ReadServersGlobal();
			FillTreeNodeWithServers();
			ShowServers();
		}

        /// <summary>
        /// Copies each configuration INI file that exists into the chosen folder, overwriting older
        /// copies and skipping missing ones. It then copies the MessageTemplates directory and
        /// confirms with a message box.
        /// </summary>
        private void saveConfigurationToolStripMenuItem_Click(object sender, EventArgs e) {
            if(fdExport.ShowDialog() == DialogResult.OK) {
                if(!System.IO.Directory.Exists(fdExport.SelectedPath)) {
					System.IO.Directory.CreateDirectory( fdExport.SelectedPath ); 
				}
                if(System.IO.File.Exists(SICore.getServersConfigFile())) {
					System.IO.File.Copy( SICore.getServersConfigFile(), fdExport.SelectedPath + "\\Servers.ini", true);
				}
                if(System.IO.File.Exists(SICore.getRessourcesConfigFile())) {
					System.IO.File.Copy( SICore.getRessourcesConfigFile(), fdExport.SelectedPath + "\\Ressources.ini", true);
				}
                if(System.IO.File.Exists(SICore.getGroupsConfigFile())) {
					System.IO.File.Copy( SICore.getGroupsConfigFile(), fdExport.SelectedPath + "\\Groups.ini", true);
				}
                if(System.IO.File.Exists(SICore.getUsersConfigFile())) {
					System.IO.File.Copy( SICore.getUsersConfigFile(), fdExport.SelectedPath + "\\Users.ini", true);
				}
                if(System.IO.File.Exists(SICore.getServerInspectorConfigFile())) {
					System.IO.File.Copy( SICore.getServerInspectorConfigFile(), fdExport.SelectedPath + "\\ServerInspector.ini", true);
				}
                if(System.IO.File.Exists(SICore.getWebAccessUsersConfigFile())) {
					System.IO.File.Copy( SICore.getWebAccessUsersConfigFile(), fdExport.SelectedPath + "\\WebAccessUsers.ini", true);
				}
				SICore.CopyDirectory( SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates", fdExport.SelectedPath + @"\MessageTemplates", true );
				MessageBox.Show( m_ResourceManager.GetString("ConfigBackedup"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// The reverse of the export: each INI file found in the chosen folder overwrites the
		/// active one. MessageTemplates is copied back only if that folder exists.
		/// </summary>
		private void importConfigurationToolStripMenuItem_Click(object sender, EventArgs e) {
            if(fdExport.ShowDialog() == DialogResult.OK) {
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\Servers.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\Servers.ini", SICore.getServersConfigFile(),  true);
				}
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\Ressources.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\Ressources.ini", SICore.getRessourcesConfigFile(), true);
				}
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\Groups.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\Groups.ini", SICore.getGroupsConfigFile(), true);
				}
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\Users.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\Users.ini", SICore.getUsersConfigFile(), true);
				}
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\ServerInspector.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\ServerInspector.ini", SICore.getServerInspectorConfigFile(), true);
				}
                if(System.IO.File.Exists(fdExport.SelectedPath + "\\WebAccessUsers.ini")) {
					System.IO.File.Copy( fdExport.SelectedPath + "\\WebAccessUsers.ini", SICore.getWebAccessUsersConfigFile(), true);
				}
                if(System.IO.Directory.Exists(fdExport.SelectedPath + "\\MessageTemplates")) {
					SICore.CopyDirectory( fdExport.SelectedPath + "\\MessageTemplates", SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates", true);
				}
						
				MessageBox.Show( m_ResourceManager.GetString("ConfigImported"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Restarts the application so every form reloads the imported configuration.
				// Closing raises FormClosing, which saves the tree state first.
				Application.Restart();
			}
		}
		
        /// <summary>
        /// Only re-sorts the status view; unlike the server and check lists, the order is not
        /// written back to the configuration.
        /// </summary>
        private void lvStatus_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Determine if clicked column is already the column that is being sorted.
            if(e.Column == lvwColumnSorter2.SortColumn) {
                // Reverse the current sort direction for this column.
                if(lvwColumnSorter2.Order == SortOrder.Ascending) {
                    lvwColumnSorter2.Order = SortOrder.Descending;
                } else {
                    lvwColumnSorter2.Order = SortOrder.Ascending;
                }
            } else {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter2.SortColumn = e.Column;
                lvwColumnSorter2.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            lvStatus.Sort();
		}

		private void toolStripMenuItem6_Click(object sender, System.EventArgs e) {
		}

		private void tsbAddUser_Click(object sender, System.EventArgs e) {
			AddUser();
		}

		private void tsbAddGroup_Click(object sender, System.EventArgs e) {
			AddGroup();
		}

		/// <summary>
		/// Resets one check of selectedServer to a fresh state: status "OK", no alerts, both
		/// first-notification flags cleared, and the interval countdown restarted. The server is
		/// written and the check's status is saved, then the check list is reloaded.
		/// </summary>
		private void tsmiResetMonitoringStatus_Click(object sender, System.EventArgs e) {
			if( this.lvServerObjects.SelectedItems.Count > 0 ) {
				//Server Mangemente aus den Config Dateien laden
				Servers		oServerMngmt			=	new Servers();
				Server		oServer					=	new Server();
				oServerMngmt.Read();
				// Server suchen
				for (int x=0;x<oServerMngmt.ServerList.Count;x++) {
					oServer	=	(Server) oServerMngmt.ServerList[x];
					if (oServer.Id.ToString()	==	selectedServer) {
						break;
					}
				}
				
				for (int y=0;y<oServer.Resources.Count;y++) {
					Resource	oResource	=	new Resource();
					oResource	=	(Resource) oServer.Resources[y];
					if (this.lvServerObjects.SelectedItems[0].Tag.ToString() == oResource.Id.ToString()) {
						oResource.Status						=	"OK";
						oResource.Alerts						=	0;
						oResource.FirstEMailNotificationSend	=	false;
						oResource.FirstSMSNotificationSend		=	false;
						// IntervalCounter is kept in minutes. A check set to 5 hours gets 5 * 60
						// = 300, and one set to 30 minutes gets 30.
						if (oResource.IntervalUnit == Resource.IntervalType.itMinutes) {
							oResource.IntervalCounter	=	oResource.Interval;
						} else {
							oResource.IntervalCounter	=	oResource.Interval * 60;
						}
						Servers	oServers	=	new Servers();
						// Write gets the server id and WriteStatus gets the changed check object;
						// both are called on a new Servers instance.
						oServers.Write( oServer.Id.ToString() );
						oServers.WriteStatus( oResource );
						break;
					}
				}
				
				readServerResources( selectedServer,true );
			}
		}

		/// <summary>
		/// When the window is shown for the first time, it opens on the status tab with fresh data.
		/// </summary>
		private void frmMain_Shown(object sender, System.EventArgs e) {
			tabMain.SelectedTab	=	tabStatus;
			ShowStatus();
		}

		/// <summary>
		/// Does the same reset as tsmiResetMonitoringStatus_Click, but for the check selected in
		/// the status list. It searches every server because the status list is not tied to
		/// selectedServer. The break leaves only the inner loop, and the status view is not
		/// refreshed here.
		/// </summary>
		private void resetMonitoringStatusToolStripMenuItem_Click(object sender, System.EventArgs e) {
			if( this.lvStatus.SelectedItems.Count > 0 ) {
				//Server Mangemente aus den Config Dateien laden
				Servers		oServerMngmt			=	new Servers();
				Server		oServer					=	new Server();
				oServerMngmt.Read();
				for (int i=0;i<oServerMngmt.ServerList.Count;i++) {
					oServer	=	(Server) oServerMngmt.ServerList[i];
					for (int y=0;y<oServer.Resources.Count;y++) {
						Resource	oResource	=	new Resource();
						oResource	=	(Resource) oServer.Resources[y];
						if (this.lvStatus.SelectedItems[0].Tag.ToString() == oResource.Id.ToString()) {
							oResource.Status						=	"OK";
							oResource.Alerts						=	0;
							oResource.FirstEMailNotificationSend	=	false;
							oResource.FirstSMSNotificationSend		=	false;
							// Uses the same minutes conversion as the reset from the check list.
							if (oResource.IntervalUnit == Resource.IntervalType.itMinutes) {
								oResource.IntervalCounter	=	oResource.Interval;
							} else {
								oResource.IntervalCounter	=	oResource.Interval * 60;
							}
							Servers	oServers	=	new Servers();
							oServers.Write( oServer.Id.ToString() );
							oServers.WriteStatus( oResource );
							break;
						}
					}
				}
			}
		}
	}
}
