/*
 * Checks that a config written by Config.save reads back, and that reading a file that is not a
 * config shows one dialog and returns null. It also calls the program's private Main after taking
 * the single-instance mutex and expects one message and no loaded config.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace seltetor.tests
{
    public class ConfigTests
    {
        [Fact]
        public void SavedConfigReadsBackAndAFileThatIsNotAConfigLeavesTheCurrentOne()
        {
            string file = Path.GetTempFileName();
            Config c = new Config();
            c.RingSecond = 30;
            c.user.UserChList.Add(new ConfigUserCh());
            Config.save(c, file);
            Config back = Config.read(file);
            Assert.Equal(30, back.RingSecond);
            Assert.Single(back.user.UserChList);

            // Overwrites the saved file so Config.read meets text that is not a config.
            File.WriteAllText(file, "not a config");
            Config bad = null;
            // AnswerDialogs returns how many dialogs it answered; exactly one message is expected
            // and read gives null.
            Assert.Equal(1, Board.AnswerDialogs(() => bad = Config.read(file)));
            Assert.Null(bad);
            File.Delete(file);
        }

        [Fact]
        public void ASecondStartShowsTheSingleInstanceMessageAndExits()
        {
            // Program's Main and CreateMutex are non-public, so both are reached by reflection
            // from the assembly of Config.
            Type program = typeof(Config).Assembly.GetType("seltetor.Program");
            MethodInfo create = program.GetMethod("CreateMutex", BindingFlags.NonPublic | BindingFlags.Static);
            // Holds the named mutex first, so that Main finds another instance already present.
            create.Invoke(null, new object[] { null, false, "ExampleCoSanhuid7301" });
            // Cleared so that a null afterwards shows Main stopped before loading any config.
            Program.config = null;
            MethodInfo main = program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(1, Board.AnswerDialogs(() => main.Invoke(null, null)));
            Assert.Null(Program.config);
        }
    }
}
