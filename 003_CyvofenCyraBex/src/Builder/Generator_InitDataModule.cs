/*
 * Generates the verification init-data module. It visits the used device numbers in ascending
 * order, and for each device with that number it looks up a generator by device id and runs it
 * with the number's position as bus index. Clean results add their init-data blocks to the module
 * and their extra modules to additionalModules. A missing generator, reported errors or a thrown
 * exception become entries in buildErrors, and any error makes both returned values null. Generate
 * dispatches through a replaceable static delegate for tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.CyraBex.Builder.DeviceInitData;
using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
	/// <summary>
	/// Generiert InitData Modul und erweiterte zusätzliche Verification-Module (BitApplicationModule)
	/// </summary>
    /// 
    public class Generator_InitDataModule
    {
        #region Support testing
        /// <summary>
        /// Both results come back as out parameters, so a substitute implementation must assign
        /// buildErrors and additionalModules on every path.
        /// </summary>
        public delegate IModul Generate_InitDataModuleDelegate(IMainCore project , BuildJobProgressChanged sendJobProgress , out BuildErrorList buildErrors,out List<IModul> additionalModules);
        
        /// <summary>
        /// A static field shared by all callers; OverrideGenerateImplementation replaces it until
        /// the next override.
        /// </summary>
        static Generate_InitDataModuleDelegate _GenerateDelegate = processGenerate;
        
        /// <summary>
        /// ermöglicht die testbare Steuerung der GenerateImplementation
        /// </summary>
        /// <param name="generateDelegate">alternative GenerateImplementation</param>
        public static void OverrideGenerateImplementation(Generate_InitDataModuleDelegate generateDelegate)
        {
            _GenerateDelegate = generateDelegate;
        }
        #endregion
       
        #region Generate
        public static IModul Generate(IMainCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules)
        {
           // Forwards the out parameters unchanged, so callers get exactly what the active
           // implementation assigned.
           return _GenerateDelegate(project,sendJobProgress,out buildErrors,out additionalModules);
        }
        static IModul processGenerate(IMainCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules)
        {
            buildErrors = new BuildErrorList();
            VerificationInitDataModul initDataModul = new VerificationInitDataModul();
            additionalModules = new List<IModul>();

            List<iPassiveDevice> BusDevices = project.GetCore.PassiveDevice.All();
            // With no devices this float division gives infinity instead of throwing, and no
            // progress is sent because no device matches.
            float step = ((float)100) / BusDevices.Count;
            int counter = 0;
            // Busnummern aller verwendeten Binaerschnittstellen holen und sortieren
            int[] busnummern = project.GetCore.PassiveDevice.UsedDeviceNr;
            // After sorting, busindex is the rank of each number; for example, {5, 2, 9} gives
            // 2→0, 5→1, 9→2.
            System.Array.Sort(busnummern);
            // für jede Busnummer, für jedes Gerät in der Liste der Geräte
            // Generierung der zugehörigen InitData starten
            for (int busindex = 0; busindex < busnummern.Length; busindex++)
            {
                int busnummer = busnummern[busindex];
                // Every device is scanned for each bus number, so several devices sharing a number
                // all receive the same busindex.
                foreach (iPassiveDevice device in BusDevices)
                {
                    if (busnummer == device.DeviceNr)
                    {
                        //passenden Generator für das Gerät holen
                        IInitDataGenerator generator = InitDataGeneratorManager.GetGenerator(device.Id);

                        //  wenn ein Generator vorhanden ist
                        if (generator != null)
                        {
                            // initData der Liste anfügen
                            try{
                                // Any exception from the generator, including from reading its out
                                // results, falls into the catch and becomes a single BuildError
                                // for the device.
                                List<IInitDataBlock> initData = null;
                                List<IModul> inAdditionalModules;
                                BuildErrorList inBuildErrors;
                                // generieren und Ergebnisse zurückbekommen
                                generator.Generate(device, busindex, out inBuildErrors, out initData, out inAdditionalModules);
                                // Only a clean result is merged; a generator that reports errors
                                // contributes none of its init data or extra modules.
                                if (inBuildErrors.Count == 0)
                                {
                                    // generierten InitDataBlock an initDataModul anhängen
                                    initDataModul.Add(initData);
                                    // zusätzliche Module zusammenfassen und zurückgeben
                                    if ((inAdditionalModules != null) && (inAdditionalModules.Count > 0))
                                    {
                                        // Null or empty extra-module lists are skipped, so
                                        // additionalModules stays a non-null list during the loop.
                                        additionalModules.AddRange(inAdditionalModules);
                                    }
                                }
                                else
                                {
                                    // den Fehler kennzeichnen
                                    buildErrors.AddRange(inBuildErrors);
                                }
                            }
                            catch
                            {
                                // den Fehler kennzeichnen
                                buildErrors.Add(new BuildError(device.Id, "verification build", device.TableName, device.Index, project));
                            }
                        }
                        else
                        {
                            // A device with no registered generator gets the same error entry as
                            // one whose generator threw.
                            buildErrors.Add(new BuildError(device.Id, "verification build", device.TableName, device.Index, project));
                        }
                       
                        // Fortschritt mitteilen
                        counter++;
                        // counter counts matched devices only, so with 4 devices step is 25 and
                        // the third one reports 75.
                        if (sendJobProgress != null)
                            sendJobProgress(Convert.ToInt32(counter * step), "verification build " + busnummer);
                    }
                }
            }

            // A single error discards every result, including init data already collected from
            // devices that succeeded, while buildErrors is still returned.
            if (buildErrors.Count != 0)
            {
                initDataModul = null;
                additionalModules = null;
            }
         
            return initDataModul;
        }
        #endregion
    }
}
