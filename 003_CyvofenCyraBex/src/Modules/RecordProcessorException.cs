/*
 * Signals a HEX record that addRecord rejects, such as a bad checksum or an out-of-range address;
 * the four constructors pass straight to ApplicationException, the last one for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Cyvofen.CyraBex.Modules
{
    class RecordProcessorException : System.ApplicationException
    {
        public RecordProcessorException()
            : base()
        {
        }

        public RecordProcessorException(string message)
            : base(message)
        {
        }

        public RecordProcessorException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected RecordProcessorException(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
        }
    }
}
