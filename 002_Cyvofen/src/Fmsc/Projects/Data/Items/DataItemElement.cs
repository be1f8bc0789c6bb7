/*
 * Holds one named column value of a data row: the value it was created with, the current value,
 * and whether the two differ. Setting Value recomputes IsChanged against the initial value and
 * raises Event_ValueChanged with the element as sender. IsEventHandlerRegistered tells callers
 * whether a handler method is already attached.
 */
using System;
using System.Linq;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class DataItemElement :
        IDataItemElement
    {
        private object _InitialValue;
        private object _CurrentValue;
        private bool _IsChanged;
        private string _ColumnName;
        private bool _IsNew;
        private event Action<object> _Event_ValueChanged;
        public event Action<object> Event_ValueChanged
        {
          add { _Event_ValueChanged += value; }
          remove { _Event_ValueChanged -= value; }
        }
        private void OnEvent_ValueChanged(object sender)
        {
            if (_Event_ValueChanged != null)
            {
                _Event_ValueChanged(sender);
            }
        }

        /// <summary>
        /// Matches on the handler's method only, not on its target, so the same method bound to
        /// another object also counts as registered.
        /// </summary>
        public bool IsEventHandlerRegistered(Delegate prospectiveHandler)
        {
            if (null != _Event_ValueChanged && null != prospectiveHandler)
            {
                foreach (Delegate existingHandler in _Event_ValueChanged.GetInvocationList().AsParallel())
                {
                    if (existingHandler.Method.Equals (prospectiveHandler.Method))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Initial and current value start equal, so a fresh element is not changed, and IsNew
        /// stays false.
        /// </summary>
        public DataItemElement(string columnName, object value)
        {
            _ColumnName = columnName;
            _InitialValue = value;
            _CurrentValue = value;
        }

        public object InitialValue
        {
            get { return _InitialValue; }
            set { _InitialValue = value; }
        }

        public object Value
        {
            get
            {
                return _CurrentValue;
            }
            set
            {
                // A null assignment always raises the event, even when the value is already null;
                // a non-null value that Equals the current one does nothing. Boxed values also
                // compare by type, so int 5 and long 5 differ.
                if (value == null || !value.Equals(_CurrentValue))
                {
                    _CurrentValue = value;
                    // Example: with initial value 5, setting 7 gives IsChanged true and setting 5
                    // again gives false, because changed means different from the initial value,
                    // not from the previous one.
                    _IsChanged = ((_CurrentValue == null && _InitialValue == null) || (_CurrentValue != null && _CurrentValue.Equals(_InitialValue))) ? false : true;
                    OnEvent_ValueChanged(this);
                }
            }
        }

        public bool IsNew
        {
            get { return _IsNew; }
            set { _IsNew = value; }
        }

        public bool IsChanged
        {
            get { return _IsChanged; }
            set { _IsChanged = value; }
        }

        public string Name
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
    }
}
