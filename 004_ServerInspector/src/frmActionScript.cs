namespace ServerInspector
{
    /// <summary>
    /// The editor of a script action.
    /// </summary>
    public class frmActionScript : frmActionEditor
    {
        public frmActionScript() : base(typeof(Action_Script))
        {
        }
    }
}
