/*
 * Handles telephony board events for extension (seat) channels and the queue of automatic outbound
 * calls. qsPbx.Event and qsPbx.initCh route each channel by its type, with trunk types going to
 * qsTrunc and seat channels to qsUser. qsUser.Event then routes by event code to handlers for hook
 * state, DTMF digits, end of playback and hook flash. Dialed digits are matched to an outbound
 * route, an extension or a group, and CallExtStart or TransferExt link two channels by pointing
 * their connectCh fields at each other in the shared CHAll.ch array. qsPbx.clearChState undoes
 * such links and resets a channel. qsTask polls a list of numbers on its own thread and dials them
 * on idle work lines.
 */
using System;
using System.Threading;

namespace seltetor.cti
{
    /// <summary>
    /// Handles events for channels of type 坐席通道. Every member is static and works on the shared
    /// CHAll.ch array, where two linked channels hold each other's index in connectCh.
    /// </summary>
    internal class qsUser
    {
        /// <summary>
        /// Resets the channel through qsPbx.clearChState, the same reset used on hang-up, and then
        /// logs completion.
        /// </summary>
        public static void initCh(int chindex)
        {
            qsPbx.clearChState(chindex);
            seltetor.common.CShowLog.msg("通道初始化完成 ..... ", EConfigLogLevel.必须4);
        }
        /// <summary>
        /// wEvent is cast to shapi.EEventCode, and codes other than the four listed are ignored
        /// without a log.
        /// </summary>
        public static void Event(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            switch ((shapi.EEventCode)wEvent)
            {
                case shapi.EEventCode.E_CHG_ChState: bChState(wEvent, nReference, dwParam, dwUser); break;
                case shapi.EEventCode.E_CHG_RcvDTMF: bRcvDtmf(wEvent, nReference, dwParam, dwUser); break;
                case shapi.EEventCode.E_PROC_PlayEnd: bPlayEnd(wEvent, nReference, dwParam, dwUser); break;
                case shapi.EEventCode.E_CHG_FlashCount: bFlashCount(wEvent, nReference, dwParam, dwUser); break;
            }
        }
        /// <summary>
        /// A hook flash during an incoming call (flag CI) with a linked peer puts the peer on hold
        /// with the "wait" prompt and gives this line dial tone, so the line can dial a transfer
        /// target. Out-of-range channel indexes are ignored here.
        /// </summary>
        private static void bFlashCount(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            if (nReference >= 0 && nReference < CHAll.chnum)
            {
                CHAll Called = CHAll.ch[nReference];
                if (Called.connectCh >= 0 && Called.flag == EChFlag.CI)
                {
                    // The transfer number starts empty, and flashflag sends the following digits
                    // in bRcvDtmf to the transfer branch instead of the dialing branch.
                    Called.flashDTMF = "";
                    Called.flashflag = true;
                    QsCti.StopTalkWith(Called.chindex, Called.connectCh);
                    QsCti.SendTone0(Called.chindex);
                    qsPyCtiFun.funPlay(Called.connectCh, "wait");
                }
            }
        }
        /// <summary>
        /// The IVR flow is told that playback ended first, and only then is a 15-second 语音结束超时7
        /// timer armed on the channel.
        /// </summary>
        private static void bPlayEnd(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            qsIvrflow.exec(nReference, EIvrEventType.放音结束事件3);
            QsCti.TimeAdd(nReference, 15, ETimeType.语音结束超时7);
        }

