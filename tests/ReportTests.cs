/*
 * Tests the check-results store on MariaDB and the reports built from it. The constructor writes a
 * configuration that selects MySQL and runs the database creation script. Each test inserts rows
 * with Log.Insert under server names and resource ids of its own and moves each row's CheckTime;
 * Dispose then deletes the rows of those resources. Reports are made three ways: by running
 * ReportWizardCmdl.exe under German date settings, by calling Engine.GenerateRessourceReport
 * directly, or by clicking through the GUI wizard on a private Xvfb display with xdotool, where an
 * xdg-open script of the test records the file it is asked to open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MySql.Data.MySqlClient;
using ReportWizardEngine;
using Xunit;

namespace ServerInspector.Tests
{
    /// <summary>
    /// The check-results store on MariaDB (user si/si, see .ci/run) and the reports made from it.
    /// Each test writes its rows through Log.Insert under servers and resources of its own and
    /// deletes them at the end.
    /// </summary>
    public class ReportTests : IDisposable
    {
        /// <summary>
        /// Names the serverinspector database, unlike the connection used for the creation script,
        /// which names none.
        /// </summary>
        private const string Store = "Server=127.0.0.1;Database=serverinspector;Uid=si;Pwd=si;";
        private readonly string data;
        /// <summary>
        /// Six hex characters of a new Guid, appended to server names so this instance's rows can
        /// be told apart from other tests' or runs' rows in the shared store.
        /// </summary>
        private readonly string run = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Every resource id handed out by Resource(); Dispose deletes their rows.
        /// </summary>
        private readonly List<string> resources = new List<string>();

        public ReportTests()
        {
            data = TestEnvironment.NewDataFolder();
            TestEnvironment.SetAppPath(TestEnvironment.Root);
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
            // The script runs as the console runs it: one command on a connection without a database.
            using (MySqlConnection connection = new MySqlConnection("Server=127.0.0.1;Uid=si;Pwd=si;"))
            {
                connection.Open();
                // The whole script file is sent as a single command, and it runs for every test,
                // since xUnit constructs the class once per test.
                new MySqlCommand(File.ReadAllText(Path.Combine(TestEnvironment.Root, "misc", "CreateMySqlDB.sql")), connection).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // xUnit calls Dispose after each test, so only the rows of resources created in that
            // test are removed, whether or not the test passed.
            using (MySqlConnection connection = new MySqlConnection(Store))
            {
                connection.Open();
                foreach (string id in resources)
                {
                    MySqlCommand command = new MySqlCommand("DELETE FROM Checks WHERE ResourceID=@id", connection);
                    command.Parameters.AddWithValue("@id", id);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>A new resource of this test; its rows are deleted at the end.</summary>
        private string Resource()
        {
            resources.Add(Guid.NewGuid().ToString());
            return resources[resources.Count - 1];
        }

        /// <summary>
        /// Writes one check result through Log.Insert, then moves its time (NOW() of the insert)
        /// to the given one.
        /// </summary>
        private void Check(string server, string resourceId, string name, string status, DateTime time)
        {
            // The fixed arguments show up in the reports: rows are listed as "name (Main-DB)"
            // under the heading "server (Web server)".
            new Log().Insert("rtPing", name, resourceId, server, status, "Main-DB", "", "Web server");
            using (MySqlConnection connection = new MySqlConnection(Store))
            {
                connection.Open();
                // ORDER BY ID DESC LIMIT 1 limits the update to the row just inserted for this
                // resource, the one with the highest ID; asserting one affected row also fails the
                // test if the insert left no row.
                MySqlCommand command = new MySqlCommand("UPDATE Checks SET CheckTime=@time WHERE ResourceID=@id ORDER BY ID DESC LIMIT 1", connection);
                command.Parameters.AddWithValue("@time", time);
                command.Parameters.AddWithValue("@id", resourceId);
                Assert.Equal(1, command.ExecuteNonQuery());
            }
        }

        /// <summary>Runs bin/ReportWizardCmdl.exe under the German dates its options use.</summary>
        private static string Cmdl(string arguments)
        {
            string lang = Environment.GetEnvironmentVariable("LANG");
            // LANG is changed only for the start and restored in finally, even if the start
            // throws; restoring a null value removes the variable again.
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            Process cmdl;
            try
            {
                cmdl = TestEnvironment.StartProgram("ReportWizardCmdl.exe", arguments);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
            // Both streams are read to the end before waiting, and their text is returned together
            // so callers can find the program's messages in either one.
            string output = cmdl.StandardOutput.ReadToEnd() + cmdl.StandardError.ReadToEnd();
            Assert.True(cmdl.WaitForExit(60000));
            return output;
        }

        /// <summary>Two servers' checks on 5.3.2021 and one the day before.</summary>
        private void TwoServers(out string web, out string db, out string ping, out string mysql)
        {
            web = "web-" + run;
            db = "db-" + run;
            ping = Resource();
            mysql = Resource();
            DateTime day = new DateTime(2021, 3, 5);
            // Ping's rows, traced: an Error one minute before the day, OK at 10:00 and 10:10,
            // Error at 10:15 and 10:20. The reports expect an OK period 10:00–10:10 and a Failed
            // one 10:15–10:20, so 10 minutes up and 5 down. The MySQL row is the only one on
            // server db.
            Check(db, mysql, "MySQL", "Error", day.AddHours(9));
            Check(web, ping, "Ping", "Error", day.AddMinutes(-1));
            Check(web, ping, "Ping", "OK", day.AddHours(10));
            Check(web, ping, "Ping", "OK", day.AddHours(10).AddMinutes(10));
            Check(web, ping, "Ping", "Error", day.AddHours(10).AddMinutes(15));
            Check(web, ping, "Ping", "Error", day.AddHours(10).AddMinutes(20));
        }

        [Fact]
        public void DetailedTextReportOfTheChosenServersAndDates()
        {
            TwoServers(out string web, out string db, out string ping, out string mysql);
            string destination = Path.Combine(data, "out", "detailed.txt");

            // Only server web is chosen, so db's MySQL row is absent, and the Error of the day
            // before falls outside the period.
            string output = Cmdl("-ReportType=Detailed -FromDate=5.3.2021 -ToDate=5.3.2021 -Servers=" + web + " -ReportFormat=TXT -Destination=" + destination);

            Assert.Equal(new[]
            {
                "Host,Resource,From time,To time,Status",
                web + ",Ping (Main-DB),05.03.2021 10:00:00,05.03.2021 10:10:00,OK",
                web + ",Ping (Main-DB),05.03.2021 10:15:00,05.03.2021 10:20:00,Failed",
            }, File.ReadAllLines(destination));
        }

        [Fact]
        public void SummaryTextReportOfTheChosenResources()
        {
            TwoServers(out string web, out string db, out string ping, out string mysql);
            string destination = Path.Combine(data, "out", "sum.txt");

            // -Servers=all together with -Resources limits the sum to ping: 10 minutes up and 5
            // down, as traced in TwoServers.
            Cmdl("-ReportType=Sum -FromDate=5.3.2021 -ToDate=5.3.2021 -Servers=all -Resources=" + ping + " -ReportFormat=TXT -Destination=" + destination);

            Assert.Equal(new[] { "Host,Resource,Uptime,Downtime", web + ",Ping (Main-DB),00:10:00,00:05:00" }, File.ReadAllLines(destination));
        }

        [Fact]
        public void DetailedHtmlReportShowsBothDatesAndNamesAsWritten()
        {
            TwoServers(out string web, out string db, out string ping, out string mysql);
            string destination = Path.Combine(data, "out", "detailed.html");

            // Option names in lower case and a from date with a two-digit year; the heading is
            // expected to show each date in the form it was written, zero-padded.
            Cmdl("-reporttype=detailed -fromdate=5.3.21 -todate=5.3.2021 -servers=" + web + "," + db + " -reportformat=html -destination=" + destination);

            string html = File.ReadAllText(destination);
            Assert.Contains("<h1>Detailed report 05.03.21 - 05.03.2021</h1>", html);
            Assert.Contains("<h2>" + db + " (Web server)</h2>", html);
            Assert.Contains("<h3>Ping (Main-DB)</h3>", html);
            // The bar's element id is "res" followed by the resource id without its dashes.
            Assert.Contains("<div id=\"res" + ping.Replace("-", "") + "\" class=\"bar\">", html);
            // The two figures are 10 and 5 of the 15 minutes covered, as percentages: 66.67 and
            // 33.33.
            Assert.Contains("bar(\"res" + ping.Replace("-", "") + "\", 66.6666666666667, 33.3333333333333);", html);
            Assert.Contains("<td style=\"color:red\">Failed</td><td>05.03.2021 10:15:00</td><td>05.03.2021 10:20:00</td><td>0 day(s) 0 hour(s) 5 minute(s)</td>", html);
        }

        [Fact]
        public void SummaryHtmlReportOfLastMonth()
        {
            string web = "web-" + run, ping = Resource();
            // Midnight on day 1 of the month before the current one.
            DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(-1);
            // One row a minute before that month, which falls outside it, one at its first moment
            // and one at its last second.
            Check(web, ping, "Ping", "OK", first.AddMinutes(-1));
            Check(web, ping, "Ping", "OK", first);
            Check(web, ping, "Ping", "OK", first.AddMonths(1).AddSeconds(-1));
            string destination = Path.Combine(data, "out", "sum.html");

            // The From and To dates lie in another year, so the expected heading for last month
            // shows that -LastMonth=true decides the period.
            Cmdl("-ReportType=Sum -FromDate=1.1.2020 -ToDate=1.1.2020 -Servers=" + web + " -ReportFormat=HTML -LastMonth=true -Destination=" + destination);

            string html = File.ReadAllText(destination);
            Assert.Contains("<h1>Summary report " + first.ToString("dd.MM.yyyy") + " - " + first.AddMonths(1).AddDays(-1).ToString("dd.MM.yyyy") + "</h1>", html);
            Assert.Contains("<h2>" + web + " (Web server)</h2>", html);
            // From the first row to the last is the month less one second: for a 30-day month that
            // is 29 days 23:59:59, shown as 29 day(s) 23 hour(s) 59 minute(s) with the seconds
            // dropped.
            TimeSpan month = first.AddMonths(1).AddSeconds(-1) - first;
            Assert.Contains("Uptime: " + month.Days + " day(s) 23 hour(s) 59 minute(s)<br>Downtime: 0 day(s) 0 hour(s) 0 minute(s)", html);
        }

        [Fact]
        public void MissingOptionAndBadDateGiveTheProgramsMessages()
        {
            string destination = Path.Combine(data, "out", "r.txt");

            // The first call leaves out -Servers, and the second gives the to date in
            // year-month-day form; neither run may write the destination file.
            Assert.Contains("Incorrect syntax.", Cmdl("-ReportType=Detailed -FromDate=5.3.2021 -ToDate=5.3.2021 -ReportFormat=TXT -Destination=" + destination));
            Assert.Contains("Incorrect date format.", Cmdl("-ReportType=Detailed -FromDate=5.3.2021 -ToDate=2021-03-05 -Servers=all -ReportFormat=TXT -Destination=" + destination));
            Assert.False(File.Exists(destination));
        }

        [Fact]
        public void PeriodTakesTheChecksFromTheFirstSecondOfTheFromDayToTheLastOfTheToDay()
        {
            string web = "web-" + run, ping = Resource();
            DateTime from = new DateTime(2021, 3, 5), to = new DateTime(2021, 3, 6);
            // Boundary rows: an Error one second before the from day, OK at its first second and
            // at the last second of the to day, and an Error at the midnight after.
            Check(web, ping, "Ping", "Error", from.AddSeconds(-1));
            Check(web, ping, "Ping", "OK", from);
            Check(web, ping, "Ping", "OK", to.AddDays(1).AddSeconds(-1));
            Check(web, ping, "Ping", "Error", to.AddDays(1));

            // The from value carries 12:00, yet the expected period starts at midnight of the from
            // day, so the time of day is not used; DateTime.ToString formats both values in the
            // current culture.
            Engine.GenerateRessourceReport(web, ping, from.AddHours(12).ToString(), to.ToString(), "Ping", "Web server");

            // Exactly one report file under the data folder's Temp/Reports, holding exactly one
            // line, which TimePeriod parses.
            string line = Assert.Single(File.ReadAllLines(Assert.Single(Directory.GetFiles(Path.Combine(data, "Temp", "Reports")))));
            TimePeriod period = new TimePeriod(line);
            Assert.Equal(from, period.FromTime);
            Assert.Equal(to.AddDays(1).AddSeconds(-1), period.ToTime);
            // A single OK period from the first to the last second shows that both Error rows were
            // left out.
            Assert.Equal("OK", period.Status);
        }

        [Fact]
        public void WizardWritesTheSummaryAndOpensIt()
        {
            string web = "web-" + run, ping = Resource();
            Check(web, ping, "Ping", "OK", new DateTime(2021, 3, 5, 10, 0, 0));
            Check(web, ping, "Ping", "OK", new DateTime(2021, 3, 5, 10, 30, 0));
            string summary = Path.Combine(data, "reports", "summary.html");
            // The returned path is the one the wizard handed to xdg-open.
            Assert.Equal(summary, RunWizardToSummary(false));
            Assert.Contains("<h2>" + web + " (Web server)</h2>", File.ReadAllText(summary));
        }

        /// <summary>Needs Debian's wkhtmltopdf and poppler-utils (.ci/run).</summary>
        [Fact]
        public void WizardConvertsTheSummaryToPdf()
        {
            string web = "web-" + run, ping = Resource();
            Check(web, ping, "Ping", "OK", new DateTime(2021, 3, 5, 10, 0, 0));
            string pdf = Path.Combine(data, "reports", "summary.pdf");
            Assert.Equal(pdf, RunWizardToSummary(true));
            // A PDF file begins with the "%PDF" header.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            // pdftotext writes summary.txt beside the PDF, and that text is then searched for the
            // server heading.
            Process.Start("pdftotext", "\"" + pdf + "\"").WaitForExit();
            Assert.Contains(web + " (Web server)", File.ReadAllText(Path.ChangeExtension(pdf, "txt")));
        }

        /// <summary>
        /// Drives the wizard on an Xvfb display of its own through the summary of all resources
        /// in HTML or PDF; returns the file it opens (an xdg-open of the test notes it).
        /// </summary>
        private string RunWizardToSummary(bool pdf)
        {
            string bin = Path.Combine(data, "xdg"), opened = Path.Combine(data, "opened.txt");
            Directory.CreateDirectory(bin);
            // A script named xdg-open that writes its first argument into opened.txt; the wizard's
            // PATH puts this folder first, so this script is found before any other xdg-open.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            // -displayfd 1 makes Xvfb choose a free display number and print it on standard
            // output, where it is read below.
            ProcessStartInfo xvfbInfo = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -screen 0 1024x768x24");
            xvfbInfo.UseShellExecute = false;
            xvfbInfo.RedirectStandardOutput = true;
            using (Process xvfb = Process.Start(xvfbInfo))
            {
                string display = ":" + xvfb.StandardOutput.ReadLine();
                ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(TestEnvironment.Root, "report wizard", "ReportWizard.exe") + "\"");
                info.UseShellExecute = false;
                info.EnvironmentVariables["DISPLAY"] = display;
                info.EnvironmentVariables["PATH"] = bin + ":" + Environment.GetEnvironmentVariable("PATH");
                using (Process wizard = Process.Start(info))
                {
                    try
                    {
                        string window = string.Empty;
                        // Up to 60 searches, one second apart, for a window named "Report Wizard";
                        // the first line of xdotool's output is taken as the window id.
                        for (int i = 0; i < 60 && window == string.Empty; i++, Thread.Sleep(1000))
                            window = Xdo(display, "search --name \"Report Wizard\"").Split('\n')[0];
                        Thread.Sleep(4000);
                        // Mono scales the form with its font; the buttons sit at the bottom.
                        string[] geometry = Xdo(display, "getwindowgeometry --shell " + window).Split('\n');
                        // getwindowgeometry --shell prints WINDOW, X, Y, WIDTH and HEIGHT lines,
                        // and the substrings strip "HEIGHT=" and "WIDTH=". With a width of 984 the
                        // scale is 2, and Next is clicked at x 730, 24 pixels above the bottom.
                        int height = int.Parse(geometry[4].Substring(7));
                        double scale = int.Parse(geometry[3].Substring(6)) / 492.0;
                        string next = "mousemove --window " + window + " " + (int)(365 * scale) + " " + (height - 24) + " click 1";
                        Xdo(display, next);
                        Thread.Sleep(2000);
                        Xdo(display, "mousemove --window " + window + " " + (int)(100 * scale) + " 160 click 1");
                        if (pdf)
                        {
                            // Period, all resources, then PDF on the output page.
                            for (int i = 0; i < 3; i++, Thread.Sleep(3000))
                                Xdo(display, next);
                            // The y position scales with the height: a height of 722 gives 260.
                            Xdo(display, "mousemove --window " + window + " " + (int)(70 * scale) + " " + (int)(130 * height / 361.0) + " click 1");
                        }
                        // Period (as the store holds it), all resources, the format: Next until the report is opened.
                        for (int i = 0; i < 40 && !File.Exists(opened); i++)
                        {
                            Xdo(display, next);
                            Thread.Sleep(2000);
                        }
                    }
                    finally
                    {
                        // Both processes are killed even when a step throws, so neither the wizard
                        // nor the display outlives the test.
                        if (!wizard.HasExited)
                            wizard.Kill();
                        xvfb.Kill();
                    }
                }
            }
            // Trimmed to drop the newline that echo adds.
            return File.ReadAllText(opened).Trim();
        }

        /// <summary>
        /// Runs xdotool against the given display and returns its standard output, read to the end
        /// before waiting for the process to exit.
        /// </summary>
        private static string Xdo(string display, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("xdotool", arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["DISPLAY"] = display;
            using (Process xdotool = Process.Start(info))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output;
            }
        }
    }
}
