/*
 * Wraps the card driver calls in SsmApi and keeps the per-channel entries in the shared CHAll.ch
 * array in step with them. StartCti loads the driver, builds and fills that array through
 * UpdateChList, and registers pcab as the event handler along with a global timer. pcab then sends
 * each card event to qsPbx or qsRecord by channel type, and sends timer ticks to onTimer. onTimer
 * fires the due entries of a static timer list that TimeAdd fills and TimeRemove empties. The
 * static helpers for tones, ringing, playback, bridging and dialling set channel flags and mark
 * channels changed, and StopFileRecord turns a finished temporary recording into a dated file and
 * a callinfo row.
 */
using System;
using System.Collections;
using System.Text;
using shapi;
using qs.com;
using seltetor.common;
using seltetor.cti;


namespace seltetor
{
    /// <summary>
    /// Cti操作
    /// </summary>
    public class QsCti
    {
        /// <summary>
        /// 最大有效通道数量
        /// </summary>
        public int MaxCh = 0;
        /// <summary>
        /// 最大板卡数量
        /// </summary>
        public int MaxCfgBoard = 0;
        /// <summary>
        /// 检测到的最大板卡数量
        /// </summary>
        public int MaxUsableBoard = 0;
        /// <summary>
        /// 启动Cti
        /// </summary>
        /// <returns></returns>
        public int StartCti()
        {
            // The start-up results are -4 when the native call throws, -2 when the driver is
            // already loaded, -1 when the driver reports an error, -3 for any other non-zero code
            // and 0 on success. The counts, channel array, event handler and timer are set up only
            // after a 0.
            int ires = -4;
            try
            {
                // Both driver configuration files are read from fixed paths under c:\shcti. A
                // result of 0 is the only one that lets start-up go on.
                ires = SsmApi.SsmStartCti("c:\\shcti\\ShConfig.ini", "c:\\shcti\\ShIndex.ini");
            }
            catch
            {
                // An exception from the native call is logged and mapped to -4, so the caller
                // always gets a code instead of the exception.
                CShowLog.msg("初始化失败，驱动程序调用失败", EConfigLogLevel.重要3);
                return -4;
            }
            if (ires == -2)
            {
                CShowLog.msg("初始化失败，因为驱动程序已经装载", EConfigLogLevel.重要3);
                return -2;
            }
            else if (ires == -1)
            {
                // -1 is the case where the driver has its own error text, so that text is logged
                // instead of a fixed message.
                CShowLog.msg(getLastErrmsg(), EConfigLogLevel.重要3);
                return -1;
            }
            else if (ires != 0)
            {
                CShowLog.msg("初始化没成功", EConfigLogLevel.重要3);
                return -3;
            }
            // The board and channel counts are read only after a successful start, because the
            // channel array built below is sized from MaxCh.
            MaxUsableBoard = SsmApi.SsmGetMaxUsableBoard();
            MaxCfgBoard = SsmApi.SsmGetMaxCfgBoard();
            MaxCh = SsmApi.SsmGetMaxCh();
            SsmApi.LoadHZK();
            SsmApi.SetTTSDelay(0);
            // The shared array is rebuilt with one CHAll per channel index. pcab, onTimer and
            // every static helper index into it directly, so a channel index outside 0..MaxCh-1
            // throws there.
            CHAll.ch = new CHAll[MaxCh];
            for (int i = 0; i < MaxCh; i++)
            {
                CHAll.ch[i] = new CHAll();
            }
            // chnum is the bound that pcab and onTimer check before they index the array, so it
            // must equal the array length set just above.
            CHAll.chnum = MaxCh;
            // UpdateChList writes into every array entry, so it has to run after the loop above
            // has created them. CHAll.updateConfig then runs on channels that already have their
            // types.
            UpdateChList();
            CHAll.updateConfig();
            // pcab is added to the handler field of EventSet in work mode 2, and the structure is
            // then passed by reference to SsmSetEvent with -1, -1 and 1.
            EventSet.dwWorkMode = 2;
            EventSet.lpHandlerParam += new LPFNEVENTCALLBACK(pcab);
            SsmApi.SsmSetEvent(-1, -1, 1, ref EventSet);
            // The global timer started here produces the E_SYS_TIMEOUT events that pcab turns into
            // onTimer calls. Without it no TimeAdd entry would ever fire.
            SsmApi.SsmStartTimer(1000, 1);
            return 0;
        }


        /// <summary>
        /// Holds the event registration, including the delegate to pcab. As a field it stays
        /// referenced by this instance for as long as the instance lives.
        /// </summary>
        EVENT_SET_INFO_CALLBACK EventSet = new EVENT_SET_INFO_CALLBACK();

