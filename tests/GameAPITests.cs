/*
 * Exercises GameAPI's static state through its real file paths, which become plain file names in
 * each test's own temporary working directory. A test writes a save, account or flag file, then
 * calls GameAPI or reads its properties and checks the values, the console log or the file written
 * back. Private match rules are reached through reflection. GameAPI's state is shared by every
 * test, so assertions check only what the test itself sets or appends.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace nthsim2.Tests
{
    /// <summary>
    /// GameAPI's members that name no WPF type. On Linux the code's C:\... paths are plain file
    /// names, so each test runs in a temporary working directory and makes the files there.
    /// </summary>
    public class GameAPITests : IDisposable
    {
        private const string SaveFile = "C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_USER\\SAVES\\USERSV.PLT_RG";
        private const string AccountFile = "C:\\RENVIMEX\\PLATFORM\\profiler\\config\\reg\\H_USER\\USER_INFO.PLT_RG";
        private const string UpdateFile = "C:\\RENVIMEX\\PLATFORM\\nthsim\\config\\reg\\H_SYSTEM\\PRESETS\\CLNU.PLT_RG";

        private readonly string _previous = Directory.GetCurrentDirectory();
        /// <summary>
        /// Each test gets a fresh directory, so files from one test never reach another.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("nthsim2").FullName;

        public GameAPITests()
        {
            Directory.SetCurrentDirectory(_dir);
        }

        public void Dispose()
        {
            // The old directory is restored before the delete, so later code does not run inside a
            // removed directory.
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void SaveIsLoadedAtStartAndWrittenBackOnClose()
        {
            File.WriteAllText(SaveFile, "1000,400,3");
            GameAPI.InitUser();
            Assert.Equal(1000, GameAPI.r_dUserElo);
            Assert.Equal(400, GameAPI.r_dUserXP);
            Assert.Equal(3, GameAPI.r_dUserLevel);
            // EndsWith, not Equal, because the console log is static and may hold lines from other
            // tests.
            Assert.EndsWith("[GC] Loaded User Data: xp: 400 level: 3 elo: 1000" + Environment.NewLine, GameAPI.ConsoleData);

            // Deleting the save first proves SaveUserData writes the file anew in the same
            // "elo,xp,level" order it was read in.
            File.Delete(SaveFile);
            GameAPI.SaveUserData();
            Assert.Equal("1000,400,3", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void EndOfMatchRulesForXpAndElo()
        {
            File.WriteAllText(SaveFile, "500,1500,2");
            GameAPI.InitUser();
            Invoke("AddXP", false);
            Assert.Equal((1600, 2), (GameAPI.r_dUserXP, GameAPI.r_dUserLevel));
            Invoke("AddXP", true);
            Assert.Equal((200, 3), (GameAPI.r_dUserXP, GameAPI.r_dUserLevel));

            // A win is expected to add 200 Elo (500 to 700) and a loss to take 200 (700 to 300
            // over two losses). Losses stop at 200: 300 falls only to 200, then stays there.
            Invoke("ManageELO", true);
            Assert.Equal(700, GameAPI.r_dUserElo);
            Invoke("ManageELO", false);
            Invoke("ManageELO", false);
            Assert.Equal(300, GameAPI.r_dUserElo);
            Invoke("ManageELO", false);
            Assert.Equal(200, GameAPI.r_dUserElo);
            Invoke("ManageELO", false);
            Assert.Equal(200, GameAPI.r_dUserElo);
        }

        [Fact]
        public void AccountFileGivesNameAndIdOrTheFallbacks()
        {
            Assert.Equal("DEFAULT_USER", GameAPI.r_sUserName);
            Assert.Equal("00000000", GameAPI.r_sUserAccID);

            // The file is written after the first read, so the properties must read it again on
            // each access, not cache it.
            File.WriteAllText(AccountFile, "player,10000001");
            Assert.Equal("player", GameAPI.r_sUserName);
            Assert.Equal("10000001", GameAPI.r_sUserAccID);
        }

        [Fact]
        public void UpdateFlagFileMarksTheClientOutOfDate()
        {
            Assert.True(GameAPI.r_bClientUpToDate);
            // Only the file's existence counts; it is empty here.
            File.WriteAllText(UpdateFile, "");
            Assert.False(GameAPI.r_bClientUpToDate);
        }

        [Fact]
        public void ConsoleLogAppendsAndClears()
        {
            int changes = 0;
            Action counter = () => changes++;
            GameAPI.ConsoleDataChanged += counter;
            try
            {
                GameAPI.Msg((string)null);
                GameAPI.Msg("one");
                GameAPI.Msg(new[] { "two", "three" });
                Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine + "three" + Environment.NewLine, GameAPI.ConsoleData);
                GameAPI.Msg((string)null);
                Assert.Equal("", GameAPI.ConsoleData);
                // Four calls give four change events: the array call raises one, and null both
                // clears and raises one.
                Assert.Equal(4, changes);
            }
            finally
            {
                GameAPI.ConsoleDataChanged -= counter;
            }
        }

        [Fact]
        public void DebugCallReachesANamespacedType()
        {
            // The text before the comma names the type; the part after it names the assembly, then
            // the method with quoted arguments. The instance method needs an object of the type to
            // be made.
            GameAPI.InvokeFromString("nthsim2.Tests.DebugCallTarget, nthsim2.Tests.Record(\"a\", \"b\")");
            Assert.Equal("a b", DebugCallTarget.Last);
            GameAPI.InvokeFromString("nthsim2.Tests.DebugCallStatic, nthsim2.Tests.Reset()");
            Assert.Equal("reset", DebugCallTarget.Last);
        }

        private static void Invoke(string rule, bool win)
        {
            // The rules are private static methods, so they are found with NonPublic | Static.
            typeof(GameAPI).GetMethod(rule, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { win });
        }
    }

    public class DebugCallTarget
    {
        public static string Last;

        public void Record(string first, string second)
        {
            Last = first + " " + second;
        }
    }

    public static class DebugCallStatic
    {
        public static void Reset()
        {
            DebugCallTarget.Last = "reset";
        }
    }
}
