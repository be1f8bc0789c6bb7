/*
 * Holds a raw value, such as a column read from a SQLiteDataReader, and exposes it as T through
 * Value.
 */
using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Data
{
    internal class VerifyEnumItem<T> : ITwoWayBindingEnumItem<T>
    {
        private Object _Value;

        public VerifyEnumItem(Object value)
        {
            this._Value = value;
        }

        #region ITwoWayBindingEnumItem<T> Member

        public Array EnumValues
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region ITwoWayBindingItem<T> Member

        public T Value
        {
            get 
            {
                // Value converts on every read: enum types go through Enum.ToObject, which needs
                // an integral value, and other types through Convert.ChangeType, so a bad value
                // throws only when read.
                if (typeof(T).IsEnum)
                {
                    return (T)Enum.ToObject(typeof(T), this._Value);
                }
                else
                {
                    return (T)Convert.ChangeType(this._Value, typeof(T));
                }
            }
            set { throw new NotImplementedException(); }
        }

        #endregion
    }
}
