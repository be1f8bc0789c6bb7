/*
 * Holds a raw value and exposes it as the enum T through EnumValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using System.Collections.Generic;

namespace Cyvofen.CyraBex.Data
{
    internal class VerifyComboBoxItem<T> : ITwoWayBindingComboBoxItem<T>
    {
        private Object _EnumValue;

        public VerifyComboBoxItem(Object value)
        {
            this._EnumValue = value;
        }

        #region ITwoWayBindingComboBoxItem<T> Member

        public List<ComboBoxItem> ComboBoxItems
        {
            get { throw new NotImplementedException(); }
        }

        public T EnumValue
        {
            // EnumValue converts the stored object on every read; T must be an enum and the value
            // integral, or Enum.ToObject throws ArgumentException.
            get { return (T)Enum.ToObject(typeof(T), this._EnumValue); }
        }

        public ComboBoxItem Value
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
