using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.ApplicationConfiguration;

namespace Cyvofen.FMSCStudio.MainWindow
{
    /// <summary>
    /// The last opened project files, newest first, kept in the application configuration under
    /// RecentFile1 to RecentFile5.
    /// </summary>
    public class RecentFileManager : IRecentFileManager
    {
        private const int MaxEntries = 5;
        private readonly List<string> _Files = new List<string>();

        public RecentFileManager()
        {
            for (int i = 1; i <= MaxEntries; i++)
            {
                Entry entry = ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "RecentFile" + i);
                if (entry != null && !string.IsNullOrWhiteSpace(entry.Value))
                    _Files.Add(entry.Value);
            }
        }

        /// <summary>
        /// A file already in the list moves to the top; the oldest entry drops out.
        /// </summary>
        public void AddEntry(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return;
            _Files.RemoveAll(f => string.Equals(f, filePath, System.StringComparison.OrdinalIgnoreCase));
            _Files.Insert(0, filePath);
            if (_Files.Count > MaxEntries)
                _Files.RemoveAt(MaxEntries);
        }

        public void AddAndSaveEntry(string filePath)
        {
            AddEntry(filePath);
            SaveEntries();
        }

        public string GetEntry(int index)
        {
            return _Files[index];
        }

        public void RemoveEntry(int index)
        {
            _Files.RemoveAt(index);
        }

        public List<string> GetList()
        {
            return _Files.ToList();
        }

        public void SaveEntries()
        {
            for (int i = 1; i <= MaxEntries; i++)
            {
                string value = i <= _Files.Count ? _Files[i - 1] : string.Empty;
                Entry entry = ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "RecentFile" + i);
                if (entry == null)
                    ApplicationConfig.Instanz.Entrys.Add(new Entry("RecentFile" + i, value));
                else
                    entry.Value = value;
            }
            ApplicationConfig.Instanz.Save();
        }
    }
}
