// Stand-in for the Mentalis IniReader class (Win32 private-profile calls, not to be had here).
// Only the members the suite calls; the parsing and writing is handed on to the ini-parser
// package. Sections and keys are found without regard to case, a missing file reads as empty,
// and every call re-reads or re-writes the file under one lock, so the check threads of the
// engine can write the status file at the same time. A file is parsed again only when it has
// changed on disk since it was last read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IniParser.Model;
using IniParser.Parser;

namespace Org.Mentalis.Files
{
    public class IniReader
    {
        private static readonly object FileLock = new object();
        private static readonly Dictionary<string, KeyValuePair<DateTime, IniData>> Parsed = new Dictionary<string, KeyValuePair<DateTime, IniData>>();
        private readonly string m_Filename;

        public IniReader(string file)
        {
            m_Filename = Path.DirectorySeparatorChar == '\\' ? file : file.Replace('\\', Path.DirectorySeparatorChar);
        }

        private IniData Load()
        {
            IniDataParser parser = new IniDataParser();
            parser.Configuration.CaseInsensitive = true;
            parser.Configuration.CommentString = "\u0001";
            parser.Configuration.AllowDuplicateKeys = true;
            parser.Configuration.OverrideDuplicateKeys = true;
            parser.Configuration.AllowDuplicateSections = true;
            parser.Configuration.SkipInvalidLines = true;
            parser.Configuration.AssigmentSpacer = string.Empty;
            FileInfo file = new FileInfo(m_Filename);
            if (!file.Exists)
                return new IniDataCaseInsensitive { Configuration = parser.Configuration };
            KeyValuePair<DateTime, IniData> parsed;
            if (Parsed.TryGetValue(file.FullName, out parsed) && parsed.Key == file.LastWriteTimeUtc)
                return parsed.Value;
            IniData data = parser.Parse(File.ReadAllText(m_Filename));
            Parsed[file.FullName] = new KeyValuePair<DateTime, IniData>(file.LastWriteTimeUtc, data);
            return data;
        }

        private void Save(IniData data)
        {
            string full = Path.GetFullPath(m_Filename);
            Parsed.Remove(full);
            string dir = Path.GetDirectoryName(Path.GetFullPath(m_Filename));
            Directory.CreateDirectory(dir);
            string temp = m_Filename + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(temp, data.ToString());
            if (File.Exists(m_Filename))
                File.Replace(temp, m_Filename, null);
            else
                File.Move(temp, m_Filename);
            Parsed[full] = new KeyValuePair<DateTime, IniData>(File.GetLastWriteTimeUtc(full), data);
        }

        public string ReadString(string section, string key, string defVal)
        {
            lock (FileLock)
            {
                IniData data = Load();
                if (!data.Sections.ContainsSection(section) || !data[section].ContainsKey(key))
                    return defVal;
                return data[section][key];
            }
        }

        public string ReadString(string section, string key)
        {
            return ReadString(section, key, string.Empty);
        }

        public int ReadInteger(string section, string key, int defVal)
        {
            int value;
            return int.TryParse(ReadString(section, key, defVal.ToString()), out value) ? value : defVal;
        }

        public bool ReadBoolean(string section, string key, bool defVal)
        {
            bool value;
            return bool.TryParse(ReadString(section, key, defVal.ToString()), out value) ? value : defVal;
        }

        /// <summary>A null value deletes the key, as the Win32 call does.</summary>
        public bool Write(string section, string key, string value)
        {
            lock (FileLock)
            {
                IniData data = Load();
                if (value == null)
                {
                    if (data.Sections.ContainsSection(section))
                        data[section].RemoveKey(key);
                }
                else
                {
                    data.Sections.AddSection(section);
                    data[section][key] = value;
                }
                Save(data);
                return true;
            }
        }

        public bool Write(string section, string key, int value)
        {
            return Write(section, key, value.ToString());
        }

        public bool Write(string section, string key, bool value)
        {
            return Write(section, key, value.ToString());
        }

        public bool DeleteKey(string section, string key)
        {
            return Write(section, key, null);
        }

        public bool DeleteSection(string section)
        {
            lock (FileLock)
            {
                IniData data = Load();
                data.Sections.RemoveSection(section);
                Save(data);
                return true;
            }
        }

        public ArrayList GetSectionNames()
        {
            lock (FileLock)
            {
                ArrayList names = new ArrayList();
                foreach (SectionData section in Load().Sections)
                    names.Add(section.SectionName);
                return names;
            }
        }
    }
}
