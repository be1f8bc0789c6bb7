/*
 * Builds a WPF user control that edits two groups of six inputs, A and B, of one passive device,
 * and ties their external test setting to the device's five pulse output ports. The constructor
 * checks the id and the device, creates both groups, and looks up the output ports by names built
 * from the id. It then fills the XAML panels with input and encoder controls and subscribes to
 * both groups' change events. On each group change, handler_Inputs_HasChanges disables every
 * output port that some input uses for external testing and re-enables the others. It sends the
 * changed ports to the project and raises Event_HasChanges, while extTestModeChangeDependency can
 * first ask the user to confirm a switch to such a test mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0
{
    public partial class InputControl : UserControl, IInputs
    {
        //Errorhandling
        private static System.IO.Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Error settings read from the embedded resource stream above. Field initializers run
        /// before the constructor body, so the constructor's checks can already use it. Each check
        /// passes its own first code: 1 for the id, 2 for the device and 3 for a missing output
        /// port.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 107);
        #region IInputs

        /// <summary>
        /// Maps 0 to group A and 1 to group B. Any other index, negative ones included, gives null,
        /// so loops over the groups must stay in 0..1 as the constructor's loop does.
        /// </summary>
        public IInputGroup this[int i]
        {
            get
            {
                if (i == 0) return _InputGroupA;
                if (i == 1) return _InputGroupB;
                else return null;
            }
        }

        /// <summary>
        /// Suffixes appended to the control id to form each group's id. For example,
        /// "CyvofenTest_cut+Inputs" gives "CyvofenTest_cut+Inputs+A" and
        /// "CyvofenTest_cut+Inputs+B", as the test asserts.
        /// </summary>
        public struct Id_Extensions
        {
            public static readonly string InputGroupA = "+A";
            public static readonly string InputGroupB = "+B";
        }

        public delegate void EventHandler_Inputs_HasChanges(object sender);

        /// <summary>
        /// Backing delegate for Event_HasChanges. It is null while no handler is attached, which
        /// both the raise in handler_Inputs_HasChanges and IsEventHasChangesHandlerRegistered check
        /// for.
        /// </summary>
        EventHandler_Inputs_HasChanges _EventHandler_Inputs_HasChanges;
        /// <summary>
        /// Raised at the very end of handler_Inputs_HasChanges with this control as sender, so
        /// subscribers see the output ports already updated.
        /// </summary>
        public event EventHandler_Inputs_HasChanges Event_HasChanges
        {
            // The accessors only combine delegates, so a handler added twice is also called twice.
            add { _EventHandler_Inputs_HasChanges += value; }
            remove { _EventHandler_Inputs_HasChanges -= value; }
        }

        /// <summary>
        /// Given to every input as its external test mode change dependency, and returns true when
        /// the switch to mode may go ahead. Each TestWithOutputN mode checks _OutputPorts[N-1]. If
        /// that port is enabled and its ActivePorts is null or non-empty, the user must answer Yes.
        /// Otherwise the result is true without a question. Example: TestWithOutput3, with
        /// _OutputPorts[2] enabled and two active ports, opens the dialog, and No yields false;
        /// with an empty ActivePorts list it yields true.
        /// </summary>
        private bool extTestModeChangeDependency(eIN_ExternalTestMode mode)
        {
            //Unterdrückung von Warnungen, solange keine Ausgänge möglich sind:
            int i;
            // Turning external testing off never needs confirmation.
            if (mode == eIN_ExternalTestMode.ExternalTestNotActive) return true;
            else if (mode == eIN_ExternalTestMode.TestWithOutput1)
            {
                // A null ActivePorts list counts like a list with entries, so an enabled port
                // without that list still leads to the question. The test port stub always returns
                // null here.
                if (_OutputPorts[0].Enable == true &&
                    (_OutputPorts[0].ActivePorts == null ||
                    _OutputPorts[0].ActivePorts.Count > 0)) i = 0;
                else i = 1;
            }
            else if (mode == eIN_ExternalTestMode.TestWithOutput2)
            {
                if (_OutputPorts[1].Enable == true &&
                    (_OutputPorts[1].ActivePorts == null ||
                    _OutputPorts[1].ActivePorts.Count > 0)) i = 0;
                else i = 1;
            }
            else if (mode == eIN_ExternalTestMode.TestWithOutput3)
            {
                if (_OutputPorts[2].Enable == true &&
                    (_OutputPorts[2].ActivePorts == null ||
                    _OutputPorts[2].ActivePorts.Count > 0)) i = 0;
                else i = 1;
            }
            else if (mode == eIN_ExternalTestMode.TestWithOutput4)
            {
                if (_OutputPorts[3].Enable == true &&
                    (_OutputPorts[3].ActivePorts == null ||
                    _OutputPorts[3].ActivePorts.Count > 0)) i = 0;
                else i = 1;
            }
            else if (mode == eIN_ExternalTestMode.TestWithOutput5)
            {
                // Same rule as for pulse 1, applied to the fifth output.
                if (_OutputPorts[4].Enable == true &&
                    (_OutputPorts[4].ActivePorts == null ||
                    _OutputPorts[4].ActivePorts.Count > 0)) i = 0;
                else i = 1;
            }
            else throw new NotImplementedException();

            //Bestätigung des Benutzers bei vorhandenen Impulsausgängen und "externer Testung":
            if (i == 0) return (_DialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"), Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"), MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes);
            // Reached when i is 1, that is, when the port is disabled or its ActivePorts list is
            // empty.
            return true;
        }

        /// <summary>
        /// Runs whenever group A or B reports a change. It first gathers the distinct external test
        /// modes used by inputs 1 to 6 of both groups, counting an input only when its Mode is
        /// Normal. It then sets each output port's Enable to the opposite of whether its mode is in
        /// use. Example: if only input A3 uses TestWithOutput2, _OutputPorts[1] becomes disabled
        /// and the other four become enabled where they were not.
        /// </summary>
        private void handler_Inputs_HasChanges(object sender)
        {
            //Alle im Modus "extern getestet" befindlichen Eingänge finden
            List<eIN_ExternalTestMode> ActivExtTestModes = new List<eIN_ExternalTestMode>();
            // Group indexes run from 1 to 6, the same input numbers used for the layout in the
            // constructor.
            for (int i = 1; i <= 6; i++)
            {
                //Gruppe A
                if (_InputGroupA[i].Mode == eIN_Mode.Normal && _InputGroupA[i].ExternalTestMode.Value != eIN_ExternalTestMode.ExternalTestNotActive)
                {
                    // The Contains check keeps each mode once when several inputs share one
                    // output.
                    if (ActivExtTestModes.Contains(_InputGroupA[i].ExternalTestMode.Value) == false) ActivExtTestModes.Add(_InputGroupA[i].ExternalTestMode.Value);
                }

                //Gruppe B
                if (_InputGroupB[i].Mode == eIN_Mode.Normal && _InputGroupB[i].ExternalTestMode.Value != eIN_ExternalTestMode.ExternalTestNotActive)
                {
                    if (ActivExtTestModes.Contains(_InputGroupB[i].ExternalTestMode.Value) == false) ActivExtTestModes.Add(_InputGroupB[i].ExternalTestMode.Value);
                }
            }

            //Wird der Impuls bereits benutzt?
            //Ja: Portname einstellen und Port deaktivieren
            //Nein: Portname zurücksetzen und Port aktivieren
            List<iDataItem> buf = new List<iDataItem>();

            // Output indexes are zero based: TestWithOutput1 belongs to _OutputPorts[0], and so on
            // up to TestWithOutput5 and _OutputPorts[4].
            if (ActivExtTestModes.Contains(eIN_ExternalTestMode.TestWithOutput1))
            {
                if (_OutputPorts[0].Enable == true)
                {
                    // A port in use for testing is disabled. Only a real change is added to buf,
                    // so repeated calls with the same inputs send nothing to the project.
                    _OutputPorts[0].Enable = false;
                    buf.Add(_OutputPorts[0]);
                }
            }
            else
            {
                // No input uses this pulse, so the port is enabled again, but only if it was
                // disabled.
                if (_OutputPorts[0].Enable == false)
                {
                    _OutputPorts[0].Enable = true;
                    buf.Add(_OutputPorts[0]);
                }
            }

            if (ActivExtTestModes.Contains(eIN_ExternalTestMode.TestWithOutput2))
            {
                if (_OutputPorts[1].Enable == true)
                {
                    _OutputPorts[1].Enable = false;
                    buf.Add(_OutputPorts[1]);
                }
            }
            else
            {
                if (_OutputPorts[1].Enable == false)
                {
                    _OutputPorts[1].Enable = true;
                    buf.Add(_OutputPorts[1]);
                }
            }

            if (ActivExtTestModes.Contains(eIN_ExternalTestMode.TestWithOutput3))
            {
                if (_OutputPorts[2].Enable == true)
                {
                    _OutputPorts[2].Enable = false;
                    buf.Add(_OutputPorts[2]);
                }
            }
            else
            {
                if (_OutputPorts[2].Enable == false)
                {
                    _OutputPorts[2].Enable = true;
                    buf.Add(_OutputPorts[2]);
                }
            }

            if (ActivExtTestModes.Contains(eIN_ExternalTestMode.TestWithOutput4))
            {
                if (_OutputPorts[3].Enable == true)
                {
                    _OutputPorts[3].Enable = false;
                    buf.Add(_OutputPorts[3]);
                }
            }
            else
            {
                if (_OutputPorts[3].Enable == false)
                {
                    _OutputPorts[3].Enable = true;
                    buf.Add(_OutputPorts[3]);
                }
            }

            if (ActivExtTestModes.Contains(eIN_ExternalTestMode.TestWithOutput5))
            {
                if (_OutputPorts[4].Enable == true)
                {
                    _OutputPorts[4].Enable = false;
                    buf.Add(_OutputPorts[4]);
                }
            }
            else
            {
                if (_OutputPorts[4].Enable == false)
                {
                    _OutputPorts[4].Enable = true;
                    buf.Add(_OutputPorts[4]);
                }
            }

            // All changed ports go to the project in a single Update call, taken from the first
            // changed port. The ports are therefore expected to share one project, and the device
            // stub gives them all the same one. The cast throws InvalidCastException when that
            // project is not an iProject.
            if (buf.Count > 0) ((iProject)buf[0].Project).Update(buf.ToArray());


            //Event auslösen
            if (_EventHandler_Inputs_HasChanges != null) _EventHandler_Inputs_HasChanges(this);
        }

        /// <summary>
        /// True only when a handler with the same method is already attached. It compares
        /// MethodInfo and not the target object, so the same method bound to another instance also
        /// counts. A null argument or an empty event gives false. The invocation list is scanned
        /// with PLINQ through AsParallel.
        /// </summary>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            return _EventHandler_Inputs_HasChanges != null && prospectiveHandler != null &&
                _EventHandler_Inputs_HasChanges.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
        }
        #endregion

        /// <summary>
        /// Instanz der Impuls-Ausgangsports.
        /// </summary>
        iPassivePort[] _OutputPorts;

        /// <summary>
        /// Placed between the base id and the output number: a base "X" gives "X-O1" to "X-O5".
        /// </summary>
        static readonly string OutputExtension = "-O";

        /// <summary>
        /// Instanz der Impuls-Ausgangsports.
        /// </summary>
        public iPassivePort[] OutputPorts
        {
            // Returns the array itself, so callers reach the same port objects that
            // handler_Inputs_HasChanges enables and disables.
            get { return _OutputPorts; }
        }

        /// <summary>
        /// Used for the confirmation dialog in extTestModeChangeDependency and also handed to both
        /// groups. The constructor stores it without a null check.
        /// </summary>
        private IDialogService _DialogService;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="passiveDevice">Instanz von Passivem Gerät aus der Konfiguration (Topologie)</param>
        public InputControl(string id, iPassiveDevice passiveDevice, IDialogService dialogService)
        {
            // A null or empty id is rejected before anything is built.
            if (id == null || id == string.Empty) throw new FE_NullPointerException(new Error(_EC, 1, 1));
            _Id = id;

            //Initialisierung der Inputs
            if (passiveDevice == null) throw new FE_NullPointerException(new Error(_EC, 2, 1));

            _DialogService = dialogService;

            // Both groups are built from the same device and dialog service, and differ only in
            // the +A or +B id suffix.
            _InputGroupA = new DeviceConfigGroup(id + Id_Extensions.InputGroupA, passiveDevice, dialogService);
            _InputGroupB = new DeviceConfigGroup(id + Id_Extensions.InputGroupB, passiveDevice, dialogService);

            //Die OutputPorts aus dem Modul Inodes abgreifen:
            //Bsp zur Identifikation: 'ID' + MID_1(zweiter Teil) + '-O' + 1. Stelle(OutputExtension) + nummer (+1, da Index startet bei 0)
            string fo = "+";
            // Only the part before the first '+' is used for the port ids. Example:
            // "CyvofenTest_cut+Inputs" gives "CyvofenTest_cut", and the outputs are
            // "CyvofenTest_cut-O1" to "CyvofenTest_cut-O5".
            var Indexposition = Cyvofen.Core.Tools.GetIndexOfEveryOccurrenceOf(id, fo[0]);
            // Takes the characters before the first '+' that was found. The output ports are named
            // from this base and not from the full control id.
            string firstPart = id.Substring(0, Indexposition[0]);
            // Exactly five output ports, one for each TestWithOutput mode.
            _OutputPorts = new iPassivePort[5];
            for (int i = 0; i < _OutputPorts.Length; i++)
            {
                // Exact, case-sensitive id match: with i = 0 the id searched for is firstPart +
                // "-O1". If several ports share an id, the first one in the list is taken.
                var port = passiveDevice.Ports.FirstOrDefault(p => p.Id == (firstPart + OutputExtension + (i + 1)));
                // All five ports must exist, otherwise construction stops here with error code 3.
                if (port == null) throw new FE_NullPointerException(new Error(_EC, 3, 1));
                _OutputPorts[i] = port;
            }

            //XAML: InitializeComponent nicht vergessen!
            InitializeComponent();

            //Die Delegaten für die Abhängigkeit zu den Impuls-PortObjekten:
            for (int c = 0; c <= 1; c++)
            {
                for (int d = 1; d <= 6; d++)
                {
                    // Set after both groups exist and before any control is built. c walks the two
                    // groups through the indexer and d walks inputs 1 to 6, twelve inputs in all.
                    this[c][d].SetExternalTestModeChangeDependency(extTestModeChangeDependency);
                }
            }
            
            //Controls erzeugen:
            #region Inputs
                Row1.Children.Add(new Input(_InputGroupA[1]));
                // Each row interleaves the groups as A n, B n, A n+1, B n+1, so Row1 shows inputs
                // 1 and 2 of both groups, Row2 inputs 3 and 4, and Row3 inputs 5 and 6. Row1 to
                // Row3 and Grid_Encoder are XAML elements set by InitializeComponent, so this code
                // must stay after that call.
                Row1.Children.Add(new Input(_InputGroupB[1]));
                Row1.Children.Add(new Input(_InputGroupA[2]));
                Row1.Children.Add(new Input(_InputGroupB[2]));

                Row2.Children.Add(new Input(_InputGroupA[3]));
                Row2.Children.Add(new Input(_InputGroupB[3]));
                Row2.Children.Add(new Input(_InputGroupA[4]));
                Row2.Children.Add(new Input(_InputGroupB[4]));

                Row3.Children.Add(new Input(_InputGroupA[5]));
                Row3.Children.Add(new Input(_InputGroupB[5]));
                Row3.Children.Add(new Input(_InputGroupA[6]));
                Row3.Children.Add(new Input(_InputGroupB[6]));
            #endregion

            //Die EncoderCounter Controls:
            EncoderCounter a = new EncoderCounter(_InputGroupA.EncoderCounter);
            // Both encoder controls sit in row 0 of Grid_Encoder, group A in column 0 and group B
            // in column 1.
            Grid.SetColumn(a, 0);
            Grid.SetRow(a, 0);
            Grid_Encoder.Children.Add(a);

            EncoderCounter b = new EncoderCounter(_InputGroupB.EncoderCounter);
            Grid.SetColumn(b, 1);
            Grid.SetRow(b, 0);
            Grid_Encoder.Children.Add(b);

            //Abhängigkeiten eintragen:
            _InputGroupA.Event_HasChanges += new EventHandler_InputGroup_HasChanges(handler_Inputs_HasChanges);
            // Subscribing last means handler_Inputs_HasChanges can only run once _OutputPorts and
            // the controls are in place. Both groups share this one handler.
            _InputGroupB.Event_HasChanges += new EventHandler_InputGroup_HasChanges(handler_Inputs_HasChanges);
        }


        string _Id = null;
        public string Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// Created in the constructor and never replaced. The indexer and property A return this
        /// same object, and likewise for group B below.
        /// </summary>
        IInputGroup _InputGroupA;
        public IInputGroup A
        {
            get { return _InputGroupA; }
        }

        IInputGroup _InputGroupB;
        public IInputGroup B
        {
            get { return _InputGroupB; }
        }

        #region Test
            /// <summary>
            /// Test für Klasse Eingabemodul (NUnit)
            /// </summary>
            [TestFixture]
            [RequiresSTA]
            class Test_Inputs
            {
                /// <summary>
                /// Project stub created again before every test. It carries the Get stub that holds
                /// the init data templates.
                /// </summary>
                PrjStub TestProject;
                /// <summary>
                /// Set to true by cut_Event_HasChanges, so the test can tell whether the event was
                /// raised.
                /// </summary>
                Boolean eventTest;

                /// <summary>
                /// NUnit runs this before each test, so every test starts with fresh stubs and a
                /// fresh message source.
                /// </summary>
                [SetUp]
                public void TestSetup()
                {
                    TestProject = new PrjStub();

                    //Übergabeobjekt für Default- und MinMax-Werte
                    GetStub get = new GetStub();
                    get.Test_DeviceInitDataInput = new ProjectGetDeviceInitDataInputStubTemplate();

                    get.Test_DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderCounterStubTemplate();

                    get.Test_DeviceInitDataFastSwitchOffElement = new ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate();
                    get.Test_DeviceInitDataSafetyOutputDelay = new ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate();
                    get.Test_DeviceInitDataOutputCouplingElement = new ProjectGetDeviceInitDataOutputCouplingElementStubTemplate();

                    TestProject.Test_Get = get;

                    // Messages.Global is static, so this replaces the message source for all code
                    // run afterwards, including the dialog texts read in
                    // extTestModeChangeDependency.
                    Messages.Global = new MessagesStub("Dummy");
                }

                [RequiresSTA]
                [Test]
                public void Test_Inputs_Constructor()
                {
                    //Initialisierung der notwendigen Objekte (Instanzen)
                    // 1) passive Objekte mit Datenanbindung (via Projekt)
                    InputsPassiveDeviceStub pdev = new InputsPassiveDeviceStub("CyvofenTest_cut") { Project = TestProject };

                    // The id contains '+', which the constructor needs in order to find the base
                    // id "CyvofenTest_cut" for the pulse ports.
                    InputControl cut = new InputControl("CyvofenTest_cut+Inputs", pdev, new DialogServiceStubTemplateEmpty());
                    Assert.AreEqual("CyvofenTest_cut+Inputs", cut.Id, "Übergebene Id wurde nicht übernommen");
                    // Each group id must be the control id plus its Id_Extensions suffix.
                    Assert.AreEqual("CyvofenTest_cut+Inputs+A", cut.A.Id, "Id nicht korrekt übergeben");
                    Assert.AreEqual("CyvofenTest_cut+Inputs+B", cut.B.Id, "Id nicht korrekt übergeben");

                    // Attached before the handler runs, so eventTest can record the raise.
                    cut.Event_HasChanges += this.cut_Event_HasChanges;
                    eventTest = false;
                    // The fixture is nested in InputControl, so it may call this private handler
                    // directly. The handler must end by raising Event_HasChanges.
                    cut.handler_Inputs_HasChanges(this);
                    Assert.IsTrue(eventTest, "Event nicht ausgelöst");

                    voidSenderDelegate EventDelegate = new voidSenderDelegate(cut.handler_Inputs_HasChanges);
                }

                /// <summary>
                /// Has the same shape as handler_Inputs_HasChanges and
                /// EventHandler_Inputs_HasChanges.
                /// </summary>
                private delegate void voidSenderDelegate(object sender);

                private void cut_Event_HasChanges(object sender)
                {
                    eventTest = true;
                }


                #region InputsStubs

                /// <summary>
                /// Base port stub whose only working member is Id. Every other member throws
                /// NotImplementedException, so any code under test that reads them fails the test.
                /// </summary>
                public class InputsBasePortStub : iBasePort
                {
                    public InputsBasePortStub(string basePortId)
                    {
                        Id = basePortId;
                    }

                    #region iBasePort Members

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

                    public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public iBaseImage Icon
                    {
                        get { throw new NotImplementedException(); }
                    }

                    #endregion

                    #region IBaseIdObject Members

                    /// <summary>
                    /// Settable, so the constructor can store the port id.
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

                    #endregion

                    #region iBaseIcon Members

                    public bool Visible
                    {
                        get { throw new NotImplementedException(); }
                    }

                    #endregion
                }

                /// <summary>
                /// Base device stub whose InitValues come from Test_InitValues. The list must be
                /// assigned before InitValues is read, because ToArray on a null list throws.
                /// </summary>
                class bDevStub : BaseDeviceStubTemplateEmpty
                {
                    public List<iBaseInitValue> Test_InitValues;

                    public override iBaseInitValue[] InitValues
                    {
                        // Builds a new array on each read, so values added to the list later show
                        // up on the next read.
                        get { return Test_InitValues.ToArray(); }
                    }
                }

                /// <summary>
                /// Base port with a given id. The device stub registers one for each input and
                /// encoder port, so the provider stub's Find can resolve them.
                /// </summary>
                class basePortStub : BasePortStubTemplate
                {
                    public basePortStub(string id)
                    {
                        Id = id;
                    }
                }

                /// <summary>
                /// Passive device stub holding every port the groups and the output lookup need. It
                /// also holds a base device whose init values supply the defaults and ranges.
                /// </summary>
                public class InputsPassiveDeviceStub : iPassiveDevice
                {
                    /// <summary>
                    /// Returned by GetBase, and set in the constructor to the bDevStub built there.
                    /// </summary>
                    private IBaseIdObject _BaseObject;

                    #region iPassiveDevice Members

                    public int DeviceNr
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    /// <summary>
                    /// The public setter lets the constructor fill the list, and InputControl
                    /// searches it for the -O ports.
                    /// </summary>
                    public List<iPassivePort> Ports { get; set; }

                    public List<iPassiveText> Texts
                    {
                        get { throw new NotImplementedException(); }
                    }

                    #endregion

                    #region IPassiveBaseContent Members

                    public string Id { get; set; }

                    #endregion

                    #region iStatusItem Member

                    public event Action<object> EventStatusChanged;

                    public iStatus Status
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public void handler_StatusItem_StatusChanged(object sender)
                    {
                        throw new NotImplementedException();
                    }

                    #endregion

                    #region iDataItem Members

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

                    /// <summary>
                    /// Set in the constructor, and may be overwritten by an object initializer, as
                    /// the test does with TestProject. The ports keep the project they were given
                    /// in the constructor.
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

                    public string TableName { get; set; }

                    public int Index { get; set; }

                    public bool ToDelete
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    public bool Equals(iDataItem Item)
                    {
                        throw new NotImplementedException();
                    }

                    public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                    {
                        throw new NotImplementedException();
                    }

                    #endregion

                    public virtual IBaseIdObject GetBase() { return this._BaseObject; }

                    public void RefreshPorts()
                    {
                        throw new NotImplementedException();
                    }

                    /// <summary>
                    /// Creates ports in a fixed id scheme from the given id: inputs -AI1 to -AI6
                    /// and -BI1 to -BI6, four encoder ports per group, and outputs -O1 to -O5,
                    /// which InputControl requires. Each input and encoder port gets a base port of
                    /// the same id in the provider stub, while the output ports get none.
                    /// </summary>
                    public InputsPassiveDeviceStub(string id)
                    {
                        Ports = new List<iPassivePort>();
                        Id = id;

                        //(Ziel-)Meta-Konfiguration (Topologie)
                        ProjectStubTemplate prj = new ProjectStubTemplate();

                        //BaseObjectProvider vorbereiten
                        baseObjectProviderStub bopStub = new baseObjectProviderStub();
                        // Through this provider, lookups by base id find the basePortStub entries
                        // added below.
                        prj.Test_BaseObjectProvider = bopStub;

                        Project = prj;
                        TableName = PassiveDevice.Table_Name;

                        //Ports mit Ids:
                        Ports.Add(new InputsPassivePortStub(id + "-AI1") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI1"));
                        Ports.Add(new InputsPassivePortStub(id + "-AI2") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI2"));
                        Ports.Add(new InputsPassivePortStub(id + "-AI3") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI3"));
                        Ports.Add(new InputsPassivePortStub(id + "-AI4") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI4"));
                        Ports.Add(new InputsPassivePortStub(id + "-AI5") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI5"));
                        Ports.Add(new InputsPassivePortStub(id + "-AI6") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AI6"));

                        Ports.Add(new InputsPassivePortStub(id + "-AEncoderCounter") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AEncoderCounter"));
                        Ports.Add(new InputsPassivePortStub(id + "-AEncoderCounterPosZero") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AEncoderCounterPosZero")); 
                        Ports.Add(new InputsPassivePortStub(id + "-AEncoderCounterSpeed") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AEncoderCounterSpeed"));
                        Ports.Add(new InputsPassivePortStub(id + "-AEncoderCounterDir") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-AEncoderCounterDir"));

                        Ports.Add(new InputsPassivePortStub(id + "-BI1") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI1"));
                        Ports.Add(new InputsPassivePortStub(id + "-BI2") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI2"));
                        Ports.Add(new InputsPassivePortStub(id + "-BI3") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI3"));
                        Ports.Add(new InputsPassivePortStub(id + "-BI4") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI4"));
                        Ports.Add(new InputsPassivePortStub(id + "-BI5") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI5"));
                        Ports.Add(new InputsPassivePortStub(id + "-BI6") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BI6"));

                        Ports.Add(new InputsPassivePortStub(id + "-BEncoderCounter") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BEncoderCounter"));
                        Ports.Add(new InputsPassivePortStub(id + "-BEncoderCounterPosZero") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BEncoderCounterPosZero"));
                        Ports.Add(new InputsPassivePortStub(id + "-BEncoderCounterSpeed") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BEncoderCounterSpeed"));
                        Ports.Add(new InputsPassivePortStub(id + "-BEncoderCounterDir") { Owner = this, Project = prj });
                        bopStub.Test_AllBaseObjects.Add(new basePortStub(id + "-BEncoderCounterDir"));

                        // The output ports get no project here; the loop below supplies it.
                        Ports.Add(new InputsPassivePortStub(id + "-O1") { Owner = this });
                        Ports.Add(new InputsPassivePortStub(id + "-O2") { Owner = this });
                        Ports.Add(new InputsPassivePortStub(id + "-O3") { Owner = this });
                        Ports.Add(new InputsPassivePortStub(id + "-O4") { Owner = this });
                        Ports.Add(new InputsPassivePortStub(id + "-O5") { Owner = this });

                        // Gives every port, outputs included, the device's project as it is at
                        // this point in the constructor.
                        foreach (iPassivePort ps in Ports) ps.Project = this.Project;

                        //Dummies für Projection
                        #region Base
                            bDevStub bDevObj = new bDevStub();			//BaseDevice
                            // Assigned before anything can read InitValues, as bDevStub requires.
                            bDevObj.Test_InitValues = new List<iBaseInitValue>();
                            this._BaseObject = bDevObj;

                            #region Inputs

                            // Six init values are added for each of these twelve inputs. Each is
                            // keyed by device id, port suffix and the InputConfig_VM extension,
                            // for example "CyvofenTest_cut-AI1" followed by the Mode extension.
                            List<String> port = new List<String> { "-AI1", "-AI2", "-AI3", "-AI4", "-AI5", "-AI6", 
                                                                   "-BI1", "-BI2", "-BI3", "-BI4", "-BI5", "-BI6"}; 

                            foreach (String p in port)
                            {
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.Mode,
                                    Default = (Int32)0
                                });
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.InputVoltage,
                                    Default = (Int32)0
                                });
                                // OnFilter defaults to 10, within 2 to 250.
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.OnFilter,
                                    Default = (Int32)10,
                                    MinValue = 2,
                                    MaxValue = 250
                                });
                                // OffFilter defaults to 20, within 5 to 200.
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.OffFilter,
                                    Default = (Int32)20,
                                    MinValue = 5,
                                    MaxValue = 200
                                });
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.ExternalTestMode,
                                    Default = (int)0
                                });
                                bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                                {
                                    Id = id + p + InputConfig_VM.Id_Extensions.TriggerMode,
                                    Default = (Int32)0
                                });
                            }

                            //Encoder-Counter:
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinResolution,
                                MinValue = (int)2.0,
                                MaxValue = (int)9.0
                            });
                            // Encoder values are keyed by the encoder port id plus the
                            // EncoderCounter_VM extension. Resolution entries carry only ranges
                            // (linear 2 to 9, rotary 12 to 20), and speed bases carry only
                            // defaults (3 and 5). Groups A and B get the same values.
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotResolution,
                                MinValue = (int)12.0,
                                MaxValue = (int)20.0
                            });
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase,
                                Default = (Int32)3
                            });
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-AEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase,
                                Default = (Int32)5
                            });
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinResolution,
                                MinValue = (int)2.0,
                                MaxValue = (int)9.0
                            });
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotResolution,
                                MinValue = (int)12.0,
                                MaxValue = (int)20.0
                            });
                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase,
                                Default = (Int32)3
                            });

                            bDevObj.Test_InitValues.Add(new BaseInitValueStubTemplate
                            {
                                Id = id + "-BEncoderCounter" + EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase,
                                Default = (Int32)5
                            });

                            #endregion
                        #endregion
                    }
                }

                /// <summary>
                /// Passive port stub in which Id, Enable, Name, Unit, Factor, Owner and Project are
                /// plain settable values. Most other members throw NotImplementedException.
                /// </summary>
                public class InputsPassivePortStub : iPassivePort
                {
                    public event Action<object> EventStatusChanged;
                    /// <summary>
                    /// Base port created from the same id and returned by GetBase.
                    /// </summary>
                    public iBasePort _basePort;

                    public InputsPassivePortStub(string id)
                    {
                        Id = id;
                        this._basePort = new InputsBasePortStub(id);
                    }

                    public List<iPassiveText> Texts
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public iPassiveText FindText(string id)
                    {
                        throw new NotImplementedException();
                    }

                    #region iPassivePort Members


                    /// <summary>
                    /// Always null. extTestModeChangeDependency treats that like a non-empty list,
                    /// so an enabled stub output port leads to the confirmation question.
                    /// </summary>
                    public List<iActivePort> ActivePorts
                    {
                        get { return null; }
                    }
                    /// <summary>
                    /// Starts as false, so the first handler_Inputs_HasChanges call enables every
                    /// output that no input uses for testing.
                    /// </summary>
                    public bool Enable { get; set; }

                    public bool IsMultipleActiveAllowed
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public string Name { get; set; }

                    public string NameExtension
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    public string Unit { get; set; }

                    public double Factor { get; set; }

                    #endregion

                    #region IPassiveBaseContent Members

                    public string BaseObjectId
                    {
                        get { throw new NotImplementedException(); }
                    }

                    #endregion

                    #region IPassiveBaseContent Members

                    public string Id { get; set; }

                    #endregion

                    #region iStatusItem Member

                    public iStatus Status
                    {
                        get { throw new NotImplementedException(); }
                    }

                    public void handler_StatusItem_StatusChanged(object sender)
                    {
                        throw new NotImplementedException();
                    }

                    #endregion

                    #region iId_Item Member

                    public iId_Item Owner { get; set; }

                    #endregion

                    #region iDataItem Members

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

                    public string TableName
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    public int Index
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    public bool ToDelete
                    {
                        get { throw new NotImplementedException(); }
                        set { throw new NotImplementedException(); }
                    }

                    public bool Equals(iDataItem Item)
                    {
                        throw new NotImplementedException();
                    }

                    public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                    {
                        throw new NotImplementedException();
                    }

                    #endregion

                    public virtual IBaseIdObject GetBase() { return this._basePort; }

                    #region iBindItem Members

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

                    #endregion
                }


                /// <summary>
                /// Get stub that returns whatever init data objects the test assigned. A field left
                /// unassigned yields null.
                /// </summary>
                public class GetStub : ProjectGetStubTemplateEmpty
                {
                    public iProjectGetDeviceInitDataInput Test_DeviceInitDataInput;
                    public iProjectGetDeviceInitDataEncoderCounter Test_DeviceInitDataEncoderCounter;
                    public iProjectGetDeviceInitDataFastSwitchOffElement Test_DeviceInitDataFastSwitchOffElement;
                    public IProjectGetDeviceInitDataSafetyOutputDelay Test_DeviceInitDataSafetyOutputDelay;
                    public IProjectGetDeviceInitDataOutputCouplingElement Test_DeviceInitDataOutputCouplingElement;

                    #region iProjectGet Members

                    public override iProjectGetDeviceInitDataInput DeviceInitDataInput
                    {
                        get { return Test_DeviceInitDataInput; }
                    }

                    public override iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                    {
                        get { return Test_DeviceInitDataEncoderCounter; }
                    }

                    public override iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                    {
                        get { return Test_DeviceInitDataFastSwitchOffElement; }
                    }

                    public override IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                    {
                        get { return Test_DeviceInitDataSafetyOutputDelay; }
                    }

                    public override IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                    {
                        get { return Test_DeviceInitDataOutputCouplingElement; }
                    }

                    #endregion
                }

                /// <summary>
                /// Project stub that records the last item passed to Update(iDataItem) and returns
                /// Test_UpdateResult, which is null unless a test sets it.
                /// </summary>
                public class PrjStub : ProjectStubTemplateEmpty
                {
                    public UpdateResult Test_UpdateResult;
                    public iDataItem Test_UpdatedItem;
                    public iProjectGet Test_Get;
                    public override IUpdateResult Update(iDataItem itemToUpdate)
                    {
                        Test_UpdatedItem = itemToUpdate;
                        return Test_UpdateResult;
                    }

                    /// <summary>
                    /// Returns the GetStub assigned in TestSetup.
                    /// </summary>
                    public override iProjectGet Get
                    {
                        get
                        {
                            return Test_Get;
                        }
                    }

                    /// <summary>
                    /// A plain settable value, false by default.
                    /// </summary>
                    public override bool ReadOnly
                    {
                        get;
                        set;
                    }
                }

                /// <summary>
                /// Finds base objects by exact id among Test_AllBaseObjects. The first match wins,
                /// and an unknown id gives null.
                /// </summary>
                private class baseObjectProviderStub : BaseObjectProviderStubTemplateEmpty
                {
                    public List<IBaseIdObject> Test_AllBaseObjects = new List<IBaseIdObject>();

                    public override IBaseIdObject Find(string baseObjectID)
                    {
                        return Test_AllBaseObjects.FirstOrDefault(bO => bO.Id == baseObjectID);
                    }
                }
                #endregion
            }
        #endregion
    }
}
