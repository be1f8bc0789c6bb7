/*
 * Groups six inputs and one encoder counter of a passive device into one configuration unit. The
 * constructor looks the members up in the device's project by the device's table name and index,
 * and creates new view models when any of them is missing. Afterwards the group keeps the input
 * modes in step with the counter's mode and gives the counter a check on whether a mode may take
 * inputs over. It also mirrors the input voltage between I1 and I2, and re-raises member change
 * and filter events as its own. A nested NUnit fixture tests construction with stored members and
 * with new ones, and the mode mapping, using stubs for project lookups, devices, ports and base
 * objects.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects;
using NUnit.Framework;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0
{
    /// <summary>
    /// Holds one fixed set of six inputs and an encoder counter for a group id. The members are
    /// chosen once in the constructor and no code in the class replaces them later, so every later
    /// call works on the same objects and subscriptions.
    /// </summary>
    internal class DeviceConfigGroup : IInputGroup
    {
        /// <summary>
        /// Project of the passive device, set inside the constructor's null check. Only the
        /// constructor reads it, to look up existing inputs and encoder counters.
        /// </summary>
        private iProject _Project;
        /// <summary>
        /// Group id passed to the constructor, never null or empty. The member ids are this id plus
        /// a suffix from Id_Extensions.
        /// </summary>
        private string _Id;

        /// <summary>
        /// Slot for input 1. After construction every input slot holds an object, because either
        /// all six come from the project or all six are created new.
        /// </summary>
        private iInput _I1;

        /// <summary>
        /// Raised whenever any of the six inputs or the encoder counter reports changes. The sender
        /// is always this group, not the member that changed.
        /// </summary>
        public event EventHandler_InputGroup_HasChanges Event_HasChanges;

        /// <summary>
        /// Shared target for the HasChanges events of all seven members. It drops the incoming
        /// sender and raises the group event with this, so subscribers learn that the group changed
        /// but not which member did.
        /// </summary>
        private void handler_InputGroup_HasChanges(object sender)
        {
            if (Event_HasChanges != null)
            {
                Event_HasChanges(this);
            }
        }

        /// <summary>
        /// Raised when an input's filter values change. Unlike Event_HasChanges, it passes on the
        /// input as sender together with its popup callback.
        /// </summary>
        public event EventHandler_InputGroup_FilterValueChanged Event_FilterValueChanged;

        /// <summary>
        /// Forwards the sender and callback unchanged. With no subscriber the call does nothing,
        /// and the callback is never invoked from here.
        /// </summary>
        private void handler_InputGroup_FilterValueChanged(object sender, Action<string, float> filterPopupCallback)
        {
            if (Event_FilterValueChanged != null)
            {
                Event_FilterValueChanged(sender, filterPopupCallback);
            }
        }

        /// <summary>
        /// Reports whether a handler with the same method is already subscribed to
        /// Event_HasChanges. Returns false when the event has no subscribers or when the candidate
        /// is null.
        /// </summary>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            if (Event_HasChanges != null && prospectiveHandler != null)
            {
                // Only the MethodInfo is compared, not the delegate's target, so a delegate for
                // the same method bound to another instance also counts as registered. PLINQ
                // spreads the scan over threads, and Any stops at the first match.
                return Event_HasChanges.GetInvocationList().AsParallel().Any(existingHandler => existingHandler.Method.Equals(prospectiveHandler.Method));
            }
            return false;
        }

        /// <summary>
        /// indexer to get access to single inputs, starting at 1 for I1
        /// </summary>
        public iInput this[int input]
        {
            // Accepts 1 to 6 only. 0, 7 or any other value yields null instead of throwing, so
            // callers must check the result.
            get
            {
                if (input > 6 || input < 1)
                {
                    return null;
                }
                else
                {
                    // Builds the property name from the number and reads it by reflection: input 3
                    // becomes "I3", whose getter returns _I3. This depends on the public instance
                    // properties I1 to I6 below; if they were renamed, GetProperty would return
                    // null and this line would throw.
                    return (iInput)this.GetType().GetProperty("I" + input, BindingFlags.Public | BindingFlags.Instance).GetValue(this, null);
                }
            }
        }

        /// <summary>
        /// Slots for inputs 2 to 6, filled together with _I1 in the constructor.
        /// </summary>
        private iInput _I2;
        private iInput _I3;
        private iInput _I4;
        private iInput _I5;
        private iInput _I6;
        /// <summary>
        /// Encoder counter of the group. Its mode decides which inputs are switched to encoder or
        /// counter use.
        /// </summary>
        private iEncoderCounter _EncoderCounter;

        /// <summary>
        /// Error source for the constructor's argument checks. It reads errStream even though that
        /// field is declared below; this works because static field initializers run before any
        /// instance field initializer.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 106);
        /// <summary>
        /// Embedded XML resource with the error texts. It is opened once for the type and handed to
        /// the ErrorConfig of each instance.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Id extensions for the inputs and the encoder counter
        /// </summary>
        public struct Id_Extensions
        {
            /// <summary>
            /// Each suffix is appended to the group id. For the group "Cyvofen_Id_cut+Inputs+A",
            /// input 1 must carry the id "Cyvofen_Id_cut+Inputs+A+I1".
            /// </summary>
            public static readonly string Input1 = "+I1";
            public static readonly string Input2 = "+I2";
            public static readonly string Input3 = "+I3";
            public static readonly string Input4 = "+I4";
            public static readonly string Input5 = "+I5";
            public static readonly string Input6 = "+I6";
            /// <summary>
            /// Suffix for the encoder counter id, matched the same way as the input suffixes.
            /// </summary>
            public static readonly string EncoderCounter = "+EncoderCounter";
        };

        /// <summary>
        /// Resolves the group's members from the project of passiveDevice, or creates them, then
        /// wires the events. The order matters: all members must exist before the counter handler
        /// runs and before any event is subscribed, because both steps dereference all seven.
        /// </summary>
        public DeviceConfigGroup(string id, iPassiveDevice passiveDevice, IDialogService dialogService)
        {
            // A null or empty id fails with error code 1. Ids made only of blanks pass.
            if (id == null || id == string.Empty)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }
            _Id = id;

            #region Get _Project from passiveDevice
            // A missing device fails with code 2. A device whose Project is null or not an
            // iProject fails with code 3. The assignment to _Project sits inside that condition,
            // so the check itself sets the field.
            if (passiveDevice == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }
            else if ((this._Project = passiveDevice.Project as iProject) == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            }
            #endregion

            #region gather input objects
            // Fetches the inputs bound to the device's table name and index. The list may hold
            // inputs of other groups, as the test stub's list does, so each entry is matched by
            // its full id below.
            var inps = _Project.Get.DeviceInitDataInput.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            // There is no break here: if two entries carry the same id, the later one wins.
            // Entries that match none of the six ids are ignored.
            foreach (iInput inp in inps)
            {
                if (inp.Id == id + Id_Extensions.Input1)
                {
                    _I1 = inp;
                }
                else if (inp.Id == id + Id_Extensions.Input2)
                {
                    _I2 = inp;
                }
                else if (inp.Id == id + Id_Extensions.Input3)
                {
                    _I3 = inp;
                }
                else if (inp.Id == id + Id_Extensions.Input4)
                {
                    _I4 = inp;
                }
                else if (inp.Id == id + Id_Extensions.Input5)
                {
                    _I5 = inp;
                }
                else if (inp.Id == id + Id_Extensions.Input6)
                {
                    _I6 = inp;
                }
            }

            // All or nothing: if even one input is missing, the ones found are dropped and six new
            // view models replace them. For example, a project that yields +I1 to +I5 but no +I6
            // still ends with six new objects.
            if (_I1 == null || _I2 == null || _I3 == null || _I4 == null || _I5 == null || _I6 == null)
            {
                // New inputs get the same composed ids the search looked for, built from the group
                // id and the suffixes, plus the device.
                _I1 = new InputConfig_VM(id + Id_Extensions.Input1, passiveDevice);
                _I2 = new InputConfig_VM(id + Id_Extensions.Input2, passiveDevice);
                _I3 = new InputConfig_VM(id + Id_Extensions.Input3, passiveDevice);
                _I4 = new InputConfig_VM(id + Id_Extensions.Input4, passiveDevice);
                _I5 = new InputConfig_VM(id + Id_Extensions.Input5, passiveDevice);
                _I6 = new InputConfig_VM(id + Id_Extensions.Input6, passiveDevice);
            }
            #endregion

            #region gather encodercounter objects
            // Same lookup as for the inputs, this time for encoder counters of the device's table
            // name and index.
            var ecs = _Project.Get.DeviceInitDataEncoderCounter.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            foreach (iEncoderCounter ec in ecs)
            {
                // Unlike the input loop, this one stops at the first entry with the matching id.
                if (ec.Id == id + Id_Extensions.EncoderCounter)
                {
                    _EncoderCounter = ec;
                    break;
                }
            }

            // Without a match a new encoder counter view model is built. It also receives the
            // dialog service, which the inputs do not.
            if (_EncoderCounter == null)
            {
                _EncoderCounter = new EncoderCounter_VM(id + Id_Extensions.EncoderCounter, passiveDevice, dialogService);
            }
            #endregion

            // The group subscribes to counter mode changes before anything else is wired, so every
            // later mode switch updates the input modes.
            _EncoderCounter.Event_ModeChanged += new EventHandler_iEncoderCounter_ModeChanged(handler_EncoderCounterModeChanged);
            // Applies the counter's present mode once, right away, passing CurrentMode as both old
            // and new mode. This way found or newly created inputs start in the modes that match
            // the counter.
            handler_EncoderCounterModeChanged(_EncoderCounter, _EncoderCounter.CurrentMode, _EncoderCounter.CurrentMode);
            // Gives the counter a check to consult before a mode change. The check answers whether
            // the inputs the new mode would take over may be disabled; see
            // encoderModeChangeDependency.
            _EncoderCounter.SetModeChangeDependency = new IsModeChangeAllowedDependency(encoderModeChangeDependency);

            // Each input's HasChanges and FilterValuesChanged events go to the shared forwarding
            // handlers, so the group re-raises them as its own.
            _I1.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I1.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            // Only I1 and I2 are linked for voltage: a change on either is copied to the other.
            // This keeps the pair that the A/B encoder modes use together at one voltage.
            _I1.Event_InputVoltageChanged += handler_I1_Event_InputVoltageChanged;
            _I2.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I2.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            _I2.Event_InputVoltageChanged += handler_I2_Event_InputVoltageChanged;
            _I3.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I3.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            _I4.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I4.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            _I5.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I5.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            _I6.Event_HasChanges += new EventHandler_iInput_HasChanges(handler_InputGroup_HasChanges);
            _I6.Event_FilterValuesChanged += new EventHandler_iInput_FilterValuesChanged(handler_InputGroup_FilterValueChanged);
            // The counter's HasChanges goes through the same handler, so Event_HasChanges fires
            // for changes in any of the seven members.
            _EncoderCounter.Event_HasChanges += new EventHandler_iEncoderCounter_HasChanges(handler_InputGroup_HasChanges);
        }

        #region Dependencies

        /// <summary>
        /// Answers whether the counter may switch to mode: true only if every input that mode takes
        /// over allows being disabled. The input sets match those in
        /// handler_EncoderCounterModeChanged, so a new mode has to be added to both methods.
        /// </summary>
        private bool encoderModeChangeDependency(eEC_Mode mode)
        {
            if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
            {
                return _I3.IsDisableAllowed();
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
            {
                // Encoder A/B uses I1 and I2. The && stops at the first input that refuses, so I2
                // is not asked if I1 says no.
                return _I1.IsDisableAllowed() && _I2.IsDisableAllowed();
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
            {
                return _I1.IsDisableAllowed() && _I2.IsDisableAllowed() && _I3.IsDisableAllowed();
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                // Switching the counter off takes no input over, so it is always allowed.
                return true;
            }
            else
            {
                // Any other mode value throws rather than returning a default answer.
                throw new NotImplementedException();
            }
        }

        #endregion

        #region event handling

        /// <summary>
        /// Copies a new voltage of I1 to I2.
        /// </summary>
        private void handler_I1_Event_InputVoltageChanged(eIN_Voltage voltage)

        {
            // Writes only when the values differ. If the write makes I2 raise its own voltage
            // event, handler_I2 finds I1 already equal and stops, so the two handlers don't call
            // each other endlessly.
            if (_I2.InputVoltage.Value != voltage) { _I2.InputVoltage.Value = voltage; }
        }

        /// <summary>
        /// Mirror of the I1 handler: a new voltage of I2 is copied to I1 under the same equality
        /// guard.
        /// </summary>
        private void handler_I2_Event_InputVoltageChanged(eIN_Voltage voltage)

        {
            if (_I1.InputVoltage.Value != voltage) { _I1.InputVoltage.Value = voltage; }
        }

        #endregion

        #region Id
        /// <summary>
        /// Group id as given to the constructor; every member id starts with it.
        /// </summary>
        public string Id
        {
            get
            {
                return _Id;
            }
        }
        #endregion

        #region iInputGroup member
        /// <summary>
        /// Read-only access to the members. The indexer above reaches I1 to I6 through these
        /// getters by name.
        /// </summary>
        public iInput I1 { get { return _I1; } }
        public iInput I2 { get { return _I2; } }
        public iInput I3 { get { return _I3; } }
        public iInput I4 { get { return _I4; } }
        public iInput I5 { get { return _I5; } }
        public iInput I6 { get { return _I6; } }
        public iEncoderCounter EncoderCounter { get { return _EncoderCounter; } }
        #endregion

        #region iEncoderCounter handling
        /// <summary>
        /// Sets the mode of all six inputs from the counter's new mode; oldMode and sender are not
        /// read. Inputs 4 to 6 are Normal in every handled mode. A mode outside the four listed
        /// leaves all input modes as they were.
        /// </summary>
        public void handler_EncoderCounterModeChanged(object sender, eEC_Mode oldMode, eEC_Mode mode)
        {
            // Counter on input 3: I3 becomes Counter, and all other inputs become Normal.
            if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3)
            {
                _I1.Mode = eIN_Mode.Normal;
                _I2.Mode = eIN_Mode.Normal;
                _I3.Mode = eIN_Mode.Counter;
                _I4.Mode = eIN_Mode.Normal;
                _I5.Mode = eIN_Mode.Normal;
                _I6.Mode = eIN_Mode.Normal;
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2)
            {
                // Encoder A/B: I1 and I2 become Encoder, and I3 to I6 become Normal.
                _I1.Mode = eIN_Mode.Encoder;
                _I2.Mode = eIN_Mode.Encoder;
                _I3.Mode = eIN_Mode.Normal;
                _I4.Mode = eIN_Mode.Normal;
                _I5.Mode = eIN_Mode.Normal;
                _I6.Mode = eIN_Mode.Normal;
            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3)
            {
                // AB0 mode on inputs 1 to 3: I1, I2 and I3 become Encoder, and I4 to I6 become
                // Normal.
                _I1.Mode = eIN_Mode.Encoder;
                _I2.Mode = eIN_Mode.Encoder;
                _I3.Mode = eIN_Mode.Encoder;
                _I4.Mode = eIN_Mode.Normal;
                _I5.Mode = eIN_Mode.Normal;
                _I6.Mode = eIN_Mode.Normal;

            }
            else if (mode == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive)
            {
                // Counter off: every input returns to Normal.
                _I1.Mode = eIN_Mode.Normal;
                _I2.Mode = eIN_Mode.Normal;
                _I3.Mode = eIN_Mode.Normal;
                _I4.Mode = eIN_Mode.Normal;
                _I5.Mode = eIN_Mode.Normal;
                _I6.Mode = eIN_Mode.Normal;
            }
        }
        #endregion

        #region test

        /// <summary>
        /// NUnit fixture nested in the class, so it can call private members such as
        /// handler_InputGroup_HasChanges. RequiresSTA is needed because the stubs create WPF
        /// ComboBoxItem objects, and WPF elements need a single-threaded apartment thread.
        /// </summary>
        [TestFixtureAttribute]
        [RequiresSTA]
        private class Test_InputGroup
        {
            /// <summary>
            /// Static switch read by both project lookup stubs. False makes them return the stored
            /// inputs and counters of groups A and B; true makes them return empty lists, so the
            /// constructor must create new view models.
            /// </summary>
            public static bool TEST_GetEmptyListOfInitDataInput = false;
            [TestAttribute]
            public void Test_Inputgroup()
            {
                // Device stub with ports. Its project stub answers lookups with the stored objects
                // of groups A and B.
                PassiveDeviceStub pD = new PassiveDeviceStub("Cyvofen_Id_cut", true);

                // Set explicitly because the flag is static and keeps whatever value an earlier
                // run left.
                TEST_GetEmptyListOfInitDataInput = false;

                // positive
                DeviceConfigGroup cut = new DeviceConfigGroup("Cyvofen_Id_cut+Inputs+A", pD, new DialogServiceStubTemplateEmpty());
                // The constructor must pick the group A objects out of a list that also holds
                // group B.
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A", cut.Id, "Übergebene Id wurde nicht übernommen");

                Assert.AreNotEqual(null, cut.I1, "I1 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I2, "I2 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I3, "I3 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I4, "I4 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I5, "I5 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I6, "I6 darf nicht null sein");
                Assert.AreNotEqual(null, cut.EncoderCounter, "EncoderCounter darf nicht null sein");

                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input1, cut.I1.Id, "Falscher Input zugeordnet");
                // The index proves that the stored stub object was taken rather than a new view
                // model: the stub gave I1 of group A index 1000000001.
                Assert.AreEqual(1000000001, cut.I1.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input2, cut.I2.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000002, cut.I2.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input3, cut.I3.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000003, cut.I3.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input4, cut.I4.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000004, cut.I4.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input5, cut.I5.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000005, cut.I5.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input6, cut.I6.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000006, cut.I6.Index, "Index entspricht nicht dem Input aus dem Stub");

                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.EncoderCounter, cut.EncoderCounter.Id, "Falscher EncoderCounter zugeordnet");
                Assert.AreEqual(2000000001, cut.EncoderCounter.Index, "Index entspricht nicht dem EncoderCounter aus dem Stub");


                // Same device and list, now for group B. The expected indexes are 1000000007 to
                // 1000000012 for the inputs and 2000000002 for the counter, which shows the id
                // filter picks the second half of the list.
                cut = new DeviceConfigGroup("Cyvofen_Id_cut+Inputs+B", pD, new DialogServiceStubTemplateEmpty());
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B", cut.Id, "Übergebene Id wurde nicht übernommen");

                Assert.AreNotEqual(null, cut.I1, "I1 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I2, "I2 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I3, "I3 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I4, "I4 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I5, "I5 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I6, "I6 darf nicht null sein");
                Assert.AreNotEqual(null, cut.EncoderCounter, "EncoderCounter darf nicht null sein");

                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input1, cut.I1.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000007, cut.I1.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input2, cut.I2.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000008, cut.I2.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input3, cut.I3.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000009, cut.I3.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input4, cut.I4.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000010, cut.I4.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input5, cut.I5.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000011, cut.I5.Index, "Index entspricht nicht dem Input aus dem Stub");
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input6, cut.I6.Id, "Falscher Input zugeordnet");
                Assert.AreEqual(1000000012, cut.I6.Index, "Index entspricht nicht dem Input aus dem Stub");

                Assert.AreEqual("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.EncoderCounter, cut.EncoderCounter.Id, "Falscher EncoderCounter zugeordnet");
                Assert.AreEqual(2000000002, cut.EncoderCounter.Index, "Index entspricht nicht dem EncoderCounter aus dem Stub");


                // From here on the lookup stubs return empty lists, so every member must be
                // created new.
                TEST_GetEmptyListOfInitDataInput = true;

                // Device stub built in InitValues1 mode. Its base object carries init values keyed
                // by the composed port ids.
                pD = new PassiveDeviceStub("Cyvofen_Id_cut", eTestMode.InitValues1);
                // Gives the device a fresh ProjectStub. Its lookup stubs read the flag on each
                // call, so they now return empty lists.
                pD.Project = new ProjectStub();

                // Installs a message stub as the global message sink before the view models are
                // built.
                Messages.Global = new MessagesStub("m1");

                cut = new DeviceConfigGroup("Cyvofen_Id_cut+Inputs+A", pD, new DialogServiceStubTemplateEmpty());
                Assert.AreEqual("Cyvofen_Id_cut+Inputs+A", cut.Id, "Übergebene Id wurde nicht übernommen");

                Assert.AreNotEqual(null, cut.I1, "I1 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I2, "I2 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I3, "I3 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I4, "I4 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I5, "I5 darf nicht null sein");
                Assert.AreNotEqual(null, cut.I6, "I6 darf nicht null sein");
                Assert.AreNotEqual(null, cut.EncoderCounter, "EncoderCounter darf nicht null sein");
                // Newly created view models carry index 0, which tells them apart from the stub
                // objects with their large indexes.
                Assert.AreEqual(0, cut.I1.Index, "I1 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.I2.Index, "I2 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.I3.Index, "I3 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.I4.Index, "I4 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.I5.Index, "I5 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.I6.Index, "I6 hat als neu erstelltes Objekt Index = 0");
                Assert.AreEqual(0, cut.EncoderCounter.Index, "EncoderCounter hat als neu erstelltes Objekt Index = 0");

                // Subscribes a local handler, then fires the group handler directly; eventTest
                // shows whether the group event was raised.
                cut.Event_HasChanges += new EventHandler_InputGroup_HasChanges(cut_Event_HasChanges);
                eventTest = false;
                // The test passes itself as sender, but the group handler replaces it with the
                // group.
                cut.handler_InputGroup_HasChanges(this);
                Assert.IsTrue(eventTest, "Event nicht ausgelöst");


                // Wraps the group's private handler in a delegate through voidSenderDelegate, so
                // it can be handed to the view models' registration checks.
                voidSenderDelegate Delegate_InputGroup_HasChanges = new voidSenderDelegate(cut.handler_InputGroup_HasChanges);
                // Each created view model is asked whether the group's handler method is
                // subscribed to its HasChanges event. The casts hold because the empty lookups
                // forced new InputConfig_VM and EncoderCounter_VM objects.
                Assert.IsTrue(((InputConfig_VM)cut.I1).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((InputConfig_VM)cut.I2).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((InputConfig_VM)cut.I3).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((InputConfig_VM)cut.I4).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((InputConfig_VM)cut.I5).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((InputConfig_VM)cut.I6).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
                Assert.IsTrue(((EncoderCounter_VM)cut.EncoderCounter).IsEventHasChangesHandlerRegistered(Delegate_InputGroup_HasChanges));
            }

            /// <summary>
            /// Records that the group's event reached this test.
            /// </summary>
            private void cut_Event_HasChanges(object sender)
            {
                eventTest = true;
            }

            /// <summary>
            /// Set by cut_Event_HasChanges and cleared just before the event check.
            /// </summary>
            private bool eventTest;

            /// <summary>
            /// Checks the input modes the group sets for each counter mode, driving the change
            /// through the counter's selected item.
            /// </summary>
            [TestAttribute]
            public void Test_handler_EncoderCounterModeChanged()
            {
                Messages.Global = new MessagesStub("m1");
                // The device stub comes with a project whose lookups, while the flag is false,
                // yield the EncoderCounterStub of group A.
                DeviceConfigGroup cut = new DeviceConfigGroup("Cyvofen_Id_cut+Inputs+A", new PassiveDeviceStub("Cyvofen_Id_cut", true), new DialogServiceStubTemplateEmpty());

                System.Windows.Controls.ComboBoxItem CBI_Off = null;
                System.Windows.Controls.ComboBoxItem CBI_Position = null;
                System.Windows.Controls.ComboBoxItem CBI_Speed = null;
                System.Windows.Controls.ComboBoxItem CBI_Separate = null;
                // Finds the combo box item of each counter mode by its Tag, which the stub sets to
                // the enum member name.
                foreach (System.Windows.Controls.ComboBoxItem cbi in cut.EncoderCounter.AllModes)
                {
                    if ((string)cbi.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    {
                        CBI_Off = cbi;
                    }
                    else if ((string)cbi.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                    {
                        // CBI_Speed holds the CounterInput3 item, CBI_Position the
                        // EncoderAB_In1_In2 item, CBI_Separate the AB0 item and CBI_Off the
                        // NotActive item.
                        CBI_Speed = cbi;
                    }
                    else if ((string)cbi.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                    {
                        CBI_Position = cbi;
                    }
                    else if ((string)cbi.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                    {
                        CBI_Separate = cbi;
                    }
                }

                // Selecting an item is what switches the counter mode. In the stub, the
                // PropertyChanged subscription raises the mode change, which runs
                // handler_EncoderCounterModeChanged before the asserts.
                cut.EncoderCounter.SelectedMode.Value = CBI_Speed;
                Assert.AreEqual(eIN_Mode.Normal, cut.I1.Mode, "I1 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I2.Mode, "I2 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Counter, cut.I3.Mode, "I3 Modus muss = Counter sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I4.Mode, "I4 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I5.Mode, "I5 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I6.Mode, "I6 Modus muss = Normal sein");

                // Switches to encoder A/B; I3 must fall back from Counter to Normal.
                cut.EncoderCounter.SelectedMode.Value = CBI_Position;
                Assert.AreEqual(eIN_Mode.Encoder, cut.I1.Mode, "I1 Modus muss = Encoder sein");
                Assert.AreEqual(eIN_Mode.Encoder, cut.I2.Mode, "I2 Modus muss = Encoder sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I3.Mode, "I3 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I4.Mode, "I4 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I5.Mode, "I5 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I6.Mode, "I6 Modus muss = Normal sein");

                // AB0 mode, assigned directly even though the stub collapses its item in the list.
                cut.EncoderCounter.SelectedMode.Value = CBI_Separate;
                Assert.AreEqual(eIN_Mode.Encoder, cut.I1.Mode, "I1 Modus muss = Encoder sein");
                Assert.AreEqual(eIN_Mode.Encoder, cut.I2.Mode, "I2 Modus muss = Encoder sein");
                Assert.AreEqual(eIN_Mode.Encoder, cut.I3.Mode, "I3 Modus muss = Encoder sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I4.Mode, "I4 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I5.Mode, "I5 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I6.Mode, "I6 Modus muss = Normal sein");

                // Turns the counter off last, which must return every input to Normal.
                cut.EncoderCounter.SelectedMode.Value = CBI_Off;
                Assert.AreEqual(eIN_Mode.Normal, cut.I1.Mode, "I1 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I2.Mode, "I2 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I3.Mode, "I3 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I4.Mode, "I4 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I5.Mode, "I5 Modus muss = Normal sein");
                Assert.AreEqual(eIN_Mode.Normal, cut.I6.Mode, "I6 Modus muss = Normal sein");
            }
            #region stubs

            /// <summary>
            /// Base port carrying only an id. It serves as the base of each port stub and is
            /// registered in the provider stub so Find can resolve it.
            /// </summary>
            private class BasePortStub : BasePortStubTemplate
            {
                public BasePortStub(string id)
                {
                    this.Id = id;
                }
            }

            /// <summary>
            /// Encoder counter stub whose modes are WPF combo box items, one per eEC_Mode name,
            /// with the NotActive item selected at start.
            /// </summary>
            private class EncoderCounterStub : EncoderCounterStubTemplate
            {
                public EncoderCounterStub()
                    : base()
                {
                    var testItem = new Projects.Data.Items.DataItemElement("test", eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive);

                    // One item per enum member, in the order Enum.GetNames returns them. The Tag
                    // carries the member name that CurrentMode parses back.
                    _AllModes = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.ComboBoxItem>();
                    foreach (string name in Enum.GetNames(typeof(eEC_Mode)))
                    {
                        System.Windows.Controls.ComboBoxItem cbi = new System.Windows.Controls.ComboBoxItem();
                        cbi.Tag = name;
                        cbi.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                        AllModes.Add(cbi);
                        if (name == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive.ToString())
                        {
                            // The initial value is set before PropertyChanged is subscribed, so
                            // building the stub raises no mode change event.
                            _SelectedMode = new TwoWayBindingValue<System.Windows.Controls.ComboBoxItem>();
                            _SelectedMode.Value = cbi;
                            _SelectedMode.PropertyChanged += _Mode_PropertyChanged;
                        }
                        else if (name == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3.ToString())
                        {
                            // The AB0 item is hidden from a list view but stays in AllModes, so
                            // code that searches by Tag still finds it.
                            cbi.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }

                    // Starting index and table name. The project stubs then set Index to
                    // 2000000001 or 2000000002; the table name stays.
                    Index = 1;
                    TableName = "TableNameOfEncoderCounter";
                }

                private TwoWayBindingValue<System.Windows.Controls.ComboBoxItem> _SelectedMode;
                public override TwoWayBindingValue<System.Windows.Controls.ComboBoxItem> SelectedMode
                {
                    get
                    {
                        return _SelectedMode;
                    }
                }
                private System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.ComboBoxItem> _AllModes;
                public override System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.ComboBoxItem> AllModes
                {
                    get
                    {
                        return _AllModes;
                    }
                }

                /// <summary>
                /// Derived from the selected item: its Tag is parsed back into an eEC_Mode.
                /// </summary>
                public override eEC_Mode CurrentMode
                {
                    get
                    {
                        eEC_Mode mode = eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive;
                        Enum.TryParse((string)_SelectedMode.Value.Tag, out mode);
                        return mode;
                    }
                }

                /// <summary>
                /// Any property change of the selection raises the mode change with NotActive as
                /// the old mode, whatever the previous selection was, and hands over the newly
                /// selected item.
                /// </summary>
                private void _Mode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    OnEvent_ModeChanged(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, _SelectedMode.Value);
                }
            }

            /// <summary>
            /// Input stub with only an id and an index. The large indexes let the test tell stored
            /// inputs from new ones.
            /// </summary>
            private class InputStub : InputStubTemplate
            {
                public InputStub(string id, int index)
                {
                    this.Id = id;
                    this.Index = index;
                }
            }

            /// <summary>
            /// Base device stub whose InitValues array is copied from Test_InitValues on each read.
            /// </summary>
            private class bDevStub : BaseDeviceStubTemplateEmpty
            {
                public System.Collections.Generic.List<iBaseInitValue> Test_InitValues;

                public override iBaseInitValue[] InitValues
                {
                    get
                    {
                        return Test_InitValues.ToArray();
                    }
                }
            }

            /// <summary>
            /// Chooses which init values the device stub's second constructor creates;
            /// InitValueNotFound creates none.
            /// </summary>
            private enum eTestMode
            {
                InitValueNotFound,
                InitValues1,
                InitValues2,
            }

            // Value sets of the init values the stub device offers; the numbers are those that
            // ProjectGetPassiveDeviceStubTemplate gives the same init values.
            private enum eIN_ExternTest { Off = 0, C3T_Inverted = 3 }
            private enum eEC_LinResolution { Rate50mm = 2, Rate150m = 9 }
            private enum eEC_RotResolution { Rate1 = 12, Rate64 = 20 }
            private enum eEC_LinSpeedCalcBase { s1 = 3 }
            private enum eEC_RotSpeedCalcBase { min1 = 5 }

            /// <summary>
            /// Passive device stub with two setups: ports with owners only, or ports that resolve
            /// through a base object provider plus a base object holding init values.
            /// </summary>
            private class PassiveDeviceStub : PassiveDeviceStubTemplate, iPassiveDevice
            {
                /// <summary>
                /// Defaults of row 1 and a placeholder table name, used when a constructor doesn't
                /// set them. The lookup stubs ignore both values.
                /// </summary>
                private int _Index = 1;

                private string _TableName = "TableNameOfPassiveDevice";

                /// <summary>
                /// Empty port list by default; the first constructor leaves it empty when
                /// portsPresent is false.
                /// </summary>
                private System.Collections.Generic.List<iPassivePort> _Ports = new System.Collections.Generic.List<iPassivePort>();
                /// <summary>
                /// Sets the project stub first. If portsPresent, it then sets the passive device
                /// table name and adds 20 ports: six inputs and four encoder counter ports for each
                /// of the sides A and B.
                /// </summary>
                public PassiveDeviceStub(string id, bool portsPresent)
                {
                    this.Id = id;
                    this.Project = new ProjectStub();
                    if (portsPresent == true)
                    {
                        this.TableName = Projects.Data.Passive.PassiveDevice.Table_Name;
                        this._Ports = new System.Collections.Generic.List<iPassivePort>();
                        // Every port points back to this device through Owner. The suffixes
                        // combine the side letter with the input or counter name, as in "-AI1".
                        this.Ports.Add(new PassivePortStub(id + "-AI1") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AI2") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AI3") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AI4") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AI5") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AI6") { Owner = this });

                        this.Ports.Add(new PassivePortStub(id + "-AEncoderCounter") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterPosZero") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterSpeed") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterDir") { Owner = this });

                        this.Ports.Add(new PassivePortStub(id + "-BI1") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BI2") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BI3") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BI4") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BI5") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BI6") { Owner = this });

                        this.Ports.Add(new PassivePortStub(id + "-BEncoderCounter") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterPosZero") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterSpeed") { Owner = this });
                        this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterDir") { Owner = this });
                    }
                }

                /// <summary>
                /// Builds 20 ports that share one project stub with a base object provider, and
                /// registers a BasePortStub with the same id for each port so Find resolves it. It
                /// then fills the base device's init values according to mode.
                /// </summary>
                public PassiveDeviceStub(string id, eTestMode mode)
                {
                    this.Id = id;
                    var proj = new ProjectStub();
                    var baseProv = new baseObjectProviderStub();
                    proj.BaseObjectProvider = baseProv;

                    this._Ports = new System.Collections.Generic.List<iPassivePort>();

                    // Each port gets the shared project proj, and the matching base port goes into
                    // the provider list.
                    iPassivePort I1 = new PassivePortStub(id + "-AI1") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI1"));
                    this.Ports.Add(I1);
                    var I2 = new PassivePortStub(id + "-AI2") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI2"));
                    this.Ports.Add(I2);
                    var I3 = new PassivePortStub(id + "-AI3") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI3"));
                    this.Ports.Add(I3);
                    var I4 = new PassivePortStub(id + "-AI4") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI4"));
                    this.Ports.Add(I4);
                    var I5 = new PassivePortStub(id + "-AI5") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI5"));
                    this.Ports.Add(I5);
                    var I6 = new PassivePortStub(id + "-AI6") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AI6"));
                    this.Ports.Add(I6);

                    var EC = new PassivePortStub(id + "-AEncoderCounter") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AEncoderCounter"));
                    this.Ports.Add(EC);
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AEncoderCounterPosZero"));
                    this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterPosZero") { Project = proj });
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AEncoderCounterSpeed"));
                    this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterSpeed") { Project = proj });
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-AEncoderCounterDir"));
                    this.Ports.Add(new PassivePortStub(id + "-AEncoderCounterDir") { Project = proj });

                    iPassivePort I1_b = new PassivePortStub(id + "-BI1") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI1"));
                    this.Ports.Add(I1_b);
                    var I2_b = new PassivePortStub(id + "-BI2") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI2"));
                    this.Ports.Add(I2_b);
                    var I3_b = new PassivePortStub(id + "-BI3") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI3"));
                    this.Ports.Add(I3_b);
                    var I4_b = new PassivePortStub(id + "-BI4") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI4"));
                    this.Ports.Add(I4_b);
                    var I5_b = new PassivePortStub(id + "-BI5") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI5"));
                    this.Ports.Add(I5_b);
                    var I6_b = new PassivePortStub(id + "-BI6") { Project = proj };
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BI6"));
                    this.Ports.Add(I6_b);

                    // Side B adds each port before its base object, while side A does it the other
                    // way round. Find looks up by id, so the order makes no difference.
                    var EC_b = new PassivePortStub(id + "-BEncoderCounter") { Project = proj };
                    this.Ports.Add(EC_b);
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BEncoderCounter"));
                    this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterPosZero") { Project = proj });
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BEncoderCounterPosZero"));
                    this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterSpeed") { Project = proj });
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BEncoderCounterSpeed"));
                    this.Ports.Add(new PassivePortStub(id + "-BEncoderCounterDir") { Project = proj });
                    baseProv.Test_AllBaseObjects.Add(new BasePortStub(id + "-BEncoderCounterDir"));



                    // The device's own project is a new ProjectStub, separate from proj; the ports
                    // keep proj.
                    this.Project = new ProjectStub();
                    bDevStub _BaseObject_v = new bDevStub();
                    _BaseObject_v.Test_InitValues = new System.Collections.Generic.List<iBaseInitValue>();
                    // The base object is exposed through the template's _BaseObject field; its
                    // InitValues read from the list filled below.
                    this._BaseObject = _BaseObject_v;

                    // Init values are keyed by device id plus port suffix plus the InputConfig_VM
                    // suffix. "Cyvofen_Id_cut" with "-AI1" and the Mode suffix gives one such key.
                    System.Collections.Generic.List<string> ioList = new System.Collections.Generic.List<string>() { "-AI1", "-AI2", "-AI3", "-AI4", "-AI5", "-AI6", "-BI1", "-BI2", "-BI3", "-BI4", "-BI5", "-BI6" };

                    // For each of the 12 input suffixes, InitValues1 and InitValues2 add six init
                    // values, 72 entries in all. InitValueNotFound and any other mode add none.
                    foreach (string io in ioList)
                    {
                        switch (mode)
                        {
                            case eTestMode.InitValues1:
                                // InitValues1 set: Normal mode, 24 V digital input, on filter 10
                                // within 2 to 250, off filter 20 within 5 to 200, external test
                                // off, rising edge.
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.Mode, Default = (int)eIN_Mode.Normal });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.InputVoltage, Default = (int)eIN_Voltage.Digital_24V });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.OnFilter, Default = (int)10, MinValue = 2, MaxValue = 250 });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.OffFilter, Default = (int)20, MinValue = 5, MaxValue = 200 });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.ExternalTestMode, Default = (int)eIN_ExternTest.Off });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.TriggerMode, Default = (int)eIN_TriggerMode.RisingEdge });
                                break;
                            case eTestMode.InitValues2:
                                // InitValues2 set: Encoder mode, 5 V digital input, on filter 20
                                // within 5 to 200, off filter 60 with a minimum of 50, external
                                // test C3T_Inverted, falling edge.
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.Mode, Default = (int)eIN_Mode.Encoder });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.InputVoltage, Default = (int)eIN_Voltage.Digital_5V });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.OnFilter, Default = (int)20, MinValue = 5, MaxValue = 200 });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.OffFilter, Default = (int)60, MinValue = 50, MaxValue = 0x000000D2 });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.ExternalTestMode, Default = (int)eIN_ExternTest.C3T_Inverted });
                                _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + io + InputConfig_VM.Id_Extensions.TriggerMode, Default = (int)eIN_TriggerMode.FallingEdge });
                                break;
                            case eTestMode.InitValueNotFound:
                                break;
                            default:
                                break;
                        }
                    }
                    // Only InitValues1 adds encoder counter entries: four for each of the counters
                    // of sides A and B, which brings that mode to 80 init values.
                    if (mode == eTestMode.InitValues1)
                    {
                        // The resolution entries carry only a min and max range; the speed base
                        // entries carry only a default.
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinResolution, MinValue = (int)eEC_LinResolution.Rate50mm, MaxValue = (int)eEC_LinResolution.Rate150m });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotResolution, MinValue = (int)eEC_RotResolution.Rate1, MaxValue = (int)eEC_RotResolution.Rate64 });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase, Default = (int)eEC_LinSpeedCalcBase.s1 });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase, Default = (int)eEC_RotSpeedCalcBase.min1 });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinResolution, MinValue = (int)eEC_LinResolution.Rate50mm, MaxValue = (int)eEC_LinResolution.Rate150m });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotResolution, MinValue = (int)eEC_RotResolution.Rate1, MaxValue = (int)eEC_RotResolution.Rate64 });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase, Default = (int)eEC_LinSpeedCalcBase.s1 });
                        _BaseObject_v.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Fmsc.Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase, Default = (int)eEC_RotSpeedCalcBase.min1 });
                    }
                }
                /// <summary>
                /// Index of the device stub, settable so a test can pick another row.
                /// </summary>
                public override int Index
                {
                    get
                    {
                        return _Index;
                    }
                    set
                    {
                        _Index = value;
                    }
                }

                /// <summary>
                /// Table name; the first constructor sets it to the passive device table name when
                /// ports are present.
                /// </summary>
                public override string TableName
                {
                    get
                    {
                        return _TableName;
                    }
                    set
                    {
                        _TableName = value;
                    }
                }



                /// <summary>
                /// Returns the live list, so the Add calls in the constructors go straight into
                /// _Ports.
                /// </summary>
                public override System.Collections.Generic.List<iPassivePort> Ports
                {
                    get
                    {
                        return _Ports;
                    }
                }
            }

            /// <summary>
            /// Passive port stub whose base is a BasePortStub with the same id, created together
            /// with the port.
            /// </summary>
            private class PassivePortStub : PassivePortStubTemplate
            {
                public iBasePort _basePort;

                /// <summary>
                /// Returns the port's own base port from the constructor, not one from the
                /// provider.
                /// </summary>
                public override IBaseIdObject GetBase()
                {
                    return _basePort;
                }

                public PassivePortStub(string id)
                {
                    this.Id = id;
                    // The name is the id with "Name " in front, for example "Name
                    // Cyvofen_Id_cut-AI1".
                    this.Name = "Name " + id;
                    BasePortStub t = new BasePortStub(id);
                    this._basePort = t;
                }
            }

            /// <summary>
            /// Project Get stub that exposes the two init data lookups the group uses.
            /// </summary>
            private class ProjectGetStub : Projects.Get.ProjectGetStubTemplateEmpty
            {
                public iProjectGetDeviceInitDataInput _DeviceInitDataInput;
                public iProjectGetDeviceInitDataEncoderCounter _DeviceInitDataEncoderCounter;

                public ProjectGetStub()
                {
                    this._DeviceInitDataInput = new ProjectGetDeviceInitDataInputStub();
                    this._DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderStub();
                }

                public override iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get
                    {
                        return _DeviceInitDataInput;
                    }
                }

                public override iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get
                    {
                        return _DeviceInitDataEncoderCounter;
                    }
                }
            }

            /// <summary>
            /// Input lookup stub: both ByBinding overloads ignore their arguments and return the
            /// same list, which depends only on the static flag.
            /// </summary>
            private class ProjectGetDeviceInitDataInputStub : iProjectGetDeviceInitDataInput
            {
                public System.Collections.Generic.List<iInput> ByBinding(iPassiveDevice myDevice)
                {
                    System.Collections.Generic.List<iInput> list = new System.Collections.Generic.List<iInput>();

                    if (!TEST_GetEmptyListOfInitDataInput)
                    {
                        // Group A inputs get indexes 1000000001 to 1000000006, group B 1000000007
                        // to 1000000012. Fresh objects are made on every call.
                        InputStub I1 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input1, 1000000001);
                        list.Add(I1);
                        InputStub I2 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input2, 1000000002);
                        list.Add(I2);
                        InputStub I3 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input3, 1000000003);
                        list.Add(I3);
                        InputStub I4 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input4, 1000000004);
                        list.Add(I4);
                        InputStub I5 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input5, 1000000005);
                        list.Add(I5);
                        InputStub I6 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input6, 1000000006);
                        list.Add(I6);

                        InputStub I1_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input1, 1000000007);
                        list.Add(I1_b);
                        InputStub I2_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input2, 1000000008);
                        list.Add(I2_b);
                        InputStub I3_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input3, 1000000009);
                        list.Add(I3_b);
                        InputStub I4_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input4, 1000000010);
                        list.Add(I4_b);
                        InputStub I5_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input5, 1000000011);
                        list.Add(I5_b);
                        InputStub I6_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input6, 1000000012);
                        list.Add(I6_b);

                    }
                    return list;
                }
                /// <summary>
                /// The overload the constructor calls; it builds the same list as the one above.
                /// </summary>
                public System.Collections.Generic.List<iInput> ByBinding(string bindTableName, int bindIndex)
                {
                    System.Collections.Generic.List<iInput> list = new System.Collections.Generic.List<iInput>();

                    if (!TEST_GetEmptyListOfInitDataInput)
                    {                        
                        InputStub I1 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input1, 1000000001);
                        list.Add(I1);
                        InputStub I2 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input2, 1000000002);
                        list.Add(I2);
                        InputStub I3 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input3, 1000000003);
                        list.Add(I3);
                        InputStub I4 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input4, 1000000004);
                        list.Add(I4);
                        InputStub I5 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input5, 1000000005);
                        list.Add(I5);
                        InputStub I6 = new InputStub("Cyvofen_Id_cut+Inputs+A" + Id_Extensions.Input6, 1000000006);
                        list.Add(I6);

                        InputStub I1_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input1, 1000000007);
                        list.Add(I1_b);
                        InputStub I2_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input2, 1000000008);
                        list.Add(I2_b);
                        InputStub I3_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input3, 1000000009);
                        list.Add(I3_b);
                        InputStub I4_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input4, 1000000010);
                        list.Add(I4_b);
                        InputStub I5_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input5, 1000000011);
                        list.Add(I5_b);
                        InputStub I6_b = new InputStub("Cyvofen_Id_cut+Inputs+B" + Id_Extensions.Input6, 1000000012);
                        list.Add(I6_b);
                    }
                    return list;
                }
                /// <summary>
                /// Lookup by index always returns null in this stub.
                /// </summary>
                public iInput ByIndex(int index)
                {
                    return null;
                }
            }

            /// <summary>
            /// Encoder counter lookup stub, built like the input one: two fresh counters for groups
            /// A and B, unless the flag asks for an empty list.
            /// </summary>
            private class ProjectGetDeviceInitDataEncoderStub : iProjectGetDeviceInitDataEncoderCounter
            {
                public System.Collections.Generic.List<iEncoderCounter> ByBinding(iPassiveDevice myDevice)
                {
                    System.Collections.Generic.List<iEncoderCounter> list = new System.Collections.Generic.List<iEncoderCounter>();

                    if (!TEST_GetEmptyListOfInitDataInput)
                    {
                        // The id and index are set after construction, overwriting the stub's own
                        // index 1.
                        EncoderCounterStub EC = new EncoderCounterStub();
                        EC.Id = "Cyvofen_Id_cut+Inputs+A" + Id_Extensions.EncoderCounter;
                        EC.Index = 2000000001;
                        list.Add(EC);

                        EncoderCounterStub EC_b = new EncoderCounterStub();
                        EC_b.Id = "Cyvofen_Id_cut+Inputs+B" + Id_Extensions.EncoderCounter;
                        EC_b.Index = 2000000002;
                        list.Add(EC_b);
                    }
                    return list;
                }
                public System.Collections.Generic.List<iEncoderCounter> ByBinding(string bindTableName, int bindIndex)
                {
                    System.Collections.Generic.List<iEncoderCounter> list = new System.Collections.Generic.List<iEncoderCounter>();
                    
                    if (!TEST_GetEmptyListOfInitDataInput)
                    {                        
                        EncoderCounterStub EC = new EncoderCounterStub();
                        EC.Id = "Cyvofen_Id_cut+Inputs+A" + Id_Extensions.EncoderCounter;
                        EC.Index = 2000000001;
                        list.Add(EC);

                        EncoderCounterStub EC_b = new EncoderCounterStub();
                        EC_b.Id = "Cyvofen_Id_cut+Inputs+B" + Id_Extensions.EncoderCounter;
                        EC_b.Index = 2000000002;
                        list.Add(EC_b);
                    }
                    return list;
                }
                /// <summary>
                /// Lookup by index always returns null here too.
                /// </summary>
                public iEncoderCounter ByIndex(int index)
                {
                    return null;
                }
            }

            /// <summary>
            /// Base object provider stub: Find returns the first registered object with the exact
            /// id, or null when there is none.
            /// </summary>
            private class baseObjectProviderStub : BaseObjectProviderStubTemplateEmpty
            {
                public System.Collections.Generic.List<IBaseIdObject> Test_AllBaseObjects = new System.Collections.Generic.List<IBaseIdObject>();

                public override IBaseIdObject Find(string baseObjectID)
                {
                    return this.Test_AllBaseObjects.FirstOrDefault(bO => bO.Id == baseObjectID);
                }

            }

            /// <summary>
            /// Project stub whose Get supplies the init data lookups and whose Update records its
            /// argument.
            /// </summary>
            private class ProjectStub : ProjectStubTemplateEmpty
            {
                public iDataItem Test_ItemInUpdate;
                public IUpdateResult Test_UpdateResult;

                private Fmsc.Projects.Get.iProjectGet _GetNew;
                /// <summary>
                /// Stores the item for later inspection and returns Test_UpdateResult, which stays
                /// null unless a test sets it.
                /// </summary>
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    this.Test_ItemInUpdate = itemToUpdate;
                    return this.Test_UpdateResult;
                }

                /// <summary>
                /// Each project builds its own ProjectGetStub, so each project hands out its own
                /// lookup stubs.
                /// </summary>
                public ProjectStub()
                {
                    ProjectGetStub GetNew = new ProjectGetStub();

                    this._GetNew = GetNew;
                }
                public override Cyvofen.Fmsc.Projects.Get.iProjectGet Get
                {
                    get { return _GetNew; }
                }

                /// <summary>
                /// Settable provider; the device stub's second constructor sets it on the project
                /// the ports share.
                /// </summary>
                public override iBaseObjectProvider BaseObjectProvider
                {
                    get;
                    set;
                }
            }


            #endregion
        }

        /// <summary>
        /// Signature of the group's HasChanges handler. The test uses it to wrap that private
        /// method in a delegate.
        /// </summary>
        private delegate void voidSenderDelegate(object sender);
        #endregion
    }
}
