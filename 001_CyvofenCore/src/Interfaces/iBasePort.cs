/*
 * Library definition of a port: category, connectors and texts, grid bounds and size, the images
 * to draw, and read-only flags for enabling, visibility and multiple active use.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces.Enums;
using System;
using System.Windows;

namespace Cyvofen.Core.Interfaces
{
    public interface iBasePort : IBaseIdObject, iBaseIcon
    {
        String Category { get; }

        bool Enable { get; }

        bool Multiple_Active { get; }

        iBaseConnector[] Connectors { get; }

        iBaseText[] Texts { get; }

        GridRect Bounds { get; }
        GridSize Size { get; }
        BasePortImages Images { get; }
        bool Visible { get; }
    }
}
