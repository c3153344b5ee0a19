/*
 * Checks IniFile against a file in a fresh temporary folder. Values written by separate instances
 * must read back, and a second write must not drop the first key. An absent key or an absent file
 * must read as an empty string and report no key, rather than throw. The folder is deleted in
 * finally even when an assertion fails.
 */
using System.IO;
using QuizBowlMatch.Utilities;
using Xunit;

namespace QuizBowlMatch.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void ReadsBackWhatItWroteAndAnswersAbsentKeysAndFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string path = Path.Combine(dir, "Settings.ini");
                new IniFile(path).Write("System", "1");
                // A second write keeps the keys already in the file.
                new IniFile(path).Write("13", "5");

                IniFile ini = new IniFile(path);
                Assert.Equal("1", ini.Read("System"));
                Assert.Equal("5", ini.Read("13"));
                Assert.True(ini.KeyExists("13"));
                Assert.False(ini.KeyExists("14"));
                Assert.Equal("", ini.Read("14"));

                IniFile missing = new IniFile(Path.Combine(dir, "missing.ini"));
                Assert.Equal("", missing.Read("System"));
                Assert.False(missing.KeyExists("System"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
