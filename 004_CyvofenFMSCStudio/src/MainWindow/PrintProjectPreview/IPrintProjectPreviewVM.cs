/*
 * Declares the view model of a print preview dialog: the preview pages, a printer choice and
 * choices for page size, duplex, collation, stapling, color, input bin and copies. Most of these
 * pair a list of options with a bound selection. Methods print the selected pages, check a page
 * range text, adjust dialog elements and clear the state.
 */
using Cyvofen.Core.WPF_Binding;
using System.Windows;
using System.Collections.ObjectModel;
using System.Printing;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    public interface IPrintProjectPreviewVM
    {
        string WindowCaption { get; }

        PrintPreviewItem[] PreviewPages { get; }

        void         PrintSelectedPages  ();


        ObservableCollection<PrintQueue>    AllPrinters  { get; }
        TwoWayBindingValue<PrintQueue>      SelectedPrinter { get; }

        ObservableCollection<PageMediaSize> CurrentPageFormats      { get; }
        TwoWayBindingValue<PageMediaSize>   SelectedPageFormat      { get; }

        /// <summary>
        /// Both optional flags default to true when omitted.
        /// </summary>
        void        AdaptDialogElements(bool update_textbox = true, bool set_radiobuttons = true);

        void        Clear();

        /// <summary>
        /// The option types are nullable, so null is a valid entry in these lists and a valid
        /// selection.
        /// </summary>
        ObservableCollection<Duplexing?> DuplexFormats { get; }
        TwoWayBindingValue<Duplexing?> SelectedDuplexFormat { get; }

        TwoWayBindingValue<bool> Collation { get; }

        ObservableCollection<Stapling?> Stapling { get; }
        TwoWayBindingValue<Stapling?> SelectedStapling { get; }

        bool IsPagesValueValid(string pagesText);

        ObservableCollection<OutputColor?> OutColor { get; }
        TwoWayBindingValue<OutputColor?> SelectedOutColor { get; }

        ObservableCollection<InputBin?> InputBin { get; }
        TwoWayBindingValue<InputBin?> SelectedInputBin { get; }

        TwoWayBindingValue<int> SelectedNumCopies { get; }
    }
}
