
/*
 * Gathers the project's read access into one contract. Each property returns a separate getter
 * object for one kind of project data: ports, devices, combinations, base objects, resources,
 * device init and config data, and app config items. Callers reach all of them through a single
 * reference.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Get
{
    /// <summary>
    /// Every member is a get-only property, so the implementer decides how each getter object is
    /// created and whether calls share it.
    /// </summary>
    public interface IProjectGetCore
    {
        iProjectGetPassiveAppModule PassiveAppModul { get; }
        iProjectGetPassiveDevice PassiveDevice { get; }
        iProjectGetActiveConnector ActiveConnector { get; }
        iProjectGetActivePort ActivePort { get; }
        iProjectGetPassivePort PassivePort { get; }
        iProjectGetPassiveCombinations PassiveCombination { get; }
        iProjectGetBaseObject BaseObject { get; }
        IProjectGetResources Resources { get; }
        IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay { get; }
        IProjectGetDeviceConfigData DeviceConfigData { get; }
        IProjectGetAppConfigItem AppConfigItem { get; }
        iProjectGetDeviceInitDataInput DeviceInitDataInput { get; }
        iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement { get; }
        iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter { get; }
        IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement { get; }
    }
}
