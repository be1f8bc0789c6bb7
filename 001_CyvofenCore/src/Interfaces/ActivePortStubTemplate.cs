/*
 * Gives iActivePort a base implementation in which layout flags and coordinates are plain
 * auto-properties, while project, update, image-size, status and configuration members throw
 * NotImplementedException. ReRouteAtMove, the Bounds_* values, X, Y, Id, ActiveTexts, BindIndex
 * and BindTableName store whatever they are given, with no validation or change event. TableName
 * reads the public _TableName field, which starts as "ActivePorts", and ActiveConnectors returns
 * the public _ActiveConnectors field, which stays null until a caller assigns it. Only some
 * members are virtual; a derived class overrides those and can only hide the rest.
 */
using ActiveTextCollection = System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveText>;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Graphic;
using System.Windows.Media.Imaging;
using System.Windows;
using Cyvofen.Core;
namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Description of ActivePortStubTemplate.
    /// </summary>
    public class ActivePortStubTemplate:iActivePort
    {
        // Event_BindTableNameChanged NOT Raised
        // Event_BindIndexChanged NOT Raised
        public virtual bool ReRouteAtMove { get; set; }

        public virtual bool NeedsImageRebuild {get; set; }
        
       
        /// <summary>
		/// Hoehe in Pixel (Object)
		/// </summary>
		public virtual int Bounds_Height {get; set;}
		/// <summary>
		/// Breite in Pixel (Object)
		/// </summary>
		public virtual int Bounds_Width{get; set;}
		/// <summary>
		/// x-Achsen-Position in Pixel (Object)
		/// </summary>
		public virtual int Bounds_X {get; set;}
		/// <summary>
		/// y-Achsen-Position in Pixel (Object)
		/// </summary>
		public virtual int Bounds_Y {get; set;}
        
        /// <summary>
        /// ist wahr, wenn alle noetigen requirements (z.B. Verbindungen)  noetigen requirements (z.B. Alle Verbindungen) erfuellt wurden
        /// </summary>
        public virtual bool RequirementsCompleted {get;set;}
        
        /// <summary>
        /// Not virtual, unlike the flags above, so a derived class cannot override it; it defaults
        /// to false.
        /// </summary>
        public bool ChangeOnlyOwnStatus { get;set;}
         
        /// <summary>
        /// The update helpers, GetHelper, Project, AutoUpdate and Items throw and are not virtual,
        /// so interface callers reach these bodies unless a derived class re-implements the
        /// interface.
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

        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
        {
            get { throw new System.NotImplementedException(); }
        }

        // DataItems
        public string _TableName= "ActivePorts";
        /// <summary>
        /// Reads and writes the public _TableName field; assigning the field directly has the same
        /// effect, and an override of TableName stops using it.
        /// </summary>
        public virtual string TableName { get {
                return _TableName;
            } set{
                 _TableName=value;
             }}
        public virtual int Index { get; set;}
        public bool ToDelete { get {
                throw new NotImplementedException();
            } set{ 
             throw new NotImplementedException();
            }}
            
        public bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }  
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }  
    
        public WriteableBitmap  Image { 
            get{
                throw new NotImplementedException();
            }
            set{
                throw new NotImplementedException();    
            }
        }
        public int Height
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
        public int Width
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
        /// X and Y store values, 0 until set, while Height and Width above throw, so only position,
        /// not size, is readable without an override.
        /// </summary>
        public int X{get;set;}
        
        public int Y{get;set;}
        
        
        /// <summary>
        /// Virtual with a setter and null until assigned, so callers get null, not an empty list,
        /// before then.
        /// </summary>
        public virtual ActiveTextCollection ActiveTexts 
        { get; set; }
          
        
        public event Action<object> Event_BindTableNameChanged;  
        public event Action<object> Event_BindIndexChanged;       
        
        /// <summary>
        /// Defaults 0 and null; any value is accepted.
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
        /// Both accessors throw and neither is virtual; EventStatusChanged above is field-like, so
        /// only this class could raise it.
        /// </summary>
        public iStatus Status
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Throws when invoked, so attaching it to a status item's event makes that event's raiser
        /// receive the exception.
        /// </summary>
        public void handler_StatusItem_StatusChanged(object sender)
        {
            throw new NotImplementedException();
        }
        #region iPassivePort Members
        public virtual string Id { get; set;}
        /// <summary>
        /// Public and never assigned in this class, so it is null until outside code sets it;
        /// ActiveConnectors has no setter and returns the list stored here, the same instance
        /// rather than a copy.
        /// </summary>
        public System.Collections.Generic.List<iActiveConnector> _ActiveConnectors;
        public virtual System.Collections.Generic.List<iActiveConnector> ActiveConnectors
		{
			get { return  _ActiveConnectors; }
		}
		/// <summary>
		/// Throws in both accessors; no code here links it to X and Y, which store values on their
		/// own.
		/// </summary>
		public GridPoint Position
        { 
            get { throw new NotImplementedException(); } 
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Getter-only and virtual; with no setter, the owning iPassivePort can be supplied only by
        /// an override.
        /// </summary>
        public virtual iPassivePort Owner
        {
            get { throw new NotImplementedException(); }
        }
        

        #endregion
        #region LayoutPort
        /// <summary>
        /// Virtual getter-only; nothing is stored, so an override must decide the value.
        /// </summary>
        public virtual bool IsCombination {
            get {
                throw new System.NotImplementedException();
            }
        }
        /// <summary>
        /// DebugActive, AppConfigCompleted and OverlayAppConfig throw in both accessors and are not
        /// virtual, so reading or assigning them on this class fails.
        /// </summary>
        public bool DebugActive { 
            get {
                throw new NotImplementedException();
            }
            set{ 
             throw new NotImplementedException();
            }
        }
        public bool AppConfigCompleted { get {
                throw new System.NotImplementedException();
            } set{ 
             throw new System.NotImplementedException();
            }}
        public iBaseImage OverlayAppConfig { get {
                throw new System.NotImplementedException();
            } set{ 
             throw new System.NotImplementedException();
            }}
        #endregion
        
    }

     
}
