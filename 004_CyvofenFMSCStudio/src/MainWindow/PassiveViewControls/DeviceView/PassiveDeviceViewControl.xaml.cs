/*
 * Shows a project's passive devices as a tree ordered by device number and keeps that list in step
 * with the project's add, delete and device-number-change events. The constructor checks its
 * inputs, subscribes to those events, reads a hover colour from the layout and loads the existing
 * devices, and Dispose removes the subscriptions. Mouse handlers work together: a left press
 * stores the tree item under the pointer, a move with the button held starts dragging a new active
 * port from that passive port, and a flag stops a second drag until the pointer re-enters or the
 * button is released. The Delete key marks the selected device or port's active ports for
 * deletion, and a double-click on a port with exactly one active port raises an event. A nested
 * NUnit fixture with project, layout and message stubs checks that only simulator projects block
 * modification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Core.Message;
using NUnit.Framework;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using System.Windows;
using System.Windows.Documents;


namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView
{
	public partial class PassiveDeviceViewControl : UserControl, System.IDisposable
	{
		#region EventHandler - ActivePort clicked
		/// <summary>
		/// Raised only from handler_Item_MouseDoubleClick, and only for a passive port that has
		/// exactly one active port; that port is passed as clickedPort.
		/// </summary>
		public delegate void EventHandler_ActivePort_MouseDoubleClick(object sender, iActivePort clickedPort);
		public event EventHandler_ActivePort_MouseDoubleClick Event_ActivePort_MouseDoubleClick;   
		
		/// <summary>
		/// Checks for subscribers first, so a double-click with no listener does nothing.
		/// </summary>
		private void OnActivePort_MouseDoubleClick(object sender, iActivePort active)
		{
			if (Event_ActivePort_MouseDoubleClick != null)
				Event_ActivePort_MouseDoubleClick(sender, active);
			return;
		}
		#endregion

		#region EventHandler - NewUserAction
            /// <summary>
            /// Raised by deleteItem after items are marked ToDelete and before the change is logged
            /// and sent to the project.
            /// </summary>
            public event Action Event_NewUserAction;

            private void On_NewUserAction()
            {
                if (Event_NewUserAction != null)
                    Event_NewUserAction();
            }
        #endregion

		/// <summary>
		/// Set to true after handler_MouseMove has started a drag. It is cleared again on mouse
		/// enter and on left button up, so one held press starts at most one drag.
		/// </summary>
		private bool _DragDropCreated = false;

		/// <summary>
		/// Set once in the constructor; the three handlers subscribed to its events are removed in
		/// Dispose.
		/// </summary>
		private readonly iProject _Project;

		/// <summary>
		/// Kept in ascending DeviceNr order, both by showDevice's insertion search and by the
		/// reordering in _Project_EventDeviceNumberChanged.
		/// </summary>
		private readonly ObservableCollection<DataSourceDevice> _devices = new ObservableCollection<DataSourceDevice>();

        /// <summary>
        /// False for simulator projects and true for every other project. The Delete key handler
        /// checks it before it calls deleteItem.
        /// </summary>
        private bool _ModificationAllowed;
		public ObservableCollection<DataSourceDevice> Devices
		{
			get { return _devices; }
		}

		/// <summary>
		/// Built from the layout colour for the selected device state and frozen in the
		/// constructor.
		/// </summary>
		public System.Windows.Media.SolidColorBrush HoverBorder { get; set; } 

		#region ErrorConfigurations

		/// <summary>
		/// Supplies the error texts for every Error created in this control; the second argument to
		/// Error picks the entry.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 182);

		#endregion

		#region constructor
        /// <summary>
        /// Needs a non-null project, project Layout and Messages.Global, and throws
        /// FE_NullPointerException for whichever is missing. The project events are subscribed
        /// before the Layout and message checks run.
        /// </summary>
        public PassiveDeviceViewControl(iProject project)
        {
            InitializeComponent();

            if (project == null)
                throw new FE_NullPointerException(new Error(_EC, 1));
            else
                _Project = project;

            _Project.EventNewItemAdded += _Project_EventNewItemAdded;
			_Project.EventItemDeleted += _Project_EventItemDeleted;
			_Project.EventDeviceNumberChanged += _Project_EventDeviceNumberChanged;

			// Only the project's type is checked here. A project implementing ISimulatorProject
			// gets read-only behaviour for the Delete key.
			_ModificationAllowed = (_Project is ISimulatorProject) ? false : true;


			if (project.Layout == null)
				throw new FE_NullPointerException(new Error(_EC, 2));

			if (Messages.Global == null)
				throw new FE_NullPointerException(new Error(_EC, 3));

			#region prepare layout details
			// Any failure while reading the colour becomes an FE_ErrorException; if the cause was
			// already an FE_ErrorException, its error is kept as the inner error.
			try
			{
                HoverBorder = new System.Windows.Media.SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Devices", "Select"));
                HoverBorder.Freeze(); //to avoid extrem cost to test it
			}
			catch (Exception e)
			{
				var et = new Error(_EC, 4, 1);
				if (e is FE_ErrorException)
					et.Inner = ((FE_ErrorException)e).error;
				throw new FE_ErrorException(et);
			}
			#endregion

			// FIRST: INSTANTIATE all PASSIVEDEVICE in PROPERTY ELEMENTS
			var ite = project.Get.PassiveDevice.All()
				.OrderBy(d => d.DeviceNr);
			// The devices arrive already sorted by DeviceNr, so each showDevice call finds no
			// larger number and appends at the end.
			if (ite != null)
				if (ite.Count() != 0)
				{
					foreach (iPassiveDevice p_dev in ite)
					{
						showDevice(p_dev);
					}
				}
		}
		#endregion
		
        #region HandlerX

		#region HandlerDev (AddedItem ; DeletedItem ; DeviceNumbeChanged ; )

		/// <summary>
		/// Turns off auto-update on the device and on every port in all of its categories, and is
		/// called before the device leaves Devices. Any sub-item that is not a DataSourcePort makes
		/// it throw, and the ports after it are left registered.
		/// </summary>
		private void removeAutoUpdate(DataSourceDevice dev)
		{
			dev.IsRegisteredToEvents = false;
			foreach (var c in dev.Categorys)
				foreach (var p in c.SubItems)
				{
					DataSourcePort port = (p as DataSourcePort);
					{
						if(port == null)
							throw new FE_NullPointerException(new Error(_EC, 2, 1));
					}
					port.IsRegisteredToEvents = false;
				}
		}

		/// <summary>
		/// Wraps the device, registers it for events and inserts it before the first entry with a
		/// larger DeviceNr. Example: with numbers 1, 3, 5, inserting 4 stops the search at place 2,
		/// giving 1, 3, 4, 5. An equal number goes after the existing equal entries. Any failure is
		/// rethrown as FE_ErrorException with the device Index as a text parameter.
		/// </summary>
		private void showDevice(iPassiveDevice device)
		{
			try
			{
				var newDataDev = new DataSourceDevice(device, _Project, Messages.Global);
				newDataDev.IsRegisteredToEvents = true;
				//---Einsortieren nach Index---
				int place = 0;
				for (; place < Devices.Count; place++)
				{
					if (Devices[place].MyPassiveDevice.DeviceNr > newDataDev.MyPassiveDevice.DeviceNr)
						break;
				}
				Devices.Insert(place, newDataDev);
			}
			catch (Exception ex)
			{
				var et = new Error(_EC, 2, 2, (device).Index.ToString());
				if (ex is FE_ErrorException)
					et.Inner = ((FE_ErrorException)ex).error;
				throw new FE_ErrorException(et);
			}
		}

		/// <summary>
		/// Acts only when sender is a TreeView and the project is neither running its router nor
		/// read-only. A selected device is marked for deletion; a selected port has all its active
		/// ports marked. Each path raises Event_NewUserAction, logs the action and passes the
		/// marked items to _Project.Update.
		/// </summary>
		private void deleteItem(object sender)
		{
			TreeView tree = sender as TreeView;
			if (tree == null || _Project.RouterRunning || _Project.ReadOnly) return;
			var selDev = tree.SelectedItem as DataSourceDevice;
			if (selDev != null)
			{
				var basdevice = selDev.MyPassiveDevice.GetBase();
				// A confirmation is asked only when active ports exist for this device number;
				// answering anything but Yes cancels the deletion.
				if (_Project.Get.ActivePort.ByDeviceNumber(selDev.MyPassiveDevice.DeviceNr).Count > 0)
				{
					var ds = new DialogService();
					var res = ds.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_PassiveDeviceViewControl_MessageBox_DeleteDevice_Text"),
						Messages.Global.Get("Cyvofen_Id_Gui_PassiveDeviceViewControl_MessageBox_DeleteDevice_Caption"),
						System.Windows.MessageBoxButton.YesNo,
						System.Windows.MessageBoxImage.Exclamation);
					if (res != System.Windows.MessageBoxResult.Yes)
						return;
				}
				selDev.MyPassiveDevice.ToDelete = true;
                On_NewUserAction();
				_Project.Log.Add(this, "Delete PassiveDevice with index: " + selDev.MyPassiveDevice.Index, Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
				_Project.Update(selDev.MyPassiveDevice);
				return;
			}
			
			// This point is reached only when the selection is not a device.
			var selPort = tree.SelectedItem as DataSourcePort;
			if (selPort != null)
			{
				// A port with no active-port list, or an empty one, has nothing to delete, so
				// neither the event nor the log entry happens.
				if (selPort.MyPassivePort.ActivePorts == null)	return;
				List<iActivePort> activePorts = selPort.MyPassivePort.ActivePorts;
				if (activePorts.Count == 0) return;
				foreach(var aPort in activePorts)
				{
					aPort.ToDelete = true;
				}
                On_NewUserAction();
				_Project.Log.Add(this, "Delete ActivePorts from PassiveDevice Port with index: " + selPort.MyPassivePort.Index, Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
				_Project.Update(activePorts.ToArray());
			}
		}

		/// <summary>
		/// oldNr and newNr are not used; the whole list is re-sorted with Move, so the same wrapper
		/// objects stay in place for the tree. deviceOrdered is lazy, so each ElementAt sorts the
		/// current list again. Example: numbers 1, 5, 3 → i=0 moves 1 from 0 to 0; i=1 finds 3 at
		/// index 2 and moves it to 1, giving 1, 3, 5.
		/// </summary>
		private void _Project_EventDeviceNumberChanged(object sender, int oldNr, int newNr)
		{
			var deviceOrdered = Devices.OrderBy(d => d.MyPassiveDevice.DeviceNr);
			for (int i = 0; i < Devices.Count; i++)
			{
				//get index of the 'i' element
				var indexOfMyElement = Devices.IndexOf(deviceOrdered.ElementAt(i));
				Devices.Move(indexOfMyElement, i);
			}
		}

        /// <summary>
        /// Only passive devices are handled. First throws when no entry has the deleted device's
        /// Index, so every deleted device must have been shown through showDevice.
        /// </summary>
        private void _Project_EventItemDeleted(object sender, iDataItem deletedItem)
        {
			iPassiveDevice pDev = deletedItem as iPassiveDevice;

			if (pDev != null)
			{
				var dsDev = Devices.First(d => d.MyPassiveDevice.Index == pDev.Index);
				removeAutoUpdate(dsDev);
				Devices.Remove(dsDev);
			}
        }

        /// <summary>
        /// Items that are not passive devices are ignored; a new device goes to its sorted place
        /// through showDevice.
        /// </summary>
        private void _Project_EventNewItemAdded(object sender, iDataItem newItem)
        {
            iPassiveDevice device = (newItem as iPassiveDevice);
            if (device != null)
            {
				showDevice(device);
            }
        }
		#endregion
		#region HandlerD&D( DevicesUI_OnMouseEnter() ; DevicesUI_OnPreviewMouseLeftButtonDown() ; Ports_OnMouseLeftButtonUp() ; )

		/// <summary>
		/// Flag that resets the DragDrop-Creation-Modus to allow another Drop of the active Port on the passive Port.
		/// If the modus is not ready, the event doesn't allow a second Drop-Action!
		/// </summary>
		private void handler_DevicesUI_OnMouseEnter(object sender, MouseEventArgs e)
		{
			// This is one of two places that clear the flag; handler_MouseLeftButtonUp is the
			// other.
			_DragDropCreated = false;
		}

        /// <summary>
        /// Handler for PreviewMouseLeftButtonDown-Event and reset Selection-status
        /// </summary>
		private void handler_TreeViewDevices_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			#region Keep starting port for DragDrop

			// The item under the press point, or null, is stored in Tag. handler_MouseMove reads
			// it later as the drag source.
			TreeViewItem item = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
			TreeViewDevices.Tag = item;

			#endregion
			#region Reset currect selection-status
			if (item != null)
            {
                DataSourcePort dsPort = (item.DataContext as DataSourcePort);
                if (dsPort != null)
                {
                    // Selects the pressed passive port, and its active port when there is exactly
                    // one. All other selections are cancelled without an update, then only these
                    // items are updated.
                    dsPort.MyPassivePort.Status.Status_Select = true;
                    List<iDataItem> temp = new List<iDataItem>();
                    temp.Add(dsPort.MyPassivePort);
                    List<iActivePort> apls = dsPort.MyPassivePort.ActivePorts;
                    if(apls != null)
                        if (apls.Count == 1)
                            temp.Add(apls[0]);
                    _Project.CancelSelectionsWithoutUpdate(temp);
                    _Project.Update(temp.ToArray());
                }
            }
			#endregion
		}

		private void handler_TreeViewDevices_OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Selecting the item under a right-click makes a later Delete or context menu act on
			// that item rather than on the old selection.
			TreeViewItem item = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
			if(item != null)
				item.IsSelected = true;
		}

		/// <summary>
		/// Function that determines the parent of the item of the current position
		/// </summary>
		private static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
		{
			// Starts with the element itself and then walks up the visual parents. It returns the
			// first T it finds, or null once the root has no parent.
			do
			{
				if (current is T)
				{
					return (T)current;
				}
				current = VisualTreeHelper.GetParent(current);
			}
			while (current != null);
			return null;
		}

        /// <summary>
        /// Handler for MouseLeftButtonUp-Event and set Selection-status
        /// </summary>
        private void handler_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
			// Clicking a device clears the selection of every selected device and port, then
			// selects the clicked device. Clicking a port clears only the selected devices; port
			// selection is left to the preview press handler.
			_DragDropCreated = false;

			if (e.OriginalSource is FrameworkElement)
			{
				DataSourceDevice _selDev = null;
				List<IDataSourceBase> _needToUnSelect = new List<IDataSourceBase>();
				var element = (FrameworkElement)e.OriginalSource;

                if (element.DataContext is DataSourceDevice)
				{
					_selDev = (DataSourceDevice)element.DataContext;

					foreach (var dev in Devices)
					{
						if (dev.SelectedStatus.Value == true)
							_needToUnSelect.Add(dev);

						foreach (var categorie in dev.Categorys)
						{
							foreach (var portCategorie in categorie.SubItems)
							{
								if (portCategorie.SelectedStatus.Value == true)
									_needToUnSelect.Add(portCategorie);
							}
						}
					}
                }
                else
                {
                    element = (FrameworkElement)e.OriginalSource;

                    if (element.DataContext is DataSourcePort)
                    {
                        foreach (var dev in Devices)
                        {
                            if (dev.SelectedStatus.Value == true)
                                _needToUnSelect.Add(dev);
                        }
                    }
                }

				// Clearing runs before the clicked device is set, so a device that was already
				// selected ends up selected.
				if (_needToUnSelect.Count > 0)
				{
					foreach (var f in _needToUnSelect) { f.SelectedStatus.Value = false; }
				}
				if (_selDev != null)
				{
					_selDev.SelectedStatus.Value = true;
				}
			}
        }

		/// <summary>
		/// Handler for MouseMove-Event for starting a drag from active Device
		/// </summary>
		private void handler_MouseMove(object sender, MouseEventArgs e)
		{
			//HACK: because createding WPF-Binding with viewmodel complains and therefore this is done via itemsource

			if (!_Project.ReadOnly && !_DragDropCreated && e.LeftButton == MouseButtonState.Pressed)  //  Der "Trick" für HACK: momentan löst das Indirekte Binding 2x das IF aus, während man mit der Maus über die Objekte geht und so ggf. 2x DoDragDrop-Event ausgelöst wird!
			{
				// The drag source is the item stored by the preview press handler, not the item
				// under the pointer now.
				TreeViewItem item = this.TreeViewDevices.Tag as TreeViewItem;
				if (item != null)
				{
					DataSourcePort dataPort = item.Header as DataSourcePort;
					if (dataPort != null)
					{
						// A drag starts only if the port allows several active ports or has none
						// yet; a single-use port that is already connected cannot start one.
						if (dataPort.MyPassivePort.IsMultipleActiveAllowed ||
							dataPort.MyPassivePort.ActivePorts.Count == 0)
						{
							iPassivePort innerPort = dataPort.MyPassivePort;
							// The base object is looked up by the passive port's Id; the cast
							// gives null if the found object is not an iBasePort.
							iBasePort basePort = _Project.BaseObjectProvider.Find(innerPort.Id) as iBasePort; // has to be a iBasePort otherwise no Layout (and Category) is reachable! Unfortunately, a iPassiveDevice is okay as iBasePassiveDevice too! (Ticket #32!)
							ActivePort activePort = new ActivePort(innerPort, basePort, _Project);
							DragDropContent dragContent = new DragDropContent(null, activePort, _Project); //create DragDrop-Content
							// The dragged data is dragContent holding the new, not yet added
							// ActivePort. The TreeViewItem only serves as the drag source.
							// DoDragDrop blocks until the drop ends, so the flag below is set
							// afterwards.
							DragDrop.DoDragDrop(new TreeViewItem(), dragContent, DragDropEffects.Move);   // Start DragDrop-Event
							_DragDropCreated = true;    // Set flag, that the Modus 'DragDrop was created' is ready ==> To avoid a second Drop-Action (and Call of
														//		any other mousemove-event) until this is false.
						}
					}
				}
			}
		}
		#endregion
		#region HandlerKey( DevicesUI_OnMouseLeave() ; DevicesUI_OnKeyDown() ; )


		/// <summary>
        /// Handler for KeyDown-Event
        /// </summary>
        private void handler_PassiveDeviceViewControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is the only key handled here. The flag check blocks simulator projects, and
            // deleteItem adds its own router and read-only checks.
            switch (e.Key)
            {
                case Key.Delete:
					if (_ModificationAllowed)
						deleteItem(sender);
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Handler for OnMouseLeave-Event and reset Selection-status
		/// </summary>
		private void handler_OnMouseLeave(object sender, MouseEventArgs e)
		{
			// Only a selected device is deselected. A selected port, or a device whose context
			// menu is open, keeps its selection so the menu's commands still see it.
			if (TreeViewDevices.SelectedItem == null)
				return;


			var device = (TreeViewDevices.SelectedItem as DataSourceDevice);

			if (device == null || device.MyContextMenu.IsOpen)
				return;

			device.SelectedStatus.Value = false;
		}
		#endregion
		#region HandlerX2( Item_MouseDoubleClick() ; )
		/// <summary>
		/// Acts only when the item's header is a port with exactly one active port. It raises
		/// Event_ActivePort_MouseDoubleClick and marks the mouse event handled.
		/// </summary>
		void handler_Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
            var item = (sender as TreeViewItem);  

            if (item != null && item.Header != null)
			{
                var dsPort = item.Header as DataSourcePort;
                if(dsPort != null)
                {
                    var myPassive = dsPort.MyPassivePort;
                    if (myPassive.ActivePorts.Count == 1)
                    {
                        OnActivePort_MouseDoubleClick(this, myPassive.ActivePorts[0]);
                        e.Handled = true;
                    }
                }
			}
		}

		#endregion
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Removes the same three handlers the constructor added, so the project stops calling into
		/// this control after disposal.
		/// </summary>
		public void Dispose()
		{
			_Project.EventNewItemAdded -= _Project_EventNewItemAdded;
			_Project.EventItemDeleted -= _Project_EventItemDeleted;
			_Project.EventDeviceNumberChanged -= _Project_EventDeviceNumberChanged;
		}
		#endregion

		/// <summary>
		/// RequiresSTA is needed because the constructor creates a WPF control. Each stub's device
		/// list is cleared so the constructor shows nothing and only the modification flag is
		/// checked.
		/// </summary>
		[TestFixture]
		[RequiresSTA]
		private class TestPassiveDeviceViewControl
		{
			[Test]
			public void TestConstructor_ModificationAllowed()
			{
				MainProjectStub main = new MainProjectStub();
				((ProjectGetPassiveDeviceStubTemplate)((ProjectGet_StubTemplate)main.Get).PassiveDevice)._PassiveDevices.Clear();
				Messages.Global = new MessageStub();
				var control = new PassiveDeviceViewControl(main);
				Assert.IsTrue(control._ModificationAllowed, "Modification flag is false.");

				CombinationProjectStub comb = new CombinationProjectStub();
				((ProjectGetPassiveDeviceStubTemplate)((ProjectGet_StubTemplate)comb.Get).PassiveDevice)._PassiveDevices.Clear();
				control = new PassiveDeviceViewControl(comb);
				Assert.IsTrue(control._ModificationAllowed, "Modification flag is false.");

				SimulatorProjectStub simu = new SimulatorProjectStub();
				((ProjectGetPassiveDeviceStubTemplate)((ProjectGet_StubTemplate)simu.Get).PassiveDevice)._PassiveDevices.Clear();
				control = new PassiveDeviceViewControl(simu);
				Assert.IsFalse(control._ModificationAllowed, "Modification flag is true.");
			}

			/// <summary>
			/// A non-null Layout lets the constructor pass its layout check and read the hover
			/// colour.
			/// </summary>
			private class ProjectStub : ProjectStubTemplate
			{
				private Cyvofen.Fmsc.BaseObjects.iBaseLayout _Layout = null;

				public ProjectStub()
				{
					this.Layout = new BaseLayoutStubTemplate();
				}

				public override Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout
				{
					get
					{
						return _Layout;
					}
					set
					{
						_Layout = value;
					}
				}
			}



			/// <summary>
			/// Of its members, only the two GetColor overloads return a value (black); the
			/// constructor uses only the three-argument one, and every other member throws.
			/// </summary>
			private class BaseLayoutStubTemplate : Cyvofen.Fmsc.BaseObjects.iBaseLayout
			{
				public string Category
				{
					get { throw new NotImplementedException(); }
				}

				public string Id
				{
					get { throw new NotImplementedException(); }
				}

				public System.IO.Stream MessagesStream
				{
					get { throw new NotImplementedException(); }
				}

				public System.IO.Stream MessagesStreamCSV
				{
					get { throw new NotImplementedException(); }
				}

				public IBaseIdObject Owner
				{
					get { throw new NotImplementedException(); }
				}

				public Cyvofen.Core.Interfaces.iBasePort[] Ports
				{
					get { throw new NotImplementedException(); }
				}

				public Cyvofen.Core.Interfaces.iBaseText[] Texts
				{
					get { throw new NotImplementedException(); }
				}

				public string Typ
				{
					get { throw new NotImplementedException(); }
				}

				public IBaseIdObject Find(string Id)
				{
					throw new NotImplementedException();
				}

				public Color GetColor(string layoutId, string colorId)
				{
					return Colors.Black;
				}

				public Color GetColor(string layoutId, string colorId, string status)
				{
					return Colors.Black;
				}

				public GridSize GetGridSize(string layoutId, string gridSizeId)
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.iBaseImage GetImage(string layoutId, string imageId)
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.iBasePort GetPort(string id)
				{
					throw new NotImplementedException();
				}

				public double GetRatio(string layoutId, string ratioId)
				{
					throw new NotImplementedException();
				}

				public double GetRatio(string layoutId, string ratioId, string status)
				{
					throw new NotImplementedException();
				}

				public string GetStyle(string layoutId, string styleId)
				{
					throw new NotImplementedException();
				}

				public string GetStyle(string layoutId, string styleId, string status)
				{
					throw new NotImplementedException();
				}

				public Pen Pen(Cyvofen.Fmsc.BaseObjects.BaseLayout.PenNoRatioStatus layoutId)
				{
					throw new NotImplementedException();
				}

				public Pen PenWithRatio(Cyvofen.Fmsc.BaseObjects.BaseLayout.PenWithRatioStatus layoutId, double baseSize = 0)
				{
					throw new NotImplementedException();
				}

				public Typeface Typeface(string layoutId)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Neither IMainProject nor its combination interfaces appear in the constructor's
			/// check, so the test expects modification to be allowed.
			/// </summary>
			private class MainProjectStub : ProjectStub, IMainProject
			{

				#region IProjectWithVerification Members

				public IProjectCore VerificationCore
				{
					get { throw new NotImplementedException(); }
				}

				#endregion

				#region IHaveCombinations Members

				ObservableCollection<ICombinationCore> IHaveCombinations.CombinationProjects
				{
					get { throw new NotImplementedException(); }
				}

				#endregion

				#region IMainProject Members

				public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
				{
					get { throw new NotImplementedException(); }
				}

				public IProjectGetMain GetMain
				{
					get { throw new NotImplementedException(); }
				}

				#endregion

				#region IMainProject Members

				IVerificationMain IHaveVerificationMain.VerificationProject
				{
					get { throw new NotImplementedException(); }
				}

				public bool ShowDemoOverlay
				{
					get { throw new NotImplementedException(); }
					set { throw new NotImplementedException(); }
				}

				#endregion

				#region IMainProject Members


				public IProjectDataModul GetDataSetModul()
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IMainProject Members


				public void ImportCombination(ICombinationProject combinationPrj)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IMainProject Members


				public CombinationProject NewCombination(string combinationName)
				{
					throw new NotImplementedException();
				}

				#endregion

				#region IMainProject Members


				public void RemoveCombinationProject(ICombinationProject combinationProject)
				{
					throw new NotImplementedException();
				}

				#endregion
			}

			/// <summary>
			/// Like the main project stub, it is not a simulator project, so the flag stays true.
			/// </summary>
			private class CombinationProjectStub : ProjectStub, ICombinationProject
			{
				#region ICombinationProject Members

				IMainProject ICombinationProject.Owner
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				#endregion

				#region IProjectWithVerification Members

				public IProjectCore VerificationCore
				{
					get { throw new NotImplementedException(); }
				}

				#endregion


				#region IHaveVerificationCombination Members

				IVerificationCombination IHaveVerificationCombination.VerificationProject
				{
					get { throw new NotImplementedException(); }
				}

				#endregion
			}

			/// <summary>
			/// Implementing ISimulatorProject is what makes the constructor set
			/// _ModificationAllowed to false; all of its members throw or are unused.
			/// </summary>
			private class SimulatorProjectStub : ProjectStub, ISimulatorProject
			{
				#region ISimulatorProject Members

				public ISimulatorController SimuController
				{
					get { throw new NotImplementedException(); }
				}

				public event Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError;

				#endregion

				#region ISimulatorProject Members


				public void DeleteSimulation()
				{
					throw new NotImplementedException();
				}

				#endregion
			}

			private class ProjectFolderStub : ProjectFolderStubTemplateEmpty
			{
				
			}

			/// <summary>
			/// Only Get is implemented; it records every id asked for and returns the text mapped
			/// in _ids.
			/// </summary>
			private class MessageStub : iMessages
			{

				public void Add(Stream messageStream)
				{
					throw new NotImplementedException();
				}

				public void Add(string pathAndFileName)
				{
					throw new NotImplementedException();
				}

				public string Get(string msgId)
				{
					_abgefragteIds.Add(msgId);

					string _locText = "";

					try
					{
						// The catch also covers a missing key, so an id not in _ids gives an empty
						// string instead of an exception.
						_locText = this._ids[msgId];
					}
					catch
					{
						_locText = "";
					}

					return _locText;
				}

				public Dictionary<string, string> _ids = new Dictionary<string, string>();

				/// <summary>
				/// Keeps every id passed to Get in call order, duplicates included.
				/// </summary>
				public List<string> _abgefragteIds = new List<string>();


				public string InsertParameterToString(string sourceString, List<string> insertList)
				{
					throw new NotImplementedException();
				}

				public void AddCSV(Stream messageStream)
				{
					throw new NotImplementedException();
				}

				public string CountryCode
				{
					get
					{
						throw new NotImplementedException();
					}
					set
					{
						throw new NotImplementedException();
					}
				}

				public Dictionary<string, string> LanguageNames
				{
					get { throw new NotImplementedException(); }
				}
			}
		}
	}
}
