/*
 * Wraps an in-memory copy of a stream as an IFileContainerItem. The constructor copies the source
 * into a MemoryStream and rewinds it, Name and FileStream read and write plain fields, and every
 * other member throws NotImplementedException. No member is virtual, so a derived class can only
 * hide them.
 */
using System;
using System.IO;
namespace Cyvofen.Core.FileContainer
{
    public class FileContainerItemStubTemplateAdvanced : IFileContainerItem
    {
        private String _Name;
        private Stream _TheStream;

        /// <summary>
        /// Copying starts at the source's current position and leaves the source at its end, not
        /// disposed; e.g. a 100-byte source at position 40 gives 60 copied bytes in a buffer of
        /// capacity 100. Length must be readable, so the source has to support seeking.
        /// </summary>
        public FileContainerItemStubTemplateAdvanced(Stream stream)
        {
            _TheStream = new MemoryStream ((int)stream.Length);
		    stream.CopyTo(_TheStream);
		    // Rewinds so the first reader of FileStream sees the copied bytes from the start.
		    _TheStream.Position = 0;
        }

        public event FileContainerItemChanged_Delegate Changed;

        public void AddToStream(System.IO.Stream stream)
        {
            throw new NotImplementedException();
        }
        public String Name
        {

            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }
        public Stream FileStream
        {

            get
            {
                return _TheStream;
            }
            set
            {
                // Stores the given stream itself, without copying or rewinding it, in place of the
                // constructor's copy.
                _TheStream = value;
            }
        }
        
        public DateTime Datum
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
        public long size
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        public byte[] Hash
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public string[] OptionaleInfo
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
        
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new NotImplementedException();
        }
    }
}
