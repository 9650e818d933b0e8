/*
 * Writes short activity messages to a log table and records check results in whichever database
 * the configuration selects: SQL Server, MySQL or an Access file. Each WriteLogEntry* helper
 * builds one message line and passes it to WriteLogEntry. Some lines use resource strings, which
 * resolve against the UI culture the constructor sets on the current thread. WriteLogEntry
 * shortens the line, stamps it with the time and inserts it through OleDb. Insert reads Config and
 * routes a check result to one of the Insert*Entry methods, while the Check* and Clear* methods
 * test or empty a target database and report the outcome as a bool. Every database method opens
 * its own connection per call and logs, then swallows, any exception through SICore.WriteDebugLog.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;


namespace ServerInspector
{
	class Log
	{
		/// <summary>
		/// The Log_* keys are looked up here. GetString without a culture argument resolves against
		/// Thread.CurrentUICulture, so the language set in the constructor decides which
		/// translation each message gets.
		/// </summary>
		ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", Assembly.GetExecutingAssembly());
		System.Globalization.CultureInfo m_EnglishCulture = new System.Globalization.CultureInfo("en-US");
		System.Globalization.CultureInfo m_GermanCulture = new System.Globalization.CultureInfo("de-DE");


		/// <summary>
		/// Setting CurrentUICulture changes the whole current thread, not just this instance, so it
		/// also affects later resource lookups by other code on that thread. Any Language value
		/// other than English, including an unrecognised one, falls through to German.
		/// </summary>
		public Log()
		{
			Config _Config = new Config();

			//sprache bestimmen
			switch (_Config.GetAppLanguage())
			{
				case Config.Language.English:
					System.Threading.Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
					break;

				case Config.Language.German:
					System.Threading.Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
					break;

				default:
					System.Threading.Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
					break;
			}
		}

		public void WriteLogEntryFile(string Filename, string Servername)
		{
			string LogEntry;

			// Most helpers follow the pattern "<label> <subject> - <host>". For example,
			// WriteLogEntryFile("a.txt", "srv1") logs the Log_File text, then " a.txt - srv1".
			LogEntry = m_ResourceManager.GetString("Log_File") + " " + Filename + " - " + Servername;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryEventLog(string Servername, string EventLog)
		{
			string LogEntry;

			LogEntry = "EventLog " + EventLog + " - " + Servername;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntrySMTP(string Hostname)
		{
			string LogEntry;

			LogEntry = "SMTP Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryMySql(string Hostname)
		{
			string LogEntry;

			LogEntry = "MySQL Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryIMAP(string Hostname)
		{
			string LogEntry;

			LogEntry = "IMAP Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryFTP(string Hostname)
		{
			string LogEntry;

			LogEntry = "FTP Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryODBC(string Hostname, string DataSourceName)
		{
			string LogEntry;

			LogEntry = "ODBC Datasource " + DataSourceName + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryMSSQL(string Hostname)
		{
			string LogEntry;

			LogEntry = "MS SQL Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryOracle(string Hostname)
		{
			string LogEntry;

			LogEntry = "Oracle - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryRAM(string Hostname, string FreeRAM, string FreeRAMUnit)
		{
			string LogEntry;

			// Free RAM and its unit arrive as ready-made strings and are joined without
			// formatting. For example, "512" and "MB" give "<Log_RAM text> 512 MB - host".
			LogEntry = m_ResourceManager.GetString("Log_RAM") + " " + FreeRAM + " " + FreeRAMUnit + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntrySNMP(string Hostname, string OID)
		{
			string LogEntry;

			LogEntry = "SNMP " + OID + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryTCP(string Hostname, string Port)
		{
			string LogEntry;

			LogEntry = "TCP Port " + Port + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntrySensor(string Hostname, int Temperature, int Humidity)
		{
			string LogEntry;

			// Temperature 23, humidity 40 and host "h1" produce "<Log_Temperature text>: 23°C
			// <Log_Humidity text>: 40% - h1". The unit suffixes are fixed and not localised.
			LogEntry = m_ResourceManager.GetString("Log_Temperature") + ": " + Temperature.ToString() + "°C " + m_ResourceManager.GetString("Log_Humidity") + ": " + Humidity.ToString() + "% - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryCPU(string Hostname, string MaxCPUUsage)
		{
			string LogEntry;

			// MaxCPUUsage is appended as text with a literal "%" after it, so the caller passes
			// only the number.
			LogEntry = m_ResourceManager.GetString("Log_CPUOver") + " " + MaxCPUUsage + "% - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryScript(string Hostname, string Script)
		{
			string LogEntry;

			LogEntry = "Script " + Script + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryDirectory(string DirectoryPath)
		{
			string LogEntry;

			LogEntry = m_ResourceManager.GetString("Log_Directory") + " - " + DirectoryPath;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryPOP3(string Hostname)
		{
			string LogEntry;

			LogEntry = "POP3 Server - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryISDN(string Hostname)
		{
			string LogEntry;

			LogEntry = "ISDN Controller - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryPing(string Hostname)
		{
			string LogEntry;

			LogEntry = "Ping - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryHTTP(string URL)
		{
			string LogEntry;

			// Unlike the other helpers, this one has no " - host" suffix, because the URL already
			// identifies the target.
			LogEntry = "HTTP " + URL;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryEMailRoute(string Mailerserver)
		{
			string LogEntry;

			LogEntry = m_ResourceManager.GetString("Log_EmailRoute") + " " + Mailerserver;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryPrinter(string Printer, string Hostname)
		{
			string LogEntry;

			LogEntry = m_ResourceManager.GetString("Log_Printer") + ": " + Printer + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryExitCode(string Exe)
		{
			string LogEntry;

			LogEntry = "Exit Code: " + Exe;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryDrive(string Drivename, string Hostname)
		{
			string LogEntry;

			// A drive entry has no label at all, only the drive name and the host.
			LogEntry = Drivename + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryProcess(string Servicename, string Hostname)
		{
			string LogEntry;

			LogEntry = m_ResourceManager.GetString("Log_Process") + " " + Servicename + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntryService(string Servicename, string Hostname)
		{
			string LogEntry;

			LogEntry = m_ResourceManager.GetString("Log_Service") + " " + Servicename + " - " + Hostname;

			WriteLogEntry(LogEntry);
		}

		public void WriteLogEntry(string LogEntry)
		{
			// Messages are capped at 250 characters before insert. A 300-character message keeps
			// its first 250 characters and the rest is dropped without notice.
			if(LogEntry.Length > 250)
				LogEntry = LogEntry.Substring(0, 250);

			try
			{
				// The log database location comes from SICore and is separate from the Checks.mdb
				// path that the Access methods build themselves.
				string ConnectionString = SICore.getLogMDBConnectionString();

				using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConnectionString))
				{
					System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand();


					string CheckTime;

					// Parts of the time stamp are not zero-padded, so a time of 9:07:04 is stored
					// as "9:7:4". The value is a plain string, not a date parameter.
					CheckTime = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString() + "-" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour.ToString() + ":" + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();

					// OleDb binds "?" placeholders by position and ignores parameter names, so the
					// AddWithValue calls must stay in column order: time first, then message.
					Cmd.CommandText = "INSERT INTO Log (CheckTime,Log) VALUES (?,?);";
					Cmd.Parameters.AddWithValue("?", CheckTime);
					Cmd.Parameters.AddWithValue("?", (object)LogEntry ?? DBNull.Value);
					Cmd.Connection = Conn;

					Conn.Open();
					Cmd.ExecuteNonQuery();
					Conn.Close();
				}
			}
			catch (Exception ex)
			{
				// Logging failures never reach the caller. A log line that cannot be written is
				// recorded only in the debug log.
				SICore.WriteDebugLog("WriteLogEntry - ", ex);
			}
		}


        public bool CheckMSSqlConnection(string Host, string Username, string Password)
        {
            bool returnValue = true;

            try
            {
                // No Database is named, so success only shows that the server accepts this login,
                // not that the ServerInspector database exists.
                string ConnectionString = "Server=" + Host + ";User ID=" + Username + ";Password=" + Password + ";";

                using (System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(ConnectionString))
                {
                    Conn.Open();
                    Conn.Close();
                }
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("CheckMSSqlConnection - ", ex);

                // Any exception, whether from a bad host, wrong credentials or a timeout, turns
                // into false. The cause is visible only in the debug log.
                returnValue = false;
            }

            return returnValue;
        }


        public bool ClearMSSqlDB(string Host, string Username, string Password)
        {
            bool returnValue = true;

            try
            {
                // This targets the ServerInspector database. TRUNCATE removes every row of Checks
                // at once and does not delete them one by one.
                string ConnectionString = "Server=" + Host + ";Database=ServerInspector;User ID=" + Username + ";Password=" + Password + ";Trusted_Connection=False;";

                using (System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(ConnectionString))
                {

                    System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();

                    Cmd.CommandText = "TRUNCATE TABLE Checks";
                    Cmd.Connection = Conn;

                    Conn.Open();
                    Cmd.ExecuteNonQuery();
                    Conn.Close();
                }
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("ClearMSSqlDB - ", ex);

                returnValue = false;
            }

            return returnValue;
        }

        public void InsertMSSqlEntry(string CheckType, string Resource, string Server, string Status, string ResourceID, string Description, string ErrorMessage)
        {
            try
            {
                // Config is read on every call, so host and credential changes take effect on the
                // next insert without restarting.
                Config Cfg = new Config();

                string ConnectionString = "Server=" + Cfg.SqlServerHost + ";Database=ServerInspector;User ID=" + Cfg.SqlServerUserName + ";Password=" + Cfg.SqlServerPassword + ";Trusted_Connection=False;";

                using (System.Data.SqlClient.SqlConnection Conn = new System.Data.SqlClient.SqlConnection(ConnectionString))
                {

                    System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();

                    // Parameters are bound by name, so the order of the Add calls below does not
                    // need to match the column list.
                    Cmd.CommandText = "INSERT INTO Checks (ServerId,ServerName,Type,Resource,Server,CheckTime,Status,ResourceID,Description,ErrorMessage) VALUES (@ServerId,@ServerName,@Type,@Resource,@Server,@CheckTime,@Status,@ResourceID,@Description,@ErrorMessage)";

                    Cmd.Parameters.Add("@ServerId", System.Data.SqlDbType.VarChar, 255);
                    // ServerId and ServerName identify the machine that ran the check, apart from
                    // the Server argument, which names the checked target.
                    Cmd.Parameters["@ServerId"].Value = SICore.GetUniqueServerId();

                    Cmd.Parameters.Add("@ServerName", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@ServerName"].Value = System.Environment.MachineName;

                    Cmd.Parameters.Add("@Type", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@Type"].Value = CheckType;

                    Cmd.Parameters.Add("@Resource", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@Resource"].Value = Resource;

                    Cmd.Parameters.Add("@ResourceID", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@ResourceID"].Value = ResourceID;

                    Cmd.Parameters.Add("@Server", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@Server"].Value = Server;

                    // CheckTime is this machine's local clock. The MySQL and Access paths use the
                    // database's NOW() instead.
                    Cmd.Parameters.Add("@CheckTime", System.Data.SqlDbType.DateTime, 8);
                    Cmd.Parameters["@CheckTime"].Value = System.DateTime.Now;

                    Cmd.Parameters.Add("@Status", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@Status"].Value = Status;

                    Cmd.Parameters.Add("@Description", System.Data.SqlDbType.VarChar, 255);
                    Cmd.Parameters["@Description"].Value = Description;

                    // ErrorMessage is Text with no size, so unlike the VarChar(255) columns above
                    // it is not limited to 255 characters.
                    Cmd.Parameters.Add("@ErrorMessage", System.Data.SqlDbType.Text);
                    Cmd.Parameters["@ErrorMessage"].Value = ErrorMessage;

                    Cmd.Connection = Conn;

                    Conn.Open();
                    Cmd.ExecuteNonQuery();
                    Conn.Close();
                }
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("InsertMSSqlEntry - ", ex);
            }
        }


		/// <summary>
		/// Only one target receives the result, chosen in this order: MS SQL, then MySQL, then
		/// Access. If none is enabled, nothing is written and no error is raised. The Access path
		/// gets ServerDescription instead of ErrorMessage. Note that InsertAccessEntry takes
		/// ResourceId before Server while the SQL methods take Server before ResourceId.
		/// </summary>
		public void Insert(string CheckType, string Resource, string ResourceId, string Server, string Status, string Description, string ErrorMessage, string ServerDescription)
		{
			Config Cfg = new Config();

			if (Cfg.UseMsSQLDatabase)
			{
				InsertMSSqlEntry(CheckType, Resource, Server, Status, ResourceId, Description, ErrorMessage);
			}
			else if (Cfg.UseMySQLDatabase)
			{
				InsertMySqlEntry(CheckType, Resource, Server, Status, ResourceId, Description, ErrorMessage);
			}
			else if (Cfg.UseMSAccessDatabase)
			{
				InsertAccessEntry(CheckType, Resource, ResourceId, Server, Status, Description, ServerDescription);
			}

		}

		public void InsertAccessEntry(string CheckType, string Resource, string ResourceId, string Server, string Status, string Description, string ServerDescription)
		{
			try
			{
				// The Access file is always Checks.mdb in a db subfolder under SICore's local
				// application data directory. The same path is used by CheckAccessConnection.
				string MDBPath = SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb";
				string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MDBPath + ";User Id=admin;Password=;";

				using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConnectionString))
				{
					System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand();

					// CheckTime comes from NOW() in the SQL text, so seven positional parameters
					// fill eight columns. Their order must match the remaining columns exactly.
					// Null arguments become DBNull so that a missing value is stored as NULL.
					Cmd.CommandText = "INSERT INTO checks (Type,Resource,Server,CheckTime,Status,ResourceID,Description,ServerDescription) VALUES (?,?,?,NOW(),?,?,?,?);";
					Cmd.Parameters.AddWithValue("?", (object)CheckType ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)Resource ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)Server ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)Status ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)ResourceId ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)Description ?? DBNull.Value);
					Cmd.Parameters.AddWithValue("?", (object)ServerDescription ?? DBNull.Value);
					Cmd.Connection = Conn;

					Conn.Open();
					Cmd.ExecuteNonQuery();
					Conn.Close();
				}
			}
			catch (Exception ex)
			{
				SICore.WriteDebugLog("InsertAccessEntry - ", ex);
			}
		}


		public void InsertMySqlEntry(string CheckType, string Resource, string Server, string Status, string ResourceId, string Description, string ErrorMessage)
		{
			try
			{
				Config Cfg = new Config();

				// The database name here is lowercase "serverinspector", whereas the SQL Server
				// methods use "ServerInspector".
				string ConnectionString = "Server=" + Cfg.MySqlServerHost + ";Database=serverinspector;Uid=" + Cfg.MySqlServerUserName + ";Pwd=" + Cfg.MySqlServerPassword+";";

				using (MySql.Data.MySqlClient.MySqlConnection Conn = new MySql.Data.MySqlClient.MySqlConnection(ConnectionString))
				{
					MySql.Data.MySqlClient.MySqlCommand Cmd = new MySql.Data.MySqlClient.MySqlCommand();

					// MySQL binds these @-named parameters by name. CheckTime uses the server's
					// NOW(), so there is no time parameter.
					Cmd.CommandText = "INSERT INTO checks (ServerId,ServerName,Type,Resource,Server,CheckTime,Status,ResourceID,Description,ErrorMessage) VALUES (@ServerId,@ServerName,@Type,@Resource,@Server,NOW(),@Status,@ResourceID,@Description,@ErrorMessage);";
					Cmd.Parameters.AddWithValue("@ServerId", SICore.GetUniqueServerId());
					Cmd.Parameters.AddWithValue("@ServerName", System.Environment.MachineName);
					Cmd.Parameters.AddWithValue("@Type", CheckType);
					Cmd.Parameters.AddWithValue("@Resource", Resource);
					Cmd.Parameters.AddWithValue("@Server", Server);
					Cmd.Parameters.AddWithValue("@Status", Status);
					Cmd.Parameters.AddWithValue("@ResourceID", ResourceId);
					Cmd.Parameters.AddWithValue("@Description", Description);
					Cmd.Parameters.AddWithValue("@ErrorMessage", ErrorMessage);
					Cmd.Connection = Conn;

					Conn.Open();
					Cmd.ExecuteNonQuery();
					Conn.Close();
				}
			}
			catch (Exception ex)
			{
				SICore.WriteDebugLog("InsertMySqlEntry - ", ex);
			}
		}

		public bool CheckMySqlConnection(string Host, string Username, string Password)
		{
			bool returnValue = true;

			try
			{
				// As with the SQL Server check, no database is named, so this proves only that the
				// login works.
				string ConnectionString = "Server=" + Host + ";Uid=" + Username + ";Pwd="+Password+";";

				using (MySql.Data.MySqlClient.MySqlConnection Conn = new MySql.Data.MySqlClient.MySqlConnection(ConnectionString))
				{
                    Conn.Open();
                    Conn.Close();
				}
			}
			catch (Exception ex)
			{
				SICore.WriteDebugLog("CheckMySqlConnection - ", ex);

				returnValue = false;
			}

			return returnValue;
		}

		public bool ClearMySqlDB(string Host, string Username, string Password)
		{
			bool returnValue = true;

			try
			{
				string ConnectionString = "Server=" + Host + ";Database=serverinspector;Uid=" + Username + ";Pwd=" + Password + ";";

				using (MySql.Data.MySqlClient.MySqlConnection Conn = new MySql.Data.MySqlClient.MySqlConnection(ConnectionString))
				{

					MySql.Data.MySqlClient.MySqlCommand Cmd = new MySql.Data.MySqlClient.MySqlCommand();

					// This empties the Checks table of the serverinspector database named in the
					// connection string above.
					Cmd.CommandText = "TRUNCATE TABLE Checks";
					Cmd.Connection = Conn;

					Conn.Open();
					Cmd.ExecuteNonQuery();
					Conn.Close();
				}
			}
			catch (Exception ex)
			{
				SICore.WriteDebugLog("ClearMySqlDB - ", ex);

				returnValue = false;
			}

			return returnValue;
		}

		public bool CheckAccessConnection()
		{
			bool returnValue = true;

			try
			{
				string MDBPath = SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb";
				string ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MDBPath + ";User Id=admin;Password=;";

				using (System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(ConnectionString))
				{
					System.Data.OleDb.OleDbCommand Cmd = new System.Data.OleDb.OleDbCommand();

					// The COUNT query shows both that the file opens and that a Checks table
					// exists in it. The returned number is discarded.
					Cmd.CommandText = "SELECT COUNT(1) FROM Checks";
					Cmd.Connection = Conn;

					Conn.Open();
					Cmd.ExecuteScalar();
					Conn.Close();
				}
			}
			catch (Exception ex)
			{
				SICore.WriteDebugLog("CheckAccessConnection - ", ex);

				// A missing file, a missing table or an unavailable OleDb provider all end up here
				// and return false.
				returnValue = false;
			}

			return returnValue;
		}
	}
}
