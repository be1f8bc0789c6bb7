/*
 * Shows whether a valid build exists by setting the text and the background colour of one text
 * box. The box starts in the red "no build" colour. SetBuildStatus may be called from any thread
 * and re-enters itself on the UI thread when needed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow
{
    /// <summary>
    /// Interaction logic for BuildAnzeige.xaml
    /// </summary>
    public partial class BuildAnzeige : UserControl
    {
        public BuildAnzeige()
        {
            InitializeComponent();
            // The box starts OrangeRed, the same look as the "no build" state, until
            // SetBuildStatus is first called.
            BuildStatusTextBox.Background = Brushes.OrangeRed;
        }

        public void SetBuildStatus(bool gueltigerBuildVorhanden)
        {
            // The text box may only be changed on its dispatcher's thread. From any other thread,
            // Invoke runs this same method synchronously on that thread, where CheckAccess then
            // succeeds.
            if (BuildStatusTextBox.Dispatcher.CheckAccess())
            {
                if (gueltigerBuildVorhanden)
                {
                    BuildStatusTextBox.Text = Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_BuildAnzeige_BuildVorhanden");
                    BuildStatusTextBox.Background = Brushes.LimeGreen;
                }
                else
                {
                    BuildStatusTextBox.Text = Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_BuildAnzeige_KeinBuildVorhanden");
                    BuildStatusTextBox.Background = Brushes.OrangeRed;
                }
            }
            else
            {
                BuildStatusTextBox.Dispatcher.Invoke(new Action<bool>(SetBuildStatus), gueltigerBuildVorhanden);
            }
        }
    }
}
