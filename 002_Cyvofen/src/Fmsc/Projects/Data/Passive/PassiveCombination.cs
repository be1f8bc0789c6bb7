/*
 * Extends the application module into a combination, stored in the "PassiveCombinations" table,
 * with an extra string NAME column next to the inherited call position. The constructors use the
 * same swap pattern as the parent to make the name element a verification value. The post-update
 * hook repeats the parent's cascade, but lets lookup exceptions pass unwrapped and also flags
 * FireEvent_CombinationsChanged when the combination is new.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvofen.Core.Interfaces;

using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
   public class PassiveCombination : PassiveAppModule, IPassiveCombination
   {
      #region member
      public static readonly string Table_Name = "PassiveCombinations";

      public static string ColumnName_Name = "NAME";

      private IDataItemElement _ItemName;
      #endregion


      #region ctor
      /// <summary>
      /// The base constructor has already set the table to "PassiveModules" and appended
      /// CallPosition; here the table is changed and NAME is appended after it.
      /// </summary>
      public PassiveCombination(iBaseObject baseObject, string name)
         : base(baseObject)
      {
         _pTableName = Table_Name;

         _ItemName = new DataItemElementVerificationValue(PassiveCombination.ColumnName_Name, name);
         _pItemsList.Add(_ItemName);
      }

      /// <summary>
      /// The parent constructor first swaps CallPosition, then this one looks up NAME the same way,
      /// keeping the first match. It throws when no NAME element was loaded.
      /// </summary>
      public PassiveCombination(IDataItemElement[] initElements, Project correspondingProject)
         : base(initElements, correspondingProject)
      {
         IDataItemElement item = null;

         // DataItemElement mit Name "Name" aus _pItemList suchen
         foreach (IDataItemElement element in _pItemsList)
         {
            if (element.Name == PassiveCombination.ColumnName_Name)
            {
               item = element;
            }

            if (item != null)
            {
               break;
            }
         }

         // austauschen
         if (item != null)
         {
            _pItemsList.Remove(item);
            _ItemName = new DataItemElementVerificationValue(PassiveCombination.ColumnName_Name, item.Value);
            _pItemsList.Add(_ItemName);
         }


         // fehler
         if (_ItemName == null)
         {
            throw new System.NotImplementedException();
         }

         // Overwrites the "PassiveModules" name the parent constructor assigned.
         _pTableName = Table_Name;
      }
      #endregion


      /// <summary>
      /// Replaces the parent's logic instead of calling it, so exceptions from ByBinding reach the
      /// caller unchanged.
      /// </summary>
      public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
      {
         if(myResult.StatusChanged == true)
         {
            // pre update ports from "this"
            List<iPassivePort> updatedDataItemPort = _GebundenesProject.Get.PassivePort.ByBinding(TableName, Index);

            foreach (iPassivePort port in updatedDataItemPort)
            {
               Status.Merge(port.Status);
               myResult.Merge(_GebundenesProject.Update(port));
            }
         }


         if (myResult.NewItemAdded == true)
         {
            if (Ports.Count > 0)
            {
               foreach (iPassivePort itm in Ports)
               {
                  myResult.Merge(_GebundenesProject.Update(itm));
               }
            }

            if (Texts.Count > 0)
            {
               foreach (iPassiveText itm in Texts)
               {
                  myResult.Merge(_GebundenesProject.Update(itm));
               }
            }

            // Set only for a newly added combination, after all its ports and texts have been
            // updated.
            myResult.FireEvent_CombinationsChanged = true;
         }

         return myResult;
      }

      #region property
      // Name
      public string Name
      {
         get
         {
            // A cast to string, so a null value is returned as null and a non-string value throws.
            return (string)_ItemName.Value;
         }
         set
         {
            if (_ItemName is IVerificationValue)
               ((IVerificationValue)(_ItemName)).VerificationValue = value;

            _ItemName.Value = value;
         }
      }
      #endregion
   }
}
