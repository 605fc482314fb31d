using System.Windows.Forms;

namespace seltetor.set
{
    /// <summary>
    /// Dialog for one list item (placeholder until its issue lands).
    /// </summary>
    public class fdialog : Form
    {
        public void buildControl(object o)
        {
        }
    }
}
