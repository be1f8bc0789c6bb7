/*
 * Declares the shared contracts of the core library: enums, interfaces and delegates through which
 * modules, devices, configuration elements, builders and editor bindings refer to one another,
 * plus constant tables of module numbers and XML tag and attribute names. Configuration elements
 * form a tree in which IBaseIdObject supplies Id, Owner and Find, IAppConfigElement adds a
 * Position, and IConfigGroup holds further elements behind an IConfigBinary trigger. On the build
 * side, IBaseAppModule.GenerateModul yields an IModul, IBuild accepts module lists and exposes
 * IModul arrays, and IBuilder reports progress, messages and completion through delegates declared
 * here. No member carries an implementation, and the only values fixed here are compile-time
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvofen.Core.Interfaces {
#region Basic class types
    /// <summary>
    /// Several names share one numeric value, so parsing any alias gives the same member:
    /// Enum.Parse of "Verfuegbar" or "available" yields Useable (1), and "disabled" yields Blocked
    /// (3). The reverse is not unique, because ToString on a value with several names may return
    /// any of them, so persisted text should be parsed rather than compared as strings.
    /// default(eBaseAvailability) is None (0).
    /// </summary>
    public enum eBaseAvailability {
        None   = 0,
        Useable    = 1,
        Outdated   = 2,
        Blocked    = 3,
        /// <summary>
        /// Aliases are assigned from the base member rather than from literals, so renumbering
        /// Useable, Outdated or Blocked moves every alias along with it.
        /// </summary>
        enabled = Useable, available = Useable, Verfuegbar = Useable,
        Veraltet = Outdated, OutDated = Outdated,
        reserved = Blocked, disabled = Blocked
    }

    /// <summary>
    /// In takes the implicit value 0 and Out the value 1, so a DataDirection field that is never
    /// assigned, or default(DataDirection), reads as In. Inserting a member before In or Out would
    /// shift both values.
    /// </summary>
    public enum DataDirection {
        In,
        Out,
        /// <summary>
        /// Every alias here equals In (0). With Enum.Parse and ignoreCase set, "in" matches both In
        /// and IN, which makes no difference because both are 0; case-sensitive parsing accepts
        /// only the exact spellings listed.
        /// </summary>
        Input = In, IN = In, INPUT = In, Read = In, Readable = In, Receive = In, inbound = In, HardwareToApp = In, DownStream = In, from = In,
        /// <summary>
        /// Every alias here equals Out (1), so parsing "to" or "Transmit" yields Out. Enum.GetNames
        /// still lists each alias separately, so a list built from names shows every spelling.
        /// </summary>
        Output = Out, OUT = Out, OUTPUT = Out, Write = Out, Transmit = Out, outbound = Out, AppToHardware = Out, Upstream = Out, to = Out
    }
#endregion


    /// <summary>
    /// Contains all BaseObjects serializible and unserializible elemnts as interface.
    /// </summary>
    public interface IModul {
        /// <summary>
        /// PageAlign, CPU1 and CPU2 are settable here, while IBaseAppModule has read-only members
        /// of similar name (PageAlign, UploadCpu1, UploadCpu2).
        /// </summary>
        bool PageAlign { get; set; }
        /// <summary>
        /// Unsigned, so the uint constants of ModuleNumbers can be assigned without a cast, whereas
        /// IBaseAppModule.ModuleNumber is an int and needs an explicit conversion in either
        /// direction.
        /// </summary>
        uint ModulNumber { get; set; }
        bool CPU1 { get; set; }
        bool CPU2 { get; set; }
        // passiv Data
        byte[] BinData { get; }
        bool EncryptedBinaryData { get; set; }
        void ToStream(System.IO.Stream targetstream);
        /// <summary>
        /// The checksum is a uint here, while IBaseAppModule exposes Crc as a byte array, so code
        /// comparing the two must convert between representations.
        /// </summary>
        uint CRC { get; }
    }


    /// <summary>
    /// Owner is itself an IBaseIdObject, so objects link upward into a tree, and Find takes an Id
    /// string and answers with a node of the same kind.
    /// </summary>
    public interface IBaseIdObject {
        string Id { get; }
        IBaseIdObject Owner { get; }
        /// <summary>
        /// Inside implementations the parameter Id hides the property of the same name, so the
        /// property must be reached as this.Id.
        /// </summary>
        IBaseIdObject Find(string Id);
    }

    /// <summary>
    /// Because IConfigGroup is itself an IAppConfigElement, its Elements array can contain further
    /// groups, so walking a configuration needs recursion; nothing here limits the nesting depth.
    /// </summary>
    public interface IConfigGroup : IAppConfigElement, IBaseIdObject {
        /// <summary>
        /// Typed as IConfigBinary, so only a boolean configuration element can act as a group's
        /// trigger.
        /// </summary>
        IConfigBinary Trigger { get; }
        IAppConfigElement[] Elements { get; }
        bool Invert { get; }
    }

    /// <summary>
    /// The configuration tag tables below name the position attribute GROUPPOS for groups, lists,
    /// binaries and decimals alike.
    /// </summary>
    public interface IAppConfigElement : IBaseIdObject {
        int Position { get; }
    }

    /// <summary>
    /// Listing IAppConfigElement and IBaseIdObject again beside IConfigAddress adds nothing in C#,
    /// since IConfigAddress already inherits both; the same holds for IConfigBinary and
    /// IConfigDezimal.
    /// </summary>
    public interface IConfigList : IConfigAddress, IAppConfigElement, IBaseIdObject {
        string Default { get; }
        IConfigListElement[] Elements { get; }
    }

    /// <summary>
    /// Lists, binaries and decimals derive from IConfigAddress, but IConfigGroup does not, so a
    /// group has no Address of its own; code collecting addresses must test for IConfigAddress
    /// rather than IAppConfigElement.
    /// </summary>
    public interface IConfigAddress : IAppConfigElement, IBaseIdObject {
        int Address { get; }
    }

    public interface IConfigBinary : IConfigAddress, IAppConfigElement, IBaseIdObject {
        /// <summary>
        /// A binary element's Default is a bool, a list's is a string and a decimal's is a uint, so
        /// there is no common Default accessor across element kinds.
        /// </summary>
        bool Default { get; }
    }

    /// <summary>
    /// Default, Min and Max are unsigned, so Min can go no lower than 0. The interface does not
    /// itself require Min &lt;= Default &lt;= Max: Default 10 with Min 0 and Max 5 can be
    /// represented.
    /// </summary>
    public interface IConfigDezimal : IConfigAddress, IAppConfigElement, IBaseIdObject {
        uint Default { get; }
        uint Max { get; }
        uint Min { get; }
        bool IsSwitch { get; }
        /// <summary>
        /// Keys are unique within the dictionary. Its indexer throws KeyNotFoundException for an
        /// absent key, so lookups of state names that may be missing should use TryGetValue.
        /// </summary>
        Dictionary<string, iBaseImage> SwitchStates { get; }
        string LinkedConnector { get; } 
    }

    public interface IConfigListElement : IBaseIdObject {
        string Value { get; }
        /// <summary>
        /// Messages is settable while Value is read-only, so messages can be attached to an element
        /// after it exists without touching its value.
        /// </summary>
        Message.iMessages Messages { get; set; }
    }

    public interface IBaseAppConfig : IBaseIdObject {
        IAppConfigElement[] Elements { get; }
        bool IsToggleConfig { get; }
    }

    /// <summary>
    /// Base method of AppModule (IO-Stiftleist or Base module)
    /// </summary>
    public interface IBaseAppModule : IBaseIdObject, iBaseIcon {
        /// <summary>
        /// The MODULE attribute table in BaseXMLTags has one name for each of AesEncrypted,
        /// Availability, BinaryFile, BinaryFileSimulation, ModuleNumber, PageAlign, UploadCpu1,
        /// UploadCpu2, Version and SortPosition. Renaming a string there does not rename the
        /// property, and vice versa.
        /// </summary>
        bool AesEncrypted { get; }
        uint AnzahlFixInputs { get; }
        uint AnzahlMaxInputs { get; }
        eBaseAvailability Availability { get; }
        string BinaryFile { get; }
        string BinaryFileSimulation { get; }
        IBaseAppConfig Configuration { get; }
        /// <summary>
        /// Converts the module description into an IModul, the type that carries binary data, a CRC
        /// and a module number for the build.
        /// </summary>
        IModul GenerateModul();
        /// <summary>
        /// Signed here but unsigned in IModul.ModulNumber and the ModuleNumbers constants, so a
        /// value such as 0x12D (301) must be cast when moved between them.
        /// </summary>
        int ModuleNumber { get; }
        bool PageAlign { get; }
        IBaseResourceRequest[] Resources { get; }
        bool UploadCpu1 { get; }
        bool UploadCpu2 { get; }
        string Version { get; }
        byte[] Crc { get;}
        iBasePort[] Ports { get;}
        int SortPosition { get;} 
    }


    /// <summary>
    /// Base method of device (Safety device or Passive device)
    /// </summary>
    public interface IBaseDevice : iBaseObject, IBaseIdObject, iBaseIcon {
        IBaseUsbActions UsbActions { get; }
        eBaseAvailability Availability { get; }
        iBaseInitValue[] InitValues { get; }
    }

    public interface IInputs {
        /// <summary>
        /// A and B are two input groups of the same type, each offering six named inputs and an
        /// encoder counter through IInputGroup.
        /// </summary>
        IInputGroup A { get; }
        IInputGroup B { get; }
    }

    public interface IOutputCouplingElement : iDataItem, iBindItem {
        event EventHandler_OutputCouplingElement_DeleteButtonClicked Event_DeleteElement;
        event EventHandler_OutputCouplingElement_HasChanges Event_HasChanges;
        /// <summary>
        /// Outside its declaring class an event can only be subscribed or unsubscribed, never read.
        /// These checks let a caller see whether a handler is already attached before adding it
        /// again and receiving each notification twice.
        /// </summary>
        bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler);
        bool IsEventDeleteElementHandlerRegistered(Delegate prospectiveHandler);

        string Id { get; }

        /// <summary>
        /// Each editable field is wrapped in a binding item whose Value is both readable and
        /// writable, so user interface bindings and code work on the same value object.
        /// </summary>
        Interfaces.ITwoWayBindingItem<string> TextName { get; }
        int ViewPosition { get; set; }
        /// <summary>
        /// The enum variant of the binding item also supplies EnumValues, the set of choices for
        /// the master output.
        /// </summary>
        Interfaces.ITwoWayBindingEnumItem<Interfaces.Enums.eOC_MasterOutputs> MasterOutput { get; }
        /// <summary>
        /// Four separate boolean outputs with no indexer, so code that visits them all has to name
        /// SafetyOutput1 through SafetyOutput4 one by one.
        /// </summary>
        Interfaces.ITwoWayBindingItem<bool> SafetyOutput1 { get; }
        Interfaces.ITwoWayBindingItem<bool> SafetyOutput2 { get; }
        Interfaces.ITwoWayBindingItem<bool> SafetyOutput3 { get; }
        Interfaces.ITwoWayBindingItem<bool> SafetyOutput4 { get; }
    }

    public interface IOutputOffDelayInternalError : iDataItem, iBindItem {
        event EventHandler_OutputOffDelayInternalError_HasChanges Event_HasChanges;

        /// <summary>
        /// The indexer and the four named outputs return the same item type. The interface sets no
        /// index range or base, so whether 0 or 1 addresses SafetyOutput1 has to be taken from the
        /// implementing class.
        /// </summary>
        ITwoWayBindingMinMaxItem this[int input] { get; }
        string Id { get; }
        ITwoWayBindingMinMaxItem SafetyOutput1 { get; }
        ITwoWayBindingMinMaxItem SafetyOutput2 { get; }
        ITwoWayBindingMinMaxItem SafetyOutput3 { get; }
        ITwoWayBindingMinMaxItem SafetyOutput4 { get; }
        /// <summary>
        /// Unlike the other members, IsEditAllowed is typed as the concrete
        /// TwoWayBindingValue&lt;bool&gt; class rather than an interface, which ties every
        /// implementation to that class.
        /// </summary>
        Cyvofen.Core.WPF_Binding.TwoWayBindingValue<bool> IsEditAllowed { get; }
    }

    // Delegates, because of recursive includes
    public delegate void EventHandler_InputGroup_HasChanges(object sender);
    /// <summary>
    /// Besides the sender, handlers receive a callback taking a string and a float, which they can
    /// invoke to pass those two values back to the raiser.
    /// </summary>
    public delegate void EventHandler_InputGroup_FilterValueChanged(object sender, Action<string, float> filterPopupCallback);
    public delegate void EventHandler_iInput_HasChanges(object sender);
    public delegate void EventHandler_iInput_FilterValuesChanged(object sender, Action<string, float> filterPopupCallback);
    public delegate void EventHandler_iEncoderCounter_HasChanges(object sender);
    /// <summary>
    /// Handlers get both the previous and the new mode, so they can react to the specific
    /// transition without storing the old mode themselves.
    /// </summary>
    public delegate void EventHandler_iEncoderCounter_ModeChanged(object sender, Enums.eEC_Mode oldMode, Enums.eEC_Mode mode);

    public interface IInputGroup {
        event EventHandler_InputGroup_FilterValueChanged Event_FilterValueChanged;
        event EventHandler_InputGroup_HasChanges Event_HasChanges;

        /// <summary>
        /// The indexer sits beside six named inputs I1 to I6, and the interface does not state
        /// whether index 0 or 1 addresses I1.
        /// </summary>
        iInput this[int input] { get; }
        string Id { get; }
        iEncoderCounter EncoderCounter { get; }
        iInput I1 { get; }
        iInput I2 { get; }
        iInput I3 { get; }
        iInput I4 { get; }
        iInput I5 { get; }
        iInput I6 { get; }
    }

    /// <summary>
    /// Each item holds a uint Value together with a separate uint VerificationValue at an int
    /// Address. IDeviceConfigData and IVerificationValue follow the same value-plus-verification
    /// pairing.
    /// </summary>
    public interface IAppConfigItem : iBindItem, iDataItem {
        int Address { get; set; }
        uint Value { get; set; }
        uint VerificationValue { get; set; }
    }

    public interface IDataItemElement {
        /// <summary>
        /// Handlers receive a single object argument, so they must cast it to the type they expect.
        /// </summary>
        event Action<object> Event_ValueChanged;

        /// <summary>
        /// InitialValue, Value, IsChanged and IsNew are all settable, and the values are typed
        /// object, so comparing them needs Equals, because == on object compares references and two
        /// boxed 5s are not ==.
        /// </summary>
        object InitialValue { get; set; }
        bool IsChanged { get; set; }
        /// <summary>
        /// Same purpose as the registration checks on IOutputCouplingElement: the event cannot be
        /// inspected from outside its class.
        /// </summary>
        bool IsEventHandlerRegistered(Delegate prospectiveHandler);
        bool IsNew { get; set; }
        string Name { get; set; }
        object Value { get; set; }
    }

    public interface IVerificationValue : IDataItemElement {
        /// <summary>
        /// The verification value has its own change flag, so edits to Value and to
        /// VerificationValue are tracked independently.
        /// </summary>
        object VerificationValue { get; set; }
        bool VerificationValueIsChanged { get; set; }
    }

    public interface ITwoWayBindingMinMaxItem {
        /// <summary>
        /// Error together with the string indexer below has the same shape as
        /// System.ComponentModel.IDataErrorInfo. The interface does not derive from it, so WPF
        /// validation uses these members only if the implementing class also declares
        /// IDataErrorInfo.
        /// </summary>
        string Error { get; }
        bool IsValueValid { get; }
        int Max { get; set; }
        int Min { get; set; }
        string TextValue { get; set; }
        /// <summary>
        /// Value is read-only while TextValue is settable, so through this interface a new value
        /// can only be supplied as text.
        /// </summary>
        int Value { get; }

        string this[string propertyName] { get; }
    }

    
    public interface ITwoWayBindingItem<T> {
        /// <summary>
        /// Both accessors are present, and a WPF TwoWay binding needs them in order to write user
        /// input back to the source.
        /// </summary>
        T Value { get; set; }
    }

    public interface ITwoWayBindingEnumItem<T> : ITwoWayBindingItem<T> {
        /// <summary>
        /// A non-generic Array, so its elements come back as object and must be cast to T.
        /// </summary>
        Array EnumValues { get; }
    }

    public interface ITwoWayBindingComboBoxItem<T> {
        /// <summary>
        /// This event has the same signature as INotifyPropertyChanged.PropertyChanged. Without
        /// deriving from that interface, WPF listens to it only if the implementing class declares
        /// INotifyPropertyChanged as well.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Exposing System.Windows.Controls.ComboBoxItem puts WPF control types into the contract,
        /// so every implementation needs the WPF assemblies. Selection goes through the settable
        /// Value, while EnumValue is read-only.
        /// </summary>
        List<System.Windows.Controls.ComboBoxItem> ComboBoxItems { get; }
        T EnumValue { get; }
        System.Windows.Controls.ComboBoxItem Value { get; set; }
    }

    /// <summary>
    /// Receives the element to be deleted and a userConfirm flag, and answers with one of the four
    /// eDeactivationPort outcomes instead of a plain bool.
    /// </summary>
    public delegate eDeactivationPort IsDeactivationPortDeleteAllowedDependency(iFastSwitchOffElement sender, bool userConfirm);

    /// <summary>
    /// Values are fixed explicitly from 0 to 3, so an uninitialized eDeactivationPort reads as
    /// DeleteForbidden.
    /// </summary>
    public enum eDeactivationPort {
        DeleteForbidden = 0,
        DeleteAllowed   = 1,
        StillUsed       = 2,
        NotUsed         = 3
    }

    /// <summary>
    /// Each of these handlers receives only the sender, except the input element mode handler,
    /// which also gets the new eFS_InputUsage.
    /// </summary>
    public delegate void EventHandler_OutputCouplingElement_DeleteButtonClicked(object sender);
    public delegate void EventHandler_OutputCouplingElement_HasChanges(object sender);
    public delegate void EventHandler_OutputOffDelayInternalError_HasChanges(object sender);
    public delegate void EventHandler_iFastSwitchOffElement_DeleteButtonClicked(object sender);
    public delegate void EventHandler_iFastSwitchOffElement_HasChanges(object sender);
    public delegate void EventHandler_iFastSwitchOffElement_InputModeChanged(object sender);
    public delegate void EventHandler_iFastSwitchOffInputElement_ModeChanged(object sender, Enums.eFS_InputUsage mode);


    /// <summary>
    /// The RESOURCE-REQUEST attribute table in BaseXMLTags lists TYP, IN, OUT, X, Y, UNIT_ID and
    /// FACTOR, matching Typ, In, Out, X, Y, UnitId and Factor. HasText has no counterpart among
    /// those names.
    /// </summary>
    public interface IBaseResourceRequest {
        Enums.ResourceType Typ { get; }
        int Out { get; }
        int In { get; }
        int X { get; }
        int Y { get; }
        string UnitId { get; }
        double Factor { get; }
        bool HasText { get; }
    }



    /// <summary>
    /// Each member has a matching attribute name in BaseXMLTags.USBACTIONS. DeviceUniqueId is a
    /// uint, and the other seven are capability flags.
    /// </summary>
    public interface IBaseUsbActions {
        bool CanEraseUserArea { get; }
        bool CanLiveDebugStream { get; }
        bool CanOpenProject { get; }
        bool CanReadErrorLog { get; }
        bool CanReadHistoryLog { get; }
        bool CanSaveProject { get; }
        bool CanEditDeviceNr { get; }
        uint DeviceUniqueId { get; }
    }

    /// <summary>
    /// Receives the candidate external test mode and answers whether switching to it is permitted.
    /// </summary>
    public delegate bool IsExternalTestModeChangeAllowedDependency(Enums.eIN_ExternalTestMode mode);

    /// <summary>
    /// The parameter order is progress, then message, which is the reverse of
    /// EventHandler_BuildProgressChanged further down, so a handler written for one does not fit
    /// the other.
    /// </summary>
    public delegate void BuildJobProgressChanged(int progress, string message);

    public interface IAppModulCallData {
        int CallNumber { get; }
        int ModulNumber { get; }
    }

    /// <summary>
    /// Adds a settable CallPosition to the passive content type, and IPassiveCombination extends
    /// this with a settable Name.
    /// </summary>
    public interface IPassiveAppModule : iPassiveBaseContent {
        int CallPosition { get; set; }
    }

    public interface IPassiveCombination : IPassiveAppModule {
        string Name { get; set; }
    }

    /// <summary>
    /// Combination inputs and outputs declare the same member but are separate interfaces, so one
    /// cannot be passed where the other is expected. IUpdateResult keeps them in separate lists.
    /// </summary>
    public interface IPassiveCombinationInput : iPassiveBaseContent {
        string DataType { get; set; }
    }

    public interface IPassiveCombinationOutput : iPassiveBaseContent {
        string DataType { get; set; }
    }

    public interface IResourceItem : iBindItem, iDataItem {
        /// <summary>
        /// Type has no setter here, so it stays as created, while Mapping, Address, AddressOut and
        /// Internal can all be changed.
        /// </summary>
        Enums.ResourceType Type { get; }
        int Mapping { get; set; }
        int Address { get; set; }
        int AddressOut { get; set; }
        bool Internal { get; set; }
    }

    /// <summary>
    /// ObjectTableName and ObjectIndex use the same table-name-plus-index form as the binding
    /// lookups in the IProjectGet interfaces.
    /// </summary>
    public interface IBuildError {
        Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; }
        string ObjectTableName { get; }
        int ObjectIndex { get; }
        string Id { get; }
        string MessageId { get; }
        /// <summary>
        /// Declaring ToString in an interface adds no obligation, because every class inherits a
        /// public ToString from object; implementations override it only to change the text.
        /// </summary>
        string ToString();
        bool IsWarning { get; }
    }

    /// <summary>
    /// AddModules receives a List&lt;IModul&gt;, while GetModules returns an IModul array, which
    /// has a fixed length.
    /// </summary>
    public interface IBuild {
        // Add modules such as projectversion etc.
        void AddModules(List<IModul> modules);
        // List of build errors
        List<IBuildError> BuildErrors { get; set; }
        // is ready for upload?
        bool CanUpload();
        // block upload if non-scope error is detected
        void BlockUpload();
        // get List of modules
        IModul[] GetModules();
    }

    /// <summary>
    /// DataIndex is read-only and is the key that ByBindingAndDataIndex searches on, while
    /// DataValue and VerificationDataValue are settable, like the pairing on IAppConfigItem.
    /// </summary>
    public interface IDeviceConfigData : iDataItem {
        uint DataIndex { get; }
        uint DataValue { get; set; }
        uint VerificationDataValue { get; set; }
    }

    /// <summary>
    /// Every handover item has an Address and a Direction. Each derived interface adds one payload:
    /// a memory with an inversion flag, a raw constant, a plain memory or a timer.
    /// </summary>
    public interface IHandoverData {
        int Address { get; }
        DataDirection Direction { get; }
    }

    /// <summary>
    /// IHandoverDataConnector and IHandoverDataMemory both expose Memory but are unrelated
    /// interfaces, so a type test for one does not match the other.
    /// </summary>
    public interface IHandoverDataConnector : IHandoverData {
        uint Memory { get; }
        bool Inverted { get; }
    }

    public interface IHandoverDataConstant : IHandoverData {
        uint ValueRaw { get; }
    }

    public interface IHandoverDataMemory : IHandoverData {
        uint Memory { get; }
    }

    public interface IHandoverDataTimer : IHandoverData {
        uint Timer { get; }
    }

    /// <summary>
    /// Items are found either by active port or by active port and address. The single-result
    /// method returns one item, and the others return an array or a list.
    /// </summary>
    public interface IProjectGetAppConfigItem {
        IAppConfigItem[] OfActivePort(iActivePort activePort);
        IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address);
        List<IAppConfigItem> All();
    }

    public interface IProjectGetDeviceConfigData {
        IDeviceConfigData[] ByBinding(string table, int index);
        IDeviceConfigData ByBindingAndDataIndex(string bindTable, int bindIndex, uint dataIndex);
    }

    public interface IProjectGetDeviceInitDataOutputCouplingElement {
        List<IOutputCouplingElement> ByBinding(string bindTableName, int bindIndex);
        IOutputCouplingElement ByIndex(int index);
    }

    public interface IProjectGetDeviceInitDataSafetyOutputDelay {
        IOutputOffDelayInternalError ByBinding(string bindTableName, int bindIndex);
    }

    /// <summary>
    /// ByBindingAndAddress returns one item for a binding and address, whereas ByBindingAndType
    /// returns an array of items for a binding and type.
    /// </summary>
    public interface IProjectGetResources {
        int CountOfType(Enums.ResourceType resType);
        IResourceItem[] All { get; }
        IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address);
        IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Enums.ResourceType Type);
        IResourceItem ByIndex(int Index);
        IResourceItem[] AllGlobalOfCombination(string combinationName);
    }

    public interface IProjectIdModule {
        byte[] ProjectHash { get; }
    }

    /// <summary>
    /// Collects the effects of an edit as flags and lists. Merge returns nothing and takes another
    /// result, so it folds that result into the receiving one.
    /// </summary>
    public interface IUpdateResult {
        bool DeviceNumberChanged { get; }
        int OldDeviceNr { get; }
        int NewDeviceNr { get; }
        /// <summary>
        /// DeviceNumberChanged, OldDeviceNr and NewDeviceNr are read-only, so within this interface
        /// DeviceNrChanged is the only member that takes a device number change.
        /// </summary>
        void DeviceNrChanged(int oldNr, int newNr);
        List<iDataItem> NewDataItems { get; set; }
        bool TexRenderingRequired { get; set; }
        bool CallPositionChanged { get; set; }
        bool CellChanged { get; set; }
        bool ConnectedChanged { get; set; }
        List<IPassiveCombinationInput> AddedOrRemovedDeletedPassiveCombinationInputs { get; set; }
        List<IPassiveCombinationOutput> AddedOrRemovedPassiveCombinationOutputs { get; set; }
        bool EnabledChanged { get; set; }
        /// <summary>
        /// As with ToString on IBuildError, declaring Equals here adds no obligation, since object
        /// already supplies a public Equals(object).
        /// </summary>
        bool Equals(object obj);
        bool FireEvent_CombinationInputListChanged { get; set; }
        bool FireEvent_CombinationOutputListChanged { get; set; }
        bool FireEvent_CombinationsChanged { get; set; }
        /// <summary>
        /// Keyed by int, so each net appears at most once. Dictionary.Add throws for a key already
        /// present, while the indexer overwrites the existing entry.
        /// </summary>
        Dictionary<int, bool> NetsToValidate { get; set; }
        bool InvertChanged { get; set; }
        void Merge(IUpdateResult result);
        bool NameChanged { get; set; }
        bool NewItemAdded { get; set; }
        List<int> NewRouteRequests { get; set; }
        Cyvofen.Core.Graphic.GridPoint OldPosition { get; set; }
        bool PositionChanged { get; set; }
        List<iDataItem> ProjektDataItemsToUpdate { get; set; }
        bool RepaintNeeded { get; set; }
        bool RowDeleted { get; set; }
        bool SizeChanged { get; set; }
        iStatus StatusBeforeUpdate { get; set; }
        bool StatusChanged { get; set; }
    }

    public interface IBuilder {
        /// <summary>
        /// Start and Stop take no arguments, so whatever the builder works on has to be supplied
        /// before Start. Results come back only through the three events.
        /// </summary>
        event Interfaces.EventHandler_BuildProgressChanged Event_BuildProgressChanged;
        event Interfaces.EventHandler_BuildFinished Event_BuildFinished;
        event Interfaces.EventHandler_BuildHasMessage Event_HasMessage;
        void Start();
        void Stop();
    }

    /// <summary>
    /// Holds only uint constants. Constants are copied into calling code at compile time, so
    /// changing a number here requires rebuilding every assembly that uses it.
    /// </summary>
    public struct ModuleNumbers {
        // Passwort Sperre
        public const uint PasswordSchutzModul               = 0x64;
        // Programmablauf Plan
        public const uint ProgrammAblaufPlan                = 0x67;
        // InitDataModul Cpu1
        public const uint InitDataModulCpu1                 = 0x68;
        // Fehler Anzeige
        public const uint ErrorModule                       = 0x69;
        // Hash um das Bild dem Projekt zuzuordnen
        public const uint ProjectIdModule                   = 0x6A;
        // Projektname Modul
        public const uint ProjectNameModule                 = 0x6b;
        // History Modul
        public const uint HistoryModule                     = 0x71;
        // vorhanden Projektdaten
        public const uint ProjectDataModul                  = 0x73;
        // vorhanden Verifydaten
        public const uint VerificationDataModul             = 0x74;
        // Pruefsummenmodul Dummy 
        public const uint VerificationSizeDummyModul        = 0x75;

        public const uint ProgrammAblaufPlanVerification    = 0x76;
        public const uint InitDataModulVerification         = 0x77;
        public const uint ProjectVersionsModul              = 0x78;
        public const uint SimulatorDataModul                = 0x79;

        // Slot transfer modules for CPU1 & CPU2. These limits are used when it is unknown
        // which modules exist in a .bin and the .dis only can be checked by the macel
        // address. When a .bin is generated from a project all modules with exact their
        // number are listet to be able to check, if for all listet modules data exists
        public const uint SlotTransferModule_Min            = 0x12D;
        /// <summary>
        /// Taking Min and Max as inclusive bounds, the slot range runs from 0x12D (301) to 0x13C
        /// (316), which is 16 numbers.
        /// </summary>
        public const uint SlotTransferModule_Max            = 0x13C;

        // see comment for SlotTransferModule_Min|Max
        public const uint VerificationSlotTransferModule_Min = 0x191;
        /// <summary>
        /// Likewise 0x191 (401) to 0x1A0 (416), again 16 numbers. Each bound lies exactly 0x64
        /// (100) above the matching slot transfer bound.
        /// </summary>
        public const uint VerificationSlotTransferModule_Max = 0x1a0;

        // einstellungen
        public const uint SettingsModule = 0x1F2;

        // system module
        public const uint UserMat           = 0x1F3;
    }

    public interface IErrorModule {
        IErrorEntry[] ErrorEntries { get; }
    }

    /// <summary>
    /// Each entry pairs a byte device number with three ushort error codes: one for the display,
    /// one for CPU1 and one for CPU2.
    /// </summary>
    public interface IErrorEntry {
        byte DeviceNumber { get; }
        ushort ErrorCodeDisplay { get; }
        ushort ErrorCodeCpu1 { get; }
        ushort ErrorCodeCpu2 { get; }
    }

    public interface IHelpManager {
        void SetLanguage(string twoLetterISORegionName);
        void ShowHelp(string helpDocumentName);
        void ShowHelp();
        void ShowInstallationManual();
    }
    /// <summary>
    /// Extends IModul with Add, which takes one init data block per call, and with a master UID
    /// query.
    /// </summary>
    public interface IInitDataModul : IModul {
        // add InitDataBlock
        void Add(IInitDataBlock initDataBlock);
        /// <summary>
        /// Returns uint?, so a caller must handle null before using the result, because reading
        /// .Value of a null uint? throws InvalidOperationException.
        /// </summary>
        uint? GetMasterUid();
    }

    /// <summary>
    /// Each block carries an int bus address, a single-byte DataID and a byte array payload, and
    /// all three are settable.
    /// </summary>
    public interface IInitDataBlock {
        int DeviceBusAddress { get; set; }
        byte DataID { get; set; }
        byte[] Data { get; set; }
    }

    /// <summary>
    /// The order is message, then progress, the reverse of BuildJobProgressChanged above.
    /// </summary>
    public delegate void EventHandler_BuildProgressChanged(string message, int progress);
    public delegate void EventHandler_BuildFinished(IModul pap, BuildErrorList errors);
    public delegate void EventHandler_BuildHasMessage(object sender, string message);

    /// <summary>
    /// The same pattern as IsExternalTestModeChangeAllowedDependency, for encoder counter modes:
    /// the candidate eEC_Mode goes in and a bool comes back.
    /// </summary>
    public delegate bool IsModeChangeAllowedDependency(Enums.eEC_Mode mode);

    public interface IInitDataGenerator {
        bool IsInitDataValid(iPassiveDevice passiveDevice);
        iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev);

        /// <summary>
        /// All three results are out parameters, so an implementation must assign each of them
        /// before returning normally. The caller gets the error list, the init data blocks and the
        /// generated modules from a single call.
        /// </summary>
        void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrorList, out List<IInitDataBlock> initData, out List<IModul> generatedModules);

        // handles these id
        string[] IdsToLower { get; }
        // handles devices of this type
        byte DeviceType { get; }
        }

    /// <summary>
    /// Handlers receive the provider together with its allowed base objects as an array, not just a
    /// notice that something changed.
    /// </summary>
    public delegate void DelegateBaseObjectProviderAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects);

    /// <summary>
    /// Nested structs group the XML element and attribute names for each element kind. All members
    /// are const strings copied into callers at compile time, so a changed spelling takes effect in
    /// other assemblies only after they are rebuilt.
    /// </summary>
    public struct BaseXMLTags {
        public struct Globals {
            /// <summary>
            /// Most Globals constants are internal and visible only inside this assembly; only
            /// ADDRESS and GROUPPOS are public.
            /// </summary>
            internal const string ID       = "ID";
            public const string   ADDRESS  = "ADDRESS";
            internal const string DEFAULT  = "DEFAULT"; 
            internal const string MIN      = "MIN";
            internal const string MAX      = "MAX";
            public const string   GROUPPOS = "GROUPPOS";
            internal const string VALUE    = "VALUE";
            internal const string TYP      = "TYP";
            internal const string CATEGORY = "CATEGORY";
            internal const string VERSION  = "VERSION";
            internal const string HEIGHT   = "HEIGHT";
            internal const string WIDTH    = "WIDTH";
        }

        public struct RESOURCES {
            public const string Tag                     = "RESOURCE";
            /// <summary>
            /// TagPointer appends "_Id" to the tag, giving "RESOURCE_Id". The same pattern yields
            /// "IMAGE_Id", "PORT_Id" and the rest, all concatenated at compile time.
            /// </summary>
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
                public const string QUANTITY            = "QUANTITY";
                public const string TYPE                = "TYPE";
            }

            public struct RESOURCE_REQUEST  {
                /// <summary>
                /// This tag contains a hyphen, so its pointer becomes "RESOURCE-REQUEST_Id".
                /// </summary>
                public const string Tag                 = "RESOURCE-REQUEST";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string TYP             = "TYP";
                    public const string IN              = "IN";
                    public const string OUT             = "OUT";
                    public const string X               = "X";
                    public const string Y               = "Y";
                    public const string UnitId          = "UNIT_ID";
                    public const string Factor          = "FACTOR";
                }
            }
        }

        public struct IMAGE {
            public const string Tag                     = "IMAGE";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
                public const string SRC                 = "SRC";
                public const string HEIGHT              = "HEIGHT";
                public const string WIDTH               = "WIDTH";
                public const string GRID_HEIGHT         = "GRID_HEIGHT";
                public const string GRID_WIDTH          = "GRID_WIDTH";
            }
        }

        public struct INITVALUE {
            public const string Tag                     = "INITVALUE";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
                public const string DEFAULT             = "DEFAULT";
                public const string MINVALUE            = "MINVALUE";
                public const string MAXVALUE            = "MAXVALUE";
            }
        }

        /// <summary>
        /// LAYOUT nests its own element kinds, each with the same Tag and TagPointer pair, and most
        /// of them have their own attribute table.
        /// </summary>
        public struct LAYOUT {
            public const string Tag                     = "LAYOUT";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
            }

            public struct DOUBLE {
                public const string Tag                 = "DOUBLE";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                }
            }

            public struct STYLE {
                public const string Tag                 = "STYLE";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                }
            }

            public struct COLOR {
                public const string Tag                 = "COLOR";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                }
            }

            /// <summary>
            /// The element name "VALUE" is the same string as Globals.VALUE and the SwitchState
            /// Value attribute, so that text appears in several roles.
            /// </summary>
            public struct VALUE {
                public const string Tag                 = "VALUE";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string VALUE_Text      = "VALUE_Text";
                    public const string STATUS          = "STATUS";
                }
            }

            public struct GRIDSIZE {
                public const string Tag                 = "GRIDSIZE";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                    public const string HEIGHT          = "HEIGHT";
                    public const string WIDTH           = "WIDTH";
                }
            }

            public struct LAYOUTPROPERTY {
                public const string Tag                 = "LAYOUTPROPERTY";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string NAME            = "NAME";
                    public const string TARGET          = "TARGET";
                }
            }
        }

        public struct MESSAGEFILE {
            public const string Tag                     = "MESSAGEFILE";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string SRC                 = "SRC";
            }
        }

        /// <summary>
        /// BOUNDS and SIZE both carry HEIGHT and WIDTH, and BOUNDS adds X and Y.
        /// </summary>
        public struct PORT {
            public const string Tag                     = "PORT";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
                public const string CATEGORY            = "CATEGORY";
                public const string ENABLE              = "ENABLE";
                public const string MULTIPLE_ACTIVE     = "MULTIPLE_ACTIVE";
                public const string NAME                = "NAME";
                public const string VISIBLE             = "VISIBLE";
            }

            public struct BOUNDS {
                public const string Tag                 = "BOUNDS";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string HEIGHT          = "HEIGHT";
                    public const string WIDTH           = "WIDTH";
                    public const string X               = "X";
                    public const string Y               = "Y";
                }
            }

            /// <summary>
            /// Connector attributes include both ADDRESS and DIRECTION, the same two properties
            /// that IHandoverData carries.
            /// </summary>
            public struct CONNECTOR {
                public const string Tag                 = "CONNECTOR";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                    public const string ADDRESS         = "ADDRESS";
                    public const string DATATYPE        = "DATATYPE";
                    public const string DEFAULT_VALUE   = "DEFAULT_VALUE";
                    public const string DIRECTION       = "DIRECTION";
                    public const string FORCE_CONNECT   = "FORCE_CONNECT";
                    public const string HARDWARE_TYPE   = "HARDWARE_TYPE";
                    public const string IO_MASK         = "IO_MASK";
                    public const string ProcessType     = "PROCESS_TYPE";
                }
            }

            /// <summary>
            /// Defines only a tag and its pointer, with no attribute table.
            /// </summary>
            public struct CONNECTOR_PAIR {
                public const string Tag                 = "CONNECTOR_PAIR";
                public const string TagPointer          = Tag + "_Id";
            }

            
            public struct SIZE {
                public const string Tag                 = "SIZE";
                public const string TagPointer          = Tag + "_Id";
                public struct Attributes {
                    public const string HEIGHT          = "HEIGHT";
                    public const string WIDTH           = "WIDTH";
                }
            }
        }

        public struct OBJECT {
            public const string Tag                      = "OBJECT";
            public const string TagPointer               = Tag + "_Id";
            public struct Attributes {
                public const string ID                   = "ID";
                public const string TYP                  = "TYP";
                public const string MULTIPLE             = "MULTIPLE";
                public const string CATEGORY             = "CATEGORY";
            }
        }
    
        /// <summary>
        /// Unlike the other groups, this one has no Tag or TagPointer, and its member names differ
        /// from their values: JUMP_IN_CPU1 holds "JUMP_IN_MODULE_CPU1".
        /// </summary>
        public struct SYSTEM_CONTAINER {
            // system container
            public const string JUMP_IN_CPU1         = "JUMP_IN_MODULE_CPU1";
            public const string JUMP_IN_CPU2         = "JUMP_IN_MODULE_CPU2";
            public const string VERSION              = "VERSION";
        }

        public struct APPCONFIG {
            public const string Tag                      = "APPCONFIG";
            public const string TagPointer               = Tag + "_Id";
            public struct Attributes {
                public const string ID                   = "ID";
            }

            public struct ConfigGroup {
                public const string Tag                  = "CONFIGGROUP";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string ID               = "ID";
                    public const string TRIGGER          = "TRIGGER";
                    /// <summary>
                    /// The member is named POSITION but holds "GROUPPOS", the same string as
                    /// Globals.GROUPPOS. The list, binary and decimal tables do the same.
                    /// </summary>
                    public const string POSITION         = "GROUPPOS";
                }
            }

            public struct ConfigList {
                public const string Tag                  = "CONFIGLIST";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string ID               = "ID";
                    public const string ADDRESS          = "ADDRESS";
                    public const string DEFAULT          = "DEFAULT";
                    public const string POSITION         = "GROUPPOS";
                }
            }

            public struct ConfigListElement {
                public const string Tag                  = "CONFIGLISTELEMENT";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string ID              = "ID";
                    public const string VALUE           = "VALUE";
                }
            }

            public struct ConfigBinary {
                public const string Tag                  = "CONFIGBINARY";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string ID               = "ID";
                    public const string ADDRESS          = "ADDRESS";
                    public const string DEFAULT          = "DEFAULT";
                    public const string POSITION         = "GROUPPOS";
                }
            }

            public struct ConfigDezimal {
                /// <summary>
                /// The tag string is "CONFIGDECIMAL" while the struct is named ConfigDezimal, so
                /// searches for the XML text must use the tag value.
                /// </summary>
                public const string Tag                  = "CONFIGDECIMAL";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string ID               = "ID";
                    public const string ADDRESS          = "ADDRESS";
                    public const string DEFAULT          = "DEFAULT";
                    public const string MAX              = "MAX";
                    public const string MIN              = "MIN";
                    public const string POSITION         = "GROUPPOS";
                    public const string LINKED_CONNECTOR = "LINKED_CONNECTOR";
                }
            }

            public struct SwitchState {
                public const string Tag                  = "SWITCHSTATE";
                public const string TagPointer           = Tag + "_Id";
                public struct Attributes {
                    public const string Value            = "VALUE";
                }
            }
        }

        public struct FILELOAD {
            /// <summary>
            /// The tag value "FILE_LOAD" has an underscore that the struct name lacks, and its
            /// pointer is "FILE_LOAD_Id".
            /// </summary>
            public const string Tag                     = "FILE_LOAD";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string SRC                 = "SRC";
            }
        }

        public struct POSITION {
            public const string Tag                     = "POSITION";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID             = "ID";
                public const string X              = "X";
                public const string Y              = "Y";
            }
        }

        public struct TEXT {
            public const string Tag                     = "TEXT";
            public const string TagPointer              = Tag + "_Id";
            public struct Attributes {
                public const string ID                  = "ID";
                public const string ACTIVE              = "ACTIVE";
                public const string ALIGN               = "ALIGN";
                public const string READ_ONLY           = "READ_ONLY";
                public const string FIX_POSITION        = "FIX_POSITION";
                public const string SHOW_TRIGGER        = "SHOW_TRIGGER";
                public const string LAYOUT              = "LAYOUT";
                public const string COLOR_ID            = "COLOR_ID";
                public const string RATIO_ID            = "RATIO_ID";
                public const string STYLE_ID            = "STYLE_ID";
            }
        }

        public struct USBACTIONS {
            public const string Tag = "USBACTIONS";
            public const string TagPointer = Tag + "_Id";

            public struct Attributes {
                /// <summary>
                /// Attribute spellings differ from the member names, e.g. CanEditDeviceNr is
                /// written as "CAN_EDIT_DEVICE_NUMBER", so the constant, not the member name, gives
                /// the text.
                /// </summary>
                public const string DeviceUniqueId = "DEVICE_UNIQUE_ID";
                public const string CanEditDeviceNr = "CAN_EDIT_DEVICE_NUMBER";
                public const string CanEraseUserArea = "CAN_ERASE_USER_AREA";
                public const string CanLiveDebugStream = "CAN_LIVE_DEBUG_STREAM";
                public const string CanOpenProject = "CAN_OPEN_PROJECT";
                public const string CanReadErrorLog = "CAN_READ_ERROR_LOG";
                public const string CanReadHistoryLog = "CAN_READ_HISTORY_LOG";
                public const string CanSaveProject = "CAN_SAVE_PROJECT";
            }
        }

        public struct MODULE {
            public const string Tag = "MODULE";
            public const string TagPointer = Tag + "_Id";
            /// <summary>
            /// System and User follow the "_Id" suffix pattern of TagPointer but are written as
            /// literals instead of being derived from a tag constant.
            /// </summary>
            public const string System = "SYSTEM_Id";
            public const string User = "USER_Id";

            public struct Attributes {
                public const string AES_ENCRYPTED       = "AES_ENCRYPTED";
                public const string AVAILABILITY        = "AVAILABILITY";
                public const string BINARYFILE          = "BINARYFILE";
                public const string BINARYFILE_SIMULATION = "BINARYFILE_SIMULATION";
                public const string MODULE_NUMBER       = "MODULE_NUMBER";
                public const string PAGE_ALIGN          = "PAGE_ALIGN";
                public const string UPLOAD_CPU1         = "UPLOAD_CPU1";
                public const string UPLOAD_CPU2         = "UPLOAD_CPU2";
                public const string VERSION             = "VERSION";
                public const string SORTPOSITION        = "SORTPOSITION";
            }

        }
    }

}
