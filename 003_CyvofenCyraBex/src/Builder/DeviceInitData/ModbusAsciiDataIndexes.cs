using System;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.Builder.DeviceInitData
{
   /// <summary>
   /// Die Indexe für die Bustypspezifischen Verificationseinträge
   /// </summary>
   public enum ModbusAsciiDataIndexes : uint
   {
      /// <summary>
      /// Der Index für die Busadresse des Allgemeinen teil eines Bustyps
      /// </summary>
      BusAddress = 1,
      /// <summary>
      /// Der Index für die Inputsadresse des Allgemeinen teil eines Bustyps
      /// </summary>
      InputAddress = 2,
      /// <summary>
      /// Der Index für die Outputsadresse des Allgemeinen teil eines Bustyps
      /// </summary>
      OutputAddress = 3,
      /// <summary>
      /// Der Index für die Baudrate des Allgemeinen teil eines Bustyps
      /// </summary>
      Baudrate = 4,
      /// <summary>
      /// Der Index für CommunicationMode des Allgemeinen teil eines Bustyps
      /// </summary>
      CommunicationMode = 5,
      /// <summary>
      /// Der Index für SAI-Benutzerprofil des Allgemeinen teil eines Bustyps
      /// </summary>
      UserProfile = 6,
      /// <summary>
      /// Der Index für die Programminterval des Allgemeinen teil eines Bustyps
      /// </summary>
      BLxT_ProgrammingTime = 7,
      /// <summary>
      /// Der Index für die Communication Port des Allgemeinen teil eines Bustyps
      /// </summary>
      CommunicationPort = 8,
      /// <summary>
      /// Der Index für den Slotpriority des Allgemeinen teil eines Bustyps
      /// </summary>
      Slot_Priority = 9,
      /// <summary>
      /// Der Index für die Slot Registeradresse des Allgemeinen teil eines Bustyps
      /// </summary>
      Slot_RegisterAddress = 10,
      /// <summary>
      /// Der Index für die SystemErrorAddress des Allgemeinen teil eines Bustyps
      /// </summary>
      SystemErrorAddress = 11,
   }
}
