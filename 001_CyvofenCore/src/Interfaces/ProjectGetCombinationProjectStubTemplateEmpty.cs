namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class ProjectGetCombinationProjectStubTemplateEmpty : iProjectGetCombinationProject {
        
        #region iProjectGetCombinationProject Members

        /// <summary>
        /// All three members throw until they are overridden; a test overriding ByName should keep
        /// Contains consistent with it.
        /// </summary>
        public virtual ICombinationCore ByName(string name) {
            throw new System.NotImplementedException();
        }

        public virtual List<ICombinationCore> All() {
            throw new System.NotImplementedException();
        }

        public virtual bool Contains(string name) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
