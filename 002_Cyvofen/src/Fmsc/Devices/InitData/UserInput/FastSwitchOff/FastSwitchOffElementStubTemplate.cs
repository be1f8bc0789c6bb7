/*
 * Implements iFastSwitchOffElement as a holder of settable data: virtual auto-properties for the
 * element's name, view position, safety outputs, deactivation and data-item fields, plus twelve
 * input slots that the constructor fills with separate FSO_InputStub objects. Three events (delete
 * element, input mode changed, has changes) keep their subscribers in private delegate fields.
 * Their add and remove accessors update those fields lock-free through compare-and-swap loops, so
 * subscriptions made from several threads do not overwrite each other.
 * IsEventHasChangesHandlerRegistered reads the has-changes delegate to tell a caller whether a
 * given handler method is already subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Cyvofen.Core.Errorhandling;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Core.WPF_Binding;

using Cyvofen.Core.Message;


namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    /// <summary>
    /// Every data member is a virtual auto-property, so a subclass can override any of them. Only
    /// the constructor assigns values; all other properties start at their type defaults (null, 0
    /// or false) until a caller sets them.
    /// </summary>
    public class FastSwitchOffElementStubTemplate : iFastSwitchOffElement
    {
        /// <summary>
        /// Gives each of the twelve input slots, 1A through 6B, its own FSO_InputStub so that
        /// reading any InputNx property after construction never yields null. The A and B slots of
        /// a pair are distinct objects, not one shared instance.
        /// </summary>
        public FastSwitchOffElementStubTemplate()
        {
            Input1A = new FSO_InputStub();
            Input1B = new FSO_InputStub();

            Input2A = new FSO_InputStub();
            Input2B = new FSO_InputStub();

            Input3A = new FSO_InputStub();
            Input3B = new FSO_InputStub();

            Input4A = new FSO_InputStub();
            Input4B = new FSO_InputStub();

            Input5A = new FSO_InputStub();
            Input5B = new FSO_InputStub();

            Input6A = new FSO_InputStub();
            Input6B = new FSO_InputStub();
        }

        /// <summary>
        /// Reports whether a handler for the same target method is already on Event_HasChanges, so
        /// a caller can avoid subscribing it twice. Matching compares only the Method, not the
        /// target object, so the same method bound to two different instances counts as a match.
        /// Returns false when nobody has subscribed or when the argument is null.
        /// </summary>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            if (this._Event_HasChanges != null && prospectiveHandler != null)
            {
                // GetInvocationList takes a snapshot of the current subscribers, so a concurrent
                // add or remove does not disturb the check; Any returns true as soon as one entry
                // matches.
                return this
                    ._Event_HasChanges
                    .GetInvocationList()
                    .AsParallel()
                    .Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
            }

            return false;
        }

        /// <summary>
        /// Backing delegate for Event_DeleteElement; it is null while nobody is subscribed, and
        /// only the accessors below write it.
        /// </summary>
        private EventHandler_iFastSwitchOffElement_DeleteButtonClicked _Event_DeleteElement;
        public event EventHandler_iFastSwitchOffElement_DeleteButtonClicked Event_DeleteElement
        {
            // Lock-free subscribe: read the current delegate, build the combined one, and publish
            // it with CompareExchange only if the field still holds what was read. If another
            // thread changed the field in between, CompareExchange returns that other value, the
            // loop condition holds, and the step repeats with the fresh value, so no concurrent
            // subscription is lost.
            add
            {
                EventHandler_iFastSwitchOffElement_DeleteButtonClicked handler;
                EventHandler_iFastSwitchOffElement_DeleteButtonClicked prevHandler;
                do
                {
                    handler = _Event_DeleteElement;
                    EventHandler_iFastSwitchOffElement_DeleteButtonClicked newHandler
                        = (EventHandler_iFastSwitchOffElement_DeleteButtonClicked)Delegate.Combine(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_DeleteElement, newHandler, handler);
                }
                while (prevHandler != handler);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that is
            // not subscribed leaves the delegate unchanged, and removing the last one sets the
            // field back to null.
            remove
            {
                EventHandler_iFastSwitchOffElement_DeleteButtonClicked handler;
                EventHandler_iFastSwitchOffElement_DeleteButtonClicked prevHandler;
                do
                {
                    handler = _Event_DeleteElement;
                    EventHandler_iFastSwitchOffElement_DeleteButtonClicked newHandler
                        = (EventHandler_iFastSwitchOffElement_DeleteButtonClicked)Delegate.Remove(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_DeleteElement, newHandler, handler);
                }
                while (prevHandler != handler);
            }
        }

        /// <summary>
        /// Backing delegate for Event_InputModeChanged, guarded by the same compare-and-swap
        /// accessors as the delete event.
        /// </summary>
        private EventHandler_iFastSwitchOffElement_InputModeChanged _Event_InputModeChanged;
        public event EventHandler_iFastSwitchOffElement_InputModeChanged Event_InputModeChanged
        {
            add
            {
                EventHandler_iFastSwitchOffElement_InputModeChanged handler;
                EventHandler_iFastSwitchOffElement_InputModeChanged prevHandler;
                do
                {
                    handler = _Event_InputModeChanged;
                    EventHandler_iFastSwitchOffElement_InputModeChanged newHandler
                        = (EventHandler_iFastSwitchOffElement_InputModeChanged)Delegate.Combine(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_InputModeChanged, newHandler, handler);
                }
                while (prevHandler != handler);
            }
            remove
            {
                EventHandler_iFastSwitchOffElement_InputModeChanged handler;
                EventHandler_iFastSwitchOffElement_InputModeChanged prevHandler;
                do
                {
                    handler = _Event_InputModeChanged;
                    EventHandler_iFastSwitchOffElement_InputModeChanged newHandler
                        = (EventHandler_iFastSwitchOffElement_InputModeChanged)Delegate.Remove(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_InputModeChanged, newHandler, handler);
                }
                while (prevHandler != handler);
            }
        }

        /// <summary>
        /// Plain storage: this class neither validates these values nor raises change notification
        /// when they are set.
        /// </summary>
        public virtual string Id { get; set; }
        public virtual ITwoWayBindingItem<string> TextName { get; set; }
        public virtual int ViewPosition { get; set; }

        public virtual ITwoWayBindingItem<bool> SafetyOutput1 { get; set; }
        public virtual ITwoWayBindingItem<bool> SafetyOutput2 { get; set; }
        public virtual ITwoWayBindingItem<bool> SafetyOutput3 { get; set; }
        public virtual ITwoWayBindingItem<bool> SafetyOutput4 { get; set; }

        /// <summary>
        /// The slots stay settable, so a caller can replace the FSO_InputStub objects placed here
        /// by the constructor.
        /// </summary>
        public virtual iFastSwitchOffInputElement Input1A { get; set; }
        public virtual iFastSwitchOffInputElement Input1B { get; set; }

        public virtual iFastSwitchOffInputElement Input2A { get; set; }
        public virtual iFastSwitchOffInputElement Input2B { get; set; }

        public virtual iFastSwitchOffInputElement Input3A { get; set; }
        public virtual iFastSwitchOffInputElement Input3B { get; set; }

        public virtual iFastSwitchOffInputElement Input4A { get; set; }
        public virtual iFastSwitchOffInputElement Input4B { get; set; }

        public virtual iFastSwitchOffInputElement Input5A { get; set; }
        public virtual iFastSwitchOffInputElement Input5B { get; set; }

        public virtual iFastSwitchOffInputElement Input6A { get; set; }
        public virtual iFastSwitchOffInputElement Input6B { get; set; }

        public virtual eFS_Deactivation Deactivation { get; set; }

        public virtual IUpdateResult UpdateHelperPre_All()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }
        public virtual Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }
        public virtual bool AutoUpdate { get; set; }

        public virtual System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get; set; }
        public virtual string TableName { get; set; }

        public virtual int Index { get; set; }
        public virtual bool ToDelete { get; set; }
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }
        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These two are field-like events, so the language supplies their add and remove
        /// accessors, unlike the three hand-written events in this class.
        /// </summary>
        public virtual event Action<object> Event_BindTableNameChanged;
        public virtual event Action<object> Event_BindIndexChanged;
        public virtual int BindIndex { get; set; }
        public virtual string BindTableName { get; set; }

        public iFastSwitchOffInputElement[] Inputs
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eFS_Deactivation> SelectedDeactivation
        {
            get { throw new NotImplementedException(); }
        }

        public System.Windows.Input.ICommand DeleteCommand
        {
            get { throw new NotImplementedException(); }
        }

        public virtual float UpdateReactionTime(IInputs inputs)
        {
            throw new NotImplementedException();
        }

        public void SetPortDeleteAllowedDependency(IsDeactivationPortDeleteAllowedDependency dep)
        {
        }

        /// <summary>
        /// Backing delegate read by IsEventHasChangesHandlerRegistered. Its accessors use the same
        /// compare-and-swap loop as the other two hand-written events, so the invocation list that
        /// method reads is always a complete delegate.
        /// </summary>
        private EventHandler_iFastSwitchOffElement_HasChanges _Event_HasChanges;
        public event EventHandler_iFastSwitchOffElement_HasChanges Event_HasChanges
        {
            add
            {
                EventHandler_iFastSwitchOffElement_HasChanges handler;
                EventHandler_iFastSwitchOffElement_HasChanges prevHandler;
                do
                {
                    handler = _Event_HasChanges;
                    EventHandler_iFastSwitchOffElement_HasChanges newHandler
                        = (EventHandler_iFastSwitchOffElement_HasChanges)Delegate.Combine(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_HasChanges, newHandler, handler);
                }
                while (prevHandler != handler);
            }
            remove
            {
                EventHandler_iFastSwitchOffElement_HasChanges handler;
                EventHandler_iFastSwitchOffElement_HasChanges prevHandler;
                do
                {
                    handler = _Event_HasChanges;
                    EventHandler_iFastSwitchOffElement_HasChanges newHandler
                        = (EventHandler_iFastSwitchOffElement_HasChanges)Delegate.Remove(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_HasChanges, newHandler, handler);
                }
                while (prevHandler != handler);
            }
        }
    }
}
