/*
 * Project view for a simulator project that exposes start and stop commands and embeds a device
 * view of the simulator's ports. It keeps the enabled states of the start and stop buttons
 * opposite each other, in step with the controller's running flag. The constructor subscribes to
 * the controller's running changes, the project's error-stop event and the device view's port
 * double-click. Dispose removes each of these subscriptions and disposes the device view. Error
 * stops are shown to the user as a message box on the view's thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    /// <summary>
    /// Interaction logic for SimulatorProjectView.xaml
    /// </summary>
    public partial class SimulatorProjectView : ProjectViewBase, ISimulatorProjectView
    {
        ISimulatorProject _SimuPrj;
        RelayCommand _StartCommand;
        RelayCommand _StopCommand;
        TwoWayBindingValue<bool> _IsStartButtonEnable;
        TwoWayBindingValue<bool> _IsStopButtonEnable;
        PassiveDeviceViewControl _SimulatorIOview;

        #region ... Constructor ...


        /// <summary>
        /// Calls the base first, then detaches every handler the constructor attached, so these
        /// events no longer call into this view.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _SimulatorIOview.Event_ActivePort_MouseDoubleClick -= new PassiveDeviceViewControl.EventHandler_ActivePort_MouseDoubleClick(Handler_ActivePort_MouseDoubleClick);
            _SimulatorIOview.Dispose();
            _SimuPrj.SimuController.EventIsRunningChanged -= new Action<bool>(SimuController_EventIsRunningChanged); 
            _SimuPrj.Event_SimulatorStoppedWithError -= handler_SimulatorStoppedWithError;
        }





        public SimulatorProjectView(ISimulatorProject simuPrj)
        {
            // The view is its own binding source, and every bound field is created before
            // InitializeComponent so the XAML bindings can find them.
            this.DataContext = this;
            _SimuPrj = simuPrj;
            SetProject(_SimuPrj);
            _SimulatorIOview = new PassiveDeviceViewControl(_SimuPrj);
            _SimulatorIOview.Event_ActivePort_MouseDoubleClick += new PassiveDeviceViewControl.EventHandler_ActivePort_MouseDoubleClick(Handler_ActivePort_MouseDoubleClick);

            _SimuPrj.SimuController.EventIsRunningChanged += new Action<bool>(SimuController_EventIsRunningChanged); 
            _SimuPrj.Event_SimulatorStoppedWithError += handler_SimulatorStoppedWithError;

            _StartCommand = new RelayCommand((c) => { startSimulator(); });
            _StopCommand = new RelayCommand((c) => { stopSimulator(); });

            // The initial states come from the controller's current running flag, since the
            // running-change event only reports later changes.
            _IsStartButtonEnable = new TwoWayBindingValue<bool>() { Value = ! _SimuPrj.SimuController.IsRunning};
            _IsStopButtonEnable = new TwoWayBindingValue<bool>() { Value = _SimuPrj.SimuController.IsRunning };

            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

        /// <summary>
        /// Keeps exactly one of the two buttons enabled: true enables stop and disables start.
        /// </summary>
        void SimuController_EventIsRunningChanged(bool isrunning)
        {
            IsStopButtonEnable.Value = isrunning;
            IsStartButtonEnable.Value = ! isrunning;
        }


        /// <summary>
        /// The stop message arrives on the simulator's worker thread and is shown on the view's.
        /// </summary>
        void handler_SimulatorStoppedWithError(string message, BuildErrorList mainErrors, BuildErrorList simuErrors)
        {
            // BeginInvoke queues the message box without waiting, so the calling thread is not
            // held until the user closes it; only the message text is shown.
            Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(message, Messages.Global.Get(kID.WarningMessages.GeneralCaption))));
        }

        public void startSimulator()
        {
            _SimuPrj.SimuController.Start();
        }
        public void stopSimulator()
        {
            _SimuPrj.SimuController.Stop();
        }

        public override void ZoomToPosition(GridPoint destination)
        {
            // Centers the target in the viewport: for a pixel position of (500, 300) and a 400 by
            // 200 viewport, the offsets become 300 horizontally and 200 vertically.
            Point p = GraphicTools.GetPixelPosition(destination, Project.FieldSize);
            WorkspaceScroll.ScrollToVerticalOffset(p.Y - WorkspaceScroll.ViewportHeight / 2);
            WorkspaceScroll.ScrollToHorizontalOffset(p.X - WorkspaceScroll.ViewportWidth / 2);
        }
        #endregion... Constructor ...




        #region ... Interfaces ...


        public ISimulatorProject SimulatorProject
        {
            get { return _SimuPrj; }
        }
        public System.Windows.Input.ICommand StartSimulator
        {
            get { return _StartCommand; }
        }
        public System.Windows.Input.ICommand StopSimulator
        {
            get { return _StopCommand; }
        }

        public TwoWayBindingValue<bool> IsStartButtonEnable
        {
            get { return _IsStartButtonEnable; }
        }
        public TwoWayBindingValue<bool> IsStopButtonEnable
        {
            get { return _IsStopButtonEnable; }
        }

        public override Brush TabBackgroundColor
        {
            get
            {
                // A new frozen brush is built from the layout on each read, so a changed layout
                // color is picked up the next time the tab asks for it.
                SolidColorBrush bg = new SolidColorBrush(_SimuPrj.Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabSimulationProject"));
                bg.Freeze();
                return bg;
            }
        }
        public override Brush TabActiveBackgroundColor
        {
            get
            {
                SolidColorBrush bg = new SolidColorBrush(_SimuPrj.Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabActiveSimulationProject"));
                bg.Freeze();
                return bg;
            }
        }

        public PassiveDeviceViewControl SimulatorIOview
        {
            get { return _SimulatorIOview; }
        }


        #endregion... Interfaces ...
    }
}
