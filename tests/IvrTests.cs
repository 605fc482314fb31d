/*
 * Tests the IVR flow scripts: the scenario gets a flow f1, and the first user group is set to run
 * it. Flow writes the script to ivr/f1.py under the startup path, where calls and the fpyedit
 * editor both read it. Editor, Menu and Text open an editor on a flow and reach its private menu
 * items and boxes by reflection. Each test writes or generates a flow, drives a call or an editor
 * action, and checks the board log, the line's stored values or the editor's text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using seltetor.cti;
using seltetor.set;
using Xunit;

namespace seltetor.tests
{
    public class IvrTests : IDisposable
    {
        private readonly Form1 form;

        public IvrTests()
        {
            Config c = Board.Scenario();
            c.ivr.IvrList.Add(new ConfigIvrFile("f1"));
            ((ConfigUserGroup)c.trunc.UserGroupList[0]).IvrFlowName = "f1";
            form = Board.Start(c);
        }

        public void Dispose()
        {
            Board.Close(form);
        }

        /// <summary>
        /// Replaces the flow file; the ivr folder is created if it does not yet exist.
        /// </summary>
        private static void Flow(string text)
        {
            string dir = Path.Combine(Application.StartupPath, "ivr");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "f1.py"), text);
        }

        private static fpyedit Editor(string flow)
        {
            fpyedit ed = new fpyedit();
            ed.set(flow);
            return ed;
        }

        /// <summary>
        /// Clicks a private menu item of the editor, found by its field name.
        /// </summary>
        private static void Menu(fpyedit ed, string item)
        {
            ((ToolStripMenuItem)typeof(fpyedit).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ed)).PerformClick();
        }

        private static string Text(fpyedit ed, string box)
        {
            return ((Control)typeof(fpyedit).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ed)).Text;
        }

        [Fact]
        public void GroupFlowAnswersTheRingAndTransfersOnAKey()
        {
            // EventType 0 stores the call data and plays wait; EventType 2 transfers to 20
            // followed by the pressed key. Setting IvrResult to 0 keeps each event handled by the
            // flow.
            Flow("if Info.EventType == 0:\n    Info.info = Info.CalledId + ',' + Info.outCode + ',' + Info.linenumber\n    Play(Info.chindex, 'wait')\n    Info.IvrResult = 0\n" +
                 "elif Info.EventType == 2:\n    Transter(Info.chindex, '20' + Info.IvrButton)\n    Info.IvrResult = 0\n");
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
            // CalledId, outCode and linenumber here are the caller ID, the dialled number and the
            // trunk's number 400.
            Assert.Equal("13800138000,88001234,400", CHAll.ch[4].info);
            string o = Board.Output();
            Assert.Contains("voice/wait.wav = 0", o);
            // The flow took the call, so no member of the group rings.
            Assert.DoesNotContain("SsmStartRingWithCIDStr", o);
            Board.Drive("dtmf 4 1");
            Assert.Contains("board: SsmStartRingWithCIDStr 1 13800138000 = 0", Board.Output());
            Board.Drive("24 1 5");
            Assert.Contains("board: SsmTalkWith 1 4 = 0", Board.Output());
        }

        [Fact]
        public void TemplateFlowLeavesTheCallToTheGroup()
        {
            // The flow file is removed so the editor shows its template, which is then saved as
            // f1.
            File.Delete(Path.Combine(Application.StartupPath, "ivr", "f1.py"));
            Flow(Text(Editor("f1"), "tbcode"));
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
            // The template leaves the call to the group, so a member rings.
            Assert.Contains("board: SsmStartRingWithCIDStr", Board.Output());
        }

        [Fact]
        public void EditorSavesCompilesAndReportsErrorsAndTime()
        {
            // Deleted first so the editor starts from its template.
            string file = Path.Combine(Application.StartupPath, "ivr", "新流程1.py");
            File.Delete(file);
            fpyedit ed = Editor("新流程1");
            Assert.Contains("eventtype=", Text(ed, "tbcode"));
            // Compiling saves the file and writes a result beginning with 振铃,分机号= into the message
            // box.
            Menu(ed, "编译ToolStripMenuItem");
            Assert.True(File.Exists(file));
            Assert.StartsWith("振铃,分机号=", Text(ed, "tbmsg"));
            // The repeated compile shows exactly one dialog.
            Assert.Equal(1, Board.AnswerDialogs(() => Menu(ed, "编译1000次ToolStripMenuItem")));
            // A script with an undefined name must be loaded back as written, and compiling must
            // report that name.
            File.WriteAllText(file, "atprint(undefined_name)");
            ed = Editor("新流程1");
            Assert.Equal("atprint(undefined_name)", Text(ed, "tbcode"));
            Menu(ed, "编译ToolStripMenuItem");
            Assert.Contains("undefined_name", Text(ed, "tbmsg"));
        }

        [Fact]
        public void PlayEndAndPlayTimeoutRunTheFlow()
        {
            // Each event stores 1 under e plus its EventType, so the stored keys show which events
            // ran the flow.
            Flow("SetInt(Info.chindex, 'e' + str(Info.EventType), 'g', 1)\nInfo.IvrResult = 0\n");
            // The event after the ring must run the flow as EventType 3.
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2", "15 4 0");
            Assert.Equal(1, CHAll.ch[4].getInt("e3", "g"));
            // A play-end timeout added with delay 0 must fire on a later tick and run the flow as
            // EventType 4.
            QsCti.TimeAdd(4, 0, ETimeType.语音结束超时7);
            Assert.True(Board.Pump(form, () => CHAll.ch[4].getInt("e4", "g") == 1));
        }
    }
}
