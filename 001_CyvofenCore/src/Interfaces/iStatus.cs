/*
 * Set of display status flags, normal, select, highlight and connection allowed or not allowed,
 * with change tracking through HasChanges and ClearChangedFlags. Merge combines it with an older
 * status, Contains tests it against another, and two methods give the status as strings.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public interface iStatus
    {
        void ClearChangedFlags();
        Boolean Contains(iStatus status);
        string GetActualStatusString();
        Boolean HasChanges { get; }
        void Merge(iStatus oldStatus);
        string NewStatusString { get; }
        Boolean Status_ConnectionAllowed { get; set; }
        Boolean Status_ConnectionNotAllowed { get; set; }
        Boolean Status_Highlight { get; set; }
        Boolean Status_Normal { get; set; }
        Boolean Status_Select { get; set; }
    }
}
