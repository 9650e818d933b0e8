/*
 * Drives the configuration console's main window through reflection. Private fields are read by
 * name, and private event handlers are invoked with the form as sender, so each test reaches the
 * same code the menus and buttons reach. Modal dialogs block the handler that opens them, so
 * OnDialogs is armed before the handler is called. Its Windows Forms timer then finds each newly
 * shown dialog and queues the scripted action on it. Each test writes fixtures through Servers,
 * Config and IniReader, then checks the INI files, list views and labels. Jobs that restart or may
 * end the process run in a separately compiled driver program.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Org.Mentalis.Files;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The configuration console: its main window is opened on the test's display (xvfb-run), its
    /// handlers are called as the menus and buttons call them, and the dialogs they open are
    /// filled in and closed from a timer of the window's thread.
    /// </summary>
    public partial class ConsoleTests
    {
        /// <summary>
        /// Reads an instance field of any visibility by name from the object's runtime type. A
        /// misspelt name makes GetField return null, and the GetValue call then throws
        /// NullReferenceException, which fails the test.
        /// </summary>
        private static object Field(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Invokes a private handler as the event wiring would: the form itself is the sender, and
        /// EventArgs.Empty is passed when no arguments are given.
        /// </summary>
        private static void Call(frmMain form, string handler, EventArgs args = null)
        {
            try
            {
                typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, args ?? EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the handler throws, so the inner exception is
                // rethrown. This lets Assert.Throws match the handler's own exception type, such
                // as Win32Exception.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its descendants, so
        /// buttons nested inside panels or group boxes are found too.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in AllControls(control))
                    yield return child;
            }
        }

        private static void Press(Form dialog, string text)
        {
            // The mnemonic ampersand is removed before comparing, so a caption of "&Yes" matches
            // "Yes". First throws InvalidOperationException when no button matches.
            AllControls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Holds every timer OnDialogs creates, so OpenConsole can dispose the ones left over
        /// before a new window opens. A timer whose expected dialogs never appeared would otherwise
        /// keep polling.
        /// </summary>
        private static readonly List<System.Windows.Forms.Timer> Timers = new List<System.Windows.Forms.Timer>();

        /// <summary>Acts on each of the next dialogs that open, in turn, and records their captions.</summary>
        private static List<string> OnDialogs(params Action<Form>[] actions)
        {
            // Returned at once and filled in later by the timer, so a test reads it only after the
            // handler that opened the dialogs has returned.
            List<string> captions = new List<string>();
            // Snapshot of the forms already open, so only windows that appear after this call
            // count. Each matched dialog is added to it too, so it is never acted on twice.
            List<Form> known = Application.OpenForms.Cast<Form>().ToList();
            // This timer ticks on the thread that created it. That is the same thread running the
            // dialog's modal loop, so the tick runs inside that loop and can reach the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            Timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                // Mono marks a form once it is shown, after its Load handler.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && !(f is frmMain) && f.Visible &&
                    (bool)typeof(Form).GetField("shown_raised", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                // No new shown dialog yet, so the next tick, 100 ms later, looks again.
                if (dialog == null)
                    return;
                known.Add(dialog);
                captions.Add(dialog.Text);
                // With two actions, the timer keeps polling after the first dialog until the
                // second one appears, and only then stops.
                if (captions.Count == actions.Length)
                    timer.Stop();
                // The caption count was just incremented, so it selects the action: the first
                // dialog gets actions[0], the second gets actions[1].
                Action<Form> act = actions[captions.Count - 1];
                // BeginInvoke defers the action until this tick handler has returned. The click,
                // and any message it opens, then run from the dialog's own message loop.
                dialog.BeginInvoke(new MethodInvoker(() => act(dialog)));
            };
            timer.Start();
            return captions;
        }

        private static frmMain OpenConsole()
        {
            // Leftover timers are disposed before the window is shown. A timer armed before this
            // call is therefore gone too.
            Timers.ForEach(t => t.Dispose());
            Timers.Clear();
            frmMain form = new frmMain();
            form.Show();
            // One pass of the message queue lets the work queued by showing the window run before
            // the test reads its controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>Selects a node of the console's tree, as a click on it does.</summary>
        private static void SelectNode(frmMain form, string name)
        {
            TreeView tree = (TreeView)Field(form, "tvMain");
            // Find searches the whole tree by node key, and [0] takes the first match; an unknown
            // key throws IndexOutOfRangeException. Setting SelectedNode raises the tree's
            // selection events, which the page switches in the tests depend on.
            tree.SelectedNode = tree.Nodes.Find(name, true)[0];
        }

        /// <summary>The one server the code allows without a key, with two ping checks.</summary>
        private static Server AddServerWithChecks()
        {
            Servers servers = new Servers();
            Server server = new Server { Id = Guid.NewGuid(), Host = "127.0.0.1", Description = "local", Group = "Web" };
            // The names are added in reverse alphabetical order, so the column sort in the
            // overview test visibly reorders them.
            foreach (string name in new[] { "b-check", "a-check" })
            {
                // Status Error and three total alerts are the values the overview row shows.
                // Interval 5 shows there as "5 Minutes".
                Resource check = new Resource { Id = Guid.NewGuid(), ObjectType = Resource.ResourceType.rtPing, Name = name, Description = name, Interval = 5, Status = "Error", Alerts = 3, TotalAlerts = 3 };
                check.ResourceDetails.Add(new ResourcePing { Timeout = 20, EchoRequestsCount = 3 });
                server.Resources.Add(check);
            }
            servers.Add(server);
            // Write stores the servers and their checks, and WriteStatus stores each check's
            // status values. The overview test expects both rows as soon as the console opens.
            servers.Write();
            servers.WriteStatus();
            return server;
        }

        /// <summary>
        /// A managed program at the given path of a test install folder, beside a copy of the core
        /// library it uses as the suite's programs do: each time it starts it appends the install
        /// folder to the file beside it named by marker, then runs for the given time.
        /// </summary>
        private static void MakeProgram(string path, string marker, int milliseconds)
        {
            string dir = Path.GetDirectoryName(path);
            Directory.CreateDirectory(dir);
            string core = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerInspectorCore.dll");
            // The compiled program calls into the core library, so a copy is placed beside it to
            // be loaded from its own folder.
            File.Copy(core, Path.Combine(dir, "ServerInspectorCore.dll"), true);
            CompilerParameters options = new CompilerParameters(new[] { core }) { GenerateExecutable = true, OutputAssembly = path };
            // Each start appends exactly one line to the marker file. The engine test counts
            // starts by counting those lines.
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.AppendAllText(@\"" + Path.Combine(dir, marker) +
                "\", ServerInspector.SICore.getBasePath() + \"\\n\"); System.Threading.Thread.Sleep(" + milliseconds + "); } }");
            // A compile error fails here, instead of showing up later as a program that never
            // starts.
            Assert.Empty(compiled.Errors);
        }

        /// <summary>The processes running the program at the given path.</summary>
        private static List<Process> ProcessesOf(string path)
        {
            List<Process> found = new List<Process>();
            foreach (Process process in Process.GetProcesses())
            {
                // A process can exit between the listing and the read of its /proc entry;
                // IOException then skips it.
                try
                {
                    // /proc command lines separate arguments with NUL characters. A substring
                    // match on the path still finds a program that Mono started with that path as
                    // an argument. Backslashes become slashes first.
                    if (File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\\', '/').Contains(path))
                        found.Add(process);
                }
                catch (IOException)
                {
                }
            }
            return found;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 150 times at 100 ms, about 15 seconds, pumping messages each time so
            // timers and the console keep working. The final check asserts, so a timeout fails the
            // test.
            for (int i = 0; i < 150 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.True(condition());
        }

        private static string ReadIni(string file, string section, string key)
        {
            // An empty string is passed as the default when the section or key is absent.
            return new IniReader(file).ReadString(section, key, "");
        }

        [Fact]
        public void StatusOverviewShowsRefreshesResetsAndSortsTheChecks()
        {
            TestEnvironment.NewDataFolder();
            Server server = AddServerWithChecks();
            Resource first = (Resource)server.Resources[0];
            frmMain form = OpenConsole();
            ListView status = (ListView)Field(form, "lvStatus");

            // There is one row per check, and each row's Tag holds the check's Id.
            Assert.Equal(2, status.Items.Count);
            ListViewItem item = status.Items.Cast<ListViewItem>().First(i => i.Tag.ToString() == first.Id.ToString());
            // The columns are type, host with description in parentheses, name, interval, total
            // alerts and status, in that order.
            Assert.Equal(new[] { "Ping", "127.0.0.1 (local)", "b-check", "5 Minutes", "3", "Error" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

            first.Status = "OK";
            first.TotalAlerts = 4;
            // Only the status file changes here. The refresh tick has to pick up the change
            // without the console being reopened.
            new Servers().WriteStatus(first);
            Call(form, "timerUpdateRessources_Tick");
            item = status.Items.Cast<ListViewItem>().First(i => i.Tag.ToString() == first.Id.ToString());
            Assert.Equal("OK", item.SubItems[5].Text);
            Assert.Equal("4", item.SubItems[4].Text);

            Resource second = (Resource)server.Resources[1];
            status.Items.Cast<ListViewItem>().First(i => i.Tag.ToString() == second.Id.ToString()).Selected = true;
            // Reset acts on the selected row's check. It sets status OK and alerts 0, and sets the
            // interval counter to 5, which is that check's interval.
            Call(form, "resetMonitoringStatusToolStripMenuItem_Click");
            Assert.Equal("OK", ReadIni(SICore.getStatusConfigFile(), second.Id.ToString(), "Status"));
            Assert.Equal("0", ReadIni(SICore.getStatusConfigFile(), second.Id.ToString(), "Alerts"));
            Assert.Equal("5", ReadIni(SICore.getStatusConfigFile(), second.Id.ToString(), "IntervalCounter"));

            // Column 2 holds the check name. The first click sorts ascending, and a second click
            // on the same column reverses the order.
            Call(form, "lvStatus_ColumnClick", new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "a-check", "b-check" }, status.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            Call(form, "lvStatus_ColumnClick", new ColumnClickEventArgs(2));
            Assert.Equal(new[] { "b-check", "a-check" }, status.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            form.Dispose();
        }

        [Fact]
        public void ServersAreAddedOnlyOnceWithoutKeyShownInTheirGroupEditedAndDeletedWithTheirChecks()
        {
            TestEnvironment.NewDataFolder();
            frmMain form = OpenConsole();
            // Armed before the handler is called, because the add-server dialog is modal and
            // blocks the handler until OK is pressed.
            OnDialogs(dialog =>
            {
                ((TextBox)Field(dialog, "tbHost")).Text = "127.0.0.1";
                ((ComboBox)Field(dialog, "cbGroup")).Text = "Web";
                Press(dialog, "OK");
            });
            Call(form, "tsbAddServer_Click");
            Servers servers = new Servers();
            servers.Read();
            Server server = (Server)Assert.Single(servers.ServerList);
            Assert.Equal("127.0.0.1", server.Host);

            // A second add is refused. The first dialog to open is captioned Error, its OK closes
            // it, and the file still holds one server.
            List<string> refused = OnDialogs(dialog => Press(dialog, "OK"));
            Call(form, "tsbAddServer_Click");
            Assert.Equal(new[] { "Error" }, refused);
            servers.Read();
            Assert.Single(servers.ServerList);

            // Tree nodes are keyed as group_ plus the group name and server_ plus the host. The
            // group sits two levels below the root node.
            TreeNode group = ((TreeView)Field(form, "tvMain")).Nodes[0].Nodes[0].Nodes["group_web"];
            Assert.Equal("server_127.0.0.1", group.Nodes[0].Name);

            SelectNode(form, "mServers");
            ListView list = (ListView)Field(form, "lvServers");
            list.Items[0].Selected = true;
            OnDialogs(dialog =>
            {
                ((TextBox)Field(dialog, "tbDescription")).Text = "edited";
                Press(dialog, "OK");
            });
            Call(form, "editServerToolStripMenuItem_Click");
            Assert.Equal("edited", ReadIni(SICore.getServersConfigFile(), server.Id.ToString(), "Description"));

            // A check is attached through the Servers file directly. Deleting the server can then
            // be shown to remove its checks from the resources file too.
            Resource check = new Resource { Id = Guid.NewGuid(), ObjectType = Resource.ResourceType.rtPing, Interval = 5 };
            check.ResourceDetails.Add(new ResourcePing());
            servers.Read();
            ((Server)servers.ServerList[0]).Resources.Add(check);
            servers.Write();
            list.Items[0].Selected = true;
            // Delete asks for confirmation, and Yes confirms it.
            OnDialogs(dialog => Press(dialog, "Yes"));
            Call(form, "tsmiDeleteServer_Click");
            servers.Read();
            Assert.Empty(servers.ServerList);
            Assert.DoesNotContain(check.Id.ToString(), File.ReadAllText(SICore.getRessourcesConfigFile()));
            // The delete itself refreshes the list view, with no page switch in between.
            Assert.Empty(list.Items);
            form.Dispose();
        }

        [Fact]
        public void UsersAndGroupsAreAddedEditedUsedAsRecipientsAndDeleted()
        {
            TestEnvironment.NewDataFolder();
            frmMain form = OpenConsole();
            // Armed first because the add-user handler below blocks until OK is pressed in its
            // dialog.
            OnDialogs(dialog =>
            {
                ((TextBox)Field(dialog, "tbName")).Text = "Admin";
                ((TextBox)Field(dialog, "tbEMail")).Text = "admin@localhost";
                Press(dialog, "OK");
            });
            SelectNode(form, "mUsers");
            Call(form, "tsbAddUser_Click");
            ListView users = (ListView)Field(form, "lvUsers");
            Assert.Equal("Admin", users.Items[0].Text);
            // Each row's Tag holds the record's Guid, which is also its section name in the users
            // file.
            Guid userId = (Guid)users.Items[0].Tag;

            users.Items[0].Selected = true;
            OnDialogs(dialog =>
            {
                ((TextBox)Field(dialog, "tbDescription")).Text = "on call";
                Press(dialog, "OK");
            });
            Call(form, "editUserToolStripMenuItem_Click");
            Assert.Equal("on call", ReadIni(SICore.getUsersConfigFile(), userId.ToString(), "Description"));

            OnDialogs(dialog =>
            {
                ((TextBox)Field(dialog, "tbName")).Text = "Operators";
                ((CheckedListBox)Field(dialog, "clbUsers")).SetItemChecked(0, true);
                Press(dialog, "OK");
            });
            SelectNode(form, "mGroups");
            Call(form, "tsbAddGroup_Click");
            ListView groups = (ListView)Field(form, "lvGroups");
            Guid groupId = (Guid)groups.Items[0].Tag;
            // Resolves the group to its members' addresses for a weekday. Each address is followed
            // by a comma, including the last.
            Assert.Equal("admin@localhost,", SICore.getEMailsFromGroup(groupId.ToString(), "Monday"));

            groups.Items[0].Selected = true;
            OnDialogs(dialog => Press(dialog, "Yes"));
            // The group is deleted before the user. Afterwards both lists must be empty and the
            // user's section gone from the file.
            Call(form, "tsmiDeleteGroup_Click");
            SelectNode(form, "mUsers");
            users.Items[0].Selected = true;
            OnDialogs(dialog => Press(dialog, "Yes"));
            Call(form, "tsmiDeleteUser_Click");
            Assert.Empty(groups.Items);
            Assert.Empty(users.Items);
            Assert.DoesNotContain(userId.ToString(), File.ReadAllText(SICore.getUsersConfigFile()));
            form.Dispose();
        }
    

        [Fact]
        public void EngineIsStartedAndStoppedFromTheToolbarAndAroundDeletingAServer()
        {
            string data = TestEnvironment.NewDataFolder();
            string app = Path.Combine(data, "app");
            string started = Path.Combine(app, "bin", "started.txt");
            string engine = Path.Combine(app, "bin", "SIMonitor.exe");
            // The engine counts as running while any process's command line contains its path.
            Func<bool> EngineRuns = () => ProcessesOf(engine).Count > 0;
            // The program sleeps for a minute, long enough to stay up through every step below,
            // and it logs each start to started.txt.
            MakeProgram(engine, "started.txt", 60000);
            TestEnvironment.SetAppPath(app);
            AddServerWithChecks();
            frmMain form = OpenConsole();
            try
            {
                // The toolbar button toggles: the first press starts the engine and the next press
                // stops it.
                Call(form, "tsbControl_Click");
                WaitFor(() => EngineRuns() && File.Exists(started));
                Call(form, "tsbControl_Click");
                WaitFor(() => !EngineRuns());

                // Started again so that the server delete below runs while the engine is up.
                Call(form, "tsbControl_Click");
                WaitFor(EngineRuns);
                SelectNode(form, "mServers");
                ((ListView)Field(form, "lvServers")).Items[0].Selected = true;
                OnDialogs(dialog => Press(dialog, "Yes"));
                Call(form, "tsbDelete_Click");
                // Three lines in started.txt mean three starts: the two toolbar starts and one
                // more after the delete, with the engine running again at the end.
                WaitFor(() => EngineRuns() && File.ReadAllLines(started).Length >= 3);
                Servers servers = new Servers();
                servers.Read();
                Assert.Empty(servers.ServerList);
            }
            finally
            {
                // Kills any engine still running, so an assertion failure leaves no process
                // behind.
                ProcessesOf(engine).ForEach(p => p.Kill());
                form.Dispose();
            }
        }

        [Fact]
        public void LicencePageShowsTheDemoAndAKeyIsRefused()
        {
            TestEnvironment.NewDataFolder();
            AddServerWithChecks();
            // With no key and no demo the code shows its demo-expired message at start only
            // when more than the one server is configured.
            List<string> messages = OnDialogs(dialog => Press(dialog, "OK"));
            // OpenConsole is not used here because it would dispose the timer just armed, and that
            // timer must be live while the window starts.
            frmMain form = new frmMain();
            form.Show();
            Application.DoEvents();
            // Stopped once the window is up, so no later dialog is answered by it. The empty
            // caption list shows no message opened at start.
            Timers.ForEach(t => t.Stop());
            SelectNode(form, "mLicense");
            Assert.Equal("DEMO", ((Label)Field(form, "lblKey")).Text);
            Assert.Equal("DEMO", ((Label)Field(form, "lblKeyDescription")).Text);
            Assert.Empty(messages);

            // Kept so the second action can close the licence dialog after it has answered the
            // error the key raised.
            Form licence = null;
            List<string> dialogs = OnDialogs(dialog =>
            {
                licence = dialog;
                ((TextBox)Field(dialog, "tbKey")).Text = "AAAA-BBBB-CCCC-DDDD";
                Press(dialog, "OK");
            }, dialog =>
            {
                Press(dialog, "OK");
                // Queued on the licence dialog, so Cancel runs after the error message's OK has
                // closed it.
                licence.BeginInvoke(new MethodInvoker(() => Press(licence, "Cancel")));
            });
            Call(form, "button1_Click");
            Assert.Equal(new[] { "Licence", "Error" }, dialogs);
            // The refused key leaves the stored key empty, and the page still shows DEMO.
            Assert.Equal(string.Empty, SICore.getLicenseKey());
            Assert.Equal("DEMO", ((Label)Field(form, "lblKey")).Text);
            form.Dispose();
        }
    

        [Fact]
        public void ConfigurationFolderIsSavedAsAndOpened()
        {
            string data = TestEnvironment.NewDataFolder();
            Server server = AddServerWithChecks();
            string saved = Path.Combine(data, "saved");
            string empty = Path.Combine(data, "empty");
            Directory.CreateDirectory(saved);
            Directory.CreateDirectory(empty);
            frmMain form = OpenConsole();
            // The save and open handlers take the folder from this dialog's SelectedPath. The path
            // is set beforehand, and the OK press only closes the dialog.
            FolderBrowserDialog folders = (FolderBrowserDialog)Field(form, "fdConfig");

            folders.SelectedPath = saved;
            OnDialogs(dialog => Press(dialog, "OK"));
            Call(form, "tsiSave_Click");
            // The working Servers.ini is deleted, yet the server and both checks are still read
            // back. This shows that saving made the saved folder the one read from.
            File.Delete(Path.Combine(data, "config", "Servers.ini"));
            Servers servers = new Servers();
            servers.Read();
            Assert.Equal(server.Id, ((Server)Assert.Single(servers.ServerList)).Id);
            Assert.Equal(2, ((Server)servers.ServerList[0]).Resources.Count);

            folders.SelectedPath = empty;
            OnDialogs(dialog => Press(dialog, "OK"));
            // Opening the empty folder leaves no servers to read.
            Call(form, "tsiOpen_Click");
            servers.Read();
            Assert.Empty(servers.ServerList);
            form.Dispose();
        }

        [Fact]
        public void ConfigurationIsExported()
        {
            string data = TestEnvironment.NewDataFolder();
            AddServerWithChecks();
            // Writes ServerInspector.ini so that it exists to be compared with its exported copy.
            new Config().Write();
            Directory.CreateDirectory(Path.Combine(data, "config", "MessageTemplates"));
            File.WriteAllText(Path.Combine(data, "config", "MessageTemplates", "SMSBody.txt"), "[STATUS]");
            string backup = Path.Combine(data, "backup");
            Directory.CreateDirectory(backup);
            frmMain form = OpenConsole();
            ((FolderBrowserDialog)Field(form, "fdExport")).SelectedPath = backup;
            // The first dialog is the folder choice and the second is the Information message that
            // ends the export.
            List<string> dialogs = OnDialogs(dialog => Press(dialog, "OK"), dialog => Press(dialog, "OK"));
            Call(form, "saveConfigurationToolStripMenuItem_Click");
            Assert.Equal("Information", dialogs[1]);
            // Each exported INI file must match its working copy byte for byte, as must the
            // message template in its subfolder.
            foreach (string file in new[] { "Servers.ini", "Ressources.ini", "ServerInspector.ini" })
                Assert.Equal(File.ReadAllText(Path.Combine(data, "config", file)), File.ReadAllText(Path.Combine(backup, file)));
            Assert.Equal("[STATUS]", File.ReadAllText(Path.Combine(backup, "MessageTemplates", "SMSBody.txt")));
            form.Dispose();
        }
    

        /// <summary>
        /// Runs a job of Drive in a program of its own: the import restarts the console's
        /// process, and the log's Jet connection can end it from its finalizer without the
        /// console's App.config.
        /// </summary>
        private static string RunDriver(string job, string argument)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(dir, "ConsoleDriver.exe");
            // References the compiled test assembly so that the driver's Main can call Drive.
            CompilerParameters options = new CompilerParameters(new[] { "System.Windows.Forms.dll", Path.Combine(dir, "ServerInspector.Tests.dll") })
            {
                GenerateExecutable = true,
                OutputAssembly = exe
            };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class D { [System.STAThread] static void Main(string[] a) { ServerInspector.Tests.ConsoleTests.Drive(a[0], a[1]); } }");
            Assert.Empty(compiled.Errors);
            // The console's config file is copied under the driver's name, so the driver loads it
            // as its own.
            File.Copy(Path.Combine(dir, "ServerInspector.exe.config"), exe + ".config", true);
            Process driver = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + job + " \"" + argument + "\"") { UseShellExecute = false });
            // Waits up to a minute for the first driver process to exit.
            Assert.True(driver.WaitForExit(60000));
            string done = Path.Combine(SICore.GetLocalApplicationDataDirectory(), "driver.txt");
            // Success is read from driver.txt rather than from the exit code. Drive appends "end"
            // either at the normal end or when the restarted run finds the file already there.
            WaitFor(() => File.Exists(done) && File.ReadAllText(done).Contains("end"));
            return File.ReadAllText(done);
        }

        public static void Drive(string job, string argument)
        {
            string done = Path.Combine(SICore.GetLocalApplicationDataDirectory(), "driver.txt");
            // A run that finds the file from an earlier run is the restart. It records that and
            // stops at once.
            if (File.Exists(done))
            {
                File.AppendAllText(done, "restarted end");
                return;
            }
            // An empty file marks the first run.
            File.WriteAllText(done, "");
            frmMain form = OpenConsole();
            if (job == "import")
            {
                ((FolderBrowserDialog)Field(form, "fdExport")).SelectedPath = argument;
                // The first dialog is the folder choice and the second is a message. The import
                // handler restarts the process, so this run writes nothing after it.
                OnDialogs(dialog => Press(dialog, "OK"), dialog => Press(dialog, "OK"));
                Call(form, "importConfigurationToolStripMenuItem_Click");
                return;
            }

            SelectNode(form, "mLog");
            OnDialogs(dialog => Press(dialog, "Yes"));
            Call(form, "tsbLogClear_Click");
            // Each export's exception type is logged instead of thrown, so the test can check both
            // exports in one run.
            foreach (string export in new[] { "PDF", "Text" })
            {
                ((SaveFileDialog)Field(form, export == "PDF" ? "savePDFDlg" : "saveTXTLog")).FileName = argument + "." + export;
                OnDialogs(dialog => Press(dialog, "Save"));
                try
                {
                    Call(form, "tsbLogExport" + export + "_Click");
                }
                catch (Exception ex)
                {
                    File.AppendAllText(done, export + ": " + ex.GetType().Name + "\n");
                }
            }
            form.Dispose();
            // Collecting and running finalizers happens before "end" is written. If a finalizer
            // ends the process, "end" is never written and the wait in RunDriver fails.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            File.AppendAllText(done, "end");
        }

        [Fact]
        public void ConfigurationIsImportedAndTheConsoleRestarted()
        {
            string data = TestEnvironment.NewDataFolder();
            AddServerWithChecks();
            string backup = Path.Combine(data, "backup");
            Directory.CreateDirectory(Path.Combine(backup, "MessageTemplates"));
            File.WriteAllText(Path.Combine(backup, "MessageTemplates", "SMSBody.txt"), "[STATUS]");
            // The files are moved, not copied, so the config folder lacks them until the import
            // brings them back.
            foreach (string file in new[] { "Servers.ini", "Ressources.ini" })
                File.Move(Path.Combine(data, "config", file), Path.Combine(backup, file));

            // "restarted" is only written by a second run of the driver, so it proves the import
            // restarted the process.
            Assert.Contains("restarted", RunDriver("import", backup));
            Servers servers = new Servers();
            servers.Read();
            Assert.Equal(2, ((Server)Assert.Single(servers.ServerList)).Resources.Count);
            Assert.Equal("[STATUS]", File.ReadAllText(Path.Combine(data, "config", "MessageTemplates", "SMSBody.txt")));
        }

        [Fact]
        public void TextLogIsFollowedToItsJetDatabase()
        {
            string data = TestEnvironment.NewDataFolder();
            // Turns logging on, so the log page's show and clear actions are written to debug.log.
            new IniReader(SICore.getServerInspectorConfigFile()).Write("General", "Logging", "1");
            string export = Path.Combine(data, "log");

            string result = RunDriver("log", export);
            // Both exports throw NotImplementedException, yet the PDF file is still created before
            // the exception.
            Assert.Contains("PDF: NotImplementedException", result);
            Assert.Contains("Text: NotImplementedException", result);
            Assert.True(File.Exists(export + ".PDF"));
            string debugLog = File.ReadAllText(Path.Combine(data, "debug.log"));
            Assert.Contains("ShowLog", debugLog);
            Assert.Contains("ClearLog", debugLog);
        }
    

        [Fact]
        public void VersionPageHelpServicesConsoleAndReportWizardAreOpened()
        {
            string data = TestEnvironment.NewDataFolder();
            string app = Path.Combine(data, "app");
            // The wizard lives in a folder whose name contains a space, and the program writes
            // started.txt there when it runs.
            MakeProgram(Path.Combine(app, "report wizard", "ReportWizard.exe"), "started.txt", 0);
            TestEnvironment.SetAppPath(app);
            frmMain form = OpenConsole();

            SelectNode(form, "mVersion");
            Assert.True(((Control)Field(form, "tabVersion")).Visible);
            // Selecting the version node must make the version tab visible and fill in the version
            // label.
            Assert.Equal("Version: 3.3.4", ((Label)Field(form, "lblVersion")).Text);
            // No help file ships and the services console has no host here: the console reports
            // the file as not found, as Windows would, and runs on.
            Assert.Throws<System.ComponentModel.Win32Exception>(() => Call(form, "tsbShowMainHelp_Click"));
            Assert.Throws<System.ComponentModel.Win32Exception>(() => Call(form, "lblHome_ConfigureEnngine_Click"));

            Call(form, "tsbReportWizard_Click");
            // The marker appears only once the report wizard program has actually run.
            WaitFor(() => File.Exists(Path.Combine(app, "report wizard", "started.txt")));
            form.Dispose();
        }
    }
}
