/*
 * One resource of a master device: its kind and quantity.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Core.Interfaces
{
    public interface iBaseResources : IBaseIdObject
    {
        int Quantity { get; }
        ResourceType Type { get; }
    }
}
