/*
 * Holds device history entries, readable as an array and extended one entry at a time.
 */
namespace Cyvofen.Fmsc.Modules.History
{
    public interface IHistoryModule : Core.Interfaces.IModul
    {
        iHistoryEntry[] Entries { get; }

        void Add(iHistoryEntry newEntry);
    }
}
