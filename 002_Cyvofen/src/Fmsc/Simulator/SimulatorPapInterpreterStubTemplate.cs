namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Interprets PAP byte arrays received from simulator build manager.
    /// </summary>
    public partial class SimulatorPapInterpreterStubTemplate : ISimulatorPapInterpreter
    {
        public virtual void ProcessPAP(ProjectType projType, byte[] pap)
        {
            throw new System.NotImplementedException();
        }
    }
}
