namespace ServerInspector
{
    partial class frmConfigureDatabase
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.lblDatabaseCfgText3 = new System.Windows.Forms.Label();
            this.rbMySql = new System.Windows.Forms.RadioButton();
            this.lblDatabaseCfgText1 = new System.Windows.Forms.Label();
            this.rbAccess = new System.Windows.Forms.RadioButton();
            this.rbSQLServer = new System.Windows.Forms.RadioButton();
            this.lblDatabaseToUse = new System.Windows.Forms.Label();
            this.pnlSQLServer = new System.Windows.Forms.Panel();
            this.btnMsSqlResetDB = new System.Windows.Forms.Button();
            this.btnMsSqlCheckConnection = new System.Windows.Forms.Button();
            this.btnMsSqlCreateDB = new System.Windows.Forms.Button();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lblMsSqlPassword = new System.Windows.Forms.Label();
            this.lblMsSqlUsername = new System.Windows.Forms.Label();
            this.tbHost = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlMySql = new System.Windows.Forms.Panel();
            this.btnMySqlResetDB = new System.Windows.Forms.Button();
            this.btnMySqlCheckConnection = new System.Windows.Forms.Button();
            this.btnMySqlCreateDB = new System.Windows.Forms.Button();
            this.tbMySqlUsername = new System.Windows.Forms.TextBox();
            this.tbMySqlPassword = new System.Windows.Forms.TextBox();
            this.lblMySqlPassword = new System.Windows.Forms.Label();
            this.lblMySqlUsername = new System.Windows.Forms.Label();
            this.tbMySqlHost = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.pnlAccess = new System.Windows.Forms.Panel();
            this.MSAccessResetDB = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblHeadline = new System.Windows.Forms.Label();
            this.lblSubHeadline = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.cbDeactivateDB = new System.Windows.Forms.CheckBox();
            this.gbConfiguration.SuspendLayout();
            this.pnlSQLServer.SuspendLayout();
            this.pnlMySql.SuspendLayout();
            this.pnlAccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.Controls.Add(this.cbDeactivateDB);
            this.gbConfiguration.Controls.Add(this.lblDatabaseCfgText3);
            this.gbConfiguration.Controls.Add(this.rbMySql);
            this.gbConfiguration.Controls.Add(this.lblDatabaseCfgText1);
            this.gbConfiguration.Controls.Add(this.rbAccess);
            this.gbConfiguration.Controls.Add(this.rbSQLServer);
            this.gbConfiguration.Controls.Add(this.lblDatabaseToUse);
            this.gbConfiguration.Controls.Add(this.pnlSQLServer);
            this.gbConfiguration.Controls.Add(this.pnlMySql);
            this.gbConfiguration.Controls.Add(this.pnlAccess);
            this.gbConfiguration.Location = new System.Drawing.Point(6, 65);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(438, 222);
            this.gbConfiguration.TabIndex = 33;
            this.gbConfiguration.TabStop = false;
            this.gbConfiguration.Text = "Configuration";
            // 
            // lblDatabaseCfgText3
            // 
            this.lblDatabaseCfgText3.AutoSize = true;
            this.lblDatabaseCfgText3.Location = new System.Drawing.Point(6, 35);
            this.lblDatabaseCfgText3.Name = "lblDatabaseCfgText3";
            this.lblDatabaseCfgText3.Size = new System.Drawing.Size(308, 13);
            this.lblDatabaseCfgText3.TabIndex = 8;
            this.lblDatabaseCfgText3.Text = "Über den Report Wizard können diese Daten exportiert werden.";
            // 
            // rbMySql
            // 
            this.rbMySql.AutoSize = true;
            this.rbMySql.Location = new System.Drawing.Point(251, 80);
            this.rbMySql.Name = "rbMySql";
            this.rbMySql.Size = new System.Drawing.Size(88, 17);
            this.rbMySql.TabIndex = 7;
            this.rbMySql.TabStop = true;
            this.rbMySql.Text = "MySql Server";
            this.rbMySql.UseVisualStyleBackColor = true;
            this.rbMySql.CheckedChanged += new System.EventHandler(this.rbMySql_CheckedChanged);
            // 
            // lblDatabaseCfgText1
            // 
            this.lblDatabaseCfgText1.AutoSize = true;
            this.lblDatabaseCfgText1.Location = new System.Drawing.Point(6, 20);
            this.lblDatabaseCfgText1.Name = "lblDatabaseCfgText1";
            this.lblDatabaseCfgText1.Size = new System.Drawing.Size(313, 13);
            this.lblDatabaseCfgText1.TabIndex = 3;
            this.lblDatabaseCfgText1.Text = "The database is used to store informations for the Report Wizard.";
            // 
            // rbAccess
            // 
            this.rbAccess.AutoSize = true;
            this.rbAccess.Checked = true;
            this.rbAccess.Location = new System.Drawing.Point(10, 80);
            this.rbAccess.Name = "rbAccess";
            this.rbAccess.Size = new System.Drawing.Size(114, 17);
            this.rbAccess.TabIndex = 2;
            this.rbAccess.TabStop = true;
            this.rbAccess.Text = "Interne Datenbank";
            this.rbAccess.UseVisualStyleBackColor = true;
            this.rbAccess.CheckedChanged += new System.EventHandler(this.rbAccess_CheckedChanged);
            // 
            // rbSQLServer
            // 
            this.rbSQLServer.AutoSize = true;
            this.rbSQLServer.Location = new System.Drawing.Point(137, 80);
            this.rbSQLServer.Name = "rbSQLServer";
            this.rbSQLServer.Size = new System.Drawing.Size(99, 17);
            this.rbSQLServer.TabIndex = 1;
            this.rbSQLServer.Text = "MS SQL Server";
            this.rbSQLServer.UseVisualStyleBackColor = true;
            this.rbSQLServer.CheckedChanged += new System.EventHandler(this.rbSQLServer_CheckedChanged);
            // 
            // lblDatabaseToUse
            // 
            this.lblDatabaseToUse.AutoSize = true;
            this.lblDatabaseToUse.Location = new System.Drawing.Point(6, 60);
            this.lblDatabaseToUse.Name = "lblDatabaseToUse";
            this.lblDatabaseToUse.Size = new System.Drawing.Size(111, 13);
            this.lblDatabaseToUse.TabIndex = 0;
            this.lblDatabaseToUse.Text = "Database type to use:";
            // 
            // pnlSQLServer
            // 
            this.pnlSQLServer.Controls.Add(this.btnMsSqlResetDB);
            this.pnlSQLServer.Controls.Add(this.btnMsSqlCheckConnection);
            this.pnlSQLServer.Controls.Add(this.btnMsSqlCreateDB);
            this.pnlSQLServer.Controls.Add(this.tbUsername);
            this.pnlSQLServer.Controls.Add(this.tbPassword);
            this.pnlSQLServer.Controls.Add(this.lblMsSqlPassword);
            this.pnlSQLServer.Controls.Add(this.lblMsSqlUsername);
            this.pnlSQLServer.Controls.Add(this.tbHost);
            this.pnlSQLServer.Controls.Add(this.label4);
            this.pnlSQLServer.Location = new System.Drawing.Point(6, 97);
            this.pnlSQLServer.Name = "pnlSQLServer";
            this.pnlSQLServer.Size = new System.Drawing.Size(426, 91);
            this.pnlSQLServer.TabIndex = 1;
            // 
            // btnMsSqlResetDB
            // 
            this.btnMsSqlResetDB.Location = new System.Drawing.Point(284, 58);
            this.btnMsSqlResetDB.Name = "btnMsSqlResetDB";
            this.btnMsSqlResetDB.Size = new System.Drawing.Size(139, 23);
            this.btnMsSqlResetDB.TabIndex = 6;
            this.btnMsSqlResetDB.Text = "Reset Database";
            this.btnMsSqlResetDB.UseVisualStyleBackColor = true;
            this.btnMsSqlResetDB.Click += new System.EventHandler(this.btnMsSqlResetDB_Click);
            // 
            // btnMsSqlCheckConnection
            // 
            this.btnMsSqlCheckConnection.Location = new System.Drawing.Point(284, 4);
            this.btnMsSqlCheckConnection.Name = "btnMsSqlCheckConnection";
            this.btnMsSqlCheckConnection.Size = new System.Drawing.Size(139, 23);
            this.btnMsSqlCheckConnection.TabIndex = 4;
            this.btnMsSqlCheckConnection.Text = "Check Connection";
            this.btnMsSqlCheckConnection.UseVisualStyleBackColor = true;
            this.btnMsSqlCheckConnection.Click += new System.EventHandler(this.btnMsSqlCheckConnection_Click);
            // 
            // btnMsSqlCreateDB
            // 
            this.btnMsSqlCreateDB.Location = new System.Drawing.Point(284, 31);
            this.btnMsSqlCreateDB.Name = "btnMsSqlCreateDB";
            this.btnMsSqlCreateDB.Size = new System.Drawing.Size(139, 23);
            this.btnMsSqlCreateDB.TabIndex = 5;
            this.btnMsSqlCreateDB.Text = "Create Database";
            this.btnMsSqlCreateDB.UseVisualStyleBackColor = true;
            this.btnMsSqlCreateDB.Click += new System.EventHandler(this.btnMsSqlCreateDB_Click);
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(83, 32);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(195, 20);
            this.tbUsername.TabIndex = 2;
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(83, 58);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(195, 20);
            this.tbPassword.TabIndex = 3;
            // 
            // lblMsSqlPassword
            // 
            this.lblMsSqlPassword.AutoSize = true;
            this.lblMsSqlPassword.Location = new System.Drawing.Point(4, 61);
            this.lblMsSqlPassword.Name = "lblMsSqlPassword";
            this.lblMsSqlPassword.Size = new System.Drawing.Size(56, 13);
            this.lblMsSqlPassword.TabIndex = 3;
            this.lblMsSqlPassword.Text = "Password:";
            // 
            // lblMsSqlUsername
            // 
            this.lblMsSqlUsername.AutoSize = true;
            this.lblMsSqlUsername.Location = new System.Drawing.Point(4, 35);
            this.lblMsSqlUsername.Name = "lblMsSqlUsername";
            this.lblMsSqlUsername.Size = new System.Drawing.Size(58, 13);
            this.lblMsSqlUsername.TabIndex = 2;
            this.lblMsSqlUsername.Text = "Username:";
            // 
            // tbHost
            // 
            this.tbHost.Location = new System.Drawing.Point(83, 6);
            this.tbHost.Name = "tbHost";
            this.tbHost.Size = new System.Drawing.Size(195, 20);
            this.tbHost.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Host/IP:";
            // 
            // pnlMySql
            // 
            this.pnlMySql.Controls.Add(this.btnMySqlResetDB);
            this.pnlMySql.Controls.Add(this.btnMySqlCheckConnection);
            this.pnlMySql.Controls.Add(this.btnMySqlCreateDB);
            this.pnlMySql.Controls.Add(this.tbMySqlUsername);
            this.pnlMySql.Controls.Add(this.tbMySqlPassword);
            this.pnlMySql.Controls.Add(this.lblMySqlPassword);
            this.pnlMySql.Controls.Add(this.lblMySqlUsername);
            this.pnlMySql.Controls.Add(this.tbMySqlHost);
            this.pnlMySql.Controls.Add(this.label10);
            this.pnlMySql.Location = new System.Drawing.Point(6, 97);
            this.pnlMySql.Name = "pnlMySql";
            this.pnlMySql.Size = new System.Drawing.Size(426, 91);
            this.pnlMySql.TabIndex = 6;
            // 
            // btnMySqlResetDB
            // 
            this.btnMySqlResetDB.Location = new System.Drawing.Point(284, 58);
            this.btnMySqlResetDB.Name = "btnMySqlResetDB";
            this.btnMySqlResetDB.Size = new System.Drawing.Size(139, 23);
            this.btnMySqlResetDB.TabIndex = 6;
            this.btnMySqlResetDB.Text = "Reset Database";
            this.btnMySqlResetDB.UseVisualStyleBackColor = true;
            this.btnMySqlResetDB.Click += new System.EventHandler(this.btnMySqlResetDB_Click);
            // 
            // btnMySqlCheckConnection
            // 
            this.btnMySqlCheckConnection.Location = new System.Drawing.Point(284, 4);
            this.btnMySqlCheckConnection.Name = "btnMySqlCheckConnection";
            this.btnMySqlCheckConnection.Size = new System.Drawing.Size(139, 23);
            this.btnMySqlCheckConnection.TabIndex = 4;
            this.btnMySqlCheckConnection.Text = "Check Connection";
            this.btnMySqlCheckConnection.UseVisualStyleBackColor = true;
            this.btnMySqlCheckConnection.Click += new System.EventHandler(this.btnMySqlCheckConnection_Click);
            // 
            // btnMySqlCreateDB
            // 
            this.btnMySqlCreateDB.Location = new System.Drawing.Point(284, 31);
            this.btnMySqlCreateDB.Name = "btnMySqlCreateDB";
            this.btnMySqlCreateDB.Size = new System.Drawing.Size(139, 23);
            this.btnMySqlCreateDB.TabIndex = 5;
            this.btnMySqlCreateDB.Text = "Create Database";
            this.btnMySqlCreateDB.UseVisualStyleBackColor = true;
            this.btnMySqlCreateDB.Click += new System.EventHandler(this.btnMySqlCreateDB_Click);
            // 
            // tbMySqlUsername
            // 
            this.tbMySqlUsername.Location = new System.Drawing.Point(83, 32);
            this.tbMySqlUsername.Name = "tbMySqlUsername";
            this.tbMySqlUsername.Size = new System.Drawing.Size(195, 20);
            this.tbMySqlUsername.TabIndex = 2;
            // 
            // tbMySqlPassword
            // 
            this.tbMySqlPassword.Location = new System.Drawing.Point(83, 58);
            this.tbMySqlPassword.Name = "tbMySqlPassword";
            this.tbMySqlPassword.PasswordChar = '*';
            this.tbMySqlPassword.Size = new System.Drawing.Size(195, 20);
            this.tbMySqlPassword.TabIndex = 3;
            // 
            // lblMySqlPassword
            // 
            this.lblMySqlPassword.AutoSize = true;
            this.lblMySqlPassword.Location = new System.Drawing.Point(4, 61);
            this.lblMySqlPassword.Name = "lblMySqlPassword";
            this.lblMySqlPassword.Size = new System.Drawing.Size(56, 13);
            this.lblMySqlPassword.TabIndex = 3;
            this.lblMySqlPassword.Text = "Password:";
            // 
            // lblMySqlUsername
            // 
            this.lblMySqlUsername.AutoSize = true;
            this.lblMySqlUsername.Location = new System.Drawing.Point(4, 35);
            this.lblMySqlUsername.Name = "lblMySqlUsername";
            this.lblMySqlUsername.Size = new System.Drawing.Size(58, 13);
            this.lblMySqlUsername.TabIndex = 2;
            this.lblMySqlUsername.Text = "Username:";
            // 
            // tbMySqlHost
            // 
            this.tbMySqlHost.Location = new System.Drawing.Point(83, 6);
            this.tbMySqlHost.Name = "tbMySqlHost";
            this.tbMySqlHost.Size = new System.Drawing.Size(195, 20);
            this.tbMySqlHost.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Host/IP:";
            // 
            // pnlAccess
            // 
            this.pnlAccess.Controls.Add(this.MSAccessResetDB);
            this.pnlAccess.Location = new System.Drawing.Point(2, 97);
            this.pnlAccess.Name = "pnlAccess";
            this.pnlAccess.Size = new System.Drawing.Size(430, 91);
            this.pnlAccess.TabIndex = 4;
            // 
            // MSAccessResetDB
            // 
            this.MSAccessResetDB.Location = new System.Drawing.Point(8, 22);
            this.MSAccessResetDB.Name = "MSAccessResetDB";
            this.MSAccessResetDB.Size = new System.Drawing.Size(136, 23);
            this.MSAccessResetDB.TabIndex = 1;
            this.MSAccessResetDB.Text = "Reset Database";
            this.MSAccessResetDB.UseVisualStyleBackColor = true;
            this.MSAccessResetDB.Click += new System.EventHandler(this.MSAccessResetDB_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(288, 293);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 34;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(369, 293);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::ServerInspector.Properties.Resources.header_database1;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(451, 59);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            // 
            // lblHeadline
            // 
            this.lblHeadline.AutoSize = true;
            this.lblHeadline.BackColor = System.Drawing.Color.White;
            this.lblHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadline.Location = new System.Drawing.Point(12, 12);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(106, 13);
            this.lblHeadline.TabIndex = 36;
            this.lblHeadline.Text = "Journal Database";
            // 
            // lblSubHeadline
            // 
            this.lblSubHeadline.AutoSize = true;
            this.lblSubHeadline.BackColor = System.Drawing.Color.White;
            this.lblSubHeadline.Location = new System.Drawing.Point(27, 28);
            this.lblSubHeadline.Name = "lblSubHeadline";
            this.lblSubHeadline.Size = new System.Drawing.Size(258, 13);
            this.lblSubHeadline.TabIndex = 37;
            this.lblSubHeadline.Text = "Database configuration for logging monitoring events ";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(96, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(293, 45);
            this.panel1.TabIndex = 38;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Location = new System.Drawing.Point(94, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(185, 43);
            this.panel2.TabIndex = 39;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Location = new System.Drawing.Point(152, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(211, 20);
            this.panel3.TabIndex = 39;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 293);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 40;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // cbDeactivateDB
            // 
            this.cbDeactivateDB.AutoSize = true;
            this.cbDeactivateDB.Location = new System.Drawing.Point(6, 195);
            this.cbDeactivateDB.Name = "cbDeactivateDB";
            this.cbDeactivateDB.Size = new System.Drawing.Size(159, 17);
            this.cbDeactivateDB.TabIndex = 9;
            this.cbDeactivateDB.Text = "Deactivate journal database";
            this.cbDeactivateDB.UseVisualStyleBackColor = true;
            // 
            // frmConfigureDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(451, 327);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblSubHeadline);
            this.Controls.Add(this.lblHeadline);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbConfiguration);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigureDatabase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmConfigureDatabase_Load);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.pnlSQLServer.ResumeLayout(false);
            this.pnlSQLServer.PerformLayout();
            this.pnlMySql.ResumeLayout(false);
            this.pnlMySql.PerformLayout();
            this.pnlAccess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbAccess;
        private System.Windows.Forms.RadioButton rbSQLServer;
        private System.Windows.Forms.Label lblDatabaseToUse;
        private System.Windows.Forms.Label lblDatabaseCfgText1;
        private System.Windows.Forms.Panel pnlAccess;
        private System.Windows.Forms.Panel pnlSQLServer;
        private System.Windows.Forms.TextBox tbHost;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lblMsSqlPassword;
        private System.Windows.Forms.Label lblMsSqlUsername;
        private System.Windows.Forms.Button btnMsSqlCheckConnection;
        private System.Windows.Forms.Button btnMsSqlCreateDB;
        private System.Windows.Forms.Button btnMsSqlResetDB;
        private System.Windows.Forms.Button MSAccessResetDB;
        private System.Windows.Forms.RadioButton rbMySql;
        private System.Windows.Forms.Panel pnlMySql;
        private System.Windows.Forms.Button btnMySqlResetDB;
        private System.Windows.Forms.Button btnMySqlCheckConnection;
        private System.Windows.Forms.Button btnMySqlCreateDB;
        private System.Windows.Forms.TextBox tbMySqlUsername;
        private System.Windows.Forms.TextBox tbMySqlPassword;
        private System.Windows.Forms.Label lblMySqlPassword;
        private System.Windows.Forms.Label lblMySqlUsername;
        private System.Windows.Forms.TextBox tbMySqlHost;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblHeadline;
        private System.Windows.Forms.Label lblSubHeadline;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblDatabaseCfgText3;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.CheckBox cbDeactivateDB;
    }
}
