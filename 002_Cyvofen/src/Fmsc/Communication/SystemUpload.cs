/*
 * Collects a system upload from the container's tables: the version, the two jump-in module
 * numbers and every MODULE row's binary with its CPU and alignment flags. Jump-in numbers are read
 * first because the module loop compares each module against them; matching modules go to the
 * front of the system list, and the others are split by their USER_Id and SYSTEM_Id columns. After
 * the loop, number ranges are checked, and the result is stored only when a MODULE table with a
 * BINARYFILE column exists.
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
    public class SystemUpload : BaseLoadFileContainer
    {
        /// <summary>
        /// Stays at its default value when there is no MODULE table with a BINARYFILE column, since
        /// it is assigned only inside that branch.
        /// </summary>
        private readonly UsbTransferData.UploadDataSystem _uploadDataSystem;

        public UsbTransferData.UploadDataSystem UploadDataSystem
        {
            get { return _uploadDataSystem; }
        }

        public SystemUpload(iFileContainer fileContainer)
            : base(fileContainer)
        {
            UsbTransferData.UploadDataSystem uploadDataSystem = new UsbTransferData.UploadDataSystem();
            List<IModul> modules = new List<IModul>();
            List<IModul> systemModules = new List<IModul>();

            // The version is the one required OBJECT value; without it the constructor throws.
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("VERSION"))
            {
                uploadDataSystem.Version = (string)_pDataSet.Tables["OBJECT"].Rows[0]["VERSION"];
            }
            else
            {
                throw new System.NotImplementedException("No 'device version' found");
            }

            // The parse result is ignored: a missing column leaves the number as the new instance
            // has it, and a text that does not parse sets it to 0.
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("JUMP_IN_MODULE_CPU1"))
                UInt32.TryParse((string)_pDataSet.Tables["OBJECT"].Rows[0]["JUMP_IN_MODULE_CPU1"], out uploadDataSystem.JumpInModuleNumberCpu1);
            if (_pDataSet.Tables.Contains("OBJECT") && _pDataSet.Tables["OBJECT"].Columns.Contains("JUMP_IN_MODULE_CPU2"))
                UInt32.TryParse((string)_pDataSet.Tables["OBJECT"].Rows[0]["JUMP_IN_MODULE_CPU2"], out uploadDataSystem.JumpInModuleNumberCpu2);

            if (_pDataSet.Tables.Contains("MODULE") && _pDataSet.Tables["MODULE"].Columns.Contains("BINARYFILE"))
            {
                foreach (DataRow moduleRow in _pDataSet.Tables["MODULE"].Rows)
                {
                    // Rows whose BINARYFILE is not a string are skipped and produce no module.
                    if (moduleRow["BINARYFILE"] is string)
                    {
                        IFileContainerItem fileEntry = fileContainer.GetContainerItem((string)moduleRow["BINARYFILE"]);
                        // The whole binary is read into one buffer with a single Read from
                        // position 0.
                        fileEntry.FileStream.Position = 0;
                        byte[] buffer = new byte[fileEntry.FileStream.Length];
                        fileEntry.FileStream.Read(buffer, 0, buffer.Length);

                        Modul module = new Modul(buffer);

                        bool cpu1;
                        bool cpu2;
                        if (!bool.TryParse((string)moduleRow["UPLOAD_CPU1"], out cpu1)) throw new System.NotImplementedException("Spalte cpu1 nicht gefunden");
                        if (!bool.TryParse((string)moduleRow["UPLOAD_CPU2"], out cpu2)) throw new System.NotImplementedException("Spalte cpu2 nicht gefunden");
                        module.CPU1 = cpu1;
                        module.CPU2 = cpu2;

                        bool pageAlign;
                        if (!bool.TryParse((string)moduleRow["PAGE_ALIGN"], out pageAlign)) throw new System.NotImplementedException("Spalte pageAlign nicht gefunden");
                        module.PageAlign = pageAlign;
                        // Encryption is not read from the table here; every module is marked
                        // unencrypted.
                        module.EncryptedBinaryData = false;

                        uint moduleNumber;
                        if (!uint.TryParse((string)moduleRow["MODULE_NUMBER"], out moduleNumber))
                            throw new System.NotImplementedException("Column MODULE_NUMBER not found");
                        module.ModulNumber = moduleNumber;

                        // A module counts as jump-in if its number equals either CPU's jump-in
                        // number, whatever its CPU flags.
                        if (module.ModulNumber == uploadDataSystem.JumpInModuleNumberCpu1 || module.ModulNumber == uploadDataSystem.JumpInModuleNumberCpu2)
                        {
                            // Each jump-in goes to index 0, so when both are present the one in
                            // the later row ends up first; a jump-in without SYSTEM_Id throws.
                            if (moduleRow["SYSTEM_Id"] is DBNull == false)
                            {
                                // jump in modul muss am anfang stehen
                                systemModules.Insert(0, module);
                            }
                            else
                            {
                                throw new System.NotImplementedException("Usermodul als Jump in");
                            }
                        }
                        else
                        {
                            // USER_Id is checked first, so a row with both ids becomes a user
                            // module; a row with neither throws.
                            if (moduleRow["USER_Id"] is DBNull == false)
                            {
                                modules.Add(module);
                            }
                            else if (moduleRow["SYSTEM_Id"] is DBNull == false)
                            {
                                systemModules.Add(module);
                            }
                            else
                            {
                                throw new System.NotImplementedException("Modul hat keine Kennzeichnung User / System");
                            }
                        }
                    }
                }

                // sonderfall system
                if (systemModules.Any(modul => modul.ModulNumber > 99)) throw new System.NotImplementedException("usermodul bei SystemUpload gefunden");
                // sonderfall user
                if (modules.Any(modul => modul.ModulNumber < 100)) throw new System.NotImplementedException("systemmodul bei UserUpload gefunden");

                // Reached only after both range checks: system modules 0 to 99, user modules 100
                // and up.
                uploadDataSystem.Modules = modules.ToArray();
                uploadDataSystem.SystemModules = systemModules.ToArray();

                _uploadDataSystem = uploadDataSystem;
            }
        }
    }
}
