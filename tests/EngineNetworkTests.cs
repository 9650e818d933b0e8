/*
 * Runs the network monitoring classes against servers started on the loopback address:
 * HttpListeners from EngineRun.Web, a pyftpdlib process, a UdpClient answering NTP requests, TCP
 * listeners and snmpd. The checks are built, configured and run through EngineRun as in the local
 * tests. Variables captured by the server handlers, such as status, page, greeting and skew, are
 * changed between passes to change what the next pass sees. A Resource that is passed more than
 * once keeps its state, which the change, interval and alert tests depend on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SIMonitor;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The engine's network checks, each run as the Worker runs it against a server on 127.0.0.1.
    /// </summary>
    public class EngineNetworkTests
    {
        /// <summary>
        /// These build the TCP and HTTP monitoring objects for one pass and hand their Check method
        /// to EngineRun.Pass.
        /// </summary>
        private static readonly Func<Server, Resource, Servers, Action> Tcp = (s, r, all) => new TCP_Monitoring(s, r, s.Host, ref all).Check;
        private static readonly Func<Server, Resource, Servers, Action> Http = (s, r, all) => new HTTP_Monitoring(s, r, s.Host, ref all).Check;

        /// <summary>
        /// A new check per call, aimed at the listener's URL with a timeout of 10, so repeated
        /// calls share nothing but the listener.
        /// </summary>
        private static string HttpStatus(HttpListener web, ResourceHTTP details)
        {
            details.URL = EngineRun.Url(web);
            details.HttpTimeout = "10";
            Resource check = EngineRun.Check(Resource.ResourceType.rtHTTP, details);
            EngineRun.Configure(check);
            return EngineRun.Pass(check, Http).Status;
        }

        [Fact]
        public void HttpCheckNeedsAnAnswerAndSendsItsUserAgent()
        {
            TestEnvironment.NewDataFolder();
            int status = 200;
            string agent = null;
            // The handler records the request's user agent and answers with whatever status is
            // current, so setting status to 404 changes the next answer.
            using (HttpListener web = EngineRun.Web(context => { agent = context.Request.UserAgent; EngineRun.Answer(context, status, "<html>up</html>"); }))
            {
                Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckAvailability = true, UserAgent = "Inspector/1.0" }));
                Assert.Equal("Inspector/1.0", agent);
                status = 404;
                // A 404 answer makes the availability check fail.
                Assert.Equal("Error", HttpStatus(web, new ResourceHTTP { CheckAvailability = true }));
            }
        }

        [Fact]
        public void HttpCheckLooksForTheStringInThePage()
        {
            TestEnvironment.NewDataFolder();
            using (HttpListener web = EngineRun.Web(context => EngineRun.Answer(context, 200, "<html>Hello World</html>")))
            {
                // "hello" is found in "Hello World", so the search ignores case. With
                // StringNotContains the results are reversed, and "world" gives Error.
                Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckContainsString = true, StringContains = true, CheckString = "hello" }));
                Assert.Equal("Error", HttpStatus(web, new ResourceHTTP { CheckContainsString = true, StringContains = true, CheckString = "absent" }));
                Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckContainsString = true, StringNotContains = true, CheckString = "absent" }));
                Assert.Equal("Error", HttpStatus(web, new ResourceHTTP { CheckContainsString = true, StringNotContains = true, CheckString = "world" }));
            }
        }

        [Fact]
        public void HttpChecksOfOneServerKeepGettingAnswers()
        {
            TestEnvironment.NewDataFolder();
            // This counts the requests for /missing, to show that each failing pass actually sent
            // a request.
            int missing = 0;
            using (HttpListener web = EngineRun.Web(context =>
            {
                // With its length given the answer keeps the connection open for the next request.
                byte[] page = Encoding.ASCII.GetBytes("<html>up</html>");
                if (context.Request.Url.AbsolutePath == "/missing")
                {
                    missing++;
                    context.Response.StatusCode = 404;
                }
                context.Response.ContentLength64 = page.Length;
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }))
            {
                // Three passes against the same server must each get an answer.
                for (int pass = 0; pass < 3; pass++)
                    Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckAvailability = true }));
                Resource check = EngineRun.Check(Resource.ResourceType.rtHTTP, new ResourceHTTP { URL = EngineRun.Url(web) + "missing", HttpTimeout = "10", CheckAvailability = true });
                EngineRun.Configure(check);
                Assert.Equal("Error", EngineRun.Pass(check, Http).Status);
                Assert.Equal("Error", EngineRun.Pass(check, Http).Status);
                // Both failing passes reached the server, and the plain URL still gives OK
                // afterwards.
                Assert.Equal(2, missing);
                Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckAvailability = true }));
            }
        }

        [Fact]
        public void HttpCheckAlertsOnceWhenThePageChanges()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(data);
            string page = "first";
            using (HttpListener web = EngineRun.Web(context => EngineRun.Answer(context, 200, page)))
            {
                Resource check = EngineRun.Check(Resource.ResourceType.rtHTTP, new ResourceHTTP { URL = EngineRun.Url(web), HttpTimeout = "10", UserAgent = "SI", CheckContentChanges = true });
                EngineRun.Configure(check);
                Resource first = EngineRun.Pass(check, Http);
                // The first pass stores a hash of the page. The change is then reported once, with
                // a new hash, and the next pass is OK again.
                string hash = ((ResourceHTTP)first.ResourceDetails[0]).FileHash;
                Assert.Equal("OK", first.Status);
                Assert.NotEqual(string.Empty, hash);
                Assert.Equal("OK", EngineRun.Pass(check, Http).Status);
                page = "second";
                Resource changed = EngineRun.Pass(check, Http);
                Assert.Equal("Error", changed.Status);
                Assert.NotEqual(hash, ((ResourceHTTP)changed.ResourceDetails[0]).FileHash);
                Assert.Equal("OK", EngineRun.Pass(check, Http).Status);
            }
        }

        [Fact]
        public void HttpCheckLogsOnWithBasicAuthentication()
        {
            TestEnvironment.NewDataFolder();
            using (HttpListener web = EngineRun.Web(context =>
            {
                // The listener requires Basic authentication. The handler answers 200 only for the
                // expected name and password, and 401 otherwise.
                HttpListenerBasicIdentity user = (HttpListenerBasicIdentity)context.User.Identity;
                EngineRun.Answer(context, user.Name == "admin" && user.Password == "secret" ? 200 : 401, "<html>inside</html>");
            }, 0, AuthenticationSchemes.Basic))
            {
                Assert.Equal("OK", HttpStatus(web, new ResourceHTTP { CheckAvailability = true, UseAuthentication = true, HttpUsername = "admin", HttpPassword = "secret" }));
                Assert.Equal("Error", HttpStatus(web, new ResourceHTTP { CheckAvailability = true, UseAuthentication = true, HttpUsername = "admin", HttpPassword = "wrong" }));
            }
        }

        [Fact]
        public void FtpCheckLogsOnPassiveAndActive()
        {
            string data = TestEnvironment.NewDataFolder();
            int port = EngineRun.FreePort();
            // The FTP server listens on a free port with a single account, rooted in the data
            // folder.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -u ftpuser -P secret -d " + data) { UseShellExecute = false });
            try
            {
                Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new FTP_Monitoring(s, r, s.Host, ref all).Check;
                Func<bool, string, string> status = (passive, password) =>
                {
                    Resource check = EngineRun.Check(Resource.ResourceType.rtFTP, new ResourceFTP { Host = "", Port = port.ToString(), FTPTimeout = "30", Username = "ftpuser", Password = password, PassiveFTP = passive });
                    EngineRun.Configure(check);
                    return EngineRun.Pass(check, monitor).Status;
                };
                // This waits up to 50 × 200 ms = 10 s for the server to accept a login before the
                // real asserts run.
                for (int i = 0; i < 50 && status(true, "secret") != "OK"; i++)
                    Thread.Sleep(200);
                Assert.Equal("OK", status(true, "secret"));
                // Active mode must log on as passive mode did. A wrong password gives Error.
                Assert.Equal("OK", status(false, "secret"));
                Assert.Equal("Error", status(true, "wrong"));
            }
            finally
            {
                // This is in finally, so the FTP server is stopped even when an assert fails.
                ftp.Kill();
            }
        }

        [Fact]
        public void NtpCheckComparesThisHostsClockWithTheServer()
        {
            TestEnvironment.NewDataFolder();
            TimeSpan skew = TimeSpan.Zero;
            // Binding port 123 on the loopback address gives the check a server at 127.0.0.1.
            using (UdpClient ntp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
            {
                AsyncCallback next = null;
                // Each callback answers one request and then waits for the next. Once the using
                // block disposes the client, the pending receive throws ObjectDisposedException,
                // which ends the loop.
                next = result =>
                {
                    try
                    {
                        IPEndPoint client = null;
                        ntp.EndReceive(result, ref client);
                        byte[] reply = new byte[48];
                        reply[0] = 0x1C;
                        // The reply carries the current UTC time plus skew, in seconds since 1900.
                        ulong seconds = (ulong)(DateTime.UtcNow.Add(skew) - new DateTime(1900, 1, 1)).TotalSeconds;
                        // The seconds are written most significant byte first into bytes 40 to 43.
                        // For i = 0 the lowest byte goes to byte 43.
                        for (int i = 0; i < 4; i++)
                            reply[43 - i] = (byte)(seconds >> (8 * i));
                        ntp.Send(reply, reply.Length, client);
                        ntp.BeginReceive(next, null);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                };
                ntp.BeginReceive(next, null);
                // The zone is "UTC +" followed by the local offset in hours, for example "UTC +0"
                // on a machine running on UTC.
                string zone = "UTC +" + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
                Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new NTP_Monitoring(s, r, s.Host, ref all).Check;
                Func<int, string> status = minutes =>
                {
                    // The allowed difference is the given minutes plus 10 seconds.
                    Resource check = EngineRun.Check(Resource.ResourceType.rtNTP, new ResourceNTP { NTPServer = "127.0.0.1", TimeZone = zone, DayLightSavingTime = false, DifferenceMinutes = minutes, DifferenceSeconds = 10 });
                    EngineRun.Configure(check);
                    return EngineRun.Pass(check, monitor).Status;
                };
                // With no skew the clocks agree. A 5-minute skew exceeds a 1-minute allowance but
                // is within 6 minutes.
                Assert.Equal("OK", status(0));
                skew = TimeSpan.FromMinutes(5);
                Assert.Equal("Error", status(1));
                Assert.Equal("OK", status(6));
            }
        }

        [Fact]
        public void NtpCheckWithoutAnAnswerIsAnErrorThatAlerts()
        {
            TestEnvironment.NewDataFolder();
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new NTP_Monitoring(s, r, s.Host, ref all).Check;
            // Nothing listens on port 123 of 127.0.0.2.
            Resource check = EngineRun.Check(Resource.ResourceType.rtNTP, new ResourceNTP { NTPServer = "127.0.0.2", TimeZone = "UTC", DifferenceMinutes = 1 });
            EngineRun.Configure(check);
            // Both passes run on the same Resource. After two failing passes Alerts is 2.
            Assert.Equal("Error", EngineRun.Pass(check, monitor).Status);
            Assert.Equal(2, EngineRun.Pass(check, monitor).Alerts);
        }

        /// <summary>Needs Debian's snmpd on 127.0.0.1:161 and [::1]:161 with the community public (.ci/run).</summary>
        [Fact]
        public void SnmpCheckComparesTheValueByEachOperator()
        {
            TestEnvironment.NewDataFolder();
            Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new SNMP_Monitoring(s, r, s.Host, ref all).Check;
            // sysServices.0 of snmpd is 72; per operator a reference value that holds and one that does not.
            string[,] cases = { { "72", "71" }, { "71", "72" }, { "7", "9" }, { "9", "7" }, { "100", "72" }, { "72", "71" }, { "10", "72" }, { "72", "73" } };
            for (int op = 0; op < 8; op++)
            {
                for (int c = 0; c < 2; c++)
                {
                    // The operator is given by its index, and cases[op, c] holds an OK value first
                    // and an Error value second, as with the exit codes.
                    Resource check = EngineRun.Check(Resource.ResourceType.rtSNMP, new ResourceSNMP { OID = "1.3.6.1.2.1.1.7.0", CommunityString = "public", OIDOperator = op, OIDReferenceValue = cases[op, c] });
                    EngineRun.Configure(check);
                    Assert.Equal(c == 0 ? "OK" : "Error", EngineRun.Pass(check, monitor).Status);
                }
            }
            // A server given by its host name.
            Resource named = EngineRun.Check(Resource.ResourceType.rtSNMP, new ResourceSNMP { OID = "1.3.6.1.2.1.1.7.0", CommunityString = "public", OIDOperator = 0, OIDReferenceValue = "72" });
            // Configure returns the stored server list. The host is changed there and written
            // back, so the next pass resolves localhost.
            Servers servers = EngineRun.Configure(named);
            ((Server)servers.ServerList[0]).Host = "localhost";
            servers.WriteFile(true, "");
            Assert.Equal("OK", EngineRun.Pass(named, monitor).Status);
        }

        [Fact]
        public void SensorCheckReadsTheTemperatureAgainstTheLimit()
        {
            TestEnvironment.NewDataFolder();
            // The sensor server listens on port 80 and reports 23.5. A limit of 30 gives OK, and a
            // limit of 20 gives Error.
            using (HttpListener sensor = EngineRun.Web(context => EngineRun.Answer(context, 200, "<root><Value>23.5</Value></root>"), 80))
            {
                Func<Server, Resource, Servers, Action> monitor = (s, r, all) => new Sensor_Monitoring(s, r, s.Host, ref all).Check;
                foreach (int limit in new[] { 30, 20 })
                {
                    Resource check = EngineRun.Check(Resource.ResourceType.rtSensor, new ResourceSensor { Temperature = limit });
                    EngineRun.Configure(check);
                    Assert.Equal(limit == 30 ? "OK" : "Error", EngineRun.Pass(check, monitor).Status);
                }
            }
        }

        [Fact]
        public void CheckRunsOnceEveryIntervalAndNotInMaintenanceHours()
        {
            TestEnvironment.NewDataFolder();
            // A port whose server waits for the client to speak first is open.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            // The listener never accepts or sends anything, yet a 1-second timeout still gives OK.
            Resource quiet = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = ((IPEndPoint)silent.LocalEndpoint).Port, Timeout = 1 });
            EngineRun.Configure(quiet);
            // The pass runs on a task with a 30-second limit, so a check that hangs fails the test
            // instead of blocking it.
            Task<string> quietPass = Task.Run(() => EngineRun.Pass(quiet, Tcp).Status);
            Assert.True(quietPass.Wait(30000));
            Assert.Equal("OK", quietPass.Result);
            silent.Stop();

            string greeting = "+OK ready";
            // The greeter reads greeting on each connection, so changing the variable changes the
            // next answer.
            Resource check = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter(() => greeting), Timeout = 5 });
            check.Interval = 3;
            EngineRun.Configure(check);
            // With an Interval of 3, the first pass runs. The next two passes keep OK even though
            // the server now answers -ERR, because they do not run the check. The fourth pass runs
            // it and gives Error.
            Assert.Equal("OK", EngineRun.Pass(check, Tcp).Status);
            greeting = "-ERR down";
            Assert.Equal("OK", EngineRun.Pass(check, Tcp).Status);
            Assert.Equal("OK", EngineRun.Pass(check, Tcp).Status);
            Assert.Equal("Error", EngineRun.Pass(check, Tcp).Status);

            // There is one character per hour, and only the current hour is 1. At 14:00, for
            // example, that is fourteen zeros, a 1, and nine zeros.
            string hours = new string('0', DateTime.Now.Hour) + "1" + new string('0', 23 - DateTime.Now.Hour);
            Resource own = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("+OK"), Timeout = 5 });
            own.Monday = own.Tuesday = own.Wednesday = own.Thursday = own.Friday = own.Saturday = own.Sunday = hours;
            EngineRun.Configure(own);
            // The check's own hours mark this hour as maintenance, so the pass reports Maintenance
            // instead of a result.
            Assert.Equal("Maintenance", EngineRun.Pass(own, Tcp).Status);
            Resource inherited = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("+OK"), Timeout = 5 });
            // This check has no hours of its own. It takes the server's hours, which are set and
            // written below.
            inherited.InhertMaintenance = true;
            Servers servers = EngineRun.Configure(inherited);
            Server server = (Server)servers.ServerList[0];
            server.Monday = server.Tuesday = server.Wednesday = server.Thursday = server.Friday = server.Saturday = server.Sunday = hours;
            servers.WriteFile(true, "");
            Assert.Equal("Maintenance", EngineRun.Pass(inherited, Tcp).Status);
        }
    }
}
