using System;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.InitData
{
    /// <summary>
    /// Basis der InitData-Items (IDM_...): ein DataItem, das über BIND_TABLE_NAME und BIND_INDEX an
    /// ein anderes Item gebunden ist und seinen Inhalt als Bytes für den Controller liefert.
    /// </summary>
    public abstract class IDM_BindItem : DataItem, iBindItem
    {
        #region Con/Destructor

        /// <summary>
        /// Erzeugt ein neues BindItem mit BindIndex 0 und leerem BindTableName
        /// </summary>
        protected IDM_BindItem() : base()
        {
            _ItemBindIndex = new DataItemElement(ColumnName_BindIndex, 0);
            _ItemBindTableName = new DataItemElement(ColumnName_BindTableName, "");
            _pItemsList.Add(_ItemBindIndex);
            _pItemsList.Add(_ItemBindTableName);
            setBindEvents();
        }

        /// <summary>
        /// Erzeugt ein BindItem aus den Spalten einer Datenzeile; BIND_INDEX und BIND_TABLE_NAME
        /// müssen darunter sein, sonst wird eine FE_ErrorException geworfen.
        /// </summary>
        /// <param name="initElements">liste an Dataitemelementen</param>
        /// <param name="correspondingProject">assoziertes Projekt</param>
        protected IDM_BindItem(DataItemElement[] initElements, Project correspondingProject)
            : base(initElements, correspondingProject)
        {
            foreach (IDataItemElement element in _pItemsList)
            {
                if (element.Name == ColumnName_BindIndex) _ItemBindIndex = element;
                else if (element.Name == ColumnName_BindTableName) _ItemBindTableName = element;
            }

            if (_ItemBindIndex == null || _ItemBindTableName == null)
                throw new FE_ErrorException(new Error(_EC, 1, 1));
            setBindEvents();
        }
        #endregion

        #region Events

        public event Action<object> Event_BindIndexChanged;

        public event Action<object> Event_BindTableNameChanged;

        private void setBindEvents()
        {
            _ItemBindIndex.Event_ValueChanged += handler_BindIndexChanged;
            _ItemBindTableName.Event_ValueChanged += handler_BindTableNameChanged;
        }

        private void handler_BindIndexChanged(object sender)
        {
            if (Event_BindIndexChanged != null)
                Event_BindIndexChanged(this);
        }

        private void handler_BindTableNameChanged(object sender)
        {
            if (Event_BindTableNameChanged != null)
                Event_BindTableNameChanged(this);
        }
        #endregion

        #region Props

        /// <summary>
        /// Index des Items, an das dieses gebunden ist
        /// </summary>
        public int BindIndex
        {
            get { return (int)_ItemBindIndex.Value; }
            set { _ItemBindIndex.Value = value; }
        }

        /// <summary>
        /// Tabelle des Items, an das dieses gebunden ist
        /// </summary>
        public string BindTableName
        {
            get { return (string)_ItemBindTableName.Value; }
            set { _ItemBindTableName.Value = value; }
        }
        #endregion

        /// <summary>
        /// Liefert den Inhalt des Items als Bytes, wie sie an den Controller gesendet werden.
        /// </summary>
        public abstract byte[] GetRawData();

        #region Fields

        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 91);

        protected IDataItemElement _ItemBindIndex = null;

        protected IDataItemElement _ItemBindTableName = null;

        public static readonly string ColumnName_Index = iDataItem_statics.ColumnName_Index;

        public static readonly string ColumnName_BindIndex = BindItem.ColumnName_BindIndex;

        public static readonly string ColumnName_BindTableName = BindItem.ColumnName_BindTableName;
        #endregion
    }
}
