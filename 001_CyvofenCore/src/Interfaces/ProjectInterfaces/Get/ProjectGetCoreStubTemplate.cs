/*
 * Implements IProjectGetCore as a container of settable accessor objects. Thirteen auto-properties
 * each hold one query interface and stay null until assigned. Any implementation can be placed in
 * them, including subclasses of the accessor stubs above. PassiveCombination and DeviceConfigData
 * are getter-only and throw NotImplementedException, so code that reaches them through this core
 * fails.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Get {
    using System;
    
    using Cyvofen.Core.Interfaces;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class ProjectGetCoreStubTemplate : IProjectGetCore {
        
        #region iProjectGetCore Members

        public virtual iProjectGetPassiveAppModule PassiveAppModul {
            get;
            set;
        }

        public virtual iProjectGetPassiveDevice PassiveDevice {
            get;
            set;
        }

        /// <summary>
        /// Holds an iProjectGetActiveConnector such as a subclass of
        /// ProjectGetActiveConnenctorStubTemplateEmpty; reading it before assignment returns null
        /// rather than throwing.
        /// </summary>
        public virtual iProjectGetActiveConnector ActiveConnector {
            get;
            set;
        }

        public virtual iProjectGetActivePort ActivePort {
            get;
            set;
        }

        public virtual iProjectGetPassivePort PassivePort {
            get;
            set;
        }

        /// <summary>
        /// Any assigned iProjectGetBaseObject, for example a ProjectGetBaseObjectStubTemplateEmpty
        /// subclass, is returned as the same reference.
        /// </summary>
        public virtual iProjectGetBaseObject BaseObject {
            get;
            set;
        }

        public virtual IProjectGetResources Resources {
            get;
            set;
        }

        public virtual IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay {
            get;
            set;
        }

        public virtual IProjectGetAppConfigItem AppConfigItem {
            get;
            set;
        }

        public virtual iProjectGetDeviceInitDataInput DeviceInitDataInput {
            get;
            set;
        }

        public virtual iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement {
            get;
            set;
        }

        public virtual iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter {
            get;
            set;
        }

        public virtual IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement {
            get;
            set;
        }

        /// <summary>
        /// Unlike the auto-properties above, this has no setter and throws, so a subclass must
        /// override the getter to supply combination lookups.
        /// </summary>
        public virtual iProjectGetPassiveCombinations PassiveCombination {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Getter-only and throwing like PassiveCombination; overriding it is the only way for this
        /// core to serve device config data.
        /// </summary>
        public virtual IProjectGetDeviceConfigData DeviceConfigData {
            get { throw new System.NotImplementedException(); }
        }
        #endregion
    }
}
