/*
 * Builds and wires a two-project simulator, one side for the main project and one for the
 * simulator project, and hands out a single controller for starting, stopping and observing it.
 * The constructor creates the debug-data, resource, timer, device-IO, memory, build, module-runner
 * and interpreter managers in dependency order and passes them into one runtime. Start resets
 * timers, system memory and device IO for both projects before starting that runtime. The
 * runtime's events are re-raised through the controller's own events, so callers only subscribe
 * here.
 */
using System;
using System.Linq;
using System.Windows;

namespace Cyvofen.Fmsc.Simulator
{
	using Cyvofen.Core.Errorhandling;
    using Cyvofen.Core.Interfaces;
	using Cyvofen.Fmsc.Simulator.Managers;
	using Cyvofen.Fmsc.Simulator.Memory;
	using Cyvofen.Fmsc.Projects;

	public class SimulatorController : ISimulatorController
	{
		/// <summary>
		/// DebugDataInterval goes to both debug-data managers and TimerPeriod to the timer manager;
		/// both are fixed when the controller is built.
		/// </summary>
		public const uint DebugDataInterval = 100;
		public const uint TimerPeriod = 5;
		private ISimulatorBuildMan _BuildManager;
		private ISimulatorTimerMan _TimerManager;
		private ISimulatorResources _ResourceManager;
		private ISimulatorDeviceIo _DeviceIoManager;
		private ISimulatorAppMemory _AppMemoryManager;
		private ISimulatorPapInterpreter _PapInterpreter;
		/// <summary>
		/// Each project gets its own debug-data manager; the resource manager and the runtime
		/// receive both, main first.
		/// </summary>
		private ISimulatorDebugDataMan _MainDebugManager;
		private ISimulatorDebugDataMan _SimuDebugDataManager;
		private ISimulatorModuleRunner _AppModuleRunner;
		private ISimulatorRuntime _Runtime;

		private IMainProject _MainProject;
		private iProject _SimuProject;

		/// <summary>
		/// Error source for the constructor's null checks: code 1 for a null main project, code 2
		/// for a null simulator project.
		/// </summary>
		protected ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", (uint)194);

		public SimulatorController(IMainProject mainProject, iProject simuProject)
		{
			if (mainProject == null)
				throw new FE_ErrorException(new Error(_EC, 1, 1));
			if (simuProject == null)
				throw new FE_ErrorException(new Error(_EC, 2, 1));
			_MainProject = mainProject;
			_SimuProject = simuProject;

			// Construction order matters: the debug managers must exist before the resource
			// manager, the resource manager before the timer manager and interpreter, and every
			// manager before the runtime that takes them.
			_MainDebugManager = new SimulatorDebugDataMan(DebugDataInterval);
			_SimuDebugDataManager = new SimulatorDebugDataMan(DebugDataInterval);

			_ResourceManager = new SimulatorResources(_MainDebugManager, _SimuDebugDataManager);
			_TimerManager = new SimulatorTimerMan(_ResourceManager, TimerPeriod);
			_DeviceIoManager = new SimulatorDeviceIo();
			_AppMemoryManager = new SimulatorAppMemory();

			_BuildManager = new SimulatorBuildMan(_MainProject, _SimuProject);
			// The module runner reads each project's BaseObjectProvider, so both projects must
			// already be checked non-null.
			_AppModuleRunner = new SimulatorModuleRuner(_MainProject.BaseObjectProvider, _SimuProject.BaseObjectProvider);

			_PapInterpreter = new SimulatorPapInterpreter(_ResourceManager, _AppMemoryManager, _DeviceIoManager, _AppModuleRunner);

			_Runtime = new SimulatorRuntime(_TimerManager, _BuildManager, _PapInterpreter, _MainProject.ProjectDebug, _SimuProject.ProjectDebug, _MainDebugManager, _SimuDebugDataManager);

			// Subscribed last, once the runtime exists; these handlers only forward to the
			// controller's own events.
			_Runtime.EventIsRunningChanged += new Action<bool>(handler_Runtime_EventIsRunningChanged);
			_Runtime.EventSimulatorHasMessage += new Action<String>(handler_Runtime_EventSimulatorHasMessage);
			_Runtime.EventSimulatorStoppedWithMessage += new Action<String, Core.Interfaces.BuildErrorList, BuildErrorList>(handler_Runtime_EventSimulatorStoppedWithMessage);
		}

