/*
 * Moves project data between a DataSet and bytes: ConfigureDataset prepares the set,
 * GetProjectData returns bytes with or without a CRC, and SetProjectData loads data from a memory
 * stream.
 */
using System.Data;
using System.IO;
namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    public interface IModul_DataSet_Converter
    {
        void ConfigureDataset(DataSet projectDataSet);
        byte[] GetProjectData(bool withCRC);
        bool SetProjectData(object sender, MemoryStream msDataSet);
    }
}
