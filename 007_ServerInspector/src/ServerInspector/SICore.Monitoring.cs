using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using MySql.Data.MySqlClient;

namespace ServerInspector
{
    /// <summary>
    /// The members the monitoring engine's checks call: maintenance hours, the network and
    /// protocol checks, host metrics, databases, files and the event log.
    /// </summary>
    public static partial class SICore
    {
        /// <summary>
        /// Runs the engine's threads under another Windows account.
        /// </summary>
        public static class ImpersonationUtil
        {
            [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            private static extern bool LogonUser(string username, string domain, string password, int logonType, int logonProvider, out IntPtr token);

            /// <summary>
            /// Logs the account on (new credentials for the network, as a remote check needs) and
            /// impersonates it on the calling thread until the returned context is undone; throws
            /// when the logon fails.
            /// </summary>
            public static WindowsImpersonationContext Impersonate(string username, string password, string domain)
            {
                IntPtr token;
                if (!LogonUser(username, domain, password, 9, 3, out token))
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                return new WindowsIdentity(token).Impersonate();
            }
        }

        /// <summary>
        /// True unless the current hour is a maintenance hour: the day string holds a character
        /// per hour, '1' for maintenance.
        /// </summary>
        public static bool MonitoringAllowed(string dayValue)
        {
            int hour = DateTime.Now.Hour;
            return dayValue == null || dayValue.Length <= hour || dayValue[hour] != '1';
        }

        /// <summary>
        /// The WMI namespace root\CIMV2 of a host, with the credentials unless it is this machine.
        /// </summary>
        private static ManagementScope GetWmiScope(string host, string username, string password, string domain)
        {
            ConnectionOptions options = new ConnectionOptions();
            if (!IsLocalHost(host) && username != string.Empty)
            {
                options.Username = username;
                options.Password = password;
                options.Authority = "ntlmdomain:" + domain;
            }
            ManagementScope scope = new ManagementScope("\\\\" + host + "\\root\\CIMV2", options);
            scope.Connect();
            return scope;
        }

        private static ManagementObjectCollection QueryWmi(string host, string username, string password, string domain, string query)
        {
            return new ManagementObjectSearcher(GetWmiScope(host, username, password, domain), new ObjectQuery(query)).Get();
        }

        /// <summary>
        /// Sends echo requests (timeout in seconds each); true when the host answers one.
        /// </summary>
        public static bool CheckPing(string host, int timeout, int echoRequests)
        {
            using (Ping ping = new Ping())
            {
                for (int i = 0; i < echoRequests; i++)
                {
                    if (ping.Send(host, timeout * 1000).Status == IPStatus.Success)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Logs on to an FTP server (anonymous without a user name) and lists its root folder.
        /// </summary>
        public static bool CheckFTP(string host, string username, string password, string port, bool passive)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + host + ":" + port + "/");
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.UsePassive = passive;
            request.KeepAlive = false;
            if (username != string.Empty)
                request.Credentials = new NetworkCredential(username, password);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                reader.ReadToEnd();
            }
            return true;
        }

        /// <summary>
        /// Uploads a file by its name into the folder the host names (ftp://host[/folder]).
        /// </summary>
        public static void FTPUploadFile(string host, string username, string password, bool passive, string file)
        {
            string name = Path.GetFileName(file.Replace('\\', Path.DirectorySeparatorChar));
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + host.TrimEnd('/') + "/" + name);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.UsePassive = passive;
            request.KeepAlive = false;
            if (username != string.Empty)
                request.Credentials = new NetworkCredential(username, password);
            byte[] content = File.ReadAllBytes(file);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }
            using (WebResponse response = request.GetResponse())
            {
            }
        }

