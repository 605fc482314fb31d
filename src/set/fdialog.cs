using System.Drawing;
using System.Windows.Forms;

namespace seltetor.set
{
    /// <summary>
    /// The panels of one list item (user group, out route, in-route, trunk group, flow).
    /// </summary>
    public class fdialog : Form
    {
        private Panel pnset;
        private StatusStrip ssset;
        private ToolStripStatusLabel tsslset;
        private ToolStripStatusLabel owner;

        public fdialog()
        {
            this.pnset = new Panel();
            this.ssset = new StatusStrip();
            this.tsslset = new ToolStripStatusLabel();
            this.pnset.Name = "pnset";
            this.pnset.Dock = DockStyle.Fill;
            this.pnset.AutoScroll = true;
            this.tsslset.Name = "tsslset";
            this.ssset.Items.Add(this.tsslset);
            this.ClientSize = new Size(560, 420);
            this.Controls.Add(this.pnset);
            this.Controls.Add(this.ssset);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置";
            // A setter's refusal shows here while the dialog is open.
            owner = ConfigSet.tssl;
            ConfigSet.tssl = this.tsslset;
            this.FormClosed += (s, e) => ConfigSet.tssl = owner;
        }

        public void buildControl(object o)
        {
            this.Text = "设置 " + o.ToString();
            fset.show(pnset, o);
        }
    }
}
