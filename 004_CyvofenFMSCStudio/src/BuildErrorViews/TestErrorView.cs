/*
 * NUnit test that builds a BuildErrorListWindow from three active-port errors and checks the
 * title, the explanation text and the number of grid rows. It runs with RequiresSTA because it
 * creates a WPF window. The nested stub classes supply just enough of the project, port and
 * message interfaces. Each exposes public Test_ fields that the test fills and that the overridden
 * members return. The local message stub serves a fixed id-to-text table and hands placeholder
 * insertion to a real Messages instance.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;
using System;
using System.Collections.Generic;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// Tests für Buld Erro in einer liste anzeigen
    /// </summary>
    [TestFixture, RequiresSTA]
    class TestErrorView
    {
        /// <summary>
        /// Teste BuildErrorViewModel im einer Liste auszugeben
        /// </summary>
        [Test]
        public void TestBuildErrorViewModel_ErrorDetail_ActivePort_Main()
        {
            // Sets the global message source before any view is built. The view models themselves
            // get the local message stub created below.
            Messages.Global = new MessagesStub("test");
            List<KeyValuePair<string, string>> msgStub = new List<KeyValuePair<string, string>>();
            // The text carries %0 and %1 markers, and the view model passes the port's X and Y as
            // the two parameters.
            msgStub.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail", "the ap at %0 and %1 in project"));
            msgStub.Add(new KeyValuePair<string, string>("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main", "MainProject"));
            msgStub.Add(new KeyValuePair<string, string>(BuildErrorListViewModel.LIST_HEADER_ID, "Der Fehler"));
            msgStub.Add(new KeyValuePair<string, string>(BuildErrorListViewModel.List_HEADER_DETAIL_ID, "Die deatils"));
            msgStub.Add(new KeyValuePair<string, string>(BuildErrorListViewModel.LIST_HEADER_SOURCE_ID, "das project"));
            msgStub.Add(new KeyValuePair<string, string>(BuildErrorListViewModel.WINDOW_HEADER_ID, "Window header Text"));
            msgStub.Add(new KeyValuePair<string, string>(BuildErrorListViewModel.WINDOW_TEXT_ID, "erklärungstext Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est"));

            MessageStubLocal message = new MessageStubLocal(msgStub);

            //projectStub erzeugen
            MainProjectStub project = new MainProjectStub();

            List<IBuildError> errorList = new List<IBuildError>();
            BuildErrorStub error = new BuildErrorStub();
            error.Test_ToString = "error beschreinungs text activePort";
            error.Test_ObjectTableName = ActivePort.Table_Name;
            // The port stub returns element index - 1, so index 1 selects the first port added.
            // The three errors use 1, 2 and 3 in the order their ports are added.
            error.Test_ObjectIndex = 1;
            error.Test_Project = project;
            errorList.Add(error);

            ActivePortStub ap = new ActivePortStub();
            passivePortStub pp = new passivePortStub();
            // The chain from port to passive port to passive combination is needed because the
            // view model reads ap.Owner.Owner to choose the detail key.
            pp.Test_Owner = new passiveCombiStub();
            ap.Test_Owner = pp;
            // Bounds stay at 0, so the computed error position equals this position, here (16,
            // 87).
            ap.Position = new Cyvofen.Core.Graphic.GridPoint(16, 87);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);

            error = new BuildErrorStub();
            error.Test_ToString = "weiteres Problem";
            error.Test_ObjectTableName = ActivePort.Table_Name;
            error.Test_ObjectIndex = 2;
            error.Test_Project = project;
            errorList.Add(error);

            ap = new ActivePortStub();
            pp = new passivePortStub();
            pp.Test_Owner = new passiveCombiStub();
            ap.Test_Owner = pp;
            ap.Position = new Cyvofen.Core.Graphic.GridPoint(98, 1);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);

            error = new BuildErrorStub();
            error.Test_ToString = "übel krasser lager text zur beschreibung des Problem welches hier irgend wie verursacht wurde";
            error.Test_ObjectTableName = ActivePort.Table_Name;
            error.Test_ObjectIndex = 3;
            error.Test_Project = project;
            errorList.Add(error);

            ap = new ActivePortStub();
            pp = new passivePortStub();
            pp.Test_Owner = new passiveCombiStub();
            ap.Test_Owner = pp;
            ap.Position = new Cyvofen.Core.Graphic.GridPoint(98, 1);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);

            // All three errors are converted here, so an index beyond the three ports added would
            // throw at this point, before any assertion runs.
            BuildErrorListViewModel list = new BuildErrorListViewModel(errorList, message);
            BuildErrorListWindow window = new BuildErrorListWindow(list);
            // The expected values are exactly the stub texts registered for WINDOW_HEADER_ID and
            // WINDOW_TEXT_ID.
            Assert.AreEqual("Window header Text", window.Title);
            Assert.AreEqual("erklärungstext Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est", window.textBlockBeschreibung.Text, "falscher Text");
            // Three errors passed in should give three grid items.
            Assert.AreEqual(3, window.dataGridErrors.Items.Count, "Falsche anzahl von error in liste");
        }

        #region Hilfsklassen

        /// <summary>
        /// BuildErrot für unit tests
        /// </summary>
        private class BuildErrorStub : IBuildError
        {
            /// <summary>
            /// Throws if read. BuildErrorViewModel reads only ToString, Project, ObjectTableName
            /// and ObjectIndex.
            /// </summary>
            public string Id
            {
                get { throw new NotSupportedException(); }
            }

            public string Test_MessageId = "";
            public string MessageId
            {
                get { return Test_MessageId; }
            }

            public int Test_ObjectIndex = 0;
            public int ObjectIndex
            {
                get { return Test_ObjectIndex; }
            }

            public string Test_ObjectTableName = "";
            public string ObjectTableName
            {
                get { return Test_ObjectTableName; }
            }
            /// <summary>
            /// Null by default, which would send the view model into its empty-project branch.
            /// </summary>
            public IProjectCore Test_Project = null;
            public IProjectCore Project
            {
                get { return Test_Project; }
            }

            /// <summary>
            /// zeigt an ob es eine warnung im sinne des converters ist
            /// </summary>
            public bool IsWarning
            {
                // Always false, so every stub counts as an error rather than a warning.
                get { return false; }
            }

            public string Test_ToString = "";
            /// <summary>
            /// enthält fehlerbeschribung
            /// </summary>
            public override string ToString()
            {
                return Test_ToString;
            }
        }

        /// <summary>
        /// Main-project variant whose Get returns a ProjectGetStub. Name is an auto-property that
        /// stays null unless set, and this test never sets it.
        /// </summary>
        private class MainProjectStub : MainProjectStubTemplateEmpty
        {
            public ProjectGetStub Test_Get;

            public MainProjectStub()
            {
                this.Test_Get = new ProjectGetStub();
            }

            public override iProjectGet Get
            {
                get { return Test_Get; }
            }

            public override string Name
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Same shape as MainProjectStub, but built on the combination-project template.
        /// </summary>
        private class CombinationProjectStub : CombinationProjectStubTemplateEmpty
        {
            public ProjectGetStub Test_Get;

            public CombinationProjectStub()
            {
                Test_Get = new ProjectGetStub();
            }

            public override iProjectGet Get
            {
                get { return Test_Get; }
            }

            public override string Name
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Exposes its connector and port lookups as public fields, so the test can fill their
        /// results directly.
        /// </summary>
        private class ProjectGetStub : ProjectGetStubTemplateEmpty
        {
            public ProjectGetActiveConnectorStub Test_ActiveConnector;
            public ProjectGetActivePortStub Test_ActivePort;

            public ProjectGetStub()
            {
                Test_ActiveConnector = new ProjectGetActiveConnectorStub();
                Test_ActivePort = new ProjectGetActivePortStub();
            }

            public override Cyvofen.Core.Interfaces.iProjectGetActiveConnector ActiveConnector
            {
                get
                {
                    return Test_ActiveConnector;
                }
            }

            public override Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort
            {
                get
                {
                    return Test_ActivePort;
                }
            }
        }

        private class ProjectGetActiveConnectorStub : Cyvofen.Core.Interfaces.ProjectGetActiveConnenctorStubTemplateEmpty
        {
            public ActiveConnectorStub Test_ByIndex_result;
            public int Test_ByIndex_index;
            /// <summary>
            /// Records the requested index and returns the one configured connector for any index.
            /// The result is null until a test assigns it.
            /// </summary>
            public override Cyvofen.Core.Interfaces.iActiveConnector ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
        }

        private class ProjectGetActivePortStub : Cyvofen.Core.Interfaces.ProjectGetActivePortStubTemplateEmpty
        {
            public List<ActivePortStub> Test_ByIndex_result = new List<ActivePortStub>();

            public int Test_ByIndex_index;
            /// <summary>
            /// Records the index and maps it one-based onto the list, so index 1 returns element 0.
            /// Index 0, or one above the count, throws ArgumentOutOfRangeException.
            /// </summary>
            public override Cyvofen.Core.Interfaces.iActivePort ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result[index - 1];
            }
        }

        private class ActiveConnectorStub : Cyvofen.Core.Interfaces.ActiveConnectorStubTemplateEmpty
        {
            public override GridPoint Position
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Position and the four bounds are settable auto-properties, so the ints are 0 unless a
        /// test sets them.
        /// </summary>
        private class ActivePortStub : ActivePortStubTemplateEmpty
        {
            public Cyvofen.Core.Interfaces.iPassivePort Test_Owner;
            public override Cyvofen.Core.Interfaces.iPassivePort Owner
            {
                get
                {
                    return Test_Owner;
                }
            }


            public override GridPoint Position
            {
                get;
                set;
            }

            public override int Bounds_Height
            {
                get;
                set;
            }

            public override int Bounds_Width
            {
                get;
                set;
            }

            public override int Bounds_X
            {
                get;
                set;
            }

            public override int Bounds_Y
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Owner comes from Test_Owner; the test sets it to a passive combination.
        /// </summary>
        private class passivePortStub : PassivePortStubTemplateEmpty
        {
            public Cyvofen.Core.Interfaces.iId_Item Test_Owner;
            public override Cyvofen.Core.Interfaces.iId_Item Owner
            {
                get
                {
                    return Test_Owner;
                }
            }
        }

        private class passiveCombiStub : PassiveCombinationStubTemplate
        {

        }

        private class MessageStubLocal : MessagesStubTemplate
        {
            public MessageStubLocal()
            {
            }

            /// <summary>
            /// Passes the id/text pairs to the template, which answers message lookups from them.
            /// </summary>
            public MessageStubLocal(List<KeyValuePair<string, string>> idAndMsgPairs)
                : base(idAndMsgPairs)
            {
            }

            /// <summary>
            /// Uses a real Messages object for placeholder substitution, so formatting follows the
            /// real implementation while lookups stay in the template's table.
            /// </summary>
            public override string InsertParameterToString(string sourceString, List<string> insertList)
            {
                Messages msg = new Messages();
                return msg.InsertParameterToString(sourceString, insertList);
            }
        }
        #endregion
    }
}
