/*
 * Reads a temperature from an HTTP sensor device and raises an alert when the reading exceeds the
 * configured limit. IsSensorOK requests values.xml from the host and takes the text of the first
 * Value element. It parses that text with en-US rules and compares it with the limit; any request,
 * extraction or parse failure counts as failing. Check applies the shared cycle of deactivation,
 * interval, pending-recovery and schedule handling. It then resets or alerts the resource and
 * writes its status through the shared Servers object.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using ServerInspector;

using System.IO;
using System.Net;
using System.Globalization;

namespace SIMonitor
{
    class Sensor_Monitoring : Monitoring
    {
        /// <summary>
        /// Sensor details from the first entry of ResourceDetails; Temperature is the upper limit.
        /// </summary>
        ResourceSensor Sensor;
        Resource MainObject;
        Server Server;
        String Hostname = String.Empty;
        Servers MainSrvObject;

        public Sensor_Monitoring(Server ServerObject, Resource SensorRes, String MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = SensorRes;
            // Assumes the first detail is a ResourceSensor; any other type makes this cast throw.
            Sensor = (ResourceSensor)SensorRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        public void Check()
        {
            Monitoring NotWorkingMonitor = new Monitoring();
            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }
            Boolean SendRecovery = false;
            // A recovery is pending when the last status is not OK, blank or Maintenance and
            // recovery messages are enabled; the sensor is then polled on every pass.
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                SendRecovery = true;
            if (GetIntervalCount(MainObject) == 1 || SendRecovery)
            {
                bool MonitoringAllowed = true;
                if (MainObject.InhertMaintenance)
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(NotWorkingMonitor.GetDayValue(Server));
                }
                else
                {
                    MonitoringAllowed = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }
                if (MonitoringAllowed || SendRecovery)
                {
                    // IsSensorOK is private and is only reached from here.
                    if (IsSensorOK())
                    {
                        SICore.WriteDebugLog("Check: Sensor (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);
                        Boolean SendRecoveryNotification = false;
                        // Must run before Status is set to OK, since it reads the previous status.
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != String.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                            SendRecoveryNotification = true;
                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;
                        if (MonitoringAllowed)
                        {
                            Log LogObject = new Log();
                            LogObject.Insert("Sensor", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, String.Empty, Server.Description);
                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }
                        if (SendRecoveryNotification)
                        {
                            Notifications NotificationsObject = new Notifications(Server, "Sensor", ref MainObject, Sensor, "OK", null, false, false);
                            NotificationsObject.SendRecoveryNotifications(Server, "Sensor", ref MainObject, Sensor);
                        }
                    }
                    else
                    {
                        // A failing forced pass outside the due interval leaves status and counts
                        // unchanged.
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: Sensor (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);
                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts += 1;
                            MainObject.TotalAlerts += 1;
                            Actions ActionsObject = new Actions();
                            ArrayList CommandOutputStrings = new ArrayList();
                            ActionsObject.ExecuteActions(ref MainObject, ref CommandOutputStrings);
                            Notifications NotificationsObject = new Notifications(Server, "Sensor", ref MainObject, Sensor, "Error", CommandOutputStrings, false, false);
                            NotificationsObject.SendNotifications();
                            Log LogObject = new Log();
                            // Logs the configured limit, not the reading.
                            LogObject.WriteLogEntrySensor(Server.Host, Sensor.Temperature);
                            LogObject.Insert("Sensor", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, NotificationsObject.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }
            // Advances the interval count on every path except deactivation.
            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }

        private Boolean IsSensorOK()
        {
            Boolean OK = true;

            try
            {
                decimal ReportedTemperature = 0;
                // Hostname, the machine name given to the constructor, forms the URL, and the
                // request uses plain HTTP.
                HttpWebRequest request = WebRequest.Create("http://" + Hostname + "/values.xml") as HttpWebRequest;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                WebHeaderCollection header = response.Headers;
                // Decodes as ASCII, which is enough for a numeric value.
                Encoding enc = System.Text.Encoding.ASCII;
                string strTemperature = String.Empty;
                using (StreamReader loResponseStream = new StreamReader(response.GetResponseStream(), enc))
                {
                    strTemperature = loResponseStream.ReadToEnd();
                }
                // An empty body fails without a debug log entry.
                if (String.IsNullOrEmpty(strTemperature))
                    return false;

                // Keeps everything from the first "<Value>" onward. Example:
                // "<r><Value>23.5</Value></r>" becomes "<Value>23.5</Value></r>", then
                // "<Value>23.5" after the next line, then "23.5" once the tag is removed. If
                // "<Value>" is absent, IndexOf returns -1 and Substring throws, which the catch
                // turns into a failure.
                strTemperature = strTemperature.Substring(strTemperature.IndexOf("<Value>"));
                // A missing "</Value>" after the opening tag likewise makes Substring throw and
                // fails the check.
                strTemperature = strTemperature.Substring(0, strTemperature.IndexOf("</Value>"));
                strTemperature = strTemperature.Replace("<Value>", "");
                // With en-US and NumberStyles.Any, a dot is the decimal separator and group
                // separators, signs, spaces and currency symbols are accepted, so "1,234.5" parses
                // as 1234.5.
                bool Parsed = decimal.TryParse(strTemperature, NumberStyles.Any, new CultureInfo("en-US"), out ReportedTemperature);
                if (Parsed)
                {
                    // Fails only when the reading is strictly above the limit: with a limit of 30,
                    // a reading of 30.0 passes and 30.1 fails.
                    if ((decimal)Sensor.Temperature < ReportedTemperature)
                        OK = false;
                    // The reading is logged whether or not it passed.
                    SICore.WriteDebugLog("Check: Sensor (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Temperature: " + ReportedTemperature.ToString(), null);
                }
                else
                {
                    OK = false;
                    SICore.WriteDebugLog("Check: Sensor (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") - Failed", null);
                }
            }
            catch (Exception e)
            {
                SICore.WriteDebugLog("IsSensorOK - ", e);
                // Network errors, HTTP error responses and text extraction errors all end here as
                // a failed reading.
                OK = false;
            }
            
            return OK;
        }
    }
}
