/*
 * Two fixed direction values for a connector; iBaseConnector.DataDirection and
 * iActiveConnector.Data_Direction both use it.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum BaseConnectorDataDirection
    {
        Quelle = 0,
        Senke = 1
    }
}
