/*
 * Defines the per-line configuration base and its trunk-line subclass. The base keeps the config
 * type, trunk index, card-wide index and line type, which can only be changed through the set
 * methods. The trunk subclass adds an extension number and an outside-line code. Setting Ext also
 * copies the number into the live line entry found by CfgType and ThIndex, so setCfgType and
 * setThIndex must run first for that copy to reach the right line. The static getTruncCh overloads
 * search the shared Program.config.trunc.TruncChList in order and return the first match or null.
 */
using System;
using System.Collections;

namespace seltetor
{
    /// <summary>
    /// 线路
    /// </summary>
    [Serializable]
    public class ConfigCh
    {
        /// <summary>
        /// 配置类型 ： 
        ///     EConfigChType.中继
        ///     EConfigChType.普通
        /// </summary>
        private EConfigChType cfgType;
        /// <summary>
        /// 配置类型 ： 
        ///     EConfigChType.中继
        ///     EConfigChType.普通
        /// </summary>
        public EConfigChType CfgType
        {
            get { return cfgType; }
        }
        /// <summary>
        /// 设置配置类型 ： 
        ///     EConfigChType.中继
        ///     EConfigChType.普通
        /// </summary>
        /// <param name="v"></param>
        public void setCfgType(EConfigChType v)
        {
            cfgType = v;
        }
        private int thIndex;
        /// <summary>
        /// 线路序号 ，在线路配置时有效，指在整个中继中的序号
        /// </summary>
        public int ThIndex
        {
            get { return thIndex; }
        }
        /// <summary>
        /// 设置设置线路序号 ，在线路配置时有效，指在整个中继中的序号
        /// </summary>
        /// <param name="v"></param>
        public void setThIndex(int v)
        {
            thIndex = v;
        }
        private int chIndex;
        /// <summary>
        /// 线路序号 ，在线路配置时有效，指在整个CTI卡中的序号 , 该序号是唯一的。
        /// </summary>
        public int ChIndex
        {
            get { return chIndex; }
        }
        /// <summary>
        /// 设置线路序号 ，在线路配置时有效，指在整个CTI卡中的序号 , 该序号是唯一的。
        /// </summary>
        /// <param name="v"></param>
        public void setChIndex(int v)
        {
            chIndex = v;
        }

        private EChType  chtype;
        /// <summary>
        /// 线路类型 局向/坐席
        /// </summary>
        public EChType Chtype
        {
            get { return chtype; }
        }
        /// <summary>
        /// 设置线路类型 局向/坐席
        /// </summary>
        /// <param name="v"></param>
        public void setChType(EChType v)
        {
            chtype = v;
        }
        public ConfigCh ()
	    {
            // Every new line starts with the line type EChType.调用失败 until setChType replaces it.
            chtype = EChType.调用失败;
	    }

    }
    /// <summary>
    /// 中继线路
    /// </summary>
    [Serializable]
    public class ConfigTruncCh : ConfigCh
    {
        private String ext = "";

        /// <summary>
        /// 分机号
        /// </summary>
        public String Ext
        {

            get
            {
                if (ext != null)
                {
                    return ext;
                }
                return "";
            }
            set
            {
                ext = value;
                // The live entry is looked up by CfgType and ThIndex when the value is set; if
                // none is found, only the stored config changes.
                CHAll CurrentCall = CHAll.getCH(this.CfgType, this.ThIndex);
                if (CurrentCall != null)
                {
                    CurrentCall.linenumber = ext;
                }
            }
        }

        private String extOutCode = "";
        /// <summary>
        /// 外线码号
        /// </summary>
        public String ExtOutCode
        {
            get
            {
                // A null value is replaced by "" in the field itself, so later reads also see the
                // empty string.
                if (extOutCode == null)
                {
                    extOutCode ="";
                }
                return extOutCode;
            }
            set
            {
                extOutCode = value;
            }
        }

        /// <summary>
        /// Returns the stored ext field directly, without the null-to-"" substitution that the Ext
        /// getter does.
        /// </summary>
        public override string ToString()
        {
            return ext;
        }


        /// <summary>
        /// 获取线路的中继配置对象
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static ConfigTruncCh getTruncCh(int chindex)
        {
            // A null list is replaced by an empty one before the search, so the lookup returns
            // null instead of failing when nothing is configured.
            if (Program.config.trunc.TruncChList == null) {
                Program.config.trunc.TruncChList = new ArrayList();
            }
            for (int i = 0; i < Program.config.trunc.TruncChList.Count; i++)
            {
                ConfigTruncCh t = (ConfigTruncCh)Program.config.trunc.TruncChList[i];
                // Matches on the card-wide ChIndex, and the first entry wins; for example,
                // searching for 7 returns the first line whose ChIndex is 7.
                if (t.ChIndex.Equals(chindex))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取线路的中继配置对象
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns></returns>
        public static ConfigTruncCh getTruncCh(EConfigChType cfgtype, int thindex)
        {
            if (Program.config.trunc.TruncChList == null)
            {
                Program.config.trunc.TruncChList = new ArrayList();
            }
            for (int i = 0; i < Program.config.trunc.TruncChList.Count; i++)
            {
                ConfigTruncCh t = (ConfigTruncCh)Program.config.trunc.TruncChList[i];
                // Both CfgType and ThIndex must match; an entry with the right index but another
                // config type is skipped.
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
        /// <summary>
        /// 通过号码 获取线路的中继配置对象
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        public static ConfigTruncCh getTruncCh(string ext)
        {
            if (Program.config.trunc.TruncChList == null)
            {
                Program.config.trunc.TruncChList = new ArrayList();
            }
            for (int i = 0; i < Program.config.trunc.TruncChList.Count; i++)
            {
                ConfigTruncCh t = (ConfigTruncCh)Program.config.trunc.TruncChList[i];
                // This is an exact, case-sensitive match on the number (Ext, "" for none); the
                // first match wins.
                if (t.Ext.Equals(ext))
                {
                    return t;
                }
            }
            return null;
        }
    }
}
