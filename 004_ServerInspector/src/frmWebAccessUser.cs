/*
 * A fixed dialog for adding or editing one web access user: a username, a password and two
 * permission flags. When IsUpdate is false, OK creates a user with a fresh Guid and appends it to
 * the stored list. When IsUpdate is true, Load fills the fields from the stored user whose Id
 * equals UserId, and OK overwrites that user. Each path builds a new WebAccessUsers, changes its
 * Users list and calls Write. Callers set IsUpdate and UserId before the form loads, since Load
 * reads them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace ServerInspector
{

	public class frmWebAccessUser : Form
	{
		/// <summary>
		/// Strings come from the "ServerInspector.ServerInspector" resources in the executing
		/// assembly. Localize uses them to replace the designer texts.
		/// </summary>
		private ResourceManager m_ResourceManager = new ResourceManager("ServerInspector.ServerInspector", System.Reflection.Assembly.GetExecutingAssembly());
		private IContainer components;
		private GroupBox gbConfiguration;
		private TextBox tbPassword;
		private TextBox tbUsername;
		private Label lblPassword;
		private Label lblUsername;
		private CheckBox cbEdit;
		private CheckBox cbStartStop;
		private Label lblPermissions;
		private Button btnOK;
		private Button btnCancel;
		
		/// <summary>
		/// Together with UserId, this selects edit or add in both Load and btnOK_Click.
		/// </summary>
		public bool IsUpdate;		
		public Guid UserId;
		
		public frmWebAccessUser()
		{
			this.InitializeComponent();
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
			this.gbConfiguration = new GroupBox();
			this.cbEdit = new CheckBox();
			this.cbStartStop = new CheckBox();
			this.lblPermissions = new Label();
			this.tbPassword = new TextBox();
			this.tbUsername = new TextBox();
			this.lblPassword = new Label();
			this.lblUsername = new Label();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.gbConfiguration.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbConfiguration
			// 
			this.gbConfiguration.Controls.Add(this.cbEdit);
			this.gbConfiguration.Controls.Add(this.cbStartStop);
			this.gbConfiguration.Controls.Add(this.lblPermissions);
			this.gbConfiguration.Controls.Add(this.tbPassword);
			this.gbConfiguration.Controls.Add(this.tbUsername);
			this.gbConfiguration.Controls.Add(this.lblPassword);
			this.gbConfiguration.Controls.Add(this.lblUsername);
			this.gbConfiguration.Location = new Point(8, 8);
			this.gbConfiguration.Name = "gbConfiguration";
			this.gbConfiguration.Size = new Size(249, 174);
			this.gbConfiguration.TabIndex = 0;
			this.gbConfiguration.TabStop = false;
			this.gbConfiguration.Text = "Configuration";
			// 
			// cbEdit
			// 
			this.cbEdit.AutoSize = true;
			this.cbEdit.Location = new Point(17, 144);
			this.cbEdit.Name = "cbEdit";
			this.cbEdit.Size = new Size(161, 17);
			this.cbEdit.TabIndex = 6;
			this.cbEdit.Text = "Edit monitoring check details";
			this.cbEdit.UseVisualStyleBackColor = true;
			// 
			// cbStartStop
			// 
			this.cbStartStop.AutoSize = true;
			this.cbStartStop.Location = new Point(17, 121);
			this.cbStartStop.Name = "cbStartStop";
			this.cbStartStop.Size = new Size(143, 17);
			this.cbStartStop.TabIndex = 5;
			this.cbStartStop.Text = "Start and stop monitoring";
			this.cbStartStop.UseVisualStyleBackColor = true;
			// 
			// lblPermissions
			// 
			this.lblPermissions.AutoSize = true;
			this.lblPermissions.Location = new Point(13, 100);
			this.lblPermissions.Name = "lblPermissions";
			this.lblPermissions.Size = new Size(65, 13);
			this.lblPermissions.TabIndex = 4;
			this.lblPermissions.Text = "Permissions:";
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new Point(94, 50);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new Size(135, 20);
			this.tbPassword.TabIndex = 3;
			// 
			// tbUsername
			// 
			this.tbUsername.Location = new Point(94, 24);
			this.tbUsername.Name = "tbUsername";
			this.tbUsername.Size = new Size(135, 20);
			this.tbUsername.TabIndex = 2;
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new Point(14, 53);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new Size(56, 13);
			this.lblPassword.TabIndex = 1;
			this.lblPassword.Text = "Password:";
			// 
			// lblUsername
			// 
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new Point(14, 27);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new Size(58, 13);
			this.lblUsername.TabIndex = 0;
			this.lblUsername.Text = "Username:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(102, 189);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(183, 189);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// frmWebAccessUser
			// 
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(266, 218);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.gbConfiguration);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWebAccessUser";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Configure user";
			this.Load += new EventHandler(this.frmWebAccessUser_Load);
			this.gbConfiguration.ResumeLayout(false);
			this.gbConfiguration.PerformLayout();
			this.ResumeLayout(false);
		}
		
		private void btnOK_Click(object sender, EventArgs e)
		{
			// An empty field stops the save and keeps the dialog open. Text made only of spaces
			// passes this check.
			if (this.tbUsername.Text == string.Empty)
			{
				MessageBox.Show("Please specify an username", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (this.tbPassword.Text == string.Empty)
			{
				MessageBox.Show("Please specify a password", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			if (this.IsUpdate)
			{
				WebAccessUsers users = new WebAccessUsers();
				// Every user whose Id matches is updated, and Write runs once per match. If none
				// match, nothing is written, but the dialog still closes.
				for (int i = 0; i < users.Users.Count; i++)
				{
					WebAccessUser user = (WebAccessUser)users.Users[i];
					
					if (user.Id == this.UserId)
					{
						user.Username = this.tbUsername.Text;
						user.Password = this.tbPassword.Text;
						user.ControlMonitoring = this.cbStartStop.Checked;
						user.EditMonitoring = this.cbEdit.Checked;
						
						users.Write();
						
					}
				}
			}
			else
			{
				WebAccessUser user = new WebAccessUser();
				// A new Id is generated here, so UserId plays no part when adding.
				user.Id = Guid.NewGuid();
				user.Username = this.tbUsername.Text;
				user.Password = this.tbPassword.Text;
				user.ControlMonitoring = this.cbStartStop.Checked;
				user.EditMonitoring = this.cbEdit.Checked;

				WebAccessUsers users = new WebAccessUsers();
				users.Users.Add(user);
				users.Write();
			}
			this.Close();
		}
		
		private void frmWebAccessUser_Load(object sender, EventArgs e)
		{
			this.Localize();
			if (this.IsUpdate)
			{
				WebAccessUsers users = new WebAccessUsers();
				for (int i = 0; i < users.Users.Count; i++)
				{
					WebAccessUser user = (WebAccessUser)users.Users[i];
					
					if (user.Id == this.UserId)
					{
						this.tbUsername.Text = user.Username;
						this.tbPassword.Text = user.Password;
						this.cbStartStop.Checked = user.ControlMonitoring;
						this.cbEdit.Checked = user.EditMonitoring;
						// Sets the caret at the start with no selection, so the loaded username is
						// not shown highlighted.
						this.tbUsername.Select(0, 0);
					}
				}
			}
		}
		
		private void Localize()
		{
			this.btnCancel.Text = this.m_ResourceManager.GetString("Cancel");
			this.gbConfiguration.Text = this.m_ResourceManager.GetString("Configuration");
			// The colon is added in code, while the Permissions label gets no colon here.
			this.lblUsername.Text = this.m_ResourceManager.GetString("Username") + ":";
			this.lblPassword.Text = this.m_ResourceManager.GetString("Password") + ":";
			this.lblPermissions.Text = this.m_ResourceManager.GetString("Permissions");
			this.Text = this.m_ResourceManager.GetString("ConfigureUser");
			this.cbStartStop.Text = this.m_ResourceManager.GetString("StartStopMonitoringPermission");
			this.cbEdit.Text = this.m_ResourceManager.GetString("EditMonitoringDetails");
		}
		
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
