/*
 * Holds one value as an object and returns it cast to T. The setter throws, so the value always
 * stays as it was given at construction.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.CyraBex.Data
{
    class VerifyItem<T> : ITwoWayBindingItem<T>
    {
        private Object _Value;

        public VerifyItem(Object value)
        {
            _Value = value;
        }

        public T Value
        {
            get
            {
                return (T)_Value;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

    }
}
