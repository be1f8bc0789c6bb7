/*
 * Holds an output coupling element as plain settable data and publishes three kinds of change
 * notification through hand-written event accessors. Every property is a virtual auto-property
 * with no logic, so a value changes only when a caller or a subclass sets it. All the iDataItem
 * methods throw NotImplementedException, so any code that drives the project update cycle on this
 * object fails unless a subclass overrides them. Subscriptions are kept in four private delegate
 * fields. The two IsEvent...HandlerRegistered methods read two of those fields to report whether a
 * method is already subscribed.
 */
using System;
using System.Linq;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
    /// <summary>
    /// The three interfaces are met only by the members below, and no constructor sets anything.
    /// Every reference-type property, including Items and the binding items, is therefore null
    /// until it is assigned.
    /// </summary>
    public class OutputCouplingElementStubTemplate : IOutputCouplingElement, iDataItem, iBindItem
    {
        #region Attributes

        /// <summary>
        /// Backing invocation lists for the four events. Each is null while nothing is subscribed,
        /// and only the event accessors below write them.
        /// </summary>
        private EventHandler_OutputCouplingElement_DeleteButtonClicked _Event_DeleteElement;
        private Action<object> _Event_BindTableNameChanged;
        private Action<object> _Event_BindIndexChanged;
        private EventHandler_OutputCouplingElement_HasChanges _Event_HasChanges;

        #endregion Attributes

        public event EventHandler_OutputCouplingElement_DeleteButtonClicked Event_DeleteElement
        {
            add
            {
                EventHandler_OutputCouplingElement_DeleteButtonClicked eventHandler;
                EventHandler_OutputCouplingElement_DeleteButtonClicked valueDelegate;

                // Lock-free add: read the current list, build a new combined delegate, and publish
                // it only if the field still holds the list that was read. If another thread
                // swapped the field in between, CompareExchange returns that newer list and the
                // loop retries against it. Example: the field holds A, one thread adds B and
                // another adds C. One exchange wins and stores A+B; the other gets A+B back,
                // loops, and stores A+B+C.
                eventHandler = _Event_DeleteElement;
                do
                {
                    valueDelegate = eventHandler;
                    EventHandler_OutputCouplingElement_DeleteButtonClicked resultDelegate = (EventHandler_OutputCouplingElement_DeleteButtonClicked)Delegate.Combine(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_DeleteElement, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }

            remove
            {
                EventHandler_OutputCouplingElement_DeleteButtonClicked eventHandler;
                EventHandler_OutputCouplingElement_DeleteButtonClicked valueDelegate;

                // Removal uses the same retry loop. Delegate.Remove returns null once the last
                // handler goes, which leaves the field null again. Removing a handler that is not
                // subscribed stores the unchanged list.
                eventHandler = _Event_DeleteElement;
                do
                {
                    valueDelegate = eventHandler;
                    var resultDelegate = (EventHandler_OutputCouplingElement_DeleteButtonClicked)Delegate.Remove(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_DeleteElement, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }
        }
        public virtual String Id { get; set; }

        public virtual ITwoWayBindingItem<String> TextName { get; set; }

        public virtual int ViewPosition { get; set; }

        public virtual ITwoWayBindingEnumItem<eOC_MasterOutputs> MasterOutput { get; set; }

        public virtual ITwoWayBindingItem<Boolean> SafetyOutput1 { get; set; }

        public virtual ITwoWayBindingItem<Boolean> SafetyOutput2 { get; set; }

        public virtual ITwoWayBindingItem<Boolean> SafetyOutput3 { get; set; }

        public virtual ITwoWayBindingItem<Boolean> SafetyOutput4 { get; set; }

        #region iDataItem

        public virtual IProjectCore Project { get; set; }

        public virtual String TableName { get; set; }

        public virtual int Index{ get; set; }

        public virtual Boolean AutoUpdate { get; set; }

        public virtual System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get; set; }

        public virtual Boolean ToDelete { get; set; }

        /// <summary>
        /// Each iDataItem method here throws NotImplementedException when called; because they are
        /// virtual, a subclass can replace them.
        /// </summary>
        public virtual bool Equals(iDataItem Item) { throw new NotImplementedException(); }

        public virtual IUpdateResult UpdateHelperPre_All() { throw new NotImplementedException(); }

        public virtual IUpdateResult UpdateHelperPre_This() { throw new NotImplementedException(); }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { throw new NotImplementedException(); }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { throw new NotImplementedException(); }

        public virtual void GetHelper() { throw new NotImplementedException(); }

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) { throw new NotImplementedException(); }

        #endregion

        #region iBindItem

        public event Action<Object> Event_BindTableNameChanged
        {
            add
            {
                Action<Object> eventHandler;
                Action<Object> valueDelegate;

                // Same compare-and-swap loop as Event_DeleteElement, applied to the table-name
                // notification list.
                eventHandler = _Event_BindTableNameChanged;
                do
                {
                    valueDelegate = eventHandler;
                    Action<Object> resultDelegate = (Action<Object>)Delegate.Combine(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_BindTableNameChanged, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }

            remove
            {
                Action<Object> eventHandler;
                Action<Object> valueDelegate;

                eventHandler = _Event_BindTableNameChanged;
                do
                {
                    valueDelegate = eventHandler;
                    var resultDelegate = (Action<Object>)Delegate.Remove(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_BindTableNameChanged, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }
        }

        public event Action<Object> Event_BindIndexChanged
        {
            add
            {
                Action<Object> eventHandler;
                Action<Object> valueDelegate;

                // Same compare-and-swap loop, applied to the index notification list.
                eventHandler = _Event_BindIndexChanged;
                do
                {
                    valueDelegate = eventHandler;
                    Action<Object> resultDelegate = (Action<Object>)Delegate.Combine(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_BindIndexChanged, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }

            remove
            {
                Action<Object> eventHandler;
                Action<Object> valueDelegate;

                eventHandler = _Event_BindIndexChanged;
                do
                {
                    valueDelegate = eventHandler;
                    var resultDelegate = (Action<Object>)Delegate.Remove(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_BindIndexChanged, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }
        }

        /// <summary>
        /// These are plain auto-properties. Assigning BindIndex or BindTableName raises neither
        /// Event_BindIndexChanged nor Event_BindTableNameChanged; nothing in this class invokes
        /// those events.
        /// </summary>
        public virtual int BindIndex { get; set; }

        public virtual String BindTableName { get; set; }

        #endregion

        #region Change Determintation

        public event EventHandler_OutputCouplingElement_HasChanges Event_HasChanges
        {
            add
            {
                EventHandler_OutputCouplingElement_HasChanges eventHandler;
                EventHandler_OutputCouplingElement_HasChanges valueDelegate;

                // The has-changes list uses the same retry loop.
                // IsEventHasChangesHandlerRegistered therefore reads either the list from before a
                // concurrent add or the one from after it.
                eventHandler = _Event_HasChanges;
                do
                {
                    valueDelegate = eventHandler;
                    EventHandler_OutputCouplingElement_HasChanges resultDelegate = (EventHandler_OutputCouplingElement_HasChanges)Delegate.Combine(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_HasChanges, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }

            remove
            {
                EventHandler_OutputCouplingElement_HasChanges eventHandler;
                EventHandler_OutputCouplingElement_HasChanges valueDelegate;

                eventHandler = _Event_HasChanges;
                do
                {
                    valueDelegate = eventHandler;
                    var resultDelegate = (EventHandler_OutputCouplingElement_HasChanges)Delegate.Remove(valueDelegate, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _Event_HasChanges, resultDelegate, valueDelegate);
                } while (eventHandler != valueDelegate);
            }
        }

        /// <summary>
        /// Reports whether any subscribed handler targets the same method as prospectiveHandler. It
        /// compares only the MethodInfo and ignores Target, so the same method subscribed from a
        /// different instance also counts as registered. Returns false when nothing is subscribed
        /// or prospectiveHandler is null.
        /// </summary>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            // GetInvocationList copies the current handlers into an array, so subscriptions made
            // during the scan do not affect it. The first handler with a matching method returns
            // true at once.
            if (this._Event_HasChanges != null)
                if (prospectiveHandler != null)
                    foreach (Delegate existingHandler in this._Event_HasChanges.GetInvocationList().AsParallel())
                        if (existingHandler.Method.Equals(prospectiveHandler.Method))
                            return true;
            return false;
        }

        /// <summary>
        /// Same check against the delete-element list: a match on the method alone returns true,
        /// and an empty list or a null argument returns false.
        /// </summary>
        public bool IsEventDeleteElementHandlerRegistered(Delegate prospectiveHandler)
        {
            if (this._Event_DeleteElement != null)
                if (prospectiveHandler != null)
                    foreach (Delegate existingHandler in this._Event_DeleteElement.GetInvocationList().AsParallel())
                        if (existingHandler.Method.Equals(prospectiveHandler.Method))
                            return true;
            return false;
        }
        #endregion
    }
}
