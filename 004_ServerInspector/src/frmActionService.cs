namespace ServerInspector
{
    /// <summary>
    /// The editor of a service action.
    /// </summary>
    public class frmActionService : frmActionEditor
    {
        public frmActionService() : base(typeof(Action_Service))
        {
        }
    }
}
