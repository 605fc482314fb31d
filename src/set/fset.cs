using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace seltetor.set
{
    /// <summary>
    /// 设置: the parts of Program.config in a tree, the selected part's panels (ConfigSet) on the
    /// right. Opening it gives every trunk, seat and recording line of the board its entry.
    /// </summary>
    public class fset : Form
    {
        private TreeView tvconfig;
        private Panel pnset;
        private StatusStrip ssset;
        private ToolStripStatusLabel tsslset;

        public fset()
        {
            InitializeComponent();
            addChEntries();
            ConfigSet.initHashtable(File.ReadAllLines(Path.Combine(Application.StartupPath, "labels.txt")));
            buildTree();
        }

        private void InitializeComponent()
        {
            this.tvconfig = new TreeView();
            this.pnset = new Panel();
            this.ssset = new StatusStrip();
            this.tsslset = new ToolStripStatusLabel();
            this.tvconfig.Name = "tvconfig";
            this.tvconfig.Dock = DockStyle.Left;
            this.tvconfig.Width = 200;
            this.tvconfig.HideSelection = false;
            this.tvconfig.AfterSelect += new TreeViewEventHandler(this.tvconfig_AfterSelect);
            this.pnset.Name = "pnset";
            this.pnset.Dock = DockStyle.Fill;
            this.pnset.AutoScroll = true;
            this.tsslset.Name = "tsslset";
            this.ssset.Items.Add(this.tsslset);
            this.ClientSize = new Size(760, 560);
            this.Controls.Add(this.pnset);
            this.Controls.Add(this.tvconfig);
            this.Controls.Add(this.ssset);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置";
            ConfigSet.tssl = this.tsslset;
            this.FormClosed += (s, e) => ConfigSet.tssl = null;
        }

        /// <summary>
        /// A board line of a configured type without an entry of its CfgType and ThIndex gets one.
        /// </summary>
        private static void addChEntries()
        {
            Config c = Program.config;
            for (int i = 0; i < CHAll.chnum; i++)
            {
                CHAll ch = CHAll.ch[i];
                ConfigCh entry = null;
                if (ch.cfgtype == EConfigChType.中继 && c.trunc.getCh(ch.cfgtype, ch.thindex) == null)
                    c.trunc.TruncChList.Add(entry = new ConfigTruncCh());
                else if (ch.cfgtype == EConfigChType.座席 && ConfigUserCh.getUserCh(ch.cfgtype, ch.thindex) == null)
                    c.user.UserChList.Add(entry = new ConfigUserCh());
                else if (ch.cfgtype == EConfigChType.录音 && c.record.getCh(ch.cfgtype, ch.thindex) == null)
                    c.record.RecordChList.Add(entry = new ConfigRecordCh());
                if (entry == null) continue;
                entry.setCfgType(ch.cfgtype);
                entry.setThIndex(ch.thindex);
                entry.setChIndex(ch.chindex);
                entry.setChType(ch.chtype);
            }
            c.trunc.chSort();
            c.user.chSort();
            c.record.chSort();
        }

        private TreeNode node(TreeNodeCollection parent, string text, object o)
        {
            TreeNode tn = parent.Add(text);
            tn.Tag = o;
            return tn;
        }

        private void lineNodes(TreeNode parent, string kind, IList list)
        {
            foreach (ConfigCh ch in list)
            {
                node(parent.Nodes, kind + " " + ch.ChIndex, ch);
            }
        }

        private void buildTree()
        {
            Config c = Program.config;
            node(tvconfig.Nodes, "系统设置", c);
            lineNodes(node(tvconfig.Nodes, "录音设置", c.record), "录音线路", c.record.RecordChList);
            lineNodes(node(tvconfig.Nodes, "分机设置", null), "分机线路", c.user.UserChList);
            lineNodes(node(tvconfig.Nodes, "中继设置", c.trunc), "中继线路", c.trunc.TruncChList);
            node(tvconfig.Nodes, "语音流程", c.ivr);
            node(tvconfig.Nodes, "计费设置", c.billing);
            node(tvconfig.Nodes, "服务器设置", c.serverSocket);
            tvconfig.ExpandAll();
        }

        private void tvconfig_AfterSelect(object sender, TreeViewEventArgs e)
        {
            show(pnset, e.Node.Tag);
        }

        /// <summary>
        /// One ConfigSet panel per public property of o.
        /// </summary>
        public static void show(Panel panel, object o)
        {
            panel.Controls.Clear();
            if (o == null) return;
            ConfigSet.top = 10;
            foreach (CEditControl cde in ConfigSet.getNames(o))
            {
                if (cde.value != null) panel.Controls.Add((Control)ConfigSet.buildcontrol(cde));
            }
        }
    }
}
