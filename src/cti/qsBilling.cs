/*
 * Builds one billing record per finished call and hands it to a background thread. That thread
 * streams each record as a comma-separated line through a socket client to Program.config.BIp and
 * BPort. billing reads ring, answer and number data from CHAll.ch for the 外线 and 内线 indexes, picks
 * caller and callee by the flag, and queues the record in the static sendlist. Nothing leaves the
 * queue until init starts sendthread; uninit stops it, and records still queued are only logged.
 * blacktel is a separate database lookup by phone number.
 */
using System;
using System.Collections;

namespace seltetor.cti
{
    class qsBilling
    {
        string 主叫号码;
        int 主叫通道号;
        DateTime 响铃时间;
        DateTime 接起时间;
        DateTime 挂机时间;
        string 被叫号码;
        int 被叫通道号;
        EChFlag flag;
        /// <summary>
        /// These default to "" so that tostr still emits every column when a value is not set.
        /// </summary>
        private string 落地码 = "";
        private string 中继组 = "";
        private string 座席组 = "";

        /// <summary>
        /// Synchronized wrapper, because billing adds from call-handling code while sendrun reads
        /// and removes on its own thread; index 0 is always the oldest record.
        /// </summary>
        static ArrayList sendlist = ArrayList.Synchronized(new ArrayList());
        static bool threadrun = false;
        public static System.Threading.Thread sendthread;
        /// <summary>
        /// Shared by send, resetsocket and both event handlers; resetsocket replaces it with a new
        /// instance whenever it is not Active.
        /// </summary>
        static qs.net.AsyncSocketClient client = new qs.net.AsyncSocketClient();
        private static void addSDlist(qsBilling atbi)
        {
            // Records are queued only when BIp is longer than five characters; otherwise billing
            // still logs the record, but it is never sent.
            if (Program.config.BIp.Length > 5)
            {
                sendlist.Add(atbi);
            }
        }

        /// <summary>
        /// 外线 must be a valid index and is always read; a negative 内线 leaves that side's number as
        /// "" and its index as -1. Any flag other than CI, ZI or CO, including ZO, returns before
        /// anything is queued or logged.
        /// </summary>
        public static void billing(int 外线, int 内线, EChFlag ech)
        {
            qsBilling obj = new qsBilling();
            obj.落地码 = CHAll.ch[外线].outCode;
            obj.中继组 = CHAll.ch[外线].outCode;
            obj.座席组 = CHAll.ch[外线].groupname;
            obj.响铃时间 = CHAll.ch[外线].ringTime;
            obj.接起时间 = CHAll.ch[外线].startTime;
            obj.挂机时间 = DateTime.Now;
            // An unanswered call keeps startTime at MinValue, so the hang-up time is used instead,
            // giving zero talk time. Example: ring 10:00:00, hang-up 10:00:20, never answered
            // gives answer 10:00:20.
            if (obj.接起时间.Equals(DateTime.MinValue))
            {
                obj.接起时间 = obj.挂机时间;
            }
            if (ech == EChFlag.CI || ech == EChFlag.ZI)//呼入计费
            {
                obj.主叫通道号 = 外线;
                obj.主叫号码 = CHAll.ch[外线].CalledId.Length > 0 ? CHAll.ch[外线].CalledId : CHAll.ch[外线].linenumber;
                if (内线 >= 0)
                {
                    obj.被叫号码 = CHAll.ch[内线].linenumber;
                    obj.被叫通道号 = 内线;
                }
                else
                {
                    obj.被叫号码 = "";
                    obj.被叫通道号 = -1;
                }
            }
            else if (ech == EChFlag.CO)
            {
                if (内线 >= 0)
                {
                    obj.主叫通道号 = 内线;
                    obj.主叫号码 = CHAll.ch[内线].linenumber;
                }
                else
                {
                    obj.主叫通道号 = -1;
                    obj.主叫号码 = "";
                }
                obj.被叫号码 = CHAll.ch[外线].CalledId.Length > 0 ? CHAll.ch[外线].CalledId : CHAll.ch[外线].linenumber;
                obj.被叫通道号 = 外线;
            }
            else
            {
                return;
            }
            // Clamps the answer time so that the ring length computed in tostr cannot come out
            // negative.
            if (qs.com.Fun.DateTimeToUTC(obj.接起时间) < qs.com.Fun.DateTimeToUTC(obj.响铃时间))
            {
                obj.接起时间 = obj.响铃时间;
            }
            obj.flag = ech;
            addSDlist(obj);
            seltetor.common.CShowLog.msg("计费【" + obj.tostr() + "】", EConfigLogLevel.必须4);
        }
        /// <summary>
        /// Formats the record in the column order of the header that resetsocket sends. The date
        /// format contains a comma, so date and time become two columns. flag1 is "O" for CO or ZO,
        /// "I" for CI or ZI, and "X" otherwise.
        /// </summary>
        public string tostr()
        {
            string flag1 = "X";
            if (flag == EChFlag.CO || flag == EChFlag.ZO)
            {
                flag1 = "O";
            }
            if (flag == EChFlag.CI || flag == EChFlag.ZI)
            {
                flag1 = "I";
            }
            // This local shadows the field, so this.响铃时间 below refers to the stored ring time.
            // Both durations are differences of DateTimeToUTC values cast to int and floored at 0.
            int 响铃时间 = (int)(qs.com.Fun.DateTimeToUTC(接起时间) - qs.com.Fun.DateTimeToUTC(this.响铃时间));
            int 通话时限 = (int)(qs.com.Fun.DateTimeToUTC(挂机时间) - qs.com.Fun.DateTimeToUTC(接起时间));
            if (响铃时间 < 0) 响铃时间 = 0;
            if (通话时限 < 0) 通话时限 = 0;
            return this.响铃时间.ToString("yyyy-MM-dd,HH:mm:ss") + "," + 响铃时间.ToString() + "," + 通话时限.ToString() + "," +
                主叫号码 + "," + 主叫通道号.ToString() + "," + 被叫号码 + "," + 被叫通道号.ToString() + "," +
                flag.ToString() + "," + flag1 + "," +
                落地码 + "," + 中继组 + "," + 座席组;
        }

