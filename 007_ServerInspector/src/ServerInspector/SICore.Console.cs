using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Org.Mentalis.Files;

namespace ServerInspector
{
    /// <summary>
    /// The members the configuration console calls: the folder of the servers and resources files,
    /// server look-up, folder copy, help, and the journal database's connection checks.
    /// </summary>
    public static partial class SICore
    {
        /// <summary>
        /// The folder of the servers and resources files, ending in a backslash: the one set by
        /// SetConfigDir, kept in the general settings so every program reads the same files, else
        /// config\ of the data folder.
        /// </summary>
        private static string GetConfigDir()
        {
            string dir = new IniReader(getServerInspectorConfigFile()).ReadString("General", "ConfigDir", "");
            return dir != string.Empty ? dir : GetLocalApplicationDataDirectory() + "config\\";
        }

        /// <summary>
        /// Makes every program of the suite keep its servers and resources files in the given
        /// folder (ending in a backslash).
        /// </summary>
        public static void SetConfigDir(string dir)
        {
            new IniReader(getServerInspectorConfigFile()).Write("General", "ConfigDir", dir);
        }

        public static string getWebAccessUsersConfigFile()
        {
            return GetLocalApplicationDataDirectory() + "config\\WebAccessUsers.ini";
        }

        /// <summary>
        /// The host of the server with the given id, or an empty string when there is none.
        /// </summary>
        public static string GetServerHostname(ref Servers servers, string serverId)
        {
            foreach (Server server in servers.ServerList)
            {
                if (server.Id.ToString() == serverId)
                    return server.Host;
            }
            return string.Empty;
        }

        public static string GetDomainName()
        {
            return IPGlobalProperties.GetIPGlobalProperties().DomainName;
        }

        /// <summary>
        /// Copies a folder with its sub folders into the target folder, which is made where it is
        /// missing. A source folder that does not exist copies nothing.
        /// </summary>
        public static void CopyDirectory(string source, string target, bool overwrite)
        {
            if (Directory.Exists(source))
                CopyFolder(new DirectoryInfo(source), new DirectoryInfo(target), overwrite);
        }

        /// <summary>
        /// Opens the help file of the install folder at the given keyword.
        /// </summary>
        public static void ShowHelpTopic(string topic)
        {
            Help.ShowHelp(null, getBasePath() + "help.chm", HelpNavigator.KeywordIndex, topic);
        }

        /// <summary>
        /// True when the SQL Server accepts the login (to the database, when one is named).
        /// </summary>
        public static bool CheckMSSQLConnection(string host, string username, string password, string database)
        {
            try
            {
                string connectionString = "Server=" + host + ";" + (database == string.Empty ? "" : "Database=" + database + ";") +
                    "User ID=" + username + ";Password=" + password + ";";
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugLog("CheckMSSQLConnection - ", ex);
                return false;
            }
        }

        /// <summary>
        /// True when the MySQL server accepts the login.
        /// </summary>
        public static bool CheckMySQLConnection(string host, string username, string password)
        {
            return new Log().CheckMySqlConnection(host, username, password);
        }

        /// <summary>
        /// Deletes the results of a check from the journal database the settings choose, as
        /// Log.Insert chooses it: SQL Server, else MySQL, else Access; none while it is
        /// deactivated.
        /// </summary>
        public static void DeleteRessourceFromDb(string resourceId)
        {
            Config config = new Config();
            if (config.DeactivateDatabase)
                return;
            try
            {
                if (config.UseMsSQLDatabase)
                {
                    using (SqlConnection connection = new SqlConnection("Server=" + config.SqlServerHost + ";Database=ServerInspector;User ID=" +
                        config.SqlServerUserName + ";Password=" + config.SqlServerPassword + ";Trusted_Connection=False;"))
                    {
                        SqlCommand command = new SqlCommand("DELETE FROM Checks WHERE ResourceID = @ResourceID", connection);
                        command.Parameters.AddWithValue("@ResourceID", resourceId);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                else if (config.UseMySQLDatabase)
                {
                    using (MySqlConnection connection = new MySqlConnection("Server=" + config.MySqlServerHost + ";Database=serverinspector;Uid=" +
                        config.MySqlServerUserName + ";Pwd=" + config.MySqlServerPassword + ";"))
                    {
                        MySqlCommand command = new MySqlCommand("DELETE FROM Checks WHERE ResourceID = @ResourceID", connection);
                        command.Parameters.AddWithValue("@ResourceID", resourceId);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
                else if (config.UseMSAccessDatabase)
                {
                    using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                        GetLocalApplicationDataDirectory() + "db\\Checks.mdb;User Id=admin;Password=;"))
                    {
                        OleDbCommand command = new OleDbCommand("DELETE FROM Checks WHERE ResourceID = ?", connection);
                        command.Parameters.AddWithValue("ResourceID", resourceId);
                        connection.Open();
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                WriteDebugLog("DeleteRessourceFromDb - ", ex);
            }
        }
    }
}
