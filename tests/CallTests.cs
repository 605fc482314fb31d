/*
 * Drives whole calls on the simulated board and checks their results. Each test feeds event
 * strings through Board.Drive and reads the board calls it logged from Board.Output. It then
 * checks line states in the shared CHAll.ch table and, for UI checks, the main window's list.
 * xUnit builds a new CallTests for every test, so the constructor starts the form on
 * Board.Scenario and Dispose closes it around each test. Board.Pump runs the form's messages until
 * a condition holds, for results that arrive on later ticks rather than within the Drive call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using shapi;
using Xunit;

namespace seltetor.tests
{
    public class CallTests : IDisposable
    {
        /// <summary>
        /// Main window for this test; UI checks find controls on it by name, and Pump runs its
        /// message loop.
        /// </summary>
        private readonly Form1 form;

        public CallTests()
        {
            form = Board.Start(Board.Scenario());
        }

        public void Dispose()
        {
            Board.Close(form);
        }

        /// <summary>
        /// Reads a line's current ChState from the global CHAll.ch table, indexed by the same line
        /// numbers the driven strings use.
        /// </summary>
        private static ChState State(int line) { return CHAll.ch[line].chstate; }

        [Fact]
        public void InternalCallRingsTalksRecordsAndLeavesBothLinesIdleTwice()
        {
            // Running the same call twice proves the first call left both lines in a state from
            // which an identical sequence works again.
            for (int run = 0; run < 2; run++)
            {
                Board.Drive("24 0 5");
                Assert.Contains("board: SsmSendTone 0 0 = 0", Board.Output());
                Board.Drive("dtmf 0 201");
                string o = Board.Output();
                Assert.Contains("board: SsmStartRingWithCIDStr 1 200 = 0", o);
                Assert.Contains("board: SsmSendTone 0 2 = 0", o);
                Board.Drive("24 1 5");
                o = Board.Output();
                Assert.Contains("board: SsmTalkWith 1 0 = 0", o);
                Assert.Contains("board: SsmRecToFile 0 record\\0_temp.wav = 0", o);
                Board.Drive("24 0 6");
                Assert.Contains("board: SsmSendTone 1 3 = 0", Board.Output());
                Board.Drive("24 1 6");
                Assert.Equal(ChState.S_CALL_STANDBY, State(0));
                Assert.Equal(ChState.S_CALL_STANDBY, State(1));
                Assert.Equal("空闲", CHAll.toCn(State(1)));
            }
            // The day folder is computed after both runs from DateTime.Now, as
            // SaveDisc/record/yyyyMM/dd.
            string day = Path.Combine(Program.config.record.SaveDisc, "record", DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("dd"));
            // Saved recordings end with caller then called number, here 200 then 201.
            Assert.Contains(Directory.GetFiles(day), f => f.EndsWith("-200-201.wav"));
        }
    

        [Fact]
        public void ASeatThatHangsUpLateClearsOnlyItselfTwice()
        {
            for (int run = 0; run < 2; run++)
            {
                Board.Drive("24 0 5", "dtmf 0 201", "24 1 5", "24 0 6", "24 0 5", "dtmf 0 202", "24 2 5");
                Board.Output();
                Board.Drive("24 1 6");
                string o = Board.Output();
                Assert.DoesNotContain("SsmStopTalkWith 1 0", o);
                Assert.DoesNotContain("SsmSendTone 0 3", o);
                Assert.Equal(ChState.S_CALL_TALKING, State(0));
                Assert.Equal(2, CHAll.ch[0].connectCh);
                // Ends the second call so the next run starts with every line idle.
                Board.Drive("24 0 6", "24 2 6");
            }
        }

        [Fact]
        public void TheTimeColumnCountsTheAnsweredCallAndIsZeroAfterIt()
        {
            // listView1 holds one row per line; column 6 is the time column checked here.
            ListView list = (ListView)form.Controls.Find("listView1", true)[0];
            Board.Drive("24 0 5", "dtmf 0 201", "24 1 5");
            // Waits for all 7 scenario rows and for the time column of both talking lines to reach
            // 2.
            Assert.True(Board.Pump(form, () => list.Items.Count == 7 && list.Items[0].SubItems[6].Text == "2" && list.Items[1].SubItems[6].Text == "2"));
            Board.Drive("24 0 6", "24 1 6");
            // After both hang up the same column must drop back to 0.
            Assert.True(Board.Pump(form, () => list.Items[0].SubItems[6].Text == "0" && list.Items[1].SubItems[6].Text == "0"));
        }

        [Fact]
        public void BusyUnknownAndHashAloneGiveBusyTone()
        {
            Board.Drive("24 1 5", "24 0 5", "dtmf 0 201");
            Assert.Contains("board: SsmSendTone 0 1 = 0", Board.Output());
            // An unknown number (299#) and a lone # each give the dialling line tone 1 as well.
            Board.Drive("24 0 6", "24 2 5", "dtmf 2 299#");
            Assert.Contains("board: SsmSendTone 2 1 = 0", Board.Output());
            Board.Drive("24 2 6", "24 3 5", "dtmf 3 #");
            Assert.Contains("board: SsmSendTone 3 1 = 0", Board.Output());
        }

        [Fact]
        public void GroupCallRotatesOverIdleMembersAndIsBusyWhenAllAre()
        {
            Board.Drive("24 0 5", "dtmf 0 8000");
            Assert.Contains("board: SsmStartRingWithCIDStr 3 200 = 0", Board.Output());
            Board.Drive("24 3 5", "24 0 6", "24 3 6", "24 0 5", "dtmf 0 8000");
            Assert.Contains("board: SsmStartRingWithCIDStr 2 200 = 0", Board.Output());
            Board.Drive("24 2 5", "24 3 5", "24 1 5", "dtmf 1 8000");
            string o = Board.Output();
            Assert.DoesNotContain("SsmStartRingWithCIDStr", o);
            Assert.Contains("board: SsmSendTone 1 1 = 0", o);
        }

        [Fact]
        public void LeastAnsweredGroupRingsTheMemberWithFewerAnsweredCalls()
        {
            CHAll.getUserGroup("8000").Listtype = EListType.接听量少;
            // Starts at -1, which no line index equals, so the first NotEqual always passes.
            int first = -1;
            for (int run = 0; run < 2; run++)
            {
                Board.Drive("24 0 5", "dtmf 0 8000");
                // The caller's connectCh holds the member the group chose to ring.
                int member = CHAll.ch[0].connectCh;
                // After the first member has answered once, it has more answered calls, so the
                // second run must ring the other member.
                Assert.NotEqual(first, member);
                first = member;
                Board.Drive("24 " + member + " 5", "24 0 6", "24 " + member + " 6");
            }
        }

        [Fact]
        public void OutgoingCallTakesATrunkAndReleasesItTwice()
        {
            for (int run = 0; run < 2; run++)
            {
                Board.Drive("24 0 5", "dtmf 0 955501#");
                string o = Board.Output();
                Assert.Contains("board: SsmPickup 4 = 0", o);
                Assert.Contains("board: SsmAutoDial 4 55501 = 0", o);
                Assert.Contains("board: SsmTalkWith 4 0 = 0", o);
                // The trunk's event is what turns the caller to talking.
                Board.Drive("24 4 3");
                Assert.Equal(ChState.S_CALL_TALKING, State(0));
                Board.Drive("24 0 6");
                // The trunk returns to standby on a later tick, so it is waited for instead of
                // checked at once.
                Assert.True(Board.Pump(form, () => State(4) == ChState.S_CALL_STANDBY));
                Assert.Contains("board: SsmHangup 4 = 0", Board.Output());
            }
            Board.Drive("24 1 5", "dtmf 1 955501#", "24 2 5", "dtmf 2 955502#", "24 0 5", "dtmf 0 955503#");
            Assert.Contains("board: SsmSendTone 0 1 = 0", Board.Output());
        }

        [Fact]
        public void IncomingCallRingsAMemberTalksAndEndsWithBothLinesIdleTwice()
        {
            for (int run = 0; run < 2; run++)
            {
                // Caller ID and dialled number are given to trunk 4 before its event; 88001234
                // routes the call to group 8000.
                Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
                int member = CHAll.ch[4].connectCh;
                // Either group member may be rung, depending on the group's rotation.
                Assert.Contains(member, new[] { 2, 3 });
                string o = Board.Output();
                Assert.Contains("board: SsmStartRingWithCIDStr " + member + " 13800138000 = 0", o);
                // The ringing member sees the outside caller's number, and the trunk gets tone 2
                // while it waits.
                Assert.Contains("board: SsmSendTone 4 2 = 0", o);
                Board.Drive("24 " + member + " 5");
                o = Board.Output();
                Assert.Contains("board: SsmTalkWith " + member + " 4 = 0", o);
                Assert.Contains("board: SsmRecToFile " + member, o);
                // The trunk ending first gives the member tone 3 and lets the trunk return to
                // standby by itself.
                Board.Drive("24 4 7");
                Assert.Contains("board: SsmSendTone " + member + " 3 = 0", Board.Output());
                Assert.True(Board.Pump(form, () => State(4) == ChState.S_CALL_STANDBY));
                Board.Drive("24 " + member + " 6");
                // The member's later hang-up must not pick up the already released trunk again.
                Assert.DoesNotContain("SsmPickup 4", Board.Output());
                Assert.Equal(ChState.S_CALL_STANDBY, State(member));
            }
        }

        [Fact]
        public void UnansweredOrUnservedIncomingCallReleasesTheTrunk()
        {
            // A one-second ring limit makes the unanswered call time out quickly.
            Program.config.RingSecond = 1;
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
            int member = CHAll.ch[4].connectCh;
            // On timeout the trunk and the rung member both go back to standby, and ringing is
            // stopped on the member.
            Assert.True(Board.Pump(form, () => State(4) == ChState.S_CALL_STANDBY && State(member) == ChState.S_CALL_STANDBY));
            Assert.Contains("board: SsmStopRing " + member, Board.Output());
            // With both group members off-hook, a call on trunk 5 cannot be served: it gets tone 1
            // and is released.
            Board.Drive("24 2 5", "24 3 5", "cid 5 13800138000", "dnis 5 88001234", "24 5 2");
            Assert.Contains("board: SsmSendTone 5 1 = 0", Board.Output());
            Assert.True(Board.Pump(form, () => State(5) == ChState.S_CALL_STANDBY));
        }

        [Fact]
        public void FlashTransferToAnExtensionBackOnBusyAndOutThroughATrunk()
        {
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
            int member = CHAll.ch[4].connectCh;
            // After answering, the member's flash gives it tone 0 while the trunk is played
            // wait.wav as hold music.
            Board.Drive("24 " + member + " 5", "35 " + member + " 1");
            string o = Board.Output();
            Assert.Contains("board: SsmSendTone " + member + " 0 = 0", o);
            Assert.Matches("board: SsmPlayFile 4 .*voice/wait.wav = 0", o);
            Board.Drive("dtmf " + member + " 201");
            Assert.Contains("board: SsmStartRingWithCIDStr 1 13800138000 = 0", Board.Output());
            Board.Drive("24 1 5");
            Assert.Contains("board: SsmTalkWith 1 4 = 0", Board.Output());
            Board.Drive("24 " + member + " 6");
            Assert.Equal(ChState.S_CALL_STANDBY, State(member));

            Board.Drive("24 0 5", "35 1 1", "dtmf 1 200");
            o = Board.Output();
            Assert.Contains("board: SsmTalkWith 4 1 = 0", o);
            Assert.Matches("board: SsmPlayFile 1 .*voice/transfailed.wav = 0", o);

            Board.Drive("35 1 1", "dtmf 1 955501#");
            o = Board.Output();
            Assert.Contains("board: SsmAutoDial 5 55501 = 0", o);
            Assert.Contains("board: SsmSendTone 1 3 = 0", o);
            Board.Drive("24 5 3");
            Assert.Contains("board: SsmTalkWith 5 4 = 0", Board.Output());
        }

        [Fact]
        public void RecordingLineSavesIncomingAndDialledCalls()
        {
            string day = Path.Combine(Program.config.record.SaveDisc, "record", DateTime.Now.ToString("yyyyMM"), DateTime.Now.ToString("dd"));
            Board.Drive("cid 6 13900000000", "24 6 2", "24 6 3", "24 6 7");
            Assert.Contains(Directory.GetFiles(day), f => f.EndsWith("-600-13900000000.wav"));
            // For a dialled call on the same line, the dialled digits name the file instead.
            Board.Drive("24 6 1", "dtmf 6 55501", "24 6 7");
            Assert.Contains(Directory.GetFiles(day), f => f.EndsWith("-600-55501.wav"));
        }


        /// <summary>
        /// Invokes the protected OnClick through reflection, so the button's Click handlers run as
        /// if a user clicked it; the name must exist or indexing throws.
        /// </summary>
        private void Click(string button)
        {
            Button b = (Button)form.Controls.Find(button, true)[0];
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
        }

        private void Select(int line)
        {
            ListView list = (ListView)form.Controls.Find("listView1", true)[0];
            // Waits until the list has its 7 rows before selecting, then selects the row of the
            // given line.
            Assert.True(Board.Pump(form, () => list.Items.Count == 7));
            list.Items[line].Selected = true;
        }

        [Fact]
        public void MainWindowLineOperationsActOnTheSelectedLine()
        {
            Board.Drive("24 0 5");
            Select(0);
            form.Controls.Find("tmcalltel", true)[0].Text = "201";
            Click("bmautodial");
            Assert.Contains("board: SsmStartRingWithCIDStr 1 200 = 0", Board.Output());
            // button1 plays the typed text on the selected line; stop and play buttons are then
            // pressed in turn.
            form.Controls.Find("textBox2", true)[0].Text = "hello";
            Click("button1");
            Click("bmstopplay");
            Click("bmplay");
            string o = Board.Output();
            Assert.Matches("board: SsmPlayFile 0 .*voice/transfailed.wav = 0", o);
            Assert.Contains("board: PlayText 0 hello = 0", o);
            Assert.Contains("board: SsmStopPlay 0 = 0", o);
            ListView list = (ListView)form.Controls.Find("listView1", true)[0];
            Assert.True(Board.Pump(form, () => list.Items[1].SubItems[2].Text.StartsWith("振铃") && list.Items[1].SubItems[1].Text == "201"));
            Assert.Equal("CI", list.Items[1].SubItems[4].Text);
            Select(1);
            Click("bmreset");
            Assert.Equal(-1, CHAll.ch[1].connectCh);
            Assert.Contains("board: SsmStopRing 1", Board.Output());
        }

        [Fact]
        public void BillingLineGoesOutWhenAListenerAppears()
        {
            // A free port is set before the call, so the billing record is sent to a port nobody
            // listens on yet.
            int port = Board.FreePort();
            Program.config.BPort = port;
            Board.Drive("24 0 5", "dtmf 0 955577#");
            // The sleeps give about 2 seconds of ringing and 3 seconds of talk, which the range
            // checks at the end expect.
            System.Threading.Thread.Sleep(2000);
            Board.Drive("24 4 3");
            System.Threading.Thread.Sleep(3000);
            Board.Drive("24 0 6");
            Assert.True(Board.Pump(form, () => State(4) == ChState.S_CALL_STANDBY));
            // The listener starts only after the call has ended, so the record must still be sent
            // once a listener appears; up to 40 seconds are allowed.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            try
            {
                Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                Assert.True(accept.Wait(40000));
                StreamReader r = new StreamReader(accept.Result.GetStream(), Encoding.UTF8);
                // The first line sent is the column header.
                Assert.StartsWith("日期,时间,响铃时长,通话时长,主叫号码", r.ReadLine());
                string line;
                // Skips other records until the one for 55577.
                while (!(line = r.ReadLine()).Contains(",55577,")) { }
                string[] f = line.Split(',');
                // Fields 4 to 9 give caller 200, 0, number 55577, trunk 4, CO and O.
                Assert.Equal(new[] { "200", "0", "55577", "4", "CO", "O" }, f.Skip(4).Take(6).ToArray());
                // Ring duration is field 2 and must match the 2-second sleep.
                Assert.InRange(int.Parse(f[2]), 2, 3);
                Assert.InRange(int.Parse(f[3]), 3, 6);   // the trunk is released a tick after the busy tone
            }
            finally
            {
                listener.Stop();
            }
        }
}
}
