/*
 * Runs a report from the command line. Main reads -name=value arguments, checks that the six
 * required ones are present, rewrites the two dates as zero-padded dd.MM.yyyy with fixed start and
 * end times, and passes everything to GenerateReport. GenerateReport picks the resource IDs,
 * empties the temporary reports folder, and asks the ReportWizardEngine for one resource report
 * per resource whose server is selected. It then has the engine render a detailed or summary
 * report, as text or HTML, into that temporary folder. Finally it copies the reports directory
 * next to the destination and renames the rendered file to the destination name.
 */
using System;
using System.IO;
using ReportWizardEngine;
using ServerInspector;
using System.Collections;

namespace ReportWizardCmdl
{
    class Program
    {
        /// <summary>
        /// Every string argument is dereferenced, so none may be null; Main passes empty strings
        /// for options that were not given. fromDate and toDate arrive as 'dd.MM.yyyy HH:mm:ss'.
        /// Errors from the engine or the file calls are not caught here and reach the caller.
        /// </summary>
        public static void GenerateReport(string reportType, string reportFormat, string servers, string fromDate, string toDate, string destination, string resources, bool lastMonth)
        {
            // Holds resource IDs; each element is turned back into a string with ToString wherever
            // it is used.
            ArrayList serverRes = new ArrayList();

            // Which resources?
            if (resources.Trim() != string.Empty)
            {
                char[] splitter = { ',' };
                string[] resourceArr = resources.Split(splitter);

                foreach (string nextRes in resourceArr)
                {
                    serverRes.Add(nextRes);
                }
            }
            else
            {
                serverRes = Engine.EnumerateRessources();
            }

            char[] splitter2 = { ',' };
            // Server entries are later compared by exact, case-sensitive equality with each
            // resource's server name, again without trimming.
            string[] serverArray = servers.Split(splitter2);

            // The engine renders into TempReportDir, while the files copied to the destination are
            // taken from ReportDir.
            string TempReportDir = SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports";
            string ReportDir = SICore.GetLocalApplicationDataDirectory() + "reports";

            // Delete the files in the temp report directory.
            ClearTempDir();

            // Generate a report for every resource.
            for (int i = 0; i < serverRes.Count; i++)
            {
                // With -LastMonth=true, the supplied dates are replaced by the whole previous
                // month. Run on 15 March 2011, fromDate becomes '01.2.2011 00:00:00' and toDate
                // becomes '28.2.2011 23:59:59'; the month is not zero-padded here. Because this
                // runs inside the loop, the dates are kept as given when there are no resources.
                // The replaced values also reach the render calls below.
                if (lastMonth == true)
                {
                    // Convert date to last month.
                    DateTime newFromDate = DateTime.Now.AddMonths(-1);
                    DateTime newToDate = DateTime.Now.AddMonths(-1);
                    fromDate = string.Concat("01.", newFromDate.Month, ".", newFromDate.Year, " 00:00:00");
                    toDate = string.Concat(DateTime.DaysInMonth(newFromDate.Year, newFromDate.Month), ".", newToDate.Month, ".", newToDate.Year, " 23:59:59");
                }

                // The display name is the resource name followed directly by its description, with
                // no separator.
                string resourceName = Engine.GetResourceNameFromID(serverRes[i].ToString()) + Engine.GetResourceDescriptionFromID(serverRes[i].ToString());
                string serverName = Engine.GetServerNameFromID(serverRes[i].ToString());
                string serverDescription = Engine.GetServerDescriptionFromID(serverRes[i].ToString());

                // 'all' in any case selects every resource. Otherwise a resource is reported once,
                // at the first server entry equal to its server name, and is skipped when no entry
                // matches.
                if (servers.ToLower() == "all")
                {
                    Engine.GenerateRessourceReport(serverName, serverRes[i].ToString(), fromDate, toDate, resourceName, serverDescription);
                }
                else
                {
                    foreach (string nextSrv in serverArray)
                    {
                        if (serverName == nextSrv)
                        {
                            Engine.GenerateRessourceReport(serverName, serverRes[i].ToString(), fromDate, toDate, resourceName, serverDescription);
                            break;
                        }
                    }
                }
            }

            // Only 'detailed' in any case selects the detailed report; every other type, including
            // 'sum', gives the summary. In the same way, any format other than 'txt' gives HTML.
            if (reportType.ToLower() == "detailed")
            {
                if (reportFormat.ToLower() == "txt")
                {
                    Engine.GenerateTXTDetailedReport(TempReportDir); // returns txt
                }
                else
                {
                    // The detailed HTML report receives only the text before the first space, e.g.
                    // '01.04.2011' from '01.04.2011 00:00:00'.
                    Engine.GenerateHTMLDetailedReport(TempReportDir, fromDate.Substring(0, fromDate.IndexOf(" ")).Trim(), toDate.Substring(0, toDate.IndexOf(" ")).Trim()); // returns html
                }
            }
            else if (reportFormat.ToLower() == "txt")
            {
                Engine.GenerateTXTSummaryReport(TempReportDir); // returns txt
            }
            else
            {
                // The summary HTML report receives parsed DateTime values. Convert.ToDateTime uses
                // the current culture, so the dd.MM.yyyy text has to parse in that culture or this
                // throws.
                Engine.GenerateHTMLSummaryReport(TempReportDir, Convert.ToDateTime(fromDate), Convert.ToDateTime(toDate)); // returns html
            }
            
            // copy the reports to the destination directory
            SICore.CopyAll(new DirectoryInfo(ReportDir), new DirectoryInfo(Path.GetDirectoryName(destination)));
            // delete
            File.Delete(destination);

            // File.Move fails when the target already exists, which is why the destination is
            // deleted first. The source file is report.txt, report.html, summary.txt or
            // summary.html, depending on type and format, in the destination's directory, joined
            // with a backslash.
            if (reportType.ToLower() == "detailed")
            {
                // rename
                if (reportFormat.ToLower() == "txt")
                {
                    File.Move(Path.GetDirectoryName(destination) + "\\report.txt", destination);
                }
                else
                {
                    File.Move(Path.GetDirectoryName(destination) + "\\report.html", destination);
                }
            }
            else
            {
                // rename
                if (reportFormat.ToLower() == "txt")
                {
                    File.Move(Path.GetDirectoryName(destination) + "\\summary.txt", destination);
                }
                else
                {
                    File.Move(Path.GetDirectoryName(destination) + "\\summary.html", destination);
                }
            }
        }

