/*
 * Holds the live state of each telephony channel, keeps all of them in the static array ch, and
 * provides static routines that look up and pick channels. Each instance carries call data (state,
 * numbers, the linked channel) plus IVR flow variables in three scopes, all reached through
 * getInt, getStr, setInt and setStr. The selection routines (getIdleUser, lastCallExt,
 * getIdleTrunc) look for a standby channel in a configured group and overwrite its chstate with
 * S_SQS_TEMP. Because every search accepts only S_CALL_STANDBY, the next search skips a channel
 * that has just been picked. The user-group and trunk-group arrays are built from
 * Program.config.trunc on first lookup. updateConfig drops both arrays so they are rebuilt, and
 * copies the configured extension numbers back into each channel's linenumber.
 */
using System;
using shapi;
using System.Collections;
using Fleck;
using seltetor.common;

namespace seltetor {
    /// <summary>
    /// Each element of ch is one of these; the static members below index ch with the ChIndex of
    /// configuration entries, so ChIndex is a position in ch.
    /// </summary>
    public class CHAll {
        /// <summary>
        /// Joins the header of a log message to the exception text in the catch blocks of
        /// getRingUser, getIdleUser and getIdleTrunc.
        /// </summary>
        private const string nl = "\r\n";

        /// <summary>
        /// Because the field is static, the process has one table: the "s" scope of getInt and
        /// setInt reads and writes it from any channel instance.
        /// </summary>
        static public Hashtable staticIntHashtable = new Hashtable();//全局静态变量，存放整数形变量，存放临时变量数据，每个独立话路互不冲突。IVR流程专用，详见IVR帮助。
        /// <summary>
        /// Static like the integer table above: the "s" scope of getStr and setStr uses this single
        /// table from every channel.
        /// </summary>
        static public Hashtable staticStrHashtable = new Hashtable();//全局静态变量，存放字符型变量，存放临时变量数据，每个独立话路互不冲突。IVR流程专用，详见IVR帮助。
        /// <summary>
        /// Starts as an empty array; the lookups here loop to ch.Length, except getRingUser, which
        /// loops to chnum.
        /// </summary>
        static public CHAll[] ch = new CHAll[0];//通道信息
        /// <summary>
        /// Only getRingUser reads this, as its loop bound; nothing shown here keeps it equal to
        /// ch.Length.
        /// </summary>
        static public int chnum = 0;//通道总数

        /// <summary>
        /// getRingUser returns this value when called with an empty group name.
        /// </summary>
        public int chindex;//全局通道编号
        /// <summary>
        /// updateConfig refreshes this from the configuration; lastCallExt, the extension fallback
        /// of getIdleUser and getCH(string) match on it by exact string compare.
        /// </summary>
        public string linenumber = "";//分机工号
        public EChType chtype;//通道类型，枚举EChType
        /// <summary>
        /// Together with cfgtype, this is the key updateConfig uses to find the channel's
        /// configuration entry and that getCH(cfgtype, thindex) matches on.
        /// </summary>
        public int thindex;//线程内通道编号
        public EConfigChType cfgtype;//类型，枚举EConfigChType
        public string PciSerialNo = "";//板卡序列号
        /// <summary>
        /// The selection routines for seats pick a channel only when this is ExtDnd_OFF;
        /// getIdleTrunc does not check it.
        /// </summary>
        public EExtDND extdnd;//DND设置状态，枚举EExtDND
        /// <summary>
        /// The selection routines both test this field for S_CALL_STANDBY and write S_SQS_TEMP into
        /// it, which is what keeps two searches from returning the same channel.
        /// </summary>
        public shapi.ChState chstate;//当前话路状态，枚举shapi.ChState
        public string DTMF = "";//按键DTMF缓存
        public string CalledId = "";//被叫号码
        public string popnumber = "";//弹屏号码
        public string user = "";//客户服务关联的订单号码
        public string info = "";//客服服务关联的信息
        /// <summary>
        /// In the group branch of getRingUser, a ringing member counts only when this is 0 or
        /// above.
        /// </summary>
        public int connectCh = -1;//话路连接的对方话路
        public string groupname = "";//接入组名称
        public int transferCh = -1;//本通道用于咨询呼叫的目标通道
        public string flashDTMF = "";//拍叉簧前的按键DTMF缓存
        public int grpCh = -1;//客服分组的当前通道，即连接了此通道的通道或是被挂起的通道
        public string outCode = "";//当前正在使用的呼出规则编码
        public DateTime ringTime = DateTime.MinValue;//响铃计时
        public DateTime startTime = DateTime.MinValue;//振铃计时
        public int timelen;//时长统计
        public EChFlag flag;//通道方向
        public int voltage;//当前电压
        public bool flashflag;//拍叉簧标志
        public ECHControlType controltype;//通道功能状态，枚举ECHControlType
        public ESoftControlState softstate;//本程序控制状态枚举ESoftControlState。ECS_QSIVR_OFF-处于通道分析界面（无流程或流程未运行）；ECS_QSIVR_ON-处于流程启动界面；QS_QSIVR-处于流程运行中。
        public int BargeInNum;//IVR内放音可被打断指令ivr_playfile接收到的按键次数；
        public bool bPlay;//IVR内播放文件状态；
        public bool bRecord;//IVR内录音状态；
        public bool bRing;//IVR内振铃状态；
        public bool bTone;//IVR内拨号音状态；
        public int EventType = -1;//通道事件通知
        public int IvrResult = -1;//IVR流程返回结果
        public string IvrButton = "";//IVR流程接收到客户按键值
        public string IvrScriptName = "";//IVR流程名称
        /// <summary>
        /// The "t" scope of the variable methods; clearIvrTempVar empties this table and its string
        /// twin.
        /// </summary>
        public Hashtable tempIntHashtable = new Hashtable();//IVR临时变量，存放整数形变量，存放临时变量数据，本次通话结束后消失。
        public Hashtable tempStrHashtable = new Hashtable();//IVR临时变量，存放字符型变量，存放临时变量数据，本次通话结束后消失。
        /// <summary>
        /// The "g" scope: belongs to this channel instance and is not touched by clearIvrTempVar.
        /// </summary>
        public Hashtable globalIntHashtable = new Hashtable();//IVR全局变量，存放整数形变量，存放临时变量数据，通话结束后不会消失，直到关闭程序。
        public Hashtable globalStrHashtable = new Hashtable();//IVR全局变量，存放字符型变量，存放临时变量数据，通话结束后不会消失，直到关闭程序。
        /// <summary>
        /// updateConfig sets this to true on every channel in ch.
        /// </summary>
        public bool isupdate = false;//是否已经更新

