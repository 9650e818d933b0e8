/*
 * Serializable base for every kind of monitored check shown here: it holds shared settings such as
 * name, Id, a string per weekday, an interval with its counter, alert counters, notification flags
 * and three untyped lists for details, recipients and actions, and each subclass adds only its own
 * properties. The constructor creates the lists empty and gives Status and ExtraText empty
 * strings. GetDayValue reads today's weekday and returns the matching day string of the resource
 * passed in.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ServerInspector
{
    [
    Serializable()
    ]
    public class Resource
    {	
        #region IntervalType Enum

        /// <summary>
        /// Comparison applied to an exit code; members are 0 to 5 in declaration order, so
        /// reordering them changes what an already stored number means.
        /// </summary>
        public enum ExitCodeOperator
        {
            ecoEqualTo,
            ecoNotEqualTo,
            ecoLessThan,
            ecoLessOrEqualThan,
            ecoGreaterThan,
            ecoGreaterorEqualThan
        }

        /// <summary>
        /// Same comparisons plus the two text tests, but the numbers differ: ecoNotEqualTo is 1 in
        /// ExitCodeOperator and 3 here, so casting one enum to the other changes the meaning.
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

        public enum IntervalType
        {
            itMinutes, 
            itHours
        }

        #endregion

        #region ResourceType Enum

        /// <summary>
        /// Kinds of check, numbered in declaration order from rtService = 0 to rtOracle = 26;
        /// inserting or reordering members changes what stored numbers mean.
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
        }

        #endregion

        private ArrayList _resourceDetails;

        private ArrayList _recipients;

        private ArrayList _actions;

        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string ExtraText { get; set; }

        public bool FirstEMailNotificationSend { get; set; }
        public bool FirstSMSNotificationSend { get; set; }

        public bool ActionsExecuted { get; set; }
        public bool ExecuteActionsOnlyOnce { get; set; }

        /// <summary>
        /// No constructor sets this, so it starts at rtService (0) until assigned, whatever the
        /// subclass.
        /// </summary>
        public ResourceType ObjectType { get; set; }
        public IntervalType IntervalUnit { get; set; }

        /// <summary>
        /// These list setters swap in the given list itself, so after assignment it may be null or
        /// shared with the caller; elements are untyped and need casts when read.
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

        public bool InhertMaintenance { get; set; }
        public bool SingleNotification { get; set; }
        public bool SendRecoveryMessage { get; set; }

        public bool Deactivated { get; set; }

        public int ChecksToIgnore { get; set; }

        public int Interval { get; set; }
        public int IntervalCounter { get; set; }

        public int Alerts { get; set; }
        public int TotalAlerts { get; set; }

        public Guid Id { get; set; }

        public string Description { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Other strings, including the weekday ones, start null.
        /// </summary>
        public Resource()
        {
            ResourceDetails = new ArrayList();
            Recipients = new ArrayList();
            Actions = new ArrayList();            
            this.Status = String.Empty;
            this.ExtraText = String.Empty;
        }

        /// <summary>
        /// Reads ResourceObject, not this instance. Every DayOfWeek value has a branch, so the
        /// empty start value is always replaced: on a Wednesday it returns
        /// ResourceObject.Wednesday, which is null if never assigned.
        /// </summary>
        public string GetDayValue(Resource ResourceObject)
        {
            string CurrentDay = String.Empty;

            if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
            {
                CurrentDay = ResourceObject.Monday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
            {
                CurrentDay = ResourceObject.Tuesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Wednesday)
            {
                CurrentDay = ResourceObject.Wednesday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Thursday)
            {
                CurrentDay = ResourceObject.Thursday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Friday)
            {
                CurrentDay = ResourceObject.Friday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                CurrentDay = ResourceObject.Saturday;
            }
            else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
            {
                CurrentDay = ResourceObject.Sunday;
            }

            return CurrentDay;
        }
    }
}
