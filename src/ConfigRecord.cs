using System;
using System.Collections;

namespace seltetor
{
    /// <summary>
    /// 录音
    /// </summary>
    [Serializable]
    public class ConfigRecord
    {
        /// <summary>
        /// 文件保存的 磁盘 默认为  D:/
        /// </summary>
        private String saveDisc = "D:/";
        /// <summary>
        /// 文件保存的 磁盘 默认为  D:/
        /// </summary>
        public String SaveDisc
        {
            // A null field reads as the "D:/" default again, not as an empty string.
            get {
                if (saveDisc != null)
                {
                    return saveDisc;
                }
                return "D:/";
            }
            set { saveDisc = value; }
        }

        private EVoiceFormat voiceformat = EVoiceFormat.Default;
        /// <summary>
        /// 通话录音保存的文件格式
        /// </summary>
        public EVoiceFormat Voiceformat
        {
            get { return voiceformat; }
            set { voiceformat = value; }
        }

        /// <summary>
        /// 拨号的 起始号码
        /// SavePhone = ESavePhone.外拨电话号码 时 有效
        /// 本参数为 拨打的 起始号码  一般 是 外拨有 拨号前缀 的电话判断 
        /// </summary>
        private string outstartcode ="";
        /// <summary>
        /// 拨号的 起始号码 
        /// SavePhone = ESavePhone.外拨电话号码 时 有效
        /// 本参数为 拨打的 起始号码  一般 是 外拨有 拨号前缀 的电话判断 
        /// </summary>
        public string Outstartcode
        {
            // A null field reads as an empty string.
            get {
                if (outstartcode != null)
                {
                    return outstartcode;
                }
                return "";
            }
            set { outstartcode = value; }
        }

        private ESavePhone savePhone;
        /// <summary>
        /// 保存文件名 前缀
        /// </summary>
        public ESavePhone SavePhone
        {
            get { return savePhone; }
            set { savePhone = value; }
        }

        /// <summary>
        /// 无数据超时 单位：秒
        /// </summary>
        private int recordTimeOut =6;
        /// <summary>
        /// 无数据超时 单位：秒
        /// </summary>
        public int RecordTimeOut
        {
            get { return recordTimeOut; }
            set { recordTimeOut = value; }
        }
        /// <summary>
        /// 保存录音的http 头地址
        /// </summary>
        private string httpHead = "http://127.0.0.1:/record";
        /// <summary>
        /// 保存录音的http 头地址
        /// 为空时，本地磁盘保存录音
        /// </summary>
        public string HttpHead
        {
            get {
                if (httpHead!= null)
                {
                    return httpHead;
                }
                return "";
            }
            set { httpHead = value; }
        }


        /// <summary>
        /// 录音的配置
        /// </summary>
        public ArrayList RecordChList = new ArrayList();

        /// <summary>
        /// 获取线路的录音配置对象
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns>线路的录音配置对象</returns>
        public ConfigRecordCh getCh(EConfigChType cfgtype, int thindex)
        {
            // This is the same search as ConfigRecordCh.getRecordCh(cfgtype, thindex) without the
            // null-list repair.
            for (int i = 0; i < RecordChList.Count; i++)
            {
                ConfigRecordCh rtc = (ConfigRecordCh)RecordChList[i];
                if (rtc.CfgType.Equals(cfgtype))
                {
                    if (rtc.ThIndex.Equals(thindex))
                    {
                        return rtc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Orders recording lines by ascending card-wide ChIndex, in place.
        /// </summary>
        public void chSort()
        {
            RecordChList.Sort(new cchsort());
        }
        private class cchsort : IComparer
        {
            #region IComparer 成员
            public int Compare(object x, object y)
            {
                ConfigRecordCh xc = (ConfigRecordCh)x;
                ConfigRecordCh yc = (ConfigRecordCh)y;
                return xc.ChIndex.CompareTo(yc.ChIndex);
            }

            #endregion
        }
    }
}
