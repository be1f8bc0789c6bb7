/*
 * Loads a list of modules from an open file stream.
 */
using System.Collections.Generic;
using System.IO;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects
{
   public interface IFileLoaderWrap
    {
        List<IModul> LoadModules(FileStream filestream);
    }
}