        /// <summary>
        /// The state is added to the string through the enum's own ToString, so this shows the
        /// member name, not the toCn label.
        /// </summary>
        public string tostr()
        {//格式化显示
            return "通道:" + chindex + "; 状态:" + chstate + "; 方向:" + flag + "; 号码:" + CalledId + "; 组:" + groupname + "; 落地码:" + outCode + "; 对方通道:" + connectCh;
        }

        // The names the flow template reads: Info.Ext, Info.OutCode and Info.Tel.
        public string Ext { get { return linenumber; } }
        /// <summary>
        /// This property and the two beside it are read-only views of fields; writing linenumber,
        /// outCode or CalledId changes what they return.
        /// </summary>
        public string OutCode { get { return outCode; } }
        public string Tel { get { return CalledId; } }

        /// <summary>
        /// Only the "t" scope is cleared; "g" and "s" values stay in place.
        /// </summary>
        public void clearIvrTempVar()
        {//清除IVR流程的临时数据
            tempIntHashtable.Clear();
            tempStrHashtable.Clear();
        }

        /// <summary>
        /// vartype picks the scope by exact, case-sensitive match on "t", "g" or "s"; any other
        /// value is logged and 0 is returned.
        /// </summary>
        public int getInt(string varname, string vartype)
        {//读取一个整数IVR流程变量
            // Starts at 0 and stays 0 on every path that fails.
            int r = 0;
            try
            {
                // A missing name gives null from the Hashtable, and unboxing null to int throws;
                // the empty catch turns this into 0. Example: after setInt("n","t",5),
                // getInt("n","t") returns 5 and getInt("m","t") returns 0. A null vartype also
                // throws inside the try and gives 0.
                if (vartype.Equals("t")) r = (int)tempIntHashtable[varname];
                else if (vartype.Equals("g")) r = (int)globalIntHashtable[varname];
                else if (vartype.Equals("s")) r = (int)staticIntHashtable[varname];
                else CShowLog.msg("getInt() vartype 参数错误，应该从't','g','s' 中选择一个", EConfigLogLevel.重要3);
            }
            catch { }
            return r;
        }

        /// <summary>
        /// Same scopes as getInt, but with no try block, so an exception here reaches the caller.
        /// </summary>
        public string getStr(string varname, string vartype)
        {//读取一个字符变量
            string r = "";
            // The Hashtable indexer returns null for a name that was never set, which the check
            // below handles.
            if (vartype.Equals("t")) r = (string)tempStrHashtable[varname];
            else if (vartype.Equals("g")) r = (string)globalStrHashtable[varname];
            else if (vartype.Equals("s")) r = (string)staticStrHashtable[varname];
            else CShowLog.msg("getStr() vartype 参数错误，应该从't','g','s' 中选择一个", EConfigLogLevel.重要3);
            // Both an unset name and a value stored as null come back as "", so a caller cannot
            // tell them apart from an empty string.
            if (r == null) r = "";
            return r;
        }

        /// <summary>
        /// The Hashtable indexer adds the name or replaces its value; with an unknown vartype
        /// nothing is stored, and the call is only logged.
        /// </summary>
        public void setInt(string varname, string vartype, int value)
        {//设置一个整数类型变量
            // Integers live in their own tables, so getStr never sees a value set here.
            if (vartype.Equals("t")) tempIntHashtable[varname] = value;
            else if (vartype.Equals("g")) globalIntHashtable[varname] = value;
            else if (vartype.Equals("s")) staticIntHashtable[varname] = value;
            else CShowLog.msg("setInt() vartype 参数错误，应该从't','g','s' 中选择一个", EConfigLogLevel.重要3);
        }

        /// <summary>
        /// A null value is stored as given and reads back as "" through getStr.
        /// </summary>
        public void setStr(string varname, string vartype, string value)
        {//设置一个字符类型变量
            // Scopes follow setInt, in the string tables: a string and an integer of one name are
            // two variables.
            if (vartype.Equals("t")) tempStrHashtable[varname] = value;
            else if (vartype.Equals("g")) globalStrHashtable[varname] = value;
            else if (vartype.Equals("s")) staticStrHashtable[varname] = value;
            else CShowLog.msg("setStr() vartype 参数错误，应该从't','g','s' 中选择一个", EConfigLogLevel.重要3);
        }


