/*
 * Provides two empty base classes for the project lookup interfaces: one for passive combinations
 * and one for passive ports. Every query in them throws NotImplementedException until a subclass
 * overrides it. Because each method is virtual, a derived class can implement only the lookups it
 * needs and leave the rest throwing.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Lookups that can match several combinations return a list, while ByIndex and OfActivePort
    /// each return a single combination.
    /// </summary>
    public class ProjectGetPassiveCombinationsStubTemplateEmpty : iProjectGetPassiveCombinations
    {
        #region iProjectGetCombinations Members

        public virtual List<IPassiveCombination> All()
        {
            throw new NotImplementedException();
        }

        public virtual IPassiveCombination ByIndex(int index)
        {
            throw new NotImplementedException();
        }

        public virtual List<IPassiveCombination> ById(string id)
        {
            throw new NotImplementedException();
        }

        public virtual List<IPassiveCombination> ByName(string name)
        {
            throw new NotImplementedException();
        }

        public virtual List<IPassiveCombination> WithStatus(iStatus status)
        {
            throw new NotImplementedException();
        }

        public virtual IPassiveCombination OfActivePort(int index)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// Passive ports follow the same pattern: ByIndex and OfNetSource return one port, and the
    /// other lookups return lists.
    /// </summary>
    public class ProjectGetPassivePortStubTemplateEmpty : iProjectGetPassivePort
    {


        #region iProjectGetPassivePort Members

        public virtual List<iPassivePort> All()
        {
            throw new NotImplementedException();
        }

        public virtual List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
        {
            throw new NotImplementedException();
        }

        public virtual iPassivePort ByIndex(int index)
        {
            throw new NotImplementedException();
        }

        public virtual List<iPassivePort> OfAppModulesAndCombinations()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Needs both the index of an active port and the id of one of its connectors to return a
        /// single port.
        /// </summary>
        public virtual iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
        {
            throw new NotImplementedException();
        }

        public virtual List<iPassivePort> WithStatus(iStatus status)
        {
            throw new NotImplementedException();
        }

        #endregion
    }


}
