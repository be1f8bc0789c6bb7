/*
 * Builds and runs the configuration window for type-0 devices. The constructor checks the passive
 * device, creates the input, fast switch-off, output coupling and safety output off-delay models,
 * hosts them in tabs, and hides the tabs a device variant lacks. When the encoder mode of input
 * group A or B changes, the change becomes an input usage sent to the fast switch-off control;
 * usage changes coming back lock or unlock encoder modes. Each change event from the four
 * sub-controls sets a per-area flag and recomputes SaveEnable and CanClose. Nested NUnit fixtures
 * with stub devices and projects drive these paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Documents;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Devices.InitData.UserInput;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Devices.InitData;
using System.Globalization;
using System.Collections.ObjectModel;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0
{
    #region For Testing
    using NUnit.Framework;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.Core.Interfaces.Enums;
    using System.Reflection;
    using Cyvofen.Fmsc.Projects.Data.Active;
    using Cyvofen.Fmsc.Projects.Data.Passive;
    using Cyvofen.Fmsc.Projects.Get;
    using System.Collections.ObjectModel;
    using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
    #endregion

    /// <summary>
    /// Interaction logic for DeviceType0_Config.xaml
    /// </summary>
    public partial class DeviceType0_Config : Window
    {
        /// <summary>
        /// Suffixes appended to the passive device's Id to form the Ids of the four sub-components.
        /// For example, Cyvofen_Id_Dev_0_Fmsc_Master_Advanced plus Inputs gives
        /// Cyvofen_Id_Dev_0_Fmsc_Master_Advanced+Inputs. Test_DeviceType0_Config asserts that each
        /// sub-component reports exactly such a combined Id. The members are static readonly
        /// fields, so they are read as Id_Extensions.Inputs and so on, and the code never creates a
        /// value of the struct.
        /// </summary>
        public struct Id_Extensions
        { 
             public static readonly string Inputs = "+Inputs";
             public static readonly string FastSwitchOffControl = "+FastSwitchOffControl";
             public static readonly string OutputCouplingControl = "+OutputCouplingControl";
             /// <summary>
             /// The constructor uses this suffix only on the path that builds a new
             /// OutputOffDelay_VM because the project returned no off-delay record for the device.
             /// An object found through ByBinding is used as returned, and this suffix is not
             /// applied to it.
             /// </summary>
             public static readonly string OutputOffDelayInternalError = "+OutputOffDelayInternalError";
        }

        /// <summary>
        /// Shared by the constructor and the tab handler: its ReadOnly value decides whether the
        /// four sub-controls can be edited, whether SaveEnable may start as true, and whether the
        /// Defaults button is offered on the input tab.
        /// </summary>
        private iProject _project;
        private iPassiveDevice _passiveDevice;
        /// <summary>
        /// Holds the optional openDeviceHelp callback from the constructor. Null is allowed and
        /// makes handler_Button_Help_Click do nothing.
        /// </summary>
        private Action HelpButtonClicked_handler;
        /// <summary>
        /// The input groups, reached as A and B or by index 0 and 1. The validation and name-error
        /// scans index this object, and the encoder mode handlers and the fast switch-off code read
        /// its encoder counters.
        /// </summary>
        private InputControl _Inputs;
        private FastSwitchOffControl _FastSwitchOffControl;
        private OutputCouplingControl _OutputCouplingControl;
        /// <summary>
        /// Declared through the interface because the value comes either from the project lookup or
        /// from a newly built OutputOffDelay_VM. The change handler recognises events from it by
        /// calling Equals against this field.
        /// </summary>
        private IOutputOffDelayInternalError _OutputOffDelayInternalError;
        /// <summary>
        /// Error configuration passed to every Error built in this class, with error numbers 1 to 3
        /// for a null device, a bad Id prefix and an unknown variant. The instance initializer can
        /// read the static errStream because static fields are initialised before the first
        /// instance is created.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 108);
        /// <summary>
        /// The four area flags below are set to true only in handler_DeviceType0_Config_HasChanges,
        /// when the matching sub-control reports a change. No method of the window resets them to
        /// false; only the nested tests do that, so they can detect the next change.
        /// </summary>
        private TwoWayBindingValue<bool> _InputConfigHasChanges = new TwoWayBindingValue<bool>();
        private TwoWayBindingValue<bool> _FastSwitchOffConfigHasChanges= new TwoWayBindingValue<bool>();
        private TwoWayBindingValue<bool> _OutputCouplingConfigHasChanges = new TwoWayBindingValue<bool>();
        private TwoWayBindingValue<bool> _OutputOffDelayConfigHasChanges = new TwoWayBindingValue<bool>();
        /// <summary>
        /// Backing value for SaveEnable. The constructor gives it its first value. After that,
        /// every change event overwrites it with the combined result of the two validation checks.
        /// </summary>
        private TwoWayBindingValue<bool> _SaveEnable = new TwoWayBindingValue<bool>();
        /// <summary>
        /// Backing value for DefaultsEnable. It stays false until ConfigurationTabs raises its
        /// first SelectionChanged, because the constructor never sets it.
        /// </summary>
        private TwoWayBindingValue<bool> _DefaultsEnable = new TwoWayBindingValue<bool>();
        /// <summary>
        /// Backing value for CanClose. The constructor sets it from isNoInputNameError, every
        /// change event sets it again, and the Closing handler reads it to decide whether closing
        /// is vetoed.
        /// </summary>
        private TwoWayBindingValue<bool> _CanClose = new TwoWayBindingValue<bool>();
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="passiveDevice">Zu bearbeitendes PassivDevice</param>
        /// <param name="dialogService"></param>
        /// <param name="openDeviceHelp">Aktion zum Öffnen der Hilfsdatei falls nicht null</param>
        public DeviceType0_Config(iPassiveDevice passiveDevice,IDialogService dialogService, Action openDeviceHelp = null)
        {
            // A null device is rejected before any field is assigned, with error number 1. The Id
            // check below would otherwise dereference it.
            if (passiveDevice == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }
            // The Id must be non-null, non-empty and start with Cyvofen_Id_Dev_0. StartsWith
            // without a comparison argument is case-sensitive, so cyvofen_id_dev_0_fmsc_master_eco
            // fails here even though setConfigAvailability later compares lower-cased Ids.
            // Cyvofen_Id_Dev_0_Fmsc_Master_Eco passes both checks.
            if  (passiveDevice.Id == null || passiveDevice.Id == String.Empty || !(passiveDevice.Id.StartsWith("Cyvofen_Id_Dev_0")))
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }
            
            // The cast uses as, so a project that does not implement iProject yields null. The
            // code below reads _project.Get and _project.ReadOnly directly, so an iProject is a
            // precondition of this constructor.
            _project = passiveDevice.Project as iProject;
            _passiveDevice = passiveDevice;
            // The input control is created first because the next lines subscribe to its encoder
            // counters and filter events. The fast switch-off synchronisation further down also
            // reads Inputs.
            _Inputs = new InputControl(passiveDevice.Id+ Id_Extensions.Inputs,passiveDevice,dialogService);

            
            // Each group's encoder mode change goes to its own handler. That handler tells the
            // fast switch-off control which of inputs 1 to 3 in that group the encoder now
            // occupies or releases.
            _Inputs.A.EncoderCounter.Event_ModeChanged  += handler_Inputs_A_EncoderCounter_ModeChanged;
            _Inputs.B.EncoderCounter.Event_ModeChanged  += handler_Inputs_B_EncoderCounter_ModeChanged;
            
            // Both groups share one filter handler. It recomputes the reaction time of every fast
            // switch-off element, whichever group's filter changed.
            _Inputs.A.Event_FilterValueChanged += filter_PropertyChanged;
            _Inputs.B.Event_FilterValueChanged += filter_PropertyChanged;

            HelpButtonClicked_handler = openDeviceHelp;
            
            _FastSwitchOffControl = new FastSwitchOffControl(passiveDevice.Id + Id_Extensions.FastSwitchOffControl, passiveDevice, dialogService);
            // Subscribed before the manual call further down. That call passes the current usages
            // directly, and later usage changes raised by the control arrive through this event.
            _FastSwitchOffControl.Event_FastSwitchOffUsedInputs_Changed  += handler_FastSwitchOffControl_InputUsagesChanged;
            // Looks up the safety output off-delay record bound to this device through its table
            // name and row index. Null means the project holds no such record, and a new view
            // model is created below.
            _OutputOffDelayInternalError = _project.Get.DeviceInitDataSafetyOutputDelay.ByBinding(passiveDevice.TableName, passiveDevice.Index);

            bool newOffDelay = false;
            if (_OutputOffDelayInternalError == null)
            {
                newOffDelay = true;
                _OutputOffDelayInternalError = new OutputOffDelay_VM(passiveDevice.Id + Id_Extensions.OutputOffDelayInternalError, passiveDevice);

            }
            // SaveEnable starts as true only when the off-delay object had to be newly built and
            // the project is writable. For example, ReadOnly false and ByBinding returning null
            // give true. With an existing record, or in a read-only project, it starts false and
            // changes only when a change event reruns the validation.
            SaveEnable.Value = _project.ReadOnly? false : newOffDelay;
            _OutputCouplingControl = new OutputCouplingControl(passiveDevice.Id + Id_Extensions.OutputCouplingControl, passiveDevice);
            // Runs the usage handler once by hand with the usages the fast switch-off control
            // holds now. This brings the encoder mode availability of both groups in line with the
            // stored switch-off elements before the window is shown. Test_DeviceType0_Config
            // relies on it: it expects all three A modes to be locked when an element uses inputs
            // 1A, 2A and 3A.
            InputUsage usages = _FastSwitchOffControl.InputUsages;
            handler_FastSwitchOffControl_InputUsagesChanged(_FastSwitchOffControl, usages);
            
            // Computed before any change event, so a device opened with an invalid input name
            // cannot be closed until that name is corrected or another change makes the scan pass.
            CanClose.Value = isNoInputNameError(); 
            // InitializeComponent assigns the named XAML elements such as XAML_InputConfig and
            // ConfigurationTabs. Every access to them, including the one in setConfigAvailability,
            // must come after this call.
            InitializeComponent();
            XAML_OutputCoupling.Content =_OutputCouplingControl;
            XAML_OutputOffDelayInternalError.Content = new OutputOffDelayInternalError(_OutputOffDelayInternalError);
            XAML_InputConfig.Content = _Inputs ;
            // Attached only after InitializeComponent. DefaultsEnable is therefore decided by the
            // first SelectionChanged raised by the tab control, and it is false before that.
            ConfigurationTabs.SelectionChanged += ConfigurationTabs_SelectionChanged;
            XAML_FastSwitchOff.Content = _FastSwitchOffControl;
            // Calls both mode handlers with the old and new mode both equal to the current mode.
            // This reports the encoder's present claim to the fast switch-off control without
            // releasing anything. For example, current mode CounterInput3 gives I3a IsUsed, and
            // I1a and I2a stay Ignore because oldMode is not an encoder mode. As a side effect,
            // resetInputConfig clears the external test and trigger settings of the claimed
            // inputs.
            handler_Inputs_A_EncoderCounter_ModeChanged(_Inputs.A.EncoderCounter, _Inputs.A.EncoderCounter.CurrentMode, _Inputs.A.EncoderCounter.CurrentMode);
            handler_Inputs_B_EncoderCounter_ModeChanged(_Inputs.B.EncoderCounter, _Inputs.B.EncoderCounter.CurrentMode, _Inputs.B.EncoderCounter.CurrentMode);
            // Description text, localised texts, title suffix and size limits apply only when a
            // global message source exists. The test setup installs a MessagesStub so that this
            // branch runs there as well.
            if (Messages.Global != null)
            {
                ConfigDescription.Text = Messages.Global.Get(passiveDevice.Id + "+DeviceConfigDescription");
                AutoMessageWpfWindow.SetText(this, Messages.Global);
                // Appends the device number to the title loaded from the messages. With the test
                // stub, whose DeviceNr is 0, the title ends in " 0".
                this.Title = this.Title + " " + passiveDevice.DeviceNr;
                // Limits the window to the primary screen's full working size minus 100
                // device-independent units in each direction. For example, a
                // FullPrimaryScreenHeight of 1040 gives a maximum of 940, so a 1000-high window is
                // cut to 940 and a 700-high one is left unchanged.
                double maxHeight = SystemParameters.FullPrimaryScreenHeight-100;
                double maxWith = SystemParameters.FullPrimaryScreenWidth-100;
                if (this.Height >maxHeight)
                {
                    this.Height = maxHeight;
                }
                if (this.Width > maxWith)
                {
                    this.Width = maxWith;
                }
            }
            // A read-only project blocks editing in all four sub-controls. Three use IsEnabled;
            // the off-delay model is held only as an interface and is gated through its
            // IsEditAllowed binding value.
            _FastSwitchOffControl.IsEnabled = !_project.ReadOnly;
            _OutputOffDelayInternalError.IsEditAllowed.Value = !_project.ReadOnly;
            _Inputs.IsEnabled = !_project.ReadOnly;
            _OutputCouplingControl.IsEnabled = !_project.ReadOnly ;

            // The change handlers are attached only after all the setup calls above. Any
            // Event_HasChanges raised during construction therefore reaches no handler here, and
            // neither sets an area flag nor reruns validation. The tests' start conditions, with
            // no change flag set, depend on this order.
            _FastSwitchOffControl.Event_HasChanges += handler_DeviceType0_Config_HasChanges;
            _Inputs.Event_HasChanges +=handler_DeviceType0_Config_HasChanges;
            _OutputOffDelayInternalError.Event_HasChanges += handler_DeviceType0_Config_HasChanges;
            _OutputCouplingControl.Event_HasChanges +=handler_DeviceType0_Config_HasChanges;

            // Runs last. An Id that passed the prefix check but names no known variant throws
            // FE_InvalidDataException here, after the child controls and event subscriptions have
            // already been set up.
            setConfigAvailability(passiveDevice.Id);
        }

        /// <summary>
        /// DefaultsEnable becomes true only while the input tab is selected and the project is
        /// writable. Any other tab, or no selection at all, sets it to false. This matches
        /// handler_Button_Defaults_Click, which restores input settings only.
        /// </summary>
        private void ConfigurationTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool enableDefaults = false;
            object item = ConfigurationTabs.SelectedItem;
            if (item != null)
            {
                // Matches only when the selected item is the XAML_InputConfig element itself,
                // since the comparison is by reference with ConfigurationTabs.SelectedItem.
                if (item  == XAML_InputConfig)
                {
                    enableDefaults = !_project.ReadOnly;
                }
            }
            
               
            DefaultsEnable.Value = enableDefaults;
            
        }
        /// <summary>
        /// Lower-cases the Id with the invariant culture and maps each of the ten known variants to
        /// the visibility of the output coupling, fast switch-off and off-delay panels. For
        /// example, Cyvofen_Id_Dev_0_Fmsc_StandardSlave_Advanced becomes
        /// cyvofen_id_dev_0_fmsc_standardslave_advanced and shows both output coupling and fast
        /// switch-off. Only the two eco variants collapse the off-delay panel; every other case
        /// leaves it as set in the markup. The input panel is never touched.
        /// </summary>
        private void setConfigAvailability(string deviceId)
        {
            string deviceIdLower = deviceId.ToLower(CultureInfo.InvariantCulture);

            switch (deviceIdLower)
            {
                case "cyvofen_id_dev_0_fmsc_master_eco":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;
                    XAML_OutputOffDelayInternalError.Visibility = Visibility.Collapsed;

                    break;
                case "cyvofen_id_dev_0_fmsc_master_basic":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;

                    break;
                case "cyvofen_id_dev_0_fmsc_master_advanced":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Visible;

                    break;
                case "cyvofen_id_dev_0_fmsc_master_profi":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Visible;

                    break;
                case "cyvofen_id_dev_0_fmpc_master_eco":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;
                    XAML_OutputOffDelayInternalError.Visibility = Visibility.Collapsed;


                    break;
                case "cyvofen_id_dev_0_fmpc_master_basic":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;

                    break;
                    
                case "cyvofen_id_dev_0_fmsc_standardslave_basic":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;

                    break;
                case "cyvofen_id_dev_0_fmsc_standardslave_advanced":

                    XAML_OutputCoupling.Visibility = Visibility.Visible;
                    XAML_FastSwitchOff.Visibility = Visibility.Visible;

                    break;
                case "cyvofen_id_dev_0_fmsc_standardslave_profi":

                    XAML_OutputCoupling.Visibility = Visibility.Visible;
                    XAML_FastSwitchOff.Visibility = Visibility.Visible;

                    break;
                case "cyvofen_id_dev_0_fmpc_standardslave_basic":

                    XAML_OutputCoupling.Visibility = Visibility.Collapsed;
                    XAML_FastSwitchOff.Visibility = Visibility.Collapsed;

                    break;
                // Any Id outside the ten strings above ends construction with error number 3, even
                // though the constructor's prefix check accepted it.
                default:
                    throw new FE_InvalidDataException(new Error(_EC, 3, 1));
            }


        }
        /// <summary>
        /// gibt an, dass in den Eingangseinstellungen Änderungen vorgenommen wurden
        /// </summary>
        public TwoWayBindingValue<bool> InputConfigHasChanges
        {
            // This getter and those below return the same object on every call and have no setter.
            // Bindings and the handlers in this class therefore always share one instance, and
            // only its Value changes.
            get { return _InputConfigHasChanges; }
        }
        /// <summary>
        /// gibt an, dass in den Schnellabschaltungseinstellungen Änderungen vorgenommen wurden
        /// </summary>
        public TwoWayBindingValue<bool> FastSwitchOffConfigHasChanges
        {
            get { return _FastSwitchOffConfigHasChanges; }
        }
        /// <summary>
        /// gibt an, dass in den Ausgangskopplungseinstellungen Änderungen vorgenommen wurden
        /// </summary>
        public TwoWayBindingValue<bool> OutputCouplingConfigHasChanges
        {
            get { return _OutputCouplingConfigHasChanges; }
        }
        /// <summary>
        /// gibt an, dass in den Einstellungen für verzögertes Abschalten von internen Fehlern Änderungen vorgenommen wurden
        /// </summary>
        public TwoWayBindingValue<bool> OutputOffDelayConfigHasChanges
        {
            get { return _OutputOffDelayConfigHasChanges; }
        }

        /// <summary>
        /// gibt an, ob gespeichert werden kann. Werden daten über Projects.Update() gespeichert, muss dieses Flag auf true gesetzt werden. Ist ein zu speichernder Wert ungültig,muss es auf false gesetzt sein.
        /// </summary>
        public TwoWayBindingValue<bool> SaveEnable
        {
            get { return _SaveEnable; }
        }
        /// <summary>
        /// gibt an, ob die Wiederherstellung der Werkseinstellungen erlaubt werden
        /// </summary>
        public TwoWayBindingValue<bool> DefaultsEnable
        {
            get { return _DefaultsEnable; }
        }
        /// <summary>
        /// gibt an, ob die GUI geschlossen werden kann
        /// </summary>
        public TwoWayBindingValue<bool> CanClose
        {
            get { return _CanClose; }
        }

        /// <summary>
        /// Eventhandler Met bei wertänderung von FilterOn. Argumente: sender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="filterPopupCallback"></param>
        private void filter_PropertyChanged(object sender, Action<string, float> filterPopupCallback)
        {
            // Only an iInput sender triggers the update; null or any other sender is ignored. For
            // each fast switch-off element the reaction time is recomputed from the current input
            // settings. A result of -1.0 is not reported; any other result is passed, with the
            // element's display name, to the callback supplied with the event. For example, an
            // element named Stop1 with a result of 12.5 leads to filterPopupCallback("Stop1",
            // 12.5).
            if (sender != null && sender is iInput)
            {
                foreach (FastSwitchOffElement item in _FastSwitchOffControl.Elements)
                {
                    // Each FastSwitchOffElement view carries its view model in DataContext. The
                    // reaction time logic lives on that view model, not on the view.
                    var fsoe = item.DataContext as iFastSwitchOffElement;
                    Single result = fsoe.UpdateReactionTime(this.Inputs);
                    if (result != -1.0f)
                    {
                        filterPopupCallback(fsoe.TextName.Value, result);
                    }
                }
            }
        }
        /// <summary>
        /// Inputkonfig als EigenschaftsHilfsklasse
        /// </summary>
        public InputControl Inputs
        {
            get { return _Inputs; }
        }

        /// <summary>
        /// Schnellabschaltung als EigenschaftsHilfsklasse
        /// </summary>
        public FastSwitchOffControl FastSwitchOffControl
        {
            get { return _FastSwitchOffControl; }
        }

        /// <summary>
        /// AusgangsKopplung als EigenschaftsHilfsklasse
        /// </summary>
        public OutputCouplingControl OutputCouplingControl
        {
            get { return _OutputCouplingControl; }
        }

        /// <summary>
        /// verzögerte Abschaltung von internen Fehlern als EigenschaftsHilfsklasse
        /// </summary>
        public IOutputOffDelayInternalError OutputOffDelayInternalError
        {
            get { return _OutputOffDelayInternalError; }
        }


        /// <summary>
        /// For group A and then group B, decides which encoder modes may still be offered, based on
        /// which of inputs 1, 2 and 3 the fast switch-off elements use. The mode handlers show
        /// which inputs each mode needs: counter needs input 3, encoder A/B needs inputs 1 and 2,
        /// and encoder A/B/0 needs all three. The two facts, input 1 or 2 used and input 3 used,
        /// give four mutually exclusive cases, so exactly one block acts per group. Every lock is
        /// guarded by the current mode, so the selected mode itself is never locked.
        /// </summary>
        private void handler_FastSwitchOffControl_InputUsagesChanged(object sender,InputUsage inputUsage)
        {
            #region for handler I
            //FSO 1A=?  1B=?   SC 1A=?  1B=?
            if (inputUsage.I1a==eInputStates.IsUsed || inputUsage.I2a==eInputStates.IsUsed)
            {
                //FSO 3A=?  3B=? 
                if (inputUsage.I3a == eInputStates.IsUsed)//I3a
                {
                    // Case 1, inputs 1 or 2 and input 3 in use: all three modes collide with the
                    // switch-off usage, so each is locked unless it is the current mode. A mode
                    // that is already unavailable stays unavailable, because only modes that are
                    // available are touched.
                    if (Inputs.A.EncoderCounter.CounterModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                    {
                        Inputs.A.EncoderCounter.CounterModeAvailable = false;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                    {
                        Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable  = false;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable = false;
                    }
                }
            }
            //FSO 1A=?  1B=?   SC 1A=?  1B=?
            if (inputUsage.I1a == eInputStates.IsUsed || inputUsage.I2a == eInputStates.IsUsed) 
            {
            
                //FSO 3A=?  3B=?   SC 3A=?  3B=?
                if (inputUsage.I3a != eInputStates.IsUsed)//!I3a
                {
                    //Jedwede bereits gesperrten Modi können nun freigegeben werden
                    if (Inputs.A.EncoderCounter.CounterModeAvailable == false)
                    {
                         // Case 2, input 1 or 2 in use and input 3 free: counter is unlocked, and
                         // both encoder modes are locked unless current. If encoder A/B is still
                         // available after that step, which happens only when it is the current
                         // mode, A/B/0 is made available too. Example: I1a IsUsed, I3a NotUsed and
                         // current mode NotActive leave counter available and both encoder modes
                         // locked, as Test_FastSwitchOff_InputUsagesChanged expects.
                         Inputs.A.EncoderCounter.CounterModeAvailable = true;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable = false;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable = false;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable == true )
                    {
                        Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable = true;
                    }
                }
            }
            //!FSO 1A!=?  1B!=?   SC 1A=?  1B=?
            if (inputUsage.I1a != eInputStates.IsUsed && inputUsage.I2a != eInputStates.IsUsed)
            {
                //FSO 3A!=?  3B!=?   SC 3A=?  3B=?
                if (inputUsage.I3a == eInputStates.IsUsed)//I3a
                {
                    // Case 3, only input 3 in use: counter is locked unless current, encoder A/B
                    // is unlocked because it does not need input 3, and A/B/0 is locked unless
                    // current. Example: only Input3A high with mode NotActive gives counter
                    // locked, A/B available and A/B/0 locked.
                    if (Inputs.A.EncoderCounter.CounterModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                    {
                         Inputs.A.EncoderCounter.CounterModeAvailable = false;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable == false)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable = true;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.A.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable = false;
                    }
                }
            }
            //!FSO 1A!=?  1B!=?   SC 1A=?  1B=?
            if (inputUsage.I1a != eInputStates.IsUsed && inputUsage.I2a != eInputStates.IsUsed)
            {
                //FSO 3A!=?  3B!=?   SC 3A!=?  3B!=?
                if (inputUsage.I3a != eInputStates.IsUsed && inputUsage.I3a != eInputStates.IsUsed)//!I3A
                {
                    //Jede Beschränkung durch Schnellabschaltung entfernen
                    if (Inputs.A.EncoderCounter.CounterModeAvailable == false)
                    {
                         // Case 4, none of inputs 1 to 3 in use: every lock set in cases 1 to 3 is
                         // lifted, so all three modes become available again. The inner condition
                         // tests I3a twice, which is the same as testing it once.
                         Inputs.A.EncoderCounter.CounterModeAvailable = true;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable == false)
                    {
                         Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable = true;
                    }
                    if (Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable == false)
                    {
                        Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable = true;
                    }
                    
                   
                }
            }
            #endregion
            #region for handler II
            //FSO 1A=?  1B=?   SC 1A=?  1B=?
            if (inputUsage.I1b == eInputStates.IsUsed || inputUsage.I2b == eInputStates.IsUsed) 
            {
                //FSO 3A=?  3B=?   SC 3A=?  3B=?
                if (inputUsage.I3b == eInputStates.IsUsed) //I3b
                {
                    // Same four cases as for group A, applied to I1b, I2b, I3b and
                    // Inputs.B.EncoderCounter. The groups are evaluated independently, so an
                    // element using input 1A never locks a B mode, and the reverse holds too.
                    if (Inputs.B.EncoderCounter.CounterModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                    {
                        Inputs.B.EncoderCounter.CounterModeAvailable = false;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                    {
                        Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable = false;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable =false;
                    }
                }
            }
            //FSO 1A=?  1B=?   SC 1A=?  1B=?
            if (inputUsage.I1b == eInputStates.IsUsed || inputUsage.I2b == eInputStates.IsUsed)
            {
                //FSO 3A!=?  3B!=?   SC 3A=?  3B=?
                if (inputUsage.I3b != eInputStates.IsUsed) //!I3b
                {
                    // Case 2 for group B: counter unlocked, encoder modes locked unless current,
                    // and A/B/0 made available again when A/B is still available, which again
                    // means it is the current mode.
                    if (Inputs.B.EncoderCounter.CounterModeAvailable == false)
                    {
                         Inputs.B.EncoderCounter.CounterModeAvailable = true;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable= false;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable = false;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable == true)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable = true;
                    }
                }
            }
            //FSO 1A!=?  1B!=?   SC 1A=?  1B=?
            if (inputUsage.I1b != eInputStates.IsUsed && inputUsage.I2b != eInputStates.IsUsed )
            {
                //FSO 3A!=?  3B!=?   SC 3A=?  3B=?
                if (inputUsage.I3b == eInputStates.IsUsed)
                {
                    // Case 3 for group B: counter locked unless current, A/B unlocked, A/B/0
                    // locked unless current, as in the group A block.
                    if (Inputs.B.EncoderCounter.CounterModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                    {
                         Inputs.B.EncoderCounter.CounterModeAvailable = false;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable== false)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable = true;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable == true && Inputs.B.EncoderCounter.CurrentMode != eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                    {
                        Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable = false;
                    }
                }
            }
            //FSO 1A!=?  1B!=?   SC 1A=?  1B=?
            if (inputUsage.I1b != eInputStates.IsUsed && inputUsage.I2b != eInputStates.IsUsed )
            {
                //FSO 3A!=?  3B!=?   SC 3A!=?  3B!=?
                if (inputUsage.I3b != eInputStates.IsUsed && inputUsage.I3b != eInputStates.IsUsed)//!I3B
                {
                    // Case 4 for group B: all three locks lifted. Test_DeviceType0_Config expects
                    // this for group B when the only element uses nothing but A inputs.
                    if (Inputs.B.EncoderCounter.CounterModeAvailable == false)
                    {
                         Inputs.B.EncoderCounter.CounterModeAvailable = true;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable== false)
                    {
                         Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable = true;
                    }
                    if (Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable == false)
                    {
                        Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable= true;
                    }
                }
            }
            #endregion
            // Runs after the mode availability of both groups has been adjusted, so reaction times
            // are recomputed for every element against the updated inputs. The returned values are
            // discarded here, whereas filter_PropertyChanged passes them to a popup callback.
            foreach (FastSwitchOffElement item in _FastSwitchOffControl.Elements)
            {
                var fsoe = item.DataContext as iFastSwitchOffElement;
                fsoe.UpdateReactionTime(this.Inputs);
            }
        }


        /// <summary>
        /// Cancels closing while CanClose is false and shows the first input name error, with the
        /// window title as caption. When CanClose is true nothing is done and the window closes; no
        /// save prompt is raised here.
        /// </summary>
        private void Cyvofen_Id_Gui_Dev_0_MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!CanClose.Value)
            {
                MessageBox.Show(getInputNameError(), this.Title);
                e.Cancel = true;
            }
               
        }
        /// <summary>
        /// Receives the change events of all four sub-controls. A null sender does nothing.
        /// Otherwise the area flag of the matching field is set, compared with Equals, and then
        /// SaveEnable and CanClose are recomputed over the whole configuration, not just the
        /// changed area. A sender matching none of the four still triggers the recomputation.
        /// Because of the &amp;&amp;, the off-delay check is skipped once the input check has
        /// failed.
        /// </summary>
        private void handler_DeviceType0_Config_HasChanges(object sender)
        {
            if (sender !=null)
            {
                if (sender.Equals(_FastSwitchOffControl))
                {
                    FastSwitchOffConfigHasChanges.Value = true;
                    
                }else if(sender.Equals(_Inputs))
                {
                    InputConfigHasChanges.Value = true;
                   
                }else if(sender.Equals(_OutputCouplingControl))
                {
                    OutputCouplingConfigHasChanges.Value = true;
                    
                }else if (sender.Equals(_OutputOffDelayInternalError))
                {
                    OutputOffDelayConfigHasChanges.Value = true;
                   
                }
                SaveEnable.Value = check_DeviceTyp0_Config_Errors_InputGroups() && check_DeviceTyp0_Config_Errors_OutputOffDelayInternalError();
                CanClose.Value = isNoInputNameError();
                
            }
            
        }
        /// <summary>
        /// Scans indices 0 and 1 of Inputs: for each, first the encoder counter's name and then
        /// inputs 1 to 6. It returns the first non-empty text read through the TextName indexer
        /// with the key Text, and an empty string when none is found. It is used only for the
        /// Closing message box, so the user sees one error at a time.
        /// </summary>
        private String getInputNameError()
        {
            for (int inputControlItem = 0; inputControlItem <=1; inputControlItem++)
            {
                string nameError = this.Inputs[inputControlItem].EncoderCounter.TextName["Text"];
                if (!string.IsNullOrEmpty(nameError))
                {
                    return nameError;
                }

                for (int inputNr = 1; inputNr <= 6; inputNr++)
                {
                    nameError = this.Inputs[inputControlItem][inputNr].TextName["Text"];
                    if (!string.IsNullOrEmpty(nameError))
                    {
                        return nameError;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Checks the same 14 names as getInputNameError (2 groups, each with an encoder counter
        /// and six inputs), but reads the Error member and does not stop at the first hit. Any
        /// non-empty Error makes the result false. Example: if only input 4 of index 1 has an error
        /// text, ok ends false after all 14 are read.
        /// </summary>
        private bool isNoInputNameError()
        {
            bool ok =  true;
            for (int inputControlItem = 0; inputControlItem <= 1; inputControlItem++)
            {
                string nameError = this.Inputs[inputControlItem].EncoderCounter.TextName.Error;
                if (!string.IsNullOrEmpty(nameError))
                {
                    ok = false;
                }
               
                
                for (int inputNr = 1; inputNr <= 6; inputNr++)
                {
                    
                    nameError = this.Inputs[inputControlItem][inputNr].TextName.Error;
                    if (!string.IsNullOrEmpty(nameError))
                    {
                       ok = false;
                    }
                }
            }
            return ok;
        }
        /// <summary>
        /// Returns false at the first value whose IsValueValid is false. For each group it checks
        /// the encoder counter's maximum speed, resolution and standstill speed, then the off and
        /// on filters of inputs 1 to 6, for 30 checks in total when everything passes. The encoder
        /// values are checked for every variant, whether or not setConfigAvailability or the stubs
        /// give that variant an encoder counter.
        /// </summary>
        private bool check_DeviceTyp0_Config_Errors_InputGroups()
        {
            for (int i = 0; i <= 1; i++)
            {
                if (this.Inputs[i].EncoderCounter.MaximumSpeed.IsValueValid == false)
                {
                    return false;
                }
                if (this.Inputs[i].EncoderCounter.Resolution.IsValueValid == false)
                {
                    return false;
                }
                if (this.Inputs[i].EncoderCounter.StandstillSpeed.IsValueValid == false)
                {
                    return false;
                }

                for (int j = 1; j <= 6; j++)
                {
                    if (this.Inputs[i][j].OffFilter.IsValueValid == false)
                    {
                        return false;
                    }
                    if (this.Inputs[i][j].OnFilter.IsValueValid == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Checks the off-delay view model's entries at indices 1 to 4. Any entry whose
        /// IsValueValid is false makes the result false, and SaveEnable with it.
        /// </summary>
        private bool check_DeviceTyp0_Config_Errors_OutputOffDelayInternalError()
        {
            for (int j = 1; j <= 4; j++)
            {
                if (this.OutputOffDelayInternalError[j].IsValueValid == false)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Turns a mode change of group A's encoder into an InputUsage for the fast switch-off
        /// control. Every field starts as Ignore; the inputs the new mode occupies become IsUsed,
        /// and those only the old mode occupied become NotUsed. Only the a fields are ever changed
        /// here; inputs 4 to 6 stay Ignore in every branch. A mode matching none of the four tested
        /// values sends nothing.
        /// </summary>
        private void handler_Inputs_A_EncoderCounter_ModeChanged(object sender, eEC_Mode oldMode, eEC_Mode mode) 
        {
            if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                InputUsage inputUsage = new InputUsage() {I1a = eInputStates.Ignore, I1b = eInputStates.Ignore, I2a = eInputStates.Ignore, I2b  = eInputStates.Ignore, I3a = eInputStates.Ignore, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                // Leaving an encoder mode frees exactly the inputs that mode held: CounterInput3
                // frees I3a, EncoderAB frees I1a and I2a, and EncoderAB0 frees all three. A change
                // from NotActive to NotActive, as in the constructor's initial call, sends only
                // Ignore.
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                {
                    inputUsage.I3a = eInputStates.NotUsed;
                }
                else if(oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                {
                    inputUsage.I1a = eInputStates.NotUsed;
                    inputUsage.I2a = eInputStates.NotUsed;
                }
                else if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I1a = eInputStates.NotUsed;
                    inputUsage.I2a = eInputStates.NotUsed;
                    inputUsage.I3a = eInputStates.NotUsed;
                }
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
                
            } 
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3) 
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.Ignore, I1b = eInputStates.Ignore, I2a = eInputStates.Ignore, I2b = eInputStates.Ignore, I3a = eInputStates.IsUsed, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                // Switching to the counter claims I3a. Coming from either encoder mode also
                // releases I1a and I2a. Coming from EncoderAB0, input 3 stays claimed under the
                // new mode, so only inputs 1 and 2 become NotUsed.
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 || oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I1a = eInputStates.NotUsed;
                    inputUsage.I2a = eInputStates.NotUsed;
                }
                // Clears the external test and trigger settings of the newly claimed input before
                // the usage is reported to the fast switch-off control.
                resetInputConfig(_Inputs.A.I3);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);  
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2) 
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.IsUsed, I1b = eInputStates.Ignore, I2a = eInputStates.IsUsed, I2b = eInputStates.Ignore, I3a = eInputStates.Ignore, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                // Inputs 1 and 2 are claimed whatever the old mode was. Input 3 is released only
                // when the counter or encoder A/B/0 held it before.
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3 || oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I3a = eInputStates.NotUsed;
                }
                resetInputConfig(_Inputs.A.I1);
                resetInputConfig(_Inputs.A.I2);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
            }
            else if(mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3) 
            {
                // Encoder A/B/0 claims all three inputs, so no old mode can leave anything to
                // release. All three inputs get their external test and trigger settings cleared.
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.IsUsed, I1b = eInputStates.Ignore, I2a = eInputStates.IsUsed, I2b = eInputStates.Ignore, I3a = eInputStates.IsUsed, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                resetInputConfig(_Inputs.A.I1);
                resetInputConfig(_Inputs.A.I2);
                resetInputConfig(_Inputs.A.I3);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
            }
        }
        /// <summary>
        /// Mirror of the group A handler using the b fields and Inputs.B. The a fields stay Ignore
        /// throughout, so a B mode change never alters how the fast switch-off control treats group
        /// A inputs.
        /// </summary>
        private void handler_Inputs_B_EncoderCounter_ModeChanged(object sender, eEC_Mode oldMode, eEC_Mode mode)
        {
            if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive )
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.Ignore, I1b = eInputStates.Ignore, I2a = eInputStates.Ignore, I2b = eInputStates.Ignore, I3a = eInputStates.Ignore, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
                {
                    inputUsage.I3b = eInputStates.NotUsed;
                }
                else if(oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
                {
                    inputUsage.I1b = eInputStates.NotUsed;
                    inputUsage.I2b = eInputStates.NotUsed;
                }
                else if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I1b = eInputStates.NotUsed;
                    inputUsage.I2b = eInputStates.NotUsed;
                    inputUsage.I3b = eInputStates.NotUsed;
                }
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
                
            } 
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3) 
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.Ignore, I1b = eInputStates.Ignore, I2a = eInputStates.Ignore, I2b = eInputStates.Ignore, I3a = eInputStates.Ignore, I3b = eInputStates.IsUsed, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 || oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I1b = eInputStates.NotUsed;
                    inputUsage.I2b = eInputStates.NotUsed;
                }
                resetInputConfig(_Inputs.B.I3);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2) 
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.Ignore, I1b = eInputStates.IsUsed, I2a = eInputStates.Ignore, I2b = eInputStates.IsUsed, I3a = eInputStates.Ignore, I3b = eInputStates.Ignore, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                if (oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3 || oldMode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
                {
                    inputUsage.I3b = eInputStates.NotUsed;
                }
                resetInputConfig(_Inputs.B.I1);
                resetInputConfig(_Inputs.B.I2);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
            }
            else if(mode== eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3) 
            {
                InputUsage inputUsage = new InputUsage() { I1a = eInputStates.Ignore, I1b = eInputStates.IsUsed, I2a = eInputStates.Ignore, I2b = eInputStates.IsUsed, I3a = eInputStates.Ignore, I3b = eInputStates.IsUsed, I4a = eInputStates.Ignore, I4b = eInputStates.Ignore, I5a = eInputStates.Ignore, I5b = eInputStates.Ignore, I6a = eInputStates.Ignore, I6b = eInputStates.Ignore };
                resetInputConfig(_Inputs.B.I1);
                resetInputConfig(_Inputs.B.I2);
                resetInputConfig(_Inputs.B.I3);
                _FastSwitchOffControl.ChangeInputUsages(inputUsage);
            }
        }

        /// <summary>
        /// Close raises the window's Closing event. If Cyvofen_Id_Gui_Dev_0_MainWindow_Closing is
        /// attached to it, a pending input name error keeps the window open here as well.
        /// </summary>
        private void handler_Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Turns the input's external test off. Its trigger mode is set to NotActive only when it
        /// is a trigger input; filters and other settings are left unchanged.
        /// </summary>
        private void resetInputConfig(iInput input)
        {
            input.ExternalTestMode.Value = eIN_ExternalTestMode.ExternalTestNotActive;
            if (input.IsTriggerInput)
            {
                input.TriggerMode.Value = eIN_TriggerMode.NotActive;
            }
            
        }
        /// <summary>
        /// Restores both encoder counters first and then all twelve inputs, six per group. Fast
        /// switch-off, output coupling and off-delay settings are not touched, which matches
        /// DefaultsEnable being offered only on the input tab.
        /// </summary>
        private void handler_Button_Defaults_Click(object sender, RoutedEventArgs e)
        {
            this.Inputs.A.EncoderCounter.Restore();
            this.Inputs.B.EncoderCounter.Restore();
            this.Inputs.A.I1.Restore();
            this.Inputs.A.I2.Restore();
            this.Inputs.A.I3.Restore();
            this.Inputs.A.I4.Restore();
            this.Inputs.A.I5.Restore();
            this.Inputs.A.I6.Restore();


            this.Inputs.B.I1.Restore();
            this.Inputs.B.I2.Restore();
            this.Inputs.B.I3.Restore();
            this.Inputs.B.I4.Restore();
            this.Inputs.B.I5.Restore();
            this.Inputs.B.I6.Restore();
        }

        /// <summary>
        /// Invokes the callback given to the constructor. Without one, the click has no effect.
        /// </summary>
        private void handler_Button_Help_Click(object sender, RoutedEventArgs e)
        {
            if (HelpButtonClicked_handler != null)
            {
                HelpButtonClicked_handler();
            }
        }
        /// <summary>
        /// Fehlerkonfiguration zu dieser Klasse
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        #region For Testing
        /// <summary>
        /// Testklasse für DeviceType0_Config 
        /// </summary>
        [RequiresSTA]
        [TestFixture]
        class TestDeviceType0_Config
        {
           
            /// <summary>
            /// Created anew in each SetUp. Only some tests hand it to their device stub; the others
            /// use the ProjectStubTemplate that the PassiveDeviceStub constructor creates.
            /// </summary>
            PrjStub TestProject;
            /// <summary>
            /// Wires a GetStub with five Get template stubs into a fresh PrjStub and installs a
            /// MessagesStub as the global message source. This makes the constructor's
            /// Messages.Global branch run in every test. Nothing in the fixture clears
            /// Messages.Global afterwards.
            /// </summary>
            [SetUp]
            public void TestSetup()
            {
                TestProject = new PrjStub();
                GetStub Test_Get = new GetStub();
                Test_Get.Test_DeviceInitDataInput = new ProjectGetDeviceInitDataInputStubTemplate(); ;
                Test_Get.Test_DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderCounterStubTemplate();
                Test_Get.Test_DeviceInitDataFastSwitchOffElement = new ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate();
                Test_Get.Test_DeviceInitDataSafetyOutputDelay = new ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate();
                Test_Get.Test_DeviceInitDataOutputCouplingElement = new ProjectGetDeviceInitDataOutputCouplingElementStubTemplate();
                TestProject.Test_Get = Test_Get;

                Messages.Global = new MessagesStub("Dummy");
            }
            #region TestPartials


            /// <summary>
            /// Builds a window for the Master_Advanced variant and lists the on and off filters of
            /// all twelve inputs, 24 items in total. It then checks that each edit sets the input
            /// change flag and that SaveEnable reflects whether every filter is within its range.
            /// </summary>
            [Test]
            [RequiresSTA()]
            public void Test_Inputs_Filter_Min_Max()
            {
                string testDeviceId = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(testDeviceId) { Project = TestProject };
                DeviceType0_Config dut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                List<ITwoWayBindingMinMaxItem> testItems = new List<ITwoWayBindingMinMaxItem>() 
                    { 
                    dut._Inputs.A.I1.OnFilter, dut._Inputs.A.I2.OnFilter, dut._Inputs.A.I3.OnFilter, dut._Inputs.A.I4.OnFilter, dut._Inputs.A.I5.OnFilter, dut._Inputs.A.I6.OnFilter,
                    dut._Inputs.A.I1.OffFilter, dut._Inputs.A.I2.OffFilter, dut._Inputs.A.I3.OffFilter, dut._Inputs.A.I4.OffFilter, dut._Inputs.A.I5.OffFilter, dut._Inputs.A.I6.OffFilter, 

                    dut._Inputs.B.I1.OnFilter, dut._Inputs.B.I2.OnFilter, dut._Inputs.B.I3.OnFilter, dut._Inputs.B.I4.OnFilter, dut._Inputs.B.I5.OnFilter, dut._Inputs.B.I6.OnFilter,
                    dut._Inputs.B.I1.OffFilter, dut._Inputs.B.I2.OffFilter, dut._Inputs.B.I3.OffFilter, dut._Inputs.B.I4.OffFilter, dut._Inputs.B.I5.OffFilter, dut._Inputs.B.I6.OffFilter, 
                    };
                Assert.IsFalse(dut._InputConfigHasChanges.Value, "Startbedingung falsch");
                Assert.IsTrue(dut.SaveEnable.Value, "Startbedingung falsch");
                // One above the maximum is out of range: the change flag is set and SaveEnable
                // drops to false.
                testItems[0].TextValue = Convert.ToString(testItems[0].Max + 1);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                // Sets the remaining 23 items to their valid maximum. SaveEnable stays false every
                // time because item 0 is still invalid, which shows the check covers all filters
                // and not just the last one edited.
                for (int index = 1; index < testItems.Count; index++)
                {
                    dut._InputConfigHasChanges.Value = false;
                    testItems[index].TextValue = Convert.ToString(testItems[index].Max);
                    Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                    Assert.IsFalse(dut.SaveEnable.Value,"Fehler");
                }

                dut._InputConfigHasChanges.Value = false;
                // Item 1 goes one below its minimum, so two items are invalid at this point.
                testItems[1].TextValue = Convert.ToString(testItems[1].Min - 1);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                dut._InputConfigHasChanges.Value = false;
                // Item 0 becomes valid again at its minimum, but item 1 still fails, so SaveEnable
                // stays false.
                testItems[0].TextValue = Convert.ToString(testItems[0].Min);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                dut._InputConfigHasChanges.Value = false;
                // With item 1 at its minimum every filter is in range and SaveEnable returns to
                // true, while the change flag is set again by this last edit.
                testItems[1].TextValue = Convert.ToString(testItems[1].Min);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsTrue(dut.SaveEnable.Value, "Fehler");

            }
            /// <summary>
            /// Applies the same validity pattern to the resolution, maximum speed and standstill
            /// speed of both encoder counters. The device stub here keeps its own project rather
            /// than TestProject.
            /// </summary>
            [Test]
            [RequiresSTA()]
            public void Test_Inputs_EncoderCounter_Min_Max()
            {
                string testDeviceId = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(testDeviceId);

                DeviceType0_Config dut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                List<ITwoWayBindingMinMaxItem> testItems = new List<ITwoWayBindingMinMaxItem>() { dut._Inputs.A.EncoderCounter.Resolution, dut._Inputs.B.EncoderCounter.Resolution, dut._Inputs.A.EncoderCounter.MaximumSpeed, dut._Inputs.B.EncoderCounter.MaximumSpeed, dut._Inputs.A.EncoderCounter.StandstillSpeed, dut._Inputs.B.EncoderCounter.StandstillSpeed };
                Assert.IsFalse(dut._InputConfigHasChanges.Value, "Startbedingung falsch");
                Assert.IsTrue(dut.SaveEnable.Value, "Startbedingung falsch");
                testItems[0].TextValue = Convert.ToString(testItems[0].Max + 1);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                // Walks from the last item to the first so that item 0, which is out of range, is
                // repaired last. Only then can SaveEnable become true.
                for (int index = testItems.Count - 1; index > -1; index--)
                {
                    dut._InputConfigHasChanges.Value = false;
                    // If the text already equals Max, the limit is raised by one first, so the
                    // assignment really changes the text and the change flag can be set. The value
                    // written is then the raised limit.
                    if (testItems[index].TextValue == Convert.ToString(testItems[index].Max))
                    {
                        testItems[index].Max = testItems[index].Max + 1;
                    }
                    testItems[index].TextValue = Convert.ToString(testItems[index].Max);
                    Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                    // Only index 0 repairs the invalid item, so only there is SaveEnable expected
                    // to be true.
                    if (index == 0)
                    {
                        Assert.IsTrue(dut.SaveEnable.Value, "Fehler");
                    }
                    else
                    {
                        Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                    }
                }

                dut._InputConfigHasChanges.Value = false;
                testItems[1].TextValue = Convert.ToString(testItems[1].Min - 1);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                dut._InputConfigHasChanges.Value = false;
                // Same idea for the minimum: if the text already equals Min, the limit is lowered
                // by one so that writing Min is a real change.
                if (testItems[0].TextValue == Convert.ToString(testItems[0].Min))
                {
                    testItems[0].Min = testItems[0].Min - 1;
                }
                testItems[0].TextValue = Convert.ToString(testItems[0].Min);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");



                dut._InputConfigHasChanges.Value = false;
                testItems[1].TextValue = Convert.ToString(testItems[1].Min);
                Assert.IsTrue(dut._InputConfigHasChanges.Value, "Fehler");
                Assert.IsTrue(dut.SaveEnable.Value, "Fehler");

            }
            /// <summary>
            /// Same pattern for the four safety output off-delay values, watching the off-delay
            /// change flag instead of the input flag.
            /// </summary>
            [Test]
            public void Test_SafetyOutputs_OffDelay_MinMax()
            {
                string testDeviceId = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(testDeviceId);

                DeviceType0_Config dut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                List<ITwoWayBindingMinMaxItem> testItems = new List<ITwoWayBindingMinMaxItem>() { dut._OutputOffDelayInternalError.SafetyOutput1, dut._OutputOffDelayInternalError.SafetyOutput2, dut._OutputOffDelayInternalError.SafetyOutput3,dut._OutputOffDelayInternalError.SafetyOutput4};
                Assert.IsFalse(dut._OutputOffDelayConfigHasChanges.Value, "Startbedingung falsch");
                Assert.IsTrue(dut.SaveEnable.Value, "Startbedingung falsch");
                testItems[0].TextValue = Convert.ToString(testItems[0].Max + 1);
                Assert.IsTrue(dut._OutputOffDelayConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                for (int index = 1; index < testItems.Count; index++)
                {
                    dut._OutputOffDelayConfigHasChanges.Value = false;
                    testItems[index].TextValue = Convert.ToString(testItems[index].Max);
                    Assert.IsTrue(dut._OutputOffDelayConfigHasChanges.Value, "Fehler");
                    Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                }

                dut._OutputOffDelayConfigHasChanges.Value = false;
                testItems[1].TextValue = Convert.ToString(testItems[1].Min - 1);
                Assert.IsTrue(dut._OutputOffDelayConfigHasChanges.Value, "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                dut._OutputOffDelayConfigHasChanges.Value = false;
                testItems[0].TextValue = Convert.ToString(testItems[0].Min);
                Assert.IsTrue(dut._OutputOffDelayConfigHasChanges.Value , "Fehler");
                Assert.IsFalse(dut.SaveEnable.Value, "Fehler");
                dut._InputConfigHasChanges.Value = false;
                // Bringing item 1 back to its minimum leaves all four off-delay values valid, so
                // SaveEnable is expected to return to true.
                testItems[1].TextValue = Convert.ToString(testItems[1].Min);
                Assert.IsTrue(dut._OutputOffDelayConfigHasChanges.Value, "Fehler");
                Assert.IsTrue(dut.SaveEnable.Value, "Fehler");

            }
           

            #endregion

            /// <summary>
            /// Lists, for each of the ten variants, the expected panel visibilities and whether
            /// group A's encoder counter is available. The encoder is expected to be available for
            /// exactly the three Ids for which PassiveDeviceStub creates encoder ports. The
            /// off-delay panel is expected visible for every non-eco variant, a state
            /// setConfigAvailability leaves to the markup.
            /// </summary>
            private  void verifyUiElements(string id, DeviceType0_Config cut)
            {
                string deviceIdLower = id.ToLower(CultureInfo.InvariantCulture);

                switch (deviceIdLower)
                {
                    case "cyvofen_id_dev_0_fmsc_master_eco":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Collapsed, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmsc_master_basic":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmsc_master_advanced":
                        Assert.IsTrue(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Visible, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmsc_master_profi":
                        Assert.IsTrue(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Visible, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmpc_master_eco":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Collapsed, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmpc_master_basic":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    
                    case "cyvofen_id_dev_0_fmsc_standardslave_basic":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmsc_standardslave_advanced":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Visible, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Visible, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmsc_standardslave_profi":
                        Assert.IsTrue(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Visible, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Visible, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    case "cyvofen_id_dev_0_fmpc_standardslave_basic":
                        Assert.IsFalse(cut.Inputs.A.EncoderCounter.IsAvailable);
                        Assert.IsTrue(cut.XAML_InputConfig.Visibility == Visibility.Visible, "Eingänge flasch");
                        Assert.IsTrue(cut.XAML_OutputCoupling.Visibility == Visibility.Collapsed, "Ausgangskopplung flasch");
                        Assert.IsTrue(cut.XAML_FastSwitchOff.Visibility == Visibility.Collapsed, "Schnellabschaltung falsch");
                        Assert.IsTrue(cut.XAML_OutputOffDelayInternalError.Visibility == Visibility.Visible, "Verzögerte sO-Abschaltung falsch");
                        break;
                    default:
                        Assert.Fail("Unbekannte ID");
                        break;
                }


            }
            /// <summary>
            /// Builds the window for all ten variants and checks their panels. It then checks how
            /// stored fast switch-off elements lock encoder modes at construction, and that the
            /// change handler and the sub-component Ids are wired as expected.
            /// </summary>
            [Test]
            [RequiresSTA()]
            public void Test_DeviceType0_Config()
            {
                #region Verify UiElements
                string deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_StandardSlave_Basic";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(deviceIdLower) { Project = TestProject };
                DeviceType0_Config cut = new DeviceType0_Config(passiveDevice,new DialogServiceStubTemplateEmpty());
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_StandardSlave_Advanced";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty()); 
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_StandardSlave_Profi";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty()); 
                verifyUiElements(deviceIdLower, cut);
                deviceIdLower = "Cyvofen_Id_Dev_0_Fmpc_StandardSlave_Basic";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_Master_Eco";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty()); 
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_Master_Basic";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty()); 
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty()); 
                verifyUiElements(deviceIdLower, cut);
                 deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_Master_Profi";
                 passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                 cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                verifyUiElements(deviceIdLower, cut);
                deviceIdLower = "Cyvofen_Id_Dev_0_Fmpc_Master_Eco";
                passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                verifyUiElements(deviceIdLower, cut);
                deviceIdLower = "Cyvofen_Id_Dev_0_Fmpc_Master_Basic";
                passiveDevice = new PassiveDeviceStub(deviceIdLower) ;
                cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                verifyUiElements(deviceIdLower, cut);
                deviceIdLower = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                passiveDevice = new PassiveDeviceStub(deviceIdLower);
                var project = passiveDevice.Project as iProject;
                var testFsoeList = (project.Get.DeviceInitDataFastSwitchOffElement as ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)._FastSwitchOffElementsList;
                // The stub project's element list is cleared and filled before each construction,
                // so the constructor's initial usage synchronisation works on exactly the element
                // prepared in the block below.
                testFsoeList.Clear();
                {
                    iFastSwitchOffElement Test = new FastSwitchOffElement_VM(deviceIdLower + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, passiveDevice);
                    Test.Input1A.InputHigh.Value = true;
                    Test.Input2A.InputHigh.Value = true;
                    Test.Input3A.InputHigh.Value = true;
                    Test.Input1B.InputNotUsed.Value = true;
                    Test.Input2B.InputNotUsed.Value = true;
                    Test.Input3B.InputNotUsed.Value = true;
                    testFsoeList.Add(Test);
                }
                cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                // The element uses inputs 1A, 2A and 3A, so group A ends in case 1 with all three
                // modes locked. Group B uses nothing and ends in case 4 with all three available.
                Assert.AreEqual(cut.XAML_OutputCoupling.Visibility, Visibility.Collapsed,"GUI als Masterconfig gestartet, XAML_OutputCoupling nicht collapsed");
                Assert.IsFalse(cut.Inputs.A.EncoderCounter.CounterModeAvailable , "Da Nutzung von I3 durch Schnellabschaltung kein Countermode verfügbar");
                Assert.IsFalse(cut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable , "Da Nutzung von I1/I2 durch Schnellabschaltung kein Encodermode verfügbar");
                Assert.IsFalse(cut.Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable , "Da Nutzung von I1/I2/I3 durch Schnellabschaltung kein Encodermode verfügbar");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.CounterModeAvailable, "Da keine Nutzung von I3 durch Schnellabschaltung muss der Countermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable, "Da keine Nutzung von I1/I2 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable, "Da keine Nutzung von I1/I2/I3 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                testFsoeList.Clear();
                {
                    iFastSwitchOffElement Test = new FastSwitchOffElement_VM(deviceIdLower + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, passiveDevice);
                    Test.Input1A.InputNotUsed.Value = true;
                    Test.Input2A.InputNotUsed.Value = true;
                    Test.Input3A.InputNotUsed.Value = true;
                    Test.Input1B.InputHigh.Value = true;
                    Test.Input2B.InputHigh.Value = true;
                    Test.Input3B.InputHigh.Value = true;
                    testFsoeList.Add(Test);
                }
                // The same element setup is mirrored to group B, and the expected availability
                // flips between the groups.
                cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.CounterModeAvailable , "Da keine Nutzung von I3 durch Schnellabschaltung muss der Countermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable , "Da keine Nutzung von I1/I2 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable , "Da keine Nutzung von I1/I2/I3 durch Schnellabschaltung muss der Encodermode verfügbar sein");

                Assert.IsFalse(cut.Inputs.B.EncoderCounter.CounterModeAvailable, "Da Nutzung von I3 durch Schnellabschaltung kein Countermode verfügbar");
                Assert.IsFalse(cut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable, "Da Nutzung von I1/I2 durch Schnellabschaltung kein Encodermode verfügbar");
                Assert.IsFalse(cut.Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable, "Da Nutzung von I1/I2/I3 durch Schnellabschaltung kein Encodermode verfügbar");

                // With no elements at all, both groups are expected to end in case 4 with every
                // mode available.
                testFsoeList.Clear();
                cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.CounterModeAvailable , "Da keine Nutzung von I3 durch Schnellabschaltung muss der Countermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable , "Da keine Nutzung von I1/I2 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.A.EncoderCounter.Encoder_A_B_0_ModeAvailable , "Da keine Nutzung von I1/I2/I3 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.CounterModeAvailable, "Da keine Nutzung von I3 durch Schnellabschaltung muss der Countermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable, "Da keine Nutzung von I1/I2 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                Assert.IsTrue(cut.Inputs.B.EncoderCounter.Encoder_A_B_0_ModeAvailable, "Da keine Nutzung von I1/I2/I3 durch Schnellabschaltung muss der Encodermode verfügbar sein");
                // Delegates compare equal when target and method match. A delegate built from this
                // window's handler can therefore be used to ask each sub-control whether the
                // constructor's subscription is present.
                voidSenderDelegate del_handler_DeviceType0_Config_HasChanges = new voidSenderDelegate(cut.handler_DeviceType0_Config_HasChanges);
                Assert.IsTrue(cut._FastSwitchOffControl.IsEventHasChangesHandlerRegistered(del_handler_DeviceType0_Config_HasChanges));
                Assert.IsTrue(cut._Inputs.IsEventHasChangesHandlerRegistered(del_handler_DeviceType0_Config_HasChanges));
                Assert.IsTrue(cut._OutputCouplingControl.IsEventHasChangesHandlerRegistered(del_handler_DeviceType0_Config_HasChanges));
                Assert.IsTrue((cut._OutputOffDelayInternalError as OutputOffDelay_VM).IsEventHasChangesHandlerRegistered(del_handler_DeviceType0_Config_HasChanges));
                Assert.AreNotEqual(null, cut.Inputs, "Inputs darf nicht null sein");
                // The sub-component Ids must be the device Id followed by the matching
                // Id_Extensions suffix.
                Assert.AreEqual(deviceIdLower+Id_Extensions.Inputs, cut.Inputs.Id, "Die als Parameter erhaltene id wurde von inputs nicht verwendet");
                Assert.AreNotEqual(null, cut.FastSwitchOffControl, "FastSwitchOffControl darf nicht null sein");
                Assert.AreEqual(deviceIdLower + Id_Extensions.FastSwitchOffControl, cut.FastSwitchOffControl.Id, "Die als Parameter erhaltene id wurde von FastSwitchOffControl nicht verwendet");
                Assert.AreNotEqual(null, cut.OutputCouplingControl, "OutputCouplingControl darf nicht null sein");
                Assert.AreEqual(deviceIdLower + Id_Extensions.OutputCouplingControl, cut.OutputCouplingControl.Id, "Die als Parameter erhaltene id wurde von OutputCouplingControl nicht verwendet");
                Assert.AreNotEqual(null, cut.OutputOffDelayInternalError, "OutputOffDelayInternalError darf nicht null sein");
                Assert.AreEqual(deviceIdLower + Id_Extensions.OutputOffDelayInternalError, cut.OutputOffDelayInternalError.Id, "Die als Parameter erhaltene id wurde von OutputOffDelayInternalError nicht verwendet");
            }

            /// <summary>
            /// Drives the usage handler through the element's input settings and checks encoder
            /// mode availability after each step, first for group A and then for group B.
            /// </summary>
            [Test]
            [RequiresSTA()]
            public void Test_FastSwitchOff_InputUsagesChanged()
            {
                string id_DeviceType0DUT = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(id_DeviceType0DUT);
                  var project = passiveDevice.Project as iProject;
                var testFsoeList = (project.Get.DeviceInitDataFastSwitchOffElement as ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)._FastSwitchOffElementsList;
                testFsoeList.Clear();
                DeviceType0_Config cut = new DeviceType0_Config(passiveDevice, new DialogServiceStubTemplateEmpty());
                ComboBoxItem autoCounterMode = null ;
                foreach (ComboBoxItem mode in cut.Inputs.A.EncoderCounter.AllModes)
                {
                    if ((string)mode.Tag == Enum.GetName(typeof(eEC_Mode),eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    {
                        autoCounterMode = mode;
                        break;
                    }
                }
                // Selecting NotActive means no encoder mode is current, so every lock in the usage
                // handler can take effect.
                cut.Inputs.A.EncoderCounter.SelectedMode.Value = autoCounterMode;
                // The test then reads Elements[0], so this call is expected to add one element.
                // All twelve of its input settings are then set to not used.
                cut.FastSwitchOffControl.Handler_NewElement(null, null);
                iFastSwitchOffElement fsoe = (iFastSwitchOffElement)cut.FastSwitchOffControl.Elements[0].DataContext;
                fsoe.Input1A.InputNotUsed.Value = true;
                fsoe.Input2A.InputNotUsed.Value = true;
                fsoe.Input3A.InputNotUsed.Value = true;
                fsoe.Input1B.InputNotUsed.Value = true;
                fsoe.Input2B.InputNotUsed.Value = true;
                fsoe.Input3B.InputNotUsed.Value = true;
                iEncoderCounter mEncoderCounterA = cut.Inputs.A.EncoderCounter;
                iEncoderCounter mEncoderCounterB = cut.Inputs.B.EncoderCounter;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                // Each step sets InputHigh and then clears InputNotUsed. Using only input 1A gives
                // case 2: counter still available and both encoder modes locked.
                fsoe.Input1A.InputHigh.Value = true;
                fsoe.Input1A.InputNotUsed.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input1A.InputNotUsed.Value = true;
                fsoe.Input1A.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input2A.InputHigh.Value = true;
                fsoe.Input2A.InputNotUsed.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input2A.InputNotUsed.Value = true;
                fsoe.Input2A.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                // Using only input 3A gives case 3: counter and A/B/0 locked while encoder A/B
                // stays available.
                fsoe.Input3A.InputHigh.Value = true;
                fsoe.Input3A.InputNotUsed.Value = false;
                Assert.IsFalse(mEncoderCounterA.CounterModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input3A.InputNotUsed.Value = true;
                fsoe.Input3A.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                // Adds 2A, then toggles 3A on and off again. The final state uses only input 2A,
                // so case 2 applies and both encoder modes end locked.
                fsoe.Input2A.InputHigh.Value = true;
                fsoe.Input2A.InputNotUsed.Value = false;
                fsoe.Input3A.InputHigh.Value = true;
                fsoe.Input3A.InputNotUsed.Value = false;
                fsoe.Input3A.InputNotUsed.Value = true;
                fsoe.Input3A.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterA.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input2A.InputNotUsed.Value = true;
                fsoe.Input2A.InputHigh.Value = false;
                // All three A inputs in use give case 1, and every A mode is locked.
                fsoe.Input1A.InputHigh.Value = true;
                fsoe.Input1A.InputNotUsed.Value = false;
                fsoe.Input2A.InputHigh.Value = true;
                fsoe.Input2A.InputNotUsed.Value = false;
                fsoe.Input3A.InputHigh.Value = true;
                fsoe.Input3A.InputNotUsed.Value = false;
                Assert.IsFalse(mEncoderCounterA.CounterModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterA.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                cut.Inputs.B.EncoderCounter.SelectedMode.Value = autoCounterMode;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input1B.InputHigh.Value = true;
                fsoe.Input1B.InputNotUsed.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input1B.InputNotUsed.Value = true;
                fsoe.Input1B.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input2B.InputHigh.Value = true;
                fsoe.Input2B.InputNotUsed.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input2B.InputNotUsed.Value = true;
                fsoe.Input2B.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input3B.InputHigh.Value = true;
                fsoe.Input3B.InputNotUsed.Value = false;
                Assert.IsFalse(mEncoderCounterB.CounterModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss immernoch erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                fsoe.Input3B.InputNotUsed.Value = true;
                fsoe.Input3B.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsTrue(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input2B.InputHigh.Value = true;
                fsoe.Input2B.InputNotUsed.Value = false;
                fsoe.Input3B.InputHigh.Value = true;
                fsoe.Input3B.InputNotUsed.Value = false;
                fsoe.Input3B.InputNotUsed.Value = true;
                fsoe.Input3B.InputHigh.Value = false;
                Assert.IsTrue(mEncoderCounterB.CounterModeAvailable, "Modus muss erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus muss erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus muss erlaubt sein");
                fsoe.Input2B.InputNotUsed.Value = true;
                fsoe.Input2B.InputHigh.Value = false;
                // The last block uses InputLow instead of InputHigh and expects the same locks, so
                // any used state of inputs 1B to 3B counts as use.
                fsoe.Input1B.InputLow.Value = true;
                fsoe.Input1B.InputNotUsed.Value = false;
                fsoe.Input2B.InputLow.Value = true;
                fsoe.Input2B.InputNotUsed.Value = false;
                fsoe.Input3B.InputLow.Value = true;
                fsoe.Input3B.InputNotUsed.Value = false;
                Assert.IsFalse(mEncoderCounterB.CounterModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                Assert.IsFalse(mEncoderCounterB.Encoder_A_B_0_ModeAvailable, "Modus darf nicht mehr erlaubt sein");
                            }

            /// <summary>
            /// Checks the usages the mode handlers send to the fast switch-off control, and the
            /// resulting input states of two elements, for every mode switch in both groups.
            /// </summary>
            [Test]
            [RequiresSTA()]
            public void Test_EncoderModeChanged()
            {
                string id_DeviceType0DUT = "Cyvofen_Id_Dev_0_Fmsc_Master_Advanced";
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub(id_DeviceType0DUT);
                iProject project = passiveDevice.Project as iProject;
                var testFsoeList = (project.Get.DeviceInitDataFastSwitchOffElement as ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)._FastSwitchOffElementsList;
                testFsoeList.Clear();
                DialogServiceStubTemplateEmpty testDialogService = new DialogServiceStubTemplateEmpty();
                // Any message box this dialog service is asked to show returns Yes during the
                // test.
                testDialogService.Test_ShowMessageBoxResult = MessageBoxResult.Yes;
                DeviceType0_Config dut = new DeviceType0_Config(passiveDevice, testDialogService);
                ComboBoxItem autoCounterMode = null;
                ComboBoxItem counterMode = null;
                ComboBoxItem encoderMode = null;
                ComboBoxItem encoderMode_R = null;
                foreach (ComboBoxItem mode in dut.Inputs.A.EncoderCounter.AllModes)
                {
                    if ((string)mode.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    {
                        autoCounterMode = mode;
                    }
                    else if ((string)mode.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                    {
                        counterMode = mode;
                    }
                    else if ((string)mode.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                    {
                        encoderMode = mode;
                    }
                    else if ((string)mode.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                    {
                        encoderMode_R = mode;
                    }
                }
                dut.Inputs.A.EncoderCounter.SelectedMode.Value = autoCounterMode;
                dut.Inputs.B.EncoderCounter.SelectedMode.Value = autoCounterMode;
                // Each call is expected to add one element, so two elements receive the usage
                // updates and are checked in every loop below.
                dut.FastSwitchOffControl.Handler_NewElement(null, null);
                dut.FastSwitchOffControl.Handler_NewElement(null, null);
                
                
                {
                    ObservableCollection<FastSwitchOffElement> elements = dut.FastSwitchOffControl.Elements;
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe =cuteElement.DataContext  as iFastSwitchOffElement;
                        fsoe.Input1A.InputNotUsed.Value = true;
                        fsoe.Input2A.InputNotUsed.Value = true;
                        fsoe.Input3A.InputNotUsed.Value = true;
                        fsoe.Input4A.InputNotUsed.Value = true;
                        fsoe.Input5A.InputNotUsed.Value = true;
                        fsoe.Input6A.InputNotUsed.Value = true;
                        fsoe.Input1B.InputNotUsed.Value = true;
                        fsoe.Input2B.InputNotUsed.Value = true;
                        fsoe.Input3B.InputNotUsed.Value = true;
                        fsoe.Input4B.InputNotUsed.Value = true;
                        fsoe.Input5B.InputNotUsed.Value = true;
                        fsoe.Input6B.InputNotUsed.Value = true;
                    }
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = counterMode;
                    // Locks encoder A/B by hand after choosing the counter mode. The asserts that
                    // follow check that the mode change logic leaves this lock in place.
                    dut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable = false;

                    InputUsage iu2 = dut.FastSwitchOffControl.InputUsages;
                    // The counter mode claims I3a, so the control's internal usage must read
                    // IsUsed and each element's input 3A must be unavailable.
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I3a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.IsFalse(fsoe.Input3A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    Assert.IsFalse(dut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable, "Sperrung darf nicht entfernt werden");
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    // Returning to NotActive from the counter releases I3a, and input 3A is back
                    // to NotUsed in every element.
                    Assert.AreEqual(eInputStates.NotUsed, iu2.I3a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    Assert.IsFalse(dut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable, "Sperrung darf nicht entfernt werden");
                    dut.Inputs.A.EncoderCounter.Encoder_A_B_ModeAvailable = true;
                    // Marks input 3A as used directly. The following switch to encoder A/B claims
                    // I1a and I2a, so the elements should show inputs 1A to 3A all unavailable.
                    iu2 = new InputUsage() { I3a = eInputStates.IsUsed };
                    dut.FastSwitchOffControl.ChangeInputUsages(iu2);
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = encoderMode;

                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I1a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I2a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.IsFalse(fsoe.Input1A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.IsFalse(fsoe.Input2A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.IsFalse(fsoe.Input3A.InputAvailable.Value, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    // Leaving encoder A/B releases only inputs 1 and 2. Input 3A stays unavailable
                    // because of the usage set directly above.
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.IsFalse(fsoe.Input3A.InputAvailable.Value, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    // Releases input 3A by hand and then selects A/B/0, which claims all three A
                    // inputs; returning to NotActive frees all three.
                    iu2 = new InputUsage() { I3a = eInputStates.NotUsed };
                    dut.FastSwitchOffControl.ChangeInputUsages(iu2);
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = encoderMode_R;
                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I1a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I2a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I3a, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.IsFalse(fsoe.Input1A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.IsFalse(fsoe.Input2A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.IsFalse(fsoe.Input3A.InputAvailable.Value, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    dut.Inputs.A.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    // Repeats the sequence for group B, this time asserting the element's Mode as
                    // NotAvailable rather than reading InputAvailable.
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = counterMode;
                    dut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable = false;
                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I3b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    Assert.IsFalse(dut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable, "Sperrung darf nicht entfernt werden");
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.NotUsed, iu2.I3b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    Assert.IsFalse(dut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable, "Sperrung darf nicht entfernt werden");
                    dut.Inputs.B.EncoderCounter.Encoder_A_B_ModeAvailable = false;
                    // Marks input 3B as used directly before encoder A/B is selected. After the
                    // later return to NotActive, input 3B therefore stays NotAvailable while 1B
                    // and 2B are freed.
                    iu2 = new InputUsage() { I3b = eInputStates.IsUsed };
                    dut.FastSwitchOffControl.ChangeInputUsages(iu2);
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = encoderMode;

                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I1b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I2b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    iu2 = new InputUsage() { I3b = eInputStates.NotUsed };
                    dut.FastSwitchOffControl.ChangeInputUsages(iu2);
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = encoderMode_R;
                    iu2 = dut.FastSwitchOffControl.InputUsages;
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I1b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I2b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    Assert.AreEqual(eInputStates.IsUsed, iu2.I3b, "Interne Merker der FastSwitchOffControl wurden nicht gesetzt, aktualisierung eventuell nicht per InputUsages set");
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotAvailable, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                    dut.Inputs.B.EncoderCounter.SelectedMode.Value = autoCounterMode;
                    foreach (FastSwitchOffElement cuteElement in elements)
                    {
                        iFastSwitchOffElement fsoe = cuteElement.DataContext as iFastSwitchOffElement;
                        Assert.AreEqual(fsoe.Input1A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input2A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input3A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input4A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6A.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input1B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input2B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input3B.Mode, eFS_InputUsage.NotUsed, "Mode wurde nicht verändert");
                        Assert.AreEqual(fsoe.Input4B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input5B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                        Assert.AreEqual(fsoe.Input6B.Mode, eFS_InputUsage.NotUsed, "Mode wurde fälschlicherweise verändert");
                    }
                }

            }
            
            #endregion

            /// <summary>
            /// Project Get stub whose five data accessors return whatever the test stored in the
            /// matching public field, or null if nothing was stored.
            /// </summary>
            public class GetStub : ProjectGetStubTemplateEmpty
            {
                public iProjectGetDeviceInitDataInput Test_DeviceInitDataInput;
                public iProjectGetDeviceInitDataEncoderCounter Test_DeviceInitDataEncoderCounter;
                public iProjectGetDeviceInitDataFastSwitchOffElement Test_DeviceInitDataFastSwitchOffElement;
                public IProjectGetDeviceInitDataSafetyOutputDelay Test_DeviceInitDataSafetyOutputDelay;
                public IProjectGetDeviceInitDataOutputCouplingElement Test_DeviceInitDataOutputCouplingElement;

                public override iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { return Test_DeviceInitDataInput; }
                }
                public override iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { return Test_DeviceInitDataEncoderCounter; }
                }
                public override iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { return Test_DeviceInitDataFastSwitchOffElement; }
                }
                public override IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { return Test_DeviceInitDataSafetyOutputDelay; }
                }
                public override IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { return Test_DeviceInitDataOutputCouplingElement; }
                }
            }

            /// <summary>
            /// Update records the item and returns the preset result, which is null unless a test
            /// sets Test_UpdateResult. ReadOnly is a plain auto-property that defaults to false, so
            /// windows built on this stub are editable.
            /// </summary>
            public class PrjStub : ProjectStubTemplateEmpty
            {
                public UpdateResult Test_UpdateResult;
                public iDataItem Test_UpdatedItem;
                public iProjectGet Test_Get;

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    Test_UpdatedItem = itemToUpdate;
                    return Test_UpdateResult;
                }
                public override iProjectGet Get
                {
                    get { return Test_Get; }
                }
                public override bool ReadOnly { get; set; }
            }

            /// <summary>
            /// Base port whose only working member is Id; every other member throws
            /// NotSupportedException, so an unexpected use shows up as an exception in the test.
            /// </summary>
            public class BasePortStub : iBasePort, IBaseIdObject, iBaseIcon
            {
                public BasePortStub(string basePortId)
                {
                    Id = basePortId;
                }
                public string Category
                {
                    get { throw new NotSupportedException(); }
                }
                public bool Enable
                {
                    get { throw new NotSupportedException(); }
                }
                public bool Multiple_Active
                {
                    get { throw new NotSupportedException(); }
                }
                public iBaseConnector[] Connectors
                {
                    get { throw new NotSupportedException(); }
                }
                public iBaseText[] Texts
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Graphic.GridRect Bounds
                {
                    get { throw new NotSupportedException(); }
                }
                public Cyvofen.Core.Graphic.GridSize Size
                {
                    get { throw new NotSupportedException(); }
                }
                public BasePortImages Images
                {
                    get { throw new NotSupportedException(); }
                }
                public iBaseImage Icon
                {
                    get { throw new NotSupportedException(); }
                }
                public string Id { get; set; }
                public IBaseIdObject Owner
                {
                    get { throw new NotSupportedException(); }
                }
                public IBaseIdObject Find(string Id)
                {
                    throw new NotSupportedException();
                }
                public bool Visible
                {
                    get { throw new NotSupportedException(); }
                }
            }

            /// <summary>
            /// Base device whose InitValues returns a fresh array copy of Test_InitValues on every
            /// read. The list must be assigned before the first read, which the PassiveDeviceStub
            /// constructor does right after creating it.
            /// </summary>
            private class bDevStub : BaseDeviceStubTemplateEmpty
            {
                public List<iBaseInitValue> Test_InitValues;
                public override iBaseInitValue[] InitValues
                {
                    get { return Test_InitValues.ToArray(); }
                }
            }

            /// <summary>
            /// Looks up base objects by exact, case-sensitive Id among those registered in
            /// Test_AllBaseObjects, returning null through FirstOrDefault when no Id matches.
            /// </summary>
            private class baseObjectProviderStub : BaseObjectProviderStubTemplateEmpty
            {
                public override IBaseIdObject Find(string baseObjectID)
                {
                    return Test_AllBaseObjects.FirstOrDefault(bO => bO.Id == baseObjectID);
                }
                public List<IBaseIdObject> Test_AllBaseObjects = new List<IBaseIdObject>();
            }

            /// <summary>
            /// Passive device stub that builds its own project, ports, base ports and init values
            /// from the given Id. Members the window does not need throw NotSupportedException.
            /// </summary>
            public class PassiveDeviceStub : iPassiveDevice, iPassiveBaseContent, iId_Item, iStatusItem, iDataItem, iGetBase
            {
                private IBaseIdObject _BaseObject;

                public PassiveDeviceStub(string id)
                {
                    string idLower = id.ToLower(CultureInfo.InvariantCulture);
                    Ports = new List<iPassivePort>();
                    Id = id;
                    ProjectStubTemplate project = new ProjectStubTemplate();
                    baseObjectProviderStub baseObjectProvider = new baseObjectProviderStub();
                    project.Test_BaseObjectProvider = baseObjectProvider;
                    Project = project;
                    TableName = PassiveDevice.Table_Name;

                    // Only the three Ids listed here get encoder counter ports. verifyUiElements
                    // expects the encoder to be available for exactly these variants.
                    bool hasEncoderCounter = idLower.Equals("cyvofen_id_dev_0_fmsc_standardslave_profi") || idLower.Equals("cyvofen_id_dev_0_fmsc_master_advanced") || idLower.Equals("cyvofen_id_dev_0_fmsc_master_profi");
                    List<string> portExtensions = new List<string>();
                    // For each group: six input ports, plus four encoder ports when the variant
                    // has an encoder counter, then five output ports. That gives 17 ports without
                    // an encoder and 25 with one; for example, the first port of Master_Advanced
                    // is Cyvofen_Id_Dev_0_Fmsc_Master_Advanced-AI1.
                    foreach (string group in new string[] { "-A", "-B" })
                    {
                        for (int inputNr = 1; inputNr <= 6; inputNr++)
                        {
                            portExtensions.Add(group + "I" + inputNr);
                        }
                        if (hasEncoderCounter)
                        {
                            portExtensions.Add(group + "EncoderCounter");
                            portExtensions.Add(group + "EncoderCounterPosZero");
                            portExtensions.Add(group + "EncoderCounterSpeed");
                            portExtensions.Add(group + "EncoderCounterDir");
                        }
                    }
                    for (int outputNr = 1; outputNr <= 5; outputNr++)
                    {
                        portExtensions.Add("-O" + outputNr);
                    }
                    // Each port is registered twice: as a passive port owned by this device, and
                    // as a base port in the provider so that a lookup by the same Id finds it.
                    foreach (string portExtension in portExtensions)
                    {
                        Ports.Add(new PassivePortStub(id + portExtension) { Owner = this });
                        baseObjectProvider.Test_AllBaseObjects.Add(new BasePortStub(id + portExtension));
                    }
                    // Gives every port the stub's own project, replacing nothing the test set,
                    // since the ports were just created.
                    foreach (iPassivePort port in Ports)
                    {
                        ((iDataItem)port).Project = Project;
                    }

                    bDevStub baseDevice = new bDevStub();
                    baseDevice.Test_InitValues = new List<iBaseInitValue>();
                    _BaseObject = baseDevice;
                    // Six init values per input for the twelve inputs (72 entries), plus four per
                    // encoder counter for both groups (8 entries), 80 in total. All Ids are built
                    // as the device Id plus the port suffix plus the view model's extension.
                    List<string> inputExtensions = new List<string>() { "-AI1", "-AI2", "-AI3", "-AI4", "-AI5", "-AI6", "-BI1", "-BI2", "-BI3", "-BI4", "-BI5", "-BI6" };
                    foreach (string inputExtension in inputExtensions)
                    {
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.Mode, Default = 0 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.InputVoltage, Default = 0 });
                        // On filter: default 10, range 2 to 250. Off filter: default 20, range 5
                        // to 200. The Min/Max tests move values across such limits.
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.OnFilter, Default = 10, MinValue = 2, MaxValue = 250 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.OffFilter, Default = 20, MinValue = 5, MaxValue = 200 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.ExternalTestMode, Default = 0 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + inputExtension + InputConfig_VM.Id_Extensions.TriggerMode, Default = 0 });
                    }
                    foreach (string encoderCounterExtension in new string[] { "-AEncoderCounter", "-BEncoderCounter" })
                    {
                        // Resolution entries carry only range limits and speed base entries only
                        // defaults: ranges 2 to 9 and 12 to 20, defaults 3 and 5.
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + encoderCounterExtension + EncoderCounter_VM.Id_Extensions.Init_LinResolution, MinValue = 2, MaxValue = 9 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + encoderCounterExtension + EncoderCounter_VM.Id_Extensions.Init_RotResolution, MinValue = 12, MaxValue = 20 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + encoderCounterExtension + EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase, Default = 3 });
                        baseDevice.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + encoderCounterExtension + EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase, Default = 5 });
                    }
                }

                /// <summary>
                /// Always 0, so the window title gets " 0" appended; the setter throws
                /// NotSupportedException.
                /// </summary>
                public int DeviceNr
                {
                    get { return 0; }
                    set { throw new NotSupportedException(); }
                }
                public List<iPassivePort> Ports { get; set; }
                public List<iPassiveText> Texts
                {
                    get { throw new NotSupportedException(); }
                }
                public string Id { get; set; }
                public event Action<object> EventStatusChanged;
                public iStatus Status
                {
                    get { throw new NotSupportedException(); }
                }
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotSupportedException();
                }
                public void GetHelper()
                {
                    throw new NotSupportedException();
                }
                public IProjectCore Project { get; set; }
                public bool AutoUpdate
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotSupportedException(); }
                }
                public string TableName { get; set; }
                public int Index { get; set; }
                public bool ToDelete
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public bool Equals(iDataItem Item)
                {
                    throw new NotSupportedException();
                }
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotSupportedException();
                }
                /// <summary>
                /// Returns the bDevStub built in the constructor, so the view models find their
                /// init values through this method.
                /// </summary>
                public virtual IBaseIdObject GetBase()
                {
                    return _BaseObject;
                }
                public void RefreshPorts()
                {
                    throw new NotSupportedException();
                }
            }

            /// <summary>
            /// Passive port stub where only Owner, Project, Id, Enable, Name, Unit and Factor hold
            /// values and ActivePorts returns null. Every other member throws
            /// NotSupportedException.
            /// </summary>
            public class PassivePortStub : iPassivePort, iBindItem, iStatusItem, iDataItem
            {
                public PassivePortStub(string id)
                {
                    Id = id;
                }
                public iId_Item Owner { get; set; }
                public IProjectCore Project { get; set; }
                public List<iPassiveText> Texts
                {
                    get { throw new NotSupportedException(); }
                }
                public iPassiveText FindText(string id)
                {
                    throw new NotSupportedException();
                }
                public List<iActivePort> ActivePorts
                {
                    get { return null; }
                }
                public bool Enable { get; set; }
                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotSupportedException(); }
                }
                public string Name { get; set; }
                public string NameExtension
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public string Unit { get; set; }
                public double Factor { get; set; }
                public string BaseObjectId
                {
                    get { throw new NotSupportedException(); }
                }
                public string Id { get; set; }
                public event Action<object> EventStatusChanged;
                public iStatus Status
                {
                    get { throw new NotSupportedException(); }
                }
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotSupportedException();
                }
                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotSupportedException();
                }
                public void GetHelper()
                {
                    throw new NotSupportedException();
                }
                public bool AutoUpdate
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotSupportedException(); }
                }
                public string TableName
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public int Index
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public bool ToDelete
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public bool Equals(iDataItem Item)
                {
                    throw new NotSupportedException();
                }
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotSupportedException();
                }
                public event Action<object> Event_BindTableNameChanged;
                public event Action<object> Event_BindIndexChanged;
                public int BindIndex
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public string BindTableName
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
                public bool ChangeOnlyOwnStatus
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
            }
        }

        /// <summary>
        /// Matches the signature of handler_DeviceType0_Config_HasChanges, so
        /// Test_DeviceType0_Config can wrap that handler in a delegate and pass it to the
        /// registration checks.
        /// </summary>
        private delegate void voidSenderDelegate(object sender);
        #endregion
        
    }
}
