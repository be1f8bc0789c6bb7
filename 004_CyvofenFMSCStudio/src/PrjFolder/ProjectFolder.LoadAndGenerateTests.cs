/*
 * NUnit tests for the project-loading and module-generation paths of ProjectFolder. The load tests
 * build module lists in memory and give them to a testProjectFolder through its Test_ hooks. They
 * then call LoadFromFile or Load and check what the stubs recorded: the access check, how the main
 * project was recreated, detached, disposed and attached, which password module carries the change
 * handler, and which message boxes were shown. The generator tests route the Generate methods to
 * the _Generator stub through OverrideGenerateImplementation, then check the order of modules in
 * the output list and that generator errors reach the error list. AccessManagement.StartTestMode
 * has to run before GetInstance so that the instance can be cast to AccessManagementStub.
 */
#region using

using System;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Testing;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.CyraBex.Modules;
#endregion

namespace Cyvofen.FMSCStudio.PrjFolder
{
    /// <summary>
    /// Represents a engineering project within the app
	/// Encapsulates the instance mainProject and verificationProject
    /// </summary>
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        #region Test classes

        public partial class Test_ProjectFolder
        {
            #region Testprojects

            /// <summary>
            /// Successful load through LoadFromFile. cpu1 holds the version, password-protection,
            /// project-data and name modules, and cpu2 holds the verification project data. The old
            /// project must be detached and disposed and the new one attached. The handler must
            /// move to the new password module, and EventBuildIsExecutable must fire with false.
            /// </summary>
            [global::NUnit.Framework.TestAttribute()]
            public void Test_LoadFromFile_WithPasswordProtection_PasswordVerificationOK_ProjectLoadOK_BuildNotExecutable()
            {
                #region Initialisierung

                // The fourth constructor argument is null here, while the recreate-error test
                // passes _Layout in that position.
                testProjectFolder pm = new testProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, null, this._Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // Preset to the shared stub so the test can later check that this exact project
                // was detached and disposed.
                pm._project = _ProjectStub;

                BaseCombinationStubTemplate bopStubTemp = new BaseCombinationStubTemplate();

                var cpu1Modules = new List<IModul>();
                var cpu2Modules = new List<IModul>();

                PasswortSchutzModul psm = new PasswortSchutzModul();
                ProjectDataModul pdm = new ProjectDataModul();

                // This test expects the load to succeed with version number 1. The two version
                // tests below expect failure for ProjectVersion + 1 and for a list with no version
                // module.
                var verNumModul = new ProjectVersionModul(1, new Version(0, 12, 1, 2322));

                cpu1Modules.Add(verNumModul);

                VerificationProjectDataModul verPdm = new VerificationProjectDataModul();

                cpu1Modules.Add(psm);
                cpu1Modules.Add(pdm);

                cpu2Modules.Add(verPdm);

                MainProjectStub newProject = new MainProjectStub();
                // The project that the recreate hook returns gets a resources stub.
                newProject.Test_Resources = new ProjectResourcesStub();

                // recreateMainProject hands back this stub, so the asserts can compare it with the
                // attached project and with MainProject.
                pm.Test_recreateMainProject_Return = newProject;

                // Taken before loading so it can be compared with the argument that
                // detachMainProject received.
                IMainProject oldProject = pm._project;


                // StartTestMode comes first. Otherwise the explicit cast on the next line throws
                // InvalidCastException whenever GetInstance returns something other than an
                // AccessManagementStub.
                AccessManagement.StartTestMode();
                _AccessManStub = (AccessManagementStub)AccessManagement.GetInstance();
                // Makes CheckAccess report success, so loading continues past the access check.
                _AccessManStub.Test_CheckAccessReturn = true;

                // eventRaised starts false and eventResult starts true, the opposite of what the
                // asserts expect. The final checks can then only pass if the event actually fired
                // and passed false.
                cp callbackParams = new cp();
                callbackParams.eventRaised = false;
                callbackParams.eventResult = true;
                pm.EventBuildIsExecutable += new Action<bool>(callbackParams.agc);

                // Taken before loading so the test can check afterwards that the change handler
                // was removed from this instance.
                PasswortSchutzModul oldPasswortSchutzModule = pm.PasswortSchutzModule;

                #endregion Initialisierung

                // Expected value of the IsAdmin argument that CheckAccess receives.
                bool isAccessAdmin = false;

                // Both override flags are false. The asserts below still expect attach and detach
                // to be recorded as called, with the new and the old project.
                pm.Test_attachMainProject_Override = false;
                pm.Test_detachMainProject_Override = false;
                // The project name equals the last path segment of fileName below.
                ProjectNameModule ProjNameMod = new ProjectNameModule("testProjectName123");
                cpu1Modules.Add(ProjNameMod);


                // LoadFromFile takes its modules from these lists through the stream-read hooks:
                // cpu1 for the main side and cpu2 for the verification side.
                pm.Test_streamRead_cpu1Module = cpu1Modules;
                pm.Test_streamRead_cpu2Module = cpu2Modules;

                string fileName = "c:\\some\\filepath\\testProjectName123" + ProjectFolder.FileExtension();
                pm.LoadFromFile(fileName);


                // The handler has to be looked up by event and handler name. It must be gone from
                // the password module held before loading and present on psm, the one read from
                // the lists.
                bool res = EventTester.IsHandlerRegisteredToEvent(oldPasswortSchutzModule, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsFalse(res, "Keine Abmeldung am alten PSM Event");

                res = EventTester.IsHandlerRegisteredToEvent(psm, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsTrue(res, "Keine Anmeldung am neuen PSM Event");

                // CheckAccess must be called during loading, with IsAdmin false.
                Assert.IsTrue(_AccessManStub.Test_IsCheckAccessCalled, "Methode CheckAccess von AccessManager wurde nicht angerufen");

                Assert.AreEqual(isAccessAdmin, _AccessManStub.Test_CheckAccessIsAdmin, "Falsche Wert von IsAdmin-Parameter für die Methode CheckAccess()");

                // recreateMainProject must receive pdm from the cpu1 list and verPdm from the cpu2
                // list, together with the providers, size and log given to the constructor.
                Assert.IsTrue(pm.Test_recreateMainProject_Called, "recreateMainProject soll angerufen werden");
                Assert.AreEqual(pdm, pm.Test_recreateMainProject_mainPDM, "Falschen Wert der ProjectDataModul Parameter");
                Assert.AreEqual(verPdm, pm.Test_recreateMainProject_verificationPDM, "Falschen Wert der VerificationProjectDataModul Parameter");
                Assert.AreEqual(this._BopMain, pm.Test_recreateMainProject_Bop, "Falschen Wert der BaseObjectProvider Parameter");
                Assert.AreEqual(this._BopCombi, pm.Test_recreateMainProject_BopCombi, "Falschen Wert der VBaseObjectProviderCombi Parameter");
                Assert.AreEqual(_Size, pm.Test_recreateMainProject_Size, "Falschen Wert der Size Parameter");
                Assert.AreEqual(this._Log, pm.Test_recreateMainProject_Log, "Falschen Wert der Log Parameter");

                // The old project is handed to detachMainProject and disposed, and then the new
                // stub is attached.
                Assert.IsTrue(pm.Test_detachMainProject_Called, "Alle Events von bestehenden Projekten mussen abgemeldet sein");
                Assert.AreEqual(oldProject, pm.Test_detachMainProject_Project, "Falscher Projekt wurde an der detachMainProject Methode übergeben");

                Assert.IsTrue(_ProjectStub.Test_Dispose_Called, "Bestehendes MainProjekt muss disposen sein");
                Assert.IsTrue(pm.Test_attachMainProject_Called, "Anmelden MainProject an Events");
                Assert.AreEqual(newProject, pm.Test_attachMainProject_Project, "Falscher Projekt wurde an der attachMainProject Methode übergeben");

                // Both build objects made during loading must stay stored on the folder.
                Assert.NotNull(pm._buildMain, "BuildMain wurde nicht in ProjectFolder gesichert");
                Assert.NotNull(pm._buildVerification, "BuildVerification wurde nicht in ProjectFolder gesichert");

                Assert.AreEqual(psm, pm.PasswortSchutzModule, "PasswortSchutzModule wurde nicht gesetzt in ProjectFolder");
                Assert.AreEqual(newProject, pm.MainProject, "MainProjekt nicht in load Methode gesichert worden");

                // The event must fire, and with false, matching the test name's claim that the
                // build is not executable.
                Assert.IsTrue(callbackParams.eventRaised, "EventIsBuildExecutable wurde nicht ausgelöst");
                Assert.IsFalse(callbackParams.eventResult, "EventIsBuildExecutable wurde mit falschen Parameter-Wert ausgelöst");
            }


            /// <summary>
            /// The recreate hook throws. The exception must be written to the log without a crash
            /// shutdown, _project must keep its earlier reference, and the password-module handler
            /// must stay on the old module and not be added to psm.
            /// </summary>
            [NUnit.Framework.TestAttribute()]
            public void Test_load_WithPasswordProtection_PasswordVerificationOK_ProjectRecreateError()
            {
                #region Initialisierung
                // A local logStub replaces _Log so the test can read Test_ExceptionAdded and
                // Test_CrashShutdown afterwards.
                logStub log = new logStub();
                testProjectFolder pm = new testProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, this._Layout, log, this._Size, false, _FdServiceStub, _FsServiceStub);
                List<IModul> cpu1Modules = new List<IModul>();
                List<IModul> cpu2Modules = new List<IModul>();

                PasswortSchutzModul psm = new PasswortSchutzModul();
                ProjectDataModul pdm = new ProjectDataModul();

                var verNumModul = new ProjectVersionModul(1, new Version(0, 4, 1, 2421));

                cpu1Modules.Add(verNumModul);

                VerificationProjectDataModul verPdm = new VerificationProjectDataModul();

                cpu1Modules.Add(psm);
                cpu1Modules.Add(pdm);

                cpu2Modules.Add(verPdm);

                // Makes recreateMainProject throw once it is called. The call and its arguments
                // are still recorded, as the asserts below show.
                pm.Test_recreateMainProject_Exception = true;

                // _project is not preset here. Whatever the constructor left there must remain the
                // same reference after the failed load.
                IMainProject oldProject = pm._project;

                AccessManagement.StartTestMode();
                _AccessManStub = (AccessManagementStub)AccessManagement.GetInstance();
                _AccessManStub.Test_CheckAccessReturn = true;

                PasswortSchutzModul oldPasswortSchutzModule = pm.PasswortSchutzModule;
                #endregion

                ProjectNameModule ProjNameMod = new ProjectNameModule("testProjectName123");
                cpu1Modules.Add(ProjNameMod);

                pm.Test_streamRead_cpu1Module = cpu1Modules;
                pm.Test_streamRead_cpu2Module = cpu2Modules;

                string fileName = "" + @"c:\some\filepath\testProjectName123" + FileExtension();
                pm.LoadFromFile(fileName);

                // The reverse of the successful case: the handler stays on the old module, and psm
                // is never given one.
                bool res = EventTester.IsHandlerRegisteredToEvent(oldPasswortSchutzModule, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsTrue(res, "Abmeldung am alten PSM Event");

                res = EventTester.IsHandlerRegisteredToEvent(psm, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsFalse(res, "Anmeldung am neuen PSM Event");

                // The access check still runs before the failing recreate step.
                Assert.IsTrue(_AccessManStub.Test_IsCheckAccessCalled, "Methode CheckAccess von AccessManager wurde nicht angerufen");
                Assert.IsFalse(_AccessManStub.Test_CheckAccessIsAdmin, "Falsche Wert von IsAdmin-Parameter für die Methode CheckAccess()");

                Assert.IsTrue(pm.Test_recreateMainProject_Called, "recreateMainProject soll angerufen werden");
                Assert.AreEqual(pdm, pm.Test_recreateMainProject_mainPDM, "Falschen Wert der ProjectDataModul Parameter");
                Assert.AreEqual(verPdm, pm.Test_recreateMainProject_verificationPDM, "Falschen Wert der VerificationProjectDataModul Parameter");
                Assert.AreEqual(this._BopMain, pm.Test_recreateMainProject_Bop, "Falschen Wert der BaseObjectProvider Parameter");
                Assert.AreEqual(this._BopCombi, pm.Test_recreateMainProject_BopCombi, "Falschen Wert der VBaseObjectProviderCombi Parameter");
                Assert.AreEqual(this._Size, pm.Test_recreateMainProject_Size, "Falschen Wert der Size Parameter");
                Assert.AreEqual(log, pm.Test_recreateMainProject_Log, "Falschen Wert der Log Parameter");


                // The exception is only logged, so the program must keep running.
                Assert.IsNotNull(log.Test_ExceptionAdded, "Exception wurde nicht dem Log hizugefügt");
                Assert.IsFalse(log.Test_CrashShutdown, "Programm soll nicht geschlossen werden");

                // AreSame checks that the reference is identical, not just equal.
                Assert.AreSame(oldProject, pm._project, "MainProjekt soll nicht wiederherstellt werden");
            }

            /// <summary>
            /// Calls Load directly with the builds. A version module one above ProjectVersion must
            /// make Load return false and show a message box whose caption is the registered header
            /// text.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_load_ProjectVersionMissmatch ()
            {
                #region Initialisierung
                // Registers message texts by id for this test. The first one is the expected
                // caption, and the second is a format text with placeholders %0 to %4.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string> ("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader",                  "TestloadHeader"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string> ("Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported",             "Params %0 %1 %2 %3 %4"));
                
                testProjectFolder pm = new testProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, null, this._Log, _Size, false, _FdServiceStub, _FsServiceStub);
                // Unused by the asserts here.
                PasswortSchutzModul oldPasswortSchutzModule = pm.PasswortSchutzModule;
                pm._project = _ProjectStub;

                BaseCombinationStubTemplate bopStubTemp = new BaseCombinationStubTemplate();

                List<IModul> cpu1Modules = new List<IModul>();
                List<IModul> cpu2Modules = new List<IModul>();

                PasswortSchutzModul psm = new PasswortSchutzModul();
                ProjectDataModul    pdm = new ProjectDataModul();
                // The version number is one above ProjectVersion, and the version value is all
                // zeros.
                ProjectVersionModul pvm = new ProjectVersionModul(ProjectVersion + 1, new Version(0, 0, 0, 0));
                
                IModul              invalidModul = null;
                // An extra module built from raw bytes. The module number 0x67 and a CRC are
                // appended before the byte array is wrapped in a Modul, and ModulNumber is also
                // set to 0x67 on the object.
                BinaryData data = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, (byte)'X', (byte)'_', 0x20, 0x0b, 0x8f, 0x22 });
                data.AddModuleNr(0x67);
                data.AddCRC();
                invalidModul = new Cyvofen.Fmsc.Modules.Modul(data.ToByteArray());
                invalidModul.ModulNumber = 0x67;
                
                // Unlike the first test, the version module comes last in the cpu1 list, after the
                // raw-byte module.
                cpu1Modules.Add(psm);
                cpu1Modules.Add(pdm);
                cpu1Modules.Add(invalidModul);
                cpu1Modules.Add(pvm);

                VerificationProjectDataModul verPdm = new VerificationProjectDataModul();
                


                cpu2Modules.Add(verPdm);
                // Passed as Load's last argument. The third argument is null.
                bool passwordCheckResult = false;
                #endregion

                // Load takes BuildMain and BuildVerification objects, so the lists are added to
                // builds first.
                BuildMain cpu1Modules_ = new BuildMain();
                cpu1Modules_.AddModules(cpu1Modules);
                Cyvofen.CyraBex.Builder.BuildVerification cpu2Modules_ = new Cyvofen.CyraBex.Builder.BuildVerification();
                cpu2Modules_.AddModules(cpu2Modules);


                // A false return is the only signal of failure that is checked here. No project
                // state is asserted.
                Assert.IsFalse(pm.Load(cpu1Modules_, cpu2Modules_, null, passwordCheckResult), "Laden darf nicht erfolgreich sein");

                // The caption must be the text registered for the CannotOpenFileHeader id.
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "Keine Fehlermeldung angezeigt");
                Assert.AreEqual("TestloadHeader", _FdServiceStub.Test_MsgboxCaption, "Falsche Überschrift");
            }
            /// <summary>
            /// Same setup as the mismatch test, but cpu1 has no ProjectVersionModul at all. Load
            /// must still return false and show the same caption.
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_load_ProjectVersionNotPresent()
            {
                #region Initialisierung
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader", "TestloadHeader"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported", "Params %0 %1 %2 %3 %4"));

                testProjectFolder pm = new testProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, null, this._Log, _Size, false, _FdServiceStub, _FsServiceStub);
                PasswortSchutzModul oldPasswortSchutzModule = pm.PasswortSchutzModule;
                pm._project = _ProjectStub;

                BaseCombinationStubTemplate bopStubTemp = new BaseCombinationStubTemplate();

                List<IModul> cpu1Modules = new List<IModul>();
                List<IModul> cpu2Modules = new List<IModul>();

                PasswortSchutzModul psm = new PasswortSchutzModul();
                ProjectDataModul pdm = new ProjectDataModul();
                IModul invalidModul = null;
                BinaryData data = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, (byte)'X', (byte)'_', 0x20, 0x0b, 0x8f, 0x22 });
                data.AddModuleNr(0x67);
                data.AddCRC();
                invalidModul = new Cyvofen.Fmsc.Modules.Modul(data.ToByteArray());
                invalidModul.ModulNumber = 0x67;

                cpu1Modules.Add(psm);
                cpu1Modules.Add(pdm);
                // No version module is added, which is the case under test.
                cpu1Modules.Add(invalidModul);

                VerificationProjectDataModul verPdm = new VerificationProjectDataModul();



                cpu2Modules.Add(verPdm);
                bool passwordCheckResult = false;
                #endregion

                BuildMain cpu1Modules_ = new BuildMain();
                cpu1Modules_.AddModules(cpu1Modules);
                Cyvofen.CyraBex.Builder.BuildVerification cpu2Modules_ = new Cyvofen.CyraBex.Builder.BuildVerification();
                cpu2Modules_.AddModules(cpu2Modules);


                Assert.IsFalse(pm.Load(cpu1Modules_, cpu2Modules_, null, passwordCheckResult), "Laden darf nicht erfolgreich sein");

                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "Keine Fehlermeldung angezeigt");
                Assert.AreEqual("TestloadHeader", _FdServiceStub.Test_MsgboxCaption, "Falsche Überschrift");
            }

            /// <summary>
            /// generate_MainModule, with all three generators routed to _Generator. It checks which
            /// project each generator receives, that the app-module call list is passed on to the
            /// plan generator, the order of modules in cpu1, and that errors are copied.
            /// </summary>
            [NUnit.Framework.TestAttribute()]
            public void Test_generateMainModule()
            {
                #region Initialisierung       
                ProjectFolder pf = new generateProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, this._Layout, this._Log, this._Size, false, _FdServiceStub, _FsServiceStub);

                // One call entry (1, 1). The app-module generator stub returns this list, and the
                // plan generator must receive the same instance.
                AppModuleCallList testAppCallList = new AppModuleCallList();
                testAppCallList.Add(new AppModulCallData(1, 1));

                _Generator.TestAppModule_Returns = testAppCallList; 
                // OverrideGenerateImplementation routes each generator's Generate to the matching
                // _Generator test method. That method records the project and arguments it gets
                // and returns the stub's modules and errors.
                Generator_AppModuleList.OverrideGenerateImplementation(_Generator.TestAppModuleGenerate);
                Generator_InitDataModule.OverrideGenerateImplementation(_Generator.TestInitDataModuleGenerate);
                Generator_ProgrammAblaufPlan.OverrideGenerateImplementation(_Generator.TestProgrammAblaufPlanGenerate);
                #endregion

                // generate_MainModule fills these through out parameters. C# requires the callee
                // to assign them, so these initial instances are replaced.
                BuildErrorList errors = new BuildErrorList();
                List<IModul> cpu1ModulList = new List<IModul>();
                List<IModul> cpu2ModulList = new List<IModul>();

                // The cpu2 list comes back but is not checked by this test.
                pf.generate_MainModule(this._ProjectStub, out errors, out cpu1ModulList, out cpu2ModulList);

                Assert.AreEqual(_ProjectStub, _Generator.TestAppModule_Project, "Falscher Projekt wurde an Generator_AppModuleList.Generate Methode übergeben");
                Assert.AreEqual(_ProjectStub, _Generator.TestInitDataModule_Project, "Falscher Projekt wurde an Generator_InitDataModule.Generate Methode übergeben");
                Assert.AreEqual(_ProjectStub, _Generator.TestProgrammAblaufPlan_Project, "Falscher Projekt wurde an Generator_ProgrammAblaufPlan.Generate Methode übergeben");
                Assert.AreEqual(testAppCallList, _Generator.TestProgrammAblaufPlan_AppModCall, "Falsche AppModuleCallList wurde an Generator_ProgrammAblaufPlan.Generate Methode übergeben");

                // Expected order: the two app-module modules at indices 0 and 1, the init-data
                // module at 2, and the plan module at 3.
                Assert.AreEqual(_Generator.TestAppModule_Modules[0], cpu1ModulList[0], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestAppModule_Modules[1], cpu1ModulList[1], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestInitDataModule_Returns, cpu1ModulList[2], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestProgrammAblaufPlan_Returns, cpu1ModulList[3], "Falsche Reihenfolge des Moduls in Modulliste");

                // Every error that the init-data and plan generator stubs produced must appear in
                // the combined error list.
                foreach (IBuildError testError in _Generator.TestInitDataModule_Errors)
                    Assert.Contains(testError, errors, "BuildError wurde nicht in der Fehlerliste hinzugefügt");

                foreach (IBuildError testError in _Generator.TestProgrammAblaufPlan_Errors)
                    Assert.Contains(testError, errors, "BuildError wurde nicht in der Fehlerliste hinzugefügt");
            }

            /// <summary>
            /// The verification variant. It uses a plain ProjectFolder and the
            /// Cyvofen.CyraBex.Builder generators, and it passes the error list and the module list
            /// in as ordinary arguments to be filled.
            /// </summary>
            [NUnit.Framework.TestAttribute()]
            public void Test_generateVerificationModule()
            {
                #region Initialisierung             
                // A plain ProjectFolder is used here, not the generateProjectFolder subclass.
                ProjectFolder pf = new ProjectFolder(this._BopMain, this._BopCombi, this._BopSimu, this._Layout, this._Log, this._Size, false, _FdServiceStub, _FsServiceStub);

                AppModuleCallList testAppCallList = new AppModuleCallList();
                testAppCallList.Add(new AppModulCallData(1, 1));

                _Generator.TestAppModule_Returns = testAppCallList; 

                // These are the generators under Cyvofen.CyraBex.Builder. Overriding them routes
                // the verification build to the same _Generator recorders.
                Cyvofen.CyraBex.Builder.Generator_AppModuleList.OverrideGenerateImplementation(_Generator.TestAppModuleGenerate);
                Cyvofen.CyraBex.Builder.Generator_InitDataModule.OverrideGenerateImplementation(_Generator.TestInitDataModuleGenerate);
                Cyvofen.CyraBex.Builder.Generator_ProgrammAblaufPlan.OverrideGenerateImplementation(_Generator.TestProgrammAblaufPlanGenerate);
                #endregion

                // Passed without out or ref, so generate_VerificationModule must add into these
                // same instances for the asserts to see anything.
                BuildErrorList errors = new BuildErrorList();
                List<IModul> cpu1ModulList = new List<IModul>();

                pf.generate_VerificationModule(this._ProjectStub, errors, cpu1ModulList);

                Assert.AreEqual(_ProjectStub, _Generator.TestAppModule_Project, "Falscher Projekt wurde an Generator_AppModuleList.Generate Methode übergeben");
                Assert.AreEqual(_ProjectStub, _Generator.TestInitDataModule_Project, "Falscher Projekt wurde an Generator_InitDataModule.Generate Methode übergeben");
                Assert.AreEqual(_ProjectStub, _Generator.TestProgrammAblaufPlan_Project, "Falscher Projekt wurde an Generator_ProgrammAblaufPlan.Generate Methode übergeben");
                Assert.AreEqual(testAppCallList, _Generator.TestProgrammAblaufPlan_AppModCall, "Falsche AppModuleCallList wurde an Generator_ProgrammAblaufPlan.Generate Methode übergeben");

                // Same expected order as on the main side: app modules, then init data, then plan.
                Assert.AreEqual(_Generator.TestAppModule_Modules[0], cpu1ModulList[0], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestAppModule_Modules[1], cpu1ModulList[1], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestInitDataModule_Returns, cpu1ModulList[2], "Falsche Reihenfolge des Moduls in Modulliste");
                Assert.AreEqual(_Generator.TestProgrammAblaufPlan_Returns, cpu1ModulList[3], "Falsche Reihenfolge des Moduls in Modulliste");

                // Errors from both generator stubs must have been added to the list passed in.
                foreach (IBuildError testError in _Generator.TestInitDataModule_Errors)
                    Assert.Contains(testError, errors, "BuildError wurde nicht in der Fehlerliste hinzugefügt");

                foreach (IBuildError testError in _Generator.TestProgrammAblaufPlan_Errors)
                    Assert.Contains(testError, errors, "BuildError wurde nicht in der Fehlerliste hinzugefügt");
            }
#endregion Tests
        }
#endregion Testklassen

    }
}
