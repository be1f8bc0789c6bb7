/*
 * Implements IBaseFlag with getter-only properties and GetPort and Find methods that all throw.
 * The class is abstract, so a subclass supplies the members it needs; every member except
 * MessagesStreamCSV is virtual.
 */
using System.IO;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Modul ist nur fuer den Stub. Die Leeren throw new NotImplementedException() befuellen den Interface beim Grafischen Desingen wenn der Stub verwendet wird.
    /// </summary>
    public abstract class BaseFlagStubTemplateEmpty : IBaseFlag
    {
        public virtual iBaseImage Icon
        {
            // The exception is written as System.NotImplementedException because only System.IO is
            // imported.
            get { throw new System.NotImplementedException(); }
        }

        public virtual string Category
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string Id
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iBasePort[] Ports
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iBaseText[] Texts
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string Typ
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual Stream MessagesStream
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// GetPort throws for any id, null included, without looking at its argument.
        /// </summary>
        public virtual iBasePort GetPort(string id)
        {
            throw new System.NotImplementedException();
        }

        public virtual Interfaces.IBaseIdObject Owner
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// This property is not virtual, so it cannot be overridden and a read through this type
        /// always throws.
        /// </summary>
        public Stream MessagesStreamCSV
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual Interfaces.IBaseIdObject Find(string Id)
        {
            throw new System.NotImplementedException();
        }
    }
}
