using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using seltetor.set;

namespace seltetor
{
    /// <summary>
    /// Saved and loaded whole with BinaryFormatter, so every type reachable from these fields must
    /// also be serializable. Renaming or removing a field changes how existing config.ryc files
    /// read back.
    /// </summary>
    [Serializable()]
    public class Config
    {
        public Config()
        { }

        public ConfigRecord record = new ConfigRecord();

        public ConfigUser user = new ConfigUser();

        public ConfigTrunc trunc = new ConfigTrunc();

        public ConfigIvr ivr = new ConfigIvr();

        public ConfigBilling billing = new ConfigBilling();

        public ConfigServerSocket serverSocket = new ConfigServerSocket();

        // 数据库地址
        private string dbIp = "127.0.0.1";
        public string DbIp
        {
            get
            {
                // A null here, whether assigned or read from a file, falls back to the local
                // address instead of reaching callers.
                if (dbIp == null) return "127.0.0.1";
                return dbIp;
            }
            set { this.dbIp = value; }
        }

        // 数据库端口
        private int dbPort = 3306;
        public int DbPort
        {
            get { return dbPort; }
            set { this.dbPort = value; }
        }

        // 是否需要添加BLACK
        private bool dbBlack = false;
        public bool DbBlack
        {
            get { return dbBlack; }
            set { this.dbBlack = value; }
        }

        // 后台地址
        private string bIp = "127.0.0.1";
        public string BIp
        {
            get
            {
                if (bIp == null) return "127.0.0.1";
                return bIp;
            }
            set { this.bIp = value; }
        }

        // 后台端口
        private int bPort = 5500;
        public int BPort
        {
            get { return bPort; }
            set { this.bPort = value; }
        }

        private bool autoStart = false;
        public bool AutoStart
        {
            get { return autoStart; }
            set { this.autoStart = value; }
        }

        // WriteLevel 屏幕记录等级
        private EConfigLogLevel loglevel = EConfigLogLevel.调试1;
        public EConfigLogLevel Loglevel
        {
            get { return loglevel; }
            set { this.loglevel = value; }
        }

        // AnalogSecond 模拟通话 多久接通
        private int analogSecond = 0;
        public int AnalogSecond
        {
            get { return analogSecond; }
            set { this.analogSecond = value; }
        }

        // RingSecond 应答后 自动接通时间
        private int ringSecond = 0;
        public int RingSecond
        {
            get { return ringSecond; }
            set { this.ringSecond = value; }
        }

        #region 基础功能调用
        public static Config read()
        {
            return cread(Application.StartupPath + "\\config.ryc");
        }

        public static Config read(string filename)
        {
            return cread(filename);
        }

        /// <summary>
        /// There are three outcomes. If the file could not be opened, a fresh default Config is
        /// returned. If it opened but could not be deserialized, null is returned. Otherwise the
        /// loaded Config is returned. Errors only show a message box, so callers must handle null.
        /// </summary>
        private static Config cread(string filename)
        {
            try
            {
                Stream Stream = File.Open(filename, FileMode.Open);
                BinaryFormatter bFormatter = new BinaryFormatter();
                Config config = null;
                try
                {
                    config = (Config)bFormatter.Deserialize(Stream);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }
                Stream.Close();
                return config;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return new Config();
            }
        }

        public static void save(Config config)
        {
            csave(config, Application.StartupPath + "\\config.ryc");
        }
        public static void save(Config config, string filename)
        {
            csave(config, filename);
        }

        private static void csave(Config config, string filename)
        {
            // FileMode.Create truncates an existing file, so the previous settings are replaced by
            // whatever Serialize writes.
            Stream Stream = File.Open(filename, FileMode.Create);
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(Stream, config);
            Stream.Close();
        }
        #endregion

