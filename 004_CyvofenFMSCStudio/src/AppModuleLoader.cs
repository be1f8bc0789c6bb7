/*
 * Loads every "*.ffc" file in a directory as a BaseAppModule for the given country code and
 * returns them as an array. Failures while listing the directory are turned into FE exceptions
 * that carry numbered errors from an error config read from an embedded resource stream. On a
 * machine with several processors the file list is cut into chunks that load in parallel, and
 * failures are queued until all chunks finish. On a single processor loading stops at the first
 * failing file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.BaseObjects;

namespace Cyvofen.FMSCStudio
{
	internal class AppModuleLoader
	{
		//***Beginn Error Management Block***
		[field: NonSerialized()]
		protected ErrorConfig _pEC =
			new ErrorConfig(errStream, "FMSCStudio", 54);

		/// <summary>
		/// Static, so it is set before the instance field _pEC is built from it.
		/// </summary>
		[field: NonSerialized()]
		static Stream errStream =
			Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml");
		//***End  Error Management Block***

		public IBaseAppModule[] Load(string directory, string countryCode)
		{
			string[] fileList;

			// Derived exceptions are caught before their bases: ArgumentNullException before
			// ArgumentException, and PathTooLong and DirectoryNotFound before IOException.
			// Otherwise the base catch would take them and give the wrong error number.
			try
			{
				fileList = Directory.GetFiles(directory, "*.ffc");
			}

#region Exception Handling
			catch (ArgumentNullException)
			{
				throw new FE_NullPointerException(
					new Error(_pEC, 1, 2));
			}
			catch (UnauthorizedAccessException e)
			{
				throw new FE_ErrorException(
					new Error(_pEC, 3, 2, e.Message));
			}
			catch (ArgumentException e)
			{
				throw new FE_ErrorException(
					new Error(_pEC, 4, 2, e.Message));
			}
			catch (PathTooLongException e)
			{
				throw new FE_ErrorException(
					new Error(_pEC, 5, 2, e.Message));
			}
			catch (DirectoryNotFoundException e)
			{
				throw new FE_ErrorException(
					new Error(_pEC, 6, 2, e.Message));
			}
			catch (IOException e)
			{
				throw new FE_ErrorException(
					new Error(_pEC, 2, 2, e.Message));
			}
#endregion
			// Workers can add here without locking, but the order of the array does not follow the
			// file order.
			var appModules = new ConcurrentBag<IBaseAppModule>();

			if (Environment.ProcessorCount > 1)
			{
				var splitJob = new List<List<string>>();
				var elem = new List<string>();

				int fileCount = fileList.Count();
				// With 10 files on 4 cores divCount is 2, giving five chunks of two. With fewer
				// files than cores divCount is 0, so the size test never matches and the
				// last-index test closes one chunk holding every file. With no files no chunk
				// forms and an empty array is returned.
				int divCount = fileCount / Environment.ProcessorCount;

				for (var i = 0; i < fileCount; ++i)
				{
					elem.Add(fileList[i]);

					if (elem.Count == divCount || i + 1 == fileCount)
					{
						splitJob.Add(elem);
						elem = new List<string>();
					}
				}

				// A failing file does not stop the others; its error is queued and loading goes
				// on.
				var exceptions = new ConcurrentQueue<Exception>();

				Parallel.ForEach(splitJob, (job) =>
				                           {
				                           	foreach (string file in job)
				                           	{
				                           		try
				                           		{
				                           			appModules.Add(
				                           				new BaseAppModule(FileContainer.Open(file), countryCode));
				                           		}
				                           		catch (Exception exc)
				                           		{
				                           			var fec = exc as FE_ErrorException;

				                           			// An FE error is kept as the inner error under
				                           			// number 8 with the file name; any other exception
				                           			// becomes number 7 with the file name and its
				                           			// message.
				                           			if (fec != null)
				                           			{
				                           				//append file to error
				                           				exceptions.Enqueue(
				                           					new FE_ErrorException(
				                           						new Error(_pEC, 8, 2, file, fec.error)));
				                           			}
				                           			else
				                           			{
				                           				//error in file
				                           				exceptions.Enqueue(
				                           					new FE_ErrorException(
				                           						new Error(_pEC, 7, 2, new List<string>() { file, exc.Message })));
				                           			}
				                           		}
				                           	}
				                           });

				Exception ex;

				if (!exceptions.IsEmpty)
				{
					// Only one queued error is rethrown and the rest are dropped; which one comes
					// first depends on thread timing.
					if (exceptions.TryDequeue(out ex))
					{
						var fec = ex as FE_ErrorException;

						if (fec != null)
							throw new FE_ErrorException(fec.error);
					}
				}

				return appModules.ToArray();
			}

			//single core

			foreach (string file in fileList)
			{
				// This path throws at the first failing file, so files after it are never opened.
				BaseAppModule element = null;

				try
				{
					element = new BaseAppModule(FileContainer.Open(file), countryCode);
				}
				catch (Exception e)
				{
					var fec = e as FE_ErrorException;

					if (fec != null)
						throw new FE_ErrorException(
							new Error(_pEC, 8, 2, file, fec.error));

					//error in file
					throw new FE_ErrorException(
						new Error(_pEC, 7, 2, new List<string>() { file, e.Message }));
				}
				appModules.Add(element);
			}

			return appModules.ToArray();
		}
	}
}
