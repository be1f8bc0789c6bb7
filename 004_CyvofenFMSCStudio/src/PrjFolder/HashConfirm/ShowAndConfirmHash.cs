/*
 * Reads the project's hash from the build's project-ID module and the connected device's hash from
 * module 106, then compares the two. GetHashProject only forwards to the build. GetHashDevice
 * starts communication on CPU.One, fetches module 106, stops communication and wraps the module's
 * binary data in a ProjectIdModule, which it keeps in _ProjectIdModul so later calls skip the
 * device. AreHashesEqual calls both getters and compares their first 20 bytes. Nested NUnit
 * fixtures replace the build and the device with stubs that record which module and CPU were
 * requested and in which order the device calls came.
 */
using System;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Core;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build;
using NUnit.Framework;


namespace Cyvofen.FMSCStudio.PrjFolder.HashConfirm
{

    public class ShowAndConfirmHash : IShowAndConfirmHash
    {
        /// <summary>
        /// Cache of the module read from the device. It stays null until GetHashDevice succeeds,
        /// and a failed read leaves it null, so the next call asks the device again.
        /// </summary>
        private IProjectIdModule _ProjectIdModul = null;
        /// <summary>
        /// May be null, in which case GetHashDevice returns null without calling the device.
        /// </summary>
        private IConnectedDevice _Device = null;
        private IBuildMain _BuildMain = null;

        /// <summary>
        /// Stores both dependencies without checking them; nothing is read from the device until
        /// GetHashDevice is first called.
        /// </summary>
        public ShowAndConfirmHash(IBuildMain buildMain, IConnectedDevice device)
        {
            _Device = device;
            _BuildMain = buildMain;
        }

        /// <summary>
        /// Gibt den AS-GUE Hash des selektierten Projektes zurück.
        /// </summary>
        /// <returns></returns>
        public byte[] GetHashProject()
        {
            // Read again on every call and not cached, so a change to the build's project-ID
            // module is seen at once.
            return _BuildMain.Modul_ProjectID.ProjectHash;
        }

