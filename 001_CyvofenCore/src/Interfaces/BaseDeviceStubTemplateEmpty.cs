/*
 * Implements IBaseDevice with getter-only properties and methods that all throw
 * NotImplementedException. The class is not abstract, so it can be created directly, but every
 * read or call on an instance fails unless a subclass overrides that member.
 */
using System;
using System.IO;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Modul ist nur fuer den EmptyStub. Diese Leeren throw new NotImplementedException() befuellen den Interfaces beim Grafischen Designen.
    /// </summary>
    public class BaseDeviceStubTemplateEmpty : IBaseDevice
    {
        public virtual eBaseAvailability Availability
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string Category
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBaseImage Icon
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string Id
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBaseInitValue[] InitValues
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// No stream is ever opened here; the getter throws before any Stream exists, so there is
        /// nothing to dispose.
        /// </summary>
        public virtual System.IO.Stream MessagesStream
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// MessagesStreamCSV is the only member not declared virtual, so a subclass cannot override
        /// it and reads through this type always throw.
        /// </summary>
        public System.IO.Stream MessagesStreamCSV
        {
            get { throw new NotImplementedException(); }
        }

        public virtual IBaseIdObject Owner
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBasePort[] Ports
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBaseText[] Texts
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string Typ
        {
            get { throw new NotImplementedException(); }
        }

        public virtual IBaseUsbActions UsbActions
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Find and GetPort both throw instead of returning null, so a lookup by id through this
        /// type never yields a result.
        /// </summary>
        public virtual IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }

        public virtual iBasePort GetPort(string id)
        {
            throw new NotImplementedException();
        }
    }
}
