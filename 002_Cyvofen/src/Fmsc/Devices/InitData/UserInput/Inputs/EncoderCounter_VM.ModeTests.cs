/*
 * NUnit tests for EncoderCounter_VM. They check how selecting a mode and a movement type changes
 * its state, its data item elements and the visibility flags of its parameter groups. The test
 * class is nested inside the partial view model class, so it can reach private members such as
 * _pItemsList. Each test builds a stub passive device, replaces Messages.Global with a stub,
 * constructs the view model and then drives it through SelectedMode.Value and MovementType.Value.
 * Test_Mode also reads which items the project stub recorded as updated, and with which enable
 * flag. It assigns that dictionary before construction and clears it between steps, so each check
 * sees only the updates from the step just before it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;
using System.Windows;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    public partial class EncoderCounter_VM : iEncoderCounter, iDataItem, iBindItem
    {
        private partial class Test_EncoderCounter
        {
            #region Unterobjekt Tests
            /// <summary>
            /// Testmethode für die Änderung von Betriebsmodi
            /// </summary>
            [Test]
            public void Test_Mode()
            {
                //////////////////////////////////////////////////////////////////////
                ////// Testdaten anlegen
                //Testdaten anlegen
                String testId = "Cyvofen_Id_cut";
                // The stub device is built from testId, and its ports carry Ids made by appending
                // suffixes to that same string, so the port lookups below depend on using the same
                // testId here.
                EncPassiveDeviceStubTemplate passiveDevice = new EncPassiveDeviceStubTemplate(testId);
                // The project stub is attached to the device before the view model exists, so
                // status updates during construction are already written into
                // pjt.Test_UpdatedItems, which is assigned two lines further down but still before
                // construction.
                prjStub pjt = new prjStub();
                passiveDevice.Project = pjt;

                //Alle 2-kanaligen Encoder-Eingänge suchen
                iPassivePort encoderCounter = passiveDevice.Ports.First(pP => pP.Id == testId + "-BEncoderCounter");
                // First throws InvalidOperationException when no port has the expected Id, so
                // renamed port suffixes in the stub make the test fail at these lookups rather
                // than at a later assertion.
                iPassivePort encoderCounterPosZero = passiveDevice.Ports.First(pP => pP.Id == testId + "-BEncoderCounterPosZero");
                iPassivePort encoderCounterSpeed = passiveDevice.Ports.First(pP => pP.Id == testId + "-BEncoderCounterSpeed");
                iPassivePort encoderCounterDir = passiveDevice.Ports.First(pP => pP.Id == testId + "-BEncoderCounterDir");

                //Dictionary zur Void StatusUpdateInputs anlegen
                pjt.Test_UpdatedItems = new Dictionary<iDataItem, bool>();

                // Messages für Debugging anlegen
                Messages.Global = new MessagesStub("testmsg");

                // ModVM erzeugen zur InputType Änderung
                EncoderCounter_VM cut = new EncoderCounter_VM(passiveDevice.Id + "+Inputs+B+EncoderCounter", passiveDevice, new dialogStub());

                /////////////////////////////////////////////////////////
                //Testfälle pro Module bzw. InputType

                /////////////////////////////////////////////////////////
                //Kein InputMode
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, cut.CurrentMode, "ExternalTestMode bei Instanzierung != NotActive");

                // Construction alone must already have reported the view model itself and all four
                // ports as updated. This only shows up because the dictionary was created before
                // the constructor ran.
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(cut), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterSpeed), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterPosZero), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterDir), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounter), "Element nicht im Update");

                // TryGetValue sets enable to false when a key is missing, so the IsFalse checks
                // alone would also pass for absent entries. The Contains checks above are what
                // prove the entries exist. In NotActive all four ports are expected disabled.
                bool enable = false;
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterSpeed, out enable);
                Assert.IsFalse(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterPosZero, out enable);
                Assert.IsFalse(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterDir, out enable);
                Assert.IsFalse(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounter, out enable);
                Assert.IsFalse(enable, "Enable Eigenschaft falsch gesetzt");
                // Clearing here means the next assertions judge only the updates caused by the
                // following mode change.
                pjt.Test_UpdatedItems.Clear();

                /////////////////////////////////////////////////////////
                //Encoder A0/A1/A2
                ComboBoxItem item = cut.AllModes.FirstOrDefault(item_ => (string)item_.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2.ToString());
                // Assigning the ComboBoxItem whose Tag equals the enum name is what switches
                // CurrentMode. FirstOrDefault yields null when no item carries that tag, and then
                // the mode would not become EncoderAB_In1_In2.
                cut.SelectedMode.Value = item;
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2, cut.CurrentMode, "ExternalTestMode bei Instanzierung != EncoderAB_In1_In2");

                // Switching to EncoderAB_In1_In2 must again report the view model and every port
                // as updated, this time with all four enabled.
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(cut), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterSpeed), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterPosZero), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterDir), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounter), "Element nicht im Update");

                enable = false;
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterSpeed, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterPosZero, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterDir, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounter, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.Clear();

                /////////////////////////////////////////////////////////
                //Encoder A0/A1/A2/A3
                item = cut.AllModes.FirstOrDefault(item_ => (string)item_.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3.ToString());
                // Switching from the two-channel mode to EncoderAB0_In1_In2_In3 is a direct change
                // between two active modes, with no pass through NotActive in between.
                cut.SelectedMode.Value = item;
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3, cut.CurrentMode, "ExternalTestMode bei Instanzierung != EncoderAB_In1_In2");

                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(cut), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterSpeed), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterPosZero), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounterDir), "Element nicht im Update");
                Assert.IsTrue(pjt.Test_UpdatedItems.Keys.Contains(encoderCounter), "Element nicht im Update");

                // Expected pattern for this mode: the Speed, PosZero and counter ports enabled,
                // and the Dir port disabled.
                enable = false;
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterSpeed, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterPosZero, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounterDir, out enable);
                // Dir is the only port reported as disabled in EncoderAB0_In1_In2_In3. In
                // EncoderAB_In1_In2 it was enabled, so this case tells the two modes apart.
                Assert.IsFalse(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.TryGetValue(encoderCounter, out enable);
                Assert.IsTrue(enable, "Enable Eigenschaft falsch gesetzt");
                pjt.Test_UpdatedItems.Clear();

                //Änderung via Set prüfen
                IDataItemElement modeElement = iDataItem_Tests.FindDataItemElement("MODE", cut);

                // The MODE element is set directly to CounterInput3 before NotActive is selected.
                // The selection then has to overwrite a value that differs from the new mode,
                // which proves the view model writes the mode back into the element.
                ComboBoxItem comboItem = cut.AllModes.FirstOrDefault(item_ => (string)item_.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive.ToString());
                modeElement.Value = eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3;
                cut.SelectedMode.Value = comboItem;
                // After selecting through SelectedMode, the MODE data item element must hold
                // NotActive again, replacing the value written to it directly one line earlier.
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, modeElement.Value, "Der enum in dem DataItemElement wurde nicht duch den neuen Mode geändert");
                // CurrentMode.ToString() is compared with the item's Tag, because the
                // ComboBoxItems carry the enum names as strings.
                Assert.AreEqual(comboItem.Tag, cut.CurrentMode.ToString(), "Get liefert nicht das gesetzte ComboBoxItem");
                // The as cast gives null if the element does not implement IVerificationValue, and
                // the next line would then throw NullReferenceException instead of failing an
                // assertion.
                IVerificationValue verVal = modeElement as IVerificationValue;
                Assert.AreEqual(verVal.Value, verVal.VerificationValue, "Verification Value wurde nicht gesetzt");
                // A selection change must leave the verification value equal to the new value and
                // mark it as changed.
                Assert.IsTrue(verVal.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                pjt.Test_UpdatedItems.Clear();
                // This is the opposite direction: the element now holds NotActive, and selecting
                // CounterInput3 must carry the new mode into the element and its verification
                // state.
                comboItem = comboItem = cut.AllModes.FirstOrDefault(item_ => (string)item_.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3.ToString());
                cut.SelectedMode.Value = comboItem;
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3, modeElement.Value, "Der enum in dem DataItemElement wurde nicht duch den neuen Mode geändert");
                Assert.AreEqual(comboItem.Tag, cut.CurrentMode.ToString(), "Get liefert nicht das gesetzte ComboBoxItem");
                Assert.AreEqual(verVal.Value, verVal.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsTrue(verVal.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                //vor Eventtest Update löschen
                foreach (ComboBoxItem item_ in cut.AllModes)
                {
                    // For a defined enum member, Enum.GetName returns the same string as ToString,
                    // so this loop matches tags the same way as the FirstOrDefault lookups above.
                    if ((String)item_.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    {
                        // The mode is reset to NotActive before the handler is attached, so the
                        // later selection of EncoderAB_In1_In2 is a real change from a known
                        // state.
                        pjt.Test_UpdatedItems.Clear();
                        cut.SelectedMode.Value = item_;
                        break;
                    }
                }

                //Event ModeChanged Test
                //gewählten Encoder prüfen
                eventModeChangedTest = false;
                // The handler is subscribed only after the reset, so the NotActive selection above
                // cannot set the flag and a true result can only come from the selection below.
                cut.Event_ModeChanged += new EventHandler_iEncoderCounter_ModeChanged(cut_Event_ModeChanged);
                foreach (ComboBoxItem item_ in cut.AllModes)
                {
                    if ((String)item_.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                    {
                        pjt.Test_UpdatedItems.Clear();
                        // Only this selection happens while the handler is attached. It moves the
                        // mode from NotActive to EncoderAB_In1_In2.
                        cut.SelectedMode.Value = item_;
                        break;
                    }
                }

                // The flag was set to false right before subscribing, so true here means
                // Event_ModeChanged was raised by that single mode change.
                Assert.AreEqual(true, eventModeChangedTest, "Event Mode Changed wurde bei Änderung von Mode nicht ausgelöst");


            }

            /// <summary>
            /// Event für Prüfung Event ModeChanged
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="oldMode"></param>
            /// <param name="mode"></param>
            private void cut_Event_ModeChanged(Object sender, eEC_Mode oldMode, eEC_Mode mode)
            {
                // The handler ignores sender, oldMode and mode. It only records that the event
                // ran.
                eventModeChangedTest = true;
            }

            /// <summary>
            /// Testmethode für die Änderung der Bewegungsart
            /// </summary>
            [Test]
            public void Test_MovementType()
            {
                //////////////////////////////////////////////////////////////////////
                ////// Testdaten anlegen
                //Testdaten anlegen
                EncPassiveDeviceStubTemplate passiveDevice = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");

                // Messages für Debugging anlegen
                Messages.Global = new MessagesStub("testmsg");

                // ModVM erzeugen zur InputType Änderung
                EncoderCounter_VM cut = new EncoderCounter_VM(passiveDevice.Id + "+Inputs+B+EncoderCounter", passiveDevice, new dialogStub());
                // A freshly constructed view model starts with movement type Linear.
                Assert.AreEqual(eEC_MovementType.Linear, cut.MovementType.Value, "ExternalTestMode bei Instanzierung != Linear");

                // The element is looked up by its Name in _pItemsList, which the nested test class
                // can reach. If no element has that name, FirstOrDefault gives null and the next
                // line throws.
                IVerificationValue verVal = cut._pItemsList.FirstOrDefault(item => item.Name == "MOVEMENT_TYPE") as IVerificationValue;
                // AreSame requires Value and VerificationValue to return the same object instance,
                // which is a stricter check than the AreEqual used elsewhere.
                Assert.AreSame(verVal.Value, verVal.VerificationValue, "Verification Value wurde nicht gesetzt");
                // Right after construction, the verification value must not be marked as changed.
                Assert.IsFalse(verVal.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // Setting MovementType.Value must reach the MOVEMENT_TYPE element, update its
                // verification value and mark it as changed.
                cut.MovementType.Value = eEC_MovementType.Rotary;
                Assert.AreEqual(eEC_MovementType.Rotary, cut.MovementType.Value, "ExternalTestMode bei Instanzierung != Rotary");
                Assert.AreEqual(verVal.Value, verVal.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsTrue(verVal.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");
                // The shared helper receives the property name, the element name, Rotary and an
                // array holding Linear, and checks the binding between the MovementType property
                // and the MOVEMENT_TYPE element.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(cut, "MovementType", "MOVEMENT_TYPE",
                    eEC_MovementType.Rotary, new object[] { eEC_MovementType.Linear });
            }

            /// <summary>
            /// Testmethode für die Sichtbarkeit der Linear-Parameter
            /// </summary>
            [Test]
            public void Test_ConfigCounterLinearVisibility()
            {
                //////////////////////////////////////////////////////////////////////
                ////// Testdaten anlegen
                //Testdaten anlegen
                EncPassiveDeviceStubTemplate passiveDevice = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");

                // Messages für Debugging anlegen
                Messages.Global = new MessagesStub("testmsg");

                // ModVM erzeugen zur InputType Änderung
                EncoderCounter_VM cut = new EncoderCounter_VM(passiveDevice.Id + "+Inputs+B+EncoderCounter", passiveDevice, new dialogStub());
                // Visibility is checked from the NotActive start state, where the linear parameter
                // group is hidden.
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, cut.CurrentMode, "Mode nach instanzierung falsch");

                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Fehler");

                // The four mode items start as null and stay null if no ComboBoxItem carries the
                // matching enum name as its Tag.
                ComboBoxItem itemOff = null;
                ComboBoxItem itemCount = null;
                ComboBoxItem itemEnc = null;
                ComboBoxItem itemAB = null;

                // One pass with else-if branches assigns each item to at most one variable, keyed
                // by its Tag string.
                foreach (ComboBoxItem item in cut.AllModes)
                {
                    if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    { itemOff = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                    { itemCount = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                    { itemEnc = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                    { itemAB = item; }
                }

                // BEI Rotary
                cut.MovementType.Value = eEC_MovementType.Rotary;

                // bei DifferentialCounter und Rotary false
                cut.SelectedMode.Value = itemCount;
                // CounterInput3 with Rotary hides the linear group. The next step changes only
                // MovementType to Linear without selecting a mode again, and the group must become
                // visible, so visibility is recomputed on movement type changes as well as mode
                // changes.
                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = CounterInput3 && Rotary != false");

                // BEI Linear
                cut.MovementType.Value = eEC_MovementType.Linear;

                // bei DifferentialCounter und Linear true
                Assert.IsTrue(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = CounterInput3 && Linear != true");

                // bei Encoder
                cut.SelectedMode.Value = itemAB;
                // EncoderAB0_In1_In2_In3 hides the linear group even though the movement type is
                // still Linear.
                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = EncoderAB0_In1_In2_In3 != false");

                // Zurück auf DifferentialCounter
                cut.SelectedMode.Value = itemCount;
                // Going back to CounterInput3 while still Linear must show the group again, so the
                // value is recomputed rather than kept from the encoder mode.
                Assert.IsTrue(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = CounterInput3 && Linear != true");

                // Für Encoder 2-Kanalig
                cut.SelectedMode.Value = itemEnc;
                // The two-channel encoder mode hides the linear group as well.
                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = EncoderAB_In1_In2 != false");
                // Ende für Encoder 2-Kanalig

                ///////////////////////
                // bei rotary
                cut.MovementType.Value = eEC_MovementType.Rotary;

                // bei DifferentialCounter und Rotary false
                cut.SelectedMode.Value = itemCount;
                // The second round sets the movement type first and then selects the mode, so the
                // result is recomputed by the mode selection rather than by the movement type
                // change.
                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = CounterInput3 && Rotary != false");

                // bei linear
                cut.MovementType.Value = eEC_MovementType.Linear;

                // bei DifferentialCounter und Linear true
                cut.SelectedMode.Value = itemCount;
                // itemCount is already selected here, so this selection may not be a mode change.
                // The Linear switch just before it must still have made the group visible.
                Assert.IsTrue(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface = CounterInput3 && Linear != true");

                // bei mode Off
                cut.SelectedMode.Value = itemOff;
                // In NotActive the linear group is hidden even with movement type Linear.
                Assert.IsFalse(cut.ConfigCounterLinearVisibility.Value, "Sichtbarkeit der ConfigCounterLinear bei Interface aus != false");
            }

            /// <summary>
            /// Testmethode für die Sichtbarkeit der Rotary-Parameter
            /// </summary>
            [Test]
            public void Test_ConfigCounterRotaryVisibility()
            {
                //////////////////////////////////////////////////////////////////////
                ////// Testdaten anlegen
                //Testdaten anlegen
                EncPassiveDeviceStubTemplate passiveDevice = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");

                // Messages für Debugging anlegen
                Messages.Global = new MessagesStub("testmsg");

                // ModVM erzeugen zur InputType Änderung
                EncoderCounter_VM cut = new EncoderCounter_VM(passiveDevice.Id + "+Inputs+B+EncoderCounter", passiveDevice, new dialogStub());

                // The same Tag-based lookup as in the linear test collects the four mode items,
                // and each stays null if its tag is not found.
                ComboBoxItem itemOff = null;
                ComboBoxItem itemCount = null;
                ComboBoxItem itemEnc = null;
                ComboBoxItem itemAB = null;

                foreach (ComboBoxItem item in cut.AllModes)
                {
                    if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                    { itemOff = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                    { itemCount = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                    { itemEnc = item; }
                    else if ((String)item.Tag == Enum.GetName(typeof(Cyvofen.Core.Interfaces.Enums.eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                    { itemAB = item; }
                }

                // The rotary group is hidden right after construction, while the mode is
                // NotActive.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Instanzierung nicht korrekt ermittelt");

                // Manueller Change (ohne von innen)
                cut.ConfigCounterRotaryVisibility.Value = true;
                // The visibility property accepts a direct assignment. The following mode and
                // movement type changes must then override this manual true.
                Assert.IsTrue(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary kann nicht gesetzt werden");

                // BEI Off unabhängig von mode False
                cut.SelectedMode.Value = itemOff;
                cut.MovementType.Value = eEC_MovementType.Rotary;
                // NotActive keeps the rotary group hidden even after Rotary is set, so the
                // movement type change after the mode selection recomputes the value without
                // showing the group.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface aus != false");

                // BEI Linear
                cut.MovementType.Value = eEC_MovementType.Linear;

                // bei DifferentialCounter und Linear False
                cut.SelectedMode.Value = itemCount;
                // CounterInput3 with Linear keeps the rotary group hidden.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = CounterInput3 && Linear != false");

                // BEI Rotary
                cut.MovementType.Value = eEC_MovementType.Rotary;

                // bei DifferentialCounter und Rotary true
                Assert.IsTrue(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = CounterInput3 && Rotary != true");

                // bei Encoder
                cut.SelectedMode.Value = itemAB;
                // EncoderAB0_In1_In2_In3 hides the rotary group even with Rotary set.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = EncoderAB0_In1_In2_In3 != false");

                // Zurück auf DifferentialCounter
                cut.SelectedMode.Value = itemCount;
                // Going back to CounterInput3 while Rotary is still set must show the rotary group
                // again.
                Assert.IsTrue(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = CounterInput3 && Rotary != true");

                // Für Encoder 2-Kanalig
                cut.SelectedMode.Value = itemEnc;
                // The two-channel encoder mode hides the rotary group as well.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = EncoderAB_In1_In2 != false");
                // Ende für Encoder 2-Kanalig

                ///////////////////////
                // bei linear
                cut.MovementType.Value = eEC_MovementType.Linear;

                // bei DifferentialCounter und Linear false
                cut.SelectedMode.Value = itemCount;
                // The movement type is changed before the mode is selected again, so this checks
                // the value produced by the mode selection with Linear in place.
                Assert.IsFalse(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = CounterInput3 && Linear != false");

                // bei rotary 
                cut.MovementType.Value = eEC_MovementType.Rotary;

                // bei DifferentialCounter und Rotary True
                cut.SelectedMode.Value = itemCount;
                // With Rotary set first and CounterInput3 selected again, the rotary group must
                // end up visible. This mirrors the last true case of the linear test.
                Assert.IsTrue(cut.ConfigCounterRotaryVisibility.Value, "Sichtbarkeit der ConfigCounterRotary bei Interface = CounterInput3 && Rotary != true");
            }
            #endregion
        }
    }
}
