/*
 * Implements iPassiveDevice with members that throw NotImplementedException on every get, set and
 * call. The EventStatusChanged event is the exception: its generated add and remove accessors keep
 * handlers normally. Every member except RefreshPorts is virtual, so a derived class overrides
 * only what its scenario reads, such as DeviceNr or Ports. Any other access stops with an
 * exception naming the member that was missed. Items, Ports, Status and Texts are getter-only, so
 * a derived class that serves them must hold that data in its own fields.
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
    public class PassiveDeviceStubTemplateEmpty : iPassiveDevice {

        public virtual bool AutoUpdate {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// DeviceNr has a throwing setter as well as a throwing getter, so a derived class that
        /// stores a device number must override both accessors.
        /// </summary>
        public virtual int DeviceNr {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string Id {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual int Index {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items {
            get { throw new System.NotImplementedException(); }
        }

        public virtual List<iPassivePort> Ports {
            get { throw new System.NotImplementedException(); }
        }

        public virtual IProjectCore Project {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual iStatus Status {
            get { throw new System.NotImplementedException(); }
        }

        public virtual string TableName {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual List<iPassiveText> Texts {
            get { throw new System.NotImplementedException(); }
        }

        public virtual bool ToDelete {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Unlike every other member, this virtual field-like event does not throw, so subscribing
        /// to status changes works on an unmodified instance.
        /// </summary>
        public virtual event Action<object> EventStatusChanged;

        /// <summary>
        /// An overload taking iDataItem rather than an override of object.Equals, so object
        /// equality and GetHashCode keep their inherited behaviour while this method throws.
        /// </summary>
        public virtual bool Equals(iDataItem Item) {
            throw new System.NotImplementedException();
        }

        public virtual IBaseIdObject GetBase() {
            throw new System.NotImplementedException();
        }

        public virtual void GetHelper() {
            throw new System.NotImplementedException();
        }

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// RefreshPorts is the only member here that is not virtual, so a derived class cannot
        /// override it, and a new method in a subclass only hides it from callers using the
        /// subclass type.
        /// </summary>
        public void RefreshPorts() {
            throw new System.NotImplementedException();
        }
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Takes this item's own result and the merged result; Post_All below gets only the merged
        /// result, and the Pre pair takes no arguments, so each of the four is overridden
        /// separately.
        /// </summary>
        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_All() {
            throw new System.NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This() {
            throw new System.NotImplementedException();
        }
    }
}
