/*
 * Supplies the recording and checking helpers and the hand-written test doubles used by the nested
 * Test_Process_DevicePortsInput_DevicePortsOutput fixture. Progress reports arrive through
 * sendJobProgressCallback, which stores them in call order, and verifyProgressList later compares
 * such a list pair by pair against an expected list. The stubs form a tree: ProjectStub.GetCore
 * returns a ProjectGetStub, and its properties hand out further stubs held in public fields. A
 * test fills fields such as UsedDeviceNr_Test, ByDeviceNumber_Test, ByIdTest, ResourceItems and
 * CountDeviceActiveConnectorsTest before running the code under test, which reads them back
 * through the interface members. Other members throw NotImplementedException, apart from two
 * ByIndex methods that return null, so the code under test can only use the field-backed queries.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.CyraBex.Builder;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;


namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {

        #region Process_DevicePortsInput_DevicePortsOutput

        #region Hilfsklassen

        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {

            #region Verify-Methoden
            /// <summary>
            /// Takes the expected sequence as list1 and the actual sequence as list2, matching the
            /// order of NUnit's Assert.AreEqual(expected, actual). Each position is checked first
            /// on its progress percentage (Key) and then on its message (Value). The first mismatch
            /// stops the check. Example: expected [(50,"A"),(100,"B")] against actual
            /// [(50,"A"),(90,"B")] passes the count and the first pair, then fails on Key at index
            /// 1 with the percentage message. Two empty lists pass.
            /// </summary>
            private void verifyProgressList(List<KeyValuePair<int, string>> list1, List<KeyValuePair<int, string>> list2)
            {
                // The count check has to come first. It guarantees that list2[i] exists for every
                // index the loop visits. Without it, a shorter actual list would throw
                // ArgumentOutOfRangeException instead of failing with a readable message. An
                // actual list with extra entries would also pass unnoticed.
                Assert.AreEqual(list1.Count, list2.Count, "Die Anzahl der erwarteten Fortschrittsmeldungen entspricht nicht der Tatsächlichen Anzahl an Fortschrittsmeldungen");

                // Walks by index rather than zipping the lists, so the comparison is strictly
                // positional. The same entries in a different order fail.
                for (int i = 0; i < list1.Count; i++)
                {
                    var item1 = list1[i];

                    // Compares the integer progress values. A report that carries the right
                    // message at the wrong percentage fails here.
                    Assert.AreEqual(item1.Key, list2[i].Key, "Der erwartete prozentuale Fortschritt entspricht nicht dem Tatsächlichen ");

                    // Reads the same expected element again; item2 and item1 refer to the same
                    // pair.
                    var item2 = list1[i];

                    // Compares the message strings with ordinary string equality, so case and
                    // whitespace must match exactly.
                    Assert.AreEqual(item2.Value, list2[i].Value, "Die erwartete Id entspricht nicht der Tatsächlichen Id");
                }
            }
            #endregion

            /// <summary>
            /// Holds every progress report in arrival order. Duplicates and out-of-range
            /// percentages are kept as they come, so the verification sees exactly what was sent.
            /// It is created with the fixture instance, so all reports sent to one instance end up
            /// in the same list.
            /// </summary>
            private List<KeyValuePair<int, string>> _ProgressList = new List<KeyValuePair<int, string>>();

            /// <summary>
            /// Public so that a test can pass this method as the progress callback to the code
            /// under test. Each call appends one (progress, message) pair without checking either
            /// value. A null message is stored as null, and a call repeated with the same values
            /// produces two entries.
            /// </summary>
            public void sendJobProgressCallback(int progress, string message)
            {

                // Appending keeps the list in the same order as the calls, which is the order
                // verifyProgressList compares against.
                _ProgressList.Add(new KeyValuePair<int, string>(progress, message));
            }

            #region StubKlassen

            /// <summary>
            /// Stands in for the project. Of its members, only GetCore works; every other member
            /// throws when used. Code under test can therefore reach the project data only through
            /// the GetCore query tree.
            /// </summary>
            public class ProjectStub : IProjectCore
            {
                /// <summary>
                /// Returns the Get_Test field on every read, not a copy. Anything a test configures
                /// on Get_Test, or on stubs reachable from it, is visible to the code under test.
                /// Assigning a new ProjectGetStub to Get_Test changes what later reads return.
                /// </summary>
                public IProjectGetCore GetCore
                {
                    get { return this.Get_Test; }

                }

                /// <summary>
                /// Created with the project stub, so GetCore never returns null unless a test
                /// assigns null here.
                /// </summary>
                public ProjectGetStub Get_Test = new ProjectGetStub();

                /// <summary>
                /// Reading this property throws. A code path under test that touches combination
                /// projects fails with NotImplementedException rather than seeing an empty
                /// collection.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<IProjectCore> CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Both accessors throw, so neither reading nor assigning the base object provider
                /// is possible through this stub.
                /// </summary>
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

                /// <summary>
                /// Throws for any arguments. A test reaching resource mapping fails immediately.
                /// </summary>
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
                /// Throws rather than returning an update result. The stub does not support write
                /// operations on project data.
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
            /// Answers the project's queries. The properties for active connectors, active ports,
            /// base objects, passive devices and resources each return a matching public stub
            /// field. The rest throw. Because each property returns its field directly, a test can
            /// configure, for example, ActivePort_Test.ByDeviceNumber_Test and the code under test
            /// sees that data through ActivePort.
            /// </summary>
            public class ProjectGetStub : IProjectGetCore
            {
                public iProjectGetActiveConnector ActiveConnector
                {
                    // Returns the same connector stub each time, so a value set on
                    // ActiveConnectorTest.CountDeviceActiveConnectorsTest is what the interface
                    // count reports.
                    get { return this.ActiveConnectorTest; }
                }

                /// <summary>
                /// Kept as the concrete stub type so a test can reach the setup fields that the
                /// interface does not expose.
                /// </summary>
                public ProjectGetActiveConnectorStub ActiveConnectorTest = new ProjectGetActiveConnectorStub();

                public iProjectGetActivePort ActivePort
                {
                    // Hands out the field itself. Ports added to its ByDeviceNumber_Test
                    // dictionary after this call are still visible through the returned reference.
                    get { return this.ActivePort_Test; }
                }

                public ProjectGetActivePortStub ActivePort_Test = new ProjectGetActivePortStub();



                /// <summary>
                /// Exposes the base object stub whose ById lookup searches the ByIdTest list.
                /// </summary>
                public iProjectGetBaseObject BaseObject
                {
                    get { return this.BaseObjectTest; }
                }

                public ProjectGetBaseObjectStub BaseObjectTest = new ProjectGetBaseObjectStub();

                /// <summary>
                /// Returns PassiveDevice_Test, whose UsedDeviceNr returns whatever array the test
                /// stored.
                /// </summary>
                public iProjectGetPassiveDevice PassiveDevice
                {
                    get { return this.PassiveDevice_Test; }
                }

                public ProjectGetPassiveDeviceStub PassiveDevice_Test = new ProjectGetPassiveDeviceStub();

                /// <summary>
                /// Returns ResourceStub. Its ByIndex searches the ResourceItems list filled by the
                /// test.
                /// </summary>
                public IProjectGetResources Resources
                {
                    get { return this.ResourceStub; }
                }

                public ProjectGetResourcesStub ResourceStub = new ProjectGetResourcesStub();


                #region Nicht Implementiert
                /// <summary>
                /// Every member in this group throws NotImplementedException when read. The code
                /// under test must not query app modules, device init data, passive ports,
                /// combinations or device config data through this stub.
                /// </summary>
                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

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


                #endregion
            }

            /// <summary>
            /// Provides only the list of used device numbers and a ByIndex that always returns
            /// null. All, WithStatus and Count throw.
            /// </summary>
            public class ProjectGetPassiveDeviceStub : iProjectGetPassiveDevice
            {
                /// <summary>
                /// Starts as null. Until a test assigns an array, UsedDeviceNr returns null rather
                /// than an empty array, so code that iterates it would throw
                /// NullReferenceException.
                /// </summary>
                public int[] UsedDeviceNr_Test;

                #region IProjectGetPassiveDevice Members

                public System.Collections.Generic.List<iPassiveDevice> All()
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iPassiveDevice> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public int Count
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Returns the array the test stored, not a copy, so changes to its elements after
                /// assignment are seen by the code under test.
                /// </summary>
                public int[] UsedDeviceNr
                {
                    get { return this.UsedDeviceNr_Test; }
                }

                #endregion

                /// <summary>
                /// Returns null for every index, including negative or out-of-range ones. Code
                /// under test gets no passive device object from this stub.
                /// </summary>
                public iPassiveDevice ByIndex(int index)
                {
                    return null;
                }
            }

            /// <summary>
            /// Connector query stub. Two members return values: the device connector count, which
            /// comes from a public field, and ByIndex, which always returns null. Every other query
            /// throws.
            /// </summary>
            public class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                #region iProjectGetActiveConnector Members

                public System.Collections.Generic.List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Explicit interface implementation, so the count is readable only through an
                /// iProjectGetActiveConnector reference, not through the stub type. Tests set it
                /// via CountDeviceActiveConnectorsTest.
                /// </summary>
                int iProjectGetActiveConnector.CountDeviceActiveConnectors
                {
                    get { return this.CountDeviceActiveConnectorsTest; }
                }

                /// <summary>
                /// Defaults to 0, so the stub reports zero device connectors unless a test assigns
                /// another value.
                /// </summary>
                public int CountDeviceActiveConnectorsTest;

                /// <summary>
                /// Explicit implementations like this one throw when called through the interface.
                /// The code under test must not look connectors up by binding and link.
                /// </summary>
                iActiveConnector iProjectGetActiveConnector.ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                iActiveConnector iProjectGetActiveConnector.CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// This one-argument overload is implemented explicitly, while the two-argument
                /// OfActivePort above is public. Both throw.
                /// </summary>
                System.Collections.Generic.List<iActiveConnector> iProjectGetActiveConnector.OfActivePort(iActivePort theport)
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

                #endregion

                #region IProjectGetActiveConnector Members


                public System.Collections.Generic.List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }

                #endregion

                /// <summary>
                /// Returns null for any index. A caller that dereferences the result without a null
                /// check throws NullReferenceException.
                /// </summary>
                public iActiveConnector ByIndex(int index)
                {
                    return null;
                }

                #region IProjectGetActiveConnector Members


                /// <summary>
                /// Throws. Sub-net source lookup is not available from this stub.
                /// </summary>
                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Port query stub. Only ByDeviceNumber gives results, drawn from a dictionary that
            /// tests fill per device number. All other lookups, including bounds and collision
            /// checks, throw.
            /// </summary>
            public class ProjectGetActivePortStub : iProjectGetActivePort
            {
                #region IProjectGetActivePort Members

                public System.Collections.Generic.List<iActivePort> All()
                {
                    throw new NotImplementedException();
                }

                public iActivePort AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActivePort ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Maps a device number to the ports a test wants returned for it. Created empty,
                /// so every lookup returns null until entries are added.
                /// </summary>
                public Dictionary<int, List<iActivePort>> ByDeviceNumber_Test = new Dictionary<int, List<iActivePort>>();

                /// <summary>
                /// TryGetValue sets value to null when the key is missing, so an unknown device
                /// number yields null, not an empty list. Example: with {1: [p1, p2]},
                /// ByDeviceNumber(1) returns that list and ByDeviceNumber(2) returns null. The
                /// stored list itself is returned, so a caller that modifies it also changes the
                /// dictionary's entry.
                /// </summary>
                public List<iActivePort> ByDeviceNumber(int deviceNumber)
                {
                    List<iActivePort> value;
                    // The bool result is ignored on purpose. The out parameter alone carries
                    // either the stored list or null.
                    ByDeviceNumber_Test.TryGetValue(deviceNumber, out value);
                    return value;
                }

                public System.Collections.Generic.List<iActivePort> OfCombinationProject(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActivePort> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public Rect BoundsAtGridPoint(GridPoint testPoint)
                {
                    throw new NotImplementedException();
                }

                public Rect BoundsAtGridPoint(int x, int y)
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

                #endregion
            }

            /// <summary>
            /// Base object stub. Only ById works; the lookups from project objects, tables and
            /// active ports throw.
            /// </summary>
            public class ProjectGetBaseObjectStub : iProjectGetBaseObject
            {
                #region iProjectGetBaseObject Members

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

                /// <summary>
                /// Searches ByIdTest from the front and returns the first element whose Id equals
                /// the argument, using ordinal string equality. Example: with items whose Ids are
                /// "A", "B", "B", ById("B") returns the second element, and ById("C") returns null.
                /// A null argument matches an item whose Id is null. A null element in the list
                /// throws NullReferenceException when its Id is read.
                /// </summary>
                public IBaseIdObject ById(string id)
                {
                    foreach (var item in this.ByIdTest)
                    {
                        // The == here compares string contents, not references, because Id is a
                        // string.
                        if (item.Id == id)
                        {
                            return item;
                        }
                    }

                    return null;
                }

                /// <summary>
                /// Order matters: when ids repeat, the earliest item wins. Starts empty, so ById
                /// returns null until a test adds objects.
                /// </summary>
                public List<IBaseIdObject> ByIdTest = new List<IBaseIdObject>();

                #endregion
            }

            /// <summary>
            /// Resource stub. Only ByIndex works, searching the ResourceItems list that tests fill.
            /// All, binding lookups, combination lookups and type counts throw.
            /// </summary>
            public class ProjectGetResourcesStub : IProjectGetResources
            {
                #region IProjectGetResources Members

                public IResourceItem[] All
                {
                    get { throw new NotImplementedException(); }
                }

                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// List.Find returns the first item whose Index equals the argument, or null when
                /// none matches. Example: with items of Index 4, 7, 7, ByIndex(7) returns the first
                /// item with Index 7 and ByIndex(5) returns null. A null entry in the list throws
                /// when its Index is read.
                /// </summary>
                public IResourceItem ByIndex(int Index)
                {
                    return ResourceItems.Find(item => item.Index == Index);
                }

                /// <summary>
                /// Public so tests can add resources directly; the stub keeps them in insertion
                /// order.
                /// </summary>
                public List<IResourceItem> ResourceItems = new List<IResourceItem>();

                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public int CountOfType(ResourceType resType)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }


            /// <summary>
            /// Active port double. Only ActiveConnectors returns data; every other property,
            /// handler and method throws when used, including Id and the update helpers. Only code
            /// under test that asks a port for its connectors can use this stub.
            /// </summary>
            public class ActivePortStub : iActivePort
            {
                /// <summary>
                /// Tests add the connectors that belong to this port here. The field starts as an
                /// empty list, so an unconfigured port reports no connectors.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors_test = new List<iActiveConnector>();

                /// <summary>
                /// Returns the field's list instance itself. Connectors added through either the
                /// property or the field appear in both, and the code under test can modify the
                /// test's list.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors
                {
                    get { return this.ActiveConnectors_test; }
                }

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

                /// <summary>
                /// Reading Id throws. This port stub cannot serve as a match in id-based lookups
                /// such as ProjectGetBaseObjectStub.ById.
                /// </summary>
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

                public System.Windows.Media.Imaging.WriteableBitmap Image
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

                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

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

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The update helper methods all throw, so this stub cannot take part in an update
                /// cycle.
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

            public partial class ActiveConnectorStub : iActiveConnector
            {

                /// <summary>
                /// Copies the given net number and id into the instance's Net and Id. Each stub
                /// connector thus carries the two values the test cares about. Example: new
                /// ActiveConnectorStub(3, "C1") gives a connector with Net 3 and Id "C1". Neither
                /// argument is checked, so a null id is stored as null.
                /// </summary>
                public ActiveConnectorStub(int Net, string Id)
                {
                    this.Net = Net;
                    this.Id = Id;
                }

                /// <summary>
                /// Both add and remove throw. Code under test that subscribes to the source flag
                /// change of a stub connector fails immediately.
                /// </summary>
                public event Action<bool> Event_SourceFlagChanged
                {
                    add
                    {
                        throw new NotImplementedException();
                    }
                    remove
                    {
                        throw new NotImplementedException();
                    }
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Reading the owning port throws. The stub connector cannot lead back to its port;
                /// only the port-to-connectors direction works, through
                /// ActivePortStub.ActiveConnectors.
                /// </summary>
                public iActivePort MyOwner
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Both accessors throw, so the connector's address can be neither read nor set on
                /// the stub.
                /// </summary>
                public int Address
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

                public event Action<object> Event_ADRESS_Changed;

                public int ConnectorLink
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

                public event Action<object> Event_COMBINATION_CONNECTOR_Changed;

                public bool Connected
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

            #endregion

        }

        #endregion

        #endregion
    }
}
