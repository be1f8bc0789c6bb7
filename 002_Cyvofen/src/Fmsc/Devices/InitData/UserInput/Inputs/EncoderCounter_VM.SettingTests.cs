/*
 * NUnit tests for the encoder/counter view model. They are nested inside EncoderCounter_VM's
 * partial class, which lets them read members such as _pItemsList directly. Each test builds a
 * fresh EncoderCounter_VM from a passive-device stub, a dialog stub and a message stub. Most tests
 * then change SelectedMode, MovementType, the availability flags or a text field and check the
 * properties that depend on them. Modes are chosen through ComboBoxItem entries found in AllModes
 * by matching their Tag or Name against an eEC_Mode member name. Several tests look up the backing
 * data item in _pItemsList, check that its verification snapshot is the current value and is
 * unchanged, and then call iDataItem_Tests.TestDataItemElementTwoWayBinding.
 */
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using NUnit.Framework;
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    /// <summary>
    /// Encoder Counter
    /// </summary>
    public partial class EncoderCounter_VM : iEncoderCounter, iDataItem, iBindItem
    {

        #region Tests

        private partial class Test_EncoderCounter
        {
            /// <summary>
            /// Checks that ConfigEncoderLinearVisibility is derived from the pair SelectedMode and
            /// MovementType. The asserts expect true for EncoderAB_In1_In2 or
            /// EncoderAB0_In1_In2_In3 with Linear movement. They expect false for NotActive, for
            /// CounterInput3, and for either encoder mode with Rotary movement.
            /// </summary>
            [Test]
            public void Test_ConfigEncoderLinearVisibility()
            {
                // The view model's id is the stub's Id followed by the '+'-separated segments
                // Inputs, B and EncoderCounter.
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                // Messages.Global is a static slot shared by all tests, so it is assigned here
                // before the view model is constructed, and the constructor sees this stub.
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());
                // Despite the names, item_counter receives the NotActive entry and item_encoder1
                // the CounterInput3 entry, while item_encoder2 and item_encoder3 hold the two A/B
                // encoder modes.
                ComboBoxItem item_counter = null;
                ComboBoxItem item_encoder1 = null;
                ComboBoxItem item_encoder2 = null;
                ComboBoxItem item_encoder3 = null;
                // Each AllModes entry carries an eEC_Mode member name as a string in its Tag, so
                // Enum.GetName supplies the text to match. An entry matching no branch changes
                // nothing, and a mode absent from AllModes leaves its variable null.
                foreach (ComboBoxItem i in t.AllModes)
                {
                    if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        item_counter = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        item_encoder1 = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        item_encoder2 = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        item_encoder3 = i;
                }

                // A freshly built view model starts hidden, and the next two lines show that the
                // property also accepts a direct write.
                Assert.IsFalse(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Instanzierung nicht korrekt ermittelt");
                t.ConfigEncoderLinearVisibility.Value = true;
                Assert.IsTrue(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear kann nicht gesetzt werden");

                // The manual true set above does not survive: choosing NotActive and then Linear
                // recomputes the value to false, so the visibility follows these two inputs rather
                // than the last direct write.
                t.SelectedMode.Value = item_counter;
                t.MovementType.Value = eEC_MovementType.Linear;
                Assert.IsFalse(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface aus != false");
                // MovementType is switched to Rotary before the mode change, so the next assert
                // sees the encoder mode combined with Rotary. Swapping the two lines would test
                // Linear instead.
                t.MovementType.Value = eEC_MovementType.Rotary;
                t.SelectedMode.Value = item_encoder2;
                Assert.IsFalse(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface = EncoderAB_In1_In2 && Rotary != false");
                t.MovementType.Value = eEC_MovementType.Linear;
                Assert.IsTrue(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface = EncoderAB_In1_In2 && Linear != true");
                // Same order as above: Rotary first, then EncoderAB0_In1_In2_In3, so the false
                // check covers that combination before Linear turns it on.
                t.MovementType.Value = eEC_MovementType.Rotary;
                t.SelectedMode.Value = item_encoder3;
                Assert.IsFalse(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface = EncoderAB0_In1_In2_In3 && Rotary != false");
                t.MovementType.Value = eEC_MovementType.Linear;
                Assert.IsTrue(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface = EncoderAB0_In1_In2_In3 && Linear != true");
                // Only the mode changes here while Linear stays set, showing that CounterInput3
                // alone is enough to hide the linear configuration.
                t.SelectedMode.Value = item_encoder1;
                Assert.IsFalse(t.ConfigEncoderLinearVisibility.Value, "Sichtbarkeit der ConfigEncoderLinear bei Interface = CounterInput3 && Linear != false");
            }

            /// <summary>
            /// Mirror of the linear test for ConfigEncoderRotaryVisibility. It expects true for the
            /// two A/B encoder modes with Rotary movement, and false for NotActive, for
            /// CounterInput3 and for either encoder mode with Linear movement. Setup and mode
            /// lookup match the linear test.
            /// </summary>
            [Test]
            public void Test_ConfigEncoderRotaryVisibility()
            {
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());
                ComboBoxItem item_counter = null;
                ComboBoxItem item_encoder1 = null;
                ComboBoxItem item_encoder2 = null;
                ComboBoxItem item_encoder3 = null;
                foreach (ComboBoxItem i in t.AllModes)
                {
                    if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        item_counter = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        item_encoder1 = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        item_encoder2 = i;
                    else if ((string)i.Tag == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        item_encoder3 = i;
                }

                Assert.IsFalse(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Instanzierung nicht korrekt ermittelt");
                t.ConfigEncoderRotaryVisibility.Value = true;
                Assert.IsTrue(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary kann nicht gesetzt werden");

                // As in the linear test, the direct true is overwritten once mode and movement
                // type are set; NotActive with Rotary must give false.
                t.SelectedMode.Value = item_counter;
                t.MovementType.Value = eEC_MovementType.Rotary;
                Assert.IsFalse(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface aus != false");
                // Linear is set before choosing EncoderAB_In1_In2 so the assert covers encoder
                // plus Linear; switching to Rotary afterwards turns the visibility on.
                t.MovementType.Value = eEC_MovementType.Linear;
                t.SelectedMode.Value = item_encoder2;
                Assert.IsFalse(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface = EncoderAB_In1_In2 && Linear != false");
                t.MovementType.Value = eEC_MovementType.Rotary;
                Assert.IsTrue(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface = EncoderAB_In1_In2 && Rotary != true");
                t.MovementType.Value = eEC_MovementType.Linear;
                t.SelectedMode.Value = item_encoder3;
                Assert.IsFalse(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface = EncoderAB0_In1_In2_In3 && Linear != false");
                t.MovementType.Value = eEC_MovementType.Rotary;
                Assert.IsTrue(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface = EncoderAB0_In1_In2_In3 && Rotary != true");
                // CounterInput3 with Rotary still set must hide it, so this mode decides the
                // result regardless of movement type.
                t.SelectedMode.Value = item_encoder1;
                Assert.IsFalse(t.ConfigEncoderRotaryVisibility.Value, "Sichtbarkeit der ConfigEncoderRotary bei Interface = CounterInput3 && Rotary != false");
            }

            /// <summary>
            /// Checks that CountingDirection starts as Normal and that its backing data item
            /// COUNTING_DIRECTION is unmodified after construction. It then checks that the
            /// property and the data item stay linked in both directions for Inverse and Normal.
            /// </summary>
            [Test]
            public void Test_CountingDirection()
            {
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());

                Assert.AreEqual(eEC_CountingDirection.Normal, t.CountingDirection.Value, "CountingDirection bei Instanzierung nicht korrekt ermittelt");
                // The data item is found by name in _pItemsList and cast with as. If no item has
                // that name, or the item does not implement IVerificationValue, data is null and
                // the next line throws a NullReferenceException.
                IVerificationValue data = t._pItemsList.FirstOrDefault(item => item.Name == "COUNTING_DIRECTION") as IVerificationValue;
                // AreSame compares references, so the verification snapshot must be the very
                // object held as Value. VerificationValueIsChanged must be false, meaning
                // construction leaves nothing marked as edited.
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // The helper receives the view model, the property name, the data item name and
                // the sample values; for this enum the two members Inverse and Normal are passed.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(t, "CountingDirection", "COUNTING_DIRECTION", eEC_CountingDirection.Inverse, eEC_CountingDirection.Normal);
            }

            /// <summary>
            /// Checks the Resolution range for each mode: Min 1 to Max 1 with text "1" after
            /// construction, and Min 2 to Max 9 once EncoderAB_In1_In2 is chosen.
            /// </summary>
            [Test]
            public void Test_Resolution()
            {
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());

                Assert.AreEqual("1", t.Resolution.TextValue, "Resolution bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.Resolution.Min, "Resolution Min bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.Resolution.Max, "Resolution Max bei Instanzierung nicht korrekt ermittelt");
                IVerificationValue data = t._pItemsList.FirstOrDefault(item => item.Name == "RESOLUTION") as IVerificationValue;
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // FirstOrDefault compares each Tag with the enum member's ToString, which gives
                // the same name as Enum.GetName in the loops above; a missing entry yields null.
                ComboBoxItem encoder_simple = t.AllModes.FirstOrDefault(item => (string)item.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2.ToString());
                t.SelectedMode.Value = encoder_simple;
                // Worked example: the range moves from Min 1, Max 1 to Min 2, Max 9. TextValue
                // stays "1", and the verification snapshot is still the same object and unchanged.
                // A mode switch therefore adjusts the limits without rewriting the stored value.
                Assert.AreEqual("1", t.Resolution.TextValue, "Resolution bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(2, t.Resolution.Min, "Resolution Min bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(9, t.Resolution.Max, "Resolution Max bei Instanzierung nicht korrekt ermittelt");
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");


                // Resolution's binding check is given int samples: 100, 10, 1000, 324 and 123456.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(t, "Resolution", "RESOLUTION", 100,10,1000,324,123456);
            }

            /// <summary>
            /// Checks that StandstillSpeed's upper limit follows MaximumSpeed. It starts at Min 1
            /// to Max 1 and becomes Min 1 to Max 123 after the mode switches to EncoderAB_In1_In2
            /// and MaximumSpeed's text is set to "123".
            /// </summary>
            [Test]
            public void Test_StandstillSpeed()
            {
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());

                Assert.AreEqual("1", t.StandstillSpeed.TextValue, "StandstillSpeed bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.StandstillSpeed.Min, "StandstillSpeed Min bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.StandstillSpeed.Max, "StandstillSpeed Max bei Instanzierung nicht korrekt ermittelt");
                IVerificationValue data = t._pItemsList.FirstOrDefault(item => item.Name == "STANDSTILL_SPEED") as IVerificationValue;
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                ComboBoxItem encoder_simple = t.AllModes.FirstOrDefault(item => (string)item.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2.ToString());
                // The mode is chosen before MaximumSpeed is written. The Max assert below then
                // reads 123, the number typed into MaximumSpeed, while Min stays 1 and the text
                // stays "1".
                t.SelectedMode.Value = encoder_simple;
                t.MaximumSpeed.TextValue = "123";
                Assert.AreEqual("1", t.StandstillSpeed.TextValue, "StandstillSpeed bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.StandstillSpeed.Min, "StandstillSpeed Min bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(123, t.StandstillSpeed.Max, "StandstillSpeed Max bei Instanzierung nicht korrekt ermittelt");
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // StandstillSpeed's binding check uses the same int samples as Resolution.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(t, "StandstillSpeed", "STANDSTILL_SPEED", 100, 10, 1000, 324, 123456);
            }

            /// <summary>
            /// Checks MaximumSpeed: Min 1 to Max 1 after construction, and Min 1 to Max 3000 after
            /// switching to CounterInput3, with the text and verification data left as they were.
            /// </summary>
            [Test]
            public void Test_MaximumSpeed()
            {
                EncPassiveDeviceStubTemplate pd = new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut");
                Messages.Global = new MessagesStub("testmsg");

                EncoderCounter_VM t = new EncoderCounter_VM(pd.Id + "+Inputs+B+EncoderCounter", pd, new dialogStub());

                Assert.AreEqual("1", t.MaximumSpeed.TextValue, "MaximumSpeed bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.MaximumSpeed.Min, "MaximumSpeed Min bei Instanzierung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.MaximumSpeed.Max, "MaximumSpeed Max bei Instanzierung nicht korrekt ermittelt");
                IVerificationValue data = t._pItemsList.FirstOrDefault(item => item.Name == "MAXIMUM_SPEED") as IVerificationValue;
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // encoder_2 holds the CounterInput3 entry, not one of the A/B encoder modes.
                ComboBoxItem encoder_2 = t.AllModes.FirstOrDefault(item => (string)item.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3.ToString());
                t.SelectedMode.Value = encoder_2;
                Assert.AreEqual("1", t.MaximumSpeed.TextValue, "MaximumSpeed nach umschaltung nicht korrekt ermittelt");
                Assert.AreEqual(1, t.MaximumSpeed.Min, "MaximumSpeed Min nach umschaltung nicht korrekt ermittelt");
                Assert.AreEqual(3000, t.MaximumSpeed.Max, "MaximumSpeed Max nach umschaltung nicht korrekt ermittelt");
                Assert.AreSame(data.Value, data.VerificationValue, "Verification Value wurde nicht gesetzt");
                Assert.IsFalse(data.VerificationValueIsChanged, "Changed eigenschaft nicht gesetzt");

                // Unlike Resolution and StandstillSpeed, MaximumSpeed's binding check is given its
                // samples as strings.
                iDataItem_Tests.TestDataItemElementTwoWayBinding(t, "MaximumSpeed", "MAXIMUM_SPEED", "100", "10", "1000", "324", "123456");
            }

            /// <summary>
            /// Checks that each of the three availability flags enables or disables one AllModes
            /// entry. With all flags true, each of the four entries is enabled. Clearing one flag
            /// disables only its own entry, and NotActive stays enabled in every case.
            /// </summary>
            [Test]
            public void Test_CounterEncoder_Availability()
            {
                Messages.Global = new MessagesStub("testmsg");
                // Here the id is written as a literal string rather than built from the stub's Id,
                // and Messages.Global is set before the stub device is created.
                EncoderCounter_VM t = new EncoderCounter_VM(
                    "Cyvofen_Id_cut+Inputs+B+EncoderCounter",
                    new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"),
                    new dialogStub()
                    );
                // All three flags are set true first, so each later block starts from a known
                // state with every entry enabled.
                t.CounterModeAvailable = true;
                t.Encoder_A_B_ModeAvailable = true;
                t.Encoder_A_B_0_ModeAvailable = true;

                Assert.AreEqual(4, t.AllModes.Count, "Erwarte Anzahl der ComboBoxItems stimmt nicht");
                // These loops match on item.Name instead of Tag, so an entry's Name must carry the
                // eEC_Mode member name for its assert to run.
                foreach (ComboBoxItem item in t.AllModes)
                {
                    if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        Assert.IsTrue(item.IsEnabled, "Muss immer Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                }

                // CounterModeAvailable governs the CounterInput3 entry: turning it off disables
                // only that item.
                t.CounterModeAvailable = false;
                foreach (ComboBoxItem item in t.AllModes)
                {
                    if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        Assert.IsTrue(item.IsEnabled, "Muss immer Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        Assert.IsFalse(item.IsEnabled, "Muss Deaktiviert sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                }
                // Each flag is restored to true before the next one is cleared, so exactly one
                // entry is disabled per check; the last flag is left false because the test ends
                // there.
                t.CounterModeAvailable = true;

                // Encoder_A_B_ModeAvailable governs only the EncoderAB_In1_In2 entry.
                t.Encoder_A_B_ModeAvailable = false;
                foreach (ComboBoxItem item in t.AllModes)
                {
                    if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        Assert.IsTrue(item.IsEnabled, "Muss immer Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        Assert.IsFalse(item.IsEnabled, "Muss Deaktiviert sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                }
                t.Encoder_A_B_ModeAvailable = true;

                // Encoder_A_B_0_ModeAvailable governs only the EncoderAB0_In1_In2_In3 entry.
                t.Encoder_A_B_0_ModeAvailable = false;
                foreach (ComboBoxItem item in t.AllModes)
                {
                    if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive))
                        Assert.IsTrue(item.IsEnabled, "Muss immer Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2))
                        Assert.IsTrue(item.IsEnabled, "Muss Aktiv sein");
                    else if (item.Name == Enum.GetName(typeof(eEC_Mode), eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3))
                        Assert.IsFalse(item.IsEnabled, "Muss Deaktiviert sein");
                }
            }

            /// <summary>
            /// Only checks that UpdateHelperPre_All on a freshly built view model returns a
            /// non-null IUpdateResult; the result's contents are not inspected.
            /// </summary>
            [Test]
            public void Test_UpdateHelperPre_All()
            {
                Messages.Global = new MessagesStub("STub");
                EncoderCounter_VM t = new EncoderCounter_VM(
                    "Cyvofen_Id_cut+Inputs+B+EncoderCounter",
                    new EncPassiveDeviceStubTemplate("Cyvofen_Id_cut"),
                    new dialogStub()
                    );
                IUpdateResult r = t.UpdateHelperPre_All();
                Assert.AreNotEqual(null, r, "UpdateHelperPre_All Methode gibt null zurück");
            }

        }

        #endregion Test
    }
}
