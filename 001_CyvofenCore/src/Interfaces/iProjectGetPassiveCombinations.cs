/*
 * Queries passive combinations; ById and ByName return lists, allowing several matches, while
 * ByIndex and OfActivePort return a single combination.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetPassiveCombinations
    {
        List<IPassiveCombination> All();
        IPassiveCombination ByIndex(int index);
        List<IPassiveCombination> ById(string id);
        List<IPassiveCombination> ByName(string name);
        List<IPassiveCombination> WithStatus(iStatus status);
        IPassiveCombination OfActivePort(int index);
    }
}
