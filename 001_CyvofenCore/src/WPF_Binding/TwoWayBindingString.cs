using System;
using System.ComponentModel;

namespace Cyvofen.Core.WPF_Binding
{
    /// <summary>
    /// A text to bind two way to WPF-GUIelements. Every new text is checked by the verification given
    /// to the constructor, which returns an empty string for a valid text, otherwise the error text.
    /// The error is offered through <see cref="IDataErrorInfo"/> for the binding validation.
    /// </summary>
    public class TwoWayBindingString : INotifyPropertyChanged, IDataErrorInfo
    {
        private readonly Func<string, string> _Verification;
        private string _Text;
        private string _Error = "";

        public event PropertyChangedEventHandler PropertyChanged;

        public TwoWayBindingString(Func<string, string> verification)
        {
            this._Verification = verification;
        }

        /// <summary>
        /// Gets and sets the text; setting it checks it and announces the change of "Text".
        /// </summary>
        public string Text
        {
            get { return this._Text; }
            set
            {
                this._Text = value;
                this._Error = (this._Verification == null) ? "" : (this._Verification(value) ?? "");
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Text"));
                }
            }
        }

        /// <summary>
        /// The error text of the current text, empty when it is valid.
        /// </summary>
        public string Error
        {
            get { return this._Error; }
        }

        public string this[string columnName]
        {
            get { return (columnName == "Text") ? this._Error : ""; }
        }
    }
}
