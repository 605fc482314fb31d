/*
 * Runs calls against a live database reached through qsDB and checks the rows they leave. Each
 * test starts the form through Start, which lets a lambda change the scenario config before the
 * form starts, and Dispose closes it.
 */
using System;
using seltetor.common;
using seltetor.cti;
using Xunit;

namespace seltetor.tests
{
    /// <summary>Needs the MariaDB of .ci/run with src/db/seltetor.sql loaded.</summary>
    public class DbTests : IDisposable
    {
        private Form1 form;

        /// <summary>
        /// The optional change runs on the scenario config before Board.Start, so the form starts
        /// with the changed settings.
        /// </summary>
        private void Start(Action<Config> change = null)
        {
            Config c = Board.Scenario();
            if (change != null) change(c);
            form = Board.Start(c);
        }

        public void Dispose()
        {
            Board.Close(form);
        }

        [Fact]
        public void ARecordedCallEndsInOneCallinfoRow()
        {
            // Recording paths get an http prefix, and the saved phone number is cut to its first 3
            // digits, which is why the file ends in -200-555.
            Start(c => { c.record.HttpHead = "http://rec/"; c.record.Outstartcode = "9`0"; c.record.SavePhone = ESavePhone.前3位; });
            // Highest existing callinfo id, so later queries only see rows this test adds.
            object[] last = qsDB.query("select ifnull(max(id),0) from callinfo");
            System.Threading.Thread.Sleep(2000);
            Board.Drive("24 0 5", "dtmf 0 955501#", "24 4 3", "24 0 6");
            // qsDB.query gives the first matching row as an array of column values.
            object[] row = qsDB.query("select ext, calltel, calldt, recordpath, calllong, callflag from callinfo where id > " + last[0] + " order by id");
            Assert.Equal("200", row[0]);
            Assert.Equal("55501", row[1]);
            // calldt is stored as UTC seconds and must fall within the last minute.
            Assert.InRange(Convert.ToInt64(row[2]), qs.com.Fun.DateTimeToUTC(DateTime.Now) - 60, qs.com.Fun.DateTimeToUTC(DateTime.Now));
            Assert.StartsWith("http://rec/", (string)row[3]);
            Assert.EndsWith("-200-555.wav", (string)row[3]);
            Assert.InRange(Convert.ToInt32(row[4]), 0, 1);   // the first call is timed from its own start
            Assert.Equal(1, Convert.ToInt32(row[5]));
            // One call gives exactly one row.
            Assert.Equal(1, Convert.ToInt32(qsDB.query("select count(*) from callinfo where id > " + last[0])[0]));

            CHAll.ch[1].CalledId = "";
            QsCti.StartFileRecord(1);
            QsCti.StopFileRecord(1);
            Assert.Equal(1, Convert.ToInt32(qsDB.query("select count(*) from callinfo where id > " + last[0])[0]));
        }

        [Fact]
        public void ABlacklistedNumberIsRefusedOnlyWithDbBlackOn()
        {
            // DbBlack turns on the guest lookup used to refuse numbers.
            Start(c => c.DbBlack = true);
            // Removes earlier rows first so the insert cannot leave duplicates from a previous
            // run.
            qsDB.execute("delete from guest where tel1 in ('55501', '13800138000')");
            qsDB.execute("insert into guest(tel1, tel2, guestlevel) values ('55501', '', 9), ('13800138000', '', 9)");
            Board.Drive("24 0 5", "dtmf 0 955501#");
            string o = Board.Output();
            // The blacklisted outgoing number plays blacktel.wav and no trunk is picked up.
            Assert.Matches("board: SsmPlayFile 0 .*voice/blacktel.wav = 0", o);
            Assert.DoesNotContain("SsmPickup 4", o);
            Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
            o = Board.Output();
            // The blacklisted incoming caller gets tone 1 on the trunk and no extension rings.
            Assert.Contains("board: SsmSendTone 4 1 = 0", o);
            Assert.DoesNotContain("SsmStartRingWithCIDStr", o);

            Board.Drive("24 0 6");
            // Turning DbBlack off at run time lets the same number be dialled out at once.
            Program.config.DbBlack = false;
            Board.Drive("24 1 5", "dtmf 1 955501#");
            Assert.Contains("board: SsmAutoDial 5 55501 = 0", Board.Output());
            qsDB.execute("delete from guest where tel1 in ('55501', '13800138000')");
        }

        [Fact]
        public void AnIncomingCallerRingsTheLastAgentFirstWhenIdle()
        {
            // The group's query looks up the last agent for the caller; [tel] is filled with the
            // caller's number.
            Start(c => ((ConfigUserGroup)c.trunc.UserGroupList[0]).Ecjxyxsql = "select ext from callinfo where calltel='[tel]' order by id desc limit 1");
            qsDB.execute("insert into callinfo(ext, calltel, calldt, recordpath, calllong, callflag, center) values ('202', '13700000000', 0, '', 5, 0, 0)");
            Board.Drive("cid 4 13700000000", "dnis 4 88001234", "24 4 2");
            Assert.Equal(2, CHAll.ch[4].connectCh);
            Board.Drive("24 4 7");
            Assert.True(Board.Pump(form, () => CHAll.ch[4].chstate == shapi.ChState.S_CALL_STANDBY && CHAll.ch[2].chstate == shapi.ChState.S_CALL_STANDBY));
            Board.Drive("24 2 5", "cid 4 13700000000", "dnis 4 88001234", "24 4 2");
            Assert.Equal(3, CHAll.ch[4].connectCh);
        }

        [Fact]
        public void WithoutADatabaseTheProgramStartsAndCallsGoOn()
        {
            // Port 1 makes the connection fail; the start must log the failure and still let calls
            // work.
            Start(c => c.DbPort = 1);
            Assert.Contains("数据库连接失败", CShowLog.getmsg());
            Board.Drive("24 0 5", "dtmf 0 201", "24 1 5", "24 0 6");
            Assert.Contains("board: SsmTalkWith 1 0 = 0", Board.Output());
            // The failed write of the call row is only logged.
            Assert.Contains("数据库执行错误", CShowLog.getmsg());
        }
    }
}
