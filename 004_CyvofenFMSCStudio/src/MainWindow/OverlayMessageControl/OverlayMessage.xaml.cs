/*
 * Shows a message over a chosen UI element while disabling that element, and hides the message
 * again later. The control starts collapsed. ShowControl records the element so that HideControl
 * can re-enable the same one, so the two calls are meant to be paired.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.MainWindow.OverlayMessageControl
{
    /// <summary>
    /// Interaction logic for OverlayMessage.xaml
    /// </summary>
    public partial class OverlayMessage : UserControl
    {
        /// <summary>
        /// Object on which the OverlayWindow should be shown
        /// </summary>
        UIElement _Parent;

        public OverlayMessage()
        {
            InitializeComponent();
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Senders that are not UIElements are ignored: no element is disabled and the overlay
        /// stays hidden.
        /// </summary>
        public void ShowControl(object sender, string message)
        {
            //Objekt muss UiElement ableiten
            if (sender is UIElement)
            {
                _Parent = (UIElement)sender;
                _Parent.IsEnabled = false;
                this.MessageTextBlock.Text = message;
                Visibility = Visibility.Visible;

            }
        }

        public void HideControl()
        {
            // Before any successful ShowControl call there is no stored element, so hiding does
            // nothing.
            if (this._Parent != null)
            {                
                _Parent.IsEnabled = true;
                Visibility = Visibility.Collapsed;

            }
        }
    }
}
