/*
 * Supplies an ILog test double whose virtual methods throw NotImplementedException until a
 * subclass overrides them.
 */
using System;
using System.Windows;

namespace Cyvofen.Core.Logging
{
    public class LogStubTemplate : ILog
    {
        #region Interface

        /// <summary>
        /// This property is not virtual, so a subclass cannot override it, and reading it through
        /// this class throws.
        /// </summary>
        public bool IsProgramTerminationPending
        {
            get { throw new NotImplementedException(); }
        }
        public virtual string[] Messages(LoggingLevel lvl)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both events can be subscribed to, but this class never raises them.
        /// </summary>
        public event Action Event_CrashDumpRequest;

        public event EventHandler_NewLoggingMessage Event_NewLoggingMessage;

        public virtual void Add(object sender, string message, LoggingLevel level)
        {
            throw new NotImplementedException();
        }

        public virtual void AddException(Exception e, bool programTermination)
        {
            throw new NotImplementedException();
        }

        public virtual void Clear()
        {
            throw new NotImplementedException();
        }
        #endregion Interface
    }
}
