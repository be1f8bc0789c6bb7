/*
 * Defines a row-like record whose fields live as named elements in one observable list, plus a
 * chain of abstract subclasses that each add and locate their own elements: status, bind target,
 * X/Y position, height/width and an image. Each class has two constructor paths. The parameterless
 * one creates default elements and appends them. The other takes a prepared element array, lets
 * the base copy it into the list, then searches the list for the elements it needs and throws if
 * any is absent. Typed properties read and write through the found elements by casting Value. With
 * AutoUpdate on, the item listens to its bound project's value-changed event and copies pushed
 * values into matching unchanged elements.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Reflection;
using System.IO;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class DataItem : iDataItem
    {
        #region Variables

        #region proteced
        /// <summary>
        /// Bound project. It is set by the array constructor or the Project setter, and it is the
        /// source of value-changed events while AutoUpdate is on.
        /// </summary>
        protected iProject _GebundenesProject;

        /// <summary>
        /// All elements of the item in insertion order. Subclasses append their own elements here
        /// or find them here, and Items exposes this same collection.
        /// </summary>
        protected ObservableCollection<IDataItemElement> _pItemsList;

        protected string _pTableName;

        /// <summary>
        /// The element named by iDataItem_statics.ColumnName_Index; the Index property reads and
        /// writes its Value.
        /// </summary>
        protected IDataItemElement _Index;
        #endregion

        #region private
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Field initializers run before any constructor body, so this ErrorConfig already exists
        /// when the constructors build errors from it. Every instance builds its own ErrorConfig
        /// from the one static stream.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 90);
        #endregion

        #region private && protected
        /// <summary>
        /// True while the item is subscribed to the bound project's EventValueChanged. The setter
        /// refuses true while no project is bound.
        /// </summary>
        private bool _AutoUpdate;
        #endregion

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Creates an unbound item whose list holds only an index element with value 0. Subclass
        /// default constructors append their elements after it.
        /// </summary>
        public DataItem()
        {
            _pItemsList = new ObservableCollection<IDataItemElement>();
            _Index = new DataItemElement(iDataItem_statics.ColumnName_Index, (object)0);
            try
            {
                _pItemsList.Add(_Index);
            }
            catch { throw new FE_ErrorException(new Error(_EC, 1, 2)); }
        }

        /// <summary>
        /// Copies the given elements into the list in order and stores the project without
        /// subscribing, since AutoUpdate starts false. Throws when the array is null or holds no
        /// element named as the index column. If several elements share that name, the last one
        /// becomes the index element, because the loop never stops early.
        /// </summary>
        public DataItem(IDataItemElement[] initElements, iProject correspondingProject)
        {
            _pItemsList = new ObservableCollection<IDataItemElement>();
            _GebundenesProject = correspondingProject;
            if (initElements != null)
            {
                foreach (IDataItemElement elem in initElements)
                {
                    _pItemsList.Add(elem);
                    if (elem.Name == iDataItem_statics.ColumnName_Index)
                    {
                        _Index = elem;
                    }
                }
                if (_Index == null)
                {
                    throw new FE_NullPointerException(new Error(_EC, 1, 3));
                }
            }
            else { throw new FE_NullPointerException(new Error(_EC, 2, 3)); }
        }
        #endregion

        #region Properties

        #region public
        /// <summary>
        /// The base hooks of the update sequence do no work and each returns a new UpdateResult;
        /// subclasses override the hooks they need.
        /// </summary>
        public virtual Core.Interfaces.IUpdateResult UpdateHelperPre_All()
        {
            return new UpdateResult();
        }

        public virtual Core.Interfaces.IUpdateResult UpdateHelperPre_This()
        {
            return new UpdateResult(); ;
        }
        public virtual Core.Interfaces.IUpdateResult UpdateHelperPost_This(Core.Interfaces.IUpdateResult myResult, Core.Interfaces.IUpdateResult mergedResult)
        {
            return new UpdateResult();
        }

        public virtual Core.Interfaces.IUpdateResult UpdateHelperPost_All(Core.Interfaces.IUpdateResult mergedResult)
        {
            return new UpdateResult();
        }

        /// <summary>
        /// Empty hook for subclasses to override.
        /// </summary>
        public virtual void GetHelper()
        { }


        /// <summary>
        /// The getter exposes the bound iProject. The setter rebinds, and when AutoUpdate is on it
        /// moves the value-changed subscription from the old project to the new one, so events from
        /// the old project stop reaching this item.
        /// </summary>
        public IProjectCore Project
        {
            get
            {
                return _GebundenesProject;
            }
            set
            {
                // Assigning the current project does nothing; null unbinds it.
                if (!Object.Equals(value, _GebundenesProject))
                {
                    // A project that is not an iProject becomes null here, which unbinds as well.
                    iProject gebundenesProject = value as iProject;
                    // Unsubscribe from the old project before replacing it. A delegate built from
                    // the same instance method and target matches the one added earlier, so the
                    // removal finds it.
                    if (_AutoUpdate && _GebundenesProject != null)
                    {
                        _GebundenesProject.EventValueChanged -= new DelegateValueChanged(handler_ProjectDataItem_ValueChanged);
                        _GebundenesProject = gebundenesProject;
                        if (_GebundenesProject != null)
                            _GebundenesProject.EventValueChanged += new DelegateValueChanged(handler_ProjectDataItem_ValueChanged);
                    }
                    else if (_AutoUpdate && _GebundenesProject == null)
                    {
                        // There is no old subscription to remove here; subscribe only if the new
                        // value is an iProject.
                        _GebundenesProject = gebundenesProject;
                        if (_GebundenesProject != null)
                            _GebundenesProject.EventValueChanged += new DelegateValueChanged(handler_ProjectDataItem_ValueChanged);
                    }
                    else if (!_AutoUpdate)
                    {
                        // Without AutoUpdate no handler is attached, so only the reference
                        // changes.
                        _GebundenesProject = gebundenesProject;
                    }
                }
            }
        }

        /// <summary>
        /// Turning this on requires a bound project. Each set to true adds the handler to the
        /// project's event, and each set to false removes it.
        /// </summary>
        public bool AutoUpdate
        {
            get
            {
                return _AutoUpdate;
            }
            set
            {
                if (value && _GebundenesProject == null)
                    throw new FE_NullPointerException(new Error(_EC, 1, 1));

                _AutoUpdate = value;
                if (_GebundenesProject != null && _AutoUpdate)
                    _GebundenesProject.EventValueChanged += new DelegateValueChanged(handler_ProjectDataItem_ValueChanged);
                else if (_GebundenesProject != null && !_AutoUpdate)
                    _GebundenesProject.EventValueChanged -= new DelegateValueChanged(handler_ProjectDataItem_ValueChanged);
            }
        }

        public ObservableCollection<IDataItemElement> Items
        {
            get
            {
                return _pItemsList;
            }
        }
        #endregion

        #region protected
        protected virtual void setEvents()
        {
        }

        /// <summary>
        /// Only clears the AutoUpdate flag, and only when a project is bound; the finalizer calls
        /// it.
        /// </summary>
        protected virtual void deleteEvents()
        {
            if (_GebundenesProject != null && _AutoUpdate)
                _AutoUpdate = false;
        }
        #endregion
        #endregion

        #region Methoden
        ~DataItem()
        {
            deleteEvents();
        }
        #endregion

        #region iDataItem

        public string TableName
        {
            get
            {
                return _pTableName;
            }
            set
            {
                _pTableName = value;
            }
        }

        /// <summary>
        /// The getter unboxes the index element's Value to int, so a value stored as another
        /// numeric type fails the cast. Any exception is caught: the getter then returns 0, and the
        /// setter returns without error.
        /// </summary>
        public int Index
        {
            get
            {
                try
                {
                    return (int)_Index.Value;
                }
                catch { new FE_ErrorException(new Error(_EC, 1, 4)); return 0; }
            }
            set
            {
                try
                {
                    _Index.Value = value;
                }
                catch { new FE_ErrorException(new Error(_EC, 2, 4)); }
            }
        }

        #region boolTimestampToDelete
        /// <summary>
        /// Plain flag with no change event. The setter writes only when the value differs, which
        /// ends in the same state as a direct write.
        /// </summary>
        private bool _ToDelete;

        public bool ToDelete
        {
            get
            {
                return _ToDelete;
            }
            set
            {
                if (_ToDelete != value)
                {
                    _ToDelete = value;
                }
            }
        }
        #endregion

        #region Equals
        /// <summary>
        /// Identity is the pair Index and TableName. Two distinct objects with TableName "T" and
        /// Index 5 compare equal, and null compares unequal.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            if (!object.Equals(Item, null) && Index == Item.Index && TableName == Item.TableName)
                return true;
            return false;
        }

        /// <summary>
        /// A null argument goes to object.Equals, which compares references and so yields false.
        /// Another DataItem is compared through the Index-and-TableName overload, which the cast
        /// selects as the iDataItem parameter.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return base.Equals(obj);
            else if (obj is DataItem)
                return this.Equals((DataItem)obj);
            else
                return false;
        }

        /// <summary>
        /// Both null gives true and exactly one null gives false; otherwise the result is Equals,
        /// i.e. Index and TableName.
        /// </summary>
        public static bool operator ==(DataItem Item1, DataItem Item2)
        {
            if (!object.Equals(Item1, null) && !object.Equals(Item2, null))
            {
                if (Item1.Equals(Item2))
                    return true;
                else
                    return false;
            }
            else
                if (object.Equals(Item1, Item2))
                    return true;
            return false;
        }

        /// <summary>
        /// Exact negation of the == operator for every combination of null and non-null operands.
        /// </summary>
        public static bool operator !=(DataItem Item1, DataItem Item2)
        {
            if (!object.Equals(Item1, null) && !object.Equals(Item2, null))
            {
                if (Item1.Equals(Item2))
                    return false;
                else
                    return true;
            }
            else
                if (object.Equals(Item1, Item2))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Handler attached to the bound project's EventValueChanged while AutoUpdate is on. It
        /// acts only when the event's table name and index match this item. It then copies the
        /// value into the first element with the given column name that is not locally changed, so
        /// elements that are already changed keep their edits. Each element is cast to
        /// DataItemElement during the loop, and exceptions propagate to the event raiser.
        /// </summary>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, Object value)
        {
            if (TableName == tablename && Index == index)
            {
                try
                {
                    foreach (DataItemElement elem in Items)
                    {
                        if (elem.Name == columname && !elem.IsChanged)
                        {
                            // InitialValue is set first so the element's baseline matches the
                            // pushed value.
                            elem.InitialValue = value;
                            elem.Value = value;
                            // Reset after assigning Value so the pushed value counts as unchanged
                            // and a later event can overwrite it again.
                            elem.IsChanged = false;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds a STATUS element, wraps its value in an iStatus and keeps that wrapper in step with the
    /// element. EventStatusChanged is raised whenever the element reports a change.
    /// </summary>
    public abstract class StatusItem : DataItem, iStatusItem
    {
        #region events
        public event Action<object> EventStatusChanged;

        /// <summary>
        /// Always passes this item as the argument, not the sender it receives.
        /// </summary>
        private void OnEvent_StatusChanged(object sender)
        {
            if (EventStatusChanged != null)
                EventStatusChanged(this);
        }
        #endregion

        #region Variablen
        public static readonly string ColumnName_Status = "STATUS";
        protected IDataItemElement _ItemStatus;
        protected iStatus _Status;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Detaches the status handler from the status element when the item is finalized.
        /// </summary>
        ~StatusItem()
        {
            if (_ItemStatus != null)
                _ItemStatus.Event_ValueChanged -= handler_StatusItem_StatusChanged;
        }

        /// <summary>
        /// Default path: the status element starts as an empty string and is appended after the
        /// index element that the base constructor created.
        /// </summary>
        public StatusItem()
            : base()
        {
            _ItemStatus = new DataItemElement(ColumnName_Status, "");
            _Status = new Status(_ItemStatus);
            _ItemStatus.Event_ValueChanged += handler_StatusItem_StatusChanged;
            _pItemsList.Add(_ItemStatus);
        }

        /// <summary>
        /// Takes the STATUS element from the list the base constructor filled, subscribes to it and
        /// wraps it; throws when none exists.
        /// </summary>
        public StatusItem(IDataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject)
        {
            foreach (IDataItemElement elem in _pItemsList)
            {
                if (elem.Name == ColumnName_Status)
                {
                    _ItemStatus = elem;
                    _ItemStatus.Event_ValueChanged += handler_StatusItem_StatusChanged;
                    _Status = new Status(elem);
                }
                // Stops at the first match, so any later duplicate STATUS element is ignored.
                if (_ItemStatus != null)
                    break;
            }
            if (_ItemStatus == null)
                throw new NotImplementedException("Status DataItemElement nicht gefunden");
        }
        #endregion

        #region Properties
        public iStatus Status
        {
            get
            {
                return _Status;
            }
        }
        #endregion

        #region EventMethoden
        /// <summary>
        /// Rebuilds the Status wrapper when its string form no longer equals the element's value,
        /// for example after the element changes from "" to another string. It then notifies
        /// listeners even when nothing was rebuilt.
        /// </summary>
        private void handler_StatusItem_StatusChanged(object sender)
        {
            String status = _Status.ToString();
            if (!status.Equals(_ItemStatus.Value))
            {
                _Status = new Status(_ItemStatus);
            }
            OnEvent_StatusChanged(sender);
        }
        #endregion
    }

    /// <summary>
    /// Adds two elements naming another table and a row index in it. Both are created as instances
    /// of the element type the caller passes, which needs a constructor taking a name and a value
    /// and must implement IDataItemElement.
    /// </summary>
    public abstract class BindItem : StatusItem, iBindItem
    {
        #region Variablen
        public static readonly string ColumnName_BindTableName = "BIND_TABLE_NAME";
        public static readonly string ColumnName_BindIndex = "BIND_INDEX";

        protected IDataItemElement _ItemBindTableName;
        protected IDataItemElement _ItemBindIndex;
        #endregion

        #region Konstruktoren
        public BindItem(Type dataType)
            : base()
        {
            // Created by reflection. Activator.CreateInstance throws if no constructor fits the
            // arguments. If the type does not implement IDataItemElement, the as-cast yields null
            // and the check below throws.
            _ItemBindIndex = Activator.CreateInstance(dataType, new object[] { ColumnName_BindIndex, 0 }) as IDataItemElement;
            _ItemBindTableName = Activator.CreateInstance(dataType, new object[] { ColumnName_BindTableName, "" }) as IDataItemElement;
            if (_ItemBindTableName == null || _ItemBindIndex == null)
                throw new NotImplementedException("BindTableName und/oder BindIndex DataItemElement nicht vorhanden");
            // Appended after the status element, table name first, then index.
            _pItemsList.Add(_ItemBindTableName);
            _pItemsList.Add(_ItemBindIndex);
        }

        /// <summary>
        /// Finds the existing bind elements in the list, removes them and re-creates them as the
        /// given element type with the same values. Both therefore end up at the end of the list,
        /// index first, then table name. Throws when either is missing or cannot be re-created.
        /// </summary>
        public BindItem(DataItemElement[] initElements, iProject correspondingProject,Type dataType)
            : base(initElements, correspondingProject)
        {
            IDataItemElement itemBindTableName = null;
            IDataItemElement itemBindIndex = null;

            // Every element in the list is cast to DataItemElement during the search.
            foreach (DataItemElement elem in _pItemsList)
            {
                if (elem.Name == ColumnName_BindTableName)
                    itemBindTableName = elem;
                else if (elem.Name == ColumnName_BindIndex)
                    itemBindIndex = elem;
                if (itemBindTableName != null && itemBindIndex != null)
                    break;
            }

            if (itemBindTableName != null && itemBindIndex != null)
            {
                _pItemsList.Remove(itemBindIndex);
                _pItemsList.Remove(itemBindTableName);

                _ItemBindIndex = Activator.CreateInstance(dataType, new object[] { ColumnName_BindIndex, itemBindIndex.Value }) as IDataItemElement;
                _ItemBindTableName = Activator.CreateInstance(dataType, new object[] { ColumnName_BindTableName, itemBindTableName.Value }) as IDataItemElement;
                
                if (_ItemBindIndex != null && _ItemBindTableName != null)
                {
                    _pItemsList.Add(_ItemBindIndex);
                    _pItemsList.Add(_ItemBindTableName);
                }
            }

            if (_ItemBindTableName == null || _ItemBindIndex == null)
                throw new NotImplementedException("BindTableName und/oder BindIndex DataItemElement nicht vorhanden");
        }
        #endregion

        #region Properties
        /// <summary>
        /// When the element also implements IVerificationValue, the setter writes VerificationValue
        /// before Value. The getter casts Value to string, just as BindIndex's getter unboxes it to
        /// int.
        /// </summary>
        public virtual string BindTableName
        {
            get
            {
                return (String)_ItemBindTableName.Value;
            }
            set
            {
                if (_ItemBindTableName is IVerificationValue)
                    ((IVerificationValue)_ItemBindTableName).VerificationValue = value;
                _ItemBindTableName.Value = value;
            }
        }

        public virtual int BindIndex
        {
            get
            {
                return (int)_ItemBindIndex.Value;
            }
            set
            {
                if (_ItemBindIndex is IVerificationValue)
                    ((IVerificationValue)_ItemBindIndex).VerificationValue = value;
                _ItemBindIndex.Value = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds X and Y elements, both 0 by default, and exposes them singly or together as a
    /// GridPoint.
    /// </summary>
    public abstract class PositionItem : BindItem, iPositionItem
    {
        #region Variables
        public static readonly string ColumnName_X = "X";
        public static readonly string ColumnName_Y = "Y";

        protected DataItemElement _pItemX;
        protected DataItemElement _pItemY;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// X and Y are appended after the bind elements.
        /// </summary>
        public PositionItem(Type dataType) : base(dataType)
        {
            _pItemX = new DataItemElement(ColumnName_X, 0);
            _pItemY = new DataItemElement(ColumnName_Y, 0);
            _pItemsList.Add(_pItemX);
            _pItemsList.Add(_pItemY);
        }

        /// <summary>
        /// Looks up X and Y in the list and throws when either is missing; the loop stops once both
        /// are found.
        /// </summary>
        public PositionItem(DataItemElement[] initElements, iProject correspondingProject, Type dataType)
            : base(initElements, correspondingProject, dataType)
        {
            foreach (DataItemElement elem in _pItemsList)
            {
                if (elem.Name == ColumnName_X)
                    _pItemX = elem;
                else if (elem.Name == ColumnName_Y)
                    _pItemY = elem;
                if (_pItemX != null && _pItemY != null)
                    break;
            }
            if (_pItemX == null || _pItemY == null)
            { throw new NotImplementedException(); }
        }
        #endregion

        #region Properties
        public int X
        {
            get
            {
                return (int)_pItemX.Value;
            }
            set
            {
                _pItemX.Value = value;
            }
        }

        public int Y
        {
            get
            {
                return (int)_pItemY.Value;
            }
            set
            {
                _pItemY.Value = value;
            }
        }

        /// <summary>
        /// Setting Position writes X, then Y, as two separate element writes.
        /// </summary>
        public Core.Graphic.GridPoint Position
        {
            get
            {
                return new Core.Graphic.GridPoint((int)_pItemX.Value, (int)_pItemY.Value);
            }
            set
            {
                _pItemX.Value = value.X;
                _pItemY.Value = value.Y;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds HEIGHT and WIDTH elements, both 0 by default, and exposes them singly or together as a
    /// GridSize.
    /// </summary>
    public abstract class SizeItem : PositionItem, iSizeItem
    {
        #region Variables
        public static readonly string ColumnName_Height = "HEIGHT";
        public static readonly string ColumnName_Width = "WIDTH";

        protected DataItemElement _ItemHeight;
        protected DataItemElement _ItemWidth;
        #endregion

        #region Konstruktoren
        public SizeItem(Type dataType) : base(dataType)
        {
            _ItemHeight = new DataItemElement(ColumnName_Height, 0);
            _ItemWidth = new DataItemElement(ColumnName_Width, 0);
            _pItemsList.Add(_ItemHeight);
            _pItemsList.Add(_ItemWidth);
        }

        public SizeItem(DataItemElement[] initElements, iProject correspondingProject, Type dataType)
            : base(initElements, correspondingProject, dataType)
        {
            foreach (DataItemElement elem in _pItemsList)
            {
                if (elem.Name == ColumnName_Height)
                    _ItemHeight = elem;
                else if (elem.Name == ColumnName_Width)
                    _ItemWidth = elem;
                if (_ItemHeight != null && _ItemWidth != null)
                    break;
            }
            if (_ItemHeight == null || _ItemWidth == null)
            { throw new NotImplementedException(); }
        }
        #endregion

        #region Properties
        public int Height
        {
            get
            {
                return (int)_ItemHeight.Value;
            }
            set
            {
                _ItemHeight.Value = value;
            }
        }

        public int Width
        {
            get
            {
                return (int)_ItemWidth.Value;
            }
            set
            {
                _ItemWidth.Value = value;
            }
        }

        public Core.Graphic.GridSize Size
        {
            get
            {
                // GridSize takes width first, then height, the reverse of the order in which the
                // elements are appended.
                return new Core.Graphic.GridSize((int)_ItemWidth.Value, (int)_ItemHeight.Value);
            }
            set
            {
                _ItemWidth.Value = value.Width;
                _ItemHeight.Value = value.Height;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds an IMAGE_ROW element that holds a WriteableBitmap.
    /// </summary>
    public abstract class ImageItem : SizeItem, iImageItem
    {
        #region Variables
        public static readonly string ColumnName_ImageRow = "IMAGE_ROW";

        protected DataItemElement _ItemImage;
        #endregion

        #region Konstruktoren
        public ImageItem(Type dataType) : base(dataType)
        {
            // The default image is a 1x1 pixel Bgr32 bitmap at 96 dpi, so Image is not null on a
            // new item.
            _ItemImage = new DataItemElement(ColumnName_ImageRow, new System.Windows.Media.Imaging.WriteableBitmap(1, 1, 96, 96, System.Windows.Media.PixelFormats.Bgr32, null));
            _pItemsList.Add(_ItemImage);
        }

        public ImageItem(DataItemElement[] initElements, iProject correspondingProject, Type dataType)
            : base(initElements, correspondingProject, dataType)
        {
            foreach (DataItemElement elem in _pItemsList)
            {
                if (elem.Name == ColumnName_ImageRow)
                    _ItemImage = elem;
                if (_ItemImage != null)
                    break;
            }
            if (_ItemImage == null)
            { throw new NotImplementedException(); }
        }
        #endregion

        #region Properties

        public System.Windows.Media.Imaging.WriteableBitmap Image
        {
            get
            {
                // A database null in the element maps to null; any other value is cast to
                // WriteableBitmap.
                if (_ItemImage.Value is DBNull)
                    return null;
                return (System.Windows.Media.Imaging.WriteableBitmap)_ItemImage.Value;
            }
            set
            {
                _ItemImage.Value = value;
            }
        }
        #endregion
    }
}
