// Test base class: implements iProjectGet with every member virtual and throwing, in the form of
// 001's *StubTemplateEmpty classes; a test stub derives from it and overrides only what it needs.
using System;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Abstract, so it cannot be created directly; a test subclass overrides only what it needs,
    /// and every other member throws. Events are declared and never raised.
    /// </summary>
    public abstract class ProjectGetStubTemplateEmpty : iProjectGet
    {
        #region Cyvofen.Fmsc.Projects.Get.iProjectGet Members
        /// <summary>
        /// These are the members listed under iProjectGet, all typed from the
        /// Cyvofen.Fmsc.Projects.Get namespace. Each getter throws NotImplementedException on every
        /// access. A test that reaches a member it did not override therefore fails at once, with
        /// this member's name on the stack.
        /// </summary>
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetProjectDataItem ProjectDataItem { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The global:: prefix makes each type name resolve from the root namespace, so a nested
        /// namespace or type of the same name cannot capture it.
        /// </summary>
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetPassiveCombinationInput PassiveCombinationInput { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetPassiveCombinationOutput PassiveCombinationOutput { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetActiveText ActiveText { get { throw new NotImplementedException(); } }
        /// <summary>
        /// A test that needs bound texts can override this to return a
        /// ProjectGetPassiveText_StubTemplate, whose ByBinding yields two texts for any item while
        /// its other lookups still throw.
        /// </summary>
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetPassiveText PassiveText { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The property is named ProjectObjectItem, but an override must return an
        /// iProjectGetProjectObject.
        /// </summary>
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetProjectObject ProjectObjectItem { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGetPassiveFlag PassiveFlag { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.Get.IProjectGetActiveNetSegment ActiveNetSegment { get { throw new NotImplementedException(); } }
        #endregion

        #region Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore Members
        /// <summary>
        /// These members come through IProjectGetCore and are typed from Cyvofen.Core.Interfaces.
        /// They throw the same way, so a stub must override each one its test touches.
        /// PassiveAppModul must be matched exactly as written when overriding.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Overriding this with a fake device getter lets a test supply devices without building a
        /// ProjectDataSet.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetPassiveDevice PassiveDevice { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetActiveConnector ActiveConnector { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetPassivePort PassivePort { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetPassiveCombinations PassiveCombination { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetBaseObject BaseObject { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IProjectGetResources Resources { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.IProjectGetAppConfigItem AppConfigItem { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The members are virtual, not abstract, so a subclass compiles without overriding any of
        /// them. A missing override shows only when a test calls that member.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement { get { throw new NotImplementedException(); } }
        #endregion
    }
}
