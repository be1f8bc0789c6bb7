/*
 * Gathers the routing, net-analysis and text-rendering members of the project. Net connectivity is
 * traced by a recursive flood fill over grid points, and IsNewNetRequired uses it to test whether
 * a segment joins two branching parts of its net. The NewRoute overloads pair connectors of a net
 * by nearest Manhattan distance and queue each pair on a lazily created _Router, which StartRouter
 * later starts. Reorganization results remap connector links and resource addresses. Passive and
 * active texts are re-rendered while their table is locked, and active texts can be formatted on
 * several threads through _ParallelRender.
 */
using System.Collections.Generic;
using System.Data;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project : iProject
    {
        #region iProject implementation

        #region Obsolete
        /// <summary>
        /// Builds a Status with only Status_Highlight set and uses it as a filter. Each active text
        /// and net segment that matches gets Status_Normal set, and each kind is written back with
        /// one batched Update call.
        /// </summary>
        public virtual void CancelAllHighlight()
        {
            var status = new Status();
            status.Status_Highlight = true;

            var texts = this.Get.ActiveText.WithStatus(status);
            foreach (var txt in texts)
            {
                txt.Status.Status_Normal = true;
            }
            Update(texts.ToArray());

            var segments = this.Get.ActiveNetSegment.WithStatus(status);
            foreach (var seg in segments)
            {
                seg.Status.Status_Normal = true;
            }
            Update(segments.ToArray());
        }

        #region IsNewNetRequired
        /// <summary>
        /// Depth-first flood fill outward from search. Connectors and segments that are reached are
        /// moved from allConnectors/allSegments into the found lists. Because consumed items are
        /// gone, nothing is visited twice, and the recursion ends even when segments form a loop.
        /// Returns true if any visited point has more than one segment touching it. hasSource is
        /// set if any connector reached is a source.
        /// </summary>
        private bool searchForSubnets(out bool hasSource, Cyvofen.Core.Graphic.GridPoint search,
            List<Cyvofen.Core.Interfaces.iActiveConnector> foundConnectors, List<Data.Active.IActiveNetSegment> foundSegments,
            List<Cyvofen.Core.Interfaces.iActiveConnector> allConnectors, List<Data.Active.IActiveNetSegment> allSegments)
        {
            var foundInvalidNetChange = false;
            hasSource = false;
            Cyvofen.Core.Interfaces.iActiveConnector foundConnectorAtGridPoint = null;
            // Only the first connector at the point is taken. The break stops the scan there.
            foreach (var ac in allConnectors)
            {
                if (ac.Position == search)
                {
                    foundConnectorAtGridPoint = ac;

                    if (foundConnectorAtGridPoint.Is_Source)
                    {
                        hasSource = true;
                    }
                    break;
                }
            }
            if (foundConnectorAtGridPoint != null)
            {
                foundConnectors.Add(foundConnectorAtGridPoint);
                // Removing the connector keeps later recursive calls or flag jumps from reaching
                // it again.
                allConnectors.Remove(foundConnectorAtGridPoint);
            }

            var foundSegmentsAtGridPoint = new List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment>();
            foreach (var seg in allSegments)
            {
                var startPoint = seg.Position;
                // A segment's far end is its position plus width and height. For example, X=2,
                // Y=5, Width=3, Height=0 gives an end point of (5,5).
                var endPoint = new Cyvofen.Core.Graphic.GridPoint(seg.X + seg.Width, seg.Y + seg.Height);
                if (startPoint == search || endPoint == search)
                {
                    foundSegmentsAtGridPoint.Add(seg);
                    foundSegments.Add(seg);
                }
            }

            var isFlag = foundConnectorAtGridPoint != null && foundConnectorAtGridPoint.IsFlag;
            // A point with no remaining segments and no flag connector ends this branch.
            if (foundSegmentsAtGridPoint.Count > 0 || isFlag)
            {
                // Two or more segments meeting here make the point a junction, such as a T, and
                // that is reported as an invalid net change.
                if (foundSegmentsAtGridPoint.Count > 1)
                {
                    foundInvalidNetChange = true;
                }

                // All segments at this point are removed before any recursion, so a branch cannot
                // step back over a sibling segment through this shared point.
                foreach (var seg in foundSegmentsAtGridPoint)
                {
                    allSegments.Remove(seg);
                }

                foreach (var seg in foundSegmentsAtGridPoint)
                {
                    var startPoint = seg.Position;
                    var endPoint = new Cyvofen.Core.Graphic.GridPoint(seg.X + seg.Width, seg.Y + seg.Height);
                    // The walk goes on from the end of the segment that was not the search point.
                    var newSearchPoint = (startPoint == search ? endPoint : startPoint);

                    bool innerFoundInvalidNetChange, innerHasSource;
                    innerFoundInvalidNetChange = searchForSubnets(out innerHasSource, newSearchPoint, foundConnectors, foundSegments, allConnectors, allSegments);

                    if (innerFoundInvalidNetChange)
                    {
                        foundInvalidNetChange = true;
                    }
                    if (innerHasSource)
                    {
                        hasSource = true;
                    }
                }

                if (isFlag)
                {
                    // A flag continues the net at every other connector on the same passive port,
                    // so the search jumps to each of their positions.
                    var linkedConnectors = this.Get.ActiveConnector.WithSamePassivePort(foundConnectorAtGridPoint);
                    linkedConnectors.Remove(foundConnectorAtGridPoint);
                    foreach (var linkedConnector in linkedConnectors)
                    {
                        bool linkedHasSource;
                        if (searchForSubnets(out linkedHasSource, linkedConnector.Position, foundConnectors, foundSegments, allConnectors, allSegments))
                        {
                            foundInvalidNetChange = true;
                        }
                        if (linkedHasSource)
                        {
                            hasSource = true;
                        }
                    }
                }
            }
            return foundInvalidNetChange;
        }

        /// <summary>
        /// Searches the rest of toTest's net from its start point and then from its end point. Both
        /// searches share the same queue lists, so anything reached from the start is not reported
        /// again from the end. Returns true only when both searches meet a junction. The out lists
        /// hold what each side reached, and the HasSource flags tell whether each side reached a
        /// source connector.
        /// </summary>
        public bool IsNewNetRequired(Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment toTest, out List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInStartPointCollection,
            out List<Data.Active.IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInEndPointCollection,
            out List<Data.Active.IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource)
        {
            var isNewNetRequired = false;

            var queueOfSegments = this.Get.ActiveNetSegment.OfNet(toTest.Net);
            // toTest is removed so that neither search crosses the tested segment over to its
            // other end.
            queueOfSegments.Remove(toTest);
            var queueOfConnectors = this.Get.ActiveConnector.WithNet(toTest.Net);

            var foundConnectors = new List<Cyvofen.Core.Interfaces.iActiveConnector>();
            var foundSegments = new List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment>();
            var invalidNetChange = searchForSubnets(out startPointCollectionHasSource, toTest.Position, foundConnectors, foundSegments,
                queueOfConnectors, queueOfSegments);

            var foundConnectors2 = new List<Cyvofen.Core.Interfaces.iActiveConnector>();
            var foundSegments2 = new List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment>();
            // The end point is computed the same way as in searchForSubnets.
            var invalidNetChange2 = searchForSubnets(out endPointCollectionHasSource,
                new Cyvofen.Core.Graphic.GridPoint(toTest.X + toTest.Width, toTest.Y + toTest.Height), foundConnectors2,
                foundSegments2, queueOfConnectors, queueOfSegments);

            if (invalidNetChange)
            {
                if (invalidNetChange2)
                {
                    isNewNetRequired = true;
                }
            }

            connectorsInStartPointCollection = foundConnectors;
            segmentsInStartPointCollection = foundSegments;
            connectorsInEndPointCollection = foundConnectors2;
            segmentsInEndPointCollection = foundSegments2;
            return isNewNetRequired;
        }
        #endregion

        #region CalculateCallNumber
        /// <summary>
        /// Hands this project to the Sort of _CallPosition.
        /// </summary>
        public void SortCallPositions()
        {
            _CallPosition.Sort(this);
        }
        #endregion

        #region NewRoute(s)
        /// <summary>
        /// Plans start/end connector pairs for every connector of targetNet that needs routing,
        /// then queues each pair through the point-to-point overload. Connected subnets without a
        /// flag first get their nearest pending flag. Each pending non-flag connector then links,
        /// in this order of preference, to the nearest pending flag, to the nearest processed
        /// connector, or to the nearest other pending connector. Every distance is Manhattan
        /// distance.
        /// </summary>
        public void NewRoute(int targetNet)
        {
            List<Cyvofen.Core.Interfaces.iActiveConnector> allConnectors;
            List<Cyvofen.Core.Interfaces.iActiveConnector[]> foundConnectors;
            allConnectors = Get.ActiveConnector.WithNet(targetNet);
            foundConnectors = new List<Cyvofen.Core.Interfaces.iActiveConnector[]>();
            if (allConnectors == null || allConnectors.Count < 2)
            {
                throw new System.NotImplementedException();
            }

            // A connector that does not need routing and is not connected falls into none of these
            // three lists.
            List<Cyvofen.Core.Interfaces.iActiveConnector> pendingConnectors = allConnectors.FindAll(ac => (ac.NeedRouting == true && ac.IsFlag == false));
            List<Cyvofen.Core.Interfaces.iActiveConnector> pendingFlags = allConnectors.FindAll(ac => (ac.NeedRouting == true && ac.IsFlag == true));
            List<Cyvofen.Core.Interfaces.iActiveConnector> processedConnectors = allConnectors.FindAll(ac => (ac.NeedRouting == false && ac.Connected == true));

            if (pendingFlags.Count != 0)
            {
                List<Cyvofen.Core.Interfaces.iActiveConnector[]> subNets = new List<Cyvofen.Core.Interfaces.iActiveConnector[]>();
                List<Cyvofen.Core.Interfaces.iActiveConnector> alreadyInSubnet = new List<Cyvofen.Core.Interfaces.iActiveConnector>();

                #region search subnets forFlags
                // Groups the already connected connectors into subnets, one per connected set of
                // segments.
                foreach (var ac in processedConnectors)
                {
                    if (alreadyInSubnet.Contains(ac) == false)
                    {
                        var hasFlag = false;

                        var tempSubNet = new List<Cyvofen.Core.Interfaces.iActiveConnector>();
                        // A connected connector is expected to have at least one segment at its
                        // position. The first of these is used to expand to the whole subnet.
                        var segments = this.Get.ActiveNetSegment.OfSubnet(this.Get.ActiveNetSegment.AtGridPoint(ac.Position)[0]);
                        foreach (var seg in segments)
                        {
                            // Only fixed segments contribute connectors. A connector is looked up
                            // at the segment's start first and at its end if none is found there.
                            if (seg.Fix == true)
                            {
                                var ac_2 = this.Get.ActiveConnector.AtGridPoint(seg.Position);
                                if (ac_2 == null)
                                {
                                    ac_2 = this.Get.ActiveConnector.AtGridPoint(new Cyvofen.Core.Graphic.GridPoint(seg.X + seg.Width, seg.Y + seg.Height));
                                }
                                if (ac_2 == null)
                                {
                                    continue;
                                }
                                tempSubNet.Add(ac_2);
                                if (ac_2.IsFlag == true)
                                {
                                    hasFlag = true;
                                }
                            }
                        }
                        // Marking every member keeps the same subnet from being rebuilt starting
                        // from another of its connectors.
                        alreadyInSubnet.AddRange(tempSubNet);
                        // A subnet that already contains a flag gets no further flag.
                        if (hasFlag == false)
                        {
                            subNets.Add(tempSubNet.ToArray());
                        }
                    }
                }
                #endregion

                foreach (var subNet in subNets)
                {
                    // -1 means no candidate has been found yet.
                    var delta = -1;
                    Cyvofen.Core.Interfaces.iActiveConnector sourceAC = null, targetAC = null;
                    foreach (var ac_net in subNet)
                    {
                        foreach (var ac_flag in pendingFlags)
                        {
                            // Manhattan distance. A flag at (2,3) and a connector at (7,1) give 5
                            // + 2 = 7.
                            var tmpDelta = System.Math.Max(ac_flag.Position.X, ac_net.Position.X) - System.Math.Min(ac_flag.Position.X, ac_net.Position.X) +
                                System.Math.Max(ac_flag.Position.Y, ac_net.Position.Y) - System.Math.Min(ac_flag.Position.Y, ac_net.Position.Y);

                            // The strict comparison keeps the first pair found when two distances
                            // tie.
                            if (tmpDelta < delta || delta == -1)
                            {
                                delta = tmpDelta;
                                sourceAC = ac_flag;
                                targetAC = ac_net;
                            }
                        }
                    }
                    // sourceAC stays null when every pending flag has already been used by an
                    // earlier subnet, or when the subnet is empty.
                    if (sourceAC == null)
                    {
                        continue;
                    }
                    foundConnectors.Add(new Cyvofen.Core.Interfaces.iActiveConnector[] { sourceAC, targetAC });
                    // Each pending flag is paired at most once.
                    pendingFlags.Remove(sourceAC);
                    // The net is recorded once in possibleSourceFlagChange if the chosen flag is a
                    // source flag.
                    if (sourceAC.SourceFlag && !possibleSourceFlagChange.Contains(targetNet))
                        possibleSourceFlagChange.Add(targetNet);

                    // The subnet and its flag become processed, so pending connectors later in
                    // this method can attach to them.
                    processedConnectors.AddRange(subNet);
                    processedConnectors.Add(sourceAC);
                }
            }
            #region search for "standard" routes
            foreach (var pendingConnector in pendingConnectors)
            {
                // Connectors already paired, or already part of a processed subnet, are skipped.
                if (processedConnectors.Contains(pendingConnector) == false)
                {
                    #region 1st: try to connect with flags neighbors
                    var delta = -1;
                    Cyvofen.Core.Interfaces.iActiveConnector sourceAC = null, targetAC = null;
                    foreach (var ac in pendingFlags)
                    {
                        var tmpDelta = System.Math.Max(ac.Position.X, pendingConnector.Position.X) - System.Math.Min(ac.Position.X, pendingConnector.Position.X) +
                            System.Math.Max(ac.Position.Y, pendingConnector.Position.Y) - System.Math.Min(ac.Position.Y, pendingConnector.Position.Y);

                        if (tmpDelta < delta || delta == -1)
                        {
                            delta = tmpDelta;
                            sourceAC = ac;
                            targetAC = pendingConnector;
                        }
                    }
                    // delta is still -1 only when no pending flag is left.
                    if (delta != -1)
                    {
                        foundConnectors.Add(new Cyvofen.Core.Interfaces.iActiveConnector[] { sourceAC, targetAC });
                        pendingFlags.Remove(sourceAC);
                        if (sourceAC.SourceFlag && !possibleSourceFlagChange.Contains(targetNet))
                            possibleSourceFlagChange.Add(targetNet);

                        // Both ends now count as processed, so later connectors can attach to
                        // either one.
                        processedConnectors.Add(sourceAC);
                        processedConnectors.Add(targetAC);
                    }
                    #endregion 1st
                    else
                    {
                        #region 2nd: try to connect with connected net
                        // Attaches to the nearest connector that is already processed. That
                        // connector is the source and the pending one is the target.
                        foreach (var ac in processedConnectors)
                        {
                            var tmpDelta = System.Math.Max(ac.Position.X, pendingConnector.Position.X) -
                                System.Math.Min(ac.Position.X, pendingConnector.Position.X) +
                                System.Math.Max(ac.Position.Y, pendingConnector.Position.Y) -
                                System.Math.Min(ac.Position.Y, pendingConnector.Position.Y);

                            if (tmpDelta < delta || delta == -1)
                            {
                                delta = tmpDelta;
                                sourceAC = ac;
                                targetAC = pendingConnector;
                            }
                        }
                        if (delta != -1)
                        {
                            foundConnectors.Add(new Cyvofen.Core.Interfaces.iActiveConnector[] { sourceAC, targetAC });
                            processedConnectors.Add(targetAC);
                        }
                        #endregion 2nd
                        else
                        {
                            #region 3rd: no other connector/flag free
                            // Last resort: the nearest other pending connector, which may already
                            // have been processed earlier in this loop. The Contains checks below
                            // keep processedConnectors free of duplicates.
                            foreach (var ac in pendingConnectors)
                            {
                                if (pendingConnector.Equals(ac) == false)
                                {
                                    var tmpDelta = System.Math.Max(ac.Position.X, pendingConnector.Position.X) - 
                                        System.Math.Min(ac.Position.X, pendingConnector.Position.X) + 
                                        System.Math.Max(ac.Position.Y, pendingConnector.Position.Y) - 
                                        System.Math.Min(ac.Position.Y, pendingConnector.Position.Y);

                                    if (tmpDelta < delta || delta == -1)
                                    {
                                        delta = tmpDelta;
                                        sourceAC = ac;
                                        targetAC = pendingConnector;
                                    }
                                }
                            }
                            if (delta != -1)
                            {
                                foundConnectors.Add(new Cyvofen.Core.Interfaces.iActiveConnector[] { sourceAC, targetAC });

                                if (processedConnectors.Contains(sourceAC) == false)
                                {
                                    processedConnectors.Add(sourceAC);
                                }
                                if (processedConnectors.Contains(targetAC) == false)
                                {
                                    processedConnectors.Add(targetAC);
                                }
                            }
                            else
                            {
                                // Reached, for example, when the net's only pending connector has
                                // no flags and no processed connectors to link to.
                                throw new System.InvalidOperationException("No route found");
                            }
                            #endregion 3rd
                        }
                    }
                }
            }
            #endregion

            // Pairs are queued in the order found. Element 0 is the route's source and element 1
            // its target.
            foreach (var start_end in foundConnectors)
            {
                this.NewRoute(start_end[0].Position, targetNet, start_end[1].Position, targetNet);
            }
        }

        /// <summary>
        /// Finds the connector of targetNet nearest to sourcePoint by Manhattan distance, ignoring
        /// any connector placed exactly at sourcePoint, and queues a route to it. When two
        /// distances tie, the first connector in the list wins.
        /// </summary>
        public void NewRoute(Cyvofen.Core.Graphic.GridPoint sourcePoint, int sourceNet, int targetNet) // Autoroute
        {
            List<Cyvofen.Core.Interfaces.iActiveConnector> allConnectors;
            Cyvofen.Core.Graphic.GridPoint gridPointOfConnector = new Cyvofen.Core.Graphic.GridPoint();
            int delta = -1;
            bool validCoordinatesFound = false;
            allConnectors = Get.ActiveConnector.WithNet(targetNet);
            if (allConnectors == null || allConnectors.Count == 0)
            {
                throw new System.NotImplementedException();
            }

            for (int i = 0; i < allConnectors.Count; i++)
            {
                if (sourcePoint != allConnectors[i].Position)
                {
                    var tmpDelta = System.Math.Max(sourcePoint.X, allConnectors[i].X) - System.Math.Min(sourcePoint.X, allConnectors[i].X) + System.Math.Max(sourcePoint.Y, allConnectors[i].Y) - System.Math.Min(sourcePoint.Y, allConnectors[i].Y);
                    if (tmpDelta < delta || delta == -1)
                    {
                        validCoordinatesFound = true;
                        delta = tmpDelta;
                        gridPointOfConnector = allConnectors[i].Position;
                    }
                }
            }
            // Happens when every connector of the net sits at sourcePoint.
            if (!validCoordinatesFound)
            {
                throw new System.NotImplementedException();
            }

            this.NewRoute(sourcePoint, sourceNet, gridPointOfConnector, targetNet);
        }

		/// <summary>
		/// Queues one route on the shared router without starting it. StartRouter has to be called
		/// for queued routes to run.
		/// </summary>
		public void NewRoute(Cyvofen.Core.Graphic.GridPoint sourcePoint, int sourceNet, Cyvofen.Core.Graphic.GridPoint targetPoint, int targetNet)
        {
            #region router
			if (_Router == null)
            {
                // The router is created only once, so its finish handlers are subscribed only
                // once. It captures the calling thread's SynchronizationContext, which is null
                // when that thread has none.
                _Router = new Router(this, System.Threading.SynchronizationContext.Current);
                _Router.EventFinished += handler_Router_Finished;
                _Router.EventLastFinished += handler_Router_AllFinished;
            }
			#endregion

			RouterRunning = true;
            _Router.AddRoute("", sourcePoint, sourceNet, targetPoint, targetNet, Router.RoutingOrientation.NotSet, true);
        }
        #endregion

        /// <summary>
        /// Does nothing until a NewRoute call has created the router.
        /// </summary>
        public void StartRouter()
        {
            if (_Router != null)
            {
                _Router.StartNextRouter();
            }
        }

        #region ResourceMapping
        /// <summary>
        /// Forwards the index-to-mapping assignment to the project's resource store.
        /// </summary>
        public void SetResourceMapping(int Index, int Mapping)
        {
            _ProjectResources.SetResourceMapping(Index, Mapping);
        }
        #endregion

        #region DatasetAccess
        /// <summary>
        /// Opens a debug window over the whole project dataset, with the name of the dataset's
        /// first table passed to it.
        /// </summary>
        public virtual void ShowDebugTable(string tableName)
        {
            var window = new Cyvofen.Core.DebugViews.DebugProjectTablesWindow(_pProjectDataSet, _pProjectDataSet.Tables[0].TableName);
            window.Show();
        }
        #endregion

        #region ReoDataSetWithCombinationHandler
        /// <summary>
        /// Rewrites each connector's ConnectorLink from OLD_INDEX to NEW_INDEX using the remap
        /// rows. A link of -1 is left as it is. The break applies only the first matching row, so a
        /// NEW_INDEX that equals a later OLD_INDEX is not remapped twice. Changed connectors are
        /// written back in one Update, and none is issued if nothing changed.
        /// </summary>
        private void updateConnectorLinksFromReo(System.Data.DataTable passivePortsReo)
        {
            var itemsForUpdate = new System.Collections.Generic.List<Cyvofen.Core.Interfaces.iDataItem>();
            var list = Get.ActiveConnector.All();
            foreach (var connector in list)
            {
                if (connector.ConnectorLink != -1)
                {
                    foreach (System.Data.DataRow row in passivePortsReo.Rows)
                    {
                        // The casts require both index columns to hold boxed ints. DBNull or any
                        // other type throws InvalidCastException.
                        if (connector.ConnectorLink == (int)row["OLD_INDEX"])
                        {
                            connector.ConnectorLink = (int)row["NEW_INDEX"];
                            itemsForUpdate.Add(connector);
                            break;
                        }
                    }
                }
            }
            if (itemsForUpdate.Count != 0)
            {
                this.Update(itemsForUpdate.ToArray());
            }
        }

        /// <summary>
        /// Applies a reorganization result to this project. The project must implement IMainCore. A
        /// passive-port remap table present in the result updates connector links. A resource remap
        /// table updates the ADDRESS of resource rows bound to the first active port of the
        /// combination project named after the sender.
        /// </summary>
        private void reoDataSetWithCombinationResult(object sender, System.Data.DataSet results)
        {
            if (this is Cyvofen.Core.Interfaces.ProjectInterfaces.IMainCore == false)
            {
                throw new System.NotImplementedException("Hauptprojekt erwartet");
            }
            if (results.Tables.Contains(Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name))
            {
                updateConnectorLinksFromReo(results.Tables[Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name]);
            }
            if (results.Tables.Contains(Data.Items.ResourceItem.Table_Name))
            {
                // When sender is not a Project, resource addresses are left unchanged.
                var project = sender as Project;
                if (project != null)
                {
                    var listPassivePort = Get.ActivePort.OfCombinationProject(project.Name);
                    if (listPassivePort != null && listPassivePort.Count != 0)
                    {
                        var resourceList = Get.Resources.ByBindingAndType(listPassivePort[0].TableName, listPassivePort[0].Index, Core.Interfaces.Enums.ResourceType.Memory);
                        // Selects the resource rows whose binding table and index match that first
                        // port.
                        var foundRows = _pProjectDataSet.Resources.Where(resource => listPassivePort[0].TableName == resource.BIND_TABLE_NAME && listPassivePort[0].Index == resource.BIND_INDEX);
                        foreach (var row in foundRows)
                        {
                            // Only the first matching remap row is applied, so an address is not
                            // remapped twice when a NEW_INDEX equals a later OLD_INDEX.
                            foreach (System.Data.DataRow resourceRow in results.Tables[Data.Items.ResourceItem.Table_Name].Rows)
                            {
                                if (row.ADDRESS == (int)resourceRow["OLD_INDEX"])
                                {
                                    row.ADDRESS = (int)resourceRow["NEW_INDEX"];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
		}
		#endregion
		#region Rendertext
		/// <summary>
		/// Re-renders TEXT from TEXT_ORIGINAL. It writes the result and raises a value-changed
		/// event only when TEXT was DBNull or the rendered string differs. The DBNull check comes
		/// first, so the || skips reading the typed TEXT property on a null value, which a typed
		/// dataset would reject with an exception.
		/// </summary>
		protected void renderPassiveText(ProjectDataSet.PassiveTextsRow passiveText)
		{
			if (passiveText != null)
			{
				var renderedText = this.renderString(passiveText.TEXT_ORIGINAL, passiveText);
				if (passiveText[Data.Passive.PassiveText.ColumnName_TEXT] is System.DBNull || renderedText.Equals(passiveText.TEXT) == false)
				{
					passiveText.TEXT = renderedText;
					OnEventValueChanged(this, passiveText.Table.TableName, passiveText.INDEX, Data.Passive.PassiveText.ColumnName_TEXT, passiveText.TEXT);
				}
			}
		}

		/// <summary>
		/// The table lock is held for the whole loop and is released in finally even if rendering
		/// throws.
		/// </summary>
		private void renderAllPassiveTexts()
		{
			Cyvofen.Fmsc.Projects.Get.ProjectGet.GetLock(_pProjectDataSet.PassiveTexts);
			try
			{
				foreach (var passiveText in _pProjectDataSet.PassiveTexts)
				{
					this.renderPassiveText(passiveText);
				}
			}
			finally
			{
				Cyvofen.Fmsc.Projects.Get.ProjectGet.ReleaseLock(_pProjectDataSet.PassiveTexts);
			}
		}

		/// <summary>
		/// When SHOW_TRIGGER_ORIGINAL is set, SHOW_TRIGGER is recomputed from it first. A hidden
		/// text keeps its previous TEXT and formatting. A visible text without an ID gets standard
		/// formatting using its layout. With an ID, it is formatted against its base text, either
		/// immediately or, while _ParallelRender exists, deferred as a job keyed by INDEX.
		/// </summary>
		protected void renderActiveText(ProjectDataSet.ActiveTextsRow activeText)
		{
			if (activeText != null)
			{
				if (activeText.IsSHOW_TRIGGER_ORIGINALNull() == false)
				{
					activeText.SHOW_TRIGGER = this.getTriggerFromString(activeText.SHOW_TRIGGER_ORIGINAL, activeText);
				}
				if (activeText.SHOW_TRIGGER == true)
				{
					var renderedText = this.renderString(activeText.TEXT_ORIGINAL, activeText);
					if (activeText.TEXT != renderedText)
					{
						activeText.TEXT = renderedText;
					}
					var currentStatus = new Cyvofen.Fmsc.Status(activeText);
                    // The current alignment is read before FORMATTED_TEXT is replaced, so it
                    // carries over to the new formatting.
                    var textAlign = activeText.FORMATTED_TEXT.TextAlignment;

					if (string.IsNullOrEmpty(activeText.ID))
					{
						activeText.FORMATTED_TEXT = this.GenerateStandardText(activeText.TEXT, currentStatus, activeText.LAYOUT, textAlign);
					}
					else
					{
						var baseText = this.BaseObjectProvider.Find(activeText.ID) as Cyvofen.Core.Interfaces.iBaseText;
						if (this._ParallelRender == null)
						{
							activeText.FORMATTED_TEXT = this.GenerateFormattedText(activeText.TEXT, currentStatus, baseText, textAlign);
						}
						else
						{
							this._ParallelRender.AddText(new ActiveTextRenderData() {
								SourceIndex = activeText.INDEX,
								BaseText = baseText,
								CurrentStatus = currentStatus,
								SourceText = activeText.TEXT,
								TextAlign = textAlign
                            });
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Renders every active text, or only those with placeholders. With more than one
		/// processor, _ParallelRender is created before the loop so that renderActiveText queues
		/// the jobs. Those jobs are then formatted in parallel, and the results are copied back to
		/// the rows on this thread. With a single processor, _ParallelRender is left as it was.
		/// </summary>
		private void renderAllActiveTexts(bool onlyWithPlaceHolder)
		{
			Cyvofen.Fmsc.Projects.Get.ProjectGet.GetLock(_pProjectDataSet.ActiveTexts);
			try
			{
				var parallelRenderingActive = false;
				if(System.Environment.ProcessorCount > 1)
				{
					this._ParallelRender = new ParallelTextRender();
					parallelRenderingActive = true;
				}
				foreach (var activeText in _pProjectDataSet.ActiveTexts)
				{
					// Nur Bedingte Texte dürfen nach Änderung von Variablen angepasst werden. Alle anderen Texte ändern sich NICHT.
                    var relevantForRender = (onlyWithPlaceHolder == false || activeText.CONTAINS_PLACEHOLDER == true);
					if (relevantForRender == true)
                    {
						this.renderActiveText(activeText);
					}
				}
				if (parallelRenderingActive == true)
				{	
					// GenerateFormattedText runs on several threads at once here. Only the item
					// objects are written, not any DataRow.
					System.Threading.Tasks.Parallel.ForEach(_ParallelRender.AllJobs, job => {
						foreach (var item in job.Texts)
						{
							item.TextOutput = this.GenerateFormattedText(item.SourceText, item.CurrentStatus, item.BaseText, item.TextAlign);
						}
					});
					foreach (var job in _ParallelRender.AllJobs)
					{
						foreach (var item in job.Texts)
						{
							// Rows are found by the primary key stored as SourceIndex, and
							// FORMATTED_TEXT is written sequentially after the parallel step has
							// finished.
							var sourceTxt = _pProjectDataSet.ActiveTexts.Rows.Find(item.SourceIndex) as ProjectDataSet.ActiveTextsRow;
							sourceTxt.FORMATTED_TEXT = item.TextOutput;
						}
					}
					// Clearing the field sends later single-text renders back to immediate
					// formatting.
					this._ParallelRender = null;
				}
			}
			finally
			{
				Cyvofen.Fmsc.Projects.Get.ProjectGet.ReleaseLock(_pProjectDataSet.ActiveTexts);
			}
		}
        #endregion
        #endregion
        #endregion
    }
}
