/*
 * Starts or stops the Windows service "Server Inspector Monitoring Engine" from a dialog built
 * with zero opacity and minimized, according to the public ServiceStart flag. The Load handler
 * acts first and may close the form at once; otherwise Shown launches a worker thread and steps
 * the progress bar while it runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace ServerInspector
{
	public class frmRestartService : Form
	{
		private IContainer components;

		private Label lblInfo;

		private ProgressBar progressBar;

		/// <summary>
		/// Read in Load and Shown, so it must be set before the form loads: true starts the
		/// service, false stops it.
		/// </summary>
		public bool ServiceStart = false;

		public frmRestartService()
		{
			this.InitializeComponent();
		}

		private void frmRestartService_Load(object sender, EventArgs e)
		{
			ServiceController serviceController = new ServiceController("Server Inspector Monitoring Engine");
			if (this.ServiceStart)
			{
				// When starting and the service already runs, Load does nothing and the form goes
				// on to its Shown handler.
				if (serviceController.Status != ServiceControllerStatus.Running)
				{
					try
					{
						serviceController.Start();
						base.Close();
						return;
					}
					catch (Exception)
					{
						base.Close();
						return;
					}
				}
			}
			else
			{
				try
				{
					if (serviceController.Status != ServiceControllerStatus.Stopped)
					{
						serviceController.Stop();
						// Blocks the UI thread for up to one minute; a timeout throws, and the
						// catch still closes the form.
						serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
					}
					base.Close();
				}
				catch (Exception)
				{
					base.Close();
				}
			}
		}

		private void RestartService()
		{
		}

		private void StartService()
		{
			ServiceController serviceController = new ServiceController("Server Inspector Monitoring Engine");
			try
			{
				serviceController.Stop();
				serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
				serviceController.Start();
				// Runs on the worker thread, so closing is passed to the UI thread through Invoke.
				this.Invoke(new MethodInvoker(this.Close));
			}
			catch (Exception)
			{
				this.Invoke(new MethodInvoker(this.Close));
			}
		}

		private void frmRestartService_Shown(object sender, EventArgs e)
		{
			Application.DoEvents();
			if (this.ServiceStart)
			{
				this.lblInfo.Text = "Server Inspector is starting the monitoring engine...";
				Application.DoEvents();
				new Thread(new ThreadStart(this.StartService))
				{
					Name = "Start Service"
				}.Start();
			}
			else
			{
				new Thread(new ThreadStart(this.RestartService))
				{
					Name = "Restart Service"
				}.Start();
			}
			// These sleeps run on the UI thread, moving the bar to 25, 50, 75 and 100 over about
			// three seconds (five sleeps of 600 ms).
			Thread.Sleep(600);
			this.progressBar.Value = 25;
			Thread.Sleep(600);
			this.progressBar.Value = 50;
			Thread.Sleep(600);
			this.progressBar.Value = 75;
			Thread.Sleep(600);
			this.progressBar.Value = 100;
			Thread.Sleep(600);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblInfo = new Label();
			this.progressBar = new ProgressBar();
			base.SuspendLayout();
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new Point(12, 18);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new Size(338, 13);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Server Inspector is restarting the monitoring engine to apply changes...";
			this.progressBar.Location = new Point(40, 44);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(282, 23);
			this.progressBar.TabIndex = 1;
			this.progressBar.Value = 10;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(363, 88);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lblInfo);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmRestartService";
			this.Opacity = 0.0;
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Server Inspector";
			base.TopMost = true;
			base.WindowState = FormWindowState.Minimized;
			base.Load += new EventHandler(this.frmRestartService_Load);
			base.Shown += new EventHandler(this.frmRestartService_Shown);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
