using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The monitoring engine bin/SIMonitor.exe started as a process with one server configured.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void EngineResetsTheStatusAndWritesEachChecksResult()
        {
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(data);
            // The greeting decides each TCP result: the port that answers "+OK ready" is expected
            // to read OK, and the one that answers "-ERR busy" to read Error.
            int open = EngineRun.Greeter("+OK ready"), refusing = EngineRun.Greeter("-ERR busy");
            using (HttpListener web = EngineRun.Web(context => EngineRun.Answer(context, 200, "<html>up</html>")))
            {
                Resource ping = EngineRun.Check(Resource.ResourceType.rtPing, new ResourcePing { Timeout = 5, EchoRequestsCount = 1 });
                Resource tcp = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = open, Timeout = 5 });
                Resource tcpError = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = refusing, Timeout = 5 });
                Resource http = EngineRun.Check(Resource.ResourceType.rtHTTP, new ResourceHTTP { URL = EngineRun.Url(web), CheckAvailability = true, HttpTimeout = "10", UserAgent = "SI" });
                Resource service = EngineRun.Check(Resource.ResourceType.rtService, new ResourceService { ServiceInternalName = "sshd", UseInternalName = true });
                Servers servers = EngineRun.Configure(ping, tcp, tcpError, http, service);
                // A stale Error with 4 alerts is stored before the engine starts; the later
                // expectation of exactly 1 alert shows the engine's count starts again instead of
                // adding to the stored 4.
                tcpError.Status = "Error";
                tcpError.Alerts = 4;
                servers.WriteStatus(tcpError);

                Process engine = TestEnvironment.StartProgram("SIMonitor.exe", "");
                try
                {
                    Resource[] checks = { ping, tcp, tcpError, http, service };
                    // Polls at most 120 times, 500 ms apart (60 s), while any check still reads an
                    // empty status; a null read while the files are being rewritten is replaced by
                    // a new Resource, so the lambda never dereferences null.
                    for (int i = 0; i < 120 && checks.Any(c => (EngineRun.Read(c) ?? new Resource()).Status == string.Empty); i++)
                        Thread.Sleep(500);
                    Thread.Sleep(3000);
                    Assert.Equal("OK", EngineRun.Read(ping).Status);
                    Assert.Equal("OK", EngineRun.Read(tcp).Status);
                    Assert.Equal("Error", EngineRun.Read(tcpError).Status);
                    Assert.Equal(1, EngineRun.Read(tcpError).Alerts);
                    Assert.Equal("OK", EngineRun.Read(http).Status);
                    Assert.Equal("Stopped", EngineRun.Read(service).Status);
                    Assert.False(engine.HasExited);
                }
                finally
                {
                    // Killed in finally, so a failed assertion doesn't leave the engine running.
                    if (!engine.HasExited)
                        engine.Kill();
                }
            }
        }

        [Fact]
        public void EngineWithoutLicenceKeyRefusesASecondServer()
        {
            TestEnvironment.NewDataFolder();
            Resource tcp = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("+OK ready"), Timeout = 5 });
            Servers servers = EngineRun.Configure(tcp);
            servers.Add(new Server { Id = Guid.NewGuid(), Host = "127.0.0.1", Description = "second" });
            servers.WriteFile(true, "");
            // The greeter on this port would give OK, so an Error still read after the engine
            // exits shows it ran no check.
            tcp.Status = "Error";
            servers.WriteStatus(tcp);

            Process engine = TestEnvironment.StartProgram("SIMonitor.exe", "");
            Assert.True(engine.WaitForExit(30000));
            Assert.Equal("Error", EngineRun.Read(tcp).Status);
        }
    }
}
