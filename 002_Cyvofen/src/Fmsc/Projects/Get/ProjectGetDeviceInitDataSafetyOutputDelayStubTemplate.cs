/*
 * Answers the safety output delay binding query from a public list that callers fill, without a
 * dataset or locks.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate : IProjectGetDeviceInitDataSafetyOutputDelay
    {
        #region ... Properties ...

        /// <summary>
        /// The constructor creates this public list empty, and ByBinding only reads it.
        /// </summary>
        public List<IOutputOffDelayInternalError> _SafetyOutputDelayList;

        #endregion ... Properties ...

        
        #region ... Constructors ...

        public ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate()
        {
            this._SafetyOutputDelayList = new List<IOutputOffDelayInternalError>();
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        /// <summary>
        /// Returns the first element whose BindIndex and BindTableName both match, otherwise null.
        /// </summary>
        public IOutputOffDelayInternalError ByBinding(string bindTableName, int bindIndex)
        {
            foreach (IOutputOffDelayInternalError initDataSafetyOutputDelay in this._SafetyOutputDelayList)
            {
                if (initDataSafetyOutputDelay.BindIndex == bindIndex && initDataSafetyOutputDelay.BindTableName == bindTableName)
                {
                    return initDataSafetyOutputDelay;
                }
            }

            return null;
        }

        #endregion ... Methods ...
    }
}