        /// <summary>
        /// Short Chinese labels for display; unlike toCnStr it also covers S_SQS_TEMP, the lock
        /// state the selection routines write.
        /// </summary>
        public static string toCn(shapi.ChState cs)
        {
            // Only the states listed below have a label; each case returns at once, so there is no
            // fall-through.
            switch (cs)
            {
                case shapi.ChState.S_CALL_STANDBY:
                    return "空闲";
                case shapi.ChState.S_CALL_PICKUPED:
                    return "摘机";
                case shapi.ChState.S_CALL_RINGING:
                    return "振铃";
                case shapi.ChState.S_CALL_TALKING:
                    return "通话";
                case shapi.ChState.S_CALL_ANALOG_WAITDIALTONE:
                    return "等待拨号音";
                case shapi.ChState.S_CALL_ANALOG_TXPHONUM:
                    return "拨号";
                case shapi.ChState.S_CALL_ANALOG_WAITDIALRESULT:
                    return "等待拨号结果";
                case shapi.ChState.S_CALL_PENDING:
                    return "挂起";
                case shapi.ChState.S_CALL_OFFLINE:
                    return "断线";
                case shapi.ChState.S_CALL_WAIT_REMOTE_PICKUP:
                    return "等待摘机";
                case shapi.ChState.S_CALL_ANALOG_CLEAR:
                    return "内部状态";
                case shapi.ChState.S_CALL_UNAVAILABLE:
                    return "不可用";
                case shapi.ChState.S_CALL_LOCKED:
                    return "呼出锁定";
                case shapi.ChState.S_CALL_RemoteBlock:
                    return "对端闭塞";
                case shapi.ChState.S_CALL_LocalBlock:
                    return "本端闭塞";
                case shapi.ChState.S_CALL_Ss1InWaitPhoNum:
                    return "等待接收号码";
                case shapi.ChState.S_CALL_Ss1InWaitFwdStop:
                    return "等待前向停发";
                case shapi.ChState.S_CALL_Ss1InWaitCallerID:
                    return "等待接收CALLERID号码";
                case shapi.ChState.S_CALL_Ss1InWaitKD:
                    return "等待接收KD信号";
                case shapi.ChState.S_CALL_Ss1InWaitKDStop:
                    return "等待KD信号停发";
                case shapi.ChState.S_CALL_SS1_SAYIDLE:
                    return "发送示闲信令";
                case shapi.ChState.S_CALL_SS1WaitIdleCAS:
                    return "等待对端示闲";
                case shapi.ChState.S_CALL_SS1PhoNumHoldup:
                    return "冗余号码拦截";
                case shapi.ChState.S_CALL_Ss1InWaitStopSendA3p:
                    return "等待停发A3p信号";
                case shapi.ChState.S_CALL_Ss1OutWaitBwdAck:
                    return "等待证实信令";
                case shapi.ChState.S_CALL_Ss1OutTxPhoNum:
                    return "发送被叫号码";
                case shapi.ChState.S_CALL_Ss1OutWaitAppendPhoNum:
                    return "等程序追加电话号码";
                case shapi.ChState.S_CALL_Ss1OutTxCallerID:
                    return "发送主叫号码";
                case shapi.ChState.S_CALL_Ss1OutWaitKB:
                    return "等待接收KB信号";
                case shapi.ChState.S_CALL_Ss1OutDetectA3p:
                    return "检测A3p信号";
                case shapi.ChState.S_FAX_ROUND:
                    return "状态转移过程中状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseA:
                    return "传真呼叫建立状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseB:
                    return "传真报文前处理状态（传真通道）";
                case shapi.ChState.S_FAX_SendDCS:
                    return "传真发送中向接收方发送DCS信号状态（传真通道） ";
                case shapi.ChState.S_FAX_Train:
                    return "传真报文传输前传输训练状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseC:
                    return "传真报文传输中状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseD:
                    return "传真报文后处理状态（传真通道）";
                case shapi.ChState.S_FAX_NextPage:
                    return "传真报文传输下一页状态（传真通道）";
                case shapi.ChState.S_FAX_AllSent:
                    return "传真发送中报文传输结束状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseE:
                    return "传真呼叫释放状态（传真通道）";
                case shapi.ChState.S_FAX_Reset:
                    return "复位MODEM状态（传真通道）";
                case shapi.ChState.S_FAX_Init:
                    return "初始化MODEM状态（传真通道）";
                case shapi.ChState.S_FAX_RcvDCS:
                    return "传真接收中接收发方的DCS信号状态（传真通道）";
                case shapi.ChState.S_FAX_SendFTT:
                    return "传真接收中向发方发送训练失败信号FTT状态（传真通道）";
                case shapi.ChState.S_FAX_SendCFR:
                    return "传真接收中向发方发送可接受的证实信号CFR状态（传真通道） ";
                case shapi.ChState.S_TUP_WaitPcmReset:
                    return "等待电路群复原状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitSAM:
                    return "等待后续地址消息状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitGSM:
                    return "等待GSM消息状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitCLF:
                    return "等待主叫拆线信号状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitPrefix:
                    return "等待接收入局字冠状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitDialAnswer:
                    return "等待拨号结果状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitRLG:
                    return "等待释放监护信号状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitSetCallerID:
                    return "77,//等待设置主叫状态（No.7信令TUP协议） ";
                case shapi.ChState.S_ISDN_OUT_WAIT_NET_RESPONSE:
                    return "ISDN：等待网络响应 ";
                case shapi.ChState.S_ISDN_OUT_PLS_APPEND_NO:
                    return "ISDN：请追加号码 ";
                case shapi.ChState.S_ISDN_IN_CHK_CALL_IN:
                    return "ISDN：检测到呼入 ";
                case shapi.ChState.S_ISDN_IN_RCVING_NO:
                    return "ISDN：正在接收号码 ";
                case shapi.ChState.S_ISDN_IN_WAIT_TALK:
                    return "ISDN：准备进入通话 ";
                case shapi.ChState.S_ISDN_OUT_WAIT_ALERT:
                    return "ISDN: 等待对方发提醒信号 ";
                case shapi.ChState.S_ISDN_CALL_BEGIN:
                    return "ISDN：呼出时为刚发起呼叫，呼入时为刚检测到呼入 ";
                case shapi.ChState.S_ISDN_WAIT_HUANGUP:
                    return "ISDN:等待释放完成";
                case shapi.ChState.S_CALL_SENDRING:
                    return "磁石模块正在发送振铃 ";
                case shapi.ChState.S_SPY_RCVPHONUM:
                    return "监控：接收号码 ";
                case shapi.ChState.S_SPY_SS1RESET:
                    return "SS1监控：复原";
                case shapi.ChState.S_SPY_SS1WAITBWDACK:
                    return "SS1监控：等待后向证实";
                case shapi.ChState.S_SPY_SS1WAITKB:
                    return "SS1监控：等待KB";
                case shapi.ChState.S_ISUP_WaitSAM:
                    return "ISUP:等待后继号码";
                case shapi.ChState.S_ISUP_WaitRLC:
                    return "ISUP:等待释放完成消息";
                case shapi.ChState.S_ISUP_WaitReset:
                    return "ISUP:电路复原";
                case shapi.ChState.S_ISUP_LocallyBlocked:
                    return "ISUP:本地闭塞，即本地闭塞远端呼出";
                case shapi.ChState.S_ISUP_RemotelyBlocked:
                    return "ISUP:远端闭塞，即远端闭塞本端呼出";
                case shapi.ChState.S_ISUP_WaitDialAnswer:
                    return "ISUP:等待呼出结果";
                case shapi.ChState.S_ISUP_WaitINF:
                    return "ISUP:等待主叫号码";
                case shapi.ChState.S_ISUP_WaitSetCallerID:
                    return "ISUP:等待设置主叫";
                case shapi.ChState.S_DTRC_ACTIVE:
                    return "DTRC:被监控话路处于非空闲状态";
                case shapi.ChState.S_ISUP_Suspend:
                    return "ISUP:通话后收到暂停 ";
                case shapi.ChState.S_CALL_EM_TXPHONUM:
                    return "拨号状态（EM通道）";
                case shapi.ChState.S_CALL_EM_WaitIdleCAS:
                    return "等待对端示闲状态 （EM通道） ";
                case shapi.ChState.S_CALL_VOIP_DIALING:
                    return "VoIP主叫拨号状态 ";
                case shapi.ChState.S_CALL_VOIP_WAIT_CONNECTED:
                    return "VoIP被叫摘机等待进入通话状态 ";
                case shapi.ChState.S_CALL_VOIP_CHANNEL_UNUSABLE:
                    return "VoIP通道目前不可用 ";
                case shapi.ChState.S_CALL_DISCONECT:
                    return "USB断线";
                case shapi.ChState.S_CALL_SS1WaitFlashEnd:
                    return "136";
                case shapi.ChState.S_CALL_FlashEnd:
                    return "137";
                case shapi.ChState.S_CALL_SIGNAL_ERROR:
                    return "139";
                case shapi.ChState.S_CALL_FRAME_ERROR:
                    return "140";
                case shapi.ChState.S_CALL_VOIP_SESSION_PROCEEDING:
                    return "SIP会话处理中";
                case shapi.ChState.S_CALL_VOIP_REG_ING:
                    return "SIP通道注册中";
                case shapi.ChState.S_CALL_VOIP_REG_FAILED:
                    return "SIP通道注册失败";
                case shapi.ChState.S_IP_MEDIA_LOCK:
                    return "160";
                case shapi.ChState.S_IP_MEDIA_OPEN:
                    return "161";
                // The lock written by lastCallExt, getIdleUser and getIdleTrunc gets a readable
                // label here.
                case shapi.ChState.S_SQS_TEMP:
                    return "通道被占用";
            }
            // Any state not listed, including values added to the enum later, shows as an empty
            // label.
            return "";
        }

