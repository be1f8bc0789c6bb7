/*
 * Holds the state of a print preview dialog. The pages become numbered PrintPreviewItems, all
 * selected at first. The constructor fills the printer list from the local print server, picks the
 * default queue or else the first one, and loads that printer's capabilities. Each change of the
 * selected printer reloads the capability lists through AdaptDialogElements and preselects the
 * values of the printer's default ticket. PrintSelectedPages copies the chosen values into a clone
 * of the default ticket and writes the selected pages as one batch of visuals through an XPS
 * writer on the queue. Clear empties the pages, the lists and the printer choice.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    /// <summary>
    /// Print preview of the pages of a project (as rendered by iProject.PrintAllPages): lists the
    /// printers and the capabilities of the selected one, and prints the selected pages, each
    /// scaled to fit the chosen paper.
    /// </summary>
    public class PrintProjectPreviewVM : IPrintProjectPreviewVM
    {
        private PrintPreviewItem[] _PreviewPages;

        public PrintProjectPreviewVM(string windowCaption, BitmapSource[] pages)
        {
            WindowCaption = windowCaption;
            // Example: three bitmaps give items numbered 1, 2 and 3 in their order in the array.
            _PreviewPages = pages.Select((p, i) => new PrintPreviewItem(i + 1, p)).ToArray();

            AllPrinters = new ObservableCollection<PrintQueue>();
            SelectedPrinter = new TwoWayBindingValue<PrintQueue>();
            CurrentPageFormats = new ObservableCollection<PageMediaSize>();
            SelectedPageFormat = new TwoWayBindingValue<PageMediaSize>();
            DuplexFormats = new ObservableCollection<Duplexing?>();
            SelectedDuplexFormat = new TwoWayBindingValue<Duplexing?>();
            Collation = new TwoWayBindingValue<bool>();
            Stapling = new ObservableCollection<Stapling?>();
            SelectedStapling = new TwoWayBindingValue<Stapling?>();
            OutColor = new ObservableCollection<OutputColor?>();
            SelectedOutColor = new TwoWayBindingValue<OutputColor?>();
            InputBin = new ObservableCollection<InputBin?>();
            SelectedInputBin = new TwoWayBindingValue<InputBin?>();
            // One copy at the start; PrintSelectedPages raises any value below 1 to 1.
            SelectedNumCopies = new TwoWayBindingValue<int>() { Value = 1 };

            LocalPrintServer server = new LocalPrintServer();
            // Local queues and queues connected from other print servers are both listed.
            foreach (PrintQueue queue in server.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections }))
                AllPrinters.Add(queue);
            PrintQueue defaultQueue = LocalPrintServer.GetDefaultPrintQueue();
            // The default queue is matched by FullName rather than by reference; without a match
            // the first printer is taken, and with no printer at all the selection stays null.
            SelectedPrinter.Value = AllPrinters.FirstOrDefault(q => q.FullName == defaultQueue.FullName) ?? AllPrinters.FirstOrDefault();
            // A new printer offers other capabilities.
            SelectedPrinter.PropertyChanged += (s, e) => AdaptDialogElements();
            AdaptDialogElements();
        }

        public string WindowCaption { get; private set; }

        public PrintPreviewItem[] PreviewPages { get { return _PreviewPages; } }

        public ObservableCollection<PrintQueue> AllPrinters { get; private set; }
        public TwoWayBindingValue<PrintQueue> SelectedPrinter { get; private set; }
        public ObservableCollection<PageMediaSize> CurrentPageFormats { get; private set; }
        public TwoWayBindingValue<PageMediaSize> SelectedPageFormat { get; private set; }
        public ObservableCollection<Duplexing?> DuplexFormats { get; private set; }
        public TwoWayBindingValue<Duplexing?> SelectedDuplexFormat { get; private set; }
        public TwoWayBindingValue<bool> Collation { get; private set; }
        public ObservableCollection<Stapling?> Stapling { get; private set; }
        public TwoWayBindingValue<Stapling?> SelectedStapling { get; private set; }
        public ObservableCollection<OutputColor?> OutColor { get; private set; }
        public TwoWayBindingValue<OutputColor?> SelectedOutColor { get; private set; }
        public ObservableCollection<InputBin?> InputBin { get; private set; }
        public TwoWayBindingValue<InputBin?> SelectedInputBin { get; private set; }
        public TwoWayBindingValue<int> SelectedNumCopies { get; private set; }

        /// <summary>
        /// Fills the capability lists from the selected printer and preselects the values of its
        /// default ticket. The flags belong to the view (pages text box, radio buttons), which
        /// reads the pages from PreviewPages.
        /// </summary>
        public void AdaptDialogElements(bool update_textbox = true, bool set_radiobuttons = true)
        {
            // The lists are emptied first, so with no printer they stay empty while the selected
            // values keep what they held.
            CurrentPageFormats.Clear();
            DuplexFormats.Clear();
            Stapling.Clear();
            OutColor.Clear();
            InputBin.Clear();
            PrintQueue queue = SelectedPrinter.Value;
            if (queue == null)
                return;

            PrintCapabilities capabilities = queue.GetPrintCapabilities();
            PrintTicket ticket = queue.DefaultPrintTicket;
            foreach (PageMediaSize size in capabilities.PageMediaSizeCapability)
                CurrentPageFormats.Add(size);
            foreach (Duplexing duplexing in capabilities.DuplexingCapability)
                DuplexFormats.Add(duplexing);
            foreach (Stapling stapling in capabilities.StaplingCapability)
                Stapling.Add(stapling);
            foreach (OutputColor color in capabilities.OutputColorCapability)
                OutColor.Add(color);
            foreach (InputBin bin in capabilities.InputBinCapability)
                InputBin.Add(bin);

            // The page format is matched by name against the default ticket, falling back to the
            // first size offered; it is null when the printer offers none.
            SelectedPageFormat.Value = CurrentPageFormats.FirstOrDefault(s => ticket.PageMediaSize != null && s.PageMediaSizeName == ticket.PageMediaSize.PageMediaSizeName) ?? CurrentPageFormats.FirstOrDefault();
            // The other selections copy the ticket's values directly, and these can be null where
            // the ticket does not specify them.
            SelectedDuplexFormat.Value = ticket.Duplexing;
            SelectedStapling.Value = ticket.Stapling;
            SelectedOutColor.Value = ticket.OutputColor;
            SelectedInputBin.Value = ticket.InputBin;
            // True only when the ticket asks for Collated; a missing value counts as not collated.
            Collation.Value = ticket.Collation == System.Printing.Collation.Collated;
        }

        /// <summary>
        /// Accepts page numbers and ranges separated by commas, such as "1,3-5"; every number must
        /// be a page of the preview and a range must not run backwards.
        /// </summary>
        public bool IsPagesValueValid(string pagesText)
        {
            if (string.IsNullOrWhiteSpace(pagesText))
                return false;

            // Example with 4 pages: "1,3-4" passes; "1,3-5" fails since 5 > 4; "4-2" fails as
            // backwards; "2-" fails because the empty bound does not parse; "1-2-3" fails with
            // three bounds.
            foreach (string part in pagesText.Split(','))
            {
                string[] bounds = part.Split('-');
                if (bounds.Length > 2)
                    return false;
                int from, to;
                // A single number has one bound, so from and to both read that same bound.
                if (!int.TryParse(bounds[0].Trim(), out from) || !int.TryParse(bounds[bounds.Length - 1].Trim(), out to))
                    return false;
                if (from < 1 || to > _PreviewPages.Length || from > to)
                    return false;
            }
            return true;
        }

        public void PrintSelectedPages()
        {
            PrintQueue queue = SelectedPrinter.Value;
            // Only pages whose IsSelected is true are printed, and nothing is printed without a
            // printer or a selected page.
            PrintPreviewItem[] pages = _PreviewPages.Where(p => p.IsSelected.Value).ToArray();
            if (queue == null || pages.Length == 0)
                return;

            // Cloned so that the queue's own default ticket is not altered by the settings below.
            PrintTicket ticket = queue.DefaultPrintTicket.Clone();
            ticket.PageMediaSize = SelectedPageFormat.Value ?? ticket.PageMediaSize;
            // Null selections are written into the ticket as they are.
            ticket.Duplexing = SelectedDuplexFormat.Value;
            ticket.Stapling = SelectedStapling.Value;
            ticket.OutputColor = SelectedOutColor.Value;
            ticket.InputBin = SelectedInputBin.Value;
            ticket.Collation = Collation.Value ? System.Printing.Collation.Collated : System.Printing.Collation.Uncollated;
            ticket.CopyCount = Math.Max(1, SelectedNumCopies.Value);

            // Width and Height are nullable, so these values are used when the media size does not
            // give them.
            double pageWidth = ticket.PageMediaSize.Width ?? 793.7;   // A4 in 1/96 inch
            double pageHeight = ticket.PageMediaSize.Height ?? 1122.5;

            XpsDocumentWriter writer = PrintQueue.CreateXpsDocumentWriter(queue);
            // The same ticket serves as both the job ticket and the document ticket.
            var collator = writer.CreateVisualsCollator(ticket, ticket);
            collator.BeginBatchWrite();
            foreach (PrintPreviewItem page in pages)
            {
                // Each page keeps its aspect ratio and is scaled to fit the paper.
                double scale = Math.Min(pageWidth / page.Page.Width, pageHeight / page.Page.Height);
                // Example: a 1000×1000 image on 793.7×1122.5 paper scales by min(0.7937, 1.1225) =
                // 0.7937 and is drawn 793.7 wide and high from the top-left corner.
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext dc = visual.RenderOpen())
                    dc.DrawImage(page.Page, new Rect(0, 0, page.Page.Width * scale, page.Page.Height * scale));
                // Each visual becomes one page of the job, and EndBatchWrite closes the job after
                // the last one.
                collator.Write(visual);
            }
            collator.EndBatchWrite();
        }

        public void Clear()
        {
            // An empty array rather than null, so IsPagesValueValid then rejects any input and
            // PrintSelectedPages finds no page to print.
            _PreviewPages = new PrintPreviewItem[0];
            AllPrinters.Clear();
            CurrentPageFormats.Clear();
            DuplexFormats.Clear();
            Stapling.Clear();
            OutColor.Clear();
            InputBin.Clear();
            SelectedPrinter.Value = null;
        }
    }
}
