using System;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// beschreibt einen Errorfiltereintrag von den Errors aus denen die Checksumme gebildet wird
    /// </summary>
    public class ErrorEntry : IErrorEntry
    {
        #region Constructor
        /// <summary>
        /// Erstellt ein neues ErrorEntry Objekt
        /// </summary>
        /// <param name="deviceNumber">gerätenummer des eintrages</param>
        /// <param name="errorCodeDisplay">zu setzender error Code für das Display</param>
        /// <param name="errorCodeCpu1">zu setzender error code für die CPU1</param>
        /// <param name="errorCodeCpu2">zu setzender error code für die CPU2</param>
        public ErrorEntry(byte deviceNumber, UInt16 errorCodeDisplay, UInt16 errorCodeCpu1, UInt16 errorCodeCpu2)
        {
            DeviceNumber = deviceNumber;
            ErrorCodeDisplay = errorCodeDisplay;
            ErrorCodeCpu1 = errorCodeCpu1;
            ErrorCodeCpu2 = errorCodeCpu2;
        }
        #endregion


        #region Eigenschaften
        #region DeviceNumber
        /// <summary>
        /// Entält die Gerätenummer des Fehlereintrages
        /// </summary>
        public byte DeviceNumber
        {
            get;
            private set;
        }
        #endregion

        #region ErrorCodeDisplay
        /// <summary>
        /// entält den Error Code des Displays
        /// </summary>
        public UInt16 ErrorCodeDisplay
        {
            get;
            private set;
        }
        #endregion

        #region ErrorCodeCpu1
        /// <summary>
        /// Entält den Error Code aer CPU1
        /// </summary>
        public UInt16 ErrorCodeCpu1
        {
            get;
            private set;
        }
        #endregion

        #region ErrorCodeCpu2
        /// <summary>
        /// Entält den Error code der CPU2
        /// </summary>
        public UInt16 ErrorCodeCpu2
        {
            get;
            private set;
        }
        #endregion
        #endregion


        #region Testroutinen
        /// <summary>
        /// UnitTests für die Klasse ErrorEntry
        /// </summary>
        [TestFixture]
        class ErrorEntryTest
        {
            /// <summary>
            /// testet die lesenden eigenschaften nach dem constructor
            /// </summary>
            [Test]
            public void Test_ErrorEntry_Constructor()
            {
                // Checks each property separately with a second value, so that fields swapped in
                // the constructor would be caught.
                ErrorEntry myErrorEntry = new ErrorEntry(123, 0, 0, 0);
                Assert.AreEqual(123, myErrorEntry.DeviceNumber, "DeviceNumber wurde im Konstruktor nicht/falsch gesetzt");
                myErrorEntry = new ErrorEntry(255, 0, 0, 0);
                Assert.AreEqual(255, myErrorEntry.DeviceNumber, "DeviceNumber wurde im Konstruktor nicht/falsch gesetzt");

                myErrorEntry = new ErrorEntry(0, 0, 234, 0);
                Assert.AreEqual(234, myErrorEntry.ErrorCodeCpu1, "ErrorCodeCpu1 wurde im Konstruktor nicht/falsch gesetzt");
                myErrorEntry = new ErrorEntry(0, 0, 254, 0);
                Assert.AreEqual(254, myErrorEntry.ErrorCodeCpu1, "ErrorCodeCpu1 wurde im Konstruktor nicht/falsch gesetzt");

                myErrorEntry = new ErrorEntry(0, 0, 0, 345);
                Assert.AreEqual(345, myErrorEntry.ErrorCodeCpu2, "ErrorCodeCpu2 wurde im Konstruktor nicht/falsch gesetzt");
                myErrorEntry = new ErrorEntry(0, 0, 0, 253);
                Assert.AreEqual(253, myErrorEntry.ErrorCodeCpu2, "ErrorCodeCpu2 wurde im Konstruktor nicht/falsch gesetzt");

                myErrorEntry = new ErrorEntry(0, 21, 0, 0);
                Assert.AreEqual(21, myErrorEntry.ErrorCodeDisplay, "errorCodeDisplay wurde im Konstruktor nicht/falsch gesetzt");
                myErrorEntry = new ErrorEntry(0, 798, 0, 0);
                Assert.AreEqual(798, myErrorEntry.ErrorCodeDisplay, "errorCodeDisplay wurde im Konstruktor nicht/falsch gesetzt");
            }
        }
        #endregion
    }
}
