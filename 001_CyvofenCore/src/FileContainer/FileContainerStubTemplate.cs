/*
 * Implements the file container and serialization contracts with members that all throw
 * NotSupportedException, so nothing works until a subclass provides it. Most members are virtual,
 * so a test can derive from this class and override only the calls it expects.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Cyvofen.Core.FileContainer
{
    /// <summary>
    /// Stub, für realitätsfernes Testen.
    /// Enthält keine Implementierungen der Methoden
    /// </summary>
    public class FileContainerStubTemplate : iFileContainer, ISerializable
    {
        /// <summary>
        /// Declared virtual so a subclass can supply its own add and remove logic for the event.
        /// </summary>
        public virtual event FileContainer.HashChangedDelegate HashChanged;

        public virtual void Add(IFileContainerItem newFile)
        {
            throw new System.NotSupportedException();
        }

        public virtual void Remove(IFileContainerItem item)
        {
            throw new System.NotSupportedException();
        }

        public virtual void ExtractFiles(List<string> fileNames, string destinationPath)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Even reading the item list throws here, so a subclass has to override Items before any
        /// code that enumerates the container.
        /// </summary>
        public virtual List<IFileContainerItem> Items
        {
            get { throw new System.NotSupportedException(); }
        }

        public virtual IFileContainerItem GetContainerItem(string FileName)
        {
            throw new System.NotSupportedException();
        }

        public virtual byte[] Hash
        {
            get
            {
                throw new System.NotSupportedException();
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {            
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// no implementation
        /// </summary>
        public Stream GetItemData(string fileName)
        {
            throw new System.NotSupportedException();
        }
    }
}
