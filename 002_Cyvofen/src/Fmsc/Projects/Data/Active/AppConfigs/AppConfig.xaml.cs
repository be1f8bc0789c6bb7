/*
 * Builds a WPF window that shows one editor control for each element of an app configuration and
 * keeps the owning active port informed about it. The constructor turns each element into a
 * binary, decimal, list or group control and stacks them in ConfigControlsPanel. When a decimal
 * element is marked as a switch, it keeps that element's value-to-image map and picks the overlay
 * image for the stored value. GoGo then either steps that switch to its next or previous state,
 * writing the value back and updating port and project, or opens the window modally when there is
 * no switch. When the window loads, the port's completion flag is set from a recursive validity
 * check over the controls. A nested NUnit fixture drives all of this against stubs that record
 * every Update call in a list, which the stubbed item lookup also reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    /// <summary>
    /// Interaction logic for AppConfig.xaml
    /// </summary>
    public partial class AppConfig : Window
    {
        /// <summary>
        /// Error configuration built from an embedded resource stream of this assembly with the
        /// code 213. The constructor raises error 1,1 from it when a switch configuration holds
        /// more than one element, and TestGoGo expects an error carrying this same 213.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml"), "CallaTia", 213);
        #region Variables

        /// <summary>
        /// Project used for the read-only check in the constructor and for logging and Update in
        /// GoGo.
        /// </summary>
        protected iProject _Project;
        /// <summary>
        /// Topic handed to the help manager; it may be null as long as the help button is never
        /// clicked, as in most tests.
        /// </summary>
        private string _helpTopic;
        /// <summary>
        /// Type from which the help button creates a help manager; it needs a public parameterless
        /// constructor and must implement IHelpManager.
        /// </summary>
        private Type _HelpType;
        /// <summary>
        /// Port that owns this configuration: GoGo writes its overlay image and completion flag,
        /// and the load check sets AppConfigCompleted.
        /// </summary>
        protected iActivePort _OwnerPort;
        protected iMessages _Messages;
        protected IBaseAppConfig _BaseAppConfig;
        /// <summary>
        /// Value-to-image map of the switch element, taken from a decimal element with IsSwitch
        /// set. It stays null without a switch, and that null is what GoGo and the overlay step
        /// test to choose switch mode.
        /// </summary>
        private Dictionary<string, iBaseImage> _SwitchStates;
        /// <summary>
        /// Bound to Window.ShowDialog by default and kept as a field so the nested tests can swap
        /// it and see whether GoGo opens the dialog.
        /// </summary>
        private DelegateShowDialog _ShowDialog;
        /// <summary>
        /// Image for the switch's current value. It is null when there is no switch or when the
        /// current value has no entry in _SwitchStates.
        /// </summary>
        private iBaseImage _OverlayImage;
        #endregion

        /// <summary>
        /// Initialisiert einen neuen Wpf-Window zum Konfigurieren der APP
        /// </summary>
        /// <param name="baseAppConfig"></param>
        public AppConfig(IBaseAppConfig baseAppConfig, Type helpType, string helpTopic, iActivePort ownerPort, iMessages message, iProject project)
        {
            _Project = project;
            _OwnerPort = ownerPort;
            _Messages = message;
            _BaseAppConfig = baseAppConfig;
            // GoGo calls ShowDialog only through this delegate, so replacing it changes what the
            // non-switch path does.
            _ShowDialog = new DelegateShowDialog(ShowDialog);
            _helpTopic = helpTopic;
            _HelpType = helpType;
            // The named elements used below (help button, ConfigControlsPanel) exist only after
            // InitializeComponent has run, so this call must stay before them.
            InitializeComponent();

            // Window title is the message text for the configuration's Id; the test message stub
            // turns any id into "NoMessage " followed by the id.
            this.Title = message.Get(baseAppConfig.Id);
            this.Cyvofen_Id_AppConfig_HelpButton.IsEnabled = true;
            // Fills the window's texts from the message source; Test_AppConfig_Help expects the
            // help button to read "NoMessage Cyvofen_Id_AppConfig_HelpButton".
            AutoMessageWpfWindow.SetText(this, message);

            // lese jeden Eintrag im Elements-Array der Structur aus und 
            // stopfe es auf'n Stapel
            bool hasSwitch = false;//wenn true dann muss das baseConfigGui.Elements genau 1 mal geprüft werden
            // Reset to null on each pass so an element of none of the four kinds adds no control
            // and raises no error.
            UserControl uc;
            // Elements is read here and again for the Length check after the loop, so both reads
            // must describe the same set of elements.
            foreach (IAppConfigElement el in baseAppConfig.Elements)
            {
                uc = null;
                // The kinds are tested in this order, so an element that implements several of
                // these interfaces gets the control of the first match.
                if (el is IConfigBinary)
                {
                    uc = new ConfigControlBinary(project, ownerPort, (IConfigBinary)el, message);
                }
                else if (el is IConfigDezimal)
                {
                    // The decimal case is handled apart from the others because only a decimal
                    // element can be a switch.
                    IConfigDezimal decimalConfig = el as IConfigDezimal;
                    uc = new ConfigControlDecimal(project, ownerPort, decimalConfig, message);

                    // If several decimal elements are switches, the map of the last one wins, but
                    // the element-count check after the loop then throws anyway.
                    if (decimalConfig.IsSwitch)
                    {
                        hasSwitch = true;
                        // Example: the TestGoGo switch carries the keys "0", "16" and
                        // "4294967295", each mapped to its own image.
                        this._SwitchStates = decimalConfig.SwitchStates; 
                    }
                }
                else if (el is IConfigList)
                {
                    uc = new ConfigControlList(project, ownerPort, (IConfigList)el, message);
                }
                else if (el is IConfigGroup)
                {
                    uc = new ConfigControlGroup(project, ownerPort, (IConfigGroup)el, message);
                }

                // Controls are added to the panel in the order of Elements, which later lets the
                // overlay step and GoGo take Children[0] as the switch control.
                if (uc != null)
                {
                    // A read-only project disables a control that came up enabled. A control that
                    // disabled itself stays disabled, and a writable project just assigns true
                    // again.
                    if(uc.IsEnabled)
                        uc.IsEnabled = !_Project.ReadOnly;
                    ConfigControlsPanel.Children.Add(uc);
                }
            }

            //ERROR: Switch-Konfiguration mit mehr als einem Element
            if (hasSwitch && baseAppConfig.Elements.Length > 1)
                throw new FE_ErrorException(new Error(_pEC, 1,1));

            //set Overlay
            if (_SwitchStates != null)
            {
                // A switch configuration must be its only element, so the first child is the
                // switch's decimal control; if the cast fails, the overlay stays null.
                var decfield = ConfigControlsPanel.Children[0] as ConfigControlDecimal;
                if (decfield != null)
                {
                    iBaseImage overlayImage;
                    // Example: with the stored value "4294967295" the lookup yields the image
                    // stored under that key. With a value that is no key, TryGetValue sets the out
                    // variable to null.
                    _SwitchStates.TryGetValue(decfield.ValueFromDatabase, out overlayImage);
                    // A missing key therefore leaves _OverlayImage null rather than keeping any
                    // earlier image.
                    _OverlayImage = overlayImage;
                }
            }
        }

        /// <summary>
        /// Aktion für einen neuen Frame
        /// </summary>
        /// <param name="switchUpwards"></param>
        public void GoGo(bool switchUpwards)
        {
            // Switch mode steps the stored value through the keys of _SwitchStates without opening
            // any UI; otherwise the dialog is shown.
            if (_SwitchStates != null)
            {
                // Children[0] is the switch's decimal control, as the constructor guarantees by
                // rejecting switch configurations with more than one element.
                ConfigControlDecimal decfield = ConfigControlsPanel.Children[0] as ConfigControlDecimal;
                // The key list and ElementAt below both enumerate the same unchanged dictionary,
                // so position i in states and ElementAt(i) name the same entry.
                var states = _SwitchStates.Keys.ToList();
                // IndexOf gives -1 when the current value is not a key. Stepping up then yields 0,
                // the first state; stepping down yields -2, which wraps to the last state.
                var index = states.IndexOf(decfield.ValueFromDatabase);
                if (switchUpwards)
                {
                    index++;
                    // Wrap example with three states "0", "16" and "4294967295": from index 2
                    // upward, index becomes 3, which equals Count, so it wraps to 0 and the value
                    // becomes "0".
                    if (index == states.Count)
                        index = 0;
                }
                else
                {
                    // Example: from index 0 downward, index becomes -1 and wraps to Count - 1,
                    // which is 2 for three states.
                    index--;
                    if (index < 0)
                        index = _SwitchStates.Count - 1;
                }

                // The entry supplies both the new stored value (Key) and the overlay image
                // (Value).
                var newState = _SwitchStates.ElementAt(index);

                // The port's overlay image and this window's copy are both set to the new state's
                // image, so GetOverlayImage and the port agree after a step.
                _OwnerPort.OverlayAppConfig = newState.Value;
                // Writing the value through the control is what stores it. TestGoGo expects each
                // step to add two recorded updates, this one and the port update below.
                decfield.ValueToDatabase = newState.Key;
                _OverlayImage = newState.Value;
                // After a switch step the stored value is always one of the defined states, so the
                // port is marked complete; the guard skips the write when the flag is already set.
                if (!_OwnerPort.AppConfigCompleted)
                    _OwnerPort.AppConfigCompleted = true;
                _Project.Log.Add(this, "Switch config set to : " + newState.Key, Core.Logging.LoggingLevel.USER_ACTIONS);
                // Updating the port last publishes the new overlay image and completion flag
                // together.
                _Project.Update(_OwnerPort);
            }
            else
            {
                // Without a switch, the configuration is edited in the modal window; the nullable
                // result of the dialog is not used.
                _ShowDialog();
            }
        }

        /// <summary>
        /// Current overlay image as set by the constructor or the last GoGo step; it is null
        /// without a switch.
        /// </summary>
        public iBaseImage GetOverlayImage 
        {
            get { return _OverlayImage; }
        }

        /// <summary>
        /// Pairs an on image with an off image plus a settable Enabled flag; the two images can
        /// only be set through the constructor.
        /// </summary>
        private class SwitchStateElement
        {
            public SwitchStateElement(iBaseImage onImage, iBaseImage offImage)
            {
                this.OnImage = onImage;
                this.OffImage = offImage;
            }
            public bool Enabled { get; set; }
            public iBaseImage OnImage { get; private set; }
            public iBaseImage OffImage { get; private set; }
        }

        /// <summary>
        /// Same signature as Window.ShowDialog, so the method group can be bound directly in the
        /// constructor.
        /// </summary>
        private delegate bool? DelegateShowDialog();

        /// <summary>
        /// Runs with the RoutedEventHandler signature; it sets the port's completion flag from the
        /// validity of every control in the panel, nested group controls included.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The whole panel is checked, so one invalid control anywhere marks the port's
            // configuration as incomplete.
            bool configValid = isConfigValid(ConfigControlsPanel.Children);
            _OwnerPort.AppConfigCompleted = configValid;
        }

        /// <summary>
        /// Walks a control collection and returns false at the first control reporting an invalid
        /// configuration. Group controls are searched recursively through their trigger and element
        /// panels.
        /// </summary>
        private bool isConfigValid(System.Windows.Controls.UIElementCollection elements)
        {
            bool configValid = true;
            foreach (var child in elements)
            {
                // Controls that report their own validity are judged by IsConfigValid alone, and
                // their children are not searched.
                IAppConfigViewElement childElement = child as IAppConfigViewElement;
                if (childElement != null)
                {
                    if (!childElement.IsConfigValid)
                    {
                        configValid = false;
                        break;
                    }
                }
                else
                {
                    // Only a child that does not report validity itself is tried as a group, so
                    // its nested panels are where its validity is looked for.
                    var groupItem = child as ConfigControlGroup;
                    if (groupItem != null)
                    {
                        // The trigger panel is checked before the element panel; the first failure
                        // ends the loop through break.
                        if (!isConfigValid(groupItem.TriggerStackPanel.Children))
                        {
                            configValid = false;
                            break;
                        }
                        else if (!isConfigValid(groupItem.ElementStackPanel.Children))
                        {
                            configValid = false;
                            break;
                        }
                    }
                }
            }

            // An empty collection, or one holding only controls of neither kind, returns true.
            return configValid;
        }

        private void ButtonHelp_OnClick(object sender, RoutedEventArgs e)
        {
            // Activator needs a public parameterless constructor on _HelpType. A null type makes
            // CreateInstance throw ArgumentNullException, and a type without IHelpManager fails at
            // the cast.
            IHelpManager helpManager = (IHelpManager)Activator.CreateInstance(_HelpType, new object[0]);
            helpManager.ShowHelp(_helpTopic);
        }

        /// <summary>
        /// WPF windows need a single-threaded apartment thread, so the fixture asks NUnit for STA
        /// to construct AppConfig.
        /// </summary>
        [NUnit.Framework.TestFixture, NUnit.Framework.RequiresSTA]
        private class Test_AppConfig
        {
            /// <summary>
            /// Static because Activator creates the help manager without any reference to the
            /// fixture instance; ShowHelp sets this flag and the help test reads it.
            /// </summary>
            private static bool _HelpCalled;

            #region stubs
            /// <summary>
            /// Message source whose Get returns "NoMessage " plus the id. All other members throw,
            /// so any other use fails the test.
            /// </summary>
            private class MessageStub : iMessages
            {
                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();
                }

                public void Add(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                public string Get(string msgId)
                {
                    // The predictable text lets tests compare window and button texts against the
                    // id that was looked up.
                    return "NoMessage " + msgId;
                }

                public string InsertParameterToString(string sourceString, List<string> insertList)
                {
                    throw new NotImplementedException();
                }

                public void AddCSV(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                public string CountryCode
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

                public Dictionary<string, string> LanguageNames
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Connector whose owner is whatever port the test assigns, with settable link and net
            /// numbers.
            /// </summary>
            private class activeConnectorStub : ActiveConnectorStubTemplate
            {
                public iActivePort TestOwner;
                public override int ConnectorLink { get; set; }
                public override int Net { get; set; }
                public override iActivePort MyOwner
                {
                    get { return TestOwner; }
                }
            }

            /// <summary>
            /// Active port stub in which only the members the tested code touches hold state. Every
            /// other member throws NotImplementedException, so unexpected access fails loudly.
            /// </summary>
            private class ActivePortStub : iActivePort
            {
                #region iActiveport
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
                /// Returns the public list below, so tests add connectors before constructing the
                /// window.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors
                {
                    get { return _ActiveConnectors; }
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

                public bool RequirementsCompleted { get; set; }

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

                public Cyvofen.Core.Graphic.GridPoint Position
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

                public int BindIndex { get; set; }

                public string BindTableName { get; set; }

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

                public string TableName { get; set; }

                public int Index { get; set; }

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

                /// <summary>
                /// Owner returns whatever passive port a test assigns to this field; it is null
                /// unless set.
                /// </summary>
                public iPassivePort TestOwner;
                public iPassivePort Owner
                {
                    get { return TestOwner; }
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
                #endregion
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

                /// <summary>
                /// AppConfigCompleted is written by GoGo and by the load check; an auto-property
                /// lets tests read the result back.
                /// </summary>
                public bool AppConfigCompleted { get; set; }

                /// <summary>
                /// Set by GoGo. TestGoGo finds the port among the recorded updates and checks this
                /// image after each step.
                /// </summary>
                public iBaseImage OverlayAppConfig { get; set; }

                /// <summary>
                /// Backing list for ActiveConnectors; it is public so tests can add connectors
                /// directly.
                /// </summary>
                public List<iActiveConnector> _ActiveConnectors = new List<iActiveConnector>();
            }

            /// <summary>
            /// Passive combination input with no overrides of its own; it adds nothing to the empty
            /// template.
            /// </summary>
            private class passiveCombiInStub : PassiveCombinationInputStubTemplateEmpty
            { }

            /// <summary>
            /// Passive port with settable owner, factor, unit and index for tests that need a bound
            /// passive port.
            /// </summary>
            private class passivePortStub : PassivePortStubTemplateEmpty
            {
                public iId_Item _Owner;
                public override iId_Item Owner
                {
                    get
                    {
                        return _Owner;
                    }
                }

                public override double Factor { get; set; }

                public override string Unit { get; set; }

                public override int Index { get; set; }
            }

            /// <summary>
            /// Passive port lookup in which only OfNetSource is served, from the public pool below;
            /// the other lookups throw.
            /// </summary>
            private class ProjectGetPassivePortStub : iProjectGetPassivePort
            {
                #region iProjectGetPassivePort
                public List<iPassivePort> All()
                {
                    throw new NotImplementedException();
                }

                public List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iPassivePort ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iPassivePort> OfAppModulesAndCombinations()
                {
                    throw new NotImplementedException();
                }

                public iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
                {
                    // Returns the first pool entry whose data-item Index equals the given port
                    // index; the connector id is not used, and null is returned when nothing
                    // matches.
                    return _DataPoolOfNetSource.FirstOrDefault(p => (((iDataItem)p).Index == IndexOfActivePort));
                }

                public List<iPassivePort> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }
                #endregion

                /// <summary>
                /// Pool searched by OfNetSource; tests fill it directly.
                /// </summary>
                public List<iPassivePort> _DataPoolOfNetSource = new List<iPassivePort>();
            }

            /// <summary>
            /// Item lookup that first answers from a preset list of stored items and then from the
            /// items already passed to Update.
            /// </summary>
            private class ProjectGetAppConfigItemStub : IProjectGetAppConfigItem
            {
                /// <summary>
                /// Items presented as already stored for the port. Null means none, which is how
                /// Test_AppConfig_OpenFirstTime simulates opening a port for the first time.
                /// </summary>
                public List<Items.AppConfigItem> Test_OfActivePort;
                /// <summary>
                /// The list ProjectStub records updates in; ProjectGetStub passes the same
                /// instance, so items written during construction become findable here.
                /// </summary>
                private List<iDataItem> _newItems;
                public ProjectGetAppConfigItemStub(List<iDataItem> newItems)
                {
                    _newItems = newItems;
                }

                public List<IAppConfigItem> All()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns null, not an empty array, when no stored items are preset.
                /// </summary>
                public IAppConfigItem[] OfActivePort(iActivePort activePort)
                {
                    // Null here stands for a port with no stored configuration at all.
                    if (Test_OfActivePort == null)
                        return null;

                    return Test_OfActivePort.ToArray();
                }

                /// <summary>
                /// Finds the item bound to the port's Index at the given address, searching the
                /// preset items before the updated ones; it returns null when neither list has one.
                /// </summary>
                public IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    if (Test_OfActivePort != null)
                    {
                        foreach (var item in Test_OfActivePort)
                        {
                            // Both the binding index and the address must match, so items of
                            // another port at the same address are skipped.
                            if (item.BindIndex == activePort.Index && item.Address == address)
                                return item;
                        }
                    }

                    // Falls back to items written through Update during this test, so a second
                    // window on the same project sees values the first one wrote.
                    if (_newItems != null)
                    {
                        foreach (var data in _newItems)
                        {
                            IAppConfigItem item = data as IAppConfigItem;
                            // Recorded updates also include ports, so only entries that are
                            // IAppConfigItem are compared.
                            if (item != null && item.BindIndex == activePort.Index && item.Address == address)
                                return item;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Active port lookup that returns the same public list for any combination name.
            /// </summary>
            private class ProjectGetActivePortStub : ProjectGetActivePortStubTemplateEmpty
            {
                public List<iActivePort> _OfCombinationProject = new List<iActivePort>();

                /// <summary>
                /// The combination name is not checked; every call returns the one list.
                /// </summary>
                public override List<iActivePort> OfCombinationProject(string combinationName)
                {
                    return _OfCombinationProject; ;
                }
            }

            /// <summary>
            /// Active connector lookup that answers every net number with the single preset
            /// connector.
            /// </summary>
            private class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public iActiveConnector TestNetSource;
                /// <summary>
                /// TestNetSource may be null, in which case every lookup yields null.
                /// </summary>
                public override iActiveConnector NetSource(int net)
                {
                    return TestNetSource;
                }
            }

            /// <summary>
            /// Main project getter that exposes the four stub lookups above through the overridden
            /// properties.
            /// </summary>
            private class ProjectGetStub : Projects.Get.ProjectGetMainStubTemplateEmpty
            {
                /// <summary>
                /// Public so tests can preset Test_OfActivePort on the item lookup after building
                /// the project.
                /// </summary>
                public AppConfig.Test_AppConfig.ProjectGetAppConfigItemStub AppConfigItemTest;
                public AppConfig.Test_AppConfig.ProjectGetPassivePortStub _PassivePort = new AppConfig.Test_AppConfig.ProjectGetPassivePortStub();
                public AppConfig.Test_AppConfig.ProjectGetActivePortStub _ActivePortGet = new AppConfig.Test_AppConfig.ProjectGetActivePortStub();
                public AppConfig.Test_AppConfig.ProjectGetActiveConnectorStub _ActiveConnector = new AppConfig.Test_AppConfig.ProjectGetActiveConnectorStub();
                /// <summary>
                /// The list passed here should be ProjectStub.UpdateTest, so that lookups see the
                /// project's recorded updates.
                /// </summary>
                public ProjectGetStub(List<iDataItem> newItems)
                {
                    AppConfigItemTest = new AppConfig.Test_AppConfig.ProjectGetAppConfigItemStub(newItems);
                }

                public override iProjectGetPassivePort PassivePort
                {
                    get
                    {
                        return _PassivePort;
                    }
                }

                public override IProjectGetAppConfigItem AppConfigItem
                {
                    get { return AppConfigItemTest; }
                }

                public override iProjectGetActivePort ActivePort
                {
                    get { return _ActivePortGet; }
                }

                public override iProjectGetActiveConnector ActiveConnector
                {
                    get { return _ActiveConnector; }
                }
            }

            /// <summary>
            /// Project stub that records every item passed to Update. ReadOnly starts false, which
            /// leaves the controls enabled.
            /// </summary>
            private class ProjectStub : MainProjectStubTemplateEmpty
            {
                /// <summary>
                /// Every updated item is appended here in call order, so tests can count updates
                /// and take the last port or item.
                /// </summary>
                public List<iDataItem> UpdateTest = new List<iDataItem>();
                public Core.Logging.ILog TestLog = new AppConfig.Test_AppConfig.LogStub();

                /// <summary>
                /// Both overloads only record and return null; no real update result is produced.
                /// </summary>
                public override Core.Interfaces.IUpdateResult Update(Core.Interfaces.iDataItem[] itemsToUpdate)
                {
                    UpdateTest.AddRange(itemsToUpdate);
                    return null;
                }

                public override Core.Interfaces.IUpdateResult Update(Core.Interfaces.iDataItem itemToUpdate)
                {
                    UpdateTest.Add(itemToUpdate);
                    return null;
                }

                /// <summary>
                /// Settable so a test could switch the project to read-only; it stays false unless
                /// set.
                /// </summary>
                public override bool ReadOnly
                {
                    get;
                    set;
                }

                /// <summary>
                /// Log whose Add discards every message, so GoGo's logging has no effect in tests.
                /// </summary>
                public override Core.Logging.ILog Log
                {
                    get { return TestLog; }
                }
            }

            /// <summary>
            /// Discarding log used by ProjectStub.
            /// </summary>
            private class LogStub : Core.Logging.LogStubTemplate
            {
                public override void Add(object sender, string message, Core.Logging.LoggingLevel level)
                { }
            }

            /// <summary>
            /// Help manager created through Activator in Test_AppConfig_Help; it needs the implicit
            /// parameterless constructor for that.
            /// </summary>
            private class testHelpClass : IHelpManager
            {
                #region IHelpManager
                public void SetLanguage(string twoLetterISORegionName)
                {
                    throw new NotImplementedException();
                }

                public void ShowHelp()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Sets the static flag before checking the topic, so the flag is set even when the
                /// wrong topic makes the method throw.
                /// </summary>
                public void ShowHelp(string helpDocumentName)
                {
	                AppConfig.Test_AppConfig._HelpCalled=true;
                    // Only the topic "TestTitel" returns normally, which ties the test to the
                    // topic given to the window.
                    if (helpDocumentName.Equals("TestTitel"))
                        return;
                    else
                        throw new NotImplementedException();
                }

                public void ShowInstallationManual()
                {
                    throw new NotImplementedException();
                }
                #endregion
            }

            /// <summary>
            /// Configuration whose Elements returns a fresh array copied from the public list on
            /// every read. Adding or removing entries therefore changes what a later constructor
            /// sees.
            /// </summary>
            private class BaseAppConfigStub : IBaseAppConfig
            {
                /// <summary>
                /// Because each read copies TestElements, the constructor's loop and its Length
                /// check both reflect the list as it is at construction.
                /// </summary>
                public IAppConfigElement[] Elements
                {
                    get { return TestElements.ToArray(); }
                }
                public List<IAppConfigElement> TestElements = new List<IAppConfigElement>();

                public string Id
                {
                    get;
                    set;
                }

                public bool IsToggleConfig
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Image stub with no working members; tests use instances only as identity markers
            /// compared with AreSame.
            /// </summary>
            private class BaseImageStub : iBaseImage
            {
                public string SourceFileName
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Windows.Size Size
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridSize GridSize
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Windows.Media.Imaging.WriteableBitmap Image(System.Windows.Size size)
                {
                    throw new NotImplementedException();
                }

                public System.IO.Stream ImageStream
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }
            #endregion
            #region SetupStubs
            /// <summary>
            /// Builds two configurations. The first has a binary, a decimal, a list with two
            /// entries, and a group containing a binary, a decimal and a two-entry list with a
            /// binary trigger. The second has three binaries, a decimal and a two-entry list.
            /// </summary>
            private List<BaseAppConfigStub> generateConfigElements()
            {
                List<BaseAppConfigStub> appConfigStubs = new List<BaseAppConfigStub>();
                var configGui = new BaseAppConfigStub();
                configGui.Id = "";

                configGui.TestElements.Add(new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_C_B1", 1, false));
                configGui.TestElements.Add(new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_C_D1", 2, 45, "TestLink"));
                configGui.TestElements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListStub("Cyvofen_Id_L", 3, "Cyvofen_Id_L_E1"));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)configGui.TestElements[2]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_L_E1", 58, null));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)configGui.TestElements[2]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_L_E2", 72, null));

                configGui.TestElements.Add(new ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub());
                ((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Elements.Add(new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_C_G_B", 4, true));
                ((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Elements.Add(new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_C_G_D", 5, 45, null));
                ((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListStub("Cyvofen_Id_L_G", 6, "Cyvofen_Id_L_G_E1"));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Elements[2]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_L_G_E1", 3, null));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Elements[2]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_L_G_E2", 3, null));
                ((ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub)configGui.TestElements[3]).Test_Trigger = new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_C_G_BT", 7, true);
                // The first configuration holds seven addressable elements: four at top level or
                // in the group, plus the group's trigger.
                appConfigStubs.Add(configGui);

                configGui = new BaseAppConfigStub();
                configGui.Id = "";

                configGui.TestElements.Add(new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_oc-binary1", 10, true));
                configGui.TestElements.Add(new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_oc-binary2", 9, true));
                configGui.TestElements.Add(new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_oc-binary3", 8, true));
                configGui.TestElements.Add(new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_oc-decimal", 2, 45, null));
                configGui.TestElements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListStub("Cyvofen_Id_oc-List", 3, "Cyvofen_Id_oc-list-element1"));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)configGui.TestElements[4]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_oc-list-element1", 658, null));
                ((ConfigControlList.Test_ConfigControlList.ConfigListStub)configGui.TestElements[4]).Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_oc-list-element2", 58, null));

                // The second configuration is built here and returned as well.
                appConfigStubs.Add(configGui);
                return appConfigStubs;
            }

            /// <summary>
            /// Stored items whose values all differ from the defaults, used to present a port that
            /// already holds an edited configuration.
            /// </summary>
            private List<Items.AppConfigItem> generateAppConfigItems(BaseAppConfigStub configElements)
            {
                List<Items.AppConfigItem> appConfigList = new List<Items.AppConfigItem>();
                generateAppConfigItemsHelper(configElements.Elements, appConfigList);
                return appConfigList;
            }

            /// <summary>
            /// Creates one item per addressable element. Group members are added before the group's
            /// trigger, and the group itself stands only through its trigger.
            /// </summary>
            private void generateAppConfigItemsHelper(IAppConfigElement[] configElements, List<Items.AppConfigItem> appConfigList)
            {
                foreach (IAppConfigElement element in configElements)
                {
                    var done = element as IConfigAddress;
                    var group = element as IConfigGroup;
                    if (group != null)
                    {
                        generateAppConfigItemsHelper(group.Elements, appConfigList);
                        // A group's own cast to IConfigAddress is replaced by its trigger, so the
                        // trigger's address and kind decide the item.
                        done = group.Trigger;
                    }
                    if (done != null)
                    {
                        var appConfig = new Items.AppConfigItem();
                        appConfig.Address = done.Address;
                        if (done is IConfigBinary)
                        {
                            // Changed binary value: the negated default converted to 0 or 1, so a
                            // default of false gives 1.
                            appConfig.Value = Convert.ToUInt32(!((IConfigBinary)done).Default);
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        if (done is IConfigDezimal)
                        {
                            // Changed decimal value: the default plus 12, so a default of 45 would
                            // give 57.
                            appConfig.Value = ((IConfigDezimal)done).Default + 12;
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        if (done is IConfigList)
                        {
                            // Changed list value: the value of the list's second entry, so the
                            // list must hold at least two entries.
                            appConfig.Value = Convert.ToUInt32(((IConfigList)done).Elements[1].Value);
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        appConfigList.Add(appConfig);
                    }
                }
            }

            /// <summary>
            /// Items holding exactly the default values, used as the expected result of opening a
            /// port with nothing stored.
            /// </summary>
            private List<Items.AppConfigItem> generateAppConfigItemsWithoutChange(BaseAppConfigStub configElements)
            {
                List<Items.AppConfigItem> appConfigList = new List<Items.AppConfigItem>();
                generateAppConfigItemsHelperWithoutChange(configElements.Elements, appConfigList);
                return appConfigList;
            }

            /// <summary>
            /// Same walk as the changed variant, with group members first and then the trigger.
            /// </summary>
            private void generateAppConfigItemsHelperWithoutChange(IAppConfigElement[] configElements, List<Items.AppConfigItem> appConfigList)
            {
                foreach (IAppConfigElement element in configElements)
                {
                    var done = element as IConfigAddress;
                    var group = element as IConfigGroup;
                    if (group != null)
                    {
                        generateAppConfigItemsHelperWithoutChange(group.Elements, appConfigList);
                        done = group.Trigger;
                    }
                    if (done != null)
                    {
                        Items.AppConfigItem appConfig = new Items.AppConfigItem();
                        appConfig.Address = done.Address;
                        if (done is IConfigBinary)
                        {
                            // Default binary value converted to 0 or 1.
                            appConfig.Value = Convert.ToUInt32(((IConfigBinary)done).Default);
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        if (done is IConfigDezimal)
                        {
                            // Decimal default taken unchanged.
                            appConfig.Value = ((IConfigDezimal)done).Default;
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        if (done is IConfigList)
                        {
                            // Value of the list's first entry.
                            appConfig.Value = Convert.ToUInt32(((IConfigList)done).Elements[0].Value);
                            appConfig.VerificationValue = appConfig.Value;
                        }
                        appConfigList.Add(appConfig);
                    }
                }
            }
            #endregion
            /// <summary>
            /// Opening a port with no stored items is expected to write one item per addressable
            /// element, holding default values and bound to the port's table name and index.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_AppConfig_OpenFirstTime()
            {
                var configElements = generateConfigElements();
                var appConfigList = generateAppConfigItemsWithoutChange(configElements[0]);
                var activePort = new ActivePortStub();
                // The connector id matches the link string given to the first decimal stub.
                activePort._ActiveConnectors.Add(new activeConnectorStub() { Id = "TestLink", Net = 3 });
                activePort.Index = 12;
                activePort.TableName = "TestTable";

                var project = new ProjectStub();
                // The getter shares the project's update list, so the item lookup also sees items
                // written during construction.
                var projectGet = new ProjectGetStub(project.UpdateTest);
                project._Get = projectGet;
                var message = new MessageStub();

                // Null stored items make OfActivePort report nothing, which models opening the
                // port for the first time.
                projectGet.AppConfigItemTest.Test_OfActivePort = null;

                AppConfig testSubject = new AppConfig(configElements[0], null, null, activePort, message, project);


                // For the first configuration the expected count is seven, one for each of the
                // seven addressable elements.
                NUnit.Framework.Assert.AreEqual(appConfigList.Count, project.UpdateTest.Count, "Es wurde nicht die richtige Anzahl von AppconfigItems am Project Upgedated");
                foreach (var item in appConfigList)
                {
                    bool found = false;
                    // Every recorded item is searched for each expected address, so the order of
                    // updates does not matter.
                    foreach (Items.AppConfigItem act in project.UpdateTest)
                    {
                        if (act.Address == item.Address)
                        {
                            NUnit.Framework.Assert.AreEqual(item.Value, act.Value, "Falsche Value bei Element Address " + item.Address);
                            // Each written item must carry the port's TableName "TestTable" and
                            // Index 12 as its binding.
                            NUnit.Framework.Assert.AreEqual(activePort.TableName, act.BindTableName, "Falscher BindTableName bei Element Address " + item.Address);
                            NUnit.Framework.Assert.AreEqual(activePort.Index, act.BindIndex, "Falscher BindIndex bei Element Address " + item.Address);
                            found = true;
                        }
                    }
                    // Fails when an expected address was never written through Update.
                    NUnit.Framework.Assert.IsTrue(found, "es wurde kein AppConfigItem mit der Adresse " + item.Address + " an Update übergeben");
                }
            }

            /// <summary>
            /// Sets both Value and VerificationValue of the first item at the given address;
            /// nothing happens when no item has that address.
            /// </summary>
            private void setAppConfigItem(int Address, uint value, List<Items.AppConfigItem> appConfigItems)
            {
                foreach (var item in appConfigItems)
                {
                    if (item.Address == Address)
                    {
                        item.VerificationValue = value;
                        item.Value = value;
                        break;
                    }
                }
            }

            /// <summary>
            /// Asserts the value of the first item at the address, and fails when no item has that
            /// address.
            /// </summary>
            private void checkAppConfigItem(uint value, int Address, List<Items.AppConfigItem> appConfigItems)
            {
                foreach (var item in appConfigItems)
                {
                    if (item.Address == Address)
                    {
                        NUnit.Framework.Assert.AreEqual(value, item.Value, "Value an Address " + Address + " falsch");
                        return;
                    }
                }
                NUnit.Framework.Assert.Fail("AppConfigItem mit Address " + Address + " nicht gefunden");
            }

            /// <summary>
            /// Checks the help button's text and that clicking it creates the help type and passes
            /// it the window's topic.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_AppConfig_Help()
            {
                var configElements = generateConfigElements();
                var appConfigList = generateAppConfigItems(configElements[0]);
                var activePort = new ActivePortStub();
                activePort._ActiveConnectors.Add(new activeConnectorStub() { Id = "TestLink", Net = 3 });

                var project = new ProjectStub();
                var projectGet = new ProjectGetStub(project.UpdateTest);
                project._Get = projectGet;
                var message = new MessageStub();

                // The port is presented with stored items whose values differ from the defaults.
                projectGet.AppConfigItemTest.Test_OfActivePort = appConfigList;

                AppConfig testSubject = new AppConfig(configElements[0], typeof(testHelpClass), "TestTitel", activePort, message, project);
                // The message stub makes the expected text "NoMessage " followed by the button's
                // name.
                NUnit.Framework.Assert.AreEqual("NoMessage Cyvofen_Id_AppConfig_HelpButton", testSubject.Cyvofen_Id_AppConfig_HelpButton.Content, "Falscher Text im Button");

                // Reset first so the assertion proves that this click set the flag.
                _HelpCalled = false;
                // The nested fixture can call the private handler directly; null sender and
                // arguments are fine because the handler uses neither.
                testSubject.ButtonHelp_OnClick(null, null);
                NUnit.Framework.Assert.IsTrue(_HelpCalled);

            }
            /// <summary>
            /// Checks that switch configurations with more than one element are rejected, that GoGo
            /// cycles a lone switch through its states, and that a non-switch configuration opens
            /// the dialog instead.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void TestGoGo()
            {
                ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub switchField = new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_C_D1", 0, uint.MaxValue, null);
                switchField.IsSwitch = true;

                BaseImageStub switch1 = new BaseImageStub();
                BaseImageStub switch2 = new BaseImageStub();
                BaseImageStub switch3 = new BaseImageStub();
                switchField.Test_SwitchStates = new Dictionary<string, iBaseImage>();
                // Three states are added in the order "0", "16" and the largest uint; the steps
                // below expect this order when stepping upward.
                switchField.Test_SwitchStates.Add(((uint)0).ToString(), switch1);
                switchField.Test_SwitchStates.Add((16).ToString(), switch2);
                switchField.Test_SwitchStates.Add(uint.MaxValue.ToString(), switch3);

                // A second decimal that is also a switch gives a two-element switch configuration,
                // which the constructor must reject.
                ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub decimalfield = new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_C_D2", 0, 0, null);
                decimalfield.IsSwitch = true;

                BaseAppConfigStub configElememts = new BaseAppConfigStub();
                configElememts.TestElements.Add(switchField);
                configElememts.TestElements.Add(decimalfield);

                ActivePortStub activePort = new ActivePortStub();
                activePort._ActiveConnectors.Add(new activeConnectorStub() { Id = "TestLink", Net = 3 });
                activePort.OverlayAppConfig = null;
                activePort.TableName = "dummy";

                ProjectStub projectMock = new ProjectStub();
                projectMock._Get = new ProjectGetStub(projectMock.UpdateTest);
                MessageStub messageMock = new MessageStub();

                bool thrown = false;
                try
                {
                    // Controls are built and may write updates before the count check throws, so
                    // the update list is cleared later before the valid case.
                    new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                }
                catch (Exception e)
                {
                    thrown = true;
                    FE_ErrorException baseException = e as FE_ErrorException;
                    // The exception must be the configured error 1,1 with the same 213 as the
                    // window's error configuration.
                    ErrorTestFramework.TestError(baseException, new Error(1, 1, 213));
                }

                NUnit.Framework.Assert.IsTrue(thrown, "Keine Exception trotz falscher daten");

                // Even when only one element is a switch, a second element still makes the
                // configuration invalid.
                decimalfield.IsSwitch = false;
                thrown = false;
                try
                {
                    new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                }
                catch (Exception e)
                {
                    thrown = true;
                    FE_ErrorException baseException = e as FE_ErrorException;
                    ErrorTestFramework.TestError(baseException, new Error(1, 1, 213));
                }

                NUnit.Framework.Assert.IsTrue(thrown, "Keine Exception trotz falscher daten");

                // Replacing the second decimal with a binary tests that the element kind does not
                // matter; any second element is rejected.
                configElememts.TestElements.Remove(decimalfield);

                ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub binaryFiled = new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen_Id_C_B1", 1, false);
                configElememts.TestElements.Add(binaryFiled);

                thrown = false;
                try
                {
                    new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                }
                catch (Exception e)
                {
                    thrown = true;
                    FE_ErrorException baseException = e as FE_ErrorException;
                    ErrorTestFramework.TestError(baseException, new Error(1, 1, 213));
                }

                NUnit.Framework.Assert.IsTrue(thrown, "Keine Exception trotz falscher daten");

                // With the binary removed, only the switch remains and construction succeeds.
                configElememts.TestElements.Remove(binaryFiled);

                // Clearing the list removes items written by the failed constructions, so the
                // control starts from its default instead of a recorded value.
                projectMock.UpdateTest.Clear();

                AppConfig testSubject = new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                // Construction alone is expected to write one item, the switch's value.
                NUnit.Framework.Assert.AreEqual(1, projectMock.UpdateTest.Count, "Es wurde nicht die richtige Anzahl von Elementen am Project geupdated");

                bool showCalled=false;
                // Any call to the dialog delegate in switch mode fails the test.
                testSubject._ShowDialog = new AppConfig.DelegateShowDialog(() => { 
                    NUnit.Framework.Assert.Fail("_ShowDelegate darf bei einer IsSwitch Konfiguration nicht aufgerufen werden");
                    return null;
                });


                var cc = testSubject.ConfigControlsPanel.Children[0] as ConfigControlDecimal;
                // The switch starts at its default, the largest uint, whose key maps to switch3.
                NUnit.Framework.Assert.AreEqual(switchField.Max, Convert.ToUInt32(cc.ValueFromDatabase), "Erwarteter startwert ist falsch");
                // The constructor only chooses its own overlay image; the port's image is not
                // written until the first step.
                NUnit.Framework.Assert.IsNull(testSubject._OwnerPort.OverlayAppConfig, "Erwarteter startwert ist falsch");
                NUnit.Framework.Assert.AreSame(switch3, testSubject.GetOverlayImage, "Aktuelles Bild der Konfiguration entspricht nicht dem On Bild");

                // Upward from the last key, index 3 equals the count and wraps to 0, giving "0"
                // and switch1; two more updates bring the total to three.
                testSubject.GoGo(true);
                NUnit.Framework.Assert.AreEqual(3, projectMock.UpdateTest.Count, "Es wurde nicht die richtige Anzahl von Elementen am Project geupdated");
                var port = projectMock.UpdateTest.LastOrDefault(element => element is iActivePort) as iActivePort;
                NUnit.Framework.Assert.AreSame(switch1, port.OverlayAppConfig, "Bild des ActivePorts ist nicht korrekt");
                var item = projectMock.UpdateTest.LastOrDefault(element => element is IAppConfigItem) as IAppConfigItem;
                NUnit.Framework.Assert.AreEqual(switchField.Min, item.Value, "Wert falsch");

                // Next upward step: index 0 becomes 1, giving "16" and switch2; the count reaches
                // five.
                testSubject.GoGo(true);
                NUnit.Framework.Assert.AreEqual(5, projectMock.UpdateTest.Count, "Es wurde nicht die richtige Anzahl von Elementen am Project geupdated");
                port = projectMock.UpdateTest.LastOrDefault(element => element is iActivePort) as iActivePort;
                NUnit.Framework.Assert.AreSame(switch2, port.OverlayAppConfig, "Bild des ActivePorts ist nicht korrekt");
                item = projectMock.UpdateTest.LastOrDefault(element => element is IAppConfigItem) as IAppConfigItem;
                NUnit.Framework.Assert.AreEqual(16, item.Value, "Wert falsch");


                // Without IsSwitch, no map is kept, so GoGo must go to the dialog delegate; a
                // fresh project gives a clean update count.
                switchField.IsSwitch = false;
                projectMock = new ProjectStub();
                projectMock._Get = new ProjectGetStub(projectMock.UpdateTest);
                testSubject = new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);

                showCalled = false;
                testSubject._ShowDialog = new AppConfig.DelegateShowDialog(() =>
                {
                    showCalled=true;
                    return null;
                });

                testSubject.GoGo(true);
                NUnit.Framework.Assert.IsTrue(showCalled, "UI wurde nicht gestartet");
                // Only the item written by the constructor is expected; the dialog path writes
                // nothing itself.
                NUnit.Framework.Assert.AreEqual(1, projectMock.UpdateTest.Count, "Daten nicht im Update");
            }

            /// <summary>
            /// Checks that the overlay image follows the stored value at construction, after a
            /// step, and is null without a switch.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void TestGetOverlayImage()
            {
                ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub switchField = new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen_Id_C_D1", 0, uint.MaxValue, null);
                switchField.IsSwitch = true;

                BaseImageStub switch1 = new BaseImageStub();
                BaseImageStub switch3 = new BaseImageStub();
                switchField.Test_SwitchStates = new Dictionary<string, iBaseImage>();
                // The images here are mapped crosswise: "0" gets switch3 and the largest uint gets
                // switch1.
                switchField.Test_SwitchStates.Add(((uint)0).ToString(), switch3);
                switchField.Test_SwitchStates.Add(uint.MaxValue.ToString(), switch1);

                BaseAppConfigStub configElememts = new BaseAppConfigStub();
                configElememts.TestElements.Add(switchField);

                ActivePortStub activePort = new ActivePortStub();
                activePort._ActiveConnectors.Add(new activeConnectorStub() { Id = "TestLink", Net = 3 });
                activePort.OverlayAppConfig = null;
                activePort.TableName = "dummy";

                ProjectStub projectMock = new ProjectStub();
                projectMock._Get = new ProjectGetStub(projectMock.UpdateTest);
                MessageStub messageMock = new MessageStub();

                // The default is the largest uint, so the overlay is switch1.
                AppConfig testSubject = new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                NUnit.Framework.Assert.AreSame(switch1, testSubject.GetOverlayImage, "Falsches Bild");

                // Clearing the updates hides the item the first window wrote, so the next control
                // starts from the new default of 0.
                projectMock.UpdateTest.Clear();
                switchField.MockDefaultValue = 0;
                testSubject = new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                // A default of 0 selects switch3.
                NUnit.Framework.Assert.AreSame(switch3, testSubject.GetOverlayImage, "Falsches Bild");

                // From "0" at index 0, stepping up reaches the largest uint at index 1, so the
                // overlay returns to switch1.
                testSubject.GoGo(true);
                NUnit.Framework.Assert.AreSame(switch1, testSubject.GetOverlayImage, "Falsches Bild");

                // Without IsSwitch no map is kept, so the overlay stays null whatever value is
                // stored.
                switchField.IsSwitch = false;
                testSubject = new AppConfig(configElememts, null, null, activePort, messageMock, projectMock);
                NUnit.Framework.Assert.IsNull(testSubject.GetOverlayImage, "Kein Bild erwartet");
            }
        }
    }
    }