        /// <summary>
        /// Deletes only the files directly inside the temporary reports directory and leaves
        /// subdirectories in place. Directory.GetFiles throws if that directory does not exist.
        /// </summary>
        public static void ClearTempDir()
        {
            string[] files = Directory.GetFiles(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports");

            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Options are matched by case-insensitive prefix, but their values keep their original
        /// case. A repeated option overwrites the earlier one, and unrecognised arguments are
        /// ignored.
        /// </summary>
        static void Main(string[] args)
        {
            string reportType = string.Empty;
            string fromDate = string.Empty;
            string toDate = string.Empty;
            string servers = string.Empty;
            string reportFormat = string.Empty;
            string destination = string.Empty;
            string resources = string.Empty;
            bool lastMonth = false;

            foreach (string str in args)
            {
                // The offset is the prefix length, 12 for '-reporttype=', so
                // '-ReportType=Detailed' yields 'Detailed'. Each later option uses its own prefix
                // length in the same way.
                if (str.ToLower().StartsWith("-reporttype="))
                    reportType = str.Substring(str.ToLower().IndexOf("-reporttype=") + 12);

                if (str.ToLower().StartsWith("-fromdate="))
                    fromDate = str.Substring(str.ToLower().IndexOf("-fromdate=") + 10);

                if (str.ToLower().StartsWith("-todate="))
                    toDate = str.Substring(str.ToLower().IndexOf("-todate=") + 8);

                if (str.ToLower().StartsWith("-servers="))
                    servers = str.Substring(str.ToLower().IndexOf("-servers=") + 9);

                if (str.ToLower().StartsWith("-reportformat="))
                    reportFormat = str.Substring(str.ToLower().IndexOf("-reportformat=") + 14);

                if (str.ToLower().StartsWith("-destination="))
                    destination = str.Substring(str.ToLower().IndexOf("-destination=") + 13);

                if (str.ToLower().StartsWith("-resources="))
                    resources = str.Substring(str.ToLower().IndexOf("-resources=") + 11);

                // Any argument starting with '-lastmonth=true', in any case, sets the flag; no
                // argument clears it again.
                if (str.ToLower().StartsWith("-lastmonth=true"))
                    lastMonth = true;
            }

            // -Resources and -LastMonth are optional, and the other six must be non-empty. The
            // dates are required even with -LastMonth=true and must still parse below, although
            // GenerateReport then replaces them.
            if (reportType != string.Empty &&
                fromDate != string.Empty &&
                toDate != string.Empty &&
                servers != string.Empty &&
                reportFormat != string.Empty &&
                destination != string.Empty)
            {
                Console.WriteLine("reportType: " + reportType);
                Console.WriteLine("fromDate: " + fromDate);
                Console.WriteLine("toDate: " + toDate);
                Console.WriteLine("servers: " + servers);
                Console.WriteLine("resources: " + resources);
                Console.WriteLine("reportFormat: " + reportFormat);
                Console.WriteLine("destination: " + destination);
                Console.WriteLine("lastmonth: " + lastMonth.ToString());

                try
                {
                    // do the date reformat
                    char[] split = { '.' };
                    string[] from = new string[3];
                    string[] to = new string[3];

                    // A date such as '1.4.2011' becomes '01.04.2011 00:00:00' for the start and
                    // '01.04.2011 23:59:59' for the end. 'd2' pads only up to two digits, so a
                    // four-digit year passes through unchanged. Fewer than three parts, or
                    // non-numeric parts, throw here and are reported as an incorrect date format;
                    // day and month ranges are not checked.
                    from = fromDate.Split(split);
                    to = toDate.Split(split);
                    string fromStr = string.Concat(Convert.ToInt32(from[0]).ToString("d2"), ".", Convert.ToInt32(from[1]).ToString("d2"), ".", Convert.ToInt32(from[2]).ToString("d2"), " 00:00:00");
                    string toStr = string.Concat(Convert.ToInt32(to[0]).ToString("d2"), ".", Convert.ToInt32(to[1]).ToString("d2"), ".", Convert.ToInt32(to[2]).ToString("d2"), " 23:59:59");

                    // Engine and file errors are caught here and only their message is printed, so
                    // the outer handler sees only date-parsing errors. Both handlers end the
                    // process with exit code 0.
                    try
                    {
                        GenerateReport(reportType, reportFormat, servers, fromStr, toStr, destination, resources, lastMonth);
                    }
                    catch (Exception thrown)
                    {
                        Console.WriteLine(thrown.Message);
                        Environment.Exit(0);
                    }
                }
                catch (Exception)
                {
                    Console.WriteLine("");
                    Console.WriteLine("Incorrect date format.");
                    Environment.Exit(0);
                }
            }
            else
            {
                Console.WriteLine("");
                Console.WriteLine("Incorrect syntax.");
                Console.WriteLine("");
                Console.WriteLine("Syntax: ReportWizardCmdl [-ReportType] [-FromDate] [-ToDate] [-Servers] [-ReportFormat] [-Destination]");
                Console.WriteLine("");
                Console.WriteLine("-ReportType: \"Detailed\" or \"Sum\"");
                Console.WriteLine("-FromDate: e.g. 31.04.2011");
                Console.WriteLine("-ToDate:  e.g. 31.04.2011");
                Console.WriteLine("-Servers: all for all server, or separated by comma. E.g. 127.0.0.1,Webserver");
                Console.WriteLine("-Resources: Optional. GUIDs from the Ressources.ini file separated by comma. ");
                Console.WriteLine("-ReportFormat: HTML or TXT");
                Console.WriteLine("-Destination: The destination directory + filename");
            }
        }
    }
}
