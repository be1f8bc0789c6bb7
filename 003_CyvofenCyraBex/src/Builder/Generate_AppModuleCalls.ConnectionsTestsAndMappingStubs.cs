/*
 * NUnit tests for determineConnections, which turns the active connectors found for one active
 * port into handover entries and reports build errors for the connectors it cannot resolve. There
 * are three kinds of entry: a resource-mapped connector, a constant taken from a base connector's
 * default value, and a no-op. Each test puts data into three places: the ProjectStub's active
 * connector list, its resource item list, and the connector list of the base app module's first
 * port. In step with that it builds the expected handover and error lists, then calls the method
 * once and compares the results, the errors and the recorded lookup calls. The second nested class
 * holds hand-written stubs for combination mapping tests; members those tests do not need throw
 * NotImplementedException, so any unexpected access fails the test at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
  public partial class Generate_AppModuleCalls
  {
    [TestFixture]
    private partial class Test_determine
    {
      /// <summary>
      /// Covers all three successful outcomes in one run. Two connectors with a resource item each
      /// give HandoverDataConnector entries, two with a matching base connector give constants, and
      /// one gives a no-op; no build error may be reported.
      /// </summary>
      [Test]
      public void Test_determine_connections_OK1()
      {
        // Filled in right after each connector is set up, so every expected entry sits next to the
        // setup that should produce it.
        List<IHandoverData> expectedResult = new List<IHandoverData>();

        //Projekt - Umgebung
        ProjectStub project = new ProjectStub();

        // allgemeine Umgebung
        BuildErrorList errorList = new BuildErrorList();
        // Its Ports[0] is cast to BasePortStub further down, so this stub must provide at least
        // one port of that type.
        BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
        ActivePortStub activePort = new ActivePortStub();
        ActiveConnectorStub activeConnector;
        ResourceItemStub resourceItem;
        BaseConnectorStub baseConnector;

        //Result of the function under test
        IHandoverData[] result;
        //--------------------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(2, 5, true, true, false);
        // The method under test sees connectors only through the project's OfActivePort lookup,
        // and this list is what the stub returns from it.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        // The resource item is keyed by the connector's Net, and its mapping (8 here) is what the
        // expected entry carries as uint. So a connector on net 5 is expected to come out with
        // mapping 8.
        resourceItem = new ResourceItemStub(activeConnector.Net, 8);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        // The direction follows Is_Source: a source connector is expected as OUTPUT and any other
        // as INPUT. The trailing false is the flag that the INVERTED test expects to be true.
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            false
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(6, 3, true, false, false);
        // Same pattern as the first connector, with a non-source connector, so this entry is
        // expected as INPUT with mapping 1.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 1);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            false
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(3, -1, false, false, false, "Cyvofen_Id_Port-Connector1");
        // Here the second argument is -1, both flags are false and no resource item is added.
        // Instead of a mapped connector, the test expects a constant from the base connector with
        // the same Id.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        // The base connector is tied to the active connector through activeConnector.Id. Its
        // default value, 123, becomes the expected constant.
        baseConnector = new BaseConnectorStub(activeConnector.Id, 123);
        ((BasePortStub)baseAppModule.Ports[0]).ConnectorsStub.Add(baseConnector);
        expectedResult.Add(
          new HandoverDataConstantStub(
            activeConnector.Address,
            baseConnector.DefaultValue.Value
            )
          );

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(4, -1, false, false, false, "Cyvofen_Id_Port-Connector2");
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        // A second constant, default value 3, on the same first port, to show that several base
        // connectors on one port are each looked up by their own Id.
        baseConnector = new BaseConnectorStub(activeConnector.Id, 3);
        ((BasePortStub)baseAppModule.Ports[0]).ConnectorsStub.Add(baseConnector);
        expectedResult.Add(
          new HandoverDataConstantStub(
            activeConnector.Address,
            baseConnector.DefaultValue.Value
            )
          );

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(3, -1, false, true, false, "Cyvofen_Id_Port-Connector3");
        // With -1, the second flag true and no base connector for this Id, the expected entry is a
        // no-op marked OUTPUT, not a constant or an error.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedResult.Add(
          new HandoverDataNoopStub(
            activeConnector.Address,
            DataDirection.OUTPUT
            )
          );

        //Test:
        result = determineConnections(project, baseAppModule, activePort, errorList);

        //Überprüfung:
        compareHandoverData(result, expectedResult);

        // All five connectors must resolve here, so any build error means the method placed a
        // connector in the wrong case.
        Assert.AreEqual(0, errorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

        // The stub records every OfActivePort call. Exactly one call, passing this same port
        // instance, shows that the method fetches the connectors once and for the port it was
        // given.
        Assert.AreEqual(1, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
        Assert.AreSame(activePort, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
      }

      /// <summary>
      /// Repeats cases from OK1 with fewer connectors and registers the no-op before the constant.
      /// This checks that the outcome does not depend on which kind of connector comes first.
      /// </summary>
      [Test]
      public void Test_determine_connections_OK2()
      {
        List<IHandoverData> expectedResult = new List<IHandoverData>();

        //Projekt - Umgebung
        ProjectStub project = new ProjectStub();

        // allgemeine Umgebung
        BuildErrorList errorList = new BuildErrorList();
        BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
        ActivePortStub activePort = new ActivePortStub();
        ActiveConnectorStub activeConnector;
        ResourceItemStub resourceItem;
        BaseConnectorStub baseConnector;

        //Result of the function under test
        IHandoverData[] result;
        //--------------------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(2, 5, true, true, false);
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 8);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            false
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(3, -1, false, true, false, "Cyvofen_Id_Port-Connector2");
        // Registered before the constant connector below, the reverse of the order used in OK1.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedResult.Add(
          new HandoverDataNoopStub(
            activeConnector.Address,
            DataDirection.OUTPUT
            )
          );

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(3, -1, false, false, false, "Cyvofen_Id_Port-Connector1");
        // The base connector's Id must match this connector's Id for the constant 123 to be found,
        // even though another connector with the same first argument was added just before.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        baseConnector = new BaseConnectorStub(activeConnector.Id, 123);
        ((BasePortStub)baseAppModule.Ports[0]).ConnectorsStub.Add(baseConnector);
        expectedResult.Add(
          new HandoverDataConstantStub(
            activeConnector.Address,
            baseConnector.DefaultValue.Value
            )
          );

        //Test:
        result = determineConnections(project, baseAppModule, activePort, errorList);

        //Überprüfung:
        compareHandoverData(result, expectedResult);

        Assert.AreEqual(0, errorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

        Assert.AreEqual(1, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
        Assert.AreSame(activePort, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
      }

      /// <summary>
      /// Mixes connectors that resolve with ones that do not. The ones that resolve must still
      /// appear in the result, while the others go only into errorList and are left out of
      /// expectedResult.
      /// </summary>
      [Test]
      public void Test_determine_connections_FAIL()
      {
        List<IHandoverData> expectedResult = new List<IHandoverData>();

        //Projekt - Umgebung
        ProjectStub project = new ProjectStub();

        // allgemeine Umgebung
        BuildErrorList errorList = new BuildErrorList();
        // Filled with the same BuildError arguments the method is expected to use, then matched
        // against errorList by compareBuildErrorList.
        BuildErrorList expectedErrorList = new BuildErrorList();
        BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
        ActivePortStub activePort = new ActivePortStub();
        ActiveConnectorStub activeConnector;
        ResourceItemStub resourceItem;
        BaseConnectorStub baseConnector;

        //Result of the function under test
        IHandoverData[] result;
        //--------------------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(24, 1, true, false, false, "Cyvofen_Id_Port-Connector8");
        // This connector also carries an id string, yet with a resource item for its Net it still
        // resolves to an ordinary mapped entry, expected here with mapping 10.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 10);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            false
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(2, -1, true, true, false, "Cyvofen_Id_Port-Connector1", 1);
        // First flag true, -1 and no resource item: the expected error is ConnectorNotConnected.
        // It is reported with the connector's Id, TableName and Index plus the project.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedErrorList.Add(
          new BuildError(
            activeConnector.Id, //InterfaceName
            Build_Error_determineConnections_ConnectorNotConnected, //Fehlerbeschreibung
            activeConnector.TableName, //TableName
            activeConnector.Index, //Index
            project));

        //--------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(5, -1, true, true, false, "Cyvofen_Id_Port-Connector5", 5);
        // Same case with a different id and index, so that more than one error of this kind must
        // be collected in one run.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedErrorList.Add(
          new BuildError(
            activeConnector.Id, //InterfaceName
            Build_Error_determineConnections_ConnectorNotConnected, //Fehlerbeschreibung
            activeConnector.TableName, //TableName
            activeConnector.Index, //Index
            project));

        //--------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(9, -1, true, false, false, "Cyvofen_Id_Port-Connector6", 6);
        // The same error is expected although the second flag is false here, so with the first
        // flag true the second flag does not change the outcome.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedErrorList.Add(
          new BuildError(
            activeConnector.Id, //InterfaceName
            Build_Error_determineConnections_ConnectorNotConnected, //Fehlerbeschreibung
            activeConnector.TableName, //TableName
            activeConnector.Index, //Index
            project));

        //--------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(6, 3, true, false, false, "Cyvofen_Id_Port-Connector2", 2);
        // A resolvable connector registered after the failing ones, to check that earlier errors
        // do not stop later connectors from being turned into entries.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 1);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            false
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(3, -1, false, false, false, "Cyvofen_Id_Port-Connector3", 3);
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        // Of the connectors added in this test, only Connector3 gets a base connector on Ports[0].
        baseConnector = new BaseConnectorStub(activeConnector.Id, 123);
        ((BasePortStub)baseAppModule.Ports[0]).ConnectorsStub.Add(baseConnector);
        expectedResult.Add(
          new HandoverDataConstantStub(
            activeConnector.Address,
            baseConnector.DefaultValue.Value
            )
          );

        //--------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(4, -1, false, false, false, "Cyvofen_Id_Port-Connector4", 4);
        // Both flags are false and the value is -1, but no base connector with this Id exists, so
        // the test expects BaseNotFound instead of a constant.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        expectedErrorList.Add(
          new BuildError(
            activeConnector.Id, //InterfaceName
            Build_Error_determineConnections_BaseNotFound, //Fehlerbeschreibung
            activeConnector.TableName, //TableName
            activeConnector.Index, //Index
            project));

        //Test:
        result = determineConnections(project, baseAppModule, activePort, errorList);

        //Überprüfung:
        compareHandoverData(result, expectedResult);
        // Unlike the OK tests, this test does not check the number of OfActivePort calls.
        compareBuildErrorList(expectedErrorList, errorList);
      }

      /// <summary>
      /// Sets the third flag to true on both connectors. The expected entries differ from OK1's
      /// first two only in the last HandoverDataConnector argument, which must now be true.
      /// </summary>
      [Test]
      public void Test_determine_connections_INVERTED()
      {
        List<IHandoverData> expectedResult = new List<IHandoverData>();

        //Projekt - Umgebung
        ProjectStub project = new ProjectStub();

        // allgemeine Umgebung
        BuildErrorList errorList = new BuildErrorList();
        BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
        ActivePortStub activePort = new ActivePortStub();
        ActiveConnectorStub activeConnector;
        ResourceItemStub resourceItem;

        //Result of the function under test
        IHandoverData[] result;
        //--------------------------------------

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(2, 5, true, true, true);
        // Only mapped connectors are used here, so the inversion flag is checked on
        // HandoverDataConnector alone.
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 8);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            true
            ));

        //vorbereitung:
        activeConnector = new ActiveConnectorStub(6, 3, true, false, true);
        project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(activeConnector);
        resourceItem = new ResourceItemStub(activeConnector.Net, 1);
        project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(resourceItem);
        expectedResult.Add(
          new HandoverDataConnector(
            activeConnector.Address,
            (uint)resourceItem.Mapping,
            (activeConnector.Is_Source ? DataDirection.OUTPUT : DataDirection.INPUT),
            true
            ));

        //Test:
        result = determineConnections(project, baseAppModule, activePort, errorList);

        //Überprüfung:
        compareHandoverData(result, expectedResult);

        Assert.AreEqual(0, errorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

        Assert.AreEqual(1, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
        Assert.AreSame(activePort, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
      }
    }

    public partial class Test_setCombinationMapping
    {

      #region hilfsklasse ResourceItemStub
      /// <summary>
      /// Resource item for the combination mapping tests. Only the index, address, mapping and bind
      /// members hold data; every other member throws.
      /// </summary>
      private class ResourceItemStub : IResourceItem
      {
        /// <summary>
        /// AddressOut is not set here and stays 0 unless a test assigns it.
        /// </summary>
        public ResourceItemStub(int Index, int Address, int Mapping, string BindTableName, int BindIndex)
        {
          this.Index = Index;
          this.Address = Address;
          this.BindIndex = BindIndex;
          this.BindTableName = BindTableName;
          this.Mapping = Mapping;
        }

        #region IResourceItem Members

        /// <summary>
        /// Throws, so the code under test must not read the resource type through this stub.
        /// </summary>
        public Cyvofen.Core.Interfaces.Enums.ResourceType Type
        {
          get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Plain stored value, set through the constructor's Mapping argument.
        /// </summary>
        public int Mapping
        {
          get;
          set;
        }

        public int Address
        {
          get;
          set;
        }

        public int AddressOut
        {
          get;
          set;
        }

        #endregion

        #region iBindItem Members

        public int Index
        {
          get;
          set;
        }

        public event Action<object> Event_BindTableNameChanged;

        public event Action<object> Event_BindIndexChanged;

        public int BindIndex
        {
          get;
          set;
        }

        public string BindTableName
        {
          get;
          set;
        }

        /// <summary>
        /// This member and everything below it in the class throw NotImplementedException, so
        /// reading any of them makes the test fail at that point.
        /// </summary>
        public bool Internal
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool AutoUpdate
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion

        #region iDataItem Members

        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
        {
          get { throw new NotImplementedException(); }
        }

        public string TableName
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool ToDelete
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public IUpdateResult UpdateHelperPre_All()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPre_This()
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
          throw new NotImplementedException();
        }

        public void GetHelper()
        {
          throw new NotImplementedException();
        }

        public bool Equals(iDataItem Item)
        {
          throw new NotImplementedException();
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
          throw new NotImplementedException();
        }

        #endregion
      }
      #endregion

      #region Hilfsklasse ActiveConnectorStub
      /// <summary>
      /// Overrides Net, BindIndex, BindTableName, ConnectorLink and MyOwner from the template with
      /// plain values, so each test can set exactly the fields it needs.
      /// </summary>
      private class ActiveConnectorStub : ActiveConnectorStubTemplate
      {
        /// <summary>
        /// Backing value for MyOwner; it stays null unless the three-argument constructor is used
        /// or the field is assigned.
        /// </summary>
        public ActivePortStub MyOwnerStub;

        /// <summary>
        /// Sets only Index and Net. ConnectorLink keeps 0, BindTableName stays null and MyOwner
        /// returns null.
        /// </summary>
        public ActiveConnectorStub(int Index, int Net)
        {
          this.Net = Net;
          this.Index = Index;
        }

        /// <summary>
        /// Adds a connector link and bind data, for tests that follow a connector's link or its
        /// bind target.
        /// </summary>
        public ActiveConnectorStub(int Index, int Net, int ConnectorLink, string BindTableName, int BindIndex)
        {
          this.Net = Net;
          this.Index = Index;
          this.BindTableName = BindTableName;
          this.BindIndex = BindIndex;
          this.ConnectorLink = ConnectorLink;
        }

        /// <summary>
        /// The only constructor that sets an owning port, which MyOwner then returns.
        /// </summary>
        public ActiveConnectorStub(int Index, int Net, ActivePortStub myOwner)
        {
          this.Net = Net;
          this.Index = Index;

          this.MyOwnerStub = myOwner;
        }


        public override int Net { get; set; }
        public override int BindIndex { get; set; }
        public override string BindTableName { get; set; }

        public override int ConnectorLink { get; set; }

        /// <summary>
        /// Returns the stub's own field, so the owner is whatever port instance was passed in, or
        /// null.
        /// </summary>
        public override Cyvofen.Core.Interfaces.iActivePort MyOwner
        {
          get
          {
            return MyOwnerStub;
          }
        }
      }
      #endregion

      //hilfsklasse activeportstub
      private partial class ActivePortStub : Cyvofen.Core.Interfaces.iActivePort
      {
        #region iActivePort Members

        /// <summary>
        /// Index is the only working member of this port stub; every other member throws
        /// NotImplementedException.
        /// </summary>
        public int Index { get; set; }

        #endregion

        #region iHasDelete Members

        public bool ToDelete
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion

        #region iDataItem Members

        public bool Equals(iDataItem Item)
        {
          throw new NotImplementedException();
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
          throw new NotImplementedException();
        }

        #endregion

        #region iActivePort Members


        public bool IsCombination
        {
          get { throw new NotImplementedException(); }
        }

        #endregion

        #region iHasActiveTexts Members

        public bool ChangeOnlyOwnStatus
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public bool DebugActive
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion

        #region iImageItem Members

        public bool AppConfigCompleted
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        public iBaseImage OverlayAppConfig
        {
          get
          {
            throw new NotImplementedException();
          }
          set
          {
            throw new NotImplementedException();
          }
        }

        #endregion


      }
    }

  }
}