        /// <summary>
        /// Talks SMTP with a server (timeout in seconds): greeting, EHLO, with authentication
        /// AUTH LOGIN, and when recipients are given (separated by ',' or ';') a test mail from
        /// the sender to them. True when every answer is a success.
        /// </summary>
        public static bool CheckSMTP(string host, string port, string timeout, string username, string password, string recipients, bool useAuthentication, string sender)
        {
            using (TcpClient client = new TcpClient())
            {
                client.ReceiveTimeout = Convert.ToInt32(timeout) * 1000;
                client.SendTimeout = client.ReceiveTimeout;
                client.Connect(host, Convert.ToInt32(port));
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII);
                writer.NewLine = "\r\n";
                writer.AutoFlush = true;
                bool ok = SmtpReply(reader, "220");
                ok = ok && SmtpCommand(reader, writer, "EHLO " + Dns.GetHostName(), "250");
                if (ok && useAuthentication)
                {
                    ok = SmtpCommand(reader, writer, "AUTH LOGIN", "334") &&
                        SmtpCommand(reader, writer, Convert.ToBase64String(Encoding.UTF8.GetBytes(username)), "334") &&
                        SmtpCommand(reader, writer, Convert.ToBase64String(Encoding.UTF8.GetBytes(password)), "235");
                }
                string[] to = recipients.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (ok && to.Length > 0)
                {
                    ok = SmtpCommand(reader, writer, "MAIL FROM:<" + sender.Trim() + ">", "250");
                    foreach (string recipient in to)
                        ok = ok && SmtpCommand(reader, writer, "RCPT TO:<" + recipient.Trim() + ">", "250");
                    ok = ok && SmtpCommand(reader, writer, "DATA", "354") &&
                        SmtpCommand(reader, writer, "From: " + sender.Trim() + "\r\nTo: " + string.Join(", ", to) +
                            "\r\nSubject: Server Inspector SMTP check\r\n\r\nThis message is from Server Inspector to check your SMTP server.\r\n.", "250");
                }
                if (ok)
                    SmtpCommand(reader, writer, "QUIT", "221");
                return ok;
            }
        }

        private static bool SmtpCommand(StreamReader reader, StreamWriter writer, string command, string code)
        {
            writer.WriteLine(command);
            return SmtpReply(reader, code);
        }

        /// <summary>
        /// Reads a reply (all its lines) and tells whether it has the expected code.
        /// </summary>
        private static bool SmtpReply(StreamReader reader, string code)
        {
            string line = reader.ReadLine();
            while (line != null && line.Length > 3 && line[3] == '-')
                line = reader.ReadLine();
            return line != null && line.StartsWith(code);
        }

        /// <summary>
        /// Logs on to a POP3 server (timeout in seconds); with checkForMessages the mailbox must
        /// hold a message.
        /// </summary>
        public static bool CheckPOP3(string host, string port, string timeout, string username, string password, bool useSsl, bool checkForMessages)
        {
            OpenPOP.POP3.POPClient pop = new OpenPOP.POP3.POPClient();
            pop.ReceiveTimeOut = Convert.ToInt32(timeout) * 1000;
            pop.Connect(host, Convert.ToInt32(port), useSsl);
            pop.Authenticate(username, password);
            bool ok = !checkForMessages || pop.GetMessageCount() > 0;
            pop.Disconnect();
            return ok;
        }

        /// <summary>
        /// Logs on to an IMAP server (timeout in seconds) and selects the mailbox (INBOX when
        /// none is set); with checkForMessages the mailbox must hold a message.
        /// </summary>
        public static bool CheckIMAP(string host, string port, string timeout, string username, string password, bool useSsl, bool checkForMessages, string mailbox)
        {
            ActiveUp.Net.Mail.Imap4Client imap = new ActiveUp.Net.Mail.Imap4Client();
            imap.ReceiveTimeout = Convert.ToInt32(timeout) * 1000;
            if (useSsl)
                imap.ConnectSsl(host, Convert.ToInt32(port));
            else
                imap.Connect(host, Convert.ToInt32(port));
            imap.Login(username, password);
            ActiveUp.Net.Mail.Mailbox box = imap.SelectMailbox(string.IsNullOrEmpty(mailbox) ? "INBOX" : mailbox);
            bool ok = !checkForMessages || box.MessageCount > 0;
            imap.Disconnect();
            return ok;
        }

        /// <summary>
        /// Compares a host's clock with an NTP server's: the NTP time (UTC) is moved into the
        /// host's zone ("UTC +1"; an hour more with daylight saving while it is in force here),
        /// and the two may differ by the allowed minutes and seconds. serverTime gets the host's
        /// time. False, written to the debug log, when the NTP server or the host does not answer.
        /// </summary>
        public static bool IsNTPOK(string ntpServer, string host, string username, string password, string domain, bool daylightSaving, string timeZone, int diffMinutes, int diffSeconds, ref DateTime serverTime)
        {
            try
            {
                DateTime ntpTime = GetNtpTime(ntpServer);
                serverTime = DateTime.Now;
                if (!IsLocalHost(host))
                {
                    foreach (ManagementObject os in QueryWmi(host, username, password, domain, "SELECT LocalDateTime FROM Win32_OperatingSystem"))
                        serverTime = DateTime.ParseExact(os["LocalDateTime"].ToString().Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }
                string zone = timeZone.ToUpper().Replace("UTC", "").Replace("GMT", "").Replace(" ", "");
                TimeSpan offset = TimeSpan.Zero;
                if (zone != string.Empty)
                {
                    string[] parts = zone.TrimStart('+', '-').Split(':');
                    offset = new TimeSpan(Convert.ToInt32(parts[0]), parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0, 0);
                    if (zone.StartsWith("-"))
                        offset = offset.Negate();
                }
                if (daylightSaving && TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                    offset = offset.Add(TimeSpan.FromHours(1));
                double difference = Math.Abs((serverTime - ntpTime.Add(offset)).TotalSeconds);
                return difference <= diffMinutes * 60 + diffSeconds;
            }
            catch (Exception ex)
            {
                WriteDebugLog("IsNTPOK " + ntpServer + " - ", ex);
                return false;
            }
        }

        /// <summary>
        /// The time (UTC) an NTP server gives in its answer to an SNTP request on UDP port 123.
        /// </summary>
        private static DateTime GetNtpTime(string ntpServer)
        {
            byte[] request = new byte[48];
            request[0] = 0x1B;
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 5000;
                udp.Connect(ntpServer, 123);
                udp.Send(request, request.Length);
                IPEndPoint from = null;
                byte[] reply = udp.Receive(ref from);
                ulong seconds = ((ulong)reply[40] << 24) | ((ulong)reply[41] << 16) | ((ulong)reply[42] << 8) | reply[43];
                ulong fraction = ((ulong)reply[44] << 24) | ((ulong)reply[45] << 16) | ((ulong)reply[46] << 8) | reply[47];
                return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(seconds * 1000 + fraction * 1000 / 0x100000000UL);
            }
        }

        /// <summary>
        /// Connects to a Microsoft SQL Server database and runs the query when one is set.
        /// </summary>
        public static bool CheckMSSQLDB(string host, string username, string password, string database, string query)
        {
            using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection("Server=" + host + ";User ID=" + username + ";Password=" + password + ";Database=" + database + ";"))
            {
                connection.Open();
                if (query.Trim() != string.Empty)
                    new System.Data.SqlClient.SqlCommand(query, connection).ExecuteReader().Close();
            }
            return true;
        }

        /// <summary>
        /// Connects to a MySQL database and runs the query when one is set.
        /// </summary>
        public static bool CheckMySQLDB(string host, string username, string password, string database, string query)
        {
            using (MySqlConnection connection = new MySqlConnection("Server=" + host + ";Uid=" + username + ";Pwd=" + password + ";Database=" + database + ";"))
            {
                connection.Open();
                if (query.Trim() != string.Empty)
                    new MySqlCommand(query, connection).ExecuteReader().Close();
            }
            return true;
        }

        /// <summary>
        /// Connects to an Oracle database (the service name given as database) and runs the
        /// query when one is set.
        /// </summary>
        public static bool CheckOracleDB(string host, string port, string username, string password, string database, string query)
        {
            string dataSource = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + host + ")(PORT=" + port + "))(CONNECT_DATA=(SERVICE_NAME=" + database + ")))";
            using (System.Data.OracleClient.OracleConnection connection = new System.Data.OracleClient.OracleConnection("Data Source=" + dataSource + ";User Id=" + username + ";Password=" + password + ";"))
            {
                connection.Open();
                if (query.Trim() != string.Empty)
                    new System.Data.OracleClient.OracleCommand(query, connection).ExecuteReader().Close();
            }
            return true;
        }

        /// <summary>
        /// The processor load of a host in percent, measured over a second here, through WMI
        /// (Win32_Processor) on another host.
        /// </summary>
        public static int GetCPUUsage(string host, string username, string password, string domain)
        {
            if (IsLocalHost(host))
            {
                using (PerformanceCounter counter = new PerformanceCounter("Processor", "% Processor Time", "_Total"))
                {
                    counter.NextValue();
                    System.Threading.Thread.Sleep(1000);
                    return (int)counter.NextValue();
                }
            }
            int sum = 0;
            int count = 0;
            foreach (ManagementObject cpu in QueryWmi(host, username, password, domain, "SELECT LoadPercentage FROM Win32_Processor"))
            {
                sum += Convert.ToInt32(cpu["LoadPercentage"]);
                count++;
            }
            return count == 0 ? 0 : sum / count;
        }

        /// <summary>
        /// The free physical memory of a host in MB.
        /// </summary>
        public static long GetFreeRamInMB(string host, string username, string password, string domain)
        {
            if (IsLocalHost(host))
            {
                if (Type.GetType("Mono.Runtime") != null)
                {
                    using (PerformanceCounter counter = new PerformanceCounter("Mono Memory", "Available Physical Memory"))
                        return counter.RawValue / (1024 * 1024);
                }
                using (PerformanceCounter counter = new PerformanceCounter("Memory", "Available MBytes"))
                    return counter.RawValue;
            }
            foreach (ManagementObject os in QueryWmi(host, username, password, domain, "SELECT FreePhysicalMemory FROM Win32_OperatingSystem"))
                return Convert.ToInt64(os["FreePhysicalMemory"]) / 1024;
            return 0;
        }

        /// <summary>
        /// The free space of a drive ("C:", or a mount point here) in GB or MB.
        /// </summary>
        public static long GetFreeDriveSpace(string host, string username, string password, string domain, string drive, bool inGB)
        {
            long free = 0;
            if (IsLocalHost(host))
            {
                free = new DriveInfo(drive).AvailableFreeSpace;
            }
            else
            {
                foreach (ManagementObject disk in QueryWmi(host, username, password, domain, "SELECT FreeSpace FROM Win32_LogicalDisk WHERE DeviceID = '" + drive.TrimEnd('\\').Substring(0, 1) + ":'"))
                    free = Convert.ToInt64(disk["FreeSpace"]);
            }
            return free / (inGB ? 1024L * 1024 * 1024 : 1024L * 1024);
        }

        /// <summary>
        /// Reads a printer's state through WMI (Win32_Printer). False, with the state's code,
        /// when a state whose alert is set holds: 1279 offline, 12 a general error, else the
        /// detected error state (3 low paper … 11 output bin full).
        /// </summary>
        public static bool CheckPrinter(string printer, string host, string username, string password, string domain, bool generalError, bool offline,
            bool lowPaper, bool lowToner, bool noPaper, bool noToner, bool doorOpen, bool jammed, bool serviceRequested, bool outputBinFull, ref string statusCode)
        {
            try
            {
                bool[] alerts = { false, false, false, lowPaper, noPaper, lowToner, noToner, doorOpen, jammed, false, serviceRequested, outputBinFull };
                foreach (ManagementObject p in QueryWmi(host, username, password, domain, "SELECT * FROM Win32_Printer WHERE Name = '" + printer.Replace("\\", "\\\\") + "'"))
                {
                    int state = Convert.ToInt32(p["DetectedErrorState"]);
                    if (offline && (Convert.ToBoolean(p["WorkOffline"]) || state == 9 || Convert.ToInt32(p["PrinterStatus"]) == 7))
                        statusCode = "1279";
                    else if (generalError && state == 1)
                        statusCode = "12";
                    else if (state < alerts.Length && alerts[state])
                        statusCode = state.ToString();
                    return statusCode == string.Empty;
                }
            }
            catch (Exception ex)
            {
                WriteDebugLog("CheckPrinter " + printer + " on " + host + " - ", ex);
            }
            return false;
        }

        /// <summary>
        /// Runs a program and compares its exit code, or else its output (trimmed), with the
        /// expected value by the operator.
        /// </summary>
        public static bool CheckExeCode(string exePath, string parameters, bool checkExitCode, Resource.ExitCodeOperator exitCodeOp,
            Resource.ExitCodeOutputOperator outputOp, int exitCode, string expectedOutput)
        {
            ProcessStartInfo info = new ProcessStartInfo(exePath, parameters);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            string output;
            int code;
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                code = process.ExitCode;
            }
            if (checkExitCode)
            {
                switch (exitCodeOp)
                {
                    case Resource.ExitCodeOperator.ecoEqualTo: return code == exitCode;
                    case Resource.ExitCodeOperator.ecoNotEqualTo: return code != exitCode;
                    case Resource.ExitCodeOperator.ecoLessThan: return code < exitCode;
                    case Resource.ExitCodeOperator.ecoLessOrEqualThan: return code <= exitCode;
                    case Resource.ExitCodeOperator.ecoGreaterThan: return code > exitCode;
                    default: return code >= exitCode;
                }
            }
            switch (outputOp)
            {
                case Resource.ExitCodeOutputOperator.ecoEqualTo: return output == expectedOutput;
                case Resource.ExitCodeOutputOperator.ecoContains: return output.Contains(expectedOutput);
                case Resource.ExitCodeOutputOperator.ecoDoesNotContain: return !output.Contains(expectedOutput);
                case Resource.ExitCodeOutputOperator.ecoNotEqualTo: return output != expectedOutput;
            }
            decimal value = Convert.ToDecimal(output, CultureInfo.InvariantCulture);
            decimal expected = Convert.ToDecimal(expectedOutput, CultureInfo.InvariantCulture);
            switch (outputOp)
            {
                case Resource.ExitCodeOutputOperator.ecoLessThan: return value < expected;
                case Resource.ExitCodeOutputOperator.ecoLessOrEqualThan: return value <= expected;
                case Resource.ExitCodeOutputOperator.ecoGreaterThan: return value > expected;
                default: return value >= expected;
            }
        }

        /// <summary>
        /// The number a string of binary digits stands for ("0000000101" is 5).
        /// </summary>
        public static int ToDecimal(string binary)
        {
            return Convert.ToInt32(binary, 2);
        }

        /// <summary>
        /// The entries of an event log of a host (the machine's own or another's), with the entry
        /// type numbered 1 error, 2 warning, 3 information, 4 success audit, 5 failure audit (0
        /// none).
        /// </summary>
        public static ArrayList GetEventLogItems(string host, string username, string password, string domain, string logName)
        {
            EventLogEntryType[] types = { EventLogEntryType.Error, EventLogEntryType.Warning, EventLogEntryType.Information,
                EventLogEntryType.SuccessAudit, EventLogEntryType.FailureAudit };
            ArrayList items = new ArrayList();
            using (EventLog log = new EventLog(logName, IsLocalHost(host) ? "." : host))
            {
                foreach (EventLogEntry entry in log.Entries)
                {
                    EventLogItem item = new EventLogItem();
                    item.LogTime = entry.TimeGenerated;
                    item.EventType = (Array.IndexOf(types, entry.EntryType) + 1).ToString();
                    item.EventTypeString = entry.EntryType.ToString();
                    item.EventID = (entry.InstanceId & 0xFFFF).ToString();
                    item.EventSource = entry.Source;
                    item.EventCategory = entry.Category;
                    item.EventUser = entry.UserName;
                    item.Description = entry.Message;
                    items.Add(item);
                }
            }
            return items;
        }

        /// <summary>
        /// The size of the files in a folder and its sub folders, in bytes.
        /// </summary>
        public static long GetDirectorySize(DirectoryInfo dir)
        {
            long size = 0;
            foreach (FileInfo file in dir.GetFiles("*", SearchOption.AllDirectories))
                size += file.Length;
            return size;
        }

        public static string ReadFileToString(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Writes the text into a file, replacing it; the folder is made when missing.
        /// </summary>
        public static void WriteStringToFile(string content, string path)
        {
            string file = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, content);
        }

        /// <summary>
        /// The MD5 hash of a file's content in hex.
        /// </summary>
        public static string GetFileHash(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
            }
        }
    }
}
