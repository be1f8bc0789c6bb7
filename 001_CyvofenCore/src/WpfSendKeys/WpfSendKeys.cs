using System.Windows;
using System.Windows.Input;

namespace Cyvofen.Core.WpfSendKeys
{
    /// <summary>
    /// Helpclass to invoke KeyEvents on a UIComponent.
    /// </summary>
    public class WpfSendKeys
    {
        #region private fields

        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");

        private readonly static Errorhandling.ErrorConfig _EC = new Errorhandling.ErrorConfig(errStream, "FCoreLib", 165);

        #endregion

        #region public static methods

        /// <summary>
        /// Sends Keys to a UIComponent
        /// </summary>
        /// <param name="modifierKeys"><see cref="ModifierKeys"/> to use in the testfall.</param>
        /// <param name="key"><see cref="Key"/> to raise toe the testfall.</param>
        /// <param name="routedEvent"><see cref="RoutedEvent"/> to raise the testfall.</param>
        /// <param name="uiElement"><see cref="UIElement"/> to raise the testfall to.</param>
        public static void SendKeys(ModifierKeys modifierKeys, Key key, RoutedEvent routedEvent, UIElement uiElement)
        {
            #region tests
            // Both arguments are checked before anything else so that a missing argument is
            // reported even when no keyboard source exists.
            if (routedEvent == null) // test to ensure that we have a valid routedEvent
                throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 1));

            if (uiElement == null) // test to ensure that we have a valid UIElement
                throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 2, 1));
            #endregion

            #region main part

            // Without an active presentation source no key event can be built, so the call
            // silently does nothing, for example when no window has focus.
            if (System.Windows.Input.Keyboard.PrimaryDevice != null && System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource != null)
            {
                ModKeyboardDevice keyboardDevice = ModKeyboardDevice.Instance;
                // The singleton is shared, so this setting stays in effect for later key-state
                // queries until the next SendKeys call.
                keyboardDevice.Modifiers = modifierKeys;
                //Modifier keys are passed in from ModKeyboardDevice declared above.
                KeyEventArgs keyEventArgs = new KeyEventArgs(keyboardDevice, System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource, 0, key)
                {
                    RoutedEvent = routedEvent
                };
                uiElement.RaiseEvent(keyEventArgs);
            }

            #endregion
        }
        #endregion
    }
}
