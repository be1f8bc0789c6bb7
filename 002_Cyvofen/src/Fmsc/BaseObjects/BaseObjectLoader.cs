/*
 * Loads the files in a directory that match a search pattern and keeps only those whose content is
 * of the requested object type. Load builds the concrete object for T from each opened file and
 * the country code. It adds the object to a new BaseObjectList only when the object's Typ equals
 * its own class name.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System.IO;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Konkrete Objekte und Muster können geladen werden
    /// </summary>
    /// <typeparam name="T">Datentyp KFs, Muster (inner Model)</typeparam>
    public class BaseObjectLoader<T> where T : iBaseObject, new()
    {
        /// <summary>
        /// This stays null until Load runs or the setter assigns it; each Load call replaces it
        /// rather than appending to it.
        /// </summary>
        private List<T> _BaseObjectList;

        /// <summary>
        /// BaseObjektList to load
        /// </summary>
        /// <value>
        /// The base object list.
        /// </value>
        public List<T> BaseObjectList
        {
            get { return _BaseObjectList; }
            set { _BaseObjectList = value; }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="path">Pfad der Datei</param>
        /// <param name="filename">Dateiname</param>
        /// <param name="countryCode">Ländercode der zu ladenden Dateien</param>
        public void Load(string path, string filename, string countryCode)
        {
            // filename acts as a search pattern, so wildcards can match several files; a missing
            // directory throws here, before the list is replaced.
            string[] files = Directory.GetFiles(path, filename);

            _BaseObjectList = new List<T>();
            Boolean found = false;
            iBaseObject tmp = null;

            foreach (string file in files)
            {
                // Only these three types are handled; for any other T, found stays false and the
                // list ends up empty.
                if (typeof(T) == typeof(BaseCombinationInput))
                {
                    tmp = new BaseCombinationInput(FileContainer.Open(file), countryCode);
                    if (tmp.Typ == tmp.GetType().Name)
                    {
                        found = true;
                    }
                }
                else if (typeof(T) == typeof(BaseCombinationOutput))
                {
                    tmp = new BaseCombinationOutput(FileContainer.Open(file), countryCode);
                    if (tmp.Typ == tmp.GetType().Name)
                    {
                        found = true;
                    }
                }
                else if (typeof(T) == typeof(BaseFlag))
                {
                    tmp = new BaseFlag(FileContainer.Open(file), countryCode);
                    if (tmp.Typ == tmp.GetType().Name)
                    {
                        found = true;
                    }
                }

                // The cast holds because each branch builds exactly the type T names; resetting
                // found keeps a following non-matching file out of the list.
                if (found)
                {
                    _BaseObjectList.Add((T)tmp);
                    found = false;
                }
            }
        }
    }
}
