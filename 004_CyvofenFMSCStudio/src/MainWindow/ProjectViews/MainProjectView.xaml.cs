using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.FMSCStudio.MainWindow.NewObjectSelectionView;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.FlagView;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationView;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Graphic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Windows.Documents;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using System.Linq;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    /// <summary>
    /// represents the Main Project View
    /// </summary>
    public partial class MainProjectView : ProjectViewBase, IMainProjectView
    {
        #region private fields
        private IMainProject _MainProject;

        private NewObjectSelectionWindow _DeviceSelection;
        private NewObjectSelectionWindow _DeviceSelectionMaster;
        private PassiveFlagViewControl _FlagView;
        private CombinationProjectViewControl _CombinationProjects;
        private PassiveDeviceViewControl _DevicesView;
        #endregion

        #region ErrorConfig
        // Fehlerkonfiguration einlesen
        // Introduce CLS Code = 188
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 188);
        #endregion

        #region std constructor
        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="project">needed to get Information about the project</param>
        public MainProjectView(IMainProject project)
        {                                               // initiale Werte setzen...
            // DataContext is set before InitializeComponent so that the XAML bindings resolve
            // against this view as soon as they are created.
            this.DataContext = this;                    // für die Bindungen des Datacontexts
            this._MainProject = project;                //
            this.SetProject(_MainProject);
            // The child controls and selection windows are created before the XAML is loaded, and
            // this uses the project passed in, not the base Project property.
            this.generateContent(_MainProject);         // generische Inhalte

            // initialisieren der Oberfläche
            InitializeComponent();                      // automatisch erzeugte Initialisierung

            // set the propertiy "errorMessage" for each element defined
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }
        #endregion

        #region private methods
        /// <summary>
        /// generiert die generellen Inhalte der View
        /// </summary>
        /// <param name="project"></param>
        private void generateContent(IMainProject project)
        {
            // generiere die einzelnen Inhalte...

            _FlagView = new PassiveFlagViewControl(project);
            _FlagView.Event_NewUserAction += OnEvent_NewUserAction;
            _FlagView.Event_ActivePort_MouseDoubleClick += Handler_ActivePort_MouseDoubleClick;

            _CombinationProjects = new CombinationProjectViewControl(project);
            _CombinationProjects.Event_NewUserAction += OnEvent_NewUserAction;
            _CombinationProjects.Event_Combination_MouseDoubleClick += OnCombination_MouseDoubleClick;

            _DevicesView = new PassiveDeviceViewControl(project);
            _DevicesView.Event_NewUserAction += OnEvent_NewUserAction;
            _DevicesView.Event_ActivePort_MouseDoubleClick += Handler_ActivePort_MouseDoubleClick;

            try
            {
                // This window is shown once the project already has a master.
                _DeviceSelection = new NewObjectSelectionWindow(new string[] { typeof(BaseDevice).Name }, project.BaseObjectProvider, AllowedObjectsOnly: true, SingleObjectCloseAfterSelection: false);
                _DeviceSelection.Event_NewObjectsSelected += handler_AvailableObjectsWindow_NewObjectsSelected;

                // This window is shown while the project has no master yet.
                _DeviceSelectionMaster = new NewObjectSelectionWindow(new string[] { typeof(BaseDeviceMaster).Name }, project.BaseObjectProvider, AllowedObjectsOnly: false, SingleObjectCloseAfterSelection: true);
                _DeviceSelectionMaster.Event_NewObjectsSelected += handler_AvailableObjectsWindow_NewObjectsSelected;

            }
            catch (Exception e)
            {
                // Any failure while building the selection windows is reported as error 1/2 of
                // this config. An inner error is chained only when the cause is an
                // FE_ErrorException; other exceptions are not attached.
                Error error = new Error(_EC, 1, 2);
                if (e is FE_ErrorException)
                {
                    // The original error stays reachable through Inner.
                    error.Inner = ((FE_ErrorException)e).error;
                }
                throw new FE_ErrorException(error);  // spezifisches Exception-Objekt
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Verschiebt den Viewer in den Bereich der angefordert wurde
        /// </summary>
        /// <param name="destination"></param>
        public override void ZoomToPosition(GridPoint destination)
        {
            // get pixel position
            Point point = GraphicTools.GetPixelPosition(destination, Project.FieldSize);
            // scroll
            WorkspaceScroll.ScrollToVerticalOffset(point.Y - (WorkspaceScroll.ViewportHeight / 2));
            // This centers the target in the viewport. For example, a pixel Y of 600 with a
            // viewport height of 400 scrolls to a vertical offset of 400.
            WorkspaceScroll.ScrollToHorizontalOffset(point.X - (WorkspaceScroll.ViewportWidth / 2));
        }

        public override void Dispose()
        {
            // Each handler is detached before its control is disposed, so the child controls and
            // selection windows no longer keep a reference to this view.
            base.Dispose();
            _FlagView.Event_ActivePort_MouseDoubleClick -= Handler_ActivePort_MouseDoubleClick;
            _FlagView.Event_NewUserAction -= OnEvent_NewUserAction;
            _FlagView.Dispose();

            _CombinationProjects.Event_Combination_MouseDoubleClick -= OnCombination_MouseDoubleClick;
            _CombinationProjects.Event_NewUserAction -= OnEvent_NewUserAction;
            _CombinationProjects.Dispose();

            _DevicesView.Event_ActivePort_MouseDoubleClick -= Handler_ActivePort_MouseDoubleClick;
            _DevicesView.Event_NewUserAction -= OnEvent_NewUserAction;
            _DevicesView.Dispose();

            _DeviceSelection.Event_NewObjectsSelected -= handler_AvailableObjectsWindow_NewObjectsSelected;
            _DeviceSelection.Dispose();

            _DeviceSelectionMaster.Event_NewObjectsSelected -= handler_AvailableObjectsWindow_NewObjectsSelected;
            _DeviceSelectionMaster.Dispose();
        }
        #endregion
        #region event handlers
        /// <summary>
        /// handles the event if new objects where selected
        /// </summary>
        /// <param name="baseObjects"></param>
        private void handler_AvailableObjectsWindow_NewObjectsSelected(iBaseObject[] baseObjects)
        {
            foreach (var obj in baseObjects)
            {
                // Any object that is not a BaseDevice throws and abandons the remaining objects.
                // Objects handled before it stay added.
                if (obj is BaseDevice == false)
                {
                    throw new NotImplementedException();
                }

                bool allowedAdding = true;

                // are more than one master in the project?
                iPassiveDevice master = _MainProject.Get.PassiveDevice.All().Find(d => d.DeviceNr == 0);
                // A master is recognized in the project by DeviceNr 0 and in the selection by its
                // type name. Only the first rule that matches in this if/else chain shows its
                // message.
                if (string.Equals(obj.Typ, typeof(BaseDeviceMaster).Name) && master != null)
                {
                    MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Warning_DeviceAdd_OnlyOneMaster"),
                        Messages.Global.Get("Cyvofen_Id_Warning_DeviceAdd_OnlyOneMaster_Caption"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    allowedAdding = false;

                }
                // if the first device is not a master -> break
                else if (string.Equals(obj.Typ, typeof(BaseDeviceMaster).Name) == false
                    && _MainProject.Get.PassiveDevice.Count == 0)
                {
                    // The first device added to an empty project must be a master.
                    MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Warning_DeviceAdd_NoSlaveAddWithoutMaster"),
                        Messages.Global.Get("Cyvofen_Id_Warning_DeviceAdd_NoSlaveAddWithoutMaster_Caption"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    allowedAdding = false;
                }
                // just allowed max slave devices in one project
                else if (master != null && _MainProject.Get.PassiveDevice.Count > _MainProject.BaseObjectProvider.MaxSlaveCount)
                {
                    // This is reached only when a master exists. The master is one of the devices
                    // in PassiveDevice, so Count includes it.
                    MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Warning_DeviceAddMaxDevicesReached"),
                        Messages.Global.Get("Cyvofen_Id_Warning_Caption"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    allowedAdding = false;
                }

                if (allowedAdding)
                {
                    // is it a master which is going to be added to the project
                    // we have to remove all app modules which are not allowed
                    iBaseDeviceMaster bdM = obj as iBaseDeviceMaster;

                    // newDevice is built before the master checks. When a check returns or breaks,
                    // it is dropped without ever being stored.
                    PassiveDevice newDevice = new PassiveDevice(obj);

                    if (bdM != null)
                    {
                        // The three scans below cover the project's app modules, its existing
                        // devices and the app modules of every combination project. The flag they
                        // set only decides whether the user is asked to confirm before the master
                        // is added.
                        bool RemoveAppModule = false;

                        // remove incompatible AppModules before adding the new Master
                        foreach (var pAm in _MainProject.Get.PassiveAppModul.All())
                        {
                            // get basic iBaseAppModule from the database
                            IBaseAppModule bAm = _MainProject.BaseObjectProvider.Find(pAm.Id) as IBaseAppModule;

                            if (_MainProject.BaseObjectProvider.IsAppModuleAllowed((IBaseDevice)bdM, bAm) == false)
                            {
                                RemoveAppModule = true;
                                break;
                            }
                        }

                        // remove incompatible PassiveDevices before adding the new Master
                        if (RemoveAppModule == false)
                        {
                            // get all passive devices of mainproject
                            List<iPassiveDevice> iPDevices = _MainProject.GetCore.PassiveDevice.All();

                            foreach (var iPDevice in iPDevices)
                            {
                                // get basic iBaseDevice -> can be master or slave
                                IBaseDevice bDevice = _MainProject.BaseObjectProvider.Find(iPDevice.Id) as IBaseDevice;

                                // Every existing device must resolve to an IBaseDevice in the
                                // provider, or reading UsbActions throws. The master itself must
                                // also implement IBaseDevice for the cast to succeed.
                                if (_MainProject.BaseObjectProvider.IsDeviceAllowed(
                                    (int)((IBaseDevice)bdM).UsbActions.DeviceUniqueId, (int)bDevice.UsbActions.DeviceUniqueId) == false)
                                {
                                    RemoveAppModule = true;
                                    break;
                                }
                            }
                        }

                        // remove incompatible AppModules from the combinations before adding the new Master
                        if (RemoveAppModule == false)
                        {
                            // enumerate combinations
                            foreach (ICombinationCore combiCore in _MainProject.CombinationProjects)
                            {
                                // enumerate appmoudles of the combination project
                                foreach (var pAm in combiCore.GetCore.PassiveAppModul.All())
                                {
                                    // get basic iBaseAppModule from the database
                                    IBaseAppModule bAm = combiCore.BaseObjectProvider.Find(pAm.Id) as IBaseAppModule;

                                    // Each combination project is checked with its own
                                    // BaseObjectProvider. This loop has no break, so every app
                                    // module in every combination is visited.
                                    if (combiCore.BaseObjectProvider.IsAppModuleAllowed((IBaseDevice)bdM, bAm) == false)
                                    {
                                        RemoveAppModule = true;
                                    }
                                }
                            }
                        }

                        // if we need to remove an incompatible AppModule
                        // let the user decide if we should really remove it or not
                        if (RemoveAppModule)
                        {
                            MessageBoxResult result = MessageBox.Show(
                                Messages.Global.Get("Cyvofen_Id_Gui_Warning_AppModulesWillBeDeleted_Text"),
                                Messages.Global.Get("Cyvofen_Id_Gui_Warning_AppModulesWillBeDeleted_Header"),
                                MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

                            // break if no was chosen
                            if (result == MessageBoxResult.Cancel)
                            {
                                // This break leaves the loop over all selected objects, not just
                                // this master, so Cancel also skips every object after it in the
                                // selection.
                                break;
                            }
                        }

                        // current usage of timers and memory in the project
                        int timerUsage = _MainProject.Resources.GetResourceStatus.TimerUsage;
                        // The master's capacity must be at least the current usage, and equal is
                        // enough. For example, with memory usage 120, a Memory resource of 100
                        // rejects the master and one of 120 passes. Resource types other than
                        // Memory and Timer are ignored, and if the master lists no resource of a
                        // type, that type is not checked.
                        int memoryUsage = _MainProject.Resources.GetResourceStatus.MemoryUsage;

                        // check if there is a resource for timer and memory
                        // they must be available to add a new master
                        foreach (var resource in bdM.Resources)
                        {
                            if (resource.Type == ResourceType.Memory && resource.Quantity < memoryUsage)
                            {
                                MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Text"),
                                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Caption"),
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                // Returning ends the whole handler, so the remaining selected
                                // objects are not processed and newDevice is never stored.
                                return;
                            }
                            else if (resource.Type == ResourceType.Timer && resource.Quantity < timerUsage)
                            {
                                MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Text"),
                                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Caption"),
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);

                                return;
                            }
                        }
                    }

                    // ...inform the application to save the current state
                    // ...on doubt save the state
                    this.OnEvent_NewUserAction();  

                    // start new log entry
                    _MainProject.Log.Add(this, "New Device added: " + obj.Id, LoggingLevel.USER_ACTIONS);

                    // store the new device in database
                    try
                    {
                        // The save notification and the log entry above are issued before Update,
                        // so they have already happened when Update throws.
                        _MainProject.Update(newDevice);
                    }
                    catch (Exception e)
                    {
                        // Store failures become error 1/1 carrying the device id. Exceptions that
                        // are not FE_ErrorException are wrapped in a plain Exception with the
                        // cause as InnerException.
                        Error err = new Error(_EC, 1, 1, newDevice.Id);

                        if (e is FE_ErrorException)
                        {
                            err.Inner = ((FE_ErrorException)e).error;

                            throw new FE_ErrorException(err);  // spezifisches Exception-Objekt
                        }
                        else
                        {
                            throw new Exception("Update des neuen Devices", e);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// handles the click on the add device button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void handler_PassiveDeviceView_Button_Add_Click(object sender, RoutedEventArgs e)
        {
            // are more than one master in the project?
            iPassiveDevice master = _MainProject.Get.PassiveDevice.All().Find(d => d.DeviceNr == 0);

            // Once a master exists (DeviceNr 0), only _DeviceSelection is offered. Otherwise
            // _DeviceSelectionMaster is shown, so the first device picked is meant to be a master.
            // Both windows report back through handler_AvailableObjectsWindow_NewObjectsSelected.
            if (master != null)
            {   //...show the slaves
                // ShowDialog blocks until the window closes, and any selection arrives through
                // Event_NewObjectsSelected before Focus runs.
                _DeviceSelection.ShowDialog();
                _DeviceSelection.Focus();
            }
            else
            {   //...show the masters
                _DeviceSelectionMaster.ShowDialog();
                _DeviceSelectionMaster.Focus();
            }
        }
        #endregion
        #region public properties
        /// <summary>
        /// returns the associated passive view control
        /// </summary>
        public PassiveFlagViewControl FlagView
        {
            get { return _FlagView; }
        }
        /// <summary>
        /// returns the associated passive view control
        /// </summary>
        public CombinationProjectViewControl CombinationProjects
        {
            get { return _CombinationProjects; }
        }
        /// <summary>
        /// returns the associated passive view control
        /// </summary>
        public PassiveDeviceViewControl DevicesView
        {
            get { return _DevicesView; }
        }
        /// <summary>
        /// background color of the tab
        /// </summary>
        public override Brush TabBackgroundColor
        {
            get
            {
                // A new brush is built on every read. Freezing makes it immutable, so WPF can
                // share it and use it from other threads.
                var brush = new SolidColorBrush(_MainProject.Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabMainProject"));
                brush.Freeze();
                return brush;
            }
        }
        /// <summary>
        /// background color of the active tab
        /// </summary>
        public override Brush TabActiveBackgroundColor
        {
            get
            {
                var brush = new SolidColorBrush(_MainProject.Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabActiveMainProject"));
                brush.Freeze();
                return brush;
            }
        }
        /// <summary>
        /// core information about the main project
        /// </summary>
        public IMainProject MainProject
        {
            get { return _MainProject; }
        }
        #endregion
    }
}
