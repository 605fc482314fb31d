/*
 * Groups all trunk-side configuration into lists: trunk groups, trunk lines, outgoing routes, user
 * groups and incoming routes. Other config classes read these lists through Program.config.trunc.
 * getCh finds a trunk line by config type and trunk index, and chSort orders the lines by
 * card-wide index. outSort orders outgoing routes, so that getCOR, which takes the first match in
 * the shared list, tries more specific routes first.
 */
using System;
using System.Collections;

namespace seltetor
{
    [Serializable]
    public class ConfigTrunc
    {
        /// <summary>
        /// Items are ConfigTruncGroup objects, and ConfigOutRoute casts them back when it validates
        /// a group name.
        /// </summary>
        private ArrayList truncGroupList = new ArrayList();
        /// <summary>
        /// 中继组 配置
        /// </summary>
        public ArrayList TruncGroupList
        {
            get { return truncGroupList; }
            set { truncGroupList = value; }
        }

        /// <summary>
        /// 中继线路的配置
        /// </summary>
        public ArrayList TruncChList = new ArrayList();

        private ArrayList outRouteList = new ArrayList();
        /// <summary>
        /// 对外电话的 配置
        /// </summary>
        public ArrayList OutRouteList
        {
            get { return outRouteList; }
            set { outRouteList = value; }
        }

        /// <summary>
        /// Items are ConfigUserGroup objects, which ConfigInRoute.Ingroup checks names against.
        /// </summary>
        private ArrayList userGroupList = new ArrayList();
        /// <summary>
        /// 入局组配置 
        /// </summary>
        public ArrayList UserGroupList
        {
            get { return userGroupList; }
            set { userGroupList = value; }
        }

        private ArrayList inRouteList = new ArrayList();
        /// <summary>
        /// 来电录音的配置 
        /// </summary>
        public ArrayList InRouteList
        {
            get { return inRouteList; }
            set { inRouteList = value; }
        }

      
        /// <summary>
        /// 获取线路的中继配置对象
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns></returns>
        public ConfigTruncCh getCh(EConfigChType cfgtype, int thindex)
        {
            for (int i = 0; i < TruncChList.Count; i++)
            {
                ConfigTruncCh t = (ConfigTruncCh)TruncChList[i];
                // Both CfgType and ThIndex must match; the first such line is returned, or null if
                // there is none.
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
        /// 对 中继线路 排序
        /// </summary>
        public void chSort()
        {
            TruncChList.Sort(new cchsort());
        }
        /// <summary>
        /// 外呼权限排序 长度 大于 分机权限 大于 通用权限
        /// </summary>
        public void outSort()
        {
            OutRouteList.Sort(new coutsort());
        }
        private class cchsort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigTruncCh xc = (ConfigTruncCh)x;
                ConfigTruncCh yc = (ConfigTruncCh)y;
                // Sorts by ascending ChIndex, so the lines follow their card-wide order.
                return xc.ChIndex.CompareTo(yc.ChIndex);
            }

            #endregion

        }
        private class coutsort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigOutRoute xc = (ConfigOutRoute)x;
                ConfigOutRoute yc = (ConfigOutRoute)y;
                // Longer prefixes sort first, so "90" is tried before "9" and a number starting
                // with "901" picks the longer route.
                if (xc.ShortCode.Length > yc.ShortCode.Length)
                {
                    return -1;
                }
                if (xc.ShortCode.Length < yc.ShortCode.Length)
                {
                    return 1;
                }
                if (xc.ShortCode.Equals(yc.ShortCode))
                {
                    // For the same code, a route with an empty Member sorts after one limited to
                    // members; two of a kind are equal.
                    if (xc.Member.Equals("") == yc.Member.Equals(""))
                    {
                        return 0;
                    }
                    if (xc.Member.Equals(""))
                    {
                        return 1;
                    }
                    else if (yc.Member.Equals(""))
                    {
                        return -1;
                    }
                    return 0;
                }
                // Different prefixes of equal length sort by numeric value; for example, "8" comes
                // before "9" because 8 - 9 is negative. A prefix that int.Parse rejects, such as
                // one with letters, counts as 0.
                int x1 = 0; int y1 = 0;
                try { x1 = int.Parse(xc.ShortCode); }
                catch { }
                try { y1 = int.Parse(yc.ShortCode); }
                catch { }
                return x1 - y1;
            }

            #endregion

        }
    }
}
