namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// Enthält die Dateninhalte des Moduls InitData für eine Modbus ASCCI Modus.
    /// Die Werte sind dem Dokument 20001_Kundendoku_IDM Schnittstelle im Unterordner 
    /// "Veraltete_Dokumente" entnommen worden.
    /// Es sollte bei der Einarbeitung anderer Formate darauf geachtet werden, 
    /// dass die Reihenfolge der einzelne Enumerationswerde nicht verändert wird.
    /// </summary>
    public enum ModbusAsciiDataIndexes : uint
    {
        /// <summary>
        /// Numbering starts at 1, so default(ModbusAsciiDataIndexes) is 0 and names no member. Keep
        /// existing values unchanged when adding other formats.
        /// </summary>
        BusAddress = 1,
        InputAddress = 2,
        OutputAddress = 3,
        Baudrate = 4,
        CommunicationMode = 5,
        UserProfile = 6,
        BLxT_ProgrammingTime = 7,
        CommunicationPort = 8,
        Slot_Priority = 9,
        Slot_RegisterAddress = 10,
        SystemErrorAddress = 11,
    }
}
