/*
 * Provides a base iActiveConnector in which almost every member throws NotImplementedException, so
 * a derived class overrides the virtual members it needs. Of the properties, only TableName (over
 * the public _TableName field, default "ActiveConnectors"), Index, BindIndex, BindTableName,
 * Connected and Id hold values; they store whatever they are given, with no validation or change
 * event. Many throwing members are not virtual and cannot be overridden. No member raises the
 * field-like events, and subscribing to Event_SourceFlagChanged throws.
 */
using ConnectorStatusStringType = System.String;
using ActiveTextCollection = System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveText>;
using System;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Graphic;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Description of ActiveConnectorStubTemplate.
    /// </summary>
    public class ActiveConnectorStubTemplate : iActiveConnector
    {
        // DataItems
        public string _TableName= "ActiveConnectors";
        /// <summary>
        /// Reads and writes the public _TableName field; code that sets the field directly changes
        /// this value too, and an override of TableName stops using the field.
        /// </summary>
        public virtual string TableName { get {
                return _TableName;
            } set{
                 _TableName=value;
             }}
        /// <summary>
        /// Starts at 0 and accepts any value, negative included; nothing here checks it against a
        /// table.
        /// </summary>
        public virtual int Index { get; set;}
        /// <summary>
        /// Not virtual, like several throwing members below; hiding it with new leaves calls made
        /// through the interface on this throwing body, so a derived class must re-implement the
        /// interface to replace it for those callers.
        /// </summary>
        public bool ToDelete { get {
                throw new NotImplementedException();
            } set{ 
             throw new NotImplementedException();
            }}
            
        /// <summary>
        /// An overload taking iDataItem; object.Equals and GetHashCode stay as inherited.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }  
        /// <summary>
        /// Throws whenever called; if attached to an event, the exception propagates to the code
        /// raising that event and later handlers in the invocation list are skipped.
        /// </summary>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }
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
        /// <summary>
        /// Only the declaring class can invoke a field-like event, so derived classes cannot raise
        /// these three directly, and nothing here raises them.
        /// </summary>
        public event Action<object> Event_COMBINATION_CONNECTOR_Changed;
        public event Action<object> Event_BindTableNameChanged;  
        public event Action<object> Event_BindIndexChanged;       
        
        /// <summary>
        /// BindIndex and BindTableName are plain auto-properties, 0 and null until set; setting
        /// them raises neither Event_BindIndexChanged nor Event_BindTableNameChanged.
        /// </summary>
        public virtual int BindIndex 
        { 
            get; 
            set; 
        }
        public virtual string BindTableName
        { 
            get; 
            set; 
        }

        
                                           
                                                  
        public event Action<object> EventStatusChanged;
        
        /// <summary>
        /// Virtual, but both accessors throw; an override that supplies only the getter leaves the
        /// throwing setter in place. EventStatusChanged above is not raised from here.
        /// </summary>
        public virtual iStatus Status 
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
        /// Custom add and remove accessors that throw, so any += or -= on this event fails when it
        /// runs, before the event is ever raised.
        /// </summary>
        public event Action<bool> Event_SourceFlagChanged
        {
            add
            {
                throw new NotImplementedException();
            }
            remove
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool SourceFlag
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        public bool NeedRouting { get {
                throw new System.NotImplementedException();
            } set{ 
             throw new System.NotImplementedException();
            }}
        public bool IsCombinationConnector{
            get{
                throw new System.NotImplementedException();
            }
        }
        /// <summary>
        /// Throws on every call, so wiring it to a status item's event hands the exception to
        /// whichever code raises that event.
        /// </summary>
        public void handler_StatusItem_StatusChanged(object sender)
        {
            throw new System.NotImplementedException();
        }
        
        public ConnectorHardwareTyp HardwareType { 
            get{
                throw new NotImplementedException();
            }
        }
        #region iActiveConnector implementation
        public bool ReRouteAtMove
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual bool IsCombinationInstanzConnector
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region iBaseConnector implementation
        /// <summary>
        /// The four update helpers and GetHelper all throw and none is virtual, so every caller
        /// reaches these bodies unless a derived class re-implements the interface; callers get an
        /// exception, not a null IUpdateResult.
        /// </summary>
        public IUpdateResult UpdateHelperPre_All()
        {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPre_This()
        {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new System.NotImplementedException();
        }

        public void GetHelper()
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iBaseItem implementation
        /// <summary>
        /// Stores nothing: assigning a project throws, and so does reading it back.
        /// </summary>
        public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public bool AutoUpdate
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        #endregion

        #region iHasDataItemCollection implementation
        /// <summary>
        /// Getter-only; a caller enumerating this connector's data-item elements gets
        /// NotImplementedException, not an empty collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
        {
            get { throw new System.NotImplementedException(); }
        }
        #endregion

        public bool IsFlag
        {
            get { throw new System.NotImplementedException(); }
        }
        
        #region iBaseActiveConnectorItem Members
        /// <summary>
        /// Getter-only and virtual; with no setter to assign, an owner can be supplied only by
        /// overriding this getter.
        /// </summary>
        public virtual iActivePort MyOwner{
            get{
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This and the other virtual read-write properties below throw in both accessors; override
        /// get and set together when the value must be writable.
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
        /// In this group Connected and Id are the only properties that store a value; Connected
        /// starts false and Id starts null.
        /// </summary>
        public virtual bool Connected
        {
            get;
            set;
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
        public virtual string Id
        {
            get;
			set;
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
        #endregion

        #region iHasActiveTexts implementation
        /// <summary>
        /// Getter-only and throwing, so callers cannot get even an empty List&lt;iActiveText&gt;
        /// from this class; an override must create and hold the list.
        /// </summary>
        public virtual ActiveTextCollection ActiveTexts
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region iImageItem implementation
        /// <summary>
        /// Image, Height and Width throw in both accessors, so this class provides no bitmap or
        /// size.
        /// </summary>
        public virtual WriteableBitmap  Image { 
            get{
                throw new NotImplementedException();
            }
            set{
                throw new NotImplementedException();    
            }
        }
        public virtual int Height
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        public virtual int Width
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        
        /// <summary>
        /// X, Y and Position all throw, so this connector has no stored location until an override
        /// supplies one.
        /// </summary>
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
        #endregion

        #region iPositionItem implementation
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
        #endregion
    }
}
