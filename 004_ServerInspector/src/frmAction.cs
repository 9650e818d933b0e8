/*
 * Offers a fixed list of six reaction types and hands off to the editor form for the chosen one.
 * Selecting a row shows that type's localized description. Confirming with OK or a double-click
 * hides this form, opens the matching editor modally with IsEdit passed on, copies the editor's
 * ActionObj once it returns, then closes. The Load handler replaces the designer captions with
 * localized strings. The Tag strings on the list rows are what the description lookup depends on.
 */
namespace ServerInspector
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Lets the user pick one of six reaction types and then opens the matching editor dialog. The
    /// action object that dialog produces is left in ActionObj for the caller to read.
    /// </summary>
    public class frmAction : Form
    {
        /// <summary>
        /// Looks up localized strings by key in the ServerInspector.ServerInspector resources of
        /// this assembly. Both the Load captions and the per-row descriptions come from here, and a
        /// key that is not found gives null text.
        /// </summary>
        private System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("ServerInspector.ServerInspector", System.Reflection.Assembly.GetExecutingAssembly());
        /// <summary>
        /// Null until an editor has run. After that it holds the reference that the editor's
        /// ActionObj held when its dialog returned.
        /// </summary>
        public object ActionObj;

        private System.ComponentModel.IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label lblDescription;
        private TextBox tbDescription;
        private ListView lvActions;
        /// <summary>
        /// Defaults to true and is copied unchanged into the isEdit field of whichever editor
        /// opens, so set it before showing this form.
        /// </summary>
        public bool IsEdit = true;
        public string RessourceID = string.Empty;
        public string ServerID = string.Empty;
        private ColumnHeader chActions;

        public frmAction()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lvActions_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                new Config();
                // SelectedIndexChanged also fires when the selection is cleared, for example when
                // clicking another row first deselects the old one. SelectedItems is then empty,
                // indexing it throws, and the catch blanks the description.
                string str = this.lvActions.SelectedItems[0].Tag.ToString();
                // Each Tag matches its row position, so selecting the fourth row (Tag "3") shows
                // the RestartComp text. A Tag outside "0" to "5" matches no branch and leaves the
                // previous text in place.
                if (str == "0")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("StartSvc");
                }
                if (str == "1")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("ExecuteEXE");
                }
                if (str == "2")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("ExecuteVBS");
                }
                if (str == "3")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("RestartComp");
                }
                if (str == "4")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("WriteEvtLogEntry");
                }
                if (str == "5")
                {
                    this.tbDescription.Text = this.m_ResourceManager.GetString("CallsAnUrl");
                }
            }
            catch
            {
                this.tbDescription.Text = string.Empty;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A double-click on the list is also wired to this handler. If nothing is selected,
            // neither event does anything and the form stays open.
            if (this.lvActions.SelectedItems.Count > 0)
            {
                // Hiding the form and pumping messages first makes it disappear from the screen
                // before the modal editor opens. It is closed once the editor is done (a modal form
                // ended by hiding leaves the other windows disabled under Mono); the caller reads
                // ActionObj afterwards.
                base.Hide();
                Application.DoEvents();
                // The branch is chosen by row Index, while the descriptions use Tag. The two agree
                // only because the rows are added in Tag order, so reordering rows means keeping
                // both in step. The branches differ only in the editor type.
                if (this.lvActions.SelectedItems[0].Index == 0)
                {
                    frmActionService service = new frmActionService();
                    service.isEdit = this.IsEdit;
                    service.ShowDialog();
                    this.ActionObj = service.ActionObj;
                }
                else if (this.lvActions.SelectedItems[0].Index == 1)
                {
                    frmActionProcess process = new frmActionProcess();
                    process.isEdit = this.IsEdit;
                    process.ShowDialog();
                    this.ActionObj = process.ActionObj;
                }
                else if (this.lvActions.SelectedItems[0].Index == 2)
                {
                    frmActionScript script = new frmActionScript();
                    script.isEdit = this.IsEdit;
                    script.ShowDialog();
                    this.ActionObj = script.ActionObj;
                }
                else if (this.lvActions.SelectedItems[0].Index == 3)
                {
                    frmActionRestartComputer computer = new frmActionRestartComputer();
                    computer.isEdit = this.IsEdit;
                    computer.ShowDialog();
                    this.ActionObj = computer.ActionObj;
                }
                else if (this.lvActions.SelectedItems[0].Index == 4)
                {
                    frmActionEventLog log = new frmActionEventLog();
                    log.isEdit = this.IsEdit;
                    log.ShowDialog();
                    this.ActionObj = log.ActionObj;
                }
                else if (this.lvActions.SelectedItems[0].Index == 5)
                {
                    frmActionUrl url = new frmActionUrl();
                    url.isEdit = this.IsEdit;
                    url.ShowDialog();
                    this.ActionObj = url.ActionObj;
                }
                base.Close();
            }
        }

        private void frmAddAction_Load(object sender, EventArgs e)
        {
            // Captions are assigned by row position, so rows 0 to 5 must exist in the order
            // InitializeComponent adds them. btnOK keeps its designer text "OK" because it is not
            // localized here.
            this.btnCancel.Text = this.m_ResourceManager.GetString("Cancel");
            this.Text = this.m_ResourceManager.GetString("Action");
            this.lblDescription.Text = this.m_ResourceManager.GetString("Description") + ":";
            this.chActions.Text = this.m_ResourceManager.GetString("Actions");
            this.lvActions.Items[0].Text = this.m_ResourceManager.GetString("ControlWindowsService");
            this.lvActions.Items[1].Text = this.m_ResourceManager.GetString("ExecuteProgram");
            this.lvActions.Items[2].Text = this.m_ResourceManager.GetString("ExecuteVBScript");
            this.lvActions.Items[3].Text = this.m_ResourceManager.GetString("ShutdownRestartComputer");
            this.lvActions.Items[4].Text = this.m_ResourceManager.GetString("EventLogEntry");
            this.lvActions.Items[5].Text = this.m_ResourceManager.GetString("InvokeUrl");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up six rows tagged "0" to "5" and turns MultiSelect off so at most one row is
        /// selected. btnCancel is both CancelButton and DialogResult.Cancel, so pressing Esc closes
        /// the form and no editor runs.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewItem item = new ListViewItem("Control Windows service");
            ListViewItem item2 = new ListViewItem("Execute program");
            ListViewItem item3 = new ListViewItem("Execute VB script");
            ListViewItem item4 = new ListViewItem("Shutdown/Restart computer");
            ListViewItem item5 = new ListViewItem("Event Log Entry");
            ListViewItem item6 = new ListViewItem("Invoke Url");
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblDescription = new Label();
            this.tbDescription = new TextBox();
            this.lvActions = new ListView();
            this.chActions = new ColumnHeader();
            base.SuspendLayout();
            this.btnOK.Location = new Point(0x7a, 290);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(0xcb, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(7, 0xdf);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(0x3f, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description:";
            this.tbDescription.BackColor = SystemColors.Control;
            this.tbDescription.BorderStyle = BorderStyle.None;
            this.tbDescription.Location = new Point(10, 240);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new Size(0x10c, 0x2c);
            this.tbDescription.TabIndex = 5;
            this.lvActions.Columns.AddRange(new ColumnHeader[] { this.chActions });
            item.Tag = "0";
            item2.Tag = "1";
            item3.Tag = "2";
            item4.Tag = "3";
            item5.Tag = "4";
            item6.Tag = "5";
            this.lvActions.Items.AddRange(new ListViewItem[] { item, item2, item3, item4, item5, item6 });
            this.lvActions.Location = new Point(10, 12);
            this.lvActions.MultiSelect = false;
            this.lvActions.Name = "lvActions";
            this.lvActions.Size = new Size(0x10c, 0xc1);
            this.lvActions.TabIndex = 6;
            this.lvActions.UseCompatibleStateImageBehavior = false;
            this.lvActions.View = View.Details;
            this.lvActions.SelectedIndexChanged += new EventHandler(this.lvActions_SelectedIndexChanged);
            this.lvActions.DoubleClick += new EventHandler(this.btnOK_Click);
            this.chActions.Text = "Actions";
            this.chActions.Width = 0x108;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x11f, 0x141);
            base.Controls.Add(this.lvActions);
            base.Controls.Add(this.tbDescription);
            base.Controls.Add(this.lblDescription);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmAddAction";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add action";
            base.Load += new EventHandler(this.frmAddAction_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
