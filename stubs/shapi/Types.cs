// Stand-in for the voice board driver's types (shapi). The board is a device and is not rebuilt:
// these are the members the program uses, numbered as its callers imply.
namespace shapi
{
    public delegate int LPFNEVENTCALLBACK(ushort wEvent, int nReference, uint dwParam, uint dwUser);

    public class EVENT_SET_INFO_CALLBACK
    {
        public int dwWorkMode;
        public LPFNEVENTCALLBACK lpHandlerParam;
    }

    public enum EEventCode
    {
        E_PROC_Recognize, E_CHG_ISDNStatus, E_RCV_Ss7Msu, E_CHG_Mtp3State, NULL_Reserved, E_CHG_FaxPages,
        E_PROC_FaxEnd, E_CHG_PcmLinkStatus, E_CHG_LineVoltage, E_RCV_CAS, E_RCV_R2, E_PROC_WaitDTMF,
        E_CHG_RcvDTMF, E_PROC_SendDTMF, E_PROC_SendFlash, E_PROC_PlayEnd, E_PROC_PlayFile, E_PROC_PlayFileList,
        E_PROC_PlayMem, E_PROC_RecordEnd, E_PROC_RecordFile, E_PROC_RecordMem, E_PROC_SendFSK, E_PROC_RcvFSK,
        E_CHG_ChState, E_PROC_AutoDial, E_CHG_RemoteChBlock, E_CHG_RemotePCMBlock, E_SYS_ActualPickup,
        E_CHG_RingFlag, E_CHG_RingCount, E_CHG_CIDExBuf, E_CHG_RxPhoNumBuf, E_CHG_PolarRvrsCount,
        E_SYS_RemotePickup, E_CHG_FlashCount, E_CHG_HookState, E_CHG_ToneAnalyze, E_OverallEnergy,
        E_CHG_OvrlEnrgLevel, E_CHG_BusyTone, E_CHG_BusyToneEx, E_CHG_VocFxFlag, E_CHG_ToneValue,
        E_CHG_RingEchoToneTime, E_CHG_PeakFrq, E_SYS_BargeIn, E_SYS_NoSound, E_SYS_TIMEOUT, E_CHG_SpyState,
        NULL_Reserved_2, E_CHG_CICRxPhoNumBuf, E_CHG_CICState, E_PROC_CICAutoDial, E_RCV_Ss7IsupUtuinf,
        E_CHG_Mtp2Status, E_RCV_DSTDChannel, E_RCV_Ss7SpyMsu, E_CHG_ToneDetector, E_CHG_ToneDetectorItem,
        E_PROC_FaxDcnTag, E_CHG_AMD, E_RCV_Ss7IsupCpg, E_CHG_CbChStatus, E_REFER_Status, E_CHG_SpyHangupInfo,
        E_CHG_CallBackRingCount, E_CHG_RcvMF, E_CHG_Pcm32LineState
    }

