#region includes
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
#endregion

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    /// <summary>
    /// View model of one safety input of a DeviceType0 device: mode, input voltage, on and off
    /// filter, external test mode and trigger mode, stored as one row of the DeviceInitDataInput
    /// table. A new input takes its defaults and filter limits from the init values of its base
    /// device, whose ids are the input's base port id followed by an Id_Extensions suffix.
    /// EncoderCounter_VM derives from it for the shared parts: the error texts, the id suffixes
    /// and the binding and view-data steps, which it runs on its own columns.
    /// </summary>
    public class InputConfig_VM : iInput
    {
        #region statics
        protected static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 103);

        public static readonly string Table_Name = "DeviceInitDataInput";
        public static readonly string ColumnName_Id = "ID";
        public static readonly string ColumnName_Mode = "MODE";
        public static readonly string ColumnName_InputVoltage = "INPUT_VOLTAGE";
        public static readonly string ColumnName_OnFilter = "ON_FILTER";
        public static readonly string ColumnName_OffFilter = "OFF_FILTER";
        public static readonly string ColumnName_ExternalTestMode = "EXTERNAL_TEST_MODE";
        public static readonly string ColumnName_TriggerMode = "TRIGGER_MODE";

        /// <summary>
        /// Suffixes of the base device init values of an input, appended to its base port id.
        /// </summary>
        public struct Id_Extensions
        {
            public static readonly string Mode = "+Mode";
            public static readonly string InputVoltage = "+InputVoltage";
            public static readonly string OnFilter = "+OnFilter";
            public static readonly string OffFilter = "+OffFilter";
            public static readonly string ExternalTestMode = "+ExternalTestMode";
            public static readonly string TriggerMode = "+TriggerMode";
            public static readonly string Header = "+Header";
            public static readonly string HeaderExtension = "+HeaderExtension";

            public static readonly string Init_LinResolution = "+LinResolution";
            public static readonly string Init_LinSpeedCalcBase = "+LinSpeedCalcBase";
            public static readonly string Init_RotResolution = "+RotResolution";
            public static readonly string Init_RotSpeedCalcBase = "+RotSpeedCalcBase";
        }
        #endregion

        #region Fields
        private ObservableCollection<IDataItemElement> _pItemsList = new ObservableCollection<IDataItemElement>();
        private String _pTableName = Table_Name;
        private iProject _GebundenesProject;
        private Boolean _AutoUpdate;
        private Boolean _ToDelete;
        private Boolean _DeleteActivePort;
        private iPassivePort _MyOwner;

        private IDataItemElement _Item_Index;
        private IDataItemElement _Item_Id;
        private IVerificationValue _Item_BindIndex;
        private IVerificationValue _Item_BindTableName;
        private IVerificationValue _Mode;
        private IVerificationValue _InputVoltageItem;
        private IVerificationValue _OnFilterItem;
        private IVerificationValue _OffFilterItem;
        private IVerificationValue _ExternalTestModeItem;
        private IVerificationValue _TriggerModeItem;

        private TwoWayBindingEnumItem<eIN_Voltage> _InputVoltage;
        private TwoWayBindingMinMaxItem _OnFilter;
        private TwoWayBindingMinMaxItem _OffFilter;
        private TwoWayBindingEnumItem<eIN_ExternalTestMode> _ExternalTestMode;
        private TwoWayBindingEnumItem<eIN_TriggerMode> _TriggerMode;

        private IsExternalTestModeChangeAllowedDependency _ExternalTestModeChangeDependency;
        private eIN_ExternalTestMode _LastExternalTestMode;
        private eIN_Voltage _LastInputVoltage;
        #endregion

        #region Constructors
        /// <summary>
        /// For a derived view model that builds its own columns.
        /// </summary>
        protected InputConfig_VM()
        {
        }

        /// <summary>
        /// Builds a new input of a device. The id must not be empty, the device must belong to a
        /// project, and its base device must hold all six init values of this input.
        /// </summary>
        public InputConfig_VM(String id, iPassiveDevice passiveDevice)
        {
            if (String.IsNullOrEmpty(id))
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            if (passiveDevice == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            if ((_GebundenesProject = passiveDevice.Project as iProject) == null)
                throw new FE_NullPointerException(new Error(_EC, 3, 1));

            String ownerId = Tools.CreateBasePortId(id);
            _MyOwner = passiveDevice.Ports.FirstOrDefault(p => p.Id == ownerId);

            IBaseDevice baseDevice = passiveDevice.GetBase() as IBaseDevice;
            if (baseDevice == null || baseDevice.InitValues == null)
                throw new FE_ErrorException(new Error(_EC, 4, 1));
            Dictionary<String, iBaseInitValue> initValues = new Dictionary<String, iBaseInitValue>();
            foreach (String extension in new String[] { Id_Extensions.Mode, Id_Extensions.InputVoltage, Id_Extensions.OnFilter, Id_Extensions.OffFilter, Id_Extensions.ExternalTestMode, Id_Extensions.TriggerMode })
            {
                iBaseInitValue initValue = baseDevice.InitValues.FirstOrDefault(v => v.Id == ownerId + extension);
                if (initValue == null)
                    throw new FE_ErrorException(new Error(_EC, 5, 1, ownerId + extension));
                initValues[extension] = initValue;
            }

            _Item_Index = new DataItemElement(iDataItem_statics.ColumnName_Index, 0);
            _pItemsList.Add(_Item_Index);
            _Item_Id = new DataItemElementVerificationValue(ColumnName_Id, id);
            _pItemsList.Add(_Item_Id);
            _Item_BindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, passiveDevice.Index);
            _pItemsList.Add(_Item_BindIndex);
            _Item_BindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, passiveDevice.TableName);
            _pItemsList.Add(_Item_BindTableName);

            _Mode = add(ColumnName_Mode, (eIN_Mode)initValues[Id_Extensions.Mode].Default);
            _InputVoltageItem = add(ColumnName_InputVoltage, (eIN_Voltage)initValues[Id_Extensions.InputVoltage].Default);
            _OnFilterItem = add(ColumnName_OnFilter, initValues[Id_Extensions.OnFilter].Default);
            _OffFilterItem = add(ColumnName_OffFilter, initValues[Id_Extensions.OffFilter].Default);
            _ExternalTestModeItem = add(ColumnName_ExternalTestMode, (eIN_ExternalTestMode)initValues[Id_Extensions.ExternalTestMode].Default);
            _TriggerModeItem = add(ColumnName_TriggerMode, (eIN_TriggerMode)initValues[Id_Extensions.TriggerMode].Default);

            createBindItems();
            _OnFilter.Min = (int)initValues[Id_Extensions.OnFilter].MinValue;
            _OnFilter.Max = (int)initValues[Id_Extensions.OnFilter].MaxValue;
            _OffFilter.Min = (int)initValues[Id_Extensions.OffFilter].MinValue;
            _OffFilter.Max = (int)initValues[Id_Extensions.OffFilter].MaxValue;

            TextName.Text = (_MyOwner != null) ? _MyOwner.Name : "";
            registerChangeHandlers();
            // A new input is stored at once, as the device configuration's other new rows are.
            _GebundenesProject.Update(this);
        }

        /// <summary>
        /// Rebuilds the input from the columns of a stored row. Every column except the index is
        /// copied into a verification value, so later edits are checked against the stored value.
        /// </summary>
        public InputConfig_VM(IDataItemElement[] initElements, iProject correspondingProject)
        {
            if (initElements == null)
                throw new FE_NullPointerException(new Error(_EC, 1, 2));
            if (correspondingProject == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 2));
            _GebundenesProject = correspondingProject;

            foreach (IDataItemElement item in initElements)
            {
                IDataItemElement element = (item.Name == iDataItem_statics.ColumnName_Index) ? item : new DataItemElementVerificationValue(item.Name, item.Value);
                _pItemsList.Add(element);

                if (element.Name == iDataItem_statics.ColumnName_Index) _Item_Index = element;
                else if (element.Name == ColumnName_Id) _Item_Id = element;
                else if (element.Name == BindItem.ColumnName_BindIndex) _Item_BindIndex = element as IVerificationValue;
                else if (element.Name == BindItem.ColumnName_BindTableName) _Item_BindTableName = element as IVerificationValue;
                else if (element.Name == ColumnName_Mode) _Mode = element as IVerificationValue;
                else if (element.Name == ColumnName_InputVoltage) _InputVoltageItem = element as IVerificationValue;
                else if (element.Name == ColumnName_OnFilter) _OnFilterItem = element as IVerificationValue;
                else if (element.Name == ColumnName_OffFilter) _OffFilterItem = element as IVerificationValue;
                else if (element.Name == ColumnName_ExternalTestMode) _ExternalTestModeItem = element as IVerificationValue;
                else if (element.Name == ColumnName_TriggerMode) _TriggerModeItem = element as IVerificationValue;
            }

            // A stored row that lacks one of the columns cannot be loaded.
            if (_Item_Index == null || _Item_Id == null || _Item_BindIndex == null || _Item_BindTableName == null ||
                _Mode == null || _InputVoltageItem == null || _OnFilterItem == null || _OffFilterItem == null ||
                _ExternalTestModeItem == null || _TriggerModeItem == null)
                throw new FE_NullPointerException(new Error(_EC, 3, 2));

            createBindItems();
            // The filter limits of a stored row come from the base device of the owning passive
            // device, as for a new input; without them any stored value stays accepted.
            String ownerId = Tools.CreateBasePortId(Id);
            _MyOwner = _GebundenesProject.Get.PassivePort.All().FirstOrDefault(p => p.Id == ownerId);
            setFilterLimits(ownerId, _OnFilter, Id_Extensions.OnFilter);
            setFilterLimits(ownerId, _OffFilter, Id_Extensions.OffFilter);

            TextName.Text = (_MyOwner != null) ? _MyOwner.Name : "";
            registerChangeHandlers();
        }
        #endregion

        #region construction helpers
        private IVerificationValue add(String columnName, object value)
        {
            DataItemElementVerificationValue element = new DataItemElementVerificationValue(columnName, value);
            _pItemsList.Add(element);
            return element;
        }

        /// <summary>
        /// Wraps the input columns in their binding items and builds the shown texts and flags. A
        /// derived view model without input columns has nothing to wrap here.
        /// </summary>
        protected virtual void createBindItems()
        {
            if (_InputVoltageItem == null)
                return;
            _InputVoltage = new TwoWayBindingEnumItem<eIN_Voltage>(_InputVoltageItem);
            _OnFilter = new TwoWayBindingMinMaxItem(_OnFilterItem);
            _OffFilter = new TwoWayBindingMinMaxItem(_OffFilterItem);
            _ExternalTestMode = new TwoWayBindingEnumItem<eIN_ExternalTestMode>(_ExternalTestModeItem);
            _TriggerMode = new TwoWayBindingEnumItem<eIN_TriggerMode>(_TriggerModeItem);
            _OnFilter.Min = int.MinValue;
            _OnFilter.Max = int.MaxValue;
            _OffFilter.Min = int.MinValue;
            _OffFilter.Max = int.MaxValue;

            String id = Id;
            // The header text id keeps the input id from its first "+" onward, as for the encoder
            // counter.
            int separator = id.IndexOf("+");
            String textForUid = "Cyvofen_Id_Dev_0" + ((separator >= 0) ? id.Remove(0, separator) : id);
            TextUidHeader = new TwoWayBindingValue<string>() { Value = textForUid + Id_Extensions.Header };
            TextExtension = new TwoWayBindingValue<string>() { Value = textForUid + Id_Extensions.HeaderExtension };
            TextName = new TwoWayBindingString(passivePortNameVerification);

            InputVoltageFromDataBase = new TwoWayBindingValue<eIN_Voltage>();
            OnFilterValueFromDataBase = new TwoWayBindingValue<string>();
            OffFilterValueFromDataBase = new TwoWayBindingValue<string>();
            ExternalTestModeFromDataBase = new TwoWayBindingValue<eIN_ExternalTestMode>();
            TriggerModeFromDataBase = new TwoWayBindingValue<eIN_TriggerMode>();
            FilterVisibility = new TwoWayBindingValue<bool>();
            ExternalTestModeVisibility = new TwoWayBindingValue<bool>();
            ExternalTestModeIsEnable = new TwoWayBindingValue<bool>() { Value = true };
            TriggerModeVisibility = new TwoWayBindingValue<bool>();
            TriggerModeIsEnable = new TwoWayBindingValue<bool>() { Value = true };
            OnFilterPopupText = new TwoWayBindingValue<string>() { Value = "" };
            ShowOnFilterToolTip = new TwoWayBindingValue<bool>();
            OffFilterPopupText = new TwoWayBindingValue<string>() { Value = "" };
            ShowOffFilterToolTip = new TwoWayBindingValue<bool>();

            _LastExternalTestMode = _ExternalTestMode.Value;
            _LastInputVoltage = _InputVoltage.Value;
            updateViewData();
        }

        private void setFilterLimits(String ownerId, TwoWayBindingMinMaxItem filter, String extension)
        {
            IBaseDevice baseDevice = (_MyOwner != null && _MyOwner.Owner is iPassiveDevice) ? ((iPassiveDevice)_MyOwner.Owner).GetBase() as IBaseDevice : null;
            iBaseInitValue initValue = (baseDevice == null || baseDevice.InitValues == null) ? null : baseDevice.InitValues.FirstOrDefault(v => v.Id == ownerId + extension);
            if (initValue != null)
            {
                filter.Min = (int)initValue.MinValue;
                filter.Max = (int)initValue.MaxValue;
            }
        }

        /// <summary>
        /// Every column except the index reports a change, so renumbering rows never marks the
        /// input as changed.
        /// </summary>
        private void registerChangeHandlers()
        {
            foreach (IDataItemElement item in _pItemsList)
            {
                if (!item.Name.Equals(iDataItem_statics.ColumnName_Index))
                    item.Event_ValueChanged += handler_Item_ValueChanged;
            }
        }

        /// <summary>
        /// Mirrors the stored values and the visibility that follows the mode: only a normal input
        /// shows its filter, test and trigger settings; an input used by the encoder counter does
        /// not.
        /// </summary>
        protected virtual void updateViewData()
        {
            if (_InputVoltageItem == null)
                return;
            InputVoltageFromDataBase.Value = (eIN_Voltage)_InputVoltageItem.VerificationValue;
            OnFilterValueFromDataBase.Value = Convert.ToString(_OnFilterItem.VerificationValue);
            OffFilterValueFromDataBase.Value = Convert.ToString(_OffFilterItem.VerificationValue);
            ExternalTestModeFromDataBase.Value = (eIN_ExternalTestMode)_ExternalTestModeItem.VerificationValue;
            TriggerModeFromDataBase.Value = (eIN_TriggerMode)_TriggerModeItem.VerificationValue;

            bool normal = (Mode == eIN_Mode.Normal);
            FilterVisibility.Value = normal;
            ExternalTestModeVisibility.Value = normal;
            TriggerModeVisibility.Value = normal;
        }
        /// <summary>
        /// Returns an empty string when the name is accepted, otherwise the error text: a port name
        /// has at most 25 characters and no other port of the project may carry it.
        /// </summary>
        private String passivePortNameVerification(String newName)
        {
            if (String.IsNullOrEmpty(newName))
                return "";
            if (newName.Length > 25)
                return Cyvofen.Core.Message.Messages.Global.InsertParameterToString(Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_PortNameTooLongParameters"), new List<String> { newName, 25.ToString() });
            if (_GebundenesProject != null && _GebundenesProject.Get.PassivePort.All().Any(p => p.Name == newName && (_MyOwner == null || p.Index != _MyOwner.Index)))
                return Cyvofen.Core.Message.Messages.Global.InsertParameterToString(Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_PortNameDoubleWithParameter"), new List<String> { newName });
            return "";
        }
        #endregion

        #region change handling
        private void handler_Item_ValueChanged(object sender)
        {
            if (sender == _ExternalTestModeItem && _ExternalTestModeChangeDependency != null
                && _ExternalTestMode.Value != _LastExternalTestMode && !_ExternalTestModeChangeDependency(_ExternalTestMode.Value))
            {
                // The owner refuses the new test mode: the old one is put back, which raises this
                // handler again with the accepted value.
                _ExternalTestMode.Value = _LastExternalTestMode;
                return;
            }
            _LastExternalTestMode = _ExternalTestMode.Value;

            _GebundenesProject.Update(this);
            updateViewData();
            if (Event_HasChanges != null)
                Event_HasChanges(this);

            if (sender == _InputVoltageItem && _InputVoltage.Value != _LastInputVoltage)
            {
                _LastInputVoltage = _InputVoltage.Value;
                if (Event_InputVoltageChanged != null)
                    Event_InputVoltageChanged(_InputVoltage.Value);
            }
            if ((sender == _OnFilterItem || sender == _OffFilterItem) && Event_FilterValuesChanged != null)
            {
                IVerificationValue filterItem = (IVerificationValue)sender;
                Event_FilterValuesChanged(this, (name, reactionTime) => showFilterPopup(filterItem, name, reactionTime));
            }
        }

        /// <summary>
        /// Called back by the owner for each element whose reaction time the new filter value
        /// changes; the popup of the edited filter lists them.
        /// </summary>
        private void showFilterPopup(IVerificationValue filterItem, string name, float reactionTime)
        {
            TwoWayBindingValue<string> text = (filterItem == _OnFilterItem) ? OnFilterPopupText : OffFilterPopupText;
            TwoWayBindingValue<bool> show = (filterItem == _OnFilterItem) ? ShowOnFilterToolTip : ShowOffFilterToolTip;
            String line = name + ": " + reactionTime.ToString(System.Globalization.CultureInfo.CurrentCulture) + " ms";
            text.Value = show.Value && !String.IsNullOrEmpty(text.Value) ? text.Value + Environment.NewLine + line : line;
            show.Value = true;
        }

        public event Action<eIN_Voltage> Event_InputVoltageChanged;

        public event EventHandler_iInput_HasChanges Event_HasChanges;

        public event EventHandler_iInput_FilterValuesChanged Event_FilterValuesChanged;

        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            return (Event_HasChanges != null && prospectiveHandler != null)
                && Event_HasChanges.GetInvocationList().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
        }

        public void SetExternalTestModeChangeDependency(IsExternalTestModeChangeAllowedDependency dep)
        {
            _ExternalTestModeChangeDependency = dep;
        }

        /// <summary>
        /// An input may be taken from normal use only while its port is not placed in the project.
        /// </summary>
        public bool IsDisableAllowed()
        {
            return _MyOwner == null || _MyOwner.ActivePorts == null || _MyOwner.ActivePorts.Count == 0;
        }

        /// <summary>
        /// Gives every setting the default of its base device init value, looked up as a new input
        /// looks it up, through its binding item, so each change is stored as an edit is. The mode
        /// stays: the encoder counter sets it.
        /// </summary>
        public void Restore()
        {
            String ownerId = Tools.CreateBasePortId(Id);
            IBaseDevice baseDevice = _GebundenesProject.Get.PassiveDevice.ByIndex(BindIndex).GetBase() as IBaseDevice;
            Func<String, int> initDefault = extension => baseDevice.InitValues.First(v => v.Id == ownerId + extension).Default;
            _InputVoltage.Value = (eIN_Voltage)initDefault(Id_Extensions.InputVoltage);
            _OnFilter.TextValue = Convert.ToString(initDefault(Id_Extensions.OnFilter));
            _OffFilter.TextValue = Convert.ToString(initDefault(Id_Extensions.OffFilter));
            _ExternalTestMode.Value = (eIN_ExternalTestMode)initDefault(Id_Extensions.ExternalTestMode);
            _TriggerMode.Value = (eIN_TriggerMode)initDefault(Id_Extensions.TriggerMode);
        }
        #endregion

        #region iInput properties
        public string Id
        {
            get { return (string)_Item_Id.Value; }
        }

        /// <summary>
        /// Setting a mode other than Normal hands the input to the encoder counter; its placed
        /// port is then to be deleted.
        /// </summary>
        public eIN_Mode Mode
        {
            get { return (eIN_Mode)_Mode.Value; }
            set
            {
                _DeleteActivePort = (value != eIN_Mode.Normal);
                _Mode.Value = value;
            }
        }

        public bool DeleteActivePort
        {
            get { return _DeleteActivePort; }
        }

        public bool IsTriggerInput
        {
            get { return _TriggerMode.Value != eIN_TriggerMode.NotActive; }
        }

        public ITwoWayBindingEnumItem<eIN_Voltage> InputVoltage { get { return _InputVoltage; } }
        public TwoWayBindingValue<eIN_Voltage> InputVoltageFromDataBase { get; private set; }
        public bool InputVoltageIsEnable { get { return Mode == eIN_Mode.Normal; } }
        public TwoWayBindingValue<string> TextUidHeader { get; private set; }
        public TwoWayBindingValue<string> TextExtension { get; private set; }
        public TwoWayBindingString TextName { get; private set; }
        public TwoWayBindingValue<string> OnFilterValueFromDataBase { get; private set; }
        public ITwoWayBindingMinMaxItem OnFilter { get { return _OnFilter; } }
        public TwoWayBindingValue<string> OffFilterValueFromDataBase { get; private set; }
        public ITwoWayBindingMinMaxItem OffFilter { get { return _OffFilter; } }
        public TwoWayBindingValue<bool> FilterVisibility { get; private set; }
        public TwoWayBindingValue<eIN_ExternalTestMode> ExternalTestModeFromDataBase { get; private set; }
        public ITwoWayBindingEnumItem<eIN_ExternalTestMode> ExternalTestMode { get { return _ExternalTestMode; } }
        public TwoWayBindingValue<bool> ExternalTestModeVisibility { get; private set; }
        public TwoWayBindingValue<bool> ExternalTestModeIsEnable { get; private set; }
        public TwoWayBindingValue<eIN_TriggerMode> TriggerModeFromDataBase { get; private set; }
        public ITwoWayBindingEnumItem<eIN_TriggerMode> TriggerMode { get { return _TriggerMode; } }
        public TwoWayBindingValue<bool> TriggerModeIsEnable { get; private set; }
        public TwoWayBindingValue<bool> TriggerModeVisibility { get; private set; }
        public TwoWayBindingValue<string> OnFilterPopupText { get; private set; }
        public TwoWayBindingValue<bool> ShowOnFilterToolTip { get; private set; }
        public TwoWayBindingValue<string> OffFilterPopupText { get; private set; }
        public TwoWayBindingValue<bool> ShowOffFilterToolTip { get; private set; }
        #endregion

        #region iDataItem and iBindItem
        public IProjectCore Project
        {
            get { return _GebundenesProject; }
            set
            {
                iProject newProject = value as iProject;
                if (Object.Equals(newProject, _GebundenesProject))
                    return;
                if (_AutoUpdate && _GebundenesProject != null)
                    _GebundenesProject.EventValueChanged -= handler_ProjectDataItem_ValueChanged;
                _GebundenesProject = newProject;
                if (_AutoUpdate && _GebundenesProject != null)
                    _GebundenesProject.EventValueChanged += handler_ProjectDataItem_ValueChanged;
            }
        }

        /// <summary>
        /// Turning AutoUpdate on needs a bound project, the source of the value changes.
        /// </summary>
        public bool AutoUpdate
        {
            get { return _AutoUpdate; }
            set
            {
                if (value && _GebundenesProject == null)
                    throw new FE_NullPointerException(new Error(_EC, 1, 3));
                if (value == _AutoUpdate)
                    return;
                _AutoUpdate = value;
                if (_AutoUpdate)
                    _GebundenesProject.EventValueChanged += handler_ProjectDataItem_ValueChanged;
                else if (_GebundenesProject != null)
                    _GebundenesProject.EventValueChanged -= handler_ProjectDataItem_ValueChanged;
            }
        }

        public ObservableCollection<IDataItemElement> Items { get { return _pItemsList; } }

        public string TableName
        {
            get { return _pTableName; }
            set { _pTableName = value; }
        }

        public int Index
        {
            get { return (int)_Item_Index.Value; }
            set { _Item_Index.Value = value; }
        }

        public bool ToDelete
        {
            get { return _ToDelete; }
            set { _ToDelete = value; }
        }

        public int BindIndex
        {
            get { return (int)_Item_BindIndex.Value; }
            set { _Item_BindIndex.VerificationValue = value; _Item_BindIndex.Value = value; }
        }

        public string BindTableName
        {
            get { return (string)_Item_BindTableName.Value; }
            set { _Item_BindTableName.VerificationValue = value; _Item_BindTableName.Value = value; }
        }

        public bool Equals(iDataItem Item)
        {
            return !Object.Equals(Item, null) && this.Index == Item.Index && this.TableName == Item.TableName;
        }

        /// <summary>
        /// A project change of this row is taken over by every column the user has not edited.
        /// </summary>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            if (this.TableName == tablename && this.Index == index)
            {
                foreach (IDataItemElement item in _pItemsList)
                {
                    DataItemElement element = item as DataItemElement;
                    if (element != null && element.Name == columname && element.IsChanged == false)
                    {
                        element.InitialValue = value;
                        element.Value = value;
                    }
                }
            }
        }

        public IUpdateResult UpdateHelperPre_All() { return new UpdateResult(); }
        public IUpdateResult UpdateHelperPre_This() { return new UpdateResult(); }
        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { return new UpdateResult(); }
        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { return new UpdateResult(); }
        public void GetHelper() { }
        #endregion
    }
}
