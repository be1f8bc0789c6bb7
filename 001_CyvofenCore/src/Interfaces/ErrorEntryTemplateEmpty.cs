/*
 * Supplies an empty base for an error entry that reports a device number as a byte and three
 * 16-bit error codes, for CPU1, CPU2 and the display. Every getter is virtual and throws
 * NotImplementedException until a subclass overrides it.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public class ErrorEntryTemplateEmpty : IErrorEntry
    {
        #region IErrorEntry Members

        public virtual byte DeviceNumber
        {
            get { throw new NotImplementedException(); }
        }

        public virtual ushort ErrorCodeCpu1
        {
            get { throw new NotImplementedException(); }
        }

        public virtual ushort ErrorCodeCpu2
        {
            get { throw new NotImplementedException(); }
        }

        public virtual ushort ErrorCodeDisplay
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
