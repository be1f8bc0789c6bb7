using System;


namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Dieses Template dient dazu eine Klasse zu schaffen welche sich wie ein STab verhält, jedoch bei 
    /// einem Zugriff auf eine Funktion welche nicht Implementiert ist eine NotImplementedException wirft.
    /// Als benutzer können sie beim anlegen dieser Klasse alle Felder unter dem Punkt Abstract Members
    /// durch einhaben leeren und return statements ersezen.
    /// </summary>
    public abstract class BaseObjectProviderStubTemplate :  iBaseObjectProvider
    {

        #region Abstract Members

        /// <summary>
        /// Abstract. Add and AllBaseObjects do nothing, while the other members throw. Nothing in
        /// this class raises the event.
        /// </summary>
        public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

        public virtual void Add(iBaseObject newBaseObject)
        {
            return;
        }

        /// <summary>
        /// The setter is private and nothing here calls it, so the value stays at the byte default
        /// of 0.
        /// </summary>
        public byte MaxSlaveCount
        {
            get;
            private set;
        }

        /// <summary>
        /// The setter discards the value and the getter always returns null.
        /// </summary>
        public virtual iBaseObject[] AllBaseObjects
        {
            get
            {
                return null;
            }
            set
            {
                return;
            }
        }

        public virtual iBaseObject[] AllowedBaseObjects
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not virtual, so derived stubs cannot override it, and reading it always throws.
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
        /// Not virtual, unlike its neighbours, so it cannot be overridden and always throws.
        /// </summary>
        public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
        {
            throw new NotImplementedException();
        }

        public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
