/*
 * Wraps one output-coupling record from a device's init data as a view model. A generic data item
 * holds the stored columns, and typed two-way binding wrappers expose the id, text name, view
 * position, master output choice and four safety output flags. Either constructor fills the data
 * item's element collection: one uses defaults taken from a passive device, the other uses
 * elements loaded from a project. Each then builds the delete command and the read-back mirrors
 * and subscribes to every element. A later element change raises HasChanges, passes this object to
 * Project.Update and copies the stored master and safety output values back into the FromDataBase
 * mirrors. A nested NUnit fixture with small device and port stubs checks construction, error
 * codes, loading, change tracking and the delete event.
 */
using System;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs {
  using Cyvofen.Core.Interfaces;
  using OutputCoupling_Interface=Cyvofen.Core.Interfaces.IOutputCouplingElement;
  using Core.Interfaces.Enums;
  using System.Linq;
  using System.Windows.Input;
  using System.Collections.ObjectModel;
  using NUnit.Framework;
  using Cyvofen.Fmsc.Projects.Data;
  using Cyvofen.Fmsc.Projects.Data.Items;
  using Cyvofen.Fmsc.Projects.Data.Passive;
  using Cyvofen.Fmsc.Projects;
  using Cyvofen.Core.WPF_Binding;
  using DataItem_Tests = Cyvofen.Fmsc.Projects.Data.Items.iDataItem_Tests;
  using Errorhandling = Cyvofen.Core.Errorhandling;
  using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;

  /// <summary>
  /// Implementatation des iOutputCouplingElement for the ViewModel
  /// </summary>
  public class OutputCoupling_VM : OutputCoupling_Interface, iDataItem, iBindItem
  {
    #region Fields

    /// <summary>
    /// Static, so it is loaded once per type from the assembly's embedded resource of this name and
    /// shared by every instance; it feeds the error configuration below.
    /// </summary>
    private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

    /// <summary>
    /// Instance field initializer, so it is ready before either constructor body runs and can be
    /// used in their argument checks. The tests expect every error raised here to report class id
    /// 136, the number passed in here. In the Error calls below, the second argument is the error
    /// id and the third is the method id: 1 for the device constructor and 2 for the loading
    /// constructor.
    /// </summary>
    private Errorhandling.ErrorConfig _EC = new Errorhandling.ErrorConfig(errStream, "CallaTia", 136);

    /// <summary>
    /// Verification value for the bind index column; the BindIndex setter writes both its
    /// verification value and its value.
    /// </summary>
    private IVerificationValue _Item_BindIndex;
    /// <summary>
    /// Verification value for the bind table name column; it is handled the same way as the bind
    /// index.
    /// </summary>
    private IVerificationValue _Item_BindTableName;
    /// <summary>
    /// Element for the Id column; the class exposes it only through the read-only Id property.
    /// </summary>
    private IDataItemElement _Item_Id;
    /// <summary>
    /// Generic data item that owns the element collection, table name, index, project and update
    /// logic; most iDataItem and update members below forward to it.
    /// </summary>
    private iDataItem _MyDataItem;

    #endregion

    /*----------------------------------------------------------------------------------*/

    #region Static

    public static readonly string Table_Name = "DeviceInitDataOutputCouplingElement";

    /// <summary>
    /// Matches the signature of handler_OutputCouplingElement_HasChanges, so the tests can take
    /// that private handler as a delegate and ask each element whether it is subscribed.
    /// </summary>
    private delegate void voidSenderDelegate(object sender);

    /// <summary>
    /// Column names that identify each element by its Name. The loading constructor and the tests
    /// match incoming elements against these strings, so changing one changes which element fills
    /// which property.
    /// </summary>
    public struct OutputCouplingElement_statics
    {
      //Only for UpdateHandler:
      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_Id = "ID";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_TextName = "TEXT_NAME";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_ViewPosition = "VIEW_POSITION";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_SafetyOuput1 = "SAFETY_OUTPUT1";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_SafetyOuput2 = "SAFETY_OUTPUT2";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_SafetyOuput3 = "SAFETY_OUTPUT3";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_SafetyOuput4 = "SAFETY_OUTPUT4";

      /// <summary>
      /// For UpdateHandler only: The Name of the elements for the static initialization - identification of the correct element
      /// </summary>
      public static string ColumnName_MasterOutput = "MASTER_OUTPUT";
    }

    #endregion

    #region Loader DataBase

    /// <summary>
    /// Master output as read back from the project after an update. It is a separate value, seeded
    /// in createBindings and changed only by updateViewData, so edits to MasterOutput do not touch
    /// it directly.
    /// </summary>
    private TwoWayBindingValue<eOC_MasterOutputs> _MasterOutputFromDataBase;
    public TwoWayBindingValue<eOC_MasterOutputs> MasterOutputFromDataBase
    {
      get { return _MasterOutputFromDataBase; }
    }

    /// <summary>
    /// Read-back mirror of safety output 1; it follows the same lifecycle as the master output
    /// mirror, as do the other three safety mirrors.
    /// </summary>
    private TwoWayBindingValue<bool> _SafetyOutput1FromDataBase;
    public TwoWayBindingValue<bool> SafetyOutput1FromDataBase
    {
      get { return _SafetyOutput1FromDataBase; }
    }

    private TwoWayBindingValue<bool> _SafetyOutput2FromDataBase;
    public TwoWayBindingValue<bool> SafetyOutput2FromDataBase
    {
      get { return _SafetyOutput2FromDataBase; }
    }

    private TwoWayBindingValue<bool> _SafetyOutput3FromDataBase;
    public TwoWayBindingValue<bool> SafetyOutput3FromDataBase
    {
      get { return _SafetyOutput3FromDataBase; }
    }

    private TwoWayBindingValue<bool> _SafetyOutput4FromDataBase;
    public TwoWayBindingValue<bool> SafetyOutput4FromDataBase
    {
      get { return _SafetyOutput4FromDataBase; }
    }
    #endregion

    #region Event: HasChanges

    /// <summary>
    /// Backing delegate for Event_HasChanges; the custom accessors below read and replace it
    /// atomically.
    /// </summary>
    private event EventHandler_OutputCouplingElement_HasChanges _Event_HasChanges;

    /// <summary>
    /// Prüft, ob ein Handler mit derselben Methode bereits am Event HasChanges angemeldet ist.
    /// </summary>
    public bool IsEventHasChangesHandlerRegistered(System.Delegate prospectiveHandler)
    {
      // Both delegates must be non-null; a null backing field means no handler is attached, so the
      // answer is false.
      if (_Event_HasChanges != null && prospectiveHandler != null)
      {
        // Matches on MethodInfo alone and ignores the target, so the same method subscribed from a
        // different instance also counts as registered. Running Any through PLINQ does not change
        // its result.
        if (_Event_HasChanges.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method)))
        {
          return true;
        }
      }
      return false;
    }

    public event EventHandler_OutputCouplingElement_HasChanges Event_HasChanges
    {
      // Lock-free subscribe: read the current list, build the combined list and store it only if
      // the field still holds what was read. If another thread changed the field in between,
      // CompareExchange returns that other list and the loop retries with it.
      add
      {
        EventHandler_OutputCouplingElement_HasChanges handler;
        EventHandler_OutputCouplingElement_HasChanges initialHandler;
        do
        {
          initialHandler = _Event_HasChanges;
          // Delegate.Combine with a null first argument returns value alone, so the first
          // subscriber needs no special case.
          handler = (EventHandler_OutputCouplingElement_HasChanges)Delegate.Combine(initialHandler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref _Event_HasChanges, handler, initialHandler) != initialHandler);
      }
      // Same compare-and-retry loop as add. Delegate.Remove drops the last occurrence of value,
      // returns the list unchanged if value is absent, and returns null when the last handler
      // leaves.
      remove
      {
        EventHandler_OutputCouplingElement_HasChanges handler;
        EventHandler_OutputCouplingElement_HasChanges initialHandler;
        do
        {
          initialHandler = _Event_HasChanges;
          handler = (EventHandler_OutputCouplingElement_HasChanges)Delegate.Remove(initialHandler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref _Event_HasChanges, handler, initialHandler) != initialHandler);
      }
    }

    /// <summary>
    /// Attached to every element's Event_ValueChanged. The element that sent the change is not
    /// passed on; listeners receive this view model as the sender instead.
    /// </summary>
    private void handler_OutputCouplingElement_HasChanges(object sender)
    {
      // Listeners are told first, and then the project update and read-back run; with no listeners
      // only the update runs.
      if (_Event_HasChanges != null)
        _Event_HasChanges(this);
      // Runs on every element change, so each edit is passed to Project.Update and then refreshes
      // the five read-back mirrors.
      updateViewData();
    }

    #endregion

    #region Event: DeleteElement

    /// <summary>
    /// Created in createBindings, so it stays null until a constructor has called that method.
    /// </summary>
    private ICommand _DeleteCommand;
    public ICommand DeleteCommand
    {
      get { return _DeleteCommand; }
    }

    /// <summary>
    /// Backing delegate for Event_DeleteElement, replaced atomically by the accessors below.
    /// </summary>
    private event EventHandler_OutputCouplingElement_DeleteButtonClicked _Event_DeleteElement;

        public event EventHandler_OutputCouplingElement_DeleteButtonClicked Event_DeleteElement
    {
      // Same compare-and-retry subscribe as Event_HasChanges.
      add
      {
        EventHandler_OutputCouplingElement_DeleteButtonClicked handler;
        EventHandler_OutputCouplingElement_DeleteButtonClicked initialHandler;
        do
        {
          initialHandler = _Event_DeleteElement;
          handler = (EventHandler_OutputCouplingElement_DeleteButtonClicked)Delegate.Combine(initialHandler, value);
        }
        while (System.Threading.Interlocked.CompareExchange(ref _Event_DeleteElement, handler, initialHandler) != initialHandler);
      }
      // Written as an endless loop that returns once CompareExchange confirms the field still held
      // the list just read; otherwise it retries with the newer list, which gives the same effect
      // as the do-while form used in add.
      remove
      {
        do
        {
          EventHandler_OutputCouplingElement_DeleteButtonClicked initialHandler, handler;
          initialHandler = _Event_DeleteElement;
          handler = (EventHandler_OutputCouplingElement_DeleteButtonClicked)Delegate.Remove(initialHandler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _Event_DeleteElement, handler, initialHandler) == initialHandler)
            return;
        }
        while (true);
      }
    }

    /// <summary>
    /// Runs when DeleteCommand executes and raises Event_DeleteElement with this object as the
    /// sender; nothing happens when no handler is attached.
    /// </summary>
    private void commandDelete()
    {
      if (_Event_DeleteElement != null)
        _Event_DeleteElement(this);
    }

    /// <summary>
    /// Same method-only match as IsEventHasChangesHandlerRegistered, written as one expression; the
    /// &amp;&amp; chain stops before GetInvocationList when either delegate is null.
    /// </summary>
    public bool IsEventDeleteElementHandlerRegistered(System.Delegate prospectiveHandler)
    {
      return (_Event_DeleteElement != null && prospectiveHandler != null &&
               _Event_DeleteElement.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method)));
    }

    #endregion

    #region Event Handler

    /// <summary>
    /// Project value change notifications go straight to the wrapped data item; this class adds no
    /// handling of its own.
    /// </summary>
    public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
    {
      _MyDataItem.handler_ProjectDataItem_ValueChanged(sender, tablename, index, columname, value);
    }
    #endregion

    /*----------------------------------------------------------------------------------*/

    #region Constructors

    public OutputCoupling_VM(string id, iPassiveDevice passiveDevice)
    {
      // An id that is null or empty raises error 1, and a missing device raises error 2, both
      // under method id 1; the constructor test checks these codes.
      if (id == null || id == string.Empty)
      { throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 1)); }
      if (passiveDevice == null)
        { throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 2, 1)); }

      //Initiation from DataItem
      _MyDataItem = new DataItem();

      // The new item shares the device's project, which updateViewData later uses for Update and
      // for the read-back lookup.
      _MyDataItem.Project = passiveDevice.Project;
      // The bind columns start with the device's own index and table name. The binding tests check
      // that BindIndex and BindTableName equal the device's values, for example index 10 gives
      // BindIndex 10.
      _Item_BindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, passiveDevice.Index);
      // Items returns the wrapped data item's collection, so each Add in this constructor stores
      // the element in the data item.
      Items.Add(_Item_BindIndex);
      _Item_BindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, passiveDevice.TableName);
      Items.Add(_Item_BindTableName);
      // Id, view position and text name are plain elements, while the bind columns, master output
      // and safety outputs are verification values.
      _Item_Id = new DataItemElement(OutputCouplingElement_statics.ColumnName_Id, id);
      Items.Add(_Item_Id);
      // A new element starts at view position 0.
      _Item_ViewPosition = new DataItemElement(OutputCouplingElement_statics.ColumnName_ViewPosition, 0);
      Items.Add(_Item_ViewPosition);
      // Default master output for a new element; the tests expect Master_Safety_Output_1 right
      // after construction.
      eOC_MasterOutputs oUTPUT1INITIALVALUE = eOC_MasterOutputs.Master_Safety_Output_1;
      DataItemElementVerificationValue enumVV = new DataItemElementVerificationValue(OutputCouplingElement_statics.ColumnName_MasterOutput, oUTPUT1INITIALVALUE);
      // The enum wrapper and the stored element are the same verification value object, so writes
      // through MasterOutput land on the element whose Event_ValueChanged this class subscribes to
      // below.
      _MasterOutput = new TwoWayBindingEnumItem<eOC_MasterOutputs>(enumVV);
      Items.Add(enumVV);
      // Each safety output starts false, and its wrapper is built on the same object that goes
      // into Items.
      DataItemElementVerificationValue vvS1 = new DataItemElementVerificationValue(OutputCouplingElement_statics.ColumnName_SafetyOuput1, false);
      _SafetyOutput1 = new TwoWayBindingItem<bool>(vvS1);
      Items.Add(vvS1);
      DataItemElementVerificationValue vvS2 = new DataItemElementVerificationValue(OutputCouplingElement_statics.ColumnName_SafetyOuput2, false);
      _SafetyOutput2 = new TwoWayBindingItem<bool>(vvS2);
      Items.Add(vvS2);
      DataItemElementVerificationValue vvS3 = new DataItemElementVerificationValue(OutputCouplingElement_statics.ColumnName_SafetyOuput3, false);
      _SafetyOutput3 = new TwoWayBindingItem<bool>(vvS3);
      Items.Add(vvS3);
      DataItemElementVerificationValue vvS4 = new DataItemElementVerificationValue(OutputCouplingElement_statics.ColumnName_SafetyOuput4, false);
      _SafetyOutput4 = new TwoWayBindingItem<bool>(vvS4);
      Items.Add(vvS4);
      // The text name starts as an empty string, and its wrapper shares the stored element.
      DataItemElement elTextName = new DataItemElement(OutputCouplingElement_statics.ColumnName_TextName, "");
      _TextName = new TwoWayBindingItem<string>(elTextName);
      Items.Add(elTextName);

      // The table name is set after the elements; both constructors use the same Table_Name.
      TableName = Table_Name;

      // createBindings must run before updateViewData, because updateViewData writes into the
      // mirrors that createBindings creates; with the order swapped, the first mirror write would
      // dereference null.
      createBindings();
      // Only this constructor runs an initial update, so a new element is passed to Project.Update
      // once at creation.
      updateViewData();

      // Handlers are attached last, so none of the value writes above raise HasChanges. The
      // constructor test checks that every element in Items ends up subscribed.
      foreach (var item in Items)
      {
        item.Event_ValueChanged += handler_OutputCouplingElement_HasChanges;
      }
    }
    public OutputCoupling_VM(IDataItemElement[] initElements, iProject correspondingProject)
    {
      // A null element array raises error 1 and a null project raises error 2, both under method
      // id 2.
      if (initElements == null)
        { throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 2)); }
      if (correspondingProject == null)
        { throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 2, 2)); }

      //Initiation from DataItem
      _MyDataItem = new DataItem(initElements, correspondingProject);

      //Initiation Special
      foreach (var item in initElements)
      {
        // A verification value is built from each element's name and value, but only the special
        // fields below keep it; for the other columns it is dropped.
        IVerificationValue vv = new DataItemElementVerificationValue(item.Name, item.Value);
        // Set for the columns that are held as verification values, whose element in the data item
        // gets replaced after the name match.
        bool isSpecialField = false;

        // Names are compared with ordinal string equality. An element whose name matches none of
        // these branches, such as the index column, is left to the data item alone. If a name
        // appears twice, the later element sets the field.
        if (item.Name == BindItem.ColumnName_BindIndex)
        {
          _Item_BindIndex = vv; isSpecialField = true;
        }
        else if (item.Name == BindItem.ColumnName_BindTableName)
        {
          _Item_BindTableName = vv; isSpecialField = true;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_Id)
        {
          // Id, text name and view position use the incoming element itself rather than vv.
          _Item_Id = item;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_TextName)
        {
          // The text name wrapper binds directly to the incoming element.
          _TextName = new TwoWayBindingItem<string>(item);
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_ViewPosition)
        {
          _Item_ViewPosition = item;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_MasterOutput)
        {
          // Enum wrapper over vv; the loading test shows a stored Master_Safety_Output_3 reads
          // back unchanged.
          _MasterOutput = new TwoWayBindingEnumItem<eOC_MasterOutputs>(vv); isSpecialField = true;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput1)
        {
          _SafetyOutput1 = new TwoWayBindingItem<bool>(vv); isSpecialField = true;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput2)
        {
          _SafetyOutput2 = new TwoWayBindingItem<bool>(vv); isSpecialField = true;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput3)
        {
          _SafetyOutput3 = new TwoWayBindingItem<bool>(vv); isSpecialField = true;
        }
        else if (item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput4)
        {
          _SafetyOutput4 = new TwoWayBindingItem<bool>(vv); isSpecialField = true;
        }

        // Swapping the data item's element for vv makes the stored element and the bound wrapper
        // the same object, so edits through the properties change what the data item holds. If the
        // data item has no element of that name, nothing is swapped and the wrapper stays on vv
        // alone.
        if (isSpecialField)
        {
          var elem = _MyDataItem.Items.FirstOrDefault(i => i.Name == item.Name);
          if (elem != null)
          {
            // Remove and then Add moves the replacement to the end of the collection, so the
            // element order in Items can differ from the input order while the count stays the
            // same.
            _MyDataItem.Items.Remove(elem);
            _MyDataItem.Items.Add(vv);
          }
        }
      }
      // Every field that the properties read must have been found. A missing column, other than
      // the index column, which is not checked here, raises error 3 under method id 2 before any
      // binding or subscription is set up.
      if (_Item_BindIndex == null || _Item_BindTableName == null || _Item_Id == null || _TextName == null || _Item_ViewPosition == null
        || _MasterOutput == null || _SafetyOutput1 == null || _SafetyOutput2 == null || _SafetyOutput3 == null || _SafetyOutput4 == null)
      { throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 3, 2)); }

      // Set after loading, as in the first constructor.
      TableName = Table_Name;

      // Unlike the first constructor, there is no updateViewData call here, so loading does not
      // call Project.Update and the mirrors keep the loaded values until the first change.
      createBindings();

      // Same late subscription as the first constructor; it also covers the swapped-in
      // verification values, since they are now in Items.
      foreach (var item in Items)
      {
        item.Event_ValueChanged += handler_OutputCouplingElement_HasChanges;
      }
    }

    #endregion

    #region Helper-Methods

    /// <summary>
    /// Passes this element to the project, then reads the stored record back by Index. If the
    /// lookup returns null, the mirrors keep their previous values. It needs createBindings to have
    /// run and Project to be set.
    /// </summary>
    private void updateViewData()
    {
      Project.Update(this);

      // The lookup uses this item's current Index, which the wrapped data item holds.
      IOutputCouplingElement newData = Project.GetCore.DeviceInitDataOutputCouplingElement.ByIndex(Index);
      if (newData != null)
      {

        // Only the master and safety outputs are copied back; id, text name and view position have
        // no mirror.
        _MasterOutputFromDataBase.Value = newData.MasterOutput.Value;
        _SafetyOutput1FromDataBase.Value = newData.SafetyOutput1.Value;
        _SafetyOutput2FromDataBase.Value = newData.SafetyOutput2.Value;
        _SafetyOutput3FromDataBase.Value = newData.SafetyOutput3.Value;
        _SafetyOutput4FromDataBase.Value = newData.SafetyOutput4.Value;
      }
    }

    /// <summary>
    /// Builds the delete command and the five read-back mirrors. The master and safety output
    /// wrappers must exist first, because each mirror is seeded from their current value.
    /// </summary>
    private void createBindings()
    {
      // The command parameter is ignored; executing it with null, as the delete test does, raises
      // the delete event.
      _DeleteCommand = new RelayCommand(x => commandDelete());

      // Seeded with the current values, so the mirrors start out equal to the bound properties;
      // each mirror is its own value object.
      _MasterOutputFromDataBase = new TwoWayBindingValue<eOC_MasterOutputs>() { Value = _MasterOutput.Value };
      _SafetyOutput1FromDataBase = new TwoWayBindingValue<bool>() { Value = _SafetyOutput1.Value };
      _SafetyOutput2FromDataBase = new TwoWayBindingValue<bool>() { Value = _SafetyOutput2.Value };
      _SafetyOutput3FromDataBase = new TwoWayBindingValue<bool>() { Value = _SafetyOutput3.Value };
      _SafetyOutput4FromDataBase = new TwoWayBindingValue<bool>() { Value = _SafetyOutput4.Value };
    }

    #endregion

    /*----------------------------------------------------------------------------------*/

    #region InterfacePublicImplementations

    #region iOutputCoupling Implementation

    public string Id
    {
      // A direct cast, so the Id element must hold a string; a null value gives null.
      get { return (string)_Item_Id.Value; }
    }

    /// <summary>
    /// Shares its element with Items: the data item's own element on the device path, and the
    /// incoming element on the loading path.
    /// </summary>
    private TwoWayBindingItem<string> _TextName;

    public ITwoWayBindingItem<string> TextName
    {
      get { return _TextName; }
    }

    /// <summary>
    /// Built on the same verification value that Items holds, so its value and the stored column
    /// stay one object.
    /// </summary>
    private TwoWayBindingEnumItem<eOC_MasterOutputs> _MasterOutput;
    public ITwoWayBindingEnumItem<eOC_MasterOutputs> MasterOutput
    {
      get { return _MasterOutput; }
    }

    private TwoWayBindingItem<bool> _SafetyOutput1;
    public ITwoWayBindingItem<bool> SafetyOutput1
    {
      get { return _SafetyOutput1; }
    }

    private TwoWayBindingItem<bool> _SafetyOutput2;
    public ITwoWayBindingItem<bool> SafetyOutput2
    {
      get { return _SafetyOutput2; }
    }

    private TwoWayBindingItem<bool> _SafetyOutput3;
    public ITwoWayBindingItem<bool> SafetyOutput3
    {
      get { return _SafetyOutput3; }
    }

    private TwoWayBindingItem<bool> _SafetyOutput4;
    public ITwoWayBindingItem<bool> SafetyOutput4
    {
      get { return _SafetyOutput4; }
    }

    /// <summary>
    /// ViewPosition unboxes with (int), so the stored value must be a boxed int; the tests supply
    /// int literals such as 0, 88 and 28. The setter writes straight to the element's Value.
    /// </summary>
    private IDataItemElement _Item_ViewPosition;
    public int ViewPosition
    {
      get { return (int)_Item_ViewPosition.Value; }
      set { _Item_ViewPosition.Value = value; }
    }

    #endregion

    #region iDataItem-Implementation

    #region Special

    /// <summary>
    /// Forwarded to the data item. Replacing it redirects later Update and read-back calls made by
    /// updateViewData, as the iDataItem test does with its project stub.
    /// </summary>
    public ProjectInterfaces.IProjectCore Project
    {
      get { return _MyDataItem.Project; }
      set { _MyDataItem.Project = value; }
    }

    #endregion

    public bool AutoUpdate
    {
      get { return _MyDataItem.AutoUpdate; }
      set { _MyDataItem.AutoUpdate = value; }
    }

    #region Data_Item_Elements
    /// <summary>
    /// Returns the data item's collection; the first constructor adds its elements through this
    /// property, and both constructors subscribe through it.
    /// </summary>
    public ObservableCollection<IDataItemElement> Items
    {
      get { return _MyDataItem.Items; }
    }

    public string TableName
    {
      get { return _MyDataItem.TableName; }
      set { _MyDataItem.TableName = value; }
    }

    public int Index
    {
      get { return _MyDataItem.Index; }
      set { _MyDataItem.Index = value; }
    }

    public bool ToDelete
    {
      get { return _MyDataItem.ToDelete; }
      set { _MyDataItem.ToDelete = value; }
    }

    #endregion

    #endregion

    #region iBindItem Implementation

    /// <summary>
    /// The getter unboxes the stored value as int. The setter writes the verification value first
    /// and then the value, so both hold the new number. The binding test expects them equal
    /// afterwards with the changed flag set, for example 10 set to 11.
    /// </summary>
    public int BindIndex
    {
      get { return (int)_Item_BindIndex.Value; }
      set { _Item_BindIndex.VerificationValue = value; _Item_BindIndex.Value = value; }
    }

    /// <summary>
    /// The getter casts the stored value to string; the setter updates the verification value and
    /// the value in the same order as BindIndex.
    /// </summary>
    public string BindTableName
    {
      get { return (string)_Item_BindTableName.Value; }
      set { _Item_BindTableName.VerificationValue = value; _Item_BindTableName.Value = value; }
    }

    #endregion

    /// <summary>
    /// Delegates to the data item's Equals, so the equality rules live there.
    /// </summary>
    public bool Equals(iDataItem Item)
    {
      return _MyDataItem.Equals(Item);
    }


    #endregion

    /*----------------------------------------------------------------------------------*/

    #region IUpdate_Implementation

    public IUpdateResult UpdateHelperPre_All()
    {
      // The four update hooks forward unchanged; this class adds no work before or after an
      // update.
      return _MyDataItem.UpdateHelperPre_All();
    }

    public IUpdateResult UpdateHelperPre_This()
    {
      return _MyDataItem.UpdateHelperPre_This();
    }

    public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
    {
      return _MyDataItem.UpdateHelperPost_This(myResult,mergedResult);
    }

    public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
    {
      return _MyDataItem.UpdateHelperPost_All(mergedResult);
    }
    #endregion

    /*----------------------------------------------------------------------------------*/
    #region Ladefunktionen

    public void GetHelper()
    {
      // Loading help is left entirely to the wrapped data item.
      _MyDataItem.GetHelper();
    }
    #endregion

    #region Testklasse
    /// <summary>
    /// Nested inside the view model so the tests can reach private members such as _MyDataItem and
    /// handler_OutputCouplingElement_HasChanges. RequiresSTA makes NUnit run the fixture on a
    /// single-threaded apartment thread.
    /// </summary>
    [TestFixture]
    [RequiresSTA]
    class TestClassOutputCouplingElement
    {
      /// <summary>
      /// Port stub whose only working member is Id; every other member throws
      /// NotImplementedException, so a test that reaches one fails at once.
      /// </summary>
      public class BasePortStub : iBasePort
      {
        public BasePortStub(string basePortId)
        {
          Id = basePortId;
        }

        #region iBasePortImplementation

        public string Category
        {
          get { throw new NotImplementedException(); }
        }

        public bool Enable
        {
          get { throw new NotImplementedException(); }
        }

        public bool Multiple_Active
        {
          get { throw new NotImplementedException(); }
        }

        public iBaseConnector[] Connectors
        {
          get { throw new NotImplementedException(); }
        }

        public iBaseText[] Texts
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iBaseCircuitElementImplementation

        public Core.Graphic.GridRect Bounds
        {
          get { throw new NotImplementedException(); }
        }

        public Core.Graphic.GridSize Size
        {
          get { throw new NotImplementedException(); }
        }

        public Core.Interfaces.Enums.BasePortImages Images
        {
          get { throw new NotImplementedException(); }
        }

        public iBaseImage Icon
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iBaseObjectImplementation

        public string Id
        {
          get;
          set;
        }

        public IBaseIdObject Owner
        {
          get { throw new NotImplementedException(); }
        }

        public IBaseIdObject Find(string Id)
        {
          throw new NotImplementedException();
        }

        public bool Visible
        {
          get { throw new NotImplementedException(); }
        }

        #endregion
      }

      /// <summary>
      /// Device stub that supplies what the first constructor reads: Id, a project, a table name
      /// and an index. It also carries fourteen ports named from the id. Members the tests do not
      /// need throw NotImplementedException.
      /// </summary>
      public class PassiveDeviceStub : iPassiveDevice
      {
        public PassiveDeviceStub(string id)
        {
          Ports = new System.Collections.Generic.List<iPassivePort>();
          Id = id;
          // The project stub gives the constructor a project for its initial updateViewData call.
          Project = new ProjectStubTemplate();
          // Defaults to PassiveDevice.Table_Name; Test_BindTableName overrides it before
          // constructing.
          TableName = PassiveDevice.Table_Name;
          // Each port stub records this device as its Owner.
          Ports.Add(new PassivePortStub(id + "-AI1") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AI2") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AI3") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AI4") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AI5") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AI6") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-AEncoderCounter") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI1") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI2") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI3") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI4") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI5") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BI6") { Owner = this });
          Ports.Add(new PassivePortStub(id + "-BEncoderCounter") { Owner = this });
        }

        #region iPassiveBaseContent Implementierung

        public int DeviceNr
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public System.Collections.Generic.List<iPassivePort> Ports
        {
          get;
          set;
        }

        public System.Collections.Generic.List<iPassiveText> Texts
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iId_Item Implementation

        public string Id
        {
          get;
          set;
        }

        #endregion

        #region iStatusItem Implementation

        public event Action<object> EventStatusChanged;

        public iStatus Status
        {
          get { throw new NotImplementedException(); }
        }

        public void handler_StatusItem_StatusChanged(object sender)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region IUpdate Implementation

        public IUpdateResult UpdateHelperPre_All()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPre_This()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iDataItem Implementation

        public void GetHelper()
        {
          throw new NotImplementedException();
        }

        public ProjectInterfaces.IProjectCore Project
        {
          get;
          set;
        }

        public bool AutoUpdate
        {
          get { throw new NotImplementedException(); }
          set { throw new NotImplementedException(); }
        }

        #region Data_Item_Elements
        public ObservableCollection<IDataItemElement> Items
        {
          get { throw new NotImplementedException(); }
        }

        public string TableName
        {
          get;
          set;
        }

        /// <summary>
        /// Auto-property left at 0 unless a test sets it, as Test_BindIndex does with 10.
        /// </summary>
        public int Index
        {
          get;
          set;
        }

        public bool ToDelete
        {
          get { throw new NotImplementedException(); }
          set { throw new NotImplementedException(); }
        }

        #endregion

        public bool Equals(iDataItem Item)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iProject_ValueChanged Implementation

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
          throw new NotImplementedException();
        }

        #endregion

        public virtual IBaseIdObject GetBase()
        {
          return null;
        }

        public void RefreshPorts()
        {
          throw new NotImplementedException();
        }
      }

      /// <summary>
      /// Port stub with working Id and Owner; GetBase returns a BasePortStub built from the same
      /// id, and the rest throws NotImplementedException.
      /// </summary>
      public class PassivePortStub : iPassivePort
      {
        public PassivePortStub(string id)
        {
          Id = id;
          _basePort = new BasePortStub(id);
        }

        #region iPassiveBaseContent Implementierung

        public iId_Item Owner
        {
          get;
          set;
        }

        public System.Collections.Generic.List<iPassiveText> Texts
        {
          get { throw new NotImplementedException(); }
        }

        public iPassiveText FindText(string id)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iActiveCircuitPort Implementation

        public System.Collections.Generic.List<iActivePort> ActivePorts
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iBasePort Implementation

        public bool Enable
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool IsMultipleActiveAllowed
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iPortHardwareData Implementation

        public string Name
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public string NameExtension
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public string Unit
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public double Factor
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion

        #region iPortBase Implementation

        public string BaseObjectId
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iBaseObject

        public string Id
        {
          get;
          set;
        }

        #endregion

        #region iStatus Implementation
        public event Action<object> EventStatusChanged;

        public iStatus Status
        {
          get { throw new NotImplementedException(); }
        }

        public void handler_StatusItem_StatusChanged(object sender)
        {
          throw new NotImplementedException();
        }


        #endregion

        #region IUpdate Implementation

        public IUpdateResult UpdateHelperPre_All()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPre_This()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iDataItem Implementation

        public void GetHelper()
        {
          throw new NotImplementedException();
        }

        public ProjectInterfaces.IProjectCore Project
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool AutoUpdate
        {
          get { throw new NotImplementedException(); }
          set { throw new NotImplementedException(); }
        }

        #region Data_Item_Elements
        public ObservableCollection<IDataItemElement> Items
        {
          get { throw new NotImplementedException(); }
        }

        public string TableName
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public int Index
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool ToDelete
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }
        #endregion

        public bool Equals(iDataItem Item)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iProject_ValueChanged Implementation

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
          throw new NotImplementedException();
        }
        #endregion

        public iBasePort _basePort;

        public virtual IBaseIdObject GetBase()
        {
          return _basePort;
        }

        #region iBindItem Implementation

        public event Action<object> Event_BindTableNameChanged;

        public event Action<object> Event_BindIndexChanged;

        public int BindIndex
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public string BindTableName
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool ChangeOnlyOwnStatus
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion
      }

      #region iDataItem-Test

      /// <summary>
      /// Runs the shared iDataItem checks on both construction paths. The first pass uses an
      /// element built from a device stub with no project stub. The second uses one loaded from
      /// elements after its Project is replaced with the shared test stub.
      /// </summary>
      [Test]
      public void Test_iDataItem_Implementation()
      {
        OutputCoupling_VM cut = new OutputCoupling_VM("CyvofenID_cut", new PassiveDeviceStub("CyvofenID_cut"));
        DataItem_Tests.Test_iDataItem(cut, null);

        ProjectStubTemplate projektstub1 = new ProjectStubTemplate("CyvofenID_cut");
        // A complete element set: every column the loading constructor requires, plus the index
        // column.
        IDataItemElement[] tmp2 =
                 { new DataItemElement(iDataItem_statics.ColumnName_Index,20),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_Id,"CyvofenID_cut" + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput1,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput2,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput3,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput4,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_MasterOutput,eOC_MasterOutputs.Master_Safety_Output_1),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_TextName,string.Empty),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_ViewPosition, 0),
                  new DataItemElement(BindItem.ColumnName_BindIndex,0),
                  new DataItemElement(BindItem.ColumnName_BindTableName,PassiveDevice.Table_Name)};
        cut = new OutputCoupling_VM(tmp2, projektstub1);
        iDataItem_Tests.Project_iDataItem_Stub myProjStub = new iDataItem_Tests.Project_iDataItem_Stub();

        cut.Project = myProjStub;
        DataItem_Tests.Test_iDataItem(cut, myProjStub);
      }

      #endregion

      #region Konstruktor-Test

      /// <summary>
      /// Checks the error codes for null arguments on the device path, the defaults of a new
      /// element, the verification state of the tracked columns and that every element is
      /// subscribed.
      /// </summary>
      [Test]
      public void Test_Konstruktor_OutputCouplingElement()
      {
        OutputCoupling_VM cut = null;
        try
        {
          // A null id must give method id 1, error id 1.
          cut = new OutputCoupling_VM(null, new PassiveDeviceStubTemplate());
          Assert.Fail("Exception erwartet");
        }
        catch (Exception ex)
        {
          Assert.IsInstanceOf(typeof(Cyvofen.Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ClassID, 136, "Falsche Klassen Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.MethodID, 1, "Falsche Methoden Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ErrorID, 1, "Falsche Fehler Id");
        }
        try
        {
          // A null device must give method id 1, error id 2.
          cut = new OutputCoupling_VM("CyvofenID_cut", null);
          Assert.Fail("Exception erwartet");
        }
        catch (Exception ex)
        {
          Assert.IsInstanceOf(typeof(Cyvofen.Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ClassID, 136, "Falsche Klassen Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.MethodID, 1, "Falsche Methoden Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ErrorID, 2, "Falsche Fehler Id");
        }

        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        // A freshly built element reports index 0.
        Assert.AreEqual(0, cut.Index, "Index des neuen Objekts nicht 0");
        Assert.AreEqual(cut.MasterOutput.Value, eOC_MasterOutputs.Master_Safety_Output_1, "Falscher Masteroutput nach Instanzierung");
        Assert.IsFalse(cut.SafetyOutput1.Value, "Safety Output aktiv");
        Assert.IsFalse(cut.SafetyOutput2.Value, "Safety Output aktiv");
        Assert.IsFalse(cut.SafetyOutput3.Value, "Safety Output aktiv");
        Assert.IsFalse(cut.SafetyOutput4.Value, "Safety Output aktiv");

        testAllRequirements(cut);

        // The private handler is taken as a delegate of the matching signature, so each element
        // can be asked whether that method is subscribed.
        voidSenderDelegate hasChanges = cut.handler_OutputCouplingElement_HasChanges;
        foreach (var item in cut.Items)
        {
          Assert.IsTrue(item.IsEventHandlerRegistered(hasChanges), "Nicht an Event angemeldet");
        }
      }

      /// <summary>
      /// Covers the loading constructor: argument errors, loading of every column value, error 3
      /// for each missing non-index column, and an Items collection with as many elements as were
      /// passed in.
      /// </summary>
      [Test]
      public void Test_Konstruktor_OutputCouplingElement_dataItemElements_project()
      {
        ProjectStubTemplate projektstub1 = new ProjectStubTemplate("Cyvofen_Id_cut");
        IDataItemElement[] tmp1 =
                 { new DataItemElement(iDataItem_statics.ColumnName_Index,20),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_Id,"CyvofenID_cut" + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput1,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput2,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput3,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput4,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_MasterOutput,eOC_MasterOutputs.Master_Safety_Output_3),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_TextName,"Hallo"),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_ViewPosition, 88),
                  new DataItemElement(BindItem.ColumnName_BindIndex,12),
                  new DataItemElement(BindItem.ColumnName_BindTableName,"TestName")};
        OutputCoupling_VM cut = null;
        try
        {
          cut = new OutputCoupling_VM(null, projektstub1);
          Assert.Fail("Exception erwartet");
        }
        catch (Exception ex)
        {
          Assert.IsInstanceOf(typeof(Cyvofen.Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ClassID, 136, "Falsche Klassen Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.MethodID, 2, "Falsche Methoden Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ErrorID, 1, "Falsche Fehler Id");
        }
        try
        {
          cut = new OutputCoupling_VM(tmp1.ToArray(), null);
          Assert.Fail("Exception erwartet");
        }
        catch (Exception ex)
        {
          Assert.IsInstanceOf(typeof(Cyvofen.Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ClassID, 136, "Falsche Klassen Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.MethodID, 2, "Falsche Methoden Id");
          Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ErrorID, 2, "Falsche Fehler Id");
        }

        // With these inputs the properties read back 20, the composed id, false, true, false,
        // true, Master_Safety_Output_3, Hallo, 88, 12 and TestName.
        cut = new OutputCoupling_VM(tmp1, projektstub1);
        Assert.AreEqual(cut.Index, 20, "Falscher Index");
        Assert.AreEqual(cut.Id, "CyvofenID_cut" + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, "Id falsch geladen");
        Assert.IsFalse(cut.SafetyOutput1.Value, "Falscher Wert geladen");
        Assert.IsTrue(cut.SafetyOutput2.Value, "Falscher Wert geladen");
        Assert.IsFalse(cut.SafetyOutput3.Value, "Falscher Wert geladen");
        Assert.IsTrue(cut.SafetyOutput4.Value, "Falscher Wert geladen");
        Assert.AreEqual(cut.MasterOutput.Value, eOC_MasterOutputs.Master_Safety_Output_3, "Falscher Wet geladen");
        Assert.AreEqual((cut.TextName as TwoWayBindingItem<string>).Value, "Hallo", "Falscher Wert geladen");
        Assert.AreEqual(cut.ViewPosition, 88, "Falscher Wert geladen");
        Assert.AreEqual(cut.BindIndex, 12, "Falscher Wert geladen");
        Assert.AreEqual(cut.BindTableName, "TestName", "Falscher Wert geladen");

        testAllRequirements(cut);

        // A second set with every value different from the first, so the asserts show that each
        // value really comes from the input.
        tmp1 =
                 new IDataItemElement[] { new DataItemElement(iDataItem_statics.ColumnName_Index,2),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_Id,"test2"),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput1,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput2,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput3,true),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_SafetyOuput4,false),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_MasterOutput,eOC_MasterOutputs.Master_Safety_Output_1),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_TextName,"Hallo2"),
                  new DataItemElement(OutputCouplingElement_statics.ColumnName_ViewPosition, 28),
                  new DataItemElement(BindItem.ColumnName_BindIndex,22),
                  new DataItemElement(BindItem.ColumnName_BindTableName,"TestName1")};

        // Working copy from which elements are removed and reinserted, while tmp1 keeps the
        // original order for the lookups in the loop.
        var tmp2 = tmp1.ToList();

        cut = new OutputCoupling_VM(tmp1, projektstub1);
        Assert.AreEqual(cut.Index, 2, "Falscher Index");
        Assert.AreEqual(cut.Id, "test2");
        Assert.IsTrue(cut.SafetyOutput1.Value, "Falscher Wert geladen");
        Assert.IsFalse(cut.SafetyOutput2.Value, "Falscher Wert geladen");
        Assert.IsTrue(cut.SafetyOutput3.Value, "Falscher Wert geladen");
        Assert.IsFalse(cut.SafetyOutput4.Value, "Falscher Wert geladen");
        Assert.AreEqual(cut.MasterOutput.Value, eOC_MasterOutputs.Master_Safety_Output_1, "Falscher Wert geladen");
        Assert.AreEqual(cut.TextName.Value, "Hallo2", "Falscher Wert geladen");
        Assert.AreEqual(cut.ViewPosition, 28, "Falscher Wert geladen");
        Assert.AreEqual(cut.BindIndex, 22, "Falscher Wert geladen");
        Assert.AreEqual(cut.BindTableName, "TestName1", "Falscher Wert geladen");
        // For each position except the index column, drop that element, expect error 3 under
        // method id 2, then put it back. Eleven elements give ten failing constructions.
        for (int i = 0; i < tmp2.Count; i++)
        {
          if (tmp1[i].Name != iDataItem_statics.ColumnName_Index)
          {
            var toBack = tmp1[i];
            tmp2.RemoveAt(i);
            try
            {
              cut = new OutputCoupling_VM(tmp2.ToArray(), projektstub1);
              Assert.Fail("Exception erwartet");
            }
            catch (Exception ex)
            {
              Assert.IsInstanceOf(typeof(Cyvofen.Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
              Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ClassID, 136, "Falsche Klassen Id");
              Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.MethodID, 2, "Falsche Methoden Id");
              Assert.AreEqual((ex as Cyvofen.Core.Errorhandling.FE_ErrorException).error.ErrorID, 3, "Falsche Fehler Id");
            }

            // Reinserting at the same position makes tmp2 match tmp1 again, so tmp1[i] names the
            // right element in the next round.
            tmp2.Insert(i, toBack);
          }
        }
        // With the full set restored, construction succeeds.
        cut = new OutputCoupling_VM(tmp2.ToArray(), projektstub1);

        // The special-field swap removes one element for each one it adds, so it does not change
        // the count compared here.
        Assert.IsTrue(tmp2.Count() == cut.Items.Count(), "Falsche Anzahl von DataItemElements");
        foreach (var dataItemElement in tmp2)
        {
          bool ok = cut.Items.Any(i => i.Name == dataItemElement.Name && i.Value == dataItemElement.Value);
          Assert.IsTrue(ok);
        }

        // As on the device path, every element in Items must have the private change handler
        // attached.
        voidSenderDelegate hasChanges = cut.handler_OutputCouplingElement_HasChanges;
        foreach (var item in cut.Items)
        {
          Assert.IsTrue(item.IsEventHandlerRegistered(hasChanges), "Nicht an Event angemeldet");
        }
      }

      /// <summary>
      /// For each tracked column, looked up by its literal name, the value must equal the
      /// verification value and the changed flag must be clear. A missing element, or one that is
      /// not an IVerificationValue, yields null, and the next line then throws and fails the test.
      /// </summary>
      private void testAllRequirements(IOutputCouplingElement cut)
      {
        //UpdateHandler
        IVerificationValue vv;
        vv = cut.Items.FirstOrDefault(item => item.Name == "BIND_TABLE_NAME") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "BIND_INDEX") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "SAFETY_OUTPUT1") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "SAFETY_OUTPUT2") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "SAFETY_OUTPUT3") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "SAFETY_OUTPUT4") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
        vv = cut.Items.FirstOrDefault(item => item.Name == "MASTER_OUTPUT") as IVerificationValue;
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        Assert.IsFalse(vv.VerificationValueIsChanged, "Changed status falsch");
      }

      #endregion

      #region DataProperty-Test

      /// <summary>
      /// Id must equal the string given to the constructor, and the shared helper then checks it as
      /// a get-only element.
      /// </summary>
      [Test]
      public void Test_Id()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreEqual(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, cut.Id, "Id wurde nicht übernommen");

        //Update-DataItemElement-Implementation-Helper
        iDataItem_Tests.TestDataItemElementGetOnly(cut, "Id", OutputCouplingElement_statics.ColumnName_Id, "Test1", "Test2", "Test3");
      }

      /// <summary>
      /// TextName must not be null, and it then passes the shared two-way binding checks.
      /// </summary>
      [Test]
      public void Test_TextName()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.TextName, "Property darf nicht null sein");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "TextName", OutputCouplingElement_statics.ColumnName_TextName, "Test1", "Test3", "Test2");
      }

      /// <summary>
      /// ViewPosition is a plain element, so it uses the plain element helper rather than the
      /// two-way binding one.
      /// </summary>
      [Test]
      public void Test_ViewPosition()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        iDataItem_Tests.TestDataItemElement(cut, "ViewPosition", OutputCouplingElement_statics.ColumnName_ViewPosition, 5, 0, 3);
      }

      /// <summary>
      /// Safety output 1 starts false with a clean verification state and passes the shared binding
      /// checks. After a toggle, the verification value follows the value and the changed flag is
      /// set.
      /// </summary>
      [Test]
      public void Test_SafetyOuput1()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.SafetyOutput1, "Property darf nicht null sein");
        Assert.IsFalse(cut.SafetyOutput1.Value, "Muss nach der Instanzierung = false sein");
        // Looks the element up inside the data item directly, which the nested class's private
        // access allows.
        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput1) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "SafetyOutput1", OutputCouplingElement_statics.ColumnName_SafetyOuput1, true, false, true);
        // Negating the current value guarantees a real change, whatever value the helper left
        // behind.
        cut.SafetyOutput1.Value = !cut.SafetyOutput1.Value;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }

      /// <summary>
      /// Same checks as Test_SafetyOuput1 for the second safety output.
      /// </summary>
      [Test]
      public void Test_SafetyOuput2()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.SafetyOutput2, "Property darf nicht null sein");
        Assert.IsFalse(cut.SafetyOutput2.Value, "Muss nach der Instanzierung = false sein");
        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput2) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "SafetyOutput2", OutputCouplingElement_statics.ColumnName_SafetyOuput2, true, false, true);
        cut.SafetyOutput2.Value = !cut.SafetyOutput2.Value;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }

      /// <summary>
      /// Same checks as Test_SafetyOuput1 for the third safety output.
      /// </summary>
      [Test]
      public void Test_SafetyOuput3()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.SafetyOutput3, "Property darf nicht null sein");
        Assert.IsFalse(cut.SafetyOutput3.Value, "Muss nach der Instanzierung = false sein");
        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput3) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "SafetyOutput3", OutputCouplingElement_statics.ColumnName_SafetyOuput3, true, false, true);
        cut.SafetyOutput3.Value = !cut.SafetyOutput3.Value;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }

      /// <summary>
      /// Same checks as Test_SafetyOuput1 for the fourth safety output.
      /// </summary>
      [Test]
      public void Test_SafetyOuput4()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.SafetyOutput4, "Property darf nicht null sein");
        Assert.IsFalse(cut.SafetyOutput4.Value, "Muss nach der Instanzierung = false sein");
        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == OutputCouplingElement_statics.ColumnName_SafetyOuput4) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "SafetyOutput4", OutputCouplingElement_statics.ColumnName_SafetyOuput4, true, false, true);
        cut.SafetyOutput4.Value = !cut.SafetyOutput4.Value;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }

      /// <summary>
      /// The default is Master_Safety_Output_1. After the helper has used outputs 1 to 3, setting
      /// Master_Safety_Output_4 must mark the verification value as changed.
      /// </summary>
      [Test]
      public void Test_MasterOutput()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreNotEqual(null, cut.MasterOutput, "Property darf nicht null sein");
        Assert.AreEqual(eOC_MasterOutputs.Master_Safety_Output_1, cut.MasterOutput.Value, "Wert nach instanzierung falsch");
        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == OutputCouplingElement_statics.ColumnName_MasterOutput) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");

        iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "MasterOutput", OutputCouplingElement_statics.ColumnName_MasterOutput, eOC_MasterOutputs.Master_Safety_Output_1, eOC_MasterOutputs.Master_Safety_Output_2, eOC_MasterOutputs.Master_Safety_Output_3);
        cut.MasterOutput.Value = eOC_MasterOutputs.Master_Safety_Output_4;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }
      #endregion

      #region DeleteButtonTest

      /// <summary>
      /// Receives the sender from cut_Event_DeleteElement, because the handler has no other way to
      /// report back to the test.
      /// </summary>
      OutputCoupling_Interface test_Handler_DeleteButtonClicked;
      [Test]
      public void Test_Handler_DeleteButtonClicked()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");         
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        // Subscribing through the custom add accessor also exercises its compare-and-retry path
        // once.
        cut.Event_DeleteElement += new EventHandler_OutputCouplingElement_DeleteButtonClicked(cut_Event_DeleteElement);

        // Cleared just before executing, so only this execution can make the assertion pass.
        test_Handler_DeleteButtonClicked = null;

        cut.DeleteCommand.Execute(null);
        Assert.AreEqual(cut, test_Handler_DeleteButtonClicked, "Event wurde nicht ausgelöst, bzw. Sender ist falsch");
      }

      /// <summary>
      /// Records the sender only when it implements the coupling element interface; any other
      /// sender leaves the field null, and the test fails.
      /// </summary>
      void cut_Event_DeleteElement(object sender)
      {
        if (sender != null && sender is OutputCoupling_Interface)
        {
          test_Handler_DeleteButtonClicked = sender as OutputCoupling_Interface;
        }
      }

      #endregion

      #region Binding-Tests

      /// <summary>
      /// The stub's table name is set before construction so BindTableName can be checked against
      /// it. Appending t1 afterwards guarantees a different value for the change check.
      /// </summary>
      [Test]
      public void Test_BindTableName()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        passiveDevice.TableName = "TestName";
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreEqual(passiveDevice.TableName, cut.BindTableName, "BindTableName nicht der TableName des PassiveDevice");

        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindTableName) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        BindItemTest.TestBindTableName(cut);

        cut.BindTableName = cut.BindTableName + "t1";
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }

      [Test]
      public void Test_BindIndex()
      {
        PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");
        // Index 10 on the stub becomes BindIndex 10, and the later +1 gives 11, which is a real
        // change.
        passiveDevice.Index = 10;
        OutputCoupling_VM cut = new OutputCoupling_VM(passiveDevice.Id + DeviceType0.DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, passiveDevice);

        Assert.AreEqual(passiveDevice.Index, cut.BindIndex, "Bindindex nicht der Index des PassiveDevice");

        var vv = cut._MyDataItem.Items.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindIndex) as IVerificationValue;
        Assert.IsFalse(vv.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
        BindItemTest.TestBindIndex(cut);

        cut.BindIndex = cut.BindIndex + 1;
        Assert.IsTrue(vv.VerificationValueIsChanged, "Muss nach änderung = true sein");
        Assert.AreEqual(vv.Value, vv.VerificationValue, "Daten falsch");
      }
      #endregion
    }
    #endregion

  }
}
