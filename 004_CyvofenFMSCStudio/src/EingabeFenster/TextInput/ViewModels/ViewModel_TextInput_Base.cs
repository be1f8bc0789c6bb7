/*
 * Shared base for the text-input view models. It holds the window's title, header and label texts,
 * the length limits, the wrap and multi-line settings, and a validation state made of Enable and
 * Error. The TextInput setter recomputes that state on each change, so derived classes set
 * MinLength and MaxLength before the first TextInput assignment; later changes to the limits do
 * not re-validate. Derived classes add their own checks by overriding TextInput and supply the OK
 * action through Click_OK. Error serves both as IDataErrorInfo.Error and as the indexer's answer.
 */
using System.ComponentModel;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.MVVM;
using Cyvofen.Core.Message;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    /// <summary>
    /// Basisklasse aller ViewModel_TextInputs
    /// </summary>
    public abstract class ViewModel_TextInput_Base : ViewModelBase, ITextInputWindowViewModel, IDataErrorInfo
    {
        /// <summary>
        /// This backing field is used only by this class's TextInput; overrides in derived classes
        /// use their own field.
        /// </summary>
        private string _Text;
        private int _MinLength;
        private int _MaxLength;
        private bool _Enable;
        private string _TextTitle = "";
        private string _TextHeader = "";
        private string _TextLabel = "";
        private string _Error = string.Empty;
        private TextWrapping _TextWrapMode = TextWrapping.NoWrap;
        private bool _MultiLine = false;

        /// <summary>
        /// Called by the window's OK handler before the window closes with a true result.
        /// </summary>
        public abstract void Click_OK(object sender, RoutedEventArgs e);

        #region Properties

        public virtual string TextInput
        {
            get { return _Text; }
            set
            {
                // An equal value returns early, so no event is raised and no re-validation runs.
                if (_Text != value)
                {
                    _Text = value;

                    // Fehlerbehandlung für Min/Max String
                    bool enable = true;
                    string errortext = string.Empty;

                    // The new value is dereferenced here, so it must not be null. With limits 1
                    // and 25, "" gives the too-short message, 30 characters give the too-long one,
                    // and 10 characters clear Error and enable OK.
                    if (_Text.Length < MinLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToShort"); }
                    else if (_Text.Length > MaxLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToLong"); }

                    // dependensies abhängigkeiten
                    base.OnPropertyChanged("TextInput");

                    // verändert sich immer zusammen
                    Enable = enable;
                    Error = errortext;
                }
            }
        }

        public virtual string MinLengthString
        {
            // This text is derived from the limit and has no change notification of its own;
            // setting MinLength raises only "MinLength".
            get { return _MinLength.ToString(); }
        }

        public virtual int MinLength
        {
            get { return _MinLength; }
            // Protected setters leave these values to derived classes, while the view only reads
            // them.
            protected set
            {
                if (_MinLength != value)
                {
                    _MinLength = value;
                    base.OnPropertyChanged("MinLength");
                }
            }
        }

        public virtual string MaxLengthString
        {
            get { return _MaxLength.ToString(); }
        }

        public virtual int MaxLength
        {
            get { return _MaxLength; }
            protected set
            {
                if (_MaxLength != value)
                {
                    _MaxLength = value;
                    base.OnPropertyChanged("MaxLength");  
                }
            }
        }

        public virtual bool Enable
        {
            get { return _Enable; }
            protected set
            {
                if (_Enable != value)
                {
                    _Enable = value;
                    base.OnPropertyChanged("Enable");
                }
            }
        }

        public virtual string TextTitle
        {
            get { return _TextTitle; }
            protected set
            {
                if (_TextTitle != value)
                {
                    _TextTitle = value;
                    base.OnPropertyChanged("TextTitle");
                }
            }
        }

        public virtual string TextHeader
        {
            get { return _TextHeader; }
            protected set
            {
                if (_TextHeader != value)
                {
                    _TextHeader = value;
                    base.OnPropertyChanged("TextHeader");
                }
            }
        }

        public virtual string TextLabel
        {
            get { return _TextLabel; }
            protected set
            {
                if (_TextLabel != value)
                {
                    _TextLabel = value;
                    base.OnPropertyChanged("TextLabel");
                }
            }
        }


        /// <summary>
        /// An empty value means valid; the TextInput setter writes a localized message here when a
        /// check fails.
        /// </summary>
        public virtual string Error
        {
            get { return _Error; }
            protected set
            {
                if (_Error != value)
                {
                    _Error = value;
                    base.OnPropertyChanged("Error");
                }
            }
        }

        /// <summary>
        /// Diese Eingenschaft stellt den WrapMode der TextInputBox dar. Wenn sie geändert wird, wird der Wert an die View gesendet damit die Bindings belegt bzw. wieder freigegeben werden.
        /// </summary>
        public TextWrapping TextWrapMode
        {
            get { return _TextWrapMode; }
            // TextWrapMode and MultiLine have public setters, unlike the other properties.
            set
            {
                if (_TextWrapMode != value)
                {
                    _TextWrapMode = value; base.OnPropertyChanged("TextWrapMode");
                }
            }
        }

        public bool MultiLine
        {
            get { return _MultiLine; }
            set
            {
                if (_MultiLine != value)
                {
                    _MultiLine = value;
                    base.OnPropertyChanged("MultiLine");
                }
            }
        }

        #endregion Properties


        #region ErrorHandling

        #region IDataError

        public virtual string this[string columnName]
        {
            // columnName is ignored, so every property validated through this indexer reports the
            // same current Error.
            get { return _Error; }
        }

        #endregion IDataError

        #endregion
    }
}
