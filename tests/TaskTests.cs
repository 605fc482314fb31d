/*
 * Drives the outbound dial task window against a board started from a scenario config that has one
 * IVR flow, f1, added. The constructor opens the window and unchecks its first two lines, so each
 * test picks its own lines. Dispose closes the window and the board, and requires the task thread
 * flag to be down. Buttons are clicked by invoking the protected OnClick through reflection. Dials
 * are counted by matching the board's output text.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using seltetor.cti;
using seltetor.pub;
using Xunit;

namespace seltetor.tests
{
    public class TaskTests : IDisposable
    {
        private readonly Form1 form;
        private readonly FormTask task;

        public TaskTests()
        {
            Config c = Board.Scenario();
            c.ivr.IvrList.Add(new ConfigIvrFile("f1"));
            form = Board.Start(c);
            task = new FormTask();
            task.Show();
            for (int i = 0; i < 2; i++) Get<CheckedListBox>("lbline").SetItemChecked(i, false);
        }

        public void Dispose()
        {
            task.Close();
            Board.Close(form);
            Assert.False(qsTask.ThreadRunFlag);
            Thread.Sleep(1200);
        }

        private T Get<T>(string name) where T : Control
        {
            return (T)task.Controls.Find(name, true)[0];
        }

        private void Click(string name)
        {
            // OnClick is protected on Button, so reflection calls it to raise the Click handlers
            // directly.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Button>(name), new object[] { EventArgs.Empty });
        }

        private int Dials(string output, string line)
        {
            // The trailing space keeps a count for line "4" from also matching a dial on a line
            // such as "45".
            return Regex.Matches(output, "board: SsmAutoDial " + line + " ").Count;
        }

        [Fact]
        public void TwoNumbersOnTwoLinesAreDialledWithTheOutCodeAndTheFlowRunsOnAnswer()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.StartupPath, "ivr"));
            System.IO.File.WriteAllText(System.IO.Path.Combine(Application.StartupPath, "ivr", "f1.py"), "Info.info = 'flow'\nInfo.IvrResult = 0\n");
            Get<CheckedListBox>("lbline").SetItemChecked(0, true);
            Get<CheckedListBox>("lbline").SetItemChecked(1, true);
            // The middle line holds only spaces, and only 55501 and 55502 are expected as dials,
            // one on each checked line.
            Get<TextBox>("tbtel").Text = "55501\r\n  \r\n55502";
            Get<TextBox>("tboutcode").Text = "88001234";
            Get<ComboBox>("cbflow").SelectedItem = "f1";
            Click("bmstart");
            // An empty taskList means both numbers have been taken from the queue.
            Assert.True(Board.Pump(task, () => qsTask.taskList.Count == 0));
            string o = Board.Output();
            Assert.Contains("board: SsmAutoDial 4 55501 from 88001234 = 0", o);
            Assert.Contains("board: SsmAutoDial 5 55502 from 88001234 = 0", o);
            Assert.True(Board.Pump(task, () => Get<Label>("lbstate").Text.EndsWith("待拨号码: 0")));
            // The event driven on channel 4 must run f1.py, and that script sets info to "flow" on
            // the channel.
            Board.Drive("24 4 3");
            Assert.Equal("flow", CHAll.ch[4].info);
        }

        [Fact]
        public void ThreeNumbersOnOneLineWaitForTheLineToBeIdleAndStopEndsTheTask()
        {
            Get<CheckedListBox>("lbline").SetItemChecked(0, true);
            Get<TextBox>("tbtel").Text = "55501\r\n55502\r\n55503";
            Click("bmstart");
            // With one line checked, the first number is dialled and two stay queued.
            Assert.True(Board.Pump(task, () => qsTask.taskList.Count == 2));
            Thread.Sleep(1500);
            Assert.Equal(2, qsTask.taskList.Count);
            Board.Drive("24 4 7");
            Assert.True(Board.Pump(task, () => qsTask.taskList.Count == 1));
            Assert.Equal(2, Dials(Board.Output(), "4"));
            Click("bmstop");
            Assert.False(qsTask.ThreadRunFlag);
        }

        [Fact]
        public void StartWithoutANumberOrALineStartsNothing()
        {
            Get<TextBox>("tbtel").Text = "55501";
            Click("bmstart");
            // Each missing input is reported in lbstate, and neither attempt starts the task
            // thread.
            Assert.Contains("没有选择线路", Get<Label>("lbstate").Text);
            Get<TextBox>("tbtel").Text = "  ";
            Get<CheckedListBox>("lbline").SetItemChecked(0, true);
            Click("bmstart");
            Assert.Contains("没有号码", Get<Label>("lbstate").Text);
            Assert.False(qsTask.ThreadRunFlag);
        }
    }
}
