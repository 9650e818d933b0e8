using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ServerInspector
{
    /// <summary>
    /// The editor of an action that a check runs when it fails, the base of the six editors
    /// frmAction opens. It shows the fields of the action object in ActionObj when that is of
    /// its kind; on OK ActionObj holds a new action object with the fields entered, on Cancel it
    /// stays as it was.
    /// </summary>
    public class frmActionEditor : Form
    {
        /// <summary>
        /// The kinds of action: the editor's caption, then the fields the engine runs the action
        /// with (see DetailFields).
        /// </summary>
        private static readonly Dictionary<Type, string[]> Kinds = new Dictionary<Type, string[]>
        {
            { typeof(Action_Service), new[] { "Control Windows service", "*Name", "CtrlType:START|STOP|RESTART", "Hostname", "Username", "Password", "Domain" } },
            { typeof(Action_Process), new[] { "Execute program", "*Filename", "Parameters", "CheckRunning" } },
            { typeof(Action_Script), new[] { "Execute script", "*Script" } },
            { typeof(Action_Computer), new[] { "Shutdown/Restart computer", "*Hostname", "Restart=True", "Domain", "Username", "Password" } },
            { typeof(Action_EventLog), new[] { "Event Log Entry", "*Message", "*EventLogSource", "EventLog:Application|System|Security",
                "EventLogType:Error|Warning|Information|Success audit|Failure audit", "EventLogId=0", "EventLogCategory=0", "HostName" } },
            { typeof(Action_Url), new[] { "Invoke Url", "*Url" } },
        };

        private readonly Type kind;
        private DetailFields fields;
        public bool isEdit;
        public object ActionObj;

        protected frmActionEditor(Type kind)
        {
            this.kind = kind;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            string[] entries = Kinds[kind];
            fields = new DetailFields(kind, entries.Skip(1), this, 12);
            int top = 22 + 26 * (entries.Length - 1);
            Button btnOK = new Button { Text = "OK", Location = new Point(224, top) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(305, top), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(395, top + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = entries[0];
            Load += new EventHandler(frmActionEditor_Load);
        }

        private void frmActionEditor_Load(object sender, EventArgs e)
        {
            if (isEdit && kind.IsInstanceOfType(ActionObj))
                fields.Show(ActionObj);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string missing = fields.Missing();
            if (missing != null)
            {
                MessageBox.Show("Please enter: " + missing, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            object action = Activator.CreateInstance(kind);
            kind.GetProperty("Id").SetValue(action, Guid.NewGuid());
            fields.Store(action);
            ActionObj = action;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The kind of an action and its first field, as the list of a check's actions shows it.
        /// </summary>
        public static string Describe(object action)
        {
            string[] entries = Kinds[action.GetType()];
            return entries[0] + ": " + action.GetType().GetProperty(entries[1].TrimStart('*')).GetValue(action);
        }

        /// <summary>
        /// The editor of an action of the given kind.
        /// </summary>
        public static frmActionEditor For(object action)
        {
            if (action is Action_Service)
                return new frmActionService();
            if (action is Action_Process)
                return new frmActionProcess();
            if (action is Action_Script)
                return new frmActionScript();
            if (action is Action_Computer)
                return new frmActionRestartComputer();
            if (action is Action_EventLog)
                return new frmActionEventLog();
            return new frmActionUrl();
        }
    }
}
