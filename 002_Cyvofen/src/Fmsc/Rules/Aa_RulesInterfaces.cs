using System;

namespace Cyvofen.Fmsc.Rules
{
    /// <summary>
    /// General rules for the given device type.
    /// <para>
    /// In this interface the device type has to be identified before any additional rule can be applied.
    /// </para>
    /// </summary>
    internal interface IDeviceUsageRule
    {
        /// <summary>
        /// Gets or Sets the DeviceUID of the device.
        /// </summary>
        int MasterDeviceUID { get; set; }


        /// <summary>
        /// Gets or Sets the list of allowed slave DeviceUIDs
        /// <para>If no slaves are allowed, the corresponding DeviceUID needs to be included . </para>
        /// <para>In this case all additionalModulesOrLibraries are also obsolete. Also  'MaxSlaves == null' should be used for this case.</para>
        /// </summary>
        int[] AllowedSlaveDeviceUIDs { get; set; }


        /// <summary>
        /// Gets or Sets the list of blacklisted App Modules.
        /// <para>Obsolete if 'MaxSlaves == null'</para>
        /// </summary>
        int[] AppModulesBlacklist { get; set; }


        /// <summary>
        /// Gets or Sets the maximum number of permitted slaves for the device.
        /// </summary>
        /// <remarks>
        /// 1. If 'MaxSlares == null', the corresponding device can <b>NOT</b> act as a master for any other device.<br />
        /// 2. DeviceUID needs to be included in 'PermittedSlares[]' in this case, because it's probably the final application.<br />
        /// 3. In this case all additionalModulesOrLibraries are obsolete as well.
        /// </remarks>
        int MaxSlaves { get; set; }
    }


    /// <summary>
    /// Interface for rule enforcement
    /// </summary>
    public interface IRulesCollection
    {
        /// <summary>
        /// Gets or Sets the rules for the master device.
        /// </summary>
        DeviceUsageRule[] DeviceRules { get; set; }


        /// <summary>
        /// Gets or Sets the XML definition of the different types of App Modules combined with blacklisting information.
        /// </summary>
        ModuleCategory[] AppModuleCategories { get; set; }
    }
}
