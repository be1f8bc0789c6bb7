/*
 * Test stub for the active-port queries in which only ByBinding works and every other member
 * throws NotImplementedException. Each ByBinding call rebuilds a pool of three in-memory ports and
 * returns those whose bind table name and bind index both match. Every port is built from a fixed
 * set of column values and attached to its own empty project stub.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Cyvofen.Fmsc.Projects.Get
{
	public class ProjectGetActivePort_StubTemplate : iProjectGetActivePort
	{
		/// <summary>
		/// Empty until the first ByBinding call; each call then replaces it with a new list, so
		/// ports never pile up across calls.
		/// </summary>
		private List<iActivePort> ActivePortPool = new List<iActivePort>();

		#region simulation
		/// <summary>
		/// Only the id, bind table name and bind index vary per port; every other column is fixed:
		/// index 1, position (1,1), zero size and bounds, a 1x1 Bgr32 bitmap at 96 dpi, both
		/// completion flags false, empty status and no overlay image.
		/// </summary>
		private iActivePort generateActivePortForTesting(string id, string bindTableName, int bindIndex)
		{
			DataItemElement[] itemElements = new DataItemElement[]{
				new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
				new DataItemElement(BindItem.ColumnName_BindIndex, bindIndex),
				new DataItemElement(BindItem.ColumnName_BindTableName, bindTableName),
				new DataItemElement(PositionItem.ColumnName_X, 1),
				new DataItemElement(PositionItem.ColumnName_Y, 1),
				new DataItemElement(SizeItem.ColumnName_Width,0),
				new DataItemElement(SizeItem.ColumnName_Height,0),
				new DataItemElement(ImageItem.ColumnName_ImageRow, new WriteableBitmap(1, 1, 96, 96, System.Windows.Media.PixelFormats.Bgr32, null)),
				new DataItemElement(ActivePort.ColumnName_RequirementsCompleted, false),
				new DataItemElement(ActivePort.ColumnName_AppConfigCompleted, false),
				new DataItemElement(ActivePort.ColumnName_Id, id),
				new DataItemElement(ActivePort.ColumnName_BoundsHeight, 0),
				new DataItemElement(ActivePort.ColumnName_BoundsWidth, 0),
				new DataItemElement(ActivePort.ColumnName_BoundsX, 0),
				new DataItemElement(ActivePort.ColumnName_BoundsY, 0),
				new DataItemElement(StatusItem.ColumnName_Status, ""),
				new DataItemElement(ActivePort.ColumnName_ConfigOverlayImage,null)
			};

			// Each generated port gets its own new ProjectStub rather than a shared project.
			ProjectStub project = new ProjectStub();
			ActivePort ap = new ActivePort(itemElements, project);

			return ap;
		}

		/// <summary>
		/// Two ports share the binding ("PassivePorts", 0) and one has ("OtherTable", 0), so bind
		/// index 0 is the only index any query can match.
		/// </summary>
		private void generateActivePortsForTesting()
		{
			ActivePortPool = new List<iActivePort>();

			//testChannel
			iActivePort port = generateActivePortForTesting("Cyvofen_Id_ActivePort_OneForTesting", "PassivePorts", 0);
			ActivePortPool.Add(port);

			//testMsu
			port = generateActivePortForTesting("Cyvofen_Id_ActivePort_TwoForTesting", "PassivePorts", 0);
			ActivePortPool.Add(port);

			//testpassiveport with bindTabelName only
			port = generateActivePortForTesting("Cyvofen_Id_ActivePort_AnotherOne", "OtherTable", 0);
			ActivePortPool.Add(port);
		}
		#endregion

		/// <summary>
		/// Three of these throwing members (All, ByIndex, OfAppModulesAndCombinations) are virtual,
		/// so a subclass can give them behaviour.
		/// </summary>
		public virtual List<iActivePort> All() { throw new System.NotImplementedException(); }
		public iActivePort AtGridPoint(GridPoint point) { throw new System.NotImplementedException(); }

		/// <summary>
		/// Example: ("PassivePorts", 0) returns two ports, ("OtherTable", 0) returns one, and
		/// ("PassivePorts", 1) returns an empty list.
		/// </summary>
		public List<iActivePort> ByBinding(string bindTableName, int bindIndex)
		{
			generateActivePortsForTesting();

			List<iActivePort> result = new List<iActivePort>();
			foreach (iActivePort port in ActivePortPool)
			{
				// Both parts must match exactly; string equality here is case-sensitive.
				if (port.BindTableName == bindTableName && port.BindIndex == bindIndex)
				{
					result.Add(port);
				}
			}

			return result;
		}

		public virtual iActivePort ByIndex(int index) { throw new System.NotImplementedException(); }
		public List<iActivePort> WithStatus(iStatus status) { throw new System.NotImplementedException(); }
		public Rect BoundsAtGridPoint(GridPoint testPoint) { throw new System.NotImplementedException(); }
		public Rect BoundsAtGridPoint(int x, int y) { throw new System.NotImplementedException(); }
		public List<iActivePort> OfCombinationProject(string combinationName) { throw new System.NotImplementedException(); }
		public int Count() { throw new System.NotImplementedException(); }
		public List<iActivePort> ByDeviceNumber(int deviceNumber) { throw new System.NotImplementedException(); }
		public virtual List<iActivePort> OfAppModulesAndCombinations() { throw new System.NotImplementedException(); }
		public List<int> IsCollisionWithActivePort(Rect area) { throw new System.NotImplementedException(); }
		public Rect[] BoundsInArea(Rect targetArea) { throw new System.NotImplementedException(); }

		/// <summary>
		/// Adds nothing to ProjectStubTemplate; it exists only to give each generated port a
		/// project instance.
		/// </summary>
		private class ProjectStub : ProjectStubTemplate
		{
			public ProjectStub()
			{
			}
		}
	}
}
