/*
 * Shows one combination project as a tree of ports and turns mouse and keyboard input on that tree
 * into selection, deletion, drag and double-click actions on the project. The constructor checks
 * the project, subscribes to its read-only event, builds the hover brush from the project layout
 * and adds a single DataSourceCombinationContent whose user-action event is forwarded outward. A
 * left press stores the clicked tree item in the tree view's Tag and selects its port in the
 * project; a later mouse move reads that Tag to start a drag of a new ActivePort. The Delete key
 * removes a port unless a combination in the owning main project still has it connected. Dispose
 * relies on the constructor having added the entry at index 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;
using System.Timers;
using System.ComponentModel;


namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationContentView {
	/// <summary>
	/// Interaction logic for CombinationContentControl.xaml
	/// </summary>
	public partial class CombinationContentControl : UserControl, IDisposable {
		#region "Fields"
		private readonly iProject _Project;
		/// <summary>
		/// Error numbers 1, 2 and 3 used with this configuration mark the constructor's three
		/// failure points.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 201);
		/// <summary>
		/// Filled with exactly one data source by the constructor; Dispose reads that entry at
		/// index 0.
		/// </summary>
		private readonly ObservableCollection<DataSourceCombinationContent> _combinations = new ObservableCollection<DataSourceCombinationContent>();
		#endregion

		#region "Properties"

		public ObservableCollection<DataSourceCombinationContent> Combinations {
			get { return _combinations; }
		}

        /// <summary>
        /// Set by the constructor from the layout's "Select" color for combination ports and
        /// frozen, so the brush itself can no longer be modified.
        /// </summary>
        public SolidColorBrush HoverBorder { get; set; }
	    #endregion

		#region "Events"

		#region Event_ActivePort_MouseDoubleClick
		public delegate void EventHandler_ActivePort_MouseDoubleClick(Object sender, iActivePort clickedPort);
		public event EventHandler_ActivePort_MouseDoubleClick Event_ActivePort_MouseDoubleClick;
		/// <summary>
		/// Only raised by the double-click handler, with the clicked port's single active port;
		/// nothing happens when there are no subscribers.
		/// </summary>
		private void OnActivePort_MouseDoubleClick(Object sender, iActivePort active) {
			if (Event_ActivePort_MouseDoubleClick != null) {
				Event_ActivePort_MouseDoubleClick(sender, active);
			}
		}
		#endregion

		#region SomeActionWillModifyTheData
		/// <summary>
		/// Raised before data changes, either relayed from the data source's own event or just
		/// before a delete here.
		/// </summary>
		public event Action Event_NewUserAction;
		void On_NewUserAction() {
			if (Event_NewUserAction != null) {
				Event_NewUserAction();
			}
		}
		#endregion

		public void Dispose() {
			_combinations[0].Event_NewUserAction -= On_NewUserAction;
			_Project.EventReadOnlyModeChanged -= handler_Project_EventReadOnlyModeChanged;
		}
		#endregion

		#region Methods
		#region Constructor
		public CombinationContentControl(ICombinationProject combinationProject) {
			//Load the graphical components
			InitializeComponent();

			// The check runs after InitializeComponent, so a null project still builds the visuals
			// before failing with error 1.
			if (combinationProject == null) throw new FE_NullPointerException(new Error(_EC, 1, 1));
			_Project = combinationProject;
			_Project.EventReadOnlyModeChanged += handler_Project_EventReadOnlyModeChanged;
			
			
			// Any failure becomes error 2; an inner error is kept only when the cause is an
			// FE_ErrorException, other exceptions are dropped.
			try {
				HoverBorder = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationPort", "Select"));
                HoverBorder.Freeze();
            } catch (Exception e) {
			    var error = new Error(_EC, 2, 1);
			    var inner = e as FE_ErrorException;
			    if (inner != null) error.Inner = inner.error;
			    throw new FE_ErrorException(error);
			}

			// Same wrapping as above, with error 3 for failures while creating the data source.
			try {
			    DataSourceCombinationContent combCont = new DataSourceCombinationContent(combinationProject);
                combCont.Event_NewUserAction += On_NewUserAction;
                _combinations.Add(combCont);
            } catch (Exception e) {
			    var error = new Error(_EC, 3, 1);
			    var inner = e as FE_ErrorException;
			    if (inner != null) error.Inner = inner.error;
			    throw new FE_ErrorException(error);
			}

			#region Message
			AutoMessageWpfWindow.SetText(this,Messages.Global);
	        #endregion
		}
		#endregion

		#region event handler
		#region Project
        #region Readonly
		/// <summary>
		/// Does nothing; read-only mode is instead checked on each delete and drag.
		/// </summary>
		void handler_Project_EventReadOnlyModeChanged(bool obj) {
        }
        #endregion
        #endregion
		/// <summary>
		/// Acts only when the sender is the TreeView, its selected item is a DataSourcePort, the
		/// router is not running and the project is not read-only; the port's owner is then marked
		/// ToDelete and written back.
		/// </summary>
		void deleteItem(object sender) {
			//I think this is the correct sender for this handler function
			TreeView item = sender as TreeView;
			//check if all objects exist
			if (item != null && item.SelectedItem is DataSourcePort && !_Project.RouterRunning && !_Project.ReadOnly) {
				//this is the port which links to the sucessor port (think of a route as a linked string)
				DataSourcePort dataSrcItem = ((DataSourcePort)item.SelectedItem);
				//This is the original item which will be deleted
				iId_Item passiveItem = ((DataSourcePort) item.SelectedItem).MyPassivePort.Owner;
				//check if object exists
				if (passiveItem != null) {
                    var combProject = _Project as ICombinationProject;
                    // Without an owning main project the reference check below is skipped and the
                    // port stays deletable.
                    IMainProject mainProject = combProject != null ? combProject.Owner : null;
				    bool deletable = true;
                    if (mainProject != null) {
				        // Every combination with this project's name is checked; one whose first
				        // port has exactly one active port blocks deletion when any connected
				        // connector links to this port's index, e.g. ConnectorLink 3 with
				        // Connected true blocks deleting port index 3. The break leaves only the
				        // connector loop.
				        List<IPassiveCombination> refrencedCombinations = mainProject.Get.PassiveCombination.ByName(_Project.Name);
				        foreach (PassiveCombination comb in refrencedCombinations) {
                            if (comb.Ports[0].ActivePorts.Count == 1) {
                                    foreach (var connector in comb.Ports[0].ActivePorts[0].ActiveConnectors) {
                                        if (connector.ConnectorLink == dataSrcItem.MyPassivePort.Index &&
                                            connector.Connected) {
                                            deletable = false;
                                            break;
                                        }
                                    }
                            }
                        }
				    }
				    if (deletable) {
				        // The user action is raised and logged before the item is marked and
				        // updated.
				        On_NewUserAction();
				        _Project.Log.Add(this, "Delete Combination I/O with index: " + passiveItem.Index, LoggingLevel.USER_ACTIONS);
				        
				        //mark for delete
				        passiveItem.ToDelete = true;
				        //write the new port to the project
				        _Project.Update(passiveItem);
				    }	else {
				        // Nothing is changed when the port is still connected; only the warning is
				        // shown.
				        MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Warning_CombinationIOstillConnected"));
				    }	
				}
			}
		}
    
        private void handler_TreeViewCombination_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
            // Stored even when null, so handler_MouseMove never drags from an item of an earlier
            // press.
            TreeViewCombination.Tag = treeViewItem;
            
            if (treeViewItem != null) {
                var port = treeViewItem.DataContext as DataSourcePort;
                if (port != null) {
                    // The port and, if it has exactly one, its active port are flagged selected
                    // and sent to the project, while other selections are cancelled without their
                    // own update.
                    port.MyPassivePort.Status.Status_Select = true;
                    var toUpdate = new List<iDataItem>();
                    toUpdate.Add(port.MyPassivePort);
                    var active = port.MyPassivePort.ActivePorts;
                    if (active != null && active.Count == 1) {
                        toUpdate.Add(active[0]);
                    }
                    
                    _Project.CancelSelectionsWithoutUpdate(toUpdate);
                    _Project.Update(toUpdate.ToArray());
                }
            }
        }
        
        
        
        private void handler_TreeViewCombination_OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            var treeViewItem = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
            if (treeViewItem != null) {
                var port = treeViewItem.DataContext as DataSourcePort;
                if (port != null) {
                    // Selecting the right-clicked port makes it the tree's SelectedItem, which
                    // deleteItem works on.
                    treeViewItem.IsSelected = true;
                }
            }
        }

		/// <summary>
		/// Tests current itself first and then walks visual parents up to the root, e.g. a text
		/// element inside a TreeViewItem yields that TreeViewItem; returns null when no ancestor
		/// matches.
		/// </summary>
		static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject {
			do {
				if (current is T) {
					return (T)current;
				}
				current = VisualTreeHelper.GetParent(current);
			}
			while (current != null);
			return null;
        }
        #region drag && drop
        /// <summary>
        /// Set after a drag so holding the button does not start another; cleared on mouse enter
        /// and left button up.
        /// </summary>
        private bool _DragDropCreated = false;
        
        private void handler_OnMouseEnter(object sender, MouseEventArgs e) {
            _DragDropCreated = false;
        }
        private void handler_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            _DragDropCreated = false;
        }
        private void handler_MouseMove(object sender, MouseEventArgs e) {
            if (!_Project.ReadOnly) {
                if (e.LeftButton == MouseButtonState.Pressed) {
                    if (!_DragDropCreated) {
                        var src = TreeViewCombination.Tag as TreeViewItem;
                        if (src != null) {
                            var port = src.Header as DataSourcePort;
                            //this has to be a passiveManaged Port
                            if (port != null) {
                                // A port may be dragged only when it allows several active ports
                                // or has none yet, e.g. a single-use port with one active port
                                // cannot be dragged again.
                                if (port.MyPassivePort.IsMultipleActiveAllowed || port.MyPassivePort.ActivePorts.Count == 0) {
                                    var myPassive = port.MyPassivePort;
                                    //get port from root
                                    var myRoot = _Project.BaseObjectProvider.Find(myPassive.Id) as iBasePort;

                                    // A new ActivePort is built from the passive port and the base
                                    // port found by its Id; the drag source given is a fresh,
                                    // unattached TreeViewItem.
                                    var myActive = new ActivePort(myPassive, myRoot, _Project);
                                    var myDragDropContent = new DragDropContent(null, myActive, _Project);
                                    // DoDragDrop returns when the drag ends, and only then is the
                                    // flag set.
                                    DragDrop.DoDragDrop(new TreeViewItem(), myDragDropContent, DragDropEffects.Move);
                                    _DragDropCreated = true;
                                }
                            }
                        }
                    }
                }   
            }
        }
        #endregion
        private void handler_PassiveDeviceViewControl_KeyDown(object sender, KeyEventArgs e) {
			switch (e.Key) {
				case Key.Delete:
					// The sender is passed on because deleteItem requires it to be the TreeView.
					deleteItem(sender);
					break;
			}
		}

		private void handler_Item_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
			var treeViewItem = sender as TreeViewItem;
			if (treeViewItem != null && treeViewItem.Header != null) {
				var port = treeViewItem.Header as DataSourcePort;
				//This event fires on PassivePorts
				if (port != null && port.MyPassivePort.ActivePorts.Count == 1) {
					OnActivePort_MouseDoubleClick(this, port.MyPassivePort.ActivePorts[0]);
					e.Handled = true;
				}
			}
		}
		#endregion

        #endregion

    }
}
