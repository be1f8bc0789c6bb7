/*
 * Abstract base for IProjectGetMainCore test doubles. Each getter hands out one of the project's
 * lookup objects and throws NotImplementedException unless a subclass overrides it.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Get
{
	using System;
	/// <summary>
	/// Abstract although every member has a body, so it can only be used through a subclass.
	/// </summary>
	public abstract class ProjectGetMainCoreStubTemplateEmpty : IProjectGetMainCore
	{
		public virtual iProjectGetCombinationProject CombinationProject
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetPassiveAppModule PassiveAppModul
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetPassiveDevice PassiveDevice
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetActiveConnector ActiveConnector
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetActivePort ActivePort
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetPassivePort PassivePort
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetPassiveCombinations PassiveCombination
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetBaseObject BaseObject
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetResources Resources
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetAppConfigItem AppConfigItem
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetDeviceInitDataInput DeviceInitDataInput
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
		{
			get { throw new NotImplementedException(); } 
		}
        
        /// <summary>
        /// Unlike the other getters, DeviceConfigData is not virtual. A subclass can only hide it
        /// with new, and callers going through IProjectGetMainCore still reach this throwing getter
        /// unless the subclass re-implements the interface.
        /// </summary>
        public IProjectGetDeviceConfigData DeviceConfigData
        {
			get { throw new NotImplementedException(); } 
        }

	}
}
