using System;

using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Link für Standard Adressen des Adressspeichers der FMSC
    /// </summary>
    public class LinkStandard : LinkAdresse
    {
        #region Properties

        private LinkTargets _Typ;
        /// <summary>
        /// Der Link Typ der Standard Link Klasse
        /// </summary>
        public LinkTargets Typ { get { return _Typ; } }

        /// <summary>
        /// Uses error range 28, which is separate from the other link classes.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 28); 

        #endregion

        /// <summary>
        /// Aufruf der Link Klasse für Standard Adressen
        /// </summary>
        /// <param name="_Typ">
        /// Typ der Standard Link Klasse.
        /// </param>
        /// <param name="_Adresse">
        /// Die Adresse des Links, minimale Wert: 0.
        /// </param>
        public LinkStandard(LinkTargets _Typ, UInt32 _Adresse)
            : base(_Adresse)
        {
            // The address and the ID are already set by the base constructors before the type is
            // stored. The type value is not checked.
            this._Typ = _Typ;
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
