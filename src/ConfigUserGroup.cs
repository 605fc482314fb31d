/*
 * Describes a call group: its name, the voice flow it plays, its member extensions, the ring
 * strategy, an overflow group and a text field named Ecjxyxsql. The IvrFlowName setter checks the
 * flow against Program.config.ivr.IvrList. chSort reorders the members by the chosen strategy.
 */
using System;
using System.Collections;

namespace seltetor
{
    [Serializable]
    public class ConfigUserGroup
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="name"></param>
        public ConfigUserGroup(string name)
        {
            groupname =name;
        }

        /// <summary>
        /// The constructor always overwrites this default with its argument.
        /// </summary>
        private String groupname ="NULL";
        /// <summary>
        /// 组名
        /// </summary>
        public String Groupname
        {
            get { return groupname; }
            set { groupname = value; }
        }

        private String ivrFlowName;
        /// <summary>
        /// 语音 流程
        /// </summary>
        public String IvrFlowName
        {
            get
            {
                // A null field reads as "".
                if (ivrFlowName == null)
                {
                    return "";
                }
                return ivrFlowName;
            }
            set
            {
                ivrFlowName = value;
                // An empty flow name is stored as 空 rather than "", so readers see 空 when there is
                // no flow.
                if (ivrFlowName.Equals(""))
                {
                    ivrFlowName = "空";
                    return;
                }
                String s = "";
                for (int i = 0; i < Program.config.ivr.IvrList.Count; i++)
                {
                    ConfigIvrFile cfgivrfile = (ConfigIvrFile)Program.config.ivr.IvrList[i];
                    s += "[" + cfgivrfile.Flowname + "]";
                    if (cfgivrfile.Flowname.Equals(value))
                    {
                        // On a match the value entered is already in the field, so returning here
                        // keeps it.
                        return;
                    }
                }
                // An unknown flow is replaced by a prompt listing all flow names in brackets, for
                // example 请输入 [A][B]之间的数据.
                this.ivrFlowName = "请输入 " + s + "之间的数据";
            }
        }

        private ArrayList userChList = new ArrayList();
        /// <summary>
        /// 组内的分机，按策略排序
        /// </summary>
        public ArrayList UserChList
        {
            get { return userChList; }
            set { userChList = value; }
        }

        private EListType listtype;
        /// <summary>
        /// 策略
        /// </summary>
        public EListType Listtype
        {
            get { return listtype; }
            set { listtype = value; }
        }
        public int listindex = 0;


        /// <summary>
        /// 溢出组
        /// </summary>
        private string overflow ="";
        /// <summary>
        /// 溢出组
        /// </summary>
        public string Overflow
        {
            get { return overflow; }
            set { overflow = value; }
        }


        private string ecjxyxsql = "";
        /// <summary>
        /// ECJX专用
        /// </summary>
        public string Ecjxyxsql
        {
            get { if (ecjxyxsql != null) { return ecjxyxsql; } return ""; }
            set { ecjxyxsql = value; }
        }

        public override string ToString()
        {
            // Shows the name, the flow and the member count, for example "Sales; 空; 有2个分机" for a
            // group with no flow.
            return this.Groupname + "; " + this.IvrFlowName + "; 有"+this.UserChList.Count+"个分机";
        }
        /// <summary>
        /// 按照制定规则排序  分机排序
        /// </summary>
        public void chSort()
        {
            IComparer cchsort = null;
            // 循环, 顺序响铃 and 接听时长 all sort by ascending ChIndex; only 接听量少 uses a different key.
            switch (this.Listtype)
            {
                case EListType.循环:
                    cchsort = new CChSxSort();
                    break;
                case EListType.接听量少:
                     cchsort = new CChSlSort();
                    break;
                case EListType.接听时长:
                    cchsort = new CChScSort();
                    break;
                case EListType.顺序响铃:
                    cchsort = new CChSxSort();
                    break;
            }
            userChList.Sort(cchsort);
        }
        private class CChSxSort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigUserCh xc = (ConfigUserCh)x;
                ConfigUserCh yc = (ConfigUserCh)y;
                return xc.ChIndex.CompareTo(yc.ChIndex);
            }

            #endregion
        }
        private class CChSlSort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigUserCh xc = (ConfigUserCh)x;
                ConfigUserCh yc = (ConfigUserCh)y;
                // Members with fewer incoming calls (innum) come first, so counts of 3, 0 and 5
                // are reordered as 0, 3, 5.
                return xc.innum.CompareTo(yc.innum);
            }

            #endregion
        }
        private class CChScSort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigUserCh xc = (ConfigUserCh)x;
                ConfigUserCh yc = (ConfigUserCh)y;
                return xc.ChIndex.CompareTo(yc.ChIndex);
            }

            #endregion
        }
    }
}
