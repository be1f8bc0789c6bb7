using System.Windows;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio
{
    /// <summary>
    /// Extension form of AutoMessageWpfWindow.SetText: fills the texts of a window or control from
    /// the messages, keyed by the names of its elements.
    /// </summary>
    public static class MessageExtensions
    {
        public static void SetText(this DependencyObject parent, iMessages messages)
        {
            AutoMessageWpfWindow.SetText(parent, messages);
        }
    }
}
