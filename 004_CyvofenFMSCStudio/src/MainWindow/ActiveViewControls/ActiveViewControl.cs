/*
 * Hosts one project as a WPF canvas: it sizes itself from the project's outermost object and the
 * window size, and paints only the area the surrounding ScrollViewer shows. Left-button input runs
 * through shared state: a press on a connector fills _ConnectLine until release, and a press on a
 * port or text fills _Moving, which the mouse-move, button-up and Delete handlers then use.
 * Project events may arrive from any thread, so they are queued onto the dispatcher before the
 * control repaints, re-measures or shows a message. The constructor subscribes to the project, and
 * Dispose must be called to remove those subscriptions again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Active.AppConfigs;
using Cyvofen.FMSCStudio.HelpView;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;

namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    /// <summary>
    /// The workspace canvas of one project view. The project draws itself into the visible part;
    /// the control turns mouse and drag-and-drop input into the project's own operations: dropped
    /// ports are added with Update, moved ports and texts are written back with Update, and two
    /// connectors are joined by a route once LogicDecision allows the connection.
    /// </summary>
    public class ActiveViewControl : FrameworkElement, IDisposable
    {
        #region Events

        /// <summary>
        /// Raised with this control, the combination project whose name matches the port's passive
        /// combination, and the double-clicked port.
        /// </summary>
        public event EventHandler_Combination_MouseDoubleClick Event_Combination_MouseDoubleClick;
        /// <summary>
        /// Reports the grid field under the mouse only when the field changes, and (-1, -1) when
        /// the mouse leaves the control.
        /// </summary>
        public event EventHandler_ActiveViewControl_GridMousePositionChanged Event_GridMousePositionChanged;
        /// <summary>
        /// Raised before a change the user makes: saved moves, connections, deletions, text
        /// dialogs, app configuration and drops. Selecting and highlighting do not raise it.
        /// </summary>
        public event Action Event_NewUserAction;
        /// <summary>
        /// Receives the project, a frozen bitmap of the whole project and the scale factor used to
        /// draw it.
        /// </summary>
        public event EventHandler_OverviewImageChanged Event_OverviewImageChanged;

        private void OnEvent_NewUserAction()
        {
            if (Event_NewUserAction != null)
                Event_NewUserAction();
        }

        #endregion

        /// <summary>
        /// Width of the overview image in pixels; the project is scaled down to it.
        /// </summary>
        private const double OverviewWidth = 300;
        /// <summary>
        /// Dashed blue marks a moved object's bounds while nothing collides; red marks a collision,
        /// dotted green the guide lines, and black the connection line being dragged.
        /// </summary>
        private static readonly Pen PenMove = new Pen(Brushes.Blue, 1) { DashStyle = DashStyles.Dash };
        private static readonly Pen PenCollision = new Pen(Brushes.Red, 2);
        private static readonly Pen PenHelpLine = new Pen(Brushes.Green, 1) { DashStyle = DashStyles.Dot };
        private static readonly Pen PenConnect = new Pen(Brushes.Black, 1);

        /// <summary>
        /// _ScrollViewer stays null until handler_Loaded finds an enclosing ScrollViewer.
        /// </summary>
        private readonly iProject _Project;
        private readonly ConnectLine _ConnectLine = new ConnectLine();
        private IScrollViewer _ScrollViewer;
        /// <summary>
        /// The primary object of the current selection, with the other selected objects in
        /// MovingObjects. It is kept after a click that moves nothing, so Delete and Ctrl-click
        /// still find the selection.
        /// </summary>
        private MovingObject _Moving;
        /// <summary>
        /// Position of the primary object when the press started, used to put the group back after
        /// a collision.
        /// </summary>
        private GridPoint _MoveStart;
        /// <summary>
        /// (-1, -1) means the mouse is outside, so the first field entered always differs and is
        /// reported.
        /// </summary>
        private GridPoint _LastGridPosition = new GridPoint(-1, -1);
        /// <summary>
        /// When true, every project repaint also rebuilds the overview image.
        /// </summary>
        private bool _GenerateOverviewImage;
        private Size _SizeOfMainWindow;

        public ActiveViewControl(iProject project, Size sizeOfMainWindow)
        {
            _Project = project;
            _SizeOfMainWindow = sizeOfMainWindow;
            // AllowDrop enables the drag-and-drop handlers, and Focusable lets a click take focus
            // so OnKeyDown receives Delete.
            AllowDrop = true;
            Focusable = true;
            ClipToBounds = true;

            // The project keeps references to this control through these handlers until Dispose
            // removes them.
            _Project.EventProjectRepaint += handler_Project_Repaint;
            _Project.EventFieldSizeChanged += handler_Project_FieldSizeChanged;
            _Project.EventPointBottomRightChanged += handler_Project_ExtentChanged;
            _Project.EventNewMessageForUser += handler_Project_NewMessageForUser;
            Loaded += handler_Loaded;
        }

        /// <summary>
        /// Removes exactly the subscriptions made in the constructor.
        /// </summary>
        public void Dispose()
        {
            _Project.EventProjectRepaint -= handler_Project_Repaint;
            _Project.EventFieldSizeChanged -= handler_Project_FieldSizeChanged;
            _Project.EventPointBottomRightChanged -= handler_Project_ExtentChanged;
            _Project.EventNewMessageForUser -= handler_Project_NewMessageForUser;
            Loaded -= handler_Loaded;
        }

        /// <summary>
        /// Size of the visible workspace; the canvas is never smaller than it.
        /// </summary>
        public Size SizeOfMainWindow
        {
            get { return _SizeOfMainWindow; }
            set
            {
                _SizeOfMainWindow = value;
                // MeasureOverride uses this size as the lower bound, so the canvas must be
                // measured again.
                InvalidateMeasure();
            }
        }

        public bool GenerateOverviewImage
        {
            // Setting true builds an image at once. Setting false only stops rebuilding on later
            // repaints.
            set
            {
                _GenerateOverviewImage = value;
                if (value)
                    generateOverviewImage();
            }
        }

        #region drawing

        /// <summary>
        /// The hosting ScrollViewer gives the visible area that is repainted and that MovingObject
        /// uses for its guide lines.
        /// </summary>
        private void handler_Loaded(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree to the nearest ScrollViewer. Without one, _ScrollViewer
            // stays null and visibleArea falls back to the control's own size.
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is ScrollViewer))
                parent = VisualTreeHelper.GetParent(parent);
            if (parent != null)
                _ScrollViewer = new WorkspaceScrollViewer((ScrollViewer)parent);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // One free row and column of fields beyond the outermost object.
            Point max = _Project.GetMax_X_Y_PosObjects();
            // Example: outermost object at X 400, field width 20 and window width 300 give
            // max(440, 300) = 440.
            return new Size(Math.Max(max.X + 2 * _Project.FieldSize.Width, _SizeOfMainWindow.Width),
                            Math.Max(max.Y + 2 * _Project.FieldSize.Height, _SizeOfMainWindow.Height));
        }

        /// <summary>
        /// The visible part in control coordinates: horizontal offset 100, vertical offset 50 and
        /// an 800 x 600 viewport give Rect(100, 50, 800, 600).
        /// </summary>
        private Rect visibleArea()
        {
            if (_ScrollViewer == null)
                return new Rect(RenderSize);
            return new Rect(_ScrollViewer.HorizontalOffset, _ScrollViewer.VerticalOffset, _ScrollViewer.ViewportWidth, _ScrollViewer.ViewportHeight);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect area = visibleArea();
            // The white background covers the whole control, while the project draws only inside
            // the visible area.
            drawingContext.DrawRectangle(Brushes.White, null, new Rect(RenderSize));
            _Project.Draw(drawingContext, area);
            // The debug layer is drawn only when a debug object exists and debugging is active.
            if (_Project.ProjectDebug != null && _Project.DebugActive)
                _Project.ProjectDebug.Draw(drawingContext, area);

            // Move feedback appears only after the object has really been moved, so a plain click
            // draws no rectangles or guide lines.
            if (_Moving != null && _Moving.WurdeBewegt)
            {
                drawMovingRect(drawingContext, _Moving);
                foreach (MovingObjectBase mo in _Moving.MovingObjects)
                    drawMovingRect(drawingContext, mo);
                drawHelpLine(drawingContext, _Moving.PositionHelpStartHoriz, _Moving.PositionHelpEndHoriz);
                drawHelpLine(drawingContext, _Moving.PositionHelpStartVert, _Moving.PositionHelpEndVert);
            }
            // Drawn last, so the connection line lies above everything else.
            if (_ConnectLine.IsToDraw1)
                drawingContext.DrawLine(PenConnect, _ConnectLine.Start, _ConnectLine.End);
        }

        private void drawMovingRect(DrawingContext drawingContext, MovingObjectBase mo)
        {
            // The grid bounds are converted to pixels with the current field size, and each
            // object's own collision flag picks the pen.
            drawingContext.DrawRectangle(null, mo.MovingCollision ? PenCollision : PenMove, mo.BoundsGridRect.GetRealRect(_Project.FieldSize));
        }

        private void drawHelpLine(DrawingContext drawingContext, GridPoint? start, GridPoint? end)
        {
            // A guide line is drawn only when both of its ends are set.
            if (start.HasValue && end.HasValue)
                drawingContext.DrawLine(PenHelpLine, GraphicTools.GetPixelPosition(start.Value, _Project.FieldSize),
                    GraphicTools.GetPixelPosition(end.Value, _Project.FieldSize));
        }

        /// <summary>
        /// Draws the whole project scaled into an image and hands it to the overview window.
        /// </summary>
        private void generateOverviewImage()
        {
            // The size comes from MeasureOverride, so the image covers the same extent as the
            // canvas.
            Size size = MeasureOverride(_SizeOfMainWindow);
            // Capped at 1 so small projects are never enlarged. A width of 1200 gives 300 / 1200 =
            // 0.25, and a width of 200 gives 1.
            double factor = Math.Min(1.0, OverviewWidth / size.Width);
            var full = new DrawingVisual();
            var overview = new DrawingVisual();
            using (DrawingContext fullContext = full.RenderOpen())
            using (DrawingContext overviewContext = overview.RenderOpen())
            {
                overviewContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, size.Width * factor, size.Height * factor));
                // The project draws at full size into one context and scaled by factor into the
                // other. Only the scaled visual is rendered into the bitmap.
                _Project.Draw(fullContext, new Rect(size), overviewContext, factor);
            }
            // Math.Max keeps each side at least one pixel. At 96 DPI, one pixel equals one
            // device-independent unit.
            var image = new RenderTargetBitmap(Math.Max(1, (int)(size.Width * factor)), Math.Max(1, (int)(size.Height * factor)), 96, 96, PixelFormats.Pbgra32);
            image.Render(overview);
            // Freezing makes the bitmap immutable, so receivers can use it without copying it.
            image.Freeze();
            if (Event_OverviewImageChanged != null)
                Event_OverviewImageChanged(_Project, image, factor);
        }

        private void handler_Project_Repaint(object sender)
        {
            // Both measure and visual are invalidated, because redrawn objects may also have
            // changed the extent.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                InvalidateMeasure();
                InvalidateVisual();
                if (_GenerateOverviewImage)
                    generateOverviewImage();
            }));
        }

        private void handler_Project_FieldSizeChanged(Size newFieldSize)
        {
            // Handled as a full repaint, since both the measured size and the drawing depend on
            // FieldSize.
            handler_Project_Repaint(this);
        }

        private void handler_Project_ExtentChanged()
        {
            // A changed extent only needs a new measure, not a new drawing.
            Dispatcher.BeginInvoke(new Action(InvalidateMeasure));
        }

        private void handler_Project_NewMessageForUser(string message)
        {
            // The message is an id that Messages.Global turns into the text shown.
            Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(Messages.Global.Get(message))));
        }

        #endregion

        #region mouse: select, move, connect

        private GridPoint gridPosition(MouseEventArgs e)
        {
            // Converts the pixel position to a grid field with the project's current field size.
            return GraphicTools.GetGridPosition(e.GetPosition(this), _Project.FieldSize);
        }

        /// <summary>
        /// A click on a connector starts a connection line; a click on a port or text selects it and
        /// starts moving it (with Ctrl it joins the objects already selected); a click on free space
        /// clears the selection. A double click on a combination port opens the combination, on an
        /// app module port its configuration, a double click on a text edits it.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Taking focus here is what lets OnKeyDown see a later Delete key.
            Focus();
            Point pos = e.GetPosition(this);
            GridPoint gp = gridPosition(e);
            _Project.MouseClickGridPosition = gp;

            // Both lookups run first. A text on the same field as a port wins, both for a double
            // click and for selecting.
            iActiveText text = _Project.Get.ActiveText.AtGridPoint(gp);
            iActivePort port = _Project.Get.ActivePort.AtGridPoint(gp);
            // A double click is handled before anything else, so it never starts a connection or a
            // move. A combination port opens as a combination only in a main project; otherwise it
            // goes to openAppConfig.
            if (e.ClickCount == 2)
            {
                if (text != null)
                    editText(text);
                else if (port != null && port.IsCombination && _Project is IMainProject)
                    openCombination(port);
                else if (port != null)
                    openAppConfig(port);
                return;
            }

            iActiveConnector connector = _Project.Get.ActiveConnector.AtGridPoint(gp);
            // In a read-only project a connector click falls through to selection instead of
            // starting a line.
            if (connector != null && !_Project.ReadOnly)
            {
                _ConnectLine.StartActiveConnector = connector;
                _ConnectLine.Start = GraphicTools.GetPixelPosition(connector.Position, _Project.FieldSize);
                _ConnectLine.End = pos;
                _ConnectLine.IsToDraw1 = true;
                // Capturing the mouse keeps move and button-up events coming while the line is
                // dragged outside the control.
                CaptureMouse();
                return;
            }

            iPositionItem item = (iPositionItem)text ?? port;
            if (item == null)
            {
                // Clicking free space drops the group, so the next Ctrl-click cannot extend an old
                // selection.
                _Moving = null;
                _Project.CancelSelectionsWithUpdate();
                return;
            }

            // Ctrl extends the selection only when a group already exists. Selection happens even
            // in read-only projects; only moving is blocked afterwards.
            select(item, (Keyboard.Modifiers & ModifierKeys.Control) != 0 && _Moving != null);
            if (_Project.ReadOnly || (text != null && text.FixPosition))
                return;
            // Three cases: Ctrl adds the item to the group; a click on an object already in the
            // group makes it the primary and keeps the group; any other click starts a new group.
            // Before Loaded, a detached ScrollViewer stands in for the missing one.
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0 && _Moving != null)
                _Moving.AddMovingObject(item);
            else if (_Moving != null && (_Moving.IsEqual(item) || _Moving.MovingObjects.Any(mo => mo.IsEqual(item))))
                _Moving.SwitchToMovingObject(item, pos);
            else
                _Moving = new MovingObject(item, _Project, _ScrollViewer ?? new WorkspaceScrollViewer(new ScrollViewer()), pos);
            // Read after a possible switch, so the start is the position of the object now under
            // the mouse.
            _MoveStart = _Moving.Position;
            CaptureMouse();
        }

        private void select(iPositionItem item, bool addToSelection)
        {
            // Marks the item as selected. Unless the selection is being extended, the project
            // cancels the other selections without an update, then a single Update sends the list.
            item.Status.Status_Select = true;
            var items = new List<iDataItem> { item };
            if (!addToSelection)
                _Project.CancelSelectionsWithoutUpdate(items);
            _Project.Update(items.ToArray());
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            GridPoint gp = gridPosition(e);
            // The event fires only on field changes, not on every pixel of movement.
            if (gp != _LastGridPosition)
            {
                _LastGridPosition = gp;
                if (Event_GridMousePositionChanged != null)
                    Event_GridMousePositionChanged(gp);
            }

            // Without the left button held, only the position report above happens.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            if (_ConnectLine.IsToDraw1)
            {
                _ConnectLine.End = e.GetPosition(this);
                InvalidateVisual();
            }
            else if (_Moving != null && IsMouseCaptured)
            {
                // The grab point inside the object stays under the cursor; the other selected
                // objects follow by the same delta.
                var target = new GridPoint(gp.X - _Moving.MouseGridInObject.X, gp.Y - _Moving.MouseGridInObject.Y);
                // Example: cursor at field (10, 5) with grab point (2, 1) gives target (8, 4).
                // With the object at (7, 4), this moves the group by (1, 0).
                moveBy(target.X - _Moving.Position.X, target.Y - _Moving.Position.Y);
                InvalidateVisual();
            }
        }

        private void moveBy(int dx, int dy)
        {
            // A move within the same field changes nothing, so positions are not reassigned.
            if (dx == 0 && dy == 0)
                return;
            // Every selected object gets the same delta as the primary, which keeps the group's
            // layout.
            foreach (MovingObjectBase mo in _Moving.MovingObjects)
                mo.Position = new GridPoint(mo.Position.X + dx, mo.Position.Y + dy);
            _Moving.Position = new GridPoint(_Moving.Position.X + dx, _Moving.Position.Y + dy);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Capture is released first, whichever branch follows.
            ReleaseMouseCapture();
            if (_ConnectLine.IsToDraw1)
            {
                _ConnectLine.IsToDraw1 = false;
                // The target is the connector at the release field. Releasing elsewhere gives
                // null, and connect does nothing.
                connect(_ConnectLine.StartActiveConnector, _Project.Get.ActiveConnector.AtGridPoint(gridPosition(e)));
            }
            else if (_Moving != null && _Moving.WurdeBewegt)
            {
                // A collision of any one object in the group rolls back the whole group. Example:
                // start (5, 5) and position (9, 7) move everything by (-4, -2).
                if (_Moving.MovingCollision || _Moving.MovingObjects.Any(mo => mo.MovingCollision))
                {
                    // A drop onto another port puts everything back where it was.
                    moveBy(_MoveStart.X - _Moving.Position.X, _MoveStart.Y - _Moving.Position.Y);
                    _Moving.CancelMovement();
                }
                else
                {
                    OnEvent_NewUserAction();
                    // The new positions go to the project in one Update, and the call positions
                    // are sorted afterwards.
                    _Project.Update(_Moving.SaveNewPositions().ToArray());
                    _Project.SortCallPositions();
                }
                // The group is dropped only after a real move; after a plain click it stays for
                // Delete and Ctrl-click.
                _Moving = null;
            }
            // Always repaints, so a finished connection line or move rectangle disappears.
            InvalidateVisual();
        }

        /// <summary>
        /// Two connectors are joined only if LogicDecision allows it in one of both directions;
        /// otherwise its reason is shown.
        /// </summary>
        private void connect(iActiveConnector start, iActiveConnector target)
        {
            // A missing target or a release on the starting connector is ignored.
            if (start == null || target == null || start.Equals(target))
                return;
            string message;
            // The reverse direction is tried only when the first fails. If both fail, the message
            // shown is the one from the reverse check.
            if (LogicDecision.IsConnectionAllowed(start, target, out message) || LogicDecision.IsConnectionAllowed(target, start, out message))
            {
                OnEvent_NewUserAction();
                _Project.Log.Add(this, "Connect " + start.Index + " with " + target.Index, LoggingLevel.USER_ACTIONS);
                // The route is requested between both positions and nets, then the router is
                // started to lay it out.
                _Project.NewRoute(start.Position, start.Net, target.Position, target.Net);
                _Project.StartRouter();
            }
            else
            {
                MessageBox.Show(Messages.Global.Get(message), Messages.Global.Get(kID.InfoMessages.GeneralCaption),
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // The (-1, -1) marker tells listeners the mouse is no longer over the workspace.
            _LastGridPosition = new GridPoint(-1, -1);
            if (Event_GridMousePositionChanged != null)
                Event_GridMousePositionChanged(_LastGridPosition);
        }

        private void openCombination(iActivePort port)
        {
            // The combination project is found by the name of the port's passive combination.
            // Nothing opens when none matches or nobody listens.
            IPassiveCombination passive = _Project.Get.PassiveCombination.OfActivePort(port.Index);
            ICombinationProject combination = passive == null ? null :
                ((IMainProject)_Project).CombinationProjects.OfType<ICombinationProject>().FirstOrDefault(c => c.Name == passive.Name);
            if (combination != null && Event_Combination_MouseDoubleClick != null)
                Event_Combination_MouseDoubleClick(this, combination, port);
        }

        /// <summary>
        /// A switch configuration steps to its next state, any other configuration opens its
        /// dialog; both write their values to the project.
        /// </summary>
        private void openAppConfig(iActivePort port)
        {
            // The port's base object is looked up by Id. Only a port owned by an app module that
            // has a configuration continues.
            iBasePort basePort = _Project.BaseObjectProvider.Find(port.Id) as iBasePort;
            IBaseAppModule module = basePort == null ? null : basePort.Owner as IBaseAppModule;
            if (module == null || module.Configuration == null)
                return;
            OnEvent_NewUserAction();
            new AppConfig(module.Configuration, typeof(HelpManager), module.Id, port, Messages.Global, _Project).GoGo(true);
        }

        #endregion

        #region keyboard and context menu: delete, texts

        /// <summary>
        /// Delete removes the selected ports and texts through the project.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Delete needs a current group, which exists only after clicking a movable object in a
            // writable project, so fixed-position texts are not deleted this way.
            if (e.Key != Key.Delete || _Moving == null || _Project.ReadOnly)
                return;
            var items = new List<iDataItem> { _Moving.DataItem };
            items.AddRange(_Moving.MovingObjects.Select(mo => (iDataItem)mo.DataItem));
            // Items are only flagged here. The single Update below lets the project remove them.
            foreach (iDataItem item in items)
                item.ToDelete = true;
            OnEvent_NewUserAction();
            _Project.Log.Add(this, "Delete " + items.Count + " object(s) in the workspace", LoggingLevel.USER_ACTIONS);
            _Project.Update(items.ToArray());
            // The deleted objects must no longer act as the selection.
            _Moving = null;
            e.Handled = true;
        }

        /// <summary>
        /// The right click offers a free text on empty space, a bound text on a port or connector,
        /// and editing on a text; on a connection line it (un)highlights its net or subnet, on a
        /// port the texts of the port.
        /// </summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            // A read-only project gets no context menu at all.
            if (_Project.ReadOnly)
                return;
            GridPoint gp = gridPosition(e);
            _Project.MouseClickGridPosition = gp;
            var menu = new ContextMenu();
            iActiveText text = _Project.Get.ActiveText.AtGridPoint(gp);
            // A connector wins over a port on the same field as the target for a bound text.
            iDataItem bindTarget = (iDataItem)_Project.Get.ActiveConnector.AtGridPoint(gp) ?? _Project.Get.ActivePort.AtGridPoint(gp);
            // Exactly one text entry is offered: edit an existing text, otherwise bind a new one,
            // otherwise create a free text.
            if (text != null)
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_EditText, () => editText(text));
            else if (bindTarget != null)
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_CreateBindedText, () => showTextInput(new ViewModel_BoundText(_Project, null, bindTarget)));
            else
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_CreateFreeText, () => showTextInput(new ViewModel_FreeText(_Project, null)));

            // Only the first segment at the field decides which net and subnet the two highlight
            // entries act on.
            IActiveNetSegment segment = _Project.Get.ActiveNetSegment.AtGridPoint(gp).FirstOrDefault();
            if (segment != null)
            {
                // The current highlight state is read when the entry is clicked, which makes the
                // entry a toggle.
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_HighlightNet, () =>
                    toggleHighlight(_Project.Get.ActiveNetSegment.OfNet(segment.Net), LogicDecision.IsNetHighlighted(_Project, segment.Net)));
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_HighlightSubNet, () =>
                    toggleHighlight(_Project.Get.ActiveNetSegment.OfSubnet(segment), LogicDecision.IsSubNetHighlighted(_Project, segment)));
            }
            iActivePort port = _Project.Get.ActivePort.AtGridPoint(gp);
            if (port != null)
            {
                addMenuItem(menu, kID.kGUI_TEXTE.ContextMenu_ActiveView_HighlightTexts, () =>
                {
                    // Collects texts bound to the port's connectors, then adds the texts bound to
                    // the port itself.
                    var texts = _Project.Get.ActiveConnector.ByBinding(port.TableName, port.Index)
                        .SelectMany(c => _Project.Get.ActiveText.ByBinding(c.TableName, c.Index)).ToList();
                    texts.AddRange(_Project.Get.ActiveText.ByBinding(port.TableName, port.Index));
                    toggleHighlight(texts, LogicDecision.AreTextsOfObjectHighlighted(_Project, port));
                });
            }
            // The menu is opened from code at this control rather than through a ContextMenu
            // property.
            menu.PlacementTarget = this;
            menu.IsOpen = true;
            e.Handled = true;
        }

        /// <summary>
        /// Highlighted items go back to normal, others are highlighted.
        /// </summary>
        private void toggleHighlight<T>(IEnumerable<T> items, bool highlighted) where T : iStatusItem
        {
            // One flag decides for the whole set, so mixed items all go the same way, then one
            // Update sends every change.
            var changed = new List<iDataItem>();
            foreach (T item in items)
            {
                if (highlighted)
                    item.Status.Status_Normal = true;
                else
                    item.Status.Status_Highlight = true;
                changed.Add(item);
            }
            _Project.Update(changed.ToArray());
        }

        private void addMenuItem(ContextMenu menu, string messageId, Action action)
        {
            // The header is resolved from the message id once, when the item is built.
            var mi = new MenuItem { Header = Messages.Global.Get(messageId) };
            mi.Click += (s, e) => action();
            menu.Items.Add(mi);
        }

        private void editText(iActiveText text)
        {
            // Read-only projects and read-only texts cannot be edited.
            if (_Project.ReadOnly || text.ReadOnly)
                return;
            // A text without a bind table name is edited as a free text, any other as a bound
            // text.
            if (string.IsNullOrEmpty(text.BindTableName))
                showTextInput(new ViewModel_FreeText(_Project, text));
            else
                showTextInput(new ViewModel_BoundText(_Project, text, null));
        }

        private void showTextInput(ITextInputWindowViewModel viewModel)
        {
            OnEvent_NewUserAction();
            // The dialog is modal, and the user action is reported even if the dialog is
            // cancelled.
            new TextInputWindow(viewModel).ShowDialog();
        }

        #endregion

        #region drag and drop from the passive views

        private DragDropContent dropContent(DragEventArgs e)
        {
            // Only a DragDropContent that carries an active port can be dropped, and never into a
            // read-only project.
            var content = e.Data.GetData(typeof(DragDropContent)) as DragDropContent;
            if (content == null || content.ActiveObject == null || _Project.ReadOnly)
                return null;
            // A drag only lands in the kind of project it came from.
            if (content.OnlyMainProject && !(_Project is IMainProject))
                return null;
            // A combination-only drag needs a combination project with the same name. A
            // simulation-only drag is checked by name alone.
            if (content.OnlyCombinationProject && (!(_Project is ICombinationProject) || _Project.Name != content.CombinationName))
                return null;
            if (content.OnlySimulationProject && _Project.Name != content.SimulationName)
                return null;
            return content;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // The cursor shows Move only where OnDrop would accept the content.
            e.Effects = dropContent(e) == null ? DragDropEffects.None : DragDropEffects.Move;
            e.Handled = true;
        }

        /// <summary>
        /// The dropped port is placed with its bounds' top left field under the cursor; a drop onto another
        /// port is refused. A new app module or combination is stored together with its port.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            DragDropContent content = dropContent(e);
            if (content == null)
                return;
            iActivePort port = content.ActiveObject;
            GridPoint gp = GraphicTools.GetGridPosition(e.GetPosition(this), _Project.FieldSize);
            // The port is placed so its bounds' top left lands on the cursor field. Example: field
            // (10, 4) with bounds offset (1, 2) gives X 9, Y 2.
            port.X = gp.X - port.Bounds_X;
            port.Y = gp.Y - port.Bounds_Y;
            var bounds = new GridRect(gp.X, gp.Y, port.Bounds_Width, port.Bounds_Height);
            // The collision test uses the bounds in pixels. Any hit ends the drop without changing
            // the project.
            if (_Project.Get.ActivePort.IsCollisionWithActivePort(bounds.GetRealRect(_Project.FieldSize)).Count > 0)
                return;

            OnEvent_NewUserAction();
            _Project.Log.Add(this, "Drop " + port.Id + " at " + gp, LoggingLevel.USER_ACTIONS);
            // A new passive object, such as an app module or combination, is sent together with
            // its port in one Update.
            if (content.PassiveObject != null)
                _Project.Update(new iDataItem[] { content.PassiveObject, port });
            else
                _Project.Update(port);
            // Call positions are sorted again after the new port has been stored.
            _Project.SortCallPositions();
            e.Handled = true;
        }

        #endregion
    }
}
