/*
 * Builds a browsable tree for one combination project: one category per category string found
 * among the project's base combination inputs and outputs, and under each category one port item
 * per passive input or output the project holds. The constructor fills the categories first, then
 * the ports, and subscribes to the project's input and output list-changed events, which later add
 * or remove port items through addPort and removePort. Each category carries its own selection
 * window, and objects picked there are checked against the per-side limit and for grid collisions
 * before being added to the project as new passive inputs or outputs. Warnings go to the user
 * through modal message boxes, and failures are rethrown as FE_ErrorException carrying this file's
 * error config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView;
using System.Windows.Media;
using Cyvofen.FMSCStudio.MainWindow.NewObjectSelectionView;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Errorhandling = Cyvofen.Core.Errorhandling;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationContentView
{
    public class DataSourceCombinationContent : DataSourceBase
    {
        /// <summary>
        /// Error texts come from an XML resource embedded in this assembly; every Error built below
        /// takes this config, a code and a second number that is the same throughout one method (1
        /// constructor, 2 addPort, 3 selection handler, 4 removePort).
        /// </summary>
        private Errorhandling.ErrorConfig _EC = new Errorhandling.ErrorConfig(
            System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 202);
        

        #region Private Members
        /// <summary>
        /// Exposed as Categorys so bound views see categories added during construction; addPort
        /// and removePort look categories up here by CategoryId.
        /// </summary>
        private readonly ObservableCollection<DataSourceCategory> _categorys = new ObservableCollection<DataSourceCategory>();

        /// <summary>
        /// Backing delegate for Event_NewUserAction; null while nobody is subscribed.
        /// </summary>
        private Action rm;

        /// <summary>
        /// Kept for the event handlers, which need the project's layout colors, counts, owner and
        /// log after construction.
        /// </summary>
        private Fmsc.Projects.ICombinationProject _Combination;
        private ContextMenu _CombinationContextMenu;
        #endregion //Private Members
        #region Public Events
        /// <summary>
        /// The add and remove accessors update rm without a lock: each reads the current delegate,
        /// builds the combined or reduced one, and swaps it in only if rm still holds the value
        /// that was read, retrying otherwise, so concurrent subscribers are not lost.
        /// </summary>
        public event Action Event_NewUserAction
        {
            add
            {
                Action a = rm as Action;
                Action a1;
                do
                {
                    a1 = a;
                    Action a2 = (Action)Delegate.Combine(a1, value);
                    a = System.Threading.Interlocked.CompareExchange<Action>(ref rm, a2, a1);
                } while (a != a1);
            }
            remove
            {
                Action a = rm as Action;
                Action a1;
                do
                {
                    a1 = a;
                    Action a2 = (Action)Delegate.Remove(a1, value);
                    a = System.Threading.Interlocked.CompareExchange<Action>(ref rm, a2, a1);
                } while (a != a1);
            }
        }

        /// <summary>
        /// Raised just before a new input or output is logged and passed to the project, so
        /// listeners run while the project still has its old IO lists.
        /// </summary>
        protected void OnEvent_NewUserAction()
        {
            if (rm != null)
            {
                rm();
            }
        }
        #endregion //Public Events
        #region Konstruktoren
        public ObservableCollection<DataSourceCategory> Categorys
        { get { return _categorys; } }

        public System.Windows.Controls.ContextMenu CombinationContextMenu
        { get { return _CombinationContextMenu; } }

        /// <summary>
        /// The base class receives the project's base combination as its icon source; the item
        /// itself is not selectable and starts enabled.
        /// </summary>
        public DataSourceCombinationContent(Fmsc.Projects.ICombinationProject combination)
            : base(combination.BaseCombination as Core.Interfaces.iBaseIcon)
        {
            ItemEnabled.Value = true;
            IsSelectable = false;
            ItemName.Value = combination.Name;
            if (combination == null || combination.BaseCombination == null)
                throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 1));

            // Inputs and outputs share one handler, which decides per item whether to add or
            // remove by its ToDelete flag.
            combination.EventCombinationInputListChanged += new DelegateCombinationInputListChanged(
                handler_IO_ListChanged);
            combination.EventCombinationOutputListChanged += new DelegateCombinationOutputListChanged(
                handler_IO_ListChanged);

            _CombinationContextMenu = null;

            _Combination = combination;
            
            Core.Interfaces.iBaseObjectProvider bop = combination.BaseObjectProvider;
            List<Fmsc.BaseObjects.BaseObject> list = new List<Fmsc.BaseObjects.BaseObject>();
            // Inputs are listed before outputs, so when a category holds both kinds, the
            // category's selection window is built from the type of the first input found.
            list.AddRange(bop.AllBaseObjects.OfType<Fmsc.BaseObjects.BaseCombinationInput>());
            list.AddRange(bop.AllBaseObjects.OfType<Fmsc.BaseObjects.BaseCombinationOutput>());

            foreach (Fmsc.BaseObjects.BaseObject bBase in list)
            {
                string cat = bBase.Category;
                // A category is created only the first time its string is seen; later base objects
                // of the same category add nothing here.
                DataSourceCategory sourceCategory = Categorys.FirstOrDefault(c => (c.CategoryId == cat));
                if (sourceCategory == null)
                {
                    Core.Interfaces.iBaseIcon bIcon = bBase as Core.Interfaces.iBaseIcon;
                    if (bIcon == null)
                        throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 2, 1));
                    // The inner catch wraps any failure as code 3 and the outer catch wraps that
                    // again as code 4, so a failing GetColor surfaces as a code 4 error whose
                    // Inner is the code 3 error, whose Inner is the original error if it was an
                    // FE_ErrorException.
                    try
                    {
                        try
                        {
                            SolidColorBrush normalColor = new SolidColorBrush(combination.Layout.GetColor(
                                "Cyvofen_Id_Layout_PassiveView", "CombinationProjects"));
                            // Frozen brushes are read-only, which lets WPF share them between
                            // elements and threads.
                            normalColor.Freeze();
                            SolidColorBrush selectedColor = new SolidColorBrush(combination.Layout.GetColor(
                                "Cyvofen_Id_Layout_PassiveView", "CombinationProjects", "Select"));
                            selectedColor.Freeze();
                            // The window is limited to the runtime type name of this base object,
                            // and its selection event feeds
                            // handler_NewObjectSelectionWindow_NewObjectsSelected.
                            NewObjectSelectionWindow newObjSelView = new NewObjectSelectionWindow(new string[] { bBase.GetType().Name }, bop, false, false);
                            newObjSelView.Event_NewObjectsSelected += new NewObjectSelectionWindow.EventHandler_NewObjectsSelected(
                                handler_NewObjectSelectionWindow_NewObjectsSelected);
                            sourceCategory = new DataSourceCategory(combination, category: cat, categoryIcon: bIcon.Icon,
                                uiWindow: newObjSelView, bckgrnNormal: normalColor, bckgrnSelect: selectedColor);
                        }
                        catch (Exception e)
                        {
                            Errorhandling.Error err = new Errorhandling.Error(_EC, 3, 1, bBase.Id);
                            if (e is Errorhandling.FE_ErrorException)
                                err.Inner = (e as Errorhandling.FE_ErrorException).error;
                            throw new Errorhandling.FE_ErrorException(err);
                        }
                    }
                    catch (Exception eee)
                    {
                        Errorhandling.Error err = new Errorhandling.Error(_EC, 4, 1, bBase.Id);
                            if (eee is Errorhandling.FE_ErrorException)
                                err.Inner = (eee as Errorhandling.FE_ErrorException).error;
                            throw new Errorhandling.FE_ErrorException(err);
                    }
                    Categorys.Add(sourceCategory);
                }
            }

            {
                List<Core.Interfaces.iPassiveBaseContent> list1 = new List<Core.Interfaces.iPassiveBaseContent>();
                // Ports for IO already in the project are added after all categories exist,
                // because addPort throws when it finds no category for a port.
                list1.AddRange(combination.Get.PassiveCombinationInput.All());
                list1.AddRange(combination.Get.PassiveCombinationOutput.All());
                foreach (Core.Interfaces.iPassiveBaseContent pContent in list1)
                {
                    try
                    {
                        addPort(pContent);
                    }
                    catch (Exception ex)
                    {
                        Errorhandling.Error err = new Errorhandling.Error(_EC, 5, 1, pContent.Id);
                        if (ex is Errorhandling.FE_ErrorException)
                            err.Inner = (ex as Errorhandling.FE_ErrorException).error;
                        throw new Errorhandling.FE_ErrorException(err);
                    }
                }
                
                ExpandedStatus.Value = true;
            }
        }
        #endregion //Konstruktoren

        /// <summary>
        /// Each item in io is handled in order; an item marked ToDelete loses its port entry, any
        /// other gets one if it has none yet.
        /// </summary>
        private void handler_IO_ListChanged(object sender, Core.Interfaces.iPassiveBaseContent[] io)
        {
            foreach (Core.Interfaces.iPassiveBaseContent c in io)
            {
                if (c.ToDelete)
                    removePort(c);
                else
                    addPort(c);
            }
        }
        /// <summary>
        /// Finds the category by the base object's Category and adds a port item for the passive
        /// content's first port unless one is already there, so repeated notifications for the same
        /// content add nothing; adding also expands that category.
        /// </summary>
        private void addPort(Core.Interfaces.iPassiveBaseContent pBase)
        {
            Core.Interfaces.iBaseObject bBase = pBase.GetBase() as Core.Interfaces.iBaseObject;
            if (bBase == null)
                throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 2, pBase.Id));
            string cat = bBase.Category;
            DataSourceCategory sourceCategory = Categorys.FirstOrDefault(c => (c.CategoryId == cat));
            if (sourceCategory == null)
                throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 2, 2, pBase.Id));
            IDataSourceBase sourceBase = sourceCategory.SubItems.FirstOrDefault((p) =>
            {
                // Every sub-item is cast to DataSourcePort, so categories are expected to hold
                // only port items.
                return (((DataSourcePort)p).MyPassivePort == pBase.Ports[0]);
            });

            if (sourceBase == null)
            {
                sourceCategory.ExpandedStatus.Value = true;
                try
                {                    
                    SolidColorBrush normalColor = new SolidColorBrush(
                        _Combination.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationPort"));
                    normalColor.Freeze();
                    SolidColorBrush selectedColor = new SolidColorBrush(
                        _Combination.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationPort", "Select"));
                    selectedColor.Freeze();
                    // The item pairs the passive port with the base object's first port and uses
                    // the frozen port colors.
                    DataSourcePort newPort = new DataSourcePort(pBase.Ports[0], bBase.Ports[0], _Combination, normalColor, selectedColor);

                    sourceCategory.SubItems.Add(newPort);
                }
                catch (Exception ex)
                {
                    Errorhandling.Error err = new Errorhandling.Error(_EC, 3, 2, pBase.Id);
                            if (ex is Errorhandling.FE_ErrorException)
                                err.Inner = (ex as Errorhandling.FE_ErrorException).error;
                            throw new Errorhandling.FE_ErrorException(err);
                }
            }
        }
        /// <summary>
        /// Returns true if any net segment or port lies within the given area,
        /// no matter the layer.
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        private bool testForCollision(Core.Graphic.GridRect area)
        {
            for (int y = area.Y; y <= area.Bottom; y++)
            {
                for (int x = area.X; x <= area.Right; x++)
                {
                    Core.Graphic.GridPoint gp = new Core.Graphic.GridPoint(x, y);
                    List<Fmsc.Projects.Data.Active.IActiveNetSegment> segList = _Combination.Owner.Get.
                        ActiveNetSegment.AtGridPoint(gp);
                    if (segList != null && segList.Count > 0)
                        return true;
                    Core.Interfaces.iActivePort aPort = _Combination.Owner.Get.ActivePort.AtGridPoint(gp);
                    if (aPort != null)
                        return true;
                    
                }
            }
            return false;
        }
        /// <summary>
        /// Each selected object is handled on its own: a limit or collision warning skips that
        /// object only, and the loop goes on with the next one.
        /// </summary>
        private void handler_NewObjectSelectionWindow_NewObjectsSelected(Core.Interfaces.iBaseObject[] baseObjects)
        {
            foreach (Core.Interfaces.iBaseObject bObject in baseObjects)
            {
                Fmsc.BaseObjects.BaseObject newBaseObj = (Fmsc.BaseObjects.BaseObject)bObject;
                if (newBaseObj is Fmsc.BaseObjects.BaseCombinationInput)
                {
                    if (!_Combination.IsMaxCombinationInputsCountReached())
                    {
                        try
                        {
                            bool isColliding = false;
                            // Counts include the input about to be added; this side needs a larger
                            // area only once it reaches 4 and holds more entries than the outputs.
                            int maxCountInput = _Combination.Get.PassiveCombinationInput.Count + 1;
                            int maxCountOutput = _Combination.Get.PassiveCombinationOutput.Count;
                            int yIncNumber = 0;

                            // yIncNumber is count * 3 + 3; for example, 3 existing inputs against
                            // 2 outputs give 4 with the new input, 4 > 2, so yIncNumber = 15,
                            // while 3 inputs against 5 outputs leave it 0 and skip the check.
                            if (maxCountInput >= 4)
                            {
                                if (maxCountInput > maxCountOutput)
                                    yIncNumber = maxCountInput * 3 + 3;
                            }

                            if (yIncNumber != 0)
                            {
                                List<Core.Interfaces.iActivePort> portList = _Combination.Owner.Get
                                    .ActivePort.OfCombinationProject(_Combination.Name);
                                if (portList != null)
                                {
                                    foreach(Core.Interfaces.iActivePort p in portList)
                                    {
                                        // The tested strip starts just below each active port's
                                        // current bounds and spans its width; with Bounds_Height
                                        // 12 and yIncNumber 15 it is 3 rows tall, so the checked
                                        // area reaches yIncNumber rows in total.
                                        Core.Graphic.GridRect portArea = new Core.Graphic.GridRect(
                                            new Core.Graphic.GridPoint(p.X + p.Bounds_X, p.Y + p.Bounds_Y + p.Bounds_Height),
                                            new Core.Graphic.GridSize(p.Bounds_Width, yIncNumber - p.Bounds_Height));
                                        // One colliding active port is enough to show the warning
                                        // once and skip adding this input.
                                        if (testForCollision(portArea))
                                        {
                                            showWarningCollisions();
                                            isColliding = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isColliding)
                            {
                                OnEvent_NewUserAction();
                                _Combination.Log.Add(this, "New Combination input added: " + newBaseObj.Id, Core.Logging.LoggingLevel.APP_FLOW);
                                PassiveCombinationInput pInput = new PassiveCombinationInput(
                                    newBaseObj as Fmsc.BaseObjects.BaseCombinationInput);
                                // The new passive input is handed to the project; the port item in
                                // this tree comes from addPort, which runs when the handler
                                // receives a list-changed notification.
                                _Combination.Update(pInput);
                            }
                        }
                        catch(Exception ex)
                        {
                            // Code 1 marks a failed input addition; code 2 below marks a failed
                            // output addition.
                            Errorhandling.Error err = new Errorhandling.Error(_EC, 1, 3, newBaseObj.Id);
                            if (ex is Errorhandling.FE_ErrorException)
                                err.Inner = (ex as Errorhandling.FE_ErrorException).error;
                            throw new Errorhandling.FE_ErrorException(err);
                        }
                    }
                    else
                        showWarningMaxIOsReached();
                }
                else if (newBaseObj is Fmsc.BaseObjects.BaseCombinationOutput)
                {
                    if (!_Combination.IsMaxCombinationOutputsCountReached())
                    {
                        try
                        {
                            bool isColliding = false;
                            // Mirror of the input branch with the roles swapped: the new output is
                            // counted, and the strip grows only when outputs reach 4 and outnumber
                            // inputs.
                            int maxCountInput = _Combination.Get.PassiveCombinationInput.Count;
                            int maxCountOutput = _Combination.Get.PassiveCombinationOutput.Count + 1;
                            int yIncNumber = 0;

                            if (maxCountOutput >= 4)
                            {
                                if (maxCountOutput > maxCountInput)
                                    yIncNumber = maxCountOutput * 3 + 3;
                            }

                            if (yIncNumber != 0)
                            {
                                List<Core.Interfaces.iActivePort> portList = _Combination.Owner.Get
                                    .ActivePort.OfCombinationProject(_Combination.Name);
                                if (portList != null)
                                {
                                    foreach (Core.Interfaces.iActivePort p in portList)
                                    {
                                        Core.Graphic.GridRect portArea = new Core.Graphic.GridRect(
                                            new Core.Graphic.GridPoint(p.X + p.Bounds_X, p.Y + p.Bounds_Y + p.Bounds_Height),
                                            new Core.Graphic.GridSize(p.Bounds_Width, yIncNumber - p.Bounds_Height));
                                        if (testForCollision(portArea))
                                        {
                                            showWarningCollisions();
                                            isColliding = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!isColliding)
                            {
                                OnEvent_NewUserAction();
                                _Combination.Log.Add(this, "New Combination output added: " + newBaseObj.Id, Core.Logging.LoggingLevel.APP_FLOW);
                                // The output is built from the base object as is, without the cast
                                // used for inputs.
                                PassiveCombinationOutput pOutput = new PassiveCombinationOutput(newBaseObj);
                                _Combination.Update(pOutput);
                            }
                        }
                        catch (Exception ex)
                        {
                            Errorhandling.Error err = new Errorhandling.Error(_EC, 2, 3, newBaseObj.Id);
                            if (ex is Errorhandling.FE_ErrorException)
                                err.Inner = (ex as Errorhandling.FE_ErrorException).error;
                            throw new Errorhandling.FE_ErrorException(err);
                        }
                    }
                    else
                        showWarningMaxIOsReached();
                }
                else
                {
                    // Thrown outside any try block, so it is not wrapped in an FE_ErrorException,
                    // and objects handled earlier in this loop stay added.
                    throw new NotSupportedException();
                }
                
            }
        }
        /// <summary>
        /// Unlike addPort, the match here is by port Index rather than by port identity; the first
        /// matching item is unregistered from its events before removal, and the search stops
        /// there.
        /// </summary>
        private void removePort(Core.Interfaces.iPassiveBaseContent pBase)
        {
            DataSourcePort sourcePort = null;
            Core.Interfaces.iPassivePort onPort = pBase.Ports[0];
            if (onPort != null)
            {
                foreach (DataSourceCategory dataSourceCategory in Categorys)
                {
                    foreach (IDataSourceBase iDataSrcBase in dataSourceCategory.SubItems)
                    {
                        DataSourcePort pSrcPort = iDataSrcBase as DataSourcePort;
                        // A sub-item that is not a DataSourcePort aborts the search with code 1
                        // and the category id.
                        if (pSrcPort == null)
                            throw new Errorhandling.FE_NullPointerException(new Errorhandling.Error(_EC, 1, 4, dataSourceCategory.CategoryId));
                        if (onPort.Index == pSrcPort.MyPassivePort.Index)
                        {
                            sourcePort = pSrcPort;
                            break;
                        }
                    }
                    if (sourcePort != null)
                    {
                        sourcePort.IsRegisteredToEvents = false;
                        dataSourceCategory.SubItems.Remove(sourcePort);
                        break;
                    }
                }
            }
            // Reached with a null port only when no category held a matching item or the content
            // has no first port; either case is error code 2.
            if (sourcePort == null)
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 2, 4, pBase.Id));
        }



        /// <summary>
        /// Shown when the project reports that its limit for the chosen side is reached; the text
        /// and caption are looked up by key in the global message table.
        /// </summary>
        private void showWarningMaxIOsReached()
        {
            string message = Core.Message.Messages.Global.Get("Cyvofen_Id_Warning_MaxCombinationPinsCountPerSideReached");
            string caption = Core.Message.Messages.Global.Get("Cyvofen_Id_Warning_Caption");
            System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
        }

        /// <summary>
        /// Shown once per skipped object when any active port of this combination would overlap a
        /// net segment or another port.
        /// </summary>
        private void showWarningCollisions()
        {
            string message = Core.Message.Messages.Global.Get("Cyvofen_Id_Warning_CombinationCausedCollision");
            string caption = Core.Message.Messages.Global.Get("Cyvofen_Id_Warning_Caption");
            System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
        }
    }
}
