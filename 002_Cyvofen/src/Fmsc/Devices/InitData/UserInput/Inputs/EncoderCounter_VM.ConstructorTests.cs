/*
 * NUnit tests, nested inside the view model so they can reach its private members such as
 * _pItemsList, _MyOwner and handler_iEncoderCounter_HasChanges, check how an EncoderCounter_VM is
 * built and what it shows afterwards. The view model is built in one of two ways: from an id
 * string and a stub passive device, or from an array of named DataItemElement values and a stub
 * project. Most tests first point Messages.Global at a stub. The assertions follow the
 * constructor's data into the item list: which items become verification values, which items are
 * subscribed to the change handler, and how that handler raises Event_HasChanges. Further tests
 * check Id, the generated text keys, and that TextName writes through to the passive port's Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using NUnit.Framework;
namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    public partial class EncoderCounter_VM : Cyvofen.Core.Interfaces.iEncoderCounter, Cyvofen.Core.Interfaces.iDataItem, Cyvofen.Core.Interfaces.iBindItem
    {
        #region erzeugen/kopieren

        private partial class Test_EncoderCounter
        {
            /// <summary>
            /// First the constructor must throw when given the id "Cyvofen_Id_cut+Input+A+EncCnt"
            /// and a device with no ports. Then it must succeed with a well-formed id and a fresh
            /// device.
            /// </summary>
            [Test]
            public void Test_Konstruktor_id_passiveDevice()
            {
                #region Arrange

                // Construction runs against a stub message sink, set before the view model exists.
                Messages.Global = new Cyvofen.Core.Message.MessagesStub("testmsg");
                EncPassiveDeviceStubTemplate passiveDevice = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                // An empty port list together with the malformed id is the case that must fail.
                passiveDevice.Ports = new List<iPassivePort>();
                EncoderCounter_VM cut = null;
                
                #endregion Arrange
                #region Act

                bool isException = false;

                try
                {
                    cut = new EncoderCounter_VM("Cyvofen_Id_cut+Input+A+EncCnt", passiveDevice, new dialogStub());
                    Assert.Fail("Keine Exception");
                }
                catch (AssertionException)
                {
                    // Assert.Fail throws AssertionException. Rethrowing it here keeps the general
                    // catch below from taking the "no exception" failure for the expected
                    // exception.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception type counts as the expected failure.
                    isException = true;
                }
                Assert.IsTrue(isException, "Keine Exception");

                // A new stub device is needed because the previous one had its port list emptied.
                passiveDevice = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");                
                cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+A+EncoderCounter", passiveDevice, new dialogStub());

                #endregion Act
                #region Assert

                Assert.IsTrue(cut.IsAvailable, "Element wurde falsch gekennzeichnet");
                // A record built from an id starts at Index 0, unlike the element-array
                // constructor, which keeps the given INDEX.
                Assert.AreEqual(0, cut.Index, "Ein neu erstellter Datensatz muß als Index 0 haben");
                // The handler is wrapped in a delegate so each item can be asked whether that
                // handler is registered. INDEX is skipped in this test only.
                voidSenderDelegate pEvent = new voidSenderDelegate(cut.handler_iEncoderCounter_HasChanges);
                foreach (IDataItemElement item in cut.Items)
                {
                    if (item.Name != iDataItem_statics.ColumnName_Index)
                    {
                        Assert.IsTrue(item.IsEventHandlerRegistered(pEvent), "Nicht an Event angemeldet " + item.Name);
                    }
                }
                #region Test Überschreiben

                // INDEX must stay a plain element. Each item checked below must instead have been
                // replaced by an IVerificationValue.
                IDataItemElement tDItem = cut._pItemsList.FirstOrDefault(item => item.Name == "INDEX");
                Assert.IsNotInstanceOf(typeof (DataItemElementVerificationValue), tDItem);

                // The as cast gives null both when the item is missing and when it was not
                // replaced, so IsNotNull covers both cases.
                IVerificationValue tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "ID") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                // The verification value must be seeded with the starting value and not flagged as
                // changed. The same three checks repeat for every replaced item.
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindIndex) as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindTableName) as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "MODE") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "COUNTING_DIRECTION") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "MOVEMENT_TYPE") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "RESOLUTION") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "STANDSTILL_SPEED") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");

                tVerifResolution = cut._pItemsList.FirstOrDefault(item => item.Name == "MAXIMUM_SPEED") as IVerificationValue;
                Assert.IsNotNull(tVerifResolution, "Element nicht ausgetauscht worden");
                Assert.AreEqual(tVerifResolution.Value, tVerifResolution.VerificationValue, "Wert falsch");
                Assert.IsFalse(tVerifResolution.VerificationValueIsChanged, "Darf nicht als geändert markiert sein");
                
                #endregion Test Überschreiben

                #endregion Assert
            }

            /// <summary>
            /// Builds the view model from ten named elements and a stub project, then checks the
            /// copied values, the subscriptions, the owner and the limits taken from the base
            /// object.
            /// </summary>
            [Test]
            public void Test_Konstruktor_dataItemElements_project()
            {
                #region Arrange

                ProjectStubTemplate project = new ProjectStubTemplate("Cyvofen_Id_cut");
                // The element names match the ones the id-based test expects to find. INDEX 20
                // shows that the given index is kept rather than reset to 0.
                DataItemElement[] dataItemElements = new DataItemElement[] {
                                
                    new DataItemElement("INDEX", 20),
                    new DataItemElement("ID", "Cyvofen_Id_cut+Inputs+A+EncoderCounter"),
                    new DataItemElement("MODE", eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3), 
                    new DataItemElement("MOVEMENT_TYPE", eEC_MovementType.Linear),
                    new DataItemElement("COUNTING_DIRECTION", eEC_CountingDirection.Normal), 
                    new DataItemElement("RESOLUTION", 2),
                    new DataItemElement("STANDSTILL_SPEED", 1),
                    new DataItemElement("MAXIMUM_SPEED", 1000),
                    new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                    new DataItemElement(BindItem.ColumnName_BindTableName, PassiveDevice.Table_Name)
                };

                Messages.Global = new Core.Message.MessagesStub("tMessage");

                #region Passiven Port für Maximalgeschwindigkeit

                bopStub bopstub = new bopStub();
                // The project stub's base object provider is swapped for one whose object list the
                // test fills.
                project.Test_BaseObjectProvider = bopstub;
                // The port id is the device id, a dash, the channel letter and "EncoderCounter",
                // here "Cyvofen_Id_cut-AEncoderCounter". The stub base object behind it supplies
                // the limits checked at the end: resolution 2 to 9 and a maximum speed of at most
                // 1500.
                bopstub.Test_AllBaseOjects.Add(new bPortStub("Cyvofen_Id_cut-AEncoderCounter"));

                #endregion Passiven Port für Maximalgeschwindigkeit

                #endregion Arrange
                #region Act
                
                EncoderCounter_VM cut = new EncoderCounter_VM(dataItemElements, project, new dialogStub());

                #endregion Act
                #region Assert

                // Equal counts mean the constructor neither adds nor drops items. The loop below
                // then matches each item by name and compares its value.
                Assert.IsTrue(dataItemElements.Count() == cut.Items.Count(), "Falsche Anzahl von DataItemElements");
                IDataItemElement tElem;
                foreach (var item in dataItemElements)
                {
                    tElem = cut._pItemsList.FirstOrDefault(pItem => pItem.Name == item.Name);
                    Assert.IsNotNull(tElem, "Element nicht gefunden");
                    Assert.AreEqual(item.Value, tElem.Value, "Wert falsch");
                }

                // Anmeldung an BaseProperties
                voidSenderDelegate voidPEvent = new voidSenderDelegate(cut.handler_iEncoderCounter_HasChanges);
                // Here every item, INDEX included, must be subscribed to the handler.
                foreach (IDataItemElement elem in cut.Items)
                {
                    Assert.IsTrue(elem.IsEventHandlerRegistered(voidPEvent), "Nicht an Event angemeldet");
                }

                // The owner is set from the project passed in.
                Assert.IsNotNull(cut._MyOwner, "Owner darf nicht null sein");

                #region Test Maximalgeschwindigkeit/Auflösung

                // A fresh instance is built for the limit checks.
                cut = new EncoderCounter_VM(dataItemElements, project, new dialogStub());
                // Resolution's range must be the 2 to 9 supplied by the stub base object, not a
                // default.
                Assert.AreEqual(9, cut.Resolution.Max, "Maxwert nicht aus Base geladen");
                Assert.AreEqual(2, cut.Resolution.Min, "Minwert nicht aus Base geladen");

                // The upper limit of StandstillSpeed follows the MAXIMUM_SPEED value. With 1000
                // given, StandstillSpeed.Max must be 1000, whether read through TextValue parsed
                // as int or through Value.
                Assert.AreEqual(int.Parse(cut.MaximumSpeed.TextValue), cut.StandstillSpeed.Max, "Maxwert nicht korrekt");
                Assert.AreEqual(cut.MaximumSpeed.Value, cut.StandstillSpeed.Max, "Maxwert nicht korrekt");
                Assert.AreEqual(1, cut.StandstillSpeed.Min, "Minwert nicht korrekt");

                // The chain of limits is as follows: the maximum speed value 1000 lies within 1 to
                // 1500 and in turn caps standstill speed, whose given value 1 sits at its own
                // lower bound.
                Assert.AreEqual(1500, cut.MaximumSpeed.Max, "Maxwert falsch berechnet");
                Assert.AreEqual(1, cut.MaximumSpeed.Min, "Minwert nicht korrekt");
                
                #endregion Test Maximalgeschwindigkeit/Auflösung

                #endregion Assert
            }

            /// <summary>
            /// Calling the change handler directly, with the fixture as sender, must raise
            /// Event_HasChanges.
            /// </summary>
            [Test]
            public void Test_handler_iEncoderCounter_HasChanges()
            {
                #region Arrange

                Messages.Global = new Core.Message.MessagesStub("testmsg");
                EncoderCounter_VM cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", 
                    new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());
                cut.Event_HasChanges += new EventHandler_iEncoderCounter_HasChanges(cut_Event_HasChanges);
                // NUnit reuses one fixture instance across tests, so the flag is reset to stop a
                // true left by an earlier run from passing this test.
                eventHasChangesTest = false;

                #endregion Arrange
                #region Act

                cut.handler_iEncoderCounter_HasChanges(this);

                #endregion Act
                #region Assert

                Assert.IsTrue(eventHasChangesTest, "Event nicht ausgelöst");


                #endregion Assert
            }

            /// <summary>
            /// Only records that the event fired. The sender is ignored.
            /// </summary>
            void cut_Event_HasChanges(object sender)
            {
                eventHasChangesTest = true;
            }

            /// <summary>
            /// Id must return exactly the string passed to the constructor, for channel B and for
            /// channel A.
            /// </summary>
            [Test]
            public void Test_Id()
            {
                #region Arrange

                Messages.Global = new Core.Message.MessagesStub("testmsg");
                EncoderCounter_VM cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                #endregion Arrange
                #region Act


                
                #endregion Act
                #region Assert

                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B+EncoderCounter", cut.Id, "Übergebene id nicht in Id verfügbar");

                cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+A+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A+EncoderCounter", cut.Id, "Übergebene id nicht in Id verfügbar");

                #region Test Überschreibung

                // The shared iDataItem_Tests helper is given the property name Id, the item name
                // ID, a start value and further values to try.
                iDataItem_Tests.TestDataItemElementGetOnly(cut,"Id","ID","Test1",new object[] {"Test2","Test3"});

                #endregion Test Überschreibung

                #endregion Assert
            }

            /// <summary>
            /// The header key is generated at construction from the channel part of the id plus
            /// "+Header", and it can be overwritten afterwards.
            /// </summary>
            [Test]
            public void Test_TextUidHeader()
            {
                #region Arrange

                EncoderCounter_VM cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                #endregion Arrange
                #region Act



                #endregion Act
                #region Assert

                // The expected key starts with "Cyvofen_Id_Dev_0", not with the "Cyvofen_Id_cut"
                // part of the id passed in, so only the channel part of the id carries over into
                // the header key.
                Assert.AreEqual("Cyvofen_Id_Dev_0+Inputs+B+EncoderCounter+Header", cut.TextUidHeader.Value, "Header ID enspricht nicht dem erwarteten Wert");

                cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+A+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());
                Assert.AreEqual("Cyvofen_Id_Dev_0+Inputs+A+EncoderCounter+Header", cut.TextUidHeader.Value, "Header ID enspricht nicht dem erwarteten Wert");


                // Reading back the empty string shows the getter does not rebuild the key from the
                // id once it has been set.
                cut.TextUidHeader.Value = "";
                Assert.AreEqual("", cut.TextUidHeader.Value, "Header ID enspricht nicht dem erwarteten Wert");

                #endregion Assert
            }

            /// <summary>
            /// Same pattern as the header test, with the suffix "+HeaderExtension" and the same
            /// "Cyvofen_Id_Dev_0" prefix.
            /// </summary>
            [Test]
            public void Test_TextUidHeaderExtension()
            {
                #region Arrange

                Messages.Global = new Core.Message.MessagesStub("STub");
                EncoderCounter_VM cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());

                #endregion Arrange
                #region Act



                #endregion Act
                #region Assert

                Assert.AreEqual("Cyvofen_Id_Dev_0+Inputs+B+EncoderCounter+HeaderExtension", cut.TextUidHeaderExtension.Value, "Header ID enspricht nicht dem erwarteten Wert");

                cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+A+EncoderCounter", new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"), new dialogStub());
                Assert.AreEqual("Cyvofen_Id_Dev_0+Inputs+A+EncoderCounter+HeaderExtension", cut.TextUidHeaderExtension.Value, "Header ID enspricht nicht dem erwarteten Wert");


                // An empty key set here must read back empty, as with the header key.
                cut.TextUidHeaderExtension.Value = "";
                Assert.AreEqual("", cut.TextUidHeaderExtension.Value, "Header ID enspricht nicht dem erwarteten Wert");

                #endregion Assert
            }

            /// <summary>
            /// TextName on channel B must read from and write to the Name of the device's passive
            /// port "-BEncoderCounter".
            /// </summary>
            [Test]
            public void Test_TextName()
            {
                #region Arrange

                string id_Device = "Cyvofen_Id_cut";
                EncPassiveDeviceStubTemplate pDevice = new EncPassiveDeviceStubTemplate(id_Device);
                prjStub pProject = new prjStub();
                // The device gets a project stub whose Test_UpdatedItems dictionary is filled in
                // before the view model is built.
                pDevice.Project = pProject; 

                // Port ids are the device id, a dash, the channel letter, "EncoderCounter" and an
                // optional suffix. First throws if a port is absent, so these lookups also require
                // the template to supply all four B ports.
                iPassivePort pPortB = pDevice.Ports.First(pP => pP.Id == id_Device+"-BEncoderCounter");
                pPortB.Name = "NameOfPassivePort";

                iPassivePort pPort_Zero = pDevice.Ports.First(pP => pP.Id == id_Device + "-BEncoderCounterPosZero");
                iPassivePort pPort_Speed = pDevice.Ports.First(pP => pP.Id == id_Device + "-BEncoderCounterSpeed");
                iPassivePort pPort_Dir = pDevice.Ports.First(pP => pP.Id == id_Device + "-BEncoderCounterDir");

                pProject.Test_UpdatedItems = new Dictionary<iDataItem, bool>();

                Messages.Global = new Core.Message.MessagesStub("STub");
                EncoderCounter_VM cut = new EncoderCounter_VM("Cyvofen_Id_cut+Inputs+B+EncoderCounter", pDevice, new dialogStub());

                #endregion Arrange
                #region Act



                #endregion Act
                #region Assert

                // Right after construction TextName shows the name already set on port B.
                Assert.AreEqual(pPortB.Name, cut.TextName.Text, "Der EncoderCounter übernimmt nicht den Name seines PassivePort");

                // The names include an empty string and a digits-only string, and each must reach
                // the port unchanged.
                List<string> tNames = new List<string> { "Nameerstertest", "dsjkfn8wzfnac ne8893974", "", "4546446" };
                foreach (var tName in tNames)
                {
                    // A new dictionary before each write means every assignment starts from an
                    // empty update record.
                    pProject.Test_UpdatedItems = new Dictionary<iDataItem, bool>();
                    cut.TextName.Text = tName;
                    Assert.AreEqual(tName, pPortB.Name, "Name aus Input wird nicht vom PassivePort übernommen");
                }

                #endregion Assert
            } 
        }
        #endregion erzeugen/kopieren
    }
}
