/*
 * Unit tests for the program-flow-plan generator. They swap its four build steps for stub methods
 * and then check how Generate calls and combines them. Test_Generate_Setup must run before each
 * test: it installs the stubs and resets the recorded state. Each stub adds its name to a shared
 * call list and keeps the arguments it received. Each stub that gets the shared byte and error
 * lists also appends whatever the test preloaded, so the tests can check call order, argument
 * handling, how byte data and errors are combined, and the progress reports.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Build.Errors;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    /// Klasse zur Generierung des Unterprojektes "ProgrammAblaufPlan" für die baugruppeninterne programmablaufsteuerung
    /// </summary>
    public partial class Generator_ProgrammAblaufPlan
    {
        #region Testschnittstelle und Variablen
        /// <summary>
        /// Unittestklasse
        /// </summary>
        [TestFixture]
        public partial class Test_Generate
        {
            /// <summary>
            /// Nachricht zur Weitergabe der Aufrufdaten von BuildJobProgressChanged, für den Test
            /// </summary>
            private class BuildProgressMessage
            {
                /// <summary>
                /// Wert des Progresses
                /// </summary>
                public int progress;
                /// <summary>
                /// Message zum Progresswert
                /// </summary>
                public string message;
            }
            /// <summary>
            /// Zur Überprüfung der Aufrufdaten von BuildJobProgressChanged
            /// </summary>
            private List<BuildProgressMessage> BuildJobProgressChangedCallList = new List<BuildProgressMessage>();

            /// <summary>
            /// Liste der aufgerufenen Stub-Methoden, in Aufrufreihenfolge
            /// </summary>
            private List<string> _aufrufListe = new List<string>();

            /// <summary>
            /// Callbackmethode für Fortschritt
            /// </summary>
            /// <param name="progress">Fortschritt in Prozent (0 - 100)</param>
            /// <param name="message">Fortschrittsmeldung</param>
            private void BuildJobProgressChangedCallback(int progress, string message)
            {
                // Stores each progress report in arrival order, so Test_Generate_Fortschritt can
                // check report N at index N.
                BuildJobProgressChangedCallList.Add(new BuildProgressMessage() { progress = progress, message = message });
            }

            /// <summary>
            /// Zur überprüfung der Aufrufdaten von Generate_ResourceMappingStubMethod
            /// </summary>
            private IProjectCore Generate_ResourceMappingStubMethod_project;

            /// <summary>
            /// Stub-Methode, um die Methode Generate_ResourceMapping zu ersetzten
            /// stattdessen wird angezeigt, dass die Methode aufgerufen wurde und die Datenübergabe überprüft
            /// </summary>
            /// <param name="project">Das enthält das Projekt</param>
            private void Generate_ResourceMappingStubMethod(IProjectCore project)
            {
                // The stub names recorded here are what Test_Generate_Aufrufreihenfolge compares
                // by index, so the strings must match its expected values exactly.
                _aufrufListe.Add("Generate_ResourceMappingStubMethod");
                // Keeps the reference only. Test_Generate_Datenuebergabe then uses AreSame to
                // prove the caller's own object was passed on.
                Generate_ResourceMappingStubMethod_project = project;
            }

            /// <summary>
            /// Zur überprüfung der Aufrufdaten von ProcessDevicePortsInputStubMethod
            /// </summary>
            private IProjectCore ProcessDevicePortsInputStubMethod_project;
            /// <summary>
            /// Bytes this stub appends to the generator's shared data list; a test fills it before
            /// calling Generate to plant a recognizable segment.
            /// </summary>
            private List<byte> ProcessDevicePortsInputStubMethod_bindata = new List<byte>();
            /// <summary>
            /// Errors this stub appends to the generator's error list; a test adds entries here to
            /// simulate a failing input-port step.
            /// </summary>
            private BuildErrorList ProcessDevicePortsInputStubMethod_buildErrorList = new BuildErrorList();

            /// <summary>
            /// Stub-Methode, um die Methode ProcessDevicePortsInput zu ersetzten
            /// stattdessen wird angezeigt, dass die Methode aufgerufen wurde und die Datenübergabe überprüft
            /// </summary>
            /// <param name="project">Das enthält das Projekt</param>
            /// <param name="bindata">Enthält die Bindata</param>
            /// <param name="buildErrorList">Enthält alle aufgezeichneten Fehler</param>
            private void ProcessDevicePortsInputStubMethod(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
            {
                // The sendChanged argument is ignored, so every progress report the tests see
                // comes from Generate itself.
                _aufrufListe.Add("ProcessDevicePortsInputStubMethod");
                ProcessDevicePortsInputStubMethod_project = project;
                // Appends rather than replaces: the result depends on Generate passing one list
                // through all steps, with each step's bytes following the previous ones.
                bindata.AddRange(ProcessDevicePortsInputStubMethod_bindata);
                // The same BuildError objects are appended, not copies, which lets
                // compareBuildErrorList check them by reference.
                buildErrorList.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);
            }

            /// <summary>
            /// Zur überprüfung der Aufrufdaten von ProcessDevicePortsOutputStubMethod
            /// </summary>
            private IProjectCore ProcessDevicePortsOutputStubMethod_project;
            /// <summary>
            /// Preloaded bytes for the output-port step; Test_Generate_Output expects them at the
            /// end of the combined data.
            /// </summary>
            private List<byte> ProcessDevicePortsOutputStubMethod_bindata = new List<byte>();
            private BuildErrorList ProcessDevicePortsOutputStubMethod_buildErrorList = new BuildErrorList();

            /// <summary>
            /// Stub-Methode, um die Methode ProcessDevicePortsOutput zu ersetzten
            /// stattdessen wird angezeigt, dass die Methode aufgerufen wurde und die Datenübergabe überprüft
            /// </summary>
            /// <param name="project">Das enthält das Projekt</param>
            /// <param name="bindata">Enthält die Bindata</param>
            /// <param name="buildErrorList">Enthält alle aufgezeichneten Fehler</param>
            private void ProcessDevicePortsOutputStubMethod(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
            {
                // Recorded fourth in the expected order, after the app-module-call step.
                _aufrufListe.Add("ProcessDevicePortsOutputStubMethod");
                ProcessDevicePortsOutputStubMethod_project = project;
                // Appended last, so its bytes follow the input-port and app-module segments in the
                // combined result.
                bindata.AddRange(ProcessDevicePortsOutputStubMethod_bindata);
                buildErrorList.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);
            }

            /// <summary>
            /// Zur überprüfung der Aufrufdaten von Generate_AppModuleCallsStubMethod
            /// </summary>
            private IProjectCore Generate_AppModuleCallsStubMethod_project;
            /// <summary>
            /// Holds the call list Generate forwards, so the test can confirm it is the caller's
            /// own instance.
            /// </summary>
            private AppModuleCallList Generate_AppModuleCallsStubMethod_appModuleCallList;
            private List<byte> Generate_AppModuleCallsStubMethod_bindata = new List<byte>();
            private BuildErrorList Generate_AppModuleCallsStubMethod_buildErrorList = new BuildErrorList();

            /// <summary>
            /// Stub-Methode, um die Methode Generate_AppModuleCalls zu ersetzten
            /// stattdessen wird angezeigt, dass die Methode aufgerufen wurde und die Datenübergabe überprüft
            /// </summary>
            /// <param name="project">Das enthält das Projekt</param>
            /// <param name="bindata">Enthält die Bindata</param>
            /// <param name="buildErrorList">Enthält alle aufgezeichneten Fehler</param>
            private void Generate_AppModuleCallsStubMethod(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModuleCallList)
            {
                // Expected as the third recorded call, between the input-port and output-port
                // steps.
                _aufrufListe.Add("Generate_AppModuleCallsStubMethod");
                Generate_AppModuleCallsStubMethod_project = project;
                // Captured by reference for the AreSame check against the list passed into
                // Generate.
                Generate_AppModuleCallsStubMethod_appModuleCallList = appModuleCallList;
                // These bytes land between the input-port and output-port segments in the expected
                // result.
                bindata.AddRange(Generate_AppModuleCallsStubMethod_bindata);
                buildErrorList.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);
            }

            /// <summary>
            /// Testvorbereitung
            /// </summary>
            [SetUp]
            public void Test_Generate_Setup()
            {
                // Redirects the four dependency delegates to this fixture's stubs. The stubs are
                // instance methods, so each test's fresh fixture state is what Generate writes
                // into.
                _Generate_ResourceMapping_Dependency = Generate_ResourceMappingStubMethod;
                _Process_DevicePortsInput_Dependency = ProcessDevicePortsInputStubMethod;
                _Process_DevicePortsOutput_Dependency = ProcessDevicePortsOutputStubMethod;
                _Generate_AppModuleCallsDependency = Generate_AppModuleCallsStubMethod;
                // Cleared before each test so the call-order check sees exactly four entries from
                // that test's single Generate call.
                _aufrufListe.Clear();

                // Nulled so a test cannot pass on a project captured by an earlier test.
                Generate_ResourceMappingStubMethod_project = null;

                ProcessDevicePortsInputStubMethod_project = null;
                // New lists replace any that an earlier test filled, so a stub adds nothing unless
                // the current test loads it.
                ProcessDevicePortsInputStubMethod_buildErrorList = new BuildErrorList();
                ProcessDevicePortsInputStubMethod_bindata = new List<byte>();

                ProcessDevicePortsOutputStubMethod_project = null;
                ProcessDevicePortsOutputStubMethod_bindata = new List<byte>();
                ProcessDevicePortsOutputStubMethod_buildErrorList = new BuildErrorList();

                Generate_AppModuleCallsStubMethod_project = null;
                Generate_AppModuleCallsStubMethod_appModuleCallList = null;
                Generate_AppModuleCallsStubMethod_bindata = new List<byte>();
                Generate_AppModuleCallsStubMethod_buildErrorList = new BuildErrorList();
                // Clearing here keeps Test_Generate_Fortschritt's index 0 pointing at the first
                // report of its own run.
                BuildJobProgressChangedCallList.Clear();
            }

            /// <summary>
            /// Testet, ob alle Unterroutinen das richtige Projekt bekommen
            /// </summary>
            [Test]
            public void Test_Generate_Datenuebergabe()
            {
                // A fresh stub project gives a unique reference for the AreSame checks below.
                ProjectStub project = new ProjectStub();

                AppModuleCallList appModuleCallList = new AppModuleCallList();
                // Replaces the app-module check with a lambda that returns null, so the real check
                // does not run for this stub project.
                _CheckAppModulesDependency = (param0) => null;
                BuildErrorList errorList;
                // Only the captured arguments matter here; the returned module and errorList are
                // not inspected.
                Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out errorList, BuildJobProgressChangedCallback);

                // AreSame requires reference identity. A copy or a different project passed to any
                // step fails even if it looks equal.
                Assert.AreSame(project, Generate_ResourceMappingStubMethod_project, "Es wurde das falsche Projekt an Generate_ResourceMapping übergeben");
                Assert.AreSame(project, ProcessDevicePortsInputStubMethod_project, "Es wurde das falsche Projekt an ProcessDevicePortsInputStubMethod übergeben");
                Assert.AreSame(project, Generate_AppModuleCallsStubMethod_project, "Es wurde das falsche Projekt an Generate_AppModuleCallsStub übergeben");
                // Checks that Generate passes the caller's call list unchanged to the app-module
                // step.
                Assert.AreSame(appModuleCallList, Generate_AppModuleCallsStubMethod_appModuleCallList, "Es wurde das falsche AppModulCallList an Generate_ResourceMapping übergeben");
                Assert.AreSame(project, ProcessDevicePortsOutputStubMethod_project, "Es wurde das falsche Projekt an ProcessDevicePortsOutput übergeben");
            }

            /// <summary>
            /// Testet, ob die Rückgabewerte/Systemausgaben richtig zusammengefasst werden
            /// </summary>
            [Test]
            public void Test_Generate_Output()
            {
                // Sets up two runs of Generate with different preloaded bytes to show that the
                // output is rebuilt from the current stub data each time.
                ProjectStub project = new ProjectStub();
                // The flag, net and app-module checks are replaced by lambdas returning null, so
                // only the four stubbed steps contribute data.
                _CheckFlagsDependency = theProject => null;
                _CheckNetsDependency = theProject => null;
                _CheckAppModulesDependency = (param0) => null;
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                // Expected bytes, built in the same order the stubs are expected to run: input
                // ports, app-module calls, output ports.
                var bindataSoll = new List<byte>();


                // Clear then refill keeps the same list object. The stub reads this field at call
                // time, so it uses the new contents.
                ProcessDevicePortsInputStubMethod_bindata.Clear();
                ProcessDevicePortsInputStubMethod_bindata.AddRange(new byte[] { 125, 50, 1 });
                bindataSoll.AddRange(new byte[] { 125, 50, 1 });

                Generate_AppModuleCallsStubMethod_bindata.Clear();
                Generate_AppModuleCallsStubMethod_bindata.AddRange(new byte[] { 96, 25, 36, 2, 1, 3 });
                bindataSoll.AddRange(new byte[] { 96, 25, 36, 2, 1, 3 });

                ProcessDevicePortsOutputStubMethod_bindata.Clear();
                ProcessDevicePortsOutputStubMethod_bindata.AddRange(new byte[] { 54, 2 });
                bindataSoll.AddRange(new byte[] { 54, 2 });

                BuildErrorList buildErrorList;
                // First run: the expected prefix is 125,50,1 then 96,25,36,2,1,3 then 54,2, which
                // is 11 bytes in all.
                IModul modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);

                // Only a prefix is checked, so any extra bytes Generate adds after the stub
                // segments do not fail this test.
                checkBinData(bindataSoll, modul);

                bindataSoll.Clear();
                // 103 is the module number expected on every successful Generate result in this
                // test.
                Assert.AreEqual(103u, modul.ModulNumber, "Das Ergebnissmodul hat nicht die Modulnummer des Prorgrammablaufplans");


                // Second run with longer segments (10, 18 and 21 bytes, 49 in all) to show the
                // earlier bytes are not carried over into the new result.
                ProcessDevicePortsInputStubMethod_bindata.Clear();
                ProcessDevicePortsInputStubMethod_bindata.AddRange(new byte[] { 5, 6, 78, 5, 5, 23, 63, 45, 250, 199 });
                bindataSoll.AddRange(new byte[] { 5, 6, 78, 5, 5, 23, 63, 45, 250, 199 });

                Generate_AppModuleCallsStubMethod_bindata.Clear();
                Generate_AppModuleCallsStubMethod_bindata.AddRange(new byte[] { 8, 7, 69, 19, 37, 46, 54, 56, 1, 0, 0, 1, 2, 3, 4, 225, 250, 100 });
                bindataSoll.AddRange(new byte[] { 8, 7, 69, 19, 37, 46, 54, 56, 1, 0, 0, 1, 2, 3, 4, 225, 250, 100 });

                ProcessDevicePortsOutputStubMethod_bindata.Clear();
                ProcessDevicePortsOutputStubMethod_bindata.AddRange(new byte[] { 9, 8, 7, 8, 5, 2, 3, 1, 4, 8, 47, 6, 9, 32, 255, 0, 15, 22, 24, 84, 56 });
                bindataSoll.AddRange(new byte[] { 9, 8, 7, 8, 5, 2, 3, 1, 4, 8, 47, 6, 9, 32, 255, 0, 15, 22, 24, 84, 56 });

                // Reuses the same project and call list, so only the changed stub data can explain
                // a different result.
                modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                checkBinData(bindataSoll, modul);
                Assert.AreEqual(103u, modul.ModulNumber, "Das Ergebnissmodul hat nicht die Modulnummer des Prorgrammablaufplans");
            }

            /// <summary>
            /// Compares expected bytes with the start of the module's BinData one position at a
            /// time. The message names the first position that differs.
            /// </summary>
            private void checkBinData(List<byte> soll, IModul ist)
            {
                // Checked first so the indexed loop below cannot read past the end of BinData.
                Assert.IsTrue(ist.BinData.Length >= soll.Count, "Bindaten im Ergebniss sind nicht lang genug");
                for (int i = 0; i < soll.Count; i++)
                {
                    // Both sides are cast to int, so a byte and an int with the same value compare
                    // as equal and the failure message shows plain numbers.
                    Assert.AreEqual((int)soll[i], (int)ist.BinData[i], "Bindaten falsch an Position " + i);
                }
            }

            /// <summary>
            /// Testet ob die Aufrufe in der richtigen Reihenfolge erfolgen
            /// </summary>
            [Test]
            public void Test_Generate_Aufrufreihenfolge()
            {
                // The checks are replaced by lambdas returning null so the run reaches all four
                // stubbed steps.
                _CheckNetsDependency = (theProject) => null;
                _CheckFlagsDependency = (theProject) => null;
                _CheckAppModulesDependency = (param0) => null;

                ProjectStub project = new ProjectStub();
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                BuildErrorList buildErrorList;

                // The return value and errors are ignored; only the entries in _aufrufListe are
                // checked.
                Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);

                // Exactly four entries: each stubbed step must run once, with no repeats or skips.
                Assert.AreEqual(4, _aufrufListe.Count, "Es wurden nicht die erwartete Anzahl von Methodenaufrufen ausgeführt");
                // Expected order is resource mapping, input ports, app-module calls, then output
                // ports.
                Assert.AreEqual("Generate_ResourceMappingStubMethod", _aufrufListe[0], "1. aufgerufene Method ist falsch");
                Assert.AreEqual("ProcessDevicePortsInputStubMethod", _aufrufListe[1], "2. aufgerufene Method ist falsch");
                Assert.AreEqual("Generate_AppModuleCallsStubMethod", _aufrufListe[2], "3. aufgerufene Method ist falsch");
                Assert.AreEqual("ProcessDevicePortsOutputStubMethod", _aufrufListe[3], "4. aufgerufene Method ist falsch");
            }

            /// <summary>
            /// Testet, ob Fehler in den Subroutinen richtig in die Hauptroutien zurückgereicht werden
            /// </summary>
            [Test]
            public void Test_Generate_Fehlererkennung()
            {
                // Four runs, each with errors planted in a different stub. In every run Generate
                // must return null and pass on exactly the planted errors.
                ProjectStub project = new ProjectStub();
                _CheckFlagsDependency = theProject => null;
                _CheckNetsDependency = theProject => null;
                _CheckAppModulesDependency = (param0) => null;
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                BuildErrorList buildErrorList;
                // Expected errors, collected from the stub lists in the order the stubs run.
                BuildErrorList soll = new BuildErrorList();

                soll.Clear();
                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                // First run: a single error from the input-port step only; the other two stub
                // lists stay empty.
                ProcessDevicePortsInputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_Id_Something", "Cyvofen_Id_someText", "anytable", 23, project));
                soll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);

                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                soll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                soll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                // Because the later stubs add no errors here, this run cannot show whether they
                // still ran after the input-port failure.
                IModul modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                // Any collected error must suppress the module, so null is expected.
                Assert.IsNull(modul, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");

                // The out list must hold the same error objects, in the same order and with the
                // same count, as those planted.
                compareBuildErrorList(soll, buildErrorList);

                // --------------

                soll.Clear();
                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                soll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);

                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                // Second run: only the app-module step reports an error, so a failure in the
                // middle step must also produce a null result.
                Generate_AppModuleCallsStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_anyid", "Cyvofen_Id_Hello", "nameofathing", 4, project));
                soll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                soll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                // The input-port list was emptied above, so the only error Generate can report now
                // is the app-module one.
                modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                Assert.IsNull(modul, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");

                compareBuildErrorList(soll, buildErrorList);

                // --------------

                soll.Clear();
                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                soll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);

                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                soll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                // Third run: only the last step, output ports, reports an error, so an error added
                // after all byte data is written must still suppress the module.
                ProcessDevicePortsOutputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_iamid", "Cyvofen_Id_world", "iamatable", 9, project));
                soll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                Assert.IsNull(modul, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");

                compareBuildErrorList(soll, buildErrorList);

                // --------------

                soll.Clear();
                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                soll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);

                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                soll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                // Fourth run, set up the same way as the third, after a run that already returned
                // errors.
                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                ProcessDevicePortsOutputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_iamid", "Cyvofen_Id_world", "iamatable", 9, project));
                soll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                // The result must be null again with the same single error, with no errors left
                // over from the previous run.
                modul = Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                Assert.IsNull(modul, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");

                compareBuildErrorList(soll, buildErrorList);
            }

            /// <summary>
            /// Checks that the counts match and that each entry is the same object as expected,
            /// position by position.
            /// </summary>
            private void compareBuildErrorList(BuildErrorList soll, BuildErrorList ist)
            {
                // Checking the count first guards the indexed loop and rejects extra errors the
                // stubs did not plant.
                Assert.AreEqual(soll.Count, ist.Count, "Die Anzahl der Fehler in der Builderrorliste entspricht nicht den Erwartungen");
                for (int i = 0; i < soll.Count; i++)
                {
                    // AreSame means Generate must forward the original BuildError objects, not
                    // rebuild them.
                    Assert.AreSame(soll[i], ist[i], "Es wurde nicht der erwartete Fehler an position " + i + " gefunden");
                }
            }

            /// <summary>
            /// Testet, ob der Fortschrittkennner richtig aufgerufen wird
            /// </summary>
            [Test]
            public void Test_Generate_Fortschritt()
            {
                // Only the app-module check is replaced here; the run just has to reach the four
                // progress reports.
                _CheckAppModulesDependency = (param0) => null;

                ProjectStub project = new ProjectStub();
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                BuildErrorList buildErrorList;

                // The stubs never call sendChanged, so every captured report comes from Generate's
                // own calls to the callback.
                Generator_ProgrammAblaufPlan.Generate(project, appModuleCallList, out buildErrorList, BuildJobProgressChangedCallback);
                // Expected sequence: device inputs at 5, app modules at 25, device outputs at 80,
                // then completion at 100.
                Assert.AreEqual(BuildJobProgressChangedCallList[0].message, Message_ID_Progress_VerarbeiteDeviceInputs, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[0].progress, 5, "Falscher Progress");
                Assert.AreEqual(BuildJobProgressChangedCallList[1].message, Message_ID_Progress_VerarbeiteAppModule, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[1].progress, 25, "Falscher Progress");
                Assert.AreEqual(BuildJobProgressChangedCallList[2].message, Message_ID_Progress_VerarbeiteDeviceOutputs, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[2].progress, 80, "Falscher Progress");
                Assert.AreEqual(BuildJobProgressChangedCallList[3].message, Message_ID_Progress_BeendePapGenerierung, "Falsche Message");
                // Indexes 0 to 3 are read directly, so fewer than four reports makes the test fail
                // with an index error.
                Assert.AreEqual(BuildJobProgressChangedCallList[3].progress, 100, "Falscher Progress");
            }
        }

        #endregion // Test
    }
}
