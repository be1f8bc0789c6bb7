/*
 * Builds a module whose binary image holds the given slot list, then its module number, then a
 * CRC.
 */
using Cyvofen.Core.Binary;
using System;

namespace Cyvofen.Fmsc.Modules
{
    public class SlotTransferModule : Modul
    {
        private readonly uint ModulnumberBase = 300;

        public SlotTransferModule(int busAddress, byte[] slotList)
        {
            this._CPU1 = true;
            this._CPU2 = false;
            this._PageAlign = false;
            // Bus address 5 gives module number 305; a negative address makes Convert.ToUInt32
            // throw OverflowException.
            this._Modulnr = ModulnumberBase + Convert.ToUInt32(busAddress);

            BinaryData binData = new BinaryData();
            binData.Add(slotList);

            binData.AddModuleNr(this._Modulnr);
            binData.AddCRC();

            this._BinData = binData;
        }

    }
}
