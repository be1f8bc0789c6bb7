/*
 * View model behind the product key dialog, holding the four key fields as bindable values and
 * rechecking them whenever any one of them changes. A key counts as complete only when all four
 * parts are exactly eight characters long. For a complete key the validator decides whether the
 * hash part matches, and that result drives IsHashValid and the user message. IsTrialAllowed is
 * set to the opposite of IsHashValid after every check.
 */
using Cyvofen.Core;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.MainWindow.ProductKey
{
    class ProductKey_VM : IProductKey_VM
    {
        IProductKeyValidation _KeyValidation;
        TwoWayBindingValue<string> _Key1;
        TwoWayBindingValue<string> _Key2;
        TwoWayBindingValue<string> _KeyHash;
        TwoWayBindingValue<string> _Seed;
        TwoWayBindingValue<bool> _IsHashValid;
        TwoWayBindingValue<bool> _IsTrialAllowed;
        TwoWayBindingValue<string> _UserMessage;
        iMessages _Msg;

        public ProductKey_VM(string key, iMessages messages)
        {
            _KeyValidation = new Core.ProductKeyValidation();
            _Msg = messages;

            _Seed = new TwoWayBindingValue<string>();
            _Key1 = new TwoWayBindingValue<string>();
            _Key2 = new TwoWayBindingValue<string>();
            _KeyHash = new TwoWayBindingValue<string>();

            // Runs before the change handlers are attached, so here it only fills the fields with
            // empty strings; isKeyComplete reads their Length, which needs non-null values.
            TrialRequest();
            
            _Seed.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(handler_KeyChanged);
            _Key1.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(handler_KeyChanged);
            _Key2.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(handler_KeyChanged);
            _KeyHash.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(handler_KeyChanged);
            
            _IsHashValid = new TwoWayBindingValue<bool>();
            _IsTrialAllowed = new TwoWayBindingValue<bool>() { Value = true };
            _UserMessage = new TwoWayBindingValue<string>();

            // A non-empty key argument is shown as the initial user message, while the four fields
            // stay empty.
            if (!string.IsNullOrEmpty(key))
                _UserMessage.Value = key;
        }

        /// <summary>
        /// Once the handlers are attached, each of these four assignments triggers
        /// handler_KeyChanged, which leaves IsHashValid false, the message empty and the trial
        /// allowed.
        /// </summary>
        public void TrialRequest()
        {
            _Seed.Value = "";
            _Key1.Value = "";
            _Key2.Value = "";
            _KeyHash.Value = "";
        }


        void handler_KeyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (isKeyComplete())
            {
                // Only a complete key reaches the validator; an incomplete one resets the state
                // without an error message, so partly typed input shows nothing.
                bool isHash_OK = this._KeyValidation.IsKeyHashCorrect(this.Key);
                _IsHashValid.Value = isHash_OK;
                if (isHash_OK)
                {
                    _UserMessage.Value = string.Empty;
                }
                else
                {
                    _UserMessage.Value = this.Messages.Get("Cyvofen_Id_Gui_ProductKeyGui_MessageKeyHashIncorrect");
                }
            }
            else
            {
                _IsHashValid.Value = false;
                _UserMessage.Value = string.Empty;
            }
            _IsTrialAllowed.Value = ! _IsHashValid.Value;
        }





        bool isKeyComplete()
        {
            if (_Seed.Value.Length != 8)
                return false;
            if (_Key1.Value.Length != 8)
                return false;
            if (_Key2.Value.Length != 8)
                return false;
            if (_KeyHash.Value.Length != 8)
                return false;
            return true;
        }






        #region ... Interface ...

        public string Key
        {
            get
            {
                // Example: four eight-character parts joined by three dashes give a 35-character
                // string; if any part has another length the result is empty.
                if (isKeyComplete())
                    return _Seed.Value + '-' + _Key1.Value + '-' + _Key2.Value + '-' + _KeyHash.Value;
                else
                    return string.Empty;
            }
        }
        public TwoWayBindingValue<string> Key1 
        {
            get { return _Key1; }
        }
        public TwoWayBindingValue<string> Key2
        {
            get { return _Key2; }
        }
        public TwoWayBindingValue<string> KeyHash
        {
            get { return _KeyHash; }
        }
        public TwoWayBindingValue<string> Seed
        {
            get { return _Seed; }
        }


    	public TwoWayBindingValue<bool> IsHashValid
    	{
    		get { return _IsHashValid; }
    	}

        public TwoWayBindingValue<bool> IsTrialAllowed
        {
            get { return _IsTrialAllowed; }
        }

        public TwoWayBindingValue<string> UserMessage
        {
            get { return _UserMessage; }
        }

    	public iMessages Messages
    	{
            get { return _Msg; }
    	}
        #endregion ... Interface ...
    }
}