        /// <summary>
        /// Gibt den AS-GUE Hash aus dem ProjectID-Modul des angeschlossenen Gerätes zurück
        /// </summary>
        /// <returns>ProjectHash/CRC für ProjectID-Modul</returns>
        public byte[] GetHashDevice()
        {
            /// Projektmodul vom Gerät laden
            if (_ProjectIdModul == null)
            {
                // The tests build their fake module data with the same number, appended as
                // BitConverter.GetBytes(106u).
                uint moduleToSearch = 106;

                // Any exception from the device calls or from parsing the module data becomes a
                // null result instead of propagating.
                try
                {
                    if (_Device == null)
                    {
                        return null;
                    }
                    // Communication is started before GetModule and stopped right after it; the
                    // tests check exactly this Start, GetModule, Stop sequence.
                    _Device.StartCortexCommunication(CPU.One);
                    IModul module;
                    // The returned Error is not inspected; only whether module comes back null
                    // decides the outcome.
                    _Device.GetModule(moduleToSearch, out module);
                    _Device.StopCortexCommunication();
                    if (module != null)
                    {
                        // Parses the raw module bytes. The tests build them as 20 hash bytes, then
                        // the module number, then a CRC, and expect ProjectHash to return those
                        // same 20 bytes.
                        _ProjectIdModul = new ProjectIdModule(module.BinData, ProjectIdModule.SourceType.BinaryData);
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            // Reached only once the cache is set, by this call or an earlier one, so a repeated
            // call makes no device access.
            return _ProjectIdModul.ProjectHash;
        }

        /// <summary>
        /// Vergleicht den AS-GÜE Hash aus dem Projekt- und Projekt-ID-Modul
        /// </summary>
        /// <returns>True wenn gleich, sonst false</returns>
        public bool AreHashesEqual()
        {
            //AS-GÜE Hash des Projektes
            byte[] hashPrj = GetHashProject();

            //AS-GÜE Hash des angeschlossenen Gerätes
            byte[] hashDevice = GetHashDevice();

            // A missing device, a missing module or a failed read all make the hashes count as
            // different instead of throwing.
            if (hashDevice == null)
            {
                return false;
            }

            //HashCheckValue (erstes Feld im Hash-Datenarray = Checksumme)
            for (int i = 0; i < 20; i++)
            {
                // Compares byte by byte and stops at the first mismatch; bytes after index 19 are
                // never looked at. Example: with a project hash of twenty 12s and a device hash of
                // twenty 31s, index 0 already differs and false is returned.
                if (hashPrj[i] != hashDevice[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Nested inside the class, so the tests can also set the private _Device field.
        /// </summary>
        [TestFixture]
        class TestShowAndConfirmHash
        {
            /// <summary>
            /// Returns whatever BuildMainStub the test places in Test_BuildMain.
            /// </summary>
            class ProjectFolderStub : ProjectFolderStubTemplateEmpty
            {
                public BuildMainStub Test_BuildMain;
                public override IBuildMain BuildMain
                {
                    get
                    {
                        return Test_BuildMain;
                    }
                }
            }

            /// <summary>
            /// Lets a test choose the project-ID module that GetHashProject reads through
            /// Modul_ProjectID.
            /// </summary>
            class BuildMainStub : BuildMainStubTemplateEmpty
            {
                public ProjectIdModulStub Test_ProjectIdModul;
                public override IProjectIdModule Modul_ProjectID
                {
                    get
                    {
                        return Test_ProjectIdModul;
                    }
                }
            }

            class ProjectIdModulStub : ProjectIdModuleStubTemplateEmpty
            {
                /// <summary>
                /// Starts as twenty zero bytes; tests either replace the array or fill it in place.
                /// </summary>
                public byte[] Test_ProjectHash = new byte[20];
                public override byte[] ProjectHash
                {
                    get
                    {
                        return Test_ProjectHash;
                    }
                }
            }

            /// <summary>
            /// Supplies fixed bytes as BinData, which GetHashDevice passes into the ProjectIdModule
            /// constructor.
            /// </summary>
            class modulStub : Modul_StubTemplate
            {
                public byte[] Test_BinData;

                public modulStub()
                {
                }
                public modulStub(byte[] testDaten)
                {
                    Test_BinData = testDaten;
                }

                /// <summary>
                /// das Daten-Array des Moduls
                /// </summary>
                public override byte[] BinData
                {
                    get { return Test_BinData; }
                }
            }

            /// <summary>
            /// Logs every call in OrderList and remembers the requested module number and CPU, so
            /// tests can check what GetHashDevice asked for and in which order.
            /// </summary>
            class ConnectedDeviceStub : ConnectedDeviceStubTemplate
            {
                public uint CountGetModuleCalled;
                public uint Nr;
                public IModul Test_Module;
                public CPU cpu;

                public override Error StartCortexCommunication(CPU cpu)
                {
                    OrderList.Add("StartCortexCommunication");
                    this.cpu = cpu;
                    return null;
                }

                public override Error GetModule(uint nr, out IModul mod)
                {
                    // Counting the calls lets a test prove that a second GetHashDevice call is
                    // served from the cache.
                    ++CountGetModuleCalled;
                    OrderList.Add("GetModule");
                    Nr = nr;
                    // Hands back Test_Module unchanged; leaving it null simulates a device that
                    // lacks the module.
                    mod = Test_Module;
                    return null;
                }

                public override bool StopCortexCommunication()
                {
                    OrderList.Add("StopCortexCommunication");
                    return true;
                }

                public override void Refresh()
                {
                    // Logged like the other calls, so an unexpected Refresh would break the count
                    // of three calls that the device-hash test expects.
                    OrderList.Add("Refresh");
                }
                public System.Collections.Generic.List<string> OrderList = new System.Collections.Generic.List<string>();
            }

            /// <summary>
            /// Helpers that build 20-byte hash arrays and fake module images for the tests.
            /// </summary>
            class ByteArrays
            {
                public byte[] ProjectHash = new byte[20];
                public byte[] DeviceHash = new byte[20];

                /// <summary>
                /// Overwrites all 20 bytes of the existing array instead of creating a new one, so
                /// any stub already holding this array sees the new values.
                /// </summary>
                public void setProjectHash(byte data)
                {
                    for (int i = 0; i < 20; i++)
                        ProjectHash[i] = data;
                }
                public void setDeviceHash(byte data)
                {
                    for (int i = 0; i < 20; i++)
                        DeviceHash[i] = data;
                }

                public byte[] GenerateRandomFakeByteArray(uint arrayLength)
                {
                    byte[] batch = new byte[arrayLength];
                    // The Random is created unseeded, so the generated contents cannot be
                    // reproduced from run to run.
                    Random rng = new Random();
                    rng.NextBytes(batch);
                    return batch;
                }

                public byte[] GenerateBinaryDataWithRandomContent(uint lengthWithoutOverhead)
                {
                    // Builds a raw module image: a random payload, then module number 106, then a
                    // CRC appended by BinaryData.
                    BinaryData data = new BinaryData();
                    data.Add(GenerateRandomFakeByteArray(lengthWithoutOverhead));
                    data.AddModuleNr(106);
                    data.AddCRC();
                    return data.ToByteArray();
                }
            }

            /// <summary>
            /// Projekt- und Modul-Hash müssen identisch sein
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_GetProjectHash()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                modulStub mod = new modulStub();
                device.Test_Module = mod;
                ByteArrays data = new ByteArrays();
                data.setProjectHash(12);
                modul.Test_ProjectHash = data.ProjectHash;

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);

                //Test
                Assert.AreEqual(data.ProjectHash, testObject.GetHashProject(), "Hash Project nicht korrekt");

                data.setProjectHash(24);
                // setProjectHash refilled the same array the stub already holds, so the stub
                // returned twenty 24s even before this assignment.
                modul.Test_ProjectHash = data.ProjectHash;
                //Aufruf
                testObject = new ShowAndConfirmHash(project, device);

                //Test
                Assert.AreEqual(data.ProjectHash, testObject.GetHashProject(), "Hash Project nicht korrekt");
            }

            /// <summary>
            /// Projekt- und Modul-Hash müssen identisch sein
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_GetDeviceHash()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                modulStub mod = new modulStub();
                ByteArrays data = new ByteArrays();
                data.setDeviceHash(12);
                // Module image for the device stub: twenty 12s as the hash, the number 106 as four
                // bytes, then a CRC.
                BinaryData binData = new BinaryData(data.DeviceHash);
                binData.Add(BitConverter.GetBytes(106u));
                binData.AddCRC();
                mod.Test_BinData = binData.ToByteArray();
                device.Test_Module = mod;

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);

                // First call, which goes to the device stub; its results are checked below.
                byte[] helper = testObject.GetHashDevice();

                //wurde das richtige Modul gesucht
                Assert.AreEqual(106, device.Nr, "Falsche Modulnummer gesucht worden");
                //wurde auf richtige CPU zugegriffen
                Assert.AreEqual(device.cpu, CPU.One, "Zugriff auf falsche CPU");
                //wurde das Modul geladen
                Assert.AreEqual(device.CountGetModuleCalled, 1, "Daten wurden noch nicht vom Gerät geladen");
                // NUnit compares arrays element by element, so this checks the content and not the
                // reference.
                Assert.AreEqual(data.DeviceHash, helper, "Hash nicht identisch");
                //wurden die korrekten Befehle aufgerufen
                Assert.AreEqual(device.OrderList.Count, 3, "Falsche Anzahl Aufrufe");
                Assert.AreEqual(device.OrderList[0], "StartCortexCommunication", "Falsche Aufrufreifenfolge");
                Assert.AreEqual(device.OrderList[1], "GetModule", "Falsche Aufrufreifenfolge");
                Assert.AreEqual(device.OrderList[2], "StopCortexCommunication", "Falsche Aufrufreifenfolge");

                helper = testObject.GetHashDevice();
                //wurde das Modul bereits geladen und muss nicht erneut geladen werden
                Assert.AreEqual(device.CountGetModuleCalled, 1, "Daten wurden bereits vom Gerät geladen");
                Assert.AreEqual(data.DeviceHash, helper, "Hash nicht identisch");
            }

            /// <summary>
            /// Kein Projekt-ID-Modul gefunden
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_GetDeviceHash_NoModulFound()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                // GetModule will return a null module, which GetHashDevice must report as a null
                // hash.
                device.Test_Module = null;

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);
                byte[] helper = testObject.GetHashDevice();

                //ist der Hash null
                Assert.IsNull(helper, "Hash ist nicht null");
            }
            /// <summary>
            /// Gerät nicht angeschlossen
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_GetDeviceHash_DeviceNotAvailable()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                device.Test_Module = null;

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);
                // Possible because the fixture is nested in ShowAndConfirmHash. With no device,
                // GetHashDevice returns before any stub method is called.
                testObject._Device = null;
                byte[] helper = testObject.GetHashDevice();

                //ist der Hash null
                Assert.IsNull(helper, "Hash ist nicht null");
            }

