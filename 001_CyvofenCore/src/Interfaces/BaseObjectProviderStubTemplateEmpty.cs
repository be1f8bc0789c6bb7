using System;


namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Empty Stub, delivers an Exception NotImplementedException on every call.
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public abstract class BaseObjectProviderStubTemplateEmpty : iBaseObjectProvider
    {
        #region Abstract Members
        /// <summary>
        /// Abstract. Every member throws NotImplementedException, unlike
        /// BaseObjectProviderStubTemplate, where Add and AllBaseObjects do nothing.
        /// </summary>
        public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

        public virtual void Add(iBaseObject newBaseObject)
        {
            throw new NotImplementedException();
        }

        public virtual iBaseObject[] AllBaseObjects
        {
            get { throw new NotImplementedException(); }
        }

        public virtual iBaseObject[] AllowedBaseObjects
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The private setter throws too. Only code inside this class can reach it.
        /// </summary>
        public virtual byte MaxSlaveCount
        {
            get { throw new NotImplementedException(); }
            private set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not virtual, so derived stubs cannot override it, and it always throws.
        /// </summary>
        public iBaseDeviceMaster CurrentMasterDevice
        {
            get { throw new NotImplementedException(); }
        }

        public virtual IBaseIdObject Find(string baseObjectID)
        {
            throw new NotImplementedException();
        }

        public virtual void NewMasterDeviceSet(int MasterDeviceUID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The parameter named moduleNumber has the type IBaseAppModule. Any override must keep
        /// this signature to satisfy iBaseObjectProvider.
        /// </summary>
        public virtual bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
        {
            throw new NotImplementedException();
        }

        public virtual bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
