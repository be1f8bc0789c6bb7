/*
 * Names the bytes that app module call records carry, with one small enum per handover kind. Each
 * member takes its byte from a run-plan command. Several members in different enums share one
 * command: id_writeConnector_From and id_readMemoryByte_From are both MERKER_in_UEBERGABE. A byte
 * read back therefore cannot show which enum wrote it.
 */
namespace Cyvofen.CyraBex.Builder
{
    /// <summary>
    /// Opcodes of the app module call records, grouped by handover kind. The values are the
    /// run-plan commands that Generate_AppModuleCalls writes (see Generator_ProgrammAblaufPlan.Befehle).
    /// </summary>
    internal static class Opcodes
    {
        /// <summary>
        /// Each enum is byte-sized, so each member stays within one byte.
        /// </summary>
        internal enum FromOpcode : byte
        {
            id_writeConnector_From = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_in_UEBERGABE,
            /// <summary>
            /// This member differs from id_writeConnector_From only by the INVERS command variant.
            /// </summary>
            id_writeTriggeredConnector_From = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_in_UEBERGABE_INVERS
        }

        internal enum ToOpcode : byte
        {
            id_readConnector_To = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_aus_RUECKGABE,
            id_readTriggeredConnector_To = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_aus_RUECKGABE_INVERS,
            /// <summary>
            /// This is the only member that maps to RUECKGABE_NOOP.
            /// </summary>
            id_Noop_To = (byte)Generator_ProgrammAblaufPlan.Befehle.RUECKGABE_NOOP
        }

        internal enum MemoryfromParameterOpcode : byte
        {
            id_readMemoryByte_From = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_in_UEBERGABE
        }

        internal enum MemoryToParameterOpcode : byte
        {
            id_readMemoryByte_To = (byte)Generator_ProgrammAblaufPlan.Befehle.MERKER_aus_RUECKGABE
        }

        internal enum TimerfromParameterOpcode : byte
        {
            id_readTimer_From = (byte)Generator_ProgrammAblaufPlan.Befehle.TIMER_in_UEBERGABE
        }

        internal enum TimerToParameterOpcode : byte
        {
            id_readTimer_To = (byte)Generator_ProgrammAblaufPlan.Befehle.TIMER_RESET_aus_RUECKGABE
        }

        internal enum ConstantOpcode : byte
        {
            id_constantInt_32 = (byte)Generator_ProgrammAblaufPlan.Befehle.KONSTANTE_in_UEBERGABE
        }

        internal enum CallTimeoutOpcode : byte
        {
            /// <summary>
            /// The timeout member uses the same command value as starting an app module.
            /// </summary>
            id_EvalTimeout = (byte)Generator_ProgrammAblaufPlan.Befehle.STARTE_APP_MODUL
        }
    }
}
