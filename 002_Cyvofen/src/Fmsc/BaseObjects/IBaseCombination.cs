using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Base object of a combination (sub-project) in the catalogue, with its icon.
    /// </summary>
    public interface IBaseCombination : iBaseObject, IBaseIdObject, iBaseIcon
    {
    }
}
