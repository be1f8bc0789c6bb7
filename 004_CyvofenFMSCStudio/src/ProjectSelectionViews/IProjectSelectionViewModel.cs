/*
 * Declares the view model of a project selection dialog: caption, confirm button text, message,
 * column header, help topic and help flag, the project list, and a settable selected project.
 */
using System.Collections.Generic;
using Cyvofen.FMSCStudio.ProjectSelectionViews;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.FMSCStudio.ProjectSelectionViews
{
    public interface IProjectSelectionViewModel 
    {
        string WindowCaption { get; }
        string ButtonConfirmCaption { get; }
        string WindowMessage { get; }
        string ColHeader { get; }
        string HelpTopic { get; }
        bool HelpEnabled { get; }

        List<IProjectCore> ProjectList { get; }
        IProjectCore SelectedProject { get; set; }
    }
}
