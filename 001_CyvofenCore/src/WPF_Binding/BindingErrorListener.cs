/*
 * Routes WPF data-binding trace output to a caller-supplied action. Listen registers a new
 * listener on PresentationTraceSources.DataBindingSource; completed lines reach the action, while
 * bare Write fragments are dropped.
 */
using System;
using System.Diagnostics;

namespace Cyvofen.Core.WPF_Binding
{
    public class BindingErrorListener : TraceListener
    {
        private Action<string> logAction;

        /// <summary>
        /// Each call adds another listener, so calling Listen twice delivers every message twice.
        /// </summary>
        public static void Listen(Action<string> logAction)
        {
            PresentationTraceSources.DataBindingSource.Listeners.Add(new BindingErrorListener { logAction = logAction });
        }

        public override void Write(string message)
        {
            // Do Nothing
        }

        public override void WriteLine(string message)
        {
            logAction(message);
        }
    }
}
