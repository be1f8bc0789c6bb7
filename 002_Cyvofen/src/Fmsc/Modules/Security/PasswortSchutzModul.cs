/*
 * Stores and checks the FMSC password settings as one flat byte image kept in the inherited
 * _BinData. The image holds a debug flag, a protection level, a PBKDF2 iteration count, and then a
 * length-prefixed hash and salt for the full-access password followed by the same pair for the
 * read-only password, closed by module number 100 and a CRC. Every reader goes through
 * getPreviousBinaryData, which parses both password slots by walking the length fields. Every
 * writer first calls ResetBinData and then rebuilds the whole image with createBinaryData, copying
 * over whatever it does not change. Public mutators raise EventDataIsChanged only when they
 * actually wrote something, and the nested NUnit fixture pins the byte layout and these rules.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;

using System.Text.RegularExpressions;

using Cyvofen.Core;
using FE = Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Binary;

using System.Security.Cryptography;


namespace Cyvofen.Fmsc.Modules.Security
{
    /// <summary>
    /// Modul zur Konfiguration des Passwortschutzes des FMSC
    /// </summary>
    public class PasswortSchutzModul : Modul
    {
        #region Constants

        /// <summary>
        /// regexp für die passwort kriterien
        /// </summary>
        private const string _PASSWORD_VERIFICATION_REGEXP = @"^.{6,}$"; 

        /// <summary>
        /// Iterations für den KeyDerivation
        /// </summary>
        public static readonly uint ITERATIONS = 1000;

        /// <summary>
        /// Länge des Salt in Bytes
        /// </summary>
        public static readonly ushort SALT_BYTE_SIZE = 24;


        /// <summary>
        /// Länge des Hash in Bytes
        /// </summary>
        public static readonly ushort HASH_BYTE_SIZE = 24;
        
        /// <summary>
        /// Six is also the lower bound in the expression ^.{6,}$ that verifyPasswordComplexityRules
        /// applies when a password is set; that expression sets no upper bound.
        /// </summary>
        public const uint MinPasswordLength = 6;
        public const uint MaxPasswordLength = 20;

        #endregion

        #region Test

        /// <summary>
        /// Test Klasse für diesen Modul
        /// </summary>
        [NUnit.Framework.TestFixture]
        class Test_PasswortSchutzModul
        {
            #region Private Methods

            /// <summary>
            /// hilfsmethode zum generieren zurückgesetzer Binärdaten
            /// </summary>
            /// <returns>bindaten</returns>
            private byte[] generateResetData(byte enableDebug = 1)
            {
                // Builds the expected image of a freshly built or fully reset module. It holds the
                // debug byte, level byte 0, the iteration count, and four zero length fields in
                // the order full-access hash, full-access salt, read-only hash, read-only salt. No
                // hash or salt bytes follow any of them. The module number and CRC come last,
                // which makes 14 field bytes before the trailer.
                BinaryData retVal = new BinaryData();
                retVal.Add(enableDebug);
                retVal.Add((byte)0);
                retVal.Add(BitConverter.GetBytes(ITERATIONS));
                // Each zero length means no data bytes follow, so the four size fields sit back to
                // back at offsets 6, 8, 10 and 12.
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.AddModuleNr(100);
                retVal.AddCRC();
                return retVal.ToByteArray();
            }


            /// <summary>
            /// hilfsmethode zum generieren von bindaten
            /// </summary>
            private byte[] generateResetReadOnlyPasswordData(byte enableDebug, byte[] hashFullAccess, byte[] saltFullAccess)
            {
                // Expected image after ResetReadOnlyPassword. The full-access length, hash, salt
                // length and salt are kept, and the two read-only length fields are zero. The
                // level byte is 0 because the tests inject Level_0 data before resetting.
                BinaryData retVal = new BinaryData();
                retVal.Add(enableDebug);
                retVal.Add((byte)0);
                retVal.Add(BitConverter.GetBytes(ITERATIONS));
                retVal.Add(BitConverter.GetBytes(HASH_BYTE_SIZE));
                retVal.Add(hashFullAccess);
                retVal.Add(BitConverter.GetBytes(SALT_BYTE_SIZE));
                retVal.Add(saltFullAccess);
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.Add(BitConverter.GetBytes((ushort)0));
                retVal.AddModuleNr(100);
                retVal.AddCRC();
                return retVal.ToByteArray();
            }


            /// <summary>
            /// hilfsmethode zum generieren von bindaten
            /// </summary>
            private void generateBinData(byte enableDebug, PasswortSchutzModul cut, byte protectionLevel, byte[] hashFullAccess, byte[] saltFullAccess, byte[] hashReadOnly, byte[] saltReadOnly)
            {
                // Writes a complete image with both slots filled straight into the module's
                // _BinData. ResetBinData runs first because Add appends, so without it the new
                // bytes would land behind the old image. The tests use it to fake a stored
                // protection level without going through SetPassword.
                cut._BinData.ResetBinData();
                cut._BinData.Add(enableDebug);
                cut._BinData.Add(protectionLevel);
                cut._BinData.Add(BitConverter.GetBytes(ITERATIONS));
                cut._BinData.Add(BitConverter.GetBytes(HASH_BYTE_SIZE));
                cut._BinData.Add(hashFullAccess);
                cut._BinData.Add(BitConverter.GetBytes(SALT_BYTE_SIZE));
                cut._BinData.Add(saltFullAccess);
                cut._BinData.Add(BitConverter.GetBytes(HASH_BYTE_SIZE));
                cut._BinData.Add(hashReadOnly);
                cut._BinData.Add(BitConverter.GetBytes(SALT_BYTE_SIZE));
                cut._BinData.Add(saltReadOnly);
                cut._BinData.AddModuleNr(100);
                cut._BinData.AddCRC();
            }

            #endregion

            #region Test_PasswortSchutzModul_Constructor_Empty
            /// <summary>
            /// Test des Standard Konstruktors
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_Constructor_Empty()
            {
                // The default constructor must produce exactly the bytes of generateResetData,
                // length first and then each byte.
                PasswortSchutzModul psm = new PasswortSchutzModul();
                byte[] bindatenStrom = generateResetData();
                BinaryData bindaten = new BinaryData();
                bindaten.Add(bindatenStrom);
                
                NUnit.Framework.Assert.AreEqual(bindaten.Size, psm.BinData.Length, "Die Größe der BinData ist falsch");
                for (uint i = 0; i < bindaten.Size; i++)
                {
                    NUnit.Framework.Assert.AreEqual(bindaten.GetByte(i), psm.BinData[i], "Der Inhalt der BinData an Stelle " + i.ToString() + " ist falsch");
                }

            }
            #endregion

            #region Test_PasswortSchutzModul_Constructor_FromStream
            /// <summary>
            /// Test des Konstruktors, mit dem das Modul einen Binärstrom übernimmt
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_Constructor_FromStream()
            {
                
                PasswortSchutzModul psm;
                // The first GenerateStream argument here is 101. The constructor is expected to
                // reject it, because it accepts only module number 100.
                Stream modulStrom = Modul.Test_Modul.GenerateStream(101, false, false, true, true, generateResetData());
                bool aufgetreten = false;
                try
                {
                    new PasswortSchutzModul(modulStrom);
                }
                catch (Exception e)
                {
                    // The constructor throws Error(_pEC, 1u, 2u), and the test reads it back as
                    // ErrorID 1 and MethodID 2. So the second Error argument is the error ID and
                    // the third the method ID. ClassID 120 comes from the ErrorConfig built with
                    // 120u.
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE.FE_ErrorException), e, "FE_ErrorException erwartet");
                    NUnit.Framework.Assert.AreEqual(120, ((FE.FE_ErrorException)e).error.ClassID, "Error meldet falsche Class ID");
                    NUnit.Framework.Assert.AreEqual(2, ((FE.FE_ErrorException)e).error.MethodID, "Error meldet falsche Method ID");
                    NUnit.Framework.Assert.AreEqual(1, ((FE.FE_ErrorException)e).error.ErrorID, "Error meldet falsche Error ID");
                    aufgetreten = true;
                }
                NUnit.Framework.Assert.IsTrue(aufgetreten, "Trotz falscher ModuleNumber wurde keine Exception ausgelöst");

                BinaryData bindaten = new BinaryData(generateResetData());

                // With module number 100 the stream is accepted, and the module must keep the
                // image from the stream byte for byte.
                modulStrom = Modul.Test_Modul.GenerateStream(100, false, false, true, true, bindaten.ToByteArray());
                psm = new PasswortSchutzModul(modulStrom);
                NUnit.Framework.Assert.AreEqual(bindaten.Size, psm.BinData.Length, "Die Länge der im Modul gespeicherten Bindaten entspricht nicht der Länge der Bindaten im Stream");
                NUnit.Framework.Assert.AreEqual(bindaten, new BinaryData(psm.BinData), "Die im Modul gespeicherten Bindaten entsprechen nicht den Bindaten im Stream");
            }
            #endregion

            #region Test_PasswortSchutzModul_ModulNr
            /// <summary>
            /// Test ModulNummer
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_ModulNr()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();

                // ModulNumber comes from _Modulnr, which setInitialCPUState fixes at 100.
                NUnit.Framework.Assert.AreEqual(psm.ModulNumber, 100, "Es wird nicht die korrekte Modul Nr zurückgegeben");
            }
            #endregion

#region Checks

            /// <summary>
            /// checked die modulnummer in den bindaten
            /// </summary>
            /// <param name="psm">modul</param>
            private void checkModulNrInBindata(PasswortSchutzModul psm)
            {
                // The helper reads the module number as a UInt32 eight bytes before the end, so it
                // expects four more bytes to follow the module number.
                byte[] bindaten = psm._BinData.ToByteArray();
                UInt32 modulennummer = BitConverter.ToUInt32(bindaten, bindaten.Length - 8);
                NUnit.Framework.Assert.AreEqual(100, modulennummer, "Falsche Modulnummer in den Bindaten");
            }
#endregion

            #region Test_PasswortSchutzModul_SetPassword
            /// <summary>
            /// Test für das setzen vom Passwort
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_SetPassword()
            {
                // These are fixed offsets in the image. Iterations start at 2, the full-access
                // hash length is at 6, and the full-access hash starts at 8. With a 24-byte hash,
                // 10 + 24 = 34 is where the full-access salt begins, after its 2-byte length at
                // 32.
                int bindatenIterationen = 2;
                int bindatenHashSize = 6;
                int bindatenFullAccess = 8;
                int bindatenReadonly = 10;

                PasswortSchutzModul psm = new PasswortSchutzModul();
                // "dnakL" has five characters and fails ^.{6,}$, so nothing is written and
                // PasswortUngültig comes back.
                PasswordActionResult par = psm.SetPassword("dnakL");
                
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.PasswortUngültig, par, "Ein zu kurzes Passwort wird nicht zurückgewiesen");

                psm = new PasswortSchutzModul();

                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };

                // The read-only password is set first so that the later full-access set has a
                // filled read-only slot to carry over. That slot moves behind the new full-access
                // block.
                psm.SetReadOnlyPassword("readonlypassword");

                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");

                byte[] beforeSet = psm.BinData;

                // This 22-character password passes the length rule. The read-only slot holds a
                // different password, so the duplicate check lets it through and the new
                // full-access slot is written.
                par = psm.SetPassword("a3<498rmh+f9ap30rwf43q");
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.AktionErfolgreich, par, "Set Passwort meldet nicht 'Aktion Erfolgreich'");
                checkModulNrInBindata(psm);
                byte[] afterSetAll = psm.BinData;
                UInt32 iterations = BitConverter.ToUInt32(afterSetAll, bindatenIterationen);
                NUnit.Framework.Assert.AreEqual(ITERATIONS, iterations, "Es wurde die falsche Anzahl Iterationen in den BinDaten gespeichert");
                UInt16 size = BitConverter.ToUInt16(afterSetAll, bindatenHashSize);
                NUnit.Framework.Assert.AreEqual(HASH_BYTE_SIZE, size, "In den bindaten gespeicherter Hash hat falsche länge");
                // The salt length sits right after the hash: 8 + 24 = offset 32.
                UInt16 sizeSalt = BitConverter.ToUInt16(afterSetAll, bindatenFullAccess + size);
                NUnit.Framework.Assert.AreEqual(SALT_BYTE_SIZE, sizeSalt, "Der in den bindaten gespeicherter Salt hat nicht die vorgegebene Länge");

                Byte[] emplaceholderSalt = new Byte[SALT_BYTE_SIZE];
                // The salt bytes start at 10 + 24 = 34, that is after the 2-byte salt length field
                // at 32.
                Array.Copy(afterSetAll, bindatenReadonly + size, emplaceholderSalt, 0, sizeSalt);
                // The test rederives PBKDF2 from the password, the stored salt and the stored
                // iteration count. The result must equal bytes 8 to 31, which shows the stored
                // hash is exactly that derivation with HASH_BYTE_SIZE output bytes.
                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("a3<498rmh+f9ap30rwf43q", emplaceholderSalt, Convert.ToInt32(iterations));
                Byte[] emplaceholderHash = pbkdf2.GetBytes(HASH_BYTE_SIZE);
                for(int i = 0; i < HASH_BYTE_SIZE; i++)
                {
                    NUnit.Framework.Assert.AreEqual(emplaceholderHash[i], afterSetAll[bindatenFullAccess + i], "Der Passworthash stimmt nicht mit dem soll hash überein");
                }

                hasChanges = false;
                // Setting the same full-access password again succeeds. Only the other slot is
                // compared for duplicates, and generateHash draws a fresh random salt, so the
                // stored salt changes.
                psm.SetPassword("a3<498rmh+f9ap30rwf43q");
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");
                checkModulNrInBindata(psm);
                afterSetAll = psm.BinData;
                bool saltDifferent = false;
                // HASH_BYTE_SIZE and SALT_BYTE_SIZE are both 24, so this bound covers the whole
                // salt at offsets 34 to 57.
                for (int i = 0; i < HASH_BYTE_SIZE; i++)
                {
                    if (emplaceholderSalt[i] != afterSetAll[bindatenReadonly + HASH_BYTE_SIZE + i])
                    {
                        saltDifferent = true;
                        break;
                    }
                }
                NUnit.Framework.Assert.IsTrue(saltDifferent, "Es wurde kein neuer Salt bei nochmaligem setzen des Passworts verwendet");

                int pos1 = bindatenReadonly;
                // Before the set, the full-access lengths were zero, so the read-only block
                // started at 10. Afterwards the 24-byte hash, the salt length and the 24-byte salt
                // push it to 8 + 24 + 2 + 24 = 58. The loop checks that 54 bytes starting at those
                // two offsets are equal.
                int pos2 = (bindatenFullAccess + HASH_BYTE_SIZE + 2) + SALT_BYTE_SIZE;
                for (int i = 0; i < bindatenHashSize + HASH_BYTE_SIZE + SALT_BYTE_SIZE; i++)
                {
                    NUnit.Framework.Assert.AreEqual(afterSetAll[i + pos2], beforeSet[i + pos1], "Die Daten des ReadOnly Passworts wurden fälschlicherweise verändert");
                }

            }
            #endregion

            #region Test_PasswortSchutzModul_SetReadOnlyPassword
            /// <summary>
            /// Test für das setzen vom ReadOnly-Passwort
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_SetReadOnlyPassword()
            {
                int bindatenIterations = 2;
                int bindatenFullAccess = 8;
                int bindatenReadonly = 10;
                // With both slots at 24 bytes, the read-only hash length sits at 8 + 24 + 2 + 24 =
                // 58. The read-only salt length sits at 58 + 2 + 24 = 84.
                int bindatenHashSize = bindatenFullAccess + HASH_BYTE_SIZE + 2 + SALT_BYTE_SIZE;
                int bindatenSaltSize = bindatenFullAccess + HASH_BYTE_SIZE + 2 + SALT_BYTE_SIZE + 2 + HASH_BYTE_SIZE;

                PasswortSchutzModul psm = new PasswortSchutzModul();
                // "soc67" has five characters, one below the six the expression demands.
                PasswordActionResult par = psm.SetReadOnlyPassword("soc67");
                
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.PasswortUngültig, par, "Ein zu kurzes Passwort wird nicht zurückgewiesen");
                
                psm = new PasswortSchutzModul();

                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                // The full-access password is set first so the read-only set must keep it
                // unchanged in bytes 0 to 57.
                psm.SetPassword("vollzugriffspasswort");
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");


                byte[] beforeSet = psm.BinData;

                par = psm.SetReadOnlyPassword("fsadlfkawu4398cnsiu9w");
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.AktionErfolgreich, par, "Set ReadOnly-Passwort meldet nicht 'Aktion Erfolgreich'");
                checkModulNrInBindata(psm);
                byte[] afterSetAll = psm.BinData;
                UInt32 iterations = BitConverter.ToUInt32(afterSetAll, bindatenIterations);
                NUnit.Framework.Assert.AreEqual(ITERATIONS, iterations, "Es wurde die falsche Anzahl Iterationen in den BinDaten gespeichert");
                UInt16 size = BitConverter.ToUInt16(afterSetAll, bindatenHashSize);
                NUnit.Framework.Assert.AreEqual(HASH_BYTE_SIZE, size, "In den bindaten gespeicherter Hash hat falsche länge");
                UInt16 sizeSalt = BitConverter.ToUInt16(afterSetAll, bindatenSaltSize);
                NUnit.Framework.Assert.AreEqual(SALT_BYTE_SIZE, sizeSalt, "Der in den bindaten gespeicherter Salt hat nicht die vorgegebene Länge");

                Byte[] emplaceholderSalt = new Byte[SALT_BYTE_SIZE];
                // The read-only salt starts two bytes after its length field: 84 + 2 = 86.
                Array.Copy(afterSetAll, bindatenSaltSize + 2, emplaceholderSalt, 0, sizeSalt);
                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("fsadlfkawu4398cnsiu9w", emplaceholderSalt, Convert.ToInt32(iterations));
                Byte[] emplaceholderHash = pbkdf2.GetBytes(HASH_BYTE_SIZE);
                for(int i = 0; i < HASH_BYTE_SIZE; i++)
                {
                    // The read-only hash starts two bytes after its length field at 58, so at
                    // offset 60.
                    NUnit.Framework.Assert.AreEqual(emplaceholderHash[i], afterSetAll[bindatenHashSize + 2 + i], "Der Passworthash stimmt nicht mit dem soll hash überein");
                }

                hasChanges = false;
                psm.SetReadOnlyPassword("fsadlfkawu4398cnsiu9w");
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");
                checkModulNrInBindata(psm);
                afterSetAll = psm.BinData;
                bool saltDifferent = false;
                for (int i = 0; i < HASH_BYTE_SIZE; i++)
                {
                    if (emplaceholderSalt[i] != afterSetAll[bindatenReadonly + HASH_BYTE_SIZE + i])
                    {
                        saltDifferent = true;
                        break;
                    }
                }
                NUnit.Framework.Assert.IsTrue(saltDifferent, "Es wurde kein neuer Salt bei nochmaligem setzen des Passworts verwendet");

                // 10 + 24 + 24 = 58 covers everything from the debug byte through the end of the
                // full-access salt. The read-only set must leave all of that untouched.
                for (int i = 0; i < bindatenReadonly + HASH_BYTE_SIZE + SALT_BYTE_SIZE; i++)
                {
                    NUnit.Framework.Assert.AreEqual(afterSetAll[i], beforeSet[i], "Die Daten des Vollzugriffs Passworts wurden fälschlicherweise verändert an Position" + i.ToString());
                }

            }
            #endregion
            
            #region Test_PasswortSchutzModul_AvoidEqualPasswords
            /// <summary>
            /// testet ob bei identischen Passwörtern für beide Zugriffs arten OK zurückgegeben wird
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_AvoidEqualPasswords()
            {
                PasswordActionResult par;

                string password = "dsfna348iozgkds9";

                PasswortSchutzModul psm = new PasswortSchutzModul();
                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                psm.SetPassword(password);
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");
                checkModulNrInBindata(psm);

                hasChanges = false;
                // setFullOrReadonlyPassword verifies the candidate against the full-access slot
                // before saving. A match returns PasswortIdentisch without writing and without
                // raising the event.
                par = psm.SetReadOnlyPassword(password);
                NUnit.Framework.Assert.IsFalse(hasChanges, "Event wurde ausgelöst");
                checkModulNrInBindata(psm);
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.PasswortIdentisch, par, "SetReadonlyPassword meldet nicht das das gleiche Passwort gesetzt werden soll das auch schon für Vollzugriff gesetzt wurde");

                psm = new PasswortSchutzModul();
                hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                psm.SetReadOnlyPassword(password);
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event wurde nicht ausgelöst");
                checkModulNrInBindata(psm);

                hasChanges = false;
                // The same rule holds in the other direction: a full-access password equal to the
                // stored read-only one is refused.
                par = psm.SetPassword(password);
                NUnit.Framework.Assert.IsFalse(hasChanges, "Event wurde ausgelöst");
                checkModulNrInBindata(psm);
                NUnit.Framework.Assert.AreEqual(PasswordActionResult.PasswortIdentisch, par, "SetPassword meldet nicht das das gleiche Passwort gesetzt werden soll das auch schon für Vollzugriff gesetzt wurde");
            }
            #endregion

            #region Test_PasswortSchutzModul_VerifyPassword
            /// <summary>
            /// Test für das vergleiche von Passwörter für Vollzuggriff
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_VerifyPassword()
            {
                string validPassword = "wjkefnhsdf908sre";
                string invalidPassword = "sdjfh249fjweksdfo";
                
                PasswortSchutzModul psm;
                RNGCryptoServiceProvider rng;
                Rfc2898DeriveBytes pbkdf2;
                List<byte> bindaten;

                uint iterations = ITERATIONS;
                ushort hashSize = HASH_BYTE_SIZE;
                ushort saltSize = SALT_BYTE_SIZE;
                // The loop runs twice, first with 1000 iterations and 24-byte hash and salt, then
                // with 1123, 35 and 32. Verification must take iterations and lengths from the
                // data and not from the constants.
                for (int i = 0; i <= 1; i++)
                {
                    //simulieren: 
                    psm = new PasswortSchutzModul();

                    rng = new RNGCryptoServiceProvider();
                    byte[] salt = new byte[saltSize];
                    rng.GetBytes(salt);

                    pbkdf2 = new Rfc2898DeriveBytes(validPassword, salt, Convert.ToInt32(iterations));
                    byte[] hash = pbkdf2.GetBytes(hashSize);

                    bindaten = new List<byte>();
                    // The image is built by hand with both read-only lengths zero. A zero UInt32
                    // stands where the module number goes, and no CRC follows. The verification
                    // path reads only the fields up to the read-only salt.
                    bindaten.Add(1);                                        //EnableDebug
                    bindaten.Add((byte)PasswortProtectionLevel.Level_0);    //ProtectionLevel
                    bindaten.AddRange(BitConverter.GetBytes(iterations));   //Iterations
                    bindaten.AddRange(BitConverter.GetBytes(hashSize));     //FullAccess HashLength
                    bindaten.AddRange(hash);                                //FullAccess Hash
                    bindaten.AddRange(BitConverter.GetBytes(saltSize));     //FullAccess SaltLength
                    bindaten.AddRange(salt);                                //FullAccess Salt
                    bindaten.AddRange(BitConverter.GetBytes((ushort)00));   //Readonly HashLength
                    bindaten.AddRange(BitConverter.GetBytes((ushort)00));   //Readonly SaltLength
                    bindaten.AddRange(BitConverter.GetBytes((UInt32)00));   //Modulnummer;

                    // ResetBinData empties the default image first; otherwise Add would append
                    // these bytes after it.
                    psm._BinData.ResetBinData();
                    psm._BinData.Add(bindaten);

                    NUnit.Framework.Assert.IsTrue(psm.VerifyPassword(validPassword), "Passwort wurde nicht als korrekt erkannt, Iterations " + iterations.ToString() + " HashLength " + hashSize.ToString() + " SaltLength " + saltSize.ToString());
                    // A different password derives a different hash with the same salt and
                    // iteration count, so the byte comparison fails.
                    NUnit.Framework.Assert.IsFalse(psm.VerifyPassword(invalidPassword), "Falsches Passwort wurde nicht als ungültig erkannt, Iterations " + iterations.ToString() + " HashLength " + hashSize.ToString() + " SaltLength " + saltSize.ToString());
                    iterations += 123;
                    hashSize += 11;
                    saltSize += 8;
                }
            }
            #endregion

            #region Test_PasswortSchutzModul_VerifyReadOnlyPassword
            /// <summary>
            /// Test für das vergleiche von Passwörter für ReadOnly Zuggriff
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_VerifyReadOnlyPassword()
            {
                string validPassword = "sfjds809gfhsdfughsd";
                string invalidPassword = "öhöät8h4fh63";

                PasswortSchutzModul psm;
                RNGCryptoServiceProvider rng;
                Rfc2898DeriveBytes pbkdf2;
                List<byte> bindaten;

                uint iterations = ITERATIONS;
                ushort hashSize = HASH_BYTE_SIZE;
                ushort saltSize = SALT_BYTE_SIZE;
                for (int i = 0; i <= 1; i++)
                {
                    //simulieren: 
                    psm = new PasswortSchutzModul();

                    rng = new RNGCryptoServiceProvider();
                    byte[] salt = new byte[saltSize];
                    rng.GetBytes(salt);

                    pbkdf2 = new Rfc2898DeriveBytes(validPassword, salt, Convert.ToInt32(iterations));
                    byte[] hash = pbkdf2.GetBytes(hashSize);

                    bindaten = new List<byte>();
                    bindaten.Add(1);                                        //EnableDebug
                    bindaten.Add((byte)PasswortProtectionLevel.Level_0);    //ProtectionLevel
                    bindaten.AddRange(BitConverter.GetBytes(iterations));   //Iterations
                    // The full-access lengths are zero here, so the read-only hash length falls at
                    // offset 10 and its hash starts at 12.
                    bindaten.AddRange(BitConverter.GetBytes((ushort)00));   //FullAccess HashLength
                    bindaten.AddRange(BitConverter.GetBytes((ushort)00));   //FullAccess SaltLength
                    bindaten.AddRange(BitConverter.GetBytes(hashSize));     //Readonly HashLength
                    bindaten.AddRange(hash);                                //Readonly Hash
                    bindaten.AddRange(BitConverter.GetBytes(saltSize));     //Readonly SaltLength
                    bindaten.AddRange(salt);                                //Readonly Salt
                    bindaten.AddRange(BitConverter.GetBytes((UInt32)00));   //Modulnummer;

                    psm._BinData.ResetBinData();
                    psm._BinData.Add(bindaten);

                    // Only the read-only slot is read. With an empty full-access slot this still
                    // succeeds because the slots are independent.
                    NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword(validPassword), "Passwort wurde nicht als korrekt erkannt, Iterations " + iterations.ToString() + " HashLength " + hashSize.ToString() + " SaltLength " + saltSize.ToString());
                    NUnit.Framework.Assert.IsFalse(psm.VerifyReadOnlyPassword(invalidPassword), "Falsches Passwort wurde nicht als ungültig erkannt, Iterations " + iterations.ToString() + " HashLength " + hashSize.ToString() + " SaltLength " + saltSize.ToString());
                    iterations += 123;
                    hashSize += 11;
                    saltSize += 8;
                }
            }
            #endregion

            #region Test_PasswortSchutzModul_Reset
            /// <summary>
            /// Test für das Löschen der Passwörter und das zurücksetzten der Bindaten
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_Reset()
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] salt = new byte[SALT_BYTE_SIZE];
                rng.GetBytes(salt);

                // Both slots share one salt here. The reset must discard all of it, whatever it
                // contains.
                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("testpassword vollzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashFullAccess = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                pbkdf2 = new Rfc2898DeriveBytes("testpassword readonlyzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashReadOnly = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                //simulieren:
                List<byte> bindaten = new List<byte>();
                bindaten.Add(1);                                            //EnableDebug
                bindaten.Add((byte)PasswortProtectionLevel.Level_0);        //ProtectionLevel
                bindaten.AddRange(BitConverter.GetBytes(ITERATIONS));       //Iterations
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //FullAccess HashLength
                bindaten.AddRange(hashFullAccess);                          //FullAccess Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //FullAccess SaltLength
                bindaten.AddRange(salt);                                    //FullAccess Salt
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //Readonly HashLength
                bindaten.AddRange(hashReadOnly);                            //Readonly Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //Readonly SaltLength
                bindaten.AddRange(salt);                                    //Readonly Salt
                bindaten.AddRange(BitConverter.GetBytes((UInt32)00));       //Modulnummer;

                PasswortSchutzModul psm = new PasswortSchutzModul();
                psm._BinData.ResetBinData();
                psm._BinData.Add(bindaten);
                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                // Reset is expected to rebuild the default image with debug byte 1 and both slots
                // empty, and to raise the event.
                psm.Reset();
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event nicht ausgelöst");

                byte[] result = psm.BinData;
                byte[] resetData = generateResetData(1);
                for (int i = 0; i < result.Length; i++)
                {
                    NUnit.Framework.Assert.AreEqual(resetData[i], result[i], "Resetdaten nicht korrekt an Position " + (i + 1).ToString());
                }

                NUnit.Framework.Assert.IsTrue(psm.EnableDebug, "Die Property-EnableDebug muss true liefern");
                NUnit.Framework.Assert.IsFalse(psm.IsFullPasswordSet, "Die Property-IsFullPasswordSet muss false liefern");
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet, "Die Property-IsReadOnlyPasswordSet muss false liefern");
            }
            #endregion

            #region Test_PasswortSchutzModul_ProtectionLevel
            /// <summary>
            /// Test für ProtectionLevel
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_ProtectionLevel()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                // A new module starts at Level_0, and byte 1 of the image holds the level as a raw
                // byte.
                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_0, psm.ProtectionLevel,
                                "Bei einer Neuinstanzierung wurde nicht standartmäßig Level0 gesetzt");
                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_0, (PasswortProtectionLevel)psm.BinData[1],
                                "Bei einer Neuinstanzierung wurde in den bindaten nicht standartmäßig Level0 gesetzt");
                bool fehler = false;

                try
                {
                    // No full-access password is stored, so setProtectionLevel throws. The
                    // property setter wraps that as ErrorID 1 and MethodID 1, which is what the
                    // catch checks.
                    psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                }
                catch (Exception e)
                {
                    fehler = true;
                    FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(fee, "Exception ist keine Cyvofen Exception");
                    NUnit.Framework.Assert.AreEqual(120, fee.error.ClassID, "Error meldet falsche Class ID");
                    NUnit.Framework.Assert.AreEqual(1, fee.error.MethodID, "Error meldet falsche Method ID");
                    NUnit.Framework.Assert.AreEqual(1, fee.error.ErrorID, "Error meldet falsche Error ID");
                }
                NUnit.Framework.Assert.IsTrue(fehler, "ein setzen des protection levels trotz ungesetztem Vollzugriffspasswort hat nicht zur exception geführt");

                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] salt = new byte[SALT_BYTE_SIZE];
                rng.GetBytes(salt);

                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("somepassword..", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashFullAccess = pbkdf2.GetBytes(HASH_BYTE_SIZE);
                pbkdf2 = new Rfc2898DeriveBytes("some readonly password..", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashReadOnly = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                byte enableDebug = 1;

                //simulieren eines Protection Levels 1
                psm = new PasswortSchutzModul();
                // Fakes a stored Level_1 with both passwords filled, so the later level change has
                // a full-access hash to keep.
                generateBinData(enableDebug, psm, 1, hashFullAccess, salt, hashReadOnly, salt);

                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_1, psm.ProtectionLevel, "Es wird nicht der in den bindaten gespeicherte ProtectionLevel zurückgegeben");

                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                // A change between non-zero levels rewrites only byte 1. The comparison with
                // psmRef, built with level 2 and the same hashes and salt, checks that every other
                // byte is identical.
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event nicht ausgelöst");
                NUnit.Framework.Assert.AreEqual((int)PasswortProtectionLevel.Level_2, psm.BinData[1], "Neuer ProtectionLevel wurde nicht in den bindaten gespeichert");

                NUnit.Framework.Assert.AreEqual(PasswortProtectionLevel.Level_2, psm.ProtectionLevel, "Es wird nicht der in den bindaten gespeicherte ProtectionLevel zurückgegeben");
                PasswortSchutzModul psmRef = new PasswortSchutzModul();
                generateBinData(enableDebug, psmRef, 2, hashFullAccess, salt, hashReadOnly, salt);
                byte[] referenceData = psmRef.BinData;
                byte[] resultData = psm.BinData;
                NUnit.Framework.Assert.AreEqual(referenceData.Length, resultData.Length, "Länge der bindaten ist falsch");
                for (int j = 0; j < referenceData.Length; j++)
                {
                    NUnit.Framework.Assert.AreEqual(referenceData[j], resultData[j], "Bindaten sind an position " + j.ToString() + " verändert ");
                }

                // Going back to Level_0 runs Reset, which deletes both passwords. The image must
                // then equal the default reset bytes.
                psm.ProtectionLevel = PasswortProtectionLevel.Level_0;
                referenceData = generateResetData();
                resultData = psm.BinData;
                for (int j = 0; j < referenceData.Length; j++)
                {
                    NUnit.Framework.Assert.AreEqual(referenceData[j], resultData[j], "Bindaten entsprechen an position " + j.ToString() + " nicht den bindaten mit gelöschten Passwörtern");
                }
            }
            #endregion

            

            #region Test_PasswortSchutzModul_EnableDebug
            /// <summary>
            /// Test für EnableDebug 
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_EnableDebug()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                NUnit.Framework.Assert.IsTrue(psm.EnableDebug, "Die Property-EnableDebug liefert als Standard-Wert nicht TRUE");
                NUnit.Framework.Assert.AreEqual(1, psm.BinData[0], "Der Standard-Wert für die Property-EnableDebug wurde nicht in die BinData geschrieben");

                byte[] bindaten = generateResetData();
                // The debug byte is set explicitly to 1 before the stream is built, so the module
                // must report the value read from the stream.
                bindaten[0] = 1;
                Stream modulStrom = Modul.Test_Modul.GenerateStream(100, false, false, true, true, bindaten);
                psm = new PasswortSchutzModul(modulStrom);
                NUnit.Framework.Assert.IsTrue(psm.EnableDebug, "Die Property-EnableDebug liefert nicht den im Stream gespeicherten Wert");
                NUnit.Framework.Assert.AreEqual(1, psm.BinData[0], "Der Wert für die Property-EnableDebug wurde nicht in die BinData geschrieben");

                // With debug byte 0 in the stream, the constructor caches 0 and EnableDebug reads
                // false.
                bindaten = generateResetData(0);
                modulStrom = Modul.Test_Modul.GenerateStream(100, false, false, true, true, bindaten);
                psm = new PasswortSchutzModul(modulStrom);
                NUnit.Framework.Assert.IsFalse(psm.EnableDebug, "Die Property-EnableDebug liefert nicht den im Stream gespeicherten Wert");
                NUnit.Framework.Assert.AreEqual(0, psm.BinData[0], "Der Wert für die Property-EnableDebug wurde nicht in die BinData geschrieben");

                psm = new PasswortSchutzModul();
                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                // Changing the flag writes byte 0 of the image in place and raises the event.
                psm.EnableDebug = false;
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event nicht ausgelöst");
                NUnit.Framework.Assert.AreEqual(0, psm.BinData[0], "Der neue Wert von EnableDebug wurde nicht in die BinData geschrieben");
            }
            #endregion
            #region Test_PasswortSchutzModul_IsFullPasswordSet
            /// <summary>
            /// Test für das Prüfen des FullAccess-Passworts
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_IsFullPasswordSet()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                // "Master" has exactly six characters, the minimum the expression accepts. The six
                // blocks below vary the debug flag and level 1 to 3, and none of these settings
                // affects verification or the IsSet flags.
                psm.SetPassword("Master");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("Master");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("Master"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet);
            }
            #endregion

            #region Test_PasswortSchutzModul_IsReadOnlyPasswordSet
            /// <summary>
            /// Test für das Prüfen des ReadOnly-Passworts
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_IsReadOnlyPasswordSet()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                // Both passwords are set before any level change. Each later level change passes
                // through setProtectionLevel, which must keep both slots intact.
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_2;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = true;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
                NUnit.Framework.Assert.IsTrue(psm.VerifyPassword("MasterOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet);
                NUnit.Framework.Assert.IsTrue(psm.VerifyReadOnlyPassword("SlaveOne"));
                NUnit.Framework.Assert.IsTrue(psm.IsReadOnlyPasswordSet);
            }
            #endregion

            #region Test_PasswortSchutzModul_ResetReadOnlyPassword_EnableDebug_True
            /// <summary>
            /// Test für das Löschen des ReadOnly-Passwoerter
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_ResetReadOnlyPassword_EnableDebug_True()
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] salt = new byte[SALT_BYTE_SIZE];
                rng.GetBytes(salt);

                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("testpassword vollzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashFullAccess = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                pbkdf2 = new Rfc2898DeriveBytes("testpassword readonlyzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashReadOnly = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                //simulieren:
                List<byte> bindaten = new List<byte>();
                bindaten.Add(1);                                            //EnableDebug
                bindaten.Add((byte)PasswortProtectionLevel.Level_0);        //ProtectionLevel
                bindaten.AddRange(BitConverter.GetBytes(ITERATIONS));       //Iterations
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //FullAccess HashLength
                bindaten.AddRange(hashFullAccess);                          //FullAccess Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //FullAccess SaltLength
                bindaten.AddRange(salt);                                    //FullAccess Salt
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //Readonly HashLength
                bindaten.AddRange(hashReadOnly);                            //Readonly Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //Readonly SaltLength
                bindaten.AddRange(salt);                                    //Readonly Salt
                bindaten.AddRange(BitConverter.GetBytes((UInt32)00));       //Modulnummer;

                PasswortSchutzModul psm = new PasswortSchutzModul();
                // EnableDebug is set before the bytes are injected because the cached _EnableDebug
                // field is not reread from _BinData. ResetReadOnlyPassword writes that cached
                // value back into byte 0.
                psm.EnableDebug = true;
                psm._BinData.ResetBinData();
                psm._BinData.Add(bindaten);
                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                psm.ResetReadOnlyPassword();
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event nicht ausgelöst");

                byte[] result = psm.BinData;
                // The expected image keeps the full-access hash and salt, level 0 and debug byte
                // 1, and has empty read-only lengths.
                byte[] resetData = generateResetReadOnlyPasswordData(1, hashFullAccess, salt);
                for (int i = 0; i < result.Length; i++)
                {
                    NUnit.Framework.Assert.AreEqual(resetData[i], result[i], "Resetdaten nicht korrekt an Position " + (i + 1).ToString());
                }

                NUnit.Framework.Assert.IsTrue(psm.EnableDebug, "Die Property-EnableDebug muss true liefern");
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet, "Die Property-IsFullPasswordSet muss true liefern");
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet, "Die Property-IsReadOnlyPasswordSet muss false liefern");
            }
            #endregion
            #region Test_PasswortSchutzModul_ResetReadOnlyPassword_EnableDebug_False
            /// <summary>
            /// Test für das Löschen des ReadOnly-Passwoerter
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_PasswortSchutzModul_ResetReadOnlyPassword_EnableDebug_False()
            {
                RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
                byte[] salt = new byte[SALT_BYTE_SIZE];
                rng.GetBytes(salt);

                Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes("testpassword vollzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashFullAccess = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                pbkdf2 = new Rfc2898DeriveBytes("testpassword readonlyzugriff", salt, Convert.ToInt32(ITERATIONS));
                byte[] hashReadOnly = pbkdf2.GetBytes(HASH_BYTE_SIZE);

                //simulieren:
                List<byte> bindaten = new List<byte>();
                bindaten.Add(0);                                            //EnableDebug
                bindaten.Add((byte)PasswortProtectionLevel.Level_0);        //ProtectionLevel
                bindaten.AddRange(BitConverter.GetBytes(ITERATIONS));       //Iterations
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //FullAccess HashLength
                bindaten.AddRange(hashFullAccess);                          //FullAccess Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //FullAccess SaltLength
                bindaten.AddRange(salt);                                    //FullAccess Salt
                bindaten.AddRange(BitConverter.GetBytes(HASH_BYTE_SIZE));   //Readonly HashLength
                bindaten.AddRange(hashReadOnly);                            //Readonly Hash
                bindaten.AddRange(BitConverter.GetBytes(SALT_BYTE_SIZE));   //Readonly SaltLength
                bindaten.AddRange(salt);                                    //Readonly Salt
                bindaten.AddRange(BitConverter.GetBytes((UInt32)00));       //Modulnummer;

                PasswortSchutzModul psm = new PasswortSchutzModul();
                // The cached flag is set to false to match the injected byte 0, so the rebuilt
                // image must carry 0 as well.
                psm.EnableDebug = false;
                psm._BinData.ResetBinData();
                psm._BinData.Add(bindaten);
                bool hasChanges = false;
                psm.EventDataIsChanged += delegate(object data)
                {
                    hasChanges = true;
                };
                psm.ResetReadOnlyPassword();
                NUnit.Framework.Assert.IsTrue(hasChanges, "Event nicht ausgelöst");

                byte[] result = psm.BinData;
                byte[] resetData = generateResetReadOnlyPasswordData(0, hashFullAccess, salt);
                for (int i = 0; i < result.Length; i++)
                {
                    NUnit.Framework.Assert.AreEqual(resetData[i], result[i], "Resetdaten nicht korrekt an Position " + (i + 1).ToString());
                }

                NUnit.Framework.Assert.IsFalse(psm.EnableDebug, "Die Property-EnableDebug muss false liefern");
                NUnit.Framework.Assert.IsTrue(psm.IsFullPasswordSet, "Die Property-IsFullPasswordSet muss true liefern");
                NUnit.Framework.Assert.IsFalse(psm.IsReadOnlyPasswordSet, "Die Property-IsReadOnlyPasswordSet muss false liefern");
            }
            #endregion
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// aus dem Modul überschriebene Eigenschaft
        /// </summary>
        public override uint ModulNumber
        {
            get
            {
                // Returns _Modulnr, which every constructor sets to 100 through
                // setInitialCPUState.
                return _Modulnr;
            }
            // The setter body is empty, so assignments do not change the module number.
            set
            {
            }
        }
        
        /// <summary>
        /// Log/ErrorTextDatei für dieses Modul
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Config
        /// </summary>
        private ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 120u);

        /// <summary>
        /// in den bindaten gespeicherter ProtectionLevel
        /// </summary>
        public PasswortProtectionLevel ProtectionLevel
        {
            get
            {
                // getProtectionLevel parses the full image. A malformed image throws an error here
                // rather than returning a default level.
                return getProtectionLevel();
            }
            set
            {
                // Assigning the current level does nothing and raises no event.
                if (value != ProtectionLevel)
                {
                    // Any level above Level_0 keeps both passwords and requires a stored
                    // full-access hash. Level_0 takes the Reset branch instead.
                    if (value > 0 )
                    {
                        try
                        {
                            setProtectionLevel(value);
                        }
                        catch (Exception e)
                        {
                            FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                            if (fee != null)
                            {
                                // Errors from setProtectionLevel come out as ErrorID 1 and
                                // MethodID 1 with the inner error attached. Any other exception
                                // becomes ErrorID 2 and MethodID 1.
                                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 1u, fee.error));
                            }
                            throw new FE.FE_ErrorException(new FE.Error(_pEC, 2u, 1u));
                        }
                    }
                    else
                    {
                        // Reset deletes both passwords, sets EnableDebug back to 1 and raises
                        // EventDataIsChanged itself. Together with the call below, listeners are
                        // notified twice on this path.
                        Reset();
                    }
                    OnEventDataIsChanged();
                }
            }
        }

        /// <summary>
        /// aktuelle EnableDebug Einstellung
        /// </summary>
        private byte _EnableDebug;

        /// <summary>
        /// in den bindaten gespeicherte EnableDebug Einstellung
        /// </summary>
        public bool EnableDebug
        {
            get
            {
                // Only a stored value of exactly 1 counts as true, so any other byte reads as
                // false.
                return (_EnableDebug == 1) ? true : false;
            }
            set
            {
                // If the value does not change, the image is not touched and no event is raised.
                if (value != (_EnableDebug == 1 ? true : false))
                {
                    _EnableDebug = value == true ? (byte)1 : (byte)0;
                    // Only byte 0 changes here, so the image is patched in place and ResetCRC is
                    // called. The other writers rebuild the whole image and append a new CRC with
                    // AddCRC instead.
                    _BinData[0] = _EnableDebug;
                    _BinData.ResetCRC();
                    OnEventDataIsChanged();
                }
            }
        }

        /// <summary>
        /// prüft ob das Passwort für Vollzugriff gesetzt wurde
        /// </summary>
        public bool IsFullPasswordSet
        {
            get
            {
                PasswortProtectionLevel protectionLevel;
                uint iterations;
                ushort hashSize;
                byte[] hash;
                ushort saltSize;
                byte[] salt;
                // A slot counts as set when its stored hash length is non-zero; the hash bytes
                // themselves are not looked at. A malformed image lets the error from
                // getPreviousBinaryData through unwrapped.
                getPreviousBinaryData(true, out protectionLevel, out iterations, out hashSize, out hash, out saltSize, out salt);
                return (hashSize == 0 ? false : true);
            }
        }

        /// <summary>
        /// prüft ob das Passwort für Lesezugriff gesetzt wurde
        /// </summary>
        public bool IsReadOnlyPasswordSet
        {
            get
            {
                PasswortProtectionLevel protectionLevel;
                uint iterations;
                ushort hashSize;
                byte[] hash;
                ushort saltSize;
                byte[] salt;
                // The same length test applied to the read-only slot.
                getPreviousBinaryData(false, out protectionLevel, out iterations, out hashSize, out hash, out saltSize, out salt);
                return (hashSize == 0 ? false : true);
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Delegate für Ereignis, das anzeigt, dass sich die Daten des Objektes geändert haben
        /// </summary>
        public event Action<object> EventDataIsChanged;

        /// <summary>
        /// führt das Event aus
        /// </summary>
        private void OnEventDataIsChanged()
        {
            // The event is raised only when a handler is attached. The module itself is passed as
            // the argument.
            if (EventDataIsChanged != null)
                EventDataIsChanged(this);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="modulstream">Strom mit den Eingangsdaten</param>
        public PasswortSchutzModul(Stream modulstream)
            : base(modulstream)
        {
            // The base constructor has already read the stream. Any module number other than 100
            // is rejected as ErrorID 1 and MethodID 2 before the module sets its own state.
            if (base.ModulNumber != 100u)
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 2u));

            // Fixes module number 100 and sets both CPU flags, the same as the other constructors.
            setInitialCPUState();

            // Caches the debug byte from the loaded image. Later rebuilds write this cached value
            // back.
            _EnableDebug = _BinData[0];
        }

        /// <summary>
        /// Standard-Konstruktor
        /// </summary>
        public PasswortSchutzModul()
            : base()
        {
            // The default image has all four lengths at zero and no hash or salt bytes. It is
            // byte-identical to what Reset produces.
            setInitialCPUState();
            _EnableDebug = 1;
            UInt16 zero = 0;
            byte[] leerFAcces = new byte[0];
            createBinaryData(_EnableDebug, PasswortProtectionLevel.Level_0, ITERATIONS, zero, leerFAcces, zero, leerFAcces, zero, leerFAcces, zero, leerFAcces);
        }

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="binData"></param>
        public PasswortSchutzModul(byte[] binData)
            : base(binData)
        {
            // This constructor keeps the given bytes as they are; the module-number comparison
            // exists only in the stream constructor.
            setInitialCPUState();

            _EnableDebug = _BinData[0];
        }

        /// <summary>
        /// verifiziert ein Passwort wobei Passworte für beide Zugrife überprüft werden
        /// </summary>
        /// <param name="password">zu überprüfendes Passwort</param>
        /// <returns>TRUE wenn passwort übereinstimmt, sonst FALSE</returns>
        public bool VerifyPassword(string password)
        {
            try
            {
                // Passing true makes this compare against the full-access slot only. Errors are
                // wrapped as ErrorID 1 and MethodID 11.
                return verifyFullOrReadonlyPassword(password, true);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 11u, fee));
            }

        }
        
        /// <summary>
        /// verifiziert ein Passwort
        /// </summary>
        /// <param name="password">zu überprüfendes Passwort</param>
        /// <returns>TRUE wenn passwort übereinstimmt, sonst FALSE</returns>
        public bool VerifyReadOnlyPassword(string password)
        {
            try
            {
                // Compares against the read-only slot only. Errors are wrapped as ErrorID 1 and
                // MethodID 12.
                return verifyFullOrReadonlyPassword(password, false);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 12u, fee));
            }
        }

        /// <summary>
        /// setzt ein Passwort für Vollzugriff
        /// </summary>
        /// <param name="password">zu setzendes Passwort</param>
        public PasswordActionResult SetPassword(string password)
        {
            PasswordActionResult retVal;
            FE.FE_ErrorException fee;

            try
            {
                retVal = setFullOrReadonlyPassword(password, true);
                // The event fires only on AktionErfolgreich. PasswortUngültig, IterationUngleich
                // and PasswortIdentisch all leave the image unchanged. Errors are wrapped as
                // ErrorID 1 and MethodID 13.
                if (retVal == PasswordActionResult.AktionErfolgreich)
                {
                    OnEventDataIsChanged();
                }
                return retVal;
            }
            catch(Exception e)
            {
                fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 13u, fee));
            }
        }

        /// <summary>
        /// setzt ein Passwort für Lesezugriff
        /// </summary>
        /// <param name="password">zu setzendes Passwort</param>
        public PasswordActionResult SetReadOnlyPassword(string password)
        {
            PasswordActionResult retVal;
            FE.FE_ErrorException fee;

            try
            {
                retVal = setFullOrReadonlyPassword(password, false);
                // The same rules as SetPassword apply, with errors wrapped as ErrorID 1 and
                // MethodID 14.
                if (retVal == PasswordActionResult.AktionErfolgreich)
                {
                    OnEventDataIsChanged();
                }
                return retVal;
            }
            catch (Exception e)
            {
                fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 14u, fee));
            }
        }

        /// <summary>
        /// widersetzt die Passwortdaten, so als wären sie noch nie auf Schutz gesetzt worden
        /// </summary>
        public void Reset()
        {
            UInt16 zeroSize = 0;
            byte[] zeroHash = new byte[0];
            // createBinaryData appends, so the old image must be emptied first or the new one
            // would follow it.
            _BinData.ResetBinData();
            // Reset also returns the debug flag to 1; a previous false setting is lost.
            _EnableDebug = 1;
            createBinaryData(_EnableDebug, PasswortProtectionLevel.Level_0, ITERATIONS, zeroSize, zeroHash, zeroSize, zeroHash, zeroSize, zeroHash, zeroSize, zeroHash);
            // The event is raised on every call, even when the image already was in its default
            // state.
            OnEventDataIsChanged();
        }

        /// <summary>
        /// löscht das ReadOnly Passwort
        /// </summary>
        public void ResetReadOnlyPassword()
        {
            // With no read-only password stored, the method changes nothing and raises no event.
            if (IsReadOnlyPasswordSet)
            {
                PasswortProtectionLevel protectionLevel;
                uint iterations;
                ushort hashSizeFullAccess;
                ushort hashSizeReadOnly;
                byte[] hashFullAccess;
                byte[] hashReadOnly;

                ushort zeroSize = 0;
                byte[] zeroHash = new byte[0];

                try
                {
                    // The fifth and sixth out parameters are the salt length and salt. So
                    // hashSizeReadOnly and hashReadOnly receive the full-access salt length and
                    // salt here, and they are written back into the full-access salt positions
                    // below.
                    getPreviousBinaryData(true, out protectionLevel, out iterations, out hashSizeFullAccess, out hashFullAccess, out hashSizeReadOnly, out hashReadOnly);
                }
                catch(Exception e)
                {
                    FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                    throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 15u, fee));
                }
                
                // Removing the read-only password requires a stored full-access hash. Otherwise
                // ErrorID 1 and MethodID 4 is thrown and the read-only password stays.
                if (hashFullAccess.Length < 1)
                {
                    throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 4u));
                }
                _BinData.ResetBinData();
                // Rebuilds the image with the full-access hash and salt, the stored level and
                // iterations, and the cached debug flag. Both read-only lengths become zero.
                createBinaryData(_EnableDebug, protectionLevel, iterations, hashSizeFullAccess, hashFullAccess, hashSizeReadOnly, hashReadOnly, zeroSize, zeroHash, zeroSize, zeroHash);

                OnEventDataIsChanged();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// ändert Passwortschutz
        /// </summary>
        /// <param name="protectionLevel">neuer Passwortschutz</param>
        private void setProtectionLevel(PasswortProtectionLevel protectionLevel)
        {
            PasswortProtectionLevel preProtectionLevel;
            uint preIterations;
            ushort preHashSizeFullAccess;
            ushort preHashSizeReadOnly;
            byte[] preHashFullAccess;
            byte[] preHashReadOnly;
            ushort preSaltSizeFullAccess;
            ushort preSaltSizeReadOnly;
            byte[] preSaltFullAccess;
            byte[] preSaltReadOnly;

            try
            {
                // Both calls parse the same image. The level and iteration count from the second
                // call overwrite those of the first with equal values.
                getPreviousBinaryData(true, out preProtectionLevel, out preIterations, out preHashSizeFullAccess, out preHashFullAccess, out preSaltSizeFullAccess, out preSaltFullAccess);
                getPreviousBinaryData(false, out preProtectionLevel, out preIterations, out preHashSizeReadOnly, out preHashReadOnly, out preSaltSizeReadOnly, out preSaltReadOnly);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 2u, 4u, fee));
            }

            // A level above Level_0 needs a full-access password. Without one this throws ErrorID
            // 1 and MethodID 4, which the property setter rewraps.
            if (preHashFullAccess.Length < 1)
            {
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 4u));
            }

            // Rebuilds with only the level replaced. Iterations, both hashes, both salts and their
            // lengths are copied, so every other byte stays the same.
            _BinData.ResetBinData();
            createBinaryData(_EnableDebug, protectionLevel, preIterations, preHashSizeFullAccess, preHashFullAccess, preSaltSizeFullAccess, preSaltFullAccess,
                                preHashSizeReadOnly, preHashReadOnly, preSaltSizeReadOnly, preSaltReadOnly);
        }

        /// <summary>
        /// gibt aktuell gesetzten ProtectionLevel aus den bindaten wieder
        /// </summary>
        private PasswortProtectionLevel getProtectionLevel()
        {
            PasswortProtectionLevel protectionLevel;

            try
            {
                uint iterations;
                ushort hashSize;
                ushort saltSize;
                byte[] hash;
                byte[] salt;
                // The whole image is parsed even though only the level byte is used, so a broken
                // password area also breaks reading the level. Errors are wrapped as ErrorID 1 and
                // MethodID 8.
                getPreviousBinaryData(true, out protectionLevel, out iterations, out hashSize, out hash, out saltSize, out salt);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 8u, fee));
            }

            return protectionLevel;
        }

        /// <summary>
        /// vergleicht das übergebene Passwort mit dem in den bindaten gespeicherten Informationen
        /// </summary>
        /// <param name="password">zu vergleichendes Passwort</param>
        /// <param name="isFullAccessPassword">TRUE oder FALSE zum vergleichen des Passworts für Vollzugriff oder für ReadOnly</param>
        /// <returns></returns>
        private bool verifyFullOrReadonlyPassword(string password, bool isFullAccessPassword)
        {

            PasswortProtectionLevel protectionLevel;
            uint iterations;
            ushort hashSize;
            byte[] hash;
            byte[] salt;
            ushort saltSize;

            try
            {
                // Reads the requested slot, full-access for true and read-only for false. Errors
                // are wrapped as ErrorID 1 and MethodID 9.
                getPreviousBinaryData(isFullAccessPassword, out protectionLevel, out iterations, out hashSize, out hash, out saltSize, out salt);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 9u, fee));
            }

            // An empty slot never matches a non-null password, so an unset password can never be
            // verified. A null password skips this return and goes on to the derivation.
            if (hashSize == 0 && password != null)
            {
                return false;
            }
            // The derivation uses the stored salt, iteration count and hash length. Data written
            // with other parameters, such as 1123 iterations and a 35-byte hash in the tests,
            // still verifies.
            byte[] hashToCompare = createCryptoHash(password, salt, iterations, hashSize);
            bool result = compareByteArrays(hash, hashToCompare);
            return result;
        }

        /// <summary>
        /// vergleicht 2 Byte Arrays auf Identität
        /// </summary>
        /// <param name="first">Byte Array 1</param>
        /// <param name="second">Byte Array 2</param>
        /// <returns>true bei übereinstimmung</returns>
        private bool compareByteArrays(byte[] first, byte[] second)
        {
            bool result = true;
            // Arrays of different length are unequal at once. Otherwise the scan stops at the
            // first differing byte, and two empty arrays compare as equal.
            if (first.Length == second.Length)
            {
                for (int i = 0; i < first.Length; i++)
                {
                    if (first[i] != second[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// setzt ein Passwort
        /// </summary>
        /// <param name="password">Passwortstring</param>
        /// <param name="isFullAccessPassword">TRUE oder FALSE; zur Bestimmung, ob es sich um Vollzugriff- oder ReadOnly-Passwort handelt</param>
        private PasswordActionResult setFullOrReadonlyPassword(string password, bool isFullAccessPassword)
        {
            string hash;
            uint iterations;
            string salt;
            // Checks the length rule and, when it passes, derives a hash with a new random salt.
            // Both come back as dash-separated hex strings.
            PasswordActionResult result = generateHash(password, out hash, out iterations, out salt);
            if (result == PasswordActionResult.PasswortUngültig)
            {
                return result;
            }
            // The image's stored iteration count must equal ITERATIONS (1000). An image holding
            // 1123, for example, returns IterationUngleich, and nothing is written even though a
            // hash was already derived.
            if (!verifyIterations(iterations))
            {
                return PasswordActionResult.IterationUngleich;
            }
            try
            {
                // The candidate is verified against the opposite slot with that slot's own salt
                // and iterations. A match returns PasswortIdentisch, so the two passwords can
                // never be equal. Errors are wrapped as ErrorID 2 and MethodID 10.
                if (verifyFullOrReadonlyPassword(password, !isFullAccessPassword))
                    return PasswordActionResult.PasswortIdentisch;
            }
            catch (Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 2u, 10u, fee));
            }
            
            try
            {
                // Writes the new hash and salt into the requested slot. Errors are wrapped as
                // ErrorID 3 and MethodID 10.
                saveToBinaryData(iterations, salt, hash, isFullAccessPassword);
            }
            catch(Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 3u, 10u, fee));
            }

            // Reached only after the length rule, the iteration check and the duplicate check all
            // passed and the image was rebuilt.
            return PasswordActionResult.AktionErfolgreich;
        }

        /// <summary>
        /// speichert ein Passwortdaten in die Bindaten
        /// </summary>
        /// <param name="newIterations">Anzahl Iterationen die gespeichert werden sollen</param>
        /// <param name="newSalt">Salt der gespeichert werden sollte</param>
        /// <param name="newHash">Passworthash der gespeicht werden sollte</param>
        /// <param name="fullAccess">TRUE oder FALSE zum überschreiben der Passwortdaten für Vollzugriff oder ReadOnly</param>
        private void saveToBinaryData(uint newIterations, string newSalt, string newHash, bool fullAccess)
        {
            PasswortProtectionLevel preProtectionLevel;
            uint preIterations;
            ushort preHashSize;
            byte[] preHash;
            ushort preSaltSize;
            byte[] preSalt;

            ushort setHashSizeFullAccess;
            ushort setSaltSizeFullAccess;
            byte[] setHashFullAccess;
            byte[] setSaltFullAccess;
            ushort setHashSizeReadOnly;
            ushort setSaltSizeReadOnly;
            byte[] setHashReadOnly;
            byte[] setSaltReadOnly;
            try
            {
                // Reads the slot that is not being replaced, so it can be carried over. The same
                // call also supplies the protection level written back.
                getPreviousBinaryData(!fullAccess, out preProtectionLevel, out preIterations, out preHashSize, out preHash, out preSaltSize, out preSalt);
            }
            catch( Exception e)
            {
                FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 3u, 7u, fee));
            }

            if (fullAccess)
            {
                // The lengths come from the constants and match the 24-byte hash and salt that
                // generateHash produces.
                setHashSizeFullAccess = HASH_BYTE_SIZE;
                setSaltSizeFullAccess = SALT_BYTE_SIZE;
                try
                {
                    // Turns the hex strings back into bytes. Failures are wrapped as ErrorID 1 and
                    // MethodID 7; the read-only path uses ErrorID 2 and MethodID 7.
                    setHashFullAccess = convertStringToByte(newHash);
                    setSaltFullAccess = convertStringToByte(newSalt);
                }
                catch (Exception e)
                {
                    FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                    throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 7u, fee));
                }

                // The read-only slot is copied unchanged from the image.
                setHashSizeReadOnly = preHashSize;
                setSaltSizeReadOnly = preSaltSize;
                setHashReadOnly = preHash;
                setSaltReadOnly = preSalt;
            }
            else
            {
                // The full-access slot is copied unchanged from the image.
                setHashSizeFullAccess = preHashSize;
                setSaltSizeFullAccess = preSaltSize;
                setHashFullAccess = preHash;
                setSaltFullAccess = preSalt;

                setHashSizeReadOnly = HASH_BYTE_SIZE;
                setSaltSizeReadOnly = SALT_BYTE_SIZE;
                try
                {
                    setHashReadOnly = convertStringToByte(newHash);
                    setSaltReadOnly = convertStringToByte(newSalt);
                }
                catch (Exception e)
                {
                    FE.FE_ErrorException fee = e as FE.FE_ErrorException;
                    throw new FE.FE_ErrorException(new FE.Error(_pEC, 2u, 7u, fee));
                }
            }
            // Rebuilds the whole image. newIterations equals the stored count, because
            // verifyIterations required that before saving.
            _BinData.ResetBinData();
            createBinaryData(_EnableDebug, preProtectionLevel, newIterations, setHashSizeFullAccess, setHashFullAccess,
                                setSaltSizeFullAccess, setSaltFullAccess, setHashSizeReadOnly, setHashReadOnly,
                                setSaltSizeReadOnly, setSaltReadOnly);
        }

        /// <summary>
        /// konvertiert String in Byte Array für Passworthash und Passwortsalt
        /// </summary>
        /// <param name="text">Byte-String</param>
        /// <returns>Salt oder Hash</returns>
        private byte[] convertStringToByte(string text)
        {
            try
            {
                // BitConverter.ToString renders bytes as dash-separated hex pairs, so "0A-FF-3C"
                // splits into three parts and parses back to 0x0A, 0xFF, 0x3C. Any parse failure
                // becomes ErrorID 1 and MethodID 5 with the message.
                string[] sdata = text.Split('-');
                byte[] retVal = Array.ConvertAll<string, Byte>(sdata, s => Convert.ToByte(s, 16));
                return retVal;
            }
            catch (Exception ex)
            {
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 5u, ex.Message));
            }
        }

        /// <summary>
        /// Generiert die Binärdaten des Moduls
        /// </summary>
        /// <param name="enableDebug">Genaue Debugging Informationen ausgeben</param>
        /// <param name="protectionLevel">Protection Level</param>
        /// <param name="iterations">Anzahl Iterationen für KeyDerivation</param>
        /// <param name="hashSizeFullAccess">Länge des Hashs für Vollzugriff</param>
        /// <param name="hashFullAccess">Hash für Vollzugriff</param>
        /// <param name="saltSizeFullAccess">Länge des Salts für Vollzugriff</param>
        /// <param name="saltFullAccess">Salt für Vollzugriff</param>
        /// <param name="hashSizeReadOnly">Länge des Hashs für ReadOnly</param>
        /// <param name="hashReadOnly">Hash für ReadOnly</param>
        /// <param name="saltSizeReadOnly">Länge des Salts für ReadOnly</param>
        /// <param name="saltReadOnly">Salt für ReadOnly</param>
        private void createBinaryData(
                                byte enableDebug,
                                PasswortProtectionLevel protectionLevel,
                                uint iterations,
                                ushort hashSizeFullAccess,
                                byte[] hashFullAccess,
                                ushort saltSizeFullAccess,
                                byte[] saltFullAccess,
                                ushort hashSizeReadOnly,
                                byte[] hashReadOnly,
                                ushort saltSizeReadOnly,
                                byte[] saltReadOnly)
        {
            // Appends to _BinData, so every caller empties it first with ResetBinData. Each length
            // argument must equal the length of the array written after it, because
            // getPreviousBinaryData locates every later field by adding these lengths.
            _BinData.Add(enableDebug);
            _BinData.Add((byte)protectionLevel);
            // BitConverter writes these in the machine byte order, the same order BitConverter
            // uses when the fields are read back.
            _BinData.Add(BitConverter.GetBytes(iterations));
            _BinData.Add(BitConverter.GetBytes(hashSizeFullAccess));
            _BinData.Add(hashFullAccess);
            _BinData.Add(BitConverter.GetBytes(saltSizeFullAccess));
            _BinData.Add(saltFullAccess);
            _BinData.Add(BitConverter.GetBytes(hashSizeReadOnly));
            _BinData.Add(hashReadOnly);
            _BinData.Add(BitConverter.GetBytes(saltSizeReadOnly));
            _BinData.Add(saltReadOnly);
            // The module number and CRC close the image after the read-only salt.
            _BinData.AddModuleNr(100);
            _BinData.AddCRC();
        }

        /// <summary>
        /// liest benötigte Daten aus den bindaten
        /// </summary>
        /// <param name="getFullAccessParams">Daten für Vollzugriff holen lassen</param>
        /// <param name="outProtectionLevel">Gesetzter ProtectionLevel</param>
        /// <param name="outIterations">Anzahl Iterationen</param>
        /// <param name="outHashSize">Länge des Hash</param>
        /// <param name="outHash">Hash</param>
        /// <param name="outSaltSize">Länge des Salt</param>
        /// <param name="outSalt">Salt</param>
        private void getPreviousBinaryData(bool getFullAccessParams, out PasswortProtectionLevel outProtectionLevel, out uint outIterations, out ushort outHashSize, out byte[] outHash, out ushort outSaltSize, out byte[] outSalt)
        {
            // Only the first fields have fixed offsets: level at 1, iterations at 2 to 5, the
            // full-access hash length at 6 and 7, and the hash from 8. lenHash is 2 and is used as
            // the width of the salt length field; everything after the hash shifts with the stored
            // lengths.
            int posProtectionLevel = 1;
            int posIterations = 2;
            int posHashSize = 2 + 4;
            int posHash = 2 + 4 + 2;
            int lenHashSize = 2;
            int lenSaltSize = 2;
            int lenHash = 2;

            // The image is read through the BinData property and parsed from that array.
            byte[] bData = BinData;
            try
            {
                outProtectionLevel = (PasswortProtectionLevel)bData[posProtectionLevel];
                outIterations = (UInt32)BitConverter.ToUInt32(bData, posIterations);

                ushort locHashSizeFullAccess = BitConverter.ToUInt16(bData, posHashSize);
                byte[] locHashFullAccess = new byte[locHashSizeFullAccess];
                Array.Copy(bData, posHash, locHashFullAccess, 0, locHashSizeFullAccess);

                // With both slots at 24 bytes, the full-access salt length is at 32 and its salt
                // at 34. The read-only hash length is at 58, its hash at 60, its salt length at 84
                // and its salt at 86. With all lengths zero, the length fields fall at 6, 8, 10
                // and 12.
                int posLocSaltSizeFullAccess = posHash + locHashSizeFullAccess;
                ushort locSaltSizeFullAccess = BitConverter.ToUInt16(bData, posLocSaltSizeFullAccess);
                int posLocSaltFullAccess = posHash + lenHashSize + locHashSizeFullAccess;
                byte[] locSaltFullAccess = new byte[locSaltSizeFullAccess];
                Array.Copy(bData, posLocSaltFullAccess, locSaltFullAccess, 0, locSaltSizeFullAccess);

                int posLocHashSizeReadOnly = posHash + locHashSizeFullAccess + lenSaltSize + locSaltSizeFullAccess;
                ushort locHashSizeReadOnly = BitConverter.ToUInt16(bData, posLocHashSizeReadOnly);
                int posLocHashReadOnly = posHash + lenHashSize + locHashSizeFullAccess + lenHash + locSaltSizeFullAccess;
                byte[] locHashReadOnly = new byte[locHashSizeReadOnly];
                Array.Copy(bData, posLocHashReadOnly, locHashReadOnly, 0, locHashSizeReadOnly);

                int posLocSaltSizeReadOnly = posHash + locHashSizeFullAccess + lenSaltSize + locSaltSizeFullAccess + lenHashSize + locHashSizeReadOnly;
                ushort locSaltSizeReadOnly = BitConverter.ToUInt16(bData, posLocSaltSizeReadOnly);
                int posLocSaltReadOnly = posHash + lenHashSize + locHashSizeFullAccess + lenHash + locSaltSizeFullAccess + lenSaltSize + locHashSizeReadOnly;
                byte[] locSaltReadOnly = new byte[locSaltSizeReadOnly];
                Array.Copy(bData, posLocSaltReadOnly, locSaltReadOnly, 0, locSaltSizeReadOnly);

                // Both slots are always parsed, so a damaged read-only part makes even a
                // full-access read fail.
                if (getFullAccessParams)
                {
                    outHashSize = locHashSizeFullAccess;
                    outSaltSize = locSaltSizeFullAccess;
                    outHash = locHashFullAccess;
                    outSalt = locSaltFullAccess;
                }
                else
                {
                    outHashSize = locHashSizeReadOnly;
                    outSaltSize = locSaltSizeReadOnly;
                    outHash = locHashReadOnly;
                    outSalt = locSaltReadOnly;
                }
            }
            catch (Exception e)
            {
                // Any exception, for example an index past the end of a short image, becomes
                // ErrorID 1 and MethodID 6 carrying only its message.
                throw new FE.FE_ErrorException(new FE.Error(_pEC, 1u, 6u, e.Message));
            }
        }

        /// <summary>
        /// überprüft gespeicherte Anzahl Iterationen für KeyDerivation
        /// </summary>
        /// <param name="iterations">zu überprüfender Wert</param>
        /// <returns>TRUE wenn iterations korrekt</returns>
        private bool verifyIterations(uint iterations)
        {
            int posIterations = 2;
            byte[] bData = BinData;
            
            // Reads the stored count directly from offset 2. Unlike the other readers, it does not
            // wrap exceptions into an FE error.
            UInt32 storedIterations = BitConverter.ToUInt32(bData, posIterations);
            if (iterations == storedIterations)
                return true;

            return false;
        }


        /// <summary>
        /// setzt grundlegende Modulparameter
        /// </summary>
        private void setInitialCPUState()
        {
            // Module number 100 is the value the stream constructor requires and the value
            // createBinaryData writes.
            _Modulnr = 100;
            _CPU1 = true;
            _CPU2 = true;
        }

        /// <summary>
        /// verifiziert die Materforderungen des Passworts und hasht bei erfolg das passwort mit salt
        /// </summary>
        /// <param name="password">Passwort string</param>
        /// <param name="strHash">Passwort Hash, out</param>
        /// <param name="iterations">iterations, out</param>
        /// <param name="strSalt">Passwort Salt, out</param>
        private PasswordActionResult generateHash(string password, out string strHash, out uint iterations, out string strSalt)
        {
            // The out values start empty. A null password skips the length rule and returns
            // AktionErfolgreich with empty hash and salt strings.
            strHash = string.Empty;
            strSalt = string.Empty;
            // New passwords always use ITERATIONS, whatever the image currently stores.
            iterations = ITERATIONS;
            if (password != null)
            {
                if (!verifyPasswordComplexityRules(password))
                {
                    return PasswordActionResult.PasswortUngültig;
                }

                ushort saltLength = SALT_BYTE_SIZE;
                // A fresh random salt on every call means setting the same password twice yields a
                // different salt and hash.
                byte[] salt = generateRandomSalt(saltLength);
                ushort lenHash = HASH_BYTE_SIZE;
                byte[] hash = createCryptoHash(password, salt, iterations, lenHash);
                // The dash-separated hex form from BitConverter.ToString is the format
                // convertStringToByte splits and parses back.
                strHash = BitConverter.ToString(hash);
                strSalt = BitConverter.ToString(salt);
            }
            return PasswordActionResult.AktionErfolgreich;
        }

        /// <summary>
        /// Erzeugt Passworthash
        /// </summary>
        /// <param name="password">Passwortstring</param>
        /// <param name="salt">Passwortsalt</param>
        /// <param name="iterations">Anzahl Iterationen</param>
        /// <param name="lenHash">Länge des zu erzeugenden Hashs</param>
        private byte[] createCryptoHash(string password, byte[] salt, uint iterations, ushort lenHash)
        {
            // PBKDF2 through Rfc2898DeriveBytes with the password string, salt and iteration
            // count, taking lenHash output bytes. Convert.ToInt32 throws OverflowException for a
            // stored count above int.MaxValue.
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, Convert.ToInt32(iterations));
            byte[] hash = pbkdf2.GetBytes(lenHash);

            return hash;
        }

        /// <summary>
        /// Generiert ein zufälliges Salt in Byteform
        /// </summary>
        /// <param name="wordLength">Länge des Salt</param>
        /// <returns>BYTE Array</returns>
        private byte[] generateRandomSalt(ushort wordLength)
        {
            RNGCryptoServiceProvider csp = new RNGCryptoServiceProvider();
            // The array is sized to wordLength and filled with random bytes from
            // RNGCryptoServiceProvider.
            byte[] salt = new byte[wordLength];
            csp.GetBytes(salt);
            return salt;
        }

        /// <summary>
        /// Überprüft das Passwort auf die Vorgegebenen Materialien
        /// </summary>
        /// <param name="password">Passwortstring</param>
        /// <returns>TRUE, wenn erfüllt, sonst: FALSE</returns>
        private bool verifyPasswordComplexityRules(string password)
        {
            // The expression matches any text of at least six characters other than line breaks
            // and imposes no upper length.
            Regex r = new Regex(_PASSWORD_VERIFICATION_REGEXP);
            return r.IsMatch(password);
        }
        #endregion
    }
}
