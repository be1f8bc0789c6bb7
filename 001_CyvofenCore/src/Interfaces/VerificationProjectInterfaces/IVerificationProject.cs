/*
 * Verification project data can be returned as a System.Data DataSet or as a byte array, with or
 * without a CRC. It can also be reset and filled with data items.
 */
using System.Data;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
    public interface IVerificationProject : IProjectCore
    {
        System.Data.DataSet GetDataAsDataSet();
        byte[] GetDataSetAsByteArray(bool withCRC);
        void ResetData();
        void InsertToDataBase(iDataItem[] toInsert);
        /// <summary>
        /// Settable, so the combination base-object provider can be replaced after creation.
        /// </summary>
        iBaseObjectProvider BaseObjectProviderCombination {get;set;}
    }
}
