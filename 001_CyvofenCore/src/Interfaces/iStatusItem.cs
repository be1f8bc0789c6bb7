/*
 * Item exposing its status and an EventStatusChanged event that passes an object.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Core.Interfaces
{
    public interface iStatusItem : iDataItem
    {
        event Action<Object> EventStatusChanged;
        iStatus Status { get; }
    }
}
