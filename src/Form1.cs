/*
 * The main console window. When it is first shown it runs the keygo check, and only if keygo.board
 * is set does it create and start the CTI layer once, check the configuration, and start the
 * database, billing and web-server services. The 500 ms timer1 then calls refurbishviewlist on
 * every tick. That redraws the channel rows whose isupdate flag is set, fills the detail text
 * boxes through refurbishchannelinfo and showchannelinfo, and appends pending log text. Each list
 * row index is also the channel index, so every button handler sends getviewindex() straight to
 * the channel APIs. Closing asks the user to confirm, then shuts the services down.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using shapi;
using seltetor.common;
using seltetor.pub;
using seltetor.cti;
using System.Reflection;
using System.Xml.Serialization;

namespace seltetor
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Shared buffer for showchannelinfo, emptied at the start of each call by setting Length
        /// to 0.
        /// </summary>
        private StringBuilder scinfosb = new StringBuilder();
        /// <summary>
        /// Whitelist of CHAll field names shown in the detail boxes. Each name sits between commas,
        /// so IndexOf(",name,") matches only whole names. The leading ",," puts every match at
        /// index 1 or later, so the &gt; 0 test passes for each listed name.
        /// </summary>
        private string scinfostr = ",,chindex,chtype,thindex,cfgtype,linenumber,chstate,DTMF,CalledId,flag,timelen,user,voltage,info,groupname,connectCh,transferCh,flashflag,flashDTMF,controltype,softstate,grpCh,outCode,ringTime,startTime,bPlay,bRecord,bRing,bTone,EventType,IvrResult,IvrButton,chnum,PciSerialNo,";
        /// <summary>
        /// Set in Form1_Shown only when keygo.board is true. Otherwise it stays null.
        /// </summary>
        public QsCti qscti;


        private void Form1_Shown(object sender, EventArgs e)
        {

            // Any startup exception shows its full text and calls Close. That close still goes
            // through Form1_FormClosing, so the user is asked to confirm it.
            try
            {
                keygo.init();
                // Without keygo.board, no CTI, database, billing or web server is started. The
                // timer still ticks against whatever CHAll holds.
                if (keygo.board)
                {
                    // The null check creates and starts QsCti at most once for this form.
                    if (qscti == null)
                    {
                        qscti = new QsCti();
                        qscti.StartCti();
                        Config.configCheck();
                    }
                    qsDB.init();
                    qsBilling.init();
                    qsWebServer.start();
                }
                // No row is selected at startup, so autodial, flash and reset stay disabled here.
                resetbuttonstate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Close();
                return;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            refurbishviewlist(false);
        }

        /// <summary>
        /// With force true, every row is rewritten. Otherwise only channels flagged isupdate, or
        /// whose talk time changed, are rewritten.
        /// </summary>
        private void refurbishviewlist(bool force)
        {
            refurbishchannelinfo(force);
            int i = 0;
            // The list is rebuilt whenever its row count differs from CHAll.chnum. For example,
            // with 8 channels and an empty list, 8 placeholder rows are made. Each splits into 9
            // fields to match the 9 columns, and each row is flagged isupdate so the loop below
            // fills it in on the same tick.
            if (listView1.Items.Count != CHAll.chnum)
            {
                listView1.Items.Clear();
                for (i = 0; i < CHAll.chnum; i++)
                {
                    String t = i.ToString() + ":" + CHAll.ch[i].chtype + ",0," + CHAll.toCn(CHAll.ch[i].chstate) + ",0,0,0,0,0,0";
                    ListViewItem l1 = new ListViewItem(t.Split(",".ToCharArray()));
                    listView1.Items.Add(l1);
                    CHAll.ch[i].isupdate = true;
                }
            }
            // Row i always shows channel i, which the button handlers rely on.
            for (i = 0; i < CHAll.chnum; i++)
            {
                // 时长: seconds since the answer while the line talks, else 0; a change redraws the row.
                int timelen = CHAll.ch[i].chstate == ChState.S_CALL_TALKING && CHAll.ch[i].startTime != DateTime.MinValue ? (int)(DateTime.Now - CHAll.ch[i].startTime).TotalSeconds : 0;
                // While a call is talking, timelen grows each second, so that row is redrawn on
                // about every second 500 ms tick.
                if (timelen != CHAll.ch[i].timelen) { CHAll.ch[i].timelen = timelen; CHAll.ch[i].isupdate = true; }
                if (CHAll.ch[i].isupdate || force)
                {
                    listView1.Items[i].SubItems[1].Text = CHAll.ch[i].linenumber;
                    if (CHAll.ch[i].chtype == EChType.坐席通道)
                        listView1.Items[i].SubItems[2].Text = CHAll.toCn(CHAll.ch[i].chstate) + "[" + (CHAll.ch[i].extdnd==EExtDND.忙1?"示忙":"示闲")+"]";
                    else
                        listView1.Items[i].SubItems[2].Text = CHAll.toCn(CHAll.ch[i].chstate);
                    listView1.Items[i].SubItems[5].Text = CHAll.ch[i].DTMF + "/" + CHAll.ch[i].CalledId;
                    // The voltage is read from the board only when the row is redrawn, not on
                    // every tick.
                    listView1.Items[i].SubItems[3].Text = QsCti.GetVoltage(i).ToString();
                    listView1.Items[i].SubItems[4].Text = CHAll.ch[i].flag.ToString();
                    listView1.Items[i].SubItems[6].Text = CHAll.ch[i].timelen.ToString();
                    listView1.Items[i].SubItems[7].Text = CHAll.ch[i].user;
                    // Channels that are unavailable, offline or idle show an empty remark.
                    if (CHAll.ch[i].chstate == ChState.S_CALL_UNAVAILABLE || CHAll.ch[i].chstate == ChState.S_CALL_STANDBY || CHAll.ch[i].chstate == ChState.S_CALL_OFFLINE)
                    {
                        listView1.Items[i].SubItems[8].Text = "";
                    }
                    else
                        listView1.Items[i].SubItems[8].Text = CHAll.ch[i].tostr();
                    CHAll.ch[i].isupdate = false;
                }
            }
            // Keeps the two monitor spinners within channel indexes. For example, 8 channels give
            // a maximum of 7.
            tml1.Maximum = tml2.Maximum = CHAll.chnum-1;
            // Drains the log text queued since the last tick.
            String sdout = CShowLog.getmsg();
            if (sdout.Length > 0)
            {
                textBox1.AppendText(sdout);
                // Once the box holds more than 1,024,000 characters, the first 800,000 are
                // dropped, which keeps the newest 224,000 or so.
                if (textBox1.TextLength > 1024000)
                    textBox1.Text = textBox1.Text.Substring(800000);
            }
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // All four shutdown calls share one try block, so an exception logs at level 必须4 and
            // skips the calls after it.
            try
            {
                this.Text = "正在关闭......";
                this.Cursor = Cursors.WaitCursor;
                CShowLog.clear();
                qsTask.uninit();
                qsBilling.uninit();
                qsDB.uninit();
                qsWebServer.stop();
            }
            catch (Exception e1)
            {
                CShowLog.msg("关闭错误"+e1.ToString(),EConfigLogLevel.必须4);   
            }

        }

        private void 设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The settings dialog needs keygo.board. After the dialog closes, whatever its result,
            // the trunk list is sorted, saved, and pushed to the channels through
            // CHAll.updateConfig.
            if (!keygo.board) { MessageBox.Show("授权不正确,请将正确的授权文件(key.at)拷贝到程序安装目录"); return; }
            using (set.fset fs = new set.fset()) fs.ShowDialog();
            Program.config.trunc.outSort();
            Config.save(Program.config);
            CHAll.updateConfig();
        }

        private void 配置另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes the current Program.config to the chosen file. The default save location is
            // not changed.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                String fn = saveFileDialog1.FileName;
                Config.save(Program.config,fn);
            }

        }

        private void 读取配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                String fn = openFileDialog1.FileName;
                // Program.config is replaced only when Config.read returns an object. Unlike the
                // settings menu, this path does not call Config.save or CHAll.updateConfig.
                Config cfg = Config.read(fn);
                if (cfg == null)
                {
                    MessageBox.Show("读取文件错误");
                    return;
                }
                Program.config = cfg;
            }
        }

        private void 计划任务ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            using (FormTask FT = new FormTask()) FT.ShowDialog();

        }
        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click shows the selected row index, which is also its channel number.
            if (e.Button == MouseButtons.Right)
            {
                MessageBox.Show(listView1.SelectedItems[0].Index.ToString());
            }

        }

        /// <summary>
        /// Returns the selected row, which is the channel index, or -1 if nothing is selected.
        /// MultiSelect is off, so at most one row can be selected.
        /// </summary>
        private int getviewindex()
        {
            if (listView1.SelectedItems.Count > 0)
            {
                return listView1.SelectedItems[0].Index;
            }
            else
                return -1;
        }
        /// <summary>
        /// Enables the general buttons, then enables autodial, flash and reset by channel. A trunk
        /// (中继) channel enables reset, a channel with flashflag false enables flash, and a seat
        /// (座席) channel enables both autodial and reset.
        /// </summary>
        private void resetbuttonstate()
        {
            bmchcon.Enabled=bmchstop.Enabled=bmlisten.Enabled=bmlistenstop.Enabled=true;
            bmpending.Enabled = bmpickup.Enabled = bmplay.Enabled = bmrecord.Enabled = bmrecordstop.Enabled = true;
            bmautodial.Enabled = bmflash.Enabled = bmreset.Enabled = false;   // the checks below enable them
            bmsenddtmf.Enabled = bmstopplay.Enabled = true;
            tm1.Enabled = tm2.Enabled = tm3.Enabled = tm4.Enabled = true;
            int index =getviewindex();
            if (index >= 0)
            {
                CHAll ch = CHAll.ch[index];
                if (ch.cfgtype == EConfigChType.中继) {
                    bmreset.Enabled = true;
                }
                if (!ch.flashflag)
                {
                      bmflash.Enabled=true;
                }

                if (ch.cfgtype==EConfigChType.座席)
                {
                    bmautodial.Enabled = true;
                    bmreset.Enabled = true;
                }
            }

        }
        /// <summary>
        /// tm1 shows the selected channel. tm2 shows its connectCh peer, or is cleared when
        /// connectCh is negative. tm3 and tm4 show the channels chosen in the tml1 and tml2
        /// spinners, whatever the selection.
        /// </summary>
        private void refurbishchannelinfo(bool force)
        {
            int index = getviewindex();
            if (index >= 0)
            {
                CHAll ch1 = CHAll.ch[index];
                showchannelinfo(ch1, tm1);
                if (CHAll.ch[index].connectCh >= 0)
                {
                    int conch = CHAll.ch[index].connectCh;
                    CHAll ch2 = CHAll.ch[conch];
                    showchannelinfo(ch2, tm2);
                }
                else
                    tm2.Text = "";
            }

            // A spinner value outside CHAll.ch throws. The exception is swallowed, so that box
            // keeps its previous text.
            try
            {
                CHAll ch3 = CHAll.ch[(int)tml1.Value];
                showchannelinfo(ch3, tm3);
            }
            catch
            {
            }
            try
            {
                CHAll ch4 = CHAll.ch[(int)tml2.Value];
                showchannelinfo(ch4, tm4);
            }
            catch
            {
            }

        }
        private void showchannelinfo(CHAll c, TextBox tb)
        {
            // Reads every public field by reflection and keeps only the names in scinfostr. A null
            // field prints as "NULL".
            FieldInfo[] fd = c.GetType().GetFields();
            scinfosb.Length = 0;
            foreach (FieldInfo f in fd)
            {
                if (scinfostr.IndexOf("," + f.Name + ",") > 0)
                {
                    if (f.GetValue(c) != null)
                        scinfosb.Append(f.Name).Append(" = ").Append(f.GetValue(c).ToString()).Append("\r\n");
                    else
                        scinfosb.Append(f.Name).Append(" = NULL \r\n");
                }

            }
            tb.Text = scinfosb.ToString();

        }

        private void bmreset_Click(object sender, EventArgs e)
        {
            int index = getviewindex();
            if (index >= 0)
            {
                // Logs at debug level, then hands the channel to qsPbx.clearChState.
                CShowLog.msg("通道:" + index.ToString() + "; bmreset", EConfigLogLevel.调试1);
                qsPbx.clearChState(index);
            }
        }
        private void bmplay_Click(object sender, EventArgs e)
        {
            int index = getviewindex();
            if (index >= 0)
            {
                // Plays the "transfailed" prompt on the selected channel.
                qsPyCtiFun.funPlay(index,"transfailed");
            }
        }

        private void bmautodial_Click(object sender, EventArgs e)
        {
            int index = getviewindex();
            if (index >= 0)
            {
                CHAll ch = CHAll.ch[index];
                // Works only when the seat is off-hook (S_CALL_PICKUPED). It stops the tone, sends
                // ring with the entered number, then starts the call through qsUser.extcallout
                // with "#" and that number.
                if(ch.chstate ==ChState.S_CALL_PICKUPED){
                    QsCti.StopSendTone(index);
                    QsCti.SendRing(index, tmcalltel.Text);
                    qsUser.extcallout(ch,"#",tmcalltel.Text);
                }
                else MessageBox.Show("请先摘机");
            }

        }

        private void listView1_Click(object sender, EventArgs e)
        {
            // Updates the button states first, then forces the detail boxes to refresh for the new
            // selection.
            resetbuttonstate();
            refurbishchannelinfo(true);
        }

        private void cmdebug_Click(object sender, EventArgs e) {
            // Unchecking the debug menu item collapses the right-hand tab panel.
            splitContainer1.Panel2Collapsed = !cmdebug.Checked;
        }

        private void cmrefurbish_Click(object sender, EventArgs e) {
            refurbishviewlist(true);
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void cmexit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            // Any answer other than OK cancels the close. This covers the Exit menu and the
            // window's close button as well.
            if (MessageBox.Show("确定关闭吗?", "请确认", MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK) {
                e.Cancel = true;
            }
        }

        private void cmcal_Click(object sender, EventArgs e) {
            System.Diagnostics.Process.Start("calc.exe");  
        }

        private void cmeditor_Click(object sender, EventArgs e) {
            System.Diagnostics.Process.Start("notepad.exe");
        }

        private void cmabout_Click(object sender, EventArgs e) {
            MessageBox.Show("奇胜系列软件 - 三汇板卡交换系统\r\nwww.vendor.example\r\n版权所有 Copyright© 2014-2015 示例市示例科技有限公司");
        }

        private void cmhelp_Click(object sender, EventArgs e) {
            // Opens the vendor site through the shell's default handler.
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        private void cmoperator_Click(object sender, EventArgs e) {

        }


        private void cmlogin_Click(object sender, EventArgs e) {

        }



        

        private void button1_Click(object sender, EventArgs e) {
            int index = getviewindex();
            if (index >= 0) {
                // Speaks the text in textBox2 on the selected channel, using the row index as the
                // channel number.
                SsmApi.PlayText(index, textBox2.Text);
            }
        }



        private void bmstopplay_Click(object sender, EventArgs e) {
            int index = getviewindex();
            if (index >= 0) {
                // Stops whatever is playing on the selected channel.
                SsmApi.SsmStopPlay(index);

            }
        }




    }
}
