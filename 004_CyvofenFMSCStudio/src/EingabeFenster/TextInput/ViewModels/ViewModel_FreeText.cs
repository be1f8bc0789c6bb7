/*
 * Edits an active text that has no bound object, in a 300-character box that wraps over several
 * lines and whose length the base setter checks. Click_OK creates a new free text when none was
 * passed in, and otherwise overwrites the given one.
 */
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    public sealed class ViewModel_FreeText : ViewModel_TextInput_Base
    {
        private iProject _Project;
        private iActiveText _ActiveText;
        
        public ViewModel_FreeText(iProject project, iActiveText activeText)
        {
            _Project = project;
            _ActiveText = activeText;

            TextTitle = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Title");
            TextHeader = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Header");
            TextLabel = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Label");

            MaxLength = 300;
            MinLength = 1;
            TextWrapMode = TextWrapping.Wrap;
            MultiLine = true;

            // A null active text means create mode. The box then starts empty, and OK stays
            // disabled until at least one character is typed.
            if (_ActiveText != null)
            {
                TextInput = _ActiveText.Text_Original;
            }
            else
            {
                TextInput = string.Empty;
            }
        }

        public override void Click_OK(object sender, RoutedEventArgs e)
        {
            // Erstellt einen neuen AktivenText der Keine bindung hat (freistehend, 300Kann Buchstaben lang)
            if (_ActiveText == null)
            {
                _Project.Log.Add(this, "Create new unbound active text: " + TextInput, LoggingLevel.USER_ACTIONS);
                // The null argument is what leaves the new text without a binding.
                _Project.CreateUserText(TextInput, null, 0, false, false);
            }
            // Ändern eines AktivenTextes
            else
            {
                _Project.Log.Add(this, "Change unbound active text to: " + TextInput + " with index: " + _ActiveText.Index, LoggingLevel.USER_ACTIONS);
                _ActiveText.Text = TextInput;
                // Text_Original is overwritten too, so the next edit starts from this entry.
                _ActiveText.Text_Original = TextInput;
                ((IProjectCore)_Project).Update(_ActiveText);
            }
        }
    }
}
