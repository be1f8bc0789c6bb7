using System.Windows.Media;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    /// <summary>
    /// One page of the print preview: its image, its number (counted from 1) and whether it is
    /// selected for printing.
    /// </summary>
    public class PrintPreviewItem
    {
        public PrintPreviewItem(int pageNumber, ImageSource page)
        {
            PageNumber = pageNumber;
            Page = page;
            IsSelected = new TwoWayBindingValue<bool>() { Value = true };
        }

        public int PageNumber { get; private set; }

        public ImageSource Page { get; private set; }

        public TwoWayBindingValue<bool> IsSelected { get; private set; }
    }
}
