/*
 * Defines the serializable configuration objects for monitored resources: a base Resource holding
 * the settings and runtime counters common to every check, and one subclass per check kind holding
 * that check's own settings. The ResourceType enum tags an instance through ObjectType, but
 * nothing here ties the tag to the subclass, so whoever creates an object must set both
 * consistently. The base constructor gives every subclass non-null lists and an empty Status
 * through the implicit base call. GetDayValue picks the current weekday's string out of a
 * resource.
 */
using System.Collections;
using System;

namespace ServerInspector
{
    /// <summary>
    /// SerializableAttribute is not inherited, which is why every subclass below repeats it; a new
    /// subclass without it cannot be binary-serialized even though its base can.
    /// </summary>
    [Serializable]
    public class Resource
    {

        /// <summary>
        /// Members take ordinal values from 0 in declaration order, so where a value is stored as a
        /// number, inserting or reordering members changes what stored data means; appending at the
        /// end keeps existing values intact.
        /// </summary>
        public enum ResourceType
        {
            rtService,
            rtDirectory,
            rtPing,
            rtProcess,
            rtFTP,
            rtFile,
            rtMSSql,
            rtIMAP,
            rtMySql,
            rtODBC,
            rtSMTP,
            rtPOP3,
            rtHTTP,
            rtNTP,
            rtEventLog,
            rtSCRIPT,
            rtDrive,
            rtISDN,
            rtCPU,
            rtTCP,
            rtSNMP,
            rtRAM,
            rtSensor,
            rtPrinter,
            rtEmailRoute,
            rtExitCode,
            rtOracle
        };

        /// <summary>
        /// Unit for Interval; with the enum default, a resource whose unit was never set counts in
        /// minutes.
        /// </summary>
        public enum IntervalType
        {
            itMinutes,
            itHours
        };

        /// <summary>
        /// Members of this enum and the next share names but not positions: ecoNotEqualTo is 1 here
        /// and 3 in ExitCodeOutputOperator, so casting one enum to the other through its integer
        /// picks a different comparison.
        /// </summary>
        public enum ExitCodeOperator
        {
            ecoEqualTo,
            ecoNotEqualTo,
            ecoLessThan,
            ecoLessOrEqualThan,
            ecoGreaterThan,
            ecoGreaterorEqualThan,
        }

        /// <summary>
        /// Adds the string-oriented ecoContains and ecoDoesNotContain to the numeric comparisons,
        /// matching its use for ExeOutput in ResourceExitCode.
        /// </summary>
        public enum ExitCodeOutputOperator
        {
            ecoEqualTo,
            ecoContains,
            ecoDoesNotContain,
            ecoNotEqualTo,
            ecoLessThan,
            ecoLessOrEqualThan,
            ecoGreaterThan,
            ecoGreaterorEqualThan
        }

        /// <summary>
        /// Backing fields for the three list properties; the constructor fills them with empty
        /// lists, but the setters accept any value, including null.
        /// </summary>
        private ArrayList _resourceDetails;
        private ArrayList _recipients;
        private ArrayList _actions;

        /// <summary>
        /// One free-form string per weekday, returned by GetDayValue for the current day; no format
        /// is checked here, and unset days stay null.
        /// </summary>
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string ExtraText { get; set; }
        /// <summary>
        /// These flags, like IntervalCounter, Alerts and TotalAlerts below, are runtime state kept
        /// on the same object as the configuration, so they are serialized and restored together
        /// with it.
        /// </summary>
        public bool FirstEMailNotificationSend { get; set; }
        public bool FirstSMSNotificationSend { get; set; }
        public bool ActionsExecuted { get; set; }
        public bool ExecuteActionsOnlyOnce { get; set; }
        /// <summary>
        /// Left unset, ObjectType is rtService, the enum's zero value, whatever subclass the object
        /// is.
        /// </summary>
        public ResourceType ObjectType { get; set; }
        public IntervalType IntervalUnit { get; set; }

        /// <summary>
        /// The getter hands out the stored list itself, so items a caller adds or removes change
        /// this resource directly.
        /// </summary>
        public ArrayList ResourceDetails
        {
            get { return _resourceDetails; }
            set { _resourceDetails = value; }
        }

        public ArrayList Recipients
        {
            get { return _recipients; }
            set { _recipients = value; }
        }

        public ArrayList Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }


