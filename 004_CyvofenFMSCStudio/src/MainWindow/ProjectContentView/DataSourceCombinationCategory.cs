/*
 * Extends the combination item so it also acts as a category node listing combination element view
 * models. The base constructor supplies the project brushes, name and context menu. This class
 * adds a frozen highlight brush, its own SubItems collection and aggregated state. SelectedStatus
 * becomes true when any element is selected, and ContainsSearchResult when any element matches by
 * name or user name. Each flag uses a fast path when a change turns it true and a rescan when it
 * turns false. The node stays hidden until the first element is added and hides again once the
 * collection is empty.
 */
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class DataSourceCombinationCategory : DataSourceCombination
    {
        #region Properties
        /// <summary>
        /// Highlight brush read from the project layout and frozen, exposed for showing search
        /// matches.
        /// </summary>
        private SolidColorBrush _SearchResultColor;
        public SolidColorBrush SearchResultColor { get { return this._SearchResultColor; } }

        private TwoWayBindingValue<bool> _ContainsSearchResult = new TwoWayBindingValue<bool>();
        public TwoWayBindingValue<bool> ContainsSearchResult { get { return this._ContainsSearchResult; } }

        /// <summary>
        /// Subitems
        /// </summary>
        private readonly ObservableCollection<IDataSourceBase> _SubItems = new ObservableCollection<IDataSourceBase>();
        /// <summary>
        /// Elements of this node, filled only through AddElement and emptied through RemoveElement.
        /// </summary>
        public ObservableCollection<IDataSourceBase> SubItems { get { return this._SubItems; } }
        #endregion

        /// <summary>
        /// The base constructor runs first, building the brushes, name, subscriptions and context
        /// menu before the highlight colour is read here.
        /// </summary>
        public DataSourceCombinationCategory(ICombinationProject combination) : base(combination)
        {
            this._SearchResultColor = new SolidColorBrush(combination.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps", "Highlight"));
            this._SearchResultColor.Freeze();

            this.SelectedStatus.PropertyChanged += this.SelectedStatus_PropertyChanged;

            this.IsSelectable = false;
            this.ItemEnabled.Value = true;

            // Hidden until AddElement adds the first element.
            this.IsVisible.Value = false;
        }

        #region Methods
        /// <summary>
        /// Handlers are attached before adding so later changes of the element propagate. A
        /// currently selected element selects this node at once, and any element makes the node
        /// visible.
        /// </summary>
        public void AddElement(ProjectFolderUsedContentCombinationElementVM newElement)
        {
            newElement.SelectedStatus.PropertyChanged += this.handler_Element_SelectedStatus_PropertyChanged;
            newElement.IsNameSearchResult.PropertyChanged += this.handler_IsSearchResult_PropertyChanged;
            newElement.IsUserNameSearchResult.PropertyChanged += this.handler_IsSearchResult_PropertyChanged;

            this._SubItems.Add(newElement);

            if (newElement.SelectedStatus.Value)
                this.SelectedStatus.Value = true;

            this.IsVisible.Value = true;
        }

        /// <summary>
        /// A match turning true sets ContainsSearchResult directly, while a match turning false
        /// triggers a rescan of all elements.
        /// </summary>
        private void handler_IsSearchResult_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> val = sender as TwoWayBindingValue<bool>;

            if (val.Value == true)
            {
                if (this.ContainsSearchResult.Value == false)
                    this.ContainsSearchResult.Value = true;
            }
            else
            {
                bool contains = this.existsSearchResult();

                if (this.ContainsSearchResult.Value != contains)
                    this.ContainsSearchResult.Value = contains;
            }

        }

        /// <summary>
        /// Handlers are detached before removal, and then selection and search state are recomputed
        /// from the remaining elements. Visibility follows the count, so removing the last of one
        /// element leaves Count 0 and hides the node.
        /// </summary>
        public void RemoveElement(ProjectFolderUsedContentElementVM toRemove)
        {
            toRemove.SelectedStatus.PropertyChanged -= this.handler_Element_SelectedStatus_PropertyChanged;
            toRemove.IsNameSearchResult.PropertyChanged -= this.handler_IsSearchResult_PropertyChanged;
            toRemove.IsUserNameSearchResult.PropertyChanged -= this.handler_IsSearchResult_PropertyChanged;

            this.SubItems.Remove(toRemove);
            this.updateStatus();
            bool contains = this.existsSearchResult();
            if (this.ContainsSearchResult.Value != contains)
                this.ContainsSearchResult.Value = contains;
            this.IsVisible.Value = (this.SubItems.Count != 0);
        }
        #endregion

        #region EventHandler
        private void SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BackGroundColorBrush.Value = this.SelectedStatus.Value ? this._BackgroundSelect : this._BackgroundNormal;
        }

        /// <summary>
        /// True selects this node directly, while false recomputes selection from all elements.
        /// </summary>
        private void handler_Element_SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TwoWayBindingValue<bool> val = sender as TwoWayBindingValue<bool>;

            if (val.Value == true)
            {
                if (this.SelectedStatus.Value == false)
                    this.SelectedStatus.Value = true;
            }
            else
            {
                this.updateStatus();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Casts every item to the combination element type, which AddElement guarantees. Any
        /// returns false for an empty collection.
        /// </summary>
        private bool existsSearchResult()
        {
            return this.SubItems.Any(item => ((ProjectFolderUsedContentCombinationElementVM)item).IsNameSearchResult.Value || ((ProjectFolderUsedContentCombinationElementVM)item).IsUserNameSearchResult.Value);
        }

        /// <summary>
        /// Selected when any element is selected; the value is only assigned when it differs.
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
        #endregion

        /// <summary>
        /// Detaches the project handlers through the base class first, then removes the selection
        /// handler from each element.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            foreach (DataSourceBase item in this._SubItems)
            {
                item.SelectedStatus.PropertyChanged -= this.handler_Element_SelectedStatus_PropertyChanged;
            }
        }
    }
}
