/*
 * Gathers the string keys and numeric limits the program refers to by name. These cover resource
 * keys for interface texts, info, warning and build error messages, settings names, help topics,
 * and layout, image, color, size and category IDs, plus a few length limits. Everything sits in
 * nested structs inside kID as public constants, so callers reach a value through a path such as
 * kID.kGUI_TEXTE.Button.OK. There is no state, no method and no required call order. Two regular
 * expression strings describe key shapes, and suffix constants in kMessage.Extensions can be
 * appended to a base key.
 */
namespace Cyvofen.Fmsc
{
    using System;


    /// <summary>
    /// Holds only constants in nested structs and is never instantiated, so the structs act as
    /// namespaces. Every const here is copied into each assembly that uses it at compile time.
    /// Changing a value therefore needs those assemblies rebuilt as well, or they keep the old
    /// string. CyvofenIdRegex needs the literal prefix "Cyvofen_Id_", then any run of letters,
    /// digits, '-', '.', '_' or '+', and a final letter or digit. For example "Cyvofen_Id_Dev_0"
    /// matches, and so does the shortest form "Cyvofen_Id_X". A key that ends in '_' does not.
    /// </summary>
    public struct kID
    {
        #region identifier description
        /*
         * Idenditfier
         * Cyvofen_Id_<CategoryName>_<BlocksOfCategoryName>_<sId>
         *                  (_<KeyName>_<Value, zB. !List>_<sId>)
         *                              alle einfach unterscheidbar mit einer anderen prefix, 
         *                              die länge ist nicht limietriert, ausser dem Filesystem      
         */
        #endregion

        public const string CyvofenIdRegex = "^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)";

        #region recources
        /// <summary>
        /// Resource keys for texts in the user interface, grouped by the window or control that
        /// shows them. Most values start with "Cyvofen_Id_Gui_", but some do not (for example the
        /// ContextMenu_* keys and the DeviceErrors prefix).
        /// </summary>
        public struct kGUI_TEXTE
        {
            // Main Window
            public const string MainWindow_ToolStrip_DeviceSelect = "Cyvofen_Id_Gui_MainWindow_ToolStrip_DeviceSelect";

            // ContextMenus
            /// <summary>Öffnet die Hilfe für das entsprechende Layout</summary>
            public const string ContextMenu_OpenHelp = "Cyvofen_Id_ContextMenu_OpenHelp";
            /// <summary>Öffnet die Eingabemaske zum ändern einer Kominationsbezeichnung</summary>
            public const string ContextMenu_ChangeCombinationName = "Cyvofen_Id_ContextMenu_ChangeCombinationName";
            /// <summary>Öffnet die Eingabemaske zum ändern der User defined Portnamen</summary>
            public const string ContextMenu_ChangePortUserName = "Cyvofen_Id_ContextMenu_ChangePortUserName";

            /// <summary>
            /// The ActiveView context menu keys use the prefix
            /// "Cyvofen_Id_Gui_ActiveView_ContextMenu_". The three ContextMenu_* keys above skip
            /// the Gui and ActiveView segments. The text after the prefix is the member name with
            /// "ContextMenu_ActiveView_" removed, so AppModuleConfiguration here maps to
            /// "...ContextMenu_AppModuleConfiguration".
            /// </summary>
            public const string ContextMenu_ActiveView_AppModuleConfiguration = "Cyvofen_Id_Gui_ActiveView_ContextMenu_AppModuleConfiguration";
            public const string ContextMenu_ActiveView_CreateCombination = "Cyvofen_Id_Gui_ActiveView_ContextMenu_CreateCombination";
            public const string ContextMenu_ActiveView_SetCombinationTexts = "Cyvofen_Id_Gui_ActiveView_ContextMenu_SetCombinationTexts";
            public const string ContextMenu_ActiveView_CreateBindedText = "Cyvofen_Id_Gui_ActiveView_ContextMenu_CreateBindedText";
            public const string ContextMenu_ActiveView_EditBindedText = "Cyvofen_Id_Gui_ActiveView_ContextMenu_EditBindedText";
            public const string ContextMenu_ActiveView_CreateFreeText = "Cyvofen_Id_Gui_ActiveView_ContextMenu_CreateFreeText";
            public const string ContextMenu_ActiveView_ToggleSizeFreeText = "Cyvofen_Id_Gui_ActiveView_ContextMenu_ToggleSizeFreeText";
            public const string ContextMenu_ActiveView_EditText = "Cyvofen_Id_Gui_ActiveView_ContextMenu_EditText";
            /// <summary>
            /// From here through MerkerMirror, each value inserts an '_' that the member name
            /// lacks. HighlightNet becomes "Highlight_Net", InvertConnector becomes
            /// "Invert_Connector" and MerkerMirror becomes "Merker_Mirror". A text search of the
            /// resources for the member name without that underscore will not find these values.
            /// </summary>
            public const string ContextMenu_ActiveView_HighlightNet = "Cyvofen_Id_Gui_ActiveView_ContextMenu_Highlight_Net";
            /// <summary>
            /// HighlightSubNet, HighlightNet and HighlightTexts all continue after
            /// "ContextMenu_Highlight_". A starts-with test on
            /// "Cyvofen_Id_Gui_ActiveView_ContextMenu_Highlight_" therefore returns all three.
            /// </summary>
            public const string ContextMenu_ActiveView_HighlightSubNet = "Cyvofen_Id_Gui_ActiveView_ContextMenu_Highlight_SubNet";
            public const string ContextMenu_ActiveView_HighlightTexts = "Cyvofen_Id_Gui_ActiveView_ContextMenu_Highlight_Texts";
            public const string ContextMenu_ActiveView_InvertConnector = "Cyvofen_Id_Gui_ActiveView_ContextMenu_Invert_Connector";
            public const string ContextMenu_ActiveView_MerkerMirror = "Cyvofen_Id_Gui_ActiveView_ContextMenu_Merker_Mirror";
            /// <summary>
            /// AppModuleHelp ends the ActiveView group. It is a separate key from
            /// ContextMenu_OpenHelp, whose value lacks the Gui and ActiveView segments.
            /// </summary>
            public const string ContextMenu_ActiveView_AppModuleHelp = "Cyvofen_Id_Gui_ActiveView_ContextMenu_AppModuleHelp";

            // ProjectNameInputBox
            public const string ProjectNameError = "Cyvofen_Id_Gui_ProjectNameInputBox_NameError";
            /// <summary>
            /// The caption value drops the "NameError" segment that ProjectNameError's value
            /// carries. The two values share only the "Cyvofen_Id_Gui_ProjectNameInputBox_" prefix.
            /// </summary>
            public const string ProjectNameError_Caption = "Cyvofen_Id_Gui_ProjectNameInputBox_Caption";
            /// <summary>
            /// ProjectNameInstruction and CombinationNameInstruction both sit under
            /// ProjectNameInputBox in their values. They differ only in the last segment,
            /// ProjectInstruction versus CombinationInstruction.
            /// </summary>
            public const string ProjectNameInstruction = "Cyvofen_Id_Gui_ProjectNameInputBox_ProjectInstruction";
            public const string CombinationNameInstruction = "Cyvofen_Id_Gui_ProjectNameInputBox_CombinationInstruction";

            // AvaliableObjectSelectionElement
            public const string AvailableObjectSelectionElement_ContextMenu_Delete = "Cyvofen_Id_AvailableObjectSelectionElement_ContextMenu_DeleteCombination";


            // Builder
            public const string Builder_Message_ErrorModuleAdded = "Cyvofen_Id_Gui_Builder_ErrorModuleAdded";
            /// <summary>
            /// The three ...ModuleAdded keys share the "Cyvofen_Id_Gui_Builder_" prefix with the
            /// two Head keys below. None of these values contains the "Message_" segment that every
            /// member name here carries.
            /// </summary>
            public const string Builder_Message_ProjektNameModuleAdded = "Cyvofen_Id_Gui_Builder_ProjektNameModuleAdded";
            public const string Builder_Message_PasswortschutzModuleAdded = "Cyvofen_Id_Gui_Builder_PasswortschutzModuleAdded";
            /// <summary>
            /// Head_BuildFinished and Head_BuildError differ only in their last word. Their values
            /// keep the "Head_" segment but, like the ...ModuleAdded keys, have no "Message".
            /// </summary>
            public const string Builder_Message_Head_BuildFinished = "Cyvofen_Id_Gui_Builder_Head_BuildFinished";
            public const string Builder_Message_Head_BuildError = "Cyvofen_Id_Gui_Builder_Head_BuildError";


            // Workspace
            public const string Unit_mm_s = "Cyvofen_Id_Gui_Workspace_Unit_mm_s";
            /// <summary>
            /// Each unit key is "Cyvofen_Id_Gui_Workspace_Unit_" followed by the member name's text
            /// after "Unit_". Because "...Unit_mm" is a prefix of "...Unit_mm_s", a starts-with
            /// test for Unit_mm also matches Unit_mm_s, while an equality test does not.
            /// </summary>
            public const string Unit_mm = "Cyvofen_Id_Gui_Workspace_Unit_mm";
            public const string Unit_pulses = "Cyvofen_Id_Gui_Workspace_Unit_pulses";
            public const string Unit_edges = "Cyvofen_Id_Gui_Workspace_Unit_edges";
            /// <summary>
            /// Five unit keys in all: mm_s, mm, pulses, edges and rpm. Each keeps the lowercase
            /// spelling of its member name in the value.
            /// </summary>
            public const string Unit_rpm = "Cyvofen_Id_Gui_Workspace_Unit_rpm";

            #region Text-Eingaben

