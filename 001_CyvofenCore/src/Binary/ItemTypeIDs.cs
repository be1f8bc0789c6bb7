using Cyvofen.Core.Interfaces;

namespace Cyvofen.Core.Binary
{
    /// <summary>
    /// Module numbers of the project modules that are built from binary data; the numbers are those
    /// of <see cref="ModuleNumbers"/>.
    /// </summary>
    public enum ItemTypeIDs : uint
    {
        ProjectName = ModuleNumbers.ProjectNameModule,
        ProjectVersion = ModuleNumbers.ProjectVersionsModul,
        SimulatorData = ModuleNumbers.SimulatorDataModul
    }
}