		/// <summary>
		/// Read live from the runtime on every access rather than cached here.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				return _Runtime.IsRunning;
			}
		}

		public void SwitchMainProjectDebugTarget(IProjectDebug debugTarget)
		{
			// Start also calls this to point the main side back at the main project's own debug
			// target before a run.
			this._Runtime.SwitchMainProjectDebugTarget(debugTarget);
		}

		public void Start()
		{
			// Start does nothing at all, with no error or event, when the main project or any of
			// its combination projects already has debugging active.
			if (_MainProject.DebugActive != true)
			{
				if (!_MainProject.CombinationProjects.Any(cP => ((ICombinationProject)cP).DebugActive))
				{
					this.SwitchMainProjectDebugTarget(_MainProject.ProjectDebug);

					// Each side gets as many timers as its project has resources of type Timer;
					// for example, three Timer resources give InitializeTimers a count of 3.
					ushort projTimerCount = (ushort)_MainProject.Get.Resources.All.Where(res => res.Type == Core.Interfaces.Enums.ResourceType.Timer).Count();
					ushort simuTimerCount = (ushort)this._SimuProject.Get.Resources.All.Where(res => res.Type == Core.Interfaces.Enums.ResourceType.Timer).Count();
					_TimerManager.InitializeTimers(ProjectType.MainProject, projTimerCount);
					_TimerManager.InitializeTimers(ProjectType.SimulatorProject, simuTimerCount);

					// Memory and device IO are cleared for both projects so a new run does not see
					// values left over from the previous one.
					_ResourceManager.ClearSystemMemory(ProjectType.MainProject);
					_ResourceManager.ClearSystemMemory(ProjectType.SimulatorProject);

					_DeviceIoManager.ClearDeviceIo(ProjectType.MainProject);
					_DeviceIoManager.ClearDeviceIo(ProjectType.SimulatorProject);

					// Started only after every reset above, so the runtime begins from a cleared
					// state.
					_Runtime.Start();
				}
			}
		}

		public void Stop()
		{
			_Runtime.Stop();
		}

		#region SimulationEvents

		public event Action<String> EventSimulatorHasMessage;
		private void OnEventSimulatorHasMessage(String msg)
		{
			// With no subscriber attached the event field is null and the message is dropped.
			if (EventSimulatorHasMessage != null)
				EventSimulatorHasMessage(msg);
		}

		public event Action<String, Core.Interfaces.BuildErrorList, Core.Interfaces.BuildErrorList> EventSimulatorStoppedWithMessage;
		private void OnEventSimulatorStoppedWithMessage(String msgText, Core.Interfaces.BuildErrorList mbe, Core.Interfaces.BuildErrorList sbe)
		{
			if (EventSimulatorStoppedWithMessage != null)
				EventSimulatorStoppedWithMessage(msgText, mbe, sbe);
		}

		public event Action<bool> EventIsRunningChanged;
		protected void OnIsRunningChanged(bool newValue)
		{
			if (EventIsRunningChanged != null)
				EventIsRunningChanged(newValue);
		}
		#endregion SimulationEvents

		#region EventHandler
		/// <summary>
		/// These runtime handlers pass their arguments through unchanged.
		/// </summary>
		private void handler_Runtime_EventSimulatorStoppedWithMessage(String msgText, Core.Interfaces.BuildErrorList mbe, Core.Interfaces.BuildErrorList sbe)
		{
			OnEventSimulatorStoppedWithMessage(msgText, mbe, sbe);
		}

		private void handler_Runtime_EventSimulatorHasMessage(String msg)
		{
			OnEventSimulatorHasMessage(msg);
		}

		private void handler_Runtime_EventIsRunningChanged(bool newValue)
		{
			OnIsRunningChanged(newValue);
		}

		private void handler_MainProj_EventProjectCleared()
		{
			if (_Runtime.IsRunning)
				_Runtime.Stop();
		}
		#endregion EventHandler
	}

	/// <summary>
	/// Every member throws NotImplementedException when called, and the declared events are never
	/// raised.
	/// </summary>
	public class SimulatorControllerStubTemplate : ISimulatorController
	{
		public ISimulatorRuntime Runtime
		{
			get { throw new System.NotImplementedException(); }
		}

		public void Start()
		{
			throw new System.NotImplementedException();
		}

		public void Stop()
		{
			throw new System.NotImplementedException();
		}

		public bool IsRunning
		{
			get { throw new System.NotImplementedException(); }
		}

		public event System.Action<string> EventSimulatorHasMessage;

		public event System.Action<string, Core.Interfaces.BuildErrorList, Core.Interfaces.BuildErrorList> EventSimulatorStoppedWithMessage;

		public event System.Action<bool> EventIsRunningChanged;


		public void SwitchMainProjectDebugTarget(IProjectDebug debugTarget)
		{
			throw new NotImplementedException();
		}
	}
}
