/*
 * Lets the user drag one non-fixed straight net segment across the grid at right angles to its own
 * direction. It previews the shifted line with two connecting stubs and, on release, reroutes the
 * new geometry and rebuilds the net's segments. MoveStart records the segment, its normalised end
 * points and the perpendicular neighbours at each end. Move then steps one grid unit at a time
 * toward the mouse and caches one MoveData per position, where testNewPosition sets the collision
 * colour and whether stepping may go further. The three preview lines sit in the project's
 * NoRouteList from the first real Move until MoveEnd or MoveCancel. MoveEnd adds one route per
 * preview line of non-zero length to a Router, and router_EventFinished, once every route has
 * reported, either splits, creates, deletes and merges segments or restores the original segment
 * when a route came back empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;

namespace Cyvofen.Fmsc.Projects
{
	/// <summary>
	/// An instance handles one move at a time: MoveStart overwrites the cache, the preview lines
	/// and the original position left from any earlier move.
	/// </summary>
	public class ConnectionLineMover
	{
		/// <summary>
		/// Direction of travel, not of the line: a segment with Width 0 (running along Y) moves
		/// Horizontal, every other segment moves Vertical.
		/// </summary>
		private enum MoveDirection
		{
			Horizontal,
			Vertical
		}

		/// <summary>
		/// Enthält alle Leitungen
		/// Info:
		/// (int)     X/Y Wert der Leitung, bei horizontalem Verschieben dient er als Index key
		/// (MoveData)Verschiebedaten
		/// </summary>
		private Dictionary<int, MoveData> _MoveData;
		/// <summary>
		/// Liste mit Verbindungspunkten
		/// </summary>
		private List<GridPoint> _AllGridPoints;
		/// <summary>
		/// Anzahl gestarteter Routenrechner
		/// </summary>
		private int _RouterStarted;
		/// <summary>
		/// Anzahl fertig gestellter Routenrechner
		/// </summary>
		private int _RouterFinished;
		/// <summary>
		/// Anzahl gefundener Routen
		/// </summary>
		private int _RoutesFound;
		/// <summary>
		/// Zu verschiebende Leitung
		/// </summary>
		private IActiveNetSegment _MovingSegment;
		/// <summary>
		/// Leitung, deren Verschiebung gestartet wurde
		/// </summary>
		private ConnectionWithoutRoute _OriginalPosition;

		/// <summary>
		/// Red marks a position that touches another net, a port or a connector. MoveEnd only
		/// commits when the moving line's pen has the brush of _PenAllowed, so the two pens must
		/// keep distinct brushes.
		/// </summary>
		private readonly Pen _PenCollision = new Pen(Brushes.Red, 4);
		private readonly Pen _PenAllowed = new Pen(Brushes.Green, 2);

		/// <summary>
		/// Leitung, die verschoben wird
		/// </summary>
		private ConnectionWithoutRoute _LineMoving;

		/// <summary>
		/// Leitung: Start-->Start der verschobenen Leitung, ending-->Start, ähnlich wie _LineMoving ist diese Lsinie kein Objekt mehr aus der DataList, sondern wird nur vom linemover benutzt
		/// </summary>
		private ConnectionWithoutRoute _LineNeighbourStart;
		/// <summary>
		/// Leitung: Start-->Ende der verschobenen Leitung, ending-->Ende, ähnlich wie _linemoving ist diese Linie kein objekt mehr aus der Datalist, sondern wird nur vom linemover benutzt
		/// </summary>
		private ConnectionWithoutRoute _LineNeighbourEnd;
		/// <summary>
		/// Horizontale (0) oder vertikale (1) Verschiebung
		/// </summary>
		private MoveDirection _MoveDirection;
		/// <summary>
		/// Letzte Mausposition
		/// </summary>
		private GridPoint _LastMousePosition;
		/// <summary>
		/// Supplies every lookup of segments, ports and connectors at a grid point, the NoRouteList
		/// that shows the preview, and Update, which applies changes.
		/// </summary>
		private readonly iProject _Project;
		/// <summary>
		/// Drunter laufende Bewegung
		/// </summary>
		private bool _IsMoving;
		/// <summary>
		/// Set by the first Move call that actually changes position, not by MoveStart; cleared by
		/// MoveEnd and MoveCancel.
		/// </summary>
		public bool IsMoving { get { return _IsMoving; } }
		/// <summary>
		/// Verschieben zugelassen?
		/// </summary>
		private bool _MoveAllowed;
		/// <summary>
		/// False after MoveStart on a fixed segment and after MoveCancel. While false, Move does
		/// nothing but raise the repaint event, and MoveEnd skips logging, routing and preview
		/// removal.
		/// </summary>
		public bool MoveAllowed { get { return _MoveAllowed; } }

		/// <summary>
		/// Raised at the end of every Move call, even when the position did not change or moving is
		/// not allowed, so the view can redraw the preview lines.
		/// </summary>
		public delegate void ProjectRepaintEventHandler();
		public event ProjectRepaintEventHandler ProjectRepaintEvent;

		/// <summary>
		/// fügt eine neue Leitungsverschiebung hinzu
		/// </summary>
		/// <param name="project"></param>
		public ConnectionLineMover(iProject project)
		{
			_Project = project;
		}

		/// <summary>
		/// Startet das Verschieben einer Leitung
		/// </summary>
		/// <param name="netSegmentToMove">Zu verschiebende Linie</param>
		/// <param name="lastMousePosition">Position des Mauszeigers</param>
		/// <returns>false== Verschieben nicht erlaubt</returns>
		public bool MoveStart(IActiveNetSegment netSegmentToMove, GridPoint lastMousePosition)
		{
			//Leitung kann bewegt werden
			if (!netSegmentToMove.Fix)
			{
				// Fixed segments are refused below; for a movable one all move state is reset
				// here, so each move starts with an empty position cache.
				_MovingSegment = netSegmentToMove;
				_MoveData = new Dictionary<int, MoveData>();
				_LastMousePosition = lastMousePosition;
				_IsMoving = false;
				_MoveAllowed = true;
				_MoveDirection = _MovingSegment.Width == 0 ? MoveDirection.Horizontal : MoveDirection.Vertical;
				// Start and end are normalised so StartPoint has the smaller coordinates; e.g.
				// X=5, Y=3, Width=0, Height=-4 gives StartPoint (5,-1) and EndPoint (5,3). The X+Y
				// comparisons in testNewPosition rely on this order along the line.
				_OriginalPosition = new ConnectionWithoutRoute(_MovingSegment.Index, new GridPoint(Math.Min(netSegmentToMove.X, netSegmentToMove.X + netSegmentToMove.Width), Math.Min(netSegmentToMove.Y, netSegmentToMove.Y + netSegmentToMove.Height)), new GridPoint(Math.Max(netSegmentToMove.X, netSegmentToMove.X + netSegmentToMove.Width), Math.Max(netSegmentToMove.Y, netSegmentToMove.Y + netSegmentToMove.Height)), _PenAllowed);

				// _LineMoving starts as a copy of the original corners and is the preview line
				// that Move rewrites; _OriginalPosition stays fixed for the change test in MoveEnd
				// and the clean-up in router_EventFinished.
				_LineMoving = new ConnectionWithoutRoute(_MovingSegment.Index, _OriginalPosition.StartPoint, _OriginalPosition.EndPoint, _PenAllowed);

				// Neighbours at each end are the segments the stubs have to reconnect to once the
				// line leaves its place.
				List<IActiveNetSegment> segmentsAtLineStart = _Project.Get.ActiveNetSegment.AtGridPoint(_LineMoving.StartPoint);

				#region neue Leitungen für verschiebung am Start erstellen und Linie wird am Startpunkt verkürzt dargestellt
				// The moved segment itself must not count as a neighbour of its own ends.
				segmentsAtLineStart.Remove(netSegmentToMove);

				// Runs backwards so RemoveAt does not skip elements. Segments parallel to the
				// moving line are dropped (for a Horizontal move those with Width 0), leaving only
				// those running in the direction of travel.
				for (int i = segmentsAtLineStart.Count - 1; i > -1; i--)
				{
					if (_MoveDirection == MoveDirection.Horizontal && segmentsAtLineStart[i].Width == 0)
						segmentsAtLineStart.RemoveAt(i);
					else if (_MoveDirection == MoveDirection.Vertical && segmentsAtLineStart[i].Height == 0)
						segmentsAtLineStart.RemoveAt(i);
				}
				#endregion

				List<IActiveNetSegment> segmentsAtLineEnd = _Project.Get.ActiveNetSegment.AtGridPoint(_LineMoving.EndPoint);
				#region neue Leitungen für verschiebung am Ende erstellen und Linie wird am Endpunkt verkürzt dargestellt
				// Same filtering as at the start point.
				segmentsAtLineEnd.Remove(netSegmentToMove);

				for (int i = segmentsAtLineEnd.Count - 1; i > -1; i--)
				{
					if (_MoveDirection == MoveDirection.Horizontal && segmentsAtLineEnd[i].Width == 0)
						segmentsAtLineEnd.RemoveAt(i);
					else if (_MoveDirection == MoveDirection.Vertical && segmentsAtLineEnd[i].Height == 0)
						segmentsAtLineEnd.RemoveAt(i);
				}
				#endregion

				// Both stubs begin with zero length at the line's ends; testNewPosition moves
				// their EndPoint to the line's new ends, so each stub spans from the old
				// connection point to the moved line.
				_LineNeighbourStart = new ConnectionWithoutRoute(-1, _LineMoving.StartPoint, _LineMoving.StartPoint, _PenAllowed);
				_LineNeighbourEnd = new ConnectionWithoutRoute(-1, _LineMoving.EndPoint, _LineMoving.EndPoint, _PenAllowed);
				MoveData newMoveData = new MoveData(_LineMoving, _LineNeighbourStart, _LineNeighbourEnd, segmentsAtLineStart.ToArray(), segmentsAtLineEnd.ToArray(), true);
				// The first cache entry is keyed by the mouse coordinate along the move axis; Move
				// looks up later entries by the line's start coordinate along that axis.
				_MoveData.Add(_MoveDirection == MoveDirection.Horizontal ? _LastMousePosition.X : _LastMousePosition.Y, newMoveData);

				return true;
			}
			else
			{
				// A fixed segment leaves the mover inactive: Move ignores positions and MoveEnd
				// does nothing but clear IsMoving.
				_MoveAllowed = false;
				_MovingSegment = null;
				_IsMoving = false;
				return false;
			}
		}

		/// <summary>
		/// Änderung der Position der Maus
		/// </summary>
		/// <param name="newPoint">neue position</param>
		/// <returns></returns>
		public bool Move(GridPoint newPoint)
		{
			bool successfulMove = false;
			if (_MoveAllowed)
			{
				// When the mouse stays on the same grid point nothing changes and false is
				// returned, but the repaint event still fires.
				if (newPoint != _LastMousePosition)
				{ //andere position

					int distanceToMoved;

					if (_MoveDirection == MoveDirection.Horizontal)
					{
						distanceToMoved = newPoint.X - _LastMousePosition.X;
					}
					else
					{
						distanceToMoved = newPoint.Y - _LastMousePosition.Y;
					}

					// The distance is walked one grid unit at a time so every intermediate
					// position is tested; e.g. a vertical line at X=10 dragged from mouse X=10 to
					// 13 gives distanceToMoved 3, direction +1, and positions 11, 12 and 13 in
					// turn.
					int direction = distanceToMoved < 0 ? -1 : 1;

					// Local copies of the preview line's ends advance each step; _LineMoving
					// itself only changes when a cached entry is copied into it below.
					GridPoint connectionStart = new GridPoint(_LineMoving.StartPoint.X, _LineMoving.StartPoint.Y);
					GridPoint connectionEnd = new GridPoint(_LineMoving.EndPoint.X, _LineMoving.EndPoint.Y);
					for (int i = 0; i < Math.Abs(distanceToMoved); i++)
					{
						// neue Verlängerungspunkte für die Leitungen am Start  und endpunkt der verschobenen linie
						int oldPosition = _MoveDirection == MoveDirection.Horizontal ? connectionStart.X : connectionStart.Y;

						connectionStart.X = connectionStart.X + (_MoveDirection == MoveDirection.Horizontal ? direction : 0);
						connectionStart.Y = connectionStart.Y + (_MoveDirection == MoveDirection.Vertical ? direction : 0);

						connectionEnd.X = connectionEnd.X + (_MoveDirection == MoveDirection.Horizontal ? direction : 0);
						connectionEnd.Y = connectionEnd.Y + (_MoveDirection == MoveDirection.Vertical ? direction : 0);

						int currentPosition = _MoveDirection == MoveDirection.Horizontal ? connectionStart.X : connectionStart.Y;

						MoveData moveData;
						// A position already in the cache is not tested again, so moving back and
						// forth over a position reuses its earlier result.
						if (!_MoveData.ContainsKey(currentPosition))
						{
							// Leitung hier noch nicht vorhanden
							_MoveData.TryGetValue(oldPosition, out moveData);
							// An entry is only created when the previous position has one that
							// still allows movement. Once MovementAllowed is false at some
							// position, no entry appears beyond it: if position 12 was blocked,
							// stepping to 13 finds no entry and the preview keeps showing position
							// 12.
							if (moveData != null)
							{

								ConnectionWithoutRoute newMovedLine = moveData.LineMoving;
								ConnectionWithoutRoute newConnectionStart = moveData.StartNeighbour;
								ConnectionWithoutRoute newConnectionEnd = moveData.EndNeighbour;
								if (moveData.MovementAllowed)
								{ //Verschiebung war bisher erfolgreich
									//neue Leitung vorbereiten
									// neue Verbindungsleitung am _LineMoving.StartPoint erstellen
									// neue Verbindungsleitung am _LineMoving.EndPoint erstellen

									// letzte Mausposition und neue Mausposition stehen oben
									// xy destination Position offset nur an gridkoordinaten einrasten

									MoveData newMoveData = new MoveData(newMovedLine, newConnectionStart, newConnectionEnd, moveData.SegmentsAtStartPoint, moveData.SegmentsAtEndPoint, true);
									// The entry is stored before testing; testNewPosition then
									// changes its lines, neighbour lists and MovementAllowed.
									_MoveData.Add(currentPosition, newMoveData);



									// testNewPosition receives the shifted copies of the line's
									// ends, not _LineMoving, which is filled from the cache
									// afterwards.
									testNewPosition(connectionStart, connectionEnd, newMoveData);
								}
							}
						}
						// daten der Leitung wiederherstellen zum anzeigen
						moveData = null;
						// The preview fields are updated property by property from the entry at
						// the reached position rather than replaced.
						_MoveData.TryGetValue(currentPosition, out moveData);
						if (moveData != null)
						{
							_LineMoving.StartPoint = moveData.LineMoving.StartPoint;
							_LineMoving.EndPoint = moveData.LineMoving.EndPoint;
							_LineMoving.Pen = moveData.LineMoving.Pen;

							_LineNeighbourStart.StartPoint = moveData.StartNeighbour.StartPoint;
							_LineNeighbourStart.EndPoint = moveData.StartNeighbour.EndPoint;
							_LineNeighbourStart.Pen = moveData.StartNeighbour.Pen;
							_LineNeighbourEnd.StartPoint = moveData.EndNeighbour.StartPoint;
							_LineNeighbourEnd.EndPoint = moveData.EndNeighbour.EndPoint;
							_LineNeighbourEnd.Pen = moveData.EndNeighbour.Pen;
						}

					}
					// The preview lines enter NoRouteList once, on the first real position change,
					// and stay there until MoveEnd or MoveCancel removes them.
					if (!_IsMoving)
					{
						_IsMoving = true;
						_Project.NoRouteList.Add(_LineMoving);
						_Project.NoRouteList.Add(_LineNeighbourStart);
						_Project.NoRouteList.Add(_LineNeighbourEnd);
					}


					// The mouse position is stored even if some steps found no cache entry, so the
					// next call measures its distance from here.
					_LastMousePosition = newPoint;
					successfulMove = true;
				}
			}
			if (ProjectRepaintEvent != null)
				ProjectRepaintEvent();
			return successfulMove;
		}

		/// <summary>
		/// Testet die neue Position und setzt die begrenzungen für die Verschiebung
		/// </summary>
		/// <param name="moveData"></param>
		private void testNewPosition(GridPoint startPoint, GridPoint endPoint, MoveData moveData)
		{

			// Places the moved line and its stubs at the given new ends, shortens the line where
			// it would overlap same-net segments of its own direction, stores the neighbours found
			// at the new ends for the next step, and colours all three lines red or green. Each
			// stub keeps its StartPoint at the previous connection point and gets its EndPoint on
			// the moved line.
			ConnectionWithoutRoute lineMoving = moveData.LineMoving;
			ConnectionWithoutRoute connectionStart = moveData.StartNeighbour;
			ConnectionWithoutRoute connectionEnd = moveData.EndNeighbour;


			// Copies of the previous neighbour lists, only read in the loops and then replaced by
			// the lists found at the new ends.
			List<IActiveNetSegment> segmentsAtStartPoint = new List<IActiveNetSegment>(moveData.SegmentsAtStartPoint);
			List<IActiveNetSegment> segmentsAtEndPoint = new List<IActiveNetSegment>(moveData.SegmentsAtEndPoint);


			bool collision = false;

			lineMoving.StartPoint = startPoint;
			lineMoving.EndPoint = endPoint;

			connectionStart.EndPoint = startPoint;
			connectionEnd.EndPoint = endPoint;




			#region Start--> hier liegen leitungen die im Weg sein könnten
			// Segments already lying at the new start point; the loop repeats at the line's new
			// start whenever that start is pulled forward over an overlapping segment.
			List<IActiveNetSegment> segmentsAtStart = _Project.Get.ActiveNetSegment.AtGridPoint(startPoint);
			List<IActiveNetSegment> segmentsAtStartPointNew = new List<IActiveNetSegment>();
			GridPoint nextPoint = startPoint;

			// bezug für neue Anfangspositionen
			bool foundNewStartGridPosition = true;
			do
			{
				foundNewStartGridPosition = false;
				foreach (IActiveNetSegment segment in segmentsAtStart)
				{
					// Any other net touching the new end is a collision, but the scan continues so
					// the neighbour list is still built.
					if (segment.Net != _MovingSegment.Net)
						collision = true;

					// With only one segment at the point, a former neighbour is kept and the stub
					// collapses to nextPoint at both ends, because that neighbour itself now
					// reaches the line.
					if (segmentsAtStart.Count == 1)
					{
						//	Position am Ende einer Linie
						if (segmentsAtStartPoint.Contains(segment))
						{
							segmentsAtStartPointNew.Add(segment);
							connectionStart.StartPoint = nextPoint;//nicht letzte position!
						}
					}
					else if (segment.Net == _MovingSegment.Net && !segment.Fix)
					{// mehrere Leitungen an Position

						// With several segments present, the stub start moves to this point for a
						// former neighbour, unless an overlap already moved the line start earlier
						// in this pass.
						if (!foundNewStartGridPosition && segmentsAtStartPoint.Contains(segment))
						{
							//Position ist gewechselt, deshalb Startposition der Leitungen speichern
							connectionStart.StartPoint = nextPoint;
						}


						// Same-net, non-fixed segments running the same way as the moving line
						// (for a Horizontal move those with Height not 0) can overlap it; the
						// others run in the direction of travel and become the new neighbours.
						if (_MoveDirection == MoveDirection.Horizontal && segment.Height != 0 || _MoveDirection == MoveDirection.Vertical && segment.Width != 0)
						{
							// bei horizontaler verschiebung ist die Höhe != 0
							// bei verticaler verschiebung ist die breite != 0
							GridPoint testStartPoint = new GridPoint(Math.Min(segment.X, segment.X + segment.Width), Math.Min(segment.Y, segment.Y + segment.Height));
							// An overlapping segment that begins exactly at the current start
							// pulls the line's start to its far end, if that end lies beyond the
							// stub start and before the line's end. X+Y orders points along an
							// axis-aligned line: for line (4,2)-(4,9) and segment (4,2)-(4,5), 9
							// is below 13, so the line now starts at (4,5) with a zero-length stub
							// there.
							if (testStartPoint == nextPoint)
							{// am selben Punkt entdeckt
								// abgleich ob Nachbarpunkt weiter oder höher liegt als der gefundene
								GridPoint testGridPoinStop = new GridPoint(Math.Max(segment.X, segment.X + segment.Width), Math.Max(segment.Y, segment.Y + segment.Height));
								if (testGridPoinStop.X + testGridPoinStop.Y > connectionStart.StartPoint.X + connectionStart.StartPoint.Y)
								{
									if (testGridPoinStop.X + testGridPoinStop.Y < lineMoving.EndPoint.X + lineMoving.EndPoint.Y)
									{
										connectionStart.StartPoint = testGridPoinStop;
										connectionStart.EndPoint = testGridPoinStop;
										lineMoving.StartPoint = testGridPoinStop;
										foundNewStartGridPosition = true;
									}

								}
							}
						}
						else
						{//Leitung ist ausgerichtet wie die _LineMoving --> deshalb zur Position hinzu, verschieben würde keine Kollision erzeugen
						 // wenn SegmentsAtStartPoint vorhanden segementsAtStartPointNew erstellen
							segmentsAtStartPointNew.Add(segment);
						}



					}
				}

				// neue Start oder Endpunkt der Leitung und Verbindungsleitungen liegt am Ende oder Anfang einer anderen Leitung
				if (foundNewStartGridPosition)
				{
					// The search repeats from the new start point, so a chain of touching
					// overlapping segments is skipped within one call.
					segmentsAtStart = _Project.Get.ActiveNetSegment.AtGridPoint(lineMoving.StartPoint);
					nextPoint = lineMoving.StartPoint;
				}
				else
					foundNewStartGridPosition = false;
			} while (foundNewStartGridPosition);

			// Liste mit Segmenten auffüllen, die bei der Kollision zur Verschiebung eingesetzt werden müssen
			segmentsAtStartPoint.Clear();
			// The neighbours found here replace the stored ones, so the next step compares against
			// the segments at this position rather than at the original ends.
			segmentsAtStartPoint.AddRange(segmentsAtStartPointNew);
			moveData.SegmentsAtStartPoint = segmentsAtStartPoint.ToArray();

			#endregion


			#region Ende --> hier liegen leitungen die im Weg sein könnten
			// Mirror of the start section: overlapping segments that end exactly at the current
			// end pull the line's end back to their start, as long as that stays after the line's
			// start.
			List<IActiveNetSegment> segmentsAtEnd = _Project.Get.ActiveNetSegment.AtGridPoint(endPoint);
			nextPoint = endPoint;
			List<IActiveNetSegment> segmentsAtEndPointNew = new List<IActiveNetSegment>();
			foundNewStartGridPosition = true;
			do
			{

				foundNewStartGridPosition = false;
				foreach (IActiveNetSegment segment in segmentsAtEnd)
				{
					if (segment.Net != _MovingSegment.Net)
						collision = true;
					if (segmentsAtEnd.Count == 1)
					{//ENDE
					 //	Position am Ende einer Linie
						if (segmentsAtEndPoint.Contains(segment))
						{
							connectionEnd.StartPoint = nextPoint;
							segmentsAtEndPointNew.Add(segment);
						}

					}
					else if (segment.Net == _MovingSegment.Net && !segment.Fix)
					{
						if (!foundNewStartGridPosition && segmentsAtEndPoint.Contains(segment))
						{//Anfang ist bereits gewechselt, deshalb für Verschiebung Linie speichern
							connectionEnd.StartPoint = nextPoint;
						}

						if (_MoveDirection == MoveDirection.Horizontal && segment.Height != 0 || _MoveDirection == MoveDirection.Vertical && segment.Width != 0)
						{
							// bei horizontaler verschiebung ist die Höhe != 0
							// bei verticaler verschiebung ist die breite != 0
							GridPoint testEndPoint = new GridPoint(Math.Max(segment.X, segment.X + segment.Width), Math.Max(segment.Y, segment.Y + segment.Height));
							if (testEndPoint == nextPoint)
							{// am selben Punkt entdeckt

								// abgleich ob Nachbarpunkt weiter oder höher liegt als der gefundene
								GridPoint testGridPoinStart = new GridPoint(Math.Min(segment.X, segment.X + segment.Width), Math.Min(segment.Y, segment.Y + segment.Height));
								// E.g. line (4,2)-(4,9) and same-net segment (4,6)-(4,9): 10 lies
								// above the start's 6, so the line end moves to (4,6) and the loop
								// repeats there.
								if (testGridPoinStart.X + testGridPoinStart.Y < connectionEnd.StartPoint.X + connectionEnd.StartPoint.Y)
								{
									if (testGridPoinStart.X + testGridPoinStart.Y > lineMoving.StartPoint.X + lineMoving.StartPoint.Y)
									{
										connectionEnd.StartPoint = testGridPoinStart;
										connectionEnd.EndPoint = testGridPoinStart;
										lineMoving.EndPoint = testGridPoinStart;
										foundNewStartGridPosition = true;
									}
								}

							}
						}
						else
						{//Leitung ist ausgerichtet wie die _LineMoving --> deshalb zur Position hinzu, verschieben würde keine Kollision erzeugen
							// wenn SegmentsAtEndPoint vorhanden segementsAtStartPointNew erstellen
							segmentsAtEndPointNew.Add(segment);
						}


					}

				}
				if (foundNewStartGridPosition)
				{
					segmentsAtEnd = _Project.Get.ActiveNetSegment.AtGridPoint(lineMoving.EndPoint);
					nextPoint = lineMoving.EndPoint;
				}
				else
					foundNewStartGridPosition = false;
			} while (foundNewStartGridPosition);

			// Liste mit Segmenten auffüllen, die bei der Kollision zur Verschiebung eingesetzt werden müssen
			segmentsAtEndPoint.Clear();
			segmentsAtEndPoint.AddRange(segmentsAtEndPointNew);
			moveData.SegmentsAtEndPoint = segmentsAtEndPoint.ToArray();

			#endregion


			#region Verschiebung nicht möglich wenn Leitung2 weiter als zu Beginn der Leitung 1
			// After both trims the start must still come no later than the end along the line;
			// otherwise the method throws.
			if (lineMoving.StartPoint.X + lineMoving.StartPoint.Y > lineMoving.EndPoint.X + lineMoving.EndPoint.Y)
				throw new NotImplementedException("Start und Ende wurden vertauscht");


			// wenn gleiche Richtung und im selben Fenster?
			List<IActiveNetSegment> segmentsAtStartPoint1, segmentsAtEndPoint1;
			// A segment found at both the new start and the new end covers the whole remaining
			// line.
			segmentsAtStartPoint1 = _Project.Get.ActiveNetSegment.AtGridPoint(lineMoving.StartPoint);
			segmentsAtEndPoint1 = _Project.Get.ActiveNetSegment.AtGridPoint(lineMoving.EndPoint);
			foreach (IActiveNetSegment opponent in segmentsAtStartPoint1)
			{
				if (segmentsAtEndPoint1.Contains(opponent))
				{
					// Covering by another net is a collision, and so is covering by the same net
					// while both stubs have zero length.
					if (opponent.Net != _MovingSegment.Net) // nicht gleich Net --> Kollision
						collision = true;
					else if (connectionStart.StartPoint == connectionStart.EndPoint && connectionEnd.StartPoint == connectionEnd.EndPoint)
						collision = true;
					else
					{
						// verstellen auf ende bzw auf anfang
						// muss die andere Line aber noch schneiden, ansonsten durchgängiger Konflikt aufgehoben
						GridPoint testNewStartEND;
						// Otherwise the line collapses to one point at the end of a stub with
						// length, taking the start stub if it has one.
						if (connectionStart.StartPoint != connectionStart.EndPoint)
							testNewStartEND = connectionStart.EndPoint;
						else
							testNewStartEND = connectionEnd.EndPoint;

						lineMoving.StartPoint = testNewStartEND;
						lineMoving.EndPoint = testNewStartEND;

						bool foundADoubleConnection;

						foundADoubleConnection = connectionStart.StartPoint != connectionStart.EndPoint;
						bool foundBDoubleConnection = connectionEnd.StartPoint != connectionEnd.EndPoint;
						// When both stubs have length the collapsed line is a collision; a stub
						// without length is reset to a point at the new end and its neighbour list
						// re-read there.
						if (foundADoubleConnection)
						{ //doppelte Verbindung bei punkt a
							if (foundBDoubleConnection)
							{

								if (lineMoving.StartPoint == lineMoving.EndPoint)
								{
									collision = true;
								}

							}
						}
						else
						{

							connectionStart.StartPoint = new GridPoint(startPoint.X, startPoint.Y);
							connectionStart.EndPoint = new GridPoint(startPoint.X, startPoint.Y);
							segmentsAtStartPoint.Clear();
							segmentsAtStartPoint.AddRange(_Project.Get.ActiveNetSegment.AtGridPoint(connectionStart.StartPoint));

							moveData.SegmentsAtStartPoint = segmentsAtStartPoint.ToArray();
						}
						if (foundBDoubleConnection)
						{ //doppelte Verbindung bei punkt b
							if (foundADoubleConnection)
							{
								if (lineMoving.StartPoint == lineMoving.EndPoint)
								{
									collision = true;
								}
							}
						}
						else
						{
							connectionEnd.StartPoint = new GridPoint(endPoint.X, endPoint.Y);
							connectionEnd.EndPoint = new GridPoint(endPoint.X, endPoint.Y);
							segmentsAtEndPoint.Clear();
							segmentsAtEndPoint.AddRange(_Project.Get.ActiveNetSegment.AtGridPoint(connectionEnd.StartPoint));
						}

						// MovementAllowed false stops Move from creating entries beyond this
						// position; break ends the scan after the first covering segment.
						moveData.MovementAllowed = false;
						break;
					}
				}
			}
			#endregion

			#region Auf Ports und Connectoren testen
			// The line's final ends must not land on a port or a connector of any net.
			if (_Project.Get.ActivePort.AtGridPoint(lineMoving.StartPoint) != null)
				collision = true;
			if (_Project.Get.ActivePort.AtGridPoint(lineMoving.EndPoint) != null)
				collision = true;

			if (_Project.Get.ActiveConnector.AtGridPoint(lineMoving.StartPoint) != null)
				collision = true;
			if (_Project.Get.ActiveConnector.AtGridPoint(lineMoving.EndPoint) != null)
				collision = true;
			#endregion

			// The pens carry the result: MoveEnd reads the moving line's brush to decide whether
			// to reroute.
			if (collision)
			{
				lineMoving.Pen = _PenCollision;
				connectionStart.Pen = _PenCollision;
				connectionEnd.Pen = _PenCollision;
			}
			else
			{
				lineMoving.Pen = _PenAllowed;
				connectionStart.Pen = _PenAllowed;
				connectionEnd.Pen = _PenAllowed;
			}


		}

		/// <summary>
		/// Removes the preview lines and disables further Move calls; the segment in the project is
		/// not touched and nothing is rerouted.
		/// </summary>
		public void MoveCancel()
		{
			_Project.NoRouteList.Remove(_LineMoving);
			_Project.NoRouteList.Remove(_LineNeighbourStart);
			_Project.NoRouteList.Remove(_LineNeighbourEnd);
			_IsMoving = false;
			_MoveAllowed = false;
		}

		/// <summary>
		/// Commits the last previewed position if it is green and differs from the original; route
		/// results arrive later through router_EventFinished.
		/// </summary>
		public void MoveEnd()
		{
			if (_MoveAllowed)
			{
				#region Debug Kurznachricht
				_Project.Log.Add(this, String.Concat("Moving net segment: ", _LineMoving.ConnetionIndex, " start: ", _LineMoving.StartPoint, " end: ", _LineMoving.EndPoint), LoggingLevel.APP_FLOW);
				#endregion

				// Green means the last tested position had no collision.
				if (_LineMoving.Pen.Brush.Equals(_PenAllowed.Brush))
				{
					if (_LineMoving.StartPoint != _OriginalPosition.StartPoint || _LineMoving.EndPoint != _OriginalPosition.EndPoint)
					{// neue Verlegung der Linie
						bool updateAtLineNeighbourStart = _LineNeighbourStart.StartPoint != _LineNeighbourStart.EndPoint;
						bool updateAtLineMoving = _LineMoving.StartPoint != _LineMoving.EndPoint;
						bool updateAtLineNeighbourEnd = _LineNeighbourEnd.StartPoint != _LineNeighbourEnd.EndPoint;
						// A moved line of non-zero length is routed, and so is any case where at
						// least one stub has zero length; only a collapsed line between two stubs
						// with length is skipped.
						if (!updateAtLineNeighbourStart || !updateAtLineNeighbourEnd || updateAtLineMoving)
						{
							_AllGridPoints = new List<GridPoint>();

							// The router gets the current SynchronizationContext; its events feed
							// the counters reset below, which router_EventFinished compares to
							// know when all routes are in.
							Router myRouter = new Router(_Project, System.Threading.SynchronizationContext.Current);
							myRouter.EventFinished += router_EventFinished;
							myRouter.EventLastFinished += router_EventLastFinished;
							_Project.RouterRunning = true;
							_RouterStarted = 0;
							_RouterFinished = 0;
							_RoutesFound = 0;
							// The original segment is flagged for deletion and rerouting and sent
							// to the project before any route is added.
							_MovingSegment.ToDelete = true;
							_MovingSegment.NeedRoute = true;

							_Project.Update(_MovingSegment);

							Router.RoutingOrientation mainOrientation, neighbourOrientation;

							#region horizontaler oder vertikaler veschiebung wird eine Richtung zugeordnet
							// The moved line runs across the direction of travel, so a Horizontal
							// move routes it vertically and its stubs horizontally.
							if (_MoveDirection == MoveDirection.Horizontal)
							{
								mainOrientation = Router.RoutingOrientation.Vertical;
								neighbourOrientation = Router.RoutingOrientation.Horizontal;
							}
							else
							{
								mainOrientation = Router.RoutingOrientation.Horizontal;
								neighbourOrientation = Router.RoutingOrientation.Vertical;
							}
							#endregion
							// Only preview lines with length get a route, each incrementing
							// _RouterStarted; the route names are the keys router_EventFinished
							// switches on.
							if (updateAtLineNeighbourStart)
							{
								_RouterStarted++;
								myRouter.AddRoute("startNeighbour", _LineNeighbourStart.EndPoint, _MovingSegment.Net, _LineNeighbourStart.StartPoint, _MovingSegment.Net, neighbourOrientation, false);
							}
							if (updateAtLineMoving)
							{
								_RouterStarted++;
								myRouter.AddRoute("main", _LineMoving.EndPoint, _MovingSegment.Net, _LineMoving.StartPoint, _MovingSegment.Net, mainOrientation, false);
							}

							if (updateAtLineNeighbourEnd)
							{
								_RouterStarted++;
								myRouter.AddRoute("endNeighbour", _LineNeighbourEnd.StartPoint, _MovingSegment.Net, _LineNeighbourEnd.EndPoint, _MovingSegment.Net, neighbourOrientation, false);
							}

							// router_EventFinished calls StartNextRouter again after handling each
							// result.
							myRouter.StartNextRouter();

						}
					}
				}



				// Preview lines leave NoRouteList whether or not routing started.
				_Project.NoRouteList.Remove(_LineMoving);
				_Project.NoRouteList.Remove(_LineNeighbourStart);
				_Project.NoRouteList.Remove(_LineNeighbourEnd);
			}
			// IsMoving is cleared even when moving was not allowed.
			_IsMoving = false;
		}

		/// <summary>
		/// letzte Route wurde fertig gestellt
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="routerErrorMessage"></param>
		private void router_EventLastFinished(object obj, string routerErrorMessage)
		{
			// RouterRunning, set in MoveEnd, is cleared when the router reports its last route.
			_Project.RouterRunning = false;
		}

		/// <summary>
		/// Route wurde fertig gestellt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="routeName"></param>
		/// <param name="result"></param>
		/// <param name="network"> in die verbindung gehört</param>
		private void router_EventFinished(object sender, string routeName, List<GridPoint> result, GridPoint startPoint, int startNet, GridPoint endPoint, int destinationNet)
		{
			// Results are counted per route; once _RouterFinished reaches _RouterStarted, the net
			// is rebuilt if every route produced points, otherwise the original segment is
			// restored.
			var router = sender as Router;
			if (router == null)
				throw new NotImplementedException("Sender nicht typ router");

			_RouterFinished++;
			// An empty result counts as finished but not found, which sends the whole move to the
			// restore branch. Points of all routes are collected in _AllGridPoints in the order
			// the results arrive.
			if (result.Count != 0)
			{
				_AllGridPoints.AddRange(result);
				_RoutesFound++;
				switch (routeName)
				{
					case "startNeighbour":
						_LineNeighbourStart.StartPoint = result[0];
						_LineNeighbourStart.EndPoint = result[result.Count - 1];
						break;
					case "main":
						_LineMoving.StartPoint = result[0];
						_LineMoving.EndPoint = result[result.Count - 1];
						break;
					case "endNeighbour":
						// The end stub takes its points in the reverse order of the other two
						// lines.
						_LineNeighbourEnd.StartPoint = result[result.Count - 1];
						_LineNeighbourEnd.EndPoint = result[0];
						break;
				}
			}

			if (_RouterFinished == _RouterStarted)
			{// alle Router sind fertig
			 // als erstes die Originalleitung und alle SegmentsAtStartPoint und SegmentsAtEndPoint löschen,

				//wurde die Leitung verlegt, die verschoben wurde?
				if (_RoutesFound == _RouterFinished)
				{
					List<iDataItem> updateItems = new List<iDataItem>();
					// teilweise getroffene Leitung splitten (Endpunkt in eine bestehende Leitung setzen)

					// ohne hoffnung auf Verlegung und eine neue Leitung erzeugen
					// bei null leitung löschen
					if (_LineNeighbourStart.StartPoint != _LineNeighbourStart.EndPoint)
					{
						List<IActiveNetSegment> segmentsAtStartPoint;

						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineNeighbourStart.StartPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineNeighbourStart.StartPoint, false);


						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineNeighbourStart.EndPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineNeighbourStart.EndPoint, false);
					}
					if (_LineMoving.StartPoint != _LineMoving.EndPoint)
					{
						List<IActiveNetSegment> segmentsAtStartPoint;
						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineMoving.StartPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineMoving.StartPoint, false);


						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineMoving.EndPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineMoving.EndPoint, false);

					}

					if (_LineNeighbourEnd.StartPoint != _LineNeighbourEnd.EndPoint)
					{
						List<IActiveNetSegment> segmentsAtStartPoint;
						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineNeighbourEnd.StartPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineNeighbourEnd.StartPoint, false);


						segmentsAtStartPoint = _Project.Get.ActiveNetSegment.AtGridPoint(_LineNeighbourEnd.EndPoint);
						if (segmentsAtStartPoint.Count == 1)
							segmentsAtStartPoint[0].SplitSegment(_LineNeighbourEnd.EndPoint, false);

					}



					// Leitungen anlegen 
					int removedGridPoints;
					// Consecutive points of the returned list, including the seam between points
					// of two routes, each become one new segment; e.g. (2,3) followed by (6,3)
					// gives Position (2,3), Width 4, Height 0. Equal neighbouring points are
					// skipped.
					_AllGridPoints = router.RemoveUnusedGridPoints(_AllGridPoints, false, false, out removedGridPoints);

					// The net's current segments let the loop skip a new segment that already
					// exists in either direction.
					List<IActiveNetSegment> subNetList = _Project.Get.ActiveNetSegment.OfNet(_MovingSegment.Net);

					for (int gridPointPos = 0; gridPointPos < _AllGridPoints.Count - 1; gridPointPos++)
					{
						int diffX = _AllGridPoints[gridPointPos + 1].X - _AllGridPoints[gridPointPos].X;
						int diffY = _AllGridPoints[gridPointPos + 1].Y - _AllGridPoints[gridPointPos].Y;
						if (diffX != 0 || diffY != 0)
						{

							var e = new ActiveNetSegment
							{
								Net = _MovingSegment.Net,
								HasSource = _MovingSegment.HasSource,
								Position = _AllGridPoints[gridPointPos],
								Width = diffX,
								Height = diffY
							};
							e.Status.Status_Select = true;

							if (!segmentExistsInNet(e, subNetList))
								updateItems.Add(e);
						}
					}

					//Leitungen der Liste senden
					_Project.Update(updateItems.ToArray());
					// The list is reused for the segments at the original ends that still need
					// rerouting.
					updateItems.Clear();
					// wenn Ports oder connections außerhalb des grids sind, müssen die beiden endsegmente dorthin verschoben werden

					IActiveNetSegment testPortSegmentStart = null;
					IActiveNetSegment testPortSegmentEnd = null;
					// At each original end, a single segment that starts or ends exactly there is
					// collected with its related segments; all of them are flagged for deletion
					// and rerouting and sent to the project.
					List<IActiveNetSegment> testPortSegmentStartList = _Project.Get.ActiveNetSegment.AtGridPoint(_OriginalPosition.StartPoint);
					if (testPortSegmentStartList.Count == 1)
						if (_OriginalPosition.StartPoint == testPortSegmentStartList[0].Position || _OriginalPosition.StartPoint == new GridPoint(testPortSegmentStartList[0].X + testPortSegmentStartList[0].Width, testPortSegmentStartList[0].Y + testPortSegmentStartList[0].Height))
							testPortSegmentStart = testPortSegmentStartList[0];

					testPortSegmentStartList = _Project.Get.ActiveNetSegment.AtGridPoint(_OriginalPosition.EndPoint);
					if (testPortSegmentStartList.Count == 1)
						if (_OriginalPosition.EndPoint == testPortSegmentStartList[0].Position || _OriginalPosition.EndPoint == new GridPoint(testPortSegmentStartList[0].X + testPortSegmentStartList[0].Width, testPortSegmentStartList[0].Y + testPortSegmentStartList[0].Height))
							testPortSegmentEnd = testPortSegmentStartList[0];

					if (testPortSegmentStart != null)
					{
						var cache = _Project.Get.ActiveNetSegment.RelatedActiveNetSegments(testPortSegmentStart);
						updateItems.AddRange(cache);
						updateItems.Add(testPortSegmentStart);
					}

					if (testPortSegmentEnd != null)
					{
						var cache = _Project.Get.ActiveNetSegment.RelatedActiveNetSegments(testPortSegmentEnd);
						updateItems.AddRange(cache);
						updateItems.Add(testPortSegmentEnd);
					}


					foreach (iDataItem item in updateItems)
					{
						var netSegmetnt = item as IActiveNetSegment;
						if (netSegmetnt != null)
						{
							netSegmetnt.ToDelete = true;
							netSegmetnt.NeedRoute = true;
						}
					}
					//Leitungen der Liste senden
					_Project.Update(updateItems.ToArray());

					// At the first and last routed points, MergeSegment is called when exactly two
					// segments meet, and three or more make the point a crossing point, added only
					// once.
					List<IActiveNetSegment> testCamePort = _Project.Get.ActiveNetSegment.AtGridPoint(_AllGridPoints[0]);
					if (testCamePort.Count == 2)
					{// bei anderen Typen iss irgendwie schlecht
						testCamePort[0].MergeSegment(testCamePort[1]);
					}
					else if (testCamePort.Count > 2 && !_Project.CrossingPoints.Contains(_AllGridPoints[0]))
					{
						_Project.CrossingPoints.Add(_AllGridPoints[0]);
					}
					testCamePort = _Project.Get.ActiveNetSegment.AtGridPoint(_AllGridPoints[_AllGridPoints.Count - 1]);

					if (testCamePort.Count == 2)
					{
						testCamePort[0].MergeSegment(testCamePort[1]);
					}
					else if (testCamePort.Count > 2 && !_Project.CrossingPoints.Contains(_AllGridPoints[_AllGridPoints.Count - 1]))
					{
						_Project.CrossingPoints.Add(_AllGridPoints[_AllGridPoints.Count - 1]);
					}
				}
				else
				{// keine Route gefunden, deshalb Leitung ohne Änderung anzeigen und Löschen false setzen
					// Clears the delete and reroute flags set in MoveEnd, sets Index to 0, selects
					// the segment and sends it to the project again.
					_MovingSegment.ToDelete = false;
					_MovingSegment.NeedRoute = false;
					_MovingSegment.Index = 0;
					_MovingSegment.Status.Status_Select = true;
					_Project.Update(_MovingSegment);
					System.Diagnostics.Debug.WriteLine("Es konnten nicht alle gewünschten Routen erstellt werden, verschieben abgebrochen");

				}
			}
			// Called after every result, whether or not it was the last one.
			router.StartNextRouter();
		}
		/// <summary>
		/// True when a segment of the list joins the same two points in either direction; e.g.
		/// (2,3) with Width 4 matches a segment at (6,3) with Width -4.
		/// </summary>
		private bool segmentExistsInNet(ActiveNetSegment netSegment, List<IActiveNetSegment> subnetList)
		{
			GridPoint firstPoint = new GridPoint(netSegment.X, netSegment.Y);
			GridPoint secondPoint = new GridPoint(netSegment.X + netSegment.Width, netSegment.Y + netSegment.Height);
			GridPoint testFirstPoint = new GridPoint();
			GridPoint testSecondPoint = new GridPoint();
			foreach (IActiveNetSegment segmt in subnetList)
			{
				testFirstPoint.X = segmt.X;
				testFirstPoint.Y = segmt.Y;
				testSecondPoint.X = segmt.X + segmt.Width;
				testSecondPoint.Y = segmt.Y + segmt.Height;

				if (firstPoint == testFirstPoint && secondPoint == testSecondPoint || firstPoint == testSecondPoint && secondPoint == testFirstPoint)
				{
					return true;
				}
			}
			return false;
		}
	}
}
