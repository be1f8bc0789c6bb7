using System;
using NUnit.Framework;

namespace Cyvofen.Core.Errorhandling
{
    /// <summary>
    /// Each check fails at the first mismatching identifier, so a test reports only one wrong field
    /// at a time.
    /// </summary>
    public static class ErrorTestFramework
    {
        /// <summary>
        /// Prüft einen Error gegen einen erwarteten Test Error und seinen inneren Error
        /// Dies ist nützlich wenn bei einem Fehler näherer Informationen mitgegeben wurden
        /// 
        /// So gibt es eine Funktion, die das Lesen einer Datei behandelt und in dieser Funktion wird der allgemeinere Fehler
        /// gesetzt. Es wird aber auch der genauere Fehler gesetzt als 'innerer Error' der eine Hinweis darauf gibt, warum die Datei nicht
        /// gelesen werden konnte
        /// 
        /// So kann der äußere Fehler anstatt mit Filio_CouldNotRead mit einem genaueren
        /// Fehler File_NotFound gesetzt werden, der den inneren Fehler bestätigt.
        /// </summary>
        /// <param name="testError">der zu prüfende Error, der einen inneren Error enthalten kann</param>
        /// <param name="outerError">
        /// der erwartete Test Error. Ist dieser NULL dann wird der TestError als der äußere Fehler angesehen
        /// </param>
        /// <param name="innerError">
        /// der erwartete innere Error
        /// </param>
        public static void TestErrorWithInnerError(Error testError, Error outerError, Error innerError)
        {
            // When outerError is null, testError itself is compared against innerError, so one
            // helper serves both nested and flat error checks.
            Error testInnerError = testError;
            // The outer identifiers are compared before Inner is read, so a wrong outer error
            // fails with its own message first.
            if (null != outerError)
            {
                Assert.AreEqual(outerError.ClassID, testError.ClassID,
                    "Outer Error meldet falsche Class ID");
                Assert.AreEqual(outerError.MethodID, testError.MethodID,
                    "Outer Error meldet falsche MethodID");
                Assert.AreEqual(outerError.ErrorID, testError.ErrorID,
                    "Outer Error meldet falsche ErrorID");

                // This assertion stops the test before testInnerError could become null and the
                // later property reads would throw instead of failing cleanly.
                Assert.IsNotNull(testError.Inner,
                    "Es ist kein innerer Error vorhanden! Dieser wird aber erwartet");
                testInnerError = testError.Inner;
            }

            // innerError must never be null here; no check guards it, so a null argument throws
            // rather than producing an assertion failure.
            Assert.AreEqual(innerError.ClassID, testInnerError.ClassID,
                "Error meldet falsche Class ID");
            Assert.AreEqual(innerError.MethodID, testInnerError.MethodID,
                "Error meldet falsche Method ID");
            Assert.AreEqual(innerError.ErrorID, testInnerError.ErrorID,
               "Error meldet falsche Error ID");
        }

        // Stellt sicher, dass die richtige Exception geworfen wurde
        public static void TestError(FE_ErrorException expectedError, Error error)
        {
            // A null expectedError fails here with a readable message instead of throwing on the
            // property access below.
            Assert.IsNotNull(expectedError, "Keine Cyvofen Exception");
            // Only ClassID, MethodID and ErrorID are compared; the exception type and any inner
            // error are not checked.
            Assert.AreEqual(expectedError.error.ClassID, error.ClassID, "Error meldet falsche Class ID");
            Assert.AreEqual(expectedError.error.MethodID, error.MethodID, "Error meldet falsche MethodID");
            Assert.AreEqual(expectedError.error.ErrorID, error.ErrorID, "Error meldet falsche ErrorID");
        }
    }
}
