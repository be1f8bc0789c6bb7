/*
 * Holds the view model for one fast switch-off element of a passive device. It keeps the element's
 * persisted values as a list of data item elements: binding, id, index, text, view position,
 * deactivation, twelve inputs and four safety outputs. Several of these are wrapped in two-way
 * binding objects for the UI. The constructor builds that list in a fixed order, wires each input
 * view model's mode-changed event, and only then subscribes a change handler to every element.
 * When the user picks another deactivation, an injected dependency decides whether the previous
 * muting port is disabled, the choice is rolled back, or the port is left alone; the new choice is
 * then stored and its own muting port enabled.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement, iDataItem, iBindItem
    {

        #region Members
        #region Bindingwerte
        /// <summary>
        /// Data item holding the index of the bound passive device; getMutingPort uses it through
        /// BindIndex to look that device up in the project.
        /// </summary>
        private IVerificationValue _Item_BindIndex;
        /// <summary>
        /// Data item holding the table name of the bound passive device; getMutingPort accepts only
        /// the passive device table and throws for anything else.
        /// </summary>
        private IVerificationValue _Item_BindTableName;
        #endregion // Bindingwerte
        private IDataItemElement _Item_Id;
        private IDataItemElement _Item_Index;
        private TwoWayBindingItem<string> _TextName;
        private IDataItemElement _Item_ViewPosition;
        private TwoWayBindingItem<bool> _SafetyOutput1;
        private TwoWayBindingItem<bool> _SafetyOutput2;
        private TwoWayBindingItem<bool> _SafetyOutput3;
        private TwoWayBindingItem<bool> _SafetyOutput4;
        /// <summary>
        /// Persisted deactivation choice, as opposed to _SelectedDeactivation, which is what the UI
        /// currently shows; the handler copies the selection into this item only when no rollback
        /// is pending.
        /// </summary>
        private IVerificationValue _DeactivationItem;
        /// <summary>
        /// UI-side deactivation selection; a change to it runs
        /// handler_Deactivation_PropertyChanged, which may reset it to the stored value.
        /// </summary>
        private TwoWayBindingValue<eFS_Deactivation> _SelectedDeactivation;
        /// <summary>
        /// Set to 0.5f in the constructor and not added to _pItemsList, so it is not among the
        /// persisted elements listed there.
        /// </summary>
        private TwoWayBindingValue<float> _ReactionTime;

        #region Inputs
        private iFastSwitchOffInputElement _Input1A;
        private iFastSwitchOffInputElement _Input1B;
        private iFastSwitchOffInputElement _Input2A;
        private iFastSwitchOffInputElement _Input2B;
        private iFastSwitchOffInputElement _Input3A;
        private iFastSwitchOffInputElement _Input3B;
        private iFastSwitchOffInputElement _Input4A;
        private iFastSwitchOffInputElement _Input4B;
        private iFastSwitchOffInputElement _Input5A;
        private iFastSwitchOffInputElement _Input5B;
        private iFastSwitchOffInputElement _Input6A;
        private iFastSwitchOffInputElement _Input6B;
        #endregion // Inputs

        #region delete fastswitchoff
        private RelayCommand _DeleteCommand;
        #endregion

        #region Data Base Link
        private TwoWayBindingValue<eFS_Deactivation> _DeactivationFromDataBase;
        private TwoWayBindingValue<bool> _SafetyOutput1FromDataBase;
        private TwoWayBindingValue<bool> _SafetyOutput2FromDataBase;
        private TwoWayBindingValue<bool> _SafetyOutput3FromDataBase;
        private TwoWayBindingValue<bool> _SafetyOutput4FromDataBase;
        #endregion // Data Base Link
        #endregion // Members

        #region Properties
        /// <summary>
        /// Returns a new array on every call, always with the twelve inputs in the order 1A, 1B,
        /// 2A, 2B up to 6B; changing the array does not replace the fields.
        /// </summary>
        public iFastSwitchOffInputElement[] Inputs
        {
            get
            {
                return new iFastSwitchOffInputElement[]
                {
                    _Input1A,
                    _Input1B,
                    _Input2A,
                    _Input2B,
                    _Input3A,
                    _Input3B,
                    _Input4A,
                    _Input4B,
                    _Input5A,
                    _Input5B,
                    _Input6A,
                    _Input6B
                };
            }
        }

        public TwoWayBindingValue<eFS_Deactivation> SelectedDeactivation
        {
            get { return _SelectedDeactivation; }
        }

        /// <summary>
        /// Every value of eFS_Deactivation, including NoDeactivation, for the UI to offer as
        /// choices.
        /// </summary>
        public Array DeactivationEnumValues
        {
            get { return Enum.GetValues(typeof(eFS_Deactivation)); }
        }

        public ICommand DeleteCommand
        {
            get { return _DeleteCommand; }
        }

        public TwoWayBindingValue<eFS_Deactivation> DeactivationFromDataBase
        {
            get { return _DeactivationFromDataBase; }
        }

        public TwoWayBindingValue<bool> SafetyOutput1FromDataBase
        {
            get { return _SafetyOutput1FromDataBase; }
        }

        public TwoWayBindingValue<bool> SafetyOutput2FromDataBase
        {
            get { return _SafetyOutput2FromDataBase; }
        }

        public TwoWayBindingValue<bool> SafetyOutput3FromDataBase
        {
            get { return _SafetyOutput3FromDataBase; }
        }

        public TwoWayBindingValue<bool> SafetyOutput4FromDataBase
        {
            get { return _SafetyOutput4FromDataBase; }
        }
        #endregion // Properties

        #region Interface Methods



        /// <summary>
        /// Must be set before the deactivation is changed while a muting port exists, because the
        /// deactivation handler throws NotImplementedException when this dependency is null.
        /// </summary>
        public void SetPortDeleteAllowedDependency(IsDeactivationPortDeleteAllowedDependency dep)
        {
            _IsDeactivationPortDeleteAllowed = dep;
        }

        /// <summary>
        /// Callback that decides whether the current muting port may be disabled; its second
        /// argument is true when the port still has active ports and false when it has none.
        /// </summary>
        private IsDeactivationPortDeleteAllowedDependency _IsDeactivationPortDeleteAllowed;
        #endregion // Interface

        #region Constructor
        /// <summary>
        /// Error source for the constructor's checks; detail 1 is a null or empty id, 2 a null
        /// passive device, 3 a device whose Project is not an iProject.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 109);
        /// <summary>
        /// Requires a non-empty id and a passive device whose Project is an iProject, otherwise
        /// FE_NullPointerException is thrown before any field is built.
        /// </summary>
        public FastSwitchOffElement_VM( string id, iPassiveDevice passiveDevice )
        {

            if (id == null || id == string.Empty)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }

            if (passiveDevice == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }

            // The project is kept because both the muting port lookup and the port enable/disable
            // updates go through it.
            if ((_GebundenesProject = passiveDevice.Project as iProject) == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            }

            _pTableName = Table_Name;
            _pItemsList = new ObservableCollection<IDataItemElement>();
            #region Standarditems
            // Binding items start from the passive device's own index and table name, which ties
            // this element to that device.
            _Item_BindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, passiveDevice.Index);
            _Item_BindIndex.Event_ValueChanged += handler_BindItem_BindIndexChanged;
            _pItemsList.Add(_Item_BindIndex);

            _Item_BindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, passiveDevice.TableName);
            _Item_BindTableName.Event_ValueChanged += handler_BindItem_BindTableNameChanged;
            _pItemsList.Add(_Item_BindTableName);

            // A new element always starts with NoDeactivation, so getMutingPort returns null until
            // the user chooses a deactivation input.
            _DeactivationItem = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Deactivation, eFS_Deactivation.NoDeactivation);
            _pItemsList.Add(_DeactivationItem);
            _SelectedDeactivation = new TwoWayBindingValue<eFS_Deactivation>();
            // The selection is filled from the item before its PropertyChanged handler is
            // attached, so this initial assignment does not run the deactivation handler.
            _SelectedDeactivation.Value = (eFS_Deactivation)_DeactivationItem.Value;
            _SelectedDeactivation.PropertyChanged += handler_Deactivation_PropertyChanged;
            

            _Item_Id = new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Id, id);
            _pItemsList.Add(_Item_Id);
            // Index and view position start at 0 and text at an empty string.
            _Item_Index = new DataItemElement(iDataItem_statics.ColumnName_Index, 0);
            _pItemsList.Add(_Item_Index);
            DataItemElement text = new DataItemElement(iFastSwitchOffElement_statics.ColumnName_TextName, string.Empty);
            _pItemsList.Add(text);
            _TextName = new TwoWayBindingItem<string>(text);
            _Item_ViewPosition = new DataItemElement(iFastSwitchOffElement_statics.ColumnName_ViewPosition, 0);
            _pItemsList.Add(_Item_ViewPosition);
            #endregion // Standarditems
            
            #region Inputs
            // Each input follows the same pattern: a persisted element starting as NotUsed is
            // added to _pItemsList, and the same element object is passed to an input view model
            // whose id is this element's id plus a fixed suffix, e.g. id followed by
            // Id_Extensions.I1a.
            DataItemElementVerificationValue input1a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input1a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input1a);
            _Input1A = new FastSwitchOffInput_VM( id + Id_Extensions.I1a, input1a );
            // All twelve inputs share one mode-changed handler.
            _Input1A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input1b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input1b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input1b);
            _Input1B = new FastSwitchOffInput_VM( id + Id_Extensions.I1b, input1b );
            _Input1B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input2a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input2a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input2a);
            _Input2A = new FastSwitchOffInput_VM( id + Id_Extensions.I2a, input2a );
            _Input2A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input2b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input2b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input2b);
            _Input2B = new FastSwitchOffInput_VM( id + Id_Extensions.I2b, input2b );
            _Input2B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input3a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input3a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input3a);
            _Input3A = new FastSwitchOffInput_VM( id + Id_Extensions.I3a, input3a );
            _Input3A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input3b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input3b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input3b);
            _Input3B = new FastSwitchOffInput_VM( id + Id_Extensions.I3b, input3b );
            _Input3B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input4a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input4a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input4a);
            _Input4A = new FastSwitchOffInput_VM( id + Id_Extensions.I4a, input4a );
            _Input4A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input4b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input4b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input4b);
            _Input4B = new FastSwitchOffInput_VM( id + Id_Extensions.I4b, input4b );
            _Input4B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input5a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input5a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input5a);
            _Input5A = new FastSwitchOffInput_VM( id + Id_Extensions.I5a, input5a );
            _Input5A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input5b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input5b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input5b);
            _Input5B = new FastSwitchOffInput_VM( id + Id_Extensions.I5b, input5b );
            _Input5B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input6a = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input6a, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input6a);
            _Input6A = new FastSwitchOffInput_VM( id + Id_Extensions.I6a, input6a );
            _Input6A.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            DataItemElementVerificationValue input6b = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_Input6b, eFS_InputUsage.NotUsed);
            _pItemsList.Add(input6b);
            _Input6B = new FastSwitchOffInput_VM( id + Id_Extensions.I6b, input6b );
            _Input6B.Event_ModeChanged += handler_FastSwitchOffInputElement_ModeChanged;
            #endregion // Inputs
           
            _ReactionTime = new TwoWayBindingValue<float>();
            _ReactionTime.Value = 0.5f;
            // The four safety outputs start as false; each persisted element is wrapped in a
            // two-way binding item for the UI.
            DataItemElementVerificationValue sop1 = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_SafetyOuput1, false);
            _pItemsList.Add(sop1);
            _SafetyOutput1 = new TwoWayBindingItem<bool>(sop1);
            DataItemElementVerificationValue sop2 = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_SafetyOuput2, false);
            _pItemsList.Add(sop2);
            _SafetyOutput2 = new TwoWayBindingItem<bool>(sop2);
            DataItemElementVerificationValue sop3 = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_SafetyOuput3, false);
            _pItemsList.Add(sop3);
            _SafetyOutput3 = new TwoWayBindingItem<bool>(sop3);
            DataItemElementVerificationValue sop4 = new DataItemElementVerificationValue(iFastSwitchOffElement_statics.ColumnName_SafetyOuput4, false);
            _pItemsList.Add(sop4);
            _SafetyOutput4 = new TwoWayBindingItem<bool>(sop4);
            // Bind items and display data are prepared while the change handler below is not yet
            // attached.
            createBindItems();
            updateDisplayData();
            
            // IDataItemElement changed event verhängen abschließend
            foreach (IDataItemElement itemElement in _pItemsList)
            {
                // Since this subscription comes last, value changes made earlier in the
                // constructor do not reach the has-changes handler; only elements in _pItemsList
                // at this point are covered, so ReactionTime is not.
                itemElement.Event_ValueChanged += handler_iFastSwitchOffElement_HasChanges;
            }

        }
        #endregion // Constructor

        #region Abhandlung Handler
        
        /// <summary>
        /// Acts only when the selection differs from Deactivation. The first getMutingPort call
        /// runs before the stored deactivation item is updated and the second one after it.
        /// Switching from Deactivation_In1 to Deactivation_In3 can therefore disable the port with
        /// suffix FastSwitchOffMutingPort1 and then enable the one with FastSwitchOffMutingPort3.
        /// </summary>
        private void handler_Deactivation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Deactivation != _SelectedDeactivation.Value)
            {
                bool rollbackNeeded = false;
                iPassivePort mutingPort = getMutingPort();    
                if (mutingPort != null)
                {
                    // Without the injected dependency there is no way to decide about the port, so
                    // the change is refused with an exception.
                    if (_IsDeactivationPortDeleteAllowed == null)
                    {
                        throw new NotImplementedException();
                    }

                    // The port still has active ports, so the dependency is asked with true; a
                    // result other than DeleteAllowed or DeleteForbidden leaves the port as it is
                    // and the new value is still stored below.
                    if (mutingPort.ActivePorts.Count != 0)
                    {
                        eDeactivationPort result = _IsDeactivationPortDeleteAllowed(this, true);
                        if (result == eDeactivationPort.DeleteAllowed)
                        {
                            mutingPort.Enable = false;
                            _GebundenesProject.Update(mutingPort);

                        }
                        else if (result == eDeactivationPort.DeleteForbidden)
                        {
                            // Rollback needs the WPF dispatcher; with no Application,
                            // rollbackNeeded stays false and the new selection is stored below
                            // while the old port stays enabled.
                            if (System.Windows.Application.Current != null)
                            {
                                rollbackNeeded = true;
                                // The reset is queued with BeginInvoke instead of being set
                                // directly, so it runs after the current change notification has
                                // finished, and the stored item still holds the previous value it
                                // restores.
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    _SelectedDeactivation.Value = (eFS_Deactivation)_DeactivationItem.Value;
                                }));
                            }
                        }
                    }
                    else if ( _IsDeactivationPortDeleteAllowed(this, false) != eDeactivationPort.StillUsed )
                    {
                        mutingPort.Enable = false;
                        _GebundenesProject.Update(mutingPort);
                    }
                }

                
                if (!rollbackNeeded)
                {
                    // Both the verification value and the value of the stored item take the new
                    // selection.
                    _DeactivationItem.VerificationValue = _SelectedDeactivation.Value;
                    _DeactivationItem.Value = _SelectedDeactivation.Value;

                    // Looked up again because the stored deactivation has just changed, so this
                    // returns the port for the new choice and enables it if needed.
                    mutingPort = getMutingPort();
                    if (mutingPort != null)
                    {
                        if (!mutingPort.Enable)
                        {
                            mutingPort.Enable = true;
                            _GebundenesProject.Update(mutingPort);
                        }
                    }
                }
            }
        }
        #endregion // Abhandlung Hanlder
        #region Methods

        /// <summary>
        /// Returns null for NoDeactivation and also when the bound device or its port list is
        /// missing. It throws NotImplementedException when the binding table is not the passive
        /// device table, or when the deactivation has no mapped port suffix.
        /// </summary>
        private iPassivePort getMutingPort()
        { 
            if (Deactivation != eFS_Deactivation.NoDeactivation)
            {
                if (BindTableName == PassiveDevice.Table_Name)
                {
                    string attributePort = string.Empty;
                    switch (Deactivation)
                    {
                        case eFS_Deactivation.Deactivation_In1:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort1;
                        break;
                        case eFS_Deactivation.Deactivation_In2:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort2;
                        break;
                        case eFS_Deactivation.Deactivation_In3:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort3;
                        break;
                        case eFS_Deactivation.Deactivation_In4:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort4;
                        break;
                        case eFS_Deactivation.Deactivation_In5:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort5;
                        break;
                        case eFS_Deactivation.Deactivation_In6:
                        attributePort = Id_Extensions.FastSwitchOffMutingPort6;
                        break;
                        default:
                        throw new NotImplementedException("FSOE No Deactivation Port");
                    }
                    // Only the part of Id before the first '+' is kept, e.g. an id "Dev+FS1" gives
                    // "Dev", to which the port suffix is appended; Regex.Split always returns at
                    // least one entry, so split[0] exists.
                    Regex regex = new Regex(@"\+");
                    string[] split = regex.Split(this.Id);
                    string portId = split[0];
                    portId += attributePort;
                    // The device is looked up by the bound index rather than taken from the
                    // constructor argument, so a changed BindIndex redirects the lookup.
                    iPassiveDevice passiveDevice = _GebundenesProject.Get.PassiveDevice.ByIndex(BindIndex);
                    if (passiveDevice != null)
                    {
                        if (passiveDevice.Ports != null)
                        {
                            return passiveDevice.Ports.Find(c=>c.Id == portId);
                        }
                    }
                }
                else
                {
                    throw new NotImplementedException("FSOE unexpected binding");
                }
            }
            return null;
        }
        #endregion // Methods

        /// <summary>
        /// Project of the passive device passed to the constructor; used for device lookup and for
        /// saving port enable changes.
        /// </summary>
        private iProject _GebundenesProject;

        private bool _AutoUpdate;
        
        #region IDataItem
        /// <summary>
        /// Every persisted element of this item, in the order the constructor adds them: two
        /// binding items, deactivation, id, index, text, view position, twelve inputs and four
        /// safety outputs.
        /// </summary>
        private ObservableCollection<IDataItemElement> _pItemsList;
        /// <summary>
        /// Set to Table_Name in the constructor.
        /// </summary>
        protected string _pTableName; 
        #endregion // IDataItem

        private bool _ToDelete;

        #region Keymessages
        private EventHandler_iFastSwitchOffElement_DeleteButtonClicked _Event_DeleteButtonClicked;
        private EventHandler_iFastSwitchOffElement_HasChanges _Event_HasChanges;
        private EventHandler_iFastSwitchOffElement_InputModeChanged _Event_InputModeChanged;
        private Action<object> _Event_BindIndexChanged;
        private Action<object> _Event_BindTableNameChanged;
        #endregion // Keymessages
    }
}
