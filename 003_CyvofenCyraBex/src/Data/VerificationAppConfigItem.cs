/*
 * Holds one app configuration entry, made up of an address, a value and a separate verification
 * value, together with its binding to another table row. The class has no constructor of its own,
 * so every property starts at its default until a caller sets it. The static names give the
 * entry's table and columns. The iDataItem members are stubs: Equals returns false and the update
 * helpers return null.
 */
#region usings
using System;
using System.Collections.ObjectModel;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
#endregion

namespace Cyvofen.CyraBex.Data
{
    public class VerificationAppConfigItem : IAppConfigItem
    {
        public static readonly string Table_Name = "AppConfigItem";
        public static readonly string Column_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Column_BindIndex = "BIND_INDEX";
        public static readonly string Column_Address = "ADDRESS";
        public static readonly string Column_Value = "VALUE";
        public static readonly string Column_Index = "RowIndex";

        #region interface IAppConfigItem

        public int Address { get; set; }
        /// <summary>
        /// Value and VerificationValue are independent unsigned slots that both start at 0; setting
        /// one leaves the other unchanged.
        /// </summary>
        public UInt32 Value { get; set; }
        public UInt32 VerificationValue { get; set; }
        #endregion
        #region interface iBindItem

        public event Action<object> Event_BindTableNameChanged;

        public event Action<object> Event_BindIndexChanged;

        /// <summary>
        /// BindIndex and BindTableName are plain auto-properties, and assigning them does not raise
        /// either change event.
        /// </summary>
        public int BindIndex { get; set; }

        public string BindTableName { get; set; }
        #endregion
        #region interface iDataItem

        public IUpdateResult UpdateHelperPre_All()
        {
            return null;
        }

        public IUpdateResult UpdateHelperPre_This()
        {
            return null;
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            return null;
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            return null;
        }

        public void GetHelper()
        {
        }

        public IProjectCore Project { get; set; }

        public bool AutoUpdate { get; set; }

        /// <summary>
        /// Nothing in this class assigns Items, so it stays null.
        /// </summary>
        public ObservableCollection<IDataItemElement> Items { get; private set; }

        public string TableName { get; set; }

        public int Index { get; set; }

        public bool ToDelete { get; set; }

        /// <summary>
        /// Returns false for any argument, including this same instance.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            return false;
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
        }

        #endregion
    }
}
