/*
 * Value-type bundle of five port images returned by iBasePort.Images; any field left unset stays
 * null.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public struct BasePortImages
    {
        public iBaseImage Background;
        public iBaseImage Head;
        public iBaseImage NotAllConnected;
        public iBaseImage DebugActive;
        public iBaseImage SimulationSink;
    }
}
