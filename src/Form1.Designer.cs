namespace seltetor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.msyste = new System.Windows.Forms.ToolStripMenuItem();
            this.cmoperator = new System.Windows.Forms.ToolStripMenuItem();
            this.cmlogin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmlogout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsaveas = new System.Windows.Forms.ToolStripMenuItem();
            this.cmread = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmexit = new System.Windows.Forms.ToolStripMenuItem();
            this.mset = new System.Windows.Forms.ToolStripMenuItem();
            this.mtask = new System.Windows.Forms.ToolStripMenuItem();
            this.mshow = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdebug = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmrefurbish = new System.Windows.Forms.ToolStripMenuItem();
            this.mtools = new System.Windows.Forms.ToolStripMenuItem();
            this.cmcal = new System.Windows.Forms.ToolStripMenuItem();
            this.cmeditor = new System.Windows.Forms.ToolStripMenuItem();
            this.mhelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cmabout = new System.Windows.Forms.ToolStripMenuItem();
            this.cmhelp = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader0 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.tmnumlisten = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.tm2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.bmlistenstop = new System.Windows.Forms.Button();
            this.bmlisten = new System.Windows.Forms.Button();
            this.bmchstop = new System.Windows.Forms.Button();
            this.bmchcon = new System.Windows.Forms.Button();
            this.bmrecordstop = new System.Windows.Forms.Button();
            this.tmflash = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tmcalltel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tmdtmf = new System.Windows.Forms.TextBox();
            this.tm1 = new System.Windows.Forms.TextBox();
            this.bmsenddtmf = new System.Windows.Forms.Button();
            this.bmstopplay = new System.Windows.Forms.Button();
            this.bmflash = new System.Windows.Forms.Button();
            this.bmautodial = new System.Windows.Forms.Button();
            this.bmreset = new System.Windows.Forms.Button();
            this.bmrecord = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.bmplay = new System.Windows.Forms.Button();
            this.bmpending = new System.Windows.Forms.Button();
            this.bmpickup = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.tml2 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.tml1 = new System.Windows.Forms.NumericUpDown();
            this.tm4 = new System.Windows.Forms.TextBox();
            this.tm3 = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmvbig = new System.Windows.Forms.ToolStripMenuItem();
            this.cmvlitle = new System.Windows.Forms.ToolStripMenuItem();
            this.cmvlist = new System.Windows.Forms.ToolStripMenuItem();
            this.cmvdetail = new System.Windows.Forms.ToolStripMenuItem();
            this.cmshowview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tmnumlisten)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tml2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tml1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msyste,
            this.mset,
            this.mtask,
            this.mshow,
            this.mtools,
            this.mhelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(888, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // msyste
            // 
            this.msyste.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmoperator,
            this.cmlogin,
            this.cmlogout,
            this.toolStripMenuItem2,
            this.cmsaveas,
            this.cmread,
            this.toolStripMenuItem3,
            this.cmexit});
            this.msyste.Name = "msyste";
            this.msyste.Size = new System.Drawing.Size(44, 21);
            this.msyste.Text = "系统";
            // 
            // cmoperator
            // 
            this.cmoperator.Name = "cmoperator";
            this.cmoperator.Size = new System.Drawing.Size(152, 22);
            this.cmoperator.Text = "操作员";
            this.cmoperator.Visible = false;
            this.cmoperator.Click += new System.EventHandler(this.cmoperator_Click);
            // 
            // cmlogin
            // 
            this.cmlogin.Name = "cmlogin";
            this.cmlogin.Size = new System.Drawing.Size(152, 22);
            this.cmlogin.Text = "登录";
            this.cmlogin.Visible = false;
            this.cmlogin.Click += new System.EventHandler(this.cmlogin_Click);
            // 
            // cmlogout
            // 
            this.cmlogout.Name = "cmlogout";
            this.cmlogout.Size = new System.Drawing.Size(152, 22);
            this.cmlogout.Text = "登出";
            this.cmlogout.Visible = false;
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
            this.toolStripMenuItem2.Visible = false;
            // 
            // cmsaveas
            // 
            this.cmsaveas.Name = "cmsaveas";
            this.cmsaveas.Size = new System.Drawing.Size(152, 22);
            this.cmsaveas.Text = "配置另存为";
            this.cmsaveas.Visible = false;
            this.cmsaveas.Click += new System.EventHandler(this.配置另存为ToolStripMenuItem_Click);
            // 
            // cmread
            // 
            this.cmread.Name = "cmread";
            this.cmread.Size = new System.Drawing.Size(152, 22);
            this.cmread.Text = "读取配置";
            this.cmread.Visible = false;
            this.cmread.Click += new System.EventHandler(this.读取配置ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
            this.toolStripMenuItem3.Visible = false;
            // 
            // cmexit
            // 
            this.cmexit.Name = "cmexit";
            this.cmexit.Size = new System.Drawing.Size(152, 22);
            this.cmexit.Text = "退出";
            this.cmexit.Click += new System.EventHandler(this.cmexit_Click);
            // 
            // mset
            // 
            this.mset.Name = "mset";
            this.mset.Size = new System.Drawing.Size(44, 21);
            this.mset.Text = "设置";
            this.mset.Click += new System.EventHandler(this.设置ToolStripMenuItem_Click);
            // 
            // mtask
            // 
            this.mtask.Name = "mtask";
            this.mtask.Size = new System.Drawing.Size(68, 21);
            this.mtask.Text = "计划任务";
            this.mtask.Click += new System.EventHandler(this.计划任务ToolStripMenuItem_Click_1);
            // 
            // mshow
            // 
            this.mshow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdebug,
            this.toolStripMenuItem4,
            this.cmshowview,
            this.cmrefurbish});
            this.mshow.Name = "mshow";
            this.mshow.Size = new System.Drawing.Size(44, 21);
            this.mshow.Text = "查看";
            // 
            // cmdebug
            // 
            this.cmdebug.Checked = true;
            this.cmdebug.CheckOnClick = true;
            this.cmdebug.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmdebug.Name = "cmdebug";
            this.cmdebug.Size = new System.Drawing.Size(152, 22);
            this.cmdebug.Text = "调试信息";
            this.cmdebug.Click += new System.EventHandler(this.cmdebug_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(149, 6);
            // 
            // cmrefurbish
            // 
            this.cmrefurbish.Name = "cmrefurbish";
            this.cmrefurbish.Size = new System.Drawing.Size(152, 22);
            this.cmrefurbish.Text = "刷新";
            this.cmrefurbish.Click += new System.EventHandler(this.cmrefurbish_Click);
            // 
            // mtools
            // 
            this.mtools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmcal,
            this.cmeditor});
            this.mtools.Name = "mtools";
            this.mtools.Size = new System.Drawing.Size(44, 21);
            this.mtools.Text = "工具";
            // 
            // cmcal
            // 
            this.cmcal.Name = "cmcal";
            this.cmcal.Size = new System.Drawing.Size(152, 22);
            this.cmcal.Text = "计算器";
            this.cmcal.Click += new System.EventHandler(this.cmcal_Click);
            // 
            // cmeditor
            // 
            this.cmeditor.Name = "cmeditor";
            this.cmeditor.Size = new System.Drawing.Size(152, 22);
            this.cmeditor.Text = "记事本";
            this.cmeditor.Click += new System.EventHandler(this.cmeditor_Click);
            // 
            // mhelp
            // 
            this.mhelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmabout,
            this.cmhelp});
            this.mhelp.Name = "mhelp";
            this.mhelp.Size = new System.Drawing.Size(44, 21);
            this.mhelp.Text = "帮助";
            // 
            // cmabout
            // 
            this.cmabout.Name = "cmabout";
            this.cmabout.Size = new System.Drawing.Size(152, 22);
            this.cmabout.Text = "关于";
            this.cmabout.Click += new System.EventHandler(this.cmabout_Click);
            // 
            // cmhelp
            // 
            this.cmhelp.Name = "cmhelp";
            this.cmhelp.Size = new System.Drawing.Size(152, 22);
            this.cmhelp.Text = "联系我们";
            this.cmhelp.Click += new System.EventHandler(this.cmhelp_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 93);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(888, 458);
            this.splitContainer1.SplitterDistance = 379;
            this.splitContainer1.TabIndex = 3;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(379, 458);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Click += new System.EventHandler(this.listView1_Click);
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            // 
            // columnHeader0
            // 
            this.columnHeader0.Text = "通道";
            this.columnHeader0.Width = 80;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "线路号码";
            this.columnHeader1.Width = 65;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "状态";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "电压";
            this.columnHeader3.Width = 50;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "方向";
            this.columnHeader4.Width = 50;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "DTMF/对方号码";
            this.columnHeader5.Width = 110;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "时长";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "用户";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "备注";
            this.columnHeader8.Width = 260;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(505, 458);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(497, 432);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "运行信息";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.AcceptsReturn = true;
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(491, 426);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.textBox2);
            this.tabPage2.Controls.Add(this.tmnumlisten);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.tm2);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.bmlistenstop);
            this.tabPage2.Controls.Add(this.bmlisten);
            this.tabPage2.Controls.Add(this.bmchstop);
            this.tabPage2.Controls.Add(this.bmchcon);
            this.tabPage2.Controls.Add(this.bmrecordstop);
            this.tabPage2.Controls.Add(this.tmflash);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.tmcalltel);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.tmdtmf);
            this.tabPage2.Controls.Add(this.tm1);
            this.tabPage2.Controls.Add(this.bmsenddtmf);
            this.tabPage2.Controls.Add(this.bmstopplay);
            this.tabPage2.Controls.Add(this.bmflash);
            this.tabPage2.Controls.Add(this.bmautodial);
            this.tabPage2.Controls.Add(this.bmreset);
            this.tabPage2.Controls.Add(this.bmrecord);
            this.tabPage2.Controls.Add(this.button1);
            this.tabPage2.Controls.Add(this.bmplay);
            this.tabPage2.Controls.Add(this.bmpending);
            this.tabPage2.Controls.Add(this.bmpickup);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(497, 432);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "线路操作";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(13, 122);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(392, 21);
            this.textBox2.TabIndex = 29;
            this.textBox2.Text = "示例科技自主研发的奇胜快速开发系统，是一款易用、高效、稳定的业务开发平台，目标是打造功能强大的通用开发系统，降低开发门槛，让更多的公司企业，能够结合自身情况，自己就能开发出专属的业务系统。 ";
            // 
            // tmnumlisten
            // 
            this.tmnumlisten.Location = new System.Drawing.Point(405, 8);
            this.tmnumlisten.Name = "tmnumlisten";
            this.tmnumlisten.Size = new System.Drawing.Size(30, 21);
            this.tmnumlisten.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(266, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 28;
            this.label6.Text = "链接通道信息";
            // 
            // tm2
            // 
            this.tm2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tm2.Location = new System.Drawing.Point(268, 163);
            this.tm2.Multiline = true;
            this.tm2.Name = "tm2";
            this.tm2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tm2.Size = new System.Drawing.Size(235, 332);
            this.tm2.TabIndex = 19;
            this.tm2.WordWrap = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 26;
            this.label5.Text = "当前通道信息";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(352, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 24;
            this.label4.Text = "对方通道";
            // 
            // bmlistenstop
            // 
            this.bmlistenstop.Location = new System.Drawing.Point(333, 35);
            this.bmlistenstop.Name = "bmlistenstop";
            this.bmlistenstop.Size = new System.Drawing.Size(75, 23);
            this.bmlistenstop.TabIndex = 8;
            this.bmlistenstop.Text = "拆除监听";
            this.bmlistenstop.UseVisualStyleBackColor = true;
            // 
            // bmlisten
            // 
            this.bmlisten.Location = new System.Drawing.Point(252, 35);
            this.bmlisten.Name = "bmlisten";
            this.bmlisten.Size = new System.Drawing.Size(75, 23);
            this.bmlisten.TabIndex = 7;
            this.bmlisten.Text = "监听";
            this.bmlisten.UseVisualStyleBackColor = true;
            // 
            // bmchstop
            // 
            this.bmchstop.Location = new System.Drawing.Point(171, 35);
            this.bmchstop.Name = "bmchstop";
            this.bmchstop.Size = new System.Drawing.Size(75, 23);
            this.bmchstop.TabIndex = 6;
            this.bmchstop.Text = "断开连接";
            this.bmchstop.UseVisualStyleBackColor = true;
            // 
            // bmchcon
            // 
            this.bmchcon.Location = new System.Drawing.Point(90, 35);
            this.bmchcon.Name = "bmchcon";
            this.bmchcon.Size = new System.Drawing.Size(75, 23);
            this.bmchcon.TabIndex = 5;
            this.bmchcon.Text = "通道连接";
            this.bmchcon.UseVisualStyleBackColor = true;
            // 
            // bmrecordstop
            // 
            this.bmrecordstop.Location = new System.Drawing.Point(332, 93);
            this.bmrecordstop.Name = "bmrecordstop";
            this.bmrecordstop.Size = new System.Drawing.Size(75, 23);
            this.bmrecordstop.TabIndex = 17;
            this.bmrecordstop.Text = "停止录音";
            this.bmrecordstop.UseVisualStyleBackColor = true;
            // 
            // tmflash
            // 
            this.tmflash.Location = new System.Drawing.Point(284, 8);
            this.tmflash.Name = "tmflash";
            this.tmflash.Size = new System.Drawing.Size(42, 21);
            this.tmflash.TabIndex = 18;
            this.tmflash.Text = "500";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(253, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "闪断";
            // 
            // tmcalltel
            // 
            this.tmcalltel.Location = new System.Drawing.Point(165, 8);
            this.tmcalltel.Name = "tmcalltel";
            this.tmcalltel.Size = new System.Drawing.Size(59, 21);
            this.tmcalltel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(112, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "呼出号码";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "DTMF";
            // 
            // tmdtmf
            // 
            this.tmdtmf.Location = new System.Drawing.Point(37, 8);
            this.tmdtmf.Name = "tmdtmf";
            this.tmdtmf.Size = new System.Drawing.Size(51, 21);
            this.tmdtmf.TabIndex = 0;
            // 
            // tm1
            // 
            this.tm1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tm1.Location = new System.Drawing.Point(9, 163);
            this.tm1.Multiline = true;
            this.tm1.Name = "tm1";
            this.tm1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tm1.Size = new System.Drawing.Size(237, 332);
            this.tm1.TabIndex = 18;
            this.tm1.WordWrap = false;
            // 
            // bmsenddtmf
            // 
            this.bmsenddtmf.Location = new System.Drawing.Point(252, 64);
            this.bmsenddtmf.Name = "bmsenddtmf";
            this.bmsenddtmf.Size = new System.Drawing.Size(75, 23);
            this.bmsenddtmf.TabIndex = 12;
            this.bmsenddtmf.Text = "发送DTMF";
            this.bmsenddtmf.UseVisualStyleBackColor = true;
            // 
            // bmstopplay
            // 
            this.bmstopplay.Location = new System.Drawing.Point(171, 93);
            this.bmstopplay.Name = "bmstopplay";
            this.bmstopplay.Size = new System.Drawing.Size(75, 23);
            this.bmstopplay.TabIndex = 15;
            this.bmstopplay.Text = "停止放音";
            this.bmstopplay.UseVisualStyleBackColor = true;
            this.bmstopplay.Click += new System.EventHandler(this.bmstopplay_Click);
            // 
            // bmflash
            // 
            this.bmflash.Location = new System.Drawing.Point(333, 64);
            this.bmflash.Name = "bmflash";
            this.bmflash.Size = new System.Drawing.Size(75, 23);
            this.bmflash.TabIndex = 13;
            this.bmflash.Text = "闪断";
            this.bmflash.UseVisualStyleBackColor = true;
            // 
            // bmautodial
            // 
            this.bmautodial.Location = new System.Drawing.Point(171, 64);
            this.bmautodial.Name = "bmautodial";
            this.bmautodial.Size = new System.Drawing.Size(75, 23);
            this.bmautodial.TabIndex = 11;
            this.bmautodial.Text = "自动呼出";
            this.bmautodial.UseVisualStyleBackColor = true;
            this.bmautodial.Click += new System.EventHandler(this.bmautodial_Click);
            // 
            // bmreset
            // 
            this.bmreset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bmreset.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.bmreset.Location = new System.Drawing.Point(9, 35);
            this.bmreset.Name = "bmreset";
            this.bmreset.Size = new System.Drawing.Size(75, 23);
            this.bmreset.TabIndex = 4;
            this.bmreset.Text = "重置通道";
            this.bmreset.UseVisualStyleBackColor = true;
            this.bmreset.Click += new System.EventHandler(this.bmreset_Click);
            // 
            // bmrecord
            // 
            this.bmrecord.Location = new System.Drawing.Point(251, 93);
            this.bmrecord.Name = "bmrecord";
            this.bmrecord.Size = new System.Drawing.Size(75, 23);
            this.bmrecord.TabIndex = 16;
            this.bmrecord.Text = "录音";
            this.bmrecord.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(90, 93);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "TTS";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bmplay
            // 
            this.bmplay.Location = new System.Drawing.Point(9, 93);
            this.bmplay.Name = "bmplay";
            this.bmplay.Size = new System.Drawing.Size(75, 23);
            this.bmplay.TabIndex = 14;
            this.bmplay.Text = "放音频";
            this.bmplay.UseVisualStyleBackColor = true;
            this.bmplay.Click += new System.EventHandler(this.bmplay_Click);
            // 
            // bmpending
            // 
            this.bmpending.Location = new System.Drawing.Point(90, 64);
            this.bmpending.Name = "bmpending";
            this.bmpending.Size = new System.Drawing.Size(75, 23);
            this.bmpending.TabIndex = 10;
            this.bmpending.Text = "挂机";
            this.bmpending.UseVisualStyleBackColor = true;
            // 
            // bmpickup
            // 
            this.bmpickup.Location = new System.Drawing.Point(9, 64);
            this.bmpickup.Name = "bmpickup";
            this.bmpickup.Size = new System.Drawing.Size(75, 23);
            this.bmpickup.TabIndex = 9;
            this.bmpickup.Text = "摘机";
            this.bmpickup.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.tml2);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.tml1);
            this.tabPage3.Controls.Add(this.tm4);
            this.tabPage3.Controls.Add(this.tm3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(497, 432);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "线路监控";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(232, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 40;
            this.label8.Text = "监视通道信息";
            // 
            // tml2
            // 
            this.tml2.Location = new System.Drawing.Point(315, 10);
            this.tml2.Name = "tml2";
            this.tml2.Size = new System.Drawing.Size(43, 21);
            this.tml2.TabIndex = 38;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 39;
            this.label7.Text = "监视通道信息";
            // 
            // tml1
            // 
            this.tml1.Location = new System.Drawing.Point(103, 10);
            this.tml1.Name = "tml1";
            this.tml1.Size = new System.Drawing.Size(43, 21);
            this.tml1.TabIndex = 37;
            // 
            // tm4
            // 
            this.tm4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tm4.Location = new System.Drawing.Point(235, 31);
            this.tm4.Multiline = true;
            this.tm4.Name = "tm4";
            this.tm4.Size = new System.Drawing.Size(211, 241);
            this.tm4.TabIndex = 36;
            // 
            // tm3
            // 
            this.tm3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tm3.Location = new System.Drawing.Point(18, 31);
            this.tm3.Multiline = true;
            this.tm3.Name = "tm3";
            this.tm3.Size = new System.Drawing.Size(211, 241);
            this.tm3.TabIndex = 35;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 551);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(888, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(330, 17);
            this.toolStripStatusLabel1.Text = "版权所有 Copyright© 2014-2015 示例市示例科技有限公司";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "示例科技配置文件*.ryc|*.ryc";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "示例科技配置文件*.ryc|*.ryc";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel1.BackgroundImage = global::seltetor.Properties.Resources.aa;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(888, 68);
            this.panel1.TabIndex = 5;
            // 
            // cmvbig
            // 
            this.cmvbig.Name = "cmvbig";
            this.cmvbig.Size = new System.Drawing.Size(152, 22);
            this.cmvbig.Text = "大图标";
            // 
            // cmvlitle
            // 
            this.cmvlitle.Name = "cmvlitle";
            this.cmvlitle.Size = new System.Drawing.Size(152, 22);
            this.cmvlitle.Text = "小图标";
            // 
            // cmvlist
            // 
            this.cmvlist.Checked = true;
            this.cmvlist.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmvlist.Name = "cmvlist";
            this.cmvlist.Size = new System.Drawing.Size(152, 22);
            this.cmvlist.Text = "列表";
            // 
            // cmvdetail
            // 
            this.cmvdetail.Name = "cmvdetail";
            this.cmvdetail.Size = new System.Drawing.Size(152, 22);
            this.cmvdetail.Text = "详细";
            // 
            // cmshowview
            // 
            this.cmshowview.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmvbig,
            this.cmvlitle,
            this.cmvlist,
            this.cmvdetail});
            this.cmshowview.Name = "cmshowview";
            this.cmshowview.Size = new System.Drawing.Size(152, 22);
            this.cmshowview.Text = "视图";
            this.cmshowview.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 573);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "示例科技-三汇板卡交换系统 (V1.1.128)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tmnumlisten)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tml2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tml1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem msyste;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader0;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmlogin;
        private System.Windows.Forms.ToolStripMenuItem cmlogout;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem cmexit;
        private System.Windows.Forms.ToolStripMenuItem cmoperator;
        private System.Windows.Forms.ToolStripMenuItem mset;
        private System.Windows.Forms.ToolStripMenuItem mshow;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem cmrefurbish;
        private System.Windows.Forms.ToolStripMenuItem mtools;
        private System.Windows.Forms.ToolStripMenuItem cmcal;
        private System.Windows.Forms.ToolStripMenuItem cmeditor;
        private System.Windows.Forms.ToolStripMenuItem mhelp;
        private System.Windows.Forms.ToolStripMenuItem cmabout;
        private System.Windows.Forms.ToolStripMenuItem cmhelp;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripMenuItem cmsaveas;
        private System.Windows.Forms.ToolStripMenuItem cmread;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem mtask;
        private System.Windows.Forms.ToolStripMenuItem cmdebug;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox tm1;
        private System.Windows.Forms.Button bmsenddtmf;
        private System.Windows.Forms.Button bmstopplay;
        private System.Windows.Forms.Button bmflash;
        private System.Windows.Forms.Button bmautodial;
        private System.Windows.Forms.Button bmreset;
        private System.Windows.Forms.Button bmrecord;
        private System.Windows.Forms.Button bmplay;
        private System.Windows.Forms.Button bmpending;
        private System.Windows.Forms.Button bmpickup;
        private System.Windows.Forms.TextBox tmflash;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tmcalltel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tmdtmf;
        private System.Windows.Forms.Button bmchstop;
        private System.Windows.Forms.Button bmchcon;
        private System.Windows.Forms.Button bmrecordstop;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bmlistenstop;
        private System.Windows.Forms.Button bmlisten;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tm2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown tmnumlisten;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown tml2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown tml1;
        private System.Windows.Forms.TextBox tm4;
        private System.Windows.Forms.TextBox tm3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ToolStripMenuItem cmshowview;
        private System.Windows.Forms.ToolStripMenuItem cmvbig;
        private System.Windows.Forms.ToolStripMenuItem cmvlitle;
        private System.Windows.Forms.ToolStripMenuItem cmvlist;
        private System.Windows.Forms.ToolStripMenuItem cmvdetail;
    }
}
