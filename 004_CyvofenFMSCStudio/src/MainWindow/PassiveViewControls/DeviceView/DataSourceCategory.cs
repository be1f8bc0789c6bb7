/*
 * Represents a category node in the device tree: not selectable, enabled, with a localized name
 * and an observable list of child items. Its three constructors chain, each adding a step:
 * category id and background brushes, then a PNG icon, then a project and an optional dialog that
 * the open command shows. Failures are raised as FE exceptions carrying numbered errors from the
 * studio's embedded error table.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using System.Windows.Media.Imaging;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView
{
    // Holds a category for the device list
    // Needed for the treeview
    public class DataSourceCategory : DataSourceBase
    {
        string _CategoryId;
        /// <summary>
        /// The collection reference is readonly; callers change only its contents, and bound views
        /// are notified.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IDataSourceBase> SubItems { get { return _SubItems; } }
        readonly System.Collections.ObjectModel.ObservableCollection<IDataSourceBase> _SubItems =
            new System.Collections.ObjectModel.ObservableCollection<IDataSourceBase>();
        public String CategoryId { get { return _CategoryId; } }
        protected System.Windows.Media.SolidColorBrush _BackgroundNormal;
        protected System.Windows.Media.SolidColorBrush _BackgroundSelect;

        /// <summary>
        /// Each instance loads the error texts from an embedded resource stream; the numbers passed
        /// to Error below select entries in that table.
        /// </summary>
        ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 205);

        public DataSourceCategory(String category, System.Windows.Media.SolidColorBrush bckgrnNormal, System.Windows.Media.SolidColorBrush bckgrnSelect)
        {
            IsSelectable = false;
            ItemEnabled.Value = true;

            // A null or empty id is rejected because the id also serves as the message key for the
            // display name.
            if (String.IsNullOrEmpty(category))
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }
            _CategoryId = category;

            try
            {
                _BackgroundNormal = bckgrnNormal;
                _BackgroundSelect = bckgrnSelect;

            }
            catch (Exception e)
            {
                Error error = new Error(_EC, 3, 1);
                FE_ErrorException innerException = e as FE_ErrorException;
                if (innerException != null)
                    error.Inner = innerException.error;
                throw new FE_ErrorException(error);
            }

            ItemName.Value = Messages.Global.Get(category);
            // The normal brush is shown at first; the select brush is only stored here, for
            // derived classes.
            BackGroundColorBrush.Value = _BackgroundNormal;
        }

        public DataSourceCategory(String category, iBaseImage categoryIcon, System.Windows.Media.SolidColorBrush bckgrnNormal, System.Windows.Media.SolidColorBrush bckgrnSelect)
            : this(category, bckgrnNormal, bckgrnSelect)
        {
            try
            {
                PngBitmapDecoder imgTemp = new PngBitmapDecoder(categoryIcon.ImageStream, BitmapCreateOptions.None, BitmapCacheOption.Default);
                ImageSource = imgTemp.Frames[0];
                ImageSize = categoryIcon.Size;
            }
            catch (Exception e)
            {
                // Any decoding failure, including a null icon, becomes error 4; the inner error is
                // kept only when the cause is already an FE_ErrorException.
                Error error = new Error(_EC, 4, 1);
                FE_ErrorException innerException = e as FE_ErrorException;
                if (innerException != null)
                    error.Inner = innerException.error;
                throw new FE_ErrorException(error);
            }
        }

        public ICommand OpenUICommand { get { return _openCommand; } }

        ICommand _openCommand = null;
        public DataSourceCategory(iProject prj, String category,
            iBaseImage categoryIcon, Window uiWindow, System.Windows.Media.SolidColorBrush bckgrnNormal, System.Windows.Media.SolidColorBrush bckgrnSelect) :
            this(category, categoryIcon, bckgrnNormal, bckgrnSelect)
        {
            // The project is checked only after the chained constructors have run, so category or
            // icon errors surface first.
            if (prj == null)
            {
                throw new FE_NullPointerException (
                    new Error(_EC, 1, 1));
            }

            // The command shows the window modally and can execute only while the project is not
            // read-only; without a window the command stays null.
            if (uiWindow != null) // there are views without interface (eg. library scan)
                _openCommand = new RelayCommand(param => { uiWindow.ShowDialog(); }, param => { return prj.ReadOnly != true; });
        }
    }
}
