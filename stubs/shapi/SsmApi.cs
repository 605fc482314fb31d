// Stand-in for the voice board's driver API (shapi.SsmApi). The board is a device and is not
// rebuilt: this keeps a small model of its lines so that the program's own code runs on it.
// The layout comes from the setting SHCTI_CHANNELS (one channel type a line, e.g. 2,2,2,2,0,0,3:
// 0 analog trunk, 2 seat, 3 recording line). Every call that acts on a line prints one line
// "board: ..." on standard output. Events from the outside world (a phone off hook, a key, a
// ringing trunk) come as text lines on standard input or through SsmApi.Drive:
//   <wEvent> <line> <dwParam>   dtmf <line> <keys>   cid <line> <number>   dnis <line> <number>
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace shapi
{
    public static class SsmApi
    {
        private class Line
        {
            public int type, state, talk = -1, tone = -1, dialStatus, dialFailure;
            public string cid = "", dnis = "", txCallerId = "";
            public StringBuilder dtmf = new StringBuilder();
            public bool ring, play;
            public FileStream rec;
        }

        // Events reach the callback one at a time, in the order they arose, like the driver's.
        private static readonly object dispatch = new object();
        private static readonly object gate = new object();
        private static Line[] lines = new Line[0];
        private static string lastErr = "";
        private static LPFNEVENTCALLBACK callback;
        private static Timer timer;
        private static Thread reader;

        private static int Print(string call, int result)
        {
            Console.WriteLine("board: " + call + " = " + result);
            return result;
        }

        private static int Fail(string msg)
        {
            lastErr = msg;
            return -1;
        }

        private static Line Get(int ch)
        {
            return ch >= 0 && ch < lines.Length ? lines[ch] : null;
        }

        private static int Act(string call, int ch, Action<Line> change)
        {
            int r;
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) r = Fail("channel " + ch + " out of range");
                else { change(l); r = 0; }
            }
            return Print(call, r);
        }

        private static int Quiet(int ch)
        {
            lock (gate) return Get(ch) == null ? Fail("channel " + ch + " out of range") : 0;
        }

        /// <summary>
        /// The config and index arguments are ignored, and the line layout comes from
        /// SHCTI_CHANNELS instead, whereas the driver reads its setup from the two configuration
        /// files these arguments name.
        /// </summary>
        public static int SsmStartCti(string config, string index)
        {
            string layout = Environment.GetEnvironmentVariable("SHCTI_CHANNELS");
            if (string.IsNullOrEmpty(layout)) layout = "2,2,2,2,0,0,3";
            lock (gate)
            {
                // A restarted board ends the recordings of its earlier start.
                foreach (Line old in lines) if (old.rec != null) old.rec.Close();
                string[] types = layout.Split(',');
                lines = new Line[types.Length];
                for (int i = 0; i < types.Length; i++) lines[i] = new Line { type = int.Parse(types[i].Trim()) };
            }
            Console.WriteLine("board: SsmStartCti " + lines.Length + " lines (" + layout + ")");
            if (reader == null)
            {
                reader = new Thread(ReadInput) { IsBackground = true };
                reader.Start();
            }
            return 0;
        }

        private static void ReadInput()
        {
            string s;
            while ((s = Console.In.ReadLine()) != null)
            {
                if (s.Trim().Length > 0) Drive(s);
            }
        }

        /// <summary>Raises the events that one input line describes; false for an unreadable line.</summary>
        public static bool Drive(string text)
        {
            string[] p = text.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int ch;
            if (p.Length != 3 || !int.TryParse(p[1], out ch) || Get(ch) == null)
            {
                Console.WriteLine("board: ?");
                return false;
            }
            Line l = Get(ch);
            uint param;
            switch (p[0])
            {
                case "cid": lock (gate) l.cid = p[2]; return true;
                case "dnis": lock (gate) l.dnis = p[2]; return true;
                case "dtmf":
                    foreach (char k in p[2]) Raise((ushort)EEventCode.E_CHG_RcvDTMF, ch, k);
                    return true;
            }
            ushort ev;
            if (!ushort.TryParse(p[0], out ev) || !uint.TryParse(p[2], out param))
            {
                Console.WriteLine("board: ?");
                return false;
            }
            Raise(ev, ch, param);
            return true;
        }

        private static void Raise(ushort ev, int ch, uint param)
        {
            lock (gate)
            {
                Line l = Get(ch);
                if (l != null && ev == (ushort)EEventCode.E_CHG_ChState && l.type != 2) l.state = (int)(param & 0xFFFF);
                if (l != null && ev == (ushort)EEventCode.E_CHG_RcvDTMF) l.dtmf.Append((char)(param & 0xFFFF));
                if (l != null && ev == (ushort)EEventCode.E_PROC_AutoDial)
                {
                    l.dialStatus = (int)(param & 0xFFFF);
                    l.dialFailure = (int)(param >> 16);
                }
            }
            // The model's lock is not held while the program handles the event.
            lock (dispatch)
            {
                if (callback != null) callback(ev, ch, param, 0);
            }
        }

        /// <summary>
        /// Only the callback is kept. The event code, reference, enable flag and work mode are
        /// ignored, so every event reaches this one callback, whereas the driver's arguments choose
        /// which events are reported and how.
        /// </summary>
        public static int SsmSetEvent(int wEvent, int nReference, int bEnable, ref EVENT_SET_INFO_CALLBACK info)
        {
            lock (gate) callback = info.lpHandlerParam;
            return 0;
        }

        public static int SsmStartTimer(int ms, int mode)
        {
            lock (gate)
            {
                if (timer != null) timer.Dispose();
                timer = new Timer(o => Raise((ushort)EEventCode.E_SYS_TIMEOUT, -1, 0), null, ms, ms);
            }
            return 0;
        }

        /// <summary>
        /// These board counts are fixed at 1, whereas the driver reports the boards actually
        /// installed and configured.
        /// </summary>
        public static int SsmGetMaxUsableBoard() { return 1; }
        public static int SsmGetMaxCfgBoard() { return 1; }
        public static int SsmGetMaxCh() { lock (gate) return lines.Length; }
        public static int LoadHZK() { return 0; }
        public static int SetTTSDelay(int ms) { return 0; }

        public static int SsmGetChType(int ch)
        {
            lock (gate) { Line l = Get(ch); return l == null ? Fail("channel " + ch + " out of range") : l.type; }
        }

        public static int SsmGetChState(int ch)
        {
            lock (gate) { Line l = Get(ch); return l == null ? Fail("channel " + ch + " out of range") : l.state; }
        }

        public static int SsmGetChHdInfo(int ch, ref int board, ref int chip)
        {
            if (Quiet(ch) < 0) return -1;
            board = 0;
            chip = ch;
            return 0;
        }

        /// <summary>
        /// This returns the board number it was given, not a card's serial number as the driver
        /// does.
        /// </summary>
        public static uint SsmGetPciSerialNo(int board) { return (uint)board; }
        /// <summary>
        /// This returns 0 for any channel in range and measures nothing, whereas the driver returns
        /// the line's voltage.
        /// </summary>
        public static int SsmGetLineVoltage(int ch) { return Quiet(ch); }
        public static int SsmSetRecMixer(int ch, int enable, int level) { return Quiet(ch); }
        public static int SsmSetRecAGC(int ch, int enable) { return Quiet(ch); }
        public static int SsmSetTxCallerId(int ch, string callerId)
        {
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) return Fail("channel " + ch + " out of range");
                l.txCallerId = callerId;
                return 0;
            }
        }
        public static int SsmClearChBusLink(int ch) { return Quiet(ch); }

        public static int SsmGetLastErrMsg(StringBuilder sb)
        {
            lock (gate) sb.Append(lastErr);
            return 0;
        }

        private static int CopyNumber(int ch, byte[] buf, bool clear)
        {
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) return Fail("channel " + ch + " out of range");
                if (clear) { l.cid = ""; return 0; }
                byte[] b = Encoding.UTF8.GetBytes(l.cid);
                Array.Copy(b, buf, Math.Min(b.Length, buf.Length));
                return 0;
            }
        }

        public static int SsmGetCallerId(int ch, byte[] buf) { return CopyNumber(ch, buf, false); }
        public static int SsmGetCallerIdEx(int ch, byte[] buf) { return CopyNumber(ch, buf, false); }
        public static int SsmClearCallerId(int ch) { return CopyNumber(ch, null, true); }
        public static int SsmClearCallerIdEx(int ch) { return CopyNumber(ch, null, true); }

        public static string SsmGetPhoNumStrA(int ch)
        {
            lock (gate) { Line l = Get(ch); return l == null ? "" : l.dnis; }
        }

        public static int SsmGet1stDtmf(int ch, ref byte dtmf)
        {
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) return Fail("channel " + ch + " out of range");
                if (l.dtmf.Length == 0) return 0;
                dtmf = (byte)l.dtmf[0];
                l.dtmf.Remove(0, 1);
                return 1;
            }
        }

        public static int SsmClearRxDtmfBuf(int ch)
        {
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) return Fail("channel " + ch + " out of range");
                l.dtmf.Length = 0;
                return 0;
            }
        }

        /// <summary>
        /// Picking up, hanging up and dialling change only the modelled state and raise no
        /// E_CHG_ChState or other event, whereas the driver reports its lines' changes through the
        /// callback. Such events must be sent with Drive.
        /// </summary>
        public static int SsmPickup(int ch) { return Act("SsmPickup " + ch, ch, l => l.state = 1); }
        public static int SsmHangup(int ch) { return Act("SsmHangup " + ch, ch, l => l.state = 0); }
        public static int SsmSendTone(int ch, int tone) { return Act("SsmSendTone " + ch + " " + tone, ch, l => l.tone = tone); }
        public static int SsmStopSendTone(int ch) { return Act("SsmStopSendTone " + ch, ch, l => l.tone = -1); }
        public static int SsmStopRing(int ch) { return Act("SsmStopRing " + ch, ch, l => l.ring = false); }
        /// <summary>
        /// No keys are sent and the line is left unchanged; the call is only printed, whereas the
        /// driver sends the keys as DTMF tones.
        /// </summary>
        public static int SsmTxDtmf(int ch, string keys) { return Act("SsmTxDtmf " + ch + " " + keys, ch, l => { }); }
        public static int PlayText(int ch, string text) { return Act("PlayText " + ch + " " + text, ch, l => l.play = true); }
        public static int SsmStopPlay(int ch) { return Act("SsmStopPlay " + ch, ch, l => l.play = false); }

        public static int SsmChkAutoDial(int ch)
        {
            lock (gate) { Line l = Get(ch); return l == null ? Fail("channel " + ch + " out of range") : l.dialStatus; }
        }

        public static int SsmGetAutoDialFailureReason(int ch)
        {
            lock (gate) { Line l = Get(ch); return l == null ? Fail("channel " + ch + " out of range") : l.dialFailure; }
        }

        /// <summary>Dials; the caller number set before (SsmSetTxCallerId) goes with this dial only.</summary>
        public static int SsmAutoDial(int ch, string phone)
        {
            Line line = Get(ch);
            string from = line != null && line.txCallerId.Length > 0 ? " from " + line.txCallerId : "";
            return Act("SsmAutoDial " + ch + " " + phone + from, ch, l => { l.state = 5; l.dialStatus = 1; l.dialFailure = 0; l.txCallerId = ""; });
        }

        public static int SsmStartRingWithCIDStr(int ch, string cid, uint len, uint time)
        {
            int r;
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null || l.type != 2) r = Fail("channel " + ch + " is not a seat line");
                else { l.ring = true; r = 0; }
            }
            return Print("SsmStartRingWithCIDStr " + ch + " " + cid, r);
        }

        public static int SsmTalkWith(int a, int b)
        {
            int r;
            lock (gate)
            {
                if (Get(a) == null || Get(b) == null || a == b) r = Fail("cannot link " + a + " with " + b);
                else { lines[a].talk = b; lines[b].talk = a; r = 0; }
            }
            return Print("SsmTalkWith " + a + " " + b, r);
        }

        public static int SsmStopTalkWith(int a, int b)
        {
            int r;
            lock (gate)
            {
                if (Get(a) == null || Get(b) == null || a == b) r = Fail("cannot unlink " + a + " from " + b);
                else
                {
                    if (lines[a].talk == b) lines[a].talk = -1;
                    if (lines[b].talk == a) lines[b].talk = -1;
                    r = 0;
                }
            }
            return Print("SsmStopTalkWith " + a + " " + b, r);
        }

        public static int SsmPlayFile(int ch, string file, int format, uint start, uint length)
        {
            int r;
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) r = Fail("channel " + ch + " out of range");
                else if (!File.Exists(file)) r = Fail("file not found: " + file);
                else { l.play = true; r = 0; }
            }
            return Print("SsmPlayFile " + ch + " " + file, r);
        }

        /// <summary>
        /// The buffer, format and range are ignored. Nothing is played, and the line is only marked
        /// as playing.
        /// </summary>
        public static int SsmPlayMem(int ch, int format, byte[] buf, uint size, uint start, uint end)
        {
            return Act("SsmPlayMem " + ch + " " + size, ch, l => l.play = true);
        }

        /// <summary>
        /// Only an empty WAV header is written, and no audio is ever recorded, whereas the driver
        /// records the line's sound into the file. The format, start, length, maxTime and mask
        /// arguments are ignored.
        /// </summary>
        public static int SsmRecToFile(int ch, string file, int format, uint start, uint length, uint maxTime, int mask)
        {
            int r;
            lock (gate)
            {
                Line l = Get(ch);
                if (l == null) r = Fail("channel " + ch + " out of range");
                else
                {
                    try
                    {
                        if (l.rec != null) l.rec.Close();
                        l.rec = new FileStream(file, FileMode.Create);
                        WriteWavHeader(l.rec);
                        r = 0;
                    }
                    catch (Exception e)
                    {
                        l.rec = null;
                        r = Fail(e.Message);
                    }
                }
            }
            return Print("SsmRecToFile " + ch + " " + file, r);
        }

        public static int SsmStopRecToFile(int ch)
        {
            return Act("SsmStopRecToFile " + ch, ch, l => { if (l.rec != null) l.rec.Close(); l.rec = null; });
        }

        // An empty 8 kHz, 16-bit mono PCM WAV file.
        private static void WriteWavHeader(Stream s)
        {
            BinaryWriter w = new BinaryWriter(s, Encoding.ASCII);
            w.Write("RIFF".ToCharArray()); w.Write(36); w.Write("WAVE".ToCharArray());
            w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1);
            w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(0);
            w.Flush();
        }
    }
}