            /// <summary>
            /// TextInput groups the keys and limits for the text input dialogs. Shared keys sit at
            /// the top, one nested struct per dialog sits under ViewModels, and generic error keys
            /// sit under Errors. The int constants in the Length structs are compiled into callers
            /// just like the strings.
            /// </summary>
            public struct TextInput
            {
                // Allgemeine Ressourcen
                public const string AllowedLength = "Cyvofen_Id_Gui_TextInput_AllowedLength";
                public const string AllowedLength_Min = "Cyvofen_Id_Gui_TextInput_AllowedLength";

                // Resourcen für die Eingabemasken
                public struct ViewModels
                {
                    /// <summary>
                    /// DeviceHistory is nested under TextInput.ViewModels, but its values start
                    /// with "Cyvofen_Id_Gui_DeviceHistory_ViewModels_" and never contain
                    /// "TextInput". The nesting path and the key text therefore differ.
                    /// </summary>
                    public struct DeviceHistory
                    {
                        /// <summary>
                        /// Description's value is a prefix of Description_No_History's value, which
                        /// only appends "_No_History". This matters to any starts-with lookup over
                        /// these keys.
                        /// </summary>
                        public const string Title = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_Title";
                        public const string Description = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description";
                        public const string Description_No_History = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description_No_History";
                        public const string ProjectName = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_ProjectName";
                        public const string DateTime = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_DateTime";
                        public const string Hash = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_Hash";
                        /// <summary>
                        /// These three members are static fields, not constants. Callers read them
                        /// from this assembly at run time instead of copying the text in at compile
                        /// time. They also cannot be used where C# requires a constant, such as a
                        /// case label, an attribute argument or an optional parameter default.
                        /// </summary>
                        public static string Message_CannotOpenFileMsg = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_CannotOpenFileMsg";
                        /// <summary>
                        /// DeviceHistory and ProjectFolder both declare Message_CannotOpenFileMsg
                        /// and Message_CannotOpenFileHead with different values. Only the struct
                        /// named in the qualified reference decides which resource a caller gets.
                        /// </summary>
                        public static string Message_CannotOpenFileHead = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_CannotOpenFileHead";
                        public static string Message_CannotWriteFileMsg = "Cyvofen_Id_Gui_DeviceHistory_ViewModels_CannotWriteFileMsg";
                    }
                    /// <summary>
                    /// BoundText keeps its title, header and label under
                    /// "Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_". It comes with a Length
                    /// struct of int limits for the entered text.
                    /// </summary>
                    public struct BoundText
                    {
                        public const string Title = "Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Title";
                        public const string Header = "Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Header";
                        public const string Label = "Cyvofen_Id_Gui_TextInput_ViewModels_BoundText_Label";

                        /// <summary>
                        /// Three length limits. Min 1 rules out an empty text, Max 25 is the
                        /// general ceiling and MaxForActivePort 300 is a much higher one. For
                        /// example, a text of length 26 is above Max but well inside
                        /// MaxForActivePort, so which ceiling a caller compares against decides
                        /// whether it passes.
                        /// </summary>
                        public struct Length
                        {
                            public const int Min = 1;
                            /// <summary>
                            /// MaxForActivePort and FreeText.Length.Max are both 300 but are
                            /// separate constants. Changing one does not change the other.
                            /// </summary>
                            public const int MaxForActivePort = 300;
                            public const int Max = 25;
                        }
                    }

                    /// <summary>
                    /// Like DeviceHistory, these values use
                    /// "Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_" without a TextInput segment.
                    /// LabelNoFree's value only appends "NoFree" to Label's, so Label's value is
                    /// its prefix.
                    /// </summary>
                    public struct ChangeDeviceNumber
                    {
                        public const string Title = "Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Title";
                        public const string Label = "Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_Label";
                        public const string LabelNoFree = "Cyvofen_Id_Gui_ChangeDeviceNumber_ViewModels_LabelNoFree";
                    }
                    /// <summary>
                    /// CombinationName follows the same Title, Header, Label trio as BoundText and
                    /// FreeText. Its values sit under
                    /// "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_".
                    /// </summary>
                    public struct CombinationName
                    {
                        public const string Title = "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Title";
                        public const string Header = "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Header";
                        public const string Label = "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Label";

                        /// <summary>
                        /// The struct holds two duplicate-name error keys. Double's value is a
                        /// prefix of DoubleProject's, since the latter only appends "Project".
                        /// </summary>
                        public struct Error
                        {
                            public const string Double = "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Error_Double";
                            public const string DoubleProject = "Cyvofen_Id_Gui_TextInput_ViewModels_CombinationName_Error_DoubleProject";
                        }

                    }
                    /// <summary>
                    /// FreeText repeats the Title, Header, Label trio under its own
                    /// "..._ViewModels_FreeText_" prefix and adds a Length struct.
                    /// </summary>
                    public struct FreeText
                    {
                        public const string Title = "Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Title";
                        public const string Header = "Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Header";
                        public const string Label = "Cyvofen_Id_Gui_TextInput_ViewModels_FreeText_Label";

                        /// <summary>
                        /// The range is Min 1 to Max 300. A zero-length text is below Min, and a
                        /// text of length exactly 300 sits at Max.
                        /// </summary>
                        public struct Length
                        {
                            public const int Min = 1;
                            public const int Max = 300;
                        }
                    }
                    /// <summary>
                    /// PortName pairs its texts with an Error struct of one duplicate-name key and
                    /// a Length struct.
                    /// </summary>
                    public struct PortName
                    {
                        public const string Title = "Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Title";
                        public const string Header = "Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Header";
                        public const string Label = "Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Label";

                        public struct Error
                        {
                            public const string Double = "Cyvofen_Id_Gui_TextInput_ViewModels_PortName_Error_Double";
                        }

                        /// <summary>
                        /// This is the only Length struct here with Min 0, so an empty port name
                        /// lies inside its range, while BoundText and FreeText both start at 1. Max
                        /// 25 equals BoundText.Length.Max and kMaxLength.ProjectObjectName in value
                        /// only; each is a separate constant.
                        /// </summary>
                        public struct Length
                        {
                            public const int Min = 0;
                            public const int Max = 25;
                        }
                    }
                    /// <summary>
                    /// PrintPreview carries only a caption key. Like DeviceHistory and
                    /// ChangeDeviceNumber, its value skips the TextInput segment.
                    /// </summary>
                    public struct PrintPreview
                    {
                        public const string Caption = "Cyvofen_Id_Gui_PrintPreview_ViewModels_Caption";
                    }
                    /// <summary>
                    /// SimulatorName holds the Title, Header, Label trio and one duplicate-name
                    /// error key. All of these values sit under
                    /// "..._TextInput_ViewModels_SimulatorName_".
                    /// </summary>
                    public struct SimulatorName
                    {
                        public const string Title = "Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Title";
                        public const string Header = "Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Header";
                        public const string Label = "Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Label";

                        public struct Error
                        {
                            public const string Double = "Cyvofen_Id_Gui_TextInput_ViewModels_SimulatorName_Error_Double";
                        }
                    }
                }
                /// <summary>
                /// These are generic input error keys under "Cyvofen_Id_Gui_TextInput_Errors_",
                /// next to the per-dialog structs rather than inside one. The ToShort and ToLong
                /// spellings appear unchanged in both member names and values.
                /// </summary>
                public struct Errors
                {
                    public const string ToShort = "Cyvofen_Id_Gui_TextInput_Errors_ToShort";
                    public const string ToLong = "Cyvofen_Id_Gui_TextInput_Errors_ToLong";
                    public const string PortNameDoubleWithParameter = "Cyvofen_Id_Gui_TextInput_Errors_PortNameDoubleWithParameter";
                    public const string PortNameTooLongParameters = "Cyvofen_Id_Gui_TextInput_Errors_PortNameTooLongParameters";
                }
            }

            #endregion Text-Eingaben


            #region Button

            /// <summary>
            /// Each button key is "Cyvofen_Id_Gui_Button_" plus the member name. Commit and OK
            /// carry the same German summary yet have different values, Button_Commit and
            /// Button_OK, so they resolve to two separate resources.
            /// </summary>
            public struct Button
            {
                /// <summary>Ressourcenbezeichnung vom  Text auf der Add-Schaltfläche</summary>
                public const string Add = "Cyvofen_Id_Gui_Button_Add";

                /// <summary>Text auf der Abbruch-Schaltfläche</summary> 
                public const string Cancel = "Cyvofen_Id_Gui_Button_Cancel";

                /// <summary>Text auf der Schließen-Schaltfläche</summary>
                public const string Close = "Cyvofen_Id_Gui_Button_Close";

                /// <summary>Text auf der OK-Schaltfläche(ok,ohne Umlaut)</summary>
                public const string Commit = "Cyvofen_Id_Gui_Button_Commit";

                /// <summary>Text auf der OK-Schaltfläche(ok,ohne Umlaut)</summary>
                public const string OK = "Cyvofen_Id_Gui_Button_OK";

                /// <summary>Text auf der Export-Schaltfläche</summary>
                public const string Export = "Cyvofen_Id_Gui_Button_Export";

                /// <summary>Text auf der Drucken-Schaltfläche</summary>
                public const string Print = "Cyvofen_Id_Gui_Button_Print";
            }

            #endregion Button

            #region DeviceError

            /// <summary>
            /// Two values here do not repeat their member names. NoErrorModulFromDevice maps to
            /// "...NoErrorModuleFromDevice", and WaitingForDataFromDevice maps to
            /// "...WaitingForDeviceData". A search of the resource files by member name will miss
            /// them.
            /// </summary>
            public struct DeviceErrorModuleVM
            {
                public const string NoErrorModulFromDevice = "Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice";
                public const string WaitingForDataFromDevice = "Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData";
                public const string ErrorHistoryIsAvailable = "Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable";
                public const string NoErrorEntriesAvailable = "Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable";
                public const string BusErrorMessage = "Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage";
            }

