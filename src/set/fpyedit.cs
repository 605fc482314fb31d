/*
 * Edits one voice-flow script. set() picks the file ivr/<name>.py under the application's startup
 * folder and either loads it into tbcode or fills tbcode with a starter script that branches on
 * Info.EventType; save() writes tbcode back to that path. The two compile menu items save first
 * and then hand the editor text to cti.qsPython, either showing the returned text in the bottom
 * message box or timing a thousand runs. Most other menu items replace the side pane tbtemp with a
 * ready-made snippet. set() must run before save or either compile item, because it fills filename
 * and flowname.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using qs;

namespace seltetor.set
{
	/// 语音编写语音流程
	public class fpyedit : Form
	{
        /// <summary>
        /// Disposed only when non-null; InitializeComponent here never assigns it, so it stays
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Line terminator used when building the starter script and every snippet placed in
        /// tbtemp.
        /// </summary>
        public string ern = "\n";
        /// <summary>
        /// Flow name given to set() and passed to ExecuteEX by the compile item; empty until set()
        /// runs.
        /// </summary>
        public string flowname = "";
        /// <summary>
        /// Binds the form to one flow: s becomes both flowname and the file stem, so set("a") edits
        /// &lt;startup&gt;\ivr\a.py and shows that full path in the title bar.
        /// </summary>
        public void set(string s)
        {
            this.flowname = s;
            // The folder sits beside the executable, so the scripts move with the installation
            // rather than the current working directory.
            string path = Path.Combine(Application.StartupPath, "ivr");
            this.filename = Path.Combine(path, s + ".py");
            this.Text = "语音流程  " + this.filename;
            // Creating the folder here lets a later save() write into it even when the script file
            // does not exist yet.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // An existing script is loaded unchanged and the caret is moved to its start.
            if (File.Exists(this.filename))
            {
                this.tbcode.Text = File.ReadAllText(this.filename);				
                tbcode.SelectionStart = 0;				
            }
            else
            {
                // No file yet: the starter script is built in memory only, and nothing reaches
                // disk until save() runs.
                string code = "''' 语音流程 '''" + ern;
                // The list is indexed by Info.EventType, so its order must match the numeric event
                // codes; entry 0 and entry 1 are the cases the if and elif branches below test
                // for.
                code = code + "eventtype=[\"振铃\",\"接通\",\"按键\",\"语音结束\",\"语音超时\",\"己方挂机\",\"对方挂机\",\"其他事件\",\"转接失败\",\"闪断\",\"定时器\"]" + ern;
                // Sets Info.IvrResult to -1 at the top of every run, before any branch executes.
                code = code + "Info.IvrResult = -1" + ern;
                // An event code past the end of eventtype makes the indexing fail inside the
                // script; the except branch then prints the raw code instead of a name.
                code = code + "try:" + ern;
                code = code + "    atprint(eventtype[Info.EventType] + \",分机号=\" + Info.Ext + \"; 外线号码=\" + Info.OutCode + \"; 电话=\" + Info.Tel)" + ern;
                code = code + "except:" + ern;
                code = code + "    atprint(\"收到其他事件=\"+str(Info.EventType))" + ern;
                code = code + "''' ///////////////////////////////////////////////////// ''' " + ern;
                // Codes 0 and 1 get their own branches; every other code falls through to the
                // final else.
                code = code + "if Info.EventType == 0:" + ern;
                code = code + "    '''电话响铃代码写在这下面'''" + ern;
                code = code + "    atprint(\"\")" + ern;
                code = code + "    " + ern;
                code = code + "elif Info.EventType == 1:" + ern;
                code = code + "    '''接通代码写在这下面'''" + ern;
                code = code + "    atprint(\"\")" + ern;
                code = code + "    " + ern;
                code = code + "else:" + ern;
                code = code + "    atprint(\"\")" + ern;
                this.tbcode.Text = code;
            }
            // Passes the whole freshly set text, starting at offset 0, to RichHighlight.
            this.RichHighlight(this.tbcode, 0, true);
        }
        /// <summary>
        /// Full path computed by set(); null before that, so save() then fails and only shows the
        /// error message.
        /// </summary>
        public string filename;

        /// <summary>
        /// Overwrites the whole file with tbcode's text. Any I/O failure, or a null filename, is
        /// shown in a message box instead of being thrown, so callers such as the compile item
        /// carry on afterwards.
        /// </summary>
        public void save()
        {
            try
            {
                File.WriteAllText(this.filename, this.tbcode.Text);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

		/// 构造函数
		public fpyedit()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            // Runs after InitializeComponent, once per form. Hashtable.Add throws on a repeated
            // key, so each word may appear only once in KeywordsInitialize.
            this.KeywordsInitialize();
		}

		/// 清理所有正在使用的资源。
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		private void InitializeComponent()
		{
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编译ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编译1000次ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.撤销ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重做ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.剪切ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.交换机函数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.当前分机号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.转座席ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.播放语音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.挂机ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.摘机ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查询空闲座席ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.开始录音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.结束录音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.示闲示忙ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.发送信号音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.数据库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.插入数据库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.简单插入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.常用判断ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.上班时间ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新老客户ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.常用语法ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ifToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.注释ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tbcode = new seltetor.sqsRichEditBox();
            this.tbtemp = new System.Windows.Forms.RichTextBox();
            this.tbmsg = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssl2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.系统ToolStripMenuItem,
            this.编辑ToolStripMenuItem,
            this.交换机函数ToolStripMenuItem,
            this.数据库ToolStripMenuItem,
            this.常用判断ToolStripMenuItem,
            this.常用语法ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(855, 25);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 系统ToolStripMenuItem
            // 
            this.系统ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem,
            this.编译ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.关闭ToolStripMenuItem,
            this.编译1000次ToolStripMenuItem});
            this.系统ToolStripMenuItem.Name = "系统ToolStripMenuItem";
            this.系统ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.系统ToolStripMenuItem.Text = "系统";
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.保存ToolStripMenuItem.Text = "保存";
            this.保存ToolStripMenuItem.Click += new System.EventHandler(this.保存ToolStripMenuItem_Click);
            // 
            // 编译ToolStripMenuItem
            // 
            this.编译ToolStripMenuItem.Name = "编译ToolStripMenuItem";
            this.编译ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.编译ToolStripMenuItem.Text = "编译";
            this.编译ToolStripMenuItem.Click += new System.EventHandler(this.编译ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(137, 6);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // 编译1000次ToolStripMenuItem
            // 
            this.编译1000次ToolStripMenuItem.Name = "编译1000次ToolStripMenuItem";
            this.编译1000次ToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.编译1000次ToolStripMenuItem.Text = "编译1000次";
            this.编译1000次ToolStripMenuItem.Click += new System.EventHandler(this.编译1000次ToolStripMenuItem_Click);
            // 
            // 编辑ToolStripMenuItem
            // 
            this.编辑ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.撤销ToolStripMenuItem,
            this.重做ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.剪切ToolStripMenuItem,
            this.粘贴ToolStripMenuItem,
            this.toolStripMenuItem2,
            this.刷新ToolStripMenuItem});
            this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
            this.编辑ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.编辑ToolStripMenuItem.Text = "编辑";
            // 
            // 撤销ToolStripMenuItem
            // 
            this.撤销ToolStripMenuItem.Name = "撤销ToolStripMenuItem";
            this.撤销ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.撤销ToolStripMenuItem.Text = "撤销";
            this.撤销ToolStripMenuItem.Click += new System.EventHandler(this.撤销ToolStripMenuItem_Click);
            // 
            // 重做ToolStripMenuItem
            // 
            this.重做ToolStripMenuItem.Name = "重做ToolStripMenuItem";
            this.重做ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.重做ToolStripMenuItem.Text = "重做";
            // 
            // 复制ToolStripMenuItem
            // 
            this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
            this.复制ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.复制ToolStripMenuItem.Text = "复制";
            // 
            // 剪切ToolStripMenuItem
            // 
            this.剪切ToolStripMenuItem.Name = "剪切ToolStripMenuItem";
            this.剪切ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.剪切ToolStripMenuItem.Text = "剪切";
            // 
            // 粘贴ToolStripMenuItem
            // 
            this.粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
            this.粘贴ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.粘贴ToolStripMenuItem.Text = "粘贴";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(97, 6);
            // 
            // 刷新ToolStripMenuItem
            // 
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.刷新ToolStripMenuItem.Text = "刷新";
            this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
            // 
            // 交换机函数ToolStripMenuItem
            // 
            this.交换机函数ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.当前分机号ToolStripMenuItem,
            this.转座席ToolStripMenuItem,
            this.播放语音ToolStripMenuItem,
            this.挂机ToolStripMenuItem,
            this.摘机ToolStripMenuItem,
            this.查询空闲座席ToolStripMenuItem,
            this.开始录音ToolStripMenuItem,
            this.结束录音ToolStripMenuItem,
            this.示闲示忙ToolStripMenuItem,
            this.发送信号音ToolStripMenuItem});
            this.交换机函数ToolStripMenuItem.Name = "交换机函数ToolStripMenuItem";
            this.交换机函数ToolStripMenuItem.Size = new System.Drawing.Size(80, 21);
            this.交换机函数ToolStripMenuItem.Text = "交换机操作";
            // 
            // 当前分机号ToolStripMenuItem
            // 
            this.当前分机号ToolStripMenuItem.Name = "当前分机号ToolStripMenuItem";
            this.当前分机号ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.当前分机号ToolStripMenuItem.Text = "通话信息";
            this.当前分机号ToolStripMenuItem.Click += new System.EventHandler(this.当前分机号ToolStripMenuItem_Click);
            // 
            // 转座席ToolStripMenuItem
            // 
            this.转座席ToolStripMenuItem.Name = "转座席ToolStripMenuItem";
            this.转座席ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.转座席ToolStripMenuItem.Text = "转内线或外线";
            this.转座席ToolStripMenuItem.Click += new System.EventHandler(this.转座席ToolStripMenuItem_Click);
            // 
            // 播放语音ToolStripMenuItem
            // 
            this.播放语音ToolStripMenuItem.Name = "播放语音ToolStripMenuItem";
            this.播放语音ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.播放语音ToolStripMenuItem.Text = "播放语音";
            this.播放语音ToolStripMenuItem.Click += new System.EventHandler(this.播放语音ToolStripMenuItem_Click);
            // 
            // 挂机ToolStripMenuItem
            // 
            this.挂机ToolStripMenuItem.Name = "挂机ToolStripMenuItem";
            this.挂机ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.挂机ToolStripMenuItem.Text = "挂机";
            this.挂机ToolStripMenuItem.Click += new System.EventHandler(this.挂机ToolStripMenuItem_Click);
            // 
            // 摘机ToolStripMenuItem
            // 
            this.摘机ToolStripMenuItem.Name = "摘机ToolStripMenuItem";
            this.摘机ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.摘机ToolStripMenuItem.Text = "摘机";
            this.摘机ToolStripMenuItem.Click += new System.EventHandler(this.摘机ToolStripMenuItem_Click);
            // 
            // 查询空闲座席ToolStripMenuItem
            // 
            this.查询空闲座席ToolStripMenuItem.Name = "查询空闲座席ToolStripMenuItem";
            this.查询空闲座席ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.查询空闲座席ToolStripMenuItem.Text = "查询空闲座席";
            this.查询空闲座席ToolStripMenuItem.Click += new System.EventHandler(this.查询空闲座席ToolStripMenuItem_Click);
            // 
            // 开始录音ToolStripMenuItem
            // 
            this.开始录音ToolStripMenuItem.Name = "开始录音ToolStripMenuItem";
            this.开始录音ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.开始录音ToolStripMenuItem.Text = "开始录音";
            this.开始录音ToolStripMenuItem.Click += new System.EventHandler(this.开始录音ToolStripMenuItem_Click);
            // 
            // 结束录音ToolStripMenuItem
            // 
            this.结束录音ToolStripMenuItem.Name = "结束录音ToolStripMenuItem";
            this.结束录音ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.结束录音ToolStripMenuItem.Text = "结束录音";
            this.结束录音ToolStripMenuItem.Click += new System.EventHandler(this.结束录音ToolStripMenuItem_Click);
            // 
            // 示闲示忙ToolStripMenuItem
            // 
            this.示闲示忙ToolStripMenuItem.Name = "示闲示忙ToolStripMenuItem";
            this.示闲示忙ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.示闲示忙ToolStripMenuItem.Text = "示闲示忙";
            this.示闲示忙ToolStripMenuItem.Click += new System.EventHandler(this.示闲示忙ToolStripMenuItem_Click);
            // 
            // 发送信号音ToolStripMenuItem
            // 
            this.发送信号音ToolStripMenuItem.Name = "发送信号音ToolStripMenuItem";
            this.发送信号音ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.发送信号音ToolStripMenuItem.Text = "发送信号音";
            this.发送信号音ToolStripMenuItem.Click += new System.EventHandler(this.发送信号音ToolStripMenuItem_Click);
            // 
            // 数据库ToolStripMenuItem
            // 
            this.数据库ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.插入数据库ToolStripMenuItem,
            this.简单插入ToolStripMenuItem});
            this.数据库ToolStripMenuItem.Name = "数据库ToolStripMenuItem";
            this.数据库ToolStripMenuItem.Size = new System.Drawing.Size(80, 21);
            this.数据库ToolStripMenuItem.Text = "数据库操作";
            // 
            // 插入数据库ToolStripMenuItem
            // 
            this.插入数据库ToolStripMenuItem.Name = "插入数据库ToolStripMenuItem";
            this.插入数据库ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.插入数据库ToolStripMenuItem.Text = "查询";
            // 
            // 简单插入ToolStripMenuItem
            // 
            this.简单插入ToolStripMenuItem.Name = "简单插入ToolStripMenuItem";
            this.简单插入ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.简单插入ToolStripMenuItem.Text = "插入";
            // 
            // 常用判断ToolStripMenuItem
            // 
            this.常用判断ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.上班时间ToolStripMenuItem,
            this.新老客户ToolStripMenuItem});
            this.常用判断ToolStripMenuItem.Name = "常用判断ToolStripMenuItem";
            this.常用判断ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.常用判断ToolStripMenuItem.Text = "常用判断";
            // 
            // 上班时间ToolStripMenuItem
            // 
            this.上班时间ToolStripMenuItem.Name = "上班时间ToolStripMenuItem";
            this.上班时间ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.上班时间ToolStripMenuItem.Text = "是否上下班";
            // 
            // 新老客户ToolStripMenuItem
            // 
            this.新老客户ToolStripMenuItem.Name = "新老客户ToolStripMenuItem";
            this.新老客户ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.新老客户ToolStripMenuItem.Text = "客户类型";
            // 
            // 常用语法ToolStripMenuItem
            // 
            this.常用语法ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.forToolStripMenuItem,
            this.whereToolStripMenuItem,
            this.ifToolStripMenuItem,
            this.注释ToolStripMenuItem});
            this.常用语法ToolStripMenuItem.Name = "常用语法ToolStripMenuItem";
            this.常用语法ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.常用语法ToolStripMenuItem.Text = "常用语法";
            // 
            // forToolStripMenuItem
            // 
            this.forToolStripMenuItem.Name = "forToolStripMenuItem";
            this.forToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.forToolStripMenuItem.Text = "for";
            this.forToolStripMenuItem.Click += new System.EventHandler(this.forToolStripMenuItem_Click);
            // 
            // whereToolStripMenuItem
            // 
            this.whereToolStripMenuItem.Name = "whereToolStripMenuItem";
            this.whereToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.whereToolStripMenuItem.Text = "where";
            this.whereToolStripMenuItem.Click += new System.EventHandler(this.whereToolStripMenuItem_Click);
            // 
            // ifToolStripMenuItem
            // 
            this.ifToolStripMenuItem.Name = "ifToolStripMenuItem";
            this.ifToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.ifToolStripMenuItem.Text = "if";
            this.ifToolStripMenuItem.Click += new System.EventHandler(this.ifToolStripMenuItem_Click);
            // 
            // 注释ToolStripMenuItem
            // 
            this.注释ToolStripMenuItem.Name = "注释ToolStripMenuItem";
            this.注释ToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.注释ToolStripMenuItem.Text = "注释";
            this.注释ToolStripMenuItem.Click += new System.EventHandler(this.注释ToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tbmsg);
            this.splitContainer1.Size = new System.Drawing.Size(855, 461);
            this.splitContainer1.SplitterDistance = 387;
            this.splitContainer1.TabIndex = 5;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tbcode);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tbtemp);
            this.splitContainer2.Size = new System.Drawing.Size(855, 387);
            this.splitContainer2.SplitterDistance = 670;
            this.splitContainer2.TabIndex = 1;
            // 
            // tbcode
            // 
            this.tbcode.DetectUrls = false;
            this.tbcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcode.Location = new System.Drawing.Point(0, 0);
            this.tbcode.Name = "tbcode";
            this.tbcode.Size = new System.Drawing.Size(670, 387);
            this.tbcode.TabIndex = 0;
            this.tbcode.Text = "";
            this.tbcode.WordWrap = false;
            this.tbcode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbcode_KeyUp);
            this.tbcode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbcode_MouseUp);
            // 
            // tbtemp
            // 
            this.tbtemp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbtemp.Location = new System.Drawing.Point(0, 0);
            this.tbtemp.Name = "tbtemp";
            this.tbtemp.Size = new System.Drawing.Size(181, 387);
            this.tbtemp.TabIndex = 0;
            this.tbtemp.Text = "";
            this.tbtemp.TextChanged += new System.EventHandler(this.tbtemp_TextChanged);
            // 
            // tbmsg
            // 
            this.tbmsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbmsg.Location = new System.Drawing.Point(0, 0);
            this.tbmsg.Multiline = true;
            this.tbmsg.Name = "tbmsg";
            this.tbmsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbmsg.Size = new System.Drawing.Size(855, 70);
            this.tbmsg.TabIndex = 0;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl,
            this.tssl2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 486);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(855, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssl
            // 
            this.tssl.Name = "tssl";
            this.tssl.Size = new System.Drawing.Size(20, 17);
            this.tssl.Text = "　";
            // 
            // tssl2
            // 
            this.tssl2.Name = "tssl2";
            this.tssl2.Size = new System.Drawing.Size(20, 17);
            this.tssl2.Text = "　";
            // 
            // fpyedit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(855, 508);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "fpyedit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "示例科技 - ivr语音编辑 www.ivrdemo.example";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private MenuStrip menuStrip1;
		private ToolStripMenuItem 系统ToolStripMenuItem;
		private ToolStripMenuItem 保存ToolStripMenuItem;
		private ToolStripMenuItem 编译ToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem 关闭ToolStripMenuItem;
		/// <summary>
		/// Word set filled by KeywordsInitialize; only the keys carry meaning, and every value is
		/// the string "1".
		/// </summary>
		private Hashtable keywords = new Hashtable();
        private ToolStripMenuItem 交换机函数ToolStripMenuItem;
		private ToolStripMenuItem 数据库ToolStripMenuItem;
        private ToolStripMenuItem 常用判断ToolStripMenuItem;
		private SplitContainer splitContainer1;
        private TextBox tbmsg;
        private ToolStripMenuItem 常用语法ToolStripMenuItem;
        private ToolStripMenuItem forToolStripMenuItem;
        private ToolStripMenuItem whereToolStripMenuItem;
        private ToolStripMenuItem ifToolStripMenuItem;
        private ToolStripMenuItem 注释ToolStripMenuItem;
        private ToolStripMenuItem 编辑ToolStripMenuItem;
        private ToolStripMenuItem 撤销ToolStripMenuItem;
        private ToolStripMenuItem 当前分机号ToolStripMenuItem;
        private SplitContainer splitContainer2;
        private ToolStripMenuItem 重做ToolStripMenuItem;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 剪切ToolStripMenuItem;
        private ToolStripMenuItem 粘贴ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem 刷新ToolStripMenuItem;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tssl;
        private ToolStripStatusLabel tssl2;
        private RichTextBox tbtemp;
        private ToolStripMenuItem 上班时间ToolStripMenuItem;
        private ToolStripMenuItem 新老客户ToolStripMenuItem;
        private ToolStripMenuItem 插入数据库ToolStripMenuItem;
        private ToolStripMenuItem 转座席ToolStripMenuItem;
        private ToolStripMenuItem 播放语音ToolStripMenuItem;
        private ToolStripMenuItem 挂机ToolStripMenuItem;
        private ToolStripMenuItem 查询空闲座席ToolStripMenuItem;
        private ToolStripMenuItem 开始录音ToolStripMenuItem;
        private ToolStripMenuItem 结束录音ToolStripMenuItem;
        private ToolStripMenuItem 简单插入ToolStripMenuItem;
        /// <summary>
        /// Main script editor; its text is what save() writes and what both compile items execute.
        /// </summary>
        private sqsRichEditBox tbcode;
        private ToolStripMenuItem 编译1000次ToolStripMenuItem;
        private ToolStripMenuItem 摘机ToolStripMenuItem;
        private ToolStripMenuItem 示闲示忙ToolStripMenuItem;
        private ToolStripMenuItem 发送信号音ToolStripMenuItem;

        /// <summary>
        /// A word located in the editor text: startindex is its offset, str its characters and
        /// length its count. getselfstr sets length from the trimmed str, so length can be shorter
        /// than the span it scanned.
        /// </summary>
        private class findstringclass
        {
            public int startindex;
            public string str;
            public int length;
        }

        #region 事件

        /// <summary>
        /// Key of the previous KeyUp in tbcode, used so that only the first of consecutive Enter
        /// presses starts a line pass.
        /// </summary>
        private Keys tbcodekey;
        /// <summary>
        /// KeyValue of the last KeyUp, shown in the status bar.
        /// </summary>
        private int keyvalue;
        #endregion

        #region 语法加亮

        private void KeywordsInitialize()
        {
            // The first group holds Python statement and operator words plus atprint, which the
            // starter script and the snippets call.
            keywords.Add("atprint", "1");
            keywords.Add("if", "1");
            keywords.Add("elif", "1");
            keywords.Add("else", "1");
            keywords.Add("while", "1");
            keywords.Add("do", "1");
            keywords.Add("for", "1");
            keywords.Add("class", "1");
            keywords.Add("def", "1");
            keywords.Add("try", "1");
            keywords.Add("pass", "1");
            keywords.Add("assert", "1");
            keywords.Add("yield", "1");
            keywords.Add("import", "1");
            keywords.Add("from", "1");
            keywords.Add("not", "1");
            keywords.Add("continue", "1");
            keywords.Add("and", "1");
            keywords.Add("except", "1");
            keywords.Add("or", "1");
            keywords.Add("return", "1");
            keywords.Add("break", "1");
            keywords.Add("del", "1");
            keywords.Add("exec", "1");
            keywords.Add("global", "1");
            keywords.Add("is", "1");
            keywords.Add("finally", "1");
            
            
            // The second group holds function names such as Play and Hangup that also appear in
            // the snippet menu items, followed by Python double-underscore method names.
            keywords.Add("Transter", "1");
            keywords.Add("Play", "1");
            keywords.Add("PlayFile", "1");
            keywords.Add("StopPlay", "1");
            keywords.Add("Hangup", "1");
            keywords.Add("Pickup", "1");
            keywords.Add("Clear", "1");
            keywords.Add("Idle", "1");
            keywords.Add("Record", "1");
            keywords.Add("StopRecord", "1");
            keywords.Add("GetInt", "1");
            keywords.Add("GetStr", "1");
            keywords.Add("SetInt", "1");
            keywords.Add("SetStr", "1");
            keywords.Add("__new__", "1");
            keywords.Add("__init__", "1");
            keywords.Add("__cmp__", "1");
            keywords.Add("__pos__", "1");
            keywords.Add("__neg__", "1");
            keywords.Add("__invert__", "1");
            keywords.Add("__index__", "1");
            keywords.Add("__nonzero__", "1");
            keywords.Add("__getattr__", "1");
            keywords.Add("__setattr__", "1");
            keywords.Add("__delattr__", "1");
            keywords.Add("__getattribute__", "1");
            keywords.Add("__getitem__", "1");
            keywords.Add("__setitem__", "1");
            keywords.Add("__delitem__", "1");
            keywords.Add("__iter__", "1");
            keywords.Add("__contains__", "1");
            keywords.Add("__concat__", "1");
            keywords.Add("__call__", "1");
            keywords.Add("__enter__", "1");
            keywords.Add("__exit__", "1");
            keywords.Add("__getstate__", "1");
            keywords.Add("__setstate__", "1");
        }

        private void RichHighlight(RichTextBox tb, findstringclass fsc)
        {
			return;    
        }

	    public void RichHighlight(RichTextBox tbcode, int start,bool all)
		{
			return;
		}
        /// <summary>
        /// True only for ASCII letters and digits: each pair of tests excludes one range, A–Z, a–z
        /// or 0–9, and a character outside all three returns false. Underscore, punctuation,
        /// whitespace and any non-ASCII character such as Chinese text count as separators, so
        /// __init__ splits into words at its underscores.
        /// </summary>
        private bool isvchar(char c)
        {
            if ((((c <= '@') || (c >= '[')) && ((c <= '`') || (c >= '{'))) && ((c <= '/') || (c >= ':')))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the nearest whole word to the left when index sits just after a separator. Returns
        /// null when text[index-1] is a letter or digit, when no word ends within about 80
        /// characters, or on any exception, such as index 0 reading text[-1].
        /// </summary>
        private findstringclass getbeforstr(string text, int index)
        {
            try
            {
                if (this.isvchar(text[index - 1]))
                {
                    return null;
                }
                bool flag = false;
                int length = 0;
                // The scan stops at i > 0, so position 0 is never examined and a word that begins
                // the text is never returned. Example: with "x ab c" and index 5, the space at 4
                // is skipped, b and a are counted, and the space at 1 returns startindex 2 with
                // str "ab".
                for (int i = index - 1; i > 0; i--)
                {
                    if (this.isvchar(text[i]))
                    {
                        flag = true;
                        length++;
                    }
                    else if (flag)
                    {
                        return new findstringclass { startindex = i + 1, str = text.Substring(i + 1, length), length = length };
                    }
                    // Gives up once the scan is more than 80 characters behind index.
                    if ((index - i) > 80)
                    {
                        return null;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Mirror of getbeforstr to the right: from a separator at index-1, it skips further
        /// separators and returns the first word starting at or after index.
        /// </summary>
        private findstringclass getafterstr(string text, int index)
        {
            try
            {
                if (this.isvchar(text[index - 1]))
                {
                    return null;
                }
                bool flag = false;
                int length = 0;
                int i;
                for (i = index; i < text.Length; i++)
                {
                    if (this.isvchar(text[i]))
                    {
                        flag = true;
                        length++;
                    }
                    else if (flag)
                    {
                        return new findstringclass { startindex = i - length, str = text.Substring(i - length, length), length = length };
                    }
                    // Gives up once the scan is more than 80 characters past index.
                    if ((i - index) > 80)
                    {
                        return null;
                    }
                }
                // The loop ran off the end of text, so the word reaching the end is returned; for
                // "a b" with index 2 that is startindex 2, str "b". If no letter or digit followed
                // index, length is 0 and the result is an empty word at text.Length rather than
                // null.
                if (i == text.Length)
                {
                    return new findstringclass { startindex = i - length, str = text.Substring(i - length, length), length = length };
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the word the caret is inside, and only when neither neighbour lookup found a
        /// word.
        /// </summary>
        private findstringclass getselfstr(string text, int index)
        {
            try
            {
                if (this.getbeforstr(text, index) != null)
                {
                    return null;
                }
                if (this.getafterstr(text, index) != null)
                {
                    return null;
                }
                // Index 0 has no character before it, so there is no word to be inside.
                if (index < 1)
                {
                    return null;
                }
                int length = 0;
                int num2 = index - 1;
                // Walks left over the word. More than 60 steps, or reaching position 0, returns
                // null, so a word starting at position 0 or 1 is not reported.
                while (this.isvchar(text[num2]))
                {
                    num2--;
                    if (((index - num2) > 60) || (num2 < 1))
                    {
                        return null;
                    }
                }
                // Steps back onto the first character of the word.
                num2++;
                // Counts word characters forward; the loop also stops once it reaches the
                // next-to-last position of text, more than 80 characters return null.
                while (this.isvchar(text[num2 + length]))
                {
                    length++;
                    if (length > 80)
                    {
                        return null;
                    }
                    if ((num2 + length) >= (text.Length - 1))
                    {
                        break;
                    }
                }
                // One extra character is taken past the word, and Trim strips it when it is a
                // space or listed punctuation; a following quote or non-ASCII character is not in
                // the list and stays in str. Example: with "x abc d" and index 5, the walk-back
                // stops at the space at 2, giving start 3 and count 3, and "abc " trims to "abc"
                // with length 3.
                length++;
                findstringclass fsc = new findstringclass { startindex = num2, str = text.Substring(num2, length).Trim(" )({}[]+_=-*/\\\n\r:.,?!$%@".ToCharArray()) };
                fsc.length = fsc.str.Length;
                return fsc;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// With all set, the whole box goes to the int overload from offset 0. Otherwise up to
        /// three words around start (before a separator, after it, and the one the caret is inside)
        /// are collected, and each non-null one goes to the word overload.
        /// </summary>
        private void RichColor(RichTextBox tb, int start, bool all)
        {
            if (all)
            {
                this.RichHighlight(tb, 0,true);
                return;
            }
            findstringclass beforstr = this.getbeforstr(tb.Text, start);
            findstringclass afterstr = this.getafterstr(tb.Text, start);
            findstringclass selfstr = this.getselfstr(tb.Text, start);
            if (beforstr != null)
            {
                this.RichHighlight(tb, beforstr);
            }
            if (afterstr != null)
            {
                this.RichHighlight(tb, afterstr);
            }
            if (selfstr != null)
            {
                this.RichHighlight(tb, selfstr);
            }
        }
        #endregion

        private void tbcode_KeyUp(object sender, KeyEventArgs e)
        {
            int index;
            // Reacts only when nothing is selected.
            if (tbcode.SelectedText.Length <= 0)
            {
                // Enter starts a pass only if the previous key was not also Enter, so several
                // Enters in a row give a single pass. The line index, not a character offset, is
                // passed as start.
                if ((e.KeyCode == Keys.Return) && (this.tbcodekey != Keys.Return))
                {
                    // The box is hidden during the pass and focus is restored afterwards, because
                    // hiding the focused control takes focus away from it.
                    tbcode.Visible = false;
                    index = tbcode.GetLineFromCharIndex(tbcode.SelectionStart);
                    this.RichHighlight(tbcode, index,false);
                    tbcode.Visible = true;
                    tbcode.Focus();
                }
                else if ((((e.KeyValue > 0x40) && (e.KeyValue < 0x5b)) || (e.KeyCode == Keys.Delete)) || ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Space)))
                {
                    // Letter keys (KeyValue 0x41–0x5A, A–Z), Delete, Backspace and Space
                    // re-examine the words around the caret; digit and punctuation keys do not.
                    RichColor(tbcode, tbcode.SelectionStart, false);
                }
            }
            // Stored after the checks above, so the next KeyUp compares against this key.
            this.tbcodekey = e.KeyCode;
            this.keyvalue = e.KeyValue;
            tbcode.GetCharIndexFromPosition(new Point(10, 10));
            string str = (1 + tbcode.GetLineFromCharIndex(tbcode.SelectionStart)).ToString();
            string str2 = (1 + (tbcode.SelectionStart - tbcode.GetFirstCharIndexFromLine((1 + tbcode.GetLineFromCharIndex(tbcode.SelectionStart)) - 1))).ToString();
            this.tssl.Text = "行值=" + str + "; 列值=" + str2 + ";   keyvalue=" + this.keyvalue.ToString();
        }

        /// <summary>
        /// Same line and column readout as KeyUp, with the raw caret offset in place of the key
        /// value.
        /// </summary>
        private void tbcode_MouseUp(object sender, MouseEventArgs e)
        {
            tbcode.GetCharIndexFromPosition(new Point(10, 10));
            string str = (1 + tbcode.GetLineFromCharIndex(tbcode.SelectionStart)).ToString();
            string str2 = (1 + (tbcode.SelectionStart - tbcode.GetFirstCharIndexFromLine((1 + tbcode.GetLineFromCharIndex(tbcode.SelectionStart)) - 1))).ToString();
            this.tssl.Text = "行值=" + str + "; 列值=" + str2 + ";  index=" + tbcode.SelectionStart;
        }

        private void tbtemp_TextChanged(object sender, EventArgs e)
        {
            // Every change to the snippet pane, including each menu item replacing its text,
            // passes the whole pane to RichHighlight.
            this.RichHighlight(tbtemp, 0,true);
        }
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            save();            
        }

        /// <summary>
        /// Saves first so the file matches the editor, then runs the editor text through ExecuteEX
        /// under flowname with a fresh CHAll, and shows the returned text in the bottom box.
        /// </summary>
        private void 编译ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            tbmsg.Text = "";
            save();
            this.Cursor = Cursors.WaitCursor;
            tbcode.Cursor = Cursors.WaitCursor;
            try
            {
                tbmsg.Text = cti.qsPython.ExecuteEX(this.flowname, tbcode.Text, new CHAll());
            }
            catch (Exception ex)
            {
                // Errors only produce a message box; Config.configCheck and the cursor reset still
                // run afterwards.
                MessageBox.Show(ex.Message);
            }
            Config.configCheck();         
            this.Cursor = Cursors.Default;
            tbcode.Cursor = Cursors.Default;
        }

        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void forToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each snippet item replaces tbtemp's text rather than appending to it, so only the
            // last chosen snippet is shown.
            this.tbtemp.Text = "x=[1,2,3]"+ern+"for i in x:"+ern+"    atprint(i)";
        } 

        private void 撤销ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tbcode.Undo();
        }

        private void whereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "w=0"+ern+"while w<10:"+ern+"    w+=1"+ern+"    atprint(w)";
        }

        private void 注释ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''这里填写注释内容'''"+ern;
        }

        private void ifToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "a,b=2,1"+ern+"if a>b:"+ern+"    atprint('a大于b')\r\nelif a==b:"+ern+"    atprint('a等于b')"+ern+"else:"+ern+"    atprint('a小于b')";
        }

        private void 当前分机号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''分机号'''"+ern+"Info.linenumber"+ern+ern+"'''外线号'''"+ern+"Info.outCode"+ern+ern+"'''号码'''"+ern+"Info.CalledId"+ern+ern+"'''通道号'''"+ern+"Info.chindex";
        }

        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // Full pass over tbcode from offset 0, with the same hide-and-refocus steps as the
            // Enter handler.
            tbcode.Visible = false;
            tbcode.GetLineFromCharIndex(tbcode.SelectionStart);
            this.RichHighlight(tbcode, 0, true);
            tbcode.Visible = true;
            tbcode.Focus();
        }

        private void 转座席ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''转分机或组号'''" + ern + "Transter(Info.chindex, \"200\")" + ern + ern +ern+ "'''转外线号码'''" + ern + "TransterOut(Info.chindex, \"18912345678\")" + ern;
        }

        private void 播放语音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''播放语音'''" + ern + "Play(Info.chindex, \"a\")" + ern + ern;  
        }

        private void 挂机ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''挂机'''" + ern + "Hangup(Info.chindex)" + ern + ern+ "'''清理通道状态'''" + ern + "Clear(Info.chindex)" + ern + ern;  
        }

        private void 查询空闲座席ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''查询空闲座席,参数是组号,指查询某个组的空闲座席'''" + ern + "Idle(\"200\")" + ern + ern;  
        }

        private void 开始录音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''开始录音'''" + ern + "Record(Info.chindex, \"文件名\")" + ern + ern;  
        }

        private void 结束录音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''结束录音'''" + ern + "StopRecord(Info.chindex, \"文件名\")" + ern + ern;  
        }

        /// <summary>
        /// Benchmark: runs the editor text 1000 times through Execute under the fixed flow name
        /// "aaa", reusing one CHAll. It reports the difference of two DateTimeToUTC readings
        /// together with the loop count.
        /// </summary>
        private void 编译1000次ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tbmsg.Text = "";
            save();
            this.Cursor = Cursors.WaitCursor;
            tbcode.Cursor = Cursors.WaitCursor;
            try
            {
                double beginTime = qs.com.Fun.DateTimeToUTC(DateTime.Now);
                int i=0;
                CHAll ch = new CHAll();
                // i reads 1000 when every run completes; if any run throws, only the error message
                // is shown and the timing is skipped.
                for (i = 0; i < 1000; i++)
                {
                    seltetor.cti.qsPython.Execute("aaa",tbcode.Text, ch);
                }

                double endTime = qs.com.Fun.DateTimeToUTC(DateTime.Now);
                double dt = endTime - beginTime;
                MessageBox.Show("dt = " + dt.ToString() + "  ;  i="+ i.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            this.Cursor = Cursors.Default;
            tbcode.Cursor = Cursors.Default;
        }

        private void 摘机ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''摘机'''" + ern + "Pickup(Info.chindex)" + ern + ern;  
        }

        private void 示闲示忙ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tbtemp.Text = "'''示闲'''" + ern + "SetDnd(Info.chindex,0)" + ern + ern + "'''示忙'''" + ern + "SetDnd(Info.chindex,1)" + ern + ern; 
        }

        private void 发送信号音ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Lists SendTone with codes 0 to 4, each preceded by a docstring line naming the tone
            // that code sends.
            this.tbtemp.Text = "'''发送拨号音'''" + ern + "SendTone(Info.chindex,0)" + ern + ern + "'''发送忙音'''" + ern + "SendTone(Info.chindex,1)" + ern + ern + "'''发送回铃音'''" + ern + "SendTone(Info.chindex,2)" + ern + ern
                + "'''发送催挂音'''" + ern + "SendTone(Info.chindex,3)" + ern + ern + "'''停止发送铃音'''" + ern + "SendTone(Info.chindex,4)" + ern + ern;
        }		

	}
}
