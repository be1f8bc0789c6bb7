/*
 * Tests SimulatorTimerMan against a SimulatorResourcesStub, which records each resource call
 * instead of managing real timers. Each test builds a manager on a fresh stub, drives it through
 * InitializeTimers, Start, Update or Reset, and then queries the stub's lists with LINQ to check
 * which project, timer number and call count reached the resources. The two private templates
 * clear the stub's lists first, so the main project and the simulator project can be checked one
 * after the other on the same manager. The Update test depends on real wall-clock time through
 * Thread.Sleep.
 */
using System;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Fmsc.Simulator.Managers;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Klasse zum Testen des <c>SimulatorTimerMan</c>
    /// Das verwendete ISimulatorResources wird durch einen Stub mit aufzeichnendem Verhalten ersetzt.
    /// </summary>
    [TestFixture]
    public class SimulatorTimerManTest
    {
        /// <summary>
        /// Checks that a null resources argument is rejected, and that any non-null stub keeps the
        /// interval it was given.
        /// </summary>
        [Test]
        public void Test_KonstruktorWithoutTimer()
        {
            SimulatorTimerMan cut=null;

            try
            {
                cut = new SimulatorTimerMan(null, 0);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-1");
            }
            catch (Exception e)
            {
                // The as cast gives null for any exception that is not an FE_ErrorException,
                // including the one Assert.Fail throws. The 186 in the expected error matches the
                // number the manager passes to its ErrorConfig.
                Cyvofen.Core.Errorhandling.FE_ErrorException fE = e as Core.Errorhandling.FE_ErrorException;
                Core.Errorhandling.ErrorTestFramework.TestError(fE, new Core.Errorhandling.Error(1, 1, 186));
            }

            // The manager does no range check on the interval, so every value here, from 1 to
            // 5000, must come back unchanged.
            uint[] timerIntervalVariationen = { 1, 5, 20, 100, 5000 };
            foreach (uint timerInterval in timerIntervalVariationen)
            {
                cut = new SimulatorTimerMan(new SimulatorResourcesStub(), timerInterval);
                Assert.AreEqual(timerInterval, cut.TimerInterval, "Der übergebene Wert ist nicht über die entsprechende Property verfügbar");
            }
        }

        /// <summary>
        /// Each InitializeTimers call should reach the stub as exactly one CreateTimerResources
        /// request for that project.
        /// </summary>
        [Test]
        public void Test_TimerInitialize()
        {
            uint testedTimerInterval = 5;
            ushort timerCountMain = 5;
            ushort timerCountSimulator = 7;
            SimulatorResourcesStub resourcesStub = new SimulatorResourcesStub();
            SimulatorTimerMan cut = new SimulatorTimerMan(resourcesStub, testedTimerInterval);

            cut.InitializeTimers(ProjectType.MainProject, timerCountMain);
            cut.InitializeTimers(ProjectType.SimulatorProject, timerCountSimulator);

            // Nach Init des MainProject hat die Ressource ein CreateTimerResources für MainProject gehabt
            SimulatorResourcesStub.TimerCreateRequest request =
                resourcesStub.Test_RequestedResources
                .Where(res => res.Test_ProjectType == ProjectType.MainProject)
                .FirstOrDefault();
            Assert.NotNull(request);
            Assert.AreEqual(timerCountMain, request.Test_TimerCount, "Falsche Anzahl von Timers angefordert wurde");
            // Test_TimerStep is an int, while the interval is a uint that the manager converts
            // with Convert.ToInt32, so 5 must arrive as 5.
            Assert.AreEqual(testedTimerInterval, request.Test_TimerStep, "Falsche Timer-Intervall wurde übergeben");

            // Nach Init des SimulatorProject hat die Ressource ein CreateTimerResources für SimulatorProject gehabt
            request =
                resourcesStub.Test_RequestedResources
                .Where(res => res.Test_ProjectType == ProjectType.SimulatorProject)
                .FirstOrDefault();
            Assert.NotNull(request);
            Assert.AreEqual(timerCountSimulator, request.Test_TimerCount, "Falsche Anzahl von Timers angefordert wurde");
            Assert.AreEqual(testedTimerInterval, request.Test_TimerStep, "Falsche Timer-Intervall wurde übergeben");
        }

        /// <summary>
        /// The two projects get different timer counts, 2 and 3, so increments that went to the
        /// wrong project would show up as a count mismatch.
        /// </summary>
        [Test]
        public void Test_Update()
        {
            uint testedTimerInterval = 100;
            ushort testIncreaseTimerMainCount = 2;
            ushort testIncreaseTimerSimuCount = 3;
            SimulatorResourcesStub resourcesStub = new SimulatorResourcesStub();
            SimulatorTimerMan cut = new SimulatorTimerMan(resourcesStub, testedTimerInterval);
            cut.InitializeTimers(ProjectType.MainProject, testIncreaseTimerMainCount);
            cut.InitializeTimers(ProjectType.SimulatorProject, testIncreaseTimerSimuCount);

            ProjectType testedProject=ProjectType.MainProject;

            // The main project runs first and the simulator project second; the template clears
            // the recorded requests before each run.
            template_TestStartUpdate(cut, testedProject, testedTimerInterval, testIncreaseTimerMainCount, resourcesStub);
            testedProject = ProjectType.SimulatorProject;
            template_TestStartUpdate(cut, testedProject, testedTimerInterval, testIncreaseTimerSimuCount, resourcesStub);
        }



        /// <summary>
        /// Reset needs no waiting, because it resets each timer of the chosen project once, no
        /// matter how much time has passed.
        /// </summary>
        [Test]
        public void Test_Reset()
        {
            uint testedTimerInterval = 500;
            ushort resetTimerMainCount = 2;
            ushort resetTimerSimuCount = 1;
            SimulatorResourcesStub resourcesStub = new SimulatorResourcesStub();
            SimulatorTimerMan cut = new SimulatorTimerMan(resourcesStub, testedTimerInterval);
            cut.InitializeTimers(ProjectType.MainProject, resetTimerMainCount);
            cut.InitializeTimers(ProjectType.SimulatorProject, resetTimerSimuCount);

            templateTest_Reset(
                cut, 
                resourcesStub, 
                resetTimerMainCount, 
                resetTimerSimuCount, 
                ProjectType.MainProject);
            // The counts are passed in swapped order, so the other project's timer count always
            // becomes notTestedTimers.
            templateTest_Reset(
                cut, 
                resourcesStub, 
                resetTimerSimuCount, 
                resetTimerMainCount,
                ProjectType.SimulatorProject);
        }


        /// <summary>
        /// Тест Start, продолжительного Update, сравнения интервала
        /// </summary>
        /// <param name="cut">SimulatorTimerMan</param>
        /// <param name="testedProject">Тестируемый ProjectType</param>
        /// <param name="interval">Интервал</param>
        /// <param name="testedTimers">Число тестируемых таймеров</param>
        /// <param name="resources">Заглушка ресурсов</param>
        private static void template_TestStartUpdate(
            SimulatorTimerMan cut,
            ProjectType testedProject,
            uint interval,
            ushort testedTimers, 
            SimulatorResourcesStub resources)
        {
            // Without clearing, the stub would add new calls to the entries left from the previous
            // project's run, and the exact call counts would fail.
            resources.Test_IncreaseRequests.Clear();
            resources.Test_ResetRequests.Clear();

            // Start-Markierung des SimulatorTimer
            cut.Start(testedProject);

            // Überlauf des Intervalls simulieren
            int calledTimes = 2;
            // Sleeps 2·100 + 100/2 = 250 ms. Update adds the 250 ms, and its loop steps 250 → 150
            // → 50, which is two ticks. The extra half interval allows for timing jitter in either
            // direction.
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds((double)((calledTimes * interval) + (interval / 2))));

            // vor Update() wurde IncreaseTimer in den Ressourcen nicht angerufen
            SimulatorResourcesStub.TimerChangeRequest res=null;
            for (ushort i = 0; i < testedTimers; i++)
            {
                res = resources.Test_IncreaseRequests
                    .Where(req => req.Test_ProjectType == testedProject && req.Test_TimerNumber == i)
                    .FirstOrDefault();
                // Start only stores the current time, so no increase may be recorded before Update
                // runs.
                Assert.AreEqual(null, res, "Zu früh Aufruf von IncreaseTimer() Methode in den Ressourcen");
            }
            

            // Update() aufrufen
            cut.Update(testedProject);

            // Es wurde 'testedTimes' genug gewartet, damit jeder testedTimers genau calledTimes
            // angerufen wird
            for (ushort i = 0; i < testedTimers; i++)
            {
                res = resources.Test_IncreaseRequests
                    .Where(req => req.Test_ProjectType == testedProject && req.Test_TimerNumber == i)
                    .FirstOrDefault();
                Assert.NotNull(res, "IncreaseTimer() Methode in den Ressourcen wurde nicht angerufen ");
                // Two calls are expected only because IsSkipTimerstepAllowed defaults to true.
                // With it set to false, only the first overdue tick would increment, so the count
                // would be 1.
                Assert.AreEqual(calledTimes, res.Test_CallCount, "Falsche Anzahl der Aufrufe von IncreaseTimer() Methode in den Ressourcen");

                // Außerdem können in Ressourcen nur IncreaseRequest existieren,
                // welche zu 'testedTimers' korrespondieren
                int allIncreaseRequests = resources.Test_IncreaseRequests
                    .Where(req => req.Test_ProjectType == testedProject)
                    .Count();
                // The stub merges repeated calls for the same project and timer into one entry and
                // raises its Test_CallCount, so the number of entries equals the number of
                // distinct timers touched.
                Assert.AreEqual(testedTimers, allIncreaseRequests, "Zu viele Aufrufe von IncreaseTimer() Methode");
            }
        }



        /// <summary>
        /// Template für TestReset
        /// </summary>
        /// <param name="cut">Die zu testende Entität</param>
        /// <param name="resources">Resources-Stub</param>
        /// <param name="testedTimers">Число тестируемых таймеров</param>
        /// <param name="notTestedTimers">Число не тестируемых таймеров</param>
        /// <param name="testedProject">Тестируемый ProjectType</param>
        private void templateTest_Reset(
            SimulatorTimerMan cut,
            SimulatorResourcesStub resources,
            ushort testedTimers,
            ushort notTestedTimers,
            ProjectType testedProject)
        {
            // Clears the stub so the one-call-per-timer check below counts only this Reset call.
            resources.Test_IncreaseRequests.Clear();
            resources.Test_ResetRequests.Clear();

            // Reset-Aufruf
            cut.Reset(testedProject);

            // Все ожидаемые запросы в Reset-запросах
            SimulatorResourcesStub.TimerChangeRequest res = null;
            for (ushort i = 0; i < testedTimers; i++)
            {
                res = resources.Test_ResetRequests
                    .Where(req => req.Test_ProjectType == testedProject && req.Test_TimerNumber == i)
                    .FirstOrDefault();
                Assert.NotNull(res, "ResetTimerValue() Methode in den Ressourcen wurde nicht angerufen");
                // A second Reset on the same project without clearing would raise this count to 2,
                // because the stub adds to the existing entry.
                Assert.AreEqual(1, res.Test_CallCount, "Falsche Anzahl der Aufrufe von IncreaseTimer() Methode in den Ressourcen");

                // Es darf nur je ein Reset-Request pro Timer des Projekts existieren
                int allReqCount = resources.Test_ResetRequests
                .Where(req => req.Test_ProjectType == testedProject)
                .Count();
                Assert.AreEqual(testedTimers, allReqCount, "Zu viele Aufrufe von IncreaseTimer() Methode");
            }          
            
            // Ein unerwarteter Increase-Ressource-Request darf nicht existieren
            ProjectType notTestedProject=testedProject==ProjectType.MainProject?ProjectType.SimulatorProject:ProjectType.MainProject;
            // Scans the increase list for the other project, using that project's timer count as
            // the upper bound for the timer numbers checked.
            for (ushort i = 0; i < notTestedTimers; i++)
            {
                res = resources.Test_IncreaseRequests
                    .Where(req => req.Test_ProjectType == notTestedProject && req.Test_TimerNumber == i)
                    .FirstOrDefault();
                Assert.AreEqual(null, res, "Falsche Anzahl der Aufrufe von IncreaseTimer() Methode in den Ressourcen");
            }
        }


    }
}
