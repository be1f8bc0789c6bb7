/*
 * Wraps one allowed base object as a selectable tree item for the available app list. It carries a
 * localized name, a context menu that opens help for the module, and a background that switches
 * between the layout's normal and selection colors whenever its selection status changes.
 * AvailableAppModuleSelectionControl creates these items and reads MyBaseObject when a drag
 * starts.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.HelpView;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;

namespace Cyvofen.FMSCStudio.MainWindow.AvailableViewControls
{
    public class DataSourceAvailableApp : DataSourceBase
    {
        /// <summary>
        /// Error source for this class, used for the codes thrown by the constructor.
        /// </summary>
        private ErrorConfig _EC =
            new ErrorConfig(
                Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"),
                "FMSCStudio", 199);

        private SolidColorBrush _BackgroundNormal;
        private SolidColorBrush _BackgroundSelect;

        public DataSourceAvailableApp(iBaseObject baseObject, iProject prj)
            : base(baseObject as iBaseIcon)
        {
            // Enabled
            ItemEnabled.Value = true;
            IsSelectable = true;
            // The message key is the object's Id with "-Name" appended, so Id "M1" looks up
            // "M1-Name".
            ItemName.Value = Messages.Global.Get((baseObject).Id + "-Name");

            if ((baseObject == null) || (prj == null))
                throw new FE_ErrorException(new Error(_EC, 4, 1));

            // Both brushes are frozen, so they cannot be changed after creation. A failure to read
            // the colors is rethrown as a coded error that wraps any inner FE error.
            try
            {
                _BackgroundNormal = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps"));
                _BackgroundNormal.Freeze();
                _BackgroundSelect = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps",
                                                                            "Select"));
                _BackgroundSelect.Freeze();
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

            // AvailableAppModuleSelectionControl reads this object to check resources and to build
            // the dragged module and port.
            MyBaseObject = baseObject;
            var menuItem = new MenuItem
                               {
                                   Name = "AppModulHelp",
                                   Header = Messages.Global.Get("Cyvofen_Id_Gui_ActiveView_ContextMenu_AppModuleHelp"),
                                   VerticalContentAlignment = VerticalAlignment.Center,
                                   HorizontalContentAlignment = HorizontalAlignment.Center,
                                   IsEnabled = true
                               };
            // Help is looked up by the module Id when the menu item is clicked.
            menuItem.Click += ShowHelp_Click;

            MyContextMenu = new ContextMenu();
            MyContextMenu.Items.Add(menuItem);

            BackGroundColorBrush.Value = _BackgroundNormal;
            // Keeps the background in step with selection; the list control's mouse-leave sets
            // SelectedStatus to false, and that change arrives here.
            SelectedStatus.PropertyChanged += handler_SelectedStatus_PropertyChanged;
        }

        public iBaseObject MyBaseObject { get; set; }

        public ContextMenu MyContextMenu { get; set; }

        private void ShowHelp_Click(object sender, RoutedEventArgs e)
        {
            var appModule = MyBaseObject as IBaseAppModule;
            var helpManager = new HelpManager();
            helpManager.ShowHelp(appModule.Id);
        }

        /// <summary>
        /// Runs on any property change of SelectedStatus and picks the brush from its current
        /// value.
        /// </summary>
        private void handler_SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
        }
    }
}
