using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Passive combination record holding only its name. Table_Name is the value that
    /// VerificationPassivePort.Owner compares against to resolve a combination owner.
    /// </summary>
    internal class VerificationPassiveCombination : VerificationDataItem, IPassiveCombination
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

        public string Id { get; set; }

        /// <summary>
        /// The PassiveCombinations table holds no call position; it is kept on the item only.
        /// </summary>
        public int CallPosition { get; set; }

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

        #endregion Interface Implementation

        #region iDataItem Member (the shared members come from VerificationDataItem)

        public IProjectCore Project { get; set; }

        public string TableName { get; set; } = Table_Name;

        public int Index { get; set; }

        #endregion iDataItem Member
    }
}
