namespace ServerInspector
{
    /// <summary>
    /// The editor of a computer action (shut down or restart).
    /// </summary>
    public class frmActionRestartComputer : frmActionEditor
    {
        public frmActionRestartComputer() : base(typeof(Action_Computer))
        {
        }
    }
}
