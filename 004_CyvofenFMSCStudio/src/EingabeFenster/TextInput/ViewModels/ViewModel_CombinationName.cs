/*
 * Renames a combination project and checks the new name as it is typed. The TextInput override
 * keeps its own backing field. It validates the length, uniqueness among the main project's
 * combinations and difference from the main project's name, and publishes the result through
 * Enable and Error. Click_OK then renames the combination and carries the name over to the
 * matching passive combinations and their ports in the main project. _MainProject must be set
 * before TextInput is first assigned, since the setter reads its combinations.
 */
using System;
using System.Windows;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.Generic;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    public class ViewModel_CombinationName : ViewModel_TextInput_Base
    {
        private readonly ICombinationCore _Project;
        private readonly IMainProject _MainProject;
        private string _Text;

        public ViewModel_CombinationName(IMainProject mainProject, ICombinationCore combinationProject)
        {
            _Project = combinationProject;
            _MainProject = mainProject;

            // Set the Max and min length
            MaxLength = Convert.ToInt32(255);
            MinLength = Convert.ToInt32(1);

            // Set the Name (shown in the textbox)
            if (_Project != null)
            {
                // With no combination given, the box starts empty, which fails the 1-character
                // minimum.
                TextInput = _Project.Name;
            }
            else
            {
                TextInput = "";
            }

            TextTitle = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Title");
            TextHeader = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Header");
            TextLabel = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Label");
        }

        public sealed override string TextInput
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

                    // A length outside 1..255 disables OK, and only names within range reach the
                    // name checks below.
                    if (_Text.Length < MinLength || _Text.Length > MaxLength)
                    {
                        enable = false;
                        errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_Errors_ToShort");
                    }
                    else
                    {
                        // Checkt ab ob Name vorhanden ist bzw. exisetiert
                        foreach (ICombinationCore combination in _MainProject.CombinationProjects)
                        {
                            // The comparison is exact and case-sensitive, so "Abc" and "abc" count
                            // as different names.
                            if (combination.Name == TextInput)
                            {
                                enable = false;
                                errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Error_Double");
                                break;
                            }
                        }

                        // Prüft, ob Haupt-Projekt names identisch ist
                        if (_MainProject.Name == TextInput)
                        {
                            // This runs after the loop, so a clash with the main project's name
                            // replaces a duplicate-combination message.
                            enable = false;
                            errortext = Messages.Global.Get("Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Error_DoubleProject");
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
            // Without a combination nothing is renamed, although the window still closes with a
            // true result.
            if (_Project != null)
            {
                // Namen vom Projekt
                string CurrentName = _Project.Name;
                // Namen der PassiveCombination
                List<Core.Interfaces.IPassiveCombination> PassiveCombination = _MainProject.Get.PassiveCombination.ByName(_Project.Name);

                Log.Global.Add(this, "Rename combination: " + CurrentName + " to: " + TextInput, Core.Logging.LoggingLevel.USER_ACTIONS);
                _Project.Name = TextInput;

                // Wenn PasiveCombinationNamen vorhanden ist
                if (PassiveCombination.Count != 0)
                {
                    // Ports are saved once per passive combination, and the combinations
                    // themselves are saved together after the loop.
                    foreach (Core.Interfaces.IPassiveCombination pscomb in PassiveCombination)
                    {
                        // Each passive combination takes the new name. Its ports are found through
                        // their "PassiveCombinations" binding to the combination's index.
                        pscomb.Name = _Project.Name;
                        List<Core.Interfaces.iPassivePort> portlist = _MainProject.Get.PassivePort.ByBinding("PassiveCombinations", pscomb.Index);
                        foreach (Core.Interfaces.iPassivePort ppt in portlist)
                        {
                            // Only ports that still carry the old name, or no name at all, follow
                            // the rename. For example, renaming "A" to "B" turns ports named "A"
                            // and "" into "B" but leaves a port named "X" unchanged.
                            if (ppt.Name == CurrentName || ppt.Name == string.Empty)
                            {
                                ppt.Name = _Project.Name;
                            }
                        }
                        // Change Database | PassiveCombination & PassivePort
                        _MainProject.Update(portlist.ToArray());
                    }
                    // Change Database | Change Combination
                    _MainProject.Update(PassiveCombination.ToArray());
                }
            }
        }
    }
}
