/*
 * Supplies an iActivePort implementation in which every property accessor and every method throws
 * NotImplementedException, so any read, write or call fails at once unless a subclass overrides
 * that member. Because the class is abstract, it is only used through a subclass, which overrides
 * just the members its caller touches and leaves the rest throwing. Nearly every member is virtual
 * for that reason; the two exceptions are the event, which works normally, and OverlayAppConfig,
 * which cannot be overridden. No state is kept and no member calls another, so there is no
 * required call order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Ein leeres Template mit dem der Designer arbeiten kann, wenn noch kein Projekt geöffnet ist.
    /// </summary>
    public abstract class ActivePortStubTemplateEmpty : iActivePort
    {
        /// <summary>
        /// Owner has only a getter, so it cannot be assigned through this type; a subclass that
        /// needs a value must override the getter itself.
        /// </summary>
        public virtual iPassivePort Owner
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool ReRouteAtMove
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool NeedsImageRebuild
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The four Bounds_ properties are separate from X, Y, Width and Height further down;
        /// nothing here ties them together, so overriding one set does not change what the other
        /// returns.
        /// </summary>
        public virtual int Bounds_Height
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Getter-only collections such as this one, ActiveTexts and Items throw before any list
        /// exists, so callers cannot add to them unless a subclass returns a real collection.
        /// </summary>
        public virtual System.Collections.Generic.List<iActiveConnector> ActiveConnectors
        {
            get { throw new NotImplementedException(); }
        }

        public virtual int Bounds_Width
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Bounds_X
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Bounds_Y
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool RequirementsCompleted
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool DebugActive
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual string Id
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool IsCombination
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool ChangeOnlyOwnStatus
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        
        public virtual System.Collections.Generic.List<iActiveText> ActiveTexts
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Image carries a WPF WriteableBitmap; any code that reads it hits the exception unless a
        /// subclass overrides it.
        /// </summary>
        public virtual System.Windows.Media.Imaging.WriteableBitmap Image
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Height
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Width
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int X
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Y
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual GridPoint Position
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int BindIndex
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual string BindTableName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The event is field-like, so subscribing and unsubscribing work normally even though
        /// every other member throws; it is not virtual and cannot be overridden.
        /// </summary>
        public event Action<object> EventStatusChanged;

        public virtual iStatus Status
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The four UpdateHelper methods all throw here; Post_This receives both its own result and
        /// a merged one while Post_All receives only the merged one, so an override of Post_All
        /// sees only the merged result.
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

        /// <summary>
        /// GetHelper returns nothing, so an override can act only through side effects.
        /// </summary>
        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        public virtual Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool AutoUpdate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string TableName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Index
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool ToDelete
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool AppConfigCompleted
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// OverlayAppConfig is not virtual, so a subclass cannot override it; through this type its
        /// getter and setter always throw, and only hiding it with new or re-implementing the
        /// interface changes that.
        /// </summary>
        public iBaseImage OverlayAppConfig
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This Equals takes an iDataItem and is an overload, not an override of object.Equals, so
        /// comparisons made through object keep reference equality.
        /// </summary>
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The parameters take a table name, an index, a column name and a value; if this handler
        /// is attached to an event without being overridden, the exception surfaces in the code
        /// that raises that event.
        /// </summary>
        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }
    }
}
