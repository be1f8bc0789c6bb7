/*
 * NUnit tests for the build and check flow of ProjectFolder, covering Build, CheckProject,
 * CheckAppModules and New. Each test builds its own testProjectFolder from fixture fields shared
 * across the partial Test_ProjectFolder class. The Test_ fields on that subclass supply canned
 * module and error lists in place of real module generation, and they record which project each
 * generate step received. A typical test sets those fields, subscribes to EventBuildIsExecutable,
 * calls one public method, and then checks the recorded arguments, the stored _buildMain and
 * _buildVerification objects, and the bool the event carried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules.ProjectData;
using WinForms = System.Windows.Forms;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Core.Binary;
using Cyvofen.Fmsc.BaseObjects;
using NUnit.Framework;
using FakeItEasy;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    /// <summary>
    /// Klasse die den BuildProzess behandelt.
    /// Hier wird mittels BaseObjectProvidern und der SFF Datei ein entsprechendes Projektmodul aufgebaut. Dies wird in ein BinaryData Objekt gespeichert.
    /// Anschließend erfolgt noch die Verifikation, wofür ein weiteres Projektmodul benötigt wird.
    /// Auch noch integriert hier die Klasse die Simulatorprojekte.
    /// </summary>
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        #region TEST Member
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// The main generation returns one error. Build must keep that error in _buildMain and
            /// must not start verification generation. It must still leave both build objects with
            /// their data modules, and it must raise EventBuildIsExecutable with false.
            /// </summary>
            [Test]
            public void Test_Build_ErrorInMainBuild()
            {
                // A new folder per test keeps the Test_ overrides and build objects set here from
                // reaching other tests.
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // This list and the error list below are what the overridden main generation hands
                // back instead of building modules from the project.
                List<IModul> modList = new List<IModul>() { new ModulStub() };
                _testPrjFolder.Test_generate_MainModule_ModuleList = modList;
                // A BuildError with empty texts is enough here because the test only checks that
                // the list is non-empty and that its entries reach _buildMain.
                BuildErrorList errList = new BuildErrorList() { new BuildError("", "", "", 1, _ProjectStub) };
                _testPrjFolder.Test_generate_MainModule_ErrorList = errList;
                bool eventRaised = false;
                // eventResult starts as true so that the final Assert.IsFalse shows the event
                // really passed false rather than leaving the initial value.
                bool eventResult = true;
                _testPrjFolder.EventBuildIsExecutable += (param) =>
                {
                    eventRaised = true;
                    eventResult = param;
                };

                // Test_generate_MainModule_Project is later compared with this instance, so the
                // project must be set before Build runs.
                _testPrjFolder._project = _ProjectStub;
                _testPrjFolder.Build();
                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_generate_MainModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                //build main fehler übernehmen
                foreach (IBuildError err in errList)
                    Assert.Contains(err, _testPrjFolder._buildMain.BuildErrors, "BuildFehler soll nicht in BuildMain gespeichert werden");
                foreach (IModul mod in modList)
                    Assert.AreNotSame(mod, _testPrjFolder._buildMain.GetModules(), "BuildModule soll nicht in BuildMain gespeichert werden");

                //dieser Task wurde nie ausgeführt worden
                Assert.AreEqual(null, _testPrjFolder.Test_generate_VerificationModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                // On a main-build error the build objects are still stored and filled with their
                // project data modules, so callers can inspect the errors through _buildMain.
                Assert.NotNull(_testPrjFolder._buildMain, "BuildMain soll in der ProjectFolder gespeichert sein");
                Assert.NotNull(_testPrjFolder._buildVerification, "BuildVerification soll in der ProjectFolder gespeichert werden");
                Assert.NotNull(_testPrjFolder._buildVerification.Modul_VerificationProjectDataModul, "ProjectDataModul des Verifikationsprojekt soll erzeugt werden");
                Assert.NotNull(_testPrjFolder._buildMain.Modul_ProjectData, "ProjectDataModul des Hauptprojekt soll erzeugt werden");
                // The name module is found by its runtime type among the modules, not by position
                // or module number.
                Assert.NotNull(_testPrjFolder._buildMain.GetModules().FirstOrDefault(mod => mod is ProjectNameModule), "ProjectNameModul des Hauptprojekt soll erzeugt werden");
                // The password module is taken as the same object the folder exposes, not a copy
                // built during Build.
                Assert.AreEqual(_testPrjFolder.PasswortSchutzModule, _testPrjFolder._buildMain.Modul_PasswortSchutz, "Passwort Modul aus der ProjectFolder den BuildMain soll hinzufügt werden");
                Assert.IsTrue(eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsFalse(eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");
            }

            /// <summary>
            /// The main generation succeeds and the verification generation returns an error. Build
            /// must then throw FE_ErrorException and store neither build object, unlike the
            /// main-error case above.
            /// </summary>
            [Test]
            public void Test_Build_ErrorInVerificationBuild()
            {
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // With these overrides set, the data set module and name module come from the
                // stubs numbered 115 and 107 instead of being produced from the project.
                _testPrjFolder.Test_getDataSetModuleMainPrj_Override = true;
                _testPrjFolder.Test_getNameModule_Override = true;
                _testPrjFolder.Test_getDataSetModuleMainPrj_RetVal = new ModulStub() { ModulNumber = 115 };
                _testPrjFolder.Test_getNameModule_RetVal = new ModulStub() { ModulNumber = 107 };
                List<IModul> modList = new List<IModul>() { new ModulStub() };
                _testPrjFolder.Test_generate_MainModule_ModuleList = modList;
                // An empty main error list lets Build go on to the verification step, where the
                // injected error is placed.
                _testPrjFolder.Test_generate_MainModule_ErrorList = new BuildErrorList();
                _testPrjFolder.Test_generate_VerificationModule_ModuleList = new List<IModul>() { new ModulStub() };
                BuildErrorList errList = new BuildErrorList() { new BuildError("", "", "", 1, _ProjectStub) };
                _testPrjFolder.Test_generate_VerificationModule_ErrorList = errList;

                // catch (Exception) also catches the AssertionException that NUnit's Assert.Fail
                // throws. In that case the as-cast gives null, and ErrorTestFramework.TestError
                // receives that null.
                try
                {
                    _testPrjFolder.Build();
                    Assert.Fail("FE_ErrorException erwartet: Verifikations Build Fehler");
                }
                catch (Exception ex)
                {
                    FE_ErrorException exc = ex as FE_ErrorException;
                    // The exception must carry exactly this Error triple; the test compares it and
                    // does not interpret it.
                    ErrorTestFramework.TestError(exc, new Error(1, 4, 216));
                }

                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_generate_MainModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                // Verification generation is fed the main project's VerificationProject, not the
                // main project itself.
                Assert.AreEqual(_testPrjFolder._project.VerificationProject, _testPrjFolder.Test_generate_VerificationModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                // After a verification failure both builds are discarded, so neither field keeps a
                // partly built result.
                Assert.IsNull(_testPrjFolder._buildMain, "BuildMain soll nicht in der ProjectFolder gespeichert sein");
                Assert.IsNull(_testPrjFolder._buildVerification, "BuildVerification soll nicht in der ProjectFolder gespeichert werden");
            }

            /// <summary>
            /// This is the success path: main and verification generation both return modules and
            /// no errors, and the event is raised with true.
            /// </summary>
            [Test]
            public void Test_Build_OK()
            {
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // getProgramVersion is replaced by a fixed Version, so the build sees the same
                // version on every run.
                _testPrjFolder.Test_getProgramVersion_override = true;
                _testPrjFolder.Test_getProgramVersion_result = new Version(18, 25, 213, 456545);

                List<IModul> modList = new List<IModul>() { new ModulStub() { ModulNumber = 1 }, new ModulStub() { ModulNumber = 2 } };
                //das ist das von Verification gesetzte Modul
                IModul baseAppMod = null;
                // A real Modul is built rather than a stub. The payload bytes get module number
                // 103 and then a CRC appended before being converted into the module's byte form.
                BinaryData datTmp = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
                datTmp.AddModuleNr(103);
                datTmp.AddCRC();
                baseAppMod = new Modul(datTmp.ToByteArray());
                // ModulNumber is also set directly on the object, so lookups by number see 103
                // whatever the constructor read from the bytes.
                baseAppMod.ModulNumber = 103;
                modList.Add(baseAppMod);
                _testPrjFolder.Test_generate_MainModule_ModuleList = modList;
                _testPrjFolder.Test_generate_MainModule_ErrorList = new BuildErrorList();
                // The verification modules use numbers 3 and 4, distinct from the main modules 1,
                // 2 and 103, so a module landing in the wrong build would fail the Contains
                // checks.
                List<IModul> modListVeri = new List<IModul>() { new ModulStub() { ModulNumber = 3 }, new ModulStub() { ModulNumber = 4 } };
                _testPrjFolder.Test_generate_VerificationModule_ModuleList = modListVeri;
                _testPrjFolder.Test_generate_VerificationModule_ErrorList = new BuildErrorList();
                _testPrjFolder._project = _ProjectStub;
                bool eventRaised = false;
                // eventResult starts as false so that Assert.IsTrue shows the event passed true.
                bool eventResult = false;
                _testPrjFolder.EventBuildIsExecutable += (param) =>
                {
                    eventRaised = true;
                    eventResult = param;
                };

                _testPrjFolder.Build();
                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_generate_MainModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                // Every generated main module, including the hand-built 103 module, must be among
                // _buildMain's modules.
                foreach (IModul mod in modList)
                    Assert.Contains(mod, _testPrjFolder._buildMain.GetModules(), "Erzeugte Module soll dem Build hinzugefügt werden");
                foreach (IModul mod in _testPrjFolder._buildMain.GetModules())
                    Assert.AreEqual(_testPrjFolder._project.VerificationProject, _testPrjFolder.Test_generate_VerificationModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                foreach (IModul mod in modListVeri)
                    Assert.Contains(mod, _testPrjFolder._buildVerification.GetModules(), "Erzeugte Module soll dem Build hinzugefügt werden");
                // A clean build leaves BuildErrors as null, not as an empty list.
                Assert.IsNull(_testPrjFolder._buildMain.BuildErrors, "Buildfehler soll nicht auftretten");
                Assert.NotNull(_testPrjFolder._buildMain, "BuildMain soll in der ProjectFolder gespeichert sein");
                Assert.NotNull(_testPrjFolder._buildVerification, "BuildVerification soll in der ProjectFolder gespeichert werden");
                Assert.NotNull(_testPrjFolder._buildVerification.Modul_VerificationProjectDataModul, "ProjectDataModul des Verifikationsprojekt soll erzeugt werden");
                Assert.NotNull(_testPrjFolder._buildMain.Modul_ProjectData, "ProjectDataModul des Hauptprojekt soll erzeugt werden");
                Assert.NotNull(_testPrjFolder._buildMain.GetModules().FirstOrDefault(mod => mod is ProjectNameModule), "ProjectNameModul des Hauptprojekt soll erzeugt werden");
                Assert.AreEqual(_testPrjFolder.PasswortSchutzModule, _testPrjFolder._buildMain.Modul_PasswortSchutz, "Passwort Modul aus der ProjectFolder den BuildMain soll hinzufügt werden");
                Assert.IsTrue(eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsTrue(eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");

            }

            /// <summary>
            /// CheckProject runs only the main generation, with no verification lists configured,
            /// and reports the outcome through EventBuildIsExecutable. An error-free result must
            /// give true.
            /// </summary>
            [Test]
            public void Test_CheckProject_OK()
            {
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                List<IModul> modList = new List<IModul>() { new ModulStub() { ModulNumber = 1 }, new ModulStub() { ModulNumber = 2 } };
                //das ist das von Verification gesetzte Modul
                IModul baseAppMod = null;
                BinaryData datTmp = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
                datTmp.AddModuleNr(103);
                datTmp.AddCRC();
                baseAppMod = new Modul(datTmp.ToByteArray());
                baseAppMod.ModulNumber = 103;
                modList.Add(baseAppMod);
                _testPrjFolder.Test_generate_MainModule_ModuleList = modList;
                _testPrjFolder.Test_generate_MainModule_ErrorList = new BuildErrorList();
                _testPrjFolder._project = _ProjectStub;
                bool eventRaised = false;
                bool eventResult = false;
                _testPrjFolder.EventBuildIsExecutable += (param) =>
                {
                    eventRaised = true;
                    eventResult = param;
                };

                // CheckProject is called in place of Build.
                _testPrjFolder.CheckProject();
                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_generate_MainModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                Assert.IsTrue(eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsTrue(eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");
            }

            /// <summary>
            /// The setup matches Test_CheckProject_OK except for the single main error, and that
            /// alone must turn the event argument to false.
            /// </summary>
            [Test]
            public void Test_CheckProject_Fail()
            {

                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                List<IModul> modList = new List<IModul>() { new ModulStub() { ModulNumber = 1 }, new ModulStub() { ModulNumber = 2 } };
                //das ist das von Verification gesetzte Modul
                IModul baseAppMod = null;
                BinaryData datTmp = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
                datTmp.AddModuleNr(103);
                datTmp.AddCRC();
                baseAppMod = new Modul(datTmp.ToByteArray());
                baseAppMod.ModulNumber = 103;
                modList.Add(baseAppMod);
                _testPrjFolder.Test_generate_MainModule_ModuleList = modList;
                _testPrjFolder.Test_generate_MainModule_ErrorList = new BuildErrorList() { new BuildError("", "", "", 1, _ProjectStub) };
                _testPrjFolder._project = _ProjectStub;
                bool eventRaised = false;
                bool eventResult = false;
                _testPrjFolder.EventBuildIsExecutable += (param) =>
                {
                    eventRaised = true;
                    eventResult = param;
                };

                // The same call as in the OK case, so the differing event value comes only from
                // the error list.
                _testPrjFolder.CheckProject();
                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_generate_MainModule_Project, "Die Methode generateMainModule wurde nicht aufgerufen");
                Assert.IsTrue(eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsFalse(eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");
            }

            /// <summary>
            /// CheckAppModules is tested against three active ports that resolve through matching
            /// Id strings to base apps in _BopMain. The test runs two checks with different
            /// availability states and compares the error count and the upload permission of both
            /// builds.
            /// </summary>
            [Test]
            public void Test_CheckAppModules_Fail()
            {
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                _testPrjFolder._project = _ProjectStub;
                // The active ports' Test_Id values match the BasePortStub ids below, and that
                // match links each port to a base app.
                _ProjectStub.Test_Get.Test_GetActivePortStub.Test_OfAppModulesAndCombinations_Return.Add(new ActivePortStub() { Test_Id = "Cyvofen_Test1-Port", Index = 11 });
                _ProjectStub.Test_Get.Test_GetActivePortStub.Test_OfAppModulesAndCombinations_Return.Add(new ActivePortStub() { Test_Id = "Cyvofen_Test2-Port", Index = 12 });
                _ProjectStub.Test_Get.Test_GetActivePortStub.Test_OfAppModulesAndCombinations_Return.Add(new ActivePortStub() { Test_Id = "Cyvofen_Test3-Port", Index = 13 });
                // Test_All gets the same three ports, so the port lookup for all ports and the
                // lookup for app modules and combinations on the stub see the same set.
                _ProjectStub.Test_Get.Test_GetActivePortStub.Test_All.AddRange(_ProjectStub.Test_Get.Test_GetActivePortStub.Test_OfAppModulesAndCombinations_Return);
                // The passive app Ids equal the base app Test_Ids, giving a second link between
                // project entries and base objects.
                _ProjectStub.Test_Get.Test_PassiveAppModul._PassiveAppModules.Add(new PassiveAppStub() { Id = "Cyvofen_Test1" });
                _ProjectStub.Test_Get.Test_PassiveAppModul._PassiveAppModules.Add(new PassiveAppStub() { Id = "Cyvofen_Test2" });
                _ProjectStub.Test_Get.Test_PassiveAppModul._PassiveAppModules.Add(new PassiveAppStub() { Id = "Cyvofen_Test3" });
                // The project points at _BopMain, the provider the base apps are added to, so
                // CheckAppModules can reach them through the project.
                _ProjectStub.BaseObjectProvider = _BopMain;
                BaseAppStub bapp1 = new BaseAppStub() { Test_ModuleNumber = 500, Test_Id = "Cyvofen_Test1", Test_GenerateModul_Return = new ModulStub() { ModulNumber = 500 }, Test_Availability = eBaseAvailability.Outdated };
                BasePortStub baPort1 = new BasePortStub() { Test_Id = "Cyvofen_Test1-Port", Test_Owner = bapp1 };
                bapp1.Test_Ports.Add(baPort1);
                _BopMain.Test_BaseObjects.Add(bapp1);
                BaseAppStub bapp2 = new BaseAppStub() { Test_ModuleNumber = 501, Test_Id = "Cyvofen_Test2", Test_GenerateModul_Return = new ModulStub() { ModulNumber = 501 }, Test_Availability = eBaseAvailability.Outdated };
                BasePortStub baPort2 = new BasePortStub() { Test_Id = "Cyvofen_Test2-Port", Test_Owner = bapp2 };
                bapp2.Test_Ports.Add(baPort2);
                _BopMain.Test_BaseObjects.Add(bapp2);
                BaseAppStub bapp3 = new BaseAppStub() { Test_ModuleNumber = 502, Test_Id = "Cyvofen_Test3", Test_GenerateModul_Return = new ModulStub() { ModulNumber = 502 }, Test_Availability = eBaseAvailability.Outdated };
                BasePortStub baPort3 = new BasePortStub() { Test_Id = "Cyvofen_Test3-Port", Test_Owner = bapp2 };
                bapp3.Test_Ports.Add(baPort3);
                _BopMain.Test_BaseObjects.Add(bapp3);
                // Build stubs are injected directly and preset to allow upload. CheckAppModules
                // works on these existing builds without calling Build.
                BuildMainStub buildMain = new BuildMainStub();
                buildMain.Test_CanUpload_Returns = true;
                _testPrjFolder._buildMain = buildMain;

                BuildVerificationStub buildVerErr = new BuildVerificationStub();
                buildVerErr.Test_CanUploadReturn = true;
                _testPrjFolder._buildVerification = buildVerErr;

                // With all three apps Outdated, three errors are reported but both builds may
                // still upload.
                BuildErrorList errList = _testPrjFolder.CheckAppModules();
                Assert.AreEqual(3, errList.Count, "Nicht alle relevanten fehler gefunden");
                Assert.IsTrue(_testPrjFolder.BuildMain.CanUpload(), "CanUpload nicht korrekt");
                Assert.IsTrue(_testPrjFolder._buildVerification.CanUpload(), "CanUpload nicht korrekt");

                // The second check reuses the same folder and build stubs, with only the
                // availability states changed.
                bapp1.Test_Availability = eBaseAvailability.disabled;
                bapp2.Test_Availability = eBaseAvailability.Blocked;
                bapp3.Test_Availability = eBaseAvailability.Outdated;

                // The count drops to 2, and both CanUpload calls now return false although the
                // stubs were preset to true. The assertions therefore require CheckAppModules to
                // write the upload state into both build objects.
                errList = _testPrjFolder.CheckAppModules();
                Assert.AreEqual(2, errList.Count, "Nicht alle relevanten fehler gefunden");
                Assert.IsFalse(_testPrjFolder.BuildMain.CanUpload(), "CanUpload nicht korrekt");
                Assert.IsFalse(_testPrjFolder._buildVerification.CanUpload(), "CanUpload nicht korrekt");
            }

            /// <summary>
            /// New must detach and dispose the old main project, then create and attach a fresh
            /// one. It must also reset the saved state and file name, stop only the running
            /// simulators, delete every simulator project, and raise the event with false.
            /// </summary>
            [Test]
            public void Test_New()
            {

                // The layout argument is null in this test, so New has to run without a layout
                // object.
                testProjectFolder _testPrjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // There are four simulator projects. The first and fourth report running and the
                // second and third do not, so the stop and delete checks can tell the two groups
                // apart.
                SimulatorProjectStub simProj1 = new SimulatorProjectStub();
                SimuControllerStub simuC1 = new SimuControllerStub();
                simProj1.Test_SimuController = simuC1;
                simuC1.Test_IsRunning = true;
                SimulatorProjectStub simProj2 = new SimulatorProjectStub();
                SimuControllerStub simuC2 = new SimuControllerStub();
                simProj2.Test_SimuController = simuC2;
                simuC2.Test_IsRunning = false;
                SimulatorProjectStub simProj3 = new SimulatorProjectStub();
                SimuControllerStub simuC3 = new SimuControllerStub();
                simProj3.Test_SimuController = simuC3;
                simuC3.Test_IsRunning = false;
                SimulatorProjectStub simProj4 = new SimulatorProjectStub();
                SimuControllerStub simuC4 = new SimuControllerStub();
                simProj4.Test_SimuController = simuC4;
                simuC4.Test_IsRunning = true;
                _testPrjFolder.SimulatorProjects.Add(simProj1);
                _testPrjFolder.SimulatorProjects.Add(simProj2);
                _testPrjFolder.SimulatorProjects.Add(simProj3);
                _testPrjFolder.SimulatorProjects.Add(simProj4);
                // These values are set so that the reset done by New can be seen afterwards.
                _testPrjFolder.IsSaved = true;
                _testPrjFolder.FileName = "test";

                _testPrjFolder._project = _ProjectStub;
                // The old reference is kept to check that New detached and disposed this instance
                // and then replaced it.
                IMainProject oldMainProject = _testPrjFolder._project;
                bool eventRaised = false;
                bool eventResult = true;
                _testPrjFolder.EventBuildIsExecutable += (param) =>
                {
                    eventRaised = true;
                    eventResult = param;
                };

                // The overrides are off, but the test still reads the _Called and _Project records
                // of attach and detach afterwards.
                _testPrjFolder.Test_attachMainProject_Override = false;
                _testPrjFolder.Test_detachMainProject_Override = false;
                _testPrjFolder.New();
                Assert.IsTrue(_testPrjFolder.Test_detachMainProject_Called, "Alle Events von bestehenden Projekten mussen abgemeldet sein");
                Assert.AreEqual(oldMainProject, _testPrjFolder.Test_detachMainProject_Project, "Falscher Projekt wurde an der detachMainProject Methode übergeben");
                // The old main project must be disposed, not just unhooked.
                Assert.IsTrue(_ProjectStub.Test_Dispose_Called, "Bestehendes MainProjekt muss disposen sein");
                // A new instance must take the old one's place in _project.
                Assert.AreNotEqual(oldMainProject, _testPrjFolder._project, "MainProject soll neuerstellt werden");
                Assert.IsTrue(_testPrjFolder.Test_attachMainProject_Called, "Anmelden MainProject an Events");
                // Attach receives the new project, while detach received the old one.
                Assert.AreEqual(_testPrjFolder._project, _testPrjFolder.Test_attachMainProject_Project, "Falscher Projekt wurde an der attachMainProject Methode übergeben");


                Assert.IsTrue(eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsFalse(eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");
                Assert.IsFalse(_testPrjFolder.IsSaved, "es wurde nicht der Zustand auf nicht gespeichert zurückgesetzt");
                // FileName is cleared to string.Empty, not set to null.
                Assert.AreEqual(string.Empty, _testPrjFolder.FileName, "Der Filename wurde nicht gelöscht");

                // Stop is expected only for controllers that reported IsRunning true.
                Assert.IsTrue(simuC1.Test_IsStopCalled, "Simu Projekt wurde nicht gestoppt.");
                Assert.IsFalse(simuC2.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");
                Assert.IsFalse(simuC3.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");
                Assert.IsTrue(simuC4.Test_IsStopCalled, "Simu Projekt wurde nicht gestoppt.");

                // Delete is called on every simulator project, whether it was running or not.
                Assert.IsTrue(simProj1.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde nicht gelöscht.");
                Assert.IsTrue(simProj2.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde nicht gelöscht.");
                Assert.IsTrue(simProj3.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde nicht gelöscht.");
                Assert.IsTrue(simProj4.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde nicht gelöscht.");
                // After New the SimulatorProjects list is empty.
                Assert.AreEqual(0, _testPrjFolder.SimulatorProjects.Count, "Simu Projekte wurden nicht gelöscht.");
            }
            #endregion TEST Member
        }
    }
}
