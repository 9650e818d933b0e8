/*
 * Defines the serializable data model for monitored resources. Resource holds the settings every
 * kind shares: one string per weekday, several flags and integer counters, an Id, a type code, a
 * status, and three untyped lists. Each subclass adds the fields for one kind of check.
 * ResourceType enumerates 26 type codes stored in ObjectType, and GetDayValue picks whichever
 * weekday string applies on the current day. The nested enums fix the numeric codes for the
 * interval unit and for the two sets of comparison operators used by ResourceExitCode.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

namespace ServerInspector
{
    /// <summary>
    /// This is the public base of every class below. The subclasses have no access modifier and so
    /// are internal to this assembly, and each inherits these properties alongside its own.
    /// </summary>
    [Serializable]
    public class Resource
	{
		/// <summary>
		/// Starts the three lists empty and Status as an empty string, so callers can add to the
		/// lists or compare the status straight away. Every other string stays null, and numbers
		/// and flags keep their defaults. Subclass constructors run after this one, so the lists
		/// exist in every subclass instance.
		/// </summary>
		public Resource()
		{
			this.ResourceDetails = new ArrayList();
			this.Recipients = new ArrayList();
            this.Actions = new ArrayList();
            this.Status = string.Empty;
		}

        /// <summary>
        /// Returns the weekday property of the object passed in, not of this instance, for the
        /// current local day; e.g. on a Wednesday it returns ResourceObject.Wednesday. Every
        /// DayOfWeek value has a branch, so the empty starting value is never what comes back. A
        /// weekday property that was never set yields null. DateTime.Now is read again for each
        /// comparison.
        /// </summary>
        public string GetDayValue(Resource ResourceObject)
        {
            string nextValue = string.Empty;

            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                nextValue = ResourceObject.Monday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
            {
                nextValue = ResourceObject.Tuesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
            {
                nextValue = ResourceObject.Wednesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
            {
                nextValue = ResourceObject.Thursday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                nextValue = ResourceObject.Friday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                nextValue = ResourceObject.Saturday;
            }
            else if (((int)DateTime.Now.DayOfWeek) == 0)
            {
                nextValue = ResourceObject.Sunday;
            }

            return nextValue;
        }

        /// <summary>
        /// Members take the implicit values 0 to 25 in declaration order, matching the trailing
        /// comments. Adding a member at the end keeps the existing numbers. Inserting or reordering
        /// members shifts every later value and changes how stored numbers map back to types.
        /// </summary>
        public enum ResourceType
        {
            rtService,      // 0
            rtDirectory,    // 1
            rtPing,         // 2
            rtProcess,      // 3
            rtFTP,          // 4
            rtFile,         // 5
            rtMSSql,        // 6
            rtIMAP,         // 7
            rtMySql,        // 8
            rtODBC,         // 9
            rtSMTP,         // 10
            rtPOP3,         // 11
            rtHTTP,         // 12
            rtEventLog,     // 13
            rtSCRIPT,       // 14
            rtDrive,        // 15
            rtISDN,         // 16
            rtCPU,          // 17
            rtTCP,          // 18
            rtSNMP,         // 19
            rtRAM,          // 20
            rtSensor,       // 21
            rtPrinter,      // 22
            rtEmailRoute,   // 23
            rtExitCode,     // 24
            rtOracle        // 25 
        }

        /// <summary>
        /// Type of IntervalUnit. itMinutes is 0 and itHours is 1, so a new Resource starts with
        /// itMinutes.
        /// </summary>
        public enum IntervalType
        {
            itMinutes,
            itHours
        }

        /// <summary>
        /// Type of ResourceExitCode.ExitCodeOp; the values run from 0 for ecoEqualTo to 5 for
        /// ecoGreaterorEqualThan.
        /// </summary>
        public enum ExitCodeOperator
        {
            ecoEqualTo,             // =
            ecoNotEqualTo,          // !=
            ecoLessThan,            // <
            ecoLessOrEqualThan,     // <=
            ecoGreaterThan,         // >
            ecoGreaterorEqualThan   // >=
        }

        /// <summary>
        /// Type of ResourceExitCode.ExitOutputCodeOp. The member names overlap with
        /// ExitCodeOperator, but the numbers differ: ecoNotEqualTo is 3 here and 1 there, and
        /// ecoLessThan is 4 here and 2 there. A stored number must therefore be read with the enum
        /// it came from.
        /// </summary>
        public enum ExitCodeOutputOperator
        {
            ecoEqualTo,             // =
            ecoContains,            // contains
            ecoDoesNotContain,      // does not contain
            ecoNotEqualTo,          // !=
            ecoLessThan,            // <
            ecoLessOrEqualThan,     // <=
            ecoGreaterThan,         // >
            ecoGreaterorEqualThan   // >=
        }

        /// <summary>
        /// Backing fields for the three lists. Each setter replaces the list the constructor
        /// created and accepts any value, including null.
        /// </summary>
        private ArrayList _resourceDetails;
        public ArrayList ResourceDetails
        {
            get { return this._resourceDetails; }
            set { this._resourceDetails = value; }
        }

        /// <summary>
        /// Like the other two lists, Recipients is an untyped ArrayList, so the type of its
        /// elements is set by whatever code fills it.
        /// </summary>
        private ArrayList _recipients;
        public ArrayList Recipients
        {
            get { return this._recipients; }
            set { this._recipients = value; }
        }

        private ArrayList _actions;
        public ArrayList Actions
        {
            get { return this._actions; }
            set { this._actions = value; }
        }

        /// <summary>
        /// These seven weekday strings are read in this file only through GetDayValue, and they
        /// start as null.
        /// </summary>
        public string Monday
        {
            get; 
            set;
        }

        public string Tuesday
        {
            get;
            set;
        }

        public string Wednesday
        {
            get;
            set;
        }

        public string Thursday
        {
            get;
            set;
        }

        public string Friday
        {
            get;
            set;
        }

        public string Saturday
        {
            get;
            set;
        }

        public string Sunday
        {
            get;
            set;
        }

        public string ExtraText
        {
            get;
            set;
        }


        /// <summary>
        /// InhertMaintenance, SingleNotification, SendRecoveryMessage and FirstNotificationSend are
        /// plain flags that start false.
        /// </summary>
        public bool InhertMaintenance
        {
            get;
            set;
        }

        public bool SingleNotification
        {
            get;
            set;
        }

        public bool SendRecoveryMessage
        {
            get;
            set;
        }

        /// <summary>
        /// ChecksToIgnore, Interval, IntervalCounter and Alerts are plain integers that start at 0;
        /// nothing in this class bounds them, counts them up or resets them.
        /// </summary>
        public int ChecksToIgnore
        {
            get;
            set;
        }

        public bool FirstNotificationSend
        {
            get;
            set;
        }

        public int Interval
        {
            get;
            set;
        }

        public int IntervalCounter
        {
            get;
            set;
        }

        // Determine if the related execution actions were
        // already executed.
        public bool ActionsExecuted
        {
            get;
            set;
        }

        // Execute actions only once.
        public bool ExecuteActionsOnlyOnce
        {
            get;
            set;
        }

        public int Alerts
        {
            get;
            set;
        }

        /// <summary>
        /// Id is Guid.Empty until set, because the constructor does not assign one.
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// ObjectType is rtService, value 0, until set. Nothing in these classes ties it to the
        /// runtime subclass, so it has to be set to match.
        /// </summary>
        public ResourceType ObjectType
        {
            get;
            set;
        }

        public IntervalType IntervalUnit
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }
    }

    
    /// <summary>
    /// SerializableAttribute is not inherited, so each subclass carries its own. Without it, binary
    /// serialization of that subclass fails even though Resource is marked.
    /// </summary>
    [Serializable]
    class ResourceDirectory : Resource
    {
        public string DirectoryPath
        {
            get;
            set;
        }

        /// <summary>
        /// The AlertIf flags all start false, and each is a separate property from the value fields
        /// further down; nothing in this class links a flag to its value or validates either.
        /// </summary>
        public bool AlertIfExists
        {
            get;
            set;
        }

        public bool AlertIfChanges
        {
            get;
            set;
        }

        public bool AlertIfContainsMoreThanXFiles
        {
            get;
            set;
        }

        public bool AlertIfSizeAboveX
        {
            get;
            set;
        }

        public bool AlertIfContainsXString
        {
            get;
            set;
        }

        public bool AlertIfContainsFilesOlderThanX
        {
            get;
            set;
        }
        
        public bool AlertIfContainsFilesOlderThanCheckMinimum
        {
            get;
            set;
        }


        /// <summary>
        /// AlertFileCount, AlertSizeAboveValue, AlertFilesOlderValue and
        /// AlertIfContainsFilesOlderThanCheckMinimumValue are plain ints that start at 0. The size
        /// unit is kept separately as free text in AlertSizeAboveUnit, not as an enum.
        /// </summary>
        public int AlertFileCount
        {
            get;
            set;
        }

        public int AlertSizeAboveValue
        {
            get;
            set;
        }

        public string AlertSizeAboveUnit
        {
            get;
            set;
        }

        public string AlertString
        {
            get;
            set;
        }

        public string FileExtensionFilter
        {
            get;
            set;
        }

        public int AlertFilesOlderValue
        {
            get;
            set;
        }

        /// <summary>
        /// AlertFileDateType is a bare int; no enum in this file defines its codes.
        /// </summary>
        public int AlertFileDateType
        {
            get;
            set;
        }

        public int AlertIfContainsFilesOlderThanCheckMinimumValue
        {
            get;
            set;
        }

        /// <summary>
        /// Declared long, while the other numeric fields of this class are int.
        /// </summary>
        public long DirectoryTempSize
        {
            get;
            set;
        }

        public bool IncludeSubdirectories
        {
            get;
            set;
        }

        public bool TreatDirsLikeFiles
        {
            get;
            set;
        }

        public string Parameters 
        { 
            get; 
            set;
        }

        /// <summary>
        /// Starts DirectoryTempSize at -1 rather than the default 0, a value that cannot be
        /// confused with any non-negative one. The base constructor has already created the lists.
        /// </summary>
        public ResourceDirectory()
        {
            this.DirectoryTempSize = -1;
        }

    }

     [Serializable]
    class ResourceScript : Resource
    {
        public string ScriptFile
        {
            get;
            set;
        }
         
    }

     [Serializable]
     class ResourceSensor : Resource
     {
         public int Temperature
         {
             get;
             set;
         }

         public int Humidity
         {
             get;
             set;
         }

         public string ComPort
         {
             get;
             set;
         }
     }

     /// <summary>
     /// OIDOperator is a bare int rather than one of the operator enums, and OIDReferenceValue is
     /// text. How the two are compared is left to the code that reads them.
     /// </summary>
     [Serializable]
     class ResourceSNMP : Resource
     {
         public int OIDOperator
         {
             get;
             set;
         }

         public string OID
         {
             get;
             set;
         }
         
         public string OIDReferenceValue
         {
             get;
             set;
         }

         public string CommunityString
         {
             get;
             set;
         }
     }

     /// <summary>
     /// FreeMem is an int with its unit kept separately as text in FreeMemUnit. ResourceDrive uses
     /// the same split with DriveSpace and DriveSpaceUnit, except that DriveSpace is a string.
     /// </summary>
     [Serializable]
     class ResourceRAM : Resource
     {
         public int FreeMem
         {
             get;
             set;
         }

         public string FreeMemUnit
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Timeout and Port are ints here and in ResourcePing and ResourceOracle. The FTP, SMTP, IMAP,
     /// POP3 and email-route classes keep port and timeout as strings, so shared code cannot treat
     /// them alike without converting.
     /// </summary>
     [Serializable]
     class ResourceTCP : Resource
     {
         public string Host
         {
             get;
             set;
         }

         public int Timeout
         {
             get;
             set;
         }

         public int Port
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceCPU : Resource
     {
         public int AverageUsage
         {
             get;
             set;
         }
     }

     /// <summary>
     /// ExitCodeOp takes ExitCodeOperator, which has only equality and ordering operators.
     /// ExitOutputCodeOp takes ExitCodeOutputOperator, which adds contains and does-not-contain for
     /// the text in ExeOutput.
     /// </summary>
     [Serializable]
     class ResourceExitCode : Resource
     {
         public string ExePath
         {
             get;
             set;
         }

         public string ExeParameters
         {
             get;
             set;
         }

         public string ExeOutput
         {
             get;
             set;
         }

         public int ExitCode
         {
             get;
             set;
         }

         public bool CheckExitCode
         {
             get;
             set;
         }

         public ExitCodeOperator ExitCodeOp
         {
             get;
             set;
         }

         public ExitCodeOutputOperator ExitOutputCodeOp
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Holds two sets of connection settings: the SMTP-prefixed ones, and a second, unprefixed
     /// Hostname, Port, Timeout, Username and Password. Ports and timeouts here are strings, while
     /// MinutesToWait is an int.
     /// </summary>
     [Serializable]
     class ResourceEmailRoute : Resource
     {
         public string SMTPHostname {
             get;
             set;
         }

         public string SMTPPort {
             get;
             set;
         }

         public string SMTPTimeout {
             get;
             set;
         }

         public string SMTPUsername {
             get;
             set;
         }

         public string SMTPPassword {
             get;
             set;
         }

         public string SMTPRecipient {
             get;
             set;
         }
         
         public string SMTPSender {
             get;
             set;
         }

         public bool UseSMTPAuthentication {
             get;
             set;
         }

         public bool CheckIMAP {
             get;
             set;
         }

         public bool UseSSL {
             get;
             set;
         }

         public string Hostname {
             get;
             set;
         }

         public string Port {
             get;
             set;
         }

         public string Timeout {
             get;
             set;
         }

         public string Username {
             get;
             set;
         }

         public string Password {
             get;
             set;
         }

         public int MinutesToWait {
             get;
             set;
         }

         public bool DeleteMessage {
             get;
             set;
         }
     }

     /// <summary>
     /// The printer condition flags all start false, and StatusCode is stored as text rather than
     /// as a number.
     /// </summary>
     [Serializable]
     class ResourcePrinter : Resource
     {
         public string Printer {
             get;
             set;
         }

         public string StatusCode {
             get;
             set;
         }

         public bool GeneralError {
             get;
             set;
         }

         public bool Offline {
             get;
             set;
         }

         public bool NoPaper {
             get;
             set;
         }

         public bool LowPaper {
             get;
             set;
         }

         public bool NoToner {
             get;
             set;
         }

         public bool LowToner {
             get;
             set;
         }

         public bool DoorOpen {
             get;
             set;
         }

         public bool Jammed {
             get;
             set;
         }

         public bool ServiceRequested {
             get;
             set;
         }

         public bool OutputBinFull {
             get;
             set;
         }
     }

     /// <summary>
     /// Timeout and EchoRequestsCount start at 0; nothing in this class sets a minimum.
     /// </summary>
     [Serializable]
     class ResourcePing : Resource
     {
         public int Timeout
         {
             get;
             set;
         }

         public int EchoRequestsCount
         {
             get;
             set;
         }
     }

     /// <summary>
     /// UseDisplayName and UseInternalName are independent flags, so both or neither may be true;
     /// nothing in this class enforces a choice between them.
     /// </summary>
     [Serializable]
     class ResourceService : Resource
     {
         public bool UseDisplayName
         {
             get;
             set;
         }

         public bool UseInternalName
         {
             get;
             set;
         }

         public string ServiceDisplayName
         {
             get;
             set;
         }

         public string ServiceInternalName
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceFTP : Resource
     {
         public string Host
         {
             get;
             set;
         }

         public string Port
         {
             get;
             set;
         }

         public string FTPTimeout
         {
             get;
             set;
         }

         public string Username
         {
             get;
             set;
         }

         public string Password
         {
             get;
             set;
         }

         public bool PassiveFTP
         {
             get;
             set;
         }
     }

     /// <summary>
     /// SMTPRecipients is a single string, separate from the inherited Recipients list.
     /// </summary>
     [Serializable]
     class ResourceSMTP : Resource
     {
         public string Hostname
         {
             get;
             set;
         }

         public string Port
         {
             get;
             set;
         }

         public string SMTPServerUsername
         {
             get;
             set;
         }

         public string SMTPServerPassword
         {
             get;
             set;
         }

         public string SMTPRecipients
         {
             get;
             set;
         }

         public string SenderAddress
         {
             get;
             set;
         }

         public string TimeOut
         {
             get;
             set;
         }

         public bool UseAuthentication
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceIMAP : Resource
     {
         public string Port
         {
             get;
             set;
         }

         public string Hostname
         {
             get;
             set;
         }

         public string IMAPServerUsername
         {
             get;
             set;
         }

         public string IMAPServerPassword
         {
             get;
             set;
         }

         public string IMAPTimeOut
         {
             get;
             set;
         }

         public bool UseSSL
         {
             get;
             set;
         }

         public bool CheckForMessages
         {
             get;
             set;
         }

         public string ImapMailbox
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Has the same fields as ResourceIMAP except the mailbox name, with the same string port and
     /// timeout.
     /// </summary>
     [Serializable]
     class ResourcePOP3 : Resource
     {
         public string Hostname
         {
             get;
             set;
         }

         public string Port
         {
             get;
             set;
         }

         public string POP3ServerUsername
         {
             get;
             set;
         }

         public string POP3ServerPassword
         {
             get;
             set;
         }

         public string POP3TimeOut
         {
             get;
             set;
         }

         public bool UseSSL
         {
             get;
             set;
         }

         public bool CheckForMessages
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceHTTP : Resource
     {
         public bool UseAuthentication
         {
             get;
             set;
         }

         public bool CheckAvailability
         {
             get;
             set;
         }

         public bool CheckContainsString
         {
             get;
             set;
         }

         public bool CheckContentChanges
         {
             get;
             set;
         }

         /// <summary>
         /// StringContains and StringNotContains are separate flags that both start false; nothing
         /// in this class stops both, or neither, being set.
         /// </summary>
         public bool StringContains
         {
             get;
             set;
         }

         public bool StringNotContains
         {
             get;
             set;
         }

         public string URL
         {
             get;
             set;
         }

         public string HttpTimeout
         {
             get;
             set;
         }

         public string HttpUsername
         {
             get;
             set;
         }

         public string UserAgent
         {
             get;
             set;
         }

         public string HttpPassword
         {
             get;
             set;
         }

         public string CheckString
         {
             get;
             set;
         }

         public bool AttachScreenshot
         {
             get;
             set;
         }

         public string FileHash
         {
             get;
             set;
         }

         /// <summary>
         /// Sets FileHash to empty so a newly built instance never has it null. Binary
         /// deserialization does not run constructors, so a deserialized object takes FileHash from
         /// the stored data instead.
         /// </summary>
         public ResourceHTTP()
         {
             this.FileHash = string.Empty;
         }
     }

     [Serializable]
     class ResourceODBC : Resource
     {
         public string DSN
         {
             get;
             set;
         }

         public string ODBCUsername
         {
             get;
             set;
         }

         public string ODBCPassword
         {
             get;
             set;
         }

         public string Query
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Most match fields have an Ignore counterpart, such as EventString and EventStringIgnore or
     /// EventID and EventIDIgnore, and all of them are strings. EventID and TimeSpan are text, not
     /// numbers. The five EventType flags are independent of each other.
     /// </summary>
     [Serializable]
     class ResourceEventLog : Resource
     {
         public string LogFileName
         {
             get;
             set;
         }

         public string EventString
         {
             get;
             set;
         }

         public string EventStringIgnore
         {
             get;
             set;
         }

         public string EventID
         {
             get;
             set;
         }

         public string EventIDIgnore
         {
             get;
             set;
         }

         public string EventSource
         {
             get;
             set;
         }

         public string EventCategory
         {
             get;
             set;
         }

         public string EventUser
         {
             get;
             set;
         }

         public string EventSourceIgnore
         {
             get;
             set;
         }

         public string EventCategoryIgnore
         {
             get;
             set;
         }

         public string EventUserIgnore
         {
             get;
             set;
         }

         public string TimeSpan
         {
             get;
             set;
         }

         public bool EventTypeInformation
         {
             get;
             set;
         }

         public bool EventTypeWarning
         {
             get;
             set;
         }

         public bool EventTypeError
         {
             get;
             set;
         }

         public bool EventTypeSuccessAudit
         {
             get;
             set;
         }

         public bool EventTypeFailureAudit
         {
             get;
             set;
         }

         public bool EventContainsString
         {
             get;
             set;
         }

         public bool EventContainsStringIgnore
         {
             get;
             set;
         }

         public bool UseTimeSpan
         {
             get;
             set;
         }

         public bool AttachLogsToMail
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Holds the same Hostname, Username, Password, Database and Query strings as ResourceMySql
     /// and ResourceMSSql, plus an int Port that those two lack.
     /// </summary>
     [Serializable]
     class ResourceOracle : Resource
     {
         public string Hostname
         {
             get;
             set;
         }
         public string Username
         {
             get;
             set;
         }
         public string Password
         {
             get;
             set;
         }
         public string Database
         {
             get;
             set;
         }
         public string Query
         {
             get;
             set;
         }
         public int Port
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceMySql : Resource
     {
         public string Hostname
         {
             get;
             set;
         }

         public string Username
         {
             get;
             set;
         }

         public string Password
         {
             get;
             set;
         }

         public string Database
         {
             get;
             set;
         }

         public string Query
         {
             get;
             set;
         }
     }

     [Serializable]
     class ResourceMSSql : Resource
     {
         public string Hostname
         {
             get;
             set;
         }

         public string Username
         {
             get;
             set;
         }

         public string Password
         {
             get;
             set;
         }

         public string Database
         {
             get;
             set;
         }

         public string Query
         {
             get;
             set;
         }
     }

     /// <summary>
     /// Instances is stored as text, not as a number.
     /// </summary>
     [Serializable]
     class ResourceProcess : Resource
     {
         public string ProcessName
         {
             get;
             set;
         }

         public bool AlertAtLease
         {
             get;
             set;
         }

         public string Instances
         {
             get;
             set;
         }
     }
     
     /// <summary>
     /// Ten independent flags, numbered 1 to 10, all false on a new instance.
     /// </summary>
     [Serializable]
     class ResourceISDN : Resource
     {
         public bool Controller1
         {
             get;
             set;
         }

         public bool Controller2
         {
             get;
             set;
         }

         public bool Controller3
         {
             get;
             set;
         }

         public bool Controller4
         {
             get;
             set;
         }

         public bool Controller5
         {
             get;
             set;
         }

         public bool Controller6
         {
             get;
             set;
         }

         public bool Controller7
         {
             get;
             set;
         }

         public bool Controller8
         {
             get;
             set;
         }

         public bool Controller9
         {
             get;
             set;
         }

         public bool Controller10
         {
             get;
             set;
         }
     }
     
     [Serializable]
     class ResourceDrive : Resource
     {
         public string DriveLetter
         {
             get;
             set;
         }

         public string DriveSpace
         {
             get;
             set;
         }

         public string DriveSpaceUnit
         {
             get;
             set;
         }
     }

     /// <summary>
     /// AlertIfExists and AlertIfNotExists are independent flags; nothing in this class stops both
     /// being set.
     /// </summary>
     [Serializable]
     class ResourceFile : Resource
     {
         public string Filename
         {
             get;
             set;
         }

         public string FileString
         {
             get;
             set;
         }

         public string FileHash
         {
             get;
             set;
         }

         public string Parameters
         {
             get;
             set;
         }

         public bool AlertIfExists
         {
             get;
             set;
         }

         public bool AlertIfNotExists
         {
             get;
             set;
         }

         public bool AlertIfChanges
         {
             get;
             set;
         }

         public bool AlertIfContainsString
         {
             get;
             set;
         }

         public bool CaseSensitive
         {
             get;
             set;
         }

         /// <summary>
         /// Starts FileHash as empty, as ResourceHTTP does, with the same rule that deserialization
         /// skips this constructor.
         /// </summary>
         public ResourceFile()
         {
             this.FileHash = string.Empty;
         }
     }
}
