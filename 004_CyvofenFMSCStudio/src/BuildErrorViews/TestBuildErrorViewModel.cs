/*
 * Unit tests for BuildErrorViewModel that feed it hand-built stubs and check the texts and the
 * position it exposes. Each test fills a message list of id/text pairs and builds a BuildErrorStub
 * whose table name and index point at one kind of project object. It then plants that object in
 * the project's Test_Get lookup stubs, constructs the view model and asserts on ErrorDescription,
 * ErrorDetail, SourceProject, ErrorPosition and ProjectName. The lookup stubs record the index
 * they were asked for, so each test can also check that the view model queried the index carried
 * by the error.
 */
using Cyvofen.Core;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    [TestFixture]
    class TestBuildErrorViewModel
    {
         #region classes

        /// <summary>
        /// Stands in for a build error. Only ObjectIndex, ObjectTableName, Project and ToString
        /// return test values. Id, MessageId and IsWarning throw NotImplementedException, so a test
        /// stops with that exception if the view model reads any of those three.
        /// </summary>
        class BuildErrorStub : IBuildError
        {
            public string Id { get { throw new NotImplementedException(); } }

            public string MessageId { get { throw new NotImplementedException(); } }

            public int ObjectIndex { get { return Test_ObjectIndex;} }
                /// <summary>
                /// The index the view model should pass to the project's ByIndex lookup; the tests
                /// compare it with the index the lookup stub recorded.
                /// </summary>
                public int Test_ObjectIndex = 0;

            public string ObjectTableName { get { return Test_ObjectTableName;} }
                /// <summary>
                /// Empty by default, which names no object table, as in the description-only test.
                /// </summary>
                public string Test_ObjectTableName = "";

            public IProjectCore Project { get { return Test_Project;} }
                /// <summary>
                /// Left null when the error has no source project; the first test then expects the
                /// SourceProject_Empty message text.
                /// </summary>
                public IProjectCore Test_Project = null;

            public bool IsWarning { get { throw new NotImplementedException(); } }
            /// <summary>
            /// Returned by ToString; every test expects ErrorDescription to equal this value.
            /// </summary>
            public string Test_ToString = "";
            public override string ToString()
            {
                return Test_ToString;
            }
        }
        /// <summary>
        /// Main project whose Get always returns the one ProjectGetStub created in the constructor,
        /// with settable Name and FieldSize overrides.
        /// </summary>
        class MainProjectStub : MainProjectStubTemplateEmpty
        {
            public ProjectGetStub Test_Get;
            public MainProjectStub() : base()
            { Test_Get = new ProjectGetStub(); }

            public override iProjectGet Get {get {return Test_Get;}}
            public override string Name{get; set;}
            public override Size FieldSize { get; set; }
        }
        /// <summary>
        /// Combination project stub built like MainProjectStub, so tests plant lookup results
        /// through project.Test_Get in the same way for both project kinds.
        /// </summary>
        class CombinationProjectStub : CombinationProjectStubTemplateEmpty
        {
            public ProjectGetStub Test_Get;

            public CombinationProjectStub() : base()
            {
                Test_Get = new ProjectGetStub();
            }


            public override iProjectGet Get
            {
                get
                {
                    return Test_Get;
                }
            }
            public override string Name { get; set; }
        }
        /// <summary>
        /// Bundles the four per-type lookup stubs. They are created eagerly in the constructor, so
        /// tests can assign their Test_ByIndex_result fields without any null checks.
        /// </summary>
        class ProjectGetStub: ProjectGetStubTemplateEmpty
        {
            public ProjectGetActiveConnectorStub Test_ActiveConnector;
            public ProjectGetActivePortStub Test_ActivePort;
            public ProjectGetPassiveDeviceStub Test_PassiveDevice;
            public projectGetPassivePortStub Test_PassivePort;
            public ProjectGetStub()
            {
                Test_ActiveConnector = new ProjectGetActiveConnectorStub();
                Test_ActivePort = new ProjectGetActivePortStub();
                Test_PassiveDevice = new ProjectGetPassiveDeviceStub();
                Test_PassivePort = new projectGetPassivePortStub();
            }
            public override iProjectGetActiveConnector ActiveConnector { get { return Test_ActiveConnector; } }
            public override iProjectGetActivePort ActivePort { get { return Test_ActivePort; } }
            public override iProjectGetPassiveDevice PassiveDevice { get { return Test_PassiveDevice;} }
            public override iProjectGetPassivePort PassivePort { get { return Test_PassivePort; } }
        }
        /// <summary>
        /// Records the index it is asked for and returns the preset connector, which is null if the
        /// test set none.
        /// </summary>
        class ProjectGetActiveConnectorStub: ProjectGetActiveConnenctorStubTemplateEmpty
        {
            public ActiveConnectorStub Test_ByIndex_result;
            public int Test_ByIndex_index;
            public override iActiveConnector ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
        }
        /// <summary>
        /// Same record-and-return pattern for active ports; only the last index asked for is kept.
        /// </summary>
        class ProjectGetActivePortStub : ProjectGetActivePortStubTemplateEmpty
        {
            public ActivePortStub Test_ByIndex_result;
            public int Test_ByIndex_index;

            public override iActivePort ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
        }
        /// <summary>
        /// Same record-and-return pattern for passive ports, used by the passive port test with
        /// index 5.
        /// </summary>
        class projectGetPassivePortStub : ProjectGetPassivePortStubTemplateEmpty
        {
            public passivePortStub Test_ByIndex_result;
            public int Test_ByIndex_index;

            public override iPassivePort ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
        }
        /// <summary>
        /// The passive port test sets this lookup's result too, so it returns the same device that
        /// owns the port.
        /// </summary>
        class ProjectGetPassiveDeviceStub : ProjectGetPassiveDeviceStubTemplate
        {
            public PassiveDeviceStub Test_ByIndex_result;
            public int Test_ByIndex_index;
            public override iPassiveDevice ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
        }
        /// <summary>
        /// Only Position is overridden; its X and Y supply the numbers in the connector detail text
        /// and the expected ErrorPosition.
        /// </summary>
        class ActiveConnectorStub: ActiveConnectorStubTemplateEmpty
        {
            public override GridPoint Position { get; set; }
        }
        /// <summary>
        /// Active port with settable position and bounds; Owner returns whatever the test assigns
        /// to Test_Owner, which is null if unset.
        /// </summary>
        class ActivePortStub:ActivePortStubTemplateEmpty
        {
            public iPassivePort Test_Owner;
            public override iPassivePort Owner { get { return Test_Owner; } }
            public override GridPoint Position { get; set; }
            public override int Bounds_Height { get; set; }
            public override int Bounds_Width { get; set; }
            public override int Bounds_X { get; set; }
            public override int Bounds_Y { get; set; }
        }
        /// <summary>
        /// Empty subclass used only as the top of an active port's owner chain.
        /// </summary>
        class passiveCombiStub : PassiveCombinationStubTemplate
        {

        }
        class PassiveDeviceStub : PassiveDeviceStubTemplate
        {
            /// <summary>
            /// DeviceNr is the value the tests expect in the %0 slot of the passive device detail
            /// text.
            /// </summary>
            public override int DeviceNr { get; set; }
        }
        /// <summary>
        /// Passive port whose Texts list and Owner are set directly by the tests; Texts returns the
        /// live Test_Texts list.
        /// </summary>
        class passivePortStub : PassivePortStubTemplateEmpty
        {
            public List<iPassiveText> Test_Texts = new List<iPassiveText>();

            public override List<iPassiveText> Texts { get { return Test_Texts; } }

            public iId_Item Test_Owner;
            public override iId_Item Owner
            {
                get
                {
                    return Test_Owner;
                }
            }
        }
        class passiveTextStub : PassiveTextStubTemplateEmpty
        {

            public string Test_Text;
            /// <summary>
            /// Assign Test_Text to control what Text returns; the setter writes base.Text, so
            /// setting Text does not change the value read back here.
            /// </summary>
            public override string Text
            {
                get
                {
                    return Test_Text;
                }
                set
                {
                    base.Text = value;
                }
            }
        }
        /// <summary>
        /// Takes id/text pairs through the base constructor and hands placeholder filling to a real
        /// Messages instance. In the tests' expectations, "Detail String at %0 and %1" with 52 and
        /// 36 becomes "Detail String at 52 and 36".
        /// </summary>
        class MessageStubLocal : MessagesStubTemplate
        {
            public MessageStubLocal():base(){}
            public MessageStubLocal(List<KeyValuePair<string, string>> idAndMsgPairs):base(idAndMsgPairs){}
            public override string InsertParameterToString(string sourceString, List<string> insertList)
            {
                return new Messages().InsertParameterToString(sourceString, insertList);
            }
        }
        #endregion
        /// <summary>
        /// With no project and an empty table name, the test expects an empty detail, the
        /// SourceProject_Empty text, no position and a null or empty project name.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDescription()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Empty", "no Project"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ToString = "error beschreinungs text",
            };
            var sut = new BuildErrorViewModel(est,msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription,"falsche Fehelrbeschreinung");
            Assert.AreEqual(string.Empty, sut.ErrorDetail, "falsche Fehelrbeschreinung");
            Assert.AreEqual("no Project", sut.SourceProject, "falsche Fehelrbeschreinung");
            Assert.IsNull(sut.ErrorPosition,"Position darf nicht gesetzt sein");
            // Is.Null.Or.Empty accepts either outcome for the name of a missing project.
            Assert.That(sut.ProjectName, NUnit.Framework.Is.Null.Or.Empty, "Name nicht gesichert");
        }
        /// <summary>
        /// A connector at index 5 in a main project: the detail fills %0 and %1 with its X and Y,
        /// SourceProject uses the main-project text and ErrorPosition is the connector's own
        /// Position.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_ActiveConnector_Main()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_ActiveConnectorDetail", "Detail String at %0 and %1"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main", "MainProject"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            MainProjectStub project = new MainProjectStub(){Name = "Test"};
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = ActiveConnector.Table_Name,
                Test_ObjectIndex = 5,
                Test_Project = project,

                Test_ToString = "error beschreinungs text activeConnector",
            };
            var active = new ActiveConnectorStub();
            active.Position = new GridPoint(52, 36);
            // Planted in the only lookup stub reachable as Project.Get.ActiveConnector.ByIndex on
            // this project.
            project.Test_Get.Test_ActiveConnector.Test_ByIndex_result = active;
            var sut = new BuildErrorViewModel(est,msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription,"falsche Fehelrbeschreinung");
            // The recorded index shows that the view model asked for the error's ObjectIndex and
            // not some other entry.
            Assert.AreEqual(5,project.Test_Get.Test_ActiveConnector.Test_ByIndex_index, "falscher Index abgefragt");
            Assert.AreEqual("Detail String at 52 and 36", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("MainProject", sut.SourceProject, "falscher Text für mainproject");
            Assert.AreEqual(active.Position, sut.ErrorPosition, "Position des Fehlers ist Falsch");
            Assert.AreEqual("Test", sut.ProjectName,"Falscher Name des Projekts");
        }

        /// <summary>
        /// The same connector case in a combination project: the combination source text takes the
        /// project name as %0, giving "CombiProject myCombination project".
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_ActiveConnector_Combination()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_ActiveConnectorDetail", "Detail String at %0 and %1"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Combination", "CombiProject %0 project"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            CombinationProjectStub project = new CombinationProjectStub();
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = ActiveConnector.Table_Name,
                Test_ObjectIndex = 5,
                Test_Project = project,
                Test_ToString = "error beschreinungs text activeConnector",
            };
            // Name is set after the error stub is built; est holds the project by reference, so
            // the name is in place before the view model is created.
            project.Name = "myCombination";
            var active = new ActiveConnectorStub();
            active.Position = new GridPoint(52, 36);
            project.Test_Get.Test_ActiveConnector.Test_ByIndex_result = active;
            var sut = new BuildErrorViewModel(est, msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription, "falsche Fehelrbeschreinung");
            Assert.AreEqual(5, project.Test_Get.Test_ActiveConnector.Test_ByIndex_index, "falscher Index abgefragt");
            Assert.AreEqual("Detail String at 52 and 36", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("CombiProject myCombination project", sut.SourceProject, "falscher Text für mainproject");
            Assert.AreEqual(active.Position, sut.ErrorPosition, "Position des Fehlers ist Falsch");
            Assert.AreEqual("myCombination", sut.ProjectName, "Falscher Name des Projekts");
        }

        /// <summary>
        /// An active port in a main project whose bounds are set, with an expected ErrorPosition
        /// that differs from the port's Position.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_ActivePort_Main()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail", "the ap at %0 and %1 in project"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main", "MainProject"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            MainProjectStub project = new MainProjectStub(){Name = "t"};
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = ActivePort.Table_Name,
                Test_ObjectIndex = 8,
                Test_Project = project,

                Test_ToString = "error beschreinungs text activePort",
            };
            var port = new ActivePortStub();
            // Owner chain for the port: active port, then passive port, then passive combination.
            var owner = new passivePortStub();
            var owner2 = new passiveCombiStub();
            owner.Test_Owner = owner2;
            port.Test_Owner = owner;
            port.Position = new GridPoint(16, 87);
            // With these bounds, Bounds_X plus half Bounds_Width is -1 + 6 = 5 and Bounds_Y plus
            // half Bounds_Height is 0 + 10 = 10. That matches the gap between Position (16, 87)
            // and the expected (21, 97).
            port.Bounds_X = -1;
            port.Bounds_Width = 12;
            port.Bounds_Y = 0;
            port.Bounds_Height = 20;
            project.Test_Get.Test_ActivePort.Test_ByIndex_result = port;
            var sut = new BuildErrorViewModel(est, msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription, "falsche Fehelrbeschreinung");
            Assert.AreEqual(8, project.Test_Get.Test_ActivePort.Test_ByIndex_index, "falscher Index abgefragt");
            // The detail text still uses the unshifted Position values 16 and 87.
            Assert.AreEqual("the ap at 16 and 87 in project", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("MainProject", sut.SourceProject, "falscher Text für mainproject");
            Assert.AreEqual(97, sut.ErrorPosition.Value.Y, "Position des Fehlers ist Falsch");
            Assert.AreEqual(21, sut.ErrorPosition.Value.X, "Position des Fehlers ist Falsch");
            Assert.AreEqual("t", sut.ProjectName, "Falscher Name des Projekts");
        }
        /// <summary>
        /// The same port in a combination project with all bounds left at 0; the expected
        /// ErrorPosition then equals Position exactly.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_ActivePort_Combination()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail", "the ap at %0 and %1 in project"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Combination", "combi %0"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            CombinationProjectStub project = new CombinationProjectStub();
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = ActivePort.Table_Name,
                Test_ObjectIndex = 8,
                Test_Project = project,

                Test_ToString = "error beschreinungs text activePort",
            };
            // This name fills %0 in "combi %0", so the expected SourceProject is "combi 123".
            project.Name = "123";
            var port = new ActivePortStub();
            var owner = new passivePortStub();
            var owner2 = new passiveCombiStub();
            owner.Test_Owner = owner2;
            port.Test_Owner = owner;
            port.Position = new GridPoint(16, 87);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result = port;
            var sut = new BuildErrorViewModel(est, msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription, "falsche Fehelrbeschreinung");
            Assert.AreEqual(8, project.Test_Get.Test_ActivePort.Test_ByIndex_index, "falscher Index abgefragt");
            Assert.AreEqual("the ap at 16 and 87 in project", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("combi 123", sut.SourceProject, "falscher Text für mainproject");
            Assert.AreEqual(port.Position, sut.ErrorPosition, "Position des Fehlers ist Falsch");
            Assert.AreEqual("123", sut.ProjectName, "Falscher Name des Projekts");
        }

        /// <summary>
        /// A passive device at index 2: the detail fills %0 with DeviceNr 9, and no error position
        /// is expected.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_PassiveDevice_Main()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_PassiveDeviceDetail", "Device Nr %0 fehler"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main", "TheMainProject"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            MainProjectStub project = new MainProjectStub(){Name = "1236"};
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = PassiveDevice.Table_Name,
                Test_ObjectIndex = 2,
                Test_Project = project,
                Test_ToString = "error beschreinungs text activePort",
            };
            var device = new PassiveDeviceStub();
            device.DeviceNr = 9;
            project.Test_Get.Test_PassiveDevice.Test_ByIndex_result = device;
            var sut = new BuildErrorViewModel(est, msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription, "falsche Fehelrbeschreinung");
            Assert.AreEqual(2, project.Test_Get.Test_PassiveDevice.Test_ByIndex_index, "falscher Index abgefragt");
            Assert.AreEqual("Device Nr 9 fehler", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("TheMainProject", sut.SourceProject, "falscher Text für mainproject");
            Assert.IsNull( sut.ErrorPosition, "Position darf nicht gesetzt sein");
            Assert.AreEqual("1236", sut.ProjectName, "Falscher Name des Projekts");
        }

        /// <summary>
        /// A passive port at index 5 owned by device 9. Only the device detail message is
        /// registered, and the expected detail is that text followed by ": " and the port's first
        /// text.
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_PassivePort_Main()
        {
            List<KeyValuePair<string, string>> msgListe = new List<KeyValuePair<string, string>>();
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_PassiveDeviceDetail", "Device Nr %0 fehler"));
            msgListe.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main", "TheMainProject"));
            MessageStubLocal msg = new MessageStubLocal(msgListe);
            MainProjectStub project = new MainProjectStub(){Name = "12236"};
            BuildErrorStub est = new BuildErrorStub()
            {
                Test_ObjectTableName = PassivePort.Table_Name,
                Test_ObjectIndex = 5,
                Test_Project = project,
                Test_ToString = "dummy error text",
            };
            var device = new PassiveDeviceStub();
            device.DeviceNr = 9;
            var port = new passivePortStub();
            // The port's owner is the same device that the passive device lookup returns below.
            port.Test_Owner = device;
            var text = new passiveTextStub();
            text.Test_Text = "Hallo du da";
            port.Test_Texts.Add(text);
            project.Test_Get.Test_PassivePort.Test_ByIndex_result = port;
            project.Test_Get.Test_PassiveDevice.Test_ByIndex_result = device;
            var sut = new BuildErrorViewModel(est, msg);
            Assert.AreEqual(est.Test_ToString, sut.ErrorDescription, "falsche Fehlerbeschreinung");
            // Only the passive port lookup index is asserted; the device lookup's recorded index
            // is not checked.
            Assert.AreEqual(5, project.Test_Get.Test_PassivePort.Test_ByIndex_index, "falscher Index abgefragt");
            Assert.AreEqual("Device Nr 9 fehler: Hallo du da", sut.ErrorDetail, "falscher Detailstring");
            Assert.AreEqual("TheMainProject", sut.SourceProject, "falscher Text für mainproject");
            // As in the device test, no position is expected for a passive object.
            Assert.IsNull(sut.ErrorPosition, "Position darf nicht gesetzt sein");
            Assert.AreEqual("12236", sut.ProjectName, "Falscher Name des Projekts");
        
        }
    }
}
