/*
 * Acts as a tree node for a module category. The constructor recursively creates a child node for
 * each sub-category, and element view models are attached later through AddElement. Three flags
 * are aggregated upward from the children. SelectedStatus is true when any child is selected.
 * ContainsSearchResult is true when any element matches by name or user name, or any sub-category
 * contains a match. IsVisible is true when any element is present or any sub-category is visible.
 * Each child handler takes a fast path when a flag turns true and rescans all children when it
 * turns false. Because sub-categories raise the same flags, a change climbs the tree to the root.
 */
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Rules;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class DataSourceAppModuleCategory : DataSourceCategory
    {
        #region Properties
        /// <summary>
        /// Category this node was built from; ModuleNumbers returns its Modules array.
        /// </summary>
        private ModuleCategory _Category;

        private SolidColorBrush _SearchResultColor;
        public SolidColorBrush SearchResultColor { get { return this._SearchResultColor; } }

        public int[] ModuleNumbers { get { return this._Category.Modules; } }

        private TwoWayBindingValue<bool> _ContainsSearchResult = new TwoWayBindingValue<bool>();
        public TwoWayBindingValue<bool> ContainsSearchResult { get { return this._ContainsSearchResult; } }
        #endregion

        public DataSourceAppModuleCategory(ModuleCategory category, 
            SolidColorBrush bckgrnNormal, 
            SolidColorBrush bckgrnSelect,
            SolidColorBrush backgroundSearchresult) 
            : base(category.MessageId, bckgrnNormal, bckgrnSelect)
        {
            // Hidden until an element is added here or a sub-category becomes visible.
            this.IsVisible.Value = false;

            this._Category = category;
            this._SearchResultColor = backgroundSearchresult;

            this.IsSelectable = false;
            this.ItemEnabled.Value = true;

            // Swaps the background brush whenever this node's own selection changes.
            this.SelectedStatus.PropertyChanged += this.SelectedStatus_PropertyChanged;

            if (category.SubCategorys != null)
            {
                DataSourceAppModuleCategory subObject;
                foreach (ModuleCategory subCategory in category.SubCategorys)
                {
                    // Sub-categories reuse this node's normal, selected and search brushes, so the
                    // whole tree shares one set. The recursion depth follows the category tree.
                    subObject = new DataSourceAppModuleCategory(subCategory,
                        this._BackgroundNormal,
                        this._BackgroundSelect,
                        this.SearchResultColor);

                    // Wiring the child's three flags to this node lets its changes bubble up into
                    // this node's aggregated state.
                    subObject.ContainsSearchResult.PropertyChanged += this.handler_IsSearchResult_Changed;
                    subObject.SelectedStatus.PropertyChanged += this.handler_Element_SelectedStatus_Changed;
                    subObject.IsVisible.PropertyChanged += this.handlerVisibility_PropertyChanged;

                    this.SubItems.Add(subObject);
                }
            }
        }

        /// <summary>
        /// Attaches handlers first so later changes of the element propagate. The current selection
        /// of the element is applied once here because the handlers only see later changes. Setting
        /// IsVisible true also notifies a parent, whose visibility handler makes it visible in
        /// turn.
        /// </summary>
        public void AddElement(ProjectFolderUsedContentElementVM newElement)
        {
            newElement.SelectedStatus.PropertyChanged += this.handler_Element_SelectedStatus_Changed;
            newElement.IsNameSearchResult.PropertyChanged += this.handler_IsSearchResult_Changed;
            newElement.IsUserNameSearchResult.PropertyChanged += this.handler_IsSearchResult_Changed;

            this.SubItems.Add(newElement);

            if(newElement.SelectedStatus.Value && !this.SelectedStatus.Value)
                this.SelectedStatus.Value = true;

            this.IsVisible.Value = true;
        }

        /// <summary>
        /// Handlers are detached before removal so the removed element no longer affects this node.
        /// All three flags are then recomputed from the remaining children. For example, removing
        /// the only selected element among three leaves two unselected ones, so updateStatus clears
        /// SelectedStatus.
        /// </summary>
        public void RemoveElement(ProjectFolderUsedContentElementVM toRemove)
        {
            toRemove.SelectedStatus.PropertyChanged -= this.handler_Element_SelectedStatus_Changed;
            toRemove.IsNameSearchResult.PropertyChanged -= this.handler_IsSearchResult_Changed;
            toRemove.IsUserNameSearchResult.PropertyChanged -= this.handler_IsSearchResult_Changed;

            this.SubItems.Remove(toRemove);

            this.updateStatus();

            bool contains = this.existsSearchResult();
            if (contains != this.ContainsSearchResult.Value)
                this.ContainsSearchResult.Value = contains;

            this.updateVisibility();
        }

        #region EventHandler
        private void SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BackGroundColorBrush.Value = this.SelectedStatus.Value ? this._BackgroundSelect : this._BackgroundNormal;
        }

        /// <summary>
        /// A child that became visible makes this node visible at once, while a child that became
        /// hidden needs a full rescan.
        /// </summary>
        private void handlerVisibility_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> val = sender as TwoWayBindingValue<bool>;

            if(val.Value == true)
            {
                this.IsVisible.Value = true;
            }
            else
            {
                this.updateVisibility();
            }
        }
        #endregion

        /// <summary>
        /// The node is visible when it holds any element or any visible sub-category; an empty
        /// SubItems leaves vis false. A hidden node also drops its ContainsSearchResult flag so no
        /// invisible branch reports a match.
        /// </summary>
        private void updateVisibility()
        {
            bool vis = false;
            DataSourceAppModuleCategory obj;
            foreach (IDataSourceBase item in this.SubItems)
            {
                if (item is ProjectFolderUsedContentElementVM)
                {
                    vis = true;
                    break;
                }

                obj = item as DataSourceAppModuleCategory;
                if (obj.IsVisible.Value)
                {
                    vis = true;
                    break;
                }
            }

            this.IsVisible.Value = vis;

            if (vis == false && this.ContainsSearchResult.Value)
            {
                this.ContainsSearchResult.Value = false;
            }
        }

        /// <summary>
        /// Selected when any child is selected. The scan does not stop early, and the value is only
        /// assigned when it differs from the current one.
        /// </summary>
        private void updateStatus()
        {
            bool stat = false;
            foreach (IDataSourceBase item in this.SubItems)
            {
                if (item.SelectedStatus.Value == true) stat = true;
            }

            if (this.SelectedStatus.Value != stat)
                this.SelectedStatus.Value = stat;
        }

        /// <summary>
        /// Stops at the first element matching by name or user name, or at the first sub-category
        /// reporting a match. An empty SubItems yields false.
        /// </summary>
        private bool existsSearchResult()
        {
            ProjectFolderUsedContentElementVM element;
            DataSourceAppModuleCategory module;

            foreach (IDataSourceBase item in this.SubItems)
            {
                if (item is ProjectFolderUsedContentElementVM)
                {
                    element = item as ProjectFolderUsedContentElementVM;
                    if(element.IsNameSearchResult.Value || element.IsUserNameSearchResult.Value)
                        return true;
                }
                else
                {
                    module = item as DataSourceAppModuleCategory;
                    if (module.ContainsSearchResult.Value)
                        return true;
                }
            }
            return false;
        }

        #region EventHandler
        /// <summary>
        /// A match turning true sets the flag directly, but a match turning false may leave other
        /// matches, so the children are rescanned.
        /// </summary>
        private void handler_IsSearchResult_Changed(object sender, PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> val = sender as TwoWayBindingValue<bool>;

            if(val.Value == true)
            {
                if (this.ContainsSearchResult.Value == false)
                    this.ContainsSearchResult.Value = true;
            }
            else
            {
                bool contains = existsSearchResult();

                if (contains != this.ContainsSearchResult.Value)
                    this.ContainsSearchResult.Value = contains;
            }

        }

        /// <summary>
        /// Same pattern as for search results: true selects this node directly, while false
        /// recomputes from all children.
        /// </summary>
        private void handler_Element_SelectedStatus_Changed(object sender, PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> val = sender as TwoWayBindingValue<bool>;

            if(val.Value == true)
            {
                if(this.SelectedStatus.Value == false)
                    this.SelectedStatus.Value = true;
            }
            else
            {
                this.updateStatus();
            }
        }
        #endregion

        /// <summary>
        /// Detaches the selection handler from each direct child; search and visibility
        /// subscriptions are not removed here.
        /// </summary>
        public void Dispose()
        {
            foreach (IDataSourceBase item in this.SubItems)
            {
                item.SelectedStatus.PropertyChanged -= this.handler_Element_SelectedStatus_Changed;
            }
        }
    }
}
