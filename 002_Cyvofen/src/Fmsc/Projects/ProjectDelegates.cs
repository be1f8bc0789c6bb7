/*
 * Delegate signatures for project events covering device number, resource usage, field size, item
 * addition and deletion, project changes, name changes and router status.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Errorhandling;
using System.Windows;

namespace Cyvofen.Fmsc.Projects
{
    #region Eventhandler
    /// <summary>
    /// Passes both the old and the new number so that handlers can compare them.
    /// </summary>
    public delegate void DelegateDeviceNumberChanged(object sender, int oldNr, int newNr);
    /// <summary>
    /// Carries the resource type together with its available quantity and the amount used.
    /// </summary>
    public delegate void EventHandlerProjectResourceChangedDelegate(object sender, Cyvofen.Core.Interfaces.Enums.ResourceType resourceType, int quantity, int used);
    public delegate void DelegateFieldSizeChanged(Size newFieldSize);
    public delegate void DelegateItemDeleted(object sender, iDataItem deletedItem);
    public delegate void DelegateNewItemAdded(object sender, iDataItem newItem);
    public delegate void DelegateProjectIsChanged(object sender);
    /// <summary>
    /// Passes both the old and the new name in the same way as the device number delegate.
    /// </summary>
    public delegate void DelegateProjectNameChanged(object sender, string nameOld, string nameNew);
    public delegate void DelegateRouterStatusChanged(bool routerRunning);
    #endregion



}
