/*
 * Checks product keys made of four dash-separated 8-character parts. IsKeyHashCorrect hashes the
 * first 28 key characters with RSHash and compares the result with the last four characters.
 * VerifyKey runs that check, then the optional block list, then two bytes that PKV_GetKeyByte
 * derives from the first part and that must match fixed key positions. Finally it maps the first
 * part to a key type by comparing it with four fixed seed strings. A null or empty key counts as
 * demo use; any failed step gives Invalid.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Cyvofen.Core
{
    /*  Format:
     *  
     *  XXXXXXXX - XXXXXXXX - XXXXXXXX - XXXXYYYY
     *  
     *  XXXXXXXX - key
     *  XXXXXXXX - key
     *  XXXXXXXX - key
     *  XXXX     - key
     *  YYYY     - RSHash über alle key Zeichen (hex)
     */
    
    public class ProductKeyValidation : IProductKeyValidation
    {
        /// <summary>
        /// Consulted only when non-null; a first part listed here makes VerifyKey return Invalid
        /// even when every other check would pass.
        /// </summary>
        private readonly string[] BlackList;

        
        /// <summary>
        /// VerifyKey compares the key's first part with these strings exactly, so letter case
        /// matters.
        /// </summary>
        private readonly string DemoSerialSeed     = "c9112ef8";
        private readonly string FullSerialSeed     = "ae31c3aa";
        private readonly string AdminSerialSeed    = "d47d6ec0";
        private readonly string TransferSerialSeed = "33c7a985";



        public bool IsKeyHashCorrect(string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                // The split keeps any spaces, so a key with spaces around its dashes yields parts
                // longer than 8 characters and is rejected.
                String[] tmp = Regex.Split(key, @"-");

                //
                // testen ob key 4 Teile hat
                //
                if (tmp.Count() == 4)
                {
                    //
                    // testen ob alle keyteile 8 stellen hat
                    //
                    if (tmp.All(subString => subString.Length == 8))
                    {
                        //
                        // vor bereitungen
                        string check = tmp.ElementAt(0);    // x1
                        // check ends up 28 characters long: the first three parts plus the first
                        // four characters of the last part.
                        check += tmp.ElementAt(1);          // x2
                        check += tmp.ElementAt(2);          // x3

                        // y1-y4 anhängen
                        check += tmp.ElementAt(3).ElementAt(0);
                        check += tmp.ElementAt(3).ElementAt(1);
                        check += tmp.ElementAt(3).ElementAt(2);
                        check += tmp.ElementAt(3).ElementAt(3);

                        // y5-y8 als CRC zusammensetzen
                        string CRC = tmp.ElementAt(3).ElementAt(4).ToString();
                        // CRC collects the last four characters of the fourth part, which are not
                        // themselves hashed.
                        CRC += tmp.ElementAt(3).ElementAt(5);
                        CRC += tmp.ElementAt(3).ElementAt(6);
                        CRC += tmp.ElementAt(3).ElementAt(7);

                        short CRC2 = RSHash(check);
                        // Formats the 16-bit hash as four lowercase hex digits, two's complement
                        // for negatives (-1 gives "ffff"), so a key whose hash digits are
                        // uppercase never matches.
                        string CRCtoTest = CRC2.ToString("x4");
                        if (CRCtoTest.Equals(CRC))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prüft den Key und gibt den Typ des Keys zurück.
        /// </summary>
        /// <param name="key">Produkt Key</param>
        /// <returns>Typ des Keys</returns>
        public KeyType VerifyKey(string key)
        {
            // A null or empty key is treated as demo use without any check; a key of only spaces
            // goes through the checks and ends as Invalid.
            if (string.IsNullOrEmpty(key))
            {
                return KeyType.DemoUse;
            }
           
            //
            // Testen ob der eingegebene Hash des Key den eigenen Testwert liefert
            //
            if (IsKeyHashCorrect(key))
            {
                // The first part serves three roles: the block-list entry, the hex seed for the
                // derived bytes, and the value matched against the four seed strings.
                string DevicePart = Regex.Split(key, @"-")[0];  // erster Teil des Codes gibt Geräte an

                // prüfen ob der Key gesperrt ist
                if (BlackList != null && BlackList.Contains(DevicePart))
                {
                    return KeyType.Invalid;
                }

                // prüfen ob key gültig ist

                int SeedOld = int.Parse(DevicePart, NumberStyles.HexNumber);

                // aufm device
                byte PKV_Device_OriginalSeedKey = PKV_GetKeyByte(SeedOld, 
                                    (byte)(207), 
                                    (byte)(156), 
                                    1234596);

                // aufm device
                byte PKV_Device_Seed = PKV_GetKeyByte(SeedOld,
                                    (byte)(111),
                                    (byte)(199),
                                    -5675253);

                // A valid key is 35 characters long. Indices 15 and 16 are the last two characters
                // of the second part; indices 29 and 30 are the third and fourth characters of the
                // last part, which the hash also covers.
                string OldKeyCheck = key.Substring(15, 2);
                string CRCCheck = key.Substring(29, 2);

                // Both derived bytes must appear as two lowercase hex digits at those positions.
                // Only then is the first part matched to a key type, and a first part equal to no
                // seed falls through to Invalid.
                if (PKV_Device_OriginalSeedKey.ToString("x2").Equals(OldKeyCheck)
                    && PKV_Device_Seed.ToString("x2").Equals(CRCCheck))
                {
                    if (DevicePart.Equals(this.DemoSerialSeed))
                    {
                        return KeyType.StarterKit; // Chip für den Starter Kit
                    }
                    else if (DevicePart.Equals(this.FullSerialSeed))
                    {
                        return KeyType.Full;    // Vollversion
                    }
                    else if (DevicePart.Equals(this.AdminSerialSeed))
                    {
                        return KeyType.Admin;   // Admin Chip
                    }
                    else if (DevicePart.Equals(this.TransferSerialSeed))
                    {
                        return KeyType.Transfer;    // Transfer Chip
                    }

                }
            }


          
            // Reached when the hash fails, the derived bytes differ, or the first part matches
            // none of the four seeds.
            return KeyType.Invalid; // ungültig !!!
            
        }

        /// <summary>
        /// For each character, the running hash is multiplied by a and the character code is added;
        /// a is then multiplied by b in unchecked int arithmetic, so it wraps. For "ab": after 'a'
        /// the hash is 97, a becomes 63689 times 378551 wrapped to int, and the hash becomes 97
        /// times that plus 98.
        /// </summary>
        private short RSHash(string str)
        {
            // Berechne RSHash
            
            int b = 378551;
            int a = 63689;
            long hash = 0;

            for (int i = 0; i < str.Length; i++)
            {
                hash = hash * a + str[i];
                a = a * b;
            }
            // The cast keeps only the low 16 bits of the long hash, so bit 15 decides the sign of
            // the result.
            return (Int16)hash;
        }

        /// <summary>
        /// x = a % 25 gives the first shift and y = b % 3 the second. An even x combines with OR
        /// and takes byte 1; an odd x combines with AND and takes byte 0. VerifyKey's first call
        /// (207, 156) gives x 7, y 0, so (seed &gt;&gt; 7) ^ (seed &amp; c). Its second call (111,
        /// 199) gives x 11, y 1, so (seed &gt;&gt; 11) ^ ((seed &gt;&gt; 1) &amp; c). Both calls
        /// take the AND branch.
        /// </summary>
        private byte PKV_GetKeyByte(int seed, byte a, byte b, int c)
        {
            int x = a % 25;
            int y = b % 3;

            if (x % 2 == 0)
            {
                // Right shifts on int are arithmetic, so a seed parsed from a first part of
                // 80000000 or above is negative and shifts in one bits.
                int r1 = seed >> x;
                int r2 = seed >> y;
                int r3 = r1 ^ (r2 | c);
                // BitConverter follows the machine's byte order; on little-endian hosts index 1 is
                // bits 8 to 15 and index 0 is the lowest byte.
                return BitConverter.GetBytes(r3)[1];

            }
            else
            {
                int r1 = seed >> x;
                int r2 = seed >> y;
                int r3 = r1 ^ (r2 & c);
                return BitConverter.GetBytes(r3)[0];
            }
        }
    }
}
