/*
 * Window that hosts one project view as its content and takes its title from the project's name.
 * When the view is a ProjectViewBase, it starts out unfocused, and window activation and
 * deactivation are forwarded to it as focus changes. The window also closes itself when the view's
 * dispose begins.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    public partial class ProjectViewWindow : Window
    {
        ProjectViewBase _View;


        public ProjectViewWindow(IProjectView view)
        {
            InitializeComponent();

            this.Content = view;
            this.Title = view.Project.Name;
            _View = view as ProjectViewBase;
            if (_View != null)
            {
                _View.OnEvent_FocusChanged(false);
                _View.Event_DisposeRunning += () =>
                {
                    // The content is cleared first so the view is detached from this window before
                    // it closes.
                    this.Content = null;
                    this.Close();
                };
                this.Activated += new EventHandler(ProjectViewWindow_Activated);
                this.Deactivated += new EventHandler(ProjectViewWindow_Deactivated);
            }
        }





        private void ProjectViewWindow_Deactivated(object sender, EventArgs e)
        {
            if (_View != null)
                _View.OnEvent_FocusChanged(false);
        }

        private void ProjectViewWindow_Activated(object sender, EventArgs e)
        {
            if (_View != null)
                _View.OnEvent_FocusChanged(true);
        }

    }
}
