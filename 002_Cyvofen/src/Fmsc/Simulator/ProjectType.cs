namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Projekt-Variante, Main oder Simulation.
    /// </summary>
    public enum ProjectType : int
    {
        /// <summary>
        /// Selects the state set of the main project; every simulator memory call takes this value
        /// so the two projects keep separate state.
        /// </summary>
        MainProject = 0,
        /// <summary>
        /// Selects the state set of the simulation project.
        /// </summary>
        SimulatorProject = 1
    }
}
