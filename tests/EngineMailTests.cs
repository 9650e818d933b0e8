/*
 * Runs the engine's SMTP, POP3, IMAP and e-mail route checks against real local servers. One
 * server is a dovecot process that the MailServer fixture starts once and shares through
 * IClassFixture with all tests of EngineMailTests. The others are small in-process SMTP listeners
 * made by SmtpServer. Each test makes a fresh data folder, builds a check with EngineRun.Check,
 * stores it with EngineRun.Configure and runs one pass with EngineRun.Pass, then reads Status or
 * Alerts. The fixture's Maildir is read and written directly, so tests that depend on its content
 * call Clear first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SIMonitor;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// Debian's dovecot (POP3 and IMAP, no SSL) on free ports of 127.0.0.1, one mailbox
    /// "mailuser" with the password "secret" in a Maildir.
    /// </summary>
    public sealed class MailServer : IDisposable
    {
        /// <summary>
        /// Each field calls FreePort separately. The ports stay fixed for the fixture's lifetime
        /// because they are written into the dovecot configuration below.
        /// </summary>
        public readonly int Pop3Port = EngineRun.FreePort(), ImapPort = EngineRun.FreePort();
        /// <summary>
        /// The first 8 hex digits of a new Guid make the folder unique per fixture. Configuration,
        /// runtime state, log and mail all live under it, and Dispose deletes it as a whole.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "si-mail-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly Process dovecot;

        public MailServer()
        {
            // The mail folder is made world-writable because the static userdb runs mail access as
            // nobody/nogroup, and that user must be able to create the per-user Maildir in it.
            Directory.CreateDirectory(Path.Combine(Root, "mail"));
            Process.Start("chmod", "777 " + Path.Combine(Root, "mail")).WaitForExit();
            // Uses the passwd-file format with a {PLAIN} password, matching the scheme=PLAIN
            // argument of the passdb block.
            File.WriteAllText(Path.Combine(Root, "users"), "mailuser:{PLAIN}secret\n");
            // Placeholder {0} is Root, {1} the IMAP port and {2} the POP3 port, and doubled braces
            // become dovecot's literal block braces. SSL is off and plaintext login is allowed, so
            // the checks can log in with a bare password. The imaps and pop3s listeners get port
            // 0, which dovecot takes as no listener.
            File.WriteAllText(Path.Combine(Root, "dovecot.conf"), string.Format(
                "base_dir = {0}/run\nstate_dir = {0}/state\nlog_path = {0}/dovecot.log\nprotocols = imap pop3\nlisten = 127.0.0.1\n" +
                "ssl = no\ndisable_plaintext_auth = no\nmail_location = maildir:{0}/mail/%u\n" +
                "passdb {{\n  driver = passwd-file\n  args = scheme=PLAIN {0}/users\n}}\n" +
                "userdb {{\n  driver = static\n  args = uid=nobody gid=nogroup home={0}/mail/%u\n}}\n" +
                "service imap-login {{\n  inet_listener imap {{\n    port = {1}\n  }}\n  inet_listener imaps {{\n    port = 0\n  }}\n}}\n" +
                "service pop3-login {{\n  inet_listener pop3 {{\n    port = {2}\n  }}\n  inet_listener pop3s {{\n    port = 0\n  }}\n}}\n",
                Root, ImapPort, Pop3Port));
            // The -F flag keeps dovecot in the foreground, so this Process is the running server
            // itself and Dispose can kill it.
            dovecot = Process.Start(new ProcessStartInfo("/usr/sbin/dovecot", "-F -c " + Path.Combine(Root, "dovecot.conf")) { UseShellExecute = false });
            // Polls the IMAP port up to 50 times at 200 ms, about 10 seconds in all. The
            // constructor returns either way, so a server that never starts shows up as failing
            // checks. POP3 is not probed separately.
            for (int i = 0; i < 50 && !Answers(ImapPort); i++)
                Thread.Sleep(200);
        }

        /// <summary>
        /// Returns true once a TCP connection opens, closing it at once through using. A refused
        /// connection throws SocketException and yields false.
        /// </summary>
        private static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Matches mail_location maildir:{Root}/mail/%u for the user mailuser.
        /// </summary>
        public string Inbox
        {
            get { return Path.Combine(Root, "mail", "mailuser"); }
        }

        /// <summary>Empties the mailbox.</summary>
        public void Clear()
        {
            // Deleting the whole Maildir also removes tmp, new and cur. Deliver recreates them on
            // its next call.
            if (Directory.Exists(Inbox))
                Directory.Delete(Inbox, true);
        }

        /// <summary>The number of messages in the mailbox.</summary>
        public int Count()
        {
            // Counts files in new and cur, but not tmp. A message that dovecot has moved to cur
            // still counts, so only a real deletion brings the count to 0.
            int count = 0;
            foreach (string folder in new[] { "new", "cur" })
                if (Directory.Exists(Path.Combine(Inbox, folder)))
                    count += Directory.GetFiles(Path.Combine(Inbox, folder)).Length;
            return count;
        }

        /// <summary>Puts a message into the mailbox as a delivery agent does.</summary>
        public void Deliver(string message)
        {
            // The folders are recreated on every call because Clear may have removed them. chmod
            // 777 on the inbox and each folder lets dovecot, running as nobody, move and delete
            // files this process created.
            foreach (string folder in new[] { "tmp", "new", "cur" })
            {
                Directory.CreateDirectory(Path.Combine(Inbox, folder));
                Process.Start("chmod", "777 " + Inbox + " " + Path.Combine(Inbox, folder)).WaitForExit();
            }
            // A new Guid names the file in new. CRLF is turned into LF, so the file holds plain LF
            // lines.
            File.WriteAllText(Path.Combine(Inbox, "new", Guid.NewGuid().ToString("N")), message.Replace("\r\n", "\n"));
        }

        /// <summary>
        /// Waiting for exit before deleting Root keeps the server from writing into the folder
        /// while it is removed.
        /// </summary>
        public void Dispose()
        {
            dovecot.Kill();
            dovecot.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The engine's mail checks (SMTP, POP3, IMAP, e-mail route), each run as the Worker runs it.
    /// </summary>
    public class EngineMailTests : IClassFixture<MailServer>
    {
        private readonly MailServer mail;

        public EngineMailTests(MailServer mail)
        {
            this.mail = mail;
        }

        /// <summary>
        /// An SMTP server on 127.0.0.1 that takes AUTH LOGIN for mailuser/secret and hands each
        /// mail to deliver (null: drops it).
        /// </summary>
        private static int SmtpServer(Action<string> deliver)
        {
            // Port 0 lets the operating system pick a free port, which is read back and returned
            // at the end.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // next starts as null so the lambda can refer to itself when it re-arms the accept.
            AsyncCallback next = null;
            next = result =>
            {
                using (TcpClient client = listener.EndAcceptTcpClient(result))
                {
                    // The next accept is armed before this session is served, so further
                    // connections are taken while one is open. The listener is never stopped.
                    listener.BeginAcceptTcpClient(next, null);
                    // Reads give up after 10 seconds without data instead of blocking the callback
                    // forever.
                    client.ReceiveTimeout = 10000;
                    StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    // NewLine is CRLF as SMTP requires, and AutoFlush sends each reply as soon as
                    // it is written.
                    StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost ESMTP");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Commands are compared in upper case, so "ehlo" and "EHLO" both match.
                        // Any argument after EHLO is ignored.
                        string command = line.ToUpper();
                        // The EHLO reply is a two-line response written as one string: a "250-"
                        // continuation line, then "250 AUTH LOGIN", which advertises the only
                        // mechanism offered.
                        if (command.StartsWith("EHLO"))
                            writer.WriteLine("250-localhost\r\n250 AUTH LOGIN");
                        else if (command == "AUTH LOGIN")
                        {
                            // The two 334 prompts are fixed Base64 texts. The client's next two
                            // lines are decoded from Base64 as UTF-8, and a line that is not
                            // Base64 throws.
                            writer.WriteLine("334 VXNlcm5hbWU6");
                            string user = Encoding.UTF8.GetString(Convert.FromBase64String(reader.ReadLine()));
                            writer.WriteLine("334 UGFzc3dvcmQ6");
                            string password = Encoding.UTF8.GetString(Convert.FromBase64String(reader.ReadLine()));
                            // Only the fixture's own credentials get 235; anything else gets 535,
                            // which the test expects to turn into Error.
                            writer.WriteLine(user == "mailuser" && password == "secret" ? "235 accepted" : "535 rejected");
                        }
                        else if (command == "DATA")
                        {
                            writer.WriteLine("354 go ahead");
                            StringBuilder message = new StringBuilder();
                            // Reads up to the line holding a single dot and undoes dot-stuffing,
                            // so "..x" becomes ".x". Lines are rejoined with CRLF.
                            while ((line = reader.ReadLine()) != ".")
                                message.Append((line.StartsWith("..") ? line.Substring(1) : line) + "\r\n");
                            // With a null deliver the mail is dropped, but the client is still
                            // told 250 queued.
                            deliver?.Invoke(message.ToString());
                            writer.WriteLine("250 queued");
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 ok");
                    }
                }
            };
            listener.BeginAcceptTcpClient(next, null);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void SmtpCheckTalksToTheServerWithOptionalAuthentication()
        {
            TestEnvironment.NewDataFolder();
            int mails = 0;
            // The counter rises once per DATA command, so it counts mails actually sent.
            int port = SmtpServer(message => mails++);
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new SMTP_Monitoring(s, r, s.Host, ref all).Check;
            // Builds an SMTP check from the given port, authentication flag, password and
            // recipients, stores it, runs one pass and returns its status.
            Func<int, bool, string, string, string> status = (smtpPort, auth, password, recipients) =>
            {
                Resource check = EngineRun.Check(Resource.ResourceType.rtSMTP, new ResourceSMTP { Port = smtpPort.ToString(), TimeOut = "10", SMTPServerUsername = "mailuser",
                    SMTPServerPassword = password, UseAuthentication = auth, SMTPRecipients = recipients, SenderAddress = "monitor@localhost" });
                EngineRun.Configure(check);
                return EngineRun.Pass(check, monitor).Status;
            };
            Assert.Equal("OK", status(port, false, "", ""));
            Assert.Equal("OK", status(port, true, "secret", "ops@localhost;boss@localhost"));
            // Exactly one of the two passes above sent a mail, and only the second one names
            // recipients.
            Assert.Equal(1, mails);
            // A wrong password draws 535 from the server, which must give Error.
            Assert.Equal("Error", status(port, true, "wrong", ""));
            // A fresh free port has no listener, so the connection fails and the check must give
            // Error.
            Assert.Equal("Error", status(EngineRun.FreePort(), false, "", ""));
        }

        [Fact]
        public void Pop3AndImapChecksLogOnAndLookForMessages()
        {
            TestEnvironment.NewDataFolder();
            // Clears the mailbox so that CheckForMessages first sees it empty.
            mail.Clear();
            Func<Server, Resource, Servers, Action> pop3 = (s, r, all) => new POP3_Monitoring(s, r, s.Host, ref all).Check;
            Func<Server, Resource, Servers, Action> imap = (s, r, all) => new IMAP_Monitoring(s, r, s.Host, ref all).Check;
            Func<bool, string, bool, string> status = (useImap, password, messages) =>
            {
                Resource check = useImap
                    ? EngineRun.Check(Resource.ResourceType.rtIMAP, new ResourceIMAP { Port = mail.ImapPort.ToString(), IMAPTimeOut = "10", IMAPServerUsername = "mailuser", IMAPServerPassword = password, CheckForMessages = messages, ImapMailbox = "INBOX" })
                    : EngineRun.Check(Resource.ResourceType.rtPOP3, new ResourcePOP3 { Port = mail.Pop3Port.ToString(), POP3TimeOut = "10", POP3ServerUsername = "mailuser", POP3ServerPassword = password, CheckForMessages = messages });
                EngineRun.Configure(check);
                return EngineRun.Pass(check, useImap ? imap : pop3).Status;
            };
            // Login alone, without looking for messages, must give OK with the right password and
            // Error with a wrong one, for both protocols.
            foreach (bool useImap in new[] { false, true })
            {
                Assert.Equal("OK", status(useImap, "secret", false));
                Assert.Equal("Error", status(useImap, "wrong", false));
            }
            // With CheckForMessages set, an empty mailbox is an Error for POP3 and IMAP alike.
            Assert.Equal("Error", status(false, "secret", true));
            Assert.Equal("Error", status(true, "secret", true));
            // Writes the message straight into the Maildir, bypassing SMTP, so the next two passes
            // find it.
            mail.Deliver("From: a@localhost\r\nSubject: hello\r\n\r\nbody\r\n");
            Assert.Equal("OK", status(false, "secret", true));
            Assert.Equal("OK", status(true, "secret", true));
        }

        [Fact]
        public void EMailRouteFindsTheSentMailAndDeletesIt()
        {
            TestEnvironment.NewDataFolder();
            mail.Clear();
            // Each mail the check sends is handed to mail.Deliver, so it lands in dovecot's
            // Maildir and the route check can fetch it over POP3 or IMAP.
            int smtp = SmtpServer(mail.Deliver);
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new EMailRoute_Monitoring(s, r, s.Host, ref all).Check;
            foreach (bool useImap in new[] { false, true })
            {
                Resource check = EngineRun.Check(Resource.ResourceType.rtEmailRoute, new ResourceEmailRoute { SMTPHostname = "127.0.0.1", SMTPPort = smtp.ToString(),
                    SMTPTimeout = "1", SMTPRecipient = "mailuser@localhost", SMTPSender = "monitor@localhost", CheckIMAP = useImap, Hostname = "127.0.0.1",
                    Port = (useImap ? mail.ImapPort : mail.Pop3Port).ToString(), Timeout = "10", Username = "mailuser", Password = "secret", MinutesToWait = 0, DeleteMessage = true });
                EngineRun.Configure(check);
                Assert.Equal("OK", EngineRun.Pass(check, monitor).Status);
                // DeleteMessage must leave the mailbox empty. That also gives the IMAP round a
                // clean start.
                Assert.Equal(0, mail.Count());
            }
        }

        [Fact]
        public void EMailRouteIsAnErrorWhenTheMailDoesNotArrive()
        {
            TestEnvironment.NewDataFolder();
            mail.Clear();
            // With null the SMTP server accepts the mail but drops it, so the route check never
            // finds it.
            int smtp = SmtpServer(null);
            Resource check = EngineRun.Check(Resource.ResourceType.rtEmailRoute, new ResourceEmailRoute { SMTPHostname = "127.0.0.1", SMTPPort = smtp.ToString(),
                SMTPTimeout = "1", SMTPRecipient = "mailuser@localhost", SMTPSender = "monitor@localhost", CheckIMAP = false, Hostname = "127.0.0.1",
                Port = mail.Pop3Port.ToString(), Timeout = "10", Username = "mailuser", Password = "secret", MinutesToWait = 0 });
            check.Interval = 5;
            EngineRun.Configure(check);
            Resource result = EngineRun.Pass(check, (s, r, all) => new EMailRoute_Monitoring(s, r, s.Host, ref all).Check);
            Assert.Equal("Error", result.Status);
            // One failed pass must raise exactly one alert.
            Assert.Equal(1, result.Alerts);
        }
    }
}
