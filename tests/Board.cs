using System;
using System.IO;
using System.Windows.Forms;
using shapi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace seltetor.tests
{
    /// <summary>
    /// Starts the program as Form1_Shown does, on the board stand-in with the layout 2,2,2,2,0,0,3.
    /// </summary>
    public static class Board
    {
        private static StringWriter output = new StringWriter();

        /// <summary>What the board stand-in printed since the last call.</summary>
        public static string Output()
        {
            lock (output)
            {
                string s = output.ToString();
                output.GetStringBuilder().Length = 0;
                return s;
            }
        }

        /// <summary>
        /// The call tests' setup: seats 0-3 with extensions 200-203 (Record and Showtel on), trunks
        /// 4-5 in trunk group 1, recording line 6 (600); out route 9 to group 1, direct, 5 digits;
        /// user group 8000 with 202 and 203 (轮转); in-route 88001234 to 8000; RingSecond 30.
        /// </summary>
        public static Config Scenario()
        {
            Config c = new Config();
            Program.config = c;
            c.RingSecond = 30;
            c.record.SaveDisc = Path.Combine(Path.GetTempPath(), "seltetor-save") + "/";
            Directory.CreateDirectory("record");
            for (int i = 0; i < 4; i++)
            {
                ConfigUserCh u = new ConfigUserCh();
                Line(u, EConfigChType.座席, i, i, EChType.坐席通道);
                u.Ext = (200 + i).ToString();
                c.user.UserChList.Add(u);
            }
            ConfigTruncGroup g = new ConfigTruncGroup("1");
            c.trunc.TruncGroupList.Add(g);
            for (int i = 0; i < 2; i++)
            {
                ConfigTruncCh t = new ConfigTruncCh();
                Line(t, EConfigChType.中继, i, 4 + i, EChType.模拟中继);
                t.Ext = (400 + i).ToString();
                c.trunc.TruncChList.Add(t);
                g.TruncChList.Add(t);
            }
            ConfigRecordCh r = new ConfigRecordCh();
            Line(r, EConfigChType.录音, 0, 6, EChType.模拟录音);
            r.Ext = "600";
            c.record.RecordChList.Add(r);
            ConfigOutRoute route = new ConfigOutRoute("9");
            route.TruncGroup = "1";
            route.MinNumber = 5;
            c.trunc.OutRouteList.Add(route);
            ConfigUserGroup ug = new ConfigUserGroup("8000");
            ug.UserChList.Add(c.user.UserChList[2]);
            ug.UserChList.Add(c.user.UserChList[3]);
            c.trunc.UserGroupList.Add(ug);
            ConfigInRoute ir = new ConfigInRoute("88001234");
            ir.Ingroup = "8000";
            c.trunc.InRouteList.Add(ir);
            return c;
        }

        private static void Line(ConfigCh ch, EConfigChType type, int thindex, int chindex, EChType chtype)
        {
            ch.setCfgType(type);
            ch.setThIndex(thindex);
            ch.setChIndex(chindex);
            ch.setChType(chtype);
        }

        public static Form1 Start(Config config = null)
        {
            Environment.SetEnvironmentVariable("SHCTI_CHANNELS", "2,2,2,2,0,0,3");
            // A new start has no timers: drop those that an earlier test's lines left behind.
            for (int i = 0; i < CHAll.chnum; i++) QsCti.TimeRemove(i);
            Console.SetOut(TextWriter.Synchronized(output));
            Output();
            Program.config = config ?? new Config();
            // The program's folder is the test host's: the prompts and the labels go there as the
            // build puts them beside the program.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "labels.txt"), Path.Combine(Application.StartupPath, "labels.txt"), true);
            string voice = Path.Combine(Application.StartupPath, "voice");
            Directory.CreateDirectory(voice);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "voice")))
                File.Copy(f, Path.Combine(voice, Path.GetFileName(f)), true);
            Form1 form = new Form1();
            form.Show();
            Pump(form, () => form.qscti != null);
            return form;
        }

        /// <summary>Lets the form handle its messages until done() holds or 5 s pass.</summary>
        public static bool Pump(Form form, Func<bool> done, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Closes the main window as a user does, answering its confirmation with OK.</summary>
        public static void Close(Form1 form)
        {
            Assert.Equal(1, AnswerDialogs(() => form.Close()));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Runs call while handing every dialog it opens to handle (which closes it); returns the
        /// dialogs' count.
        /// </summary>
        public static int WithDialogs(Action call, Action<Form> handle)
        {
            int answered = 0;
            Exception failed = null;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && f.Visible && f.Tag == null)
                    {
                        answered++;
                        f.Tag = "handled";
                        try { if (failed == null) handle(f); }
                        catch (Exception ex) { failed = ex; }
                        if (failed != null) f.Close();
                        break;
                    }
                }
            };
            t.Start();
            try { call(); }
            finally { t.Stop(); t.Dispose(); }
            if (failed != null) throw new Exception("dialog", failed);
            return answered;
        }

        /// <summary>Runs call while answering every dialog it opens with OK.</summary>
        public static int AnswerDialogs(Action call)
        {
            return WithDialogs(call, f => { f.DialogResult = DialogResult.OK; f.Close(); });
        }

        /// <summary>A port on this machine that nothing listens on now.</summary>
        public static int FreePort()
        {
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void Drive(params string[] lines)
        {
            foreach (string l in lines) Assert.True(SsmApi.Drive(l), l);
        }
    }
}
