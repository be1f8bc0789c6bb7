using System.ComponentModel;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    /// <summary>
    /// Klasse zu einem DataItemElement <br />
    /// bindet einen Wert an ein im Konstruktor übergebenes <br />
    /// DataItemElement. Wird der Wert dieses TwoWayBindingItems <br />
    /// aktualisiert so wird dieses Update an das zugeordnete <br />
    /// DataItemElement weitergegeben.
    /// </summary>
    public class TwoWayBindingItem<T> : SimpleItem<T>
    {
        /// <summary>
        /// Null when the value-only constructor was used; the setter then keeps the value only in
        /// _Value.
        /// </summary>
        IDataItemElement _ItemPart;

        /// <summary>
        /// Wert welcher im Speicher vorgehalten wird, wenn kein <br />
        /// Verweis auf ein DataItemElement angegeben wird.
        /// </summary>
        T _Value;

        /// <summary>
        /// Konstruktor - TwoWayBindingItem <br />
        /// Dieser Konstruktor erwartet ein DataItemElement, zum binden des Wertes. <br />
        /// Der Wert wird im Konstruktor vom DataItemElement übernommen.
        /// </summary>
        /// <param name="dataItemPart">
        /// DataItemElement
        /// </param>
        public TwoWayBindingItem(IDataItemElement dataItemPart)
        {
            _ItemPart = dataItemPart;
            // An unboxing cast, so the element's boxed value must be exactly of type T. For
            // example, a boxed int cannot be read as long and throws InvalidCastException here.
            _Value = (T)dataItemPart.Value;
            // The handler is attached after _Value is filled, so an element change can never reach
            // this item before it holds a value.
            dataItemPart.PropertyChanged += OnDataItemElementPropertyChanged;
        }

        /// <summary>
        /// Konstruktor - TwoWayBindingItem <br />
        /// Dieser Konstruktor erwartet einen Wert als abzuspeichern. Da hier kein <br />
        /// DataItemElement mit übergeben wird, benötigt das TwoWayBindingItem <br />
        /// einen eigenen Speicher. 
        /// </summary>
        /// <param name="property">
        /// Wert.
        /// </param>
        public TwoWayBindingItem(T property)
        {
            _Value = property;
        }

        

        /// <summary>
        /// Reads always return the local copy; the bound element is only written to, never read
        /// here.
        /// </summary>
        public override T Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // PropertyChanging is raised before anything is stored, so its listeners still see
                // the old value.
                if (_PropertyChanging != null)
                    _PropertyChanging(this, new PropertyChangingEventArgs("Value"));
                _Value = value;
                if (_ItemPart != null)
                {
                    // The element is updated before PropertyChanged is raised, so listeners of
                    // this item already find the element in step.
                    _ItemPart.Value = value;
                }
                OnPropertyChanged(new PropertyChangedEventArgs("Value"));
            }
        }

    }
}
