using System;
using System.Collections.Generic;
using System.IO;

namespace Pelrevan.CONEXPSD
{
    /// <summary>
    /// A plain INI file: "[section]" lines, each followed by the "key=value" lines of that section.
    /// Section and key names match without regard to case.
    /// </summary>
    public class IniFile
    {
        private List<IniSection> m_sections = new List<IniSection>();

        public class IniSection
        {
            private List<IniKey> m_keys = new List<IniKey>();

            internal IniSection(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            internal List<IniKey> Keys
            {
                get { return m_keys; }
            }

            /// <summary>
            /// Returns the key of that name, added first when the section lacks it.
            /// </summary>
            public IniKey AddKey(string keyName)
            {
                IniKey key = GetKey(keyName);
                if (key == null)
                {
                    key = new IniKey(keyName);
                    m_keys.Add(key);
                }
                return key;
            }

            internal IniKey GetKey(string keyName)
            {
                return m_keys.Find(k => String.Equals(k.Name, keyName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public class IniKey
        {
            internal IniKey(string name)
            {
                Name = name;
                Value = String.Empty;
            }

            public string Name { get; private set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Replaces the content with the sections and keys of the file; lines before the first
        /// section and lines without '=' are skipped.
        /// </summary>
        public void Load(string fileName)
        {
            m_sections.Clear();
            IniSection section = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                int index = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = AddSection(line.Substring(1, line.Length - 2).Trim());
                }
                else if (section != null && index > 0)
                {
                    section.AddKey(line.Substring(0, index).Trim()).Value = line.Substring(index + 1).Trim();
                }
            }
        }

        public void Save(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                foreach (IniSection section in m_sections)
                {
                    writer.WriteLine("[" + section.Name + "]");
                    foreach (IniKey key in section.Keys)
                    {
                        writer.WriteLine(key.Name + "=" + key.Value);
                    }
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Returns the section of that name, added first when the file lacks it.
        /// </summary>
        public IniSection AddSection(string sectionName)
        {
            IniSection section = GetSection(sectionName);
            if (section == null)
            {
                section = new IniSection(sectionName);
                m_sections.Add(section);
            }
            return section;
        }

        public void RemoveSection(string sectionName)
        {
            m_sections.RemoveAll(s => String.Equals(s.Name, sectionName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The key's value, or an empty string when the section or the key is absent.
        /// </summary>
        public string GetKeyValue(string sectionName, string keyName)
        {
            IniSection section = GetSection(sectionName);
            IniKey key = section == null ? null : section.GetKey(keyName);
            return key == null ? String.Empty : key.Value;
        }

        public void SetKeyValue(string sectionName, string keyName, string value)
        {
            AddSection(sectionName).AddKey(keyName).Value = value;
        }

        private IniSection GetSection(string sectionName)
        {
            return m_sections.Find(s => String.Equals(s.Name, sectionName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
