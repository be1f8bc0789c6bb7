/*
 * Shows an about dialog that fills its labels once, in the constructor: versions of four
 * assemblies looked up by exact name among those loaded, the temp path and the help path. The OK
 * button only closes it.
 */
#region

using System;
using System.Reflection;
using System.Windows;
using Cyvofen.Core;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;

#endregion

namespace Cyvofen.FMSCStudio.InfoDialog
{
    /// <summary>
    ///     Interaction logic for InfoDialog.xaml
    /// </summary>
    public partial class InfoDialog : Window
    {
        public InfoDialog(KeyType keytype)
        {
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly asm in asms)
            {
                if (asm != null)
                {
                    // Names are compared exactly; if an assembly is not loaded, its label keeps
                    // its XAML content. Only the studio version gets the key type appended, e.g.
                    // version plus a space plus the KeyType name.
                    if (asm.GetName().Name == "ZalraTix")
                        LabelStudioVersion.Content = asm.GetName().Version + " " + keytype;
                    else if (asm.GetName().Name == "CyvofenCoreLib")
                        LabelCoreLibVersion.Content = asm.GetName().Version.ToString();
                    else if (asm.GetName().Name == "CyvofenFMSCLib")
                        LabelFmscLibVersion.Content = asm.GetName().Version.ToString();
                    else if (asm.GetName().Name == "CyraBex")
                        LabelFmscVerifLibVersion.Content = asm.GetName().Version.ToString();
                }
            }
            LabelFmscVerifLibTempPath.Content = System.IO.Path.GetTempPath();
            {
                var PathStudio = AppDomain.CurrentDomain.BaseDirectory;
                {
                    // The help path is the base directory and the PathHelp setting joined by plain
                    // string concatenation, with no separator added.
                    var help = (string) new AppSettingsReaderWrap().GetValue("PathHelp", typeof (string));
                    LabelHelpPath.Content = PathStudio + help;
                }
            }
        }

        private void handler_ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
