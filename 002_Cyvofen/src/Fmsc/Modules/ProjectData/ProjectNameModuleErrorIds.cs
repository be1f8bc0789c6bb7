namespace Cyvofen.Fmsc.Modules.ProjectData
{
    /// <summary>
    /// Class ids of the error texts in Cyvofen.Fmsc.ErrTxt_CallaTia.xml.
    /// </summary>
    public enum ErrorClasses : uint
    {
        ProjectNameModule = 161
    }

    /// <summary>
    /// Method ids of the ProjectNameModule constructors, for its error texts.
    /// </summary>
    public enum MethodeIds_ProjectNameMod : uint
    {
        Con_String = 1,
        Con_ByteArray = 2,
        Con_Stream = 3
    }

    /// <summary>
    /// Error ids of the ProjectNameModule constructors; each constructor numbers its errors from 1.
    /// An empty name is reported as NoDataInItem, so LengthTooSmall_ProjectName only guards the
    /// minimum length.
    /// </summary>
    public enum ErrorCon_ProjectNameMod : uint
    {
        NullPointer_ProjectName = 1,
        NoDataInItem_ProjectName = 2,
        LengthTooSmall_ProjectName = 3,
        LengthTooBig_ProjectName = 4,

        NullPointer_Data = 1,
        LengthTooSmall_Data = 2,
        LengthTooBig_Data = 3,
        CrcIncorrect_Data = 4,

        WrongModuleNumber_Stream = 1,
        WrongDataLength_Stream = 2
    }
}
