/*
 * Reads and writes single values of an ini file, such as Settings.ini beside the program, which
 * holds the chosen device system and the device number remaps. Every call reads the file anew,
 * and Write rewrites it whole, so the file's other keys are kept.
 */
using QuizBowlMatch.Serialization;

namespace QuizBowlMatch.Utilities
{
    class IniFile
    {
        private const string Section = "QuizBowlMatch";

        private string mPath;

        public IniFile(string path)
        {
            mPath = path;
        }

        /// <summary>
        /// Empty text when the key or the file is missing.
        /// </summary>
        public string Read(string key)
        {
            KeyValueFile file = KeyValueFile.Read(mPath);
            if (file == null)
                return "";
            return file.GetString(Section, key, "");
        }

        public bool KeyExists(string key)
        {
            KeyValueFile file = KeyValueFile.Read(mPath);
            return file != null && file.Get(Section, key) != null;
        }

        /// <summary>
        /// Creates the file when it does not exist yet.
        /// </summary>
        public void Write(string key, string value)
        {
            KeyValueFile file = KeyValueFile.Read(mPath) ?? new KeyValueFile();
            file.Set(Section, key, value);
            file.Write(mPath);
        }
    }
}
