/*
 * Gives a combination list as an ObservableCollection, which raises change notifications when
 * entries are added or removed even though the property itself is get-only.
 */
using System.Collections.ObjectModel;
namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    public interface IHaveCombinations
    {
        ObservableCollection<ICombinationCore> CombinationProjects{get;}
    }
}
