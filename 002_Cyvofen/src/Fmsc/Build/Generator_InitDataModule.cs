/*
 * Produces the init-data module for a build by running the registered init-data generator of every
 * passive device, in ascending device-number order. Generate forwards to a replaceable static
 * delegate, which defaults to processGenerate. Before generating, processGenerate checks that
 * device number 0 is in use as the master and that the remaining devices fit within the provider's
 * MaxSlaveCount. Errors from these checks, from the generators, and from missing generators are
 * all collected into one list. Any error makes the whole result null, including the additional
 * modules. Nested NUnit tests drive processGenerate through stub project objects.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.Devices.InitData.Generators;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Fmsc.Projects.Interfaces;

namespace Cyvofen.Fmsc.Build
{
    public class Generator_InitDataModule
    {
        public delegate IModul Generate_InitDataModuleDelegate(IProjectCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules);
        /// <summary>
        /// This static field is shared by all callers; OverrideGenerateImplementation swaps it for
        /// every later Generate call.
        /// </summary>
        private static Generate_InitDataModuleDelegate _GenerateDelegate = new Generate_InitDataModuleDelegate(processGenerate);
        public static void OverrideGenerateImplementation(Generate_InitDataModuleDelegate generateDelegate) { _GenerateDelegate = generateDelegate; }
        public static IModul Generate(IProjectCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules)
        {
            return _GenerateDelegate(project, sendJobProgress, out buildErrors, out additionalModules);
        }

        /// <summary>
        /// Simulator projects pass without any check. Otherwise a device passes only when a
        /// generator exists for its Id and that generator reports its init data as valid.
        /// </summary>
        public static bool IsDeviceRequirementsComplete(iPassiveDevice passiveDevice)
        {
            if (passiveDevice.Project is ISimulatorProject) return true;

            IInitDataGenerator generator = InitDataGeneratorManager.GetGenerator(passiveDevice.Id);
            return generator != null && generator.IsInitDataValid(passiveDevice);

        }

        /// <summary>
        /// Returns an empty array instead of null when no generator is registered for the device
        /// Id.
        /// </summary>
        public static iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev)
        {
            IInitDataGenerator generator = InitDataGeneratorManager.GetGenerator(pDev.Id);
            if (generator != null) return generator.GetInitDataOfDevice(pDev);
            else return new iDataItem[0];
        }


        /// <summary>
        /// buildErrors is always returned non-null. The module and additionalModules are returned
        /// only when the build produced no errors at all.
        /// </summary>
        private static IModul processGenerate(IProjectCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules)
        {
            buildErrors = new BuildErrorList();
            InitDataModul InitDataModul = new InitDataModul();
            IInitDataGenerator InitDataGenerator;
            additionalModules = new List<IModul>();

            List<iPassiveDevice> allDevice;

            allDevice = project.GetCore.PassiveDevice.All();


            // Float division means an empty device list gives Infinity rather than an exception;
            // progress is only read after a device matches, which an empty list never allows.
            float progress = 100F / allDevice.Count;
            int device = 0;

            int[] DeviceNr = project.GetCore.PassiveDevice.UsedDeviceNr;
            // Sorting puts device number 0, the master, first, so the index below reflects
            // ascending device-number order.
            System.Array.Sort(DeviceNr);

            // With device 0 present, every other number is a slave; for example, {0, 4, 6} gives
            // 2.
            int nrOfMaster = DeviceNr.Length - 1;

            // Without device 0, every used number counts as a slave, hence the increment. For
            // example, {1} goes from 0 to 1.
            if (DeviceNr.Length == 0 || DeviceNr[0] != 0)
            {
                buildErrors.Add(new BuildError("", "Cyvofen_Id_BuildError_InitDataGenerator_NoMasterFound", "", -1, project));
                nrOfMaster++;
            }

            // Sorted numbers {0, 4, 6} give 2 slaves, so a MaxSlaveCount of 1 raises this error
            // and a MaxSlaveCount of 2 does not.
            if (project.BaseObjectProvider.MaxSlaveCount < nrOfMaster)
            {
                buildErrors.Add(new BuildError("", "Cyvofen_Id_BuildError_InitDataGenerator_MasterMaxSlavesExceeded", "", -1, project));
            }

            // The index handed to each generator is the position in the sorted array, not the
            // device number. With {0, 4, 6}, device 4 receives index 1.
            for (int index = 0; index < DeviceNr.Length; index++)
            {
                int item = DeviceNr[index];
                // Every device whose DeviceNr matches the current number is processed, so the
                // number of matches decides how many generator calls occur.
                foreach (iPassiveDevice pDev in allDevice)
                {
                    if (item == pDev.DeviceNr)
                    {
                        InitDataGenerator = InitDataGeneratorManager.GetGenerator(pDev.Id);

                        if (InitDataGenerator != null)
                        {
                            try
                            {
                                List<IInitDataBlock> InitData = null;
                                List<IModul> innerAdditionalModules = null;
                                BuildErrorList innerBuildErrors;

                                InitDataGenerator.Generate(pDev, index, out innerBuildErrors, out InitData, out innerAdditionalModules);
                                // A device's data and extra modules are kept only if its own
                                // generator reported no errors; otherwise only those errors are
                                // passed on.
                                if (innerBuildErrors.Count == 0)
                                {
                                    InitDataModul.Add(InitData);
                                    if (innerAdditionalModules != null && innerAdditionalModules.Count > 0)
                                        additionalModules.AddRange(innerAdditionalModules);
                                }
                                else
                                {
                                    buildErrors.AddRange(innerBuildErrors);
                                }

                            }
                            catch
                            {
                                // Any exception from the generator is turned into a NoDataFound
                                // error for that device rather than aborting the whole build.
                                buildErrors.Add(new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_NoDataFound", pDev.TableName, pDev.Index, project));
                            }
                        }
                        else
                        {
                            // A device with no registered generator is reported but still counted
                            // for progress.
                            buildErrors.Add(new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_NotFound", pDev.TableName, pDev.Index, project));
                        }
                        device++;
                        // Convert.ToInt32 rounds the product. With three devices the step is
                        // 33.33, giving 33, 67 and 100.
                        if (sendJobProgress != null) sendJobProgress(Convert.ToInt32(device * progress), "Cyvofen_Id_BuildError_InitDataGenerator_DeviceFinished " + item);

                    }
                }
            }

            // The result is all or nothing: a single error from any check or device discards the
            // module and the additional modules.
            if (buildErrors.Count != 0)
            {
                InitDataModul = null;
                additionalModules = null;
            }

            return InitDataModul;
        }

        /// <summary>
        /// The stub classes let processGenerate run against an in-memory device list and a settable
        /// MaxSlaveCount.
        /// </summary>
        [NUnit.Framework.TestFixture]
        class Test_Generator_InitDataModule
        {
            /// <summary>
            /// Was passiert bei der Generierung, wenn kein Master genutzt wird
            /// </summary>
            [NUnit.Framework.Test]
            public void processGenerate_NoMaster_Test()
            {


                BuildErrorList buildErrors = null;

                projectGetPassiveDeviceStub projectGetPassiveDevices = new projectGetPassiveDeviceStub();
                projectGetCoreStub projectGetCore = new projectGetCoreStub();
                projectCoreStub projectCore = new projectCoreStub();
                basObjectProvider projectBaseObjectProvider = new basObjectProvider();

                projectBaseObjectProvider.Test_MaxSlaveCount = 12;
                projectCore.Test_BaseObjectProvider = projectBaseObjectProvider;
                projectCore._GetCore = projectGetCore;
                projectGetCore._PassiveDeviceGet = projectGetPassiveDevices;
                projectGetPassiveDevices._AllDevices = new List<iPassiveDevice>();
                List<IModul> additionalModules;

                // An empty device list has no device 0, so exactly one NoMasterFound error is
                // expected, with empty Id and table name and an object index of -1.
                NUnit.Framework.Assert.IsNull(Generator_InitDataModule.Generate(projectCore, null, out buildErrors, out additionalModules), "No InitDataModul expected");
                NUnit.Framework.Assert.IsNotNull(buildErrors, "ErrorList is Null, at least one error expected");
                NUnit.Framework.Assert.IsNull(additionalModules);

                List<IBuildError> fErr = buildErrors.FindAll(err => err.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_NoMasterFound");
                NUnit.Framework.Assert.AreEqual(1, fErr.Count, "Error only once expected");

                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].Id, "wrong value in Id");
                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].ObjectTableName, "wrong value in Tablename");
                NUnit.Framework.Assert.AreEqual(-1, fErr[0].ObjectIndex, "wrong value in ObjectIndex");


                // Fehler, wenn nur ein Slave vorhanden
                pDevStub masterDevice = new pDevStub() { DeviceNr = 1, Id = "Cyvofen_Id_Dev_0" };
                // A single device numbered 1 is a slave only, so the master error must still
                // appear once.
                projectGetPassiveDevices._AllDevices.Add(masterDevice);

                NUnit.Framework.Assert.IsNull(Generator_InitDataModule.Generate(projectCore, null, out buildErrors, out additionalModules), "No InitDataModul expected");
                NUnit.Framework.Assert.IsNotNull(buildErrors, "ErrorList is Null, at least one error expected");
                NUnit.Framework.Assert.IsNull(additionalModules);

                fErr = buildErrors.FindAll(err => err.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_NoMasterFound");
                NUnit.Framework.Assert.AreEqual(1, fErr.Count, "Error only once expected");

                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].Id, "wrong value in Id");
                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].ObjectTableName, "wrong value in Tablename");
                NUnit.Framework.Assert.AreEqual(-1, fErr[0].ObjectIndex, "wrong value in ObjectIndex");

                // kein Fehler, wenn ein Master vorhanden
                masterDevice = new pDevStub() { DeviceNr = 0, Id = "Cyvofen_Id_Dev_0" };
                // Once device 0 is added, the master error must disappear; other errors, such as a
                // missing generator, may still exist and keep additionalModules null.
                projectGetPassiveDevices._AllDevices.Add(masterDevice);

                Generator_InitDataModule.Generate(projectCore, null, out buildErrors, out additionalModules);
                if (buildErrors != null)
                {
                    NUnit.Framework.Assert.IsNull(additionalModules);
                    fErr = buildErrors.FindAll(err => err.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_NoMasterFound");
                    NUnit.Framework.Assert.AreEqual(0, fErr.Count, "Error not expected");
                }

            }



            /// <summary>
            /// Was passiert bei der Generierung, wenn die maximale Anzahl an Slaves überschritten wird
            /// </summary>
            [NUnit.Framework.Test]
            public void processGenerate_MasterMaxSlavesExceeded_Test()
            {


                BuildErrorList buildErrors = null;

                projectGetPassiveDeviceStub projectGetPassiveDevices = new projectGetPassiveDeviceStub();
                projectGetCoreStub projectGetCore = new projectGetCoreStub();
                projectCoreStub projectCore = new projectCoreStub();
                basObjectProvider projectBaseObjectProvider = new basObjectProvider();

                // Devices 0, 4 and 6 mean two slaves against a limit of one, so exactly one
                // MaxSlaveCount error is expected.
                projectBaseObjectProvider.Test_MaxSlaveCount = 1;
                projectCore.Test_BaseObjectProvider = projectBaseObjectProvider;
                projectCore._GetCore = projectGetCore;
                projectGetCore._PassiveDeviceGet = projectGetPassiveDevices;
                projectGetPassiveDevices._AllDevices = new List<iPassiveDevice>();
                List<IModul> additionalModules;

                pDevStub masterDevice = new pDevStub() { DeviceNr = 0, Id = "Cyvofen_Id_Dev_0" };
                projectGetPassiveDevices._AllDevices.Add(masterDevice);

                masterDevice = new pDevStub() { DeviceNr = 4, Id = "Cyvofen_Id_Dev_0" };
                projectGetPassiveDevices._AllDevices.Add(masterDevice);

                masterDevice = new pDevStub() { DeviceNr = 6, Id = "Cyvofen_Id_Dev_0" };
                projectGetPassiveDevices._AllDevices.Add(masterDevice);

                NUnit.Framework.Assert.IsNull(Generator_InitDataModule.Generate(projectCore, null, out buildErrors, out additionalModules), "No InitDataModul expected");
                NUnit.Framework.Assert.IsNotNull(buildErrors, "ErrorList is Null, at least one error expected");
                NUnit.Framework.Assert.IsNull(additionalModules);

                List<IBuildError> fErr = buildErrors.FindAll(err => err.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_MasterMaxSlavesExceeded");
                NUnit.Framework.Assert.AreEqual(1, fErr.Count, "Error only once expected");

                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].Id, "wrong value in Id");
                NUnit.Framework.Assert.AreEqual(string.Empty, fErr[0].ObjectTableName, "wrong value in Tablename");
                NUnit.Framework.Assert.AreEqual(-1, fErr[0].ObjectIndex, "wrong value in ObjectIndex");


                // kein Fehler, wenn die maximale Anzahl an Slaves ausreicht
                projectBaseObjectProvider.Test_MaxSlaveCount = 2;

                // With a limit of two the slave check passes.
                Generator_InitDataModule.Generate(projectCore, null, out buildErrors, out additionalModules);

                // additionalModules is still expected to be null, so this case relies on other
                // errors remaining in buildErrors.
                NUnit.Framework.Assert.IsNull(additionalModules);
                fErr = buildErrors.FindAll(err => err.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_MasterMaxSlavesExceeded");
                NUnit.Framework.Assert.AreEqual(0, fErr.Count, "Error not expected");
            }

            class pDevStub : PassiveDeviceStubTemplate
            {
            }

            class projectGetPassiveDeviceStub : iProjectGetPassiveDevice
            {
                public List<iPassiveDevice> _AllDevices = new List<iPassiveDevice>();
                public int Count { get { throw new NotImplementedException(); } }
                /// <summary>
                /// UsedDeviceNr is derived from _AllDevices on each read, so the device numbers
                /// always match the stubbed device list.
                /// </summary>
                public int[] UsedDeviceNr { get { return _AllDevices.Select(device => device.DeviceNr).ToArray(); } }
                public List<iPassiveDevice> All() { return _AllDevices; }

                public iPassiveDevice ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iPassiveDevice> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }
            }


            class projectGetCoreStub : ProjectGetCoreStubTemplate
            {
                public iProjectGetPassiveDevice _PassiveDeviceGet;
                public override iProjectGetPassiveDevice PassiveDevice
                {
                    get { return _PassiveDeviceGet; }
                    set { throw new NotImplementedException(); }
                }
            }

            class projectCoreStub : ProjectCoreStubTemplate
            {
                public IProjectGetCore _GetCore;
                public override IProjectGetCore GetCore
                {
                    get { return _GetCore; }
                }

                /// <summary>
                /// The getter returns Test_BaseObjectProvider while the setter writes to the base
                /// class, so the tests must assign Test_BaseObjectProvider directly.
                /// </summary>
                public override iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        return this.Test_BaseObjectProvider;
                    }
                    set
                    {
                        base.BaseObjectProvider = value;
                    }
                }

                public iBaseObjectProvider Test_BaseObjectProvider;
            }

            class basObjectProvider : BaseObjectProviderStubTemplateEmpty
            {
                public byte Test_MaxSlaveCount;
                /// <summary>
                /// MaxSlaveCount is a byte, so the slave limit a test can set ranges from 0 to 255.
                /// </summary>
                public override byte MaxSlaveCount { get { return this.Test_MaxSlaveCount; } }
            }

        }
    }
}
