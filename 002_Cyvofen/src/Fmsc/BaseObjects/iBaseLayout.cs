/*
 * Declares layout lookups: pens chosen by a status, optionally scaled by a ratio against a base
 * size, and colors, images, grid sizes, ratios and styles fetched by a layout id and an item id.
 * Some of these lookups also take a status string. iBaseLayoutProperty pairs a name with a target.
 */
using System.Windows.Media;

using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects
{
    public interface iBaseLayout : iBaseObject, IBaseIdObject
    {
        Pen Pen(BaseLayout.PenNoRatioStatus status);
        Pen PenWithRatio(BaseLayout.PenWithRatioStatus status, double baseSize);
        Color GetColor(string layoutId, string colorId);
        Color GetColor(string layoutId, string colorId, string status);
        iBaseImage GetImage(string layoutId, string imageId);
        GridSize GetGridSize(string layoutId, string gridSizeId);
        double GetRatio(string layoutId, string ratioId);
        double GetRatio(string layoutId, string ratioId, string status);
        string GetStyle(string layoutId, string styleId);
        string GetStyle(string layoutId, string styleId, string status);
    }

    public interface iBaseLayoutProperty
    {
        string Name { get; }
        string Target { get; }
    }
}
