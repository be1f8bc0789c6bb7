/*
 * Tests SimulatorPapInterpreter by building PAP byte streams with PAPGenerator, passing them to
 * ProcessPAP, and then checking what the interpreter asked of four recording stubs: resource
 * memory, application memory, device I/O and the module runner. Each stub logs every call as a
 * request object in a public list and answers reads from queues the test fills beforehand. A test
 * must therefore enqueue exactly the values, and the exact boxed types, that the interpreter will
 * read, in the order it reads them. Init gives each test fresh stubs, but most tests run a
 * main-project pass and then a simulator-project pass on the same stubs. So checks filter the logs
 * by ProjectType, or clear the app-memory log where they index it by position.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Fmsc.Simulator.Memory;
using Cyvofen.Fmsc.Build;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Simulator
{
    [TestFixture]
    public class SimulatorPapInterpreterTest
    {
        /// <summary>
        /// The four stubs handed to every interpreter under test. Init replaces all of them before
        /// each test, so no log or queue carries over between tests. Within one test, however, the
        /// second pass still sees the log entries of the first.
        /// </summary>
        SimulatorResourcesStub _Resources;
        SimulatorAppMemoryStub _AppMemory;
        SimulatorDeviceIoStub _DeviceIo;
        SimulatorModuleRunnerStub _AppmoduleRunner;

        #region Stub-Classes
        /// <summary>
        /// Builds PAP test streams. Every stream opens with byte 29 and the device number, then
        /// holds the repeated command records, and closes with 30, the device number again and 31.
        /// addCRC then pads the stream and seals it. Multi-byte fields come from
        /// BitConverter.GetBytes, so they follow the platform's byte order.
        /// </summary>
        class PAPGenerator
        {
            /// <summary>
            /// Writes one record per entry of deviceIoAddresses: command byte, device number, I/O
            /// address, an optional bitmask byte, then the two-byte resource address.
            /// deviceNumbers, resourceAddresses and bitmasks (when given) are indexed with the same
            /// i, so they must be at least as long as deviceIoAddresses. Example: twelve bool
            /// records with bitmasks give 2 + 12 × 6 + 3 = 77 bytes, padded to 80, plus 4 CRC
            /// bytes, for 84 in total.
            /// </summary>
            public static byte[] GeneratePapTestIo(byte papCommand, byte deviceNumberMain, List<byte> deviceNumbers, List<byte> deviceIoAddresses, List<UInt16> resourceAddresses, List<byte> bitmasks = null)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNumberMain);
                for (int i = 0; i < deviceIoAddresses.Count; i++)
                {
                    papData.Add(papCommand);
                    papData.Add(deviceNumbers[i]);
                    papData.Add(deviceIoAddresses[i]);
                    // The bitmask byte is written only when a list is passed. The bool templates
                    // pass one and the 8/16/32-bit templates do not, so a record is 6 bytes for
                    // the bool commands and 5 bytes for the wider ones.
                    if (bitmasks != null)
                    {
                        papData.Add(bitmasks[i]);
                    }
                    // resourceAddresses holds UInt16 values, so GetBytes yields exactly two bytes
                    // per record here.
                    papData.AddRange(BitConverter.GetBytes(resourceAddresses[i]));
                }

                // The closing sequence repeats the device number, so it appears at both ends of
                // every generated stream.
                papData.Add(30);
                papData.Add(deviceNumberMain);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Each record is the command byte plus a two-byte value. Overload resolution picks
            /// this version for a List&lt;ushort&gt;, which is how Test_TimerInUebergabe and the
            /// timer-reset-from-return template place two-byte timer numbers into the stream.
            /// Example: four entries give 2 + 4 × 3 + 3 = 17 bytes, padded to 20, plus CRC for 24.
            /// </summary>
            public static byte[] GeneratePapTestAppMemory(byte papCommand, byte deviceNo, List<ushort> resourceAddresses)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNo);
                for (int i = 0; i < resourceAddresses.Count; i++)
                {
                    papData.Add(papCommand);
                    papData.AddRange(BitConverter.GetBytes(resourceAddresses[i]));
                }
                papData.Add(30);
                papData.Add(deviceNo);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Same framing as the ushort overload, but each record carries a four-byte value
            /// because the list holds uint. Test_KonstanteInUebergabe relies on this overload.
            /// Example: four constants give 2 + 4 × 5 + 3 = 25 bytes, padded to 28, plus CRC for
            /// 32.
            /// </summary>
            public static byte[] GeneratePapTestAppMemory(byte papCommand, byte deviceNo, List<uint> constantValues)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNo);
                for (int i = 0; i < constantValues.Count; i++)
                {
                    papData.Add(papCommand);
                    papData.AddRange(BitConverter.GetBytes(constantValues[i]));
                }
                papData.Add(30);
                papData.Add(deviceNo);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Each record is the command byte, the two-byte timer number, and then the two-byte
            /// resource address, in that order. The loop runs over resourceAddresses, so
            /// timerNumbers must be at least as long. Example: four pairs give 25 bytes, padded to
            /// 28, plus CRC for 32.
            /// </summary>
            public static byte[] GeneratePapTestTimerReset(byte papCommand, byte deviceNo, List<UInt16> resourceAddresses, List<UInt16> timerNumbers)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNo);
                for (int i = 0; i < resourceAddresses.Count; i++)
                {
                    papData.Add(papCommand);
                    papData.AddRange(BitConverter.GetBytes(timerNumbers[i]));
                    papData.AddRange(BitConverter.GetBytes(resourceAddresses[i]));
                }
                papData.Add(30);
                papData.Add(deviceNo);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Emits exactly one record: the command byte followed by three four-byte fields in the
            /// order ident number, module number, CRC. Test_StartAppModule expects the runner to
            /// receive the second of these. Length: 2 + 1 + 12 + 3 = 18 bytes, padded to 20, plus
            /// CRC for 24.
            /// </summary>
            public static byte[] GeneratePapTestModuleRun(byte papCommand, byte deviceNo, UInt32 moduleIdentNumber, UInt32 moduleNumber, UInt32 modulCrc)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNo);
                papData.Add(papCommand);
                papData.AddRange(BitConverter.GetBytes(moduleIdentNumber));
                papData.AddRange(BitConverter.GetBytes(moduleNumber));
                papData.AddRange(BitConverter.GetBytes(modulCrc));
                papData.Add(30);
                papData.Add(deviceNo);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Repeats the bare command byte numOfCommands times with no operands. It serves
            /// command 33 and the undefined-command test. Examples: one command gives 6 bytes,
            /// padded to 8, plus CRC for 12; four commands give 9, padded to 12, for 16. Zero
            /// commands leave only the framing.
            /// </summary>
            public static byte[] GeneratePapTestEmptyCommand(byte papCommand, byte deviceNo, int numOfCommands)
            {
                List<byte> papData = new List<byte>();

                papData.Add(29);
                papData.Add(deviceNo);
                for (int i = 0; i < numOfCommands; i++)
                {
                    papData.Add(papCommand);
                }
                papData.Add(30);
                papData.Add(deviceNo);
                papData.Add(31);

                addCRC(papData);

                return papData.ToArray();
            }

            /// <summary>
            /// Fügt Platzhalter (0x00) und CRC-32 berechnet aus dem PAP-Daten-Stream hinzu.
            /// Ändert die Originalliste.
            /// </summary>
            /// <param name="papData"></param>
            private static void addCRC(List<byte> papData)
            {
                // Appends zero bytes until the count is a multiple of four. For example, 17 bytes
                // get three zeros to reach 20, and a stream already at a multiple of four gets
                // none.
                while(papData.Count % 4 != 0)
                {
                    papData.Add(0x00);
                }

                CRC32 crc = new CRC32();
                // The CRC is computed after padding, over the whole list including the padding
                // bytes. Count is passed as the length.
                UInt32 crcResult = crc.Calc(papData.ToArray(), papData.Count);

                // The four CRC bytes go last, so the total length stays a multiple of four.
                papData.AddRange(BitConverter.GetBytes(crcResult));
            }
        }

        /// <summary>
        /// Logs each resource call in Test_MemoryGetSet in call order. Reads are answered from two
        /// queues: Test_GetResourceBoolReturns for GetResourceMemBool, and Test_GetResourceReturns,
        /// which the 8/16/32-bit getters and GetTimerValue share. Both queues start unassigned, so
        /// a test must assign the one the interpreter will read before calling ProcessPAP.
        /// </summary>
        public class SimulatorResourcesStub : SimulatorResourcesStubTemplate
        {
            /// <summary>
            /// Nothing inside a test clears this log, so the simulator pass still sees the
            /// main-project entries. That is why every assertion on it also matches ProjType.
            /// </summary>
            public List<ResourceRequest> Test_MemoryGetSet = new List<ResourceRequest>();
            public Queue<bool> Test_GetResourceBoolReturns;
            /// <summary>
            /// Holds boxed values, and each getter unboxes with a cast to its own return type. In
            /// C# that cast throws InvalidCastException unless the boxed type is exactly that type;
            /// a boxed uint read through GetResourceMem16bit fails, for example. The enqueued
            /// element type must therefore match the width the interpreter reads.
            /// </summary>
            public Queue<object> Test_GetResourceReturns;
            /// <summary>
            /// One logged call. For reads and timer calls only the kind, project and address are
            /// meaningful.
            /// </summary>
            public class ResourceRequest
            {
                public ProjectType ProjType;
                public RequestType ReqType;
                /// <summary>
                /// Holds the resource address for SetMemory and GetMemory. For GetTimer and
                /// ResetTimer it holds the timer number, because saveResourceRequest stores either
                /// in this one field.
                /// </summary>
                public UInt16 Address;
                /// <summary>
                /// For SetMemory this is the written value, boxed with its original type (bool,
                /// byte, UInt16 or UInt32), which the templates recover by cast or areEqual. For
                /// reads and timer calls it is null.
                /// </summary>
                public object Value;
            }
            public enum RequestType
            {
                SetMemory,
                GetMemory,
                GetTimer,
                ResetTimer
            }

            #region SimulatorResourcesStubMethods
            /// <summary>
            /// The SetResourceMem overloads only log. The overload the interpreter picks fixes the
            /// boxed type that later checks see in Value.
            /// </summary>
            public override void SetResourceMem(ProjectType projType, UInt16 address, bool value)
            {
                saveResourceRequest(projType, RequestType.SetMemory, address, value);
            }

            public override void SetResourceMem(ProjectType projType, UInt16 address, byte value)
            {
                saveResourceRequest(projType, RequestType.SetMemory, address, value);
            }

            public override void SetResourceMem(ProjectType projType, UInt16 address, UInt16 value)
            {
                saveResourceRequest(projType, RequestType.SetMemory, address, value);
            }

            public override void SetResourceMem(ProjectType projType, UInt16 address, UInt32 value)
            {
                saveResourceRequest(projType, RequestType.SetMemory, address, value);
            }

            /// <summary>
            /// Logs the read before looking at the queue, so even a read that throws leaves a
            /// GetMemory entry. Once the queue is empty it throws ArgumentOutOfRangeException,
            /// which propagates out of ProcessPAP whenever the interpreter reads more values than
            /// the test enqueued.
            /// </summary>
            public override bool GetResourceMemBool(ProjectType projType, UInt16 address)
            {
                saveResourceRequest(projType, RequestType.GetMemory, address, null);
                if (Test_GetResourceBoolReturns.Count > 0)
                {
                    return Test_GetResourceBoolReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            /// <summary>
            /// Shares Test_GetResourceReturns with the 16-bit, 32-bit and timer getters. Values are
            /// consumed strictly first in, first out, whatever the address, so the enqueue order
            /// must follow the record order in the stream.
            /// </summary>
            public override byte GetResourceMem8bit(ProjectType projType, UInt16 address)
            {
                saveResourceRequest(projType, RequestType.GetMemory, address, null);
                if (Test_GetResourceReturns.Count > 0)
                {
                    return (byte)Test_GetResourceReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            /// <summary>
            /// Unboxes with (ushort), so this getter only works when the test enqueued UInt16
            /// values.
            /// </summary>
            public override UInt16 GetResourceMem16bit(ProjectType projType, UInt16 address)
            {
                saveResourceRequest(projType, RequestType.GetMemory, address, null);
                if (Test_GetResourceReturns.Count > 0)
                {
                    return (ushort)Test_GetResourceReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            /// <summary>
            /// Unboxes with (uint), the type used by the uint templates and by the app-memory and
            /// timer-reset tests.
            /// </summary>
            public override UInt32 GetResourceMem32bit(ProjectType projType, UInt16 address)
            {
                saveResourceRequest(projType, RequestType.GetMemory, address, null);
                if (Test_GetResourceReturns.Count > 0)
                {
                    return (uint)Test_GetResourceReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// Logs a GetTimer entry with the timer number as its address, then consumes from the
            /// same queue as the memory getters. Test_TimerInUebergabe enqueues uint values to
            /// satisfy this cast.
            /// </summary>
            public override UInt32 GetTimerValue(ProjectType projType, UInt16 timerNumber)
            {
                saveResourceRequest(projType, RequestType.GetTimer, timerNumber, null);
                if (Test_GetResourceReturns.Count > 0)
                {
                    return (uint)Test_GetResourceReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// Only logs. The timer-reset templates decide which timers were reset by looking for
            /// ResetTimer entries whose address equals the timer number.
            /// </summary>
            public override void ResetTimerValue(ProjectType projType, UInt16 timerNumber)
            {
                saveResourceRequest(projType, RequestType.ResetTimer, timerNumber, null);
            }
            #endregion

            /// <summary>
            /// The single place where requests are appended, so the order of Test_MemoryGetSet is
            /// the order of calls.
            /// </summary>
            private void saveResourceRequest(ProjectType projType, RequestType reqType, UInt16 memAddress, object value)
            {
                Test_MemoryGetSet.Add(new ResourceRequest()
                {
                    ProjType = projType,
                    ReqType = reqType,
                    Address = memAddress,
                    Value = value
                });
            }
        }

        /// <summary>
        /// Logs the app-memory input and output calls in Test_AppMemoryGetSet in call order.
        /// Several templates index this list by position, so tests clear it between passes.
        /// MemoryReset is recorded separately in Test_MemoryResetCalled and therefore never shifts
        /// those positions.
        /// </summary>
        public class SimulatorAppMemoryStub : SimulatorAppMemoryStubTemplate
        {
            public List<AppMemoryRequest> Test_AppMemoryGetSet = new List<AppMemoryRequest>();
            /// <summary>
            /// Maps each project to true once MemoryReset was called for it. Only the presence of a
            /// key is asserted.
            /// </summary>
            public Dictionary<ProjectType, bool> Test_MemoryResetCalled = new Dictionary<ProjectType, bool>();
            /// <summary>
            /// Answers GetValueFromOutput first in, first out. It starts unassigned, so tests that
            /// expect output reads must assign it before ProcessPAP.
            /// </summary>
            public Queue<uint> Test_GetAppModulReturns;
            /// <summary>
            /// Returned as a new array on every GetInput call. It must be set before a module-run
            /// command is processed.
            /// </summary>
            public List<uint> Test_GetInputReturn;
            /// <summary>
            /// Keeps the last array passed to SetOutput, stored as given.
            /// </summary>
            public uint[] Test_SetOutputValue;

            public class AppMemoryRequest
            {
                public ProjectType ProjType;
                public RequestType ReqType;
                /// <summary>
                /// Set only for AddToInput. Other request kinds leave it at the default 0.
                /// </summary>
                public uint Value;
            }
            public enum RequestType
            {
                AddToInput,
                GetFromOutput,
                GetInput,
                SetOutput,
                ClearInput,
            }

            /// <summary>
            /// Logs the value pushed into the app input. The transfer tests compare this value
            /// position by position with what they enqueued.
            /// </summary>
            public override void AddValueToInput(ProjectType projType, uint value)
            {
                Test_AppMemoryGetSet.Add(new AppMemoryRequest()
                {
                    ProjType = projType,
                    ReqType = RequestType.AddToInput,
                    Value = value
                });
            }

            /// <summary>
            /// Logs a GetFromOutput entry, with no value, before dequeuing. An empty queue throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public override uint GetValueFromOutput(ProjectType projType)
            {
                Test_AppMemoryGetSet.Add(new AppMemoryRequest()
                {
                    ProjType = projType,
                    ReqType = RequestType.GetFromOutput
                });

                if (Test_GetAppModulReturns.Count > 0)
                {
                    return Test_GetAppModulReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// Logs a GetInput entry and hands back a copy of Test_GetInputReturn as an array.
            /// </summary>
            public override UInt32[] GetInput(ProjectType projType)
            {
                Test_AppMemoryGetSet.Add(new AppMemoryRequest()
                {
                    ProjType = projType,
                    ReqType = RequestType.GetInput
                });

                return Test_GetInputReturn.ToArray();
            }

            /// <summary>
            /// Logs a SetOutput entry and keeps the passed array for Test_StartAppModule to
            /// compare.
            /// </summary>
            public override void SetOutput(ProjectType projType, UInt32[] outputArray)
            {
                Test_AppMemoryGetSet.Add(new AppMemoryRequest()
                {
                    ProjType = projType,
                    ReqType = RequestType.SetOutput
                });
                Test_SetOutputValue = outputArray;
            }

            public override void MemoryReset(ProjectType projType)
            {
                // Repeated resets for the same project just set the flag to true again, so one or
                // many calls look the same to the assertions.
                if (Test_MemoryResetCalled.ContainsKey(projType))
                {
                    Test_MemoryResetCalled[projType] = true;
                }
                else
                {
                    Test_MemoryResetCalled.Add(projType, true);
                }
            }

            /// <summary>
            /// Logged like the other calls; Test_StartAppModule only checks that a ClearInput entry
            /// exists for the project.
            /// </summary>
            public override void ClearInput(ProjectType projType)
            {
                Test_AppMemoryGetSet.Add(new AppMemoryRequest()
                {
                    ProjType = projType,
                    ReqType = RequestType.ClearInput
                });
            }
        }

        /// <summary>
        /// Logs every device I/O read and write in Test_DeviceIoGetSet. Bool reads come from
        /// Test_GetDeviceIoBoolReturns. The 8/16/32-bit reads share Test_GetDeviceIoReturns and
        /// unbox with their own cast, so the templates must enqueue byte, UInt16 or uint to match
        /// the command's width. Both queues start unassigned.
        /// </summary>
        public class SimulatorDeviceIoStub : SimulatorDeviceIoStubTemplate
        {
            public List<DeviceIoRequest> Test_DeviceIoGetSet = new List<DeviceIoRequest>();
            public Queue<Boolean> Test_GetDeviceIoBoolReturns;
            public Queue<object> Test_GetDeviceIoReturns;

            public class DeviceIoRequest
            {
                public ProjectType ProjType;
                public DeviceIoType DeviceIoType;
                public Byte DeviceNo;
                public Byte Address;
                /// <summary>
                /// Holds the bitmask given to GetDeviceIoBool and to the bool SetDeviceIo. It is 0
                /// for every wider access, because addDeviceIoRequest defaults it.
                /// </summary>
                public Byte Bitmask;
                /// <summary>
                /// Holds the value written, boxed with the type of the SetDeviceIo overload used;
                /// it is null for reads. The templates read it back through a (bool) cast or
                /// areEqual.
                /// </summary>
                public object Value;
            }

            /// <summary>
            /// Logs the request with its bitmask, then dequeues. Queued answers are handed out in
            /// record order, so record i receives deviceIoValues[i].
            /// </summary>
            public override Boolean GetDeviceIoBool(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, Byte bitmask)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address, bitmask);
                if (Test_GetDeviceIoBoolReturns.Count > 0)
                {
                    return Test_GetDeviceIoBoolReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            /// <summary>
            /// The 8/16/32-bit getters log without a bitmask and unbox from the shared queue. A
            /// wrong element type throws InvalidCastException rather than returning a value.
            /// </summary>
            public override Byte GetDeviceIo8bit(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address);
                if (Test_GetDeviceIoReturns.Count > 0)
                {
                    return (byte)Test_GetDeviceIoReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            public override UInt16 GetDeviceIo16bit(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address);
                if (Test_GetDeviceIoReturns.Count > 0)
                {
                    return (ushort)Test_GetDeviceIoReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            public override UInt32 GetDeviceIo32bit(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address);
                if (Test_GetDeviceIoReturns.Count > 0)
                {
                    return (uint)Test_GetDeviceIoReturns.Dequeue();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            /// <summary>
            /// Only the bool write logs a real bitmask. The three wider overloads below pass 0, so
            /// the generic templates do not match on Bitmask.
            /// </summary>
            public override void SetDeviceIo(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, Boolean value, Byte bitmask)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address, bitmask, value);
            }

            public override void SetDeviceIo(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, Byte value)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address, 0, value);
            }

            public override void SetDeviceIo(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, UInt16 value)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address, 0, value);
            }

            public override void SetDeviceIo(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, UInt32 value)
            {
                addDeviceIoRequest(projType, IoType, deviceNum, address, 0, value);
            }

            /// <summary>
            /// Single append point for device requests; bitmask and value default to 0 and null for
            /// reads.
            /// </summary>
            private void addDeviceIoRequest(ProjectType projType, DeviceIoType IoType, Byte deviceNum, Byte address, Byte bitmask = 0, object value = null)
            {
                Test_DeviceIoGetSet.Add(new DeviceIoRequest()
                {
                    ProjType = projType,
                    DeviceIoType = IoType,
                    DeviceNo = deviceNum,
                    Address = address,
                    Bitmask = bitmask,
                    Value = value
                });
            }
        }

        /// <summary>
        /// Remembers the last module number and input list passed to Run and returns
        /// Test_ReturnVector unchanged. The module number is stored cast to uint so it can be
        /// compared directly with the UInt32 moduleIndex in Test_StartAppModule.
        /// </summary>
        public class SimulatorModuleRunnerStub : SimulatorModuleRunnerStubTemplate
        {
            public uint Test_AppNumber;
            public List<uint> Test_InputParams;
            public List<uint> Test_ReturnVector;

            public override List<uint> Run(ProjectType projType, int moduleNum, List<uint> inputParams)
            {
                this.Test_AppNumber = (uint)moduleNum;
                this.Test_InputParams = inputParams;
                return Test_ReturnVector;
            }
        }
        #endregion

        #region UnitTests
        /// <summary>
        /// Runs before every test and replaces all stubs, so each test starts with empty logs and
        /// unassigned queues.
        /// </summary>
        [SetUp]
        public void Init()
        {
            _Resources = new SimulatorResourcesStub();
            _AppMemory = new SimulatorAppMemoryStub();
            _DeviceIo = new SimulatorDeviceIoStub();
            _AppmoduleRunner = new SimulatorModuleRunnerStub();
        }

        /// <summary>
        /// Passes null for one constructor parameter at a time. Each case expects an
        /// FE_ErrorException whose Error carries the 1-based position of the null parameter (1 to
        /// 4) as its first argument, while the other two arguments stay the same. Assert.Fail is
        /// reached only if the constructor accepted the null.
        /// </summary>
        [Test]
        public void Test_Constructor()
        {
            // 1
            try
            {
                new SimulatorPapInterpreter(null, new SimulatorAppMemoryStub(), new SimulatorDeviceIoStub(), new SimulatorModuleRunnerStub());
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-1");
            }
            catch (Exception ex)
            {
                // The as-cast gives null for any exception that is not an FE_ErrorException. The
                // comparison is left entirely to ErrorTestFramework.TestError.
                FE_ErrorException err = ex as FE_ErrorException;
                ErrorTestFramework.TestError(err, new Cyvofen.Core.Errorhandling.Error(1, 0x01, 187));
            }

            // 2
            try
            {
                new SimulatorPapInterpreter(new SimulatorResourcesStub(), null, new SimulatorDeviceIoStub(), new SimulatorModuleRunnerStub());
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-2");
            }
            catch (Exception ex)
            {
                FE_ErrorException err = ex as FE_ErrorException;
                ErrorTestFramework.TestError(err, new Cyvofen.Core.Errorhandling.Error(2, 0x01, 187));
            }

            // 3
            try
            {
                new SimulatorPapInterpreter(new SimulatorResourcesStub(), new SimulatorAppMemoryStub(), null, new SimulatorModuleRunnerStub());
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-3");
            }
            catch (Exception ex)
            {
                FE_ErrorException err = ex as FE_ErrorException;
                ErrorTestFramework.TestError(err, new Cyvofen.Core.Errorhandling.Error(3, 0x01, 187));
            }

            // 4
            try
            {
                new SimulatorPapInterpreter(new SimulatorResourcesStub(), new SimulatorAppMemoryStub(), new SimulatorDeviceIoStub(), null);
                Assert.Fail("FE_ErrorException erwartet: null-Pointer auf Übergabe-Parameter-4");
            }
            catch (Exception ex)
            {
                FE_ErrorException err = ex as FE_ErrorException;
                ErrorTestFramework.TestError(err, new Cyvofen.Core.Errorhandling.Error(4, 0x01, 187));
            }
        }

        /// <summary>
        /// Command 1 is expected to read one bit per record from device input and store it as a
        /// bool in resource memory. Addresses alternate between 0x10 and 0x11 while the bitmask
        /// changes every second record, so each address and bitmask pair occurs once. For example,
        /// record 0 is 0x10 with 0x01 and record 2 is 0x10 with 0x02, which keeps the template's
        /// lookups unambiguous.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetInputBool()
        {
            // Main Project
            byte papCommand = 1;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)3;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00,0x00, 0x00, 0x00,  0x00, 0x00, 0x00,  0x00, 0x00, 0x00 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x10,0x11, 0x10, 0x11,  0x10, 0x11, 0x10,  0x11, 0x10, 0x11 };
            List<byte> bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005, 0x0006, 0x0007, 0x0008, 0x0009, 0x000a, 0x000b };
            // These become the queued answers of GetDeviceIoBool in record order. The template
            // then expects record i's resource address to be written with value i, for example
            // true at 0x0000 and false at 0x0002.
            List<bool> deviceIoValues = new List<bool> { true, true, false, true, false, false, false, true, true, false, true, true };

            templateTest_MerkerAusGeraetInputOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, bitmasks, resourceAddresses);
            

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            // The second pass reuses cut, the stubs and the all-zero deviceNumbers. The resource
            // addresses run backwards, so record 0 must now write 0x000b.
            deviceNumberMain = (byte)5;
            deviceIoAddresses = new List<byte>() { 0x12, 0x13, 0x12,0x13, 0x12, 0x13,  0x12, 0x13, 0x12,  0x13, 0x12, 0x13 };
            bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            resourceAddresses = new List<ushort>() { 0x000b, 0x000a, 0x0009, 0x0008, 0x0007, 0x0006, 0x0005, 0x0004, 0x0003, 0x0002, 0x0001, 0x0000 };
            deviceIoValues = new List<bool> { false, false, false, true, true, false,  false, true, false, true, true, true };

            templateTest_MerkerAusGeraetInputOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, bitmasks, resourceAddresses);
        }

        /// <summary>
        /// Command 2 mirrors command 1 on DeviceIoType.Output: the output bit is read with
        /// GetDeviceIoBool and copied into resource memory. The template therefore expects read
        /// requests of type Output.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetOutputBool()
        {
            // Main Project
            byte papCommand = 2;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)3;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00,0x00, 0x00, 0x00,  0x00, 0x00, 0x00,  0x00, 0x00, 0x00 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x0f, 0x10, 0x0f,0x10, 0x0f, 0x10,  0x0f, 0x10, 0x0f,  0x10, 0x0f, 0x10 };
            List<byte> bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005, 0x0006, 0x0007, 0x0008, 0x0009, 0x000a, 0x000b };
            List<bool> deviceIoValues = new List<bool> { true, true, false, true, false, false, false, true, true, false, true, true };

            templateTest_MerkerAusGeraetInputOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, bitmasks, resourceAddresses);
            

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)5;
            deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x10,0x11, 0x10, 0x11,  0x10, 0x11, 0x10,  0x11, 0x10, 0x11 };
            bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            resourceAddresses = new List<ushort>() { 0x000b, 0x000a, 0x0009, 0x0008, 0x0007, 0x0006, 0x0005, 0x0004, 0x0003, 0x0002, 0x0001, 0x0000 };
            deviceIoValues = new List<bool> { false, false, false, true, true, false,  false, true, false, true, true, true };

            templateTest_MerkerAusGeraetInputOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, bitmasks, resourceAddresses);
        }


        /// <summary>
        /// Command 3 copies whole bytes from device input into resources. The values are typed byte
        /// so the (byte) unboxing in GetDeviceIo8bit succeeds. The deviceNumbers list {0,0,0,0,1,1}
        /// is reused in the simulator pass.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetInput8bit()
        {
            byte papCommand = 3;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)3;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x0f, 0x10, 0x11, 0x12, 0x13, 0x14 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005 };
            List<byte> deviceIoValues = new List<byte> { 0x01, 0x02, 0x03, 0x05, 0x08, 0x0d };

            templateTest_MerkerAusGeraetInputOutput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 5;
            deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15 };
            resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005 };
            deviceIoValues = new List<byte> { 0x02, 0x03, 0x05, 0x08, 0x0d, 0x15 };

            templateTest_MerkerAusGeraetInputOutput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 4 is the 8-bit read from device output. Here the main pass writes resource
        /// addresses 0x0a to 0x0f and the simulator pass writes 0x0000 to 0x0005.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetOutput8bit()
        {
            byte papCommand = 4;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)8;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x0b, 0x0c, 0x0d, 0x0e, 0x0f, 0x10 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            List<byte> deviceIoValues = new List<byte> { 0x01, 0x02, 0x03, 0x05, 0x08, 0x0d };

            templateTest_MerkerAusGeraetInputOutput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 2;
            deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15 };
            resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005 };
            deviceIoValues = new List<byte> { 0x02, 0x03, 0x05, 0x08, 0x0d, 0x15 };

            templateTest_MerkerAusGeraetInputOutput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 5 reads 16-bit device input. List&lt;UInt16&gt; makes the queue hold boxed
        /// UInt16, matching the cast in GetDeviceIo16bit.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetInput16bit()
        {
            byte papCommand = 5;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<UInt16> deviceIoValues = new List<UInt16> { 0x0b, 0x0c, 0x0d, 0x0f, 0x12, 0x71 };

            templateTest_MerkerAusGeraetInputOutput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 2;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            deviceIoValues = new List<UInt16> { 0x0c, 0x0d, 0x0f, 0x12, 0x71, 0x79 };

            templateTest_MerkerAusGeraetInputOutput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 6 is the 16-bit read from device output, using device number 0 in the main pass
        /// and 20 in the simulator pass.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetOutput16bit()
        {
            byte papCommand = 6;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)0;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<UInt16> deviceIoValues = new List<UInt16> { 0x0b, 0x0c, 0x0d, 0x0f, 0x12, 0x71 };

            templateTest_MerkerAusGeraetInputOutput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 20;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            deviceIoValues = new List<UInt16> { 0x0c, 0x0d, 0x0f, 0x12, 0x71, 0x79 };

            templateTest_MerkerAusGeraetInputOutput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 7 reads 32-bit device input. The uint values, up to 3000113, need the full
        /// four-byte width that a byte or UInt16 getter could not return.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetInput32bit()
        {
            byte papCommand = 7;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            List<uint> deviceIoValues = new List<uint> { 300011, 300012, 300013, 300015, 300018, 3000113 };

            templateTest_MerkerAusGeraetInputOutput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 2;
            deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15 };
            resourceAddresses = new List<ushort>() { 0x64, 0x6e, 0x78, 0x82, 0x8c, 0x96 };
            deviceIoValues = new List<uint> { 12000, 13000, 15000, 18000, 113000, 121000 };

            templateTest_MerkerAusGeraetInputOutput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 8 is the 32-bit read from device output, storing into resource addresses 0xd2 to
        /// 0xd7, then 0xc8 to 0xfa in steps of ten.
        /// </summary>
        [Test]
        public void Test_MerkerAusGeraetOutput32bit()
        {
            byte papCommand = 8;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x51, 0x52, 0x53, 0x54, 0x55, 0x56 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7 };
            List<uint> deviceIoValues = new List<uint> { 300011, 300012, 300013, 300015, 300018, 3000113 };

            templateTest_MerkerAusGeraetInputOutput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 1;
            deviceIoAddresses = new List<byte>() { 0x4c, 0x4d, 0x4e, 0x4f, 0x50, 0x51 };
            resourceAddresses = new List<ushort>() { 0xc8, 0xd2, 0xdc, 0xe6, 0xf0, 0xfa };
            deviceIoValues = new List<uint> { 12000, 13000, 15000, 18000, 113000, 121000 };

            templateTest_MerkerAusGeraetInputOutput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, deviceIoValues, resourceAddresses);
        }

        /// <summary>
        /// Command 10 works in the other direction. A bool is read from resources through
        /// GetResourceMemBool and written to device output with the record's bitmask.
        /// resourceValues answer those reads in record order, and each must reappear as the Value
        /// of the matching SetDeviceIo request.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetOutputBool()
        {
            // Main Project
            byte papCommand = 10;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)0;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00,0x00, 0x00, 0x00,  0x00, 0x00, 0x00,  0x00, 0x00, 0x00 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x0f, 0x10, 0x0f,0x10, 0x0f, 0x10,  0x0f, 0x10, 0x0f,  0x10, 0x0f, 0x10 };
            List<byte> bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x0000, 0x0001, 0x0002, 0x0003, 0x0004, 0x0005, 0x0006, 0x0007, 0x0008, 0x0009, 0x000a, 0x000b };
            List<bool> resourceValues = new List<bool> { true, true, false, true, false, false, false, true, true, false, true, true };

            templateTest_MerkerInGeraetOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, bitmasks, resourceAddresses);


            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)5;
            deviceIoAddresses = new List<byte>() { 0x10, 0x11, 0x10,0x11, 0x10, 0x11,  0x10, 0x11, 0x10,  0x11, 0x10, 0x11 };
            bitmasks = new List<byte>() { 0x01, 0x01, 0x02,0x02, 0x04, 0x04,  0x08, 0x08, 0x10,  0x10, 0x20, 0x20 };
            resourceAddresses = new List<ushort>() { 0x000b, 0x000a, 0x0009, 0x0008, 0x0007, 0x0006, 0x0005, 0x0004, 0x0003, 0x0002, 0x0001, 0x0000 };
            resourceValues = new List<bool> { false, false, false, true, true, false,  false, true, false, true, true, true };

            templateTest_MerkerInGeraetOutputBool(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, bitmasks, resourceAddresses);
        }

        /// <summary>
        /// Command 12 is checked in reset mode: each 8-bit resource value is read, and device input
        /// is written with 0 only where that value is nonzero. Main-pass example: values {0x00,
        /// 0x0c, 0x01, 0x00, 0x00, 0x71} expect zero writes at 0x16, 0x17 and 0x1a, and no access
        /// at 0x15, 0x18 or 0x19.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetResetInput8bit()
        {
            byte papCommand = 12;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<byte> resourceValues = new List<byte> { 0x00, 0x0c, 0x01, 0x00, 0x00, 0x71 };

            templateTest_MerkerInGeraetOutputOrResetInput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<byte> { 0x01, 0x00, 0x00, 0x00, 0x00, 0x03 };

            templateTest_MerkerInGeraetOutputOrResetInput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);
        }

        /// <summary>
        /// Command 13 copies every 8-bit resource value to device output, zeros included. Record 0
        /// with value 0x00 must therefore still produce a SetDeviceIo carrying 0.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetOutput8bit()
        {
            byte papCommand = 13;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)12;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<byte> resourceValues = new List<byte> { 0x00, 0x0c, 0x01, 0x00, 0x00, 0x71 };

            templateTest_MerkerInGeraetOutputOrResetInput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = 12;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<byte> { 0x01, 0x00, 0x00, 0x00, 0x00, 0x03 };

            templateTest_MerkerInGeraetOutputOrResetInput<byte>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);
        }

        /// <summary>
        /// Command 15 is the 16-bit reset. For example, 1321 at 0x6e makes input 0x15 be written
        /// with 0, while the zero at 0x6f leaves 0x16 untouched.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetResetInput16bit()
        {
            byte papCommand = 15;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<UInt16> resourceValues = new List<UInt16> { 1321, 0x00, 2413, 0x00, 0x00, 1332 };

            templateTest_MerkerInGeraetOutputOrResetInput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<UInt16> { 0x00, 12376, 0x00, 0x00, 0x00, 11332 }; 

            templateTest_MerkerInGeraetOutputOrResetInput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);
        }

        /// <summary>
        /// Command 16 copies 16-bit resource values to device output. Both passes use the same
        /// values and are told apart by the project filter.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetOutput16bit()
        {
            byte papCommand = 16;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)12;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<UInt16> resourceValues = new List<UInt16> { 1321, 0x00, 2413, 0x00, 0x00, 1332 };

            templateTest_MerkerInGeraetOutputOrResetInput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)12;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<UInt16> { 1321, 0x00, 2413, 0x00, 0x00, 1332 };

            templateTest_MerkerInGeraetOutputOrResetInput<UInt16>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);
        }
        
        [Test]
        public void Test_MerkerInGeraetInput32bit()
        {
        }

        /// <summary>
        /// Command 18 is the 32-bit reset. In C# the literal 01 is decimal 1, so resource 0x72
        /// counts as nonzero and input 0x19 must be reset. In the simulator pass only 0x0b and 0x0f
        /// are nonzero.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetResetInput32bit()
        {
            byte papCommand = 18;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)11;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<uint> resourceValues = new List<uint> { 112321, 123120, 0x00, 0x00, 01, 0x00 };

            templateTest_MerkerInGeraetOutputOrResetInput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)12;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<uint> { 00, 122376, 0x00, 0x00, 0x00, 1179332 };

            templateTest_MerkerInGeraetOutputOrResetInput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Input, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, true);
        }

        /// <summary>
        /// Command 19 copies 32-bit resource values to device output, zeros included.
        /// </summary>
        [Test]
        public void Test_MerkerInGeraetOutput32bit()
        {
            byte papCommand = 19;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)15;
            List<byte> deviceNumbers = new List<byte>() { 0x00, 0x00, 0x00, 0x00, 0x01, 0x01 };
            List<byte> deviceIoAddresses = new List<byte>() { 0x15, 0x16, 0x17, 0x18, 0x19, 0x1a };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71, 0x72, 0x73 };
            List<uint> resourceValues = new List<uint> { 132421, 0x00, 24313, 0x00, 0x00, 133532 };

            templateTest_MerkerInGeraetOutputOrResetInput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)16;
            deviceIoAddresses = new List<byte>() { 0x74, 0x75, 0x76, 0x77, 0x78, 0x79 };
            resourceAddresses = new List<ushort>() { 0x0a, 0x0b, 0x0c, 0x0d, 0x0e, 0x0f };
            resourceValues = new List<uint> { 132521, 0x00, 243413, 0x00, 01, 13432 }; 

            templateTest_MerkerInGeraetOutputOrResetInput<uint>(cut, projType, _Resources, _DeviceIo, papCommand, DeviceIoType.Output, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceValues, resourceAddresses, false);
        }

        /// <summary>
        /// Command 20 reads each two-byte address from resources and pushes the value unchanged
        /// into the app input through AddValueToInput, one call per record in record order.
        /// </summary>
        [Test]
        public void Test_MerkerInUebergabe()
        {
            byte papCommand = 20;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)5;
            List<ushort> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            List<uint> resourceValues = new List<uint> { 132421, 0x00, 24313, 0x00, };
            
            templateTest_MerkerInUebergabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues);

            // The template reads Test_AppMemoryGetSet by position from 0. Without this clear, the
            // simulator pass would compare its values against the main pass's entries.
            _AppMemory.Test_AppMemoryGetSet.Clear();

            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            resourceValues = new List<uint> { 0x00, 01, 0x08, 0x00 };

            templateTest_MerkerInUebergabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues);
        }

        /// <summary>
        /// Command 21 is the inverted transfer. A nonzero resource value must push 0, and a zero
        /// must push UInt32.MaxValue. For example, 132421 gives 0 and 0x00 gives 0xFFFFFFFF.
        /// </summary>
        [Test]
        public void Test_MerkerInUebergabeInvers()
        {
            byte papCommand = 21;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)2;
            List<ushort> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            List<uint> resourceValues = new List<uint> { 132421, 0x00, 24313, 0x00, };

            templateTest_MerkerInUebergabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues, true);

            _AppMemory.Test_AppMemoryGetSet.Clear();

            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            resourceValues = new List<uint> { 0x000, 01, 0x08, 0x000 };

            templateTest_MerkerInUebergabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues, true);
        }

        /// <summary>
        /// Command 22 reads each timer with GetTimerValue and pushes the timer value into the app
        /// input in record order. The stream carries two-byte timer numbers.
        /// </summary>
        [Test]
        public void Test_TimerInUebergabe()
        {
            byte papCommand = 22;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)4;
            List<UInt16> timerNumbers = new List<ushort>() { 0x01, 0x04, 0x05, 0x0a };
            List<uint> timerValues = new List<uint> { 0x00, 03, 24313, 180 };

            byte[] papData = PAPGenerator.GeneratePapTestAppMemory(papCommand, deviceNumberMain, timerNumbers);
            // The values are enqueued as uint, matching the (uint) unboxing in GetTimerValue.
            _Resources.Test_GetResourceReturns = new Queue<object>();
            for(int i = 0; i < timerValues.Count; i++)
            {
                _Resources.Test_GetResourceReturns.Enqueue(timerValues[i]);
            }

            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < timerValues.Count; i++)
            {
                // Sollte getimer auf diese Adresse angerufen werden.
                var memReq = _Resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.Address == timerNumbers[i]).FirstOrDefault();
                // The lookup matches only project and address, not request kind, so any logged
                // access with that timer number satisfies it.
                Assert.NotNull(memReq, "Methode .GetTimerValue() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // Sollte Wert ins Übergabespeicher geschrieben werden.
                var appMemReq = _AppMemory.Test_AppMemoryGetSet[i];
                // Position i must be the i-th AddToInput, so no other app-memory call may precede
                // the transfers within this command stream.
                Assert.AreEqual(SimulatorAppMemoryStub.RequestType.AddToInput, appMemReq.ReqType, "Falsche Methode wurde angerufen in SimulatorAppMemory");
                Assert.AreEqual(projType, appMemReq.ProjType, "Falsches Wert von ProjectType wurde ins Übergabe geschrieben");
                Assert.AreEqual(timerValues[i], appMemReq.Value, "Falsches Wert wurde ins Übergabe geschrieben");
            }
        }

        [Test]
        public void Test_ParameterInUebergabe()
        {

        }

        /// <summary>
        /// Command 24 takes four-byte constants straight from the stream into the app input. No
        /// resource queue is assigned, so any resource read during this command would fail the
        /// test.
        /// </summary>
        [Test]
        public void Test_KonstanteInUebergabe()
        {
            byte papCommand = 24;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.SimulatorProject;
            byte deviceNumberMain = (byte)2;
            List<uint> constants = new List<uint>() { 0x00, 03, 24313, 180 };

            byte[] papData = PAPGenerator.GeneratePapTestAppMemory(papCommand, deviceNumberMain, constants);
            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < constants.Count; i++)
            {
                // Sollte Wert ins Übergabespeicher geschrieben werden.
                var appMemReq = _AppMemory.Test_AppMemoryGetSet[i];
                Assert.AreEqual(SimulatorAppMemoryStub.RequestType.AddToInput, appMemReq.ReqType, "Falsche Methode wurde angerufen in SimulatorAppMemory");
                Assert.AreEqual(projType, appMemReq.ProjType, "Falsches Wert von ProjectType wurde ins Übergabe geschrieben");
                Assert.AreEqual(constants[i], appMemReq.Value, "Falsches Wert wurde ins Übergabe geschrieben");
            }
        }

        /// <summary>
        /// Command 25 takes the next app output value for each two-byte address and writes it into
        /// resources at that address. Main-pass example: 132421 goes to 0x6e and 0 goes to 0x6f.
        /// </summary>
        [Test]
        public void Test_MerkerAusRueckgabe()
        {
            byte papCommand = 25;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)2;
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            List<uint> appModulOutputs = new List<uint> { 132421, 0x00, 24313, 0x00 };

            templateTest_MerkerAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, appModulOutputs);

            // 2. Test Simulator-Project
            _AppMemory.Test_AppMemoryGetSet.Clear();

            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            appModulOutputs = new List<uint> { 0x000, 01, 0x08, 0x000 };

            templateTest_MerkerAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, appModulOutputs);
        }

        /// <summary>
        /// Command 26 writes inverted return values: 0 for any nonzero output and UInt32.MaxValue
        /// for zero. In the simulator pass, 5438 and 6709 must both become 0 and the first output,
        /// 0, must become 0xFFFFFFFF.
        /// </summary>
        [Test]
        public void Test_MerkerAusRueckgabeInvers()
        {
            byte papCommand = 26;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)1;
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            List<uint> appModulOutputs = new List<uint> { 132421, 0x00, 24313, 0x00 };

            templateTest_MerkerAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, appModulOutputs, true);

            // 2. Test Simulator-Project
            _AppMemory.Test_AppMemoryGetSet.Clear();

            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)2;
            resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            appModulOutputs = new List<uint> { 0x000, 01, 5438, 6709 };

            templateTest_MerkerAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, resourceAddresses, appModulOutputs, true);
        }

        /// <summary>
        /// Command 27 resets a timer when the resource value paired with it is nonzero. Main pass:
        /// values {132421, 0, 24313, 0} reset timers 0x02 and 0x06 only. Simulator pass: {132421,
        /// 0, 0, 1} reset 0x02 and 0x07.
        /// </summary>
        [Test]
        public void Test_TimerResetAusMerker()
        {
            byte papCommand = 27;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)11;
            List<UInt16> timerNumbers = new List<ushort>() { 0x02, 0x03, 0x06, 0x07 };
            List<UInt16> resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            List<uint> resourceValues = new List<uint> { 132421, 0x00, 24313, 0x00 };
            
            templateTest_TimerResetAusMerker(cut, _Resources, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues, timerNumbers);

            // Simulator Project
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)12;
            timerNumbers = new List<ushort>() { 0x02, 0x03, 0x06, 0x07 };
            resourceAddresses = new List<ushort>() { 0x6e, 0x6f, 0x70, 0x71 };
            resourceValues = new List<uint> { 132421, 0x00, 0x00, 01 };

            templateTest_TimerResetAusMerker(cut, _Resources, projType, papCommand, deviceNumberMain, resourceAddresses, resourceValues, timerNumbers);
        }

        /// <summary>
        /// Command 28 runs one application module. The interpreter is expected to fetch the input
        /// vector, clear the input, run the module with the second four-byte field (5, not the
        /// ident 3 or the CRC 9) and that vector, and pass the runner's result to SetOutput. Only
        /// the main project is exercised.
        /// </summary>
        [Test]
        public void Test_StartAppModule()
        {
            byte papCommand = 28;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            byte deviceNumberMain = (byte)11;
            UInt32 moduleIdentNumber = 3;
            UInt32 moduleIndex = 5;
            UInt32 modulCrc = 9;
            List<UInt32> inputVector = new List<UInt32>() { 0x03, 0x02, 0x03, 0x04 };
            List<UInt32> outputVector = new List<UInt32>() { 0x03, 0x03, 0x04, 0x01 };
            
            byte[] papData = PAPGenerator.GeneratePapTestModuleRun(papCommand, deviceNumberMain, moduleIdentNumber, moduleIndex, modulCrc);
            // GetInput hands the interpreter an array copy of this list, and the runner must
            // receive the same contents as Test_InputParams.
            _AppMemory.Test_GetInputReturn = inputVector;
            _AppmoduleRunner.Test_ReturnVector = outputVector;

            ProjectType projType = ProjectType.MainProject;
            cut.ProcessPAP(projType, papData.ToArray());

            // 1. GetInput()
            SimulatorAppMemoryStub.AppMemoryRequest req = _AppMemory.Test_AppMemoryGetSet.Where(req1 => req1.ProjType == projType && req1.ReqType == SimulatorAppMemoryStub.RequestType.GetInput).FirstOrDefault();
            Assert.NotNull(req, "Methode GetInput() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

            // 2. ClearInput()
            req = _AppMemory.Test_AppMemoryGetSet.Where(req1 => req1.ProjType == projType && req1.ReqType == SimulatorAppMemoryStub.RequestType.ClearInput).FirstOrDefault();
            Assert.NotNull(req, "Methode ClearInput() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

            // 3. Überprüfen ob AppModuleRunner mit richtige Parameter aufgerufen wurde
            Assert.AreEqual(moduleIndex, _AppmoduleRunner.Test_AppNumber, "Falsch ModulNummer wurde an ModuleRunner übergegeben");
            // Compared by content, because the runner receives a list that the interpreter
            // produced, not inputVector itself.
            Assert.AreEqual(inputVector, _AppmoduleRunner.Test_InputParams, "Falsch Eingabe-Vector wurde an ModuleRunner übergegeben");

            // 4. SetOutput()
            req = _AppMemory.Test_AppMemoryGetSet.Where(req1 => req1.ProjType == projType && req1.ReqType == SimulatorAppMemoryStub.RequestType.SetOutput).FirstOrDefault();
            Assert.NotNull(req, "Methode SetOutput() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
            // Test_SetOutputValue is an array while outputVector is a list, so this assertion
            // compares their contents.
            Assert.AreEqual(outputVector, _AppMemory.Test_SetOutputValue, "Falsche Ausgabe-Vector wurde an ModuleRunner übergegeben");
        }

        [Test]
        public void Test_GeraeteStart()
        {
        }

        [Test]
        public void Test_GeraeteEnde()
        {
        }

        [Test]
        public void Test_PapEnde()
        {
        }

        /// <summary>
        /// Command 32 resets a timer when the app output value paired with it is nonzero. Main
        /// pass: 132421 and 24313 reset timers 0x02 and 0x06. Simulator pass: {0, 1, 67, 0} reset
        /// 0x03 and 0x06.
        /// </summary>
        [Test]
        public void Test_TimerResetAusRueckgabe()
        {
            byte papCommand = 32;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)11;
            List<UInt16> timerNumbers = new List<ushort>() { 0x02, 0x03, 0x06, 0x07 };
            List<uint> appModulOutputs = new List<uint> { 132421, 0x00, 24313, 0x00 };

            templateTest_TimerResetAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, timerNumbers, appModulOutputs);

            // Simulator Project
            _AppMemory.Test_AppMemoryGetSet.Clear();
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)12;
            timerNumbers = new List<ushort>() { 0x02, 0x03, 0x06, 0x07 };
            appModulOutputs = new List<uint> { 0x00, 01, 67, 0x00 };

            templateTest_TimerResetAusRueckgabe(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, timerNumbers, appModulOutputs);
        }

        /// <summary>
        /// Command 33 carries no operands. Each occurrence must consume exactly one app output
        /// value and touch no resource, so four commands mean four GetFromOutput entries.
        /// </summary>
        [Test]
        public void Test_RueckgabeNoop()
        {
            byte papCommand = 33;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte deviceNumberMain = (byte)7;
            List<uint> appModulOutputs = new List<uint> { 132421, 0x00, 24313, 0x00 };

            templateTest_RueckgabeNoop(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, appModulOutputs);

            // Simulator Project
            _AppMemory.Test_AppMemoryGetSet.Clear();
            projType = ProjectType.SimulatorProject;
            deviceNumberMain = (byte)7;
            appModulOutputs = new List<uint> { 0x00, 0x00, 0x04, 05 };

            templateTest_RueckgabeNoop(cut, _Resources, _AppMemory, projType, papCommand, deviceNumberMain, appModulOutputs);
        }

        [Test]
        public void Test_NotExistingPapCommand()
        {
            byte papCommand = 0xfd;
            // Confirms 0xfd is not a member of Befehle; otherwise the test would not reach the
            // unknown-command path at all.
            Assert.IsFalse(Enum.IsDefined(typeof (Generator_ProgrammAblaufPlan.Befehle), papCommand)); 

            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            byte deviceNumberMain = (byte)1;
            List<uint> appModulOutputs = new List<uint>();
            appModulOutputs.Add(132421);
            appModulOutputs.Add(00);
            appModulOutputs.Add(24313);
            appModulOutputs.Add(00);

            ProjectType projType = ProjectType.MainProject;
            byte[] papData = PAPGenerator.GeneratePapTestEmptyCommand(papCommand, deviceNumberMain, 1);
            try
            {
                cut.ProcessPAP(projType, papData.ToArray());
                Assert.Fail("FE_ErrorException erwartet: falsche PAP-Befehl");
            }
            catch (Exception ex)
            {
                FE_ErrorException err = ex as FE_ErrorException;
                // An unknown command must surface as an FE_ErrorException whose Error differs from
                // the constructor errors in its second argument.
                ErrorTestFramework.TestError(err, new Cyvofen.Core.Errorhandling.Error(1, 0x02, 187));
            }
        }

        /// <summary>
        /// A single command 33 must leave a MemoryReset mark for the processed project. Four
        /// outputs are queued, though one occurrence is expected to read only one of them.
        /// </summary>
        [Test]
        public void Test_AppMemoryCleared()
        {
            byte papCommand = 33;
            SimulatorPapInterpreter cut = new SimulatorPapInterpreter(_Resources, _AppMemory, _DeviceIo, _AppmoduleRunner);
            ProjectType projType = ProjectType.MainProject;
            byte[] papData = PAPGenerator.GeneratePapTestEmptyCommand(papCommand, deviceNo: 7, numOfCommands: 1);
            _AppMemory.Test_GetAppModulReturns = new Queue<uint>(new List<uint> { 132421, 0x00, 24313, 0x00 });

            cut.ProcessPAP(projType, papData.ToArray());

            Assert.IsTrue(_AppMemory.Test_MemoryResetCalled.ContainsKey(projType), "AppSpeicher wurde nicht rückgesetzt");
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Queues deviceIoValues as the bool answers, then checks two things for every record. A
        /// device request must exist with the record's project, I/O type, device, address and
        /// bitmask, and a SetMemory must write the record's bool at its resource address. Lookups
        /// search the whole log, so the order of calls is not checked.
        /// </summary>
        private void templateTest_MerkerAusGeraetInputOutputBool(SimulatorPapInterpreter cut, ProjectType projType, SimulatorResourcesStub resources, SimulatorDeviceIoStub deviceIo, byte papCommand, DeviceIoType deviceIoType, Byte deviceNumberMain, List<Byte> deviceNumbers, List<Byte> deviceIoAddresses, List<bool> deviceIoValues, List<Byte> bitmasks, List<UInt16> resourceAddresses)
        {
            byte[] papData = PAPGenerator.GeneratePapTestIo(papCommand, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceAddresses, bitmasks);
            deviceIo.Test_GetDeviceIoBoolReturns = new Queue<Boolean>(deviceIoValues);

            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < deviceIoAddresses.Count; i++)
            {
                // 1. Sollte GetDeviceIo..()/SetDeviceIo() mit richtige Parameter angerufen werden.
                var devIoReq = deviceIo.Test_DeviceIoGetSet.Where(req => req.ProjType == projType && req.DeviceIoType == deviceIoType && req.DeviceNo == deviceNumbers[i] && req.Address == deviceIoAddresses[i] && req.Bitmask == bitmasks[i]).FirstOrDefault();
                Assert.NotNull(devIoReq, "Methode GetDeviceIoBool() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // 2. Sollte Wert ins Memory-System geschrieben werden
                var req = resources.Test_MemoryGetSet.Where(req1 => req1.ProjType == projType && req1.ReqType == SimulatorResourcesStub.RequestType.SetMemory && req1.Address == resourceAddresses[i] && (bool)req1.Value == deviceIoValues[i]).FirstOrDefault();
                // The (bool) cast above only runs for SetMemory entries that already match project
                // and address. Within these tests those entries all come from the bool overload.
                Assert.NotNull(req, "Methode SetResourceMem() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
            }
        }

        /// <summary>
        /// T must match the command's width (byte, UInt16 or uint) so the device getter can unbox
        /// the queued values. The resource check loops with areEqual instead of a direct cast,
        /// because Value is boxed with whatever type the interpreter's SetResourceMem overload
        /// used.
        /// </summary>
        private void templateTest_MerkerAusGeraetInputOutput<T>(SimulatorPapInterpreter cut, ProjectType projType, SimulatorResourcesStub resources, SimulatorDeviceIoStub deviceIo, byte papCommand, DeviceIoType deviceIoType, Byte deviceNumberMain, List<Byte> deviceNumbers, List<Byte> deviceIoAddresses, List<T> deviceIoValues, List<UInt16> resourceAddresses)
        {
            byte[] papData = PAPGenerator.GeneratePapTestIo(papCommand, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceAddresses);
            deviceIo.Test_GetDeviceIoReturns = new Queue<object>();
            for (int i = 0; i < deviceIoValues.Count; i++)
            {
                deviceIo.Test_GetDeviceIoReturns.Enqueue(deviceIoValues[i]);
            }

            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < deviceIoAddresses.Count; i++)
            {
                // 1. Sollte GetDeviceIo..()/SetDeviceIo() mit richtige Parameter angerufen werden.
                var devIoReq = deviceIo.Test_DeviceIoGetSet.Where(req => req.ProjType == projType && req.DeviceIoType == deviceIoType && req.DeviceNo == deviceNumbers[i] && req.Address == deviceIoAddresses[i]).FirstOrDefault();
                Assert.NotNull(devIoReq, "Methode GetDeviceIo...() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // 2. Überprüfen ob an GetValue()/SetValue() richtige Parameter übergeben werden
                bool hasFound = false;
                for (int j = 0; j < resources.Test_MemoryGetSet.Count; j++)
                {
                    SimulatorResourcesStub.ResourceRequest req = resources.Test_MemoryGetSet[j];
                    if (req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.SetMemory && req.Address == resourceAddresses[i] && areEqual<T>(req.Value, deviceIoValues[i]))
                    {
                        hasFound = true;
                        break;
                    }
                }
                Assert.IsTrue(hasFound, "Methode SetResourceMem() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
            }
        }

        /// <summary>
        /// Queues resourceValues as answers for GetResourceMemBool. It then expects, per record, a
        /// GetMemory at the resource address and a SetDeviceIo with the record's device, address,
        /// bitmask and that bool value.
        /// </summary>
        private void templateTest_MerkerInGeraetOutputBool(SimulatorPapInterpreter cut, ProjectType projType, SimulatorResourcesStub resources, SimulatorDeviceIoStub deviceIo, byte papCommand, DeviceIoType deviceIoType, Byte deviceNumberMain, List<Byte> deviceNumbers, List<Byte> deviceIoAddresses, List<bool> resourceValues, List<Byte> bitmasks, List<UInt16> resourceAddresses)
        {
            byte[] papData = PAPGenerator.GeneratePapTestIo(papCommand, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceAddresses, bitmasks);
            resources.Test_GetResourceBoolReturns = new Queue<bool>(resourceValues);

            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < deviceIoAddresses.Count; i++)
            {
                // 1. Sollte getmerker auf diese Adresse angerufen werden.
                var memReq = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.GetMemory && req.Address == resourceAddresses[i]).FirstOrDefault();
                Assert.NotNull(memReq, "Methode GetResourceMemBool() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // 2. Sollte Geraet-Output zugrifft mit richtige Parameter
                var reqDeviceIo = deviceIo.Test_DeviceIoGetSet.Where(req => req.ProjType == projType && req.DeviceIoType == deviceIoType && req.DeviceNo == deviceNumbers[i] && req.Address == deviceIoAddresses[i] && req.Bitmask == bitmasks[i] && (bool)req.Value == resourceValues[i]).FirstOrDefault();
                Assert.NotNull(reqDeviceIo, "Methode SetDeviceIo() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
            }
        }

        /// <summary>
        /// Converts both values to T with Convert.ChangeType and compares them with
        /// Comparer&lt;T&gt;.Default. Example: areEqual&lt;byte&gt;(0, ioValue) with ioValue
        /// holding a boxed byte 0 turns both into byte 0, Compare returns 0, and the result is
        /// true. A value outside T's range, such as 300 for byte, makes ChangeType throw
        /// OverflowException instead of returning false.
        /// </summary>
        public static bool areEqual<T>(object value1, object value2)
        {
            T val1 = (T)Convert.ChangeType(value1, typeof(T));
            T val2 = (T)Convert.ChangeType(value2, typeof(T));
            
            int result = Comparer<T>.Default.Compare(val1, val2);
            return result == 0;
        }

        /// <summary>
        /// In reset mode, a zero resource value must leave the device untouched and a nonzero one
        /// must write 0. In output mode, every resource value must be written through unchanged.
        /// The resource queue holds T-typed values so the matching-width getter can unbox them.
        /// </summary>
        private void templateTest_MerkerInGeraetOutputOrResetInput<T>(SimulatorPapInterpreter cut, ProjectType projType, SimulatorResourcesStub resources, SimulatorDeviceIoStub deviceIo, byte papCommand, DeviceIoType deviceIoType, Byte deviceNumberMain, List<Byte> deviceNumbers, List<Byte> deviceIoAddresses, List<T> resourceValues, List<UInt16> resourceAddresses, bool resetMode)
        {
            byte[] papData = PAPGenerator.GeneratePapTestIo(papCommand, deviceNumberMain, deviceNumbers, deviceIoAddresses, resourceAddresses);
            resources.Test_GetResourceReturns = new Queue<object>();
            for (int i = 0; i < resourceValues.Count; i++)
            {
                resources.Test_GetResourceReturns.Enqueue(resourceValues[i]);
            }

            cut.ProcessPAP(projType, papData.ToArray());

            for (int i = 0; i < deviceIoAddresses.Count; i++)
            {
                // 1. Sollte getmerker/gettmerregister auf diese Adresse angerufen werden.
                var memReq = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.GetMemory && req.Address == resourceAddresses[i]).FirstOrDefault();
                Assert.NotNull(memReq, "Methode GetResourceMem...() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // 2. Überprüfen ob an SetDeviceIo() richtige Parameter übergeben werden
                bool hasFound = false;
                object ioValue = null;
                // The loop does not stop at the first match, so ioValue ends up as the last value
                // written to that project, device and address.
                for (int j = 0; j < deviceIo.Test_DeviceIoGetSet.Count; j++)
                {
                    SimulatorDeviceIoStub.DeviceIoRequest reDeviceIoReq = deviceIo.Test_DeviceIoGetSet[j];
                    if (reDeviceIoReq.ProjType == projType && reDeviceIoReq.DeviceIoType == deviceIoType && reDeviceIoReq.DeviceNo == deviceNumbers[i] && reDeviceIoReq.Address == deviceIoAddresses[i])
                    {
                        hasFound = true;
                        ioValue = reDeviceIoReq.Value;
                    }
                }

                // 3. Überprüfen ob richtige Methode aufgerufen wird.
                // 3.1. Reset-Mode: bei resource-value==0 => es soll nicht auf device-i/o zugriffen werden
                if (resetMode)
                {
                    // The int literal 0 is converted to T before comparing, so the zero test works
                    // for byte, UInt16 and uint alike.
                    if (areEqual<T>(resourceValues[i], 0) == true)
                    {
                        Assert.IsFalse(hasFound, "Resource-Wert == 0. Das Gerät I/O sollte nicht zurückgesetzt werden");
                    }
                    else
                    {
                        Assert.IsTrue(hasFound, "Resource-Wert != 0, das Gerät I/O sollte zurückgesetzt werden");
                        // This runs only after hasFound has been asserted, so ioValue holds a
                        // logged value here.
                        Assert.IsTrue(areEqual<T>(0, ioValue), "Das Gerät I/O wurde nicht auf 0 zurückgesetzt werden");
                    }
                }
                // 3.2 Nicht-Resetmode: In jedem Fall soll auf das Device-I/O zugegriffen werden
                //     und die Resource-Wert soll dahin geschrieben werden
                else
                {
                    Assert.IsTrue(hasFound, "Methode SetDeviceIo() wurde nicht angerufen");
                    Assert.IsTrue(areEqual<T>(resourceValues[i], ioValue), "Methode SetDeviceIo() wurde mit nicht richtige Parameter angerufen");
                }
            }
        }

        /// <summary>
        /// Queues uint values for the resource reads, processes the stream, then checks each
        /// address was read. It also checks that position i of the app-memory log is an AddToInput
        /// carrying either the value or, in inverse mode, 0 for nonzero and UInt32.MaxValue for
        /// zero.
        /// </summary>
        private void templateTest_MerkerInUebergabe(SimulatorPapInterpreter cut, SimulatorResourcesStub resources, SimulatorAppMemoryStub appMemory, ProjectType projType, byte papCommand, byte deviceNo, List<UInt16> resourceAddresses, List<uint> resourceValues, bool inversMode = false)
        {
            byte[] papData = PAPGenerator.GeneratePapTestAppMemory(papCommand, deviceNo, resourceAddresses);
            resources.Test_GetResourceReturns = new Queue<object>();
            for (int i = 0; i < resourceValues.Count; i++)
            {
                resources.Test_GetResourceReturns.Enqueue(resourceValues[i]);
            }

            cut.ProcessPAP(projType, papData);

            // The loop is bounded by resourceValues, so resourceAddresses must be at least as
            // long.
            for (int i = 0; i < resourceValues.Count; i++)
            {
                // Soll wert am richtige Stelle abgefragt werden.
                var rep = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.GetMemory && req.Address == resourceAddresses[i]).FirstOrDefault();
                Assert.NotNull(rep, "Methode GetResourceMem...() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");

                // Soll richtige Wert in Übergaberegister hingeschrieben werden?
                var appMemReq = appMemory.Test_AppMemoryGetSet[i];
                // Position i is used directly, which assumes the log holds only this pass's
                // transfers, in record order.
                Assert.AreEqual(projType, appMemReq.ProjType, "Falsches Wert von ProjectType wurde ins Übergabe geschrieben");
                Assert.AreEqual(SimulatorAppMemoryStub.RequestType.AddToInput, appMemReq.ReqType, "Falsche Methode wurde angerufen");
                if (inversMode)
                {
                    if (resourceValues[i] != 0)
                    {
                        Assert.AreEqual((uint)0, appMemReq.Value, "Resource-Wert != 0, Übergabewert sollte 0 sein");
                    }
                    else
                    {
                        Assert.AreEqual(UInt32.MaxValue, appMemReq.Value, "Resource-Wert = 0, Übergabewert sollte 0xffffffff sein");
                    }                              
                }
                else
                {
                    Assert.AreEqual(resourceValues[i], appMemReq.Value, "Falsches Wert wurde ins Übergabe geschrieben");
                }
            }
        }
        /// <summary>
        /// Queues appModulOutputs as answers to GetValueFromOutput. For each position it checks
        /// only the project of app-memory entry i, not its kind. It then looks for a SetMemory at
        /// the matching address whose value equals the output, or its inverse in inverse mode.
        /// </summary>
        private void templateTest_MerkerAusRueckgabe(SimulatorPapInterpreter cut, SimulatorResourcesStub resources, SimulatorAppMemoryStub appMemory, ProjectType projType, byte papCommand, byte deviceNo, List<UInt16> resourceAddresses, List<uint> appModulOutputs, bool inversMode = false)
        {        
            byte[] papData = PAPGenerator.GeneratePapTestAppMemory(papCommand, deviceNo, resourceAddresses);
            appMemory.Test_GetAppModulReturns = new Queue<uint>(appModulOutputs);

            cut.ProcessPAP(projType, papData);

            for(int i = 0; i < appModulOutputs.Count; i++)
            {
                // Soll richtige Parameter GetAppModuleOutput angerufen werden.
                SimulatorAppMemoryStub.AppMemoryRequest appMemReq = appMemory.Test_AppMemoryGetSet[i];
                Assert.AreEqual(appMemReq.ProjType, projType, "Falsches Wert von ProjectType wurde als Parameter übergegeben");

                // Sollen richtige Werte ins Resource-Speicher hingeschrieben werden?
                bool hasFound = false;
                UInt32 actualResource1Value = 0;
                for(int j = 0; j < resources.Test_MemoryGetSet.Count; j++)
                {
                    SimulatorResourcesStub.ResourceRequest resourceReq = resources.Test_MemoryGetSet[j];
                    if (resourceReq.ProjType == projType && resourceReq.Address == resourceAddresses[i] && resourceReq.ReqType == SimulatorResourcesStub.RequestType.SetMemory)
                    {
                        hasFound = true;
                        // No break here, so the last write to the address wins. Convert.ToUInt32
                        // accepts any boxed width the interpreter may have used; a boxed true
                        // would become 1.
                        actualResource1Value = Convert.ToUInt32(resourceReq.Value);
                    }
                }
                Assert.IsTrue(hasFound, "Methode SetResourceMem() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
                if (inversMode)
                {
                    if (appModulOutputs[i] != 0)
                    {
                        Assert.AreEqual((uint)0, actualResource1Value, "Resource-Wert != 0, Merkerwert sollte 0 sein");
                    }
                    else
                    {
                        Assert.AreEqual(UInt32.MaxValue, actualResource1Value, "Resource-Wert = 0, Merkerwert sollte 0xffffffff sein");
                    }
                }
                else
                {
                    Assert.AreEqual(appModulOutputs[i], actualResource1Value, "Falsches Wert wurde ins Merker geschrieben");
                }
            }
        }

        /// <summary>
        /// Builds the timer-reset stream and queues one uint per record for the resource reads. For
        /// each record it checks that a GetMemory hit the resource address, and that a ResetTimer
        /// with the timer number exists exactly when the read value is nonzero.
        /// </summary>
        private void templateTest_TimerResetAusMerker(SimulatorPapInterpreter cut, SimulatorResourcesStub resources, ProjectType projType, byte papCommand, byte deviceNo, List<UInt16> resourceAddresses, List<uint> resourceValues, List<UInt16> timerNumbers)
        {
            byte[] papData = PAPGenerator.GeneratePapTestTimerReset(papCommand, deviceNo, resourceAddresses, timerNumbers);
            resources.Test_GetResourceReturns = new Queue<object>();
            for(int i = 0; i < resourceValues.Count; i++)
            {
                resources.Test_GetResourceReturns.Enqueue(resourceValues[i]);
            }

            cut.ProcessPAP(projType, papData);

            for(int i = 0; i < resourceValues.Count; i++)
            {
                // Soll Merker abgefragt werden
                var resReq = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.GetMemory && req.Address == resourceAddresses[i]).FirstOrDefault();
                Assert.NotNull(resReq, "Methode GetResourceMem32bit() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
                // Soll Timer zurückgesetzt werden, falls Merkerwert != 0
                var timerReq = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.ResetTimer && req.Address == timerNumbers[i]).FirstOrDefault();
                // Zero means the timer must stay untouched, which Assert.Null checks within this
                // project's entries only.
                if(resourceValues[i] != 0)
                {
                    Assert.NotNull(timerReq, "Methode ResetTimerValue() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
                }
                else
                {
                    Assert.Null(timerReq, "Methode ResetTimerValue() sollte nicht angerufen werden");
                }
            }
        }

        /// <summary>
        /// Builds a stream of two-byte timer numbers and queues the app outputs. Position i of the
        /// app-memory log must be a GetFromOutput for the project, and the i-th timer must be reset
        /// exactly when the i-th output is nonzero.
        /// </summary>
        private void templateTest_TimerResetAusRueckgabe(SimulatorPapInterpreter cut, SimulatorResourcesStub resources, SimulatorAppMemoryStub appMemory, ProjectType projType, byte papCommand, byte deviceNo, List<UInt16> timerNumbers, List<uint> appModulOutputs)
        {
            byte[] papData = PAPGenerator.GeneratePapTestAppMemory(papCommand, deviceNo, timerNumbers);
            appMemory.Test_GetAppModulReturns = new Queue<uint>(appModulOutputs);

            cut.ProcessPAP(projType, papData);

            for (int i = 0; i < appModulOutputs.Count; i++)
            {
                // Sollten Rückgabewerte abgefragt werden
                var appMemReq = appMemory.Test_AppMemoryGetSet[i];
                Assert.AreEqual(projType, appMemReq.ProjType, "Falsches Wert von ProjectType wurde als Parameter übergegeben");
                Assert.AreEqual(SimulatorAppMemoryStub.RequestType.GetFromOutput, appMemReq.ReqType, "Falsche Methode wurde in SimulatorAppMemory angerufen");

                // Sollen Timer nur bei Rückgabewert != 0 zurückgesetzt werden
                var timerReq = resources.Test_MemoryGetSet.Where(req => req.ProjType == projType && req.ReqType == SimulatorResourcesStub.RequestType.ResetTimer && req.Address == timerNumbers[i]).FirstOrDefault();
                if (appModulOutputs[i] != 0)
                {
                    Assert.NotNull(timerReq, "Methode ResetTimerValue() wurde nicht angerufen oder wurde angerufen mit nicht richtige Parameter");
                }
                else
                {
                    Assert.Null(timerReq, "Methode ResetTimerValue() sollte nicht angerufen werden");
                }
            }
        }

        /// <summary>
        /// Processes one bare command per queued output. It expects position i of the app-memory
        /// log to be a GetFromOutput for the project. Every resource stub method logs, so a zero
        /// count rules out reads, writes and timer calls alike.
        /// </summary>
        private void templateTest_RueckgabeNoop(SimulatorPapInterpreter cut, SimulatorResourcesStub resources, SimulatorAppMemoryStub appMemory, ProjectType projType, byte papCommand, byte deviceNo, List<uint> appModulOutputs)
        {
            byte[] papData = PAPGenerator.GeneratePapTestEmptyCommand(papCommand, deviceNo, appModulOutputs.Count);
            appMemory.Test_GetAppModulReturns = new Queue<uint>(appModulOutputs);

            cut.ProcessPAP(projType, papData.ToArray());

            for(int i = 0; i < appModulOutputs.Count; i++)
            {
                // Soll getAppModuleOutput angerufen werden mit richtige Parameter
                var appMemReq = appMemory.Test_AppMemoryGetSet[i];
                Assert.AreEqual(projType, appMemReq.ProjType, "Falsches Wert von ProjectType wurde als Parameter übergegeben");
                Assert.AreEqual(SimulatorAppMemoryStub.RequestType.GetFromOutput, appMemReq.ReqType, "Falsche Methode wurde in SimulatorAppMemory angerufen");

                // Es dürfen kein Resource-Speicher angesprochen werden
                Assert.AreEqual(0, resources.Test_MemoryGetSet.Count, "Es sollte keine Resource zugreifen werden");
            }
        }
        #endregion
    }
}
