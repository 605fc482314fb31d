using System.Windows.Forms;

namespace seltetor
{
    /// <summary>
    /// The flow editor's code box.
    /// </summary>
    public class sqsRichEditBox : RichTextBox
    {
    }
}
