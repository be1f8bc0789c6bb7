/*
 * Two processing kinds a base connector reports through ProcessType, numbered implicitly as 0 and
 * 1.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum BaseConnectorProcessType
    {
        Normal,
        Reset
    }
}
