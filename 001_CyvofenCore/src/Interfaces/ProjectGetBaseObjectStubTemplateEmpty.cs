/*
 * Implements iProjectGetBaseObject with five virtual lookups, and each throws
 * NotImplementedException. The lookups work by id, by active port, by active-port index, by
 * project item, and by table name with index. A subclass overrides the lookups a test needs and
 * leaves the others failing on use. ById returns IBaseIdObject while the other four return
 * iBaseObject, so an override must keep the declared return type.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public class ProjectGetBaseObjectStubTemplateEmpty : iProjectGetBaseObject {
        
        #region iProjectGetBaseObject Members

        public virtual IBaseIdObject ById(string id) {
            throw new System.NotImplementedException();
        }


        public virtual iBaseObject FromActivePort(iActivePort aport) {
            throw new System.NotImplementedException();
        }


        public virtual iBaseObject FromActivePort_ByIndex(int index) {
            throw new System.NotImplementedException();
        }


        public virtual iBaseObject FromProjectObject(iId_Item pObjectitem) {
            throw new System.NotImplementedException();
        }


        public virtual iBaseObject FromTable(string TableName, int Index) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
