/*
 * Tests for determineMemory and determineConfiguration of Generate_AppModuleCalls. Each test
 * builds a project stub, an app module stub, an active port stub and a fresh BuildErrorList, fills
 * the stub lists, makes exactly one call, and then checks three things: the returned IHandoverData
 * array, the build errors added to the list, and what the project stub recorded about the lookups
 * made through it. The determineMemory tests check the binding arguments of the ByBindingAndType
 * lookup. The determineConfiguration tests compare the result with expected address and value
 * constants and require that config items were requested once, for this exact port object. When
 * both inputs are null, each method is expected to return an empty array and no errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NUnit.Framework;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        private partial class Test_determine
        {
            #region determineMemory
            /// <summary>
            /// Sets up two memory requests, (1, 1) and (20, 12), against a resource list holding
            /// one memory item bound to port 3. The test then expects determineMemory to report a
            /// build error for the port while still returning an array and looking up resources
            /// exactly once.
            /// </summary>
            [Test]
            public void Test_determine_memory_Fail()
            {
                List<IHandoverData> handoverList = new List<IHandoverData>();
                BuildErrorList bErrList = new BuildErrorList();

                ProjectStub projectStub = new ProjectStub();
                // Resource items for this test are added to the list read here from the resources
                // stub.
                List<IResourceItem> resourcenList = projectStub.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;

                ActivePortStub activeportStub = new ActivePortStub();
                activeportStub.Index = 3;//irgendeine aktiver port
                activeportStub.TableName = "ActivePorts";

                BaseAppModuleStub appModStub = new BaseAppModuleStub();
                // First request, with the numbers 1 and 1. The expected handovers listed below
                // pair its first number with HardwareToApp and its second number with
                // AppToHardware.
                appModStub.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 1, 1));

                // The item has the port's table name and index, type Memory, and 199 as its fourth
                // argument. That 199 reappears as the second value of both expected handovers for
                // the first request.
                resourcenList.Add(new ResourceItemStub(1, 1, 1, 199, ResourceType.Memory, activeportStub.TableName, activeportStub.Index));//normaler Input
                handoverList.Add(new HandoverDataMemoryStub(1, (uint)199, DataDirection.HardwareToApp));//erwartetes Handover
                handoverList.Add(new HandoverDataMemoryStub(1, (uint)199, DataDirection.AppToHardware));//erwartetes Handover

                // Second request, 20 and 12. Its expected handovers use 20 with HardwareToApp and
                // 12 with AppToHardware, each with 1 as the second value rather than a resource
                // item value.
                appModStub.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 20, 12));

                handoverList.Add(new HandoverDataMemoryStub(20, (uint)1, DataDirection.HardwareToApp));//erwartetes Handover
                handoverList.Add(new HandoverDataMemoryStub(12, (uint)1, DataDirection.AppToHardware));//erwartetes Handover

                // The reset is called with Timer, not Memory, and runs after all setup but before
                // determineMemory. The asserts below expect exactly one recorded lookup with type
                // Memory, so the recorded values must come from determineMemory's own call.
                projectStub.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);//Treffer provozieren

                // determineMemory reports problems by adding to bErrList instead of throwing. The
                // test reads bErrList[0] afterwards, so at least one error has to be added or the
                // index access fails.
                IHandoverData[] result = determineMemory(projectStub, appModStub, activeportStub, bErrList);

                // The expected error is built from the port's Id, table name and index, plus the
                // project. The Id is not set in this test, so whatever the stub holds is used on
                // both sides.
                BuildError expectedBErr = new BuildError(activeportStub.Id, Build_Error_determineMemory, activeportStub.TableName, activeportStub.Index, projectStub);
                compareBuildError(expectedBErr, bErrList[0]);
                // The lookup must be made once, using the port's binding: index 3, table name
                // ActivePorts and type Memory.
                Assert.AreEqual(1, projectStub.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                Assert.AreEqual(activeportStub.Index, projectStub.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activeportStub.TableName, projectStub.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                Assert.AreEqual(ResourceType.Memory, projectStub.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
                // A reported error does not turn the result into null; an array comes back either
                // way.
                Assert.NotNull(result);
            }

            /// <summary>
            /// Both the module's request list and the stub's ByBindingAndType item list are null
            /// here. determineMemory is expected to return an empty array, not null, and to add no
            /// errors.
            /// </summary>
            [Test]
            public void Test_determine_memory_noMemory()
            {
                BuildErrorList bErrList = new BuildErrorList();

                ProjectStub projectStub = new ProjectStub();
                List<IResourceItem> resourceItemList = projectStub.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;

                ActivePortStub activeportStub = new ActivePortStub();
                activeportStub.Index = 3;//irgendeine aktiver port
                activeportStub.TableName = "ActivePorts";

                BaseAppModuleStub appModStub = new BaseAppModuleStub();
                appModStub.ResourcesListTest = null;//keine Resourcen

                projectStub.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test = null;//Ressourcen-Liste auch leer

                // Length is read directly, so a null return would end the test with a
                // NullReferenceException rather than an assertion failure.
                IHandoverData[] handoverList = determineMemory(projectStub, appModStub, activeportStub, bErrList);
                Assert.AreEqual(handoverList.Length, 0, "Ergebniss hat falsche Länge");
                Assert.AreEqual(bErrList.Count, 0, "Unerwartete BuildErrors");
            }
            #endregion

            #region determineConfiguration
            /// <summary>
            /// Covers four element kinds in one configuration: a binary element, a decimal element,
            /// a group with a binary trigger and two binary members, and a list. Each element is
            /// tied to a config item by address and is expected as a constant handover of that
            /// item's address and value.
            /// </summary>
            [Test]
            public void Test_determine_config_Ok1()
            {
                ProjectStub projectStub = new ProjectStub();
                // Config items added to this list give the value the port holds for each address.
                // The asserts read QueriedActivePortTEST to see which port the items were
                // requested for.
                List<IAppConfigItem> appConfigItemList = projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                List<IHandoverData> handoverList = new List<IHandoverData>();

                ActivePortStub activeportStub = new ActivePortStub();
                // Both completion flags are set in every passing configuration test and in the
                // Fail test. Fail_All and noConfig leave them unset.
                activeportStub.AppConfigCompleted = true;
                activeportStub.RequirementsCompleted = true;
                BuildErrorList bErrList = new BuildErrorList();

                //erste Configuration - nur addressen
                AppConfigItemStub configItemStub = new AppConfigItemStub();
                configItemStub.Address = 4;
                configItemStub.Value = 678;
                appConfigItemList.Add(configItemStub);

                // Element address 4 matches the item at address 4, giving the expected constant
                // (4, 678).
                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));
                //schluss erste Configuration

                //zweite Configuration - nur addressen
                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 1;
                configItemStub.Value = 45;
                appConfigItemList.Add(configItemStub);

                // A decimal element is expected to be matched the same way as a binary one:
                // address 1 gives (1, 45).
                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));
                //schluss zweite Configuration

                //dritte Configuration - Gruppe
                AppConfigGroupStub groupStub = new AppConfigGroupStub();

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 2;
                configItemStub.Value = 18;
                appConfigItemList.Add(configItemStub);

                // The group trigger is itself an addressed element. Its constant (2, 18) is put
                // into the expected list before the group's members (6, 125) and (7, 125).
                groupStub.Trigger = new AppConfigBinaryElementStub(2);
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 6;
                configItemStub.Value = 125;
                appConfigItemList.Add(configItemStub);

                groupStub.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 7;
                configItemStub.Value = 125;
                appConfigItemList.Add(configItemStub);

                groupStub.ElementsStub.Add(new AppConfigBinaryElementStub(7));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                // The group is added as a single configuration element only after its trigger and
                // members are set, so its three constants follow (1, 45) in the expected list.
                appModStub.ConfigurationStub.ElementsStub.Add(groupStub);
                //schluss dritte Configuration

                //vierte Configuration - Liste
                configItemStub = new AppConfigItemStub();
                // Address 2 is used a second time, now with value 45, while the item (2, 18) stays
                // in the list. The expected handovers hold both (2, 18) for the trigger and (2,
                // 45) for the list element.
                configItemStub.Address = 2;
                configItemStub.Value = 45;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigListStub(2));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));
                //schluss vierte Configuration

                IHandoverData[] result = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);

                // The result is checked against the six expected constants 4, 1, 2, 6, 7 and 2 by
                // address. The next asserts require a single OfActivePort query made with this
                // very port object, even though the configuration holds several elements and a
                // nested group.
                compareHandoverData(result, handoverList);
                Assert.AreEqual(1, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");
                Assert.AreSame(activeportStub, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.GetCore.appConfigItem.OfActivePort zur anfrage übergeben");
                Assert.AreEqual(0, bErrList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
            }

            /// <summary>
            /// Four flat elements, three binary and one decimal, each with its own item. The
            /// decimal item at address 1 has value 0, which is still expected as a constant (1, 0)
            /// and raises no error.
            /// </summary>
            [Test]
            public void Test_determine_config_Ok2()
            {
                ProjectStub projectStub = new ProjectStub();
                List<IAppConfigItem> appConfigItemList = projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                List<IHandoverData> handoverList = new List<IHandoverData>();

                ActivePortStub activeportStub = new ActivePortStub();
                activeportStub.AppConfigCompleted = true;
                activeportStub.RequirementsCompleted = true;
                BuildErrorList bErrList = new BuildErrorList();

                //erste Configuration - nur addressen
                AppConfigItemStub configItemStub = new AppConfigItemStub();
                configItemStub.Address = 5;
                configItemStub.Value = 1024;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));
                //schluss erste Configuration

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 2;
                configItemStub.Value = 69;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 10;
                configItemStub.Value = 99;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(10));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 1;
                configItemStub.Value = 0;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                IHandoverData[] result = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);

                // The same three checks as in Ok1 apply: matching constants, one query for this
                // port, and no errors.
                compareHandoverData(result, handoverList);
                Assert.AreEqual(1, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");
                Assert.AreSame(activeportStub, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.GetCore.appConfigItem.OfActivePort zur anfrage übergeben");
                Assert.AreEqual(0, bErrList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
            }

            /// <summary>
            /// A group whose trigger and first member are binary but whose second member is a list
            /// element. The expected constants and the empty error list are the same as for an
            /// all-binary group, so a non-binary member must not count as a failure.
            /// </summary>
            [Test]
            public void Test_determine_config_NonBinaryInGroup()
            {
                ProjectStub projectStub = new ProjectStub();
                List<IAppConfigItem> appConfigItemList = projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                List<IHandoverData> handoverList = new List<IHandoverData>();

                ActivePortStub activeportStub = new ActivePortStub();
                activeportStub.AppConfigCompleted = true;
                activeportStub.RequirementsCompleted = true;
                BuildErrorList bErrList = new BuildErrorList();

                //dritte Configuration - Gruppe
                AppConfigGroupStub groupStub = new AppConfigGroupStub();
                // Declared as the interface type so the same variable can be reassigned to each
                // new AppConfigItemStub below.
                IAppConfigItem configItemStub = null;

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 2;
                configItemStub.Value = 18;
                appConfigItemList.Add(configItemStub);

                groupStub.Trigger = new AppConfigBinaryElementStub(2);
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 6;
                configItemStub.Value = 125;
                appConfigItemList.Add(configItemStub);

                groupStub.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 7;
                configItemStub.Value = 125;
                appConfigItemList.Add(configItemStub);

                groupStub.ElementsStub.Add(new AppConfigListStub(7));//nicht Binär
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                appModStub.ConfigurationStub.ElementsStub.Add(groupStub);
                //schluss dritte Configuration

                IHandoverData[] result = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);

                compareHandoverData(result, handoverList);//BaseApp-Configurations sollen gleich sein
                Assert.AreEqual(1, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");
                Assert.AreSame(activeportStub, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.GetCore.appConfigItem.OfActivePort zur anfrage übergeben");
                Assert.AreEqual(0, bErrList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
            }

            /// <summary>
            /// Uses the same items as Ok2, but the module declares elements only for addresses 5, 2
            /// and 1, all binary, while the item list also holds address 10 with value 99. This
            /// setup must produce exactly one Build_Error_determineConfiguration for the port and
            /// still a non-null result.
            /// </summary>
            [Test]
            public void Test_determine_config_Fail()
            {
                ProjectStub projectStub = new ProjectStub();
                List<IAppConfigItem> appConfigItemList = projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                List<IHandoverData> handoverList = new List<IHandoverData>();

                ActivePortStub activeportStub = new ActivePortStub();
                // Id, table name and index are set explicitly because the expected BuildError
                // below is built from them and compared with the reported one.
                activeportStub.Id = "Cyvofen_Id_Test_ActivePort";
                activeportStub.TableName = "ActivePorts";
                activeportStub.Index = 23;
                activeportStub.RequirementsCompleted = true;
                activeportStub.AppConfigCompleted = true;
                BuildErrorList bErrList = new BuildErrorList();

                //erste Configuration - nur addressen
                AppConfigItemStub configItemStub = new AppConfigItemStub();
                configItemStub.Address = 5;
                configItemStub.Value = 1024;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));
                //schluss erste Configuration

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 2;
                configItemStub.Value = 69;
                appConfigItemList.Add(configItemStub);

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 10;
                configItemStub.Value = 99;
                appConfigItemList.Add(configItemStub);

                // Address 10 gets an expected constant but no module element, unlike Ok2, where a
                // binary element for 10 was added.
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                configItemStub = new AppConfigItemStub();
                configItemStub.Address = 1;
                configItemStub.Value = 0;
                appConfigItemList.Add(configItemStub);

                // Address 1 is a binary element here, whereas Ok2 used a decimal element for the
                // same item.
                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(1));
                handoverList.Add(new HandoverDataConstantStub(configItemStub.Address, configItemStub.Value));

                IHandoverData[] result = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);

                Assert.IsNotNull(result, "Trotz Fehlern darf nicht null zurück geliefert werden");
                Assert.AreEqual(1, bErrList.Count, "Falsche Anzahl an Buildfehlern geliefert");
                // One error is expected for the whole configuration, built from the port's Id,
                // table name and index together with Build_Error_determineConfiguration.
                BuildError expectedBErr = new BuildError(activeportStub.Id, Build_Error_determineConfiguration, activeportStub.TableName, activeportStub.Index, projectStub);
                compareBuildError(expectedBErr, bErrList[0]);
                Assert.AreEqual(1, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");
                Assert.AreSame(activeportStub, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.GetCore.appConfigItem.OfActivePort zur anfrage übergeben");
            }

            /// <summary>
            /// The item list is null while four binary elements are declared, and the port's
            /// completion flags are left unset. determineConfiguration is expected to report a
            /// single Build_Error_determineConfiguration_missingConfig, not one error per element,
            /// and to return a non-null array after querying the port once.
            /// </summary>
            [Test]
            public void Test_determine_config_Fail_All()
            {
                ProjectStub projectStub = new ProjectStub();

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                List<IHandoverData> handoverList = new List<IHandoverData>();

                ActivePortStub activeportStub = new ActivePortStub();
                activeportStub.Id = "Cyvofen_Id_Test_ActivePort";
                activeportStub.TableName = "ActivePorts";
                activeportStub.Index = 23;
                BuildErrorList bErrList = new BuildErrorList();

                // The null item list is what separates this test from Fail; the four elements
                // below stay declared, so none of them has an item to match.
                projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest = null;

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
                handoverList.Add(new HandoverDataConstantStub(5, 1024));

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
                handoverList.Add(new HandoverDataConstantStub(2, 69));

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(10));
                handoverList.Add(new HandoverDataConstantStub(10, 99));

                appModStub.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(1));
                handoverList.Add(new HandoverDataConstantStub(1, 0));

                // The port is still passed to the item query, and the asserts below check that it
                // happened once, even though the query yields no list.
                IHandoverData[] result = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);

                Assert.IsNotNull(result, "Trotz Fehlern darf nicht null zurück geliefert werden");
                // Exactly one error is expected, even though four elements lack an item.
                Assert.AreEqual(1, bErrList.Count, "Falsche Anzahl an Buildfehlern geliefert");
                BuildError expectedBErr = new BuildError(activeportStub.Id, Build_Error_determineConfiguration_missingConfig, activeportStub.TableName, activeportStub.Index, projectStub);
                compareBuildError(expectedBErr, bErrList[0]);
                Assert.AreEqual(1, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");
                Assert.AreSame(activeportStub, projectStub.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.GetCore.appConfigItem.OfActivePort zur anfrage übergeben");
            }

            /// <summary>
            /// Both sides are empty: the item list and the module's configuration stub are null,
            /// and the port stub keeps its defaults. An empty array and no errors are expected, so
            /// unlike Fail_All, a null item list raises no missingConfig error when the module has
            /// no configuration.
            /// </summary>
            [Test]
            public void Test_determine_config_noConfig()
            {
                ProjectStub projectStub = new ProjectStub();

                BaseAppModuleStub appModStub = new BaseAppModuleStub();

                ActivePortStub activeportStub = new ActivePortStub();
                BuildErrorList bErrList = new BuildErrorList();

                projectStub.GetStub.AppConfigItemStub.AppConfigItemsListTest = null;//Keine Konfigurationsdaten vorhanden

                appModStub.ConfigurationStub = null;//BaseApp-Konfiguration nicht vorhanden

                IHandoverData[] handoverList = determineConfiguration(projectStub, appModStub, activeportStub, bErrList);
                // Length is read directly, so determineConfiguration must return an array even
                // when the module's configuration itself is null.
                Assert.AreEqual(handoverList.Length, 0, "Ergebniss hat falsche Länge");
                Assert.AreEqual(bErrList.Count, 0, "Unerwartete BuildErrors");
            }
            #endregion
        }
    }
}
