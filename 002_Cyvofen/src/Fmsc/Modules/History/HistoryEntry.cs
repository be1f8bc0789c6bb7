/*
 * Holds one history record of project name, timestamp and hash, set once through the constructor.
 * Equality compares the hash bytes, the project name and the time down to the minute, ignoring
 * seconds and finer parts. The == and != operators route through Equals with null handling, and
 * GetHashCode uses the same name and minute-level time so equal entries hash alike. The nested
 * NUnit fixture builds entries with SHA-1 hashes of date values and checks the constructor, Equals
 * and both operators.
 */
using System;
using System.Linq;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.History
{
    public class HistoryEntry : iHistoryEntry
    {
        public HistoryEntry(String projectName, DateTime dateTime, byte[] hash)
        {
            ProjectName = projectName;
            DateTime = dateTime;
            // The array is stored as given, so Hash returns that same array and later changes made
            // to it by the caller show through.
            Hash = hash;
        }

        public String ProjectName { get; private set; }
        public DateTime DateTime { get; private set; }
        public byte[] Hash { get; private set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Any iHistoryEntry is accepted, not only HistoryEntry, so other implementations are
            // compared by the same fields.
            if (!(obj is iHistoryEntry))
            {
                return false;
            }

            iHistoryEntry historyEntry = obj as iHistoryEntry;

            // SequenceEqual compares contents rather than references; it needs both Hash arrays to
            // be non-null, and ProjectName below must be non-null on this side.
            if (!Hash.SequenceEqual(historyEntry.Hash))
            {
                return false;
            }
            if (!ProjectName.Equals(historyEntry.ProjectName))
            {
                return false;
            }
            // Time is compared field by field up to the minute, so 12:08:00 and 12:08:59 on the
            // same day count as equal; the DateTime Kind is not compared either.
            if (DateTime.Year != historyEntry.DateTime.Year)
            {
                return false;
            }
            if (DateTime.Month != historyEntry.DateTime.Month)
            {
                return false;
            }
            if (DateTime.Day != historyEntry.DateTime.Day)
            {
                return false;
            }
            if (DateTime.Hour != historyEntry.DateTime.Hour)
            {
                return false;
            }
            if (DateTime.Minute != historyEntry.DateTime.Minute)
            {
                return false;
            }
            return true;
        }

        public static bool operator ==(HistoryEntry a, HistoryEntry b)
        {
            // ReferenceEquals avoids calling this overloaded operator again; two nulls are equal,
            // while a null left side against a non-null right side is not.
            if (ReferenceEquals(a, null))
            {
                return ReferenceEquals(b, null);
            }
            // A non-null left side defers to Equals, which returns false for a null right side.
            return a.Equals(b);
        }

        public static bool operator !=(HistoryEntry a, HistoryEntry b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Built from the project name and the time to the minute, so entries that are equal under
        /// Equals have the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap around on overflow instead of throwing when
            // the build checks arithmetic.
            unchecked
            {
                // A null name contributes 0. Leaving out Hash keeps the code consistent with
                // Equals, since entries that differ only in hash simply share a hash code.
                int hash = ProjectName == null ? 0 : ProjectName.GetHashCode();
                hash = hash * 31 + DateTime.Year;
                hash = hash * 31 + DateTime.Month;
                hash = hash * 31 + DateTime.Day;
                hash = hash * 31 + DateTime.Hour;
                hash = hash * 31 + DateTime.Minute;
                return hash;
            }
        }

        [TestFixture]
        class Test_HistoryEntry
        {
            [Test]
            public void Test_HistoryEntry_Constructor()
            {
                DateTime dateTime = new DateTime(2013, 1, 10, 12, 8, 0);
                byte[] sha1Hash = generateSHA1(dateTime);

                // The constructor test expects each value back unchanged, the hash as the very
                // same array.
                HistoryEntry cut = new HistoryEntry("TestName", dateTime, sha1Hash);

                Assert.AreEqual(dateTime, cut.DateTime, "Datum falsch");
                Assert.AreEqual(sha1Hash, cut.Hash, "Hash falsch");
                Assert.AreEqual("TestName", cut.ProjectName, "Name falsch");
            }

            [Test]
            public void Test_HistoryEntry_Equals()
            {
                DateTime dateTime = new DateTime(2013, 1, 10, 12, 8, 0);
                byte[] sha1Hash = generateSHA1(dateTime);
                HistoryEntry cut = new HistoryEntry("TestName", dateTime, sha1Hash);
                HistoryEntry gleich = new HistoryEntry("TestName", dateTime, sha1Hash);
                // Each of the three unequal entries differs from cut in exactly one field, year,
                // hash or name, so each Equals check exercises one comparison on its own.
                HistoryEntry ungleichDateTim = new HistoryEntry("TestName", new DateTime(2014, 1, 10, 12, 8, 0), sha1Hash);
                HistoryEntry ungleichHash = new HistoryEntry("TestName", dateTime, generateSHA1(new DateTime(2018, 1, 10, 12, 8, 0)));
                HistoryEntry ungleichname = new HistoryEntry("TestName1", dateTime, sha1Hash);

                Assert.IsFalse(cut.Equals(null), "Equals meldet bei Vergleich mit null nicht false");
                Assert.IsTrue(cut.Equals(gleich), "Equals meldet bei Vergleich mit Datengleichem Element False");
                Assert.IsFalse(cut.Equals(ungleichDateTim), "Equals meldet bei Vergleich mit nicht Datengleichem Element true");
                Assert.IsFalse(cut.Equals(ungleichHash), "Equals meldet bei Vergleich mit nicht Datengleichem Element true");
                Assert.IsFalse(cut.Equals(ungleichname), "Equals meldet bei Vergleich mit nicht Datengleichem Element true");
                Assert.IsFalse(cut.Equals(new Object()), "Equals meldet bei Vergleich mit anderm Datentyp nicht false");
            }

            [Test]
            public void Test_HistoryEntry_operatorGleich()
            {
                DateTime dateTime = new DateTime(2013, 1, 10, 12, 8, 0);
                byte[] sha1Hash = generateSHA1(dateTime);
                HistoryEntry cut = new HistoryEntry("TestName", dateTime, sha1Hash);
                HistoryEntry gleich = new HistoryEntry("TestName", dateTime, sha1Hash);
                HistoryEntry ungleichDateTim = new HistoryEntry("TestName", new DateTime(2014, 1, 10, 12, 8, 0), sha1Hash);
                HistoryEntry ungleichHash = new HistoryEntry("TestName", dateTime, generateSHA1(new DateTime(2018, 1, 10, 12, 8, 0)));
                HistoryEntry ungleichname = new HistoryEntry("TestName1", dateTime, sha1Hash);

                // Comparing with the null literal binds to the HistoryEntry overload, which takes
                // its non-null left path and returns Equals(null), so the result is false.
                if (cut == null)
                {
                    Assert.Fail("Vergleich mit NULL liefert falsches Ergebniss");
                }
                if (!(cut == gleich))
                {
                    Assert.Fail("Vergleich  mit Datengleichem Element liefert falsches Ergebniss");
                }
                if (cut == ungleichDateTim)
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }
                if (cut == ungleichHash)
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }
                if (cut == ungleichname)
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }

                // != is the negation of ==, so each case is checked again with the opposite
                // expectation.
                if (!(cut != null))
                {
                    Assert.Fail("Vergleich mit NULL liefert falsches Ergebniss");
                }
                if (cut != gleich)
                {
                    Assert.Fail("Vergleich  mit Datengleichem Element liefert falsches Ergebniss");
                }
                if (!(cut != ungleichDateTim))
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }
                if (!(cut != ungleichHash))
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }
                if (!(cut != ungleichname))
                {
                    Assert.Fail("Vergleich  mit nicht Datengleichem Element liefert falsches Ergebniss");
                }
            }

            /// <summary>
            /// Hashes year, month, day, hour, minute and second as 4-byte integers from
            /// BitConverter, so entries for different dates get different hash arrays.
            /// </summary>
            private byte[] generateSHA1(DateTime dateTime)
            {
                System.Collections.Generic.List<byte> dataToHash = new System.Collections.Generic.List<byte>();
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Year));
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Month));
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Day));
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Hour));
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Minute));
                dataToHash.AddRange(BitConverter.GetBytes(dateTime.Second));

                System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                byte[] sha1Hash = sha.ComputeHash(dataToHash.ToArray());
                return sha1Hash;
            }
        }
    }
}
