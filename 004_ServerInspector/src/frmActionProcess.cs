namespace ServerInspector
{
    /// <summary>
    /// The editor of a program action.
    /// </summary>
    public class frmActionProcess : frmActionEditor
    {
        public frmActionProcess() : base(typeof(Action_Process))
        {
        }
    }
}
