/*
 * Turns a firmware file container into upload data. The base class supplies the container's data
 * set. If that set has an OBJECT table, the first row's TYP must be the string
 * "FirmwareContainer", otherwise a numbered error is thrown. Each MODULE row with a string
 * BINARYFILE entry then has the named container item read into a Modul. Its CPU flags and module
 * number come from the same row, while page alignment and encryption are turned off. The modules,
 * in row order, become UploadData.Modules, which UploadDataFirmware exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Cyvofen.Fmsc.Modules;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.FileContainer;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Upload für den Firmware-Container
    /// </summary>
    public class FirmwareUpload : BaseLoadFileContainer
    {
        /// <summary>
        /// Assigned only in the constructor; if the MODULE table or its BINARYFILE column is absent
        /// it stays null, and so does UploadDataFirmware.
        /// </summary>
        private readonly UsbTransferData.UploadData _uploadData;

        public UsbTransferData.UploadData UploadDataFirmware
        {
            get { return _uploadData; }
        }

        /// <summary>
        /// Errorconfig
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 220);

        public FirmwareUpload(iFileContainer fileContainer)
            : base(fileContainer)
        {
            UsbTransferData.UploadData uploadData = new UsbTransferData.UploadData();
            List<IModul> listModules = new List<IModul>();

            // The type check is skipped entirely when there is no OBJECT table, and module reading
            // continues as normal.
            if (_pDataSet.Tables.Contains("OBJECT"))
            {
                if (_pDataSet.Tables["OBJECT"].Columns.Contains("TYP"))
                {
                    // Only the first row's TYP is examined; any other rows are ignored.
                    object fileType = _pDataSet.Tables["OBJECT"].Rows[0]["TYP"];
                    // A non-string value such as DBNull gives error 2, and a string other than
                    // "FirmwareContainer", including an empty one, gives error 1. A missing TYP
                    // column gives error 3.
                    if (fileType.GetType() == typeof(string))
                    {
                        if (((string)fileType == string.Empty) || ((string)fileType != "FirmwareContainer"))
                            throw new FE_ErrorException(new Error(_EC, 1));
                    }
                    else
                        throw new FE_ErrorException(new Error(_EC, 2));
                }
                else
                    throw new FE_ErrorException(new Error(_EC, 3));
            }

            if (_pDataSet.Tables.Contains("MODULE"))
            {
                if (_pDataSet.Tables["MODULE"].Columns.Contains("BINARYFILE"))
                {
                    foreach (DataRow mainFileRow in _pDataSet.Tables["MODULE"].Rows)
                    {
                        // Rows whose BINARYFILE is not a string are skipped without an error and
                        // add no module.
                        if (mainFileRow["BINARYFILE"] is string)
                        {
                            IFileContainerItem fileContainerItem = fileContainer.GetContainerItem((string)mainFileRow["BINARYFILE"]);

                            // Position auf Anfang
                            fileContainerItem.FileStream.Position = 0;

                            // Daten lesen
                            byte[] moduleData = new byte[fileContainerItem.FileStream.Length];
                            // The buffer is sized from the stream's Length after the position was
                            // reset to 0, so it is meant to hold the item's whole content.
                            fileContainerItem.FileStream.Read(moduleData, 0, moduleData.Length);

                            // neues Modul erzeugen
                            Modul modul = new Modul(moduleData);

                            bool cpu1;
                            // Boolean.TryParse accepts "True" or "false" in any case; a value such
                            // as "1" fails and throws error 4. UPLOAD_CPU2 is handled the same way
                            // and gives error 5.
                            if (!Boolean.TryParse((string)mainFileRow["UPLOAD_CPU1"], out cpu1))
                                throw new FE_ErrorException(new Error(_EC, 4));

                            bool cpu2;
                            if (!Boolean.TryParse((string)mainFileRow["UPLOAD_CPU2"], out cpu2))
                                throw new FE_ErrorException(new Error(_EC, 5));

                            modul.CPU1 = cpu1;
                            modul.CPU2 = cpu2;
                            // Every firmware module is marked unaligned and unencrypted, whatever
                            // the container says.
                            modul.PageAlign = false;
                            modul.EncryptedBinaryData = false;

                            UInt32 modulId;
                            // "12" parses to 12, while "-1" or text fails uint.TryParse and throws
                            // error 6.
                            if (!uint.TryParse((string)mainFileRow["MODULE_NUMBER"], out modulId))
                                throw new FE_ErrorException(new Error(_EC, 6));

                            modul.ModulNumber = modulId;

                            listModules.Add(modul);
                        }
                    }
                    // Modules keep the MODULE row order; the array is empty when no row had a
                    // string BINARYFILE.
                    uploadData.Modules = listModules.ToArray();
                    _uploadData = uploadData;
                }
            }
        }

        /// <summary>
        /// Stream für das Fehler-Xml
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
    }
}
