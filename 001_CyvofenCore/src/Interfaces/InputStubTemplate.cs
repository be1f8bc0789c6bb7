/*
 * Gives a concrete base for an input item that combines input settings, data item, bind item and
 * update helper members. Plain values and binding objects are auto-properties that store whatever
 * is assigned. The update helpers, GetHelper, Equals, Restore, the FromDataBase and popup members
 * and the value-changed handler throw NotImplementedException. IsEventHasChangesHandlerRegistered
 * does real work: it checks whether a handler's method is already subscribed to Event_HasChanges.
 * A subclass can rely on the stored properties as they are but must override any throwing member
 * it calls, and the non-virtual ones cannot be overridden.
 */
using System;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// The class is not abstract, so it can be created directly. Its binding-object properties then
    /// start as null, and Mode starts at the enum's zero value.
    /// </summary>
    public class InputStubTemplate : iInput
    {
        public virtual eIN_Mode Mode { get; set; }

        #region IsEventHasChangesHandlerRegistered()
        /// <summary>
        /// Check if a provided Handler is already registered for the Event_HasChanges-Event
        /// </summary>
        /// <param name="prospectiveHandler">proposed Handler</param>
        /// <returns></returns>
        public Boolean IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            // Returns false when the event has no subscribers or the handler is null. Otherwise it
            // compares the MethodInfo only and ignores each delegate's target. For example, if
            // obj1.OnChanged is subscribed, asking about obj2.OnChanged of the same class returns
            // true. AsParallel runs the comparison as a PLINQ query over the invocation list.
            return (null != this.Event_HasChanges && null != prospectiveHandler)
                && this.Event_HasChanges.GetInvocationList().AsParallel().Any
                (existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
        }
        #endregion

        #region iInput Members

        public virtual string Id { get; set; }

        public virtual bool IsTriggerInput { get; set; }

        /// <summary>
        /// The binding objects are not created here; each stays null until a caller or subclass
        /// assigns one.
        /// </summary>
        public virtual TwoWayBindingValue<string> TextUidHeader { get; set; }

        public virtual TwoWayBindingValue<string> TextExtension { get; set; }

        public virtual  TwoWayBindingString TextName { get; set; }

        public virtual ITwoWayBindingMinMaxItem OnFilter { get; set; }

        public virtual ITwoWayBindingMinMaxItem OffFilter { get; set; }

        public virtual TwoWayBindingValue<bool> FilterVisibility { get; set; }

        public virtual ITwoWayBindingEnumItem<eIN_ExternalTestMode> ExternalTestMode { get; set; }

        public virtual TwoWayBindingValue<bool> ExternalTestModeVisibility { get; set; }

        #region IUpdateResult Methods

        #region UpdateHelperPre_All()
        /// <summary>
        /// Unlike DataItemStubTemplate, whose update helpers return null, these throw. A subclass
        /// used where updates run must override all four.
        /// </summary>
        public virtual IUpdateResult UpdateHelperPre_All()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region UpdateHelperPre_This()
        public virtual IUpdateResult UpdateHelperPre_This()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region UpdateHelperPost_This()
        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region UpdateHelperPost_All()
        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }
        #endregion
        #endregion

        public virtual ITwoWayBindingEnumItem<eIN_TriggerMode> TriggerMode { get; set; }

        public virtual TwoWayBindingValue<bool> TriggerModeVisibility { get; set; }

        #endregion
        #region iDataItem Members

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        public virtual Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }

        public virtual bool AutoUpdate { get; set; }

        /// <summary>
        /// Items is settable here, whereas the Items in DataItemStubTemplate returns null on every
        /// read.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items { get; set; }

        public virtual string TableName { get; set; }

        public virtual int Index { get; set; }

        public virtual bool ToDelete { get; set; }

        /// <summary>
        /// Equals is not virtual, so a subclass can only hide it with new, and calls through
        /// iDataItem keep throwing.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        #region handler_ProjectDataItem_ValueChanged
        /// <summary>
        /// Method for handling "iProjectCore_DataItem_ValueChanged"-Events 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="tablename"></param>
        /// <param name="index"></param>
        /// <param name="columname"></param>
        /// <param name="value"></param>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }
        #endregion


        #endregion

        #region iBindItem Members

        /// <summary>
        /// These are field-like events, so subscribing and unsubscribing work even though most
        /// methods throw. Event_HasChanges is the one that IsEventHasChangesHandlerRegistered
        /// inspects.
        /// </summary>
        public event Action<object> Event_BindTableNameChanged;

        public event Action<object> Event_BindIndexChanged;

        public virtual int BindIndex { get; set; }

        public virtual string BindTableName { get; set; }

        /// <summary>
        /// Like the other non-virtual getters below, this throws and cannot be overridden, only
        /// hidden with new.
        /// </summary>
        public bool DeleteActivePort
        {
            get { throw new NotImplementedException(); }
        }

        public virtual ITwoWayBindingEnumItem<eIN_Voltage> InputVoltage { get; set; }

        public TwoWayBindingValue<string> OnFilterPopupText
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> ShowOnFilterToolTip
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> OffFilterPopupText
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> ShowOffFilterToolTip
        {
            get { throw new NotImplementedException(); }
        }


        public TwoWayBindingValue<string> OnFilterValueFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> OffFilterValueFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_ExternalTestMode> ExternalTestModeFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_TriggerMode> TriggerModeFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_Voltage> InputVoltageFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// InputVoltage and this flag store assigned values, while InputVoltageFromDataBase throws
        /// on every read.
        /// </summary>
        public virtual bool InputVoltageIsEnable { get; set; }

        public TwoWayBindingValue<bool> ExternalTestModeIsEnable
        {
            get { throw new NotImplementedException(); }
        }


        public TwoWayBindingValue<bool> TriggerModeIsEnable
        {
            get { throw new NotImplementedException(); }
        }


        public event EventHandler_iInput_HasChanges Event_HasChanges;

        public event EventHandler_iInput_FilterValuesChanged Event_FilterValuesChanged;

        public event Action<eIN_Voltage> Event_InputVoltageChanged;
        /// <summary>
        /// Restore, IsDisableAllowed and SetExternalTestModeChangeDependency are not virtual and
        /// throw, so no subclass can give them a body through this type.
        /// </summary>
        public void Restore()
        {
            throw new NotImplementedException();
        }

        public bool IsDisableAllowed()
        {
            throw new NotImplementedException();
        }

        public void SetExternalTestModeChangeDependency(IsExternalTestModeChangeAllowedDependency dep)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
