using System;

using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Alle Verknüpfungen (Links) leiten von dieser Klasse ab. 
    /// Alle Verknüpfungen (Links) bekommen eine automatisch eindeutige ID zugewiesen.
    /// Die eindeutigen ID können auch neu vergeben werden.
    /// </summary>
    public abstract class Link
    {
        #region Properties

        /// <summary>
        /// Set once in the base constructor and never changed afterwards. A later ResetID does not
        /// renumber links that already exist.
        /// </summary>
        private uint _ID;

        /// <summary>
        /// Die eindeutige ID eines gültigen Links, 
        /// wird in jedem Konstuktor erneut vergeben.
        /// </summary>
        public uint ID { get { return _ID; } }

        /// <summary>
        /// This field initializer runs before the constructor body, so _EC is ready when the catch
        /// blocks need it. It can use errStream because static fields are initialized before any
        /// instance exists.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 24); 

        #endregion

        /// <summary>
        /// Konstruktor des Links
        /// Alle Verknüpfungen (Links) bekommen eine automatisch eindeutige ID zugewiesen.
        /// </summary>
        public Link()
        {
            // _NextLinkID is static, so every link of every subclass draws its ID from the same
            // counter. For example, three links created after start get IDs 1, 2 and 3.
            try
            {
                //Id des Links wird vergeben
                _ID = _NextLinkID;
                //Die nächste zu vergebene Id wird um eins erhöht.
                _NextLinkID++;

            }
            catch (OverflowException e)
            {
                // Error code 1 in the constructor's range marks a counter overflow.
                throw new FE_ErrorException(new Error(_EC, 1, 1, e.Message));
            }
            catch (Exception e)
            {
                // Any other failure is wrapped as code 2, so callers only ever see
                // FE_ErrorException.
                throw new FE_ErrorException(new Error(_EC, 2, 1, e.Message));
            }
        }

        #region Funktionen

        /// <summary>
        /// Resetten des statischen Zählers für Link-ID's
        /// Setzt den Zähler für die Links auf einen Startwert nach Wunsch.
        /// Der Zählerstand wird von allen Links verwendet.
        /// </summary>
        /// <param name="NextLinkID">
        /// Nächste Link-ID
        /// minimale Wert: 1
        /// </param>
        public void ResetID(UInt32 NextLinkID)
        {
            // This is an instance method, but it changes the shared static counter and so affects
            // the next link of any type. The value is not checked against IDs already handed out,
            // so resetting to a used number repeats that ID.
            try 
            {
                //Überprüfung des Wertes 
                if (NextLinkID >= 1)
                {
                    // The next constructed link gets exactly this value, and the ones after it
                    // count up from there.
                    _NextLinkID = NextLinkID;
                }
                 //beim Wert 0 Fehlermeldung ausgeben
                else
                {
                    // Zero is rejected because the counter must start at 1 or higher.
                    throw new FE_ErrorException( new Error( _EC, 1, 2));
                }
            }
            catch (FE_ErrorException)
            {
                // Rethrow as is, so the value error keeps code 1 and is not wrapped as code 2 by
                // the general handler below.
                throw;
            }
            catch (Exception e)
            {
                throw new FE_ErrorException(new Error(_EC, 2, 2, e.Message));
            }
        } 

        #endregion

        #region Static members

        /// <summary>
        /// Einbinden der Stream Datei für die Fehlermeldungen des CallaTia
        /// </summary>
        private static System.IO.Stream errStream =
            System.Reflection.
            Assembly.
            GetExecutingAssembly().
            GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Soll immer auf 1 gesetzt werden, 0 ist nicht erlaubt.
        /// </summary>
        private static UInt32 _NextLinkID = 1; 

        #endregion
    }
}
