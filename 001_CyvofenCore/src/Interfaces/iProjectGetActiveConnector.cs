/*
 * Queries over the active connectors of a project: all, by index, binding, binding plus connector
 * link, grid point, port, status or shared passive port. Net queries give the connectors of a net,
 * their count, the net source, a sub-net source and a combination connector. Further lists hold
 * unconnected connectors and those needing routing, and LastInTable returns the last entry.
 */
using Cyvofen.Core.Graphic;
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetActiveConnector
    {
        List<iActiveConnector> All();
        iActiveConnector AtGridPoint(GridPoint point);
        List<iActiveConnector> ByBinding(string bindTableName, int bindIndex);
        iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink);
        iActiveConnector ByIndex(int index);
        List<iActiveConnector> OfActivePort(iActivePort theport);
        List<iActiveConnector> OfActivePort(iActivePort theport, Boolean isSource);
        List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector);
        List<iActiveConnector> WithStatus(iStatus status);
        int CountWithNet(int net);
        List<iActiveConnector> WithNet(int net);
        iActiveConnector NetSource(int net);
        iActiveConnector SubNetSource(iActiveConnector actCon);
        List<iActiveConnector> AllNotConnected();
        List<iActiveConnector> AllNeedRouting();
        iActiveConnector LastInTable();
        int CountDeviceActiveConnectors { get; }
        iActiveConnector CombinationConnectorWithNet(int Net);
    }
}
