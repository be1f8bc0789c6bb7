using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Rules;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    /// <summary>
    /// Controller Class which handles everything that happens on PassiveViews Used page
    /// </summary>
    public class ProjectUsedContentVM : IDisposable
    {
        #region Fields
        /// <summary>
        /// Holds the selected sort mode as an index into ePrjFolderViewControl_SortMode. It is
        /// compared against the enum values cast to int in sortTreeViewContent and mySort.
        /// </summary>
        TwoWayBindingValue<Int64> _SortIndex = new TwoWayBindingValue<Int64>();
        private iProject _Project;
        //used AppModules
        readonly List<DataSourceAppModuleCategory> _UsedAppModuleCategories = new List<DataSourceAppModuleCategory>();
        readonly ObservableCollection<ProjectFolderUsedContentElementVM> _UsedAppModules = new ObservableCollection<ProjectFolderUsedContentElementVM>();
        //used Combinations
        readonly List<DataSourceCombinationCategory> _UsedCombinationCategories = new List<DataSourceCombinationCategory>();
        readonly ObservableCollection<ProjectFolderUsedContentCombinationElementVM> _UsedCombinations = new ObservableCollection<ProjectFolderUsedContentCombinationElementVM>();
        //DataSource
        readonly ObservableCollection<IDataSourceBase> _DataSource = new ObservableCollection<IDataSourceBase>();
        readonly TwoWayBindingValue<string> _SearchTextBox = new TwoWayBindingValue<string>();
        /// <summary>
        /// Starts true because the search box starts empty. sortTreeViewContent sets it to false
        /// whenever a non-blank search term is present.
        /// </summary>
        TwoWayBindingValue<bool> _ShowSearchMessage = new TwoWayBindingValue<bool>() { Value = true };
        #endregion //Fields


        #region Properties
        /// <summary>
        /// Tree structure which represents ItemSource for _PassiveUsedTreeview
        /// </summary>
        public ObservableCollection<IDataSourceBase> DataSource
        {
            get { return _DataSource; }
        }
        /// <summary>
        /// tuple that contains all enum values for sort mode
        /// </summary>
        public Array SortPossibilities
        {
            // Enum.GetValues builds a new array on every get. The order of the values must match
            // the numeric values that SortIndex is compared against.
            get { return Enum.GetValues(typeof(ePrjFolderViewControl_SortMode)); }
        }
        /// <summary>
        /// Current Index selected. READ ONLY
        /// </summary>
        public TwoWayBindingValue<Int64> SortIndex
        {
            get { return _SortIndex; }
        }

        /// <summary>
        /// TwoWayBingingValue pointer which is used to search text box in ProjectFolderUsedContent.xaml
        /// </summary>
        public TwoWayBindingValue<string> SearchTextBox
        {
            get { return _SearchTextBox; }
        }

        /// <summary>
        /// true if the search message is visible
        /// </summary>
        public TwoWayBindingValue<bool> ShowSearchMessage
        {
            get { return _ShowSearchMessage; }
        }

        #endregion //Properties


        #region Constructors
        /// <summary>
        /// Normal PassiveView creation
        /// </summary>
        /// <param name="project">Current project reference</param>
        public ProjectUsedContentVM(iProject project)
        {
            _Project = project;
            // These three subscriptions are undone in Dispose. Without that, the project would
            // keep this view model alive and keep calling into it.
            _Project.EventNewItemAdded += Project_EventNewItemAdded;
            _Project.EventItemDeleted += Project_EventItemDeleted;
            _Project.EventAppModuleListChanged += Project_EventAppModuleListChanged;

            // The categories must exist before elements are added, because addNewElement places
            // each app module into one of them.
            createAppModuleCategories();
            List<iPassivePort> appModuleAndCombinations = _Project.Get.PassivePort.OfAppModulesAndCombinations();
            foreach (iPassivePort appModuleOrCombination in appModuleAndCombinations)
            {
                addNewElement(appModuleOrCombination);
            }

            // Any change of the search text rebuilds DataSource.
            SearchTextBox.PropertyChanged += handler_NewSortRequired;
            // SortIndex is set before its handler is attached, so this assignment does not trigger
            // a sort. The tree is then built exactly once, by the call below.
            SortIndex.Value = 0; //After it was done this way normally at the beginning it will start sorting two times. We just need to set it here before we register event
            SortIndex.PropertyChanged += handler_NewSortRequired;
            sortTreeViewContent();
        }
        #endregion //Constructors


        #region Public Functions
        /// <summary>
        /// sorts and creates a search result, updates DataSource;
        /// </summary>
        private void sortTreeViewContent()
        {
            try
            {
                _DataSource.Clear();
                // This is a flat working copy of both lists. It works because the combination VM
                // is used as a ProjectFolderUsedContentElementVM. Removing search hits from the
                // copy leaves the fields untouched.
                List<ProjectFolderUsedContentElementVM> overAllList = new ObservableCollection<ProjectFolderUsedContentElementVM>(_UsedAppModules.Concat(_UsedCombinations)).ToList();
                List<ProjectFolderUsedContentElementVM> elementsForSearchResult = new List<ProjectFolderUsedContentElementVM>();
                // A whitespace-only search counts as no search. It clears the highlight flags and
                // shows the search message.
                if (!string.IsNullOrWhiteSpace(SearchTextBox.Value))
                {
                    ShowSearchMessage.Value = false;
                    // Matching is case-insensitive and substring-based. For example, "mod" matches
                    // a Name of "Module2" and a UserName of "MyMODE".
                    string searchTerm = SearchTextBox.Value.ToLowerInvariant();
                    foreach (ProjectFolderUsedContentElementVM element in overAllList)
                    {
                        bool isName = false;
                        bool isUserName = false;
                        if (element.Name.Value.ToLowerInvariant().Contains(searchTerm)) { isName = true; }
                        if (element.UserName.Value.ToLowerInvariant().Contains(searchTerm)) { isUserName = true; }

                        // Each flag is assigned only when it changes, so unchanged elements raise
                        // no property notifications.
                        if (element.IsNameSearchResult.Value != isName)
                        {
                            element.IsNameSearchResult.Value = isName;
                        }
                        if (element.IsUserNameSearchResult.Value != isUserName)
                        {
                            element.IsUserNameSearchResult.Value = isUserName;
                        }
                        if (isName || isUserName)
                        { elementsForSearchResult.Add(element); }
                    }
                }
                else
                {
                    foreach (ProjectFolderUsedContentElementVM element in overAllList)
                    {
                        // Highlights left over from the previous search are cleared, again without
                        // touching flags that are already false.
                        if (element.IsNameSearchResult.Value) { element.IsNameSearchResult.Value = false; }
                        if (element.IsUserNameSearchResult.Value) { element.IsUserNameSearchResult.Value = false; }
                    }
                    ShowSearchMessage.Value = true;
                }
                // Hits are taken out of the full list so that, in the flat modes, each element
                // appears exactly once: hits first, then the rest.
                foreach (ProjectFolderUsedContentElementVM searchResult in elementsForSearchResult)
                {
                    overAllList.Remove(searchResult);
                }

                // In category mode, DataSource receives only the category nodes, combination
                // categories before app module categories. Search hits are highlighted but not
                // moved to the top.
                if (SortIndex.Value == (int)ePrjFolderViewControl_SortMode.Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_Category)
                {
                    // Sub-items are re-sorted on every rebuild because elements are appended to
                    // categories in arrival order.
                    sortCombinationCategorySubItems();
                    sortAppModuleCategorySubItems();

                    foreach (DataSourceCombinationCategory category in _UsedCombinationCategories)
                    {
                        // Inside a combination category, the category node already shows the
                        // combination, so the name on each element is hidden.
                        showCombinationCategoryName(category, false);
                        _DataSource.Add(category);
                    }
                    foreach (DataSourceAppModuleCategory dataSourceAppModuleCategory in _UsedAppModuleCategories)
                    {
                        _DataSource.Add(dataSourceAppModuleCategory);
                    }
                }
                else if (SortIndex.Value != (int)ePrjFolderViewControl_SortMode.Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_Category)
                {
                    foreach (DataSourceCombinationCategory category in _UsedCombinationCategories)
                    {
                        // In the flat modes there is no category node, so each combination element
                        // shows its combination name itself.
                        showCombinationCategoryName(category, true);
                    }
                    if (elementsForSearchResult.Count > 0)
                    {
                        // Search hits are sorted among themselves and listed ahead of all other
                        // elements.
                        List<ProjectFolderUsedContentElementVM> dataSourceFosSearchResult = mySort(elementsForSearchResult);
                        foreach (ProjectFolderUsedContentElementVM element in dataSourceFosSearchResult)
                        { _DataSource.Add(element); }
                    }
                    // If SortIndex is outside the known modes, mySort returns an empty list, so no
                    // elements are listed.
                    List<ProjectFolderUsedContentElementVM> dataSourceFinal = mySort(overAllList);
                    foreach (ProjectFolderUsedContentElementVM element in dataSourceFinal)
                    { _DataSource.Add(element); }
                }
            }
            catch (Exception)
            {
                throw new Exception("sortTreeViewContent; Error while creating TreeView for AppModules and Combinations");
            }
        }

        /// <summary>
        /// Handles a click on an element: with Ctrl pressed the selection of the element is toggled,
        /// otherwise the element is selected alone.
        /// </summary>
        public void ElementClicked(ProjectFolderUsedContentElementVM target)
        {
            // Only the left Ctrl key toggles. With it held, just this port's selection flips, and
            // only this port is written back.
            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            { //Select according to target
                target.MyPassivePort.Status.Status_Select = !target.MyPassivePort.Status.Status_Select;
                _Project.Update(target.MyPassivePort);
            }
            else
            { //Multi Select No
                // Without Ctrl the clicked port becomes normal and selected. The list passed on
                // holds the port and its active ports, if any.
                target.MyPassivePort.Status.Status_Normal = true;
                target.MyPassivePort.Status.Status_Select = true;
                List<iDataItem> cancelelledItems = new List<iDataItem>();
                cancelelledItems.Add(target.MyPassivePort);
                List<iActivePort> activePorts = target.MyPassivePort.ActivePorts;
                if (activePorts != null)
                    cancelelledItems.AddRange(activePorts);

                // Every item in the list is handed first to the selection cancel and then to one
                // Update call, so the project is updated once for the whole group.
                _Project.CancelSelectionsWithoutUpdate(cancelelledItems);
                _Project.Update(cancelelledItems.ToArray());
            }
        }

        /// <summary>
        /// returns a list of all iPassiveports that are selected in this view
        /// </summary>
        /// <returns>all selected passive ports</returns>
        public List<iPassivePort> GetAllSelected()
        {
            var selectedPorts = new List<iPassivePort>();
            // Selection is read from each port's status, not from DataSource. Elements hidden by
            // the current search or layout are included.
            var selectedAppModules = _UsedAppModules.Where(item => item.MyPassivePort.Status.Status_Select);
            foreach (ProjectFolderUsedContentElementVM appModule in selectedAppModules)
            {
                selectedPorts.Add(appModule.MyPassivePort);
            }
            var selectedCombinations = _UsedCombinations.Where(item => item.MyPassivePort.Status.Status_Select);
            foreach (ProjectFolderUsedContentCombinationElementVM combination in selectedCombinations)
            {
                selectedPorts.Add(combination.MyPassivePort);
            }
            return selectedPorts;
        }

        /// <summary>
        /// Disposes resources
        /// </summary>
        public void Dispose()
        {
            _Project.EventNewItemAdded -= Project_EventNewItemAdded;
            _Project.EventItemDeleted -= Project_EventItemDeleted;
            _Project.EventAppModuleListChanged -= Project_EventAppModuleListChanged;

            foreach (DataSourceCombinationCategory category in _UsedCombinationCategories)
            {
                // This takes a local copy of the foreach variable before calling Dispose on it.
                DataSourceCombinationCategory myCopy = category;         //circumvents that for each doesnt know that category will not be changed
                myCopy.Dispose();
            }

            foreach (DataSourceAppModuleCategory category in _UsedAppModuleCategories)
            {
                DataSourceAppModuleCategory myCopy = category;         //circumvents that for each doesnt know that category will not be changed
                myCopy.Dispose();
            }
        }
        #endregion //Public Functions


        #region Private Functions
        /// <summary>
        /// sorts List of subItems of every activ Combination
        /// </summary>
        private void sortCombinationCategorySubItems()
        {
            foreach (DataSourceCombinationCategory category in _UsedCombinationCategories)
            {
                // Empty categories are skipped. Otherwise each sub-item is cast to the combination
                // element VM, and any other item type would throw InvalidCastException.
                if (category.SubItems.Count > 0)
                {
                    // Sub-items are rebuilt in call position order. Clear and re-add keep the same
                    // ObservableCollection instance that the tree is bound to.
                    List<IDataSourceBase> sortedList = category.SubItems.OrderBy(p => ((ProjectFolderUsedContentCombinationElementVM)p).CallPositionIntValue).ToList();
                    category.SubItems.Clear();
                    foreach (IDataSourceBase combination in sortedList)
                    {
                        category.SubItems.Add(combination);
                    }
                }
            }
        }

        /// <summary>
        /// sorts List of subItems needed for sorting by Category in ProjectFolderUesdContent
        /// </summary>
        private void sortAppModuleCategorySubItems()
        {
            //sortList in every Combination inside every Category that is Visible
            foreach (DataSourceAppModuleCategory category in _UsedAppModuleCategories)
            {
                // Only visible categories are sorted. Hidden ones keep their insertion order.
                if (category.IsVisible.Value)
                {
                    sortAppModuleSubItemsRecursive(category);
                }
            }
        }

        /// <summary>
        /// sorts the iDataships by their calling positions
        /// iTems are "taken out", sorted, put back into the list
        /// </summary>
        /// <param name="category">category of which the subitems should be sorted (also nested categories are called recursivly)</param>
        private void sortAppModuleSubItemsRecursive(DataSourceAppModuleCategory category)
        {
            List<DataSourceAppModuleCategory> nestedCategories = new List<DataSourceAppModuleCategory>();
            List<ProjectFolderUsedContentElementVM> elements = new List<ProjectFolderUsedContentElementVM>();

            //take out all nestedCategories and Elements from list
            foreach (var item in category.SubItems)
            {
                // Any sub-item that is not an element is treated as a nested category and sorted
                // depth-first before its parent is refilled.
                if (item is ProjectFolderUsedContentElementVM)
                {
                    elements.Add(item as ProjectFolderUsedContentElementVM);
                }
                else
                {
                    DataSourceAppModuleCategory nestedCategory = item as DataSourceAppModuleCategory;
                    sortAppModuleSubItemsRecursive(nestedCategory);
                    nestedCategories.Add(nestedCategory);                    
                }
            }
            {
                //sort Elements in list
                List<ProjectFolderUsedContentElementVM> sortedElements = elements.OrderBy(p => p.CallPositionIntValue).ToList();
                // After refilling, the category holds its elements by ascending call position,
                // followed by the nested categories in their original order. For example, elements
                // at positions 3 and 1 plus category B give 1, 3, B.
                category.SubItems.Clear();

                //put the list back into the SubItems param together with the nestedCategories
                int i;
                for (i = 0; i < sortedElements.Count(); i++)
                {
                    category.SubItems.Add(sortedElements[i]);
                }
                foreach (DataSourceAppModuleCategory cat in nestedCategories)
                {
                    category.SubItems.Add(cat);
                }
            }
        }

        /// <summary>
        /// creates category objects with the correct color and element list
        /// </summary>
        private void createAppModuleCategories()
        {
            iBaseObjectProvider bop = _Project.BaseObjectProvider;  //creates an error if requested from _Project.Rules
            IRulesCollection rules = bop as IRulesCollection;    //does NOT create an error
                                                                 //create borderColors
            SolidColorBrush borderNormalColor;
            SolidColorBrush borderSelectColor;
            SolidColorBrush borderHighlightColor;
            borderNormalColor = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps"));
            // Frozen brushes cannot be changed. That lets one instance of each colour be shared by
            // every category created below.
            borderNormalColor.Freeze();
            borderSelectColor = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps", "Select"));
            borderSelectColor.Freeze();
            borderHighlightColor = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps", "Highlight"));
            borderHighlightColor.Freeze();

            //create and fill Represantatives for Rules.Folders
            //Directly added to class _UsedCategories
            foreach (ModuleCategory category in rules.AppModuleCategories)
            {
                // One category is created per rules category, in rules order. That order is the
                // display order in category mode.
                _UsedAppModuleCategories.Add(new DataSourceAppModuleCategory(category, borderNormalColor, borderSelectColor, borderHighlightColor));
            }
        }

        /// <summary>
        /// Event Handler for _Project.EventNewItemAdded Event
        /// </summary>
        /// <param name="sender">SENDER of Event</param>
        /// <param name="newItem">iDataItem as iPassivePort</param>
        private void Project_EventNewItemAdded(object sender, iDataItem newItem)
        {
            iPassivePort pPort = newItem as iPassivePort;
            if (pPort != null)
            {
                // Only ports from the app module and combination tables belong on this page. Other
                // added items are ignored.
                if (string.Equals(pPort.BindTableName, PassiveAppModule.Table_Name) || string.Equals(pPort.BindTableName, PassiveCombination.Table_Name))
                {
                    addNewElement(pPort);
                }
            }
        }

        /// <summary>
        /// Event Handler for _Project.EventItemDeleted 
        /// </summary>
        /// <param name="sender">SENDER of EVENT</param>
        /// <param name="deletedItem">iDataItem as iPassivePort</param>
        private void Project_EventItemDeleted(object sender, iDataItem deletedItem)
        {
            iPassivePort pPort = deletedItem as iPassivePort;
            if (pPort != null)
            {
                // The same table filter is used as for additions, so only ports that could have
                // been added here are looked up for deletion.
                if (string.Equals(pPort.BindTableName, PassiveAppModule.Table_Name) || string.Equals(pPort.BindTableName, PassiveCombination.Table_Name))
                {
                    deleteElement(pPort);
                }
            }
        }

        /// <summary>
        /// Event Handler for _Project.EventAppModuleListChanged Event
        /// </summary>
        /// <param name="sender">SENDER of Event</param>
        void Project_EventAppModuleListChanged(object sender)
        {
            // When both lists are empty, the project's full port list is loaded. Otherwise the
            // existing elements are kept and only refreshed.
            if (_UsedAppModules.Count == 0 && _UsedCombinations.Count == 0)
            { //if nothing was added boot up the Controller from the beginning instead of updating
                //we can just create a new collection of free used AppModules 
                List<iPassivePort> appModuleAndCombinations = _Project.Get.PassivePort.OfAppModulesAndCombinations();
                foreach (iPassivePort appModule in appModuleAndCombinations)
                {
                    addNewElement(appModule);
                }
            }

            // Call positions are refreshed before the sort because every sort mode uses
            // CallPositionIntValue, as the primary key or as the tie breaker.
            updateCallPositions();
            sortTreeViewContent();
        }

        /// <summary>
        /// creates class object of the element and adds it accordingly to the class member lists. 
        /// can be one passive appmodale, combination param or a combination element
        /// </summary>
        /// <param name="pPort">Element that needs to be added</param>
        private void addNewElement(iPassivePort pPort)
        {
            try
            {
                // A port owned by an IPassiveCombination becomes a combination element. Any other
                // owner makes it an app module element.
                IPassiveCombination pCombi = pPort.Owner as IPassiveCombination;
                //add one combination element in to a new or existing combinationCategory
                if (pCombi != null)
                {
                    ProjectFolderUsedContentCombinationElementVM newCombiRepresentationElement = new ProjectFolderUsedContentCombinationElementVM(pCombi);
                    // For combinations, both Name and UserName changes trigger a re-sort. For app
                    // modules only UserName is watched.
                    newCombiRepresentationElement.Name.PropertyChanged += handler_NewSortRequired;
                    newCombiRepresentationElement.UserName.PropertyChanged += handler_NewSortRequired;

                    _UsedCombinations.Add(newCombiRepresentationElement);

                    // Combination categories are keyed by combination name. The first element of a
                    // name creates the category, and later ones join it.
                    DataSourceCombinationCategory rightCombinationCategory = _UsedCombinationCategories.FirstOrDefault(element => element.MyCombination.Name.Equals(pCombi.Name));
                    if (rightCombinationCategory == null)
                    {
                        //create new category for element
                        ICombinationProject myCombination = ((IMainProject)_Project).GetMain.CombinationProject.ByName(pCombi.Name) as ICombinationProject;
                        rightCombinationCategory = new DataSourceCombinationCategory(myCombination);
                        _UsedCombinationCategories.Add(rightCombinationCategory);
                    }
                    //now we definitively have the rightCategory and can add the element
                    rightCombinationCategory.AddElement(newCombiRepresentationElement);
                    // IsRegisteredToEvents is set only after the element is in both its list and
                    // its category. deleteElement clears it again.
                    newCombiRepresentationElement.IsRegisteredToEvents = true;
                }
                //add new AppModule to passiveAppModules List
                else
                {
                    ProjectFolderUsedContentElementVM newElement = new ProjectFolderUsedContentElementVM(pPort);
                    newElement.UserName.PropertyChanged += handler_NewSortRequired;
                    _UsedAppModules.Add(newElement);

                    //Adding new element to Category
                    iBasePort basePort = _Project.BaseObjectProvider.Find(pPort.Id) as iBasePort;
                    IBaseAppModule baseAppModule = basePort.Owner as IBaseAppModule;
                    // The top-level categories are searched in order and the first match wins. An
                    // element with no matching category stays in _UsedAppModules, so it still
                    // appears in the flat sort modes.
                    foreach (DataSourceAppModuleCategory cat in _UsedAppModuleCategories)
                    {
                        DataSourceAppModuleCategory currentCategory = findModuleCategory(baseAppModule.ModuleNumber, newElement, cat);
                        if (currentCategory != null)
                        {
                            currentCategory.AddElement(newElement);
                            break;
                        }
                    }
                    newElement.IsRegisteredToEvents = true;

                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new System.InvalidOperationException("Available View; Error while creating AppModule or Combination", ex);
            }
        }

        /// <summary>
        /// Event Handler in case an element is added or deleted. Calls sortTreeViewContent IMPORTANT: handles empty input parameter
        /// </summary>
        /// <param name="sender">SENDER OF EVENT in unmutable, cannot take out ( not necesarily used )</param>
        private void handler_NewSortRequired(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This is shared by SearchTextBox, SortIndex and the element name properties. Every
            // such change rebuilds DataSource completely.
            sortTreeViewContent();
        }

        /// <summary>
        /// deletes passiveappmodule if it is free to use in this folder
        /// </summary>
        /// <param name="pPort">element that needs to be deleted</param>
        private void deleteElement(iPassivePort pPort)
        {
            try
            {
                //delete Combinationelement and Category if list is emtpy
                if (pPort.Owner is IPassiveCombination)
                {
                    //this destructs the instance
                    ProjectFolderUsedContentCombinationElementVM toRemove = _UsedCombinations.FirstOrDefault(search => search.MyPassivePort.Index == pPort.Index);
                    // The handlers attached in addNewElement are removed, so a removed element can
                    // no longer trigger sorts.
                    toRemove.Name.PropertyChanged -= handler_NewSortRequired;
                    toRemove.UserName.PropertyChanged -= handler_NewSortRequired;
                    toRemove.IsRegisteredToEvents = false;
                    _UsedCombinations.Remove(toRemove);

                    //Delete From Category
                    DataSourceCombinationCategory existingCategory = _UsedCombinationCategories.FirstOrDefault(element => element.MyCombination.Name.Equals(toRemove.MyPassiveCombination.Name));
                    existingCategory.RemoveElement(toRemove);
                    // A combination category is dropped and disposed once its last element is
                    // gone. The next element with that name creates a fresh one.
                    if (existingCategory.SubItems.Count == 0)
                    {
                        _UsedCombinationCategories.Remove(existingCategory);
                        existingCategory.Dispose();
                    }

                    //remove from data source (normally not necessary here, for later implementations we leave it here)
                    IDataSourceBase controlElement = _DataSource.FirstOrDefault(element => element == toRemove);
                    if (controlElement != null)
                    {
                        _DataSource.Remove(toRemove);
                    }
                }
                //delete from category
                else
                {
                    //this destructs the instance
                    ProjectFolderUsedContentElementVM toRemove = _UsedAppModules.First(search => search.MyPassivePort.Index == pPort.Index);
                    toRemove.IsRegisteredToEvents = false;
                    toRemove.UserName.PropertyChanged -= handler_NewSortRequired;
                    _UsedAppModules.Remove(toRemove);

                    //Deleting from Category
                    iBasePort basePort = _Project.BaseObjectProvider.Find(pPort.Id) as iBasePort;
                    // The same module number lookup as in addNewElement is used, so removal
                    // searches the category that the element was placed in.
                    IBaseAppModule baseAppModule = basePort.Owner as IBaseAppModule;
                    foreach (DataSourceAppModuleCategory category in _UsedAppModuleCategories)
                    {
                        DataSourceAppModuleCategory existingCategory = findModuleCategory(baseAppModule.ModuleNumber, toRemove, category);
                        if (existingCategory != null)
                        {
                            existingCategory.RemoveElement(toRemove);
                            break;
                        }
                    }

                    //remove from data source (normally not necessary here, for later implementations we leave it here)
                    IDataSourceBase controlElement = _DataSource.FirstOrDefault(element => element == toRemove);
                    if (controlElement != null)
                    {
                        _DataSource.Remove(toRemove);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new System.InvalidOperationException("Available View; Error while deleting AppModule or Combination", ex);
            }
        }

        /// <summary>
        /// searches the category in which the module should be
        /// </summary>
        /// <param name="moduleNumber">modulenumber to check</param>
        /// <param name="currentCategory">category that should be scanned</param>
        /// <returns>right module, or null</returns>
        private DataSourceAppModuleCategory findModuleCategory(int moduleNumber, ProjectFolderUsedContentElementVM element, DataSourceAppModuleCategory currentCategory)
        {
            DataSourceAppModuleCategory rightCategory = null;
            //check if category contains number
            if (currentCategory.ModuleNumbers.Contains(moduleNumber))
            {
                rightCategory = currentCategory;
            }
            else
            {
                //search for category in subfolder categories
                foreach (var switchElement in currentCategory.SubItems)
                {
                    DataSourceAppModuleCategory subFolderCategory = switchElement as DataSourceAppModuleCategory; //test if element is a category or a module
                    if (subFolderCategory != null)
                    {
                        //check recursively in subfolders
                        rightCategory = findModuleCategory(moduleNumber, element, subFolderCategory);
                        // The first sub-category match ends the search.
                        if (rightCategory != null)
                            break;
                    }
                }
            }
            return rightCategory;
        }
        /// <summary>
        /// Update Callposition of every Element in PassiveViewUsedContentVM
        /// </summary>
        private void updateCallPositions()
        {
            foreach (ProjectFolderUsedContentElementVM appModuleOrCombination in _UsedAppModules)
            {
                appModuleOrCombination.UpdateCallPosition();
            }
            foreach (ProjectFolderUsedContentCombinationElementVM combinationElement in _UsedCombinations)
            {
                combinationElement.UpdateCallPosition();
            }
        }

        /// <summary>
        /// Sorts the incoming list of elements based on the SortIndex
        /// </summary>
        /// <param name="elements">elements to sort</param>
        /// <returns>sorted list</returns>
        private List<ProjectFolderUsedContentElementVM> mySort(List<ProjectFolderUsedContentElementVM> elements)
        {
            var returnValue = new List<ProjectFolderUsedContentElementVM>();
            switch (SortIndex.Value)
            {
                case (int)(ePrjFolderViewControl_SortMode.Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_CallPosition):
                    // OrderBy is a stable sort, so elements with equal call positions keep their
                    // input order.
                    returnValue = elements.OrderBy(p => p.CallPositionIntValue).ToList();
                    break;
                case (int)(ePrjFolderViewControl_SortMode.Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_Name):
                    // The list is copied before the in-place Sort, so the caller's list is left in
                    // its order.
                    returnValue = elements.ToList();
                    returnValue.Sort(
                        (x, y) =>
                        {
                            // Names are compared with string.CompareTo, which is
                            // culture-sensitive. Equal names fall back to call position.
                            int returnVal = x.Name.Value.CompareTo(y.Name.Value);
                            if (returnVal == 0) { return x.CallPositionIntValue.CompareTo(y.CallPositionIntValue); }
                            return returnVal;
                        });
                    break;
                case (int)(ePrjFolderViewControl_SortMode.Cyvofen_Id_Gui_MainWindow_ProjectContentView_Order_UserName):
                    returnValue = elements.ToList();
                    returnValue.Sort(
                        (x, y) =>
                        {
                            // Elements with a user name come before those without. For example,
                            // user names "B", "", "A" give A, B, then the empty one. Several empty
                            // ones are ordered by call position among themselves.
                            if (string.IsNullOrEmpty(y.UserName.Value) && !string.IsNullOrEmpty(x.UserName.Value)) { return -1; }
                            if (!string.IsNullOrEmpty(y.UserName.Value) && string.IsNullOrEmpty(x.UserName.Value)) { return 1; }
                            if (string.IsNullOrEmpty(y.UserName.Value) && string.IsNullOrEmpty(x.UserName.Value))
                            { return x.CallPositionIntValue.CompareTo(y.CallPositionIntValue); }
                            // Two non-empty user names are compared with string.CompareTo. Equal
                            // user names have no tie breaker.
                            return x.UserName.Value.CompareTo(y.UserName.Value);
                        });
                    break;
                default:
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// shows or hides the category name in a usedCombination
        /// </summary>
        /// <param name="item">item that should be checked It should be of type DataSourceCombinationCategory</param>
        /// <param name="visible">visibility of the category name should be visible</param>
        private void showCombinationCategoryName(IDataSourceBase item, bool visible)
        {
            //place in sortCategories, even if sortCategories was not pressed it muste be checked at which point the element needs to be sorted properly here
            if (item is DataSourceCombinationCategory)
            {
                DataSourceCombinationCategory category = item as DataSourceCombinationCategory;
                foreach (var subItem in category.SubItems)
                {
                    if (subItem is ProjectFolderUsedContentCombinationElementVM)
                    {
                        ProjectFolderUsedContentCombinationElementVM combiElement = subItem as ProjectFolderUsedContentCombinationElementVM;
                        combiElement.NameIsVisible.Value = visible;
                    }
                }
            }
        }


        #endregion //Private Functions
    }
}
