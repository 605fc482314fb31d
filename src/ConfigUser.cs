/*
 * Holds every extension line config in one list and sorts it by card-wide index. It offers two
 * lookups: getChCh by ChIndex and getCh by ThIndex.
 */
using System;
using System.Collections;

namespace seltetor
{
    /// <summary>
    /// 分机配置
    /// </summary>
    [Serializable]
    public class ConfigUser
    {
        /// <summary>
        /// 分机配置
        /// </summary>
        public ArrayList UserChList = new ArrayList();

        /// <summary>
        /// 对 分机线路 排序
        /// </summary>
        public void chSort()
        {
            UserChList.Sort(new cchsort());
        }
        private class cchsort : IComparer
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
        /// <summary>
        /// Returns the first entry with the given ChIndex, or null.
        /// </summary>
        public ConfigUserCh getChCh(int chindex)
        {
            for (int i = 0; i < UserChList.Count; i++)
            {
                ConfigUserCh cuch = (ConfigUserCh)UserChList[i];
                if (cuch.ChIndex.Equals(chindex))
                {
                    return cuch;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on ThIndex only and ignores CfgType. ConfigOutRoute.getCOR calls this with -1
        /// when there is no line, which finds a match only if some entry has ThIndex -1.
        /// </summary>
        public ConfigUserCh getCh(int thindex)
        {
            for (int i = 0; i < UserChList.Count; i++)
            {
                ConfigUserCh cuch = (ConfigUserCh)UserChList[i];
                if (cuch.ThIndex.Equals(thindex))
                {
                    return cuch;
                }
            }
            return null;
        }
    }
}
