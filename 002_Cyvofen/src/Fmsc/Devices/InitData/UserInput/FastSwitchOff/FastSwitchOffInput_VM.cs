/*
 * Exposes one fast-switch-off input to two-way binding as four flags (available, high, not used,
 * low) derived from an eFS_InputUsage mode held in an IVerificationValue. The constructor checks
 * the id and the mode, derives the header message key from the id, loads the label texts, and sets
 * the flags from the current mode. Only after that does it attach the PropertyChanged handlers, so
 * the initial assignments do not fire them. When the user switches a flag on, its handler clears
 * the competing flags, writes the new mode into both VerificationValue and Value of the shared
 * mode item, and raises Event_ModeChanged with that mode. The FromDataBase flags are set only in
 * the constructor and keep showing the mode the input was loaded with.
 */
using System;
using System.Collections.Generic;

using Cyvofen.Core.Errorhandling;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Core.WPF_Binding;

using Cyvofen.Core.Message;


namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    public class FastSwitchOffInput_VM : iFastSwitchOffInputElement
    {
        /// <summary>
        /// Static, so it is read once from the resource embedded in this assembly, and every
        /// instance's ErrorConfig is built from that same stream.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// The number 110 and the "CallaTia" tag pick the error text set used by the Error codes
        /// raised below.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 110);

        /// <summary>
        /// Shared mode item; the handlers write user choices back into it, and Mode and
        /// OnEvent_ModeChanged read it.
        /// </summary>
        private IVerificationValue _Item_Mode;
        public TwoWayBindingValue<string> TextHeader { get { return _TextHeader; } }
        private TwoWayBindingValue<string> _TextHeader;
        public TwoWayBindingValue<bool> InputAvailable { get { return _InputAvailable; } }
        private TwoWayBindingValue<bool> _InputAvailable;
        public TwoWayBindingValue<bool> InputHighFromDataBase { get { return _InputHighFromDataBase; } }
        private TwoWayBindingValue<bool> _InputHighFromDataBase;
        public TwoWayBindingValue<bool> InputHigh { get { return _InputHigh; } }
        private TwoWayBindingValue<bool> _InputHigh;
        public TwoWayBindingValue<bool> InputNotUsedFromDataBase { get { return _InputNotUsedFromDataBase; } }
        private TwoWayBindingValue<bool> _InputNotUsedFromDataBase;
        public TwoWayBindingValue<bool> InputNotUsed { get { return _InputNotUsed; } }
        private TwoWayBindingValue<bool> _InputNotUsed;
        public TwoWayBindingValue<bool> InputLowFromDataBase { get { return _InputLowFromDataBase; } }
        private TwoWayBindingValue<bool> _InputLowFromDataBase;
        public TwoWayBindingValue<bool> InputLow { get { return _InputLow; } }
        private TwoWayBindingValue<bool> _InputLow;
        /// <summary>
        /// Casts the item's current value on every read, so it reflects changes made by the
        /// handlers after construction.
        /// </summary>
        public eFS_InputUsage Mode { get { return (eFS_InputUsage)_Item_Mode.Value; } }

        /// <summary>
        /// Message keys resolved once in the constructor; the label properties hold the resulting
        /// texts and do not follow later message changes.
        /// </summary>
        private readonly string Cyvofen_Id_LableHigh = @"Cyvofen_Id_FastSwitchOffInputElement_Header_High";
        private readonly string Cyvofen_Id_LableLow = @"Cyvofen_Id_FastSwitchOffInputElement_Header_Low";
        private readonly string Cyvofen_Id_LableNotUsed = @"Cyvofen_Id_FastSwitchOffInputElement_Header_NotUsed";

        public string InputHighLable { get { return _InputHighLable; } }
        private string _InputHighLable;
        public string InputLowLable { get { return _InputLowLable; } }
        private string _InputLowLable;
        public string InputNotUsedLable { get { return _InputNotUsedLable; } }
        private string _InputNotUsedLable;

        private string _Id;

        /// <summary>
        /// Suffix appended to the key derived from the id to select the header text.
        /// </summary>
        public struct Id_Extensions
        {
            public static readonly string TextHeader = @"+TextHeader";
        }

        /// <summary>
        /// A null or empty id raises FE_NullPointerException with error code 1. A null mode raises
        /// one with code 2; the assignment inside that condition stores the mode before it is
        /// tested.
        /// </summary>
        public FastSwitchOffInput_VM(string id, IVerificationValue mode)
        {
            if (id == null || id == String.Empty)
                throw new FE_NullPointerException(new Error(_EC, 1, 1));

            _Id = id;

            if ((_Item_Mode = mode) == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
                        

            // Everything from the first '+' onward is kept and given a fixed prefix, for example
            // "X+1A" becomes "Cyvofen_Id_Dev_0+1A", and "+TextHeader" is then appended to make the
            // message key. An id without '+' gives IndexOf -1, and Remove(0, -1) throws
            // ArgumentOutOfRangeException.
            int index = id.IndexOf("+");
            string tmp = id.Remove(0, index);
            tmp = tmp.Insert(0, @"Cyvofen_Id_Dev_0");

                        
            _TextHeader = new TwoWayBindingValue<string>();
            _TextHeader.Value = Cyvofen.Core.Message.Messages.Global.Get(tmp + Id_Extensions.TextHeader);       

            // Each mode case below sets exactly one of high, not used and low, with the
            // FromDataBase copies matching it; NotAvailable clears all of them, including
            // available. A mode outside these four cases leaves every flag as newly constructed.
            eFS_InputUsage b_mode = (eFS_InputUsage)_Item_Mode.Value;

            _InputHighLable = Cyvofen.Core.Message.Messages.Global.Get(Cyvofen_Id_LableHigh);
            _InputLowLable = Cyvofen.Core.Message.Messages.Global.Get(Cyvofen_Id_LableLow);
            _InputNotUsedLable = Cyvofen.Core.Message.Messages.Global.Get(Cyvofen_Id_LableNotUsed);
            
            _InputAvailable         = new TwoWayBindingValue<bool>();

            _InputHigh              = new TwoWayBindingValue<bool>();
            _InputNotUsed           = new TwoWayBindingValue<bool>();
            _InputLow               = new TwoWayBindingValue<bool>();

            _InputHighFromDataBase      = new TwoWayBindingValue<bool>();
            _InputNotUsedFromDataBase   = new TwoWayBindingValue<bool>();
            _InputLowFromDataBase       = new TwoWayBindingValue<bool>();
            
            switch (b_mode)
            {
                case eFS_InputUsage.NotUsed:
                    this._InputAvailable.Value          = true;

                    this._InputHigh.Value               = false;
                    this._InputNotUsed.Value            = true;
                    this._InputLow.Value                = false;

                    this._InputHighFromDataBase.Value   = false;
                    this._InputNotUsedFromDataBase.Value= true;
                    this._InputLowFromDataBase.Value    = false;

                    break;

                case eFS_InputUsage.NormalCondition_Low:
                    this._InputAvailable.Value          = true;

                    this._InputHigh.Value               = false;
                    this._InputNotUsed.Value            = false;
                    this._InputLow.Value                = true;

                    this._InputHighFromDataBase.Value   = false;
                    this._InputNotUsedFromDataBase.Value= false;
                    this._InputLowFromDataBase.Value    = true;

                    break;

                case eFS_InputUsage.NormalCondition_High:
                    this._InputAvailable.Value          = true;

                    this._InputHigh.Value               = true;
                    this._InputNotUsed.Value            = false;
                    this._InputLow.Value                = false;

                    this._InputHighFromDataBase.Value   = true;
                    this._InputNotUsedFromDataBase.Value= false;
                    this._InputLowFromDataBase.Value    = false;

                    break;

                case eFS_InputUsage.NotAvailable:
                    this._InputAvailable.Value          = false;

                    this._InputHigh.Value               = false;
                    this._InputNotUsed.Value            = false;
                    this._InputLow.Value                = false;

                    this._InputHighFromDataBase.Value   = false;
                    this._InputNotUsedFromDataBase.Value= false;
                    this._InputLowFromDataBase.Value    = false;

                    break;

                default:
                    break;
            }

            // Handlers are attached last, after the flags have their initial values, so building
            // the view model raises no Event_ModeChanged.
            System.ComponentModel.PropertyChangedEventHandler handlerAvail
                = new System.ComponentModel.PropertyChangedEventHandler(handler_InputAvailable_PropertyChanged);            
            this._InputAvailable.PropertyChanged += handlerAvail;

            System.ComponentModel.PropertyChangedEventHandler handlerHigh
                = new System.ComponentModel.PropertyChangedEventHandler(handler_ModeChangedHigh);
            this._InputHigh.PropertyChanged += handlerHigh;

            System.ComponentModel.PropertyChangedEventHandler handlerNotUsed
                = new System.ComponentModel.PropertyChangedEventHandler(handler_ModeChangedNotUsed);
            this._InputNotUsed.PropertyChanged += handlerNotUsed;

            System.ComponentModel.PropertyChangedEventHandler handlerLow
                = new System.ComponentModel.PropertyChangedEventHandler(handler_ModeChangedLow);
            this._InputLow.PropertyChanged += handlerLow;
        }

        /// <summary>
        /// Switching availability off, while the mode is not already NotAvailable, clears the three
        /// choice flags and stores NotAvailable. Any other change sets not used to true, which can
        /// trigger handler_ModeChangedNotUsed: for example, with the mode at NotAvailable, checking
        /// available leads there, that handler finds the mode differs from NotUsed, clears high and
        /// low, stores NotUsed and raises the event. A sender that is not a
        /// TwoWayBindingValue&lt;bool&gt; raises NotImplementedException.
        /// </summary>
        private void handler_InputAvailable_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> b_sender = sender as TwoWayBindingValue<bool>;

            if (b_sender == null)
                throw new System.NotImplementedException();

            if (b_sender.Value == false && (eFS_InputUsage)_Item_Mode.Value != eFS_InputUsage.NotAvailable)
            {
                // These flags are cleared before the mode changes. Their own handlers act only on
                // a true value, so clearing them does not start another mode change.
                this._InputHigh.Value = false;
                this._InputNotUsed.Value = false;
                this._InputLow.Value = false;
                
                this._Item_Mode.VerificationValue = eFS_InputUsage.NotAvailable;
                // The mode is written before the event is raised because OnEvent_ModeChanged reads
                // the mode from _Item_Mode rather than taking it as an argument.
                this._Item_Mode.Value = eFS_InputUsage.NotAvailable;

                OnEvent_ModeChanged();
            }
            else
            {
                this._InputNotUsed.Value = true;
            }
        }

        /// <summary>
        /// Acts only when high is switched on and the mode is not already NormalCondition_High. The
        /// guard stops a repeated true value from raising the event again. Clearing not used and
        /// low passes false to their handlers, which then do nothing.
        /// </summary>
        private void handler_ModeChangedHigh(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> b_sender = sender as TwoWayBindingValue<bool>;

            if (b_sender == null)
                throw new System.NotImplementedException();

            if (b_sender.Value == true && (eFS_InputUsage)_Item_Mode.Value != eFS_InputUsage.NormalCondition_High)
            {
                this._InputNotUsed.Value = false;
                this._InputLow.Value = false;

                this._Item_Mode.VerificationValue = eFS_InputUsage.NormalCondition_High;
                this._Item_Mode.Value = eFS_InputUsage.NormalCondition_High;

                OnEvent_ModeChanged();
            }   
        }

        /// <summary>
        /// Same pattern as the high handler for NotUsed: it clears high and low, stores NotUsed in
        /// both fields of the mode item, and raises the event once per actual mode change.
        /// </summary>
        private void handler_ModeChangedNotUsed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> b_sender = sender as TwoWayBindingValue<bool>;

            if (b_sender == null)
                throw new System.NotImplementedException();

            if (b_sender.Value == true && (eFS_InputUsage)_Item_Mode.Value != eFS_InputUsage.NotUsed)
            {
                this._InputHigh.Value = false;
                this._InputLow.Value = false;

                this._Item_Mode.VerificationValue = eFS_InputUsage.NotUsed;
                this._Item_Mode.Value = eFS_InputUsage.NotUsed;

                OnEvent_ModeChanged();
            }
        }

        /// <summary>
        /// Same pattern for NormalCondition_Low: it clears high and not used, stores the low mode,
        /// and raises the event only if the mode actually differed.
        /// </summary>
        private void handler_ModeChangedLow(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> b_sender = sender as TwoWayBindingValue<bool>;

            if (b_sender == null)
                throw new System.NotImplementedException();

            if (b_sender.Value == true && (eFS_InputUsage)_Item_Mode.Value != eFS_InputUsage.NormalCondition_Low)
            {
                this._InputHigh.Value = false;
                this._InputNotUsed.Value = false;

                this._Item_Mode.VerificationValue = eFS_InputUsage.NormalCondition_Low;
                this._Item_Mode.Value = eFS_InputUsage.NormalCondition_Low;

                OnEvent_ModeChanged();
            }
        }

        /// <summary>
        /// Backing delegate for Event_ModeChanged. Its add and remove accessors use a
        /// compare-and-swap loop: if another thread replaced the delegate between the read and
        /// CompareExchange, the loop retries with the newer value, so concurrent subscriptions are
        /// not lost.
        /// </summary>
        private EventHandler_iFastSwitchOffInputElement_ModeChanged _Event_ModeChanged;
        public event EventHandler_iFastSwitchOffInputElement_ModeChanged Event_ModeChanged
        {
            add
            {
                EventHandler_iFastSwitchOffInputElement_ModeChanged handler;
                EventHandler_iFastSwitchOffInputElement_ModeChanged prevHandler;
                do
                {
                    handler = _Event_ModeChanged;
                    EventHandler_iFastSwitchOffInputElement_ModeChanged
                        newHandler = (EventHandler_iFastSwitchOffInputElement_ModeChanged)Delegate.Combine(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_ModeChanged, newHandler, handler);
                }
                while (prevHandler != handler);
            }

            remove
            {
                EventHandler_iFastSwitchOffInputElement_ModeChanged handler;
                EventHandler_iFastSwitchOffInputElement_ModeChanged prevHandler;
                do
                {
                    handler = _Event_ModeChanged;
                    EventHandler_iFastSwitchOffInputElement_ModeChanged
                        newHandler = (EventHandler_iFastSwitchOffInputElement_ModeChanged)Delegate.Remove(handler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange
                        (ref _Event_ModeChanged, newHandler, handler);
                }
                while (prevHandler != handler);
            }
        }

        /// <summary>
        /// Passes the mode as read from _Item_Mode at call time, so each caller must store the new
        /// mode before calling.
        /// </summary>
        private void OnEvent_ModeChanged()
        {
            if (_Event_ModeChanged != null)
                _Event_ModeChanged(this, (eFS_InputUsage)_Item_Mode.Value);
        }
    }
}
