using System;
using System.IO;
using System.Windows.Forms;
using seltetor.common;

namespace seltetor.cti
{
    /// <summary>
    /// Runs a channel's IVR flow (ivr\&lt;flow&gt;.py beside the program) for an event.
    /// </summary>
    public class qsIvrflow
    {
        /// <summary>
        /// The trunk code's names for the event numbers of EIvrEventType.
        /// </summary>
        public static class IvrFlowEventStyle
        {
            public const EIvrEventType HandleBegin = EIvrEventType.拨号按键事件0;
            public const EIvrEventType Connected = EIvrEventType.接通事件1;
            public const EIvrEventType Dtmf = EIvrEventType.恢复放音事件2;
            public const EIvrEventType PlayEnd = EIvrEventType.放音结束事件3;
        }

        public static int exec(int chindex, EIvrEventType eventType)
        {
            return exec(chindex, (int)eventType);
        }

        /// <summary>
        /// The flow is the channel's IvrScriptName, else its group's IvrFlowName. Returns the
        /// flow's Info.IvrResult, or -1 when no flow takes the event or the flow fails.
        /// </summary>
        public static int exec(int chindex, int eventType)
        {
            CHAll ch = CHAll.ch[chindex];
            string name = ch.IvrScriptName;
            if (name.Length == 0)
            {
                ConfigUserGroup g = CHAll.getUserGroup(ch.groupname);
                if (g != null) name = g.IvrFlowName;
            }
            if (name.Length == 0 || name.Equals("空") || Program.config.ivr.getivr(name) == null) return -1;
            string file = Path.Combine(Path.Combine(Application.StartupPath, "ivr"), name + ".py");
            if (!File.Exists(file)) return -1;
            ch.EventType = eventType;
            ch.IvrScriptName = name;
            try
            {
                qsPython.Execute(name, File.ReadAllText(file), ch);
                return ch.IvrResult;
            }
            catch (Exception e)
            {
                CShowLog.msg("通道:" + chindex + "; 流程错误 " + name + ": " + e.Message, EConfigLogLevel.必须4);
                return -1;
            }
        }
    }
}
