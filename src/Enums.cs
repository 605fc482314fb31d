// The enums and the callback type that the program's files use.
namespace seltetor
{
    /// <summary>Log levels; a message is logged when its level is at least the configured one.</summary>
    public enum EConfigLogLevel { 详细0 = 0, 调试1 = 1, 警告2 = 2, 重要3 = 3, 必须4 = 4 }

    public enum ETimeType
    {
        呼出按键超时1 = 1, 到时自动呼出2 = 2, 等待对方接听超时3 = 3, 强制清理振铃通道5 = 5, 语音结束超时7 = 7,
        强制清理通道8 = 8, 释放模拟线路11 = 11
    }

    /// <summary>The event number a flow sees, the index in the flow template's eventtype list.</summary>
    public enum EIvrEventType { 拨号按键事件0 = 0, 接通事件1 = 1, 恢复放音事件2 = 2, 放音结束事件3 = 3, 语音超时事件4 = 4, 挂机事件5 = 5 }

    /// <summary>
    /// Channel types as the board reports them (SsmGetChType). EXTENSION is the analog trunk's
    /// alias; it stands first so that a trunk shows as 模拟中继.
    /// </summary>
    public enum EChType
    {
        调用失败 = -1, EXTENSION = 0, 模拟中继 = 0, 坐席通道 = 2, 模拟录音 = 3, TUP通道 = 4, ISDN用户 = 5, ISDN网络 = 6
    }

    public enum EConfigChType { 中继, 座席, 录音, 普通, 未知 }

    public enum EChFlag { N = 0, 无状态 = 0, CI, CO, ZI, ZO }

    public enum EExtDND { 置闲0 = 0, 忙1 = 1, ExtDnd_OFF = 0 }

    public enum ECHControlType { 软件控制 = 0, 话机控制 }

    public enum EListType { 轮转 = 0, 循环 = 0, 接听量少, 接听时长, 顺序响铃 }

    public enum ESoftControlState { 空闲 }

    public enum ESavePhone { 外拨电话号码, 前3位, 前6位 }

    public enum EVoiceFormat { Default }

    public enum EOutRouteFun { 直接外呼线路路由0 = 0, 语音流程路由1 = 1 }

    /// <summary>0 allow, 1 no external incoming calls, 2 no internal incoming calls, 3 none.</summary>
    public enum ECallInPowerType { 允许呼入, 禁来电, 禁止内线, 全部 }

    /// <summary>0 allow, 1 restrict, 2 no external, 3 no internal, 4 restrict internal, 5 no calls.</summary>
    public enum ECallOutPowerType { 内线自由呼叫, 门禁, 限外线呼叫, 限内线呼叫, 限制内线呼叫, 全门禁 }
}

namespace seltetor.cti
{
    public enum ERecordControl { 压控 }
}

namespace seltetor.pbx
{
    public delegate void CallbackEventHandler(EPbxCallbackEvent e, string linenumber, string tel, string outcode);

    public enum EPbxCallbackEvent { idle, offering, connected, disconnected, diatong }

    public enum QSTrunkAutoDialEvent
    {
        DIAL_STANDBY = 0, DIAL_DIALING, DIAL_ECHOTONE, DIAL_NO_DIALTONE, DIAL_BUSYTONE, DIAL_ECHO_NOVOICE,
        DIAL_NOVOICE, DIAL_VOICE, DIAL_VOICEF1, DIAL_VOICEF2, DIAL_NOANSWER, DIAL_FAILURE, DIAL_INVALID_PHONUM = 12
    }
}
