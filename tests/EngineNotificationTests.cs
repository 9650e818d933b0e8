/*
 * Tests what the engine does after a check fails or recovers. It covers mails caught by SmtpSink,
 * SMS written to the smslib outbox file, actions run against a copied program, a script, an HTTP
 * listener and the event log, and PDF and JPEG attachments. Each test makes a fresh data folder
 * with Setup and writes mail settings, users and groups into it through the config classes. Most
 * tests then build TCP checks against a greeter whose answer depends on the failing field and run
 * passes with EngineRun.Pass. xUnit creates a new instance for each test, so each test gets its
 * own greeter, with failing starting as true.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MimeKit;
using SIMonitor;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// An SMTP server on 127.0.0.1 that keeps each mail it is given with its envelope recipients.
    /// </summary>
    public sealed class SmtpSink
    {
        /// <summary>
        /// Each entry pairs the RCPT TO addresses of one message with that message parsed by
        /// MimeKit. Entries are added under a lock on the list.
        /// </summary>
        public readonly List<Tuple<string[], MimeMessage>> Mails = new List<Tuple<string[], MimeMessage>>();
        public readonly int Port;

        public SmtpSink()
        {
            // Port 0 lets the operating system choose. Port is read before the thread starts, so
            // it is set when the constructor returns.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // A background thread does not keep the test process alive. It serves one connection
            // at a time, in a loop that never ends.
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                        StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                        List<string> to = new List<string>();
                        writer.WriteLine("220 localhost ESMTP");
                        // The session ends on QUIT, in any case, or when the client closes the
                        // stream (ReadLine returns null). 221 is written after either one.
                        for (string line = reader.ReadLine(); line != null && !line.ToUpper().StartsWith("QUIT"); line = reader.ReadLine())
                        {
                            // "RCPT TO:" is 8 characters long. The rest loses its angle brackets
                            // and spaces, so "RCPT TO:<w@localhost>" is kept as "w@localhost".
                            if (line.ToUpper().StartsWith("RCPT TO:"))
                                to.Add(line.Substring(8).Trim('<', '>', ' '));
                            // Every line except DATA, including the RCPT line just recorded, gets
                            // 250 ok.
                            if (line.ToUpper() != "DATA")
                            {
                                writer.WriteLine("250 ok");
                                continue;
                            }
                            writer.WriteLine("354 go ahead");
                            StringBuilder message = new StringBuilder();
                            // Reads up to the lone dot and undoes dot-stuffing, the same way the
                            // SMTP server in the mail tests does.
                            while ((line = reader.ReadLine()) != ".")
                                message.Append((line.StartsWith("..") ? line.Substring(1) : line) + "\r\n");
                            lock (Mails)
                                Mails.Add(Tuple.Create(to.ToArray(), MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(message.ToString())))));
                            // Clearing the list gives a second message in the same session only
                            // its own recipients.
                            to.Clear();
                            writer.WriteLine("250 queued");
                        }
                        writer.WriteLine("221 bye");
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }

    /// <summary>
    /// What the engine does when a check fails or recovers: the check's actions, the e-mail and SMS
    /// notifications and their attachments, each from a check class run as the Worker runs it.
    /// </summary>
    public class EngineNotificationTests
    {
        private static readonly Func<Server, Resource, Servers, Action> Tcp = (s, r, all) => new TCP_Monitoring(s, r, s.Host, ref all).Check;
        /// <summary>
        /// The greeter reads this field on every connection, so a test can switch the check between
        /// failing and recovering from one pass to the next.
        /// </summary>
        private bool failing = true;
        private readonly int port;

        public EngineNotificationTests()
        {
            // The tests expect Error while the greeter answers "-ERR down" and OK once it answers
            // "+OK up".
            port = EngineRun.Greeter(() => failing ? "-ERR down" : "+OK up");
        }

        /// <summary>A fresh data folder, filled from the install folder (the repository).</summary>
        private static string Setup()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(TestEnvironment.Root);
            return data;
        }

        private static void Settings(Action<Config> change)
        {
            // Applies the change to a new Config and writes it out.
            Config config = new Config();
            change(config);
            config.Write();
        }

        private static void MailServers(int primary, int secondary)
        {
            Settings(c =>
            {
                // Both servers are on loopback. The tests pass a free port with no listener for
                // whichever server should be unreachable.
                c.PrimaryMailServerHost = c.SecondaryMailServerHost = "127.0.0.1";
                c.PrimaryMailServerPort = primary.ToString();
                c.SecondaryMailServerPort = secondary.ToString();
                c.PrimaryMailServerSenderAddress = c.SecondaryMailServerSenderAddress = "monitor@localhost";
            });
        }

        /// <summary>A user with e-mail address and mobile number, working today at this hour or not, taking mail
        /// outside working hours or not.</summary>
        private static string User(string email, string mobile, bool workingNow = false, bool mailOutside = true)
        {
            // Mail and SMS are on during working hours, and SMS is also on outside them. Only mail
            // outside working hours depends on mailOutside.
            CfgUser user = new CfgUser { Id = Guid.NewGuid(), EMail = email, Mobile = mobile, EMailDuringWorking = true, EMmailOutsideWorking = mailOutside,
                SmsDuringWorking = true, SmsOutsideWorking = true };
            if (workingNow)
            {
                // Builds a 24-character hour mask with a single '1' at the current hour; at 14:xx,
                // index 14 is set. It is stored through reflection in the property named after
                // today. For Wednesday that property is named Wedensday, so the day name is mapped
                // to it.
                char[] hours = new string('0', 24).ToCharArray();
                hours[DateTime.Now.Hour] = '1';
                string today = DateTime.Now.DayOfWeek.ToString();
                typeof(CfgUser).GetProperty(today == "Wednesday" ? "Wedensday" : today).SetValue(user, new string(hours));
            }
            CfgUsersGroups users = new CfgUsersGroups();
            // Reads the stored users first, so successive calls add to them instead of replacing
            // them.
            users.Read();
            users.Add(user);
            users.Write();
            // The Id string is what checks and groups use to name this user as a recipient.
            return user.Id.ToString();
        }

        private static string Group(params string[] userIds)
        {
            CfgGroup group = new CfgGroup { Id = Guid.NewGuid(), Name = "ops" };
            // The group holds user Id strings, the same values User returns.
            group.UsersFortThisGroup.AddRange(userIds);
            CfgGroups groups = new CfgGroups();
            groups.Read();
            groups.GroupList.Add(group);
            groups.Write();
            return group.Id.ToString();
        }

        private Resource TcpCheck(string name, params string[] recipients)
        {
            // Points the check at the greeter's port with a 5-second timeout.
            Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = port, Timeout = 5 });
            check.Name = name;
            check.Description = "port of " + name;
            check.ExtraText = "Call the operator.";
            // Without this the tests below would get no OK mail or text after recovery.
            check.SendRecoveryMessage = true;
            check.Recipients.AddRange(recipients);
            return check;
        }

        private static string[] Outbox(string number)
        {
            string file = org.smslib.Service.OutboxFile;
            // Each outbox line is split on tabs. Only lines with exactly three fields whose second
            // field is the number are kept, and their third fields are returned in file order. A
            // missing file gives an empty array.
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3 && f[1] == number).Select(f => f[2]).ToArray() : new string[0];
        }

        private static byte[] Attachment(MimeMessage mail, string extension)
        {
            // Single throws unless exactly one attachment's file name has the given ending.
            // DecodeTo undoes the transfer encoding, so the caller gets the raw file bytes.
            MimePart part = mail.Attachments.OfType<MimePart>().Single(a => a.FileName.EndsWith(extension));
            MemoryStream content = new MemoryStream();
            part.Content.DecodeTo(content);
            return content.ToArray();
        }

        [Fact]
        public void FailedCheckMailsItsRecipientsByWorkingHoursAndTheRecoveryFollows()
        {
            Setup();
            SmtpSink sink = new SmtpSink();
            MailServers(sink.Port, EngineRun.FreePort());
            // w works this hour and o does not. Neither takes mail outside working hours.
            string working = User("w@localhost", "", true, false), off = User("o@localhost", "", false, false);
            // o is listed both directly and through the group, and g, who takes mail outside
            // working hours, only through the group.
            Resource check = TcpCheck("mailport", working, off, Group(User("g@localhost", ""), off));
            EngineRun.Configure(check);

            Assert.Equal("Error", EngineRun.Pass(check, Tcp).Status);
            MimeMessage mail = sink.Mails.Single().Item2;
            // The single mail goes to w and g. o is left out both times it is listed, because o is
            // outside working hours and does not take mail then.
            Assert.Equal(new[] { "w@localhost", "g@localhost" }, sink.Mails[0].Item1);
            Assert.Equal("Error: mailport on 127.0.0.1", mail.Subject);
            Assert.Contains("Check: mailport (TCP)", mail.TextBody);
            Assert.Contains("Description: port of mailport", mail.TextBody);
            Assert.Contains("Status: Error", mail.TextBody);
            Assert.Contains("Explanation: The port 127.0.0.1:" + port + " does not answer.", mail.TextBody);
            Assert.Contains("Call the operator.", mail.TextBody);
            // No '%' character may remain anywhere in the mail text.
            Assert.DoesNotContain("%", mail.TextBody);

            // The next pass recovers, and SendRecoveryMessage makes it send a second mail with an
            // OK subject.
            failing = false;
            Assert.Equal("OK", EngineRun.Pass(check, Tcp).Status);
            Assert.Equal(2, sink.Mails.Count);
            Assert.Equal("OK: mailport on 127.0.0.1", sink.Mails[1].Item2.Subject);
            Assert.Contains("Check: mailport (TCP)", sink.Mails[1].Item2.TextBody);
            Assert.DoesNotContain("%", sink.Mails[1].Item2.TextBody);
        }

        [Fact]
        public void MailGoesThroughTheFailoverServerAndThenAsSmsToTheFailoverNumber()
        {
            Setup();
            SmtpSink secondary = new SmtpSink();
            // The primary port has no listener, so the mail must go through the secondary sink.
            MailServers(EngineRun.FreePort(), secondary.Port);
            // A random number keeps outbox lines written by other tests from matching.
            string number = "0170" + new Random().Next(1000000, 9999999);
            Settings(c => { c.SMSType = "GSM Modem"; c.FailoverSMSActive = true; c.FailoverSMSRecipient = number; });
            Resource check = TcpCheck("failover", User("w@localhost", ""));
            EngineRun.Configure(check);

            EngineRun.Pass(check, Tcp);
            Assert.Equal("Error: failover on 127.0.0.1", secondary.Mails.Single().Item2.Subject);
            // While a mail server works, the failover number gets no text.
            Assert.Empty(Outbox(number));

            // Both mail servers are now unreachable. The still-failing check must fall back to an
            // SMS to the failover number, and the sink must stay at one mail.
            MailServers(EngineRun.FreePort(), EngineRun.FreePort());
            EngineRun.Pass(check, Tcp);
            Assert.Single(secondary.Mails);
            Assert.StartsWith("Error: failover (TCP) on 127.0.0.1", Outbox(number).Single());
        }

        [Fact]
        public void SingleNotificationMailsTheFirstAlertOnlyAndRepeatsFollowChecksToIgnore()
        {
            Setup();
            SmtpSink sink = new SmtpSink();
            MailServers(sink.Port, EngineRun.FreePort());
            string user = User("w@localhost", "");
            // Three checks on the same user differ only in SingleNotification and ChecksToIgnore.
            Resource single = TcpCheck("single", user), every2 = TcpCheck("every2", user), every = TcpCheck("every", user);
            single.SingleNotification = true;
            every2.ChecksToIgnore = 2;
            EngineRun.Configure(single, every2, every);

            // All four passes fail, so each check's Alerts must equal the pass number.
            for (int pass = 1; pass <= 4; pass++)
            {
                foreach (Resource check in new[] { single, every2, every })
                    Assert.Equal(pass, EngineRun.Pass(check, Tcp).Alerts);
            }
            // The name is matched with a space on each side, so "every" does not also count the
            // "every2" mails.
            Func<string, int> mails = name => sink.Mails.Count(m => m.Item2.Subject.Contains(" " + name + " "));
            Assert.Equal(1, mails("single"));
            // With ChecksToIgnore at 2, three of the four failing passes send a mail.
            Assert.Equal(3, mails("every2"));
            Assert.Equal(4, mails("every"));
        }

        [Fact]
        public void FailedCheckTextsTheRecipientsThroughTheModem()
        {
            Setup();
            // No mail server is set here, and the texts go out through the modem setting.
            Settings(c => c.SMSType = "GSM Modem");
            // Random numbers keep outbox lines from other tests from matching.
            string first = "0171" + new Random().Next(1000000, 9999999), second = "0172" + new Random().Next(1000000, 9999999);
            // The first number belongs to a user named directly, the second to a user reached only
            // through the group.
            Resource check = TcpCheck("smsport", User("w@localhost", first), Group(User("g@localhost", second)));
            EngineRun.Configure(check);

            EngineRun.Pass(check, Tcp);
            failing = false;
            EngineRun.Pass(check, Tcp);
            foreach (string number in new[] { first, second })
            {
                string[] texts = Outbox(number);
                Assert.Equal(2, texts.Length);
                Assert.StartsWith("Error: smsport (TCP) on 127.0.0.1, ", texts[0]);
                // The text carries the check's description and its extra text after the status
                // part.
                Assert.Contains(". port of smsport Call the operator.", texts[0]);
                Assert.StartsWith("OK: smsport (TCP) on 127.0.0.1, ", texts[1]);
            }
        }

        [Fact]
        public void ActionsOfAFailedCheckRunAndTheMailListsTheirResults()
        {
            string data = Setup();
            SmtpSink sink = new SmtpSink();
            MailServers(sink.Port, EngineRun.FreePort());
            // Points Mono's event log at a local store in this test's data folder, so entries can
            // be written and read without system rights.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(data, "eventlog"));
            // A copy of /bin/sleep under a unique name lets the test find exactly the processes
            // the action started by ProcessName.
            string name = "si" + Guid.NewGuid().ToString("N").Substring(0, 8), program = Path.Combine(data, name), script = Path.Combine(data, "action.sh");
            File.Copy("/bin/sleep", program);
            Process.Start("chmod", "755 " + program).WaitForExit();
            File.WriteAllText(script, "echo ran >> " + data + "/script.out\n");
            int calls = 0;
            using (HttpListener web = EngineRun.Web(context => { calls++; EngineRun.Answer(context, 200, "done"); }))
            {
                Resource check = TcpCheck("actions", User("w@localhost", ""));
                // Actions run on every failing pass, so each of the two passes below runs them
                // all.
                check.ExecuteActionsOnlyOnce = false;
                check.Actions.AddRange(new object[]
                {
                    new Action_Process { Filename = program, Parameters = "60", CheckRunning = true },
                    new Action_Script { Script = script },
                    new Action_Url { Url = EngineRun.Url(web) },
                    new Action_EventLog { HostName = "", EventLog = 1, EventLogType = 0, EventLogId = 42, EventLogSource = name, Message = "actions failed" },
                    new Action_Service { Hostname = "", Name = "sshd", CtrlType = "START", Username = "", Password = "", Domain = "" },
                    new Action_Service { Hostname = "", Name = "sshd", CtrlType = "STOP", Username = "", Password = "", Domain = "" },
                    new Action_Service { Hostname = "", Name = "sshd", CtrlType = "RESTART", Username = "", Password = "", Domain = "" },
                    new Action_Computer { Domain = "", Hostname = "pc1", Restart = false, Username = "", Password = "" },
                    new Action_Computer { Domain = "", Hostname = "pc1", Restart = true, Username = "", Password = "" },
                });
                EngineRun.Configure(check);
                try
                {
                    EngineRun.Pass(check, Tcp);
                    EngineRun.Pass(check, Tcp);
                    // Both passes ran the process action, yet only one copy is running. With
                    // CheckRunning set, the second pass must not start another while the first is
                    // still sleeping.
                    Assert.Single(Process.GetProcesses(), p => p.ProcessName == name);
                    Assert.Equal(2, calls);
                    // Waits up to 50 × 100 ms for both script lines, since the script's output may
                    // appear after the pass returns.
                    for (int i = 0; i < 50 && (!File.Exists(data + "/script.out") || File.ReadAllLines(data + "/script.out").Length < 2); i++)
                        Thread.Sleep(100);
                    Assert.Equal(new[] { "ran", "ran" }, File.ReadAllLines(data + "/script.out"));
                    // Both passes must have written an Error entry with this source and message
                    // into the System log.
                    using (EventLog log = new EventLog("System", "."))
                        Assert.Equal(2, log.Entries.Cast<EventLogEntry>().Count(e => e.Source == name && e.Message == "actions failed" && e.EntryType == EventLogEntryType.Error));
                    Assert.Equal(2, sink.Mails.Count);
                    // The second failure mail must list the action results in order, with the
                    // service and computer actions reported as failed. Its line endings are
                    // normalized to Environment.NewLine before comparing.
                    Assert.Contains(string.Join(Environment.NewLine,
                        "Program started: " + program + " 60",
                        "Script run: " + script,
                        "URL called: " + EngineRun.Url(web),
                        "Event log entry written: System Event Log",
                        "Failed to start the service: sshd",
                        "Failed to stop the service: sshd",
                        "Failed to restart the service: sshd",
                        "Failed to shut down the computer: pc1",
                        "Failed to restart the computer: pc1"), sink.Mails[1].Item2.TextBody.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
                }
                finally
                {
                    // Kills the 60-second sleep copies even when an assertion fails, so no process
                    // is left behind.
                    foreach (Process started in Process.GetProcesses().Where(p => p.ProcessName == name))
                        started.Kill();
                }
            }
        }

        [Fact]
        public void ActionsMarkedToRunOnlyOnceRunOncePerFailure()
        {
            Setup();
            int calls = 0;
            using (HttpListener web = EngineRun.Web(context => { calls++; EngineRun.Answer(context, 200, "done"); }))
            {
                Resource check = TcpCheck("once");
                check.ExecuteActionsOnlyOnce = true;
                check.Actions.Add(new Action_Url { Url = EngineRun.Url(web) });
                EngineRun.Configure(check);
                // Two failing passes in a row must call the URL only once.
                EngineRun.Pass(check, Tcp);
                EngineRun.Pass(check, Tcp);
                Assert.Equal(1, calls);
                // A recovery in between resets the once-per-failure rule, so the next failure
                // calls the URL again.
                failing = false;
                EngineRun.Pass(check, Tcp);
                failing = true;
                EngineRun.Pass(check, Tcp);
                Assert.Equal(2, calls);
            }
        }

        [Fact]
        public void EventLogCheckMailsTheMatchingEntriesAsPdf()
        {
            string data = Setup();
            SmtpSink sink = new SmtpSink();
            MailServers(sink.Port, EngineRun.FreePort());
            // Points Mono's event log at this test's data folder before creating the source, so
            // the entry goes there.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(data, "eventlog"));
            EventLog.CreateEventSource("SITest", "Application");
            EventLog.WriteEntry("SITest", "disk failure", EventLogEntryType.Error, 7);
            // The check matches Error entries of source SITest with any ID, category and user, so
            // the entry written above makes it fail.
            Resource check = EngineRun.Check(Resource.ResourceType.rtEventLog, new ResourceEventLog { LogFileName = "Application", EventTypeError = true,
                EventID = "*", EventSource = "SITest", EventCategory = "*", EventUser = "*", AttachLogsToMail = true });
            check.Recipients.Add(User("w@localhost", ""));
            EngineRun.Configure(check);

            Assert.Equal("Error", EngineRun.Pass(check, (s, r, all) => new EventLog_Monitoring(s, r, s.Host, ref all).Check).Status);
            // A PDF file begins with the ASCII text "%PDF".
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Attachment(sink.Mails.Single().Item2, ".pdf")));
        }

        [Fact]
        public void HttpCheckMailsAScreenshotOfThePage()
        {
            Setup();
            SmtpSink sink = new SmtpSink();
            MailServers(sink.Port, EngineRun.FreePort());
            // Every request gets status 500, so the availability check fails.
            using (HttpListener web = EngineRun.Web(context => EngineRun.Answer(context, 500, "broken")))
            {
                Resource check = EngineRun.Check(Resource.ResourceType.rtHTTP, new ResourceHTTP { URL = EngineRun.Url(web), HttpTimeout = "10", CheckAvailability = true, AttachScreenshot = true });
                check.Recipients.Add(User("w@localhost", ""));
                EngineRun.Configure(check);

                Assert.Equal("Error", EngineRun.Pass(check, (s, r, all) => new HTTP_Monitoring(s, r, s.Host, ref all).Check).Status);
                byte[] picture = Attachment(sink.Mails.Single().Item2, ".jpg");
                // A JPEG file begins with the bytes FF D8.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Take(2));
            }
        }
    }
}
