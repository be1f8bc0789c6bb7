/*
 * Moves data between the host and a device with two processors, CPU One and CPU Two, through an
 * IConnectedDevice. It erases user data, flashes firmware, uploads modules, downloads one or all
 * user modules and reads each CPU's unique ID. Each public Async method starts a Task running one
 * private worker, while ReadCortexUniqueIDs runs on the caller's thread. Every worker talks to the
 * device in sequence: open communication with a CPU, do the work, then move on or stop
 * communication. Outcomes are reported only through events: progress with a percentage and message
 * ids, a finished event on success, or TransferCancelled carrying Error objects built from one
 * shared ErrorConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using NUnit.Framework;
using Modul = Cyvofen.Fmsc.Modules.Modul;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Holds one device reference for its whole lifetime. Every worker reaches the hardware only
    /// through the ConnectedDevice property, so after Dispose any operation started later finds a
    /// null device.
    /// </summary>
    public class UsbTransfer : IUsbTransfer, IDisposable
    {
        /// <summary>
        /// Fails at construction rather than later inside a worker, so every worker can rely on a
        /// device being present until Dispose.
        /// </summary>
        public UsbTransfer(IConnectedDevice device)
        {
            if (device == null)
            {
                // The second Error argument is the error id and the third the method id, as the
                // constructor test shows: this builds error 1 of method 1, thrown as
                // FE_ErrorException.
                throw new FE_ErrorException(new Error(_ErrorConfig, 1, 1));
            }
            _ConnectedDevice = device;
        }

        #region private functions

        /// <summary>
        /// Erases the user area on both CPUs and rewrites the history and error modules, then
        /// unlocks the project. Unlike the upload paths it does not stop at the first failure. Each
        /// failing step's Error goes into allErrors and the next CPU is still tried, so one call
        /// can report several errors at once, for example two when neither CPU accepts
        /// communication.
        /// </summary>
        private void eraseUserArea(object refObj)
        {
            // The parameter is object, so the boolean arrives boxed; anything other than a bool
            // would throw InvalidCastException here, inside the worker task.
            bool refurbish = ((bool)(refObj));
            var allErrors = new List<Error>();

            // Streaming is stopped before any Cortex command; the tests check this call in every
            // scenario, including those where all later steps fail.
            ConnectedDevice.StopStreaming();

            Error error;
            IHistoryModule historyModule = null;

            // First phase: fetch module 113 so the history can be written back after erasing. CPU
            // One is asked first. If opening CPU One fails, modul10 stays null and CPU Two is not
            // tried. That failure is not collected, because error is overwritten by the next
            // StartCortexCommunication.
            OnEventUsbProgressChanged(5, new[] { GlobalMessageIds.ReadModuleFromCpu1 });
            error = ConnectedDevice.StartCortexCommunication(CPU.One);

            IModul modul10 = null;
            if (error == null)
            {
                ConnectedDevice.GetModule(113, out modul10);

                // CPU Two is asked only when CPU One answered but held no module 113.
                if (modul10 == null)
                {
                    OnEventUsbProgressChanged(7, new[] { GlobalMessageIds.ReadModuleFromCpu2 });
                    error = ConnectedDevice.StartCortexCommunication(CPU.Two);
                    if(error == null) ConnectedDevice.GetModule(113, out modul10);
                }
            }
            // The history is rebuilt from the raw bytes of whichever CPU supplied module 113, so
            // the same history is later written to both CPUs.
            if (modul10 != null)
            {
                historyModule = new HistoryModul(modul10.BinData);
            }
            // With refurbish, an existing history is replaced by an empty HistoryModul, so an
            // empty history gets written back. When no history was found, nothing is written in
            // either mode.
            if (refurbish && historyModule != null)
            {
                historyModule = new HistoryModul();
            }

            // Second phase, CPU One: erase, then write the history (if any), then a new empty
            // ErrorModule, then UploadEnd. A failed write is recorded but the remaining writes and
            // UploadEnd still run. A failed erase skips all writes for this CPU.
            OnEventUsbProgressChanged(10, new[] { GlobalMessageIds.EraseUserAreaOfCpu1 });
            error = ConnectedDevice.StartCortexCommunication(CPU.One);
            if (error == null)
            {
                error = ConnectedDevice.EraseUserArea();

                OnEventUsbProgressChanged(50, new[] { GlobalMessageIds.EraseUserAreaOfCpu1 });
                if (error != null)
                {
                    allErrors.Add(error);
                }
                else
                {
                    if (historyModule != null)
                    {
                        error = ConnectedDevice.WriteModule(historyModule, false);
                        if (error != null)
                        {
                            allErrors.Add(error);
                        }
                    }
                    // A fresh ErrorModule is created for each CPU, so both CPUs start with an
                    // empty error module after the erase.
                    var errorModule = new ErrorModule();
                    error = ConnectedDevice.WriteModule(errorModule, false);
                    if (error != null)
                    {
                        allErrors.Add(error);
                    }
                    
                    ConnectedDevice.UploadEnd();
                }
            }
            else
            {
                allErrors.Add(error);
            }

            // The same sequence runs for CPU Two whatever happened on CPU One. Progress moves to
            // 60 and then 99 here, and the last jump to completion is signalled by the finished
            // event.
            error = ConnectedDevice.StartCortexCommunication(CPU.Two);
            OnEventUsbProgressChanged(60, new[] { GlobalMessageIds.EraseUserAreaOfCpu2 });
            if (error == null)
            {
                error = ConnectedDevice.EraseUserArea();

                OnEventUsbProgressChanged(99, new[] { GlobalMessageIds.EraseUserAreaOfCpu2 });
                if (error != null)
                {
                    allErrors.Add(error);
                }
                else
                {
                    if (historyModule != null)
                    {
                        error = ConnectedDevice.WriteModule(historyModule, false);
                        if (error != null)
                        {
                            allErrors.Add(error);
                        }
                    }
                    var errorModule = new ErrorModule();
                    error = ConnectedDevice.WriteModule(errorModule, false);
                    if (error != null)
                    {
                        allErrors.Add(error);
                    }

                    ConnectedDevice.UploadEnd();
                }
            }
            else
            {
                allErrors.Add(error);
            }

            // UnlockProject runs after both CPUs regardless of earlier failures, and its own
            // failure is collected too; the successful-erase test requires this call.
            error = ConnectedDevice.UnlockProject();
            if (error != null)
            {
                allErrors.Add(error);
            }

            // Communication is stopped on every path through this method before the result is
            // reported.
            ConnectedDevice.StopCortexCommunication();

            // The finished event is raised only when no step failed. Otherwise one cancel event
            // carries every collected error in the order it occurred, CPU One before CPU Two
            // before the unlock.
            if (allErrors.Count == 0)
            {
                OnEventEraseUserDataFinished();
            }
            else
            {
                OnEventTransferCancelled(allErrors.ToArray());
            }
        }

        /// <summary>
        /// Flashes firmware images through the bootloader, with at most one image per CPU. For each
        /// image it opens the bootloader connection, erases the whole flash and writes the image.
        /// The first failure cancels with method id 9, the CPU name and the inner device error, and
        /// all later images are skipped.
        /// </summary>
        private void uploadFirmware(object data)
        {
            // A null argument, a non-UploadData object, a null module array or an empty one all
            // end here as the same error 1 of method 9.
            var uploadData = data as UsbTransferData.UploadData;
            if (uploadData == null || uploadData.Modules == null || uploadData.Modules.Length == 0)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 1, 9)
                    }
                    );
                return;
            }

            // More than one image flagged for CPU One gives error 2, and more than one for CPU Two
            // gives error 3. Both checks run before any device contact, so a rejected request
            // leaves the device untouched.
            if (uploadData.Modules.Count(modul => modul.CPU1) > 1)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 2, 9)
                    }
                    );
                return;
            }

            if (uploadData.Modules.Count(modul => modul.CPU2) > 1)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 3, 9)
                    }
                    );
                return;
            }

            // Progress is split evenly between images: each image's own report is divided by the
            // image count and shifted by offset. With two images the first covers 0 to 50, offset
            // then becomes (100/2)*1 = 50, and the second covers 50 to 100. With three images,
            // integer division gives offsets 0, 33 and 66.
            var divisor = uploadData.Modules.Count();
            var offset = 0;
            var index = 0;
            Error error = null;
            foreach (var firmware in uploadData.Modules)
            {
                // Only the CPU1 flag is tested, so an image flagged for neither CPU is flashed to
                // CPU Two.
                var cpu = firmware.CPU1 ? CPU.One : CPU.Two;
                error = ConnectedDevice.StartCortexBootloaderCommunication(cpu);
                if (error != null)
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 4, 9, cpu.ToString(), error)
                        }
                        );
                    return;
                }

                // EraseFullFlash clears the whole flash, not just the user area, before the new
                // image goes in; its failure is error 5.
                error = ConnectedDevice.EraseFullFlash();
                if (error != null)
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 5, 9, cpu.ToString(), error)
                        }
                        );
                    return;
                }
                // The callback adds tempOffset, a local declared in this loop pass, so each
                // image's progress uses the offset that was current when that image started, even
                // though offset changes at the end of the pass.
                var tempOffset = offset;
                error = ConnectedDevice.WriteFirmware(firmware,
                                                      percentage =>
                                                      OnEventUsbProgressChanged((percentage/divisor) + tempOffset,
                                                                                null));

                if (error != null)
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 6, 9, cpu.ToString(), error)
                        }
                        );
                    return;
                }

                index += 1;

                // offset is recomputed from the count of finished images instead of being
                // accumulated, so rounding does not pile up: for three images it is 33 and then
                // 66, not 33 plus 33.
                offset = (100/divisor)*index;
            }
            // Communication is stopped once every image has been written, just before the finished
            // event.
            ConnectedDevice.StopCortexCommunication();

            OnEventUploadFinished();
        }

        /// <summary>
        /// Uploads a set of modules to both CPUs and records the upload in the history module.
        /// Input checks run in this order, each cancelling with method id 2: null data (error 1), a
        /// wrong type (2), a null module array (3) and an empty array (4), matching the four cases
        /// of the uploadModules test. CPU One is written completely before CPU Two, and any failure
        /// stops the whole upload.
        /// </summary>
        private void uploadModules(object data)
        {
            if (data == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 1, 2)
                    }
                    );
                return;
            }

            var uploadData = data as UsbTransferData.UploadData;
            if (uploadData == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 2, 2)
                    }
                    );
                return;
            }

            if (uploadData.Modules == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 3, 2)
                    }
                    );
                return;
            }

            if (uploadData.Modules.Length == 0)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 4, 2)
                    }
                    );
                return;
            }

            Error error = null;
            IHistoryModule historyModule;

            // A system upload starts from an empty history. An ordinary upload reads the existing
            // history from the device and appends an entry for this project.
            if (uploadData is UsbTransferData.UploadDataSystem)
            {
                historyModule = new HistoryModul();
            }
            else
            {
                // getHistoryModule opens both CPUs. It can return no error together with a null
                // history when neither CPU holds one, and that case is covered below by creating a
                // new HistoryModul.
                error = getHistoryModule(out historyModule);
                    if (error != null)
                    {
                        Error err = new Error(_ErrorConfig, 5, 2) { Inner = error };

                        OnEventTransferCancelled(new[] { err });
                        return;
                    }

                // An ordinary upload must include both a ProjectIdModule and a ProjectNameModule.
                // The new entry stores the project name, the current local time and the project
                // hash. Without both modules the upload is cancelled with error 9 before anything
                // is written to the device.
                var projectId = uploadData.Modules.FirstOrDefault(mod => mod is ProjectIdModule) as ProjectIdModule;
                var projectName = uploadData.Modules.FirstOrDefault(mod => mod is ProjectNameModule) as ProjectNameModule;
                if (projectId != null && projectName != null)
                {
                    if (historyModule == null) historyModule = new HistoryModul();
                    var entr = new HistoryEntry(projectName.ProjectName, DateTime.Now, projectId.ProjectHash);
                    historyModule.Add(entr);
                }
                else
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 9, 2)
                        }
                        );
                    return;
                }
            }

            // Each CPU's failure is wrapped with its own error id, 6 for CPU One and 7 for CPU
            // Two, with the device error as Inner, so the cancel event shows which CPU failed. CPU
            // Two is not touched when CPU One fails.
            error = uploadOneCPU(CPU.One, uploadData, historyModule);
            if (error != null)
            {
                Error err = new Error(_ErrorConfig, 6, 2) { Inner = error };
                OnEventTransferCancelled(new[] { err });
                return;
            }

            error = uploadOneCPU(CPU.Two, uploadData, historyModule);
            if (error != null)
            {
                Error err = new Error(_ErrorConfig, 7, 2) { Inner = error };
                OnEventTransferCancelled(new[] { err });
                return;
            }
            // StopCortexCommunication reports success as a bool rather than an Error, so this
            // cancel (error 8) carries no inner error.
            if (!ConnectedDevice.StopCortexCommunication())
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 8, 2)
                    }
                    );
                return;
            }
            // For system uploads the version is set only after both CPUs were written and
            // communication stopped. If SetVersion fails, the whole flash of each CPU is erased,
            // but only for a CPU whose communication can be opened, and the upload is cancelled
            // with error 9.
            var mdData = data as UsbTransferData.UploadDataSystem;
            if (mdData != null)
            {
                if (!ConnectedDevice.SetVersion(mdData.Version))
                {
                    if (ConnectedDevice.StartCortexCommunication(CPU.One) == null)
                    {
                        ConnectedDevice.EraseAll();
                    }
                    if (ConnectedDevice.StartCortexCommunication(CPU.Two) == null)
                    {
                        ConnectedDevice.EraseAll();
                    }
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 9, 2)
                        }
                        );
                    return;                    
                }
            }
            OnEventUploadFinished();
        }

        /// <summary>
        /// Writes every module meant for one CPU and returns null on success, or an Error with
        /// method id 6 on the first failure. It raises progress events but never a cancel or
        /// finished event; uploadModules does that. It first counts the modules aimed at this CPU
        /// to size the progress steps. When none target this CPU, it reports only the start message
        /// and sends no device command.
        /// </summary>
        private Error uploadOneCPU(CPU cpu, UsbTransferData.UploadData uploadData, IHistoryModule history)
        {
            // CPU One reports in the range 1 to 50 and CPU Two in 51 to 100: each starts at
            // doneProgress and spreads 49 points over the steps. neededProgressSteps starts at 3
            // for the start, erase and end messages, and one step is added per module.
            var doneProgress = cpu == CPU.One ? 1 : 51;
            const float uploadProgress = 49;
            var messageId = "";

            int cpuMemoryNeeded = 0;
            var modulList = new Dictionary<uint, int>();

            int cpu2MemoryNeeded = 0;
            var modulListCpu2 = new Dictionary<uint, int>();


            int neededProgressSteps = 3;

            int usedModules = 0;


            foreach (var modul in uploadData.Modules)
            {
                // With PageAlign, a module's size is rounded up to whole 1024-byte pages: 1500
                // bytes gives 1 page with 476 left over, hence 2 pages or 2048 bytes, while
                // exactly 2048 stays 2048. Dictionary.Add throws ArgumentException if two modules
                // share a ModulNumber within the same flag group. That throw ends the upload task
                // as faulted instead of raising a cancel event.
                if (cpu == CPU.One && modul.CPU1)
                {
                    var size = 0;
                    if (modul.PageAlign)
                    {
                        size = modul.BinData.Length / 1024;
                        var rest = modul.BinData.Length % 1024;
                        if (rest != 0)
                        {
                            size++;
                        }
                        size = size * 1024;
                    }
                    else
                    {
                        size = modul.BinData.Length;
                    }
                    cpuMemoryNeeded += size;
                    modulList.Add(modul.ModulNumber, modul.BinData.Length);
                }

                if (cpu == CPU.One && modul.CPU2)
                {
                    var size = 0;
                    if (modul.PageAlign)
                    {
                        size = modul.BinData.Length/1024;
                        var rest = modul.BinData.Length%1024;
                        if (rest !=0)
                        {
                            size++;
                        }
                        size = size*1024;
                    }
                    else
                    {
                        size = modul.BinData.Length;
                    }
                    cpu2MemoryNeeded += modul.BinData.Length;
                    modulListCpu2.Add(modul.ModulNumber, modul.BinData.Length);
                }

                // usedModules counts only modules for the CPU being uploaded. It drives both the
                // progress scale and whether this CPU is contacted at all.
                if ((cpu == CPU.One && modul.CPU1 || cpu == CPU.Two && modul.CPU2 ))
                {
                    usedModules++;
                }
            }

            // For system uploads the SystemModules aimed at this CPU also count as steps, since
            // the first write pass sends them as well.
            var uploadData2 = uploadData as UsbTransferData.UploadDataSystem;
            if (uploadData2 != null)
            {
                foreach (var sysModule in uploadData2.SystemModules)
                {

                    if ((cpu == CPU.One && sysModule.CPU1 || cpu == CPU.Two && sysModule.CPU2))
                    {
                        usedModules++;
                    }
                }
            }

            neededProgressSteps += usedModules;

            // Example for CPU One with four ordinary modules: steps = 3 + 4 = 7 and scale = 49 / 7
            // = 7. Progress reads 8 at start, 15 at erase, then 22, 29, 36 and 43 for the modules,
            // and 50 at the end; the history write adds no step. Convert.ToInt32 rounds a
            // fractional float to the nearest integer, with ties going to the even one.
            var moduleSizeScale = uploadProgress/neededProgressSteps;
            var tempProgress = doneProgress + moduleSizeScale;
            messageId = cpu == CPU.One ? GlobalMessageIds.StartUploadToCpu1 : GlobalMessageIds.StartUploadToCpu2;
            OnEventUsbProgressChanged(Convert.ToInt32(tempProgress), new[] { messageId });

            Error error;
            // Communication is opened only when something targets this CPU; failing to open it
            // returns error 1.
            if (usedModules > 0)
            {
                error = ConnectedDevice.StartCortexCommunication(cpu);

                if (error != null)
                {
                    return new Error(_ErrorConfig, 1, 6, error);
                }

                // Erasing depends on the kind of upload. MakeDeviceData skips erasing, other
                // system uploads erase the whole flash with EraseAll (error 2), and ordinary
                // uploads erase only the user area (error 3). Each erase comes before any write,
                // so nothing written in this call is erased again.
                if (!(uploadData2 is UsbTransferData.MakeDeviceData))
                {
                    if (uploadData2 == null)
                    {
                        tempProgress += moduleSizeScale;
                        messageId = cpu == CPU.One ? GlobalMessageIds.EraseUserAreaOfCpu1 : GlobalMessageIds.EraseUserAreaOfCpu2;
                        OnEventUsbProgressChanged(Convert.ToInt32(tempProgress), new[] { messageId });
                        error = ConnectedDevice.EraseUserArea();
                        if (error != null)
                        {
                            return new Error(_ErrorConfig, 3, 6, error);
                        }
                    }
                    else
                    {
                        tempProgress += moduleSizeScale;
                        messageId = cpu == CPU.One ? GlobalMessageIds.EraseCompleteFlashOfCpu1 : GlobalMessageIds.EraseCompleteFlashOfCpu2;
                        OnEventUsbProgressChanged(Convert.ToInt32(tempProgress), new[] { messageId });
                        error = ConnectedDevice.EraseAll();
                        if (error != null)
                        {
                            return new Error(_ErrorConfig, 2, 6, error);
                        }    
                    }
                }

                // Write all Modules
                bool repeat = true;
                // The write loop makes one pass for ordinary uploads and two for system uploads. A
                // system upload first writes SystemModules, sets the jump-in module for this CPU,
                // ends that upload and reopens communication. The second pass, with withProgram
                // false, writes the ordinary Modules and the history, then ends the loop.
                bool withProgram = uploadData2 != null;

                do
                {
                    bool wasModuleWritten = false;

                    // uploadData2 is non-null whenever withProgram is true, because withProgram
                    // starts as uploadData2 != null and can only turn false.
                    var modules = withProgram ? uploadData2.SystemModules : uploadData.Modules;

                    foreach (var modul in modules)
                    {
                        // Each module write advances progress by one step; the first failing write
                        // returns error 4 with the module number as text and the device error.
                        if (cpu == CPU.One && modul.CPU1 || cpu == CPU.Two && modul.CPU2)
                        {
                            tempProgress += moduleSizeScale;
                            messageId = cpu == CPU.One
                                            ? GlobalMessageIds.WriteModuleToCpu1
                                            : GlobalMessageIds.WriteModuleToCpu2;
                            OnEventUsbProgressChanged(Convert.ToInt32(tempProgress), new[] { messageId });
                            var err = ConnectedDevice.WriteModule(modul, false);
                            if (err != null)
                            {
                                return new Error(_ErrorConfig, 4, 6,
                                                 modul.ModulNumber.ToString(), err);
                            }
                            wasModuleWritten = true;
                        }
                    }

                    // The history is written only on the ordinary-modules pass, after this CPU's
                    // modules. A null history is replaced by an empty HistoryModul, so every
                    // ordinary pass writes a history module. A failed history write returns error
                    // 5.
                    if (!withProgram)
                    {
                        repeat = false;

                        if (history == null)
                        {
                            history = new HistoryModul();
                        }

                        var err = ConnectedDevice.WriteModule(history, false);
                        if (err != null)
                        {
                            return new Error(_ErrorConfig, 5, 6, err);
                        }
                        wasModuleWritten = true;
                    }

                    // UploadEnd is sent only if this pass wrote something, so a system pass with
                    // no system module for this CPU skips both the jump-in setting and UploadEnd.
                    if (wasModuleWritten)
                    {
                        if (withProgram)
                        {
                            // Each CPU gets its own jump-in module number from the system data; a
                            // failure to set it returns error 6 before UploadEnd.
                            var modNr = cpu == CPU.One ? uploadData2.JumpInModuleNumberCpu1 : uploadData2.JumpInModuleNumberCpu2;
                            error = ConnectedDevice.SetJumpInModul(modNr);

                            if (error != null)
                            {
                                return new Error(_ErrorConfig, 6, 6, error);
                            }
                        }

                        // Stop upload
                        tempProgress += moduleSizeScale;
                        messageId = cpu == CPU.One ? GlobalMessageIds.EndUploadToCpu1 : GlobalMessageIds.EndUploadToCpu2;
                        OnEventUsbProgressChanged(Convert.ToInt32(tempProgress), new[] { messageId });
                        // A failed UploadEnd returns error 7 and ends the upload for both CPUs,
                        // since uploadModules stops at the first returned Error.
                        error = ConnectedDevice.UploadEnd();

                        if (error != null)
                        {
                            return new Error(_ErrorConfig, 7, 6, error);
                        }
                    }

                    // After the system pass, communication is reopened before the ordinary modules
                    // are written; failing to reopen returns error 11.
                    if (withProgram)
                    {
                        withProgram = false;

                        error = ConnectedDevice.StartCortexCommunication(cpu);
                        if (error != null)
                        {
                            return new Error(_ErrorConfig, 11, 6, error);
                        }
                    }
                } while (repeat);
            }

            return null;
        }
        /// <summary>
        /// Reads every module from both CPUs and reports them as two lists. For each CPU it reads
        /// module 499 as a table of the modules present and checks that read's two CRC fields. It
        /// then fetches each listed module and turns it into a typed object through
        /// getSpezializedModule. Most failures go through downloadErrorHandling, so communication
        /// is stopped before the cancel event with method id 3.
        /// </summary>
        private void downloadUserModules()
        {
            var modulCpu1 = new List<IModul>();
            List<IModul> modulCpu2;

            var error = ConnectedDevice.StartCortexCommunication(CPU.One);

            if (error != null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 1, 3, error)
                    }
                    );
                return;
            }


            OnEventUsbProgressChanged(1, new[] { GlobalMessageIds.StartDownloadFromCpu1 });

            BinaryData binData;

            // A read error on the table gives error 10 and a null result gives error 2. These come
            // before the CRC check because binData is dereferenced there.
            error = ConnectedDevice.GetBinaryData(499, out binData);

            if (error != null)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 10, 3, error)
                    }
                    );
                return;
            }

            if (binData == null)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 2, 3)
                    }
                    );
                return;
            }
            // The table is used only when its CRCist and CRCsoll fields agree; a mismatch cancels
            // with error 8, or 9 for CPU Two.
            if (binData.CRCist != binData.CRCsoll)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 8, 3)
                    }
                    );
                return;
            }

            OnEventUsbProgressChanged(1, new[] { GlobalMessageIds.ReadModuleFromCpu1 });

            // The table size minus 20 bytes, divided by 12, gives the entry count. Each entry is
            // read as 12 bytes starting at offset 0, and its first 4 bytes are the module number.
            // For Size 56 that is (56 - 20) / 12 = 3 entries, read at positions 0, 12 and 24. A
            // Size of exactly 20 gives no entries and no module reads.
            var size = (binData.Size - 20) / 12;

            uint pos = 0;

            for (int i = 0; i < size; i++)
            {
                // BitConverter decodes the 4 bytes in the running machine's byte order.
                uint nr = BitConverter.ToUInt32(binData.GetBytes(pos, 4), 0);
                pos += 12;

                BinaryData binDataModul;
                // A read error on a listed module cancels the whole download with error 11, or 13
                // for CPU Two, carrying the module number; modules already read are discarded.
                error = ConnectedDevice.GetBinaryData(nr, out binDataModul);
                if (error != null)
                {
                    downloadErrorHandling(
                        new[]
                        {
                            new Error(_ErrorConfig, 11, 3, nr.ToString(), error)
                        }
                        );
                    return;
                }

                if (binDataModul != null)
                {
                    IModul newModule = null;
                    // A module whose bytes cannot be parsed cancels the whole download with method
                    // id 8, error 5 for CPU One and 6 for CPU Two. The parser's inner error is
                    // attached when it threw an FE_ErrorException.
                    try
                    {
                        getSpezializedModule(nr, binDataModul, out newModule);
                    }
                    catch (Exception ex)
                    {
                        Error err = new Error(_ErrorConfig, 5, 8, nr.ToString());
                        var nex = ex as FE_ErrorException;
                        
                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        downloadErrorHandling(new[]
                                              {
                                                  err
                                              });
                        return;
                    }

                    if (newModule != null)
                    {
                        modulCpu1.Add(newModule);
                    }
                    // CPU One fills 0 to 50: with four entries, progress goes 12, 25, 37 and 50 by
                    // integer division. CPU Two uses the same formula plus 50.
                    var progress = ((i + 1) * 50) / size;
                    OnEventUsbProgressChanged(progress, new[] { GlobalMessageIds.ReadModuleFromCpu1 });
                }
                else
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 3, 3)
                        }
                        );
                    return;
                }
            }

            // CPU Two repeats the same table read, CRC check and module loop with its own error
            // ids: 4 for the connection, 12 and 5 for the table read, 9 for the CRC and 13 for a
            // module read.
            modulCpu2 = new List<IModul>();
            error = ConnectedDevice.StartCortexCommunication(CPU.Two);

            if (error != null)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 4, 3, error)
                    }
                    );
                return;
            }

            OnEventUsbProgressChanged(51, new[] { GlobalMessageIds.StartDownloadFromCpu2 });

            error = ConnectedDevice.GetBinaryData(499, out binData);

            if (error != null)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 12, 3, error)
                    }
                    );
                return;
            }

            if (binData == null)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 5, 3)
                    }
                    );
                return;
            }
            if (binData.CRCist != binData.CRCsoll)
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 9, 3)
                    }
                    );
                return;
            }

            OnEventUsbProgressChanged(51, new[] { GlobalMessageIds.ReadModuleFromCpu2 });
            size = (binData.Size - 20)/12;
            pos = 0;
            for (int i = 0; i < size; i++)
            {
                var nr = BitConverter.ToUInt32(binData.GetBytes(pos, 4), 0);
                pos += 12;

                BinaryData binDataModul;
                error = ConnectedDevice.GetBinaryData(nr, out binDataModul);
                if (error != null)
                {
                    downloadErrorHandling(
                        new[]
                        {
                            new Error(_ErrorConfig, 13, 3, nr.ToString(), error)
                        }
                        );
                    return;
                }

                if (binDataModul != null)
                {
                    IModul newModule;
                    try
                    {
                        getSpezializedModule(nr, binDataModul, out newModule);
                    }
                    catch (Exception ex)
                    {
                        Error err = new Error(_ErrorConfig, 6, 8, nr.ToString());
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        downloadErrorHandling(new[]
                                              {
                                                  err
                                              });
                        return;
                    }
                    modulCpu2.Add(newModule);
                    var progress = (((i + 1) * 50) / size) + 50;
                    OnEventUsbProgressChanged(progress, new[] { GlobalMessageIds.ReadModuleFromCpu2 });
                }
                else
                {
                    OnEventTransferCancelled(
                        new[]
                        {
                            new Error(_ErrorConfig, 6, 3)
                        }
                        );
                    return;
                }
            }

            // Communication is stopped only after both CPUs were read; its failure cancels with
            // error 7.
            if (!ConnectedDevice.StopCortexCommunication())
            {
                downloadErrorHandling(
                    new[]
                    {
                        new Error(_ErrorConfig, 7, 3)
                    }
                    );
                return;
            }

            // CPU flags are derived from where each module was found. Only modules whose runtime
            // type does not derive from Modul get flags, and this includes the plain Modul built
            // for unknown numbers. Found on both CPUs gives CPU1 and CPU2 true; only on CPU One
            // gives CPU1 only; only on CPU Two gives CPU2 only. The flags are set on the same
            // instances the event delivers.
            var tempList1 = new List<IModul>();

            foreach (var module in modulCpu1)
            {
                // Modules are matched across CPUs by ModulNumber alone, so one number read from
                // both CPUs counts as the same module even though two separate objects were
                // parsed.
                var cpu2Contains_Module = modulCpu2.Any(modCpu2 => modCpu2.ModulNumber == module.ModulNumber);

                if (!module.GetType().IsSubclassOf(typeof (Modul)))
                {
                    if (cpu2Contains_Module)
                    {
                        module.CPU1 = true;
                        module.CPU2 = true;
                    } else
                    {
                        module.CPU1 = true;
                        module.CPU2 = false;
                    }
                }

                tempList1.Add(module);
            }
            foreach (var module in modulCpu2)
            {
                var cpu1Contains_Module = modulCpu1.Any(modCpu1 => modCpu1.ModulNumber == module.ModulNumber);

                if (!cpu1Contains_Module)
                {
                    if (!module.GetType().IsSubclassOf(typeof (Modul)))
                    {
                        module.CPU1 = false;
                        module.CPU2 = true;
                    }
                    tempList1.Add(module);
                }
            }

            OnEventDownloadFinished(modulCpu1, modulCpu2);
        }
        /// <summary>
        /// Closes the Cortex connection before raising the cancel event, so a failed download
        /// leaves no connection open; the result of StopCortexCommunication is not checked here.
        /// </summary>
        private void downloadErrorHandling(Error[] errorList)
        {
            ConnectedDevice.StopCortexCommunication();
            OnEventTransferCancelled(errorList);
        }
        /// <summary>
        /// Reads one user module by number from each CPU independently and reports what was found.
        /// Null or wrong-typed data cancels with error 1, and numbers below 100 with error 2, both
        /// with method id 4. A failure on one CPU (no connection, no data, an unparsable module or
        /// a thrown exception) only leaves that CPU's result null.
        /// </summary>
        private void downloadUserModule(object data)
        {
            var downloadData = data as UsbTransferData.DownloadData;
            if (downloadData == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 1, 4)
                    }
                    );
                return;
            }

            if (downloadData.UserModuleNr < 100)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 2, 4)
                    }
                    );
                return;
            }

            // Progress is fixed per stage: 20 and 40 for CPU One, 60 and 80 for CPU Two.
            OnEventUsbProgressChanged(20, new[] { GlobalMessageIds.StartDownloadFromCpu1 });
            
            IModul modulCpu1 = null;
            try
            {
                var errorCpu1 = ConnectedDevice.StartCortexCommunication(CPU.One);
                if (errorCpu1 == null)
                {
                    OnEventUsbProgressChanged(40, new[] { GlobalMessageIds.ReadModuleFromCpu1 });

                    BinaryData binData = null;
                    errorCpu1 = ConnectedDevice.GetBinaryData(downloadData.UserModuleNr, out binData);

                    if (errorCpu1 != null)
                    {
                        var error = new Error(_ErrorConfig, 13, 4, downloadData.UserModuleNr.ToString(), errorCpu1);
                    }

                    // The data is parsed whenever GetBinaryData handed some back, even if that
                    // call also returned an error.
                    if (binData != null)
                    {
                        try
                        {
                            getSpezializedModule(downloadData.UserModuleNr, binData, out modulCpu1);
                        }
                        catch (Exception)
                        {
                            var err = new Error(_ErrorConfig, 7, 4,
                                                downloadData.UserModuleNr.ToString());
                            modulCpu1 = null;
                        }
                    }
                }
                else
                {
                    var error = new Error(_ErrorConfig, 9, 4, errorCpu1);
                }
            }
            catch (Exception ex)
            {
                var er = new Error(_ErrorConfig, 10, 4,
                                   new[] { downloadData.UserModuleNr.ToString(), ex.Message });
                modulCpu1 = null;
            }

            OnEventUsbProgressChanged(60, new[] { GlobalMessageIds.StartDownloadFromCpu2 });

            IModul modulCpu2 = null;
            try
            {
                var errorCpu2 = ConnectedDevice.StartCortexCommunication(CPU.Two);
                if (errorCpu2 == null)
                {
                    OnEventUsbProgressChanged(80, new[] { GlobalMessageIds.ReadModuleFromCpu2 });

                    BinaryData binData = null;
                    errorCpu2 = ConnectedDevice.GetBinaryData(downloadData.UserModuleNr, out binData);

                    if (errorCpu2 != null)
                    {
                        var error = new Error(_ErrorConfig, 14, 4, downloadData.UserModuleNr.ToString(), errorCpu2);
                    }

                    if (binData != null)
                    {
                        try
                        {
                            getSpezializedModule(downloadData.UserModuleNr, binData, out modulCpu2);
                        }
                        catch (Exception)
                        {
                            var err = new Error(_ErrorConfig, 8, 4,
                                                downloadData.UserModuleNr.ToString());
                            modulCpu2 = null;
                        }
                    }
                }
                else
                {
                    var error = new Error(_ErrorConfig, 12, 4, errorCpu2);
                }
            }
            catch (Exception ex)
            {
                var er = new Error(_ErrorConfig, 11, 4,
                                   new[] { downloadData.UserModuleNr.ToString(), ex.Message });
                modulCpu2 = null;
            }

            // The download is cancelled with error 3 only when neither CPU produced a module; one
            // successful CPU is enough to continue.
            if (modulCpu1 == null && modulCpu2 == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 3, 4)
                    }
                    );
                return;
            }

            // Communication is stopped only after both CPUs were queried; its failure cancels with
            // error 4 even though modules were read.
            if (!ConnectedDevice.StopCortexCommunication())
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 4, 4)
                    }
                    );
                return;
            }

            var temp1 = new List<IModul>();
            var temp2 = new List<IModul>();

            // Each result is flagged for the CPU it came from, and each list holds at most one
            // module. A module present on both CPUs therefore arrives as two objects, one per
            // list, rather than one object flagged for both.
            if (modulCpu1 != null)
            {
                modulCpu1.CPU1 = true;
                modulCpu1.CPU2 = false;
            
                temp1.Add(modulCpu1);
            }

            if (modulCpu2 != null)
            {
                modulCpu2.CPU1 = false;
                modulCpu2.CPU2 = true;
                temp2.Add(modulCpu2);
            }
            OnEventDownloadFinished(temp1, temp2);
        }

        /// <summary>
        /// Reads history module 113 from both CPUs and picks one. Failing to open CPU One or CPU
        /// Two returns error 1 or 2 with method id 5. GetModule's own Error is not checked, so a
        /// missing module counts as no history. When both exist, the one with more entries wins and
        /// a tie goes to CPU One. With neither, the result is null with no error. Communication
        /// with CPU Two is still open on return.
        /// </summary>
        private Error getHistoryModule(out IHistoryModule historyModul)
        {
            Error error = null;
            historyModul = null;

            error = ConnectedDevice.StartCortexCommunication(CPU.One);
            
            if (error != null)
            {
                return new Error(_ErrorConfig, 1, 5, error);
            }

            IModul module10;
            ConnectedDevice.GetModule(113, out module10);

            IHistoryModule history10 = null;
            if (module10 != null)
            {
                history10 = new HistoryModul(module10.BinData);
            }

            error = ConnectedDevice.StartCortexCommunication(CPU.Two);

            if (error != null)
            {
                return new Error(_ErrorConfig, 2, 5, error);
            }

            IModul module20;
            ConnectedDevice.GetModule(113, out module20);

            IHistoryModule history20 = null;
            if (module20 != null)
            {
                history20 = new HistoryModul(module20.BinData);
            }

            if (history10 == null && history20 == null)
            {
                return null;
            }

            if (history10 != null && history20 != null)
            {
                // A null Entries collection counts as zero entries. For example, 3 entries on CPU
                // One and 5 on CPU Two selects CPU Two's history, while 4 and 4 selects CPU One's.
                var h1 = history10.Entries == null ? 0 : history10.Entries.Count();
                var h2 = history20.Entries == null ? 0 : history20.Entries.Count();

                historyModul = h1 < h2 ? history20 : history10;
                return null;
            }

            if (history10 != null)
            {
                historyModul = history10;
                return null;
            }

            historyModul = history20;
            return null;
        }
        
        /// <summary>
        /// Turns raw module bytes into a typed module chosen by module number: 105 ErrorModule, 113
        /// HistoryModul, 104 InitDataModul, 115 ProjectDataModul, and the numbered types noted
        /// below. A failure in any typed constructor is rethrown as FE_ErrorException with method
        /// id 8 and an error id between 1 and 7 for that type. The inner error is kept when the
        /// original was an FE_ErrorException. Callers catch this and cancel the download.
        /// </summary>
        private void getSpezializedModule(uint userModuleNr, BinaryData binaryData, out IModul module)
        {
            switch (userModuleNr)

            //passworrt     100
            //projektid     106
            //projekttname  107

            {
                case 105:
                    try
                    {
                        module = new ErrorModule(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 7, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }
                        throw new FE_ErrorException(err);
                    }
                    break;
                case 113:
                    try
                    {
                        module = new HistoryModul(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 6, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        throw new FE_ErrorException(err);
                    }
                    break;
                case 104:
                    try
                    {
                        module = new InitDataModul(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 5, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        throw new FE_ErrorException(err);
                    }
                    break;
                case 100:
                    try
                    {
                        module = new PasswortSchutzModul(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 4, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }
                        throw new FE_ErrorException(err);
                    }
                    break;
                case 115:
                    try
                    {
                        module = new ProjectDataModul(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 3, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        throw new FE_ErrorException(err);
                    }
                    break;
                case 106:
                    try
                    {
                        module = new ProjectIdModule(binaryData.ToByteArray(), ProjectIdModule.SourceType.BinaryData);
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 2, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        throw new FE_ErrorException(err);
                    }
                    break;
                case 107:
                    try
                    {
                        module = new ProjectNameModule(binaryData.ToByteArray());
                    }
                    catch (Exception ex)
                    {
                        var err = new Error(_ErrorConfig, 1, 8);
                        var nex = ex as FE_ErrorException;

                        if (nex != null)
                        {
                            err.Inner = nex.error;
                        }

                        throw new FE_ErrorException(err);
                    }

                    break;
                // Unknown numbers become a generic Modul tagged with the requested number and with
                // both CPU flags cleared; the download methods set the flags afterwards from where
                // the module was found.
                default:
                    module = new Modul(binaryData.ToByteArray());
                    module.ModulNumber = userModuleNr;
                    module.CPU1 = false;
                    module.CPU2 = false;
                    break;
            }


        }

        #endregion

        #region public functions

        /// <summary>
        /// Reads each CPU's unique ID on the calling thread and reports both through
        /// EventReadCortexUniqueIDsFinished. A failing step raises a cancel event with method id 7,
        /// and the method then carries on with the next step. So one call can raise several cancel
        /// events and still end with the finished event, passing whatever IDs were read, null
        /// included.
        /// </summary>
        public void ReadCortexUniqueIDs()
        {
            var error = ConnectedDevice.StartCortexCommunication(CPU.One);
            if (error != null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 1, 7, error)
                    }
                    );
            }
            byte[] uid1;
            error = ConnectedDevice.GetUniqueId(out uid1);

            if (error != null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 6, 7, error)
                    }
                    );
            }

            if (uid1 == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 2, 7)
                    }
                    );
            }

            // CPU Two is queried the same way: error 3 for the connection, 7 for the read and 4
            // for a null ID.
            error = ConnectedDevice.StartCortexCommunication(CPU.Two);
            if (error != null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 3, 7, error)
                    }
                    );
            }
            byte[] uid2;
            error = ConnectedDevice.GetUniqueId(out uid2);

            if (error != null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 7, 7, error)
                    }
                    );
            }
            if (uid2 == null)
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 4, 7)
                    }
                    );
            }

            // Communication is stopped after both reads; its failure is error 5.
            if (!ConnectedDevice.StopCortexCommunication())
            {
                OnEventTransferCancelled(
                    new[]
                    {
                        new Error(_ErrorConfig, 5, 7)
                    }
                    );
            }

            OnEventReadCortexUniqueIDsFinished(uid1, uid2);
        }

        /// <summary>
        /// Continuation for a faulted worker task: it rethrows the task's AggregateException, or an
        /// InvalidOperationException when the argument is not a faulted task. The throw happens
        /// inside the continuation task, so it faults that continuation rather than the caller's
        /// thread. No cancel event is raised for these exceptions.
        /// </summary>
        private void exceptionHandling(object error)
        {
            var t = error as System.Threading.Tasks.Task;

            if (t != null && t.Exception != null)
            {
                throw t.Exception;
            }

            throw new InvalidOperationException("Device operation failed");
        }

        /// <summary>
        /// Each Async method wraps one worker in a Task and attaches exceptionHandling to run only
        /// if the worker faults, then starts the Task and returns at once. Completion is known only
        /// through the events, which are raised on the worker's thread.
        /// </summary>
        public void EraseUserDataAsync(bool refurbish)
        {
            var task = new System.Threading.Tasks.Task(() => eraseUserArea(refurbish));
            task.ContinueWith(exceptionHandling, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        public void UploadFirmwareAsync(UsbTransferData.UploadData uploadData)
        {
            var task = new System.Threading.Tasks.Task(() => uploadFirmware(uploadData));
            task.ContinueWith(exceptionHandling, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        public void UploadModulesAsync(UsbTransferData.UploadData uploadData)
        {
            var task = new System.Threading.Tasks.Task(() => uploadModules(uploadData));
            task.ContinueWith(exceptionHandling, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }
        /// <summary>
        /// The module number is wrapped in a DownloadData so downloadUserModule receives the same
        /// object type it checks for.
        /// </summary>
        public void DownloadUserModuleAsync(uint moduleNr)
        {
            var downloadData = new UsbTransferData.DownloadData { UserModuleNr = moduleNr };
            var task = new System.Threading.Tasks.Task(() => downloadUserModule(downloadData));
            task.ContinueWith(exceptionHandling, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        public void DownloadUserModulesAsync()
        {
            // downloadUserModules takes no argument, so it is passed directly as the Task's
            // action.
            var task = new System.Threading.Tasks.Task(downloadUserModules);
            task.ContinueWith(exceptionHandling, System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            task.Start();
        }

        /// <summary>
        /// Only drops the device reference; it neither stops communication nor closes the device,
        /// and a worker started afterwards reaches a null ConnectedDevice.
        /// </summary>
        public void Dispose()
        {
            _ConnectedDevice = null;
        }
        #endregion

        #region IUsbTransfer Members

        public event DelegateDownloadFinished EventDownloadFinished;

        /// <summary>
        /// The delegate is copied to a local before the null check, so an unsubscribe on another
        /// thread between check and call cannot leave null to invoke. Every raiser below uses the
        /// same pattern.
        /// </summary>
        protected void OnEventDownloadFinished(List<IModul> moduleCPU1, List<IModul> moduleCPU2)
        {
            DelegateDownloadFinished handler = EventDownloadFinished;
            if (handler != null) handler(moduleCPU1, moduleCPU2);
        }

        public event DelegateReadModuleCrcFinished EventReadModuleCrcFinished;

        protected void OnEventReadModuleCrcFinished(UsbTransferData.ModuleCrcData data)
        {
            DelegateReadModuleCrcFinished handler = EventReadModuleCrcFinished;
            if (handler != null) handler(data);
        }

        /// <summary>
        /// Read-only view of the device passed to the constructor; it becomes null after Dispose.
        /// </summary>
        public IConnectedDevice ConnectedDevice
        {
            get { return _ConnectedDevice; }
        }

        public event DelegateReadCortexUniqueIDsFinished EventReadCortexUniqueIDsFinished;

        protected void OnEventReadCortexUniqueIDsFinished(byte[] uid1, byte[] uid2)
        {
            DelegateReadCortexUniqueIDsFinished handler = EventReadCortexUniqueIDsFinished;
            if (handler != null)
                handler(uid1, uid2);
        }

        /// <summary>
        /// Every cancel carries at least one Error. eraseUserArea can report several in one array,
        /// and ReadCortexUniqueIDs can raise this event more than once in a single call.
        /// </summary>
        public event DelegateTransferCancelled EventTransferCancelled;

        protected void OnEventTransferCancelled(Error[] errors)
        {
            DelegateTransferCancelled handler = EventTransferCancelled;
            if (handler != null) handler(errors);
        }

        public event DelegateUploadFinished EventUploadFinished;

        protected void OnEventUploadFinished()
        {
            DelegateUploadFinished handler = EventUploadFinished;
            if (handler != null) handler();
        }

        public event DelegateEraseUserDataFinished EventEraseUserDataFinished;

        protected void OnEventEraseUserDataFinished()
        {
            DelegateEraseUserDataFinished handler = EventEraseUserDataFinished;
            if (handler != null) handler();
        }

        public event DelegateUsbProgressChanged EventUsbProgressChanged;
        #endregion

        /// <summary>
        /// messageIds can be null, because firmware progress callbacks pass no message.
        /// </summary>
        protected void OnEventUsbProgressChanged(int progressPercentage, string[] messageIds)
        {
            DelegateUsbProgressChanged handler = EventUsbProgressChanged;
            if (handler != null)
                handler(progressPercentage, messageIds);
        }

        private IConnectedDevice _ConnectedDevice;
        #region Error

        /// <summary>
        /// Shared error configuration: error texts from the embedded resource stream, and class id
        /// 156, which the tests expect as the ClassID of errors built here. The static errStream is
        /// initialized before any instance exists, so this instance initializer can use it despite
        /// its later position in the file.
        /// </summary>
        protected ErrorConfig _ErrorConfig = new ErrorConfig(errStream, "CallaTia", 156);

        #endregion

        #region UnitTest

        /// <summary>
        /// NUnit fixture nested inside the class, so it can call the private workers directly and
        /// synchronously without the Task wrappers.
        /// </summary>
        [TestFixture]
        private class UsbTransferTest
        {
            [Test]
            public void Test_UsbTransfer_Constructor()
            {
                // The null-device case must throw FE_ErrorException with class 156, method 1 and
                // error 1; the flag makes the test fail if nothing is thrown.
                var errorRecieved = false;

                //null device test
                try
                {
                    new UsbTransfer(null);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(156u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");

                    errorRecieved = true;
                }
                Assert.IsTrue(errorRecieved, "FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

                // A valid device must come back unchanged through the ConnectedDevice property.
                IConnectedDevice connectedDevice = new ConnectedDeviceStub();
                var usbTransfer = new UsbTransfer(connectedDevice);

                Assert.AreEqual(connectedDevice, usbTransfer.ConnectedDevice, "Der Übergabe-Parameter ist nicht über die entsprechende Property verfügbar");
            }

            [Test]
            public void Test_UsbTransfer_uploadModules()
            {
                // Each case below uses a fresh UsbTransfer, so handlers from earlier cases, with
                // their own expected ids, do not fire again.
                var connectedDevice = new ConnectedDeviceStub();
                var eventRaised = false;
                var usbTransfer = new UsbTransfer(connectedDevice);

                usbTransfer.EventTransferCancelled += errors =>
                    {
                        eventRaised = true;
                        Assert.AreEqual(156u, errors[0].ClassID, "Es wurde die falsche Class-Id gesetzt");
                        Assert.AreEqual(2u, errors[0].MethodID, "Es wurde die falsche Method-Id gesetzt");
                        Assert.AreEqual(1u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    };
                //Null-Pointer-Test
                usbTransfer.uploadModules(null);
                Assert.IsTrue(eventRaised, "Null-Pointer auf Übergabe-Parameter => Event mit Error werfen");

                eventRaised = false;
                usbTransfer = new UsbTransfer(connectedDevice);
                usbTransfer.EventTransferCancelled +=
                    errors =>
                        {
                            eventRaised = true;
                            Assert.AreEqual(156u, errors[0].ClassID, "Es wurde die falsche Class-Id gesetzt");
                            Assert.AreEqual(2u, errors[0].MethodID, "Es wurde die falsche Method-Id gesetzt");
                            Assert.AreEqual(2u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                        };
                // An anonymous object fails the UploadData cast and so must give error 2, not
                // error 1.
                usbTransfer.uploadModules(new { Value = "This is a anonymous class-type" });

                Assert.IsTrue(eventRaised, "Übergabe-Parameter nicht vom Typ-UploadData => Event mit Error werfen");

                var uploadData = new UsbTransferData.UploadData { Modules = null };
                eventRaised = false;

                usbTransfer = new UsbTransfer(connectedDevice);
                usbTransfer.EventTransferCancelled +=
                    errors =>
                        {
                            eventRaised = true;
                            Assert.AreEqual(156u, errors[0].ClassID, "Es wurde die falsche Class-Id gesetzt");
                            Assert.AreEqual(2u, errors[0].MethodID, "Es wurde die falsche Method-Id gesetzt");
                            Assert.AreEqual(3u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                        };
                usbTransfer.uploadModules(uploadData);
                Assert.IsTrue(eventRaised, "Übergabe-Parameter UploadData-Object > UploadData.Modules-Object = null => Event mit Error werfen");

                uploadData = new UsbTransferData.UploadData { Modules = new IModul[] { } };
                eventRaised = false;

                usbTransfer = new UsbTransfer(connectedDevice);
                usbTransfer.EventTransferCancelled +=
                    errors =>
                        {
                            eventRaised = true;
                            Assert.AreEqual(156u, errors[0].ClassID, "Es wurde die falsche Class-Id gesetzt");
                            Assert.AreEqual(2u, errors[0].MethodID, "Es wurde die falsche Method-Id gesetzt");
                            Assert.AreEqual(4u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                        };
                usbTransfer.uploadModules(uploadData);
                Assert.IsTrue(eventRaised, "Übergabe-Parameter UploadData-Object > UploadData.Modules.Length = 0 => Event mit Error werfen");
            }


            [Test]
            public void Test_UsbTransfer_eraseUserData()
            {
                // The stub's module pool holds a HistoryModul, which GetModule returns whenever
                // its ModulNumber matches the requested number.
                var connectedDevice = new ConnectedDeviceStub();
                var historyModule = new HistoryModul();
                connectedDevice.Test_GetModulePool.Add(historyModule);

                var cancelEventRaised = false;
                var eventFinishedRaised = false;

                //Test UploadFailed
                // => StartCortexCommunication > Error
                // => StopCortexCommunication wurde ausgeführt
                var usbTransfer = new UsbTransfer(connectedDevice);

                // Scenario one: opening CPU One fails. The history read stops at CPU One, the CPU
                // One erase phase records the error and CPU Two succeeds, so exactly one error
                // with ErrorID 1 is expected.
                connectedDevice._StartCommunicationErrorCPU1 =
                    new Error(new ErrorConfig(), 1);
                connectedDevice._StartCommunicationErrorCPU2 = null;
                connectedDevice._EraseErrorCPU = null;
                connectedDevice._StopCommunicationCalled = false;
                connectedDevice._StopStreamingCalled = false;

                usbTransfer.EventTransferCancelled += errors =>
                                                       {
                                                           cancelEventRaised = true;
                                                           Assert.AreEqual(1, errors.Length, "Falsche anzah an Fehlern");
                                                           Assert.AreEqual(1u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                                                       };

                usbTransfer.EventEraseUserDataFinished += () =>
                                                        {
                                                            eventFinishedRaised = true;
                                                        };
                
                // Called directly, so the whole erase runs synchronously and the flags can be
                // checked right after.
                usbTransfer.eraseUserArea(false);

                Assert.IsFalse(eventFinishedRaised, "Bei Fehler kein Finished Event");
                Assert.IsTrue(cancelEventRaised, "Gerät sollte fehler bei verbindung zu cpu 1 melden");
                Assert.IsTrue(connectedDevice._StopStreamingCalled, "Eventuell aktives Streaming nicht beendet worden");
                Assert.IsTrue(connectedDevice._StopCommunicationCalled, "Kommunikation nicht beendet worden");


                usbTransfer = new UsbTransfer(connectedDevice);

                cancelEventRaised = false;
                eventFinishedRaised = false;

                // Scenario two: both CPUs refuse communication, so two errors arrive, CPU One's
                // (3) before CPU Two's (4).
                connectedDevice._StartCommunicationErrorCPU1 =
                   new Error(new ErrorConfig(), 3);
                connectedDevice._StartCommunicationErrorCPU2 =
                   new Error(new ErrorConfig(), 4);
                connectedDevice._EraseErrorCPU = null;
                connectedDevice._StopCommunicationCalled = false;
                connectedDevice._StopStreamingCalled = false;

                usbTransfer.EventTransferCancelled += errors =>
                {
                    cancelEventRaised = true;
                    Assert.AreEqual(2, errors.Length, "Falsche anzah an Fehlern");
                    Assert.AreEqual(3u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    Assert.AreEqual(4u, errors[1].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                };
                usbTransfer.EventEraseUserDataFinished += () =>
                {
                    eventFinishedRaised = true;
                };

                usbTransfer.eraseUserArea(false);

                Assert.IsFalse(eventFinishedRaised, "Bei Fehler kein Finished Event");
                Assert.IsTrue(cancelEventRaised, "Gerät sollte fehler bei verbindung zu cpu 1 melden");
                Assert.IsTrue(connectedDevice._StopStreamingCalled, "Eventuell aktives Streaming nicht beendet worden");
                Assert.IsTrue(connectedDevice._StopCommunicationCalled, "Kommunikation nicht beendet worden");


                usbTransfer = new UsbTransfer(connectedDevice);

                cancelEventRaised = false;
                eventFinishedRaised = false;

                connectedDevice._StartCommunicationErrorCPU1 = null;
                connectedDevice._StartCommunicationErrorCPU2 = null;
                // The stub returns the same erase error for both CPUs, so two errors are expected,
                // the first with ErrorID 5.
                connectedDevice._EraseErrorCPU = new Error(new ErrorConfig(), 5);
                connectedDevice._StopCommunicationCalled = false;
                connectedDevice._StopStreamingCalled = false;

                usbTransfer.EventTransferCancelled += errors =>
                {
                    cancelEventRaised = true;
                    Assert.AreEqual(2, errors.Length, "Falsche anzah an Fehlern");
                    Assert.AreEqual(5u, errors[0].ErrorID, "Es wurde die falsche Error-Id gesetzt");
                };
                usbTransfer.EventEraseUserDataFinished += () =>
                {
                    eventFinishedRaised = true;
                };

                usbTransfer.eraseUserArea(false);

                Assert.IsFalse(eventFinishedRaised, "Bei Fehler kein Finished Event");
                Assert.IsTrue(cancelEventRaised, "Gerät sollte fehler bei verbindung zu cpu 1 melden");
                Assert.IsTrue(connectedDevice._StopStreamingCalled, "Eventuell aktives Streaming nicht beendet worden");
                Assert.IsTrue(connectedDevice._StopCommunicationCalled, "Kommunikation nicht beendet worden");



                // Test Erfolgreich:
                // =>  StartCortexCommunication kein Error
                // => EraseUserArea > kein Error
                // => WriteModule > kein Error
                // =>  UploadEnd > kein Error
                // => StopCortexCommunication

                usbTransfer = new UsbTransfer(connectedDevice);

                cancelEventRaised = false;
                eventFinishedRaised = false;

                // Success scenario: no configured errors, so the finished event must fire and the
                // history, UploadEnd and UnlockProject calls must all be recorded.
                connectedDevice._StartCommunicationErrorCPU1 = null;
                connectedDevice._StartCommunicationErrorCPU2 = null;
                connectedDevice._EraseErrorCPU = null;
                connectedDevice._StopCommunicationCalled = false;
                connectedDevice._StopStreamingCalled = false;

                usbTransfer.EventTransferCancelled += errors =>
                {
                    cancelEventRaised = true;
                };
                usbTransfer.EventEraseUserDataFinished += () =>
                {
                    eventFinishedRaised = true;
                };

                usbTransfer.eraseUserArea(false);

                Assert.IsTrue(eventFinishedRaised, "Finished Event, da löschen erfolgreich");
                Assert.IsFalse(cancelEventRaised, "Gerät sollte keine fehler melden");
                Assert.IsTrue(connectedDevice._StopStreamingCalled, "Eventuell aktives Streaming nicht beendet worden");
                Assert.IsTrue(connectedDevice._StopCommunicationCalled, "Kommunikation nicht beendet worden");

                Assert.Contains(historyModule, connectedDevice.Test_WriteModule_Module, "History nicht geschrieben");
                Assert.IsTrue(connectedDevice.Test_IsUpladEndCalled, "Kein Upload End aufgerufen");
                Assert.IsTrue(connectedDevice.Test_IsUnlockProjectCalled, "Kein Unlock der leeren Steuerung");
            }

            #region Helper_Class

            /// <summary>
            /// Overrides the device calls eraseUserArea uses and records which ones were made. The
            /// configured errors are returned from StartCortexCommunication and EraseUserArea.
            /// </summary>
            private class ConnectedDeviceStub : ConnectedDeviceStubTemplate
            {
                #region Test Variabeln
                    public bool Test_IsUnlockProjectCalled = false;
                    public bool Test_IsUpladEndCalled = false;
                    public List<IModul> Test_WriteModule_Module = new List<IModul>();
                    public List<IModul> Test_GetModulePool = new List<IModul>();
                #endregion

                #region Error
                    public Error _StartCommunicationErrorCPU1 = null;
                    public Error _StartCommunicationErrorCPU2 = null;
                    public Error _EraseErrorCPU = null;
                #endregion

                #region Test Call Functions
                    public bool _StopCommunicationCalled = false;
                    public bool _StopStreamingCalled = false;
                #endregion
                
                /// <summary>
                /// UnlockProject also calls StopCortexCommunication, so either call sets
                /// _StopCommunicationCalled.
                /// </summary>
                public override Error UnlockProject()
                {                    
                    StopCortexCommunication();
                    Test_IsUnlockProjectCalled = true;
                    return null;
                }

                public override Error UploadEnd()
                {
                    Test_IsUpladEndCalled = true;
                    return null;
                }

                public override Error WriteModule(IModul module, bool reWrite)
                {
                    Test_WriteModule_Module.Add(module);
                    return null;
                }

                /// <summary>
                /// Returns the first pool module whose number matches, or null, and always reports
                /// no error.
                /// </summary>
                public override Error GetModule(uint moduleNr, out IModul module)
                {
                    module = Test_GetModulePool.FirstOrDefault(m => m.ModulNumber == moduleNr);
                    if (module != null)
                    {
                        new Error(new ErrorConfig(), 1);
                    }


                    return null;
                }

                /// <summary>
                /// CPU One returns its configured error; every other CPU value returns CPU Two's.
                /// </summary>
                public override Error StartCortexCommunication(CPU cpu)
                {
                    if (cpu == CPU.One)
                    {
                        return _StartCommunicationErrorCPU1;
                    }

                    return _StartCommunicationErrorCPU2;
                }

                public override Error EraseUserArea()
                {
                    return _EraseErrorCPU;
                }

                /// <summary>
                /// Always reports success, so the stop-communication failure paths are not reached
                /// in these tests.
                /// </summary>
                public override bool StopCortexCommunication()
                {
                    _StopCommunicationCalled = true;
                    return true;
                }

                public override void StopStreaming()
                {
                    _StopStreamingCalled = true;
                }

                public override void Refresh()
                {
                    
                }
            }

            #endregion
        }

        #endregion
        
        /// <summary>
        /// Message ids sent with progress events to name the current phase and the CPU it applies
        /// to.
        /// </summary>
        private struct GlobalMessageIds
        {
            public const string EndUploadToCpu1 = "Cyvofen_Id_UsbTransfer_EndUploadToCpu1";

            public const string EndUploadToCpu2 = "Cyvofen_Id_UsbTransfer_EndUploadToCpu2";

            public const string EraseCompleteFlashOfCpu1 = "Cyvofen_Id_UsbTransfer_EraseCompleteFlashOfCpu1";

            public const string EraseCompleteFlashOfCpu2 = "Cyvofen_Id_UsbTransfer_EraseCompleteFlashOfCpu2";

            public const string EraseUserAreaOfCpu1 = "Cyvofen_Id_UsbTransfer_EraseUserAreaOfCpu1";

            public const string EraseUserAreaOfCpu2 = "Cyvofen_Id_UsbTransfer_EraseUserAreaOfCpu2";

            public const string ReadModuleFromCpu1 = "Cyvofen_Id_UsbTransfer_ReadModuleFromCpu1";

            public const string ReadModuleFromCpu2 = "Cyvofen_Id_UsbTransfer_ReadModuleFromCpu2";

            public const string StartDownloadFromCpu1 = "Cyvofen_Id_UsbTransfer_StartDownloadFromCpu1";

            public const string StartDownloadFromCpu2 = "Cyvofen_Id_UsbTransfer_StartDownloadFromCpu2";

            public const string StartUploadToCpu1 = "Cyvofen_Id_UsbTransfer_StartUploadToCpu1";

            public const string StartUploadToCpu2 = "Cyvofen_Id_UsbTransfer_StartUploadToCpu2";

            public const string WriteModuleToCpu1 = "Cyvofen_Id_UsbTransfer_WriteModuleToCpu1";

            public const string WriteModuleToCpu2 = "Cyvofen_Id_UsbTransfer_WriteModuleToCpu2";
           
        }

        /// <summary>
        /// Loaded once for the type from an embedded resource of this assembly;
        /// GetManifestResourceStream returns null when no resource has that name.
        /// </summary>
        private static readonly Stream errStream =
            System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Each list holds the modules read from one CPU; downloadUserModule passes at most one
        /// module per list.
        /// </summary>
        public delegate void DelegateDownloadFinished(List<IModul> moduleCPU1, List<IModul> moduleCPU2);

        public delegate void DelegateEraseUserDataFinished();

        public delegate void DelegateReadCortexUniqueIDsFinished(byte[] uid1, byte[] uid2);

        public delegate void DelegateReadModuleCrcFinished(UsbTransferData.ModuleCrcData data);

        public delegate void DelegateTransferCancelled(Error[] errors);

        public delegate void DelegateUploadFinished();

        /// <summary>
        /// messageIds can be null when the progress comes from a firmware write callback.
        /// </summary>
        public delegate void DelegateUsbProgressChanged(int progressPercentage, string[] messageIds);

    }
}
