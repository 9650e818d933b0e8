/*
 * Renders the current state of the monitored servers and their checks as static files: a set of
 * linked mobile pages built from an HTML template, one HTML status table and one XML status
 * document. Each public method creates a fresh Config and reloads the server list through
 * Servers.Read. If its own generate flag is set, it builds the whole output as one string, writes
 * it, and then optionally copies or FTP-uploads it. The constructor sets the calling thread's UI
 * culture, which picks the language of every resource string used, including the maintenance text
 * that decides how a status is classified. Every method catches all exceptions and passes them to
 * SICore.WriteDebugLog, so callers never see a failure.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using ServerInspector;

namespace SIMonitor
{
    /// <summary>
    /// Keeps no state between calls apart from the resource manager and the two culture objects, so
    /// the methods can run repeatedly and in any order. The one exception is the HTML and XML FTP
    /// steps: they write into the temp folder, which only CreateWebOutputMobile creates in this
    /// class.
    /// </summary>
    class WebOutput
    {
        /// <summary>
        /// Looks up localized strings from the embedded resources with base name
        /// SIMonitor.SIMonitor. GetString without a culture argument uses the current thread's
        /// CurrentUICulture, so the results depend on which thread the generate methods run on.
        /// </summary>
        ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Only these two cultures are ever selected: en-US when the configured language is
        /// English, and de-DE for every other value.
        /// </summary>
        System.Globalization.CultureInfo m_EnglishCulture = new System.Globalization.CultureInfo("en-US");
        System.Globalization.CultureInfo m_GermanCulture = new System.Globalization.CultureInfo("de-DE");

        /// <summary>
        /// Reads the application language once and sets CurrentUICulture on the calling thread
        /// only. CurrentCulture, which formats dates and numbers, is left unchanged. If the
        /// generate methods later run on a different thread, that thread's own UI culture decides
        /// the localized strings.
        /// </summary>
        public WebOutput()
        {
            // This Config is used only to read the language; each generate method creates its own
            // Config.
            Config cfg = new Config();

            if (cfg.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            {
                Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
            }
        }

        #region Create Web Output
        /// <summary>
        /// Builds the mobile site in temp\mobile under the local application data directory. It
        /// writes index.html with three navigation buttons, servers.html listing active servers
        /// with an ok or error icon, log.html with the 50 newest log entries, checks.html with
        /// every active check of every active server, and one server_&lt;Id&gt;.html per active
        /// server. Each page is the template with ##CONTENT## and ##FOOTER## replaced. The folder
        /// is then optionally copied and optionally uploaded by FTP.
        /// </summary>
        public void CreateWebOutputMobile()
        {
            try
            {
                Config cfg = new Config();

                // Read config
                Servers servers = new Servers();
                // The server list is read before the GenerateMobilePage flag is tested, so a read
                // failure is logged even when mobile output is off.
                servers.Read();

                // When the flag is off, nothing below runs, copy and upload included. When it is
                // on, the template is read first; if it is missing, ReadFileToString's failure
                // reaches the outer catch and no mobile page is written. Paths are joined by plain
                // concatenation, so GetLocalApplicationDataDirectory must return a path ending in
                // a separator.
                if (cfg.GenerateMobilePage)
                {
                    // Read html template
                    String TemplateString = SICore.ReadFileToString(SICore.GetLocalApplicationDataDirectory() + "misc\\mobile\\template.html");

                    //Create log page
                    String Log1 = TemplateString;
                    string LogString = String.Empty;

                    // Log2 becomes index.html, while Log1, assigned above, is filled later as
                    // servers.html. Strings are immutable, so each Replace returns a new string
                    // and TemplateString stays unchanged for every later page.
                    String Log2 = TemplateString;
                    // The three link targets must match the file names written below:
                    // servers.html, checks.html and log.html.
                    LogString = LogString + "<a href=\"servers.html\" data-role=\"button\" data-theme=\"a\">Show servers</a>" + System.Environment.NewLine;
                    LogString = LogString + "             <a href=\"checks.html\" data-role=\"button\" data-theme=\"a\">Show all checks</a>" + System.Environment.NewLine;
                    LogString = LogString + "             <a href=\"log.html\" data-role=\"button\" data-theme=\"a\">Show log</a>";
                    // String.Replace substitutes every occurrence, so a template holding a
                    // placeholder twice gets the content twice, and a template without it is
                    // written unchanged.
                    Log2 = Log2.Replace("##CONTENT##", LogString);
                    // The timestamp is formatted with the thread's CurrentCulture, which the
                    // constructor leaves alone, so its form follows the Windows regional settings.
                    Log2 = Log2.Replace("##FOOTER##", DateTime.Now.ToShortDateString() + " - " + DateTime.Now.ToLongTimeString());

                    // Create html folder if it doesn't exist yet
                    if (!System.IO.Directory.Exists(SICore.GetLocalApplicationDataDirectory() + "temp"))
                    {
                        System.IO.Directory.CreateDirectory(SICore.GetLocalApplicationDataDirectory() + "temp");
                    }

                    // File.CreateText below throws if this folder is missing. It overwrites any
                    // page left from an earlier run.
                    if (!System.IO.Directory.Exists(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile"))
                    {
                        System.IO.Directory.CreateDirectory(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile");
                    }

                    // Save main file
                    using (StreamWriter sw = System.IO.File.CreateText(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\index.html"))
                    {
                        sw.Write(Log2);
                    }

                    // Create server page
                    string LogString2 = string.Empty;
                    // The list is opened here and closed after the loop even when no server is
                    // active, which gives an empty list.
                    LogString2 = "<ul data-role=\"listview\" data-inset=\"true\" data-theme=\"c\" data-dividertheme=\"a\">" + System.Environment.NewLine;

                    // A server gets error.png when at least one resource has a status other than
                    // OK, the localized maintenance text or empty. This scan covers all resources,
                    // deactivated ones included, whereas the checks and server pages skip
                    // deactivated resources. Example: statuses OK, empty and Timeout give the
                    // error icon; OK and maintenance give the ok icon. Deactivated servers get no
                    // entry.
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        bool bProblems = false;

                        Server server = new Server();
                        server = (Server)servers.ServerList[i];

                        if (!server.Deactivated)
                        {
                            // Check for errors
                            for (int j = 0; j < server.Resources.Count; j++)
                            {
                                Resource resource = new Resource();
                                resource = (Resource)server.Resources[j];
                                // The comparisons are exact and case-sensitive, so ok in lower
                                // case counts as a problem. The maintenance text is the resource
                                // string for the current UI culture, so a status stored in the
                                // other language also counts. A null status matches none of the
                                // three and counts as a problem too.
                                if (resource.Status != "OK" && resource.Status != m_ResourceManager.GetString("Maintenance") && resource.Status != String.Empty)
                                {
                                    bProblems = true;
                                    // One problem decides the icon, so the scan stops at the first
                                    // one.
                                    break;
                                }
                            }

                            server = (Server)servers.ServerList[i];
                            if (bProblems)
                            {
                                // The link target server_<Id>.html matches the file name written
                                // for this server in the per-server loop below.
                                LogString2 = LogString2 + "               <li><a href=\"server_" + server.Id + ".html\"><img src=\"error.png\" class=\"ui-li-icon\"/>" + server.Host + "<br/><span class=\"SmallFont\">" + server.Description + "</span></a></li>" + System.Environment.NewLine;
                            }
                            else
                            {
                                LogString2 = LogString2 + "               <li><a href=\"server_" + server.Id + ".html\"><img src=\"ok.png\" class=\"ui-li-icon\"/>" + server.Host + "<br/><span class=\"SmallFont\">" + server.Description + "</span></a></li>" + System.Environment.NewLine;
                            }
                        }
                    }   // End for (int i = 0; i < servers.ServerList.Count; i++)

                    LogString2 = LogString2 + "             </ul>";
                    Log1 = Log1.Replace("##CONTENT##", LogString2);
                    // The servers page footer is the fixed word Servers rather than a timestamp.
                    Log1 = Log1.Replace("##FOOTER##", "Servers");

                    // Save file
                    using (StreamWriter sw = System.IO.File.CreateText(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\servers.html"))
                    {
                        sw.Write(Log1);
                    }


                    // Write log
                    string LogString3 = string.Empty;
                    string Log3 = TemplateString;

                    LogString3 = "<ul data-role=\"listview\" data-inset=\"true\" data-theme=\"c\" data-dividertheme=\"a\">" + System.Environment.NewLine;

                    // The log is read from db\Log.mdb through the OLE DB provider named in this
                    // connection string.
                    string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SICore.GetLocalApplicationDataDirectory() + "db\\Log.mdb;User Id=admin;Password=;";
                    // This inner try keeps a database failure local to the log page.
                    try
                    {
                        using (OleDbConnection conn = new OleDbConnection(connectionString))
                        {
                            OleDbCommand cmd = new OleDbCommand();
                            // TOP 50 with ORDER BY CheckTime DESC returns the newest entries
                            // first, which is also their order in the list. An empty table gives
                            // an empty list.
                            cmd.CommandText = "SELECT TOP 50 CheckTime,Log FROM Log ORDER By CheckTime DESC";
                            cmd.Connection = conn;
                            conn.Open();

                            OleDbDataReader dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                // dr.GetDateTime(0) is turned into text with the thread's
                                // CurrentCulture, which the constructor does not change. The date
                                // format on this page therefore follows the Windows regional settings,
                                // not the application language. GetString(1) throws when the Log
                                // column is NULL. A log that cannot be read leaves the list short
                                // (empty where the Jet provider is missing); the other pages are
                                // still written.
                                LogString3 = LogString3 + "                <li>" + dr.GetDateTime(0) + "<br/><span class=\"SmallFont\">" + dr.GetString(1) + "</span></li>" + System.Environment.NewLine;
                            }

                            conn.Close();
                        }
                    }
                    catch (System.Exception e)
                    {
                        // The separate prefix lets a database failure be told apart in the debug
                        // log from a failure elsewhere in this method.
                        SICore.WriteDebugLog("CreateWebOutputMobile log - ", e);
                    }

                    LogString3 = LogString3 + "             </ul>";
                    Log3 = Log3.Replace("##CONTENT##", LogString3);
                    // The log page footer is the fixed word Log.
                    Log3 = Log3.Replace("##FOOTER##", "Log");

                    // Save log page
                    using (StreamWriter sw = System.IO.File.CreateText(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\log.html"))
                    {
                        sw.Write(Log3);
                    }


                    // Write all checks page
                    String Log4 = TemplateString;
                    string LogString4 = string.Empty;

                    // The checks page content is a run of blocks, one per active server: the host
                    // as a bold paragraph followed by a list of its active checks. A server whose
                    // checks are all deactivated still shows its heading, with an empty list.
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        Server server = new Server();
                        server = (Server)servers.ServerList[i];

                        if (!server.Deactivated)
                        {
                            LogString4 = LogString4 + "<p class=\"bold\">" + server.Host + "</p>" + System.Environment.NewLine;
                            LogString4 = LogString4 + "               <ul data-role=\"listview\" data-inset=\"true\" data-theme=\"c\" data-dividertheme=\"a\">" + System.Environment.NewLine;

                            for (int j = 0; j < server.Resources.Count; j++)
                            {
                                Resource resource = new Resource();
                                resource = (Resource)server.Resources[j];

                                if (!resource.Deactivated)
                                {
                                    // Same status rule as the servers page, but applied to each
                                    // active check on its own. The two branches differ only in the
                                    // icon file.
                                    if (resource.Status != "OK" && resource.Status != m_ResourceManager.GetString("Maintenance") && resource.Status != String.Empty)
                                    {
                                        // Each entry shows type, interval, alert count and
                                        // description. The type is the ObjectType enum name with
                                        // every case-sensitive occurrence of rt removed anywhere
                                        // in it, then upper-cased, so a name rtAbc would give ABC.
                                        // The unit name likewise loses every it, so itAbc would
                                        // give Abc.
                                        LogString4 = LogString4 + "                 <li><img src=\"error.png\" class=\"ui-li-icon\"/>" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + " <span class=\"SmallFont\">(" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + " - " + resource.Alerts.ToString() + " Errors)</span><br/><span class=\"SmallFont\">" + resource.Description + "</span></li>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        LogString4 = LogString4 + "                 <li><img src=\"ok.png\" class=\"ui-li-icon\"/>" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + " <span class=\"SmallFont\">(" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + " - " + resource.Alerts.ToString() + " Errors)</span><br/><span class=\"SmallFont\">" + resource.Description + "</span></li>" + System.Environment.NewLine;
                                    }
                                }
                            }   // End for (int j = 0; j < server.Resources.Count; j++)
                            LogString4 = LogString4 + "               </ul>" + System.Environment.NewLine;
                            LogString4 = LogString4 + "               <br/>" + System.Environment.NewLine;
                        }
                    }

                    Log4 = Log4.Replace("##CONTENT##", LogString4);
                    Log4 = Log4.Replace("##FOOTER##", "All checks");

                    // Save checks page
                    using (StreamWriter sw = System.IO.File.CreateText(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\checks.html"))
                    {
                        sw.Write(Log4);
                    }

                    // Write server page
                    string LogString5 = string.Empty;

                    // Writes one file per active server. Log5 is reset to the template on each
                    // pass, and LogString5 is assigned rather than appended at the start of each
                    // server, so no content carries over between servers.
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        String Log5 = TemplateString;
                        
                        Server server = new Server();
                        server = (Server)servers.ServerList[i];

                        if (!server.Deactivated)
                        { 
                            // A server with no active checks still gets a page, holding an empty
                            // list.
                            LogString5 = "<ul data-role=\"listview\" data-inset=\"true\" data-theme=\"c\" data-dividertheme=\"a\">" + System.Environment.NewLine;

                            for (int j = 0; j < server.Resources.Count; j++)
                            {
                                Resource resource = new Resource();
                                resource = (Resource)server.Resources[j];

                                if (!resource.Deactivated)
                                {
                                    if (resource.Status != "OK" && resource.Status != m_ResourceManager.GetString("Maintenance") && resource.Status != String.Empty)
                                    {
                                        LogString5 = LogString5 + "               <li><img src=\"error.png\" class=\"ui-li-icon\"/>" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + " <span class=\"SmallFont\">(" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + " - " + resource.Alerts.ToString() + " Errors)</span><br/><span class=\"SmallFont\">" + resource.Description + "</span></li>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        LogString5 = LogString5 + "               <li><img src=\"ok.png\" class=\"ui-li-icon\"/>" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + " <span class=\"SmallFont\">(" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + " - " + resource.Alerts.ToString() + " Errors)</span><br/><span class=\"SmallFont\">" + resource.Description + "</span></li>" + System.Environment.NewLine;
                                    }
                                }
                            }   // End for (int j = 0; j < server.Resources.Count; j++)
                            LogString5 = LogString5 + "             </ul>";

                            Log5 = Log5.Replace("##CONTENT##", LogString5);
                            // The footer carries the host name. The file written next is named
                            // from server.Id, the same value servers.html links to. Two servers
                            // with the same Id would write the same file, and the later one in the
                            // list would win.
                            Log5 = Log5.Replace("##FOOTER##", server.Host);

                            // Save Server page
                            using (StreamWriter sw = System.IO.File.CreateText(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\server_" + server.Id + ".html"))
                            {
                                sw.Write(Log5);
                            }
                        }
                    }

                    // Check if we should copy the files to a different location
                    if (cfg.MobileCopyFileTo)
                    {
                        // CreateDirectory also creates any missing parent folders of the
                        // destination.
                        if (!System.IO.Directory.Exists(cfg.MobileCopyFileDestination))
                        {
                            System.IO.Directory.CreateDirectory(cfg.MobileCopyFileDestination);
                        }

                        // Both the generated pages and the contents of misc\mobile, where the
                        // template was read from, go into the destination.
                        SICore.CopyAll(new System.IO.DirectoryInfo(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\"), new System.IO.DirectoryInfo(cfg.MobileCopyFileDestination));
                        SICore.CopyAll(new System.IO.DirectoryInfo(SICore.GetLocalApplicationDataDirectory() + "misc\\mobile\\"), new System.IO.DirectoryInfo(cfg.MobileCopyFileDestination));
                    }

                    // Check if we should upload the files to a ftp
                    if (cfg.MobileFTPUpload)
                    {
                        // The static files are first copied into temp\mobile so that the single
                        // directory listing below covers both them and the generated pages.
                        SICore.CopyAll(new System.IO.DirectoryInfo(SICore.GetLocalApplicationDataDirectory() + "misc\\mobile\\"), new System.IO.DirectoryInfo(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\"));
                        // Directory.GetFiles without a search option lists only the top level, so
                        // files in subfolders of temp\mobile are not uploaded.
                        string[] files = Directory.GetFiles(SICore.GetLocalApplicationDataDirectory() + "temp\\mobile\\");

                        foreach (string file in files)
                        {
                            // Files are sent one at a time. If an upload throws, the remaining
                            // files are not sent and the outer catch logs the exception.
                            SICore.FTPUploadFile(cfg.MobileFTPHost, cfg.MobileFTPUserName, cfg.MobileFTPPassword, cfg.MobileFTPPassive, file);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Pages written before the exception stay on disk; later pages, the copy and the
                // upload do not happen.
                SICore.WriteDebugLog("CreateWebOutputMobile - ", e);
            }
        }

        /// <summary>
        /// Builds one XHTML page with a table per active server and its active checks, and writes
        /// it as status.html to the copy destination, to temp for FTP upload, or to both. With
        /// neither option on, the page is built but written nowhere. Because Data is written only
        /// once complete, a failure while building leaves every target untouched.
        /// </summary>
        public void CreateWebOutputHtml()
        {
            try
            {
                Config cfg = new Config();

                // Read config
                Servers servers = new Servers();
                servers.Read();

                if (cfg.GenerateHTMLPage)
                {
                    // Create html code
                    String Data = String.Empty;

                    Data = Data + "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">" + System.Environment.NewLine;
                    Data = Data + "<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"en\" lang=\"en\">" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;

                    // Head
                    Data = Data + "<head>" + System.Environment.NewLine;
                    Data = Data + "  <title>" + cfg.HTMLPageName + "</title>" + System.Environment.NewLine;
                    Data = Data + "  <meta name=\"description\" content=\"Server Inspector Overview\" />" + System.Environment.NewLine;
                    Data = Data + "  <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\" />" + System.Environment.NewLine;
                    Data = Data + "  <meta http-equiv=\"Content-Language\" content=\"de\" />" + System.Environment.NewLine;
                    // The meta refresh makes browsers reload the page every 30 seconds, so a file
                    // that is overwritten on each run stays current on screen.
                    Data = Data + "  <meta http-equiv=\"refresh\" content=\"30\" />" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;
                    Data = Data + "  <style type=\"text/css\">" + System.Environment.NewLine;
                    Data = Data + "    body {font-family:Arial; font-size:12px;}" + System.Environment.NewLine;
                    Data = Data + "    .bold {font-weight:bold;}" + System.Environment.NewLine;
                    Data = Data + "    .green {color:green;}" + System.Environment.NewLine;
                    Data = Data + "    .orange {color:#FF8000;}" + System.Environment.NewLine;
                    Data = Data + "    .red {color:red;}" + System.Environment.NewLine;
                    Data = Data + "    .Time {padding-left:5px; margin-bottom:10px;}" + System.Environment.NewLine;
                    Data = Data + "  </style>" + System.Environment.NewLine;

                    // Read header file if desired
                    if (cfg.HTMLHeaderFile != String.Empty && File.Exists(cfg.HTMLHeaderFile))
                    {
                        // The header file's text is inserted unchanged inside head, after the
                        // built-in styles. An empty or missing path is skipped without error, and
                        // so is null, because File.Exists returns false for null.
                        Data = Data + System.IO.File.ReadAllText(cfg.HTMLHeaderFile);
                    }
                    Data = Data + "</head>" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;

                    Data = Data + "<body>" + System.Environment.NewLine;
                    Data = Data + ""+ System.Environment.NewLine;
                    Data = Data + "  <div id=\"content\"></div>" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;
                    
                    // Time
                    Data = Data + "  <div class=\"bold Time\">" + m_ResourceManager.GetString("Time") + ": " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "</div>" + System.Environment.NewLine;
                    Data = Data + "" + System.Environment.NewLine;

                    // Loop through all servers
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        Server server = new Server();
                        server = (Server)servers.ServerList[i];

                        if (!server.Deactivated)
                        {
                            // Each active server gets its own table: a bold row with the host
                            // spanning five columns, a caption row, then one row per active check.
                            Data = Data + "  <table cellspacing= \"5\">" + System.Environment.NewLine;
                            Data = Data + "  <tr class=\"bold Server\">" + System.Environment.NewLine;
                            Data = Data + "    <td colspan=\"5\">" + server.Host + "</td>" + System.Environment.NewLine;
                            Data = Data + "  </tr>" + System.Environment.NewLine;
                            // The caption row always has five cells. An excluded field gives an
                            // empty cell instead of being left out, so captions and data cells
                            // stay aligned under the five-column host row.
                            Data = Data + "  <tr class=\"bold Fields\">" + System.Environment.NewLine;

                            // Name
                            if (cfg.HTMLFieldsToInclude.Contains("Name"))
                            {
                                Data = Data + "    <td>" + m_ResourceManager.GetString("Name") + "</td>" + System.Environment.NewLine;
                            }
                            else
                            {
                                Data = Data + "    <td></td>" + System.Environment.NewLine;
                            }

                            // Description
                            if (cfg.HTMLFieldsToInclude.Contains("Description"))
                            {
                                Data = Data + "    <td>" + m_ResourceManager.GetString("Description") + "</td>" + System.Environment.NewLine;
                            }
                            else
                            {
                                Data = Data + "    <td></td>" + System.Environment.NewLine;
                            }

                            // Interval
                            if (cfg.HTMLFieldsToInclude.Contains("Interval"))
                            {
                                Data = Data + "    <td>" + m_ResourceManager.GetString("Interval") + "</td>" + System.Environment.NewLine;
                            }
                            else
                            {
                                Data = Data + "    <td></td>" + System.Environment.NewLine;
                            }

                            // Alerts
                            if (cfg.HTMLFieldsToInclude.Contains("Alerts"))
                            {
                                Data = Data + "    <td>" + m_ResourceManager.GetString("Alerts") + "</td>" + System.Environment.NewLine;
                            }
                            else
                            {
                                Data = Data + "    <td></td>" + System.Environment.NewLine;
                            }

                            // Status
                            if (cfg.HTMLFieldsToInclude.Contains("Status"))
                            {
                                Data = Data + "    <td>" + m_ResourceManager.GetString("Status") + "</td>" + System.Environment.NewLine;
                            }
                            else
                            {
                                Data = Data + "    <td></td>" + System.Environment.NewLine;
                            }
                            Data = Data + "  </tr>" + System.Environment.NewLine;

                            // Loop through all Resources
                            for (int j = 0; j < server.Resources.Count; j++)
                            {
                                Resource resource = new Resource();
                                resource = (Resource)server.Resources[j];

                                // Deactivated checks get no row, while the caption row above is
                                // written regardless.
                                if (!resource.Deactivated)
                                {
                                    Data = Data + "  <tr class=\"Resource\">" + System.Environment.NewLine;

                                    // Name
                                    if (cfg.HTMLFieldsToInclude.Contains("Name"))
                                    {
                                        Data = Data + "    <td>" + resource.Name + "</td>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        Data = Data + "    <td></td>" + System.Environment.NewLine;
                                    }

                                    // Description
                                    if (cfg.HTMLFieldsToInclude.Contains("Description"))
                                    {
                                        Data = Data + "    <td>" + resource.Description + "</td>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        Data = Data + "    <td></td>" + System.Environment.NewLine;
                                    }

                                    // Interval
                                    if (cfg.HTMLFieldsToInclude.Contains("Interval"))
                                    {
                                        // The interval cell holds the number, a space, then the
                                        // IntervalUnit enum name with every it removed.
                                        Data = Data + "    <td>" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + "</td>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        Data = Data + "    <td></td>" + System.Environment.NewLine;
                                    }

                                    // Alerts
                                    if (cfg.HTMLFieldsToInclude.Contains("Alerts"))
                                    {
                                        Data = Data + "    <td>" + resource.Alerts.ToString() + "</td>" + System.Environment.NewLine;
                                    }
                                    else
                                    {
                                        Data = Data + "    <td></td>" + System.Environment.NewLine;
                                    }

                                    // Status
                                    if (cfg.HTMLFieldsToInclude.Contains("Status"))
                                    {
                                        // Status mapping: empty shows a green dash, OK in any
                                        // letter case shows a green OK (so ok also counts as OK
                                        // here), the localized maintenance text shows orange, and
                                        // anything else shows a red Error. A null Status throws at
                                        // ToUpper, and the outer catch then loses the whole page,
                                        // not just this row.
                                        if (resource.Status.ToUpper() == string.Empty)
                                        {
                                            Data = Data + "    <td class=\"green\">-</td>" + System.Environment.NewLine;
                                        }
                                        else if (resource.Status.ToUpper() == "OK")
                                        {
                                            Data = Data + "    <td class=\"green\">OK</td>" + System.Environment.NewLine;
                                        }
                                        else if (resource.Status == m_ResourceManager.GetString("Maintenance"))
                                        {
                                            // The maintenance match is exact against the current
                                            // UI culture's text, and the cell shows that same
                                            // localized word.
                                            Data = Data + "    <td class=\"orange\">" + m_ResourceManager.GetString("Maintenance") + "</td>" + System.Environment.NewLine;
                                        }
                                        else
                                        {
                                            Data = Data + "    <td class=\"red\">Error</td>" + System.Environment.NewLine;
                                        }
                                    }
                                    else
                                    {
                                        Data = Data + "    <td></td>" + System.Environment.NewLine;
                                    }
                                    Data = Data + "  </tr>" + System.Environment.NewLine;
                                }   // End if (!resource.Deactivated)
                            }   // End for (int j = 0; j < server.Resources.Count; j++)

                            // End of server
                            Data = Data + "  </table>" + System.Environment.NewLine;
                            Data = Data + "  <br/>" + System.Environment.NewLine;
                        }   // End if (!server.Deactivated)

                    }   // End for (...servers.ServerList.Count...)

                    Data = Data + "" + System.Environment.NewLine;

                    // Read footer file if desired
                    if (cfg.HTMLFooterFile != String.Empty && File.Exists(cfg.HTMLFooterFile))
                    {
                        // The footer file's text goes in unchanged, just before the closing body
                        // tag, under the same path rules as the header file.
                        Data = Data + System.IO.File.ReadAllText(cfg.HTMLFooterFile);
                    }

                    Data = Data + "</body>" + System.Environment.NewLine;
                    Data = Data + "</html>" + System.Environment.NewLine;

                    // Check if we should copy the file to a different location
                    if (cfg.HTMLCopyFileTo)
                    {
                        // Create html folder if it doesn't exist yet
                        if (!System.IO.Directory.Exists(cfg.HTMLCopyFileDestination))
                        {
                            System.IO.Directory.CreateDirectory(cfg.HTMLCopyFileDestination);
                        }

                        // A separator is added only when the destination lacks a trailing
                        // backslash, so C:\web and C:\web\ both give C:\web\status.html.
                        string strFile = String.Empty;

                        if (!cfg.HTMLCopyFileDestination.EndsWith("\\"))
                        {
                            strFile = "\\";
                        }
                        strFile = strFile + "status.html";

                        if ( File.Exists (cfg.HTMLCopyFileDestination + strFile) )
                        {
                            File.Delete (cfg.HTMLCopyFileDestination + strFile );
                        }

                        using (StreamWriter sw = System.IO.File.CreateText(cfg.HTMLCopyFileDestination + strFile))
                        {
                            sw.Write(Data);
                        }
                    }

                    // Check if we should FTP upload the file
                    if ( cfg.HTMLFTPUpload )
                    {
                        string sFile = String.Empty;

                        // The upload copy goes to the temp folder under the local application data
                        // directory, which must already exist. In this class only
                        // CreateWebOutputMobile creates it; otherwise CreateText throws and the
                        // outer catch logs the failure.
                        sFile = SICore.GetLocalApplicationDataDirectory() + "temp\\status.html";

                        using (StreamWriter sw = System.IO.File.CreateText(sFile))
                        {
                            sw.Write(Data);
                        }

                        // This uses the HTML FTP settings, which are separate from the mobile and
                        // XML ones.
                        SICore.FTPUploadFile(cfg.HTMLFTPHost, cfg.HTMLFTPUserName, cfg.HTMLFTPPassword, cfg.HTMLFTPPassive, sFile);
                    }
                }
            }
            catch (System.Exception e)
            {
                // If the FTP step fails, a copy already written to the copy destination stays in
                // place.
                SICore.WriteDebugLog("CreateWebOutputHtml - ", e);
            }
        }

        /// <summary>
        /// Builds one XML document with a TIME element and a SERVER element per active server. Each
        /// SERVER holds HOST, DESCRIPTION and a RESOURCES list in which every active check is an
        /// element named after its type, containing only the fields listed in XMLFieldsToInclude.
        /// The output goes to the same two targets as the HTML page, named status.xml.
        /// </summary>
        public void CreateWebOutputXml()
        {
            try
            {
                Config cfg = new Config();

                // Read config
                Servers servers = new Servers();
                servers.Read();

                if (cfg.GenerateXMLPage)
                {
                    // Create xml code
                    String Data = String.Empty;

                    Data = Data + "<?xml version='1.0' encoding='ISO-8859-1'?>" + System.Environment.NewLine;
                    Data = Data + "<MONITORING>" + System.Environment.NewLine;

                    // Time
                    Data = Data  +  "\t<TIME>" + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString()  +  "</TIME>" + System.Environment.NewLine;

                    // Loop through all servers
                    for (int i = 0; i < servers.ServerList.Count; i++)
                    {
                        Server server = new Server();
                        server = (Server)servers.ServerList[i];

                        if (!server.Deactivated)
                        {
                            Data = Data + "\t<SERVER>" + System.Environment.NewLine;
                            // Text values pass through SecurityElement.Escape, which turns angle
                            // brackets, ampersand, quote and apostrophe into entities. A null
                            // value returns null and concatenates as nothing, which gives an empty
                            // element.
                            Data = Data + "\t\t<HOST>" + SecurityElement.Escape(server.Host) + "</HOST>" + System.Environment.NewLine;
                            Data = Data + "\t\t<DESCRIPTION>" + SecurityElement.Escape(server.Description) + "</DESCRIPTION>" + System.Environment.NewLine;
                            Data = Data + "" + System.Environment.NewLine;

                            Data = Data + "\t\t<RESOURCES>" + System.Environment.NewLine;

                            // Loop through all Resources
                            for (int j = 0; j < server.Resources.Count; j++)
                            {
                                Resource resource = new Resource();
                                resource = (Resource)server.Resources[j];

                                // Deactivated checks are left out. For active checks, a field
                                // missing from XMLFieldsToInclude is omitted entirely rather than
                                // written empty as in the HTML table.
                                if (!resource.Deactivated)
                                {
                                    // The element name is the ObjectType enum name with every rt
                                    // removed, then upper-cased, so checks of the same type share
                                    // a tag. The closing tag below is built the same way so that
                                    // the two match.
                                    Data = Data + "\t\t\t<" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + ">" + System.Environment.NewLine;

                                    // Name
                                    if (cfg.XMLFieldsToInclude.Contains("Name"))
                                    {
                                        Data = Data + "\t\t\t  <NAME>" + SecurityElement.Escape(resource.Name) + "</NAME>" + System.Environment.NewLine;
                                    }

                                    // Description
                                    if (cfg.XMLFieldsToInclude.Contains("Description"))
                                    {
                                        Data = Data + "\t\t\t  <DESCRIPTION>" + SecurityElement.Escape(resource.Description) + "</DESCRIPTION>" + System.Environment.NewLine;
                                    }

                                    // Interval
                                    if (cfg.XMLFieldsToInclude.Contains("Interval"))
                                    {
                                        // The same interval text as the HTML table: the number, a
                                        // space and the unit name with every it removed.
                                        Data = Data + "\t\t\t  <INTERVAL>" + resource.Interval.ToString() + " " + resource.IntervalUnit.ToString().Replace("it", "") + "</INTERVAL>" + System.Environment.NewLine;
                                    }

                                    // Alerts
                                    if (cfg.XMLFieldsToInclude.Contains("Alerts"))
                                    {
                                        Data = Data + "\t\t\t  <ALERTS>" + resource.Alerts.ToString() + "</ALERTS>" + System.Environment.NewLine;
                                    }

                                    // Status
                                    if (cfg.XMLFieldsToInclude.Contains("Status"))
                                    {
                                        // Unlike the HTML and mobile output, the status is written
                                        // as stored rather than mapped to OK, maintenance or
                                        // Error.
                                        Data = Data + "\t\t\t  <STATUS>" + SecurityElement.Escape(resource.Status) + "</STATUS>" + System.Environment.NewLine;
                                    }

                                    Data = Data + "\t\t\t</" + resource.ObjectType.ToString().Replace("rt", "").ToUpper() + ">" + System.Environment.NewLine;
                                }   // End if (!resource.Deactivated)
                            }   // End for (int j = 0; j < server.Resources.Count; j++)

                            // End of server
                            Data = Data + "\t\t</RESOURCES>" + System.Environment.NewLine;
                            // A server whose checks are all deactivated still gets a SERVER
                            // element, with an empty RESOURCES list.
                            Data = Data + "\t</SERVER>" + System.Environment.NewLine;
                        }   // End if (!server.Deactivated)

                    }   // End for (int i = 0; i < servers.ServerList.Count; i++)

                    Data = Data + "</MONITORING>" + System.Environment.NewLine;

                    // Check if we should copy the file to a different location
                    if (cfg.XMLCopyFileTo)
                    {
                        // Create xml folder if it doesn't exist yet
                        if (!System.IO.Directory.Exists(cfg.XMLCopyFileDestination))
                        {
                            System.IO.Directory.CreateDirectory(cfg.XMLCopyFileDestination);
                        }

                        string strFile = String.Empty;

                        // Same trailing-backslash handling as for status.html, giving for example
                        // C:\web\status.xml.
                        if (!cfg.XMLCopyFileDestination.EndsWith("\\"))
                        {
                            strFile = "\\";
                        }
                        strFile = strFile + "status.xml";

                        if ( File.Exists (cfg.XMLCopyFileDestination + strFile) )
                        {
                            File.Delete (cfg.XMLCopyFileDestination + strFile );
                        }

                        using (StreamWriter sw = System.IO.File.CreateText(cfg.XMLCopyFileDestination + strFile))
                        {
                            sw.Write(Data);
                        }
                    }

                    // Check if we should FTP upload the file
                    if (cfg.XMLFTPUpload)
                    {
                        string sFile = String.Empty;

                        // Same temp-folder precondition as the HTML upload: the folder must
                        // already exist, or CreateText throws.
                        sFile = SICore.GetLocalApplicationDataDirectory() + "temp\\status.xml";

                        using (StreamWriter sw = System.IO.File.CreateText(sFile))
                        {
                            sw.Write(Data);
                        }

                        SICore.FTPUploadFile(cfg.XMLFTPHost, cfg.XMLFTPUserName, cfg.XMLFTPPassword, cfg.XMLFTPPassive, sFile);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged with the XML prefix. A copy written before a failing upload
                // stays in place.
                SICore.WriteDebugLog("CreateWebOutputXml - ", e);
            }
        }
        #endregion
    }
}
