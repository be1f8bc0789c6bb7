/*
 * Serves encoder-counter lookups from an in-memory list rather than from project data. Callers
 * fill the public _InputsList, and each lookup scans it in list order with no locking. Both
 * ByBinding overloads filter on the same pair of binding values, and ByIndex returns a single
 * entry.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataEncoderCounterStubTemplate : iProjectGetDeviceInitDataEncoderCounter
    {
        /// <summary>
        /// Created by the constructor, so it is non-null unless a caller reassigns it; the lookups
        /// read it directly without copying it.
        /// </summary>
        public List<iEncoderCounter> _InputsList;

        public ProjectGetDeviceInitDataEncoderCounterStubTemplate()
        {
            _InputsList = new List<iEncoderCounter>();
        }

        /// <summary>
        /// A counter matches only when its BindIndex equals the device's Index and its
        /// BindTableName equals the device's TableName. For example, a device with TableName "A"
        /// and Index 3 picks up only counters bound to "A" and 3.
        /// </summary>
        public virtual List<iEncoderCounter> ByBinding(iPassiveDevice myDevice)
        {
            List<iEncoderCounter> toBeReturned = new List<iEncoderCounter>();
            foreach (iEncoderCounter encoderCounter in _InputsList)
            {
                if (encoderCounter.BindIndex == myDevice.Index && encoderCounter.BindTableName == myDevice.TableName)
                {
                    toBeReturned.Add(encoderCounter);
                }
            }
            // An empty list, not null, when nothing matches.
            return toBeReturned;
        }

        public virtual List<iEncoderCounter> ByBinding(string bindTableName, int bindIndex)
        {
            List<iEncoderCounter> toBeReturned = new List<iEncoderCounter>();
            foreach (iEncoderCounter encoderCounter in _InputsList)
            {
                if (encoderCounter.BindIndex == bindIndex && encoderCounter.BindTableName == bindTableName)
                {
                    toBeReturned.Add(encoderCounter);
                }
            }
            return toBeReturned;
        }

        /// <summary>
        /// When several counters share an index, the first one in list order wins; returns null
        /// when none has it.
        /// </summary>
        public iEncoderCounter ByIndex(int index)
        {
            foreach (iEncoderCounter encoderCounter in _InputsList)
            {
                if (encoderCounter.Index == index)
                {
                    return encoderCounter;
                }
            }
            return null;
        }
    }
}
