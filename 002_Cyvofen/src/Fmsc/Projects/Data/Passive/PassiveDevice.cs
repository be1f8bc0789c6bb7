/*
 * Represents one row of the PassiveDevices table and keeps its DEVICE_NR column in a
 * verification-value item, so changes to the device number can be tracked. Both constructors
 * register that item in the base item list and set the table name. During a project update,
 * UpdateHelperPre_All cascades deletion to dependent rows, gives the master row (index 0) a new
 * address and reports number changes of other rows. UpdateHelperPost_This sends ports and texts to
 * the project after a new row is added. UpdateHelperPost_All then updates the master-device
 * setting and resources, and removes app modules and devices that the new master does not allow,
 * both in this project and in its combination projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Build;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
  /// <summary>
  /// entspricht einem Eintrag der Tabelle PassiveDevices
  /// </summary>
  public class PassiveDevice : Passive.PassiveBaseContent, iPassiveDevice
  {
    /// <summary>
    /// Builds a device from a base object; the device number starts at 0.
    /// </summary>
    public PassiveDevice(iBaseObject baseObject )
      : base( baseObject, typeof( Items.DataItemElementVerificationValue ) )
    {
      _ItemDeviceNr = new Items.DataItemElementVerificationValue( ColumnName_DeviceNr, 0 );
      _pItemsList.Add( _ItemDeviceNr );
      _pTableName = Table_Name;
    }

    /// <summary>
    /// Builds a device from stored column values; the loaded DEVICE_NR element is swapped for a
    /// verification-value item holding the same value.
    /// </summary>
    public PassiveDevice( DataItemElement[] initElements, iProject correspondingProject)
      : base( initElements, correspondingProject, typeof( Items.DataItemElementVerificationValue ) )
    {
      IDataItemElement oldIdItem = null;
      // Takes the first element named DEVICE_NR and stops there.
      foreach( Items.DataItemElement o in _pItemsList )
      {
        if( o.Name == ColumnName_DeviceNr )
          oldIdItem = o;
        if( oldIdItem != null )
          break;
      }
      if( oldIdItem != null )
      {
        _pItemsList.Remove( oldIdItem );
        _ItemDeviceNr = new Items.DataItemElementVerificationValue( ColumnName_DeviceNr, oldIdItem.Value );
        _pItemsList.Add( _ItemDeviceNr );
      }
      // If no DEVICE_NR element was supplied, _ItemDeviceNr stays null and construction fails with
      // InvalidOperationException.
      if( _ItemDeviceNr == null )
        throw new InvalidOperationException();
      _pTableName = Table_Name;
    }

    public static readonly string Table_Name = "PassiveDevices";
    public static readonly string ColumnName_DeviceNr = "DEVICE_NR";
    private DataItemElementVerificationValue _ItemDeviceNr;

    public int DeviceNr
    {
      // Unboxing cast: a stored value that is not a boxed int throws InvalidCastException.
      get { return (int)_ItemDeviceNr.Value; }
      // Both VerificationValue and Value get the same number, VerificationValue first.
      set { _ItemDeviceNr.VerificationValue = value; _ItemDeviceNr.Value = value; }
    }

    override public IUpdateResult UpdateHelperPre_All()
    {
      IUpdateResult returnValue = new UpdateResult();

      // On delete, init data, ports and texts bound to this table and index are all flagged
      // ToDelete and sent in a single Update call, which is skipped when nothing was collected.
      if( ToDelete )	//löschen
      {
        var items = new List<iDataItem>();
        items.AddRange( Generator_InitDataModule.GetInitDataOfDevice( this ) );
        items.AddRange( Ports );
        items.AddRange( _GebundenesProject.Get.PassiveText.ByBinding( this.TableName, this.Index ) );
        foreach( var a in items )
          a.ToDelete = true;
        if( items.Count > 0 )
          returnValue.Merge( _GebundenesProject.Update( items.ToArray(), false ) );
      }

      // A master row whose number was not changed explicitly gets a fresh address for DEVICE_NR
      // from GetNewAdress, called with 16.
      if( Index == 0 && _ItemDeviceNr.IsChanged == false )
      {   //Master
        var useAdress = _GebundenesProject.GetNewAdress( TableName, ColumnName_DeviceNr, 16 );
        DeviceNr = (int)useAdress;
      }
      // For any other row, a changed number is reported as old initial value and new value; for
      // example, a change from 3 to 5 gives DeviceNrChanged(3, 5).
      if( _ItemDeviceNr.IsChanged && Index != 0 )
      {   //nur bei nicht-master von belang
        returnValue.DeviceNrChanged( (int)_ItemDeviceNr.InitialValue, (int)_ItemDeviceNr.Value );
      }
      return returnValue;
    }

    override public IUpdateResult UpdateHelperPost_This( IUpdateResult myResult, IUpdateResult mergedResult )
    {
      // Runs only if this update added a row; each port and text update result is merged into
      // myResult.
      if( myResult.NewItemAdded )
      {   //wenn neuer Eintrag gemacht wird, dann neue Ports und Texte erstellen
        if( Ports.Count > 0 )
          foreach( iPassivePort a in Ports )
            myResult.Merge( _GebundenesProject.Update( a, false ) );
        if( Texts.Count > 0 )
          foreach( iPassiveText a in Texts )
            myResult.Merge( _GebundenesProject.Update( a, false ) );
      }
      return myResult;
    }

    override public IUpdateResult UpdateHelperPost_All( IUpdateResult mergedResult )
    {
      // If the base object for this Id is not a master device, all master handling is skipped.
      var base_item = _GebundenesProject.BaseObjectProvider.Find( this.Id ) as iBaseDeviceMaster;
      if( base_item != null )
      {
        if( ToDelete )
        {
          // Deleting the master sets the master device id to -1 and resets resources.
          _GebundenesProject.BaseObjectProvider.NewMasterDeviceSet( -1 );
          _GebundenesProject.Resources.ResetResources();
        }
        else if( mergedResult.NewItemAdded == true )
        {
          // Resources are set only when the bound project is an IMainCore.
          if( _GebundenesProject is IMainCore )
            _GebundenesProject.Resources.SetResources( base_item );

          //Wenn ein neues device hinzugefügt wurde, wird auch geprüft, ob appmodule und device im Projekt und in den Kombinationsprojekten erlaubt sind
          {//aus aktuellen Projekt alle ungültigen Einträge löschen
            var modules = _GebundenesProject.Get.PassiveAppModul.All();
            foreach( var m in modules )
            {
              var appmodule = _GebundenesProject.BaseObjectProvider.Find( m.Id ) as IBaseAppModule;
              // Each app module that is not allowed for the new master is flagged and updated one
              // at a time.
              if( !_GebundenesProject.BaseObjectProvider.IsAppModuleAllowed( (IBaseDevice)base_item, appmodule ) )
              {
                m.ToDelete = true;
                _GebundenesProject.Update( m );
              }
            }

            var devices = _GebundenesProject.Get.PassiveDevice.All();
            foreach( var d in devices )
              if( d.Id != this.Id )
              {
                var device = _GebundenesProject.BaseObjectProvider.Find( d.Id ) as IBaseDevice;
                if( !_GebundenesProject.BaseObjectProvider.IsDeviceAllowed( (int)((IBaseDevice)base_item).UsbActions.DeviceUniqueId, (int)device.UsbActions.DeviceUniqueId ) )
                {
                  d.ToDelete = true;
                  _GebundenesProject.Update( d );
                }
              }
          }//aktuelles Projekt überarbeitet

          var hasComb = this._GebundenesProject as IMainProject;
          if( hasComb != null )   //wenn es Kombinationsprojekte gibt, dann muss auch dort alles angepasst werden
          {
            // In combination projects only app modules are checked, not devices.
            foreach( var comb in hasComb.CombinationProjects )
            {
              var modules = comb.GetCore.PassiveAppModul.All();
              foreach( var m in modules )
              {
                var appmodule = comb.BaseObjectProvider.Find( m.Id ) as IBaseAppModule;
                if( !comb.BaseObjectProvider.IsAppModuleAllowed( (IBaseDevice)base_item, appmodule ) )
                {
                  m.ToDelete = true;
                  comb.Update( m );
                }
              }
            }
          }//Kombinationsprojekte Überprüft/überarbeitet

          _GebundenesProject.BaseObjectProvider.NewMasterDeviceSet( (int)((IBaseDevice)base_item).UsbActions.DeviceUniqueId );  //Erst setzen, wenn alle andern gecheckt sind
        }//wenn neuer Eintrag hinzugefügt wurde
      }

      // Base post-processing runs in every case, after the master handling.
      return base.UpdateHelperPost_All( mergedResult );
    }

    [NUnit.Framework.TestFixture]
    private class Test_PassiveDevice
    {
      [NUnit.Framework.Test]
      public void Kontruktor_Test()
      {
        // Both constructors must replace the id item with one that implements IVerificationValue
        // and keep the given Id.
        PassiveDevice objekt = new PassiveDevice( new Core.Interfaces.BaseObjectStubTemplate() { Id = "test" } );
        NUnit.Framework.Assert.IsTrue( objekt._ItemId is IVerificationValue, "IdItem wurde nicht ausgetauscht" );
        NUnit.Framework.Assert.AreEqual( "test", objekt.Id );
        objekt = new PassiveDevice
        (
          new DataItemElement[]
          {
            new Data.Items.DataItemElement(iDataItem_statics.ColumnName_Index,0),
            new Data.Items.DataItemElement(Data.Items.Id_Item.ColumnName_Id,"Test"), 
            new DataItemElement(PassiveDevice.ColumnName_DeviceNr, 1 ),
            new Data.Items.DataItemElement(Data.Items.StatusItem.ColumnName_Status,StatusDefinition.Normal)
          },
          new ProjectStubTemplate()
        );
        NUnit.Framework.Assert.IsTrue( objekt._ItemId is IVerificationValue, "IdItem wurde nicht ausgetauscht" );
        NUnit.Framework.Assert.AreEqual( "Test", objekt.Id );
      }
    }
  }
}
