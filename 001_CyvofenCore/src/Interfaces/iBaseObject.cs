/*
 * Library object with category, subtype, ports and texts, plus message data as a plain and a CSV
 * stream; GetPort looks a port up by id.
 */
using System;
using System.IO;


namespace Cyvofen.Core.Interfaces
{
    public interface iBaseObject : IBaseIdObject
    {
        /// <summary>
        /// Baugruppentyp
        /// </summary>
        String Category { get; }
        iBasePort[] Ports { get; }
        iBaseText[] Texts { get; }
        /// <summary>
        /// Untertyp
        /// </summary>
        string Typ { get; }
      
        iBasePort GetPort(string id);
        Stream MessagesStream { get; }
        Stream MessagesStreamCSV { get; }
    }
}
