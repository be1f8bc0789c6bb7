/*
 * Test double for IModul in which every member throws NotImplementedException, so a subclass
 * overrides only what a test touches and any other access fails at once. ModulStub in
 * Test_BuildVerification, for instance, replaces ModulNumber with an auto-property.
 */
using System;
using System.IO;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Modules
{
    public class Modul_StubTemplate : IModul
    {
        #region IModul Members

        public virtual byte[] BinData
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CPU1
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool CPU2
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Not virtual, so no subclass can override it, and reading it on any stub throws.
        /// </summary>
        public uint CRC
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool EncryptedBinaryData
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// A stub passed to BuildVerification.AddModules needs this member overridden. Unless it is
        /// dropped as 105 or 113, it also needs the CPU1 and CPU2 setters, since AddModules writes
        /// them.
        /// </summary>
        public virtual uint ModulNumber
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool PageAlign
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual void ToStream(Stream targetstream)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
