namespace ServerInspector
{
    /// <summary>
    /// The editor of a URL action.
    /// </summary>
    public class frmActionUrl : frmActionEditor
    {
        public frmActionUrl() : base(typeof(Action_Url))
        {
        }
    }
}