        /// <summary>
        /// Longer labels that add the kind of channel or signalling in parentheses; S_SQS_TEMP is
        /// not listed, so it gives "".
        /// </summary>
        public static string toCnStr(shapi.ChState cs)
        {
            switch (cs)
            {
                case shapi.ChState.S_CALL_STANDBY:
                    return "空闲状态";
                case shapi.ChState.S_CALL_PICKUPED:
                    return "摘机状态";
                case shapi.ChState.S_CALL_RINGING:
                    return "振铃状态";
                case shapi.ChState.S_CALL_TALKING:
                    return "通话状态";
                case shapi.ChState.S_CALL_ANALOG_WAITDIALTONE:
                    return "等待拨号音状态（模拟通道）";
                case shapi.ChState.S_CALL_ANALOG_TXPHONUM:
                    return "拨号状态（模拟通道）";
                case shapi.ChState.S_CALL_ANALOG_WAITDIALRESULT:
                    return "等待拨号结果状态（模拟通道）";
                case shapi.ChState.S_CALL_PENDING:
                    return "挂起状态";
                case shapi.ChState.S_CALL_OFFLINE:
                    return "断线状态（录音通道）";
                case shapi.ChState.S_CALL_WAIT_REMOTE_PICKUP:
                    return "等待被叫摘机状态";
                case shapi.ChState.S_CALL_ANALOG_CLEAR:
                    return "**内部状态** （模拟通道）";
                case shapi.ChState.S_CALL_UNAVAILABLE:
                    return "通道不可用状态";
                case shapi.ChState.S_CALL_LOCKED:
                    return "呼出锁定状态";
                case shapi.ChState.S_CALL_RemoteBlock:
                    return "对端闭塞状态";
                case shapi.ChState.S_CALL_LocalBlock:
                    return "本端闭塞状态";
                case shapi.ChState.S_CALL_Ss1InWaitPhoNum:
                    return "等待接收被叫号码状态（No.1信令呼入）";
                case shapi.ChState.S_CALL_Ss1InWaitFwdStop:
                    return "等待前向停发状态（No.1信令呼入）";
                case shapi.ChState.S_CALL_Ss1InWaitCallerID:
                    return "等待接收CALLERID号码状态（No.1信令呼入）";
                case shapi.ChState.S_CALL_Ss1InWaitKD:
                    return "等待接收KD信号状态（No.1信令呼入）";
                case shapi.ChState.S_CALL_Ss1InWaitKDStop:
                    return "等待KD信号停发状态（No.1信令呼入）";
                case shapi.ChState.S_CALL_SS1_SAYIDLE:
                    return "发送示闲信令状态（No.1信令）";
                case shapi.ChState.S_CALL_SS1WaitIdleCAS:
                    return "等待对端示闲状态（No.1信令）";
                case shapi.ChState.S_CALL_SS1PhoNumHoldup:
                    return "冗余号码拦截状态（No.1信令）";
                case shapi.ChState.S_CALL_Ss1InWaitStopSendA3p:
                    return "等待停发A3p信号状态（No.1信令）";
                case shapi.ChState.S_CALL_Ss1OutWaitBwdAck:
                    return "等待后向占用证实信令状态（No.1信令呼出）";
                case shapi.ChState.S_CALL_Ss1OutTxPhoNum:
                    return "发送被叫号码状态（No.1信令呼出）";
                case shapi.ChState.S_CALL_Ss1OutWaitAppendPhoNum:
                    return "等待应用程序追加电话号码状态（No.1信令呼出）";
                case shapi.ChState.S_CALL_Ss1OutTxCallerID:
                    return "发送主叫号码状态（No.1信令呼出）";
                case shapi.ChState.S_CALL_Ss1OutWaitKB:
                    return "等待接收KB信号状态（No.1信令呼出）";
                case shapi.ChState.S_CALL_Ss1OutDetectA3p:
                    return "检测A3p信号(脉冲)状态（No.1信令呼出）";
                case shapi.ChState.S_FAX_ROUND:
                    return "状态转移过程中状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseA:
                    return "传真呼叫建立状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseB:
                    return "传真报文前处理状态（传真通道）";
                case shapi.ChState.S_FAX_SendDCS:
                    return "传真发送中向接收方发送DCS信号状态（传真通道） ";
                case shapi.ChState.S_FAX_Train:
                    return "传真报文传输前传输训练状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseC:
                    return "传真报文传输中状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseD:
                    return "传真报文后处理状态（传真通道）";
                case shapi.ChState.S_FAX_NextPage:
                    return "传真报文传输下一页状态（传真通道）";
                case shapi.ChState.S_FAX_AllSent:
                    return "传真发送中报文传输结束状态（传真通道）";
                case shapi.ChState.S_FAX_PhaseE:
                    return "传真呼叫释放状态（传真通道）";
                case shapi.ChState.S_FAX_Reset:
                    return "复位MODEM状态（传真通道）";
                case shapi.ChState.S_FAX_Init:
                    return "初始化MODEM状态（传真通道）";
                case shapi.ChState.S_FAX_RcvDCS:
                    return "传真接收中接收发方的DCS信号状态（传真通道）";
                case shapi.ChState.S_FAX_SendFTT:
                    return "传真接收中向发方发送训练失败信号FTT状态（传真通道）";
                case shapi.ChState.S_FAX_SendCFR:
                    return "传真接收中向发方发送可接受的证实信号CFR状态（传真通道） ";
                case shapi.ChState.S_TUP_WaitPcmReset:
                    return "等待电路群复原状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitSAM:
                    return "等待后续地址消息状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitGSM:
                    return "等待GSM消息状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitCLF:
                    return "等待主叫拆线信号状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitPrefix:
                    return "等待接收入局字冠状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitDialAnswer:
                    return "等待拨号结果状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitRLG:
                    return "等待释放监护信号状态（No.7信令TUP协议） ";
                case shapi.ChState.S_TUP_WaitSetCallerID:
                    return "77,//等待设置主叫状态（No.7信令TUP协议） ";
                case shapi.ChState.S_ISDN_OUT_WAIT_NET_RESPONSE:
                    return "ISDN：等待网络响应 ";
                case shapi.ChState.S_ISDN_OUT_PLS_APPEND_NO:
                    return "ISDN：请追加号码 ";
                case shapi.ChState.S_ISDN_IN_CHK_CALL_IN:
                    return "ISDN：检测到呼入 ";
                case shapi.ChState.S_ISDN_IN_RCVING_NO:
                    return "ISDN：正在接收号码 ";
                case shapi.ChState.S_ISDN_IN_WAIT_TALK:
                    return "ISDN：准备进入通话 ";
                case shapi.ChState.S_ISDN_OUT_WAIT_ALERT:
                    return "ISDN: 等待对方发提醒信号 ";
                case shapi.ChState.S_ISDN_CALL_BEGIN:
                    return "ISDN：呼出时为刚发起呼叫，呼入时为刚检测到呼入 ";
                case shapi.ChState.S_ISDN_WAIT_HUANGUP:
                    return "ISDN:等待释放完成";
                case shapi.ChState.S_CALL_SENDRING:
                    return "磁石模块正在发送振铃 ";
                case shapi.ChState.S_SPY_RCVPHONUM:
                    return "监控：接收号码 ";
                case shapi.ChState.S_SPY_SS1RESET:
                    return "SS1监控：复原";
                case shapi.ChState.S_SPY_SS1WAITBWDACK:
                    return "SS1监控：等待后向证实";
                case shapi.ChState.S_SPY_SS1WAITKB:
                    return "SS1监控：等待KB";
                case shapi.ChState.S_ISUP_WaitSAM:
                    return "ISUP:等待后继号码";
                case shapi.ChState.S_ISUP_WaitRLC:
                    return "ISUP:等待释放完成消息";
                case shapi.ChState.S_ISUP_WaitReset:
                    return "ISUP:电路复原";
                case shapi.ChState.S_ISUP_LocallyBlocked:
                    return "ISUP:本地闭塞，即本地闭塞远端呼出";
                case shapi.ChState.S_ISUP_RemotelyBlocked:
                    return "ISUP:远端闭塞，即远端闭塞本端呼出";
                case shapi.ChState.S_ISUP_WaitDialAnswer:
                    return "ISUP:等待呼出结果";
                case shapi.ChState.S_ISUP_WaitINF:
                    return "ISUP:等待主叫号码";
                case shapi.ChState.S_ISUP_WaitSetCallerID:
                    return "ISUP:等待设置主叫";
                case shapi.ChState.S_DTRC_ACTIVE:
                    return "DTRC:被监控话路处于非空闲状态";
                case shapi.ChState.S_ISUP_Suspend:
                    return "ISUP:通话后收到暂停 ";
                case shapi.ChState.S_CALL_EM_TXPHONUM:
                    return "拨号状态（EM通道）";
                case shapi.ChState.S_CALL_EM_WaitIdleCAS:
                    return "等待对端示闲状态 （EM通道） ";
                case shapi.ChState.S_CALL_VOIP_DIALING:
                    return "VoIP主叫拨号状态 ";
                case shapi.ChState.S_CALL_VOIP_WAIT_CONNECTED:
                    return "VoIP被叫摘机等待进入通话状态 ";
                case shapi.ChState.S_CALL_VOIP_CHANNEL_UNUSABLE:
                    return "VoIP通道目前不可用 ";
                case shapi.ChState.S_CALL_DISCONECT:
                    return "USB断线";
                case shapi.ChState.S_CALL_SS1WaitFlashEnd:
                    return "136";
                case shapi.ChState.S_CALL_FlashEnd:
                    return "137";
                case shapi.ChState.S_CALL_SIGNAL_ERROR:
                    return "139";
                case shapi.ChState.S_CALL_FRAME_ERROR:
                    return "140";
                case shapi.ChState.S_CALL_VOIP_SESSION_PROCEEDING:
                    return "SIP会话处理中";
                case shapi.ChState.S_CALL_VOIP_REG_ING:
                    return "SIP通道注册中";
                case shapi.ChState.S_CALL_VOIP_REG_FAILED:
                    return "SIP通道注册失败";
                case shapi.ChState.S_IP_MEDIA_LOCK:
                    return "160";
                case shapi.ChState.S_IP_MEDIA_OPEN:
                    return "161";
            }
            // Reached for every state without a case, S_SQS_TEMP included.
            return "";
        }