        private static void bRcvDtmf(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            // The low 16 bits of dwParam carry the character code of the key. For example, 0x35
            // becomes "5" and 0x23 becomes "#".
            int code = (int)(dwParam & 0xFFFF);
            string s = ((char)code).ToString();
            // nReference is used as an index without a range check, unlike in bFlashCount.
            CHAll Caller = CHAll.ch[nReference];
            // An empty CalledId means no number has been resolved yet, so each digit is added to
            // the outgoing number. Once extcallout sets CalledId, later digits fall through to the
            // other branches.
            if (Caller.CalledId.Length == 0)   //呼出按键
            {
                // A 7-second 呼出按键超时1 timer is armed for each digit received while dialing.
                QsCti.TimeAdd(nReference, 7, ETimeType.呼出按键超时1);
                QsCti.onaction(nReference);
                // "#" is a terminator and is not added to the number. It is still passed on as s,
                // so extcallout can treat it as the end of dialing.
                string tempDTMF = Caller.DTMF;
                if(!s.Equals("#"))
                   tempDTMF += s;
                // A line that picked up while set to 忙1 was given tone 3 instead of dial tone, and
                // that tone is stopped on the first key. For example, "" + "8" has length 1, so
                // the tone stops; "8" + "1" has length 2, so nothing is stopped.
                if (tempDTMF.Length < 2 && CHAll.ch[nReference].extdnd == EExtDND.忙1)
                    QsCti.StopSendTone(nReference);
                extcallout(Caller, s, tempDTMF);
            }
            else if (Caller.flashflag && Caller.flag == EChFlag.CI)
            {
                // In flash mode the transfer target is resolved in the same order as in
                // extcallout: an outbound route first, then an extension, then a group.
                string tempDTMF = Caller.flashDTMF;
                if (!s.Equals("#"))
                    tempDTMF += s;
                ConfigOutRoute cor = ConfigOutRoute.getCOR(Caller.chindex, tempDTMF);
                ConfigUserCh called = null;
                ConfigUserGroup grp = null;
                int ishave = 0;
                if (cor==null)
                {
                    called=ConfigUserCh.getUserCh(tempDTMF);
                    if(called==null)
                        grp = CHAll.getUserGroup(tempDTMF);
                }
                else
                    ishave = cor.checktel(tempDTMF);
                // The number is saved so the next digit is added to it. A route match that is not
                // yet complete keeps collecting digits this way.
                Caller.flashDTMF = tempDTMF;
                if (called != null)
                {
                    // The held peer (Caller.connectCh) is rung toward the target as mainch. On
                    // success TransferExt unlinks this line, which gets tone 3. If the target is
                    // busy or the ring fails, the held party is put back in talk with this line,
                    // and this line hears "transfailed".
                    if (CHAll.ch[called.ChIndex].chstate == shapi.ChState.S_CALL_STANDBY 
                        && TransferExt(CHAll.ch[Caller.connectCh], Caller, CHAll.ch[called.ChIndex]) > -1)
                    {
                        QsCti.ClearRingTone(nReference, false);
                        QsCti.SendTone3(nReference);
                    }
                    else
                    {
                        QsCti.ClearRingTone(nReference, false);
                        QsCti.ClearRingTone(Caller.connectCh, false);
                        QsCti.TalkWith(Caller.connectCh, Caller.chindex);
                        qsPyCtiFun.funPlay(Caller.chindex, "transfailed");
                    }
                    // The transfer attempt ends here whatever the outcome, so further keys no
                    // longer go to this branch.
                    Caller.flashflag = false;
                }
                else if (grp != null)
                {
                    // The held peer takes the group name for a moment so the IVR dial event can
                    // run on it. If no flow handles it (-1), the old name is restored and an idle
                    // member of the group is rung directly.
                    CHAll tempCaller = CHAll.ch[Caller.connectCh];
                    string temp = tempCaller.groupname;
                    tempCaller.groupname = grp.Groupname;
                    if (qsIvrflow.exec(tempCaller.chindex, EIvrEventType.拨号按键事件0) == -1)
                    {
                        tempCaller.groupname = temp;
                        int connectch = CHAll.getIdleUser(grp.Groupname, false,"");
                        if (connectch >= 0 && TransferExt(CHAll.ch[Caller.connectCh], Caller, CHAll.ch[connectch]) > -1)
                        {
                            QsCti.ClearRingTone(nReference, false);
                            QsCti.SendTone3(nReference);
                        }
                        else
                        {
                            QsCti.ClearRingTone(nReference, false);
                            QsCti.TalkWith(Caller.connectCh, Caller.chindex);
                            qsPyCtiFun.funPlay(Caller.chindex, "transfailed");
                        }
                    }
                    else
                    {
                        // The IVR flow took the held call, so both sides are unlinked and this
                        // line gets tone 3. A later clearChState on this line then does not touch
                        // the held call.
                        Caller.connectCh = -1;
                        QsCti.ClearRingTone(Caller.chindex, false);
                        QsCti.SendTone3(Caller.chindex);
                        tempCaller.connectCh = -1;
                    }
                    Caller.flashflag = false;
                }
                else if (cor != null)
                {
                    // From checktel, a result of 1 means the number is dialed at once. A result of
                    // 3 counts only when the key just pressed was "#". Other results keep
                    // collecting digits.
                    if (ishave == 1 || (ishave == 3 && s.Equals("#")))
                    {
                        // For a direct trunk route, getTel turns the digits into the number to
                        // dial, and qsTrunc.TransferOut moves the held peer onto a trunk call. A
                        // failure puts the held party back in talk with this line.
                        if (cor.Eort == EOutRouteFun.直接外呼线路路由0)
                        {
                            Caller.flashDTMF = cor.getTel(Caller.flashDTMF);
                            if (qsTrunc.TransferOut(Caller.connectCh, nReference, cor.TruncGroup, Caller.flashDTMF) > -1)
                            {
                                QsCti.StopSendTone(nReference);
                                QsCti.SendTone3(nReference);
                            }
                            else
                            {
                                QsCti.ClearRingTone(nReference, false);
                                QsCti.TalkWith(Caller.connectCh, Caller.chindex);
                                qsPyCtiFun.funPlay(Caller.chindex, "transfailed");
                            }
                        }
                        else
                        {
                            // For other route types, the held peer takes the digits as its own
                            // DTMF and is unlinked from this line before its IVR flow runs. If no
                            // flow handles it (-1), the held party gets tone 1.
                            CHAll tempcha = CHAll.ch[Caller.connectCh];
                            tempcha.DTMF =Caller.flashDTMF;
                            tempcha.groupname="";
                            tempcha.connectCh = -1;
                            Caller.connectCh = -1;
                            QsCti.ClearRingTone(Caller.chindex, false);
                            QsCti.SendTone3(Caller.chindex);
                            if (qsIvrflow.exec(Caller.chindex, EIvrEventType.拨号按键事件0) == -1)
                            {
                                QsCti.ClearRingTone(tempcha.chindex, false);
                                QsCti.SendTone1(tempcha.chindex);
                            }
                        }
                        // flashflag is cleared only when the route number is complete.
                        Caller.flashflag = false;
                    }
                }
                // Every key in flash mode is also stored as IvrButton, and 恢复放音事件2 runs on this
                // line, even after a transfer branch has finished.
                Caller.IvrButton = s;
                qsIvrflow.exec(Caller.chindex, EIvrEventType.恢复放音事件2);
            }
            else if (Caller.connectCh >= 0) // 通话中
            {
                // While in talk, the key is passed on to the linked channel as a DTMF tone.
                QsCti.TxDtmf(Caller.connectCh, s);
            }
            else  // 语音提示?
            {
                // With no link and no dialing in progress, the key is handed to the running IVR
                // flow as IvrButton.
                Caller.IvrButton = s;
                qsIvrflow.exec(Caller.chindex, EIvrEventType.恢复放音事件2);
            }
            // The log shows DTMF and flashDTMF joined together, so each value can be seen only
            // after the other is reset.
            seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的DTMF事件: char=" + CHAll.ch[nReference].DTMF+CHAll.ch[nReference].flashDTMF, EConfigLogLevel.调试1);
        }
        /// <summary>
        /// Resolves the digits dialed so far. An outbound route is tried first, then an exact
        /// extension, then a group. A complete route number is dialed or handed to the IVR flow. An
        /// incomplete one arms an auto-dial timer. "#" with no usable match gives tone 1, and with
        /// no match at all nothing happens until more digits arrive.
        /// </summary>
        public static void extcallout(CHAll ch,string s,string tempDTMF)
        {
            ConfigOutRoute cor = ConfigOutRoute.getCOR(ch.chindex, tempDTMF);
            ConfigUserCh called = null;
            ConfigUserGroup grp = null;
            int ishave = 0;
            if (cor == null)
            {
                called = ConfigUserCh.getUserCh(tempDTMF);
                if (called == null)
                    grp = CHAll.getUserGroup(tempDTMF);
            }
            else
                ishave = cor.checktel(tempDTMF);

            // The number is stored before any branch runs, so a partial number survives for the
            // next digit and for the 到时自动呼出2 timer.
            ch.DTMF =tempDTMF;

            if (called != null)
            {
                // Only an idle (S_CALL_STANDBY) extension is rung. A busy target or a failed ring
                // gives tone 1.
                if (CHAll.ch[called.ChIndex].chstate!= shapi.ChState.S_CALL_STANDBY || CallExtStart(ch, CHAll.ch[called.ChIndex]) == -1)
                {
                    QsCti.StopSendTone(ch.chindex);
                    QsCti.SendTone1(ch.chindex);
                }
            }
            else if (grp != null)
            {
                // The group name is set before the IVR dial event so the flow can read it. If no
                // flow handles it (-1), the first idle member from getIdleUser is rung. If there
                // is none (-1) or the ring fails, the line gets tone 1.
                ch.groupname = grp.Groupname;
                if (qsIvrflow.exec(ch.chindex,EIvrEventType.拨号按键事件0)==-1)
                {
                    int connectch = CHAll.getIdleUser(grp.Groupname,false,"");
                    if (connectch == -1 || CallExtStart(ch, CHAll.ch[connectch]) == -1)
                    {
                        QsCti.StopSendTone(ch.chindex);
                        QsCti.SendTone1(ch.chindex);
                    }
                }
            }
            else if (cor != null && (ishave == 1 || (ishave == 3 && s.Equals("#"))))
            {
                if (cor.Eort == EOutRouteFun.直接外呼线路路由0)
                {
                    // Setting CalledId ends digit collection in bRcvDtmf. Numbers matched by
                    // qsBilling.blacktel hear "blacktel" and are not dialed.
                    ch.CalledId = cor.getTel(ch.DTMF);
                    if (qsBilling.blacktel(ch.CalledId))
                    {
                        QsCti.StopSendTone(ch.chindex);
                        qsPyCtiFun.funPlay(ch.chindex, "blacktel");
                    }
                    else
                    {
                        string routegroup = cor.TruncGroup;
                        // The call goes out through the route's trunk group. A result of -1 is
                        // logged as a failure and gives tone 1, and any other result is logged as
                        // a success.
                        if (qsTrunc.CallOut(ch.chindex, routegroup, ch.CalledId) == -1)
                        {
                            seltetor.common.CShowLog.msg(ch.tostr() + "; 呼出失败", EConfigLogLevel.重要3);
                            QsCti.StopSendTone(ch.chindex);
                            QsCti.SendTone1(ch.chindex);
                        }
                        else
                            seltetor.common.CShowLog.msg(ch.tostr() + "; 呼出成功", EConfigLogLevel.重要3);
                    }
                }
                else
                {
                    // Non-direct routes keep the raw digits as CalledId, mark the line as talking
                    // and let the IVR dial event handle the call.
                    ch.CalledId = ch.DTMF;
                    ch.chstate = shapi.ChState.S_CALL_TALKING;
                    qsIvrflow.exec(ch.chindex, EIvrEventType.拨号按键事件0);
                }
            }
            else if (s.Equals("#"))
            {
                // "#" ends dialing, but no extension, group or complete route matched, so the line
                // gets tone 1.
                QsCti.StopSendTone(ch.chindex);
                QsCti.SendTone1(ch.chindex);
            }
            else if (ishave == 3)
                QsCti.TimeAdd(ch.chindex, 5, ETimeType.到时自动呼出2);
            else if (ishave == 2)
                QsCti.TimeAdd(ch.chindex, 15, ETimeType.到时自动呼出2);
        }
        /// <summary>
        /// Picks up a ringing call in a group for cha. The caller of the ringing member is moved
        /// over to cha and put in talk with it. If the group has no ringing member, cha gets tone
        /// 3.
        /// </summary>
        public static void QiangJie(CHAll cha, string groupname)
        {
            int connected = CHAll.getRingUser(groupname);
            if (connected >= 0)
            {
                CHAll connector = CHAll.ch[connected];
                CHAll connectch = CHAll.ch[connector.connectCh];
                // The ringing member is unlinked before clearChState, so the reset skips its peer
                // handling and leaves the caller intact for relinking below.
                connector.connectCh = -1;

                seltetor.common.CShowLog.msg("通道:" + connector.chindex.ToString() + "; 抢接座席",EConfigLogLevel.调试1);
                qsPbx.clearChState(connector.chindex);
                connectch.connectCh = cha.chindex;
                cha.connectCh = connectch.chindex;
                QsCti.TalkWith(cha.chindex, cha.connectCh);
                cha.startTime = connectch.startTime = DateTime.Now;
                QsCti.TimeRemove(connectch.connectCh);
            }
            else
                QsCti.SendTone3(cha.chindex);
        }
        /// <summary>
        /// Dispatches on the state code in the low 16 bits of dwParam. A free event resets the
        /// channel as it is. Hang-up and line-loss events reset it through the controltype
        /// overload. Pickup either answers a linked ring or starts dialing.
        /// </summary>
        private static void bChState(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            int code = (int)(dwParam & 0xFFFF);    // 事件 
            if (code == (int)shapi.CT_Event_Def.CTEV_FREE)   // 单向摘挂机事件====?
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的空闲事件=" + code.ToString(),EConfigLogLevel.详细0);
                // Resets the channel without changing its controltype, so the final state follows
                // the channel's current control mode.
                qsPbx.clearChState(nReference);
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_RING)            // 收到振铃
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的响铃事件=" + code.ToString(),EConfigLogLevel.调试1);
                qsIvrflow.exec(nReference, EIvrEventType.拨号按键事件0);
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_CALLERID)      // 接收到主叫号码
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的接收Caller ID事件" + code.ToString(),EConfigLogLevel.调试1); 
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_TALK)   //通话状态
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的通话事件=" + code.ToString(), EConfigLogLevel.调试1);
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_DISCALLERID)     // 挂机
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的挂线事件=" + code.ToString(),EConfigLogLevel.调试1);
                // Passing 话机控制 leaves the channel's own controltype unchanged, so that value
                // decides the state clearChState ends in.
                qsPbx.clearChState(nReference, ECHControlType.话机控制);
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_OFFHOOK)    // 摘机
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的摘机事件=" + code.ToString(),EConfigLogLevel.调试1);
                // Marking the channel as phone-controlled means its later reset ends in
                // S_CALL_STANDBY instead of a state read from the board.
                CHAll.ch[nReference].controltype = ECHControlType.话机控制;
                // A linked channel was being rung by CallExtStart or TransferExt, so pickup
                // answers it. A ringing extension counts one incoming call, and both sides are
                // bridged with new start times. Timers are removed on the peer's index, where the
                // 等待对方接听超时3 ring timer was armed.
                if (CHAll.ch[nReference].connectCh >= 0)           // 从座席暂停后摘机
                {
                    int connectch = CHAll.ch[nReference].connectCh;
                    ConfigUserCh answered = ConfigUserCh.getUserCh(nReference);
                    if (answered != null && CHAll.ch[nReference].chstate == shapi.ChState.S_CALL_RINGING)
                        answered.innum++;   // 统计呼入量, read by 接听量少
                    QsCti.TalkWith(nReference, CHAll.ch[nReference].connectCh);
                    CHAll.ch[connectch].startTime = CHAll.ch[nReference].startTime = DateTime.Now;
                    QsCti.TimeRemove(CHAll.ch[nReference].connectCh);
                }
                else
                {
                    // An unlinked pickup starts dialing. It gets a 30-second key timeout, then
                    // dial tone if the extension is set to 置闲0, otherwise tone 3, and the state
                    // S_CALL_PICKUPED.
                    QsCti.TimeAdd(nReference, 30, ETimeType.呼出按键超时1);
                    if(CHAll.ch[nReference].extdnd==EExtDND.置闲0)
                      QsCti.SendTone0(nReference);                     // 拨号音
                    else
                        QsCti.SendTone3(nReference);
                    CHAll.ch[nReference].chstate = shapi.ChState.S_CALL_PICKUPED;
                }
            }
            else if (code == (int)shapi.CT_Event_Def.CTEV_ONHOOK)    // 忙音? 相当于芯掉电等
            {
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到语音的断线事件=" + code.ToString(), EConfigLogLevel.调试1);
                // Handled the same way as the hang-up event above.
                qsPbx.clearChState(nReference, ECHControlType.话机控制);
            }
            else
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 1收到语音的其他事件=" + code.ToString(), EConfigLogLevel.警告2);
            
        }
        /// <summary>
        /// Rings Called with Caller's linenumber as the caller ID. Only a return of 0 links the two
        /// channels. Caller becomes outgoing (CO) and waits for pickup under a RingSecond timer.
        /// Called becomes ringing and incoming (CI) and takes Caller's group name. On any other
        /// return both channels are left unchanged, though Caller has already been sent tone 2.
        /// </summary>
        public static int CallExtStart(CHAll Caller, CHAll Called)
        {
            seltetor.common.CShowLog.msg("通道" + Caller.chindex.ToString() + "呼出分机号 " + Called.DTMF, EConfigLogLevel.调试1);
            QsCti.SendTone2(Caller.chindex);

            int ret = QsCti.SendRing(Called.chindex, Caller.linenumber);
             
            if (ret == 0)
            {
                Caller.chstate = shapi.ChState.S_CALL_WAIT_REMOTE_PICKUP;
                Caller.connectCh = Called.chindex;
                Caller.CalledId = Called.linenumber;
                Caller.outCode = "";
                Caller.flag = EChFlag.CO;

                QsCti.TimeAdd(Caller.chindex, Program.config.RingSecond, ETimeType.等待对方接听超时3);
                Called.chstate = shapi.ChState.S_CALL_RINGING;
                Called.connectCh = Caller.chindex;
                Called.CalledId = Caller.linenumber;
                Called.outCode = "";
                Called.groupname = Caller.groupname;
                Called.flag = EChFlag.CI;
            }
            return ret;
        }
        /// <summary>
        /// mainch is the party being transferred, and Caller is the line that did the transfer,
        /// which is null when the transfer comes from the IVR. The return value is passed through
        /// from SendRing, with 0 meaning success. ringTime on mainch is set whether or not the ring
        /// succeeds.
        /// </summary>
        public static int TransferExt(CHAll mainch,CHAll Caller, CHAll Called)
        {
            int ret = QsCti.SendRing(Called.chindex, mainch.CalledId);

            mainch.ringTime = System.DateTime.Now;

            if (ret == 0)
            {
                if (Caller != null)
                {
                    seltetor.common.CShowLog.msg("通道" + Caller.chindex.ToString() + "; 转分机号 " + Called.linenumber + "; 主叫通道"+mainch.chindex.ToString(),EConfigLogLevel.调试1);
                    QsCti.SendTone3(Caller.chindex);
                    // The transferring line is unlinked so that its own later reset does not stop
                    // talk with or clear mainch.
                    Caller.connectCh = -1;
                }
                else
                    seltetor.common.CShowLog.msg("通道 IVR ; 转分机号 " + Called.linenumber + "; 主叫通道" + mainch.chindex.ToString(), EConfigLogLevel.调试1);

                mainch.connectCh = Called.chindex;
                mainch.chstate = shapi.ChState.S_CALL_WAIT_REMOTE_PICKUP;
                QsCti.TimeAdd(mainch.chindex, Program.config.RingSecond, ETimeType.等待对方接听超时3);

                Called.chstate = shapi.ChState.S_CALL_RINGING;
                Called.connectCh = mainch.chindex;
                Called.flag = EChFlag.CI;
                // A seat channel shows its own line number to the target. Any other channel shows
                // its CalledId and takes the target's group name.
                if(mainch.chtype==EChType.坐席通道)
                   Called.CalledId = mainch.linenumber;
                else
                {
                    Called.CalledId = mainch.CalledId; 
                    mainch.groupname = Called.groupname;
                }
            }
            else
            {
                if (Caller != null)
                    seltetor.common.CShowLog.msg("转接失败  通道" + Caller.chindex.ToString() + "; 转分机号 " + Called.linenumber + "; 主叫通道" + mainch.chindex.ToString(), EConfigLogLevel.调试1);
                else
                    seltetor.common.CShowLog.msg("转接失败  通道 IVR; 转分机号 " + Called.linenumber + "; 主叫通道" + mainch.chindex.ToString(), EConfigLogLevel.调试1);
            }
            return ret;
        }
    }
    /// <summary>
    /// Routes board initialisation and events by channel type. Init covers only 模拟中继 and 坐席通道,
    /// while events also send TUP and ISDN channels to qsTrunc. Channel types not listed are
    /// ignored.
    /// </summary>
    public class qsPbx
    {
        public static void initCh(int chindex)
        {
            switch (CHAll.ch[chindex].chtype)
            {
                case EChType.模拟中继: qsTrunc.initCh(chindex); break;
                case EChType.坐席通道: qsUser.initCh(chindex); break;
            }   
        }
        public static void Event(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            switch (CHAll.ch[nReference].chtype)
            {
                case EChType.模拟中继: qsTrunc.Event(wEvent, nReference, dwParam, dwUser); break;
                case EChType.坐席通道: qsUser.Event(wEvent, nReference, dwParam, dwUser); break;
                case EChType.TUP通道: qsTrunc.Event(wEvent, nReference, dwParam, dwUser); break;
                case EChType.ISDN网络:
                case EChType.ISDN用户: qsTrunc.Event(wEvent, nReference, dwParam, dwUser); break;
            }  
        }

        /// <summary>
        /// 清除通道连接状态,并对底层清理,使通道回到空闲状态
        /// </summary>
        /// <param name="chindex"></param>
        public static void clearChState(int chindex)
        {
            // clearChStatelock is one static object, so only one call runs this body at a time,
            // including the calls it makes on the peer.
            lock (clearChStatelock)
            {
                // An index outside CHAll.ch makes the call do nothing.
                if (chindex >= 0 && chindex < CHAll.ch.Length)
                {
                    CHAll ch = CHAll.ch[chindex];
                    // When the channel is linked, talk with the peer is stopped, and the peer is
                    // reset or given busy tone depending on its type and state.
                    if (ch.connectCh >= 0)
                    {
                        CHAll connected = CHAll.ch[ch.connectCh];
                        QsCti.StopTalkWith(chindex, ch.connectCh);
                        if (connected.chtype == EChType.坐席通道)
                        {
                            // The peer still points at a channel, so the peer is reset here as
                            // well. A ringing peer is handed to a zero-second force-clear timer.
                            // Otherwise the hang-up IVR event runs, and if no flow handles it (-1)
                            // the peer is unlinked and left pending with tone 3, so that its own
                            // hang-up later clears only itself.
                            if (connected.connectCh >= 0)  // 如果座席通道处于开始等待对方接听状态去送响铃前此时
                            {
                                if (connected.chstate == shapi.ChState.S_CALL_RINGING)
                                {
                                    QsCti.TimeAdd(connected.chindex,0, ETimeType.强制清理振铃通道5);
                                }
                                else if (qsIvrflow.exec(chindex, EIvrEventType.挂机事件5) == -1)
                                {
                                    connected.chstate = shapi.ChState.S_CALL_PENDING;
                                    connected.connectCh = -1;
                                    QsCti.StopSendTone(connected.chindex);
                                    QsCti.SendTone3(connected.chindex);
                                }
                            }
                        }
                        // A trunk gets busy tone only while it is still linked to this line: one
                        // that hung up and was cleared already is idle and is not picked up again.
                        else if (connected.cfgtype == EConfigChType.中继 && connected.chstate != shapi.ChState.S_CALL_PENDING && connected.connectCh == chindex)
                            qsTrunc.sendbusy(connected.chindex);
                    }
                    // Billing is done before the fields below are reset, because it reads
                    // connectCh and flag. Doing it later would bill with -1 and N.
                    if (ch.cfgtype == EConfigChType.中继)     // 中继计费挂断
                    {
                        QsCti.Hangup(chindex);
                        qsBilling.billing(ch.chindex, ch.connectCh, ch.flag);
                    }
                    // Every call and IVR field is put back to its idle value. The connectCh links
                    // are cleared here, so an earlier peer reset that checks connectCh == chindex
                    // no longer matches this line.
                    ch.CalledId = "";
                    ch.DTMF = "";
                    ch.info = "";
                    ch.groupname = "";
                    ch.transferCh = -1;
                    ch.isupdate = true;
                    ch.connectCh = -1;
                    ch.grpCh = -1;
                    ch.outCode = "";
                    ch.flag = EChFlag.N;
                    ch.EventType = -1;
                    ch.IvrResult = -1;
                    ch.clearIvrTempVar();
                    ch.flashDTMF = "";
                    ch.flashflag = false;
                    ch.IvrScriptName = "";
                    ch.softstate = ESoftControlState.空闲;
                    ch.ringTime = DateTime.MinValue;
                    ch.startTime = DateTime.MinValue;
                    QsCti.StopFileRecord(ch.chindex);
                    if (ch.controltype == ECHControlType.软件控制)
                    {
                        // A software-controlled analog trunk that is not pending becomes
                        // S_SQS_TEMP until an AnalogSecond release timer fires. The timer is added
                        // only if one is not already queued. Other software-controlled channels
                        // take their state from the board.
                        if (ch.chtype == EChType.模拟中继)   // 只有中继占线10秒后被置空闲
                        {
                            if (ch.chstate != shapi.ChState.S_CALL_PENDING )
                            {
                                ch.chstate = shapi.ChState.S_SQS_TEMP;
                                if(!QsCti.TimeFind(ch.chindex,ETimeType.释放模拟线路11))
                                    QsCti.TimeAdd(ch.chindex, Program.config.AnalogSecond, ETimeType.释放模拟线路11);
                            }
                        }
                        else
                           ch.chstate = (shapi.ChState)shapi.SsmApi.SsmGetChState(ch.chindex);
                    }
                    else
                        ch.chstate = shapi.ChState.S_CALL_STANDBY;   // 话机控制: the phone is on hook, the line is idle again
                    // Ring and tone output and any bus link are cleared last. A result of -1 from
                    // SsmClearChBusLink is logged as a warning with the board's error text, and
                    // the reset still stands.
                    QsCti.ClearRingTone(chindex,true);
                    int ret = shapi.SsmApi.SsmClearChBusLink(chindex);
                    if (ret == -1)
                        seltetor.common.CShowLog.msg("通道:" + chindex.ToString() + "; SsmClearChBusLink=" + QsCti.getLastErrmsg(), EConfigLogLevel.警告2);
                }
            }
        }
        /// <summary>
        /// 如果是话机控制 则直接强制清理
        /// </summary>
        /// <param name="chindex"></param>
        public static void clearChState(int chindex,ECHControlType controltype)
        {
            // When 软件控制 is passed, the channel is switched to 话机控制 first, so the main overload
            // forces S_CALL_STANDBY. Any other value keeps the channel's current control mode.
            if (chindex >= 0 && chindex < CHAll.ch.Length)
            {
                if (controltype == ECHControlType.软件控制)
                {
                    CHAll.ch[chindex].controltype = ECHControlType.话机控制;
                }
                seltetor.common.CShowLog.msg("通道:" + chindex.ToString() + "; 重置通道状态", EConfigLogLevel.调试1);
                clearChState(chindex);
            }
        }
        /// <summary>
        /// Shared by every clearChState call in the process.
        /// </summary>
        private static object clearChStatelock = new object();
    }
    /// <summary>
    /// Describes one line used for automatic calls. lineId indexes CHAll.ch in qsTask.run, and
    /// linenumber is the key for getWorkCH and delWorkCH.
    /// </summary>
    public class cTaskWork
    {
        public string linenumber="";
        public int lineId=-1;
        public string worktel = "";
        public int callduration;
        public int workstate;
    }
    /// <summary>
    /// Describes one number queued for automatic dialing. qsTask.run passes tel and scriptname to
    /// qsTrunc.AutoCallOut.
    /// </summary>
    public class cTaskTel
    {
        public string tel="";
        public DateTime starttime;
        public DateTime endtime;
        public DateTime runtime;
        public int calllong;
        public int workLineId=-1;
        public int result=-1;
        public string resultmsg="";
        public string scriptname="";
    }
    /// <summary>
    /// Holds the static queue of numbers (taskList) and work lines (workCH) read by the run thread.
    /// outcode is passed to every AutoCallOut.
    /// </summary>
    public class qsTask
    {
        public static string outcode = "";
        public static System.Collections.ArrayList successList = new System.Collections.ArrayList();
        public static System.Collections.ArrayList failList = new System.Collections.ArrayList();

        public static System.Collections.ArrayList taskList = new System.Collections.ArrayList();
        public static System.Collections.ArrayList workCH = new System.Collections.ArrayList();
        /// <summary>
        /// Searches linearly and returns the first line whose linenumber matches exactly, or null
        /// if none matches.
        /// </summary>
        public static cTaskWork getWorkCH(string linenumber)
        {
            for (int i = 0; i < workCH.Count; i++)
            {
                cTaskWork temp = (cTaskWork)workCH[i];
                if (temp.linenumber.Equals(linenumber))
                {
                    return temp;
                }
            }
            return null;
        }
        /// <summary>
        /// Removes only the first matching line. A missing linenumber leaves the list unchanged.
        /// </summary>
        public static void delWorkCH(string linenumber)
        {
            for (int i = 0; i < workCH.Count; i++)
            {
                cTaskWork temp = (cTaskWork)workCH[i];
                if (temp.linenumber.Equals(linenumber))
                {
                    workCH.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Polled by run at the top of each pass, so clearing it ends the thread after the current
        /// pass and its one-second sleep.
        /// </summary>
        public static  bool ThreadRunFlag = false;
        /// <summary>
        /// Starts a new polling thread on each call, all sharing the same flag and lists.
        /// </summary>
        public static void init()
        {
            ThreadRunFlag = true;
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(run));
            thread.Start();
        }
        public static void uninit()
        {
            ThreadRunFlag = false;
        }
        /// <summary>
        /// About once a second, each work line whose channel is idle (S_CALL_STANDBY) takes the
        /// number at the head of taskList. The number is removed only when AutoCallOut returns
        /// true, so a failed number is tried again on the next idle line. A 100 ms pause follows
        /// each attempt, and the pass stops early once the queue is empty.
        /// </summary>
        private static void run()
        {
            seltetor.common.CShowLog.msg("任务服务启动", EConfigLogLevel.重要3);
            while (ThreadRunFlag)
            {
                for (int i = 0; i < workCH.Count; i++)
                {
                    if (taskList.Count <= 0)
                        break;
                    cTaskWork cwork = (cTaskWork)workCH[i];
                    if ( CHAll.ch[cwork.lineId].chstate==shapi.ChState.S_CALL_STANDBY) //状态空闲
                    {
                        cTaskTel task = (cTaskTel)taskList[0];
                        if (qsTrunc.AutoCallOut(cwork.lineId, outcode, task.tel, task.scriptname))
                            taskList.RemoveAt(0);
                        System.Threading.Thread.Sleep(100);
                    }
                }
                System.Threading.Thread.Sleep(1000);
            }
            seltetor.common.CShowLog.msg("任务服务停止", EConfigLogLevel.重要3);
        }
    }
}
