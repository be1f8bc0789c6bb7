/*
 * Builds a view whose DataContext is the given coupling-element view model, then fills its texts
 * from the global message set when one exists.
 */
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
    public partial class OutputCouplingElement
    {
        public IOutputCouplingElement ViewModel
        {
            // Returns null if DataContext holds anything not implementing IOutputCouplingElement.
            get { return DataContext as IOutputCouplingElement; }
        }

        public OutputCouplingElement(IOutputCouplingElement vm)
        {
            DataContext = vm;
            InitializeComponent();
            // Without a global message set, the XAML's own texts are kept.
            if (Messages.Global != null)
                AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

    }
}
