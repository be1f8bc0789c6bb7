/*
 * Wraps one row of the active port table as a read-only port tied to a project. The reader
 * constructor chains to the parameterless one, then copies the row's index, ID, bind table name
 * and bind index, and keeps the project core. Connected data is resolved through that project on
 * every read. ActiveConnectors asks the connector getter for this port, Owner resolves the passive
 * port by BindIndex, and IsCombination compares the bound base table name with the
 * passive-combinations table name. Index, BindIndex, BindTableName and TableName ignore writes.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.CyraBex.VerificationProject.Get;

namespace Cyvofen.CyraBex.Data
{
    public class VerificationActivePort : iActivePort
    {
        #region Schnittstelle

        public static readonly string Table_Name = "ActivePorts";
        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_Id = "ID";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";

        IProjectCore _Prj;
        int _BindIndex;
        int _Index;
        /// <summary>
        /// Initialised to an empty string, so an instance built without a reader returns "" from
        /// BindTableName rather than null.
        /// </summary>
        public string _BindTableName = "";
        private string _Id = "";

        /// <summary>
        /// Leaves _Prj null and the indexes at 0. ActiveConnectors, Owner and IsCombination
        /// dereference _Prj and therefore need the reader constructor.
        /// </summary>
        public VerificationActivePort()
            : base()
        {
        }

        public VerificationActivePort(SQLiteDataReader reader, IProjectCore prj)
            : this()
        {
            // The reader must be on a row. A NULL in ID or BIND_TABLE_NAME converts to an empty
            // string, while a NULL in either integer column throws InvalidCastException.
            this._Index = Convert.ToInt32(reader[Col_Name_Index]);
            this._Id = Convert.ToString(reader[Col_Name_Id]);
            this._BindTableName = Convert.ToString(reader[Col_Name_BindTableName]);
            this._BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
            this._Prj = prj;
        }

        public List<iActiveConnector> ActiveConnectors
        {
            get
            {
                // A new lookup runs on each read and passes this port, so the list reflects the
                // project's current connectors rather than a stored copy.
                return this._Prj.GetCore.ActiveConnector.OfActivePort(this);
            }
        }

        public string Id { get { return _Id; } }

        #endregion
        #region interface iBindItem
        public int BindIndex { get { return _BindIndex; } set { } }
        #endregion
        #region interface iHasActiveTexts
        public List<iActiveText> ActiveTexts { get; private set; }
        #endregion
        #region iAcitvePort
        public event Action<object> Event_BindIndexChanged;

        public bool ReRouteAtMove { get; set; }

        public event Action<object> Event_StatusChanged;

        public event Action<object> EventStatusChanged;

        public iStatus Status { get; private set; }
        #endregion
        #region interface iImageItem

        public System.Windows.Media.Imaging.WriteableBitmap Image { get; set; }

        public bool NeedsImageRebuild { get; set; }

        #endregion
        #region interface iSizeItem
        public int Height { get; set; }
        public int Width { get; set; }
        #endregion
        #region interface iPositionItem
        public int X { get; set; }
        public int Y { get; set; }
        public GridPoint Position { get; set; }
        #endregion
        #region interface iDataItem
        public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }
        public bool AutoUpdate { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get; private set; }

        public string TableName
        {
            // Always reports the class's own table name, whatever is assigned.
            get { return Table_Name; }
            set { }
        }

        /// <summary>
        /// Writes are ignored, so Index stays the RowIndex value read from the row.
        /// </summary>
        public int Index { get { return _Index; } set { } }

        public bool ToDelete { get; set; }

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

        public string BindTableName { get { return _BindTableName; } set { } }

        public event Action<object> Event_BindTableNameChanged;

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

        public void handler_StatusItem_StatusChanged(object sender)
        {
        }

        public int Bounds_Height { get; set; }

        public void handler_ActivePort_BoundsHeightChanged(object sender)
        {
        }

        public int Bounds_Width { get; set; }

        public void handler_ActivePort_BoundsWidthChanged(object sender)
        {
        }

        public int Bounds_X { get; set; }

        public void handler_ActivePort_BoundsXChanged(object sender)
        {
        }

        public int Bounds_Y { get; set; }

        public void handler_ActivePort_BoundsYChanged(object sender)
        {
        }

        /// <summary>
        /// Always true, and writes are discarded; AppConfigCompleted below behaves the same way.
        /// </summary>
        public bool RequirementsCompleted { get { return true; } set { } }

        public void handler_ActivePort_RequirementsCompletedChanged(object sender)
        {
        }
        #endregion
        #region interface iActivePort

        public bool IsCombination
        {
            get
            {
                // The project maps this port's bind table and bind index to a base table name. The
                // == comparison is ordinal and case-sensitive, so only an exact match with the
                // passive-combinations name counts as a combination.
                string BindedBaseTableName = this._Prj.GetBindedBaseTableName(this.BindTableName, this.BindIndex);
                return BindedBaseTableName == VerificationGetActivePort.PassiveCombinations_TableName;
            }
        }

        public bool DebugActive { get; set; }

        public bool ChangeOnlyOwnStatus { get; set; }

        public bool AppConfigCompleted { get { return true; } set { } }

        public iBaseImage OverlayAppConfig { get; set; }

        public iPassivePort Owner
        {
            get
            {
                // BindIndex is treated as the index of a passive port and resolved on each read.
                return this._Prj.GetCore.PassivePort.ByIndex(this.BindIndex);
            }
        }

        #endregion
    }
}
