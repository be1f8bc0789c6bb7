/*
 * Extends a data item element with a second, separately stored verification value that starts out
 * equal to the element's value and has its own change flag. Assigning the verification value
 * stores it and raises the flag only when object.Equals reports a difference, so re-assigning the
 * stored value leaves the flag clear. The nested NUnit fixture checks that the base Value and
 * IsChanged stay independent of the verification value and its flag, in both directions.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using NUnit.Framework;
namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class DataItemElementVerificationValue : DataItemElement, IVerificationValue
    {
        /// <summary>
        /// Holds the verification value as a reference of its own, while the base element keeps
        /// Value, so assigning one does not move the other: the tests set -17 here while Value
        /// stays -5.
        /// </summary>
        object _Value;

        /// <summary>
        /// Both sides start from the same argument and VerificationValueIsChanged starts false, so
        /// a fresh element reports no change on either side.
        /// </summary>
        public DataItemElementVerificationValue(string columnName, object value) : base( columnName, value) { _Value = value; }

        #region IVerificationValue Members

        public object VerificationValue
        {
            get { return _Value; }
            set
            {
                // übegben Wert im Vergleich zum gespeicherten prüfen.
                if (! object.Equals(value, _Value))
                {
                    // object.Equals compares boxed numbers by type as well as value, so a boxed
                    // int and a boxed uint holding the same number count as different and do raise
                    // the flag.
                    _Value = value;
                    // The setter only ever raises the flag. Going from -15 to -17 and back to -15
                    // raises it again rather than clearing it, so only an explicit assignment to
                    // VerificationValueIsChanged resets it.
                    VerificationValueIsChanged = true;
                }
                
            }
        }

        /// <summary>
        /// Gibt an, ob der Verifizierungswert seit dem Laden verändert wurde.
        /// </summary>
        public bool VerificationValueIsChanged { get; set; }

        #endregion

        #region Unit TEsts
        [TestFixture]
        class DataItemElementVerificationValueTest
        {
            [Test]
            public void Test_Constructor()
            {
                DataItemElementVerificationValue cut = null;

                cut = new DataItemElementVerificationValue("test", 1.5);
                Assert.AreEqual(1.5, cut.VerificationValue, "Value nicht übernommen");
                Assert.IsFalse(cut.VerificationValueIsChanged, "Changed ist falsch");
                Assert.AreEqual(1.5, cut.Value, "Value verändert");
                Assert.IsFalse(cut.IsChanged, "Changed ist falsch");

                cut = new DataItemElementVerificationValue("test", "TestString");
                Assert.AreEqual("TestString", cut.VerificationValue, "Value nicht übernommen");
                Assert.IsFalse(cut.VerificationValueIsChanged, "Changed ist falsch");
                Assert.AreEqual("TestString", cut.Value, "Value verändert");
                Assert.IsFalse(cut.IsChanged, "Changed ist falsch");
            }

            [Test ]
            public void Test_VerificationValue()
            {
                DataItemElementVerificationValue cut = null;

                cut = new DataItemElementVerificationValue("test", -5);
                cut.VerificationValue = -17 ;
                Assert.AreEqual(-17 , cut.VerificationValue, "Value nicht übernommen");
                Assert.AreEqual(-5, cut.Value, "Value verändert");

                cut = new DataItemElementVerificationValue("test1", 100);
                cut.Value = 3;
                Assert.AreEqual(3, cut.Value, "Value nicht übernommen");
                Assert.AreEqual(100, cut.VerificationValue, "Value verändert");
            }

            [Test]
            public void Test_VerificationValueIsChanged()
            {
                DataItemElementVerificationValue cut = null;

                cut = new DataItemElementVerificationValue("test", 0);
                cut.VerificationValueIsChanged = true;
                Assert.IsTrue(cut.VerificationValueIsChanged, "IsChanged nicht gesetzt");
                cut.VerificationValueIsChanged = false;
                Assert.IsFalse(cut.VerificationValueIsChanged, "IsChanged nicht gesetzt");

                cut = new DataItemElementVerificationValue("test", -15);
                cut.VerificationValue = -15;
                Assert.IsFalse(cut.VerificationValueIsChanged, "Changed wurde gesetzt");
                Assert.IsFalse(cut.IsChanged, "Changed wurde gesetzt");
                cut.VerificationValue = -17;
                Assert.IsTrue(cut.VerificationValueIsChanged, "Changed wurde nicht gesetzt");
                Assert.IsFalse(cut.IsChanged, "Changed wurde gesetzt");

                // Setting the base Value to what it already holds leaves IsChanged false. Changing
                // it raises IsChanged but never the verification flag.
                cut = new DataItemElementVerificationValue("test1",100);
                cut.Value = 100;
                Assert.IsFalse(cut.IsChanged, "Changed wurde gesetzt");
                Assert.IsFalse(cut.VerificationValueIsChanged, "Changed wurde gesetzt");
                cut.Value = 10;
                Assert.IsTrue(cut.IsChanged, "Changed wurde gesetzt");
                Assert.IsFalse(cut.VerificationValueIsChanged, "Changed wurde gesetzt");
            }
        }
        #endregion
    }
}
