/*
 * Gives a base implementation of IModul in which every property accessor and ToStream throws
 * NotImplementedException. All members except CRC are virtual, so a derived class overrides only
 * the members its caller will touch, and any member left alone fails at once when used.
 */
using System;
using Cyvofen.Core.Interfaces;
using System.IO;

namespace Cyvofen.Fmsc.Modules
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
        /// Unlike the other members this is not virtual, so a derived class cannot override it;
        /// reading CRC through this type always throws.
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



        /// <summary>
        /// The base version throws without touching targetstream, so a derived class must override
        /// this before any code writes the module out.
        /// </summary>
        public virtual void ToStream(Stream targetstream)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
