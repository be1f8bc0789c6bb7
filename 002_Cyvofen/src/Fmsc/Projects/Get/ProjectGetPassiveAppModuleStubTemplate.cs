/// File        :   ProjectGetPassiveAppModuleSET.cs
/// Description :   iProjectGetPassiveAppModule STUB Implementierung (wird für Tests der Datenbankanbindung verwendet)
////****************************************************************************
using System.Collections.Generic;
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Klasse für den Stub der Schnittstelle <see cref="iProjectGetPassiveAppModule"/>
    /// </summary>
    public class ProjectGetPassiveAppModuleStubTemplate : iProjectGetPassiveAppModule
    {
        #region Attribute

        /// <summary>
        /// Attribut zur Speicherung der Passiven Applikationsmodul Elemente
        /// </summary>
        public List<IPassiveAppModule> _PassiveAppModules = new List<IPassiveAppModule>();

        #endregion

        /// <summary>
        /// Passives Applikations-Modul anhand des Indexses holen
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns><see cref="IPassiveAppModule"/></returns>
        public IPassiveAppModule ByIndex(int index)
        {
            // Linear scan; with duplicate Index values the first one added wins, and no match
            // gives null.
            foreach (IPassiveAppModule thisAppModule in _PassiveAppModules)
            {
                if (thisAppModule.Index == index)
                    return thisAppModule;
            }
            return null;
        }

        /// <summary>
        /// Alle passiven Anwendungsmodule aus dem Projekt holen
        /// </summary>
        /// <returns>Liste von <see cref="IPassiveAppModule"/> </returns>
        public List<IPassiveAppModule> All()
        {
            // Returns the live list, so changes made by the caller show up in the stub.
            return this._PassiveAppModules;
        }

        /// <summary>
        /// Alle Module deren Status mit dem übergebenen Status übereinstimmt
        /// </summary>
        public List<IPassiveAppModule> WithStatus(iStatus status)
        {
            // A null entry in _PassiveAppModules throws here.
            List<IPassiveAppModule> rL = new List<IPassiveAppModule>();
            foreach (IPassiveAppModule thisAppModule in _PassiveAppModules)
            {
                if (thisAppModule.Status.Contains(status))
                    rL.Add(thisAppModule);
            }
            return rL;
        }
    }
}
