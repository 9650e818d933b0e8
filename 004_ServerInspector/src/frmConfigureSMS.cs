/*
 * Dialog for editing the SMS notification settings: which provider is active (Clickatell or GSM
 * modem), the provider credentials, the serial port settings and a failover SMS recipient. On load
 * it replaces the captions with localized strings, fills the COM port list from the ports present
 * on the machine, and copies values from a new Config into the controls. OK copies every control
 * back into another new Config, calls Write and closes the form. The provider combo's selection
 * decides which of two overlapping panels is visible. The remaining buttons open the message
 * editor, the test-message dialog or the help topic, or probe the GSM device.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace ServerInspector
{
    public class frmConfigureSMS : Form
    {
        #region Designer code

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Button btnCancel;
        private Button btnOK;
        private Label label2;
        private Label label3;
        private Label lblHeadline;
        private Label lblSubHeadline;
        private Button btnHelp;
        private TabControl tcMain;
        private TabPage tabSMS;
        private TabPage tabFailoverSMS;
        private Button btnTestMessage;
        private Button btnFormatMessage;
        private Label lblSMSConfigType;
        private ComboBox cbActiveSMSConfig;
        private Panel pnlGSMModem;
        private TextBox tbPIN;
        private Label lblPIN;
        private Button btnTestDevice;
        private ComboBox cbBaudrate;
        private ComboBox cbComPort;
        private Label label6;
        private Label lblGSMModemPort;
        private Panel pnlClickatell;
        private Label lblChargeCredit;
        private Label lblClickatellAPIId;
        private TextBox tbClickatellAPIId;
        private TextBox tbClickatellUsername;
        private TextBox tbClickatellPassword;
        private Label lblClickatellPassword;
        private Label lblClickatellUsername;
        private TextBox tbFailoverRecipient;
        private Label lblFailoverSMS;
        private CheckBox cbActivateFailoverSMS;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label lblFailoverSMSHint2;
        private System.Windows.Forms.Label lblFailoverSMSHint1;
        private System.Windows.Forms.PictureBox pictureBox14;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.lblSubHeadline = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tabSMS = new System.Windows.Forms.TabPage();
            this.btnTestMessage = new System.Windows.Forms.Button();
            this.btnFormatMessage = new System.Windows.Forms.Button();
            this.lblSMSConfigType = new System.Windows.Forms.Label();
            this.cbActiveSMSConfig = new System.Windows.Forms.ComboBox();
            this.pnlGSMModem = new System.Windows.Forms.Panel();
            this.tbPIN = new System.Windows.Forms.TextBox();
            this.lblPIN = new System.Windows.Forms.Label();
            this.btnTestDevice = new System.Windows.Forms.Button();
            this.cbBaudrate = new System.Windows.Forms.ComboBox();
            this.cbComPort = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblGSMModemPort = new System.Windows.Forms.Label();
            this.pnlClickatell = new System.Windows.Forms.Panel();
            this.lblChargeCredit = new System.Windows.Forms.Label();
            this.lblClickatellAPIId = new System.Windows.Forms.Label();
            this.tbClickatellAPIId = new System.Windows.Forms.TextBox();
            this.tbClickatellUsername = new System.Windows.Forms.TextBox();
            this.tbClickatellPassword = new System.Windows.Forms.TextBox();
            this.lblClickatellPassword = new System.Windows.Forms.Label();
            this.lblClickatellUsername = new System.Windows.Forms.Label();
            this.tabFailoverSMS = new System.Windows.Forms.TabPage();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.lblFailoverSMSHint2 = new System.Windows.Forms.Label();
            this.lblFailoverSMSHint1 = new System.Windows.Forms.Label();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.tbFailoverRecipient = new System.Windows.Forms.TextBox();
            this.lblFailoverSMS = new System.Windows.Forms.Label();
            this.cbActivateFailoverSMS = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tcMain.SuspendLayout();
            this.tabSMS.SuspendLayout();
            this.pnlGSMModem.SuspendLayout();
            this.pnlClickatell.SuspendLayout();
            this.tabFailoverSMS.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(302, 276);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Location = new System.Drawing.Point(222, 276);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::ServerInspector.Properties.Resources.header_smsnot;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(386, 59);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 31;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(108, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "SMS Notifications";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(28, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 13);
            this.label3.TabIndex = 51;
            this.label3.Text = "SMS provider configuration";
            // 
            // lblHeadline
            // 
            this.lblHeadline.AutoSize = true;
            this.lblHeadline.BackColor = System.Drawing.Color.White;
            this.lblHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadline.Location = new System.Drawing.Point(6, 14);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(108, 13);
            this.lblHeadline.TabIndex = 52;
            this.lblHeadline.Text = "SMS Notifications";
            // 
            // lblSubHeadline
            // 
            this.lblSubHeadline.AutoSize = true;
            this.lblSubHeadline.BackColor = System.Drawing.Color.White;
            this.lblSubHeadline.Location = new System.Drawing.Point(28, 30);
            this.lblSubHeadline.Name = "lblSubHeadline";
            this.lblSubHeadline.Size = new System.Drawing.Size(135, 13);
            this.lblSubHeadline.TabIndex = 53;
            this.lblSubHeadline.Text = "SMS provider configuration";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 276);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 56;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tcMain
            // 
            this.tcMain.Controls.Add(this.tabSMS);
            this.tcMain.Controls.Add(this.tabFailoverSMS);
            this.tcMain.Location = new System.Drawing.Point(8, 65);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(371, 205);
            this.tcMain.TabIndex = 60;
            // 
            // tabSMS
            // 
            this.tabSMS.Controls.Add(this.btnTestMessage);
            this.tabSMS.Controls.Add(this.btnFormatMessage);
            this.tabSMS.Controls.Add(this.lblSMSConfigType);
            this.tabSMS.Controls.Add(this.cbActiveSMSConfig);
            this.tabSMS.Controls.Add(this.pnlGSMModem);
            this.tabSMS.Controls.Add(this.pnlClickatell);
            this.tabSMS.Location = new System.Drawing.Point(4, 22);
            this.tabSMS.Name = "tabSMS";
            this.tabSMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabSMS.Size = new System.Drawing.Size(363, 179);
            this.tabSMS.TabIndex = 0;
            this.tabSMS.Text = "SMS";
            this.tabSMS.UseVisualStyleBackColor = true;
            // 
            // btnTestMessage
            // 
            this.btnTestMessage.BackColor = System.Drawing.SystemColors.Control;
            this.btnTestMessage.Location = new System.Drawing.Point(152, 145);
            this.btnTestMessage.Name = "btnTestMessage";
            this.btnTestMessage.Size = new System.Drawing.Size(123, 23);
            this.btnTestMessage.TabIndex = 70;
            this.btnTestMessage.Text = "Send test message";
            this.btnTestMessage.UseVisualStyleBackColor = false;
            this.btnTestMessage.Click += new System.EventHandler(this.btnTestMessage_Click_1);
            // 
            // btnFormatMessage
            // 
            this.btnFormatMessage.BackColor = System.Drawing.SystemColors.Control;
            this.btnFormatMessage.Location = new System.Drawing.Point(23, 145);
            this.btnFormatMessage.Name = "btnFormatMessage";
            this.btnFormatMessage.Size = new System.Drawing.Size(123, 23);
            this.btnFormatMessage.TabIndex = 69;
            this.btnFormatMessage.Text = "Format message";
            this.btnFormatMessage.UseVisualStyleBackColor = false;
            this.btnFormatMessage.Click += new System.EventHandler(this.btnFormatMessage_Click_1);
            // 
            // lblSMSConfigType
            // 
            this.lblSMSConfigType.AutoSize = true;
            this.lblSMSConfigType.Location = new System.Drawing.Point(20, 21);
            this.lblSMSConfigType.Name = "lblSMSConfigType";
            this.lblSMSConfigType.Size = new System.Drawing.Size(130, 13);
            this.lblSMSConfigType.TabIndex = 68;
            this.lblSMSConfigType.Text = "Active SMS configuration:";
            // 
            // cbActiveSMSConfig
            // 
            this.cbActiveSMSConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActiveSMSConfig.FormattingEnabled = true;
            this.cbActiveSMSConfig.Items.AddRange(new object[] {
            "Clickatell",
            "GSM Modem"});
            this.cbActiveSMSConfig.Location = new System.Drawing.Point(156, 18);
            this.cbActiveSMSConfig.Name = "cbActiveSMSConfig";
            this.cbActiveSMSConfig.Size = new System.Drawing.Size(98, 21);
            this.cbActiveSMSConfig.TabIndex = 67;
            this.cbActiveSMSConfig.SelectedIndexChanged += new System.EventHandler(this.cbActiveSMSConfig_SelectedIndexChanged);
            // 
            // pnlGSMModem
            // 
            this.pnlGSMModem.Controls.Add(this.tbPIN);
            this.pnlGSMModem.Controls.Add(this.lblPIN);
            this.pnlGSMModem.Controls.Add(this.btnTestDevice);
            this.pnlGSMModem.Controls.Add(this.cbBaudrate);
            this.pnlGSMModem.Controls.Add(this.cbComPort);
            this.pnlGSMModem.Controls.Add(this.label6);
            this.pnlGSMModem.Controls.Add(this.lblGSMModemPort);
            this.pnlGSMModem.Location = new System.Drawing.Point(15, 45);
            this.pnlGSMModem.Name = "pnlGSMModem";
            this.pnlGSMModem.Size = new System.Drawing.Size(340, 96);
            this.pnlGSMModem.TabIndex = 66;
            // 
            // tbPIN
            // 
            this.tbPIN.Location = new System.Drawing.Point(84, 63);
            this.tbPIN.Name = "tbPIN";
            this.tbPIN.PasswordChar = '*';
            this.tbPIN.Size = new System.Drawing.Size(155, 20);
            this.tbPIN.TabIndex = 10;
            // 
            // lblPIN
            // 
            this.lblPIN.AutoSize = true;
            this.lblPIN.Location = new System.Drawing.Point(6, 67);
            this.lblPIN.Name = "lblPIN";
            this.lblPIN.Size = new System.Drawing.Size(28, 13);
            this.lblPIN.TabIndex = 9;
            this.lblPIN.Text = "PIN:";
            // 
            // btnTestDevice
            // 
            this.btnTestDevice.Location = new System.Drawing.Point(250, 60);
            this.btnTestDevice.Name = "btnTestDevice";
            this.btnTestDevice.Size = new System.Drawing.Size(87, 23);
            this.btnTestDevice.TabIndex = 8;
            this.btnTestDevice.Text = "Test device";
            this.btnTestDevice.UseVisualStyleBackColor = true;
            this.btnTestDevice.Click += new System.EventHandler(this.btnTestDevice_Click);
            // 
            // cbBaudrate
            // 
            this.cbBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaudrate.FormattingEnabled = true;
            this.cbBaudrate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cbBaudrate.Location = new System.Drawing.Point(83, 34);
            this.cbBaudrate.Name = "cbBaudrate";
            this.cbBaudrate.Size = new System.Drawing.Size(156, 21);
            this.cbBaudrate.TabIndex = 7;
            // 
            // cbComPort
            // 
            this.cbComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbComPort.FormattingEnabled = true;
            this.cbComPort.Location = new System.Drawing.Point(83, 8);
            this.cbComPort.Name = "cbComPort";
            this.cbComPort.Size = new System.Drawing.Size(156, 21);
            this.cbComPort.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Baudrate:";
            // 
            // lblGSMModemPort
            // 
            this.lblGSMModemPort.AutoSize = true;
            this.lblGSMModemPort.Location = new System.Drawing.Point(5, 11);
            this.lblGSMModemPort.Name = "lblGSMModemPort";
            this.lblGSMModemPort.Size = new System.Drawing.Size(56, 13);
            this.lblGSMModemPort.TabIndex = 0;
            this.lblGSMModemPort.Text = "COM Port:";
            // 
            // pnlClickatell
            // 
            this.pnlClickatell.Controls.Add(this.lblChargeCredit);
            this.pnlClickatell.Controls.Add(this.lblClickatellAPIId);
            this.pnlClickatell.Controls.Add(this.tbClickatellAPIId);
            this.pnlClickatell.Controls.Add(this.tbClickatellUsername);
            this.pnlClickatell.Controls.Add(this.tbClickatellPassword);
            this.pnlClickatell.Controls.Add(this.lblClickatellPassword);
            this.pnlClickatell.Controls.Add(this.lblClickatellUsername);
            this.pnlClickatell.Location = new System.Drawing.Point(16, 45);
            this.pnlClickatell.Name = "pnlClickatell";
            this.pnlClickatell.Size = new System.Drawing.Size(342, 84);
            this.pnlClickatell.TabIndex = 65;
            // 
            // lblChargeCredit
            // 
            this.lblChargeCredit.AutoSize = true;
            this.lblChargeCredit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblChargeCredit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChargeCredit.ForeColor = System.Drawing.Color.Blue;
            this.lblChargeCredit.Location = new System.Drawing.Point(238, 37);
            this.lblChargeCredit.Name = "lblChargeCredit";
            this.lblChargeCredit.Size = new System.Drawing.Size(101, 13);
            this.lblChargeCredit.TabIndex = 5;
            this.lblChargeCredit.Text = "Charge SMS credits";
            this.lblChargeCredit.Visible = false;
            // 
            // lblClickatellAPIId
            // 
            this.lblClickatellAPIId.AutoSize = true;
            this.lblClickatellAPIId.Location = new System.Drawing.Point(4, 63);
            this.lblClickatellAPIId.Name = "lblClickatellAPIId";
            this.lblClickatellAPIId.Size = new System.Drawing.Size(39, 13);
            this.lblClickatellAPIId.TabIndex = 5;
            this.lblClickatellAPIId.Text = "API Id:";
            // 
            // tbClickatellAPIId
            // 
            this.tbClickatellAPIId.Location = new System.Drawing.Point(83, 60);
            this.tbClickatellAPIId.Name = "tbClickatellAPIId";
            this.tbClickatellAPIId.Size = new System.Drawing.Size(155, 20);
            this.tbClickatellAPIId.TabIndex = 3;
            // 
            // tbClickatellUsername
            // 
            this.tbClickatellUsername.Location = new System.Drawing.Point(83, 8);
            this.tbClickatellUsername.Name = "tbClickatellUsername";
            this.tbClickatellUsername.Size = new System.Drawing.Size(155, 20);
            this.tbClickatellUsername.TabIndex = 1;
            // 
            // tbClickatellPassword
            // 
            this.tbClickatellPassword.Location = new System.Drawing.Point(83, 34);
            this.tbClickatellPassword.Name = "tbClickatellPassword";
            this.tbClickatellPassword.PasswordChar = '*';
            this.tbClickatellPassword.Size = new System.Drawing.Size(155, 20);
            this.tbClickatellPassword.TabIndex = 2;
            // 
            // lblClickatellPassword
            // 
            this.lblClickatellPassword.AutoSize = true;
            this.lblClickatellPassword.Location = new System.Drawing.Point(4, 37);
            this.lblClickatellPassword.Name = "lblClickatellPassword";
            this.lblClickatellPassword.Size = new System.Drawing.Size(56, 13);
            this.lblClickatellPassword.TabIndex = 1;
            this.lblClickatellPassword.Text = "Password:";
            // 
            // lblClickatellUsername
            // 
            this.lblClickatellUsername.AutoSize = true;
            this.lblClickatellUsername.Location = new System.Drawing.Point(4, 11);
            this.lblClickatellUsername.Name = "lblClickatellUsername";
            this.lblClickatellUsername.Size = new System.Drawing.Size(58, 13);
            this.lblClickatellUsername.TabIndex = 0;
            this.lblClickatellUsername.Text = "Username:";
            // 
            // tabFailoverSMS
            // 
            this.tabFailoverSMS.Controls.Add(this.groupBox8);
            this.tabFailoverSMS.Controls.Add(this.tbFailoverRecipient);
            this.tabFailoverSMS.Controls.Add(this.lblFailoverSMS);
            this.tabFailoverSMS.Controls.Add(this.cbActivateFailoverSMS);
            this.tabFailoverSMS.Location = new System.Drawing.Point(4, 22);
            this.tabFailoverSMS.Name = "tabFailoverSMS";
            this.tabFailoverSMS.Padding = new System.Windows.Forms.Padding(3);
            this.tabFailoverSMS.Size = new System.Drawing.Size(363, 179);
            this.tabFailoverSMS.TabIndex = 1;
            this.tabFailoverSMS.Text = "Failover SMS";
            this.tabFailoverSMS.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.lblFailoverSMSHint2);
            this.groupBox8.Controls.Add(this.lblFailoverSMSHint1);
            this.groupBox8.Controls.Add(this.pictureBox14);
            this.groupBox8.Location = new System.Drawing.Point(19, 87);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(327, 51);
            this.groupBox8.TabIndex = 21;
            this.groupBox8.TabStop = false;
            // 
            // lblFailoverSMSHint2
            // 
            this.lblFailoverSMSHint2.AutoSize = true;
            this.lblFailoverSMSHint2.Location = new System.Drawing.Point(25, 29);
            this.lblFailoverSMSHint2.Name = "lblFailoverSMSHint2";
            this.lblFailoverSMSHint2.Size = new System.Drawing.Size(249, 13);
            this.lblFailoverSMSHint2.TabIndex = 2;
            this.lblFailoverSMSHint2.Text = "if there is no working network connection available.";
            // 
            // lblFailoverSMSHint1
            // 
            this.lblFailoverSMSHint1.AutoSize = true;
            this.lblFailoverSMSHint1.Location = new System.Drawing.Point(25, 14);
            this.lblFailoverSMSHint1.Name = "lblFailoverSMSHint1";
            this.lblFailoverSMSHint1.Size = new System.Drawing.Size(283, 13);
            this.lblFailoverSMSHint1.TabIndex = 1;
            this.lblFailoverSMSHint1.Text = "Activate this, to send a short message instead of an e-mail,";
            // 
            // pictureBox14
            // 
            this.pictureBox14.Image = global::ServerInspector.Properties.Resources.Information_2;
            this.pictureBox14.Location = new System.Drawing.Point(6, 12);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(16, 16);
            this.pictureBox14.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox14.TabIndex = 0;
            this.pictureBox14.TabStop = false;
            // 
            // tbFailoverRecipient
            // 
            this.tbFailoverRecipient.Location = new System.Drawing.Point(77, 50);
            this.tbFailoverRecipient.Name = "tbFailoverRecipient";
            this.tbFailoverRecipient.Size = new System.Drawing.Size(159, 20);
            this.tbFailoverRecipient.TabIndex = 2;
            // 
            // lblFailoverSMS
            // 
            this.lblFailoverSMS.AutoSize = true;
            this.lblFailoverSMS.Location = new System.Drawing.Point(16, 53);
            this.lblFailoverSMS.Name = "lblFailoverSMS";
            this.lblFailoverSMS.Size = new System.Drawing.Size(55, 13);
            this.lblFailoverSMS.TabIndex = 1;
            this.lblFailoverSMS.Text = "Recipient:";
            // 
            // cbActivateFailoverSMS
            // 
            this.cbActivateFailoverSMS.AutoSize = true;
            this.cbActivateFailoverSMS.Location = new System.Drawing.Point(19, 21);
            this.cbActivateFailoverSMS.Name = "cbActivateFailoverSMS";
            this.cbActivateFailoverSMS.Size = new System.Drawing.Size(128, 17);
            this.cbActivateFailoverSMS.TabIndex = 0;
            this.cbActivateFailoverSMS.Text = "Activate failover SMS";
            this.cbActivateFailoverSMS.UseVisualStyleBackColor = true;
            // 
            // frmConfigureSMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 305);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblSubHeadline);
            this.Controls.Add(this.lblHeadline);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmConfigureSMS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmConfigureSMS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.tabSMS.ResumeLayout(false);
            this.tabSMS.PerformLayout();
            this.pnlGSMModem.ResumeLayout(false);
            this.pnlGSMModem.PerformLayout();
            this.pnlClickatell.ResumeLayout(false);
            this.pnlClickatell.PerformLayout();
            this.tabFailoverSMS.ResumeLayout(false);
            this.tabFailoverSMS.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion

        #region Initialize

        /// <summary>
        /// Looks up localized text by key from the "ServerInspector.ServerInspector" resources in
        /// the executing assembly; only the Load handler uses it, to overwrite the designer's
        /// English captions.
        /// </summary>
        System.Resources.ResourceManager m_ResourceManager =
           new System.Resources.ResourceManager("ServerInspector.ServerInspector", System.Reflection.Assembly.GetExecutingAssembly());

        public frmConfigureSMS()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// btnCancel is also the form's CancelButton, so Escape lands here too; nothing is written
        /// before closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmConfigureSMS_Load(object sender, EventArgs e)
        {
            // The controls show whatever a freshly constructed Config exposes; this instance is
            // not kept after Load.
            Config SMSConfig = new Config();

            this.btnCancel.Text = m_ResourceManager.GetString("Cancel");
            this.btnHelp.Text = m_ResourceManager.GetString("Help");
            this.btnFormatMessage.Text = m_ResourceManager.GetString("FormatMessage");
            this.btnTestMessage.Text = m_ResourceManager.GetString("SendTestMessage");
            this.lblClickatellUsername.Text = m_ResourceManager.GetString("Username") + ":";
            this.lblClickatellPassword.Text = m_ResourceManager.GetString("Password") + ":";
            this.lblChargeCredit.Text = m_ResourceManager.GetString("ChargeCredits");
            this.lblHeadline.Text = m_ResourceManager.GetString("SMSNotifications");
            this.lblSubHeadline.Text = m_ResourceManager.GetString("SMSProviderConfiguration");
            this.btnTestDevice.Text = m_ResourceManager.GetString("TestDevice");
            this.lblSMSConfigType.Text = m_ResourceManager.GetString("SMSConfigType") + ":";
            this.lblGSMModemPort.Text = m_ResourceManager.GetString("ComPort") + ":";
            this.lblFailoverSMS.Text = m_ResourceManager.GetString("Recipient2");
            this.cbActivateFailoverSMS.Text = m_ResourceManager.GetString("ActivateFailoverSMS");
            this.lblFailoverSMSHint1.Text = m_ResourceManager.GetString("FailoverSMSHint1");
            this.lblFailoverSMSHint2.Text = m_ResourceManager.GetString("FailoverSMSHint2");

            
            // Only ports present when the dialog opens are listed; with none, the list stays empty
            // and the saved port cannot be selected.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();

            foreach (string port in ports)
            {
                this.cbComPort.Items.Add(port);
            }
            
            // Setting index 0 first fires SelectedIndexChanged, which shows the Clickatell panel,
            // so one panel is visible even if the stored type matches nothing later.
            this.cbActiveSMSConfig.SelectedIndex = 0;

            this.tbClickatellUsername.Text = SMSConfig.ClickatellUserName;
            this.tbClickatellPassword.Text = SMSConfig.ClickatellPassword;
            this.tbClickatellAPIId.Text = SMSConfig.ClickatellApiId;
            this.tbPIN.Text = SMSConfig.PIN;
            // IndexOf returns -1 when SMSType is neither "Clickatell" nor "GSM Modem"; index -1
            // clears the selection, the handler changes no panel, and the Clickatell panel from
            // the step above stays shown.
            this.cbActiveSMSConfig.SelectedIndex = cbActiveSMSConfig.Items.IndexOf(SMSConfig.SMSType);
            // Matching is by string equality with the items, so a stored "19200" selects index 1,
            // while any value not in the list leaves no baud rate selected.
            this.cbBaudrate.SelectedIndex = cbBaudrate.Items.IndexOf(SMSConfig.BaudRate);
            // If the saved port, say "COM3", is no longer present, the box stays empty, and
            // pressing OK then saves an empty ComPort.
            this.cbComPort.SelectedIndex = cbComPort.Items.IndexOf(SMSConfig.ComPort);
            this.cbActivateFailoverSMS.Checked = SMSConfig.FailoverSMSActive;
            this.tbFailoverRecipient.Text = SMSConfig.FailoverSMSRecipient;
        }

        /// <summary>
        /// Settings of both panels are saved, including those of the hidden one.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Config SMSConfig = new Config();
            SMSConfig.ClickatellUserName = tbClickatellUsername.Text;
            SMSConfig.ClickatellPassword = tbClickatellPassword.Text;
            SMSConfig.ClickatellApiId = tbClickatellAPIId.Text;
            // The stored type is the item's display text, which Load matches back with IndexOf;
            // renaming an item breaks that round trip.
            SMSConfig.SMSType = cbActiveSMSConfig.Text;
            SMSConfig.BaudRate = cbBaudrate.Text;
            SMSConfig.ComPort = cbComPort.Text;
            SMSConfig.PIN = tbPIN.Text;
            SMSConfig.FailoverSMSActive = cbActivateFailoverSMS.Checked;
            SMSConfig.FailoverSMSRecipient = tbFailoverRecipient.Text;
            // Write must come after every assignment. Because btnOK sets no DialogResult, a caller
            // using ShowDialog gets Cancel even though the settings were saved.
            SMSConfig.Write();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            SICore.ShowHelpTopic("sms");
        }

        private void lblChargeCredit_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://affiliates.clickatell.com/central/campaigns/redir.php?cid=10532");
        }

        private void cbActiveSMSConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is "Clickatell" and 1 is "GSM Modem", following the item order; any other
            // index, such as -1, leaves visibility as it was.
            if (cbActiveSMSConfig.SelectedIndex == 0)
            {
                pnlClickatell.Visible = true;
                pnlGSMModem.Visible = false;
            }
            else if (cbActiveSMSConfig.SelectedIndex == 1)
            {
                pnlClickatell.Visible = false;
                pnlGSMModem.Visible = true;
            }
        }

        private void btnFormatMessage_Click_1(object sender, EventArgs e)
        {
            frmMessageEditorSMS MessageEditor = new frmMessageEditorSMS();
            MessageEditor.ShowDialog();
        }

        private void btnTestMessage_Click_1(object sender, EventArgs e)
        {
            // Nothing from this form is passed to the dialog, so values not yet saved here do not
            // reach it.
            frmSMSTestMessage TestMessage = new frmSMSTestMessage();
            TestMessage.ShowDialog();
        }

        private void btnTestDevice_Click(object sender, EventArgs e)
        {
            // CheckGSMDevice runs synchronously on the UI thread, and the wait cursor is shown
            // while it blocks.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                
                // The call takes no arguments, so the port, baud rate and PIN currently typed here
                // are not passed to it; the string it returns is shown unchanged.
                MessageBox.Show(SMSNotification.CheckGSMDevice());
            }
            catch (Exception ex)
            {
                // Any exception from the probe is reported as a warning with its message rather
                // than ending the dialog.
                MessageBox.Show(this, "Connection error: " + ex.Message, "Connection setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
