/*
 * Exercises the fast switch-off element view model through NUnit tests nested inside it. For each
 * of the inputs 3B, 4A, 4B, 5A, 5B, 6A and 6B, a test registers a header text and builds the view
 * model for a stub passive device. It then checks that the input object exists, starts as NotUsed
 * and reads that text back. Each input test then sets one flag on the input and requires the grid
 * item of the same name in Items to report a changed verification value that still equals its
 * Value. It also writes modes into that item and expects Input.Mode to follow. Further tests cover
 * the deactivation selection, the reaction time setter and the delete command raising
 * Event_DeleteElement; the last two use the members isAllowed and test_Handler_DeleteButtonClicked
 * of the test class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Devices.InitData.UserInput;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement
    {
        #region Test

        private partial class TestFastSwitchOffElemtent
        {
            /// <summary>
            /// Checks Input3B end to end: construction defaults, the header text taken from the
            /// registered message, change tracking on its grid item, and mode write-through from
            /// the grid item to the input object.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input3B()
            {
                // Stays null if no item in Items carries the Input3b column name, in which case
                // the write further down throws and fails the test.
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // IdAndMsgPairs is reached through the type, so it is static and shared by every
                // test; entries are only added here, never removed, and each input test uses its
                // own key so the registrations do not collide.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I3b+TextHeader", "5f"));
                // The element id is the device id followed by the FastSwitchOffControl and
                // FastSwitchOffElement extensions; every test in this class builds it the same
                // way, and the TextHeader check below expects the registered text to arrive
                // through that id.
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                // AreNotEqual with null as the expected value passes for any non-null object, so
                // this only proves that construction created Input3B.
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input3B, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input3B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                // "5f" is the text registered above; a different header value means the key built
                // from the element id no longer matches the registered one.
                NUnit.Framework.Assert.AreEqual("5f", FSOE.Input3B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // The item is found by the literal name "INPUT3B"; FirstOrDefault yields null if
                // no item has that name, and the as-cast yields null if the item lacks
                // IVerificationValue, so either case throws on the next line.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT3B") as IVerificationValue;
                // A freshly built element must not report a pending change, and its verification
                // value must equal the grid item's Value.
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // Input3B is changed through its InputLow flag rather than through the grid item,
                // so the next two checks require that a change on the input object reaches the
                // grid item's change tracking.
                FSOE.Input3B.InputLow.Value = true;
                // After the flag change the item must report a change while Value and
                // VerificationValue stay equal, so both are refreshed together.
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                // Searches the same item again, this time by the column-name constant, and stops
                // at the first match.
                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input3b)
                    {
                        selected = DIE;
                        break;
                    }
                }
                // Writes the enum into the grid item itself; the assertion requires that
                // Input3B.Mode takes the value over.
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input3B.Mode, "Mode würde nicht im DataItemElement übernommen");

                // A second, different mode makes sure the write-through is not just the NotUsed
                // value left over from construction.
                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input3B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Same checks as for Input3B, applied to Input4A with the header text "4a"; here the
            /// change is made through InputHigh instead of InputLow.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input4A()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Key for the I4a header; like every key here it is registered before the view
                // model is constructed, so it already exists when the header is read.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I4a+TextHeader", "4a"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input4A, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input4A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("4a", FSOE.Input4A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Looked up by the literal name "INPUT4A"; a null result from FirstOrDefault or
                // the as-cast makes the next line throw.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT4A") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // InputHigh is set here, so these checks cover the high flag of an input rather
                // than the low one.
                FSOE.Input4A.InputHigh.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    // Matches on ColumnName_Input4a; if nothing matches, selected stays null and
                    // the write below throws.
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input4a)
                    {
                        selected = DIE;
                        break;
                    }
                }
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input4A.Mode, "Mode würde nicht im DataItemElement übernommen");

                // Switching from NotUsed to NormalCondition_High proves that the write through the
                // grid item actually changes Input4A.Mode.
                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input4A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Input4B variant, with the header text "g" and a change through InputHigh.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input4B()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Registers the I4b header text before construction, in the same way as the other
                // input tests.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I4b+TextHeader", "g"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input4B, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input4B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("g", FSOE.Input4B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // The item name "INPUT4B" is a literal, while the loop below uses the
                // ColumnName_Input4b constant; both searches are expected to find the grid item
                // for this input.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT4B") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // Setting InputHigh must mark the INPUT4B item as changed and keep its Value and
                // VerificationValue equal.
                FSOE.Input4B.InputHigh.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input4b)
                    {
                        selected = DIE;
                        break;
                    }
                }
                // Writing NotUsed through the grid item must leave Input4B.Mode at NotUsed.
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input4B.Mode, "Mode würde nicht im DataItemElement übernommen");

                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input4B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Input5A variant, with the header text "5" and a change through InputHigh.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input5A()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Key for the I5a header; its registered text "5" is what Input5A.TextHeader must
                // show.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I5a+TextHeader", "5"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input5A, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input5A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("5", FSOE.Input5A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Found by the literal "INPUT5A"; the checks that follow need the item to
                // implement both IVerificationValue and IDataItemElement.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT5A") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // The change is made through the input's InputHigh flag, and the grid item must
                // record it as a change.
                FSOE.Input5A.InputHigh.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    // Compared against ColumnName_Input5a; the loop breaks at the first match.
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input5a)
                    {
                        selected = DIE;
                        break;
                    }
                }
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input5A.Mode, "Mode würde nicht im DataItemElement übernommen");

                // The second write makes sure Input5A.Mode follows the grid item for a value other
                // than the starting one.
                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input5A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Input5B variant, with the header text "g5" and a change through InputHigh.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input5B()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Registers "g5" under the I5b header key; the TextHeader assertion depends on
                // this entry.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I5b+TextHeader", "g5"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input5B, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input5B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("g5", FSOE.Input5B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Looked up by "INPUT5B"; a missing item or a failed cast gives null and a
                // NullReferenceException on the next line.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT5B") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // Setting InputHigh on Input5B must set VerificationValueIsChanged on its grid
                // item.
                FSOE.Input5B.InputHigh.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input5b)
                    {
                        selected = DIE;
                        break;
                    }
                }
                // Writes NotUsed through the grid item and checks that Input5B.Mode takes it over.
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input5B.Mode, "Mode würde nicht im DataItemElement übernommen");

                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input5B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Input6A variant, with the header text "6a"; like Input3B it is changed through
            /// InputLow.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input6A()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Key for the I6a header, added before construction so that the view model can
                // find it.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I6a+TextHeader", "6a"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input6A, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input6A.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("6a", FSOE.Input6A.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Found by "INPUT6A"; VerificationValueIsChanged must start false for a new
                // element.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT6A") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // InputLow is the flag set here, so the low path of change tracking is checked
                // again for this input.
                FSOE.Input6A.InputLow.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input6a)
                    {
                        selected = DIE;
                        break;
                    }
                }
                // Writing the mode into the grid item must update Input6A.Mode, first to NotUsed
                // and then to NormalCondition_High.
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input6A.Mode, "Mode würde nicht im DataItemElement übernommen");

                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input6A.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Input6B variant, with the header text "6b" and a change through InputLow.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Input6B()
            {
                IDataItemElement selected = null;
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // Registers the I6b header text; it must show up as Input6B.TextHeader.Value.
                TestMessageStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Dev_0+FastSwitchOffControl+FastSwitchOffElement+I6b+TextHeader", "6b"));
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Input6B, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input6B.Mode, "Muss nach der Instanzierung eFS_InputUsage.NotUsed entsprechen");
                NUnit.Framework.Assert.AreEqual("6b", FSOE.Input6B.TextHeader.Value, "Die als Parameter erhaltene id wurde nicht an den input weitergegeben");

                // Found by "INPUT6B"; the later casts to IDataItemElement assume the item
                // implements that interface too.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "INPUT6B") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // Setting InputLow must mark the INPUT6B item as changed while its Value and
                // VerificationValue stay equal.
                FSOE.Input6B.InputLow.Value = true;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                foreach (IDataItemElement DIE in FSOE.Items)
                {
                    // Matches ColumnName_Input6b; selected stays null when no column has that
                    // name.
                    if (DIE.Name == iFastSwitchOffElement_statics.ColumnName_Input6b)
                    {
                        selected = DIE;
                        break;
                    }
                }
                selected.Value = eFS_InputUsage.NotUsed;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NotUsed, FSOE.Input6B.Mode, "Mode würde nicht im DataItemElement übernommen");

                // The final write must set Input6B.Mode to NormalCondition_High.
                selected.Value = eFS_InputUsage.NormalCondition_High;
                NUnit.Framework.Assert.AreEqual(eFS_InputUsage.NormalCondition_High, FSOE.Input6B.Mode, "Mode würde nicht im DataItemElement übernommen");
            }

            /// <summary>
            /// Checks that Deactivation starts as NoDeactivation, and that choosing a value through
            /// SelectedDeactivation marks the DEACTIVATION grid item as changed and updates
            /// Deactivation.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Deactivation()
            {
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                // No header text is registered here, because this test does not check any input
                // headers.
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.Deactivation, "Property darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(eFS_Deactivation.NoDeactivation, FSOE.Deactivation, "Muss nach der Instanzierung eFS_Deactivation.NoDeactivation entsprechen");

                // The deactivation item is found by the literal "DEACTIVATION" and must implement
                // IVerificationValue, or the next line throws.
                IVerificationValue item_VV = FSOE.Items.FirstOrDefault(item => item.Name == "DEACTIVATION") as IVerificationValue;
                NUnit.Framework.Assert.IsFalse(item_VV.VerificationValueIsChanged, "Muss nach der Instanzierung = false sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");

                // The delete-allowed dependency is set before SelectedDeactivation is written, so
                // the change runs with that dependency in place.
                FSOE.SetPortDeleteAllowedDependency(isAllowed);
                // Writing Deactivation_In1 into SelectedDeactivation must update both the grid
                // item's change flag and the Deactivation property.
                FSOE.SelectedDeactivation.Value = eFS_Deactivation.Deactivation_In1;
                NUnit.Framework.Assert.IsTrue(item_VV.VerificationValueIsChanged, "Muss nach änderung = true sein");
                NUnit.Framework.Assert.AreEqual(((IDataItemElement)item_VV).Value, item_VV.VerificationValue, "Daten falsch");
                // The final check reads the property itself, so the selection must write through
                // to it and not only to the grid item.
                NUnit.Framework.Assert.AreEqual(eFS_Deactivation.Deactivation_In1, FSOE.Deactivation, "Mode nicht übernommen");
            }
            /// <summary>
            /// Checks that ReactionTime can be read back after a write.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_ReactionTime()
            {
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                NUnit.Framework.Assert.AreNotEqual(null, FSOE.ReactionTime, "Property darf nicht null sein");

                // Rules out a default that already equals the test value; otherwise the equality
                // check after the write would pass even if the setter did nothing.
                NUnit.Framework.Assert.AreNotEqual(1.25f, FSOE.ReactionTime.Value, "Value schon auf Testwert");

                // 1.25 is exactly representable as a float, so the exact AreEqual comparison below
                // is reliable.
                FSOE.ReactionTime.Value = 1.25f;
                NUnit.Framework.Assert.AreEqual(1.25f, FSOE.ReactionTime.Value, "Get oder Set von ReactionTime Fehlerhaft");

            }

            /// <summary>
            /// Checks that running DeleteCommand raises Event_DeleteElement on the element.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Handler_DeleteButtonClicked()
            {
                PassiveDeviceStub Pd = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM FSOE = new FastSwitchOffElement_VM(Pd.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, Pd);
                // Subscribes the handler below, which only sets test_Handler_DeleteButtonClicked
                // to true.
                FSOE.Event_DeleteElement += cut_Event_DeleteElement;
                // The flag is reset before the command runs, so a true value left over from
                // another test run on the same fixture instance cannot make this test pass.
                test_Handler_DeleteButtonClicked = false;
                // The delete-allowed dependency is set before the command runs, in the same order
                // as in Test_Deactivation.
                FSOE.SetPortDeleteAllowedDependency(isAllowed);
                // The command is run with a null parameter, and the assertion follows at once, so
                // the event has to be raised synchronously within Execute.
                FSOE.DeleteCommand.Execute(null);
                NUnit.Framework.Assert.AreEqual(true, test_Handler_DeleteButtonClicked, "Event wurde nicht ausgelöst");
            }
            /// <summary>
            /// Handler for Event_DeleteElement; it ignores the sender and only records that the
            /// event was raised.
            /// </summary>
            void cut_Event_DeleteElement(object sender)
            {
                test_Handler_DeleteButtonClicked = true;
            }
        }

        #endregion Test
    }
}