            public struct DeviceErrors
            {
                /// <summary>
                /// This value ends in '_', so on its own it fails CyvofenIdRegex, whose last
                /// character must be a letter or digit. Only a value with something appended, such
                /// as "Cyvofen_Id_Messages_DeviceError_12", satisfies the pattern.
                /// </summary>
                public const string BaseIdDeviceErrors = "Cyvofen_Id_Messages_DeviceError_";
            }

            #endregion Error

            #region HelpManager

            /// <summary>
            /// All three keys sit under "Cyvofen_Id_Gui_HelpManager_". These are message texts,
            /// distinct from the HelpTopics names further down, which carry no Cyvofen_Id_ prefix.
            /// </summary>
            public struct HelpManager
            {
                public const string HelpMessageTitle = "Cyvofen_Id_Gui_HelpManager_HelpMessageTitle";
                public const string ChapterNotAvailable = "Cyvofen_Id_Gui_HelpManager_ChapterNotAvailable";
                public const string OpenChapterInFallback = "Cyvofen_Id_Gui_HelpManager_OpenChapterInFallback";
            }

            #endregion HelpManager

            #region PassiveDeviceView

            /// <summary>
            /// The struct holds a caption and text pair for the delete-device message box and two
            /// context menu keys. Each value is "Cyvofen_Id_Gui_PassiveDeviceViewControl_" plus the
            /// member name.
            /// </summary>
            public struct PassiveDeviceViewControl
            {
                public const string MessageBox_DeleteDevice_Caption = "Cyvofen_Id_Gui_PassiveDeviceViewControl_MessageBox_DeleteDevice_Caption";
                public const string MessageBox_DeleteDevice_Text = "Cyvofen_Id_Gui_PassiveDeviceViewControl_MessageBox_DeleteDevice_Text";
                public const string ContextMenu_DeviceConfig = "Cyvofen_Id_Gui_PassiveDeviceViewControl_ContextMenu_DeviceConfig";
                public const string ContextMenu_DeviceNrChange = "Cyvofen_Id_Gui_PassiveDeviceViewControl_ContextMenu_DeviceNrChange";
            }

            #endregion PassiveDeviceView

            #region ProductKey

            /// <summary>
            /// The struct holds one key, whose value is "Cyvofen_Id_Gui_ProductKeyGui_" plus the
            /// member name.
            /// </summary>
            public struct ProductKeyGui
            {
                public const string MessageKeyHashIncorrect = "Cyvofen_Id_Gui_ProductKeyGui_MessageKeyHashIncorrect";
            }

            #endregion ProductKey

            #region ProjectFolder

            /// <summary>
            /// Most ProjectFolder values drop the "Message_" segment that the member names carry,
            /// so Message_ExportFailed maps to "...ProjectFolder_ExportFailed". The two
            /// FlagErrorsFound keys are the exception: their values keep "Message_" and "Header_".
            /// </summary>
            public struct ProjectFolder
            {
                public const string Message_FileOpen_FileTypeDescription = "Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription";

                /// <summary>
                /// NameDoesNotMatch is a group of five keys: a message, a title and three button
                /// texts numbered 1 to 3. The "titel" spelling of the member is kept in the value
                /// too.
                /// </summary>
                public const string Message_NameDoesNotMatch_message = "Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_message";
                public const string Message_NameDoesNotMatch_titel = "Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_titel";
                public const string Message_NameDoesNotMatch_button1 = "Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button1";
                public const string Message_NameDoesNotMatch_button2 = "Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button2";
                public const string Message_NameDoesNotMatch_button3 = "Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button3";

                /// <summary>
                /// Both ...Head members map to values ending in "Header".
                /// Message_CannotOpenFileHead gives "...CannotOpenFileHeader", and
                /// Message_WrongFileFormatHead gives "...WrongFileFormatHeader".
                /// </summary>
                public const string Message_CannotOpenFileHead = "Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader";
                public const string Message_CannotOpenFileMsg = "Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileMsg";

                public const string Message_WrongFileFormatHead = "Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatHeader";
                public const string Message_WrongFileFormatMsg = "Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatMsg";

                public const string Message_ProjectToSaveMsg = "Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg";
                public const string Message_FolderContainsFileWithSameNameMsg = "Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg";
                public const string Message_FolderContainsFileWithSameNameHeader = "Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameHeader";

                public const string Message_ProjectVersionNotSupported = "Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported";

                public const string Message_ExportFailed = "Cyvofen_Id_Gui_ProjectFolder_ExportFailed";

                public const string Message_FlagErrorsFound = "Cyvofen_Id_Gui_ProjectFolder_Message_FlagErrorsFound";
                public const string Header_FlagErrorsFound = "Cyvofen_Id_Gui_ProjectFolder_Header_FlagErrorsFound";
            }

            #endregion ProjectFolder

            #region ProjectOverViewWindow

            /// <summary>
            /// The member names repeat "ProjectOverViewWindow" before Header. The values instead
            /// join the words, as "HeaderMainProject" and "HeaderProjectWithName".
            /// </summary>
            public struct ProjectOverViewWindow
            {
                public const string Header_ProjectOverViewWindow_MainProject = "Cyvofen_Id_Gui_ProjectOverViewWindow_HeaderMainProject";
                public const string Header_ProjectOverViewWindow_ProjectWithName = "Cyvofen_Id_Gui_ProjectOverViewWindow_HeaderProjectWithName";
            }

            #endregion ProjectOverViewWindow

            #region ProjectSelectionViews


            /// <summary>
            /// The struct holds two parallel groups of four keys, one for selecting a combination
            /// project and one for selecting a project. Each group has a message, a caption, a
            /// header and a button. The button values end in "Button_Export" and "Button_Select",
            /// not in the member names.
            /// </summary>
            public struct ProjectSelectionViews
            {
                // Combinationsimport
                public const string Message_SelectCombinationProject = "Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject";
                public const string Message_CaptionSelectCombinationProject = "Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject";
                public const string Message_HeaderSelectCombinationProject = "Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject";
                public const string Message_ButtonExportCombinationProject = "Cyvofen_Id_Gui_ProjectSelectionViews_Button_Export";

                // Projekt auswählen
                public const string Message_SelectProject = "Cyvofen_Id_Gui_ProjectSelectionViews_SelectProject";
                public const string Message_CaptionSelectProject = "Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectProject";
                public const string Message_HeaderSelectProject = "Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectProject";
                public const string Message_ButtonSelectProject = "Cyvofen_Id_Gui_ProjectSelectionViews_Button_Select";

            }

            #endregion ProjectSelectionViews

            #region TransferTool

            /// <summary>
            /// These keys are transfer tool status texts: eight *_Start keys, two success keys, End
            /// and Abort, and a set of Abort_* reasons. End and Abort have a "State_" segment in
            /// their values that the member names lack.
            /// </summary>
            public struct TransferTool
            {
                public const string DeviceVersion_Start = "Cyvofen_Id_Gui_TransferTool_DeviceVersion_Start";
                public const string DeviceHistory_Start = "Cyvofen_Id_Gui_TransferTool_DeviceHistory_Start";
                public const string ErrorHistory_Start = "Cyvofen_Id_Gui_TransferTool_ErrorHistory_Start";
                public const string OpenFromDevice_Start = "Cyvofen_Id_Gui_TransferTool_OpenFromDevice_Start";
                public const string SaveToDevice_Start = "Cyvofen_Id_Gui_TransferTool_SaveToDevice_Start";
                public const string ClearDevice_Start = "Cyvofen_Id_Gui_TransferTool_ClearDevice_Start";
                public const string ChangeLanguage_Start = "Cyvofen_Id_Gui_TransferTool_ChangeLanguage_Start";
                public const string ChangeProductKey_Start = "Cyvofen_Id_Gui_TransferTool_ChangeProductKey_Start";
                public const string ConDev_Changed = "Cyvofen_Id_Gui_TransferTool_ConDev_Changed";
                /// <summary>
                /// Save_Succeeded and SaveToDevice_Succeeded differ only by "ToDevice". Neither
                /// value is a prefix of the other, because "_Succeeded" follows "Save" directly in
                /// the first.
                /// </summary>
                public const string Save_Succeeded = "Cyvofen_Id_Gui_TransferTool_Save_Succeeded";
                public const string SaveToDevice_Succeeded = "Cyvofen_Id_Gui_TransferTool_SaveToDevice_Succeeded";
                public const string End = "Cyvofen_Id_Gui_TransferTool_State_End";
                public const string Abort = "Cyvofen_Id_Gui_TransferTool_State_Abort";
                public const string New_Language = "Cyvofen_Id_Gui_TransferTool_New_Language";
                /// <summary>
                /// The Abort_* values spell out what several member names shorten.
                /// Abort_NoDeviceSelected gives "...Abort_No_Device_Selected", and
                /// Abort_PrjTransfer_By_User gives "...Abort_Project_Transfer_By_User".
                /// </summary>
                public const string Abort_NoDeviceSelected = "Cyvofen_Id_Gui_TransferTool_Abort_No_Device_Selected";
                public const string Abort_NoFileSelected = "Cyvofen_Id_Gui_TransferTool_Abort_No_File_Selected";
                public const string Abort_NoValidBuild = "Cyvofen_Id_Gui_TransferTool_Abort_No_Valid_Build";
                public const string Abort_StopDevCancelled = "Cyvofen_Id_Gui_TransferTool_Abort_Stop_Device_Cancelled";
                public const string Abort_PrjTransfer_By_User = "Cyvofen_Id_Gui_TransferTool_Abort_Project_Transfer_By_User";
                public const string Abort_Wrong_Project_Password = "Cyvofen_Id_Gui_TransferTool_Abort_Wrong_Project_Password";
                public const string Abort_Missing_Project_Version = "Cyvofen_Id_Gui_TransferTool_Abort_Missing_Project_Version";
                public const string Abort_Project_Internal_Usage = "Cyvofen_Id_Gui_TransferTool_Abort_Project_Internal_Usage";
                public const string Abort_Error_During_Loading = "Cyvofen_Id_Gui_TransferTool_Abort_Error_During_Loading";
                public const string Abort_Exception = "Cyvofen_Id_Gui_TransferTool_Abort_Exception";
                public const string Abort_Exception_File_Access = "Cyvofen_Id_Gui_TransferTool_Abort_Exception_File_Access";
            }

