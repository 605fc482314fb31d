using System.Windows.Forms;

namespace seltetor.pub
{
    /// <summary>
    /// Scheduled auto-dial dialog (placeholder until its issue lands).
    /// </summary>
    public class FormTask : Form
    {
    }
}
