/*
 * Exposes the AppModExec simulation object that an implementing object carries.
 */
using LibModExec;

namespace Cyvofen.Fmsc.BaseObjects
{
    public interface IBaseAppSimulation
    {
        AppModExec Simulation { get; }
    }
}
