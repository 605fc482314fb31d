using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using seltetor.common;

namespace seltetor.cti
{
    /// <summary>
    /// The functions a flow calls; funPlay plays the program's prompts from voice\ beside the
    /// program.
    /// </summary>
    public class qsPyCtiFun
    {
        [ThreadStatic]
        internal static StringBuilder output;

        public static int funPlay(int chindex, string name)
        {
            return QsCti.Play(chindex, Path.Combine(Application.StartupPath, "voice", name + ".wav"));
        }

        public static void atprint(object x)
        {
            string s = Convert.ToString(x);
            if (output != null) output.Append(s).Append("\r\n");
            CShowLog.msg("流程: " + s, EConfigLogLevel.调试1);
        }

        public static int Play(int ch, string name) { return funPlay(ch, name); }
        public static int PlayFile(int ch, string path) { return QsCti.Play(ch, path); }
        public static int StopPlay(int ch) { return QsCti.StopPlay(ch); }
        public static int Hangup(int ch) { return QsCti.Hangup(ch); }
        public static int Pickup(int ch) { return QsCti.Pickup(ch); }
        public static void Clear(int ch) { qsPbx.clearChState(ch); }
        public static int Record(int ch, string file) { return QsCti.StartRecord(ch, file); }
        public static int StopRecord(int ch, string file) { return QsCti.StopRecord(ch); }
        public static int GetInt(int ch, string name, string type) { return CHAll.ch[ch].getInt(name, type); }
        public static string GetStr(int ch, string name, string type) { return CHAll.ch[ch].getStr(name, type); }
        public static void SetInt(int ch, string name, string type, int value) { CHAll.ch[ch].setInt(name, type, value); }
        public static void SetStr(int ch, string name, string type, string value) { CHAll.ch[ch].setStr(name, type, value); }

        /// <summary>An idle member's line of the group, or -1; the line is not taken.</summary>
        public static int Idle(string group)
        {
            ConfigUserGroup g = CHAll.getUserGroup(group);
            if (g == null) return -1;
            foreach (ConfigUserCh u in g.UserChList)
            {
                if (CHAll.ch[u.ChIndex].chstate == shapi.ChState.S_CALL_STANDBY && CHAll.ch[u.ChIndex].extdnd == EExtDND.ExtDnd_OFF) return u.ChIndex;
            }
            return -1;
        }

        /// <summary>Rings the extension, or an idle member of the group, for the caller on ch.</summary>
        public static int Transter(int ch, string target)
        {
            ConfigUserCh u = ConfigUserCh.getUserCh(target);
            int called = u == null ? CHAll.getIdleUser(target, false, "") : CHAll.ch[u.ChIndex].chstate == shapi.ChState.S_CALL_STANDBY ? u.ChIndex : -1;
            if (called < 0) return -1;
            return qsUser.TransferExt(CHAll.ch[ch], null, CHAll.ch[called]);
        }

        /// <summary>Calls the number out through the route it matches, for the caller on ch.</summary>
        public static int TransterOut(int ch, string number)
        {
            ConfigOutRoute cor = ConfigOutRoute.getCOR(ch, number);
            if (cor == null) return -1;
            return qsTrunc.TransferOut(ch, -1, cor.TruncGroup, cor.getTel(number));
        }

        public static void SetDnd(int ch, int dnd)
        {
            CHAll.ch[ch].extdnd = (EExtDND)dnd;
            QsCti.onaction(ch);
        }

        /// <summary>0 dial tone, 1 busy, 2 ringback, 3 hang-up tone; 4 stops the tone.</summary>
        public static int SendTone(int ch, int tone)
        {
            switch (tone)
            {
                case 0: return QsCti.SendTone0(ch);
                case 1: return QsCti.SendTone1(ch);
                case 2: return QsCti.SendTone2(ch);
                case 3: return QsCti.SendTone3(ch);
            }
            QsCti.StopSendTone(ch);
            return 0;
        }
    }
}
