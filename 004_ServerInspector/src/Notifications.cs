/*
 * Builds alert and recovery notices about one monitored resource, sends them by e-mail and then
 * SMS, and renders their text from template files. The constructors set the thread's UI language
 * from Config and capture the resource, its untyped detail object, its status and its action
 * results. SendNotifications tries e-mail, retries when a secondary mail host is configured, and
 * then sends the SMS with a flag saying whether e-mail failed. MaySendSMS and MaySendEMail decide
 * from the resource's alert counter whether a notice is due. GetBodyText fills a template with a
 * localized resource name, a type-specific explanation and the action results.
 */
using System;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Management;
using System.IO;
using System.Text;

namespace ServerInspector
{
    /// <summary>
    /// Verwaltet das Absetzen von Benachrichtigungen, die an den Administrator per
    /// E-Mail oder SMS gesendet werden und Informationen über sicherheitsrelevante
    /// Vorfälle auf einem Server enthalten.
    /// </summary>
    public class Notifications
    {
        /// <summary>
        /// Strings fetched through this manager name no culture, so GetString resolves them against
        /// the thread's CurrentUICulture. The constructors set that culture first; without it,
        /// lookups fall back to the neutral resources.
        /// </summary>
        private ResourceManager m_ResourceManager = new ResourceManager("SIMonitor.SIMonitor", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// The two cultures are only ever assigned to the thread's UI culture. CurrentCulture is
        /// left alone, so dates and numbers keep the thread's regional format.
        /// </summary>
        private CultureInfo m_EnglishCulture = new CultureInfo("en-US");
        private CultureInfo m_GermanCulture = new CultureInfo("de-DE");
        private string BodyText = string.Empty;
        /// <summary>
        /// Detail object of the checked resource, stored untyped. GetExplanation casts it to the
        /// concrete type it finds in MainObject.ResourceDetails[0], so the two must be of the same
        /// type.
        /// </summary>
        private Object ResourceDetails;

        /// <summary>
        /// Neither constructor fills this. SendNotifications passes it unchanged as the e-mail's
        /// EventLogs, so a caller must assign it beforehand when logs are to go out.
        /// </summary>
        public ArrayList MatchingEventLogs;
        /// <summary>
        /// Resource under check. Its alert counter and notification flags drive MaySendSMS and
        /// MaySendEMail, and its ResourceDetails[0] decides which explanation GetExplanation
        /// builds.
        /// </summary>
        public Resource MainObject;
        /// <summary>
        /// Result strings for the resource's actions, read by the same index as MainObject.Actions.
        /// Each is checked by prefix, such as PROCESS, and by exact match against a success form
        /// such as PROCESS:OK.
        /// </summary>
        public ArrayList ActionList;

        /// <summary>
        /// Name des Servers, eingehende Benachrichtigung
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// Name der Ressource, zu der eine Benachrichtigung gesendet wird
        /// </summary>
        public string RessourceName { get; set; }

        /// <summary>
        /// Typ der Ressource, zu der eine Benachrichtigung gesendet wird
        /// </summary>
        public string RessourceType { get; set; }

        /// <summary>
        /// Status der Ressource, die geprüft wurde
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Parameter für die Benachrichtigung
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// Legt fest, ob gleichzeitig Websitescreenshots von der URL erzeugt werden,
        /// die mit der Benachrichtigung verschickt werden.
        /// </summary>
        public bool AttachWebsiteScreenshot { get; set; }

        /// <summary>
        /// Legt fest, ob gleichzeitig das Event-Log
        /// beim Absetzen einer Benachrichtigung mitgeschickt wird
        /// </summary>
        public bool AttachEventLogs { get; set; }

        /// <summary>
        /// Initialisiert ein neues Objekt des Typs "Notifications" ohne
        /// Parameterübergabe und setzt die Dokumentsprache auf Deutsch
        /// oder Englisch (abhängig von der Spracheinstellung)
        /// </summary>
        public Notifications()
        {
            Config cfg = new Config();

            // Only AlEnglish selects English; any other language setting gets German. The UI
            // culture belongs to the whole current thread, not to this object, so it stays in
            // force for later lookups on that thread.
            if (cfg.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            { Thread.CurrentThread.CurrentUICulture = m_EnglishCulture; }
            else { Thread.CurrentThread.CurrentUICulture = m_GermanCulture; }
        }

        /// <summary>
        /// Initialisiert ein neues Objekt des Typs "Notifications"
        /// und setzt die Dokumentsprache auf Deutsch oder Englisch (abhängig
        /// von der Spracheinstellung)
        /// </summary>
        public Notifications(Server Srv, string ResType, ref Resource MainObject, Object Details, string Status, ArrayList Actions, 
            bool AttachEventLogs, bool AttachWebsiteScreenshot)
        {
            Config cfg = new Config();

            // This is the same language switch as in the parameterless constructor. It runs before
            // any field is set, so every later GetString call already sees the chosen language.
            if (cfg.GetAppLanguage() == ApplicationLanguage.AlEnglish)
            { Thread.CurrentThread.CurrentUICulture = m_EnglishCulture; }
            else { Thread.CurrentThread.CurrentUICulture = m_GermanCulture; }

            // The resource is stored as given and also supplies RessourceName. Srv contributes
            // only its Host string.
            this.MainObject = MainObject;
            this.Server = Srv.Host;
            this.RessourceName = MainObject.Name;
            this.RessourceType = ResType;
            this.ActionList = Actions;
            // Details is kept untyped here. Its real type must match MainObject.ResourceDetails[0]
            // for GetExplanation's casts to succeed.
            this.ResourceDetails = Details;
            this.Status = Status;
            this.AttachEventLogs = AttachEventLogs;
            this.AttachWebsiteScreenshot = AttachWebsiteScreenshot;
        }

        /// <summary>
        /// Setzt voraus, dass ReturnTrue auf True steht, dass in diesem Fall immer der Rückgabewert True ist.
        /// Im anderen Fall steht die Variable "Alerts" zur Verfügung, die den Wert enthält, wie häufig bereits
        /// ein Fehler in Bezug auf die entsprechende Ressource (Parameter "ResourceName") gemeldet wurde.
        /// </summary>
        /// <returns>Boolean</returns>
        public bool MaySendSMS(bool ReturnTrue)
        {
            // With ReturnTrue set, the resource's counters and flags are not consulted at all.
            if (ReturnTrue == true)
            { return true; }
            else
            {
                // ReturnValue starts false, so any path below that matches no rule refuses the
                // notice.
                bool ReturnValue = false;

                // In single-notification mode only the first alert qualifies. For example, Alerts
                // 1 gives true, while Alerts 2 or later gives false, whatever ChecksToIgnore
                // holds.
                if (this.MainObject.SingleNotification)
                {
                    if (this.MainObject.Alerts == 1)
                    { ReturnValue = true; }
                }
                else
                {
                    // Until the first SMS has been flagged as sent, any alert qualifies. This
                    // method only reads that flag and never updates it.
                    if (!MainObject.FirstSMSNotificationSend)
                    { ReturnValue = true; }
                    else
                    {
                        // Repeat notices go out every ChecksToIgnore alerts. For example, with
                        // ChecksToIgnore = 3 a notice is sent at Alerts 3, 6, 9 and so on, and
                        // never in between; with 0 every alert sends one.
                        if (this.MainObject.ChecksToIgnore == 0 || ((this.MainObject.Alerts % this.MainObject.ChecksToIgnore) == 0))
                        { ReturnValue = true; }
                    }
                }

                return ReturnValue;
            }
        }

        /// <summary>
        /// Setzt voraus, dass ReturnTrue auf True steht, dass in diesem Fall immer der Rückgabewert True ist.
        /// Im anderen Fall steht die Variable "Alerts" zur Verfügung, die den Wert enthält, wie häufig bereits
        /// ein Fehler in Bezug auf die entsprechende Ressource (Parameter "ResourceName") gemeldet wurde.
        /// </summary>
        /// <returns>Boolean</returns>
        public bool MaySendEMail(bool ReturnTrue)
        {
            // This mirrors MaySendSMS but reads FirstEMailNotificationSend. E-mail and SMS can
            // therefore be at different stages for the same resource.
            if (ReturnTrue == true)
            { return true; }
            else
            {
                bool ReturnValue = false;
                if (this.MainObject.SingleNotification)
                {
                    if (this.MainObject.Alerts == 1)
                    { ReturnValue = true; }
                }
                else
                {
                    if (!this.MainObject.FirstEMailNotificationSend)
                    { ReturnValue = true; }
                    else
                    {
                        // The zero test comes first, so the short-circuit never evaluates Alerts %
                        // 0, which would throw DivideByZeroException.
                        if (this.MainObject.ChecksToIgnore == 0 || ((this.MainObject.Alerts % this.MainObject.ChecksToIgnore) == 0))
                        { ReturnValue = true; }
                    }
                }

                return ReturnValue;
            }
        }

        /// <summary>
        /// Sendet alle Benachrichtigungen ab
        /// </summary>
        public void SendNotifications()
        {
            Console.WriteLine("Sending notifications..." + Environment.NewLine);
            // The debug line names host and resource Id, so a send attempt can be matched to its
            // resource in the log.
            SICore.WriteDebugLog("SendNotifications (Host: " + this.Server + ", Id: " + this.MainObject.Id.ToString() + ")", null);

            // Config is consulted here only for the secondary mail server host and the SMS
            // failover switch.
            Config cfg = new Config();

            // The e-mail is built from this instance's state. Its Status comes from
            // MainObject.Status, whereas the SMS below takes this.Status.
            EMailNotification eNotify = new EMailNotification(ref this.MainObject, this.ResourceDetails);
            eNotify.Server = this.Server;
            eNotify.RessourceName = this.MainObject.Name;
            eNotify.RessourceType = this.RessourceType;
            eNotify.Status = this.MainObject.Status;
            eNotify.ResourceDetails = this.ResourceDetails;
            eNotify.ActionList = this.ActionList;
            // EventLogs receives MatchingEventLogs, which holds whatever the caller assigned, or
            // null if nothing was set.
            eNotify.EventLogs = this.MatchingEventLogs;
            
            // The two if/else blocks copy the attachment choices made at construction onto the
            // e-mail.
            if (this.AttachEventLogs)
            { eNotify.AttachEventLogs = true; }
            else { eNotify.AttachEventLogs = false; }

            if (this.AttachWebsiteScreenshot)
            { eNotify.AttachWebsiteScreenshot = true; }
            else { eNotify.AttachWebsiteScreenshot = false; }
            
            // UseFailover becomes true only when every attempted e-mail failed, a secondary host
            // is configured and SMS failover is active.
            bool UseFailover = false;

            // Evaluation short-circuits from left to right. The second Send call, with its second
            // argument true, happens only after the first returned false and a secondary mail host
            // is set. For example, if the first send fails and the host is empty, there is no
            // retry and UseFailover stays false. If the first send fails, the retry fails and
            // FailoverSMSActive is true, UseFailover is true.
            if (eNotify.Send( false, false ) == false && cfg.SecondaryMailServerHost != String.Empty &&
                (eNotify.Send(false, true) == false && cfg.FailoverSMSActive == true))
            { UseFailover = true; }
            
            // The SMS is created and sent whatever the e-mail outcome. UseFailover only tells it
            // that e-mail delivery did not get through.
            SMSNotification sNotify = new SMSNotification(this.MainObject);
            sNotify.Server = this.Server;
            sNotify.RessourceName = this.MainObject.Name;
            sNotify.RessourceType = this.RessourceType;
            sNotify.Status = this.Status;
            sNotify.ResourceDetails = this.ResourceDetails;
            
            // The first argument is false here and true in SendRecoveryNotifications.
            sNotify.Send(false, UseFailover);
        }

        /// <summary>
        /// Sendet die Benachrichtigungen ab, wenn eine Ressource wieder verfügbar ist
        /// </summary>
        public void SendRecoveryNotifications(Server Srv, string ResType, ref Resource MainObject, Object Details)
        {
            // This method reads only its arguments and no instance field. It can therefore run on
            // an instance built with the parameterless constructor.
            SICore.WriteDebugLog("SendRecoveryNotifications (Host: " + Srv.Host + ", Id: " + MainObject.Id.ToString() + ")", null);
            Config cfg = new Config();

            // Nachricht als EMail absetzen
            EMailNotification eNotify = new EMailNotification(ref MainObject, Details);
            eNotify.Server = Srv.Host;
            eNotify.RessourceName = MainObject.Name;
            eNotify.RessourceType = ResType;
            
            bool UseFailover = false;

            // Sende Benachrichtigung mit Failover, falls aktiv
            if (eNotify.SendRecovery(false) == false && 
                cfg.SecondaryMailServerHost != String.Empty && eNotify.SendRecovery(true) == false && cfg.FailoverSMSActive == true)
            { UseFailover = true; }

            
            SMSNotification sNotify = new SMSNotification(MainObject);
            sNotify.Server = Srv.Host;
            sNotify.RessourceName = MainObject.Name;
            sNotify.RessourceType = ResType;

            // This is an exact, case-sensitive match. For any other resource type the SMS status
            // is not set here.
            if (ResType == "Windows Service")
            { sNotify.Status = "Started"; }
            
            // True as the first argument, where SendNotifications passes false.
            sNotify.Send( true, UseFailover );
        }
        
        /// <summary>
        /// Reads the template file for recovery notifications into a string
        /// </summary>
        /// <returns>String</returns>
        public string GetBodyTextRecovery(string TemplateFileName)
        {
            // The template path is built by plain concatenation, so
            // GetLocalApplicationDataDirectory must return a path ending in a separator. A missing
            // template makes the StreamReader constructor throw.
            StreamReader sr = new System.IO.StreamReader(SICore.GetLocalApplicationDataDirectory() + 
                "config\\MessageTemplates\\" + TemplateFileName, System.Text.Encoding.UTF8);

            string line = string.Empty;
            string text = string.Empty;

            // The text is rebuilt line by line, so every line, including the last, ends with
            // Environment.NewLine whatever line endings the file used.
            while ((line = sr.ReadLine()) != null)
            { text = text + line + Environment.NewLine; }

            sr.Close();

            // Date and time are formatted with the thread's CurrentCulture, not with the UI
            // culture chosen in the constructor.
            text = text.Replace("%DATE%", DateTime.Now.ToShortDateString());
            text = text.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            text = text.Replace("%SERVER%", this.Server);
            // %RESOURCE% gets the name as translated by GetLocalizedRessourceName, while
            // %RESOURCETYPE% below gets the type string unchanged.
            text = text.Replace("%RESOURCE%", GetLocalizedRessourceName(this.RessourceName, this.RessourceType));
            text = text.Replace("%RESOURCETYPE%", this.RessourceType);
            text = text.Replace("%DESCRIPTION%", this.MainObject.Description);
            // The explanation is blanked for recoveries. Placeholders not listed here, such as
            // %STATUS% and %ACTIONS%, stay in the text as they stand.
            text = text.Replace("%EXPLANATION%", string.Empty);
            text = text.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            return text;
        }
        
        /// <summary>
        /// Gibt eine Erklärung für das Fehlschlagen einer Ressource an
        /// </summary>
        /// <returns>String</returns>
        public string GetExplanation( Resource res )
        {
            // Each type test below is a separate if, so a later match would overwrite ReturnValue.
            // If no type matches, the empty string is returned.
            string ReturnValue = string.Empty;
            
            // The branches test the type of MainObject.ResourceDetails[0] but cast
            // this.ResourceDetails. The Details object given to the constructor must therefore be
            // of the same type, or the cast throws InvalidCastException.
            if (this.MainObject.ResourceDetails[0] is ResourceFile)
            {
                ResourceFile src = (ResourceFile)this.ResourceDetails;

                bool FileAvailableChecked = false;
                bool FileUnavailableChecked = false;
                bool FileChangedChecked = false;
                bool FileContentChecked = false;

                // A null or empty flag string is replaced by ten '0' characters, so the Substring
                // calls below find a character and every check reads as off. A non-empty string
                // shorter than four characters makes Substring throw.
                if (src.Parameters != null)
                {
                    if (src.Parameters == String.Empty)
                    { src.Parameters = "0000000000"; }
                }
                else { src.Parameters = "0000000000"; }

                // Character positions 0 to 3 select the file checks in the order of the four flags
                // above. Only the character "1" switches one on.
                if (src.Parameters.Substring(0, 1) == "1")
                { FileAvailableChecked = true; }
                else { FileAvailableChecked = false; }

                if (src.Parameters.Substring(1, 1) == "1")
                { FileUnavailableChecked = true; }
                else { FileUnavailableChecked = false; }

                if (src.Parameters.Substring(2, 1) == "1")
                { FileChangedChecked = true; }
                else { FileChangedChecked = false; }

                if (src.Parameters.Substring(3, 1) == "1")
                { FileContentChecked = true; }
                else { FileContentChecked = false; }

                // The file text starts with a line break, and each selected check adds a full line
                // ending in a break. For example, Parameters "1010000000" gives the leading break,
                // the line saying the file exists and the line saying its content changed.
                ReturnValue = Environment.NewLine;

                if (FileAvailableChecked == true)
                {
                    ReturnValue = ReturnValue + m_ResourceManager.GetString("TheFile") + " " +
                        src.Filename + " " + m_ResourceManager.GetString("Exists") + Environment.NewLine;
                }

                if (FileUnavailableChecked == true)
                {
                    ReturnValue = ReturnValue + m_ResourceManager.GetString("TheFile") + " " + 
                        src.Filename + " " + m_ResourceManager.GetString("DoesNotExist") + Environment.NewLine;
                }

                if (FileChangedChecked == true)
                {
                    ReturnValue = ReturnValue + m_ResourceManager.GetString("ContentOfFile") + " " + 
                        src.Filename + " " + m_ResourceManager.GetString("HasChanged") + Environment.NewLine;
                }

                if (FileContentChecked == true)
                {
                    ReturnValue = ReturnValue + m_ResourceManager.GetString("TheFile") + " " + 
                        src.Filename + " " + m_ResourceManager.GetString("ContainsString") + " " + 
                        src.FileString + Environment.NewLine;
                }
            }

            if (this.MainObject.ResourceDetails[0] is ResourceDirectory)
            {
                ResourceDirectory src = (ResourceDirectory)this.ResourceDetails;

                // sDir is the shared prefix of every directory line: the localized directory word
                // plus DirectoryPath.
                string sDir = m_ResourceManager.GetString("TheDir") + " " + src.DirectoryPath;
                
                bool DirAvailableChecked = false;
                bool DirSizeAboveChecked = false;
                bool DirFilesBelowChecked = false;
                bool DirStringChecked = false;
                bool DirChangedChecked = false;
                bool DirFilesOlderThanChecked = false;

                // Same default as in the file branch. Here positions 0 to 5 are read, so a
                // non-empty string needs at least six characters.
                if (src.Parameters != null)
                {
                    if (src.Parameters == String.Empty)
                    { src.Parameters = "0000000000"; }
                }
                else { src.Parameters = "0000000000"; }
                
                // Positions 0 to 5 of the flag string switch the six directory checks in the order
                // of the flags above.
                if (src.Parameters.Substring(0, 1) == "1")
                { DirAvailableChecked = true; }
                else { DirAvailableChecked = false; }
                
                if (src.Parameters.Substring(1, 1) == "1")
                { DirSizeAboveChecked = true; }
                else { DirSizeAboveChecked = false; }
                
                if (src.Parameters.Substring(2, 1) == "1")
                { DirFilesBelowChecked = true; }
                else { DirFilesBelowChecked = false; }
                
                if (src.Parameters.Substring(3, 1) == "1")
                { DirStringChecked = true; }
                else { DirStringChecked = false; }
                
                if (src.Parameters.Substring(4, 1) == "1")
                { DirChangedChecked = true; }
                else { DirChangedChecked = false; }
                
                if (src.Parameters.Substring(5, 1) == "1")
                { DirFilesOlderThanChecked = true; }
                else { DirFilesOlderThanChecked = false; }
                
                
                // Unlike the file branch, lines here are joined. A break is added only when
                // ReturnValue already holds text, so the result neither starts nor ends with one.
                // For example, "110000" yields the exists line, one break, then the next line.
                if (DirAvailableChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    ReturnValue = ReturnValue + sDir + " " +
                        m_ResourceManager.GetString("Exists");
                }

                
                // This flag is reported with AlertFileCount and the ContainsMoreThan wording. The
                // next flag uses AlertSizeAboveValue, its unit and the TotalSize wording.
                if (DirSizeAboveChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    ReturnValue = ReturnValue + sDir + " " + m_ResourceManager.GetString("ContainsMoreThan") + " " +
                        src.AlertFileCount + " " + m_ResourceManager.GetString("Files");
                }

                if (DirFilesBelowChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    ReturnValue = ReturnValue + sDir + " " +
                        m_ResourceManager.GetString("TotalSize") + " " + src.AlertSizeAboveValue + " " + src.AlertSizeAboveUnit + ".";
                }

                if (DirStringChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    // The search string is quoted and followed by a second localized fragment, so
                    // a translation can place words after it.
                    ReturnValue = ReturnValue + sDir + " " + m_ResourceManager.GetString("ContainsFilesString") + " '" +
                        src.AlertString + "'" + m_ResourceManager.GetString("ContainsFilesString2");
                }

                if (DirChangedChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    ReturnValue = ReturnValue + sDir + " " + m_ResourceManager.GetString("ChangedSize");
                }

                if (DirFilesOlderThanChecked == true)
                {
                    if (ReturnValue.Trim() != String.Empty)
                    { ReturnValue = ReturnValue + Environment.NewLine; }

                    // AlertFilesOlderValue is followed by the localized Minutes text.
                    ReturnValue = ReturnValue + sDir + " " + m_ResourceManager.GetString("FilesOlder") + " " +
                        src.AlertFilesOlderValue + " " + m_ResourceManager.GetString("Minutes");
                }
            }

            // IMAP, ISDN, POP3, ping and SMTP resources each get one fixed localized message with
            // no detail values.
            if (this.MainObject.ResourceDetails[0] is ResourceIMAP)
            {
                ReturnValue = m_ResourceManager.GetString("IMAPError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceISDN)
            {
                ReturnValue = m_ResourceManager.GetString("ISDNError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourcePOP3)
            {
                ReturnValue = m_ResourceManager.GetString("POP3Error");
            }
            
            if (this.MainObject.ResourceDetails[0] is ResourcePing)
            {
                ReturnValue = m_ResourceManager.GetString("PingError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceSMTP)
            {
                ReturnValue = m_ResourceManager.GetString("SMTPError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceService)
            {
                ResourceService src = (ResourceService)this.ResourceDetails;
                // The message names the service by ServiceInternalName.
                ReturnValue = m_ResourceManager.GetString("TheService") + " " + src.ServiceInternalName + " " +
                    m_ResourceManager.GetString("NotRunning");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceODBC)
            {
                ResourceODBC src = (ResourceODBC)this.ResourceDetails;
                // The data source is named by its DSN between the two localized fragments.
                ReturnValue = m_ResourceManager.GetString("DataSource") + " " + src.DSN + " " +
                    m_ResourceManager.GetString("ODBCError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceEventLog)
            {
                ResourceEventLog src = (ResourceEventLog)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("EventLogError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceMSSql)
            {
                ResourceMSSql src = (ResourceMSSql)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("MSSQLError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceOracle)
            {
                ResourceOracle src = (ResourceOracle)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("OracleError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceFTP)
            {
                ResourceFTP src = (ResourceFTP)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("FTPError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceScript)
            {
                ResourceScript src = (ResourceScript)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("ScriptError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceEmailRoute)
            {
                ResourceEmailRoute src = (ResourceEmailRoute)this.ResourceDetails;
                // Both hosts are named. For example, SMTPHostname "mx1" and Hostname "srv01" are
                // placed around the RouteTo text, followed by the RouteNoAnwser text.
                ReturnValue = m_ResourceManager.GetString("TheMailRoute") + " " + src.SMTPHostname + " " +
                    m_ResourceManager.GetString("RouteTo") + " " + src.Hostname + " " +
                    m_ResourceManager.GetString("RouteNoAnwser");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceHTTP)
            {
                ResourceHTTP src = (ResourceHTTP)this.ResourceDetails;

                // CheckContentChanges chooses between the changed-content message and the message
                // about the URL itself. Both name src.URL.
                if (src.CheckContentChanges == true)
                {
                    ReturnValue = m_ResourceManager.GetString("TheContent") + " " + src.URL + " " +
                        m_ResourceManager.GetString("HasChanged");
                }
                else
                {
                    ReturnValue = m_ResourceManager.GetString("TheUrl") + " " + src.URL + " " +
                        m_ResourceManager.GetString("TheUrl2");
                }
            }

            if (this.MainObject.ResourceDetails[0] is ResourceTCP)
            {
                ResourceTCP src = (ResourceTCP)this.ResourceDetails;
                // The host comes from this.Server, not from the detail object. For example, Server
                // "srv01" and Port 8080 give "srv01:8080".
                ReturnValue = m_ResourceManager.GetString("ThePortMon") + " " + this.Server + ":" + src.Port.ToString() + 
                    " " + m_ResourceManager.GetString("PortError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceCPU)
            {
                ResourceCPU src = (ResourceCPU)this.ResourceDetails;
                // AverageUsage is followed directly by "%.", so a value of 95 ends the text with
                // "95%.".
                ReturnValue = m_ResourceManager.GetString("CPUError") + " " + src.AverageUsage + "%.";
            }

            if (this.MainObject.ResourceDetails[0] is ResourceSensor)
            {
                ResourceSensor src = (ResourceSensor)this.ResourceDetails;
                // Temperature is followed by SensorError2 with no space between them, so that
                // fragment carries its own spacing.
                ReturnValue = m_ResourceManager.GetString("SensorError") + " " + src.Temperature.ToString() +
                    m_ResourceManager.GetString("SensorError2");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceRAM)
            {
                ResourceRAM src = (ResourceRAM)this.ResourceDetails;
                // FreeMem and FreeMemUnit are appended as stored, separated by a space.
                ReturnValue = m_ResourceManager.GetString("RAMError") + " " + src.FreeMem + " " + src.FreeMemUnit;
            }

            if (this.MainObject.ResourceDetails[0] is ResourceNTP)
            {
                ResourceNTP src = (ResourceNTP)this.ResourceDetails;
                // The NTPError2 text carries [SECONDS] and [MINUTES] tokens. These are replaced by
                // the measured differences before the text is appended after the server name.
                ReturnValue = m_ResourceManager.GetString("NTPError") + " " + this.Server + " " + 
                    m_ResourceManager.GetString("NTPError2").Replace("[SECONDS]", src.DifferenceSeconds.ToString()).
                    Replace("[MINUTES]", src.DifferenceMinutes.ToString());
            }

            if (this.MainObject.ResourceDetails[0] is ResourceExitCode)
            {
                ResourceExitCode src = (ResourceExitCode)this.ResourceDetails;
                
                // CheckExitCode chooses whether the exit code or the captured program output is
                // reported.
                if (src.CheckExitCode == true)
                { ReturnValue = m_ResourceManager.GetString("ExitCodeError") + " " + src.ExitCode.ToString() + "."; }
                else
                { ReturnValue = m_ResourceManager.GetString("OutputError") + " " + src.ExeOutput + "."; }
            }

            if (this.MainObject.ResourceDetails[0] is ResourceSNMP)
            {
                ResourceSNMP src = (ResourceSNMP)this.ResourceDetails;
                
                // OIDOperator values 0 to 7 choose the comparison wording placed between the OID
                // and OIDReferenceValue, and operators 2 and 3 quote the reference. Any other
                // value leaves only the error text and the OID.
                ReturnValue = m_ResourceManager.GetString("OIDError") + " " + src.OID;

                if (src.OIDOperator == 0)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("NotEqualTo") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 1)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("IsEqualTo") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 2)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("DoesNotContain") + " '" + src.OIDReferenceValue + "' " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 3)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("contains") + " '" + src.OIDReferenceValue + "' " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 4)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("IsNotLessThan") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 5)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("IsNotLessOrEqualThan") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 6)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("IsNotGreaterThan") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
                else if (src.OIDOperator == 7)
                { ReturnValue = ReturnValue + " " + m_ResourceManager.GetString("IsNotGreaterOrEqualThan") + " " + src.OIDReferenceValue + " " + m_ResourceManager.GetString("DeviceOffline"); }
            }

            if (this.MainObject.ResourceDetails[0] is ResourcePrinter)
            {
                ResourcePrinter src = (ResourcePrinter)this.ResourceDetails;

                // An empty StatusCode leaves ReturnValue as it was, so no printer text is
                // produced.
                if (src.StatusCode != String.Empty)
                {
                    ReturnValue = m_ResourceManager.GetString("PrinterError") + " ";

                    // Each code is compared as an exact string and appends the text under its key
                    // plus a space. An unlisted code leaves just the PrinterError text.
                    if (src.StatusCode == "12")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("GeneralError") + " "; }
                    if (src.StatusCode == "1279")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("PrinterOffline") + " "; }
                    if (src.StatusCode == "3")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("LowPaper") + " "; }
                    if (src.StatusCode == "5")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("LowToner") + " "; }
                    if (src.StatusCode == "4")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("NoPaper") + " "; }
                    if (src.StatusCode == "6")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("NoToner") + " "; }
                    if (src.StatusCode == "7")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("DoorOpen") + " "; }
                    if (src.StatusCode == "8")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("Jammed") + " "; }
                    if (src.StatusCode == "10")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("ServiceRequested") + " "; }
                    if (src.StatusCode == "11")
                    { ReturnValue = ReturnValue + m_ResourceManager.GetString("OutputBinFull") + " "; }
                    // If the trimmed result ends in a comma, the last two characters are cut. This
                    // relies on the comma being followed by the single space each append adds. For
                    // example, "X, " becomes "X".
                    if (ReturnValue.Trim().EndsWith(","))
                    { ReturnValue = ReturnValue.Substring(0, ReturnValue.Length - 2); }
                }
            }

            if (this.MainObject.ResourceDetails[0] is ResourceMySql)
            {
                ResourceMySql src = (ResourceMySql)this.ResourceDetails;
                ReturnValue = m_ResourceManager.GetString("MySQLError");
            }

            if (this.MainObject.ResourceDetails[0] is ResourceDrive)
            {
                ResourceDrive src = (ResourceDrive)this.ResourceDetails;
                // The message names drive letter, threshold and unit. For example, "C:", 5 and
                // "GB" end the text with "C: " plus the IsBelow text and "5 GB.".
                ReturnValue = m_ResourceManager.GetString("DiskSpaceError") + " " + src.DriveLetter + " " + 
                    m_ResourceManager.GetString("IsBelow") + " " + src.DriveSpace + " " + src.DriveSpaceUnit + ".";
            }

            if (this.MainObject.ResourceDetails[0] is ResourceProcess)
            {
                ResourceProcess src = (ResourceProcess)this.ResourceDetails;
                
                // AlertAtLease chooses the at-least wording ending in Running2. Otherwise the
                // less-than wording ending in Running is used. Both report Instances and
                // ProcessName.
                if (src.AlertAtLease == true)
                {
                    ReturnValue = m_ResourceManager.GetString("AtLeast") + " " + src.Instances + " " +
                        m_ResourceManager.GetString("InstancesOf") + " " + src.ProcessName + " " +
                        m_ResourceManager.GetString("Running2");
                }
                else
                {
                    ReturnValue = m_ResourceManager.GetString("LessThan") + " " + src.Instances + " " +
                        m_ResourceManager.GetString("InstancesOf") + " " + src.ProcessName + " " +
                        m_ResourceManager.GetString("Running");
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// Reads the message text from the file of the alert template into a string variable.
        /// </summary>
        /// <returns>String</returns>
        public string GetBodyText(string TemplateFileName)
        {
            // Loads the template the same way as GetBodyTextRecovery, with the same path rule and
            // line-ending normalisation.
            StreamReader sr = new System.IO.StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\MessageTemplates\\" + TemplateFileName, System.Text.Encoding.UTF8);
            string line = string.Empty;
            string text = string.Empty;

            while ((line = sr.ReadLine()) != null)
            { text = text + line + Environment.NewLine; }

            sr.Close();
            
            // Actions gathers one line per action result, in the order of MainObject.Actions.
            string Actions = string.Empty;

            // The loop starts only when ActionList has entries, but it runs to
            // MainObject.Actions.Count and reads ActionList by the same index. ActionList
            // therefore needs at least that many entries, or indexing throws
            // ArgumentOutOfRangeException.
            if (this.ActionList.Count > 0)
            {
                for (int i = 0; i < this.MainObject.Actions.Count; i++)
                {
                    // The prefix of the result string picks the action kind, and the action at the
                    // same index is cast to the matching Action type. A mismatch makes the cast
                    // throw.
                    if (ActionList[i].ToString().StartsWith("PROCESS"))
                    {
                        Action_Process srcaProc;
                        
                        // Only the exact text "PROCESS:OK" counts as success. Every other string
                        // starting with PROCESS gets the error wording; the same rule holds for
                        // each kind below.
                        if (ActionList[i].ToString() == "PROCESS:OK")
                        {
                            srcaProc = (Action_Process)this.MainObject.Actions[i];

                            // Parameters are printed after the file name only when they are not
                            // empty.
                            if (srcaProc.Parameters != String.Empty)
                            { Actions = Actions + m_ResourceManager.GetString("Action_ProcOK") + " " + srcaProc.Filename + " " + srcaProc.Parameters + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_ProcOK") + " " + srcaProc.Filename + Environment.NewLine; }
                        }
                        else
                        {
                            srcaProc = (Action_Process)this.MainObject.Actions[i];

                            if (srcaProc.Parameters != String.Empty)
                            { Actions = Actions + m_ResourceManager.GetString("Action_ProcError") + " " + srcaProc.Filename + " " + srcaProc.Parameters + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_ProcError") + " " + srcaProc.Filename + Environment.NewLine; }
                        }
                    }

                    if (ActionList[i].ToString().StartsWith("EVENTLOG"))
                    {
                        Action_EventLog srcaEVLOG;
                        
                        if (ActionList[i].ToString() == "EVENTLOG:OK")
                        {
                            srcaEVLOG = (Action_EventLog)this.MainObject.Actions[i];
                            
                            // A non-empty HostName is shown before the log name, joined with " -
                            // ". The log name comes from SICore.GetEventLogNameFromId for the
                            // stored EventLog value.
                            if (srcaEVLOG.HostName != string.Empty)
                            { Actions = Actions + m_ResourceManager.GetString("Action_EventLogOK") + " " + srcaEVLOG.HostName + " - " + SICore.GetEventLogNameFromId(srcaEVLOG.EventLog) + " Event Log" + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_EventLogOK") + " " + SICore.GetEventLogNameFromId(srcaEVLOG.EventLog) + " Event Log" + Environment.NewLine; }
                        }
                        else
                        {
                            srcaEVLOG = (Action_EventLog)this.MainObject.Actions[i];
                            
                            if (srcaEVLOG.HostName != string.Empty)
                            { Actions = Actions + m_ResourceManager.GetString("Action_EventLogError") + " " + srcaEVLOG.HostName + " - " + SICore.GetEventLogNameFromId(srcaEVLOG.EventLog) + " Event Log" + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_EventLogError") + " " + SICore.GetEventLogNameFromId(srcaEVLOG.EventLog) + " Event Log" + Environment.NewLine; }
                        }
                    }

                    if( ActionList[i].ToString().StartsWith( "URL" ) == true )
                    {
                        Action_Url srcaUrl;
                        if( ActionList[i].ToString() == "URL:OK" == true )
                        { 
                            // URL actions add a single line with the localized success or error
                            // text followed by the Url.
                            srcaUrl = (Action_Url)this.MainObject.Actions[i]; 
                            Actions = Actions + m_ResourceManager.GetString("Action_UrlOK") + " " + srcaUrl.Url + Environment.NewLine;
                        }
                        else
                        {
                            srcaUrl = (Action_Url)this.MainObject.Actions[i]; 
                            Actions = Actions + m_ResourceManager.GetString("Action_UrlError") + " " + srcaUrl.Url + Environment.NewLine;
                        }
                    }

                    if( ActionList[i].ToString().StartsWith( "SCRIPT" ) == true )
                    {
                        Action_Script srcaScrpt;
                        if (ActionList[i].ToString() == "SCRIPT:OK"==true)
                        { 
                            srcaScrpt = (Action_Script)this.MainObject.Actions[i]; 
                            // Script actions report the Script value after the success or error
                            // text.
                            Actions = Actions + m_ResourceManager.GetString("Action_ScriptOK") + " " + srcaScrpt.Script + Environment.NewLine;
                        }
                        else
                        {
                            srcaScrpt = (Action_Script)this.MainObject.Actions[i]; 
                            Actions = Actions + m_ResourceManager.GetString("Action_ScriptError") + " " + srcaScrpt.Script + Environment.NewLine;
                        }
                    }

                    if( ActionList[i].ToString().StartsWith( "SERVICE" ) == true )
                    {
                        Action_Service srcaServ;
                        // HostSnippet is reset for each action, so a host name never carries over
                        // to the next one. For example, Hostname "srv01" yields " (srv01)" after
                        // the service name.
                        string HostSnippet = String.Empty;

                        if (ActionList[i].ToString() == "SERVICE:OK")
                        {
                            srcaServ = (Action_Service)this.MainObject.Actions[i];
                            
                            if( srcaServ.Hostname != String.Empty )
                            { HostSnippet = " (" + srcaServ.Hostname + ")"; }
                            
                            // A CtrlType other than START, STOP or RESTART adds no line for this
                            // action.
                            if( srcaServ.CtrlType == "START" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_StartServiceOK") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                            else if( srcaServ.CtrlType == "STOP" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_StopServiceOK") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                            else if( srcaServ.CtrlType == "RESTART" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_RestartServiceOK") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                        }
                        else
                        {
                            srcaServ = (Action_Service)this.MainObject.Actions[i];

                            if (srcaServ.Hostname != String.Empty)
                            { HostSnippet = " (" + srcaServ.Hostname + ")"; }
                            
                            if( srcaServ.CtrlType == "START" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_StartServiceError") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                            else if( srcaServ.CtrlType == "STOP" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_StopServiceError") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                            else if( srcaServ.CtrlType == "RESTART" )
                            { Actions = Actions + m_ResourceManager.GetString("Action_RestartServiceError") + " " + srcaServ.Name + HostSnippet + Environment.NewLine; }
                        }
                    }

                    if (ActionList[i].ToString().StartsWith("COMPUTER"))
                    {
                        Action_Computer srcaComp;

                        if (ActionList[i].ToString() == "COMPUTER:OK")
                        {
                            srcaComp = (Action_Computer)this.MainObject.Actions[i];

                            // Restart chooses the restart wording; otherwise the shutdown wording
                            // is used. Both name srcaComp.Hostname.
                            if (srcaComp.Restart)
                            { Actions = Actions + m_ResourceManager.GetString("Action_RestartComputerOK") + " " + srcaComp.Hostname + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_ShutdownComputerOK") + " " + srcaComp.Hostname + Environment.NewLine; }
                        }
                        else
                        {
                            srcaComp = (Action_Computer)this.MainObject.Actions[i];

                            if( srcaComp.Restart == true )
                            { Actions = Actions + m_ResourceManager.GetString("Action_RestartComputerError") + " " + srcaComp.Hostname + Environment.NewLine; }
                            else { Actions = Actions + m_ResourceManager.GetString("Action_ShutdownComputerError") + " " + srcaComp.Hostname + Environment.NewLine; }
                        }
                    }
                }
            }

            string Explanation = string.Empty;
            // GetExplanation works from MainObject and this.ResourceDetails. Its type rule applies
            // here, so a Details object of another type throws from this call.
            Explanation = GetExplanation(this.MainObject.ResourceDetails[0] as Resource);
            
            // Beyond the recovery set, this fills %STATUS% from this.Status and %ACTIONS% with the
            // collected lines. A template lacking a placeholder simply keeps its text.
            text = text.Replace("%DATE%", DateTime.Now.ToShortDateString());
            text = text.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            text = text.Replace("%SERVER%", this.Server);
            text = text.Replace("%RESOURCE%", GetLocalizedRessourceName(this.RessourceName, this.RessourceType));
            text = text.Replace("%RESOURCETYPE%", this.RessourceType);
            text = text.Replace("%DESCRIPTION%", this.MainObject.Description);
            text = text.Replace("%STATUS%", this.Status);
            text = text.Replace("%EXPLANATION%", Explanation);
            text = text.Replace("%ACTIONS%", Actions);
            text = text.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            return text;
        }

        /// <summary>
        /// Gibt den lokalisierten Ressourcennamen zurück.
        /// </summary>
        /// <returns>String</returns>
        public string GetLocalizedRessourceName(string RessourceName, string RessourceType)
        {
            // The language is read from Config on every call rather than taken from the thread
            // culture set by the constructor.
            Config cfg = new Config();
            string ReturnValue = String.Empty;

            // Only AlGerman takes this branch. The first matching term wins and only that term is
            // replaced, matched case-sensitively. EMAILROUTE is the exception: it is checked on
            // the upper-cased name and replaces the whole name. For example, "Drive C:" becomes
            // "Laufwerk C:".
            if (cfg.GetAppLanguage() == ApplicationLanguage.AlGerman)
            {
                if (RessourceName.ToUpper().Contains("EMAILROUTE"))
                { ReturnValue = "E-Mail Route"; }
                else if (RessourceName.Contains("Drive"))
                { ReturnValue = RessourceName.Replace("Drive", "Laufwerk"); }
                else if (RessourceName.Contains("SENSOR"))
                { ReturnValue = RessourceName.Replace("SENSOR", "Umweltdaten"); }
                else if (RessourceName.Contains("RAM"))
                { ReturnValue = RessourceName.Replace("RAM", "Arbeitsspeicher"); }
                else if (RessourceName.Contains("File"))
                { ReturnValue = RessourceName.Replace("File", "Datei"); }
                else if (RessourceName.Contains("Printer"))
                { ReturnValue = RessourceName.Replace("Printer", "Drucker"); }
                else if (RessourceName.Contains("Process"))
                { ReturnValue = RessourceName.Replace("Process", "Prozess"); }
                else if (RessourceName.Contains("CPU"))
                { ReturnValue = RessourceName.Replace("CPU", "Prozessor"); }
                else if (RessourceName.Contains("Directory"))
                { ReturnValue = RessourceName.Replace("Directory", "Verzeichnis"); }
                else { ReturnValue = RessourceName; }
            }
            else
            {
                // Every language other than German takes this branch, which maps German terms
                // back. For example, "Dienst Spooler" becomes "Service Spooler". Names without a
                // listed term are returned unchanged.
                if (RessourceName.ToUpper().Contains("EMAILROUTE"))
                { ReturnValue = "E-Mail route"; }
                else if (RessourceName.Contains("SENSOR"))
                { ReturnValue = RessourceName.Replace("SENSOR", "Environment data"); }
                else if (RessourceName.Contains("Dienst"))
                { ReturnValue = RessourceName.Replace("Dienst", "Service"); }
                else if (RessourceName.Contains("Prozess"))
                { ReturnValue = RessourceName.Replace("Prozess", "Process"); }
                else if (RessourceName.Contains("Laufwerk"))
                { ReturnValue = RessourceName.Replace("Laufwerk", "Drive"); }
                else if (RessourceName.Contains("Verzeichnis"))
                { ReturnValue = RessourceName.Replace("Verzeichnis", "Directory"); }
                else if (RessourceName.Contains("Datei"))
                { ReturnValue = RessourceName.Replace("Datei", "File"); }
                else { ReturnValue = RessourceName; }
            }

            return ReturnValue;
        }
    }
}
