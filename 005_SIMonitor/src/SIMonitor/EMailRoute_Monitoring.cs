/*
 * Tests an e-mail route end to end. It sends a message tagged with a fresh GUID over SMTP, waits,
 * then searches the configured IMAP or POP3 inbox for that tag. Check runs one monitoring pass: it
 * reads and advances the resource's interval counter and writes the status before any test, and
 * runs the test only on the pass where the counter read 1. It then turns the result into status
 * changes, log rows, actions and notifications. The Resource, its route details and the Servers
 * object come from the constructor and are changed in place, so the later WriteStatus calls
 * receive these changes.
 */
using System;
using System.Text;
using ServerInspector;
using System.Collections;

namespace SIMonitor
{
    class EMailRoute_Monitoring : Monitoring
    {


        private ResourceEmailRoute EMailRoute;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        public EMailRoute_Monitoring(Server ServerObject, Resource EMailRouteRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = EMailRouteRes;
            // ResourceDetails[0] must hold a ResourceEmailRoute, or the cast throws
            // InvalidCastException and no monitor is built.
            EMailRoute = (ResourceEmailRoute)EMailRouteRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

 
        /// <summary>
        /// Returns true only when the probe message is found in the inbox. An exception from
        /// sending, connecting or searching is logged and gives false, and a search that finds no
        /// matching header also leaves false.
        /// </summary>
        public bool IsEMailRouteOk()
        {
            bool RetValue = false;
 
            try
            {
                System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient(EMailRoute.SMTPHostname, Convert.ToInt32(EMailRoute.SMTPPort));
                System.Net.Mail.MailAddress from = new System.Net.Mail.MailAddress(EMailRoute.SMTPSender, EMailRoute.SMTPSender);
                System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                string testID = string.Empty;

                // SMTPTimeout is read as minutes, so a value of "2" gives 2 × 60000 = 120000 ms
                // for the send.
                smtpClient.Timeout = (Convert.ToInt32(EMailRoute.SMTPTimeout) * 60000);
                smtpClient.Port = Convert.ToInt32(EMailRoute.SMTPPort);
                message.From = from;
                message.To.Add(EMailRoute.SMTPRecipient);
                message.SubjectEncoding = Encoding.ASCII;

                //Generating test ID
                testID = Guid.NewGuid().ToString();
                // The GUID in the subject is the only thing the inbox search matches on. Each call
                // makes a new one, so an older probe still in the mailbox cannot count as this
                // run's delivery.
                message.Subject = "Server Inspector - " + testID;



                message.Body = "This message is from Server Inspector to check the functionality of your e-mail system.";

               
                // With authentication on, default credentials are switched off so the configured
                // username and password are sent. Without it, the client keeps its default
                // credential settings.
                if (EMailRoute.UseSMTPAuthentication)
                {
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new System.Net.NetworkCredential(
                            EMailRoute.SMTPUsername,
                            EMailRoute.SMTPPassword);
                }
                
                // Send is synchronous. An SMTP failure throws here and ends the method through the
                // catch with false, before any wait.
                smtpClient.Send(message);


                //Waiting
                System.Threading.Thread.Sleep(EMailRoute.MinutesToWait * 60000);

                // After the send, the thread has slept MinutesToWait minutes (5 gives 300000 ms)
                // so delivery can finish. CheckIMAP then picks IMAP over POP3 for the lookup,
                // using Hostname and Port, which are separate from the SMTP host and port.
                if (EMailRoute.CheckIMAP)
                {
                    
                    ActiveUp.Net.Mail.Imap4Client imap = new ActiveUp.Net.Mail.Imap4Client();
                    // UseSSL selects ConnectSsl; otherwise a plain connection is opened on the
                    // same host and port.
                    if (EMailRoute.UseSSL)
                        imap.ConnectSsl(EMailRoute.Hostname, Convert.ToInt32(EMailRoute.Port));
                    else
                        imap.Connect(EMailRoute.Hostname, Convert.ToInt32(EMailRoute.Port));
                    imap.Login(EMailRoute.Username, EMailRoute.Password);

                    //Retrieve Messages
                    ActiveUp.Net.Mail.Mailbox mailbox = imap.SelectMailbox("INBOX");
                    // IMAP message numbers start at 1, so the loop runs from 1 through
                    // MessageCount inclusive. An empty INBOX skips the loop and leaves the result
                    // false.
                    for (int MessageNumber = 1; MessageNumber < mailbox.MessageCount + 1; MessageNumber++)
                    {
                        mailbox.Fetch.MessageObject(MessageNumber);
                        // The GUID is matched as a substring of the whole header text, so it is
                        // found wherever it appears in the headers, the subject included.
                        if (mailbox.Fetch.HeaderString(MessageNumber).Contains(testID))
                        {
                            RetValue = true;
                            // Only the first matching message is deleted, and only when
                            // DeleteMessage is set; the search stops at that first match either
                            // way.
                            if (EMailRoute.DeleteMessage)
                            { 
                                mailbox.DeleteMessage(MessageNumber, true);
                            }
                            break;
                        }
                    }
                    imap.Disconnect();

                }
                else
                {
                   
                    OpenPOP.POP3.POPClient pop = new OpenPOP.POP3.POPClient();

                    // The SSL choice is passed straight to Connect. Timeout is read as seconds, so
                    // "30" becomes 30000 ms.
                    pop.Connect(EMailRoute.Hostname, Convert.ToInt32(EMailRoute.Port), EMailRoute.UseSSL);
                    pop.ReceiveTimeOut = (Convert.ToInt32(EMailRoute.Timeout) * 1000);
                    // With SSL the TRYBOTH authentication method is passed; without SSL the
                    // two-argument Authenticate overload is used.
                    if (EMailRoute.UseSSL)
                        pop.Authenticate(EMailRoute.Username, EMailRoute.Password, OpenPOP.POP3.AuthenticationMethod.TRYBOTH);
                    else
                        pop.Authenticate(EMailRoute.Username, EMailRoute.Password);


                    //Retrieve Messages
                   

                    for (int MessageNumber = 0; MessageNumber < pop.GetMessageCount(); MessageNumber++)
                    {
                        // POP3 numbers messages from 1, so the zero-based loop index is shifted by
                        // one. GetMessageCount is called again on every loop test.
                        pop.GetMessage(MessageNumber + 1, true);
                        if (pop.GetMessage(MessageNumber + 1, true).RawHeader.Contains(testID))
                        {
                            RetValue = true;
                            if (EMailRoute.DeleteMessage)
                            {
                                // Deletion uses the same 1-based number and happens only for the
                                // first match, after which the loop exits.
                                pop.DeleteMessage(MessageNumber + 1);
                            }
                            break;
                        }

                    }
                    pop.Disconnect();
                }

                
            }
            catch (Exception RetExc)
            {
                SICore.WriteDebugLog("IsEMailRouteOk - ", RetExc);
                return false;
            }

            return RetValue;
        }
        /// <summary>
        /// A deactivated resource only has its Deactivated status written, and the interval counter
        /// is left alone. Otherwise the counter value is kept in c and then advanced, and the
        /// resource is written before any test runs.
        /// </summary>
        public void Check()
        {
            Monitoring cMon = new Monitoring();
            if (this.MainObject.Deactivated)
            {
                this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            bool LastEntryError = false;
            // A status that is not "OK", not blank and not Maintenance, with recovery messages
            // enabled, counts as a prior error. Here that only lets the test run outside the
            // allowed schedule; it does not bypass the interval.
            if (this.MainObject.Status != "OK" &&
                this.MainObject.Status.Trim() != string.Empty &&
                this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                this.MainObject.SendRecoveryMessage)
            {
                LastEntryError = true;

            }
            int c = this.GetIntervalCount(MainObject);
            this.UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
            if (c == 1)
            {
                bool Send_Email = true;
                // InhertMaintenance selects the server's day value instead of the resource's own.
                // MonitoringAllowed on that value decides whether this is an allowed monitoring
                // time.
                if (MainObject.InhertMaintenance)
                    Send_Email = SICore.MonitoringAllowed(cMon.GetDayValue(Server));
                else
                    Send_Email = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));

                if (Send_Email || LastEntryError)
                {
                    if (this.IsEMailRouteOk())
                    {
                        SICore.WriteDebugLog("Check: EMail (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool bRec = false;
                        // bRec applies the prior-error test to the status as it stood before being
                        // overwritten with "OK" below. A recovery notification therefore goes out
                        // only when leaving an error state.
                        if (this.MainObject.Status != "OK" &&
                            this.MainObject.Status.Trim() != string.Empty &&
                            this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                            this.MainObject.SendRecoveryMessage)
                        {
                            bRec = true;
                        }

                        this.MainObject.Status = "OK";
                        this.MainObject.Alerts = 0;
                        // The OK log row and the reset of the action and first-notification flags
                        // happen only inside allowed time. A recovery outside it still sets Status
                        // and clears Alerts, and can still send the recovery notice.
                        if (Send_Email)
                        {

                            Log cLog = new Log();
                            cLog.Insert("EMAILROUTE",
                                        MainObject.Name,
                                        MainObject.Id.ToString(),
                                        Server.Host,
                                        "OK",
                                        MainObject.Description,
                                        "",
                                        Server.Description);
                            this.MainObject.ActionsExecuted = false;
                            this.MainObject.FirstEMailNotificationSend = false;
                            this.MainObject.FirstSMSNotificationSend = false;
                        }
                        if (bRec)
                        {
                            Notifications cNoti = new Notifications(Server,
                                                                    "EMailRoute",
                                                                    ref MainObject,
                                                                    EMailRoute,
                                                                    "OK",
                                                                    null,
                                                                    false
                                                                    ,false);
                            cNoti.SendRecoveryNotifications(Server, "EMailRoute", ref MainObject, EMailRoute);
                        }
                    }
                    else
                    {
                        // The counter was advanced before the test, so the count saved in c
                        // tells whether this pass is on the interval.
                        if (c == 1)
                        {
                            SICore.WriteDebugLog("Check: EMail (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Error");
                            // Alerts counts consecutive failures, because a passing test resets it
                            // to 0. TotalAlerts is only ever increased here.
                            this.MainObject.Alerts += 1;
                            this.MainObject.TotalAlerts += 1;
                            Actions cAc = new Actions();
                            ArrayList ActExe = new ArrayList();
                            // Actions run before notifications are built, and the ActExe list
                            // passed to ExecuteActions by ref is then handed to Notifications.
                            cAc.ExecuteActions(ref MainObject, ref ActExe);

                            Notifications cNoti = new Notifications(Server,
                                                                    "EMailRoute",
                                                                    ref MainObject,
                                                                    EMailRoute,
                                                                    "Offline",
                                                                    ActExe,
                                                                    false
                                                                    ,false);
                            cNoti.SendNotifications();
                            Log cLog = new Log();
                            cLog.WriteLogEntryEMailRoute(EMailRoute.SMTPHostname);
                            // The explanation text produced by the notifications object is stored
                            // with the error log row.
                            cLog.Insert("EMAILROUTE",
                                        MainObject.Name,
                                        MainObject.Id.ToString(),
                                        Server.Host,
                                        "Error",
                                        MainObject.Description,
                                        cNoti.GetExplanation(MainObject),
                                        Server.Description);
                        }
                    }

                }
                else
                {
                    // Outside the allowed schedule with no prior error, no test runs and the
                    // status becomes Maintenance.
                    this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Maintenance");
                }
            }
            // Every non-deactivated pass ends here, whether or not a test ran, with the resource
            // written through WriteStatusForRecource.
            MainSrvObject.WriteStatusForRecource(MainObject,false);
        }
    }
}
