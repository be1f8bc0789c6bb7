using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Core.Logging
{
    /// <summary>
    /// Interaction logic for LogViewerWindow.xaml
    /// </summary>
    public partial class LogViewerWindow : Window
    {
        /// <summary>
        /// Shows a snapshot of all messages at every level, then appends each new message as it is
        /// logged.
        /// </summary>
        public LogViewerWindow(ILog log)
        {
            InitializeComponent();

            //get all current log messages:
            string allMessages =string.Empty;
            // LoggingLevel.ALL is passed as the upper bound, so every stored message passes the
            // filter.
            string[] msgs= log.Messages(LoggingLevel.ALL);
            foreach (string s in msgs)
            {
                allMessages += s+Environment.NewLine;
            }
            this.theTextBox.Text = allMessages;


            // The subscription is never removed, so the log keeps this window reachable after it
            // closes. The handler is called on the thread that calls Add and passes to the window's.
            log.Event_NewLoggingMessage +=new EventHandler_NewLoggingMessage(handler_log_NewLoggingMessage);
        }

        void handler_log_NewLoggingMessage(object sender, string message, LoggingLevel level)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => handler_log_NewLoggingMessage(sender, message, level)));
                return;
            }
            this.theTextBox.Text += message +Environment.NewLine;
            // The caret is moved to the end before scrolling so the newest message stays in view.
            theTextBox.SelectionStart = theTextBox.Text.Length;
            theTextBox.ScrollToEnd();
        }
    }
}
