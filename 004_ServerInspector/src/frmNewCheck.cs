/*
 * Presents a dialog in which the user picks a kind of monitoring check from a four-group tree,
 * sees a description of it, and opens a frmResource editor for it. On load the tree is expanded,
 * the first group is selected and several labels are replaced with strings from the assembly's
 * resources. Each node's Tag holds a numeric code as a string, which drives both the description
 * and the editor setup. The double-click and OK handlers both go through openForm, which passes
 * serverId, selectedServerHostname and that code to the editor. After the editor closes, its
 * RestartEngine flag is copied back and this dialog closes.
 */
namespace ServerInspector
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using System.Reflection;
	
	public partial class frmNewCheck : Form
	{
		/// <summary>
		/// Resource lookups use the base name "ServerInspector.ServerInspector" in the executing
		/// assembly, so the localized strings must be embedded there under that name.
		/// </summary>
		private ResourceManager m_ResourceManager = new ResourceManager("ServerInspector.ServerInspector", Assembly.GetExecutingAssembly());
		
		/// <summary>
		/// Callers must set serverId and selectedServerHostname before the user confirms a choice,
		/// because openForm copies them into the editor at that moment.
		/// </summary>
		public frmNewCheck()
		{
			InitializeComponent();
		}
		
		void frmNewCheck_Load(object sender, EventArgs e)
		{
			// Selecting Nodes[0] (the Database group, Tag "102") raises AfterSelect, so the
			// description box shows that group's text as soon as the dialog appears.
			this.tcChecks.ExpandAll();
			this.tcChecks.SelectedNode = this.tcChecks.Nodes[0];

			this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
			this.btnHelp.Text = m_ResourceManager.GetString("Help");
			// The resource string has no trailing colon, so one is appended to match the designer
			// label "Description:".
			this.lblDescription.Text = m_ResourceManager.GetString("Description") + ":";
			this.Text = m_ResourceManager.GetString("MonitoringCheck");
			this.lblTypeOfCheck.Text = m_ResourceManager.GetString("TypeOfCheck");
			// Nodes are found by the Name keys set in InitializeComponent; if a node is renamed
			// there, the indexer returns null and Load throws here. Only Text changes, and Name
			// and Tag stay the same, so selection and openForm behave the same in every language.
			this.tcChecks.Nodes["mDatabase"].Text = m_ResourceManager.GetString("CheckDatabase");
			this.tcChecks.Nodes["mDatabase"].Nodes["sODBC"].Text = m_ResourceManager.GetString("CheckODBC");
			this.tcChecks.Nodes["mNetwork"].Text = m_ResourceManager.GetString("CheckNetworkInternet");
			this.tcChecks.Nodes["mNetwork"].Nodes["sTCP"].Text = m_ResourceManager.GetString("CheckTCP");
			this.tcChecks.Nodes["mWindows"].Text = m_ResourceManager.GetString("CheckWindowsOS");
			this.tcChecks.Nodes["mWindows"].Nodes["sDirectory"].Text = m_ResourceManager.GetString("CheckDirectory");
			// Nodes not relabeled in this method, such as MS SQL, FTP or Event Log, keep the fixed
			// text from InitializeComponent.
			this.tcChecks.Nodes["mWindows"].Nodes["sRAM"].Text = m_ResourceManager.GetString("RAM");
			this.tcChecks.Nodes["mWindows"].Nodes["sDrive"].Text = m_ResourceManager.GetString("CheckDrive");
			this.tcChecks.Nodes["mWindows"].Nodes["sFile"].Text = m_ResourceManager.GetString("CheckFile");
			this.tcChecks.Nodes["mWindows"].Nodes["sProcess"].Text = m_ResourceManager.GetString("CheckProcess");
			this.tcChecks.Nodes["mWindows"].Nodes["sCPU"].Text = m_ResourceManager.GetString("CPU");
			this.tcChecks.Nodes["mWindows"].Nodes["sService"].Text = m_ResourceManager.GetString("CheckService");
			this.tcChecks.Nodes["mMisc"].Text = m_ResourceManager.GetString("CheckMisc");
			this.tcChecks.Nodes["mMisc"].Nodes["sISDN"].Text = m_ResourceManager.GetString("CheckISDN");
			this.tcChecks.Nodes["mMisc"].Nodes["sUSBSensor"].Text = m_ResourceManager.GetString("CheckUSBSensor");
			this.tcChecks.Nodes["mWindows"].Nodes["sPrinter"].Text = m_ResourceManager.GetString("CheckPrinter");
			this.tcChecks.Nodes["mWindows"].Nodes["sExitCode"].Text = m_ResourceManager.GetString("CommandLineExecutableOutput");
		}
		
		void btnCancel_Click(object sender, EventArgs e)
		{
			// The designer also sets btnCancel as the CancelButton, so pressing Esc closes the
			// dialog the same way. RestartEngine is only assigned in openForm, so on cancel it
			// stays false.
			this.Close();
		}

		/// <summary>
		/// Sets the description from the selected node's Tag code. A new Config is created on each
		/// selection to read the current application language. Each code is tested by its own if,
		/// and the codes are distinct, so at most one branch matches. A code with no branch leaves
		/// the previous text in place.
		/// </summary>
		void tcChecks_AfterSelect(object sender, TreeViewEventArgs e)
		{
			try {
				if (tcChecks.SelectedNode != null) {
					Config c = new Config();
					
					// The designer stores each Tag as a string such as "24", and ToString returns
					// it unchanged. A node without a Tag would throw here, and the catch would
					// clear the box.
					string str = tcChecks.SelectedNode.Tag.ToString();
					// Only English chooses the English texts. Every other language value falls
					// through to the German texts in the else branch.
					if (c.GetAppLanguage() == ApplicationLanguage.AlEnglish) {
						if (str == "0") {
							tbDescription.Text = "Checks several properties of a directory.";
						}
						if (str == "1") {
							tbDescription.Text = "Checks the free disk space of a hard drive.";
						}
						if (str == "2") {
							tbDescription.Text = "Checks for predefined Windows events on a computer.";
						}
						if (str == "3") {
							tbDescription.Text = "Checks several properties of a file.";
						}
						if (str == "4") {
							tbDescription.Text = "Checks if a process is running or not.";
						}
						if (str == "5") {
							tbDescription.Text = "Checks if a Service is running or not.";
						}
						if (str == "6") {
							tbDescription.Text = "Checks the availability of a web site.";
						}
						if (str == "7") {
							tbDescription.Text = "Checks the availability and functionality of a POP3 server.";
						}
						if (str == "8") {
							tbDescription.Text = "Checks the functionality of a SMTP server.";
						}
						if (str == "9") {
							tbDescription.Text = "Checks the functionality of an IMAP server.";
						}
						if (str == "10") {
							tbDescription.Text = "Checks the functionality of a POP3 server.";
						}
						if (str == "11") {
							tbDescription.Text = "Checks the functionality of a FTP server.";
						}
						if (str == "12") {
							tbDescription.Text = "Checks the functionality of a TCP server.";
						}
						if (str == "13") {
							tbDescription.Text = "Checks the functionality of a UDP server.";
						}
						if (str == "14") {
							tbDescription.Text = "Checks availability of a computer.";
						}
						if (str == "15") {
							tbDescription.Text = "Checks availability of Microsoft SQL Server databases.";
						}
						if (str == "16") {
							tbDescription.Text = "Checks availability of MySQL databases.";
						}
						if (str == "17") {
							tbDescription.Text = "Checks availability of ODBC databases.";
						}
						if (str == "18") {
							tbDescription.Text = "Checks the functionality of a DNS server.";
						}
						if (str == "19") {
							tbDescription.Text = "Checks the return value of a .Net script.";
						}
						if (str == "20") {
							tbDescription.Text = "Checks several properties of a directory.";
						}
						if (str == "21") {
							tbDescription.Text = "Checks the availability of ISDN controllers.";
						}
						if (str == "22") {
							tbDescription.Text = "Checks the CPU utilization.";
						}
						if (str == "23") {
							tbDescription.Text = "Checks the available free RAM of a system.";
						}
						if (str == "24") {
							tbDescription.Text = "Checks Servers by connecting to a specific port via TCP/IP.";
						}
						if (str == "25") {
							tbDescription.Text = "Checks variables on computers or devices via SNMP GET.";
						}
						if (str == "26") {
							tbDescription.Text = "Checks the air temperature and humidity via an USB sensor.";
						}
						if (str == "27") {
							tbDescription.Text = "Checks the status of a printer.";
						}
						if (str == "28") {
							tbDescription.Text = "Checks if an email service is working properly.";
						}
						if (str == "29") {
							tbDescription.Text = "Checks either the exit code, or the command line output of a command line executable.";
						}
						if (str == "30") {
							tbDescription.Text = "Checks availability of Oracle databases.";
						}
						if (str == "31") {
							tbDescription.Text = "Compares the local system time with a time stamp from a NTP server.";
						}
						// Codes 100 to 103 belong to the four group nodes, not to individual
						// checks. openForm refuses to open an editor for these codes.
						if (str == "100") {
							tbDescription.Text = "Windows Operating System based checks";
						}
						if (str == "101") {
							tbDescription.Text = "Network/Internet based checks";
						}
						if (str == "102") {
							tbDescription.Text = "Database based checks";
						}
						if (str == "103") {
							tbDescription.Text = "Miscellaneous checks";
						}
					}
					else {
						if (str == "0") {
							tbDescription.Text = "Überprüft verschiedene Eigenschaften von Verzeichnissen.";
						}
						if (str == "1") {
							tbDescription.Text = "Überprüft den freien Speicherplatz einer Festplatte.";
						}
						if (str == "2") {
							tbDescription.Text = "Überprüft das Windows Event Log.";
						}
						if (str == "3") {
							tbDescription.Text = "Überprüft verschiedene Eigenschaften einer Datei.";
						}
						if (str == "4") {
							tbDescription.Text = "Überprüft ob ein Prozess gestartet ist.";
						}
						if (str == "5") {
							tbDescription.Text = "Überprüft ob ein Dienst gestartet ist.";
						}
						if (str == "6") {
							tbDescription.Text = "Überprüft die Verfügbarkeit einer Website.";
						}
						if (str == "7") {
							tbDescription.Text = "Überprüft die Funktionalität eines POP3 Servers.";
						}
						if (str == "8") {
							tbDescription.Text = "Überprüft die Funktionalität eines SMTP Servers.";
						}
						if (str == "9") {
							tbDescription.Text = "Überprüft die Funktionalität eines IMAP Servers.";
						}
						if (str == "10") {
							tbDescription.Text = "Überprüft die Funktionalität eines POP3 Servers.";
						}
						if (str == "11") {
							tbDescription.Text = "Überprüft die Funktionalität eines FTP Servers.";
						}
						if (str == "12") {
							tbDescription.Text = "Überprüft die Verfügbarkeit eines TCP Ports.";
						}
						if (str == "13") {
							tbDescription.Text = "Überprüft die Verfügbarkeit eines UDP Ports.";
						}
						if (str == "14") {
							tbDescription.Text = "Überprüft die Verfügbarkeit eines Computers.";
						}
						if (str == "15") {
							tbDescription.Text = "Überprüft die Verfügbarkeit einer Microsoft SQL Server Datenbank.";
						}
						if (str == "16") {
							tbDescription.Text = "Überprüft die Verfügbarkeit einer MySQL Datenbank.";
						}
						if (str == "17") {
							tbDescription.Text = "Überprüft die Verfügbarkeit einer ODBC Datenbank.";
						}
						if (str == "18") {
							tbDescription.Text = "Überprüft die Funktionalität eines DNS Servers.";
						}
						if (str == "19") {
							tbDescription.Text = "Überprüft den Rückgabewert eines .Net Scripts.";
						}
						if (str == "20") {
							tbDescription.Text = "Überprüft verschiedene Eigenschaften von Verzeichnissen.";
						}
						if (str == "21") {
							tbDescription.Text = "Überprüft die Verfügbarkeit von ISDN Controllern.";
						}
						if (str == "22") {
							tbDescription.Text = "Überprüft die Prozessorauslastung.";
						}
						if (str == "23") {
							tbDescription.Text = "Überprüft den vorhandenden freien Arbeitsspeicher.";
						}
						if (str == "24") {
							tbDescription.Text = "Überprüft Server durch eine Verbindung auf den festgelegten Port über TCP/IP.";
						}
						if (str == "25") {
							tbDescription.Text = "Überprüft bestimmte Variablen auf Rechnern oder Geräten per SNMP GET.";
						}
						if (str == "26") {
							tbDescription.Text = "Überprüft Temperatur und Luftfeuchtigkeit mit Hilfe eines USB Sensors.";
						}
						if (str == "27") {
							tbDescription.Text = "Überprüft den Status eines Druckers.";
						}
						if (str == "28") {
							tbDescription.Text = "Überprüft die Funktionalität von E-Mail Diensten.";
						}
						if (str == "29") {
							tbDescription.Text = "Überprüft entweder then Exit Code, oder die Kommandozeilenausgabe einer Konsolenanwendung.";
						}
						if (str == "30") {
							tbDescription.Text = "Überprüft die Verfügbarkeit einer Oracle Datenbank.";
						}
						if (str == "31") {
							tbDescription.Text = "Vergleicht die lokale Systemzeit, mit dem Zeitstempel eines NTP Servers.";
						}
						if (str == "100") {
							tbDescription.Text = "Windows Betriebssystem Überprüfungen";
						}
						if (str == "101") {
							tbDescription.Text = "Netzwerk/Internet Überprüfungen";
						}
						if (str == "102") {
							tbDescription.Text = "Datenbank Überprüfungen";
						}
						if (str == "103") {
							tbDescription.Text = "Sonstige Überprüfungen";
						}
					}
				}
			}
			catch (Exception) {
				// Any failure during lookup, whether from Config or a missing Tag, leaves an empty
				// description instead of stale text.
				tbDescription.Text = string.Empty;
			}
		}

		private void openForm()
		{
			// Group nodes (100 to 103) are rejected. Confirming while a group is selected
			// therefore does nothing, and the dialog stays open.
			if (tcChecks.SelectedNode != null && tcChecks.SelectedNode.Tag.ToString() != "100" && tcChecks.SelectedNode.Tag.ToString() != "101" && tcChecks.SelectedNode.Tag.ToString() != "102" && tcChecks.SelectedNode.Tag.ToString() != "103") {
				frmResource frmNewRes = new frmResource();
				frmNewRes.selectedServerHostname = this.selectedServerHostname;
				// The string Tag is parsed to the numeric resource type; for example, the TCP/IP
				// node's "24" becomes 24.
				frmNewRes.ResourceType = Convert.ToInt32(tcChecks.SelectedNode.Tag);
				// The numeric code is also translated into a type keyword; for example, Tag "24"
				// gives ObjType "TCP" and Tag "26" gives "SENSOR". Checked case by case, every
				// leaf Tag defined in InitializeComponent has a matching branch here, so a new
				// tree node needs a new branch as well.
				if (tcChecks.SelectedNode.Tag.ToString() == "17") {
					frmNewRes.ObjType = "ODBC";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "16") {
					frmNewRes.ObjType = "MYSQL";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "15") {
					frmNewRes.ObjType = "MSSQL";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "14") {
					frmNewRes.ObjType = "PING";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "11") {
					frmNewRes.ObjType = "FTP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "9") {
					frmNewRes.ObjType = "IMAP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "8") {
					frmNewRes.ObjType = "SMTP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "7") {
					frmNewRes.ObjType = "POP3";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "6") {
					frmNewRes.ObjType = "HTTP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "5") {
					frmNewRes.ObjType = "SERVICE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "4") {
					frmNewRes.ObjType = "PROCESS";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "3") {
					frmNewRes.ObjType = "FILE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "2") {
					frmNewRes.ObjType = "EVENTLOG";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "1") {
					frmNewRes.ObjType = "DRIVE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "19") {
					frmNewRes.ObjType = "SCRIPT";
				}

				if (tcChecks.SelectedNode.Tag.ToString() == "20") {
					frmNewRes.ObjType = "DIRECTORY";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "21") {
					frmNewRes.ObjType = "ISDN";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "22") {
					frmNewRes.ObjType = "CPU";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "23") {
					frmNewRes.ObjType = "RAM";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "24") {
					frmNewRes.ObjType = "TCP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "25") {
					frmNewRes.ObjType = "SNMP";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "26") {
					frmNewRes.ObjType = "SENSOR";
				}

				if (tcChecks.SelectedNode.Tag.ToString() == "27") {
					frmNewRes.ObjType = "PRINTER";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "28") {
					frmNewRes.ObjType = "EMAILROUTE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "29") {
					frmNewRes.ObjType = "EXITCODE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "30") {
					frmNewRes.ObjType = "ORACLE";
				}
				if (tcChecks.SelectedNode.Tag.ToString() == "31") {
					frmNewRes.ObjType = "NTP";
				}

				// The editor is flagged as creating a new resource rather than editing one, and it
				// is tied to this dialog's serverId.
				frmNewRes.isEdit = false;
				frmNewRes.isNew = true;
				frmNewRes.selectedServer = this.serverId;
				// ShowDialog blocks until the editor closes, so RestartEngine can be read from it
				// on the next line.
				frmNewRes.ShowDialog();
				// The editor's flag is passed on, so whoever opened this dialog can read
				// RestartEngine after its own ShowDialog returns.
				RestartEngine = frmNewRes.RestartEngine;

				// This closes the form (a modal form ended by hiding leaves the console's window
				// disabled under Mono). DoEvents pumps pending window messages so the close takes
				// effect before control returns.
				this.Close();
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Double-clicking a group node also toggles its expansion in the TreeView. openForm
		/// ignores group codes, so only leaf nodes open an editor.
		/// </summary>
		void tcChecks_DoubleClick(object sender, EventArgs e)
		{
			openForm();
		}

		/// <summary>
		/// OK has no DialogResult assigned, so the dialog stays open until openForm closes it after
		/// a leaf has been handled.
		/// </summary>
		void btnOK_Click(object sender, EventArgs e)
		{
			openForm();
		}

		void btnHelp_Click(object sender, EventArgs e)
		{
			// Opens the help topic registered under this key; the same button serves every check
			// type.
			SICore.ShowHelpTopic("Ueberwachung");
		}

		/// <summary>
		/// This handler is subscribed to tbDescription.TextChanged in InitializeComponent. Removing
		/// it means removing that subscription too, or the designer file will not compile.
		/// </summary>
		void tbDescription_TextChanged(object sender, EventArgs e)
		{
			
		}
	}
}
