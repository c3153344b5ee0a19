/*
 * Tests AppData's settings files through reflection, so every public instance property is checked
 * unless it is named in a skip list. SavedSettings picks the properties under test, ChangeSettings
 * moves them away from their defaults, and Values snapshots them by name for comparison. Each test
 * gets its own empty temporary folder, made in the constructor and deleted with its contents in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using QuizBowlMatch.Model;
using Xunit;

namespace QuizBowlMatch.Tests
{
    public class AppDataTests : IDisposable
    {
        // The lists and ShowAnswerTimer name WPF types: skipped by name before PropertyType is read.
        private static readonly string[] gSkipped = { "TeamsData", "IndividualsData", "RosterData", "ShowAnswerTimer" };
        /// <summary>
        /// Values that live only while the program runs: they are left out of every comparison, and
        /// the round-trip test checks that none of them is written.
        /// </summary>
        private static readonly string[] gRuntimeOnly = { "AnswerTime", "ClockTime", "ShowPublicIp" };
        /// <summary>
        /// Settings that give the match its shape. ChangeSettings leaves them alone, and a
        /// round-file load must keep the values already in the object.
        /// </summary>
        private static readonly string[] gStructure =
            { "NumTeamsDropDownIndex", "PlayersPerTeamDropDownIndex", "NumPlayersIndividual", "UseTeams", "UseIndividuals" };

        private readonly string mDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public AppDataTests()
        {
            Directory.CreateDirectory(mDir);
        }

        public void Dispose()
        {
            Directory.Delete(mDir, true);
        }

        private static IEnumerable<PropertyInfo> SavedSettings()
        {
            return typeof(AppData).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => !gSkipped.Contains(p.Name) && !gRuntimeOnly.Contains(p.Name));
        }

        /// <summary>
        /// Gives every saved setting but the structure ones a value other than its default.
        /// </summary>
        private static void ChangeSettings(AppData data)
        {
            // i gives each property its own value, 101, 102 and so on for ints and "text 1", "text
            // 2" for strings, so two settings swapped on load would show as a mismatch.
            int i = 0;
            foreach (PropertyInfo p in SavedSettings().Where(p => !gStructure.Contains(p.Name)))
            {
                i++;
                // Any type other than int or bool is given a string.
                if (p.PropertyType == typeof(int))
                    p.SetValue(data, 100 + i);
                else if (p.PropertyType == typeof(bool))
                    p.SetValue(data, !(bool)p.GetValue(data));
                else
                    p.SetValue(data, "text " + i);
            }
        }

        private static Dictionary<string, object> Values(AppData data)
        {
            return SavedSettings().ToDictionary(p => p.Name, p => p.GetValue(data));
        }

        [Fact]
        public void SettingsFileRoundTripsEverySavedSetting()
        {
            AppData saved = new AppData();
            ChangeSettings(saved);
            // Guards the test: if ChangeSettings had left everything at its default, the round
            // trip below would pass without proving anything.
            Assert.NotEqual(Values(new AppData()), Values(saved));
            string file = Path.Combine(mDir, "match.qbs");
            saved.Save(file);

            AppData loaded = new AppData();
            loaded.Load(file, false);

            Assert.Equal(Values(saved), Values(loaded));
            string text = File.ReadAllText(file);
            // ShowAnswerTimer is skipped in comparisons but must not be written either. The
            // leading newline makes only a line that starts with the key count, not a longer key
            // ending in the same letters.
            foreach (string name in gRuntimeOnly.Concat(new[] { "ShowAnswerTimer" }))
                Assert.DoesNotContain("\n" + name + "=", text);
        }

        [Fact]
        public void RoundFileKeepsRoundSetupAndStructure()
        {
            AppData round = new AppData();
            ChangeSettings(round);
            // These are set to non-default values so that a load that copied them from the file,
            // instead of keeping them, would fail the check below.
            round.NumTeamsDropDownIndex = 4;
            round.PlayersPerTeamDropDownIndex = 1;
            round.NumPlayersIndividual = 12;
            round.UseIndividuals = true;
            string file = Path.Combine(mDir, "round2.qbs");
            round.Save(file);

            AppData match = new AppData();
            Dictionary<string, object> before = Values(match);
            match.Load(file, true);

            Dictionary<string, object> roundValues = Values(round);
            foreach (KeyValuePair<string, object> setting in Values(match))
            {
                // Loading with true takes the round's settings from the file but leaves the
                // structure settings and every setting whose name starts with MR as they were
                // before the load.
                bool kept = gStructure.Contains(setting.Key) || setting.Key.StartsWith("MR");
                Assert.Equal(kept ? before[setting.Key] : roundValues[setting.Key], setting.Value);
            }
        }

        [Fact]
        public void MissingFilesChangeNothing()
        {
            AppData data = new AppData();
            Dictionary<string, object> before = Values(data);
            // Counting PropertyChanged catches a load that rewrites values, even to the same
            // values, which comparing the snapshots alone would miss.
            int events = 0;
            data.PropertyChanged += (s, e) => events++;

            data.Load(Path.Combine(mDir, "missing.qbs"), false);
            data.Load(Path.Combine(mDir, "missing.qbs"), true);
            data.Load(mDir + Path.DirectorySeparatorChar, "TorneNiauser");

            Assert.Equal(before, Values(data));
            Assert.Equal(0, events);
        }

        [Fact]
        public void HandEditedFileTakesWhatItCanAndKeepsTheRest()
        {
            string file = Path.Combine(mDir, "edited.qbs");
            // The file is written with a byte order mark, which must not hide the [Settings]
            // header. The expected results trace as follows: the later TossUpPointValue line wins
            // (20), the line without '=' is skipped, "abc" leaves FastModeIndex at 1, a value
            // splits only at its first '=' ("Break=Short"), and keys under [Unknown] are ignored,
            // so BonuspartPointsValue stays 10.
            File.WriteAllText(file,
                "[Settings]\n" +
                "TossUpPointValue=15\n" +
                "a line without an equals sign\n" +
                "FastModeIndex=abc\n" +
                "UseAllRingIn=true\n" +
                "Timeout1Name=Break=Short\n" +
                "TossUpPointValue=20\n" +
                "[Unknown]\n" +
                "BonuspartPointsValue=99\n",
                new UTF8Encoding(true));
            string second = Path.Combine(mDir, "second.qbs");
            // A key before any section header is ignored, so TossuptimerRingInValue stays 5. CRLF
            // line ends still parse (EarlyBonusPoints becomes 3), and loading this file over the
            // first keeps the settings it doesn't name.
            File.WriteAllText(second, "TossuptimerRingInValue=9\r\n[Settings]\r\nEarlyBonusPoints=3\r\n");

            AppData data = new AppData();
            data.Load(file, false);
            data.Load(second, false);

            Assert.Equal(20, data.TossUpPointValue);
            Assert.True(data.UseAllRingIn);
            Assert.Equal("Break=Short", data.Timeout1Name);
            Assert.Equal(1, data.FastModeIndex);
            Assert.Equal(3, data.EarlyBonusPoints);
            Assert.Equal(5, data.TossuptimerRingInValue);
            Assert.Equal(10, data.BonuspartPointsValue);
        }
    }
}
