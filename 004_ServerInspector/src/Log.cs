using System;
using System.Data;
using System.Net.Sockets;
using System.Diagnostics;
using System.ServiceProcess;
using System.Management;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using MySql.Data.MySqlClient;

namespace ServerInspector
{
    /// <summary>
    /// Writes check messages to the local Access log and check results to whichever results
    /// database is configured.
    /// </summary>
    class Log
    {
        private ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", Assembly.GetExecutingAssembly());
        private CultureInfo m_EnglishCulture = new CultureInfo("en-US");
        private CultureInfo m_GermanCulture = new CultureInfo("de-DE");

        /// <summary>
        /// Sets the application language.
        /// </summary>
        public Log()
        {
            // The UI culture is set once per Log instance on the calling thread. Language 0
            // selects English and any other value selects German, so resource strings come out in
            // that language.
            Config theConfig = new Config();

            switch (theConfig.GetAppLanguage())
            {
                case 0:
                    Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
                    break;
            }
        }


        /// <summary>
        /// Writes a log entry for a file resource.
        /// </summary>
        /// <param name="Filename">Filename</param>
        /// <param name="Servername">Servername</param>
        public void WriteLogEntryFile(string Filename, string Servername)
        {
            // Entries built from resource strings depend on the culture chosen in the constructor.
            // A missing resource key yields null, which concatenates as an empty string.
            WriteLogEntry(m_ResourceManager.GetString("Log_File") + " " + Filename + " - " + Servername);
        }

        /// <summary>
        /// Writes a log entry for an event log resource.
        /// </summary>
        /// <param name="Servername">Servername</param>
        /// <param name="EventLog">Eventlog</param>
        public void WriteLogEntryEventLog(string Servername, string EventLog)
        {
            WriteLogEntry("EventLog " + EventLog + " - " + Servername);
        }