        /// <summary>
        /// Each bool defaults to false and each int to 0 when a serialized object or new instance
        /// never sets them.
        /// </summary>
        public bool InhertMaintenance { get; set; }
        public bool SingleNotification { get; set; }
        public bool SendRecoveryMessage { get; set; }
        public bool Deactivated { get; set; }
        public int ChecksToIgnore { get; set; }
        public int Interval { get; set; }
        public int IntervalCounter { get; set; }
        public int Alerts { get; set; }
        public int TotalAlerts { get; set; }
        /// <summary>
        /// Not generated by the constructor, so a new resource keeps Guid.Empty until a caller
        /// assigns an Id.
        /// </summary>
        public Guid Id { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Only the three lists and Status get values here; every other string property starts as
        /// null.
        /// </summary>
        public Resource()
        {
            ResourceDetails = new ArrayList();
            Recipients = new ArrayList();
            Actions = new ArrayList();
            Status = String.Empty;
        }

        /// <summary>
        /// Reads the weekday fields of the ResourceObject argument, not of this instance, so
        /// a.GetDayValue(b) returns b's value. A null argument throws NullReferenceException in
        /// whichever branch matches. The seven branches cover every DayOfWeek value, so the
        /// string.Empty start value is never what comes back; for example, on a Wednesday the
        /// result is ResourceObject.Wednesday, which may itself be null if never set. DateTime.Now
        /// is local time, so the day follows the machine's time zone.
        /// </summary>
        public string GetDayValue(Resource ResourceObject)
        {
            string returnValue = string.Empty;

            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                returnValue = ResourceObject.Monday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
            {
                returnValue = ResourceObject.Tuesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
            {
                returnValue = ResourceObject.Wednesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
            {
                returnValue = ResourceObject.Thursday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                returnValue = ResourceObject.Friday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                returnValue = ResourceObject.Saturday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
            {
                returnValue = ResourceObject.Sunday;
            }


            return returnValue;

        }

    }

    /// <summary>
    /// Like every subclass below, this class has no access modifier and is therefore internal to
    /// its assembly, unlike the public base.
    /// </summary>
    [Serializable]
    class ResourceDirectory : Resource
    {

        public string DirectoryPath { get; set; }
        public bool AlertIfExists { get; set; }
        public bool AlertIfChanges { get; set; }
        public bool AlertIfContainsMoreThanXFiles { get; set; }
        public bool AlertIfSizeAboveX { get; set; }
        public bool AlertIfContainsXString { get; set; }
        public bool AlertIfContainsFilesOlderThanX { get; set; }
        public bool AlertIfContainsFilesOlderThanCheckMinimum { get; set; }
        public int AlertFileCount { get; set; }
        /// <summary>
        /// The threshold is a number and its unit a separate string, so both must be read together
        /// to interpret the limit.
        /// </summary>
        public int AlertSizeAboveValue { get; set; }
        public string AlertSizeAboveUnit { get; set; }
        public string AlertString { get; set; }
        public string FileExtensionFilter { get; set; }
        public int AlertFilesOlderValue { get; set; }
        public int AlertFileDateType { get; set; }
        public int AlertIfContainsFilesOlderThanCheckMinimumValue { get; set; }
        public long DirectoryTempSize { get; set; }
        public bool IncludeSubdirectories { get; set; }
        public bool TreatDirsLikeFiles { get; set; }
        public string Parameters { get; set; }

        public ResourceDirectory()
        {

            // Starts at -1 rather than 0, so an unset value can be told apart from a measured size
            // of zero bytes.
            DirectoryTempSize = -1;

        }

    }

    /// <summary>
    /// Its empty constructor still runs the base constructor first, so the lists and Status are
    /// initialized; the same holds for every subclass here.
    /// </summary>
    [Serializable]
    class ResourceScript : Resource
    {
        public string ScriptFile { get; set; }

        public ResourceScript()
        {

        }
    }

    [Serializable]
    class ResourceSensor : Resource
    {
        public int Temperature { get; set; }

        public ResourceSensor()
        {

        }
    }

    [Serializable]
    class ResourceSNMP : Resource
    {
        /// <summary>
        /// OIDOperator is a plain int rather than one of the operator enums, so its values are not
        /// constrained by a type.
        /// </summary>
        public int OIDOperator { get; set; }
        public string OID { get; set; }
        public string OIDReferenceValue { get; set; }
        public string CommunityString { get; set; }

        public ResourceSNMP()
        {

        }
    }

    [Serializable]
    class ResourceRAM : Resource
    {
        public int FreeMem { get; set; }
        public string FreeMemUnit { get; set; }

        public ResourceRAM()
        {

        }
    }

    /// <summary>
    /// Stores port and timeout as ints, whereas the FTP, SMTP, IMAP, POP3 and email-route classes
    /// keep theirs as strings that must be parsed before use.
    /// </summary>
    [Serializable]
    class ResourceTCP : Resource
    {
        public string Host { get; set; }
        public int Timeout { get; set; }
        public int Port { get; set; }

        public ResourceTCP()
        {

        }
    }

    [Serializable]
    class ResourceCPU : Resource
    {
        public int AverageUsage { get; set; }

        public ResourceCPU()
        {

        }
    }

    /// <summary>
    /// Pairs each comparison with what it compares: ExitCodeOp with the numeric ExitCode,
    /// ExitOutputCodeOp with the ExeOutput string.
    /// </summary>
    [Serializable]
    class ResourceExitCode : Resource
    {
        public string ExePath { get; set; }
        public string ExeParameters { get; set; }
        public string ExeOutput { get; set; }
        public int ExitCode { get; set; }
        public bool CheckExitCode { get; set; }
        public ExitCodeOperator ExitCodeOp { get; set; }
        public ExitCodeOutputOperator ExitOutputCodeOp { get; set; }

        public ResourceExitCode()
        {
        }
    }

    /// <summary>
    /// Holds two sets of connection settings, the SMTP fields and the unprefixed Hostname, Port,
    /// Timeout, Username and Password fields, next to a CheckIMAP flag; only MinutesToWait is
    /// numeric.
    /// </summary>
    [Serializable]
    class ResourceEmailRoute : Resource
    {
        public string SMTPHostname { get; set; }
        public string SMTPPort { get; set; }
        public string SMTPTimeout { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public string SMTPRecipient { get; set; }
        public string SMTPSender { get; set; }
        public bool UseSMTPAuthentication { get; set; }
        public bool CheckIMAP { get; set; }
        public bool UseSSL { get; set; }
        public string Hostname { get; set; }
        public string Port { get; set; }
        public string Timeout { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int MinutesToWait { get; set; }
        public bool DeleteMessage { get; set; }

        public ResourceEmailRoute()
        {
        }
    }

    /// <summary>
    /// One bool per printer condition; the flags are independent, so any combination can be set.
    /// </summary>
    [Serializable]
    class ResourcePrinter : Resource
    {

        public string Printer { get; set; }
        public string StatusCode { get; set; }
        public bool GeneralError { get; set; }
        public bool Offline { get; set; }
        public bool NoPaper { get; set; }
        public bool LowPaper { get; set; }
        public bool NoToner { get; set; }
        public bool LowToner { get; set; }
        public bool DoorOpen { get; set; }
        public bool Jammed { get; set; }
        public bool ServiceRequested { get; set; }
        public bool OutputBinFull { get; set; }



        public ResourcePrinter()
        {
            // default constructor
        }
    }

    /// <summary>
    /// Timeout and EchoRequestsCount default to 0 when never assigned.
    /// </summary>
    [Serializable]
    class ResourcePing : Resource
    {
        public int Timeout { get; set; }
        public int EchoRequestsCount { get; set; }

        public ResourcePing()
        {
            // default constructor
        }

    }

    /// <summary>
    /// The allowed clock difference is split over two separate ints, seconds and minutes, so both
    /// must be read together.
    /// </summary>
    [Serializable]
    class ResourceNTP : Resource
    {
        public string NTPServer { get; set; }
        public string TimeZone { get; set; }
        public bool DayLightSavingTime { get; set; }
        public int DifferenceSeconds { get; set; }
        public int DifferenceMinutes { get; set; }


        public ResourceNTP()
        {
            // default constructor
        }
    }

    /// <summary>
    /// UseDisplayName and UseInternalName are independent bools, so nothing here prevents both, or
    /// neither, from being true.
    /// </summary>
    [Serializable]
    class ResourceService : Resource
    {

        public bool UseDisplayName { get; set; }
        public bool UseInternalName { get; set; }
        public string ServiceDisplayName { get; set; }
        public string ServiceInternalName { get; set; }

        public ResourceService()
        {
            // default constructor
        }
    }

    [Serializable]
    class ResourceFTP : Resource
    {

        public string Host { get; set; }
        public string Port { get; set; }
        public string FTPTimeout { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool PassiveFTP { get; set; }


        public ResourceFTP()
        {
            // default constructor
        }
    }

    /// <summary>
    /// Port and TimeOut are strings, and SMTPRecipients is a single string rather than a list.
    /// </summary>
    [Serializable]
    class ResourceSMTP : Resource
    {
        public string Hostname { get; set; }
        public string Port { get; set; }
        public string SMTPServerUsername { get; set; }
        public string SMTPServerPassword { get; set; }
        public string SMTPRecipients { get; set; }
        public string SenderAddress { get; set; }
        public string TimeOut { get; set; }
        public bool UseAuthentication { get; set; }


        public ResourceSMTP()
        {
            // default constructor
        }
    }

    /// <summary>
    /// Unlike ResourcePOP3, this class also carries a mailbox name in ImapMailbox.
    /// </summary>
    [Serializable]
    class ResourceIMAP : Resource
    {
        public string Port { get; set; }
        public string Hostname { get; set; }
        public string IMAPServerUsername { get; set; }
        public string IMAPServerPassword { get; set; }
        public string IMAPTimeOut { get; set; }
        public bool UseSSL { get; set; }
        public bool CheckForMessages { get; set; }
        public string ImapMailbox { get; set; }

        public ResourceIMAP()
        {
            // default constructor
        }
    }

    [Serializable]
    class ResourcePOP3 : Resource
    {
        public string Hostname { get; set; }
        public string Port { get; set; }
        public string POP3ServerUsername { get; set; }
        public string POP3ServerPassword { get; set; }
        public string POP3TimeOut { get; set; }
        public bool UseSSL { get; set; }
        public bool CheckForMessages { get; set; }


        public ResourcePOP3()
        {
            // default constructor
        }
    }

    /// <summary>
    /// StringContains and StringNotContains are separate bools, so both can be set at the same
    /// time.
    /// </summary>
    [Serializable]
    class ResourceHTTP : Resource
    {
        public bool UseAuthentication { get; set; }
        public bool CheckAvailability { get; set; }
        public bool CheckContainsString { get; set; }
        public bool CheckContentChanges { get; set; }
        public bool StringContains { get; set; }
        public bool StringNotContains { get; set; }
        public string URL { get; set; }
        public string HttpTimeout { get; set; }
        public string HttpUsername { get; set; }
        public string UserAgent { get; set; }
        public string HttpPassword { get; set; }
        public string CheckString { get; set; }
        public bool AttachScreenshot { get; set; }
        public string FileHash { get; set; }

        /// <summary>
        /// FileHash starts as an empty string rather than null, so it can be compared against a
        /// newly computed hash before any hash has been stored; the other strings here still start
        /// as null.
        /// </summary>
        public ResourceHTTP()
        {
            // default constructor
            FileHash = string.Empty;
        }
    }

    /// <summary>
    /// Connects through a DSN, not a hostname, so it has no host or port fields.
    /// </summary>
    [Serializable]
    class ResourceODBC : Resource
    {
        public string DSN { get; set; }
        public string ODBCUsername { get; set; }
        public string ODBCPassword { get; set; }
        public string Query { get; set; }

        public ResourceODBC()
        {
            // default constructor
        }

    }

    /// <summary>
    /// Most criteria come in pairs, a match value and an Ignore value.
    /// </summary>
    [Serializable]
    class ResourceEventLog : Resource
    {
        public string LogFileName { get; set; }
        public string EventString { get; set; }
        public string EventStringIgnore { get; set; }
        public string EventID { get; set; }
        public string EventIDIgnore { get; set; }
        public string EventSource { get; set; }
        public string EventCategory { get; set; }
        public string EventUser { get; set; }
        public string EventSourceIgnore { get; set; }
        public string EventCategoryIgnore { get; set; }
        public string EventUserIgnore { get; set; }
        /// <summary>
        /// Inside this class the simple name TimeSpan refers to this string property, so code added
        /// here must write System.TimeSpan to reach the type.
        /// </summary>
        public string TimeSpan { get; set; }
        public bool EventTypeInformation { get; set; }
        public bool EventTypeWarning { get; set; }
        public bool EventTypeError { get; set; }
        public bool EventTypeSuccessAudit { get; set; }
        public bool EventTypeFailureAudit { get; set; }
        public bool EventContainsString { get; set; }
        public bool EventContainsStringIgnore { get; set; }
        public bool UseTimeSpan { get; set; }
        public bool AttachLogsToMail { get; set; }


        public ResourceEventLog()
        {
            // default constructor
        }
    }

    /// <summary>
    /// Among the three database classes, only this one carries a Port, and as an int.
    /// </summary>
    [Serializable]
    class ResourceOracle : Resource
    {
        public string Hostname { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }
        public string Query { get; set; }
        public int Port { get; set; }

        public ResourceOracle()
        {

        }

    }

    /// <summary>
    /// Connection settings plus the Query to run; it has no port field, so a connection built from
    /// it depends on the host string alone.
    /// </summary>
    [Serializable]
    class ResourceMySql : Resource
    {

        public string Hostname { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }
        public string Query { get; set; }

        public ResourceMySql()
        {
            // default constructor
        }

    }

    /// <summary>
    /// Same fields as ResourceMySql, kept as a distinct type so that ResourceType rtMSSql can be
    /// matched to its own class.
    /// </summary>
    [Serializable]
    class ResourceMSSql : Resource
    {

        public string Hostname { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Database { get; set; }
        public string Query { get; set; }

        public ResourceMSSql()
        {
            // default constructor
        }

    }
}
