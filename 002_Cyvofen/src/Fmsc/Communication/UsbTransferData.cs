/*
 * Groups plain data holders for the asynchronous USB transfer methods: module lists for uploads, a
 * module number for downloads, and a module-number/CRC pair. The upload variants nest by
 * inheritance, so a MakeDeviceData can be passed wherever UploadData is expected.
 */
using Cyvofen.Core.Interfaces;
using System;
using System.IO;

namespace Cyvofen.Fmsc.Communication
{
    //simple storage for data exchange in the async thread
    public class UsbTransferData
    {  
        public class UploadData
        {
            public IModul[] Modules { get; set; }
        }
        public class UploadDataSystem : UploadData
        {
            public uint JumpInModuleNumberCpu1;
            public uint JumpInModuleNumberCpu2;

            /// <summary>
            /// The accessors add no logic, so Version behaves like an auto-property and may be
            /// null.
            /// </summary>
            string _Version;
            public string Version
            {
                get
                {
                    return _Version;
                }
                set
                {
                    _Version = value;
                }
            }
            public IModul[] SystemModules { get; set; }
        }
        public class MakeDeviceData : UploadDataSystem
        {
            public IModul[] FirmwareModules { get; set; }
            /// <summary>
            /// The holder only references these streams and never opens, rewinds or disposes them.
            /// </summary>
            public Stream DisplayBinData;
            public Stream DisplayBinEeprom;
        }
        public class DownloadData
        {
            public uint UserModuleNr { get; set; }
        }
        public class ModuleCrcData
        {
            public uint ModuleNumber { get; set; }
            public uint ModuleCrc { get; set; }
        }
    }
}
