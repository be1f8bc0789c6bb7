/*
 * Read-only library definition of a connector: direction, data type, position, texts, hardware
 * type, pairing and processing kind, plus its call data.
 */
using Cyvofen.Core.Interfaces.Enums;
using System;

namespace Cyvofen.Core.Interfaces
{
    public interface iBaseConnector : IBaseIdObject, iBaseCallData
    {
        BaseConnectorDataDirection DataDirection { get; }
        BaseConnectorDataType DataType { get; }
        Boolean ForceConnect { get; }
        iBasePosition Position { get; }
        iBaseText[] Texte { get; }
        ConnectorHardwareTyp HardwareType { get; }
        string Pairing { get; }
        /// <summary>
        /// Nullable, so a connector may declare no default value.
        /// </summary>
        uint? DefaultValue { get; }
        BaseConnectorProcessType ProcessType { get; }
    }
}
