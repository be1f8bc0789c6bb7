/*
 * Shows one passive port of a project as a selectable entry in the passive device view and keeps
 * it in step with the project data. The constructor looks up the port and its display text in the
 * project and builds a rename context menu. It then sets IsRegisteredToEvents, whose setter hooks
 * one shared value-changed handler to the port's name, status and enable columns and to the text's
 * TEXT column. The setter also subscribes to project events for added or deleted items and for
 * read-only changes. Those handlers push new values into the bound name, enabled, selection,
 * background and font-weight properties. A nested NUnit fixture builds stub projects to check that
 * simulator projects get a disabled rename entry.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.Fmsc.Simulator;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using Cyvofen.Fmsc.Projects.Get;
using System.Windows.Media.Imaging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Graphic.Layout;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core;


namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView
{
    /// <summary>
    /// Binds one passive port and its display text to view values; ItemName, SelectedStatus,
    /// ItemEnabled, BackGroundColorBrush and IsSelectable are not declared here, so they come from
    /// DataSourceBase.
    /// </summary>
    public class DataSourcePort : DataSourceBase
    {

        #region Member

        /// <summary>
        /// Kept so the IsRegisteredToEvents setter can later unsubscribe from the same project it
        /// subscribed to.
        /// </summary>
        private Cyvofen.Fmsc.Projects.iProject _Project;
        /// <summary>
        /// Changed only through the IsRegisteredToEvents setter, which performs the matching
        /// subscribe or unsubscribe.
        /// </summary>
        private bool _IsRegisteredToEvents = false;
        /// <summary>
        /// Holds the project's own instance looked up by index, not the port object passed to the
        /// constructor.
        /// </summary>
        private readonly Core.Interfaces.iPassivePort _MyPassivePort;
        /// <summary>
        /// Text entry whose TEXT column feeds ItemName; found by the port's table name, index and a
        /// message id derived from the base port id.
        /// </summary>
        private readonly Core.Interfaces.iPassiveText _MyPassiveText;
        /// <summary>
        /// Brushes chosen by selection state; either may be null, as the test passes null for both.
        /// </summary>
        private SolidColorBrush _BackgroundNormal;
        private SolidColorBrush _BackgroundSelect;
        /// <summary>
        /// Set once in the constructor: false for simulator projects, true otherwise.
        /// </summary>
        private bool _ModificationAllowed;

        #endregion


        #region Properties

        /// <summary>
        /// Starts as the port's Name and follows later changes of the Name column.
        /// </summary>
        public Cyvofen.Core.WPF_Binding.TwoWayBindingValue<string> UserPortName { get; private set; }

        /// <summary>
        /// Bold while at least one active port is bound to this port, Normal otherwise and after
        /// unregistering.
        /// </summary>
        public TwoWayBindingValue<System.Windows.FontWeight> FontWeight { get; set; }

        /// <summary>
        /// Turning this on attaches the handlers for the port columns, the text column and the
        /// project events; turning it off detaches them and resets the font weight.
        /// </summary>
        public bool IsRegisteredToEvents
        {
            get { return _IsRegisteredToEvents; }
            set
            {
                // Only a real change acts, so setting true twice does not attach the handlers a
                // second time, which would make every event run them twice.
                if (_IsRegisteredToEvents != value)
                {
                    _IsRegisteredToEvents = value;

                    if (_IsRegisteredToEvents == true)
                    {
                        // Additions and deletions share one handler, which filters for active
                        // ports bound to this port.
                        _Project.EventNewItemAdded += handler_Event_ItemAddedOrDeleted;
                        _Project.EventItemDeleted += handler_Event_ItemAddedOrDeleted;
                        _Project.EventReadOnlyModeChanged += handler_Project_EventReadOnlyModeChanged;
                        // For example, with two bound active ports the weight becomes Bold, with
                        // none it becomes Normal.
                        FontWeight.Value = MyPassivePort.ActivePorts.Count == 0 ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.Bold;

                        // First throws InvalidOperationException when no column has this name, so
                        // the port must carry Name, Status and Enable columns, and the text a TEXT
                        // column, before registration.
                        Cyvofen.Core.Interfaces.IDataItemElement firstItem = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Name);
                        firstItem.Event_ValueChanged += item_Event_ValueChanged;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem2 = MyPassivePort.Items.First(item => item.Name == StatusItem.ColumnName_Status);
                        firstItem2.Event_ValueChanged += item_Event_ValueChanged;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem3 = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Enable);
                        firstItem3.Event_ValueChanged += item_Event_ValueChanged;
                        // AutoUpdate is switched on only after the port's column handlers are
                        // attached.
                        MyPassivePort.AutoUpdate = true;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem4 = MyPassiveText.Items.First(item => item.Name == PassiveText.ColumnName_TEXT);
                        firstItem4.Event_ValueChanged += item_Event_ValueChanged;
                        MyPassiveText.AutoUpdate = true;
                    }
                    else
                    {
                        // Mirrors the registration branch, removing the same handler delegates
                        // from the same project and columns.
                        _Project.EventNewItemAdded -= handler_Event_ItemAddedOrDeleted;
                        _Project.EventItemDeleted -= handler_Event_ItemAddedOrDeleted;

                        // Reset regardless of bound active ports, since the add and delete events
                        // are no longer followed.
                        FontWeight.Value = System.Windows.FontWeights.Normal;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Name);
                        firstItem.Event_ValueChanged -= item_Event_ValueChanged;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem2 = MyPassivePort.Items.First(item => item.Name == StatusItem.ColumnName_Status);
                        firstItem2.Event_ValueChanged -= item_Event_ValueChanged;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem3 = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Enable);
                        firstItem3.Event_ValueChanged -= item_Event_ValueChanged;
                        _MyPassivePort.AutoUpdate = false;

                        Cyvofen.Core.Interfaces.IDataItemElement firstItem4 = MyPassiveText.Items.First(item => item.Name == PassiveText.ColumnName_TEXT);
                        firstItem4.Event_ValueChanged -= item_Event_ValueChanged;
                        MyPassiveText.AutoUpdate = false;

                        _Project.EventReadOnlyModeChanged -= handler_Project_EventReadOnlyModeChanged;
                    }
                }
            }
        }



        /// <summary>
        /// Erstellt ein MenuItem wo der User den Port umbenennen kann
        /// </summary>
        public ContextMenu MyContextMenu { get; set; }


        /// <summary>
        /// Returns the instance resolved from the project in the constructor.
        /// </summary>
        public Core.Interfaces.iPassivePort MyPassivePort
        {
            get { return _MyPassivePort; }
        }


        public Core.Interfaces.iPassiveText MyPassiveText
        {
            get { return _MyPassiveText; }
        }


        public bool ModificationAllowed
        {
            get { return _ModificationAllowed; }
        }


        /// <summary>
        /// Field initializers run before the base constructor call, so this error source exists
        /// when the constructor body throws with codes 1, 2 or 4.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 207);

        #endregion


        /// <summary>
        /// Order matters: FontWeight and UserPortName are created and the initial values copied
        /// before IsRegisteredToEvents is set, because the setter writes FontWeight and attaches
        /// handlers that write these values.
        /// </summary>
        public DataSourcePort(Core.Interfaces.iPassivePort passivePort, Core.Interfaces.iBasePort bPort, Cyvofen.Fmsc.Projects.iProject prj, SolidColorBrush bckgrnNormal, SolidColorBrush bckgrnSelect)
            : base(bPort)
        {
            IsSelectable = true;

            // Any of the three being null raises FE_NullPointerException with error 1; the brushes
            // are not checked.
            if (passivePort == null || bPort == null || prj == null)
                throw new Cyvofen.Core.Errorhandling.FE_NullPointerException(new Error(_EC, 1, 1));

            // Only the Index of the given port is used; the stored port is whatever the project
            // returns for that index, so subscriptions target the project's instance.
            _MyPassivePort = prj.Get.PassivePort.ByIndex(passivePort.Index);
            _Project = prj;

            FontWeight = new TwoWayBindingValue<System.Windows.FontWeight>();
            FontWeight.Value = System.Windows.FontWeights.Normal;

            // Any exception in this block is rethrown as FE_ErrorException with error 2, carrying
            // the inner FE_ErrorException's error as Inner when there is one.
            try
            {
                _BackgroundNormal = bckgrnNormal;
                _BackgroundSelect = bckgrnSelect;
            }
            catch (Exception ex)
            {
                Error error = new Error(_EC, 2, 1);
                if (ex is FE_ErrorException)
                    error.Inner = (ex as FE_ErrorException).error;

                throw new FE_ErrorException(error);
            }

            // Example: base port id "ID" in a project that is not an ICombinationProject gives
            // "ID-DeviceNrAndNameInPassiveView", the id the test registers.
            string msgId = bPort.Id;
            msgId += prj is Cyvofen.Fmsc.Projects.ICombinationProject ? "-NameAndNrInPassiveView" : "-DeviceNrAndNameInPassiveView";

            // No matching text is fatal: error 4 is raised with the port index as its parameter.
            _MyPassiveText = prj.Get.PassiveText.ByBindingAndMessageId(MyPassivePort.TableName, MyPassivePort.Index, msgId);
            if (_MyPassiveText == null)
                throw new Cyvofen.Core.Errorhandling.FE_NullPointerException(new Error(_EC, 4, 1, MyPassivePort.Index.ToString()));
            ItemName.Value = _MyPassiveText.Text;
            // A selected port starts with the select brush, any other with the normal brush.
            BackGroundColorBrush.Value = _MyPassivePort.Status.Status_Select ? _BackgroundSelect : _BackgroundNormal;

            // Simulator projects may not rename ports; the flag also keeps the read-only handler
            // from re-enabling the menu.
            _ModificationAllowed = prj is Cyvofen.Fmsc.Projects.Interfaces.ISimulatorProject ? false : true;
            // Enabled only when the project is not read-only; Tag carries the port so the click
            // handler knows what to rename.
            MenuItem menuItem = new MenuItem()
            {
                Name = "DataSourcePort",
                Header = Messages.Global.Get("Cyvofen_Id_ContextMenu_ChangePortUserName"),
                Tag = _MyPassivePort,
                IsEnabled = prj.ReadOnly == false ? true : false,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center
            };
            // A simulator project disables the entry even if the project is writable.
            if (_ModificationAllowed == false)
                menuItem.IsEnabled = false;

            menuItem.Click += handler_ContextMenuItem_ChangeProjectObjectName_Click;
            MyContextMenu = new ContextMenu();
            MyContextMenu.Items.Add(menuItem);

            UserPortName = new TwoWayBindingValue<string>();
            UserPortName.Value = _MyPassivePort.Name;

            SelectedStatus.Value = MyPassivePort.Status.Status_Select;
            ItemEnabled.Value = MyPassivePort.Enable;

            // Done last so every bound value the handlers write already exists.
            IsRegisteredToEvents = true;
        }


        #region private methods


        /// <summary>
        /// Single handler for all four subscribed columns, dispatching on the column name; Enable
        /// is read as bool, Name and TEXT as string.
        /// </summary>
        private void item_Event_ValueChanged(object obj)
        {
            Core.Interfaces.IDataItemElement item = obj as Core.Interfaces.IDataItemElement;
            if (item.Name == PassivePort.ColumnName_Enable)
                ItemEnabled.Value = (bool)item.Value;
            else if (item.Name == PassivePort.ColumnName_Name)
                UserPortName.Value = (string)item.Value;
            else if (item.Name == StatusItem.ColumnName_Status)
            {
                // The raw status column is wrapped in Fmsc.Status to read its select flag, and the
                // background follows that flag.
                SelectedStatus.Value = new Fmsc.Status(item).Status_Select;
                BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
            }
            else if (item.Name == PassiveText.ColumnName_TEXT)
                ItemName.Value = (string)item.Value;
        }


        /// <summary>
        /// Only active ports bound to this port by both BindIndex and BindTableName change the
        /// weight; any other item is ignored.
        /// </summary>
        private void handler_Event_ItemAddedOrDeleted(object sender, Core.Interfaces.iDataItem item)
        {
            Core.Interfaces.iActivePort activePort = item as Core.Interfaces.iActivePort;
            if (activePort != null)
            {
                // An addition (ToDelete false) always gives Bold; a deletion gives Normal only
                // when ActivePorts.Count is 0, so with one remaining entry it stays Bold.
                if (activePort.BindIndex == MyPassivePort.Index && activePort.BindTableName == MyPassivePort.TableName)
                    FontWeight.Value = item.ToDelete == false ? System.Windows.FontWeights.Bold : MyPassivePort.ActivePorts.Count == 0 ? System.Windows.FontWeights.Normal : System.Windows.FontWeights.Bold;
            }
        }


        /// <summary>
        /// Wenn in der Projektklasse der ReadOnly geändert wird, muss der Contextmenüeintrag angepasst werden
        /// </summary>
        /// <param name="readOnly"></param>
        private void handler_Project_EventReadOnlyModeChanged(bool readOnly)
        {
            // Simulator projects skip this, so their rename entry stays disabled whatever the
            // read-only mode.
            if (this._ModificationAllowed && this.MyContextMenu != null)
            {
                // Every entry in the menu follows the mode: disabled when read-only, enabled
                // otherwise.
                foreach (MenuItem m in this.MyContextMenu.Items)
                {
                    m.IsEnabled = readOnly == true ? false : true;
                }
            }
        }


        /// <summary>
        /// Erstellt einen TextInput für Eingabe des neuen UserPortNamen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void handler_ContextMenuItem_ChangeProjectObjectName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only a MenuItem whose Tag holds a passive port opens the dialog; any other sender
            // does nothing.
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                Core.Interfaces.iPassivePort port = mi.Tag as Core.Interfaces.iPassivePort;
                if (port != null)
                {
                    // ShowDialog is modal, so this handler returns only after the input window is
                    // closed.
                    TextInputWindow tiw = new TextInputWindow(new ViewModel_PortName(port));
                    tiw.ShowDialog();
                }
            }
        }


        #endregion



        /// <summary>
        /// WPF controls such as ContextMenu and MenuItem must be created on an STA thread, hence
        /// RequiresSTA.
        /// </summary>
        [TestFixture, RequiresSTA]
        class Test_DataSourcePort
        {
            /// <summary>
            /// Empty subclass; SetUp fills its IdAndMsgPairs so the menu header resolves to a known
            /// text.
            /// </summary>
            public class messageStub : MessagesStubTemplate
            {
                
            }

            /// <summary>
            /// ByIndex ignores its argument and returns a new port each call, with TableName "Test"
            /// and the Name, Status and Enable columns the registration needs.
            /// </summary>
            class PassivePortGetStub : Core.Interfaces.ProjectGetPassivePortStubTemplateEmpty
            {
                public List<Core.Interfaces.iPassivePort> Test_ByIndex = new List<Core.Interfaces.iPassivePort>();

                public override Core.Interfaces.iPassivePort ByIndex(int index)
                {
                    PassivePortStub pp = new PassivePortStub("ID");
                    pp.TableName = "Test";

                    Cyvofen.Fmsc.Projects.Data.Items.DataItemElement col = new DataItemElement(Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.ColumnName_Name, "Name");
                    pp._Items.Add(col);
                    col = new DataItemElement(Cyvofen.Fmsc.Projects.Data.Items.StatusItem.ColumnName_Status, "Name");
                    pp._Items.Add(col);
                    col = new DataItemElement(Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.ColumnName_Enable, "Name");
                    pp._Items.Add(col);
                    return pp;
                }
            }


            /// <summary>
            /// Icon stub: reports a 1 by 1 size and serves a small PNG.
            /// </summary>
            public class baseImageStub : BaseImageStubTemplateEmpty
            {
                public override System.Windows.Size Size
                {
                    get
                    {
                        return new Size(1.0, 1.0);
                    }
                }


                public override System.IO.Stream ImageStream
                {
                    get
                    {
                        // Indexed8 uses one byte per pixel, so a row is 10 bytes and the buffer
                        // holds 10 × 10 = 100 zero bytes, every pixel using palette entry 0.
                        Int32 width = 10;
                        Int32 height = 10;
                        var stride = width; // 8 bits per pixel
                        var pixels = new byte[height * stride];

                        // Define the image palette
                        BitmapPalette myPalette = BitmapPalettes.Halftone256;

                        // Creates a new empty image with the pre-defined palette
                        BitmapSource image = BitmapSource.Create(
                            width,
                            height,
                            96,
                            96,
                            PixelFormats.Indexed8,
                            myPalette,
                            pixels,
                            stride);


                        // Create a PngBitmapEncoder
                        PngBitmapEncoder encoder = new PngBitmapEncoder();

                        // Set Interlace mode to On for Adam7 interlacing
                        encoder.Interlace = PngInterlaceOption.On;

                        // Frames are individual "snapshots" of the image being encoded
                        encoder.Frames.Add(BitmapFrame.Create(image));

                        // Save the PNG into a memory stream
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        encoder.Save(ms);

                        return ms;
                    }
                }
            }


            /// <summary>
            /// Returns Beige for every layout and color id, with or without status.
            /// </summary>
            public class layoutStub : BaseLayoutStubTemplateEmpty
            {
                public override System.Windows.Media.Color GetColor(string layoutId, string colorId)
                {
                    return Colors.Beige;
                }

                public override System.Windows.Media.Color GetColor(string layoutId, string colorId, string status)
                {
                    return Colors.Beige;
                }
            }


            /// <summary>
            /// Items is public so SetUp can add the TEXT column the registration looks for.
            /// </summary>
            public class passiveTextStub : PassiveTextStubTemplateEmpty
            {
                public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> _Items = new System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement>();

                public override string Text { get; set; }

                public override string ID { get; set; }

                public override int BindIndex { get; set; }

                public override string BindTableName { get; set; }

                public override System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> Items
                {
                    get { return _Items; }
                }

                public override bool AutoUpdate { get; set; }
            }


            public class getPassiveTextStub : Cyvofen.Fmsc.Projects.Get.ProjectGetPassiveText_StubTemplateEmpty
            {
                public List<Core.Interfaces.iPassiveText> pTexts = new List<Core.Interfaces.iPassiveText>();

                /// <summary>
                /// Linear search returning the first text matching table name, index and id, or
                /// null when none matches.
                /// </summary>
                public override Core.Interfaces.iPassiveText ByBindingAndMessageId(string bindTableName, int bindIndex, string messageId)
                {
                    foreach (var item in pTexts)
                    {
                        if (item.BindTableName == bindTableName && item.BindIndex == bindIndex && item.ID == messageId)
                            return item;
                    }
                    return null;
                }
            }


            /// <summary>
            /// Routes PassiveText and PassivePort lookups to the stubs above; each getStub owns its
            /// own instances.
            /// </summary>
            public class getStub : Cyvofen.Fmsc.Projects.Get.ProjectGetStubTemplateEmpty
            {
                public getPassiveTextStub getPassiveTextStub = new getPassiveTextStub();

                public override Cyvofen.Fmsc.Projects.Get.iProjectGetPassiveText PassiveText
                {
                    get
                    {
                        return getPassiveTextStub;
                    }
                }

                Test_DataSourcePort.PassivePortGetStub Test_PassivePort = new Test_DataSourcePort.PassivePortGetStub();
                public override Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get
                    {
                        return Test_PassivePort;
                    }
                }
            }


            /// <summary>
            /// Project stub whose Get returns getStub and whose ReadOnly setter raises
            /// EventReadOnlyModeChanged.
            /// </summary>
            public class ProjectStub : Cyvofen.Fmsc.Projects.ProjectStubTemplateEmpty
            {
                layoutStub _Layout = new layoutStub();
                public getStub getStub = new getStub();

                public override Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout
                {
                    get { return _Layout; }
                }

                public override Cyvofen.Fmsc.Projects.Get.iProjectGet Get
                {
                    get
                    {
                        return getStub;
                    }
                }

                public override event Action<bool> EventReadOnlyModeChanged;
                bool _ReadOnly;
                /// <summary>
                /// The setter raises the event on every assignment, even when the value does not
                /// change.
                /// </summary>
                public override bool ReadOnly
                {
                    get
                    {
                        return _ReadOnly;
                    }
                    set
                    {
                        _ReadOnly = value;
                        if (EventReadOnlyModeChanged != null)
                            EventReadOnlyModeChanged(_ReadOnly);
                    }
                }
            }


            /// <summary>
            /// Implementing ISimulatorProject is what makes the constructor set ModificationAllowed
            /// to false; the constructor never calls the members that throw.
            /// </summary>
            public class SimuProjectStub : ProjectStub, ISimulatorProject
            {
                public ISimulatorController SimuController
                {
                    get { throw new NotImplementedException(); }
                }

                public event Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError;

                public void DeleteSimulation()
                {
                    throw new NotImplementedException();
                }
            }



            /// <summary>
            /// Base port stub with a fixed id whose Icon returns a new image stub each time.
            /// </summary>
            class BasePortStub : Core.Interfaces.BasePortStubTemplate
            {
                public BasePortStub(string basePortId)
                {
                    Id = basePortId;
                }


                public override Core.Interfaces.iBaseImage Icon
                {
                    get { return new baseImageStub(); }
                }
            }


            /// <summary>
            /// Port stub where only the members used here work (Index, TableName, Items, Status,
            /// Enable, Name, ActivePorts, AutoUpdate, GetBase); the rest throw
            /// NotImplementedException.
            /// </summary>
            public class PassivePortStub : Core.Interfaces.iPassivePort
            {
                public Core.Interfaces.iBasePort _basePort;

                public PassivePortStub(string id)
                {
                    Id = id;
                    _basePort = new BasePortStub(id);
                }


                public Core.Interfaces.iId_Item Owner { get; set; }


                public System.Collections.Generic.List<Core.Interfaces.iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iPassiveText FindText(string id)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Starts empty, so a registered DataSourcePort starts with Normal font weight.
                /// </summary>
                public System.Collections.Generic.List<Core.Interfaces.iActivePort> activePorts = new System.Collections.Generic.List<Core.Interfaces.iActivePort>();
                public System.Collections.Generic.List<Core.Interfaces.iActivePort> ActivePorts
                {
                    get { return activePorts; }
                }

                public bool Enable { get; set; }

                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name { get; set; }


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


                public string Unit { get; set; }


                public double Factor { get; set; }

                public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> _Items = new System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement>();

                public string BaseObjectId
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id { get; set; }

                public event System.Action<object> EventStatusChanged;

                Core.Interfaces.iStatus status = new Fmsc.Status();

                public Core.Interfaces.iStatus Status
                {
                    get { return status; }
                    set { status = value; }
                }


                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_This(Core.Interfaces.IUpdateResult myResult, Core.Interfaces.IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_All(Core.Interfaces.IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

                

                public bool AutoUpdate { get; set; }

                public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> Items
                {
                    get { return _Items; }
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

                public bool Equals(Core.Interfaces.iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public event System.Action<object> Event_BindTableNameChanged;

                public event System.Action<object> Event_BindIndexChanged;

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

                public virtual Core.Interfaces.IBaseIdObject GetBase()
                {
                    return _basePort;
                }
            }




            public SimuProjectStub pSimuPrjStub;



            /// <summary>
            /// Runs before each test, building fresh stubs and replacing the global message source.
            /// </summary>
            [SetUp]
            public void SetUp()
            {
                basePortStub = new BasePortStub("ID");
                passivePortStub = new PassivePortStub("ID");
                passivePortStub.TableName = "Test";
                passivePortStub.Status.Status_Select = false;

                pPrjStub = new ProjectStub();
                pSimuPrjStub = new SimuProjectStub();
                // Matches the message id the constructor builds for a project that is not a
                // combination project.
                string ID = basePortStub.Id + "-DeviceNrAndNameInPassiveView";
                // BindIndex 0 and table "Test" match the port from ByIndex, whose Index keeps its
                // default of 0.
                passiveTextStub passiveText = new passiveTextStub() { BindIndex = 0, BindTableName = "Test", ID = ID };
                    DataItemElement pp = new DataItemElement(PassiveText.ColumnName_TEXT, "Name");
                    passiveText._Items.Add(pp);
                // The same text instance goes to both projects and comes first in each list, so
                // the lookup returns it with its TEXT column; the column-less entries added after
                // it are never returned.
                pSimuPrjStub.getStub.getPassiveTextStub.pTexts.Add(passiveText);
                pPrjStub.getStub.getPassiveTextStub.pTexts.Add(passiveText);
                pSimuPrjStub.getStub.getPassiveTextStub.pTexts.Add(new passiveTextStub() { BindIndex = 0, BindTableName = "Test", ID = ID });
                pPrjStub.getStub.getPassiveTextStub.pTexts.Add(new passiveTextStub() { BindIndex = 0, BindTableName = "Test", ID = ID });

                msgStub = new Test_DataSourcePort.messageStub();
                msgStub.IdAndMsgPairs = new List<KeyValuePair<string, string>>();
                msgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_ContextMenu_ChangePortUserName", "ChangePortUserName"));
                // Messages.Global is replaced so the menu header reads "ChangePortUserName".
                Messages.Global = msgStub;
            }

            public messageStub msgStub;

            public ProjectStub pPrjStub;

            private PassivePortStub passivePortStub;

            private BasePortStub basePortStub;


            /// <summary>
            /// Checks that a simulator project gets a disabled rename entry and ModificationAllowed
            /// false, while a normal project gets an enabled entry and true.
            /// </summary>
            [Test]
            public void Test_Constructor_SimulatorProject_ModificationAllowed()
            {
                // Null brushes are accepted, since the constructor only stores them.
                DataSourcePort sfp = new DataSourcePort(passivePortStub, basePortStub, pSimuPrjStub, null, null);
                DataSourcePort sfp2 = new DataSourcePort(passivePortStub, basePortStub, pPrjStub, null, null);
                
                bool found = false;
                // Each assignment raises EventReadOnlyModeChanged, running the read-only handler
                // of the registered instances; for the simulator instance the handler leaves the
                // entry disabled.
                pPrjStub.ReadOnly = false;
                pSimuPrjStub.ReadOnly = false;

                foreach (MenuItem item in sfp.MyContextMenu.Items)
                {
                    // The header was set from the message stub as a string, so the cast holds.
                    if (((string)item.Header).Equals("ChangePortUserName"))
                    {
                        if (found == true)
                        {
                            Assert.Fail("MenüItem (ChangePortUserName) mehrfach gefunden");
                            break;
                        }
                        found = true;

                        Assert.IsFalse(item.IsEnabled, "MenuItem (ChangePortUserName) ist NICHT disabled");
                    }
                }

                Assert.IsTrue(found, "MenüItem (ChangePortUserName) nicht erstellt worden");
                Assert.IsFalse(sfp.ModificationAllowed, "ModificationAllowed ist NICHT false");

                found = false;
                foreach (MenuItem item in sfp2.MyContextMenu.Items)
                {
                    if (((string)item.Header).Equals("ChangePortUserName"))
                    {
                        if (found == true)
                        {
                            Assert.Fail("MenüItem (ChangePortUserName) mehrfach gefunden");
                            break;
                        }
                        found = true;

                        Assert.IsTrue(item.IsEnabled, "MenuItem (ChangePortUserName) ist NICHT enabled");
                    }
                }

                Assert.IsTrue(found, "MenüItem (ChangePortUserName) nicht erstellt worden");
                Assert.IsTrue(sfp2.ModificationAllowed, "ModificationAllowed ist NICHT true");
            }
        }
    }
}
