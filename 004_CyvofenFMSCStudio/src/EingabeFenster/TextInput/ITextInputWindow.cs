/*
 * Abstracts a text input window that is initialized and then shown as a dialog with a nullable
 * bool result.
 */
using System;

namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput
{
    public interface ITextInputWindow
    {
        void InitializeComponent();
        Nullable<bool> ShowDialog();
    }
}