            /// <summary>
            /// Projekt-Hash und Modul-Hash nicht identisch
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_HashNotEqual()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                modulStub mod = new modulStub();
                device.Test_Module = mod;
                ByteArrays data = new ByteArrays();
                data.setProjectHash(12);
                modul.Test_ProjectHash = data.ProjectHash;
                // A device hash of twenty 31s against a project hash of twenty 12s, so the first
                // compared byte already differs.
                data.setDeviceHash(31);
                BinaryData binData = new BinaryData(data.DeviceHash);
                binData.Add(BitConverter.GetBytes(106u));
                binData.AddCRC();
                mod.Test_BinData = binData.ToByteArray();

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);

                //Test
                Assert.IsFalse(testObject.AreHashesEqual(), "Hashes sind identisch");

            }

            /// <summary>
            /// Projekt-Hash und Modul-Hash identisch
            /// </summary>
            [Test]
            public void TestShowAndConfirmHash_HashEqual()
            {
                //daten schreiben
                ByteArrays data = new ByteArrays();
                // Both sides get twenty 12s, so all 20 comparisons in AreHashesEqual match.
                data.setProjectHash(12);
                data.setDeviceHash(12);
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                modul.Test_ProjectHash = data.ProjectHash;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                modulStub mod = new modulStub();
                BinaryData binData = new BinaryData(data.DeviceHash);
                binData.Add(BitConverter.GetBytes(106u));
                binData.AddCRC();
                mod.Test_BinData = binData.ToByteArray();
                device.Test_Module = mod;

                //Aufruf
                ShowAndConfirmHash testObject = new ShowAndConfirmHash(project, device);

                //Test
                Assert.IsTrue(testObject.AreHashesEqual(), "Hashes sind nicht identisch");
            }

            [Test]
            public void TestShowAndConfirmHash_ShowHash()
            {
                //daten schreiben
                BuildMainStub project = new BuildMainStub();
                ProjectIdModulStub modul = new ProjectIdModulStub();
                project.Test_ProjectIdModul = modul;
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                modulStub mod = new modulStub();
                device.Test_Module = mod;

                //Aufruf
                new ShowAndConfirmHash(project, device);
                //die Ausgabe der Hashes auf die Konsole wird nicht getestet
                ByteArrays data = new ByteArrays();
                data.setProjectHash(24);
                data.setDeviceHash(56);
            }

            [Test]
            public void TestShowAndConfirmHash_GetHash()
            {
                //daten schreiben
                ProjectIdModulStub modul = new ProjectIdModulStub();
                // Fills the stub's existing twenty-byte hash with 1s in place.
                for (int i = 0; i < 20; i++)
                {
                    modul.Test_ProjectHash[i] = 1;
                }
                BuildMainStub project = new BuildMainStub();
                project.Test_ProjectIdModul = modul;
                // ProjectFolderStub hands out this BuildMainStub through its BuildMain property.
                ProjectFolderStub folder = new ProjectFolderStub();
                folder.Test_BuildMain = project;
            }

            [Test]
            public void TestShowAndConfirmHash_CorrectDeviceHash()
            {
                //daten schreiben
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                // A real ProjectIdModule built from twenty bytes with the enum's default
                // SourceType; its BinData is then wrapped in a Modul for the device stub.
                ProjectIdModule prjIdM = new ProjectIdModule(new byte[] {1,2,3,4,5,6,7,8,9,16,17,18,19,20,21,22,23,24,25,32}, default(ProjectIdModule.SourceType));
                Modul mod = new Modul(prjIdM.BinData);
                device.Test_Module = mod;
            }
        }
    }
}
