/*
 * Represents one image table row as a data item with five elements: a bind table name, a bind
 * index, a string id, a WPF Image and an is_IO flag. The parameterless constructor creates them
 * with defaults. The loading constructor lets the base class take the passed elements and then
 * points the fields at the matching entries of _pItemsList by column name. The properties read and
 * write each element's Value directly, with no verification value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class ImageTableItem : DataItem
    {
        /// <summary>
        /// These fields refer to entries of _pItemsList, so a property write changes the element
        /// the base class holds.
        /// </summary>
        protected DataItemElement _ItemBindTableName;
        protected DataItemElement _ItemBindIndex;

        protected DataItemElement _ItemId;
        protected DataItemElement _ItemImage;
        protected DataItemElement _ItemIsIO;

        /// <summary>
        /// The two bind column names are public and use the same strings as the BindItemTest
        /// helpers.
        /// </summary>
        public static readonly string ColumnName_BindTableName = "BIND_TABLE_NAME";
        public static readonly string ColumnName_BindIndex = "BIND_INDEX";
        private static readonly string _ColumnName_Id = "ID";
        private static readonly string _ColumnName_Image = "IMAGE";
        private static readonly string _ColumnName_Is_IO = "is_IO";

        #region Constructors

        public ImageTableItem() : base()
        {
            _ItemBindTableName = new DataItemElement(ColumnName_BindTableName, string.Empty);
            _ItemBindIndex = new DataItemElement(ColumnName_BindIndex, 0);
            _ItemId = new DataItemElement(_ColumnName_Id, string.Empty);
            // The image starts as null, which the Image getter returns as null, since casting null
            // to a reference type succeeds.
            _ItemImage = new DataItemElement(_ColumnName_Image, null);
            _ItemIsIO = new DataItemElement(_ColumnName_Is_IO, false);

            _pItemsList.Add(_ItemBindTableName);
            _pItemsList.Add(_ItemBindIndex);
            _pItemsList.Add(_ItemId);
            _pItemsList.Add(_ItemImage);
            _pItemsList.Add(_ItemIsIO);
        }
        /// <summary>
        /// Unlike AppConfigItem, found elements are kept in place rather than swapped for new ones;
        /// the foreach casts every list entry to DataItemElement.
        /// </summary>
        public ImageTableItem(DataItemElement[] initElements, Project correspondingProject)
            : base(initElements, correspondingProject)
        {
            foreach (DataItemElement element in this._pItemsList)
            {
                if (element.Name == ColumnName_BindTableName)
                {
                    this._ItemBindTableName = element;
                }
                else if (element.Name == ColumnName_BindIndex)
                {
                    this._ItemBindIndex = element;
                }
                else if (element.Name == _ColumnName_Id)
                {
                    this._ItemId = element;
                }
                else if (element.Name == _ColumnName_Image)
                {
                    this._ItemImage = element;
                }
                else if (element.Name == _ColumnName_Is_IO)
                {
                    this._ItemIsIO = element;
                }
                // The loop stops once all five are set; a column name repeated before that point
                // overrides the previous match.
                if (this._ItemBindTableName != null && this._ItemBindIndex != null && this._ItemId != null && this._ItemImage != null && this._ItemIsIO != null)
                {
                    break;
                }
            }
            // Any column absent from the loaded elements leaves its field null and ends
            // construction with NotImplementedException.
            if (this._ItemBindTableName == null || this._ItemBindIndex == null || this._ItemId == null || this._ItemImage == null || this._ItemIsIO == null)
            {
                throw new NotImplementedException();
            }
        }

        #endregion Constructors

        #region Properties
        public string BindTableName
        {
            get
            {
                return (string)this._ItemBindTableName.Value;
            }
            set
            {
                this._ItemBindTableName.Value = value;
            }
        }
        /// <summary>
        /// The int getter here and the bool getter of Is_IO unbox, so loaded values must already be
        /// of exactly those types.
        /// </summary>
        public int BindIndex
        {
            get
            {
                return (int)this._ItemBindIndex.Value;
            }
            set
            {
                this._ItemBindIndex.Value = value;
            }
        }

        public string Id
        {
            get
            {
                return (string)this._ItemId.Value;
            }
            set
            {
                this._ItemId.Value = value;
            }
        }

        public Image Image
        {
            get
            {
                return (Image)_ItemImage.Value;
            }
            set
            {
                _ItemImage.Value = value;
            }
        }
        public bool Is_IO
        {
            get
            {
                return (bool)_ItemIsIO.Value;
            }
            set
            {
                _ItemIsIO.Value = value;
            }
        }
        #endregion Properties
    }
}
