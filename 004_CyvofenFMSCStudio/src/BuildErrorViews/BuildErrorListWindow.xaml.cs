using System.Windows;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit;

using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// Interaktionslogik für BuildErrorListWindow.xaml
    /// </summary>
    public partial class BuildErrorListWindow : Window
    {
        /// <summary>
        /// a property for accessing the BindingTargets
        /// </summary>
        /// <remarks>
        /// see window.xaml.cs of introduction to MVVM
        /// </remarks>
        public BuildErrorListViewModel GetViewModel { get; private set; }
        
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="model">the model with the bindings</param>
        public BuildErrorListWindow(
            BuildErrorListViewModel model
        )
        {
            
            // DataContext is set before InitializeComponent so the bindings in the XAML, including
            // the proxy resource bound to it, find the view model as soon as they are created.
            DataContext = model;
            GetViewModel = model;
            InitializeComponent();
            // Texts are applied after InitializeComponent, because only then do the named elements
            // of the window exist.
            AutoMessageWpfWindow
                .SetText(
                    this
                    , Messages.Global);
        } // method BuildErrorListWindow
        
        /// <summary>
        /// close window by click on cancle button
        /// </summary>
        /// <param name="sender">button click</param>
        /// <param name="e">event parameters</param>
        private void On_Click_Cancel(
            object sender, 
            RoutedEventArgs e
        )
        {
            // Closing only hides the list. It raises no event on the view model, and the view
            // model stays usable with the next window.
            Close();
        } // method On_Click_Cancel
               
   } // class

} // namespace
