/*
 * Extends the project view with the simulator project it shows.
 */
using System;
using Cyvofen.Fmsc.Projects.Interfaces;

namespace Cyvofen.FMSCStudio.MainWindow
{
    public interface ISimulatorProjectView : IProjectView, IDisposable
    {
        ISimulatorProject SimulatorProject { get; }
    }
}
