/*
 * Implements iPassiveDevice as a plain data holder whose state sits in auto-properties and two
 * public fields, so a test can fill it directly. GetBase returns whatever _BaseObject holds, and
 * Ports returns the Test_Ports list. Equals, RefreshPorts, GetHelper, the update helpers and both
 * handlers throw NotImplementedException, so only the property and field paths work as they stand.
 * Every reference-typed property starts as null, and the numbers and flags start at 0 or false.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;

    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class PassiveDeviceStubTemplate : iPassiveDevice {
        
        #region iPassiveDevice Members

        public virtual int DeviceNr { get; set; }

        #endregion

        #region iPassiveBaseContent Members

        public virtual List<iPassiveText> Texts { get; set; }

        #endregion

        #region iId_Item Members

        public virtual string Id { get; set; }

        #endregion

        #region iBaseIdObject Members

        /// <summary>
        /// This field-like event is not virtual, and it accepts and removes handlers without
        /// throwing.
        /// </summary>
        public event Action<object> EventStatusChanged;

        #endregion

        #region iStatusItem Members

        public virtual iStatus Status { get; set; }

        public void handler_StatusItem_StatusChanged(object sender) {
            throw new System.NotImplementedException();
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

        public virtual IProjectCore Project { get; set; }

        public virtual bool AutoUpdate { get; set; }

        public virtual ObservableCollection<IDataItemElement> Items { get; set; }

        public virtual string TableName { get; set; }

        public virtual int Index { get; set; }

        public virtual bool ToDelete { get; set; }

        /// <summary>
        /// This is an overload taking iDataItem, not an override of object.Equals, so reference
        /// equality and hashing are unchanged while this method throws.
        /// </summary>
        public bool Equals(iDataItem Item) {
            throw new System.NotImplementedException();
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            throw new System.NotImplementedException();
        }

        #endregion

        #region iDataItemElementContainer Members

        /// <summary>
        /// Public so a test can set the base object directly; GetBase hands back this same
        /// reference and returns null until it is assigned.
        /// </summary>
        public IBaseIdObject _BaseObject;

        public virtual IBaseIdObject GetBase() {
            return _BaseObject;
        }

        #endregion

        #region iPassiveDevice Members


        /// <summary>
        /// Refreshing throws and does not touch Test_Ports, so the port list changes only when
        /// Test_Ports is reassigned or edited.
        /// </summary>
        public void RefreshPorts() {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Ports has no setter, so assigning this field is the only way to supply ports. The getter
        /// returns this same list instance, so items added through Ports land here too.
        /// </summary>
        public List<iPassivePort> Test_Ports;

        public virtual List<iPassivePort> Ports {
            get {
                return Test_Ports;
            }
        }

        #endregion

    }
}
