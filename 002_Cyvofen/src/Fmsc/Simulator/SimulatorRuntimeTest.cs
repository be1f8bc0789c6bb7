using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Fmsc.Simulator.Memory;

#if DEBUG

namespace Cyvofen.Fmsc.Simulator
{
    [TestFixture]
    public class SimulatorRuntimeTest
    {
        public enum CallType : int
        { 
            FetchBuilds = 0,
            SetBuildLockedSimu,
            SetBuildLockedMain,
            GetPapSimu,
            GetPapMain,
            StartTimer,
            UpdateTimer,
            ResetTimer,
            ProcessPap
        }
        public class RuntimeCall
        {
            public CallType CallMethod;
            public Object[] Arguments;
        }

        public class SimulatorBuildManStub : SimulatorBuildManStubTemplate
        {
            private List<RuntimeCall> _RuntimeCalls;
            public bool Test_FetchbuildsReturns = false;
            private bool _SimuBuildLocked = false;
            private bool _MainBuildLocked = false;
            public int SimuPapGetCountBeforeNull = 0;
            private int SimuPapGetCount = 0;
            public byte[] Test_PAPSimu;
            public byte[] Test_PAPMain;

            public SimulatorBuildManStub(List<RuntimeCall> runtimeCalls) : base()
            {
                _RuntimeCalls = runtimeCalls;
            }

            public override bool FetchBuilds()
            {
                _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.FetchBuilds });
                return Test_FetchbuildsReturns;
            }

