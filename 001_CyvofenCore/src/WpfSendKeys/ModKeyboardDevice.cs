using System.Windows.Input;

namespace Cyvofen.Core.WpfSendKeys
{
    /// <summary>
    /// Abgeänderter KeyboardDevice, bei ihm können beim Drücken 
    /// einer Taste zusätzlich auch Modifier Keys, wie Shift, Control
    /// und Alt mitgedrückt werden. Die Klasse ist als Singleton ausgelegt
    /// </summary>
    public class ModKeyboardDevice : KeyboardDevice
    {
        #region private Fields

        /// <summary>
        /// This instance field initializer runs after the static errStream field is set, because
        /// static initializers run before any instance is created.
        /// </summary>
        private readonly Errorhandling.ErrorConfig _ErrorConfig = new Errorhandling.ErrorConfig(errStream, "FCoreLib", 166);

        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");

        private static ModKeyboardDevice _ModKeyboardDevice;
        #endregion

        #region public Ctor

        /// <summary>
        /// Property um auf die Singleton Instanz zugreifen zu können
        /// </summary>
        public static ModKeyboardDevice Instance
        {
            get
            {
                // The lazy creation is not locked, so two threads reaching this getter at the same
                // time can each build a device.
                if (_ModKeyboardDevice == null)
                    _ModKeyboardDevice = new ModKeyboardDevice();
                return _ModKeyboardDevice;
            }
        }
        #endregion

        #region public Fields

        /// <summary>
        /// Property zum Setzen der runtergedrückten Modifier Keys.
        /// </summary>
        public ModifierKeys Modifiers { get; set; }
        #endregion

        #region private Ctor

        /// <summary>
        /// Da der Ctor Private ist, kann der KeyboardDevice nur über die Singleton Instanz angesprochen werden
        /// </summary>
        private ModKeyboardDevice() : base(InputManager.Current)
        {

        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets <see cref="KeyStates"/> from <see cref="ModKeyboardDevice.Modifiers"/> and <paramref name="key"/>.
        /// </summary>
        protected override KeyStates GetKeyStatesFromSystem(Key key)
        {
            // Key states come only from the Modifiers property and never from the physical
            // keyboard, so a test sees exactly the modifiers it set.
            return this.GetKeyStatesCore(key, this.Modifiers);
        }

        /// <summary>
        /// Gets key states from modifiers and keystroke.
        /// </summary>
        private KeyStates GetKeyStatesCore(Key key, ModifierKeys modifiers)
        {
            switch (key)
            {
                case Key.LeftAlt:
                case Key.RightAlt:
                    {

                        // The left and right keys report the same state, because ModifierKeys does
                        // not tell the two sides apart.
                        if ((modifiers & ModifierKeys.Alt) == ModifierKeys.Alt) // if modifier  key stroke are Alt and we need to emulate alt
                            return KeyStates.Down;
                        return KeyStates.None;
                    }
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    {

                        if ((modifiers & ModifierKeys.Control) == ModifierKeys.Control) // if modifier  key stroke are Control and we need to emulate control
                            return KeyStates.Down;
                        return KeyStates.None;
                    }
                case Key.LeftShift:
                case Key.RightShift:
                    {

                        if ((modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) // if modifier  key stroke are Shift and we need to emulate shift
                            return KeyStates.Down;
                        return KeyStates.None;
                    }
                default:
                    {
                        break;
                    }
            }
            // Every non-modifier key reports None, including the key that is being sent.
            return KeyStates.None;
        }

        #endregion

    }
}
