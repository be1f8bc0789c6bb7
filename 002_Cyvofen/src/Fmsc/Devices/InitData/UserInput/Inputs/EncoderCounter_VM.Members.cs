#region includes
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
#endregion

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    /// <summary>
    /// The members of the encoder counter view model that its constructors and tests use: the
    /// column names of the DeviceInitDataEncoderCounter table, the binding properties, the limits
    /// that follow mode, movement type and resolution, the mode selection and the iDataItem part.
    /// </summary>
    public partial class EncoderCounter_VM
    {
        #region statics
        public new static readonly string Table_Name = "DeviceInitDataEncoderCounter";
        public new static readonly string ColumnName_Id = "ID";
        public new static readonly string ColumnName_Mode = "MODE";
        public static readonly string ColumnName_MovementType = "MOVEMENT_TYPE";
        public static readonly string ColumnName_CountingDirection = "COUNTING_DIRECTION";
        public static readonly string ColumnName_Resolution = "RESOLUTION";
        public static readonly string ColumnName_StandstillSpeed = "STANDSTILL_SPEED";
        public static readonly string ColumnName_MaximumSpeed = "MAXIMUM_SPEED";

        /// <summary>
        /// Suffixes of the three further ports of an encoder counter, appended to its id.
        /// </summary>
        private static readonly string PortPosZero = "PosZero";
        private static readonly string PortSpeed = "Speed";
        private static readonly string PortDir = "Dir";
        #endregion

        #region limits and view data
        /// <summary>
        /// Works out the limits. While the counter is off every range is 1 to 1. Otherwise the
        /// resolution range comes from the base device for the movement type, the maximum speed
        /// reaches from 1 to the speed calculation base (linear: times 1000) divided by the
        /// resolution and by 4 in the A_B_0 encoder mode (1 in A_B and counter mode), as 003's
        /// check works it out, and the standstill speed from 1 to the maximum speed. For example,
        /// a linear counter with base 3 and resolution 2 gives a maximum speed of at most 1500.
        /// </summary>
        private void calcMinMaxValues()
        {
            if (CurrentMode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                _Resolution.Min = 1; _Resolution.Max = 1;
                _MaximumSpeed.Min = 1; _MaximumSpeed.Max = 1;
                _StandstillSpeed.Min = 1; _StandstillSpeed.Max = 1;
                return;
            }

            bool linear = (_MovementType.Value == eEC_MovementType.Linear);
            _Resolution.Min = linear ? LinMinRes : RotMinRes;
            _Resolution.Max = linear ? LinMaxRes : RotMaxRes;

            int resolution = Math.Max(1, _Resolution.Value);
            int usage = CurrentMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3 ? 4 : 1;
            _MaximumSpeed.Min = 1;
            _MaximumSpeed.Max = Math.Max(1, (linear ? LinMaxSpeedCalc * 1000 : RotMaxSpeedCalc) / resolution / usage);

            _StandstillSpeed.Min = 1;
            _StandstillSpeed.Max = Math.Max(1, _MaximumSpeed.Value);
        }

        /// <summary>
        /// Shows the settings that belong to the mode and movement type: counter settings in
        /// counter mode, encoder settings in both encoder modes, each for linear or rotary.
        /// </summary>
        private void updateMovementModeData()
        {
            eEC_Mode mode = CurrentMode;
            bool linear = (_MovementType.Value == eEC_MovementType.Linear);
            bool counter = (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3);
            bool encoder = (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 || mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3);

            _ConfigCounterLinearVisibility.Value = counter && linear;
            _ConfigCounterRotaryVisibility.Value = counter && !linear;
            _ConfigEncoderLinearVisibility.Value = encoder && linear;
            _ConfigEncoderRotaryVisibility.Value = encoder && !linear;
        }

        /// <summary>
        /// Builds the mode list, one entry per mode named and tagged with the mode's name, and
        /// selects the stored mode.
        /// </summary>
        protected override void createBindItems()
        {
            _ModeFromDataBase = new TwoWayBindingValue<eEC_Mode>();
            _CountingDirectionFromDataBase = new TwoWayBindingValue<eEC_CountingDirection>();
            _MovementTypeFromDataBase = new TwoWayBindingValue<eEC_MovementType>();
            _ResolutionFromDataBase = new TwoWayBindingValue<string>();
            _StandstillSpeedFromDataBase = new TwoWayBindingValue<string>();
            _MaximumSpeedFromDataBase = new TwoWayBindingValue<string>();

            _AllModes = new ObservableCollection<ComboBoxItem>();
            foreach (eEC_Mode mode in Enum.GetValues(typeof(eEC_Mode)))
            {
                String name = Enum.GetName(typeof(eEC_Mode), mode);
                _AllModes.Add(new ComboBoxItem() { Name = name, Tag = name, Content = Messages.Global.Get(name) });
            }
            updateModeAvailability();

            _LastMode = CurrentMode;
            _SelectedMode = new TwoWayBindingValue<ComboBoxItem>();
            _SelectedMode.Value = modeItem(_LastMode);
            _SelectedMode.PropertyChanged += handler_SelectedMode_PropertyChanged;
        }

        /// <summary>
        /// Mirrors the stored values and reports the counter and its four ports to the project,
        /// each port enabled as far as the mode uses it.
        /// </summary>
        protected override void updateViewData()
        {
            _ModeFromDataBase.Value = (eEC_Mode)_Mode.VerificationValue;
            _CountingDirectionFromDataBase.Value = (eEC_CountingDirection)(valueItem(ColumnName_CountingDirection)).VerificationValue;
            _MovementTypeFromDataBase.Value = (eEC_MovementType)(valueItem(ColumnName_MovementType)).VerificationValue;
            _ResolutionFromDataBase.Value = Convert.ToString(valueItem(ColumnName_Resolution).VerificationValue);
            _StandstillSpeedFromDataBase.Value = Convert.ToString(valueItem(ColumnName_StandstillSpeed).VerificationValue);
            _MaximumSpeedFromDataBase.Value = Convert.ToString(valueItem(ColumnName_MaximumSpeed).VerificationValue);
            updatePorts();
        }

        /// <summary>
        /// Off uses none of the ports. Encoder A/B uses all four; encoder A/B/0 all but the
        /// direction port; the counter the counter and speed ports.
        /// </summary>
        private void updatePorts()
        {
            if (_GebundenesProject == null)
                return;
            // A counter without ports is stored all the same: the device's init data ask for both.
            if (!_IsAvailable)
            {
                _GebundenesProject.Update(new iDataItem[] { this }, true);
                return;
            }

            eEC_Mode mode = CurrentMode;
            bool on = (mode != eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive);
            _MyOwner.Enable = on;
            _PortPosSpeed.Enable = on;
            _PortPosZero.Enable = (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 || mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3);
            _PortPosDir.Enable = (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2);
            _GebundenesProject.Update(new iDataItem[] { this, _MyOwner, _PortPosSpeed, _PortPosZero, _PortPosDir }, true);
        }

        private IVerificationValue valueItem(String columnName)
        {
            return _pItemsList.FirstOrDefault(item => item.Name == columnName) as IVerificationValue;
        }

        private ComboBoxItem modeItem(eEC_Mode mode)
        {
            String name = Enum.GetName(typeof(eEC_Mode), mode);
            return _AllModes.FirstOrDefault(item => (string)item.Tag == name);
        }

        private void updateModeAvailability()
        {
            if (_AllModes == null)
                return;
            modeItem(eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3).IsEnabled = _CounterModeAvailable;
            modeItem(eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2).IsEnabled = _Encoder_A_B_ModeAvailable;
            modeItem(eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3).IsEnabled = _Encoder_A_B_0_ModeAvailable;
        }
        #endregion

        #region handlers
        /// <summary>
        /// A newly selected mode is taken only if the owner allows it; otherwise the old entry is
        /// selected again. A taken mode is stored as value and verification value, the inputs it
        /// takes away give up their placed ports, and the change is reported.
        /// </summary>
        private void handler_SelectedMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ComboBoxItem item = _SelectedMode.Value;
            if (item == null)
                return;
            eEC_Mode newMode = (eEC_Mode)Enum.Parse(typeof(eEC_Mode), (string)item.Tag);
            if (newMode == _LastMode && newMode == CurrentMode)
                return;
            if (_IsModeChangeAllowed != null && !_IsModeChangeAllowed(newMode))
            {
                _SelectedMode.Value = modeItem(_LastMode);
                return;
            }

            eEC_Mode oldMode = _LastMode;
            _LastMode = newMode;
            _DeleteActivePort = (newMode != eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive);
            _Mode.Value = newMode;
            _Mode.VerificationValue = newMode;

            calcMinMaxValues();
            updateMovementModeData();
            updatePorts();
            if (_ModeChangedHandler != null)
                _ModeChangedHandler(this, oldMode, newMode);
        }

        /// <summary>
        /// Movement type, resolution and maximum speed all move the limits; the movement type also
        /// decides which settings are shown. Only a changed value counts: the limits set here
        /// raise changes of their own, which must not start the calculation again.
        /// </summary>
        private void handler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value")
                return;
            if (sender == _MovementType)
                updateMovementModeData();
            calcMinMaxValues();
        }

        /// <summary>
        /// An accepted name is given to the owner port, which carries the name in the project.
        /// </summary>
        private void handler_TextName_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_IsAvailable && _TextName.Error == "" && _MyOwner.Name != _TextName.Text)
            {
                _MyOwner.Name = _TextName.Text;
                if (_GebundenesProject != null)
                    _GebundenesProject.Update(new iDataItem[] { _MyOwner }, true);
            }
        }

        public void handler_iEncoderCounter_HasChanges(object sender)
        {
            if (_HasChangesHandler != null)
                _HasChangesHandler(this);
            updateViewData();
        }

        private void handler_BindItem_BindIndexChanged(object sender)
        {
            if (_BindIndexChangedHandler != null)
                _BindIndexChangedHandler(this);
        }

        private void handler_BindItem_BindTableNameChanged(object sender)
        {
            if (_BindTableNameChangedHandler != null)
                _BindTableNameChangedHandler(this);
        }

        public new event EventHandler_iEncoderCounter_HasChanges Event_HasChanges
        {
            add { _HasChangesHandler += value; }
            remove { _HasChangesHandler -= value; }
        }

        public event EventHandler_iEncoderCounter_ModeChanged Event_ModeChanged
        {
            add { _ModeChangedHandler += value; }
            remove { _ModeChangedHandler -= value; }
        }

        public new bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            return (_HasChangesHandler != null && prospectiveHandler != null)
                && _HasChangesHandler.GetInvocationList().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
        }

        /// <summary>
        /// Gives the resolution the default of its base device init value for the movement type,
        /// looked up as the constructors look up the init values, or while the counter is off its
        /// off limit (1, as calcMinMaxValues sets it), through its binding item, so the change is
        /// stored as an edit is; the other settings have no init value. Selects the stored mode
        /// again.
        /// </summary>
        public new void Restore()
        {
            String ownerId = Cyvofen.Core.Tools.CreateBasePortId(Id);
            IBaseDevice baseDevice = _GebundenesProject.Get.PassiveDevice.ByIndex(BindIndex).GetBase() as IBaseDevice;
            String extension = (_MovementType.Value == eEC_MovementType.Linear) ? Id_Extensions.Init_LinResolution : Id_Extensions.Init_RotResolution;
            _Resolution.TextValue = (CurrentMode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive) ? Convert.ToString(_Resolution.Min)
                : Convert.ToString(baseDevice.InitValues.First(v => v.Id == ownerId + extension).Default);
            _SelectedMode.Value = modeItem(CurrentMode);
        }
        #endregion

        #region iEncoderCounter properties
        public new string Id { get { return (string)_Item_Id.Value; } }
        public bool IsAvailable { get { return _IsAvailable; } }
        public new bool DeleteActivePort { get { return _DeleteActivePort; } }
        public eEC_Mode CurrentMode { get { return (eEC_Mode)_Mode.Value; } }
        public new TwoWayBindingValue<string> TextUidHeader { get { return _TextUidHeader; } }
        public TwoWayBindingValue<string> TextUidHeaderExtension { get { return _TextUidHeaderExtension; } }
        public new TwoWayBindingString TextName { get { return _TextName; } }
        public TwoWayBindingValue<eEC_Mode> ModeFromDataBase { get { return _ModeFromDataBase; } }
        public TwoWayBindingValue<eEC_MovementType> MovementTypeFromDataBase { get { return _MovementTypeFromDataBase; } }
        public ITwoWayBindingEnumItem<eEC_MovementType> MovementType { get { return _MovementType; } }
        public TwoWayBindingValue<bool> ConfigCounterLinearVisibility { get { return _ConfigCounterLinearVisibility; } }
        public TwoWayBindingValue<bool> ConfigCounterRotaryVisibility { get { return _ConfigCounterRotaryVisibility; } }
        public TwoWayBindingValue<bool> ConfigEncoderLinearVisibility { get { return _ConfigEncoderLinearVisibility; } }
        public TwoWayBindingValue<bool> ConfigEncoderRotaryVisibility { get { return _ConfigEncoderRotaryVisibility; } }
        public TwoWayBindingValue<eEC_CountingDirection> CountingDirectionFromDataBase { get { return _CountingDirectionFromDataBase; } }
        public ITwoWayBindingEnumItem<eEC_CountingDirection> CountingDirection { get { return _CountingDirection; } }
        public TwoWayBindingValue<string> ResolutionFromDataBase { get { return _ResolutionFromDataBase; } }
        public ITwoWayBindingMinMaxItem Resolution { get { return _Resolution; } }
        public TwoWayBindingValue<string> StandstillSpeedFromDataBase { get { return _StandstillSpeedFromDataBase; } }
        public ITwoWayBindingMinMaxItem StandstillSpeed { get { return _StandstillSpeed; } }
        public TwoWayBindingValue<string> MaximumSpeedFromDataBase { get { return _MaximumSpeedFromDataBase; } }
        public ITwoWayBindingMinMaxItem MaximumSpeed { get { return _MaximumSpeed; } }

        public bool CounterModeAvailable
        {
            get { return _CounterModeAvailable; }
            set { _CounterModeAvailable = value; updateModeAvailability(); }
        }

        public bool Encoder_A_B_ModeAvailable
        {
            get { return _Encoder_A_B_ModeAvailable; }
            set { _Encoder_A_B_ModeAvailable = value; updateModeAvailability(); }
        }

        public bool Encoder_A_B_0_ModeAvailable
        {
            get { return _Encoder_A_B_0_ModeAvailable; }
            set { _Encoder_A_B_0_ModeAvailable = value; updateModeAvailability(); }
        }
        #endregion

        #region iDataItem and iBindItem
        public new IProjectCore Project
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

        public new bool AutoUpdate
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

        public new ObservableCollection<IDataItemElement> Items { get { return _pItemsList; } }

        public new string TableName
        {
            get { return _pTableName; }
            set { _pTableName = value; }
        }

        public new int Index
        {
            get { return (int)_Item_Index.Value; }
            set { _Item_Index.Value = value; }
        }

        public new bool ToDelete
        {
            get { return _ToDelete; }
            set { _ToDelete = value; }
        }

        public new int BindIndex
        {
            get { return (int)_Item_BindIndex.Value; }
            set { _Item_BindIndex.VerificationValue = value; _Item_BindIndex.Value = value; }
        }

        public new string BindTableName
        {
            get { return (string)_Item_BindTableName.Value; }
            set { _Item_BindTableName.VerificationValue = value; _Item_BindTableName.Value = value; }
        }

        public new bool Equals(iDataItem Item)
        {
            return !Object.Equals(Item, null) && this.Index == Item.Index && this.TableName == Item.TableName;
        }

        /// <summary>
        /// A project change of this row is taken over by every column the user has not edited.
        /// </summary>
        public new void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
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

        public new IUpdateResult UpdateHelperPre_All() { return new UpdateResult(); }
        public new IUpdateResult UpdateHelperPre_This() { return new UpdateResult(); }
        public new IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { return new UpdateResult(); }
        public new IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { return new UpdateResult(); }
        public new void GetHelper() { }
        #endregion

        private partial class Test_EncoderCounter
        {
            private bool eventHasChangesTest;
            private bool eventModeChangedTest;
        }
    }
}
