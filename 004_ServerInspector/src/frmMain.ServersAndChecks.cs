/*
 * Handles the main window's commands for servers, monitoring checks, user and group entries, the
 * log view and the monitoring engine service. Most handlers follow one pattern: they pick English
 * or German texts from Config.GetAppLanguage, ask for confirmation with a MessageBox, load a
 * stored collection with Read, change it, save it, and then call ReadServersGlobal before
 * redrawing the tree and lists. The form field selectedServer holds the id text of the current
 * server. Tree right-clicks, server list selection and double-clicks set it, and the check, edit
 * and delete handlers read it. License checks in CanAddServer, AddCheck and AddCheckIXI decide
 * whether the editor dialogs open at all.
 */
namespace ServerInspector {
 		using System;
 		using System.Diagnostics;
 		using Crownwood.Magic.Controls;
 		using System.Drawing;
 		using System.ComponentModel;
 		using System.Windows.Forms;
 		using System.Data;
 		using System.Net.Sockets;
 		using System.IO;
 		using System.Management;
 		using System.ServiceProcess;
 		using System.Resources;
 		using System.Text;
 			using iTextSharp.text;
 			using iTextSharp.text.pdf;
 		using System.Runtime.InteropServices;
    /// <summary>
    /// Summary description for frmMain.
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form {

        private void cmUsers_Opening(object sender, CancelEventArgs e) {

        }

        /// <summary>
        /// Deletes the first selected user entry after the user confirms. The row's Tag must hold a
        /// boxed System.Guid, because it is cast straight to Guid for Delete. The entries are read,
        /// changed and written back, and then ShowUsers rebuilds the list.
        /// </summary>
        private void tsmiDeleteUser_Click(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string UStr = string.Empty;
            string UStr2 = string.Empty;
            // Language 0 selects the English texts, and any other value selects German. The prompt
            // is built around the selected row's text.
            if (cfg.GetAppLanguage() == 0) {
                UStr = "Do you really want to delete the user ";
                UStr2 = "?";
            } else {
                UStr = "Wollen Sie den Empfänger ";
                UStr2 = " wirklich löschen?";
            }

            // With nothing selected the handler returns silently and shows no prompt.
            if (lvUsers.SelectedItems.Count == 0) {
                return;
            }

            if (MessageBox.Show(UStr + lvUsers.SelectedItems[0].Text + UStr2, "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                CfgUsersGroups cug = new CfgUsersGroups();
                // Read loads the stored entries first, so Delete and Write work on the full saved
                // set.
                cug.Read();
                cug.Delete((System.Guid)lvUsers.SelectedItems[0].Tag);
                cug.Write();
                this.ShowUsers();
            }
        }

        /// <summary>
        /// Group counterpart of tsmiDeleteUser_Click. The selected group row's Tag must be a boxed
        /// Guid, and the list is redrawn through ShowGroups only after a confirmed delete.
        /// </summary>
        private void tsmiDeleteGroup_Click(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string GStr = string.Empty;
            string GStr2 = string.Empty;
            if (cfg.GetAppLanguage() == 0) {
                GStr = "Do you really want to delete the group ";
                GStr2 = "?";
            } else {
                GStr = "Wollen Sie die Gruppe ";
                GStr2 = " wirklich löschen?";
            }

            // An empty selection ends the handler before any dialog is shown.
            if (lvGroups.SelectedItems.Count == 0) {
                return;
            } 
            if (MessageBox.Show(GStr + lvGroups.SelectedItems[0].Text + GStr2, "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                CfgGroups cg = new CfgGroups();
                cg.Read();
                cg.Delete((System.Guid)lvGroups.SelectedItems[0].Tag);
                cg.Write();
                this.ShowGroups();
            }
        }

        private void lvGroups_SelectedIndexChanged(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Opens frmGroup in edit mode with the id from the row's Tag and the name from its text.
        /// ShowGroups runs after the dialog closes whatever it returned, so a cancelled edit still
        /// redraws the list.
        /// </summary>
        private void lvGroups_DoubleClick(object sender, System.EventArgs e) {
            if (lvGroups.SelectedItems.Count > 0) {
                frmGroup gr = new frmGroup();
                gr.GroupId = (System.Guid)lvGroups.SelectedItems[0].Tag;
                gr.IsEdit = true;
                gr.GroupName = lvGroups.SelectedItems[0].Text;
                gr.ShowDialog();
                this.ShowGroups();
            }
        }

        private void tsmiAddServer_Click(object sender, System.EventArgs e) {
            this.AddServer();
        }

        /// <summary>
        /// Opens the new-check dialog for selectedServer, but only after a license gate that counts
        /// servers in GServers, not checks. After the dialog closes, the servers are reloaded and
        /// the check list is redrawn with its tab brought forward.
        /// </summary>
        private void AddCheck() {
            Config cfg = new Config();
            string selStr = string.Empty;

            if (cfg.GetAppLanguage() == 0) {
                selStr = "Please select a server";
            } else {
                selStr = "Bitte selektieren Sie einen Server";
            }

            // Null and empty selectedServer both end in the same "select a server" message,
            // through two separate branches.
            if (selectedServer != null) {
                if (selectedServer == string.Empty) {
                    MessageBox.Show(selStr, "Server Inspector", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                } else {
                    // DEMO/ LOCK Version - check clients limit here
                    bool hasNoLimitiations = true;

                    // Trim makes a key that holds only whitespace count as no key. Without a key,
                    // a valid demo allows everything. Once the demo is no longer valid, checks may
                    // only be added while exactly one server exists.
                    if (SICore.getLicenseKey().Trim() == string.Empty) {
                        if (SICore.IsDemoValid()) {
                            hasNoLimitiations = true;
                        } else {
                            if (GServers.ServerList.Count == 1)
                                hasNoLimitiations = true;
                            else
                                hasNoLimitiations = false;
                        }
                    } else {
                        // With a key, checks are allowed while the server count is at most the
                        // licensed client number. For example, with a limit of 3, three servers
                        // pass and four do not. CanAddServer uses a strict < instead, so at the
                        // limit checks can still be added but new servers cannot.
                        if (GServers.ServerList.Count <= SICore.GetLicenseClients("3.3"))
                            hasNoLimitiations = true;
                        else hasNoLimitiations = false;
                    }

                    if (hasNoLimitiations) {
                        frmNewCheck ncheck = new frmNewCheck();
                        ncheck.serverId = selectedServer;
                        // The hostname is looked up from GServers, which is passed by ref, and
                        // handed to the dialog together with the server id.
                        ncheck.selectedServerHostname = SICore.GetServerHostname(ref GServers, selectedServer);
                        ncheck.ShowDialog();

                        // Runs after the dialog closes whatever it returned. It reloads the
                        // servers and redraws the check list of the same server, switching to its
                        // tab.
                        this.ReadServersGlobal();
                        this.readServerResources(selectedServer, true);
                    } else {
                        //No more servers allowed
                        MessageBox.Show(this.m_ResourceManager.GetString("LicenseNoMoreChecks"), this.m_ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);			 
                    }
                }
            } else {
                MessageBox.Show(selStr, "Server Inspector", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Variant of AddCheck that gates on the total number of checks instead of servers. With a
        /// valid license, the key type sets the ceiling. With an invalid license, the result of
        /// IsDemoValid alone decides. When a limit is hit, only a plain message box without a
        /// caption is shown.
        /// </summary>
        private void AddCheckIXI() {
            Config cfg = new Config();
            string EngStr = string.Empty;
            string DemoEngStr = string.Empty;
            string selStr = string.Empty;

            if (cfg.GetAppLanguage() == 0) {
                EngStr = "Your license does not allow to add more checks";
                DemoEngStr = "DEMO version expired";
                selStr = "Please select a server";
            } else {
                EngStr = "Ihre Lizenz erlaubt keine weiteren Checks";
                DemoEngStr = "Demoversion abgelaufen";
                selStr = "Bitte selektieren Sie einen Server";
            }

            // LOCK - DEMO version
            bool bNoCheckCount = false;

            // bNoCheckCount starts as true for a valid license, so a key type outside 0 to 3 also
            // allows adding.
            if (SICore.IsLicenseValid(SICore.getLicenseKey(), SICore.getLicenseUsername())) {
                bNoCheckCount = true;
                // Each key type is tested in its own if. The types are distinct values, so at most
                // one branch applies. For example, type 1 with 10 existing checks gives 10 < 10,
                // which is false, so the message appears and no dialog opens.
                if (SICore.GetKeyType(SICore.getLicenseKey()) == 0) {
                    bNoCheckCount = SICore.GetCheckCount() < 5;
                    if (bNoCheckCount == false) {
                        MessageBox.Show(EngStr);
                    }
                }

                if (SICore.GetKeyType(SICore.getLicenseKey()) == 1) {
                    bNoCheckCount = SICore.GetCheckCount() < 10;
                    if (bNoCheckCount == false) {
                        MessageBox.Show(EngStr);
                    }
                }

                if (SICore.GetKeyType(SICore.getLicenseKey()) == 2) {
                    bNoCheckCount = SICore.GetCheckCount() < 20;
                    if (bNoCheckCount == false) {
                        MessageBox.Show(EngStr);
                    }
                }
                // Key type 3 sets no ceiling on the check count.
                if (SICore.GetKeyType(SICore.getLicenseKey()) == 3) {
                    bNoCheckCount = true;
                }
            } else {
                // Without a valid license, adding depends only on the demo still being valid.
                bNoCheckCount = SICore.IsDemoValid();
                if (bNoCheckCount == false) {
                    MessageBox.Show(DemoEngStr);
                }
            }

            if (bNoCheckCount) {
                // A null selection shows the prompt, but an empty string falls through with no
                // dialog and no message.
                if (selectedServer != null) {
                    if (selectedServer != string.Empty) {
                        frmNewCheck ncheck = new frmNewCheck();
                        ncheck.serverId = selectedServer;
                        ncheck.selectedServerHostname =
                        SICore.GetServerHostname(ref GServers,selectedServer);
                        ncheck.ShowDialog();

                        this.ReadServersGlobal();
                        this.readServerResources(selectedServer, true);
                    }
                } else {
                    MessageBox.Show(selStr, "Server Inspector", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }


        private void tsmiResourceAdd_Click(object sender, System.EventArgs e) {
            this.AddCheck();
        }

        /// <summary>
        /// Check if more servers can be added.
        /// </summary>
        /// <returns></returns>
        private bool CanAddServer() {
            // Without a license key, a valid demo allows any number of servers. Otherwise only the
            // first server may be added, because the count must still be 0.
            if (SICore.getLicenseKey().Trim() == string.Empty) {
                if (SICore.IsDemoValid())
                    return true;
                else
                    return GServers.ServerList.Count == 0;
            } else {
                // With a key, the strict comparison keeps the count below the licensed client
                // number. For example, with a limit of 5, four servers allow one more and five
                // block it.
                return GServers.ServerList.Count < SICore.GetLicenseClients("3.3");
            }
        }

        /// <summary>
        /// Opens frmServer in create mode after CanAddServer agrees. Only an OK result makes the
        /// new ServerId the current selection and reloads the servers, the tree nodes and the
        /// server list. Otherwise the localized "no more servers" text from the resource manager is
        /// shown.
        /// </summary>
        private void AddServer() {
            if (CanAddServer()) {
                frmServer sv = new frmServer();
                sv.IsEdit = false;

                if (sv.ShowDialog() == DialogResult.OK) {
                    this.selectedServer = sv.ServerId;
                    this.ReadServersGlobal();
                    this.FillTreeNodeWithServers();
                    this.ShowServers();
                }
            } else {
                //No more servers allowed
                MessageBox.Show(this.m_ResourceManager.GetString("LicenseNoMoreServers"), this.m_ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);			 
            }
        }

        private void tsmiAddServerToList_Click(object sender, System.EventArgs e) {
            this.AddServer();
        }

        /// <summary>
        /// Deletes the server selected in lvServers. It acts only when exactly one row is selected,
        /// and it reads the hostname for the prompt from GServers using the row's Tag.
        /// </summary>
        private void tsmiDeleteServer_Click(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string DStr1 = string.Empty;
            string DStr2 = string.Empty;
            if (cfg.GetAppLanguage() == 0) {
                DStr1 = "Do you really want to delete the server ";
                DStr2 = "?";
            } else {
                DStr1 = "Möchten Sie den Server ";
                DStr2 = " wirklich löschen";
            }
            if (lvServers.SelectedItems.Count == 1) {
                if (MessageBox.Show(DStr1 + SICore.GetServerHostname(ref GServers,this.lvServers.SelectedItems[0].Tag.ToString()) + DStr2, "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // Works on a freshly read Servers instance, not on GServers. The entry whose
                    // Guid text equals the row's Tag is removed, and the list is then saved with
                    // WriteFile.
                    Servers servers = new Servers();
                    servers.Read();
                    for (int i = 0; i < servers.ServerList.Count; i++) {
                        Server server = (Server)servers.ServerList[i];
                        if (server.Id.ToString() == this.lvServers.SelectedItems[0].Tag.ToString())
                            servers.ServerList.RemoveAt(i);
                    }
                    servers.WriteFile(true, "");
                    // After saving, the in-memory servers, the tree and the server list are
                    // refreshed in that order.
                    this.ReadServersGlobal();
                    this.FillTreeNodeWithServers();
                    this.ShowServers();
                }
            }
        }

        private void tsmniAddRes_Click(object sender, System.EventArgs e) {
            this.AddCheck();
        }

        /// <summary>
        /// Deletes the server named by selectedServer, which a right-click in the tree also sets,
        /// instead of reading the list selection. It first removes each of that server's checks
        /// through RemoveResource, then the server through RemoveServer, and clears the check list,
        /// which showed the deleted server.
        /// </summary>
        private void deleteServerToolStripMenuItem_Click(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string DStr1 = string.Empty;
            string DStr2 = string.Empty;
            if (cfg.GetAppLanguage() == 0) {
                DStr1 = "Do you really want to delete the server ";
                DStr2 = "?";
            } else {
                DStr1 = "Möchten Sie den Server ";
                DStr2 = " wirklich löschen";
            }
            if (selectedServer != string.Empty) {
                 if (MessageBox.Show(DStr1 + SICore.GetServerHostname(ref GServers,selectedServer) + DStr2, "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // Starting from a new Server keeps server non-null when the stored list is
                    // empty.
                    Server server = new Server();
                    Servers servers = new Servers();
                    servers.Read();
                    bool found = false;
                    for (int i = 0; i < servers.ServerList.Count; i++) {
                        server = (Server)servers.ServerList[i];
                        if (server.Id.ToString() == selectedServer) {
                            found = true;
                            break;
                        }
                    }
                    // The found guard in the loop condition skips resource removal when no id
                    // matched. Without it, server would still point at the last entry of the list.
                    for (int j = 0; found && j < server.Resources.Count; j++) {
                        Resource r = new Resource();
                        r = (Resource)server.Resources[j];
                        servers.RemoveResource(r.Id.ToString());
                    }
                    // A second pass finds the server entry again and passes the selected id to
                    // RemoveServer.
                    for (int k = 0; k < servers.ServerList.Count; k++) {
                        server = (Server)servers.ServerList[k];
                        if (server.Id.ToString() == selectedServer)
                            servers.RemoveServer(selectedServer);
                    }
                    this.lvServerObjects.Items.Clear();
                    this.ReadServersGlobal();
                    this.FillTreeNodeWithServers();
                    this.ShowServers();
                }
            }
        }

        /// <summary>
        /// On a right-click, the node under the mouse becomes the target. If that node has a Tag,
        /// its text becomes selectedServer, so the context menu commands act on that server. Left
        /// clicks, empty space and nodes without a Tag leave the selection as it was.
        /// </summary>
        private void tvMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                TreeNode node = tvMain.GetNodeAt(e.X, e.Y);
                if (node != null) {
                    if (node.Tag != null) {
                        selectedServer = node.Tag.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the resource type string.
        /// </summary>
        /// <param name="res">The res.</param>
        /// <returns></returns>
        private string GetRessourceTypeString(Resource res) {
            // Returns the display name of a check type. Some names are fixed texts, and others are
            // localized strings from m_ResourceManager. The ifs are independent, but each compares
            // against a different enum value, so at most one applies. An unmatched type, or an
            // exception, which is logged, leaves the empty string.
            string retval = string.Empty;

            try {
                if (res.ObjectType == Resource.ResourceType.rtCPU) {
                    retval = "CPU";
                }					
                if (res.ObjectType == Resource.ResourceType.rtDirectory) {
                    retval = m_ResourceManager.GetString("Directory");
                }					
                if (res.ObjectType == Resource.ResourceType.rtDrive) {
                    retval = m_ResourceManager.GetString("Drive");
                }					
                if (res.ObjectType == Resource.ResourceType.rtEventLog) {
                    retval = m_ResourceManager.GetString("EventLog");
                }					
                if (res.ObjectType == Resource.ResourceType.rtFile) {
                    retval = m_ResourceManager.GetString("File");
                }					
                if (res.ObjectType == Resource.ResourceType.rtFTP) {
                    retval = "FTP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtHTTP) {
                    retval = "HTTP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtIMAP) {
                    retval = "IMAP";	
                }					
                if (res.ObjectType == Resource.ResourceType.rtISDN) {
                    retval = "ISDN Controller";
                }					
                if (res.ObjectType == Resource.ResourceType.rtMSSql) {
                    retval = "MS SQL";
                }					
                if (res.ObjectType == Resource.ResourceType.rtMySql) {
                    retval = "MySQL";
                }					
                if (res.ObjectType == Resource.ResourceType.rtODBC) {
                    retval = "ODBC";
                }					
                if (res.ObjectType == Resource.ResourceType.rtPing) {
                    retval = "Ping";
                }					
                if (res.ObjectType == Resource.ResourceType.rtNTP) {
                    retval = "NTP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtPOP3) {
                    retval = "POP3";
                }					
                if (res.ObjectType == Resource.ResourceType.rtPrinter) {
                    retval = m_ResourceManager.GetString("Printer");
                }
                if (res.ObjectType == Resource.ResourceType.rtOracle) {
                    retval = "Oracle";
                }
                if (res.ObjectType == Resource.ResourceType.rtProcess) {
                    retval = m_ResourceManager.GetString("Process");
                }					
                if (res.ObjectType == Resource.ResourceType.rtRAM) {
                    retval = "RAM";
                }					
                if (res.ObjectType == Resource.ResourceType.rtSCRIPT) {
                    retval = "Script";
                }					
                if (res.ObjectType == Resource.ResourceType.rtSensor) {
                    retval = m_ResourceManager.GetString("TempSensor");
                }					
                if (res.ObjectType == Resource.ResourceType.rtService) {
                    retval = m_ResourceManager.GetString("Service");
                }					
                if (res.ObjectType == Resource.ResourceType.rtSMTP) {
                    retval = "SMTP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtSNMP) {
                    retval = "SNMP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtExitCode) {
                    retval = "Exit Code";
                }					
                if (res.ObjectType == Resource.ResourceType.rtTCP) {
                    retval = "TCP";
                }					
                if (res.ObjectType == Resource.ResourceType.rtEmailRoute) {
                    retval = "E-Mail Route";
                }
            }
            catch (Exception ex) {
                SICore.WriteDebugLog("GetRessourceTypeString - ",ex);
            }
            return retval;
        }

        /// <summary>
        /// Reads the server resources.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="ShowTab">if set to <c>true</c> [show tab].</param>
        private void readServerResources(string id, bool ShowTab) {
            // Rebuilds lvServerObjects with the checks of the server whose Guid text equals id. An
            // empty id leaves the list untouched. The Tag of the selected row is saved first, so
            // the same check can be selected again after the rebuild. This matters because the
            // refresh timer calls this method on every tick.
            if (id != string.Empty) {
                string sid = string.Empty;
                if (this.lvServerObjects.SelectedItems.Count != 0)
                    sid = this.lvServerObjects.SelectedItems[0].Tag.ToString();

                // Clearing first means each call shows exactly the current checks, with no
                // leftovers from the previous server.
                this.lvServerObjects.Items.Clear();

                Server server = new Server();
                bool found = false;
                // The search runs over GServers, the in-memory collection, and stops at the first
                // id match.
                for (int i = 0; i < GServers.ServerList.Count; i++) {
                    server = (Server)GServers.ServerList[i];
                    if (server.Id.ToString() == id) {
                        found = true;
                        break;
                    }
                }

                // The found guard stops rows from being built for the last server in the list when
                // id matched nothing.
                for (int j = 0; found && j < server.Resources.Count; j++) {
                    ListViewItem item = new ListViewItem();
                    Resource r = new Resource();
                    r = (Resource)server.Resources[j];
                    item.Text = this.GetRessourceTypeString(r);
                    item.Tag = r.Id.ToString();
                    // Setting this to false lets the status subitem keep its own fore and back
                    // colors instead of taking the row style.
                    item.UseItemStyleForSubItems = false;
                    item.SubItems.Add(r.Description);
                    // Any unit other than itHours is shown as minutes. For example, an Interval of
                    // 15 with a minute unit becomes "15" plus the localized minutes word.
                    if (r.IntervalUnit == Resource.IntervalType.itHours)
                        item.SubItems.Add(r.Interval.ToString() + " " + m_ResourceManager.GetString("Hours"));
                    else
                        item.SubItems.Add(r.Interval.ToString() + " " + m_ResourceManager.GetString("Minutes"));
                    item.SubItems.Add(r.TotalAlerts.ToString());
                    ListViewItem.ListViewSubItem subItem = 
                        new ListViewItem.ListViewSubItem(item, r.Status);
                    // A status of exactly "OK" is green, the localized maintenance text is orange,
                    // and every other status is red.
                    if (r.Status == "OK")
                        subItem.ForeColor = System.Drawing.Color.Green;
                    else
                        if (r.Status == m_ResourceManager.GetString("Maintenance"))
                        subItem.ForeColor = System.Drawing.Color.Orange;
                    else
                        subItem.ForeColor = System.Drawing.Color.Red;
                    // A deactivated check, or a deactivated server, overrides the colored status
                    // with the localized deactivated text in black on orange.
                    if (r.Deactivated || server.Deactivated) {
                        subItem.BackColor = System.Drawing.Color.Orange;
                        subItem.Text = m_ResourceManager.GetString("Deactivated");
                        subItem.ForeColor = System.Drawing.Color.Black;
                    }
                    item.SubItems.Add(subItem);
                    this.lvServerObjects.Items.Add(item);
                }
                // Select last item
                for (int k = 0; k < this.lvServerObjects.Items.Count; k++)
                    if (this.lvServerObjects.Items[k].Tag.ToString() == sid)
                        this.lvServerObjects.Items[k].Selected = true;

                // The timer passes false, so periodic refreshes do not pull the user away from
                // another tab.
                if (ShowTab)
                    this.tabMain.SelectedTab = tabServerObjects;
            }
        }

        /// <summary>
        /// Turns on the refresh timer, makes the double-clicked server current and shows its checks
        /// on the checks tab. From then on, each timer tick refreshes both the status view and this
        /// list.
        /// </summary>
        private void lvServers_DoubleClick(object sender, System.EventArgs e) {
            if (this.lvServers.SelectedItems[0] != null) {
                this.timerUpdateRessources.Enabled = true;
                selectedServer = this.lvServers.SelectedItems[0].Tag.ToString();
                this.readServerResources(this.lvServers.SelectedItems[0].Tag.ToString(), true);
            }


        }

        /// <summary>
        /// Opens frmResource in edit mode for the double-clicked check. The check is looked up
        /// inside the server named by selectedServer, so that field must match the server whose
        /// checks are listed. The server list is reloaded and the checks redrawn only when the
        /// dialog returns OK.
        /// </summary>
        private void lvServerObjects_DoubleClick(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string MStr = string.Empty;
            if (cfg.GetAppLanguage() == 0) {
                MStr = "Edit monitoring check";
            } else {
                MStr = "Check bearbeiten";
            }

            if (lvServerObjects.SelectedItems.Count > 0) {
                frmResource res = new frmResource();
                Server server = new Server();
                for (int i = 0; i < GServers.ServerList.Count; i++) {
                    server = (Server)GServers.ServerList[i];
                    if (server.Id.ToString() == selectedServer)
                        break;
                }
                for (int j = 0; j < server.Resources.Count; j++) {
                    Resource r = new Resource();
                    r = (Resource)server.Resources[j];
                    // The row's Tag holds the check id. GetResourceType turns the check's enum
                    // type into the integer code that frmResource expects.
                    if (lvServerObjects.SelectedItems[0].Tag.ToString() == r.Id.ToString()) {
                        res.ResourceType = this.GetResourceType(r.ObjectType);
                        res.selectedResource = r.Id.ToString();
                    }
                }
                res.isEdit = true;
                res.Text = MStr;
                res.selectedServer = this.selectedServer;
                // The hostname comes from the in-memory GServers, passed by ref.
                res.selectedServerHostname = SICore.GetServerHostname(ref this.GServers, this.selectedServer);
                if (res.ShowDialog() == DialogResult.OK) {
                    this.ReadServersGlobal();
                    this.readServerResources(selectedServer, true);
                }
            }
        }

        /// <summary>
        /// Deletes the selected check after confirmation. First it records whether the engine
        /// service is running, then shows frmRestartService with ServiceStart false. Next the check
        /// is removed from the database and from the stored server list. Finally the views are
        /// refreshed, and if the service had been running, the dialog is shown again with
        /// ServiceStart true.
        /// </summary>
        private void tsmiResourceDelete_Click(object sender, System.EventArgs e) {
            Config cfg = new Config();
            string DStr1 = string.Empty;
            string DStr2 = string.Empty;
            if (cfg.GetAppLanguage() == 0) {
                DStr1 = "Do you really want to delete ";
                DStr2 = "?";
            } else {
                DStr1 = "Möchten Sie ";
                DStr2 = " wirklich löschen";
            }

            if (this.lvServerObjects.SelectedItems.Count != 0) {
                if (MessageBox.Show(DStr1 + this.lvServerObjects.SelectedItems[0].Text + DStr2, "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // restart if running
                    bool bRestart = false;
                    ServiceController sCont = new ServiceController("Server Inspector Monitoring Engine");
                    // If the service cannot be queried, for example because it is not installed,
                    // the exception is ignored and bRestart stays false.
                    try {
                        if (sCont.Status == ServiceControllerStatus.Running)
                            bRestart = true;
                    } catch (Exception) {
                    }

                    frmRestartService frmRS = new frmRestartService();
                    frmRS.ServiceStart = false;
                    frmRS.ShowDialog();
                    Servers servers = new Servers();
                    Server server = new Server();
                    servers.Read();
                    // Searches a freshly read Servers instance for selectedServer before looking
                    // for the check by the row's Tag.
                    for (int i = 0; i < servers.ServerList.Count; i++) {
                        server = (Server)servers.ServerList[i];
                        if (server.Id.ToString() == selectedServer)
                            break;
                    }
                    for (int j = 0; j < server.Resources.Count; j++) {
                        Resource r = new Resource();
                        r = (Resource)server.Resources[j];
                        if (this.lvServerObjects.SelectedItems[0].Tag.ToString() == r.Id.ToString()) {
                            // The check's id text is used twice: once for the database rows and
                            // once for the entry in the server list. The loop stops after the
                            // first match.
                            SICore.DeleteRessourceFromDb(r.Id.ToString());
                            servers.RemoveResource(r.Id.ToString());
                            break;
                        }
                    }
                    this.ReadServersGlobal();
                    this.readServerResources(selectedServer, true);
                    // The edit and delete buttons are disabled because the deleted row no longer
                    // exists to act on.
                    this.tsbDelete.Enabled = false;
                    this.tsbEdit.Enabled = false;

                    if (bRestart) {
                        frmRS.ServiceStart = true;
                        frmRS.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Edits the current server when the list has a selection. It uses selectedServer, which
        /// lvServers_SelectedIndexChanged keeps in step with that selection. The views refresh even
        /// when the dialog is cancelled, unlike editServerToolStripMenuItem1_Click, which refreshes
        /// only on OK.
        /// </summary>
        private void editServerToolStripMenuItem_Click(object sender, System.EventArgs e) {
            if (lvServers.SelectedItems.Count > 0) {
                frmServer svd = new frmServer();
                svd.IsEdit = true;
                svd.ServerId = selectedServer;
                svd.ShowDialog();

                this.ReadServersGlobal();
                this.FillTreeNodeWithServers();
                this.ShowServers();
            }
        }

        /// <summary>
        /// Makes the selected server row current: it stores its Tag in selectedServer and enables
        /// the edit and delete actions in the toolbar and menu.
        /// </summary>
        private void lvServers_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lvServers.SelectedItems.Count > 0) {
                selectedObject = 2;
                selectedServer = lvServers.SelectedItems[0].Tag.ToString();
                tsbEdit.Enabled = true;
                tsbDelete.Enabled = true;
                propertiesToolStripMenuItem.Enabled = true;
                deleteToolStripMenuItem.Enabled = true;
                // If the tree has a node selected whose name starts with "server_", the selection
                // moves to that node's parent.
                if (tvMain.SelectedNode != null && tvMain.SelectedNode.Name.StartsWith("server_"))
                    tvMain.SelectedNode = tvMain.SelectedNode.Parent;
                // Clears any check selection, so only the server row stays selected across the two
                // lists.
                if (lvServerObjects.SelectedItems.Count > 0)
                    lvServerObjects.SelectedItems[0].Selected = false;
            }
        }

        private void editServerToolStripMenuItem1_Click(object sender, System.EventArgs e) {
            if (selectedServer != string.Empty) {
                frmServer svd = new frmServer();
                svd.IsEdit = true;
                svd.ServerId = selectedServer;
                if (svd.ShowDialog() == DialogResult.OK) {
                    this.ReadServersGlobal();
                    this.FillTreeNodeWithServers();
                    this.ShowServers();
                }
            }
        }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private int GetResourceType(Resource.ResourceType type) { 
            // Maps each check enum value to the integer code that frmResource.ResourceType takes.
            // For example, rtPing gives 14 and rtDrive gives 1. Any type not listed returns -1.
            if (type == Resource.ResourceType.rtService)
                return 5;
            if (type == Resource.ResourceType.rtPing)
                return 14;
            if (type == Resource.ResourceType.rtProcess)
                return 4;
            if (type == Resource.ResourceType.rtFile)
                return 3;
            if (type == Resource.ResourceType.rtDrive)
                return 1;
            if (type == Resource.ResourceType.rtMSSql)
                return 15;
            if (type == Resource.ResourceType.rtMySql)
                return 16;
            if (type == Resource.ResourceType.rtODBC)
                return 17;
            if (type == Resource.ResourceType.rtEventLog)
                return 2;
            if (type == Resource.ResourceType.rtFTP)
                return 11;
            if (type == Resource.ResourceType.rtSMTP)
                return 8;
            if (type == Resource.ResourceType.rtPOP3)
                return 7;
            if (type == Resource.ResourceType.rtHTTP)
                return 6;
            if (type == Resource.ResourceType.rtIMAP)
                return 9;
            if (type == Resource.ResourceType.rtSCRIPT)
                return 19;
            if (type == Resource.ResourceType.rtDirectory)
                return 20;
            if (type == Resource.ResourceType.rtISDN)
                return 21;
            if (type == Resource.ResourceType.rtCPU)
                return 22;
            if (type == Resource.ResourceType.rtRAM)
                return 23;
            if (type == Resource.ResourceType.rtTCP)
                return 24;
            if (type == Resource.ResourceType.rtSNMP)
                return 25;
            if (type == Resource.ResourceType.rtSensor)
                return 26;
            if (type == Resource.ResourceType.rtPrinter)
                return 27;
            if (type == Resource.ResourceType.rtEmailRoute)
                return 28;
            if (type == Resource.ResourceType.rtExitCode)
                return 29;
            if (type == Resource.ResourceType.rtOracle)
                return 30;
            if (type == Resource.ResourceType.rtNTP)
                return 31;
            return -1;
        }

        /// <summary>
        /// Opens the check editor from the status list. The row's Tag holds the check id, and the
        /// Tag of its second subitem holds the server id. If no server in GServers matches, id
        /// stays empty and the editor gets an empty selectedServer. ShowStatus runs only after an
        /// OK result.
        /// </summary>
        private void lvStatus_DoubleClick(object sender, EventArgs e) {
            if (lvStatus.SelectedItems.Count > 0) {
                frmResource res = new frmResource();
                Server server = new Server();
                string id = string.Empty;
                for (int i = 0; i < GServers.ServerList.Count; i++) {
                    server = (Server)GServers.ServerList[i];
                    if (server.Id.ToString() == lvStatus.SelectedItems[0].SubItems[1].Tag.ToString()) {
                        id = lvStatus.SelectedItems[0].SubItems[1].Tag.ToString();
                        break;
                    }
                }
                for (int j = 0; j < server.Resources.Count; j++) {
                    Resource r = new Resource();
                    r = (Resource)server.Resources[j];
                    if (lvStatus.SelectedItems[0].Tag.ToString() == r.Id.ToString()) {
                        res.ResourceType = this.GetResourceType(r.ObjectType);
                        res.selectedResource = r.Id.ToString();
                    }
                }
                res.isEdit = true;
                res.selectedServer = id;
                if (res.ShowDialog() == DialogResult.OK) {
                    this.ShowStatus();
                }
            }
        }

        /// <summary>
        /// After the license dialog closes, the key label and the license details are refreshed
        /// from the stored key, whatever the dialog returned.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            frmLicense fl = new frmLicense();
            fl.ShowDialog();
            lblKey.Text = SICore.getLicenseKey();
            this.ShowLicenseInformation();
        }

        /// <summary>
        /// Handles the LinkClicked event of the lbVisitWebsite control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void lbVisitWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Process.Start with a web address hands it to the shell, which opens it in the
            // default browser. Both language branches go through the same call.
            Config cfg = new Config();
            if (cfg.GetAppLanguage() == 0)
                Process.Start("http://www.product-vendor.example");
            else
                Process.Start("http://www.product-vendor.example");
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        /// <summary>
        /// Refreshes the status view and the current server's checks without switching tabs. With
        /// an empty selectedServer, the check list is left unchanged.
        /// </summary>
        private void timerUpdateRessources_Tick(object sender, EventArgs e) {
            ShowStatus();
            this.readServerResources(this.selectedServer, false);
        }

        /// <summary>
        /// Turns the check refresh timer back on once the checks context menu has closed, so the
        /// list starts rebuilding on each tick again.
        /// </summary>
        private void cmResources_Closed(object sender, ToolStripDropDownClosedEventArgs e) {
            this.timerUpdateRessources.Enabled = true;
        }

        /// <summary>
        /// Launches the website through the shell, like lbVisitWebsite_LinkClicked.
        /// </summary>
        private void visitDefSuncomToolStripMenuItem_Click(object sender, EventArgs e) {
            Config cfg = new Config();
            if (cfg.GetAppLanguage() == 0)
                Process.Start("http://www.product-vendor.example");
            else
                Process.Start("http://www.product-vendor.example");
        }

        /// <summary>
        /// Each tick of this timer only redraws the service status through ShowServiceStatus.
        /// </summary>
        private void timerEngineStatus_Tick(object sender, EventArgs e) {
            this.ShowServiceStatus();
        }

        /// <summary>
        /// Handles the Click event of the tsbControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tsbControl_Click(object sender, EventArgs e) {
            // Toggles the engine service: a running service is stopped, and any other status leads
            // to Start. The button image switches to index 0 after a stop and index 1 after a
            // start. ServiceController.Stop and Start return without waiting for the new state.
            // Any failure, such as a missing service or missing rights, is written to the debug
            // log.
            try {
                ServiceController sCont = new ServiceController("SIEngine");
                if (sCont.Status == ServiceControllerStatus.Running) {
                    this.Cursor = Cursors.WaitCursor;
                    sCont.Stop();
                    tsbControl.Image = imglToolBar.Images[0];
                    this.Cursor = Cursors.Default;
                } else {
                    this.Cursor = Cursors.WaitCursor;
                    sCont.Start();
                    tsbControl.Image = imglToolBar.Images[1];
                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex) {
                SICore.WriteDebugLog("tsbControl_Click - ",ex);
            }
        }

        private void tsbLogRefresh_Click(object sender, EventArgs e) {
            this.ShowLog();
        }

        /// <summary>
        /// Saves the chosen line count as text into Config and writes the config before the log
        /// view is reloaded.
        /// </summary>
        private void tscbLogLines_DropDownClosed(object sender, EventArgs e) {
            Config cfg = new Config();
            cfg.LogLines = this.tscbLogLines.Text;
            cfg.Write();
            this.ShowLog();
        }

        /// <summary>
        /// Deletes every row of the Log table after confirmation, then reloads the log view. On an
        /// error, the cursor is reset and the exception is written to the debug log instead of
        /// being shown.
        /// </summary>
        private void tsbLogClear_Click(object sender, EventArgs e) {
            if (MessageBox.Show(m_ResourceManager.GetString("ClearLogFile"), "Server Inspector", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                try {
                    // The path is the local application data directory followed directly by
                    // "db\\Log.mdb", so GetLocalApplicationDataDirectory must return a path that
                    // ends with a separator. The Jet OLE DB provider opens it as an Access
                    // database.
                    string sConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                        + "Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Log.mdb;"
                        + "User Id=admin;Password=;";
                    // The using block disposes of the connection even when the command throws.
                    using (System.Data.OleDb.OleDbConnection myConn =
                        new System.Data.OleDb.OleDbConnection(sConnStr)) {
                        System.Data.OleDb.OleDbCommand oRs =
                          new System.Data.OleDb.OleDbCommand();
                        oRs.CommandText = "DELETE FROM Log";
                        oRs.Connection = myConn;
                        myConn.Open();
                        oRs.ExecuteScalar();
                        myConn.Close();
                    }
                    this.ShowLog();
                }
                catch (Exception ex) {
                    this.Cursor = Cursors.Default;
                    SICore.WriteDebugLog("ClearLog - ", ex);
                }
            }
        }

        /// <summary>
        /// Exports the whole log table to a PDF file chosen in the save dialog.
        /// PdfWriter.GetInstance binds the document to a FileStream opened with FileMode.Create,
        /// which overwrites an existing file. The document must be opened before paragraphs are
        /// added and closed afterwards to finish the file.
        /// </summary>
        private void tsbLogExportPDF_Click(object sender, EventArgs e) {
            if (savePDFDlg.ShowDialog() == DialogResult.OK) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // DoEvents lets the wait cursor paint before the export blocks the UI thread.
                Application.DoEvents();
                iTextSharp.text.Document document =
                    new iTextSharp.text.Document();
                PdfWriter.GetInstance(
                   document, new FileStream(savePDFDlg.FileName, FileMode.Create));

                document.Open();
                Config cfg = new Config();
                string sConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                    + "Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Log.mdb;"
                    + "User Id=admin;Password=;";
                using (System.Data.OleDb.OleDbConnection myConn =
                    new System.Data.OleDb.OleDbConnection(sConnStr)) {
                    System.Data.OleDb.OleDbCommand oRs = 
                        new System.Data.OleDb.OleDbCommand();
                    // Rows arrive newest first, so the PDF lists the latest entries at the top.
                    oRs.CommandText = "SELECT CheckTime,Log FROM Log ORDER By CheckTime DESC";
                    oRs.Connection = myConn;
                    myConn.Open();
                    string str = string.Empty;
                    System.Data.OleDb.OleDbDataReader dr = oRs.ExecuteReader();
                    while (dr.Read()) {
                        // Each entry becomes one paragraph made of the timestamp, formatted with
                        // the current culture, a dash and the log text. Column 0 must be a date
                        // and column 1 text, or the typed getters throw.
                        str = dr.GetDateTime(0).ToString() + " - " + dr.GetString(1) + Environment.NewLine;
                        document.Add(new Paragraph(str));
                    }
                    myConn.Close();
                }

                document.Close();
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
