/*
 * Models a passive application module as a persisted row in the "PassiveModules" table, adding an
 * integer call-position column to the base content's item list. Both constructors end with
 * _ItemCallPosition as a verification-value element held in _pItemsList: the first creates it with
 * -1, and the second swaps the element loaded from initElements for a verification copy with the
 * same value. The update hooks spread changes through the bound project. Before an update, a
 * module marked for deletion also marks its ports and its bound texts for deletion; after its own
 * update, status changes flow into bound ports, and a newly added module pushes updates to its
 * ports and texts. A nested NUnit fixture checks both constructors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core;

using Cyvofen.Fmsc.Projects.Data.Items;

using NUnit.Framework;


namespace Cyvofen.Fmsc.Projects.Data.Passive
{
   public class PassiveAppModule : PassiveBaseContent, IPassiveAppModule
   {
      #region Errohandling
      /// <summary>
      /// Static, so it is opened once from the executing assembly's manifest and is ready before
      /// any instance field initializer reads it.
      /// </summary>
      static private Stream errStream = System      .Reflection
                                                    .Assembly
                                                    .GetExecutingAssembly()
                                                    .GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

      /// <summary>
      /// Error source for this class; UpdateHelperPost_This builds its wrapped Error objects from
      /// it.
      /// </summary>
      private ErrorConfig _EC = new ErrorConfig(errStream,
                                                "CallaTia",
                                                124);
		#endregion


      #region member
         /// <summary>
         /// Copied into _pTableName at the end of each constructor, after the base constructor has
         /// run.
         /// </summary>
         public static readonly string Table_Name = "PassiveModules";
         
         /// <summary>
         /// The same string is used to create the element and to find it among loaded elements, so
         /// the lookup in the second constructor only works while both use this name.
         /// </summary>
         public static string ColumnName_CallPosition = "CallPosition";

         /// <summary>
         /// The same object instance as the entry in _pItemsList, so writes through CallPosition
         /// change the list entry as well.
         /// </summary>
         private IDataItemElement _ItemCallPosition;
      #endregion


      #region ctor
      /// <summary>
      /// The new call-position element starts at -1 and is appended after whatever elements the
      /// base constructor placed in the list.
      /// </summary>
      public PassiveAppModule(iBaseObject baseObject)
         : base(baseObject, typeof(DataItemElementVerificationValue))
      {
         _ItemCallPosition = new DataItemElementVerificationValue(ColumnName_CallPosition, -1);

         _pItemsList.Add(_ItemCallPosition);

         _pTableName = Table_Name;
      }

      /// <summary>
      /// Looks up the loaded CallPosition element by name and replaces it with a verification-value
      /// element that carries the same value. For example, a loaded value of 1 gives CallPosition
      /// == 1 and VerificationValue == 1. The replacement is re-added at the end of the list.
      /// </summary>
      public PassiveAppModule(IDataItemElement[] initElements, iProject correspondingProject)
         : base(initElements, correspondingProject, typeof(DataItemElementVerificationValue))
      {
         IDataItemElement item = null;

         // DataItemElement mit Name "CallPosition" aus _pItemList suchen
         foreach (IDataItemElement element in _pItemsList)
         {
            if (element.Name == PassiveAppModule.ColumnName_CallPosition)
            {
               item = element;
            }

            // Stops at the first match, so any later element with the same name stays in the list
            // unchanged.
            if (item != null)
            {
               break;
            }
         }

         // austauschen
         if (item != null)
         {
            // The old element is removed before the copy is added, so the list holds a single
            // CallPosition entry afterwards.
            _pItemsList.Remove(item);

            _ItemCallPosition = new DataItemElementVerificationValue(PassiveAppModule.ColumnName_CallPosition, item.Value);

            _pItemsList.Add(_ItemCallPosition);
         }

         // fehler
         if (_ItemCallPosition == null)
         {
            // Reached only when initElements had no CallPosition element, because then nothing
            // assigned the field.
            throw new System.NotImplementedException();
         }

         _pTableName = Table_Name;
      }
      #endregion


      /// <summary>
      /// Does nothing unless ToDelete is set. The module's ports and the texts bound to (TableName,
      /// Index) are flagged ToDelete and sent in one batched project Update. No update is sent when
      /// both lists are empty, and the returned result is then a fresh, empty UpdateResult.
      /// </summary>
      public override IUpdateResult UpdateHelperPre_All()
      {
         UpdateResult result = new UpdateResult();

         if (ToDelete)
         {
            // pre clear bindings
            List<iDataItem> updatedItems = new List<iDataItem>();

            updatedItems.AddRange(this.Ports);
            updatedItems.AddRange(_GebundenesProject.Get.PassiveText.ByBinding(TableName, this.Index));

            foreach(iDataItem item in updatedItems)
            {
               item.ToDelete = true;
            }

            if (updatedItems.Count > 0)
            {
               result.Merge(_GebundenesProject.Update(updatedItems.ToArray(), false));
            }
         }

         return result;
      }

      /// <summary>
      /// Runs two independent stages on myResult and returns the same object: one when
      /// StatusChanged is set, and one when NewItemAdded is set.
      /// </summary>
      public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
      {
         if (myResult.StatusChanged == true)
         {
            // pre update ports from "this"
            List<iPassivePort> updatedDataItemPort;

            // A failed lookup is rethrown as an FE_ErrorException built from _EC. The original
            // error is kept as Inner only if the caught exception was itself an FE_ErrorException;
            // any other type is replaced without its details.
            try
            {
               updatedDataItemPort = _GebundenesProject.Get.PassivePort.ByBinding(TableName, Index);
            }
            catch (Exception exc)
            {
               FE_ErrorException errExp = exc as FE_ErrorException;
               Error errThis = new Error(_EC, 1, 2);

               if (errExp != null)
                  errThis.Inner = errExp.error;

               throw (new FE_ErrorException(errThis));
            }

            // Each port's status is merged into this module's Status before that port is updated,
            // and the port's update result is merged into myResult.
            foreach (iPassivePort port in updatedDataItemPort)
            {
               Status.Merge(port.Status);
               myResult.Merge(_GebundenesProject.Update(port));
            }
         }

         // Every port and text of a newly added module is updated on its own, and each result is
         // merged into the returned myResult.
         if (myResult.NewItemAdded == true)
         {
            if(Ports.Count > 0)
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
         }

         return myResult;
      }

      #region property
         // CallPosition
         public int CallPosition
         {
            // Unboxes Value straight to int, so a stored value of any other boxed type throws
            // InvalidCastException.
            get
            {
               return (int)_ItemCallPosition.Value;
            }
            // The verification value is written before Value, so both hold the new number once the
            // setter returns.
            set
            {
               if (_ItemCallPosition is IVerificationValue)
                  ((IVerificationValue)(_ItemCallPosition)).VerificationValue = value;

               _ItemCallPosition.Value = value;
            }
         }



         #region base
            // Id
            public override string Id
            {
               get
               {
                  return base.Id;
               }

               // When _ItemId is a verification element, the new id is mirrored into its
               // VerificationValue before the base setter stores it.
               set
               {
                  // ist IdItem ein Verification-Object
                  // wandle es um
                  if (_ItemId is IVerificationValue)
                  {
                     ((IVerificationValue)(_ItemId)).VerificationValue = value;
                  }

                  base.Id = value;
               }
            }
         #endregion
      #endregion




      #region unittest
      /// <summary>
      /// Nested inside the class, so the tests can read private fields such as _ItemCallPosition
      /// and _pItemsList.
      /// </summary>
      [TestFixture]
      class PassiveAppModule_Test
      {
         private bool _WasEventCallPositionExecuted;

         [Test]
         public void Test_PassiveAppModule_Constructor()
         {
#region ctor - 1
            BaseObjectStub baseObject = new BaseObjectStub();

            // test fehler
            try
            {
               // A null base object must fail with FE_ErrorException; Assert.Fail runs only if
               // construction succeeds.
               new PassiveAppModule(null);
               Assert.Fail("Exception: ungültige Parameter-Übergabe");
            }
            catch (FE_ErrorException exc)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet");
            }

            PassiveAppModule _PassiveModule;


            // CallPosition
            try
            {
               // The three blocks that follow each build a fresh module and check the default
               // name, the default value -1, and membership in _pItemsList.
               _PassiveModule = new PassiveAppModule(baseObject);
               Assert.AreEqual(ColumnName_CallPosition, _PassiveModule._ItemCallPosition.Name);
            }
            catch
            {
               Assert.Fail("Exception: _ItemCallPosition.Name liefert den falschen Wert");
            }


            try
            {
               _PassiveModule = new PassiveAppModule(baseObject);
               Assert.AreEqual(-1, _PassiveModule._ItemCallPosition.Value);
            }
            catch
            {
               Assert.Fail("Exception: _ItemCallPosition.Value liefert den falschen Wert");
            }

            // _ItemCallPosition in Itemlist?
            try
            {
               _PassiveModule = new PassiveAppModule(baseObject);
               Assert.Contains(_PassiveModule._ItemCallPosition, _PassiveModule._pItemsList);
            }
            catch
            {
               Assert.Fail("Exception: _pItemsList enthält nicht das DataItemElement-Object _ItemCallPosition");
            }
#endregion


#region ctor - 2
            IDataItemElement[] list = null;
            PassiveAppModule PassiveModule;


            // id
            baseObject.Id = "test1";
            // Checks that after construction from a base object, both the id element and the
            // call-position element are verification values.
            PassiveModule = new PassiveAppModule(baseObject);
         
            // Class Integretät
            Assert.IsTrue(PassiveModule._ItemId is IVerificationValue, "IdItem wurde nicht ausgetauscht");
            iDataItem_Tests.TestDataItemElement(PassiveModule, "Id", "ID", "0", new object[]   {
                                                                                               "String1",
                                                                                               "String2"
                                                                                               });

         
            // CallPosition
            Assert.IsTrue(PassiveModule._ItemCallPosition is IVerificationValue, "Item wurde nicht ausgetauscht");
            iDataItem_Tests.TestDataItemElement(PassiveModule, "CallPosition", ColumnName_CallPosition, 0, new object[]  {
                                                                                                                        int.MinValue,
                                                                                                                        int.MaxValue
                                                                                                                        });


            // Methode Init
            list = new DataItemElement[]
            {
               new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
               new DataItemElement(Id_Item.ColumnName_Id, "Test2"),
               new DataItemElement(StatusItem.ColumnName_Status, ""),
               new DataItemElement(ColumnName_CallPosition, 1)
            };


            // Builds from four loaded elements, with CallPosition set to 1. The asserts confirm
            // that both swapped elements keep their loaded values, as Value and as
            // VerificationValue.
            PassiveModule = new PassiveAppModule(list, new ProjectStubTemplate());
         
            // Class Integretät
            Assert.IsTrue(PassiveModule._ItemId is IVerificationValue, "IdItem wurde nicht ausgetauscht");
            Assert.AreEqual("Test2", PassiveModule.Id);
            Assert.AreEqual("Test2", ((IVerificationValue)(PassiveModule._ItemId)).VerificationValue);

            
            Assert.IsTrue(PassiveModule._ItemCallPosition is IVerificationValue, "Item wurde nicht ausgetauscht");
            Assert.AreEqual(1, PassiveModule.CallPosition);
            Assert.AreEqual(1, ((IVerificationValue)(PassiveModule._ItemCallPosition)).VerificationValue);
#endregion

         }

         /// <summary>
         /// An empty subclass, so the fixture gets an instance of the template with no changes.
         /// </summary>
         class BaseObjectStub : BaseObjectStubTemplate
         {
            #region ctor
            public BaseObjectStub()
            {
            }
            #endregion
         }
      }
		#endregion
   }
}
