/*
 * Holds column names for output couplings: an id, a text name, a view position and four safety
 * outputs. The strings equal those in iFastSwitchOffElement_statics, but they are separate static
 * fields, so assigning one does not change the other.
 */
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Core.Interfaces
{
    public class IOutputCouplingStatics
    {
        public static string ColumnName_Id = "ID";
        public static string ColumnName_TextName = "TEXT_NAME";
        public static string ColumnName_ViewPosition = "VIEW_POSITION";

        public static string ColumnName_SafetyOuput1 = "SAFETY_OUTPUT1";
        public static string ColumnName_SafetyOuput2 = "SAFETY_OUTPUT2";
        public static string ColumnName_SafetyOuput3 = "SAFETY_OUTPUT3";
        public static string ColumnName_SafetyOuput4 = "SAFETY_OUTPUT4";
    }
}
