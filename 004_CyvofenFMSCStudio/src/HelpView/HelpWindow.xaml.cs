/*
 * Shows a help page by hosting a Windows Forms WebBrowser in a WindowsFormsHost, navigated to the
 * path given to the constructor, and disposes that host when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.HelpView
{
    /// <summary>
    /// Interaktionslogik für HelpWindow.xaml
    /// </summary>
    public partial class HelpWindow : Window
    {
        public HelpWindow(String helpPath)
        {
            InitializeComponent();
            WindowsFormsHost hostcontrol = new WindowsFormsHost();
            WebBrowser browserControl = new WebBrowser();
            browserControl.Navigate(helpPath);
            hostcontrol.Child = browserControl;
            BrowserGrid.Children.Add(hostcontrol);

            this.Title = Messages.Global.Get("Cyvofen_Id_Gui_HelpManager_HelpMessageTitle");
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            WindowsFormsHost winFormsHost;
            // Expects the host to be the grid's first child, as added by the constructor.
            if ((winFormsHost = BrowserGrid.Children[0] as WindowsFormsHost) != null)
                winFormsHost.Dispose();
        }
    }
}
