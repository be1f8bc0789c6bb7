/*
 * Implements IProjectGetCore with getter-only properties that each throw NotImplementedException.
 * No accessor object can be obtained from an unmodified instance. A subclass overrides the getters
 * for the accessors its caller asks for and returns its own objects. Any accessor it leaves alone
 * fails on first read.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Get {
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class ProjectGetCore_StubTemplateEmpty : IProjectGetCore {
        
        #region IProjectGetCore Members

        /// <summary>
        /// There is no setter, so a subclass returning a fixed accessor must keep it in its own
        /// field and return it from this overridden getter.
        /// </summary>
        public virtual iProjectGetPassiveAppModule PassiveAppModul {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetPassiveDevice PassiveDevice {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetActiveConnector ActiveConnector {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetActivePort ActivePort {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetPassivePort PassivePort {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetPassiveCombinations PassiveCombination {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetBaseObject BaseObject {
            get { throw new System.NotImplementedException(); }
        }

        public virtual IProjectGetResources Resources {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// This is the one property here that is not virtual, so a subclass cannot override it.
        /// Code reaching it through IProjectGetCore hits this throw unless the subclass lists
        /// IProjectGetCore again in its own base list.
        /// </summary>
        public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay {
            get { throw new System.NotImplementedException(); }
        }
        /// <summary>
        /// Offers combination-project lookups by name, list and contains; it throws until a
        /// subclass returns an iProjectGetCombinationProject of its own.
        /// </summary>
        public virtual iProjectGetCombinationProject CombinationProject {
            get { throw new System.NotImplementedException(); }
        }

        public virtual IProjectGetAppConfigItem AppConfigItem {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetDeviceInitDataInput DeviceInitDataInput {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter {
            get { throw new System.NotImplementedException(); }
        }

        public virtual IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Throws like every getter above it; a subclass that returns nothing here still fails for
        /// any caller reading device config data.
        /// </summary>
        public virtual IProjectGetDeviceConfigData DeviceConfigData {
            get { throw new System.NotImplementedException(); }
        }
        #endregion
    }
}
