/*
 * Describes one outgoing route. It holds a dialled short prefix, the long prefix that replaces it,
 * the trunk group used, the call-out right, a minimum number length and an optional list of
 * extensions allowed to use it. getCOR picks the route for a line and a dialled number, getTel
 * rewrites the number, and checktel checks its length. The TruncGroup setter checks the value
 * against the configured trunk group names.
 */
using System;

namespace seltetor
{
    /// <summary>
    /// 外线
    /// </summary>
    [Serializable]
    public class ConfigOutRoute
    {
        private String shortCode = "";
        /// <summary>
        /// 短码
        /// </summary>
        public String ShortCode
        {
            get { return shortCode; }
            set { shortCode = value; }
        }

        private String phoneCode = "";
        /// <summary>
        /// 长码
        /// </summary>
        public String PhoneCode
        {
            get
            {
                if (phoneCode != null)
                {
                    return phoneCode;
                }
                return "";
            }
            set { phoneCode = value; }
        }

        private EOutRouteFun eort;
        /// <summary>
        ///  该外线 的呼出权限
        /// </summary>
        public EOutRouteFun Eort
        {
            get { return eort; }
            set { eort = value; }
        }

        private int minNumber = 5;
        /// <summary>
        /// 最少 输入的号码长度
        /// </summary>
        public int MinNumber
        {
            get { return minNumber; }
            set { minNumber = value; }
        }

        private string member = "";
        /// <summary>
        ///  该外线 所属的分机
        /// </summary>
        public String Member
        {
            get { if (member == null){ return ""; }
            return member; }
            set { member = value; }
        }

        private String truncGroup = "";
        /// <summary>
        ///  该外线 所属的中继组
        /// </summary>
        public String TruncGroup
        {
            get { return truncGroup; }
            set
            {
                truncGroup = value;
                if (truncGroup.Equals(""))
                {
                    return;
                }
                String s = "";
                for (int i = 0; i < Program.config.trunc.TruncGroupList.Count; i++)
                {
                    ConfigTruncGroup cfgtrunc = (ConfigTruncGroup)Program.config.trunc.TruncGroupList[i];
                    s += "[" + cfgtrunc.OutCode + "]";
                    if (cfgtrunc.OutCode.Equals(value))
                    {
                        this.truncGroup = value;
                        return;
                    }
                }
                // An unknown group name is replaced by a prompt that lists every configured group
                // name in brackets, instead of the name entered.
                this.truncGroup = "请输入 " + s + "之间的数据";
            }
        }

        public String getTel(string tel)
        {
            try
            {
                // Swaps the short prefix for the long one; for example, ShortCode "9", PhoneCode
                // "0" and tel "9123456" give "0123456". A tel shorter than ShortCode makes
                // Substring throw, and the catch then returns tel unchanged.
                return this.phoneCode + tel.Substring(this.shortCode.Length);
            }
            catch
            {
                return tel;
            }
        }

        public ConfigOutRoute(string s)
        {
            shortCode = s;
        }

        public override string ToString()
        {
            if (shortCode != null)
            {
                // An empty Member is shown as 所有分机, because such a route applies to any extension.
                return this.shortCode + "; " + this.TruncGroup + "; " + this.Eort.ToString() + "; " + (Member.Length > 0 ? Member : "所有分机");
            }
            return "";
        }

        public static ConfigOutRoute getCOR(int chindex, string tel)
        {
            int thIndex =-1;
            String chNum = "";
            CHAll ch = null;
            // A negative chindex means there is no line, so the trunk index stays -1 and the line
            // number stays empty.
            if (chindex >= 0)
            {
                ch = CHAll.ch[chindex];
                thIndex = ch.thindex;
                chNum = ch.linenumber;
            }
            ConfigUserCh cuc = seltetor.Program.config.user.getCh(thIndex);
            // Routes attached to the line's own extension config are searched first; the search
            // falls through to the shared list only if none of them fits.
            if (cuc != null && cuc.OutRouteList.Count > 0)
            {
                for (int i = 0; i < cuc.OutRouteList.Count; i++)
                {
                    ConfigOutRoute cor = (ConfigOutRoute)cuc.OutRouteList[i];
                    if (cor.Member.Length > 0)
                    {
                        // Member is a comma list of extension numbers; the line's number must be
                        // one of them.
                        if (tel.StartsWith(cor.ShortCode) && Array.IndexOf(cor.Member.Split(','), chNum) >=0)
                        {
                            return cor;
                        }
                    }
                    else
                    {
                        if (tel.StartsWith(cor.ShortCode))
                        {
                            return cor;
                        }
                    }
                }
            }
            // The first match in list order wins, so the order of the shared list decides the
            // result; outSort puts longer prefixes first.
            for (int i = 0; i < seltetor.Program.config.trunc.OutRouteList.Count; i++)
            {
                ConfigOutRoute cor = (ConfigOutRoute)seltetor.Program.config.trunc.OutRouteList[i];
                // The same rule as above applies: a Member-limited route needs both the prefix and
                // the line's number in Member, while an open route needs only the prefix.
                if (cor.Member.Length > 0)
                {
                    if (tel.StartsWith(cor.ShortCode) && Array.IndexOf(cor.Member.Split(','), chNum) >= 0)
                    {
                        return cor;
                    }
                }
                else
                {
                    if (tel.StartsWith(cor.ShortCode))
                    {
                        return cor;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 检测电话号码的合法性 
        /// </summary>
        /// <param name="tel">外呼的电话号码</param>
        /// <returns>1:不限制号码长度; 2:电话号码太短; 3:号码长度足够;</returns>
        internal int checktel(string tel)
        {
            // A minimum of 0 turns the check off, and the method returns 1.
            if (minNumber ==0)
            {
                return 1;
            }
            // The minimum counts digits after the prefix; for example, ShortCode "9" with
            // MinNumber 5 gives 3 for "912345" (6 characters) and 2 for "9123".
            if (tel.Length >= (this.ShortCode.Length +this.minNumber))
            {
                return 3;
            }
            return 2;
        }

    }
}
