/*
 * Test stub for IModulDatasetConverter in which every method throws NotImplementedException; tests
 * derive from it and override only the virtual methods they call.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Klasse mit Verhalten der Methoden eines Modul-Konverters
    /// Verwendung für Tests
    /// </summary>
    public class ModulDatasetConverterStubTemplate : IModulDatasetConverter
    {
        /// <summary>
        /// A method that is not overridden fails at once, so a test that reaches it shows a
        /// converter call it did not set up.
        /// </summary>
        public virtual void ConfigureDataset(System.Data.SQLite.SQLiteConnection projectDbConnection)
        {
            throw new NotImplementedException();
        }

        public virtual byte[] GetProjectData(bool withCRC)
        {
            throw new NotImplementedException();
        }

        public virtual bool SetProjectData(object sender, MemoryStream msDataSet)
        {
            throw new NotImplementedException();
        }
    }
}
