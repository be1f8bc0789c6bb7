/*
 * Splits a stream into a list of modules, reading from the current position to the end and keeping
 * file order. Each pass first parses a generic Modul to learn its module number. For the five
 * recognised numbers it rewinds to the module start and parses again with the matching specialised
 * type. Any other number keeps the generic Modul as it is.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using System.Collections.Generic;
using System.IO;

namespace Cyvofen.Fmsc.Projects
{
   public static class FileLoader
   {
      /// <summary>
      /// Laden das übergebenen FileStreams und gibt den Inhalt als Liste von IModulen zurück
      /// </summary>
      /// <param name="filestream"></param>
      /// <returns></returns>
      public static List<IModul> LoadModules(FileStream filestream)
      {
         List<IModul> readedModules = new List<IModul>();

         // Termination requires every module constructor to advance the stream position. An empty
         // stream, or one already at its end, yields an empty list.
         while (filestream.Position < filestream.Length)
         {
            long pos = filestream.Position;

            Modul standardModul = new Modul(filestream);

            if (standardModul.ModulNumber == 106u)
            {
               // The generic parse has already consumed this module, so the position is rewound to
               // its start for the specialised type to read it again.
               filestream.Position = pos;
               ProjectIdModule projectIdModule = new ProjectIdModule(filestream);
               readedModules.Add(projectIdModule);
            }
            else if (standardModul.ModulNumber == 107u)
            {
               filestream.Position = pos;
               ProjectNameModule projectNameModule = new ProjectNameModule(filestream);
               readedModules.Add(projectNameModule);
            }
            else if (standardModul.ModulNumber == 115u)
            {
               filestream.Position = pos;
               ProjectDataModul projectDataModul = new ProjectDataModul(filestream);
               readedModules.Add(projectDataModul);
            }
            else if (standardModul.ModulNumber == 100u)
            {
               filestream.Position = pos;
               PasswortSchutzModul passwortSchutzModul = new PasswortSchutzModul(filestream);
               readedModules.Add(passwortSchutzModul);
            }
            else if (standardModul.ModulNumber == 104u)
            {
               filestream.Position = pos;
               InitDataModul initDataModul = new InitDataModul(filestream);
               readedModules.Add(initDataModul);
            }
            else
            {
               // No rewind is needed here, because the generic parse has already left the stream
               // at the next module.
               readedModules.Add(standardModul);
            }
         }

         return readedModules;
      }
   }
}
