/*
 * Port of a passive item: an id item owns it, and it holds texts with lookup by id and a list of
 * active ports, whose Owner is typed as this interface. Name, name extension, unit and a double
 * factor are settable, as are the enable and own-status flags.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iPassivePort : iBindItem, iStatusItem, iDataItem
    {
        iId_Item Owner { get; }
        List<iPassiveText> Texts { get; }
        iPassiveText FindText(string id);

        List<iActivePort> ActivePorts { get; }
        bool Enable { get; set; }
        bool IsMultipleActiveAllowed { get; }
        string Name { get; set; }
        string Id { get; }
        string NameExtension { get; set; }
        string Unit { get; set; }
        double Factor { get; set; }
        bool ChangeOnlyOwnStatus { get; set; }

    }
}
