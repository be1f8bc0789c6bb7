/*
 * Shows the fast switch-off elements of one passive device as a WPF list and keeps a shared table
 * of twelve input flags (I1a to I6b) in step with them. The constructor loads the elements bound
 * to the device's table name and index, hooks each element's delete, input-mode and change events,
 * and folds their input modes into the flags. When an element is added, deleted or changes an
 * input mode, the flags are updated first and then pushed back to every element as availability,
 * so an input claimed by one element is disabled in the others. Changes leave the control through
 * Event_FastSwitchOffUsedInputs_Changed and Event_HasChanges, and callers can overwrite flags
 * through ChangeInputUsages. A nested NUnit fixture with device, port and project stubs exercises
 * these paths.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Projects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    /// <summary>
    /// Interaktionslogik für FastSwitchOffControl.xaml
    /// </summary>
    public partial class FastSwitchOffControl : UserControl
    {
        /// <summary>
        /// Static, so the manifest resource stream is opened once, when the type is first used, and
        /// the same stream object is handed to the ErrorConfig of every instance created
        /// afterwards.
        /// </summary>
        private static System.IO.Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Instance field initializers run before the constructor body, so _EC already exists when
        /// the constructor's argument checks build their errors from it.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 111);

        /// <summary>
        /// Only Handler_NewElement checks this limit: with 12 elements, a further add request is
        /// dropped without a message or event. The constructor loads whatever the dataset holds and
        /// does not compare it with this value.
        /// </summary>
        private static readonly int maxFastSwitchOffElements = 12;

        /// <summary>
        /// Device whose TableName and Index select the stored elements; it is also passed to every
        /// element view model created in Handler_NewElement.
        /// </summary>
        private iPassiveDevice _MyPassiveDevice;
        /// <summary>
        /// Project taken from the device; it answers the element query in the constructor and
        /// receives the deleted element in handler_DeleteElement.
        /// </summary>
        private iProject _Project;
        /// <summary>
        /// Read only by checkDeactivationModeChangeRequest, and there only when the asking element
        /// requests a user confirmation; the constructor stores it as given, without a check.
        /// </summary>
        private IDialogService _DialogService;

        /// <summary>
        /// Has the same shape as the element handlers; the nested tests wrap
        /// handler_FastSwitchOffElement_HasChanges in it to pass that method to the elements'
        /// IsEventHasChangesHandlerRegistered checks.
        /// </summary>
        private delegate void voidSenderDelegate(object sender);

        /// <summary>
        /// Suffixes appended to this control's Id to build the ids of child objects.
        /// Handler_NewElement gives every element it creates the control Id plus
        /// FastSwitchOffElement, so all added elements share one Id, as Test_Handler_NewElement
        /// expects.
        /// </summary>
        public struct Id_Extensions
        {
            public static readonly string FastSwitchOffElement = "+FastSwitchOffElement";
        }

        #region Konstruktoren

        /// <summary>
        /// Validates the arguments, builds the usage table, loads and wires the stored elements,
        /// and only then builds the XAML tree. FE_NullPointerException is thrown for a null or
        /// empty id, for a null passiveDevice, and for a device whose Project is not an iProject.
        /// </summary>
        public FastSwitchOffControl(string id, iPassiveDevice passiveDevice, IDialogService dialogService)
        {
            if (id == null || id == string.Empty) throw new FE_NullPointerException(new Error(_EC, 1, 01));
            _Id = id;

            // The assignment sits inside the condition, so _MyPassiveDevice is already set when
            // the null check decides.
            if ((_MyPassiveDevice = passiveDevice) == null) throw new FE_NullPointerException(new Error(_EC, 2, 01));

            // The as cast gives null both for a missing project and for a project of another type,
            // so either case ends in the same exception.
            if ((_Project = passiveDevice.Project as iProject) == null) throw new FE_NullPointerException(new Error(_EC, 3, 01));

            _DialogService = dialogService;

            // All twelve flags start as NotUsed. The loading loop below can only raise flags to
            // IsUsed, so after construction a flag is IsUsed exactly when at least one loaded
            // element has that input in a mode other than NotUsed.
            _InputUsages = new InputUsage()
            {
                I1a = eInputStates.NotUsed,
                I1b = eInputStates.NotUsed,
                I2a = eInputStates.NotUsed,
                I2b = eInputStates.NotUsed,
                I3a = eInputStates.NotUsed,
                I3b = eInputStates.NotUsed,
                I4a = eInputStates.NotUsed,
                I4b = eInputStates.NotUsed,
                I5a = eInputStates.NotUsed,
                I5b = eInputStates.NotUsed,
                I6a = eInputStates.NotUsed,
                I6b = eInputStates.NotUsed,
            };

            // One collection per control, exposed through Elements; Handler_NewElement adds to it
            // and handler_DeleteElement removes from it.
            _Elements = new ObservableCollection<FastSwitchOffElement>();
            // Asks the project for the elements bound to this device's TableName and Index; a null
            // answer is treated like an empty list and leaves the collection empty.
            List<iFastSwitchOffElement> elementsInDataset = _Project.Get.DeviceInitDataFastSwitchOffElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            if (elementsInDataset != null)
            {
                foreach (iFastSwitchOffElement item in elementsInDataset)
                {
                    // Insert puts each view at its stored ViewPosition instead of appending, so
                    // the list order follows the saved order. ObservableCollection.Insert throws
                    // ArgumentOutOfRangeException when the index exceeds the current count, so the
                    // stored positions must arrive such that each is at most the number of views
                    // already inserted: 0, 1, 2 works, while a first element with ViewPosition 1
                    // meets an empty collection and throws.
                    _Elements.Insert(item.ViewPosition, new FastSwitchOffElement(item));
                    // Gives the element a callback into checkDeactivationModeChangeRequest, so the
                    // element can get an eDeactivationPort verdict from this control, which is the
                    // only place that sees all elements together.
                    item.SetPortDeleteAllowedDependency(checkDeactivationModeChangeRequest);
                    // Delete requests, input-mode changes and edits of the element are routed to
                    // this control; Handler_NewElement makes the same three subscriptions for
                    // elements it creates.
                    item.Event_DeleteElement += new EventHandler_iFastSwitchOffElement_DeleteButtonClicked(handler_DeleteElement);
                    item.Event_InputModeChanged += new EventHandler_iFastSwitchOffElement_InputModeChanged(handler_FastSwitchOffElement_InputModeChanged);
                    item.Event_HasChanges += new EventHandler_iFastSwitchOffElement_HasChanges(handler_FastSwitchOffElement_HasChanges);
                    // Marks the inputs this element uses. Flags are only ever set here, so several
                    // loaded elements give the union of their used inputs; availability is not
                    // pushed to the elements at this point.
                    synchronizeOneElementToInputUsages(item);
                }
            }

            // Builds the visual tree from the XAML; it runs after the collection has been created
            // and filled.
            InitializeComponent();
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Views of the elements; each view's DataContext is the iFastSwitchOffElement it was built
        /// from, and the handlers below cast DataContext back to that interface.
        /// </summary>
        public ObservableCollection<FastSwitchOffElement> Elements { get { return _Elements; } }
        private ObservableCollection<FastSwitchOffElement> _Elements;

        /// <summary>
        /// Id checked by the constructor to be neither null nor empty; it is the prefix of the Id
        /// given to each new element.
        /// </summary>
        public string Id { get { return _Id; } }
        private string _Id;

        #endregion

        #region Ereignisse

        public delegate void EventHandler_FastSwitchOffControl_HasChanges(object sender);
        /// <summary>
        /// Raised for additions, deletions and forwarded element edits, always with this control as
        /// sender.
        /// </summary>
        public event EventHandler_FastSwitchOffControl_HasChanges Event_HasChanges;
        /// <summary>
        /// Ignores its sender argument and raises with this control, so subscribers never see the
        /// element that caused the change.
        /// </summary>
        private void OnEvent_FastSwitchOffControl_HasChanges(object sender)
        {
            if(Event_HasChanges != null)
            {
                Event_HasChanges(this);
            }
        }

        /// <summary>
        /// Tells whether some handler on Event_HasChanges uses the same method as
        /// prospectiveHandler. Matching is by MethodInfo only, so a delegate for the same method on
        /// another instance also counts, and the delegate type of prospectiveHandler plays no part.
        /// Returns false when nothing is subscribed or the argument is null; AsParallel runs the
        /// comparison through PLINQ.
        /// </summary>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            if (Event_HasChanges != null && prospectiveHandler != null)
                return Event_HasChanges.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));

            return false;
        }

        /// <summary>
        /// Turns any element's HasChanges into this control's HasChanges, so a subscriber needs one
        /// subscription no matter how many elements exist.
        /// </summary>
        private void handler_FastSwitchOffElement_HasChanges(object sender)
        {
            OnEvent_FastSwitchOffControl_HasChanges(this);
        }

        /// <summary>
        /// WPF click handler for adding an element; both arguments are ignored, which lets the
        /// tests call it with null, null.
        /// </summary>
        public void Handler_NewElement(object sender, RoutedEventArgs e)
        {
            if (_Elements == null) _Elements = new ObservableCollection<FastSwitchOffElement>();
            // With 12 elements nothing happens and no event fires; with 11 the new element becomes
            // the twelfth.
            if (_Elements.Count < maxFastSwitchOffElements)
            {
                // Every element created here gets the control Id plus the FastSwitchOffElement
                // suffix and belongs to this control's device.
                iFastSwitchOffElement newElement = new FastSwitchOffElement_VM(_Id + Id_Extensions.FastSwitchOffElement, _MyPassiveDevice);
                // Disables on the new element every input already flagged IsUsed, so it cannot
                // claim an input another element holds. This runs before InputModeChanged is
                // hooked, so whatever the availability change does inside the element is not
                // handled by handler_FastSwitchOffElement_InputModeChanged.
                synchronizeInputUsagesToOneElement(newElement);
                newElement.Event_DeleteElement += new EventHandler_iFastSwitchOffElement_DeleteButtonClicked(handler_DeleteElement);
                newElement.Event_InputModeChanged += new EventHandler_iFastSwitchOffElement_InputModeChanged(handler_FastSwitchOffElement_InputModeChanged);
                // Set before the add so the position equals the index the view will get: with 2
                // elements the new one gets ViewPosition 2 and lands at index 2.
                newElement.ViewPosition = _Elements.Count;
                // Same callback as for loaded elements, so new and stored elements answer
                // deactivation questions alike.
                newElement.SetPortDeleteAllowedDependency(checkDeactivationModeChangeRequest);
                _Elements.Add(new FastSwitchOffElement(newElement));
                // HasChanges is hooked only after the view is in the list; the control then raises
                // one HasChanges itself for the addition.
                newElement.Event_HasChanges += new EventHandler_iFastSwitchOffElement_HasChanges(handler_FastSwitchOffElement_HasChanges);
                OnEvent_FastSwitchOffControl_HasChanges(this);
            }
        }

        public delegate void EventHandler_FastSwitchOffUsedInputs_Changed(object sender, InputUsage inputUsage);
        /// <summary>
        /// Carries the current usage table after an element changes an input mode or after a
        /// deletion; ChangeInputUsages does not raise it.
        /// </summary>
        public event EventHandler_FastSwitchOffUsedInputs_Changed Event_FastSwitchOffUsedInputs_Changed;
        /// <summary>
        /// Public raiser that, like the HasChanges raiser, replaces the sender with this control.
        /// </summary>
        public void OnEvent_FastSwitchOffUsedInputs_Changed(object sender, InputUsage inputUsage)
        {
            if(Event_FastSwitchOffUsedInputs_Changed != null)
            {
                Event_FastSwitchOffUsedInputs_Changed(this, inputUsage);
            }
        }

        #endregion

        #region Datenstruktur

        /// <summary>
        /// Current flags, one per input; written by the constructor, ChangeInputUsages,
        /// handler_DeleteElement and handler_FastSwitchOffElement_InputModeChanged.
        /// </summary>
        public InputUsage InputUsages { get { return _InputUsages; } }
        private InputUsage _InputUsages;

        #endregion

        #region private Funktionen

        /// <summary>
        /// Callback every element receives through SetPortDeleteAllowedDependency. Returns NotUsed
        /// when the asking element has NoDeactivation, StillUsed when another element has the same
        /// Deactivation value, and otherwise DeleteAllowed, or, with userConfirm, asks the user and
        /// returns DeleteAllowed only for Yes. Example: elements A and B both hold one deactivation
        /// value; when A asks, B matches and the answer is StillUsed without any dialog.
        /// </summary>
        private eDeactivationPort checkDeactivationModeChangeRequest(iFastSwitchOffElement sender, bool userConfirm)
        {
            // An element without a deactivation gets NotUsed at once, before the other elements
            // are looked at.
            if (sender.Deactivation == eFS_Deactivation.NoDeactivation) return eDeactivationPort.NotUsed;
            // Reference comparison skips the asking element itself; every other view's DataContext
            // is cast, so each view must carry an iFastSwitchOffElement.
            bool multipleUsed = _Elements.Any(x => (iFastSwitchOffElement)(x.DataContext) != sender && ((iFastSwitchOffElement)(x.DataContext)).Deactivation == sender.Deactivation);
            if (!multipleUsed)
            {
                // Without userConfirm the answer is DeleteAllowed without asking anybody.
                if (userConfirm)
                {
                    // Text and header are looked up by key in Core.Message.Messages.Global, so
                    // that global must be set before this path runs; any result other than Yes
                    // counts as a refusal.
                    MessageBoxResult res = _DialogService.ShowMessageBox(Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"), Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (res != MessageBoxResult.Yes) return eDeactivationPort.DeleteForbidden;
                    return eDeactivationPort.DeleteAllowed;
                }
                return eDeactivationPort.DeleteAllowed;
            }

            // Another element still has the same deactivation value, so the answer is StillUsed
            // regardless of userConfirm.
            return eDeactivationPort.StillUsed;
        }

        /// <summary>
        /// Lets a caller overwrite flags from outside. For each input only IsUsed and NotUsed are
        /// copied; any other state, such as the Ignore used in the tests, keeps the current flag.
        /// Example: I1a IsUsed now, argument I1a Ignore and I1b NotUsed leaves I1a IsUsed and sets
        /// I1b NotUsed. The flags are then pushed to all elements.
        /// </summary>
        public void ChangeInputUsages(InputUsage inputUsage)
        {
            if (inputUsage.I1a == eInputStates.IsUsed || inputUsage.I1a == eInputStates.NotUsed)
            {
                _InputUsages.I1a = inputUsage.I1a;
            }
            if (inputUsage.I1b == eInputStates.IsUsed || inputUsage.I1b == eInputStates.NotUsed)
            {
                _InputUsages.I1b = inputUsage.I1b;
            }
            if (inputUsage.I2a == eInputStates.IsUsed || inputUsage.I2a == eInputStates.NotUsed)
            {
                _InputUsages.I2a = inputUsage.I2a;
            }
            if (inputUsage.I2b == eInputStates.IsUsed || inputUsage.I2b == eInputStates.NotUsed)
            {
                _InputUsages.I2b = inputUsage.I2b;
            }
            if (inputUsage.I3a == eInputStates.IsUsed || inputUsage.I3a == eInputStates.NotUsed)
            {
                _InputUsages.I3a = inputUsage.I3a;
            }
            if (inputUsage.I3b == eInputStates.IsUsed || inputUsage.I3b == eInputStates.NotUsed)
            {
                _InputUsages.I3b = inputUsage.I3b;
            }
            if (inputUsage.I4a == eInputStates.IsUsed || inputUsage.I4a == eInputStates.NotUsed)
            {
                _InputUsages.I4a = inputUsage.I4a;
            }
            if (inputUsage.I4b == eInputStates.IsUsed || inputUsage.I4b == eInputStates.NotUsed)
            {
                _InputUsages.I4b = inputUsage.I4b;
            }
            if (inputUsage.I5a == eInputStates.IsUsed || inputUsage.I5a == eInputStates.NotUsed)
            {
                _InputUsages.I5a = inputUsage.I5a;
            }
            if (inputUsage.I5b == eInputStates.IsUsed || inputUsage.I5b == eInputStates.NotUsed)
            {
                _InputUsages.I5b = inputUsage.I5b;
            }
            if (inputUsage.I6a == eInputStates.IsUsed || inputUsage.I6a == eInputStates.NotUsed)
            {
                _InputUsages.I6a = inputUsage.I6a;
            }
            if (inputUsage.I6b == eInputStates.IsUsed || inputUsage.I6b == eInputStates.NotUsed)
            {
                _InputUsages.I6b = inputUsage.I6b;
            }

            // Pushing once after all twelve copies means each element is visited once, with the
            // complete new table.
            synchronizeInputUsagesToElements();
        }

        /// <summary>
        /// Marks as IsUsed every input this element has in a mode other than NotUsed; nothing is
        /// cleared, so calling it per loaded element yields the union. Example: element 1 uses 1A
        /// and element 2 uses 3B, so afterwards I1a and I3b are IsUsed and the other ten keep their
        /// value.
        /// </summary>
        private void synchronizeOneElementToInputUsages(iFastSwitchOffElement element)
        {
            // NotAvailable also differs from NotUsed, so an element that shows an input as
            // unavailable marks it used as well.
            if (element.Input1A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I1a = eInputStates.IsUsed;
            }
            if (element.Input1B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I1b = eInputStates.IsUsed;
            }
            if (element.Input2A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I2a = eInputStates.IsUsed;
            }
            if (element.Input2B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I2b = eInputStates.IsUsed;
            }
            if (element.Input3A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I3a = eInputStates.IsUsed;
            }
            if (element.Input3B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I3b = eInputStates.IsUsed;
            }
            if (element.Input4A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I4a = eInputStates.IsUsed;
            }
            if (element.Input4B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I4b = eInputStates.IsUsed;
            }
            if (element.Input5A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I5a = eInputStates.IsUsed;
            }
            if (element.Input5B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I5b = eInputStates.IsUsed;
            }
            if (element.Input6A.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I6a = eInputStates.IsUsed;
            }
            if (element.Input6B.Mode != eFS_InputUsage.NotUsed)
            {
                _InputUsages.I6b = eInputStates.IsUsed;
            }
        }

        /// <summary>
        /// Prepares a brand-new element by switching InputAvailable off for every input flagged
        /// IsUsed. It never switches an input on. Example: with I1a, I3b and I6b IsUsed, only
        /// Input1A, Input3B and Input6B of the new element become unavailable, and
        /// Test_Handler_NewElement then reads their Mode as NotAvailable.
        /// </summary>
        private void synchronizeInputUsagesToOneElement(iFastSwitchOffElement element)
        {
            if (_InputUsages.I1a == eInputStates.IsUsed)
            {
                element.Input1A.InputAvailable.Value = false;
            }
            if (_InputUsages.I1b == eInputStates.IsUsed)
            {
                element.Input1B.InputAvailable.Value = false;
            }
            if (_InputUsages.I2a == eInputStates.IsUsed)
            {
                element.Input2A.InputAvailable.Value = false;
            }
            if (_InputUsages.I2b == eInputStates.IsUsed)
            {
                element.Input2B.InputAvailable.Value = false;
            }
            if (_InputUsages.I3a == eInputStates.IsUsed)
            {
                element.Input3A.InputAvailable.Value = false;
            }
            if (_InputUsages.I3b == eInputStates.IsUsed)
            {
                element.Input3B.InputAvailable.Value = false;
            }
            if (_InputUsages.I4a == eInputStates.IsUsed)
            {
                element.Input4A.InputAvailable.Value = false;
            }
            if (_InputUsages.I4b == eInputStates.IsUsed)
            {
                element.Input4B.InputAvailable.Value = false;
            }
            if (_InputUsages.I5a == eInputStates.IsUsed)
            {
                element.Input5A.InputAvailable.Value = false;
            }
            if (_InputUsages.I5b == eInputStates.IsUsed)
            {
                element.Input5B.InputAvailable.Value = false;
            }
            if (_InputUsages.I6a == eInputStates.IsUsed)
            {
                element.Input6A.InputAvailable.Value = false;
            }
            if (_InputUsages.I6b == eInputStates.IsUsed)
            {
                element.Input6B.InputAvailable.Value = false;
            }
        }
        /// <summary>
        /// Applies the flags to every element. Per input, an IsUsed flag disables the input where
        /// the element's mode is NotUsed, and a NotUsed flag re-enables it where the mode is
        /// NotAvailable; elements in a NormalCondition mode are left alone, so the element holding
        /// an input keeps it. Example: element 0 has 1A in NormalCondition_High and I1a is IsUsed,
        /// so element 1's 1A goes from NotUsed to unavailable; once I1a is NotUsed again, element
        /// 1's 1A becomes available.
        /// </summary>
        private void synchronizeInputUsagesToElements()
        {
            iFastSwitchOffElement element;
            foreach (FastSwitchOffElement item in _Elements)
            {
                // The as cast gives null for a view without an iFastSwitchOffElement DataContext,
                // and the next line would then throw NullReferenceException, so every view in the
                // list must carry one.
                element = item.DataContext as iFastSwitchOffElement;
                // InputModeChanged is unhooked while availability is rewritten and hooked again at
                // the end of the loop body, so anything raised by these changes does not re-enter
                // handler_FastSwitchOffElement_InputModeChanged, which itself calls this method.
                // Removing with a new delegate works because delegate removal matches target and
                // method, not the delegate instance.
                element.Event_InputModeChanged -= new EventHandler_iFastSwitchOffElement_InputModeChanged(handler_FastSwitchOffElement_InputModeChanged);
                // For one input: I1a IsUsed with Mode NotUsed disables; I1a IsUsed with Mode
                // NormalCondition_Low leaves it; I1a NotUsed with Mode NotAvailable enables; I1a
                // NotUsed with Mode NotUsed leaves it.
                if (_InputUsages.I1a == eInputStates.IsUsed && element.Input1A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input1A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I1a == eInputStates.NotUsed && element.Input1A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input1A.InputAvailable.Value = true;
                }
                if (_InputUsages.I1b == eInputStates.IsUsed && element.Input1B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input1B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I1b == eInputStates.NotUsed && element.Input1B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input1B.InputAvailable.Value = true;
                }
                if (_InputUsages.I2a == eInputStates.IsUsed && element.Input2A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input2A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I2a == eInputStates.NotUsed && element.Input2A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input2A.InputAvailable.Value = true;
                }
                if (_InputUsages.I2b == eInputStates.IsUsed && element.Input2B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input2B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I2b == eInputStates.NotUsed && element.Input2B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input2B.InputAvailable.Value = true;
                }
                if (_InputUsages.I3a == eInputStates.IsUsed && element.Input3A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input3A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I3a == eInputStates.NotUsed && element.Input3A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input3A.InputAvailable.Value = true;
                }
                if (_InputUsages.I3b == eInputStates.IsUsed && element.Input3B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input3B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I3b == eInputStates.NotUsed && element.Input3B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input3B.InputAvailable.Value = true;
                }
                if (_InputUsages.I4a == eInputStates.IsUsed && element.Input4A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input4A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I4a == eInputStates.NotUsed && element.Input4A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input4A.InputAvailable.Value = true;
                }
                if (_InputUsages.I4b == eInputStates.IsUsed && element.Input4B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input4B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I4b == eInputStates.NotUsed && element.Input4B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input4B.InputAvailable.Value = true;
                }
                if (_InputUsages.I5a == eInputStates.IsUsed && element.Input5A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input5A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I5a == eInputStates.NotUsed && element.Input5A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input5A.InputAvailable.Value = true;
                }
                if (_InputUsages.I5b == eInputStates.IsUsed && element.Input5B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input5B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I5b == eInputStates.NotUsed && element.Input5B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input5B.InputAvailable.Value = true;
                }
                if (_InputUsages.I6a == eInputStates.IsUsed && element.Input6A.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input6A.InputAvailable.Value = false;
                }
                else if (_InputUsages.I6a == eInputStates.NotUsed && element.Input6A.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input6A.InputAvailable.Value = true;
                }
                if (_InputUsages.I6b == eInputStates.IsUsed && element.Input6B.Mode == eFS_InputUsage.NotUsed)
                {
                    element.Input6B.InputAvailable.Value = false;
                }
                else if (_InputUsages.I6b == eInputStates.NotUsed && element.Input6B.Mode == eFS_InputUsage.NotAvailable)
                {
                    element.Input6B.InputAvailable.Value = true;
                }
                // One subscription is added back per element, matching the single removal above,
                // so the number of subscriptions per element stays what it was.
                element.Event_InputModeChanged += new EventHandler_iFastSwitchOffElement_InputModeChanged(handler_FastSwitchOffElement_InputModeChanged);
            }
        }

        /// <summary>
        /// Handles an element's delete request; a sender that is not an iFastSwitchOffElement is
        /// ignored. The view is removed, flags held by the element are released and pushed to the
        /// others, the used-inputs event fires, later positions close the gap, the element is
        /// marked ToDelete and sent to the project, and one HasChanges ends the sequence.
        /// </summary>
        private void handler_DeleteElement(object sender)
        {
            FastSwitchOffElement viewElement;
            if (sender is iFastSwitchOffElement)
            {
                iFastSwitchOffElement elementToDelete = (iFastSwitchOffElement)sender;
                // First throws InvalidOperationException when no view holds this element, so the
                // request must come from an element still in the list.
                viewElement = _Elements.First(fso => fso.DataContext == elementToDelete);
                _Elements.Remove(viewElement);
                // HasChanges of the remaining elements stays unhooked during the availability and
                // ViewPosition rewrites and is hooked again in the last loop, so that bookkeeping
                // is not forwarded step by step; the single HasChanges at the end stands for the
                // whole deletion.
                foreach (FastSwitchOffElement item in _Elements)
                {
                    ((iFastSwitchOffElement)item.DataContext).Event_HasChanges -= new EventHandler_iFastSwitchOffElement_HasChanges(handler_FastSwitchOffElement_HasChanges);
                }
                // A flag is released only when the deleted element had that input in
                // NormalCondition_Low or NormalCondition_High; a NotUsed or NotAvailable input on
                // the deleted element leaves the flag alone. Example: the deleted element held 5B
                // in NormalCondition_High, so I5b becomes NotUsed and the sync below makes 5B
                // available in the remaining elements.
                if (_InputUsages.I1a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input1A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input1A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I1a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I1b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input1B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input1B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I1b = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I2a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input2A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input2A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I2a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I2b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input2B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input2B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I2b = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I3a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input3A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input3A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I3a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I3b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input3B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input3B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I3b = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I4a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input4A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input4A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I4a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I4b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input4B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input4B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I4b = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I5a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input5A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input5A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I5a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I5b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input5B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input5B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I5b = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I6a == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input6A.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input6A.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I6a = eInputStates.NotUsed;
                    }
                }
                if (_InputUsages.I6b == eInputStates.IsUsed)
                {
                    if (elementToDelete.Input6B.Mode == eFS_InputUsage.NormalCondition_Low || elementToDelete.Input6B.Mode == eFS_InputUsage.NormalCondition_High)
                    {
                        _InputUsages.I6b = eInputStates.NotUsed;
                    }
                }
                // The deleted view is already out of _Elements, so only the remaining elements are
                // synchronised.
                synchronizeInputUsagesToElements();
                // Raised after the sync, so subscribers read a table that matches the remaining
                // elements' availability.
                OnEvent_FastSwitchOffUsedInputs_Changed(this, _InputUsages);

                // Moves every element behind the deleted one up by one place and hooks HasChanges
                // again. Example: positions 0, 1, 2 and deleting 1 leave 0 and 2; 2 becomes 1,
                // giving 0, 1 to match the list indices.
                foreach (FastSwitchOffElement item in _Elements)
                {
                    if (((iFastSwitchOffElement)item.DataContext).ViewPosition > elementToDelete.ViewPosition && ((iFastSwitchOffElement)item.DataContext).ViewPosition > 0)
                    {
                        ((iFastSwitchOffElement)item.DataContext).ViewPosition -= 1;
                    }
                    ((iFastSwitchOffElement)item.DataContext).Event_HasChanges += new EventHandler_iFastSwitchOffElement_HasChanges(handler_FastSwitchOffElement_HasChanges);
                }
                // The element is not removed from the data directly; it is flagged ToDelete and
                // handed to _Project.Update as a single item.
                elementToDelete.ToDelete = true;
                _Project.Update(elementToDelete);
                // One HasChanges for the whole deletion, raised only after the project update.
                OnEvent_FastSwitchOffControl_HasChanges(this);
            }
        }

        /// <summary>
        /// Runs whenever an element reports a changed input mode. Per input, an IsUsed flag is
        /// cleared when the sender now shows NotUsed, and a NotUsed flag is set when the sender now
        /// shows NormalCondition_High or NormalCondition_Low; other combinations keep the flag. The
        /// table is then pushed to all elements and published. Example from the tests: element 0
        /// chooses low on 1A, so I1a becomes IsUsed and element 1's 1A turns NotAvailable; element
        /// 0 then chooses not used, so I1a returns to NotUsed and element 1's 1A is NotUsed again.
        /// </summary>
        private void handler_FastSwitchOffElement_InputModeChanged(object sender)
        {
            if (sender is iFastSwitchOffElement)
            {
                iFastSwitchOffElement element = (iFastSwitchOffElement)sender;
                // Only the sender's modes are read; the other elements are not consulted when a
                // flag is set or cleared.
                if (_InputUsages.I1a == eInputStates.IsUsed && element.Input1A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I1a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I1a == eInputStates.NotUsed)
                {
                    if (element.Input1A.Mode == eFS_InputUsage.NormalCondition_High || element.Input1A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I1a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I1b == eInputStates.IsUsed && element.Input1B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I1b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I1b == eInputStates.NotUsed)
                {
                    if (element.Input1B.Mode == eFS_InputUsage.NormalCondition_High || element.Input1B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I1b = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I2a == eInputStates.IsUsed && element.Input2A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I2a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I2a == eInputStates.NotUsed)
                {
                    if (element.Input2A.Mode == eFS_InputUsage.NormalCondition_High || element.Input2A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I2a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I2b == eInputStates.IsUsed && element.Input2B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I2b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I2b == eInputStates.NotUsed)
                {
                    if (element.Input2B.Mode == eFS_InputUsage.NormalCondition_High || element.Input2B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I2b = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I3a == eInputStates.IsUsed && element.Input3A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I3a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I3a == eInputStates.NotUsed)
                {
                    if (element.Input3A.Mode == eFS_InputUsage.NormalCondition_High || element.Input3A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I3a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I3b == eInputStates.IsUsed && element.Input3B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I3b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I3b == eInputStates.NotUsed)
                {
                    if (element.Input3B.Mode == eFS_InputUsage.NormalCondition_High || element.Input3B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I3b = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I4a == eInputStates.IsUsed && element.Input4A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I4a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I4a == eInputStates.NotUsed)
                {
                    if (element.Input4A.Mode == eFS_InputUsage.NormalCondition_High || element.Input4A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I4a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I4b == eInputStates.IsUsed && element.Input4B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I4b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I4b == eInputStates.NotUsed)
                {
                    if (element.Input4B.Mode == eFS_InputUsage.NormalCondition_High || element.Input4B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I4b = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I5a == eInputStates.IsUsed && element.Input5A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I5a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I5a == eInputStates.NotUsed)
                {
                    if (element.Input5A.Mode == eFS_InputUsage.NormalCondition_High || element.Input5A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I5a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I5b == eInputStates.IsUsed && element.Input5B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I5b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I5b == eInputStates.NotUsed)
                {
                    if (element.Input5B.Mode == eFS_InputUsage.NormalCondition_High || element.Input5B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I5b = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I6a == eInputStates.IsUsed && element.Input6A.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I6a = eInputStates.NotUsed;
                }
                else if (_InputUsages.I6a == eInputStates.NotUsed)
                {
                    if (element.Input6A.Mode == eFS_InputUsage.NormalCondition_High || element.Input6A.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I6a = eInputStates.IsUsed;
                    }
                }

                if (_InputUsages.I6b == eInputStates.IsUsed && element.Input6B.Mode == eFS_InputUsage.NotUsed)
                {
                    _InputUsages.I6b = eInputStates.NotUsed;
                }
                else if (_InputUsages.I6b == eInputStates.NotUsed)
                {
                    if (element.Input6B.Mode == eFS_InputUsage.NormalCondition_High || element.Input6B.Mode == eFS_InputUsage.NormalCondition_Low)
                    {
                        _InputUsages.I6b = eInputStates.IsUsed;
                    }
                }

                // Pushing before publishing means subscribers of
                // Event_FastSwitchOffUsedInputs_Changed already find the elements adjusted.
                synchronizeInputUsagesToElements();
                OnEvent_FastSwitchOffUsedInputs_Changed(this, _InputUsages);
            }
        }

        #endregion

        #region Unit-Test

        /// <summary>
        /// NUnit fixture nested in the control, so the tests can call its private handlers and
        /// private delegate type directly. RequiresSTA runs the tests on a single-threaded
        /// apartment thread, which WPF needs to create a UserControl.
        /// </summary>
        [NUnit.Framework.TestFixture, NUnit.Framework.RequiresSTA()]
        private class TestFastSwitchOffControl
        {
            #region TestObjekte

            #region BasePortStub

            /// <summary>
            /// Port stub that supports only Id; every other member throws NotImplementedException,
            /// so a test that reaches one fails at once instead of working with an invented value.
            /// </summary>
            public class BasePortStub : iBasePort
            {
                public BasePortStub(string basePortId)
                {
                    Id = basePortId;
                }

                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseConnector[] Connectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Graphic.GridRect Bounds
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Graphic.GridSize Size
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.Enums.BasePortImages Images
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id { get; set; }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Visible
                {
                    get { throw new NotImplementedException(); }
                }
            }

            #endregion

            #region PassiveDeviceStub

            /// <summary>
            /// Passive device stub with settable Id, TableName and Index and a ProjectStubTemplate
            /// as its project; the other members throw NotImplementedException, except GetBase,
            /// which returns null.
            /// </summary>
            public class PassiveDeviceStub : iPassiveDevice
            {
                public PassiveDeviceStub(string id)
                {
                    // Fourteen port stubs are created, each named by the device id plus a suffix
                    // and owned by this device.
                    Ports = new List<iPassivePort>();
                    Id = id;
                    Project = new ProjectStubTemplate();
                    // TableName is the real passive-device table name, while Index stays 0 until a
                    // test assigns it; together they are the binding key the control passes to
                    // ByBinding.
                    TableName = Projects.Data.Passive.PassiveDevice.Table_Name;
                    Ports.Add(new PassivePortStub(id + "-AI1") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AEncoderCounter") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI1") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BEncoderCounter") { Owner = this });
                }

                public int DeviceNr
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public List<iPassivePort> Ports { get; private set; }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id { get; set; }

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Settable and typed as IProjectCore; the control casts it to iProject and throws
                /// when that cast fails.
                /// </summary>
                public Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName { get; set; }

                public int Index { get; set; }

                public bool ToDelete
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public virtual IBaseIdObject GetBase()
                {
                    return null;
                }

                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }
            }

            #endregion

            #region PassivePortStub

            /// <summary>
            /// Passive port stub whose GetBase returns a BasePortStub with the same id; Id, Owner,
            /// Enable and Name are settable, and most other members throw NotImplementedException.
            /// </summary>
            public class PassivePortStub : iPassivePort
            {
                public PassivePortStub(string id)
                {
                    Id = id;
                    _basePort = new BasePortStub(id);
                }

                public iId_Item Owner { get; set; }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public iPassiveText FindText(string id)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ActivePorts
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable { get; set; }

                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name { get; set; }

                public string NameExtension
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string Unit
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public double Factor
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string BaseObjectId { get { throw new NotImplementedException(); } }

                public string Id { get; set; }

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Index
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ToDelete
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Public field filled by the constructor and returned by GetBase.
                /// </summary>
                public iBasePort _basePort;
                public virtual IBaseIdObject GetBase()
                {
                    return _basePort;
                }

                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                public int BindIndex
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string BindTableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                
                public bool ChangeOnlyOwnStatus
                {
                    get{ throw new NotImplementedException(); }
                    set{ throw new NotImplementedException(); } 
                }
            }
            #endregion

            #region projectStub

            /// <summary>
            /// Project stub whose Get leads to the list-backed element query below; both Update
            /// overloads store the passed items in UpdatedItems, replacing earlier ones, and return
            /// a fresh UpdateResult.
            /// </summary>
            private class projectStub : ProjectStubTemplateEmpty
            {
                /// <summary>
                /// Holds the items of the latest Update call only; a single-item update is wrapped
                /// into a one-element array.
                /// </summary>
                public iDataItem[] UpdatedItems;
                public override Projects.Get.iProjectGet Get { get { return _Get; } }
                /// <summary>
                /// Created together with the stub, so the same query stub answers every Get call.
                /// </summary>
                private Projects.Get.iProjectGet _Get = new projectGetStub();

                public override IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    UpdatedItems = itemsToUpdate;
                    return new UpdateResult();
                }

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    UpdatedItems = new iDataItem[] { itemToUpdate };
                    return new UpdateResult();
                }
            }

            #endregion

            #region projectGetStub

            /// <summary>
            /// Query stub that hands out one projectGetDeviceInitFastSwitchOffElement instance for
            /// its whole lifetime, so items added to that instance's list stay visible to later
            /// queries.
            /// </summary>
            private class projectGetStub : Projects.Get.ProjectGetStubTemplateEmpty
            {
                private iProjectGetDeviceInitDataFastSwitchOffElement _dfsoe;

                public projectGetStub()
                {
                    _dfsoe = new projectGetDeviceInitFastSwitchOffElement();
                }
                public override iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get
                    {
                        return _dfsoe;
                    }
                }
            }

            #endregion

            #region projectGetDeviceInitFastSwitchOffElement

            private class projectGetDeviceInitFastSwitchOffElement : Projects.Get.ProjectGetDeviceInitDataFastSwitchOffElementStubTemplateEmpty
            {
                /// <summary>
                /// Public list that tests fill directly; both lookups below read it.
                /// </summary>
                public List<iFastSwitchOffElement> _FastSwitchOffElementsList;

                public projectGetDeviceInitFastSwitchOffElement() : base()
                {
                    _FastSwitchOffElementsList = new List<iFastSwitchOffElement>();
                }

                /// <summary>
                /// Returns a new list with every stored element whose BindIndex and BindTableName
                /// both match, in list order; with no match the list is empty, never null. Example:
                /// three elements bound to one table with index 12 all come back for that table and
                /// 12, and none for index 0.
                /// </summary>
                public override List<iFastSwitchOffElement> ByBinding(string bindTableName, int bindIndex)
                {
                    List<iFastSwitchOffElement> result = new List<iFastSwitchOffElement>();
                    foreach (iFastSwitchOffElement item in _FastSwitchOffElementsList)
                    {
                        if (item.BindIndex == bindIndex && item.BindTableName == bindTableName) result.Add(item);
                    }
                    return result;
                }

                /// <summary>
                /// Linear search returning the first element with the given Index, or null when
                /// none has it.
                /// </summary>
                public override iFastSwitchOffElement ByIndex(int index)
                {
                    foreach(iFastSwitchOffElement item in _FastSwitchOffElementsList)
                    {
                        if (item.Index == index) return item;
                    }

                    return null;
                }
            }

            #endregion
            #endregion

            #region Testmethoden

            #region Konstruktor
            /// <summary>
            /// Checks that the Id is kept, that an empty dataset gives an empty list, and that
            /// three stored elements bound to the device are loaded with the control subscribed to
            /// their HasChanges.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_FastSwitchOffControl()
            {
                PassiveDeviceStub passiveDevice = new PassiveDeviceStub("Cyvofen_Id_cut");
                // The project comes from the device stub, so the query list reached through it is
                // the one the control will read.
                iProject project = passiveDevice.Project as iProject;

                // Test: Liste mit 3 FastSwitchOff Elementen;
                List<iFastSwitchOffElement> dataItems = ((Projects.Get.ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)project.Get.DeviceInitDataFastSwitchOffElement)._FastSwitchOffElementsList;
                // Clearing first makes sure the first control sees no stored elements.
                dataItems.Clear();

                FastSwitchOffControl cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, passiveDevice, new DialogServiceStubTemplateEmpty());
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, cut.Id, "Übergebene Id wurde nicht übernommen");

                NUnit.Framework.Assert.AreEqual(0, cut.Elements.Count, "Da keine FastSwitchOff-Elemente im Dataset vorhanden sind muss die Liste leer sein");

                // Index 12 together with the device's TableName is the binding key; each stored
                // element copies both, so all three are bound to this device.
                passiveDevice.Index = 12;
                iFastSwitchOffElement storedElement1 = new FastSwitchOffElementStubTemplate();
                storedElement1.BindTableName = passiveDevice.TableName;
                storedElement1.BindIndex = passiveDevice.Index;
                storedElement1.Index = 1;
                iFastSwitchOffElement storedElement2 = new FastSwitchOffElementStubTemplate();
                storedElement2.BindTableName = passiveDevice.TableName;
                storedElement2.BindIndex = passiveDevice.Index;
                storedElement2.Index = 2;
                iFastSwitchOffElement storedElement3 = new FastSwitchOffElementStubTemplate();
                storedElement3.BindTableName = passiveDevice.TableName;
                storedElement3.BindIndex = passiveDevice.Index;
                storedElement3.Index = 3;
                dataItems.Add(storedElement1);
                dataItems.Add(storedElement2);
                dataItems.Add(storedElement3);

                // A second control over the same device now finds the three stored elements.
                cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, passiveDevice, new DialogServiceStubTemplateEmpty());
                NUnit.Framework.Assert.AreEqual(3, cut.Elements.Count, "Die im DataSet vorhandenen FastSwitchOff Elemente wurden nicht geladen und der Liste hinzugefügt");
                NUnit.Framework.Assert.IsTrue(cut.Elements.Any(elem => elem.DataContext == storedElement1), "FastSwitchOffElementStubTemplate nicht gefunden");
                NUnit.Framework.Assert.IsTrue(cut.Elements.Any(elem => elem.DataContext == storedElement2), "FastSwitchOffElementStubTemplate nicht gefunden");
                NUnit.Framework.Assert.IsTrue(cut.Elements.Any(elem => elem.DataContext == storedElement3), "FastSwitchOffElementStubTemplate nicht gefunden");

                // The method is wrapped in voidSenderDelegate only to pass it to each element's
                // registration check.
                NUnit.Framework.Assert.IsTrue(storedElement1.IsEventHasChangesHandlerRegistered(new voidSenderDelegate(cut.handler_FastSwitchOffElement_HasChanges)));
                NUnit.Framework.Assert.IsTrue(storedElement2.IsEventHasChangesHandlerRegistered(new voidSenderDelegate(cut.handler_FastSwitchOffElement_HasChanges)));
                NUnit.Framework.Assert.IsTrue(storedElement3.IsEventHasChangesHandlerRegistered(new voidSenderDelegate(cut.handler_FastSwitchOffElement_HasChanges)));
            }
            #endregion

            #region Elementliste

            /// <summary>
            /// Elements must exist even when nothing is stored for the device.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Elements()
            {
                FastSwitchOffControl cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub("Cyvofen_Id_cut"), new DialogServiceStubTemplateEmpty());

                NUnit.Framework.Assert.AreNotEqual(null, cut.Elements, "Liste darf nicht null sein");
            }
            #endregion

            #region Handler_NewElement

            /// <summary>
            /// Adds elements and follows how claimed inputs spread: the Id of new elements, the
            /// HasChanges event, the input flags, NotAvailable modes in later elements and the
            /// ViewPositions.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Handler_NewElement()
            {
                // Installs a message stub in Core.Message.Messages.Global before any element is
                // created, since the control reads texts from that global.
                Core.Message.Messages.Global = new Core.Message.MessagesStub("t3");
                string id = "Cyvofen_Id_cut";
                FastSwitchOffControl cut = new FastSwitchOffControl(id + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub(id), new DialogServiceStubTemplateEmpty());
                int originalListSize = cut.Elements.Count;

                cut.Event_HasChanges += new FastSwitchOffControl.EventHandler_FastSwitchOffControl_HasChanges(cut_Event_HasChangesNewElement);
                eventHasChangesTestNewElement = false;
                cut.Handler_NewElement(null, null);
                NUnit.Framework.Assert.AreEqual(originalListSize + 1, cut.Elements.Count, "Kein neues Element hinzugefügt");
                // The newest element's Id is the control Id plus the FastSwitchOffElement suffix.
                NUnit.Framework.Assert.AreEqual(id + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl + Id_Extensions.FastSwitchOffElement, ((iFastSwitchOffElement)cut.Elements[cut.Elements.Count - 1].DataContext).Id, "Neues FastSwitchOffElement hat eine falsche ID");
                NUnit.Framework.Assert.IsTrue(eventHasChangesTestNewElement, "Event wurde nicht ausgelöst");
                NUnit.Framework.Assert.IsTrue(((FastSwitchOffElement_VM)cut.Elements[cut.Elements.Count - 1].DataContext).IsEventHasChangesHandlerRegistered(new voidSenderDelegate(cut.handler_FastSwitchOffElement_HasChanges)));
                
                // A fresh element on an empty control starts with all twelve inputs NotUsed.
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input2A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input2B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input3A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input3B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input4A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input4B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6B.Mode, "Modus != notused");

                ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1A.InputHigh.Value = true;
                ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input3B.InputHigh.Value = true;
                ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6B.InputHigh.Value = true;
                // The flags are expected to follow element 0's high settings through
                // handler_FastSwitchOffElement_InputModeChanged.
                NUnit.Framework.Assert.AreEqual(eInputStates.IsUsed, cut.InputUsages.I1a, "Der Merker für den Eingang muss als benutzt gesetzt sein");
                NUnit.Framework.Assert.AreEqual(eInputStates.IsUsed, cut.InputUsages.I3b, "Der Merker für den Eingang muss als benutzt gesetzt sein");
                NUnit.Framework.Assert.AreEqual(eInputStates.IsUsed, cut.InputUsages.I6b, "Der Merker für den Eingang muss als benutzt gesetzt sein");
                // The next element is built while 1A, 3B and 6B are flagged, so
                // synchronizeInputUsagesToOneElement disables exactly those three and the asserts
                // find NotAvailable there and NotUsed everywhere else.
                cut.Handler_NewElement(null, null);
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input1A.Mode, "Modus != NotAvailable");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input1B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input2A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input2B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input3A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input3B.Mode, "Modus != NotAvailable");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input4A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input4B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input6A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input6B.Mode, "Modus != NotAvailable");
                ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.InputHigh.Value = true;
                // Claiming 5B on element 1 disables 5B in element 0, while element 0's own claims
                // stay NormalCondition_High.
                NUnit.Framework.Assert.AreEqual(eInputStates.IsUsed, cut.InputUsages.I5b, "Der Merker für den Eingang muss als benutzt gesetzt sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1A.Mode, "Modus != NormalCondition_High");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input2A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input2B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input3A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input3B.Mode, "Modus != NormalCondition_High");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input4A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input4B.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5B.Mode, "Modus != NotAvailable");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6B.Mode, "Modus != NormalCondition_High");

                // After a third add, ViewPosition must equal the list index for every element.
                cut.Handler_NewElement(null, null);
                for(int i = 0; i < cut.Elements.Count; i++)
                {
                    NUnit.Framework.Assert.AreEqual(i, ((iFastSwitchOffElement)cut.Elements[i].DataContext).ViewPosition, "ViewPosition entspricht nicht der Position in der Liste");
                }
            }

            /// <summary>
            /// Set by cut_Event_HasChangesNewElement; Test_handler_FastSwitchOffElement_HasChanges
            /// reuses the same flag.
            /// </summary>
            private bool eventHasChangesTestNewElement;
            private void cut_Event_HasChangesNewElement(object sender)
            {
                eventHasChangesTestNewElement = true;
            }

            #endregion

            #region Handler_DeleteElement

            /// <summary>
            /// Builds three elements with the middle one holding 5B, deletes it, and checks the
            /// event, the removal, the closed positions, the restored HasChanges subscriptions and
            /// the release of 5B in the remaining elements.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Handler_DeleteElement()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("test");
                FastSwitchOffControl cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub("Cyvofen_Id_cut"), new DialogServiceStubTemplateEmpty());

                cut.Handler_NewElement(null, null);
                cut.Handler_NewElement(null, null);
                ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.InputHigh.Value = true;
                ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.InputNotUsed.Value = false;
                cut.Handler_NewElement(null, null);
                // Elements 0 and 2 both have 5B unavailable: element 0 through the sync after the
                // claim, element 2 through synchronizeInputUsagesToOneElement when it was added.
                NUnit.Framework.Assert.IsFalse(((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5B.InputAvailable.Value, "Modus != NotAvailable");
                NUnit.Framework.Assert.IsFalse(((iFastSwitchOffElement)cut.Elements[2].DataContext).Input5B.InputAvailable.Value, "Modus != NotAvailable");
                for (int i = 0; i < cut.Elements.Count; i++)
                {
                    NUnit.Framework.Assert.AreEqual(i, ((iFastSwitchOffElement)cut.Elements[i].DataContext).ViewPosition, "ViewPosition entspricht nicht der Position in der Liste");
                }

                iFastSwitchOffElement elementToSearch = (iFastSwitchOffElement)cut.Elements[1].DataContext;
                cut.Event_HasChanges += new FastSwitchOffControl.EventHandler_FastSwitchOffControl_HasChanges(cut_Event_HasChangesDeleteElement);
                eventHasChangesTestDeleteElement = false;
                // The handler is called directly with the element as sender, the form in which an
                // element's delete event arrives.
                cut.handler_DeleteElement((iFastSwitchOffElement)cut.Elements[1].DataContext);
                NUnit.Framework.Assert.IsTrue(eventHasChangesTestDeleteElement, "Event wurde nicht ausgelöst");
                NUnit.Framework.Assert.AreEqual(null, cut.Elements.FirstOrDefault(fso => fso.DataContext == elementToSearch));
                NUnit.Framework.Assert.AreEqual(2, cut.Elements.Count(), "Element wurde nicht gelöscht");
                for (int i = 0; i < cut.Elements.Count; i++)
                {
                    NUnit.Framework.Assert.AreEqual(i, ((iFastSwitchOffElement)cut.Elements[i].DataContext).ViewPosition, "ViewPosition wurde durch Handler_DeleteElement nicht angepasst");
                }
                foreach (FastSwitchOffElement item in cut.Elements)
                {
                    // The delete handler unhooks and re-hooks HasChanges; this confirms each
                    // remaining element is hooked again.
                    NUnit.Framework.Assert.IsTrue(((iFastSwitchOffElement)item.DataContext).IsEventHasChangesHandlerRegistered(new voidSenderDelegate(cut.handler_FastSwitchOffElement_HasChanges)));
                }
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5B.Mode, "Modus != NotUsed");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.Mode, "Modus != NotUsed");
                NUnit.Framework.Assert.IsTrue(((iFastSwitchOffElement)cut.Elements[0].DataContext).Input5B.InputAvailable.Value, "Modus != NotAvailable");
                NUnit.Framework.Assert.IsTrue(((iFastSwitchOffElement)cut.Elements[1].DataContext).Input5B.InputAvailable.Value, "Modus != NotAvailable");
                // The deleted element held 5B in NormalCondition_High, so the flag is released and
                // both remaining elements get 5B back as available and NotUsed.
                NUnit.Framework.Assert.AreEqual(eInputStates.NotUsed, cut.InputUsages.I5b, "Der Merker für den Eingang muss wieder gelöscht werden");

                elementToSearch = (iFastSwitchOffElement)cut.Elements[1].DataContext;
                ((iFastSwitchOffElement)cut.Elements[1].DataContext).DeleteCommand.Execute(null);
                // Going through the element's DeleteCommand instead of the handler is expected to
                // reach handler_DeleteElement as well and remove the view.
                NUnit.Framework.Assert.AreEqual(null, cut.Elements.FirstOrDefault(fso => fso.DataContext == elementToSearch));
            }

            private bool eventHasChangesTestDeleteElement;
            private void cut_Event_HasChangesDeleteElement(object sender)
            {
                eventHasChangesTestDeleteElement = true;
            }
            #endregion

            #region EventHandler von Element

            /// <summary>
            /// Calling the forwarding handler directly must raise the control's HasChanges.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_handler_FastSwitchOffElement_HasChanges()
            {
                string id = "Cyvofen_Id_cut";
                FastSwitchOffControl cut = new FastSwitchOffControl(id + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub(id), new DialogServiceStubTemplateEmpty());
                cut.Event_HasChanges += new FastSwitchOffControl.EventHandler_FastSwitchOffControl_HasChanges(cut_Event_HasChangesNewElement);

                eventHasChangesTestNewElement = false;
                cut.handler_FastSwitchOffElement_HasChanges(this);
                NUnit.Framework.Assert.IsTrue(eventHasChangesTestNewElement, "Event nicht ausgelöst");
            }

            #endregion

            #region Handler_FastSwitchOffElement_InputModeChanged
            /// <summary>
            /// Claims and releases 1A from element 0 and 6B from element 1, checking the other
            /// element's mode, the flag and the table carried by
            /// Event_FastSwitchOffUsedInputs_Changed.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Handler_FastSwitchOffInputElement_ModeChanged()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("t");
                FastSwitchOffControl cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub("Cyvofen_Id_cut"), new DialogServiceStubTemplateEmpty());
                cut.Event_FastSwitchOffUsedInputs_Changed += new FastSwitchOffControl.EventHandler_FastSwitchOffUsedInputs_Changed(cut_Event_FastSwitchOffUsedInputs_Changed);
                cut.Handler_NewElement(null, null);
                cut.Handler_NewElement(null, null);

                eventTest = false;
                iFastSwitchOffElement element = cut.Elements[0].DataContext as iFastSwitchOffElement;
                // Choosing low on element 0's 1A claims that input.
                element.Input1A.InputLow.Value = true;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input1A.Mode, "Modus != NotAvailable");
                NUnit.Framework.Assert.AreEqual(eInputStates.IsUsed, cut.InputUsages.I1a, "Merker für Nutzung nicht gesetzt");
                NUnit.Framework.Assert.IsTrue(eventTest, "Event mit der aktuellen Eingangsnutzung ist nicht erfolgt");

                eventTest = false;
                ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input1A.InputNotUsed.Value = true;
                // After element 0 sets 1A to not used, the flag is released and element 1's 1A is
                // NotUsed again.
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input1A.Mode, "Modus != notused");
                NUnit.Framework.Assert.AreEqual(eInputStates.NotUsed, cut.InputUsages.I1a, "Merker für Nutzung nicht gesetzt");
                NUnit.Framework.Assert.IsTrue(eventTest, "Event mit der aktuellen Eingangsnutzung ist nicht erfolgt");

                ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input6B.InputHigh.Value = true;
                // The same holds in the other direction: element 1 claims 6B, so element 0's 6B
                // turns NotAvailable, and releasing it restores NotUsed.
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotAvailable, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6B.Mode, "Modus != NotAvailable");
                ((iFastSwitchOffElement)cut.Elements[1].DataContext).Input6B.InputNotUsed.Value = true;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, ((iFastSwitchOffElement)cut.Elements[0].DataContext).Input6B.Mode, "Modus != notused");

            }

            private bool eventTest;
            /// <summary>
            /// Rebuilds from the elements which inputs count as used and sets eventTest only if all
            /// twelve flags equal the table carried by the event. An input counts as used here when
            /// at least one element shows it as anything but NotUsed, unavailable included.
            /// </summary>
            private void cut_Event_FastSwitchOffUsedInputs_Changed(object sender, InputUsage inputUsage)
            {
                // Starts with every flag NotUsed, like the control's constructor.
                InputUsage usedInputs = new InputUsage()
                {
                    I1a = eInputStates.NotUsed,
                    I1b = eInputStates.NotUsed,
                    I2a = eInputStates.NotUsed,
                    I2b = eInputStates.NotUsed,
                    I3a = eInputStates.NotUsed,
                    I3b = eInputStates.NotUsed,
                    I4a = eInputStates.NotUsed,
                    I4b = eInputStates.NotUsed,
                    I5a = eInputStates.NotUsed,
                    I5b = eInputStates.NotUsed,
                    I6a = eInputStates.NotUsed,
                    I6b = eInputStates.NotUsed,
                };
                // The sender is cast to FastSwitchOffControl, which holds because both raisers
                // pass this control.
                foreach (FastSwitchOffElement item in ((FastSwitchOffControl)sender).Elements)
                {
                    iFastSwitchOffElement element = item.DataContext as iFastSwitchOffElement;
                    if(element.Input1A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I1a = eInputStates.IsUsed;
                    }                 
                    if (element.Input2A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I2a = eInputStates.IsUsed;
                    }
                    if (element.Input3A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I3a = eInputStates.IsUsed;
                    }
                    if (element.Input4A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I4a = eInputStates.IsUsed;
                    }
                    if (element.Input5A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I5a = eInputStates.IsUsed;
                    }
                    if (element.Input6A.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I6a = eInputStates.IsUsed;
                    }
                    if (element.Input1B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I1b = eInputStates.IsUsed;
                    }
                    if (element.Input2B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I2b = eInputStates.IsUsed;
                    }
                    if (element.Input3B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I3b = eInputStates.IsUsed;
                    }
                    if (element.Input4B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I4b = eInputStates.IsUsed;
                    }
                    if (element.Input5B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I5b = eInputStates.IsUsed;
                    }
                    if (element.Input6B.Mode != eFS_InputUsage.NotUsed)
                    {
                        usedInputs.I6b = eInputStates.IsUsed;
                    }
                }
                // All twelve flags are compared; one difference leaves eventTest false, and the
                // test then fails on that.
                if (usedInputs.I1a == inputUsage.I1a &&
                   usedInputs.I1b == inputUsage.I1b &&
                   usedInputs.I2a == inputUsage.I2a &&
                   usedInputs.I2b == inputUsage.I2b &&
                   usedInputs.I3a == inputUsage.I3a &&
                   usedInputs.I3b == inputUsage.I3b &&
                   usedInputs.I4a == inputUsage.I4a &&
                   usedInputs.I4b == inputUsage.I4b &&
                   usedInputs.I5a == inputUsage.I5a &&
                   usedInputs.I5b == inputUsage.I5b &&
                   usedInputs.I6a == inputUsage.I6a &&
                   usedInputs.I6b == inputUsage.I6b
                )
                {
                    eventTest = true;
                }
            }
            #endregion

            #region ChangeInputUsages
            /// <summary>
            /// Checks ChangeInputUsages three times on two elements: all flags IsUsed, then Ignore
            /// on the A inputs with NotUsed on the B inputs, then a mix of NotUsed, IsUsed and
            /// Ignore.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_ChangeInputUsages()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("t1");
                FastSwitchOffControl cut = new FastSwitchOffControl("Cyvofen_Id_cut" + Devices.InitData.UserInput.DeviceType0.DeviceType0_Config.Id_Extensions.FastSwitchOffControl, new PassiveDeviceStub("Cyvofen_Id_cut"), new DialogServiceStubTemplateEmpty());
                cut.Handler_NewElement(null, null);
                cut.Handler_NewElement(null, null);
                NUnit.Framework.Assert.AreEqual(2, cut.Elements.Count, "Fehler in NewElement");
                foreach (FastSwitchOffElement item in cut.Elements)
                {
                    iFastSwitchOffElement element = item.DataContext as iFastSwitchOffElement;
                    // Every input of both elements is set to not used, so later changes can only
                    // come from ChangeInputUsages.
                    element.Input1A.InputNotUsed.Value = true;
                    element.Input2A.InputNotUsed.Value = true;
                    element.Input3A.InputNotUsed.Value = true;
                    element.Input4A.InputNotUsed.Value = true;
                    element.Input5A.InputNotUsed.Value = true;
                    element.Input6A.InputNotUsed.Value = true;
                    element.Input1B.InputNotUsed.Value = true;
                    element.Input2B.InputNotUsed.Value = true;
                    element.Input3B.InputNotUsed.Value = true;
                    element.Input4B.InputNotUsed.Value = true;
                    element.Input5B.InputNotUsed.Value = true;
                    element.Input6B.InputNotUsed.Value = true;
                }

                // Alle Eingänge sollen als genutzt gesetzt werden
                InputUsage testInputUsages = new InputUsage()
                {
                    I1a = eInputStates.IsUsed,
                    I1b = eInputStates.IsUsed,
                    I2a = eInputStates.IsUsed,
                    I2b = eInputStates.IsUsed,
                    I3a = eInputStates.IsUsed,
                    I3b = eInputStates.IsUsed,
                    I4a = eInputStates.IsUsed,
                    I4b = eInputStates.IsUsed,
                    I5a = eInputStates.IsUsed,
                    I5b = eInputStates.IsUsed,
                    I6a = eInputStates.IsUsed,
                    I6b = eInputStates.IsUsed,
                };
                // All flags IsUsed while every mode is NotUsed, so every input of both elements
                // becomes unavailable.
                cut.ChangeInputUsages(testInputUsages);
                foreach (FastSwitchOffElement item in cut.Elements)
                {
                    iFastSwitchOffElement element = item.DataContext as iFastSwitchOffElement;
                    NUnit.Framework.Assert.IsFalse(element.Input1A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input1B.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input2A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input2B.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input3A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input3B.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input4A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input4B.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input5A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input5B.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input6A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.IsFalse(element.Input6B.InputAvailable.Value, "Modus != NotAvailable");
                }

                testInputUsages = new InputUsage()
                {
                    I1a = eInputStates.Ignore,
                    I1b = eInputStates.NotUsed,
                    I2a = eInputStates.Ignore,
                    I2b = eInputStates.NotUsed,
                    I3a = eInputStates.Ignore,
                    I3b = eInputStates.NotUsed,
                    I4a = eInputStates.Ignore,
                    I4b = eInputStates.NotUsed,
                    I5a = eInputStates.Ignore,
                    I5b = eInputStates.NotUsed,
                    I6a = eInputStates.Ignore,
                    I6b = eInputStates.NotUsed,
                };
                // Ignore keeps I1a to I6a at IsUsed, so the A inputs stay unavailable, while
                // NotUsed on the B inputs turns their NotAvailable modes back into available
                // NotUsed ones.
                cut.ChangeInputUsages(testInputUsages);
                foreach (FastSwitchOffElement item in cut.Elements)
                {
                    iFastSwitchOffElement element = item.DataContext as iFastSwitchOffElement;
                    NUnit.Framework.Assert.IsFalse(element.Input1A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input1B.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.IsFalse(element.Input2A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input2B.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.IsFalse(element.Input3A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input3B.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.IsFalse(element.Input4A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input4B.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.IsFalse(element.Input5A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input5B.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.IsFalse(element.Input6A.InputAvailable.Value, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input6B.Mode, "Modus != NotUsed");
                }

                testInputUsages = new InputUsage()
                {
                    I1a = eInputStates.NotUsed,
                    I1b = eInputStates.Ignore,
                    I2a = eInputStates.IsUsed,
                    I2b = eInputStates.Ignore,
                    I3a = eInputStates.NotUsed,
                    I3b = eInputStates.Ignore,
                    I4a = eInputStates.IsUsed,
                    I4b = eInputStates.Ignore,
                    I5a = eInputStates.NotUsed,
                    I5b = eInputStates.Ignore,
                    I6a = eInputStates.IsUsed,
                    I6b = eInputStates.Ignore,
                };
                // NotUsed re-enables 1A, 3A and 5A, IsUsed keeps 2A, 4A and 6A unavailable, and
                // Ignore leaves the B inputs, already NotUsed, as they are.
                cut.ChangeInputUsages(testInputUsages);
                foreach (FastSwitchOffElement item in cut.Elements)
                {
                    iFastSwitchOffElement element = item.DataContext as iFastSwitchOffElement;
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input1A.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input1B.Mode, "Modus nicht unverändert");
                    NUnit.Framework.Assert.IsFalse(element.Input2A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input2B.Mode, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input3A.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input3B.Mode, "Modus nicht unverändert");
                    NUnit.Framework.Assert.IsFalse(element.Input4A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input4B.Mode, "Modus nicht unverändert");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input5A.Mode, "Modus != NotUsed");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input5B.Mode, "Modus nicht unverändert");
                    NUnit.Framework.Assert.IsFalse(element.Input6A.InputAvailable.Value, "Modus != NotAvailable");
                    NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, element.Input6B.Mode, "Modus nicht unverändert");
                }
            }
            #endregion

            #endregion
        }

        #endregion
    }
}
