using System;
using System.Timers;
using System.Threading;
using System.Reflection;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Simulator.Managers;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Represents a runtime instance of MIF simulator.
    /// </summary>
    public class SimulatorRuntime : ISimulatorRuntime
    {
        #region struct MessageIds

        /// <summary>
        /// Ids of localized messages; the strings are keys looked up in the global message table,
        /// not the text shown.
        /// </summary>
        public struct MessageIds
        {
            /// <summary>
            /// This message marks the start of a simulation.
            /// </summary>
            public const string SimulationStarted = "Cyvofen_Id_Simulator_Runtime_SimulationStarted";

            /// <summary>
            /// This message marks the end of a simulation.
            /// </summary>
            public const string SimulationStopped = "Cyvofen_Id_Simulator_Runtime_SimulationStopped";

            /// <summary>
            /// This message usually indicates that builds managed by simulator build
            /// manager contain PAP errors and the simulation therefor had to be stopped.
            /// </summary>
            public const string SimuStoppedBuildsAreInvalid = "Cyvofen_Id_Simulator_Runtime_SimuStoppedBuildsAreInvalid";

            /// <summary>
            /// This message usually indicates that the build of the simulator project has
            /// invalid PAP build data and the simulation therefor had to be stopped.
            /// </summary>
            public const string SimuStoppedInvalidSimuBuild = "Cyvofen_Id_Simulator_Runtime_SimuStoppedInvalidSimuBuildReceived";

            /// <summary>
            /// This message usually indicates that no build of the main project is available from
            /// simulator build manager and the simulation therefor had to be stopped.
            /// </summary>
            public const string SimuStoppedInvalidMainBuild = "Cyvofen_Id_Simulator_Runtime_SimuStoppedInvalidMainBuildReceived";

            /// <summary>
            /// This message indicates that the logfile content from simulator build manager
            /// follows this message.
            /// </summary>
            public const string SimuLogContentFromBuilder = "Cyvofen_Id_Simulator_Runtime_SimuLogFromBuilder";

            /// <summary>
            /// This message indicates that a PAP or an app module it runs failed and the
            /// simulation therefor had to be stopped; the error text follows this message.
            /// </summary>
            public const string SimuStoppedWithError = "Cyvofen_Id_Simulator_Runtime_SimuStoppedWithError";
        }

        #endregion struct MessageIds

        #region Fields

        /// <summary>
        /// Error numbers used below index into this resource-backed error table; number 4 is not
        /// used by this constructor.
        /// </summary>
        protected ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 191);

        /// <summary>
        /// Manager that currently is in charge of supplying builds for both projects
        /// (the main cs and the simulator cs project).
        /// </summary>
        private ISimulatorBuildMan _BuildManager;

        /// <summary>
        /// Manager that provides methods to control timesteps for main and simulator project.
        /// </summary>
        private ISimulatorTimerMan _TimerManager;

        /// <summary>
        /// Interpreter for PAP byte arrays received from simulator build manager.
        /// </summary>
        private ISimulatorPapInterpreter _PapInterpreter;

        /// <summary>
        /// Managed member field for public property.
        /// </summary>
        private bool _IsRunning = false;

        /// <summary>
        /// The IProjectDebug concrete type instance that is currently attached to
        /// the main project.
        /// </summary>
        private IProjectDebug _MainProjectDebug;

        /// <summary>
        /// The IProjectDebug concrete type instance that is currently attached to
        /// the simulator project.
        /// </summary>
        private IProjectDebug _SimuProjectDebug;

        /// <summary>
        /// The ISimulatorDebugDataMan concrete type instance that is currently attached to the main
        /// project.
        /// </summary>
        private ISimulatorDebugDataMan _MainDebugManager;

        /// <summary>
        /// The ISimulatorDebugDataMan concrete type instance that is currently attached to
        /// the simulator project.
        /// </summary>
        private ISimulatorDebugDataMan _SimuDebugManager;

        /// <summary>
        /// Background processing thread.
        /// </summary>
        private Thread _WorkerThread;

        /// <summary>
        /// Error text of the PAP or app module that stopped the current run, null if none did.
        /// </summary>
        private string _StopError;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of SimulatorRuntime class.
        /// </summary>
        /// <param name="timerMan">
        /// ISimulatorTimerMan instance that shall manage timesteps for both main and simulator project.
        /// </param>
        /// <param name="buildMan">
        /// ISimulatorBuildMan instance that supplys builds for main and simulator project.
        /// </param>
        /// <param name="papInterpreter">
        /// IPapInterpreter instance that interprets the PAPs supplied by the ISimulatorBuildMan.
        /// </param>
        /// <param name="mainProjDebug">Debugger for main project.</param>
        /// <param name="simuProjDebug">Debugger for simulator projects.</param>
        /// <param name="mainDebugManager">Debugging data manager for main project.</param>
        /// <param name="simuDebugManager">Debugging data manager for simulator project.</param>
        public SimulatorRuntime(ISimulatorTimerMan timerMan,
                                ISimulatorBuildMan buildMan,
                                ISimulatorPapInterpreter papInterpreter,
                                IProjectDebug mainProjDebug,
                                IProjectDebug simuProjDebug,
                                ISimulatorDebugDataMan mainDebugManager,
                                ISimulatorDebugDataMan simuDebugManager)
        {
            // Every dependency is required; a null argument throws before any field is assigned,
            // so no partly built instance exists.
            if (timerMan == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1));
            }

            if (buildMan == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2));
            }

            if (papInterpreter == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 3));
            }

            if (mainProjDebug == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 5));
            }

            if (simuProjDebug == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 6));
            }

            if (mainDebugManager == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 7));
            }

            if (simuDebugManager == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 8));
            }

            // Fields are assigned only after all checks pass.
            _TimerManager = timerMan;
            _BuildManager = buildMan;
            _PapInterpreter = papInterpreter;
            _MainProjectDebug = mainProjDebug;
            _SimuProjectDebug = simuProjDebug;
            _MainDebugManager = mainDebugManager;
            _SimuDebugManager = simuDebugManager;
        }

        #endregion Constructors

        #region Members of ISimulatorRuntime

        /// <summary>
        /// Gets the runtime's current state. This field is read only.
        /// </summary>
        public bool IsRunning
        {
            get { return _IsRunning; }
            private set
            {
                // Raising the change event only on a real change keeps Start and a repeated stop
                // from notifying twice.
                if (_IsRunning != value)
                {
                    _IsRunning = value;
                    OnIsRunningChanged(value);
                }
            }
        }
        
        /// <summary>
        /// This event is raised if the simulator has something to say.
        /// The message is passed as a string.
        /// </summary>
        public event Action<string> EventSimulatorHasMessage;

        /// <summary>
        /// Raises EventSimulatorHasMessage.
        /// </summary>
        /// <param name="msg">Message to carry with the event.</param>
        private void OnEventSimulatorHasMessage(string msg)
        {
            // The handler runs on the calling thread, which is the worker thread when called from
            // DoWork.
            if (EventSimulatorHasMessage != null) EventSimulatorHasMessage(msg);
        }

        /// <summary>
        /// This event is raised if the simulator has to stop running.
        /// The message is passed as a string and contains a detailed information
        /// about the reason the simulator had to stop.
        /// </summary>
        public event Action<string, BuildErrorList, BuildErrorList> EventSimulatorStoppedWithMessage;

        /// <summary>
        /// Raises EventSimulatorStoppedWithMessage.
        /// </summary>
        /// <param name="msgId">Message to carry with the event.</param>
        /// <param name="mainPrjErrors">Optional errors of main project to carry with the event.</param>
        /// <param name="simuPrjErrors">Optional errors of simu project to carry with the event.</param>
        private void OnEventSimulatorStoppedWithMessage(string msgId,
                                                        BuildErrorList mainPrjErrors,
                                                        BuildErrorList simuPrjErrors)
        {
            if (EventSimulatorStoppedWithMessage != null)
            {
                // The message text is built only when someone listens; msgId is a message id
                // resolved through the global message table, not display text.
                string msg = Cyvofen.Core.Message.Messages.Global.Get(msgId);
                if (_StopError != null)
                    msg += Environment.NewLine + Environment.NewLine + _StopError;

                // The build log of a project is appended only when its PAP is null at the time the
                // event is raised, so a stop caused by Stop() while both PAPs exist carries no log
                // text.
                if (_BuildManager.PAPMain == null)
                {
                    msg += Environment.NewLine + Environment.NewLine;
                    msg += ProjectType.MainProject.ToString();
                    msg += " " + Cyvofen.Core.Message.Messages.Global.Get(MessageIds.SimuLogContentFromBuilder);
                    msg += ":";
                    msg += _BuildManager.BuildLogMain;
                }

                if (_BuildManager.PAPSimu == null)
                {
                    msg += Environment.NewLine + Environment.NewLine;
                    msg += ProjectType.SimulatorProject.ToString();
                    msg += " " + Cyvofen.Core.Message.Messages.Global.Get(MessageIds.SimuLogContentFromBuilder);
                    msg += ":";
                    msg += _BuildManager.BuildLogSimu;
                }

                EventSimulatorStoppedWithMessage(msg,
                                                 mainPrjErrors,
                                                 simuPrjErrors);
            }
        }

        /// <summary>
        /// Raised by set-accessor of the IsRunning public property
        /// if the property value gets changed.
        /// </summary>
        public event Action<bool> EventIsRunningChanged;

        protected void OnIsRunningChanged(bool newValue)
        {
            // Called from the IsRunning setter, so it can run on the worker thread or on the
            // thread calling Start or Stop.
            if (EventIsRunningChanged != null) EventIsRunningChanged(newValue);
        }

        /// <summary>
        /// Starts the simulator if it is not currently running.
        /// </summary>
        public void Start()
        {
            if (!IsRunning)
            {
                // A worker that Stop has ended may still be in its last pass; it is waited for
                // here, before IsRunning is set again, so it leaves its loop and no two run.
                if (_WorkerThread != null)
                    _WorkerThread.Join();

                // IsRunning is set before the thread is created so a second Start call sees true
                // and does not spawn another worker.
                IsRunning = true;
                _StopError = null;

                // spawn of a thread for background processing:
                _WorkerThread = new Thread(DoWork);
                // The worker is a foreground thread, so it keeps the process alive until the loop
                // sees IsRunning become false.
                _WorkerThread.Start();
            }
        }

        /// <summary>
        /// Switches the debugger instance that is supposed to debug the main project.
        /// </summary>
        /// <param name="debugTarget">The instance of IProjectDebug that shall be used to debug main project.</param>
        public void SwitchMainProjectDebugTarget(IProjectDebug debugTarget)
        {
            // While running, the old debugger is stopped before being replaced so it stops feeding
            // the shared main debug manager.
            if (this.IsRunning)
            {
                _MainProjectDebug.Stop();
            }

            _MainProjectDebug = debugTarget;

            if (this.IsRunning)
            {
                // The new target is attached to the same main debug manager used by DoWork, which
                // stops whichever instance is current at the end of the run.
                _MainProjectDebug.Start(_MainDebugManager);
            }

            // Debug data is cleared in every case, so data from the previous target is never shown
            // alongside the new one.
            _MainDebugManager.ResetDebugData();
        }

        /// <summary>
        /// Do the work of the simulator.
        /// </summary>
        /// <param name="args">Currently not in use.</param>
        private void DoWork(object args)
        {
            // start main and simulator projects debugging:
            OnEventSimulatorHasMessage(MessageIds.SimulationStarted);
            // When fetching fails no debugger or timer is started, so the else branch needs no
            // cleanup besides clearing IsRunning.
            bool successsfulBuildLoad = _BuildManager.FetchBuilds();

            if (successsfulBuildLoad)
            {
                // connect debuggers to debugmanagers so new data is displayed:
                _MainProjectDebug.Start(_MainDebugManager);
                // Both debuggers are started before the timers so the data of the first timestep
                // reaches the debug managers.
                _SimuProjectDebug.Start(_SimuDebugManager);

                // make sure the timer manager won't skip any timestep:
                _TimerManager.IsSkipTimerstepAllowed = false;

                // start timer manager that drives main and simulator project timesteps:
                _TimerManager.Start(ProjectType.SimulatorProject);
                // The simulator timer is started before the main timer, matching the update order
                // in the loop.
                _TimerManager.Start(ProjectType.MainProject);

                // IsRunning is read without locking, so a Stop() from another thread takes effect
                // at the next check, after the current pass finishes.
                while (IsRunning)
                {
                    // Set by the branch whose build is missing, so that build decides the stop
                    // message; a stop asked for by Stop() leaves it null.
                    string stopMessageId = null;

                    // lock the build so it does not gets changed while we need
                    // its valuse (we have to fetch all PAPs at once):
                    _BuildManager.SimuBuildLocked = true;

                    // get PAP of simulator project:
                    byte[] simuPap = _BuildManager.PAPSimu;

                    // A null simulator PAP ends the loop before the main PAP is read, so the main
                    // project is never stepped against an environment that was not set up in this
                    // pass.
                    if (simuPap != null)
                    {
                        // interpret PAP of simulator project (sets the simulated environment):
                        processPAP(ProjectType.SimulatorProject, simuPap);

                        // unlock simuBuild for use in other thread(s):
                        _BuildManager.SimuBuildLocked = false;

                        // lock main build so it does not gets changed while we need
                        // its value (we have to fetch its PAP):
                        _BuildManager.MainBuildLocked = true;

                        // get PAP of main project:
                        byte[] mainPap = _BuildManager.PAPMain;

                        // The main PAP is only read after the simulator build is unlocked, so the
                        // two PAPs are not guaranteed to come from one consistent snapshot of both
                        // builds.
                        if (mainPap != null)
                        {
                            // interpret PAP of main project (steps the control software):
                            if (IsRunning)
                                processPAP(ProjectType.MainProject, mainPap);

                            // unlock main build for use in other thread(s):
                            _BuildManager.MainBuildLocked = false;
                        }
                        else
                        {
                            // without a main project we cannot do simulation anymore
                            // so we have to stop the simulation (main build is null).
                            IsRunning = false;
                            // IsRunning is already false here, so EventIsRunningChanged fires
                            // before the stop event is raised with this id.
                            stopMessageId = MessageIds.SimuStoppedInvalidMainBuild;

                            // unlock main build for use in other thread(s):
                            _BuildManager.MainBuildLocked = false;
                        }
                    }
                    else
                    {
                        // without a simulator project we cannot do simulation anymore
                        // so we have to stop the simulation (simu build is null).
                        IsRunning = false;
                        stopMessageId = MessageIds.SimuStoppedInvalidSimuBuild;

                        // unlock simu build for use in other thread(s):
                        _BuildManager.SimuBuildLocked = false;
                    }

                    // Reached both when a build vanished or a PAP failed in this pass and when Stop()
                    // cleared IsRunning from another thread; Stop() reports its own message, so
                    // only the first raises the stop event.
                    if (!IsRunning)
                    {
                        if (stopMessageId != null || _StopError != null)
                            OnEventSimulatorStoppedWithMessage(_StopError == null ? stopMessageId : MessageIds.SimuStoppedWithError,
                                                               _BuildManager.BuildErrorsMain,
                                                               _BuildManager.BuildErrorsSimu);
                    }
                    else
                    {
                        // update simu project:
                        _TimerManager.Update(ProjectType.SimulatorProject);

                        // at last we step the main project (ECM CPx environment is ready in simulator project
                        // at the time of the update of the main project):
                        _TimerManager.Update(ProjectType.MainProject); 
                    }
                } // while (IsRunning)

                // reset of timer manager:
                _TimerManager.Reset(ProjectType.MainProject);
                // Resets run in the reverse order of the starts, main first, then simulator.
                _TimerManager.Reset(ProjectType.SimulatorProject);

                // stop main and simulator project debugging:
                _MainProjectDebug.Stop();
                // Debuggers are stopped after the timers are reset, so no timestep runs without a
                // debugger attached.
                _SimuProjectDebug.Stop();
            }
            else // (!successsfulBuildLoad)
            {
                // stop the simulator:
                IsRunning = false;

                // In this branch the main and simulator logs are both appended if their PAPs are
                // null, since FetchBuilds failing may leave either one missing.
                OnEventSimulatorStoppedWithMessage(MessageIds.SimuStoppedBuildsAreInvalid,
                                                   _BuildManager.BuildErrorsMain,
                                                   _BuildManager.BuildErrorsSimu);
            }
        }

        /// <summary>
        /// Interprets one PAP. An error of the PAP or of an app module it runs stops the
        /// simulation instead of ending the worker thread, and the stop message carries it.
        /// </summary>
        private void processPAP(ProjectType projType, byte[] pap)
        {
            try
            {
                _PapInterpreter.ProcessPAP(projType, pap);
            }
            catch (Exception ex)
            {
                _StopError = ex is FE_ErrorException ? ((FE_ErrorException)ex).error.Message : ex.Message;
                IsRunning = false;
            }
        }

        /// <summary>
        /// Stops the simulator if it is currently running.
        /// </summary>
        public void Stop()
        {
            // Stop does nothing before the first Start or after the worker has ended on its own,
            // so SimulationStopped is only reported while the worker thread is alive.
            if (_WorkerThread != null && _WorkerThread.IsAlive)
            {
                IsRunning = false;

                // This message is raised before the worker has actually left its loop; Stop does
                // not wait for the thread to end.
                OnEventSimulatorHasMessage(MessageIds.SimulationStopped);
            }
        }

        #endregion Members of ISimulatorRuntime
    }
}
