/*
 * Provides an abstract base for iProjectGetActiveConnector in which every lookup method and the
 * CountDeviceActiveConnectors property throws NotImplementedException. All members are virtual and
 * none is abstract. A test subclass therefore overrides only the queries its scenario calls, such
 * as ByIndex or WithNet. Any other query stops with an exception naming the member that was
 * missed. The class keeps no connector data, so every override must supply its own.
 */
namespace Cyvofen.Core.Interfaces {
    using System;
    using System.Collections.Generic;
    
    using Cyvofen.Core.Graphic;
    
    
    /// <summary>
    /// Template zur schnellen Erstellung einer neuen Klasse. zudem ist diese klasse zu testzwecken hilfreich
    /// </summary>
    public abstract class ProjectGetActiveConnenctorStubTemplateEmpty :iProjectGetActiveConnector  {
        
        #region iListGetActiveConnector Members

        public virtual List<iActiveConnector> All() {
            throw new System.NotImplementedException();
        }

        public virtual iActiveConnector AtGridPoint(GridPoint point) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// ByBinding returns a list for a table name and index, while ByBindingAndConnectorLink
        /// below returns a single connector; the two are separate overrides and neither uses the
        /// other here.
        /// </summary>
        public virtual List<iActiveConnector> ByBinding(string bindTableName, int bindIndex) {
            throw new System.NotImplementedException();
        }

        public virtual iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink) {
            throw new System.NotImplementedException();
        }

        public virtual iActiveConnector ByIndex(int index) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The two OfActivePort overloads are overridden separately: overriding the one-argument
        /// form leaves the form taking isSource throwing, and a call picks its overload by argument
        /// count.
        /// </summary>
        public virtual List<iActiveConnector> OfActivePort(iActivePort theport) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> WithStatus(iStatus status) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// CountWithNet is separate from WithNet, so overriding only WithNet leaves CountWithNet
        /// throwing. A subclass whose count should match the list length has to override both.
        /// </summary>
        public virtual int CountWithNet(int net) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> WithNet(int net) {
            throw new System.NotImplementedException();
        }

        public virtual iActiveConnector NetSource(int net) {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> AllNotConnected() {
            throw new System.NotImplementedException();
        }

        public virtual List<iActiveConnector> AllNeedRouting() {
            throw new System.NotImplementedException();
        }

        public virtual iActiveConnector LastInTable() {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A getter-only property rather than a method, so a subclass overrides it with a get
        /// accessor that computes or returns its own count.
        /// </summary>
        public virtual int CountDeviceActiveConnectors {
            get { throw new System.NotImplementedException(); }
        }

        public virtual iActiveConnector CombinationConnectorWithNet(int Net) {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// SubNetSource takes a connector while NetSource above takes a net number; overriding one
        /// does not supply the other.
        /// </summary>
        public virtual iActiveConnector SubNetSource(iActiveConnector actCon) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
