/*
 * Builds the texts and the list for a window that picks one project. The constructor rejects a
 * null or empty list, reads the captions from the messages, and keeps its own copy of the list.
 * SelectedProject starts at the first entry and is the only property with a public setter, so the
 * chosen project is read from there.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.FMSCStudio.ProjectSelectionViews
{
    /// <summary>
    /// Selection of one project out of a list (the simulators to copy or delete); the first
    /// project is preselected. Same form as CombinationSelectionVM with the "select project" texts.
    /// </summary>
    public class ProjectSelectionVM : IProjectSelectionViewModel
    {
        public string WindowCaption { get; private set; }
        public string ButtonConfirmCaption { get; private set; }
        public string WindowMessage { get; private set; }
        public string ColHeader { get; private set; }
        public string HelpTopic { get; private set; }
        public bool HelpEnabled { get; private set; }
        public List<IProjectCore> ProjectList { get; private set; }
        public IProjectCore SelectedProject { get; set; }

        /// <summary>
        /// Field initializers run before the constructor body, so this error configuration already
        /// exists when the constructor throws error 1.
        /// </summary>
        protected ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 228);

        public ProjectSelectionVM(iMessages messages, List<IProjectCore> projects, string helpTopic)
        {
            if (projects == null || projects.Count() == 0)
                { throw new FE_ErrorException(new Error(_EC, 1, 1)); }

            WindowMessage = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_SelectProject");
            WindowCaption = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectProject");
            ButtonConfirmCaption = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_Button_Select");
            ColHeader = messages.Get("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectProject");
            // Pads the header to at least 40 characters: a 12-character header gets 28 trailing
            // spaces, and a longer one stays as it is.
            ColHeader = ColHeader.PadRight(40);

            HelpTopic = helpTopic;
            // Help is enabled whenever a topic is passed, even an empty one; null disables it.
            HelpEnabled = helpTopic != null;

            // A copy, so adding to or removing from the caller's list later does not change the
            // list shown.
            ProjectList = new List<IProjectCore>(projects);
            SelectedProject = ProjectList[0];
        }
    }
}
