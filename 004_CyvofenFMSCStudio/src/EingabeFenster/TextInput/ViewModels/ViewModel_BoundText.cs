/*
 * Edits an active text that is bound to a data item. The constructor sets the limits and the
 * starting text, which the base TextInput setter validates, and Click_OK either creates a new
 * bound text or rewrites the existing one. The limits are set before TextInput, so the first
 * validation already uses them.
 */
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    internal sealed class ViewModel_BoundText : ViewModel_TextInput_Base
    {
        private iProject _Project;
        private iActiveText _ActiveText;
        private iDataItem _GebundenesObjekt;


        public ViewModel_BoundText(iProject project, iActiveText activeText, iDataItem gebundenesObjekt)
        {
            _Project = project;
            _ActiveText = activeText;
            _GebundenesObjekt = gebundenesObjekt;

            TextTitle = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Title");
            TextHeader = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Header");
            TextLabel = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Label");

            MaxLength = 25;
            MinLength = 1;

            // Ports get a larger box that wraps over several lines, with 300 characters allowed
            // instead of 25.
            if (_GebundenesObjekt is iActivePort)
            {
                MaxLength = 300;
                TextWrapMode = TextWrapping.Wrap;
                MultiLine = true;
            }

            if (_ActiveText != null)
            {
                // Editing starts from Text_Original. A new text starts empty, which with MinLength
                // 1 leaves OK disabled with the too-short error until something is typed.
                TextInput = _ActiveText.Text_Original;
            }
            else
            {
                TextInput = string.Empty;
            }
        }

        public override void Click_OK(object sender, RoutedEventArgs e)
        {
            if (_ActiveText == null)
            {
                _Project.Log.Add(this, "Create new bound active text: " + TextInput + " bound to: " + _GebundenesObjekt.TableName + " " + _GebundenesObjekt.Index, LoggingLevel.USER_ACTIONS);
                _Project.CreateUserText(TextInput, _GebundenesObjekt, 0, false, false);
            }
            // Ändern eines AktivenTextes
            else
            {
                _Project.Log.Add(this, "Change bound active text to: " + TextInput + " with index: " + _ActiveText.Index, LoggingLevel.USER_ACTIONS);
                // Both Text and Text_Original receive the entry before the project persists the
                // change through Update.
                _ActiveText.Text = TextInput;
                _ActiveText.Text_Original = TextInput;
                ((IProjectCore)_Project).Update(_ActiveText);
            }
        }
    }
}
