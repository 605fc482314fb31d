/*
 * Checks outgoing route choice, group member picking and line timers against the global config and
 * line tables of a started scenario.
 */
using System;
using System.Linq;
using shapi;
using Xunit;

namespace seltetor.tests
{
    /// <summary>The routing, group and timer rules that calls rest on.</summary>
    public class RuleTests : IDisposable
    {
        private readonly Form1 form;

        public RuleTests()
        {
            form = Board.Start(Board.Scenario());
        }

        public void Dispose()
        {
            Board.Close(form);
        }

        [Fact]
        public void OutRoutesSortLongestCodeFirstAndALineRouteOrMemberLimitWins()
        {
            ConfigTrunc t = Program.config.trunc;
            // Adds a longer 90 route and a second 9 route limited to member 201 next to the
            // scenario's own 9 route.
            ConfigOutRoute longer = new ConfigOutRoute("90") { PhoneCode = "0", MinNumber = 0 };
            ConfigOutRoute members = new ConfigOutRoute("9") { Member = "201" };
            t.OutRouteList.Add(longer);
            t.OutRouteList.Add(members);
            t.outSort();
            // outSort puts longer short codes first.
            Assert.Equal(new[] { "90", "9", "9" }, t.OutRouteList.Cast<ConfigOutRoute>().Select(r => r.ShortCode).ToArray());
            // Of the two 9 routes, the member-limited one sorts ahead of the general one.
            Assert.Same(members, t.OutRouteList[1]);

            // 9012 matches the longer 90 route; getTel removes 90 and adds PhoneCode 0, giving
            // 012.
            Assert.Same(longer, ConfigOutRoute.getCOR(0, "9012"));
            Assert.Equal("012", longer.getTel("9012"));
            Assert.Equal(1, longer.checktel("90"));
            Assert.Same(members, ConfigOutRoute.getCOR(1, "955501"));
            ConfigOutRoute general = ConfigOutRoute.getCOR(0, "955501");
            Assert.NotSame(members, general);
            Assert.Equal(2, general.checktel("95550"));
            Assert.Equal(3, general.checktel("955501"));
            members.Member = "2011,202";
            Assert.Same(general, ConfigOutRoute.getCOR(1, "955501"));
            Assert.Same(members, ConfigOutRoute.getCOR(2, "955501"));

            // A route on the line's own config wins over the trunk routes.
            ConfigOutRoute own = new ConfigOutRoute("9");
            ((ConfigUserCh)Program.config.user.UserChList[0]).OutRouteList.Add(own);
            Assert.Same(own, ConfigOutRoute.getCOR(0, "955501"));
        }

        [Fact]
        public void GroupStrategiesPickAsOrderedAndOverflowWhenTheGroupIsBusy()
        {
            ConfigUserGroup g = CHAll.getUserGroup("8000");
            g.Listtype = EListType.接听量少;
            ((ConfigUserCh)g.UserChList[0]).innum = 5;
            Assert.Equal(3, CHAll.getIdleUser("8000", false, ""));
            CHAll.ch[3].chstate = ChState.S_CALL_STANDBY;
            g.Listtype = EListType.顺序响铃;
            g.chSort();
            // In order mode each pick takes that member, so the third call finds none and gets -1.
            Assert.Equal(2, CHAll.getIdleUser("8000", false, ""));
            Assert.Equal(3, CHAll.getIdleUser("8000", false, ""));
            Assert.Equal(-1, CHAll.getIdleUser("8000", false, ""));

            ConfigUserGroup spill = new ConfigUserGroup("9000");
            spill.UserChList.Add(Program.config.user.UserChList[0]);
            Program.config.trunc.UserGroupList.Add(spill);
            CHAll.userGroupList = null;
            CHAll.getUserGroup("8000").Overflow = "9000";
            Assert.Equal(-1, CHAll.getIdleUser("8000", false, ""));
            // Overflow to 9000 is used only when the call asks for it.
            Assert.Equal(0, CHAll.getIdleUser("8000", true, ""));
        }

        [Fact]
        public void TimersRestartPerLineAndTypeAndFireOnce()
        {
            Board.Drive("24 0 5", "dtmf 0 955501", "24 2 5", "24 3 5");
            // Both seats get the same timer type; timers are kept per line and type, so both must
            // fire.
            QsCti.TimeAdd(2, 7, ETimeType.呼出按键超时1);
            QsCti.TimeAdd(3, 7, ETimeType.呼出按键超时1);
            Assert.True(QsCti.TimeFind(0, ETimeType.到时自动呼出2));
            Assert.DoesNotContain("SsmAutoDial", Board.Output());
            Assert.True(Board.Pump(form, () => CHAll.ch[4].connectCh == 0, 8000));
            Assert.False(QsCti.TimeFind(0, ETimeType.到时自动呼出2));
            string o = Board.Output();
            Assert.Contains("board: SsmAutoDial 4 55501 = 0", o);
            // The dial's handler removes line 0's timers: the seats' off-hook timeouts still fire.
            Assert.True(Board.Pump(form, () => (o += Board.Output()).Contains("board: SsmSendTone 2 1 = 0") && o.Contains("board: SsmSendTone 3 1 = 0"), 8000));
        }
    }
}
