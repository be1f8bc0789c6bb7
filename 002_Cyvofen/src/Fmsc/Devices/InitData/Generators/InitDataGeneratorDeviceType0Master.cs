/*
 * Builds the initialization data blocks for a bus master device. Generate rejects a missing device
 * or an unlisted id, then lets the base device-type-0 generator produce its blocks. Only if that
 * run reports no build errors does it append a slave list block and a resource usage block to the
 * same list. The slave list covers every passive device of the device's project, asks
 * InitDataGeneratorManager for a generator per device id, and takes each device type from that
 * generator. The resource block counts the project's timer and memory resources. A nested NUnit
 * fixture with stubs runs Generate through both error cases and two data sets and checks the exact
 * bytes.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// Redundanter Master
    /// </summary>
    public class InitDataGeneratorDeviceType0Master : InitDataGeneratorDeviceType0
    {
        /// <summary>
        /// Shared by all instances; each new ErrorConfig below is built from this one stream. The
        /// resource name is used as it stands.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Errors thrown by Generate are built from this config. The nested test expects class id
        /// 142, method id 1, error id 1 for a missing device and error id 2 for an unlisted id.
        /// </summary>
        private ErrorConfig _Ec = new ErrorConfig(errStream, "CallaTia", 142);

        /// <summary>
        /// Alle von diesem Initdatengenerator zu unterstützenden Ids in lowercase.
        /// </summary>
        public override string[] IdsToLower
        {
            // Returns a new array on each read, so callers cannot change the list for later calls.
            // All entries are lowercase because Generate compares them against the lowercased
            // device id. InitDataGeneratorManager hands out this generator for any id starting
            // with the fmsc or fmpc master prefix. An id that has such a prefix but is not listed
            // here, for example one ending in fmpc_master_profi, would get this generator and then
            // fail in Generate with error 2.
            get
            {
                return new string[]
                {
                    "cyvofen_id_dev_0_fmsc_master_eco",
                    "cyvofen_id_dev_0_fmsc_master_basic",
                    "cyvofen_id_dev_0_fmsc_master_advanced",
                    "cyvofen_id_dev_0_fmsc_master_profi",

                    "cyvofen_id_dev_0_fmpc_master_eco",
                    "cyvofen_id_dev_0_fmpc_master_basic",
                };
            }
        }

        /// <summary>
        /// Erstellt die Initdaten des Gerätes.
        /// </summary>
        /// <param name="passiveDevice">Geräteinstanz (unbedingt benötigt).</param>
        /// <param name="busAddress">Adressee am Bus (benötigt).</param>
        /// <param name="buildErrors">Hinzugefügten Fehlern.</param>
        /// <param name="initData">Generierte Initdaten.</param>
        /// <param name="additionalModules">Zusätzliche Module (wird nicht benötigt).</param>
        /// <exception cref="FE_ErrorException">passiveDevice muss gesetzt sein</exception>
        /// <exception cref="FE_ErrorException">Gerät hat falsche Id</exception>
        public override void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrors, out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // base.Generate below must assign all three out parameters again. The blocks appended
            // afterwards therefore go into the list the base call returns, not into this one.
            additionalModules = null;
            initData = new List<IInitDataBlock>();
            // A null device is rejected as error 1 before its Id is read.
            if (passiveDevice == null) throw new FE_ErrorException(new Error(_Ec, 1, 1));

            // Error 2 means a device id that this generator does not list. The match is exact
            // after invariant lowercasing, so "CYVOFEN_ID_DEV_0_FMSC_MASTER_ECO" passes and a
            // longer id with the same prefix does not. The device Id itself must not be null here.
            if (!IdsToLower.Contains(passiveDevice.Id.ToLower(System.Globalization.CultureInfo.InvariantCulture))) throw new FE_ErrorException(new Error(_Ec, 2, 1));

            // Runs first, so the base blocks come before the master blocks in initData;
            // buildErrors is set only by this call.
            base.Generate(passiveDevice, busAddress, out buildErrors, out initData, out additionalModules);

            // If the base reported any build error, initData is returned as the base left it,
            // without a slave list or resource block. With no errors the list ends with the slave
            // list followed by the resource block.
            if (buildErrors.Count==0)
            {
                createSlaveList(passiveDevice, initData, busAddress);
                createResourcesBlock(passiveDevice, initData, busAddress);
            }
        }

        /// <summary>
        /// Erstellt den Datenblock mit der Liste der am Maseter angeschlossenen Slaves.
        /// </summary>
        /// <param name="passiveDevice">Gerätinstanz (wird benötigt).</param>
        /// <param name="initData">Generierte Initdaten.</param>
        /// <param name="busAddress">Adressee am Bus.</param>
        private void createSlaveList(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            //Slaveliste erstellen
            IInitDataBlock block = new InitDataBlock();
            // The block carries the master's own bus address; the slave addresses are inside its
            // data.
            block.DeviceBusAddress = busAddress;
            block.DataID = (byte)InitDataId.SlaveList;

            // The list comes from the master's project and holds every passive device in it. The
            // master itself is therefore checked too and is listed when its DeviceNr is not 0 and
            // its id has a generator.
            List<iPassiveDevice> devices = passiveDevice.Project.GetCore.PassiveDevice.All();

            List<byte> data = new List<byte>();
            // A byte, so the count written below ranges from 0 to 255; incrementing past 255 wraps
            // to 0.
            byte deviceCount = 0;
            List<KeyValuePair<int, int>> deviceList = new List<KeyValuePair<int, int>>();
            int deviceAddress;
            IInitDataGenerator initGenerator;

            foreach (iPassiveDevice device in devices)
            {
                // Devices without an id or with DeviceNr 0 are skipped. The Id check also keeps
                // GetGenerator from lowercasing a null string.
                if (device.Id != null && device.DeviceNr != 0)
                {
                    // DeviceNr, not the busAddress argument, is what the slave list records as
                    // each device's address.
                    deviceAddress = device.DeviceNr;
                    // A null generator means an unknown id prefix. Such a device is neither
                    // counted nor given an address/type pair.
                    initGenerator = InitDataGeneratorManager.GetGenerator(device.Id);
                    if (initGenerator != null)
                    {
                        // The count byte counts the pairs that follow. Each pair is the address
                        // (Key) and the device type reported by the generator (Value).
                        deviceCount++;
                        deviceList.Add(new KeyValuePair<int, int>(deviceAddress, initGenerator.DeviceType));
                    }
                }
            }

            // The count byte is written even when no device qualified, so an empty project gives
            // the one-byte block {0}.
            data.Add(deviceCount);

            if (deviceList.Count>0)
            {
                // Sorts by address only, ascending. List.Sort is not stable, so two devices with
                // the same address both stay in the list but their relative order is not fixed.
                deviceList.Sort(delegate (KeyValuePair<int,int> a, KeyValuePair<int,int> b) 
                {
                    return (a.Key).CompareTo(b.Key);
                });
                foreach (KeyValuePair<int,int> v in deviceList ) 
                {
                    // Casting to byte keeps the low 8 bits, so address 300 is written as 44, and a
                    // device type above 255 loses its high bits the same way. Example: devices at
                    // addresses 3, 4, 2 and 16 with type T give {4, 2, T, 3, T, 4, T, 16, T}.
                    data.Add((byte)v.Key);
                    data.Add((byte)v.Value);
                }
            }
            // Block layout is one count byte, then that many address/type pairs, 1 + 2n bytes in
            // all.
            block.Data = data.ToArray();
            initData.Add(block);
        }

        /// <summary>
        /// Erstellt den Datenblock mit den endlichen Ressourcen des Masters.
        /// </summary>
        /// <param name="passiveDevice">Gerätinstanz (wird benötigt).</param>
        /// <param name="initData">Generierte Initdaten.</param>
        /// <param name="busAddress">Adressee am Bus.</param>
        private void createResourcesBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            //Resource Nutzung
            IInitDataBlock block = new InitDataBlock();
            // Like the slave list, this block is addressed to the master's bus address.
            block.DeviceBusAddress = busAddress;
            block.DataID = (byte)InitDataId.UsedResources;

            List<byte> data = new List<byte>();
            Core.Interfaces.ProjectInterfaces.IProjectCore core = passiveDevice.Project;
            // The counts cover every resource of the project, not only items tied to this master.
            IResourceItem[] resources = core.GetCore.Resources.All;

            // Only Timer and Memory items are counted; other resource types do not appear in the
            // block. The timer count is written first.
            int count = resources.Count(res => res.Type == Core.Interfaces.Enums.ResourceType.Timer);
            // The count is cut to 16 bits, so 70000 becomes 4464. BitConverter writes it in the
            // machine's byte order, which is little-endian on common platforms. For example, 4
            // timers and 123 memory items give {4, 0, 123, 0}.
            data.AddRange(BitConverter.GetBytes((UInt16)count));

            count = resources.Count(res => res.Type == Core.Interfaces.Enums.ResourceType.Memory);
            data.AddRange(BitConverter.GetBytes((UInt16)count));

            // The block is 4 bytes for any input; with no resources it is four zero bytes.
            block.Data = data.ToArray();
            initData.Add(block);
        }

        #region Testklasse
        /// <exclude/>
        [TestFixture]    // Interpretiert diese Klasse als Containerklasse für Tests
        [RequiresSTA]
        private class InitDataGeneratorDeviceType0Master_TestClass
        {
            /// <summary>
            /// Führt einen Test der Generierung durch.
            /// </summary>
            [Test]  // Interpretiert diese Methode als Testmethode
            public void Generate_Test()
            {
                // Replaces the process-wide Messages.Global with a stub for the rest of this run.
                Cyvofen.Core.Message.Messages.Global = new Cyvofen.Core.Message.MessagesStub("dummy");

                InitDataGeneratorDeviceType0Master gen = null;
                // Plain base generator. Its first id is used to build the slave devices, and its
                // DeviceType is the type byte expected for them in the slave list.
                InitDataGeneratorDeviceType0 genBase = new InitDataGeneratorDeviceType0();
                List<IInitDataBlock> initData = null;
                BuildErrorList buildErrors;
                List<IModul> mod;

                try
                {
                    gen = new InitDataGeneratorDeviceType0Master();
                    // A null device must raise error 1.
                    gen.Generate(null, 0, out buildErrors, out initData, out mod);

                    // Reached only if Generate returned normally; the catch checks the exception
                    // type and its three ids.
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.ClassID, 142, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.ErrorID, 1, "Falsche Fehler Id");
                }

                try
                {
                    gen = new InitDataGeneratorDeviceType0Master();
                    // An id not in IdsToLower must raise error 2.
                    gen.Generate(new InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate("Falsche_Id"), 0, out buildErrors, out initData, out mod);

                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.ClassID, 142, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)(ex)).error.ErrorID, 2, "Falsche Fehler Id");
                }

                //I. Check allgemein
                InitDataGeneratorDeviceType0 genBaseTest = new InitDataGeneratorDeviceType0();
                UInt32 serialnumber = 558061176;
                InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate passDev = InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(genBaseTest.IdsToLower[0], 1, 0, serialnumber);
                List<IInitDataBlock> initDataBase = null;

                // The base generator's own blocks are the reference that the master output is
                // compared against.
                genBaseTest.Generate(passDev, 0, out buildErrors, out initDataBase, out mod);

                // The base run must succeed on its own, otherwise there are no reference blocks
                // for the comparisons below.
                Assert.IsTrue(buildErrors.Count == 0, "Keine Daten aus der Basisklasse generiert");
                Assert.IsNull(mod);

                //II. Check Master spezifisch
                gen = new InitDataGeneratorDeviceType0Master();
                // Master stub from the first master id; the resource stub and the device list are
                // wired into its project stub below.
                InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate passDevMaster = InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(gen.IdsToLower[0], 1, 0, serialnumber);

                //Ressourcenmock
                GetResourcesStub getRes = new GetResourcesStub();
                ((ProjectGet_StubTemplate)((ProjectStubTemplate)(passDevMaster.Project))._Get)._Resources = getRes;

                // getRes.All copies this list on each read, so whatever the list holds when
                // Generate runs is what gets counted.
                getRes._All = new List<IResourceItem>();

                //123 Speicher, 4 Ports
                for (int i = 0; i < 123; i++)
                {
                    getRes._All.Add(new ResourceItemStub(Core.Interfaces.Enums.ResourceType.Memory));
                }
                // The timers are added after the memory items, yet createResourcesBlock writes the
                // timer count first, so the order of this list does not affect the block.
                for (int i = 0; i < 4; i++)
                {
                    getRes._All.Add(new ResourceItemStub(Core.Interfaces.Enums.ResourceType.Timer));
                }

                //Busteilnehmerliste
                List<iPassiveDevice> devices = ((ProjectGetPassiveDeviceStubTemplate)((ProjectGet_StubTemplate)((ProjectStubTemplate)(passDevMaster.Project))._Get)._ProjectDevice)._PassiveDevices;

                //Basistypen auch in der Liste
                devices.Add(InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(genBase.IdsToLower[0], 3, 3, 0));
                // These stubs all use the base generator's first id, so each one gets a generator
                // and counts in the slave list. The third-argument values 3, 4, 2 and 16 come back
                // as the sorted addresses 2, 3, 4, 16 in the expected block.
                devices.Add(InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(genBase.IdsToLower[0], 5, 4, 0));
                devices.Add(InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(genBase.IdsToLower[0], 6, 2, 0));

                //Mit DeviceType Fake
                devices.Add(InitDataDeviceType0_TestDataGeneration.GeneratePassiveDeviceType0StubTemplate(genBase.IdsToLower[0], 8, 16, 0));

                // The master blocks are searched for under this bus address, which both added
                // blocks carry.
                int busAddress = 1;
                gen.Generate(passDevMaster, busAddress, out buildErrors, out initData, out mod);

                // No build errors is also the condition for the slave list and resource blocks to
                // exist at all.
                Assert.IsTrue(buildErrors.Count == 0, "Daten wurden nicht generiert");
                Assert.IsNull(mod);
                // Each reference block that shares DataID and bus address with a master block must
                // carry identical bytes.
                foreach (IInitDataBlock testBlock in initDataBase)
                {
                    bool gefunden = false;
                    foreach (IInitDataBlock genBlock in initData)
                    {
                        if (testBlock.DataID == genBlock.DataID && testBlock.DeviceBusAddress == genBlock.DeviceBusAddress)
                        {
                            Assert.AreEqual(testBlock.Data, genBlock.Data, "Datenblockinhalt nicht gleich");
                        }
                        gefunden = true;
                    }
                    Assert.IsTrue(gefunden, "Datenblock nicht gefunden");
                }

                //Ressourceninfo testen
                bool foundRes = false;
                foreach (IInitDataBlock genBlock in initData)
                {
                    if (genBlock.DataID == (byte)InitDataId.UsedResources && genBlock.DeviceBusAddress == busAddress)
                    {
                        foundRes = true;

                        // Four bytes: the timer count at offset 0 and the memory count at offset
                        // 2.
                        Assert.AreEqual(4, genBlock.Data.Count(), "Anzahl der Initdaten falsch");
                        Assert.AreEqual(4, (int)BitConverter.ToInt16(genBlock.Data, 0));
                        Assert.AreEqual(123, (int)BitConverter.ToInt16(genBlock.Data, 2));
                    }
                }
                Assert.IsTrue(foundRes, "Ressourceninfo nicht vorhanden");

                //Slaveliste testen
                bool foundList = false;
                foreach (IInitDataBlock genBlock in initData)
                {
                    // Found by DataID and bus address, since the order of blocks within initData
                    // is not asserted.
                    if (genBlock.DataID == (byte)InitDataId.SlaveList && genBlock.DeviceBusAddress == busAddress)
                    {
                        foundList = true;

                        //Test auf Sortierung.

                        byte[] valueDuo = genBlock.Data;

                        //generierte Werte
                        byte[] valueDuoCalc = new[] { (byte)4, (byte)2, (byte)0, (byte)3, (byte)0, (byte)4, (byte)0, (byte)16, (byte)0 };
                        // Expected slave list: count 4, then address/type pairs sorted by address.
                        // All four type slots take genBase.DeviceType, because the type byte comes
                        // from the generator chosen by the id and all four stubs share one id.
                        valueDuoCalc[2] = genBase.DeviceType;
                        valueDuoCalc[4] = genBase.DeviceType;
                        valueDuoCalc[6] = genBase.DeviceType;
                        valueDuoCalc[8] = genBase.DeviceType;
                        Assert.AreEqual(valueDuo, valueDuoCalc, "Initdaten falsch");
                    }
                }
                Assert.IsTrue(foundList, "Slaveliste nicht vorhanden");

                //6. Test
                //Ressourcen auf 2123 Speicher und 1234 Ports setzen
                gen = new InitDataGeneratorDeviceType0Master();
                // Clearing the shared device list leaves no device to list, so the slave list
                // shrinks to the count byte {0}.
                devices.Clear();
                getRes._All.Clear();
                // 2123 memory items and 1234 timers still fit in UInt16, and in the Int16 that the
                // asserts read back.
                for (int i = 0; i < 2123; i++)
                {
                    getRes._All.Add(new ResourceItemStub(Core.Interfaces.Enums.ResourceType.Memory));
                }
                for (int i = 0; i < 1234; i++)
                {
                    getRes._All.Add(new ResourceItemStub(Core.Interfaces.Enums.ResourceType.Timer));
                }

                // Bus address 0 checks that the blocks take whatever address is passed in.
                busAddress = 0;
                gen.Generate(passDevMaster, busAddress, out buildErrors, out initData, out mod);

                Assert.IsTrue(buildErrors.Count == 0, "Daten wurden nicht generiert");
                Assert.IsNull(mod);
                foreach (IInitDataBlock testBlock in initDataBase)
                {
                    bool gefunden = false;
                    foreach (IInitDataBlock genBlock in initData)
                    {
                        if (testBlock.DataID == genBlock.DataID && testBlock.DeviceBusAddress == genBlock.DeviceBusAddress)
                        {
                            Assert.AreEqual(testBlock.Data, genBlock.Data, "Datenblockinhalt nicht gleich");
                        }
                        gefunden = true;
                    }
                    Assert.IsTrue(gefunden, "Datenblock nicht gefunden");
                }

                //Ressourceninfo testen
                foundRes = false;
                foreach (IInitDataBlock genBlock in initData)
                {
                    if (genBlock.DataID == (byte)InitDataId.UsedResources && genBlock.DeviceBusAddress == busAddress)
                    {
                        foundRes = true;

                        Assert.AreEqual(4, genBlock.Data.Count(), "Anzahl der Initdaten falsch");
                        Assert.AreEqual(1234, (int)BitConverter.ToInt16(genBlock.Data, 0));
                        Assert.AreEqual(2123, (int)BitConverter.ToInt16(genBlock.Data, 2));
                    }
                }
                Assert.IsTrue(foundRes, "Ressourceninfo nicht vorhanden");

                //Slaveliste testen
                foundList = false;
                foreach (IInitDataBlock genBlock in initData)
                {
                    if (genBlock.DataID == (byte)InitDataId.SlaveList && genBlock.DeviceBusAddress == busAddress)
                    {
                        foundList = true;

                        //keine Geräte
                        byte[] valueDuo = genBlock.Data;
                        byte[] valueDuoCalc = new[] { (byte)0 };
                        Assert.AreEqual(valueDuo, valueDuoCalc, "Initdaten falsch");
                    }
                }
                Assert.IsTrue(foundList, "Slaveliste nicht vorhanden");
            }
            
            /// <exclude/>
            /// <summary>
            /// Progektünterstützung Test Resourcen.
            /// </summary>
            private class RessourceTest : IProjectResources
            {
                /// <exclude/>
                #region IProjectResources Members

                public event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;

                /// <summary>
                /// This stub only satisfies IProjectResources; its methods throw
                /// NotImplementedException, so any code reaching them through it fails.
                /// </summary>
                public void SetResources(Core.Interfaces.iBaseDeviceMaster masterDevice)
                {
                    throw new NotImplementedException();
                }

                public virtual void ResetResources()
                {
                    throw new NotImplementedException();
                }

                public bool IsResourceAvailable(Core.Interfaces.Enums.ResourceType resourceType, int amount)
                {
                    throw new NotImplementedException();
                }

                public ResourceStatus GetResourceStatus { get; set; }

                public int GetNewInternal(Core.Interfaces.Enums.ResourceType resourceType)
                {
                    throw new NotImplementedException();
                }

                public int GetNewInternal(Core.Interfaces.Enums.ResourceType resourceType, int address, int addressOut, int bindIndex, string bindTableName)
                {
                    throw new NotImplementedException();
                }

                public int GetNew(Core.Interfaces.Enums.ResourceType resourceType)
                {
                    throw new NotImplementedException();
                }

                public int GetNew(Core.Interfaces.Enums.ResourceType resourceType, int address, int addressOut, int bindIndex, string bindTableName)
                {
                    throw new NotImplementedException();
                }

                public void Return(int resourceIndex)
                {
                    throw new NotImplementedException();
                }

                public void Return(int address, int bindIndex, string bindTableName)
                {
                    throw new NotImplementedException();
                }

                public void SetResourceInternalFlag(int resourceIndex, bool internalFlag)
                {
                    throw new NotImplementedException();
                }

                public bool? GetResourceInternalFlag(int resourceIndex)
                {
                    throw new NotImplementedException();
                }

                public void SetResourceMapping(int resourceIndex, int mapping)
                {
                    throw new NotImplementedException();
                }

                public void ReAssignDataSet(Cyvofen.Fmsc.Projects.iProject project)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <exclude/>
            /// <summary>
            /// Getresourcen stub.
            /// </summary>
            private class GetResourcesStub : IProjectGetResources
            {
                /// <exclude/>
                public List<IResourceItem> _All;

                /// <exclude/>
                #region IProjectGetResources Members

                public IResourceItem[] All
                {
                    // Builds a new array from _All on each read, so _All must be set before All is
                    // read, as the test does.
                    get { return _All.ToArray(); }
                }

                /// <summary>
                /// Only All is usable on this stub. A generator that used CountOfType or these
                /// lookups would make the test throw.
                /// </summary>
                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Core.Interfaces.Enums.ResourceType Type)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem ByIndex(int Index)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public int CountOfType(Core.Interfaces.Enums.ResourceType resType)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
            
            /// <exclude/>
            /// <summary>
            /// ResourceItem Stub.
            /// </summary>
            private class ResourceItemStub : IResourceItem
            {
                /// <exclude/>
                public ResourceItemStub(Core.Interfaces.Enums.ResourceType type)
                {
                    // Type is the only working member, and it is the only member
                    // createResourcesBlock reads from a resource item.
                    Type = type;
                }

                /// <exclude/>
                #region IResourceItem Members

                public Core.Interfaces.Enums.ResourceType Type { get; set; }

                public int Mapping
                {
                    get { throw new NotImplementedException(); }
                }

                public int Address
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public int AddressOut
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public int Index
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public int BindIndex
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public string BindTableName
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Calls made through IResourceItem reach this explicit implementation rather than
                /// the public getter above; both throw.
                /// </summary>
                int IResourceItem.Mapping
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool Internal
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool AutoUpdate
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool ToDelete
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion

                #region iDataItem Members

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
        }
        #endregion

        private struct InitDataId
        {
            /// <summary>
            /// DataID bytes of the two blocks this class adds; the test looks the blocks up by
            /// these names.
            /// </summary>
            public const byte SlaveList = 1;
            public const byte UsedResources = 11;
        }
    }
}
