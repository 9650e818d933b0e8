/*
 * Lets the user edit settings for a primary and a failover mail server on two tabs, send a test
 * message through either one, and open the message-format editor or the help topic. On Load, the
 * form translates its labels through m_ResourceManager and fills the fields from a new Config. The
 * authentication checkboxes enable or disable the matching username and password boxes. OK and
 * both test buttons run SaveSettings, which checks the sender addresses, copies every field into a
 * new Config and writes it. OK closes the form only when the checks pass, while Cancel only closes
 * it.
 */
using System;
using System.Windows.Forms;



namespace ServerInspector
{
    public class frmConfigureEMail : Form
    {
        /// <summary>
        /// Container released in Dispose; InitializeComponent never assigns it, so it stays null
        /// unless other code sets it, which is why Dispose checks for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private PictureBox pictureBox1;
        private Label lblHeadline;
        private Label lblSubHeadline;
        /// <summary>
        /// Looks up localized strings from the "ServerInspector.ServerInspector" resources of the
        /// executing assembly; if a key is missing, GetString returns null, so a label built as
        /// GetString(key) + ":" would show only ":".
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager;
        private Button btnHelp;
        private TabControl tcMailservers;
        private TabPage tpPrimary;
        private Button btnTestMessage;
        private Button btnFormatMessage;
        private TextBox tbPrimaryMailServerSenderAddress;
        private Label lblSenderAddress;
        private CheckBox cbPrimaryMailServerHighPriority;
        private CheckBox cbPrimaryMailServerUseAuthentication;
        private TextBox tbPrimaryMailServerPassword;
        private Label lblPassword;
        private Label lblUsername;
        private TextBox tbPrimaryMailServerUsername;
        private TextBox tbPrimaryMailServerPort;
        private Label label11;
        private TextBox tbPrimaryMailServerHost;
        private Label label12;
        private TabPage tpSecondary;
        private TextBox tbFailoverMailServerSenderAddress;
        private Label lblFailoverSenderAddress;
        private CheckBox cbFailoverMailServerHighPriority;
        private CheckBox cbFailoverMailServerUseAuthentication;
        private TextBox tbFailoverMailServerPassword;
        private Label lblFailoverPassword;
        private Label lblFailoverUsername;
        private TextBox tbFailoverMailServerUsername;
        private TextBox tbFailoverMailServerPort;
        private Label label4;
        private TextBox tbFailoverMailServerHost;
        private Label label5;
        private Button btnFailoverTestMessage;

        public frmConfigureEMail()
        {
            InitializeComponent();
            // Created after InitializeComponent but before the form is shown, so it exists by the
            // time the Load handler and the button handlers call GetString.
            m_ResourceManager = new System.Resources.ResourceManager("ServerInspector.ServerInspector" , System.Reflection.Assembly.GetExecutingAssembly());
        }

