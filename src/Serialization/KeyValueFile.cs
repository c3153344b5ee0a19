/*
 * Reads and writes the plain text files that hold the settings, the match state and the rosters:
 * a line "[Name]" starts a section and each "Key=Value" line below it holds one value. Sections
 * and keys keep the order in which they were first added, and their names match without regard
 * to case. Numbers are written in the invariant culture and switches as True or False. Reading
 * is lenient, so a file edited by hand still loads: blank lines, lines without '=', lines before
 * the first section and unknown names are skipped, the last of two equal keys wins, and a value
 * that is missing or does not parse leaves the caller's current value in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace QuizBowlMatch.Serialization
{
    internal sealed class KeyValueFile
    {
        private readonly OrderedDictionary<string, OrderedDictionary<string, string>> mSections =
            new OrderedDictionary<string, OrderedDictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns null when the file does not exist. The key is the text before the first '=',
        /// trimmed; the value is everything after it, unchanged. A byte order mark and both \r\n
        /// and \n line ends are accepted.
        /// </summary>
        public static KeyValueFile Read(string path)
        {
            if (!File.Exists(path))
                return null;

            KeyValueFile file = new KeyValueFile();
            OrderedDictionary<string, string> section = null;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    section = file.GetSection(trimmed.Substring(1, trimmed.Length - 2).Trim());
                    continue;
                }
                int equals = line.IndexOf('=');
                if (section == null || equals < 0)
                    continue;
                section[line.Substring(0, equals).Trim()] = line.Substring(equals + 1);
            }
            return file;
        }

        /// <summary>
        /// Writes UTF-8 without a byte order mark; IO errors reach the caller.
        /// </summary>
        public void Write(string path)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, OrderedDictionary<string, string>> section in mSections)
            {
                text.AppendLine("[" + section.Key + "]");
                foreach (KeyValuePair<string, string> pair in section.Value)
                    text.AppendLine(pair.Key + "=" + pair.Value);
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        public bool HasSection(string section)
        {
            return mSections.ContainsKey(section);
        }

        /// <summary>
        /// Null when the section or the key is absent.
        /// </summary>
        public string Get(string section, string key)
        {
            OrderedDictionary<string, string> values;
            string value;
            if (mSections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
                return value;
            return null;
        }

        public string GetString(string section, string key, string current)
        {
            return Get(section, key) ?? current;
        }

        public int GetInt(string section, string key, int current)
        {
            int value;
            if (int.TryParse(Get(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return current;
        }

        /// <summary>
        /// Accepts True and False in any case.
        /// </summary>
        public bool GetBool(string section, string key, bool current)
        {
            bool value;
            if (bool.TryParse(Get(section, key), out value))
                return value;
            return current;
        }

        /// <summary>
        /// Adds the key, or replaces its value in place. Line breaks in the value become spaces so
        /// that the value stays on one line.
        /// </summary>
        public void Set(string section, string key, string value)
        {
            GetSection(section)[key] = value.Replace('\r', ' ').Replace('\n', ' ');
        }

        public void Set(string section, string key, int value)
        {
            Set(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Set(string section, string key, bool value)
        {
            Set(section, key, value ? "True" : "False");
        }

        /// <summary>
        /// Returns the named section, adding it at the end when it does not exist yet.
        /// </summary>
        private OrderedDictionary<string, string> GetSection(string section)
        {
            OrderedDictionary<string, string> values;
            if (!mSections.TryGetValue(section, out values))
            {
                values = new OrderedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                mSections.Add(section, values);
            }
            return values;
        }
    }
}
