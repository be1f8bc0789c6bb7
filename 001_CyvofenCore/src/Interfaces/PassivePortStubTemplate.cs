/*
 * Implements iPassivePort mostly with auto-properties, so a test can set name, unit, factor,
 * binding and data-item values and read them back without any logic running. Lists and the base
 * port live in public fields, and Texts, ActivePorts and GetBase return them by reference.
 * FindText returns null for any id. Equals, GetHelper, the update helpers and the value-change
 * handler throw NotImplementedException.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using Cyvofen.Core;
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class PassivePortStubTemplate : iPassivePort {
        
        #region iPassivePort Members
        
        public virtual iId_Item Owner {
            get;
            set;
        }

        /// <summary>
        /// Has no initializer, so Texts yields null until a test assigns this field; Texts has no
        /// setter of its own.
        /// </summary>
        public List<iPassiveText> _Texts;
        public virtual List<iPassiveText> Texts {
            get { return _Texts; }
        }

        /// <summary>
        /// Returns null for every id, including ids of texts held in _Texts, so a caller cannot
        /// tell a present text from a missing one.
        /// </summary>
        public  virtual iPassiveText FindText(string id) {
            return null;
        }

        /// <summary>
        /// Created empty when the object is built, so ActivePorts is not null unless this field is
        /// reassigned. ActivePorts returns this same instance, so adding through either name
        /// changes both.
        /// </summary>
        public List<iActivePort> _ActivePorts = new List<iActivePort>();

        public virtual List<iActivePort> ActivePorts {
            get { return _ActivePorts; }
        }

        public virtual bool Enable {
            get;
            set;
        }

        public virtual bool IsMultipleActiveAllowed {
            get;
            set;
        }

        public virtual string Name {
            get;
            set;
        }

        public string NameExtension {
            get;
            set;
        }

        public virtual string Unit {
            get;
            set;
        }

        /// <summary>
        /// An unset Factor is 0.0, so a caller that multiplies a value by it, for example 5 times
        /// Factor, gets 0 until a test sets Factor.
        /// </summary>
        public virtual double Factor {
            get;
            set;
        }

        public bool ChangeOnlyOwnStatus {
            get;
            set;
        }

        #endregion

        #region iBaseIdObject Members

        public virtual string Id {
            get;
            set;
        }

        /// <summary>
        /// This field-like event accepts handlers without throwing; a subclass cannot raise it
        /// directly, because such an event can be invoked only inside its declaring type.
        /// </summary>
        public event Action<object> EventStatusChanged;

        #endregion

        #region iStatusItem Members

        public iStatus Status {
            get;
            set;
        }

        #endregion

        #region iGetBase Members

        public IUpdateResult UpdateHelperPre_All() {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPre_This() {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public void GetHelper() {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iDataItem Members

        public virtual IProjectCore Project {
            get;
            set;
        }

        public virtual bool AutoUpdate {
            get;
            set;
        }

        public virtual ObservableCollection<IDataItemElement> Items {
            get;
            set;
        }

        public virtual string TableName {
            get;
            set;
        }
        public virtual int Index {
            get;
            set;
        }

        public virtual bool ToDelete {
            get;
            set;
        }

        /// <summary>
        /// This is an overload taking iDataItem, not an override of object.Equals, so reference
        /// equality stays in force while this method throws.
        /// </summary>
        public virtual bool Equals(iDataItem Item) {
            throw new System.NotImplementedException();
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iDataItemElementContainer Members

        /// <summary>
        /// Typed iBasePort although GetBase returns IBaseIdObject; GetBase hands this reference
        /// back unchanged and returns null until it is assigned.
        /// </summary>
        public iBasePort _basePort;
        public virtual IBaseIdObject GetBase() {
            return _basePort;
        }

        #endregion

        #region iBindItem Members

        /// <summary>
        /// The three binding properties are plain auto-properties with no link to TableName and
        /// Index above, so setting one set leaves the other unchanged.
        /// </summary>
        public virtual string BaseObjectId {
            get;
            set;
        }

        public virtual int BindIndex {
            get;
            set;
        }

        public virtual string BindTableName {
            get;
            set;
        }
        #endregion
    }
}
