/*
 * Finds and opens localized help pages and the installation manual. The constructor builds a help
 * root from the application folder and app settings, then picks a language folder: the configured
 * language if its folder exists, otherwise the fallback language. ShowHelp searches the chosen
 * folder recursively for a named topic, then the fallback folder. It opens the first match in a
 * HelpWindow through the context-sensitive start page, with the topic path as the anchor.
 * SetLanguage can later switch the folder, but only to one that exists.
 */
using System;
using System.Linq;
using Cyvofen.Core.Wrappers;
using System.IO;
using System.Windows;
using System.Diagnostics;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.FMSCStudio.HelpView
{
    public class HelpManager : IHelpManager
    {
        IAppSettingsReader _AppSettingsReaderWrap = new AppSettingsReaderWrap();
        IApplicationConfig _AppConfigWrap = ApplicationConfig.Instanz;
        String _twoLetterISORegionName;
        String _fallbackTwoLetterISORegionName;
        String _helpRootPath;
        String _installationManualPath;

        public HelpManager()
        {
            // Both checks run before any path is built; a missing Language entry is an error
            // rather than a reason to use the fallback.
            if(_AppConfigWrap == null)
                throw new ArgumentNullException("ApplicationConfig is Null");
            if (!_AppConfigWrap.Entrys.Exists(e => e.Key == "Language"))
                throw new InvalidOperationException("Language in Appconfig not found");
            
            String appSettingLanguage = _AppConfigWrap.Entrys.Find(e => e.Key == "Language").Value;
            String _sourcePath = AppDomain.CurrentDomain.BaseDirectory;
            String _appSettingHelpPath = (String)_AppSettingsReaderWrap.GetValue("PathHelp", typeof(String));
            // Root and language name are later joined by plain concatenation, so the PathHelp
            // setting has to end with a path separator for the language name to become a
            // subfolder.
            _helpRootPath = _sourcePath + _appSettingHelpPath;

            _fallbackTwoLetterISORegionName = (String)_AppSettingsReaderWrap.GetValue("FallbackLanguage", typeof(String));
            if (!Directory.Exists(_helpRootPath + appSettingLanguage))
            {
                if (!Directory.Exists(_helpRootPath + _fallbackTwoLetterISORegionName))
                    throw new InvalidOperationException("Help not available in " + appSettingLanguage + " and " + _fallbackTwoLetterISORegionName);
                _twoLetterISORegionName = _fallbackTwoLetterISORegionName;
            } else {
                _twoLetterISORegionName = appSettingLanguage;
            }

            String _appSettingsInstallationManualPath = (String)_AppSettingsReaderWrap.GetValue("PathInstallationManual", typeof(String));
            _installationManualPath = _sourcePath + _appSettingsInstallationManualPath;
        }

        public void SetLanguage(String twoLetterISORegionName)
        {
            // An unknown language is ignored silently, and the previous folder stays in use.
            if (Directory.Exists(_helpRootPath + twoLetterISORegionName))
            {
                _twoLetterISORegionName = twoLetterISORegionName;
            }
        }

        public void ShowHelp(String helpDocumentName)
        {
            String[] pathToSpecificHelpDocument = Directory.GetFiles(_helpRootPath + _twoLetterISORegionName, helpDocumentName + ".htm", SearchOption.AllDirectories);
            if (pathToSpecificHelpDocument != null && pathToSpecificHelpDocument.Count() != 0)
            {
                HelpWindow helpWindow = new HelpWindow(_helpRootPath + _twoLetterISORegionName + @"\Default_CSH.htm#" + buildHelpExtensionPath(pathToSpecificHelpDocument[0]));
                helpWindow.Show();
                return;
            }
            // The constructor tests the fallback folder only when the configured language is
            // missing, so its existence is checked here before searching it.
            pathToSpecificHelpDocument = Directory.Exists(_helpRootPath + _fallbackTwoLetterISORegionName) ? Directory.GetFiles(_helpRootPath + _fallbackTwoLetterISORegionName, helpDocumentName + ".htm", SearchOption.AllDirectories) : new String[0];
            if (pathToSpecificHelpDocument != null && pathToSpecificHelpDocument.Count() != 0)
            {
                // The user is told that the chapter comes from the fallback language before the
                // window opens.
                MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Gui_HelpManager_OpenChapterInFallback"), Messages.Global.Get("Cyvofen_Id_Gui_HelpManager_HelpMessageTitle"));
                HelpWindow helpWindow = new HelpWindow(_helpRootPath + _fallbackTwoLetterISORegionName + @"\Default_CSH.htm#" + buildHelpExtensionPath(pathToSpecificHelpDocument[0]));
                helpWindow.Show();
                return;
            }
            MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Gui_HelpManager_ChapterNotAvailable"), Messages.Global.Get("Cyvofen_Id_Gui_HelpManager_HelpMessageTitle"));
        }

        private String buildHelpExtensionPath(String topicPath)
        {
            // Rebuilds the topic path relative to the nearest enclosing Content folder, joined
            // with forward slashes. For ...\de\Content\Devices\Modbus.htm the loop takes
            // Modbus.htm, then Devices, sees Content before it and stops, giving
            // Devices/Modbus.htm. Without any Content segment it runs down to the second segment,
            // and the result starts with a slash.
            String[] pathSegmentArray = topicPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            String pathReturn = "";
            for (Int32 i = pathSegmentArray.Count()-1; i > 0; i--)
            {
                pathReturn = pathReturn.Insert(0, pathSegmentArray[i]);
                if (pathSegmentArray[i-1].Equals("content", StringComparison.InvariantCultureIgnoreCase))
                    break;
                pathReturn = pathReturn.Insert(0, @"/");
            }
            return pathReturn;
        }
        public void ShowHelp()
        {
            HelpWindow helpWindow = new HelpWindow(_helpRootPath + _twoLetterISORegionName + @"\Default.htm");
            helpWindow.Show();
        }


        public void ShowInstallationManual()
        {
            Process.Start(_installationManualPath);
        }
  }
}
