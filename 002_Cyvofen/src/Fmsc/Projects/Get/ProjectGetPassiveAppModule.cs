/// File        :   ProjectGetPassiveAppModule.cs
/// Description :   iProjectGetPassiveAppModule Implementierung
////****************************************************************************
using System.Collections.Generic;
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Implementierung der Schnittstelle <see cref="iProjectGetPassiveAppModule"/>
    /// </summary>
    public class ProjectGetPassiveAppModule : iProjectGetPassiveAppModule
    {
        #region Attribute
        private ProjectDataSet _ProjectDataSet;
        /// <summary>
        /// Held as the concrete Project because PassiveAppModule is built from it.
        /// </summary>
        private Project _Project;
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="projectDataSet">Referenz auf das über dieser Klasse abzufragende Projekt</param>
        /// <param name="project">Referenz auf das Projekt-Objekt dem diese Klasse zugeordnet ist</param>
        public ProjectGetPassiveAppModule(ProjectDataSet projectDataSet, Project project)
        {
            this._Project = project;
            this._ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Passives Applikations-Modul anhand des Indexses holen
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Objekt vom Type <see cref="IPassiveAppModule"/></returns>
        public IPassiveAppModule ByIndex(int index)
        {
            IPassiveAppModule rPAM = null;
            DataItemElement[] die = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.PassiveModules, index);
            if (null != (object)die)
            {
                rPAM = new PassiveAppModule(die, _Project);
                // The table name and index are set after construction, so a module built any other
                // way does not carry them.
                rPAM.TableName = this._ProjectDataSet.PassiveModules.TableName;
                rPAM.Index = index;
            }
            return rPAM;
        }

        /// <summary>
        /// Alle passiven Anwendungsmodule aus dem Projekt holen
        /// </summary>
        /// <returns>Liste von <see cref="IPassiveAppModule"/> </returns>
        public List<IPassiveAppModule> All()
        {
            List<IPassiveAppModule> rL = new List<IPassiveAppModule>();

            //==START MEMORYSAVE==//
            ProjectGet.GetLock(_ProjectDataSet.PassiveModules);
            //alle passiven Module durchlaufen und zur Liste adden
            int len = _ProjectDataSet.PassiveModules.Count;
            try
            {
                for (int i = 0; i < len; i++)
                {
                    // The row count is read once under the lock; ByIndex is called per row's
                    // INDEX, which costs one extra lookup per module.
                    IPassiveAppModule passiveAppModule = ByIndex(_ProjectDataSet.PassiveModules[i].INDEX);
                    // A null from ByIndex is added unchanged.
                    rL.Add(passiveAppModule);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassiveModules);
            }
            //==ENDE MEMORYSAVE==//

            return rL;
        }

        /// <summary>
        /// Alle Module deren Status mit dem übergebenen Status übereinstimmt
        /// </summary>
        public List<IPassiveAppModule> WithStatus(iStatus status)
        {
            List<IPassiveAppModule> rL = new List<IPassiveAppModule>();

            //==START MEMORYSAVE==//
            ProjectGet.GetLock(_ProjectDataSet.PassiveModules);
            //alle passiven Module durchlaufen und zur Liste adden
            int len = _ProjectDataSet.PassiveModules.Count;
            try
            {
                for (int i = 0; i < len; i++)
                {
                    IPassiveAppModule passiveAppModule = ByIndex(_ProjectDataSet.PassiveModules[i].INDEX);
                    // Throws if ByIndex returned null for a row.
                    if (passiveAppModule.Status.Contains(status))
                    {
                        rL.Add(passiveAppModule);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassiveModules);
            }
            //==ENDE MEMORYSAVE==//

            return rL;
        }
    }
}
