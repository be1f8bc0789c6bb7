using Cyvofen.Core.Interfaces;
using System.Collections.Generic;
using System.IO;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Dieses Objekt dient zur Kapselung des FileLoader's in ein Objekt das sich wie der FileLoader verhält. Dies ist für eine einfachere
    /// Modultest und für ein vereinfachtes stubing.
    /// </summary>
    public class FileLoaderWrap : IFileLoaderWrap
    {

        /// <summary>
        /// Ruft die eigentliche LoadFile(FileStream) Funktion auf und übergibt die Parameter eins zu eins und gibt die returnwerte auch eins zu eins wieder
        /// </summary>
        /// <param name="filestream">FileStream des zu ladendes Files</param>
        /// <returns>gibt das geladene File als Liste von IModuls wieder</returns>
        public List<IModul> LoadModules(FileStream filestream)
        {
            // Exceptions from the loader are not caught here; they reach the caller unchanged.
            return FileLoader.LoadModules(filestream);
        }
    }
}
