using System.Windows.Forms;

namespace seltetor.set
{
    /// <summary>
    /// Settings dialog (placeholder until its issue lands).
    /// </summary>
    public class fset : Form
    {
    }
}
