namespace Cyvofen.Core.Binary
{
    /// <summary>
    /// Class ids of the error texts in the embedded resource Cyvofen.Core.FCoreLib.xml.
    /// </summary>
    public enum ErrorClassIdEnum : uint
    {
        BinaryData = 17
    }

    /// <summary>
    /// Method ids of the constructors, for the error texts in Cyvofen.Core.FCoreLib.xml.
    /// </summary>
    public enum ConstructorIdEnum : uint
    {
        BinaryData_ByteArray = 1,
        BinaryData_ByteList = 2,
        BinaryData_Stream = 3
    }

    /// <summary>
    /// Method ids of the methods, for the error texts in Cyvofen.Core.FCoreLib.xml.
    /// </summary>
    public enum MethodIdEnum : uint
    {
        BinaryData_Add_ByteArray = 11,
        BinaryData_Add_ByteArray_WithStartIndexAndCount = 12,
        BinaryData_Add_ByteList = 13,
        BinaryData_Add_Stream = 14,
        BinaryData_AddBinFile = 15,
        BinaryData_GetByte = 16,
        BinaryData_GetBytes = 17
    }

    /// <summary>
    /// Method ids of the indexers, for the error texts in Cyvofen.Core.FCoreLib.xml.
    /// </summary>
    public enum IndexerIdEnum : uint
    {
        BinaryData_ThisByteArray = 21
    }
}
