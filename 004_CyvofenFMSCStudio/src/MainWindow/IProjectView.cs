/*
 * Declares the contract for a tabbed project view and its combination and main variants, each
 * adding only the project it shows. A view reports grid mouse movement, new user actions, overview
 * image updates, combination double clicks and focus changes through events typed by the delegates
 * here. It also offers zooming to a grid point, a debug target and tab activation with or without
 * focus.
 */
using System;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow
{
    public delegate void EventHandler_ActiveViewControl_GridMousePositionChanged(GridPoint gridPoint);
    /// <summary>
    /// Carries the source project with the image, so one handler can serve several views.
    /// </summary>
    public delegate void EventHandler_OverviewImageChanged(iProject source, ImageSource overviewImage, double factor);
    /// <summary>
    /// Passes the sender, the combination project and the port clicked in it.
    /// </summary>
    public delegate void EventHandler_Combination_MouseDoubleClick(Object sender, ICombinationProject combinationProject, iActivePort clickedCombinationPort);

    public interface ICombinationProjectView : IProjectView, IDisposable
    {
        ICombinationProject CombinationProject { get; }
    }

    public interface IMainProjectView : IProjectView, IDisposable
    {
        IMainProject MainProject { get; }
    }

    public interface IProjectView : IDisposable
    {
        /// <summary>
        /// mouse position in port coordinates. if mouse is not over gridcanvas, then the port coordinate is negative
        /// </summary>
        event EventHandler_ActiveViewControl_GridMousePositionChanged Event_ActiveViewControl_GridMousePositionChanged;
        event Action Event_NewUserAction;
        event EventHandler_OverviewImageChanged Event_OverviewImageChanged;
        event EventHandler_Combination_MouseDoubleClick Event_Combination_MouseDoubleClick;

        iActivePort DebugTarget { get; set; }
        /// <summary>
        /// Write-only, so callers can switch overview image generation but cannot read the current
        /// setting back.
        /// </summary>
        bool GenerateOverviewImage { set; }
        IProjectDebug ProjectDebug { get; }
        void ZoomToPosition(GridPoint destination);

        iProject Project { get; }

        TwoWayBindingValue<Boolean> IsTabEnabled { get; }

        /// <summary>
        /// Passes the view whose focus changed together with a bool, so one handler can track
        /// several views.
        /// </summary>
        event Action<IProjectView, bool> Event_ProjectViewFocusCanged;
        bool IsViewFocused { get; }

        void ActivateTabWithoutFocus();
        void ActivateTabWithFocus();
    }
}