            #endregion TransferTool

            #region UsbDeviceSelection

            /// <summary>
            /// The struct name USB_Device does not appear in the values, which use the segment
            /// "UsbDeviceSelection" instead.
            /// </summary>
            public struct USB_Device
            {
                public const string LabelProject = "Cyvofen_Id_Gui_UsbDeviceSelection_LabelProject";
                public const string LabelUnknownDevice = "Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice";
            }

            #endregion UsbDeviceSelection
        }

        public struct AppSettingsReaderKeys
        {
            /// <summary>
            /// A plain settings name without the Cyvofen_Id_ prefix, so CyvofenIdRegex does not
            /// apply to it.
            /// </summary>
            public const string MaxCombinationPinsCountPerSide = "MaxCombinationPinsCountPerSide";
        }

        /// <summary>
        /// The top-level constants here are general application settings names. USB and Workspace
        /// settings names are grouped in the two nested structs.
        /// </summary>
        public struct ApplicationConfigSettingsKeys
        {
            /// <summary>
            /// Settings names in this struct are plain words without the Cyvofen_Id_ prefix.
            /// </summary>
            public const string Language = "Language";
            /// <summary>
            /// FallbackLanguage holds the two-letter code "en", not a name equal to its member name
            /// as its neighbours do.
            /// </summary>
            public const string FallbackLanguage = "en";
            public const string ProductKey = "ProductKey";

            /// <summary>
            /// The five recent-file names differ only in their final digit. "RecentFile" + n for n
            /// from 1 to 5 yields these exact strings; for example n = 3 gives "RecentFile3". n = 0
            /// or n = 6 yields a name not declared here.
            /// </summary>
            public const string RecentFile1 = "RecentFile1";
            public const string RecentFile2 = "RecentFile2";
            public const string RecentFile3 = "RecentFile3";
            public const string RecentFile4 = "RecentFile4";
            public const string RecentFile5 = "RecentFile5";

            /// <summary>
            /// The value equals the member name, like Language and ProductKey.
            /// </summary>
            public const string IsInvertBoolSinkEnabled = "IsInvertBoolSinkEnabled";

            /// <summary>
            /// These USB timing and retry settings names all start with "USB_", but the values do
            /// not follow the member names exactly. UsbTimeOut_ReadCortexUid maps to
            /// "...ReadCortexUniqueId", several values insert "Commands_" or "Commands_Cortex_",
            /// and UsbTimeOut_writeBulkCommand keeps its lowercase "write".
            /// </summary>
            public struct UsbSettings
            {
                public const string UsbTimeOut_ReadCortexUid = "USB_Timeout_Commands_ReadCortexUniqueId";
                public const string UsbTimeOut_BootLoaderCommunication = "USB_Timeout_BootloaderCommunication";
                public const string UsbTimeOut_FirmwareCommunication = "USB_Timeout_FirmwareCommunication";
                public const string UsbTimeOut_DisplayCommand = "USB_Timeout_DisplayCommand";
                public const string UsbTimeOut_SetJumpInPoint = "USB_Timeout_Commands_Cortex_SetJumpInPoint";
                public const string UsbTimeOut_EraseAll = "USB_Timeout_Commands_Cortex_EraseAll";
                public const string UsbTimeOut_EraseUserArea = "USB_Timeout_Commands_Cortex_EraseUserArea";
                public const string UsbTimeOut_ReadFlashProtectStatus = "USB_Timeout_Commands_ReadFlashProtectStatus";
                public const string UsbTimeOut_ReadModule = "USB_Timeout_Commands_ReadModule";
                /// <summary>
                /// Two retry names sit among the timeouts. This one follows the "USB_Retries_"
                /// form.
                /// </summary>
                public const string UsbRetries_ReadModule = "USB_Retries_ReadModule";
                public const string UsbTimeOut_Write = "USB_Timeout_Commands_Write";
                public const string UsbTimeOut_UploadEnd = "USB_Timeout_Commands_Cortex_UploadEnd";
                public const string UsbTimeOut_GetUniqueId = "USB_Timeout_GetUniqueId";
                public const string UsbTimeOut_GetBinaryData = "USB_Timeout_GetBinaryData";
                public const string UsbTimeOut_writeBulkCommand = "USB_Timeout_writeBulkCommand";
                public const string UsbTimeOut_GetDeviceInfoStream = "USB_Timeout_GetDeviceInfoStream";
                public const string UsbTimeOut_GetDeviceInfoStreamWithErrorModul = "USB_Timeout_GetDeviceInfoStreamWithErrorModul";
                /// <summary>
                /// This retry name breaks the "USB_Retries_" form. Its value is
                /// "USB_DeviceInfoStream_MaxCommunicationRetries", with "Retries" only at the end.
                /// </summary>
                public const string UsbRetries_GetDeviceInfoStream = "USB_DeviceInfoStream_MaxCommunicationRetries";
                public const string UsbTimeOut_DeviceInfoStreamCompleted = "USB_Timeout_DeviceInfoStreamCompleted";
                public const string UsbTimeOut_LiveDebugStreamCompleted = "USB_Timeout_LiveDebugStreamCompleted";
            }

            /// <summary>
            /// Each Workspace settings name is "Workspace_" plus the member name. The page size
            /// names form Height and Width pairs, one for each mix of Landscape or Portrait with
            /// Small or Big, plus a current pair.
            /// </summary>
            public struct Workspace
            {
                public const string AutoScrollMargin = "Workspace_AutoScrollMargin";
                public const string AutoScrollSpeed = "Workspace_AutoScrollSpeed";
                public const string PageHeightCurrent = "Workspace_PageHeightCurrent";
                public const string PageWidthCurrent = "Workspace_PageWidthCurrent";
                public const string LandscapeSmallHeight = "Workspace_LandscapeSmallHeight";
                public const string LandscapeSmallWidth = "Workspace_LandscapeSmallWidth";
                public const string LandscapeBigHeight = "Workspace_LandscapeBigHeight";
                public const string LandscapeBigWidth = "Workspace_LandscapeBigWidth";
                public const string PortraitSmallHeight = "Workspace_PortraitSmallHeight";
                public const string PortraitSmallWidth = "Workspace_PortraitSmallWidth";
                public const string PortraitBigHeight = "Workspace_PortraitBigHeight";
                public const string PortraitBigWidth = "Workspace_PortraitBigWidth";
                /// <summary>
                /// PrintHeaderHeight has no width partner, unlike the page size names above it.
                /// </summary>
                public const string PrintHeaderHeight = "Workspace_PrintHeaderHeight";
            }


        }

        /// <summary>
        /// The struct holds one key under "Cyvofen_Id_SplashScreen_".
        /// </summary>
        public struct SplashScreenMessages
        {
            public const string InitializeAccessManagement = "Cyvofen_Id_SplashScreen_InitializeAccessManagement";
        }
        #endregion

        public struct HelpTopics
        {
            /// <summary>
            /// Help topic names without the Cyvofen_Id_ prefix. Some differ from their member
            /// names, for example ProductKey maps to "Productkey" and SetPassword maps to
            /// "ProjectPasswords".
            /// </summary>
            public const string DeviceErrors = "UsbDeviceErrors";
            /// <summary>
            /// DeviceErrors, DeviceHistory and DeviceVersion gain a "Usb" prefix in their values.
            /// ExportCombinations reverses its words to "CombinationsExport". PrintProject,
            /// Simulator, TransferTool and VerifyProject equal their member names.
            /// </summary>
            public const string DeviceHistory = "UsbDeviceHistory";
            public const string DeviceVersion = "UsbDeviceVersion";
            public const string ProductKey = "Productkey";
            public const string SetPassword = "ProjectPasswords";
            public const string ExportCombinations = "CombinationsExport";
            public const string PrintProject = "PrintProject";
            public const string Simulator = "Simulator";
            public const string TransferTool = "TransferTool";
            public const string VerifyProject = "VerifyProject";
        }

        #region info messages

        /// <summary>
        /// Most InfoMessages keys start with "Cyvofen_Id_Info_". The overlay, backup and
        /// missing-data keys use other prefixes, as noted below.
        /// </summary>
        public struct InfoMessages
        {
            /// <summary>
            /// GeneralCaption here and WarningMessages.GeneralCaption share a member name but hold
            /// different values, "Cyvofen_Id_Info_Caption" and "Cyvofen_Id_Warning_Caption".
            /// </summary>
            public const string GeneralCaption = "Cyvofen_Id_Info_Caption";

            /// <summary>
            /// The three footer keys differ only in their last word: Memory, Timer and Debug.
            /// </summary>
            public const string GeneralFooterMemory = "Cyvofen_Id_Info_FooterMemory";
            public const string GeneralFooterTimer = "Cyvofen_Id_Info_FooterTimer";
            public const string GeneralFooterDebug = "Cyvofen_Id_Info_FooterDebug";

            /// <summary>
            /// Two header and text pairs cover loading an older project, one for an old project
            /// version and one for an old studio version.
            /// </summary>
            public const string OldVersionOfProjectLoaded_Header = "Cyvofen_Id_Info_OldVersionOfProjectLoaded_Header";
            public const string OldVersionOfProjectLoaded_Text = "Cyvofen_Id_Info_OldVersionOfProjectLoaded_Text";

