using System.Windows;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// a <see cref="System.Windows.Freezable"/> taken from the WPF hints an work around
    /// </summary>
    public class BindingProxy : System.Windows.Freezable
    {
        //
        // Summary:
        //     When implemented in a derived class, creates a new instance of the Freezable
        //     derived class. For more information about this pattern, see the Implementing
        //     the System.Windows.Freezable Class to Support GetCurrentValue (http://msdn.microsoft.com/library/e14cbc19-12aa-485d-9f15-0b6bbe491737(VS.90).aspx)
        //     topic.
        //
        // Returns:
        //     A new instance of the BindingProxy class.
        protected override Freezable CreateInstanceCore()
        {
            // Freezable requires this override to make new instances, for example when it is
            // cloned. A proxy made this way starts with Data set to null.
            return new BindingProxy();
        }

        #region Public Properties ...
        #region Data ...
        /// <summary>
        /// The underlying DependencyProperty to which this proxy is bound.
        /// </summary>
        /// <remarks>
        /// set up a «property»Property to set to enable bindings
        /// </remarks>
        public static readonly DependencyProperty DataProperty =
                DependencyProperty.Register(
                    "Data"
                    , typeof(object)
                    , typeof(BindingProxy)
                    , new UIPropertyMetadata(null));

        /// <summary>
        /// access to the model
        /// </summary>
        public object Data
        {
            // Data goes through the dependency property so that it can be the target of a binding.
            // A plain CLR property could not take the {Binding} set in the XAML.
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        #endregion // Data ...
        #endregion // Public Properties ...
    } // class 
} // namespace