    public enum ChState
    {
        S_CALL_STANDBY = 0, S_CALL_PICKUPED = 1, S_CALL_RINGING = 2, S_CALL_TALKING = 3, S_CALL_ANALOG_WAITDIALTONE = 4,
        S_CALL_ANALOG_TXPHONUM = 5, S_CALL_ANALOG_WAITDIALRESULT = 6, S_CALL_PENDING = 7, S_CALL_OFFLINE = 8,
        S_CALL_WAIT_REMOTE_PICKUP = 9, S_CALL_ANALOG_CLEAR = 10, S_CALL_UNAVAILABLE = 11, S_CALL_LOCKED,
        S_CALL_RemoteBlock, S_CALL_LocalBlock, S_CALL_Ss1InWaitPhoNum, S_CALL_Ss1InWaitFwdStop,
        S_CALL_Ss1InWaitCallerID = 32, S_CALL_Ss1InWaitKD, S_CALL_Ss1InWaitKDStop, S_CALL_SS1_SAYIDLE,
        S_CALL_SS1WaitIdleCAS, S_CALL_SS1PhoNumHoldup, S_CALL_Ss1InWaitStopSendA3p, S_CALL_Ss1OutWaitBwdAck,
        S_CALL_Ss1OutTxPhoNum, S_CALL_Ss1OutWaitAppendPhoNum, S_CALL_Ss1OutTxCallerID, S_CALL_Ss1OutWaitKB,
        S_CALL_Ss1OutDetectA3p, S_FAX_ROUND, S_FAX_PhaseA, S_FAX_PhaseB, S_FAX_SendDCS, S_FAX_Train,
        S_FAX_PhaseC, S_FAX_PhaseD, S_FAX_NextPage, S_FAX_AllSent, S_FAX_PhaseE, S_FAX_Reset, S_FAX_Init,
        S_FAX_RcvDCS, S_FAX_SendFTT, S_FAX_SendCFR, S_TUP_WaitPcmReset, S_TUP_WaitSAM, S_TUP_WaitGSM,
        S_TUP_WaitCLF, S_TUP_WaitPrefix, S_TUP_WaitDialAnswer, S_TUP_WaitRLG, S_TUP_WaitSetCallerID = 77,
        S_ISDN_OUT_WAIT_NET_RESPONSE = 81, S_ISDN_OUT_PLS_APPEND_NO, S_ISDN_IN_CHK_CALL_IN,
        S_ISDN_IN_RCVING_NO = 84, S_ISDN_IN_WAIT_TALK, S_ISDN_OUT_WAIT_ALERT = 86, S_ISDN_CALL_BEGIN = 87,
        S_ISDN_WAIT_HUANGUP, S_ISDN_IN_CALL_PROCEEDING = 89, S_CALL_SENDRING, S_SPY_RCVPHONUM, S_SPY_SS1RESET,
        S_SPY_SS1WAITBWDACK, S_SPY_SS1WAITKB, S_ISUP_WaitSAM, S_ISUP_WaitRLC, S_ISUP_WaitReset,
        S_ISUP_LocallyBlocked, S_ISUP_RemotelyBlocked, S_ISUP_WaitDialAnswer, S_ISUP_WaitINF,
        S_ISUP_WaitSetCallerID, S_DTRC_ACTIVE, S_ISUP_Suspend, S_CALL_EM_TXPHONUM, S_CALL_EM_WaitIdleCAS,
        S_CALL_VOIP_DIALING, S_CALL_VOIP_WAIT_CONNECTED, S_CALL_VOIP_CHANNEL_UNUSABLE, S_CALL_DISCONECT,
        S_CALL_SS1WaitFlashEnd = 136, S_CALL_FlashEnd = 137, S_CALL_SIGNAL_ERROR = 139, S_CALL_FRAME_ERROR = 140,
        S_CALL_VOIP_SESSION_PROCEEDING, S_CALL_VOIP_REG_ING, S_CALL_VOIP_REG_FAILED,
        S_IP_MEDIA_LOCK = 160, S_IP_MEDIA_OPEN = 161, S_SQS_TEMP = 1000
    }

    public enum CT_Event_Def
    {
        CTEV_FREE, CTEV_RING, CTEV_CALLERID, CTEV_TALK, CTEV_DISCALLERID, CTEV_OFFHOOK, CTEV_ONHOOK
    }

    public enum EAutoDialFailureReason
    {
        ATDL_NULL = 0, ATDL_Cancel = 1, ATDL_WaitDialAnsTimeout = 2, ATDL_WaitRemotePickupTimeout = 3, ATDL_PcmSyncLos = 4,
        ATDL_Mtp3Unusable = 10, ATDL_RcvSSB, ATDL_RcvSLB, ATDL_RcvSTB, ATDL_RcvUNN, ATDL_RcvSEC, ATDL_RcvCGC,
        ATDL_RcvNNC, ATDL_RcvCFL, ATDL_RcvLOS, ATDL_RcvSST, ATDL_RcvACB, ATDL_RcvDPN, ATDL_RcvEUM, ATDL_RcvADI,
        ATDL_RcvBLO, ATDL_DoubleOccupy, ATDL_CircuitReset, ATDL_BlockedByRemote = 28,
        ATDL_SS1WaitOccupyAckTimeout = 40, ATDL_SS1RcvCAS_HANGUP, ATDL_SS1RcvA4, ATDL_SS1RcvA5, ATDL_SS1RcvUndefinedAx,
        ATDL_SS1RcvUndefinedAxOnTxCallerId, ATDL_SS1WaitAxTimeout, ATDL_SS1WaitAxStopTimeout,
        ATDL_SS1WaitAxTimeoutOnTxCallerId, ATDL_SS1WaitAxStopTimeoutOnTxCallerId, ATDL_SS1RcvKB2, ATDL_SS1RcvKB3,
        ATDL_SS1RcvKB4, ATDL_SS1RcvKB5, ATDL_SS1RcvUndefinedKB, ATDL_SS1WaitKBTimeout, ATDL_SS1WaitKBStopTimeout = 56,
        ATDL_ISDNNETISBUS = 60, ATDL_ISDNEMPTYNO = 61, ATDL_IllegalMessage = 65, ATDL_RcvREL = 66, ATDL_RcvCBK = 67
    }
}
