/*
 * Tests the bind table name and bind index of FastSwitchOffElement_VM through a test fixture
 * nested in the view model's own partial class, together with the stubs those tests need. Each
 * test builds an element twice: first from a PassiveDeviceStub whose table name or index it sets,
 * then from a generated data item element list and a ProjectStubTemplate. It runs the shared
 * BindItemTest checks on both instances. It also reads the matching verification item from the
 * element's Items and checks that its changed flag starts false, turns true after an edit, and
 * that Value and VerificationValue agree. PassiveDeviceStub, PassivePortStub and BasePortStub
 * mainly carry ids, ownership and table data, and most of their other members throw
 * NotImplementedException when read or called. FSO_InputStub lets a test choose the input usage
 * mode that an input element reports.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{    
    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement, iDataItem, iBindItem
    {        
        #region fields
        /// <summary>
        /// Delegate type for a method that takes only a sender and returns nothing, the same shape
        /// as the Action&lt;object&gt; events declared on the stubs below.
        /// </summary>
        private delegate void voidSenderDelegate(object sender);
        #endregion fields

        #region testfixture

        private partial class TestFastSwitchOffElemtent
        {
            /// <summary>
            /// Tests für BindTableName
            /// </summary>
            [TestAttribute]
            public void Test_BindTableName()
            {
                // The stub constructor gives the device fourteen ports and a ProjectStubTemplate
                // project, and sets its table name to PassiveDevice.Table_Name.
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");

                // Overwrites the default table name so that the equality check further down proves
                // the element copied the device's value and not some shared default.
                passiveDevice.TableName = "TestName";

                // The element id is the device id followed by the control extension and then the
                // element extension. The device is passed along as the source of the element's
                // bind data.
                var element = new FastSwitchOffElement_VM(passiveDevice.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                                                       FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, passiveDevice);

                // Looks the verification item up by its column name. If no item has that name, or
                // it is not an IVerificationValue, iVer is null and the next line throws a
                // NullReferenceException instead of failing an assertion.
                var iVer = element.Items.FirstOrDefault(item => item.Name == "BIND_TABLE_NAME") as IVerificationValue;

                // Right after construction nothing has been edited yet, so the changed flag must
                // be false and the value must equal its verification value.
                Assert.IsFalse(iVer.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(iVer.Value, iVer.VerificationValue, "Daten falsch");
                // The element's BindTableName must be the table name set on the device, here
                // "TestName".
                Assert.AreEqual(passiveDevice.TableName, element.BindTableName, "BindTableName nicht der TableName des PassiveDevice");

                // Runs the shared BindItemTest checks for the table name and its change event on
                // the element built from the device.
                BindItemTest.TestBindTableName(element);
                BindItemTest.TestBindTableNameChangedEvent(element);
                
                // Wiederholung mit instanz die aus einer IDataItemElementList erstellt wird
                element = new FastSwitchOffElement_VM(GenerateDataItemElements(), new ProjectStubTemplate());
                                
                // The same shared checks on the instance built from the generated element list, so
                // both constructors are covered.
                BindItemTest.TestBindTableName(element);
                BindItemTest.TestBindTableNameChangedEvent(element);

                // Fetched again because the element was replaced, and the earlier iVer still
                // belongs to the first instance.
                iVer = element.Items.FirstOrDefault(item => item.Name == "BIND_TABLE_NAME") as IVerificationValue;

                // Appending "t1" always produces a different string, for example "Name" becomes
                // "Nament1" is avoided; "Name" becomes "Namet1". The setter therefore has a real
                // change to record.
                element.BindTableName = element.BindTableName + "t1";

                // After an edit the changed flag must be set, while Value and VerificationValue
                // are still expected to be equal.
                Assert.IsTrue(iVer.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(iVer.Value, iVer.VerificationValue, "Daten falsch");
            }

            /// <summary>
            /// Tests für BindIndex
            /// </summary>
            [TestAttribute]
            public void Test_BindIndex()
            {
                // Same setup as in the table name test: a device stub with fourteen ports and a
                // default index of 0.
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub("CyvofenID_cut");

                // 10 differs from the int default of 0, so the assertion below can only pass if
                // the element copied the device's index.
                passiveDevice.Index = 10;

                // Id and source device are built exactly as in Test_BindTableName, so the two
                // tests differ only in the column they check.
                var element = new FastSwitchOffElement_VM(passiveDevice.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                                                       FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, passiveDevice);

                // Looks up the index column by name. A missing or non-verification item gives null
                // here, and the next line then throws.
                var iVer = element.Items.FirstOrDefault(item => item.Name == "BIND_INDEX") as IVerificationValue;

                // A freshly constructed element must report no change on its index item, and its
                // value must match the verification value.
                Assert.IsFalse(iVer.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(iVer.Value, iVer.VerificationValue, "Daten falsch");
                // The element's BindIndex must equal the device's Index, here 10.
                Assert.AreEqual(passiveDevice.Index, element.BindIndex, "Bindindex nicht der Index des PassiveDevice");

                // Runs the shared BindItemTest checks for the index and its change event on the
                // element built from the device.
                BindItemTest.TestBindIndex(element);
                BindItemTest.TestBindIndexChangedEvent(element);


                // Wiederholung mit instanz die aus einer IDataItemElementList erstellt wird
                element = new FastSwitchOffElement_VM(GenerateDataItemElements(), new ProjectStubTemplate());

                // The same shared checks on the instance built from the generated element list.
                BindItemTest.TestBindIndex(element);
                BindItemTest.TestBindIndexChangedEvent(element);

                // Re-read from the new instance, because the earlier iVer belongs to the replaced
                // element.
                iVer = element.Items.FirstOrDefault(item => item.Name == "BIND_INDEX") as IVerificationValue;

                // Adding 1 always yields a different int, even at int.MaxValue, which wraps to
                // int.MinValue in the default unchecked context. For example, 10 becomes 11, so
                // the setter always sees a change.
                element.BindIndex = element.BindIndex + 1;

                // The edit must set the changed flag, and value and verification value must still
                // agree.
                Assert.IsTrue(iVer.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(iVer.Value, iVer.VerificationValue, "Daten falsch");

            }

            /// <summary>
            /// Base port whose only usable member is Id. Reading any other property, or calling
            /// Find, throws NotImplementedException.
            /// </summary>
            public class BasePortStub : iBasePort
            {
                /// <summary>
                /// Stores the given id. PassivePortStub passes its own id here, so a port and its
                /// base port share one id.
                /// </summary>
                public BasePortStub(string basePortId)
                {
                    Id = basePortId;
                }

                #region iBasePort

                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseConnector[] Connectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public GridRect Bounds
                {
                    get { throw new NotImplementedException(); }
                }

                public GridSize Size
                {
                    get { throw new NotImplementedException(); }
                }

                public BasePortImages Images
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion iBasePort

                #region iBaseIdObject
                /// <summary>
                /// Settable id, the one piece of data this stub holds.
                /// </summary>
                public string Id { get; set; }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
                #endregion iBaseIdObject

                #region iBaseIcon
                public bool Visible
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion iBaseIcon
            }

            /// <summary>
            /// Helper for test case
            /// </summary>
            public class PassiveDeviceStub : iPassiveDevice
            {
                /// <summary>
                /// Builds a device whose ports all follow the pattern "&lt;id&gt;-&lt;suffix&gt;".
                /// With the id used in the tests, the first port is "CyvofenID_cut-AI1".
                /// </summary>
                public PassiveDeviceStub(string id)
                {
                    // The list must exist before the ports are added below.
                    Ports = new List<iPassivePort>();                                   
                    
                    Id = id;
                    // Gives the device a project stub, so code that reads Project gets an object
                    // instead of null.
                    Project = new ProjectStubTemplate();
                    // Default table name. A test may overwrite it afterwards, as
                    // Test_BindTableName does.
                    TableName = PassiveDevice.Table_Name;

                    // Ansteuerung Ausgänge, Setzen (z.b. Bag setzen)
                    Ports.Add(new PassivePortStub(id + "-AI1") { Owner = this });
                    // Seven ports with the A prefix: six numbered inputs and an encoder counter.
                    // Each one's Owner points back to this device.
                    Ports.Add(new PassivePortStub(id + "-AI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AEncoderCounter") { Owner = this });

                    // Feedback vom Verteiler -> Überprüfung, DI
                    Ports.Add(new PassivePortStub(id + "-BI1") { Owner = this });
                    // Seven matching ports with the B prefix, which makes fourteen ports in total.
                    // These are also owned by this device.
                    Ports.Add(new PassivePortStub(id + "-BI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BEncoderCounter") { Owner = this });
                }

                #region iPassiveDevice
                public int DeviceNr
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Plain settable list, filled by the constructor and open to changes by a test.
                /// </summary>
                public List<iPassivePort> Ports { get; set; }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion iPassiveDevice

                #region iBaseIdobject
                public event Action<object> EventStatusChanged;

                /// <summary>
                /// Reading Status throws, so any code under test that needs a device status cannot
                /// run against this stub.
                /// </summary>
                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Settable id. The tests read it to build the element id.
                /// </summary>
                public string Id { get; set; }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// All update and get helpers on this stub throw NotImplementedException when
                /// called.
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
                #endregion iBaseIdobject

                #region iDataItem
                /// <summary>
                /// Set in the constructor to a ProjectStubTemplate, but a test may replace it.
                /// </summary>
                public IProjectCore Project { get; set; }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Plain property, so the value a test assigns is exactly what the element under
                /// test reads.
                /// </summary>
                public string TableName { get; set; }

                /// <summary>
                /// Plain property that starts at 0 until a test assigns it.
                /// </summary>
                public int Index { get; set; }

                public bool ToDelete
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Equals(iDataItem) throws, so comparing this stub as a data item is not
                /// supported.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns null, so callers get no base object for the device. Because the method
                /// is virtual, a derived stub can return one.
                /// </summary>
                public virtual IBaseIdObject GetBase()
                {
                    return null;
                }
                #endregion iDataItem

                #region PassiveDeviceStub implementation

                /// <summary>
                /// Throws when called, so nothing can rebuild the ports after the constructor has
                /// filled them.
                /// </summary>
                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }
                #endregion PassiveDeviceStub implementation
            }

            /// <summary>
            /// Passive port that holds an id, an owner and a base port. Nearly all its other
            /// members throw NotImplementedException.
            /// </summary>
            public class PassivePortStub : iPassivePort
            {
                #region fields
                /// <summary>
                /// Public field set once in the constructor and returned by GetBase.
                /// </summary>
                public iBasePort _basePort;
                #endregion fields



                /// <summary>
                /// Creates the base port with the same id, so GetBase().Id equals this port's Id.
                /// </summary>
                public PassivePortStub(string id)
                {
                    Id = id;
                    _basePort = new BasePortStub(id);
                }

                #region iPassivePort

                /// <summary>
                /// Settable owner. PassiveDeviceStub sets it to itself for every port it creates.
                /// </summary>
                public iId_Item Owner { get; set; }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public iPassiveText FindText(string id)
                {
                    // FindText throws when called, and the Texts property above throws too.
                    throw new NotImplementedException();
                }

                public List<iActivePort> ActivePorts
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool IsMultipleActiveAllowed
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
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

                public string NameExtension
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

                public string Unit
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

                public double Factor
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
                /// BaseObjectId throws when read; the base object is reached through GetBase
                /// instead.
                /// </summary>
                public string BaseObjectId
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion iPassivePort
                #region iBaseIdobject
                /// <summary>
                /// Settable id, the same value given to the base port.
                /// </summary>
                public string Id { get; set; }

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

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
                #endregion iBaseIdobject
                #region iDataItem
                /// <summary>
                /// Unlike the device stub, this port has no project, and both getter and setter
                /// throw.
                /// </summary>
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

                public ObservableCollection<IDataItemElement> Items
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

                public virtual IBaseIdObject GetBase()
                {
                    // Returns the BasePortStub created in the constructor, which carries the same
                    // id as this port.
                    return _basePort;
                }
                #endregion iDataItem
                #region iBindItem
                /// <summary>
                /// Change events for the bind members, declared for iBindItem; BindIndex and
                /// BindTableName themselves throw when read or set.
                /// </summary>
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
                #endregion iBindItem

                /// <summary>
                /// ChangeOnlyOwnStatus throws when read or set.
                /// </summary>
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
            }
        }
        #endregion testfixture
    }

    /// <summary>
    /// Teststub
    /// </summary>
    public class FSO_InputStub : FastSwitchOffInputElementStubTemplateEmpty
    {
        /// <summary>
        /// Public field a test sets to choose the mode. If it is never set, it holds
        /// default(eFS_InputUsage).
        /// </summary>
        public eFS_InputUsage Test_Mode;
        /// <summary>
        /// Overrides the template's Mode so that it always returns the current Test_Mode, letting a
        /// test switch the reported input usage between reads.
        /// </summary>
        public override eFS_InputUsage Mode
        {
            get
            {
                return Test_Mode;
            }
        }
    }
}
