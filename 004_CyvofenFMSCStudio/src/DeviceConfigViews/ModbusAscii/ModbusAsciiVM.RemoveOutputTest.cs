namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using FakeItEasy;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
    using Cyvofen.Core.MVVM;
    using Xceed.Wpf.Toolkit;

    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
#if TEST
	private partial class Test_ModbusAsciiMV
	{
		private Core.Interfaces.IBaseIdObject SetTest_BaseDevice()
		{
			return this.Test_BaseDevice;
		}

		private Core.Interfaces.iBasePort[] SetTest_AllBasePorts()
		{
			return this.Test_AllBasePorts.ToArray<Core.Interfaces.iBasePort>();
		}
		private static void OnPortsUpdated(Core.Interfaces.iDataItem[] allInUpdate)
		{
		}
		private static void OnMultipleUpdates(Core.Interfaces.iDataItem[] data)
		{
		}
		private static void OnSingleUpdates(Core.Interfaces.iDataItem[] data)
		{
		}
		private static void DelegateCallbackNameExtensionUpdated(Core.Interfaces.iDataItem[] data)
		{
		}
		private static void OnSingleUpdatesNameExtension(Core.Interfaces.iDataItem[] data)
		{
		}
		private static void OnSingleUpdatesAll(Core.Interfaces.iDataItem[] data)
		{
		}
		private static bool cDFilter1(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 4u && cD.DataValue == 4u;
		}
		private static bool cDFilter2(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 1u && cD.DataValue == 1u;
		}
		private static bool cDFilter3(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 6u && cD.DataValue == 1u;
		}
		private static bool cDFilter4(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 2u && cD.DataValue == 0u;
		}
		private static bool cDFilter5(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 3u && cD.DataValue == 2u;
		}
		private static bool cDFilter6(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 5u && cD.DataValue == 1u;
		}
		private static bool cDFilter7(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 8u && cD.DataValue == 0u;
		}
		private static bool cDFilter8(Core.Interfaces.IDeviceConfigData cD)
		{
			return cD.DataIndex == 11u && cD.DataValue == 0u;
		}
		private static int SortPorts1(Core.Interfaces.iPassivePort p1, Core.Interfaces.iPassivePort p2)
		{
			int result2 = System.Convert.ToInt32(Regex.Match(p1.Id, "\\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.Id, "\\d+").Value));
			int result;
			result = result2;
			return result;
		}
		private static void OnPortsUpdated2(Core.Interfaces.iDataItem[] d)
		{
		}
		private static void PortCountUpdates(Core.Interfaces.iDataItem[] d)
		{
		}
		private static bool updatefilter(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 2u;
		}
		private static bool updatefilter2(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 2u;
		}
		private static bool updatefilter3(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 2u;
		}
		private static int SortPortsName(Core.Interfaces.iPassivePort p1, Core.Interfaces.iPassivePort p2)
		{
			int result2 = System.Convert.ToInt32(Regex.Match(p1.NameExtension, "\\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, "\\d+").Value));
			int result;
			result = result2;
			return result;
		}
		private static bool updatefilter4(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 2u;
		}
		private static int SortPortsName2(Core.Interfaces.iPassivePort p1, Core.Interfaces.iPassivePort p2)
		{
			int result2 = System.Convert.ToInt32(Regex.Match(p1.NameExtension, "\\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, "\\d+").Value));
			int result;
			result = result2;
			return result;
		}
		private static void NameExtensionUpdated2(Core.Interfaces.iDataItem[] d)
		{
		}
		private static bool updatefilter5(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 3u;
		}
		private static bool updatefilter6(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 3u;
		}
		private static bool updatefilter7(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 3u;
		}
		private static int SortPortsName3(Core.Interfaces.iPassivePort p1, Core.Interfaces.iPassivePort p2)
		{
			int result2 = System.Convert.ToInt32(Regex.Match(p1.NameExtension, "\\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, "\\d+").Value));
			int result;
			result = result2;
			return result;
		}
		private static bool updatefilter8(Core.Interfaces.IDeviceConfigData update)
		{
			return update.DataIndex == 3u;
		}
		private static int SortPortsName4(Core.Interfaces.iPassivePort p1, Core.Interfaces.iPassivePort p2)
		{
			int result2 = System.Convert.ToInt32(Regex.Match(p1.NameExtension, "\\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, "\\d+").Value));
			int result;
			result = result2;
			return result;
		}
		private static void OnPortsUpdated3(Core.Interfaces.iDataItem[] d)
		{
		}
		private static void OnPortsUpdated4(Core.Interfaces.iDataItem[] d)
		{
		}
		private static void PortCountUpdates2(Core.Interfaces.iDataItem[] d)
		{
		}
		private static void allowSingleUpdates2(Core.Interfaces.iDataItem[] d)
		{
		}
		private static void allowSingleUpdates3(Core.Interfaces.iDataItem[] all)
		{
		}

#region Test_Specific

		[NUnit.Framework.Test]
		public void Test_RemoveOutput()
		{
			A.CallTo(() => this.Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored))
				.Returns((Core.Interfaces.IDeviceConfigData[])null);
			A.CallTo(() => this.Test_PassiveDevice.Ports).Returns(this.TestAllPorts);

			foreach(iPassivePort port in this.TestOutputPorts)
			{
				port.Enable = true;
			}

			IDialogService dialogService = A.Fake<IDialogService>();

			A.CallTo(() => TestOutputPorts[28].ActivePorts)
				.Returns(new List<Core.Interfaces.iActivePort>() { A.Fake<Cyvofen.Core.Interfaces.iActivePort>() });

			TestOutputPorts[23].NameExtension = "321";
			TestOutputPorts[13].NameExtension = "1213";
			TestOutputPorts[11].NameExtension = "hallo";

			allowMultipleUpdates(true, delegate(Core.Interfaces.iDataItem[] d)
				{
				});

			ModbusAsciiVM testObject = new ModbusAsciiVM(this.Test_PassiveDevice, dialogService, null);
			allowSingleUpdates(false, null);

			NUnit.Framework.Assert.AreEqual(29, testObject.OutputCount, "wrong init data");

			int i;

			List<Core.Interfaces.iDataItem> allInUpdate = new List<Core.Interfaces.iDataItem>();
			List<Core.Interfaces.IDeviceConfigData> updatedConfig = new List<Core.Interfaces.IDeviceConfigData>();

			allowSingleUpdates(true, delegate(Core.Interfaces.iDataItem d)
				{
					allInUpdate.Add(d);
				});
			while (true)
			{
				i = 0;
				while (i < 28)
				{
					NUnit.Framework.Assert.IsTrue(testObject.RemoveOutput.CanExecute(null), "remove not possible");
					testObject.RemoveOutput.Execute(null);
					NUnit.Framework.Assert.AreEqual(i + 1, allInUpdate.Count, "not in update");
					NUnit.Framework.Assert.AreEqual(this.TestOutputPorts[i], allInUpdate[i], "not in update");
					NUnit.Framework.Assert.IsFalse(((iPassivePort)allInUpdate[i]).Enable, "wrong value");
					A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();
					NUnit.Framework.Assert.AreEqual(28 - i, testObject.OutputCount, "wrong data");
					NUnit.Framework.Assert.AreEqual("", ((iPassivePort)allInUpdate[i]).NameExtension, "wrong name extension");

					//config user data is now removed on user removing of ports. this configuration is moved to project opening step
					var removeResult  = updatedConfig.Where(cD => cD.DataIndex == 4u && cD.DataValue == 4u).ToArray();
					NUnit.Framework.Assert.AreEqual(0, removeResult.Count(), "wrong config element count");

					i++;
				}
				NUnit.Framework.Assert.IsTrue(testObject.RemoveOutput.CanExecute(null), "remove not possible");

				A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Cancel);
				testObject.RemoveOutput.Execute(null);
				A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Once);
				NUnit.Framework.Assert.AreEqual(28, allInUpdate.Count, "was in update");
				NUnit.Framework.Assert.AreEqual(1, testObject.OutputCount, "wrong data");

				NUnit.Framework.Assert.IsTrue(testObject.RemoveOutput.CanExecute(null), "remove not possible");

				A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Yes);
				testObject.RemoveOutput.Execute(null);
				A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Twice);
				NUnit.Framework.Assert.AreEqual(29, allInUpdate.Count, "was in update");
                NUnit.Framework.Assert.IsFalse(((iPassivePort)allInUpdate[28]).Enable, "wrong value");
				
				NUnit.Framework.Assert.AreEqual(0, testObject.OutputCount, "wrong data");
				break;
			}
		}
#endregion
    }
#endif
    }
}
