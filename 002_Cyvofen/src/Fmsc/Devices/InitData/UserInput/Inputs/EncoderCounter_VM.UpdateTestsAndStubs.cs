/*
 * Tests whether EncoderCounter_VM's update helpers return a result, and whether its bind index and
 * bind table name reach the matching verification items, using hand-built stubs. Each test points
 * the static Messages.Global at a MessagesStub. It then builds the view model against an
 * EncPassiveDeviceStubTemplate and calls one method or property. The device stub creates A-side
 * and B-side ports and registers a base port with the same id for each in a provider stub, reached
 * through the stub project. It also supplies a base device whose init values cover every input and
 * both encoder counters. prjStub records which items were updated and calls their update helpers
 * in a fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Windows.Forms;
using Cyvofen.Core.MVVM;

using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System.Windows;
using System.Windows.Controls;


namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    
    /// <summary>
    /// Initialisier-Daten Eingabe für den Encoder-Counter.
    /// Mindestens einer ist enthalten. Wenn zwei auf einem E-Box Board vorhanden sind, sind die Inputs AI1 - AI6,
    /// EncoderCounter und EncoderCounterPosZeroDetection der zweiten Achse zugeordnet, und hier BI1 ... BI6,
    /// BEncoderCounter und BEncoderCounterPosZeroDetection.
    /// </summary>
    public partial class EncoderCounter_VM : 
        InputConfig_VM,  // Grundfunktionalität der Baureiehe
        iEncoderCounter,  // Beinhaltet den Positionszeronachlauf zugeordneten Inputs (im IO-Netzwerk und lokal auf dem E-Box Board)

        iBindItem // für das Handling des Input, das für die Parallele Verarbeitung dieses Input lokal für E-Box zuständig ist
    {
       //#################################################################################################
        
        #region NUnit tests

        private partial class Test_EncoderCounter
        {
            /// <summary>
            /// Passes as long as UpdateHelperPre_This returns any non-null result; the content of
            /// the result is not checked.
            /// </summary>
            [Test]
            public void Test_UpdateHelperPre_This()
            {

                // Messages.Global is static, so it keeps its value between tests. Every test sets
                // it again before building the view model instead of relying on a value left by an
                // earlier test.
                Messages.Global = new Cyvofen.Core.Message.MessagesStub("STub");

                // The view model id starts with the device stub's id "Cyvofen_Id_cut", and its "B"
                // segment matches the B-prefixed ports that the device stub creates.
                EncoderCounter_VM Input_VM = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                // Called directly, without the preceding UpdateHelperPre_All call that
                // prjStub.Update makes, so this checks the method on its own.
                IUpdateResult res = Input_VM.UpdateHelperPre_This();

                Assert.AreNotEqual(null, res, "UpdateHelperPre_This Methode gibt null zurück");

            }

            /// <summary>
            /// Checks only that UpdateHelperPost_This returns a non-null result when given fresh
            /// results for both its own and the merged result.
            /// </summary>
            [Test]
            public void Test_UpdateHelperPost_This()
            {
                Messages.Global = new Cyvofen.Core.Message.MessagesStub("STub");

                EncoderCounter_VM Input_VM = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                // Both arguments are new, empty UpdateResult instances, so no earlier update
                // outcome feeds into the call.
                IUpdateResult res = Input_VM.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());

                Assert.AreNotEqual(null, res, "UpdateHelperPre_This Methode gibt null zurück");

            }

            /// <summary>
            /// Checks only that UpdateHelperPost_All returns non-null for a fresh merged result.
            /// </summary>
            [Test]
            public void Test_UpdateHelperPost_All()
            {
                Messages.Global = new Cyvofen.Core.Message.MessagesStub("STub");

                EncoderCounter_VM Input_VM = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                IUpdateResult res = Input_VM.UpdateHelperPost_All(new UpdateResult());

                Assert.AreNotEqual(null, res, "UpdateHelperPre_This Methode gibt null zurück");

            }
            /// <summary>
            /// Checks that the BIND_INDEX and BIND_TABLE_NAME entries of _pItemsList act as
            /// verification values. Before any change, each verification value must match the
            /// stored value and its changed flag must be false. After a change made through the
            /// BindIndex or BindTableName property, the flag must be true.
            /// </summary>
            [Test]
            public void TestBindingVerification()
            {
                Messages.Global = new Cyvofen.Core.Message.MessagesStub("STub");

                EncoderCounter_VM Input_VM = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                // If no item is named BIND_INDEX, or the item does not implement
                // IVerificationValue, indexItem is null and the cast on the next line throws a
                // NullReferenceException, which fails the test as an error rather than an
                // assertion failure.
                IVerificationValue indexItem = Input_VM._pItemsList.FirstOrDefault(item => item.Name == "BIND_INDEX") as IVerificationValue;

                // AreSame requires the verification value to be the very object held as the item's
                // Value, not just an equal one.
                Assert.AreSame(((IDataItemElement)indexItem).Value, indexItem.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(indexItem.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // The compound assignment reads BindIndex and writes it back through the setter,
                // e.g. 0 becomes 2. The item and its changed flag can only change if that setter
                // forwards the new value.
                Input_VM.BindIndex += 2;

                // After the change the index is compared by value with AreEqual, while the other
                // identity checks use AreSame.
                Assert.AreEqual(((IDataItemElement)indexItem).Value, indexItem.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsTrue(indexItem.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // Same lookup as for BIND_INDEX; a missing or non-verifying item again ends in a
                // NullReferenceException.
                IVerificationValue tableNameItem = Input_VM._pItemsList.FirstOrDefault(item => item.Name == "BIND_TABLE_NAME") as IVerificationValue;

                Assert.AreSame(((IDataItemElement)tableNameItem).Value, tableNameItem.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(tableNameItem.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // Appends to the current name through the property setter, e.g. "X" becomes
                // "XTest", so a new string object is assigned.
                Input_VM.BindTableName += "Test";

                // The verification value must be the same string instance now stored as the item's
                // Value, so the setter has to hand the new string on rather than keep the old one.
                Assert.AreSame(((IDataItemElement)tableNameItem).Value, tableNameItem.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsTrue(tableNameItem.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");
            }
            //#################################################################################################
            #region internal classes
            //## Base-, DataitemElemtente und Port-Objekte

            public class EncBasePortStubTemplate : iBasePort
            {
                /// <summary>
                /// Only the id is stored. The device stub creates one of these per passive port
                /// with the same id, so a lookup by port id in the provider stub finds it.
                /// </summary>
                public EncBasePortStubTemplate(string basePortId)
                {
                    Id = basePortId;
                }

                /// <summary>
                /// This getter and the other members below, except Id, throw
                /// NotImplementedException, so any code path under test that reads them fails the
                /// test immediately.
                /// </summary>
                public string Category
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iBaseConnector[] Connectors
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new System.NotImplementedException(); }
                }

                public GridRect Bounds
                {
                    get { throw new System.NotImplementedException(); }
                }

                public GridSize Size
                {
                    get { throw new System.NotImplementedException(); }
                }

                public BasePortImages Images
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new System.NotImplementedException(); }
                }

                string _id;
                /// <summary>
                /// Id is the only working member and the only one with a setter; the provider
                /// stub's Find matches on it.
                /// </summary>
                public string Id
                {
                    get { return _id; }
                    set { _id = value; }
                }

                /// <summary>
                /// Owner and Find throw as well, so a base port cannot be used to navigate further.
                /// </summary>
                public IBaseIdObject Owner
                {
                    get { throw new System.NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new System.NotImplementedException();
                }

                public bool Visible
                {
                    get { throw new System.NotImplementedException(); }
                }
            }

            

            /// <summary>
            /// Projektstub, der die aktualisierten Items protokolliert
            /// </summary>
            public class prjStub : ProjectStubTemplate
            {
                /// <summary>
                /// Not initialised here, so a caller must assign a dictionary before calling either
                /// implemented Update overload, or the first lookup throws a
                /// NullReferenceException. Each key is an updated item. The value is true only when
                /// that item is an iPassivePort whose Enable is true.
                /// </summary>
                public Dictionary<iDataItem, bool> Test_UpdatedItems;

                /// <summary>
                /// Calls the helpers in the order Pre_All, Pre_This, record, Post_All, Post_This,
                /// then returns whatever the base template's Update returns for the same item.
                /// </summary>
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    // Null for items that are not passive ports; the recorded flag is then false.
                    iPassivePort port = itemToUpdate as iPassivePort;

                    itemToUpdate.UpdateHelperPre_All();
                    itemToUpdate.UpdateHelperPre_This();
                    
                    // Dictionary.Add throws on a duplicate key, so an item updated twice is
                    // removed first. The dictionary then holds one entry per item, carrying the
                    // Enable state from the latest update.
                    if (Test_UpdatedItems.Keys.Contains(itemToUpdate))
                    {
                        Test_UpdatedItems.Remove(itemToUpdate);
                    }
                    
                    // Short-circuit evaluation means port.Enable is only read when the cast
                    // succeeded.
                    Test_UpdatedItems.Add(itemToUpdate, (port != null && port.Enable));

                    // In this overload Post_All runs before Post_This, the reverse of the per-item
                    // order in the array overload below.
                    itemToUpdate.UpdateHelperPost_All(new UpdateResult());
                    itemToUpdate.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());

                    return base.Update(itemToUpdate);
                }
                
                /// <summary>
                /// This overload and the next both throw, so tests can only drive updates through
                /// the single-item overload or the array overload with noRecursion.
                /// </summary>
                public override IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    throw new System.NotImplementedException();
                }

                public override IUpdateResult Update(iDataItem itemToUpdate, bool noRecursion)
                {
                    throw new System.NotImplementedException();
                }

                /// <summary>
                /// Runs in three passes and ignores noRecursion. For items X and Y the calls are
                /// X.Pre_All, Y.Pre_All, then X.Pre_This, record X, X.Post_This, then the same for
                /// Y, and finally X.Post_All and Y.Post_All. Every Pre_All therefore runs before
                /// any item's own update, and every Post_All runs after all of them.
                /// </summary>
                public override IUpdateResult Update(iDataItem[] itemsToUpdate, bool noRecursion)
                {
                    foreach(iDataItem di in itemsToUpdate)
                    {
                        di.UpdateHelperPre_All();
                    }

                    foreach(iDataItem di in itemsToUpdate)
                    {
                        iPassivePort port = di as iPassivePort;

                        di.UpdateHelperPre_This();
                        // Same remove-then-add step as in the single-item overload, so a duplicate
                        // item in the array keeps only its last recorded flag.
                        if (Test_UpdatedItems.Keys.Contains(di))
                        {
                            Test_UpdatedItems.Remove(di);
                        }
                        Test_UpdatedItems.Add(di, (port != null && port.Enable));
                        di.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());
                    }

                    foreach (iDataItem di in itemsToUpdate)
                    {
                        di.UpdateHelperPost_All(new UpdateResult());
                    }

                    // The results returned by the helpers are discarded; the caller always gets a
                    // new, empty UpdateResult.
                    return new UpdateResult();
                }
            }

            /// <summary>
            /// BasenObjekt Stub als Basis für iBasePort-Stub unten
            /// </summary>
            class bPortStub : BasePortStubTemplateEmpty
            {
                /// <summary>
                /// Backing value for the overridden Id; it is fixed once the constructor has set
                /// it.
                /// </summary>
                string _id;

                public bPortStub(string id)
                {
                    _id = id;
                }

                /// <summary>
                /// Only Id is overridden; everything else comes from BasePortStubTemplateEmpty.
                /// </summary>
                public override string Id{get {return _id;}}
            }

            /// <summary>
            /// BaseObjekt Device Stub das InitValues liefert.
            /// </summary>
            class bDevStub : BaseDeviceStubTemplateEmpty
            {
                /// <summary>
                /// Must be assigned before InitValues is read, or ToArray throws a
                /// NullReferenceException. The device stub fills it before handing out the object.
                /// </summary>
                public List<iBaseInitValue> Test_InitValues;
                public override iBaseInitValue[] InitValues
                {
                    get 
                    {
                        // ToArray copies the list into a new array on each read, so values added
                        // later do not appear in an array returned earlier.
                        return Test_InitValues.ToArray();
                    }
                }
            }

            /// <summary>
            /// Baseobject-Provider Stub mit Find-Methode
            /// </summary>
            class bopStub : BaseObjectProviderStubTemplateEmpty
            {
                /// <summary>
                /// Initialised on creation, so callers can add objects straight away.
                /// </summary>
                public List<IBaseIdObject> Test_AllBaseOjects = new List<IBaseIdObject>();

                public override IBaseIdObject Find(string baseObjectID)
                {
                    // Returns the first object whose Id matches, or null when none does. With
                    // duplicate ids, the one added earliest wins.
                    return Test_AllBaseOjects.FirstOrDefault(bO => bO.Id == baseObjectID);
                }
            }

            /// <summary>
            /// PassiveDeviceStub Tempalte implementeirt dezidiert nur bestimmte - notwendige Eigenschaften, die von der zu testenden Klasse gebraucht werden.
            /// </summary>
            public class EncPassiveDeviceStubTemplate : iPassiveDevice
            {
                /// <summary>
                /// Konstruktor des Template
                /// </summary>
                /// <param name="id">Id des Gerätes im Projektbaum</param>
                public EncPassiveDeviceStubTemplate(string id)
                {
                    // Ports must exist before the Add calls below. The project and provider are
                    // created next so that each port can be given the same project.
                    Ports = new List<iPassivePort>();
                    Id = id;
                    // One project instance, holding the provider stub, is shared by the device and
                    // all its ports, so a base-object lookup from any of them searches the same
                    // list.
                    ProjectStubTemplate prj = new ProjectStubTemplate();
                    bopStub bop = new bopStub();
                    prj.Test_BaseObjectProvider = bop;
                    Project = prj;

                    // The table name comes from PassiveDevice.Table_Name, so the stub reports the
                    // same table as a real passive device.
                    TableName = PassiveDevice.Table_Name;

                    // Ports are added in a fixed order: AI1 to AI6, then the four A encoder ports,
                    // then the same ten for B, twenty in total. Each id is the device id plus a
                    // suffix, e.g. "Cyvofen_Id_cut-AI1". Inside the initializer, this refers to
                    // the device stub, which becomes the port's Owner.
                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI1")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        // Ports[Ports.Count - 1] is the port added just before, so this line must
                        // follow its Add. It registers a base port under the same id, letting Find
                        // resolve every passive port.
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI2")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI3")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI4")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI5")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AI6")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    // The A encoder counter has four ports: counter, position zero, speed and
                    // direction. Only the counter port's id is used again below for its init
                    // values.
                    Ports.Add(new EncPassivePortStubTemplate(id + "-AEncoderCounter")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AEncoderCounterPosZero")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AEncoderCounterSpeed")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-AEncoderCounterDir")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    // The B side mirrors the A side with the same suffixes, so lookups built for
                    // the second set of ids find matching objects.
                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI1")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI2")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI3")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI4")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI5")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BI6")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BEncoderCounter")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BEncoderCounterPosZero")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BEncoderCounterSpeed")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));

                    Ports.Add(new EncPassivePortStubTemplate(id + "-BEncoderCounterDir")
                        {
                            Owner = this,
                            Project = prj,
                        });
                        bop.Test_AllBaseOjects.Add(new EncBasePortStubTemplate(Ports[Ports.Count - 1].Id));
                        
                        // The base device is created after the ports and stored in _BaseObject,
                        // which GetBase returns; it carries all the init values below.
                        bDevStub bdev = new bDevStub();
                        bdev.Test_InitValues = new List<iBaseInitValue>();
                        _BaseObject = bdev;

                        // Only the twelve plain inputs are listed here; the encoder ports get
                        // their own init values further down.
                        List<string> inputs = new List<string>() { "-AI1", "-AI2", "-AI3", "-AI4", "-AI5", "-AI6", "-BI1", "-BI2", "-BI3", "-BI4", "-BI5", "-BI6" };

                        // Each input gets six init values whose ids are device id, input suffix
                        // and extension, e.g. "Cyvofen_Id_cut-AI1" followed by the Mode extension.
                        // Twelve inputs times six gives 72 entries.
                        foreach (string inputExt in inputs)
                        {
                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.Mode,
                                Default = 0,
                            });

                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.InputVoltage,
                                Default = 0,
                            });

                            // The on filter defaults to 10 inside the range 2 to 250.
                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.OnFilter,
                                Default = 10,
                                MinValue = 2,
                                MaxValue = 250
                            });

                            // The off filter defaults to 20 inside the range 5 to 200, a different
                            // range from the on filter.
                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.OffFilter,
                                Default = 20,
                                MinValue = 5,
                                MaxValue = 200,
                            });

                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.ExternalTestMode,
                                Default = 0,
                            });

                            bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                            {
                                Id = id+inputExt + InputConfig_VM.Id_Extensions.TriggerMode,
                                Default = 0,
                            });
                        }

                        // The A counter's resolution entries set only a range, linear 2 to 9 and
                        // rotary 12 to 20, and leave Default unset. The speed calculation bases
                        // set only defaults, 3 for linear and 5 for rotary. This adds four
                        // entries, making 76 so far.
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinResolution,
                            MinValue = 2,
                            MaxValue = 9,
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotResolution,
                            MinValue = 12,
                            MaxValue = 20,
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase,
                            Default = 3
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase,
                            Default = 5
                        });
                        // Same four entries for the B counter, bringing the total to 80 init
                        // values.
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinResolution,
                            MinValue = 2,
                            MaxValue = 9,
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotResolution,
                            MinValue = 12,
                            MaxValue = 20,
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase,
                            Default = 3
                        });
                        bdev.Test_InitValues.Add(new BaseInitValueStubTemplate()
                        {
                            Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase,
                            Default = 5
                        });
                }

                /// <summary>
                /// DeviceNr, Texts, Status and most other iPassiveDevice members throw, so the code
                /// under test must reach the device only through Id, Ports, Project, TableName,
                /// Index and GetBase.
                /// </summary>
                public int DeviceNr
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                /// <summary>
                /// A settable list, so a test may replace or extend the ports that the constructor
                /// built.
                /// </summary>
                public List<iPassivePort> Ports { get; set; }

                public List<iPassiveText> Texts
                {
                    get { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// Set from the constructor argument; each port id above is derived from it.
                /// </summary>
                public string Id { get; set; }

                /// <summary>
                /// Declared only to satisfy the interface; nothing in the stub raises it.
                /// </summary>
                public event System.Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new System.NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new System.NotImplementedException();
                }

                /// <summary>
                /// All four update helpers throw, so passing this device to prjStub.Update would
                /// fail at its first helper call.
                /// </summary>
                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new System.NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new System.NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult,
                                                                      IUpdateResult mergedResult)
                {
                    throw new System.NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new System.NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new System.NotImplementedException();
                }

                /// <summary>
                /// Holds the shared ProjectStubTemplate from the constructor, whose base-object
                /// provider is the bopStub filled with the base ports.
                /// </summary>
                public IProjectCore Project { get; set; }

                public bool AutoUpdate
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// TableName is preset by the constructor. Index is never set there, so it stays 0
                /// unless a test assigns it.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

                public bool ToDelete
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new System.NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new System.NotImplementedException();
                }

                /// <summary>
                /// Public and set by the constructor to the base device stub. GetBase is virtual,
                /// so a derived stub can return a different base object.
                /// </summary>
                public IBaseIdObject _BaseObject;

                public virtual IBaseIdObject GetBase()
                {
                    return _BaseObject;
                }

                /// <summary>
                /// Throws, so the code under test must not ask this device to rebuild its ports.
                /// </summary>
                public void RefreshPorts()
                {
                    throw new System.NotImplementedException();
                }
            }

            //#################################################################################################
            #endregion
        }
        #endregion
    }
}
