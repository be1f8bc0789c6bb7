/*
 * Presents build errors and warnings for a window. The view model splits IBuildError entries into
 * two observable lists of BuildErrorViewModel, exposes localized header texts fetched through
 * iMessages, and turns grid double-clicks, refresh clicks and help clicks into commands. Errors
 * arrive through the constructor or SetErrors, and both go through generateErrorMessages, which
 * hides entries carrying the AddressInvalid message id unless nothing else would be shown. A
 * double-click reaches the view model as a command parameter and leaves it as
 * Event_ZoomToPositionRequest, while a refresh click leaves it as Event_RefreshErrorsRequest. The
 * NUnit fixture below builds three active-port errors on stub projects and checks the header texts
 * and the order of the resulting error list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyvofen.Core;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.HelpView;


namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// The view model for 
    /// <see cref="Cyvofen.FMSCStudio.BuildErrorViews.BuildErrorListWindow"/>
    /// </summary>
    public class BuildErrorListViewModel
    {
        /// <summary>
        /// A delegate for the <see cref="Event_ZoomToPositionRequest"/>
        /// </summary>
        /// <param name="sourceProject"></param>
        /// <param name="position"></param>
        public delegate void DelegateZoomToPositionRequest(
            string sourceProject
            , GridPoint position
        );
        #region events

        /// <summary>
        /// combined event for main and subprojects
        /// fired when the user wish to zoom in on a position in the given project
        /// </summary>
        public event DelegateZoomToPositionRequest Event_ZoomToPositionRequest;

        /// <summary>
        /// called for refreshing all errors and warnings
        /// </summary>
        public event Action Event_RefreshErrorsRequest;

        #endregion

        #region properties

        /// <summary>
        /// a list of errors or <value>null</value>
        /// </summary>
        /// <remarks>
        /// will never be <value>null</value> after initialisation
        /// </remarks>
        public ObservableCollection<BuildErrorViewModel> BuildErrors { get; private set; }

        /// <summary>
        /// a list of warnings or <value>null</value>
        /// </summary>
        public ObservableCollection<BuildErrorViewModel> BuildWarnings { get; private set; }

        /// <summary>
        /// Bound to the error grid's double-click. It passes the clicked row to
        /// dataGridErrors_MouseDoubleClick, which may turn it into a zoom request.
        /// </summary>
        public ICommand ErrorSelected { get; private set; }

        /// <summary>
        /// Bound to the warning grid. It shares the same handler as ErrorSelected, so a warning row
        /// zooms exactly like an error row.
        /// </summary>
        public ICommand WarningSelected { get; private set; }

        /// <summary>
        /// Bound to the refresh control. It only raises Event_RefreshErrorsRequest, and the lists
        /// change only when someone later calls SetErrors.
        /// </summary>
        public ICommand RefreshCommand { get; private set; }
        /// <summary>
        /// The command parameter is ignored. Without a subscriber the click does nothing.
        /// </summary>
        void refreshErrors(object data)
        {
           // Checks for null first, because the event field stays null until a handler is
           // attached.
           if(Event_RefreshErrorsRequest!=null) Event_RefreshErrorsRequest();
        }

       /// <summary>
       /// Bound to the help control. Its can-execute predicate always returns true.
       /// </summary>
       public ICommand OpenHelp { get; private set; }
       /// <summary>
       /// The command parameter is ignored. Each click creates a fresh HelpManager instead of
       /// holding one on the view model.
       /// </summary>
       void openHelp(object data)
       {
           HelpManager manager = new HelpManager();
           // Opens the help topic with the fixed key "VerifyProject".
           manager.ShowHelp("VerifyProject");
       }

        /// <summary>
        /// a Fehler
        /// </summary>
        public string Header_ErrorDescription
        {
            // Each header getter calls _Message.Get with a fixed id on every read, and nothing is
            // cached. A change to the message source therefore shows on the next binding read.
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDescription"); }
        }

        /// <summary>
        /// die Details
        /// </summary>
        public string Header_ErrorDetail
        {
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDetail"); }
        }

        /// <summary>
        /// das Projekt
        /// </summary>
        public string Header_SourceProject
        {
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderSourceProject"); }
        }

        /// <summary>
        /// a Fehler
        /// </summary>
        public string Header_WarningDescription
        {
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderWarningDescription"); }
        }

        /// <summary>
        /// die Details
        /// </summary>
        public string Header_WarningDetail
        {
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderWarningDetail"); }
        }

        /// <summary>
        /// Generierungsfehler
        /// </summary>
        public string Header
        {
            // The fixture expects this id to resolve to "Window header Text" from its message
            // pairs.
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_Header"); }
        }

        /// <summary>
        /// Generierungsfehler gefunden bitte beheben
        /// </summary>
        public string Text
        {
            // The fixture checks this text for an exact match, including the long body that
            // follows the first word.
            get { return _Message.Get("Cyvofen_Id_Messages_BuildErrorListViewModel_Text"); }
        }
        #endregion

        #region private vars
        /// <summary>
        /// access to messages
        /// </summary>
        /// <remarks>
        /// do never return null!
        /// </remarks>
        private iMessages _Message;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="errors">to be displayed errors</param>
        /// <param name="message">access to messages</param>
        public BuildErrorListViewModel(
            List<IBuildError> errors
            , iMessages message
        )
        {
            // The message source is stored before generateErrorMessages runs, because every
            // BuildErrorViewModel it creates receives _Message.
            _Message = message;
            // Both collections are created before generateErrorMessages adds anything to them.
            // After this, neither list is ever replaced by null.
            if (null == BuildErrors)
            {
                BuildErrors = new ObservableCollection<BuildErrorViewModel>();
            }
            if (null == BuildWarnings)
            {
                BuildWarnings = new ObservableCollection<BuildErrorViewModel>();
            }
            // A null errors list leaves both collections empty.
            generateErrorMessages(errors);

            //need at least save it to local to avoid dispose and ... null pointer exception
            ErrorSelected = new Core.WPF_Binding.RelayCommand(dataGridErrors_MouseDoubleClick);
            // Errors and warnings share one handler. The row type, not the command, decides what
            // happens.
            WarningSelected = new Core.WPF_Binding.RelayCommand(dataGridErrors_MouseDoubleClick);
            // The predicate x => true keeps refresh and help enabled at all times.
            RefreshCommand = new Core.WPF_Binding.RelayCommand(refreshErrors, x => true);
            OpenHelp = new Core.WPF_Binding.RelayCommand(openHelp, x => true);
        }

        /// <summary>
        /// set the given error data
        /// </summary>
        /// <param name="errors"></param>
        public void SetErrors(List<IBuildError> errors)
        {
            #region clear old errors
            // Clears the existing collection instead of replacing it, so views bound to
            // BuildErrors keep the same instance and get a reset notification.
            if (null != BuildErrors)
            {
                BuildErrors.Clear();
            }
            else
            {
                BuildErrors = new ObservableCollection<BuildErrorViewModel>();
            }
            #endregion
            #region clear old warnings
            // Warnings are handled the same way, so both grids stay bound to their original
            // collections.
            if (null != BuildWarnings)
            {
                BuildWarnings.Clear();
            }
            else
            {
                BuildWarnings = new ObservableCollection<BuildErrorViewModel>();
            }
            #endregion

            // Fills the now-empty lists. Passing null leaves them empty.
            generateErrorMessages(errors);
        }

        /// <summary>
        /// generate errormessages for the data that the generator had just created
        /// </summary>
        /// <param name="errors">pointer to current errors</param>
        private void generateErrorMessages(List<IBuildError> errors)
        {
            // A null list adds nothing. An empty list also adds nothing: noMsgAdded stays true,
            // but the second loop has no entries to go through.
            if (null != errors)
            {
                // Stays true only if the first pass skips every entry.
                bool noMsgAdded = true;
                BuildErrorViewModel error;

                // First pass: every entry is added except those whose MessageId equals the
                // AddressInvalid id. Entries keep their input order within each list.
                foreach (IBuildError oBE in errors)
                {
                    // Example: for [A with another id, B with the AddressInvalid id], only A is
                    // shown and B is hidden.
                    if (oBE.MessageId != Fmsc.Build.Generate_AppModuleCalls.Build_Error_Generate_Process_AppModule_AddressInvalid)
                    {
                        noMsgAdded = false;
                        error = new BuildErrorViewModel(
                            oBE
                            , _Message);
                        // IsWarning alone picks the target list, so an entry lands in exactly one
                        // of the two collections.
                        if (oBE.IsWarning)
                        {
                            BuildWarnings.Add(error);
                        }
                        else
                        {
                            BuildErrors.Add(error);
                        }
                    }
                }
                // Second pass, taken only when the first pass added nothing. Example: for [B1,
                // B2], both with the AddressInvalid id, both end up in the lists.
                if (noMsgAdded) //only if not a single error was added, add the msg about address double
                {
                    // This pass goes through every entry again without filtering. It cannot
                    // duplicate anything, because it runs only when the first pass added nothing.
                    foreach (IBuildError oBE in errors)
                    {
                        error = new BuildErrorViewModel(
                            oBE
                            , _Message);
                        if (oBE.IsWarning)
                        {
                            BuildWarnings.Add(error);
                        }
                        else
                        {
                            BuildErrors.Add(error);
                        }
                    }
                }
            }
        } // method generateErrorMessages

        /// <summary>
        /// some one send a request to zoom to a given position on the project and
        /// may also select the element
        /// </summary>
        /// <param name="sourceProject"></param>
        /// <param name="position"></param>
        private void onZoomToPositionRequest(
            string sourceProject
            , GridPoint position
        )
        {
            // The null check covers the case where no window or controller has subscribed yet.
            if(Event_ZoomToPositionRequest!=null)
            {
                // Forwards the project name and grid position unchanged. Zooming and selecting are
                // left entirely to the subscriber.
                Event_ZoomToPositionRequest(
                    sourceProject
                    , position
                );
            }
        }

        /// <summary>
        /// processes all double click on error or warning datagrid
        /// send a Event_ZoomToPositionRequest on the first double click for those properties
        /// </summary>
        /// <param name="sender"></param>
        private void dataGridErrors_MouseDoubleClick(object sender)
        {
            //cast sender on a errormessage
            BuildErrorViewModel error = sender as BuildErrorViewModel;

            // A command parameter that is not a BuildErrorViewModel, such as null, is ignored.
            if(null!=error)
            {
                // An error without a project name cannot be located, so nothing is raised.
                if (null != error.ProjectName)
                {
                    // Errors without a position are shown in the grid, but double-clicking them
                    // does nothing.
                    if (error.ErrorPosition.HasValue)
                    {
                        // Only an error that has a view model, a project name and a position
                        // reaches this call.
                        onZoomToPositionRequest(
                            error.ProjectName
                            , error.ErrorPosition.Value
                        );
                    }
                } // if error.ProjectName != null
            } // if error != null
        }
                
    } // class

}
#pragma warning disable 1591
namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NUnit.Framework;

    using Cyvofen.Core;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.Fmsc.Projects;
    using Cyvofen.Core.Message;
    using Cyvofen.Fmsc.Projects.Data.Active;

    /// <summary>
    /// test the <see cref="Cyvofen.FMSCStudio.BuildErrorViews.BuildErrorListViewModel"/>
    /// </summary>
    [TestFixture()]
    class TestBuildErrorListViewModel
    {
        /// <summary>
        /// Builds three active-port errors on one main project and checks the window texts and the
        /// order and descriptions of the resulting error rows.
        /// </summary>
        [Test()]
        public void TestBuildErrorListViewModel_TheModel()
        {
            #region prepare the Messages
            // Pairs of message id and text act as the message source. Each id matches a key that
            // BuildErrorListViewModel or BuildErrorViewModel looks up.
            List<KeyValuePair<string, string>> msgs
                = new List<KeyValuePair<string, string>>();

            // Contains the placeholders %0 and %1, which MessageStubLocal fills through the real
            // InsertParameterToString.
            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail"
                        , "the ap at %0 and %1 in project")
                );


            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main"
                        , "MainProject")
                );


            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDescription"
                        , "Der Fehler")
                );
            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDetail"
                        , "Die deatils")
                );
            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderSourceProject"
                        , "das project")
                );
            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorListViewModel_Header"
                        , "Window header Text")
                );
            msgs
                .Add(
                    new KeyValuePair<string, string>(
                        "Cyvofen_Id_Messages_BuildErrorListViewModel_Text"
                        , @"erklärungstext Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est")
                );


            // Lookups resolve against the pairs above.
            MessageStubLocal message = new MessageStubLocal(msgs);
            #endregion

            // The input list handed to the view model. Its order becomes the order of BuildErrors.
            List<IBuildError> erros = new List<IBuildError>();
            // All three errors share this project, so their ports are all seeded into the same
            // ProjectGetActivePortStub.
            MainProjectStub project = new MainProjectStub();
            BuildErrorStub be;


            #region first error
            // ObjectIndex 1 with the ActivePort table name points at the first port added to the
            // stub list below.
            be = new BuildErrorStub();
            be.Test_ToString = "error beschreinungs text activePort";
            be.Test_ObjectTableName = ActivePort.Table_Name;
            be.Test_ObjectIndex = 1;
            be.Test_Project = project;
            erros.Add(be);

            // Gives the active port a passive port whose owner is a passive app module, so code
            // that follows Owner from the port finds objects instead of null.
            ActivePortStub ap = new ActivePortStub();
            passivePortStub pp = new passivePortStub();
            pp.Test_Owner = new passiveAppModuleStub();
            ap.Test_Owner = pp;

            ap.Position = new GridPoint(16, 87);
            // Stored at list position 0. ProjectGetActivePortStub.ByIndex(1) returns it, because
            // the stub subtracts one from the index.
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);
            #endregion

            #region second error
            // The second error uses ObjectIndex 2, which maps to list position 1.
            be = new BuildErrorStub();
            be.Test_ToString = "weiteres Problem";
            be.Test_ObjectTableName = ActivePort.Table_Name;
            be.Test_ObjectIndex = 2;
            be.Test_Project = project;
            erros.Add(be);

            ap = new ActivePortStub();
            pp = new passivePortStub();
            pp.Test_Owner = new passiveAppModuleStub();
            ap.Test_Owner = pp;

            // Different coordinates from the first port, so the rows point at distinct places.
            ap.Position = new GridPoint(98, 1);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);
            #endregion

            #region third error
            // The third error uses ObjectIndex 3, which maps to list position 2. Its long
            // description exercises row text that does not fit.
            be = new BuildErrorStub();
            be.Test_ToString = @"übel krasser lager text zur beschreibung des Problem welches hier irgend wie verursacht wurde";
            be.Test_ObjectTableName = ActivePort.Table_Name;
            be.Test_ObjectIndex = 3;
            be.Test_Project = project;
            erros.Add(be);

            ap = new ActivePortStub();
            pp = new passivePortStub();
            pp.Test_Owner = new passiveAppModuleStub();
            ap.Test_Owner = pp;

            // Shares its position with the second port, so two rows may zoom to the same place.
            ap.Position = new GridPoint(98, 1);
            project.Test_Get.Test_ActivePort.Test_ByIndex_result.Add(ap);
            #endregion

            // The constructor does all the work here. The commands and events are not exercised by
            // this test.
            BuildErrorListViewModel objectToTest = new BuildErrorListViewModel(erros, message);

            #region ToTest

            Assert.AreEqual("Window header Text", objectToTest.Header);
            Assert.AreEqual(
                @"erklärungstext Lorem ipsum dolor sit amet, consetetur sadipscing elitr, sed diam nonumy eirmod tempor invidunt ut labore et dolore magna aliquyam erat, sed diam voluptua. At vero eos et accusam et justo duo dolores et ea rebum. Stet clita kasd gubergren, no sea takimata sanctus est"
                , objectToTest.Text
                , "falscher Text");

            // The stub's IsWarning always returns false, so all three entries go to BuildErrors
            // and none to BuildWarnings. Whether the first or the second pass of
            // generateErrorMessages takes them, the count is three.
            Assert.AreEqual(3, objectToTest.BuildErrors.Count()
                , "falsche Anzahl von BuildErrors");

            // Checks that ErrorDescription carries the stub's ToString text and that the rows
            // follow the input order.
            Assert.AreEqual("error beschreinungs text activePort"
                , objectToTest.BuildErrors[0].ErrorDescription
                , "Fehler 1 falsch");

            Assert.AreEqual("weiteres Problem"
                , objectToTest.BuildErrors[1].ErrorDescription
                , "Fehler 2 falsch");

            Assert.AreEqual(@"übel krasser lager text zur beschreibung des Problem welches hier irgend wie verursacht wurde"
                , objectToTest.BuildErrors[2].ErrorDescription
                , "Fehler 3 falsch");

            #endregion
        } // method TestBuildErrorListViewModel_TheModel

        #region test stubs ...
        #region build errors ...
        /// <summary>
        /// Minimal IBuildError whose values come from public Test_ fields. Reading Id throws
        /// NotImplementedException, so the test fails at once if the code under test touches it.
        /// </summary>
        class BuildErrorStub : IBuildError
        {

            public string Id
            {
                get { throw new NotImplementedException(); }
            }

            public string MessageId
            {
                get { return Test_MessageId; }
            }

            public int ObjectIndex
            {
                get { return Test_ObjectIndex; }
            }

            public string ObjectTableName
            {
                get { return Test_ObjectTableName; }
            }

            public IProjectCore Project
            {
                get { return Test_Project; }
            }

            /// <summary>
            /// Always false, which routes every stub error into BuildErrors.
            /// </summary>
            public bool IsWarning
            {
                get { return false; }
            }

            /// <summary>
            /// Returns Test_ToString, the text the assertions compare with ErrorDescription.
            /// </summary>
            public override string ToString()
            {
                return Test_ToString;
            }

            /// <summary>
            /// Left at 0 unless set. ProjectGetActivePortStub would then look up position -1 and
            /// throw.
            /// </summary>
            public int Test_ObjectIndex;
            public string Test_ObjectTableName = "";
            public IProjectCore Test_Project;
            public string Test_ToString = "";
            /// <summary>
            /// Feeds MessageId. The fixture never sets it, so every stub error carries the same
            /// message id.
            /// </summary>
            public string Test_MessageId = "";
        }
        #endregion // build errors ...

        #region project ...
        /// <summary>
        /// Main project stub whose Get returns Test_Get, letting the test seed active ports through
        /// project.Test_Get.Test_ActivePort.
        /// </summary>
        class MainProjectStub : MainProjectStubTemplateEmpty
        {
            public MainProjectStub()
            {
                // Created in the constructor, so Get never returns null.
                Test_Get = new ProjectGetStub();
            }

            public override Fmsc.Projects.Get.iProjectGet Get
            {
                get { return Test_Get; }
            }

            public override string Name { get; set; }

            public ProjectGetStub Test_Get;
        }

        /// <summary>
        /// Same shape as MainProjectStub, built on the combination project template.
        /// </summary>
        class CombinationProjectStub : CombinationProjectStubTemplateEmpty
        {
            public CombinationProjectStub()
            {
                Test_Get = new ProjectGetStub();
            }

            public override Fmsc.Projects.Get.iProjectGet Get
            {
                get { return Test_Get; }
            }

            public override string Name { get; set; }

            public ProjectGetStub Test_Get;
        }
        #endregion // project ...

        #region iProjectGet
        /// <summary>
        /// Replaces only the ActiveConnector and ActivePort accessors of the empty template and
        /// returns the stubs created in the constructor.
        /// </summary>
        class ProjectGetStub : Fmsc.Projects.Get.ProjectGetStubTemplateEmpty
        {
            public ProjectGetStub()
            {
                Test_ActiveConnector = new ProjectGetActiveConnectorStub();
                Test_ActivePort = new ProjectGetActivePortStub();
            }

            public override iProjectGetActiveConnector ActiveConnector
            {
                get { return Test_ActiveConnector; }
            }

            public override iProjectGetActivePort ActivePort
            {
                get { return Test_ActivePort; }
            }

            public ProjectGetActiveConnectorStub Test_ActiveConnector;
            public ProjectGetActivePortStub Test_ActivePort;
        }

        class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
        {
            /// <summary>
            /// Records the requested index for inspection and returns the one stored connector,
            /// whatever the index.
            /// </summary>
            public override iActiveConnector ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result;
            }
            public int Test_ByIndex_index;
            public ActiveConnectorStub Test_ByIndex_result;
        }

        class ProjectGetActivePortStub : ProjectGetActivePortStubTemplateEmpty
        {
            /// <summary>
            /// Records the index and maps it one-based onto the list. Example: ByIndex(3) returns
            /// the third port added. ByIndex(0), or an index past the count, throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public override iActivePort ByIndex(int index)
            {
                Test_ByIndex_index = index;
                return Test_ByIndex_result[index - 1];
            }
            public int Test_ByIndex_index;
            /// <summary>
            /// Starts as an empty list, and the test appends to it in the same order as the error
            /// indexes.
            /// </summary>
            public List<ActivePortStub> Test_ByIndex_result = new List<ActivePortStub>();
        }
        #endregion // iProjectGet

        #region ActiveConnector
        /// <summary>
        /// Makes Position a plain settable auto-property.
        /// </summary>
        class ActiveConnectorStub : ActiveConnectorStubTemplateEmpty
        {
            public override GridPoint Position
            {
                get;
                set;
            }
        }
        #endregion // ActiveConnector

        #region AppModule
        /// <summary>
        /// Adds nothing to its template. It exists only to give passivePortStub an owner object.
        /// </summary>
        class passiveAppModuleStub : Cyvofen.Fmsc.Projects.Data.Passive.PassiveAppModuleStubTemplate
        {
        }
        #endregion // AppModule

        #region passiveFlag
        /// <summary>
        /// Implements IPassiveFlag with every member throwing NotImplementedException, so any call
        /// into it ends the test with an exception.
        /// </summary>
        class passiveFlagStub : Cyvofen.Fmsc.Projects.Data.Passive.IPassiveFlag
        {
            public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
            {
                throw new NotImplementedException();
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

            public string Id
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

            public System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.IDataItemElement> Items
            {
                get { throw new NotImplementedException(); }
            }

            public int MerkerNummer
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

            public List<Cyvofen.Core.Interfaces.iPassivePort> Ports
            {
                get { throw new NotImplementedException(); }
            }

            public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

            public Cyvofen.Core.Interfaces.iStatus Status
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

            public List<Cyvofen.Core.Interfaces.iPassiveText> Texts
            {
                get { throw new NotImplementedException(); }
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

            public bool Equals(Cyvofen.Core.Interfaces.iDataItem Item)
            {
                throw new NotImplementedException();
            }

            public Cyvofen.Core.Interfaces.IBaseIdObject GetBase()
            {
                throw new NotImplementedException();
            }

            public void GetHelper()
            {
                throw new NotImplementedException();
            }

            public void RefreshPorts()
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Declared to satisfy the interface. Nothing in the stub ever raises it.
            /// </summary>
            public event Action<object> EventStatusChanged;

            public Cyvofen.Core.Interfaces.IUpdateResult UpdateHelperPost_All(Cyvofen.Core.Interfaces.IUpdateResult mergedResult)
            {
                throw new NotImplementedException();
            }

            public Cyvofen.Core.Interfaces.IUpdateResult UpdateHelperPost_This(Cyvofen.Core.Interfaces.IUpdateResult myResult, Cyvofen.Core.Interfaces.IUpdateResult mergedResult)
            {
                throw new NotImplementedException();
            }

            public Cyvofen.Core.Interfaces.IUpdateResult UpdateHelperPre_All()
            {
                throw new NotImplementedException();
            }

            public Cyvofen.Core.Interfaces.IUpdateResult UpdateHelperPre_This()
            {
                throw new NotImplementedException();
            }
        }
        #endregion passiveFlag

        #region PassivePort
        /// <summary>
        /// Owner returns Test_Owner, which the test sets to a passiveAppModuleStub.
        /// </summary>
        class passivePortStub : PassivePortStubTemplateEmpty
        {
            public override iId_Item Owner
            {
                get { return Test_Owner; }
            }

            public iId_Item Test_Owner;
        }
        #endregion // PassivePort

        #region ActivePort
        /// <summary>
        /// Active port whose Owner comes from Test_Owner and whose position and bounds are plain
        /// settable auto-properties, so the test can place ports freely.
        /// </summary>
        class ActivePortStub : ActivePortStubTemplateEmpty
        {
            public override iPassivePort Owner
            {
                get { return Test_Owner; }
            }

            public override GridPoint Position
            {
                get ;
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

            /// <summary>
            /// Set by the test to a passivePortStub, completing the chain from port to passive port
            /// to app module.
            /// </summary>
            public iPassivePort Test_Owner;

        }
        #endregion // ActivePort

        #region MessageStubLocal
        /// <summary>
        /// Message stub that passes the id and text pairs to its template base class.
        /// </summary>
        class MessageStubLocal : MessagesStubTemplate
        {
            public MessageStubLocal() { }
            public MessageStubLocal(List<KeyValuePair<string, string>> idAndMsgPairs) : base(idAndMsgPairs) { }

            /// <summary>
            /// Hands placeholder substitution to a new real Messages instance, so texts such as the
            /// one with %0 and %1 are filled the same way as in the application.
            /// </summary>
            public override string InsertParameterToString(string sourceString, List<string> insertList)
            {
                return new Messages().InsertParameterToString(sourceString, insertList);
            }
        }
        #endregion // MessageStubLocal
        #endregion // test stubs ...
    } // class TestBuildErrorListViewModel
} // namespace Cyvofen.FMSCStudio.BuildErrorViews
#pragma warning restore 1591
