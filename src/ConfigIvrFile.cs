using System;

namespace seltetor
{
    /// <summary>
    /// ivr
    /// </summary>
    [Serializable]
    public class ConfigIvrFile
    {
        /// <summary>
        /// 语音流程名称
        /// </summary>
        private String flowname = "";

        /// <summary>
        /// 编码，标识唯一性
        /// </summary>
        public string code = "";
        /// <summary>
        /// 语音流程名称
        /// </summary>
        public String Flowname
        {
            get { return flowname; }
            set { flowname = value; }
        }
        /// <summary>
        /// 上班默认 有无次描述
        /// </summary>
        private System.DateTime atWork = System.DateTime.Now;
        /// <summary>
        /// 上班默认 有无次描述
        /// </summary>
        public System.DateTime AtWork
        {
            get { return atWork; }
            set { atWork = value; }
        }
        /// <summary>
        /// 上班默认 无-描述1 有-描述2   
        /// </summary>
        private System.DateTime atAfter = System.DateTime.Now;
        /// <summary>
        /// 上班默认 无-描述1 有-描述2  
        /// </summary>
        public System.DateTime AtAfter
        {
            get { return atAfter; }
            set { atAfter = value; }
        }
        /// <summary>
        /// 下班 无-描述3 有-描述4  
        /// </summary>
        private System.DateTime ptWork = System.DateTime.Now;
        /// <summary>
        /// 下班 无-描述3 有-描述4  
        /// </summary>
        public System.DateTime PtWork
        {
            get { return ptWork; }
            set { ptWork = value; }
        }
        /// <summary>
        /// 下班 无-描述3 有-描述4  
        /// </summary>
        private System.DateTime ptAfter = System.DateTime.Now;
        /// <summary>
        /// 下班 无-描述3 有-描述4  
        /// </summary>
        public System.DateTime PtAfter
        {
            get { return ptAfter; }
            set { ptAfter = value; }
        }
        
        /// <summary>
        /// 播放的时长
        /// </summary>
        private int flashtime = 200;
        /// <summary>
        /// 播放的时长
        /// </summary>
        public int Flashtime
        {
            get { return flashtime; }
            set { flashtime = value; }
        }

        /// <summary>
        /// All four times start as the moment the object is created, and Flashtime starts at 200;
        /// only the flow name comes from the argument.
        /// </summary>
        public ConfigIvrFile(string s)
        {
            flowname = s;
        }

        public override string ToString()
        {
            return this.Flowname;
        }

        /// <summary>
        /// Returns the first flow with exactly this name in Program.config.ivr, or null.
        /// </summary>
        public static ConfigIvrFile getivr(string flowname)
        {
            return Program.config.ivr.getivr(flowname);
        }
    }
}