        /// <summary>
        /// Null means the cache is not built; initUserGroup fills it on demand and updateConfig
        /// sets it back to null.
        /// </summary>
        static public ConfigUserGroup[] userGroupList = null;

        //更新配置信息
        public static void updateConfig()
        {
            // Clearing both caches makes the next getUserGroup or getTruncGroup call rebuild them
            // from Program.config, so edited groups take effect without restarting.
            userGroupList = null;
            truncGroupList = null;

            //更新各通道的分机工号
            for (int i = 0; i < ch.Length; i++)
            {
                ch[i].isupdate = true;   // the main list shows the new numbers

                // Picks the configuration table by channel kind and copies its Ext into
                // linenumber; a kind with no case, or a null lookup result, keeps the old number.
                switch (ch[i].chtype)
                {
                    case EChType.模拟中继:
                    case EChType.TUP通道:
                    case EChType.ISDN网络:
                    case EChType.ISDN用户:
                        // All four trunk kinds share the trunk configuration table and are found
                        // by cfgtype and thindex.
                        ConfigTruncCh oif = ConfigTruncCh.getTruncCh(ch[i].cfgtype, ch[i].thindex);
                        if (oif != null)
                        {
                            ch[i].linenumber = oif.Ext;
                        }
                        break;
                    case EChType.坐席通道:
                        ConfigUserCh ouc = ConfigUserCh.getUserCh(ch[i].cfgtype, ch[i].thindex);
                        if (ouc != null)
                        {
                            ch[i].linenumber = ouc.Ext;
                        }
                        break;
                    case EChType.模拟录音:
                        ConfigRecordCh orc = ConfigRecordCh.getRecordCh(ch[i].cfgtype, ch[i].thindex);
                        if (orc != null)
                        {
                            ch[i].linenumber = orc.Ext;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the array once from Program.config.trunc.UserGroupList; until updateConfig clears
        /// it, later calls do nothing.
        /// </summary>
        public static void initUserGroup()
        {
            if (userGroupList == null)
            {
                // The array is sized from the configured list, so an empty list gives an empty
                // array, not null, and lookups simply find nothing.
                userGroupList = new ConfigUserGroup[Program.config.trunc.UserGroupList.Count];
                for (int i = 0; i < Program.config.trunc.UserGroupList.Count; i++)
                {
                    userGroupList[i] = (ConfigUserGroup)Program.config.trunc.UserGroupList[i];
                    // Each group is sorted once when the cache is built; getIdleUser sorts again
                    // on each call for some list types.
                    userGroupList[i].chSort();
                }
            }
        }

        /// <summary>
        /// Linear search with an exact, case-sensitive compare on Groupname; the first match wins.
        /// A name that is not found, or a null name, gives null.
        /// </summary>
        public static ConfigUserGroup getUserGroup(string groupname)
        {
            // Makes sure the cache exists, so the loop below never reads a null array.
            initUserGroup();

            for (int i = 0; i < userGroupList.Length; i++)
            {
                if (userGroupList[i].Groupname.Equals(groupname)) return userGroupList[i];
            }
            return null;
        }

        /// <summary>
        /// Looks up which extension should get this caller again, using the group's Ecjxyxsql
        /// template. If the first value the query returns equals the linenumber of a member that is
        /// standby and not DND, that member is locked and its ChIndex is returned. Otherwise, and
        /// on any exception, the result is -1.
        /// </summary>
        private static int lastCallExt(ConfigUserGroup cug, string phone)
        {
            try
            {
                // An empty template or an empty phone skips the query; a null phone throws here
                // and is caught, giving -1.
                if (cug.Ecjxyxsql.Length > 0 && phone.Length > 0)
                {
                    // Every "[tel]" in the template becomes the phone number, with each single
                    // quote doubled so that, inside a quoted SQL literal, it cannot end the
                    // string. Example: phone 8'1 is inserted as 8''1.
                    string sql = cug.Ecjxyxsql.Replace("[tel]", phone.Replace("'", "''"));
                    object[] r = seltetor.cti.qsDB.query(sql);
                    if (r != null)
                    {
                        // Only r[0] is used, after trimming; an empty result array throws here and
                        // the catch returns -1.
                        string s = r[0].ToString().Trim();
                        if (s.Length > 0)
                        {
                            for (int i = 0; i < cug.UserChList.Count; i++)
                            {
                                ConfigUserCh cuc = (ConfigUserCh)cug.UserChList[i];
                                // The first member in list order that matches all three conditions
                                // wins, even if another member has the same number.
                                if (ch[cuc.ChIndex].chstate == ChState.S_CALL_STANDBY && ch[cuc.ChIndex].extdnd == EExtDND.ExtDnd_OFF
                                    && ch[cuc.ChIndex].linenumber.Equals(s))
                                {
                                    // From here on, every selection routine sees this channel as
                                    // not standby and skips it, until the state is set again.
                                    ch[cuc.ChIndex].chstate = ChState.S_SQS_TEMP;//锁定
                                    return cuc.ChIndex;
                                }
                            }
                        }
                    }
                }
                return -1;
            }
            catch
            {
                // Any failure, for example a database error or a bad ChIndex, is treated as
                // finding no earlier extension.
                return -1;
            }
        }

        /// <summary>
        /// 获取处于响铃的座席通道，不是客服分组内的，那么groupname为"",返回的是响铃通道的线程编号。
        /// </summary>
        /// <param name="groupname"></param>
        /// <returns></returns>
        public static int getRingUser(string groupname)
        {
            // Two modes: an empty name scans every seat channel, a group name scans only that
            // group's members.
            try
            {
                // A null groupname throws here; the catch logs it and returns -1.
                if (groupname.Equals(""))
                {
                    for (int i = 0; i < chnum; i++)
                    {
                        // The first seat channel that is ringing wins; its chindex is returned,
                        // and the loop stops at chnum, not at ch.Length.
                        if (ch[i].chtype == EChType.坐席通道 && ch[i].chstate == ChState.S_CALL_RINGING)
                        {
                            return ch[i].chindex;
                        }
                    }
                }
                else
                {
                    // getUserGroup builds the group cache if it is missing.
                    ConfigUserGroup cug = getUserGroup(groupname);
                    // An unknown group, or one with no members, returns -1 at once.
                    if (cug == null || cug.UserChList == null || cug.UserChList.Count.Equals(0)) return -1;
                    for (int i = 0; i < cug.UserChList.Count; i++)
                    {
                        ConfigUserCh cuc = (ConfigUserCh)cug.UserChList[i];
                        // A member counts only if it is ringing and connectCh is 0 or above; the
                        // group index ChIndex is returned.
                        if (ch[cuc.ChIndex].chstate == ChState.S_CALL_RINGING && ch[cuc.ChIndex].connectCh >= 0) return cuc.ChIndex;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                CShowLog.msg("获取响铃座席出错[" + groupname + "]" + nl + ex.ToString(), EConfigLogLevel.必须4);
                return -1;
            }
        }

        /// <summary>
        /// 根据话路状态选出一个座席通道处理分机。
        /// </summary>
        /// <param name="groupname">客服分组的名称</param>
        /// <param name="isdeep">是否溢出到其他业务组查找空闲坐席</param>
        /// <param name="phone">拨打电话号码</param>
        /// <returns>没有就返回-1，否则返回短线程内部编号</returns>
        public static int getIdleUser(string groupname, bool isdeep, string phone)
        {
            // First treats groupname as a seat group; if no such group exists, it treats it as an
            // extension number, matched against linenumber.
            try
            {
                ConfigUserGroup cug = getUserGroup(groupname);
                if (cug != null)
                {//匹配分组
                    // A group with no members ends the search; overflow is not tried in this case.
                    if (cug.UserChList == null || cug.UserChList.Count.Equals(0)) return -1;

                    // The extension found by lastCallExt for this caller has priority over every
                    // list strategy; its channel is already locked when it comes back.
                    int te = lastCallExt(cug, phone);
                    if (te >= 0) return te;

                    // Round robin: listindex lives on the group, so each call starts one place
                    // after the last position it reached.
                    if (cug.Listtype == EListType.轮转)
                    {//智能轮转方式分机
                        int i = 0, k = cug.UserChList.Count;
                        while (true)
                        {
                            // listindex is moved forward before the member is checked, so a member
                            // picked on the last call is not the first one tried now.
                            cug.listindex++;
                            // Wraps to 0 at the end. Example: 3 members with listindex 1 checks
                            // positions 2, 0, 1 and onward.
                            if (cug.listindex >= cug.UserChList.Count) cug.listindex = 0;
                            ConfigUserCh cug1 = (ConfigUserCh)cug.UserChList[cug.listindex];
                            if (ch[cug1.ChIndex].chstate == ChState.S_CALL_STANDBY && ch[cug1.ChIndex].extdnd == EExtDND.ExtDnd_OFF)
                            {
                                // The lock keeps a concurrent search from taking the same seat
                                // before its real state changes.
                                ch[cug1.ChIndex].chstate = ChState.S_SQS_TEMP;//临时锁定状态，主线程中状态并不会马上改变。当被挂起通道要速度联通其他通道时，不会连接到此通道
                                return cug1.ChIndex;
                            }
                            // Stops after k+2 visits. With 3 members, i goes 0 to 4 and the test 4
                            // > 3 stops the loop after 5 visits, so some members are checked
                            // twice; listindex is left where the last visit ended.
                            if (i++ > k) break;//防止死循环
                        }
                    }
                    else if (cug.Listtype == EListType.接听量少 || cug.Listtype == EListType.接听时长 || cug.Listtype == EListType.顺序响铃)
                    {
                        // The two load-based types are sorted again on every call; 顺序响铃 keeps the
                        // list order as it is, and the first standby, non-DND member wins.
                        if (cug.Listtype == EListType.接听量少 || cug.Listtype == EListType.接听时长) cug.chSort();//排序
                        for (int i = 0; i < cug.UserChList.Count; i++)
                        {
                            ConfigUserCh cug1 = (ConfigUserCh)cug.UserChList[i];
                            if (ch[cug1.ChIndex].chstate == ChState.S_CALL_STANDBY && ch[cug1.ChIndex].extdnd == EExtDND.ExtDnd_OFF)
                            {
                                ch[cug1.ChIndex].chstate = ChState.S_SQS_TEMP;//临时锁定状态，主线程中状态并不会马上改变。当被挂起通道要速度联通其他通道时，不会连接到此通道
                                return cug1.ChIndex;
                            }
                        }
                    }

                    // An overflow name of two characters or fewer counts as no overflow.
                    if (cug.Overflow.Length > 2)
                    {
                        // The recursive call passes isdeep as false, so overflow goes only one
                        // step. The overflow name goes through the same group-then-extension
                        // lookup, and lastCallExt runs again for the overflow group.
                        if (isdeep) return getIdleUser(cug.Overflow, false, phone);//深度，以及设置了溢出组
                    }
                    return -1;
                }

                //1、设置了目标分机(可能是坐席组成员、组长、管理员）、2、没有找到合适的业务组（可能被误删除了），
                //如果是通道主动呼入则呼叫对应分机，否则放弃呼叫-1
                if (Program.config.user.UserChList == null || Program.config.user.UserChList.Count.Equals(0)) return -1;
                // The first channel whose linenumber equals groupname decides the result; other
                // channels with the same number are never looked at.
                for (int i = 0; i < Program.config.user.UserChList.Count; i++)
                {
                    ConfigUserCh cug1 = (ConfigUserCh)Program.config.user.UserChList[i];
                    if (ch[cug1.ChIndex].linenumber.Equals(groupname))
                    {
                        // This single channel is taken only if it is standby and DND is off.
                        if (ch[cug1.ChIndex].chstate == ChState.S_CALL_STANDBY && ch[cug1.ChIndex].extdnd == EExtDND.ExtDnd_OFF)
                        {
                            ch[cug1.ChIndex].chstate = ChState.S_SQS_TEMP;//临时锁定状态，主线程中状态并不会马上改变。当被挂起通道要速度联通其他通道时，不会连接到此通道
                            return cug1.ChIndex;
                        }
                        else if (cug1.Overflow.Length > 2)
                        {
                            // A busy extension can pass the call to its own Overflow group, again
                            // only when isdeep is set.
                            if (isdeep) return getIdleUser(cug1.Overflow, false, phone);//深度，以及设置了溢出组
                        }
                        return -1;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                // Any failure, for example a ChIndex outside ch, is logged with the group name and
                // treated as no seat found.
                CShowLog.msg("获取空闲座席出错,请重置该座席组中的通道[" + groupname + "]" + nl + ex.ToString(), EConfigLogLevel.必须4);
                return -1;
            }
        }

        /// <summary>
        /// 根据通道类型和通道ID返回话路状态
        /// </summary>
        /// <param name="cfgtype"></param>
        /// <param name="thindex"></param>
        /// <returns></returns>
        public static CHAll getCH(EConfigChType cfgtype, int thindex)
        {
            // Linear scan; returns the first channel whose cfgtype and thindex both match, or
            // null.
            for (int i = 0; i < ch.Length; i++)
            {
                if (ch[i].cfgtype.Equals(cfgtype) && ch[i].thindex.Equals(thindex)) return ch[i];
            }
            return null;
        }

        /// <summary>
        /// 根据分机工号返回话路状态
        /// </summary>
        /// <param name="linenumber"></param>
        /// <returns></returns>
        public static CHAll getCH(string linenumber)
        {
            // Exact, case-sensitive match. Since linenumber starts as "", getCH("") returns the
            // first channel with no number, and a null argument never matches and gives null.
            for (int i = 0; i < ch.Length; i++)
            {
                if (ch[i].linenumber.Equals(linenumber)) return ch[i];
            }
            return null;
        }

        /// <summary>
        /// Cache of trunk groups, following the same null-means-unbuilt rule as userGroupList.
        /// </summary>
        static public ConfigTruncGroup[] truncGroupList = null;

        /// <summary>
        /// Built once from Program.config.trunc.TruncGroupList; unlike user groups, the trunk
        /// groups are not sorted.
        /// </summary>
        public static void initTruncGroup()
        {
            if (truncGroupList == null)
            {
                truncGroupList = new ConfigTruncGroup[Program.config.trunc.TruncGroupList.Count];
                for (int i = 0; i < Program.config.trunc.TruncGroupList.Count; i++)
                {
                    truncGroupList[i] = (ConfigTruncGroup)Program.config.trunc.TruncGroupList[i];
                }
            }
        }

        /// <summary>
        /// Returns the group whose OutCode matches outcode exactly.
        /// </summary>
        public static ConfigTruncGroup getTruncGroup(string outcode)
        {
            initTruncGroup();

            for (int i = 0; i < truncGroupList.Length; i++)
            {
                // An empty outcode matches on the first pass, so getTruncGroup("") returns
                // truncGroupList[0]. With no groups configured the loop does not run and the
                // result is null. A null outcode reaches outcode.Equals and throws, and
                // getIdleTrunc turns that into a null result.
                if (truncGroupList[i].OutCode.Equals(outcode) || outcode.Equals("")) return truncGroupList[i];
            }
            return null;
        }

        /// <summary>
        /// 选取一个中继，策略为选择当前没有正在使用的中继，所以一定是建议每个中继组呼出线路要足够多，没有就返回null
        /// </summary>
        /// <param name="outcode"></param>
        /// <returns></returns>
        public static ConfigTruncCh getIdleTrunc(string outcode)
        {
            // Any exception is logged, and control falls through to return null.
            try
            {
                // An unknown outcode gives null here, and the method returns null without
                // searching.
                ConfigTruncGroup ctg = getTruncGroup(outcode);
                if (ctg != null)
                {
                    for (int i = 0; i < ctg.TruncChList.Count; i++)
                    {
                        ConfigTruncCh oifx = (ConfigTruncCh)ctg.TruncChList[i];
                        // Only the standby state is checked, and the list is always scanned from
                        // the start, so channels earlier in TruncChList are picked first.
                        if (ch[oifx.ChIndex].chstate == ChState.S_CALL_STANDBY)
                        {
                            // Locks the trunk channel the same way seat channels are locked, so
                            // the next call passes over it.
                            ch[oifx.ChIndex].chstate = ChState.S_SQS_TEMP;//临时锁定状态，主线程中状态并不会马上改变。当被挂起通道要速度联通其他通道时，不会连接到此通道
                            return oifx;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CShowLog.msg("获取空闲中继出错,请重置该中继中的通道[" + outcode + "]" + nl + ex.ToString(), EConfigLogLevel.必须4);
            }
            // Reached when no group matches, no channel is standby, or an exception was logged.
            return null;
        }
    }
}
