/*
 * Shows a tree of app modules, grouped by the category tree from the project's rules, and lets the
 * user drag one out to add it to the project. The constructor builds the tree and subscribes to
 * the base object provider, so any change to the allowed base objects rebuilds it; Dispose removes
 * that subscription. A mouse click stores the clicked tree item in the tree view's Tag. A later
 * move with the left button down reads that item, checks hardware resources, builds a passive
 * module and its active port, and starts a drag carrying both. A flag stops one press from
 * starting two drags.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Rules;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;

#endregion

namespace Cyvofen.FMSCStudio.MainWindow.AvailableViewControls
{
    /// <summary>
    ///     Interaktionslogik für AvailableAppModuleSelectionControl.xaml
    /// </summary>
    public partial class AvailableAppModuleSelectionControl : IDisposable
    {
        /// <summary>
        /// Error source for this control. Every error it throws is built from it with two codes
        /// and, where one exists, the inner error of a caught FE_ErrorException.
        /// </summary>
        private ErrorConfig _EC =
            new ErrorConfig(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"),
                "FMSCStudio", 184);

        /// <summary>
        /// The field is readonly and generateContent only clears and refills it, so a binding to
        /// SubItems keeps seeing the same collection across rebuilds.
        /// </summary>
        private readonly ObservableCollection<IDataSourceBase> _SubItems = new ObservableCollection<IDataSourceBase>();
        /// <summary>
        /// True once a drag has started for the current press. It is cleared on mouse up, or when
        /// the mouse enters again with the button released.
        /// </summary>
        private bool _DragDropCreated;
        /// <summary>
        /// Kept from the constructor so the change handler can rebuild the tree with the same
        /// arguments.
        /// </summary>
        private iProject _Project;
        private string[] _ObjectTypes;

        /// <summary>
        /// Frozen brush in the layout's selection color, set in the constructor.
        /// </summary>
        public SolidColorBrush HoverBorder { get; set; }

        public ObservableCollection<IDataSourceBase> SubItems
        {
            get { return _SubItems; }
        }

        /// <summary>
        /// Failures while reading the hover color or building the tree are rethrown as coded
        /// FE_ErrorExceptions. The cause is kept as the inner error only when it was itself an
        /// FE_ErrorException; any other exception loses its details.
        /// </summary>
        public AvailableAppModuleSelectionControl(string[] objectTypes, iProject project)
        {
            project.BaseObjectProvider.EventAllowedBaseObjectsChanged += handler_AllowedBaseObjectsChanged;

            if (project == null)
                throw new FE_NullPointerException(new Error(_EC, 1, 1));

            _Project = project;
            _ObjectTypes = objectTypes;

            objectTypes.Any(objectType => string.IsNullOrEmpty(objectType));

            try
            {
                HoverBorder = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps",
                                                                          "Select"));
                // Freezing makes the brush immutable, so WPF can share it without tracking
                // changes.
                HoverBorder.Freeze();
            }
            catch (Exception ex)
            {
                var error = new Error(_EC, 3, 1);
                if (ex as FE_ErrorException != null)
                {
                    error.Inner = ((FE_ErrorException) ex).error;
                }
                throw new FE_ErrorException(error);
            }

            try
            {
                generateContent(objectTypes, project);
            }
            catch (Exception ex)
            {
                var error = new Error(_EC, 4, 1);
                if (ex as FE_ErrorException != null)
                {
                    error.Inner = ((FE_ErrorException) ex).error;
                }
                throw new FE_ErrorException(error);
            }

            // Runs after the tree has been built, so if building fails the constructor throws
            // before the XAML is loaded.
            InitializeComponent();

            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

        /// <summary>
        ///     Fires when the list of base objects (devices, app modules etc.) changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="allowedBaseObjects"></param>
        private void handler_AllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
        {
            // Update/Generate the content of the tree view
            generateContent(_ObjectTypes, _Project);
        }

        /// <summary>
        /// Stores the nearest TreeViewItem above the clicked element, or null, in the tree view's
        /// Tag, where handler_MouseMove reads it. An available app item without a base object is
        /// reported as an error that carries the item's name.
        /// </summary>
        private void handler_OnSelectedItemChanged(object sender, MouseButtonEventArgs e)
        {
            var currentTreeView = FindAnchestor<TreeViewItem>((DependencyObject) e.OriginalSource);
            TreeViewAppModules.Tag = currentTreeView;

            if (currentTreeView != null)
            {
                var dataSource = currentTreeView.DataContext as DataSourceAvailableApp;
                if (dataSource != null)
                    if (dataSource.MyBaseObject == null)
                        throw new FE_NullPointerException(new Error(_EC, 1, 2, dataSource.ItemName.Value));
            }
        }

        /// <summary>
        /// Walks up the visual tree. It returns the start element if it is already a T, otherwise
        /// the first ancestor that is a T, or null once the root has been passed.
        /// </summary>
        private static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T) current;
                }
                current = VisualTreeHelper.GetParent(current);
            } while (current != null);
            return null;
        }

        /// <summary>
        /// A released button ends the press, so the next press may start a new drag.
        /// </summary>
        private void handler_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _DragDropCreated = false;
        }

        /// <summary>
        /// Mouse up may happen outside this control; entering with the button released also resets
        /// the flag, so no drag stays blocked.
        /// </summary>
        private void handler_MouseEnter(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released)
            {
                _DragDropCreated = false;
            }
        }

        /// <summary>
        /// A drag starts only if the project is writable, no drag has started for this press, the
        /// left button is down, and the last click landed on an available app item.
        /// </summary>
        private void handler_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_Project.ReadOnly && !_DragDropCreated && e.LeftButton == MouseButtonState.Pressed)
            {
                if (TreeViewAppModules.Tag is TreeViewItem)
                {
                    var dataSource = TreeViewAppModules.Tag as TreeViewItem;
                    if (dataSource != null && dataSource.DataContext is DataSourceAvailableApp)
                    {
                        PassiveAppModule passiveAppModule;
                        var dataSourceAvailableApp = (((DataSourceAvailableApp) dataSource.DataContext));
                        // First of all verify that there are enough hardware resources available for the type of app module
                        if (dataSourceAvailableApp.MyBaseObject is IBaseAppModule)
                        {
                            if (((IBaseAppModule) dataSourceAvailableApp.MyBaseObject).Resources != null)
                            {
                                // Counts the module's Timer entries and its Memory entries. For
                                // example, two Timer entries and one Memory entry ask the project
                                // whether 2 timers and 1 memory are free.
                                int analogOutNeeded =
                                    ((IBaseAppModule) dataSourceAvailableApp.MyBaseObject).Resources.Count(
                                        res => res.Typ == ResourceType.Timer);
                                int digitalOutNeeded =
                                    ((IBaseAppModule) dataSourceAvailableApp.MyBaseObject).Resources.Count(
                                        res => res.Typ == ResourceType.Memory);
                                
                                bool canCreateAnalogOut =
                                    _Project.Resources.IsResourceAvailable(ResourceType.Timer, analogOutNeeded);
                                bool canCreateDigitalOut =
                                    _Project.Resources.IsResourceAvailable(ResourceType.Memory, digitalOutNeeded);
                                // Both kinds must be available; if either falls short, a warning
                                // appears and no drag starts. Modules whose resource list is null
                                // skip this check.
                                var result = canCreateAnalogOut&&canCreateDigitalOut;
                                if (!result)
                                {
                                    MessageBox.Show(Cyvofen.Core.Message.
                                                        Messages.Global.Get(
                                                            "Cyvofen_Id_Gui_Warning_NotEnoughResources_Text"),
                                                    Messages.Global.Get(
                                                        "Cyvofen_Id_Gui_Warning_NotEnoughResources_Caption"),
                                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    return;
                                }
                            }
                        }

                        try
                        {
                            // Each failing step below gets its own error code, with the module Id
                            // attached, and wraps an inner FE error as in the constructor.
                            passiveAppModule = new PassiveAppModule(dataSourceAvailableApp.MyBaseObject);
                        }
                        catch (Exception ex)
                        {
                            var error = new Error(_EC, 1, 3, dataSourceAvailableApp.MyBaseObject.Id);
                            if (ex as FE_ErrorException != null)
                            {
                                error.Inner = ((FE_ErrorException) ex).error;
                            }
                            throw new FE_ErrorException(error);
                        }

                        // Only single-port modules can be dragged, because the active port pairs
                        // Ports[0] of the passive module with Ports[0] of the base object.
                        if (passiveAppModule.Ports.Count != 1)
                            throw new FE_ErrorException(new Error(_EC, 2, 3, passiveAppModule.Id));

                        ActivePort activePort = null;
                        // Create the active port here so it is not created in the drag drop event loop
                        try
                        {
                            activePort = new ActivePort(passiveAppModule.Ports[0],
                                                        dataSourceAvailableApp.MyBaseObject.Ports[0], _Project);
                        }
                        catch (Exception ex)
                        {
                            var error = new Error(_EC, 3, 3, passiveAppModule.Id);
                            if (ex as FE_ErrorException != null)
                            {
                                error.Inner = ((FE_ErrorException) ex).error;
                            }
                            throw new FE_ErrorException(error);
                        }

                        // Set before DoDragDrop, so that once the call returns, further moves with
                        // the button still held do nothing until it is released.
                        _DragDropCreated = true;
                        try
                        {
                            var dragDropContent = new DragDropContent(passiveAppModule, activePort, _Project);
                            // DoDragDrop blocks until the drop finishes or is cancelled. The
                            // target receives the module, its port and the project together as one
                            // DragDropContent.
                            DragDrop.DoDragDrop(this, dragDropContent, DragDropEffects.Move);
                        }
                        catch (Exception ex)
                        {
                            var error = new Error(_EC, 4, 3, passiveAppModule.Id);
                            if (ex as FE_ErrorException != null)
                            {
                                error.Inner = ((FE_ErrorException) ex).error;
                            }
                            throw new FE_ErrorException(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unselecting the selected app makes DataSourceAvailableApp switch its background back to
        /// normal. A selected category item is left as it is.
        /// </summary>
        private void handler_OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (TreeViewAppModules.SelectedItem != null)
            {
                var tvi = TreeViewAppModules.SelectedItem as DataSourceAvailableApp;
                if (tvi != null) tvi.SelectedStatus.Value = false;
            }
        }

        /// <summary>
        /// The provider must also be an IRulesCollection; its AppModuleCategories become the
        /// top-level nodes. Inside each category, the matching modules come first, then the
        /// subcategories, built recursively.
        /// </summary>
        private void generateContent(string[] objectTypes, iProject project)
        {
            // Clearing first means a rebuild from the change handler replaces the old tree instead
            // of adding to it.
            SubItems.Clear();

            var baseObjectProvider = project.BaseObjectProvider;
            var rulesObjectProvider = project.BaseObjectProvider as IRulesCollection;

            if ((baseObjectProvider == null) || (rulesObjectProvider == null))
                throw new FE_NullPointerException(new Error(_EC, 1, 4));

            var bckNormal = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps"));
            bckNormal.Freeze();
            var bckSelect = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps",
                                                                        "Select"));
            bckSelect.Freeze();

            // Assigned null first so that the lambda can refer to itself when it recurses into
            // subcategories.
            Action<DataSourceCategory, ModuleCategory> traverse = null;
            traverse = (DataSourceCategory categoryNode, ModuleCategory categoryData) =>
                {
                    // Each module number takes the first allowed IBaseAppModule with that
                    // ModuleNumber, and numbers without a match are dropped. For example, Modules
                    // [3, 7] with only module 7 allowed yields one item, for module 7.
                    foreach (
                        var bApp in
                            categoryData.Modules.Select(
                                moduleNr =>
                                baseObjectProvider.AllowedBaseObjects.FirstOrDefault(
                                    bApp => bApp is IBaseAppModule && ((IBaseAppModule)bApp).ModuleNumber == moduleNr)).Where(
                                        bApp => bApp != null))
                    {
                        categoryNode.SubItems.Add(new DataSourceAvailableApp(bApp, project));
                    }
                    foreach (var moduleCategory in categoryData.SubCategorys)
                    {
                        // Every category node shares the two frozen brushes built above.
                        var cat = new DataSourceCategory(
                            moduleCategory.MessageId, bckNormal, bckSelect);
                        categoryNode.SubItems.Add(cat);
                        traverse(cat, moduleCategory);
                    }
                };

            foreach (ModuleCategory cat in rulesObjectProvider.AppModuleCategories)
            {
                var n_cat = new DataSourceCategory(
                    cat.MessageId, bckNormal, bckSelect);
                SubItems.Add(n_cat);
                traverse(n_cat, cat);
            }
        }

        /// <summary>
        /// While subscribed, the provider holds a reference to this control and rebuilds its tree
        /// on each change; removing the handler ends both.
        /// </summary>
        public void Dispose()
        {
            _Project.BaseObjectProvider.EventAllowedBaseObjectsChanged -= handler_AllowedBaseObjectsChanged;
        }
    }
}
