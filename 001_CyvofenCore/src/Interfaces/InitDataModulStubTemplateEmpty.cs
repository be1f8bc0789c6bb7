/*
 * Provides an empty base for an init data module, covering its binary data, CRC, module number,
 * CPU and layout flags, block adding, master uid lookup and stream output. Every member is virtual
 * and throws NotImplementedException, including the setters. Even assigning a flag fails until a
 * subclass overrides that property.
 */
using System;
using System.IO;

namespace Cyvofen.Core.Interfaces
{
    public class InitDataModulStubTemplateEmpty : IInitDataModul
    {
        #region IModul Members

        /// <summary>
        /// The interface gives BinData and CRC no setter, unlike the flags and ModulNumber.
        /// </summary>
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

        public virtual uint CRC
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

        #endregion
        
        #region IInitDataModul Members

        /// <summary>
        /// Adding a block, reading the master uid and writing to a stream all throw until
        /// overridden. GetMasterUid returns uint?, so an override can return null to report that no
        /// uid is present.
        /// </summary>
        public virtual void Add(IInitDataBlock initDataBlock)
        {
            throw new NotImplementedException();
        }
        public virtual uint? GetMasterUid()
        {
            throw new NotImplementedException();
        }

        public virtual void ToStream(Stream targetstream)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
