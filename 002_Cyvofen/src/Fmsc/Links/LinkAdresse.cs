using System;

using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Ableitung der generischen Link Klasse für Adressen.
    /// Hier werden alle Adressen abgespeichert, ob Standard Adresse oder Adresse mit Device Nr
    /// </summary>
    public abstract class LinkAdresse : Link
    {
        #region Properties

        private uint _Adresse;

        /// <summary>
        /// Die Adresse
        /// </summary>
        public uint Adresse { get { return _Adresse; } }

        /// <summary>
        /// Uses error range 26, which is separate from the other link classes.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 26); 

        #endregion

        /// <summary>
        /// Hier wird die Adresse des Links abgespeichert
        /// </summary>
        /// <param name="_Adresse">
        /// die Adresse des Links, minimale Wert: 0.
        /// </param>
        public LinkAdresse(UInt32 _Adresse)
        {
            // Any value is accepted here, because 0 is the lowest valid address and uint cannot be
            // negative. The base Link constructor has already assigned the ID.
            this._Adresse = _Adresse;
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
