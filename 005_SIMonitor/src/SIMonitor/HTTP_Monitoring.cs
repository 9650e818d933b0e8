/*
 * Fetches a URL and judges the response by up to three configurable tests: status 200 with a body,
 * presence or absence of a string, and an unchanged content hash. IsHTTPOK makes the request and
 * applies the tests. The content hash is kept in FileHash on the ResourceHTTP object between
 * calls. Check wraps IsHTTPOK in the interval, schedule, status, log, action and notification
 * flow, and passes the screenshot option to the notifications on failure. The Resource, its HTTP
 * details and the Servers object come from the constructor and are changed in place.
 */
using System;
using System.Text;
using ServerInspector;
using System.Collections;

namespace SIMonitor
{
    class HTTP_Monitoring : Monitoring
    {

        private ResourceHTTP HTTP;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;

        public HTTP_Monitoring(Server ServerObject, Resource HTTPRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = HTTPRes;
            // ResourceDetails[0] must be a ResourceHTTP, or the cast throws InvalidCastException.
            HTTP = (ResourceHTTP)HTTPRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;

        }

        /// <summary>
        /// Installed as the certificate validation callback, it accepts a server certificate only
        /// when no SSL policy errors were reported. HTTPS sites with an invalid chain or a name
        /// mismatch therefore fail the check.
        /// </summary>
        private bool AcceptAllCertifications(object sender, 
                                             System.Security.Cryptography.X509Certificates.X509Certificate certification, 
                                             System.Security.Cryptography.X509Certificates.X509Chain chain, 
                                             System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Each enabled test can only set the result to true, never back to false, so the method
        /// passes when any one enabled test passes. With no test enabled, or an empty URL, it
        /// returns false.
        /// </summary>
        public bool IsHTTPOK()
        {
            bool RetValue = false;
            string url = HTTP.URL;
            try
            {
                if (url != string.Empty)
                {
                    if (url.EndsWith("/"))
                    {
                        url = url.Substring(0, url.Length - 1);
                    }

                    byte[] buf = new byte[8192];

                    // ServicePointManager's callback is static, so this assignment applies to
                    // every later HTTPS request in the process, not just this one.
                    System.Net.ServicePointManager.ServerCertificateValidationCallback =
                      new System.Net.Security.RemoteCertificateValidationCallback(AcceptAllCertifications);

                    System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                    // NoCacheNoStore makes each check fetch from the server rather than from a
                    // local cache.
                    request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                    request.UserAgent = HTTP.UserAgent;
                    // HttpTimeout is read as seconds, so "20" becomes 20000 ms.
                    request.Timeout = Convert.ToInt32(HTTP.HttpTimeout) * 1000;

                    if(HTTP.UseAuthentication)
                        request.Credentials = new System.Net.NetworkCredential(HTTP.HttpUsername, HTTP.HttpPassword);
                    // GetResponse throws a WebException for error statuses such as 404, so those
                    // end in the catch with false. Only successful responses reach the tests
                    // below.
                    using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                    using (System.IO.Stream stream = response.GetResponseStream())
                    {

                        string strResponse = string.Empty;
                        int count = 0;
                        // The body is read in 8192-byte chunks until Read returns 0 and decoded as
                        // ASCII. Bytes above 127 become '?' before any string test or hash.
                        do
                        {
                            count = stream.Read(buf, 0, buf.Length);
                            if (count != 0)
                            {
                                strResponse += System.Text.Encoding.ASCII.GetString(buf, 0, count);
                            }
                        }
                        while (count > 0); // any more data to read?

                        if (this.HTTP.CheckAvailability)
                        {
                            // Availability needs more than one character of body as well as status
                            // 200, so a 200 with an empty or one-character body fails this test.
                            if (strResponse.Length > 1 &&
                                response.StatusCode == System.Net.HttpStatusCode.OK)
                                RetValue = true;
                        }

                        if (this.HTTP.CheckContainsString)
                        {
                            if (this.HTTP.StringContains)
                            {
                                // Both sides are lowercased for a case-insensitive search.
                                // StringContains true means the string must appear; false means it
                                // must be absent.
                                if (strResponse.Length > 1 && strResponse.ToLower().IndexOf(this.HTTP.CheckString.ToLower()) != -1)
                                    RetValue = true;
                            }
                            else
                            {
                                if (strResponse.Length > 1 && strResponse.ToLower().IndexOf(this.HTTP.CheckString.ToLower()) == -1)
                                    RetValue = true;
                            }
                        }

                        if (this.HTTP.CheckContentChanges)
                        {
                            // The body is written to temp\<Id>.txt under the base path, and the
                            // hash of that file is what gets compared.
                            string file = SICore.getBasePath() + "temp\\" + this.MainObject.Id + ".txt";
                            SICore.WriteStringToFile(strResponse, file);
                            // The first hash is stored and the test passes. After that, a matching
                            // hash passes, while a changed hash replaces the stored one without
                            // passing. A change is thus reported on one pass, and the next pass
                            // compares against the new content.
                            if (HTTP.FileHash == string.Empty)
                            {
                                HTTP.FileHash = SICore.GetFileHash(file);
                                RetValue = true;
                            }
                            else
                            {
                                string curHash = string.Empty;
                                curHash = SICore.GetFileHash(file);
                                if ( curHash != HTTP.FileHash)
                                {
                                    HTTP.FileHash = SICore.GetFileHash(file);
                                }
                                else
                                {
                                    RetValue = true;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception RetExc)
            {
                SICore.WriteDebugLog("IsHTTPOk (" + HTTP.URL + ") - ", RetExc);
                // A failed request's response (a 404, say) holds its connection until closed.
                (RetExc as System.Net.WebException)?.Response?.Close();
                RetValue = false;

            }
            return RetValue;
        }

        /// <summary>
        /// A deactivated resource only has its Deactivated status written, and the interval counter
        /// is not advanced.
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
            // A prior error is a status other than "OK", blank or Maintenance, with recovery
            // messages enabled.
            if (this.MainObject.Status != "OK" &&
                this.MainObject.Status.Trim() != string.Empty &&
                this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                this.MainObject.SendRecoveryMessage)
            {
                LastEntryError = true;

            }
            // Testing happens when the interval count is 1, or on every pass while a prior error
            // is pending.
            if (this.GetIntervalCount(MainObject) == 1 || LastEntryError)
            {
                bool Send_Email = true;
                // InhertMaintenance picks the server's day value for the schedule instead of the
                // resource's own.
                if (MainObject.InhertMaintenance)
                    Send_Email = SICore.MonitoringAllowed(cMon.GetDayValue(Server));
                else
                    Send_Email = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));

                if (Send_Email || LastEntryError)
                {
                    if (this.IsHTTPOK())
                    {
                        SICore.WriteDebugLog("Check: HTTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        bool bRec = false;
                        // bRec uses the status from before the overwrite with "OK", so a recovery
                        // notice is sent only when coming out of an error.
                        if (this.MainObject.Status != "OK" &&
                            this.MainObject.Status.Trim() != string.Empty &&
                            this.MainObject.Status != Monitoring.m_ResourceManager.GetString("Maintenance") &&
                            this.MainObject.SendRecoveryMessage)
                        {
                            bRec = true;
                        }
                        
                        this.MainObject.Status = "OK";
                        this.MainObject.Alerts = 0;
                        // The OK log row and the flag reset happen only inside allowed monitoring
                        // time.
                        if (Send_Email)
                        {
                            Log cLog = new Log();
                            cLog.Insert("HTTP",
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
                                                                    "HTTP",
                                                                    ref MainObject,
                                                                    HTTP,
                                                                    "OK",
                                                                    null,
                                                                    false
                                                                    ,false);
                            cNoti.SendRecoveryNotifications(Server, "HTTP", ref MainObject, HTTP);
                        }
                    }
                    else
                    {
                        // The count is read again before the counter advances at the end. A
                        // failure on an off-interval pass reached through a prior error therefore
                        // sends nothing new and keeps the existing error status.
                        if (this.GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: HTTP (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Error");
                            this.MainObject.Alerts += 1;
                            this.MainObject.TotalAlerts += 1;
                            Actions cAc = new Actions();
                            ArrayList ActExe = new ArrayList();
                            cAc.ExecuteActions(ref MainObject, ref ActExe);
                            // This notification is built with state "Offline", the
                            // executed-actions list and the resource's AttachScreenshot setting.
                            Notifications cNoti = new Notifications(Server,
                                                                    "HTTP",
                                                                    ref MainObject,
                                                                    HTTP,
                                                                    "Offline",
                                                                    ActExe,
                                                                    false
                                                                    ,HTTP.AttachScreenshot);
                            cNoti.SendNotifications();
                            Log cLog = new Log();
                            // The HTTP-specific log entry is keyed by the URL rather than the
                            // host.
                            cLog.WriteLogEntryHTTP(HTTP.URL);
                            cLog.Insert("HTTP",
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
                    // No prior error and the schedule disallows monitoring, so the status is set
                    // to Maintenance without a request.
                    this.MainObject.Status = Monitoring.m_ResourceManager.GetString("Maintenance");
                }
            }
            // The counter is advanced and the status written after any test on every
            // non-deactivated pass.
            this.UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
