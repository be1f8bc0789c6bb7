/*
 * Holds one line being moved, the neighbouring lines at its start and end, the active net segments
 * at both end points, and whether the move is allowed.
 */
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;

namespace Cyvofen.Fmsc.Projects
{
	internal class MoveData
	{
		public ConnectionWithoutRoute LineMoving;
		public IActiveNetSegment[] SegmentsAtStartPoint;
		public IActiveNetSegment[] SegmentsAtEndPoint;
		public ConnectionWithoutRoute StartNeighbour;
		public ConnectionWithoutRoute EndNeighbour;
		public bool MovementAllowed;

		public MoveData(ConnectionWithoutRoute lineMoving, ConnectionWithoutRoute lineNeighbourStart,
			ConnectionWithoutRoute lineNeighbourEnd, IActiveNetSegment[] segmentsAtStartPoint,
			IActiveNetSegment[] segmentsAtEndPoint, bool movementAllowed)
		{
			// Each connection is rebuilt from its start point, end point and pen with -1 as the
			// first argument, giving values separate from the caller's.
			LineMoving = new ConnectionWithoutRoute(-1, lineMoving.StartPoint, lineMoving.EndPoint, lineMoving.Pen);
			StartNeighbour = new ConnectionWithoutRoute(-1, lineNeighbourStart.StartPoint, lineNeighbourStart.EndPoint,
				lineNeighbourStart.Pen);
			EndNeighbour = new ConnectionWithoutRoute(-1, lineNeighbourEnd.StartPoint, lineNeighbourEnd.EndPoint,
				lineNeighbourEnd.Pen);
			// The arrays are stored as passed, not copied, so the caller and this object share
			// them.
			SegmentsAtStartPoint = segmentsAtStartPoint;
			SegmentsAtEndPoint = segmentsAtEndPoint;
			MovementAllowed = movementAllowed;
		}
	}
}
