/*
 * Loads every *.ffc file in one directory as a device (Load) or as a master device (LoadMaster),
 * opening each through FileContainer.Open. On a machine with more than one processor the files are
 * built in parallel and failures are collected; after all files have been tried, the first queued
 * failure is rethrown. Otherwise files are built one by one, and the first failure stops the loop.
 * Every failure leaves the method as an FE_ErrorException with error 1 and the directory path,
 * with any FE error from below kept as its inner error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Threading.Tasks;
using System.Collections.Concurrent;

using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
namespace Cyvofen.Fmsc.Devices
{
    public class DeviceLoader
    {
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Class ID 189. The errors below use method ID 1 in Load and method ID 2 in LoadMaster.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 189);
        /// <summary>
        /// Funktion zum Laden aller DeviceTemplates eines Verzeichnisses
        /// </summary>
        /// <returns>Liste von IBaseDevices</returns>
        public IBaseDevice[] Load(string path, string countryCode)
        {
            try
            {
                // Only the top directory is searched. A missing or invalid path throws here and is
                // wrapped as error 1 without an inner error, since that exception is not an FE
                // one.
                string[] fileNames = System.IO.Directory.GetFiles(path, "*.ffc");

                // Both branches either return every device or throw, so no partial list is
                // returned; they differ in result order and in how deeply errors are nested.
                if (Environment.ProcessorCount > 1)
                {
                    ConcurrentBag<IBaseDevice> deviceList = new ConcurrentBag<IBaseDevice>();
                    ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();

                    // The bag keeps no order, so the returned array does not follow the order of
                    // the file list.
                    Parallel.ForEach(fileNames, name =>
                              {
                                  try
                                  {
                                      deviceList.Add(new BaseDevice(FileContainer.Open(name), countryCode));
                                  }
                                  catch (Exception exc)
                                  {                                      
                                      exceptions.Enqueue(exc);
                                  }
                              });
                    #region Exception handling
                    // Only the first queued exception is examined and rethrown from here. The
                    // outer catch then wraps it as error 1, keeping any FE error as the inner
                    // error.
                    if (exceptions.IsEmpty == false)
                    {
                        Exception inException;
                        if (exceptions.TryDequeue(out inException))
                        {
                            if (inException is FE_ErrorException)
                                throw new FE_ErrorException(((FE_ErrorException)inException).error);
                            throw inException;
                        }
                    }
                    #endregion
                    // An empty directory gives an empty array.
                    return deviceList.ToArray();
                }
                else
                {
                    List<IBaseDevice> deviceList = new List<IBaseDevice>();
                    foreach (string file in fileNames)
                    {
                        try
                        {
                            deviceList.Add(new BaseDevice(FileContainer.Open(file), countryCode));
                        }
                        catch (Exception exc)
                        {
                            // The failing file name is added here as error 2, so the chain reads
                            // error 1 (path), then error 2 (file), then the device error. That is
                            // one level deeper than in the parallel branch.
                            Error error = new Error(_EC, 2, 1, file);
                            if (exc is FE_ErrorException)
                                error.Inner = ((FE_ErrorException)exc).error;
                            throw new FE_ErrorException(error);
                        }
                    }
                    return deviceList.ToArray();
                }
            }
            catch (Exception exc)
            {
                Error error = new Error(_EC, 1, 1, path);
                if (exc is FE_ErrorException)
                    error.Inner = ((FE_ErrorException)exc).error;
                throw new FE_ErrorException(error);
            }
        }
        /// <summary>
        /// Funktion zum Laden aller Master-DeviceTemplates eines Verzeichnisses
        /// </summary>
        /// <returns>Liste von IBaseDevices</returns>
        public iBaseDeviceMaster[] LoadMaster(string path, string countryCode)
        {
            try
            {
                string[] fileNames = System.IO.Directory.GetFiles(path, "*.ffc");
                // Sorting with the default string comparer fixes the order for the sequential
                // branch. The parallel branch still collects into an unordered bag, so its result
                // order can vary.
                List<string> fileNamesSorted = new List<string>();
                fileNamesSorted.AddRange(fileNames);
                fileNamesSorted.Sort();

                if (Environment.ProcessorCount > 1)
                {
                    ConcurrentBag<iBaseDeviceMaster> deviceList = new ConcurrentBag<iBaseDeviceMaster>();
                    ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();

                    Parallel.ForEach(fileNamesSorted, name =>
                    {
                        try
                        {
                            deviceList.Add(new BaseDeviceMaster(FileContainer.Open(name), countryCode));
                        }
                        catch (Exception exc)
                        {
                            exceptions.Enqueue(exc);
                        }
                    });
                    #region Exception handling
                    // Same handling as in Load: only the first queued exception is rethrown, and
                    // the outer catch wraps it.
                    if (exceptions.IsEmpty == false)
                    {
                        Exception inException;
                        if (exceptions.TryDequeue(out inException))
                        {
                            if (inException is FE_ErrorException)
                                throw new FE_ErrorException(((FE_ErrorException)inException).error);
                            throw inException;
                        }
                    }
                    #endregion
                    return deviceList.ToArray();
                }
                else
                {
                    List<iBaseDeviceMaster> deviceList = new List<iBaseDeviceMaster>();
                    foreach (string file in fileNamesSorted)
                    {
                        // There is no per-file wrapping here: a failure goes straight to the outer
                        // catch, so the file name does not appear in the error.
                        deviceList.Add(new BaseDeviceMaster(FileContainer.Open(file), countryCode));
                    }
                    return deviceList.ToArray();
                }
            }
            catch (Exception exc)
            {
                // Method ID 2 tells LoadMaster failures apart from Load failures.
                Error error = new Error(_EC, 1, 2, path);
                if (exc is FE_ErrorException)
                    error.Inner = ((FE_ErrorException)exc).error;
                throw new FE_ErrorException(error);
            }
        }
    }
}
