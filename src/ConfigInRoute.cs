/*
 * Maps an incoming outside-line number to the group or extension that controls recording for its
 * calls. The Ingroup setter checks the value against the user group names first and then against
 * the extension numbers. getInRoute looks up the target for a dialled outside number.
 */
using System;

namespace seltetor
{
    /// <summary>
    /// 入局配置
    /// </summary>
    [Serializable]
    public class ConfigInRoute
    {
        private String outCode = "";
        /// <summary>
        /// 外线号码
        /// </summary>
        public String OutCode
        {
            get { return outCode; }
            set { outCode = value; }
        }

        private String ingroup = "";
        /// <summary>
        /// 被叫号码 分机
        /// 当本参数为空时，系统将按外线进行电话录音的控制
        /// 当本参数为非空时，系统将按本次通话的被叫分机号码进行电话录音的控制
        /// </summary>
        public String Ingroup
        {
            get { return ingroup; }
            set
            {
                ingroup = value;
                // An empty value skips validation and is stored as it is.
                if (ingroup.Equals(""))
                {
                    return;
                }
                String s = "";
                for (int i = 0; i < Program.config.trunc.UserGroupList.Count; i++)
                {
                    ConfigUserGroup cfguser = (ConfigUserGroup)Program.config.trunc.UserGroupList[i];
                    s += "[" + cfguser.Groupname + "]";
                    if (cfguser.Groupname.Equals(value))
                    {
                        this.ingroup = value;
                        return;
                    }
                }
                for (int i = 0; i < Program.config.user.UserChList.Count; i++)
                {
                    ConfigUserCh cfguser = (ConfigUserCh)Program.config.user.UserChList[i];
                    s += "[" + cfguser.Ext + "]";
                    if (cfguser.Ext.Equals(value))
                    {
                        this.ingroup = value;
                        return;
                    }
                }
                // When nothing matches, the stored value becomes a prompt listing every group name
                // and extension in brackets; with group A and extension 801 it reads 请输入
                // [A][801]之间的数据.
                this.ingroup = "请输入 " + s + "之间的数据";
            }
        }

        public ConfigInRoute(String outnum)
	    {
            outCode =outnum;
	    }

        public override string ToString()
        {
            return this.outCode + "; " + Ingroup;
        }

        public static String getInRoute(string outcode)
        {
            for (int i = 0; i < Program.config.trunc.InRouteList.Count; i++)
            {
                ConfigInRoute cir = (ConfigInRoute)Program.config.trunc.InRouteList[i];
                // The first route whose OutCode starts with the argument wins, so a short argument
                // such as "88" matches a configured "8800123", and an empty argument matches the
                // first route.
                if (cir.outCode.StartsWith(outcode)) { return cir.ingroup; }
            }
            return "";
        }
    }
}
