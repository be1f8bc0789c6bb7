/*
 * Provides an IProjectGetResources implementation in which every member is virtual and throws
 * NotImplementedException. A test double can derive from it and override only the lookups a test
 * uses, and any other call fails at once.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Core.Interfaces
{
    public class ProjectGetResourcesStubTemplateEmpty :IProjectGetResources
    {

        #region Interface IProjectGetResources
        /// <summary>
        /// All is a property, so just reading it throws unless a subclass overrides it, and that
        /// includes reading it in a debugger watch.
        /// </summary>
        public virtual IResourceItem[] All
        {
            get { throw new NotImplementedException(); }
        }

        public virtual IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
        {
            throw new NotImplementedException();
        }

        public virtual IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
        {
            throw new NotImplementedException();
        }
        
        public virtual IResourceItem ByIndex(int Index)
        {
            throw new NotImplementedException();
        }

        public virtual IResourceItem[] AllGlobalOfCombination(string combinationName)
        {
            throw new NotImplementedException();
        }

        public virtual int CountOfType(Cyvofen.Core.Interfaces.Enums.ResourceType resType)
        {
            throw new NotImplementedException();
        }

       #endregion Interface IProjectGetResources
    }
}
