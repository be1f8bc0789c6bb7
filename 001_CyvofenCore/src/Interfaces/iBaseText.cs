/*
 * Library text definition with alignment, position, layout, show trigger and ids for color, ratio
 * and style; iActiveText carries editable counterparts of several of these fields.
 */
using System;
using System.Windows;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    public interface iBaseText : IBaseIdObject
    {
        TextAlignment Alignment { get; }
        Boolean IsActive { get; }
        Boolean FixPosition { get; }
        iBasePosition Position { get; }
        Boolean ReadOnly { get; }
        String ShowTrigger { get; }
        String Text { get; }
        String Layout { get; }
        string ColorId { get; }
        string RatioId { get; }
        string StyleId { get; }
    }
}
