using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Passive module entry whose Id and Index are set by the caller; the parameterless constructor
    /// leaves them null and 0.
    /// </summary>
    public class VerificationPassiveApp : IPassiveAppModule
    {
        /// <summary>
        /// Not readonly, so the table name can be changed at runtime.
        /// </summary>
        public static string Table_Name = "PassiveModules";

        public VerificationPassiveApp() { }

        #region Interface Implementation

        #region Definition of Properties

        #region Properties of iId_Item

        public string Id { get; set; }

        #endregion Properties of iId_Item

        #endregion Definition of Properties

        #region Definitions of Methods

        #region Methods of iDataItem

        public int Index { get; set; }

        #endregion Methods of iDataItem

        #endregion Definitions of Methods

        #endregion Interface Implementation
    }
}
