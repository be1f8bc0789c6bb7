/*
 * Keeps the latest built PAP module for a main project and a simulator project, rebuilding each
 * when its project reports a change and handing out the module's binary data on request. Each
 * project has its own builder, and that builder's finish and message events feed per-side state: a
 * result flag, a log string, a warning-free error list, a build timestamp and the current PAP. A
 * null build result is retried once before the side is marked as failed and its PAP dropped. While
 * a side is locked, new PAPs and null results are held back and applied only when the lock is
 * released. FetchBuilds starts both builds and polls until both results leave the waiting state,
 * and the nested NUnit fixture drives this logic through stub projects, modules and a threaded
 * stub builder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Projects;

using NUnit.Framework;


namespace Cyvofen.Fmsc.Simulator.Managers
    {
    /// <summary>
    /// Main and simulator sides run through duplicated code paths: every Main field, property and
    /// handler has a Simu twin with the same logic, so a change to one side usually needs the same
    /// change on the other.
    /// </summary>
    public class SimulatorBuildMan : ISimulatorBuildMan
        {
        #region Fields
        /// <summary>
        /// Error texts for the constructor's null checks come from this embedded resource; error
        /// numbers 1 and 2 below are looked up through it, and the unit test expects them paired
        /// with 173.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 173);

        private iProject _MainProject;
        private iProject _SimuProject;

        private IBuilder _MainBuilder;
        private IBuilder _SimuBuilder;

        /// <summary>
        /// Current PAP per side, the one PAPMain and PAPSimu hand out; null until a build has
        /// succeeded, and set back to null after a build has returned null twice.
        /// </summary>
        private IModul _PapMain;
        private IModul _PapSimu;

        /// <summary>
        /// PAPs that finished while the matching side was locked wait here; the Locked setters move
        /// them into _PapMain or _PapSimu on unlock.
        /// </summary>
        private IModul _PapSimuNew;
        private IModul _PapMainNew;

        /// <summary>
        /// Set once a null result has triggered the single retry. It is cleared only by a
        /// successful build, not by fetchMainBuild or fetchSimuBuild, so after a side has ended in
        /// BuildError its next null result fails at once without another retry.
        /// </summary>
        private bool _SecondSimuBuildRequested;
        private bool _SecondMainBuildRequested;

        /// <summary>
        /// Record that the second null result arrived while the side was locked, so the Locked
        /// setter drops the current PAP on unlock.
        /// </summary>
        private bool _SimuBuildNullRequested;
        private bool _MainBuildNullRequested;

        /// <summary>
        /// Reset to empty when a build starts and extended by the HasMessage handlers, so each log
        /// holds only the messages of the latest attempt, the retry attempt included.
        /// </summary>
        private string _BuildLogMain;
        private string _BuildLogSimu;

        private BuildErrorList _BuildErrorsMain;
        private BuildErrorList _BuildErrorsSimu;

        /// <summary>
        /// Changed timestamps come from the projects' change events and build timestamps from
        /// successful builds. All four start at DateTime's default value, so they compare equal and
        /// the PAP getters start no build until a project first reports a change.
        /// </summary>
        private DateTime _MainChangedTimestamp;
        private DateTime _SimuChangedTimestamp;
        private DateTime _MainBuildTimestamp;
        private DateTime _SimuBuildTimestamp;

        /// <summary>
        /// While true, finished builds do not replace the PAP handed out for that side.
        /// </summary>
        private bool _MainBuildLocked;
        private bool _SimuBuildLocked;
        /// <summary>
        /// Per-side build state: WaitingForFinish from the start of a build until a PAP or the
        /// second null arrives, then OK or BuildError.
        /// </summary>
        BuildResult _MainBuildResult;
        BuildResult _SimuBuildResult;
        #endregion

        /// <summary>
        /// Both projects are required. Each one gets its own SimulatorBuilder, and the manager
        /// subscribes to the builders' finish and message events and to the projects' change events
        /// before any build can start.
        /// </summary>
        public SimulatorBuildMan(iProject mainProject, iProject simuProject)
            {
            // exception, wenn Parameter null sind
            if (mainProject == null)
                {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
                }
            if (simuProject == null)
                {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
                }

            // set Project references
            _MainProject = mainProject;
            _SimuProject = simuProject;

            // create Builder references
            _MainBuilder = new SimulatorBuilder(mainProject, null);
            _MainBuilder.Event_BuildFinished += new EventHandler_BuildFinished(_MainBuilder_Event_BuildFinished);
            _MainBuilder.Event_HasMessage += new EventHandler_BuildHasMessage(_MainBuilder_Event_HasMessage);
            _MainProject.EventProjectIsChanged += new DelegateProjectIsChanged(_Project_EventProjectMainChanged);

            _SimuBuilder = new SimulatorBuilder(simuProject, null);
            _SimuBuilder.Event_BuildFinished += new EventHandler_BuildFinished(_SimuBuilder_Event_BuildFinished);
            _SimuBuilder.Event_HasMessage += new EventHandler_BuildHasMessage(_SimuBuilder_Event_HasMessage);
            _SimuProject.EventProjectIsChanged += new DelegateProjectIsChanged(_Project_EventProjectSimuChanged);

            // Starting both results at OK rather than WaitingForFinish lets the first
            // fetchMainBuild or fetchSimuBuild call start a build, and keeps FetchBuilds from
            // polling before anything has been started.
            _MainBuildResult = BuildResult.OK;
            _SimuBuildResult = BuildResult.OK;
            }

        /// <summary>
        /// Returns the stored PAP at once without waiting. If the project changed after the last
        /// successful build, a new build is only started, so this read and later ones still return
        /// the older PAP, or null, until the builder's finish event replaces it.
        /// </summary>
        public byte[] PAPMain
            {
            get
                {
                // Example: a change at t=5 s and a last build at t=2 s give Compare < 0 and start
                // a build; if a build is already waiting, fetchMainBuild does nothing. After a
                // failed build the build timestamp stays old, so every read starts a new attempt.
                if (DateTime.Compare(_MainBuildTimestamp, _MainChangedTimestamp) < 0)
                    {
                    fetchMainBuild();
                    }

                if (_PapMain == null)
                    return null;

                return _PapMain.BinData.ToArray();
                }
            }

        /// <summary>
        /// Setting true only raises the flag; reading PAPMain is not blocked, it just keeps
        /// returning the PAP from before the lock.
        /// </summary>
        public bool MainBuildLocked
            {
            get { return _MainBuildLocked; }
            set
                {
                _MainBuildLocked = value;

                if (!_MainBuildLocked)
                    {
                    // wenn vorhanden, übernehme neuen Build
                    if (_PapMainNew != null)
                        {
                        // The held PAP replaces the current one only here, so readers see nothing
                        // that finished during the lock until the lock ends.
                        _PapMain = _PapMainNew;
                        _PapMainNew = null;
                        }

                    // wenn null angefordert wurde, verwerfe noch gespeichertes PAP
                    if (_MainBuildNullRequested)
                        {
                        // This check runs after the held PAP was taken over, so when both are
                        // pending the side ends up with no PAP.
                        _MainBuildNullRequested = false;
                        _PapMain = null;
                        }
                    }
                }
            }

        /// <summary>
        /// Same logic as PAPMain, using the simulator side's timestamps, builder and PAP.
        /// </summary>
        public byte[] PAPSimu
            {
            get
                {
                if (DateTime.Compare(_SimuBuildTimestamp, _SimuChangedTimestamp) < 0)
                    {
                    fetchSimuBuild();
                    }

                if (_PapSimu == null)
                    return null;

                return _PapSimu.BinData.ToArray();
                }
            }

        /// <summary>
        /// Same release order as MainBuildLocked: the held PAP is taken over first, then a pending
        /// null request clears it.
        /// </summary>
        public bool SimuBuildLocked
            {
            get { return _SimuBuildLocked; }
            set
                {
                _SimuBuildLocked = value;

                if (!_SimuBuildLocked)
                    {
                    // wenn vorhanden, übernehme neuen Build
                    if (_PapSimuNew != null)
                        {
                        _PapSimu = _PapSimuNew;
                        _PapSimuNew = null;
                        }

                    // wenn null angefordert wurde, verwerfe noch gespeichertes PAP
                    if (_SimuBuildNullRequested)
                        {
                        _SimuBuildNullRequested = false;
                        _PapSimu = null;
                        }
                    }
                }
            }

        /// <summary>
        /// Logs are exposed as stored, so while a build runs they show that attempt's messages so
        /// far.
        /// </summary>
        public string BuildLogMain
            {
            get { return _BuildLogMain; }
            }

        public string BuildLogSimu
            {
            get { return _BuildLogSimu; }
            }

        /// <summary>
        /// The error lists stay null until a builder first reports, and afterwards hold the entries
        /// that the finish handlers left after removing warnings.
        /// </summary>
        public BuildErrorList BuildErrorsMain
            {
            get { return _BuildErrorsMain; }
            }

        public BuildErrorList BuildErrorsSimu
            {
            get { return _BuildErrorsSimu; }
            }


        /// <summary>
        /// Blocks the calling thread until both sides have a result, and returns true only if both
        /// builds produced a PAP. The results are set only by the finish handlers, so the loop ends
        /// once those handlers have run for both sides, including a side's retry.
        /// </summary>
        public bool FetchBuilds()
            {
            fetchMainBuild();
            fetchSimuBuild();

            // Example: main finishes after 120 ms while simu returns null, retries and fails after
            // about 400 ms; the loop sleeps about eight times and then returns false.
            while (_MainBuildResult == BuildResult.WaitingForFinish ||
                   _SimuBuildResult == BuildResult.WaitingForFinish)
                {
                Thread.Sleep(50);
                }
            // Main OK with simu BuildError still returns false, even though PAPMain now holds a
            // fresh PAP.
            return _MainBuildResult == BuildResult.OK &&
                   _SimuBuildResult == BuildResult.OK;
            }

        #region Private Methods
        /// <summary>
        /// Starts a build unless one is already waiting, so repeated PAPMain reads during a build
        /// don't stack builds.
        /// </summary>
        private void fetchMainBuild()
            {
            if (_MainBuildResult != BuildResult.WaitingForFinish)
                {
                _MainBuildResult = BuildResult.WaitingForFinish;
                // The log is cleared before Start so the new build's messages aren't appended to
                // the previous build's text.
                _BuildLogMain = string.Empty;
                _MainBuilder.Start();
                }
            }

        private void fetchSimuBuild()
            {
            if (_SimuBuildResult != BuildResult.WaitingForFinish)
                {
                _SimuBuildResult = BuildResult.WaitingForFinish;
                _BuildLogSimu = string.Empty;
                _SimuBuilder.Start();
                }
            }

        /// <summary>
        /// Each message is prefixed by a line break, so after a reset the log starts with one;
        /// messages A and B give NewLine + A + NewLine + B.
        /// </summary>
        private void _MainBuilder_Event_HasMessage(object sender, string message)
            {
            _BuildLogMain += System.Environment.NewLine;
            _BuildLogMain += message;
            }

        private void _SimuBuilder_Event_HasMessage(object sender, string message)
            {
            _BuildLogSimu += System.Environment.NewLine;
            _BuildLogSimu += message;
            }

        /// <summary>
        /// Called by the simulator builder when a build ends, with a PAP on success or null on
        /// failure; warnings are removed from the passed list before it is stored as
        /// BuildErrorsSimu.
        /// </summary>
        private void _SimuBuilder_Event_BuildFinished(IModul pap, BuildErrorList errors)
            {
            // Warnungen aus den Errors entfernen
            if (errors != null)
                errors.RemoveAll(be => be.IsWarning);

            // Stored on every finish, also for the first null result that triggers the retry, so
            // BuildErrorsSimu can show that attempt's errors while the retry is still running.
            _BuildErrorsSimu = errors;

            // wurde ein PAP übergeben?
            if (pap != null)
                {
                // Only successful builds move the build timestamp, and it records when the result
                // arrived rather than when the build started.
                _SimuBuildTimestamp = DateTime.Now;

                // wenn gerade ein Upgrade läuft, zwischenspeichern, bis Upgrade beendet ist
                if (_SimuBuildLocked)
                    _PapSimuNew = pap;
                // ansonten übernehmen
                else
                    _PapSimu = pap;


                // Flags setzen
                _SimuBuildResult = BuildResult.OK;
                // Clearing the retry flag here gives the next null result a fresh retry.
                _SecondSimuBuildRequested = false;
                }
            // wurde null übergeben
            else
                {
                // wenn noch kein erneuter Versuch gestartet wurde, nochmal starten und erneuten Versuch registrieren
                if (!_SecondSimuBuildRequested)
                    {
                    // The retry calls the builder directly because fetchSimuBuild would skip Start
                    // while the result is still WaitingForFinish; the result stays waiting through
                    // the retry.
                    _BuildLogSimu = string.Empty;
                    _SimuBuilder.Start();
                    _SecondSimuBuildRequested = true;
                    }
                // wenn schon 2mal null angekommen ist
                else
                    {
                    // wenn gerade ein Upgrade läuft, merken, dass ein null-PAP erhalten wurde, bis Upgrade beendet ist
                    if (_SimuBuildLocked)
                        _SimuBuildNullRequested = true;
                    // ansonten null setzen
                    else
                        _PapSimu = null;

                    // BuildError only once the retry has given null too; while the retry runs the
                    // result stays WaitingForFinish, so FetchBuilds waits for it.
                    _SimuBuildResult = BuildResult.BuildError;
                    }
                }
            }

        /// <summary>
        /// Main-side twin of the simulator finish handler, with the same warning filter, retry,
        /// lock and result handling applied to the main fields.
        /// </summary>
        private void _MainBuilder_Event_BuildFinished(IModul pap, BuildErrorList errors)
            {
            // Warnungen aus Errors entfernen
            if (errors != null)
                errors.RemoveAll(be => be.IsWarning);

            _BuildErrorsMain = errors;

            // wurde ein PAP übergeben?
            if (pap != null)
                {
                _MainBuildTimestamp = DateTime.Now;

                // wenn gerade ein Upgrade läuft, zwischenspeichern, bis Upgrade beendet ist
                if (_MainBuildLocked)
                    _PapMainNew = pap;
                // ansonten übernehmen
                else
                    _PapMain = pap;

                // Flags setzen
                _MainBuildResult = BuildResult.OK;
                _SecondMainBuildRequested = false;
                }
            // wurde null übergeben
            else
                {
                // wenn noch kein erneuter Versuch gestartet wurde, nochmal starten und erneuten Versuch registrieren
                if (!_SecondMainBuildRequested)
                    {
                    _BuildLogMain = string.Empty;
                    _MainBuilder.Start();
                    _SecondMainBuildRequested = true;
                    }
                // wenn schon 2mal null angekommen ist
                else
                    {
                    // wenn gerade ein Upgrade läuft, merken, dass ein null-PAP erhalten wurde, bis Upgrade beendet ist
                    if (_MainBuildLocked)
                        _MainBuildNullRequested = true;
                    // ansonten null setzen
                    else
                        _PapMain = null;

                    // BuildError only once the retry has given null too; while the retry runs the
                    // result stays WaitingForFinish, so FetchBuilds waits for it.
                    _MainBuildResult = BuildResult.BuildError;
                    }
                }
            }


        /// <summary>
        /// The change handlers only record the time; no build starts until PAPMain, PAPSimu or
        /// FetchBuilds is called.
        /// </summary>
        private void _Project_EventProjectMainChanged(object sender)
            {
            _MainChangedTimestamp = DateTime.Now;
            }

        private void _Project_EventProjectSimuChanged(object sender)
            {
            _SimuChangedTimestamp = DateTime.Now;
            }
        #endregion

        #region Subclasses

        /// <summary>
        /// WaitingForFinish blocks new fetches and keeps FetchBuilds polling, while OK and
        /// BuildError are the two outcomes it returns on.
        /// </summary>
        private enum BuildResult {WaitingForFinish,OK, BuildError}
        #endregion

        #region Unit test

        /// <summary>
        /// Nested inside the manager so its tests can read and replace the private builder fields
        /// directly.
        /// </summary>
        [TestFixture]
        private class SimulatorBuildManTest
            {
            /// <summary>
            /// Filled by testHandler_BuilderHasMessage with sender type and message pairs.
            /// </summary>
            private List<KeyValuePair<ProjectType, string>> _ReceivedBuilderMessages = new List<KeyValuePair<ProjectType, string>>();

            [Test]
            public void Test_Constructor()
                {
                SimulatorBuildMan testObj;

                ProjectStub mainPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                ProjectStub simuPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                bool    wasExceptionThrown;

                // Parameter null übergeben
                // ParameterMainProject null
                wasExceptionThrown = false;
                try
                    {
                    testObj = new SimulatorBuildMan(null, simuPrj);
                    }
                catch (Exception ex)
                    {
                    wasExceptionThrown = true;
                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    // The expected errors carry the same numbers 1 and 2 that the constructor
                    // raises for its main and simulator null checks, plus 173.
                    ErrorTestFramework.TestError(ex_fe, new Error(1, 1, 173));
                    }
                Assert.IsTrue(wasExceptionThrown, "Keine exception ausgelöst");


                // Parameter SimuProject null
                wasExceptionThrown = false;
                try
                    {
                    testObj = new SimulatorBuildMan(mainPrj, null);
                    }
                catch (Exception ex)
                    {
                    wasExceptionThrown = true;
                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(ex_fe, new Error(2, 1, 173));
                    }
                Assert.IsTrue(wasExceptionThrown, "Keine exception ausgelöst");


                // Objekt korrekt erstellen?
                testObj = new SimulatorBuildMan(mainPrj, simuPrj);

                // Reads the private builder fields, which works only because the fixture is nested
                // in the manager.
                Assert.IsInstanceOf(typeof(SimulatorBuilder), testObj._MainBuilder, "Main Builder nicht korrekt");
                Assert.IsInstanceOf(typeof(SimulatorBuilder), testObj._SimuBuilder, "Simu Builder nicht korrekt");
                }


            [Test]
            public void Test_ReceiveAndForwardBuilderMessages()
                {
                ProjectStub mainPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                ProjectStub simuPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                SimulatorBuildMan testObj = new SimulatorBuildMan(mainPrj, simuPrj);


                Log log = new Log(LoggingLevel.ALL);
                BuilderStub mainBuilder = new BuilderStub(mainPrj, log);
                BuilderStub simuBuilder = new BuilderStub(simuPrj, log);

                // The manager subscribed its handlers to the real builders in its constructor, so
                // copying them onto the stubs before the swap keeps the stub events wired to the
                // manager.
                copyRegisteredHandlers(testObj._MainBuilder, mainBuilder);
                copyRegisteredHandlers(testObj._SimuBuilder, simuBuilder);
                testObj._MainBuilder = mainBuilder;
                testObj._SimuBuilder = simuBuilder;

                string[] mainMessages = { "MainBuilder: Hi, I am building!", "MainBuilder: Hi, I finished!" };
                string[] simuMessages = { "SimuBuilder: Hi, I am building too!", "SimuBuilder: Hi, I finished as well!" };

                EventTester.FirePublicEvent(testObj._MainBuilder, "Event_HasMessage", testObj._MainBuilder, mainMessages[0]);
                EventTester.FirePublicEvent(testObj._SimuBuilder, "Event_HasMessage", testObj._SimuBuilder, simuMessages[0]);

                EventTester.FirePublicEvent(testObj._MainBuilder, "Event_HasMessage", testObj._MainBuilder, mainMessages[1]);
                EventTester.FirePublicEvent(testObj._SimuBuilder, "Event_HasMessage", testObj._SimuBuilder, simuMessages[1]);

                for (int i = 0; i < mainMessages.Length; i++)
                    {
                    // IndexOf equal to LastIndexOf shows each message was appended exactly once
                    // and not duplicated.
                    int idx = testObj.BuildLogMain.IndexOf(mainMessages[i]);
                    int lastIdx = testObj.BuildLogMain.LastIndexOf(mainMessages[i]);

                    Assert.AreNotEqual(idx, -1, "Builder Nachrichten wurden nicht in BuildLogMain gespeichert");
                    Assert.AreEqual(idx, lastIdx, "Zu viele Builder Nachrichten in BuildLogMain");
                    }

                for (int i = 0; i < simuMessages.Length; i++)
                    {
                    int idx = testObj.BuildLogSimu.IndexOf(simuMessages[i]);
                    int lastIdx = testObj.BuildLogSimu.LastIndexOf(simuMessages[i]);

                    Assert.AreNotEqual(idx, -1, "Builder Nachrichten wurden nicht in BuildLogSimu gespeichert");
                    Assert.AreEqual(idx, lastIdx, "Zu viele Builder Nachrichten in BuildLogSimu");
                    }
                }

            [Test]
            public void Test_ReceiveEvent_NewSimuBuildCreated()
                {
                ProjectStub mainPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                ProjectStub simuPrj = new ProjectStub("Cyvofen_Id_Dev_0");
                SimulatorBuildMan testObj = new SimulatorBuildMan(mainPrj, simuPrj);

                Log log = new Log(LoggingLevel.ALL);
                BuilderStub simuBuilder = new BuilderStub(simuPrj, log);

                copyRegisteredHandlers(testObj._SimuBuilder, simuBuilder);
                testObj._SimuBuilder = simuBuilder;
                // Unlocks explicitly so finished builds go straight into _PapSimu.
                testObj.SimuBuildLocked = false;

                // Test, Objekt korrekt funktioniert
                ((BuilderStub)testObj._SimuBuilder).Test_IsValidBuild = true;

                // Waits the stub's 300 ms build time plus 50 ms, so each Sleep below lets one stub
                // build finish and raise its event.
                TimeSpan waitTimeSpan = TimeSpan.FromMilliseconds(((BuilderStub)testObj._SimuBuilder).Test_BuildGenerationTime + 50);
                int counter = 6;
                for (int i = 0; i < counter; i++)
                    {
                    // No project change event is raised in this test, so this read never starts a
                    // build; only the explicit Start calls produce PAPs.
                    byte[] lastReturn = testObj.PAPSimu;

                    // Start is called on the stub directly, bypassing fetchSimuBuild, so these
                    // builds leave _SimuBuildResult untouched.
                    testObj._SimuBuilder.Start();

                    // warten, bis Buildthread fertig ist
                    Thread.Sleep(waitTimeSpan);

                    // Objekt von Stub wurde trotzdem generiert?
                    IModul modStub = simuPrj.Test_BuildModuleList.Where(mod => mod.ModulNumber == 103).FirstOrDefault();

                    // Each stub build regenerates the project's module list, so module 103 of the
                    // newest list is the PAP the last build delivered.
                    Assert.AreEqual(modStub.BinData, testObj.PAPSimu, "Falscher Simulator PAP wurde in PAPSimu-Property geliefert");
                    // Every module gets 36 random bytes, so consecutive builds almost surely
                    // deliver different data; in the first pass lastReturn is null.
                    Assert.AreNotEqual(lastReturn, testObj.PAPSimu, "Falscher Simulator PAP wurde in PAPSimu-Property geliefert");
                    } // END for (int i = 0; i < counter; i++) // das erzeugen von 6 PAPs, ohne das verwendet wird

                // so tun, als ob Upgrade läuft
                testObj.SimuBuildLocked = true;

                // nochmal ganz normal testen
                ((BuilderStub)testObj._SimuBuilder).Test_IsValidBuild = true;

                counter = 4;
                // Captured while locked; the four builds below go to _PapSimuNew, each one
                // replacing the previously held PAP.
                byte[] fixedReturn = testObj.PAPSimu;
                for (int i = 0; i < counter; i++)
                    {
                    testObj._SimuBuilder.Start();

                    // warten, bis Buildthread fertig ist
                    Thread.Sleep(waitTimeSpan);

                    // Builds finished while locked are held back, so the handed-out PAP stays the
                    // one read before the loop.
                    Assert.AreEqual(fixedReturn, testObj.PAPSimu, "Falscher Simulator PAP wurde geliefert");
                    } // END for (int i = 0; i < counter; i++)

                // dann Upgrade beenden
                testObj.SimuBuildLocked = false;

                // Objekt von Stub wurde übernommen?
                IModul modStubNewer = simuPrj.Test_BuildModuleList.Where(mod => mod.ModulNumber == 103).FirstOrDefault();
                // Unlocking promotes only the last held PAP, which belongs to the newest module
                // list.
                Assert.AreEqual(modStubNewer.BinData, testObj.PAPSimu, "Nach Unlock, sollte PAP aus dem letzten empfangenen SimuBuild geliefert werden");


                // Requests zwischendurch
                testObj.SimuBuildLocked = false;
                ((BuilderStub)testObj._SimuBuilder).Test_MethodStartCalled = false;

                // RequestForInvalidBuild runs one build with a null result but leaves
                // Test_MethodStartCalled alone, so a true value afterwards can only come from the
                // manager's retry calling Start, which then uses Test_IsValidBuild = true.
                fixedReturn = testObj.PAPSimu;
                ((BuilderStub)testObj._SimuBuilder).Test_IsValidBuild = true;
                ((BuilderStub)testObj._SimuBuilder).RequestForInvalidBuild();
                Thread.Sleep(waitTimeSpan);

                Assert.AreEqual(fixedReturn, testObj.PAPSimu, "Falscher Simulator PAP wurde geliefert");
                // After one wait the null result has arrived and the retry is running, so the PAP
                // is still the old one.
                Assert.IsTrue(((BuilderStub)testObj._SimuBuilder).Test_MethodStartCalled, "Start-Methode wurde nicht aufgerufen");

                Thread.Sleep(waitTimeSpan);
                // After the second wait the retry's valid PAP has replaced it.
                Assert.IsNotNull(testObj.PAPSimu, "Falsches PAP wurde von PAPSimu-Property geliefert");

                modStubNewer = simuPrj.Test_BuildModuleList.Where(mod => mod.ModulNumber == 103).FirstOrDefault();
                Assert.AreEqual(modStubNewer.BinData, testObj.PAPSimu, "Falsches PAP wurde von PAPSimu-Property geliefert");


                testObj.SimuBuildLocked = false;
                ((BuilderStub)testObj._SimuBuilder).Test_MethodStartCalled = false;

                // Same sequence with Test_IsValidBuild false: the retry also returns null, and
                // since the retry flag was cleared by the earlier success, this second null clears
                // the unlocked PAP and ends the side in BuildError.
                fixedReturn = testObj.PAPSimu;
                ((BuilderStub)testObj._SimuBuilder).Test_IsValidBuild = false;
                ((BuilderStub)testObj._SimuBuilder).RequestForInvalidBuild();
                Thread.Sleep(waitTimeSpan);

                Assert.AreEqual(fixedReturn, testObj.PAPSimu, "Falscher Simulator PAP wurde geliefert");
                Assert.IsTrue(((BuilderStub)testObj._SimuBuilder).Test_MethodStartCalled, "Start-Methode wurde nicht aufgerufen");

                Thread.Sleep(waitTimeSpan);
                Assert.IsNull(testObj.PAPSimu, "Falsches PAP wurde von PAPSimu-Property geliefert");
                }

            [Test]
            public void Test_SimuProjectHasChanged()
                {
                // wird von _SimuBuild.Test_ReceiveEvent_NewSimuBuildCreated() mit erledigt, da Logik im Konstruktor im Teil-Objekt Simulatorbuilder stattfindet
                }


            #region private helper methods

            /// <summary>
            /// Takes the delegates EventTester finds on the source's three builder events and adds
            /// each one to the same event on the target.
            /// </summary>
            private static void copyRegisteredHandlers(IBuilder source, IBuilder target)
                {
                // kopiere registrierte EventHandler
                var bhp_finish = EventTester.GetRegisteredHandlers(source, "Event_BuildFinished");
                // An event whose lookup returns null is skipped, so the target only gets handlers
                // the source actually had.
                if (bhp_finish != null)
                    {
                    foreach (Delegate d in bhp_finish)
                        {
                        target.Event_BuildFinished += (EventHandler_BuildFinished)d;
                        } // END foreach(Delegate d in bhp_finish)
                    } // END if(bhp_finish != null)

                var bhp_msg = EventTester.GetRegisteredHandlers(source, "Event_HasMessage");
                if (bhp_msg != null)
                    {
                    foreach (Delegate d in bhp_msg)
                        {
                        target.Event_HasMessage += (EventHandler_BuildHasMessage)d;
                        } // END foreach(Delegate d in bhp_msg)
                    } // END if(bhp_msg != null)

                var bhp_prg = EventTester.GetRegisteredHandlers(source, "Event_BuildProgressChanged");
                if (bhp_prg != null)
                    {
                    foreach (Delegate d in bhp_prg)
                        {
                        target.Event_BuildProgressChanged += (EventHandler_BuildProgressChanged)d;
                        } // END foreach(Delegate d in bhp_prg)
                    } // END if(bhp_prg != null)
                }

            private void testHandler_BuilderHasMessage(ProjectType sender, string message)
                {
                _ReceivedBuilderMessages.Add(new KeyValuePair<ProjectType, string>(sender, message));
                }

            /// <summary>
            /// A valid list has five module stubs, the last one numbered 103; an invalid list is
            /// empty, which makes buildWorker deliver a null PAP.
            /// </summary>
            public static ObservableCollection<IModul> Test_GenerateModuleList(bool isListValid)
                {
                int countOfModules = 5;
                ObservableCollection<IModul> resultList = new ObservableCollection<IModul>();

                if (isListValid)
                    {
                    for (int i = 0; i < countOfModules; i++)
                        {
                        resultList.Add(new ModulStub());
                        } // END for(int i = 0; i < countOfModules; i++)


                    // buildWorker takes the last element while the tests look up number 103, so
                    // both refer to this module.
                    resultList[countOfModules - 1].ModulNumber = 103; // Simulator-PAP
                    } // END if (isListValid)

                return resultList;
                }
            #endregion

            #region Testsubklassen

            /// <summary>
            /// Its own event backing field lets RaiseChangedEvent fire EventProjectIsChanged from a
            /// test, and Test_BuildModuleList is written by the builder stub's worker thread and
            /// read by the tests after their waits.
            /// </summary>
            private class ProjectStub : ProjectStubTemplate
                {
                private DelegateProjectIsChanged myEvent;
                public ObservableCollection<IModul> Test_BuildModuleList;

                public ProjectStub()
                    : base()
                    { }
                public ProjectStub(string passiveDeviceId)
                    : base(passiveDeviceId)
                    { }


                public override event DelegateProjectIsChanged EventProjectIsChanged
                    {
                    add { myEvent += value; }
                    remove { myEvent -= value; }
                    }


                /// <summary>
                /// Invokes every subscriber, the manager's change handler included, with this
                /// project as sender; does nothing when none is subscribed.
                /// </summary>
                public void RaiseChangedEvent()
                    {
                    if (myEvent != null)
                        {
                        myEvent(this);
                        }
                    }
                }

            private class ModulStub : Modul_StubTemplate
                {
                /// <summary>
                /// ModulNumber stays 0 until a test sets it, and BinData is fixed per instance once
                /// generated.
                /// </summary>
                uint Test_ModulNumber;
                byte[] _BinData;


                public ModulStub()
                    {
                    // Random content makes each module's data differ with high likelihood, which
                    // the PAP comparisons in the tests depend on.
                    _BinData = generateRandomByteArray(36);
                    }


                public override uint ModulNumber
                    {
                    get { return Test_ModulNumber; }
                    set { Test_ModulNumber = value; }
                    }


                private byte[] generateRandomByteArray(int countOfBytes)
                    {
                    byte[] retval = new byte[countOfBytes];
                    Random dice = new Random();
                    dice.NextBytes(retval);

                    return retval;
                    }
                public override byte[] BinData
                    {
                    get { return _BinData; }
                    }
                }

            /// <summary>
            /// Builds on a new thread for each Start call, sleeping Test_BuildGenerationTime ms and
            /// then raising Event_BuildFinished from that thread, so the manager's finish handler
            /// runs off the test thread.
            /// </summary>
            private class BuilderStub : IBuilder
                {
                iProject _ProjectToBuild;
                public Thread Test_BuildThread;
                public bool Test_IsValidBuild;
                public bool Test_MethodStartCalled;

                public int Test_BuildGenerationTime = 300; // simuliere Buildzeit in ms (sollte mind. größer 200 sein, denn Mindestzeit zw. zwei Builds ist 200 ms)

                public BuilderStub(iProject project, Log log)
                    {
                    _ProjectToBuild = project;
                    }


                #region IBuilder Members

                public void Start()
                    {
                    // Test_IsValidBuild is read below and packed into the thread arguments, so
                    // changing it after Start does not affect a build that has already started.
                    Test_MethodStartCalled = true;

                    /* Idee: wenn Methode aufgerufen wird
                     * 1. Build-Thread erzeugen
                     * 2. Thread mit Argumenten starten
                     * 3. Rückgabe ist sofort fertig
                    */

                    // 1.
                    Test_BuildThread = new Thread(buildWorker);

                    // Each call creates a new thread, so overlapping Start calls run overlapping
                    // builds that each raise the finish event.
                    Test_BuildThread.SetApartmentState(ApartmentState.STA);
                    Test_BuildThread.Name = "Test_ProjectBuilder Thread";

                    // 2.
                    Test_BuildThread.Start(new object[] { _ProjectToBuild, Test_IsValidBuild });
                    }

                /// <summary>
                /// Starts a worker with validity false, regardless of Test_IsValidBuild and without
                /// setting Test_MethodStartCalled.
                /// </summary>
                public void RequestForInvalidBuild()
                    {
                    // 1.
                    Test_BuildThread = new Thread(buildWorker);

                    Test_BuildThread.SetApartmentState(ApartmentState.STA);
                    Test_BuildThread.Name = "Test_ProjectBuilder Thread";

                    // 2.
                    Test_BuildThread.Start(new object[] { _ProjectToBuild, false });
                    }

                public void Stop()
                    {
                    }


                /// <summary>
                /// buf, bug and buh back the three events, and every add and remove uses a
                /// compare-exchange loop instead of a lock.
                /// </summary>
                EventHandler_BuildProgressChanged buf;
                public event EventHandler_BuildProgressChanged Event_BuildProgressChanged
                    {
                    add
                        {
                        EventHandler_BuildProgressChanged saveHandler2;
                        EventHandler_BuildProgressChanged currHandler2 = buf;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildProgressChanged newHandler = (EventHandler_BuildProgressChanged)Delegate.Combine(saveHandler2, value);
                            // CompareExchange stores the new delegate only if buf still holds the
                            // value read before combining; otherwise another thread changed it,
                            // the returned current value is taken, and the loop combines again.
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildProgressChanged>(ref buf, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    remove
                        {
                        EventHandler_BuildProgressChanged saveHandler2;
                        EventHandler_BuildProgressChanged currHandler2 = buf;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildProgressChanged newHandler = (EventHandler_BuildProgressChanged)Delegate.Remove(saveHandler2, value);
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildProgressChanged>(ref buf, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    }

                /// <summary>
                /// Same compare-exchange loop as the progress event, applied to bug; buildWorker
                /// invokes this field directly.
                /// </summary>
                EventHandler_BuildFinished bug;
                public event EventHandler_BuildFinished Event_BuildFinished
                    {
                    add
                        {
                        EventHandler_BuildFinished saveHandler2;
                        EventHandler_BuildFinished currHandler2 = bug;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildFinished newHandler = (EventHandler_BuildFinished)Delegate.Combine(saveHandler2, value);
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildFinished>(ref bug, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    remove
                        {
                        EventHandler_BuildFinished saveHandler2;
                        EventHandler_BuildFinished currHandler2 = bug;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildFinished newHandler = (EventHandler_BuildFinished)Delegate.Remove(saveHandler2, value);
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildFinished>(ref bug, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    }

                /// <summary>
                /// Same loop applied to buh; the stub never raises this event itself.
                /// </summary>
                EventHandler_BuildHasMessage buh;
                public event EventHandler_BuildHasMessage Event_HasMessage
                    {
                    add
                        {
                        EventHandler_BuildHasMessage saveHandler2;
                        EventHandler_BuildHasMessage currHandler2 = buh;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildHasMessage newHandler = (EventHandler_BuildHasMessage)Delegate.Combine(saveHandler2, value);
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildHasMessage>(ref buh, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    remove
                        {
                        EventHandler_BuildHasMessage saveHandler2;
                        EventHandler_BuildHasMessage currHandler2 = buh;

                        do
                            {
                            saveHandler2 = currHandler2;
                            EventHandler_BuildHasMessage newHandler = (EventHandler_BuildHasMessage)Delegate.Remove(saveHandler2, value);
                            currHandler2 = System.Threading.Interlocked.CompareExchange<EventHandler_BuildHasMessage>(ref buh, newHandler, saveHandler2);
                            } while (currHandler2 != saveHandler2);
                        }
                    }
                #endregion

                /// <summary>
                /// Thread body for Start and RequestForInvalidBuild; args holds the project and the
                /// validity flag packed by the caller, and the project must be a ProjectStub or the
                /// cast throws.
                /// </summary>
                private void buildWorker(object args)
                    {
                    ProjectStub simuProj = (ProjectStub)((object[])args)[0];
                    bool isListValid = (bool)((object[])args)[1];

                    // The sleep keeps the build running long enough that tests can read PAPSimu
                    // while a build is still unfinished.
                    Thread.Sleep(Test_BuildGenerationTime);
                    // Replaces the project's list on every build, so a test reading
                    // Test_BuildModuleList before the build has finished still sees the previous
                    // list.
                    simuProj.Test_BuildModuleList = Test_GenerateModuleList(isListValid);
                    // wenn generierte Liste gültig ist, dann gibt es das "aktuelle" PAP, ansonsten ein null-PAP
                    IModul pap = null;
                    if (isListValid)
                        pap = simuProj.Test_BuildModuleList[simuProj.Test_BuildModuleList.Count - 1];

                    // The finish event is raised with a null error list, so the manager skips its
                    // warning filter and sets its error list to null.
                    if (bug != null)
                        {
                        bug.Invoke(pap, null);
                        }
                    }
                }
            #endregion
            }
        #endregion
        }
    }
