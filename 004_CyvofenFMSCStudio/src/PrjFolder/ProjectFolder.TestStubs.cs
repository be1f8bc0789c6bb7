/*
 * Provides test doubles for the ProjectFolder tests, nested inside Test_ProjectFolder. Each stub
 * derives from a template base and overrides only the members a test needs. Those members either
 * return public Test_ fields that the test fills in beforehand, or store call arguments and flags
 * in such fields for later assertions. Getters read their field at call time, and list-backed
 * getters return a fresh array on each read. Some stubs are wired together: ProjectGetStub hands
 * out its own sub-stubs, CombinationProjectStub creates a VerificationCombiStub, device stubs
 * create a UsbActionStub carrying the device UID, and BuildMainStub derives its module properties
 * from the configured module array.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using NUnit.Framework;
using VerificationProjectInterfaces = Cyvofen.Core.Interfaces.VerificationProjectInterfaces;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder
    {
        public partial class Test_ProjectFolder
        {
            #region ProjectGetInterfaces

            #region Stubs

            /// <summary>
            /// Root of the project query stubs: each of its five overridden getters returns one of
            /// the public stub fields below. A test can therefore configure the nested stubs
            /// through those fields, or swap a field for another object, and the change is visible
            /// on the next property read.
            /// </summary>
            class ProjectGetStub : ProjectGetStubTemplateEmpty
            {
                /// <summary>
                /// Reads the field on every access rather than caching it, so reassigning
                /// Test_PassiveDevice after the stub is handed to the code under test still takes
                /// effect.
                /// </summary>
                public override iProjectGetPassiveDevice PassiveDevice { get { return this.Test_PassiveDevice; } }
                public override iProjectGetPassiveAppModule PassiveAppModul { get { return this.Test_PassiveAppModul; } }
                /// <summary>
                /// The field is typed as GetResourcesStub rather than the interface, so a test can
                /// reach Test_All_Return directly without a cast.
                /// </summary>
                public override IProjectGetResources Resources { get { return this.Test_GetResourcesStub; } }
                public override iProjectGetActivePort ActivePort { get { return this.Test_GetActivePortStub; } }
                public override iProjectGetActiveConnector ActiveConnector { get { return this.Test_GetActiveConnectorStub; } }

                /// <suib-class name="ProjectGetStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property PassiveDevice
                /// </summary>
                /// </suib-class>
                public ProjectGetPassiveDeviceStub Test_PassiveDevice =
                    new ProjectGetPassiveDeviceStub();

                /// <suib-class name="ProjectGetStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property PassiveAppModul
                /// </summary>
                /// </suib-class>
                public ProjectGetPassiveAppModuleStubTemplate Test_PassiveAppModul = 
                    new ProjectGetPassiveAppModuleStubTemplate();

                /// <suib-class name="ProjectGetStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Resources
                /// </summary>
                /// </suib-class>
                public GetResourcesStub Test_GetResourcesStub = 
                    new GetResourcesStub();

                /// <suib-class name="ProjectGetStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property ActivePort
                /// </summary>
                /// </suib-class>
                public GetActivePortStub Test_GetActivePortStub = 
                    new GetActivePortStub();

                /// <suib-class name="ProjectGetStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property ActiveConnector
                /// </summary>
                /// </suib-class>
                public GetActiveConnectorStub Test_GetActiveConnectorStub = 
                    new GetActiveConnectorStub();
            }

            /// <summary>
            /// Connector query stub whose All method returns the test's list itself, not a copy.
            /// </summary>
            class GetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                /// <summary>
                /// Returns the same list instance on every call, so anything the caller adds to or
                /// removes from the result also changes Test_All for later calls and assertions.
                /// </summary>
                public override List<iActiveConnector> All() { return this.Test_All; }

                /// <suib-class name="GetActiveConnectorStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert der Methode All
                /// </summary>
                /// </suib-class>
                public List<iActiveConnector> Test_All = 
                    new List<iActiveConnector>();
            }

            /// <summary>
            /// Port query stub with two independent result lists. Filling one list has no effect on
            /// what the other method returns.
            /// </summary>
            class GetActivePortStub : ProjectGetActivePortStubTemplateEmpty
            {
                /// <summary>
                /// Returns Test_OfAppModulesAndCombinations_Return as-is and does no filtering. A
                /// test must put exactly the ports it expects this query to yield into that list.
                /// </summary>
                public override List<iActivePort> OfAppModulesAndCombinations() { return this.Test_OfAppModulesAndCombinations_Return; }
                /// <summary>
                /// Returns Test_All by reference, separately from the filtered query above.
                /// </summary>
                public override List<iActivePort> All() { return this.Test_All; }

                /// <suib-class name="GetActivePortStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert der Methode OfAppModulesAndCombinations
                /// </summary>
                /// </suib-class>
                public List<iActivePort> Test_OfAppModulesAndCombinations_Return = 
                    new List<iActivePort>();

                /// <suib-class name="GetActivePortStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert der Methode All
                /// </summary>
                /// </suib-class>
                public List<iActivePort> Test_All = 
                    new List<iActivePort>();
            }

            /// <summary>
            /// Resource query stub backed by a list that the test fills.
            /// </summary>
            class GetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                /// <summary>
                /// Copies the list into a new array on every read. Writes into the returned array
                /// do not reach Test_All_Return, but items added to the list later do appear on the
                /// next read.
                /// </summary>
                public override IResourceItem[] All { get { return Test_All_Return.ToArray(); } }

                /// <suib-class name="GetResourcesStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert des Propertys All
                /// </summary>
                /// </suib-class>
                public List<IResourceItem> Test_All_Return = 
                    new List<IResourceItem>();

            }

            /// <summary>
            /// Passive device query stub. All returns the list itself, while UsedDeviceNr returns
            /// an array snapshot.
            /// </summary>
            class ProjectGetPassiveDeviceStub : ProjectGetPassiveDeviceStubTemplate
            {
                /// <summary>
                /// Returns the Test_All list by reference, so caller changes show up in the field.
                /// </summary>
                public override List<iPassiveDevice> All() { return this.Test_All; }
                /// <summary>
                /// Builds a fresh int array from Test_UsedDeviceNr on each read. For example, if
                /// the list holds 1 and 3, the property yields a new array {1, 3} every time.
                /// </summary>
                public override int[] UsedDeviceNr { get { return this.Test_UsedDeviceNr.ToArray(); } }

                /// <suib-class name="ProjectGetPassiveDeviceStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert der Methode All
                /// </summary>
                /// </suib-class>
                public List<iPassiveDevice> Test_All = 
                    new List<iPassiveDevice>();

                /// <suib-class name="ProjectGetPassiveDeviceStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert des Properties UsedDeviceNr
                /// </summary>
                /// </suib-class>
                public List<int> Test_UsedDeviceNr = 
                    new List<int>();
            }

            /// <summary>
            /// Active port stub whose combination flag and Id come from public fields, while
            /// TableName stays fixed to the real active port table.
            /// </summary>
            class ActivePortStub : ActivePortStubTemplateEmpty
            {
                /// <summary>
                /// Returns Test_IsCombination, which starts as false, so a port counts as a plain
                /// port unless the test sets the flag.
                /// </summary>
                public override bool IsCombination
                {
                    get
                    {
                        return this.Test_IsCombination;
                    }
                }

                /// <summary>
                /// Returns Test_Id, which starts as null until the test assigns it.
                /// </summary>
                public override string Id
                {
                    get
                    {
                        return this.Test_Id;
                    }
                }

                /// <summary>
                /// The getter ignores any assigned value and always answers with the ActivePort
                /// class's table name constant, while the setter still forwards to the base.
                /// </summary>
                public override string TableName
                {
                    get
                    {
                        return Fmsc.Projects.Data.Active.ActivePort.Table_Name;
                    }
                    // Writes go to the base template's storage and are never read back through
                    // this getter.
                    set
                    {
                        base.TableName = value;
                    }
                }

                /// <summary>
                /// The auto-property gives the stub its own storage for Index, separate from any
                /// storage the base template has.
                /// </summary>
                public override int Index
                {
                    get;
                    set;
                }

                /// <summary>
                /// Backing value for IsCombination. It can be changed at any time, because the
                /// getter reads it on each access.
                /// </summary>
                public bool Test_IsCombination = false;
                public string Test_Id;
            }

            /// <summary>
            /// Adds nothing to its template; used where a passive app module object is needed but
            /// none of its members are overridden.
            /// </summary>
            class PassiveAppStub : PassiveAppModuleStubTemplate { }

            /// <summary>
            /// Port stub with a configurable Id and owner. Its owner field accepts a BaseAppStub,
            /// so a test can link a port back to the app module that lists it in Test_Ports.
            /// </summary>
            class BasePortStub : BasePortStubTemplateEmpty
            {
                /// <summary>
                /// Returns Test_Id, which is null by default.
                /// </summary>
                public override string Id { get { return this.Test_Id; } }
                /// <summary>
                /// Returns Test_Owner, which is null by default, so code that walks from a port to
                /// its owner gets null unless the test sets it.
                /// </summary>
                public override IBaseIdObject Owner { get { return this.Test_Owner; } }

                /// <suib-class name="BasePortStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Id
                /// </summary>
                /// </suib-class>
                public string Test_Id = null;

                /// <suib-class name="BasePortStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Owner
                /// </summary>
                /// </suib-class>
                public Fmsc.BaseObjects.BaseAppModuleStubTemplate Test_Owner = null;
            }

            /// <summary>
            /// App module stub whose number, Id, ports, availability and generated module all come
            /// from public fields.
            /// </summary>
            class BaseAppStub : BaseAppModuleStubTemplate
            {
                /// <summary>
                /// Reports Test_ModuleNumber, which is 0 until the test sets it.
                /// </summary>
                public override int ModuleNumber { get { return this.Test_ModuleNumber; } }

                /// <summary>
                /// Returns the same configured module object on every call and builds nothing. The
                /// result stays null unless the test assigns Test_GenerateModul_Return.
                /// </summary>
                public override IModul GenerateModul()
                {
                    return this.Test_GenerateModul_Return;
                }

                public override string Id { get { return this.Test_Id; } }
                /// <summary>
                /// Copies Test_Ports into a new array on every read, so the caller cannot change
                /// the stub's port list through the result.
                /// </summary>
                public override iBasePort[] Ports { get { return this.Test_Ports.ToArray(); } }
                /// <summary>
                /// Test_Availability is never initialised explicitly, so it holds the enum's
                /// default value until the test sets it.
                /// </summary>
                public override eBaseAvailability Availability { get { return this.Test_Availability; } }

                /// <suib-class name="BaseAppStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property ModuleNumber
                /// </summary>
                /// </suib-class>
                public int Test_ModuleNumber = 0;

                /// <suib-class name="BaseAppStub">
                /// <summary>
                /// Test-Implementierung: Rükgabewert für die Methode GenerateModul
                /// </summary>
                /// </suib-class>
                public IModul Test_GenerateModul_Return = null;

                /// <suib-class name="BaseAppStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Id
                /// </summary>
                /// </suib-class>
                public string Test_Id = null;

                /// <suib-class name="BaseAppStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Ports
                /// </summary>
                /// </suib-class>
                public List<iBasePort> Test_Ports = new List<iBasePort>();

                /// <suib-class name="BaseAppStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Property Availability
                /// </summary>
                /// </suib-class>
                public eBaseAvailability Test_Availability;
            }

            /// <summary>
            /// Passive device stub whose only change is a settable Id.
            /// </summary>
            class PassiveDeviceStub : PassiveDeviceStubTemplate
            {
                /// <summary>
                /// The auto-property replaces the template's Id with its own settable storage,
                /// which starts as null.
                /// </summary>
                public override string Id { get; set; }
            }

            #endregion Stubs

            #endregion ProjectGetInterfaces

            #region VerificationInterfaces

            #region Stubs

            /// <summary>
            /// Verification project stub that records undo wiring and reset calls, and hands out a
            /// combination collection and data module that the test configures.
            /// </summary>
            class VerificationProjectStub : VerificationProjectInterfaces.VerificationMainStubTemplateEmpty
            {
                /// <summary>
                /// Keeps only the most recent undo object. A test can compare Test_UndoClass with
                /// the undo instance it expects the code under test to pass on.
                /// </summary>
                public override void EnableUndo(IUndoAddData undo)
                {
                    this.Test_UndoClass = undo;
                }

                /// <summary>
                /// Returns the same ObservableCollection instance every time, so items the test
                /// adds beforehand are visible, and items the code under test adds can be inspected
                /// afterwards.
                /// </summary>
                public override ObservableCollection<ICombinationCore> CombinationProjects { get { return this.Test_CombinationProjects; } }

                /// <summary>
                /// Performs no reset and only sets the flag. The flag is never cleared again, so it
                /// stays true after the first call.
                /// </summary>
                public override void ResetData()
                {
                    this.Test_ResetDataCalled = true;
                }

                /// <summary>
                /// Returns Test_GetDataSetModul_Return, which is null unless the test assigns it.
                /// </summary>
                public override VerificationProjectInterfaces.IVerificationProjectDataModul GetDataSetModul()
                {
                    return this.Test_GetDataSetModul_Return;
                }

                /// <suib-class name="VerificationProjectStub">
                /// <summary>
                /// Test-Implementierung: Zurückgegebene Liste
                /// </summary>
                /// </suib-class>
                public ObservableCollection<ICombinationCore> Test_CombinationProjects = 
                    new ObservableCollection<ICombinationCore>();

                /// <suib-class name="VerificationProjectStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Argument des Events EnableUndo
                /// </summary>
                /// </suib-class>
                public IUndoAddData Test_UndoClass = null;

                /// <suib-class name="VerificationProjectStub">
                /// <summary>
                /// Test-Implementierung: Wert ob ResetData aufgerufen wurde
                /// </summary>
                /// </suib-class>
                public bool Test_ResetDataCalled = false;

                /// <suib-class name="VerificationProjectStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert der Methode GetDataSetModul
                /// </summary>
                /// </suib-class>
                public VerificationProjectInterfaces.IVerificationProjectDataModul Test_GetDataSetModul_Return = null;
            }

            /// <summary>
            /// Verification combination stub that only records the undo object passed to
            /// EnableUndo.
            /// </summary>
            class VerificationCombiStub : VerificationProjectInterfaces.VerificationCombinationStubTemplateEmpty
            {
                /// <summary>
                /// Overwrites Test_UndoClass on each call, so only the last argument is kept.
                /// </summary>
                public override void EnableUndo(IUndoAddData undo)
                {
                    this.Test_UndoClass = undo;
                }

                /// <suib-class name="VerificationCombiStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Argument des Events EnableUndo
                /// </summary>
                /// </suib-class>
                public IUndoAddData Test_UndoClass = null;
            }

            #endregion Stubs

            #endregion VerificationInterfaces

            #region Fmsc/Projects

            /// <summary>
            /// Combination project stub that records undo wiring and the CRC flag, and returns a
            /// configured byte array.
            /// </summary>
            class CombinationProjectStub : CombinationProjectStubTemplateEmpty
            {
                public override event DelegateCombinationInputListChanged EventCombinationInputListChanged;
                public override event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

                /// <summary>
                /// Name and VerificationProject use auto-property storage, so the test and the code
                /// under test can both set and read them freely.
                /// </summary>
                public override string Name { get; set; }
                public override VerificationProjectInterfaces.IVerificationCombination VerificationProject { get; set; }
                /// <summary>
                /// Mirrors VerificationProject instead of keeping a separate value. Replacing
                /// VerificationProject therefore also changes what VerificationCore returns.
                /// </summary>
                public override IProjectCore VerificationCore { get { return this.VerificationProject; } }

                /// <summary>
                /// Stores the undo object passed in; a later call replaces it.
                /// </summary>
                public override void EnableUndo(IUndoAddData undo)
                {
                    this.Test_UndoClass = undo;
                }
                /// <summary>
                /// Records the withCRC argument first and then returns Test_GetDataSetAsByteArray
                /// as-is, which is null unless the test assigns it.
                /// </summary>
                public override byte[] GetDataSetAsByteArray(bool withCRC)
                {
                    // The field starts as true, and each call overwrites it with the argument that
                    // was passed.
                    this.Test_GetDataSetAsByteArray_Parameter_withCRC = withCRC;
                    return Test_GetDataSetAsByteArray;
                }

                /// <summary>
                /// Sets a default VerificationCombiStub, so VerificationProject and
                /// VerificationCore are non-null on a freshly constructed stub.
                /// </summary>
                public CombinationProjectStub()
                {
                    this.VerificationProject = new VerificationCombiStub();
                }

                /// <suib-class name="CombinationProjectStub">
                /// <summary>
                /// Test-Implementierung: Wert für das Argument des Events EnableUndo
                /// </summary>
                /// </suib-class>
                public IUndoAddData Test_UndoClass = null;

                /// <suib-class name="CombinationProjectStub">
                /// <summary>
                /// Test-Implementierung: Rückgabe des Rückgabewertes von GetDataSetAsByteArray
                /// </summary>
                /// </suib-class>
                public Byte[] Test_GetDataSetAsByteArray = null;

                /// <suib-class name="CombinationProjectStub">
                /// <summary>
                /// Test-Implementierung: Parameter an den GetDataSetAsByteArray übergeben wurde.
                /// </summary>
                /// </suib-class>
                public bool Test_GetDataSetAsByteArray_Parameter_withCRC = true;
            }

            #endregion Fmsc/Projects

            #region Core/Logging

            /// <summary>
            /// Logging stub that drops ordinary messages and keeps the last reported exception.
            /// </summary>
            class LogStub : LogStubTemplate
            {
                /// <summary>
                /// Messages are discarded, so tests cannot assert on logged text through this stub.
                /// </summary>
                public override void Add(object sender, string message, LoggingLevel level) { }

                /// <summary>
                /// Overwrites both fields on each call. After two exceptions, only the second one
                /// and its termination flag remain.
                /// </summary>
                public override void AddException(Exception e, bool programTermination)
                {
                    this.Test_LogException = e;
                    this.Test_LogExceptionTermination = programTermination;
                }

                /// <suib-class name="LogStub">
                /// <summary>
                /// Test-Implementierung: Argument AddException(Exception e, bool programmTermination)
                /// </summary>
                /// </suib-class>
                public Exception Test_LogException = null;
                /// <suib-class name="LogStub">
                /// <summary>
                /// Test-Implementierung: Argument AddException(Exception e, bool programmTermination)
                /// </summary>
                /// </suib-class>
                public bool Test_LogExceptionTermination = false;
            }

            #endregion Core/Logging

            #region Core/ProjectInterfaces

            /// <summary>
            /// Adds nothing to its template; stands in wherever a layout object is required.
            /// </summary>
            class BaseLayoutStub : BaseLayoutStubTemplate { }

            #endregion Core/ProjectInterfaces

            #region Core/Interfaces

            /// <summary>
            /// Base object provider stub backed by Test_BaseObjects. It records master device UIDs
            /// and resolves ids against the objects and their ports.
            /// </summary>
            class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// Returns a new array snapshot of Test_BaseObjects on every read.
                /// </summary>
                public override iBaseObject[] AllBaseObjects { get { return this.Test_BaseObjects.ToArray(); } }

                /// <summary>
                /// Appends every UID passed in, duplicates included, so a test can check both the
                /// order and the number of calls.
                /// </summary>
                public override void NewMasterDeviceSet(int MasterDeviceUID)
                {
                    this.Test_NewMasterDeviceSet.Add(MasterDeviceUID);
                }

                /// <summary>
                /// Linear search that returns the first object whose Id matches, or otherwise the
                /// first matching port of that object, before moving on to the next object.
                /// </summary>
                public override IBaseIdObject Find(string baseObjectID)
                {
                    // Objects are checked in list order, and each object is tested before its own
                    // ports. For example, with objects A (port p1) and B (Id p1), Find("p1")
                    // returns A's port, not B.
                    foreach (var baseobj in this.Test_BaseObjects)
                    {
                        // Uses string equality, which is ordinal and case-sensitive. A null
                        // baseObjectID matches an object or port whose Id is also null.
                        if (baseobj.Id == baseObjectID) return baseobj;

                        // Any exception raised while reading or walking Ports is swallowed, so an
                        // object that cannot supply ports is skipped and the search goes on with
                        // the next object.
                        try
                        {
                            foreach (var port in baseobj.Ports)
                            {
                                if (port.Id == baseObjectID) return port;
                            }
                        }
                        catch (Exception) { }
                            
                    }
                    // Reached when nothing matches, including when Test_BaseObjects is empty.
                    return null;
                }
                
                /// <suib-class name="BaseObjectProviderStub">
                /// <summary>
                /// Test-Implementierung: Werte für die Property BaseObjects
                /// </summary>
                /// </suib-class>
                public List<iBaseObject> Test_BaseObjects = new List<iBaseObject>();

                /// <suib-class name="BaseObjectProviderStub">
                /// <summary>
                /// Test-Implementierung: Wert(e) für die Methode NewMasterDeviceSet
                /// </summary>
                /// </suib-class>
                public List<int> Test_NewMasterDeviceSet = new List<int>();
            }

            /// <summary>
            /// Combination stub with a fixed Id.
            /// </summary>
            class BaseCombinationStub : BaseCombinationStubTemplate
            {
                /// <summary>
                /// Every instance reports the same constant Id, whatever the test configures.
                /// </summary>
                public override string Id { get { return ""; } }
            }

            /// <summary>
            /// Device stub whose USB actions carry the device UID and whose Id comes from the base
            /// template.
            /// </summary>
            class BaseDeviceStub : BaseDeviceStubTemplate
            {
                /// <summary>
                /// Creates the UsbActionStub first and then writes Id into the base template's
                /// storage, so the UID and the Id are both available straight after construction.
                /// </summary>
                public BaseDeviceStub(int MasterDeviceUID, string Id)
                {
                    // The int is cast to uint in an unchecked context by default, so a negative
                    // UID wraps around; for example, -1 becomes 4294967295.
                    this.UsbActions = new UsbActionStub((uint)MasterDeviceUID);
                    base.Id = Id;
                }

                /// <summary>
                /// Form used by the older test piece: the serial number becomes the device UID and
                /// the tag the Id.
                /// </summary>
                public BaseDeviceStub() { }

                /// <summary>
                /// Each assignment replaces UsbActions with a new UsbActionStub, so only the last
                /// serial number set is reported as DeviceUniqueId. Until it is set, the
                /// parameterless constructor leaves UsbActions null.
                /// </summary>
                public int Test_SerialNumber { set { this.UsbActions = new UsbActionStub((uint)value); } }

                /// <summary>
                /// Write-only; the value lands in the base template's Id.
                /// </summary>
                public string Test_Tag { set { base.Id = value; } }

                /// <summary>
                /// Auto-property storage, so a test can also assign its own IBaseUsbActions
                /// directly.
                /// </summary>
                public override IBaseUsbActions UsbActions { get; set; }
            }

            /// <summary>
            /// Master device counterpart of BaseDeviceStub, with the same UID and Id handling.
            /// </summary>
            class BaseDeviceMasterStub : BaseDeviceMasterStubTemplate
            {
                /// <summary>
                /// Same order as in BaseDeviceStub: USB actions first with the cast UID, then the
                /// base Id.
                /// </summary>
                public BaseDeviceMasterStub(int MasterDeviceUID, string Id)
                {
                    this.UsbActions = new UsbActionStub((uint)MasterDeviceUID);
                    base.Id = Id;
                }

                /// <summary>
                /// Form used by the older test piece: the serial number becomes the device UID and
                /// the tag the Id.
                /// </summary>
                public BaseDeviceMasterStub() { }

                /// <summary>
                /// Replaces UsbActions on every assignment; with the parameterless constructor,
                /// UsbActions stays null until this is set.
                /// </summary>
                public int Test_SerialNumber { set { this.UsbActions = new UsbActionStub((uint)value); } }

                public string Test_Tag { set { base.Id = value; } }

                public override IBaseUsbActions UsbActions { get; set; }
            }

            /// <summary>
            /// Minimal USB actions implementation in which only DeviceUniqueId can be read.
            /// </summary>
            class UsbActionStub : IBaseUsbActions
            {
                /// <summary>
                /// Stores the UID as passed; it can be changed later through Test_DeviceUniqueId.
                /// </summary>
                public UsbActionStub(uint devuid)
                {
                    this.Test_DeviceUniqueId = devuid;
                }

                /// <summary>
                /// Every capability flag throws NotSupportedException, so code that queries any
                /// Can… property on this stub fails immediately instead of receiving a default
                /// value.
                /// </summary>
                public bool CanEraseUserArea { get { throw new NotSupportedException(); } }
                public bool CanLiveDebugStream { get { throw new NotSupportedException(); } }
                public bool CanOpenProject { get { throw new NotSupportedException(); } }
                public bool CanReadErrorLog { get { throw new NotSupportedException(); } }
                public bool CanReadHistoryLog { get { throw new NotSupportedException(); } }
                public bool CanSaveProject { get { throw new NotSupportedException(); } }
                /// <summary>
                /// The only readable member. It reflects Test_DeviceUniqueId at the time of the
                /// read.
                /// </summary>
                public uint DeviceUniqueId { get { return this.Test_DeviceUniqueId; } }
                public bool CanEditDeviceNr { get { throw new NotSupportedException(); } }

                /// <suib-class name="UsbActionStub">
                /// <summary>
                /// Test-Implementierung: Parameter für DeviceUniqueId
                /// </summary>
                /// </suib-class>
                public uint Test_DeviceUniqueId = 0;
            }

            #endregion Core/Interfaces

            #region Core/ProjectInterfaces/ProjectData

            /// <summary>
            /// Holds three methods with build generator signatures. Each one records the project it
            /// receives and hands back preset results, so a test can put them in place of the real
            /// generation steps.
            /// </summary>
            class BuildGeneratorStub
            {
                /// <summary>
                /// Records prj, then appends the preset modules to the caller's collection, then
                /// returns the preset call list. sendJobProgress is never invoked.
                /// </summary>
                public AppModuleCallList TestAppModuleGenerate(IProjectCore prj, ObservableCollection<IModul> buildmodules, BuildJobProgressChanged sendJobProgress)
                {
                    this.TestAppModule_Project = prj;
                    // Items are added to whatever buildmodules already holds, never cleared.
                    // TestAppModule_Modules has no initial value, so it must be assigned before
                    // this runs or the foreach throws NullReferenceException.
                    foreach (var module in this.TestAppModule_Modules)
                    {
                        buildmodules.Add(module);
                    }
                    // Returns the same preset AppModuleCallList object, which
                    // TestProgrammAblaufPlanGenerate can then receive as its appModuleCallList
                    // argument.
                    return this.TestAppModule_Returns;
                }

                /// <summary>
                /// Builds a fresh error list from the preset errors, records the project, and
                /// returns the preset module. additionalModules is always null.
                /// </summary>
                public IModul TestInitDataModuleGenerate(IProjectCore project, BuildJobProgressChanged sendJobProgress, out BuildErrorList buildErrors, out List<IModul> additionalModules)
                {
                    // Every call reports no additional modules.
                    additionalModules = null;

                    // A new list is created for each call, so the caller's list is separate from
                    // TestInitDataModule_Errors even though the error entries themselves are
                    // shared. For example, two preset errors give a result list with two entries.
                    buildErrors = new BuildErrorList();
                    // TestInitDataModule_Errors has no initial value and must be assigned, even if
                    // only to an empty list. Because this loop runs before the project is
                    // recorded, a failure here leaves TestInitDataModule_Project unset.
                    foreach(var err in this.TestInitDataModule_Errors)
                    {
                        buildErrors.Add(err);
                    }
                    // Recorded after the errors are copied, and overwritten on each call.
                    this.TestInitDataModule_Project = project;
                    return this.TestInitDataModule_Returns;
                }

                /// <summary>
                /// Same pattern as TestInitDataModuleGenerate: copies the preset errors into a
                /// fresh list, records the project and the call list, and returns the preset
                /// module.
                /// </summary>
                public IModul TestProgrammAblaufPlanGenerate(IProjectCore project, AppModuleCallList appModuleCallList, out BuildErrorList buildErrors, BuildJobProgressChanged sendJobProgress)
                {
                    // A fresh list per call; TestProgrammAblaufPlan_Errors must be assigned before
                    // this runs, or the loop throws NullReferenceException.
                    buildErrors = new BuildErrorList();
                    foreach(var err in this.TestProgrammAblaufPlan_Errors)
                    {
                        buildErrors.Add(err);
                    }
                    // Both arguments are stored only after the errors have been copied, and each
                    // call overwrites them.
                    this.TestProgrammAblaufPlan_Project = project;
                    this.TestProgrammAblaufPlan_AppModCall = appModuleCallList;
                    return this.TestProgrammAblaufPlan_Returns;
                }

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Parameter bei Aufruf von TestAppModuleGenerate
                /// </summary>
                /// </suib-class>
                public IProjectCore TestAppModule_Project;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert von TestAppModuleGenerate
                /// </summary>
                /// </suib-class>
                public AppModuleCallList TestAppModule_Returns;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Aufruf liefert diese Module.
                /// </summary>
                /// </suib-class>
                public ObservableCollection<IModul> TestAppModule_Modules;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Parameter bei Aufruf von TestInitDataModuleGenerate
                /// </summary>
                /// </suib-class>
                public IProjectCore TestInitDataModule_Project;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert von TestInitDataModuleGenerate
                /// </summary>
                /// </suib-class>
                public IModul TestInitDataModule_Returns;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Fehler bei der Ausführung von TestInitDatamodul
                /// </summary>
                /// </suib-class>
                public BuildErrorList TestInitDataModule_Errors;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Parameter bei Ausrifug von TestProgrammAblaufPlan
                /// </summary>
                /// </suib-class>
                public IProjectCore TestProgrammAblaufPlan_Project;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Parameter bei Ausrifug von TestProgrammAblaufPlan
                /// </summary>
                /// </suib-class>
                public AppModuleCallList TestProgrammAblaufPlan_AppModCall;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert von TestProgrammAblaufPlan
                /// </summary>
                /// </suib-class>
                public IModul TestProgrammAblaufPlan_Returns;

                /// <suib-class name="BuildGeneratorStub">
                /// <summary>
                /// Test-Implementierung: Fehler bei der Ausführung von TestProgrammAblaufPlan
                /// </summary>
                /// </suib-class>
                public BuildErrorList TestProgrammAblaufPlan_Errors;
            }

            #endregion Core/ProjectInterfaces/ProjectData

            #region Core/Verification/BuildTester

            /// <summary>
            /// USB device selection dialog stub that shows nothing and returns a preset result and
            /// device.
            /// </summary>
            class UsbDeviceSelectionGuiStub : UsbDeviceSelectionGuiStubTemplate
            {
                /// <summary>
                /// All constructor arguments are ignored, so this stub does not check what the code
                /// under test passes in.
                /// </summary>
                public UsbDeviceSelectionGuiStub(Fmsc.BaseObjects.UsbActions usbAction, IBaseDevice[] baseDevices, Fmsc.Communication.IConnectedDeviceManager deviceManager, IProjectFolder projectFolder) { }

                /// <summary>
                /// Marks the call and returns the preset bool. The field is a non-nullable bool, so
                /// the result is true or false and never null; it is false by default.
                /// </summary>
                public override bool? ShowDialog()
                {
                    this.Test_ShowDialog_Called = true;
                    return this.Test_ShowDialog_Return;
                }
                /// <summary>
                /// Returns Test_SelectedUsbDevice, which is null unless the test assigns a device.
                /// </summary>
                public override Fmsc.Communication.IConnectedDevice SelectedUsbDevice { get { return this.Test_SelectedUsbDevice; } }
                /// <summary>
                /// Holds no resources, so disposing does nothing and the stub stays usable
                /// afterwards.
                /// </summary>
                public override void Dispose() { }

                /// <suib-class name="UsbDeviceSelectionGuiStub">
                /// <summary>
                /// Test-Implementierung: Ausgewähltes Device
                /// </summary>
                /// </suib-class>
                public Fmsc.Communication.IConnectedDevice Test_SelectedUsbDevice = null;

                /// <suib-class name="UsbDeviceSelectionGuiStub">
                /// <summary>
                /// Test-Implementierung: Wurde ShowDialog aufgerufen?
                /// </summary>
                /// </suib-class>
                public bool Test_ShowDialog_Called = false;

                /// <suib-class name="UsbDeviceSelectionGuiStub">
                /// <summary>
                /// Test-Implementierung: Return-Wert von ShowDialog()
                /// </summary>
                /// </suib-class>
                public bool Test_ShowDialog_Return = false;
            }

            /// <summary>
            /// Connected device manager stub backed by a test-filled list.
            /// </summary>
            class ConnectedDeviceManagerStub : Fmsc.Communication.ConnectedDeviceManagerStubTemplate
            {
                /// <summary>
                /// Returns a new array on each read. Test_ConnectedDevices has no initial value, so
                /// reading this before the list is assigned throws NullReferenceException.
                /// </summary>
                public override Cyvofen.Fmsc.Communication.IConnectedDevice[] ConnectedDevices { get { return this.Test_ConnectedDevices.ToArray();} }
                
                /// <suib-class name="ConnectedDeviceManagerStub">
                /// <summary>
                /// Test-Implementierung: Rückgabe für Get-Property ConnectedDevices
                /// </summary>
                /// </suib-class>
                public List<Cyvofen.Fmsc.Communication.IConnectedDevice> Test_ConnectedDevices;
            }

            /// <summary>
            /// Connected device stub with a configurable product info string and a fixed version.
            /// </summary>
            class ConnectedDeviceStub : Fmsc.Communication.ConnectedDeviceStubTemplate
            {
                /// <summary>
                /// Returns _FullProductInfoString, which is null until the test sets it.
                /// </summary>
                public override string FullProductInfoString() { return this._FullProductInfoString; }
                /// <summary>
                /// A constant that does not depend on any test field.
                /// </summary>
                public override string DeviceVersion { get { return "0.06"; } }

                /// <suib-class name="ConnectedDeviceStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert von FullProductInfoString
                /// </summary>
                /// </suib-class>
                public string _FullProductInfoString;
            }

            /// <summary>
            /// USB transfer progress dialog stub. It records which transfer was started and can
            /// simulate a finished download by raising EventDownloadFinished.
            /// </summary>
            class UsbTransferProgressGuiStub : UsbTransferProgressGuiStubTemplate
            {
                /// <summary>
                /// Keeps the device passed in, so a test can check which device the code under test
                /// opened the dialog for.
                /// </summary>
                public UsbTransferProgressGuiStub(Fmsc.Communication.IConnectedDevice device)
                {
                    this.Test_ConnectedDevice = device;
                }
                /// <summary>
                /// Raised only from DownloadProject, and only when the download is not cancelled.
                /// </summary>
                public override event UsbTransferProgressGui.DelegateDownloadFinished EventDownloadFinished;
                public override void DownloadProject()
                {
                    this.Test_DownloadProject_Called = true;
                    // Leaves after marking the call, so a cancelled download raises no event and
                    // delivers no modules.
                    if (this.Test_DownloadProject_IsCancelled) return;
                    // Without subscribers nothing happens. With a subscriber, the handler receives
                    // the two preset lists, which may be null if the test did not assign them.
                    if (this.EventDownloadFinished != null)
                        this.EventDownloadFinished(this.Test_DownloadProject_ModuleCPU1, this.Test_DownloadProject_ModuleCPU2);
                }
                /// <summary>
                /// Records the call and keeps a reference to the caller's list without copying it.
                /// hashAnzeige is ignored.
                /// </summary>
                public override void UploadProject(List<IModul> uploadList, IHashAnzeige hashAnzeige)
                {
                    this.Test_UploadProject_Called = true;
                    this.Test_UploadProject_Module = uploadList;
                }
                /// <summary>
                /// Returns the nullable preset, which stays null unless the test assigns true or
                /// false.
                /// </summary>
                public override bool? ShowDialog()
                {
                    this.Test_ShowDialog_Called = true;
                    return this.Test_ShowDialog_Return;
                }

                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: Argument
                /// </summary>
                /// </suib-class>
                public Fmsc.Communication.IConnectedDevice Test_ConnectedDevice;

                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: DownloadProject wurde aufgerufen?
                /// </summary>
                /// </suib-class>
                public bool Test_DownloadProject_Called = false;
                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: DownloadProject Aufruf abbrechen?
                /// </summary>
                /// </suib-class>
                public bool Test_DownloadProject_IsCancelled = false;
                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: DownloadProject CPU1-Module Rückgabe
                /// </summary>
                /// </suib-class>
                public List<IModul> Test_DownloadProject_ModuleCPU1;
                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: DownloadProject CPU2-Module Rückgabe
                /// </summary>
                /// </suib-class>
                public List<IModul> Test_DownloadProject_ModuleCPU2;

                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: UploadProject wurde aufgerufen?
                /// </summary>
                /// </suib-class>
                public bool Test_UploadProject_Called = false;
                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: UploadProject Upload-Liste
                /// </summary>
                /// </suib-class>
                public List<IModul> Test_UploadProject_Module;

                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: ShowDialog-Rückgabe
                /// </summary>
                /// </suib-class>
                public bool? Test_ShowDialog_Return;
                /// <suib-class name="UsbTransferProgressGuiStub">
                /// <summary>
                /// Test-Implementierung: ShowDialog wurde aufgerufen?
                /// </summary>
                /// </suib-class>
                public bool Test_ShowDialog_Called = false;
            }

            #endregion Core/Verification/BuildTester

            #region Core/Verification/Multiplexer

            /// <summary>
            /// Build result stub whose module list, upload permission and module lookups are driven
            /// by test fields.
            /// </summary>
            class BuildMainStub : BuildMainStubTemplate
            {
                /// <summary>
                /// Returns the preset array itself, so the caller sees and can change the same
                /// array that the module properties search.
                /// </summary>
                public override IModul[] GetModules()
                {
                    return this.Test_GetModules_Return;
                }
                /// <summary>
                /// Returns the current flag. It starts as false, so uploads are refused unless the
                /// test enables them.
                /// </summary>
                public override bool CanUpload()
                {
                    return this.Test_CanUpload_Returns;
                }
                /// <summary>
                /// Clears the flag for good; only the test can set it back, and every CanUpload
                /// call after this returns false.
                /// </summary>
                public override void BlockUpload()
                {
                    this.Test_CanUpload_Returns = false;
                }
                /// <summary>
                /// Falls back to the base template when Test_Modul_PasswortSchutz is set; otherwise
                /// picks the first password module from the preset array.
                /// </summary>
                public override Fmsc.Modules.Security.PasswortSchutzModul Modul_PasswortSchutz
                {
                    get
                    {
                        // A non-null Test_Modul_PasswortSchutz only chooses this branch; the value
                        // returned is the base template's property, not this field.
                        if (this.Test_Modul_PasswortSchutz != null) return base.Modul_PasswortSchutz;
                        
                        // Yields null if no element is a PasswortSchutzModul. If
                        // Test_GetModules_Return itself is null, FirstOrDefault throws
                        // ArgumentNullException.
                        return this.Test_GetModules_Return.FirstOrDefault(m => m is Fmsc.Modules.Security.PasswortSchutzModul) as Fmsc.Modules.Security.PasswortSchutzModul;
                    }
                }

                /// <summary>
                /// Always searches the preset array and has no test override, unlike the other two
                /// module properties.
                /// </summary>
                public override Fmsc.Modules.ProjectData.ProjectVersionModul Modul_ProjectVersion
                {
                    get
                    {
                        // First match in array order, or null if there is none; a null preset
                        // array throws ArgumentNullException.
                        return this.Test_GetModules_Return.FirstOrDefault(m => m is Fmsc.Modules.ProjectData.ProjectVersionModul) as Fmsc.Modules.ProjectData.ProjectVersionModul;
                    }
                }

                /// <summary>
                /// Same shape as Modul_PasswortSchutz: uses the base template when
                /// Test_Modul_ProjectData is set, otherwise searches the preset modules.
                /// </summary>
                public override Fmsc.Modules.ProjectData.ProjectDataModul Modul_ProjectData
                {
                    get
                    {
                        // The test field only acts as a switch here; the value returned comes from
                        // the base template.
                        if (this.Test_Modul_ProjectData != null) return base.Modul_ProjectData;
                        // Returns the first ProjectDataModul in the array, or null when the array
                        // holds none.
                        return this.Test_GetModules_Return.FirstOrDefault(m => m is Fmsc.Modules.ProjectData.ProjectDataModul) as Fmsc.Modules.ProjectData.ProjectDataModul;
                    }
                } 

                /// <suib-class name="BuildMainStub">
                /// <summary>
                /// Test-Implementierung: Return-Wert von GetModules
                /// </summary>
                /// </suib-class>
                public IModul[] Test_GetModules_Return;

                /// <summary>
                /// Backing value for CanUpload. BlockUpload resets it to false.
                /// </summary>
                public bool Test_CanUpload_Returns = false;
            }

            partial class BuildVerificationStub : CyraBex.Builder.BuildVerificationStubTemplate
            {
                /// <summary>
                /// Returns Test_GetModules_Return by reference, which is null until the test
                /// assigns it.
                /// </summary>
                public override IModul[] GetModules()
                {
                    return this.Test_GetModules_Return;
                }
                /// <summary>
                /// Reports the current flag, which is false by default.
                /// </summary>
                public override bool CanUpload()
                {
                    return this.Test_CanUploadReturn;
                }
                /// <summary>
                /// Turns uploading off until the test sets Test_CanUploadReturn to true again.
                /// </summary>
                public override void BlockUpload()
                {
                    this.Test_CanUploadReturn = false;
                }

                /// <suib-class name="BuildVerificationStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert von GetModuls()
                /// </summary>
                /// </suib-class>
                public IModul[] Test_GetModules_Return = null;

                /// <suib-class name="BuildVerificationStub">
                /// <summary>
                /// Test-Implementierung: Rückgabewert für CanUpload()
                /// </summary>
                /// </suib-class>
                public bool Test_CanUploadReturn = false;
            }

            #endregion Core/Verification/Multiplexer
        }
    }
}
