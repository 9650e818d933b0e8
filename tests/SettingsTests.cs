/*
 * Tests the console's settings dialogs by driving them through their private controls. Each test
 * starts with an empty data folder and opens the console. It then queues one handler for the
 * settings dialog and more handlers for the boxes its buttons raise, in the order those boxes
 * open. Selecting a tree node or calling a home-page handler opens the dialog, and the queued
 * handlers run. Afterwards the test checks the saved values through Config, WebAccessUsers, the
 * template files or the INI file. Where the dialog reaches outside itself, it also checks the SMTP
 * sinks, the SMS outbox file, a private MariaDB server, or the pages the engine generates from the
 * saved settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Org.Mentalis.Files;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The console's settings dialogs, opened from its tree and home page, filled in and closed
    /// as ConsoleTests does; their results are read back from the files the engine reads.
    /// </summary>
    public partial class ConsoleTests
    {
        /// <summary>Closes a message box with the given button and keeps its text.</summary>
        private static Action<Form> Answer(List<string> texts, string button = "OK")
        {
            // The returned handler records the box's msgbox_text before pressing the button.
            // Handing one list to several Answer handlers therefore collects their texts in the
            // order the boxes appeared, which is the order the assertions compare against.
            return dialog =>
            {
                texts.Add((string)Field(dialog, "msgbox_text"));
                Press(dialog, button);
            };
        }

        /// <summary>
        /// The owner can be a dialog or a page object inside it; the TextBox is looked up by its
        /// field name and its Text is set directly, as typing would leave it.
        /// </summary>
        private static void Enter(object owner, string field, string text)
        {
            ((TextBox)Field(owner, field)).Text = text;
        }

        /// <summary>
        /// Without a third argument the box is ticked; passing false clears it, as the database
        /// test does for cbDeactivateDB.
        /// </summary>
        private static void Tick(object owner, string field, bool check = true)
        {
            ((CheckBox)Field(owner, field)).Checked = check;
        }

        /// <summary>
        /// PerformClick raises the button's Click event, so the dialog's own handler runs exactly
        /// as for a mouse click.
        /// </summary>
        private static void Click(object owner, string field)
        {
            ((Button)Field(owner, field)).PerformClick();
        }

        /// <summary>
        /// Runs a command-line program and returns its exit code with its combined output appended.
        /// A clean run that prints "ok" gives "0ok", so callers check for success with
        /// StartsWith("0").
        /// </summary>
        private static string Run(string program, string arguments)
        {
            // Both streams are redirected so that the output can be read back, and UseShellExecute
            // must be false for redirection to work.
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                // The process is waited for before ExitCode is read, because ExitCode is only
                // available once the process has ended.
                process.WaitForExit();
                return process.ExitCode + output;
            }
        }

        [Fact]
        public void EMailSettingsAreSavedAndTestMailsGoThroughThePrimaryAndTheFailoverServer()
        {
            TestEnvironment.NewDataFolder();
            // Two separate SMTP sinks, one for each server, listen on their own ports. A mail can
            // then only arrive at the sink whose port was typed into the matching server's fields.
            SmtpSink primary = new SmtpSink(), failover = new SmtpSink();
            List<string> texts = new List<string>();
            // Answers the input box that a test-message button raises: it types the recipient
            // address into tbInput and confirms.
            Action<Form> recipient(string address) => dialog =>
            {
                Enter(dialog, "tbInput", address);
                Press(dialog, "OK");
            };
            frmMain form = OpenConsole();
            // The four handlers after the first answer, in turn, the boxes that follow the two
            // test clicks. These are the primary test's recipient prompt, its result box, the
            // failover test's prompt and its result box.
            OnDialogs(dialog =>
            {
                Enter(dialog, "tbPrimaryMailServerHost", "127.0.0.1");
                Enter(dialog, "tbPrimaryMailServerPort", primary.Port.ToString());
                // Authentication is ticked only for the primary server; the final assertion
                // expects the secondary flag to stay false.
                Tick(dialog, "cbPrimaryMailServerUseAuthentication");
                Enter(dialog, "tbPrimaryMailServerUsername", "monitor");
                Enter(dialog, "tbPrimaryMailServerPassword", "secret");
                Enter(dialog, "tbPrimaryMailServerSenderAddress", "monitor@localhost");
                Enter(dialog, "tbFailoverMailServerHost", "127.0.0.1");
                Enter(dialog, "tbFailoverMailServerPort", failover.Port.ToString());
                Enter(dialog, "tbFailoverMailServerSenderAddress", "backup@localhost");
                Click(dialog, "btnTestMessage");
                ((TabControl)Field(dialog, "tcMailservers")).SelectedIndex = 1;
                Click(dialog, "btnFailoverTestMessage");
                // OK saves the settings and closes the dialog; the Config read below is the proof
                // that they reached the file.
                Press(dialog, "OK");
            }, recipient("admin@localhost"), Answer(texts), recipient("oncall@localhost"), Answer(texts));
            SelectNode(form, "mEMail");
            form.Dispose();

            Assert.Equal(new[] { "The test message has been sent.", "The test message has been sent." }, texts);
            // The primary sink got exactly one mail, whose recipient list holds only the address
            // given at the first prompt. Its sender is the primary sender address.
            Assert.Equal(new[] { "admin@localhost" }, primary.Mails.Single().Item1);
            Assert.Equal("monitor@localhost", primary.Mails[0].Item2.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { "oncall@localhost" }, failover.Mails.Single().Item1);
            Config config = new Config();
            // The port is compared as the string that was typed, and the authentication flag as a
            // bool.
            Assert.Equal(new object[] { "127.0.0.1", primary.Port.ToString(), true, "monitor", "secret", "monitor@localhost" }, new object[] { config.PrimaryMailServerHost,
                config.PrimaryMailServerPort, config.PrimaryMailServerUseAuthentication, config.PrimaryMailServerUserName, config.PrimaryMailServerPassword, config.PrimaryMailServerSenderAddress });
            Assert.Equal(new object[] { "127.0.0.1", failover.Port.ToString(), false, "backup@localhost" }, new object[] { config.SecondaryMailServerHost,
                config.SecondaryMailServerPort, config.SecondaryMailServerUseAuthentication, config.SecondaryMailServerSenderAddress });
        }

        [Fact]
        public void MailServerWithoutSenderAndWebAccessUserWithoutNameOrPasswordAreRefused()
        {
            TestEnvironment.NewDataFolder();
            List<string> texts = new List<string>();
            string page = null;
            bool open = false;
            frmMain form = OpenConsole();
            // Both servers start as 127.0.0.1 without a sender address.
            OnDialogs(dialog =>
            {
                // The first OK is refused because the primary sender is still empty, and it raises
                // the first message box.
                Press(dialog, "OK");
                Enter(dialog, "tbPrimaryMailServerSenderAddress", "monitor@localhost");
                // The second OK is refused for the failover server. That server still has its
                // default host but no sender, so the dialog switches to its tab and stays open, as
                // the recorded page and visibility show.
                Press(dialog, "OK");
                page = ((TabControl)Field(dialog, "tcMailservers")).SelectedTab.Name;
                open = dialog.Visible;
                // With the failover host cleared, the third OK is accepted without any failover
                // sender. The empty host is what the final assertion reads back.
                Enter(dialog, "tbFailoverMailServerHost", "");
                Press(dialog, "OK");
            }, Answer(texts), Answer(texts));
            Call(form, "lblHome_ConfigureEMail_Click");
            Assert.Equal(new[] { "Please enter a sender address.", "Please enter a sender address." }, texts);
            Assert.Equal("tpSecondary", page);
            Assert.True(open);
            Assert.Equal("monitor@localhost", new Config().PrimaryMailServerSenderAddress);
            Assert.Equal("", new Config().SecondaryMailServerHost);

            // The list is emptied so that only the two web-access messages are compared next.
            texts.Clear();
            ((TreeView)Field(form, "tvMain")).Nodes[0].Nodes[2].Nodes.Add("mSmartphoneAccess", "Smartphone access");
            // The first handler is the access dialog: Add opens the user dialog, and Cancel then
            // closes the access dialog without saving. The second handler is the user dialog. Its
            // first OK fails on the empty name and its second OK fails on the missing password,
            // each raising one box answered by an Answer handler. Cancel then closes the user
            // dialog.
            OnDialogs(dialog =>
            {
                Press(dialog, "Add");
                Press(dialog, "Cancel");
            }, dialog =>
            {
                Press(dialog, "OK");
                Enter(dialog, "tbUsername", "alice");
                Press(dialog, "OK");
                Press(dialog, "Cancel");
            }, Answer(texts), Answer(texts));
            SelectNode(form, "mSmartphoneAccess");
            form.Dispose();
            Assert.Equal(new[] { "Please specify an username", "Please specify a password" }, texts);
            // No user was ever confirmed, so the stored user list stays empty.
            Assert.Empty(new WebAccessUsers().Users);
        }

        [Fact]
        public void SmsSettingsAreSavedAndTheModemIsTestedAndSendsTheTestMessage()
        {
            TestEnvironment.NewDataFolder();
            // The online gateway names an outside address: the modem is chosen before the dialog opens.
            new IniReader(SICore.getServerInspectorConfigFile()).Write("GSMDevice", "SMSType", "GSM Modem");
            // The number is "0170" followed by a random seven-digit value, for example 0170 with
            // 4829173 gives "01704829173". The same number is used as the failover recipient and
            // as the test-message recipient.
            string number = "0170" + new Random().Next(1000000, 9999999);
            string port = null;
            List<string> texts = new List<string>();
            frmMain form = OpenConsole();
            OnDialogs(dialog =>
            {
                // The last port in the list is chosen, and its text is kept because the expected
                // device text and outbox line are built from it.
                ComboBox ports = (ComboBox)Field(dialog, "cbComPort");
                ports.SelectedIndex = ports.Items.Count - 1;
                port = ports.Text;
                ((ComboBox)Field(dialog, "cbBaudrate")).SelectedItem = "9600";
                Enter(dialog, "tbPIN", "1234");
                Tick(dialog, "cbActivateFailoverSMS");
                Enter(dialog, "tbFailoverRecipient", number);
                Press(dialog, "OK");
            });
            // Selecting the node opens the dialog the first time; its OK saves the values that are
            // checked against Config at the end.
            SelectNode(form, "mSMS");
            // The second opening comes from the home page. "Test device" raises one result box.
            // "Send test message" raises a recipient prompt and then a result box. Cancel closes
            // the dialog without touching the values saved before.
            OnDialogs(dialog =>
            {
                Press(dialog, "Test device");
                Press(dialog, "Send test message");
                Press(dialog, "Cancel");
            }, Answer(texts), dialog =>
            {
                Enter(dialog, "tbRecipient", number);
                Press(dialog, "Send");
            }, Answer(texts));
            Call(form, "lblHome_ConfigureSMS_Click");
            form.Dispose();

            // The device text ends with the port name in lower case, then a line break and the
            // signal strength. With port "COM3" the text would end with "modem.com3".
            Assert.Equal("Device: GSM modem stand-in modem." + port.ToLower() + Environment.NewLine + "Signal strength: 100%", texts[0]);
            Assert.Equal("The test message has been sent.", texts[1]);
            // Each outbox line holds the device, the recipient and the sender name, separated by
            // tabs.
            Assert.Contains("modem." + port.ToLower() + "\t" + number + "\tServer Inspector", File.ReadAllLines(org.smslib.Service.OutboxFile));
            Config config = new Config();
            Assert.Equal(new object[] { "GSM Modem", port, "9600", "1234", true, number },
                new object[] { config.SMSType, config.ComPort, config.BaudRate, config.PIN, config.FailoverSMSActive, config.FailoverSMSRecipient });
        }

        [Fact]
        public void DatabaseSettingsChooseMySqlWhoseDatabaseIsCheckedCreatedAndReset()
        {
            string data = TestEnvironment.NewDataFolder();
            // The programs read their install folder from AppPath, so it is pointed at the
            // repository root.
            TestEnvironment.SetAppPath(TestEnvironment.Root);
            // A MariaDB server of this test's own (Debian's mariadb-server): the reset empties the
            // table, which other tests use on the shared server. The host field carries its port.
            int port = EngineRun.FreePort();
            // The data directory lives in the fresh data folder. The socket path carries the free
            // port, so two servers never share a socket file.
            string dir = Path.Combine(data, "mariadb"), socket = Path.Combine(Path.GetTempPath(), "si-" + port + ".sock");
            // Root is given socket authentication. This lets the mariadb client below connect over
            // the socket with no password to create the test user.
            Assert.StartsWith("0", Run("mariadb-install-db", "--no-defaults --user=root --auth-root-authentication-method=socket --skip-test-db --datadir=" + dir));
            Process server = Process.Start(new ProcessStartInfo("/usr/sbin/mariadbd", "--no-defaults --user=root --datadir=" + dir + " --bind-address=127.0.0.1 --port=" + port +
                " --socket=" + socket + " --log-error=" + dir + "/error.log") { UseShellExecute = false });
            try
            {
                // The server starts in the background, so the user creation is retried until the
                // client gets through. IF NOT EXISTS keeps a retry harmless. The grant covers the
                // serverinspector database that the dialog's create button makes.
                WaitFor(() => Run("mariadb", "--socket=" + socket + " -e \"CREATE USER IF NOT EXISTS si@127.0.0.1 IDENTIFIED BY 'si'; GRANT ALL ON serverinspector.* TO si@127.0.0.1\"").StartsWith("0"));
                string host = "127.0.0.1;Port=" + port;
                List<string> texts = new List<string>();
                long rowsBeforeReset = 0;
                frmMain form = OpenConsole();
                // The five Answer handlers match, in order, these clicks: the failed check with
                // the wrong password, the successful check, the database creation, the reset's
                // confirmation, and the reset's result.
                OnDialogs(dialog =>
                {
                    ((RadioButton)Field(dialog, "rbMySql")).Checked = true;
                    Tick(dialog, "cbDeactivateDB", false);
                    Enter(dialog, "tbMySqlHost", host);
                    Enter(dialog, "tbMySqlUsername", "si");
                    Enter(dialog, "tbMySqlPassword", "wrong");
                    Click(dialog, "btnMySqlCheckConnection");
                    Enter(dialog, "tbMySqlPassword", "si");
                    Click(dialog, "btnMySqlCheckConnection");
                    Click(dialog, "btnMySqlCreateDB");
                    // One row is inserted before the reset, so the count of 1 before it and 0
                    // after it shows that the reset emptied the table.
                    rowsBeforeReset = Rows(host, true);
                    Click(dialog, "btnMySqlResetDB");
                    Press(dialog, "OK");
                }, Answer(texts), Answer(texts), Answer(texts), Answer(texts, "Yes"), Answer(texts));
                SelectNode(form, "mDatabase");
                form.Dispose();

                Assert.Equal(new[] { "Can not connect to database.", "Connection successfully established.", "Database successfully created.",
                    "Do you really want to delete all entries?", "Database has been reset." }, texts);
                Assert.Equal(1, rowsBeforeReset);
                Assert.Equal(0, Rows(host));
                Config config = new Config();
                // Choosing MySQL leaves the Access and SQL Server flags false, and unticking
                // cbDeactivateDB stores false.
                Assert.Equal(new object[] { false, false, true, false, host, "si", "si" }, new object[] { config.UseMSAccessDatabase, config.UseMsSQLDatabase,
                    config.UseMySQLDatabase, config.DeactivateDatabase, config.MySqlServerHost, config.MySqlServerUserName, config.MySqlServerPassword });
            }
            finally
            {
                // The server is killed and waited for before its data directory and socket file
                // are deleted.
                server.Kill();
                server.WaitForExit();
                Directory.Delete(dir, true);
                File.Delete(socket);
            }
        }

        /// <summary>The rows of the check-results table, after adding one if asked.</summary>
        private static long Rows(string host, bool add = false)
        {
            using (MySqlConnection connection = new MySqlConnection("Server=" + host + ";Database=serverinspector;Uid=si;Pwd=si;"))
            {
                connection.Open();
                // The insert is prepared on every call but only run when add is true. Either way,
                // the count of the Checks table is returned, cast from the long that COUNT(*)
                // yields.
                MySqlCommand insert = new MySqlCommand("INSERT INTO Checks (Status) VALUES (@Status)", connection);
                insert.Parameters.AddWithValue("@Status", "OK");
                if (add)
                    insert.ExecuteNonQuery();
                return (long)new MySqlCommand("SELECT COUNT(*) FROM Checks", connection).ExecuteScalar();
            }
        }

        [Fact]
        public void GeneralAndWebOutputSettingsAreSavedAndTheEngineRunsWithThem()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(TestEnvironment.Root);
            string html = Path.Combine(data, "html"), xml = Path.Combine(data, "xml"), header = Path.Combine(data, "header.html");
            // The header file holds one meta tag, which the generated page is later expected to
            // contain word for word.
            File.WriteAllText(header, "<meta name=\"site\" content=\"lab\" />");
            string ftp = "127.0.0.1:" + EngineRun.FreePort();
            // The engine gets one TCP check, so the status pages it writes have a row to show.
            EngineRun.Configure(EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("+OK"), Timeout = 5 }));
            frmMain form = OpenConsole();
            OnDialogs(dialog =>
            {
                ((ComboBox)Field(dialog, "cbLanguage")).SelectedItem = "German";
                Tick(dialog, "cbLogging");
                ((NumericUpDown)Field(dialog, "nudServiceStartDelay")).Value = 0;
                ((NumericUpDown)Field(dialog, "nudStatusRefreshInterval")).Value = 45;
                ((ComboBox)Field(dialog, "cbLogLines")).Text = "100";
                Press(dialog, "OK");
            });
            SelectNode(form, "mGeneral");
            OnDialogs(dialog =>
            {
                // The HTML and XML pages are objects with the same control names, so Tick and
                // Enter work on either page by passing it as the owner.
                object page = Field(dialog, "html");
                Tick(page, "Generate");
                ((NumericUpDown)Field(page, "Interval")).Value = 2;
                ((CheckedListBox)Field(page, "FieldsToInclude")).SetItemChecked(0, true);
                ((CheckedListBox)Field(page, "FieldsToInclude")).SetItemChecked(4, true);
                // The page name and header file are fields of the dialog itself, not of the HTML
                // page object.
                Enter(dialog, "tbHTMLPageName", "Lab status");
                Enter(dialog, "tbHTMLHeaderFile", header);
                Tick(page, "CopyTo");
                Enter(page, "CopyDestination", html);
                Tick(page, "FTPUpload");
                Enter(page, "FTPHost", ftp);
                Enter(page, "FTPPort", "2121");
                Enter(page, "FTPUserName", "ftpuser");
                Enter(page, "FTPPassword", "secret");
                Tick(page, "FTPPassive");
                page = Field(dialog, "xml");
                Tick(page, "Generate");
                ((CheckedListBox)Field(page, "FieldsToInclude")).SetItemChecked(3, true);
                Tick(page, "CopyTo");
                Enter(page, "CopyDestination", xml);
                Press(dialog, "OK");
            });
            SelectNode(form, "mWebOutput");
            form.Dispose();

            Config config = new Config();
            // The start delay comes back as the string "0", while the refresh interval comes back
            // as the int 45.
            Assert.Equal(new object[] { "German", true, "0", 45, "100" }, new object[] { config.Language, config.Logging, config.ServiceStartDelay, config.StatusRefreshInterval, config.LogLines });
            Assert.Equal(new object[] { true, 2, "Name,Status", "Lab status", header, true, html, true, ftp, "2121", "ftpuser", "secret", true },
                new object[] { config.GenerateHTMLPage, config.WebOutpHTMLUpdateInterval, config.HTMLFieldsToInclude, config.HTMLPageName, config.HTMLHeaderFile,
                config.HTMLCopyFileTo, config.HTMLCopyFileDestination, config.HTMLFTPUpload, config.HTMLFTPHost, config.HTMLFTPPort, config.HTMLFTPUserName,
                config.HTMLFTPPassword, config.HTMLFTPPassive });
            // XML upload and the mobile page were never ticked, so both stay false.
            Assert.Equal(new object[] { true, "Alerts", true, xml, false, false }, new object[] { config.GenerateXMLPage, config.XMLFieldsToInclude, config.XMLCopyFileTo,
                config.XMLCopyFileDestination, config.XMLFTPUpload, config.GenerateMobilePage });

            // The engine inherits this process's environment, including the data-folder and
            // registry variables, so it reads the settings just saved.
            Process engine = TestEnvironment.StartProgram("SIMonitor.exe", "");
            try
            {
                // The test waits until the engine has written both files into their copy
                // destinations. The short pause after that lets the writes finish before the files
                // are read.
                WaitFor(() => File.Exists(Path.Combine(html, "status.html")) && File.Exists(Path.Combine(xml, "status.xml")));
                Thread.Sleep(500);
                string status = File.ReadAllText(Path.Combine(html, "status.html"));
                Assert.Contains("<title>Lab status</title>", status);
                Assert.Contains("<meta name=\"site\" content=\"lab\" />", status);
                Assert.Contains("<td>Name</td>", status);
                // Description was not among the checked HTML fields, so its column must be absent.
                Assert.DoesNotContain("<td>Description</td>", status);
                Assert.Contains("<ALERTS>", File.ReadAllText(Path.Combine(xml, "status.xml")));
                Assert.DoesNotContain("<NAME>", File.ReadAllText(Path.Combine(xml, "status.xml")));
                // Logging was ticked in the general settings, so the engine's start appears in
                // debug.log.
                Assert.Contains("Starting SIMonitor", File.ReadAllText(Path.Combine(data, "debug.log")));
            }
            finally
            {
                engine.Kill();
            }
        }

        [Fact]
        public void MessageTemplatesAreEditedWhereTheNotificationsReadThem()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(TestEnvironment.Root);
            // Reads a template with CRLF turned into LF and trailing line breaks removed. For
            // example, "Alert: %RESOURCE%\r\n" compares equal to "Alert: %RESOURCE%".
            Func<string, string> template = name => File.ReadAllText(Path.Combine(data, "config", "MessageTemplates", name)).Replace("\r\n", "\n").TrimEnd('\n');
            // The body is read before any editing so the test can show that changing the subject
            // left the body alone.
            string body = template("EMailBody.txt");
            frmMain form = OpenConsole();
            // "Format message" opens the template dialog, which the second handler edits and
            // confirms. Cancel then closes the mail dialog, yet the templates are still saved.
            OnDialogs(dialog =>
            {
                Press(dialog, "Format message");
                Press(dialog, "Cancel");
            }, dialog =>
            {
                ((TextBox[])Field(dialog, "tbTemplates"))[0].Text = "Alert: %RESOURCE%";
                Press(dialog, "OK");
            });
            SelectNode(form, "mEMail");
            OnDialogs(dialog =>
            {
                Press(dialog, "Format message");
                Press(dialog, "Cancel");
            }, dialog =>
            {
                ((TextBox[])Field(dialog, "tbTemplates"))[1].Text = "OK again: %RESOURCE%";
                Press(dialog, "OK");
            });
            SelectNode(form, "mSMS");
            form.Dispose();

            Assert.Equal("Alert: %RESOURCE%", template("EMailSubject.txt"));
            Assert.Equal(body, template("EMailBody.txt"));
            Assert.Equal("OK again: %RESOURCE%", template("SMSBodyRecovery.txt"));
        }

        [Fact]
        public void WebAccessUsersAreAddedEditedAndDeleted()
        {
            TestEnvironment.NewDataFolder();
            string loaded = null;
            frmMain form = OpenConsole();
            // The console takes this node off its tree when it starts; its handler opens the dialog.
            ((TreeView)Field(form, "tvMain")).Nodes[0].Nodes[2].Nodes.Add("mSmartphoneAccess", "Smartphone access");
            // Each added user gets the password "pw" and has cbStartStop ticked. That tick is read
            // back as ControlMonitoring.
            Action<Form> add(string name) => dialog =>
            {
                Enter(dialog, "tbUsername", name);
                Enter(dialog, "tbPassword", "pw");
                Tick(dialog, "cbStartStop");
                Press(dialog, "OK");
            };
            // The two Add presses are answered by the alice and bob handlers, and Edit on the
            // first row by the last handler. After that, the second row, bob, is deleted.
            OnDialogs(dialog =>
            {
                Tick(dialog, "cbSmartphoneAccess");
                Enter(dialog, "tbEmbeddedWebserverPort", "8080");
                Press(dialog, "Add");
                Press(dialog, "Add");
                ListView users = (ListView)Field(dialog, "lvUsers");
                users.Items[0].Selected = true;
                Press(dialog, "Edit");
                users.Items[1].Selected = true;
                Press(dialog, "Delete");
                Press(dialog, "OK");
            }, add("alice"), add("bob"), dialog =>
            {
                // The edit dialog opens with the stored name, which is recorded before it is
                // renamed to carol and given edit rights.
                loaded = ((TextBox)Field(dialog, "tbUsername")).Text;
                Enter(dialog, "tbUsername", "carol");
                Tick(dialog, "cbEdit");
                Press(dialog, "OK");
            });
            SelectNode(form, "mSmartphoneAccess");
            form.Dispose();

            Assert.Equal("alice", loaded);
            WebAccessUser user = (WebAccessUser)Assert.Single(new WebAccessUsers().Users);
            Assert.Equal(new object[] { "carol", "pw", true, true }, new object[] { user.Username, user.Password, user.ControlMonitoring, user.EditMonitoring });
            // The access switch is kept as "1" in the Smartphone section of the main INI file.
            Assert.Equal("1", ReadIni(SICore.getServerInspectorConfigFile(), "Smartphone", "SmartphoneAccess"));
            Assert.Equal("8080", new Config().EmbeddedWebserverPort);
        }
    }
}
