/*
 * Implements IProjectResources with members that all throw NotImplementedException, plus an event
 * that nothing in the class raises. The virtual members can be overridden in a subclass to give
 * real behaviour. The non-virtual ones can only be replaced by hiding them or by re-implementing
 * the interface.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Errorhandling;

/// <summary>
/// Stub implementation of IProjectResources.
/// </summary>
namespace Cyvofen.Fmsc.Projects
{
    public class ProjectResourcesStubTemplate : IProjectResources
    {

        #region IProjectResources - Members
        /// <summary>
        /// Event when the resource usage changes
        /// </summary>
        public virtual event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;
        /// <summary>
        /// Virtual, so a subclass can provide real resource setup. Calling this base version
        /// throws.
        /// </summary>
        public virtual void SetResources(iBaseDeviceMaster masterDevice)
        {
            throw new NotImplementedException();
        }
        public virtual void ResetResources()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Not virtual, so a subclass cannot override it. Calls through this type always throw.
        /// </summary>
        public bool IsResourceAvailable(ResourceType resourceType, int amount)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The getter throws as well, so even reading the status fails.
        /// </summary>
        public virtual ResourceStatus GetResourceStatus
        {
            get { throw new NotImplementedException(); }
        }
        public int GetNewInternal(ResourceType resourceType)
        {
            throw new NotImplementedException();
        }
        public int GetNew(ResourceType resourceType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Like the other GetNew overloads, this one is not virtual and throws for any arguments.
        /// </summary>
        public int GetNew(ResourceType resourceType, int address, int addressOut, int bindIndex, string bindTableName)
        {
            throw new NotImplementedException();
        }
        public void Return(int resourceIndex)
        {
            throw new NotImplementedException();
        }
        public void Return(int address, int bindIndex, string bindTableName)
        {
            throw new NotImplementedException();
        }
        public void SetResourceInternalFlag(int resourceIndex, bool internalFlag)
        {
            throw new NotImplementedException();
        }
        public bool? GetResourceInternalFlag(int resourceIndex)
        {
            throw new NotImplementedException();
        }
        public void SetResourceMapping(int resourceIndex, int mapping)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Not virtual. Calling it through this type throws regardless of the project passed.
        /// </summary>
        public void ReAssignDataSet(iProject project)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
