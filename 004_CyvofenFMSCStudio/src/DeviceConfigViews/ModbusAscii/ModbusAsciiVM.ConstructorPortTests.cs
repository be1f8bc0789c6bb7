/*
 * Tests that the ModbusAsciiVM constructor derives its BLVT-programming mode and its input and
 * output counts from which ports of the faked device are enabled, and that it rejects invalid port
 * layouts with InvalidOperationException. Each test fakes the device's Ports list and the binding
 * lookup, sets Enable flags on the test port objects, calls allowMultipleUpdates, then builds a
 * new view model for each case. Port states carry over between cases inside one test, so each case
 * either sets every flag it relies on or builds on the flags left by the case before.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using FakeItEasy;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
	public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
	{
        #region Test
		private partial class Test_ModbusAsciiMV
		{ 
			/// <summary>
			/// Walks the Enable combinations of the BLVT pair and O1: the two accepted states (both
			/// BLVT ports on with O1 off, and the reverse) and the rejected ones, each of which has
			/// its own exception message.
			/// </summary>
			[Test]
			public void Test_ConstructorBLVT()
			{
				#region Arrange
				IDialogService _ds = A.Fake<IDialogService>();
				A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
				// Any binding lookup, whatever name and index it gets, returns null, so the
				// results depend only on the port flags.
				A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);
				TestBlvtPort.Enable = true;
				TestBlvtReadbackPort.Enable = true;
				TestOut1.Enable = false;
				allowMultipleUpdates(true, (data) => {});
				#endregion

				#region Act
				// With both BLVT ports on and O1 off, the view model must report BLVT programming
				// as active.
				ModbusAsciiVM MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
				#endregion
				#region Assert
				Assert.IsTrue(MV_BLVT_Active.IsBlvtProgrammingActive, "BLVT nicht gesetzt");
				#endregion

				#region Act
				TestBlvtPort.Enable = false;
				TestBlvtReadbackPort.Enable = false;
				TestOut1.Enable = true;
				// The reverse state: O1 on and both BLVT ports off must leave BLVT programming
				// inactive.
				MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
				#endregion
				#region Assert
				Assert.IsFalse(MV_BLVT_Active.IsBlvtProgrammingActive, "BLVT gesetzt");
				#endregion

				#region Act
				// If the constructor does not throw, the AssertionException from Assert.Fail is
				// caught below and the type check then fails, so the case still reports a failure.
				try
				{
					// All three off, so neither mode is selected.
					TestBlvtPort.Enable = false;
					TestBlvtReadbackPort.Enable = false;
					TestOut1.Enable = false;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception erwartet, da beide Ports aktiv sind");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: BLVT and O1 are not active", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion

				#region Act
				try
				{
					// All three on, so both modes are selected at once.
					TestBlvtPort.Enable = true;
					TestBlvtReadbackPort.Enable = true;
					TestOut1.Enable = true;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception erwartet, da beide Ports aktiv sind");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: BLVT and O1 are active", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion

				#region Act
				// Only one half of the BLVT pair is enabled; the next case enables the other half
				// alone, and both must give the same message.
				try
				{
					TestBlvtPort.Enable = true;
					TestBlvtReadbackPort.Enable = false;
					TestOut1.Enable = false;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception erwartet, da beide Ports aktiv sind");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: Only one BLVT active", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion

				#region Act
				try
				{
					TestBlvtPort.Enable = false;
					TestBlvtReadbackPort.Enable = true;
					TestOut1.Enable = false;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception erwartet, da beide Ports aktiv sind");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: Only one BLVT active", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion

			}

			/// <summary>
			/// Builds a port list with inputs, outputs and the BLVT port but no O1 entry, so the
			/// constructor's lookup of O1 finds nothing.
			/// </summary>
			[Test]
			public void Test_ConstructorMissingO1()
			{
				#region Arrange
				IDialogService _ds = A.Fake<IDialogService>();
				var TestPorts = TestInputPorts;
				TestPorts.AddRange(TestOutputPorts);
				TestPorts.Add(TestBlvtPort);
				A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestPorts);
				A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);
				#endregion
				#region Act
				try
				{
					// Called inside the try, so an exception from this setup call is also caught
					// and checked against the expected type and message.
					allowMultipleUpdates(true, (data) => { });
					ModbusAsciiVM MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception expected because no O1 Port found");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					// This is the text of LINQ's no-matching-element InvalidOperationException
					// under a German UI culture, so this check passes only when the tests run with
					// that culture.
					Assert.AreEqual("Die Sequenz enthält kein übereinstimmendes Element.", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion
			}

			/// <summary>
			/// Mirrors the previous test: O1 is present and the BLVT port is left out, which must
			/// fail with the same lookup exception.
			/// </summary>
			[Test]
			public void Test_ConstructorMissingBLVT()
			{
				#region Arrange
				IDialogService _ds = A.Fake<IDialogService>();
				var TestPorts = TestInputPorts;
				TestPorts.AddRange(TestOutputPorts);
				TestPorts.Add(TestOut1);
				A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestPorts);
				A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);
				#endregion
				#region Act
				try
				{
					allowMultipleUpdates(true, (data) => { });
					ModbusAsciiVM MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception expected because no BLVT Port found");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Die Sequenz enthält kein übereinstimmendes Element.", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion
			}

			/// <summary>
			/// Enables inputs upward from index 0 and outputs downward from index 28, and expects
			/// the counts to equal the length of each contiguous run; for example, inputs 0 to 2
			/// and output 28 give 3 and 1.
			/// </summary>
			[Test]
			public void Test_Constructor_I_O_Count()
			{
				#region Arrange
				IDialogService _ds = A.Fake<IDialogService>();
				A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
				A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);
				TestInputPorts[0].Enable = true;
				TestInputPorts[1].Enable = true;
				TestInputPorts[2].Enable = true;
				TestOutputPorts[28].Enable = true;
				allowMultipleUpdates(true, (data) => { });
				#endregion
				#region Act
				ModbusAsciiVM MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
				#endregion
				#region Assert
				Assert.AreEqual(3, MV_BLVT_Active.InputCount, "wrong port count");
				Assert.AreEqual(1, MV_BLVT_Active.OutputCount, "wrong port count");
				#endregion

				#region Act
				// Extends the runs left by the first case instead of resetting them: inputs 0 to 4
				// and outputs 26 to 28 give 5 and 3.
				TestInputPorts[3].Enable = true;
				TestInputPorts[4].Enable = true;
				TestOutputPorts[27].Enable = true;
				TestOutputPorts[26].Enable = true;
				MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
				#endregion
				#region Assert
				Assert.AreEqual(5, MV_BLVT_Active.InputCount, "wrong port count");
				Assert.AreEqual(3, MV_BLVT_Active.OutputCount, "wrong port count");
				#endregion

				#region Act
				try
				{
					// Input 14 is enabled while inputs 5 to 13 stay off, which leaves a gap after
					// the run 0 to 4.
					TestInputPorts[14].Enable = true;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception expected because gap between inputs");
				}
				catch(Exception hErr)
				{
					// Reset here so that the output case below sees only the contiguous inputs 0
					// to 4; it runs in the catch, which the exception from Assert.Fail also
					// reaches.
					TestInputPorts[14].Enable = false;
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: gap in enabled input ports", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion
				
				#region Act
				try
				{
					// Output 11 is cut off from the run 26 to 28 by the disabled ports 12 to 25,
					// so the constructor must reject the layout.
					TestOutputPorts[11].Enable = true;
					MV_BLVT_Active = new ModbusAsciiVM(Test_PassiveDevice, _ds, null);
					Assert.Fail("Exception expected because gap between outputs");
				}
				catch (Exception hErr)
				{
					#region Assert
					Assert.IsInstanceOf(typeof(InvalidOperationException), hErr, "Wrong exception type");
					Assert.AreEqual("Modbus Ascii VM constructor: gap in enabled output ports", hErr.Message, "Wrong exception message");
					#endregion
				}
				#endregion
			}
		}
		#endregion
	}
}
