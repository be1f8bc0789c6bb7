/*
 * Declares an abstract base for iPassivePort in which each property accessor and method throws
 * NotImplementedException. EventStatusChanged is the only member that works as it stands. The
 * class is abstract yet has no abstract members, so it cannot be created directly, while a
 * subclass compiles without overriding anything. Whatever such a subclass leaves alone fails on
 * first use. Owner, Texts, ActivePorts, IsMultipleActiveAllowed, BaseObjectId, Status and Items
 * expose getters only, so their values must come from overridden getters backed by the subclass's
 * own state.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using Cyvofen.Core;
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    
    
    
    public abstract class PassivePortStubTemplateEmpty : iPassivePort {
        
        #region iPassivePort Members

        /// <summary>
        /// Getter only, so a subclass that ties a port to its owner must override this getter and
        /// store the owner itself; there is no setter to override.
        /// </summary>
        public virtual iId_Item Owner {
            get { throw new System.NotImplementedException(); }
        }

        public virtual List<iPassiveText> Texts {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Throws rather than returning null as PassivePortStubTemplate does, so a subclass that
        /// skips this override fails wherever texts are looked up by id.
        /// </summary>
        public virtual iPassiveText FindText(string id) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActivePort> ActivePorts {
            get { throw new System.NotImplementedException(); }
        }

        public virtual bool Enable {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Getter only here, while Enable above has both accessors, so a subclass that wants a
        /// configurable value overrides this getter with its own backing field.
        /// </summary>
        public virtual bool IsMultipleActiveAllowed {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string Name {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string NameExtension {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string Unit {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Both accessors throw, so a subclass that needs Factor for unit conversion must override
        /// the getter and the setter together to keep a stored value.
        /// </summary>
        public virtual double Factor {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual bool ChangeOnlyOwnStatus {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// BaseObjectId is getter-only while BindIndex and BindTableName further down have setters,
        /// so a subclass that fills all three from one binding needs its own field for the id.
        /// </summary>
        public virtual string BaseObjectId {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        #region iBaseIdObject Members

        public virtual string Id {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// The only member that is not virtual and the only one that does not throw; handlers
        /// attach normally, but a subclass cannot invoke it directly, because a field-like event
        /// can be raised only in its declaring type.
        /// </summary>
        public event Action<object> EventStatusChanged;

        #endregion

        #region iStatusItem Members

        public virtual iStatus Status {
            get { throw new System.NotImplementedException(); }
        }

        #endregion

        #region iGetBase Members

        public virtual IUpdateResult UpdateHelperPre_All() {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This() {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public virtual void GetHelper() {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iDataItem Members

        public virtual IProjectCore Project {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual bool AutoUpdate {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual ObservableCollection<IDataItemElement> Items {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string TableName {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual int Index {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual bool ToDelete {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// An overload taking iDataItem, not an override of object.Equals, so a subclass overriding
        /// it does not change object equality or hashing.
        /// </summary>
        public virtual bool Equals(iDataItem Item) {
            throw new System.NotImplementedException();
        }

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iDataItemElementContainer Members

        /// <summary>
        /// Throws until overridden; a subclass that links the port to a base object returns it here
        /// as an IBaseIdObject.
        /// </summary>
        public virtual IBaseIdObject GetBase() {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iBindItem Members

        /// <summary>
        /// Both binding properties throw on get and set, so a subclass must override each accessor
        /// it uses.
        /// </summary>
        public virtual int BindIndex {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string BindTableName {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
        #endregion
    }
}
