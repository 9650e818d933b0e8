/*
 * Builds uptime reports for monitored resources from a Checks table kept in Access, MySQL or SQL
 * Server, and getDBType picks the backend again on every database call. GenerateRessourceReport
 * reads one resource's checks in a date range and merges runs of the same status into periods. It
 * writes them as comma-separated lines to a new .tmp file under the application's Temp\Reports
 * folder. The TXT and HTML generators then read every .tmp file in a folder, parse each line
 * through TimePeriod, add up the OK and non-OK time, and write report.txt, summary.txt,
 * summary.html or report.html under the reports folder. The HTML generators do this by filling
 * ##NAME## placeholders in template files. Temp files therefore have to be written before any
 * generator runs, and the field positions written by GenerateRessourceReport are the ones the
 * positional getters read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using MySql.Data.MySqlClient;
using MySql.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ReportWizardEngine
{
    /// <summary>
    /// Every member is static and the class keeps no fields, so nothing carries over between calls;
    /// each call reads the config and opens its own connections and files anew.
    /// </summary>
    public static class Engine
    {
        #region Generate Reports

        /// <summary>
        /// Copies every period line of every .tmp file in tempDir into report.txt as one
        /// Host,Resource,From time,To time,Status row each, with no totals. Files are taken in the
        /// order GetFiles returns them, which carries no sort guarantee. A temp file with no lines
        /// adds no rows.
        /// </summary>
        public static void GenerateTXTDetailedReport(string tempDir)
        {
            DirectoryInfo myReportDirInfo = new DirectoryInfo(tempDir);
            //Get all temp files
            FileInfo[] tmpFiles = myReportDirInfo.GetFiles("*.tmp");

            //clear detailed report
            StreamWriter sw = File.CreateText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\report.txt");
            // Creating the file and closing it at once empties any report left from an earlier
            // run, so the append below starts from an empty file. The reports folder must already
            // exist or CreateText throws. The path is joined by plain concatenation, so it relies
            // on the application-data directory text ending with a separator.
            sw.Close();
            //open detailed report
            StreamWriter sw1 = File.AppendText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\report.txt");
            // The header's column order matches the fields written for each period below.
            sw1.WriteLine("Host,Resource,From time,To time,Status");
            //parse temp files
            foreach (FileInfo tmpFile in tmpFiles)
            {
                //build report items
                string time = "";
                   // get content from temp file
                StreamReader sr = new StreamReader(tmpFile.FullName);
                    // Each raw line goes to TimePeriod's parsing constructor. An exception from a
                    // line it cannot parse leaves this method.
                    while ((time = sr.ReadLine()) != null)
                    {
                        //parse check list items and build time spans for OK and not OK                    
                        TimePeriod myTimePeriod = new TimePeriod(time);
                        // Fields are joined with commas and are not quoted, so a value that itself
                        // holds a comma adds an extra column to the row.
                        sw1.WriteLine(myTimePeriod.Server + "," + myTimePeriod.Resource + ","
                            + myTimePeriod.FromTime + "," + myTimePeriod.ToTime + "," + myTimePeriod.Status);
                    }
                    sr.Close();
              
            }
            sw1.Close();
        }

        /// <summary>
        /// Writes summary.txt with one Host,Resource,Uptime,Downtime row per non-empty temp file.
        /// Uptime is the summed length of its OK periods and downtime the summed length of all
        /// other periods. Example: periods 10:00–10:05 OK, 10:10–10:10 not OK and 10:15–10:20 OK
        /// give "00:10:00" up and "00:00:00" down, because a period made of a single check has
        /// equal From and To times and adds nothing.
        /// </summary>
        public static void GenerateTXTSummaryReport(string tempDir)
        {
            DirectoryInfo myReportDirInfo = new DirectoryInfo(tempDir);
            //Get all temp files
            FileInfo[] tmpFiles = myReportDirInfo.GetFiles("*.tmp");
            ArrayList resourceReports = new ArrayList();
            //get file content
            TimeSpan totalUp = new TimeSpan();
            // Subtracting a span from itself gives TimeSpan.Zero, which is the same value new
            // TimeSpan() already holds.
            totalUp = totalUp.Subtract(totalUp);
            TimeSpan totalDown = new TimeSpan();
            totalDown = totalDown.Subtract(totalDown);
            //parse temp files
            foreach (FileInfo tmpFile in tmpFiles)
            {
                // Empty files are skipped because GetRessourceNameFromTempFile below reads the
                // first line and fails when there is none.
                if (tmpFile.Length != 0)
                {
                    //build report items
                    totalUp = totalUp.Subtract(totalUp);
                    // The totals are reset for each file, so each row covers only that file's
                    // resource and not a running sum over earlier files.
                    totalDown = totalDown.Subtract(totalDown);
                    string time = "";
                    ArrayList lines = new ArrayList();
                    //get lines from temp file in order to parse Time sums
                    StreamReader sr = new StreamReader(tmpFile.FullName);
                    while ((time = sr.ReadLine()) != null)
                    {
                        //parse check list items and build time spans for OK and not OK                    
                        TimePeriod myTimePeriod = new TimePeriod(time);
                        // All periods are parsed into a list first, so the reader is closed before
                        // the sums are built.
                        lines.Add(myTimePeriod);
                    }
                    sr.Close();
                    string server = string.Empty;
                    //now build the time sums
                    foreach (TimePeriod _TimePeriod in lines)
                    {
                        // The duration is ToTime minus FromTime with no check on order; a period
                        // whose To time is earlier than its From time would subtract from the
                        // total.
                        TimeSpan tmpDuration = GetDuration(_TimePeriod.FromTime,
                            _TimePeriod.ToTime);
                        // This is an exact, case-sensitive match on "OK"; any other status text,
                        // including empty, counts as downtime.
                        if (_TimePeriod.Status == "OK")
                        {
                            totalUp = AddDuration(totalUp, tmpDuration);
                        }
                        else
                        {
                            totalDown = AddDuration(totalDown, tmpDuration);
                        }
                        // The server is taken from the last period. GenerateRessourceReport writes
                        // the same Server argument on every line of a file, so any line would give
                        // the same value.
                        server = _TimePeriod.Server;
                    }

                    // TimeSpan's default text form is used, e.g. 1 day 2 hours 30 minutes becomes
                    // "1.02:30:00" and 10 minutes becomes "00:10:00".
                    resourceReports.Add(server + "," +
                        GetRessourceNameFromTempFile(tmpFile.FullName) + "," +
                        (totalUp).ToString() + "," +
                        (totalDown).ToString());
                }
            }
            //clear summary report
            StreamWriter sw = File.CreateText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\summary.txt");
            // The rows were all collected first, so the summary is written only after every temp
            // file has been read. With no non-empty temp files it holds just the header.
            sw.Close();
            //open summary report
            StreamWriter sw1 = File.AppendText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\summary.txt");
            // The header has the same four fields, in the same order, as each row built above.
            sw1.WriteLine("Host,Resource,Uptime,Downtime");
            foreach (string line in resourceReports)
            {
                sw1.WriteLine(line);
            }
            sw1.Close();
        }

        /// <summary>
        /// Seconds and smaller units are dropped, so 1 day 2:30:45 gives "1 day(s) 2 hour(s) 30
        /// minute(s)" and a 40-second span gives "0 day(s) 0 hour(s) 0 minute(s)". If ToTime is
        /// earlier than FromTime, every component comes out negative.
        /// </summary>
        public static string ParseSum(DateTime FromTime, DateTime ToTime)
        {
            TimeSpan tmpSpan = ToTime.Subtract(FromTime);
            return tmpSpan.Days + " day(s) " + tmpSpan.Hours + " hour(s) " + tmpSpan.Minutes + " minute(s)";
        }

        /// <summary>
        /// Does the same arithmetic as GetDuration followed by AddDuration, but updates the
        /// caller's total in place through ref. TimeSpan.Add throws OverflowException if the sum
        /// leaves TimeSpan's range.
        /// </summary>
        public static void SumTimePeriod(DateTime FromTime, DateTime ToTime, ref TimeSpan totalTime)
        {
            TimeSpan tmpSpan = ToTime.Subtract(FromTime);
            totalTime = totalTime.Add(tmpSpan);
        }

        /// <summary>
        /// The span can be negative when ToTime precedes FromTime; callers add it unchanged.
        /// </summary>
        public static TimeSpan GetDuration(DateTime FromTime, DateTime ToTime)
        {
            TimeSpan result = ToTime.Subtract(FromTime);
            return result;
        }

        /// <summary>
        /// TimeSpan is a value type, so reassigning BaseTs does not reach the caller's variable;
        /// only the returned value carries the sum.
        /// </summary>
        public static TimeSpan AddDuration(TimeSpan BaseTs, TimeSpan Addition)
        {
            BaseTs = BaseTs.Add(Addition);
            return BaseTs;
        }

        /// <summary>
        /// Reads only the first line and returns field 3 (zero-based) of the layout
        /// GenerateRessourceReport writes:
        /// FromTime,ToTime,PeriodType,Server,Resource,RessourceID,ServerDescription. For an empty
        /// file ReadLine returns null and Split throws NullReferenceException. A line with fewer
        /// fields makes the ArrayList indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetServerameFromTempFile(string tempFile)
        {
            ArrayList tmpArrayList = new ArrayList();
            System.IO.TextReader tr = new StreamReader(tempFile);
            string tmpString = tr.ReadLine();
            tr.Close();
            // Fields are found by position only, so a comma inside an earlier value such as a
            // server name would move every later field one place to the right.
            tmpArrayList.AddRange(tmpString.Split(','));
            return tmpArrayList[3].ToString();
        }

        /// <summary>
        /// Same first-line parse as the server getter, returning field 5, the resource ID written
        /// by GenerateRessourceReport.
        /// </summary>
        public static string GetRessourceIDFromTempFile(string tempFile)
        {
            ArrayList tmpArrayList = new ArrayList();
            System.IO.TextReader tr = new StreamReader(tempFile);
            string tmpString = tr.ReadLine();
            tr.Close();
            tmpArrayList.AddRange(tmpString.Split(','));
            return tmpArrayList[5].ToString();
        }

        /// <summary>
        /// Returns field 6, the last one written. If the description itself held a comma, only the
        /// text before that comma comes back.
        /// </summary>
        public static string GetServerDescriptionFromTempFile(string tempFile)
        {
            ArrayList tmpArrayList = new ArrayList();
            System.IO.TextReader tr = new StreamReader(tempFile);
            string tmpString = tr.ReadLine();
            tr.Close();
            tmpArrayList.AddRange(tmpString.Split(','));
            return tmpArrayList[6].ToString();
        }

        /// <summary>
        /// Returns field 4, the resource name, from the first line with the same positional split.
        /// </summary>
        public static string GetRessourceNameFromTempFile(string tempFile)
        {
            ArrayList tmpArrayList = new ArrayList();
            System.IO.TextReader tr = new StreamReader(tempFile);
            string tmpString = tr.ReadLine();
            tr.Close();
            tmpArrayList.AddRange(tmpString.Split(','));
            return tmpArrayList[4].ToString();
        }

        /// <summary>
        /// Copies the check's timestamp and turns its status into a period type: 1 when the
        /// upper-cased text equals "OK" ("ok" and "Ok" also count), otherwise 0, including for
        /// empty text. A null Status would throw NullReferenceException at ToUpper.
        /// </summary>
        public static void GetValues(Check check, ref DateTime ctime, ref int type)
        {
            ctime = check.TimeStamp;
            if (check.Status.ToUpper() == "OK")
                type = 1;
            else
                type = 0;
        }
        #region Format Date


        /// <summary>
        /// Builds the end bound of an Access date range. It takes the text before the first space,
        /// splits it into three parts and appends " 23:59:59 PM". The input must contain a space,
        /// or Substring gets length -1 and throws ArgumentOutOfRangeException. It must also yield
        /// three parts, or the array index throws IndexOutOfRangeException.
        /// </summary>
        public static string FormatAccessToDateTime(string DateTimeValue)
        {

            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;

            string[] tmpStringArray = new string[3];
            // With an AM/PM marker the parts are split on '/' and come out in the same order, so
            // "3/12/2024 10:00 AM" becomes "3/12/2024 23:59:59 PM".
            if ((DateTimeValue.Contains("AM")) || (DateTimeValue.Contains("PM")))
            {
                char[] splitLook = new char[1] { '/' };
                DateTimeValue = DateTimeValue.Substring(0, DateTimeValue.IndexOf(" ")).Trim();
                tmpStringArray = DateTimeValue.Split(splitLook);
                day = tmpStringArray[0];
                month = tmpStringArray[1];
                year = tmpStringArray[2];
            }
            else
            {
                // Without a marker the parts are split on '.' and the first two swap places, so
                // "12.03.2024 10:00:00" becomes "03/12/2024 23:59:59 PM".
                char[] splitLook = new char[1] { '.' };
                DateTimeValue = DateTimeValue.Substring(0, DateTimeValue.IndexOf(" ")).Trim();
                tmpStringArray = DateTimeValue.Split(splitLook);
                month = tmpStringArray[0];
                day = tmpStringArray[1];
                year = tmpStringArray[2];
            }

            return day + "/" + month + "/" + year + " 23:59:59 PM";
        }

        /// <summary>
        /// Returns the Resource value from the newest row (by checktime) for the given ID on the
        /// configured backend. It returns null when no row matches, because casting a null scalar
        /// to string gives null. It returns string.Empty when getDBType gives -1 and no case runs.
        /// A stored NULL would make the cast throw InvalidCastException.
        /// </summary>
        public static string GetResourceNameFromID(string ID)
        {
            string result = string.Empty;

            switch (getDBType())
            {
                case 0:
                    // OleDb binds parameters by position to each ?, so the "@ResourceID" name is
                    // ignored and only the order of adds matters. A null ID is sent as empty text.
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    // Jet SQL limits rows with TOP rather than LIMIT; ordering by checktime
                    // descending makes that one row the newest.
                    myCommand.CommandText = "SELECT Top 1 Resource FROM Checks WHERE ResourceID=? ORDER BY checktime DESC";
                    myCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    result = (string)myCommand.ExecuteScalar();
                    myConnection.Close();
                    break;
                case 1:
                    // MySql
                    ServerInspector.Config My_Config = new ServerInspector.Config();
                    // The config is read again on every call, so a changed setting takes effect on
                    // the next lookup.
                    My_Config.Read();
                    // The config values are inserted into the connection string as they are, so a
                    // semicolon inside one would end that key early.
                    string MyConnectMySql = "Server=" + My_Config.MySqlServerHost + ";Database=serverinspector"
                        + ";Uid=" + My_Config.MySqlServerUserName + ";Pwd="
                        + My_Config.MySqlServerPassword + ";";

                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    // MySQL has no TOP, so LIMIT 1 picks the same newest row as the other two
                    // queries.
                    myMySqlCommand.CommandText = "SELECT Resource FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC LIMIT 1";
                    myMySqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    result = (string)myMySqlCommand.ExecuteScalar();
                    myMySqlConnection.Close();
                    break;
                case 2:
                    //MSSQL
                    ServerInspector.Config My_Config_MSSQL = new ServerInspector.Config();
                    My_Config_MSSQL.Read();
                    // Trusted_Connection=False makes SQL Server sign in with the User ID and
                    // Password given rather than the Windows account. Connect Timeout=15 is how
                    // many seconds Open waits before throwing.
                    string myConnectionStringMS = "Server=" + My_Config_MSSQL.SqlServerHost 
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_MSSQL.SqlServerUserName + " ;Password=" 
                        + My_Config_MSSQL.SqlServerPassword + ";Connect Timeout=15"
                        + ";Trusted_Connection=False;";
                    
                    SqlConnection myMSSQLConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMSSQLCommand = new SqlCommand();
                    myMSSQLCommand.CommandText = "SELECT Top 1 Resource FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC";
                    myMSSQLCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMSSQLCommand.Connection = myMSSQLConnection;
                    myMSSQLConnection.Open();
                    result = (string)myMSSQLCommand.ExecuteScalar();
                    myMSSQLConnection.Close();

                    break;
            }

            return result;
        }

        /// <summary>
        /// Counts every row of Checks, which is the number of stored check records rather than
        /// distinct resources. It returns 0 when no backend is selected.
        /// </summary>
        public static int GetResourcesCount()
        {
            int result = 0;
            switch (getDBType())
            {
                case 0:
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.CommandText = "SELECT Count(*) FROM Checks";
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    // Jet returns COUNT as a 32-bit integer, so the unboxing cast to int succeeds.
                    result = (int)myCommand.ExecuteScalar();
                    myConnection.Close();
                    break;
                case 1:
                    #region MySql
                        ServerInspector.Config My_Config = new ServerInspector.Config();
                        My_Config.Read();
                        string MyConnectMySql = "Server=" + My_Config.MySqlServerHost + ";Database=serverinspector" 
                            + ";Uid=" 
                            + My_Config.MySqlServerUserName + ";Pwd=" + My_Config.MySqlServerPassword 
                            + ";";
                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    myMySqlCommand.CommandText = "SELECT Count(*) FROM Checks";
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    // MySQL returns COUNT(*) as a 64-bit integer, so unboxing it straight to int
                    // would throw InvalidCastException. Convert.ToInt32 converts it instead and
                    // only throws OverflowException past int's range.
                    result = Convert.ToInt32(myMySqlCommand.ExecuteScalar());
                    myMySqlConnection.Close();
                    #endregion
                    break;
                case 2:
                    #region MsSQL
                    ServerInspector.Config My_Config_mssql = new ServerInspector.Config();
                    My_Config_mssql.Read();
                    string myConnectionStringMS = "Server=" + My_Config_mssql.SqlServerHost
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_mssql.SqlServerUserName + " ;Password="
                        + My_Config_mssql.SqlServerPassword + ";Connect Timeout=15"
                        + ";Trusted_Connection=False;"; 

                    //MsSql
                    SqlConnection myMsSqlConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMsSqlCommand = new SqlCommand();
                    myMsSqlCommand.CommandText = "SELECT Count(*) FROM Checks";
                    myMsSqlCommand.Connection = myMsSqlConnection;
                    myMsSqlConnection.Open();
                    // SQL Server's COUNT(*) is an int, so a direct unboxing cast matches its type.
                    result = (int)myMsSqlCommand.ExecuteScalar();
                    myMsSqlConnection.Close();
                    #endregion
                    break;
            }
            return result;
        }

        /// <summary>
        /// Looks up the newest Description for the ID in the same way as the name lookup. It
        /// differs in using Convert.ToString, which turns both a null scalar (no row) and DBNull
        /// into empty text, so the Trim below never sees null.
        /// </summary>
        public static string GetResourceDescriptionFromID(string ID)
        {
            string result = string.Empty;

            switch (getDBType())
            {
                case 0:
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.CommandText = "SELECT Top 1 Description FROM Checks WHERE ResourceID=? ORDER BY checktime DESC";
                    myCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    result = Convert.ToString(myCommand.ExecuteScalar());
                    myConnection.Close();
                    break;
                case 1:
                    // MySql
                    ServerInspector.Config My_Config = new ServerInspector.Config();
                    My_Config.Read();
                    string MyConnectMySql = "Server=" + My_Config.MySqlServerHost + ";Database=serverinspector" 
                        + ";Uid=" 
                        + My_Config.MySqlServerUserName + ";Pwd=" + My_Config.MySqlServerPassword 
                        + ";";

                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    myMySqlCommand.CommandText = "SELECT Description FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC LIMIT 1";
                    myMySqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    result = Convert.ToString(myMySqlCommand.ExecuteScalar());
                    myMySqlConnection.Close();
                    break;
                case 2:
                    //MSSQL
                    ServerInspector.Config My_Config_mssql = new ServerInspector.Config();
                    My_Config_mssql.Read();
                    string myConnectionStringMS = "Server=" + My_Config_mssql.SqlServerHost
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_mssql.SqlServerUserName + " ;Password="
                        + My_Config_mssql.SqlServerPassword + ";Connect Timeout=15" 
                        + ";Trusted_Connection=False;"; 

                    //MsSql
                    SqlConnection myMsSqlConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMsSqlCommand = new SqlCommand();
                    myMsSqlCommand.CommandText = "SELECT Top 1 Description FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC";
                    myMsSqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMsSqlCommand.Connection = myMsSqlConnection;
                    myMsSqlConnection.Open();
                    result = Convert.ToString(myMsSqlCommand.ExecuteScalar());
                    myMsSqlConnection.Close();

                    break;
            }
            // Non-blank text is wrapped for appending after a name, so "web box" becomes " (web
            // box)". Blank or all-space text is returned as it is.
            if (result.Trim().Length > 0)
                result = " (" + result + ")";
            return result;
        }

        /// <summary>
        /// Returns the Server value of the newest row for the ID. It gives null when no row matches
        /// and string.Empty when no backend is set.
        /// </summary>
        public static string GetServerNameFromID(string ID)
        {
            string result = string.Empty;

            switch (getDBType())
            {
                case 0:
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.CommandText = "SELECT Top 1 Server FROM Checks WHERE ResourceID=? ORDER BY checktime DESC";
                    myCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    result = (string)myCommand.ExecuteScalar();
                    myConnection.Close(); 
                    break;
                case 1:
                    // MySql
                    ServerInspector.Config My_Config = new ServerInspector.Config();
                    My_Config.Read();
                    string MyConnectMySql = "Server=" + My_Config.MySqlServerHost + ";Database=serverinspector" 
                        + ";Uid=" 
                        + My_Config.MySqlServerUserName + ";Pwd=" + My_Config.MySqlServerPassword 
                        + ";";

                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    myMySqlCommand.CommandText = "SELECT Server FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC LIMIT 1";
                    myMySqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    result = (string)myMySqlCommand.ExecuteScalar();
                    myMySqlConnection.Close();
                    break;
                case 2:
                    //MSSQL
                    ServerInspector.Config My_Config_mssql = new ServerInspector.Config();
                    My_Config_mssql.Read();
                    string myConnectionStringMS = "Server=" + My_Config_mssql.SqlServerHost
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_mssql.SqlServerUserName + " ;Password="
                        + My_Config_mssql.SqlServerPassword + ";Connect Timeout=15" 
                        + ";Trusted_Connection=False;";

                    //MsSql
                    SqlConnection myMsSqlConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMsSqlCommand = new SqlCommand();
                    myMsSqlCommand.CommandText = "SELECT Top 1 Server FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC";
                    myMsSqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMsSqlCommand.Connection = myMsSqlConnection;
                    myMsSqlConnection.Open();
                    result = (string)myMsSqlCommand.ExecuteScalar();
                    myMsSqlConnection.Close();

                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns the ServerDescription of the newest row for the ID. It uses the same null and
        /// empty results as GetServerNameFromID.
        /// </summary>
        public static string GetServerDescriptionFromID(string ID)
        {
            string result = string.Empty;
            switch (getDBType())
            {
                case 0:
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.CommandText = "SELECT Top 1 ServerDescription FROM Checks WHERE ResourceID=? ORDER BY checktime DESC";
                    myCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    result = (string)myCommand.ExecuteScalar();
                    myConnection.Close();
                    break;
                case 1:
                    // MySql
                    ServerInspector.Config My_Config = new ServerInspector.Config();
                    My_Config.Read();
                    string MyConnectMySql = "Server=" + My_Config.MySqlServerHost + ";Database=serverinspector" 
                        + ";Uid=" 
                        + My_Config.MySqlServerUserName + ";Pwd=" + My_Config.MySqlServerPassword 
                        + ";";

                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    myMySqlCommand.CommandText = "SELECT ServerDescription FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC LIMIT 1";
                    myMySqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    result = (string)myMySqlCommand.ExecuteScalar();
                    myMySqlConnection.Close();
                    break;
                case 2:
                    //MSSQL
                    ServerInspector.Config My_Config_mssql = new ServerInspector.Config();
                    My_Config_mssql.Read();
                    string myConnectionStringMS = "Server=" + My_Config_mssql.SqlServerHost
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_mssql.SqlServerUserName + " ;Password="
                        + My_Config_mssql.SqlServerPassword + ";Connect Timeout=15" 
                        + ";Trusted_Connection=False;"; 

                    //MsSql
                    SqlConnection myMsSqlConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMsSqlCommand = new SqlCommand();
                    myMsSqlCommand.CommandText = "SELECT Top 1 ServerDescription FROM Checks WHERE ResourceID=@ResourceID ORDER BY checktime DESC";
                    myMsSqlCommand.Parameters.AddWithValue("@ResourceID", ID ?? string.Empty);
                    myMsSqlCommand.Connection = myMsSqlConnection;
                    myMsSqlConnection.Open();
                    result = (string)myMsSqlCommand.ExecuteScalar();
                    myMsSqlConnection.Close();

                    break;
            }
            return result;
        }

        #endregion
        /// <summary>
        /// Checks the config flags in a fixed order (Access, then MySQL, then SQL Server), and the
        /// first one set wins. When none is set it returns -1, which matches no case in any switch
        /// here. The lookups then return empty text or 0, EnumerateRessources returns an empty
        /// list, and GenerateRessourceReport writes an empty temp file.
        /// </summary>
        public static int getDBType()
        {
            int result = -1;
            ServerInspector.Config c=new ServerInspector.Config();
            c.Read();
            if (c.UseMSAccessDatabase)
                result = 0;
            else if (c.UseMySQLDatabase)
                result = 1;
            else if (c.UseMsSQLDatabase)
                result = 2;
            return result;
        }
        #endregion

        #region Date Conversions for SQL Engines

        /// <summary>
        /// Parses the text with Convert.ToDateTime, which uses the current culture and throws
        /// FormatException on text it cannot read. It keeps only the date and returns it unpadded
        /// with the end-of-day time, e.g. 5 March 2024 gives "2024-3-5 23:59:59".
        /// </summary>
        public static string FormatToDateTimeMySql(string DateTimeValue)
        {
            string result = DateTimeValue;
            DateTime tmp = Convert.ToDateTime(result);
            result = tmp.Year.ToString() + "-" + tmp.Month.ToString()
                + "-" + tmp.Day + " 23:59:59";

            return result;
        }

        /// <summary>
        /// Same parse as the MySQL end bound, but with the start-of-day time, e.g. 5 March 2024
        /// gives "2024-3-5 00:00:00".
        /// </summary>
        public static string FormatFromDateTimeMySql(string DateTimeValue)
        {
            string result = DateTimeValue;
            DateTime tmp = Convert.ToDateTime(result);
            result = tmp.Year.ToString() + "-" + tmp.Month.ToString()
                + "-" + tmp.Day + " 00:00:00";

            return result;
        }

        /// <summary>
        /// Produces unseparated year-month-day text, which SQL Server reads the same under any
        /// language setting.
        /// </summary>
        public static string FormatFromDateTimeMSSQL(string DateTimeValue)
        {
            string result = DateTimeValue;
            DateTime tmp = Convert.ToDateTime(result);
            // Any time in the input is dropped, e.g. 5 March 2024 14:20 gives "20240305 00:00:00".
            // The input itself is still read in the current culture by Convert.ToDateTime.
            result = tmp.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
                + " 00:00:00";

            return result;
        }

        /// <summary>
        /// End bound at 23:59:59 of the to-day, in the same year-month-day form.
        /// </summary>
        public static string FormatToDateTimeMSSQL(string DateTimeValue)
        {
            string result = DateTimeValue;
            DateTime tmp = Convert.ToDateTime(result);
            // Same date handling as the start bound, so 5 March 2024 gives "20240305 23:59:59".
            result = tmp.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture)
                + " 23:59:59";

            return result;
        }

        /// <summary>
        /// Builds the start bound of an Access date range with the same branch rules as
        /// FormatAccessToDateTime. The AM/PM form keeps its part order and the '.' form swaps the
        /// first two parts; both get " 00:00:00 AM". So "12.03.2024 08:00" becomes "03/12/2024
        /// 00:00:00 AM". The same space and three-part requirements apply.
        /// </summary>
        public static string FormatAccessFromDateTime(string DateTimeValue)
        {

            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;

            string[] tmpStringArray = new string[3];
            if ((DateTimeValue.Contains("AM")) || (DateTimeValue.Contains("PM")))
            {
                char[] splitLook = new char[1] { '/' };
                DateTimeValue = DateTimeValue.Substring(0, DateTimeValue.IndexOf(" ")).Trim();
                tmpStringArray = DateTimeValue.Split(splitLook);
                day = tmpStringArray[0];
                month = tmpStringArray[1];
                year = tmpStringArray[2];
            }
            else
            {
                char[] splitLook = new char[1] { '.' };
                DateTimeValue = DateTimeValue.Substring(0, DateTimeValue.IndexOf(" ")).Trim();
                tmpStringArray = DateTimeValue.Split(splitLook);
                month = tmpStringArray[0];
                day = tmpStringArray[1];
                year = tmpStringArray[2];
            }
            return day + "/" + month + "/" + year + " 00:00:00 AM";
        }
        #endregion
        /// <summary>
        /// Fetches one resource's checks between FromDate and ToDate, ordered by ID, and merges
        /// consecutive checks of the same type into periods. It writes each period as a line of a
        /// new temp file. Server, Resource and ServerDescription are copied into every line from
        /// the arguments, not from the rows. Errors from the MySQL and SQL Server paths reach the
        /// caller before any file is written.
        /// </summary>
        public static void GenerateRessourceReport(string Server, string RessourceID, string FromDate, string ToDate, string Resource, string ServerDescription)
        {
            ArrayList checklist = new ArrayList();

            switch (getDBType())
            {
                case 0://MS-Acces
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    // Jet date literals sit between # marks. The dates are placed into the query
                    // text, and only the resource ID is a bound parameter. BETWEEN includes both
                    // bounds, which is why the end bound is set to the last second of the day.
                    string myQuery = "SELECT * FROM Checks WHERE ResourceID=?"
                        + " AND CheckTime BETWEEN #"
                        + FormatAccessFromDateTime(FromDate) + "# AND #"
                        + FormatAccessToDateTime(ToDate) + "# ORDER BY ID";
                    OleDbCommand myCommand = new OleDbCommand(myQuery, myConnection);
                    myCommand.Parameters.AddWithValue("@ResourceID", RessourceID ?? string.Empty);
                    myConnection.Open();
                    // Rows are read in ID order, and the merging below takes them in exactly that
                    // order without sorting by time.
                    OleDbDataReader myReader = myCommand.ExecuteReader();
                    while (myReader.Read())
                    {
                        Check myCheck = new Check();
                        myCheck.CheckName = myReader["Resource"].ToString();
                        // CheckTime goes through ToString and back with Convert.ToDateTime in the
                        // current culture. The default DateTime text has no fractional seconds, so
                        // those are lost.
                        myCheck.TimeStamp = Convert.ToDateTime(myReader["CheckTime"].ToString());
                        // DBNull.ToString() gives empty text, so Status is never null here and
                        // GetValues can upper-case it.
                        myCheck.Status = myReader["Status"].ToString();
                        myCheck.ServerDescription = myReader["ServerDescription"].ToString();
                        checklist.Add(myCheck);
                    }
                    myReader.Close();
                    myConnection.Close();
                    break;
                case 1://MySql
                    #region Building Check History and writing TempFile
                    // Any failure here is passed on to the caller, and no temp file is written.
                    try
                    {
                        ServerInspector.Config My_Config = new ServerInspector.Config();
                        My_Config.Read();
                        string myConnectionStringMySql = "Server=" + My_Config.MySqlServerHost
                            + ";Database=serverinspector"
                            + ";Uid=" + My_Config.MySqlServerUserName + ";Pwd="
                            + My_Config.MySqlServerPassword + ";";

                        MySqlConnection myMySqlConnection = new MySqlConnection(myConnectionStringMySql);
                        // MySQL takes the dates as quoted text in the unpadded year-month-day form
                        // built above.
                        string myQueryMySql = "SELECT * FROM Checks WHERE ResourceID=@ResourceID"
                            + " AND CheckTime BETWEEN '"
                            + FormatFromDateTimeMySql(FromDate) + "' AND '"
                            + FormatToDateTimeMySql(ToDate) + "' ORDER BY ID";
                        MySqlCommand myMySqlCommand = new MySqlCommand(myQueryMySql, myMySqlConnection);
                        myMySqlCommand.Parameters.AddWithValue("@ResourceID", RessourceID ?? string.Empty);
                        myMySqlConnection.Open();
                        MySqlDataReader myMySqlReader = myMySqlCommand.ExecuteReader();
                        while (myMySqlReader.Read())
                        {
                            Check myCheck = new Check();
                            myCheck.CheckName = myMySqlReader["Resource"].ToString();
                            myCheck.TimeStamp = Convert.ToDateTime(myMySqlReader["CheckTime"].ToString());
                            myCheck.Status = myMySqlReader["Status"].ToString();
                            myCheck.ServerDescription = myMySqlReader["ServerDescription"].ToString();
                            checklist.Add(myCheck);
                        }
                        myMySqlReader.Close();
                        myMySqlConnection.Close();
                    }
                    catch (Exception MyException)
                    {
                        string ErrorResult = string.Empty;
                        ErrorResult = MyException.Message.ToString();
                        // A bare throw rethrows the same exception and keeps its original stack
                        // trace.
                        throw;
                    }
                    #endregion
                    break;
                case 2:
                    #region Building Check History and writing TempFile
                    // The same rule applies to SQL Server: errors are passed on to the caller.
                    try
                    {
                        ServerInspector.Config My_Config = new ServerInspector.Config();
                        My_Config.Read();
                        string myConnectionStringMS = "Server=" + My_Config.SqlServerHost
                            + ";Database=serverinspector"
                            + ";User ID=" + My_Config.SqlServerUserName + " ;Password="
                            + My_Config.SqlServerPassword + ";Connect Timeout=15"
                            + ";Trusted_Connection=False;";

                        SqlConnection myMSSQLConnection = new SqlConnection(myConnectionStringMS);
                        // SQL Server takes the unseparated yyyyMMdd bounds built above as quoted
                        // text.
                        string myQueryMSSQL = "SELECT * FROM Checks WHERE ResourceID=@ResourceID"
                            + " AND CheckTime BETWEEN '"
                            + FormatFromDateTimeMSSQL(FromDate) + "' AND '"
                            + FormatToDateTimeMSSQL(ToDate) + "' ORDER BY ID";
                        SqlCommand myMSSQLCommand = new SqlCommand(myQueryMSSQL, myMSSQLConnection);
                        myMSSQLCommand.Parameters.AddWithValue("@ResourceID", RessourceID ?? string.Empty);
                        myMSSQLConnection.Open();
                        SqlDataReader myMSSQLReader = myMSSQLCommand.ExecuteReader();
                        while (myMSSQLReader.Read())
                        {
                            Check myCheck = new Check();
                            myCheck.CheckName = myMSSQLReader["Resource"].ToString();
                            myCheck.TimeStamp = Convert.ToDateTime(myMSSQLReader["CheckTime"].ToString());
                            myCheck.Status = myMSSQLReader["Status"].ToString();
                            myCheck.ServerDescription = myMSSQLReader["ServerDescription"].ToString();
                            checklist.Add(myCheck);
                        }
                        myMSSQLReader.Close();
                        myMSSQLConnection.Close();

                    }
                    catch (Exception MyException)
                    {
                        string ErrorResult = string.Empty;
                        ErrorResult = MyException.Message.ToString();
                        // Rethrows unchanged, so the caller sees the original SQL Server
                        // exception.
                        throw;
                    }
                    #endregion
                    break;
            }

            // tpPool holds the merged periods in check order. The initial DateTime.Now and 0 in
            // time and t are overwritten by GetValues before either is used.
            ArrayList tpPool = new ArrayList();
            DateTime time = DateTime.Now;
            int t = 0;

            foreach (Check check in checklist)
            {
                if (check != null)
                {
                    GetValues(check, ref time, ref t);

                    //Die Timespans runterbrechen, für einen schönen Reportverlauf
                    if (tpPool.Count == 0)
                    {
                        // The first check opens a period that starts and ends at its own
                        // timestamp.
                        try
                        {
                            TimePeriod myPeriod = new TimePeriod();
                            myPeriod.FromTime = time;
                            myPeriod.ToTime = time;
                            myPeriod.PeriodType = t;

                            tpPool.Add(myPeriod);
                        }
                        catch
                        { }
                    }
                    else
                    {
                        // Only the most recent period is compared against, so merging joins runs
                        // of consecutive checks and never checks that are apart.
                        TimePeriod tmpPeriod = (TimePeriod)tpPool[tpPool.Count - 1];

                        TimePeriod periodTmp = new TimePeriod();
                        periodTmp.FromTime = time;
                        periodTmp.ToTime = time;
                        periodTmp.PeriodType = t;

                        // A check of the same type stretches the last period. Adding time minus
                        // ToTime back onto ToTime leaves ToTime equal to this check's time.
                        if (tmpPeriod.PeriodType == periodTmp.PeriodType)
                        {
                            TimeSpan tmpTS = time.Subtract(tmpPeriod.ToTime);
                            tmpPeriod.ToTime = tmpPeriod.ToTime.Add(tmpTS);

                            // Writing the period back into the list keeps the change whether
                            // TimePeriod is a class or a struct.
                            tpPool[tpPool.Count - 1] = tmpPeriod;

                        }
                        else
                        {
                            // A change of type starts a new period at this check. The previous
                            // period ends at its own last check, so the gap between the two
                            // belongs to neither. Example: checks at 10:00 OK, 10:05 OK, 10:10
                            // failed and 10:15 OK give [10:00–10:05, 1], [10:10–10:10, 0] and
                            // [10:15–10:15, 1].
                            tpPool.Add(periodTmp);
                        }
                    }
                }
            }

            //Die Timeperioden in eine Txt-TempDatei schreiben

            string strTempFile = Path.GetFileName(Path.GetTempFileName());
            // Path.GetTempFileName creates a uniquely named .tmp file in the user's temp folder.
            // Only its name is kept, so each call appends to a new file in the application's
            // Temp\Reports folder, which must exist. The .tmp extension is what the generators'
            // "*.tmp" filter picks up.
            using (StreamWriter sw = File.AppendText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"Temp\Reports\" + strTempFile))
            {
                foreach (TimePeriod tp in tpPool)
                {
                    // Each line holds
                    // FromTime,ToTime,PeriodType,Server,Resource,RessourceID,ServerDescription,
                    // with the times in the current culture's default DateTime text. This is the
                    // layout the positional getters and TimePeriod's parser read back.
                    sw.WriteLine(tp.FromTime + "," +
                        tp.ToTime + "," + tp.PeriodType + "," + Server + "," + Resource + "," +
                        RessourceID + "," + ServerDescription);
                }
            }


        }
        #region Getting entities from SQL Server using the 4 Reportdata methods
        /// <summary>
        /// Returns the distinct ResourceIDs in Checks as strings, in whatever order the database
        /// gives for the GROUP BY, or an empty list when no backend is selected. GetString requires
        /// the column to hold text, or it throws InvalidCastException.
        /// </summary>
        public static ArrayList EnumerateRessources()
        {
            ArrayList result = new ArrayList();
            switch (getDBType())
            {
                case 0://MsAccess
                    #region MsAccess

                    ArrayList resources = new ArrayList();
                    OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                    OleDbCommand myCommand = new OleDbCommand();
                    myCommand.CommandText = "SELECT ResourceID FROM Checks GROUP BY ResourceID";
                    myCommand.Connection = myConnection;
                    myConnection.Open();
                    OleDbDataReader myReader = myCommand.ExecuteReader();
                    while (myReader.Read())
                    {
                        // NULL IDs are skipped, so every entry in the list is a real ID.
                        if (!myReader.IsDBNull(0))
                        {
                            resources.Add(myReader.GetString(0));
                        }

                    }
                    myReader.Close();
                    myConnection.Close();
                    for (int i = 0; i < resources.Count; i++)
                    {
                        string hostName = string.Empty;
                        OleDbConnection myConnection1 = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
                        OleDbCommand myCommand1 = new OleDbCommand();
                        myCommand1.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=?";
                        myCommand1.Parameters.AddWithValue("@ResourceID", resources[i].ToString());
                        myCommand1.Connection = myConnection1;
                        myConnection1.Open();
                        hostName = (string)myCommand1.ExecuteScalar();
                        myConnection1.Close();

                        // Only the ID itself goes into the result.
                        result.Add(resources[i].ToString());

                    }
                    #endregion
                    break;
                case 1://MySql
                    #region MySql
                    ArrayList resources1 = new ArrayList();
                    ServerInspector.Config My_Config = new ServerInspector.Config();
                    My_Config.Read();
                    string MyConnectMySql = "Server=" +My_Config.MySqlServerHost+";Database=serverinspector"
                        + ";Uid="+My_Config.MySqlServerUserName+";Pwd="
                        + My_Config.MySqlServerPassword + ";";

                    MySqlConnection myMySqlConnection = new MySqlConnection(MyConnectMySql);
                    MySqlCommand myMySqlCommand = new MySqlCommand();
                    myMySqlCommand.CommandText = "SELECT ResourceID FROM Checks GROUP BY ResourceID";
                    myMySqlCommand.Connection = myMySqlConnection;
                    myMySqlConnection.Open();
                    MySqlDataReader myMySqlReader = myMySqlCommand.ExecuteReader();
                    while (myMySqlReader.Read())
                    {
                        if (!myMySqlReader.IsDBNull(0))
                        {
                            resources1.Add(myMySqlReader.GetString(0));
                        }

                    }
                    myMySqlReader.Close();
                    myMySqlConnection.Close();
                    for (int i = 0; i < resources1.Count; i++)
                    {
                        string hostName = string.Empty;
                        MySqlConnection myMySqlConnection1 = new MySqlConnection(MyConnectMySql);
                        MySqlCommand myMySqlCommand1 = new MySqlCommand();
                        myMySqlCommand1.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=@ResourceID";
                        myMySqlCommand1.Parameters.AddWithValue("@ResourceID", resources1[i].ToString());
                        myMySqlCommand1.Connection = myMySqlConnection1;
                        myMySqlConnection1.Open();
                        hostName = (string)myMySqlCommand1.ExecuteScalar();
                        myMySqlConnection1.Close();

                        // As in the Access path, only the ID string is added.
                        result.Add(resources1[i].ToString());

                    }

                    #endregion
                    break;
                case 2://MSSQL
                    #region MSQL

                    ArrayList resources2 = new ArrayList();
                    ServerInspector.Config My_Config_mssql = new ServerInspector.Config();
                    My_Config_mssql.Read();
                    string myConnectionStringMS = "Server=" + My_Config_mssql.SqlServerHost
                        + ";Database=serverinspector"
                        + ";User ID=" + My_Config_mssql.SqlServerUserName + " ;Password="
                        + My_Config_mssql.SqlServerPassword + ";Connect Timeout=15"
                        + ";Trusted_Connection=False;";

                    SqlConnection myMSSQLConnection = new SqlConnection(myConnectionStringMS);
                    SqlCommand myMSSQLCommand = new SqlCommand();
                    myMSSQLCommand.CommandText = "SELECT ResourceID FROM Checks GROUP BY ResourceID";
                    myMSSQLCommand.Connection = myMSSQLConnection;
                    myMSSQLConnection.Open();
                    SqlDataReader myMSSQLReader = myMSSQLCommand.ExecuteReader();
                    while (myMSSQLReader.Read())
                    {
                        if (!myMSSQLReader.IsDBNull(0))
                        {
                            resources2.Add(myMSSQLReader.GetString(0));
                        }

                    }
                    myMSSQLReader.Close();
                    myMSSQLConnection.Close();
                    for (int i = 0; i < resources2.Count; i++)
                    {
                        string hostName = string.Empty;
                        SqlConnection myMSSQLConnection1 = new SqlConnection(myConnectionStringMS);
                        SqlCommand myMSSQLCommand1 = new SqlCommand();
                        myMSSQLCommand1.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=@ResourceID";
                        myMSSQLCommand1.Parameters.AddWithValue("@ResourceID", resources2[i].ToString());
                        myMSSQLCommand1.Connection = myMSSQLConnection1;
                        myMSSQLConnection1.Open();
                        hostName = (string)myMSSQLCommand1.ExecuteScalar();
                        myMSSQLConnection1.Close();

                        // The SQL Server path also returns only the IDs.
                        result.Add(resources2[i].ToString());

                    }

                    #endregion
                    break;
                default:
                    break;
            }
            return result;
        }
        #endregion

        #region Generate TXT, HTML reports
        
        /// <summary>
        /// Fills the summary template with one server block per server. Each block holds a check
        /// block per temp file of that server, showing uptime and downtime, and a pie-chart script
        /// with percentages. The result is written to summary.html. Any missing template throws
        /// before anything is written.
        /// </summary>
        public static void GenerateHTMLSummaryReport(string tempDir, DateTime fromDate, DateTime toDate)
        {
            DirectoryInfo myReportDirInfo = new DirectoryInfo(tempDir);
            //Get all temp files
            FileInfo[] tmpFiles = myReportDirInfo.GetFiles("*.tmp");
            ArrayList servers = new ArrayList();

            //Open the Template the Template (H U G E amount of text)
            string summaryReports = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\Summary.html"));
            // The templates are read from the application base path, not the data directory, so
            // they come from where the program is installed.
            string resourceReport = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\SummaryServer.html"));
            string resourceReporthelp = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\SummaryCheck.html"));
            string javaScriptPieChart = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\SummaryJavaScriptChart.js"));
            string resourceReportString = string.Empty;
            string javaScriptPieChartString = string.Empty;

            // Servers are read from the fixed Temp\Reports folder, while the files below come from
            // tempDir. The names only line up when tempDir is that same folder.
            servers = GetServersFromTempFiles();
            // ToShortDateString uses the current culture, so the dates in the report follow the
            // machine's settings.
            summaryReports = summaryReports.Replace("##FROMDATE##", fromDate.ToShortDateString());
            summaryReports = summaryReports.Replace("##TODATE##", toDate.ToShortDateString());
            foreach (string server in servers)
            {
                // The server block is appended with ##DESCRIPTION## and the check placeholders
                // still open, and the loop below fills them in.
                resourceReportString = resourceReportString + resourceReport.Replace("##SERVER##", server) + System.Environment.NewLine + System.Environment.NewLine;
                foreach (FileInfo tmpFile in tmpFiles)
                {
                    if (tmpFile.Length != 0)
                    {
                        TimeSpan totalUp = new TimeSpan();
                        TimeSpan totalDown = new TimeSpan();
                        // The first line of each file is read again for every server, so each file
                        // is opened once per server only for this name test.
                        if (server == GetServerameFromTempFile(tmpFile.FullName))
                        {
                            // The replace works on the whole text built so far. Earlier servers'
                            // descriptions are already filled in, so the first matching file of
                            // this server fills its block and later files find nothing left to
                            // replace.
                            resourceReportString = resourceReportString.Replace("##DESCRIPTION##", GetServerDescriptionFromTempFile(tmpFile.FullName));
                            //build report items
                            string time = "";
                            //get lines from temp file in order to parse Time sums
                            StreamReader sr = new StreamReader(tmpFile.FullName);
                            while ((time = sr.ReadLine()) != null)
                            {
                                //parse check list items and build time spans for OK and not OK                    
                                TimePeriod myTimePeriod = new TimePeriod(time);
                                // Same exact "OK" rule as the text summary; any other status
                                // counts as downtime.
                                if (myTimePeriod.Status == "OK")
                                {
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref totalUp);
                                }
                                else
                                {
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref totalDown);
                                }
                            }
                            sr.Close();
                            string upActualPercentage = string.Empty;
                            string downActualPercentage = string.Empty;
                            // The percentages are used only in the chart script; the HTML shows
                            // the spans as days, hours and minutes.
                            GetPercentages(totalUp, totalDown, ref upActualPercentage, ref downActualPercentage);
                            // The hyphen-free ID (e.g. "a1-b2" becomes "a1b2") goes into both the
                            // check block and the chart script, so both carry the same text.
                            resourceReportString = resourceReportString
                                + resourceReporthelp.Replace("##TYPE##", GetRessourceNameFromTempFile(tmpFile.FullName))
                                .Replace("##RESSOURCEID##", GetRessourceIDFromTempFile(tmpFile.FullName).Replace("-", ""))
                                .Replace("##UPTIME##", totalUp.Days + " day(s) " + totalUp.Hours + " hour(s) " + totalUp.Minutes + " minute(s)")
                                .Replace("##DOWNTIME##", totalDown.Days + " day(s) " + totalDown.Hours + " hour(s) " + totalDown.Minutes + " minute(s)")
                                + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine;

                            javaScriptPieChartString = javaScriptPieChartString + javaScriptPieChart.Replace("##RESSOURCEID##", GetRessourceIDFromTempFile(tmpFile.FullName).Replace("-", ""))
                                .Replace("##UPTIME##", upActualPercentage).Replace("##DOWNTIME##", downActualPercentage);
                        }
                    }
                }
            }

            // Both placeholders are filled only after all servers are done, so the whole list goes
            // in at once.
            summaryReports = summaryReports.Replace("##CHECKS##", resourceReportString);
            summaryReports = summaryReports.Replace("##JAVASCRIPT##", javaScriptPieChartString);
            //clear summary report
            StreamWriter sw = File.CreateText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\summary.html");
            // Creating and closing the file first empties any earlier summary.html before the
            // append writes the new one.
            sw.Close();
            //open summary report
            StreamWriter sw1 = File.AppendText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\summary.html");
            sw1.WriteLine(summaryReports);
            sw1.Close();
        }

        public static string ComputeUpTime(string fileName)
        {
            try
            {
                ArrayList _List = new ArrayList();
                string _Line = "";
                //get lines from temp file in order to parse Time sums
                StreamReader _ReadStream = new StreamReader(fileName);
                while ((_Line = _ReadStream.ReadLine()) != null)
                {
                    _List.Add(_Line);
                }
                _ReadStream.Close();
                TimeSpan _TotalUp = new TimeSpan();
                return (_TotalUp.Days + " days " + _TotalUp.Hours + " hours "
                    + _TotalUp.Minutes + " minutes " + _TotalUp.Seconds + " seconds");
            }
            catch
            {
                return "0 days 0 hours 0 minutes 0 seconds";
            }            
        }

        public static string ComputeDownTime(string fileName)
        {
            try
            {
                ArrayList _List = new ArrayList();
                string _Line = "";
                //get lines from temp file in order to parse Time sums
                StreamReader _ReadStream = new StreamReader(fileName);
                while ((_Line = _ReadStream.ReadLine()) != null)
                {
                    _List.Add(_Line);
                }
                _ReadStream.Close();
                TimeSpan _TotalDown = new TimeSpan();                
                return (_TotalDown.Days + " days " + _TotalDown.Hours + " hours "
                    + _TotalDown.Minutes + " minutes " + _TotalDown.Seconds + " seconds");
            }
            catch
            {
                return "0 days 0 hours 0 minutes 0 seconds";
            }       
            }

        /// <summary>
        /// Collects the distinct server names from the first line of every non-empty .tmp file in
        /// the Temp\Reports folder, in order of first appearance. ArrayList.Contains compares with
        /// string equality, so "Web" and "web" count as two servers.
        /// </summary>
        public static ArrayList GetServersFromTempFiles()
        {
            ArrayList result = new ArrayList();
            DirectoryInfo myReportDirInfo = new DirectoryInfo(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"Temp\Reports");
            //Get all temp files
            FileInfo[] tmpFiles = myReportDirInfo.GetFiles("*.tmp");
            string curServer = string.Empty;
            string curResource = string.Empty;
            //parse temp files
            foreach (FileInfo tmpFile in tmpFiles)
            {
                // Empty files are skipped because reading their first line would throw.
                if (tmpFile.Length != 0)
                {
                    curServer = GetServerameFromTempFile(tmpFile.FullName);
                    curResource = GetRessourceNameFromTempFile(tmpFile.FullName);
                    //If we do not have added this server before, let's add it
                    if (!result.Contains(curServer))
                    {
                        result.Add(curServer);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Turns two spans into percentage text of their sum, using total minutes as doubles. For
        /// example, up 90 and down 30 minutes give "75" and "25", and up 1 with down 2 gives about
        /// 33.33 and 66.67. When both are zero the division is 0/0, which yields NaN in double
        /// arithmetic, and its text is returned.
        /// </summary>
        public static void GetPercentages(TimeSpan UpTime, TimeSpan DownTime, ref string UpTimePercentage, ref string DownTimePercentage)
        {

            double up = Convert.ToDouble(UpTime.TotalMinutes);
            double down = Convert.ToDouble(DownTime.TotalMinutes);

            double all = up + down;

            // double.ToString uses the current culture. Replacing ',' with '.' gives a dot decimal
            // point under cultures that use a comma, e.g. "33,3333" becomes "33.3333".
            UpTimePercentage = ((up / (all) * 100)).ToString().Replace(",", ".");
            DownTimePercentage = ((down / (all) * 100)).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Fills the detailed template with each server's block. Inside it go one check block per
        /// temp file with a table row per period, plus a bar-chart script per file and a pie-chart
        /// script per server. The result is written to report.html. fromDate and toDate are placed
        /// in the template as passed, without formatting.
        /// </summary>
        public static void GenerateHTMLDetailedReport(string tempDir, string fromDate, string toDate)
        {
            DirectoryInfo myReportDirInfo = new DirectoryInfo(tempDir);
            //Get all temp files
            FileInfo[] tmpFiles = myReportDirInfo.GetFiles("*.tmp");
            ArrayList servers = new ArrayList();

            // As in the summary, servers come from the fixed Temp\Reports folder, so they only
            // match the files in tempDir when it is that folder.
            servers = GetServersFromTempFiles();


            //Open the Template the Template (H U G E amount of text)
            string detailedReports = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\Detailed.html"));
            string serverReport = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\DetailedServer.html"));
            string serverReporthelp = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\DetailedCheck.html"));
            string checkHistoryTableitem = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\DetailedCheckItem.html"));
            string javaScriptPieChart = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\DetailedJavaScriptChart.js"));
            string javaScriptBarChart = (File.ReadAllText(ServerInspector.SICore.getBasePath() + @"report wizard\templates\DetailedJavaScriptBarChart.js"));

            string serverReportString = string.Empty;
            string jsString = string.Empty;

            detailedReports = detailedReports.Replace("##FROMDATE##", fromDate);
            detailedReports = detailedReports.Replace("##TODATE##", toDate);

            foreach (string server in servers)
            {

                // Fresh copies of the templates are taken for each server, so earlier replacements
                // do not carry over to the next server.
                string serverReportTmp = serverReport;
                string javaScriptPieChartTmp = javaScriptPieChart;
                serverReportTmp = serverReportTmp.Replace("##SERVER##", server);
                // Dots and spaces are stripped for the ##ID## value, so "db 01.lan" becomes
                // "db01lan". The same text is used for the pie chart below.
                serverReportTmp = serverReportTmp.Replace("##ID##", server.Replace(".", "").Replace(" ", ""));
                serverReportString = serverReportString + serverReportTmp + System.Environment.NewLine + System.Environment.NewLine;

                string serverReporthelpString = serverReporthelp;
                string checkHistoryTableitemString = checkHistoryTableitem;
                string checkHistory = string.Empty;
                // These totals gather all of the server's files for its pie chart; singleUp and
                // singleDown below cover one file for its bar chart.
                TimeSpan totalUp = new TimeSpan();
                TimeSpan totalDown = new TimeSpan();

                foreach (FileInfo tmpFile in tmpFiles)
                {
                    if (tmpFile.Length != 0)
                    {
                        TimeSpan singleUp = new TimeSpan();
                        TimeSpan singleDown = new TimeSpan();
                        if (server == GetServerameFromTempFile(tmpFile.FullName))
                        {
                            // The check block, which holds ##CHECKITEMS##, is appended before its
                            // rows are built. That placeholder is filled after this file's lines
                            // have been read.
                            string tmpString = serverReporthelpString
                                .Replace("##TYPE##", GetRessourceNameFromTempFile(tmpFile.FullName))
                                .Replace("##RESSOURCEID##", GetRessourceIDFromTempFile(tmpFile.FullName).Replace("-", "")) + System.Environment.NewLine
                                + System.Environment.NewLine + System.Environment.NewLine;

                            checkHistory = checkHistory + tmpString;

                            // Same rule as in the summary: only blocks whose ##DESCRIPTION## is
                            // still open get filled, so the first matching file of each server
                            // sets it.
                            serverReportString = serverReportString.Replace("##DESCRIPTION##", GetServerDescriptionFromTempFile(tmpFile.FullName));
                            string javaScriptBarChartString = javaScriptBarChart;

                            string tmpReportString = string.Empty;
                            string color = string.Empty;
                            string upActualPercentage = string.Empty;

                            //build report items
                            StreamReader sr = new StreamReader(tmpFile.FullName);
                            // Here upActualPercentage holds each raw temp-file line, not a
                            // percentage.
                            while ((upActualPercentage = sr.ReadLine()) != null)
                            {
                                //parse check list items and build time spans for OK and not OK                    
                                TimePeriod myTimePeriod = new TimePeriod(upActualPercentage);

                                // Rows are coloured green for exactly "OK" and red for any other
                                // status.
                                if (myTimePeriod.Status == "OK")
                                {
                                    color = "green";
                                }
                                else
                                {
                                    color = "red";
                                }
                                // Each row shows the period's times in the default DateTime text
                                // and its length through ParseSum, which drops seconds.
                                tmpReportString = tmpReportString
                                    + checkHistoryTableitemString.Replace("##STATUS##", myTimePeriod.Status)
                                    .Replace("##FROM##", myTimePeriod.FromTime.ToString())
                                    .Replace("##TO##", myTimePeriod.ToTime.ToString())
                                    .Replace("##DURATION##", ParseSum(myTimePeriod.FromTime, myTimePeriod.ToTime))
                                    .Replace("##COLOR##", color);
                                // Each period is added both to the server's totals and to this
                                // file's totals.
                                if (myTimePeriod.Status == "OK")
                                {
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref totalUp);
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref singleUp);
                                }
                                else
                                {
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref totalDown);
                                    SumTimePeriod(myTimePeriod.FromTime, myTimePeriod.ToTime, ref singleDown);
                                }
                            }
                            sr.Close();
                            // Earlier check blocks of this server already had their ##CHECKITEMS##
                            // filled, so only the block just appended takes these rows.
                            checkHistory = checkHistory.Replace("##CHECKITEMS##", tmpReportString);
                            string upActualPercentageString = string.Empty;
                            string downActualPercentageString = string.Empty;
                            // Bar-chart percentages come from this file's totals alone; zero
                            // totals give NaN text as described in GetPercentages.
                            GetPercentages(singleUp, singleDown, ref upActualPercentageString, ref downActualPercentageString);
                            javaScriptBarChartString = javaScriptBarChartString
                                .Replace("##RESSOURCEID##", GetRessourceIDFromTempFile(tmpFile.FullName).Replace("-", ""))
                                .Replace("##UPTIME##", upActualPercentageString.ToString())
                                .Replace("##DOWNTIME##", downActualPercentageString.ToString()) + System.Environment.NewLine + System.Environment.NewLine;

                            jsString = jsString + javaScriptBarChartString;
                        }
                    }
                }
                string upActual = string.Empty;
                string downActual = string.Empty;
                // Pie-chart percentages use the server's totals over all its files.
                GetPercentages(totalUp, totalDown, ref upActual, ref downActual);
                javaScriptPieChartTmp = javaScriptPieChartTmp.Replace("##ID##", server.Replace(".", "").Replace(" ", ""))
                    .Replace("##UPTIME##", upActual.ToString())
                    .Replace("##DOWNTIME##", downActual.ToString()) + System.Environment.NewLine + System.Environment.NewLine;
                jsString = jsString + javaScriptPieChartTmp;

                // Earlier servers' ##CHECKS## are already filled, so this fills only the current
                // server's block. It must run inside the loop, after that block was appended.
                serverReportString = serverReportString.Replace("##CHECKS##", checkHistory);

            }

            // The servers and all chart scripts are placed into the page only after every server
            // is done.
            detailedReports = detailedReports.Replace("##SERVERS##", serverReportString);
            detailedReports = detailedReports.Replace("##JAVASCRIPT##", jsString);

            //write file
            StreamWriter sw = File.CreateText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\report.html");
            // Creating and closing report.html first empties any earlier report before the new one
            // is appended.
            sw.Close();
            StreamWriter sw1 = File.AppendText(ServerInspector.SICore.GetLocalApplicationDataDirectory() + @"reports\report.html");
            sw1.WriteLine(detailedReports);
            sw1.Close();
        }

        #endregion    
    }//end Engine
}//end ReportWIzardEngine
