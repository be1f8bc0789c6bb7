/*
 * Builds the upload package for a device from the file container loaded by the base class, reading
 * its tables through _pDataSet and its binaries through fileContainer. The constructor reads the
 * version, loads every MODULE row into a system list or a user list by its id columns and module
 * number, and moves each CPU's jump-in module to the front of the system list. It then adds the
 * firmware images and the optional display data and EEPROM streams. Any missing or malformed value
 * needed on the way throws, so a constructed object always holds a version and checked module
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Modules;

namespace Cyvofen.Fmsc.Communication
{
    public class MakeDeviceUpload : BaseLoadFileContainer
    {
        /// <summary>
        /// Filled only by the constructor and exposed unchanged through Data.
        /// </summary>
        private readonly UsbTransferData.MakeDeviceData _uploadData;

        public UsbTransferData.MakeDeviceData Data
        {
            get { return _uploadData; }
        }

        /// <summary>
        /// All work runs here in one pass, so the order matters: modules must be loaded before the
        /// jump-in lookups, which search systemModules.
        /// </summary>
        public MakeDeviceUpload(iFileContainer fileContainer) : base(fileContainer)
        {
            UsbTransferData.MakeDeviceData uploadData = new UsbTransferData.MakeDeviceData();
            List<IModul> modules = new List<IModul>();
            List<IModul> systemModules = new List<IModul>();

            // Only row 0 of OBJECT is read; a missing table or column aborts the whole upload.
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("VERSION"))
            {
                uploadData.Version = (string)_pDataSet.Tables["OBJECT"].Rows[0]["VERSION"];
            }
            else
            {
                throw new System.InvalidOperationException("no device version found");
            }

            // load modules
            if (_pDataSet.Tables.Contains("MODULE") && _pDataSet.Tables["MODULE"].Columns.Contains("BINARYFILE"))
            {
                foreach (DataRow moduleRow in _pDataSet.Tables["MODULE"].Rows)
                {
                    // Rows whose BINARYFILE is not a string, such as DBNull, are skipped silently
                    // and add no module.
                    if (moduleRow["BINARYFILE"] is string)
                    {
                        IFileContainerItem fileEntry = fileContainer.GetContainerItem((string)moduleRow["BINARYFILE"]);
                        // The stream is rewound and read whole into one buffer with a single Read
                        // call, so the Modul gets the full binary.
                        fileEntry.FileStream.Position = 0;
                        byte[] buffer = new byte[fileEntry.FileStream.Length];
                        fileEntry.FileStream.Read(buffer, 0, buffer.Length);

                        Modul module = new Modul(buffer);

                        bool cpu1;
                        bool cpu2;
                        // The flag columns hold text such as "True" or "false"; any value
                        // bool.TryParse rejects, including an empty string, throws.
                        if (!bool.TryParse((string)moduleRow["UPLOAD_CPU1"], out cpu1)) throw new System.NotImplementedException("Spalte cpu1 nicht gefunden");
                        if (!bool.TryParse((string)moduleRow["UPLOAD_CPU2"], out cpu2)) throw new System.NotImplementedException("Spalte cpu2 nicht gefunden");
                        module.CPU1 = cpu1;
                        module.CPU2 = cpu2;

                        bool pageAlign;
                        if (!bool.TryParse((string)moduleRow["PAGE_ALIGN"], out pageAlign)) throw new System.NotImplementedException("Spalte pageAlign nicht gefunden");
                        module.PageAlign = pageAlign;

                        bool aes;
                        if (!bool.TryParse((string)moduleRow["AES_ENCRYPTED"], out aes)) throw new System.NotImplementedException("Spalte aes nicht gefunden");
                        module.EncryptedBinaryData = aes;

                        uint moduleNumber;
                        if (!uint.TryParse((string)moduleRow["MODULE_NUMBER"], out moduleNumber)) throw new System.NotImplementedException("Spalte Modulnummer nicht ");
                        module.ModulNumber = moduleNumber;

                        // System modules need SYSTEM_Id and a number up to 98; user modules need
                        // USER_Id and 100 to 498. For example 99 or 499 matches neither branch and
                        // throws, as does a number that fits a range whose id column is DBNull.
                        if ((moduleRow["SYSTEM_Id"] is DBNull == false) && module.ModulNumber < 99)
                        {
                            // systemmodule
                            systemModules.Add(module);
                        }
                        else if ((moduleRow["USER_Id"] is DBNull == false) && (module.ModulNumber > 99) && (module.ModulNumber < 499))
                        {
                            // usermodule
                            modules.Add(module);
                        }
                        else
                        {
                            throw new System.InvalidOperationException("invalid module");
                        }
                    }
                }
            }

            // jump in
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("JUMP_IN_MODULE_CPU1"))
            {
                // sortiere jumpin nach das der ist der erste ist
                if (UInt32.TryParse((string)_pDataSet.Tables["OBJECT"].Rows[0]["JUMP_IN_MODULE_CPU1"], out uploadData.JumpInModuleNumberCpu1))
                {
                    // verschiebe gesuchte mudul nach oben
                    IModul foundModule = systemModules.Single(m => m.ModulNumber == uploadData.JumpInModuleNumberCpu1);
                    // The CPU1 jump-in must run on CPU1 only; Single already threw if no system
                    // module, or more than one, has that number.
                    if (foundModule.CPU1 == true && foundModule.CPU2 == false)
                    {
                        // Remove then Insert(0) moves it to the front. For system modules [5, 7,
                        // 9] with jump-in 7 the list becomes [7, 5, 9].
                        systemModules.Remove(foundModule);
                        systemModules.Insert(0, foundModule);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("invalid cpu porperty for system cpu 1");
                    }
                }
                else
                {
                    throw new System.InvalidOperationException("invalid jump in cpu 1");
                }
            }
            else if (systemModules.Any(m => m.CPU1))
            {
                // Without a CPU1 jump-in entry, no system module may target CPU1.
                throw new System.InvalidOperationException("no jump in cpu1 but sysmodules found");
            }
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("JUMP_IN_MODULE_CPU2"))
            {
                // sortiere jumpin nach das der ist der erste ist
                if (UInt32.TryParse((string)_pDataSet.Tables["OBJECT"].Rows[0]["JUMP_IN_MODULE_CPU2"], out uploadData.JumpInModuleNumberCpu2))
                {
                    // verschiebe gesuchte mudul nach oben
                    IModul foundModule = systemModules.Single(m => m.ModulNumber == uploadData.JumpInModuleNumberCpu2);
                    // Same check as for CPU1, mirrored: the module must target CPU2 and not CPU1.
                    if ((foundModule.CPU2 == true) && (foundModule.CPU1 == false))
                    {
                        // This runs after the CPU1 move, so the CPU2 jump-in ends up first.
                        // Continuing the example with CPU2 jump-in 9, [7, 5, 9] becomes [9, 7, 5].
                        systemModules.Remove(foundModule);
                        systemModules.Insert(0, foundModule);
                    }
                    else
                    {
                        throw new System.InvalidOperationException("invalid cpu porperty for system cpu 2");
                    }
                }
                else
                {
                    throw new System.InvalidOperationException("invalid jump in cpu 2");
                }
            }
            else if (systemModules.Any(m => m.CPU2))
            {
                // Without a CPU2 jump-in entry, no system module may target CPU2.
                throw new System.InvalidOperationException("no jump in cpu2 but sysmodules found");
            }

            // Module arrays are taken in their final order; user modules keep the row order of the
            // MODULE table.
            uploadData.Modules = modules.ToArray();
            uploadData.SystemModules = systemModules.ToArray();

            // Data returns this field.
            _uploadData = uploadData;

            // load firmware
            List<IModul> firmware = new List<IModul>();
            // The FIRMWARE table and its CPU1 column are read without a Contains check; only a
            // null container item skips the CPU1 image.
            IFileContainerItem fileContainerItem = fileContainer.GetContainerItem((string)_pDataSet.Tables["FIRMWARE"].Rows[0]["CPU1"]);
            if (fileContainerItem != null)
            {
                fileContainerItem.FileStream.Position = 0;
                byte[] buffer = new byte[fileContainerItem.FileStream.Length];
                fileContainerItem.FileStream.Read(buffer, 0, buffer.Length);
                IModul firmwareModule = new Modul(buffer);
                // A firmware image only gets its CPU flag set; number, alignment and encryption
                // keep whatever Modul sets by default.
                firmwareModule.CPU1 = true;
                firmware.Add(firmwareModule);
            }
            // The CPU2 image is optional at column level, and a null item also skips it.
            if (_pDataSet.Tables["FIRMWARE"].Columns.Contains("CPU2"))
            {
                fileContainerItem = fileContainer.GetContainerItem((string)_pDataSet.Tables["FIRMWARE"].Rows[0]["CPU2"]);
                if (fileContainerItem != null)
                {
                    fileContainerItem.FileStream.Position = 0;
                    byte[] buffer = new byte[fileContainerItem.FileStream.Length];
                    fileContainerItem.FileStream.Read(buffer, 0, buffer.Length);
                    IModul firmwareModule = new Modul(buffer);
                    firmwareModule.CPU2 = true;
                    firmware.Add(firmwareModule);
                }
            }
            // Holds zero, one or two images, CPU1 first when both are present.
            uploadData.FirmwareModules = firmware.ToArray();

            // load display
            if (_pDataSet.Tables.Contains("DISPLAY"))
            {
                // Display data is optional: without a DISPLAY table or with a null item both
                // display fields stay unset.
                fileContainerItem = fileContainer.GetContainerItem((string)_pDataSet.Tables["DISPLAY"].Rows[0]["DATA"]);
                if (fileContainerItem != null)
                {
                    fileContainerItem.FileStream.Position = 0;
                    // The container's stream itself is handed over after rewinding, rather than a
                    // byte copy as for modules.
                    uploadData.DisplayBinData = fileContainerItem.FileStream;

                    // EEPROM data is read only when the column is not DBNull, and only when the
                    // display data item was found.
                    if ((_pDataSet.Tables["DISPLAY"].Rows[0]["EEPROM"] is DBNull == false))
                    {
                        fileContainerItem = fileContainer.GetContainerItem((string)_pDataSet.Tables["DISPLAY"].Rows[0]["EEPROM"]);
                        fileContainerItem.FileStream.Position = 0;
                        uploadData.DisplayBinEeprom = fileContainerItem.FileStream;
                    }
                }
            }
        }
    }
}
