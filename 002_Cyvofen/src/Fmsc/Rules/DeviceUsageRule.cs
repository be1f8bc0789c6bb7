/*
 * Plain settable rule record naming a master device UID, the allowed slave UIDs, blacklisted app
 * modules and a slave limit.
 */
using System.Xml.Serialization;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Rules
{
    public class DeviceUsageRule : IDeviceUsageRule
    {
        public int MasterDeviceUID { get; set; }

        public int[] AllowedSlaveDeviceUIDs { get; set; }

        public int[] AppModulesBlacklist { get; set; }

        public int MaxSlaves { get; set; }
    }
}
