using System;

namespace seltetor
{
    /// <summary>
    /// 分机
    /// </summary>
   [Serializable]
    public class ConfigUserCh : ConfigCh
    {
        /// <summary>
        /// 分机号
        /// </summary>
        private String ext = "";

        /// <summary>
        /// 分机号
        /// </summary>
        public String Ext
        {

            get {
                if (ext != null)
                {
                    return ext;
                }
                return "";
            }
            set {
                // The number is also copied to the live channel for CfgType and ThIndex, so set
                // those first; without a live channel only this object changes.
                ext = value;
                CHAll CurrentCall = CHAll.getCH(this.CfgType, this.ThIndex);
                if (CurrentCall != null)
                {
                    CurrentCall.linenumber = ext;
                }
                      }
        }

        /// <summary>
        /// 本次通话 可用的外线
        /// </summary>
        public int outline = 0;
        /// <summary>
        /// 本次通话 可用的外线
        /// </summary>
        public int inline = 0;
        /// <summary>
        /// 统计呼出量
        /// </summary>
        public int outnum = 0;
        /// <summary>
        /// 统计呼入量
        /// </summary>
        public int innum = 0;

        private System.Collections.ArrayList outRouteList = new System.Collections.ArrayList();
        /// <summary>
        /// 随机 呼出外线 该外线存在 且 该分机号 符合 该外线的 呼出电话权限
        /// 必须是所有呼出外线的子集，
        /// 实例运行中由外线组过滤，剔除不存在的外线
        /// </summary>
        public System.Collections.ArrayList OutRouteList
        {
            // ConfigOutRoute.getCOR searches this list before the global routes, in list order,
            // and takes the first match.
            get { return outRouteList; }
            set { outRouteList = value; }
        }

        private ECallInPowerType dnd;
        /// <summary>
        /// 呼入权限 //对内对外禁打 \对内 \全部
        /// 0-允许呼入，1-禁来电,2-禁止内线 3-全部
        /// 0-allow; 1-not external incoming call; 2-not internal incoming call; 3-no incoming call
        /// </summary>
        public ECallInPowerType Dnd
        {
            get { return dnd; }
            set { dnd = value;}
        }

        private ECallOutPowerType callout;
        /// <summary>
        /// 呼出权限 0-内线自由呼叫，1-门禁,2-限外线呼叫 3-限内线呼叫 4-限内线呼叫,5-全门禁
        /// 0-allow; 1-restrict; 2-not external outcoming call; 3-not internal outcoming call; 4-restrict internal call;5-no call
        /// </summary>
        public ECallOutPowerType Callout
        {
            get { return callout; }
            set { callout = value; }
        }

        private bool showtel =true;
        /// <summary>
        /// 是否显示对方的 号码 默认显示
        /// </summary>
        public bool Showtel
        {
            get { return showtel; }
            set { showtel = value; }
        }
        private bool record =true;
        /// <summary>
        /// 是否录音 默认录音
        /// </summary>
        public bool Record
        {
            get { return record; }
            set { record = value; }
        }


        private string overflow = "";
        /// <summary>
        /// 溢出组
        /// </summary>
        public string Overflow
        {
            get { if (overflow != null) { return overflow; } return ""; }
            set { overflow = value; }
        }

        private string bindOutcode = "";
        /// <summary>
        /// 绑定的外线号码 多个用 “,” 逗号 分割
        /// </summary>
        public string BindOutcode
        {
            get { if (bindOutcode != null) { return bindOutcode; } return ""; }
            // Clearing the cached split makes getBindOutcode re-split the new text on its next
            // call.
            set
            {
                bindOutcode = value;
                bindOutcodes =null;
            }
        }

        private string[] bindOutcodes = null;
        /// <summary>
        /// The index is zero-based. A non-numeric or out-of-range index gives an empty string. For
        /// example, BindOutcode "8001,8002" with index "1" gives "8002".
        /// </summary>
        public string getBindOutcode(string index)
        {
            int i = -1;
            try { i = int.Parse(index); }
            catch { }
            if (bindOutcodes == null)
            {
                // Split keeps empty pieces, so "a,,b" yields three entries and the middle one is
                // empty.
                bindOutcodes = this.BindOutcode.Split(",".ToCharArray());
            }
            if (i>=0 &&  i < bindOutcodes.Length)
            {
                return bindOutcodes[i];
            }
            return "";
        }

        public override string ToString()
        {
            return ext;
        }

        /// <summary>
        ///通过 线路序号 获取分机
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static ConfigUserCh getUserCh(int chindex) 
        {
                // A null list is replaced with an empty one first; the first extension with this
                // card-wide index is returned, or null.
                if (Program.config.user.UserChList == null)
                {
                    Program.config.user.UserChList = new System.Collections.ArrayList();
                }
            for (int i = 0; i < Program.config.user.UserChList.Count; i++)
            {
                ConfigUserCh t = (ConfigUserCh)Program.config.user.UserChList[i];
                if (t.ChIndex.Equals(chindex))
                {
                    return t;
                }
            }
            return null;
        }
        /// <summary>
        /// 通过 号码 获取分机
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        public static ConfigUserCh getUserCh(String ext)
        {
            if (Program.config.user.UserChList == null)
            {
                Program.config.user.UserChList = new System.Collections.ArrayList();
            }
            for (int i = 0; i < Program.config.user.UserChList.Count; i++)
            {
                ConfigUserCh t = (ConfigUserCh)Program.config.user.UserChList[i];
                // This is an exact, case-sensitive match on the number (Ext, "" for none).
                if (t.Ext.Equals(ext))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取线路的 用户配置
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns></returns>
        internal static ConfigUserCh getUserCh(EConfigChType cfgtype, int thindex)
        {
            // An entry must match both the config type and the trunk index; the first match wins.
            if (Program.config.user.UserChList == null)
            {
                Program.config.user.UserChList = new System.Collections.ArrayList();
            }
            for (int i = 0; i < Program.config.user.UserChList.Count; i++)
            {
                ConfigUserCh t = (ConfigUserCh)Program.config.user.UserChList[i];
                if (t.CfgType.Equals(cfgtype))
                {
                    if (t.ThIndex.Equals(thindex))
                    {
                        return t;
                    }
                }
            }
            return null;
        }
    }
}
