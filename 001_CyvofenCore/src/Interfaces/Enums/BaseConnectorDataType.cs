/*
 * Connector data kinds with fixed values, exposed by iBaseConnector.DataType, while
 * iActiveConnector keeps its data type as a string.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum BaseConnectorDataType
    {
        Decimal = 0,
        Boolean = 1,
        SignedDecimal = 2,
        Message = 3,
    }
}
