using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Build.Errors;
using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        #region Unit-Tests NUNIT
        #if UNITTESTS
        partial class Test_determine
        {
            [NUnit.Framework.Test]
            public void Test_determine_connections_INVERTED()
            {
                List<IHandoverData> Test_Expected = new List<IHandoverData>();
                ProjectStub Test_Project = new ProjectStub();
                BuildErrorList Test_ErrorList = new BuildErrorList();
                BaseAppModuleStub Test_AppMod = new BaseAppModuleStub();
                ActivePortStub Test_ActivePort = new ActivePortStub();

                int Test_Val_Res = 2;
                int Test_Val_Own = 5;
                bool Test_IsSource = true;
                bool Test_SrcOfCon_TRUE = true;
                bool Test_Quit = true;
                ActiveConnectorStub Test_ActiveConnector = new ActiveConnectorStub(Test_Val_Res, Test_Val_Own, Test_IsSource, Test_SrcOfCon_TRUE, Test_Quit);
                Test_Project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(Test_ActiveConnector);

                ResourceItemStub Test_Resource = new ResourceItemStub(Test_ActiveConnector.Net, 8);
                Test_Project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(Test_Resource);

                Test_Expected.Add(new HandoverDataConnector(Test_ActiveConnector.Address, (uint)Test_Resource.Mapping, Test_ActiveConnector.Is_Source ? DataDirection.Out : DataDirection.In, true));






                Test_Val_Res = 6;
                Test_Val_Own = 3;
                Test_IsSource = true;
                Test_SrcOfCon_TRUE = false;
                Test_Quit = true;
                Test_ActiveConnector = new ActiveConnectorStub(Test_Val_Res, Test_Val_Own, Test_IsSource, Test_SrcOfCon_TRUE, Test_Quit);
                Test_Project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(Test_ActiveConnector);

                Test_Resource = new ResourceItemStub(Test_ActiveConnector.Net, 1);
                Test_Project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(Test_Resource);

                Test_Expected.Add(new HandoverDataConnector(Test_ActiveConnector.Address, (uint)Test_Resource.Mapping, Test_ActiveConnector.Is_Source ? DataDirection.Out : DataDirection.In, true));






                IHandoverData[] Test_Result;
                Test_Result = determineConnections(Test_Project, Test_AppMod, Test_ActivePort, Test_ErrorList);

                compareHandoverData(Test_Result, Test_Expected);

                NUnit.Framework.Assert.AreEqual(0, Test_ErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");


                NUnit.Framework.Assert.AreEqual(1, Test_Project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
                NUnit.Framework.Assert.AreSame(Test_ActivePort, Test_Project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
            }



            [NUnit.Framework.Test]
            public void Test_determine_timer_OK1()
            {
                List<IHandoverData> Test_Expected = new List<IHandoverData>();
                BuildErrorList Test_ErrorList = new BuildErrorList();
                ProjectStub Test_Project = new ProjectStub();
                List<IResourceItem> Test_Resources = Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
                ActivePortStub Test_ActivePort = new ActivePortStub();
                Test_ActivePort.Index = 5;
                Test_ActivePort.TableName = "ActivePorts";
                BaseAppModuleStub Test_AppModule = new BaseAppModuleStub();
                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 8, 5));

                Test_Resources.Add(new ResourceItemStub(6, 8, 5, 1, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(8, 1, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(5, 1, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 12, 1));

                Test_Resources.Add(new ResourceItemStub(4, 12, 1, 16, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(12, 16, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(1, 16, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 5, 5));

                Test_Resources.Add(new ResourceItemStub(7, 5, 5, 2, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(5, 2, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(5, 2, DataDirection.Out));


                Test_Project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                IHandoverData[] Test_Result = determineTimer(Test_Project, Test_AppModule, Test_ActivePort, Test_ErrorList);


                compareHandoverData(Test_Result, Test_Expected);
                NUnit.Framework.Assert.AreEqual(0, Test_ErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

                NUnit.Framework.Assert.AreEqual(1, Test_Project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.Index, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.TableName, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(ResourceType.Timer, Test_Project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }
            [NUnit.Framework.Test]
            public void Test_determine_timer_OK2()
            {
                List<IHandoverData> Test_Expected = new List<IHandoverData>();
                BuildErrorList Test_ErrorList = new BuildErrorList();
                ProjectStub Test_Project = new ProjectStub();
                List<IResourceItem> Test_Resources = Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
                ActivePortStub Test_ActivePort = new ActivePortStub();
                Test_ActivePort.Index = 5;
                Test_ActivePort.TableName = "ActivePorts";
                BaseAppModuleStub Test_AppModule = new BaseAppModuleStub();
                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 4, 1));

                Test_Resources.Add(new ResourceItemStub(1, 4, 1, 11, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(4, 11, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(1, 11, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 3, 16));

                Test_Resources.Add(new ResourceItemStub(5, 3, 16, 8, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(3, 8, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(16, 8, DataDirection.Out));


 
                Test_Project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                IHandoverData[] Test_Result = determineTimer(Test_Project, Test_AppModule, Test_ActivePort, Test_ErrorList);


                compareHandoverData(Test_Result, Test_Expected);
                NUnit.Framework.Assert.AreEqual(0, Test_ErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

                NUnit.Framework.Assert.AreEqual(1, Test_Project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.Index, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.TableName, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(ResourceType.Timer, Test_Project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }

            [NUnit.Framework.Test]
            public void Test_determine_timer_Fail()
            {
                List<IHandoverData> Test_Expected = new List<IHandoverData>();
                BuildErrorList Test_ErrorList = new BuildErrorList();
                ProjectStub Test_Project = new ProjectStub();
                List<IResourceItem> Test_Resources = Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
                ActivePortStub Test_ActivePort = new ActivePortStub();
                Test_ActivePort.Index = 5;
                Test_ActivePort.TableName = "ActivePorts";
                BaseAppModuleStub Test_AppModule = new BaseAppModuleStub();
                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 8, 5));

                Test_Resources.Add(new ResourceItemStub(6, 8, 5, 1, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(8, 1, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(5, 1, DataDirection.Out));


                Test_Resources.Add(new ResourceItemStub(4, 12, 1, 16, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(12, 16, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(1, 16, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Timer, 5, 5));

                Test_Resources.Add(new ResourceItemStub(7, 5, 5, 2, ResourceType.Timer, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataTimerStub(5, 2, DataDirection.In));
                Test_Expected.Add(new HandoverDataTimerStub(5, 2, DataDirection.Out));


                Test_Project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                IHandoverData[] Test_Result = determineTimer(Test_Project, Test_AppModule, Test_ActivePort, Test_ErrorList);


                BuildError Test_Error = new BuildError(Test_ActivePort.Id, Build_Error_determineTimer, Test_ActivePort.TableName, Test_ActivePort.Index, Test_Project);
                compareBuildError(Test_Error, Test_ErrorList[0]);

                NUnit.Framework.Assert.AreEqual(1, Test_Project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.Index, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.TableName, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(ResourceType.Timer, Test_Project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.NotNull(Test_Result);
            }

            [NUnit.Framework.Test]
            public void Test_determine_timer_noTimer()
            {
                BuildErrorList Test_ErrorList = new BuildErrorList();
                ProjectStub Test_Project = new ProjectStub();
                List<IResourceItem> Test_Resources = Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
                ActivePortStub Test_ActivePort = new ActivePortStub();
                Test_ActivePort.Index = 5;
                Test_ActivePort.TableName = "ActivePorts";
                BaseAppModuleStub Test_AppModule = new BaseAppModuleStub();

                Test_AppModule.ResourcesListTest = null;
                Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test = null;

                IHandoverData[] Test_Result = determineTimer(Test_Project, Test_AppModule, Test_ActivePort, Test_ErrorList);

                NUnit.Framework.Assert.AreEqual(Test_Result.Length, 0, "Ergebniss hat falsche Länge");
                NUnit.Framework.Assert.AreEqual(Test_ErrorList.Count, 0, "Unerwartete BuildErrors");
            }


            [NUnit.Framework.Test]
            public void Test_determine_memory_OK1()
            {
                List<IHandoverData> Test_Expected = new List<IHandoverData>();
                BuildErrorList Test_ErrorList = new BuildErrorList();
                ProjectStub Test_Project = new ProjectStub();
                List<IResourceItem> Test_Resources = Test_Project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;
                ActivePortStub Test_ActivePort = new ActivePortStub();
                Test_ActivePort.Index = 3;
                Test_ActivePort.TableName = "ActivePorts";
                BaseAppModuleStub Test_AppModule = new BaseAppModuleStub();
                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 10, 6));

                Test_Resources.Add(new ResourceItemStub(1, 10, 6, 100, ResourceType.Memory, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataMemoryStub(10, 100, DataDirection.In));
                Test_Expected.Add(new HandoverDataMemoryStub(6, 100, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 2, 1));

                Test_Resources.Add(new ResourceItemStub(2, 2, 1, 1, ResourceType.Memory, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataMemoryStub(2, 1, DataDirection.In));
                Test_Expected.Add(new HandoverDataMemoryStub(1, 1, DataDirection.Out));


                Test_AppModule.ResourcesListTest.Add(new ResourceRequestStub(ResourceType.Memory, 6, 9));

                Test_Resources.Add(new ResourceItemStub(3, 6, 9, 5, ResourceType.Memory, Test_ActivePort.TableName, Test_ActivePort.Index));
                Test_Expected.Add(new HandoverDataMemoryStub(6, 5, DataDirection.In));
                Test_Expected.Add(new HandoverDataMemoryStub(9, 5, DataDirection.Out));


                Test_Project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);
                IHandoverData[] Test_Result = determineMemory(Test_Project, Test_AppModule, Test_ActivePort, Test_ErrorList);


                compareHandoverData(Test_Result, Test_Expected);
                NUnit.Framework.Assert.AreEqual(0, Test_ErrorList.Count, "Es wurden fälschlicherweise Fehler gemeldet");

                NUnit.Framework.Assert.AreEqual(1, Test_Project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.Index, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(Test_ActivePort.TableName, Test_Project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                NUnit.Framework.Assert.AreEqual(ResourceType.Memory, Test_Project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }


        }
#endif
        #endregion Unit-Tests NUNIT
    }




}
