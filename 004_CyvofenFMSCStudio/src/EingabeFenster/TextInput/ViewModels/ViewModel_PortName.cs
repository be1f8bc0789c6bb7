/*
 * Renames a passive port while checking the name against every passive port in the project. The
 * port list is read once in the constructor, before TextInput is first assigned, so the setter has
 * something to compare with; ports added later are not seen. Click_OK writes the name to the port
 * and stores it through the project.
 */
using System.Collections.Generic;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;

using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    public sealed class ViewModel_PortName : ViewModel_TextInput_Base
    {
        private iPassivePort _Port;
        private iProject _Project;
        private List<iPassivePort> _AllPassivePorts;
        private string _Text;
        
        public ViewModel_PortName(iPassivePort passivePort)
        {
            _Port = passivePort;
            // The project is taken from the port itself. The constructor then reads Get on it, so
            // the port's project must be an iProject.
            _Project = _Port.Project as iProject;

            TextTitle = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Title");
            TextHeader = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Header");
            TextLabel = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Label");

            MaxLength = 25;
            // A minimum of 0 allows an empty name.
            MinLength = 0;

            _AllPassivePorts = ((IProjectGetCore)_Project.Get).PassivePort.All();

            TextInput = _Port.Name;
        }

        #region Properities

        public override string TextInput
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

                    if (_Text.Length < MinLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToShort"); }
                    else if (_Text.Length > MaxLength) { enable = false; errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToLong"); }
                    else
                    {
                        // Empty names skip the uniqueness check, so any number of ports may be
                        // left unnamed.
                        if (TextInput != string.Empty)
                        {
                            foreach (var passiveportds in _AllPassivePorts)
                            {
                                // The port's own entry is skipped by index. For example, port 3
                                // keeping its name "X" stays valid, while typing "Y" when port 5
                                // is already named "Y" disables OK.
                                if (passiveportds.Name == TextInput && passiveportds.Index != _Port.Index)
                                {
                                    enable = false;
                                    errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Error_Double");
                                    break;
                                }
                            }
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

        #endregion Properties

        #region methoden

        public override void Click_OK(object sender, RoutedEventArgs e)
        {
            _Project.Log.Add(this, "Passive Port index: " + _Port.Index + " name changed to: " + TextInput, LoggingLevel.USER_ACTIONS);
            // The name is set on the port object first, and the port is then passed to Update to
            // persist it.
            _Port.Name = TextInput;
            ((IProjectCore)_Project).Update(_Port);
        }

        #endregion Methoden
    }
}
