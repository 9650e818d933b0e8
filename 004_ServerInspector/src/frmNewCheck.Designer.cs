namespace ServerInspector
{
	using System;
	using System.Collections.Generic;
	using System.IO;  
	using System.Windows.Forms;
	using System.ServiceProcess;
	using System.Diagnostics;

	public partial class frmNewCheck : Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblTypeOfCheck;
		private System.Windows.Forms.TreeView tcChecks;

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Button btnHelp;

		public String serverId;
		public String selectedServerHostname;
		public Boolean RestartEngine;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()   
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("MS SQL");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("MySQL");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("ODBC");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Oracle");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Database", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("E-Mail Route");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("FTP");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("HTTP/HTTPS");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("IMAP");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("NTP");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Ping");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("POP3");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("SMTP");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("SNMP");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("TCP/IP");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Network/Internet", new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15});
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("RAM");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("File");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Service");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Printer");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Event Log");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Command Line Executable Output");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Drive");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Process");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("CPU");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Directory");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Windows Operating System", new System.Windows.Forms.TreeNode[] {
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("ISDN Controllers");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("USB temperature/humidity sensor");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Script");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Misc", new System.Windows.Forms.TreeNode[] {
            treeNode28,
            treeNode29,
            treeNode31});
            this.lblTypeOfCheck = new System.Windows.Forms.Label();
            this.tcChecks = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTypeOfCheck
            // 
            this.lblTypeOfCheck.AutoSize = true;
            this.lblTypeOfCheck.Location = new System.Drawing.Point(9, 11);
            this.lblTypeOfCheck.Name = "lblTypeOfCheck";
            this.lblTypeOfCheck.Size = new System.Drawing.Size(108, 13);
            this.lblTypeOfCheck.TabIndex = 33;
            this.lblTypeOfCheck.Text = "Select type of check:";
            // 
            // tcChecks
            // 
            this.tcChecks.Location = new System.Drawing.Point(12, 27);
            this.tcChecks.Name = "tcChecks";
            treeNode1.Name = "sMSSql";
            treeNode1.Tag = "15";
            treeNode1.Text = "MS SQL";
            treeNode2.Name = "sMySql";
            treeNode2.Tag = "16";
            treeNode2.Text = "MySQL";
            treeNode3.Name = "sODBC";
            treeNode3.Tag = "17";
            treeNode3.Text = "ODBC";
            treeNode4.Name = "sOracle";
            treeNode4.Tag = "30";
            treeNode4.Text = "Oracle";
            treeNode5.Name = "mDatabase";
            treeNode5.Tag = "102";
            treeNode5.Text = "Database";
            treeNode6.Name = "sEMailRoute";
            treeNode6.Tag = "28";
            treeNode6.Text = "E-Mail Route";
            treeNode7.Name = "sFTP";
            treeNode7.Tag = "11";
            treeNode7.Text = "FTP";
            treeNode8.Name = "sHTTP";
            treeNode8.Tag = "6";
            treeNode8.Text = "HTTP/HTTPS";
            treeNode9.Name = "sIMAP";
            treeNode9.Tag = "9";
            treeNode9.Text = "IMAP";
            treeNode10.Name = "sNTP";
            treeNode10.Tag = "31";
            treeNode10.Text = "NTP";
            treeNode11.Name = "sPing";
            treeNode11.Tag = "14";
            treeNode11.Text = "Ping";
            treeNode12.Name = "sPOP3";
            treeNode12.Tag = "7";
            treeNode12.Text = "POP3";
            treeNode13.Name = "sSMTP";
            treeNode13.Tag = "8";
            treeNode13.Text = "SMTP";
            treeNode14.Name = "sSNMP";
            treeNode14.Tag = "25";
            treeNode14.Text = "SNMP";
            treeNode15.Name = "sTCP";
            treeNode15.Tag = "24";
            treeNode15.Text = "TCP/IP";
            treeNode16.Name = "mNetwork";
            treeNode16.Tag = "101";
            treeNode16.Text = "Network/Internet";
            treeNode17.Name = "sRAM";
            treeNode17.Tag = "23";
            treeNode17.Text = "RAM";
            treeNode18.Name = "sFile";
            treeNode18.Tag = "3";
            treeNode18.Text = "File";
            treeNode19.Name = "sService";
            treeNode19.Tag = "5";
            treeNode19.Text = "Service";
            treeNode20.Name = "sPrinter";
            treeNode20.Tag = "27";
            treeNode20.Text = "Printer";
            treeNode21.Name = "sEventLog";
            treeNode21.Tag = "2";
            treeNode21.Text = "Event Log";
            treeNode22.Name = "sExitCode";
            treeNode22.Tag = "29";
            treeNode22.Text = "Command Line Executable Output";
            treeNode23.Name = "sDrive";
            treeNode23.Tag = "1";
            treeNode23.Text = "Drive";
            treeNode24.Name = "sProcess";
            treeNode24.Tag = "4";
            treeNode24.Text = "Process";
            treeNode25.Name = "sCPU";
            treeNode25.Tag = "22";
            treeNode25.Text = "CPU";
            treeNode26.Name = "sDirectory";
            treeNode26.Tag = "20";
            treeNode26.Text = "Directory";
            treeNode27.Name = "mWindows";
            treeNode27.Tag = "100";
            treeNode27.Text = "Windows Operating System";
            treeNode28.Name = "sISDN";
            treeNode28.Tag = "21";
            treeNode28.Text = "ISDN Controllers";
            treeNode29.Name = "sUSBSensor";
            treeNode29.Tag = "26";
            treeNode29.Text = "USB temperature/humidity sensor";
            treeNode31.Name = "sScript";
            treeNode31.Tag = "19";
            treeNode31.Text = "Script";
            treeNode30.Name = "mMisc";
            treeNode30.Tag = "103";
            treeNode30.Text = "Misc";
            this.tcChecks.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode16,
            treeNode27,
            treeNode30});
            this.tcChecks.Size = new System.Drawing.Size(313, 277);
            this.tcChecks.TabIndex = 34;
            this.tcChecks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tcChecks_AfterSelect);
            this.tcChecks.DoubleClick += new System.EventHandler(this.tcChecks_DoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(171, 379);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(252, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 36;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(9, 311);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 37;
            this.lblDescription.Text = "Description:";
            // 
            // tbDescription
            // 
            this.tbDescription.BackColor = System.Drawing.SystemColors.Control;
            this.tbDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDescription.Location = new System.Drawing.Point(12, 327);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(313, 46);
            this.tbDescription.TabIndex = 41;
            this.tbDescription.TextChanged += new System.EventHandler(this.tbDescription_TextChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 379);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 42;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmNewCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(338, 408);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tcChecks);
            this.Controls.Add(this.lblTypeOfCheck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewCheck";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Check";
            this.Load += new System.EventHandler(this.frmNewCheck_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
