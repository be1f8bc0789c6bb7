/*
 * Implements IDeviceUsageRule with getters and setters that all throw NotImplementedException, so
 * any member used without an override fails at once. Three properties are virtual, and a derived
 * class can override them to supply fixed values. MaxSlaves is not virtual, so on this class
 * reading or writing it always throws.
 */
using System;

namespace Cyvofen.Fmsc.Rules
{
    public class DeviceUsageRuleStubTemplate : IDeviceUsageRule
    {
        public virtual int[] AppModulesBlacklist
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual int[] AllowedSlaveDeviceUIDs
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual int MasterDeviceUID
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        public int MaxSlaves
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
