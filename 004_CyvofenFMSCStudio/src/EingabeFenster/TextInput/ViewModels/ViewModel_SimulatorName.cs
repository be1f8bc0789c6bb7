/*
 * Renames a simulator project, validating the entry against the length limits and against the
 * names of the simulator projects in the given project folder. Unlike the combination and port
 * dialogs, the duplicate check runs even when the length check has failed, so a duplicate message
 * replaces a length message. _PrjFolder is assigned before TextInput because the setter walks its
 * simulator projects.
 */
using System.Windows;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Projects;
using System;
using Cyvofen.Core.Message;

using Cyvofen.Core.Logging;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    public sealed class ViewModel_SimulatorName : ViewModel_TextInput_Base
    {
        private iProject _SimuProject;
        private string _Text;
        private IProjectFolder _PrjFolder;

        public ViewModel_SimulatorName(IProjectFolder prjFolder, iProject simu)
        {
            _SimuProject = simu;
            _PrjFolder = prjFolder;

            // Set the Max and min length
            MaxLength = Convert.ToInt32(255);
            MinLength = Convert.ToInt32(1);

            // Set the Name (shown in the textbox)
            if (_SimuProject != null)
            {
                // A null project gives an empty starting text, which fails the 1-character
                // minimum.
                TextInput = _SimuProject.Name;
            }
            else
            {
                TextInput = "";
            }

            TextTitle = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Title");
            TextHeader = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Header");
            TextLabel = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Label");
        }


        public  override string TextInput
        {
            get { return _Text; }
            set
            {
                if (_Text != value)
                {
                    _Text = value;

                    // Fehlerbehandlung für Min/Max String
                    bool enable = true;
                    string errortext = string.Empty;

                    // With limits 1..255, an empty entry gets the too-short message and a
                    // 256-character entry gets the too-long message.
                    if (_Text.Length < MinLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToShort"); }
                    else if (_Text.Length > MaxLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToLong"); }

                    // Checkt ab ob Name vorhanden ist bzw. exisetiert
                    foreach (var Simu in _PrjFolder.SimulatorProjects)
                    {
                        // The match is exact and case-sensitive, and the loop stops at the first
                        // hit.
                        if (Simu.Name == TextInput)
                        {
                            enable = false;
                            errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Error_Double");
                            break;
                        }
                    }

                    // dependensies abhängigkeiten
                    base.OnPropertyChanged("TextInput");

                    // verändert sich immer zusammen
                    Enable = enable;
                    Error = errortext;
                }
            }
        }


        public override void Click_OK(object sender, RoutedEventArgs e)
        {
            // The log line reads the old name before the assignment below replaces it.
            Log.Global.Add(this, "Rename simulator: " + _SimuProject.Name + " to: " + TextInput, LoggingLevel.USER_ACTIONS);
            // Only the Name property is set; unlike the port and text dialogs, no separate update
            // call follows here.
            _SimuProject.Name = TextInput;
        }
    }
}
