/*
 * Represents an iBaseConnector whose main properties are auto-properties that store assigned
 * values, while IO_Mask, Pairing and ProcessType have only throwing getters. Because the class is
 * abstract, it is used through a subclass, which can override the virtual members.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Diese Klasse bildet alle Eigenschaft eines BaseConnector Element ab als Stub.
    /// </summary>
    public abstract class BaseConnectorStubTemplate : iBaseConnector
    {
        public virtual Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection DataDirection
        {
            get;
            set;
        }

        public virtual Cyvofen.Core.Interfaces.Enums.BaseConnectorDataType DataType
        {
            get;
            set;
        }

        public virtual bool ForceConnect
        {
            get;
            set;
        }

        public virtual iBasePosition Position
        {
            get;
            set;
        }

        public virtual iBaseText[] Texte
        {
            get;
            set;
        }

        public virtual Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType
        {
            get;
            set;
        }

        public virtual string Id
        {
            get;
            set;
        }

        public virtual IBaseIdObject Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Find ignores its argument and always returns null, so a lookup through this type never
        /// finds an object instead of failing.
        /// </summary>
        public virtual IBaseIdObject Find(string Id)
        {
            return null;
        }

        public virtual uint Address
        {
            get;
            set;
        }

        /// <summary>
        /// DefaultValue is nullable and not virtual, so it starts as null and a subclass cannot
        /// override it.
        /// </summary>
        public uint? DefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// These three are getter-only, throw on every read and are not virtual.
        /// </summary>
        public uint IO_Mask
        {
            get { throw new NotImplementedException(); }
        }

        public string Pairing
        {
            get { throw new NotImplementedException(); }
        }

        public Enums.BaseConnectorProcessType ProcessType
        {
            get { throw new NotImplementedException(); }
        }
    }
}
