/*
 * Queries over the active ports of a project by index, binding, device number, combination name
 * and status, plus a count. Grid tests return the port at a point, the bounds at a point as a WPF
 * Rect, bounds inside an area, and a list of ints for collisions with a given area.
 */
using Cyvofen.Core.Graphic;
using System;
using System.Collections.Generic;
using System.Windows;


namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetActivePort
    {
        List<iActivePort> All();
        List<int> IsCollisionWithActivePort(Rect area);
        iActivePort AtGridPoint(GridPoint point);
        List<iActivePort> ByBinding(String bindTableName, int bindIndex);
        iActivePort ByIndex(int index);
        List<iActivePort> ByDeviceNumber(int deviceNumber);
        List<iActivePort> OfCombinationProject(string combinationName);
        List<iActivePort> WithStatus(iStatus status);
        List<iActivePort> OfAppModulesAndCombinations();
        /// <summary>
        /// Two overloads for the same test: a GridPoint or separate x and y.
        /// </summary>
        Rect BoundsAtGridPoint(GridPoint testPoint);
        Rect BoundsAtGridPoint(int x, int y);
        int Count();
        Rect[] BoundsInArea(Rect targetArea);
    }
}
