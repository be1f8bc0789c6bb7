/*
 * Answers the same output coupling queries from a public list that callers fill, with no dataset
 * and no locking.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataOutputCouplingElementStubTemplate : IProjectGetDeviceInitDataOutputCouplingElement
    {
        #region ... Properties ...

        /// <summary>
        /// The constructor creates this public list empty; ByBinding and ByIndex only read it, so
        /// it holds whatever callers add.
        /// </summary>
        public List<IOutputCouplingElement> _OutputCouplingElementsList;

        #endregion ... Properties ...

        
        #region ... Constructor ...

        public ProjectGetDeviceInitDataOutputCouplingElementStubTemplate()
        {
            this._OutputCouplingElementsList = new List<IOutputCouplingElement>();
        }

        #endregion


        #region ... Methods ...

        /// <summary>
        /// Returns a new list of every element whose BindIndex and BindTableName both match, empty
        /// when none do.
        /// </summary>
        public List<IOutputCouplingElement> ByBinding(string bindTableName, int bindIndex)
        {
            var lInitDataOutputCouplingElements = new List<IOutputCouplingElement>();
            foreach (IOutputCouplingElement initDataOutputCouplingElement in _OutputCouplingElementsList)
            {
                if (initDataOutputCouplingElement.BindIndex == bindIndex && initDataOutputCouplingElement.BindTableName == bindTableName)
                {
                    lInitDataOutputCouplingElements.Add(initDataOutputCouplingElement);
                }
            }

            return lInitDataOutputCouplingElements;
        }

        /// <summary>
        /// Returns the first element with the given Index, or null.
        /// </summary>
        public IOutputCouplingElement ByIndex(int index)
        {
            foreach (IOutputCouplingElement initDataOutputCouplingElement in this._OutputCouplingElementsList)
            {
                if (initDataOutputCouplingElement.Index == index)
                {
                    return initDataOutputCouplingElement;
                }
            }

            return null;
        }

        #endregion ... Methods ...

    }
}
