/*
 * Owner of a mutable list of active texts; iActiveText.MyOwner is typed as this interface.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iHasActiveTexts
    {
        System.Collections.Generic.List<iActiveText> ActiveTexts { get; }
    }
}
