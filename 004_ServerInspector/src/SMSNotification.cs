/*
 * Sends SMS alerts and recovery texts for a monitored Resource, either through a GSM modem or
 * through the Clickatell HTTP API, as chosen by Config.SMSType. Send resolves phone numbers for
 * today's weekday, can add the configured failover number, and sends to each number separately.
 * The text comes from the SMSBody or SMSBodyRecovery template. Modem work is serialized by a named
 * global mutex: each modem call starts a Comm2IP instance for the configured COM port on loopback
 * port 12000, connects an SMSLib IPModemGateway to that port, does its work and stops both.
 * CheckGSMDevice uses the same setup to report the modem's model and signal level.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Data.SqlClient;
using System.Threading;
using org.smslib;
using org.smslib.modem;
using Comm2IP;

namespace ServerInspector
{
    //------------------------------------------------------------------------------------
    class SMSNotification : Notifications
    {
        /// <summary>
        /// The Global\ name makes this mutex shared across all sessions on the machine, so only one
        /// modem call, in any process, uses the COM port at a time. It is created unowned.
        /// </summary>
        private static Mutex MutexComPort = new Mutex(false, @"Global\ServerInspectorComPortMutex");

        private string BodyText = string.Empty;
        

        /// <summary>
        /// public constructor
        /// </summary>
        /// <param name="ResObject"></param>
        public SMSNotification(Resource ResObject)
        {
            this.MainObject = ResObject;
        }

        /// <summary>
        /// Gets the Body Text for Recovery
        /// </summary>
        private string GetBodyTextRecovery()
        {
            // Recovery template lines are joined with CRLF so the line breaks stay in the SMS
            // text. Unlike GetBodyText, this template has no %STATUS%, %EXTRATEXT% or
            // %EXPLANATION% tags.
            StreamReader objReader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates\SMSBodyRecovery.txt", Encoding.UTF8);
            string sLine = string.Empty;
            string sBody = string.Empty;
            while ((sLine = objReader.ReadLine()) != null)
            {
                sBody = sBody + sLine + "\r\n";
            }
            objReader.Close();

            // Replace Tags
            sBody = sBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            sBody = sBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            sBody = sBody.Replace("%SERVER%", Server);
            sBody = sBody.Replace("%RESOURCE%", GetLocalizedRessourceName(RessourceName, RessourceType));
            sBody = sBody.Replace("%RESOURCETYPE%", this.RessourceType);
            sBody = sBody.Replace("%DESCRIPTION%", this.MainObject.Description);
            return sBody;
        }


        

        /// <summary>
        /// Gets the Body Text
        /// </summary>
        private string GetBodyText()
        {
            // Reads the normal alert template. A missing file throws; SendGSMModem and
            // SendClickatell catch this and report false.
            StreamReader objReader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + @"config\MessageTemplates\SMSBody.txt", Encoding.UTF8);
            string sLine = string.Empty;
            string sBody = string.Empty;
            while ((sLine = objReader.ReadLine()) != null)
            {
                sBody = sBody + sLine + "\r\n";
            }
            objReader.Close();

            // Replace Tags
            sBody = sBody.Replace("%DATE%", DateTime.Now.ToShortDateString());
            sBody = sBody.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            sBody = sBody.Replace("%SERVER%", Server);
            sBody = sBody.Replace("%RESOURCE%", GetLocalizedRessourceName(RessourceName, RessourceType));
            sBody = sBody.Replace("%RESOURCETYPE%", RessourceType);
            sBody = sBody.Replace("%EXTRATEXT%", this.MainObject.ExtraText);
            sBody = sBody.Replace("%DESCRIPTION%", this.MainObject.Description);
            sBody = sBody.Replace("%STATUS%", Status);
            // %EXPLANATION% is always filled with the fixed text n/a.
            sBody = sBody.Replace("%EXPLANATION%", "n/a");
            return sBody;
        }

        


        /// <summary>
        /// Returns the cell phone numbers of the rcipients depending on the day of week
        /// </summary>
        private string[] GetRecipients(bool AddFailoverRecipient)
        {
            string sRecipients = string.Empty;
            // Weekday name for the lookups, built the same way as in the e-mail recipients code.
            string sCurDayofWeek = string.Empty;

            // Determine Current Day in Week
            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                sCurDayofWeek = "Monday";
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

            // Get Recipients
            for (int i = 0; i < MainObject.Recipients.Count; i++)
            {
                // Same user-then-group resolution as for e-mail, but using the SMS lookups. An
                // empty user result leaves only ',' and switches to the group lookup.
                string EMailString = SICore.getUserSMSFromID(MainObject.Recipients[i].ToString(), sCurDayofWeek) + ",";

                if (EMailString == ",")
                {
                    EMailString = SICore.getSMSFromGroup(MainObject.Recipients[i].ToString(),sCurDayofWeek);
                }

                sRecipients += EMailString;
            }

            // Check whether failover recipients available and add it to the list
            if (AddFailoverRecipient)
            {
                Config ConfigFile = new Config();
                sRecipients += ConfigFile.FailoverSMSRecipient;
            }

            // Create Array of recipients
            char[] delimiters = { ',' };
            // Blank pieces are removed; no recipients and no failover number give an empty array.
            string[] sRecipientList = sRecipients.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            
            return sRecipientList;
        }

        /// <summary>
        /// Checks the GSM Modem Device on the selected ComPort
        /// returns Device specific information on success
        /// or an errormessage on failure
        /// </summary>
        public static string CheckGSMDevice()
        {
            string response = string.Empty;
            Config cfg = new Config();

            try
            {
                // MUTEX WAIT
                MutexComPort.WaitOne();

                // Service Object
                Service ss = new Service(".net");

                // Start Comm2IP
                byte[] temp = { 127, 0, 0, 1 };
                Comm2IP.Comm2IP comm2ip = new Comm2IP.Comm2IP(temp, 12000, cfg.ComPort, Convert.ToInt32(cfg.BaudRate));
                Thread ht = new Thread(new ThreadStart(comm2ip.Run));
                ht.Start();

                // Net Gateway
                try
                {
                    // The gateway ID is 'modem.' plus the lowercased port name, so COM3 gives
                    // modem.com3. It uses binary IP transport with PDU message mode.
                    IPModemGateway gateway = new IPModemGateway("modem." + cfg.ComPort.ToLower(), "127.0.0.1", 12000, "", "");
                    gateway.setIpProtocol(ModemGateway.IPProtocols.BINARY);
                    gateway.setProtocol(AGateway.Protocols.PDU);

                    gateway.setInbound(true);
                    gateway.setOutbound(true);

                    // The SIM PIN is set only when the configured PIN is not blank. A null PIN
                    // makes Trim throw, and the catch turns that into the error response.
                    if (cfg.PIN.Trim() != string.Empty)
                    {
                        gateway.setSimPin(cfg.PIN);
                    }

                    // Register Gateway
                    ss.addGateway(gateway);

                    // Start Gateway
                    ss.startService();

                    // Get Device Specific Data
                    string gatewayinfo = gateway.getManufacturer() + " " + gateway.getModel();
                    // The signal level is shown with a percent sign appended.
                    string gatewaystrength = gateway.getSignalLevel().ToString();

                    if (gatewayinfo != string.Empty)
                    {
                        response = "Device: " + gatewayinfo + Environment.NewLine + "Signal strength: " + gatewaystrength + "%";
                    }

                    // Stop Comm2IP and Service
                    comm2ip.Stop();
                    ss.stopService();
                }
                catch (Exception eErr)
                {
                    SICore.WriteDebugLog("CheckGSMDevice() - ", eErr);
                    comm2ip.Stop();
                    ss.stopService();
                    // On failure the exception message itself becomes the returned text.
                    response = eErr.Message;
                }
            }
            finally
            {
                // MUTEX RELEASE
                MutexComPort.ReleaseMutex();
            }

            return response;
        }

        /// <summary>
        /// Sends a notification message via  SMS Modem
        /// Returns True if successfull, False if error
        /// </summary>
        public bool SendGSMModem(string Recipient, bool Recovery, bool TestMessage)
        {
            bool SendResult = true;

            Config cfg = new Config();

            SICore.WriteDebugLog("SendGSMModem", null);
            SICore.WriteDebugLog(" -ComPort: " + cfg.ComPort, null);
            // BaudRate is converted here, outside the try, so a non-numeric value throws out of
            // the method before the mutex is taken.
            SICore.WriteDebugLog(" -BaudRate: " + Convert.ToInt32(cfg.BaudRate), null);
            SICore.WriteDebugLog(" -Recovery: " + Recovery.ToString(), null);

            try
            {
                // MUTEX WAIT
                MutexComPort.WaitOne();

                // Service Object
                Service ss = new Service(".net");

                // Start Comm2IP
                byte[] temp = { 127, 0, 0, 1 };
                Comm2IP.Comm2IP comm2ip = new Comm2IP.Comm2IP(temp, 12000, cfg.ComPort, Convert.ToInt32(cfg.BaudRate));
                Thread ht = new Thread(new ThreadStart(comm2ip.Run));
                ht.Start();

                // Net Gateway
                try
                {
                    IPModemGateway gateway = new IPModemGateway("modem." + cfg.ComPort.ToLower(), "127.0.0.1", 12000, "", "");
                    gateway.setIpProtocol(ModemGateway.IPProtocols.BINARY);
                    gateway.setProtocol(AGateway.Protocols.PDU);

                    gateway.setInbound(true);
                    gateway.setOutbound(true);

                    if (cfg.PIN.Trim() != string.Empty)
                    {
                        gateway.setSimPin(cfg.PIN);
                    }

                    // Register Gateway
                    ss.addGateway(gateway);

                    // Start Gateway
                    ss.startService();

                    // TestMessage takes precedence over Recovery. A test sends the fixed text
                    // 'Server Inspector' instead of a template.
                    if (TestMessage == true)
                    {
                        OutboundMessage msg = new OutboundMessage(Recipient, "Server Inspector");
                        ss.sendMessage(msg);
                    }
                    else if (Recovery == true)
                    {
                        // Send Recovery Message
                        OutboundMessage msg = new OutboundMessage(Recipient, GetBodyTextRecovery());
                        ss.sendMessage(msg);
                    }
                    else
                    {
                        OutboundMessage msg = new OutboundMessage(Recipient, GetBodyText());
                        ss.sendMessage(msg);
                    }

                    // Stop Comm2IP and Service
                    comm2ip.Stop();
                    ss.stopService();

                    if (Recovery)
                    {
                        System.Console.WriteLine("Recovery SMS notification sent" + Environment.NewLine);
                    }
                    else
                    {
                        System.Console.WriteLine("SMS notification sent" + Environment.NewLine);
                    }
                }
                catch (Exception eErr)
                {
                    SICore.WriteDebugLog("SendGSMModem Error - ", eErr);
                    comm2ip.Stop();
                    ss.stopService();
                    // A failure after setup gives false. Send still goes on with the remaining
                    // recipients.
                    SendResult = false;
                }
            }
            finally
            {
                // MUTEX RELEASE
                MutexComPort.ReleaseMutex();
            }

            return SendResult;
        }

        /// <summary>
        /// Sends a notification message via clickatell HTTP API
        /// Returns True if successfull, False if error
        /// </summary>
        public bool SendClickatell(string Recipient, bool Recovery, bool TestMessage)
        {
            bool SendResult = true;

            Config cfg = new Config();

            try
            {
                WebClient client = new WebClient();

                // Add a user agent header in case the requested URI contains a query.
                client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");

                // Credentials and the API id from Config go into the query string of the GET
                // request.
                client.QueryString.Add("user", cfg.ClickatellUserName);
                client.QueryString.Add("password", cfg.ClickatellPassword);
                client.QueryString.Add("api_id", cfg.ClickatellApiId);
                // Every '0049' in the number becomes '+49', so 00491711234 is sent as +491711234.
                // Other prefixes pass through unchanged.
                client.QueryString.Add("to", Recipient.Replace("0049","+49"));

                if (TestMessage == true)
                {
                    client.QueryString.Add("text", "Server Inspector");
                }
                else if (Recovery == true)
                {
                    client.QueryString.Add("text", GetBodyTextRecovery());
                }
                else
                {
                    client.QueryString.Add("text", GetBodyText());
                }
                
                // Get full URI
                String targetURI = "https://api.clickatell.com/http/sendmsg";
                
                // Send GET request
                Stream data = client.OpenRead(targetURI);
                StreamReader reader = new StreamReader(data);
                string s = reader.ReadToEnd();
                data.Close();
                reader.Close();

                // Success is judged by the response text. Any occurrence of 'ERR' marks failure,
                // and anything else counts as sent.
                if (s.Contains("ERR"))
                {
                    SendResult = false;
                }

                System.Console.WriteLine("Clickatell SMS notification sent" + Environment.NewLine);
            }
            catch (Exception eErr)
            {
                SICore.WriteDebugLog("SendClickatell() - ", eErr);
                SendResult = false;
            }

            return SendResult;
        }


        /// <summary>
        /// Sends a notification message to all recipients via GSM modem or clickatell,
        /// depending on the configured SMS type. Returns false when a send fails.
        /// </summary>
        public bool Send(bool Recovery, bool UseFailoverServer)
        {
            if (Recovery)
                SICore.WriteDebugLog("SendRecovery SMS", null);

            bool SendResult = true;

            // Check whether SMS may be sent (following not-active-weekday rules)
            if (MaySendSMS(false) || UseFailoverServer || Recovery)
            {
                Config cfg = new Config();

                // The failover flag also adds the configured failover number to the list.
                string[] RecipientList = GetRecipients(UseFailoverServer);

                SICore.WriteDebugLog("SMS Send Recipients Count: " + RecipientList.Length, null);

                if (RecipientList.Length > 0)
                {
                    // Set as soon as there is at least one recipient, before any send has
                    // succeeded.
                    this.MainObject.FirstSMSNotificationSend = true;
                }

                // Each number is sent separately. A failure sets the result to false but the loop
                // continues, so one bad number does not block the others. With a GSM modem, each
                // recipient takes the mutex and starts the modem setup again.
                foreach (string Recipient in RecipientList)
                {
                    // Any SMSType other than exactly 'GSM Modem' uses Clickatell.
                    if (cfg.SMSType == "GSM Modem")
                    {
                        if (!SendGSMModem(Recipient, Recovery, false)) SendResult = false;
                    }
                    else // clickatell.com
                    {
                        if (!SendClickatell(Recipient,Recovery, false)) SendResult = false;
                    }
                }
            }
            
            return SendResult;
        }
    }
}
