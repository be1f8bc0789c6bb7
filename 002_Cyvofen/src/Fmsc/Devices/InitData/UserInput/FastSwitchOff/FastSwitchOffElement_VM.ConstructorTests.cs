/*
 * NUnit tests for FastSwitchOffElement_VM, nested as a private partial class inside it so they can
 * read private members such as _Input1A directly. Elements are built two ways: from an id plus a
 * PassiveDeviceStub, or from a row of DataItemElement values plus a ProjectStubTemplate. The tests
 * check the starting index, the input flags derived from each input's stored mode, that
 * Event_InputModeChanged fires with the element as sender when an input flag changes, and that Id
 * returns the id it was built with. The event check depends on the referenceOnCut field, which the
 * handler writes and the test clears before each change. The helper testAllRequirements checks
 * that exactly a fixed set of named items carries a verification value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    /// <summary>
    /// Klasse stellt ein Element eines Schaltgeräts dar.
    /// </summary>
    public partial class FastSwitchOffElement_VM : iFastSwitchOffElement
    {
        /// <summary>
        /// Testklasse für die Klasse FastSwitchOffElement_VM
        /// </summary>
        private partial class TestFastSwitchOffElemtent
        {
            /// <summary>
            /// Prüft ob alle Requirements erfüllt sind. Inhaltlich und Rahmenbedingungen. 
            /// </summary>
            /// <param name="cut">Das Objekt das geprüft werden soll</param>
            private void testAllRequirements(iDataItem cut)
            {
                // Collects every element checked below, so the closing loop can tell the verified
                // items apart from the rest of cut.Items.
                List<IDataItemElement> items = new List<IDataItemElement>();
                // FirstOrDefault returns null if no item has this name, and the as-cast returns
                // null if the item is not an IVerificationValue; either way the dereference on the
                // next line throws and NUnit reports the test as failed.
                IVerificationValue item = cut.Items.FirstOrDefault(item1 => item1.Name == "BIND_TABLE_NAME") as IVerificationValue;
                // Right after construction, the verification copy must hold the same value as the
                // live element.
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                // The changed flag must start false; it is checked separately from the values,
                // which can match even while the flag is set.
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                // The same fetch, compare, flag check and collect steps repeat for each verified
                // name: the two bind columns, the deactivation, four safety outputs and twelve
                // inputs, nineteen items in all.
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "BIND_INDEX") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "DEACTIVATION") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                // Safety outputs 1 to 4 are each checked on their own, with no loop over a
                // numbering scheme, so a rename breaks only its own lookup.
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "SAFETY_OUTPUT1") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "SAFETY_OUTPUT2") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "SAFETY_OUTPUT3") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "SAFETY_OUTPUT4") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                // Each of the six input channels has an A and a B side, and all twelve must be
                // verifiable.
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT1A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT1B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT2A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT2B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT3A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT3B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT4A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT4B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT5A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT5B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT6A") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                item = cut.Items.FirstOrDefault(item1 => item1.Name == "INPUT6B") as IVerificationValue;
                Assert.AreEqual(((IDataItemElement)item).Value, item.VerificationValue, "Daten falsch");
                Assert.IsFalse(item.VerificationValueIsChanged, "Changed status falsch");
                items.Add((IDataItemElement)item);
                // The foreach casts each item to IDataItemElement; any item outside the nineteen
                // checked above must not implement IVerificationValue, so the verified set is
                // exactly those names and no more.
                foreach (IDataItemElement dataValue in cut.Items)
                {
                    // Contains compares against the element objects fetched above, so an item is
                    // skipped only if it is one of those same elements.
                    if (!items.Contains(dataValue))
                    {
                        Assert.IsFalse(dataValue is IVerificationValue, "Falscher typ");
                    }
                }
            }

            /// <summary>
            /// Prüft den Konstruktor.
            /// </summary>
            [Test()]
            public void Test_FastSwitchOffElement()
            {
                // The stub's Id becomes the prefix of the element id, so the element can be traced
                // to its device.
                PassiveDeviceStub stub = new PassiveDeviceStub("CyvofenID_cut");
                // The element id is built by appending two extension constants to the device id,
                // in the same order used in the other tests.
                iFastSwitchOffElement cut = new FastSwitchOffElement_VM(stub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                    FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, stub);
                // An element built from an id and a device starts at Index 0, not at a value taken
                // from stored data.
                Assert.AreEqual(0, cut.Index, "Index des neuen Objekts nicht 0");
            }

            /// <summary>
            /// Prüft, ob der Event ausgelöst wird.
            /// </summary>
            [Test()]
            public void Test_InputElementModeChanged()
            {
                // Runs the event checks twice: pass 0 builds the element from an id and a device
                // stub, pass 1 builds it from a stored data row, so both constructors must wire up
                // the event.
                for (int i = 0; i < 2; i++)
                {
                    // Starts as null so that the IsNotNull check below fails if neither branch
                    // built an element.
                    FastSwitchOffElement_VM cut = null;
                    if (i == 0)
                    {
                        PassiveDeviceStub stub = new PassiveDeviceStub("CyvofenID_cut");
                        cut = new FastSwitchOffElement_VM(stub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                            FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, stub);
                        // With the id-and-device constructor, input 1A starts in the not-used
                        // state.
                        Assert.IsTrue(cut._Input1A.InputNotUsed.Value, "Sichtbarkeit nicht gesetzt");
                    }
                    else if (i == 1)
                    {
                        ProjectStubTemplate pro = new ProjectStubTemplate("CyvofenID_cut");
                        // One DataItemElement per column gives a full stored row: Index 20, no
                        // deactivation, input 1B set to NormalCondition_Low, every other input
                        // NotUsed, and safety outputs alternating false and true.
                        cut = new FastSwitchOffElement_VM(new DataItemElement[] {
                            new DataItemElement(iDataItem_statics.ColumnName_Index, 20),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Deactivation, eFS_Deactivation.NoDeactivation),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Id, "CyvofenID_cut" +
                                DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                                FastSwitchOffControl.Id_Extensions.FastSwitchOffElement),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input1a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input1b, eFS_InputUsage.NormalCondition_Low),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input2a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input2b, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input3a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input3b, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input4a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input4b, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input5a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input5b, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input6a, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_Input6b, eFS_InputUsage.NotUsed),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput1, false),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput2, true),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput3, false),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_SafetyOuput4, true),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_TextName, String.Empty),
                            new DataItemElement(iFastSwitchOffElement_statics.ColumnName_ViewPosition, 0),
                            new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                            new DataItemElement(BindItem.ColumnName_BindTableName, PassiveDevice.Table_Name) }, pro);
                        // Input 1A's mode comes straight from the row, and its flags follow from
                        // it: NotUsed gives InputNotUsed and InputAvailable true, and both
                        // InputHigh and InputLow false.
                        Assert.AreEqual(eFS_InputUsage.NotUsed, cut._Input1A.Mode, "Mode nicht übernommen");
                        // This reads through the public Input1A property while the line above
                        // reads the private _Input1A field, so both paths to the same input are
                        // covered.
                        Assert.IsTrue(cut.Input1A.InputNotUsed.Value, "falsch gesetzt");
                        Assert.IsTrue(cut.Input1A.InputAvailable.Value, "falsch gesetzt");
                        Assert.IsFalse(cut.Input1A.InputHigh.Value, "falsch gesetzt");
                        Assert.IsFalse(cut.Input1A.InputLow.Value, "falsch gesetzt");
                        // For NormalCondition_Low the flags come out as: InputNotUsed false,
                        // InputAvailable true, InputHigh false, InputLow true, so only one of the
                        // level flags is set.
                        Assert.AreEqual(eFS_InputUsage.NormalCondition_Low, cut._Input1B.Mode, "Mode nicht übernommen");
                        Assert.IsFalse(cut._Input1B.InputNotUsed.Value, "falsch gesetzt");
                        Assert.IsTrue(cut._Input1B.InputAvailable.Value, "falsch gesetzt");
                        Assert.IsFalse(cut._Input1B.InputHigh.Value, "falsch gesetzt");
                        Assert.IsTrue(cut._Input1B.InputLow.Value, "falsch gesetzt");
                    }
                    // Both branches must leave an element here before the handler is attached.
                    Assert.IsNotNull(cut, "Darf nicht null sein");
                    // The handler stores the sender in referenceOnCut, and each assert below
                    // compares that stored sender with cut.
                    cut.Event_InputModeChanged += cut_Event_InputElementModeChanged;
                    // Cleared before each change, so a sender stored by an earlier change cannot
                    // make the next assert pass without a new event.
                    referenceOnCut = null;
                    // Setting a flag on input 1A must raise Event_InputModeChanged on the owning
                    // element, with the element itself as sender.
                    cut.Input1A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    // The same set-and-check step follows for the A side of inputs 2 to 6, each
                    // cleared first.
                    cut.Input2A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input3A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input4A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input5A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input6A.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    // In pass 1, input 1B was loaded as NormalCondition_Low, so this pass changes
                    // it through InputNotUsed; pass 0 sets InputHigh like the other inputs.
                    if (i == 0)
                    {
                        cut.Input1B.InputHigh.Value = true;
                    }
                    else
                    {
                        cut.Input1B.InputNotUsed.Value = true;
                    }
                    // Whichever flag was changed, the event must still name cut as sender.
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    // The B sides of inputs 2 to 5 are checked with InputHigh, the same way as the
                    // A sides.
                    cut.Input2B.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input3B.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input4B.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    cut.Input5B.InputHigh.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                    referenceOnCut = null;
                    // Input 6B is switched through InputLow instead of InputHigh, so the event is
                    // also checked for a change of the low flag.
                    cut.Input6B.InputLow.Value = true;
                    Assert.AreSame(referenceOnCut, cut,
                        "Event wurde nicht ausgelöst, bzw. es wurde das Falsche Objekt übergeben");
                }
            }

            /// <summary>
            /// Event handler for Event_InputModeChanged. The as-cast leaves referenceOnCut null
            /// when the sender is not an iFastSwitchOffElement, so the AreSame check then fails.
            /// </summary>
            void cut_Event_InputElementModeChanged(object sender)
            {
                referenceOnCut = sender as iFastSwitchOffElement;
            }

            /// <summary>
            /// Prüft den Id-Getter.
            /// </summary>
            [Test()]
            public void Test_Id()
            {
                // The same stub id as in the other tests, so the expected Id string can be built
                // the same way.
                PassiveDeviceStub stub = new PassiveDeviceStub("CyvofenID_cut");
                FastSwitchOffElement_VM cut = new FastSwitchOffElement_VM(stub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                    FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, stub);
                // Id must return the exact string passed to the constructor, with the device id
                // and both extensions in order.
                Assert.AreEqual(stub.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl +
                    FastSwitchOffControl.Id_Extensions.FastSwitchOffElement, cut.Id, "Id wurde nicht übernommen");
                // Passes cut, the property name "Id", its column name and the sample values
                // "Test1", "Test2" and "Test3" to the shared TestDataItemElementGetOnly helper
                // from iDataItem_Tests.
                iDataItem_Tests.TestDataItemElementGetOnly(cut, "Id", iFastSwitchOffElement_statics.ColumnName_Id, "Test1", new object[] { "Test2", "Test3" });
            }
        }
    }
}
