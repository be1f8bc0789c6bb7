/*
 * Marks a ProjectDataModul as simulator data: both constructors clear both CPU flags and set the
 * SimulatorData module number after the base constructor runs.
 */
using System;
using Cyvofen.Core.Binary;

namespace Cyvofen.Fmsc.Modules.ProjectData
{
   public class SimulatorDataModul : ProjectDataModul
   {
      public SimulatorDataModul()
         : base()
      {
         this._CPU1=false;
         this._CPU2=false;
         
         this._Modulnr=(UInt32)ItemTypeIDs.SimulatorData;
      }
      public SimulatorDataModul(Byte[] data)
         : base(data)
      {
         this._CPU1=false;
         this._CPU2=false;
         this._Modulnr=(UInt32)ItemTypeIDs.SimulatorData;
      }
   }
}
