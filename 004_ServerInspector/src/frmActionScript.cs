using System.Windows.Forms;

namespace ServerInspector
{
    /// <summary>
    /// The editor of a script action: a placeholder with the members frmAction uses, so the
    /// console builds; the editor is still to be written.
    /// </summary>
    public class frmActionScript : Form
    {
        public bool isEdit;
        public object ActionObj;
    }
}
