/*
 * Lets the user choose where the journal is stored (the internal Access file, MS SQL Server or
 * MySQL), enter connection data, test connections, create or reset the chosen database, and save
 * the choice. Load reads a Config, replaces captions with resource strings, checks the matching
 * radio button and shows its panel; the radio handlers then swap panels, and OK copies every
 * control back into a new Config and writes it. The per-backend buttons use the text boxes as they
 * currently are, not the saved settings, so a connection can be tested before it is saved. Message
 * texts are English when the app language is English and German otherwise.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using System.Resources;

namespace ServerInspector
{
	public partial class frmConfigureDatabase : Form
	{
        /// <summary>
        /// Looks up captions by key from the "ServerInspector.ServerInspector" resources of the
        /// running assembly; Load depends on it, so it must exist before the form is shown.
        /// </summary>
        ResourceManager m_ResourceManager;
		public frmConfigureDatabase()
        {
            InitializeComponent();
            // Created in the constructor, which runs before the Load event that first reads it.
            m_ResourceManager = new ResourceManager("ServerInspector.ServerInspector", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Closes without calling Write, so nothing typed is saved; the designer also makes this
		/// button the form's CancelButton, so Escape reaches the same path.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Dialog abbrechen
			Close ();
		}



		/// <summary>
		/// Builds a fresh Config from the controls and persists it. The three radio buttons share
		/// one group box, so only one of the three Use flags is true. Host, user and password for
		/// both SQL Server and MySQL are saved whichever backend is selected.
		/// </summary>
		private void Write ()
		{
			Config oConfig = new Config ();
			oConfig.UseMSAccessDatabase = rbAccess.Checked;
			oConfig.UseMsSQLDatabase = rbSQLServer.Checked;
			oConfig.UseMSAccessDatabase = rbAccess.Checked;
			oConfig.UseMySQLDatabase = rbMySql.Checked;
			oConfig.SqlServerHost = tbHost.Text;
			oConfig.SqlServerUserName = tbUsername.Text;
			oConfig.SqlServerPassword = tbPassword.Text;
			oConfig.MySqlServerHost = tbMySqlHost.Text;
			oConfig.MySqlServerPassword = tbMySqlPassword.Text;
			oConfig.MySqlServerUserName = tbMySqlUsername.Text;
			// The deactivate flag is stored independently of the backend choice, so a backend and
			// its credentials stay saved while the journal is switched off.
			oConfig.DeactivateDatabase = cbDeactivateDB.Checked;
			oConfig.Write ();
		}

		/// <summary>
		/// Saves before closing; the fields are not checked, so empty hosts or failing credentials
		/// are saved as entered.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Write ();
			Close();
		}

		/// <summary>
		/// The three panels lie on top of each other in the same area of the group box, so each
		/// radio handler makes exactly one of them visible.
		/// </summary>
		private void rbAccess_CheckedChanged(object sender, System.EventArgs e)
		{
			pnlAccess.Visible = true;
			pnlSQLServer.Visible = false;
			pnlMySql.Visible = false;
		}

		/// <summary>
		/// Load order: captions first, then the radio selection, then the field values, then panel
		/// visibility.
		/// </summary>
		private void frmConfigureDatabase_Load(object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

            // Set Text
            btnCancel.Text = m_ResourceManager.GetString("Cancel");
            btnHelp.Text = m_ResourceManager.GetString("Help");
            gbConfiguration.Text = m_ResourceManager.GetString("Configuration");
            lblHeadline.Text = m_ResourceManager.GetString("DatabaseConfiguration");
            lblSubHeadline.Text = m_ResourceManager.GetString("DatabaseConfigurationSub");
            btnMsSqlResetDB.Text = m_ResourceManager.GetString("ResetDatabase");
            btnMySqlResetDB.Text = m_ResourceManager.GetString("ResetDatabase");
            MSAccessResetDB.Text = m_ResourceManager.GetString("ResetDatabase");
            // The colon is appended here, so the resource value holds only the bare word.
            lblMsSqlUsername.Text = m_ResourceManager.GetString("Username") + ":";
            lblMySqlUsername.Text = m_ResourceManager.GetString("Username") + ":";
            lblMsSqlPassword.Text = m_ResourceManager.GetString("Password") + ":";
            lblMySqlPassword.Text = m_ResourceManager.GetString("Password") + ":";
            btnMySqlCreateDB.Text = m_ResourceManager.GetString("CreateDatabase");
            btnMsSqlCreateDB.Text = m_ResourceManager.GetString("CreateDatabase");
            btnMsSqlCheckConnection.Text = m_ResourceManager.GetString("CheckConnection");
            btnMySqlCheckConnection.Text = m_ResourceManager.GetString("CheckConnection");
            lblDatabaseToUse.Text = m_ResourceManager.GetString("DatabaseToUse");
            lblDatabaseCfgText1.Text = m_ResourceManager.GetString("lblDatabaseCfgText1");
            lblDatabaseCfgText3.Text = m_ResourceManager.GetString("lblDatabaseCfgText3");
            rbAccess.Text = m_ResourceManager.GetString("InternalDB");
            // The OK button and the two server radio buttons keep their designer captions; only
            // the controls listed here are localized.
            cbDeactivateDB.Text = m_ResourceManager.GetString("DeactivateJournalDatabase");
            
            // Ggf. active Option setzen
			if (oConfig.UseMSAccessDatabase)
				rbAccess.Checked = true;
			else if (oConfig.UseMsSQLDatabase)
				rbSQLServer.Checked = true;
			else rbMySql.Checked = true;

			// SQL Server Einstellungen
			tbHost.Text = oConfig.SqlServerHost;
			tbUsername.Text = oConfig.SqlServerUserName;
			tbPassword.Text = oConfig.SqlServerPassword;

			// MySql Settings
			tbMySqlUsername.Text = oConfig.MySqlServerUserName;
			tbMySqlPassword.Text = oConfig.MySqlServerPassword;
			tbMySqlHost.Text = oConfig.MySqlServerHost;

			// Deative database
			cbDeactivateDB.Checked = oConfig.DeactivateDatabase;

			// Setting Checked above does not always switch panels: rbAccess is already checked by
			// the designer, so checking it again raises no CheckedChanged and all three panels
			// would stay visible. This block sets visibility explicitly from the config. Because
			// the fallback is the else branch, a config with every Use flag false shows MySQL.
			if (oConfig.UseMSAccessDatabase)
			{
				pnlAccess.Visible = true;
				pnlSQLServer.Visible = false;
				pnlMySql.Visible = false;
			}
			else if (oConfig.UseMsSQLDatabase)
			{
				pnlAccess.Visible = false;
				pnlSQLServer.Visible = true;
				pnlMySql.Visible = false;
			}
			else
			{
				pnlAccess.Visible = false;
				pnlSQLServer.Visible = false;
				pnlMySql.Visible = true;
			}
		}

		/// <summary>
		/// Asks for confirmation and then empties the SQL Server journal through Log.ClearMSSqlDB,
		/// using the host and credentials currently typed in, not the saved ones. Answering No
		/// changes nothing.
		/// </summary>
		private void btnMsSqlResetDB_Click(object sender, System.EventArgs e)
		{
			Log oLog = new Log ();
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			string strQuestionText = String.Empty;
			// Both values are cast to int and compared; every language other than English gets the
			// German texts.
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Database has been reset.";
				strErrorText = "Can not reset database.";
				strQuestionText = "Do you really want to delete all entries?";
			}
			else
			{
				strInfoText = "Datenbank wurde zurückgesetzt.";
				strErrorText = "Datenbank konnte nicht zurückgesetzt werden.";
				strQuestionText = "Beachten Sie das Daten endgültig gelöscht werden." + Environment.NewLine + "Möchten Sie wirklich alle Einträge löschen?";
			}

			if (MessageBox.Show (strQuestionText,
				"Information",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				if (oLog.ClearMSSqlDB (tbHost.Text, tbUsername.Text, tbPassword.Text))
				{
					MessageBox.Show (strInfoText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show (strErrorText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Tests the typed SQL Server values through SICore.CheckMSSQLConnection and reports
		/// success or failure; the Config here is only read for the language.
		/// </summary>
		private void btnMsSqlCheckConnection_Click(object sender, System.EventArgs e)
		{
			Log oLog = new Log ();
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Connection successfully established.";
				strErrorText = "Can not connect to database.";
			}
			else
			{
				strInfoText = "Verbindung erfolgreich.";
				strErrorText = "Es konnte keine Verbindung hergestellt werden.";
			}

			// Verbindung testen
			if (SICore.CheckMSSQLConnection (tbHost.Text, tbUsername.Text, tbPassword.Text, String.Empty))
			{
				MessageBox.Show (strInfoText,
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show (strErrorText,
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs two steps in order: CreateMSSQLDatabase, then CreateMSSQLTables. If the first fails
		/// (for example, because a database named ServerInspector already exists), its exception
		/// message is shown and the table script is not run. The success message appears only when
		/// both steps return true.
		/// </summary>
		private void btnMsSqlCreateDB_Click(object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Database successfully created.";
			}
			else
			{
				strInfoText = "Datenbank wurde erstellt.";
			}

			// Datenbank anlegen
			if (CreateMSSQLDatabase ())
			{
				// Table anlegen
				if (CreateMSSQLTables ())
				{
					MessageBox.Show (strInfoText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Connects to master with the typed credentials and runs the whole script from
		/// misc\Create_Table_Checks.sql as a single command; because the connection targets master,
		/// the script itself decides which database receives the tables. It returns false and shows
		/// the exception text if opening or executing fails.
		/// </summary>
		public bool CreateMSSQLTables ()
		{
			bool boolValue = true;

			// Verbindungsstring erstellen
			System.Data.SqlClient.SqlConnection oConnection = new System.Data.SqlClient.SqlConnection();
			oConnection.ConnectionString = "SERVER = " + tbHost.Text + "; " +
				"DATABASE = master; " +
				"User ID = " + tbUsername.Text + "; " +
				"Pwd = " + tbPassword.Text;

			// SQL Befehl lesen
			string strSQL;
			// The script is read outside the try block, so a missing or unreadable file raises an
			// exception out of this method instead of making it return false.
			System.IO.StreamReader oSR = new System.IO.StreamReader (SICore.getBasePath () + @"misc\Create_Table_Checks.sql");
			strSQL = oSR.ReadToEnd ();
			oSR.Close ();

			System.Data.SqlClient.SqlCommand oCommand = new System.Data.SqlClient.SqlCommand (strSQL, oConnection);

			try
			{
				oConnection.Open ();
				oCommand.ExecuteNonQuery ();
			}
			catch (Exception ex)
			{
				boolValue = false;
				System.Windows.Forms.MessageBox.Show (ex.Message,
					"Information",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
			}
			finally
			{
				// Runs on success and on failure, so the connection is released even when Open or
				// ExecuteNonQuery threw.
				oConnection.Close ();
			}

			return boolValue;
		}

		/// <summary>
		/// Issues a fixed CREATE DATABASE for the name ServerInspector against master; any server
		/// error, including an existing database or missing permission, becomes a false result plus
		/// a message box.
		/// </summary>
		private bool CreateMSSQLDatabase ()
		{
			bool boolValue = true;

			// Verbindungsstring erstellen
			System.Data.SqlClient.SqlConnection oConnection = new System.Data.SqlClient.SqlConnection();
			oConnection.ConnectionString = "SERVER = " + tbHost.Text + "; " +
				"DATABASE = master; " +
				"User ID = " + tbUsername.Text + "; " +
				"Pwd = " + tbPassword.Text;

			// SQL-Befehl
			string strSQL = "CREATE DATABASE ServerInspector";
			System.Data.SqlClient.SqlCommand oCommand = new System.Data.SqlClient.SqlCommand (strSQL, oConnection);

			try
			{
				oConnection.Open ();
				oCommand.ExecuteNonQuery ();
			}
			catch (Exception ex)
			{
				boolValue = false;
				System.Windows.Forms.MessageBox.Show (ex.Message,
					"Information",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
			}
			finally
			{
				oConnection.Close ();
			}

			return boolValue;
		}

		/// <summary>
		/// Same flow as the SQL Server check, using the MySQL text boxes and
		/// SICore.CheckMySQLConnection.
		/// </summary>
		private void btnMySqlCheckConnection_Click(object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Connection successfully established.";
				strErrorText = "Can not connect to database.";
			}
			else
			{
				strInfoText = "Verbindung erfolgreich.";
				strErrorText = "Es konnte keine Verbindung hergestellt werden.";
			}

			// Verbindung testen
			if (SICore.CheckMySQLConnection (tbMySqlHost.Text, tbMySqlUsername.Text, tbMySqlPassword.Text))
			{
				MessageBox.Show (strInfoText,
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show (strErrorText,
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Confirms, then clears the MySQL journal through Log.ClearMySqlDB with the typed values;
		/// here the Log is created only after the user answers Yes.
		/// </summary>
		private void btnMySqlResetDB_Click (object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			string strQuestionText = String.Empty;
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Database has been reset.";
				strErrorText = "Can not reset database.";
				strQuestionText = "Do you really want to delete all entries?";
			}
			else
			{
				strInfoText = "Datenbank wurde zurückgesetzt.";
				strErrorText = "Datenbank konnte nicht zurückgesetzt werden.";
				strQuestionText = "Beachten Sie das die Daten endgültig gelöscht werden." + Environment.NewLine + "Möchten Sie wirklich alle Einträge löschen?";
			}

			if (MessageBox.Show (strQuestionText,
				"Information",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				Log oLog = new Log ();
				if (oLog.ClearMySqlDB (tbMySqlHost.Text, tbMySqlUsername.Text, tbMySqlPassword.Text))
				{
					MessageBox.Show (strInfoText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show (strErrorText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// CheckedChanged also fires when a button becomes unchecked, and this handler does not
		/// test Checked.
		/// </summary>
		private void rbSQLServer_CheckedChanged(object sender, System.EventArgs e)
		{
			pnlAccess.Visible = false;
			pnlSQLServer.Visible = true;
			pnlMySql.Visible = false;
		}

		private void rbMySql_CheckedChanged(object sender, System.EventArgs e)
		{
			pnlAccess.Visible = false;
			pnlSQLServer.Visible = false;
			pnlMySql.Visible = true;
		}

		/// <summary>
		/// Unlike the SQL Server path, this creates database and tables in one step: it connects
		/// without naming a database and runs all of misc\CreateMySqlDB.sql as one command.
		/// </summary>
		private void btnMySqlCreateDB_Click(object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;

			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Database successfully created.";
			}
			else
			{
				strInfoText = "Datenbank wurde erstellt.";
			}

			bool boolValue = true;

			// Verbindungsstring erstellen
			MySql.Data.MySqlClient.MySqlConnection oConnection = new MySql.Data.MySqlClient.MySqlConnection();
			oConnection.ConnectionString = "Server=" + tbMySqlHost.Text + ";" +
				"Uid=" + tbMySqlUsername.Text + ";" +
				"Pwd=" + tbMySqlPassword.Text + ";";

			// SQL Befehl lesen
			string strSQL;
			// As with the SQL Server script, a missing file throws here, before the try block.
			System.IO.StreamReader oSR = new System.IO.StreamReader (SICore.getBasePath () + @"misc\CreateMySqlDB.sql");
			strSQL = oSR.ReadToEnd ();
			oSR.Close ();

			MySql.Data.MySqlClient.MySqlCommand oCommand = new MySql.Data.MySqlClient.MySqlCommand (strSQL, oConnection);
			try
			{
				oConnection.Open ();
				oCommand.ExecuteNonQuery ();
			}
			catch (Exception ex)
			{
				boolValue = false;
				System.Windows.Forms.MessageBox.Show (ex.Message,
					"Information",
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
			}
			finally
			{
				oConnection.Close ();
			}

			// The success message is shown only when neither Open nor ExecuteNonQuery threw; on
			// failure, only the exception text was shown.
			if (boolValue)
			{
				MessageBox.Show (strInfoText,
					"Information",
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Resets the internal database by overwriting the working copy db\Checks.mdb in the local
		/// application data folder with the template misc\Checks.mdb from the base path. No
		/// database connection is involved.
		/// </summary>
		private void MSAccessResetDB_Click (object sender, System.EventArgs e)
		{
			// Config lesen
			Config oConfig = new Config ();

			string strInfoText = String.Empty;
			string strErrorText = String.Empty;
			string strQuestionText = String.Empty;
			if ((int) oConfig.GetAppLanguage () == (int) ApplicationLanguage.AlEnglish)
			{
				strInfoText = "Database has been reset.";
				strErrorText = "Can not reset database.";
				strQuestionText = "Do you really want to delete all entries?";
			}
			else
			{
				strInfoText = "Datenbank wurde zurückgesetzt.";
				strErrorText = "Datenbank konnte nicht zurückgesetzt werden.";
				strQuestionText = "Beachten Sie das die Daten endgültig gelöscht werden." + Environment.NewLine + "Möchten Sie wirklich alle Einträge löschen?";
			}

			if (MessageBox.Show (strQuestionText,
				"Information",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				bool boolValue = true;

				// Template wiederherstellen
				try
				{
					string strSourceFilename = String.Empty;
					string strDestFilename = String.Empty;
					// The paths are joined by plain concatenation, so getBasePath and
					// GetLocalApplicationDataDirectory must return paths that end in a separator.
					strSourceFilename = SICore.getBasePath () + @"misc\Checks.mdb";
					strDestFilename = SICore.GetLocalApplicationDataDirectory () + @"db\" + "Checks.mdb";
					// Passing true allows overwriting the existing file. A missing template, a
					// missing db folder or a file held open elsewhere throws, and the bare catch
					// turns any of these into the error message.
					System.IO.File.Copy (strSourceFilename, strDestFilename, true);
				}
				catch
				{
					boolValue = false;
				}

				if (boolValue)
				{
					MessageBox.Show (strInfoText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show (strErrorText,
						"Information",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Opens the help under the fixed topic key "JournalDatenbank" through SICore.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			SICore.ShowHelpTopic ("JournalDatenbank");
		}

	}
}
