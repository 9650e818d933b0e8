using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using Microsoft.Win32;
using Org.Mentalis.Files;

namespace ServerInspector
{
    /// <summary>
    /// Shared helpers of all programs of the suite: the install and data folders, the settings
    /// files, the debug log, the recipient look-ups over users and groups, and the actions.
    /// </summary>
    public static partial class SICore
    {
        private const string RegistryKey = "SOFTWARE\\TALTANOR GmbH\\Server Inspector";
        private const string RegistryKey64Bit = "SOFTWARE\\Wow6432Node\\TALTANOR GmbH\\Server Inspector";
        private static readonly object DebugLogLock = new object();

        /// <summary>
        /// The product's registry key: the Wow6432Node one only when the plain key is missing
        /// and that one exists.
        /// </summary>
        private static string GetRegistryRootKey()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey, false))
                {
                    if (key != null)
                        return RegistryKey;
                }
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey64Bit, false))
                {
                    if (key != null)
                        return RegistryKey64Bit;
                }
            }
            catch (Exception)
            {
            }
            return RegistryKey;
        }

        private static string GetRegistryValue(string name)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRegistryRootKey(), false))
                {
                    object value = key == null ? null : key.GetValue(name);
                    return value == null ? string.Empty : value.ToString();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static void SetRegistryValue(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(GetRegistryRootKey()))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// The install folder (registry value AppPath) ending in a backslash, or an empty string
        /// when it is not set.
        /// </summary>
        public static string getBasePath()
        {
            string srcDir = GetRegistryValue("AppPath");
            if (srcDir != string.Empty && !srcDir.EndsWith(@"\"))
                srcDir += @"\";
            return srcDir;
        }

        /// <summary>
        /// The data folder that every program of the suite shares, ending in a separator. It is
        /// made with its sub folders on first use and gets the default files of the install
        /// folder that it lacks.
        /// </summary>
        public static string GetLocalApplicationDataDirectory()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ServerInspector");
            foreach (string sub in new[] { "config", "db", "temp", "misc", "reports", Path.Combine("Temp", "Reports") })
            {
                Directory.CreateDirectory(Path.Combine(dir, sub));
            }
            CopyDefaultFiles(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        public static string getServerInspectorConfigFile()
        {
            return GetLocalApplicationDataDirectory() + "config\\ServerInspector.ini";
        }

        public static string getServersConfigFile()
        {
            return GetConfigDir() + "Servers.ini";
        }

        public static string getRessourcesConfigFile()
        {
            return GetConfigDir() + "Ressources.ini";
        }

        public static string getStatusConfigFile()
        {
            return GetLocalApplicationDataDirectory() + "config\\Status.ini";
        }

        public static string getUsersConfigFile()
        {
            return GetLocalApplicationDataDirectory() + "config\\Users.ini";
        }

        public static string getGroupsConfigFile()
        {
            return GetLocalApplicationDataDirectory() + "config\\Groups.ini";
        }

        public static string getLogMDBConnectionString()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GetLocalApplicationDataDirectory() + "db\\Log.mdb;User Id=admin;Password=;";
        }

        /// <summary>
        /// The id of this installation, kept in the product's registry key; empty when none is
        /// set yet.
        /// </summary>
        public static string GetUniqueServerId()
        {
            return GetRegistryValue("ServerId");
        }

        public static void SetServerId()
        {
            try
            {
                SetRegistryValue("ServerId", Guid.NewGuid().ToString());
            }
            catch (Exception ex)
            {
                WriteDebugLog("SetServerId - ", ex);
            }
        }

        /// <summary>
        /// Appends a line with the time, the message and the exception to debug.log in the data
        /// folder while logging is switched on in the general settings. It never throws, so it
        /// can be called from any catch block, and it reads the settings file itself because a
        /// Config would log its own errors here.
        /// </summary>
        public static void WriteDebugLog(string message, Exception ex)
        {
            try
            {
                if (new IniReader(getServerInspectorConfigFile()).ReadString("General", "Logging", "0") != "1")
                    return;
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + (ex == null ? string.Empty : " " + ex);
                lock (DebugLogLock)
                {
                    File.AppendAllText(GetLocalApplicationDataDirectory() + "debug.log", line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties a file, or makes an empty one where none is; never throws.
        /// </summary>
        public static void ClearFile(string path)
        {
            try
            {
                File.WriteAllText(path, string.Empty);
            }
            catch (Exception ex)
            {
                WriteDebugLog("ClearFile " + path + " - ", ex);
            }
        }

        public static string GetTempFilename(string extension)
        {
            return GetLocalApplicationDataDirectory() + "temp\\" + Guid.NewGuid().ToString() + "." + extension;
        }

        /// <summary>
        /// The name of an event log by the number the event log actions store.
        /// </summary>
        public static string GetEventLogNameFromId(int id)
        {
            switch (id)
            {
                case 1: return "System";
                case 2: return "Security";
                default: return "Application";
            }
        }

        private static CfgUser GetUser(string id)
        {
            CfgUsersGroups users = new CfgUsersGroups();
            users.Read();
            foreach (CfgUser user in users.UserList)
            {
                if (user.Id.ToString() == id)
                    return user;
            }
            return null;
        }

        /// <summary>
        /// True when the current hour is a working hour of the user on the given day: the day
        /// string holds a character per hour, '1' for a working hour.
        /// </summary>
        private static bool IsWorkingHour(CfgUser user, string weekday)
        {
            string day;
            switch (weekday)
            {
                case "Monday": day = user.Monday; break;
                case "Tuesday": day = user.Tuesday; break;
                case "Wednesday": day = user.Wedensday; break;
                case "Thursday": day = user.Thursday; break;
                case "Friday": day = user.Friday; break;
                case "Saturday": day = user.Saturday; break;
                default: day = user.Sunday; break;
            }
            int hour = DateTime.Now.Hour;
            return day != null && day.Length > hour && day[hour] == '1';
        }

        /// <summary>
        /// The address of a user when the user takes this channel at this hour, else an empty
        /// string (also for an id that is no user).
        /// </summary>
        private static string GetUserAddress(CfgUser user, string weekday, string channel)
        {
            if (user == null)
                return string.Empty;
            bool working = IsWorkingHour(user, weekday);
            switch (channel)
            {
                case "EMail":
                    return (working ? user.EMailDuringWorking : user.EMmailOutsideWorking) ? user.EMail : string.Empty;
                case "SMS":
                    return (working ? user.SmsDuringWorking : user.SmsOutsideWorking) ? user.Mobile : string.Empty;
                default:
                    return user.ICQNumber;
            }
        }

        /// <summary>
        /// The addresses of the members of a group, each followed by a comma.
        /// </summary>
        private static string GetGroupAddresses(string groupId, string weekday, string channel)
        {
            string addresses = string.Empty;
            CfgGroups groups = new CfgGroups();
            groups.Read();
            foreach (CfgGroup group in groups.GroupList)
            {
                if (group.Id.ToString() != groupId)
                    continue;
                foreach (string userId in group.UsersFortThisGroup)
                {
                    string address = GetUserAddress(GetUser(userId), weekday, channel);
                    if (address != string.Empty)
                        addresses += address + ",";
                }
            }
            return addresses;
        }

        public static string getUserEMailFromID(string id, string weekday)
        {
            return GetUserAddress(GetUser(id), weekday, "EMail");
        }

        public static string getEMailsFromGroup(string groupId, string weekday)
        {
            return GetGroupAddresses(groupId, weekday, "EMail");
        }

        public static string getUserSMSFromID(string id, string weekday)
        {
            return GetUserAddress(GetUser(id), weekday, "SMS");
        }

        public static string getSMSFromGroup(string groupId, string weekday)
        {
            return GetGroupAddresses(groupId, weekday, "SMS");
        }

        public static string getUserICQFromID(string id)
        {
            return GetUserAddress(GetUser(id), null, "ICQ");
        }

        public static string getICQsFromGroup(string groupId)
        {
            return GetGroupAddresses(groupId, null, "ICQ");
        }

        /// <summary>
        /// Copies a folder with its sub folders into another one, overwriting files there.
        /// </summary>
        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            CopyFolder(source, target, true);
        }

        private static void CopyFolder(DirectoryInfo source, DirectoryInfo target, bool overwrite)
        {
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), overwrite);
            }
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                CopyFolder(dir, target.CreateSubdirectory(dir.Name), overwrite);
            }
        }

        /// <summary>
        /// A process's name with ".exe"; under Mono a program runs as "mono", so the program
        /// file on its command line names it.
        /// </summary>
        private static string GetProcessFileName(Process process)
        {
            try
            {
                if (process.ProcessName.StartsWith("mono"))
                {
                    foreach (string argument in File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0'))
                    {
                        if (argument.ToLower().EndsWith(".exe"))
                            return Path.GetFileName(argument.Replace('\\', '/'));
                    }
                }
            }
            catch (Exception)
            {
            }
            return process.ProcessName + ".exe";
        }

        /// <summary>
        /// The names of the processes running on a host, each ending in ".exe"; this machine's
        /// are listed directly, another one's through WMI (Win32_Process).
        /// </summary>
        public static ArrayList GetProcessList(string host, string username, string password, string domain)
        {
            ArrayList names = new ArrayList();
            if (IsLocalHost(host))
            {
                foreach (Process process in Process.GetProcesses())
                {
                    try
                    {
                        names.Add(GetProcessFileName(process));
                    }
                    catch (InvalidOperationException)
                    {
                        // The process ended during the scan.
                    }
                }
                return names;
            }
            foreach (ManagementObject process in QueryWmi(host, username, password, domain, "SELECT Name FROM Win32_Process"))
            {
                names.Add(process["Name"].ToString());
            }
            return names;
        }

        /// <summary>
        /// Starts a program; with checkRunning it is not started again while a process of that
        /// name runs. True when it runs.
        /// </summary>
        public static bool ExecuteProcess(string fileName, string parameters, bool checkRunning)
        {
            try
            {
                if (checkRunning)
                {
                    string program = Path.GetFileName(fileName.Replace('\\', '/')).ToLower();
                    foreach (string name in GetProcessList("127.0.0.1", string.Empty, string.Empty, string.Empty))
                    {
                        if (name.ToLower() == program || name.ToLower() == program + ".exe")
                            return true;
                    }
                }
                ProcessStartInfo info = new ProcessStartInfo(fileName, parameters);
                info.UseShellExecute = false;
                Process.Start(info);
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugLog("ExecuteProcess " + fileName + " - ", ex);
                return false;
            }
        }

        /// <summary>
        /// The script host that runs the script actions: Windows' wscript.exe, the shell where
        /// there is no Windows.
        /// </summary>
        public static string GetWScriptExe()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                return "/bin/sh";
            return Path.Combine(Environment.SystemDirectory, "wscript.exe");
        }

        /// <summary>
        /// Calls a URL with a GET request; true when the server answers without an error status.
        /// </summary>
        public static bool InvokeUrl(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                WriteDebugLog("InvokeUrl " + url + " - ", ex);
                return false;
            }
        }

        private static bool ControlService(string name, string host, string action)
        {
            try
            {
                using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(name, host == string.Empty ? "." : host))
                {
                    TimeSpan timeout = TimeSpan.FromMinutes(1);
                    if (action != "START" && sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                        sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, timeout);
                    }
                    if (action != "STOP")
                    {
                        sc.Start();
                        sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, timeout);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                WriteDebugLog(action + " service " + name + " on " + host + " - ", ex);
                return false;
            }
        }

        public static bool StartService(string name, string host, string username, string password, string domain)
        {
            return ControlService(name, host, "START");
        }

        public static bool StopService(string name, string host, string username, string password, string domain)
        {
            return ControlService(name, host, "STOP");
        }

        public static bool RestartService(string name, string host, string username, string password, string domain)
        {
            return ControlService(name, host, "RESTART");
        }

        /// <summary>
        /// Shuts down or restarts a computer through WMI (Win32_OperatingSystem.Win32Shutdown,
        /// forced).
        /// </summary>
        public static bool RemoteShutDown(string domain, string host, string username, string password, bool restart)
        {
            try
            {
                ConnectionOptions options = new ConnectionOptions();
                options.EnablePrivileges = true;
                if (username != string.Empty && !IsLocalHost(host))
                {
                    options.Username = username;
                    options.Password = password;
                    options.Authority = "ntlmdomain:" + domain;
                }
                ManagementScope scope = new ManagementScope("\\\\" + host + "\\root\\CIMV2", options);
                scope.Connect();
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
                {
                    foreach (ManagementObject os in searcher.Get())
                    {
                        os.InvokeMethod("Win32Shutdown", new object[] { restart ? 6 : 5, 0 });
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugLog("RemoteShutDown " + host + " - ", ex);
                return false;
            }
        }

        /// <summary>
        /// True for the names and addresses of this machine.
        /// </summary>
        public static bool IsLocalHost(string host)
        {
            if (host == null || host == string.Empty || host == "." || host == "127.0.0.1" ||
                host.ToLower() == "localhost" || host.ToLower() == Environment.MachineName.ToLower())
                return true;
            try
            {
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (address.ToString() == host)
                        return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes an entry to an event log of this or another machine, making the source when it
        /// does not exist yet. The entry type counts from 0: error, warning, information, success
        /// audit, failure audit.
        /// </summary>
        public static bool WriteEventLogEntry(string host, string message, int eventLog, int entryType, int eventId, string source, int category)
        {
            EventLogEntryType[] types = { EventLogEntryType.Error, EventLogEntryType.Warning, EventLogEntryType.Information,
                EventLogEntryType.SuccessAudit, EventLogEntryType.FailureAudit };
            try
            {
                string machine = host == null || host == string.Empty ? "." : host;
                string logName = GetEventLogNameFromId(eventLog);
                if (!EventLog.SourceExists(source, machine))
                    EventLog.CreateEventSource(new EventSourceCreationData(source, logName) { MachineName = machine });
                using (EventLog log = new EventLog(logName, machine, source))
                {
                    log.WriteEntry(message, types[Math.Max(0, Math.Min(entryType, types.Length - 1))], eventId, (short)category);
                }
                return true;
            }
            catch (Exception ex)
            {
                WriteDebugLog("WriteEventLogEntry - ", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the event log entries of a failed event log check to a PDF file, one paragraph
        /// each; returns the file name, or an empty string when it could not be written.
        /// </summary>
        public static string GenerateEventLogsPDF(ArrayList eventLogs, string fileName)
        {
            try
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document();
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                    document.Open();
                    foreach (EventLogItem item in eventLogs)
                    {
                        document.Add(new iTextSharp.text.Paragraph(item.LogTime.ToString() + " - " + item.EventTypeString + " - " +
                            item.EventSource + " (" + item.EventID + ")" + Environment.NewLine + item.Description));
                    }
                    document.Close();
                }
                return fileName;
            }
            catch (Exception ex)
            {
                WriteDebugLog("GenerateEventLogsPDF - ", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Saves a picture of a web page for the HTTP check's mail; the renderer is the
        /// WebsiteRenderer of the stubs folder, which writes the file itself: its path gets this
        /// system's separators.
        /// </summary>
        public static string GenerateWebsiteScreenshot(string url, string fileName)
        {
            try
            {
                WebsiteRenderer.SaveScreenshot(url, fileName.Replace('\\', Path.DirectorySeparatorChar));
                return fileName;
            }
            catch (Exception ex)
            {
                WriteDebugLog("GenerateWebsiteScreenshot " + url + " - ", ex);
                return string.Empty;
            }
        }
    }
}
