/*
 * Messages are added with a sender and a level, raised through an event and read back per level.
 * Exceptions are logged with a flag for program termination, and the pending state can be queried.
 * A separate event requests a crash dump.
 */
using System;

namespace Cyvofen.Core.Logging
{
    public delegate void EventHandler_NewLoggingMessage(object sender, string message, LoggingLevel level);

    public interface ILog
    {
        event EventHandler_NewLoggingMessage Event_NewLoggingMessage;
        event Action Event_CrashDumpRequest;
        void Add(object sender, string message, LoggingLevel level);
        string[] Messages(LoggingLevel lvl);
        void Clear();
        void AddException(Exception e, bool programTermination);
        bool IsProgramTerminationPending {get;}
    }
}
