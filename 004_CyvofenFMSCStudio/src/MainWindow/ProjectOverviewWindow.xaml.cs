/*
 * Shows a scaled overview image of a project and turns clicks or left-button drags on it into zoom
 * requests for a grid position in that project. UpdateImage must be called first, because it
 * stores the project and the scale factor that position requests rely on. Requests are throttled:
 * after each one, a one-shot timer blocks further requests for 150 milliseconds, and its callback
 * re-opens the gate.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Core.Interfaces;
using System.Windows.Controls;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;
using System.Threading;

namespace Cyvofen.FMSCStudio.MainWindow
{
    /// <summary>
    /// Interaction logic for PrjOverviewWindow.xaml
    /// </summary>
    public partial class ProjectOverviewWindow : Window
    {
        #region Delegate-Deklaration
        public event Cyvofen.FMSCStudio.BuildErrorViews.BuildErrorListViewModel.DelegateZoomToPositionRequest Event_ZoomToPositionRequest;

        private iProject _Project;
        private double _Factor;

        /// <summary>
        /// Gate for position requests; posRequest clears it and the timer callback sets it again.
        /// </summary>
        private bool _IsRequesAllowed = true;
        private Timer _MinPosRequestDelay;
        #endregion Delegate-Deklaration
      
        #region CTOR

        public ProjectOverviewWindow()
        {
            InitializeComponent();            
            // Created with a due time and period of -1, so the timer stays stopped until
            // posRequest arms it.
            _MinPosRequestDelay = new Timer((state) =>
            {
                _IsRequesAllowed = true;
            }, null, -1, -1);
        }
        #endregion CTOR


        public void UpdateImage(iProject source, ImageSource overview, double factor)
        {

            //Image updaten
            ActiveProjectOverviewImage.Source = overview;

            if (source is IMainProject)
            {
                Title = Messages.Global.Get("Cyvofen_Id_Gui_ProjectOverViewWindow_HeaderMainProject");
            }
            else
            {
                // For projects other than the main project, the title text takes the project name
                // as its parameter.
                Title = Messages.Global.InsertParameterToString(Messages.Global.Get("Cyvofen_Id_Gui_ProjectOverViewWindow_HeaderProjectWithName"), new List<string>() { source.Name });
            }
            _Factor = factor;
            _Project = source;
        }

        private void ActiveProjectOverviewImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(ActiveProjectOverviewImage);
            posRequest(point);
        }


        
        /// <summary>
        /// Dragging with the left button held sends requests continuously, limited by the throttle
        /// in posRequest.
        /// </summary>
        private void ActiveProjectOverviewImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point point = e.GetPosition(ActiveProjectOverviewImage);
                posRequest(point);
            }
        }

        private void posRequest(Point p)
        {
            if(_IsRequesAllowed)
            {
                // Arms the timer once for 150 ms without repeating and then closes the gate; moves
                // within that window are dropped, not queued.
                _MinPosRequestDelay.Change((int)150, -1);
                _IsRequesAllowed = false;
                // With factor 0.25, image point (10, 20) becomes project point (40, 80) before it is
                // snapped to the grid.
                p.X /= _Factor;
                p.Y /= _Factor;

                // The unscaled point is snapped to a grid cell using the project's field size, and
                // the event reports that cell together with the project name.
                GridPoint gp = GraphicTools.GetGridPosition(p, _Project.FieldSize);
                if (Event_ZoomToPositionRequest != null)
                {
                    Event_ZoomToPositionRequest(_Project.Name, gp);
                }                
            }            
        }
    }
}
