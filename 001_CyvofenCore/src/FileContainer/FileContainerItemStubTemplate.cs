/*
 * Supplies a base IFileContainerItem in which every member is virtual and throws
 * NotImplementedException, including both accessors of each read-write property. A derived class
 * overrides just the members its callers touch, and any member it leaves alone fails with that
 * exception the first time it is used. Nothing here holds state, so calls need no particular
 * order.
 */
using System;
namespace Cyvofen.Core.FileContainer
{
    public class FileContainerItemStubTemplate : IFileContainerItem
    {
        /// <summary>
        /// Field-like and virtual: subscribing succeeds, but no member here raises it, so a derived
        /// class that needs notifications overrides the event and raises its own.
        /// </summary>
        public virtual event FileContainerItemChanged_Delegate Changed;

        public virtual void AddToStream(System.IO.Stream stream)
        {
            throw new NotImplementedException();
        }
        public virtual string Name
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
        public virtual System.IO.Stream FileStream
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
        
        public virtual DateTime Datum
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
        public virtual long size
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        public virtual byte[] Hash
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public virtual string[] OptionaleInfo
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
        
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}
