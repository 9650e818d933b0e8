/*
 * Drives the console's new-check dialog, check editor and action editors through their handlers,
 * then reads the saved configuration back and, for several checks, runs one engine pass to see the
 * saved values take effect. Fill and Values work as a pair: Fill puts a value into each editor
 * control whose name is a property of the edited type and records the text that property should
 * read back, and Values reads those properties from the saved object as text, so a test compares
 * the two dictionaries. Each test starts from a new data folder, and the dialog handlers are set
 * up before the click that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using SIMonitor;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The check editor and the action editors of the console, opened as its menus open them.
    /// </summary>
    public partial class ConsoleTests
    {
        /// <summary>
        /// Builds the engine's TCP check for a server and resource and hands back its Check method,
        /// so EngineRun.Pass can run a single pass; the servers list goes by ref because the
        /// constructor takes it that way.
        /// </summary>
        private static readonly Func<Server, Resource, Servers, Action> Tcp = (s, r, all) => new TCP_Monitoring(s, r, s.Host, ref all).Check;

        /// <summary>
        /// First throws when no control has the name, so a misspelt field name fails the test at
        /// once instead of giving null.
        /// </summary>
        private static Control Named(Control parent, string name)
        {
            return AllControls(parent).First(c => c.Name == name);
        }

        /// <summary>
        /// Fills the fields an editor shows for the properties of the type: with the value given
        /// as "Property=value", else with one other than the one shown. Returns the values as the
        /// properties should read back.
        /// </summary>
        private static Dictionary<string, string> Fill(Control fields, Type type, params string[] values)
        {
            Dictionary<string, string> given = values.ToDictionary(v => v.Split('=')[0], v => v.Substring(v.IndexOf('=') + 1));
            Dictionary<string, string> expected = new Dictionary<string, string>();
            // Controls whose name is not a property of the type, such as labels and the editor's
            // own fields, are left as shown.
            foreach (Control control in AllControls(fields).Where(c => c.Name != "" && type.GetProperty(c.Name) != null).ToList())
            {
                // For an int property a drop-down stores its index and free text defaults to a
                // number; other properties store the item text or a name-based text.
                bool isInt = type.GetProperty(control.Name).PropertyType == typeof(int);
                given.TryGetValue(control.Name, out string value);
                ComboBox list = control as ComboBox;
                // With no given value the box is flipped, so the saved value must differ from the
                // shown one; a given value must parse as True or False.
                if (control is CheckBox)
                {
                    ((CheckBox)control).Checked = value != null ? bool.Parse(value) : !((CheckBox)control).Checked;
                    expected[control.Name] = ((CheckBox)control).Checked.ToString();
                }
                else if (list != null && list.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // With no given value the last entry is chosen; a value missing from the list
                    // gives index -1, and then SelectedItem is null, so the next line throws for a
                    // string property and records "-1" for an int one.
                    list.SelectedIndex = value != null ? list.Items.IndexOf(value) : list.Items.Count - 1;
                    expected[control.Name] = isInt ? list.SelectedIndex.ToString() : list.SelectedItem.ToString();
                }
                else
                {
                    // Default text is "7" for an int property and the control's name plus "1"
                    // otherwise, e.g. a Url field becomes "Url1"; an empty given value such as
                    // "HostName=" stays empty, because ?? only replaces null.
                    control.Text = value ?? (isInt ? "7" : control.Name + "1");
                    expected[control.Name] = control.Text;
                }
            }
            return expected;
        }

        private static Dictionary<string, string> Values(object target, IEnumerable<string> names)
        {
            // Convert.ToString gives the same text Fill recorded: an int 7 reads "7", a bool reads
            // "True" like CheckBox.Checked.ToString(), and a null property reads as an empty
            // string.
            return names.ToDictionary(n => n, n => Convert.ToString(target.GetType().GetProperty(n).GetValue(target)));
        }

        private static Server ReadServer()
        {
            // The configuration is read afresh from storage, not from the console's objects, so
            // the assertions see what was written; Assert.Single fails unless exactly one server
            // is stored.
            Servers servers = new Servers();
            servers.Read();
            return (Server)Assert.Single(servers.ServerList);
        }

        /// <summary>Presses OK on an editor that refuses it: returns the message shown.</summary>
        private static string Refusal(Form editor)
        {
            // message stays null when no message box appears, so a caller comparing the texts then
            // fails.
            string message = null;
            OnDialogs(box =>
            {
                message = (string)Field(box, "msgbox_text");
                Press(box, "OK");
            });
            Press(editor, "OK");
            return message;
        }

        /// <summary>
        /// Adds one check of each type listed in the new-check dialog through the toolbar, compares
        /// its saved details with the values entered, runs the engine on the TCP and drive checks,
        /// and requires the added types to be exactly the names of Resource.ResourceType, each
        /// once.
        /// </summary>
        [Fact]
        public void ChecksOfEveryTypeAreAddedWithTheirOwnFieldsAndTheEngineRunsThem()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(data);
            string server = EngineRun.Configure().ServerList.Cast<Server>().Single().Id.ToString();
            // Only these two types get given values: the port of a local greeter that answers "+OK
            // ready", and 1 MB on /, so the passes asserted below can end OK; every other type
            // gets Fill's defaults.
            Dictionary<string, string[]> values = new Dictionary<string, string[]>
            {
                { "sTCP", new[] { "Port=" + EngineRun.Greeter("+OK ready"), "Timeout=5" } },
                { "sDrive", new[] { "DriveLetter=/", "DriveSpace=1", "DriveSpaceUnit=MB" } },
            };
            // Only the types with an entry here are run by the engine after they are saved.
            Dictionary<string, Func<Server, Resource, Servers, Action>> engine = new Dictionary<string, Func<Server, Resource, Servers, Action>>
            {
                { "sTCP", Tcp },
                { "sDrive", (s, r, all) => new Drive_Monitoring(s, r, s.Host, ref all).Check },
            };
            // Set by fillIn while the editor is open during the toolbar call, and read right after
            // that call returns.
            Dictionary<string, string> entered = null;
            Action<Form, string> fillIn = (editor, name) =>
            {
                ((TextBox)Field(editor, "tbName")).Text = name;
                entered = Fill((Control)Field(editor, "tpCheck"), (Type)Field(editor, "detailType"), values.ContainsKey(name) ? values[name] : new string[0]);
                Press(editor, "OK");
            };
            List<string> types;
            // The dialog is opened only to read its tree and disposed again; only the nodes under
            // the top level are taken as check types.
            using (frmNewCheck newCheck = new frmNewCheck())
                types = ((TreeView)Field(newCheck, "tcChecks")).Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Name).ToList();
            List<string> added = new List<string>();
            frmMain form = OpenConsole();
            SelectNode(form, "server_127.0.0.1");
            foreach (string type in types)
            {
                OnDialogs(dialog =>
                {
                    TreeView tree = (TreeView)Field(dialog, "tcChecks");
                    // Find with true searches the whole tree by node name, and [0] throws when the
                    // type is not listed.
                    tree.SelectedNode = tree.Nodes.Find(type, true)[0];
                    Press(dialog, "OK");
                }, editor => fillIn(editor, type));
                Call(form, "tsbAddCheck_Click");
                // Single holds only because each round removes its check again at the end of the
                // loop.
                Resource check = (Resource)Assert.Single(ReadServer().Resources);
                Assert.Equal(type, check.Name);
                Assert.Equal(entered, Values(check.ResourceDetails[0], entered.Keys));
                if (engine.ContainsKey(type))
                    Assert.Equal("OK", EngineRun.Pass(check, engine[type]).Status);
                added.Add(check.ObjectType.ToString());
                // Each check is taken out again, so the server holds one check at a time.
                new Servers().RemoveResource(check.Id.ToString());
            }
            // The console must be enabled again once every editor has closed.
            Assert.True(form.Enabled);
            form.Dispose();
            Assert.Equal(Enum.GetNames(typeof(Resource.ResourceType)).OrderBy(n => n), added.OrderBy(n => n));
        }

        /// <summary>
        /// Opens a stored TCP check that fails, checks that the editor shows its stored name, port
        /// and note, changes port, note, interval, maintenance and recipients, and then requires
        /// the engine to have restarted and the stored check to read back with the new values and
        /// pass.
        /// </summary>
        [Fact]
        public void CheckIsShownAsStoredAndItsChangeSavedForTheRestartedEngine()
        {
            string data = TestEnvironment.NewDataFolder();
            // The engine program sits in bin under the app folder set below, and each start of it
            // is expected to add a line to started.txt: one after the first start, two after the
            // restart.
            string app = Path.Combine(data, "app"), engine = Path.Combine(app, "bin", "SIMonitor.exe"), started = Path.Combine(app, "bin", "started.txt");
            MakeProgram(engine, "started.txt", 60000);
            TestEnvironment.SetAppPath(app);
            // The check first points at the refusing greeter so its pass fails; the editor later
            // moves it to the open one, which must make it pass.
            int refusing = EngineRun.Greeter("-ERR busy"), open = EngineRun.Greeter("+OK ready");
            Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Port = refusing, Timeout = 5 });
            check.ExtraText = "Call" + Environment.NewLine + "the operator";
            EngineRun.Configure(check);
            // The pass before the edit must fail, so the OK at the end proves the new port was
            // saved.
            Assert.Equal("Error", EngineRun.Pass(check, Tcp).Status);
            CfgUsersGroups users = new CfgUsersGroups();
            // One user is stored, so the recipients list has an item at index 0 for the editor to
            // tick.
            CfgUser user = new CfgUser { Id = Guid.NewGuid(), Name = "Admin" };
            users.Add(user);
            users.Write();
            frmMain form = OpenConsole();
            try
            {
                // The control button starts the engine, and started.txt appears once it runs.
                Call(form, "tsbControl_Click");
                WaitFor(() => File.Exists(started));
                SelectNode(form, "server_127.0.0.1");
                ((ListView)Field(form, "lvServerObjects")).Items[0].Selected = true;
                string shown = null;
                OnDialogs(editor =>
                {
                    // The editor's name box is expected to read rtTCP, with the refusing port and
                    // the two-line note as stored.
                    shown = string.Join("|", ((TextBox)Field(editor, "tbName")).Text, Named(editor, "Port").Text, ((TextBox)Field(editor, "tbExtraText")).Text);
                    Named(editor, "Port").Text = open.ToString();
                    ((TextBox)Field(editor, "tbExtraText")).Text = "Call" + Environment.NewLine + "the operator on duty";
                    ((TextBox)Field(editor, "tbInterval")).Text = "2";
                    ((ComboBox)Field(editor, "cbIntervalUnit")).SelectedIndex = 1;
                    ((CheckBox)Field(editor, "cbInheritMaintenance")).Checked = false;
                    // Maintenance all day tomorrow (the editor lists the weekdays from Monday).
                    ((TextBox[])Field(editor, "tbDays"))[(int)DateTime.Now.DayOfWeek].Text = new string('1', 24);
                    ((CheckedListBox)Field(editor, "clbRecipients")).SetItemChecked(0, true);
                    Press(editor, "OK");
                });
                // The double-click opens the editor for the selected list item, and the handler
                // above answers it.
                Call(form, "lvServerObjects_DoubleClick");
                Assert.Equal("rtTCP|" + refusing + "|Call" + Environment.NewLine + "the operator", shown);
                // Under Mono the dialog that starts the engine goes on to its restart after closing.
                WaitFor(() => File.ReadAllLines(started).Length >= 2 && ProcessesOf(engine).Count == 1 && !Application.OpenForms.OfType<frmRestartService>().Any());

                // The check is read from storage after the restart, not from the console's
                // objects.
                Resource read = EngineRun.Read(check);
                Assert.Equal(open, ((ResourceTCP)read.ResourceDetails[0]).Port);
                Assert.Equal("Call" + Environment.NewLine + "the operator on duty", read.ExtraText);
                Assert.Equal(2, read.Interval);
                // Index 1 of the interval unit list is saved as itHours.
                Assert.Equal(Resource.IntervalType.itHours, read.IntervalUnit);
                Assert.False(read.InhertMaintenance);
                // Tomorrow's weekday name is a Resource property, which must hold the 24 '1'
                // characters entered in the editor's box for today's index.
                Assert.Equal(new string('1', 24), typeof(Resource).GetProperty(DateTime.Now.AddDays(1).DayOfWeek.ToString()).GetValue(read));
                // Ticking item 0 stores the id of the single user as the one recipient.
                Assert.Equal(new object[] { user.Id.ToString() }, read.Recipients.ToArray());
                Assert.Equal("OK", EngineRun.Pass(check, Tcp).Status);
            }
            finally
            {
                // The finally block ends every engine process from the test, even when an
                // assertion has failed.
                ProcessesOf(engine).ForEach(p => p.Kill());
                form.Dispose();
            }
        }

        /// <summary>
        /// Deleting a check in the console must take its rows out of the MySQL results store and
        /// its entry out of the configuration file, and leave a second check and its rows as they
        /// were.
        /// </summary>
        [Fact]
        public void DeletedCheckLeavesTheConfigurationAndTheCheckResultsStore()
        {
            TestEnvironment.NewDataFolder();
            Config config = new Config { UseMSAccessDatabase = false, UseMsSQLDatabase = false, UseMySQLDatabase = true, DeactivateDatabase = false,
                MySqlServerHost = "127.0.0.1", MySqlServerUserName = "si", MySqlServerPassword = "si", Language = "English" };
            config.Write();
            string store = "Server=127.0.0.1;Database=serverinspector;Uid=si;Pwd=si;";
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Uid=si;Pwd=si;"))
            {
                connection.Open();
                // The database and its tables are created from the script in the misc folder
                // before any pass writes rows.
                new MySqlCommand(File.ReadAllText(Path.Combine(TestEnvironment.Root, "misc", "CreateMySqlDB.sql")), connection).ExecuteNonQuery();
            }
            int port = EngineRun.Greeter("+OK ready");
            Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Port = port, Timeout = 5 });
            Resource other = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Port = port, Timeout = 5 });
            EngineRun.Configure(check, other);
            EngineRun.Pass(check, Tcp);
            EngineRun.Pass(other, Tcp);
            Func<Resource, long> rows = r =>
            {
                using (MySqlConnection connection = new MySqlConnection(store))
                {
                    connection.Open();
                    MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM Checks WHERE ResourceID=@id", connection);
                    command.Parameters.AddWithValue("@id", r.Id.ToString());
                    return (long)command.ExecuteScalar();
                }
            };
            // One pass of the check gives exactly one row, so the 0 after deletion shows the rows
            // were removed.
            Assert.Equal(1, rows(check));

            frmMain form = OpenConsole();
            SelectNode(form, "server_127.0.0.1");
            ((ListView)Field(form, "lvServerObjects")).Items.Cast<ListViewItem>().Single(i => i.Tag.ToString() == check.Id.ToString()).Selected = true;
            // Yes answers the delete confirmation that the menu click shows.
            OnDialogs(dialog => Press(dialog, "Yes"));
            Call(form, "tsmiResourceDelete_Click");
            form.Dispose();
            Assert.Equal(0, rows(check));
            Assert.Equal(1, rows(other));
            Assert.Equal(other.Id, ((Resource)Assert.Single(ReadServer().Resources)).Id);
            Assert.DoesNotContain(check.Id.ToString(), File.ReadAllText(SICore.getRessourcesConfigFile()));
            // The other check's rows are removed from the database, which a new data folder does
            // not reset.
            SICore.DeleteRessourceFromDb(other.Id.ToString());
        }

        /// <summary>
        /// Adds one action of each kind plus a second URL action, edits the first URL to a second
        /// listener, removes the extra action, saves, and requires a failing pass to run the
        /// process, the script, the edited URL and the event log entry.
        /// </summary>
        [Fact]
        public void ActionsOfEachKindAreAddedEditedAndRemovedAndRunWhenTheCheckFails()
        {
            string data = TestEnvironment.NewDataFolder();
            // With this setting Mono keeps the event log in files under the data folder, so the
            // test can read entries back without a system log.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(data, "eventlog"));
            // A new source name each run keeps entries from earlier runs out of the Single
            // assertion at the end.
            string source = "si" + Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string name in new[] { "script", "process" })
                File.WriteAllText(Path.Combine(data, name + ".sh"), "echo " + name + " >> " + Path.Combine(data, "ran.txt") + "\n");
            int removed = 0, edited = 0;
            // The counters hold how many requests each listener got; the first should get none
            // once its action has been edited away.
            using (HttpListener first = EngineRun.Web(c => { removed++; EngineRun.Answer(c, 200, "done"); }),
                second = EngineRun.Web(c => { edited++; EngineRun.Answer(c, 200, "done"); }))
            {
                Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Port = EngineRun.Greeter("-ERR down"), Timeout = 5 });
                EngineRun.Configure(check);
                // The values of the actions in the order of frmAction's list, then a second URL action.
                string[][] values =
                {
                    new string[0],
                    new[] { "Filename=/bin/sh", "Parameters=" + Path.Combine(data, "process.sh"), "CheckRunning=False" },
                    new[] { "Script=" + Path.Combine(data, "script.sh") },
                    new string[0],
                    new[] { "EventLogSource=" + source, "EventLog=System", "EventLogType=Error", "HostName=" },
                    new[] { "Url=" + EngineRun.Url(first) },
                    new[] { "Url=" + EngineRun.Url(first) },
                };
                Type[] kinds = { typeof(Action_Service), typeof(Action_Process), typeof(Action_Script), typeof(Action_Computer), typeof(Action_EventLog), typeof(Action_Url) };
                List<Dictionary<string, string>> entered = new List<Dictionary<string, string>>();
                frmMain form = OpenConsole();
                SelectNode(form, "server_127.0.0.1");
                ((ListView)Field(form, "lvServerObjects")).Items[0].Selected = true;
                OnDialogs(editor =>
                {
                    ((TabControl)Field(editor, "tcResource")).SelectedTab = (TabPage)Field(editor, "tpActions");
                    ListBox list = (ListBox)Field(editor, "lbActions");
                    for (int i = 0; i < values.Length; i++)
                    {
                        // Index 6, the seventh entry, picks kind 5 again, the URL action:
                        // Math.Min(6, 5) gives 5.
                        int kind = Math.Min(i, 5);
                        // These handlers run during the Add press below, within the same round, so
                        // i and kind still hold this round's values.
                        OnDialogs(choice =>
                        {
                            ((ListView)Field(choice, "lvActions")).Items[kind].Selected = true;
                            Press(choice, "OK");
                        }, action =>
                        {
                            entered.Add(Fill(action, kinds[kind], values[i]));
                            Press(action, "OK");
                        });
                        Press(editor, "Add");
                    }
                    // Index 5 is the first URL action; its editor must show the first listener's
                    // URL before it is changed to the second.
                    list.SelectedIndex = 5;
                    OnDialogs(action =>
                    {
                        Assert.Equal(EngineRun.Url(first), Named(action, "Url").Text);
                        entered[5] = Fill(action, typeof(Action_Url), "Url=" + EngineRun.Url(second));
                        Press(action, "OK");
                    });
                    Press(editor, "Edit");
                    // The seventh action, the duplicate URL, is removed, and its expected values
                    // are dropped so the lists stay aligned.
                    list.SelectedIndex = 6;
                    Press(editor, "Remove");
                    entered.RemoveAt(6);
                    Assert.Equal(6, list.Items.Count);
                    // The list names a URL action by "Invoke Url: " and its URL, so this proves
                    // the edit reached the list.
                    Assert.Equal("Invoke Url: " + EngineRun.Url(second), list.Items[5]);
                    Press(editor, "OK");
                });
                Call(form, "lvServerObjects_DoubleClick");
                form.Dispose();

                Resource read = EngineRun.Read(check);
                // The saved actions must have the six kinds in the order they were added.
                Assert.Equal(kinds, read.Actions.Cast<object>().Select(a => a.GetType()));
                for (int i = 0; i < 6; i++)
                    Assert.Equal(entered[i], Values(read.Actions[i], entered[i].Keys));
                Assert.Equal("Error", EngineRun.Pass(check, Tcp).Status);
                // The two actions run on their own, so the test waits until both lines are written
                // and then compares them sorted.
                WaitFor(() => File.Exists(Path.Combine(data, "ran.txt")) && File.ReadAllLines(Path.Combine(data, "ran.txt")).Length == 2);
                Assert.Equal(new[] { "process", "script" }, File.ReadAllLines(Path.Combine(data, "ran.txt")).OrderBy(l => l));
                // removed counts the first listener and edited the second: 0 and 1 mean only the
                // edited URL was called, once.
                Assert.Equal(new[] { 0, 1 }, new[] { removed, edited });
                // The entry's message must equal what Fill entered in the Message field, its
                // default "Message1" when that field is a text box.
                using (EventLog log = new EventLog("System", "."))
                    Assert.Single(log.Entries.Cast<EventLogEntry>(), e => e.Source == source && e.Message == entered[4]["Message"] && e.EntryType == EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Presses OK with one required field wrong at a time and collects each refusal in order:
        /// empty name, empty port, "soon" as timeout, empty checks to ignore, and an empty URL in
        /// an action editor.
        /// </summary>
        [Fact]
        public void EditorsRefuseAnEmptyRequiredFieldOrATextForANumber()
        {
            TestEnvironment.NewDataFolder();
            EngineRun.Configure();
            frmMain form = OpenConsole();
            SelectNode(form, "server_127.0.0.1");
            List<string> messages = new List<string>();
            OnDialogs(dialog =>
            {
                TreeView tree = (TreeView)Field(dialog, "tcChecks");
                tree.SelectedNode = tree.Nodes.Find("sTCP", true)[0];
                Press(dialog, "OK");
            }, editor =>
            {
                messages.Add(Refusal(editor));
                ((TextBox)Field(editor, "tbName")).Text = "port";
                messages.Add(Refusal(editor));
                Named(editor, "Port").Text = "25";
                // A text where a number is needed gets the same "Please enter" message as an empty
                // field.
                Named(editor, "Timeout").Text = "soon";
                messages.Add(Refusal(editor));
                Named(editor, "Timeout").Text = "30";
                ((TextBox)Field(editor, "tbChecksToIgnore")).Text = "";
                messages.Add(Refusal(editor));
                ((TextBox)Field(editor, "tbChecksToIgnore")).Text = "3";
                ((TabControl)Field(editor, "tcResource")).SelectedTab = (TabPage)Field(editor, "tpActions");
                OnDialogs(choice =>
                {
                    ((ListView)Field(choice, "lvActions")).Items[5].Selected = true;
                    Press(choice, "OK");
                }, action =>
                {
                    messages.Add(Refusal(action));
                    Press(action, "Cancel");
                });
                Press(editor, "Add");
                // Adding an action does not save the check; the configuration file stays empty
                // until the editor's OK.
                Assert.Empty(File.ReadAllText(SICore.getRessourcesConfigFile()).Trim());
                Press(editor, "OK");
            });
            Call(form, "tsbAddCheck_Click");
            form.Dispose();
            Assert.Equal(new[] { "Please enter: Name", "Please enter: Port", "Please enter: Timeout", "Please enter: Checks to ignore", "Please enter: Url" }, messages);
            Resource check = (Resource)Assert.Single(ReadServer().Resources);
            Assert.Equal(25, ((ResourceTCP)check.ResourceDetails[0]).Port);
            // No action is saved, because the refused URL action was cancelled.
            Assert.Empty(check.Actions);
        }

        /// <summary>
        /// Eleven URL actions are stored; index 10 must hold the eleventh, so actions past the
        /// tenth survive writing and reading.
        /// </summary>
        [Fact]
        public void ElevenActionsOfACheckAreReadBack()
        {
            TestEnvironment.NewDataFolder();
            Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Port = 1, Timeout = 5 });
            for (int i = 0; i < 11; i++)
                check.Actions.Add(new Action_Url { Url = "http://127.0.0.1/" + i });
            EngineRun.Configure(check);
            Assert.Equal("http://127.0.0.1/10", ((Action_Url)EngineRun.Read(check).Actions[10]).Url);
        }
    }
}
