/*
 * A plain data holder for one check result: its name, status text, server description and time
 * stamp, each a get/set property over a private field, with no validation or logic.
 */
using System;

namespace ReportWizardEngine
{
    public class Check
    {
        private string checkName;
        private string status;
        private string serverDescription;
        private DateTime timeStamp;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public string CheckName
        {
            get { return checkName; }
            set { checkName = value; }
        }
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        public string ServerDescription
        {
            get { return serverDescription; }
            set { serverDescription = value; }
        }
        /// <summary>
        /// Fields stay at their defaults until set: the three strings are null and TimeStamp is
        /// DateTime.MinValue.
        /// </summary>
        public Check()
        {
            
        }

    }

}
