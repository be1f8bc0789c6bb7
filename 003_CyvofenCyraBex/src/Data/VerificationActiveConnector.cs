/*
 * Represents one row of the active connector table as a largely read-only connector. The
 * constructor copies the row's index, ID, net, link, bind index and two integer flags into fields,
 * and it keeps the project get-core for later lookups. ForceConnect, Is_Source and HardwareType
 * look up the base object with this connector's ID on every read. When that lookup yields no base
 * connector, they fall back to false or the enum default. MyOwner resolves the owning active port
 * through BindIndex. The remaining interface members are plain auto-properties or stubs that do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;


namespace Cyvofen.CyraBex.Data
{
    public class VerificationActiveConnector : iActiveConnector
    {
        #region Schnittstelle
        public static readonly string Table_Name = "ActiveConnectors";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";
        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_Id = "ID";
        public static readonly string Col_Name_Net = "NET";
        public static readonly string Col_Name_ConnectorLink = "CONNECTOR_LINK";
        public static readonly string Col_Name_DataDirection = "DATA_DIRECTION";
        public static readonly string Col_Name_Inverted = "INVERTED";
        public static readonly string Col_Name_Connected = "CONNECTED";

        private IProjectGetCore _Get;
        private int _Index;
        private int _Net;
        private int _ConnectorLink;
        private string _ID;
        private bool _Inverted;
        private bool _Connected;
        private int _BindIndex;
        public VerificationActiveConnector(SQLiteDataReader reader, IProjectGetCore getCore)
        {
            // The reader must be positioned on a row. The index comes from the column named
            // RowIndex.
            _Index = Convert.ToInt32(reader[Col_Name_Index]);
            _ID = Convert.ToString(reader[Col_Name_Id]);
            _Net = Convert.ToInt32(reader[Col_Name_Net]);
            _ConnectorLink = Convert.ToInt32(reader[Col_Name_ConnectorLink]);
            // Any nonzero stored value counts as true, so both 1 and 2 give true and only 0 gives
            // false. The same rule applies to CONNECTED below.
            _Inverted = Convert.ToInt32(reader[Col_Name_Inverted]) == 0 ? false : true;
            _BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
            _Connected = Convert.ToInt32(reader[Col_Name_Connected]) == 0 ? false : true;
            // getCore must be non-null for ForceConnect, Is_Source, HardwareType and MyOwner,
            // because each of them dereferences it.
            _Get = getCore;
        }
        /// <summary>
        /// Each setter here discards its value, so these properties always report what the
        /// constructor read from the row.
        /// </summary>
        public int Index { get { return _Index; } set { } }
        public int Net { get { return _Net; } set { } }
        public int ConnectorLink { get { return _ConnectorLink; } set { } }
        public string Id { get { return _ID; } set { } }
        public bool Inverted { get { return _Inverted; } set { } }
        public bool Connected { get { return _Connected; } set { } }
        public bool ForceConnect
        {
            get
            {
                // The base object is fetched again on each read, so the result follows the current
                // base connector. When the lookup gives null or an object that is not an
                // iBaseConnector, the as cast yields null and the property returns false.
                iBaseConnector temp = this._Get.BaseObject.ById(this.Id) as iBaseConnector;
                if(temp != null) return temp.ForceConnect;
                return false;
            }
            set { }
        }
        public bool Is_Source
        {
            get 
            { 
                iBaseConnector temp = this._Get.BaseObject.ById(this.Id) as iBaseConnector; 
                // Only the Quelle direction gives true; every other direction, and a missing
                // connector, gives false.
                if(temp != null) return temp.DataDirection == BaseConnectorDataDirection.Quelle ? true : false;
                return false;
            }
        }
        public iActivePort MyOwner
        {
            get
            {
                // BindIndex is used as the index of the owning active port, and the port is looked
                // up afresh on each read.
                return this._Get.ActivePort.ByIndex(this.BindIndex);
            }
        }
        public ConnectorHardwareTyp HardwareType
        {
            get
            {
                iBaseConnector temp = this._Get.BaseObject.ById(this.Id) as iBaseConnector; 
                if(temp != null) return temp.HardwareType;
                // With no matching connector, the result is the enum's zero value.
                return default(ConnectorHardwareTyp);
            }
        }
        public event Action<bool> Event_SourceFlagChanged;
        public event Action<object> EventStatusChanged;

        #endregion
        #region interface iBindItem
        /// <summary>
        /// This is the value read from the BIND_INDEX column, and MyOwner uses it.
        /// </summary>
        public int BindIndex { get { return _BindIndex; }  set { } }

        #endregion
        #region interface iHasActiveTexts
        public List<iActiveText> ActiveTexts { get; private set; }
        #endregion
        #region interface iImageItem
        /// <summary>
        /// Address is fixed at -1, and assignments are discarded.
        /// </summary>
        public int Address { get { return -1; } set { } }
        public bool ReRouteAtMove { get; set; }
        /// <summary>
        /// This is a plain settable value. It is not loaded from the DATA_DIRECTION column, and it
        /// is separate from the direction that Is_Source reads from the base connector.
        /// </summary>
        public BaseConnectorDataDirection Data_Direction { get; set; }
        public string Data_Type { get; set; }
        public bool Has_Source { get; set; }
        public bool IsFlag { get; private set; }
        public bool SourceFlag { get; set; }
        public bool NeedRouting { get; set; }
        public string Io_Lay_Id { get; set; }
        public bool IsCombinationConnector { get; private set; }
        public bool IsCombinationInstanzConnector { get; private set; }
        public string Unit { get; set; }
        public string Value { get; set; }
        public System.Windows.Media.Imaging.WriteableBitmap Image { get; set; }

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
        #region interface iStatusItem
        /// <summary>
        /// Unlike BindIndex, this is not read from the row, so it stays null until a caller sets
        /// it.
        /// </summary>
        public string BindTableName { get; set; }
        public iStatus Status { get; private set; }
        #endregion
        #region interface iDataItem
        public IProjectCore Project { get; set; }
        public bool AutoUpdate { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get; private set; }
        public string TableName { get; set; }
        public bool ToDelete { get; set; }
        /// <summary>
        /// Every update helper returns null, so this item contributes no update result.
        /// </summary>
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
