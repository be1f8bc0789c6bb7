/*
 * Declares an abstract base for iActiveConnector in which every property and method is virtual and
 * throws NotImplementedException, including TableName, Index, Id and Connected, which hold values
 * in ActiveConnectorStubTemplate. No member is abstract, so the compiler forces a subclass to
 * override nothing, and whatever it leaves alone fails on first use. The two events are plain
 * field-like events: subscribing succeeds, but only this class could raise them and none of its
 * members does. Nothing here stores state, so calls need no particular order.
 */
using System;
using System.Collections.ObjectModel;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using ActiveTextCollection=System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveText>;
namespace Cyvofen.Core.Interfaces
{
    
    /// <summary>
    /// Description of ActiveConnectorStubTemplateEmpty.
    /// </summary>
    public abstract class ActiveConnectorStubTemplateEmpty : iActiveConnector
    {
        /// <summary>
        /// Getter-only: an owner can be exposed only by overriding this getter, since an override
        /// cannot add a setter.
        /// </summary>
        public virtual iActivePort MyOwner
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Both accessors throw; overriding only the get of a read-write property leaves the
        /// throwing set in effect, so override both when the value must be writable. The same holds
        /// for each read-write property below.
        /// </summary>
        public virtual int Address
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
        /// Reading the link before a subclass overrides it throws rather than returning 0.
        /// </summary>
        public virtual int ConnectorLink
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
        public virtual bool ReRouteAtMove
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
        /// Unlike in ActiveConnectorStubTemplate, Connected stores nothing here; reading it throws
        /// instead of returning false.
        /// </summary>
        public virtual bool Connected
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
        public virtual BaseConnectorDataDirection Data_Direction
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
        public virtual string Data_Type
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
        public virtual bool ForceConnect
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
        public virtual bool Has_Source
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
        /// Setting this raises no event, and a subclass override cannot raise
        /// Event_SourceFlagChanged either, because a field-like event is invocable only from its
        /// declaring class.
        /// </summary>
        public virtual bool SourceFlag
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
        public virtual bool NeedRouting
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
        /// Throws rather than returning null, so code that reads Id to tell connectors apart fails
        /// until a subclass overrides it.
        /// </summary>
        public virtual string Id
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
        public virtual bool Inverted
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
        public virtual string Io_Lay_Id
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
        public virtual bool Is_Source
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public virtual bool IsCombinationConnector
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public virtual int Net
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
        public virtual string Unit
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
        public virtual string Value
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
        /// Getter-only; an override must compute or hold the ConnectorHardwareTyp itself, as it
        /// cannot add a setter.
        /// </summary>
        public virtual ConnectorHardwareTyp HardwareType
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Getter-only, so the List&lt;iActiveText&gt; must come from an override; there is no
        /// empty list to fall back on.
        /// </summary>
        public virtual ActiveTextCollection ActiveTexts
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Image and the Height, Width, X, Y and Position properties that follow all throw in both
        /// accessors, so a subclass that needs any of them overrides each one.
        /// </summary>
        public virtual WriteableBitmap Image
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

        public virtual int Height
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

        public virtual int Width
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

        public virtual int X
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

        public virtual int Y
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

        public virtual GridPoint Position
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
        /// BindIndex and BindTableName throw here, whereas ActiveConnectorStubTemplate keeps them
        /// as auto-properties with defaults 0 and null.
        /// </summary>
        public virtual int BindIndex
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

        public virtual string BindTableName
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
        /// Field-like and not virtual: subscribing works, but a subclass cannot invoke it, and no
        /// member here raises it.
        /// </summary>
        public event Action<object> EventStatusChanged;
        
        /// <summary>
        /// Getter-only, so an override can return a status but cannot add a setter to assign one.
        /// </summary>
        public virtual iStatus Status
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Field-like, so += and -= succeed here, unlike ActiveConnectorStubTemplate, where both
        /// event accessors throw.
        /// </summary>
        public event Action<bool> Event_SourceFlagChanged;

        /// <summary>
        /// The update helpers and GetHelper each throw; callers get an exception, not a null
        /// IUpdateResult, until a subclass overrides the one they call.
        /// </summary>
        public virtual IUpdateResult UpdateHelperPre_All()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws on set as well as get, so assigning a project to a subclass that leaves this
        /// alone fails.
        /// </summary>
        public virtual IProjectCore Project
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

        public virtual bool AutoUpdate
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
        /// Getter-only; throws instead of returning an empty ObservableCollection, so enumeration
        /// fails before it starts.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// There is no default name here, unlike "ActiveConnectors" in ActiveConnectorStubTemplate;
        /// reading throws until overridden.
        /// </summary>
        public virtual string TableName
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

        public virtual int Index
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

        public virtual bool ToDelete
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
        /// An overload for iDataItem; overriding it leaves object.Equals and GetHashCode as
        /// inherited.
        /// </summary>
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws when called; if attached to an event, it passes the exception to the raiser and
        /// the remaining handlers in the invocation list are skipped.
        /// </summary>
        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }

        public virtual bool IsCombinationInstanzConnector
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Getter-only with no default, so an override is needed before any caller tests it.
        /// </summary>
        public virtual bool IsFlag
        {
            get { throw new NotImplementedException(); }
        }
    }
}
