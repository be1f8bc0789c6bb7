using System.Windows.Media;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    /// <summary>
    /// One printable page of the preview: its image, its number and whether it is to be printed.
    /// </summary>
    public class PrintPreviewItem
    {
        public PrintPreviewItem(ImageSource page, int pageNumber)
        {
            Page = page;
            PageNumber = pageNumber;
            IsSelected = new TwoWayBindingValue<bool> { Value = true };
        }

        public ImageSource Page { get; private set; }

        public int PageNumber { get; private set; }

        public TwoWayBindingValue<bool> IsSelected { get; private set; }
    }
}
