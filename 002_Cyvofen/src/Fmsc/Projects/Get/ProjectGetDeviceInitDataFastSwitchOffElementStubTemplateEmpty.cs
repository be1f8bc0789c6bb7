/*
 * Abstract base for iProjectGetDeviceInitDataFastSwitchOffElement whose lookups all throw
 * NotImplementedException, so subclasses override only the virtual methods they support.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
	public abstract class ProjectGetDeviceInitDataFastSwitchOffElementStubTemplateEmpty : iProjectGetDeviceInitDataFastSwitchOffElement
	{
		/// <summary>
		/// A subclass that leaves this method alone makes the call fail at run time rather than
		/// return an empty list.
		/// </summary>
		public virtual List<iFastSwitchOffElement> ByBinding(string bindTableName, int bindIndex)
		{
			throw new NotImplementedException();
		}

		public virtual Core.Interfaces.iFastSwitchOffElement ByIndex(int index)
		{
			throw new NotImplementedException();
		}
	}	// ProjectGetDeviceInitDataFastSwitchOffElementStubTemplateEmpty
}	// namespace
