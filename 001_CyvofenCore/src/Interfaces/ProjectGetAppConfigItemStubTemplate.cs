namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class ProjectGetAppConfigItemStubTemplate : IProjectGetAppConfigItem {
        
        #region IListGetEquipmentExchange Members

        /// <summary>
        /// All is not virtual, so subclasses cannot override it; it always throws on this type.
        /// </summary>
        public List<IAppConfigItem> All() {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Both active-port lookups throw until a subclass overrides them.
        /// </summary>
        public virtual IAppConfigItem[] OfActivePort(iActivePort activePort) {
            throw new System.NotImplementedException();
        }

        public virtual IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address) {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
