/*
 * Partial view model for one fast switch-off element. Its values live in IDataItemElement items,
 * keyed by TableName and Index. The Project and AutoUpdate setters subscribe
 * handler_ProjectDataItem_ValueChanged to the bound project's EventValueChanged, and that handler
 * copies project column values into items the user has not edited. Bind index and table name
 * changes, and input mode changes, are raised again with this object as sender. The four update
 * hooks and GetHelper do no work. A nested NUnit fixture checks the iDataItem behaviour, the
 * constructor's error codes and each item's change-handler registration.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using NUnit.Framework;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    // Klasse für die eingegeben Daten vor der Schrankkonfiguration.
    // Diese ist an das Programm projekt und Platine gebunden
    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement, iDataItem, iBindItem
    {
        /// <summary>
        /// Opened once, when the type is first initialised, and shared by every instance;
        /// GetManifestResourceStream returns null if the assembly embeds no resource under this
        /// name.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly()
            .GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region GetHelper

        /// <summary>
        /// Each of the four update hooks ignores its arguments and returns a new, empty
        /// UpdateResult, so this element adds nothing to a merged update.
        /// </summary>
        public IUpdateResult UpdateHelperPre_All()
        {
            return new UpdateResult();
        }
        public IUpdateResult UpdateHelperPre_This()
        {
            return new UpdateResult();
        }
        /// <summary>
        /// Both myResult and mergedResult are ignored here.
        /// </summary>
        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            return new UpdateResult();
        }
        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            return new UpdateResult();
        }

        public void GetHelper()
        {
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// Unboxes the stored object, so it must be a boxed eFS_Deactivation or its underlying
        /// integer type, or the cast throws.
        /// </summary>
        public eFS_Deactivation Deactivation { get { return (eFS_Deactivation) _DeactivationItem.Value; } }
        public TwoWayBindingValue<float> ReactionTime { get { return _ReactionTime; } }

        public int BindIndex
        {
            // Unboxing cast, so the stored value must be a boxed int.
            get { return (int) _Item_BindIndex.Value; }
            set
            {
                // Both the verification value and the live value receive the same number, so after
                // this setter they agree.
                _Item_BindIndex.VerificationValue = value;
                _Item_BindIndex.Value = value;
            }
        }
        /// <summary>
        /// Forwards the item's change notification but passes this view model instead of the
        /// original sender.
        /// </summary>
        public void handler_BindItem_BindIndexChanged(object sender)
        {
            OnEvent_BindIndexChanged(this);
        }
        public event Action<object> Event_BindIndexChanged;
        protected void OnEvent_BindIndexChanged(object sender) {
            // With no subscribers nothing happens; listeners always get this instance, not the
            // sender argument.
            if (Event_BindIndexChanged != null) Event_BindIndexChanged(this);
        }

        public string BindTableName
        {
            // A stored null gives null; any other non-string object makes the cast throw.
            get { return (string) _Item_BindTableName.Value; }
            set
            {
                _Item_BindTableName.VerificationValue = value;
                _Item_BindTableName.Value = value;
            }
        }

        private void handler_BindItem_BindTableNameChanged(object sender)
        {
            OnEvent_BindTableNameChanged(this);
        }
        public event Action<object> Event_BindTableNameChanged;
        protected void OnEvent_BindTableNameChanged(object sender) {
            if (Event_BindTableNameChanged != null) Event_BindTableNameChanged(this);
        }
        #endregion

        #region Event_InputModeChanged

        public event EventHandler_iFastSwitchOffElement_InputModeChanged Event_InputModeChanged;

        /// <summary>
        /// The new mode is dropped; subscribers only learn that the mode changed and must read it
        /// from the element.
        /// </summary>
        private void handler_FastSwitchOffInputElement_ModeChanged(object sender, eFS_InputUsage mode) {
            if (Event_InputModeChanged != null) Event_InputModeChanged(this);
        }

        #endregion


        #region Gebundenes Projekt

        //Bestätit von iDataItem
        public IProjectCore Project {
            // Returns the stored iProject, which may be null.
            get { return _GebundenesProject; }

            // Setting the same project does nothing. With AutoUpdate on, the handler moves from
            // the old project, if any, to the new one, if not null. With AutoUpdate off, only the
            // reference changes and no event wiring is touched.
            set {
                // null, or a value that is not an iProject, unbinds the current project.
                iProject TempProject = value as iProject;
                // Wenn das projekt nicht dem Gebundenen Projekt entspricht
                if (!Object.Equals(value, _GebundenesProject)) {
                    //Prüfung ob das aktuell gebundene Projekt Null ist oder nicht 
                    if (this._AutoUpdate && !Object.Equals(this._GebundenesProject, null)) {
                        _GebundenesProject.EventValueChanged -= handler_ProjectDataItem_ValueChanged;
                        _GebundenesProject = TempProject;
                        if (_GebundenesProject != null)
                            _GebundenesProject.EventValueChanged += handler_ProjectDataItem_ValueChanged;
                    }
                    else if (this._AutoUpdate && Object.Equals(_GebundenesProject, null)) {
                        _GebundenesProject = TempProject;
                        if (_GebundenesProject != null)
                            _GebundenesProject.EventValueChanged += handler_ProjectDataItem_ValueChanged;
                    }
                    else if (!this._AutoUpdate) {
                        _GebundenesProject = TempProject;
                    }
                }
            }
        }

        //Bestätigt von iDataItem
        public bool AutoUpdate {
            get { return this._AutoUpdate; }
            set {
                // Enabling AutoUpdate without a bound project throws error (_EC, 1, 3) before
                // anything is stored.
                if (value && _GebundenesProject == null) {
                    throw new FE_NullPointerException(new Error(_EC, 1, 3));
                }
                this._AutoUpdate = value;

                // Subscription follows the new flag. Setting true again while already true adds
                // the handler a second time. Setting false with no project only stores the flag.
                if (_GebundenesProject != null && _AutoUpdate == true) {
                    _GebundenesProject.EventValueChanged += handler_ProjectDataItem_ValueChanged;
                } else if (_GebundenesProject != null && _AutoUpdate == false) {
                    _GebundenesProject.EventValueChanged -= handler_ProjectDataItem_ValueChanged;
                }
            }
        }
        #endregion

        #region TempItems

        /// <summary>
        /// The static table name for this element type; the instance TableName below is a separate
        /// value set from outside.
        /// </summary>
        static public readonly string Table_Name = "DeviceInitDataFastSwitchOffElement";

        /// <summary>
        /// The items list; the project change handler searches it by column name.
        /// </summary>
        public ObservableCollection<IDataItemElement> Items { get { return _pItemsList; } }

        public string TableName {
            // No check on set; together with Index it identifies this element in Equals and in the
            // project change handler.
            get { return _pTableName; }

            set { _pTableName = value; }
        }
        //Index des Items in der Datenliste
        public int Index {
            // Unboxes the index item's value, so that value must be a boxed int.
            get { return (int) this._Item_Index.Value; }
            set { _Item_Index.Value = value; }
        }
   
        /// <summary>
        /// A struct used only as a holder for static suffix strings: twelve input suffixes
        /// beginning with "+" and six muting-port suffixes beginning with "-".
        /// </summary>
        public struct Id_Extensions
        {
            public static readonly string I1a = "+I1a";
            public static readonly string I2a = "+I2a";
            public static readonly string I3a = "+I3a";
            public static readonly string I4a = "+I4a";
            public static readonly string I5a = "+I5a";
            public static readonly string I6a = "+I6a";
            public static readonly string I1b = "+I1b";
            public static readonly string I2b = "+I2b";
            public static readonly string I3b = "+I3b";
            public static readonly string I4b = "+I4b";
            public static readonly string I5b = "+I5b";
            public static readonly string I6b = "+I6b";

            public static readonly string FastSwitchOffMutingPort1 = "-FastSwitchOffMute1";
            public static readonly string FastSwitchOffMutingPort2 = "-FastSwitchOffMute2";
            public static readonly string FastSwitchOffMutingPort3 = "-FastSwitchOffMute3";
            public static readonly string FastSwitchOffMutingPort4 = "-FastSwitchOffMute4";
            public static readonly string FastSwitchOffMutingPort5 = "-FastSwitchOffMute5";
            public static readonly string FastSwitchOffMutingPort6 = "-FastSwitchOffMute6";
        }
        #endregion

        #region bool ToDelete
        public bool ToDelete
        {
            get
            {
                return _ToDelete;
            }
            set
            {
                // Only stores the new value; no change event is raised here.
                if (this._ToDelete != value)
                {
                    _ToDelete = value;
                }
            }
        }
        #endregion
        
        #region iDataItem_Implementations
        // Erben der Projekteinträge für einen Platinendatensatz von iDataItem Prüft ob die Daten dieselben sind oder nicht 
        // Vergleich des löschen wenn die Daten der Einträge gelöscht wurden
        public bool Equals(iDataItem Item) {
            // Identity, not value equality: a null item gives false, and two elements with, for
            // example, Index 20 and the same TableName are equal even if all their other columns
            // differ.
            if (!object.Equals(Item, null) && this.Index == Item.Index && this.TableName == Item.TableName)
                return true;
            else
                return false;
        }

        //Event von iTempTableVMAndChanges wenn das Passive Device aktualisiert wurde muss ein Update durchgeführt werden
        // davor wird die Prüfroutine aufgerufen ob diese die aktualisierten Daten bestätigt oder nicht
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) {
            // Events for other rows or tables are ignored, so one project event can reach many
            // elements safely.
            if (this.TableName == tablename && this.Index == index) {
                // Each element is cast to DataItemElement, so an item of another IDataItemElement
                // type would make the loop throw InvalidCastException.
                foreach (Cyvofen.Fmsc.Projects.Data.Items.DataItemElement VerificationItems in this.Items) {
                    // Only items the user has not changed are overwritten. Setting InitialValue as
                    // well as Value keeps IsChanged false after the update, so later project
                    // changes still apply.
                    if (VerificationItems.Name == columname && VerificationItems.IsChanged == false) {
                        VerificationItems.InitialValue = value;
                        VerificationItems.Value = value;
                    }
                }
            }
        }

        #endregion

        #region unitTests

        [TestFixture]
        [RequiresSTA]

        partial class TestFastSwitchOffElemtent
        {
            #region member

            /// <summary>
            /// Installed as Messages.Global before each test.
            /// </summary>
            private MessagesStubTemplate TestMessageStub;
            private iFastSwitchOffElement referenceOnCut;
            private bool test_Handler_DeleteButtonClicked;

            #endregion

            #region static Methods
            /// <summary>
            /// A complete row for the bound-constructor test: index 20, no deactivation, an Id
            /// built from "CyvofenID_cut" plus two suffixes, safety outputs alternating false/true,
            /// every "a" input high in its normal condition, every "b" input unused, and a bind to
            /// PassiveDevice.Table_Name at index 0.
            /// </summary>
            static IDataItemElement[] GenerateDataItemElements()
            {
                var elements = new IDataItemElement[]
                    {
                        new DataItemElement(iDataItem_statics.ColumnName_Index, 20),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Deactivation,eFS_Deactivation.NoDeactivation),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Id, "CyvofenID_cut"+DeviceType0_Config.Id_Extensions.FastSwitchOffControl+FastSwitchOffControl.Id_Extensions.FastSwitchOffElement),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput1, false),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput2, true),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput3, false),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput4, true),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_TextName, string.Empty),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_ViewPosition, 0),
                        new DataItemElement(BindItem.ColumnName_BindIndex,0),
                        new DataItemElement(BindItem.ColumnName_BindTableName,PassiveDevice.Table_Name),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input1a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input1b, eFS_InputUsage.NotUsed),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input2a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input2b, eFS_InputUsage.NotUsed),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input3a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input3b, eFS_InputUsage.NotUsed),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input4a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input4b, eFS_InputUsage.NotUsed),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input5a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input5b, eFS_InputUsage.NotUsed),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input6a, eFS_InputUsage.NormalCondition_High),
                        new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input6b, eFS_InputUsage.NotUsed),
                    };
                return elements;
            }
            #endregion

            /// <summary>
            /// Runs before every test, so each test gets a fresh message stub in place of the
            /// global messages.
            /// </summary>
            [SetUp]
            public void TestSetup()
            {
                TestMessageStub = new MessagesStubTemplate();
                Messages.Global = TestMessageStub;
            }

            /// <summary>
            /// Two phases: an element built from an id and a passive device is checked with no
            /// project, then an element built from items is bound to an iDataItem test stub and
            /// checked against it.
            /// </summary>
            [Test]
            public void Test_iDataItem_Implementation()
            {

                #region Unverbunden
                PassiveDeviceStub pdStub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM UUT = new FastSwitchOffElement_VM("CyvofenID_cut", pdStub);

               
                iDataItem_Tests.Test_iDataItem(UUT, null);
                #endregion

                #region Verbunden

                // Verbunden
                ProjectStubTemplate PStub = new ProjectStubTemplate("CyvofenID_cut");
                // This constructor also receives a project stub, but the checks below run against
                // pStub, assigned through the Project setter.
                UUT = new FastSwitchOffElement_VM(GenerateDataItemElements(), PStub);
                iDataItem_Tests.Project_iDataItem_Stub pStub = new iDataItem_Tests.Project_iDataItem_Stub();

                // Verbinden des Tests
                UUT.Project = pStub;

                iDataItem_Tests.Test_iDataItem(UUT, pStub);
                #endregion
            }

            [Test]
            public void Test_Contructor_id_passiveDevice()
        {
            PassiveDeviceStub pdStub = new PassiveDeviceStub("CyvofenID_cut");
            FastSwitchOffElement_VM UUT = null;

            // Pass 0 uses the empty string and pass 1 uses null; both must fail with class 109,
            // method 1, error 1.
            for (int i = 0; i < 2; i++)
            {
                try
                {
                    UUT = new FastSwitchOffElement_VM(i < 1 ? "" : null, pdStub);

                    // Assert.Fail throws an AssertionException that the catch below also receives;
                    // the IsInstanceOf check then fails, so a missing constructor exception still
                    // fails the test.
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception e)
                {

                    Assert.IsInstanceOf<FE_ErrorException>(e, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 109u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 1u, "Falsche Fehler Id");
                }
            }
            try
            {
                // A valid id with a null passive device must give error 2 instead of error 1.
                UUT = new FastSwitchOffElement_VM("Test", null);

                Assert.Fail("Exception erwartet");
            }
            catch (Exception e)
            {

                Assert.IsInstanceOf<FE_ErrorException>(e, "FE_ErrorException erwartet");
                Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 109u, "Falsche Klassen Id");
                Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 1u, "Falsche Methoden Id");
                Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 2u, "Falsche Fehler Id");
            }

            // Using the stub's own Id gives a valid element for the remaining checks.
            UUT = new FastSwitchOffElement_VM(pdStub.Id, pdStub);

            testAllRequirements(UUT);

            // Every item of a freshly built element must already have this element's HasChanges
            // handler registered.
            voidSenderDelegate myListener = (UUT.handler_iFastSwitchOffElement_HasChanges);

                foreach (IDataItemElement item in UUT.Items)
                {
                    Assert.IsTrue(item.IsEventHandlerRegistered(myListener), "Nicht an Event angemeldet");
                }
        }

           
            /// <summary>
            /// Ignores both arguments and always allows deletion.
            /// </summary>
            private eDeactivationPort isAllowed(iFastSwitchOffElement sender, bool confirm)
        {
            return eDeactivationPort.DeleteAllowed;
        }
        }
#endregion
    }
}
