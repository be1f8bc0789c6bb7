/*
 * Runs a simulated application module, chosen by project side and module number, and returns the
 * values its simulation produces. Each side's base-object provider supplies a list of allowed
 * objects; the constructor takes an initial copy of each list and subscribes to change events. A
 * change handler only stores the new list and sets a flag, and Run adopts it at its next call, so
 * one Run works from one list. Failures are reported as framework exceptions carrying error codes
 * from this class's error source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Cyvofen.Fmsc.Simulator
{
    using Cyvofen.Core.Errorhandling;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Fmsc.BaseObjects;

    public class SimulatorModuleRuner : ISimulatorModuleRunner
    {
		#region Fields
		/// <summary>
		/// Per side: the provider, the list in use, a pending replacement and a flag saying the
		/// replacement is waiting.
		/// </summary>
		iBaseObjectProvider _MainBaseObjProvider;
		iBaseObject[] _AllowedMain;
		iBaseObject[] _NewAllowedMain;
		bool _MainChanged;

		iBaseObjectProvider _SimuBaseObjProvider;
		iBaseObject[] _AllowedSimu;
		iBaseObject[] _NewAllowedSimu;
		bool _SimuChanged;

		protected ErrorConfig _pEC;
		#endregion Fields

		#region Ctor
		public SimulatorModuleRuner(iBaseObjectProvider mainBaseObjectProvider, iBaseObjectProvider simuBaseObjectProvider)
        {
			_pEC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", (uint)190);

			_MainBaseObjProvider = mainBaseObjectProvider;
			if (_MainBaseObjProvider == null)
				throw new FE_NullPointerException(new Cyvofen.Core.Errorhandling.Error(_pEC, 1, 1));

			_SimuBaseObjProvider = simuBaseObjectProvider;
			if (_SimuBaseObjProvider == null)
				throw new FE_NullPointerException(new Cyvofen.Core.Errorhandling.Error(_pEC, 2, 1));

			// Initial lists come from the providers; later updates arrive only through the change
			// events.
			_AllowedMain = _MainBaseObjProvider.AllowedBaseObjects;
			_MainBaseObjProvider.EventAllowedBaseObjectsChanged += _MainBaseObjProvider_EventAllowedBaseObjectsChanged;

			_AllowedSimu = _SimuBaseObjProvider.AllowedBaseObjects;
			_SimuBaseObjProvider.EventAllowedBaseObjectsChanged += new DelegateBaseObjectProviderAllowedBaseObjectsChanged(_SimuBaseObjProvider_EventAllowedBaseObjectsChanged);
        }

		void _SimuBaseObjProvider_EventAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
		{
			// Only recorded here; the swap into _AllowedSimu happens in Run.
			_SimuChanged = true;
			_NewAllowedSimu = allowedBaseObjects;
		}

		void _MainBaseObjProvider_EventAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
		{
			_MainChanged = true;
			_NewAllowedMain = allowedBaseObjects;
		}
		#endregion Ctor

		/// <summary>
		/// Lets the catch blocks below also catch corrupted-state exceptions such as access
		/// violations, which the .NET Framework otherwise does not pass to catch blocks.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		public List<uint> Run(ProjectType projType, Int32 moduleNumber, List<uint> inputParams)
        {
			if (inputParams == null)
				throw new FE_InvalidDataException(new Cyvofen.Core.Errorhandling.Error(_pEC, 1, 2));

			// Applies any pending list before the lookup, then clears the flag so the same list is
			// not applied again.
			if (_MainChanged)
			{
				_AllowedMain = _NewAllowedMain;
				_MainChanged = false;
			}

			if (_SimuChanged)
			{
				_AllowedSimu = _NewAllowedSimu;
				_SimuChanged = false;
			}

			// Any ProjectType other than MainProject selects the simulator side's list.
			iBaseObject[] allowedBaseObjects = (projType == ProjectType.MainProject)? _AllowedMain : _AllowedSimu;
			IBaseAppModule baseObj = null;
			try
			{
				// First throws when no IBaseAppModule has this number, or when the list is null;
				// both become error 2 for the main side or 3 for the simulator side, so module 7
				// missing on the simulator side gives code 3.
				baseObj = allowedBaseObjects.First(bo => bo is IBaseAppModule && ((IBaseAppModule)bo).ModuleNumber == moduleNumber) as IBaseAppModule;
			}
			catch (Exception )
			{
				throw new FE_InvalidDataException(new Cyvofen.Core.Errorhandling.Error(_pEC, (uint)((projType == ProjectType.MainProject) ? 2 : 3), 2));
			}

			try
			{
				// A module that is not an IBaseAppSimulation, or a simulation that throws, ends as
				// error 4 carrying the inner exception's message.
				return ((IBaseAppSimulation)baseObj).Simulation.Execute(inputParams);
			}
			catch (Exception e)
			{
				throw new FE_InvalidDataException(new Cyvofen.Core.Errorhandling.Error(_pEC, 4, 2, e.Message));
			}
        }

    }
}
