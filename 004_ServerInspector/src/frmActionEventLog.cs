namespace ServerInspector
{
    /// <summary>
    /// The editor of an event log action.
    /// </summary>
    public class frmActionEventLog : frmActionEditor
    {
        public frmActionEventLog() : base(typeof(Action_EventLog))
        {
        }
    }
}
