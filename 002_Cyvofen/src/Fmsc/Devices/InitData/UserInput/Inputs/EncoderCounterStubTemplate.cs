/*
 * Holds binding state for an encoder or counter input as overridable auto-properties, and keeps
 * the subscribers of its mode-change and has-changes events in private delegate fields.
 * OnEvent_ModeChanged turns the Tag text of a combo box item into an eEC_Mode by matching enum
 * names, then passes the old and new mode to the subscribers. IsEventHasChangesHandlerRegistered
 * reports whether a method is already subscribed to the has-changes event. A mode-change
 * dependency delegate can be set through a write-only property and is then readable from a public
 * field.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
    {
    public class EncoderCounterStubTemplate : iEncoderCounter
        {
        #region iDataItem
        public virtual String Id { get; set; }
        public virtual IProjectCore Project { get; set; }
        public event System.Action<Object> Event_BindTableNameChanged;
        public event System.Action<Object> Event_BindIndexChanged;
        public virtual int BindIndex { get; set; }
        public virtual String BindTableName { get; set; }

        public virtual Boolean AutoUpdate { get; set; }


        public virtual IUpdateResult UpdateHelperPre_All()
            {
            throw new System.NotImplementedException();
            }
        public virtual IUpdateResult UpdateHelperPre_This()
            {
            throw new System.NotImplementedException();
            }
        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
            {
            throw new System.NotImplementedException();
            }
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
            {
            throw new System.NotImplementedException();
            }
        public virtual void GetHelper()
            {
            throw new System.NotImplementedException();
            }

        #endregion

        #region Binding

        public virtual ObservableCollection<IDataItemElement> Items { get; set; }
        public virtual String TableName { get; set; }

        public virtual int Index { get; set; }

        public Boolean ToDelete { get; set; }

        public virtual Boolean Equals(iDataItem Item)
            {
            throw new System.NotImplementedException();
            }

        public virtual void handler_ProjectDataItem_ValueChanged(Object sender, String tablename, int index, String columname, Object value)
            {
            throw new System.NotImplementedException();
            }
        #endregion

        public virtual Boolean CounterModeAvailable { get; set; }
        public virtual Boolean Encoder_A_B_ModeAvailable { get; set; }
        public virtual Boolean Encoder_A_B_0_ModeAvailable { get; set; }
        public Boolean DeleteActivePort { get { throw new System.NotImplementedException(); } }
        public Boolean IsAvailable { get { throw new System.NotImplementedException(); } }

        public TwoWayBindingValue<eEC_Mode> ModeFromDataBase { get { throw new System.NotImplementedException(); } }
        public TwoWayBindingValue<eEC_MovementType> MovementTypeFromDataBase { get { throw new System.NotImplementedException(); } }
        public TwoWayBindingValue<eEC_CountingDirection> CountingDirectionFromDataBase { get { throw new System.NotImplementedException(); } }
        public TwoWayBindingValue<string> ResolutionFromDataBase { get { throw new System.NotImplementedException(); } }
        public TwoWayBindingValue<string> StandstillSpeedFromDataBase { get { throw new System.NotImplementedException(); } }
        public TwoWayBindingValue<string> MaximumSpeedFromDataBase { get { throw new System.NotImplementedException(); } }

        public virtual eEC_Mode CurrentMode { get { throw new System.NotImplementedException(); } }
        public virtual TwoWayBindingValue<ComboBoxItem> SelectedMode { get { throw new System.NotImplementedException(); } }
        public virtual ObservableCollection<ComboBoxItem> AllModes { get { throw new System.NotImplementedException(); } }


        /// <summary>
        /// Backing store for Event_ModeChanged; the explicit accessors let OnEvent_ModeChanged test
        /// it for null and invoke it directly.
        /// </summary>
        private EventHandler_iEncoderCounter_ModeChanged _event_ModeChanged;
        public event EventHandler_iEncoderCounter_ModeChanged Event_ModeChanged
            {
            add { _event_ModeChanged += value; }
            remove { _event_ModeChanged -= value; }
            }
        /// <summary>
        /// The mode argument is only read when there is at least one subscriber. Its Tag must be a
        /// string or null: any other type makes the cast throw InvalidCastException, and a null
        /// mode throws NullReferenceException.
        /// </summary>
        public void OnEvent_ModeChanged(eEC_Mode oldMode, ComboBoxItem mode)
            {
            if (_event_ModeChanged != null)
                {
                // Fallback value passed on when the Tag matches no enum name, including a null
                // Tag; for example, a Tag of "Foo" reaches subscribers as this member.
                eEC_Mode newMode = eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3;
                // The match is exact and case-sensitive, so a Tag that differs from a name only by
                // letter case falls back to the default. Parsing a name taken from GetNames cannot
                // fail, and the loop stops at the first name that matches.
                foreach (String item in Enum.GetNames(typeof(eEC_Mode)))
                    {
                    if ((String)mode.Tag == item)
                        {
                        newMode = (eEC_Mode)Enum.Parse(typeof(eEC_Mode), item);
                        break;
                        }
                    }
                // Each subscriber is called in subscription order, with this instance as the
                // sender. An exception in one subscriber stops the later ones from running.
                _event_ModeChanged(this, oldMode, newMode);
                }
            }
        public IsModeChangeAllowedDependency Test_ModeChangeDependency;
        /// <summary>
        /// This setter and the public field above write the same delegate, so the last assignment
        /// through either one wins.
        /// </summary>
        public IsModeChangeAllowedDependency SetModeChangeDependency { set { Test_ModeChangeDependency = value; } }

        public virtual ITwoWayBindingEnumItem<eEC_MovementType> MovementType { get; set; }

        public virtual TwoWayBindingValue<bool> ConfigCounterLinearVisibility { get; set; }
        public virtual TwoWayBindingValue<bool> ConfigCounterRotaryVisibility { get; set; }
        public virtual TwoWayBindingValue<bool> ConfigEncoderLinearVisibility { get; set; }
        public virtual TwoWayBindingValue<bool> ConfigEncoderRotaryVisibility { get; set; }

        public virtual ITwoWayBindingEnumItem<eEC_CountingDirection> CountingDirection { get; set; }

        public virtual TwoWayBindingString TextName { get; set; }
        public virtual TwoWayBindingValue<string> TextUidHeader { get; set; }
        public virtual TwoWayBindingValue<string> TextUidHeaderExtension { get; set; }


        public virtual ITwoWayBindingMinMaxItem Resolution { get; set; }
        public virtual ITwoWayBindingMinMaxItem StandstillSpeed { get; set; }
        public virtual ITwoWayBindingMinMaxItem MaximumSpeed { get; set; }


        /// <summary>
        /// Backing store for Event_HasChanges, read by IsEventHasChangesHandlerRegistered to
        /// inspect the current subscribers.
        /// </summary>
        private EventHandler_iEncoderCounter_HasChanges _event_HasChanges;
        public event EventHandler_iEncoderCounter_HasChanges Event_HasChanges
            {
            add { _event_HasChanges += value; }
            remove { _event_HasChanges -= value; }
            }
        /// <summary>
        /// Returns false when nothing is subscribed or the candidate is null. Only the MethodInfo
        /// is compared and the target object is ignored. As a result, a handler bound to another
        /// instance of the same class counts as already registered. Running the check through
        /// PLINQ's Any gives the same true or false result as a sequential scan.
        /// </summary>
        public Boolean IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
            {
            if (_event_HasChanges != null && prospectiveHandler != null)
                return _event_HasChanges.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
            return false;
            }

        #region NotImplemented
        public void Restore()
            {
            throw new System.NotImplementedException();
            } 
        #endregion        
        }
    }
