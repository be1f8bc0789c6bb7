/*
 * Project item with a settable string id, status and data roles, and a base lookup.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public interface iId_Item : iStatusItem, iDataItem, iGetBase
    {
        String Id { get; set; }
    }
}