        #region Button点击事件
        /// <summary>
        /// The button text selects the action, and each action expects a different Tag. "&lt;&lt;"
        /// and "&gt;&gt;" expect a CEditListControl and "流程编辑" expects a CEditControl. Any other
        /// button expects a ListBox whose own Tag is a CEditControl. The early returns keep the
        /// first three from reaching the ListBox cast.
        /// </summary>
        static public void listBoxFunClick(object sender)
        {
            Button bn = (Button)sender;
            string name = bn.Text;
            if (name.Equals("<<"))
            {
                CEditListControl clc = (CEditListControl)bn.Tag;
                // Walks the selection from the last index down, so a removal does not shift
                // selected items still to be removed. The model list and lb2 must share order. The
                // model entry goes first because removing the lb2 item changes SelectedIndices.
                for (int i = clc.lb2.SelectedItems.Count - 1; i >= 0; i--)
                {
                    if (clc.cec.name.Equals("UserChList"))
                    {
                        ((ConfigUserGroup)clc.cec.o).UserChList.RemoveAt(clc.lb2.SelectedIndices[i]);
                    }
                    if (clc.cec.name.Equals("TruncChList"))
                    {
                        ((ConfigTruncGroup)clc.cec.o).TruncChList.RemoveAt(clc.lb2.SelectedIndices[i]);
                    }
                    clc.lb2.Items.RemoveAt(clc.lb2.SelectedIndices[i]);
                }
                clc.lb2.SelectedIndex = -1;
                return;
            }
            if (name.Equals(">>"))
            {
                CEditListControl clc = (CEditListControl)bn.Tag;
                // Copies in selection order and leaves lb1 unchanged apart from clearing its
                // selection.
                for (int i = 0; i < clc.lb1.SelectedItems.Count; i++)
                {
                    if (clc.cec.name.Equals("UserChList"))
                    {
                        ConfigUserCh auc = ConfigUserCh.getUserCh(clc.lb1.SelectedItems[i].ToString());
                        if (auc != null)
                        {
                            ((ConfigUserGroup)clc.cec.o).UserChList.Add(auc);
                        }
                    }
                    if (clc.cec.name.Equals("TruncChList"))
                    {
                        ConfigTruncCh atc = ConfigTruncCh.getTruncCh(clc.lb1.SelectedItems[i].ToString());
                        if (atc != null)
                        {
                            ((ConfigTruncGroup)clc.cec.o).TruncChList.Add(atc);
                        }
                    }
                    clc.lb2.Items.Add(clc.lb1.SelectedItems[i]);
                }
                clc.lb1.SelectedIndex = -1;
                return;
            }
            if (name.Equals("流程编辑"))
            {
                CEditControl cec = (CEditControl)bn.Tag;
                string se = cec.value.ToString();
                fpyedit fte = new fpyedit();
                fte.set(se);
                fte.ShowDialog();
                return;
            }
            ListBox lb = (ListBox)bn.Tag;
            int index = lb.SelectedIndex;
            CEditControl cec2 = (CEditControl)lb.Tag;
            string cename = cec2.name;

            if (name.Equals("添加"))
            {
                if (cename.Equals("UserGroupList") || cename.Equals("OutRouteList") || cename.Equals("InRouteList") || cename.Equals("TruncGroupList") || cename.Equals("IvrList"))
                {
                    System.Collections.ArrayList al = (System.Collections.ArrayList)cec2.value;
                    object o = null;
                    // Numbering is one past the current count, e.g. with two user groups the new
                    // title is "新组3". Titles are not checked against existing ones, so deleting
                    // and adding again can repeat one.
                    int size = al.Count + 1;
                    string title = "";
                    if (cename.Equals("UserGroupList"))
                    {
                        title = "新组" + size.ToString();
                        o = new ConfigUserGroup(title);
                    }
                    if (cename.Equals("OutRouteList"))
                    {
                        title = size.ToString();
                        o = new ConfigOutRoute(title);
                    }
                    if (cename.Equals("InRouteList"))
                    {
                        // The count is appended as text, e.g. size 3 gives "0101234503".
                        title = "010123450" + size.ToString();
                        o = new ConfigInRoute(title);
                    }
                    if (cename.Equals("TruncGroupList"))
                    {
                        title = "010123450" + size.ToString();
                        o = new ConfigTruncGroup(title);
                    }
                    if (cename.Equals("IvrList"))
                    {
                        title = "新流程" + size.ToString();
                        o = new ConfigIvrFile(title);
                    }
                    al.Add(o);
                    lb.Items.Add(title);
                }
                else
                {
                    MessageBox.Show("不支持此方法");
                }
            }
            if (name.Equals("设置"))
            {
                // Needs a selected row; with index -1 nothing happens.
                if ((cename.Equals("UserGroupList") || cename.Equals("OutRouteList") || cename.Equals("InRouteList") || cename.Equals("TruncGroupList") || cename.Equals("IvrList")) && index >= 0)
                {
                    System.Collections.ArrayList al = (System.Collections.ArrayList)cec2.value;
                    object o = al[index];
                    fdialog fd = new fdialog();
                    fd.buildControl(o);
                    fd.ShowDialog();
                    // Reads the object's text again after the dialog closes so the list shows its
                    // current value.
                    lb.Items[index] = o.ToString();
                }
            }
            if (name.Equals("删除"))
            {
                if (cename.Equals("UserGroupList") || cename.Equals("OutRouteList") || cename.Equals("InRouteList") || cename.Equals("TruncGroupList") || cename.Equals("IvrList"))
                {
                    if (index >= 0)
                    {
                        System.Collections.ArrayList al = (System.Collections.ArrayList)cec2.value;
                        al.RemoveAt(index);
                        lb.Items.RemoveAt(index);
                    }
                }
                else
                {
                    MessageBox.Show("不支持此方法");
                }
            }
        }
        #endregion

        /// <summary>
        /// Empties the code of every IVR file in the loaded config. Requires Program.config to be
        /// set and every IvrList entry to be a ConfigIvrFile, or the cast throws.
        /// </summary>
        public static void configCheck()
        {
            for (int i = 0; i < Program.config.ivr.IvrList.Count; i++)
            {
                ConfigIvrFile cif = (ConfigIvrFile)Program.config.ivr.IvrList[i];
                cif.code = "";
            }
        }
    }
}
