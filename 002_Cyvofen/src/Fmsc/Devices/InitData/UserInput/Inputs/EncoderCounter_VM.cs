/*
 * View model for one encoder/counter input of a passive device. Its settings live as named data
 * item elements in _pItemsList: counting direction, maximum speed, mode, movement type,
 * resolution, standstill speed, bind index, bind table name, index and id. Two-way binding
 * wrappers expose them to the UI. One constructor builds a new record with default values from an
 * id and a passive device. The other rebuilds a record from stored elements and a project. Both
 * then look up the four related ports, read four init values from the base device, and call
 * calcMinMaxValues, updateMovementModeData and createBindItems in that order.
 */
#region includes
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;

#endregion

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    public partial class EncoderCounter_VM : iEncoderCounter, iDataItem, iBindItem
    {
        #region other Properties

        /// <summary>
        /// Getter only: hands out the selected combo box binding held in _SelectedMode, so callers
        /// cannot replace the binding object itself.
        /// </summary>
        public TwoWayBindingValue<ComboBoxItem> SelectedMode
        {
            get { return _SelectedMode; }
        }

        public ObservableCollection<ComboBoxItem> AllModes
        {
            get { return _AllModes; }
        }

        /// <summary>
        /// Write-only property with no getter; the assigned dependency is stored in
        /// _IsModeChangeAllowed.
        /// </summary>
        public IsModeChangeAllowedDependency SetModeChangeDependency
        {
            set { _IsModeChangeAllowed = value; }
        }


        #endregion
        #region locals
        /// <summary>
        /// In the first constructor the index element is a plain DataItemElement starting at 0, not
        /// a verification value, and it gets no HasChanges subscription there.
        /// </summary>
        private IDataItemElement _Item_Index;
        private IDataItemElement _Item_Id;

        /// <summary>
        /// Bind index and bind table name tie the record to its parent passive device; the second
        /// constructor uses the stored bind index to look that device up again with ByIndex.
        /// </summary>
        private IVerificationValue _Item_BindTableName;
        private IVerificationValue _Item_BindIndex;

        /// <summary>
        /// Both header texts are built from the part of the id from its first "+" onward, prefixed
        /// with a fixed string, then given the Header or HeaderExtension suffix.
        /// </summary>
        private TwoWayBindingValue<String> _TextUidHeader;

        private TwoWayBindingValue<String> _TextUidHeaderExtension;

        private TwoWayBindingString _TextName;

        private eEC_Mode _LastMode;

        /// <summary>
        /// Kept as the raw verification value rather than a binding wrapper; a new record starts
        /// with the NotActive mode.
        /// </summary>
        private IVerificationValue _Mode;

        private TwoWayBindingValue<ComboBoxItem> _SelectedMode;
        private ObservableCollection<ComboBoxItem> _AllModes;

        private TwoWayBindingEnumItem<eEC_MovementType> _MovementType;
        private TwoWayBindingEnumItem<eEC_CountingDirection> _CountingDirection;

        /// <summary>
        /// The three range-checked values start with Min and Max both 1 in both constructors, and
        /// calcMinMaxValues runs after that.
        /// </summary>
        private TwoWayBindingMinMaxItem _Resolution;
        private TwoWayBindingMinMaxItem _StandstillSpeed;
        private TwoWayBindingMinMaxItem _MaximumSpeed;

        /// <summary>
        /// The four visibility bindings are created in both constructors without an explicit value.
        /// </summary>
        private TwoWayBindingValue<Boolean> _ConfigCounterLinearVisibility;
        private TwoWayBindingValue<Boolean> _ConfigCounterRotaryVisibility;
        private TwoWayBindingValue<Boolean> _ConfigEncoderLinearVisibility;
        private TwoWayBindingValue<Boolean> _ConfigEncoderRotaryVisibility;

        /// <summary>
        /// Starts as true in both constructors.
        /// </summary>
        private TwoWayBindingValue<Boolean> _IsEditAllowed;
        private TwoWayBindingValue<eEC_Mode> _ModeFromDataBase;
        private TwoWayBindingValue<eEC_CountingDirection> _CountingDirectionFromDataBase;
        private TwoWayBindingValue<eEC_MovementType> _MovementTypeFromDataBase;
        private TwoWayBindingValue<String> _ResolutionFromDataBase;
        private TwoWayBindingValue<String> _StandstillSpeedFromDataBase;
        private TwoWayBindingValue<String> _MaximumSpeedFromDataBase;


        /// <summary>
        /// The owner port id is Tools.CreateBasePortId(id); the other three ports use the same id
        /// plus the PortPosZero, PortSpeed or PortDir suffix.
        /// </summary>
        iPassivePort _MyOwner;
        iPassivePort _PortPosZero;
        iPassivePort _PortPosSpeed;
        iPassivePort _PortPosDir;


        /// <summary>
        /// Linear and rotary resolution limits come from the MinValue and MaxValue of the matching
        /// base init values.
        /// </summary>
        private Int32 LinMinRes;
        private Int32 LinMaxRes;

        private Int32 RotMinRes;
        private Int32 RotMaxRes;

        /// <summary>
        /// Speed calculation bases come from the Default field of their init values, not from Min
        /// or Max.
        /// </summary>
        private Int32 LinMaxSpeedCalc;

        private Int32 RotMaxSpeedCalc;

        private IDialogService _DialogService;
        private IsModeChangeAllowedDependency _IsModeChangeAllowed;
        private EventHandler_iEncoderCounter_HasChanges _HasChangesHandler;
        /// <summary>
        /// True when all four ports were found, false when none were; any mix of found and missing
        /// ports makes the constructor throw instead.
        /// </summary>
        private Boolean _IsAvailable;
        private Boolean _DeleteActivePort;
        private Action<object> _BindIndexChangedHandler;
        private Action<object> _BindTableNameChangedHandler;
        /// <summary>
        /// Project used for port lookups and for the duplicate port name check.
        /// </summary>
        private iProject _GebundenesProject;
        private Boolean _AutoUpdate;
        /// <summary>
        /// Backing list of every data element of this record; the binding wrappers share these
        /// element objects.
        /// </summary>
        private ObservableCollection<IDataItemElement> _pItemsList;
        protected String _pTableName;
        private Boolean _ToDelete;
        private EventHandler_iEncoderCounter_ModeChanged _ModeChangedHandler;

        #endregion
        #region Constructor
        /// <summary>
        /// Builds a new record with default values. It throws FE_NullPointerException for an empty
        /// id, a null device, or a device whose Project is not an iProject. It throws
        /// FE_ErrorException when the ports are only partly present, the owner base port is not
        /// found, the base device or its init values are missing, or the four init values are not
        /// all found.
        /// </summary>
        public EncoderCounter_VM(String id, iPassiveDevice passiveDevice, IDialogService dialogService)
        {
            // Prüfen ob Projekt, Encoder und Ports vorhanden sind.
            if (id == null || id == String.Empty)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }
            if (passiveDevice == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }
            // The as cast yields null for a project of another type, so that case fails with the
            // same error as a null project.
            iProject tmpProject = passiveDevice.Project as iProject;
            if ((_GebundenesProject = tmpProject) == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            }

            _DialogService = dialogService;

            _pTableName = Table_Name;

            String ownerId = Tools.CreateBasePortId(id);

            _MyOwner = null;
            // The loop does not stop at the first match, so if several ports share an id the last
            // one wins.
            foreach (iPassivePort item in passiveDevice.Ports)
            {
                if (item.Id == ownerId)
                {
                    _MyOwner = item;
                }
                if (item.Id == Tools.CreateBasePortId(id + PortPosZero))
                {
                    _PortPosZero = item;
                }
                if (item.Id == Tools.CreateBasePortId(id + PortSpeed))
                {
                    _PortPosSpeed = item;
                }
                if (item.Id == Tools.CreateBasePortId(id + PortDir))
                {
                    _PortPosDir = item;
                }
            }

            _IsAvailable = true;
            // Example: no port found gives an unavailable item with no exception; two of four
            // found throws error 4.
            if ((_MyOwner == null) && (_PortPosZero == null) && (_PortPosSpeed == null) && (_PortPosDir == null))
            {
                _IsAvailable = false;
            }
            if (_IsAvailable)
            {
                if((_MyOwner == null) || (_PortPosZero == null) || (_PortPosSpeed == null) || (_PortPosDir == null))
                {
                    throw new FE_ErrorException(new Error(_EC, 4, 1));
                }
            }


            _pItemsList = new ObservableCollection<IDataItemElement>();

            if (_IsAvailable)
            {
                // Only checked for an available item, because _MyOwner is null otherwise.
                if(_MyOwner.Project.BaseObjectProvider.Find(_MyOwner.Id) as iBasePort == null)
                {
                    throw new FE_ErrorException(new Error(_EC, 5, 1));
                }
            }


            IBaseDevice tmp = passiveDevice.GetBase() as IBaseDevice;
            if (tmp == null || tmp.InitValues == null)
            {
                throw new FE_ErrorException(new Error(_EC, 6, 1));
            }
            // Counts how many of the four required init values were matched below.
            Int32 CounterInitValuesFInd = 0;

            // The defaults of a new record are Normal direction, Linear movement, NotActive mode,
            // and 1 for maximum speed, resolution and standstill speed.
            DataItemElementVerificationValue passiveitem_countingDirection = new DataItemElementVerificationValue(ColumnName_CountingDirection, eEC_CountingDirection.Normal);
            _pItemsList.Add(passiveitem_countingDirection);
            _CountingDirection = new TwoWayBindingEnumItem<eEC_CountingDirection>(passiveitem_countingDirection);

            DataItemElementVerificationValue item_maxSpeed = new DataItemElementVerificationValue(ColumnName_MaximumSpeed, 1);
            _pItemsList.Add(item_maxSpeed);
            _MaximumSpeed = new TwoWayBindingMinMaxItem(item_maxSpeed);
            // Maximum speed, movement type and resolution feed handler_PropertyChanged; standstill
            // speed and counting direction are not subscribed.
            _MaximumSpeed.PropertyChanged += handler_PropertyChanged;
            // Provisional range of exactly 1, which holds the default value until calcMinMaxValues
            // runs.
            _MaximumSpeed.Max = 1;
            _MaximumSpeed.Min = 1;

            _Mode = new DataItemElementVerificationValue(ColumnName_Mode, eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive);
            _pItemsList.Add(_Mode);

            DataItemElementVerificationValue item_movementtype = new DataItemElementVerificationValue(ColumnName_MovementType, eEC_MovementType.Linear);
            _pItemsList.Add(item_movementtype);
            _MovementType = new TwoWayBindingEnumItem<eEC_MovementType>(item_movementtype);
            _MovementType.PropertyChanged += handler_PropertyChanged;

            DataItemElementVerificationValue item_resolution = new DataItemElementVerificationValue(ColumnName_Resolution, 1);
            _pItemsList.Add(item_resolution);
            _Resolution = new TwoWayBindingMinMaxItem(item_resolution);
            _Resolution.PropertyChanged += handler_PropertyChanged;
            _Resolution.Max = 1;
            _Resolution.Min = 1;

            DataItemElementVerificationValue item_standstillspeed = new DataItemElementVerificationValue(ColumnName_StandstillSpeed, 1);
            _pItemsList.Add(item_standstillspeed);
            _StandstillSpeed = new TwoWayBindingMinMaxItem(item_standstillspeed);
            _StandstillSpeed.Max = 1;
            _StandstillSpeed.Min = 1;

            // Matching uses the owner port id plus a fixed extension. The else-if chain lets each
            // init value count at most once per pass.
            foreach (iBaseInitValue item in tmp.InitValues)
            {
                if (item.Id == (ownerId + Id_Extensions.Init_LinResolution))
                {
                    LinMinRes = item.MinValue;
                    LinMaxRes = item.MaxValue;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_LinSpeedCalcBase))
                {
                    LinMaxSpeedCalc = item.Default;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_RotResolution))
                {
                    RotMinRes = item.MinValue;
                    RotMaxRes = item.MaxValue;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_RotSpeedCalcBase))
                {
                    RotMaxSpeedCalc = item.Default;
                    CounterInitValuesFInd++;
                }
            }
            // Example: if only the linear pair is found, the count is 2 and error 10 is thrown.
            if (CounterInitValuesFInd != 4)
            {
                throw new FE_ErrorException(new Error(_EC, 10, 1));
            }

            // Bind handlers are attached as each element is created, so later changes to the
            // parent reference reach them.
            _Item_BindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, passiveDevice.Index);
            _Item_BindIndex.Event_ValueChanged += handler_BindItem_BindIndexChanged;
            _pItemsList.Add(_Item_BindIndex);

            _Item_BindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, passiveDevice.TableName);
            _Item_BindTableName.Event_ValueChanged += handler_BindItem_BindTableNameChanged;
            _pItemsList.Add(_Item_BindTableName);

            _Item_Index = new DataItemElement(iDataItem_statics.ColumnName_Index, 0);
            _pItemsList.Add(_Item_Index);

            _Item_Id = new DataItemElementVerificationValue(ColumnName_Id, id);
            _pItemsList.Add(_Item_Id);

            // The id must contain "+". Example: "A+3" gives IndexOf 1, Remove yields "+3", and
            // Insert gives "Cyvofen_Id_Dev_0+3". Without "+", IndexOf returns -1 and Remove throws
            // ArgumentOutOfRangeException.
            Int32 TrennIndex = id.IndexOf("+");
            String TextForUid = id.Remove(0, TrennIndex);
            TextForUid = TextForUid.Insert(0, "Cyvofen_Id_Dev_0");

            _TextUidHeader = new TwoWayBindingValue<String>();
            _TextUidHeader.Value = TextForUid + Id_Extensions.Header;

            _TextUidHeaderExtension = new TwoWayBindingValue<string>();
            _TextUidHeaderExtension.Value = TextForUid + Id_Extensions.HeaderExtension;

            _TextName = new TwoWayBindingString(passivePortNameVerification);
            // The name handler is attached after this assignment, so setting the initial name does
            // not run handler_TextName_PropertyChanged.
            _TextName.Text = (IsAvailable) ? _MyOwner.Name : "";
            _TextName.PropertyChanged += handler_TextName_PropertyChanged;

            _ConfigCounterLinearVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigCounterRotaryVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigEncoderLinearVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigEncoderRotaryVisibility = new TwoWayBindingValue<Boolean>();

            _IsEditAllowed = new TwoWayBindingValue<Boolean>
                                 {
                                     Value = true
                                 };

            // Both calls run before the HasChanges subscriptions below, so value changes they make
            // do not raise change notifications through that handler.
            calcMinMaxValues();
            updateMovementModeData();
            foreach (IDataItemElement item in _pItemsList)
            {
                // The index column is left out here, so renumbering the record does not count as a
                // user change.
                if (!item.Name.Equals(iDataItem_statics.ColumnName_Index))
                {
                    item.Event_ValueChanged += handler_iEncoderCounter_HasChanges;
                }
            }
            createBindItems();

            updateViewData();
        }
        /// <summary>
        /// Rebuilds a record from stored elements. All ten named elements must be present or error
        /// 3 is thrown. The port, availability and init value checks mirror the first constructor,
        /// with the second error field set to 2.
        /// </summary>
        public EncoderCounter_VM(IDataItemElement[] initElements, iProject correspondingProject, IDialogService dialogService)
        {
            if (initElements == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 2));
            }
            if (correspondingProject == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 2));
            }
            _GebundenesProject = correspondingProject;

            _DialogService = dialogService;

            _pTableName = Table_Name;

            _pItemsList = new ObservableCollection<IDataItemElement>();

            foreach (IDataItemElement item in initElements)
            {
                IDataItemElement tmp = item;

                if (item.Name != iDataItem_statics.ColumnName_Index)
                {
                    // Every element except the index is copied into a new verification value with
                    // the same name and value; the index element object is kept as given.
                    tmp = new DataItemElementVerificationValue(item.Name, item.Value);
                }

                _pItemsList.Add(tmp);

                if (tmp.Name == BindItem.ColumnName_BindIndex)
                {
                    _Item_BindIndex = tmp as IVerificationValue;
                }
                else if (tmp.Name == BindItem.ColumnName_BindTableName)
                {
                    _Item_BindTableName = tmp as IVerificationValue;
                }
                else if (tmp.Name == ColumnName_CountingDirection)
                {
                    _CountingDirection = new TwoWayBindingEnumItem<eEC_CountingDirection>(tmp);
                }
                else if (tmp.Name == ColumnName_Id)
                {
                    _Item_Id = tmp;
                }
                else if (tmp.Name == iDataItem_statics.ColumnName_Index)
                {
                    _Item_Index = tmp;
                }
                else if (tmp.Name == ColumnName_MaximumSpeed)
                {
                    _MaximumSpeed = new TwoWayBindingMinMaxItem(tmp as IVerificationValue);
                    _MaximumSpeed.PropertyChanged += handler_PropertyChanged;
                    _MaximumSpeed.Min = 1;
                    _MaximumSpeed.Max = 1;
                }
                else if (tmp.Name == ColumnName_Mode)
                {
                    _Mode = tmp as IVerificationValue;
                }
                else if (tmp.Name == ColumnName_MovementType)
                {
                    _MovementType = new TwoWayBindingEnumItem<eEC_MovementType>(tmp);
                    _MovementType.PropertyChanged += handler_PropertyChanged;
                }
                else if (tmp.Name == ColumnName_Resolution)
                {
                    _Resolution = new TwoWayBindingMinMaxItem(tmp as IVerificationValue);
                    _Resolution.PropertyChanged += handler_PropertyChanged;
                    _Resolution.Min = 1;
                    _Resolution.Max = 1;
                }
                else if (tmp.Name == ColumnName_StandstillSpeed)
                {
                    _StandstillSpeed = new TwoWayBindingMinMaxItem(tmp as IVerificationValue);
                    _StandstillSpeed.Min = 1;
                    _StandstillSpeed.Max = 1;
                }
                // Once all ten fields are set the loop breaks, so any later elements in
                // initElements are not added to _pItemsList.
                if (_Item_BindIndex != null && _Item_BindTableName != null && _CountingDirection != null &&
                    _Item_Id != null && _Item_Index != null && _MaximumSpeed != null && _Mode != null &&
                    _MovementType != null && _Resolution != null && _StandstillSpeed != null)
                {
                    break;
                }
            }

            if (_Item_BindIndex == null || _Item_BindTableName == null || _CountingDirection == null ||
                _Item_Id == null || _Item_Index == null || _MaximumSpeed == null || _Mode == null ||
                _MovementType == null || _Resolution == null || _StandstillSpeed == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3, 2));
            }

            // The stored id and bind index are cast directly, so they must hold a String and an
            // Int32.
            String ownerId = Tools.CreateBasePortId((String)_Item_Id.Value);

            // The parent device is found again through the project using the stored bind index,
            // not passed in.
            iPassiveDevice tmpPassiveParent = _GebundenesProject.Get.PassiveDevice.ByIndex((Int32)_Item_BindIndex.Value);

            _MyOwner = null;
            foreach (iPassivePort item in tmpPassiveParent.Ports)
            {
                if (item.Id == ownerId)
                {
                    _MyOwner = item;
                }
                if (item.Id == Tools.CreateBasePortId(Id + PortPosZero))
                {
                    _PortPosZero = item;
                }
                if (item.Id == Tools.CreateBasePortId(Id + PortSpeed))
                {
                    _PortPosSpeed = item;
                }
                if (item.Id == Tools.CreateBasePortId(Id + PortDir))
                {
                    _PortPosDir = item;
                }
            }

            _IsAvailable = true;
            if ((_MyOwner == null) && (_PortPosZero == null) && (_PortPosSpeed == null) && (_PortPosDir == null))
            {
                _IsAvailable = false;
            }
            if (_IsAvailable)
            {
                if ((_MyOwner == null) || (_PortPosZero == null) || (_PortPosSpeed == null) || (_PortPosDir == null))
                {
                    throw new FE_ErrorException(new Error(_EC, 4, 2));
                }
            }

            if (_IsAvailable)
            {
                // Looks the owner port up through the bound project rather than through the port's
                // own Project property.
                if (_GebundenesProject.BaseObjectProvider.Find(_MyOwner.Id) as iBasePort == null)
                {
                    throw new FE_ErrorException(new Error(_EC, 5, 2));
                }
            }


            IBaseDevice tmp2 = tmpPassiveParent.GetBase() as IBaseDevice;
            if (tmp2 == null || tmp2.InitValues == null)
            {
                throw new FE_ErrorException(new Error(_EC, 6, 2));
            }

            Int32 CounterInitValuesFInd = 0;
            foreach (iBaseInitValue item in tmp2.InitValues)
            {
                if (item.Id == (ownerId + Id_Extensions.Init_LinResolution))
                {
                    LinMinRes = item.MinValue;
                    LinMaxRes = item.MaxValue;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_LinSpeedCalcBase))
                {
                    LinMaxSpeedCalc = item.Default;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_RotResolution))
                {
                    RotMinRes = item.MinValue;
                    RotMaxRes = item.MaxValue;
                    CounterInitValuesFInd++;
                }
                else if (item.Id == (ownerId + Id_Extensions.Init_RotSpeedCalcBase))
                {
                    RotMaxSpeedCalc = item.Default;
                    CounterInitValuesFInd++;
                }
            }
            // Same count rule as the first constructor: exactly four matches are required.
            if (CounterInitValuesFInd != 4)
            {
                throw new FE_ErrorException(new Error(_EC, 6, 2));
            }

            _TextName = new TwoWayBindingString(passivePortNameVerification);
            _TextName.Text = (IsAvailable)?_MyOwner.Name:"";
            _TextName.PropertyChanged += handler_TextName_PropertyChanged;

            String tmpString = (String)_Item_Id.Value;


            Int32 TrennIndex = tmpString.IndexOf("+");
            String TextForUid = tmpString.Remove(0, TrennIndex);
            TextForUid = TextForUid.Insert(0, "Cyvofen_Id_Dev_0");

            _TextUidHeader = new TwoWayBindingValue<String>();
            _TextUidHeader.Value = TextForUid + Id_Extensions.Header;

            _TextUidHeaderExtension = new TwoWayBindingValue<string>();
            _TextUidHeaderExtension.Value = TextForUid + Id_Extensions.HeaderExtension;

            _ConfigCounterLinearVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigCounterRotaryVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigEncoderLinearVisibility = new TwoWayBindingValue<Boolean>();
            _ConfigEncoderRotaryVisibility = new TwoWayBindingValue<Boolean>();

            _IsEditAllowed = new TwoWayBindingValue<Boolean>
            {
                Value = true
            };

            // Here every element, including the index, gets the HasChanges handler, again only
            // after the min/max and movement mode setup.
            calcMinMaxValues();
            updateMovementModeData();
            foreach (IDataItemElement item in _pItemsList)
            {
                item.Event_ValueChanged += handler_iEncoderCounter_HasChanges;
            }
            createBindItems();

            // Loaded values can fall outside limits that were worked out again from the current
            // device defaults; while the counter is off each value that fails is reset to 1.
            if (CurrentMode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                // Min is the value calcMinMaxValues left in the binding, so an out-of-range loaded
                // value is replaced by its text form.
                if (!_Resolution.IsValueValid)
                {
                    _Resolution.TextValue = _Resolution.Min.ToString();
                }
                if (!_StandstillSpeed.IsValueValid)
                {
                    _StandstillSpeed.TextValue = _StandstillSpeed.Min.ToString();
                }
                if (!_MaximumSpeed.IsValueValid)
                {
                    _MaximumSpeed.TextValue = _MaximumSpeed.Min.ToString(); 
                }
            }
        }
        #endregion
        //###################################################

        #region static ErrorHandling
        ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 102);
        #endregion
        //###################################################
        #region Additional functions
        /// <summary>
        /// Statistics about existing counter and encoder
        /// </summary>
        private Boolean _CounterModeAvailable = true;
        /// <summary>
        /// The encoder mode availability flags start true, like the counter flag.
        /// </summary>
        private Boolean _Encoder_A_B_ModeAvailable = true;
        private Boolean _Encoder_A_B_0_ModeAvailable = true;


        /// <summary>
        /// Validator passed to the name binding. It returns "" when the name is accepted, otherwise
        /// a localized error text with parameters filled in. Null or empty names are accepted.
        /// Example: a 26-character name is rejected with the limit 25 in the message, and a
        /// 25-character name passes on to the duplicate check.
        /// </summary>
        private String passivePortNameVerification(String newName)
        {
            if (String.IsNullOrEmpty(newName))
            {
                return "";
            }

            String tmp;
            if (newName.Length > 25)
            {
                tmp = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_PortNameTooLongParameters");
                return Messages.Global.InsertParameterToString(tmp, new List<String> { newName, 25.ToString() });
            }


            // Scans every passive port in the project. The four ports of this item are skipped by
            // Index, so reusing its own name is not a conflict. The comparison is exact and
            // case-sensitive, and it returns on the first clash. It needs all four port fields
            // set.
            foreach (iPassivePort item in _GebundenesProject.Get.PassivePort.All())
            {
                if (item.Index != _MyOwner.Index &&
                    item.Index != _PortPosSpeed.Index &&
                    item.Index != _PortPosDir.Index &&
                    item.Index != _PortPosZero.Index)
                {
                    if (item.Name == newName)
                    {
                        tmp = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_PortNameDoubleWithParameter");
                        return Messages.Global.InsertParameterToString(tmp, new List<String> { newName });
                    }
                }
            }
            return "";
        }
        #endregion
        //###################################################
    }
}