            public override bool SimuBuildLocked
            {
                get
                {
                    return _SimuBuildLocked;
                }
                set
                {
                    _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.SetBuildLockedSimu, Arguments = new Object[] { value } });
                    _SimuBuildLocked = value;
                }
            }

            public override bool MainBuildLocked
            {
                get
                {
                    return _MainBuildLocked;
                }
                set
                {
                    _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.SetBuildLockedMain, Arguments = new Object[] { value } });
                    _MainBuildLocked = value;
                }
            }

            public override byte[] PAPSimu
            {
                get
                {
                    _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.GetPapSimu });
                    byte[] back = Test_PAPSimu;
                    SimuPapGetCount++;
                    if (SimuPapGetCount == SimuPapGetCountBeforeNull)
                    {
                        Test_PAPSimu = null;
                    }
                    return back;
                }
            }

            public override byte[] PAPMain
            {
                get
                {
                    _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.GetPapMain });
                    return Test_PAPMain;
                }
            }
        }

        public class SimulatorTimerManStub : SimulatorTimerManStubTemplate
        {
            List<RuntimeCall> _RuntimeCalls;
            private bool _skip;

            public SimulatorTimerManStub(List<RuntimeCall> runtimeCalls) : base()
            {
                _RuntimeCalls = runtimeCalls;
            }
            public override void Start(ProjectType projType)
            {
                _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.StartTimer, Arguments = new object[]{projType} });
            }
            public override void Update(ProjectType projType)
            {
                _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.UpdateTimer, Arguments = new object[] { projType } });
            }
            public override void Reset(ProjectType projType)
            {
                _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.ResetTimer, Arguments = new object[] { projType } });
            }

            public override bool IsSkipTimerstepAllowed
            {
                get
                {
                    return _skip;
                }
                set
                {
                    _skip = value;
                }
            }
        }

        public class SimulatorPapInterpreterStub : SimulatorPapInterpreterStubTemplate
        {
            List<RuntimeCall> _RuntimeCalls;
            private uint _PapProcessTime;

            public SimulatorPapInterpreterStub(List<RuntimeCall> runtimeCalls, uint papProcessTime) : base()
            {
                _RuntimeCalls = runtimeCalls;
                _PapProcessTime = papProcessTime;
            }

            public override void ProcessPAP(ProjectType projType, byte[] pap)
            {
                _RuntimeCalls.Add(new RuntimeCall() { CallMethod = CallType.ProcessPap, Arguments = new object[] { projType, pap } });
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds((double)_PapProcessTime));
            }
        }

        public class AccessManagementStub : AccessManagementStubTemplate
        {
            public bool Test_IsLockCalled = false;
            public bool Test_IsUnlockCalled = false;

            public AccessManagementStub() : base() { }

            public override void Lock()
            {
                Test_IsLockCalled = true;
            }

            public override void Unlock()
            {
                Test_IsUnlockCalled = true;
            }
        }

        public class SimulatorDebugDataManStub : SimulatorDebugDataManStubTemplate
        {
            public SimulatorDebugDataManStub() : base() { }
        }

        public class SimulatorDeviceIoStub : SimulatorDeviceIoStubTemplate
        {
            public SimulatorDeviceIoStub() : base() { }
        }

        public class SimulatorAppMemoryStub : SimulatorAppMemoryStubTemplate
        {
            public SimulatorAppMemoryStub() : base() { }
        }

        public class SimulatorModuleRunerStub : SimulatorModuleRunnerStubTemplate
        {
            public SimulatorModuleRunerStub() : base() { }
        }

        public class ProjectDebugStub : ProjectDebugStubTemplate
        {
            public bool Test_IsStarted = false;
            public IDebugData Test_DebugData = null;
            public override void Start(IDebugData debugData)
            {
                Test_IsStarted = true;
                Test_DebugData = debugData;
            }

            public override void Stop()
            {
                Test_IsStarted = false;
            }
        }

        private uint _PapProcessTime = 200;

        private List<RuntimeCall> _SimulatorRuntimeCalls;
        private SimulatorTimerManStub _TimerManager;
        private SimulatorBuildManStub _BuildManager;
        private SimulatorPapInterpreterStub _PapInterpreter;
        private ProjectDebugStub _MainProjectDebug;
        private ProjectDebugStub _SimuProjectDebug;
        private SimulatorDebugDataManStub _MainDebugDataManager;
        private SimulatorDebugDataManStub _SimuDebugDataManager;

        private SimulatorRuntime _Cut;

        [SetUp]
        public void Setup()
        {
            _SimulatorRuntimeCalls = new List<RuntimeCall>();
            _TimerManager = new SimulatorTimerManStub(_SimulatorRuntimeCalls);
            _BuildManager = new SimulatorBuildManStub(_SimulatorRuntimeCalls);
            _PapInterpreter = new SimulatorPapInterpreterStub(_SimulatorRuntimeCalls, _PapProcessTime);
            _MainProjectDebug = new ProjectDebugStub();
            _SimuProjectDebug = new ProjectDebugStub();
            _MainDebugDataManager = new SimulatorDebugDataManStub();
            _SimuDebugDataManager = new SimulatorDebugDataManStub();
            byte[] mainPap = { 0x01, 0x05, 0x17, (byte)'3' };
            byte[] simuPap = { 0x86, 0x20, 0x2B, 0x2A };
            _BuildManager.Test_PAPMain = mainPap;
            _BuildManager.Test_PAPSimu = simuPap;
            _Cut = new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
        }
        [Test]
        public void Test_Constructor()
        {
            #region Constructor - Execution
            FE_ErrorException feErrormixException1, feErrormixException2, feErrormixException3;
            FE_ErrorException feErrormixException4, feErrormixException5, feErrormixException7, feErrormixException8;
            try
            {
                new SimulatorRuntime(null, _BuildManager, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-1");
            }
            catch (Exception ex)
            {
                feErrormixException1 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException1, new Error(1, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, null, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-2");
            }
            catch (Exception ex)
            {
                feErrormixException2 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException2, new Error(2, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, _BuildManager, null, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-3");
            }
            catch (Exception ex)
            {
                feErrormixException3 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException3, new Error(3, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, null, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-5");
            }
            catch (Exception ex)
            {
                feErrormixException5 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException5, new Error(5, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProjectDebug, null, _MainDebugDataManager, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-6");
            }
            catch (Exception ex)
            {
                feErrormixException4 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException4, new Error(6, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, null, _SimuDebugDataManager);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-7");
            }
            catch (Exception ex)
            {
                feErrormixException7 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException7, new Error(7, 1, 191));
            }
            try
            {
                new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, null);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-8");
            }
            catch (Exception ex)
            {
                feErrormixException8 = ex as FE_ErrorException;
                ErrorTestFramework.TestError(feErrormixException8, new Error(8, 1, 191));
            }
            #endregion
        }

        [Test]
        public void Test_Start_OK()
        {
            #region Start_OK - Preparation
            _Cut = new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProjectDebug, _SimuProjectDebug, _MainDebugDataManager, _SimuDebugDataManager);
            _BuildManager.Test_FetchbuildsReturns = true;
            string receivedMessageId = string.Empty;
            _Cut.EventSimulatorHasMessage += s => { receivedMessageId = s; };
            #endregion
            #region Start_OK - Execution
            _Cut.Start();
            System.Threading.Thread.Sleep(100);
            #endregion
            #region Start_OK - Postconditions
            Assert.AreEqual("Cyvofen_Id_Simulator_Runtime_SimulationStarted", receivedMessageId, "Event HasMessage wurde nicht ausgelöst oder wurde ausgelöst mit falsche Meldung");
            Assert.AreEqual(CallType.FetchBuilds, _SimulatorRuntimeCalls[0].CallMethod, "Methode FetchBuilds() in SimulatorBuildManager wurde nicht angerufen");
            Assert.IsTrue(_MainProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug wurde nicht angerufen");
            Assert.IsTrue(_SimuProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug wurde nicht angerufen");
            Assert.AreEqual(_MainDebugDataManager, _MainProjectDebug.Test_DebugData, "Falschen DebugDataManager wurde angepasst");
            Assert.AreEqual(_SimuDebugDataManager, _SimuProjectDebug.Test_DebugData, "Falschen DebugDataManager wurde angepasst");
            Assert.AreEqual(CallType.StartTimer, _SimulatorRuntimeCalls[1].CallMethod, "SimulatorTimerMan.Stop() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[1].Arguments[0], "Falsches Projekt-Typ wurde and Stop() Methode übergegeben");
            Assert.AreEqual(CallType.StartTimer, _SimulatorRuntimeCalls[2].CallMethod, "SimulatorTimerMan.Start() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[2].Arguments[0], "Falsches Projekt-Typ wurde an Start() Methode übergegeben");

            int loopcount = 3;
            TimeSpan maxDelay = TimeSpan.FromMilliseconds(2 * _PapProcessTime * loopcount + 100);
            System.Threading.Thread.Sleep(maxDelay);
            int papBlockLen = 10;
            for (int loop = 0; loop < loopcount; loop++)
            {
                Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[loop * papBlockLen + 3].CallMethod, "Simulator Build wurde nicht gesperrt");
                Assert.AreEqual(true, (bool)_SimulatorRuntimeCalls[loop * papBlockLen + 3].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
                Assert.AreEqual(CallType.GetPapSimu, _SimulatorRuntimeCalls[loop * papBlockLen + 4].CallMethod, "PAPSImu wurde nicht von BuildMan gelesen");
                Assert.AreEqual(CallType.ProcessPap, _SimulatorRuntimeCalls[loop * papBlockLen + 5].CallMethod, "SimulatorPapInterpreter.ProcessPap() wurde nicht angerufen");
                Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[loop * papBlockLen + 5].Arguments[0], "Falsches Projekt-Typ wurde in der ProcessPap() Methode übergegeben");
                Assert.AreEqual(_BuildManager.Test_PAPSimu, (byte[])_SimulatorRuntimeCalls[loop * papBlockLen + 5].Arguments[1], "Falsche PAP-Daten wurde in der ProcessPap() Methode übergegeben");
                Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[loop * papBlockLen + 6].CallMethod, "Simulator Build wurde nicht entgesperrt");
                Assert.AreEqual(false, (bool)_SimulatorRuntimeCalls[loop * papBlockLen + 6].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
                Assert.AreEqual(CallType.SetBuildLockedMain, _SimulatorRuntimeCalls[loop * papBlockLen + 7].CallMethod, "Build wurde nicht gesperrt");
                Assert.AreEqual(true, (bool)_SimulatorRuntimeCalls[loop * papBlockLen + 7].Arguments[0], "BuildLocked wurde mit dem falschen Wert gesetzt");
                Assert.AreEqual(CallType.GetPapMain, _SimulatorRuntimeCalls[loop * papBlockLen + 8].CallMethod, "PAPMain wurde nicht von BuildMan gelesen");
                Assert.AreEqual(CallType.ProcessPap, _SimulatorRuntimeCalls[loop * papBlockLen + 9].CallMethod, "SimulatorPapInterpreter.ProcessPap() wurde nicht angerufen");
                Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[loop * papBlockLen + 9].Arguments[0], "Falsches Projekt-Typ wurde in der ProcessPap() Methode übergegeben");
                Assert.AreEqual(_BuildManager.Test_PAPMain, (byte[])_SimulatorRuntimeCalls[loop * papBlockLen + 9].Arguments[1], "Falsche PAP-Daten wurde in der ProcessPap() Methode übergegeben");
                Assert.AreEqual(CallType.SetBuildLockedMain, _SimulatorRuntimeCalls[loop * papBlockLen + 10].CallMethod, " Build wurde nicht entgesperrt");
                Assert.AreEqual(false, (bool)_SimulatorRuntimeCalls[loop * papBlockLen + 10].Arguments[0], "BuildLocked wurde mit dem falschen Wert gesetzt");
                Assert.AreEqual(CallType.UpdateTimer, _SimulatorRuntimeCalls[loop * papBlockLen + 11].CallMethod, "SimulatorTimerMan.Update() Methode wurde nicht angerufen");
                Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[loop * papBlockLen + 11].Arguments[0], "Falsches Projekt-Typ wurde and Update() Methode übergegeben");
                Assert.AreEqual(CallType.UpdateTimer, _SimulatorRuntimeCalls[loop * papBlockLen + 12].CallMethod, "SimulatorTimerMan.Update() Methode wurde nicht angerufen");
                Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[loop * papBlockLen + 12].Arguments[0], "Falsches Projekt-Typ wurde and Update() Methode übergegeben");
            }
            _Cut.Stop();
            #endregion
        }

        [Test]
        [RequiresThread()]
        public void Test_Start_InvalidBuildOnStart()
        {
            #region Start_InvalidBuildOnStart - Preparation
            string messageText = "Error text from Builder";
            Messages.Global = new MessagesStubTemplate(new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Cyvofen_Id_Simulator_Runtime_SimuStoppedBuildsAreInvalid", messageText)
            });
            _BuildManager.Test_FetchbuildsReturns = false;
            string receivedMessage = string.Empty;
            _Cut.EventSimulatorStoppedWithMessage += (s, mbe, sbe) => { receivedMessage = s; };
            #endregion
            #region Start_InvalidBuildOnStart - Execution
            _Cut.Start();
            TimeSpan maxDelay = TimeSpan.FromMilliseconds(2 * _PapProcessTime + 100);
            System.Threading.Thread.Sleep(maxDelay);
            #endregion
            #region Start_InvalidBuildOnStart - Postconditions
            Assert.AreEqual(CallType.FetchBuilds, _SimulatorRuntimeCalls[0].CallMethod, "Methode FetchBuilds() in SimulatorBuildManager wurde nicht angerufen");
            Assert.IsTrue(receivedMessage.Contains(messageText), "Event EventSimulatorStoppedWithMessage wurde nicht ausgelöst oder wurde ausgelöst mit falsche Meldung");
            Assert.AreEqual(3, _SimulatorRuntimeCalls.Count, "SimulationRuntime wurde gelaufen trotz ungültig Build");
            Assert.IsFalse(_MainProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug sollte nicht angerufen werden");
            Assert.IsFalse(_SimuProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug sollte nicht angerufen werden");
            Assert.IsFalse(_Cut.IsRunning, "IsRunning-Property soll auf false gesetzt werden");
            #endregion
        }

        [Test]
        public void Test_Start_InvalidSimuBuildReceivedDuringRun()
        {
            #region Start_InvalidSimuBuildReceivedDuringRun - Preparation
            string messageText = "Error text from Builder";
            Messages.Global = new MessagesStubTemplate(new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("Cyvofen_Id_Simulator_Runtime_SimuStoppedInvalidSimuBuildReceived", messageText)
            });
            byte[] mainPap = { 0x01, 0x05, 0x17, (byte)'3' };
            byte[] simuPap = { 0x86, 0x20, 0x2B, 0x2A };
            _BuildManager.Test_PAPMain = mainPap;
            _BuildManager.Test_PAPSimu = simuPap;
            _BuildManager.Test_FetchbuildsReturns = true;
            string receivedMessage = string.Empty;
            _Cut.EventSimulatorStoppedWithMessage += (s, mbe, sbe) => { receivedMessage = s; };
            _BuildManager.SimuPapGetCountBeforeNull = 1;
            #endregion
            #region Start_InvalidSimuBuildReceivedDuringRun - Execution
            _Cut.Start();
            TimeSpan maxDelay = TimeSpan.FromMilliseconds(_PapProcessTime + 100);
            System.Threading.Thread.Sleep(maxDelay);
            #endregion
            #region Start_InvalidSimuBuildReceivedDuringRun - Postconditions
            Assert.AreEqual(CallType.FetchBuilds, _SimulatorRuntimeCalls[0].CallMethod, "Methode FetchBuilds() in SimulatorBuildManager wurde nicht angerufen");
            Assert.IsTrue(_MainProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug wurde nicht angerufen");
            Assert.IsTrue(_SimuProjectDebug.Test_IsStarted, "Start() Methode in ProjectDebug wurde nicht angerufen");
            Assert.AreEqual(CallType.StartTimer, _SimulatorRuntimeCalls[1].CallMethod, "SimulatorTimerMan.Stop() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[1].Arguments[0], "Falsches Projekt-Typ wurde and Stop() Methode übergegeben");
            Assert.AreEqual(CallType.StartTimer, _SimulatorRuntimeCalls[2].CallMethod, "SimulatorTimerMan.Start() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[2].Arguments[0], "Falsches Projekt-Typ wurde an Start() Methode übergegeben");
            System.Threading.Thread.Sleep(maxDelay);
            Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[3].CallMethod, "Simulator Build wurde nicht gesperrt");
            Assert.AreEqual(true, (bool)_SimulatorRuntimeCalls[3].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
            Assert.AreEqual(CallType.GetPapSimu, _SimulatorRuntimeCalls[4].CallMethod, "PAPSImu wurde nicht von BuildMan gelesen");
            Assert.AreEqual(CallType.ProcessPap, _SimulatorRuntimeCalls[5].CallMethod, "SimulatorPapInterpreter.ProcessPap() wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[5].Arguments[0], "Falsches Projekt-Typ wurde in der ProcessPap() Methode übergegeben");
            Assert.AreEqual(simuPap, (byte[])_SimulatorRuntimeCalls[5].Arguments[1], "Falsche PAP-Daten wurde in der ProcessPap() Methode übergegeben");
            Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[6].CallMethod, "Simulator Build wurde nicht entgesperrt");
            Assert.AreEqual(false, (bool)_SimulatorRuntimeCalls[6].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
            Assert.AreEqual(CallType.SetBuildLockedMain, _SimulatorRuntimeCalls[7].CallMethod, "Main Build wurde nicht gesperrt");
            Assert.AreEqual(CallType.GetPapMain, _SimulatorRuntimeCalls[8].CallMethod, "PAPMain wurde nicht von BuildMan gelesen");
            Assert.AreEqual(CallType.ProcessPap, _SimulatorRuntimeCalls[9].CallMethod, "SimulatorPapInterpreter.ProcessPap() wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[9].Arguments[0], "Falsches Projekt-Typ wurde in der ProcessPap() Methode übergegeben");
            Assert.AreEqual(mainPap, (byte[])_SimulatorRuntimeCalls[9].Arguments[1], "Falsche PAP-Daten wurde in der ProcessPap() Methode übergegeben");
            Assert.AreEqual(CallType.SetBuildLockedMain, _SimulatorRuntimeCalls[10].CallMethod, "Main Build wurde nicht entgesperrt");
            Assert.AreEqual(false, (bool)_SimulatorRuntimeCalls[10].Arguments[0], "MainBuildLocked wurde mit dem falschen Wert gesetzt");
            Assert.AreEqual(CallType.UpdateTimer, _SimulatorRuntimeCalls[11].CallMethod, "SimulatorTimerMan.Stop() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[11].Arguments[0], "Falsches Projekt-Typ wurde an Stop() Methode übergegeben");
            Assert.AreEqual(CallType.UpdateTimer, _SimulatorRuntimeCalls[12].CallMethod, "SimulatorTimerMan.Stop() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[12].Arguments[0], "Falsches Projekt-Typ wurde an Stop() Methode übergegeben");
            Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[13].CallMethod, "Simulator Build wurde nicht gesperrt");
            Assert.AreEqual(true, (bool)_SimulatorRuntimeCalls[13].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
            Assert.AreEqual(CallType.GetPapSimu, _SimulatorRuntimeCalls[14].CallMethod, "PAPSImu wurde nicht von BuildMan gelesen");
            Assert.AreEqual(CallType.SetBuildLockedSimu, _SimulatorRuntimeCalls[15].CallMethod, "Simulator Build wurde nicht entgesperrt");
            Assert.AreEqual(false, (bool)_SimulatorRuntimeCalls[15].Arguments[0], "SimuBuildLocked wurde mit dem falschen Wert gesetzt");
            maxDelay = TimeSpan.FromMilliseconds(2 * _PapProcessTime + 100);
            System.Threading.Thread.Sleep(maxDelay);
            Assert.IsTrue(receivedMessage.Contains(messageText), "Event EventSimulatorStoppedWithMessage wurde nicht ausgelöst oder wurde ausgelöst mit falsche Meldung");
            Assert.AreEqual(CallType.GetPapMain, _SimulatorRuntimeCalls[16].CallMethod, "PAPMain wurde nicht von BuildMan gelesen");
            Assert.AreEqual(CallType.GetPapSimu, _SimulatorRuntimeCalls[17].CallMethod, "PAPSImu wurde nicht von BuildMan gelesen");
            Assert.AreEqual(CallType.ResetTimer, _SimulatorRuntimeCalls[18].CallMethod, "SimulatorTimerMan.Reset() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[18].Arguments[0], "Falsches Projekt-Typ wurde an Reset() Methode übergegeben");
            Assert.AreEqual(CallType.ResetTimer, _SimulatorRuntimeCalls[19].CallMethod, "SimulatorTimerMan.Reset() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[19].Arguments[0], "Falsches Projekt-Typ wurde an Reset() Methode übergegeben");
            Assert.AreEqual(20, _SimulatorRuntimeCalls.Count, "SimulationRuntime wurde gelaufen trotz ungültig Build");
            Assert.IsFalse(_MainProjectDebug.Test_IsStarted, "Stop() Methode in ProjectDebug wurde nicht angerufen");
            Assert.IsFalse(_SimuProjectDebug.Test_IsStarted, "Stop() Methode in ProjectDebug wurde nicht angerufen");
            #endregion
        }

        [Test]
        [STAThread()]
        public void Test_IsRunningProperty()
        {
            #region IsRunningProperty - Preparation
            _BuildManager.Test_FetchbuildsReturns = true;
            #endregion
            #region IsRunningProperty - Execution
            Assert.IsFalse(_Cut.IsRunning, "IsRunning-Property liefert TRUE obwohl SimulationRuntime wurde noch nicht gestartet");
            _Cut.Start();
            TimeSpan shortDelay = TimeSpan.FromMilliseconds(_PapProcessTime / 2);
            System.Threading.Thread.Sleep(shortDelay);
            #endregion
            #region IsRunningProperty - Postconditions
            Assert.IsTrue(_Cut.IsRunning, "IsRunning-Property liefert FALSE obwohl SimulationRuntime wurde gestartet");
            _Cut.Stop();
            shortDelay = TimeSpan.FromMilliseconds(_PapProcessTime + 100);
            System.Threading.Thread.Sleep(shortDelay);
            Assert.IsFalse(_Cut.IsRunning, "IsRunning-Property liefert FALSE obwohl SimulationRuntime wurde gestopped");
            #endregion
        }

        [Test]
        public void Test_Stop()
        {
            #region Stop - Preparation
            _BuildManager.Test_FetchbuildsReturns = true;
            _Cut.Start();
            TimeSpan shortDelay = TimeSpan.FromMilliseconds(_PapProcessTime + 100);
            System.Threading.Thread.Sleep(shortDelay);
            string receivedMessageId = string.Empty;
            _Cut.EventSimulatorHasMessage += s => { receivedMessageId = s; };
            #endregion
            #region Stop - Execution
            _Cut.Stop();
            shortDelay = TimeSpan.FromMilliseconds(2 * _PapProcessTime + 100);
            System.Threading.Thread.Sleep(shortDelay);
            #endregion
            #region Stop - Postconditions
            Assert.IsFalse(_BuildManager.SimuBuildLocked);
                 
            int indexOffset = _SimulatorRuntimeCalls.Count - 1;
            Assert.AreEqual(CallType.ResetTimer, _SimulatorRuntimeCalls[indexOffset - 1].CallMethod, "SimulatorTimerMan.Reset() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.MainProject, (ProjectType)_SimulatorRuntimeCalls[indexOffset - 1].Arguments[0], "Falsches Projekt-Typ wurde an Reset() Methode übergegeben");
            Assert.AreEqual(CallType.ResetTimer, _SimulatorRuntimeCalls[indexOffset].CallMethod, "SimulatorTimerMan.Reset() Methode wurde nicht angerufen");
            Assert.AreEqual(ProjectType.SimulatorProject, (ProjectType)_SimulatorRuntimeCalls[indexOffset].Arguments[0], "Falsches Projekt-Typ wurde an Reset() Methode übergegeben");
            Assert.IsFalse(_MainProjectDebug.Test_IsStarted, "Stop() Methode in ProjectDebug wurde nicht angerufen");
            Assert.IsFalse(_SimuProjectDebug.Test_IsStarted, "Stop() Methode in ProjectDebug wurde nicht angerufen");
            Assert.AreEqual("Cyvofen_Id_Simulator_Runtime_SimulationStopped", receivedMessageId, "Event HasMessage wurde nicht ausgelöst oder wurde ausgelöst mit falsche Meldung");
            #endregion

        }
    }
}
#endif
