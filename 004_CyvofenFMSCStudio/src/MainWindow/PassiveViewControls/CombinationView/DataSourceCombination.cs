/*
 * Shows one combination project as a selectable item with a name, a background brush and a context
 * menu. The constructor reads a normal and a selected colour from the project's layout and freezes
 * both brushes. It then sets the initial brush and name and subscribes to the project's rename and
 * read-only events. It also builds a context menu with a single rename entry. Later selection
 * changes swap the brush, renames update the name and any pending drop entry, and read-only
 * changes enable or disable the menu entries. Dispose detaches the two project handlers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationView
{
    public class DataSourceCombination : DataSourceBase, IDisposable
    {
        #region Properties
        /// <summary>
        /// Error configuration used by both throws in the constructor; it is loaded from a resource
        /// stream embedded in the executing assembly.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 204);

        /// <summary>
        /// Frozen in the constructor, so these brushes cannot be modified afterwards and can be
        /// shared by every assignment to BackGroundColorBrush.
        /// </summary>
        protected SolidColorBrush _BackgroundNormal;
        protected SolidColorBrush _BackgroundSelect;

        /// <summary>
        /// Combination project that holds this combination instance
        /// </summary>
        public ICombinationProject MyCombination { get; set; }
        public ContextMenu CombinationContextMenu { get; set; }
        #endregion

        #region constructor
        public DataSourceCombination(ICombinationProject combination):base(combination.BaseCombination as Cyvofen.Core.Interfaces.iBaseIcon)
        {
            if (combination == null)
                throw new FE_NullPointerException(new Error(this._EC, 1u, 1u));

            this.MyCombination = combination;

            this.SelectedStatus.PropertyChanged += new PropertyChangedEventHandler(this.handler_SelectedStatus_PropertyChanged);

            // Any failure while looking up the layout colours becomes an FE_ErrorException. When
            // the cause was itself an FE_ErrorException, its error is kept as the inner error.
            try
            {
                this._BackgroundNormal = new SolidColorBrush(combination.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationProjects"));
                this._BackgroundNormal.Freeze();
                this._BackgroundSelect = new SolidColorBrush(combination.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationProjects", "Select"));
                this._BackgroundSelect.Freeze();
            }
            catch (Exception ex)
            {
                Error e = new Error(this._EC, 2u, 1u);
                FE_ErrorException error = ex as FE_ErrorException;

                if (error != null)
                    e.Inner = error.error;

                throw new FE_ErrorException(e);
            }

            // The selection handler only reacts to later changes, so the brush matching the
            // current selection state is set here once.
            this.BackGroundColorBrush.Value = (this.SelectedStatus.Value ? this._BackgroundSelect : this._BackgroundNormal);

            this.ItemName.Value = combination.Name;

            this.MyCombination.EventProjectNameChanged += this.handler_MyCombination_EventProjectNameChanged;

            #region ContextMenu
            // The entry starts enabled only when the project is writable; later read-only switches
            // are applied by handler_Project_EventReadOnlyModeChanged.
            MenuItem menuItem_rename = new MenuItem()
            {
                Name = "DataSourceCombination",
                Header = Messages.Global.Get("Cyvofen_Id_ContextMenu_ChangeCombinationName"),
                IsEnabled = !combination.ReadOnly,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center
            };

            menuItem_rename.Click += this.handler_ContextMenuItem_Rename_Click;

            combination.EventReadOnlyModeChanged += this.handler_Project_EventReadOnlyModeChanged;

            CombinationContextMenu = new ContextMenu();
            CombinationContextMenu.Items.Add(menuItem_rename);
            // Opening the menu marks this item as selected, which through the selection handler
            // switches it to the selected brush.
            this.CombinationContextMenu.Opened += handler_CombinationContextMenu_Opened;

            #endregion
        }
        #endregion

        #region Handler
        /// <summary>
        /// Updates the shown name. If the owner has pending drops, it also renames the passive
        /// combination of the first drop when that still carries the old name. For example,
        /// renaming "A" to "B" turns a pending "A" into "B", while a pending "C" is left alone.
        /// </summary>
        private void handler_MyCombination_EventProjectNameChanged(object sender, string nameOld, string nameNew)
        {
            this.ItemName.Value = nameNew;

            if (this.MyCombination.Owner.CombinationsToDrop.Count != 0)
            {
                DragDropContent dd = this.MyCombination.Owner.CombinationsToDrop[0];
                // The cast throws InvalidCastException if the drop holds anything other than a
                // PassiveCombination.
                Fmsc.Projects.Data.Passive.PassiveCombination passObj = (Fmsc.Projects.Data.Passive.PassiveCombination)(object)dd.PassiveObject;

                if (passObj.Name == nameOld)
                    passObj.Name = nameNew;
            }
        }

        /// <summary>
        /// Sets every context menu entry to the opposite of readOnly. The foreach casts each entry
        /// to MenuItem, which holds for the single rename entry added in the constructor.
        /// </summary>
        private void handler_Project_EventReadOnlyModeChanged(bool readOnly)
        {
            if (this.CombinationContextMenu != null)
            {
                foreach (MenuItem item in this.CombinationContextMenu.Items)
                {
                    item.IsEnabled = !readOnly;
                }
            }
        }

        private void handler_CombinationContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SelectedStatus.Value = true;
        }

        private void handler_ContextMenuItem_Rename_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            
            if (item == null || MyCombination == null)
                return;
            
            // Opens the rename dialog modally; ShowDialog blocks until the window closes.
            TextInputWindow modulNameWnd = new TextInputWindow(new ViewModel_CombinationName(MyCombination.Owner, MyCombination));
            modulNameWnd.ShowDialog();
        }

        private void handler_SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BackGroundColorBrush.Value = (this.SelectedStatus.Value ? this._BackgroundSelect : this._BackgroundNormal);
        }
        #endregion

        /// <summary>
        /// Detaches the rename and read-only handlers from the project. The SelectedStatus and
        /// context menu subscriptions are left in place.
        /// </summary>
        public void Dispose()
        {
            if (this.MyCombination != null)
            {
                this.MyCombination.EventReadOnlyModeChanged -= this.handler_Project_EventReadOnlyModeChanged;
                this.MyCombination.EventProjectNameChanged -= this.handler_MyCombination_EventProjectNameChanged;
            }
        }
    }
}