            public const string OldStudioVersionProjectLoaded_Header = "Cyvofen_Id_Info_OldStudioVersionProjectLoaded_Header";
            public const string OldStudioVersionProjectLoaded_Text = "Cyvofen_Id_Info_OldStudioVersionProjectLoaded_Text";

            /// <summary>
            /// The four Overlay_* values leave the Info prefix. DemoUse sits under
            /// "Cyvofen_Id_Gui_Workspace_Overlay_", and the other three sit under
            /// "Cyvofen_Id_Gui_MainWindow_OverlayMsg_".
            /// </summary>
            public const string Overlay_DemoUse = "Cyvofen_Id_Gui_Workspace_Overlay_DemoUse";
            public const string Overlay_OpeningFile = "Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile";
            public const string Overlay_PrintProject = "Cyvofen_Id_Gui_MainWindow_OverlayMsg_PrintProject";
            public const string Overlay_SavingFile = "Cyvofen_Id_Gui_MainWindow_OverlayMsg_SavingFile";

            /// <summary>
            /// The backup pair uses "Cyvofen_Id_Gui_Message_" and repeats "ProjectBackupFilesFound"
            /// before "_Message" and "_Header".
            /// </summary>
            public const string ProjectBackupFilesFound_Message = "Cyvofen_Id_Gui_Message_ProjectBackupFilesFound_Message";
            public const string ProjectBackupFilesFound_Header = "Cyvofen_Id_Gui_Message_ProjectBackupFilesFound_Header";

            /// <summary>
            /// This pair has no Info or Gui segment; the values continue straight after
            /// "Cyvofen_Id_".
            /// </summary>
            public const string ProjectContainsMissingData_Message = "Cyvofen_Id_ProjectContainsMissingData_Message";
            public const string ProjectContainsMissingData_Header = "Cyvofen_Id_ProjectContainsMissingData_Header";
            
            /// <summary>
            /// Keys for messages about connections that are not allowed. The values all start with
            /// "Cyvofen_Id_Info_Connections_".
            /// </summary>
            public struct Connections
            {
                /// <summary>
                /// Dunno's value ends in "NotAllowed", and it is the only value in this struct that
                /// does not repeat its member name. The others append the member name unchanged,
                /// including the "BLVTProgNotAlowed" spelling.
                /// </summary>
                public const string Dunno = "Cyvofen_Id_Info_Connections_NotAllowed";
                public const string RequiresBLVTProg = "Cyvofen_Id_Info_Connections_RequiresBLVTProg";
                public const string BLVTProgNotAlowed = "Cyvofen_Id_Info_Connections_BLVTProgNotAlowed";
                public const string RequiresBLVTReadback = "Cyvofen_Id_Info_Connections_RequiresBLVTReadback";
                public const string BLVTReadbackNotAllowed = "Cyvofen_Id_Info_Connections_BLVTReadbackNotAllowed";
                public const string RequiresHardware = "Cyvofen_Id_Info_Connections_RequiresHardware";
                public const string RequiresPair = "Cyvofen_Id_Info_Connections_RequiresPair";
                public const string TwoFlags = "Cyvofen_Id_Info_Connections_TwoFlags";
                public const string TwoSources = "Cyvofen_Id_Info_Connections_TwoSources";
                public const string DifferentDataType = "Cyvofen_Id_Info_Connections_DifferentDataType";
                public const string TwoCombinationConnectors = "Cyvofen_Id_Info_Connections_TwoCombinationConnectors";
                public const string NoMemory = "Cyvofen_Id_Info_Connections_NoMemory";
            }
        }

        #endregion

        #region warning messages

        /// <summary>
        /// Warning keys start with "Cyvofen_Id_Warning_" up to NoBuildSaveToDeviceText and with
        /// "Cyvofen_Id_Gui_" from MainWindow_IsClosing on. Many come in pairs, a caption or header
        /// plus a text or message.
        /// </summary>
        public struct WarningMessages
        {
            public const string GeneralCaption = "Cyvofen_Id_Warning_Caption";

            /// <summary>
            /// The device-add warnings are two message and caption pairs plus one single key for
            /// reaching the device limit.
            /// </summary>
            public const string DeviceAdd_OnlyOneMaster = "Cyvofen_Id_Warning_DeviceAdd_OnlyOneMaster";
            public const string DeviceAdd_OnlyOneMaster_Caption = "Cyvofen_Id_Warning_DeviceAdd_OnlyOneMaster_Caption";
            public const string DeviceAdd_NoSlaveAddWithoutMaster = "Cyvofen_Id_Warning_DeviceAdd_NoSlaveAddWithoutMaster";
            public const string DeviceAdd_NoSlaveAddWithoutMaster_Caption = "Cyvofen_Id_Warning_DeviceAdd_NoSlaveAddWithoutMaster_Caption";
            public const string DeviceAddMaxDevicesReached = "Cyvofen_Id_Warning_DeviceAddMaxDevicesReached";

            /// <summary>
            /// The value is "Cyvofen_Id_Warning_" followed by the settings name in
            /// AppSettingsReaderKeys.MaxCombinationPinsCountPerSide and then "Reached".
            /// </summary>
            public const string MaxCombinationPinsCountPerSideReached = "Cyvofen_Id_Warning_MaxCombinationPinsCountPerSideReached";
            public const string CombinationCausedCollision = "Cyvofen_Id_Warning_CombinationCausedCollision";

            /// <summary>
            /// There are two restart warnings, one for a language change and one for a product key
            /// change. ApplicationConfigSettingsKeys declares settings names Language and
            /// ProductKey.
            /// </summary>
            public const string SystemNeedsRestartAfterChangingLanguage = "Cyvofen_Id_Warning_SystemNeedsRestartAfterChangingLanguage";
            public const string SystemNeedsRestartAfterChangingProductKey = "Cyvofen_Id_Warning_SystemNeedsRestartAfterChangingProductKey";

            public const string CombinationIOstillConnected = "Cyvofen_Id_Warning_CombinationIOstillConnected";

            public const string ProblemsOnSaveToDeviceHeader = "Cyvofen_Id_Warning_ProblemsOnSaveToDeviceHeader";

            public const string NoBuildSaveToDeviceHeader = "Cyvofen_Id_Warning_NoBuildSaveToDeviceHeader";
            public const string NoBuildSaveToDeviceText = "Cyvofen_Id_Warning_NoBuildSaveToDeviceText";

            /// <summary>
            /// Both header members map to values ending in "UnsafedChangesMessageHeader", one word
            /// longer than their names. The message value "...IsClosing_UnsafedChangesMessage" is
            /// therefore a prefix of the first header's value but not of the Project header's,
            /// which has "Project_" earlier.
            /// </summary>
            public const string MainWindow_IsClosing_UnsafedChangesMessage = "Cyvofen_Id_Gui_MainWindow_IsClosing_UnsafedChangesMessage";
            public const string MainWindow_IsClosing_UnsafedChangesHeader = "Cyvofen_Id_Gui_MainWindow_IsClosing_UnsafedChangesMessageHeader";
            public const string MainWindow_Project_IsClosing_UnsafedChangesHeader = "Cyvofen_Id_Gui_MainWindow_Project_IsClosing_UnsafedChangesMessageHeader";

            /// <summary>
            /// These are header and text pairs for the AppModulesWillBeDeleted and
            /// UsedActivePortWillBeDeleted warnings. Their values keep a "Warning_" segment after
            /// "Cyvofen_Id_Gui_".
            /// </summary>
            public const string Warning_AppModulesWillBeDeleted_Header = "Cyvofen_Id_Gui_Warning_AppModulesWillBeDeleted_Header";
            public const string Warning_AppModulesWillBeDeleted_Text = "Cyvofen_Id_Gui_Warning_AppModulesWillBeDeleted_Text";

            public const string Warning_UsedActivePortWillBeDeleted_Header = "Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header";
            public const string Warning_UsedActivePortWillBeDeleted_Text = "Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text";

            /// <summary>
            /// The device-stopped warnings come in a PSM variant and a Load variant, each with a
            /// header and a text.
            /// </summary>
            public const string MainWindow_Device_Is_Stopped_PSM_Header = "Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Header";
            public const string MainWindow_Device_Is_Stopped_PSM_Text = "Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Text";

            public const string MainWindow_Device_Is_Stopped_Load_Header = "Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_Load_Header";
            public const string MainWindow_Device_Is_Stopped_Load_Text = "Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_Load_Text";

            /// <summary>
            /// The StarterKit load failure pair uses Header and Message, where most pairs here use
            /// Header and Text.
            /// </summary>
            public const string MainWindow_LoadFailed_StarterKit_Header = "Cyvofen_Id_Gui_MainWindow_LoadFailed_StarterKit_Header";
            public const string MainWindow_LoadFailed_StarterKit_Message = "Cyvofen_Id_Gui_MainWindow_LoadFailed_StarterKit_Message";

            /// <summary>
            /// The three delete warnings use Caption and Text. DeleteCombination adds a third key,
            /// Used_Text, whose value appends "_Used_Text" after the combination stem.
            /// </summary>
            public const string Warning_DeleteUsedPassivePort_Caption = "Cyvofen_Id_Gui_Warning_DeleteUsedPassivePort_Caption";
            public const string Warning_DeleteUsedPassivePort_Text = "Cyvofen_Id_Gui_Warning_DeleteUsedPassivePort_Text";

            public const string Warning_DeleteFlag_Caption = "Cyvofen_Id_Gui_Warning_DeleteFlag_Caption";
            public const string Warning_DeleteFlag_Text = "Cyvofen_Id_Gui_Warning_DeleteFlag_Text";

            public const string Warning_DeleteCombination_Caption = "Cyvofen_Id_Gui_Warning_DeleteCombination_Caption";
            public const string Warning_DeleteCombination_Text = "Cyvofen_Id_Gui_Warning_DeleteCombination_Text";
            public const string Warning_DeleteCombination_Used_Text = "Cyvofen_Id_Gui_Warning_DeleteCombination_Used_Text";

