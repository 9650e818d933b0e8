/*
 * Keeps a hidden form alive only as a system-tray icon that shows the state of a Windows service
 * and of the server resources read into GServers. The constructor and each timer tick re-read the
 * server list, then CheckStatus queries the service and swaps the tray icon, tooltip and first
 * menu label between started, stopped and failed states. The first menu item starts or stops the
 * service, while Configure and a double-click launch the configuration program. On load a logon
 * task is registered once so the tray icon starts at every login; all labels follow the Config
 * language, English for "ENGLISH" in any letter case and German otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Diagnostics;
using System.ServiceProcess;
using Microsoft.Win32.TaskScheduler;
using System.Reflection;
using System.IO;

namespace TrayIcon
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Server list shared by the constructor, the timer and CheckStatus; ReadServersGlobal
		/// refills it before each status check.
		/// </summary>
		ServerInspector.Servers GServers = new ServerInspector.Servers();
		public frmMain()
		{
			InitializeComponent();
			ReadServersGlobal();
			// The list is read first because the interval depends on its size: with 9 or more
			// servers the 25000 ms set in the designer becomes 30000 ms.
			if (GServers.ServerList.Count > 8)
				timer.Interval = 30000;
			ServerInspector.SICore.WriteDebugLog("Tray - Timer interval: " + timer.Interval.ToString(), null);
		}

		private void ReadServersGlobal()
		{
			// Read errors are logged and swallowed, so a bad server file cannot abort the
			// constructor or a timer tick.
			try
			{
				GServers.Read();
			}
			catch (System.Exception ex)
			{
				ServerInspector.SICore.WriteDebugLog("Tray - ReadServersGlobal", ex);
			}
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			ServerInspector.Config cf = new ServerInspector.Config();
			cf.Read();

			// The comparison is upper-cased, so "english" also selects English; any other value
			// selects the German labels.
			if (cf.Language.ToUpper() == "ENGLISH")
			{
				startMonitroingToolStripMenuItem.Text = "Start monitoring";
				configureToolStripMenuItem.Text = "Configure";
				ClosetoolStripMenuItem.Text = "Close Tray Icon";
			}
			else
			{
				startMonitroingToolStripMenuItem.Text = "Monitoring starten";
				configureToolStripMenuItem.Text = "Konfigurieren";
				ClosetoolStripMenuItem.Text = "Tray Anzeige schließen";
			}

			// Together with zero opacity and no taskbar entry, this leaves the tray icon as the
			// only visible part.
			this.WindowState = FormWindowState.Minimized;
			this.Visible = false;
			// Sets the icon at once instead of waiting for the first tick, which would take 25 or
			// 30 seconds.
			CheckStatus();
			CreateScheduledTask();
		}

		private void CreateScheduledTask()
		{
			try
			{
				using (TaskService ts = new TaskService())
				{
					// The task is registered only when no root-folder task has this exact name, so
					// repeated launches do not add duplicates.
					bool exists = false;
					foreach (Task t in ts.RootFolder.Tasks)
						if (t.Name == "Server Inspector tray icon")
							exists = true;
					if (exists == false)
					{
						// Create a new task definition and assign properties
						TaskDefinition td = ts.NewTask();
						Version v = ts.HighestSupportedVersion;
						// RunLevel is only set when the scheduler reports version 1.2 or higher.
						bool v1_2 = (v >= new Version(1, 2));
						td.RegistrationInfo.Description = "Start Server Inspector tray icon";
						td.RegistrationInfo.Author = "Northwind Tools Ltd";
						if (v1_2)
							td.Principal.RunLevel = TaskRunLevel.Highest;
						td.Settings.AllowDemandStart = true;

						// Create a trigger that will fire the task at user logon
						td.Triggers.Add(new LogonTrigger());

						// Create an action that will launch the tray icon whenever the trigger fires
						td.Actions.Add(new ExecAction(ServerInspector.SICore.getBasePath() + @"bin\TrayIcon.exe", "", null));

						// Register the task in the root folder
						ts.RootFolder.RegisterTaskDefinition(@"Server Inspector tray icon", td);
					}
				}
			}
			catch (System.Exception ex)
			{
				// Scheduler failures are only logged; the tray icon keeps working without the
				// logon task.
				ServerInspector.SICore.WriteDebugLog("Tray - CreateScheduledTask", ex);
			}
		}

		private void CheckStatus()
		{
			try
			{
				ServiceController sc = new ServiceController("SIEngine");

				ServerInspector.Config cf = new ServerInspector.Config();
				cf.Read();

				string menuStart = string.Empty;
				string menuStop = string.Empty;
				string statusOK = string.Empty;
				string statusError = string.Empty;
				if (cf.Language.ToUpper() == "ENGLISH")
				{
					menuStart = "Start monitoring";
					menuStop = "Stop monitoring";
					statusOK = "Monitoring started";
					statusError = "Monitoring stopped";
				}
				else
				{
					menuStart = "Monitoring starten";
					menuStop = "Monitoring stoppen";
					statusOK = "Monitoring aktiv";
					statusError = "Monitoring angehalten";
				}

				// StartPending counts as running, so the started icon shows while the service is
				// still coming up.
				if (sc.Status == ServiceControllerStatus.StartPending || sc.Status == ServiceControllerStatus.Running)
				{
					startMonitroingToolStripMenuItem.Text = menuStop;
					notifyIcon.Text = statusOK;
					global::System.IO.Stream iconStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.tray_ok_started.ico");
					global::System.Drawing.Icon icon = new global::System.Drawing.Icon(iconStream);
					notifyIcon.Icon = icon;

					global::System.IO.Stream startStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.db-last.bmp");
					global::System.Drawing.Bitmap startBmp = new global::System.Drawing.Bitmap(startStream);
					startMonitroingToolStripMenuItem.Image = startBmp;

					// A resource counts as healthy when its status is "OK", empty, "Maintenance"
					// or "Wartung"; any other value, such as "Error", marks a failure.
					bool no_error = true;
					for (int i = 0; i < GServers.ServerList.Count; i++)
					{
						ServerInspector.Server server = new ServerInspector.Server();
						server = (ServerInspector.Server)GServers.ServerList[i];
						for (int j = 0; j < server.Resources.Count; j++)
						{
							ServerInspector.Resource res = new ServerInspector.Resource();
							res = (ServerInspector.Resource)server.Resources[j];
							if (res.Status != "OK" && res.Status != string.Empty && res.Status != "Maintenance" && res.Status != "Wartung")
							{
								no_error = false;
								// The break leaves only the inner loop and the flag is never
								// reset, so after the first failing resource every later server
								// also sets the failed icon, and the final icon stays failed.
								break;
							}
						}
						if (no_error == false)
						{
							iconStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.tray_failed_stopped.ico");
							icon = new global::System.Drawing.Icon(iconStream);
							notifyIcon.Icon = icon;
						}
					}
				}
				else
				{
					// Every other state, including Stopped, Paused and StopPending, shows the
					// stopped icon and the start label.
					startMonitroingToolStripMenuItem.Text = menuStart;
					notifyIcon.Text = statusError;

					global::System.IO.Stream iconStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.tray_ok_stopped.ico");
					global::System.Drawing.Icon icon = new global::System.Drawing.Icon(iconStream);
					notifyIcon.Icon = icon;

					global::System.IO.Stream stopStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.db-next.bmp");
					global::System.Drawing.Bitmap stopBmp = new global::System.Drawing.Bitmap(stopStream);
					startMonitroingToolStripMenuItem.Image = stopBmp;
				}
			}
			catch (System.Exception ex)
			{
				ServerInspector.SICore.WriteDebugLog("Tray - CheckStatus", ex);
			}
		}

		private void startMonitroingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string menuStart = string.Empty;
				string menuStop = string.Empty;
				string statusOK = string.Empty;
				string statusError = string.Empty;

				// Set languages depending on chooses languages from configuraiton utility
				ServerInspector.Config cf = new ServerInspector.Config();
				cf.Read();
				if (cf.Language.ToUpper() == "ENGLISH")
				{
					menuStart = "Start monitoring";
					menuStop = "Stop monitoring";
					statusOK = "Monitoring started";
					statusError = "Monitoring stopped";
				}
				else
				{
					menuStart = "Monitoring starten";
					menuStop = "Monitoring stoppen";
					statusOK = "Monitoring aktiv";
					statusError = "Monitoring angehalten";
				}

				ServiceController sc = new ServiceController("Server Inspector Monitoring Engine");
				// The direction comes from the current label: "Start monitoring" and "Monitoring
				// starten" both contain "tart", while "Stop monitoring" and "Monitoring stoppen"
				// do not.
				if (startMonitroingToolStripMenuItem.Text.Contains("tart"))
				{
					// The service is only started from a fully Stopped state; in any other state
					// nothing changes. Start does not wait for the service, so the next
					// CheckStatus brings the icon up to date.
					if (sc.Status == ServiceControllerStatus.Stopped)
					{
						startMonitroingToolStripMenuItem.Text = menuStop;
						sc.Start();
						notifyIcon.Text = statusOK;
						global::System.IO.Stream startStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.db-next.bmp");
						global::System.Drawing.Bitmap startBmp = new global::System.Drawing.Bitmap(startStream);
						startMonitroingToolStripMenuItem.Image = startBmp;
					}
				}
				else
				{
					// Stop is only requested when the service reports it can be stopped; otherwise
					// the label stays unchanged.
					if (sc.CanStop)
					{
						startMonitroingToolStripMenuItem.Text = menuStart;
						sc.Stop();
						notifyIcon.Text = statusError;
						global::System.IO.Stream stopStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("TrayIcon.db-next.bmp");
						global::System.Drawing.Bitmap stopBmp = new global::System.Drawing.Bitmap(stopStream);
						startMonitroingToolStripMenuItem.Image = stopBmp;
					}
				}
			}
			catch (System.Exception ex)
			{
				ServerInspector.SICore.WriteDebugLog("startMonitroingToolStripMenuItem_Click - ", ex);
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			ReadServersGlobal();
			// The list is re-read before the check so the icon reflects current resource statuses.
			CheckStatus();
		}

		private void configureToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Process process = new Process();
				ProcessStartInfo processinfo = new ProcessStartInfo();
				// The configuration program is started directly, without the shell, and the
				// backslash in the path is replaced by the platform separator.
				processinfo.UseShellExecute = false;
				processinfo.CreateNoWindow = true;
				processinfo.FileName = (ServerInspector.SICore.getBasePath() + @"bin\ServerInspector.exe").Replace('\\', System.IO.Path.DirectorySeparatorChar);
				process.StartInfo = processinfo;
				process.Start();
			}
			catch (System.Exception ex)
			{
				ServerInspector.SICore.WriteDebugLog("configureToolStripMenuItem_Click - ", ex);
			}
		}

		/// <summary>
		/// Does the same as the Configure menu item, so a double-click on the tray icon opens the
		/// configuration program.
		/// </summary>
		private void notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				Process process = new Process();
				ProcessStartInfo processinfo = new ProcessStartInfo();
				processinfo.UseShellExecute = false;
				processinfo.CreateNoWindow = true;
				processinfo.FileName = (ServerInspector.SICore.getBasePath() + @"bin\ServerInspector.exe").Replace('\\', System.IO.Path.DirectorySeparatorChar);
				process.StartInfo = processinfo;
				process.Start();
			}
			catch (System.Exception ex)
			{
				ServerInspector.SICore.WriteDebugLog("notifyIcon_DoubleClick - ", ex);
			}
		}

		private void ClosetoolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Closing leads to Dispose, which disposes the notify icon explicitly so it leaves the
			// tray.
			Close();
		}

		/// <summary>
		/// Nothing changes when the menu opens; CheckStatus and the click handler keep the labels
		/// current.
		/// </summary>
		private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			
		}
	}
}
