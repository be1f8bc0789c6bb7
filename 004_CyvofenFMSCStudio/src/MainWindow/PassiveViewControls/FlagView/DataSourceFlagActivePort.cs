/*
 * Wraps one active port as an entry in the flag view. The entry's name shows the port's X and Y
 * position, its font weight is bold while the first connector's source flag is set, and its
 * background follows the port's selection status. The constructor reads the port's state only
 * once, and live updates start only after IsRegisteredToEvents is set to true. That turns on auto
 * update and subscribes to the position, status and source-flag events, and setting it back to
 * false undoes each of those steps. Source flag changes are passed on through
 * Event_SourceFlagChanged.
 */
using System;
using System.Linq;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Core.Interfaces;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.FlagView
{
    public class DataSourceFlagActivePort : DataSourceBase
    {
        /// <summary>
        /// Raised after the name and font weight have been refreshed, with this entry and the
        /// connector's current source flag.
        /// </summary>
        public event Action<DataSourceFlagActivePort, Boolean> Event_SourceFlagChanged;
        
        /// <summary>
        /// Both brushes are built once from the project layout and frozen, so each selection change
        /// just swaps between them.
        /// </summary>
        SolidColorBrush _BackgroundNormal;
        SolidColorBrush _BackgroundSelect;
        
        iActiveConnector _Connector;
        iActivePort _MyPort;
        Boolean _IsRegisteredToEvents = false;
        TwoWayBindingValue<FontWeight> _BindingFontWeight;


        public iActivePort MyActivePort
        {
            get { return _MyPort; }
        }

        /// <summary>
        /// Rebuilds both display values from live state; the constructor calls it only after
        /// _Connector and _MyPort are assigned, because both are read here.
        /// </summary>
        void updateName()
        {
            ItemName.Value = "Pos X: " + _MyPort.X + " Pos Y: " + _MyPort.Y;
            BindingFontWeight.Value = (_Connector.SourceFlag) ? FontWeights.Bold : FontWeights.Normal;
        }

        public Boolean IsRegisteredToEvents
        {
            get { return _IsRegisteredToEvents; }
            set
            {
                // Acts only on a real change, so repeated sets never add a handler twice or remove
                // one that was never added.
                if (_IsRegisteredToEvents != value)
                {
                    _IsRegisteredToEvents = value;

                    if (_IsRegisteredToEvents)
                    {
                        _MyPort.AutoUpdate = true;
                        IDataItemElement item;
                        // Expects the port's items to include the X, Y and status columns; both
                        // position items share one handler, since a change to either rewrites the
                        // whole name.
                        item = _MyPort.Items.FirstOrDefault(i => i.Name == PositionItem.ColumnName_X);
                        item.Event_ValueChanged += new Action<object>(Event_Position_ValueChanged);
                        item = _MyPort.Items.FirstOrDefault(i => i.Name == PositionItem.ColumnName_Y);
                        item.Event_ValueChanged += new Action<object>(Event_Position_ValueChanged);

                        item = _MyPort.Items.FirstOrDefault(item_ => item_.Name == StatusItem.ColumnName_Status);
                        item.Event_ValueChanged += new Action<object>(item_Event_ValueChanged);

                        _Connector.AutoUpdate = true;
                        _Connector.Event_SourceFlagChanged += new Action<bool>(_Connector_Event_SourceFlagChanged);
                    }
                    else
                    {
                        _MyPort.AutoUpdate = false;
                        
                        IDataItemElement item;
                        item = _MyPort.Items.FirstOrDefault(i => i.Name == PositionItem.ColumnName_X);
                        // Removal matches because a new delegate to the same method on the same
                        // instance compares equal to the one that was added.
                        item.Event_ValueChanged -= new Action<object>(Event_Position_ValueChanged);
                        item = _MyPort.Items.FirstOrDefault(i => i.Name == PositionItem.ColumnName_Y);
                        item.Event_ValueChanged -= new Action<object>(Event_Position_ValueChanged);

                        item = _MyPort.Items.FirstOrDefault(item_ => item_.Name == StatusItem.ColumnName_Status);
                        item.Event_ValueChanged -= new Action<object>(item_Event_ValueChanged);

                        _Connector.AutoUpdate = false;
                        _Connector.Event_SourceFlagChanged -= new Action<bool>(_Connector_Event_SourceFlagChanged);
                    }
                }
            }
        }



        void _Connector_Event_SourceFlagChanged(bool obj)
        {
            updateName();
            if (Event_SourceFlagChanged != null)
            {
                Event_SourceFlagChanged(this, _Connector.SourceFlag);
            }
        }
        void item_Event_ValueChanged(object obj)
        {
            IDataItemElement item = obj as IDataItemElement;
            // The handler receives the status item itself; it is wrapped in a Status to read the
            // select flag, which then picks one of the two frozen brushes.
            SelectedStatus.Value = new Status(item).Status_Select;
            BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
        }
        void Event_Position_ValueChanged(object obj)
        {
            updateName();
        }



        public DataSourceFlagActivePort(iActivePort actPort)
        {
            iProject prj = actPort.Project as iProject;

            _BackgroundNormal = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags"));
            _BackgroundNormal.Freeze();
            _BackgroundSelect = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags", "Select"));
            _BackgroundSelect.Freeze();

            BackGroundColorBrush.Value = (actPort.Status.Status_Select) ? _BackgroundSelect : _BackgroundNormal;
            ItemEnabled.Value = true;

            _BindingFontWeight = new TwoWayBindingValue<FontWeight>();


            // Only the first connector is tracked, so the port must have at least one.
            _Connector = actPort.ActiveConnectors[0];
            _MyPort = actPort;
            updateName();
        }

        public TwoWayBindingValue<FontWeight> BindingFontWeight
        {
            get { return _BindingFontWeight; }
        }

    }
}
