/*
 * Runs the actions attached to a Resource and appends a status token for each handled action to a
 * list the caller supplies. ExecuteActions walks Resource.Actions in order, picks a handler by
 * each entry's runtime type, calls the matching SICore helper and adds a token such as "URL:OK" or
 * "URL:FAILED". The Resource flags ExecuteActionsOnlyOnce and ActionsExecuted decide whether
 * anything runs at all: once a once-only resource has run its actions, later calls add "IGNORE"
 * for every action instead.
 */
using System;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.Sockets;
using System.Security;
using System.ServiceProcess;

namespace ServerInspector
{
    class Actions
    {
        public Actions()
        {
        }

        /// <summary>
        /// ActionList only receives new entries and is never cleared, so tokens from this call are
        /// appended after whatever the caller already put there.
        /// </summary>
        public void ExecuteActions(ref Resource MainObject, ref System.Collections.ArrayList ActionList)
        {
            Console.WriteLine("Execute actions" + Environment.NewLine);

            // Equivalent to "not once-only, or not yet executed"; for example, a once-only
            // resource runs on its first call and is ignored on every call after that.
            if ((! MainObject.ExecuteActionsOnlyOnce) || (MainObject.ExecuteActionsOnlyOnce && (! MainObject.ActionsExecuted)))
            {
                // Each type check below is a separate if, so an entry whose type matches none of
                // them adds no token, and ActionList can then hold fewer new entries than Actions
                // has items.
                for (int actionCounter = 0; actionCounter < MainObject.Actions.Count; actionCounter++)
                {
                    if (MainObject.Actions[actionCounter] is Action_EventLog)
                    {
                        Console.WriteLine("Execute action event log" + Environment.NewLine);

                        Action_EventLog objAction = (Action_EventLog)MainObject.Actions[actionCounter];

                        if (SICore.WriteEventLogEntry(objAction.HostName, objAction.Message, objAction.EventLog,
                            objAction.EventLogType, objAction.EventLogId,
                            objAction.EventLogSource, objAction.EventLogCategory))
                        {
                            ActionList.Add("EVENTLOG:OK");
                        }
                        else
                        {
                            ActionList.Add("EVENTLOG:FAILED");
                        }
                    }

                    if (MainObject.Actions[actionCounter] is Action_Script)
                    {
                        Console.WriteLine("Execute action script" + Environment.NewLine);

                        Action_Script objAction = (Action_Script)MainObject.Actions[actionCounter];

                        // The script text is handed to the WScript executable as its argument
                        // string, and false is passed for the running-process check, as it is for
                        // CheckRunning in the process action.
                        if (SICore.ExecuteProcess(SICore.GetWScriptExe(), objAction.Script, false))
                        {
                            ActionList.Add("SCRIPT:OK");
                        }
                        else
                        {
                            ActionList.Add("SCRIPT:FAILED");
                        }
                    }

                    if (MainObject.Actions[actionCounter] is Action_Url)
                    {
                        Console.WriteLine("Execute action URL" + Environment.NewLine);

                        Action_Url objAction = (Action_Url)MainObject.Actions[actionCounter];

                        if (SICore.InvokeUrl(objAction.Url))
                        {
                            ActionList.Add("URL:OK");
                        }
                        else
                        {
                            ActionList.Add("URL:FAILED");
                        }
                    }

                    if (MainObject.Actions[actionCounter] is Action_Service)
                    {
                        Console.WriteLine("Execute action service" + Environment.NewLine);

                        Action_Service objAction = (Action_Service)MainObject.Actions[actionCounter];

                        // CtrlType is upper-cased before each comparison, so "restart" matches
                        // RESTART; a value other than START, STOP or RESTART adds no token.
                        if (objAction.CtrlType.ToUpper() == "START")
                        {
                            if (SICore.StartService(objAction.Name, objAction.Hostname, objAction.Username, objAction.Password, objAction.Domain))
                            {
                                // All three controls report the same SERVICE:OK or SERVICE:FAILED
                                // token, so the list does not show whether a start, stop or
                                // restart was attempted.
                                ActionList.Add("SERVICE:OK");
                            }
                            else
                            {
                                ActionList.Add("SERVICE:FAILED");
                            }
                        }

                        if (objAction.CtrlType.ToUpper() == "STOP")
                        {
                            if (SICore.StopService(objAction.Name, objAction.Hostname, objAction.Username, objAction.Password, objAction.Domain))
                            {
                                ActionList.Add("SERVICE:OK");
                            }
                            else
                            {
                                ActionList.Add("SERVICE:FAILED");
                            }
                        }

                        if (objAction.CtrlType.ToUpper() == "RESTART")
                        {
                            if (SICore.RestartService(objAction.Name, objAction.Hostname, objAction.Username, objAction.Password, objAction.Domain))
                            {
                                ActionList.Add("SERVICE:OK");
                            }
                            else
                            {
                                ActionList.Add("SERVICE:FAILED");
                            }
                        }
                    }

                    if (MainObject.Actions[actionCounter] is Action_Process)
                    {
                        Console.WriteLine("Execute action process" + Environment.NewLine);

                        Action_Process objAction = (Action_Process)MainObject.Actions[actionCounter];

                        if (SICore.ExecuteProcess(objAction.Filename, objAction.Parameters, objAction.CheckRunning))
                        {
                            ActionList.Add("PROCESS:OK");
                        }
                        else
                        {
                            ActionList.Add("PROCESS:FAILED");
                        }
                    }

                    if (MainObject.Actions[actionCounter] is Action_Computer)
                    {
                        Console.WriteLine("Execute action computer" + Environment.NewLine);

                        Action_Computer objAction = (Action_Computer)MainObject.Actions[actionCounter];

                        // The action's Restart flag is forwarded, letting one action type cover
                        // both shutting down and restarting the remote host.
                        if (SICore.RemoteShutDown(objAction.Domain, objAction.Hostname, objAction.Username, objAction.Password, objAction.Restart))
                        {
                            ActionList.Add("COMPUTER:OK");
                        }
                        else
                        {
                            ActionList.Add("COMPUTER:FAILED");
                        }
                    }
                }

                // Set after the loop whatever the individual results were, so a once-only resource
                // counts as executed even if every action failed; for resources that are not
                // once-only the flag has no effect here.
                MainObject.ActionsExecuted = true;
            }
            else 
            {
                // Adds one IGNORE per configured action, for example three actions give three
                // IGNORE entries, so the caller still sees one entry for each action.
                for (int actionCounter = 0; actionCounter < MainObject.Actions.Count; actionCounter++)
                {
                    ActionList.Add("IGNORE");
                }
            }
        }
    }
}