        private void frmConfigureEMail_Load(object sender, EventArgs e)
        {
            // Every mail field shown below is read from this instance's properties; ports are kept
            // as plain strings and are never parsed into numbers here.
            Config config = new Config();

            // Set texts ...
            btnCancel.Text = m_ResourceManager.GetString("Cancel");
            btnHelp.Text = m_ResourceManager.GetString("Help");
            // --------------------------------------------
            lblUsername.Text = m_ResourceManager.GetString("Username") + ":";
            lblPassword.Text = m_ResourceManager.GetString("Password") + ":";
            lblSenderAddress.Text = m_ResourceManager.GetString("SenderAddress") + ":";
            // --------------------------------------------
            lblFailoverUsername.Text = m_ResourceManager.GetString("Username") + ":";
            lblFailoverPassword.Text = m_ResourceManager.GetString("Password") + ":";
            lblFailoverSenderAddress.Text = m_ResourceManager.GetString("SenderAddress") + ":";
            // --------------------------------------------
            cbPrimaryMailServerUseAuthentication.Text = m_ResourceManager.GetString("UseAuthentication");
            cbPrimaryMailServerHighPriority.Text = m_ResourceManager.GetString("SendWithHighPriority");
            // --------------------------------------------
            cbFailoverMailServerUseAuthentication.Text = m_ResourceManager.GetString("UseAuthentication");
            cbFailoverMailServerHighPriority.Text = m_ResourceManager.GetString("SendWithHighPriority");
            // --------------------------------------------
            btnFormatMessage.Text = m_ResourceManager.GetString("FormatMessage");
            btnTestMessage.Text = m_ResourceManager.GetString("SendTestMessage");
            // --------------------------------------------
            lblHeadline.Text = m_ResourceManager.GetString("EMailNotifications");
            lblSubHeadline.Text = m_ResourceManager.GetString("MailServerConfiguration");
            tpPrimary.Text = m_ResourceManager.GetString("PrimaryMailserver");
            tpSecondary.Text = m_ResourceManager.GetString("FailoverMailserver");

            // Text is copied from Config as it is, so a port like "25" stays the string "25".
            tbPrimaryMailServerHost.Text = config.PrimaryMailServerHost;
            tbPrimaryMailServerPort.Text = config.PrimaryMailServerPort;
            tbPrimaryMailServerUsername.Text = config.PrimaryMailServerUserName;
            tbPrimaryMailServerPassword.Text = config.PrimaryMailServerPassword;
            tbPrimaryMailServerSenderAddress.Text = config.PrimaryMailServerSenderAddress;
            cbPrimaryMailServerUseAuthentication.Checked = config.PrimaryMailServerUseAuthentication;
            cbPrimaryMailServerHighPriority.Checked = config.PrimaryMailServerHighPriority;
            // Setting Checked raises CheckedChanged only when the value actually changes, so this
            // explicit sync covers the case the event misses. For example, if the config says
            // false, the checkbox stays at its default false, no event fires, and without this
            // line the username and password boxes would stay enabled.
            tbPrimaryMailServerUsername.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
            tbPrimaryMailServerPassword.Enabled = cbPrimaryMailServerUseAuthentication.Checked;

            tbFailoverMailServerHost.Text = config.SecondaryMailServerHost;
            tbFailoverMailServerPort.Text = config.SecondaryMailServerPort;
            tbFailoverMailServerUsername.Text = config.SecondaryMailServerUserName;
            tbFailoverMailServerPassword.Text = config.SecondaryMailServerPassword;
            tbFailoverMailServerSenderAddress.Text = config.SecondaryMailServerSenderAddress;
            cbFailoverMailServerUseAuthentication.Checked = config.SecondaryMailServerUseAuthentication;
            cbFailoverMailServerHighPriority.Checked = config.SecondaryMailServerHighPriority;
            tbFailoverMailServerUsername.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
            tbFailoverMailServerPassword.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
            tbFailoverMailServerUsername.Enabled = cbFailoverMailServerUseAuthentication.Checked;
            tbFailoverMailServerPassword.Enabled = cbFailoverMailServerUseAuthentication.Checked;

            tbPrimaryMailServerUsername.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
            tbPrimaryMailServerPassword.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Returns false as soon as a host is given without a sender address, in which case it
        /// shows an error box and moves focus. An empty host with an empty sender passes, while
        /// host "mail" with an empty sender fails.
        /// </summary>
        private bool SaveSettings()
        // * Saves the current settings in the config-file. Any missing settings
        //   will trigger an Error msg-box. In such a case, False will be
        //   returned. Else, the return value will be True.
        {
            bool Result = true;

            if (tbPrimaryMailServerHost.Text != string.Empty && tbPrimaryMailServerSenderAddress.Text == string.Empty)
            {
                Result = false;
                MessageBox.Show(m_ResourceManager.GetString("EnterSenderAddress"), "Information" ,
                    MessageBoxButtons.OK , MessageBoxIcon.Error );
                tbPrimaryMailServerSenderAddress.Focus();
            }

            // The leading Result check means only the first failing server produces a message box,
            // so the user never sees two errors in a row.
            if (Result && tbFailoverMailServerHost.Text != string.Empty && tbFailoverMailServerSenderAddress.Text == string.Empty)
            {
                Result = false;
                // The failover tab is selected before Focus so that the text box receiving focus
                // is on the visible page.
                tcMailservers.SelectedTab = tpSecondary;
                MessageBox.Show(m_ResourceManager.GetString("EnterSenderAddress"), "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbFailoverMailServerSenderAddress.Focus();
            }

            // All fields of both servers are copied here and written by config.Write whether or
            // not the checks above passed; Result only tells the caller whether to close the form.
            Config config = new Config( );
            config.PrimaryMailServerHost = tbPrimaryMailServerHost.Text ;
            config.PrimaryMailServerPort = tbPrimaryMailServerPort.Text ;
            config.PrimaryMailServerUserName = tbPrimaryMailServerUsername.Text ;
            config.PrimaryMailServerPassword = tbPrimaryMailServerPassword.Text  ;
            config.PrimaryMailServerSenderAddress = tbPrimaryMailServerSenderAddress.Text ;
            config.PrimaryMailServerUseAuthentication = cbPrimaryMailServerUseAuthentication.Checked ;
            config.PrimaryMailServerHighPriority = cbPrimaryMailServerHighPriority.Checked;

            config.SecondaryMailServerHost = tbFailoverMailServerHost.Text;
            config.SecondaryMailServerPort = tbFailoverMailServerPort.Text;
            config.SecondaryMailServerUserName = tbFailoverMailServerUsername.Text;
            config.SecondaryMailServerPassword = tbFailoverMailServerPassword.Text;
            config.SecondaryMailServerSenderAddress = tbFailoverMailServerSenderAddress.Text;
            config.SecondaryMailServerUseAuthentication = cbFailoverMailServerUseAuthentication.Checked;
            config.SecondaryMailServerHighPriority = cbFailoverMailServerHighPriority.Checked;

            config.Write();
            
            return Result;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK has no DialogResult, so the form stays open on a failed check, letting the
            // user correct the field that received focus.
            if (SaveSettings())
            {
                Close();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help page under the "E-Mail" topic key.
            SICore.ShowHelpTopic("E-Mail");
        }

        private void btnFormatMessage_Click_1(object sender, System.EventArgs e)
        {
            frmMessageEditorEmail dlg = new frmMessageEditorEmail();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Wired to the failover checkbox, this keeps the failover credential boxes usable only
        /// while authentication is ticked.
        /// </summary>
        private void cbFailoverMailServerUseAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            tbFailoverMailServerUsername.Enabled = cbFailoverMailServerUseAuthentication.Checked;
            tbFailoverMailServerPassword.Enabled = cbFailoverMailServerUseAuthentication.Checked;
        }

        private void btnFailoverTestMessage_Click(object sender, EventArgs e)
        // * The btnFailoverTestMessage-Click shows an input-box, in which the user is
        //   supposed to type a valid receipient for the test-message. The settings
        //   are saved and the message is sent via the failover mail server. A message
        //   box will be shown, indicating success or failure of the procedure.
        {
            InputBoxDialog dlg = new InputBoxDialog();
            dlg.FormPrompt = m_ResourceManager.GetString("RecipientEMailAddress") + ":";
            dlg.FormCaption = m_ResourceManager.GetString("EMail");
            // The recipient prompt is prefilled with this server's sender address. For example, a
            // sender of "alerts@host" opens the dialog showing "alerts@host", and an empty sender
            // shows "@".
            if (tbFailoverMailServerSenderAddress.Text == "")
                // * If no sender address is supplied, the field is initialized with the default
                //   value "@".
            {
                dlg.DefaultValue = "@";
            }
            else
            {
                dlg.DefaultValue = tbFailoverMailServerSenderAddress.Text;
            }

            dlg.ShowDialog();
            string Recipient = dlg.InputResponse;
            // The response is read before Close, while the dialog object still holds the typed
            // text.
            dlg.Close();

            // An empty response skips saving and sending entirely, so no message box appears.
            if (Recipient != string.Empty)
            {
                // Settings are written before the send so Config holds the values on screen. The
                // return value is not checked here, so a validation error box can appear and the
                // send still goes ahead.
                SaveSettings();
                Resource TestResource = new Resource();
                // A new, empty Resource is passed by reference together with a null second
                // argument; subject and body are both fixed to "Server Inspector".
                EMailNotification TestMessage = new EMailNotification( ref TestResource , null );
                TestMessage.BodyText = "Server Inspector";
                TestMessage.Subject = "Server Inspector";
                TestMessage.Recipient = Recipient;
                // This handler passes true as the second Send argument, while btnTestMessage_Click
                // passes false; that argument is the only difference in how the two handlers send.
                if (TestMessage.Send(true, true))
                {
                    MessageBox.Show(m_ResourceManager.GetString("TestMessageOK"), "Information",
                                               MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(m_ResourceManager.GetString("TestMessageFailure"), "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Wired to the primary checkbox, this handler mirrors
        /// cbFailoverMailServerUseAuthentication_CheckedChanged for the primary server's username
        /// and password boxes.
        /// </summary>
        private void cbPrimaryMailServerUseAuthentication_CheckedChanged_1(object sender, EventArgs e)
        {
            tbPrimaryMailServerUsername.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
            tbPrimaryMailServerPassword.Enabled = cbPrimaryMailServerUseAuthentication.Checked;
        }

        private void btnTestMessage_Click(object sender, System.EventArgs e)
        // * The btnTestMessage-Click shows an input-box, in which the user is
        //   supposed to type a valid receipient for the test-message. The settings
        //   are saved and the message is sent via the primary mail server. A message
        //   box will be shown, indicating success or failure of the procedure.
        {
            // Follows the same steps as btnFailoverTestMessage_Click, but reads the primary sender
            // address and calls Send(true, false).
            InputBoxDialog dlg = new InputBoxDialog();
            dlg.FormPrompt = m_ResourceManager.GetString("RecipientEMailAddress") + ":";
            dlg.FormCaption = m_ResourceManager.GetString("EMail");
            if (tbPrimaryMailServerSenderAddress.Text == "")
            // * If no sender address is supplied, the field is initialized with the default
            //   value "@".
            {
                dlg.DefaultValue = "@";
            }
            else
            {
                dlg.DefaultValue = tbPrimaryMailServerSenderAddress.Text;
            }

            dlg.ShowDialog();
            string Recipient = dlg.InputResponse;
            dlg.Close();

            // The same empty-response rule as in the failover handler applies: nothing is saved or
            // sent.
            if (Recipient != string.Empty)
            {
                SaveSettings();
                Resource TestResource = new Resource();
                EMailNotification TestMessage = new EMailNotification( ref TestResource , null );
                TestMessage.BodyText = "Server Inspector";
                TestMessage.Subject = "Server Inspector";
                TestMessage.Recipient = Recipient;
                if (TestMessage.Send(true, false))
                {
                    MessageBox.Show(m_ResourceManager.GetString("TestMessageOK"), "Information",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(m_ResourceManager.GetString("TestMessageFailure"), "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The editor is shown modally, and the dialog's result is ignored here.
        /// </summary>
        private void btnFormatMessage_Click(object sender, System.EventArgs e)
        {
            frmMessageEditorEmail dlg = new frmMessageEditorEmail();
            dlg.ShowDialog();
        }

        /// <summary>
        /// Releases components only on explicit disposal, not during finalization, then lets the
        /// base Form dispose its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null ) components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        /// <summary>
        /// Creates and positions all controls, and wires the Click, CheckedChanged and Load
        /// handlers used above. It sets btnCancel as CancelButton with DialogResult.Cancel, so
        /// Escape also closes the form. Layout is suspended during setup and resumed at the end so
        /// the tab pages are arranged once.
        /// </summary>
        private void InitializeComponent() {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.lblSubHeadline = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tcMailservers = new System.Windows.Forms.TabControl();
            this.tpPrimary = new System.Windows.Forms.TabPage();
            this.btnTestMessage = new System.Windows.Forms.Button();
            this.btnFormatMessage = new System.Windows.Forms.Button();
            this.tbPrimaryMailServerSenderAddress = new System.Windows.Forms.TextBox();
            this.lblSenderAddress = new System.Windows.Forms.Label();
            this.cbPrimaryMailServerHighPriority = new System.Windows.Forms.CheckBox();
            this.cbPrimaryMailServerUseAuthentication = new System.Windows.Forms.CheckBox();
            this.tbPrimaryMailServerPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUsername = new System.Windows.Forms.Label();
            this.tbPrimaryMailServerUsername = new System.Windows.Forms.TextBox();
            this.tbPrimaryMailServerPort = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbPrimaryMailServerHost = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tpSecondary = new System.Windows.Forms.TabPage();
            this.btnFailoverTestMessage = new System.Windows.Forms.Button();
            this.tbFailoverMailServerSenderAddress = new System.Windows.Forms.TextBox();
            this.lblFailoverSenderAddress = new System.Windows.Forms.Label();
            this.cbFailoverMailServerHighPriority = new System.Windows.Forms.CheckBox();
            this.cbFailoverMailServerUseAuthentication = new System.Windows.Forms.CheckBox();
            this.tbFailoverMailServerPassword = new System.Windows.Forms.TextBox();
            this.lblFailoverPassword = new System.Windows.Forms.Label();
            this.lblFailoverUsername = new System.Windows.Forms.Label();
            this.tbFailoverMailServerUsername = new System.Windows.Forms.TextBox();
            this.tbFailoverMailServerPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbFailoverMailServerHost = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tcMailservers.SuspendLayout();
            this.tpPrimary.SuspendLayout();
            this.tpSecondary.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Location = new System.Drawing.Point(201, 352);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(282, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::ServerInspector.Properties.Resources.header_email;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(364, 59);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // lblHeadline
            // 
            this.lblHeadline.AutoSize = true;
            this.lblHeadline.BackColor = System.Drawing.Color.White;
            this.lblHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadline.Location = new System.Drawing.Point(10, 11);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(114, 13);
            this.lblHeadline.TabIndex = 49;
            this.lblHeadline.Text = "E-mail notifications";
            // 
            // lblSubHeadline
            // 
            this.lblSubHeadline.AutoSize = true;
            this.lblSubHeadline.BackColor = System.Drawing.Color.White;
            this.lblSubHeadline.Location = new System.Drawing.Point(28, 27);
            this.lblSubHeadline.Name = "lblSubHeadline";
            this.lblSubHeadline.Size = new System.Drawing.Size(122, 13);
            this.lblSubHeadline.TabIndex = 50;
            this.lblSubHeadline.Text = "Mail server configuration";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(8, 352);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 51;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tcMailservers
            // 
            this.tcMailservers.Controls.Add(this.tpPrimary);
            this.tcMailservers.Controls.Add(this.tpSecondary);
            this.tcMailservers.Location = new System.Drawing.Point(8, 65);
            this.tcMailservers.Name = "tcMailservers";
            this.tcMailservers.SelectedIndex = 0;
            this.tcMailservers.Size = new System.Drawing.Size(351, 280);
            this.tcMailservers.TabIndex = 52;
            // 
            // tpPrimary
            // 
            this.tpPrimary.Controls.Add(this.btnTestMessage);
            this.tpPrimary.Controls.Add(this.btnFormatMessage);
            this.tpPrimary.Controls.Add(this.tbPrimaryMailServerSenderAddress);
            this.tpPrimary.Controls.Add(this.lblSenderAddress);
            this.tpPrimary.Controls.Add(this.cbPrimaryMailServerHighPriority);
            this.tpPrimary.Controls.Add(this.cbPrimaryMailServerUseAuthentication);
            this.tpPrimary.Controls.Add(this.tbPrimaryMailServerPassword);
            this.tpPrimary.Controls.Add(this.lblPassword);
            this.tpPrimary.Controls.Add(this.lblUsername);
            this.tpPrimary.Controls.Add(this.tbPrimaryMailServerUsername);
            this.tpPrimary.Controls.Add(this.tbPrimaryMailServerPort);
            this.tpPrimary.Controls.Add(this.label11);
            this.tpPrimary.Controls.Add(this.tbPrimaryMailServerHost);
            this.tpPrimary.Controls.Add(this.label12);
            this.tpPrimary.Location = new System.Drawing.Point(4, 22);
            this.tpPrimary.Name = "tpPrimary";
            this.tpPrimary.Padding = new System.Windows.Forms.Padding(3);
            this.tpPrimary.Size = new System.Drawing.Size(343, 254);
            this.tpPrimary.TabIndex = 0;
            this.tpPrimary.Text = "Primary mail server";
            this.tpPrimary.UseVisualStyleBackColor = true;
            // 
            // btnTestMessage
            // 
            this.btnTestMessage.BackColor = System.Drawing.SystemColors.Control;
            this.btnTestMessage.Location = new System.Drawing.Point(165, 220);
            this.btnTestMessage.Name = "btnTestMessage";
            this.btnTestMessage.Size = new System.Drawing.Size(140, 23);
            this.btnTestMessage.TabIndex = 60;
            this.btnTestMessage.Text = "Send test message";
            this.btnTestMessage.UseVisualStyleBackColor = false;
            this.btnTestMessage.Click += new System.EventHandler(this.btnTestMessage_Click);
            // 
            // btnFormatMessage
            // 
            this.btnFormatMessage.BackColor = System.Drawing.SystemColors.Control;
            this.btnFormatMessage.Location = new System.Drawing.Point(19, 220);
            this.btnFormatMessage.Name = "btnFormatMessage";
            this.btnFormatMessage.Size = new System.Drawing.Size(140, 23);
            this.btnFormatMessage.TabIndex = 59;
            this.btnFormatMessage.Text = "Format message";
            this.btnFormatMessage.UseVisualStyleBackColor = false;
            this.btnFormatMessage.Click += new System.EventHandler(this.btnFormatMessage_Click);
            // 
            // tbPrimaryMailServerSenderAddress
            // 
            this.tbPrimaryMailServerSenderAddress.Location = new System.Drawing.Point(134, 163);
            this.tbPrimaryMailServerSenderAddress.Name = "tbPrimaryMailServerSenderAddress";
            this.tbPrimaryMailServerSenderAddress.Size = new System.Drawing.Size(196, 20);
            this.tbPrimaryMailServerSenderAddress.TabIndex = 52;
            // 
            // lblSenderAddress
            // 
            this.lblSenderAddress.AutoSize = true;
            this.lblSenderAddress.Location = new System.Drawing.Point(16, 166);
            this.lblSenderAddress.Name = "lblSenderAddress";
            this.lblSenderAddress.Size = new System.Drawing.Size(84, 13);
            this.lblSenderAddress.TabIndex = 58;
            this.lblSenderAddress.Text = "Sender address:";
            // 
            // cbPrimaryMailServerHighPriority
            // 
            this.cbPrimaryMailServerHighPriority.AutoSize = true;
            this.cbPrimaryMailServerHighPriority.Location = new System.Drawing.Point(134, 189);
            this.cbPrimaryMailServerHighPriority.Name = "cbPrimaryMailServerHighPriority";
            this.cbPrimaryMailServerHighPriority.Size = new System.Drawing.Size(129, 17);
            this.cbPrimaryMailServerHighPriority.TabIndex = 53;
            this.cbPrimaryMailServerHighPriority.Text = "Send with high priority";
            this.cbPrimaryMailServerHighPriority.UseVisualStyleBackColor = true;
            // 
            // cbPrimaryMailServerUseAuthentication
            // 
            this.cbPrimaryMailServerUseAuthentication.AutoSize = true;
            this.cbPrimaryMailServerUseAuthentication.Location = new System.Drawing.Point(134, 81);
            this.cbPrimaryMailServerUseAuthentication.Name = "cbPrimaryMailServerUseAuthentication";
            this.cbPrimaryMailServerUseAuthentication.Size = new System.Drawing.Size(115, 17);
            this.cbPrimaryMailServerUseAuthentication.TabIndex = 49;
            this.cbPrimaryMailServerUseAuthentication.Text = "Use authentication";
            this.cbPrimaryMailServerUseAuthentication.UseVisualStyleBackColor = true;
            this.cbPrimaryMailServerUseAuthentication.CheckedChanged += new System.EventHandler(this.cbPrimaryMailServerUseAuthentication_CheckedChanged_1);
            // 
            // tbPrimaryMailServerPassword
            // 
            this.tbPrimaryMailServerPassword.Location = new System.Drawing.Point(134, 128);
            this.tbPrimaryMailServerPassword.Name = "tbPrimaryMailServerPassword";
            this.tbPrimaryMailServerPassword.PasswordChar = '*';
            this.tbPrimaryMailServerPassword.Size = new System.Drawing.Size(196, 20);
            this.tbPrimaryMailServerPassword.TabIndex = 51;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(16, 131);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 57;
            this.lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(16, 104);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(58, 13);
            this.lblUsername.TabIndex = 56;
            this.lblUsername.Text = "Username:";
            // 
            // tbPrimaryMailServerUsername
            // 
            this.tbPrimaryMailServerUsername.Location = new System.Drawing.Point(134, 102);
            this.tbPrimaryMailServerUsername.Name = "tbPrimaryMailServerUsername";
            this.tbPrimaryMailServerUsername.Size = new System.Drawing.Size(196, 20);
            this.tbPrimaryMailServerUsername.TabIndex = 50;
            // 
            // tbPrimaryMailServerPort
            // 
            this.tbPrimaryMailServerPort.Location = new System.Drawing.Point(135, 46);
            this.tbPrimaryMailServerPort.Name = "tbPrimaryMailServerPort";
            this.tbPrimaryMailServerPort.Size = new System.Drawing.Size(41, 20);
            this.tbPrimaryMailServerPort.TabIndex = 48;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(17, 49);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 13);
            this.label11.TabIndex = 55;
            this.label11.Text = "Port:";
            // 
            // tbPrimaryMailServerHost
            // 
            this.tbPrimaryMailServerHost.Location = new System.Drawing.Point(135, 20);
            this.tbPrimaryMailServerHost.Name = "tbPrimaryMailServerHost";
            this.tbPrimaryMailServerHost.Size = new System.Drawing.Size(196, 20);
            this.tbPrimaryMailServerHost.TabIndex = 47;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(17, 23);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 13);
            this.label12.TabIndex = 54;
            this.label12.Text = "Host/IP:";
            // 
            // tpSecondary
            // 
            this.tpSecondary.Controls.Add(this.btnFailoverTestMessage);
            this.tpSecondary.Controls.Add(this.tbFailoverMailServerSenderAddress);
            this.tpSecondary.Controls.Add(this.lblFailoverSenderAddress);
            this.tpSecondary.Controls.Add(this.cbFailoverMailServerHighPriority);
            this.tpSecondary.Controls.Add(this.cbFailoverMailServerUseAuthentication);
            this.tpSecondary.Controls.Add(this.tbFailoverMailServerPassword);
            this.tpSecondary.Controls.Add(this.lblFailoverPassword);
            this.tpSecondary.Controls.Add(this.lblFailoverUsername);
            this.tpSecondary.Controls.Add(this.tbFailoverMailServerUsername);
            this.tpSecondary.Controls.Add(this.tbFailoverMailServerPort);
            this.tpSecondary.Controls.Add(this.label4);
            this.tpSecondary.Controls.Add(this.tbFailoverMailServerHost);
            this.tpSecondary.Controls.Add(this.label5);
            this.tpSecondary.Location = new System.Drawing.Point(4, 22);
            this.tpSecondary.Name = "tpSecondary";
            this.tpSecondary.Padding = new System.Windows.Forms.Padding(3);
            this.tpSecondary.Size = new System.Drawing.Size(343, 254);
            this.tpSecondary.TabIndex = 1;
            this.tpSecondary.Text = "Failover mail server";
            this.tpSecondary.UseVisualStyleBackColor = true;
            // 
            // btnFailoverTestMessage
            // 
            this.btnFailoverTestMessage.BackColor = System.Drawing.SystemColors.Control;
            this.btnFailoverTestMessage.Location = new System.Drawing.Point(19, 220);
            this.btnFailoverTestMessage.Name = "btnFailoverTestMessage";
            this.btnFailoverTestMessage.Size = new System.Drawing.Size(140, 23);
            this.btnFailoverTestMessage.TabIndex = 73;
            this.btnFailoverTestMessage.Text = "Send test message";
            this.btnFailoverTestMessage.UseVisualStyleBackColor = false;
            this.btnFailoverTestMessage.Click += new System.EventHandler(this.btnFailoverTestMessage_Click);
            // 
            // tbFailoverMailServerSenderAddress
            // 
            this.tbFailoverMailServerSenderAddress.Location = new System.Drawing.Point(134, 163);
            this.tbFailoverMailServerSenderAddress.Name = "tbFailoverMailServerSenderAddress";
            this.tbFailoverMailServerSenderAddress.Size = new System.Drawing.Size(197, 20);
            this.tbFailoverMailServerSenderAddress.TabIndex = 66;
            // 
            // lblFailoverSenderAddress
            // 
            this.lblFailoverSenderAddress.AutoSize = true;
            this.lblFailoverSenderAddress.Location = new System.Drawing.Point(16, 166);
            this.lblFailoverSenderAddress.Name = "lblFailoverSenderAddress";
            this.lblFailoverSenderAddress.Size = new System.Drawing.Size(84, 13);
            this.lblFailoverSenderAddress.TabIndex = 72;
            this.lblFailoverSenderAddress.Text = "Sender address:";
            // 
            // cbFailoverMailServerHighPriority
            // 
            this.cbFailoverMailServerHighPriority.AutoSize = true;
            this.cbFailoverMailServerHighPriority.Location = new System.Drawing.Point(134, 189);
            this.cbFailoverMailServerHighPriority.Name = "cbFailoverMailServerHighPriority";
            this.cbFailoverMailServerHighPriority.Size = new System.Drawing.Size(129, 17);
            this.cbFailoverMailServerHighPriority.TabIndex = 67;
            this.cbFailoverMailServerHighPriority.Text = "Send with high priority";
            this.cbFailoverMailServerHighPriority.UseVisualStyleBackColor = true;
            // 
            // cbFailoverMailServerUseAuthentication
            // 
            this.cbFailoverMailServerUseAuthentication.AutoSize = true;
            this.cbFailoverMailServerUseAuthentication.Location = new System.Drawing.Point(134, 81);
            this.cbFailoverMailServerUseAuthentication.Name = "cbFailoverMailServerUseAuthentication";
            this.cbFailoverMailServerUseAuthentication.Size = new System.Drawing.Size(115, 17);
            this.cbFailoverMailServerUseAuthentication.TabIndex = 63;
            this.cbFailoverMailServerUseAuthentication.Text = "Use authentication";
            this.cbFailoverMailServerUseAuthentication.UseVisualStyleBackColor = true;
            this.cbFailoverMailServerUseAuthentication.CheckedChanged += new System.EventHandler(this.cbFailoverMailServerUseAuthentication_CheckedChanged);
            // 
            // tbFailoverMailServerPassword
            // 
            this.tbFailoverMailServerPassword.Location = new System.Drawing.Point(134, 128);
            this.tbFailoverMailServerPassword.Name = "tbFailoverMailServerPassword";
            this.tbFailoverMailServerPassword.PasswordChar = '*';
            this.tbFailoverMailServerPassword.Size = new System.Drawing.Size(197, 20);
            this.tbFailoverMailServerPassword.TabIndex = 65;
            // 
            // lblFailoverPassword
            // 
            this.lblFailoverPassword.AutoSize = true;
            this.lblFailoverPassword.Location = new System.Drawing.Point(16, 131);
            this.lblFailoverPassword.Name = "lblFailoverPassword";
            this.lblFailoverPassword.Size = new System.Drawing.Size(56, 13);
            this.lblFailoverPassword.TabIndex = 71;
            this.lblFailoverPassword.Text = "Password:";
            // 
            // lblFailoverUsername
            // 
            this.lblFailoverUsername.AutoSize = true;
            this.lblFailoverUsername.Location = new System.Drawing.Point(16, 104);
            this.lblFailoverUsername.Name = "lblFailoverUsername";
            this.lblFailoverUsername.Size = new System.Drawing.Size(58, 13);
            this.lblFailoverUsername.TabIndex = 70;
            this.lblFailoverUsername.Text = "Username:";
            // 
            // tbFailoverMailServerUsername
            // 
            this.tbFailoverMailServerUsername.Location = new System.Drawing.Point(134, 102);
            this.tbFailoverMailServerUsername.Name = "tbFailoverMailServerUsername";
            this.tbFailoverMailServerUsername.Size = new System.Drawing.Size(197, 20);
            this.tbFailoverMailServerUsername.TabIndex = 64;
            // 
            // tbFailoverMailServerPort
            // 
            this.tbFailoverMailServerPort.Location = new System.Drawing.Point(135, 46);
            this.tbFailoverMailServerPort.Name = "tbFailoverMailServerPort";
            this.tbFailoverMailServerPort.Size = new System.Drawing.Size(41, 20);
            this.tbFailoverMailServerPort.TabIndex = 62;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 69;
            this.label4.Text = "Port:";
            // 
            // tbFailoverMailServerHost
            // 
            this.tbFailoverMailServerHost.Location = new System.Drawing.Point(135, 20);
            this.tbFailoverMailServerHost.Name = "tbFailoverMailServerHost";
            this.tbFailoverMailServerHost.Size = new System.Drawing.Size(196, 20);
            this.tbFailoverMailServerHost.TabIndex = 61;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 68;
            this.label5.Text = "Host/IP:";
            // 
            // frmConfigureEMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 381);
            this.Controls.Add(this.tcMailservers);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblSubHeadline);
            this.Controls.Add(this.lblHeadline);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigureEMail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmConfigureEMail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tcMailservers.ResumeLayout(false);
            this.tpPrimary.ResumeLayout(false);
            this.tpPrimary.PerformLayout();
            this.tpSecondary.ResumeLayout(false);
            this.tpSecondary.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
