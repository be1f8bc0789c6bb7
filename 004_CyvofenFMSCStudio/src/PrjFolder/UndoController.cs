/*
 * Keeps one undo buffer per registered project and one per verification core, and applies
 * SetUndoPoint, Undo and Redo to all of them together. Registration follows the project folder's
 * events: a new main project replaces every registration, and changes to the combination and
 * simulator lists add or remove single projects. addUndo and removeUndo keep both dictionaries and
 * the project's Event_UndoRequired subscription in step. Undo and Redo step the verification
 * buffers first, then each project buffer, after which the project recovers its data and re-sorts
 * its calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.CyraBex.VerificationProject;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    internal class UndoController : IUndoController
    {
        /// <summary>
        /// Each key is also a project whose Event_UndoRequired this controller subscribes to.
        /// </summary>
        Dictionary<iProject, IUndo> _AllUndo;
        /// <summary>
        /// Keyed by the verification core, not by its project; removeUndo finds an entry again
        /// through the project's VerificationCore.
        /// </summary>
        Dictionary<IProjectCore, IUndo> _AllVerificationUndo;
        IProjectFolder _ProjectFolder;
        /// <summary>
        /// Capacity passed to every buffer that addUndo creates.
        /// </summary>
        Int32 _MaxUndoIndexes;


        public UndoController(IProjectFolder pFolder)
        {


            AppSettingsReader settings = new AppSettingsReader();

            // If the key is missing or its value cannot be read as an int, an exception is thrown
            // and the capacity falls back to 5.
            try
            {
                _MaxUndoIndexes = (int)(settings.GetValue("FMSC_Projects_Undo_MaxUndoPoints", typeof(int)));
            }
            catch (Exception)
            {
                _MaxUndoIndexes = 5;
            }

            _ProjectFolder = pFolder;
            _AllUndo = new Dictionary<iProject, IUndo>();
            _AllVerificationUndo = new Dictionary<IProjectCore, IUndo>();


            // Nothing is registered here; projects enter and leave the dictionaries only through
            // these three handlers.
            _ProjectFolder.EventNewMainProjectAttached += handler_ProjectFolder_EventNewMainProjectAttached;
            _ProjectFolder.EventCombinationListChanged += handler_ProjectFolder_EventCombiListChanged;
            _ProjectFolder.EventSimulatorListChanged += handler_ProjectFolder_EventSimuListChanged;
        }

 


        #region IUndoController-Members
        public void Redo()
        {
            //1 FMSC-Project Verification:
            foreach (KeyValuePair<IProjectCore, IUndo> pair in _AllVerificationUndo)
            {
                pair.Value.MakeRedo();
            }

            //2 FMSC-Project Calls
            //  iProject.RecoverData() kannst du nehmen, auch wenn es noch nicht getestet ist :-)
            // und iProject.SortCallPositions()

            List<string> temp;
            // After each project buffer steps, the project calls RecoverData, whose out list is
            // discarded, and then SortCallPositions; Undo below runs the same sequence with
            // MakeUndo.
            foreach (KeyValuePair<iProject, IUndo> pair in _AllUndo)
            {
                pair.Value.MakeRedo();
                pair.Key.RecoverData(out temp);
                pair.Key.SortCallPositions();
            }

        }
        /// <summary>
        /// Every buffer advances together, so one undo point covers all registered projects and
        /// verification cores at once.
        /// </summary>
        public void SetUndoPoint()
        {
            //1 FMSC-Project Verification:
            foreach (var pair in _AllVerificationUndo)
            {
                pair.Value.NextUndoIndex();
            }

            //2 FMSC-Project Calls
            foreach (var pair in _AllUndo)
            {
                pair.Value.NextUndoIndex();
            }
        }
        public void Undo()
        {
            //1 FMSC-Project Verification:
            foreach (KeyValuePair<IProjectCore, IUndo> pair in _AllVerificationUndo)
            {
                pair.Value.MakeUndo();
            }

            //2 FMSC-Project Calls
            //  iProject.RecoverData() kannst du nehmen, auch wenn es noch nicht getestet ist :-)
            // und iProject.SortCallPositions()
            List<string> temp;
            foreach (KeyValuePair<iProject, IUndo> pair in _AllUndo)
            {
                pair.Value.MakeUndo();
                pair.Key.RecoverData(out temp);
                pair.Key.SortCallPositions();
            }

        }
        #endregion


        void addUndo(iProject prj)
        {
            Cyvofen.Fmsc.Projects.Undo prjundo = new Cyvofen.Fmsc.Projects.Undo(_MaxUndoIndexes);
            // handler anhängen: wenn von aussen undoOperation gemacht wurde
            prj.Event_UndoRequired += handler_Prj_Event_UndoRequired;
            
            // FMSC-Projekt Undo
            prj.EnableUndo(prjundo);
            // If the project is already a key, Add throws ArgumentException after the handler has
            // been attached and EnableUndo has been called.
            _AllUndo.Add(prj, prjundo);

            if (prj is IProjectWithVerification)
            {
                IProjectCore vCore = ((IProjectWithVerification)prj).VerificationCore;
                // A verification project without a core gets only the project buffer.
                if (vCore != null)
                {
                    VerificationUndo verifundo = new VerificationUndo(_MaxUndoIndexes);
                    vCore.EnableUndo(verifundo);
                    _AllVerificationUndo.Add(vCore, verifundo);
                }
            }
        }
        void removeUndo(iProject prj)
        {
            // If the project was never registered, Remove returns false without throwing, and the
            // steps below still run.
            _AllUndo.Remove(prj);
            // handler abhängen
            prj.Event_UndoRequired -= handler_Prj_Event_UndoRequired;
            
            // Verifikationsprojekt rausschmeissen
            if (prj is IProjectWithVerification)
            {
                IProjectCore vCore = ((IProjectWithVerification)prj).VerificationCore;
                // Dictionary.Remove throws on a null key, so a verification project whose core is
                // null is skipped here.
                if (vCore != null)
                    _AllVerificationUndo.Remove(vCore);
            }
        }



        #region handler_ProjectFolder
        /// <summary>
        /// Handlers are detached from every current project before the dictionaries are cleared, so
        /// earlier projects can no longer trigger Undo; afterwards only the new main project is
        /// registered.
        /// </summary>
        private void handler_ProjectFolder_EventNewMainProjectAttached()
        {
            // Dictionaries leeren
            foreach (var prj in _AllUndo.Keys) // event abhängen
                prj.Event_UndoRequired -= handler_Prj_Event_UndoRequired;

            _AllUndo.Clear();
            _AllVerificationUndo.Clear();

            // main project rein
            iProject mainProject = _ProjectFolder.MainProject;
            addUndo(mainProject);

        }
        /// <summary>
        /// Only Add, Remove and Reset are handled. Replace and Move notifications change nothing,
        /// and list items that are not iProject are skipped.
        /// </summary>
        private void handler_ProjectFolder_EventCombiListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    iProject prj = item as iProject;
                    if (prj != null)
                        addUndo(prj);
                }

            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    iProject prj = item as iProject;
                    if (prj != null)
                        removeUndo(prj);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // alle Combination-Projekte rausschmeissen
                iProject[] cprj = _AllUndo.Keys.Where(prj => prj is ICombinationProject).ToArray();
                // The keys are copied with ToArray because removeUndo changes _AllUndo, and
                // changing a Dictionary while enumerating its Keys throws
                // InvalidOperationException. Only ICombinationProject keys go, so the main project
                // and the simulator projects keep their buffers.
                foreach (var prj in cprj)
                    removeUndo(prj);

            }
        }
        /// <summary>
        /// Same handling as the combination list, except that Reset removes only ISimulatorProject
        /// keys.
        /// </summary>
        private void handler_ProjectFolder_EventSimuListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    iProject prj = item as iProject;
                    if (prj != null)
                        addUndo(prj);
                }
                
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    iProject prj = item as iProject;
                    if (prj != null)
                        removeUndo(prj);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // alle Simulator-Projekte rausschmeissen
                iProject[] sprj = _AllUndo.Keys.Where(prj => prj is ISimulatorProject).ToArray();
                foreach (var prj in sprj)
                    removeUndo(prj);

            }
        }
        #endregion

        #region handler_Prj

        /// <summary>
        /// When any registered project raises this event, one Undo step runs across all registered
        /// projects and verification cores, not only the project that raised it.
        /// </summary>
        private void handler_Prj_Event_UndoRequired()
        {
            Undo();
        }
        #endregion
    }
}
