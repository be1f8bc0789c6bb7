using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {

        #region Verifier Basis

        /// <summary>
        /// Command codes of the run plan, stored as single bytes in the generated binary data. The
        /// values are part of the byte format read back from the plan, so an existing code must
        /// keep its number and a new one needs a free value.
        /// </summary>
        internal enum Befehle : byte
        {
            /// <summary>
            /// The "aus GERAET" group runs without gaps from 0x01 to 0x08. It alternates input and
            /// output for each width: bool, 8, 16 and 32 bit.
            /// </summary>
            MERKER_aus_GERAET_INPUT_BOOL = 0x01,
            MERKER_aus_GERAET_OUTPUT_BOOL = 0x02,
            MERKER_aus_GERAET_INPUT_8BIT = 0x03,
            MERKER_aus_GERAET_OUTPUT_8BIT = 0x04,
            MERKER_aus_GERAET_INPUT_16BIT = 0x05,
            MERKER_aus_GERAET_OUTPUT_16BIT = 0x06,
            MERKER_aus_GERAET_INPUT_32BIT = 0x07,
            MERKER_aus_GERAET_OUTPUT_32BIT = 0x08,
            /// <summary>
            /// The "in" group leaves 0x09, 0x0b, 0x0e and 0x11 unassigned. Only the output for bool
            /// and the reset-input plus output pairs for 8, 16 and 32 bit have codes.
            /// </summary>
            MERKER_in_GERAET_OUTPUT_BOOL = 0x0a,
            MERKER_in_RESET_GERAET_INPUT_8BIT = 0x0c,
            MERKER_in_GERAET_OUTPUT_8BIT = 0x0d,
            MERKER_in_RESET_GERAET_INPUT_16BIT = 0x0f,
            MERKER_in_GERAET_OUTPUT_16BIT = 0x10,
            MERKER_in_RESET_GERAET_INPUT_32BIT = 0x12,
            MERKER_in_GERAET_OUTPUT_32BIT = 0x13,
            /// <summary>
            /// The handover (UEBERGABE) codes 0x14 to 0x18 and the return (RUECKGABE) codes 0x19 to
            /// 0x1a each come as a plain variant and an inverted variant for flags.
            /// </summary>
            MERKER_in_UEBERGABE = 0x14,
            MERKER_in_UEBERGABE_INVERS = 0x15,
            TIMER_in_UEBERGABE = 0x16,
            PARAMETER_in_UEBERGABE = 0x17,
            KONSTANTE_in_UEBERGABE = 0x18,
            MERKER_aus_RUECKGABE = 0x19,
            MERKER_aus_RUECKGABE_INVERS = 0x1a,
            TIMER_RESET_aus_MERKER = 0x1b,
            /// <summary>
            /// The codes from here on (0x1c to 0x1f) frame the plan, with app module start, device
            /// start and end, and the end of the whole plan.
            /// </summary>
            STARTE_APP_MODUL = 0x1c,
            GERAETE_START = 0x1d,
            GERAETE_ENDE = 0x1e,
            PAP_ENDE = 0x1f,
            /// <summary>
            /// 0x20 and 0x21 sit above the plan-end code 0x1f. This makes PAP_ENDE a numeric
            /// separator only by position, not the highest command.
            /// </summary>
            TIMER_RESET_aus_RUECKGABE = 0x20,
            RUECKGABE_NOOP = 0x21
        }
        #endregion

        /// <summary>
        /// Schnittstelle Generate_ProgrammAblaufPlangenerator
        /// </summary>
        /// <param name="project"></param>
        /// <param name="appModuleCallList"></param>
        /// <param name="buildErrorList"></param>
        /// <param name="sendJobProgress"></param>
        /// <returns></returns>
        public delegate IModul Generate_ProgrammAblaufPlanDelegate(IProjectCore project, AppModuleCallList appModuleCallList, out BuildErrorList buildErrorList, BuildJobProgressChanged sendJobProgress);

        /// <summary>
        /// Writes the device port commands into bindata and reports each problem into the shared
        /// buildErrorList, so callers collect errors across all steps.
        /// </summary>
        private delegate void ProcessDevicePortsDelegate(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged);

        /// <summary>
        /// Takes only the project, so any mapping it produces has to be stored on the project
        /// itself.
        /// </summary>
        private delegate void Generate_ResourceMappingDelegate(IProjectCore project);

        /// <summary>
        /// Each checker returns its own BuildErrorList instead of appending to a shared one. The
        /// caller decides how the lists are merged.
        /// </summary>
        private delegate BuildErrorList CheckAppModulesDelegate(IProjectCore project);

        private delegate BuildErrorList CheckFlagsDelegate(IProjectCore project);

        private delegate BuildErrorList CheckNetsDelegate(IProjectCore project);

        /// <summary>
        /// Appends app module call commands to bindata and records the calls in appModuleCallList,
        /// which the public generator delegate receives alongside the project.
        /// </summary>
        private delegate void Generate_AppModuleCallsDelegate(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModuleCallList);

        /// <summary>
        /// interface fuer Dateneintraege der Ressource
        /// </summary>
        public interface IDataOperation
        {
            /// <summary>
            /// Absolute Adresse in der Puffer-Liste
            /// </summary>
            /// <returns></returns>
            int Address();
        }


        /// <summary>
        /// String Ids fuer die unterschiedlichen Fehlerarten in allen Checkern
        /// </summary>
        private struct Error
        {
            /// <summary>
            /// DevicePort not Connected
            /// </summary>
            public const string DevicePort_NotConnected = "Cyvofen_Id_BuildError_DevicePort_NotConnected";
            /// <summary>
            /// Net hat keine Source
            /// </summary>
            public const string CheckNets_KeineSource = "Cyvofen_Id_BuildError_CheckNets_NoSource";
            /// <summary>
            /// Net hat mehr als eine Source
            /// </summary>
            public const string CheckNets_ZuvieleSourcen = "Cyvofen_Id_BuildError_CheckNets_MoreSources";
            /// <summary>
            /// Net hat keine Verbindungen ausser der Source = nutzlos
            /// </summary>
            public const string CheckNets_KeineConnectoren = "Cyvofen_Id_BuildError_CheckNets_NoConnectors";

            /// <summary>
            /// Flag mit einem Source-Net, aber nicht mit einem Connector verbunden
            /// </summary>
            public const string CheckFlags_NotConnected = "Cyvofen_Id_BuildError_CheckFlags_NotConnected";
            /// <summary>
            /// Flag ist source, aber kein Source-Net
            /// Flag ist nicht source, aber an einem Source-Net
            /// </summary>
            public const string CheckFlags_NetAndConnectedMissmatch = "Cyvofen_Id_BuildError_NetAndConnectedMissmatch";
            /// <summary>
            /// Flag wird zum Einlesen oder Ausgeben nur einmal benutzt
            /// 
            /// korrekt waere wenn ein Flag zum Einlesen und eines zum Ausgeben benutzt werden wuerde
            /// 
            /// oder nochmal in einer Kette arbeiten wnen es Rueckgabe und Uebergabe hat
            /// </summary>
            public const string CheckFlags_OnlyUsedOnce = "Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce";

            /// <summary>
            /// Main-Project ist leer, hat also keine App-Module
            /// </summary>
            public const string CheckAppModules_EmptyMainProject = "Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject";
            /// <summary>
            /// Combination-Project ist leer, hat also keine App-Module
            /// </summary>
            public const string CheckAppModules_EmptyCombinationProject = "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject";
            /// <summary>
            /// Combination-Project ist hat mindestens ein App-Modul, aber es ist nirgens im Main-Project als Instanz benutzt
            /// </summary>
            public const string CheckAppModules_CombinationNotUsed = "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed";

        }




    }
}
