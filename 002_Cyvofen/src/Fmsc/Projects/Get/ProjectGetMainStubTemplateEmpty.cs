/*
 * Empty implementation of the main project accessor, in which every property throws
 * NotImplementedException when read. There is one property per group of project objects, such as
 * texts, ports, devices and device init data. Subclasses override only the accessors they provide,
 * so a caller who reaches an unsupported group gets that exception rather than null. All
 * properties except DeviceConfigData are virtual. The class is not abstract, so it can also be
 * created directly, as an accessor whose every group throws.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces;
using System;
using Cyvofen.Core.Graphic;
using System.Windows;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetMainStubTemplateEmpty : IProjectGetMain
    {
        /// <summary>
        /// Each getter throws on read; a subclass returns a real accessor by overriding it.
        /// </summary>
        public virtual iProjectGetProjectDataItem ProjectDataItem { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveCombinationInput PassiveCombinationInput { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveCombinationOutput PassiveCombinationOutput { get { throw new NotImplementedException(); } }

        public virtual iProjectGetActiveText ActiveText { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveText PassiveText { get { throw new NotImplementedException(); } }

        public virtual iProjectGetProjectObject ProjectObjectItem { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveFlag PassiveFlag { get { throw new NotImplementedException(); } }

        public virtual IProjectGetActiveNetSegment ActiveNetSegment { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveAppModule PassiveAppModul { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveDevice PassiveDevice { get { throw new NotImplementedException(); } }

        public virtual iProjectGetActiveConnector ActiveConnector { get { throw new NotImplementedException(); } }

        public virtual iProjectGetActivePort ActivePort { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassivePort PassivePort { get { throw new NotImplementedException(); } }

        public virtual iProjectGetPassiveCombinations PassiveCombination { get { throw new NotImplementedException(); } }

        public virtual iProjectGetBaseObject BaseObject { get { throw new NotImplementedException(); } }

        public virtual IProjectGetResources Resources { get { throw new NotImplementedException(); } }

        public virtual IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay { get { throw new NotImplementedException(); } }

        public virtual IProjectGetAppConfigItem AppConfigItem { get { throw new NotImplementedException(); } }

        public virtual iProjectGetDeviceInitDataInput DeviceInitDataInput { get { throw new NotImplementedException(); } }

        public virtual iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement { get { throw new NotImplementedException(); } }

        public virtual iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter { get { throw new NotImplementedException(); } }

        public virtual IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement { get { throw new NotImplementedException(); } }

        public virtual iProjectGetCombinationProject CombinationProject { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Not virtual: a subclass cannot override it, and any call through this class's type
        /// reaches this throwing getter.
        /// </summary>
        public IProjectGetDeviceConfigData DeviceConfigData { get { throw new NotImplementedException(); } }
    }
}
