/*
 * Serves passive combination queries from a public list that callers fill. Only ByIndex and ByName
 * search that list; ById, WithStatus and OfActivePort ignore both their arguments and the list.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    using Cyvofen.Fmsc.Projects.Data.Passive;

    public class ProjectGetPassiveCombinationStubTemplate : iProjectGetPassiveCombinations
    {
        #region ... Properties ...

        /// <summary>
        /// The field initialiser creates this list empty.
        /// </summary>
        public List<IPassiveCombination> _PassiveCombinations = new List<IPassiveCombination>();

        #endregion ... Properties ...


        #region ... Methods ...

        /// <summary>
        /// Returns the list itself, not a copy, so changes made to the result change what later
        /// queries see.
        /// </summary>
        public List<IPassiveCombination> All()
        {
            return this._PassiveCombinations;
        }

        public IPassiveCombination ByIndex(int index)
        {
            foreach (IPassiveCombination lPassiveCombination in this._PassiveCombinations)
            {
                if (lPassiveCombination.Index == index)
                {
                    return lPassiveCombination;
                }
            }

            return null;
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public List<IPassiveCombination> ById(string id)
        {
            return new List<IPassiveCombination>();
        }

        public List<IPassiveCombination> ByName(string name)
        {
            List<IPassiveCombination> lIPassiveCombinations = new List<IPassiveCombination>();

            foreach (IPassiveCombination lPassiveCombination in this._PassiveCombinations)
            {
                if (lPassiveCombination.Name == name)
                {
                    lIPassiveCombinations.Add(lPassiveCombination);
                }
            }

            return lIPassiveCombinations;
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public IPassiveCombination OfActivePort(int index)
        {
            return null;
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public List<IPassiveCombination> WithStatus(iStatus status)
        {
            return new List<IPassiveCombination>();
        }

        #endregion ... Methods ...


    }
}
