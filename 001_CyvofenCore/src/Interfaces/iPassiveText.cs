/*
 * Passive text with binding, id and current and original text; it repeats the members of iBindItem
 * without extending it.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public interface iPassiveText:iDataItem
    {
        int BindIndex { get; set; }
        string BindTableName { get; set; }
        String ID { get; set; }
        String Text { get; set; }
        string Text_Original { get; set; }
    }
}
