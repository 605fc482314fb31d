/*
 * Names a trunk group by OutCode and keeps the trunk lines that belong to it;
 * ConfigOutRoute.TruncGroup accepts only names found here.
 */
using System;
using System.Collections;

namespace seltetor
{
    /// <summary>
    /// 中继组
    /// </summary>
    [Serializable]
    public class ConfigTruncGroup
    {
        private String outCode = "";
        /// <summary>
        /// 中继线路组名
        /// </summary>
        public String OutCode
        {
            get { return outCode; }
            set { outCode = value; }
        }

        private ArrayList truncChList = new ArrayList();
        /// <summary>
        /// 中继线路组中的中继线路
        /// </summary>
        public ArrayList TruncChList
        {
            get { return truncChList; }
            set { truncChList = value; }
        }

        public ConfigTruncGroup(string s)
        {
            outCode = s;
        }

        public override string ToString()
        {
            // Summarises the group as its name plus its line count, for example "A; 有3条线路".
            return outCode + "; 有" + truncChList.Count + "条线路";
        }
    }
}
