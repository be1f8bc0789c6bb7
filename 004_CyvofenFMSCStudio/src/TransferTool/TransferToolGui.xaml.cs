/*
 * A WPF window binds to a transfer-tool view model, fills a language submenu from the message
 * catalog's language keys and saves a chosen language to the application configuration. The data
 * context is set before InitializeComponent, and the menu is built after it, once the named
 * submenu exists. Each menu item's Name ends in its two-letter code, which both the click handler
 * and checkLanguage read back.
 */
namespace Cyvofen.FMSCStudio.TransferTool
{
    using Cyvofen.Core.ApplicationConfiguration;
    using Cyvofen.Core.Message;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;


    public partial class TransferToolGui : Window
    {
        private readonly TransferToolVM _vm;

        public TransferToolGui(TransferToolVM viewModel)
        {
            _vm = viewModel;
            DataContext = viewModel;

            InitializeComponent();

            // Set the Text in the GUI.
            this.SetText(Messages.Global);
            // Appends the executing assembly's version after a space to whatever title text is
            // already set.
            this.Title += " " + Assembly.GetExecutingAssembly().GetName().Version;

            setLanguageMenuItems();

            TextBoxUtilities.SetAlwaysScrollToEnd(LoggingBox, true);
        }

        private void TransferTool_Closing(object sender, CancelEventArgs e)
        {
            // Passes the close on to the view model; e.Cancel is never set, so the window still
            // closes.
            _vm.closeTransferTool();
        }

        //--------------------------------------------------------------------
        // Language
        //--------------------------------------------------------------------
        private void setLanguageMenuItems()
        {
            foreach (string line in Messages.Global.LanguageNames.Keys)
            {
                CultureInfo cinfo = CultureInfo.GetCultureInfo(line);
                // The Name is the submenu's name, an underscore and the key, e.g. key "de" gives
                // "..._de". Later code reads the code back from the last two characters, so keys
                // are expected to be two letters.
                MenuItem mi = new MenuItem
                {
                    Header = cinfo.EnglishName,
                    Name = Cyvofen_Id_Gui_MainWindow_Menu_Settings_Languages.Name + "_" + line,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    HorizontalContentAlignment = HorizontalAlignment.Center,
                };

                mi.Click += handler_TransferToolMenu_Settings_Languages_AnEntry_Click;
                this.Cyvofen_Id_Gui_MainWindow_Menu_Settings_Languages.Items.Add(mi);
            }

            checkLanguage();
        }

        private void handler_TransferToolMenu_Settings_Languages_AnEntry_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mi = (MenuItem)sender;
                // Takes the last two characters of the Name, e.g. "..._de" gives "de".
                string countrycode = mi.Name.Substring(mi.Name.Length - 2, 2);

                // Picking the language already active does nothing.
                if (countrycode != Messages.Global.CountryCode)
                {
                    _vm.logMessage("Cyvofen_Id_Gui_TransferTool_New_Language", countrycode, true);

                    // Eine Informationsnachricht an den Anwender
                    string str1 = Messages.Global.Get("Cyvofen_Id_Warning_Caption");
                    string str3 = Messages.Global.Get("Cyvofen_Id_Warning_SystemNeedsRestartAfterChangingLanguage");

                    // Eine Nachrichten Box ausgeben
                    MessageBox.Show(
                        str3,
                        str1,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);


                    // Language in der Konfiguration abspeichern.
                    ApplicationConfig.Instanz.Entrys.Find(en => en.Key == "Language").Value = countrycode;
                    // Saving makes the new code persist, since the message above asks for a
                    // restart to apply it.
                    ApplicationConfig.Instanz.Save();

                    // Das Language File setzen
                    Messages.Global.CountryCode = countrycode;

                    // Re-marks the items from the saved value so only the new choice is checked.
                    checkLanguage();
                }
            }
            else
            {
                _vm.logMessage("Cyvofen_Id_Gui_TransferTool_State_Abort", null, true);
            }
        }

        // Set MenuItems checked if the CountryCode matches
        private void checkLanguage()
        {
            // Reads the saved configuration value, not Messages.Global.CountryCode, and needs an
            // entry keyed "Language".
            string lang = ApplicationConfig.Instanz.Entrys.Find(entry => entry.Key == "Language").Value;
            foreach (MenuItem mi in this.Cyvofen_Id_Gui_MainWindow_Menu_Settings_Languages.Items)
            {
                string countrycode = mi.Name.Substring(mi.Name.Length - 2, 2);
                if (countrycode == lang)
                {
                    mi.IsChecked = true;
                }
                else
                {
                    mi.IsChecked = false;
                }
            }
        }
    }
}