        /// <summary>
        /// Writes a log entry for a SMTP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntrySMTP(string Hostname)
        {
            WriteLogEntry("SMTP Server - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a MySQL resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryMySql(string Hostname)
        {
            WriteLogEntry("MySQL Server - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a IMAP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryIMAP(string Hostname)
        {
            WriteLogEntry("IMAP Server - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a FTP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryFTP(string Hostname)
        {
            WriteLogEntry("FTP Server - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a ODBC resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="DataSourceName">DataSourceName</param>
        public void WriteLogEntryODBC(string Hostname, string DataSourceName)
        {
            WriteLogEntry("ODBC Datasource " + DataSourceName + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a MS SQL resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryMSSQL(string Hostname)
        {
            WriteLogEntry("MS SQL Server - " + Hostname);
        }
        /// <summary>
        /// Writes a log entry for a Oracle resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryOracle(string Hostname)
        {
            WriteLogEntry("Oracle - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a RAM resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="FreeRAM">FreeRAM</param>
        /// <param name="FreeRAMUnit">FreeRAMUnit</param>
        public void WriteLogEntryRAM(string Hostname, string FreeRAM, string FreeRAMUnit)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_RAM") + " " + FreeRAM + " " + FreeRAMUnit + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a SNMP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="OID">OID</param>
        public void WriteLogEntrySNMP(string Hostname, string OID)
        {
            WriteLogEntry("SNMP " + OID + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a TCP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="Port">Port</param>
        public void WriteLogEntryTCP(string Hostname, string Port)
        {
            WriteLogEntry("TCP Port " + Port + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a temperature sensor resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="Temperature">Temperature</param>
        public void WriteLogEntrySensor(string Hostname, int Temperature)
        {
            // No separator is placed between the unit and the host name, so a reading of 40 on
            // host "srv" becomes "...: 40°Csrv".
            WriteLogEntry(m_ResourceManager.GetString("Log_Temperature") + ": " + Temperature + "°C" + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a CPU resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="MaxCPUUsage">MaxCPUUsage</param>
        public void WriteLogEntryCPU(string Hostname, string MaxCPUUsage)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_CPUOver") + " " + MaxCPUUsage + "% - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a NTP resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="Seconds">Seconds</param>
        /// <param name="Minutes">Minutes</param>
        public void WriteLogEntryNTP(string Hostname, string Seconds, string Minutes)
        {
            // Seconds and Minutes are accepted but not included in the message.
            WriteLogEntry(Hostname + " " + m_ResourceManager.GetString("Log_NTP"));
        }

        /// <summary>
        /// Writes a log entry for a executing a script.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        /// <param name="Script">Script</param>
        public void WriteLogEntryScript(string Hostname, string Script)
        {
            WriteLogEntry("Script " + Script + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a Directory resource.
        /// </summary>
        /// <param name="DirectoryPath">DirectoryPath</param>
        public void WriteLogEntryDirectory(string DirectoryPath)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_Directory") + " - " + DirectoryPath);
        }

        /// <summary>
        /// Writes a log entry for a POP3 resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryPOP3(string Hostname)
        {
            WriteLogEntry("POP3 Server - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a ISDN resource.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryISDN(string Hostname)
        {
            WriteLogEntry("ISDN Controller - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a ping.
        /// </summary>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryPing(string Hostname)
        {
            WriteLogEntry("Ping - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a http.
        /// </summary>
        /// <param name="URL">URL</param>
        public void WriteLogEntryHTTP(string URL)
        {
            WriteLogEntry("HTTP " + URL);
        }

        /// <summary>
        /// Writes a log entry for email route.
        /// </summary>
        /// <param name="Mailerserver">Mailerserver</param>
        public void WriteLogEntryEMailRoute(string Mailerserver)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_EmailRoute") + " " + Mailerserver);
        }

        /// <summary>
        /// Writes a log entry for printer.
        /// </summary>
        /// <param name="Printer">Printer</param>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryPrinter(string Printer, string Hostname)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_Printer") + ": " + Printer + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for exit code.
        /// </summary>
        /// <param name="Exe">Exe</param>
        public void WriteLogEntryExitCode(string Exe)
        {
            WriteLogEntry("Exit Code: " + Exe);
        }

        /// <summary>
        /// Writes a log entry for a drive resource.
        /// </summary>
        /// <param name="Drivename">Drivename</param>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryDrive(string Drivename, string Hostname)
        {
            WriteLogEntry(Drivename + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a process resource.
        /// </summary>
        /// <param name="Servicename">Servicename</param>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryProcess(string Servicename, string Hostname)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_Process") + " " + Servicename + " - " + Hostname);
        }

        /// <summary>
        /// Writes a log entry for a service resource.
        /// </summary>
        /// <param name="Servicename">Servicename</param>
        /// <param name="Hostname">Hostname</param>
        public void WriteLogEntryService(string Servicename, string Hostname)
        {
            WriteLogEntry(m_ResourceManager.GetString("Log_Service") + " " + Servicename + " - " + Hostname);
        }

        /// <summary>
        /// Writes the log entry.
        /// </summary>
        /// <param name="LogEntry">The message that should be written in the log's database.</param>
        public void WriteLogEntry(string LogEntry)
        {
            // Messages longer than 250 characters are cut to their first 250, presumably to fit
            // the Log column. A null LogEntry throws here, before the try block, so the exception
            // reaches the caller.
            if (LogEntry.Length > 250)
            {
                LogEntry = LogEntry.Substring(0, 250);
            }
            try
            {

                string _ConnectionString = SICore.getLogMDBConnectionString();

                using (OleDbConnection theConnection = new OleDbConnection(_ConnectionString))
                {
                    OleDbCommand myCommand = new OleDbCommand();

                    // The time is built without zero padding, so 5 March 2024 09:07:03 becomes
                    // "2024-3-5 9:7:3". DateTime.Now is read six times, so a call near a second or
                    // day boundary can mix parts of two different instants.
                    string sTime = System.DateTime.Now.Year.ToString() + "-" + System.DateTime.Now.Month.ToString()
                        + "-" + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour.ToString() + ":"
                        + System.DateTime.Now.Minute.ToString() + ":" + System.DateTime.Now.Second.ToString();

                    // OLE DB binds placeholders by position, not by name. The parameters must be
                    // added in the same order as the "?" marks.
                    myCommand.CommandText = "INSERT INTO Log (CheckTime,Log) VALUES (?,?);";
                    myCommand.Parameters.AddWithValue("@CheckTime", sTime);
                    myCommand.Parameters.AddWithValue("@Log", LogEntry);
                    myCommand.Connection = theConnection;

                    theConnection.Open();
                    myCommand.ExecuteNonQuery();
                    theConnection.Close();
                }
            }
            catch (Exception exception)
            {
                // Every failure is written to the debug log and swallowed, so a lost log entry
                // never stops a check.
                SICore.WriteDebugLog("WriteLogEntry - ", exception);
            }
        }

        /// <summary>
        /// Checks a connection to an Microsoft SQL Server Database.
        /// </summary>
        /// <param name="Host">Host</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True if success, false if not.</returns>
        public Boolean CheckMSSqlConnection(String Host, String Username, String Password)
        {
            Boolean ret = true;

            try
            {
                // No database is named, so this only tests that the server accepts the login. It
                // returns false on any exception.
                string connectionString = "Server=" + Host + ";User ID=" + Username + ";Password=" + Password + ";";
                using (System.Data.SqlClient.SqlConnection theConnection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    theConnection.Open();
                    theConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("CheckMSSqlConnection - ", exception);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Clears the content of the Microsoft SQL database.
        /// </summary>
        /// <param name="Host">Host</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True if success, false if not.</returns>
        public Boolean ClearMSSqlDB(String Host, String Username, String Password)
        {
            Boolean ret = true;

            try
            {
                // Connects to the ServerInspector database and empties the Checks table there.
                string connectionString = "Server=" + Host + ";Database=ServerInspector;User ID=" + Username +
                    ";Password=" + Password + ";Trusted_Connection=False;";
                using (System.Data.SqlClient.SqlConnection theConnection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                    // TRUNCATE removes every row in a single statement and cannot be limited by a
                    // filter.
                    myCommand.CommandText = "TRUNCATE TABLE Checks";
                    myCommand.Connection = theConnection;

                    theConnection.Open();
                    myCommand.ExecuteNonQuery();
                    theConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("ClearMSSqlDB - ", exception);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Inserts a log entry in the Checks table of Microsoft SQL.
        /// </summary>
        /// <param name="CheckType">CheckType</param>
        /// <param name="Resource">Resource</param>
        /// <param name="Server">Server</param>
        /// <param name="Status">Status</param>
        /// <param name="ResourceID">ResourceID</param>
        public void InsertMSSqlEntry(string CheckType, string Resource, string Server, string Status, string ResourceID, string Description,
            string ErrorMessage, string ServerDescription)
        {
            try
            {
                Config theConfig = new Config();
                // Connection settings are re-read from Config on every insert, so a change to the
                // configuration applies to the next result.
                string connectionString = "Server=" + theConfig.SqlServerHost + ";Database=ServerInspector;User ID=" + theConfig.SqlServerUserName +
                    ";Password=" + theConfig.SqlServerPassword + ";Trusted_Connection=False;";
                using (System.Data.SqlClient.SqlConnection theConnection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                    myCommand.CommandText = "INSERT INTO Checks (ServerId,ServerName,Type,Resource,Server,CheckTime,Status,ResourceID,Description,ErrorMessage,ServerDescription) VALUES (@ServerId,@ServerName,@Type,@Resource,@Server,@CheckTime,@Status,@ResourceID,@Description,@ErrorMessage,@ServerDescription)";

                    // The VarChar parameters are declared with size 255, so longer values may be
                    // cut when they are bound.
                    myCommand.Parameters.Add("@ServerId", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@ServerId"].Value = SICore.GetUniqueServerId();

                    myCommand.Parameters.Add("@ServerName", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@ServerName"].Value = System.Environment.MachineName;

                    myCommand.Parameters.Add("@Type", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@Type"].Value = CheckType;

                    myCommand.Parameters.Add("@Resource", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@Resource"].Value = Resource;

                    myCommand.Parameters.Add("@ResourceID", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@ResourceID"].Value = ResourceID;

                    myCommand.Parameters.Add("@Server", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@Server"].Value = Server;

                    // The check time is taken from this machine's clock, not from the SQL Server's
                    // clock.
                    myCommand.Parameters.Add("@CheckTime", SqlDbType.DateTime, 8);
                    myCommand.Parameters["@CheckTime"].Value = System.DateTime.Now;

                    myCommand.Parameters.Add("@Status", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@Status"].Value = Status;

                    myCommand.Parameters.Add("@Description", SqlDbType.VarChar, 255);
                    myCommand.Parameters["@Description"].Value = Description ?? string.Empty;

                    // ErrorMessage and ServerDescription are Text parameters with no length limit.
                    // Null arguments are stored as empty strings.
                    myCommand.Parameters.Add("@ErrorMessage", SqlDbType.Text);
                    myCommand.Parameters["@ErrorMessage"].Value = ErrorMessage ?? string.Empty;

                    myCommand.Parameters.Add("@ServerDescription", SqlDbType.Text);
                    myCommand.Parameters["@ServerDescription"].Value = ServerDescription ?? string.Empty;

                    myCommand.Connection = theConnection;

                    theConnection.Open();
                    myCommand.ExecuteNonQuery();
                    theConnection.Close();
                }
            }
            catch (Exception exception)
            {
                // Insert failures are logged and not rethrown, so the caller cannot tell whether
                // the row was stored.
                SICore.WriteDebugLog("InsertMSSqlEntry - ", exception);
            }
        }


        /// <summary>
        /// Sends a check result to exactly one results database. The priority order is SQL Server,
        /// then MySQL, then Access, and nothing is written if none is selected or the database is
        /// deactivated.
        /// </summary>
        public void Insert(string CheckType, string Resource, string ResourceId, string Server, string Status, string Description,
            string ErrorMessage, string ServerDescription)
        {

            Config theConfig = new Config();

            if (theConfig.DeactivateDatabase == false)
            {
                if (theConfig.UseMsSQLDatabase)
                {
                    // The parameter order differs between the helpers: the SQL Server and MySQL
                    // helpers take Server before ResourceId, while Access takes ResourceId first.
                    InsertMSSqlEntry(CheckType, Resource, Server, Status, ResourceId, Description, ErrorMessage, ServerDescription);
                }
                else if (theConfig.UseMySQLDatabase)
                {
                    InsertMySqlEntry(CheckType, Resource, Server, Status, ResourceId, Description, ErrorMessage, ServerDescription);
                }
                else if (theConfig.UseMSAccessDatabase)
                {
                    // The Access table has no ErrorMessage column, so the error text is dropped
                    // for this target.
                    InsertAccessEntry(CheckType, Resource, ResourceId, Server, Status, Description, ServerDescription);
                }
            }
        }

        /// <summary>
        /// Inserts an log entry in access database.
        /// </summary>
        /// <param name="CheckType">CheckType</param>
        /// <param name="Resource">Resource</param>
        /// <param name="ResourceId">ResourceId</param>
        /// <param name="Server">Server</param>
        /// <param name="Status">Status</param>
        /// <param name="Description">Description</param>
        /// <param name="ServerDescription">ServerDescription</param>
        public void InsertAccessEntry(string CheckType, string Resource, string ResourceId, string Server, string Status, string Description,
            string ServerDescription)
        {
            try
            {

                // Results go to db\Checks.mdb under the local application data directory, through
                // the Jet provider as the admin user.
                string _ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb;User Id=admin;Password=;";

                using (OleDbConnection theConnection = new OleDbConnection(_ConnectionString))
                {
                    OleDbCommand myCommand = new OleDbCommand();

                    // Each "?" is bound by position, so the AddWithValue calls below must follow
                    // the column order, with NOW() standing in for CheckTime. A null argument is
                    // stored as an empty string.
                    myCommand.CommandText = "INSERT INTO checks (Type,Resource,Server,CheckTime,Status,ResourceID,Description,ServerDescription) VALUES (?,?,?,NOW(),?,?,?,?);";
                    myCommand.Parameters.AddWithValue("@Type", CheckType ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Resource", Resource ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Server", Server ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Status", Status ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ResourceID", ResourceId ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Description", Description ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ServerDescription", ServerDescription ?? string.Empty);
                    myCommand.Connection = theConnection;

                    theConnection.Open();
                    myCommand.ExecuteNonQuery();
                    theConnection.Close();

                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("InsertAccessEntry - ", exception);
            }
        }

        /// <summary>
        /// Inserts an log entry in MySql database.
        /// </summary>
        /// <param name="CheckType">CheckType</param>
        /// <param name="Resource">Resource</param>
        /// <param name="Server">Server</param>
        /// <param name="Status">Status</param>
        /// <param name="ResourceId">ResourceId</param>
        /// <param name="Description">Description</param>
        /// <param name="ServerDescription">ServerDescription</param>
        public void InsertMySqlEntry(string CheckType, string Resource, string Server, string Status, string ResourceId, string Description,
            string ErrorMessage, string ServerDescription)
        {
            try
            {
                Config theConfig = new Config();
                string connectionString = "Server=" + theConfig.MySqlServerHost + ";Database=serverinspector;Uid=" + theConfig.MySqlServerUserName +
                    ";Pwd=" + theConfig.MySqlServerPassword + ";";
                using (MySqlConnection myConnection = new MySqlConnection(connectionString))
                {
                    MySqlCommand myCommand = new MySqlCommand();

                    // MySQL's NOW() fills CheckTime, so it uses the database server's clock.
                    myCommand.CommandText = "INSERT INTO Checks (ServerId,ServerName,Type,Resource,Server,CheckTime,Status,ResourceID,Description,ErrorMessage,ServerDescription) VALUES (@ServerId,@ServerName,@Type,@Resource,@Server,NOW(),@Status,@ResourceID,@Description,@ErrorMessage,@ServerDescription);";
                    // The cast to object lets "??" supply an empty string when GetUniqueServerId
                    // returns null.
                    myCommand.Parameters.AddWithValue("@ServerId", (object)SICore.GetUniqueServerId() ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ServerName", System.Environment.MachineName);
                    myCommand.Parameters.AddWithValue("@Type", CheckType ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Resource", Resource ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Server", Server ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Status", Status ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ResourceID", ResourceId ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@Description", Description ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ErrorMessage", ErrorMessage ?? string.Empty);
                    myCommand.Parameters.AddWithValue("@ServerDescription", ServerDescription ?? string.Empty);

                    myCommand.Connection = myConnection;

                    myConnection.Open();
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("InsertMySqlEntry - ", exception);
            }
        }

        /// <summary>
        /// Checks the connection to MySql database.
        /// </summary>
        /// <param name="Host">Host</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True if success, false if not.</returns>
        public Boolean CheckMySqlConnection(String Host, String Username, String Password)
        {
            Boolean ret = true;

            try
            {
                // No database is named, so this only checks that the server accepts the login.
                string connectionString = "Server=" + Host + ";Uid=" + Username + ";Pwd=" +Password + ";";
                using (MySqlConnection myConnection = new MySqlConnection(connectionString))
                {
                    myConnection.Open();
                    myConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("CheckMySqlConnection - ", exception);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Clears the content of the MySql database.
        /// </summary>
        /// <param name="Host">Host</param>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <returns>True if success, false if not.</returns>
        public Boolean ClearMySqlDB(String Host, String Username, String Password)
        {
            Boolean ret = true;

            try
            {
                string connectionString = "Server=" + Host + ";Database=serverinspector;Uid=" + Username +
                    ";Pwd=" + Password + ";";
                using (MySqlConnection myConnection = new MySqlConnection(connectionString))
                {
                    MySqlCommand myCommand = new MySqlCommand();
                    // Runs against the serverinspector database named in the connection string.
                    // Whether the name Checks matches the table case-sensitively depends on the
                    // MySQL server's settings.
                    myCommand.CommandText = "TRUNCATE TABLE Checks";
                    myCommand.Connection = myConnection;

                    myConnection.Open();
                    myCommand.ExecuteNonQuery();
                    myConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("ClearMySqlDB - ", exception);
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// Checks the connection of ms access mdb.
        /// </summary>
        /// <returns>True if success, false if not.</returns>
        public Boolean CheckAccessConnection()
        {
            Boolean ret = true;
            try
            {
                string _ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb;User Id=admin;Password=;";

                using (OleDbConnection theConnection = new OleDbConnection(_ConnectionString))
                {
                    OleDbCommand myCommand = new OleDbCommand();

                    // The count is discarded; the query only proves that the file opens and that
                    // the Checks table exists.
                    myCommand.CommandText = "SELECT COUNT(1) FROM Checks";
                    myCommand.Connection = theConnection;

                    theConnection.Open();
                    myCommand.ExecuteScalar();
                    theConnection.Close();
                }
            }
            catch (Exception exception)
            {
                SICore.WriteDebugLog("CheckAccessConnection - ", exception);
                ret = false;
            }
            return ret;
        }
    }
}