            public const string Warning_NotEnoughResources_Caption = "Cyvofen_Id_Gui_Warning_NotEnoughResources_Caption";
            public const string Warning_NotEnoughResources_Text = "Cyvofen_Id_Gui_Warning_NotEnoughResources_Text";

            /// <summary>
            /// The router pair keeps "RoutingNichtMoeglich" in both member names and values. The
            /// caption value only appends "_Caption".
            /// </summary>
            public const string Router_Message_RoutingNichtMoeglich = "Cyvofen_Id_Gui_Router_Message_RoutingNichtMoeglich";
            public const string Router_Message_RoutingNichtMoeglich_Caption = "Cyvofen_Id_Gui_Router_Message_RoutingNichtMoeglich_Caption";

            /// <summary>
            /// The value puts "TransferTool_" before "Warning_", the reverse of the member name's
            /// order.
            /// </summary>
            public const string Warning_TransferTool_ProjectIsDeleted = "Cyvofen_Id_Gui_TransferTool_Warning_ProjectIsDeleted";
        }

        #endregion

        #region messages

        /// <summary>
        /// Message keys, including build errors and the suffixes in Extensions. Values mostly start
        /// with "Cyvofen_Id_Messages_" or "Cyvofen_Id_BuildError_".
        /// </summary>
        public struct kMessage
        {
            // Allgemeine Ressourcen
            /// <summary>
            /// Derzeitiger Name eines Objekts
            /// </summary>
            public const string BaseObject_Name = "Cyvofen_Id_Messages_BaseObject_Name";
            /// <summary>
            /// PassiveObject_Index uses the same "Cyvofen_Id_Messages_" prefix as BaseObject_Name.
            /// </summary>
            public const string PassiveObject_Index = "Cyvofen_Id_Messages_PassiveObject_Index";

            // Struct für Builder-Klasse
            public struct Builder
            {
                /// <summary>
                /// Build_Successful and Build_Unsuccessful drop the inner underscore in their
                /// values, "BuildSuccessful" and "BuildUnsuccessful".
                /// </summary>
                public const string Build_Successful = "Cyvofen_Id_Messages_Builder_BuildSuccessful";

                public const string Build_Unsuccessful = "Cyvofen_Id_Messages_Builder_BuildUnsuccessful";

                #region BuildError

                /// <summary>
                /// Build error keys drop the "Messages_" segment and start with
                /// "Cyvofen_Id_BuildError_".
                /// </summary>
                public struct Error
                {
                    // DevicePort_NotConnected
                    public const string DevicePort_NotConnected = "Cyvofen_Id_BuildError_DevicePort_NotConnected";

                    // CheckNets
                    public const string CheckNets_KeineSource = "Cyvofen_Id_BuildError_CheckNets_NoSource";
                    /// <summary>
                    /// The check names change language in the values. CheckNets_KeineSource gives
                    /// "...CheckNets_NoSource", CheckNets_ZuvieleSourcen gives "...MoreSources" and
                    /// CheckNets_KeineConnectoren gives "...NoConnectors".
                    /// </summary>
                    public const string CheckNets_ZuvieleSourcen = "Cyvofen_Id_BuildError_CheckNets_MoreSources";
                    public const string CheckNets_KeineConnectoren = "Cyvofen_Id_BuildError_CheckNets_NoConnectors";

                    // CheckFlags
                    public const string CheckFlags_OnlyUsedOnce = "Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce";
                    public const string CheckFlags_NotConnected = "Cyvofen_Id_BuildError_CheckFlags_NotConnected";
                    /// <summary>
                    /// This value leaves out the "CheckFlags_" segment and reads
                    /// "Cyvofen_Id_BuildError_NetAndConnectedMissmatch". A starts-with test on
                    /// "Cyvofen_Id_BuildError_CheckFlags_" finds only the two keys above it.
                    /// </summary>
                    public const string CheckFlags_NetAndConnectedMissmatch = "Cyvofen_Id_BuildError_NetAndConnectedMissmatch";

                    // Check AppModules
                    public const string CheckAppModules_EmptyMainProject = "Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject";
                    /// <summary>
                    /// The three CheckAppModules keys share
                    /// "Cyvofen_Id_BuildError_CheckAppModules_" and repeat their member names after
                    /// it.
                    /// </summary>
                    public const string CheckAppModules_EmptyCombinationProject = "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject";
                    public const string CheckAppModules_CombinationNotUsed = "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed";

                    /// <summary>
                    /// DeviceFlashSizeExceeded has no check group segment; it follows
                    /// "Cyvofen_Id_BuildError_" directly.
                    /// </summary>
                    public const string DeviceFlashSizeExceeded = "Cyvofen_Id_BuildError_DeviceFlashSizeExceeded";

                    /// <summary>
                    /// InitDataGenerator values put "InitDataGenerator_" after "BuildError_". Three
                    /// names change in the value: GeneratorNotFound gives "..._NotFound",
                    /// NoInitDataPresent gives "..._NoDataFound" and NoMasterPresent gives
                    /// "..._NoMasterFound".
                    /// </summary>
                    public struct InitDataGenerator
                    {
                        public const string DeviceFinished = "Cyvofen_Id_BuildError_InitDataGenerator_DeviceFinished";
                        public const string GeneratorNotFound = "Cyvofen_Id_BuildError_InitDataGenerator_NotFound";
                        public const string NoInitDataPresent = "Cyvofen_Id_BuildError_InitDataGenerator_NoDataFound";
                        public const string NoMasterPresent = "Cyvofen_Id_BuildError_InitDataGenerator_NoMasterFound";
                        public const string MasterMaxSlavesExceeded = "Cyvofen_Id_BuildError_InitDataGenerator_MasterMaxSlavesExceeded";
                        public const string EncoderResolutionInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_EncoderResolutionInvalid";
                        public const string EncoderMaxSpeedInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_EncoderMaxSpeedInvalid";
                        public const string EncoderStandStillSpeedInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_EncoderStandStillSpeedInvalid"; 
                        public const string InputFilterValueInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_InputFilterValueInvalid";
                        public const string SafetyOutputOffDelayInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_SafetyOutputOffDelayInvalid";
                        /// <summary>
                        /// The four ModbusASCII keys share "..._InitDataGenerator_ModbusASCII_" and
                        /// repeat their member names after it.
                        /// </summary>
                        public const string ModbusASCII_BusaddressInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BusaddressInvalid";
                        public const string ModbusASCII_InputAddressInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_InputAddressInvalid";
                        public const string ModbusASCII_OutputAddressInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_OutputAddressInvalid";
                        public const string ModbusASCII_BLxT_ProgrammingTimeInvalid = "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BLxT_ProgrammingTimeInvalid";
                        public const string ForcedDevicePortNotUsed = "Cyvofen_Id_BuildError_InitDataGenerator_ForcedDevicePortNotUsed";

                    }

                }

                #endregion
            }

            /// <summary>
            /// The struct holds header and text keys for the build error list. Errors and warnings
            /// each get a description header and a detail header, and one more header names the
            /// source project.
            /// </summary>
            public struct BuildErrorListViewModel
            {
                public const string Header = "Cyvofen_Id_Messages_BuildErrorListViewModel_Header";
                public const string Text = "Cyvofen_Id_Messages_BuildErrorListViewModel_Text";

                public const string HeaderErrorDescription = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDescription";
                public const string HeaderErrorDetail = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDetail";

                public const string HeaderWarningDescription = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderWarningDescription";
                public const string HeaderWarningDetail = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderWarningDetail";

                public const string HeaderSourceProject = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderSourceProject";
            }

            /// <summary>
            /// SourceProject_* has three values, Main, Combination and Empty. The four *Detail keys
            /// keep their member names in the values.
            /// </summary>
            public struct BuildErrorViewModel
            {
                public const string SourceProject_Main = "Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main";
                public const string SourceProject_Combination = "Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Combination";
                public const string SourceProject_Empty = "Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Empty";

                public const string ActiveConnectorDetail = "Cyvofen_Id_Messages_BuildErrorViewModel_ActiveConnectorDetail";
                public const string ActivePortDetail = "Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail";
                public const string ActivePortFlagDetail = "Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortFlagDetail";

                public const string PassiveDeviceDetail = "Cyvofen_Id_Messages_BuildErrorViewModel_PassiveDeviceDetail";
            }
            
            // Struct für das mit den Exportmaketages gegroupte Gerät Typ 0
            public struct DeviceType0
            {
                /// <summary>
                /// The value uses "Dev_0" where the member name says "DevTyp0".
                /// </summary>
                public const string CyvofenIdDevTyp0 = "Cyvofen_Id_Dev_0";
                /// <summary>
                /// Starts with '+', while the Extensions suffixes start with '-'. Both characters
                /// are in CyvofenIdRegex's middle class. Joined to CyvofenIdDevTyp0 it gives
                /// "Cyvofen_Id_Dev_0+DeviceConfigDescription", which still ends in a letter and
                /// matches.
                /// </summary>
                public const string ExtensionDeviceConfig = "+DeviceConfigDescription";
            }

            // Endekennungen für ganz andere Messages
            public struct Extensions
            {
                /// <summary>
                /// Geräte Bus Adresen für die Oberfläche
                /// </summary>
                public const string DeviceNr = "-DeviceNr";

                /// <summary>
                /// These suffixes begin with '-' and end in a letter. A base key followed by one of
                /// them still satisfies CyvofenIdRegex, since '-' is allowed anywhere but the last
                /// position.
                /// </summary>
                public const string DeviceNrAndNameInPassiveView = "-DeviceNrAndNameInPassiveView";

