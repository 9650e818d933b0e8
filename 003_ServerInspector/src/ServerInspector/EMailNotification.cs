/*
 * Builds and sends e-mail alerts and recovery notices for a monitored resource over SMTP. Both
 * send methods take primary or secondary mail server settings from a new Config. They then resolve
 * recipient addresses for today's weekday and fill the subject and body from template files with
 * placeholder values. A message goes out only when at least one address was added. Send also
 * checks MaySend, can attach an event-log PDF or a website screenshot, and has a test mode that
 * mails only the Recipient property. Any exception is written to the debug log and returned as
 * false rather than thrown.
 */
using System;
using System.Text;
using System.Net.Mail;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Collections;

namespace ServerInspector
{
    class EMailNotification : Notifications
    {
        #region private members

        /// <summary>
        /// Resource-specific details handed in at construction. Send casts them to ResourceHTTP to
        /// get a URL whenever AttachWebsiteScreenshot is set. Any other type makes that cast throw,
        /// which ends in the catch and a false result.
        /// </summary>
        private object ResourceDetails;

        #endregion private members

        #region public members

        /// <summary>
        /// When not null, this replaces the body template in both send methods. An empty string
        /// still counts as set and produces an empty body.
        /// </summary>
        public string BodyText { get; set; } // for test messages
        /// <summary>
        /// When null or empty, the subject comes from a template. Send uses any other value
        /// verbatim, while SendRecovery then uses the fixed subject RECOVERY.
        /// </summary>
        public string Subject { get; set; } // for test messages
        /// <summary>
        /// Only address used by Send in test mode. It is parsed by MailAddressCollection.Add, so it
        /// must be a well-formed address.
        /// </summary>
        public string Recipient { get; set; } // for test messages
        /// <summary>
        /// Entries that Send renders into a PDF attachment. Null or an empty list means nothing is
        /// attached.
        /// </summary>
        public ArrayList EventLogs;

        /// <summary>
        /// Keeps the resource, its details and a new empty ActionList. The recipient and template
        /// methods read MainObject, so a non-null resource is expected outside test mode.
        /// </summary>
        public EMailNotification(ref Resource Res, object Details)
        {
            this.MainObject = Res;
            this.ResourceDetails = Details;
            this.ActionList = new ArrayList();
        }

        /// <summary>
        /// subject text for recovery notifications
        /// </summary>
        /// <returns>bodytext string</returns>
        private string GetSubjectRecovery()
        {
            // Reads the whole recovery subject template and keeps each line break, so placeholders
            // can be replaced across the full text before the breaks are stripped at the end.
            StreamReader reader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\MessageTemplates\\EMailSubjectRecovery.txt", System.Text.Encoding.UTF8);
            string currentline = string.Empty;
            string returnvalue = string.Empty;
            while ((currentline = reader.ReadLine()) != null)
            {
                returnvalue += currentline + Environment.NewLine;
            }
            reader.Close();


            // Values come from the inherited notification fields and the resource. Unlike
            // GetSubject, this uses the raw RessourceName and does not replace %STATUS%, which
            // would stay literal if the template contains it.
            returnvalue = returnvalue.Replace("%DATE%", DateTime.Now.ToShortDateString());
            returnvalue = returnvalue.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            returnvalue = returnvalue.Replace("%SERVER%", this.Server);
            returnvalue = returnvalue.Replace("%RESOURCE%", this.RessourceName);
            returnvalue = returnvalue.Replace("%RESOURCETYPE%", this.RessourceType);
            returnvalue = returnvalue.Replace("%DESCRIPTION%", this.MainObject.Description);
            returnvalue = returnvalue.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            // A mail subject must be one line, so every newline is removed. For example, lines
            // "Recovered:" and " %SERVER%" with server web01 become "Recovered: web01".
            return returnvalue.Replace(Environment.NewLine, string.Empty);
        }

