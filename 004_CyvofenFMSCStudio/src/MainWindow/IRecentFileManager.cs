/*
 * Manages an index-addressed list of recent file paths, with separate calls to add an entry and to
 * persist the list, and one call that does both.
 */
using System.Collections.Generic;
using System.Windows;

namespace Cyvofen.FMSCStudio.MainWindow
{
    public interface IRecentFileManager
    {
        void AddEntry(string filePath);
        void AddAndSaveEntry(string filePath);
        string GetEntry(int index);
        void RemoveEntry(int index);
        List<string> GetList();
        void SaveEntries();
    }
}
