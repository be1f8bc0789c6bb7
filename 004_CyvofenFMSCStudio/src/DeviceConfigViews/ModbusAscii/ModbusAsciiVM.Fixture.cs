namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    using System.Collections.Generic;
    using Core.Interfaces;
    using Core.MVVM;

    public partial class ModbusAsciiVM
    {
        /// <summary>
        /// Fakes and update captures that several test pieces share.
        /// </summary>
        private partial class Test_ModbusAsciiMV
        {
            private IDialogService dialogService;
            private List<iPassivePort> inputPorts;
            private List<iPassivePort> outputPorts;
            private iPassivePort portO1;
            private iPassivePort portBlvt;
            private iPassivePort portBlvtReadBack;
            private IDeviceConfigData blxtProgTime;

            /// <summary>
            /// Sorts the test input and output ports of a batched update into inputPorts and
            /// outputPorts, in update order.
            /// </summary>
            private void UpdateByMultiple(iDataItem[] all)
            {
                foreach (iDataItem item in all)
                {
                    iPassivePort port = item as iPassivePort;
                    if (port != null && TestInputPorts.Contains(port))
                        inputPorts.Add(port);
                    else if (port != null && TestOutputPorts.Contains(port))
                        outputPorts.Add(port);
                }
            }

            /// <summary>
            /// Records the O1 and BLxT ports and the programming time when a batched update
            /// carries them.
            /// </summary>
            private void onMultipleUpdates(iDataItem[] all)
            {
                foreach (iDataItem item in all)
                {
                    if (item == TestOut1)
                        portO1 = TestOut1;
                    else if (item == TestBlvtPort)
                        portBlvt = TestBlvtPort;
                    else if (item == TestBlvtReadbackPort)
                        portBlvtReadBack = TestBlvtReadbackPort;
                    else if (item is IDeviceConfigData && ((IDeviceConfigData)item).DataIndex == 7)
                        blxtProgTime = (IDeviceConfigData)item;
                }
            }
        }
    }
}
