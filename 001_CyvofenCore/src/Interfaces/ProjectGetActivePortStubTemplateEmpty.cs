/*
 * Provides an abstract base for iProjectGetActivePort in which each query throws
 * NotImplementedException. Most members are virtual, but Count and BoundsInArea are not. A
 * subclass cannot override those two, and a call on them reaches these throwing bodies unless a
 * subclass hides them with new and is called through its own type.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    using System.Windows;

    using Cyvofen.Core.Graphic;
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public abstract class ProjectGetActivePortStubTemplateEmpty: iProjectGetActivePort {
        
        #region iListGetEquipmentExchange Members

        public virtual List<iActivePort> All() {
            throw new System.NotImplementedException();
        }

        public virtual iActivePort AtGridPoint(GridPoint point) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActivePort> ByBinding(string bindTableName, int bindIndex) {
            throw new System.NotImplementedException();
        }

        public virtual iActivePort ByIndex(int index) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns a list for a device number, so one device can map to several active ports; an
        /// override returns its own list.
        /// </summary>
        public virtual List<iActivePort> ByDeviceNumber(int deviceNumber) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActivePort> OfCombinationProject(string combinationName) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActivePort> WithStatus(iStatus status) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActivePort> OfAppModulesAndCombinations() {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// BoundsAtGridPoint has a GridPoint form and an x, y form; neither calls the other here,
        /// so each must be overridden on its own.
        /// </summary>
        public virtual Rect BoundsAtGridPoint(GridPoint testPoint) {
            throw new System.NotImplementedException();
        }

        public virtual Rect BoundsAtGridPoint(int x, int y) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Count is not virtual, so it throws on every subclass that does not hide it with new.
        /// </summary>
        public int Count() {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns a list of int for a Rect area, which is distinct from BoundsInArea below; the
        /// two are overridden independently.
        /// </summary>
        public virtual List<int> IsCollisionWithActivePort(Rect area) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// BoundsInArea is not virtual either, so like Count it cannot be overridden and throws
        /// unless hidden.
        /// </summary>
        public Rect[] BoundsInArea(Rect targetArea) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
