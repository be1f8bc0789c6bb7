/*
 * NUnit tests in the nested fixture exercise determineMemory and determineConfiguration of the
 * enclosing partial class, driving them through stub project, active-port and app-module objects.
 * Each test fills the stubs' backing lists, calls the method under test, then compares the
 * returned IHandoverData array with an expected list via compareHandoverData and checks what was
 * appended to the BuildErrorList. The stubs also record how they were queried. Tests use this to
 * assert that the resource lookup ran once with the port's table name, index and the Memory type,
 * and that the app-config lookup received the very active-port instance. Each test builds its own
 * ProjectStub, so no state is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Build.Errors;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build {
	public partial class Generate_AppModuleCalls {

		#region Test Unterroutinen

		/// <summary>
		/// Testfixture für die Unterroutinen
		/// </summary>
		private partial class Test_determine {

			/// <summary>
			/// Methode zum Test von determineMemory("Memory Test OK 1")
			/// </summary>
			[Test]
			public void Test_determine_memory_OK2() {
				// Erwartete Resultate :
				List<IHandoverData> helper_ExpectedResult = new List<IHandoverData> { new HandoverDataMemoryStub(10, 100, DataDirection.inbound), new HandoverDataMemoryStub(6, 100, DataDirection.outbound), new HandoverDataMemoryStub(2, 1, DataDirection.inbound), new HandoverDataMemoryStub(1, 1, DataDirection.outbound), new HandoverDataMemoryStub(6, 5, DataDirection.inbound), new HandoverDataMemoryStub(9, 5, DataDirection.outbound) };
				// The list is handed to determineMemory, which appends to it; leaving it empty is
				// the success criterion checked at the end.
				BuildErrorList helper_erwartDownloadError = new BuildErrorList();

				// Test-Objekte
				ProjectStub testProject = new ProjectStub();
				// Items are added to this list in place below; the test relies on the stub
				// returning it as the result of the by-binding lookup.
				List<IResourceItem> helper_testCaseResources = testProject.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
				ActivePortStub testActivePort = new ActivePortStub();
				// Index 3 and the table name form the binding key; every resource item below
				// carries the same pair, and the closing assertions check that exactly these were
				// used as query arguments.
				testActivePort.Index = 3;
				testActivePort.TableName = "ActivePorts";
				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();
				// Each request is followed by a resource item with the same two numbers. Request
				// (10, 6) with item (1, 10, 6, 100) is expected to yield inbound 10 and outbound
				// 6, both with 100, matching the first two expected entries.
				testBaseAppmodule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 10, 6));
				helper_testCaseResources.Add(new ResourceItemStub(1, 10, 6, 100, ResourceType.Memory, testActivePort.TableName, testActivePort.Index));
				testBaseAppmodule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 2, 1));
				helper_testCaseResources.Add(new ResourceItemStub(2, 2, 1, 1, ResourceType.Memory, testActivePort.TableName, testActivePort.Index));
				testBaseAppmodule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 6, 9));
				helper_testCaseResources.Add(new ResourceItemStub(3, 6, 9, 5, ResourceType.Memory, testActivePort.TableName, testActivePort.Index));
				// Seeding the recorded type with Timer means the later Type == Memory assertion
				// can only pass if determineMemory itself queried Memory.
				testProject.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);

				// Aufruf zu prüfende Methode
				IHandoverData[] result = determineMemory(testProject, testBaseAppmodule, testActivePort, helper_erwartDownloadError);
				// Six entries are expected, an inbound and an outbound one for each of the three
				// requests.
				compareHandoverData(result, helper_ExpectedResult);

				// Error Check:
				Assert.AreEqual(0, helper_erwartDownloadError.Count, "Es wurden fälschlicherweise Fehler gemeldet");
				// A count of exactly one shows that all three requests are served from a single
				// lookup rather than one query per request.
				Assert.AreEqual(1, testProject.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
				Assert.AreEqual(testActivePort.Index, testProject.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
				Assert.AreEqual(testActivePort.TableName, testProject.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
				Assert.AreEqual(ResourceType.Memory, testProject.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
			}

			/// <summary>
			/// Methode zum Test von determineMemory("Memory Nicht Ok 1")
			/// </summary>
			[Test]
			public void Test_determine_memory_Fail() {
				// Erwartete Resultate :
				List<IHandoverData> helper_expectedResult = new List<IHandoverData> { new HandoverDataMemoryStub(1, 199, DataDirection.inbound), new HandoverDataMemoryStub(1, 199, DataDirection.outbound), new HandoverDataMemoryStub(20, 1, DataDirection.inbound), new HandoverDataMemoryStub(12, 1, DataDirection.outbound) }; ;
				// Declared here but built only after the call, from the port's Id, table name and
				// index and the project.
				BuildError helper_erwartetBuildError;

				// Test-Objekte
				ProjectStub testProject = new ProjectStub();
				List<IResourceItem> helper_testCaseResources = testProject.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
				ActivePortStub testActivePort = new ActivePortStub();
				testActivePort.Index = 3;
				testActivePort.TableName = "ActivePorts";
				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();
				// Only the first request gets a matching resource item (1, 1 at 199).
				testBaseAppmodule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 1, 1));
				helper_testCaseResources.Add(new ResourceItemStub(1, 1, 1, 199, ResourceType.Memory, testActivePort.TableName, testActivePort.Index));
				// The second request (20, 12) has no resource item with matching numbers, which is
				// what should make determineMemory report an error.
				testBaseAppmodule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 20, 12));
				BuildErrorList helper_erwartDownloadError = new BuildErrorList();
				testProject.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);

				// Aufruf zu prüfende Methode
				IHandoverData[] result = determineMemory(testProject, testBaseAppmodule, testActivePort, helper_erwartDownloadError);
				// The expected error pairs the Build_Error_determineMemory code with the port's
				// Id, table name and index and the project.
				helper_erwartetBuildError = new BuildError(testActivePort.Id, Build_Error_determineMemory, testActivePort.TableName, testActivePort.Index, testProject);
				// Only the first reported error is compared; the cast gives access to the list's
				// indexer.
				compareBuildError(helper_erwartetBuildError, ((List<IBuildError>)helper_erwartDownloadError)[0]);

				// Error Check:
				Assert.AreEqual(1, testProject.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
				Assert.AreEqual(testActivePort.Index, testProject.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
				Assert.AreEqual(testActivePort.TableName, testProject.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
				Assert.AreEqual(ResourceType.Memory, testProject.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
				// Even with an unmatched request a non-null array must come back.
				Assert.NotNull(result);
			}

			/// <summary>
			/// Methode zum Test von determineMemory("Memory Nicht Ok 1")
			/// </summary>
			[Test]
			public void Test_determine_memory_noMemory() {
				BuildErrorList helper_erwartDownloadError = new BuildErrorList();

				ProjectStub testProject = new ProjectStub();
				List<IResourceItem> helper_testCaseResources = testProject.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;

				ActivePortStub testActivePort = new ActivePortStub();
				testActivePort.Index = 3;
				testActivePort.TableName = "ActivePorts";

				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();
				// Both the module's request list and the stub's lookup result are null; the test
				// expects an empty array and no error, so null input counts as nothing to hand
				// over.
				testBaseAppmodule.ResourcesListTest = null;
				testProject.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test = null;

				IHandoverData[] result = determineMemory(testProject, testBaseAppmodule, testActivePort, helper_erwartDownloadError);

				Assert.AreEqual(result.Length, 0, "Ergebniss hat falsche Länge");
				Assert.AreEqual(helper_erwartDownloadError.Count, 0, "Unerwartete BuildErrors");
			}

			/// <summary>
			/// Methode zum Test von determineConfiguration (OK1)
			/// </summary>
			[Test]
			public void Test_determine_config_Ok1() {
				// The config tests follow the same pattern: config items carry an Address and a
				// Value, and the module's configuration elements are built with the address whose
				// value they should pick up.
				ProjectStub testProject = new ProjectStub();
				List<IAppConfigItem> helper_testCaseConfigList = testProject.GetStub.AppConfigItemStub.AppConfigItemsListTest;
				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();

				List<IHandoverData> helper_ExpectedResult = new List<IHandoverData>();
				ActivePortStub testActivePort = new ActivePortStub();

				// All three config tests mark the port as complete for both app config and
				// requirements before calling determineConfiguration.
				testActivePort.AppConfigCompleted = true;
				testActivePort.RequirementsCompleted = true;

				BuildErrorList buildErrorList = new BuildErrorList();
				IAppConfigItem helper_testCaseConfig;
				AppConfigDecimalElementStub apElement;

				// Item at address 4 with value 678 meets a binary element built with 4, so the
				// expected handover is (4, 678).
				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 4;
				helper_testCaseConfig.Value = 678;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(4, 678));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 1;
				helper_testCaseConfig.Value = 45;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				// The decimal element at address 1 has Min = Max = 44 while the stored value is
				// 45. The first run expects exactly one build error yet still expects (1, 45) in
				// the result, so the value is handed over despite the range error.
				apElement = new AppConfigDecimalElementStub(1);
				apElement.Test_Min = 44;
				apElement.Test_Max = 44;
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(apElement);
				helper_ExpectedResult.Add(new HandoverDataConstantStub(1, 45));

				// The group contributes its trigger at address 2 and two member elements at 6 and
				// 7; the expected list holds the trigger entry before the members.
				AppConfigGroupStub helper_AppConfigGroup = new AppConfigGroupStub();
				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 2;
				helper_testCaseConfig.Value = 18;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				helper_AppConfigGroup.Trigger = new AppConfigBinaryElementStub(2);
				helper_ExpectedResult.Add(new HandoverDataConstantStub(2, 18));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 6;
				helper_testCaseConfig.Value = 125;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				helper_AppConfigGroup.ElementsStub.Add(new AppConfigBinaryElementStub(6));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(6, 125));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 7;
				helper_testCaseConfig.Value = 125;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				helper_AppConfigGroup.ElementsStub.Add(new AppConfigBinaryElementStub(7));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(7, 125));

				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(helper_AppConfigGroup);

				// A second config item also uses address 2 (value 45), here matched by a list
				// element; the expected result contains both (2, 18) and (2, 45).
				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 2;
				helper_testCaseConfig.Value = 45;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				AppConfigListStub helper_AppConfigList = new AppConfigListStub(2);
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(helper_AppConfigList);
				helper_ExpectedResult.Add(new HandoverDataConstantStub(2, 45));
				// The stubs stay in place after this call because the test runs
				// determineConfiguration a second time on the same module and project.
				IHandoverData[] result = determineConfiguration(testProject, testBaseAppmodule, testActivePort, buildErrorList);
				compareHandoverData(result, helper_ExpectedResult);

				// One query per determineConfiguration call, regardless of how many elements the
				// configuration holds.
				Assert.AreEqual(1, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
				Assert.AreSame(testActivePort, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");
				// The single expected error comes from the decimal element whose range excludes
				// 45.
				Assert.AreEqual(1, buildErrorList.Count, "Es wurden kein Fehler gemeldet, obwohl min/max bei ConfigDecimal nicht korrekt ist");

				// Widening the range to 45 makes the stored value valid, so the rerun should
				// produce the same handovers with no errors.
				apElement.Test_Min = 45;
				apElement.Test_Max = 45;
				// The query log and error list are emptied so the second run's assertions count
				// only its own calls and errors.
				testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Clear();
				testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Clear();
				((List<IBuildError>)buildErrorList).Clear();
				result = determineConfiguration(testProject, testBaseAppmodule, testActivePort, buildErrorList);

				compareHandoverData(result, helper_ExpectedResult);

				Assert.AreEqual(1, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
				Assert.AreSame(testActivePort, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");

				// With the range fixed, the error list must stay empty.
				Assert.AreEqual(0, buildErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
			}

			/// <summary>
			/// Methode zum Test von determineConfiguration (OK2)
			/// </summary>
			[Test]
			public void Test_determine_config_Ok2() {
				// A flat configuration with no groups: four top-level elements, three binary and
				// one decimal.
				ProjectStub testProject = new ProjectStub();
				List<IAppConfigItem> helper_testCaseConfigList = testProject.GetStub.AppConfigItemStub.AppConfigItemsListTest;
				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();

				List<IHandoverData> helper_ExpectedResult = new List<IHandoverData>();
				ActivePortStub testActivePort = new ActivePortStub();

				testActivePort.AppConfigCompleted = true;
				testActivePort.RequirementsCompleted = true;

				BuildErrorList buildErrorList = new BuildErrorList();
				IAppConfigItem helper_testCaseConfig;

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 5;
				helper_testCaseConfig.Value = 1024;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				// The expected order 5, 2, 10, 1 follows the order in which the elements are
				// added, not their addresses.
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(5));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(5, 1024));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 2;
				helper_testCaseConfig.Value = 69;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(2));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(2, 69));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 10;
				helper_testCaseConfig.Value = 99;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(10));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(10, 99));

				helper_testCaseConfig = new AppConfigItemStub();
				helper_testCaseConfig.Address = 1;
				helper_testCaseConfig.Value = 0;
				helper_testCaseConfigList.Add(helper_testCaseConfig);
				// This decimal element is built without setting Test_Min or Test_Max and gets
				// value 0; the test expects no error, so the stub's unset bounds must accept 0.
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(1, 0));

				// One call covers all four elements.
				IHandoverData[] result = determineConfiguration(testProject, testBaseAppmodule, testActivePort, buildErrorList);
				compareHandoverData(result, helper_ExpectedResult);

				Assert.AreEqual(1, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
				Assert.AreSame(testActivePort, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");

				// No range is violated here, so no error may be reported.
				Assert.AreEqual(0, buildErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
			}

			/// <summary>
			/// Methode zum Test von determineConfiguration (NonBinaryInGroup)
			/// </summary>
			[Test]
			public void Test_determine_config_NonBinaryInGroup() {
				// Checks that a group may hold a member that is not a binary element.
				ProjectStub testProject = new ProjectStub();
				List<IAppConfigItem> helper_testCaseConfigList = testProject.GetStub.AppConfigItemStub.AppConfigItemsListTest;
				BaseAppModuleStub testBaseAppmodule = new BaseAppModuleStub();

				List<IHandoverData> helper_ExpectedResult = new List<IHandoverData>();
				ActivePortStub testActivePort = new ActivePortStub();

				testActivePort.AppConfigCompleted = true;
				testActivePort.RequirementsCompleted = true;

				BuildErrorList buildErrorList = new BuildErrorList();
				IAppConfigItem testcaseAppConfigItem;

				// The group is the only top-level element; its trigger sits at address 2 and its
				// members at 6 and 7.
				AppConfigGroupStub helper_AppConfigGroup = new AppConfigGroupStub();

				testcaseAppConfigItem = new AppConfigItemStub();
				testcaseAppConfigItem.Address = 2;
				testcaseAppConfigItem.Value = 18;
				helper_testCaseConfigList.Add(testcaseAppConfigItem);
				helper_AppConfigGroup.Trigger = new AppConfigBinaryElementStub(2);
				helper_ExpectedResult.Add(new HandoverDataConstantStub(2, 18));

				testcaseAppConfigItem = new AppConfigItemStub();
				testcaseAppConfigItem.Address = 6;
				testcaseAppConfigItem.Value = 125;
				helper_testCaseConfigList.Add(testcaseAppConfigItem);
				helper_AppConfigGroup.ElementsStub.Add(new AppConfigBinaryElementStub(6));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(6, 125));

				testcaseAppConfigItem = new AppConfigItemStub();
				testcaseAppConfigItem.Address = 7;
				testcaseAppConfigItem.Value = 125;
				helper_testCaseConfigList.Add(testcaseAppConfigItem);
				// The member at address 7 is a list element; it is still expected to yield (7,
				// 125).
				helper_AppConfigGroup.ElementsStub.Add(new AppConfigListStub(7));
				helper_ExpectedResult.Add(new HandoverDataConstantStub(7, 125));

				// The group is added to the configuration only after all its parts are set up.
				testBaseAppmodule.ConfigurationStub.ElementsStub.Add(helper_AppConfigGroup);

				IHandoverData[] result = determineConfiguration(testProject, testBaseAppmodule, testActivePort, buildErrorList);
				compareHandoverData(result, helper_ExpectedResult);

				Assert.AreEqual(1, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.Get.appConfigItem.OfActivePort gestelt");
				Assert.AreSame(testActivePort, testProject.GetStub.AppConfigItemStub.QueriedActivePortTEST[0], "Es wurde das Falsche Objekt an Project.Get.appConfigItem.OfActivePort zur anfrage übergeben");

				// Accepting the list member inside the group must not produce a build error.
				Assert.AreEqual(0, buildErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");
			}
		}

		#endregion

	}
}
