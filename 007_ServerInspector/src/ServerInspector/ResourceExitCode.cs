using System;

namespace ServerInspector
{
	/// <summary>
	/// Exit code check settings for an executable and its output.
	/// </summary>
	[
	Serializable()
	]
	internal class ResourceExitCode : Resource
	{
        //The executable path and parameters
        public string ExePath {get;set;}
        public string ExeParameters {get;set;}

        //The output of the exe
        public string ExeOutput { get; set; }

        //The actual exit code of the exe
        public int ExitCode {get;set;}
        public bool CheckExitCode { get; set; }

        //Hold the operator and value to validate the exit code
        public ExitCodeOperator ExitCodeOp { get; set; }
        /// <summary>
        /// This operator uses its own enum, whose numbers differ from ExitCodeOperator. The two
        /// must not be swapped by casting.
        /// </summary>
        public ExitCodeOutputOperator ExitOutputCodeOp { get; set; }
	}
}
