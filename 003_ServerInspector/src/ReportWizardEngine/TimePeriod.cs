/*
 * Holds one span between two times for a server resource, with a status and an integer period
 * type. Objects are either filled through the properties after the empty constructor or built from
 * one comma-separated text record, which sets everything except PeriodType.
 */
using System;

namespace ReportWizardEngine
{
    public class TimePeriod
    {
        private DateTime fromTime;
        private DateTime toTime;
        /// <summary>
        /// Never set by the parsing constructor, so it stays 0 unless assigned through PeriodType.
        /// </summary>
        private int periodType;
        private string server;
        private string resource;
        private string status;

        public DateTime FromTime
        {
            get { return fromTime; }
            set { fromTime = value; }
        }

        public DateTime ToTime
        {
            get { return toTime; }
            set { toTime = value; }
        }
        public int PeriodType
        {
            get { return periodType; }
            set { periodType = value; }
        }
        public string Resource
        {
            get { return resource; }
            set { resource = value; }
        }
        public string Server
        {
            get { return server; }
            set { server = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        public TimePeriod()
        {
        }
        public TimePeriod(string data)
        {
            string[] d = new string[5];
            // Fields are taken by position: from time, to time, status flag, server, resource.
            // Fewer than five comma-separated parts throws IndexOutOfRangeException on the first
            // missing index, and extra parts are ignored.
            d = data.Split(',');

            string fromTimeString = string.Empty;
            string toTimeString = string.Empty;
            string statusString = string.Empty;
            string serverString = string.Empty;
            string serviceString = string.Empty;

            fromTimeString = d[0];
            toTimeString = d[1];
            statusString = d[2];
            serverString = d[3];
            serviceString = d[4];

            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // unparsable text.
            fromTime = Convert.ToDateTime(fromTimeString);
            ToTime = Convert.ToDateTime(toTimeString);
            // The flag is compared exactly with no trimming, so only "1" gives "OK"; "0", " 1" or
            // an empty field all give "Failed".
            if (statusString == "1")
            {
                status = "OK";
            }
            else
            {
                status = "Failed";
            }
            // Server and resource text is stored as split, including any surrounding spaces.
            server = serverString;
            resource = serviceString;
        }

    }


}
