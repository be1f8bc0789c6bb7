/*
 * Holds a main project that owns a list of combination projects and a verification project, loads
 * all of them from one compressed data stream and writes them back in the same order. The load
 * constructor decodes the main dataset first and then builds combinations from the rest of the
 * stream until fewer than eight bytes remain, while GetDataSetModul writes the main bytes followed
 * by each combination's bytes. Display flags, read-only mode, debug display, page format,
 * highlight cancelling and the clean state are pushed down from the main project to its
 * combinations, and a combination's change event marks the main project changed. The
 * router-finished handler turns a routed grid path into net segments, merging nets or taking a new
 * one. A nested NUnit fixture runs these paths with recording subclasses of the project and of its
 * collaborators.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.BaseObjects.Resources;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.CyraBex.VerificationProject;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Errorhandling;
using Assert = NUnit.Framework.Assert;

namespace Cyvofen.Fmsc.Projects
{
    public class MainProject : ProjectWithVerification, IMainProject, IMainProjectReadOnlyAccess
    {
        /// <summary>
        /// Loaded once per process from the assembly's manifest resources by its exact resource
        /// name; GetManifestResourceStream returns null when no resource carries that name. This
        /// single static stream is handed to the ErrorConfig of every instance.
        /// </summary>
        private static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Built anew for every MainProject instance, each time from the same static stream above
        /// together with the given name and number.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 217);

        /// <summary>
        /// Built at the end of either constructor from the global message text; Draw paints it only
        /// while _ShowDemoOverlay is true.
        /// </summary>
        private FormattedText _DemoOverlayText;
        /// <summary>
        /// Read only by Draw and false by default, so no overlay is drawn until ShowDemoOverlay is
        /// set.
        /// </summary>
        private bool _ShowDemoOverlay;
        /// <summary>
        /// The query object behind GetMain, GetMainCore, Get and GetCore. It wraps
        /// _pProjectDataSet, so it has to be created after that dataset is filled and before
        /// RecoverData runs, because the RecoverData override reads through GetMain.
        /// </summary>
        private IProjectGetMain _Get;

        /// <summary>
        /// Nested inside MainProject so the tests can read and assign private and protected members
        /// such as _Get, _pProjectDataSet and attachCombination, which C# allows for nested types.
        /// </summary>
        [NUnit.Framework.TestFixture]
        public class TestMainProject
        {
            /// <summary>
            /// Runs before each test: the three static wrappers replace the app-settings reader and
            /// the 7-Zip calls used by ProjectDataModul, and the global application configuration
            /// gets two entries for the current page height and width.
            /// </summary>
            [NUnit.Framework.SetUp]
            public void TestMainProject_Setup()
            {
                ProjectDataModul._AppSettingsReaderWrap = new ProjectDataModulAppSettingsReaderTest();
                ProjectDataModul._SevenZipCompressorWrap = new ProjectDataModulSevenZipCompressorTest();
                ProjectDataModul._SevenZipExtractorWrap = new ProjectDataModulSevenZipEtractortest();

                Core.ApplicationConfiguration.ApplicationConfig.Instanz = new appConfigStub()
                {
                    Test_Entries = {     new Core.ApplicationConfiguration.Entry("Workspace_PageHeightCurrent", "15")
                                       , new Core.ApplicationConfiguration.Entry("Workspace_PageWidthCurrent", "16")
                                    }
                };

            }

            /// <summary>
            /// Application configuration whose Entrys list is the public Test_Entries field, so the
            /// collection initializer in the setup adds straight into the list that Entrys returns.
            /// </summary>
            private class appConfigStub : Core.ApplicationConfiguration.AppConfigStubTemplateEmpty
            {
                public override List<Core.ApplicationConfiguration.Entry> Entrys
                {
                    get
                    {
                        return Test_Entries;
                    }
                }
                public List<Core.ApplicationConfiguration.Entry> Test_Entries = new List<Core.ApplicationConfiguration.Entry>();
            }

            /// <summary>
            /// Subclass that records the arguments of overridable calls and returns preset values.
            /// The load constructor of MainProject calls createVerificationMainProject,
            /// attachCombination and RecoverData, which run these overrides; C# runs the field
            /// initializers of this class before the base constructor, so the lists and flags below
            /// already exist at that point.
            /// </summary>
            private class testMainProject : MainProject
            {
                /// <summary>
                /// Forwards to the load constructor, which calls the overrides below while it runs.
                /// </summary>
                public testMainProject(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, ILog log, IProjectDataModul mainData, IVerificationProjectDataModul verificationData, iBaseObjectProvider baseObjectProviderCombinations, int projectVersion, out List<String> missingObjects)
                    : base(baseObjectProvider, layout, fieldSize, log, mainData, verificationData, baseObjectProviderCombinations, projectVersion, out missingObjects)
                { }
                public byte[] Test_GetDataSetAsByteArray;
                public bool Test_GetDataSetAsByteArray_Parameter_withCRC = true;
                /// <summary>
                /// Records the withCRC flag and returns the preset array instead of serializing the
                /// dataset, which lets Test_GetDataSetModul predict the output bytes.
                /// </summary>
                public override byte[] GetDataSetAsByteArray(bool withCRC)
                {
                    Test_GetDataSetAsByteArray_Parameter_withCRC = withCRC;
                    return Test_GetDataSetAsByteArray;
                }

                /// <summary>
                /// Forwards to the new-project constructor.
                /// </summary>
                public testMainProject(iBaseObjectProvider baseObjectProvider, iBaseObjectProvider baseObjectProviderCombinations, iBaseLayout layout, Size fieldSize, ILog log)
                    : base(baseObjectProvider, baseObjectProviderCombinations, layout, fieldSize, log)
                { }

                public iBaseObjectProvider Test_createVerificationMainProject_Bop;
                public IVerificationProjectDataModul Test_createVerificationMainProject_PDM;
                /// <summary>
                /// Static because the base constructor calls createVerificationMainProject before a
                /// test could assign any instance field; set it before constructing the project.
                /// </summary>
                public static IVerificationMain Test_createVerificationMainProject_Return;
                protected override IVerificationMain createVerificationMainProject(iBaseObjectProvider bop, iBaseObjectProvider bopCombi, IVerificationProjectDataModul verificationPDM, int projectVersion)
                {
                    Test_createVerificationMainProject_Bop = bop;
                    Test_createVerificationMainProject_PDM = verificationPDM;
                    return Test_createVerificationMainProject_Return;
                }
                public bool Test_RecoverData_Called;
                public List<String> Test_RecoverData_Missing = new List<string>();
                public bool Test_RecoverData_Return = true;
                /// <summary>
                /// Marks the call and by default reports success with an empty list, so the load
                /// constructor takes its success branch.
                /// </summary>
                public override bool RecoverData(out List<string> missingObjects)
                {
                    missingObjects = Test_RecoverData_Missing;
                    Test_RecoverData_Called = true;
                    return Test_RecoverData_Return;
                }

                public int Test_handler_CombiIOListChanged_CallCount;
                /// <summary>
                /// Only counts calls; no combination IO list is read.
                /// </summary>
                public override void handler_CombinationProject_CombinationIOListChanged(object sender, iPassiveBaseContent[] passiveCombinationIOs)
                {
                    Test_handler_CombiIOListChanged_CallCount++;
                }

                public iDataItem Test_Update_itemToUpdate;
                /// <summary>
                /// Keeps the item and returns a new UpdateResult without touching the dataset.
                /// </summary>
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    Test_Update_itemToUpdate = itemToUpdate;
                    return new UpdateResult();
                }

                /// <summary>
                /// Exposes the protected dataset so tests can count its Settings rows.
                /// </summary>
                public ProjectDataSet TestGetDataSet
                {
                    get
                    {
                        return _pProjectDataSet;
                    }
                }

                public List<ICombinationProject> Test_attachCombination_CombiList = new List<ICombinationProject>();
                public bool Test_attachCombination_Override = true;
                /// <summary>
                /// With the default flag true the combination is only recorded: no events are
                /// subscribed and CombinationProjects stays unchanged. With the flag false the real
                /// attachCombination runs.
                /// </summary>
                protected override void attachCombination(ICombinationProject combiProject)
                {
                    if (Test_attachCombination_Override)
                    {
                        Test_attachCombination_CombiList.Add(combiProject);
                    }
                    else
                    {
                        base.attachCombination(combiProject);
                    }
                }
            }

            /// <summary>
            /// Combination whose serialized bytes are preset, with a settable IsChanged and three
            /// events that nothing in the fixture raises.
            /// </summary>
            private class CombinationProjectStub : CombinationProjectStubTemplateEmpty
            {
                public byte[] Test_GetDataSetAsByteArray;
                public bool Test_GetDataSetAsByteArray_Parameter_withCRC = true;
                public override byte[] GetDataSetAsByteArray(bool withCRC)
                {
                    Test_GetDataSetAsByteArray_Parameter_withCRC = withCRC;
                    return Test_GetDataSetAsByteArray;
                }

                public override bool IsChanged
                {
                    get;
                    set;
                }

                public override event DelegateCombinationInputListChanged EventCombinationInputListChanged;
                public override event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;
                public override event DelegateProjectIsChanged EventProjectIsChanged;
            }

            private class ProjectDataModulAppSettingsReaderTest : Core.Wrappers.IAppSettingsReader
            {
                /// <summary>
                /// Returns an empty string for every key and type.
                /// </summary>
                public object GetValue(string key, Type type)
                {
                    return "";
                }
            }

            /// <summary>
            /// Moves bytes through one buffer whose size is the length outStream has on entry,
            /// without running 7-Zip; the format, level and method properties are only stored.
            /// </summary>
            private class ProjectDataModulSevenZipCompressorTest : Core.Wrappers.ISevenZipCompressor
            {
                public SevenZip.OutArchiveFormat ArchiveFormat { get; set; }
                public SevenZip.CompressionLevel CompressionLevel { get; set; }
                public SevenZip.CompressionMethod CompressionMethod { get; set; }
                public void CompressStream(Stream inStream, Stream outStream)
                {
                    byte[] buffer = new byte[outStream.Length];
                    inStream.Read(buffer, 0, buffer.Length);
                    outStream.Write(buffer, 0, buffer.Length);
                }
                public void SetLibraryPath(string libraryPath)
                { }
            }

            /// <summary>
            /// Same buffer copy as the compressor above; the index argument is ignored.
            /// </summary>
            private class ProjectDataModulSevenZipEtractortest : Core.Wrappers.ISevenZipExtractor
            {
                public void SetLibraryPath(string libraryPath)
                { }
                public void ExtractFile(Stream inStream, int index, Stream outStream)
                {
                    byte[] buffer = new byte[outStream.Length];
                    inStream.Read(buffer, 0, buffer.Length);
                    outStream.Write(buffer, 0, buffer.Length);
                }
            }

            /// <summary>
            /// Counts each read and appends each assigned value, so a test can check that the main
            /// project forwarded every assignment in order.
            /// </summary>
            private class Test_SetShowConnections_CombinationStub : CombinationProjectStubTemplateEmpty
            {
                public int count_get = 0;
                public override bool ShowConnections
                {
                    get
                    {
                        count_get++;
                        return true;
                    }
                    set
                    {
                        count_set.Add(value);
                    }
                }
                public List<bool> count_set = new List<bool>();
            }

            /// <summary>
            /// Same recording scheme as the ShowConnections class above, applied to ShowGridLines.
            /// </summary>
            private class Test_SetShowGridLines_CombinationStub : CombinationProjectStubTemplateEmpty
            {
                public int count_get = 0;
                public override bool ShowGridLines
                {
                    get
                    {
                        count_get++;
                        return true;
                    }
                    set
                    {
                        count_set.Add(value);
                    }
                }
                public List<bool> count_set = new List<bool>();
            }

            private class PassiveBaseContentStub : Core.Interfaces.PassiveBaseContentStubTemplate { }

            /// <summary>
            /// Resource whose Type and Quantity come from public fields set by the test.
            /// </summary>
            private class BaseResourceStub : BaseResourcesStubTemplateEmpty
            {
                public ResourceType TestType;
                public int TestQuantity;
                public override ResourceType Type
                {
                    get
                    {
                        return TestType;
                    }
                }
                public override int Quantity
                {
                    get
                    {
                        return TestQuantity;
                    }
                }
            }
            /// <summary>
            /// Counts Find calls, keeps the last requested id and returns the first listed object
            /// with that Id, or null when none matches.
            /// </summary>
            private class MainBaseObjectProviderStub : Core.Interfaces.BaseObjectProviderStubTemplate
            {
                public List<IBaseIdObject> TEST_zuLieferndesBaseList = new List<IBaseIdObject>();
                public int TEST_countFind = 0;
                public string TEST_beiFindAngefragteId = "";
                public override IBaseIdObject Find(string baseObjectID)
                {
                    TEST_countFind++;
                    TEST_beiFindAngefragteId = baseObjectID;
                    return TEST_zuLieferndesBaseList.Find(b => { return b.Id == baseObjectID; });
                }

            }
            private class BaseObjectProviderStub : Core.Interfaces.BaseObjectProviderStubTemplate
            {
                public override iBaseObject[] AllBaseObjects { get; set; }
            }

            /// <summary>
            /// Keeps the argument only when it is a System.Data.DataSet; any other object is
            /// ignored.
            /// </summary>
            private class undoStub : Core.Interfaces.ProjectInterfaces.Undo.UndoStubTemplateEmpty
            {
                public System.Data.DataSet Test_SetDataSetConnection;
                public override void SetDataSetConnection(object dataSet)
                {
                    if (dataSet is System.Data.DataSet) Test_SetDataSetConnection = (System.Data.DataSet)dataSet;
                }
            }

            private class BaseLayoutStub : BaseLayoutStubTemplate
            { }

            /// <summary>
            /// Every member throws NotImplementedException and neither event is raised, so a test
            /// passing this log fails with that exception if the code it runs writes to the log.
            /// </summary>
            private class LogStub : ILog
            {
                public bool IsProgramTerminationPending
                {
                    get { throw new NotImplementedException(); }
                }

                public string[] Messages(LoggingLevel lvl)
                {
                    throw new NotImplementedException();
                }

                public event Action Event_CrashDumpRequest;

                public event EventHandler_NewLoggingMessage Event_NewLoggingMessage;

                public void Add(object sender, string message, LoggingLevel level)
                {
                    throw new NotImplementedException();
                }

                public void AddException(Exception e, bool programTermination)
                {
                    throw new NotImplementedException();
                }

                public void Clear()
                {
                    throw new NotImplementedException();
                }
            }
            /// <summary>
            /// Marks that Decompress was called and hands back the preset stream as the main
            /// project data.
            /// </summary>
            private class ProjectDataModulStub : ProjectDataModulStubTemplateEmpty
            {
                public bool Test_Decompress_Called;
                public MemoryStream Test_Decompress_Return;
                public override MemoryStream Decompress()
                {
                    Test_Decompress_Called = true;
                    return Test_Decompress_Return;
                }
            }
            /// <summary>
            /// Same as the class above, for the verification data.
            /// </summary>
            private class VerificationProjectDataModulStub : VerificationProjectDataModulStubTemplateEmpty
            {
                public bool Test_Decompress_Called;
                public MemoryStream Test_Decompress_Return;
                public override MemoryStream Decompress()
                {
                    Test_Decompress_Called = true;
                    return Test_Decompress_Return;
                }
            }

            /// <summary>
            /// Converter that, on each SetProjectData call, ensures the configured dataset has one
            /// Settings row, moves the stream to the position listed for this call and names that
            /// row from the matching entry. ConfigureDataset must run first, and both arrays need
            /// an entry for every call because the call count indexes them.
            /// </summary>
            private class Modul_DataSet_ConverterStub : Modul_DataSet_ConverterStubTemplate
            {
                public MemoryStream Test_SetProjectData_MsDataset;
                public int Test_SetProjectData_CallCount;
                public long[] Test_SetProjectData_Position;
                public string[] Test_SetProjectData_Name;
                public System.Data.DataSet Test_ProjectDataset;
                public override bool SetProjectData(object sender, MemoryStream msDataSet)
                {
                    var pds = Test_ProjectDataset as Projects.ProjectDataSet;
                    if (pds.Settings.Count == 0)
                    {
                        var newRow = pds.Settings.NewSettingsRow();
                        pds.Settings.AddSettingsRow(newRow);
                    }

                    Test_SetProjectData_MsDataset = msDataSet;
                    // Position and name come from the arrays at the current call count, then the
                    // count advances; the method returns false on every call.
                    msDataSet.Position = Test_SetProjectData_Position[Test_SetProjectData_CallCount];
                    ((Projects.ProjectDataSet)Test_ProjectDataset).Settings[0].Name = Test_SetProjectData_Name[Test_SetProjectData_CallCount];
                    Test_SetProjectData_CallCount++;
                    return false;
                }
                public override void ConfigureDataset(System.Data.DataSet projectDataSet)
                {
                    Test_ProjectDataset = projectDataSet;
                }
            }

            private class VerificationCombinationStub : Core.Interfaces.VerificationProjectInterfaces.VerificationCombinationStubTemplateEmpty
            {
                public override string Name
                {
                    get;
                    set;
                }
            }
            /// <summary>
            /// Returns the preset collection as its combination list and ignores inserts.
            /// </summary>
            private class VerificationMainStub : Core.Interfaces.VerificationProjectInterfaces.VerificationMainStubTemplateEmpty
            {
                public ObservableCollection<ICombinationCore> Test_CombinationProjects;
                public override ObservableCollection<ICombinationCore> CombinationProjects
                {
                    get
                    {
                        return Test_CombinationProjects;
                    }
                }
                public override void InsertToDataBase(iDataItem[] toInsert)
                {
                }
            }

            /// <summary>
            /// Returns the listed resources as a new array on every read.
            /// </summary>
            private class BaseDeviceMasterStub : BaseDeviceMasterStubTemplate
            {
                public List<iBaseResources> Test_BaseResources = new List<iBaseResources>();
                public override iBaseResources[] Resources
                {
                    get
                    {
                        return Test_BaseResources.ToArray();
                    }
                }
            }

            private class BaseObjectStub : BaseObjectStubTemplate { }

            private class ProjectResourcesStub : ProjectResourcesStubTemplate
            {
                /// <summary>
                /// Accepts the master device and changes nothing.
                /// </summary>
                public override void SetResources(iBaseDeviceMaster masterDevice)
                { }
            }

            /// <summary>
            /// Resource whose type and quantity are fixed by the constructor.
            /// </summary>
            private class BaseResourcesStub : BaseResourcesStubTemplateEmpty
            {
                public ResourceType Test_Type;
                public int Test_Quantity;
                public BaseResourcesStub(ResourceType type, int quantity)
                {
                    Test_Type = type;
                    Test_Quantity = quantity;
                }

                public override ResourceType Type
                {
                    get
                    {
                        return Test_Type;
                    }
                }

                public override int Quantity
                {
                    get
                    {
                        return Test_Quantity;
                    }
                }
            }
            private class MainProjectStub : MainProjectStubTemplateEmpty { }
            private class BaseCombinationStub : BaseCombinationStubTemplate { }

            /// <summary>
            /// Checks the concatenation order of GetDataSetModul: the main project's 9 bytes, then
            /// combi1's 8, then combi2's 19, 36 bytes in all. The expected stream comes from
            /// compressing and decompressing that same sequence with a fresh ProjectDataModul, so
            /// both sides pass through the wrappers installed by the setup.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_GetDataSetModul()
            {
                // The constructors read the overlay text from Messages.Global, so each test sets
                // it before creating a project.
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                BaseLayoutStub bl = new BaseLayoutStub();
                BaseObjectProviderStub bop = new BaseObjectProviderStub();
                BaseObjectProviderStub bopCombi = new BaseObjectProviderStub();
                Size size = Size.Empty;
                LogStub log = new LogStub();

                byte[] testA = new byte[] { 10, 25, 36, 45, 10, 2, 3, 14, 58 };
                byte[] testB = new byte[] { 9, 58, 62, 7, 125, 200, 8, 77 };
                byte[] testC = new byte[] { 45, 8, 5, 3, 1, 85, 96, 45, 145, 36, 25, 87, 42, 15, 95, 75, 36, 91, 73 };

                var test = new List<byte>();
                test.AddRange(testA);
                test.AddRange(testB);
                test.AddRange(testC);

                testMainProject mainprj = new testMainProject(bop, bopCombi, bl, size, log);
                mainprj.Test_GetDataSetAsByteArray = testA;
                CombinationProjectStub combi1 = new CombinationProjectStub();
                combi1.Test_GetDataSetAsByteArray = testB;
                CombinationProjectStub combi2 = new CombinationProjectStub();
                combi2.Test_GetDataSetAsByteArray = testC;

                // Added straight to the collection, bypassing attachCombination, because only the
                // byte order is under test.
                mainprj.CombinationProjects.Add(combi1);
                mainprj.CombinationProjects.Add(combi2);

                // Execution
                var res = mainprj.GetDataSetModul();

                //Asert
                var expectedStream = res.Decompress();
                var testModul = new ProjectDataModul();
                testModul.Compress(test.ToArray());
                var testStream = testModul.Decompress();

                Assert.AreEqual(testStream.Length, expectedStream.Length, "ergebnisslängen nicht gleich");
                // Reads both streams in step; the length assertion above keeps the reads within
                // the test stream.
                while (expectedStream.Position < expectedStream.Length)
                {
                    byte b1 = (byte)testStream.ReadByte();
                    byte b2 = (byte)expectedStream.ReadByte();
                    Assert.AreEqual(b1, b2);
                }
            }

            /// <summary>
            /// Checks the new-project constructor: providers kept, collections and query object
            /// created, IsChanged false and exactly one Settings row in the dataset.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Konstruktor()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                BaseLayoutStub bl = new BaseLayoutStub();
                BaseObjectProviderStub bop = new BaseObjectProviderStub();
                BaseObjectProviderStub bopCombi = new BaseObjectProviderStub();
                Size size = Size.Empty;
                LogStub log = new LogStub();

                int resourceTimer = 2;
                // Master device with one Memory resource of quantity 2, placed among the base
                // objects the constructor can see.
                BaseDeviceMasterStub masterTestStub = new BaseDeviceMasterStub() { Id = "Cyvofen_Id_Dev_0_Master" };
                masterTestStub.Test_BaseResources.Add(new BaseResourcesStub(ResourceType.Memory, resourceTimer));
                bop.AllBaseObjects = new iBaseObject[] { new BaseObjectStub(), masterTestStub };

                //Execution
                testMainProject EUT = new testMainProject(bop, bopCombi, bl, size, log);

                //Assert
                Assert.AreEqual(bop, EUT.BaseObjectProvider, "Base Konstruktor wurde nicht aufgerufen");
                Assert.NotNull(EUT.CombinationProjects, "Liste der Combinations muss instanziert werden");
                Assert.NotNull(EUT.VerificationProject, "VErificationProject soll erstellt werden");
                Assert.NotNull(EUT.GetMain, "Instanz von ProjectGet wurde nicht erstellt");
                Assert.IsInstanceOf(typeof(ProjectGetMain), EUT.GetMain, "ProjectGet Instanz is von falschen Typ");
                Assert.AreEqual(bopCombi, EUT.BaseObjectProviderCombinations, "BaseObjectProviderCombinations wurde nicht in MainProject gesichert");
                Assert.IsFalse(EUT.IsChanged, "Is changed muss false melden");
                Assert.AreEqual(1, EUT.TestGetDataSet.Settings.Rows.Count);
            }

            /// <summary>
            /// Loads a main stream holding three serialized projects. The first, MainPrj, is
            /// consumed as the main project's own data by the real converter, and the loop in the
            /// constructor turns the other two into combinations, so attachCombination must be
            /// recorded expected.Length - 1 = 2 times.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Konstruktor_load()
            {
                // Das ""Einladen"" muss es immer geben !!!!
                BaseLayoutStub bl = new BaseLayoutStub();
                ProjectDataModulStub dataMain = new ProjectDataModulStub();
                VerificationProjectDataModulStub dataVeri = new VerificationProjectDataModulStub();
                BaseObjectProviderStub bop = new BaseObjectProviderStub();
                BaseObjectProviderStub bopCombi = new BaseObjectProviderStub();
                // The combination provider holds one base combination for the loaded combinations
                // to use.
                bopCombi.AllBaseObjects = new iBaseObject[] { new BaseCombinationStub() };
                Size size = Size.Empty;
                LogStub log = new LogStub();

                // Combination Daten erstellen
                VerificationCombinationStub verifiPrjCombiStub = new VerificationCombinationStub();

                string[] expected = new string[] { "MainPrj", "combi1", "combi2" };
                // The main data stream is built from real CombinationProject datasets without CRC,
                // the layout the load loop reads.
                dataMain.Test_Decompress_Return = createCombinationsAsMemoryStream(bopCombi, bl, size, log, verifiPrjCombiStub, expected);
                dataVeri.Test_Decompress_Return = new MemoryStream();

                VerificationMainStub verifiPrjStub = new VerificationMainStub();
                // One verification combination per name, returned as the verification project's
                // combination list and passed to the loaded combinations.
                verifiPrjStub.Test_CombinationProjects = createVerificationCombinations(bopCombi, bl, size, log, verifiPrjCombiStub, expected);


                // Vorbereitungen Abgeschlossen
                // ACT
                Core.Message.Messages.Global = new Core.Message.MessagesStub("dfg");
                testMainProject.Test_createVerificationMainProject_Return = verifiPrjStub;
                List<String> missingItems;
                testMainProject EUT = new testMainProject(bop, bl, size, log, dataMain, dataVeri, bopCombi, 1, out missingItems);

                // Assert
                Assert.AreSame(bop, EUT.BaseObjectProvider, "BaseObjectprovider wurde nicht gespeichert");
                Assert.AreSame(bopCombi, EUT.BaseObjectProviderCombinations, "BaseObjectprovider der Combination wurde nicht gespeichert");
                Assert.AreSame(dataVeri, EUT.Test_createVerificationMainProject_PDM, "Falsches VerificationProjectDataModul für createVerification");
                Assert.IsTrue(dataMain.Test_Decompress_Called, "Decompress Methode in ProjectDataModul wurde nicht angerufen");
                Assert.AreEqual(bop, EUT.Test_createVerificationMainProject_Bop, "Die Methode createVerificationMainProject wurde mit falschen Wert der Parameter-1 angerufen");
                Assert.AreEqual(dataVeri.Test_Decompress_Return, ((VerificationProjectDataModulStub)EUT.Test_createVerificationMainProject_PDM).Test_Decompress_Return, "Die Methode createVerificationMainProject wurde mit falschen Wert der Parameter-2 angerufen");

                Assert.AreEqual(expected.Length - 1, EUT.Test_attachCombination_CombiList.Count, "attachCombination-Methode wurde falsch Mal aufgerufen");
                // Recorded entry i - 1 is paired with expected[i], because the first serialized
                // project became the main project and not a combination.
                for (int i = 1; i < EUT.Test_attachCombination_CombiList.Count; i++)
                {
                    ICombinationProject result = EUT.Test_attachCombination_CombiList[i - 1];
                    Assert.AreEqual(expected[i], result.Name, "Falsche Name Eigenschaft in der Combination");
                    Assert.AreSame(bopCombi, result.BaseObjectProvider, "Falsche BaseObjectProvider Eigenschaft in der Combination");
                    Assert.AreSame(bl, result.Layout, "Falsche Layout Eigenschaft in der Combination");
                    Assert.AreEqual(size, result.FieldSize, "Falsche FieldSize Eigenschaft in der Combination");
                    Assert.AreSame(log, result.Log, "Falsche Log Eigenschaft in der Combination");
                    Assert.IsInstanceOf(typeof(VerificationCombinationProject), result.VerificationProject);
                }
                Assert.IsTrue(EUT.Test_RecoverData_Called, "Die Methode RecoverData wurde nicht angerufen");

                Assert.NotNull(EUT.GetMain, "Instanz von ProjectGet wurde nicht erstellt");
                Assert.IsInstanceOf(typeof(ProjectGetMain), EUT.GetMain, "ProjectGet Instanz is von falschen Typ");
                Assert.IsFalse(EUT.IsChanged, "Is changed muss false melden");
                Assert.AreEqual(1, EUT.TestGetDataSet.Settings.Rows.Count);
            }

            /// <summary>
            /// Serializes one CombinationProject per name, each owned by an empty main project, and
            /// joins the byte arrays with BinaryData into a stream positioned at 0.
            /// </summary>
            private MemoryStream createCombinationsAsMemoryStream(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, System.Windows.Size fieldSize, ILog log, IVerificationCombination verificationPrj, string[] combiNames)
            {
                BinaryData combiData = new BinaryData();
                IMainProject main = new MainProjectStub();
                for (int i = 0; i < combiNames.Length; i++)
                {
                    CombinationProject item = new CombinationProject(main, baseObjectProvider, layout, fieldSize, log, verificationPrj) { Name = combiNames[i] };
                    combiData.Add(item.GetDataSetAsByteArray(false));
                }

                MemoryStream mscombi = new MemoryStream(combiData.ToByteArray());
                mscombi.SetLength(mscombi.Length);
                return mscombi;
            }
            /// <summary>
            /// Creates one VerificationCombinationProject per name, in the same order as the
            /// serialized combinations.
            /// </summary>
            private ObservableCollection<ICombinationCore> createVerificationCombinations(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, System.Windows.Size fieldSize, ILog log, IVerificationCombination verificationPrj, string[] combiNames)
            {
                ObservableCollection<ICombinationCore> retVal = new ObservableCollection<ICombinationCore>();
                for (int i = 0; i < combiNames.Length; i++)
                {
                    VerificationCombinationProject itemVeriPrj = new VerificationCombinationProject(baseObjectProvider);
                    itemVeriPrj.Name = combiNames[i];

                    retVal.Add(itemVeriPrj);

                }
                return retVal;
            }

            /// <summary>
            /// Assigns true, false, true, true and expects all four values, in order, on each of
            /// the three combinations, which shows that the setter forwards every assignment,
            /// repeated values included.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_SetShowConnections()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                MainProject EUT = new MainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());
                EUT.CombinationProjects.Add(new Test_SetShowConnections_CombinationStub());
                EUT.CombinationProjects.Add(new Test_SetShowConnections_CombinationStub());
                EUT.CombinationProjects.Add(new Test_SetShowConnections_CombinationStub());

                EUT.ShowConnections = true;
                EUT.ShowConnections = false;
                EUT.ShowConnections = true;
                EUT.ShowConnections = true;

                foreach (var item in EUT.CombinationProjects)
                {
                    var testCombi = item as Test_SetShowConnections_CombinationStub;
                    Assert.AreEqual(4, testCombi.count_set.Count, "Falsche Anzahl von Sets im Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[0], "Falscher Wert im Set[0] von Combination Project");
                    Assert.AreEqual(false, testCombi.count_set[1], "Falscher Wert im Set[1] von Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[2], "Falscher Wert im Set[2] von Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[3], "Falscher Wert im Set[3] von Combination Project");
                }
            }
            /// <summary>
            /// Same check as Test_SetShowConnections, applied to ShowGridLines.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_SetShowGridLines()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                MainProject EUT = new MainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());
                EUT.CombinationProjects.Add(new Test_SetShowGridLines_CombinationStub());
                EUT.CombinationProjects.Add(new Test_SetShowGridLines_CombinationStub());
                EUT.CombinationProjects.Add(new Test_SetShowGridLines_CombinationStub());

                EUT.ShowGridLines = true;
                EUT.ShowGridLines = false;
                EUT.ShowGridLines = true;
                EUT.ShowGridLines = true;

                foreach (var item in EUT.CombinationProjects)
                {
                    var testCombi = item as Test_SetShowGridLines_CombinationStub;
                    Assert.AreEqual(4, testCombi.count_set.Count, "Falsche Anzahl von Sets im Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[0], "Falscher Wert im Set[0] von Combination Project");
                    Assert.AreEqual(false, testCombi.count_set[1], "Falscher Wert im Set[1] von Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[2], "Falscher Wert im Set[2] von Combination Project");
                    Assert.AreEqual(true, testCombi.count_set[3], "Falscher Wert im Set[3] von Combination Project");
                }
            }

            /// <summary>
            /// The master offers 25 memory and 18 timer units; the dataset lists a passive device
            /// with DeviceNr 0 and three resource rows, two of type Memory and one of type Timer.
            /// After RecoverData the project must report usage 2 and 1, and free counts of 25 - 2 =
            /// 23 and 18 - 1 = 17.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_RecoverData()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                // Vor
                MainBaseObjectProviderStub bope = new MainBaseObjectProviderStub();
                BaseDeviceMasterStub baseMaster = new BaseDeviceMasterStub();
                baseMaster.Id = "Cyvofen_Id_Dev_0_Master";
                BaseResourceStub baseResource = new BaseResourceStub();
                baseResource.TestType = ResourceType.Memory;
                baseResource.TestQuantity = 25;
                baseMaster.Test_BaseResources.Add(baseResource);
                baseResource = new BaseResourceStub();
                baseResource.TestType = ResourceType.Timer;
                baseResource.TestQuantity = 18;
                baseMaster.Test_BaseResources.Add(baseResource);

                bope.TEST_zuLieferndesBaseList.Add(baseMaster);

                BaseLayoutStub layout = new BaseLayoutStub();
                var EUT = new MainProject(bope, bope, layout, new System.Windows.Size(10, 10), new Log(LoggingLevel.ALL));

                ProjectDataSet pds = new ProjectDataSet();
                int devicenr = 0;
                // DeviceNr 0 is what RecoverData searches for, and the id matches the master that
                // the provider returns.
                pds.PassiveDevices.AddPassiveDevicesRow("Cyvofen_Id_Dev_0_Master", devicenr, "");
                pds.Settings.AddSettingsRow("");
                pds.Resources.AddResourcesRow(ResourceType.Memory, -1, 2, 2, "ActivePorts", 1, true);
                pds.Resources.AddResourcesRow(ResourceType.Timer, -1, 3, 2, "ActivePorts", 1, true);
                pds.Resources.AddResourcesRow(ResourceType.Memory, -1, 2, 2, "ActivePorts", 2, true);

                // Replaces the dataset and rebuilds _Get on it, because RecoverData reads through
                // GetMain and the _Get made in the constructor still wraps the old dataset.
                EUT._pProjectDataSet = pds;
                EUT._Get = new ProjectGetMain(pds, EUT);

                // Execution
                List<String> missing;
                var result = EUT.RecoverData(out missing);

                // Assert
                Assert.IsTrue(result, "Recover failed");
                Assert.AreEqual(0, missing.Count, "missing found");
                var resStat = EUT.Resources.GetResourceStatus;
                Assert.AreEqual(25 - 2, resStat.MemoryQuantity - resStat.MemoryUsage, "Memory falsche Anzahl");
                Assert.AreEqual(18 - 1, resStat.TimerQuantity - resStat.TimerUsage, "Falsche Timeranzahl");
                Assert.AreEqual(2, resStat.MemoryUsage, "Falsche Memory usage");
                Assert.AreEqual(1, resStat.TimerUsage, "Falsche Timer usage");
            }

            /// <summary>
            /// Setting IsChanged to true must raise EventProjectIsChanged.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_SetTrue()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());

                // Starts from false so that setting true is a real change.
                if (EUT.IsChanged)  // false abklären
                    EUT.IsChanged = false;

                bool isRaised = false;
                EUT.EventProjectIsChanged += (sender =>
                {
                    isRaised = true;
                });
                var value = true;

                // ActIcv
                EUT.IsChanged = value;

                // Assert
                Assert.AreEqual(value, EUT.IsChanged, "Wert muss nicht geändert sein");
                Assert.IsTrue(isRaised, "Als Wert wird auf TRUE verändert, ein Ereigniss soll ausgelöst werden");
            }

            /// <summary>
            /// Setting IsChanged to false must raise nothing and must clear IsChanged on each
            /// attached combination.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_SetFalse()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());
                var value = true;
                if (!EUT.IsChanged) // TRUE abklären
                    EUT.IsChanged = value;

                // Combinationen erstellen
                for (int i = 0; i < 2; i++)
                {
                    CombinationProjectStub test = new CombinationProjectStub() { IsChanged = value };
                    EUT.CombinationProjects.Add(test);
                }

                bool isRaised = false;
                EUT.EventProjectIsChanged += (sender =>
                {
                    isRaised = true;
                });

                // ACT
                value = false;
                EUT.IsChanged = value;

                // Assert
                Assert.AreEqual(value, EUT.IsChanged, "Wert muss geändert sein");
                Assert.IsFalse(isRaised, "Als Wert wird auf FALSE verändert, kein Ereigniss soll ausgelöst werden");
                foreach (iProject item in EUT.CombinationProjects)
                {
                    Assert.AreEqual(value, item.IsChanged, "IsChanged in Combination muss auf FALSE gesetzt werden");
                }
            }
            /// <summary>
            /// Assigning the current value, false after construction, must raise nothing; the
            /// setter has no equality check, so this holds because the false path never raises the
            /// event.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_IsChanged_NoValueChange()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());

                bool isRaised = false;
                EUT.EventProjectIsChanged += (sender =>
                {
                    isRaised = true;
                });

                var value = EUT.IsChanged;

                // ActIcv
                EUT.IsChanged = value;

                // Assert
                Assert.AreEqual(value, EUT.IsChanged, "Wert muss nicht geändert sein");
                Assert.IsFalse(isRaised, "Als Wert wird nicht verändert, kein Ereigniss soll ausgelöst werden");
            }

            /// <summary>
            /// NewCombination must register a verification combination with the given name in the
            /// verification project and attach a combination of the same name. The combination
            /// provider holds one BaseCombinationStub.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NewCombination()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                BaseObjectProviderStub BOP = new BaseObjectProviderStub();
                BOP.AllBaseObjects = new iBaseObject[] { new BaseCombinationStub() };
                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), BOP, new BaseLayoutStub(), Size.Empty, new LogStub());

                string someName = "someName";

                // ACT
                var result = EUT.NewCombination(someName);

                // The verification combination is read back from the verification project's list.
                var resultVeri = EUT.VerificationProject.CombinationProjects.FirstOrDefault() as VerificationCombinationProject;

                // Assert
                Assert.NotNull(resultVeri, "VerificationCombinationProject wurde nicht erstellt");
                Assert.AreEqual(someName, resultVeri.Name, "Name wurde nicht gesetzt");

                Assert.NotNull(result, "Neue Combination wurde nicht erstellt");
                Assert.AreEqual(someName, result.Name, "Name wurde nicht gesetzt");

                // With the default override the attachment is only recorded, so
                // CombinationProjects stays empty here.
                Assert.AreSame(result, EUT.Test_attachCombination_CombiList[0], "Die methode attachCombination wurde nicht angerufen");
            }

            [NUnit.Framework.Test]
            public void Test_ImportCombination()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                // Prepare
                BaseObjectProviderStub BOP = new BaseObjectProviderStub();
                BOP.AllBaseObjects = new iBaseObject[] { new BaseCombinationStub() };
                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), BOP, new BaseLayoutStub(), Size.Empty, new LogStub());

                string someName = "someName";
                CombinationProject combiPrj = EUT.NewCombination(someName);
                combiPrj.Name = "TestCombi";
                // Both lists are emptied so that ImportCombination alone has to put the entries
                // back.
                EUT.CombinationProjects.Clear();
                EUT.VerificationProject.CombinationProjects.Clear();
                EUT.Test_attachCombination_Override = true;


                // ACT
                EUT.ImportCombination(combiPrj);

                // Assert
                Assert.IsTrue(EUT.Test_attachCombination_CombiList.Contains(combiPrj), "Combi not found");
                Assert.IsTrue(EUT.VerificationProject.CombinationProjects.Contains(combiPrj.VerificationProject), "VerifikationsKombinationsProjekt nicht im Verifikationshauptprojekt gefunden");
            }

            /// <summary>
            /// Runs the real attachCombination and checks by reflection that the handlers are
            /// registered on all three events and that the combination was added to the list.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_attachCombination()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                // Prepare
                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());

                EUT.Test_attachCombination_Override = false;

                // Execution 
                CombinationProjectStub combi1 = new CombinationProjectStub();
                EUT.attachCombination(combi1);

                // Assert
                bool test = Core.Testing.EventTester.IsHandlerRegisteredToEvent(combi1, "EventCombinationInputListChanged", "handler_CombinationProject_CombinationIOListChanged");
                Assert.IsTrue(test, "Die Methode wurde nicht auf Ereigniss angemeldet");
                test = Core.Testing.EventTester.IsHandlerRegisteredToEvent(combi1, "EventCombinationOutputListChanged", "handler_CombinationProject_CombinationIOListChanged");
                Assert.IsTrue(test, "Die Methode wurde nicht auf Ereigniss angemeldet");
                test = Core.Testing.EventTester.IsHandlerRegisteredToEvent(combi1, "EventProjectIsChanged", "handler_CombinationProject_IsChanged");
                Assert.IsTrue(test, "Die Methode wurde nicht auf Ereigniss angemeldet");

                Assert.Contains(combi1, EUT.CombinationProjects, "CombinationProject wurde nicht der Liste hinzugefügt");
            }

            /// <summary>
            /// Calling the private handler with a null sender must set IsChanged to true; the
            /// handler does not read the sender.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_handler_CombinationProject_IsChanged()
            {
                Core.Message.Messages.Global = new Core.Message.MessagesStub("m");

                // Prepare
                testMainProject EUT = new testMainProject(new BaseObjectProviderStub(), new BaseObjectProviderStub(), new BaseLayoutStub(), Size.Empty, new LogStub());

                var value = true;
                EUT.IsChanged = !value;

                // ACT
                EUT.handler_CombinationProject_IsChanged(null);

                // Assert
                Assert.AreEqual(value, EUT.IsChanged, "IsChanged-Eigenschaft wurde nicht gesetzt");
            }

        }

        /// <summary>
        /// Disposes the base first, then detaches every entry that implements ICombinationProject.
        /// The loop walks a ToArray copy because detachCombination removes items from
        /// CombinationProjects, and changing an ObservableCollection while a foreach runs over it
        /// throws InvalidOperationException. Entries without that interface stay in the list.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();

            var list = CombinationProjects.ToArray();
            foreach (var item in list)
            {
                ICombinationProject ic = item as ICombinationProject;
                if (ic != null)
                    detachCombination(item as ICombinationProject);
            }
        }

        /// <summary>
        /// Provider handed to every combination this project creates or loads; only the
        /// constructors set it.
        /// </summary>
        public Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderCombinations
        {
            get;
            private set;
        }
        /// <summary>
        /// Combinations owned by this project, in the order GetDataSetModul writes them.
        /// attachCombination adds entries and wires their events; adding to the collection directly
        /// skips that wiring.
        /// </summary>
        public ObservableCollection<ICombinationCore> CombinationProjects
        {
            get;
            private set;
        }

        /// <summary>
        /// NewCombination, ImportCombination and RemoveCombinationProject add or remove its
        /// combination entries alongside CombinationProjects.
        /// </summary>
        public IVerificationMain VerificationProject
        {
            get;
            private set;
        }


        /// <summary>
        /// Creates an empty project. CombinationProjects must exist before IsChanged is set to
        /// false, because the false path of the setter walks that collection. The verification
        /// project gets only the main provider, and Messages.Global must be set beforehand since
        /// the overlay text is read from it.
        /// </summary>
        public MainProject(iBaseObjectProvider baseObjectProvider, iBaseObjectProvider baseObjectProviderCombinations, iBaseLayout layout, Size fieldSize, ILog log)
            : base(baseObjectProvider, layout, fieldSize, log)
        {
            CombinationProjects = new ObservableCollection<ICombinationCore>();
            VerificationProject = new VerificationMainProject(baseObjectProvider);
            // Wraps the dataset that is already present once the base constructor has run.
            _Get = new ProjectGetMain(_pProjectDataSet, this);

            // Für handling auf der Main
            BaseObjectProviderCombinations = baseObjectProviderCombinations;

            IsChanged = false;

            // Demo overlay text: invariant culture, left to right, bold in the default font family
            // at size 100, gray with alpha 150 of 255.
            _DemoOverlayText = new FormattedText(Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_Workspace_Overlay_DemoUse"), System.Globalization.CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily(), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 100, new SolidColorBrush(Color.FromArgb(150, 150, 150, 150)));
        }

        /// <summary>
        /// Rebuilds a saved project. The verification project is built first from its own data,
        /// because each loaded combination receives a copy of its combination list. The main data
        /// stream holds the main dataset followed by serialized combinations, the layout that
        /// GetDataSetModul writes.
        /// </summary>
        public MainProject(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, ILog log, IProjectDataModul mainDataPDM, IVerificationProjectDataModul verificationDataPDM, iBaseObjectProvider baseObjectProviderCombinations, int projectVersion, out List<String> missingObjects)
            : base(baseObjectProvider, layout, fieldSize, log)
        {
            CombinationProjects = new ObservableCollection<ICombinationCore>();
            BaseObjectProviderCombinations = baseObjectProviderCombinations;
            VerificationProject = createVerificationMainProject(baseObjectProvider, baseObjectProviderCombinations, verificationDataPDM, projectVersion);

            MemoryStream msDataSet = mainDataPDM.Decompress();
            // Cleared before the converter reads the main dataset into the same table.
            _pProjectDataSet.Settings.Rows.Clear();

            var modul = new Modul_DataSet_Converter(log, projectVersion);
            modul.ConfigureDataset(_pProjectDataSet);
            // The loop below continues from wherever this call leaves msDataSet.Position, so the
            // converter has to stop at the end of the main dataset.
            modul.SetProjectData(this, msDataSet);

            var missingCombi = new List<String>();

            // Runs while at least 8 bytes remain: with Length 100, Position 92 gives 99 < 100 and
            // reads another combination, while Position 93 gives 100 < 100 and stops. Each
            // CombinationProject constructor must advance Position, otherwise the loop never ends.
            while (msDataSet.Position + 7 < msDataSet.Length)
            {
                List<String> miss = null;
                // The shared converter and stream are passed on, so each combination reads its
                // dataset from the current position.
                var combi = new CombinationProject(this, baseObjectProviderCombinations, layout, fieldSize, log, projectVersion, VerificationProject.CombinationProjects.ToList(), msDataSet, modul, out miss);

                // Only combinations without missing objects are attached; the others are dropped
                // and their missing names merged into missingCombi, each name once.
                if (miss.Count == 0)
                    attachCombination(combi);
                else
                {
                    foreach (var item in miss)
                    {
                        if (!missingCombi.Contains(item))
                        {
                            missingCombi.Add(item);
                        }
                    }
                }
            }

            // Created only now, after the dataset is filled, and before RecoverData, whose
            // override reads GetMain.
            _Get = new ProjectGetMain(_pProjectDataSet, this);

            List<String> missingObj;
            // The project is marked clean only when RecoverData succeeds and no combination
            // reported missing objects; IsChanged = false also clears each attached combination's
            // flag. On failure the flag is left as it is and the recovery misses are merged into
            // the same list without duplicates.
            if (RecoverData(out missingObj) && missingCombi.Count == 0)
            {
                IsChanged = false;
                if (projectVersion == 8)
                {
                    var allAct = GetMain.ActiveConnector.All();
                    foreach (var item in allAct)
                    {
                        var baseActive = baseObjectProvider.Find(item.Id) as iBaseConnector;
                        var baseTyp = baseActive.HardwareType;
                        var actTyp = item.HardwareType;
                    }
                }
                // Older data is brought forward: projects below version 8 copy all passive ports
                // into the verification database, and those below version 6 also copy all app
                // config items, so a version 5 project runs both inserts.
                if (projectVersion < 8)
                {
                    var allPassives = GetMain.PassivePort.All();
                    VerificationProject.InsertToDataBase(allPassives.ToArray());
                }
                if (projectVersion < 6)
                {
                    var allItems = GetMain.AppConfigItem.All();
                    VerificationProject.InsertToDataBase(allItems.ToArray());
                }


            }
            else
            {
                foreach (var item in missingObj)
                {
                    if (!missingCombi.Contains(item))
                        missingCombi.Add(item);
                }
            }

            // The caller receives the combined list; in the success branch it is empty.
            missingObjects = missingCombi;

            // Same overlay text as in the other constructor.
            _DemoOverlayText = new FormattedText(Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_Workspace_Overlay_DemoUse"), System.Globalization.CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(new FontFamily(), FontStyles.Normal, FontWeights.Bold, FontStretches.Normal), 100, new SolidColorBrush(Color.FromArgb(150, 150, 150, 150)));
        }

        // Kan für Unit-Tests auch virtuell gesetzt und "übersteuert" werden
        protected virtual IVerificationMain createVerificationMainProject(iBaseObjectProvider baseObjectProvider, iBaseObjectProvider baseObjectProviderCombinations, IVerificationProjectDataModul verificationPDM, int projectVersion)
        {
            // Called from the load constructor before the main data is read, so an override runs
            // before the derived constructor's body.
            return new VerificationMainProject(baseObjectProvider, baseObjectProviderCombinations, verificationPDM, projectVersion);
        }

        /// <summary>
        /// Only stored; the setter requests no repaint, so the overlay appears or disappears at the
        /// next Draw.
        /// </summary>
        public bool ShowDemoOverlay
        {
            get
            {
                return _ShowDemoOverlay;
            }
            set
            {
                _ShowDemoOverlay = value;
            }
        }

        /// <summary>
        /// Built once in the constructor, so the text is the message resolved at that time.
        /// </summary>
        public FormattedText DemoOverlayText
        {
            get
            {
                return _DemoOverlayText;
            }
        }

        /// <summary>
        /// Setting true raises EventProjectIsChanged on every assignment, even when the flag was
        /// already true. Setting false raises nothing but clears IsChanged on each combination; the
        /// foreach casts every entry to ICombinationProject, so any other entry type throws
        /// InvalidCastException. Combinations report their own changes upward through
        /// handler_CombinationProject_IsChanged.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return _IsChanged;
            }
            set
            {
                _IsChanged = value;
                if (_IsChanged)
                    OnEventProjectIsChanged(this);
                else
                {
                    foreach (ICombinationProject cp in CombinationProjects)
                        cp.IsChanged = false;
                }
            }
        }

        /// <summary>
        /// GetMain, GetMainCore, Get and GetCore all return the same _Get object under different
        /// interfaces.
        /// </summary>
        public IProjectGetMain GetMain
        {
            get
            {
                return _Get;
            }
        }
        public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
        {
            get
            {
                return _Get;
            }
        }
        public override iProjectGet Get
        {
            get
            {
                return _Get;
            }
        }

        public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
        {
            get
            {
                return _Get;
            }
        }

        /// <summary>
        /// Every assignment goes to the base and to each entry that implements ICombinationProject,
        /// with no check whether the value changed; other entries are skipped.
        /// </summary>
        public override bool ShowConnections
        {
            get
            {
                return base.ShowConnections;
            }
            set
            {
                base.ShowConnections = value;
                // Für alle anderen Combinations
                foreach (ICombinationCore combi in CombinationProjects)
                {
                    var c = combi as ICombinationProject;
                    if (c != null)
                        c.ShowConnections = value;
                }
                return;
            }
        }

        /// <summary>
        /// Same forwarding as ShowConnections, for grid lines.
        /// </summary>
        public override bool ShowGridLines
        {
            get
            {
                return base.ShowGridLines;
            }
            set
            {
                base.ShowGridLines = value;
                // Für alle anderen Combinations
                foreach (ICombinationCore combi in CombinationProjects)
                {
                    var c = combi as ICombinationProject;
                    if (c != null)
                        c.ShowGridLines = value;
                }
                return;
            }
        }

        /// <summary>
        /// Acts only on a real change. Only entries of the concrete type CombinationProject receive
        /// the value, and OnEventReadOnlyModeChanged fires after all of them are updated.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                if (_ReadOnly != value)
                {
                    _ReadOnly = value;
                    // Für alle anderen Combinations
                    foreach (ICombinationCore combi in CombinationProjects)
                    {
                        var ourCombi = combi as CombinationProject;
                        if (ourCombi != null)
                            ourCombi.ReadOnly = value;
                    }
                    OnEventReadOnlyModeChanged(_ReadOnly);
                }
            }
        }

        /// <summary>
        /// The verification project serves as this project's verification core.
        /// </summary>
        public override IProjectCore VerificationCore
        {
            get
            {
                return VerificationProject;
            }
        }

        /// <summary>
        /// The overlay is drawn before the base drawing, so in a DrawingContext the project content
        /// drawn afterwards lies on top where they overlap. It starts at the top of the repaint
        /// area, shifted right by the field width: a left edge of 0 and a width of 10 put it at x =
        /// 10.
        /// </summary>
        public override void Draw(DrawingContext drawingContext, Rect areaToRepaint
                          , DrawingContext overViewContext = null, double? overViewFactor = null)
        {
            if (_ShowDemoOverlay)
            {
                drawingContext.DrawText(_DemoOverlayText, new Point(areaToRepaint.Left + FieldSize.Width, areaToRepaint.Top));
            }
            base.Draw(drawingContext, areaToRepaint, overViewContext, overViewFactor);
        }

        /// <summary>
        /// Cancels highlights on this project, then on every combination; each entry must implement
        /// iProject for the foreach cast.
        /// </summary>
        public override void CancelAllHighlight()
        {
            base.CancelAllHighlight();

            foreach (iProject iProject in this.CombinationProjects)
            {
                iProject.CancelAllHighlight();
            }
        }

        /// <summary>
        /// The format is applied to the main project first and then to each combination, so all of
        /// them share one page format.
        /// </summary>
        public override void SetPageFormat(Project.PageFormats format)
        {
            base.SetPageFormat(format);
            foreach (iProject iProject in this.CombinationProjects)
            {
                iProject.SetPageFormat(format);
            }
        }

        /// <summary>
        /// Writes the main dataset followed by each combination's dataset, all without CRC and in
        /// list order, into one byte list and compresses it; the load constructor reads this layout
        /// back. Every entry must implement ICombinationProject because of the foreach cast.
        /// </summary>
        public IProjectDataModul GetDataSetModul()
        {
            List<byte> allBytes = new List<byte>();
            allBytes.AddRange(GetDataSetAsByteArray(false));
            foreach (ICombinationProject project in this.CombinationProjects)
            {
                allBytes.AddRange(project.GetDataSetAsByteArray(false));
            }

            var modul = new ProjectDataModul();
            modul.Compress(allBytes.ToArray());

            return modul;
        }

        /// <summary>
        /// For a known combination: marks every passive combination item of the same name for
        /// deletion and updates them, detaches the combination, removes its verification entry and
        /// raises the combinations-changed event. A combination that is not in the list throws
        /// NotImplementedException.
        /// </summary>
        public void RemoveCombinationProject(ICombinationProject combinationProject)
        {
            if (CombinationProjects.Contains(combinationProject))
            {
                var tableObjects = GetMain.PassiveCombination.ByName(combinationProject.Name);
                // Update only runs when at least one item carries the combination's name.
                if (tableObjects.Count > 0)
                {
                    foreach (var item in tableObjects)
                    {
                        item.ToDelete = true;
                    }
                    Update(tableObjects.ToArray());
                }

                detachCombination(combinationProject);

                VerificationProject.CombinationProjects.Remove(combinationProject.VerificationProject);
                OnEventCombinationsChanged(this);
            }
            else
                throw new NotImplementedException("Kombination hat einen Owner, Hauptprojekt kennt die Kombination aber nicht");
        }

        /// <summary>
        /// The verification combination is created and registered first so it can be handed to the
        /// new CombinationProject. Both carry the given name, and duplicate names are not checked.
        /// The field size is set to 10 by 10, independent of this project's FieldSize.
        /// </summary>
        public CombinationProject NewCombination(string combinationName)
        {
            VerificationCombinationProject newItem = new VerificationCombinationProject(BaseObjectProviderCombinations);
            newItem.Name = combinationName;
            VerificationProject.CombinationProjects.Add(newItem);

            CombinationProject combiPrj = new CombinationProject(this, BaseObjectProviderCombinations, Layout, new Size(10, 10), Log, newItem);
            combiPrj.Name = combinationName;
            attachCombination(combiPrj);
            return combiPrj;
        }

        /// <summary>
        /// Registers the combination's existing verification project and attaches the combination;
        /// with no duplicate check, importing the same combination twice adds both entries twice.
        /// </summary>
        public void ImportCombination(ICombinationProject combinationPrj)
        {
            VerificationProject.CombinationProjects.Add(combinationPrj.VerificationProject);
            attachCombination(combinationPrj);
        }

        /// <summary>
        /// Acts only on a real change. Each entry is cast to Project, so every combination must
        /// derive from Project. A repaint is requested only while the router is not running.
        /// </summary>
        public override bool ShowDebugData
        {
            get
            {
                return _ShowDebugData;
            }
            set
            {
                if (ShowDebugData != value)
                {
                    _ShowDebugData = value;
                    foreach (var item in CombinationProjects)
                    {
                        ((Project)item).ShowDebugData = value;
                    }
                    if (!RouterRunning)
                    {
                        OnEventProjectRepaint(this);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the base recovery, which fills missingObjects, then looks for the passive device
        /// with DeviceNr 0. If the base provider knows it as an iBaseDeviceMaster, its resources
        /// are loaded into Resources; otherwise its short info is added to the list once. Without a
        /// device 0 nothing is added. The result is true only when the list is empty, whatever the
        /// base call returned.
        /// </summary>
        public override bool RecoverData(out List<String> missingObjects)
        {
            base.RecoverData(out missingObjects);

            // MasterDevice suchen
            var allMaster = new List<iPassiveDevice>(GetMain.PassiveDevice.All());
            // List.Find returns the first device with number 0.
            var masterDevice = allMaster.Find(d => { return d.DeviceNr == 0; });
            if (masterDevice != null)
            {
                var master = BaseObjectProvider.Find(masterDevice.Id) as iBaseDeviceMaster;
                if (master != null)
                    Resources.SetResources(master);
                else
                {
                    string info = getShortInfoFromId(masterDevice.Id);
                    if (!missingObjects.Contains(info))
                        missingObjects.Add(info);
                }
            }

            return missingObjects.Count == 0;
        }

        /// <summary>
        /// Subscribed to each attached combination's EventProjectIsChanged; marking the main
        /// project changed raises its own event in turn, so a change in a combination reaches the
        /// main project's listeners.
        /// </summary>
        private void handler_CombinationProject_IsChanged(object sender)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Turns a finished route into net data. result is the grid path from start to end;
        /// startNet and targetNet are the nets at its ends, with -1 meaning none. Only a Router
        /// sender is handled, and StartNextRouter is called for it even when the path is empty, so
        /// the queue keeps going.
        /// </summary>
        protected override void handler_Router_Finished(Object sender, string name, List<GridPoint> result
                                      , GridPoint startPoint, int startNet
                                    , GridPoint endPoint, int targetNet)
        {
            Router routerObj = sender as Router;
            if (routerObj != null)
            {
                if (result.Count > 0)
                {
                    bool sourceFixed = false;
                    bool startPointIstFix = false;
                    bool endPointIstFix = false;

                    int useNet = -1;
                    List<IActiveNetSegment> neueSegmente = new List<IActiveNetSegment>();
                    List<IActiveNetSegment> segmente = new List<IActiveNetSegment>();
                    List<iActiveConnector> connectoren = new List<iActiveConnector>();

                    // The first and last path points decide which connectors and segments sit at
                    // the two ends.
                    iActiveConnector activeConnectorStartPoint = Get.ActiveConnector.AtGridPoint(result[0]);
                    iActiveConnector activeConnectorEndPoint = Get.ActiveConnector.AtGridPoint(result[result.Count - 1]);

                    var startPointSegments = Get.ActiveNetSegment.AtGridPoint(result[0]);
                    var endPointSegments = Get.ActiveNetSegment.AtGridPoint(result[result.Count - 1]);

                    // Ein neues Netz beginnt immer auf einem schon vorhanden Netz, oder einem Anfangsconnector.
                    // In allen Schleifen wird geprüft, ob es ein Anfang oder Ende enthält. Ist das der Fall gibt
                    // es ein GridPoint in der Mitte eines ActiveNetSegment-Segmentes. Dieses muss geteilt werden!!!
                    // Das Segment wird immer in drei teile geteilt. Bei Anfang oder Ende fällt der jeweilige Teil weg.
                    if (startPointSegments.Count == 1)
                    {
                        // A failed split is only written to debug output, and routing goes on with
                        // that segment unchanged.
                        if (startPointSegments[0].SplitSegment(result[0], true) == null)
                        {
                            System.Diagnostics.Debug.WriteLine("Teilen des ActiveNetSegments " + startPointSegments[0].Index + " nicht erfolgreich");
                        } // else das Segment ist gerouted
                    }
                    else if (startPointSegments.Count == 2)
                    {
                        // Two segments meeting at the start point make it a crossing, which is
                        // recorded instead of splitting; any other count leaves the point alone.
                        CrossingPoints.Add(result[0]);
                    }
                    // The end point gets the same one-or-two-segment treatment as the start point.
                    if (endPointSegments.Count == 1)
                    {
                        // As at the start point, a failed split at the end point is only written
                        // to debug output and routing goes on.
                        if (endPointSegments[0].SplitSegment(result[result.Count - 1], true) == null)
                        {
                            System.Diagnostics.Debug.WriteLine("Teilen des ActiveNetSegments " + endPointSegments[0].Index + " nicht erfolgreich");
                        }  // else das Segment ist gerouted
                    }
                    else if (endPointSegments.Count == 2)
                    {
                        CrossingPoints.Add(result[result.Count - 1]);
                    }

                    // True when either endpoint connector is a combination connector; the end
                    // point is checked only if the start point gave false.
                    bool startOrEndIstimCombiHauptPrj = false;
                    if (activeConnectorStartPoint != null)
                    {
                        startOrEndIstimCombiHauptPrj = activeConnectorStartPoint.IsCombinationConnector;
                    }
                    if (!startOrEndIstimCombiHauptPrj && activeConnectorEndPoint != null)
                    {
                        startOrEndIstimCombiHauptPrj = activeConnectorEndPoint.IsCombinationConnector;
                    }

                    // Stays true only when neither end has a net, or when the single net is given
                    // back below.
                    bool getNewNet = true;

                    // Neue Net....
                    if (startNet != -1 && targetNet != -1 && startNet != targetNet) // Es gibt zwei Nets. die beiden können verbunden werden
                    {
                        // Two different nets are merged: the lower number survives and the higher
                        // one is returned, so startNet 5 and targetNet 3 give useNet 3 and
                        // useNetOld 5.
                        getNewNet = false;
                        useNet = Math.Min(startNet, targetNet);
                        int useNetOld = Math.Max(startNet, targetNet);

                        // bei Combination => startnet zeigt in die Combination, 
                        // Workaround für Fehler: targetNet einer ConnectionCombinationsPassiv wird in startNet verdreht
                        // Hier wird geprüft, welches Net das Combi Net ist, und die anderen abgebaut
                        if (this is ICombinationProject)
                        {
                            // Inside a combination the internal flags decide instead, and the net
                            // flagged internal survives. A missing flag, or both nets flagged
                            // internal, throws NullReferenceException.
                            bool? startNetIstInInternalCombi = this._ProjectResources.GetResourceInternalFlag(startNet);
                            bool? zielNetIstInInternalCombi = this._ProjectResources.GetResourceInternalFlag(targetNet);

                            if (startNetIstInInternalCombi == null || (zielNetIstInInternalCombi == null
                                    || startNetIstInInternalCombi.Value == true && zielNetIstInInternalCombi == true))
                                throw new NullReferenceException("Resourcen nicht gefunden");

                            if (startNetIstInInternalCombi.Value)
                            {
                                useNetOld = targetNet;
                                useNet = startNet;
                            }
                            else if (zielNetIstInInternalCombi.Value)
                            {
                                useNetOld = startNet;
                                useNet = targetNet;
                            }

                        }

                        // Element [0] of each non-empty list stands for its net part. If any net
                        // part carries a source, the merged net is marked as sourced.
                        connectoren.AddRange(Get.ActiveConnector.WithNet(useNetOld));
                        if (connectoren.Count != 0 && connectoren[0].Has_Source)
                            sourceFixed = true;

                        segmente.AddRange(Get.ActiveNetSegment.OfNet(useNetOld));
                        if (segmente.Count != 0 && segmente[0].HasSource)
                            sourceFixed = true;

                        var connSections = Get.ActiveConnector.WithNet(useNet);
                        if (connSections.Count != 0 && connSections[0].Has_Source)
                            sourceFixed = true;

                        connectoren.AddRange(connSections);

                        var segSections = Get.ActiveNetSegment.OfNet(useNet);
                        if (segSections.Count != 0 && segSections[0].HasSource)
                            sourceFixed = true;

                        segmente.AddRange(segSections);

                        // Das alte Net freigeben
                        _ProjectResources.Return(useNetOld);

                    }
                    else if (startNet != -1 || targetNet != -1)
                    {
                        // Only one net set, or both the same: Math.Max picks the set one because
                        // the other side is -1, so startNet -1 and targetNet 4 give useNet 4.
                        getNewNet = false;
                        useNet = Math.Max(startNet, targetNet);

                        // When a combination connector sits at an end and the net is not flagged
                        // internal, that net is given back and a new internal one is taken below;
                        // the old net's segments and connectors are still gathered next, so they
                        // move onto the new net.
                        if (startOrEndIstimCombiHauptPrj)
                        {
                            bool? net = _ProjectResources.GetResourceInternalFlag(useNet);
                            if (net != null)
                            {
                                if (net.Value == false)
                                {
                                    _ProjectResources.Return(useNet);
                                    getNewNet = true;
                                }
                            }
                        }

                        // With equal nets at both ends no existing segments or connectors are
                        // gathered.
                        if (startNet != targetNet)
                        {
                            var oldSegments = Get.ActiveNetSegment.OfNet(useNet);
                            if (oldSegments.Count > 0)
                            {
                                segmente.AddRange(oldSegments);
                                if (oldSegments[0].HasSource)
                                    sourceFixed = true;
                            }
                            var oldConnectors = Get.ActiveConnector.WithNet(useNet);
                            if (oldConnectors.Count > 0)
                                connectoren.AddRange(oldConnectors);
                        }
                    }

                    // Neither end had a net, or the net was given back: a new internal Memory
                    // resource number becomes the net.
                    if (getNewNet)
                        useNet = Resources.GetNewInternal(ResourceType.Memory);

                    // Falls Anfang und Endpunkt Connectoren sind, sind das die festen Teile
                    if (activeConnectorStartPoint != null)
                    {
                        // An endpoint connector already gathered is swapped for the gathered
                        // instance with the same Index, so the flags set below land on the object
                        // that is updated. A source on either endpoint connector marks the whole
                        // net as sourced.
                        if (!connectoren.Contains(activeConnectorStartPoint))
                            connectoren.Add(activeConnectorStartPoint);
                        else
                        {
                            activeConnectorStartPoint = connectoren.First(ac => ac.Index == activeConnectorStartPoint.Index);
                        }
                        if (activeConnectorStartPoint.Has_Source)
                            sourceFixed = true;

                        startPointIstFix = true;
                        activeConnectorStartPoint.Connected = true;
                    }

                    // Same handling for the connector at the end point.
                    if (activeConnectorEndPoint != null)
                    {
                        if (!connectoren.Contains(activeConnectorEndPoint))
                            connectoren.Add(activeConnectorEndPoint);
                        else
                        {
                            activeConnectorEndPoint = connectoren.First(ac => ac.Index == activeConnectorEndPoint.Index);
                        }
                        if (activeConnectorEndPoint.Has_Source)
                            sourceFixed = true;

                        endPointIstFix = true;
                        activeConnectorEndPoint.Connected = true;
                    }

                    // Alle vorhanden Connectoren anpassen...
                    foreach (var item in connectoren)
                    {
                        // Every gathered connector joins useNet, needs no further routing and
                        // takes the net's source state.
                        item.Net = useNet;
                        item.NeedRouting = false;
                        item.Has_Source = sourceFixed;
                    }

                    // Alle besehenden Segmente anpassen....
                    foreach (IActiveNetSegment item in segmente)
                    {
                        item.Net = useNet;
                        item.HasSource = sourceFixed;
                    }

                    //zu Begin muss immer ein Segment da sein
                    for (int i = 0; i < result.Count - 1; i++)
                    {
                        // One segment per consecutive pair of path points, anchored at the first
                        // point with the signed step to the next as width and height: points
                        // (2,3), (2,7), (5,7) give (2,3) with 0 by 4 and (2,7) with 3 by 0.
                        ActiveNetSegment an = new ActiveNetSegment();
                        an.Position = result[i];
                        an.Net = useNet;
                        an.HasSource = sourceFixed;
                        an.Width = result[i + 1].X - result[i].X;
                        an.Height = result[i + 1].Y - result[i].Y;
                        neueSegmente.Add(an);
                    }
                    // Wissen auf welcher Seite der Anfang war
                    if (startPointIstFix)
                        neueSegmente[0].Fix = true;
                    // Segments that touch an endpoint connector get Fix set to true. At such an
                    // end the last segment is replaced by a one-cell piece at the path's end
                    // pointing back, so (2,7) with 3 by 0 becomes (5,7) with -1 by 0.
                    if (endPointIstFix)
                    {
                        var lastSegment = neueSegmente[neueSegmente.Count - 1];
                        lastSegment.Fix = true;
                        //Wenn das Ende ein Connection ist, muss noch um ein Shift am Ende verschoben werden
                        // Endstück zusätzlich einmal verschieben....
                        GridPoint position = new GridPoint(lastSegment.X + lastSegment.Width, lastSegment.Y + lastSegment.Height);
                        int width = 0;
                        if (lastSegment.Width != 0)
                            width = lastSegment.Width < 0 ? 1 : -1;
                        int height = 0;
                        if (lastSegment.Height != 0)
                            height = lastSegment.Height < 0 ? 1 : -1;
                        lastSegment.Position = position;
                        lastSegment.Width = width;
                        lastSegment.Height = height;

                    }

                    // Existing segments, new segments and connectors are updated in one call, and
                    // the second argument is true only when no routes remain queued.
                    List<iDataItem> allUpdatedItems = new List<iDataItem>();
                    allUpdatedItems.AddRange(segmente);
                    allUpdatedItems.AddRange(neueSegmente);
                    allUpdatedItems.AddRange(connectoren);

                    Update(allUpdatedItems.ToArray(), routerObj.RouterQueueCount == 0);
                }
                routerObj.StartNextRouter();
            }
        }


        /// <summary>
        /// Input-list and output-list changes both go to the same handler, and the combination's
        /// change event marks the main project changed. Nothing prevents attaching the same
        /// combination twice, which would subscribe and add it twice.
        /// </summary>
        protected virtual void attachCombination(ICombinationProject combiProject)
        {
            combiProject.EventCombinationInputListChanged += new DelegateCombinationInputListChanged(handler_CombinationProject_CombinationIOListChanged);
            combiProject.EventCombinationOutputListChanged += new DelegateCombinationOutputListChanged(handler_CombinationProject_CombinationIOListChanged);
            combiProject.EventProjectIsChanged += new DelegateProjectIsChanged(handler_CombinationProject_IsChanged);

            CombinationProjects.Add(combiProject);
        }

        /// <summary>
        /// Removing newly built delegates works because C# delegate removal matches by target and
        /// method; each call removes one subscription of each handler before the combination leaves
        /// the list.
        /// </summary>
        protected virtual void detachCombination(ICombinationProject combiProject)
        {
            combiProject.EventCombinationInputListChanged -= new DelegateCombinationInputListChanged(handler_CombinationProject_CombinationIOListChanged);
            combiProject.EventCombinationOutputListChanged -= new DelegateCombinationOutputListChanged(handler_CombinationProject_CombinationIOListChanged);
            combiProject.EventProjectIsChanged -= new DelegateProjectIsChanged(handler_CombinationProject_IsChanged);

            CombinationProjects.Remove(combiProject);
        }
    }
}
