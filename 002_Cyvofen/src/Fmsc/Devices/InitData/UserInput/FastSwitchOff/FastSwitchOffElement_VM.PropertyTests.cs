/*
 * NUnit tests, nested in the view model as a private partial class, that check the properties of
 * FastSwitchOffElement_VM one at a time. Each test builds a fresh PassiveDeviceStub and creates
 * the view model with an id made from the stub's id and two extension constants. It then asserts
 * that a property is non-null and has the expected value right after construction. The
 * safety-output and input tests also find the matching entry in test.Items as an
 * IVerificationValue and check that its change flag starts false and turns true after an edit,
 * while Value and VerificationValue stay equal. The input tests first register a text header in
 * TestMessageStub, and finally set the input's Mode through its data item element.
 */
using System.Linq;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    using Core.Interfaces;
    using Projects.Data.Items;
    using Core.Message;
    using System.Collections.Generic;
    using Core.Interfaces.Enums;
    using DeviceType0;
    using NUnit.Framework;

    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement, iDataItem, iBindItem
    {
        #region Tests
        private partial class TestFastSwitchOffElemtent
        {
            /// <summary>
            /// Covers the text name: it must exist after construction and must pass the shared
            /// two-way binding check.
            /// </summary>
            [Test]
            public void Test_TextName()
            {
                // Every test starts with its own stub and view model, so no test depends on state
                // left by another test's view model.
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                // The id passed in is the stub id followed by the control extension and then the
                // element extension; the other tests build the same id in the same order.
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);


                // Assert.AreNotEqual with null as the expected value only shows that the property
                // object was created, not what text it holds.
                Assert.AreNotEqual(null, test.TextName, "Property darf nicht null sein");
                // The helper is given the property name, its column name, a first value and two
                // further values; the strings are arbitrary test data.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(test,
                                                           "TextName",
                                                           iFastSwitchOffElement_statics.ColumnName_TextName,
                                                           "Test1",
                                                           new object[] { "Test3", "Test2" });
            }

            /// <summary>
            /// The view position has no null or verification checks here and relies only on the
            /// generic data item helper.
            /// </summary>
            [Test]
            public void Test_ViewPosition()
            {
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                // Uses TestDataItemElement rather than the two-way binding helper used for the
                // text and output properties, with 5 as the first value and 0 and 3 as the others.
                iDataItem_Tests.TestDataItemElement(test,
                                                    "ViewPosition",
                                                    iFastSwitchOffElement_statics.ColumnName_ViewPosition,
                                                    5,
                                                    new object[] { 0, 3 });
            }

            /// <summary>
            /// The same pattern repeats for SafetyOutput1 to SafetyOutput4: a default of false, an
            /// unchanged verification flag, the binding check, then a toggle that must set the
            /// flag.
            /// </summary>
            [Test]
            public void Test_SafetyOuput1()
            {
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.SafetyOutput1, "Property darf nicht null sein");
                // A freshly constructed output must read false; the binding helper below is what
                // moves it to true.
                Assert.IsFalse(test.SafetyOutput1.Value, "Muss nach der Instanzierung = false sein");

                // FirstOrDefault returns null when no item is named SAFETY_OUTPUT1, and the as
                // cast returns null when the item is not an IVerificationValue; either way the
                // next line throws and fails the test.
                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "SAFETY_OUTPUT1"; }) as IVerificationValue;
                // Construction must not count as a change, so the flag is expected to be false
                // before anything is edited.
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                // The cast back to IDataItemElement reads the item's current value, which must
                // equal the verification value from the start.
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // Runs the shared binding helper with true as the first value and false, true as
                // the others, so the output's value afterwards depends on that helper.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(test,
                                                           "SafetyOutput1",
                                                           iFastSwitchOffElement_statics.ColumnName_SafetyOuput1,
                                                           true,
                                                           new object[] { false, true });
                // Negating the current value guarantees a real change whatever state the binding
                // helper left behind; setting a fixed value could be a no-op.
                test.SafetyOutput1.Value = !test.SafetyOutput1.Value;
                // After a change made through the property, the flag on the matching data item
                // must be true, which shows that the property and the item are linked.
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                // Even after the change, Value and VerificationValue must still agree, so the
                // verification value is expected to follow the current value.
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");
            }

            /// <summary>
            /// Same checks as for SafetyOutput1, applied to the second output and its
            /// SAFETY_OUTPUT2 item.
            /// </summary>
            [Test]
            public void Test_SafetyOuput2()
            {
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.SafetyOutput2, "Property darf nicht null sein");
                Assert.IsFalse(test.SafetyOutput2.Value, "Muss nach der Instanzierung = false sein");

                // The item name is a literal here, while the binding helper below receives the
                // column name constant, so both must resolve to the item that backs SafetyOutput2.
                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "SAFETY_OUTPUT2"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                iDataItem_Tests.TestDataItemElementTwoWayBinding(test,
                                                           "SafetyOutput2",
                                                           iFastSwitchOffElement_statics.ColumnName_SafetyOuput2,
                                                           true,
                                                           new object[] { false, true });
                // Toggling instead of assigning true keeps this step a real change even though the
                // binding helper ended on true.
                test.SafetyOutput2.Value = !test.SafetyOutput2.Value;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");
            }

            /// <summary>
            /// Same checks for the third output and its SAFETY_OUTPUT3 item.
            /// </summary>
            [Test]
            public void Test_SafetyOuput3()
            {
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.SafetyOutput3, "Property darf nicht null sein");
                Assert.IsFalse(test.SafetyOutput3.Value, "Muss nach der Instanzierung = false sein");

                // A missing or non-verification SAFETY_OUTPUT3 item gives null here and fails the
                // test with an exception at the next assert.
                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "SAFETY_OUTPUT3"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                iDataItem_Tests.TestDataItemElementTwoWayBinding(test,
                                                           "SafetyOutput3",
                                                           iFastSwitchOffElement_statics.ColumnName_SafetyOuput3,
                                                           true,
                                                           new object[] { false, true });
                // Toggle after the binding helper so the flag check below always follows a real
                // change.
                test.SafetyOutput3.Value = !test.SafetyOutput3.Value;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");
            }

            /// <summary>
            /// Same checks for the fourth output and its SAFETY_OUTPUT4 item.
            /// </summary>
            [Test]
            public void Test_SafetyOuput4()
            {
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.SafetyOutput4, "Property darf nicht null sein");
                Assert.IsFalse(test.SafetyOutput4.Value, "Muss nach der Instanzierung = false sein");

                // Looks up the item by its literal name SAFETY_OUTPUT4, in the same way as the
                // other output tests.
                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "SAFETY_OUTPUT4"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                iDataItem_Tests.TestDataItemElementTwoWayBinding(test,
                                                           "SafetyOutput4",
                                                           iFastSwitchOffElement_statics.ColumnName_SafetyOuput4,
                                                           true,
                                                           new object[] { false, true });
                // Negates whatever value the helper left so that VerificationValueIsChanged has a
                // change to report.
                test.SafetyOutput4.Value = !test.SafetyOutput4.Value;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");
            }

            /// <summary>
            /// Covers input 1A: the default mode, a header text from the message stub, the
            /// verification flag after a signal change, and mode changes through the data item
            /// element.
            /// </summary>
            [Test]
            public void Test_Input1A()
            {
                // Stays null unless the loop below finds an item with the matching column name, in
                // which case the mode assignments throw.
                IDataItemElement modeItem = null;
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                // The header entry has to be added before the view model is constructed, because
                // the test expects the constructed input to already carry this text.
                this.TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I1a+TextHeader", "1A"));

                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.Input1A, "Property darf nicht null sein");
                // A new input must start as eFS_InputUsage.NotUsed; the mode steps at the end of
                // the test rely on this starting point.
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input1A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                // The expected text "1A" is the value registered in the message stub above, so
                // this shows the header was resolved through that stub.
                Assert.AreEqual("1A", test.Input1A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Unlike the mode lookup below, this lookup uses the literal item name INPUT1A and
                // needs the item to implement IVerificationValue.
                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "INPUT1A"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // Setting InputLow is a change inside the input object, and the verification flag
                // on the INPUT1A item must still pick it up.
                test.Input1A.InputLow.Value = true;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // Walks the items until the first one whose name equals the input's column name
                // constant, then stops; later items with the same name are ignored.
                foreach (IDataItemElement item in test.Items)
                {
                    if (item.Name == iFastSwitchOffElement_statics.ColumnName_Input1a)
                    {
                        modeItem = item as IDataItemElement;
                        break;
                    }
                }
                // NotUsed is already the default, so this step only shows that writing an
                // unchanged value leaves Mode where it was.
                modeItem.Value = eFS_InputUsage.NotUsed;
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input1A.Mode, "Mode würde nicht im DataItemElement übernommen");
                // Writing a different enum value to the item must be reflected in Input1A.Mode, so
                // the item value drives the property.
                modeItem.Value = eFS_InputUsage.NormalCondition_High;
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, test.Input1A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Same checks as for input 1A, applied to input 1B with the header text "1b".
            /// </summary>
            [Test]
            public void Test_Input1B()
            {
                IDataItemElement modeItem = null;
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                // Registers the text expected by the header check below; the key names I1b and
                // TextHeader.
                this.TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I1b+TextHeader", "1b"));

                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.Input1B, "Property darf nicht null sein");
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input1B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                Assert.AreEqual("1b", test.Input1B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "INPUT1B"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // As for 1A, a change to InputLow is the edit that must set the verification flag.
                test.Input1B.InputLow.Value = true;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                foreach (IDataItemElement item in test.Items)
                {
                    if (item.Name == iFastSwitchOffElement_statics.ColumnName_Input1b)
                    {
                        modeItem = item as IDataItemElement;
                        break;
                    }
                }
                // Starts from NotUsed and then moves to NormalCondition_High, the same order as in
                // the other input tests.
                modeItem.Value = eFS_InputUsage.NotUsed;
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input1B.Mode, "Mode würde nicht im DataItemElement übernommen");
                modeItem.Value = eFS_InputUsage.NormalCondition_High;
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, test.Input1B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Same checks for input 2A, with the header text "2c"; here the edit that must set the
            /// flag is on InputHigh.
            /// </summary>
            [Test]
            public void Test_Input2A()
            {
                IDataItemElement modeItem = null;
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                // The stub entry is added on the line directly before construction, in the same
                // order as the other input tests.
                this.TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I2a+TextHeader", "2c"));
                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.Input2A, "Property darf nicht null sein");
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input2A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                Assert.AreEqual("2c", test.Input2A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "INPUT2A"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // Input 2A uses InputHigh instead of InputLow as the edit that must be reported by
                // the verification flag.
                test.Input2A.InputHigh.Value = true;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                foreach (IDataItemElement item in test.Items)
                {
                    if (item.Name == iFastSwitchOffElement_statics.ColumnName_Input2a)
                    {
                        modeItem = item as IDataItemElement;
                        break;
                    }
                }
                modeItem.Value = eFS_InputUsage.NotUsed;
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input2A.Mode, "Mode würde nicht im DataItemElement übernommen");
                modeItem.Value = eFS_InputUsage.NormalCondition_High;
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, test.Input2A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Same checks for input 2B with the header text "f"; two signals are changed before
            /// the flag is checked.
            /// </summary>
            [Test]
            public void Test_Input2B()
            {
                IDataItemElement modeItem = null;
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                this.TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I2b+TextHeader", "f"));

                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.Input2B, "Property darf nicht null sein");
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input2B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                Assert.AreEqual("f", test.Input2B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "INPUT2B"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // InputHigh is set to true first; the flag check below comes only after both
                // edits.
                test.Input2B.InputHigh.Value = true;
                // InputAvailable is set to false as a second edit, so the assert covers the
                // combined state and does not show which edit set the flag.
                test.Input2B.InputAvailable.Value = false;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                foreach (IDataItemElement item in test.Items)
                {
                    if (item.Name == iFastSwitchOffElement_statics.ColumnName_Input2b)
                    {
                        modeItem = item as IDataItemElement;
                        break;
                    }
                }
                modeItem.Value = eFS_InputUsage.NotUsed;
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input2B.Mode, "Mode würde nicht im DataItemElement übernommen");
                modeItem.Value = eFS_InputUsage.NormalCondition_High;
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, test.Input2B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Same checks for input 3A with the header text "f1", again changing InputHigh and
            /// InputAvailable before the flag check.
            /// </summary>
            [Test]
            public void Test_Input3A()
            {
                IDataItemElement modeItem = null;
                PassiveDeviceStub teststub = new PassiveDeviceStub("CyvofenID_cut");
                this.TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I3a+TextHeader", "f1"));

                FastSwitchOffElement_VM test = new FastSwitchOffElement_VM(teststub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, teststub);

                Assert.AreNotEqual(null, test.Input3A, "Property darf nicht null sein");
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input3A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                Assert.AreEqual("f1", test.Input3A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                IVerificationValue itemLogic = test.Items.FirstOrDefault((IDataItemElement item) => { return item.Name == "INPUT3A"; }) as IVerificationValue;
                Assert.IsFalse(itemLogic.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                // Same two-step edit as for input 2B: InputHigh to true, then InputAvailable to
                // false.
                test.Input3A.InputHigh.Value = true;
                test.Input3A.InputAvailable.Value = false;
                Assert.IsTrue(itemLogic.VerificationValueIsChanged, "Muss nach änderung = true sein");
                Assert.AreEqual(((IDataItemElement)itemLogic).Value, itemLogic.VerificationValue, "Daten falsch");

                foreach (IDataItemElement item in test.Items)
                {
                    if (item.Name == iFastSwitchOffElement_statics.ColumnName_Input3a)
                    {
                        modeItem = item as IDataItemElement;
                        break;
                    }
                }
                // The mode round trip ends on NormalCondition_High; nothing resets the mode
                // afterwards because the view model is local to this test.
                modeItem.Value = eFS_InputUsage.NotUsed;
                Assert.AreEqual(eFS_InputUsage.NotUsed, test.Input3A.Mode, "Mode würde nicht im DataItemElement übernommen");
                modeItem.Value = eFS_InputUsage.NormalCondition_High;
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, test.Input3A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }
        }

        #endregion Tests
    }
}
