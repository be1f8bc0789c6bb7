using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc;

namespace Cyvofen.FMSCStudio.MainWindow
{
    /// <summary>
    /// Keeps the recently opened project files, newest first, in the five entries RecentFile1 to
    /// RecentFile5 of the application configuration. Empty entries are skipped when reading.
    /// </summary>
    public class RecentFileManager : IRecentFileManager
    {
        private static readonly string[] _Keys =
        {
            kID.ApplicationConfigSettingsKeys.RecentFile1,
            kID.ApplicationConfigSettingsKeys.RecentFile2,
            kID.ApplicationConfigSettingsKeys.RecentFile3,
            kID.ApplicationConfigSettingsKeys.RecentFile4,
            kID.ApplicationConfigSettingsKeys.RecentFile5
        };

        private readonly IApplicationConfig _Config;
        private readonly List<string> _Entries = new List<string>();

        public RecentFileManager(IApplicationConfig config)
        {
            if (config == null)
                throw new ArgumentNullException("config");

            _Config = config;
            foreach (string key in _Keys)
            {
                Entry entry = _Config.Entrys.Find(e => e.Key == key);
                if (entry != null && !string.IsNullOrEmpty(entry.Value))
                    _Entries.Add(entry.Value);
            }
        }

        /// <summary>
        /// Puts the file at the top; an entry for the same file (case-insensitive) moves up instead
        /// of being repeated, and the oldest entry drops out beyond five.
        /// </summary>
        public void AddEntry(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return;

            _Entries.RemoveAll(f => string.Equals(f, filePath, StringComparison.OrdinalIgnoreCase));
            _Entries.Insert(0, filePath);
            if (_Entries.Count > _Keys.Length)
                _Entries.RemoveRange(_Keys.Length, _Entries.Count - _Keys.Length);
        }

        public void AddAndSaveEntry(string filePath)
        {
            AddEntry(filePath);
            SaveEntries();
        }

        public string GetEntry(int index)
        {
            return _Entries[index];
        }

        public void RemoveEntry(int index)
        {
            _Entries.RemoveAt(index);
        }

        public List<string> GetList()
        {
            return _Entries.ToList();
        }

        /// <summary>
        /// Writes all five entries (unused ones empty), adding missing keys, and saves the
        /// configuration.
        /// </summary>
        public void SaveEntries()
        {
            for (int i = 0; i < _Keys.Length; i++)
            {
                string value = i < _Entries.Count ? _Entries[i] : string.Empty;
                Entry entry = _Config.Entrys.Find(e => e.Key == _Keys[i]);
                if (entry == null)
                    _Config.Entrys.Add(new Entry(_Keys[i], value));
                else
                    entry.Value = value;
            }
            _Config.Save();
        }
    }
}
