using System;

using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Spezielle Link Klasse für Adressen mit Device Nr.
    /// </summary>
    public class LinkDevice : LinkAdresse
    {
        #region Properties

        private UInt32 _DeviceNr;

        /// <summary>
        /// Die Device Nr des Zielschalters
        /// </summary>
        public uint DeviceNr { get { return _DeviceNr; } }

        /// <summary>
        /// Uses error range 27, which is separate from the other link classes.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 27); 

        #endregion

        /// <summary>
        /// Aufruf der Link Klasse mit Device Nr
        /// </summary>
        /// <param name="_Adresse">
        /// Die Adresse des Links, minimale Wert: 0.
        /// </param>
        /// <param name="_DeviceNr">
        /// Die Device Nr des angeschlossenen Moduls.
        /// </param>
        public LinkDevice(UInt32 _Adresse, UInt32 _DeviceNr)
            : base(_Adresse)
        {
            // The address is stored by the LinkAdresse constructor first, then the device number
            // here. The device number has no range check.
            this._DeviceNr = _DeviceNr;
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
