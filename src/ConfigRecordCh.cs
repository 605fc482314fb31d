/*
 * Holds the recording settings of one line on top of the shared line fields: extension, outside
 * number, start mode, sort and interval times, and sensitivity. As with trunk lines, setting Ext
 * copies the number into the live line entry found by CfgType and ThIndex, so those two must be
 * set first. The static getRecordCh overloads search Program.config.record.RecordChList in order
 * and return the first match or null.
 */
using System;

namespace seltetor
{
    /// <summary>
    /// 录音线路
    /// </summary>
    [Serializable]
    public class ConfigRecordCh : ConfigCh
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
                // If no live entry matches CfgType and ThIndex, only the stored value changes.
                CHAll CurrentCall = CHAll.getCH(this.CfgType, this.ThIndex);
                if (CurrentCall != null)
                {
                    CurrentCall.linenumber = ext;
                }
            }
        }

        /// <summary>
        /// 外线 号码
        /// </summary>
        private String outCode = "";

        /// <summary>
        /// 外线 号码
        /// </summary>
        public String OutCode
        {
            // Reads return "" for a null field, but the field itself stays null.
            get { if (outCode != null) { return outCode; } return ""; }
            set { outCode = value; }
        }
        /// <summary>
        /// 录制模式，默认是压控模式
        /// </summary>
        private seltetor.cti.ERecordControl startType = seltetor.cti.ERecordControl.压控;
        /// <summary>
        /// 录制模式，默认是压控模式
        /// </summary>
        public seltetor.cti.ERecordControl StartType
        {
            get { return startType; }
            set { startType = value; }
        }
        /// <summary>
        /// 整理时间，单位：毫秒。 
        /// </summary>
        private int sortTime;
        /// <summary>
        /// 整理时间，单位：毫秒。 
        /// </summary>
        public int SortTime
        {
            get { return sortTime; }
            set { sortTime = value; }
        }
        /// <summary>
        /// 间隔时间，单位：秒，必须大于整理时间
        /// </summary>
        private int longTime;
        /// <summary>
        /// 间隔时间，单位：秒，必须大于整理时间
        /// </summary>
        public int LongTime
        {
            get { return longTime; }
            set { longTime = value; }
        }

        /// <summary>
        /// 录音敏感度
        /// </summary>
        private int soundSensitive;
        /// <summary>
        /// 录音敏感度
        /// </summary>
        public int SoundSensitive
        {
            get { return soundSensitive; }
            set { soundSensitive = value; }
        }

        /// <summary>
        /// 获取线路的录音配置对象
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static ConfigRecordCh getRecordCh(int chindex)
        {
            // A null list is replaced with an empty one, so the search returns null instead of
            // failing.
            if (Program.config.record.RecordChList == null)
            {
                Program.config.record.RecordChList = new System.Collections.ArrayList();
            }
            for (int i = 0; i < Program.config.record.RecordChList.Count; i++)
            {
                ConfigRecordCh t = (ConfigRecordCh)Program.config.record.RecordChList[i];
                // Searches by the card-wide ChIndex, and the first line with that index wins.
                if (t.ChIndex.Equals(chindex))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取线路的录音配置对象
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns></returns>
        internal static ConfigRecordCh getRecordCh(EConfigChType cfgtype, int thindex)
        {
            if (Program.config.record.RecordChList == null)
            {
                Program.config.record.RecordChList = new System.Collections.ArrayList();
            }
            for (int i = 0; i < Program.config.record.RecordChList.Count; i++)
            {
                ConfigRecordCh t = (ConfigRecordCh)Program.config.record.RecordChList[i];
                // Both CfgType and ThIndex must match; a line with the right index under another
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
    }
}
