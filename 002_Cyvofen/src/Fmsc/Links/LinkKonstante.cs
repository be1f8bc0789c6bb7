using System;

using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Speziell für Konstanten ausgelegte Link Klasse
    /// </summary>
    public class LinkKonstante : Link
    {
        #region Properties

        private UInt32 _KonstantData;

        /// <summary>
        /// Die zu übergebenden Werte einer Konstante
        /// </summary>
        public UInt32 KonstantData { get { return _KonstantData; } }

        /// <summary>
        /// Uses its own error range, 25, so errors from constants can be told apart from those of
        /// other link types.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 25); 

        #endregion

        /// <summary>
        /// Konstruktor zum übergeben von Konstante in die Sequenzen.
        /// Die eigentlichen Werte der Konstante werden bei der Aufbereitung der Sequenzen eingesetzt,
        /// wenn die zu übergebenden Konstante in der Sequenz als Code und Operand vorhanden ist.
        /// </summary>
        /// <param name="_KonstantData">
        /// Werte werden in die Später erstellten Sequenzen eingefügt.
        /// </param>
        public LinkKonstante(UInt32 _KonstantData)
        {
            // The base constructor has already assigned the ID before this line runs. The value is
            // only stored here and used later when the sequences are built.
            this._KonstantData = _KonstantData;
        }

        #region Static members

        /// <summary>
        /// Einbinden der Stream Datei für die Fehlermeldungen des CallaTia
        /// </summary>
        private static System.IO.Stream errStream =
            System.Reflection.
            Assembly.
            GetExecutingAssembly().
            GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #endregion
    }
}