        #region 发送保存计费记录
        public static int init()
        {
            threadrun = true;
            sendthread = new System.Threading.Thread(sendrun);
            sendthread.Start();
            return 1;
        }
        /// <summary>
        /// Clearing threadrun first lets sendrun leave its loop. The loop checks the flag before
        /// each send and every second of its back-off, so Join waits for at most about one second
        /// plus one send.
        /// </summary>
        public static void uninit()
        {
            threadrun = false;
            if (sendthread != null)
            {
                sendthread.Join();
            }
        }
        /// <summary>
        /// Each pass sends up to 100 records, oldest first. A record is removed only after send
        /// returns true, so on failure it stays at the head and is retried after a back-off of up
        /// to 30 one-second sleeps. After the stop flag clears, anything left is logged, not sent.
        /// </summary>
        private static void sendrun()
        {
            seltetor.common.CShowLog.msg("计费网络系统启动...", EConfigLogLevel.必须4);
            while (threadrun)
            {
                for (int i = 0; i < 100; i++)
                {
                    if (!threadrun) break;
                    if (Program.config.BIp.Length < 5) break;
                    if (sendlist.Count <= 0) break;
                    if (send((qsBilling)sendlist[0]))
                    {
                        sendlist.RemoveAt(0);
                    }
                    else
                    {
                        for (int j = 0; j < 30; j++)
                        {
                            if (!threadrun) break;
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                System.Threading.Thread.Sleep(1000);
            }
            for (int i = 0; i < sendlist.Count; i++)
            {
                qsBilling b = (qsBilling)sendlist[i];
                seltetor.common.CShowLog.msg("未发送网络计费【" + b.tostr() + "】", EConfigLogLevel.必须4);
            }
            seltetor.common.CShowLog.msg("计费网络系统结束...", EConfigLogLevel.必须4);
        }
        /// <summary>
        /// Rebuilds the client only when it is not Active. Every new connection first receives the
        /// column header line and then waits 10 × 50 ms = 500 ms before records follow.
        /// </summary>
        private static void resetsocket()
        {
            if (client.Active == false)
            {
                client.close();
                client = new qs.net.AsyncSocketClient();
                client.Address = Program.config.BIp;
                client.Port = Program.config.BPort;
                client.EndChars = "131000";
                client.OnError += new qs.net.AsyncSocketClient.AsySocketEventHandler(client_OnError);
                client.OnClosed += new qs.net.AsyncSocketClient.AsySocketEventHandler(client_OnClosed);
                client.open();
                client.Send("日期,时间,响铃时长,通话时长,主叫号码,主叫通道号,被叫号码,被叫通道号,呼叫类型,标志,落地码,中继组,座席组");
                for (int i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
            }
        }
        /// <summary>
        /// Both handlers close the client and swallow any exception from close, so that the next
        /// resetsocket finds it inactive and reconnects.
        /// </summary>
        static void client_OnClosed(string mID, string EventMessage)
        {
            seltetor.common.CShowLog.msg("发送计费网络关闭: " + EventMessage, EConfigLogLevel.必须4);
            try
            {
                client.close();
            }
            catch { }
        }

        static void client_OnError(string mID, string EventMessage)
        {
            seltetor.common.CShowLog.msg("发送计费网络错误: " + EventMessage, EConfigLogLevel.必须4);
            try
            {
                client.close();
            }
            catch { }
        }

        /// <summary>
        /// Returns true only if the client is Active after resetsocket and Send did not throw; any
        /// exception is logged with the record and returns false, so sendrun keeps the record and
        /// backs off.
        /// </summary>
        static bool send(qsBilling msg)
        {
            try
            {
                resetsocket();
                if (client.Active)
                {
                    client.Send(msg.tostr());
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                seltetor.common.CShowLog.msg("发送计费错误: " + msg.tostr() + "\r\n" + ex.ToString(), EConfigLogLevel.必须4);
                return false;
            }
        }
        #endregion

        #region 黑名单判断

        /// <summary>
        /// Returns false unless DbBlack is on. Single quotes in tel are doubled before it is
        /// embedded in the SQL string literal, and null becomes "". The result is true only when
        /// the first returned value, as a string, is "9" in tel1 or tel2.
        /// </summary>
        public static bool blacktel(string tel)
        {
            if (Program.config.DbBlack)
            {
                string safeTel = tel == null ? "" : tel.Replace("'", "''");
                string sql = "select guestlevel from guest where tel1='" + safeTel + "' or tel2='" + safeTel + "'";
                object[] objs = seltetor.cti.qsDB.query(sql);
                if (objs != null && objs.Length > 0 && objs[0].ToString().Equals("9")) //9黑名单
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
