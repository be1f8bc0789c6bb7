using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.PrjFolder;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    /// <summary>
    /// Print preview of the main project: the pages the project prints itself, the printers of
    /// this computer with their capabilities, and printing of the selected pages.
    /// </summary>
    public class PrintProjectPreviewVM : IPrintProjectPreviewVM
    {
        private readonly IProjectFolder _ProjectFolder;
        private PrintPreviewItem[] _PreviewPages;

        public PrintProjectPreviewVM(IProjectFolder projectFolder)
        {
            _ProjectFolder = projectFolder;
            iProject project = (iProject)projectFolder.MainProject;
            WindowCaption = Messages.Global.Get(kID.HelpTopics.PrintProject) + " " + project.Name;
            _PreviewPages = project.PrintAllPages().Select((page, i) => new PrintPreviewItem(page, i + 1)).ToArray();

            AllPrinters = new ObservableCollection<PrintQueue>(new LocalPrintServer().GetPrintQueues(
                new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections }));
            CurrentPageFormats = new ObservableCollection<PageMediaSize>();
            DuplexFormats = new ObservableCollection<Duplexing?>();
            Stapling = new ObservableCollection<System.Printing.Stapling?>();
            OutColor = new ObservableCollection<OutputColor?>();
            InputBin = new ObservableCollection<System.Printing.InputBin?>();
            SelectedPageFormat = new TwoWayBindingValue<PageMediaSize>();
            SelectedDuplexFormat = new TwoWayBindingValue<Duplexing?>();
            SelectedStapling = new TwoWayBindingValue<System.Printing.Stapling?>();
            SelectedOutColor = new TwoWayBindingValue<OutputColor?>();
            SelectedInputBin = new TwoWayBindingValue<System.Printing.InputBin?>();
            Collation = new TwoWayBindingValue<bool> { Value = true };
            SelectedNumCopies = new TwoWayBindingValue<int> { Value = 1 };
            PagesText = new TwoWayBindingValue<string>();
            AllPagesSelected = new TwoWayBindingValue<bool>();

            SelectedPrinter = new TwoWayBindingValue<PrintQueue>();
            SelectedPrinter.PropertyChanged += (s, e) => AdaptDialogElements(false, false);
            PrintQueue defaultQueue = LocalPrintServer.GetDefaultPrintQueue();
            SelectedPrinter.Value = AllPrinters.FirstOrDefault(q => q.FullName == defaultQueue.FullName) ?? AllPrinters.FirstOrDefault();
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
        public ObservableCollection<System.Printing.Stapling?> Stapling { get; private set; }
        public TwoWayBindingValue<System.Printing.Stapling?> SelectedStapling { get; private set; }
        public ObservableCollection<OutputColor?> OutColor { get; private set; }
        public TwoWayBindingValue<OutputColor?> SelectedOutColor { get; private set; }
        public ObservableCollection<System.Printing.InputBin?> InputBin { get; private set; }
        public TwoWayBindingValue<System.Printing.InputBin?> SelectedInputBin { get; private set; }
        public TwoWayBindingValue<int> SelectedNumCopies { get; private set; }

        /// <summary>
        /// The selected pages as text, for example "1-3,5".
        /// </summary>
        public TwoWayBindingValue<string> PagesText { get; private set; }

        /// <summary>
        /// True while every page is selected.
        /// </summary>
        public TwoWayBindingValue<bool> AllPagesSelected { get; private set; }

        /// <summary>
        /// Refills the choices from the selected printer, keeping a chosen value it still offers;
        /// on request the page text and the all-pages switch follow the selected pages.
        /// </summary>
        public void AdaptDialogElements(bool update_textbox = true, bool set_radiobuttons = true)
        {
            PrintQueue queue = SelectedPrinter.Value;
            if (queue != null)
            {
                PrintCapabilities caps = queue.GetPrintCapabilities();
                PrintTicket ticket = queue.UserPrintTicket ?? queue.DefaultPrintTicket;
                SelectedPageFormat.Value = refill(CurrentPageFormats, caps.PageMediaSizeCapability, SelectedPageFormat.Value ?? ticket.PageMediaSize,
                    (a, b) => a.PageMediaSizeName == b.PageMediaSizeName);
                SelectedDuplexFormat.Value = refill(DuplexFormats, caps.DuplexingCapability.Select(d => (Duplexing?)d), SelectedDuplexFormat.Value ?? ticket.Duplexing, (a, b) => a == b);
                SelectedStapling.Value = refill(Stapling, caps.StaplingCapability.Select(d => (System.Printing.Stapling?)d), SelectedStapling.Value ?? ticket.Stapling, (a, b) => a == b);
                SelectedOutColor.Value = refill(OutColor, caps.OutputColorCapability.Select(d => (OutputColor?)d), SelectedOutColor.Value ?? ticket.OutputColor, (a, b) => a == b);
                SelectedInputBin.Value = refill(InputBin, caps.InputBinCapability.Select(d => (System.Printing.InputBin?)d), SelectedInputBin.Value ?? ticket.InputBin, (a, b) => a == b);
                if (caps.MaxCopyCount.HasValue && SelectedNumCopies.Value > caps.MaxCopyCount.Value)
                    SelectedNumCopies.Value = caps.MaxCopyCount.Value;
            }
            if (update_textbox)
                PagesText.Value = pagesToText(_PreviewPages.Where(p => p.IsSelected.Value).Select(p => p.PageNumber));
            if (set_radiobuttons)
                AllPagesSelected.Value = _PreviewPages.All(p => p.IsSelected.Value);
        }

        private static T refill<T>(ObservableCollection<T> target, IEnumerable<T> offered, T wanted, Func<T, T, bool> same)
        {
            target.Clear();
            foreach (T value in offered)
                target.Add(value);
            T found = target.FirstOrDefault(v => wanted != null && same(v, wanted));
            return found != null ? found : target.FirstOrDefault();
        }

        private static string pagesToText(IEnumerable<int> pages)
        {
            var parts = new List<string>();
            int[] sorted = pages.OrderBy(p => p).ToArray();
            for (int i = 0; i < sorted.Length; i++)
            {
                int start = sorted[i];
                while (i + 1 < sorted.Length && sorted[i + 1] == sorted[i] + 1)
                    i++;
                parts.Add(start == sorted[i] ? start.ToString() : start + "-" + sorted[i]);
            }
            return string.Join(",", parts);
        }

        /// <summary>
        /// Page numbers and ranges separated by commas, each between 1 and the page count,
        /// for example "1-3,5".
        /// </summary>
        public bool IsPagesValueValid(string pagesText)
        {
            return parsePages(pagesText) != null;
        }

        private List<int> parsePages(string pagesText)
        {
            if (string.IsNullOrWhiteSpace(pagesText))
                return null;
            var pages = new List<int>();
            foreach (string part in pagesText.Split(','))
            {
                string[] range = part.Split('-');
                int from, to;
                if (range.Length > 2 || !int.TryParse(range[0].Trim(), out from))
                    return null;
                to = from;
                if (range.Length == 2 && !int.TryParse(range[1].Trim(), out to))
                    return null;
                if (from < 1 || to < from || to > _PreviewPages.Length)
                    return null;
                pages.AddRange(Enumerable.Range(from, to - from + 1));
            }
            return pages;
        }

        /// <summary>
        /// Selects exactly the pages of a valid page text.
        /// </summary>
        public void SelectPages(string pagesText)
        {
            List<int> pages = parsePages(pagesText);
            if (pages == null)
                return;
            foreach (PrintPreviewItem item in _PreviewPages)
                item.IsSelected.Value = pages.Contains(item.PageNumber);
            AdaptDialogElements(false, true);
        }

        public void PrintSelectedPages()
        {
            PrintQueue queue = SelectedPrinter.Value;
            PrintPreviewItem[] pages = _PreviewPages.Where(p => p.IsSelected.Value).ToArray();
            if (queue == null || pages.Length == 0)
                return;

            PrintTicket ticket = (queue.UserPrintTicket ?? queue.DefaultPrintTicket).Clone();
            ticket.PageMediaSize = SelectedPageFormat.Value ?? ticket.PageMediaSize;
            ticket.Duplexing = SelectedDuplexFormat.Value;
            ticket.Stapling = SelectedStapling.Value;
            ticket.OutputColor = SelectedOutColor.Value;
            ticket.InputBin = SelectedInputBin.Value;
            ticket.Collation = Collation.Value ? System.Printing.Collation.Collated : System.Printing.Collation.Uncollated;
            ticket.CopyCount = SelectedNumCopies.Value;

            var document = new FixedDocument();
            foreach (PrintPreviewItem item in pages)
            {
                var page = new FixedPage
                {
                    Width = ticket.PageMediaSize.Width ?? item.Page.Width,
                    Height = ticket.PageMediaSize.Height ?? item.Page.Height,
                };
                page.Children.Add(new Image { Source = item.Page, Width = page.Width, Height = page.Height, Stretch = Stretch.Uniform });
                var content = new PageContent();
                ((IAddChild)content).AddChild(page);
                document.Pages.Add(content);
            }
            PrintQueue.CreateXpsDocumentWriter(queue).Write(document, ticket);
        }

        public void Clear()
        {
            _PreviewPages = new PrintPreviewItem[0];
        }
    }
}
