/*
 * Row view model for one passive port in the project's used-content view. The constructor builds
 * frozen brushes from the project layout and ties the background to the selection state. It
 * creates a single context-menu item for renaming the port and loads the owning module's PNG icon.
 * It then calls setText to fill the call-position, name and user-name bindings, wrapping any
 * failure in an FE_ErrorException. IsRegisteredToEvents attaches or detaches the handlers that
 * keep the row in step with the port and project. UpdateCallPosition reloads the stored
 * call-position text and recomputes both its display form and its numeric value.
 */
using System;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyvofen.Core.WPF_Binding;
using System.Reflection;
using Cyvofen.Fmsc.Projects;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    public class ProjectFolderUsedContentElementVM : DataSourceBase
    {
        #region search result

        public SolidColorBrush SearchResultColor
        {
            get { return _SearchResultColor; }
        }

        public TwoWayBindingValue<bool> IsNameSearchResult
        {
            get { return _IsNameSearchResult; }
        }

        public TwoWayBindingValue<bool> IsUserNameSearchResult
        {
            get { return _IsUserNameSearchResult; }
        }

        #endregion search result

        #region members

        /// <summary>
        /// Set by setText during construction and read again by UpdateCallPosition, which depends
        /// on it being assigned.
        /// </summary>
        private iPassiveText _CallPositionText;

        private SolidColorBrush _BackgroundNormal;
        private SolidColorBrush _BackgroundSelect;
        private SolidColorBrush _SearchResultColor;

        /// <summary>
        /// Numeric call position taken from the call position text, -1 if the text holds no number.
        /// </summary>
        public int CallPositionIntValue { get; private set; }

        /// <summary>
        /// These three bindings are created inside setText, not at declaration.
        /// </summary>
        private TwoWayBindingValue<string> _CallPosition;
        private TwoWayBindingValue<string> _Name;
        private TwoWayBindingValue<string> _UserName;

        private bool _IsRegisteredToEvents;

        #endregion members

        #region accessors

        public TwoWayBindingValue<string> CallPosition {
            get { return _CallPosition; }
        }

        public TwoWayBindingValue<string> Name {
            get { return _Name; }
        }

        public TwoWayBindingValue<string> UserName {
            get { return _UserName; }
        }

        /// <summary>
        /// IPassivePort that is associated with this element.
        /// </summary>
        public iPassivePort MyPassivePort {
            get;
            set;
        }

        public ObservableCollection<MenuItem> AppContextMenuItems {
            get;
            set;
        }

        private TwoWayBindingValue<bool> _IsNameSearchResult = new TwoWayBindingValue<bool>();

        private TwoWayBindingValue<bool> _IsUserNameSearchResult = new TwoWayBindingValue<bool> ();

        /// <summary>
        /// Error source built from an embedded XML resource; every error this class raises uses it.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 118);

        #endregion accessors

        #region constructor

        public ProjectFolderUsedContentElementVM(iPassivePort pPort)
        {
            this.MyPassivePort = pPort;
            this.IsSelectable = true;
            this.ItemEnabled.Value = true;

            this._BackgroundNormal = new SolidColorBrush(((iProject)MyPassivePort.Project).Layout.GetColor(
                "Cyvofen_Id_Layout_PassiveView",
                "UsedApps"));
            // A frozen brush cannot be changed and can be shared across threads; the selection
            // handler only swaps between these fixed instances.
            this._BackgroundNormal.Freeze();

            this._BackgroundSelect = new SolidColorBrush(((iProject)MyPassivePort.Project).Layout.GetColor(
                "Cyvofen_Id_Layout_PassiveView",
                "UsedApps",
                "Select"));
            this._BackgroundSelect.Freeze();

            this._SearchResultColor = new SolidColorBrush(((iProject)MyPassivePort.Project).Layout.GetColor(
                "Cyvofen_Id_Layout_PassiveView",
                "Flags",
                "Highlight"));
            this._SearchResultColor.Freeze();

            this.BackGroundColorBrush.Value = this._BackgroundNormal;
            // The handler is attached before the initial assignment, so that assignment can
            // already switch the background to the selection colour.
            this.SelectedStatus.PropertyChanged += new PropertyChangedEventHandler(handler_SelectedStatus_PropertyChanged);
            this.SelectedStatus.Value = this.MyPassivePort.Status.Status_Select;

            // Creation of Context Menu items.
            AppContextMenuItems = new ObservableCollection<MenuItem>();
            // Tag holds the port so the click handler can recover it. This is the only item, at
            // index 0, where IsRegisteredToEvents attaches its Click handler.
            MenuItem i = new MenuItem { Name = "ProjectFolderUsedContentElementVM", Tag = pPort, Header = Messages.Global.Get("Cyvofen_Id_ContextMenu_ChangePortUserName") as string, VerticalContentAlignment = VerticalAlignment.Center, HorizontalContentAlignment = HorizontalAlignment.Center };
            // The item starts disabled in a read-only project. Later mode changes reach it only
            // while the row is registered to events.
            i.IsEnabled = !(pPort.Project as iProject).ReadOnly;
            AppContextMenuItems.Add(i);

            // Icon of the module that owns the port.
            IBaseIdObject baseObject = ((Cyvofen.Core.Interfaces.iGetBase)pPort.Owner).GetBase();
            // Only a base object that provides an icon is accepted; any other base object raises
            // UnableToGetApplicationNameString.
            if (baseObject is iBaseIcon)
            {
                iBaseIcon baseIcon = (iBaseIcon)baseObject;
                // Only the first decoded PNG frame is shown. The displayed size comes from the
                // icon's declared Size, not from the decoded bitmap.
                PngBitmapDecoder decoder = new PngBitmapDecoder(baseIcon.Icon.ImageStream, BitmapCreateOptions.None, BitmapCacheOption.Default);
                Size iconSize = baseIcon.Icon.Size;
                this.ImageSource = decoder.Frames[0];
                this.ImageSize = iconSize;
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, (uint)ApplProjectUsedViewVM_Error.UnableToGetApplicationNameString, 1, baseObject.ToString()));
            }

            try
            {
                // Any exception from setText is rethrown as UnableToLoadAppUsedTexts with the
                // owner's name. An FE_ErrorException keeps its error as Inner, but other exception
                // types lose their details.
                setText(pPort);
            }
            catch (Exception e)
            {
                string ownerName = "";
                if (baseObject != null)
                {
                    ownerName = baseObject.ToString();
                }
                Error err = new Error(_EC, (uint)ApplProjectUsedViewVM_Error.UnableToLoadAppUsedTexts, 1, ownerName);
                if (e is FE_ErrorException)
                {
                    err.Inner = (e as FE_ErrorException).error;
                }
                throw new FE_ErrorException(err);
            }
        }

        #endregion constructor

        #region events

        private void handler_SelectedStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Chooses between the two frozen brushes according to the current selection value.
            if (this.SelectedStatus.Value)
            {
                BackGroundColorBrush.Value = _BackgroundSelect;
            }
            else
            {
                BackGroundColorBrush.Value = _BackgroundNormal;
            } 
        }

        #endregion events

        #region methods

        /// <summary>
        /// Sets the LabelText from Database into the member.
        /// </summary>
        /// <param name="pPort">port whose texts are loaded</param>
        void setText(iPassivePort pPort)
        {
            // The port's owner is treated as an IPassiveAppModule. Its Id, TableName and Index key
            // the text lookups below.
            IPassiveAppModule AppMod = pPort.Owner as IPassiveAppModule;
            string pos = string.Empty;
            string appName = string.Empty;
            string findId;

            // The message id is the module Id followed by "-CallPosition", and the lookup is
            // scoped to the module's table and row index. A missing text raises
            // UnableToGetCallpositionString.
            findId = AppMod.Id + "-CallPosition";
            this._CallPositionText = ((iProject)pPort.Project).Get.PassiveText.ByBindingAndMessageId(AppMod.TableName, AppMod.Index, findId);
            if (this._CallPositionText != null)
            {
                // The text "[-1]" marks a module with no call position and is shown as "[ ]". That
                // in turn gives a numeric value of -1 below.
                if (_CallPositionText.Text == "[-1]")
                {
                    pos = "[ ]";
                }
                else
                {
                    pos = _CallPositionText.Text;
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, (uint)ApplProjectUsedViewVM_Error.UnableToGetCallpositionString, 2));
            }                      
 
            Type t = AppMod.GetType();
            // This is an exact type match. Only a PassiveCombination itself uses its Name
            // property, while every other module type reads its "-Name" text.
            if (t == typeof(PassiveCombination))
            {
                appName = (AppMod as PassiveCombination).Name;
            }
            else
            {
                findId = AppMod.Id + "-Name";
                iPassiveText appNameText = ((iProject)pPort.Project).Get.PassiveText.ByBindingAndMessageId(AppMod.TableName, AppMod.Index, findId);
                if (appNameText != null)
                {
                    appName = appNameText.Text;
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, (uint)ApplProjectUsedViewVM_Error.UnableToGetApplicationNameString, 2));
                }
            }

            _CallPosition = new TwoWayBindingValue<string>();
            CallPosition.Value = pos;

            // Removing everything except digits turns "[12]" into 12 and "[ ]" into -1. It also
            // turns "[-3]" into 3, because the minus sign is dropped. A digit run too large for
            // int makes int.Parse throw an OverflowException.
            string onlyNumber = Regex.Replace(pos, @"[^0-9]+", string.Empty);
            if (string.IsNullOrWhiteSpace(onlyNumber))
            {
                CallPositionIntValue = -1;
            }
            else
            {
                CallPositionIntValue = int.Parse(Regex.Replace(pos, @"[^0-9]+", string.Empty));
            }

            _Name = new TwoWayBindingValue<string>()
            {
                Value = appName
            };

            _UserName = new TwoWayBindingValue<string>();
            // Starts from the port's Name. While the row is registered, item_Event_ValueChanged
            // keeps it current.
            UserName.Value = pPort.Name;
        }


        /// <summary>
        /// Can only be called once construction has succeeded, because _CallPositionText is
        /// dereferenced straight away. The display and number mapping matches setText.
        /// </summary>
        public void UpdateCallPosition()
        {
            string pos = "";
            iProject p = _CallPositionText.Project as iProject;
            // Hint: The _CallPositionText is a passiv text and all passiv text ar only
            // initialized in memory but not in the database.
            p.Update(_CallPositionText, false);

            if (_CallPositionText.Text == "[-1]")
            {
                pos = "[ ]";
            }
            else
            {
                pos = _CallPositionText.Text;
            }
            CallPosition.Value = pos;
            string onlyNumber = Regex.Replace(pos, @"[^0-9]+", string.Empty);
            if (string.IsNullOrWhiteSpace(onlyNumber))
            {
                CallPositionIntValue = -1;
            }
            else
            {
                CallPositionIntValue = int.Parse(Regex.Replace(pos, @"[^0-9]+", string.Empty));
            }
        }

        #endregion methods

        #region handler

        private void item_Event_ValueChanged(object obj)
        {
            var item = obj as IDataItemElement;
            // Only the port's name column updates UserName; value changes of any other item are
            // ignored.
            if(item.Name == PassivePort.ColumnName_Name)
            {
                UserName.Value = (string)item.Value;
            }
        }

        private void handler_MyPassivePort_EventStatusChanged(object obj)
        {
            // The value is compared before assigning, so a status event that does not change the
            // selection does not switch the background again.
            if (SelectedStatus.Value != MyPassivePort.Status.Status_Select)
            {
                this.SelectedStatus.Value = MyPassivePort.Status.Status_Select;
            }
        }

        private void handler_Project_EventReadOnlyModeChanged(bool readOnly)
        {
            if (this.AppContextMenuItems != null)
            {
                // Enables or disables every context-menu item together whenever the project's
                // read-only mode changes.
                foreach (MenuItem hallo in this.AppContextMenuItems)
                {
                    hallo.IsEnabled = !readOnly;
                }
            }
        }

        private void handler_ContextMenuItem_ChangePassivePortName_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal rename dialog for the port stored in Tag. Nothing happens if the
            // sender is not a MenuItem or Tag holds no port.
            var menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                var myPort = menuItem.Tag as iPassivePort;
                if(myPort != null)
                {
                    var h = new EingabeFenster.TextInput.ViewModels.ViewModel_PortName(myPort);
                    var window = new TextInputWindow(h);
                    window.ShowDialog();
                }
            }
        }

        #endregion handler

        #region dispose & deregister handler for events

        /// <summary>
        /// Virtual so the combination row can add its own subscriptions. Setting the same value
        /// again does nothing, which keeps each handler attached at most once. Both branches need a
        /// name item on the port, because First throws without one, and they need a first
        /// context-menu item.
        /// </summary>
        public virtual bool IsRegisteredToEvents
        {
            get
            {

                return this._IsRegisteredToEvents;
            }
            set
            {
                if(this._IsRegisteredToEvents != value)
                {
                    this._IsRegisteredToEvents = value;
                    var project = this.MyPassivePort.Project as iProject;
                    if (this._IsRegisteredToEvents)
                    {
                        // Registering
                        var evt_item = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Name);
                        evt_item.Event_ValueChanged += item_Event_ValueChanged;
                        MyPassivePort.EventStatusChanged += handler_MyPassivePort_EventStatusChanged;
                        project.EventReadOnlyModeChanged += handler_Project_EventReadOnlyModeChanged;
                        this.AppContextMenuItems[0].Click += this.handler_ContextMenuItem_ChangePassivePortName_Click;
                        this.MyPassivePort.AutoUpdate = true;
                    }
                    else
                    {
                        // Deregistering
                        var evt_item = MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Name);
                        evt_item.Event_ValueChanged -= item_Event_ValueChanged;
                        MyPassivePort.EventStatusChanged -= handler_MyPassivePort_EventStatusChanged;
                        project.EventReadOnlyModeChanged -= handler_Project_EventReadOnlyModeChanged;
                        this.AppContextMenuItems[0].Click -= this.handler_ContextMenuItem_ChangePassivePortName_Click;
                        this.MyPassivePort.AutoUpdate = false;
                    }
                }
            }
        }

        #endregion
    }
}
