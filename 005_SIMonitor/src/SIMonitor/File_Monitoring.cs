using System;
using System.Collections;
using System.IO;
using ServerInspector;

namespace SIMonitor
{
    /// <summary>
    /// Checks a file on its interval: whether it exists, is missing, has changed since the last
    /// check or contains a string.
    /// </summary>
    class File_Monitoring : Monitoring
    {
        private ResourceFile File;
        private Resource MainObject;
        private Server Server;
        private Servers MainSrvObject;
        private string Hostname = string.Empty;
        private string Parameters = string.Empty;

        public File_Monitoring(Server ServerObject, Resource FileRes, string MachineName, ref Servers MainServersObject)
        {
            Server = ServerObject;
            MainObject = FileRes;
            File = (ResourceFile)FileRes.ResourceDetails[0];
            Hostname = MachineName;
            MainSrvObject = MainServersObject;
        }

        /// <summary>
        /// Tests each condition whose alert is set. Parameters gets a flag per condition ("1" when
        /// it alerts): exists, missing, changed, contains the string.
        /// </summary>
        public bool IsFileOK()
        {
            bool Result = true;
            Parameters = string.Empty;
            try
            {
                string FullPath = string.Empty;
                // A local path such as "D:\Logs\a.txt" is read through the admin share
                // "\\host\D$\Logs\a.txt", as the directory check does.
                if (File.Filename.StartsWith(@"\\"))
                {
                    FullPath = File.Filename;
                }
                else
                {
                    FullPath = @"\\" + Hostname + @"\" + File.Filename.Substring(0, 1) + @"$" + File.Filename.Substring(2);
                }
                bool Exists = System.IO.File.Exists(FullPath);

                if (File.AlertIfExists && Exists)
                {
                    Result = false;
                    Parameters = Parameters + "1";
                }
                else
                {
                    Parameters = Parameters + "0";
                }

                if (File.AlertIfNotExists && !Exists)
                {
                    Result = false;
                    Parameters = Parameters + "1";
                }
                else
                {
                    Parameters = Parameters + "0";
                }

                // The first check with no stored hash records a baseline and passes; a changed
                // hash alerts once and becomes the new baseline.
                if (File.AlertIfChanges && Exists)
                {
                    string Hash = SICore.GetFileHash(FullPath);
                    if (File.FileHash != string.Empty && File.FileHash != Hash)
                    {
                        Result = false;
                        Parameters = Parameters + "1";
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                    File.FileHash = Hash;
                }
                else
                {
                    Parameters = Parameters + "0";
                }

                if (File.AlertIfContainsString && Exists)
                {
                    string Content = string.Empty;
                    using (StreamReader reader = new StreamReader(new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    {
                        Content = reader.ReadToEnd();
                    }
                    bool Contains = File.CaseSensitive ? Content.Contains(File.FileString) : Content.ToLower().Contains(File.FileString.ToLower());
                    if (Contains)
                    {
                        Result = false;
                        Parameters = Parameters + "1";
                    }
                    else
                    {
                        Parameters = Parameters + "0";
                    }
                }
                else
                {
                    Parameters = Parameters + "0";
                }
                File.Parameters = Parameters;
            }
            catch (Exception ex)
            {
                SICore.WriteDebugLog("IsFileOK - ", ex);
                Result = false;
            }
            return Result;
        }

        public void Check()
        {
            Monitoring mon = new Monitoring();

            if (MainObject.Deactivated)
            {
                MainObject.Status = m_ResourceManager.GetString("Deactivated");
                MainSrvObject.WriteStatus(MainObject);
                return;
            }

            bool RecoveryMail = false;
            if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
            {
                RecoveryMail = true;
            }

            if (GetIntervalCount(MainObject) == 1 || RecoveryMail)
            {
                bool Maintenance = true;
                if (MainObject.InhertMaintenance)
                {
                    Maintenance = SICore.MonitoringAllowed(mon.GetDayValue(Server));
                }
                else
                {
                    Maintenance = SICore.MonitoringAllowed(MainObject.GetDayValue(MainObject));
                }

                if (Maintenance || RecoveryMail)
                {
                    if (IsFileOK())
                    {
                        SICore.WriteDebugLog("Check: File (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: OK", null);

                        bool SendRecovery = false;
                        if (MainObject.Status != "OK" && MainObject.Status.Trim() != string.Empty && MainObject.Status != m_ResourceManager.GetString("Maintenance") && MainObject.SendRecoveryMessage)
                        {
                            SendRecovery = true;
                        }

                        MainObject.Status = "OK";
                        MainObject.Alerts = 0;

                        if (Maintenance)
                        {
                            Log logs = new Log();
                            logs.Insert("File", MainObject.Name, MainObject.Id.ToString(), Server.Host, "OK", MainObject.Description, "", Server.Description);

                            MainObject.ActionsExecuted = false;
                            MainObject.FirstEMailNotificationSend = false;
                            MainObject.FirstSMSNotificationSend = false;
                        }

                        if (SendRecovery)
                        {
                            Notifications notificationRecovery = new Notifications(Server, "File", ref MainObject, File, "OK", null, false, false);
                            notificationRecovery.SendRecoveryNotifications(Server, "File", ref MainObject, File);
                        }
                    }
                    else
                    {
                        if (GetIntervalCount(MainObject) == 1)
                        {
                            SICore.WriteDebugLog("Check: File (Host: " + Server.Host + ", Id: " + MainObject.Id.ToString() + ") Result: Error", null);

                            MainObject.Status = m_ResourceManager.GetString("Error");
                            MainObject.Alerts = MainObject.Alerts + 1;
                            MainObject.TotalAlerts = MainObject.TotalAlerts + 1;

                            Actions actions = new Actions();
                            ArrayList notificationContacts = new ArrayList();
                            actions.ExecuteActions(ref MainObject, ref notificationContacts);

                            Notifications notification = new Notifications(Server, "File", ref MainObject, File, "Error", notificationContacts, false, false);
                            notification.SendNotifications();

                            Log logs = new Log();
                            logs.WriteLogEntryFile(File.Filename, Server.Host);
                            logs.Insert("File", MainObject.Name, MainObject.Id.ToString(), Server.Host, "Error", MainObject.Description, notification.GetExplanation(MainObject), Server.Description);
                        }
                    }
                }
                else
                {
                    MainObject.Status = m_ResourceManager.GetString("Maintenance");
                }
            }

            UpdateIntervalCount(ref MainObject);
            MainSrvObject.WriteStatus(MainObject);
        }
    }
}
