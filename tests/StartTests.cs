/*
 * Starts the main form through Board and waits for its list view to fill. It then checks the
 * channel type order, the configured type at index 6 and the state text on two rows. The finally
 * block closes the form whether or not an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace seltetor.tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowListsEveryBoardLineWithItsState()
        {
            Form1 form = Board.Start();
            try
            {
                ListView list = (ListView)form.Controls.Find("listView1", true)[0];
                // The assertion on Pump's result fails the test if seven rows never appear, so the
                // list is never read half-filled.
                Assert.True(Board.Pump(form, () => list.Items.Count == 7));
                Assert.Equal(new[] { EChType.坐席通道, EChType.坐席通道, EChType.坐席通道, EChType.坐席通道, EChType.模拟中继, EChType.模拟中继, EChType.模拟录音 },
                    CHAll.ch.Select(c => c.chtype).ToArray());
                Assert.Equal(EConfigChType.录音, CHAll.ch[6].cfgtype);
                Assert.Equal("空闲", list.Items[4].SubItems[2].Text);
                // Row 0 is an agent-type channel, whose state starts with the idle word and a
                // bracket; row 4 is a trunk and shows the bare word.
                Assert.StartsWith("空闲[", list.Items[0].SubItems[2].Text);
            }
            finally
            {
                Board.Close(form);
            }
        }
    }
}
