/*
 * Hardware kinds of a connector, numbered implicitly from 0, exposed by both base and active
 * connectors.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum ConnectorHardwareTyp
    {
        NO_HARDWARE,
        A_HARDWARE,
        B_HARDWARE,
        NEED_HARDWARE,
        HARDWARE_OUT,
        HARDWARE_SAFETY_OUT
    }
}
