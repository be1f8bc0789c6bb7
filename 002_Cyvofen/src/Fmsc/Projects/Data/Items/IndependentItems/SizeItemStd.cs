using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Stellt den Standard Size Item Datentyp zur Verfügung.
    /// Dieses Item hält Breite und Höhe; Gegenstück zu PositionItemStd.
    /// </summary>
    public class SizeItemStd : ISizeItem
    {
        #region Private Member
        private IDataItemElement _DataItemElementWidth;
        private IDataItemElement _DataItemElementHeight;

        /// <summary>
        /// Error numbers as in PositionItemStd, method 1: 1 for a null collection, 2 for a missing
        /// column on load, 3 for an existing column on create.
        /// </summary>
        ErrorConfig _Ec = new ErrorConfig(errStream, "CallaTia", 145);

        #endregion Private Member

        /// <summary>
        /// Modus zum erstellen des Items.
        /// </summary>
        public enum EConstructorMode
        {
            /// <summary>
            /// Erstellt ein neuen Item.
            /// </summary>
            NewItem,
            /// <summary>
            /// Läd ein bestehendes Items.
            /// </summary>
            LoadItem
        }

        /// <summary>
        /// Konstruktor zum erstellen/laden des SizeItems.
        /// </summary>
        /// <param name="itemsCollection">Die Sammlung das das Item enhalten soll/die geladen wird.</param>
        /// <param name="mode">Modus mit welchem das Item erstellt werden soll.</param>
        public SizeItemStd(ObservableCollection<IDataItemElement> itemsCollection, EConstructorMode mode)
        {
            if (itemsCollection == null)
            {
                throw new FE_NullPointerException(new Error(_Ec, 1, 1));
            }

            switch (mode)
            {
                case EConstructorMode.NewItem:
                    if (getColumn(itemsCollection, ColumnNameWidth) != null ||
                        getColumn(itemsCollection, ColumnNameHeight) != null)
                    {
                        throw new FE_ErrorException(new Error(_Ec, 3, 1));
                    }

                    _DataItemElementWidth = new DataItemElement(ColumnNameWidth, 0);
                    _DataItemElementHeight = new DataItemElement(ColumnNameHeight, 0);

                    itemsCollection.Add(_DataItemElementWidth);
                    itemsCollection.Add(_DataItemElementHeight);
                    break;
                case EConstructorMode.LoadItem:
                    _DataItemElementWidth = getColumn(itemsCollection, ColumnNameWidth);
                    _DataItemElementHeight = getColumn(itemsCollection, ColumnNameHeight);

                    if (_DataItemElementWidth == null || _DataItemElementHeight == null)
                    {
                        throw new FE_ErrorException(new Error(_Ec, 2, 1));
                    }
                    break;
                default:
                    break;
            }
        }

        #region Properties
        /// <summary>
        /// Die Breite
        /// </summary>
        public int Width
        {
            get { return (int)_DataItemElementWidth.Value; }
            set { _DataItemElementWidth.Value = value; }
        }

        /// <summary>
        /// Die Höhe
        /// </summary>
        public int Height
        {
            get { return (int)_DataItemElementHeight.Value; }
            set { _DataItemElementHeight.Value = value; }
        }
        #endregion Properties

        private IDataItemElement getColumn(ObservableCollection<IDataItemElement> itemsCollection, string columnName)
        {
            foreach (var item in itemsCollection)
            {
                if (item.Name == columnName)
                {
                    return item;
                }
            }
            return null;
        }

        static Stream errStream = Assembly.GetExecutingAssembly().
            GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        public static readonly string ColumnNameWidth = SizeItem.ColumnName_Width;
        public static readonly string ColumnNameHeight = SizeItem.ColumnName_Height;
    }
}