        private string GetSubject()
        {
            StreamReader reader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\MessageTemplates\\EMailSubject.txt", System.Text.Encoding.UTF8);
            string currentline = string.Empty;
            string returnvalue = string.Empty;
            while ((currentline = reader.ReadLine()) != null)
            {
                // Lines are joined with no separator, so template line breaks disappear here
                // already. For example, "Alert" and " %SERVER%" are read as "Alert %SERVER%".
                returnvalue += currentline;
            }
            reader.Close();

            returnvalue = returnvalue.Replace("%DATE%", DateTime.Now.ToShortDateString());
            returnvalue = returnvalue.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            returnvalue = returnvalue.Replace("%SERVER%", this.Server);
            // Unlike the recovery subject, the resource appears in its localized form, and
            // %STATUS% is filled from Status.
            returnvalue = returnvalue.Replace("%RESOURCE%", this.GetLocalizedRessourceName(RessourceName, RessourceType));
            returnvalue = returnvalue.Replace("%RESOURCETYPE%", this.RessourceType);
            returnvalue = returnvalue.Replace("%DESCRIPTION%", this.MainObject.Description);
            returnvalue = returnvalue.Replace("%STATUS%", this.Status);
            returnvalue = returnvalue.Replace("%EXTRATEXT%", this.MainObject.ExtraText);

            // Only substituted values can still contain newlines at this point; removing them
            // keeps the subject on one line.
            return returnvalue.Replace(Environment.NewLine, string.Empty);
        }
        /// <summary>
        /// extract recipients of given monitoring service
        /// </summary>
        /// <returns>string array containing all service recipients</returns>
        private string[] GetRecipients()
        {
            // Collects comma-terminated address lists for every recipient ID of the resource into
            // one string, then splits it into single addresses.
            string recipients = string.Empty;
            string weekday = string.Empty;
            // The English name of the current weekday is passed with each ID to both address
            // lookups.
            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                weekday = "Monday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
            {
                weekday = "Tuesday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
            {
                weekday = "Wednesday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
            {
                weekday = "Thursday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                weekday = "Friday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                weekday = "Saturday";
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
            {
                weekday = "Sunday";
            }

            // Each ID is first looked up as a user. A bare comma means that lookup returned an
            // empty string, so the ID is resolved as a group instead, and the group result is
            // appended as returned.
            for (int i = 0; i < this.MainObject.Recipients.Count; i++)
            {
                string str = SICore.getUserEMailFromID(MainObject.Recipients[i].ToString(), weekday) + ",";
                if (str == ",")
                {
                    str = SICore.getEMailsFromGroup(MainObject.Recipients[i].ToString(), weekday);
                }
                recipients += str;
            }
            char[] delimiter = { ',' };
            string[] returnvalue = recipients.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            return returnvalue;
        }
        /// <summary>
        /// sends a recovery to all service recipients
        /// uses failover recovery server if failoveserver is set do true
        /// </summary>
        /// <param name="UseFailoverServer">set this to true to use failoverserver settings</param>
        /// <returns>returns true if notifications were sent</returns>
        public bool SendRecovery(bool UseFailoverServer)
        {

            // Config reading, template loading, address parsing and SMTP sending all sit in this
            // one try, so any failure is logged and returned as false.
            try
            {
                bool ReturnValue = false;

                // get config
                Config cfg = new Config();

                string mailserverhost = string.Empty,
                       mailserverport = string.Empty,
                       mailserversenderaddress = string.Empty;

                bool mailserverhighpriority = false;
                bool mailserveruseauthentication = false;

                string mailserverusername = string.Empty,
                       mailserverpassword = string.Empty;

                // The flag picks the whole secondary set of host, port, sender, priority and
                // credentials; this method never switches servers by itself.
                if (UseFailoverServer)
                {
                    mailserverhost = cfg.SecondaryMailServerHost;
                    mailserverport = cfg.SecondaryMailServerPort;
                    mailserversenderaddress = cfg.SecondaryMailServerSenderAddress;
                    mailserverhighpriority = cfg.SecondaryMailServerHighPriority;
                    mailserveruseauthentication = cfg.SecondaryMailServerUseAuthentication;
                    mailserverusername = cfg.SecondaryMailServerUserName;
                    mailserverpassword = cfg.SecondaryMailServerPassword;
                }
                else
                {
                    mailserverhost = cfg.PrimaryMailServerHost;
                    mailserverport = cfg.PrimaryMailServerPort;
                    mailserversenderaddress = cfg.PrimaryMailServerSenderAddress;
                    mailserverhighpriority = cfg.PrimaryMailServerHighPriority;
                    mailserveruseauthentication = cfg.PrimaryMailServerUseAuthentication;
                    mailserverusername = cfg.PrimaryMailServerUserName;
                    mailserverpassword = cfg.PrimaryMailServerPassword;
                }

                // set sender
                MailMessage Message = new MailMessage();
                // The sender address also serves as its display name. There is no empty check
                // here, so an empty or malformed address makes MailAddress throw, and the method
                // returns false.
                MailAddress sender = new MailAddress(mailserversenderaddress, mailserversenderaddress);
                Message.From = sender;


                // set receipients
                string[] recipients = GetRecipients();
                foreach (string receipient in recipients)
                {
                    // An address the MailAddress constructor cannot parse throws, and no message
                    // is sent to anyone.
                    MailAddress Recipient = new MailAddress(receipient, receipient);
                    Message.To.Add(Recipient);
                }

                // set priority
                if (mailserverhighpriority == true)
                {
                    Message.Priority = MailPriority.High;
                }

                // subject
                Message.SubjectEncoding = System.Text.Encoding.UTF8;
                if ((this.Subject == string.Empty) || (this.Subject == null))
                {
                    Message.Subject = this.GetSubjectRecovery();
                }
                else
                {
                    Message.Subject = "RECOVERY";
                }


                // body


                Message.BodyEncoding = System.Text.Encoding.UTF8;
                // Only null selects the recovery body template from EMailBodyRecovery.txt.
                if (this.BodyText == null)
                {
                    Message.Body = this.GetBodyTextRecovery("EMailBodyRecovery.txt");
                }
                else
                {
                    Message.Body = this.BodyText;
                }



                // sent only if there is a recipient, otherwise it throws
                if (Message.To.Count > 0)
                {
                    //create SMTP Client
                    SmtpClient SMTPClient = new SmtpClient(mailserverhost);
                    // With no port configured, SmtpClient keeps its default port. A non-numeric
                    // value makes Convert.ToInt32 throw, so the method returns false.
                    if ((mailserverport != null) && (mailserverport != string.Empty))
                    {
                        SMTPClient.Port = Convert.ToInt32(mailserverport);
                    }

                    // do mail authentication. should be only used in fax integration
                    if (mailserveruseauthentication == true)
                    {
                        // true = use
                        SMTPClient.UseDefaultCredentials = false;
                        // Explicit credentials replace the default ones only when authentication
                        // is switched on for the chosen server.
                        SMTPClient.Credentials = new NetworkCredential(mailserverusername, mailserverpassword);
                    }


                    // send
                    SMTPClient.Send(Message);

                    ReturnValue = true;
                }
                else
                {
                    // Having no recipients is not treated as an error. The method reports true
                    // without contacting the server.
                    ReturnValue = true;
                }

                return ReturnValue;

            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("Send EMail Recovery Notification - ", ex);
                return false;
            }
        }
        /// <summary>
        /// sends email notifications to all service recipients
        /// </summary>
        /// <param name="IsTestMessage">is this a test message?</param>
        /// <returns>returns true if notifications were successfully sent or notifications were not sent because they were not allowed to be sent. false if errors occured</returns>
        public bool Send(bool IsTestMessage, bool UseFailoverServer)
        {
            // Sending goes ahead when MaySend allows this kind of message, or whenever the
            // failover server is requested. Failover calls therefore bypass MaySend.
            if (MaySend(IsTestMessage) || UseFailoverServer == true)
            {
                // The first-notification flag is set as soon as the resource has any recipients,
                // before any sending is tried. It stays set even if sending later fails.
                if (GetRecipients().Length > 0)
                {
                    MainObject.FirstNotificationSend = true; // signal to main process that first notification was sent
                }
                try
                {
                    bool ReturnValue = false;
                    string AttachmentFilename = string.Empty;

                    // get config
                    Config cfg = new Config();

                    string mailserverhost = string.Empty,
                           mailserverport = string.Empty,
                           mailserversenderaddress = string.Empty;

                    bool mailserverhighpriority = false;
                    bool mailserveruseauthentication = false;

                    string mailserverusername = string.Empty,
                           mailserverpassword = string.Empty;

                    if (UseFailoverServer)
                    {
                        mailserverhost = cfg.SecondaryMailServerHost;
                        mailserverport = cfg.SecondaryMailServerPort;
                        mailserversenderaddress = cfg.SecondaryMailServerSenderAddress;
                        mailserverhighpriority = cfg.SecondaryMailServerHighPriority;
                        mailserveruseauthentication = cfg.SecondaryMailServerUseAuthentication;
                        mailserverusername = cfg.SecondaryMailServerUserName;
                        mailserverpassword = cfg.SecondaryMailServerPassword;
                    }
                    else
                    {
                        mailserverhost = cfg.PrimaryMailServerHost;
                        mailserverport = cfg.PrimaryMailServerPort;
                        mailserversenderaddress = cfg.PrimaryMailServerSenderAddress;
                        mailserverhighpriority = cfg.PrimaryMailServerHighPriority;
                        mailserveruseauthentication = cfg.PrimaryMailServerUseAuthentication;
                        mailserverusername = cfg.PrimaryMailServerUserName;
                        mailserverpassword = cfg.PrimaryMailServerPassword;
                    }

                    //create SMTP Client
                    SmtpClient SMTPClient = new SmtpClient(mailserverhost);
                    if ((mailserverport != null) && (mailserverport != string.Empty))
                    {
                        SMTPClient.Port = Convert.ToInt32(mailserverport);
                    }

                    // An empty sender or host gives false before a message is built. Null values
                    // pass this check and fail later in MailAddress, which also gives false.
                    if ((mailserversenderaddress == string.Empty) || (mailserverhost == string.Empty))
                    {
                        return false;
                    }

                    // set sender
                    MailAddress sender = new MailAddress(mailserversenderaddress, mailserversenderaddress);
                    MailMessage Message = new MailMessage();
                    Message.From = sender;

                    // set receipients
                    if (IsTestMessage == true) MainObject = null;
                    if (MainObject == null)
                        Message.To.Add(Recipient);
                    else
                    {
                        string[] Recipients = GetRecipients();
                        foreach (string receipient in Recipients)
                        {
                            MailAddress mailReceipient = new MailAddress(receipient, receipient);
                            Message.To.Add(mailReceipient);
                        }
                    }
                    // set priority
                    if (mailserverhighpriority == true)
                    {
                        Message.Priority = MailPriority.High;
                    }


                    // attach file
                    if ((this.AttachEventLogs == true) && (this.EventLogs != null) && (this.EventLogs.Count > 0))
                    {
                        // An empty path from the PDF generator means no file was produced, so
                        // nothing is attached. AttachmentFilename is reused for the screenshot
                        // below.
                        AttachmentFilename = SICore.GenerateEventLogsPDF(this.EventLogs, SICore.GetTempFilename("pdf"));
                        if (AttachmentFilename != string.Empty)
                        {
                            Message.Attachments.Add(new Attachment(AttachmentFilename));
                        }
                    }

                    // attach file
                    if (this.AttachWebsiteScreenshot == true)
                    {
                        // The screenshot is attached only when a path comes back and the file
                        // exists on disk.
                        ResourceHTTP HTTPResource = (ResourceHTTP)this.ResourceDetails;
                        AttachmentFilename = SICore.GenerateWebsiteScreenshot(HTTPResource.URL, SICore.GetTempFilename("jpg"));
                        if ((AttachmentFilename != string.Empty) && (File.Exists(AttachmentFilename)))
                        {
                            Message.Attachments.Add(new Attachment(AttachmentFilename));
                        }
                    }

                    // subject
                    Message.SubjectEncoding = System.Text.Encoding.UTF8;
                    if ((this.Subject == string.Empty) || (this.Subject == null))
                    {
                        Message.Subject = this.GetSubject();
                    }
                    else
                    {
                        Message.Subject = this.Subject;
                    }


                    // body
                    Message.BodyEncoding = System.Text.Encoding.UTF8;
                    // As in SendRecovery, only null selects the template, here EMailBody.txt.
                    if (this.BodyText == null)
                    {
                        Message.Body = this.GetBodyText("EMailBody.txt");
                    }
                    else
                    {
                        Message.Body = this.BodyText;
                    }



                    // sent only if there is a recipient, otherwise it throws
                    if (Message.To.Count > 0)
                    {
                        // do mail authentication. should be only used in fax integration
                        if (mailserveruseauthentication == true)
                        {
                            // true = use
                            SMTPClient.UseDefaultCredentials = false;
                            SMTPClient.Credentials = new NetworkCredential(mailserverusername, mailserverpassword);
                        }
                        // send
                        SMTPClient.Send(Message);
                        ReturnValue = true;
                        Console.WriteLine("E-Mail notification sent" + Environment.NewLine);
                    }
                    else
                    {
                        Console.WriteLine("No e-mail notification recipients for this check" + Environment.NewLine);
                        // Having no recipients still counts as success, in line with the return
                        // contract in the summary.
                        ReturnValue = true;
                    }
                    return ReturnValue;
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Send EMail Notification - ", ex);
                    return false;
                }
            }
            else
            {
                // Not being allowed to send counts as success, so callers see false only for real
                // errors.
                return true;
            }
        }

        #endregion public members
    }
}