        /// <summary>
        /// 板卡事件
        /// </summary>
        /// <param name="wEvent"></param>
        /// <param name="nReference"></param>
        /// <param name="dwParam"></param>
        /// <param name="dwUser"></param>
        /// <returns></returns>
        public int pcab(ushort wEvent, int nReference, uint dwParam, uint dwUser)
        {

            // Each event is logged at the most detailed level before dispatch. Any exception from
            // a handler is caught and logged here, so the driver gets 0 back in every case.
            try
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; pcab: nReference=" + nReference.ToString() + ";  dwParam=" + dwParam.ToString("X") + ";  dwUser=" + dwUser.ToString() + ";  " + EventCodeStr(wEvent), EConfigLogLevel.详细0);
                // The timer event is not tied to a channel, so it is handled before the channel
                // range check and never reaches the per-type dispatch.
                if (wEvent == (short)EEventCode.E_SYS_TIMEOUT)
                {
                    onTimer();
                }
                else
                {
                    // An event for a channel outside 0..chnum-1 is only logged as a warning. The
                    // same check keeps the array index below in range.
                    if (nReference >= 0 && nReference < CHAll.chnum)
                    {
                        // The dispatch uses the type stored by UpdateChList. 模拟录音 goes to
                        // qsRecord; 模拟中继, 坐席通道, TUP通道, ISDN网络 and ISDN用户 go to qsPbx; 调用失败 and any
                        // other type are dropped.
                        switch (CHAll.ch[nReference].chtype)
                        {                        //按通道类型调用相应的处理函数
                            case EChType.调用失败:
                                break;
                            case EChType.模拟中继:
                                qsPbx.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            case EChType.坐席通道:
                                qsPbx.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            case EChType.模拟录音:
                                qsRecord.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            case EChType.TUP通道:
                                qsPbx.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            case EChType.ISDN网络:// ISDN NET
                                qsPbx.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            case EChType.ISDN用户:
                                qsPbx.Event(wEvent, nReference, dwParam, dwUser);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        CShowLog.msg("通道:" + nReference.ToString() + "; 事件数据超出范围", EConfigLogLevel.警告2);
                    }
                }
            }
            catch (Exception err)
            {
                // The failure log repeats the event details at the highest level so the event can
                // be matched with the exception text logged next.
                CShowLog.msg("通道报错:" + nReference.ToString() + "; pcab: nReference=" + nReference.ToString() + ";  dwParam=" + dwParam.ToString("X") + ";  dwUser=" + dwUser.ToString() + ";  " + EventCodeStr(wEvent), EConfigLogLevel.必须4);
                CShowLog.msg("板卡事件报错:" + err.ToString(), EConfigLogLevel.必须4);
            }
            return 0;
        }
        /// <summary>
        /// Pending timers, each keyed by channel index and timer type, with a start time and an
        /// interval. Every method here locks the list itself, and onTimer holds that lock while its
        /// handlers run.
        /// </summary>
        private static System.Collections.ArrayList timerlist = new System.Collections.ArrayList();
        /// <summary>
        /// 启动计时器
        /// </summary>
        /// <param name="chindex">通道</param>
        /// <param name="interval">秒</param>
        /// <param name="timeType">计时器类型</param>
        public static void TimeAdd(int chindex, int interval, ETimeType timeType)
        {

            // At most one entry exists per channel and type. A second TimeAdd for the same pair
            // restarts the existing entry from now with the new interval. Example: TimeAdd(3, 10,
            // X) then TimeAdd(3, 5, X) leaves one entry for channel 3, due 5 after the second
            // call's timestamp.
            lock (timerlist)
            {
                CShowLog.msg("TimeAdd(" + chindex.ToString() + "," + interval.ToString() + "," + timeType.ToString() + ")", EConfigLogLevel.调试1);
                for (int i = timerlist.Count - 1; i >= 0; i--)
                {
                    QsTimer timer = (QsTimer)timerlist[i];
                    if (timer.chindx.Equals(chindex) && timer.timeType.Equals(timeType))
                    {
                        timer.interval = interval;
                        timer.time = Fun.DateTimeToUTC(DateTime.Now);
                        return;
                    }
                }
                // When no entry exists for the pair, a new one is added that starts counting from
                // the current time.
                QsTimer timer1 = new QsTimer();
                timer1.chindx = chindex;
                timer1.interval = interval;
                timer1.timeType = timeType;
                timer1.time = Fun.DateTimeToUTC(DateTime.Now);
                timerlist.Add(timer1);
            }
        }
        /// <summary>
        /// 是否已存在
        /// </summary>
        /// <param name="chindex">通道</param>
        /// <param name="timeType">计时器类型</param>
        /// <returns></returns>
        public static bool TimeFind(int chindex, ETimeType timeType)
        {
            // true means a timer for this channel and type has not fired yet, because onTimer
            // removes each entry before running its handler.
            lock (timerlist)
            {
                for (int i = timerlist.Count - 1; i >= 0; i--)
                {
                    QsTimer timer = (QsTimer)timerlist[i];
                    if (timer.chindx.Equals(chindex) && timer.timeType.Equals(timeType))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 删除指定类型定时器
        /// </summary>
        /// <param name="chindex">通道</param>
        /// <param name="timeType">计时器类型</param>
        public static void TimeRemove(int chindex, ETimeType timeType)
        {
            lock (timerlist)
            {
                // Only the first match is removed. That is enough because TimeAdd keeps one entry
                // per pair. Removing a pair that has no timer does nothing.
                for (int i = timerlist.Count - 1; i >= 0; i--)
                {
                    QsTimer timer = (QsTimer)timerlist[i];
                    if (timer.chindx.Equals(chindex) && timer.timeType.Equals(timeType))
                    {
                        timerlist.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 删除通道下所有计时器
        /// </summary>
        /// <param name="chindex">通道</param>
        public static void TimeRemove(int chindex)
        {
            lock (timerlist)
            {
                // All timers of the channel are removed. Walking from the end keeps the indexes
                // still to be visited valid while RemoveAt shifts the later items.
                for (int i = timerlist.Count - 1; i >= 0; i--)
                {
                    QsTimer timer = (QsTimer)timerlist[i];
                    if (timer.chindx.Equals(chindex))
                    {
                        timerlist.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// 计时器到时
        /// </summary>
        public void onTimer()
        {
            // Runs on each global timer event that pcab receives. The whole scan runs under the
            // timerlist lock, so a TimeAdd or TimeRemove from another thread waits until every due
            // handler has finished.
            lock (timerlist)
            {
                // A handler may add or remove entries, so the walk goes over a copy and skips an
                // entry that an earlier handler removed.
                foreach (QsTimer timer in timerlist.ToArray())
                {
                    if (!timerlist.Contains(timer)) continue;
                    // An entry is due only when its start time plus interval is strictly below
                    // now. Example: with time 100 and interval 5, nothing happens at 105 and the
                    // entry fires on the first tick at 106 or later.
                    if (timer.time + timer.interval < Fun.DateTimeToUTC(DateTime.Now))
                    {
                        // Entries are one-shot: the fired entry itself is removed before its
                        // handler runs, including entries for unknown types or out-of-range
                        // channels. Handlers run with the lock held; the lock is reentrant on the
                        // same thread, so they can call TimeAdd or TimeRemove themselves.
                        timerlist.Remove(timer);
                        if (timer.chindx >= 0 && timer.chindx < CHAll.chnum)
                        {
                            // Each handled type calls the onTimer method with the same number,
                            // passing the channel's CHAll entry. A type that has no case here is
                            // still removed, but no handler runs for it.
                            switch (timer.timeType)
                            {
                                case ETimeType.呼出按键超时1:
                                    onTimer1(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.到时自动呼出2:
                                    onTimer2(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.等待对方接听超时3:
                                    onTimer3(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.强制清理振铃通道5:
                                    onTimer5(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.语音结束超时7:
                                    onTimer7(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.强制清理通道8:
                                    onTimer8(CHAll.ch[timer.chindx]);
                                    break;
                                case ETimeType.释放模拟线路11:
                                    onTimer11(CHAll.ch[timer.chindx]);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 延时发送忙音
        /// </summary>
        /// <param name="ch"></param>
        public void onTimer1(CHAll ch)
        {
            // Acts only while no called number has been stored and the channel is still in
            // S_CALL_PICKUPED, so a timer that outlives dialling or a hang-up does nothing. The
            // running tone or playback is stopped, then tone 1 is sent.
            CShowLog.msg("onTimer1(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            if (ch.CalledId.Length == 0 && ch.chstate == ChState.S_CALL_PICKUPED)
            {
                StopSendTone(ch.chindex);
                SendTone1(ch.chindex);
            }
        }
        /// <summary>
        /// 超时呼出外线
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer2(CHAll ch)
        {
            CShowLog.msg("onTimer2(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            // Uses the same guard as onTimer1: the call goes out only if no called number is set
            // yet and the channel is still picked up.
            if (ch.CalledId.Length == 0 && ch.chstate == ChState.S_CALL_PICKUPED)
            {
                // The route is looked up from the channel and the digits collected so far in DTMF.
                // When no route matches, the caller gets tone 1 instead of being dialled out.
                ConfigOutRoute route = ConfigOutRoute.getCOR(ch.chindex, ch.DTMF);
                if (route == null)
                {
                    StopSendTone(ch.chindex);
                    SendTone1(ch.chindex);
                    return;
                }
                // The number to dial comes from getTel on the collected digits and is stored in
                // CalledId before dialling. A failed call-out therefore still leaves CalledId set,
                // so a later onTimer1 or onTimer2 for this channel will not act.
                ch.CalledId = route.getTel(ch.DTMF);
                string truncgroup = route.TruncGroup;
                // Only -1 from qsTrunc.CallOut counts as failure and gets tone 1. Any other value
                // is logged as success.
                if (qsTrunc.CallOut(ch.chindex, truncgroup, ch.CalledId) == -1)
                {
                    CShowLog.msg(ch.tostr() + "; 超时呼出失败", EConfigLogLevel.重要3);
                    StopSendTone(ch.chindex);
                    SendTone1(ch.chindex);
                }
                else
                {
                    CShowLog.msg(ch.tostr() + "; 超时呼出成功", EConfigLogLevel.重要3);
                }
            }
        }
        /// <summary>
        /// 挂断超时通道
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer3(CHAll ch)
        {
            CShowLog.msg("onTimer3(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            // No state check is made here. The channel always gets tone 1, and when connectCh is
            // non-negative that channel is cleared through qsPbx.clearChState.
            StopSendTone(ch.chindex);
            SendTone1(ch.chindex);
            if (ch.connectCh >= 0)
            {
                qsPbx.clearChState(ch.connectCh);
            }
        }
        /// <summary>
        /// 强制挂断振铃通道
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer5(CHAll ch)
        {
            CShowLog.msg("onTimer5(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            // The channel is cleared only while it is still ringing, so a call answered before the
            // timer fired is left alone.
            if (ch.chstate == ChState.S_CALL_RINGING)
            {
                qsPbx.clearChState(ch.chindex);
            }
        }
        /// <summary>
        /// 强制结束放音
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer7(CHAll ch)
        {
            // The timeout is handed to the IVR flow as 语音超时事件4. Play, PlayStr and PlayMem remove
            // this timer type before they start, so a timeout from an earlier prompt cannot end a
            // new one.
            seltetor.cti.qsIvrflow.exec(ch.chindex, EIvrEventType.语音超时事件4);
            CShowLog.msg("onTimer7(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
        }
        /// <summary>
        /// 强制挂断通道
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer8(CHAll ch)
        {
            CShowLog.msg("onTimer8(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            // The channel is cleared in whatever state it is in.
            qsPbx.clearChState(ch.chindex);
        }
        /// <summary>
        /// 挂断模拟线路
        /// </summary>
        /// <param name="ch"></param>
        private void onTimer11(CHAll ch)
        {
            CShowLog.msg("onTimer11(" + ch.chindex.ToString() + ")", EConfigLogLevel.调试1);
            // Acts only while the channel is in S_SQS_TEMP. The state is then re-read from the
            // driver and the channel is marked changed.
            if (ch.chstate == ChState.S_SQS_TEMP)
            {
                ch.chstate = (ChState)SsmApi.SsmGetChState(ch.chindex);
                onaction(ch.chindex);
            }
        }
        #region 不知道什么事件
        /// <summary>
        /// 事件编码格式
        /// </summary>
        /// <param name="f">事件数据</param>
        /// <returns></returns>
        public string EventCodeStr(ushort f)
        {
            // Maps an event code to a label for the logs. The enum cast does not check the value,
            // so an unlisted code reaches default and gives an empty string, and the log line then
            // ends after its separator.
            switch ((EEventCode)f)
            {
                case EEventCode.E_PROC_Recognize:
                    return "E_PROC_Recognize Y 语音识别结束";
                case EEventCode.E_CHG_ISDNStatus:
                    return "E_CHG_ISDNStatus — ISDN：ISDN协议的LAPD层状态发生变化";
                case EEventCode.E_RCV_Ss7Msu:
                    return "E_RCV_Ss7Msu — SS7：从SS7服务器收到新的消息（MSU）";
                case EEventCode.E_CHG_Mtp3State:
                    return "E_CHG_Mtp3State — SS7：SS7服务器Mtp3层的状态发生变化，通常用于指示到某个DPC的路由是否可用";
                case EEventCode.NULL_Reserved:
                    return " 保留";
                case EEventCode.E_CHG_FaxPages:
                    return "E_CHG_FaxPages Y 传真通道：驱动程序完成一页传真的接收或发送";
                case EEventCode.E_PROC_FaxEnd:
                    return "E_PROC_FaxEnd Y 传真通道：驱动程序完成传真的发送或接收任务";
                case EEventCode.E_CHG_PcmLinkStatus:
                    return "E_CHG_PcmLinkStatus Y 数字中继线的同步状态发生变化";
                case EEventCode.E_CHG_LineVoltage:
                    return "E_CHG_LineVoltage — 模拟电话线路上的电压发生变化";
                case EEventCode.E_RCV_CAS:
                    return "E_RCV_CAS — SS1通道：对端交换机的ABCD信令码发生变化";
                case EEventCode.E_RCV_R2:
                    return "E_RCV_R2 — SS1通道：收到对端交换机的R2信号";
                case EEventCode.E_PROC_WaitDTMF:
                    return "E_PROC_WaitDTMF Y WaitDTMF任务完成，任务通过函数SsmSetWaitDtmf、SsmSetWaitDtmfEx或SsmSetWaitDtmfExA提交";
                case EEventCode.E_CHG_RcvDTMF:
                    return "E_CHG_RcvDTMF Y DTMF检测器：收到一个DTMF字符";
                case EEventCode.E_PROC_SendDTMF:
                    return "E_PROC_SendDTMF Y DTMF发生器：发送DTMF的任务完成，发送DTMF任务由函数SsmTxDtmf启动";
                case EEventCode.E_PROC_SendFlash:
                    return "E_PROC_SendFlash Y 发送闪断信号的任务完成";
                case EEventCode.E_PROC_PlayEnd:
                    return "E_PROC_PlayEnd Y 放音操作：放音任务结束。放音任务可以由下列函数之一启动:";
                case EEventCode.E_PROC_PlayFile:
                    return "E_PROC_PlayFile — 放音操作：文件放音进程指示";
                case EEventCode.E_PROC_PlayFileList:
                    return "E_PROC_PlayFileList — 放音操作：驱动程序完成文件序列中一个文件的播放";
                case EEventCode.E_PROC_PlayMem:
                    return "E_PROC_PlayMem — 放音操作：单个内存播放任务的进展指示";
                case EEventCode.E_PROC_RecordEnd:
                    return "E_PROC_RecordEnd Y 录音操作：录音任务终止";
                case EEventCode.E_PROC_RecordFile:
                    return "E_PROC_RecordFile — 录音操作：文件录音任务的进展指示";
                case EEventCode.E_PROC_RecordMem:
                    return "E_PROC_RecordMem — 录音操作：内存录音任务的进展指示";
                case EEventCode.E_PROC_SendFSK:
                    return "E_PROC_SendFSK Y FSK数据发送器完成全部数据的发送";
                case EEventCode.E_PROC_RcvFSK:
                    return "E_PROC_RcvFSK Y RcvFSK任务结束";
                case EEventCode.E_CHG_ChState:
                    return "E_CHG_ChState Y 状态机：通道状态发生变化";
                case EEventCode.E_PROC_AutoDial:
                    return "E_PROC_AutoDial Y 状态机：AutoDial任务有进展";
                case EEventCode.E_CHG_RemoteChBlock:
                    return "E_CHG_RemoteChBlock — TUP/ISUP通道：闭塞对端通道的操作完成";
                case EEventCode.E_CHG_RemotePCMBlock:
                    return "E_CHG_RemotePCMBlock — TUP/ISUP通道：闭塞对端PCM的操作完成";
                case EEventCode.E_SYS_ActualPickup:
                    return "E_SYS_ActualPickup — 模拟中继线通道：摘机命令执行完毕";
                case EEventCode.E_CHG_RingFlag:
                    return "E_CHG_RingFlag — 模拟中继线通道/模拟电话线录音通道：铃流信号的电平发生变化";
                case EEventCode.E_CHG_RingCount:
                    return "E_CHG_RingCount Y 模拟中继线通道：铃流信号检测器中信号周期的计数器发生变化";
                case EEventCode.E_CHG_CIDExBuf:
                    return "E_CHG_CIDExBuf Y FSK和DTMF的主叫号码信息扩展缓冲区：主叫号码扩展缓冲区的长度发生变化";
                case EEventCode.E_CHG_RxPhoNumBuf:
                    return "E_CHG_RxPhoNumBuf Y DTMF检测器：收到新的被叫号码";
                case EEventCode.E_CHG_PolarRvrsCount:
                    return "E_CHG_PolarRvrsCount — 模拟中继线通道：在线路上检测到一次极性反转";
                case EEventCode.E_SYS_RemotePickup:
                    return "E_SYS_RemotePickup — 模拟中继线通道：增强的远端摘机检测器检测到被叫用户摘机";
                case EEventCode.E_CHG_FlashCount:
                    return "E_CHG_FlashCount Y 坐席通道或者录音通道：在电话机上检测到一次闪断操作";
                case EEventCode.E_CHG_HookState:
                    return "E_CHG_HookState Y 坐席通道：话机上检测到摘机或挂机动作";
                case EEventCode.E_CHG_ToneAnalyze:
                    return "E_CHG_ToneAnalyze Y 信号音检测器：分析结果发生变化";
                case EEventCode.E_OverallEnergy:
                    return "E_OverallEnergy — 信号音检测器：线路上的全频能量发生变化";
                case EEventCode.E_CHG_OvrlEnrgLevel:
                    return "E_CHG_OvrlEnrgLevel Y 信号音检测器：全频能量标识输出事件，由OvrlEnrgEventOut配置项决定是否输出";
                case EEventCode.E_CHG_BusyTone:
                    return "E_CHG_BusyTone Y 信号音检测器：呼叫进程音检测器检测到的忙音周期的个数发生变化";
                case EEventCode.E_CHG_BusyToneEx:
                    return "E_CHG_BusyToneEx — 信号音检测器：采用背靠背忙音检测算法检测到的忙音信号";
                case EEventCode.E_CHG_VocFxFlag:
                    return "E_CHG_VocFxFlag Y 信号音检测器：单音频信号音的电平发生变化，通常用于传真信号音的检测";
                case EEventCode.E_CHG_ToneValue:
                    return "E_CHG_ToneValue — 信号音检测器：信号音的电平发生变化";
                case EEventCode.E_CHG_RingEchoToneTime:
                    return "E_CHG_RingEchoToneTime — 信号音检测器：回铃音计数器的值发生变化";
                case EEventCode.E_CHG_PeakFrq:
                    return "E_CHG_PeakFrq — 信号音检测器：峰值频率发生变化";
                case EEventCode.E_SYS_BargeIn:
                    return "E_SYS_BargeIn Y Barge In检测器：检测结果发生变化";
                case EEventCode.E_SYS_NoSound:
                    return "E_SYS_NoSound Y 信号音检测器：线路上保持静默";
                case EEventCode.E_SYS_TIMEOUT:
                    return "E_SYS_TIMEOUT Y 全局定时器：由函数SsmStartTimer启动的定时器发生溢出";
                case EEventCode.E_CHG_SpyState:
                    return "E_CHG_SpyState — DTP系列：监控电路的状态发生变化";
                case EEventCode.NULL_Reserved_2:
                    return " 保留";
                case EEventCode.E_CHG_CICRxPhoNumBuf:
                    return "E_CHG_CICRxPhoNumBuf — SS7虚电路：收到新的被叫号码";
                case EEventCode.E_CHG_CICState:
                    return "E_CHG_CICState — SS7虚电路：电路状态发生变化";
                case EEventCode.E_PROC_CICAutoDial:
                    return "E_PROC_CICAutoDial — SS7虚电路：ShgAutoDial任务有进展";
                case EEventCode.E_RCV_Ss7IsupUtuinf:
                    return "E_RCV_Ss7IsupUtuinf — SS7：收到USR消息事件";
                case EEventCode.E_CHG_Mtp2Status:
                    return "E_CHG_Mtp2Status Y SS7信令链路：信令链路的状态发生变化";
                case EEventCode.E_RCV_DSTDChannel:
                    return "E_RCV_DSTDChannel Y DST系列：D通道事件";
                case EEventCode.E_RCV_Ss7SpyMsu:
                    return "E_RCV_Ss7SpyMsu — SS7：从SS7服务器收到新的监控消息（MSU）";
                case EEventCode.E_CHG_ToneDetector:
                    return "E_CHG_ToneDetector Y 信号音检测器：新检测模式结果输出事件";
                case EEventCode.E_CHG_ToneDetectorItem:
                    return "E_CHG_ToneDetectorItem — 信号音检测器：新检测模式信号音周期计数事件";
                case EEventCode.E_PROC_FaxDcnTag:
                    return "E_PROC_FaxDcnTag Y 传真通道：传真接收成功结束时，判断对方传真是否强制停止过";
                case EEventCode.E_CHG_AMD:
                    return "E_CHG_AMD Y 信号音检测器，分析是否有真人摘机";
                case EEventCode.E_RCV_Ss7IsupCpg:
                    return "E_RCV_Ss7IsupCpg — SS7：收到CPG消息事件";
                case EEventCode.E_CHG_CbChStatus:
                    return "E_CHG_CbChStatus — 大容量坐席：监控板卡通道与大容量坐席模块连接状态发生的变化";
                case EEventCode.E_REFER_Status:
                    return
                        "E_REFER_Status — SsmIpInitiateTransfer呼转后的状态";
                case EEventCode.E_CHG_SpyHangupInfo:
                    return "E_CHG_SpyHangupInfo — DTP系列：监控电路收到挂机事件";
                case EEventCode.E_CHG_CallBackRingCount:
                    return "E_CHG_CallBackRingCount Y 模拟中继线通道：回呼铃流信号检测器中信号周期的计数器发生变化";
                case EEventCode.E_CHG_RcvMF:
                    return "E_CHG_RcvMF — ATP系列：收到新的MF字符";
                case EEventCode.E_CHG_Pcm32LineState:
                    return "E_CHG_Pcm32LineState Y PCM1280E：PCM32通道的同步状态值或信号状态值变化";
                default:
                    return "";
            }
        }
        #endregion
        /// <summary>
        /// Fills each array entry from the driver and numbers channels within their category. The
        /// three counters are reset first, so a repeated call numbers each category from 0 again.
        /// </summary>
        public void UpdateChList()
        {
            usertempindex = 0;
            trunctempindex = 0;
            recordtempindex = 0;
            for (int i = 0; i < MaxCh; i++)
            {
                // The recording mixer is set with 1 and 1 on every channel before its type is
                // read, whatever that type turns out to be.
                SsmApi.SsmSetRecMixer(i, 1, 1);
                int a = SsmApi.SsmGetChType(i);
                CHAll.ch[i].chindex = i;
                // The state starts as S_CALL_OFFLINE, so a channel whose state query throws still
                // has a defined state.
                CHAll.ch[i].chstate = ChState.S_CALL_OFFLINE;
                try
                {
                    CHAll.ch[i].chtype = (EChType)a;
                    // Casting an int to an enum does not throw, so the catch is reached only
                    // through the state query. That case sets the type to 调用失败, which pcab
                    // ignores, and leaves the state offline.
                    CHAll.ch[i].chstate = (ChState)SsmApi.SsmGetChState(i);
                }
                catch
                {
                    CHAll.ch[i].chtype = EChType.调用失败;
                }
                int nBoardNumber = -1;
                int nChipNumber = -1;
                // The switch uses the raw type a and not chtype, so a channel marked 调用失败 is still
                // set up by its real type. cfgtype stays 未知 for types not listed, including
                // ISDN用户, and those channels get no thindex and no initCh call.
                CHAll.ch[i].cfgtype = EConfigChType.未知;
                switch (a)
                {
                    case (int)EChType.模拟中继:
                        updatechinit(i, EConfigChType.中继);
                        break;
                    case (int)EChType.坐席通道:
                        updatechinit(i, EConfigChType.座席);
                        break;
                    case (int)EChType.模拟录音:
                        updatechinit(i, EConfigChType.录音);
                        break;
                    case (int)EChType.TUP通道:
                        updatechinit(i, EConfigChType.中继);
                        break;
                    case (int)EChType.ISDN网络:
                        updatechinit(i, EConfigChType.中继);
                        break;
                    default:
                        break;
                }
                // The board number reported for the channel decides which PCI serial number is
                // stored. When the lookup returns a negative value, PciSerialNo is left as it was.
                int a2 = SsmApi.SsmGetChHdInfo(i, ref nBoardNumber, ref nChipNumber);
                if (a2 >= 0)
                {
                    uint serialNumb = SsmApi.SsmGetPciSerialNo(nBoardNumber);
                    CHAll.ch[i].PciSerialNo = serialNumb.ToString();
                }
            }
        }
        /// <summary>
        /// Per-category counters that give each seat, trunk and recording channel a 0-based
        /// position in channel order. Example: trunks on channels 0-3 and seats on 4-7 give thindex
        /// 0-3 in both groups.
        /// </summary>
        private int usertempindex = 0;
        private int trunctempindex = 0;
        private int recordtempindex = 0;
        /// <summary>
        /// 通道初始化
        /// </summary>
        /// <param name="i">通道</param>
        /// <param name="cfgtype">类型</param>
        private void updatechinit(int i, EConfigChType cfgtype)
        {
            CHAll.ch[i].cfgtype = cfgtype;
            // Seats and trunks are set up through qsPbx and recording channels through qsRecord,
            // matching where pcab sends their events. thindex is read before the counter is
            // raised, so the first channel of each category gets 0.
            switch (cfgtype)
            {
                case EConfigChType.座席:
                    qsPbx.initCh(i);
                    CHAll.ch[i].thindex = usertempindex;
                    usertempindex++;
                    break;
                case EConfigChType.中继:
                    qsPbx.initCh(i);
                    CHAll.ch[i].thindex = trunctempindex;
                    trunctempindex++;
                    break;
                case EConfigChType.录音:
                    qsRecord.initCh(i);
                    CHAll.ch[i].thindex = recordtempindex;
                    recordtempindex++;
                    break;
            }
        }
        /// <summary>
        /// 获取主叫号码
        /// </summary>
        /// <param name="nReference"></param>
        /// <returns></returns>
        public static string GetCallerId(int nReference)
        {
            // The driver fills a fixed 200-byte buffer. Decoding all 200 bytes leaves trailing NUL
            // characters, which the Trim removes along with spaces, tabs and line breaks.
            byte[] bCalledId = new byte[200];
            int ires = SsmApi.SsmGetCallerId(nReference, bCalledId);
            string s = Encoding.UTF8.GetString(bCalledId);
            s = s.Trim("\r\n\0 \t".ToCharArray());
            CShowLog.msg("通道:" + nReference.ToString() + "; SsmApi.SsmGetCallerId(" + nReference.ToString() + "); s=" + s + "; result=" + ires.ToString(), EConfigLogLevel.调试1);
            // -1 adds the driver's error text to the log but does not stop the method. Whatever
            // was decoded is still returned.
            if (ires == -1)
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            // The driver's caller-ID buffer is cleared only after a non-empty read. An empty read
            // leaves that buffer untouched.
            if (s.Length > 0)
            {
                SsmApi.SsmClearCallerId(nReference);
            }
            return s;
        }
        /// <summary>
        /// 获取DTMF
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static char GetDtmf(int chindex)
        {
            // Only the first received digit is returned as a char, and the whole receive buffer is
            // cleared afterwards, so any later digits already buffered are discarded. If the
            // driver writes nothing, the result is the NUL char.
            byte dtmf = 0;
            CShowLog.msg(dtmf.ToString(), EConfigLogLevel.调试1);
            SsmApi.SsmGet1stDtmf(chindex, ref dtmf);
            SsmApi.SsmClearRxDtmfBuf(chindex);
            return (char)dtmf;
        }
        /// <summary>
        /// 获取主叫扩展号码
        /// </summary>
        /// <param name="nReference"></param>
        /// <returns></returns>
        public static string GetCallerIdEx(int nReference)
        {
            // Follows the same steps as GetCallerId through the extended caller-ID calls, and it
            // clears only the extended buffer.
            byte[] bCalledId = new byte[200];
            int ires = SsmApi.SsmGetCallerIdEx(nReference, bCalledId);
            string s = Encoding.UTF8.GetString(bCalledId);
            s = s.Trim("\r\n\0 \t".ToCharArray());
            CShowLog.msg("通道:" + nReference.ToString() + "; SsmApi.SsmGetCallerIdEx(" + nReference.ToString() + "); s=" + s + "; result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            if (s.Length > 0)
            {
                SsmApi.SsmClearCallerIdEx(nReference);
            }
            return s;
        }

        /// <summary>
        /// 获取电压
        /// </summary>
        /// <returns></returns>
        public static int GetVoltage(int chindex)
        {
            // The driver's value is returned unchanged, with no logging and no error check.
            return SsmApi.SsmGetLineVoltage(chindex);
        }

        /// <summary>
        /// 发送标准忙音
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int SendTone0(int chindex)
        {
            // Unlike SendTone1 to SendTone3, tone 0 also sets the channel to S_CALL_PICKUPED,
            // which is the state that onTimer1 and onTimer2 test for.
            CHAll.ch[chindex].chstate = ChState.S_CALL_PICKUPED;
            return SendTone(chindex, 0);
        }
        /// <summary>
        /// 发送忙音1
        /// </summary>
        /// <param name="chindex"></param>
        public static int SendTone1(int chindex)
        {
            return SendTone(chindex, 1);
        }
        /// <summary>
        /// 发送忙音2
        /// </summary>
        /// <param name="chindex"></param>
        public static int SendTone2(int chindex)
        {
            return SendTone(chindex, 2);
        }
        /// <summary>
        /// 发送忙音3
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int SendTone3(int chindex)
        {
            return SendTone(chindex, 3);
        }
        /// <summary>
        /// 发送声音
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        private static int SendTone(int chindex, int flag)
        {
            // The four public variants pass flags 0 to 3. bTone is set before the driver call and
            // stays true even when the call returns -1, and the channel is marked changed in both
            // cases.
            CHAll.ch[chindex].bTone = true;
            int ires = SsmApi.SsmSendTone(chindex, flag);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmSendTone(" + chindex.ToString() + "," + flag.ToString() + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            onaction(chindex);
            return ires;
        }
        /// <summary>
        /// 停止发送标准音
        /// </summary>
        /// <param name="chindex"></param>
        public static void StopSendTone(int chindex)
        {
            // Stopping the tone also stops playback through StopPlay, so bTone and bPlay both end
            // false whichever one was active.
            SsmApi.SsmStopSendTone(chindex);
            StopPlay(chindex);
            CHAll.ch[chindex].bTone = false;

            onaction(chindex);
        }
        /// <summary>
        /// 呼入振铃
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static int SendRing(int chindex, string phone)
        {
            if (phone.Equals(""))
            {
                // An empty number is replaced by "0". That value is used only when the seat's
                // configuration allows showing the number.
                phone = "0";
            }
            ConfigUserCh userCh = ConfigUserCh.getUserCh(chindex);
            int ires = -1;
            // The caller's number is sent only when a seat configuration exists for the channel
            // and has Showtel set. Otherwise the fixed string "000" is sent. Both go to the driver
            // with 1000.
            if (userCh != null && userCh.Showtel)
            {
                ires = SsmApi.SsmStartRingWithCIDStr(chindex, phone, (uint)phone.Length, 1000);
            }
            else
            {
                string s = "000";
                ires = SsmApi.SsmStartRingWithCIDStr(chindex, s, (uint)s.Length, 1000);
            }
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmStartRingWithCIDStr(" + chindex.ToString() + ", " + phone + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            // Only a 0 result marks the channel as ringing and changed. ringTime is set on the
            // first successful ring, while it is still DateTime.MinValue, and is kept on later
            // rings.
            if (ires == 0)
            {
                CHAll.ch[chindex].bRing = true;
                onaction(chindex);
                if (CHAll.ch[chindex].ringTime == DateTime.MinValue)
                {
                    CHAll.ch[chindex].ringTime = DateTime.Now;
                }
            }
            return ires;
        }
        /// <summary>
        /// 停止振铃
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int StopRing(int chindex)
        {
            // bRing is cleared whatever the driver returns, so the flag reads false even when -1
            // was logged.
            int ires = SsmApi.SsmStopRing(chindex);
            CHAll.ch[chindex].bRing = false;
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.StopRing(" + chindex.ToString() + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 播放文件1
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public static int Play(int chindex, string file)
        {
            // bPlay is set before the driver call, and any pending 语音结束超时7 timer for the channel
            // is removed, so a timeout from an earlier prompt cannot fire during this one.
            CHAll.ch[chindex].bPlay = true;
            TimeRemove(chindex, ETimeType.语音结束超时7);
            // 7, 0 and 0 are passed to SsmPlayFile as given. The result is returned unchanged, and
            // -1 is logged with the driver's error text.
            int ires = SsmApi.SsmPlayFile(chindex, file, 7, 0, 0);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmPlayFile(" + chindex.ToString() + "," + file + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 播放文件2
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int PlayStr(int chindex, string str)
        {
            CHAll.ch[chindex].bPlay = true;
            TimeRemove(chindex, ETimeType.语音结束超时7);
            // Speaks the text through PlayText instead of playing a file. The flag, timer and
            // logging steps are the same as in Play.
            int ires = SsmApi.PlayText(chindex, str);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.PlayText(" + chindex.ToString() + "," + str + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 播放内存流
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int PlayMem(int chindex, byte[] b)
        {
            CHAll.ch[chindex].bPlay = true;
            TimeRemove(chindex, ETimeType.语音结束超时7);
            // The buffer is passed with its length and the range 0 to length-1. Example: a
            // 1600-byte array gives 1600, 0 and 1599.
            int ires = SsmApi.SsmPlayMem(chindex, 7, b, (uint)b.Length, 0, (uint)(b.Length - 1));
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmPlayMem(" + chindex.ToString() + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 停止播放
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int StopPlay(int chindex)
        {
            // bPlay is cleared before the driver call and stays cleared whatever the call returns.
            CHAll.ch[chindex].bPlay = false;
            return SsmApi.SsmStopPlay(chindex);
        }
        /// <summary>
        /// 启动录音
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        internal static int StartRecord(int chindex, string file)
        {
            CHAll.ch[chindex].bRecord = true;
            // The configured voice format is cast to an int and passed to SsmRecToFile as its
            // third argument. The other arguments are passed as given.
            int headl = (int)Program.config.record.Voiceformat;
            int ires = SsmApi.SsmRecToFile(chindex, file, headl, 0, UInt32.MaxValue, UInt32.MaxValue, 0);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.StartRecord(" + chindex.ToString() + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 停止录音
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        internal static int StopRecord(int chindex)
        {
            // Clears bRecord and stops the driver's file recording. It neither copies the file nor
            // writes a callinfo row; StopFileRecord does those.
            CHAll.ch[chindex].bRecord = false;
            return SsmApi.SsmStopRecToFile(chindex);
        }
        /// <summary>
        /// 错误内容
        /// </summary>
        /// <returns></returns>
        public static string getLastErrmsg()
        {
            // The driver writes its last error text into a builder with capacity 200, and that
            // text is returned. Many warning logs in this class append it.
            StringBuilder sb = new StringBuilder(200);
            SsmApi.SsmGetLastErrMsg(sb);
            return sb.ToString();
        }
        /// <summary>
        /// 获取呼出状态
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int getAutoDial(int chindex)
        {
            return SsmApi.SsmChkAutoDial(chindex);
        }
        /// <summary>
        /// 呼出失败原因
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static string getdialerr(int chindex)
        {
            try
            {
                // The label starts with the numeric reason code. An unlisted code gives the number
                // followed by ", other err". An exception from the driver call is logged and gives
                // an empty string.
                int a = SsmApi.SsmGetAutoDialFailureReason(chindex);
                switch (a)
                {
                    case (int)EAutoDialFailureReason.ATDL_NULL: return " 0, ATDL_NULL= 没有呼出任务";
                    case (int)EAutoDialFailureReason.ATDL_Cancel: return " 1, ATDL_Cancel= 应用程序主动取消";
                    case (int)EAutoDialFailureReason.ATDL_WaitDialAnsTimeout: return " 2, ATDL_WaitDialAnsTimeout= 等待被叫应答超时";
                    case (int)EAutoDialFailureReason.ATDL_WaitRemotePickupTimeout: return " 3, ATDL_WaitRemotePickupTimeout= 等待被叫摘机超时";
                    case (int)EAutoDialFailureReason.ATDL_PcmSyncLos: return " 4, ATDL_PcmSyncLos= PCM链路基本祯失步超过100ms";
                    case (int)EAutoDialFailureReason.ATDL_Mtp3Unusable: return "10,ATDL_Mtp3Unusable= No.7信令：信令不可用";
                    case (int)EAutoDialFailureReason.ATDL_RcvSSB: return "11,ATDL_RcvSSB= No.7信令：收到SSB";
                    case (int)EAutoDialFailureReason.ATDL_RcvSLB: return "12,ATDL_RcvSLB= No.7信令：收到SLB";
                    case (int)EAutoDialFailureReason.ATDL_RcvSTB: return "13,ATDL_RcvSTB= No.7信令：收到STB";
                    case (int)EAutoDialFailureReason.ATDL_RcvUNN: return "14,ATDL_RcvUNN= No.7信令：收到UNN";
                    case (int)EAutoDialFailureReason.ATDL_RcvSEC: return "15,ATDL_RcvSEC= No.7信令：收到SEC";
                    case (int)EAutoDialFailureReason.ATDL_RcvCGC: return "16,ATDL_RcvCGC= No.7信令：收到CGC";
                    case (int)EAutoDialFailureReason.ATDL_RcvNNC: return "17,ATDL_RcvNNC= No.7信令：收到NNC";
                    case (int)EAutoDialFailureReason.ATDL_RcvCFL: return "18,ATDL_RcvCFL= No.7信令：收到CFL";
                    case (int)EAutoDialFailureReason.ATDL_RcvLOS: return "19,ATDL_RcvLOS= No.7信令：收到LOS";
                    case (int)EAutoDialFailureReason.ATDL_RcvSST: return "20,ATDL_RcvSST= No.7信令：收到SST";
                    case (int)EAutoDialFailureReason.ATDL_RcvACB: return "21,ATDL_RcvACB= No.7信令：收到ACB";
                    case (int)EAutoDialFailureReason.ATDL_RcvDPN: return "22,ATDL_RcvDPN= No.7信令：收到DPN";
                    case (int)EAutoDialFailureReason.ATDL_RcvEUM: return "23,ATDL_RcvEUM= No.7信令：收到EUM";
                    case (int)EAutoDialFailureReason.ATDL_RcvADI: return "24,ATDL_RcvADI= No.7信令：收到ADI";
                    case (int)EAutoDialFailureReason.ATDL_RcvBLO: return "25,ATDL_RcvBLO= No.7信令：收到BLO";
                    case (int)EAutoDialFailureReason.ATDL_DoubleOccupy: return "26,ATDL_DoubleOccupy= No.7信令：检出同抢";
                    case (int)EAutoDialFailureReason.ATDL_CircuitReset: return "27,ATDL_CircuitReset= No.7信令：收到电路/群复原信号";
                    case (int)EAutoDialFailureReason.ATDL_BlockedByRemote: return "28,ATDL_BlockedByRemote= No.7信令：电路被对端交换机闭塞";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitOccupyAckTimeout: return "40,ATDL_SS1WaitOccupyAckTimeout= No.1信令：等待占用应答信号超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvCAS_HANGUP: return "41,ATDL_SS1RcvCAS_HANGUP= No.1信令：收到后向拆线信号";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvA4: return "42,ATDL_SS1RcvA4= No.1信令：收到A4信号（机键拥塞）";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvA5: return "43,ATDL_SS1RcvA5= No.1信令：收到A5信号（空号）";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvUndefinedAx: return "44,ATDL_SS1RcvUndefinedAx= No.1信令：收到未定义的后向A组信号";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvUndefinedAxOnTxCallerId: return "45,ATDL_SS1RcvUndefinedAxOnTxCallerId= No.1信令：送主叫时收到未定义的后向A组信号";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitAxTimeout: return "46,ATDL_SS1WaitAxTimeout= No.1信令：等候接收后向A组信号超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitAxStopTimeout: return "47,ATDL_SS1WaitAxStopTimeout= No.1信令：等候后向A组信号停发超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitAxTimeoutOnTxCallerId: return "48,ATDL_SS1WaitAxTimeoutOnTxCallerId= No.1信令：送主叫时等候后向A组信号超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitAxStopTimeoutOnTxCallerId: return "49 ATDL_SS1WaitAxStopTimeoutOnTxCallerId=, No.1信令：送主叫时等候后向A组信号停发超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvKB2: return "50,ATDL_SS1RcvKB2= No.1信令：收到KB2信号(用户“市忙”)";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvKB3: return "51,ATDL_SS1RcvKB3= No.1信令：收到KB3信号(用户“长忙”)";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvKB4: return "52,ATDL_SS1RcvKB4= No.1信令：收到KB4信号（机键拥塞）";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvKB5: return "53,ATDL_SS1RcvKB5= No.1信令：收到KB5信号（空号）";
                    case (int)EAutoDialFailureReason.ATDL_SS1RcvUndefinedKB: return "54,ATDL_SS1RcvUndefinedKB= No.1信令：收到未定义的KB信号";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitKBTimeout: return "55,ATDL_SS1WaitKBTimeout= No.1信令：接收后向KB信号超时";
                    case (int)EAutoDialFailureReason.ATDL_SS1WaitKBStopTimeout: return "56,ATDL_SS1WaitKBStopTimeout= No.1信令：等候被叫方停发后向KB信号超时";
                    case (int)EAutoDialFailureReason.ATDL_ISDNNETISBUS: return "60,ATDL_ISDNNETISBUS=ISDN：网络忙";
                    case (int)EAutoDialFailureReason.ATDL_ISDNEMPTYNO: return "61,ATDL_ISDNEMPTYNO=ISDN:所拨的是空号.";
                    case (int)EAutoDialFailureReason.ATDL_IllegalMessage: return "65,ATDL_IllegalMessage =     SS7:非法消息";
                    case (int)EAutoDialFailureReason.ATDL_RcvREL: return "66,ATDL_RcvREL=ISUP:收到释放消息";
                    case (int)EAutoDialFailureReason.ATDL_RcvCBK: return "67,ATDL_RcvCBK=TUP: Rcv CBK Dial Failure";
                    default: return a + ", other err";
                }
            }
            catch (Exception ex)
            {
                CShowLog.msg("getdialerr:" + ex.ToString(), EConfigLogLevel.必须4);
                return "";
            }
        }
        /// <summary>
        /// 模拟摘机
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int Pickup(int chindex)
        {
            // The driver result is returned unchanged. Only -1 adds the driver's error text to the
            // log.
            int a = SsmApi.SsmPickup(chindex);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmPickup(" + chindex.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            if (a == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return a;
        }
        /// <summary>
        /// 模拟挂机
        /// </summary>
        /// <param name="chindex"></param>
        /// <returns></returns>
        public static int Hangup(int chindex)
        {
            // Follows the same pattern as Pickup: the result is logged and returned, and -1 adds
            // the driver's error text.
            int a = SsmApi.SsmHangup(chindex);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmHangup(" + chindex.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            if (a == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return a;
        }

        /// <summary>
        /// 通话
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="chindex2"></param>
        /// <returns></returns>
        public static int TalkWithRing(int chindex, int chindex2)
        {
            // Bridges the two channels and logs the result. No state, flag, timer or recording
            // change is made, unlike TalkWith and TalkWithConning.
            int a = SsmApi.SsmTalkWith(chindex, chindex2);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmTalkWith(" + chindex.ToString() + ", " + chindex2.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            return a;
        }
        /// <summary>
        /// 通话并录音
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="chindex2"></param>
        /// <returns></returns>
        public static int TalkWithConning(int chindex, int chindex2)
        {
            // Unlike TalkWith, this does not pick up chindex2, and it runs the state, timer and
            // recording steps below for any bridge result.
            int a = SsmApi.SsmTalkWith(chindex, chindex2);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmTalkWith(" + chindex.ToString() + ", " + chindex2.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            CHAll.ch[chindex].chstate = ChState.S_CALL_TALKING;
            CHAll.ch[chindex2].chstate = ChState.S_CALL_TALKING;
            // ClearRingTone stops any running recording through StopRecord, not StopFileRecord, so
            // that recording is neither copied nor logged.
            ClearRingTone(chindex, false);
            ClearRingTone(chindex2, false);
            // All pending timers of both channels are dropped, so no ringing, dialling or playback
            // timeout from before the bridge can fire during the talk.
            TimeRemove(chindex);
            TimeRemove(chindex2);
            onaction(chindex);
            onaction(chindex2);
            CShowLog.msg(CHAll.ch[chindex].tostr() + "; 通话成功; " + CHAll.ch[chindex2].tostr(), EConfigLogLevel.重要3);
            // Only one side is recorded. With two seats, chindex is chosen when its flag is CO or
            // ZO, and chindex2 otherwise. With one seat, that seat is chosen. Recording starts
            // only if that seat's configuration exists and has Record set.
            if (CHAll.ch[chindex].cfgtype == EConfigChType.座席 && CHAll.ch[chindex2].cfgtype == EConfigChType.座席)
            {
                if ((CHAll.ch[chindex].flag == EChFlag.CO || CHAll.ch[chindex].flag == EChFlag.ZO))
                {
                    ConfigUserCh seltetor2 = Program.config.user.getChCh(chindex);
                    if (seltetor2 != null && seltetor2.Record)
                    {
                        StartFileRecord(chindex);
                    }
                }
                else
                {
                    ConfigUserCh userch = Program.config.user.getChCh(chindex2);
                    if (userch != null && userch.Record)
                    {
                        StartFileRecord(chindex2);
                    }
                }
            }
            else if (CHAll.ch[chindex].cfgtype == EConfigChType.座席)
            {
                ConfigUserCh userch = Program.config.user.getChCh(chindex);
                if (userch != null && userch.Record)
                {
                    StartFileRecord(chindex);
                }
            }
            else if (CHAll.ch[chindex2].cfgtype == EConfigChType.座席)
            {
                ConfigUserCh userch = Program.config.user.getChCh(chindex2);
                if (userch != null && userch.Record)
                {
                    StartFileRecord(chindex2);
                }
            }
            return a;
        }
        /// <summary>
        /// 两通道通话
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="chindex2"></param>
        /// <returns></returns>
        public static int TalkWith(int chindex, int chindex2)
        {
            // The second channel is picked up first, and only the bridge result decides whether
            // the talk counts as set up.
            Pickup(chindex2);
            int a = SsmApi.SsmTalkWith(chindex, chindex2);

            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.SsmTalkWith(" + chindex.ToString() + ", " + chindex2.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            // Only 0 from the bridge sets both channels to S_CALL_TALKING, stops their ringing,
            // tones, playback and recording, drops their timers and marks them changed.
            if (a == 0)
            {
                CHAll.ch[chindex].chstate = ChState.S_CALL_TALKING;
                CHAll.ch[chindex2].chstate = ChState.S_CALL_TALKING;
                ClearRingTone(chindex, false);
                ClearRingTone(chindex2, false);
                TimeRemove(chindex);
                TimeRemove(chindex2);
                onaction(chindex);
                onaction(chindex2);

                CShowLog.msg(CHAll.ch[chindex].tostr() + "; 通话成功; " + CHAll.ch[chindex2].tostr(), EConfigLogLevel.重要3);
                // The side to record is chosen as in TalkWithConning: with two seats, chindex if
                // its flag is CO or ZO, otherwise chindex2; with one seat, that seat; and only
                // when its configuration has Record set.
                if (CHAll.ch[chindex].cfgtype == EConfigChType.座席 && CHAll.ch[chindex2].cfgtype == EConfigChType.座席)
                {
                    if ((CHAll.ch[chindex].flag == EChFlag.CO || CHAll.ch[chindex].flag == EChFlag.ZO))
                    {
                        ConfigUserCh seltetor2 = Program.config.user.getChCh(chindex);
                        if (seltetor2 != null && seltetor2.Record)
                        {
                            StartFileRecord(chindex);
                        }
                    }
                    else
                    {
                        ConfigUserCh userch = Program.config.user.getChCh(chindex2);
                        if (userch != null && userch.Record)
                        {
                            StartFileRecord(chindex2);
                        }
                    }
                }
                else if (CHAll.ch[chindex].cfgtype == EConfigChType.座席)
                {
                    ConfigUserCh userch = Program.config.user.getChCh(chindex);
                    if (userch != null && userch.Record)
                    {
                        StartFileRecord(chindex);
                    }
                }
                else if (CHAll.ch[chindex2].cfgtype == EConfigChType.座席)
                {
                    ConfigUserCh userch = Program.config.user.getChCh(chindex2);
                    if (userch != null && userch.Record)
                    {
                        StartFileRecord(chindex2);
                    }
                }
            }
            else
            {
                // On failure the driver's error text is logged first, and -1 is returned in place
                // of the driver's own code.
                CShowLog.msg("通道:" + chindex.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
                CShowLog.msg(CHAll.ch[chindex].tostr() + "; 通话失败; " + CHAll.ch[chindex2].tostr(), EConfigLogLevel.重要3);
                return -1;
            }
            return a;
        }
        /// <summary>
        /// 停止通话
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="chindex2"></param>
        /// <returns></returns>
        public static int StopTalkWith(int chindex, int chindex2)
        {
            // Both channels are marked changed only when the driver returns 0. StopFileRecord
            // still runs on both sides for any result, so a recording from the talk is saved even
            // when unbridging fails. A side that was not recording returns at once.
            int a = SsmApi.SsmStopTalkWith(chindex, chindex2);
            CShowLog.msg("通道:" + chindex.ToString() + "; SsmApi.StopTalkWith(" + chindex.ToString() + ", " + chindex2.ToString() + "); result=" + a.ToString(), EConfigLogLevel.调试1);
            if (a == -1)
            {
                CShowLog.msg("通道:" + chindex.ToString() + "; StopTalkWith=" + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            CShowLog.msg(CHAll.ch[chindex].tostr() + "; 通话结束; " + CHAll.ch[chindex2].tostr(), EConfigLogLevel.重要3);
            if (a == 0)
            {
                onaction(chindex);
                onaction(chindex2);
            }
            StopFileRecord(chindex);
            StopFileRecord(chindex2);
            return a;
        }
        /// <summary>
        /// 呼出
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="phone"></param>
        /// <param name="outcode"></param>
        /// <returns></returns>
        public static int AutoDial(int chindex, string phone, string outcode)
        {
            // The channel is picked up first. -1 there returns before a caller ID is set or
            // anything is dialled.
            int a = Pickup(chindex);
            if (a == -1)
            {
                return a;
            }
            // A caller ID is set only when outcode is non-empty. A failure to set it is logged,
            // and the dial still goes ahead.
            if (outcode.Length > 0)
            {
                a = SsmApi.SsmSetTxCallerId(chindex, outcode);
                if (a == -1)
                {
                    CShowLog.msg("通道:" + chindex.ToString() + "; SsmSetTxCallerId=(" + outcode + ")=" + a.ToString() + ";   " + getLastErrmsg(), EConfigLogLevel.警告2);
                }
                else
                {
                    CShowLog.msg("通道:" + chindex.ToString() + "; SsmSetTxCallerId=(" + outcode + ")=" + a.ToString() + ";   OK", EConfigLogLevel.警告2);
                }
            }
            // The dial result is returned directly, with no logging.
            return SsmApi.SsmAutoDial(chindex, phone);
        }
        /// <summary>
        /// 清理掉线绑定，播放，录音，忙音
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="force"></param>
        public static void ClearRingTone(int chindex, bool force)
        {
            // force stops ringing, playback and recording even when their flags say they are idle.
            // The tone is stopped in every case, and StopSendTone also stops playback on its own.
            if (CHAll.ch[chindex].bRing || force)
            {
                StopRing(chindex);
                CHAll.ch[chindex].bRing = false;
            }
            StopSendTone(chindex);
            CHAll.ch[chindex].bTone = false;
            if (CHAll.ch[chindex].bPlay || force)
            {
                StopPlay(chindex);
                CHAll.ch[chindex].bPlay = false;
            }
            if (CHAll.ch[chindex].bRecord || force)
            {
                StopRecord(chindex);
                CHAll.ch[chindex].bRecord = false;
            }
        }
        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="chindex"></param>
        public static void onaction(int chindex)
        {
            // Marks the channel as changed. This class only ever sets isupdate to true.
            CHAll.ch[chindex].isupdate = true;
        }
        /// <summary>
        /// 获取号码
        /// </summary>
        /// <param name="nReference"></param>
        /// <returns></returns>
        public static string GetPhoNumStr(int nReference)
        {
            // The driver's number string is returned as is, with no trimming and no error check.
            string ires = SsmApi.SsmGetPhoNumStrA(nReference);
            CShowLog.msg("通道:" + nReference.ToString() + "; SsmApi.SsmGetPhoNumStrA(" + nReference.ToString() + "); result=" + ires, EConfigLogLevel.调试1);
            return ires;
        }
        /// <summary>
        /// 发送DTMF
        /// </summary>
        /// <param name="nReference"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int TxDtmf(int nReference, string s)
        {
            // The driver result is logged and returned unchanged. -1 adds the driver's error text.
            int ires = SsmApi.SsmTxDtmf(nReference, s);
            CShowLog.msg("通道:" + nReference.ToString() + "; SsmApi.SsmTxDtmf(" + nReference.ToString() + "," + s + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + nReference.ToString() + ";TxDtmf.result=" + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }
        /// <summary>
        /// 清除通道缓冲区
        /// </summary>
        /// <param name="nReference"></param>
        /// <returns></returns>
        public static int ClearRxDtmfBuf(int nReference)
        {
            // Clears the received-digit buffer. The result is logged, and -1 adds the driver's
            // error text.
            int ires = SsmApi.SsmClearRxDtmfBuf(nReference);
            CShowLog.msg("通道:" + nReference.ToString() + "; SsmApi.SsmClearRxDtmfBuf(" + nReference.ToString() + "); result=" + ires.ToString(), EConfigLogLevel.调试1);
            if (ires == -1)
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; " + getLastErrmsg(), EConfigLogLevel.警告2);
            }
            return ires;
        }

        /// <summary>
        /// 启动录音
        /// </summary>
        /// <param name="index"></param>
        public static void StartFileRecord(int index)
        {
            // A channel that is already recording is left alone, so a second bridge does not
            // restart its file. startTime is set only while it is still DateTime.MinValue, so
            // StopFileRecord measures call length from the first start.
            CHAll ch = CHAll.ch[index];
            if (ch.bRecord)
            {
                CShowLog.msg("本端通道已经在录音", EConfigLogLevel.详细0);
                return;
            }
            ch.bRecord = true;
            if (ch.startTime.Equals(DateTime.MinValue))
            {
                ch.startTime = DateTime.Now;
            }

            // Each channel records to one temporary file named <index>_temp.wav under record.
            // StopFileRecord looks for the same relative name and copies it to the final path.
            StartRecord(index, "record\\" + index.ToString() + "_temp.wav");
        }
        /// <summary>
        /// SQL文本转义
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string SqlText(string s)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, and
            // turns null into an empty string. Example: a'b becomes a''b.
            return s == null ? "" : s.Replace("'", "''");
        }
        /// <summary>
        /// 停止录音
        /// </summary>
        /// <param name="index"></param>
        public static void StopFileRecord(int index)
        {
            try
            {
                // A channel that is not recording returns at once. Otherwise the number and paths
                // are worked out, the recording is stopped, and the temporary file may be copied
                // and stored.
                CHAll ch = CHAll.ch[index];
                if (!ch.bRecord)
                {
                    return;
                }
                string tempfilepath = System.IO.Path.Combine("record", index.ToString() + "_temp.wav");
                // With no CalledId, the digits collected in DTMF are used and written back to the
                // channel.
                if (ch.CalledId.Equals(""))
                {
                    ch.CalledId = ch.DTMF;
                }
                // Each * becomes + and surrounding whitespace and NULs are removed, because this
                // number goes into both the file name and the database row.
                string CalledId = ch.CalledId.Replace("*", "+").Trim("\r\n\t \0".ToCharArray());
                // Outstartcode holds prefixes separated by backquotes, and the first one the
                // number starts with is cut off. Example: with 9`0 and number 90123, prefix 9
                // matches first and the number becomes 0123.
                string[] codes = Program.config.record.Outstartcode.Split('`');
                try
                {
                    for (int i = 0; i < codes.Length; i++)
                    {
                        if (CalledId.StartsWith(codes[i]))
                        {
                            CalledId = CalledId.Substring(codes[i].Length);
                            break;
                        }
                    }
                }
                catch
                { }
                // A number longer than 20 characters is cut to its first 20.
                if (CalledId.Length > 20)
                {
                    CalledId = CalledId.Substring(0, 20);
                }
                string filepath = "";
                string dir;
                string dirphone;
                // Final files go under SaveDisc + record\yyyyMM\dd\, and each level is created if
                // missing. A failure at any level is logged and returns before StopRecord, so the
                // recording keeps running and bRecord stays true.
                dir = Program.config.record.SaveDisc + "record\\" + DateTime.Now.ToString("yyyyMM") + "\\" + DateTime.Now.ToString("dd") + "\\";
                bool isdir = false;
                {
                    if (System.IO.Directory.Exists(Program.config.record.SaveDisc + "record\\"))
                    {
                        isdir = true;
                    }
                    else
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(Program.config.record.SaveDisc + "record\\");
                            isdir = true;
                        }
                        catch (System.Exception error)
                        {
                            CShowLog.msg("dSaveDisc1;" + error.ToString(), EConfigLogLevel.重要3);
                            return;
                        }
                    }
                    if (isdir)
                    {
                        if (System.IO.Directory.Exists(Program.config.record.SaveDisc + "record\\"
                            + DateTime.Now.ToString("yyyyMM") + "\\"))
                        {
                            isdir = true;
                        }
                        else
                        {
                            try
                            {
                                System.IO.Directory.CreateDirectory(Program.config.record.SaveDisc + "record\\"
                               + DateTime.Now.ToString("yyyyMM") + "\\");
                                isdir = true;
                            }
                            catch (System.Exception error)
                            {
                                CShowLog.msg("dSaveDisc2;" + error.ToString(), EConfigLogLevel.重要3);
                                return;
                            }
                        }
                        if (isdir)
                        {
                            if (System.IO.Directory.Exists(Program.config.record.SaveDisc + "record\\"
                                + DateTime.Now.ToString("yyyyMM") + "\\" + DateTime.Now.ToString("dd") + "\\"))
                            {

                            }
                            else
                            {
                                try
                                {
                                    System.IO.Directory.CreateDirectory(Program.config.record.SaveDisc + "record\\"
                                   + DateTime.Now.ToString("yyyyMM") + "\\" + DateTime.Now.ToString("dd") + "\\");
                                    isdir = true;
                                }
                                catch (System.Exception error)
                                {
                                    CShowLog.msg("dSaveDisc1;" + error.ToString(), EConfigLogLevel.重要3);
                                    return;
                                }
                            }
                        }
                    }
                }
                // The phone part of the file name is the whole number, or its first 3 or 6
                // characters when SavePhone asks for that and the number is longer. Example:
                // 12345678 with 前3位 gives 123.
                dirphone = CalledId;
                if (Program.config.record.SavePhone == ESavePhone.前3位)
                {
                    if (CalledId.Length > 3)
                    {
                        dirphone = CalledId.Substring(0, 3);
                    }
                }
                else if (Program.config.record.SavePhone == ESavePhone.前6位)
                {
                    if (CalledId.Length > 6)
                    {
                        dirphone = CalledId.Substring(0, 6);
                    }
                }
                // A channel with no flag is treated as CO, and that flag is written back. CO and
                // ZO later give callflag 1 in the row; any other flag gives 0.
                if (ch.flag == EChFlag.无状态)
                {
                    ch.flag = EChFlag.CO;
                }
                if (ch.flag == EChFlag.CO || ch.flag == EChFlag.ZO)
                {
                    // The name is HHmmss-linenumber-phone.wav in the day folder, for example
                    // 103015-8001-123.wav. Two saves for the same line and number in the same
                    // second share a name, and the copy below overwrites.
                    filepath = dir + DateTime.Now.ToString("HHmmss") + "-" + ch.linenumber + "-" + dirphone + ".wav";
                }
                else
                {
                    filepath = dir + DateTime.Now.ToString("HHmmss") + "-" + ch.linenumber + "-" + dirphone + ".wav";
                }
                // calllong is the difference of the two Fun.DateTimeToUTC values, truncated to
                // int, taken from the startTime set by the first StartFileRecord.
                int calllong = (int)(Fun.DateTimeToUTC(DateTime.Now) - Fun.DateTimeToUTC(ch.startTime));
                // The driver recording is stopped only here, after the paths are built and before
                // the temporary file is copied.
                StopRecord(index);
                if (System.IO.File.Exists(tempfilepath))
                {
                    // The copy and row happen only when the temporary file exists, the number is
                    // non-empty or calllong is above 1, and calllong is below 86400. Otherwise
                    // nothing is stored, but the closing log line is still written.
                    if (CalledId.Length > 0 || calllong > 1)
                    {
                        if (calllong < 86400)
                        {
                            System.IO.File.Copy(tempfilepath, filepath, true);
                            // The stored path is HttpHead followed by the file path without its
                            // first 9 characters, with backslashes turned into forward slashes.
                            string sfilepath = Program.config.record.HttpHead + filepath.Substring(9).Replace("\\", "/");
                            // calldt is the start time as an int from Fun.DateTimeToUTC, the same
                            // scale calllong is measured in.
                            int ncalltime = (int)Fun.DateTimeToUTC(ch.startTime);
                            if (ch.flag == EChFlag.CO || ch.flag == EChFlag.ZO)
                            {
                                // Text values go through SqlText. The numbers are written inside
                                // quotes as well, and center is always 0.
                                qsDB.execute("insert into callinfo(ext,calltel,calldt,recordpath,calllong,callflag,center) values('" + SqlText(Convert.ToString(ch.linenumber)) + "','" + SqlText(CalledId) + "','" + ncalltime + "','" + SqlText(sfilepath) + "','" + calllong + "',1,0)");
                            }
                            else
                            {
                                qsDB.execute("insert into callinfo(ext,calltel,calldt,recordpath,calllong,callflag,center) values('" + SqlText(Convert.ToString(ch.linenumber)) + "','" + SqlText(CalledId) + "','" + ncalltime + "','" + SqlText(sfilepath) + "','" + calllong + "',0,0)");
                            }
                        }
                    }
                }
                CShowLog.msg("结束录音." + filepath + "; 时长=" + calllong.ToString(), EConfigLogLevel.调试1);
            }
            catch (Exception err)
            {
                // Any exception on the save path is logged with its source and not rethrown, so
                // callers such as StopTalkWith carry on with the other side.
                CShowLog.msg("StopFileRecord" + err.ToString() + err.Source, EConfigLogLevel.必须4);
            }
        }
    }
}
