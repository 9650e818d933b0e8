/*
 * Sends one test SMS to the number typed by the user and reports the outcome in a message box
 * before closing. The provider is chosen from Config.SMSType: only the exact string "GSM Modem"
 * selects the modem method. Every other value, including null or a differently cased string, goes
 * to the Clickatell method. The captions and the format hint are replaced with localized strings
 * on Load.
 */
namespace ServerInspector
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    public class frmSMSTestMessage : Form
    {
        private ResourceManager m_ResourceManager = new ResourceManager("ServerInspector.ServerInspector", Assembly.GetExecutingAssembly());
        private Button btnSend;
        private IContainer components;
        private Label lblRecipient;
        private TextBox tbRecipient;
        private Button btnCancel;
        private Label lblFormat;

        public frmSMSTestMessage()
        {
            this.InitializeComponent();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The starting value true is never used. The try stores the send result, or the catch
            // stores false if creating the notifier or sending throws.
            bool flag = true;
            Config config = new Config();
            try
            {
                if (config.SMSType == "GSM Modem")
                {
                    // The recipient text is passed as typed, with no checks here; lblFormat only
                    // asks the user for international format.
                    flag = new SMSNotification(null).SendGSMModem(this.tbRecipient.Text, false, true);
                }
                else
                {
                    flag = new SMSNotification(null).SendClickatell(this.tbRecipient.Text, false, true);
                }
            }
            catch
            {
                flag = false;
            }
            // Both outcomes close the form after the message box, so trying again means reopening
            // the dialog.
            if (flag)
            {
                MessageBox.Show(this.m_ResourceManager.GetString("TestMessageOK"));
                this.Close();
            }
            else
            {
                MessageBox.Show(this.m_ResourceManager.GetString("TestMessageFailure"));
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmSMSTestMessage_Load(object sender, EventArgs e)
        {
            this.btnCancel.Text = this.m_ResourceManager.GetString("Cancel");
            this.btnSend.Text = this.m_ResourceManager.GetString("Send");
            this.lblRecipient.Text = this.m_ResourceManager.GetString("RecipientPhoneNumber") + ":";
            this.lblFormat.Text = this.m_ResourceManager.GetString("SMSFormatExample");
        }

        private void lblFormat_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnSend = new Button();
            this.lblRecipient = new Label();
            this.tbRecipient = new TextBox();
            this.btnCancel = new Button();
            this.lblFormat = new Label();
            base.SuspendLayout();
            this.btnSend.Location = new Point(179, 73);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new Size(75, 23);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            this.lblRecipient.AutoSize = true;
            this.lblRecipient.Location = new Point(12, 18);
            this.lblRecipient.Name = "lblRecipient";
            this.lblRecipient.Size = new Size(126, 13);
            this.lblRecipient.TabIndex = 1;
            this.lblRecipient.Text = "Recipient phone number:";
            this.tbRecipient.Location = new Point(165, 15);
            this.tbRecipient.Name = "tbRecipient";
            this.tbRecipient.Size = new Size(173, 20);
            this.tbRecipient.TabIndex = 1;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(260, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lblFormat.AutoSize = true;
            this.lblFormat.Location = new Point(12, 46);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new Size(251, 13);
            this.lblFormat.TabIndex = 4;
            this.lblFormat.Text = "Please use international format. E.g. 491701234567";
            this.lblFormat.Click += new EventHandler(this.lblFormat_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            base.ClientSize = new Size(350, 108);
            base.Controls.Add(this.lblFormat);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.tbRecipient);
            base.Controls.Add(this.lblRecipient);
            base.Controls.Add(this.btnSend);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSMSTestMessage";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SMS";
            base.Load += new EventHandler(this.frmSMSTestMessage_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
