using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Passive combination record holding only its name. Table_Name is the value that
    /// VerificationPassivePort.Owner compares against to resolve a combination owner.
    /// </summary>
    internal class VerificationPassiveCombination : IPassiveCombination
    {
        public static readonly string Table_Name = "PassiveCombinations";
        public static readonly string Col_Name_Index = "RowIndex";
        public static string Col_Name_Name = "NAME";

        #region Definition of Public Property

        public string Name { get; set; }

        #endregion Definition of Public Property

        #region Interface Implementation

        #region Events of iStatusItem

        /// <summary>
        /// Declared for the interface. Nothing in this class raises it.
        /// </summary>
        public event Action<object> EventStatusChanged;

        #endregion Events of iStatusItem

        #endregion Interface Implementation
    }
}