                /// <summary>
                /// aufruf position kann je nach einstellung variieren
                /// </summary>
                public const string CallPosition = "-CallPosition";
                /// <summary>
                /// Merkernummer
                /// </summary>
                public const string FlagNumber = "-FlagNumber";
                /// <summary>
                /// Wie es dem Nutzer in Blvt vorgegegeben wird
                /// </summary>
                public const string Name = "-Name";
                /// <summary>
                /// NameAndNrInPassiveView reverses the word order of DeviceNrAndNameInPassiveView
                /// and has no "Device" part. Appended to "Cyvofen_Id_Dev_0", it gives
                /// "Cyvofen_Id_Dev_0-NameAndNrInPassiveView", which still ends in a letter.
                /// </summary>
                public const string NameAndNrInPassiveView = "-NameAndNrInPassiveView";
            }

            #region project debug


            /// <summary>
            /// The two message-box keys sit under "Cyvofen_Id_ProjectDebug_Message_" and differ
            /// only in the final "CounterUp" or "CounterDown".
            /// </summary>
            public struct ProjectDebug
            {
                /// <summary>
                /// Inhalt der Message-Box beim versuch am Zähler "UP" zu ziehen
                /// </summary>
                public const string ShowCounterDebugDirectionUp = "Cyvofen_Id_ProjectDebug_Message_CounterUp";

                /// <summary>
                /// Inhalt der Message-Box beim versuch am Zähler "DOWN" zu ziehen
                /// </summary>
                public const string ShowCounterDebugDirectionDown = "Cyvofen_Id_ProjectDebug_Message_CounterDown";                
            }

            #endregion project debug
                
        }

        #endregion messages


        #region Header

        /// <summary>
        /// Each print header key is "Cyvofen_Id_Print_" plus the member name. No Header segment
        /// appears in the values despite the struct name.
        /// </summary>
        public struct PrintHeader
        {
            public const string ProjectName = "Cyvofen_Id_Print_ProjectName";
            public const string ProjectHash = "Cyvofen_Id_Print_ProjectHash";
            public const string PageNumbers = "Cyvofen_Id_Print_PageNumbers";
            public const string PrintDate = "Cyvofen_Id_Print_PrintDate";
            public const string ModifyDate = "Cyvofen_Id_Print_ModifyDate";
        }

        #endregion Header


        #region kBaseObjectTypes

        /// <summary>
        /// Plain type names, not Cyvofen_Id_ keys.
        /// </summary>
        public struct kBaseObjectTypes
        {
            /// <summary>
            /// These values equal their member names exactly, including the "AppModul" spelling.
            /// kBaseObjectTypes.AppModul and the literal "AppModul" therefore compare equal.
            /// </summary>
            public const string Layout = "Layout";
            public const string AppModul = "AppModul";
            public const string Device = "Device";
            public const string Port = "Port";
        }

        #endregion kBaseObjectTypes

        #region layouts

        /// <summary>
        /// IDs der Layouts
        /// </summary>
        public struct LAYOUT
        {
            #region ActiveConnecor_Basic

            /// <summary>
            /// This ID ends in "ActiveConnectorBasics", with no underscore and a trailing 's'. The
            /// other active connector IDs use "ActiveConnector_" plus a type name.
            /// </summary>
            public struct ActiveConnector_Basic
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveConnectorBasics";

                /// <summary>
                /// COLOR holds one name in Default and the state names in VALUE. They are plain
                /// words without the Cyvofen_Id_ prefix, so CyvofenIdRegex does not match them.
                /// </summary>
                public struct COLOR
                {
                    public const string Default = "ActiveConnectorFill";
                    /// <summary>
                    /// The struct lists five connector states, each value equal to its member name.
                    /// </summary>
                    public struct VALUE
                    {
                        public const string Connected = "Connected";
                        public const string MustConnect = "MustConnect";
                        public const string Select = "Select";
                        public const string ConnectionAllowed = "ConnectionAllowed";
                        public const string ConnectionNotAllowed = "ConnectionNotAllowed";
                    }
                }
            }
            #endregion ActiveConnector_Basic

            #region ActiveConnector_Bool

            /// <summary>
            /// Bool is the only connector layout here with two image names, Background and
            /// BackgroundInverted. The Decimal, Message and Signed_Decimal layouts list only
            /// Background.
            /// </summary>
            public struct ActiveConnector_Bool
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveConnector_Bool";

                public struct IMAGE
                {
                    /// <summary>
                    /// The same "Background" literal appears in four IMAGE structs. As equal const
                    /// strings they compare equal, and only the enclosing struct and its ID tell
                    /// them apart.
                    /// </summary>
                    public const string Background = "Background";
                    public const string BackgroundInverted = "BackgroundInverted";
                }
            }

            #endregion ActiveConnector_Bool

            #region ActiveConnector_Decimal

            public struct ActiveConnector_Decimal
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveConnector_Decimal";

