/*
 * Composes and sends the alert and recovery messages for one monitored resource. A constructor
 * first sets the thread's UI culture from the configured application language. That culture
 * decides the language of every string later read through the resource manager. The detailed
 * constructor also copies the server host, the resource, its type and status, the action results
 * and the attachment flags into fields. MaySend decides from the resource's alert counters whether
 * an alert goes out, and SendNotifications sends email with a retry through a secondary server,
 * then SMS, which it marks as failover when both mail attempts fail. The message text comes from
 * template files whose placeholders GetBodyText and GetBodyTextRecovery fill, using GetExplanation
 * for a per-type explanation and GetLocalizedRessourceName for the display name.
 */
using System;
using System.Text;
using System.Net.Mail;
using System.IO;
using System.Threading;
using Key.Designs.Commons.Monitoring;
using System.Globalization;
using System.Resources;
using System.Collections;

namespace ServerInspector
{
    /// <summary>
    /// Main class for notifications, that sends notifications to recipients.
    /// </summary>
    public class Notifications
    {
        /// <summary>
        /// Reads localized strings from the SIMonitor.SIMonitor resources of the running assembly.
        /// GetString without a culture argument uses the thread's CurrentUICulture, which the
        /// constructors set, so the chosen language applies to every lookup in this class.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// The constructors choose between these two cultures. Any configured language other than
        /// English falls back to the German culture.
        /// </summary>
        private CultureInfo m_EnglishCulture = new CultureInfo("en-US");
        private CultureInfo m_GermanCulture = new CultureInfo("de-DE");               
        private string BodyText = string.Empty;
        /// <summary>
        /// Type-specific details of the monitored resource, passed to the detailed constructor as a
        /// plain object. GetExplanation casts it to the concrete class whose type it found in
        /// MainObject.ResourceDetails, and both send methods hand it to the email and SMS objects.
        /// </summary>
        private Object ResourceDetails;
        /// <summary>
        /// This class never assigns this field. SendNotifications copies whatever it holds at that
        /// moment into the email, and it stays null if nothing sets it.
        /// </summary>
        public ArrayList MatchingEventLogs;
        /// <summary>
        /// The monitored resource. Its counters drive MaySend, its description and extra text fill
        /// the templates, and its action and detail lists are read by GetBodyText and
        /// GetExplanation.
        /// </summary>
        public Resource MainObject;
        /// <summary>
        /// Result strings of the actions that ran, such as PROCESS:OK. GetBodyText pairs them by
        /// index with MainObject.Actions.
        /// </summary>
        public ArrayList ActionList;

        /// <summary>
        /// Host name of the monitored server. It fills %SERVER% and also forms the host part of the
        /// TCP port explanation.
        /// </summary>
        public string Server
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the resource. The templates show it through GetLocalizedRessourceName, not as
        /// stored.
        /// </summary>
        public string RessourceName
        {
            get;
            set;
        }

        public string RessourceType
        {
            get;
            set;
        }

        /// <summary>
        /// Fills %STATUS% in GetBodyText and becomes the SMS status in SendNotifications. The email
        /// there receives MainObject.Status instead.
        /// </summary>
        public string Status
        {
            get;
            set;
        }

        public string Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// SendNotifications copies this flag into the email object.
        /// </summary>
        public bool AttachWebsiteScreenshot
        {
            get;
            set;
        }

