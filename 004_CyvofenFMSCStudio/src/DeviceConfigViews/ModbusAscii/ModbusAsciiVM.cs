/*
 * Manages which Modbus ASCII input and output ports of a device are enabled, using sorted input
 * and output collections that pair each passive port with its config entries. The add and remove
 * commands treat the enabled ports as a leading run, so the current count indexes the boundary
 * port. They enable or disable that port, adjust the counter and push the port to the project.
 * Before a port that still has active ports is removed, the user is asked to confirm. A
 * compatibility routine disables every boolean port except the address-0 ones, enables those, and
 * sends all changes to the project in one update.
 */
namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using NUnit.Framework;
    using Core.Interfaces;
    using Core.Interfaces.ProjectInterfaces;
    using Core.Message;
    using Core.MVVM;
    using Fmsc.Projects;

    public partial class ModbusAsciiVM :
        INotifyPropertyChanged, IDataErrorInfo
    {
        #region Methode
        /// <summary>
        /// Returns true only when the entry count matches the mode and the required indexes exist.
        /// A register port needs exactly two entries, including DataIndex 9 and 10; otherwise
        /// exactly one entry with DataIndex 9. For example, two entries with indexes 9 and 10 pass,
        /// but two entries that both have index 9 fail.
        /// </summary>
        private bool verifyPortConfig(IDeviceConfigData[] cData, bool isModbusRegister)
        {
            bool check = isModbusRegister ? cData.Length == 2 : cData.Length == 1;

            if (!check)
            {
                return false;
            }

            var tmp = cData.FirstOrDefault(cD => cD.DataIndex == 9);

            if (tmp == null)
            {
                return false;
            }

            if (isModbusRegister)
            {
                tmp = cData.FirstOrDefault(cD => cD.DataIndex == 10);

                if (tmp == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Detects an enabled port after a disabled one, which breaks the leading-run layout that
        /// the add and remove commands index by count. For example, [on, on, off, on] gives true,
        /// [on, off, off] gives false, and an empty list gives false.
        /// </summary>
        private bool gapInEnabledPorts(List<iPassivePort> passivePorts)
        {
            // Stays true while only enabled ports have been seen and flips at the first disabled
            // one.
            var switchPorts = true;
            var gap = false;

            foreach (var p in passivePorts)
            {
                if (switchPorts && !p.Enable)
                {
                    switchPorts = false;
                }
                else if (!switchPorts && p.Enable)
                {
                    gap = true;
                    break;
                }
            }
            return gap;
        }

        /// <summary>
        /// Runs in two phases: it collects changes across inputs then outputs, and applies them
        /// only after any needed confirmation. If the user declines, it returns false before any
        /// port is touched.
        /// </summary>
        private bool adaptInputsAndOutputsForFpscCompatibility()
        {
            Dictionary<iPassivePort, IDeviceConfigData[]> tmpInputs = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            Dictionary<iPassivePort, IDeviceConfigData[]> tmpOuputs = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            iPassivePort uInputPortForE = null;
            IDeviceConfigData[] uIConfigsForE = null;
            iPassivePort uOutputPortForE = null;
            IDeviceConfigData[] uOConfigsForE = null;
            var usedActivePortExist = false;

            for (var cI = 0; cI < 2; cI++)
            {
                // Pass 0 scans inputs and pass 1 scans outputs; the reference comparisons below
                // tell the two passes apart.
                var usedSortedPassivePorts = cI == 0 ? _SortedInputPorts : _SortedOutputPorts;

                foreach (var p in usedSortedPassivePorts)
                {
                    var pp = p.Key;
                    // Looks up the project's base port by id so its first connector can decide the
                    // port's role; a port whose lookup is not an iBasePort with at least one
                    // connector cannot be classified.
                    var cPp = _Prj.BaseObjectProvider.Find(pp.Id) as iBasePort;

                    var cC = cPp.Connectors[0];
                    if (cC.DataType != Core.Interfaces.Enums.BaseConnectorDataType.Boolean || cC.Address == 29)// exclude BLVT
                    {
                        continue;
                    }

                    // The address-0 port is remembered as the one to keep, whether or not it is
                    // enabled, and is never put in the disable set.
                    if (cC.Address == 0)
                    {
                        if (usedSortedPassivePorts == _SortedInputPorts)
                        {
                            uInputPortForE = pp;
                            uIConfigsForE = p.Value;
                        }
                        else
                        {
                            uOutputPortForE = pp;
                            uOConfigsForE = p.Value;
                        }
                        continue;
                    }

                    // Only ports that are currently enabled need disabling, so disabled ones cost
                    // nothing and raise no warning.
                    if (!pp.Enable)
                    {
                        continue;
                    }

                    if (usedSortedPassivePorts == _SortedInputPorts)
                    {
                        tmpInputs.Add(p.Key, p.Value);
                    }
                    else
                    {
                        tmpOuputs.Add(p.Key, p.Value);
                    }

                    // A single collected port with active ports is enough to trigger the
                    // confirmation below.
                    if (pp.ActivePorts.Count > 0)
                    {
                        usedActivePortExist = true;
                    }
                }
            }

            MessageBoxResult result;
            if (usedActivePortExist)
            {
                result = _DialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"), Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"), MessageBoxButton.YesNo, MessageBoxImage.Warning);

                if (result != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            // Collects every changed port so the project receives a single batched update instead
            // of one per port.
            var updatedpP = new List<iDataItem>();

            foreach (var p in tmpInputs)
            {
                p.Key.Enable = false;
                p.Key.NameExtension = string.Empty;
                updatedpP.Add(p.Key);
                // The count drops once per disabled port, keeping it equal to the number of
                // enabled ports.
                InputCount--;
            }

            foreach (var p in tmpOuputs)
            {
                p.Key.Enable = false;
                p.Key.NameExtension = string.Empty;
                updatedpP.Add(p.Key);
                OutputCount--;
            }

            // Enabling happens only if the address-0 port is off; it gets the DataIndex 10 value
            // as its name extension, the same way addInputCommand does.
            if (!uInputPortForE.Enable)
            {
                uInputPortForE.Enable = true;
                var add = uIConfigsForE.Single(cE => cE.DataIndex == 10);
                uInputPortForE.NameExtension = add.DataValue.ToString();
                updatedpP.Add(uInputPortForE);
                InputCount++;
            }

            if (!uOutputPortForE.Enable)
            {
                uOutputPortForE.Enable = true;
                var add = uOConfigsForE.Single(cE => cE.DataIndex == 10);
                uOutputPortForE.NameExtension = add.DataValue.ToString();
                updatedpP.Add(uOutputPortForE);
                OutputCount++;
            }

            if (updatedpP.Count != 0)
            {
                _Prj.Update(updatedpP.ToArray());
            }

            return true;
        }

        private bool canAddInput()
        {
            if (InputCount >= NbrInputsMax)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enables the first disabled input. With 3 enabled inputs at positions 0 to 2, _InputCount
        /// is 3, so ElementAt(3) picks the fourth port. The index is read before InputCount is
        /// incremented.
        /// </summary>
        private void addInputCommand()
        {
            var passivePortArray = _SortedInputPorts.ElementAt(_InputCount);
            var passivePort = passivePortArray.Key;
            var settingsArray = passivePortArray.Value;
           
            passivePort.Enable = true;
            // Single requires exactly one DataIndex 10 entry and throws otherwise.
            var ccmSetting = settingsArray.Single(cE => cE.DataIndex == 10);
            passivePort.NameExtension = ccmSetting.DataValue.ToString();

            InputCount++;

            _Prj.Update(passivePort);

            return;
        }

        private bool canRemoveInput()
        {
            if (InputCount <= NbrInputsMin)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disables the last enabled input, at position _InputCount - 1. It returns false, with
        /// nothing changed, only when the port has active ports and the user does not answer Yes.
        /// </summary>
        private bool removeInputCommand()
        {
            bool remove = true;
            var passivePortArray = _SortedInputPorts.ElementAt(_InputCount - 1);
            var passivePort = passivePortArray.Key;
            var settingsArray = passivePortArray.Value;

            if (passivePort.ActivePorts.Count > 0)
            {
                var result = _DialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"),
                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"), MessageBoxButton.YesNo, MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    remove = true;
                }
                else
                {
                    remove = false;
                }
            }

            if (remove)
            {
                // The count drops after the index was read, so the next removal targets the port
                // before this one.
                InputCount--;

                passivePort.Enable = false;
                passivePort.NameExtension = string.Empty;
                _Prj.Update(passivePort);

                return true;
            }

            return false;
        }

        private bool canAddOutput()
        {
            if (OutputCount >= NbrOutputsMax)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors addInputCommand for outputs. It also raises a change notice for
        /// IsSystemErrorAddressValid, because the number of enabled outputs affects that check.
        /// </summary>
        private void addOutputCommand()
        {
            var passivePortArray = _SortedOutputPorts.ElementAt(_OutputCount);
            var passivePort = passivePortArray.Key;
            var settingsArray = passivePortArray.Value;

            passivePort.Enable = true;
            var ccmSetting = settingsArray.Single(cE => cE.DataIndex == 10);
            passivePort.NameExtension = ccmSetting.DataValue.ToString();
            
            OutputCount++;

            _Prj.Update(passivePort);

            OnEventPropertyChanged("IsSystemErrorAddressValid");
            return;
        }

        private bool canRemoveOutput()
        {
            if (OutputCount <= NbrOutputsMin)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mirrors removeInputCommand for outputs and raises the same IsSystemErrorAddressValid
        /// change notice when a port is actually removed.
        /// </summary>
        private bool removeOutputCommand()
        {
            bool remove = true;
            var passivePortArray = _SortedOutputPorts.ElementAt(_OutputCount - 1);
            var passivePort = passivePortArray.Key;
            var settingsArray = passivePortArray.Value;

            if (passivePort.ActivePorts.Count > 0)
            {
                var result = _DialogService.ShowMessageBox(
                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"),
                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    remove = true;
                }
                else
                {
                    remove = false;
                }
            }

            if (remove)
            {
                OutputCount--;

                passivePort.Enable = false;
                passivePort.NameExtension = string.Empty;
                
                _Prj.Update(passivePort);

                OnEventPropertyChanged("IsSystemErrorAddressValid");
                return true;
            }

            return false;
        }
        #endregion

        [TestFixture]
        private partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// Shared fixture state for the nested NUnit tests: port lists, config entry lists,
            /// individually named ports, and the project and device objects.
            /// </summary>
            private List<iPassivePort> TestInputPorts;
            private List<iPassivePort> TestOutputPorts;
            private List<IDeviceConfigData> Test_InputConfig;
            private List<IDeviceConfigData> Test_OutputConfig;
            private List<IDeviceConfigData> Test_SpecialConfig;
            private List<IDeviceConfigData> Test_AllConfig;
            private iPassivePort TestBlvtPort;
            private iPassivePort TestBlvtReadbackPort;
            private iPassivePort TestOut1;
            private List<iPassivePort> TestAllPorts;
            private iProject Test_Project;
            private iPassiveDevice Test_PassiveDevice;
            private IBaseDevice Test_BaseDevice;
            private List<iBasePort> Test_AllBasePorts;
        }
    }
}
