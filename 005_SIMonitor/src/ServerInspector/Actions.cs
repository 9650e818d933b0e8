/*
 * Runs every action attached to a resource and appends one status string per handled action to a
 * list supplied by the caller. ExecuteActions first checks the resource's once-only and
 * already-executed flags. If actions may run, it dispatches each entry by runtime type to a SICore
 * call and records "KIND:OK" or "KIND:FAILED". It then marks the resource as executed. Otherwise
 * it records "IGNORE" for each action. The list is appended to and never cleared, so new entries
 * follow any already present.
 */
using System;
using System.Collections;

namespace ServerInspector
{
    /// <summary>
    /// Manages the resource actions
    /// </summary>
    class Actions
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public Actions() { }

        /// <summary>
        /// Executes all actions defined for a resource
        /// </summary>
        /// <param name="MainObject">Reference to the resource object</param>
        /// <param name="ActionList">Returns a list of action states: OK, FAILED or IGNORE</param>
        public void ExecuteActions(ref Resource MainObject, ref ArrayList ActionList)
        {
            Console.WriteLine("Execute actions" + Environment.NewLine);
            // This only blocks when ExecuteActionsOnlyOnce and ActionsExecuted are both true. For
            // example, once-only=true and executed=false runs the actions, while once-only=false
            // runs them on every call.
            if (!MainObject.ExecuteActionsOnlyOnce || (MainObject.ExecuteActionsOnlyOnce && !MainObject.ActionsExecuted))
            {
                // Execute actions
                for (int i = 0; i < MainObject.Actions.Count; i++)
                {
                    // Check for event log
                    if (MainObject.Actions[i] is Action_EventLog)
                    {
                        Console.WriteLine("Execute action event log"+Environment.NewLine);
                        Action_EventLog ActionEventLog = (Action_EventLog)MainObject.Actions[i];
                        // The action's hostname, source, category, log, id and type values go
                        // straight to SICore. Only its boolean result is used.
                        bool ActionResult = SICore.WriteEventLogEntry(ActionEventLog.HostName, ActionEventLog.Message, ActionEventLog.EventLog, ActionEventLog.EventLogType, ActionEventLog.EventLogId, ActionEventLog.EventLogSource, ActionEventLog.EventLogCategory);
                        if (ActionResult) { ActionList.Add("EVENTLOG:OK"); }
                        else { ActionList.Add("EVENTLOG:FAILED"); }
                    }

                    // Check for script
                    if (MainObject.Actions[i] is Action_Script)
                    {
                        Console.WriteLine("Execute action script"+Environment.NewLine);
                        Action_Script ActionScript = (Action_Script)MainObject.Actions[i];
                        // The script text is passed as the parameter string to the executable path
                        // returned by GetWScriptExe. The third argument is false here, where
                        // process actions pass their CheckRunning value.
                        bool ActionResult = SICore.ExecuteProcess(SICore.GetWScriptExe(), ActionScript.Script, false);
                        if (ActionResult) { ActionList.Add("SCRIPT:OK"); }
                        else { ActionList.Add("SCRIPT:FAILED"); }
                    }

                    // Check for URL
                    if (MainObject.Actions[i] is Action_Url)
                    {
                        Console.WriteLine("Execute action URL" + Environment.NewLine);
                        Action_Url ActionUrl = (Action_Url)MainObject.Actions[i];
                        bool ActionResult = SICore.InvokeUrl(ActionUrl.Url);
                        if (ActionResult) { ActionList.Add("URL:OK"); }
                        else { ActionList.Add("URL:FAILED"); }
                    }

                    // Check for service
                    if (MainObject.Actions[i] is Action_Service)
                    {
                        Console.WriteLine("Execute action service" + Environment.NewLine);
                        Action_Service ActionService = (Action_Service)MainObject.Actions[i];
                        // ToUpper makes the match case-insensitive, so "start", "Start" and
                        // "START" all take this branch. A null CtrlType throws here. A value other
                        // than START, STOP or RESTART adds no entry to the list.
                        if (ActionService.CtrlType.ToUpper() == "START")
                        {
                            bool ActionResult = SICore.StartService(ActionService.Name, ActionService.Hostname, ActionService.Username, ActionService.Password, ActionService.Domain);
                            if (ActionResult) { ActionList.Add("SERVICE:OK"); }
                            else { ActionList.Add("SERVICE:FAILED"); }
                        }
                        // These are separate ifs rather than else-if, but the three literals
                        // differ, so at most one branch runs for a given CtrlType.
                        if (ActionService.CtrlType.ToUpper() == "STOP")
                        {
                            bool ActionResult = SICore.StopService(ActionService.Name, ActionService.Hostname, ActionService.Username, ActionService.Password, ActionService.Domain);
                            if (ActionResult) { ActionList.Add("SERVICE:OK"); }
                            else { ActionList.Add("SERVICE:FAILED"); }
                        }
                        if (ActionService.CtrlType.ToUpper() == "RESTART")
                        {
                            bool ActionResult = SICore.RestartService(ActionService.Name, ActionService.Hostname, ActionService.Username, ActionService.Password, ActionService.Domain);
                            if (ActionResult) { ActionList.Add("SERVICE:OK"); }
                            else { ActionList.Add("SERVICE:FAILED"); }
                        }
                    }

                    // Check for process
                    if (MainObject.Actions[i] is Action_Process)
                    {
                        Console.WriteLine("Execute action process" + Environment.NewLine);
                        Action_Process ActionProcess = (Action_Process)MainObject.Actions[i];
                        // CheckRunning is forwarded as the third argument, the same position that
                        // receives false for script actions.
                        bool ActionResult = SICore.ExecuteProcess(ActionProcess.Filename, ActionProcess.Parameters, ActionProcess.CheckRunning);
                        if (ActionResult) { ActionList.Add("PROCESS:OK"); }
                        else { ActionList.Add("PROCESS:FAILED"); }
                    }

                    // Check for system shutdown
                    if (MainObject.Actions[i] is Action_Computer)
                    {
                        Console.WriteLine("Execute action computer" + Environment.NewLine);
                        Action_Computer ActionComputer = (Action_Computer)MainObject.Actions[i];
                        // The Restart flag is handed to RemoteShutDown along with the credentials,
                        // so one action kind covers both shutdown and restart.
                        bool ActionResult = SICore.RemoteShutDown(ActionComputer.Domain, ActionComputer.Hostname, ActionComputer.Username, ActionComputer.Password, ActionComputer.Restart);
                        if (ActionResult) { ActionList.Add("COMPUTER:OK"); }
                        else { ActionList.Add("COMPUTER:FAILED"); }
                    }

                } // for
                // This is set after the loop regardless of individual results. A once-only
                // resource whose actions failed will therefore get only IGNORE entries on later
                // calls.
                MainObject.ActionsExecuted = true;
            }
            else
            {
                // Don't execute actions
                for (int i = 0; i < MainObject.Actions.Count; i++)
                {
                    // One IGNORE is added per action, so the list grows by Actions.Count entries
                    // even though nothing runs.
                    ActionList.Add("IGNORE");
                }
            } // if

        }// func ExecuteActions
    }
}
