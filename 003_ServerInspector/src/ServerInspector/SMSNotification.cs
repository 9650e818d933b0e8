/*
 * Sends SMS alerts and recovery notices for a monitored resource, either through a GSM modem on a
 * serial port or through the Clickatell HTTP API, as picked by the SMSType setting. Send resolves
 * phone numbers for today's weekday, can add a configured failover number, and sends one message
 * per number. It reports false if any of those sends fails. The modem path bridges the configured
 * COM port to a loopback TCP port and drives it with an SMSLib gateway. A named mutex serializes
 * every modem use, including the static CheckGSMDevice probe. Message text comes from template
 * files with placeholders filled from the resource and its status.
 */
using System;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.IO;
using org.smslib;

namespace ServerInspector
{
    class SMSNotification : Notifications
    {
        /// <summary>
        /// The mutex name is in the Global namespace, so processes in any session on the machine
        /// take turns on the modem. Because the field is static, all instances and CheckGSMDevice
        /// share one handle. WaitOne and ReleaseMutex must run on the same thread.
        /// </summary>
        private static System.Threading.Mutex MutexComPort = new System.Threading.Mutex(false, "Global\\ServerInspectorComPortMutex");
        private string BodyText = string.Empty;
        #region public members

        /// <summary>
        /// Only the resource is stored. The template and recipient methods read it, so it is
        /// expected to be non-null.
        /// </summary>
        public SMSNotification(Resource ResObject)
        {
            this.MainObject = ResObject;
        }
        /// <summary>
        /// bodytext for recovery notifications
        /// </summary>
        /// <returns>bodytext string</returns>
        private string GetBodyTextRecovery()
        {
            // Lines are rejoined with CRLF, so the SMS keeps the template's layout. Unlike the
            // alert body, %EXTRATEXT%, %STATUS% and %EXPLANATION% are not replaced here and would
            // stay literal.
            StreamReader reader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\MessageTemplates\\SMSBodyRecovery.txt", System.Text.Encoding.UTF8);
            string currentline = string.Empty;
            string returnvalue = string.Empty;
            while ((currentline = reader.ReadLine()) != null)
            {
                returnvalue += currentline + "\r\n";
            }
            reader.Close();

            returnvalue = returnvalue.Replace("%DATE%", DateTime.Now.ToShortDateString());
            returnvalue = returnvalue.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            returnvalue = returnvalue.Replace("%SERVER%", this.Server);
            returnvalue = returnvalue.Replace("%RESOURCE%", this.GetLocalizedRessourceName(RessourceName, RessourceType));
            returnvalue = returnvalue.Replace("%RESOURCETYPE%", this.RessourceType);
            returnvalue = returnvalue.Replace("%DESCRIPTION%", this.MainObject.Description);
            return returnvalue;
        }
        private string GetBodyText()
        {
            StreamReader reader = new StreamReader(SICore.GetLocalApplicationDataDirectory() + "config\\MessageTemplates\\SMSBody.txt", System.Text.Encoding.UTF8);
            string currentline = string.Empty;
            string returnvalue = string.Empty;
            while ((currentline = reader.ReadLine()) != null)
            {
                returnvalue += currentline + "\r\n";
            }
            reader.Close();

            returnvalue = returnvalue.Replace("%DATE%", DateTime.Now.ToShortDateString());
            returnvalue = returnvalue.Replace("%TIME%", DateTime.Now.ToShortTimeString());
            returnvalue = returnvalue.Replace("%SERVER%", this.Server);
            returnvalue = returnvalue.Replace("%RESOURCE%", this.GetLocalizedRessourceName(RessourceName, RessourceType));
            returnvalue = returnvalue.Replace("%RESOURCETYPE%", this.RessourceType);
            returnvalue = returnvalue.Replace("%EXTRATEXT%", this.MainObject.ExtraText);
            returnvalue = returnvalue.Replace("%DESCRIPTION%", this.MainObject.Description);
            returnvalue = returnvalue.Replace("%STATUS%", this.Status);
            // %EXPLANATION% is always filled with the fixed text n/a.
            returnvalue = returnvalue.Replace("%EXPLANATION%", "n/a");
            return returnvalue;
        }
        /// <summary>
        /// extract sms receipients of monitoring check
        /// </summary>
        /// <returns>array of sms receipients</returns>
        private string[] GetRecipients(bool AddFailoverRecipient)
        {
            string recipients = string.Empty;
            string weekday = string.Empty;
            // The English weekday name is passed with each ID to both number lookups.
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

            for (int i = 0; i < this.MainObject.Recipients.Count; i++)
            {
                // A bare comma means the user lookup returned nothing, so the ID is resolved as a
                // group instead.
                string str = SICore.getUserSMSFromID(MainObject.Recipients[i].ToString(), weekday) + ",";
                if (str == ",")
                {
                    str = SICore.getSMSFromGroup(MainObject.Recipients[i].ToString(), weekday);
                }
                recipients += str;
            }

            // add failover
            if (AddFailoverRecipient)
            {
                Config cfg = new Config();
                // The failover number is appended straight onto the collected string. After a user
                // match that string ends in a comma, so the number becomes one more entry after
                // the split.
                recipients += cfg.FailoverSMSRecipient;
            }

            char[] delimiter = { ',' };
            // Empty entries from empty lookups and trailing commas are dropped; duplicates are
            // kept.
            string[] returnvalue = recipients.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            return returnvalue;
        }
        /// <summary>
        /// this method checks if there is a GSM modem available.
        /// if so method will return informations about the GSM modem
        /// if no modem was found the method returns Nothing.
        /// </summary>
        /// <returns>string containing gsm modem infos</returns>
        public static string CheckGSMDevice()
        {
            // Stays empty unless the device text below is built, or an exception message replaces
            // it.
            string returnvalue = string.Empty;

            Config cfg = new Config();
            try
            {
                // aquire com port mutex
                MutexComPort.WaitOne();

                Service srv = new Service(".net");

                // create virutal com port
                byte[] IP = { 127, 0, 0, 1 };
                // The bridge is created with the loopback address, port 12000, the COM port and
                // the baud rate, and its Run loop starts on a separate thread. The gateway below
                // connects to the same address and port, so the two must match. A non-numeric
                // BaudRate throws here, outside the inner catch.
                Comm2IP.Comm2IP c2ip = new Comm2IP.Comm2IP(IP, 12000, cfg.ComPort, System.Convert.ToInt32(cfg.BaudRate));
                new System.Threading.Thread(new System.Threading.ThreadStart(c2ip.Run)).Start();

                // check service
                try
                {
                    // The gateway ID comes from the port name; for example, COM3 gives modem.com3.
                    // A SIM PIN is set only when the trimmed setting is not blank.
                    org.smslib.modem.IPModemGateway mg = new org.smslib.modem.IPModemGateway("modem." + cfg.ComPort.ToLower(), "127.0.0.1", 12000, "", "");
                    mg.setIpProtocol(org.smslib.modem.ModemGateway.IPProtocols.BINARY);
                    mg.setProtocol(AGateway.Protocols.PDU);
                    mg.setInbound(true);
                    mg.setOutbound(true);
                    if (cfg.PIN.Trim() != string.Empty)
                    {
                        mg.setSimPin(cfg.PIN);
                    }
                    srv.addGateway(mg);
                    srv.startService();

                    // if get connected get modem information
                    string modem = mg.getManufacturer() + " " + mg.getModel();
                    string signal = mg.getSignalLevel().ToString();

                    if (modem != string.Empty)
                    {
                        returnvalue = "Device: " + modem + Environment.NewLine + "Signal strength: " + signal + "%";
                    }
                    // The bridge and the service are stopped both here and in the catch, so the
                    // port is freed before the mutex is released.
                    c2ip.Stop();
                    srv.stopService();

                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("CheckGSMDevice() - ", ex);
                    c2ip.Stop();
                    srv.stopService();

                    // The exception message becomes the return value, so a failed probe comes back
                    // as text rather than as an exception.
                    returnvalue = ex.Message;
                }
            }
            finally
            {
                // release com port mutex
                MutexComPort.ReleaseMutex();
            }
            return returnvalue;
        }
        /// <summary>
        /// send sms via gsm modem
        /// </summary>
        /// <returns>returns true if mail was send</returns>
        public bool SendGSMModem(string Recipient, bool Recovery, bool TestMessage)
        {
            // Reports success unless an exception occurs.
            bool MessageSend = true;

            Config cfg = new Config();

            try
            {
                // aquire com port mutex
                MutexComPort.WaitOne();

                Service srv = new Service(".net");

                // create virutal com port
                byte[] IP = { 127, 0, 0, 1 };
                // Same bridge and gateway setup as CheckGSMDevice. Each call opens and closes the
                // port for a single recipient.
                Comm2IP.Comm2IP c2ip = new Comm2IP.Comm2IP(IP, 12000, cfg.ComPort, System.Convert.ToInt32(cfg.BaudRate));
                new System.Threading.Thread(new System.Threading.ThreadStart(c2ip.Run)).Start();

                // send message
                try
                {
                    org.smslib.modem.IPModemGateway mg = new org.smslib.modem.IPModemGateway("modem." + cfg.ComPort.ToLower(), "127.0.0.1", 12000, "", "");
                    mg.setIpProtocol(org.smslib.modem.ModemGateway.IPProtocols.BINARY);
                    mg.setProtocol(AGateway.Protocols.PDU);
                    mg.setInbound(true);
                    mg.setOutbound(true);
                    if (cfg.PIN.Trim() != string.Empty)
                    {
                        mg.setSimPin(cfg.PIN);
                    }
                    srv.addGateway(mg);
                    srv.startService();
                    //sends a message

                    if (TestMessage == true)
                    {
                        // In test mode the fixed text Server Inspector is sent. Otherwise the
                        // Recovery flag picks the alert or the recovery template, and TestMessage
                        // wins when both flags are set.
                        OutboundMessage msgTest = new OutboundMessage(Recipient, "Server Inspector");
                        srv.sendMessage(msgTest);
                    }
                    else if (Recovery == false)
                    {
                        OutboundMessage msg = new OutboundMessage(Recipient, this.GetBodyText());
                        srv.sendMessage(msg);
                    }
                    else if (Recovery == true)
                    {
                        OutboundMessage msg = new OutboundMessage(Recipient, this.GetBodyTextRecovery());
                        srv.sendMessage(msg);
                    }

                    c2ip.Stop();
                    srv.stopService();

                    Console.WriteLine("SMS notification sent" + Environment.NewLine);
                }
                catch (Exception ex)
                {
                    // Any failure during setup or sending stops the bridge and the service and
                    // reports false. The outer finally still releases the mutex.
                    SICore.WriteDebugLog("SendGSMModem() - ", ex);
                    c2ip.Stop();
                    srv.stopService();
                    MessageSend = false;
                }
            }

            finally
            {
                // release com port mutex
                SMSNotification.MutexComPort.ReleaseMutex();
            }

            return MessageSend;
        }
        /// <summary>
        /// send sms via clickatell
        /// </summary>
        /// <returns>returns true if mail was send</returns>
        public bool SendClickatell(string Recipient, bool Recovery, bool TestMessage)
        {
            // Starts as true and turns false on an exception or an error answer.
            bool MessageSend = true;

            Config cfg = new Config();
            try
            {
                System.Net.WebClient wClient = new System.Net.WebClient();
                wClient.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");

                // Credentials, API id, recipient and text go into the query string, which OpenRead
                // adds to the base URL of a GET request.
                wClient.QueryString.Add("user", cfg.ClickatellUserName);
                wClient.QueryString.Add("password", cfg.ClickatellPassword);
                wClient.QueryString.Add("api_id", cfg.ClickatellApiId);
                // Every occurrence is replaced; for example, 00491701234567 becomes +491701234567.
                // Numbers in other formats pass through unchanged.
                wClient.QueryString.Add("to", Recipient.Replace("0049", "+49")); // replace 0049 with +49 if necessary
                
                // Same choice of text as the modem path: test text first, then alert or recovery
                // template.
                if (TestMessage == true)
                {
                    wClient.QueryString.Add("text", "Server Inspector");
                }
                else if (Recovery == false)
                {
                    wClient.QueryString.Add("text", this.GetBodyText());
                }
                else if (Recovery == true)
                {
                    wClient.QueryString.Add("text", this.GetBodyTextRecovery());
                }

                string baseurl = "https://api.clickatell.com/http/sendmsg";
                System.IO.Stream data = wClient.OpenRead(baseurl);
                System.IO.StreamReader reader = new System.IO.StreamReader(data);
                string answer = reader.ReadToEnd();

                // close stream
                data.Close();
                reader.Close();

                // clickatell sms server can't send message
                if (answer.Contains("ERR"))
                {
                    MessageSend = false;
                }

                Console.WriteLine("Clickatell SMS notification sent" + Environment.NewLine);

            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("SendClickatell() - ", ex);
                MessageSend = false;
            }
            return MessageSend;
        }
        /// <summary>
        /// sends SMS messages
        /// </summary>
        /// <returns>returns true if message was sent</returns>
        public bool Send(bool Recovery, bool UseFailoverServer)
        {
            // Cleared when any individual send reports a failure.
            bool EverythingOk = true;
            // The failover flag bypasses MaySend and also adds the failover number to the
            // recipients.
            if (this.MaySend(false) || UseFailoverServer == true)
            {
                Config cfg = new Config();
                string[] receipients = GetRecipients(UseFailoverServer);
                if (GetRecipients(UseFailoverServer).Length > 0)
                {
                    // Set before any message goes out, as soon as there is at least one number, so
                    // it stays set even if every send fails.
                    MainObject.FirstNotificationSend = true; // signal to main process that first notification was sent, backup this .. change
                }

                // Each number is sent on its own, and a failure only clears EverythingOk, so the
                // remaining numbers are still tried.
                foreach (string s in receipients)
                {
                    // Any SMSType other than exactly "GSM Modem" is sent through Clickatell.
                    if (cfg.SMSType == "GSM Modem")
                    {
                        if (!this.SendGSMModem(s, Recovery, false)) EverythingOk = false;
                    }
                    else // clickatell
                    {
                        if (!this.SendClickatell(s, Recovery, false)) EverythingOk = false;
                    }
                }
            }

            // Also true when sending was not allowed or no numbers were found.
            return EverythingOk;
        }

        #endregion public members
    }
}
