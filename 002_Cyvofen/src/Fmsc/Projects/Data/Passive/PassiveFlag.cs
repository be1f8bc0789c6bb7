/*
 * Represents a passive flag row in the "PassiveFlags" table, whose flag number is held in one data
 * element in the item list. One constructor creates a new flag from a base object with number 0.
 * The other wraps loaded elements and rejects them if the MerkerNummer column is missing. In the
 * update pre-step, a flag marked for deletion also marks its ports and the passive texts bound to
 * its table and index, and a flag with Index 0 gets a fresh number. The post-step pushes status
 * changes to bound ports and re-updates ports and texts after a new item was added.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items;


using Cyvofen.Fmsc.Projects.Data;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    public class PassiveFlag : PassiveBaseContent, IPassiveFlag
    {
        public static readonly string Table_Name = "PassiveFlags";  //Leider kann man diese Information nur als Variable öffentlich machen aber nicht als Eigenschaft

        private DataItemElement _ItemMerkerNummer;

        public PassiveFlag(BaseObject baseObject): base(baseObject, typeof(DataItemElement))
        {
            // Adding the element to _pItemsList makes the number part of the item's stored
            // columns.
            _ItemMerkerNummer = new DataItemElement(_ColumnName_MerkerNummer, 0);
            _pItemsList.Add(_ItemMerkerNummer);
            _pTableName = Table_Name;
        }

        public PassiveFlag(DataItemElement[] initElements, Project correspondingProject)
            :base(initElements, correspondingProject, typeof(DataItemElement))
        { 
            // The loop stops at the first element named MerkerNummer; later duplicates are
            // ignored.
            foreach (DataItemElement item in _pItemsList)
            {
                if (item.Name == _ColumnName_MerkerNummer)
                {
                    _ItemMerkerNummer = item;
                }
                if (_ItemMerkerNummer != null)
                {
                    break;
                }
            }

            // Loaded data without a MerkerNummer column causes an exception here.
            if (_ItemMerkerNummer == null)
            {
                throw new NotImplementedException();
            }

            _pTableName = Table_Name;
        }

        public int MerkerNummer
        { 
            get
            {
                // The getter reads the shared element and casts its value to int; the setter
                // writes into that same element, so changes travel with the item's data.
                return (int)_ItemMerkerNummer.Value;
            }
            set
            {
                _ItemMerkerNummer.Value = value;
            }
        }

        #region Columnnames
        //neue Spalten müssen der erstellung der Tabelle hinzugefügt werden!! Siehe Projekt
        private static string _ColumnName_MerkerNummer = "MerkerNummer";
        #endregion

        


        #region Update
        public override IUpdateResult UpdateHelperPre_All()
        {
            IUpdateResult aRes = new UpdateResult();

            // Ports and texts bound by (TableName, Index) are marked for deletion too, then
            // updated together in one non-recursive call.
            if (ToDelete)
            {
                List<iDataItem> updateDataItems = new List<iDataItem>();

                updateDataItems.AddRange(Ports);
                updateDataItems.AddRange(_GebundenesProject.Get.PassiveText.ByBinding(TableName, Index));
                

                foreach (var item in updateDataItems)
                {
                    item.ToDelete = true;
                }

                // The project update is skipped when no ports or texts depend on this flag.
                if (updateDataItems.Count>0)
                {
                    aRes.Merge(_GebundenesProject.Update(updateDataItems.ToArray(), false));//Nicht rekursiv vom root auf alle referenzierten Wörtbücher anwenden um endlos Loop zu vermeiden
                }
            }
            
            // This runs after the delete cascade, so a flag with Index 0 gets a new number from
            // GetNewAdress for this table and the MerkerNummer column even when marked for
            // deletion.
            if (Index == 0)
            {
                MerkerNummer = _GebundenesProject.GetNewAdress(TableName, _ColumnName_MerkerNummer);
            }

            return aRes;
        }

        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            //Wenn sich Statuscodeänderungen ergeben haben dann auf alle referenzierenden Ports anwenden
            if (myResult.StatusChanged)
            {
                // Each port's status is merged into this flag's Status, and that port is then
                // updated non-recursively, with the results added to myResult.
                var myPorts = _GebundenesProject.Get.PassivePort.ByBinding(TableName, Index);
                foreach (var port in myPorts)
                {
                    this.Status.Merge(port.Status);
                    myResult.Merge(_GebundenesProject.Update(port, false));
                }
            }
            // After a new item is added, each port and text is updated so they pick up the new
            // state; the Count checks only skip empty loops.
            if (myResult.NewItemAdded)
            {
                if (Ports.Count != 0)
                {
                    foreach (var port in Ports)
                    {
                        myResult.Merge(_GebundenesProject.Update(port, false));
                    }
                }

                if (Texts.Count != 0)
                {
                    foreach (var text in Texts)
                    {
                        myResult.Merge(_GebundenesProject.Update(text, false));
                    }
                }
            }

            // Returns the same result object passed in, now holding every merged port and text
            // result.
            return myResult;
        }
        #endregion
    }
}