        /// <summary>
        /// SendNotifications copies this flag into the email object, next to MatchingEventLogs.
        /// </summary>
        public bool AttachEventLogs
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Notifications()
        {
            // Determine culture (general configuration)
            Config MyConfig = new Config();
            // Only CurrentUICulture is set, and it selects the resource strings. CurrentCulture,
            // which formats the dates and times in the templates, is left as it is. The setting
            // belongs to the calling thread, so it stays in effect for later code on that thread.
            if (MyConfig.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            {
                Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
            }
        }

        /// <summary>
        /// Constructor to specify server, resource, resource type and the status.
        /// </summary>
        /// <param name="Srv">Server</param>
        /// <param name="ResType">Resource type</param>
        /// <param name="MainObject">Resource</param>
        /// <param name="Status">Resource status</param>
        public Notifications(Server Srv, string ResType, ref Resource MainObject, object Details, string Status,
            ArrayList Actions, bool AttachEventLogs, bool AttachWebsiteScreenshot)
        {
            // Determine culture (general configuration)
            Config MyConfig = new Config();
            // Same language choice as the parameterless constructor. It has to happen before any
            // GetString lookup made through this object.
            if (MyConfig.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            {
                Thread.CurrentThread.CurrentUICulture = m_EnglishCulture;
            }
            else
            {
                Thread.CurrentThread.CurrentUICulture = m_GermanCulture;
            }

            // The parameter MainObject hides the field, hence the explicit this. Of the server
            // object only its Host is kept, and RessourceName is taken from the resource's own
            // Name.
            this.MainObject = MainObject;
            this.Server = Srv.Host;
            this.RessourceName = MainObject.Name;
            this.RessourceType = ResType;
            this.ActionList = Actions;
            this.ResourceDetails = Details;
            this.Status = Status;
            this.AttachEventLogs = AttachEventLogs;
            this.AttachWebsiteScreenshot = AttachWebsiteScreenshot;
        }

        /// <summary>
        /// Method returns true, if a notification may be send depending on the resource's properties
        /// </summary>
        /// <returns>Returns false, if no notification shall be send</returns>
        public bool MaySend(bool ReturnTrue)
        {
            // A true argument skips all counter rules, so the caller can force a notification.
            if (ReturnTrue == true)
            {
                return true;
            }

            // In single mode only the first alert qualifies. Alerts equal to 1 gives true, and 2
            // or more gives false.
            bool blnResult = false;
            // Check, if a notification may be send
            if (this.MainObject.SingleNotification == true)
            {
                // Single Notification
                if (this.MainObject.Alerts == 1)
                {
                    blnResult = true;
                }
            }
            else
            {
                // Persistent Notification
                if (this.MainObject.FirstNotificationSend == false)
                {
                    // In persistent mode the first alert goes out as long as FirstNotificationSend
                    // is still false. This method only reads these values and changes none of
                    // them.
                    blnResult = true;
                }
                else
                {
                    // After the first notification, an alert repeats whenever Alerts is a multiple
                    // of ChecksToIgnore. With ChecksToIgnore at 3, alerts 3, 6 and 9 send, and 4,
                    // 5, 7 and 8 do not.
                    if (this.MainObject.Alerts % this.MainObject.ChecksToIgnore == 0)
                    {
                        blnResult = true;
                    }
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Method sends notifications.
        /// </summary>
        public void SendNotifications()
        {
            // Writes a progress line to the console. The method returns nothing, so callers learn
            // nothing about success from it.
            Console.WriteLine("Sending notifications..." + Environment.NewLine);
            // Get some configuration data
            Config MyConfig = new Config();

            // Send Email
            EMailNotification Email = new EMailNotification(ref MainObject, this.ResourceDetails);
            // Copies this object's state into the email. Status comes from MainObject.Status here,
            // while the SMS below uses this.Status, so the two can differ.
            Email.Server = this.Server;
            Email.RessourceName = this.MainObject.Name;
            Email.RessourceType = this.RessourceType;
            Email.Status = this.MainObject.Status;
            Email.ResourceDetails = this.ResourceDetails;
            Email.ActionList = this.ActionList;
            // Still null if MatchingEventLogs was never assigned.
            Email.EventLogs = this.MatchingEventLogs;
            // The two if-blocks only copy the attachment flags one to one.
            if (this.AttachEventLogs == true)
            {
                Email.AttachEventLogs = true;
            }
            else
            {
                Email.AttachEventLogs = false;
            }

            if (this.AttachWebsiteScreenshot == true)
            {
                Email.AttachWebsiteScreenshot = true;
            }
            else
            {
                Email.AttachWebsiteScreenshot = false;
            }

            // Failover SMS required?
            bool blnFailoverSMS = false;

            // Check if mail was sent and if the failover mail server is configured
            if (Email.Send(false, false) == false)
            {
                // Check if a failover mail server has been defined
                if (MyConfig.SecondaryMailServerHost != string.Empty)
                {
                    // Now sent mail with the failover mail server
                    if (Email.Send(false, true) == false)
                    {
                        // Now check if failover sms is activated
                        if (MyConfig.FailoverSMSActive == true)
                        {
                            // Reached only when all of these hold: the first send fails, a
                            // secondary mail host is configured, the retry with true as second
                            // argument fails too, and failover SMS is enabled. With no secondary
                            // host configured, the flag stays false even after a failed send.
                            blnFailoverSMS = true;
                        }
                    }
                }
            }

            // Send SMS
            SMSNotification SMS = new SMSNotification(MainObject);
            // The SMS is sent in every case, after the email attempts. Its second argument says
            // whether this counts as failover for a failed email, and its first argument is false
            // here but true on the recovery path.
            SMS.Server = Server;
            SMS.RessourceName = this.MainObject.Name;
            SMS.RessourceType = this.RessourceType;
            SMS.Status = this.Status;
            SMS.ResourceDetails = this.ResourceDetails;
            SMS.Send(false, blnFailoverSMS);
        }

        /// <summary>
        /// Method sends recovery notifications by email, SMS and ICQ.
        /// </summary>
        public void SendRecoveryNotifications(Server Srv, string ResType, ref Resource MainObject, object Details)
        {
            // Get some configuration data
            Config MyConfig = new Config();

            // Send Email
            EMailNotification Email = new EMailNotification(ref MainObject, Details);
            // In this method MainObject is the ref parameter, not the field. Besides the Details
            // handed to its constructor, the email only gets the host, name and type, and no
            // status, actions or attachment settings.
            Email.Server = Srv.Host;
            Email.RessourceName = MainObject.Name;
            Email.RessourceType = ResType;

            // Failover SMS required?
            bool blnFailoverSMS = false;

            // Check if mail was sent and if the failover mail server is configured
            if (Email.SendRecovery(false) == false)
            {
                // Check if a failover mail server has been defined
                if (MyConfig.SecondaryMailServerHost != string.Empty)
                {
                    // Now sent mail with the failover mail server
                    if (Email.SendRecovery(true) == false)
                    {
                        // Now check if failover sms is activated
                        if (MyConfig.FailoverSMSActive == true)
                        {
                            // Same failover rule as in SendNotifications: SendRecovery is retried
                            // with true only when a secondary host is set, and the flag is raised
                            // only if that retry fails and failover SMS is active.
                            blnFailoverSMS = true;
                        }
                    }
                }
            }

            // Send SMS
            SMSNotification SMS = new SMSNotification(MainObject);
            SMS.Server = Srv.Host;
            SMS.RessourceName = MainObject.Name;
            SMS.RessourceType = ResType;
            // Only a type of exactly Windows Service gives the SMS an explicit Started status. For
            // any other type this method sets no status.
            if (ResType == "Windows Service")
            {
                SMS.Status = "Started";
            }
            // The first argument is true here, where SendNotifications passes false.
            SMS.Send(true, blnFailoverSMS);

            // Send ICQ
            ICQNotification Icq = new ICQNotification(MainObject, Details);
            // The ICQ recovery message goes out after email and SMS, whatever their results, and
            // has no failover handling of its own.
            Icq.Server = Srv.Host;
            Icq.RessourceName = MainObject.Name;
            Icq.RessourceType = ResType;
            Icq.SendRecovery();
        }

        /// <summary>
        /// Builds a recovery body from a UTF-8 template under config\MessageTemplates in the local
        /// application data directory. It reads the fields Server, RessourceName, RessourceType and
        /// MainObject, so these must be set first. It blanks %EXPLANATION% and leaves %STATUS% and
        /// %ACTIONS% as they are.
        /// </summary>
        public string GetBodyTextRecovery(string TemplateFileName)
        {
            // If the template does not exist, the StreamReader constructor throws, and nothing
            // here catches it.
            StreamReader srdReadMessageTemplate = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\" +
                "MessageTemplates\\" + TemplateFileName, System.Text.Encoding.UTF8);
            string strReadLine = string.Empty;
            string strMessageBody = string.Empty;

            // ReadLine strips each line ending and the loop adds Environment.NewLine. Line endings
            // therefore become the platform's, and the body always ends with one, even if the file
            // did not.
            while ((strReadLine = srdReadMessageTemplate.ReadLine()) != null)
            {
                strMessageBody += strReadLine + Environment.NewLine;
            }
            srdReadMessageTemplate.Close();
            // Replace placeholders
            strMessageBody = strMessageBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            // Date and time use the thread's CurrentCulture, not the UI culture chosen in the
            // constructor.
            strMessageBody = strMessageBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            // Replace treats a null value as empty, so a null field simply removes its
            // placeholder. Text inserted by one call is scanned by the later ones, so a
            // description containing %EXTRATEXT% would also receive the extra text.
            strMessageBody = strMessageBody.Replace("%SERVER%", Server);
            strMessageBody = strMessageBody.Replace("%RESOURCE%", GetLocalizedRessourceName(RessourceName, RessourceType));
            strMessageBody = strMessageBody.Replace("%RESOURCETYPE%", RessourceType);
            strMessageBody = strMessageBody.Replace("%DESCRIPTION%", MainObject.Description);
            strMessageBody = strMessageBody.Replace("%EXPLANATION%", string.Empty);
            strMessageBody = strMessageBody.Replace("%EXTRATEXT%", MainObject.ExtraText);

            return strMessageBody;
        }

        /// <summary>
        /// Builds a localized explanation of the failure. The runtime type of
        /// MainObject.ResourceDetails[0] picks the branch, so that list needs a first entry. The
        /// values come from the ResourceDetails field cast to that same type, and the cast throws
        /// if the constructor's Details object has another type. The type checks run in sequence,
        /// and every branch that assigns from the IMAP check on replaces the text, while the file
        /// and directory branches append. If no type matches, the result is empty.
        /// </summary>
        public string GetExplanation(Resource res)
        {
            string error = string.Empty;

            // In the file flag string, the character 1 at positions 0 to 3 enables, in order, the
            // messages built with Exists, DoesNotExist, HasChanged and ContainsString.
            if (MainObject.ResourceDetails[0] is ResourceFile)
            {
                ResourceFile rd = (ResourceFile)ResourceDetails;
                bool chkFileNotExisted = false;
                bool chkFileExisted = false;
                bool chkFileModified = false;
                bool chkFileStringContent = false;

                // A null or empty flag string becomes ten zeros and is written back to the details
                // object. No file message results, and later readers of that object see the zeros.
                // A non-empty string shorter than four characters makes Substring throw.
                if (rd.Parameters != null)
                {
                    if (rd.Parameters == string.Empty)
                    {
                        rd.Parameters = "0000000000";
                    }
                }
                else
                {
                    rd.Parameters = "0000000000";
                }

                // Example: the flags 1010000000 turn on positions 0 and 2 and give two lines, one
                // with the Exists text and one with the HasChanged text.
                if (rd.Parameters.Substring(0, 1) == "1")
                {
                    chkFileNotExisted = true;
                }
                else
                {
                    chkFileNotExisted = false;
                }

                if (rd.Parameters.Substring(1, 1) == "1")
                {
                    chkFileExisted = true;
                }
                else
                {
                    chkFileExisted = false;
                }

                if (rd.Parameters.Substring(2, 1) == "1")
                {
                    chkFileModified = true;
                }
                else
                {
                    chkFileModified = false;
                }

                if (rd.Parameters.Substring(3, 1) == "1")
                {
                    chkFileStringContent = true;
                }
                else
                {
                    chkFileStringContent = false;
                }

                // The file text starts with a line break, and each enabled message adds a line
                // that ends with another one.
                error = Environment.NewLine;

                if (chkFileNotExisted == true)
                {
                    error = error + m_ResourceManager.GetString("TheFile") + " " + rd.Filename + " " + m_ResourceManager.GetString("Exists") +
                    Environment.NewLine;
                }

                if (chkFileExisted == true)
                {
                    error = error + m_ResourceManager.GetString("TheFile") + " " + rd.Filename + " " + m_ResourceManager.GetString("DoesNotExist")
                    + Environment.NewLine;

                }

                if (chkFileModified == true)
                {
                    error = error + m_ResourceManager.GetString("ContentOfFile") + " " + rd.Filename + " " + m_ResourceManager.GetString("HasChanged") +
                    Environment.NewLine;

                }

                if (chkFileStringContent == true)
                {
                    // The searched text FileString follows the ContainsString wording.
                    error = error + m_ResourceManager.GetString("TheFile") + " " + rd.Filename + " " + m_ResourceManager.GetString("ContainsString")
                    + " " + rd.FileString + Environment.NewLine;

                }
            }

            if (MainObject.ResourceDetails[0] is ResourceDirectory)
            {
                ResourceDirectory rd = (ResourceDirectory)ResourceDetails;
                // Every directory message begins with the TheDir text and the directory path.
                string strPath = m_ResourceManager.GetString("TheDir") + " " + rd.DirectoryPath;
                bool chkDirNotExisted = false;
                bool chkMoreThan = false;
                bool chkContainMoreSizeThan = false;
                bool chkStringContent = false;
                bool chkDirChanged = false;
                bool chkFilesOlder = false;

                // Same ten-zero default as for files. Six positions are read here, so a non-empty
                // string shorter than six characters throws.
                if (rd.Parameters != null)
                {
                    if (rd.Parameters == string.Empty)
                    {
                        rd.Parameters = "0000000000";
                    }
                }
                else
                {
                    rd.Parameters = "0000000000";
                }

                // Positions 0 to 5 enable, in order, the messages built with Exists,
                // ContainsMoreThan, TotalSize, ContainsFilesString, ChangedSize and FilesOlder.
                if (rd.Parameters.Substring(0, 1) == "1")
                {
                    chkDirNotExisted = true;
                }
                else
                {
                    chkDirNotExisted = false;
                }

                if (rd.Parameters.Substring(1, 1) == "1")
                {
                    chkMoreThan = true;
                }
                else
                {
                    chkMoreThan = false;
                }

                if (rd.Parameters.Substring(2, 1) == "1")
                {
                    chkContainMoreSizeThan = true;
                }
                else
                {
                    chkContainMoreSizeThan = false;
                }

                if (rd.Parameters.Substring(3, 1) == "1")
                {
                    chkStringContent = true;
                }
                else
                {
                    chkStringContent = false;
                }

                if (rd.Parameters.Substring(4, 1) == "1")
                {
                    chkDirChanged = true;
                }
                else
                {
                    chkDirChanged = false;
                }

                if (rd.Parameters.Substring(5, 1) == "1")
                {
                    chkFilesOlder = true;
                }
                else
                {
                    chkFilesOlder = false;
                }

                if (chkDirNotExisted == true)
                {
                    // A line break is added only when non-blank text is already there, so the
                    // first message has no leading break. With the flags 110000 the result is the
                    // Exists line, one break, then the ContainsMoreThan line with AlertFileCount.
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    error = error + strPath + " " + m_ResourceManager.GetString("Exists");
                }

                if (chkMoreThan == true)
                {
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    // AlertFileCount is placed between the ContainsMoreThan and Files texts.
                    error = error + strPath + " " + m_ResourceManager.GetString("ContainsMoreThan") + " " + rd.AlertFileCount + " " + m_ResourceManager.GetString("Files");
                }

                if (chkContainMoreSizeThan == true)
                {
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    // The size limit is shown as value and unit, followed by a full stop.
                    error = error + strPath + " " + m_ResourceManager.GetString("TotalSize") + " " + rd.AlertSizeAboveValue + " " + rd.AlertSizeAboveUnit + ".";
                }

                if (chkStringContent == true)
                {
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    // The search string is quoted, and ContainsFilesString2 follows the closing
                    // quote with no space.
                    error = error + strPath + " " + m_ResourceManager.GetString("ContainsFilesString") + " '" + rd.AlertString + "'" + m_ResourceManager.GetString("ContainsFilesString2");
                }

                if (chkDirChanged == true)
                {
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    error = error + strPath + " " + m_ResourceManager.GetString("ChangedSize");
                }

                if (chkFilesOlder == true)
                {
                    if (error.Trim() != string.Empty)
                    {
                        error = error + Environment.NewLine;
                    }
                    // The age limit AlertFilesOlderValue is followed by the Minutes text.
                    error = error + strPath + " " + m_ResourceManager.GetString("FilesOlder") + " " + rd.AlertFilesOlderValue + " " + m_ResourceManager.GetString("Minutes");
                }
            }

            if (MainObject.ResourceDetails[0] is ResourceIMAP)
            {
                // From here each branch that assigns replaces the text completely, instead of
                // appending to it.
                error = m_ResourceManager.GetString("IMAPError");
            }
            if (MainObject.ResourceDetails[0] is ResourceISDN)
            {
                error = m_ResourceManager.GetString("ISDNError");
            }
            if (MainObject.ResourceDetails[0] is ResourcePOP3)
            {
                error = m_ResourceManager.GetString("POP3Error");
            }
            if (MainObject.ResourceDetails[0] is ResourcePing)
            {
                error = m_ResourceManager.GetString("PingError");
            }
            if (MainObject.ResourceDetails[0] is ResourceSMTP)
            {
                error = m_ResourceManager.GetString("SMTPError");
            }
            if (MainObject.ResourceDetails[0] is ResourceService)
            {
                ResourceService rs = (ResourceService)ResourceDetails;
                // The service is named by its ServiceInternalName.
                error = m_ResourceManager.GetString("TheService") + " " + rs.ServiceInternalName + " " + m_ResourceManager.GetString("NotRunning");
            }
            if (MainObject.ResourceDetails[0] is ResourceODBC)
            {
                ResourceODBC rs = (ResourceODBC)ResourceDetails;
                // The ODBC text names the data source by its DSN.
                error = m_ResourceManager.GetString("DataSource") + " " + rs.DSN + " " + m_ResourceManager.GetString("ODBCError");
            }
            if (MainObject.ResourceDetails[0] is ResourceEventLog)
            {
                ResourceEventLog rd = (ResourceEventLog)ResourceDetails;
                // For event log, SQL Server, Oracle, FTP, script and MySQL resources the text is
                // one fixed resource string. The cast only requires ResourceDetails to have that
                // type.
                error = m_ResourceManager.GetString("EventLogError");
            }
            if (MainObject.ResourceDetails[0] is ResourceMSSql)
            {
                ResourceMSSql rd = (ResourceMSSql)ResourceDetails;
                error = m_ResourceManager.GetString("MSSQLError");
            }
            if (MainObject.ResourceDetails[0] is ResourceOracle)
            {
                ResourceOracle rd = (ResourceOracle)ResourceDetails;
                error = m_ResourceManager.GetString("OracleError");
            }
            if (MainObject.ResourceDetails[0] is ResourceFTP)
            {
                ResourceFTP rd = (ResourceFTP)ResourceDetails;
                error = m_ResourceManager.GetString("FTPError");
            }
            if (MainObject.ResourceDetails[0] is ResourceScript)
            {
                ResourceScript rd = (ResourceScript)ResourceDetails;
                error = m_ResourceManager.GetString("ScriptError");
            }
            if (MainObject.ResourceDetails[0] is ResourceEmailRoute)
            {
                ResourceEmailRoute rd = (ResourceEmailRoute)ResourceDetails;
                // Names the SMTP host, then the target host the route leads to, then the
                // RouteNoAnwser text.
                error = m_ResourceManager.GetString("TheMailRoute") + " " + rd.SMTPHostname + " " +
                    m_ResourceManager.GetString("RouteTo") + " " + rd.Hostname + " " +
                    m_ResourceManager.GetString("RouteNoAnwser");
            }

            if (MainObject.ResourceDetails[0] is ResourceHTTP)
            {
                ResourceHTTP rd = (ResourceHTTP)ResourceDetails;
                // CheckContentChanges chooses the content-changed wording. Otherwise the URL is
                // placed between TheUrl and TheUrl2.
                if (rd.CheckContentChanges == true)
                {
                    error = m_ResourceManager.GetString("TheContent") + " " + rd.URL + " " + m_ResourceManager.GetString("HasChanged");
                }
                else
                {
                    error = m_ResourceManager.GetString("TheUrl") + " " + rd.URL + " " + m_ResourceManager.GetString("TheUrl2");
                }
            }
            if (MainObject.ResourceDetails[0] is ResourceTCP)
            {
                ResourceTCP rd = (ResourceTCP)ResourceDetails;
                // Uses the Server field, so the text shows host and port, for example web01:80.
                error = m_ResourceManager.GetString("ThePortMon") + " " + Server + ":" +
                    rd.Port.ToString() + " " + m_ResourceManager.GetString("PortError");
            }
            if (MainObject.ResourceDetails[0] is ResourceCPU)
            {
                ResourceCPU rd = (ResourceCPU)ResourceDetails;
                // The measured AverageUsage is followed by a percent sign.
                error = m_ResourceManager.GetString("CPUError") + " " + rd.AverageUsage + "%.";
            }
            if (MainObject.ResourceDetails[0] is ResourceSensor)
            {
                ResourceSensor rd = (ResourceSensor)ResourceDetails;
                // The temperature is followed directly by SensorError2 with no space, then the
                // humidity and a percent sign.
                error = m_ResourceManager.GetString("SensorError") + " " + rd.Temperature.ToString() + m_ResourceManager.GetString("SensorError2") + " " + rd.Humidity + "%.";
            }
            if (MainObject.ResourceDetails[0] is ResourceRAM)
            {
                ResourceRAM rd = (ResourceRAM)ResourceDetails;
                // Free memory is shown with its unit.
                error = m_ResourceManager.GetString("RAMError") + " " + rd.FreeMem + " " + rd.FreeMemUnit;
            }
            if (MainObject.ResourceDetails[0] is ResourceExitCode)
            {
                ResourceExitCode rd = (ResourceExitCode)ResourceDetails;
                if (rd.CheckExitCode == true)
                {
                    // CheckExitCode decides whether the exit code or the program output is
                    // reported.
                    error = m_ResourceManager.GetString("ExitCodeError") + " " + rd.ExitCode.ToString() + ".";
                }
                else
                {
                    error = m_ResourceManager.GetString("OutputError") + " " + rd.ExeOutput + ".";
                }
            }

            if (MainObject.ResourceDetails[0] is ResourceSNMP)
            {
                ResourceSNMP ri = (ResourceSNMP)ResourceDetails;
                // OIDOperator values 0 to 7 each add a comparison phrase, the reference value and
                // the DeviceOffline text, and values 2 and 3 quote the reference value. Any other
                // value leaves only the OIDError text and the OID.
                error = m_ResourceManager.GetString("OIDError") + " " + ri.OID;
                if (ri.OIDOperator == 0)
                {
                    error = error + " " + m_ResourceManager.GetString("NotEqualTo") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }

                if (ri.OIDOperator == 1)
                {
                    error = error + " " + m_ResourceManager.GetString("IsEqualTo") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 2)
                {
                    error = error + " " + m_ResourceManager.GetString("DoesNotContain") + " '" + ri.OIDReferenceValue + "' " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 3)
                {
                    error = error + " " + m_ResourceManager.GetString("contains") + " '" + ri.OIDReferenceValue + "' " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 4)
                {
                    error = error + " " + m_ResourceManager.GetString("IsNotLessThan") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 5)
                {
                    error = error + " " + m_ResourceManager.GetString("IsNotLessOrEqualThan") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 6)
                {
                    error = error + " " + m_ResourceManager.GetString("IsNotGreaterThan") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }
                if (ri.OIDOperator == 7)
                {
                    error = error + " " + m_ResourceManager.GetString("IsNotGreaterOrEqualThan") + " " + ri.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline");
                }
            }




            if (MainObject.ResourceDetails[0] is ResourcePrinter)
            {
                ResourcePrinter rd = (ResourcePrinter)ResourceDetails;
                // An empty StatusCode assigns nothing, so error keeps what earlier branches left.
                // Each listed code appends its own phrase and a space, and an unlisted code leaves
                // only the PrinterError prefix.
                if (rd.StatusCode != string.Empty)
                {
                    error = m_ResourceManager.GetString("PrinterError") + " ";
                    if (rd.StatusCode == "12")
                        error = error + m_ResourceManager.GetString("GeneralError") + " ";
                    if (rd.StatusCode == "1279")
                        error = error + m_ResourceManager.GetString("PrinterOffline") + " ";
                    if (rd.StatusCode == "3")
                        error = error + m_ResourceManager.GetString("LowPaper") + " ";
                    if (rd.StatusCode == "5")
                        error = error + m_ResourceManager.GetString("LowToner") + " ";
                    if (rd.StatusCode == "4")
                        error = error + m_ResourceManager.GetString("NoPaper") + " ";
                    if (rd.StatusCode == "6")
                        error = error + m_ResourceManager.GetString("NoToner") + " ";
                    if (rd.StatusCode == "7")
                        error = error + m_ResourceManager.GetString("DoorOpen") + " ";
                    if (rd.StatusCode == "8")
                        error = error + m_ResourceManager.GetString("Jammed") + " ";
                    if (rd.StatusCode == "10")
                        error = error + m_ResourceManager.GetString("ServiceRequested") + " ";
                    if (rd.StatusCode == "11")
                        error = error + m_ResourceManager.GetString("OutputBinFull") + " ";
                    // When the trimmed text ends with a comma, the last two characters are cut.
                    // Since every append ends in a space, this removes the comma and that space.
                    if (error.Trim().EndsWith(","))
                    {
                        error = error.Substring(0, error.Length - 2);
                    }
                }
            }
            if (MainObject.ResourceDetails[0] is ResourceMySql)
            {
                ResourceMySql rd = (ResourceMySql)ResourceDetails;
                error = m_ResourceManager.GetString("MySQLError");
            }

            if (MainObject.ResourceDetails[0] is ResourceDrive)
            {
                ResourceDrive rd = (ResourceDrive)ResourceDetails;
                // Names the drive letter and the space limit with its unit.
                error = m_ResourceManager.GetString("DiskSpaceError") + " " + rd.DriveLetter + " " + m_ResourceManager.GetString("IsBelow") + " " + rd.DriveSpace + " " + rd.DriveSpaceUnit + ".";
            }

            if (MainObject.ResourceDetails[0] is ResourceProcess)
            {
                ResourceProcess rd = (ResourceProcess)ResourceDetails;
                // AlertAtLease true gives the AtLeast wording with Running2, and false gives
                // LessThan with Running. Both show the instance count and the process name.
                if (rd.AlertAtLease == true)
                {
                    error = m_ResourceManager.GetString("AtLeast") + " " + rd.Instances + " " + m_ResourceManager.GetString("InstancesOf") + " " + rd.ProcessName + " " + m_ResourceManager.GetString("Running2");
                }
                else
                {
                    error = m_ResourceManager.GetString("LessThan") + " " + rd.Instances + " " + m_ResourceManager.GetString("InstancesOf") + " " + rd.ProcessName + " " + m_ResourceManager.GetString("Running");
                }
            }

            return error;
        }


        /// <summary>
        /// Method returns the body text of the mail message depending on a template file.
        /// </summary>
        /// <returns></returns>
        public string GetBodyText(string TemplateFileName)
        {
            // Reads the alert template the same way as GetBodyTextRecovery, then adds the action
            // results, the explanation and the status. It fills every placeholder of the recovery
            // version plus %STATUS% and %ACTIONS%, and its explanation comes from GetExplanation
            // instead of being blank.
            StreamReader srdReadMessageTemplate = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\" +
                "MessageTemplates\\" + TemplateFileName, System.Text.Encoding.UTF8);

            string strReadLine = string.Empty;
            string strMessageBody = string.Empty;

            while ((strReadLine = srdReadMessageTemplate.ReadLine()) != null)
            {
                strMessageBody += strReadLine + Environment.NewLine;
            }
            srdReadMessageTemplate.Close();

            // GET ACTIONS
            string strActions = string.Empty;
            // ActionList must not be null. The loop runs over MainObject.Actions and reads
            // ActionList at the same index, so entry i holds the result of action i, and
            // ActionList needs at least as many entries as there are actions.
            if (this.ActionList.Count > 0)
            {
                for (int i = 0; i < MainObject.Actions.Count; i++)
                {
                    // Each result starts with a prefix naming the kind of action and, on success,
                    // reads prefix:OK. Any other string with that prefix counts as a failure. The
                    // prefix also decides the cast applied to MainObject.Actions[i], which throws
                    // if that action is of another type.
                    if (this.ActionList[i].ToString().StartsWith("PROCESS"))
                    {
                        if (this.ActionList[i].ToString() == "PROCESS:OK")
                        {
                            // Process successfully started
                            Action_Process act = (Action_Process)MainObject.Actions[i];
                            if (act.Parameters != string.Empty)
                            {
                                // The process line shows the file name, and the parameters only
                                // when they are not the empty string.
                                strActions = strActions + m_ResourceManager.GetString("Action_ProcOK") + " " + act.Filename + " " + act.Parameters + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_ProcOK") + " " + act.Filename + Environment.NewLine;
                            }

                        }
                        else
                        {
                            // Process could not be started
                            Action_Process act = (Action_Process)MainObject.Actions[i];
                            if (act.Parameters != string.Empty)
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_ProcError") + " " + act.Filename + " " + act.Parameters + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_ProcError") + " " + act.Filename + Environment.NewLine;
                            }
                        }
                    }

                    if (this.ActionList[i].ToString().StartsWith("EVENTLOG"))
                    {
                        if (this.ActionList[i].ToString() == "EVENTLOG:OK")
                        {
                            // Event Log Write Successfully
                            Action_EventLog act = (Action_EventLog)MainObject.Actions[i];
                            if (act.HostName != string.Empty)
                            {
                                // With a host name the line reads host, a dash, the log name and
                                // Event Log. The log name comes from SICore.GetEventLogNameFromId
                                // applied to EventLogType.
                                strActions = strActions + m_ResourceManager.GetString("Action_EventLogOK") + " " + act.HostName + " - " + SICore.GetEventLogNameFromId(act.EventLogType) + " Event Log" + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_EventLogOK") + " " + SICore.GetEventLogNameFromId(act.EventLogType) + " Event Log" + Environment.NewLine;
                            }

                        }
                        else
                        {
                            // Event Log Write Error
                            Action_EventLog act = (Action_EventLog)MainObject.Actions[i];
                            if (act.HostName != string.Empty)
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_EventLogError") + " " + act.HostName + " - " + SICore.GetEventLogNameFromId(act.EventLogType) + " Event Log" + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_EventLogError") + " " + SICore.GetEventLogNameFromId(act.EventLogType) + " Event Log" + Environment.NewLine;
                            }
                        }
                    }

                    if (this.ActionList[i].ToString().StartsWith("URL"))
                    {
                        // Post URL
                        Action_Url act = (Action_Url)MainObject.Actions[i];
                        // The URL action is cast before the success check, because both outcomes
                        // show act.Url.
                        if (this.ActionList[i].ToString() == "URL:OK")
                        {
                            strActions = strActions + m_ResourceManager.GetString("Action_UrlOK") + " " + act.Url + Environment.NewLine;
                        }
                        else
                        {
                            strActions = strActions + m_ResourceManager.GetString("Action_UrlError") + " " + act.Url + Environment.NewLine;
                        }
                    }

                    if (this.ActionList[i].ToString().StartsWith("SCRIPT"))
                    {
                        if (this.ActionList[i].ToString() == "SCRIPT:OK")
                        {
                            // Script execution
                            Action_Script act = (Action_Script)MainObject.Actions[i];
                            // Success and failure lines both show the script text after the
                            // matching resource string.
                            strActions = strActions + m_ResourceManager.GetString("Action_ScriptOK") + " " + act.Script + Environment.NewLine;
                        }
                        else
                        {
                            Action_Script act = (Action_Script)MainObject.Actions[i];
                            strActions = strActions + m_ResourceManager.GetString("Action_ScriptError") + " " + act.Script + Environment.NewLine;
                        }
                    }

                    if (this.ActionList[i].ToString().StartsWith("SERVICE"))
                    {
                        if (this.ActionList[i].ToString() == "SERVICE:OK")
                        {
                            // Start/Stop service successfully
                            Action_Service act = (Action_Service)MainObject.Actions[i];
                            // A non-empty Hostname is shown in parentheses after the service name.
                            // For example, a service Spooler on host srv2 appears as Spooler
                            // (srv2).
                            string strHost = string.Empty;
                            if (act.Hostname != string.Empty)
                            {
                                strHost = " (" + act.Hostname + ")";
                            }
                            else
                            {
                                strHost = string.Empty;
                            }
                            // CtrlType is matched exactly against START, STOP and RESTART. Any
                            // other value adds no line for this action.
                            if (act.CtrlType == "START")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_StartServiceOK") + " " + act.Name + strHost + Environment.NewLine;
                            }
                            else if (act.CtrlType == "STOP")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_StopServiceOK") + " " + act.Name + strHost + Environment.NewLine;
                            }
                            else if (act.CtrlType == "RESTART")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_RestartServiceOK") + " " + act.Name + strHost + Environment.NewLine;
                            }
                        }
                        else
                        {
                            //Start/Stop Service error
                            Action_Service act = (Action_Service)MainObject.Actions[i];
                            string strHost = string.Empty;
                            if (act.Hostname != string.Empty)
                            {
                                strHost = " (" + act.Hostname + ")";
                            }
                            else
                            {
                                strHost = string.Empty;
                            }
                            // Failure lines use the same CtrlType matching and host suffix as the
                            // success case.
                            if (act.CtrlType == "START")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_StartServiceError") + " " + act.Name + strHost + Environment.NewLine;
                            }
                            else if (act.CtrlType == "STOP")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_StopServiceError") + " " + act.Name + strHost + Environment.NewLine;
                            }
                            else if (act.CtrlType == "RESTART")
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_RestartServiceError") + " " + act.Name + strHost + Environment.NewLine;
                            }
                        }
                    }

                    if (this.ActionList[i].ToString().StartsWith("COMPUTER"))
                    {
                        if (this.ActionList[i].ToString() == "COMPUTER:OK")
                        {
                            //Forced computer shutdown/restart
                            Action_Computer act = (Action_Computer)MainObject.Actions[i];
                            // Restart chooses between the restart and shutdown wording, and the
                            // host name follows.
                            if (act.Restart == true)
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_RestartComputerOK") + " " + act.Hostname + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_ShutdownComputerOK") + " " + act.Hostname + Environment.NewLine;
                            }
                        }
                        else
                        {
                            //Forced computer shutdown/restart failed
                            Action_Computer act = (Action_Computer)MainObject.Actions[i];
                            if (act.Restart == true)
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_RestartComputerError") + " " + act.Hostname + Environment.NewLine;
                            }
                            else
                            {
                                strActions = strActions + m_ResourceManager.GetString("Action_ShutdownComputerError") + " " + act.Hostname + Environment.NewLine;
                            }
                        }
                    }
                }
            }

            string strError = string.Empty;
            // Like GetExplanation itself, this needs MainObject.ResourceDetails to have a first
            // entry.
            strError = this.GetExplanation((MainObject.ResourceDetails[0] as Resource));


            // Replace placeholders
            strMessageBody = strMessageBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            strMessageBody = strMessageBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            strMessageBody = strMessageBody.Replace("%SERVER%", Server);
            strMessageBody = strMessageBody.Replace("%RESOURCE%", GetLocalizedRessourceName(RessourceName, RessourceType));
            strMessageBody = strMessageBody.Replace("%RESOURCETYPE%", RessourceType);
            strMessageBody = strMessageBody.Replace("%DESCRIPTION%", MainObject.Description);
            // %STATUS% takes this.Status, not MainObject.Status.
            strMessageBody = strMessageBody.Replace("%STATUS%", Status);
            // The explanation and action list are inserted unchanged, and every action line
            // already ends with a line break.
            strMessageBody = strMessageBody.Replace("%EXPLANATION%", strError);
            strMessageBody = strMessageBody.Replace("%ACTIONS%", strActions);
            strMessageBody = strMessageBody.Replace("%EXTRATEXT%", MainObject.ExtraText);

            return strMessageBody;
        }

        /// <summary>
        /// Returns the name of a resource in the local language
        /// </summary>
        /// <param name="RessourceName">The english name of the resource</param>
        /// <param name="RessourceType">The type of the resource</param>
        /// <returns>Localized name</returns>
        public string GetLocalizedRessourceName(string RessourceName, string RessourceType)
        {
            // The language is read from a fresh Config, not from the thread culture. In German
            // mode English words in the name are swapped for German ones, otherwise German words
            // for English ones. Only the first rule that matches applies.
            Config AppConfig = new Config();
            string strRetVal = string.Empty;
            if (AppConfig.GetAppLanguage() == ApplicationLanguage.AlGerman)
            {
                // RessourceName must not be null, since the first test calls ToUpper on it.
                // EMAILROUTE matches regardless of case and replaces the whole name. Every other
                // rule is case-sensitive and replaces all occurrences of its one word. Example:
                // Drive C: becomes Laufwerk C:.
                if (RessourceName.ToUpper().Contains("EMAILROUTE")) strRetVal = "E-Mail Route";
                else if (RessourceName.Contains("Drive")) strRetVal = RessourceName.Replace("Drive", "Laufwerk");
                else if (RessourceName.Contains("SENSOR")) strRetVal = RessourceName.Replace("SENSOR", "Umweltdaten");
                else if (RessourceName.Contains("RAM")) strRetVal = RessourceName.Replace("RAM", "Arbeitsspeicher");
                else if (RessourceName.Contains("File")) strRetVal = RessourceName.Replace("File", "Datei");
                else if (RessourceName.Contains("Printer")) strRetVal = RessourceName.Replace("Printer", "Drucker");
                else if (RessourceName.Contains("Process")) strRetVal = RessourceName.Replace("Process", "Prozess");
                else if (RessourceName.Contains("CPU")) strRetVal = RessourceName.Replace("CPU", "Prozessor");
                else if (RessourceName.Contains("Directory")) strRetVal = RessourceName.Replace("Directory", "Verzeichnis");
                else strRetVal = RessourceName;
            }
            else
            {
                // Prozess is tested before Datei, so Datei Prozess becomes Datei Process. Names
                // with no German word, such as Drive C:, are returned unchanged.
                if (RessourceName.ToUpper().Contains("EMAILROUTE")) strRetVal = "E-Mail route";
                else if (RessourceName.Contains("SENSOR")) strRetVal = RessourceName.Replace("SENSOR", "Environment data");
                else if (RessourceName.Contains("Dienst")) strRetVal = RessourceName.Replace("Dienst", "Service");
                else if (RessourceName.Contains("Prozess")) strRetVal = RessourceName.Replace("Prozess", "Process");
                else if (RessourceName.Contains("Laufwerk")) strRetVal = RessourceName.Replace("Laufwerk", "Drive");
                else if (RessourceName.Contains("Verzeichnis")) strRetVal = RessourceName.Replace("Verzeichnis", "Directory");
                else if (RessourceName.Contains("Datei")) strRetVal = RessourceName.Replace("Datei", "File");
                else strRetVal = RessourceName;
            }
            // Names that match no rule are returned exactly as given.
            return strRetVal;
        }




    }
}
