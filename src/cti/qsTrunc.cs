using System;
using shapi;
using seltetor.common;
using qs.com;
using seltetor.pbx;


namespace seltetor.cti
{
    class qsTrunc
    {
        #region 外线回调事件
        public static CallbackEventHandler onCallback;
        public static event CallbackEventHandler OnCallback
        {
            add
            {
                onCallback += value;
            }
            remove
            {
                onCallback -= value;
            }
        }
        #endregion

        #region 处理设备事件
        public static void Event(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            switch ((EEventCode)wEvent)
            {
                case EEventCode.E_CHG_RcvDTMF://模拟底层dtmf接收
                    bRcvDtmf(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_PROC_PlayEnd://放音结束
                    bPlayEnd(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_CHG_ChState://通道状态改变
                    bChState(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_CHG_RingCount://双方振铃标记
                    bRingCount(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_PROC_AutoDial: //自动呼出结果
                    bAutoDial(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_SYS_BargeIn://收号插播
                    bBargeIn(wEvent, nReference, dwParam, dwUser);
                    break;
            }
        }
        #endregion

        #region 自动外呼歇
        /// <summary>
        /// 呼出电话
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="OutCode"></param>
        /// <param name="tel"></param>
        public static int CallOut(int chindex, string OutCode, string tel)
        {
            ConfigTruncCh cfgch = CHAll.getIdleTrunc(OutCode);
            if (cfgch != null)
            {
                string s = "";
                if ((cfgch.ExtOutCode != null) && (cfgch.ExtOutCode.Length > 0))
                {
                    s = ";  落地码由　" + OutCode + " 改为 " + cfgch.ExtOutCode;
                    OutCode = cfgch.ExtOutCode;
                }
                else
                {
                    if (OutCode.Length == 1 && "-1,1,2,3,4,5,6,7,8,9,0".IndexOf(OutCode) > 0)
                    {
                        ConfigUserCh cfgUserCh = ConfigUserCh.getUserCh(chindex);
                        if (cfgUserCh != null)
                        {
                            string tmp = cfgUserCh.getBindOutcode(OutCode);
                            s = ";  落地码由　" + OutCode + " 改为 " + tmp;
                            OutCode = tmp;
                        }
                    }
                }
                int re = QsCti.AutoDial(cfgch.ChIndex, tel, OutCode);
                CShowLog.msg("AutoDial=" + re.ToString() + ";  truncindex=" + cfgch.ChIndex.ToString() + ";  tel=" + tel + ";  outcode=" + OutCode + s, EConfigLogLevel.调试1);
                if (re >= 0)
                {
                    CHAll ch1 = CHAll.ch[cfgch.ChIndex];
                    ch1.chstate = ChState.S_CALL_ANALOG_TXPHONUM;
                    ch1.connectCh = chindex;
                    ch1.CalledId = tel;
                    ch1.outCode = OutCode;
                    ch1.groupname = OutCode;
                    ch1.flag = EChFlag.CO;
                    ch1.ringTime = DateTime.Now;
                    CHAll ch2 = CHAll.ch[chindex];
                    ch2.chstate = ChState.S_CALL_WAIT_REMOTE_PICKUP;
                    ch2.connectCh = cfgch.ChIndex;
                    ch2.CalledId = tel;
                    ch2.outCode = OutCode;
                    ch2.groupname = OutCode;
                    ch2.flag = EChFlag.CO;
                    QsCti.TalkWithConning(ch1.chindex, ch1.connectCh);
                }
                else
                {
                    String err = QsCti.getLastErrmsg();
                    CShowLog.msg("通道:" + chindex.ToString() + "; AutoDial=" + re.ToString() + ";  err=" + err, EConfigLogLevel.警告2);
                    qsPbx.clearChState(cfgch.ChIndex);
                    QsCti.StopSendTone(chindex);
                    QsCti.SendTone1(chindex);
                }
                QsCti.onaction(chindex);
                QsCti.onaction(cfgch.ChIndex);
                return re;
            }
            return -1;
        }
        public static bool AutoCallOut(int outChIndex, string OutCode, string tel, string scriptname)
        {
            ConfigTruncCh cfgch = ConfigTruncCh.getTruncCh(outChIndex);
            CHAll ch1 = CHAll.ch[cfgch.ChIndex];
            ch1.chstate = ChState.S_SQS_TEMP;
            string s = "";
            if ((cfgch.ExtOutCode != null) && (cfgch.ExtOutCode.Length > 0))
            {
                s = ";  落地码由　" + OutCode + " 改为 " + cfgch.ExtOutCode;
                OutCode = cfgch.ExtOutCode;
            }
            int re = QsCti.AutoDial(cfgch.ChIndex, tel, OutCode);
            CShowLog.msg("AutoCallOut=" + re.ToString() + ";  truncindex=" + cfgch.ChIndex.ToString() + ";  tel=" + tel + ";  outcode=" + OutCode + s, EConfigLogLevel.调试1);

            if (re >= 0)
            {
                ch1.chstate = ChState.S_CALL_ANALOG_TXPHONUM;
                ch1.connectCh = -1;
                ch1.CalledId = tel;
                ch1.outCode = OutCode;
                ch1.groupname = OutCode;
                ch1.flag = EChFlag.CO;
                ch1.ringTime = DateTime.Now;
                ch1.IvrScriptName = scriptname;
            }
            else
            {
                String err = QsCti.getLastErrmsg();
                CShowLog.msg("通道:" + outChIndex.ToString() + "; AutoDial=" + re.ToString() + ";  err=" + err, EConfigLogLevel.警告2);
                qsPbx.clearChState(outChIndex);
            }
            QsCti.onaction(outChIndex);
            return re >= 0;
        }

        /// <summary>
        /// 会议转接外线
        /// </summary>
        /// <param name="chindex"></param>
        /// <param name="tsindex"></param>
        /// <param name="OutCode"></param>
        /// <param name="tel"></param>
        public static int TransferOut(int chindex, int tsindex, string OutCode, string tel)
        {
            ConfigTruncCh cfgch = CHAll.getIdleTrunc(OutCode);
            if (cfgch != null)
            {
                string s = "";
                if ((cfgch.ExtOutCode != null) && (cfgch.ExtOutCode.Length > 0))
                {
                    s = ";  落地码由　" + OutCode + " 改为 " + cfgch.ExtOutCode;
                    OutCode = cfgch.ExtOutCode;
                }
                else
                {
                    if (OutCode.Length == 1 && "-1,1,2,3,4,5,6,7,8,9,0".IndexOf(OutCode) > 0)
                    {
                        ConfigUserCh cfgUserCh = ConfigUserCh.getUserCh(tsindex);
                        if (cfgUserCh != null)
                        {
                            string tmp = cfgUserCh.getBindOutcode(OutCode);
                            s = ";  落地码由　" + OutCode + " 改为 " + tmp;
                            OutCode = tmp;
                        }
                    }
                }
                int re = QsCti.AutoDial(cfgch.ChIndex, tel, OutCode);
                CShowLog.msg("AutoDial=" + re.ToString() + ";  truncindex=" + cfgch.ChIndex.ToString() + ";  tel=" + tel + ";  outcode=" + OutCode + s, EConfigLogLevel.调试1);
                if (re >= 0)
                {
                    CHAll ch1 = CHAll.ch[cfgch.ChIndex];
                    ch1.chstate = ChState.S_CALL_ANALOG_TXPHONUM;
                    ch1.connectCh = chindex;
                    ch1.CalledId = tel;
                    ch1.outCode = OutCode;
                    ch1.groupname = OutCode;
                    ch1.flag = EChFlag.ZO;//由呼出转来
                    ch1.ringTime = DateTime.Now;

                    //转呼出计费
                    if (tsindex >= 0)
                    {
                        CHAll ch_oth = CHAll.ch[tsindex];
                        QsCti.ClearRingTone(tsindex, false);
                        QsCti.SendTone3(tsindex);
                        qsBilling.billing(ch_oth.chindex, ch_oth.connectCh, ch_oth.flag);
                        ch_oth.connectCh = -1;
                    }
                    CHAll ch2 = CHAll.ch[chindex];
                    ch2.chstate = ChState.S_CALL_WAIT_REMOTE_PICKUP;
                    ch2.connectCh = cfgch.ChIndex;
                    ch2.CalledId = tel;
                    ch2.outCode = OutCode;
                    ch2.groupname = OutCode;
                }
                else
                {
                    return -1;
                }
                QsCti.onaction(chindex);
                QsCti.onaction(cfgch.ChIndex);
                return re; 
            }
            return -1;
        }
        #endregion

        #region PM2_PLAY_END 放音结束

        private static void bPlayEnd(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            qsIvrflow.exec(nReference, qsIvrflow.IvrFlowEventStyle.PlayEnd);
            QsCti.TimeAdd(nReference, 15, ETimeType.语音结束超时7);
        }

        #endregion

        #region PM2_ANALOG_DTMF TIP6193模拟外线底层接收DTMF歇
        private static void bRcvDtmf(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            int dtmf = unchecked((int)(dwParam & 0xffff)); if (dtmf < 0) dtmf += 0x10000;

            CHAll ch = CHAll.ch[nReference];
            String s = ((char)dtmf).ToString();
            ch.IvrButton = s;
            qsIvrflow.exec(ch.chindex, qsIvrflow.IvrFlowEventStyle.Dtmf);
        }
        #endregion

        #region PM2_INPUTDTMF 收号插播
        private static void bBargeIn(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            CHAll ch = CHAll.ch[nReference];
            ch.BargeInNum++;
        }
        #endregion

        #region PM2_AUTODIAL_DK 自动外呼结果
        private static void bAutoDial(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            String s = "";
            switch (dwParam)
            {
                case (uint)QSTrunkAutoDialEvent.DIAL_STANDBY: s = "DIAL_STANDBY  没有自动拨号任务"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_DIALING:
                    s = "DIAL_DIALING  正在自动拨号";
                    CHAll.ch[nReference].BargeInNum = 0;
                    break;
                case (uint)QSTrunkAutoDialEvent.DIAL_ECHOTONE:
                    CHAll.ch[nReference].BargeInNum = 0;
                    s = "DIAL_ECHOTONE 发送完被叫号码后检测到了回铃音";
                    try
                    {
                        CHAll ch = CHAll.ch[nReference];
                        if (ch.connectCh >= 0)
                        {
                            QsCti.SendTone2(ch.connectCh);
                        }
                    }
                    catch { }

                    break;
                case (uint)QSTrunkAutoDialEvent.DIAL_NO_DIALTONE: s = "DIAL_NO_DIALTONE 没有拨号音，自动拨号失败。"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_BUSYTONE: s = "DIAL_BUSYTONE 被叫用户忙，自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_ECHO_NOVOICE: s = "DIAL_ECHO_NOVOICE 模拟外线通道拨号结束并收到回铃音后出现无声，自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_NOVOICE: s = "DIAL_NOVOICE 模拟外线通道拨号结束后在指定时间内没有检测到任何声音，自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_VOICE: s = "DIAL_VOICE 被叫用户摘机，自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_VOICEF1: s = "DIAL_VOICEF1 被叫用户摘机且收到频率F1的声音（模拟外线通道），自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_VOICEF2: s = "DIAL_VOICEF2 被叫用户摘机且收到频率F2的声音（模拟外线通道），自动拨号结束"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_NOANSWER: s = "DIAL_NOANSWER 无人接听，自动拨号失败"; break;
                case (uint)QSTrunkAutoDialEvent.DIAL_FAILURE: s = "DIAL_FAILURE 自动拨号失败: " + QsCti.getdialerr(nReference); break;
                case (uint)QSTrunkAutoDialEvent.DIAL_INVALID_PHONUM: s = "DIAL_INVALID_PHONUM 空号，自动拨号结束"; break;
            }
            CShowLog.msg("通道:" + nReference.ToString() + ";自动呼出回报 dwParam=" + dwParam.ToString("X") + ", " + s + "; dwUser=" + dwUser.ToString("X"), EConfigLogLevel.详细0);
        }
        #endregion

        #region PM2_RING_COUNT 振铃标记、计时器
        private static void bRingCount(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            //dwParam ( WORD )通道当前振铃次数
            CHAll ch = CHAll.ch[nReference];
            if (ch.ringTime == DateTime.MinValue)
            {
                ch.ringTime = DateTime.Now;
            }

            long ringseconds = Fun.DateTimeToUTC(System.DateTime.Now) - Fun.DateTimeToUTC(ch.ringTime);
            if (ringseconds > Program.config.RingSecond)
            {
                if (ch.connectCh >= 0)
                {
                    QsCti.StopRing(ch.connectCh);
                    QsCti.TimeAdd(ch.connectCh, 1, ETimeType.强制清理振铃通道5);
                }
                QsCti.StopSendTone(ch.chindex);
                QsCti.Pickup(ch.chindex);
                QsCti.TimeAdd(ch.chindex, 1, ETimeType.强制清理振铃通道5);
            }
        }
        #endregion

        #region 坐席响铃,但是没有空闲通道送忙音
        /// <summary>
        /// 坐席响铃,但是没有空闲通道送忙音
        /// </summary>
        /// <param name="chindex">坐席通道</param>
        public static void sendbusy(int chindex)
        {
            if (CHAll.ch[chindex].chtype == EChType.EXTENSION)
            {
                QsCti.Pickup(chindex);
                CHAll.ch[chindex].chstate = ChState.S_CALL_PICKUPED;
                QsCti.SendTone1(chindex);
                QsCti.TimeAdd(chindex, 1, ETimeType.强制清理通道8);
            }
            else
            {
                QsCti.SendTone1(chindex);
                QsCti.TimeAdd(chindex, 1, ETimeType.强制清理通道8);
            }
        }
        #endregion

        #region PM2_CH_STATE 通道状态发生变更
        private static void bChState(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            int wState = unchecked((int)(dwParam & 0xffff)); if (wState < 0) wState += 0x10000;
            CHAll ch = CHAll.ch[nReference];

            if (wState == (int)ChState.S_CALL_STANDBY)
            {
                ch.chstate = ChState.S_CALL_STANDBY;
                CShowLog.msg(ch.tostr() + "; 空闲", EConfigLogLevel.调试1);
                if (ch.connectCh >= 0) qsPbx.clearChState(ch.connectCh);
                qsPbx.clearChState(ch.chindex);
                if (onCallback != null)
                {
                    onCallback(EPbxCallbackEvent.idle, ch.linenumber, "", "");
                }
            }
            else if (wState == (int)ChState.S_CALL_RINGING)//振铃
            {
                CShowLog.msg(ch.tostr() + "; 响铃", EConfigLogLevel.重要3);
                if (ch.connectCh >= 0)
                {
                    long ringseconds = Fun.DateTimeToUTC(System.DateTime.Now) - Fun.DateTimeToUTC(ch.ringTime);
                    if (ringseconds > Program.config.RingSecond)
                    {
                        CShowLog.msg(ch.tostr() + "; 呼入超时无人接听", EConfigLogLevel.重要3);
                        qsPbx.clearChState(ch.connectCh);
                        qsPbx.clearChState(ch.chindex);
                    }
                }
                else
                {
                    ch.chstate = ChState.S_CALL_RINGING;

                    ch.outCode = QsCti.GetPhoNumStr(nReference);

                    if (ch.outCode.Equals(""))
                    {
                        ConfigTruncCh truncch = ConfigTruncCh.getTruncCh(ch.chindex);
                        if ((truncch != null) && (truncch.ExtOutCode != null) && (truncch.ExtOutCode.Length > 0))
                        {
                            ch.outCode = truncch.ExtOutCode;
                        }
                        else 
                        {
                            ch.outCode = "NULL";
                        }
                    }

                    ch.groupname = ConfigInRoute.getInRoute(ch.outCode);
                    if (ch.groupname.Equals(""))
                    {
                        string s=ch.outCode;
                        ch.outCode = "NULL";
                        ch.groupname = ConfigInRoute.getInRoute(ch.outCode);
                        CShowLog.msg("系统未设置呼入路由:" + s, EConfigLogLevel.重要3);
                        ch.outCode = s;
                    }
                   
					ch.CalledId = QsCti.GetCallerId(nReference);
                    if (ch.chtype == EChType.EXTENSION && ch.CalledId.Trim().Equals("")) {
                        ch.CalledId=QsCti.GetCallerIdEx(nReference);                        
                        if (ch.CalledId.Trim().Equals("")) {return;}
                    }
                    
                    if (qsBilling.blacktel(ch.CalledId)) 
                    { 
                        CShowLog.msg(ch.tostr() + "黑名单:" + ch.CalledId, EConfigLogLevel.重要3);
                        sendbusy(nReference);
                        return; }

                    ch.ringTime = DateTime.Now;
                    ch.flag = EChFlag.CI;
                    ch.isupdate = true;
                    if (qsIvrflow.exec(ch.chindex, qsIvrflow.IvrFlowEventStyle.HandleBegin) == -1)
                    {
                        ch.connectCh = CHAll.getIdleUser(ch.groupname, true, ch.CalledId);
                        if (ch.connectCh == -1) //呼入组无座席
                        {
                            ConfigUserGroup configgroup=CHAll.getUserGroup(ch.groupname);
                            if ((configgroup!=null)&&(configgroup.Overflow.Length>0)) 
                            {
                                ConfigUserGroup configgroup1 = CHAll.getUserGroup(configgroup.Overflow);
                                if ((configgroup1 != null ) && (configgroup1.IvrFlowName.Length>0)) 
                                {
                                    ch.IvrScriptName = configgroup1.IvrFlowName;
                                    qsIvrflow.exec(ch.chindex, qsIvrflow.IvrFlowEventStyle.HandleBegin);
                                    return;
                                }
                            }
                        }
                        if (ch.connectCh == -1)
                        {
                            CShowLog.msg(ch.tostr() + "; 响铃,但没有空闲通道", EConfigLogLevel.重要3);
                            sendbusy(nReference);
                        }
                        else
                        {

                            CHAll conch = CHAll.ch[ch.connectCh];
                            conch.connectCh = ch.chindex;
                            conch.outCode = ch.outCode;
                            conch.CalledId = ch.CalledId;
                            conch.ringTime = ch.ringTime;
                            conch.flag = EChFlag.CI;
                            conch.isupdate = true;


                            conch.chstate = ChState.S_CALL_RINGING;
                            QsCti.SendRing(ch.connectCh, ch.CalledId);
                            QsCti.SendTone2(ch.chindex);
                            CShowLog.msg(ch.tostr() + "; 来电等待接听", EConfigLogLevel.重要3);

                            if (onCallback != null)
                            {
                                onCallback(EPbxCallbackEvent.offering, conch.linenumber, conch.CalledId, conch.outCode);
                            }
                            conch.popnumber = conch.CalledId + "," + conch.outCode;
                            QsCti.TimeAdd(ch.chindex, Program.config.RingSecond, ETimeType.等待对方接听超时3);
                        }
                    }
                    else
                    {
                        CShowLog.msg(ch.tostr() + "; 响铃，由IVR处理", EConfigLogLevel.重要3);
                    }
                }
            }
            else if (wState == 32) //呼叫响应
            {

            }
            else if (wState == 83)//CHS_Reseted 底层复位通道状态
            {

            }
            else if (wState == (int)ChState.S_CALL_TALKING)//通道通话状态
            {
                if (ch.connectCh >= 0)
                {
                    if (CHAll.ch[ch.connectCh].chstate == ChState.S_CALL_RINGING
                        || CHAll.ch[ch.connectCh].chstate == ChState.S_CALL_STANDBY)
                    {
                        //监拨/监听 时候如果振铃会出现此返回
                    }
                    else if (CHAll.ch[ch.connectCh].chstate == ChState.S_SQS_TEMP)
                    {
                    }
                    else
                    {
                        CShowLog.msg(ch.tostr() + "; 通话", EConfigLogLevel.重要3);

                        if (qsIvrflow.exec(ch.chindex, qsIvrflow.IvrFlowEventStyle.Connected) == -1)
                        {
                            if (ch.chstate != ChState.S_CALL_TALKING)
                            {
                                QsCti.TalkWithConning(ch.chindex, ch.connectCh);
                                ch.startTime = CHAll.ch[ch.connectCh].startTime = DateTime.Now;
                                if (onCallback != null)
                                {
                                    onCallback(EPbxCallbackEvent.connected, ch.linenumber, ch.CalledId, ch.outCode);
                                }
                            }
                            else if (ch.startTime == DateTime.MinValue)
                                ch.startTime = DateTime.Now;   // 呼出: bridged when seized, answered now
                        }
                    }
                }
                else
                {
                    if (qsIvrflow.exec(ch.chindex, qsIvrflow.IvrFlowEventStyle.Connected) == -1)
                    {
                        CShowLog.msg("通道:" + ch.chindex.ToString() + "; 为通话状态,但找不到对应座席", EConfigLogLevel.调试1);
                        sendbusy(nReference);
                    }
                }
            }
            else if (wState == (int)ChState.S_CALL_PENDING)//挂线 
            {
                if (onCallback != null)
                {
                    onCallback(EPbxCallbackEvent.disconnected, ch.linenumber, "", "");
                }
                CShowLog.msg("通道:" + nReference.ToString() + "; 挂线", EConfigLogLevel.调试1);

                qsPbx.clearChState(nReference);
            }
            else if (wState == (int)ChState.S_CALL_OFFLINE) //断线
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; 断线", EConfigLogLevel.调试1);
                if (onCallback != null)
                {
                    onCallback(EPbxCallbackEvent.disconnected, ch.linenumber, "", "");
                }
                qsPbx.clearChState(nReference);
            }
            else if (wState == (int)ChState.S_ISDN_IN_RCVING_NO) //数字中继
            {
                ch.chstate = ChState.S_ISDN_IN_RCVING_NO;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_ISDN_IN_CALL_PROCEEDING) //数字中继
            {
                ch.chstate = ChState.S_ISDN_IN_CALL_PROCEEDING;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_ISDN_OUT_WAIT_NET_RESPONSE) //数字中继
            {
                ch.chstate = ChState.S_ISDN_OUT_WAIT_NET_RESPONSE;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_ISDN_OUT_WAIT_ALERT) //数字中继
            {
                ch.chstate = ChState.S_ISDN_OUT_WAIT_ALERT;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_ISDN_CALL_BEGIN) //数字中继
            {
                ch.chstate = ChState.S_ISDN_CALL_BEGIN;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_CALL_PICKUPED) //预摘机
            {
                ch.chstate = ChState.S_CALL_PICKUPED;
                if (onCallback != null)
                {
                    onCallback(EPbxCallbackEvent.diatong, ch.linenumber, "", "");
                }
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_CALL_WAIT_REMOTE_PICKUP)//起拨号音
            {
                ch.chstate = ChState.S_CALL_WAIT_REMOTE_PICKUP;
                QsCti.onaction(nReference);
            }
            else if (wState == (int)ChState.S_CALL_UNAVAILABLE)
            {
                ch.chstate = ChState.S_CALL_UNAVAILABLE;
                QsCti.onaction(nReference);
            }
            else
            {
                CShowLog.msg("通道:" + nReference.ToString() + "; 收到其他事件" + wState.ToString(), EConfigLogLevel.警告2);
            }
        }
        #endregion

        #region 对外接收model，通道断线歇
        internal static void initCh(int chindex)
        {

        }


        #endregion

    }
}
