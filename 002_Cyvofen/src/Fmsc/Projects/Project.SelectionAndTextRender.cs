/*
 * Clears selection state across the project's data items and defines the containers used to batch
 * active texts for rendering. Both cancel methods query items whose status has Status_Select set,
 * using a Status with only that flag as the filter. The first clears passive ports and commits
 * them through Update at once. The second only marks items and appends them to a list the caller
 * owns, leaving the Update call to the caller. Render data objects are added one at a time to
 * ParallelTextRender, which groups them into jobs of at most 250 texts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Windows.Media.Animation;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.ApplicationConfiguration;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Interfaces;
using System.Linq;
using System.Windows.Interop;
using Cyvofen.Fmsc.Communication;
using System.Drawing.Imaging;
using LibUsbDotNet;
using System.Windows.Controls;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project : iProject
    {
        /// <summary>
        /// Deselects every selected passive port except those bound to the PassiveAppModule table,
        /// and writes all changed ports in a single Update call; if no port qualifies, Update
        /// receives an empty array.
        /// </summary>
        public void CancelSelectionsExceptAppModules()
        {
            // A fresh Status with only Status_Select set serves as the query filter passed to
            // WithStatus.
            Status status = new Status();
            status.Status_Select = true;
            List<iDataItem> itemsToUpdate = new List<iDataItem>();

            //PassivePort
            List<iPassivePort> passivePortsWithSelects = Get.PassivePort.WithStatus(status);
            foreach (iPassivePort t in passivePortsWithSelects)
            {
                // Ports whose BindTableName equals PassiveAppModule.Table_Name keep their
                // selection and are left out of the update.
                if (t.BindTableName != PassiveAppModule.Table_Name)
                {
                    t.Status.Status_Select = false;
                    itemsToUpdate.Add(t);
                }
            }

            Update(itemsToUpdate.ToArray());
        }

        /// <summary>
        /// Clears selection on selected net segments, passive ports, active ports, connectors and
        /// texts that the caller has not already queued, and appends the changed items to
        /// itemsAlreadyInUpdate without calling Update. Items are matched by the pair TableName and
        /// Index against the incoming list; only the active port step also compares against items
        /// gathered earlier in this same call.
        /// </summary>
        public void CancelSelectionsWithoutUpdate(
            List<iDataItem> itemsAlreadyInUpdate
        )
        {
            Status status = new Status();
            status.Status_Select = true;
            List<iDataItem> itemsToUpdate = new List<iDataItem>();

            //ActiveNetSegments
            List<IActiveNetSegment> activeNetSegmentsWithSelects = Get.ActiveNetSegment.WithStatus(status);
            foreach (iDataItem tDi in activeNetSegmentsWithSelects)
            {
                // The flag stays true when no queued item has the same TableName and Index, and a
                // true flag means the segment still has to be cleared.
                bool foundInDiList = true;
                foreach (iDataItem tItemInUpdate in itemsAlreadyInUpdate)
                {
                    if (tItemInUpdate.TableName == tDi.TableName && tItemInUpdate.Index == tDi.Index)
                    {
                        foundInDiList = false;
                        break;
                    }
                }
                // The cast to iStatusItem assumes every returned segment carries a status.
                if (foundInDiList)
                {
                    (tDi as iStatusItem).Status.Status_Select = false;
                    itemsToUpdate.Add(tDi);
                }
            }

            //PassivePort
            List<iPassivePort> passivePortsWithSelects = Get.PassivePort.WithStatus(status);
            foreach (iPassivePort tDi in passivePortsWithSelects)
            {
                bool foundInDiList = true;
                foreach (iDataItem tItemInUpdate in itemsAlreadyInUpdate)
                {
                    if (tItemInUpdate.TableName == tDi.TableName && tItemInUpdate.Index == tDi.Index)
                    {
                        foundInDiList = false;
                        break;
                    }
                    else if (tItemInUpdate is iBindItem)
                    {
                        // A queued item bound to this port also counts as a match, so the port is
                        // skipped when some item in the list has a BindTableName equal to the
                        // port's TableName and a BindIndex equal to its Index.
                        iBindItem biItem = tItemInUpdate as iBindItem;
                        if (biItem.BindTableName == tDi.TableName && biItem.BindIndex == tDi.Index)
                        {
                            foundInDiList = false;
                            break;
                        }
                    }
                }
                if (foundInDiList)
                {
                    (tDi as iStatusItem).Status.Status_Select = false;
                    itemsToUpdate.Add(tDi);
                }
            }

            //ActivePort
            List<iActivePort> activePortsWithSelection = Get.ActivePort.WithStatus(status);
            foreach (iActivePort tDi in activePortsWithSelection)
            {
                bool foundInDiList = true;
                foreach (iDataItem tItemInUpdate in itemsAlreadyInUpdate)
                {
                    if (tItemInUpdate.TableName == tDi.TableName && tItemInUpdate.Index == tDi.Index)
                    {
                        foundInDiList = false;
                        break;
                    }
                }

                // A port still unmatched is then compared with the segments and passive ports
                // added earlier in this call. If its BindTableName and BindIndex point to one of
                // them, the port is left as it is.
                if (foundInDiList)
                {
                    foreach (iDataItem tItemInUpdate in itemsToUpdate)
                    {
                        if (tItemInUpdate.TableName == tDi.BindTableName && tItemInUpdate.Index == tDi.BindIndex)
                        {
                            foundInDiList = false;
                            break;
                        }
                    }

                    if (foundInDiList)
                    {
                        (tDi as iStatusItem).Status.Status_Select = false;
                        // Only ports queued here get ChangeOnlyOwnStatus set to true; ports
                        // skipped above keep their current value.
                        tDi.ChangeOnlyOwnStatus = true;
                        itemsToUpdate.Add(tDi);
                    }
                }
            }

            //ActiveConnector
            List<iActiveConnector> activeConnectorWithSelection = Get.ActiveConnector.WithStatus(status);
            foreach (iActiveConnector tDi in activeConnectorWithSelection)
            {
                bool foundInDiList = true;
                foreach (iDataItem tItemInUpdate in itemsAlreadyInUpdate)
                {
                    if (tItemInUpdate.TableName == tDi.TableName && tItemInUpdate.Index == tDi.Index)
                    {
                        foundInDiList = false;
                        break;
                    }
                }
                if (foundInDiList)
                {
                    (tDi as iStatusItem).Status.Status_Select = false;
                    itemsToUpdate.Add(tDi);
                }
            }

            //ActiveText
            List<iActiveText> activeTextsWithSelection = Get.ActiveText.WithStatus(status);
            // The foreach casts each iActiveText to the concrete ActiveText class, so every
            // returned text must be an ActiveText or the loop throws InvalidCastException.
            foreach (ActiveText tDi in activeTextsWithSelection)
            {
                bool foundInDiList = true;
                foreach (iDataItem tItemInUpdate in itemsAlreadyInUpdate)
                {
                    if (tItemInUpdate.TableName == tDi.TableName && tItemInUpdate.Index == tDi.Index)
                    {
                        foundInDiList = false;
                        break;
                    }
                }
                if (foundInDiList)
                {
                    // Texts are queued by setting Status_Normal, while the other kinds have
                    // Status_Select set to false.
                    tDi.Status.Status_Normal = true;
                    itemsToUpdate.Add(tDi);
                }
            }

            // The caller's list grows in place, so after the call it holds its original items
            // followed by every item changed here.
            itemsAlreadyInUpdate.AddRange(itemsToUpdate);
        }

        /// <summary>
        /// This Stream contains all valid Errortexts and their allocation to the assosciated Errorcode.
        /// </summary>
        [NonSerialized]
        static private Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region classes Rendering

        /// <summary>
        /// Holds one active text's formatted output together with the source index, text, status,
        /// base text and alignment it was built from.
        /// </summary>
        class ActiveTextRenderData
        {
            public FormattedText TextOutput { get; set; }
            public int SourceIndex { get; set; }
            public string SourceText { get; set; }
            public iStatus CurrentStatus { get; set; }
            public iBaseText BaseText { get; set; }
            public TextAlignment TextAlign { get; set; }
        }

        /// <summary>
        /// One batch of render data entries; ParallelTextRender caps each batch at 250 entries.
        /// </summary>
        class ActiveTextRenderJob
        {
            private List<ActiveTextRenderData> _Texts = new List<ActiveTextRenderData>();
            public List<ActiveTextRenderData> Texts
            {
                get { return this._Texts; }
            }
        }

        /// <summary>
        /// Spreads render data over batches. AddText always appends to the last job and opens a new
        /// one once that job holds 250 entries, so 250 texts fill one job and the 251st starts a
        /// second.
        /// </summary>
        private class ParallelTextRender
        {
            private List<ActiveTextRenderJob> _AllJobs = new List<ActiveTextRenderJob>();
            /// <summary>
            /// Seeding one empty job keeps the index Count - 1 in AddText valid, so AllJobs holds a
            /// job even before any text is added.
            /// </summary>
            public ParallelTextRender()
            {
                // Es muss immer einen aktuellen Job geben.
                _AllJobs.Add(new ActiveTextRenderJob());
            }

            public List<ActiveTextRenderJob> AllJobs
            {
                get { return this._AllJobs; }
            }

            public void AddText(ActiveTextRenderData text)
            {
                ActiveTextRenderJob currentJob = null;
                currentJob = _AllJobs[_AllJobs.Count - 1];
                // The check runs before adding, so a job reaches exactly 250 entries; 500 texts
                // give two full jobs, and 501 give a third job with one entry.
                if (currentJob.Texts.Count == 250)
                {
                    // Der Job ist voll, wir fangen einen neuen an.
                    currentJob = new ActiveTextRenderJob();
                    _AllJobs.Add(currentJob);
                }
                currentJob.Texts.Add(text);
            }
        }

        #endregion
    }
}
