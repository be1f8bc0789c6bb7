using Cyvofen.Fmsc.Build;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Graphic;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Interfaces;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.Fmsc.Build
{
	public partial class Generator_ProgrammAblaufPlan
	{
		public partial class Test_Process_DevicePortsInput_DevicePortsOutput
		{
			#region Hilfsmethoden
			/// <summary>
			/// Collects every (percent, message) pair passed to sendJobProgressCallback, in the
			/// order of the calls, so a later comparison can check both the values and their
			/// sequence.
			/// </summary>
			private List<KeyValuePair<int, string>> _ProgressList = new List<KeyValuePair<int, string>>();
			/// <summary>
			/// Überprüft ob beide zu vergleichenden Listen die selben Items enthalten
			/// </summary>
			/// <param name="list1">Liste in der die erwarteten Werte stehen müssen</param>
			/// <param name="list2">die tatsächlichen Werte</param>
			private void verifyProgressList(List<KeyValuePair<int, string>> list1, List<KeyValuePair<int, string>> list2)
			{
				// The count is checked first so the loop below never indexes past the end of
				// list2; for example, 3 expected and 2 actual entries fail here instead of raising
				// an index error at i = 2.
				Assert.AreEqual(list1.Count, list2.Count, "Die Anzahl der erwarteten Fortschrittsmeldungen entspricht nicht der Tatsächlichen Anzahl an Fortschrittsmeldungen");
				// The lists are compared by position, not as sets: the same pairs in a different
				// order fail, and so does a repeated pair appearing only once in the other list.
				for (int i = 0; i < list1.Count; i++)
				{
					var item1 = list1[i];
					// Key holds the progress percentage; each index is checked for Key before
					// Value, so a mismatch in both reports the percentage message.
					Assert.AreEqual(item1.Key, list2[i].Key, "Der erwartete prozentuale Fortschritt entspricht nicht dem Tatsächlichen ");
					Assert.AreEqual(list1[i].Value, list2[i].Value, "Die erwartete Id entspricht nicht der Tatsächlichen Id");
				}
			}
			#endregion
			/// <summary>
			/// Diese Methode muss Instanzweit bereitgestellt werden, da die bereitgestellte Delegatemethode 
			/// des Aufrufers keinen Einfluss auf Instanzvariablen der Klasse Generator_ProgramAblaufPlan haben darf
			/// </summary>
			/// <param name="progress">Fortschritt in Prozent</param>
			/// <param name="message">Die ID der nächsten Programmiergruppe</param>
			public void sendJobProgressCallback(int progress, string message)
			{
				// Appends without checking for duplicates, so two identical reports show up as two
				// entries and both must be expected.
				_ProgressList.Add(new KeyValuePair<int, string>(progress, message));
			}

			public partial class ActiveConnectorStub : iActiveConnector
			{
				/// <summary>
				/// Backing delegates for the two events that accept subscribers; the other event on
				/// this stub throws on subscribe.
				/// </summary>
				private Action<object> _Event_ADRESS_Changed;
				private Action<object> _Event_COMBINATION_CONNECTOR_Changed;

				/// <summary>
				/// Net and Id are the only values this stub is given; every other member below
				/// either stores event handlers or throws.
				/// </summary>
				public ActiveConnectorStub(int Net, string Id)
				{
					this.Net = Net;
					this.Id = Id;
				}

				/// <summary>
				/// Both subscribing and unsubscribing throw, so any code that attaches to this
				/// event cannot run against the stub.
				/// </summary>
				public event Action<bool> Event_SourceFlagChanged
				{
					add { throw new NotImplementedException(); }
					remove { throw new NotImplementedException(); }
				}

				public List<iActiveText> ActiveTexts
				{
					get { throw new NotImplementedException(); }
				}

				public iActivePort MyOwner
				{
					get { throw new NotImplementedException(); }
				}

				public int Address
				{
					get { throw new NotImplementedException(); }
					set { throw new NotImplementedException(); }
				}

				public event Action<object> Event_ADRESS_Changed
				{
					// Delegate.Combine with a null first argument returns the added handler, so
					// the first subscription works without a null check; Delegate.Remove returns
					// null once the last handler is gone.
					add { _Event_ADRESS_Changed = (Action<object>)Delegate.Combine(_Event_ADRESS_Changed, value); }
					remove { _Event_ADRESS_Changed = (Action<object>)Delegate.Remove(_Event_ADRESS_Changed, value); }
				}

				public int ConnectorLink
				{
					get { throw new NotImplementedException(); }
					set { throw new NotImplementedException(); }
				}

				public event Action<object> Event_COMBINATION_CONNECTOR_Changed
				{
					// Same add and remove pattern as the address event, backed by its own delegate
					// field so the two invocation lists stay separate.
					add { _Event_COMBINATION_CONNECTOR_Changed = (Action<object>)Delegate.Combine(_Event_COMBINATION_CONNECTOR_Changed, value); }
					remove { _Event_COMBINATION_CONNECTOR_Changed = (Action<object>)Delegate.Remove(_Event_COMBINATION_CONNECTOR_Changed, value); }
				}

				public bool Connected
				{
					get { throw new NotImplementedException(); }
					set { throw new NotImplementedException(); }
				}
			}

			/// <summary>
			/// Port stub whose only working data member is ActiveConnectors; the event accessors
			/// store handlers, and every other property and method throws.
			/// </summary>
			public class ActivePortStub : iActivePort
			{
				/// <summary>
				/// This and the following property accessors throw on both get and set, so the
				/// port's bounds, image, position and binding data must not be read by the code
				/// under test.
				/// </summary>
				public bool NeedsImageRebuild
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int Bounds_Height
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}
				/// <summary>
				/// Public so a test can add connectors directly; ActiveConnectors hands out this
				/// same list instance, so connectors added through either name are visible through
				/// both.
				/// </summary>
				public List<iActiveConnector> ActiveConnectors_test = new List<iActiveConnector>();
				public List<iActiveConnector> ActiveConnectors
				{
					get
					{
						return ActiveConnectors_test;
					}
				}

				/// <summary>
				/// The handler methods here throw if called, so wiring them to a raised event on
				/// this stub would throw from inside the event call.
				/// </summary>
				public void handler_ActivePort_BoundsHeightChanged(object sender)
				{
					throw new NotImplementedException();
				}

				public int Bounds_Width
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public void handler_ActivePort_BoundsWidthChanged(object sender)
				{
					throw new NotImplementedException();
				}

				public int Bounds_X
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public void handler_ActivePort_BoundsXChanged(object sender)
				{
					throw new NotImplementedException();
				}

				public int Bounds_Y
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public void handler_ActivePort_BoundsYChanged(object sender)
				{
					throw new NotImplementedException();
				}


				public bool RequirementsCompleted
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public string Id
				{
					get { throw new NotImplementedException(); }
				}

				public void handler_ActivePort_RequirementsCompletedChanged(object sender)
				{
					throw new NotImplementedException();
				}

				public List<iActiveText> ActiveTexts
				{
					get { throw new NotImplementedException(); }
				}

				public WriteableBitmap Image
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int Height
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int Width
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int X
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int Y
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public GridPoint Position
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				/// <summary>
				/// Backing delegates for the bind events, combined and removed the same way as on
				/// the connector stub.
				/// </summary>
				private Action<object> _Event_BindTableNameChanged;
				private Action<object> _Event_BindIndexChanged;
				public event Action<object> Event_BindTableNameChanged
				{
					add { _Event_BindTableNameChanged = (Action<object>)Delegate.Combine(_Event_BindTableNameChanged, value); }
					remove { _Event_BindTableNameChanged = (Action<object>)Delegate.Remove(_Event_BindTableNameChanged, value); }
				}

				public event Action<object> Event_BindIndexChanged
				{
					add { _Event_BindIndexChanged = (Action<object>)Delegate.Combine(_Event_BindIndexChanged, value); }
					remove { _Event_BindIndexChanged = (Action<object>)Delegate.Remove(_Event_BindIndexChanged, value); }
				}

				public int BindIndex
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public string BindTableName
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}
				/// <summary>
				/// Single backing delegate for EventStatusChanged.
				/// </summary>
				private Action<object> _Event;
				public event Action<object> EventStatusChanged
				{
					add { _Event = (Action<object>)Delegate.Combine(_Event, value); }
					remove { _Event = (Action<object>)Delegate.Remove(_Event, value); }
				}

				public iStatus Status
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public void handler_StatusItem_StatusChanged(object sender)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// The update helper methods all throw, so no update cycle can be run against this
				/// port.
				/// </summary>
				public IUpdateResult UpdateHelperPre_All()
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPre_This()
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
				{
					throw new NotImplementedException();
				}

				public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
				{
					throw new NotImplementedException();
				}

				public void GetHelper()
				{
					throw new NotImplementedException();
				}

				public IProjectCore Project
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool AutoUpdate
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
				{
					get { throw new NotImplementedException(); }
				}

				public string TableName
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public int Index
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool ToDelete
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				/// <summary>
				/// Equals with an iDataItem argument throws as well, so this stub cannot be matched
				/// through that overload.
				/// </summary>
				public bool Equals(iDataItem Item)
				{
					throw new NotImplementedException();
				}

				public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException();
				}

				public iPassivePort Owner
				{
					get { throw new NotImplementedException(); }
				}

				public bool ReRouteAtMove
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool IsCombination
				{
					get { throw new NotImplementedException(); }
				}

				public bool ChangeOnlyOwnStatus
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool DebugActive
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool AppConfigCompleted
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public iBaseImage OverlayAppConfig
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}
			}

			/// <summary>
			/// Project stub whose only usable member is GetCore; the name, combination and
			/// resource-mapping members throw.
			/// </summary>
			public class ProjectStub : IProjectCore
			{
				/// <summary>
				/// Returns the Get_Test field typed as the interface, so a test reaches the
				/// concrete stubs through Get_Test while the caller only sees IProjectGetCore.
				/// </summary>
				public IProjectGetCore GetCore
				{
					get { return Get_Test; }
				}

				/// <summary>
				/// Created with the project stub, so GetCore never returns null unless a test
				/// replaces this field.
				/// </summary>
				public ProjectGetStub Get_Test = new ProjectGetStub();

				public System.Collections.ObjectModel.ObservableCollection<IProjectCore> CombinationProjects
				{
					get { throw new NotImplementedException(); }
				}

				public iBaseObjectProvider BaseObjectProvider
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public bool IsCombination
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public void SetResourceMapping(int Index, int Mapping)
				{
					throw new NotImplementedException();
				}

				public string Name
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				/// <summary>
				/// Update and EnableUndo throw, so anything that writes back to the project fails
				/// against this stub.
				/// </summary>
				public IUpdateResult Update(iDataItem itemToUpdate)
				{
					throw new NotImplementedException();
				}

				public string GetBindedBaseTableName(string bindTableName, int bindIndex)
				{
					throw new NotImplementedException();
				}

				public void EnableUndo(IUndoAddData undo)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Aggregates the lookup stubs; five getters return public fields created at
			/// construction, and the remaining getters throw.
			/// </summary>
			public class ProjectGetStub : IProjectGetCore
			{

				public iProjectGetActiveConnector ActiveConnector
				{
					get { return ActiveConnectorTest; }
				}
				/// <summary>
				/// Public field paired with the ActiveConnector getter; a test sets
				/// CountDeviceActiveConnectorsTest on this instance.
				/// </summary>
				public ProjectGetActiveConnectorStub ActiveConnectorTest = new ProjectGetActiveConnectorStub();



				public iProjectGetActivePort ActivePort
				{
					get { return ActivePort_Test; }
				}
				/// <summary>
				/// Public field paired with the ActivePort getter; a test fills ByDeviceNumber_Test
				/// on this instance.
				/// </summary>
				public ProjectGetActivePortStub ActivePort_Test = new ProjectGetActivePortStub();



				public iProjectGetBaseObject BaseObject
				{
					get { return BaseObjectTest; }
				}
				/// <summary>
				/// Public field paired with the BaseObject getter; a test fills ByIdTest on this
				/// instance.
				/// </summary>
				public ProjectGetBaseObjectStub BaseObjectTest = new ProjectGetBaseObjectStub();



				public iProjectGetPassiveDevice PassiveDevice
				{
					get { return PassiveDevice_Test; }
				}
				/// <summary>
				/// Public field paired with the PassiveDevice getter; a test sets UsedDeviceNr_Test
				/// on this instance.
				/// </summary>
				public ProjectGetPassiveDeviceStub PassiveDevice_Test = new ProjectGetPassiveDeviceStub();



				/// <summary>
				/// Returns ResourceStub, which is declared further down; field initialisers run
				/// when the object is constructed, before any getter is called, so the order of
				/// declarations does not matter.
				/// </summary>
				public IProjectGetResources Resources
				{
					get { return ResourceStub; }
				}

				public iProjectGetPassiveAppModule PassiveAppModul
				{
					get { throw new NotImplementedException(); }
				}
				public ProjectGetResourcesStub ResourceStub = new ProjectGetResourcesStub();

				public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetCombinationProject CombinationProject
				{
					get { throw new NotImplementedException(); }
				}

				public IProjectGetAppConfigItem AppConfigItem
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetDeviceInitDataInput DeviceInitDataInput
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
				{
					get { throw new NotImplementedException(); }
				}

				public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetPassivePort PassivePort
				{
					get { throw new NotImplementedException(); }
				}

				public iProjectGetPassiveCombinations PassiveCombination
				{
					get { throw new NotImplementedException(); }
				}

				public IProjectGetDeviceConfigData DeviceConfigData
				{
					get { throw new NotImplementedException(); }
				}
			}

			/// <summary>
			/// Passive device lookup; only UsedDeviceNr and ByIndex return without throwing.
			/// </summary>
			public class ProjectGetPassiveDeviceStub : iProjectGetPassiveDevice
			{
				public List<iPassiveDevice> All()
				{
					throw new NotImplementedException();
				}

				public List<iPassiveDevice> WithStatus(iStatus status)
				{
					throw new NotImplementedException();
				}

				public int Count
				{
					get { throw new NotImplementedException(); }
				}

				/// <summary>
				/// Null until a test assigns it, and UsedDeviceNr then also returns null.
				/// </summary>
				public int[] UsedDeviceNr_Test;

				/// <summary>
				/// Returns null for every index, including negative or out-of-range ones, so the
				/// caller gets no device object from this stub.
				/// </summary>
				public iPassiveDevice ByIndex(int index)
				{
					return null;
				}

				public int[] UsedDeviceNr
				{
					get { return UsedDeviceNr_Test; }
				}
			}

			/// <summary>
			/// Active connector lookup; the connector count and ByIndex return values, every other
			/// lookup throws.
			/// </summary>
			public class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
			{
				/// <summary>
				/// Value returned by the explicitly implemented count below; it defaults to 0 when
				/// a test does not set it.
				/// </summary>
				public int CountDeviceActiveConnectorsTest;
				/// <summary>
				/// Explicit implementation, so the count is reachable only through an
				/// iProjectGetActiveConnector reference, not through a variable of this stub type.
				/// </summary>
				int iProjectGetActiveConnector.CountDeviceActiveConnectors
				{
					get
					{
						return CountDeviceActiveConnectorsTest;
					}
				}

				public List<iActiveConnector> All()
				{
					throw new NotImplementedException();
				}

				public List<iActiveConnector> AllNeedRouting()
				{
					throw new NotImplementedException();
				}

				public iActiveConnector AtGridPoint(GridPoint point)
				{
					throw new NotImplementedException();
				}

				public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// This and the other explicit implementations in this class throw, and like the
				/// count they can only be called through the interface.
				/// </summary>
				iActiveConnector iProjectGetActiveConnector.ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// Always returns null, whatever index is passed.
				/// </summary>
				public iActiveConnector ByIndex(int index)
				{
					return null;
				}

				iActiveConnector iProjectGetActiveConnector.CombinationConnectorWithNet(int Net)
				{
					throw new NotImplementedException();
				}

				List<iActiveConnector> iProjectGetActiveConnector.OfActivePort(iActivePort theport)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// This public two-argument OfActivePort overload throws just like the explicit
				/// one-argument version above.
				/// </summary>
				public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
				{
					throw new NotImplementedException();
				}

				iActiveConnector iProjectGetActiveConnector.NetSource(int net)
				{
					throw new NotImplementedException();
				}

				int iProjectGetActiveConnector.CountWithNet(int net)
				{
					throw new NotImplementedException();
				}

				public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
				{
					throw new NotImplementedException();
				}

				public List<iActiveConnector> WithStatus(iStatus status)
				{
					throw new NotImplementedException();
				}

				public List<iActiveConnector> WithNet(int net)
				{
					throw new NotImplementedException();
				}

				public iActiveConnector SubNetSource(iActiveConnector actCon)
				{
					throw new NotImplementedException();
				}


				public List<iActiveConnector> AllNotConnected()
				{
					throw new NotImplementedException();
				}

				public iActiveConnector LastInTable()
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Active port lookup; only ByDeviceNumber returns data, from the dictionary a test
			/// fills.
			/// </summary>
			public class ProjectGetActivePortStub : iProjectGetActivePort
			{
				public List<iActivePort> All()
				{
					throw new NotImplementedException();
				}

				public iActivePort AtGridPoint(GridPoint point)
				{
					throw new NotImplementedException();
				}

				public List<iActivePort> ByBinding(string bindTableName, int bindIndex)
				{
					throw new NotImplementedException();
				}

				public iActivePort ByIndex(int index)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// Maps device numbers to port lists; a test adds entries keyed by the numbers it
				/// expects to be requested.
				/// </summary>
				public Dictionary<int, List<iActivePort>> ByDeviceNumber_Test = new Dictionary<int, List<iActivePort>>();
				public List<iActivePort> ByDeviceNumber(int deviceNumber)
				{
					List<iActivePort> aPortList;
					// TryGetValue leaves aPortList null when the key is missing, so with only key
					// 1 stored, ByDeviceNumber(2) returns null rather than an empty list; the
					// stored list instance itself is returned, not a copy.
					ByDeviceNumber_Test.TryGetValue(deviceNumber, out aPortList);
					return aPortList;
				}

				public List<iActivePort> OfCombinationProject(string combinationName)
				{
					throw new NotImplementedException();
				}

				public List<iActivePort> WithStatus(iStatus status)
				{
					throw new NotImplementedException();
				}

				public System.Windows.Rect BoundsAtGridPoint(GridPoint testPoint)
				{
					throw new NotImplementedException();
				}

				public System.Windows.Rect BoundsAtGridPoint(int x, int y)
				{
					throw new NotImplementedException();
				}

				public int Count()
				{
					throw new NotImplementedException();
				}


				public List<iActivePort> OfAppModulesAndCombinations()
				{
					throw new NotImplementedException();
				}


				public List<int> IsCollisionWithActivePort(Rect area)
				{
					throw new NotImplementedException();
				}

				public Rect[] BoundsInArea(Rect targetArea)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Base object lookup backed by ByIdTest; the From... conversions throw.
			/// </summary>
			public class ProjectGetBaseObjectStub : iProjectGetBaseObject
			{
				/// <summary>
				/// Linear search in list order; with two entries sharing an id the earlier one is
				/// returned, and with no match the result is null.
				/// </summary>
				public IBaseIdObject ById(string id)
				{
					foreach (var item in ByIdTest)
					{
						// String equality is ordinal and case-sensitive, so ids differing only in
						// case do not match; a null id matches an item whose Id is also null.
						if (item.Id == id)
							return item;
					}
					return null;
				}

				public List<IBaseIdObject> ByIdTest = new List<IBaseIdObject>();

				public iBaseObject FromProjectObject(iId_Item pObjectitem)
				{
					throw new NotImplementedException();
				}

				public iBaseObject FromTable(string TableName, int Index)
				{
					throw new NotImplementedException();
				}

				public iBaseObject FromActivePort(iActivePort aport)
				{
					throw new NotImplementedException();
				}


				public iBaseObject FromActivePort_ByIndex(int index)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Resource lookup; only ByIndex reads ResourceItems, every other member throws.
			/// </summary>
			public class ProjectGetResourcesStub : IProjectGetResources
			{

				/// <summary>
				/// Filled by a test; its order decides which item ByIndex returns when several
				/// share an Index.
				/// </summary>
				public List<IResourceItem> ResourceItems = new List<IResourceItem>();
				/// <summary>
				/// Throws even when ResourceItems holds entries, so the full list is not available
				/// through All.
				/// </summary>
				public IResourceItem[] All
				{
					get { throw new NotImplementedException(); }
				}

				public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
				{
					throw new NotImplementedException();
				}

				public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Cyvofen.Core.Interfaces.Enums.ResourceType Type)
				{
					throw new NotImplementedException();
				}

				public IResourceItem ByIndex(int Index)
				{
					// List.Find returns the first item whose Index equals the argument, or null
					// when none does; for items with Index 4 and 7, ByIndex(5) returns null.
					return ResourceItems.Find(item => item.Index == Index);
				}

				public IResourceItem[] AllGlobalOfCombination(string combinationName)
				{
					throw new NotImplementedException();
				}

				public int CountOfType(Cyvofen.Core.Interfaces.Enums.ResourceType resType)
				{
					throw new NotImplementedException();
				}
			}
		}
	}
}
