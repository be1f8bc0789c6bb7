/*
 * Turns one IBuildError into the texts a build-error list row shows: description, detail and
 * source project. Where the faulty object can be found in the layout, it also sets a grid
 * position. The constructor takes the description from the error's ToString and picks the
 * source-project text by whether the project is absent, a main core or something else. It then
 * branches on ObjectTableName, looks the object up by ObjectIndex and formats a localized detail
 * through iMessages.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.BuildErrorViews
{
    /// <summary>
    /// View für den Darstellung von fehlermeldungen
    /// </summary>
    public class BuildErrorViewModel
    {
        /// <summary>
        /// zur berechnung der position einer fehlermeldung im layout
        /// </summary>
        private GridPoint? _ErrorPosition = null;

        /// <summary>
        /// beschreibung des Fehlers
        /// </summary>
        public string ErrorDescription { get; set; }
        /// <summary>
        /// details zum Fehler
        /// </summary>
        public string ErrorDetail { get; set; }
        /// <summary>
        /// Projekt des Fehlers
        /// </summary>
        public string SourceProject { get; set; }
        /// <summary>
        /// Projekt des Fehler
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// position im layout der anzeigt wo der fehler ist
        /// </summary>
        public GridPoint? ErrorPosition
        {
            // Read-only, and only the constructor assigns the backing field. It stays null for
            // passive devices, passive ports, resources whose net has no connector and unknown
            // tables, so callers must check HasValue before using it.
            get { return _ErrorPosition; }
        }

        /// <summary>
        /// Erzeugt eine fehlermeldung zur Anzeige in einer UI
        /// </summary>
        /// <param name="error">Fehler</param>
        /// <param name="message">übersetzugnsmethode für texte</param>
        public BuildErrorViewModel(IBuildError error, iMessages message)
        {
            this.ErrorDescription = error.ToString();
            // ProjectName stays null in this branch; only the two branches with a project fill it.
            if (error.Project == null)
            {
                SourceProject = message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Empty");
            }
            else if (error.Project is Cyvofen.Core.Interfaces.ProjectInterfaces.IMainCore)
            {
                SourceProject = message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Main");
                ProjectName = error.Project.Name;
            }
            else
            {
                // Any project that is not an IMainCore gets the combination text, with its name as
                // the single inserted parameter.
                SourceProject = message.InsertParameterToString(message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_SourceProject_Combination"), new List<string> { error.Project.Name });
                ProjectName = error.Project.Name;
            }


            #region Create Error Detail

            // The branches for the connector, port and device tables cast error.Project to
            // iProject, so for these tables the project must implement it. ObjectIndex is used as
            // an index into the matching project table.
            if (error.ObjectTableName == ActiveConnector.Table_Name)
            {
                iProject project = (iProject)error.Project;
                iActiveConnector ac = project.Get.ActiveConnector.ByIndex(error.ObjectIndex);
                _ErrorPosition = new GridPoint(ac.Position.X, ac.Position.Y);

                ErrorDetail = message.InsertParameterToString(message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_ActiveConnectorDetail"), new List<string> { ac.Position.X.ToString(), ac.Position.Y.ToString() });
            }
            else if (error.ObjectTableName == ActivePort.Table_Name)
            {
                iProject project = (iProject)error.Project;
                iActivePort ap = project.Get.ActivePort.ByIndex(error.ObjectIndex);
                // The marker sits at the centre of the port bounds, offset from its position, with
                // integer halving. Position (16,87), Bounds_X 4, Bounds_Y 0, width 10 and height 7
                // give x = 16+4+5 = 25 and y = 87+0+3 = 90.
                int y = ap.Position.Y + ap.Bounds_Y + (ap.Bounds_Height / 2);
                int x = ap.Position.X + ap.Bounds_X + (ap.Bounds_Width / 2);
                _ErrorPosition = new GridPoint(x, y);
                // Ports whose owner's owner is an IPassiveFlag get the flag wording. Either text
                // receives the port position, not the computed centre.
                string key = ap.Owner.Owner is IPassiveFlag ? "Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortFlagDetail" : "Cyvofen_Id_Messages_BuildErrorViewModel_ActivePortDetail";
                ErrorDetail = message.InsertParameterToString(message.Get(key), new List<string> { ap.Position.X.ToString(), ap.Position.Y.ToString() });
            }
            else if (error.ObjectTableName == Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name)
            {
                iPassiveDevice pd = ((iProject)error.Project).Get.PassiveDevice.ByIndex(error.ObjectIndex);
                ErrorDetail = message.InsertParameterToString(message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_PassiveDeviceDetail"), new List<string> { pd.DeviceNr.ToString() });
            }
            else if (error.ObjectTableName == Cyvofen.Fmsc.Projects.Data.Passive.PassivePort.Table_Name)
            {
                iProject project = (iProject)error.Project;
                // Starts empty, so the detail stays blank unless the owner is a passive device and
                // the port carries exactly one text.
                this.ErrorDetail = "";
                iPassivePort pp = project.Get.PassivePort.ByIndex(error.ObjectIndex);

                iPassiveDevice pd = pp.Owner as iPassiveDevice;
                if (pd != null)
                {
                    if (pp.Texts != null
                        && pp.Texts.Count == 1)
                        ErrorDetail = message.InsertParameterToString(message.Get("Cyvofen_Id_Messages_BuildErrorViewModel_PassiveDeviceDetail"), new List<string> { pd.DeviceNr.ToString() }) + ": " + pp.Texts[0].Text;
                }
            }
            else if (error.ObjectTableName == ResourceItem.Table_Name)
            {
                ErrorDetail = error.ObjectIndex.ToString();
                // Here the index is a net number. The detail is that raw number, and the marker
                // goes to the first active connector on the net, if there is one.
                List<iActiveConnector> list = error.Project.GetCore.ActiveConnector.WithNet(error.ObjectIndex);
                if (list != null && list.Count > 0)
                {
                    _ErrorPosition = new GridPoint(list[0].X, list[0].Y);
                }

            }
            else
            {
                ErrorDetail = "";
            }

            #endregion

        }

    }
}
