/*
 * Contract of a port placed on the canvas, sharing the role interfaces of iActiveConnector. Owner
 * leads to the passive port it belongs to, ActiveConnectors is a mutable list of its connectors,
 * and its bounds are kept as four separate integers. Settable flags mark rerouting, image rebuild,
 * completed requirements and app configuration, and debug state, with an overlay image for the app
 * configuration view.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iActivePort : iHasActiveTexts, iImageItem, iSizeItem, iPositionItem, iBindItem, iStatusItem, iDataItem
    {
        #region Events
        #endregion
        #region Methoden
        #endregion
        #region Attribute
        iPassivePort Owner { get; }
        bool ReRouteAtMove { get; set; }
        bool NeedsImageRebuild { get; set; }
        int Bounds_Height { get; set; }
        List<iActiveConnector> ActiveConnectors { get; }
        int Bounds_Width { get; set; }
        int Bounds_X { get; set; }
        int Bounds_Y { get; set; }
        bool RequirementsCompleted { get; set; }
        bool AppConfigCompleted { get; set; }
        bool DebugActive { get; set; }
        String Id { get; }
        bool IsCombination { get; }
        bool ChangeOnlyOwnStatus { get; set; }
        #endregion
        #region GUIView-Attribute
        iBaseImage OverlayAppConfig { get; set; }
        #endregion
    }
}
