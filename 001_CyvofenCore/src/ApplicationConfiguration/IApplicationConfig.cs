/*
 * Declares a configuration contract with an Entry list, a file path, stream serialization and
 * saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace Cyvofen.Core.ApplicationConfiguration
{
    public interface IApplicationConfig
    {
        List<Entry> Entrys { get; }

        String File { get; set; }

        void Serialize(Stream stream);

        void Save(); 
    }
}
