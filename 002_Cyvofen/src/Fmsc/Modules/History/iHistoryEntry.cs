using System;

namespace Cyvofen.Fmsc.Modules.History
{
    /// <summary>
    /// Eintrag der Historie eines Gerätes
    /// </summary>
    public interface iHistoryEntry
    {
        string ProjectName { get; }
        DateTime DateTime { get; }
        byte[] Hash { get; }
        /// <summary>
        /// Equals is part of the interface, so implementations define when two entries are equal.
        /// </summary>
        bool Equals(object obj);
    }
}
