using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Passive module entry whose Id and Index are set by the caller; the parameterless constructor
    /// leaves them null and 0.
    /// </summary>
    public class VerificationPassiveApp : VerificationDataItem, IPassiveAppModule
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

        /// <summary>
        /// The PassiveModules table holds no call position; it is kept on the item only.
        /// </summary>
        public int CallPosition { get; set; }

        public event Action<object> EventStatusChanged;

        /// <summary>
        /// The verification database keeps no status and no texts of its items.
        /// </summary>
        public iStatus Status
        {
            get { throw new NotSupportedException(); }
        }

        public List<iPassivePort> Ports
        {
            get { return Project.GetCore.PassivePort.ByBinding(TableName, Index); }
        }

        public List<iPassiveText> Texts
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Ports are read from the database on each access, so there is nothing to refresh.
        /// </summary>
        public void RefreshPorts()
        {
        }

        public IBaseIdObject GetBase()
        {
            return Project.GetCore.BaseObject.ById(Id);
        }

        #endregion Definition of Properties

        #region Definitions of Methods

        #region Methods of iDataItem

        public int Index { get; set; }

        #endregion Methods of iDataItem

        #endregion Definitions of Methods

        #endregion Interface Implementation

        #region iDataItem Member (the shared members come from VerificationDataItem)

        public IProjectCore Project { get; set; }

        public string TableName { get; set; } = Table_Name;

        #endregion iDataItem Member
    }
}
