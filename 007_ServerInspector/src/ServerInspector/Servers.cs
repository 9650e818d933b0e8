/*
 * Saves the monitoring setup to INI files and loads it back into memory. The setup is a list of
 * servers, each with its checked resources, the settings for each resource type, its actions and
 * its recipients. Three files are used: a servers file with one section per server Guid, a
 * resources file with one section per resource Guid that names its owning server, and a status
 * file with each resource's run-time counters, flags, hashes and directory snapshots. WriteFile
 * and Read mirror each other, so every key written for a resource type must be read back under the
 * same name and in the same format. Callers fill ServerList and then call Write or WriteStatus, or
 * call Read to rebuild ServerList from disk. Two named system-wide mutexes serialize file access
 * across every process that constructs a Servers object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using Org.Mentalis.Files;
using System.Xml.Serialization;

namespace ServerInspector
{
    /// <summary>
    /// Holds the Server objects and converts them to and from INI sections. Each Server carries a
    /// Resources list. Each Resource carries a ResourceDetails list whose first element is the
    /// type-specific settings object, chosen by ObjectType, plus Actions and Recipients lists. The
    /// methods depend on that layout when they cast ResourceDetails[0].
    /// </summary>
    public class Servers
    {
        /// <summary>
        /// A static handle, so every instance in the process shares it, and each constructor call
        /// assigns it again. WriteFile, Read and the GetServerUsername, GetServerPassword and
        /// GetServerDomain readers hold it while they touch the servers and resources files.
        /// </summary>
        private static Mutex MutexFile;
        /// <summary>
        /// A static handle held by WriteStatus, RemoveServer and RemoveResource for the length of
        /// their file work. Like MutexFile, it is assigned again on every construction.
        /// </summary>
        private static Mutex MutexStatusFile;
        /// <summary>
        /// The key string passed to Crypto.Encrypt for every secret that WriteFile stores and to
        /// Crypto.Decrypt for every secret that Read loads. These are the server password, the
        /// detail passwords, the URL action and the service and computer action passwords. Both
        /// directions must use the same constant for stored secrets to load as written.
        /// </summary>
        private const string EncryptPW = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// The in-memory model: an untyped ArrayList whose items are cast to Server wherever they
        /// are used. Read clears and refills it, Add and Delete edit it, and WriteFile and
        /// WriteStatus walk it in index order. An item of any other type throws
        /// InvalidCastException inside those loops.
        /// </summary>
        public ArrayList ServerList;

        /// <summary>
        /// Creates an empty ServerList and binds the two static mutexes. Each is opened by name if
        /// some process already made it, and created otherwise. No file is read here, so callers
        /// must call Read to get the saved configuration.
        /// </summary>
        public Servers()
        {
            this.ServerList = new ArrayList();

            // OpenExisting throws WaitHandleCannotBeOpenedException when no mutex of that name
            // exists yet. That sends control to the catch block, which builds the access rule and
            // creates the mutex instead.
            try
            {
                // The Global\ prefix puts the name in the machine-wide namespace, so processes in
                // other sessions that run this constructor get the same kernel object.
                MutexFile = Mutex.OpenExisting("Global\\ServerInspectorWriteMutex");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                //WorldSID of type Everyone that will be allowed access to the Mutex
                System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                //MutexSecurity which will contain the MutexAccessRule which specifies that Everyone will be able to view the current state of a mutex
                System.Security.AccessControl.MutexSecurity mSec = new System.Security.AccessControl.MutexSecurity();
                // Grants the World SID full control rather than only the synchronize right,
                // because other processes that open this mutex must be able both to wait on it and
                // to release it.
                System.Security.AccessControl.MutexAccessRule rule =
                new System.Security.AccessControl.MutexAccessRule(sid,
                           System.Security.AccessControl.MutexRights.FullControl,
                           System.Security.AccessControl.AccessControlType.Allow);
                //We add the security rule to the MutexSecurity object we want to apply
                mSec.AddAccessRule(rule);

                //We need to pass the MutexSecurity object to the mutex when we are creating it
                MutexFile = new Mutex(false, "Global\\ServerInspectorWriteMutex", out bool isNew, mSec);
            }

            // Mutex for Status
            try
            {
                // If opening this name fails, the catch block below builds the same World
                // full-control rule before creating the status mutex. This keeps both mutexes
                // reachable from every process that constructs Servers.
                MutexStatusFile = Mutex.OpenExisting("Global\\ServerInspectorWriteMutex");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                //WorldSID of type Everyone that will be allowed access to the Mutex
                System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                //MutexSecurity which will contain the MutexAccessRule which specifies that Everyone will be able to view the current state of a mutex
                System.Security.AccessControl.MutexSecurity mSec = new System.Security.AccessControl.MutexSecurity();
                System.Security.AccessControl.MutexAccessRule rule =
                    new System.Security.AccessControl.MutexAccessRule(sid,
                               System.Security.AccessControl.MutexRights.FullControl,
                               System.Security.AccessControl.AccessControlType.Allow);
                //We add the security rule to the MutexSecurity object we want to apply
                mSec.AddAccessRule(rule);

                //We need to pass the MutexSecurity object to the mutex when we are creating it
                MutexStatusFile = new Mutex(false, "Global\\ServerInspectorStatusWriteMutex", out bool isNew, mSec);
            }
        }

        /// <summary>
        /// Saves one resource's run-time state, including its interval counter, by calling
        /// WriteStatusForRecource with UpdateIntervalCounter set to true.
        /// </summary>
        public void WriteStatus(Resource resource)
        {
            WriteStatusForRecource(resource, true);
        }

        /// <summary>
        /// Writes one resource's status keys into the status-file section named by its Guid. With
        /// UpdateIntervalCounter false, the IntervalCounter already stored on disk is left as it
        /// is, so the next Read loads that older value instead of the in-memory one. The keys match
        /// those the parameterless WriteStatus writes, and both must stay in step with the status
        /// reads in Read.
        /// </summary>
        public void WriteStatusForRecource(Resource resource, bool UpdateIntervalCounter)
        {
            // The status file path comes from SICore on every call. Each key below goes into the
            // section whose name is resource.Id.ToString(), the same section name that Read uses
            // to look the values up.
            IniReader reader = new IniReader(SICore.getStatusConfigFile());

            // Read loads Status, Alerts and TotalAlerts back with defaults of empty text, 0 and 0
            // when they are missing, so a resource that was never saved starts with no alerts.
            reader.Write(resource.Id.ToString(), "Status", resource.Status);
            reader.Write(resource.Id.ToString(), "Alerts", resource.Alerts);
            reader.Write(resource.Id.ToString(), "TotalAlerts", resource.TotalAlerts);
            if (UpdateIntervalCounter)
            {
                // Read turns a missing IntervalCounter into 1 and an empty one into 0. Skipping
                // this write therefore keeps whatever counter the file already has, or 1 if it has
                // none.
                reader.Write(resource.Id.ToString(), "IntervalCounter", resource.IntervalCounter);
            }
            // The three flags are stored through bool.ToString(), which gives "True" or "False".
            // Read upper-cases the text and compares it with "TRUE", so anything else, including a
            // missing key, loads as false.
            reader.Write(resource.Id.ToString(), "FirstEMailNotificationSend", resource.FirstEMailNotificationSend.ToString());
            reader.Write(resource.Id.ToString(), "FirstSMSNotificationSend", resource.FirstSMSNotificationSend.ToString());
            reader.Write(resource.Id.ToString(), "ActionsExecuted", resource.ActionsExecuted.ToString());

            // Only directory, file and HTTP resources keep extra status. Each branch casts
            // ResourceDetails[0] to its detail class, so ObjectType and the first detail object
            // must agree. A mismatch throws InvalidCastException, and an empty details list throws
            // ArgumentOutOfRangeException.
            if (resource.ObjectType == Resource.ResourceType.rtDirectory)
            {
                ResourceDirectory rd = (ResourceDirectory)resource.ResourceDetails[0];
                // The key repeats the resource id even though the section is already that id. For
                // a resource whose Id prints as G, section [G] gets the key DirectoryTempSizeG.
                // Read builds the same composed key, so both places must change together.
                reader.Write(resource.Id.ToString(), "DirectoryTempSize" + resource.Id.ToString(), rd.DirectoryTempSize.ToString());

                // Null and empty Parameters both lead to the fixed zero string, so the stored key
                // is never blank. Only a non-empty value is written as it is.
                if (rd.Parameters != null)
                {
                    if (rd.Parameters != string.Empty)
                    {
                        reader.Write(resource.Id.ToString(), "DirectoryParameters" + resource.Id.ToString(), rd.Parameters);
                    }
                    else
                    {
                        reader.Write(resource.Id.ToString(), "DirectoryParameters" + resource.Id.ToString(), "00000000000");
                    }
                }
                else
                {
                    reader.Write(resource.Id.ToString(), "DirectoryParameters" + resource.Id.ToString(), "00000000000");
                }
            }

            // A file resource keeps its content hash and a parameter string in the status file,
            // under keys that carry the id suffix. These are the keys the rtFile branch of Read
            // looks up.
            if (resource.ObjectType == Resource.ResourceType.rtFile)
            {
                ResourceFile rf = (ResourceFile)resource.ResourceDetails[0];
                reader.Write(resource.Id.ToString(), "FileHash" + resource.Id.ToString(), rf.FileHash);

                // The same null-or-empty rule as for directories: either case stores the fixed
                // zero string, so FileParameters always holds some text after a save.
                if (rf.Parameters != null)
                {
                    if (rf.Parameters != string.Empty)
                    {
                        reader.Write(resource.Id.ToString(), "FileParameters" + resource.Id.ToString(), rf.Parameters);
                    }
                    else
                    {
                        reader.Write(resource.Id.ToString(), "FileParameters" + resource.Id.ToString(), "00000000000");
                    }
                }
                else
                {
                    reader.Write(resource.Id.ToString(), "FileParameters" + resource.Id.ToString(), "00000000000");
                }
            }

            // An HTTP resource stores its hash under the FileHash prefix as well. The rtHTTP
            // branch of Read loads rh.FileHash from that same id-suffixed key.
            if (resource.ObjectType == Resource.ResourceType.rtHTTP)
            {
                ResourceHTTP rh = (ResourceHTTP)resource.ResourceDetails[0];

                reader.Write(resource.Id.ToString(), "FileHash" + resource.Id.ToString(), rh.FileHash);
            }
        }

        /// <summary>
        /// The bulk form of WriteStatusForRecource. While holding MutexStatusFile, it writes the
        /// status keys of every resource of every server in ServerList, in list order, and always
        /// includes IntervalCounter.
        /// </summary>
        public void WriteStatus()
        {
            try
            {
                // WaitOne blocks with no timeout until no other thread or process holds the status
                // mutex. The finally block further down releases it however the writing ends.
                MutexStatusFile.WaitOne();

                try
                {
                    // Any exception while writing is logged through SICore.WriteDebugLog and then
                    // swallowed. Servers and resources after the one that failed are not written,
                    // and the caller is not told.
                    IniReader statusIni = new IniReader(SICore.getStatusConfigFile());

                    for (int i = 0; i < this.ServerList.Count; i++)
                    {
                        Server tmpS = new Server();
                        // The fresh Server made on the line above is replaced at once by the list
                        // item cast to Server. Each server's resources are then walked in their
                        // stored order.
                        tmpS = (Server)this.ServerList[i];

                        for (int j = 0; j < tmpS.Resources.Count; j++)
                        {
                            // Each Resources item is cast to Resource. Its Guid text names the
                            // status section, and Read matches that section to the resource
                            // section with the same name.
                            Resource tmpR = (Resource)tmpS.Resources[j];

                            // These seven keys match those in WriteStatusForRecource, except that
                            // IntervalCounter is written here with no option to skip it.
                            statusIni.Write(tmpR.Id.ToString(), "Status", tmpR.Status);
                            statusIni.Write(tmpR.Id.ToString(), "Alerts", tmpR.Alerts);
                            statusIni.Write(tmpR.Id.ToString(), "TotalAlerts", tmpR.TotalAlerts);
                            statusIni.Write(tmpR.Id.ToString(), "IntervalCounter", tmpR.IntervalCounter);
                            statusIni.Write(tmpR.Id.ToString(), "FirstEMailNotificationSend", tmpR.FirstEMailNotificationSend.ToString());
                            statusIni.Write(tmpR.Id.ToString(), "FirstSMSNotificationSend", tmpR.FirstSMSNotificationSend.ToString());
                            statusIni.Write(tmpR.Id.ToString(), "ActionsExecuted", tmpR.ActionsExecuted.ToString());

                            // The per-type status for directory, file and HTTP resources copies
                            // the logic of WriteStatusForRecource, including the id-suffixed keys
                            // and the zero-string fallback for empty or null Parameters.
                            if (tmpR.ObjectType == Resource.ResourceType.rtDirectory)
                            {
                                ResourceDirectory rd = (ResourceDirectory)tmpR.ResourceDetails[0];
                                statusIni.Write(tmpR.Id.ToString(), "DirectoryTempSize" + tmpR.Id.ToString(), rd.DirectoryTempSize.ToString());

                                if (rd.Parameters != null)
                                {
                                    if (rd.Parameters != string.Empty)
                                    {
                                        statusIni.Write(tmpR.Id.ToString(), "DirectoryParameters" + tmpR.Id.ToString(), rd.Parameters);
                                    }
                                    else
                                    {
                                        statusIni.Write(tmpR.Id.ToString(), "DirectoryParameters" + tmpR.Id.ToString(), "00000000000");
                                    }
                                }
                                else
                                {
                                    statusIni.Write(tmpR.Id.ToString(), "DirectoryParameters" + tmpR.Id.ToString(), "00000000000");
                                }
                            }

                            if (tmpR.ObjectType == Resource.ResourceType.rtFile)
                            {
                                ResourceFile rf = (ResourceFile)tmpR.ResourceDetails[0];
                                // The file hash key has the form FileHash followed by the id. Read
                                // fills ResourceFile.FileHash from the same key, so a hash
                                // computed in one run is compared against in the next.
                                statusIni.Write(tmpR.Id.ToString(), "FileHash" + tmpR.Id.ToString(), rf.FileHash);

                                if (rf.Parameters != null)
                                {
                                    if (rf.Parameters != string.Empty)
                                    {
                                        statusIni.Write(tmpR.Id.ToString(), "FileParameters" + tmpR.Id.ToString(), rf.Parameters);
                                    }
                                    else
                                    {
                                        statusIni.Write(tmpR.Id.ToString(), "FileParameters" + tmpR.Id.ToString(), "00000000000");
                                    }
                                }
                                else
                                {
                                    statusIni.Write(tmpR.Id.ToString(), "FileParameters" + tmpR.Id.ToString(), "00000000000");
                                }
                            }

                            if (tmpR.ObjectType == Resource.ResourceType.rtHTTP)
                            {
                                // The HTTP hash goes under the FileHash prefix, which is the key
                                // the rtHTTP branch of Read uses.
                                ResourceHTTP rh = (ResourceHTTP)tmpR.ResourceDetails[0];

                                statusIni.Write(tmpR.Id.ToString(), "FileHash" + tmpR.Id.ToString(), rh.FileHash);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The prefix passed to the debug log names this method, so logged failures can
                    // be told apart from those of the Write and Read paths.
                    SICore.WriteDebugLog("Servers WriteStatus() - ", ex);
                }
            }
            finally
            {
                MutexStatusFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Deletes the whole section for one server from the servers file while holding
        /// MutexStatusFile. It changes neither ServerList nor the resources file. That server's
        /// resource sections stay until RemoveResource is called for each one, and Read will not
        /// attach them to any server.
        /// </summary>
        public void RemoveServer(string Id)
        {
            try
            {
                MutexStatusFile.WaitOne();

                try
                {
                    IniReader serversIni = new IniReader(SICore.getServersConfigFile());

                    // Id must match the section name exactly, which is the Guid text WriteFile
                    // produced with Guid.ToString(). A different format deletes nothing.
                    serversIni.DeleteSection(Id);
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Servers RemoveServer() - ", ex);
                }
            }
            finally
            {
                MutexStatusFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Deletes one resource section from the resources file. The resource's section in the
        /// status file is left in place and is simply never read again once the resource section is
        /// gone.
        /// </summary>
        public void RemoveResource(string Id)
        {
            try
            {
                MutexStatusFile.WaitOne();

                try
                {
                    IniReader resourcesIni = new IniReader(SICore.getRessourcesConfigFile());

                    // If no section is named Id, nothing is removed. Exceptions are logged and
                    // swallowed, as in RemoveServer.
                    resourcesIni.DeleteSection(Id);
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Servers RemoveResource() - ", ex);
                }
            }
            finally
            {
                MutexStatusFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Writes every server and its resources without clearing the files first. The empty
        /// ServerId passed on is what makes WriteFile select every server.
        /// </summary>
        public void Write()
        {
            WriteFile(false, "");
        }

        /// <summary>
        /// Writes only the server whose Guid text equals ServerId, together with its resources. All
        /// other sections on disk stay as they are.
        /// </summary>
        public void Write(string ServerId)
        {
            WriteFile(false, ServerId);
        }

        /// <summary>
        /// Writes ServerList into the servers and resources files while holding MutexFile. With
        /// ClearFiles true, both files are emptied first, so afterwards they hold exactly what the
        /// list holds. Without it, keys are overwritten one by one and sections for servers no
        /// longer in the list survive. An empty ServerId writes every server; any other value
        /// writes only the matching one.
        /// </summary>
        public void WriteFile(bool ClearFiles, string ServerId)
        {
            try
            {
                MutexFile.WaitOne();
                try
                {
                    //Clear Files
                    if (ClearFiles)
                    {
                        //Clear Servers Config
                        SICore.ClearFile(SICore.getServersConfigFile());

                        //Clear Resources Config
                        SICore.ClearFile(SICore.getRessourcesConfigFile());
                    }

                    // The readers are created only after the optional clearing, so every write
                    // below goes into the emptied files.
                    IniReader serverIni = new IniReader(SICore.getServersConfigFile());
                    IniReader resourceIni = new IniReader(SICore.getRessourcesConfigFile());

                    bool writeAll = false;

                    // Matching compares ServerId with tmpS.Id.ToString() as an ordinal string
                    // comparison. That method prints the lowercase hyphenated Guid form, so a
                    // ServerId in another format matches no server and nothing is written.
                    if (ServerId == string.Empty)
                    {
                        writeAll = true;
                    }

                    for (int i = 0; i < this.ServerList.Count; i++)
                    {
                        Server tmpS = new Server();
                        tmpS = (Server)this.ServerList[i];

                        // NEW INSERT or Changed SERVER
                        if (tmpS.Id.ToString() == ServerId || writeAll)
                        {
                            // Write Server
                            serverIni.Write(tmpS.Id.ToString(), "Host", tmpS.Host);
                            // Server fields are written under the server's own section. The Read
                            // loop reads back the same key names, with empty-text defaults for the
                            // plain strings.
                            serverIni.Write(tmpS.Id.ToString(), "Description", tmpS.Description);
                            serverIni.Write(tmpS.Id.ToString(), "Domain", tmpS.Domain);
                            serverIni.Write(tmpS.Id.ToString(), "Username", tmpS.Username);
                            serverIni.Write(tmpS.Id.ToString(), "Group", tmpS.Group);
                            // Deactivated goes through the IniReader overload for its type. Read
                            // loads it with ReadBoolean and a default of false.
                            serverIni.Write(tmpS.Id.ToString(), "Deactivated", tmpS.Deactivated);
                            // The password is written only when it is not null. A null password
                            // leaves any encrypted value already in the file untouched, so the
                            // next Read still decrypts the old one.
                            if (tmpS.Password != null)
                            {
                                // Stored encrypted with EncryptPW, and Read decrypts it.
                                // GetServerPassword, by contrast, returns this stored text without
                                // decrypting it.
                                serverIni.Write(tmpS.Id.ToString(), "Password", Crypto.Encrypt(tmpS.Password, EncryptPW));
                            }

                            // Day schedule strings are saved unchanged. Read falls back to a fixed
                            // string of zeros for any day key that is missing.
                            serverIni.Write(tmpS.Id.ToString(), "Monday", tmpS.Monday);
                            serverIni.Write(tmpS.Id.ToString(), "Tuesday", tmpS.Tuesday);
                            serverIni.Write(tmpS.Id.ToString(), "Wednesday", tmpS.Wednesday);
                            serverIni.Write(tmpS.Id.ToString(), "Thursday", tmpS.Thursday);
                            serverIni.Write(tmpS.Id.ToString(), "Friday", tmpS.Friday);
                            serverIni.Write(tmpS.Id.ToString(), "Saturday", tmpS.Saturday);
                            serverIni.Write(tmpS.Id.ToString(), "Sunday", tmpS.Sunday);

                            // Each resource gets a section named by its own Guid, separate from
                            // the server section. The ServerId key written first is the only link
                            // Read uses to attach the resource back to its server.
                            for (int j = 0; j < tmpS.Resources.Count; j++)
                            {
                                Resource tmpR = (Resource)tmpS.Resources[j];

                                resourceIni.Write(tmpR.Id.ToString(), "ServerId", tmpS.Id.ToString());
                                // Type is the enum member name, such as rtHTTP. Read compares it
                                // with literal names, so renaming an enum member would leave
                                // stored resources of that type loaded with no detail object.
                                resourceIni.Write(tmpR.Id.ToString(), "Type", tmpR.ObjectType.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "Name", tmpR.Name);
                                resourceIni.Write(tmpR.Id.ToString(), "Description", tmpR.Description);
                                // IntervalUnit is stored as the enum name. Read maps exactly
                                // "itMinutes" to minutes and any other text, including nothing, to
                                // hours.
                                resourceIni.Write(tmpR.Id.ToString(), "Interval", tmpR.Interval.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "IntervalUnit", tmpR.IntervalUnit.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "Deactivated", tmpR.Deactivated.ToString());
                                // The SendRecoveryMessage property is stored under the key
                                // SendRecoveryNotifications. Read looks for that key name with a
                                // default of TRUE.
                                resourceIni.Write(tmpR.Id.ToString(), "SendRecoveryNotifications", tmpR.SendRecoveryMessage.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "SingleNotification", tmpR.SingleNotification.ToString());
                                // ChecksToIgnore falls back to 3 on read when missing, and
                                // Interval falls back to 1.
                                resourceIni.Write(tmpR.Id.ToString(), "ChecksToIgnore", tmpR.ChecksToIgnore.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "InhertMaintenance", tmpR.InhertMaintenance.ToString());
                                resourceIni.Write(tmpR.Id.ToString(), "Monday", tmpR.Monday);
                                resourceIni.Write(tmpR.Id.ToString(), "Tuesday", tmpR.Tuesday);
                                resourceIni.Write(tmpR.Id.ToString(), "Wednesday", tmpR.Wednesday);
                                resourceIni.Write(tmpR.Id.ToString(), "Thursday", tmpR.Thursday);
                                resourceIni.Write(tmpR.Id.ToString(), "Friday", tmpR.Friday);
                                resourceIni.Write(tmpR.Id.ToString(), "Saturday", tmpR.Saturday);
                                resourceIni.Write(tmpR.Id.ToString(), "Sunday", tmpR.Sunday);
                                // Line breaks in ExtraText are replaced with the token "#$$#" so
                                // the value fits on a single INI line. With Windows line ends,
                                // "a\r\nb" is stored as "a#$$#b", and Read swaps the token back.
                                resourceIni.Write(tmpR.Id.ToString(), "ExtraText", tmpR.ExtraText.Replace(Environment.NewLine, "#$$#"));

                                // Read treats this value as true unless its upper-cased text
                                // differs from "TRUE", and a missing key also counts as true.
                                resourceIni.Write(tmpR.Id.ToString(), "ExecuteActionsOnlyOnce", tmpR.ExecuteActionsOnlyOnce);

                                // Each block below handles one ResourceType and writes the fields
                                // of ResourceDetails[0], cast to that type's detail class. At most
                                // one block runs for a resource, because all of them test the same
                                // ObjectType against different members. Keys here must equal those
                                // in the matching branch of Read.
                                if (tmpR.ObjectType == Resource.ResourceType.rtNTP)
                                {
                                    ResourceNTP rntp = (ResourceNTP)tmpR.ResourceDetails[0];

                                    // NTP settings are written as they are. When a key is missing,
                                    // Read uses TimeZone "UTC +1", DayLightSavingTime true,
                                    // DifferenceSeconds 10 and DifferenceMinutes 0.
                                    resourceIni.Write(tmpR.Id.ToString(), "NTPServer", rntp.NTPServer);
                                    resourceIni.Write(tmpR.Id.ToString(), "TimeZone", rntp.TimeZone);
                                    resourceIni.Write(tmpR.Id.ToString(), "DayLightSavingTime", rntp.DayLightSavingTime);
                                    resourceIni.Write(tmpR.Id.ToString(), "DifferenceSeconds", rntp.DifferenceSeconds);
                                    resourceIni.Write(tmpR.Id.ToString(), "DifferenceMinutes", rntp.DifferenceMinutes);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtService)
                                {
                                    ResourceService rntp = (ResourceService)tmpR.ResourceDetails[0];
                                    // The only service setting stored is the internal name. Read
                                    // restores it with an empty default.
                                    resourceIni.Write(tmpR.Id.ToString(), "ServiceInternalName", rntp.ServiceInternalName);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtRAM)
                                {
                                    ResourceRAM res = (ResourceRAM)tmpR.ResourceDetails[0];
                                    // FreeMem is written as number text. Read parses it with
                                    // Convert.ToInt32 and an empty default, so a missing key makes
                                    // the parse throw.
                                    resourceIni.Write(tmpR.Id.ToString(), "FreeMem", res.FreeMem.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "FreeMemUnit", res.FreeMemUnit);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtSNMP)
                                {
                                    ResourceSNMP res = (ResourceSNMP)tmpR.ResourceDetails[0];
                                    resourceIni.Write(tmpR.Id.ToString(), "OID", res.OID);
                                    // OIDOperator is an integer, written as its decimal text and
                                    // parsed back with Convert.ToInt32. The reference value and
                                    // community string stay plain text.
                                    resourceIni.Write(tmpR.Id.ToString(), "OIDOperator", res.OIDOperator.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "OIDReferenceValue", res.OIDReferenceValue);
                                    resourceIni.Write(tmpR.Id.ToString(), "CommunityString", res.CommunityString);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtTCP)
                                {
                                    ResourceTCP res = (ResourceTCP)tmpR.ResourceDetails[0];
                                    // Read parses Timeout and Port with Convert.ToInt32 from an
                                    // empty default. A TCP section missing either key fails that
                                    // parse and ends the load through Read's outer catch.
                                    resourceIni.Write(tmpR.Id.ToString(), "Timeout", res.Timeout);
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtExitCode)
                                {
                                    ResourceExitCode res = (ResourceExitCode)tmpR.ResourceDetails[0];
                                    // CheckExitCode falls back to true on read, and ExitCode to 0.
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckExitCode", res.CheckExitCode);
                                    resourceIni.Write(tmpR.Id.ToString(), "ExeOutput", res.ExeOutput);
                                    resourceIni.Write(tmpR.Id.ToString(), "ExeParameters", res.ExeParameters);
                                    resourceIni.Write(tmpR.Id.ToString(), "ExePath", res.ExePath);
                                    resourceIni.Write(tmpR.Id.ToString(), "ExitCode", res.ExitCode);
                                    // Both operators are stored by enum member name. Read
                                    // recognises six names for ExitCodeOp and eight for
                                    // ExitOutputCodeOp, comparing each literally.
                                    resourceIni.Write(tmpR.Id.ToString(), "ExitCodeOp", res.ExitCodeOp.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "ExitOutputCodeOp", res.ExitOutputCodeOp.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtPrinter)
                                {
                                    ResourcePrinter res = (ResourcePrinter)tmpR.ResourceDetails[0];
                                    // Each printer condition is written through the IniReader
                                    // overload for its type. Read loads every one with ReadBoolean
                                    // and a default of false.
                                    resourceIni.Write(tmpR.Id.ToString(), "Printer", res.Printer);
                                    resourceIni.Write(tmpR.Id.ToString(), "GeneralError", res.GeneralError);
                                    resourceIni.Write(tmpR.Id.ToString(), "Offline", res.Offline);
                                    resourceIni.Write(tmpR.Id.ToString(), "LowPaper", res.LowPaper);
                                    resourceIni.Write(tmpR.Id.ToString(), "LowToner", res.LowToner);
                                    resourceIni.Write(tmpR.Id.ToString(), "NoPaper", res.NoPaper);
                                    resourceIni.Write(tmpR.Id.ToString(), "NoToner", res.NoToner);
                                    resourceIni.Write(tmpR.Id.ToString(), "OutputBinFull", res.OutputBinFull);
                                    resourceIni.Write(tmpR.Id.ToString(), "ServiceRequested", res.ServiceRequested);
                                    resourceIni.Write(tmpR.Id.ToString(), "DoorOpen", res.DoorOpen);
                                    resourceIni.Write(tmpR.Id.ToString(), "Jammed", res.Jammed);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtEmailRoute)
                                {
                                    ResourceEmailRoute res = (ResourceEmailRoute)tmpR.ResourceDetails[0];
                                    // Both the SMTP password and the mailbox password go through
                                    // Crypto.Encrypt. Every other route field is stored as plain
                                    // text.
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPHostname", res.SMTPHostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPPassword", Crypto.Encrypt(res.SMTPPassword, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPPort", res.SMTPPort);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPRecipient", res.SMTPRecipient);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPSender", res.SMTPSender);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPTimeout", res.SMTPTimeout);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPUsername", res.SMTPUsername);
                                    resourceIni.Write(tmpR.Id.ToString(), "UseSMTPAuthentication", res.UseSMTPAuthentication);
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckIMAP", res.CheckIMAP);
                                    resourceIni.Write(tmpR.Id.ToString(), "DeleteMessage", res.DeleteMessage);
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "Username", res.Username);
                                    resourceIni.Write(tmpR.Id.ToString(), "Password", Crypto.Encrypt(res.Password, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                    resourceIni.Write(tmpR.Id.ToString(), "Timeout", res.Timeout);
                                    // MinutesToWait falls back to 10 on read. UseSSL, CheckIMAP,
                                    // DeleteMessage and UseSMTPAuthentication fall back to false.
                                    resourceIni.Write(tmpR.Id.ToString(), "MinutesToWait", res.MinutesToWait);
                                    resourceIni.Write(tmpR.Id.ToString(), "UseSSL", res.UseSSL);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtSensor)
                                {
                                    ResourceSensor res = (ResourceSensor)tmpR.ResourceDetails[0];
                                    // Temperature is parsed back with Convert.ToInt32 and an empty
                                    // default, so it must be present and numeric for the load to
                                    // go on.
                                    resourceIni.Write(tmpR.Id.ToString(), "Temperature", res.Temperature.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtCPU)
                                {
                                    ResourceCPU res = (ResourceCPU)tmpR.ResourceDetails[0];
                                    // AverageUsage has the same rule: Read runs Convert.ToInt32 on
                                    // it with no numeric fallback.
                                    resourceIni.Write(tmpR.Id.ToString(), "AverageUsage", res.AverageUsage);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtSCRIPT)
                                {
                                    ResourceScript res = (ResourceScript)tmpR.ResourceDetails[0];
                                    // Only the path of the script file is stored. Read restores it
                                    // with an empty default.
                                    resourceIni.Write(tmpR.Id.ToString(), "ScriptFile", res.ScriptFile);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtISDN)
                                {
                                    // Each of the ten controller flags is stored as "1" or "0"
                                    // rather than as bool text. Read counts only the exact text
                                    // "1" as enabled, so "True" would load as false.
                                    ResourceISDN rS = (ResourceISDN)tmpR.ResourceDetails[0];
                                    if (rS.Controller1)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller1", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller1", "0");
                                    }

                                    if (rS.Controller2)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller2", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller2", "0");
                                    }

                                    if (rS.Controller3)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller3", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller3", "0");
                                    }

                                    if (rS.Controller4)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller4", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller4", "0");
                                    }

                                    if (rS.Controller5)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller5", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller5", "0");
                                    }

                                    if (rS.Controller6)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller6", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller6", "0");
                                    }

                                    if (rS.Controller7)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller7", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller7", "0");
                                    }

                                    if (rS.Controller8)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller8", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller8", "0");
                                    }

                                    if (rS.Controller9)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller9", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller9", "0");
                                    }

                                    if (rS.Controller10)
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller10", "1");
                                    }
                                    else
                                    {
                                        resourceIni.Write(tmpR.Id.ToString(), "Controller10", "0");
                                    }
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtPing)
                                {
                                    ResourcePing res = (ResourcePing)tmpR.ResourceDetails[0];
                                    // The Timeout property is stored under the key PingTimeout.
                                    // Read uses ReadInteger with a default of 20 for it and 3 for
                                    // EchoRequestsCount.
                                    resourceIni.Write(tmpR.Id.ToString(), "PingTimeout", res.Timeout.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EchoRequestsCount", res.EchoRequestsCount.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtDirectory)
                                {
                                    // These are the directory check settings. The run-time values
                                    // DirectoryTempSize and DirectoryParameters live in the status
                                    // file and are written by the WriteStatus methods, not here.
                                    ResourceDirectory sh = (ResourceDirectory)tmpR.ResourceDetails[0];
                                    resourceIni.Write(tmpR.Id.ToString(), "DirectoryPath", sh.DirectoryPath);
                                    resourceIni.Write(tmpR.Id.ToString(), "FileExtensionFilter", sh.FileExtensionFilter);
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfExists", sh.AlertIfExists.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfChanges", sh.AlertIfChanges.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsMoreThanXFiles", sh.AlertIfContainsMoreThanXFiles.ToString());
                                    // The numeric values are written as decimal text. On read,
                                    // AlertFileCount and AlertFileDateType default to "0", but
                                    // AlertSizeAboveValue, AlertFilesOlderValue and the minimum
                                    // value default to empty text, which Convert.ToInt32 rejects.
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertFileCount", sh.AlertFileCount.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfSizeAboveX", sh.AlertIfSizeAboveX.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertSizeAboveValue", sh.AlertSizeAboveValue.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertSizeAboveUnit", sh.AlertSizeAboveUnit);
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsXString", sh.AlertIfContainsXString.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertString", sh.AlertString);
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsFilesOlderThanX", sh.AlertIfContainsFilesOlderThanX.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertFilesOlderValue", sh.AlertFilesOlderValue.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertFileDateType", sh.AlertFileDateType.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsFilesOlderThanCheckMinimum", sh.AlertIfContainsFilesOlderThanCheckMinimum.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsFilesOlderThanCheckMinimumValue", sh.AlertIfContainsFilesOlderThanCheckMinimumValue.ToString());
                                    // Read defaults IncludeSubdirectories, TreatDirsLikeFiles and
                                    // every AlertIf flag to false when the key is missing.
                                    resourceIni.Write(tmpR.Id.ToString(), "IncludeSubdirectories", sh.IncludeSubdirectories.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "TreatDirsLikeFiles", sh.TreatDirsLikeFiles.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtHTTP)
                                {
                                    ResourceHTTP rh = (ResourceHTTP)tmpR.ResourceDetails[0];
                                    // These are the HTTP check settings. Its content hash is kept
                                    // in the status file instead. HttpTimeout stays text, and on
                                    // read it falls back to "30".
                                    resourceIni.Write(tmpR.Id.ToString(), "URL", rh.URL);
                                    resourceIni.Write(tmpR.Id.ToString(), "UserAgent", rh.UserAgent);
                                    resourceIni.Write(tmpR.Id.ToString(), "HttpTimeout", rh.HttpTimeout);
                                    resourceIni.Write(tmpR.Id.ToString(), "HttpUsername", rh.HttpUsername);
                                    // The HTTP password is encrypted here and decrypted in the
                                    // rtHTTP branch of Read.
                                    resourceIni.Write(tmpR.Id.ToString(), "HttpPassword", Crypto.Encrypt(rh.HttpPassword, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckString", rh.CheckString);
                                    // Read defaults CheckAvailability and CheckContentChanges to
                                    // true, and UseAuthentication, CheckContainsString,
                                    // StringContains, StringNotContains and AttachScreenshot to
                                    // false.
                                    resourceIni.Write(tmpR.Id.ToString(), "UseAuthentication", rh.UseAuthentication.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckAvailability", rh.CheckAvailability.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckContainsString", rh.CheckContainsString.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckContentChanges", rh.CheckContentChanges.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "StringContains", rh.StringContains.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "StringNotContains", rh.StringNotContains.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AttachScreenshot", rh.AttachScreenshot.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtFTP)
                                {
                                    ResourceFTP res = (ResourceFTP)tmpR.ResourceDetails[0];
                                    // FTP settings. Read falls back to port "21" and a timeout of
                                    // "30", and decrypts the password.
                                    resourceIni.Write(tmpR.Id.ToString(), "Host", res.Host);
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                    resourceIni.Write(tmpR.Id.ToString(), "Username", res.Username);
                                    resourceIni.Write(tmpR.Id.ToString(), "Password", Crypto.Encrypt(res.Password, EncryptPW));
                                    // The key written here is FTPTimeOut, while Read asks for
                                    // FTPTimeout. The timeout only comes back if the IniReader
                                    // treats key names without regard to case.
                                    resourceIni.Write(tmpR.Id.ToString(), "FTPTimeOut", res.FTPTimeout);
                                    resourceIni.Write(tmpR.Id.ToString(), "PassiveFTP", res.PassiveFTP.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtPOP3)
                                {
                                    ResourcePOP3 res = (ResourcePOP3)tmpR.ResourceDetails[0];
                                    // POP3 settings. Read falls back to port "110" and a timeout
                                    // of "30". UseSSL and CheckForMessages become true only if
                                    // their stored text upper-cases to TRUE.
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "TimeOut", res.POP3TimeOut);
                                    resourceIni.Write(tmpR.Id.ToString(), "POP3ServerUsername", res.POP3ServerUsername);
                                    resourceIni.Write(tmpR.Id.ToString(), "POP3ServerPassword", Crypto.Encrypt(res.POP3ServerPassword, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "UseSSL", res.UseSSL.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckForMessages", res.CheckForMessages.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtIMAP)
                                {
                                    ResourceIMAP res = (ResourceIMAP)tmpR.ResourceDetails[0];
                                    // IMAP settings. Read falls back to port "143" and a timeout
                                    // of "30". The mailbox is stored under IMAPMailbox and read
                                    // into ImapMailbox.
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "TimeOut", res.IMAPTimeOut);
                                    resourceIni.Write(tmpR.Id.ToString(), "IMAPMailbox", res.ImapMailbox);
                                    resourceIni.Write(tmpR.Id.ToString(), "IMAPServerUsername", res.IMAPServerUsername);
                                    resourceIni.Write(tmpR.Id.ToString(), "IMAPServerPassword", Crypto.Encrypt(res.IMAPServerPassword, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "UseSSL", res.UseSSL.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CheckForMessages", res.CheckForMessages.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtSMTP)
                                {
                                    ResourceSMTP res = (ResourceSMTP)tmpR.ResourceDetails[0];
                                    // SMTP check settings. Read falls back to port "25" and a
                                    // timeout of "30". The username and password are stored under
                                    // the shorter keys SMTPUsername and SMTPPassword.
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "TimeOut", res.TimeOut);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPUsername", res.SMTPServerUsername);
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPPassword", Crypto.Encrypt(res.SMTPServerPassword, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "SMTPRecipients", res.SMTPRecipients);
                                    resourceIni.Write(tmpR.Id.ToString(), "UseAuthentication", res.UseAuthentication.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "SenderAddress", res.SenderAddress);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtProcess)
                                {
                                    ResourceProcess res = (ResourceProcess)tmpR.ResourceDetails[0];
                                    // Instances stays text. AlertAtLease goes through
                                    // bool.ToString(), and Read counts only text that upper-cases
                                    // to TRUE.
                                    resourceIni.Write(tmpR.Id.ToString(), "ProcessName", res.ProcessName);
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertAtLease", res.AlertAtLease.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "Instances", res.Instances);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtMSSql)
                                {
                                    ResourceMSSql res = (ResourceMSSql)tmpR.ResourceDetails[0];
                                    // The four database check types each encrypt their password
                                    // the same way. The Hostname, Username, Database and Query
                                    // keys are shared by MSSql, Oracle and MySql.
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "Username", res.Username);
                                    resourceIni.Write(tmpR.Id.ToString(), "Password", Crypto.Encrypt(res.Password, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "Database", res.Database);
                                    resourceIni.Write(tmpR.Id.ToString(), "Query", res.Query);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtOracle)
                                {
                                    ResourceOracle res = (ResourceOracle)tmpR.ResourceDetails[0];
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "Username", res.Username);
                                    resourceIni.Write(tmpR.Id.ToString(), "Password", Crypto.Encrypt(res.Password, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "Database", res.Database);
                                    resourceIni.Write(tmpR.Id.ToString(), "Query", res.Query);
                                    // Only Oracle stores a port. Read uses ReadInteger with a
                                    // default of 1521.
                                    resourceIni.Write(tmpR.Id.ToString(), "Port", res.Port);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtODBC)
                                {
                                    ResourceODBC res = (ResourceODBC)tmpR.ResourceDetails[0];
                                    // ODBC uses a data source name instead of a host, and stores
                                    // its credentials under the ODBCUsername and ODBCPassword
                                    // keys.
                                    resourceIni.Write(tmpR.Id.ToString(), "DSN", res.DSN);
                                    resourceIni.Write(tmpR.Id.ToString(), "Query", res.Query);
                                    resourceIni.Write(tmpR.Id.ToString(), "ODBCUsername", res.ODBCUsername);
                                    resourceIni.Write(tmpR.Id.ToString(), "ODBCPassword", Crypto.Encrypt(res.ODBCPassword, EncryptPW));
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtMySql)
                                {
                                    ResourceMySql res = (ResourceMySql)tmpR.ResourceDetails[0];
                                    resourceIni.Write(tmpR.Id.ToString(), "Hostname", res.Hostname);
                                    resourceIni.Write(tmpR.Id.ToString(), "Username", res.Username);
                                    resourceIni.Write(tmpR.Id.ToString(), "Password", Crypto.Encrypt(res.Password, EncryptPW));
                                    resourceIni.Write(tmpR.Id.ToString(), "Database", res.Database);
                                    resourceIni.Write(tmpR.Id.ToString(), "Query", res.Query);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtDrive)
                                {
                                    ResourceDrive res = (ResourceDrive)tmpR.ResourceDetails[0];
                                    // Drive settings are stored and read back as plain strings
                                    // with empty defaults. No numeric parse happens at load time.
                                    resourceIni.Write(tmpR.Id.ToString(), "DriveLetter", res.DriveLetter);
                                    resourceIni.Write(tmpR.Id.ToString(), "DriveSpace", res.DriveSpace);
                                    resourceIni.Write(tmpR.Id.ToString(), "DriveSpaceUnit", res.DriveSpaceUnit);
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtFile)
                                {
                                    ResourceFile rf = (ResourceFile)tmpR.ResourceDetails[0];
                                    // File check settings. FileHash and FileParameters live in the
                                    // status file and are written by the WriteStatus methods.
                                    resourceIni.Write(tmpR.Id.ToString(), "Filename", rf.Filename);
                                    resourceIni.Write(tmpR.Id.ToString(), "FileString", rf.FileString);

                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfExists", rf.AlertIfExists.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfChanges", rf.AlertIfChanges.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfContainsString", rf.AlertIfContainsString.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfExists", rf.AlertIfExists.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "AlertIfNotExists", rf.AlertIfNotExists.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "CaseSensitive", rf.CaseSensitive.ToString());
                                }

                                if (tmpR.ObjectType == Resource.ResourceType.rtEventLog)
                                {
                                    ResourceEventLog rf = (ResourceEventLog)tmpR.ResourceDetails[0];
                                    // The event log filter strings are stored as they are. Each
                                    // Ignore key holds the matching exclusion value.
                                    resourceIni.Write(tmpR.Id.ToString(), "LogFileName", rf.LogFileName);

                                    resourceIni.Write(tmpR.Id.ToString(), "EventID", rf.EventID);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventIDIgnore", rf.EventIDIgnore);

                                    // Event type and option flags go through bool.ToString(). Read
                                    // defaults each one to false when it is missing.
                                    resourceIni.Write(tmpR.Id.ToString(), "EventTypeInformation", rf.EventTypeInformation.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EventTypeWarning", rf.EventTypeWarning.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EventTypeError", rf.EventTypeError.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EventTypeFailureAudit", rf.EventTypeFailureAudit.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EventTypeSuccessAudit", rf.EventTypeSuccessAudit.ToString());

                                    resourceIni.Write(tmpR.Id.ToString(), "EventContainsString", rf.EventContainsString.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "EventContainsStringIgnore", rf.EventContainsStringIgnore.ToString());
                                    resourceIni.Write(tmpR.Id.ToString(), "UseTimeSpan", rf.UseTimeSpan.ToString());

                                    resourceIni.Write(tmpR.Id.ToString(), "EventSource", rf.EventSource);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventCategory", rf.EventCategory);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventUser", rf.EventUser);

                                    resourceIni.Write(tmpR.Id.ToString(), "EventSourceIgnore", rf.EventSourceIgnore);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventCategoryIgnore", rf.EventCategoryIgnore);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventUserIgnore", rf.EventUserIgnore);

                                    resourceIni.Write(tmpR.Id.ToString(), "EventString", rf.EventString);
                                    resourceIni.Write(tmpR.Id.ToString(), "EventStringIgnore", rf.EventStringIgnore);

                                    resourceIni.Write(tmpR.Id.ToString(), "TimeSpan", rf.TimeSpan);
                                    resourceIni.Write(tmpR.Id.ToString(), "AttachLogsToMail", rf.AttachLogsToMail.ToString());
                                }


                                // Keys Action0 to Action10 are deleted before the current list is
                                // written, so a shorter list leaves no stale actions from an
                                // earlier save. Read likewise looks only at indices 0 to 10.
                                for (int n = 0; n < 11; n++)
                                {
                                    resourceIni.DeleteKey(tmpR.Id.ToString(), "Action" + n.ToString());
                                }

                                // Each action becomes the key Action followed by its index. The
                                // value is a type tag, a colon and comma-separated fields. Read
                                // cuts off the tag, splits at commas and assigns fields by
                                // position, so the field order here must match the indices used
                                // there.
                                for (int n = 0; n < tmpR.Actions.Count; n++)
                                {
                                    if (tmpR.Actions[n] is Action_Script)
                                    {
                                        Action_Script acS = (Action_Script)tmpR.Actions[n];
                                        // The script text follows "SCRIPT:" unsplit. Read takes
                                        // everything after those seven characters and trims it, so
                                        // commas inside the script survive.
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "SCRIPT:" + acS.Script);
                                    }

                                    if (tmpR.Actions[n] is Action_Service)
                                    {
                                        Action_Service acS = (Action_Service)tmpR.Actions[n];
                                        // Fields in order: Hostname, Name, CtrlType, Username,
                                        // encrypted Password, Domain. Read maps them to argu[0]
                                        // through argu[5], so a comma inside any plain field would
                                        // shift the ones after it.
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "SERVICE:" + acS.Hostname + "," + acS.Name + "," + acS.CtrlType + "," + acS.Username + "," + Crypto.Encrypt(acS.Password, EncryptPW) + "," + acS.Domain);
                                    }

                                    if (tmpR.Actions[n] is Action_Url)
                                    {
                                        Action_Url acS = (Action_Url)tmpR.Actions[n];
                                        // The whole URL is encrypted, then written after "URL:".
                                        // Read splits the rest at commas and decrypts only
                                        // argu[0].
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "URL:" + Crypto.Encrypt(acS.Url, EncryptPW));
                                    }

                                    if (tmpR.Actions[n] is Action_Process)
                                    {
                                        Action_Process acS = (Action_Process)tmpR.Actions[n];
                                        // Fields: Filename, Parameters and CheckRunning, which
                                        // prints as True or False. Read compares argu[2],
                                        // upper-cased, with "TRUE".
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "PROCESS:" + acS.Filename + "," + acS.Parameters + "," + acS.CheckRunning);
                                    }

                                    if (tmpR.Actions[n] is Action_Computer)
                                    {
                                        Action_Computer acS = (Action_Computer)tmpR.Actions[n];
                                        // Fields in order: Domain, Hostname, Restart, Username,
                                        // encrypted Password. Read takes Restart from argu[2],
                                        // even though it assigns Username and Password first.
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "COMPUTER:" + acS.Domain + "," + acS.Hostname + "," + acS.Restart + "," + acS.Username + "," + Crypto.Encrypt(acS.Password, EncryptPW));
                                    }

                                    if (tmpR.Actions[n] is Action_EventLog)
                                    {
                                        Action_EventLog acS = (Action_EventLog)tmpR.Actions[n];
                                        // Commas are removed from Message and EventLogSource so
                                        // the positional split on read stays aligned. For example,
                                        // "disk full, retry" is stored as "disk full retry". Read
                                        // expects seven fields and parses fields 1, 2, 3 and 5 as
                                        // integers.
                                        resourceIni.Write(tmpR.Id.ToString(), "Action" + n.ToString(), "EVENTLOG:" + acS.HostName + "," + acS.EventLog + "," + acS.EventLogId + "," + acS.EventLogType + "," + acS.Message.Replace(",", "") + "," + acS.EventLogCategory + "," + acS.EventLogSource.Replace(",", ""));
                                    }
                                }


                                // Recipients are joined into one comma-separated value. For items
                                // "a" and "b" the loop builds "a,b,", and the trim below turns
                                // that into "a,b".
                                string rec = string.Empty;

                                for (int n = 0; n < tmpR.Recipients.Count; n++)
                                {
                                    rec = rec + tmpR.Recipients[n].ToString() + ",";
                                }

                                // The trailing comma is dropped. With no recipients, rec stays
                                // empty and an empty Recipients value is written, which Read turns
                                // into an empty list.
                                if (rec.EndsWith(","))
                                {
                                    rec = rec.Substring(0, rec.Length - 1);
                                }

                                resourceIni.Write(tmpR.Id.ToString(), "Recipients", rec);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the write where it happened and is only logged. Keys
                    // already written stay in the files, so the files can hold part old and part
                    // new data.
                    SICore.WriteDebugLog("Servers Write() - ", ex);
                }

            }
            finally
            {
                // Released on every path out of WriteFile, including after a logged exception.
                MutexFile.ReleaseMutex();
            }
        }





        /// <summary>
        /// Reads one server's Username straight from the servers file while holding MutexFile. It
        /// returns empty text when the section or key is missing or the read throws, and does not
        /// look at ServerList.
        /// </summary>
        public string GetServerUsername(string ServerId)
        {
            string tmpResult = string.Empty;

            try
            {
                MutexFile.WaitOne();

                try
                {
                    IniReader serverIni = new IniReader(SICore.getServersConfigFile());

                    // ServerId must be the section name, meaning the Guid text that WriteFile
                    // writes. Any other form falls back to the empty default.
                    tmpResult = serverIni.ReadString(ServerId, "Username", "");
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Servers GetServerUsername() - ", ex);
                }

                // A return inside the try still runs the finally block, so the mutex is released
                // before the value reaches the caller.
                return tmpResult;

            }
            finally
            {
                MutexFile.ReleaseMutex();
            }


        }

        /// <summary>
        /// Returns the distinct, non-empty Group values found across all server sections, sorted.
        /// For groups "Web", "", "DB" and "Web" it returns "DB" and "Web". Unlike the other
        /// readers, it holds no mutex and catches no exceptions.
        /// </summary>
        public List<string> GetGroups()
        {
            IniReader serverIni = new IniReader(SICore.getServersConfigFile());

            ArrayList servers = new ArrayList();
            List<string> tmpResult = new List<string>();

            // Server section names are collected first, skipping empty ones, which is the same
            // filter Read applies.
            foreach (string s in serverIni.GetSectionNames())
            {
                if (s != string.Empty)
                {
                    servers.Add(s);
                }
            }


            foreach (string ServerId in servers)
            {
                string Group = serverIni.ReadString(ServerId, "Group", "");

                // Contains is an ordinal, case-sensitive comparison, so "Web" and "web" are kept
                // as two groups. Empty groups are left out.
                if (!tmpResult.Contains(Group) && Group.Length > 0)
                {
                    tmpResult.Add(Group);
                }
            }


            // List<string>.Sort uses the default comparer for strings, which compares by the
            // current culture.
            tmpResult.Sort();

            return tmpResult;


        }


        /// <summary>
        /// Returns a server's Password value exactly as stored. WriteFile wrote that value through
        /// Crypto.Encrypt, and unlike Read this method does not call Crypto.Decrypt.
        /// </summary>
        public string GetServerPassword(string ServerId)
        {
            string tmpResult = string.Empty;

            try
            {
                MutexFile.WaitOne();

                try
                {
                    IniReader serverIni = new IniReader(SICore.getServersConfigFile());

                    // The empty default covers a missing key as well as a server whose password
                    // was null at every save.
                    tmpResult = serverIni.ReadString(ServerId, "Password", "");
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Servers GetServerPassword() - ", ex);
                }

                return tmpResult;

            }
            finally
            {
                MutexFile.ReleaseMutex();
            }

        }
        /// <summary>
        /// Same pattern as GetServerUsername, for the Domain key: it holds MutexFile, returns empty
        /// text when the value is missing or on error, and logs the exception.
        /// </summary>
        public string GetServerDomain(string ServerId)
        {
            string tmpResult = string.Empty;

            try
            {
                MutexFile.WaitOne();

                try
                {
                    IniReader serverIni = new IniReader(SICore.getServersConfigFile());

                    tmpResult = serverIni.ReadString(ServerId, "Domain", "");
                }
                catch (Exception ex)
                {
                    SICore.WriteDebugLog("Servers GetServerDomain() - ", ex);
                }

                return tmpResult;

            }
            finally
            {
                MutexFile.ReleaseMutex();
            }

        }

        /// <summary>
        /// Loads every server. The empty ServerId passed on is what makes Read select all of them.
        /// </summary>
        public void Read()
        {
            Read("");
        }

        /// <summary>
        /// Rebuilds ServerList from the three files while holding MutexFile. The list is cleared
        /// first, so after Read with a specific id it holds only that server, or nothing if no
        /// section matches. For each selected server, every resource section is checked, and those
        /// whose ServerId equals the server's section name are loaded. Each one gets a detail
        /// object chosen by Type, then status values, recipients and actions.
        /// </summary>
        public void Read(string ServerId)
        {
            try
            {
                MutexFile.WaitOne();

                try
                {
                    // Settings come from the servers and resources files. The status file supplies
                    // each resource's counters, flags, hashes and directory snapshot values.
                    IniReader serverIni = new IniReader(SICore.getServersConfigFile());
                    IniReader resourceIni = new IniReader(SICore.getRessourcesConfigFile());
                    IniReader statusIni = new IniReader(SICore.getStatusConfigFile());

                    ArrayList servers = new ArrayList();
                    ArrayList resources = new ArrayList();

                    // The list is cleared before parsing. If an exception cuts parsing short,
                    // ServerList keeps only the servers finished before the failure.
                    this.ServerList.Clear();


                    // Empty server section names are skipped. Resource section names are all taken
                    // as they come, and the ServerId test below filters them.
                    foreach (string s in serverIni.GetSectionNames())
                    {
                        if (s != string.Empty)
                        {
                            servers.Add(s);
                        }
                    }

                    foreach (string s in resourceIni.GetSectionNames())
                    {
                        resources.Add(s);
                    }



                    // An empty ServerId means load everything. Otherwise only the section whose
                    // name equals ServerId exactly, as an ordinal comparison, is loaded.
                    bool LoadAll = true;

                    if (ServerId != string.Empty)
                    {
                        LoadAll = false;
                    }


                    foreach (string ServerSectionName in servers)
                    {
                        if (ServerId == ServerSectionName || LoadAll)
                        {
                            Server ser = new Server();

                            // new Guid throws FormatException for a section name that is not a
                            // Guid. That escapes to the outer catch, and the servers after it are
                            // not loaded.
                            ser.Id = new Guid(ServerSectionName);
                            ser.Host = serverIni.ReadString(ServerSectionName, "Host", "");
                            ser.Description = serverIni.ReadString(ServerSectionName, "Description", "");
                            ser.Domain = serverIni.ReadString(ServerSectionName, "Domain", "");
                            ser.Username = serverIni.ReadString(ServerSectionName, "Username", "");

                            // Decrypts the stored password. When the key is missing, Decrypt is
                            // handed empty text.
                            ser.Password = Crypto.Decrypt(serverIni.ReadString(ServerSectionName, "Password", ""), EncryptPW);
                            ser.Group = serverIni.ReadString(ServerSectionName, "Group", "");
                            // ReadBoolean defaults to false, so a server with no Deactivated key
                            // loads as active.
                            ser.Deactivated = serverIni.ReadBoolean(ServerSectionName, "Deactivated", false);

                            // A missing day key falls back to a fixed string of zeros, the same
                            // default used for resource schedules.
                            ser.Monday = serverIni.ReadString(ServerSectionName, "Monday", "000000000000000000000000");
                            ser.Tuesday = serverIni.ReadString(ServerSectionName, "Tuesday", "000000000000000000000000");
                            ser.Wednesday = serverIni.ReadString(ServerSectionName, "Wednesday", "000000000000000000000000");
                            ser.Thursday = serverIni.ReadString(ServerSectionName, "Thursday", "000000000000000000000000");
                            ser.Friday = serverIni.ReadString(ServerSectionName, "Friday", "000000000000000000000000");
                            ser.Saturday = serverIni.ReadString(ServerSectionName, "Saturday", "000000000000000000000000");
                            ser.Sunday = serverIni.ReadString(ServerSectionName, "Sunday", "000000000000000000000000");


                            // Every resource section is scanned for every selected server, so
                            // loading S servers with R resources makes S×R ServerId lookups.
                            // Matching resources are added in section order.
                            foreach (string ReourceSectionName in resources)
                            {
                                // An exact string match between the stored ServerId and the
                                // section name. Both come from Guid.ToString() in WriteFile, so
                                // they line up as long as the files were written by it.
                                if (resourceIni.ReadString(ReourceSectionName, "ServerId", "") == ServerSectionName)
                                {
                                    Resource res = new Resource();
                                    // The resource Guid is parsed from the section name under the
                                    // same rule as servers: a malformed name throws and ends the
                                    // load.
                                    res.Id = new Guid(ReourceSectionName);
                                    res.Name = resourceIni.ReadString(ReourceSectionName, "Name", "");
                                    res.Description = resourceIni.ReadString(ReourceSectionName, "Description", "");
                                    // ReadInteger supplies 1 for a missing Interval and 3 for a
                                    // missing ChecksToIgnore.
                                    res.Interval = resourceIni.ReadInteger(ReourceSectionName, "Interval", 1);
                                    res.Deactivated = resourceIni.ReadBoolean(ReourceSectionName, "Deactivated", false);
                                    res.ChecksToIgnore = resourceIni.ReadInteger(ReourceSectionName, "ChecksToIgnore", 3);

                                    res.Monday = resourceIni.ReadString(ReourceSectionName, "Monday", "000000000000000000000000");
                                    res.Tuesday = resourceIni.ReadString(ReourceSectionName, "Tuesday", "000000000000000000000000");
                                    res.Wednesday = resourceIni.ReadString(ReourceSectionName, "Wednesday", "000000000000000000000000");
                                    res.Thursday = resourceIni.ReadString(ReourceSectionName, "Thursday", "000000000000000000000000");
                                    res.Friday = resourceIni.ReadString(ReourceSectionName, "Friday", "000000000000000000000000");
                                    res.Saturday = resourceIni.ReadString(ReourceSectionName, "Saturday", "000000000000000000000000");
                                    res.Sunday = resourceIni.ReadString(ReourceSectionName, "Sunday", "000000000000000000000000");
                                    // Turns the "#$$#" token back into Environment.NewLine. For
                                    // example, "a#$$#b" becomes "a", a line break, then "b".
                                    res.ExtraText = resourceIni.ReadString(ReourceSectionName, "ExtraText", "").Replace("#$$#", Environment.NewLine);

                                    // Text-stored booleans are upper-cased and compared with
                                    // "TRUE", and the default decides a missing key.
                                    // ExecuteActionsOnlyOnce, InhertMaintenance and
                                    // SendRecoveryNotifications default to true, and
                                    // SingleNotification to false.
                                    if (resourceIni.ReadString(ReourceSectionName, "ExecuteActionsOnlyOnce", "TRUE").ToUpper() == "TRUE")
                                    {
                                        res.ExecuteActionsOnlyOnce = true;
                                    }
                                    else
                                    {
                                        res.ExecuteActionsOnlyOnce = false;
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "InhertMaintenance", "TRUE").ToUpper() == "TRUE")
                                    {
                                        res.InhertMaintenance = true;
                                    }
                                    else
                                    {
                                        res.InhertMaintenance = false;
                                    }


                                    if (resourceIni.ReadString(ReourceSectionName, "SingleNotification", "FALSE").ToUpper() == "TRUE")
                                    {
                                        res.SingleNotification = true;
                                    }
                                    else
                                    {
                                        res.SingleNotification = false;
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "SendRecoveryNotifications", "TRUE").ToUpper() == "TRUE")
                                    {
                                        res.SendRecoveryMessage = true;
                                    }
                                    else
                                    {
                                        res.SendRecoveryMessage = false;
                                    }

                                    // Status values sit in their own try with an empty catch. A
                                    // failure keeps the fields set so far, leaves the rest at
                                    // Resource's defaults, and lets loading go on.
                                    try
                                    {
                                        // Status is read from the status-file section named by the
                                        // resource Guid, the same section the WriteStatus methods
                                        // fill.
                                        res.Status = statusIni.ReadString(ReourceSectionName, "Status", "");
                                        res.Alerts = statusIni.ReadInteger(ReourceSectionName, "Alerts", 0);
                                        res.TotalAlerts = statusIni.ReadInteger(ReourceSectionName, "TotalAlerts", 0);

                                        // Three cases. A missing key gives the default "1", so
                                        // ReadInteger with default 1 is used. A key with empty
                                        // text sets the counter to 0. A key with a number gives
                                        // ReadInteger's value. ToUpper does not change the
                                        // emptiness test.
                                        if (statusIni.ReadString(ReourceSectionName, "IntervalCounter", "1").ToUpper() != string.Empty)
                                        {
                                            res.IntervalCounter = statusIni.ReadInteger(ReourceSectionName, "IntervalCounter", 1);
                                        }
                                        else
                                        {
                                            res.IntervalCounter = 0;
                                        }



                                        // The notification and action flags default to FALSE, so a
                                        // resource with no status section starts with none of them
                                        // set.
                                        if (statusIni.ReadString(ReourceSectionName, "FirstEMailNotificationSend", "FALSE").ToUpper() == "TRUE")
                                        {
                                            res.FirstEMailNotificationSend = true;
                                        }
                                        else
                                        {
                                            res.FirstEMailNotificationSend = false;
                                        }

                                        if (statusIni.ReadString(ReourceSectionName, "FirstSMSNotificationSend", "FALSE").ToUpper() == "TRUE")
                                        {
                                            res.FirstSMSNotificationSend = true;
                                        }
                                        else
                                        {
                                            res.FirstSMSNotificationSend = false;
                                        }

                                        if (statusIni.ReadString(ReourceSectionName, "ActionsExecuted", "FALSE").ToUpper() == "TRUE")
                                        {
                                            res.ActionsExecuted = true;
                                        }
                                        else
                                        {
                                            res.ActionsExecuted = false;
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }

                                    // Only the exact text "itMinutes" selects minutes. Other text,
                                    // such as "itHours", "minutes" or nothing, selects itHours.
                                    if (resourceIni.ReadString(ReourceSectionName, "IntervalUnit", "") == "itMinutes")
                                    {
                                        res.IntervalUnit = Resource.IntervalType.itMinutes;
                                    }
                                    else
                                    {
                                        res.IntervalUnit = Resource.IntervalType.itHours;
                                    }

                                    // The Type text is read again for each branch below. At most
                                    // one branch matches, since each compares with a different
                                    // literal. An unknown or missing Type leaves ObjectType at
                                    // Resource's default and adds no detail object.
                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtHTTP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtHTTP;
                                        ResourceHTTP rh = new ResourceHTTP();

                                        rh.URL = resourceIni.ReadString(ReourceSectionName, "URL", "");
                                        rh.UserAgent = resourceIni.ReadString(ReourceSectionName, "UserAgent", "");
                                        // HttpTimeout stays text and falls back to "30" when
                                        // missing.
                                        rh.HttpTimeout = resourceIni.ReadString(ReourceSectionName, "HttpTimeout", "30");
                                        rh.HttpUsername = resourceIni.ReadString(ReourceSectionName, "HttpUsername", "");
                                        rh.HttpPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "HttpPassword", ""), EncryptPW);
                                        rh.CheckString = resourceIni.ReadString(ReourceSectionName, "CheckString", "");
                                        // The hash is taken from the status file, under the
                                        // id-suffixed FileHash key that the WriteStatus methods
                                        // write for HTTP resources.
                                        rh.FileHash = statusIni.ReadString(ReourceSectionName, "FileHash" + res.Id.ToString(), "");

                                        if (resourceIni.ReadString(ReourceSectionName, "AttachScreenshot", "FALSE").ToUpper() == "TRUE")
                                        {
                                            rh.AttachScreenshot = true;
                                        }
                                        else
                                        {
                                            rh.AttachScreenshot = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "UseAuthentication", "FALSE").ToUpper() == "TRUE")
                                        {
                                            rh.UseAuthentication = true;
                                        }
                                        else
                                        {
                                            rh.UseAuthentication = false;
                                        }

                                        // CheckAvailability and CheckContentChanges default to
                                        // true. The other HTTP flags read here default to false.
                                        if (resourceIni.ReadString(ReourceSectionName, "CheckAvailability", "TRUE").ToUpper() == "TRUE")
                                        {
                                            rh.CheckAvailability = true;
                                        }
                                        else
                                        {
                                            rh.CheckAvailability = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "CheckContentChanges", "TRUE").ToUpper() == "TRUE")
                                        {
                                            rh.CheckContentChanges = true;
                                        }
                                        else
                                        {
                                            rh.CheckContentChanges = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "CheckContainsString", "FALSE").ToUpper() == "TRUE")
                                        {
                                            rh.CheckContainsString = true;
                                        }
                                        else
                                        {
                                            rh.CheckContainsString = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "StringContains", "FALSE").ToUpper() == "TRUE")
                                        {
                                            rh.StringContains = true;
                                        }
                                        else
                                        {
                                            rh.StringContains = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "StringNotContains", "FALSE").ToUpper() == "TRUE")
                                        {
                                            rh.StringNotContains = true;
                                        }
                                        else
                                        {
                                            rh.StringNotContains = false;
                                        }

                                        // The only detail object added for this resource. The
                                        // write methods later reach it as ResourceDetails[0].
                                        res.ResourceDetails.Add(rh);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtDirectory")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtDirectory;
                                        ResourceDirectory sh = new ResourceDirectory();

                                        // Every directory AlertIf flag and option in this branch
                                        // defaults to FALSE when missing.
                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfExists", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfExists = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfExists = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfChanges", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfChanges = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfChanges = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfContainsMoreThanXFiles", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfContainsMoreThanXFiles = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfContainsMoreThanXFiles = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfSizeAboveX", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfSizeAboveX = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfSizeAboveX = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfContainsXString", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfContainsXString = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfContainsXString = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfContainsFilesOlderThanX", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfContainsFilesOlderThanX = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfContainsFilesOlderThanX = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfContainsFilesOlderThanCheckMinimum", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.AlertIfContainsFilesOlderThanCheckMinimum = true;
                                        }
                                        else
                                        {
                                            sh.AlertIfContainsFilesOlderThanCheckMinimum = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "TreatDirsLikeFiles", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.TreatDirsLikeFiles = true;
                                        }
                                        else
                                        {
                                            sh.TreatDirsLikeFiles = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "IncludeSubdirectories", "FALSE").ToUpper() == "TRUE")
                                        {
                                            sh.IncludeSubdirectories = true;
                                        }
                                        else
                                        {
                                            sh.IncludeSubdirectories = false;
                                        }

                                        sh.DirectoryPath = resourceIni.ReadString(ReourceSectionName, "DirectoryPath", "");
                                        sh.FileExtensionFilter = resourceIni.ReadString(ReourceSectionName, "FileExtensionFilter", "");
                                        // AlertFileCount and AlertFileDateType fall back to "0"
                                        // and parse safely. AlertSizeAboveValue,
                                        // AlertFilesOlderValue and the CheckMinimum value fall
                                        // back to empty text. Convert.ToInt32 throws
                                        // FormatException on that, which ends the whole load
                                        // through the outer catch.
                                        sh.AlertFileCount = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AlertFileCount", "0"));
                                        sh.AlertSizeAboveValue = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AlertSizeAboveValue", ""));
                                        sh.AlertSizeAboveUnit = resourceIni.ReadString(ReourceSectionName, "AlertSizeAboveUnit", "");
                                        sh.AlertString = resourceIni.ReadString(ReourceSectionName, "AlertString", "");
                                        sh.AlertFilesOlderValue = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AlertFilesOlderValue", ""));
                                        sh.AlertFileDateType = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AlertFileDateType", "0"));
                                        sh.AlertIfContainsFilesOlderThanCheckMinimumValue = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AlertIfContainsFilesOlderThanCheckMinimumValue", ""));


                                        // A directory that was never snapshotted gets the default
                                        // "-1", which parses to -1. Int64 leaves room for totals
                                        // beyond Int32.
                                        sh.DirectoryTempSize = Convert.ToInt64(statusIni.ReadString(ReourceSectionName, "DirectoryTempSize" + res.Id.ToString(), "-1"));
                                        // Parameters is empty until a status writer has stored a
                                        // value. From then on it holds either the saved text or
                                        // the fixed zero string.
                                        sh.Parameters = statusIni.ReadString(ReourceSectionName, "DirectoryParameters" + res.Id.ToString(), "");


                                        res.ResourceDetails.Add(sh);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtIMAP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtIMAP;
                                        ResourceIMAP resDetail = new ResourceIMAP();

                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        // IMAP port and timeout fall back to "143" and "30".
                                        // UseSSL and CheckForMessages fall back to false.
                                        resDetail.Port = resourceIni.ReadString(ReourceSectionName, "Port", "143");
                                        resDetail.IMAPTimeOut = resourceIni.ReadString(ReourceSectionName, "TimeOut", "30");
                                        resDetail.IMAPServerUsername = resourceIni.ReadString(ReourceSectionName, "IMAPServerUsername", "");
                                        resDetail.ImapMailbox = resourceIni.ReadString(ReourceSectionName, "IMAPMailbox", "");
                                        resDetail.IMAPServerPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "IMAPServerPassword", ""), EncryptPW);

                                        if (resourceIni.ReadString(ReourceSectionName, "UseSSL", "FALSE").ToUpper() == "TRUE")
                                        {
                                            resDetail.UseSSL = true;
                                        }
                                        else
                                        {
                                            resDetail.UseSSL = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "CheckForMessages", "FALSE").ToUpper() == "TRUE")
                                        {
                                            resDetail.CheckForMessages = true;
                                        }
                                        else
                                        {
                                            resDetail.CheckForMessages = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtPOP3")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtPOP3;
                                        ResourcePOP3 resDetail = new ResourcePOP3();

                                        // POP3 port and timeout fall back to "110" and "30". Its
                                        // flags have empty defaults, which also load as false.
                                        resDetail.Port = resourceIni.ReadString(ReourceSectionName, "Port", "110");
                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        resDetail.POP3TimeOut = resourceIni.ReadString(ReourceSectionName, "TimeOut", "30");
                                        resDetail.POP3ServerUsername = resourceIni.ReadString(ReourceSectionName, "POP3ServerUsername", "");
                                        resDetail.POP3ServerPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "POP3ServerPassword", ""), EncryptPW);

                                        if (resourceIni.ReadString(ReourceSectionName, "UseSSL", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.UseSSL = true;
                                        }
                                        else
                                        {
                                            resDetail.UseSSL = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "CheckForMessages", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.CheckForMessages = true;
                                        }
                                        else
                                        {
                                            resDetail.CheckForMessages = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtSMTP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtSMTP;
                                        ResourceSMTP resDetail = new ResourceSMTP();

                                        // The SMTP check reads back the same shorter credential
                                        // keys WriteFile uses. Port and timeout fall back to "25"
                                        // and "30".
                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        resDetail.Port = resourceIni.ReadString(ReourceSectionName, "Port", "25");
                                        resDetail.TimeOut = resourceIni.ReadString(ReourceSectionName, "TimeOut", "30");
                                        resDetail.SMTPServerUsername = resourceIni.ReadString(ReourceSectionName, "SMTPUsername", "");
                                        resDetail.SMTPServerPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "SMTPPassword", ""), EncryptPW);
                                        resDetail.SMTPRecipients = resourceIni.ReadString(ReourceSectionName, "SMTPRecipients", "");
                                        resDetail.SenderAddress = resourceIni.ReadString(ReourceSectionName, "SenderAddress", "");

                                        if (resourceIni.ReadString(ReourceSectionName, "UseAuthentication", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.UseAuthentication = true;
                                        }
                                        else
                                        {
                                            resDetail.UseAuthentication = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtExitCode")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtExitCode;
                                        ResourceExitCode resDetail = new ResourceExitCode();

                                        // CheckExitCode falls back to true and ExitCode to 0 when
                                        // the keys are missing.
                                        resDetail.CheckExitCode = resourceIni.ReadBoolean(ReourceSectionName, "CheckExitCode", true);
                                        resDetail.ExeOutput = resourceIni.ReadString(ReourceSectionName, "ExeOutput", "");
                                        resDetail.ExeParameters = resourceIni.ReadString(ReourceSectionName, "ExeParameters", "");
                                        resDetail.ExePath = resourceIni.ReadString(ReourceSectionName, "ExePath", "");
                                        resDetail.ExitCode = resourceIni.ReadInteger(ReourceSectionName, "ExitCode", 0);

                                        // The stored operator name is read again for each
                                        // comparison. An unknown or missing name matches none, and
                                        // ExitCodeOp keeps whatever value ResourceExitCode gave it
                                        // at construction.
                                        if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoEqualTo")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoEqualTo;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoGreaterorEqualThan")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoGreaterorEqualThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoGreaterThan")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoGreaterThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoLessOrEqualThan")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoLessOrEqualThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoLessThan")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoLessThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitCodeOp", "") == "ecoNotEqualTo")
                                        {
                                            resDetail.ExitCodeOp = Resource.ExitCodeOperator.ecoNotEqualTo;
                                        }

                                        // The output operator uses the same name-matching scheme
                                        // with eight recognised names. No match leaves the
                                        // constructed value in place.
                                        if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoContains")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoContains;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoDoesNotContain")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoDoesNotContain;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoEqualTo")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoEqualTo;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoGreaterorEqualThan")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoGreaterorEqualThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoGreaterThan")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoGreaterThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoLessOrEqualThan")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoLessOrEqualThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoLessThan")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoLessThan;
                                        }
                                        else if (resourceIni.ReadString(ReourceSectionName, "ExitOutputCodeOp", "") == "ecoNotEqualTo")
                                        {
                                            resDetail.ExitOutputCodeOp = Resource.ExitCodeOutputOperator.ecoNotEqualTo;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtSensor")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtSensor;
                                        ResourceSensor resDetail = new ResourceSensor();

                                        // The temperature must be stored as numeric text. The
                                        // empty default makes Convert.ToInt32 throw and ends the
                                        // load.
                                        resDetail.Temperature = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "Temperature", ""));

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtPrinter")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtPrinter;
                                        ResourcePrinter resDetail = new ResourcePrinter();

                                        resDetail.Printer = resourceIni.ReadString(ReourceSectionName, "Printer", "");
                                        // All eleven printer condition flags are read with
                                        // ReadBoolean and default to false.
                                        resDetail.Offline = resourceIni.ReadBoolean(ReourceSectionName, "Offline", false);
                                        resDetail.GeneralError = resourceIni.ReadBoolean(ReourceSectionName, "GeneralError", false);
                                        resDetail.NoToner = resourceIni.ReadBoolean(ReourceSectionName, "NoToner", false);
                                        resDetail.NoPaper = resourceIni.ReadBoolean(ReourceSectionName, "NoPaper", false);
                                        resDetail.LowToner = resourceIni.ReadBoolean(ReourceSectionName, "LowToner", false);
                                        resDetail.LowPaper = resourceIni.ReadBoolean(ReourceSectionName, "LowPaper", false);
                                        resDetail.ServiceRequested = resourceIni.ReadBoolean(ReourceSectionName, "ServiceRequested", false);
                                        resDetail.DoorOpen = resourceIni.ReadBoolean(ReourceSectionName, "DoorOpen", false);
                                        resDetail.Jammed = resourceIni.ReadBoolean(ReourceSectionName, "Jammed", false);
                                        resDetail.OutputBinFull = resourceIni.ReadBoolean(ReourceSectionName, "OutputBinFull", false);

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtEmailRoute")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtEmailRoute;
                                        ResourceEmailRoute resDetail = new ResourceEmailRoute();

                                        resDetail.CheckIMAP = resourceIni.ReadBoolean(ReourceSectionName, "CheckIMAP", false);
                                        resDetail.DeleteMessage = resourceIni.ReadBoolean(ReourceSectionName, "DeleteMessage", false);
                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        // MinutesToWait falls back to 10. Both the mailbox and
                                        // SMTP passwords are decrypted with EncryptPW. The ports
                                        // and timeouts stay text with empty defaults.
                                        resDetail.MinutesToWait = resourceIni.ReadInteger(ReourceSectionName, "MinutesToWait", 10);
                                        resDetail.UseSSL = resourceIni.ReadBoolean(ReourceSectionName, "UseSSL", false);
                                        resDetail.Password = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "Password", ""), EncryptPW);
                                        resDetail.Port = resourceIni.ReadString(ReourceSectionName, "Port", "");
                                        resDetail.SMTPHostname = resourceIni.ReadString(ReourceSectionName, "SMTPHostname", "");
                                        resDetail.SMTPPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "SMTPPassword", ""), EncryptPW);
                                        resDetail.SMTPPort = resourceIni.ReadString(ReourceSectionName, "SMTPPort", "");
                                        resDetail.SMTPRecipient = resourceIni.ReadString(ReourceSectionName, "SMTPRecipient", "");
                                        resDetail.SMTPSender = resourceIni.ReadString(ReourceSectionName, "SMTPSender", "");
                                        resDetail.SMTPTimeout = resourceIni.ReadString(ReourceSectionName, "SMTPTimeout", "");
                                        resDetail.SMTPUsername = resourceIni.ReadString(ReourceSectionName, "SMTPUsername", "");
                                        resDetail.Timeout = resourceIni.ReadString(ReourceSectionName, "Timeout", "");
                                        resDetail.Username = resourceIni.ReadString(ReourceSectionName, "Username", "");
                                        resDetail.UseSMTPAuthentication = resourceIni.ReadBoolean(ReourceSectionName, "UseSMTPAuthentication", false);

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtCPU")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtCPU;
                                        ResourceCPU resDetail = new ResourceCPU();

                                        // AverageUsage needs a numeric value. Its empty default
                                        // fails Convert.ToInt32.
                                        resDetail.AverageUsage = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "AverageUsage", ""));

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtTCP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtTCP;
                                        ResourceTCP resDetail = new ResourceTCP();

                                        // Both the TCP port and timeout must be present as
                                        // numbers. Either one missing throws and ends the load.
                                        resDetail.Port = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "Port", ""));
                                        resDetail.Timeout = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "Timeout", ""));

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtRAM")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtRAM;
                                        ResourceRAM resDetail = new ResourceRAM();

                                        // FreeMem is parsed as an integer. FreeMemUnit stays plain
                                        // text.
                                        resDetail.FreeMem = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "FreeMem", ""));
                                        resDetail.FreeMemUnit = resourceIni.ReadString(ReourceSectionName, "FreeMemUnit", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtSNMP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtSNMP;
                                        ResourceSNMP resDetail = new ResourceSNMP();

                                        resDetail.OID = resourceIni.ReadString(ReourceSectionName, "OID", "");
                                        // OIDOperator is parsed back from the decimal text
                                        // WriteFile stored. An empty value throws.
                                        resDetail.OIDOperator = Convert.ToInt32(resourceIni.ReadString(ReourceSectionName, "OIDOperator", ""));
                                        resDetail.OIDReferenceValue = resourceIni.ReadString(ReourceSectionName, "OIDReferenceValue", "");
                                        resDetail.CommunityString = resourceIni.ReadString(ReourceSectionName, "CommunityString", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtSCRIPT")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtSCRIPT;
                                        ResourceScript resDetail = new ResourceScript();

                                        // The script path is read as it is, with an empty default.
                                        resDetail.ScriptFile = resourceIni.ReadString(ReourceSectionName, "ScriptFile", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtNTP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtNTP;
                                        ResourceNTP resDetail = new ResourceNTP();

                                        resDetail.NTPServer = resourceIni.ReadString(ReourceSectionName, "NTPServer", "");
                                        // NTP defaults when missing: TimeZone "UTC +1", daylight
                                        // saving on, a 10-second difference and a 0-minute
                                        // difference.
                                        resDetail.TimeZone = resourceIni.ReadString(ReourceSectionName, "TimeZone", "UTC +1");
                                        resDetail.DayLightSavingTime = resourceIni.ReadBoolean(ReourceSectionName, "DayLightSavingTime", true);
                                        resDetail.DifferenceSeconds = resourceIni.ReadInteger(ReourceSectionName, "DifferenceSeconds", 10);
                                        resDetail.DifferenceMinutes = resourceIni.ReadInteger(ReourceSectionName, "DifferenceMinutes", 0);

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtPing")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtPing;
                                        ResourcePing resDetail = new ResourcePing();

                                        // Ping defaults when missing: 3 echo requests and a
                                        // PingTimeout of 20.
                                        resDetail.EchoRequestsCount = resourceIni.ReadInteger(ReourceSectionName, "EchoRequestsCount", 3);
                                        resDetail.Timeout = resourceIni.ReadInteger(ReourceSectionName, "PingTimeout", 20);

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtFTP")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtFTP;
                                        ResourceFTP resDetail = new ResourceFTP();

                                        resDetail.Host = resourceIni.ReadString(ReourceSectionName, "Host", "");
                                        // FTP defaults: port "21" and FTPTimeout "30". The
                                        // password is decrypted, and PassiveFTP counts only when
                                        // its stored text upper-cases to TRUE.
                                        resDetail.Port = resourceIni.ReadString(ReourceSectionName, "Port", "21");
                                        resDetail.Username = resourceIni.ReadString(ReourceSectionName, "Username", "");
                                        resDetail.Password = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "Password", ""), EncryptPW);
                                        resDetail.FTPTimeout = resourceIni.ReadString(ReourceSectionName, "FTPTimeout", "30");

                                        if (resourceIni.ReadString(ReourceSectionName, "PassiveFTP", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.PassiveFTP = true;
                                        }
                                        else
                                        {
                                            resDetail.PassiveFTP = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtProcess")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtProcess;
                                        ResourceProcess resDetail = new ResourceProcess();

                                        resDetail.ProcessName = resourceIni.ReadString(ReourceSectionName, "ProcessName", "");
                                        // Instances stays text. AlertAtLease loads as true only
                                        // for text that upper-cases to TRUE.
                                        resDetail.Instances = resourceIni.ReadString(ReourceSectionName, "Instances", "");

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertAtLease", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AlertAtLease = true;
                                        }
                                        else
                                        {
                                            resDetail.AlertAtLease = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtODBC")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtODBC;
                                        ResourceODBC resDetail = new ResourceODBC();

                                        resDetail.DSN = resourceIni.ReadString(ReourceSectionName, "DSN", "");
                                        resDetail.ODBCUsername = resourceIni.ReadString(ReourceSectionName, "ODBCUsername", "");
                                        // The ODBC password is decrypted with EncryptPW, matching
                                        // the Encrypt call in WriteFile.
                                        resDetail.ODBCPassword = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "ODBCPassword", ""), EncryptPW);
                                        resDetail.Query = resourceIni.ReadString(ReourceSectionName, "Query", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtEventLog")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtEventLog;
                                        ResourceEventLog resDetail = new ResourceEventLog();

                                        // Event log settings. The five type flags and the three
                                        // options default to empty text, so they load as false
                                        // when missing.
                                        resDetail.LogFileName = resourceIni.ReadString(ReourceSectionName, "LogFileName", "");

                                        resDetail.EventID = resourceIni.ReadString(ReourceSectionName, "EventID", "");
                                        resDetail.EventIDIgnore = resourceIni.ReadString(ReourceSectionName, "EventIDIgnore", "");

                                        if (resourceIni.ReadString(ReourceSectionName, "EventTypeInformation", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventTypeInformation = true;
                                        }
                                        else
                                        {
                                            resDetail.EventTypeInformation = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventTypeWarning", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventTypeWarning = true;
                                        }
                                        else
                                        {
                                            resDetail.EventTypeWarning = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventTypeError", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventTypeError = true;
                                        }
                                        else
                                        {
                                            resDetail.EventTypeError = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventTypeFailureAudit", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventTypeFailureAudit = true;
                                        }
                                        else
                                        {
                                            resDetail.EventTypeFailureAudit = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventTypeSuccessAudit", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventTypeSuccessAudit = true;
                                        }
                                        else
                                        {
                                            resDetail.EventTypeSuccessAudit = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventContainsString", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventContainsString = true;
                                        }
                                        else
                                        {
                                            resDetail.EventContainsString = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "EventContainsStringIgnore", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.EventContainsStringIgnore = true;
                                        }
                                        else
                                        {
                                            resDetail.EventContainsStringIgnore = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "UseTimeSpan", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.UseTimeSpan = true;
                                        }
                                        else
                                        {
                                            resDetail.UseTimeSpan = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AttachLogsToMail", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AttachLogsToMail = true;
                                        }
                                        else
                                        {
                                            resDetail.AttachLogsToMail = false;
                                        }

                                        // Source, category, user and string filters, and their
                                        // Ignore counterparts, are plain strings with empty
                                        // defaults.
                                        resDetail.EventSource = resourceIni.ReadString(ReourceSectionName, "EventSource", "");
                                        resDetail.EventCategory = resourceIni.ReadString(ReourceSectionName, "EventCategory", "");
                                        resDetail.EventUser = resourceIni.ReadString(ReourceSectionName, "EventUser", "");

                                        resDetail.EventString = resourceIni.ReadString(ReourceSectionName, "EventString", "");
                                        resDetail.EventSourceIgnore = resourceIni.ReadString(ReourceSectionName, "EventSourceIgnore", "");
                                        resDetail.EventCategoryIgnore = resourceIni.ReadString(ReourceSectionName, "EventCategoryIgnore", "");
                                        resDetail.EventUserIgnore = resourceIni.ReadString(ReourceSectionName, "EventUserIgnore", "");
                                        resDetail.EventStringIgnore = resourceIni.ReadString(ReourceSectionName, "EventStringIgnore", "");
                                        resDetail.TimeSpan = resourceIni.ReadString(ReourceSectionName, "TimeSpan", "");
                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtMSSql")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtMSSql;
                                        ResourceMSSql resDetail = new ResourceMSSql();

                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        resDetail.Username = resourceIni.ReadString(ReourceSectionName, "Username", "");
                                        // MSSql, Oracle and MySql each decrypt their password with
                                        // EncryptPW, from the Password key in their own section.
                                        resDetail.Password = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "Password", ""), EncryptPW);
                                        resDetail.Database = resourceIni.ReadString(ReourceSectionName, "Database", "");
                                        resDetail.Query = resourceIni.ReadString(ReourceSectionName, "Query", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtOracle")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtOracle;
                                        ResourceOracle resDetail = new ResourceOracle();

                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        resDetail.Username = resourceIni.ReadString(ReourceSectionName, "Username", "");
                                        resDetail.Password = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "Password", ""), EncryptPW);
                                        resDetail.Database = resourceIni.ReadString(ReourceSectionName, "Database", "");
                                        resDetail.Query = resourceIni.ReadString(ReourceSectionName, "Query", "");
                                        // The Oracle port is read as an integer, with 1521 when
                                        // missing.
                                        resDetail.Port = resourceIni.ReadInteger(ReourceSectionName, "Port", 1521);

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtMySql")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtMySql;
                                        ResourceMySql resDetail = new ResourceMySql();

                                        resDetail.Hostname = resourceIni.ReadString(ReourceSectionName, "Hostname", "");
                                        resDetail.Username = resourceIni.ReadString(ReourceSectionName, "Username", "");
                                        resDetail.Password = Crypto.Decrypt(resourceIni.ReadString(ReourceSectionName, "Password", ""), EncryptPW);
                                        resDetail.Database = resourceIni.ReadString(ReourceSectionName, "Database", "");
                                        resDetail.Query = resourceIni.ReadString(ReourceSectionName, "Query", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtDrive")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtDrive;
                                        ResourceDrive resDetail = new ResourceDrive();

                                        // Drive letter, space and unit stay strings with empty
                                        // defaults, so a partial section still loads.
                                        resDetail.DriveLetter = resourceIni.ReadString(ReourceSectionName, "DriveLetter", "");
                                        resDetail.DriveSpace = resourceIni.ReadString(ReourceSectionName, "DriveSpace", "");
                                        resDetail.DriveSpaceUnit = resourceIni.ReadString(ReourceSectionName, "DriveSpaceUnit", "");

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtService")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtService;
                                        ResourceService resDetail = new ResourceService();

                                        // The service internal name is the only service setting,
                                        // with an empty default.
                                        resDetail.ServiceInternalName = resourceIni.ReadString(ReourceSectionName, "ServiceInternalName", "");
                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtISDN")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtISDN;
                                        ResourceISDN resDetail = new ResourceISDN();

                                        // A controller is enabled only when its stored value is
                                        // exactly "1", the form WriteFile writes.
                                        if (resourceIni.ReadString(ReourceSectionName, "Controller1", "") == "1")
                                        {
                                            resDetail.Controller1 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller1 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller2", "") == "1")
                                        {
                                            resDetail.Controller2 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller2 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller3", "") == "1")
                                        {
                                            resDetail.Controller3 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller3 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller4", "") == "1")
                                        {
                                            resDetail.Controller4 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller4 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller5", "") == "1")
                                        {
                                            resDetail.Controller5 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller5 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller6", "") == "1")
                                        {
                                            resDetail.Controller6 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller6 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller7", "") == "1")
                                        {
                                            resDetail.Controller7 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller7 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller8", "") == "1")
                                        {
                                            resDetail.Controller8 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller8 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller9", "") == "1")
                                        {
                                            resDetail.Controller9 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller9 = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "Controller10", "") == "1")
                                        {
                                            resDetail.Controller10 = true;
                                        }
                                        else
                                        {
                                            resDetail.Controller10 = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }

                                    if (resourceIni.ReadString(ReourceSectionName, "Type", "") == "rtFile")
                                    {
                                        res.ObjectType = Resource.ResourceType.rtFile;
                                        ResourceFile resDetail = new ResourceFile();

                                        // File check settings. The hash and parameter string come
                                        // from the status file, under the id-suffixed keys.
                                        resDetail.Filename = resourceIni.ReadString(ReourceSectionName, "Filename", "");
                                        resDetail.FileString = resourceIni.ReadString(ReourceSectionName, "FileString", "");
                                        resDetail.FileHash = statusIni.ReadString(ReourceSectionName, "FileHash" + res.Id.ToString(), "");

                                        resDetail.Parameters = statusIni.ReadString(ReourceSectionName, "FileParameters" + res.Id.ToString(), "");


                                        // The four alert flags and CaseSensitive default to empty
                                        // text, so each loads as false unless it was saved as
                                        // true.
                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfChanges", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AlertIfChanges = true;
                                        }
                                        else
                                        {
                                            resDetail.AlertIfChanges = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfContainsString", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AlertIfContainsString = true;
                                        }
                                        else
                                        {
                                            resDetail.AlertIfContainsString = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfExists", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AlertIfExists = true;
                                        }
                                        else
                                        {
                                            resDetail.AlertIfExists = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "AlertIfNotExists", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.AlertIfNotExists = true;
                                        }
                                        else
                                        {
                                            resDetail.AlertIfNotExists = false;
                                        }

                                        if (resourceIni.ReadString(ReourceSectionName, "CaseSensitive", "").ToUpper() == "TRUE")
                                        {
                                            resDetail.CaseSensitive = true;
                                        }
                                        else
                                        {
                                            resDetail.CaseSensitive = false;
                                        }

                                        res.ResourceDetails.Add(resDetail);
                                    }



                                    //Read Recipients
                                    string ServerRecipients = string.Empty;
                                    // Recipients are split at commas with empty entries removed.
                                    // For example, "a,,b" gives "a" and "b", and empty text gives
                                    // no recipients.
                                    ServerRecipients = resourceIni.ReadString(ReourceSectionName, "Recipients", "");
                                    string[] reps = ServerRecipients.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                                    foreach (string s in reps)
                                    {
                                        res.Recipients.Add(s);
                                    }

                                    //Read Actions
                                    for (int j = 0; j < 11; j++)
                                    {
                                        // Each action slot has its own try. A malformed value,
                                        // such as too few fields or a non-numeric field, skips
                                        // only that slot and is logged with no exception object.
                                        try
                                        {
                                            // A missing slot returns empty text and is passed
                                            // over, so gaps in the numbering cost nothing.
                                            string ac = resourceIni.ReadString(ReourceSectionName, "Action" + j.ToString(), "");

                                            if (ac != string.Empty)
                                            {
                                                // Tags are checked with StartsWith in turn. None of
                                                // them is a prefix of another, so at most one branch
                                                // handles a given value.
                                                if (ac.StartsWith("EVENTLOG")) //EventLog
                                                {
                                                    Action_EventLog tmpA = new Action_EventLog();

                                                    // Substring(9) skips "EVENTLOG:", eight letters and
                                                    // a colon. The fields are host, log, id, type,
                                                    // message, category and source, at indices 0 to 6.
                                                    string[] argu = ac.Substring(9).Split(',');

                                                    tmpA.HostName = argu[0];
                                                    tmpA.EventLog = Convert.ToInt32(argu[1]);
                                                    tmpA.EventLogId = Convert.ToInt32(argu[2]);
                                                    tmpA.EventLogType = Convert.ToInt32(argu[3]);
                                                    tmpA.Message = argu[4];
                                                    tmpA.EventLogCategory = Convert.ToInt32(argu[5]);
                                                    tmpA.EventLogSource = argu[6];

                                                    res.Actions.Add(tmpA);
                                                }

                                                if (ac.StartsWith("SCRIPT"))
                                                {
                                                    Action_Script tmpA = new Action_Script();
                                                    // Skips the seven characters of "SCRIPT:" and trims.
                                                    // The script text is not split, so it may contain
                                                    // commas.
                                                    tmpA.Script = ac.Substring(7).Trim();
                                                    res.Actions.Add(tmpA);
                                                }

                                                if (ac.StartsWith("URL"))
                                                {
                                                    Action_Url tmpA = new Action_Url();
                                                    // Skips the four characters of "URL:". Only argu[0]
                                                    // is decrypted, matching the single encrypted field
                                                    // WriteFile writes.
                                                    string[] argu = ac.Substring(4).Split(',');
                                                    tmpA.Url = Crypto.Decrypt(argu[0], EncryptPW);
                                                    res.Actions.Add(tmpA);
                                                }

                                                if (ac.StartsWith("SERVICE"))
                                                {
                                                    Action_Service tmpA = new Action_Service();

                                                    // Skips the eight characters of "SERVICE:". The six
                                                    // fields map back to the write order, and Password
                                                    // is decrypted.
                                                    string[] argu = ac.Substring(8).Split(',');

                                                    tmpA.Hostname = argu[0];
                                                    tmpA.Name = argu[1];
                                                    tmpA.CtrlType = argu[2];
                                                    tmpA.Username = argu[3];
                                                    tmpA.Password = Crypto.Decrypt(argu[4], EncryptPW);
                                                    tmpA.Domain = argu[5];

                                                    res.Actions.Add(tmpA);
                                                }

                                                if (ac.StartsWith("PROCESS"))
                                                {
                                                    Action_Process tmpA = new Action_Process();

                                                    // Skips the eight characters of "PROCESS:". Filename
                                                    // and Parameters were written without escaping, so
                                                    // each must be free of commas to land in the right
                                                    // field.
                                                    string[] argu = ac.Substring(8).Split(',');

                                                    tmpA.Filename = argu[0];
                                                    tmpA.Parameters = argu[1];

                                                    if (argu[2].ToUpper() == "TRUE")
                                                    {
                                                        tmpA.CheckRunning = true;
                                                    }
                                                    else
                                                    {
                                                        tmpA.CheckRunning = false;
                                                    }

                                                    res.Actions.Add(tmpA);
                                                }

                                                if (ac.StartsWith("COMPUTER"))
                                                {
                                                    Action_Computer tmpA = new Action_Computer();
                                                    
                                                    // Skips the nine characters of "COMPUTER:". Restart
                                                    // sits at argu[2], between Hostname and Username,
                                                    // matching the write order.
                                                    string[] argu = ac.Substring(9).Split(',');

                                                    tmpA.Domain = argu[0];
                                                    tmpA.Hostname = argu[1];
                                                    tmpA.Username = argu[3];
                                                    tmpA.Password = Crypto.Decrypt(argu[4], EncryptPW);

                                                    if (argu[2].ToUpper() == "TRUE")
                                                    {
                                                        tmpA.Restart = true;
                                                    }
                                                    else
                                                    {
                                                        tmpA.Restart = false;
                                                    }

                                                    res.Actions.Add(tmpA);
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A null exception is passed, so the log records that
                                            // an action failed to load but not which slot or why.
                                            SICore.WriteDebugLog("Servers Read Action() - ", null);
                                        }
                                    }

                                    // Only fully parsed resources reach the server. A throw
                                    // earlier in this resource skips to the outer catch instead.
                                    ser.Resources.Add(res);
                                }
                            }

                            // A server is added even with no matching resources, so an empty
                            // server still shows up in ServerList.
                            this.ServerList.Add(ser);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs any failure that ends the load, such as a bad Guid or a missing numeric
                    // detail value. ServerList keeps whatever was added before it.
                    SICore.WriteDebugLog("Servers Read() - ", ex);
                }
            }
            finally
            {
                // Released on every path out of Read, so later writers and readers in any process
                // can take the mutex.
                MutexFile.ReleaseMutex();
            }
        }

        /// <summary>
        /// Appends to ServerList only. Nothing reaches disk until Write or WriteFile runs.
        /// </summary>
        public void Add(Server ServerObj)
        {
            this.ServerList.Add(ServerObj);
        }

        /// <summary>
        /// Removes entries with the given Id from ServerList only. The server's sections stay on
        /// disk until RemoveServer and RemoveResource delete them, or WriteFile runs with
        /// ClearFiles.
        /// </summary>
        public void Delete(Guid ServerId)
        {
            for (int i = 0; i < this.ServerList.Count; i++)
            {
                Server tmpIf = (Server)this.ServerList[i];

                if (tmpIf.Id == ServerId)
                {
                    this.ServerList.RemoveAt(i);
                }
            }
        }
    }
}
