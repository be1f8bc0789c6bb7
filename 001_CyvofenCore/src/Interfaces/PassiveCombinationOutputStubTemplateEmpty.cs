/*
 * Implements IPassiveCombinationOutput with members that throw NotImplementedException on every
 * get, set and call. The one exception is the EventStatusChanged event, whose generated add and
 * remove accessors store handlers normally. Nearly every member is virtual, so a derived class can
 * override just the properties and methods its caller reads and leave the rest throwing. Any
 * access nobody prepared for then fails at once instead of quietly yielding a default. Items,
 * Ports, Status and Texts have getters only, so a derived class that needs them must override the
 * getter and keep the data itself.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Cyvofen.Core;
    using System.Windows;

    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;

 
    
    public class PassiveCombinationOutputStubTemplateEmpty : IPassiveCombinationOutput {

        public virtual bool AutoUpdate {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public virtual string DataType {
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
        /// As a field-like event, subscribing and unsubscribing work without throwing, so code that
        /// only attaches to status changes can use this class without overriding anything.
        /// </summary>
        public virtual event Action<object> EventStatusChanged;

        /// <summary>
        /// This Equals takes an iDataItem, so it is an overload and not an override of
        /// object.Equals; reference equality and GetHashCode stay as inherited while this overload
        /// throws.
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
        /// RefreshPorts is not virtual, so a derived class cannot override it; a method declared
        /// with new in a subclass only hides it for callers holding the subclass type.
        /// </summary>
        public void RefreshPorts() {
            throw new System.NotImplementedException();
        }
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Post_This receives this item's own result together with the merged one, while Post_All
        /// below receives only the merged one; each is overridden on its own and neither calls the
        /// other here.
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
