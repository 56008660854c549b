/*
 * Holds an INI file in memory as ordered sections of ordered key=value pairs, filled by Load and
 * written back by Save in that order. AddSection and AddKey return the entry with that exact,
 * case-sensitive name or append a new one, so names stay unique, and SetKeyValue chains them to
 * create whatever is missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DISM_Tool
{
    // DISM_Tool.ini: [SECTION] and key=value lines
    public class IniFile
    {
        private readonly List<IniSection> m_sections = new List<IniSection>();

        public class IniSection
        {
            internal readonly List<IniKey> Keys = new List<IniKey>();

            internal IniSection(string name)
            {
                Name = name;
            }

            public string Name { get; }

            // The key of that name, added when missing
            public IniKey AddKey(string name)
            {
                IniKey key = Keys.FirstOrDefault(k => k.Name == name);
                if (key == null)
                {
                    key = new IniKey(name);
                    Keys.Add(key);
                }
                return key;
            }
        }

        public class IniKey
        {
            internal IniKey(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public string Value { get; set; } = "";
        }

        // The section of that name, added when missing
        public IniSection AddSection(string name)
        {
            IniSection section = m_sections.FirstOrDefault(s => s.Name == name);
            if (section == null)
            {
                section = new IniSection(name);
                m_sections.Add(section);
            }
            return section;
        }

        public void Load(string path, bool merge)
        {
            // Without merge the file replaces everything; with merge existing sections stay and
            // keys read from the file overwrite same-named ones.
            if (!merge)
                m_sections.Clear();
            // Lines before the first [header] and lines without = are skipped.
            IniSection section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    section = AddSection(line.Substring(1, line.Length - 2));
                else if (section != null && line.Contains("="))
                    section.AddKey(line.Substring(0, line.IndexOf('=')).Trim()).Value = line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public void Save(string path)
        {
            var lines = new List<string>();
            foreach (IniSection section in m_sections)
            {
                lines.Add("[" + section.Name + "]");
                lines.AddRange(section.Keys.Select(k => k.Name + "=" + k.Value));
                lines.Add("");
            }
            File.WriteAllLines(path, lines);
        }

        public void SetKeyValue(string section, string key, string value)
        {
            AddSection(section).AddKey(key).Value = value;
        }

        // null when there is no such key
        public string GetKeyValue(string section, string key)
        {
            // Also null when the section is missing; a key that exists but is blank gives the
            // empty string.
            return m_sections.FirstOrDefault(s => s.Name == section)?.Keys.FirstOrDefault(k => k.Name == key)?.Value;
        }
    }
}
