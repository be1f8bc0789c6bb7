/*
 * Serves input lookups from a public list that callers fill, scanning it in order without touching
 * project data or locks.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataInputStubTemplate : iProjectGetDeviceInitDataInput
    {
        public List<iInput> _InputsList;

        public ProjectGetDeviceInitDataInputStubTemplate()
        {
            _InputsList = new List<iInput>();
        }

        /// <summary>
        /// Compares each input's BindIndex with the device's Index and its BindTableName with the
        /// device's TableName. This gives the same result as the string overload called with those
        /// two values.
        /// </summary>
        public virtual List<iInput> ByBinding(iPassiveDevice myDevice)
        {
            List<iInput> toBeReturned = new List<iInput>();
            foreach (iInput input in _InputsList)
            {
                if (input.BindIndex == myDevice.Index && input.BindTableName == myDevice.TableName)
                {
                    toBeReturned.Add(input);
                }
            }
            return toBeReturned;
        }
        public virtual List<iInput> ByBinding(string bindTableName, int bindIndex)
        {
            List<iInput> toBeReturned = new List<iInput>();
            foreach (iInput input in _InputsList)
            {
                if (input.BindIndex == bindIndex && input.BindTableName == bindTableName)
                {
                    toBeReturned.Add(input);
                }
            }
            return toBeReturned;
        }

        /// <summary>
        /// Not virtual, unlike the two ByBinding methods; returns the first input in list order
        /// with that Index, or null.
        /// </summary>
        public iInput ByIndex(int index)
        {
            foreach (iInput input in _InputsList)
            {
                if (input.Index == index)
                {
                    return input;
                }
            }
            return null;
        }
    }
}
