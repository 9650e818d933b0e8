/*
 * Checks end to end that the engine process writes the HTML, XML and mobile status pages, copies
 * them to local folders and uploads them to a local FTP server. A fresh data folder receives a
 * Config and one server with two TCP checks against local greeters: "up" hears "+OK" and "down"
 * hears "-ERR". The engine and pyftpdlib then run side by side while the test polls the FTP root.
 * Once the uploads reflect the failing check, it compares each copy with its upload and asserts on
 * the content. Both processes are killed whether or not the assertions pass.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The status pages the engine process writes on its passes: copied to their folders and
    /// uploaded to an FTP server (Debian's python3-pyftpdlib) on 127.0.0.1.
    /// </summary>
    public class EngineWebOutputTests
    {
        [Fact]
        public void EngineWritesTheHtmlXmlAndMobilePagesAndUploadsThem()
        {
            // This must run first: it sets XDG_DATA_HOME, so Config.Write and Configure below
            // write into this new folder.
            string data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(TestEnvironment.Root);
            string html = Path.Combine(data, "html"), xml = Path.Combine(data, "xml"), mobile = Path.Combine(data, "mobile"), ftpRoot = Path.Combine(data, "ftp");
            Directory.CreateDirectory(ftpRoot);
            File.WriteAllText(Path.Combine(data, "header.html"), "<meta name=\"site\" content=\"lab\" />");
            File.WriteAllText(Path.Combine(data, "footer.html"), "<p>lab footer</p>");
            // FreePort releases the port before returning, so the FTP server started later can
            // bind it.
            int port = EngineRun.FreePort();
            Config config = new Config();
            config.GenerateHTMLPage = config.GenerateXMLPage = config.GenerateMobilePage = true;
            config.HTMLPageName = "Lab status";
            config.HTMLHeaderFile = Path.Combine(data, "header.html");
            config.HTMLFooterFile = Path.Combine(data, "footer.html");
            config.HTMLFieldsToInclude = "Name,Status";
            config.XMLFieldsToInclude = "Alerts,Description";
            config.HTMLCopyFileTo = config.XMLCopyFileTo = config.MobileCopyFileTo = true;
            config.HTMLCopyFileDestination = html;
            config.XMLCopyFileDestination = xml;
            config.MobileCopyFileDestination = mobile;
            config.HTMLFTPUpload = config.XMLFTPUpload = config.MobileFTPUpload = true;
            config.HTMLFTPHost = config.XMLFTPHost = config.MobileFTPHost = "127.0.0.1:" + port;
            config.HTMLFTPUserName = config.XMLFTPUserName = config.MobileFTPUserName = "ftpuser";
            config.HTMLFTPPassword = config.XMLFTPPassword = config.MobileFTPPassword = "secret";
            config.HTMLFTPPassive = config.XMLFTPPassive = config.MobileFTPPassive = true;
            config.WebOutpHTMLUpdateInterval = config.WebOutpXMLUpdateInterval = config.WebOutpMobileUpdateInterval = 1;
            config.Write();
            Resource up = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("+OK"), Timeout = 5 });
            // The "-ERR" greeting is the reply the test expects to make this check count as an
            // alert and show as a red Error cell.
            Resource down = EngineRun.Check(Resource.ResourceType.rtTCP, new ResourceTCP { Host = "", Port = EngineRun.Greeter("-ERR"), Timeout = 5 });
            up.Name = "up";
            up.Description = "disk & memory";
            down.Name = "down";
            Server server = (Server)EngineRun.Configure(up, down).ServerList[0];

            // pyftpdlib gets write permission (-w), the loopback interface, the chosen port, the
            // configured user and password, and ftpRoot as its root folder.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -w -i 127.0.0.1 -p " + port + " -u ftpuser -P secret -d " + ftpRoot) { UseShellExecute = false });
            Process engine = TestEnvironment.StartProgram("SIMonitor.exe", "");
            try
            {
                string[] pages = { "index.html", "servers.html", "checks.html", "log.html", "server_" + server.Id + ".html", "ok.png", "error.png" };
                // Waiting for ALERTS 1 and a "red" cell, not just for the files to exist, ensures
                // a pass has evaluated the failing check before the assertions run.
                Func<bool> written = () => File.Exists(Path.Combine(ftpRoot, "status.xml")) && File.ReadAllText(Path.Combine(ftpRoot, "status.xml")).Contains("<ALERTS>1</ALERTS>") &&
                    File.Exists(Path.Combine(ftpRoot, "status.html")) && File.ReadAllText(Path.Combine(ftpRoot, "status.html")).Contains("\"red\"") &&
                    pages.All(p => File.Exists(Path.Combine(ftpRoot, p)));
                // This waits up to 180 × 500 ms = 90 s; on timeout the loop just ends, and the
                // assertions below report what is missing.
                for (int i = 0; i < 180 && !written(); i++)
                    Thread.Sleep(500);
                // The extra second lets writes still in progress finish, so each local copy can
                // equal its upload.
                Thread.Sleep(1000);

                string page = File.ReadAllText(Path.Combine(html, "status.html"));
                Assert.Equal(page, File.ReadAllText(Path.Combine(ftpRoot, "status.html")));
                Assert.Contains("<title>Lab status</title>", page);
                Assert.Contains("<meta name=\"site\" content=\"lab\" />", page);
                Assert.Contains("<p>lab footer</p>", page);
                Assert.Contains("<td>up</td>", page);
                Assert.Contains("<td class=\"red\">Error</td>", page);
                Assert.DoesNotContain("<td>Description</td>", page);

                string status = File.ReadAllText(Path.Combine(xml, "status.xml"));
                Assert.Equal(status, File.ReadAllText(Path.Combine(ftpRoot, "status.xml")));
                Assert.Contains("<HOST>127.0.0.1</HOST>", status);
                Assert.Contains("<ALERTS>1</ALERTS>", status);
                Assert.DoesNotContain("<NAME>", status);
                Assert.Contains(XDocument.Parse(status).Descendants("DESCRIPTION"), d => d.Value == "disk & memory");

                foreach (string file in pages)
                    Assert.True(File.Exists(Path.Combine(mobile, file)), file);
                string servers = File.ReadAllText(Path.Combine(mobile, "servers.html"));
                Assert.DoesNotContain("##", servers);
                // The first server link found in servers.html must name a file that exists in the
                // mobile folder.
                Assert.True(File.Exists(Path.Combine(mobile, Regex.Match(servers, "href=\"(server_[^\"]+)\"", RegexOptions.IgnoreCase).Groups[1].Value)));
                string serverPage = File.ReadAllText(Path.Combine(mobile, "server_" + server.Id + ".html"));
                Assert.Contains("<img src=\"ok.png\"", serverPage);
                Assert.Contains("<img src=\"error.png\"", serverPage);
                // A running engine shows it survived its passes rather than exiting after writing
                // output.
                Assert.False(engine.HasExited);
            }
            finally
            {
                // The HasExited check avoids calling Kill on a process that has already ended.
                if (!engine.HasExited)
                    engine.Kill();
                ftp.Kill();
            }
        }
    }
}
