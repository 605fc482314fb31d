namespace seltetor.cti
{
    /// <summary>
    /// Runs a channel's IVR flow for an event (placeholder until the IVR issue lands).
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

        public static int exec(int chindex, int eventType)
        {
            return -1;
        }
    }
}
