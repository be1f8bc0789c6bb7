/*
 * Implements iBaseConnector with getter-only members that all throw NotImplementedException, so
 * nothing can be assigned and every read fails until a subclass overrides it. Unlike
 * BaseConnectorStubTemplate, every member here is virtual, including Pairing, DefaultValue,
 * ProcessType and IO_Mask, and the type holds no state.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Ein leeres Connector Element, dass als Stub verwendet werden kann.
    /// </summary>
    public abstract class BaseConnectorStubTemplateEmpty : iBaseConnector
    {
        public virtual Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection DataDirection
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual Cyvofen.Core.Interfaces.Enums.BaseConnectorDataType DataType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool ForceConnect
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual iBasePosition Position
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual iBaseText[] Texte
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        public virtual string Pairing
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// DefaultValue is a nullable uint here too, but the exception is thrown before any value,
        /// null included, can be returned.
        /// </summary>
        public virtual uint? DefaultValue
        {
            get { throw new NotImplementedException(); }
        }
        
        public virtual Cyvofen.Core.Interfaces.Enums.BaseConnectorProcessType ProcessType
        {
            get { throw new NotImplementedException(); }
        }
        
        public virtual string Id
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual IBaseIdObject Owner
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Find throws here, whereas BaseConnectorStubTemplate.Find returns null, so code that
        /// tolerates a null lookup still fails with this type.
        /// </summary>
        public virtual IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Address and IO_Mask are unsigned, yet neither ever produces a value; a subclass must
        /// override both before either can be read.
        /// </summary>
        public virtual uint Address
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public virtual uint IO_Mask
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }
}
