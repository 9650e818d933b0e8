/*
 * Holds one reporting period: its start and end times, a period type code, and the server,
 * resource and status it refers to. Callers either fill an empty instance through the properties
 * or parse one comma-separated record with the string constructor.
 */
namespace ReportWizard
{
	internal class TimePeriod
	{
		#region Private Data

		private System.DateTime		fromTime;
		private System.DateTime		toTime;
		private int			periodType;
		private string			server;
		private string			resource;
		private string			status;

		#endregion

		#region Public Properties

		public System.DateTime FromTime
		{
			get
			{
				return fromTime;
			}
			set
			{
				fromTime = value;
			}
		}

		public System.DateTime ToTime
		{
			get
			{
				return toTime;
			}
			set
			{
				toTime = value;
			}
		}

		public int PeriodType
		{
			get
			{
				return periodType;
			}
			set
			{
				periodType = value;
			}
		}


		public string Resource
		{
			get
			{
				return resource;
			}
			set
			{
				resource = value;
			}
		}

		public string Server
		{
			get
			{
				return server;
			}
			set
			{
				server = value;
			}
		}

		public string Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		#endregion

		#region Constructors

		public TimePeriod()
		{
		}

		/// <summary>
		/// Expects the fields from time, to time, status flag, server and resource, in that order.
		/// Fewer than five fields throws IndexOutOfRangeException, extra fields are ignored, and
		/// PeriodType stays 0.
		/// </summary>
		public TimePeriod( string data )
		{
			string[] temp = new string[5];

			char[] delimiter = { ',' };

			temp = data.Split( delimiter );
			string time1 = string.Empty;
			string time2 = string.Empty;
			string stat = string.Empty;
			string svr = string.Empty;
			string res = string.Empty;

			time1 = temp[0];
			time2 = temp[1];
			stat = temp[2];
			svr = temp[3];
			res = temp[4];


			// Parses with the current culture and throws FormatException on unparseable text.
			fromTime = System.Convert.ToDateTime( time1 );

			ToTime = System.Convert.ToDateTime( time2 );

			// Only the exact text "1" maps to OK. "0", " 1" or an empty field all become Failed.
			if( stat == "1" )
				status = "OK";
			else
				status = "Failed";

			server = svr;

			resource = res;

		}

		#endregion
	}
}
