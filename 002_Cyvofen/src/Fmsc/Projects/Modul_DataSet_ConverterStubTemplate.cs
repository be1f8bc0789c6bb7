/*
 * Gives a base implementation of the dataset converter interface in which every member throws
 * NotImplementedException, so a subclass overrides only the members a test calls and any other
 * call fails with that exception.
 */
using System;
using System.IO;
using System.Data;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects
{
  class Modul_DataSet_ConverterStubTemplate : IModul_DataSet_Converter
  {
    #region IModul_DataSet_Converter Members

    public virtual byte[] GetProjectData(bool withCRC)
    {
      throw new NotImplementedException();
    }
    public virtual bool SetProjectData(object sender, MemoryStream msDataSet)
    {
      throw new NotImplementedException();
    }
    public virtual void ConfigureDataset(DataSet projectDataSet)
    {
      throw new NotImplementedException();
    }
    #endregion
  }
}
