/*
 * Builds two in-memory projects out of stubs, as test data for the nested NUnit fixture on device
 * ports. Each builder fills one ProjectStub's core stubs. It sets a list of used device numbers
 * and an expected active-connector count. It adds, per device number, a list of active ports with
 * one active connector each, and registers a base connector under the same id string as each
 * active connector. It also adds one resource item keyed by each connector number. These
 * registries are tied together only through the shared id strings and connector numbers, so a new
 * port needs matching entries in all of them. Each call returns a newly built project.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {

        #region Test_Process_DevicePortsInput_DevicePortsOutput_ProcessDevicePorts
        [NUnit.Framework.TestFixture]
        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {
            /// <summary>
            /// Used devices are 2, 0 and 4, listed out of ascending order. Device 0 gets four
            /// ports, device 2 gets three and device 4 gets two. That makes 4 + 3 + 2 = 9
            /// connectors, which matches the count of 9 set below.
            /// </summary>
            private ProjectStub generateProject()
            {
                //Erzeugung des Testdatenbestands
                ProjectStub aProjectStub1 = new ProjectStub();

                //Dummy it's a fiktiv array of usable device nr wich are allowed for any input  

                ((ProjectGetPassiveDeviceStub)aProjectStub1.GetCore.PassiveDevice).UsedDeviceNr_Test = new int[3] { 2, 0, 4 };

                //ActiveConnector have to be full referenced
                ((ProjectGetActiveConnectorStub)aProjectStub1.GetCore.ActiveConnector).CountDeviceActiveConnectorsTest = 9;

                //Device D0-P1
                ActivePortStub aTmpActPortStub5 = new ActivePortStub();
                // Each port holds exactly one active connector, whose number (5 here) is also the
                // key of a resource item at the end. Its id string is registered as a base
                // connector on the next line, so a lookup by id finds it.
                aTmpActPortStub5.ActiveConnectors_test.Add(new ActiveConnectorStub(5, "Cyvofen_Id_D0-P1-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P1-C1", 1, 4, BaseConnectorDataDirection.Senke));

                //Device D0-P2
                ActivePortStub aTmpActPortStub4 = new ActivePortStub();
                // Of device 0's four connectors, P1 and P2 are marked Senke and P3 and P4 are
                // marked Quelle. The device therefore has both directions in one port list.
                aTmpActPortStub4.ActiveConnectors_test.Add(new ActiveConnectorStub(4, "Cyvofen_Id_D0-P2-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P2-C1", 1, 2, BaseConnectorDataDirection.Senke));

                //Device D0-P3
                ActivePortStub aTmpActPortStub3 = new ActivePortStub();
                // Connector 3 is the only one in this project whose second numeric argument is 1;
                // the other devices use 0 there.
                aTmpActPortStub3.ActiveConnectors_test.Add(new ActiveConnectorStub(3, "Cyvofen_Id_D0-P3-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P3-C1", 1, 1, BaseConnectorDataDirection.Quelle));

                //Device D0-P4
                ActivePortStub aTmpActPortStub12 = new ActivePortStub();
                // This is the only base connector in either project built with an explicit process
                // type (Reset). All others use the constructor without one. Its connector number
                // 12 is also the highest in this project.
                aTmpActPortStub12.ActiveConnectors_test.Add(new ActiveConnectorStub(12, "Cyvofen_Id_D0-P4-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P4-C1", 2, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Reset));

                ((ProjectGetActivePortStub)aProjectStub1.GetCore.ActivePort).ByDeviceNumber_Test.Add(0, new List<iActivePort>() { aTmpActPortStub5, aTmpActPortStub4, aTmpActPortStub3, aTmpActPortStub12 });

                //Device D2-P1
                ActivePortStub aTmpActPortStub2 = new ActivePortStub();
                // Device 2's ports are added in the order 2, 1, 6. Connector numbers therefore do
                // not follow the list order.
                aTmpActPortStub2.ActiveConnectors_test.Add(new ActiveConnectorStub(2, "Cyvofen_Id_D2-P1-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P1-C1", 8, 0, BaseConnectorDataDirection.Senke));

                //Device D2-P2
                ActivePortStub aTmpActPortStub1 = new ActivePortStub();
                // This is the only Quelle port on device 2; its two neighbours are Senke.
                aTmpActPortStub1.ActiveConnectors_test.Add(new ActiveConnectorStub(1, "Cyvofen_Id_D2-P2-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P2-C1", 7, 0, BaseConnectorDataDirection.Quelle));

                //Device D2-P3
                ActivePortStub aTmpActPortStub6 = new ActivePortStub();
                // The id "Cyvofen_Id_D2-P3-C1" is registered as a base connector just below. This
                // keeps the number of base connectors equal to the nine active connectors.
                aTmpActPortStub6.ActiveConnectors_test.Add(new ActiveConnectorStub(6, "Cyvofen_Id_D2-P3-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P3-C1", 8, 0, BaseConnectorDataDirection.Senke));

                ((ProjectGetActivePortStub)aProjectStub1.GetCore.ActivePort).ByDeviceNumber_Test.Add(2, new List<iActivePort>() { aTmpActPortStub2, aTmpActPortStub1, aTmpActPortStub6 });


                //Device D3-P1
                ActivePortStub aTmpActPortStub8 = new ActivePortStub();
                // Although labelled D3, these two ports are stored below under device number 4,
                // which is the number listed in the used-device array. Their ids keep the D3
                // label.
                aTmpActPortStub8.ActiveConnectors_test.Add(new ActiveConnectorStub(8, "Cyvofen_Id_D3-P1-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P1-C1", 5, 0, BaseConnectorDataDirection.Senke));

                //Device D3-P2
                ActivePortStub aTmpActPortStub9 = new ActivePortStub();
                // Device 4 pairs one Senke and one Quelle, both with the same numeric arguments
                // (5, 0).
                aTmpActPortStub9.ActiveConnectors_test.Add(new ActiveConnectorStub(9, "Cyvofen_Id_D3-P2-C1"));
                ((ProjectGetBaseObjectStub)aProjectStub1.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P2-C1", 5, 0, BaseConnectorDataDirection.Quelle));

                ((ProjectGetActivePortStub)aProjectStub1.GetCore.ActivePort).ByDeviceNumber_Test.Add(4, new List<iActivePort>() { aTmpActPortStub8, aTmpActPortStub9 });

                //Preparing input Resource
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 0));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 1));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 2));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 3));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 4));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(6, 5));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(8, 6));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(9, 7));
                ((ProjectGetResourcesStub)aProjectStub1.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(12, 8));

                // The nine resource items cover exactly the connector numbers 1, 2, 3, 4, 5, 6, 8,
                // 9 and 12. Their second values run 0 to 8 in order of rising connector number, so
                // connector 12 maps to 8. No number 7 exists as a connector or a resource.
                return aProjectStub1;
            }

            /// <summary>
            /// Used devices are 0, 1, 16 and 3. The numbers are not contiguous, have gaps and are
            /// out of order. Each device gets two ports, giving 4 × 2 = 8 connectors, which matches
            /// the count of 8 set below.
            /// </summary>
            private ProjectStub generateProject2()
            {
                //Erzeugung des Testdatenbestands
                ProjectStub aProjectStub2 = new ProjectStub();

                //Device 0 wich are allowed for any input  
                ((ProjectGetPassiveDeviceStub)aProjectStub2.GetCore.PassiveDevice).UsedDeviceNr_Test = new int[4] { 0, 1, 16, 3 };

                //ActiveConnector have to be full referenced
                ((ProjectGetActiveConnectorStub)aProjectStub2.GetCore.ActiveConnector).CountDeviceActiveConnectorsTest = 8;

                //Device D0-P1
                ActivePortStub aTmpActPortStub5 = new ActivePortStub();
                // Ids here follow a Dev/Po/Ko pattern, so none of them coincides with an id from
                // the first project.
                aTmpActPortStub5.ActiveConnectors_test.Add(new ActiveConnectorStub(5, "Cyvofen_Id_Dev0-Po1-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev0-Po1-Ko1", 6, 0, BaseConnectorDataDirection.Senke));

                //Device D0-P2
                ActivePortStub aTmpActPortStub4 = new ActivePortStub();
                // On every device in this project, the first port is Senke and the second is
                // Quelle.
                aTmpActPortStub4.ActiveConnectors_test.Add(new ActiveConnectorStub(4, "Cyvofen_Id_Dev0-Po2-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev0-Po2-Ko1", 2, 0, BaseConnectorDataDirection.Quelle));

                ((ProjectGetActivePortStub)aProjectStub2.GetCore.ActivePort).ByDeviceNumber_Test.Add(0, new List<iActivePort>() { aTmpActPortStub5, aTmpActPortStub4 });

                //Device D1-P1
                ActivePortStub aTmpActPortStub3 = new ActivePortStub();
                // Device 1's connectors carry non-zero second numeric arguments, 1 here and 255 on
                // the next port. Every other connector in this project uses 0.
                aTmpActPortStub3.ActiveConnectors_test.Add(new ActiveConnectorStub(3, "Cyvofen_Id_Dev1-Po1-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev1-Po1-Ko1", 8, 1, BaseConnectorDataDirection.Senke));

                //Device D1-P2
                ActivePortStub aTmpActPortStub2 = new ActivePortStub();
                // 255 is the largest value of that argument in either project.
                aTmpActPortStub2.ActiveConnectors_test.Add(new ActiveConnectorStub(2, "Cyvofen_Id_Dev1-Po2-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev1-Po2-Ko1", 7, 255, BaseConnectorDataDirection.Quelle));

                ((ProjectGetActivePortStub)aProjectStub2.GetCore.ActivePort).ByDeviceNumber_Test.Add(1, new List<iActivePort>() { aTmpActPortStub3, aTmpActPortStub2 });

                //Device D3-P1
                ActivePortStub aTmpActPortStub1 = new ActivePortStub();
                // Connector numbers on device 3 are 1 and 24, so a small and a larger number share
                // one device.
                aTmpActPortStub1.ActiveConnectors_test.Add(new ActiveConnectorStub(1, "Cyvofen_Id_Dev3-Po1-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev3-Po1-Ko1", 5, 0, BaseConnectorDataDirection.Senke));


                //Device D3-P2
                ActivePortStub aTmpActPortStub24 = new ActivePortStub();
                // Connector 24's resource item holds 10, the same value as connector 3's. The
                // resource values are therefore not unique.
                aTmpActPortStub24.ActiveConnectors_test.Add(new ActiveConnectorStub(24, "Cyvofen_Id_Dev3-Po2-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev3-Po2-Ko1", 5, 0, BaseConnectorDataDirection.Quelle));

                ((ProjectGetActivePortStub)aProjectStub2.GetCore.ActivePort).ByDeviceNumber_Test.Add(3, new List<iActivePort>() { aTmpActPortStub1, aTmpActPortStub24 });

                //Device D16-P1
                ActivePortStub aTmpActPortStub326 = new ActivePortStub();
                // Connector number 326 is the largest used in either project. Its resource item
                // holds 61.
                aTmpActPortStub326.ActiveConnectors_test.Add(new ActiveConnectorStub(326, "Cyvofen_Id_Dev16-Po1-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev16-Po1-Ko1", 5, 0, BaseConnectorDataDirection.Senke));

                //Device D16-P2
                ActivePortStub aTmpActPortStub35 = new ActivePortStub();
                // Device 16 is the highest device number here, and its port list is registered
                // under key 16 to match the used-device array.
                aTmpActPortStub35.ActiveConnectors_test.Add(new ActiveConnectorStub(35, "Cyvofen_Id_Dev16-Po2-Ko1"));
                ((ProjectGetBaseObjectStub)aProjectStub2.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_Dev16-Po2-Ko1", 5, 0, BaseConnectorDataDirection.Quelle));

                ((ProjectGetActivePortStub)aProjectStub2.GetCore.ActivePort).ByDeviceNumber_Test.Add(16, new List<iActivePort>() { aTmpActPortStub326, aTmpActPortStub35 });

                //Preparting input Resource
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 100));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 200));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 10));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 9));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 8));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(24, 10));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(35, 60));
                ((ProjectGetResourcesStub)aProjectStub2.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(326, 61));
                // The eight resource items cover exactly the eight connector numbers. Their second
                // values (100, 200, 10, 9, 8, 10, 60, 61) neither follow connector order nor are
                // unique, unlike the first project's 0 to 8 sequence.
                return aProjectStub2;
            }
        }

        #endregion
    }
}
