/*
 * Provides the fast-switch-off lookups over a public in-memory list that callers fill, in place of
 * project table data. Each call scans the list in order with no locking.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate : iProjectGetDeviceInitDataFastSwitchOffElement
    {
        public List<iFastSwitchOffElement> _FastSwitchOffElementsList;

        public ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate()
        {
            _FastSwitchOffElementsList = new List<iFastSwitchOffElement>();
        }

        /// <summary>
        /// An element matches only when both its BindIndex and its BindTableName equal the
        /// arguments. The result is a new list holding the same element objects, and it is empty
        /// when none match.
        /// </summary>
        public List<iFastSwitchOffElement> ByBinding(string bindTableName, int bindIndex)
        {
            List<iFastSwitchOffElement> toBeReturned = new List<iFastSwitchOffElement>();
            foreach (iFastSwitchOffElement aFastSwitchOffElement in _FastSwitchOffElementsList)
            {
                if (aFastSwitchOffElement.BindIndex == bindIndex && aFastSwitchOffElement.BindTableName == bindTableName)
                {
                    toBeReturned.Add(aFastSwitchOffElement);
                }
            }
            return toBeReturned;
        }

        /// <summary>
        /// Returns the first element in list order with that Index, or null.
        /// </summary>
        public iFastSwitchOffElement ByIndex(int index)
        {
            foreach (iFastSwitchOffElement fastSwitchOffElement in _FastSwitchOffElementsList)
            {
                if (fastSwitchOffElement.Index == index)
                {
                    return fastSwitchOffElement;
                }
            }
            return null;
        }
    }
}
