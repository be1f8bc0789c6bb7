/*
 * Represents one row of the error memory as a fixed record: a device number and three 16-bit
 * error-location codes, one each for the display, CPU1 and CPU2, all set by the constructor. A
 * nested NUnit fixture checks that each constructor argument ends up in its own property.
 */
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules
{
    /// <summary>
    /// Tabellenzeile des Fehlerspeicher, repräsentiert einen eingetragenen Fehler
    /// </summary>
    public class ErrorEntry : Cyvofen.Core.Interfaces.IErrorEntry
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="deviceNumber">Nummer des Devices</param>
        /// <param name="errorCodeDisplay">Fehlerspeicherlocationblock Display</param>
        /// <param name="errorCodeCpu1">Fehlerspeicherlocationblock CPU1</param>
        /// <param name="errorCodeCpu2">Fehlerspeicherlocationblock CPU2</param>
        public ErrorEntry(byte deviceNumber, ushort errorCodeDisplay, ushort errorCodeCpu1, ushort errorCodeCpu2)
        {
            // Values are stored as given, with no range checks; the parameter types already bound
            // them to 0–255 for the device number and 0–65535 for each code.
            DeviceNumber = deviceNumber;
            ErrorCodeDisplay = errorCodeDisplay;
            ErrorCodeCpu1 = errorCodeCpu1;
            ErrorCodeCpu2 = errorCodeCpu2;
        }


        /// <summary>
        /// Nummer des Devices
        /// </summary>
        public byte DeviceNumber
        {
            // Private setters mean callers cannot change an entry once it is built.
            get;
            private set;
        }

        /// <summary>
        /// Fehlerspeicherlocationblock Display
        /// </summary>
        public ushort ErrorCodeDisplay
        {
            get;
            private set;
        }

        /// <summary>
        /// Fehlerspeicherlocationblock CPU1
        /// </summary>
        public ushort ErrorCodeCpu1
        {
            get;
            private set;
        }

        /// <summary>
        /// Fehlerspeicherlocationblock CPU2
        /// </summary>
        public ushort ErrorCodeCpu2
        {
            get;
            private set;
        }

        /// <summary>
        /// Testklasse
        /// </summary>
        [TestFixture]
        private class ErrorEntryTest
        {
            [Test]
            public void Test_ErrorEntry_Constructor()
            {
                // The second case uses 255 to cover the top of the byte range.
                ErrorEntry ee = new ErrorEntry((byte)123, 0, 0, 0);
                Assert.AreEqual(123, ee.DeviceNumber, "DeviceNumber wurde im Konstruktor nicht/falsch gesetzt");
                ee = new ErrorEntry((byte)255, 0, 0, 0);
                Assert.AreEqual(255, ee.DeviceNumber, "DeviceNumber wurde im Konstruktor nicht/falsch gesetzt");

                // Each case sets only the field under test and leaves the others 0, so an argument
                // assigned to the wrong property makes the assertion fail.
                ee = new ErrorEntry(0, 0, 234, 0);
                Assert.AreEqual(234, ee.ErrorCodeCpu1, "ErrorCodeCpu1 wurde im Konstruktor nicht/falsch gesetzt");
                ee = new ErrorEntry(0, 0, 254, 0);
                Assert.AreEqual(254, ee.ErrorCodeCpu1, "ErrorCodeCpu1 wurde im Konstruktor nicht/falsch gesetzt");

                ee = new ErrorEntry(0, 0, 0, 345);
                Assert.AreEqual(345, ee.ErrorCodeCpu2, "ErrorCodeCpu2 wurde im Konstruktor nicht/falsch gesetzt");
                ee = new ErrorEntry(0, 0, 0, 253);
                Assert.AreEqual(253, ee.ErrorCodeCpu2, "ErrorCodeCpu2 wurde im Konstruktor nicht/falsch gesetzt");

                // ErrorCodeDisplay is the second constructor argument, ahead of both CPU codes.
                ee = new ErrorEntry(0, 21, 0, 0);
                Assert.AreEqual(21, ee.ErrorCodeDisplay, "errorCodeDisplay wurde im Konstruktor nicht/falsch gesetzt");
                ee = new ErrorEntry(0, 798, 0, 0);
                Assert.AreEqual(798, ee.ErrorCodeDisplay, "errorCodeDisplay wurde im Konstruktor nicht/falsch gesetzt");
            }
        }

    }
}
