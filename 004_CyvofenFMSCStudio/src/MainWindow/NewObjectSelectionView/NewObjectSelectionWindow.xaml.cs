/*
 * Shows a tree of objects taken from a provider, filtered to the given type names and grouped by
 * category, and reports the object the user picks through Event_NewObjectsSelected. The
 * constructor checks its inputs, subscribes to the provider's change event and builds the tree
 * once. Each later change rebuilds the tree from either the allowed objects or all objects,
 * depending on a flag fixed at construction. The commit button and a double-click both end in
 * commitObjectAuswahlItem. Cancel, Escape and closing only hide the window, so the same instance
 * can be shown again. Dispose removes the three handlers the constructor added.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;
using System.Windows.Input;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Cyvofen.FMSCStudio.MainWindow.NewObjectSelectionView
{
	/// <summary>
	/// Interaction logic for NewObjectSelectionWindow.xaml
	/// </summary>
	public partial class NewObjectSelectionWindow : Window, IDisposable
	{

        /// <summary>
        /// Takes an array, but commitObjectAuswahlItem always passes exactly one element.
        /// </summary>
        public delegate void EventHandler_NewObjectsSelected(iBaseObject[] newProjectObjects);
        public event EventHandler_NewObjectsSelected Event_NewObjectsSelected;

        private void OnNewObjectsSelected(iBaseObject[] newProjectObjects)
        {
            // With no subscribers, raising the event does nothing.
            if (Event_NewObjectsSelected != null) { Event_NewObjectsSelected(newProjectObjects); }
        }

        iBaseObjectProvider _BaseObjectProvider;
        /// <summary>
        /// When true, a commit calls Close, which the Closing handler turns into hiding the window.
        /// </summary>
        bool _SingleObjectCloseAfterSelection;
        /// <summary>
        /// Chooses between AllowedBaseObjects and AllBaseObjects on every build of the tree, both
        /// in the constructor and after provider changes.
        /// </summary>
        bool _AllowedObjectsOnly;
        string[] _ObjectTypes;

		private ErrorConfig _EC = new ErrorConfig(
			Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 200);

        /// <summary>
        /// Sortierung innerhalb der Gruppe Device
        /// </summary>
        Dictionary<int, string> _DeviceSortOrder = new Dictionary<int, string>()
        {
            { 0, "profi" },
            { 1, "advanced" },
            { 2, "basic" },
            { 3, "eco" }
        };

        /// <summary>
        ///  Sortierung der Kategorie
        /// </summary>
        Dictionary<int, string> _DeviceCategorySortOrder = new Dictionary<int, string>()
        {
            { 0, "cyvofen_id_category_device_master" },
            { 1, "cyvofen_id_category_device_master_fmpc" },
            { 2, "cyvofen_id_category_device_digital_io_slaves" },
            { 3, "cyvofen_id_category_device_communication_slaves" }
        };

        public NewObjectSelectionWindow(String[] objectTypes, iBaseObjectProvider baseObjectProvider, bool AllowedObjectsOnly, bool SingleObjectCloseAfterSelection)
		{
			InitializeComponent();

            _AllowedObjectsOnly = AllowedObjectsOnly;
            _SingleObjectCloseAfterSelection = SingleObjectCloseAfterSelection;
            _ObjectTypes = objectTypes;

            // A null provider throws error 1/1 before any handler is subscribed.
            if (baseObjectProvider == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }

            _BaseObjectProvider = baseObjectProvider;
            _BaseObjectProvider.EventAllowedBaseObjectsChanged += handler_BaseObjectProvider_EventAllowedBaseObjectsChanged;

            // objectTypes must itself be non-null because Any is called on it; a null or empty
            // entry throws error 2/1.
            if (objectTypes.Any(objectType => String.IsNullOrEmpty(objectType)))
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }

            KeyDown += handler_ObjectSelectionWindow_KeyDown;
            Closing += handler_ObjectSelectionWindow_Closing;

            // Any exception while building the tree is wrapped as error 3/1. The inner Error is
            // kept only when the cause was an FE_ErrorException.
            try
            {
                if (_AllowedObjectsOnly)
                {
                    generateContent(objectTypes, _BaseObjectProvider.AllowedBaseObjects);
                }
                else
                {
                    generateContent(objectTypes, _BaseObjectProvider.AllBaseObjects);
                }
            }
            catch (Exception ex)
            {
                Error error = new Error(_EC, 3, 1);
                if (ex is FE_ErrorException) { error.Inner = ((FE_ErrorException)ex).error; }
                throw new FE_ErrorException(error);
            }

            // Window texts are localised only when a global message store exists.
            if (Messages.Global != null) { AutoMessageWpfWindow.SetText(this, Messages.Global); }
        }

        /// <summary>
        /// The passed array is not used; the objects are read again from the sender according to
        /// _AllowedObjectsOnly.
        /// </summary>
        void handler_BaseObjectProvider_EventAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
		{
            if (_AllowedObjectsOnly)
            {
                generateContent(_ObjectTypes, sender.AllowedBaseObjects);
            }
            else
            {
                generateContent(_ObjectTypes, sender.AllBaseObjects);
            }
        }

		void handler_ObjectSelectionWindow_Closing(object sender, CancelEventArgs e)
		{
            // Cancelling keeps the window alive and only collapses it. This also covers the Close
            // call in commitObjectAuswahlItem.
            e.Cancel = true;
            this.Visibility = Visibility.Collapsed;
        }

		void handler_ObjectSelectionWindow_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
			this.Visibility = Visibility.Collapsed;
			}
		}

		#region Button Input Handler Input
		/// <summary>
		/// Cancel-Button im Dialog "Neues Objekt" 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void handler_Cyvofen_Id_Gui_Button_Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Create-Button im Dialog "Neues Objekt"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void handler_Cyvofen_Id_Gui_Button_Commit_Click(object sender, RoutedEventArgs e)
		{
			commitObjectAuswahlItem();
		}

		/// <summary>
		/// Doppelclick im Dialog "Neues Objekt"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void handler_ObjectAuswahlItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			commitObjectAuswahlItem();
		}

		/// <summary>
		/// Objektauswahl mit Create-Button oder Doppelclick abschließen
		/// </summary>
        private void commitObjectAuswahlItem()
        {
            // Group headers are plain TreeViewItems, so a selected group commits nothing; only
            // NewObjectSelectionElement items do.
            if (treeView_AvailableObjects.SelectedItem is NewObjectSelectionElement)
            {
                NewObjectSelectionElement objAsItem = (NewObjectSelectionElement)treeView_AvailableObjects.SelectedItem;
                // The event fires only when the element holds an object, but the window may still
                // close below even when it holds none.
                if (objAsItem.BaseObject != null)
                {
                    OnNewObjectsSelected(new iBaseObject[1] { objAsItem.BaseObject });
                }
                if (_SingleObjectCloseAfterSelection) Close();
            }
        }
        #endregion

        /// <summary>
        /// Füllt den Treeview mit Inhalten des Core-Libs
        /// </summary>
        /// <param name="objectTypes"></param>
        /// <param name="baseObjects"></param>
        private void generateContent(string[] objectTypes, iBaseObject[] baseObjects)
        {
            // A null array leaves the current tree as it is; otherwise the tree is rebuilt from
            // scratch.
            if (baseObjects != null)
            {
                // Baum säubern
                treeView_AvailableObjects.Items.Clear();
                // Liste zur Überprüfung ob Gruppe schon angelegt wurde
                List<string> groupList = new List<string>();

                    // Top-level groups are ordered by their Tag, the category index set below, in
                    // ascending order.
                    treeView_AvailableObjects.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Tag", ListSortDirection.Ascending));
                    


                // FMSC Objekte durchlaufen
                foreach (iBaseObject bo in baseObjects.Where(bo => objectTypes.Contains(bo.Typ)))
                {
                    // Ist Gruppe ({controlpanel...}) schon vorhanden?
                    if (!groupList.Contains(bo.Category))
                    {
                        // Neue Gruppe
                        TreeViewItem tvGroup = new TreeViewItem();

                        // The header shows the localised text, while Name keeps the raw category
                        // so that items can find their group below.
                        tvGroup.Header = Messages.Global.Get(bo.Category);
                        tvGroup.Name = bo.Category;
                        // Sort Order für Gruppe (Category)
                        var reslut = _DeviceCategorySortOrder.FirstOrDefault(kvp => kvp.Value.Equals(bo.Category, StringComparison.InvariantCultureIgnoreCase));
                        tvGroup.Tag = reslut.Key;

                        tvGroup.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("Tag", ListSortDirection.Ascending));
                        treeView_AvailableObjects.Items.Add(tvGroup);
                        groupList.Add(bo.Category);
                    }

                    // Durchlaufe alle vorhandenen Gruppen
                    foreach (TreeViewItem tvGroup in treeView_AvailableObjects.Items)
                    {
                        // Item gehört zur Gruppe des FMSC Objekts
                        if (tvGroup.Name == bo.Category)
                        {
                            try
                            {
                                NewObjectSelectionElement tvItemObject = new NewObjectSelectionElement(bo);
                                tvItemObject.MouseDoubleClick += handler_ObjectAuswahlItem_MouseDoubleClick;
                                tvItemObject.Name = bo.Id;
                                // Sort Order für 2. Ebene (Device)
                                var resultIn = _DeviceSortOrder.FirstOrDefault(kvp => Regex.Match(bo.Id.ToLower(), kvp.Value).Success);

                                tvItemObject.Tag = resultIn.Key;

                                tvGroup.Items.Add(tvItemObject);
                                tvGroup.Items.Refresh();
                                // Stops after the first matching group so each object is added
                                // only once.
                                break;
                            }
                            catch (Exception ex)
                            {
                                // Error 1/2 carries the Id of the object that failed to be added.
                                Error error = new Error(_EC, 1, 2, bo.Id);
                                if (ex is FE_ErrorException) { error.Inner = ((FE_ErrorException)ex).error; }
                                throw new FE_ErrorException(error);
                            }
                        }
                    }
                }

                // Controlpanel aufklappen wenn einziges Item
                if (treeView_AvailableObjects.Items.Count == 1) { ((TreeViewItem)treeView_AvailableObjects.Items[0]).IsExpanded = true; }

                // Baum anzeigen
                treeView_AvailableObjects.Items.Refresh();
            }
        }

		 public void Dispose()
		 {
			// Undoes the subscriptions made in the constructor so the provider no longer holds
			// this window through its event.
			_BaseObjectProvider.EventAllowedBaseObjectsChanged -= handler_BaseObjectProvider_EventAllowedBaseObjectsChanged;
			KeyDown -= handler_ObjectSelectionWindow_KeyDown;
			Closing -= handler_ObjectSelectionWindow_Closing;
		 }
	}
}
