/*
 * Wraps an integer input usage code as an iFastSwitchOffInputElement whose only working member is
 * Mode. The code is parsed once in the constructor and kept in a field that nothing else writes.
 * The text, input-state, label and database-state properties all throw NotSupportedException, so
 * callers can ask this element for its mode and nothing else.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.CyraBex.Data
{
    class VerifyInputElement : iFastSwitchOffInputElement
    {
        #region Eventhandling

        public event EventHandler_iFastSwitchOffInputElement_ModeChanged Event_ModeChanged;

        #endregion // Eventhandling
        #region --> iFastSwitchOffInputElement

        #region Beschriftung
        public TwoWayBindingValue<string> TextHeader
        {
            get { throw new NotSupportedException(); }
        }
        #endregion Beschriftung

        #region Mode
        /// <summary>
        /// wird im Constructor gesetzt
        /// </summary>
        private eFS_InputUsage _Mode;
        /// <summary>
        /// Read-only and fixed at construction, so one element reports the same mode for its whole
        /// lifetime.
        /// </summary>
        public eFS_InputUsage Mode
        {
            get
            {
                return _Mode;
            }
        }
        #endregion Mode

        #region Inputs
        public TwoWayBindingValue<bool> InputAvailable
        {
            get { throw new NotSupportedException(); }
        }

        public TwoWayBindingValue<bool> InputHigh
        {
            get { throw new NotSupportedException(); }
        }

        public TwoWayBindingValue<bool> InputLow
        {
            get { throw new NotSupportedException(); }
        }

        public TwoWayBindingValue<bool> InputNotUsed
        {
            get { throw new NotSupportedException(); }
        }
        #endregion Inputs

        #region InputLabels
        public string InputHighLable
        {
            get { throw new NotSupportedException(); }
        }

        public string InputLowLable
        {
            get { throw new NotSupportedException(); }
        }

        public string InputNotUsedLable
        {
            get { throw new NotSupportedException(); }
        }
        #endregion InputLabels
        #region InputsFromDataBase

        public TwoWayBindingValue<bool> InputHighFromDataBase
        {
            get { throw new NotSupportedException(); }
        }

        public TwoWayBindingValue<bool> InputNotUsedFromDataBase
        {
            get { throw new NotSupportedException(); }
        }

        public TwoWayBindingValue<bool> InputLowFromDataBase
        {
            get { throw new NotSupportedException(); }
        }
        #endregion InputsFromDataBase
        #region --- Constructor
        /// <summary>
        /// The integer is turned into its decimal string and parsed as a numeric enum value, so a
        /// code that has no name in eFS_InputUsage still becomes that number; for example, 7 gives
        /// (eFS_InputUsage)7. If parsing fails, the out argument leaves _Mode at the enum's default
        /// of 0.
        /// </summary>
        public VerifyInputElement(int mode)
        {
            Enum.TryParse<eFS_InputUsage>(mode.ToString(), out _Mode);
        }
        #endregion <-- Constructor
        #endregion <-- iFastSwitchOffInputElement
    }
}
