/*
 * Drives the monitoring engine's checks through EngineRun: Check builds a Resource from a type and
 * its details, Configure stores it, and Pass runs one pass and returns the resulting Resource.
 * Each pass gets a lambda that constructs the monitoring class for the server and resource and
 * returns its Check method. Passes on the same Resource keep state such as file hashes, which the
 * change tests depend on. One test instead starts SIMonitor.exe, polls the stored statuses and
 * then reads the rows the engine wrote to MySQL. MONO_EVENTLOG_TYPE is pointed at a folder under
 * the data folder, so the test and the checks share one local event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MySql.Data.MySqlClient;
using SIMonitor;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The engine's checks of this machine (drive, memory, processor, processes, files, folders,
    /// programs, scripts, event log), of databases, and of hosts this machine lacks; each run as
    /// the Worker runs it, or by the engine process.
    /// </summary>
    public class EngineLocalTests
    {
        /// <summary>
        /// Used only after the engine test, to read each check's stored Status and then delete its
        /// row.
        /// </summary>
        private const string Store = "Server=127.0.0.1;Database=serverinspector;Uid=si;Pwd=si;";

        /// <summary>A path as the file and directory checks take it: a path in \\ form is used as is,
        /// and MONO_IOMAP reads it as this machine's path.</summary>
        private static string Share(string path)
        {
            // The leading slash becomes the second backslash. For example, "/srv/a" becomes
            // \\srv\a.
            return "\\" + path.Replace('/', '\\');
        }

        /// <summary>Configures the check alone and runs it once; returns its status.</summary>
        private static string Status(Resource.ResourceType type, Resource details, Func<Server, Resource, Servers, Action> monitor)
        {
            // Each call builds a new check, so no hash or alert count from an earlier call carries
            // over. The change tests reuse one Resource when they need that state.
            Resource check = EngineRun.Check(type, details);
            EngineRun.Configure(check);
            return EngineRun.Pass(check, monitor).Status;
        }

        /// <summary>The status of the check as read with the servers ("" while not read).</summary>
        private static string Status(Servers servers, Resource check)
        {
            // Searches the resources of every server for the check's Id. An empty string means the
            // engine has not yet stored this check, and the polling loop waits on exactly that.
            Resource read = servers.ServerList.Cast<Server>().SelectMany(s => s.Resources.Cast<Resource>()).FirstOrDefault(r => r.Id == check.Id);
            return read == null ? string.Empty : read.Status;
        }

        /// <summary>Writes an entry to the Application log of the event log MONO_EVENTLOG_TYPE names.</summary>
        private static void WriteEvent(string source, EventLogEntryType type, int id, short category, string message)
        {
            // The source must exist before WriteEntry can use it, and each test uses its own
            // source or its own log folder.
            if (!EventLog.SourceExists(source))
                EventLog.CreateEventSource(source, "Application");
            using (EventLog log = new EventLog("Application", ".", source))
            {
                // The category is passed as a short. The event log check later matches it in the
                // form "(3)".
                log.WriteEntry(message, type, id, category);
            }
        }

        [Fact]
        public void EngineRunsTheLocalChecksAndStoresEachResultInMySql()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(data);
            // This is set before WriteEvent and before the engine starts, so the entry and the
            // event log check use the same folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + data + "eventlog");
            // A source unique to this run means the 4711 filter can only match the entry written
            // just below.
            string source = "si-" + Guid.NewGuid().ToString("N");
            WriteEvent(source, EventLogEntryType.Error, 4711, 0, "Backup failed");
            // MySQL is the only database turned on, so the statuses checked at the end must come
            // from the Checks table.
            Config config = new Config();
            config.UseMSAccessDatabase = false;
            config.UseMsSQLDatabase = false;
            config.UseMySQLDatabase = true;
            config.DeactivateDatabase = false;
            config.MySqlServerHost = "127.0.0.1";
            config.MySqlServerUserName = "si";
            config.MySqlServerPassword = "si";
            config.Language = "English";
            config.Write();
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Uid=si;Pwd=si;"))
            {
                connection.Open();
                // The schema script runs before the engine starts, so the Checks table exists when
                // the first result is stored.
                new MySqlCommand(File.ReadAllText(Path.Combine(TestEnvironment.Root, "misc", "CreateMySqlDB.sql")), connection).ExecuteNonQuery();
            }
            (Resource check, string status)[] checks =
            {
                (EngineRun.Check(Resource.ResourceType.rtCPU, new ResourceCPU { AverageUsage = 101 }), "OK"),
                (EngineRun.Check(Resource.ResourceType.rtCPU, new ResourceCPU { AverageUsage = 0 }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtDrive, new ResourceDrive { DriveLetter = "/", DriveSpace = "1", DriveSpaceUnit = "MB" }), "OK"),
                (EngineRun.Check(Resource.ResourceType.rtDrive, new ResourceDrive { DriveLetter = "/", DriveSpace = "1000000", DriveSpaceUnit = "GB" }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtRAM, new ResourceRAM { FreeMem = 1, FreeMemUnit = "MB" }), "OK"),
                (EngineRun.Check(Resource.ResourceType.rtRAM, new ResourceRAM { FreeMem = 1000000, FreeMemUnit = "GB" }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtProcess, new ResourceProcess { ProcessName = "SIMonitor.exe", Instances = "1" }), "OK"),
                (EngineRun.Check(Resource.ResourceType.rtProcess, new ResourceProcess { ProcessName = "SIMonitor.exe", Instances = "1", AlertAtLease = true }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtEventLog, new ResourceEventLog { LogFileName = "Application", EventTypeError = true, EventID = "4711", EventSource = source, EventCategory = "*", EventUser = "*" }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtEventLog, new ResourceEventLog { LogFileName = "Application", EventTypeError = true, EventID = "4712", EventSource = source, EventCategory = "*", EventUser = "*" }), "OK"),
                (EngineRun.Check(Resource.ResourceType.rtPrinter, new ResourcePrinter { Printer = "Office", Offline = true }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtMSSql, new ResourceMSSql { Username = "sa", Password = "pw", Database = "master", Query = "SELECT 1" }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtOracle, new ResourceOracle { Port = 1521, Username = "system", Password = "pw", Database = "XE", Query = "SELECT 1 FROM DUAL" }), "Error"),
                (EngineRun.Check(Resource.ResourceType.rtISDN, new ResourceISDN { Controller1 = true }), "Error"),
            };
            // All fourteen checks are configured together, before the engine starts. The expected
            // statuses follow from each threshold: an average CPU use of 101 cannot be exceeded
            // but 0 always is, 1 MB free on / holds but a million GB does not, SIMonitor.exe finds
            // the running engine unless AlertAtLease is set, and the printer, MSSql, Oracle and
            // ISDN checks find nothing to reach.
            EngineRun.Configure(checks.Select(c => c.check).ToArray());

            // From here on the engine is a separate process, so results reach the test only
            // through the stored files and the database.
            Process engine = TestEnvironment.StartProgram("SIMonitor.exe", "");
            try
            {
                Servers servers = new Servers();
                // This polls once a second, for at most 120 tries, with a fresh Servers each time.
                // When time runs out the asserts still run, and a check that was never stored
                // fails with an empty status.
                for (int i = 0; i < 120 && checks.Any(c => Status(servers, c.check) == string.Empty); i++)
                {
                    Thread.Sleep(1000);
                    servers = new Servers();
                    servers.Read();
                }
                foreach ((Resource check, string status) in checks)
                    Assert.Equal(check.ObjectType + " " + status, check.ObjectType + " " + Status(servers, check));
                // The engine must still be running after all its checks, so a crash during a check
                // fails the test.
                Assert.False(engine.HasExited);
            }
            finally
            {
                // This is in finally, so a failing assert does not leave the engine running for
                // later tests.
                if (!engine.HasExited)
                    engine.Kill();
            }
            using (MySqlConnection connection = new MySqlConnection(Store))
            {
                connection.Open();
                foreach ((Resource check, string status) in checks)
                {
                    // Each row is found by ResourceID and then deleted, so the shared database
                    // keeps no rows from this run.
                    MySqlCommand command = new MySqlCommand("SELECT Status FROM Checks WHERE ResourceID=@id", connection);
                    command.Parameters.AddWithValue("@id", check.Id.ToString());
                    Assert.Equal(check.ObjectType + " " + status, check.ObjectType + " " + command.ExecuteScalar());
                    command.CommandText = "DELETE FROM Checks WHERE ResourceID=@id";
                    command.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void ProcessCheckTellsARunningFromAMissingProgramWhileOthersStartAndEnd()
        {
            TestEnvironment.NewDataFolder();
            // The Servers list is passed by ref to the monitoring constructor. Only its Check
            // method is handed to EngineRun.Pass.
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new Process_Monitoring(s, r, s.Host, ref all).Check;
            // Four loops start and end short-lived processes all the time, as a busy machine does.
            Process churn = Process.Start(new ProcessStartInfo("/bin/bash", "-c \"for i in 1 2 3 4; do while :; do /bin/true; done & done; wait\"") { UseShellExecute = false });
            try
            {
                // Ten passes give the churning processes many chances to be mistaken for the
                // missing program. Every pass must report Error.
                for (int pass = 0; pass < 10; pass++)
                    Assert.Equal("Error", Status(Resource.ResourceType.rtProcess, new ResourceProcess { ProcessName = "absent.exe", Instances = "1" }, monitor));
                // The churn shell runs /bin/bash, and a check naming bash.exe is expected to see
                // it while the loops keep creating processes.
                Assert.Equal("OK", Status(Resource.ResourceType.rtProcess, new ResourceProcess { ProcessName = "bash.exe", Instances = "1" }, monitor));
            }
            finally
            {
                // With its loops ended the shell's wait returns.
                Process.Start("pkill", "-P " + churn.Id).WaitForExit();
                // Waiting here ensures the shell has ended before the next test starts.
                churn.WaitForExit();
            }
        }

        [Fact]
        public void EventLogCheckMatchesEachFilterAndItsIgnoreList()
        {
            string data = TestEnvironment.NewDataFolder();
            // This is set before the entry is written, so the entry lands in this test's own log
            // folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + data + "eventlog");
            // This one Warning entry (ID 100, category 3, source si-backup) is the only entry the
            // filters below can match.
            WriteEvent("si-backup", EventLogEntryType.Warning, 100, 3, "Disk full on /srv");
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new EventLog_Monitoring(s, r, s.Host, ref all).Check;
            Func<Action<ResourceEventLog>, string> status = rule =>
            {
                // The base filter matches any warning. Each call changes one field, so each assert
                // tests a single rule.
                ResourceEventLog details = new ResourceEventLog { LogFileName = "Application", EventTypeWarning = true, EventID = "*", EventSource = "*", EventCategory = "*", EventUser = "*" };
                rule(details);
                return Status(Resource.ResourceType.rtEventLog, details, monitor);
            };
            // The base filter alone matches the entry, which gives Error.
            Assert.Equal("Error", status(d => { }));
            // The entry is a warning, so a filter for errors only finds nothing.
            Assert.Equal("OK", status(d => { d.EventTypeWarning = false; d.EventTypeError = true; }));
            Assert.Equal("Error", status(d => d.EventID = "100"));
            Assert.Equal("OK", status(d => d.EventID = "101"));
            Assert.Equal("Error", status(d => d.EventSource = "si-backup"));
            Assert.Equal("OK", status(d => d.EventSource = "si-web"));
            // The category is given in parentheses, as the check expects.
            Assert.Equal("Error", status(d => d.EventCategory = "(3)"));
            Assert.Equal("OK", status(d => d.EventCategory = "(4)"));
            // Mono's local event log keeps no user: a named user matches none of its entries.
            Assert.Equal("OK", status(d => d.EventUser = "root"));
            // "disk FULL" matches "Disk full on /srv", so the text match ignores case.
            Assert.Equal("Error", status(d => { d.EventContainsString = true; d.EventString = "disk FULL"; }));
            Assert.Equal("OK", status(d => { d.EventContainsString = true; d.EventString = "memory"; }));
            // The ignore list is comma separated. Because 100 is in it, the only entry is skipped
            // and the result is OK.
            Assert.Equal("OK", status(d => d.EventIDIgnore = "99,100"));
            Assert.Equal("OK", status(d => d.EventSourceIgnore = "si-backup"));
            Assert.Equal("OK", status(d => d.EventCategoryIgnore = "(3)"));
            // The ignored text "full" also matches regardless of case, so the entry is skipped.
            Assert.Equal("OK", status(d => { d.EventContainsStringIgnore = true; d.EventStringIgnore = "full"; }));
            // An entry written half an hour ago lies inside a time span of one hour.
            string entry = Directory.GetFiles(data + "eventlog/Application", "*.log").Single();
            // The entry's TimeGenerated is rewritten to 30 minutes ago in the form
            // yyyyMMddHHmmssfff, so the time span rule sees an entry of known age.
            File.WriteAllText(entry, Regex.Replace(File.ReadAllText(entry), @"TimeGenerated: \d+", "TimeGenerated: " + DateTime.Now.AddMinutes(-30).ToString("yyyyMMddHHmmssfff")));
            // With a time span of "1" the 30-minute-old entry is inside it, which gives Error.
            Assert.Equal("Error", status(d => { d.UseTimeSpan = true; d.TimeSpan = "1"; }));
        }

        [Fact]
        public void DirectoryCheckRulesOnFilesCountSizeAndContent()
        {
            string data = TestEnvironment.NewDataFolder();
            string folder = data + "watched";
            Directory.CreateDirectory(folder);
            // The folder has three files: a.log (8 bytes), b.log (11 bytes, containing FATAL) and
            // c.txt (2048 bytes), 2067 bytes in all.
            File.WriteAllText(Path.Combine(folder, "a.log"), "all fine");
            File.WriteAllText(Path.Combine(folder, "b.log"), "FATAL: disk");
            File.WriteAllText(Path.Combine(folder, "c.txt"), new string('x', 2048));
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new Directory_Monitoring(s, r, s.Host, ref all).Check;
            // This returns the whole Resource rather than its status, so the last loop can read
            // the Parameters flags.
            Func<string, ResourceDirectory, Resource> pass = (path, details) =>
            {
                details.DirectoryPath = Share(path);
                Resource check = EngineRun.Check(Resource.ResourceType.rtDirectory, details);
                EngineRun.Configure(check);
                return EngineRun.Pass(check, monitor);
            };
            Assert.Equal("Error", pass(folder, new ResourceDirectory { AlertIfExists = true }).Status);
            // The same rule on a folder that does not exist gives OK.
            Assert.Equal("OK", pass(folder + "-gone", new ResourceDirectory { AlertIfExists = true }).Status);
            // There are 3 files: more than 3 is OK, and more than 2 on the next line is Error.
            Assert.Equal("OK", pass(folder, new ResourceDirectory { AlertIfContainsMoreThanXFiles = true, AlertFileCount = 3 }).Status);
            Assert.Equal("Error", pass(folder, new ResourceDirectory { AlertIfContainsMoreThanXFiles = true, AlertFileCount = 2 }).Status);
            // 2067 bytes is below 3 KB but above 2 KB, which is 2048 bytes if a KB is 1024 bytes,
            // so the next line gives Error.
            Assert.Equal("OK", pass(folder, new ResourceDirectory { AlertIfSizeAboveX = true, AlertSizeAboveValue = 3, AlertSizeAboveUnit = "KB" }).Status);
            Assert.Equal("Error", pass(folder, new ResourceDirectory { AlertIfSizeAboveX = true, AlertSizeAboveValue = 2, AlertSizeAboveUnit = "KB" }).Status);
            // "fatal" is found in b.log, ignoring case. Under the *.txt filter only c.txt is read,
            // which holds only x characters.
            Assert.Equal("Error", pass(folder, new ResourceDirectory { AlertIfContainsXString = true, FileExtensionFilter = "*.log", AlertString = "fatal" }).Status);
            Assert.Equal("OK", pass(folder, new ResourceDirectory { AlertIfContainsXString = true, FileExtensionFilter = "*.txt", AlertString = "fatal" }).Status);
            // A path the check cannot read fails it.
            Assert.Equal("Error", Status(Resource.ResourceType.rtDirectory, new ResourceDirectory { DirectoryPath = "D", AlertIfExists = true }, monitor));
            // One flag per rule, whatever number of files the string rule reads.
            foreach (string filter in new[] { "*.log", "*.none" })
            {
                Resource failed = pass(folder, new ResourceDirectory { AlertIfContainsMoreThanXFiles = true, AlertFileCount = 2, AlertIfContainsXString = true, FileExtensionFilter = filter, AlertString = "absent" });
                Assert.Equal("Error", failed.Status);
                // The count rule alone fails here, so only the second character is 1. This holds
                // whether the string rule read the two .log files or no file at all.
                Assert.Equal("010000", ((ResourceDirectory)failed.ResourceDetails[0]).Parameters);
            }
        }

        [Fact]
        public void DirectoryCheckAlertsOnceOnAChangeAndOnOldFiles()
        {
            string data = TestEnvironment.NewDataFolder();
            string folder = data + "watched";
            // old.log sits in the archive subfolder with its write time two hours back, and
            // new.log is current.
            Directory.CreateDirectory(Path.Combine(folder, "archive"));
            File.WriteAllText(Path.Combine(folder, "new.log"), "today");
            string old = Path.Combine(folder, "archive", "old.log");
            File.WriteAllText(old, "last year");
            File.SetLastWriteTime(old, DateTime.Now.AddHours(-2));
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new Directory_Monitoring(s, r, s.Host, ref all).Check;

            Resource changes = EngineRun.Check(Resource.ResourceType.rtDirectory, new ResourceDirectory { DirectoryPath = Share(folder), AlertIfChanges = true });
            EngineRun.Configure(changes);
            // The first pass records the folder's state, so it and the next pass report OK.
            Assert.Equal("OK", EngineRun.Pass(changes, monitor).Status);
            Assert.Equal("OK", EngineRun.Pass(changes, monitor).Status);
            File.AppendAllText(Path.Combine(folder, "new.log"), " and tomorrow");
            // The appended text is reported once. The pass after it is OK again, so the changed
            // state becomes the new baseline.
            Assert.Equal("Error", EngineRun.Pass(changes, monitor).Status);
            Assert.Equal("OK", EngineRun.Pass(changes, monitor).Status);

            Func<int, bool, bool, string> older = (dateType, subdirectories, minimum) => Status(Resource.ResourceType.rtDirectory, new ResourceDirectory
            {
                DirectoryPath = Share(folder), AlertIfContainsFilesOlderThanX = true, AlertFilesOlderValue = 60, AlertFileDateType = dateType,
                IncludeSubdirectories = subdirectories, AlertIfContainsFilesOlderThanCheckMinimum = minimum, AlertIfContainsFilesOlderThanCheckMinimumValue = 2
            }, monitor);
            // Without subfolders only new.log is seen, which gives OK. With subfolders old.log is
            // found, which gives Error.
            Assert.Equal("OK", older(1, false, false));
            Assert.Equal("Error", older(1, true, false));
            // With the minimum rule set to 2, the one old file is not enough, which gives OK.
            Assert.Equal("OK", older(1, true, true));
            // Date type 2 gives OK for the same files. Only the write time of old.log was moved
            // back, so the file is old only by the date that type 1 reads.
            Assert.Equal("OK", older(2, true, false));
        }

        [Fact]
        public void FileCheckRulesOnExistenceContentAndChanges()
        {
            string data = TestEnvironment.NewDataFolder();
            string file = data + "app.log";
            File.WriteAllText(file, "fatal error");
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new File_Monitoring(s, r, s.Host, ref all).Check;
            // Each call here is a new check, so the rules are tested independently of the change
            // rule below.
            Assert.Equal("Error", Status(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(file), AlertIfExists = true }, monitor));
            Assert.Equal("OK", Status(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(file), AlertIfNotExists = true }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(data + "gone.log"), AlertIfNotExists = true }, monitor));
            // With CaseSensitive, "FATAL" is not found in "fatal error". Without it, the next line
            // finds it and gives Error.
            Assert.Equal("OK", Status(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(file), AlertIfContainsString = true, FileString = "FATAL", CaseSensitive = true }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(file), AlertIfContainsString = true, FileString = "FATAL" }, monitor));

            Resource changes = EngineRun.Check(Resource.ResourceType.rtFile, new ResourceFile { Filename = Share(file), AlertIfChanges = true });
            EngineRun.Configure(changes);
            Resource first = EngineRun.Pass(changes, monitor);
            Assert.Equal("OK", first.Status);
            // The first pass stores a hash in FileHash, and later passes compare against it.
            Assert.NotEqual(string.Empty, ((ResourceFile)first.ResourceDetails[0]).FileHash);
            Assert.Equal("OK", EngineRun.Pass(changes, monitor).Status);
            File.AppendAllText(file, " again");
            Resource changed = EngineRun.Pass(changes, monitor);
            // Appending changes the hash, so this pass gives Error and the next one gives OK
            // again.
            Assert.Equal("Error", changed.Status);
            // Of the four flag characters, only the third is set, the one for the change rule.
            Assert.Equal("0010", ((ResourceFile)changed.ResourceDetails[0]).Parameters);
            Assert.Equal("OK", EngineRun.Pass(changes, monitor).Status);
        }

        [Fact]
        public void ScriptCheckRunsTheScriptsCheckMethod()
        {
            string data = TestEnvironment.NewDataFolder();
            string script = data + "check.cs", marker = data + "up";
            // The script is C# source whose static Check method returns whether the marker file
            // exists. The check's status follows that return value.
            File.WriteAllText(script, "public class Monitoring { public static bool Check() { return System.IO.File.Exists(@\"" + marker + "\"); } }");
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new Script_Monitoring(s, r, s.Host, ref all).Check;
            File.WriteAllText(marker, "");
            Assert.Equal("OK", Status(Resource.ResourceType.rtSCRIPT, new ResourceScript { ScriptFile = script }, monitor));
            File.Delete(marker);
            Assert.Equal("Error", Status(Resource.ResourceType.rtSCRIPT, new ResourceScript { ScriptFile = script }, monitor));
        }

        [Fact]
        public void ExitCodeCheckComparesCodeAndOutputByEachOperator()
        {
            TestEnvironment.NewDataFolder();
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new ExitCode_Monitoring(s, r, s.Host, ref all).Check;
            Func<ResourceExitCode, string> status = details =>
            {
                details.ExePath = "/bin/sh";
                // The shell prints 42 and exits with code 3, so every operator compares against
                // these two values.
                details.ExeParameters = "-c \"echo 42; exit 3\"";
                return Status(Resource.ResourceType.rtExitCode, details, monitor);
            };
            // The program exits with 3 and prints 42: per operator a value that holds and one that does not.
            int[,] codes = { { 3, 4 }, { 4, 3 }, { 4, 3 }, { 3, 2 }, { 2, 3 }, { 3, 4 } };
            for (int op = 0; op < 6; op++)
            {
                for (int c = 0; c < 2; c++)
                    Assert.Equal((Resource.ExitCodeOperator)op + (c == 0 ? " OK" : " Error"), (Resource.ExitCodeOperator)op + " " +
                        status(new ResourceExitCode { CheckExitCode = true, ExitCodeOp = (Resource.ExitCodeOperator)op, ExitCode = codes[op, c] }));
            }
            string[,] outputs = { { "42", "41" }, { "4", "5" }, { "5", "4" }, { "41", "42" }, { "43", "42" }, { "42", "41" }, { "41", "42" }, { "42", "43" } };
            // Here the output 42 is compared instead of the exit code, with eight operators. The
            // pairs follow the same pattern: OK first, Error second.
            for (int op = 0; op < 8; op++)
            {
                for (int c = 0; c < 2; c++)
                    Assert.Equal((Resource.ExitCodeOutputOperator)op + (c == 0 ? " OK" : " Error"), (Resource.ExitCodeOutputOperator)op + " " +
                        status(new ResourceExitCode { CheckExitCode = false, ExitOutputCodeOp = (Resource.ExitCodeOutputOperator)op, ExeOutput = outputs[op, c] }));
            }
        }

        [Fact]
        public void MySqlCheckRunsTheQueryOnMariaDb()
        {
            TestEnvironment.NewDataFolder();
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new MySql_Monitoring(s, r, s.Host, ref all).Check;
            // A valid query gives OK. A query on a missing table, or a login with a wrong password
            // and an empty query, gives Error.
            Assert.Equal("OK", Status(Resource.ResourceType.rtMySql, new ResourceMySql { Username = "si", Password = "si", Database = "information_schema", Query = "SELECT COUNT(*) FROM TABLES" }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtMySql, new ResourceMySql { Username = "si", Password = "si", Database = "information_schema", Query = "SELECT * FROM NoSuchTable" }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtMySql, new ResourceMySql { Username = "si", Password = "wrong", Database = "information_schema", Query = "" }, monitor));
        }

        /// <summary>Needs unixODBC, Debian's MariaDB ODBC driver and the data source serverinspector (.ci/run).</summary>
        [Fact]
        public void OdbcCheckRunsTheQueryThroughTheDataSource()
        {
            TestEnvironment.NewDataFolder();
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new ODBC_Monitoring(s, r, s.Host, ref all).Check;
            // These are the same three cases as the MySQL check, this time through the data source
            // serverinspector.
            Assert.Equal("OK", Status(Resource.ResourceType.rtODBC, new ResourceODBC { DSN = "serverinspector", ODBCUsername = "si", ODBCPassword = "si", Query = "SELECT COUNT(*) FROM information_schema.TABLES" }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtODBC, new ResourceODBC { DSN = "serverinspector", ODBCUsername = "si", ODBCPassword = "si", Query = "SELECT * FROM NoSuchTable" }, monitor));
            Assert.Equal("Error", Status(Resource.ResourceType.rtODBC, new ResourceODBC { DSN = "serverinspector", ODBCUsername = "si", ODBCPassword = "wrong", Query = "" }, monitor));
        }
    }
}
