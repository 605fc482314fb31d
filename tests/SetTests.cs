/*
 * Drives the settings dialog the way a user does: the mset menu item opens it, and
 * Board.WithDialogs runs a handler on each dialog that opens and returns how many there were.
 * Controls are found by the property name in their CEditControl tag, filled in, and then clicked
 * or left through reflection. After the dialog closes, the tests check the main window,
 * Program.config and the config read back from disk.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using seltetor.common;
using seltetor.set;
using Xunit;

namespace seltetor.tests
{
    /// <summary>设置 as a user drives it from the main window, under Xvfb.</summary>
    public class SetTests
    {
        private static void Click(Button b)
        {
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
        }

        private static void Leave(Control c)
        {
            // Invoking OnLeave runs the box's leave handlers, where the typed value is taken or
            // refused.
            typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        private static void Select(Form f, string node)
        {
            TreeView tv = (TreeView)f.Controls.Find("tvconfig", true)[0];
            // Searches the top nodes and their direct children for the node with that text.
            tv.SelectedNode = tv.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == node);
        }

        /// <summary>The box of the property name on the form's panels (the list on the left for lists).</summary>
        private static T Field<T>(Control root, string name) where T : Control
        {
            // Depth-first over all nested controls; the first match wins.
            foreach (Control c in root.Controls)
            {
                CEditControl cde = c.Tag as CEditControl;
                if (c is T && cde != null && cde.name == name) return (T)c;
                T inner = Field<T>(c, name);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>The list of all lines (left) beside an item's own list (right).</summary>
        private static ListBox AllLines(Control root, string name)
        {
            // The list of all lines is the one at left 120 beside the item's own list.
            return Field<ListBox>(root, name).Parent.Controls.OfType<ListBox>().First(l => l.Left == 120);
        }

        private static Button Near(Control c, string text)
        {
            return c.Parent.Controls.OfType<Button>().First(b => b.Text == text);
        }

        private static string Status(Form f)
        {
            return f.Controls.OfType<StatusStrip>().First().Items[0].Text;
        }

        private static void Settings(Form1 form, Action<Form> handle)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)typeof(Form1).GetField("mset", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // At least one dialog must open; the handler fills it and closes it.
            Assert.True(Board.WithDialogs(() => item.PerformClick(), handle) >= 1);
        }

        [Fact]
        public void ALineNumberAndItsPropertiesSetInTheDialogShowAndSurviveARestart()
        {
            // A fresh Config gives 4 user lines and 2 trunks, checked at the end.
            Form1 form = Board.Start(new Config());
            Settings(form, f =>
            {
                Select(f, "分机线路 0");
                Field<TextBox>(f, "Ext").Text = "200";
                Field<ComboBox>(f, "Record").Text = "False";
                Field<TextBox>(f, "BindOutcode").Text = "88001234";
                f.Close();
            });
            ListView list = (ListView)form.Controls.Find("listView1", true)[0];
            Assert.True(Board.Pump(form, () => list.Items.Count == 7 && list.Items[0].SubItems[1].Text == "200"));
            Board.Close(form);
            // Reads the saved file again, so the values must have been written when the dialog
            // closed.
            Program.config = Config.read();
            ConfigUserCh line = ConfigUserCh.getUserCh(0);
            Assert.Equal("200", line.Ext);
            Assert.False(line.Record);
            Assert.Equal("88001234", line.BindOutcode);
            Assert.Equal(4, Program.config.user.UserChList.Count);
            Assert.Equal(2, Program.config.trunc.TruncChList.Count);
        }

        [Fact]
        public void ListItemsAreAddedSetMovedAndDeleted()
        {
            Form1 form = Board.Start(new Config());
            Action<Form> item = f =>
            {
                // The object being edited comes from the tag of the first text box on the panel,
                // and decides which fields to fill.
                object o = ((CEditControl)f.Controls.Find("pnset", true)[0].Controls[0].Controls.OfType<TextBox>().First().Tag).o;
                if (o is ConfigTruncGroup)
                {
                    Field<TextBox>(f, "OutCode").Text = "1";
                    // Trunk group 1 gets the trunk named 400 moved in.
                    ListBox all = AllLines(f, "TruncChList");
                    all.ClearSelected();
                    all.SetSelected(all.Items.IndexOf("400"), true);
                    Click(Near(all, ">>"));
                }
                else if (o is ConfigOutRoute)
                {
                    Field<TextBox>(f, "ShortCode").Text = "9";
                    Field<TextBox>(f, "PhoneCode").Text = "0";
                    Field<TextBox>(f, "TruncGroup").Text = "1";
                    Field<ComboBox>(f, "Eort").Text = "语音流程路由1";
                    Field<TextBox>(f, "MinNumber").Text = "6";
                }
                else if (o is ConfigUserGroup)
                {
                    Field<TextBox>(f, "Groupname").Text = "8000";
                    Field<ComboBox>(f, "Listtype").Text = "顺序响铃";
                    Field<TextBox>(f, "IvrFlowName").Text = "新流程1";
                    ListBox all = AllLines(f, "UserChList");
                    all.ClearSelected();
                    all.SetSelected(all.Items.IndexOf("200"), true);
                    all.SetSelected(all.Items.IndexOf("201"), true);
                    // 200 and 201 are moved in and 200 moved out again, so only 201 remains.
                    Click(Near(all, ">>"));
                    ListBox members = all.Parent.Controls.OfType<ListBox>().First(l => l != all);
                    members.ClearSelected();
                    members.SetSelected(members.Items.IndexOf("200"), true);
                    Click(Near(all, "<<"));
                }
                else if (o is ConfigInRoute)
                {
                    Field<TextBox>(f, "OutCode").Text = "88001234";
                    Field<TextBox>(f, "Ingroup").Text = "8000";
                }
                f.Close();
            };
            Settings(form, f =>
            {
                for (int i = 0; i < 4; i++)
                {
                    Select(f, "分机线路 " + i);
                    Field<TextBox>(f, "Ext").Text = (200 + i).ToString();
                }
                Select(f, "中继线路 4");
                Field<TextBox>(f, "Ext").Text = "400";
                Select(f, "语音流程");
                // Adds a flow, which the user group is later set to as 新流程1.
                Click(Near(Field<ListBox>(f, "IvrList"), "添加"));
                Select(f, "中继设置");
                foreach (string name in new[] { "TruncGroupList", "OutRouteList", "UserGroupList", "InRouteList" })
                {
                    ListBox lb = Field<ListBox>(f, name);
                    Click(Near(lb, "添加"));
                    lb.SelectedIndex = 0;
                    // Each set button must open exactly one item dialog.
                    Assert.Equal(1, Board.WithDialogs(() => Click(Near(lb, "设置")), item));
                }
                Assert.Equal("1; 有1条线路", Field<ListBox>(f, "TruncGroupList").Items[0]);
                Assert.Equal("9; 1; 语音流程路由1; 所有分机", Field<ListBox>(f, "OutRouteList").Items[0]);
                Assert.Equal("8000; 新流程1; 有1个分机", Field<ListBox>(f, "UserGroupList").Items[0]);
                Assert.Equal("88001234; 8000", Field<ListBox>(f, "InRouteList").Items[0]);
                ListBox routes = Field<ListBox>(f, "InRouteList");
                routes.SelectedIndex = 0;
                Click(Near(routes, "删除"));
                Assert.Empty(routes.Items);
                f.Close();
            });
            ConfigTrunc t = Program.config.trunc;
            Assert.Empty(t.InRouteList);
            ConfigUserGroup g = (ConfigUserGroup)t.UserGroupList[0];
            Assert.Equal("201", ((ConfigUserCh)g.UserChList.Cast<object>().Single()).Ext);
            Assert.Equal(EListType.顺序响铃, g.Listtype);
            Assert.Equal(6, ((ConfigOutRoute)t.OutRouteList[0]).MinNumber);
            // The trunk named 400 is stored as channel 4.
            Assert.Equal(4, ((ConfigTruncCh)((ConfigTruncGroup)t.TruncGroupList[0]).TruncChList[0]).ChIndex);
            Board.Close(form);
        }

        [Fact]
        public void ARefusedValueShowsTheSettersPromptAndLeavingShowsWhatItHolds()
        {
            Config c = Board.Scenario();
            Form1 form = Board.Start(c);
            string[] prompts = new string[2];
            Action<Form> refuse = f =>
            {
                // Whichever list's item dialog is open has one of these two boxes.
                TextBox tb = Field<TextBox>(f, "TruncGroup") ?? Field<TextBox>(f, "Ingroup");
                tb.Text = "99";
                int k = tb == Field<TextBox>(f, "TruncGroup") ? 0 : 1;
                // The status line holds the setter's prompt once 99 is typed; after leaving, the
                // box must show that same text.
                prompts[k] = Status(f);
                Leave(tb);
                Assert.Equal(prompts[k], tb.Text);
                f.Close();
            };
            Settings(form, f =>
            {
                Select(f, "中继设置");
                foreach (string name in new[] { "OutRouteList", "InRouteList" })
                {
                    ListBox lb = Field<ListBox>(f, name);
                    lb.SelectedIndex = 0;
                    Assert.Equal(1, Board.WithDialogs(() => Click(Near(lb, "设置")), refuse));
                }
                f.Close();
            });
            // The trunk group box accepts only 1; the in-group box lists 8000 and the four
            // extensions.
            Assert.Equal("请输入 [1]之间的数据", prompts[0]);
            Assert.StartsWith("请输入 [8000][200][201][202][203]", prompts[1]);
            Board.Close(form);
        }

        [Fact]
        public void SystemSettingsAreSavedAndTheLogLevelFiltersTheLog()
        {
            Form1 form = Board.Start(Board.Scenario());
            Settings(form, f =>
            {
                Select(f, "系统设置");
                Field<ComboBox>(f, "Loglevel").Text = "必须4";
                Field<TextBox>(f, "RingSecond").Text = "25";
                Field<TextBox>(f, "BPort").Text = "5600";
                f.Close();
            });
            Assert.Equal(25, Config.read().RingSecond);
            Assert.Equal(5600, Program.config.BPort);
            // Clears the log before the check.
            CShowLog.getmsg();
            Board.Drive("24 0 5");
            CShowLog.msg("重要", EConfigLogLevel.重要3);
            CShowLog.msg("必须", EConfigLogLevel.必须4);
            // At level 必须4 only the 必须 message reaches the log.
            Assert.Equal("必须\r\n", CShowLog.getmsg());
            Board.Close(form);
        }
    }
}
