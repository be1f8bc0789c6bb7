using System;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Module zum Übertragen der Busadresse und des entsprechenden Slotplatzes der
    /// verschiedenen Teilnehmer des Interlockings zu den ein- und ausgebenden Geräten.
    /// </summary>
    public class SlotTransferModule : Modul
    {
        /// <summary>
        /// Konstante Basismodulnummer für die Slots
        /// </summary>
        private readonly UInt32 ModulnumberBase = 400;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SlotTransferModule"/>-Klasse.
        /// </summary>
        /// <param name="busAddress">Busadresse des Geräts mit Slotplatz-Angaben</param>
        /// <param name="slotList">Slotliste mit den angeschlossenen Geräten</param>
        public SlotTransferModule(int busAddress, byte[] slotList)
        {
            _CPU1 = true;
            _CPU2 = false;
            _PageAlign = false;
            // The module number is 400 plus the bus address, for example bus address 12 gives 412;
            // Convert.ToUInt32 throws OverflowException for a negative address.
            _Modulnr = ModulnumberBase + Convert.ToUInt32(busAddress);

            BinaryData binData = new BinaryData();
            // The slot list bytes go first, then the module number and the CRC; that order forms
            // the module's binary layout.
            binData.Add(slotList);
            binData.AddModuleNr(_Modulnr);
            binData.AddCRC();

            _BinData = binData;
        }
    }
}
