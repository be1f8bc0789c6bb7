using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// zeigt ein liste von fehlern in einer liste an
    /// </summary>
    public partial class BuildErrorListWindow
    {
        public BuildErrorListWindow(BuildErrorListViewModel list)
        {
            // The data context is set before InitializeComponent so the XAML bindings find the
            // view model as they are created.
            DataContext = list;

            this.InitializeComponent();
        }

        public BuildErrorViewModel Selected
        {
            // Null when no row is selected or the selected item is not a BuildErrorViewModel.
            get { return dataGridErrors.SelectedItem as BuildErrorViewModel; }
        }
    }

    /// <summary>
    /// anzeigen einer liste von emldungen
    /// </summary>
    public class BuildErrorListViewModel
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="errorList">Die Liste der BuildError Objekten die bei der Erstellung einer <see cref = "BuildErrorListViewModel" />, der zum Erstellen übergeben wurde.</param>
        /// <param name="msg">Message-Objekt zum Aufrufen der neuen InsertParameterToString-Methode</param>
        public BuildErrorListViewModel(List<IBuildError> errorList, iMessages msg)
        {
            // Kept so the sort overloads that take raw errors can build rows with the same
            // translations.
            Messages = msg;
            // Each error becomes one row in input order; an exception from one error's detail
            // lookup aborts the whole construction.
            ErroList = new ObservableCollection<BuildErrorViewModel>();
            foreach (var error in errorList)
            {
                ErroList.Add(new BuildErrorViewModel(error, msg));
            }
            Detail = new InfoDetail();
            // Sollte eigentlich nicht notwendig sein - aber das bindung im xaml greift 
            // nicht richtig (oder mach keine Probleme wenn man die Message direkt holt)
            WindowsHeader = msg.Get(WINDOW_HEADER_ID);
            // These texts are read once here; a later change to the message source does not update
            // them.
            InfoText = msg.Get(WINDOW_TEXT_ID);
            HeaderError = msg.Get(LIST_HEADER_ID);
            HeaderErrorDetail = msg.Get(List_HEADER_DETAIL_ID);
            HeaderErrorSource = msg.Get(LIST_HEADER_SOURCE_ID);
        }

        /// <summary>
        /// Id für der Message für Fenster text
        /// </summary>
        public const string WINDOW_TEXT_ID = "Cyvofen_Id_Messages_BuildErrorListViewModel_Text";

        /// <summary>
        /// Id für der Message for Fenster titel
        /// </summary>
        public const string WINDOW_HEADER_ID = "Cyvofen_Id_Messages_BuildErrorListViewModel_Header";

        /// <summary>
        /// id für die message für die error spalte
        /// </summary>
        public const string LIST_HEADER_ID = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDescription";

        /// <summary>
        /// id für die message für die error detail spalte
        /// </summary>
        public const string List_HEADER_DETAIL_ID = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderErrorDetail";

        /// <summary>
        /// id für die message für quell projekt spalte
        /// </summary>
        public const string LIST_HEADER_SOURCE_ID = "Cyvofen_Id_Messages_BuildErrorListViewModel_HeaderSourceProject";


        /// <summary>
        /// Message Objekt, benötigt, um die neue InsertParameterToString-Methode im BuildErrorViewModel aufrufen zu können
        /// </summary>
        public iMessages Messages { get; set; }

        /// <summary>
        /// fenster titel
        /// </summary>
        public string WindowsHeader { get; private set; }

        /// <summary>
        /// info text
        /// </summary>
        public string InfoText { get; private set; }

        /// <summary>
        /// beschriftung der Errror beschributng
        /// </summary>
        public string HeaderError { get; private set; }

        /// <summary>
        /// beschriftung hat error detail
        /// </summary>
        public string HeaderErrorDetail { get; private set; }

        /// <summary>
        /// beschriftung hat error detail
        /// </summary>
        public string HeaderErrorSource { get; private set; }

        /// <summary>
        /// objekte mit error text
        /// </summary>
        public ObservableCollection<BuildErrorViewModel> ErroList { get; set; }

        public InfoDetail Detail { get; set; }

        /// <summary>
        /// Enthält die Liste mit den Errors, welche von der "BuildErrorListViewModel"-Klasse genutzt wird, um diese
        /// Objekte in eine sortierbare ObservableCollection zu speichern. Die enthaltenden Errors können somit sortiert 
        /// werden, um eine übersichtliche Darstellung und Lesbarkeit der Errors zu erreichen.
        /// </summary>
        /// <param name="errorList">Liste mit den Errors mit den für die Liste wichtigsten Attributen "ErrorDescription",
        /// "ErrorDetail" und "SourceProject"</param>
        /// <returns>Neue ObservableCollection, welche die für die Liste wichtigen Errors enthält und somit sortiert und gesondert
        /// angezeigt werden kann.</returns>
        public ObservableCollection<BuildErrorViewModel> Sort_ErrorDetailerst(List<IBuildError> errorList)
        {
            // New rows are built from the errors; the rows already in ErroList are neither reused
            // nor changed.
            ObservableCollection<BuildErrorViewModel> errorList2 = new ObservableCollection<BuildErrorViewModel>();
            foreach (var error in errorList)
            {
                errorList2.Add(new BuildErrorViewModel(error, this.Messages));
            }
            return Sort_ErrorDetailerst(errorList2);
        }

        /// <summary>
        /// Sortiert Errors in der "BuildErrorListViewModel"-Klasse nach dem Attribut "ErrorDetail", bevor sortiert wird, werden diese Errors in eine andere Liste gespeichert
        /// </summary>
        /// <param name="errorList">Zu übergebende Liste mit den Errors im Typ "BuildErrorViewModel", welche sortiert werden soll</param>
        /// <returns>Neue ObservableCollection mit den sortierten Errors im Typ "BuildErrorViewModel"</returns>
        public ObservableCollection<BuildErrorViewModel> Sort_ErrorDetailerst(ObservableCollection<BuildErrorViewModel> errorList)
        {
            // A null or empty input is returned as the same object, not a fresh collection.
            ObservableCollection<BuildErrorViewModel> result = errorList;
            List<BuildErrorViewModel> res2 = new List<BuildErrorViewModel>();
            if (errorList != null && errorList.Count > 0)
            {
                res2.AddRange(errorList);
                // OrderBy is a stable sort with the default string comparer, so rows with equal
                // detail keep their incoming order and null details come first.
                res2 = res2.OrderBy(o => o.ErrorDetail).ToList();
                result = new ObservableCollection<BuildErrorViewModel>();
                // The result is a new collection; the caller must assign it to ErroList for the
                // grid to show the new order.
                res2.ForEach(m => result.Add(m));
            }
            return result;
        }

        /// <summary>
        /// Sortiert Errors in der "BuildErrorListViewModel"-Klasse nach dem Attribut "ErrorDescription", bevor sortiert wird, werden diese Errors in eine andere Liste gespeichert
        /// </summary>
        /// <param name="errorList">Zu übergebende Liste mit den Errors im Typ "BuildErrorViewModel", welche sortiert werden soll</param>
        /// <returns>Neue ObservableCollection mit den sortierten Errors im Typ "BuildErrorViewModel"</returns>
        public ObservableCollection<BuildErrorViewModel> Sort_ErrorDescription(List<IBuildError> errorList)
        {
            ObservableCollection<BuildErrorViewModel> errorList2 = new ObservableCollection<BuildErrorViewModel>();
            foreach (var error in errorList)
            {
                errorList2.Add(new BuildErrorViewModel(error, this.Messages));
            }
            return Sort_ErrorDescription(errorList2);
        }

        /// <summary>
        /// Sortiert Errors in der "BuildErrorListViewModel"-Klasse nach dem Attribut "ErrorDescription", bevor sortiert wird, werden diese Errors in eine andere Liste gespeichert
        /// </summary>
        /// <param name="errorList">Zu übergebende Liste mit den Errors im Typ "BuildErrorViewModel", welche sortiert werden soll</param>
        /// <returns>Neue ObservableCollection mit den sortierten Errors im Typ "BuildErrorViewModel"</returns>
        public ObservableCollection<BuildErrorViewModel> Sort_ErrorDescription(ObservableCollection<BuildErrorViewModel> errorList)
        {
            ObservableCollection<BuildErrorViewModel> result = errorList;
            List<BuildErrorViewModel> res2 = new List<BuildErrorViewModel>();
            if (errorList != null && errorList.Count > 0)
            {
                res2.AddRange(errorList);
                // Sorting by description uses the same stable order and null handling as the sort
                // by detail.
                res2 = res2.OrderBy(o => o.ErrorDescription).ToList();
                result = new ObservableCollection<BuildErrorViewModel>();
                res2.ForEach(m => result.Add(m));
            }
            return result;
        }
    }
}
