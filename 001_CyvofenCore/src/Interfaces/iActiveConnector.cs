/*
 * Contract of a connector placed on an active port, combining active texts, image, size, position,
 * binding, status and data roles. MyOwner leads back to its active port, Net holds a net number
 * that iProjectGetActiveConnector uses to find connectors and net sources, and source-flag changes
 * are announced through Event_SourceFlagChanged with a boolean. Most members are settable, while
 * IsFlag, Is_Source, the combination flags and HardwareType are read-only.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Core.Interfaces
{
    public interface iActiveConnector : iHasActiveTexts, iImageItem, iSizeItem, iPositionItem, iBindItem, iStatusItem, iDataItem
    {
        #region Events
        event Action<Boolean> Event_SourceFlagChanged;
        #endregion
        #region Methoden
        #endregion
        #region Attribute
        iActivePort MyOwner { get; }

        int Address { get; set; }

        int ConnectorLink { get; set; }

        Boolean ReRouteAtMove { get; set; }

        bool Connected { get; set; }

        BaseConnectorDataDirection Data_Direction { get; set; }

        /// <summary>
        /// A string, unlike the BaseConnectorDataType enum of iBaseConnector.
        /// </summary>
        String Data_Type { get; set; }

        Boolean ForceConnect { get; set; }

        Boolean Has_Source { get; set; }

        Boolean IsFlag { get; }

        Boolean SourceFlag { get; set; }

        bool NeedRouting { get; set; }

        string Id { get; set; }

        bool Inverted { get; set; }

        string Io_Lay_Id { get; set; }

        bool Is_Source { get; }

        bool IsCombinationConnector { get; }

        bool IsCombinationInstanzConnector { get; }

        int Net { get; set; }

        string Unit { get; set; }

        string Value { get; set; }

        ConnectorHardwareTyp HardwareType { get; }
        #endregion
    }
}
