using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Test

        private partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// Like the other printData, Test_ and delegate-shaped methods here, the body is empty,
            /// so a call has no effect and ignores its argument.
            /// </summary>
            private static void printData(iDataItem[] x)
            {
            }

            private static void printData(iDataItem di)
            {
            }

            /// <summary>
            /// Returns the inverse of pP.Enable; a null pP throws NullReferenceException rather
            /// than returning a result.
            /// </summary>
            private static bool PhysPortNotEnabled(iPassivePort pP)
            {
                return !pP.Enable;
            }

            /// <summary>
            /// Uses the same logic as PhysPortNotEnabled, so both report the same answer for the
            /// same port.
            /// </summary>
            private static bool AuxPortNotEnabled(iPassivePort pP)
            {
                return !pP.Enable;
            }

            private static void Test_FMSCDeviceConfigsWithConfigOnlyDelegateAndProfile(iDataItem[] x)
            {
            }

            private static void Test_FMSCDeviceConfigsWithConfigOnlyDelegate(iDataItem[] x)
            {
            }

            private static void Test_FMSCDeviceConfigsWithDataOnlyDelegate(iDataItem[] x)
            {
            }

            private static void fmscDeviceConfigVmDataDelegateArg(iDataItem di)
            {
            }

            private static void AppData_onDataChanged(iDataItem updated)
            {
            }

            private static void printData1(iDataItem[] d)
            {
            }

            private static void printAllInUpdate(iDataItem[] allInUpdate)
            {
            }

            private static void printData2(iDataItem[] d)
            {
            }

            private static void printData3(iDataItem[] d)
            {
            }

            /// <summary>
            /// Supplies only the index and value members; everything else comes from the empty
            /// template base.
            /// </summary>
            private class deviceConfigDataStub : DeviceConfigDataStubTemplateEmpty
            {
                /// <summary>
                /// Both fields default to 0, so an entry created without an initializer has index 0
                /// and value 0.
                /// </summary>
                public uint Test_DataIndex;
                public uint Test_DataValue;

                /// <summary>
                /// Read-only through the interface, so an entry's index can only change through the
                /// public Test_DataIndex field.
                /// </summary>
                public override uint DataIndex
                {
                    get { return Test_DataIndex; }
                }

                public override uint DataValue
                {
                    get { return Test_DataValue; }
                    set { Test_DataValue = value; }
                }
            }

            /// <summary>
            /// Named lookups below depend on the DataIndex values set in the constructor, not on
            /// list positions.
            /// </summary>
            private class allConfigDataStub
            {
                public List<IDeviceConfigData> AllConfigData;

                public allConfigDataStub()
                {
                    AllConfigData = new List<IDeviceConfigData>();
                    // The indices are added out of numeric order, as 1, 4, 7, 8, 6, 2, 3, 5, 11,
                    // and no property names indices 7 and 8.
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 1});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 4});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 7});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 8});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 6});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 2});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 3});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 5});
                    AllConfigData.Add(new deviceConfigDataStub() {Test_DataIndex = 11});
                }

                /// <summary>
                /// ToArray builds a new array on each read, so resizing that array leaves the list
                /// unchanged, but the entries it holds are the same objects.
                /// </summary>
                public IDeviceConfigData[] ConfigData
                {
                    get { return AllConfigData.ToArray(); }
                }

                /// <summary>
                /// FirstOrDefault scans in list order and returns the first match, or null once no
                /// entry has index 11.
                /// </summary>
                public IDeviceConfigData SystemError
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 11); }
                }

                public IDeviceConfigData BusAddress
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 1); }
                }

                public IDeviceConfigData InputAddress
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 2); }
                }

                public IDeviceConfigData OutputAddress
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 3); }
                }

                public IDeviceConfigData Baudrate
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 4); }
                }

                public IDeviceConfigData CommunicationMode
                {
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 5); }
                }

                public IDeviceConfigData UserProfile
                {
                    // Index 6 is fifth in the list, after 1, 4, 7 and 8, so this lookup makes five
                    // comparisons.
                    get { return AllConfigData.FirstOrDefault((cD) => cD.DataIndex == 6); }
                }
            }
        }

        #endregion
    }
}