                public struct IMAGE
                {
                    public const string Background = "Background";
                }
            }

            #endregion ActiveConnector_Decimal

            #region ActiveConnector_Message

            public struct ActiveConnector_Message
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveConnector_Message";

                public struct IMAGE
                {
                    public const string Background = "Background";
                }
            }

            #endregion ActiveConnector_Message
            #region ActiveConnector_Signed_Decimal

            /// <summary>
            /// Signed_Decimal keeps both underscores in its ID, "ActiveConnector_Signed_Decimal".
            /// </summary>
            public struct ActiveConnector_Signed_Decimal
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveConnector_Signed_Decimal";

                public struct IMAGE
                {
                    public const string Background = "Background";
                }
            }

            #endregion ActiveConnector_Signed_Decimal


            #region ActiveText

            /// <summary>
            /// BigSize's value only appends "Big" to NormalSize's, so NormalSize's value is a
            /// prefix of BigSize's.
            /// </summary>
            public struct ActiveTextStandard
            {
                /// <summary>
                /// Layout-ID für Standart Grössen, Anzeige von Text
                /// </summary>
                public const string LayoutId_NormalSize = "Cyvofen_Id_Layout_ActiveText";
                /// <summary>
                /// Layout-ID für grosse Text-Einträge, Anzeige von Text
                /// </summary>
                public const string LayoutId_BigSize = "Cyvofen_Id_Layout_ActiveTextBig";
            }

            #endregion ActiveText


            #region ActiveView

            /// <summary>
            /// The ActiveView color names are a background for each of three project kinds, a
            /// normal and an active tab color for each kind, and PageLimit.
            /// </summary>
            public struct ActiveView
            {
                /// <summary>
                /// IDs der Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_ActiveView";

                public struct COLOR
                {
                    public const string BackgroundMainProject = "BackgroundMainProject";
                    public const string BackgroundCombinationProject = "BackgroundCombinationProject";
                    public const string BackgroundSimulationProject = "BackgroundSimulationProject";

                    /// <summary>
                    /// The tab names pair up as TabX and TabActiveX for X in MainProject,
                    /// CombinationProject and SimulationProject, six in all.
                    /// </summary>
                    public const string TabMainProject = "TabMainProject";
                    public const string TabActiveMainProject = "TabActiveMainProject";
                    public const string TabCombinationProject = "TabCombinationProject";
                    public const string TabActiveCombinationProject = "TabActiveCombinationProject";
                    public const string TabSimulationProject = "TabSimulationProject";
                    public const string TabActiveSimulationProject = "TabActiveSimulationProject";

                    public const string PageLimit = "PageLimit";
                }

            }

            #endregion ActiveView


            #region DebugText

            /// <summary>
            /// The debug layout ID ends in "DebugActiveText". The two ActiveText IDs above start
            /// that segment with "ActiveText".
            /// </summary>
            public struct DebugText
            {
                /// <summary>
                /// Layout-ID
                /// </summary>
                public const string LayoutId = "Cyvofen_Id_Layout_DebugActiveText";
            }

            #endregion DebugText


            #region Image

            /// <summary>
            /// The three port names equal the tails of kCategories.DigitalInputs, DigitalOutputs
            /// and SafetyOutputs. For example, "Cyvofen_Id_Category_" + Port_OSSD gives exactly the
            /// value of kCategories.SafetyOutputs.
            /// </summary>
            public struct Image
            {
                /// <summary>
                /// Bildreferenzdictionary-String
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_FmscStudio_Image";
                public const string Port_DigitalInputs = "Port_DigitalInputs";
                public const string Port_DigitalOutputs = "Port_DigitalOutputs";
                public const string Port_OSSD = "Port_OSSD";
            }

            #endregion Image


            #region kNetSegmentCrossingPoint

            /// <summary>
            /// The crossing point names use '-' inside, as in "CrossingPoint-Fill" and
            /// "CrossingPointRatio-Diameter", and carry no Cyvofen_Id_ prefix.
            /// </summary>
            public struct NetSegmentCrossingPoint
            {
                /// <summary>
                /// IDs des Layouts
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_NetSegmentCrossingPoint";

                public struct COLOR
                {
                    public const string CrossingPointFill = "CrossingPoint-Fill";
                }

                public struct RATIO
                {
                    public const string CrossingPointRatioDiameter = "CrossingPointRatio-Diameter";
                }
            }

            #endregion kNetSegmentCrossingPoint


            #region kPassiveView

            /// <summary>
            /// Several color values differ from their member names: Combination gives
            /// "CombinationProjects", Device gives "Devices" and Flag gives "Flags".
            /// CombinationPort, DevicePort and UsedApps equal their names.
            /// </summary>
            public struct PassiveView
            {
                /// <summary>
                /// ID-Id
                /// </summary>
                public const string ID = "Cyvofen_Id_Layout_PassiveView";

                public struct COLOR
                {
                    public const string CombinationPort = "CombinationPort";
                    public const string Combination = "CombinationProjects";
                    public const string DevicePort = "DevicePort";
                    public const string Device = "Devices";
                    public const string Flag = "Flags";
                    public const string UsedApps = "UsedApps";
                }
            }

            #endregion kPassiveView
            // End: LAYOUTS

        }
        #endregion

        #region kDataDirections

        /// <summary>
        /// All three values are lowercase. C#'s default string equality is ordinal and
        /// case-sensitive, so "Quelle" does not equal Quelle's value "quelle".
        /// </summary>
        public struct kDataDirections
        {
            public const string Quelle = "quelle";
            public const string Senke = "senke";
            public const string Dual = "dual";
        }

        #endregion kDataDirections

        #region kDefaultFieldSize

        /// <summary>
        /// Width and height are both 10, giving a 10 by 10 field. These constants do not fix a
        /// unit.
        /// </summary>
        public struct kDefaultFieldSize
        {
            public const int Height = 10;

            public const int Width = 10;
        }

        #endregion kDefaultFieldSize

        #region kMaxLength

        /// <summary>
        /// ActiveText allows 65 and ProjectObjectName 25. The latter equals BoundText.Length.Max
        /// and PortName.Length.Max only in value; each constant changes on its own.
        /// </summary>
        public struct kMaxLength
        {
            public const int ActiveText = 65;
            public const int ProjectObjectName = 25;
        }

        #endregion kMaxLength


        #region imageIds

        /// <summary>
        /// kImage holds image keys for active ports and, in kIcon, for icons, plus one pattern
        /// string. With default options, .NET's '$' in that pattern also matches just before a
        /// final newline, so a key followed by one '\n' still passes.
        /// </summary>
        public struct kImage
        {
            #region kActivePort_RegEx

            /// <summary>
            /// Unlike CyvofenIdRegex, this pattern needs at least one character after the prefix,
            /// lets the last character be '.', '_' or '-', and does not accept '+'. It matches only
            /// the "Cyvofen_Id_Image_ActiveObject_" prefix. The ActivePort_* keys below use
            /// "ActivePort" in that place, so they fall outside it.
            /// </summary>
            public const string ActivePort_RegEx = "^(Cyvofen_Id_Image_ActiveObject_[A-Za-z0-9._-]{1,}$)";

            #endregion
            #region kActivePort_Background
            /// <summary>
            /// This prefix is "Cyvofen_Id_Image_ActivePort_", so ActivePort_RegEx does not match
            /// these keys.
            /// </summary>
            public const string ActivePort_Background = "Cyvofen_Id_Image_ActivePort_Background";

            #endregion
            #region kActivePort_Overlay_Head
            /// <summary>
            /// The overlay keys share "Cyvofen_Id_Image_ActivePort_Overlay_" and differ only in the
            /// final word. Like ActivePort_Background, they fall outside ActivePort_RegEx but
            /// satisfy CyvofenIdRegex.
            /// </summary>
            public const string ActivePort_Overlay_Head = "Cyvofen_Id_Image_ActivePort_Overlay_Head";

            #endregion
            #region kActivePort_Overlay_NotAllConnected
            public const string ActivePort_Overlay_NotAllConnected = "Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected";

            #endregion

            #region kActivePort_Overlay_DebugActive
            public const string ActivePort_Overlay_DebugActive = "Cyvofen_Id_Image_ActivePort_Overlay_DebugActive";


            #endregion

            #region kActivePort_Overlay_SimulationSink
            /// <summary>
            /// There are five ActivePort keys in all: Background and four overlays ending in Head,
            /// NotAllConnected, DebugActive and SimulationSink.
            /// </summary>
            public const string ActivePort_Overlay_SimulationSink = "Cyvofen_Id_Image_ActivePort_Overlay_SimulationSink";


            #endregion
        
            #region kIcon

            /// <summary>
            /// Icon keys. Most start with "Cyvofen_Id_Image_Icon_", and the exceptions are noted
            /// where they occur.
            /// </summary>
            public struct kIcon
            {
                /// <summary>
                /// ForPassivePort's value drops "For", giving "...Icon_PassivePort".
                /// ForAvailableAndPassiveView keeps its member name intact.
                /// </summary>
                public const string ForAvailableAndPassiveView = "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView";
                public const string ForPassivePort = "Cyvofen_Id_Image_Icon_PassivePort";

                /// <summary>
                /// These four values start with "Cyvofen_Id_Layout_Image_", while the rest of this
                /// struct uses "Cyvofen_Id_Image_".
                /// </summary>
                public const string AppModul_PoolTable = "Cyvofen_Id_Layout_Image_Icon_AppModul_PoolTable";
                public const string Device_PoolTable = "Cyvofen_Id_Layout_Image_Icon_Device_PoolTable";
                public const string AppModul_ProjectTable = "Cyvofen_Id_Layout_Image_Icon_AppModul_ProjectTable";
                /// <summary>
                /// Device_ProjectTable differs from the other three: its value is
                /// "Cyvofen_Id_Layout_Image_Object_ProjectTable", with "Object" where they have
                /// "Icon_" and a type name.
                /// </summary>
                public const string Device_ProjectTable = "Cyvofen_Id_Layout_Image_Object_ProjectTable";

                /// <summary>
                /// The 'ü' in this value is outside CyvofenIdRegex's character classes, so that
                /// pattern does not match this key.
                /// </summary>
                public const string Objekt_hinzufügen_Tabelle = "Cyvofen_Id_Image_Icon_Objekt_hinzufügen_Tabelle";

                public const string Icon_TabControl_ObjectView = "Cyvofen_Id_Image_Icon_TabControl_ObjectView";

                /// <summary>
                /// The three tree view icons share "Cyvofen_Id_Image_Icon_Device_TreeView_".
                /// TreeView_DeviceNode's member name omits "Device_", but its value includes it.
                /// </summary>
                public const string Device_TreeView_RootNode = "Cyvofen_Id_Image_Icon_Device_TreeView_RootNode";
                public const string Device_TreeView_PortsNode = "Cyvofen_Id_Image_Icon_Device_TreeView_PortsNode";
                public const string TreeView_DeviceNode = "Cyvofen_Id_Image_Icon_Device_TreeView_DeviceNode";

                /// <summary>
                /// The member name adds "Projekt", which the value "...Icon_AnzeigeMerker" does not
                /// contain.
                /// </summary>
                public const string ProjektAnzeigeMerker = "Cyvofen_Id_Image_Icon_AnzeigeMerker";
                
                /// <summary>
                /// CombinationsIcon maps to "...Icon_Combination", in the singular.
                /// </summary>
                public const string CombinationsIcon = "Cyvofen_Id_Image_Icon_Combination";
            }

            #endregion kIcon
        }

        #endregion ImageIds

        #region kColors

        public struct kCOLOR
        {
            #region kActiveConnector_Highlight

            /// <summary>
            /// kCOLOR holds a single highlight color key under "Cyvofen_Id_Layout_Color_".
            /// </summary>
            public const string ActiveConnector_Highlight = "Cyvofen_Id_Layout_Color_ActiveConnector_Highlight";
            #endregion kActiveConnector_Highlight
        }

        #endregion kColors


        #region kSize

        public struct kSize
        {
            #region kBaseObject_Size

            /// <summary>
            /// BaseObject_Size's value is a prefix of BaseObject_IO_SIZE's, which only appends
            /// "_Io". The value spells "Io" where the member says "IO".
            /// </summary>
            public const string BaseObject_Size = "Cyvofen_Id_Size_BaseObject";
            public const string BaseObject_IO_SIZE = "Cyvofen_Id_Size_BaseObject_Io";

            #endregion kBaseObject_Size
        }

        #endregion kSize

        #region kCategories

        /// <summary>
        /// Each category key is "Cyvofen_Id_Category_" plus a group and a name.
        /// Device_StandardSlave maps to "Device_SlaveStandart", AppModule_Testmodule maps to
        /// "AppModules_Testmodules", and the port categories gain a "Port_" segment, with
        /// SafetyOutputs mapping to "Port_OSSD".
        /// </summary>
        public struct kCategories
        {
            // Catalog Categories
            public const string Device_Master = "Cyvofen_Id_Category_Device_Master";
            public const string Device_StandardSlave = "Cyvofen_Id_Category_Device_SlaveStandart";

            public const string AppModule_Testmodule = "Cyvofen_Id_Category_AppModules_Testmodules";
            public const string Combinations = "Cyvofen_Id_Category_Combinations";

            public const string DigitalInputs = "Cyvofen_Id_Category_Port_DigitalInputs";
            public const string DigitalOutputs = "Cyvofen_Id_Category_Port_DigitalOutputs";
            public const string SafetyOutputs = "Cyvofen_Id_Category_Port_OSSD";
            public const string EncoderCounters = "Cyvofen_Id_Category_Port_EncoderCounters";
        }

        #endregion kCategories

        #region kRouter

        public struct kRouter
        {
            #region kMaxRecursions

            /// <summary>
            /// A plain settings key without the Cyvofen_Id_ prefix, like the entries in
            /// ApplicationConfigSettingsKeys.
            /// </summary>
            public const string MaxRecursions = "Router_MaxRecursions";

            #endregion kMaxRecursions
        }

        #endregion kRouter

        #region kRATIO

        /// <summary>
        /// The two ratio keys sit under "Cyvofen_Id_Layout_Ratio_Frame_", for Selected and
        /// Highlight. Unlike LAYOUT.NetSegmentCrossingPoint.RATIO, they carry the full Cyvofen_Id_
        /// prefix.
        /// </summary>
        public struct kRATIO
        {
            #region kRATIO_Frame

            public const string Frame_Selected = "Cyvofen_Id_Layout_Ratio_Frame_Selected";
            public const string Frame_Highlight = "Cyvofen_Id_Layout_Ratio_Frame_Highlight";

            #endregion kRATIO_Frame
        }

        #endregion kRATIO
    }

}
