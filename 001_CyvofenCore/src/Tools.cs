using System;
using System.Collections.Generic;
using System.Linq;
using SevenZip;
using System.Windows.Controls;
using System.Windows;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Data;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;


namespace Cyvofen.Core
{
    /// <summary>
    /// Stellt allgemeine Hilfsfunktionen zur Verfügung
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// Error codes raised from this class are built from this config; the trailing 7 is the
        /// class ID that the tests expect on every FE_ErrorException thrown here.
        /// </summary>
        private static ErrorConfig _EC = new ErrorConfig(
        Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.FCoreLib.xml"), "FCoreLib", 7);

        // Prüfung ob Ordner leer ist
        public static bool IsDirectoryEmpty(string path)
        {
            // Enumerates lazily, so Any() stops at the first entry instead of listing a large
            // folder.
            return !System.IO.Directory.EnumerateFileSystemEntries(path).Any();
        }


        // Kopiert einen Ordner mit Unterordner ins angegebene Verzeichnis


        /// <summary>
        /// Copies a directory with its Subdirectories to another location
        /// 
        /// </summary>
        /// <param name="sourceDirName">Source Path with trailing Backslash</param>
        /// <param name="destDirName">Destination Path with trailing Backslash</param>
        /// <param name="copySubDirs"></param>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo sDI = new DirectoryInfo(sourceDirName);
            // Checked before anything is created, so a missing source leaves the destination
            // untouched.
            if (!sDI.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // Subdirectories are read before the destination is created, so a destination nested
            // inside the source is not picked up as a child to copy.
            DirectoryInfo[] dirs = sDI.GetDirectories();
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = sDI.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                // Existing files with the same name are overwritten; files only present in the
                // destination are kept.
                file.CopyTo(temppath, true);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    // Recursion passes copySubDirs on, so a false value copies only the top level
                    // and a true value copies the whole tree.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Gets the value of a specific cell of a specific row of a specific table of a DataSet
        /// </summary>
        /// <param name="ds">The DataSet containing 
        /// the data</param>
        /// <param name="tabelle">The index of the table 
        /// which contains the depending column</param>
        /// <param name="row">The index of the row containing the column. 
        /// Using this function it's not required more to add a row with the 
        /// adapter before reading out the values</param>
        /// <param name="column">The column containing 
        /// the value</param>
        /// <returns>The value on the specific position</returns>
        public static object GetCell(DataSet ds, string tabelle, int row, string column)
        {
            // Table and column are looked up by name, row by index; an unknown name or an index
            // out of range throws rather than returning null.
            return ds.Tables[tabelle].Rows[row][ds.Tables[tabelle].Columns[column]];
        }

        /// <summary>
        /// Konvertiert einen nullbaren Typ (bool?) in einen 32bit unsigned Wert
        /// </summary>
        /// <param name="value">Der zu konvertierende Typ</param>
        /// <returns>0 für die Werte null und false;
        /// 1 für den Wert true</returns>
        public static uint ConvertToUInt32(bool? value)
        {
            if (!value.HasValue)
                return 0;
            // Only true reaches the final return, so null and false both map to 0.
            if (value == false)
                return 0;

            return 1;
        }

        /// <summary>
        /// Konvertiert einen Stringtyp in einen Wert vom Typ uint32
        /// </summary>
        /// <param name="value">Der zu konvertierende Wert</param>
        /// <returns>Der konvertierte Wert oder 0, falls der Parameter value
        /// null oder String.Empty ist</returns>
        public static uint ConvertToUInt32(string value)
        {
            long temp = 0;
            if (value == null)
                return 0;
            if (value == String.Empty)
                return 0;
            // A leading minus sign is rejected as error 1 even for "-0".
            if (value[0] == '-')
                throw new FE_ErrorException(new Error(_EC, 1, 12));
            if (value[0] == '+')
            {
                // A single leading plus is dropped; a second plus then fails the digit check as
                // error 2.
                value = value.Remove(0, 1);
            }
            foreach (char c in value)
            {
                // char.IsDigit also accepts non-ASCII Unicode digits, which would give wrong
                // values from c - '0'.
                if (!char.IsDigit(c))
                    throw new FE_ErrorException(new Error(_EC, 2, 12));

                temp *= 10;
                temp += c - '0'; // this works since we know the character is a digit!

                // The check runs after every digit, so the long cannot overflow before the uint
                // limit is hit; "4294967300" throws error 3 at its last digit.
                if ((temp < 0) || (temp > uint.MaxValue))
                    throw new FE_ErrorException(new Error(_EC, 3, 12));
            }
            return (uint)temp;
        }

        /// <summary>
        /// Konvertiert eine Liste von byte-Werten in Byte-Array
        /// </summary>
        /// <param name="theList">Die zu konvertierende, als IList übergebene Liste</param>
        /// <returns>Ein konvertiertes Byte-Array</returns>
        public static byte[] ToArray(IList<byte> theList)
        {
            // Copies element by element, so any IList<byte> works, not only List<byte>.
            byte[] result = new byte[theList.Count];
            for (int i = 0; i < theList.Count; i++)
            {
                result[i] = theList[i];
            }
            return result;
        }

        /// <summary>
        /// Setzt die ersten vier Bytes eines Byte-Arrays (niederwertigstes Byte zuerst)
        /// zu einem uint32-Wert zusammen
        /// </summary>
        /// <param name="bytes">Das Byte-Array mit mindestens vier Bytes</param>
        /// <returns>Der zusammengesetzte Wert</returns>
        public static uint Bytes2Uint32(byte[] bytes)
        {
            uint result = 0;
            // Each byte is put into the top 8 bits and earlier bytes shift down, so bytes[0] ends
            // as the lowest byte: {0x01,0x02,0x03,0x04} gives 0x04030201.
            for (int i = 0; i < 4; i++)
            {
                uint current = 0;
                current = bytes[i];
                current <<= 24;
                result >>= 8;
                result |= current;
            }
            return result;
        }

        /// <summary>
        /// Fügt mehrere Arrays in der übergebenen Reihenfolge zu einem Array zusammen
        /// </summary>
        /// <param name="Arrays">Die zusammenzufügenden Arrays</param>
        /// <returns>Das zusammengefügte Array</returns>
        public static T[] Zusammenfuegen<T>(params T[][] Arrays)
        {
            int totalLength = 0;
            foreach (T[] array in Arrays)
            {
                totalLength += array.Length;
            }

            T[] result = new T[totalLength];
            int offset = 0;
            foreach (T[] array in Arrays)
            {
                // Arrays are appended in argument order; a null entry throws in the length loop
                // before anything is copied.
                Array.Copy(array, 0, result, offset, array.Length);
                offset += array.Length;
            }
            return result;
        }

        /// <summary>
        /// Vergleicht ein Byte-Array mit einer anderen Liste von
        /// byte-Werten. Wichtig: die Arrays müssen gleiche Längen
        /// haben, sonst wird false zurückgegeben!
        /// </summary>
        /// <param name="first">Die Quell-Liste</param>
        /// <param name="second">Das zu vergleichende Byte-Array</param>
        /// <returns>True bei entsprechender Übereinstimmung, 
        /// ansonsten false</returns>
        public static bool Compare(byte[] first, byte[] second)
        {
            bool result = false;
            // Different lengths give false at once, so arrays of unequal length are never compared
            // element by element.
            if (first.Length == second.Length)
            {
                result = true;
                for (int i = 0; i < first.Length; i++)
                {
                    if (first[i] != second[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Vergleicht ein Byte-Array mit einer anderen Liste von
        /// byte-Werten. Wichtig: die Arrays müssen gleiche Längen
        /// haben, sonst wird false zurückgegeben!
        /// </summary>
        /// <param name="first">Die Quell-Liste</param>
        /// <param name="second">Das zu vergleichende Byte-Array</param>
        /// <returns>True bei entsprechender Übereinstimmung, 
        /// ansonsten false</returns>
        public static bool Compare(IList<byte> first, byte[] second)
        {
            bool result = false;
            // Same rule as the array overload: different counts give false without checking
            // elements.
            if (first.Count == second.Length)
            {
                result = true;
                for (int i = 0; i < first.Count; i++)
                {
                    if (first[i] != second[i])
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Konvertiert einen String in ein Byte-Array (ASCII)
        /// </summary>
        /// <param name="str">Der zu konvertierende String</param>
        /// <returns>Das konvertierte Byte-Array</returns>
        public static byte[] StringToByteArrayAsciiEncoding(String str)
        {
            // Characters outside ASCII are replaced with '?' by ASCIIEncoding, so the bytes may
            // not round-trip.
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        /// <summary>
        /// Konvertiert einen String in ein Byte-Array (Unicode)
        /// </summary>
        /// <param name="str">Der zu konvertierende String</param>
        /// <returns>Das konvertierte Byte-Array</returns>
        public static byte[] StringToByteArrayUnicode(String str)
        {
            // UnicodeEncoding defaults to UTF-16 little-endian with no byte order mark in
            // GetBytes, so each char becomes two bytes.
            UnicodeEncoding enc = new UnicodeEncoding();
            return enc.GetBytes(str);
        }

        /// <summary>
        /// Konvertiert ein Byte-Array in einen String
        /// </summary>
        /// <param name="arr">Das zu konvertierende Byte-Array</param>
        /// <returns>Der konvertierte String</returns>
        public static String ByteArrayToString(byte[] arr)
        {
            ASCIIEncoding enc = new ASCIIEncoding();
            return enc.GetString(arr);
        }

        // Kehrt Reihenfolge der Bytes in einem byte-Array um
        public static byte[] ReverseBytes(byte[] inArray)
        {
            byte temp;
            int highIndex = inArray.Length - 1;
            // The array is reversed in place and the same instance is returned, so callers that
            // keep the input also see it reversed; an odd middle element stays put.
            for (int i = 0; i < inArray.Length / 2; i++) 
            {
                temp = inArray[i];
                inArray[i] = inArray[highIndex];
                inArray[highIndex] = temp;
                highIndex -= 1;
            }
            return inArray;
        }

        /// <summary>
        /// Zeigt alle aktuell verfügbaren Ressourcen in Form eines Popups an
        /// </summary>
        public static void ShowResources()
        {
            // Variablen deklarieren
            Assembly assm;                          // Assemblydatei (enthält den kompletten Code)
            string resNames = "";                   // Ausgabe Variable für Verfügbare Assemblies
            List<string> listNames = new List<string>(); // Speicher zu sortieren

            // Assemblys laden
            assm = Assembly.GetExecutingAssembly();
            // Only resources of this library's own assembly are listed, not those of the calling
            // application.
            listNames.AddRange(assm.GetManifestResourceNames());

            // Sortieren
            listNames.Sort();

            // Ausgabe erstellen
            foreach (string item in listNames)
            {
                resNames += item + "\n";
            }

            // Ausgabe machen
            System.Windows.MessageBox.Show(resNames);
        }

        public static string ByteArrayToHexValueString(byte[] ByteArray)
        {
            StringBuilder strbuilder = new StringBuilder();
            foreach(Byte b in ByteArray)
            {
                // Format "x2" keeps leading zeros, so 0x0A gives "0a" and {0x01,0x23} gives "0123";
                // every byte takes two characters and the output can be split back into bytes.
                strbuilder.Append(b.ToString("x2"));
            }
            return strbuilder.ToString();
        }

        public static void SaveTreeViewNodeStates(ItemCollection items, Dictionary<string,bool> treeViewNodeStates)
        {
            foreach (var item in items)
            {
                if (item is TreeViewItem)
                {
                    var tvi = item as TreeViewItem;
                    // Dictionary.Add throws on a duplicate key, so every TreeViewItem needs a
                    // distinct Uid and the dictionary must be empty or hold no keys from this
                    // tree.
                    treeViewNodeStates.Add(tvi.Uid, tvi.IsExpanded);
                    // Only items that are TreeViewItem are walked; data-bound items in the
                    // collection are skipped, along with their children.
                    if (tvi.HasItems)
                        SaveTreeViewNodeStates(tvi.Items, treeViewNodeStates);
                }
            }
        }

        public static void LoadTreeViewNodeStates(ItemCollection items, Dictionary<string,bool> treeViewNodeStates)
        {
            foreach (var item in items)
            {
                if (item is TreeViewItem)
                {
                    var tvi = item as TreeViewItem;
                    // Nodes with no saved state keep their current expansion.
                    if (treeViewNodeStates.ContainsKey(tvi.Uid))
                    {
                        bool expanded = false;
                        if (treeViewNodeStates.TryGetValue(tvi.Uid, out expanded))
                            tvi.IsExpanded = expanded;            
                    }
                    // Children are restored after the parent is set, following the order used when
                    // saving.
                    if (tvi.HasItems)
                        LoadTreeViewNodeStates(tvi.Items, treeViewNodeStates);
                }
            }
        }

        /// <summary>
        /// Konvertiert einen StringType Wert in einen Integer
        /// </summary>
        /// <param name="str">Der umzuwandelten String</param>
        /// <returns>Der konvertierte Wert oder 0 bei nicht möglicher Konvertierung</returns>
        public static int StringToInteger(string str)
        {
            long tempVal = 0;
            long lastVal = 0;
            int sign = 1; // either +/- 1
            bool contains_digits = false;
            int argPos = 0;
            foreach (char chr in str)
            {
                // Only the first character may be a sign; a sign later in the string is an invalid
                // character.
                if (argPos == 0)
                {
                    if (chr == '+')
                    {
                        sign = 1;
                    }
                    else if (chr == '-')
                    {
                        sign = -1;
                    }
                    else
                        if (Char.IsDigit(chr))
                    {
                        contains_digits = true;
                    }
                    else
                        throw new FE_ErrorException(new Error(_EC, 1, 11));
                }
                else
                {
                    if (char.IsDigit(chr))
                    {
                        contains_digits = true;
                    }
                    else
                        throw new FE_ErrorException(new Error(_EC, 1, 11));
                }
                argPos++;
                // A leading sign adds no digit, since contains_digits is still false; from the
                // first digit on every char is a digit.
                if (contains_digits)
                {
                    tempVal *= 10;
                    tempVal += chr - '0'; // Ascii numbers are incremental so this works
                }
                // The range check uses the signed value, so "-2147483648" is accepted while
                // "2147483648" throws error 2.
                lastVal = sign * tempVal;
                if (lastVal < Int32.MinValue || lastVal > Int32.MaxValue)
                    throw new FE_ErrorException(new Error(_EC, 2, 11));
            }
            // An empty string or a lone sign leaves tempVal at 0 and returns 0 without an
            // exception.
            tempVal = sign * tempVal;

            return (int)tempVal;
        }

        public static List<int> GetIndexOfEveryOccurrenceOf(string originalString, char searchChar)
        {
            List<int> positions = new List<int>();
            for (int i = 0; i < originalString.Length; i++)
            {
                if (originalString[i] == searchChar)
                    positions.Add(i);
            }
            // No match returns null, not an empty list, so callers must check for null.
            if (positions.Count == 0)
                positions = null;
            return positions;
        }

        public static List<int> GetFirstNextToLastAndLastOccurrenceOfCharPlus (string originalString)
        {
            List<int> foundPositions = new List<int>();
            List<int> selectedPositions = new List<int>();
            for (int i = 0; i < originalString.Length; i++)
            {
                if (originalString[i] == '+')
                    foundPositions.Add(i);
            }
            // Fewer than three '+' returns null; with exactly three, the first and the
            // next-to-last are the same as the first two.
            if (foundPositions.Count >= 3)
            {
                selectedPositions.Add(foundPositions[0]);
                selectedPositions.Add(foundPositions[foundPositions.Count - 2]);
                selectedPositions.Add(foundPositions[foundPositions.Count - 1]);
            }
            else
            {
                selectedPositions = null;
            }
            return selectedPositions;
        }
        
        /// <summary>
        /// Erzeugt eine BasePortId für verschachtelte Ports durch das Entfernen des ersten ausgehenden und inkommenden Verbindungs-Indexes
        /// </summary>
        /// <param name="id">Die zu konvertierende Port-ID</param>
        /// <returns>Die basePort ID</returns>
        public static string CreateBasePortId(string id)
        {
            List<int> positions = null;
            // A null list means the id has fewer than three '+' characters.
            if ((positions = GetFirstNextToLastAndLastOccurrenceOfCharPlus(id)) == null)
                throw new Exception("Es wurden nicht die drei benötigten Indexes gefunden");

            int firstPlus = positions[0];
            int secondLastPlus = positions[1];
            int lastPlus = positions[2];

            // Teil 1: Alles vor dem ersten '+'
            string part1 = id.Substring(0, firstPlus);

            // Teil 2: Alles zwischen dem vorletzten und dem letzten '+'
            string part2 = id.Substring(secondLastPlus + 1, lastPlus - (secondLastPlus + 1));

            // Teil 3: Alles nach dem letzten '+'
            string part3 = id.Substring(lastPlus + 1, id.Length - 1 - lastPlus);

            // Everything between the first and the next-to-last '+' is dropped: "A+1+B+2+C" gives
            // "A-2C".
            string basePortID = part1 + "-" + part2 + part3;
            return basePortID;
        }

        /// <summary>
        /// Konvertiert einen String über TryParse in einen Double-Wert invariant der Kultur
        /// </summary>
        /// <param name="input">Die zu konvertierende Eingabe</param>
        /// <param name="result">Das convertierte Ergebnis, sonst 0</param>
        /// <returns>True wenn kovertiert werden konnte, ansonsten false</returns>
        public static bool StringToDoubleCultureIndependent(string input, out double result)
        {
            string newInput = prepareString4InvariantCultureConversion(input);
            return Double.TryParse(newInput, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Konvertiert einen string durch Parse in einen double Wert invariant der Kultur
        /// </summary>
        /// <param name="input">Die zu Konvertierende Eingabe</param>
        /// <returns>Das konvertierte ergebnis oder im Fehlerfall ein Exception</returns>
        public static double StringToDoubleCultureIndependent(string input)
        {
            string newInput = prepareString4InvariantCultureConversion(input);
            return Double.Parse(newInput, NumberStyles.Number, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Bereitet den String für die InvariantCulture Konversion vor, indem Leerzeichen entfernt
        /// und "," durch "." ersetzt werden
        /// </summary>
        /// <param name="input">Der vorzubereitende String</param>
        /// <returns>Der nun vorbereitete String</returns>
        private static string prepareString4InvariantCultureConversion(string input)
        {
            // Comma and dot both count as decimal marks; after stripping spaces only the last one
            // is kept as the decimal point, so "1.234,5" and "1,234.5" both give "1234.5".
            string newInput = input.Trim().Replace(" ", "").Replace(",", ".");
            string[] s = newInput.Split('.');
            // With one mark or none the string is passed on unchanged apart from trimming and
            // replacing.
            if (s.Count() > 1)
            {
                // All separators before the last are dropped, so they act as thousands separators.
                newInput = String.Join("", s.Take(s.Count()-1).ToArray());
                newInput = String.Format("{0}.{1}", newInput, s.Last());
            }

            return newInput;
        }

        /// <summary>
        /// Gets the GUID of the application.
        /// </summary>
        public static Guid AppGuid
        {
            get
            {
                // Uses the entry assembly, so the result depends on the application that started
                // the process, not on this library.
                Assembly asm = Assembly.GetEntryAssembly();
                object[] objects = asm.GetCustomAttributes(typeof(GuidAttribute), true);
                // Throws if the entry assembly has no GuidAttribute, because objects[0] is then
                // out of range.
                return new Guid((objects[0] as GuidAttribute).Value);
            }
        }

        /// <summary>
        /// Gets the GUID of the assembly.
        /// </summary>
        public static Guid AssemblyGuid
        {
            get
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                object[] objects = asm.GetCustomAttributes(typeof(GuidAttribute), true);
                return new Guid((objects[0] as GuidAttribute).Value);
            }
        }

        /// <summary>
        /// Gets a user folder for the current local user that is unique
        /// to this application installation.
        /// </summary>
        public static string UserDataFolderByGuid
        {
            get
            {
                // These folder paths are constant
                Guid guidApp = Tools.AppGuid;
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                // Build the path and then make sure it exists
                string folder = string.Format(
                    "{0}\\{1}\\",
                    appData,
                    guidApp.ToString("B").ToUpper());
                // The folder is created on first access, so reading this property can write to
                // disk.
                return CheckDir(folder);
            }
        }

        public static string UserDataFolderByVersion(Assembly assembly)
        {
            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            string folder = string.Format(
                "{0}\\{1}\\{2}\\",
                commonAppData,
                assembly.GetName().Name,
                assembly.GetName().Version);

            return CheckDir(folder);
        }

        public static string UserDataFolder(Assembly assembly)
        {
            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // Unlike the GUID-based folders, this path depends only on the assembly name and is
            // shared by all versions.
            string folder = string.Format(
                "{0}\\{1}\\",
                commonAppData,
                assembly.GetName().Name);

            return CheckDir(folder);
        }

        /// <summary>
        /// Gets a folder for the current user given the application GUID.
        /// </summary>
        public static string UserRoamingDataFolder
        {
            get
            {
                // These folder paths are constant
                Guid guidApp = Tools.AppGuid;
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Build the path and then make sure it exists
                string folder = string.Format(
                    "{0}\\{1}\\",
                    appData,
                    guidApp.ToString("B").ToUpper());
                return CheckDir(folder);
            }
        }

        /// <summary>
        /// Gets the folder for storing data common to all users.
        /// </summary>
        public static string AllUsersDataFolder
        {
            get
            {
                // These folder paths are constant
                Guid guidApp = Tools.AppGuid;
                string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // Build the path and then make sure it exists
                string folder = string.Format(
                    "{0}\\{1}\\",
                    commonAppData,
                    guidApp.ToString("B").ToUpper());
                return CheckDir(folder);
            }
        }

        public static string CheckDir(string dir)
        {
            if (!Directory.Exists(dir))
            {
                // CreateDirectory also creates missing parent folders.
                Directory.CreateDirectory(dir);
            }

            return dir;
        }

        /// <summary>
        /// Komprimiert einen Ordner per 7-Zip in ein Zip-Archiv
        /// </summary>
        /// <param name="path">Der Quell-Pfad</param>
        /// <param name="filename">Der Ziel- und Dateiname</param>
        /// <returns>Wenn der Quell-Pfad nicht existiert, dann wird false zurückgegeben, ansonsten true</returns>
        public static bool CompressDirectory(string path, string filename)
        {
            // A missing source folder gives false instead of an exception; failures while
            // compressing still throw.
            if (!Directory.Exists(path))
                return false;

            SevenZipCompressor _sevenzipcompresser = new SevenZipCompressor();
            _sevenzipcompresser.ArchiveFormat = OutArchiveFormat.Zip;
            _sevenzipcompresser.CompressionLevel = CompressionLevel.High;
            _sevenzipcompresser.CompressionMode = CompressionMode.Create;
            // The third argument makes the compressor include subfolders.
            _sevenzipcompresser.CompressDirectory(path, filename, true);
            return true;
        }

        #region Tests

        [TestFixture]
        class TestTools
        {
            [Test]
            public void Test_Tools_StringToInteger()
            {
                string temp = "1234567";
                int expected = 1234567;

                Assert.AreEqual(expected, Tools.StringToInteger(temp), "Different results");
            }

            [Test]
            public void Test_Tools_StringToInteger_ExceptionOutLimit()
            {
                string temp = "-9876543210";
                bool exp = false;

                try
                {
                    Tools.StringToInteger(temp);
                }
                catch (Exception e)
                {
                    // The checks run only when an exception is thrown; if nothing is thrown, exp
                    // stays false and the final assert fails.
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "Falscher Typ der Exception");
                    Assert.AreEqual(7, (e as FE_ErrorException).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(11, (e as FE_ErrorException).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(2, (e as FE_ErrorException).error.ErrorID, "Falsche Error-ID gesetzt");
                    exp = true;
                }
                Assert.IsTrue(exp, "FE_ErrorException erwartet: Out of integer limit");
            }

            [Test]
            public void Test_Tools_StringToInteger_ExceptionInvalidChar()
            {
                string temp = "98a45b32";
                bool exp = false;

                try
                {
                    Tools.StringToInteger(temp);
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "Falscher Typ der Exception");
                    Assert.AreEqual(7, (e as FE_ErrorException).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(11, (e as FE_ErrorException).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(1, (e as FE_ErrorException).error.ErrorID, "Falsche Error-ID gesetzt");
                    exp = true;
                }
                Assert.IsTrue(exp, "FE_ErrorException erwartet: Invalid character");
            }

            [Test]
            public void Test_Tools_ConvertToUInt32_ParamIsBoolean()
            {
                bool? testValue;
                testValue = null;
                Assert.AreEqual((uint)0, Tools.ConvertToUInt32(testValue));
                testValue = true;
                Assert.AreEqual((uint)1, Tools.ConvertToUInt32(testValue));
                testValue = false;
                Assert.AreEqual((uint)0, Tools.ConvertToUInt32(testValue));
            }
            [Test]
            public void Test_Tools_ConvertToUInt32_ParamIsString()
            {
                string testValue = null;
                Assert.AreEqual((uint)0, Tools.ConvertToUInt32(testValue));
                testValue = String.Empty;
                Assert.AreEqual((uint)0, Tools.ConvertToUInt32(testValue));

                testValue = "-5739";
                bool testpassed = false;
                try
                {
                    Tools.ConvertToUInt32(testValue);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Falscher Typ von Exception.");
                    Assert.AreEqual(7, (ex as FE_ErrorException).error.ClassID, "Falsche Class-ID gesetzt.");
                    Assert.AreEqual(12, (ex as FE_ErrorException).error.MethodID, "Falsche Method-ID gesetzt.");
                    Assert.AreEqual(1, (ex as FE_ErrorException).error.ErrorID, "Falsche Error-ID gesetzt.");
                    testpassed = true;
                }
                Assert.IsTrue(testpassed, "FE_ErrorException erwartet: Übergabeparameter ist null.");
                testValue = "+27.837";
                testpassed = false;
                try
                {
                    Tools.ConvertToUInt32(testValue);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Falscher Typ von Exception.");
                    Assert.AreEqual(7, (ex as FE_ErrorException).error.ClassID, "Falsche Class-ID gesetzt.");
                    Assert.AreEqual(12, (ex as FE_ErrorException).error.MethodID, "Falsche Method-ID gesetzt.");
                    Assert.AreEqual(2, (ex as FE_ErrorException).error.ErrorID, "Falsche Error-ID gesetzt.");
                    testpassed = true;
                }
                Assert.IsTrue(testpassed, "FE_ErrorException erwartet: Übergabeparameter ist null.");
                // 4294967300 is just above uint.MaxValue, 4294967295, so it must raise overflow
                // error 3.
                testValue = "+4294967300";
                testpassed = false;
                try
                {
                    Tools.ConvertToUInt32(testValue);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Falscher Typ von Exception.");
                    Assert.AreEqual(7, (ex as FE_ErrorException).error.ClassID, "Falsche Class-ID gesetzt.");
                    Assert.AreEqual(12, (ex as FE_ErrorException).error.MethodID, "Falsche Method-ID gesetzt.");
                    Assert.AreEqual(3, (ex as FE_ErrorException).error.ErrorID, "Falsche Error-ID gesetzt.");
                    testpassed = true;
                }
                Assert.IsTrue(testpassed, "FE_ErrorException erwartet: Übergabeparameter ist null.");
                testValue = "43615";
                Assert.AreEqual((uint)43615, Tools.ConvertToUInt32(testValue));
            }
        }
        #endregion
    }
}
