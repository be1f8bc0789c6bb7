using System;
using System.Data;
using System.Windows;
using Cyvofen.Core;
using Cyvofen.Core.DebugViews;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Data.Active;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// A project whose data is mirrored into a separate verification store; subclasses must
    /// override VerificationCore, because the base getter throws.
    /// </summary>
    public abstract class ProjectWithVerification : Project, IProjectWithVerification
    {
        public ProjectWithVerification(iBaseObjectProvider baseObjectProvider
            , iBaseLayout layout
            , Size fieldSize
            , ILog log)
            : base(baseObjectProvider, layout, fieldSize, log)
        {  }

        /// <summary>
        /// der Name des Projektes
        /// </summary>
        public override string Name
        {
            get { return this._pProjectDataSet.Settings[0].Name; }
            // The old name is read before the lock so the change event can report both the old and
            // the new value.
            set
            {
                //Datenbindung in der Liste ist nicht direkt möglich, deshalb wird der eigene Eventhandler injected
                string oldname = _pProjectDataSet.Settings[0].Name;
                ProjectGet.GetLock(_pProjectDataSet.Settings);
                // Both stores are renamed inside the lock, and the finally block releases it even
                // if the verification rename throws; in that case the event is not raised and
                // IsChanged is not set.
                try
                {
                    _pProjectDataSet.Settings[0].Name = value;
                    VerificationCore.Name = value;
                }
                finally
                {
                    ProjectGet.ReleaseLock(_pProjectDataSet.Settings);
                }
                // The new value is read back from the settings row rather than taken from value,
                // so the event reports what the row actually holds.
                OnEventProjectNameChanged(this, oldname, _pProjectDataSet.Settings[0].Name);
                IsChanged = true;
            }
        }

        public virtual IProjectCore VerificationCore
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Verarbeitung von iDataItems durch Update()
        /// </summary>
        /// <param name="itemToProcess"></param>
        /// <returns></returns>
        protected override IUpdateResult processItem(iDataItem itemToProcess)
        {
            //1.) der Item wird im VerificationProject gespeichert
            //2.) anschließend kann der Item im Designprojekt verwendet werden, wenn die Daten dort gültig sind
            VerificationCore.Update(itemToProcess);

            //es können auch in PrintProjekten noch Daten ergänzt werden, wenn diese im Aufträgsprojekt entsprechen ergänzt werden
            IUpdateResult result = base.processItem(itemToProcess);
            return result;
        }

        /// <summary>
        /// The tableName argument is not used; the first table of each data set is shown instead.
        /// </summary>
        public override void ShowDebugTable(string tableName)
        {                       
            DebugProjectTablesWindow view = new DebugProjectTablesWindow(_pProjectDataSet, _pProjectDataSet.Tables[0].TableName);
            view.Show();
            // The second window only opens when the verification core also implements
            // IVerificationProject.
            IVerificationProject verificationProject = VerificationCore as IVerificationProject;
            if (verificationProject != null)
            {
                DataSet ds = verificationProject.GetDataAsDataSet();
                ds.DataSetName = "VerificationData->" + verificationProject.Name;
                DebugProjectTablesWindow view2 = new DebugProjectTablesWindow(ds, ds.Tables[0].TableName);
                view2.Show();
            }
        }
        public virtual void Dispose()
        {
        }
    }
}
