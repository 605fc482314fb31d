using System;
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
        public static Form1 Start(Config config = null)
        {
            Environment.SetEnvironmentVariable("SHCTI_CHANNELS", "2,2,2,2,0,0,3");
            Program.config = config ?? new Config();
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
        /// Runs call while answering every dialog it opens with OK; returns the dialogs' count.
        /// </summary>
        public static int AnswerDialogs(Action call)
        {
            int answered = 0;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal)
                    {
                        answered++;
                        f.DialogResult = DialogResult.OK;
                        f.Close();
                        break;
                    }
                }
            };
            t.Start();
            try { call(); }
            finally { t.Stop(); t.Dispose(); }
            return answered;
        }

        public static void Drive(params string[] lines)
        {
            foreach (string l in lines) Assert.True(SsmApi.Drive(l), l);
        }
    }
}
