/*
 * Receives driver events for a channel index nReference and keeps the matching CHAll.ch entry's
 * chstate, flag, CalledId and DTMF current. Event routes each event code to a handler. bChState
 * takes the state from the low 16 bits of dwParam; for ringing, talking and most ISDN incoming
 * states it fills CalledId once, starts file recording and calls QsCti.onaction. Standby, pending
 * and offline states go through clearChState, which stops recording, resets the entry's call
 * fields and notifies onaction. DTMF events append digits, and ring-count events mark the entry as
 * CI.
 */
using shapi;
using System;

namespace seltetor.cti
{
    public class qsRecord
    {
        /// <summary>
        /// Every event is logged with all four parameters at debug level first. Codes not listed
        /// fall to default and are ignored, and the BargeIn and NoSound handlers have empty bodies.
        /// </summary>
        public static void Event(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            seltetor.common.CShowLog.msg("Record.Event:" + wEvent.ToString() +
                                 "; nReference:" + nReference.ToString() +
                                 "; dwParam:" + dwParam.ToString() +
                                 "; dwUser:" + dwUser.ToString(), EConfigLogLevel.调试1);
            switch ((EEventCode)wEvent)
            {
                case EEventCode.E_CHG_ChState:
                    bChState(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_CHG_RcvDTMF:
                    bRcvDtmf(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_CHG_RingCount:
                    bRingCount(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_SYS_BargeIn:
                    bBargeIn(wEvent, nReference, dwParam, dwUser);
                    break;
                case EEventCode.E_SYS_NoSound:
                    bNoSound(wEvent, nReference, dwParam, dwUser);
                    break;
                default://不处理
                    break;
            }
        }
        /// <summary>
        /// Calls SsmSetRecAGC with 1 for chindex; the log line that follows does not include the
        /// channel.
        /// </summary>
        public static void initCh(int chindex)
        {
            shapi.SsmApi.SsmSetRecAGC(chindex, 1);
            seltetor.common.CShowLog.msg("SsmSetRecAGC:" , EConfigLogLevel.调试1);
        }
        /// <summary>
        /// nReference is used directly as an index into CHAll.ch with no range check, so callers
        /// must pass a valid index; only clearChState checks bounds.
        /// </summary>
        static void bChState(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            // Only the low 16 bits carry the state. Example: dwParam 0x00030005 gives dwState 5.
            int dwState = (int)(dwParam & 0xffff);

            CHAll ch = CHAll.ch[nReference];
            // chstate is set before clearChState because clearChState never touches chstate, so
            // standby is what remains.
            if (dwState == (int)ChState.S_CALL_STANDBY)
            {
                ch.chstate = ChState.S_CALL_STANDBY;
                seltetor.common.CShowLog.msg(ch.tostr() + "; 空闲", EConfigLogLevel.调试1);
                clearChState(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_RINGING)
            {
                ch.chstate = ChState.S_CALL_RINGING;
                ch.flag = EChFlag.CI;
                // CalledId is read only while empty, so later events in the same call keep the
                // first value.
                if (ch.CalledId.Equals(""))
                {
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                QsCti.onaction(nReference);
            }
            //SS1通道：”S_CALL_PICKWAIT_CID”，//等待摘机获取Caller ID
            else if (dwState == (int)ChState.S_CALL_Ss1InWaitCallerID)
            {
                ch.chstate = ChState.S_CALL_Ss1InWaitCallerID;
                if (ch.CalledId.Equals(""))
                {
                    // The flag becomes CI only from N, so an entry already marked CO keeps its
                    // direction.
                    if (ch.flag == EChFlag.N)
                    {
                        ch.flag = EChFlag.CI;
                    }
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                QsCti.onaction(nReference);
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; SS1通道：”接收Caller ID”", EConfigLogLevel.调试1);
            }
            else if (dwState == (int)ChState.S_ISDN_IN_CHK_CALL_IN)
            {
                // Unlike the other incoming states, this one leaves chstate unchanged and does not
                // call onaction.
                if (ch.CalledId.Equals(""))
                {
                    if (ch.flag == EChFlag.N)
                    {
                        ch.flag = EChFlag.CI;
                    }
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到ISDN呼入", EConfigLogLevel.调试1);
            }
            else if (dwState == (int)ChState.S_CALL_TALKING)
            {
                // Talking also leaves chstate at whatever the previous event set.
                if (ch.CalledId.Equals(""))
                {
                    if (ch.flag == EChFlag.N)
                    {
                        ch.flag = EChFlag.CI;
                    }
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_PENDING)
            {
                ch.chstate = ChState.S_CALL_PENDING;
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 挂线", EConfigLogLevel.调试1);
                clearChState(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_OFFLINE)
            {
                ch.chstate = ChState.S_CALL_OFFLINE;
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 断线", EConfigLogLevel.调试1);
                clearChState(nReference);
                // Because this runs after clearChState, an offline channel ends in
                // S_ISDN_OUT_WAIT_NET_RESPONSE, not S_CALL_OFFLINE.
                ch.chstate = ChState.S_ISDN_OUT_WAIT_NET_RESPONSE;
            }
            else if (dwState == (int)ChState.S_ISDN_IN_RCVING_NO)  //ISDN来话，收通知号码
            {
                if (ch.CalledId.Equals(""))
                {
                    if (ch.flag == EChFlag.N)
                    {
                        ch.flag = EChFlag.CI;
                    }
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                ch.chstate = ChState.S_ISDN_IN_RCVING_NO;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_ISDN_IN_CALL_PROCEEDING)  //正在呼叫处理
            {
                ch.chstate = ChState.S_ISDN_IN_CALL_PROCEEDING;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_ISDN_OUT_WAIT_NET_RESPONSE)  //ISDN去话，发送电文
            {
                ch.chstate = ChState.S_ISDN_OUT_WAIT_NET_RESPONSE;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_ISDN_OUT_WAIT_ALERT)  //ISDN去话，收通知
            {
                ch.chstate = ChState.S_ISDN_OUT_WAIT_ALERT;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_ISDN_CALL_BEGIN)  //ISDN去话，通话中
            {
                ch.chstate = ChState.S_ISDN_CALL_BEGIN;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_PICKUPED)
            {
                ch.chstate = ChState.S_CALL_PICKUPED;
                // The caller ID is fetched only when the flag is already CI. A pickup on an entry
                // still at N is then marked CO.
                if (ch.CalledId.Equals("") && ch.flag == EChFlag.CI)
                {
                    ch.CalledId = QsCti.GetCallerId(nReference);
                }
                QsCti.StartFileRecord(nReference);
                ch.chstate = ChState.S_CALL_PICKUPED;
                if (ch.flag == EChFlag.N)
                {
                    ch.flag = EChFlag.CO;
                }
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_WAIT_REMOTE_PICKUP)
            {
                ch.chstate = ChState.S_CALL_WAIT_REMOTE_PICKUP;
                QsCti.onaction(nReference);
            }
            else if (dwState == (int)ChState.S_CALL_UNAVAILABLE)
            {
                ch.chstate = ChState.S_CALL_UNAVAILABLE;
                QsCti.onaction(nReference);
            }
            else                  //其它事件不处理
            {
                // Unlisted states are logged as warnings and leave the entry unchanged.
                seltetor.common.CShowLog.msg("通道:" + nReference.ToString() + "; 收到其他事件" + dwState.ToString(), EConfigLogLevel.警告2);
            }
        }
        /// <summary>
        /// Does nothing for an out-of-range index. It resets ringTime and startTime to MinValue, so
        /// qsBilling.billing must read them before this runs; otherwise the ring time becomes
        /// MinValue. It stops file recording, sets isupdate so the entry is refreshed, and leaves
        /// chstate to the caller.
        /// </summary>
        public static void clearChState(int index)
        {
            if (index >= 0 && index < CHAll.ch.Length)
            {
                QsCti.StopFileRecord(index);
                CHAll ch = CHAll.ch[index];
                ch.CalledId = "";
                ch.DTMF = "";
                ch.flag = EChFlag.N;
                ch.info = "";
                ch.groupname = "";
                ch.transferCh = -1;
                ch.isupdate = true;
                ch.connectCh = -1;
                ch.grpCh = -1;
                ch.outCode = "";
                ch.EventType = -1;
                ch.IvrResult = -1;
                ch.flashDTMF = "";
                ch.flashflag = false;
                ch.IvrScriptName = "";
                ch.ringTime = DateTime.MinValue;
                ch.startTime = DateTime.MinValue;
                QsCti.onaction(index);
            }
        }
        static void bBargeIn(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
        }
        static void bNoSound(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
        }
        static void bRcvDtmf(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            CHAll ch = CHAll.ch[nReference];
            // Digits accumulate across events until clearChState empties DTMF; isupdate is raised
            // only once something has accumulated.
            ch.DTMF = ch.DTMF + QsCti.GetDtmf(nReference);
            if (ch.DTMF.Length > 0)
            {
                ch.isupdate = true;
            }
            // Digits arriving on an entry with no direction mark it CO; an entry already CI stays
            // CI.
            if (ch.flag == EChFlag.N)
            {
                ch.flag = EChFlag.CO;
            }
        }
        /// <summary>
        /// Every ring-count event sets the flag to CI, even over CO. Recording starts here only
        /// when this event fetched a non-empty caller ID.
        /// </summary>
        static void bRingCount(int wEvent, int nReference, uint dwParam, uint dwUser)
        {
            CHAll ch = CHAll.ch[nReference];
            ch.flag = EChFlag.CI;
            if (ch.CalledId.Equals(""))
            {
                ch.CalledId = QsCti.GetCallerId(nReference);
                if (ch.CalledId.Length > 0)
                {
                    QsCti.StartFileRecord(nReference);
                }
            }
        }
    }
}
