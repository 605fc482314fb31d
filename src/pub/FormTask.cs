using System;
using System.Drawing;
using System.Windows.Forms;
using seltetor.cti;

namespace seltetor.pub
{
    /// <summary>
    /// 计划任务: the trunk lines that dial, the out code, the numbers to call and the flow that the
    /// answered calls run; 开始 fills and starts qsTask, 停止 stops it.
    /// </summary>
    public class FormTask : Form
    {
        private CheckedListBox lbline;
        private TextBox tboutcode;
        private TextBox tbtel;
        private ComboBox cbflow;
        private Button bmstart;
        private Button bmstop;
        private Label lbstate;
        private Timer timer1;

        public FormTask()
        {
            InitializeComponent();
            for (int i = 0; i < Program.config.trunc.TruncChList.Count; i++)
            {
                ConfigTruncCh tc = (ConfigTruncCh)Program.config.trunc.TruncChList[i];
                lbline.Items.Add(tc.Ext + " (" + tc.ChIndex + ")", qsTask.getWorkCH(tc.Ext) != null);
            }
            cbflow.Items.Add("");
            for (int i = 0; i < Program.config.ivr.IvrList.Count; i++)
            {
                cbflow.Items.Add(((ConfigIvrFile)Program.config.ivr.IvrList[i]).Flowname);
            }
            cbflow.SelectedIndex = 0;
            tboutcode.Text = qsTask.outcode;
            refurbish();
        }

        private void InitializeComponent()
        {
            this.lbline = new CheckedListBox();
            this.tboutcode = new TextBox();
            this.tbtel = new TextBox();
            this.cbflow = new ComboBox();
            this.bmstart = new Button();
            this.bmstop = new Button();
            this.lbstate = new Label();
            this.timer1 = new Timer();
            Label l1 = new Label(), l2 = new Label(), l3 = new Label(), l4 = new Label();
            l1.Text = "呼出线路"; l1.Location = new Point(10, 10); l1.AutoSize = true;
            this.lbline.Name = "lbline";
            this.lbline.Location = new Point(10, 30);
            this.lbline.Size = new Size(150, 200);
            this.lbline.CheckOnClick = true;
            l2.Text = "落地码"; l2.Location = new Point(170, 10); l2.AutoSize = true;
            this.tboutcode.Name = "tboutcode";
            this.tboutcode.Location = new Point(170, 30);
            this.tboutcode.Size = new Size(150, 21);
            l3.Text = "语音流程"; l3.Location = new Point(170, 60); l3.AutoSize = true;
            this.cbflow.Name = "cbflow";
            this.cbflow.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbflow.Location = new Point(170, 80);
            this.cbflow.Size = new Size(150, 20);
            l4.Text = "号码(每行一个)"; l4.Location = new Point(330, 10); l4.AutoSize = true;
            this.tbtel.Name = "tbtel";
            this.tbtel.Multiline = true;
            this.tbtel.ScrollBars = ScrollBars.Vertical;
            this.tbtel.Location = new Point(330, 30);
            this.tbtel.Size = new Size(160, 200);
            this.bmstart.Name = "bmstart";
            this.bmstart.Text = "开始";
            this.bmstart.Location = new Point(170, 170);
            this.bmstart.Click += new EventHandler(this.bmstart_Click);
            this.bmstop.Name = "bmstop";
            this.bmstop.Text = "停止";
            this.bmstop.Location = new Point(250, 170);
            this.bmstop.Click += new EventHandler(this.bmstop_Click);
            this.lbstate.Name = "lbstate";
            this.lbstate.Location = new Point(10, 240);
            this.lbstate.Size = new Size(480, 20);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.timer1.Enabled = true;
            this.ClientSize = new Size(500, 270);
            this.Controls.AddRange(new Control[] { l1, this.lbline, l2, this.tboutcode, l3, this.cbflow, l4, this.tbtel, this.bmstart, this.bmstop, this.lbstate });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "计划任务";
            this.FormClosed += (s, e) => this.timer1.Enabled = false;
        }

        private void bmstart_Click(object sender, EventArgs e)
        {
            string[] tels = Array.FindAll(Array.ConvertAll(tbtel.Text.Split('\r', '\n'), t => t.Trim()), t => t.Length > 0);
            if (tels.Length == 0 || lbline.CheckedIndices.Count == 0)
            {
                lbstate.Text = tels.Length == 0 ? "没有号码, 任务未启动" : "没有选择线路, 任务未启动";
                return;
            }
            qsTask.workCH.Clear();
            foreach (int i in lbline.CheckedIndices)
            {
                ConfigTruncCh tc = (ConfigTruncCh)Program.config.trunc.TruncChList[i];
                qsTask.workCH.Add(new cTaskWork { linenumber = tc.Ext, lineId = tc.ChIndex });
            }
            qsTask.taskList.Clear();
            foreach (string tel in tels)
            {
                qsTask.taskList.Add(new cTaskTel { tel = tel, scriptname = cbflow.Text });
            }
            qsTask.outcode = tboutcode.Text.Trim();
            if (!qsTask.ThreadRunFlag) qsTask.init();
            refurbish();
        }

        private void bmstop_Click(object sender, EventArgs e)
        {
            qsTask.uninit();
            refurbish();
        }

        private void refurbish()
        {
            lbstate.Text = (qsTask.ThreadRunFlag ? "任务运行中" : "任务已停止") + "; 待拨号码: " + qsTask.taskList.Count;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (qsTask.ThreadRunFlag) refurbish();
        }
    }
}
