/*
 * Builds and sends e-mail alerts and recovery messages for a monitored Resource over SMTP, using
 * either the primary or the secondary mail server from Config. Recipients come from GetRecipients,
 * which turns the resource's recipient IDs into addresses for today's weekday. It tries a user
 * lookup first and a group lookup second. Subject and body are filled from text templates under
 * the application data config folder unless Subject or BodyText is set beforehand, so those
 * properties must be assigned before Send or SendRecovery is called. Inside their try blocks, both
 * send methods log any exception and report false.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Collections;

namespace ServerInspector
{
    //------------------------------------------------------------------------------------
    class EMailNotification : Notifications
    {
        /// <summary>
        /// Detail object passed to the constructor. Send casts it to ResourceHTTP when a website
        /// screenshot is attached, so in that case it must be a ResourceHTTP; otherwise the cast
        /// throws and Send returns false.
        /// </summary>
        private object ResourceDetails;

        /// <summary>
        /// Event log entries for the PDF attachment. Send renders them only when AttachEventLogs is
        /// set and the list is non-null and non-empty.
        /// </summary>
        public ArrayList EventLogs;
        /// <summary>
        /// When non-null this text replaces the template body in both send methods. An empty string
        /// is sent as an empty body and does not fall back to the template.
        /// </summary>
        public string BodyText { get; set; }
        /// <summary>
        /// In Send, a null or empty value makes the subject come from the EMailSubject.txt
        /// template; any other value is used verbatim.
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Used only for test messages, where it is the sole To address instead of the resource
        /// recipients.
        /// </summary>
        public string Recipient { get; set; }

        /// <summary>
        /// public constructor
        /// </summary>
        /// <param name="Res"></param>
        /// <param name="Details"></param>
        public EMailNotification(ref Resource Res, object Details)
        {
            // MainObject supplies recipients, description and extra text to the templates, and it
            // receives the FirstEMailNotificationSend flag.
            this.MainObject = Res;
            this.ResourceDetails = Details;
            this.ActionList = new ArrayList();
        }

        /// <summary>
        /// Gets the Subject
        /// </summary>
        private string GetSubjectRecovery()
        {
            // A missing template file throws here, which SendRecovery catches and turns into
            // false.
            StreamReader objReader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates\EMailSubjectRecovery.txt", Encoding.UTF8);
            string sLine = string.Empty;
            string sBody = string.Empty;
            while ((sLine = objReader.ReadLine()) != null)
            {
                // Lines are rejoined with newlines so tags are replaced across the whole text, and
                // every newline is stripped at the end to give a one-line subject. For example,
                // lines 'Recovery:' and '%SERVER%' with server SRV1 give 'Recovery:\nSRV1\n' and
                // then 'Recovery:SRV1'.
                sBody = sBody + sLine + Environment.NewLine;
            }
            objReader.Close();

            // Replace Tags
            sBody = sBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            sBody = sBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            sBody = sBody.Replace("%SERVER%", Server);
            // Unlike GetSubject, the raw RessourceName goes in here rather than the localized
            // name, and there is no %STATUS% tag.
            sBody = sBody.Replace("%RESOURCE%", RessourceName);
            sBody = sBody.Replace("%RESOURCETYPE%", RessourceType);
            sBody = sBody.Replace("%DESCRIPTION%", this.MainObject.Description);
            sBody = sBody.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            return sBody.Replace(Environment.NewLine, string.Empty);
        }

        /// <summary>
        /// Gets the Subject
        /// </summary>
        private string GetSubject()
        {
            // Same template mechanism as GetSubjectRecovery, but it reads EMailSubject.txt,
            // inserts the localized resource name and also fills %STATUS%.
            StreamReader objReader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates\EMailSubject.txt", Encoding.UTF8);
            string sLine = string.Empty;
            string sBody = string.Empty;
            while ((sLine = objReader.ReadLine()) != null)
            {
                // Lines are joined with nothing between them, so a template with lines 'Alarm '
                // and '%SERVER%' becomes 'Alarm SRV1'. The final newline removal therefore only
                // affects newlines that arrive through replaced values such as the description or
                // the extra text.
                sBody = sBody + sLine;
            }
            objReader.Close();

            // Replace Tags
            sBody = sBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            sBody = sBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            sBody = sBody.Replace("%SERVER%", Server);
            sBody = sBody.Replace("%RESOURCE%", GetLocalizedRessourceName(RessourceName, RessourceType));
            sBody = sBody.Replace("%RESOURCETYPE%", RessourceType);
            sBody = sBody.Replace("%DESCRIPTION%", this.MainObject.Description);
            sBody = sBody.Replace("%STATUS%", Status);
            sBody = sBody.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            return sBody.Replace(Environment.NewLine, string.Empty);
        }

        /// <summary>
        /// Gets the E-Mail Recipients depending on the day of week
        /// </summary>
        private string[] GetRecipients()
        {
            string sRecipients = string.Empty;
            // Weekday name passed to the user and group lookups. The if-chain below yields the
            // same English names that DayOfWeek.ToString() gives.
            string sCurDayofWeek = string.Empty;

            // Determine weekday
            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                sCurDayofWeek="Monday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
            {
                sCurDayofWeek = "Tuesday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
            {
                sCurDayofWeek = "Wednesday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
            {
                sCurDayofWeek = "Thursday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                sCurDayofWeek = "Friday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                sCurDayofWeek = "Saturday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
            {
                sCurDayofWeek = "Sunday";
            }

            // Each recipient entry is first resolved as a user ID. A user lookup that returns an
            // empty string leaves just ',', and the entry is then resolved as a group instead.
            for (int i = 0; i < MainObject.Recipients.Count; i++)
            {
                string EMailString = SICore.getUserEMailFromID(MainObject.Recipients[i].ToString(),sCurDayofWeek) + ",";
                
                if (EMailString == ",")
                {
                    EMailString = SICore.getEMailsFromGroup(MainObject.Recipients[i].ToString(),sCurDayofWeek);
                }

                // A user result always ends with the added comma; a group result is appended
                // exactly as returned.
                sRecipients += EMailString;
            }

            // Build array
            char[] delimiters = { ',' };
            string[] sRecipientList = sRecipients.Split(delimiters,StringSplitOptions.RemoveEmptyEntries);

            return sRecipientList;
        }


        /// <summary>
        /// Sends a notification message via E-Mail
        /// Returns True if successfull, False if error
        /// </summary>
        public bool SendRecovery( bool UseFailoverServer)
        {
            SICore.WriteDebugLog("SendRecovery EMail", null);
            string ServerAddress;
            string ServerPort;
            string ServerSenderAddress;
            bool ServerHighPriority;
            bool ServerAuthentication;
            string ServerUserName;
            string ServerPassword;

            try
            {   
                // Get Mailserver data
                Config cfg = new Config();
                // The failover flag selects all secondary server settings; otherwise every setting
                // comes from the primary server, read from a fresh Config.
                if (UseFailoverServer == true)
                {
                    ServerAddress = cfg.SecondaryMailServerHost;
                    ServerPort = cfg.SecondaryMailServerPort;
                    ServerSenderAddress = cfg.SecondaryMailServerSenderAddress;
                    ServerHighPriority = cfg.SecondaryMailServerHighPriority;
                    ServerAuthentication = cfg.SecondaryMailServerUseAuthentication;
                    ServerUserName = cfg.SecondaryMailServerUserName;
                    ServerPassword = cfg.SecondaryMailServerPassword;
                }
                else
                {
                    ServerAddress = cfg.PrimaryMailServerHost;
                    ServerPort = cfg.PrimaryMailServerPort;
                    ServerSenderAddress = cfg.PrimaryMailServerSenderAddress;
                    ServerHighPriority = cfg.PrimaryMailServerHighPriority;
                    ServerAuthentication = cfg.PrimaryMailServerUseAuthentication;
                    ServerUserName = cfg.PrimaryMailServerUserName;
                    ServerPassword = cfg.PrimaryMailServerPassword;
                }

                MailMessage mail = new MailMessage();
                // The sender address also serves as its display name.
                MailAddress from = new MailAddress(ServerSenderAddress, ServerSenderAddress);
                mail.From = from;

                // Add Recipients
                string[] Recipients = GetRecipients();
                foreach (string str in Recipients)
                {
                    // Each address becomes its own To entry. A malformed address makes MailAddress
                    // throw, so nothing is sent and the method returns false.
                    MailAddress addr1 = new MailAddress(str, str);
                    mail.To.Add(addr1);
                }

                // Priority
                if (ServerHighPriority == true)
                {
                    mail.Priority = MailPriority.High;
                }

                // Subject
                mail.SubjectEncoding = Encoding.UTF8;
                if (this.Subject == string.Empty || this.Subject == null)
                {
                    mail.Subject = GetSubjectRecovery();
                }
                else
                {
                    mail.Subject = "RECOVERY";
                }

                // Body
                mail.BodyEncoding = Encoding.UTF8;
                // A null BodyText uses the EMailBodyRecovery.txt template through
                // GetBodyTextRecovery.
                if (this.BodyText == null)
                {
                    mail.Body = GetBodyTextRecovery("EMailBodyRecovery.txt");
                }
                else
                {
                    mail.Body = this.BodyText;
                }

                // Sending
                if (mail.To.Count > 0)
                {
                    SmtpClient smtp = new SmtpClient(ServerAddress);
                    // A null or empty port keeps the SmtpClient default port. A non-numeric value
                    // throws and is reported as false.
                    if (ServerPort != null && ServerPort != string.Empty) { smtp.Port = Convert.ToInt32(ServerPort); }
                    // Credentials are set only when authentication is enabled; otherwise the
                    // client's default credential setting is left as it is.
                    if (ServerAuthentication == true)
                    {
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new NetworkCredential(ServerUserName, ServerPassword);
                    }

                    // Blocking send
                    smtp.Send(mail);
                }
                else
                {
                    // Having no recipients is not an error: nothing is sent and true is returned.
                    return true;
                }

                return true;
            }
            catch (Exception eErr)
            {
                // Failures from template reading through to the SMTP send are logged here and
                // reported as false instead of being thrown.
                SICore.WriteDebugLog("Send EMail Recovery Notification - ", eErr);
                return false;
            }
        } 

        /// <summary>
        /// Sends an alert or, with IsTestMessage, a test message. It returns true when sending is
        /// not allowed. It returns false when the chosen server has an empty host or sender, or
        /// when a step inside the try throws. It returns true after a send, or when there are no
        /// recipients.
        /// </summary>
        public bool Send(bool IsTestMessage, bool UseFailoverServer)
        {
            // Choosing the failover server bypasses the MaySendEMail rule.
            if (MaySendEMail(IsTestMessage) || UseFailoverServer)
            {
                // This recipient lookup runs outside the try and before a test message clears
                // MainObject, so MainObject is read here even for tests. The flag is set before
                // anything is sent, so it stays true even if the send later fails.
                if (GetRecipients().Length > 0)
                {
                    this.MainObject.FirstEMailNotificationSend = true;
                }

                try
                {
                    bool EmailSendResult = false;
                    string AttachmentFileName = string.Empty;

                    string ServerAddress = string.Empty;
                    string ServerPort = string.Empty;
                    string ServerSenderAddress = string.Empty;
                    bool ServerHighPriority = false;
                    bool ServerAuthentication = false;
                    string ServerUserName = string.Empty;
                    string ServerPassword = string.Empty;

                    // Get Mailserver data
                    Config cfg = new Config();
                    if (UseFailoverServer == true)
                    {
                        ServerAddress = cfg.SecondaryMailServerHost;
                        ServerPort = cfg.SecondaryMailServerPort;
                        ServerSenderAddress = cfg.SecondaryMailServerSenderAddress;
                        ServerHighPriority = cfg.SecondaryMailServerHighPriority;
                        ServerAuthentication = cfg.SecondaryMailServerUseAuthentication;
                        ServerUserName = cfg.SecondaryMailServerUserName;
                        ServerPassword = cfg.SecondaryMailServerPassword;
                    }
                    else
                    {
                        ServerAddress = cfg.PrimaryMailServerHost;
                        ServerPort = cfg.PrimaryMailServerPort;
                        ServerSenderAddress = cfg.PrimaryMailServerSenderAddress;
                        ServerHighPriority = cfg.PrimaryMailServerHighPriority;
                        ServerAuthentication = cfg.PrimaryMailServerUseAuthentication;
                        ServerUserName = cfg.PrimaryMailServerUserName;
                        ServerPassword = cfg.PrimaryMailServerPassword;
                    }

                    SmtpClient smtp = new SmtpClient(ServerAddress);
                    // Same port handling as in SendRecovery: empty keeps the default, and
                    // non-numeric throws and ends in false.
                    if (ServerPort != null && ServerPort != string.Empty) { smtp.Port = Convert.ToInt32(ServerPort); }

                    // Stop if there is no valid mail server data
                    if (ServerSenderAddress == string.Empty || ServerAddress == string.Empty)
                    {
                        return false;
                    }

                    MailAddress from = new MailAddress(ServerSenderAddress, ServerSenderAddress);
                    MailMessage mail = new MailMessage();
                    mail.From = from;

                    if (IsTestMessage == true)
                    {
                        // Clearing MainObject selects the test path below, and the notification
                        // loses its resource from then on. Because GetSubject reads MainObject, a
                        // test message needs Subject set; otherwise the exception is caught and
                        // Send returns false.
                        MainObject = null;
                    }

                    if (MainObject == null) // a test message
                    {
                        // A test message goes only to the Recipient property.
                        mail.To.Add(Recipient);
                    }
                    else
                    {
                        // Add Normal Recipients
                        string[] Recipients = GetRecipients();
                        foreach (string str in Recipients)
                        {
                            MailAddress addr1 = new MailAddress(str, str);
                            mail.To.Add(addr1);
                        }
                    }

                    // Priority
                    if (ServerHighPriority == true)
                    {
                        mail.Priority = MailPriority.High;
                    }

                    // Attach Event Logs
                    // **************************
                    if (AttachEventLogs && EventLogs != null)
                    {
                        // The PDF is written to a new temp file name. An empty returned path means
                        // nothing is attached.
                        if (EventLogs.Count > 0)
                        {
                            AttachmentFileName = SICore.GenerateEventLogsPDF(EventLogs, SICore.GetTempFilename("pdf"));
                            if (AttachmentFileName != string.Empty)
                            {
                                mail.Attachments.Add(new System.Net.Mail.Attachment(AttachmentFileName));
                            }
                        }
                    }


                    // Attach Website-Screenshot
                    // **************************
                    if (AttachWebsiteScreenshot == true)
                    {
                        // The screenshot needs the detail object to be a ResourceHTTP, because its
                        // URL is the page to capture.
                        ResourceHTTP Details = (ResourceHTTP)ResourceDetails;
                        AttachmentFileName = SICore.GenerateWebsiteScreenshot(Details.URL, SICore.GetTempFilename("jpg"));
                        // The screenshot is attached only when a non-empty path comes back and
                        // that file exists.
                        if (AttachmentFileName != string.Empty && File.Exists(AttachmentFileName))
                        {
                            mail.Attachments.Add(new System.Net.Mail.Attachment(AttachmentFileName));
                        }
                    }

                    // Subject
                    mail.SubjectEncoding = Encoding.UTF8;
                    if (this.Subject == string.Empty || this.Subject == null)
                    {
                        mail.Subject = GetSubject();
                    }
                    else
                    {
                        mail.Subject = this.Subject;
                    }

                    // Body
                    mail.BodyEncoding = Encoding.UTF8;
                    if (this.BodyText == null)
                    {
                        // A null BodyText uses the EMailBody.txt template through GetBodyText.
                        mail.Body = GetBodyText("EMailBody.txt");
                    }
                    else
                    {
                        mail.Body = this.BodyText;
                    }

                    // Sending
                    if (mail.To.Count > 0)
                    {
                        if (ServerAuthentication == true)
                        {
                            smtp.UseDefaultCredentials = false;
                            smtp.Credentials = new NetworkCredential(ServerUserName, ServerPassword);
                        }

                        // Blocking send
                        smtp.Send(mail);

                        EmailSendResult = true;

                        System.Console.WriteLine("E-Mail notification sent" + Environment.NewLine);
                    }
                    else
                    {
                        System.Console.WriteLine("No e-mail notification recipients for this check" + Environment.NewLine);
                        // Having no recipients counts as success, the same as the send itself.
                        EmailSendResult = true;
                    }

                    return EmailSendResult;
                }
                catch (Exception eErr)
                {
                    SICore.WriteDebugLog("Send EMail Notification - ", eErr);
                    return false;
                }
            }
            else
            {
                // Sending was suppressed by the rules, and this is reported as success.
                return true;
            }
        }
    }
}
