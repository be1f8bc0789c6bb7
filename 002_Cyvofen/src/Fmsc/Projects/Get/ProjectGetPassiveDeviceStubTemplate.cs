/*
 * Builds a fake passive-device lookup for tests. The parameterless constructor puts one
 * PassiveDeviceStubTemplate into the device list. The string constructor instead puts in one
 * PrjGetPassiveDeviceStubTemplate, and its id seeds everything else. That device builds twenty
 * passive ports named by appending fixed suffixes to its id, and gives each port a base port
 * carrying the same id. It also keeps a bDevStub base object filled with initial values keyed by
 * port id plus extension constants from InputConfig_VM and EncoderCounter_VM. ByIndex, All and
 * Count all read the one _PassiveDevices list, so changes to that list show up in each.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System;
using System.Collections.Generic;
namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Holds exactly one device after either constructor. The lookup members are virtual, so a test
    /// subclass can replace how devices are found or counted.
    /// </summary>
    public class ProjectGetPassiveDeviceStubTemplate : iProjectGetPassiveDevice
    {

        #region Bausteine - Bau-Schritt 0
        /// <summary>
        /// Minimal base port used as the base object of each PrjGetPassivePortStubTemplate. Only Id
        /// carries data, and it is taken unchanged from the port id passed in, e.g. "PD1-AI1".
        /// </summary>
        public class PrjGetBasePortStubTemplate : iBasePort
        {
            public PrjGetBasePortStubTemplate(string basePortId)
            {
                Id = basePortId;
            }

            public string Category
            {
                get { throw new System.NotImplementedException(); }
            }

            public bool Enable
            {
                get { throw new System.NotImplementedException(); }
            }

            public bool Multiple_Active
            {
                get { throw new System.NotImplementedException(); }
            }

            public iBaseConnector[] Connectors
            {
                get { throw new System.NotImplementedException(); }
            }

            public iBaseText[] Texts
            {
                get { throw new System.NotImplementedException(); }
            }

            public Cyvofen.Core.Graphic.GridRect Bounds
            {
                get { throw new System.NotImplementedException(); }
            }

            public Cyvofen.Core.Graphic.GridSize Size
            {
                get { throw new System.NotImplementedException(); }
            }

            public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
            {
                get { throw new System.NotImplementedException(); }
            }

            public iBaseImage Icon
            {
                get { throw new System.NotImplementedException(); }
            }

            /// <summary>
            /// The only member here that holds state. It is settable, so a test can change it after
            /// construction, and the base port's id then differs from the id of the port that owns
            /// it.
            /// </summary>
            public string Id
            {
                get;
                set;
            }

            public IBaseIdObject Owner
            {
                get { throw new System.NotImplementedException(); }
            }

            public IBaseIdObject Find(string Id)
            {
                throw new System.NotImplementedException();
            }

            public bool Visible
            {
                get { throw new System.NotImplementedException(); }
            }
        }

        /// <summary>
        /// Base-device object behind each PrjGetPassiveDeviceStubTemplate. It takes its initial
        /// values from the public Test_InitValues list instead of from the base class.
        /// </summary>
        class bDevStub : BaseDeviceStubTemplateEmpty
        {
            /// <summary>
            /// Must be assigned before InitValues is read, or ToArray is called on null and throws
            /// NullReferenceException. The device constructor assigns it right after creating the
            /// object.
            /// </summary>
            public List<iBaseInitValue> Test_InitValues;
            /// <summary>
            /// Returns a fresh array on every read. Entries added to Test_InitValues later appear
            /// in the next read, while arrays already handed out keep their old contents.
            /// </summary>
            public override iBaseInitValue[] InitValues 
            {
                get { return Test_InitValues.ToArray(); }
            }
        }

        #endregion

        #region PassiveDevice - Bau-Schritt 1

        /// <summary>
        /// Shared store for both constructors and all lookups. It is public and returned as-is by
        /// All, so a test can add or remove devices directly.
        /// </summary>
        public List<iPassiveDevice> _PassiveDevices = new List<iPassiveDevice>();

        /// <summary>
        /// Seeds the list with a single PassiveDeviceStubTemplate, so Count starts at 1.
        /// </summary>
        public ProjectGetPassiveDeviceStubTemplate()
        {
            _PassiveDevices.Add(new PassiveDeviceStubTemplate());
        }

        /// <summary>
        /// Seeds the list with one device built from the given id. That device's Index is never
        /// assigned, so it stays 0.
        /// </summary>
        public ProjectGetPassiveDeviceStubTemplate(String passiveDeviceId)
        {
            _PassiveDevices.Add(new PrjGetPassiveDeviceStubTemplate(passiveDeviceId));
        }

        /// <summary>
        /// Linear scan that keeps overwriting result, so with duplicate indexes the last matching
        /// device wins, and with no match it returns null. Example: after the string constructor
        /// the single device has Index 0, so ByIndex(0) returns it and ByIndex(1) returns null.
        /// </summary>
        public virtual iPassiveDevice ByIndex(Int32 index)
        {
            iPassiveDevice result = null;

            foreach (iPassiveDevice Device in _PassiveDevices)
            {
                if (Device.Index == index)
                {
                    result = Device;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the live list, not a copy, so adding to it changes Count and what ByIndex can
        /// find.
        /// </summary>
        public virtual List<iPassiveDevice> All()
        {
            return _PassiveDevices;
        }

        public virtual int Count
        {
            get { return _PassiveDevices.Count; }
        }

        public virtual List<iPassiveDevice> WithStatus(iStatus status)
        {
            throw new NotImplementedException();
        }

        public virtual int[] UsedDeviceNr
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        #region PassiveDevice - Bau-Schritt 2


        /// <summary>
        /// Fake passive device whose whole layout is derived from its id. It is private, so outside
        /// code reaches it only through iPassiveDevice.
        /// </summary>
        private class PrjGetPassiveDeviceStubTemplate : iPassiveDevice
        {
            private IBaseIdObject _BaseObject;

            /// <summary>
            /// Builds the ports first and the base-device configuration second. The two halves
            /// share only the id string, so a port and its init values match by id text alone.
            /// </summary>
            public PrjGetPassiveDeviceStubTemplate(string id)
            {
                // Ports is an auto-property that starts as null, so it has to be created before
                // the port additions below.
                Ports = new List<iPassivePort>();

                //Die Id wird zuweisung
                Id = id;

                //notwendig für Tests
                this.Project = new ProjectStubTemplate();
                // Copied from PassiveDevice.Table_Name, so this device reports that same table
                // name.
                TableName = PassiveDevice.Table_Name;

                #region Eingebaute Ports
                // Twenty ports in fixed order: AI1 to AI6, then four AEncoderCounter variants,
                // then the same ten for side B. Each id is the device id plus a suffix, e.g. id
                // "PD1" gives "PD1-AI1", and Owner points back at this device.
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI1") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI2") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI3") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI4") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI5") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AI6") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AEncoderCounter") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AEncoderCounterPosZero") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AEncoderCounterSpeed") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-AEncoderCounterDir") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI1") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI2") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI3") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI4") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI5") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BI6") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BEncoderCounter") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BEncoderCounterPosZero") { Owner = this });
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BEncoderCounterSpeed") { Owner = this});
                Ports.Add(new PrjGetPassivePortStubTemplate(id + "-BEncoderCounterDir") { Owner = this });
                #endregion
                #region zugehörige BaseDevice-Konfiguration
                // _BaseObject holds the same reference as dev, so init values added after this
                // assignment are still visible through GetBase.
                bDevStub dev = new bDevStub();
                _BaseObject = dev;
                
                dev.Test_InitValues = new List<iBaseInitValue>();
                // Only the twelve digital input suffixes get input configuration here. The encoder
                // ports are configured separately below.
                List<String> Inputs = new List<string>() 
                { 
                    "-AI1", "-AI2", "-AI3", "-AI4", "-AI5", "-AI6",
                    "-BI1", "-BI2", "-BI3", "-BI4", "-BI5", "-BI6",
                };
                 
                // Adds six init values per input, so the 12 inputs give 72 entries. Each id is
                // device id + input suffix + an InputConfig_VM extension constant, e.g. "PD1" +
                // "-AI1" + the OnFilter extension.
                foreach (String input in Inputs)
                {
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() {Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.Mode, Default = 0 });
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.InputVoltage, Default = 0});
                    // OnFilter defaults to 10 within 2 to 250, and OffFilter to 20 within 5 to
                    // 200. The other four per-input values default to 0 with no range set.
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.OnFilter, Default = 10, MinValue = 2, MaxValue = 250 });
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.OffFilter, Default = 20, MinValue = 5, MaxValue = 200 });
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.ExternalTestMode, Default = 0 });
                    dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + input + Devices.InitData.UserInput.Inputs.InputConfig_VM.Id_Extensions.TriggerMode, Default = 0});
                }
                //Encoder
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinResolution, MinValue = 2, MaxValue = 9 });
                // LinResolution (just above) allows 2 to 9 and RotResolution 12 to 20, neither
                // with an explicit Default. The two speed calculation bases default to 3 and 5.
                // All four are keyed on the "-AEncoderCounter" id alone, not on the PosZero, Speed
                // or Dir ports, and together with the inputs this gives 80 init values per device.
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotResolution, MinValue = 12, MaxValue = 20 });
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase, Default = 3 });
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-AEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase, Default = 5 });
                //Encoder
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinResolution, MinValue = 2, MaxValue = 9 });
                // The same four encoder entries for side B, keyed on "-BEncoderCounter".
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotResolution, MinValue = 12, MaxValue = 20 });
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_LinSpeedCalcBase, Default = 3 });
                dev.Test_InitValues.Add(new BaseInitValueStubTemplate() { Id = id + "-BEncoderCounter" + Devices.InitData.UserInput.Inputs.EncoderCounter_VM.Id_Extensions.Init_RotSpeedCalcBase, Default = 5 });
                #endregion
            }

            public int DeviceNr
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            /// <summary>
            /// Filled once by the constructor. The setter lets a test replace the whole port list.
            /// </summary>
            public System.Collections.Generic.List<iPassivePort> Ports { get; set; }

            public System.Collections.Generic.List<iPassiveText> Texts
            {
                get { throw new NotImplementedException(); }
            }

            public string Id { get; set; }

            public event System.Action<object> EventStatusChanged;

            public iStatus Status
            {
                get { throw new NotImplementedException(); }
            }

            public void handler_StatusItem_StatusChanged(object sender)
            {
                throw new NotImplementedException();
            }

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

            /// <summary>
            /// Set by the constructor to a new ProjectStubTemplate. It is settable, so a test can
            /// inject its own project.
            /// </summary>
            public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }

            public bool AutoUpdate
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
            {
                get { throw new NotImplementedException(); }
            }

            public string TableName { get; set; }

            /// <summary>
            /// Never assigned in this class, so it reads 0 unless a caller sets it. ByIndex matches
            /// on this value.
            /// </summary>
            public int Index { get; set; }

            public bool ToDelete
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool Equals(iDataItem Item)
            {
                throw new NotImplementedException();
            }


            public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Returns the bDevStub created in the constructor, which is where the init values are
            /// stored.
            /// </summary>
            public virtual IBaseIdObject GetBase()
            {
                return _BaseObject;
            }

            public void RefreshPorts()
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Fake passive port. Besides its plain data properties, it only links to a base port made
        /// from its own id.
        /// </summary>
        public class PrjGetPassivePortStubTemplate : iPassivePort
        {
            /// <summary>
            /// Referenz auf den gecacheten BasePort
            /// </summary>
            public iBasePort _basePort;

            /// <summary>
            /// The base port is created with the same id, so GetBase returns an object whose Id
            /// equals this Id right after construction.
            /// </summary>
            public PrjGetPassivePortStubTemplate(String id)
            {
                Id = id;
                _basePort = new PrjGetBasePortStubTemplate(id);
            }

            /// <summary>
            /// Set through an object initializer by the owning device, so it stays null for ports
            /// constructed anywhere else.
            /// </summary>
            public iId_Item Owner { get; set; }

            public List<iPassiveText> Texts
            {
                get { throw new NotImplementedException(); }
            }

            public iPassiveText FindText(string id)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Always returns null rather than an empty list, so callers that enumerate it need a
            /// null check.
            /// </summary>
            public List<iActivePort> ActivePorts
            {
                get { return null; }
            }

            /// <summary>
            /// Enable, Name, Unit and Factor are plain storage starting at false, null, null and 0.
            /// Nothing in this class derives them from the id.
            /// </summary>
            public bool Enable { get; set; }

            public bool IsMultipleActiveAllowed
            {
                get { throw new NotImplementedException(); }
            }

            public string Name { get; set; }

            public string NameExtension
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public string Unit { get; set; }

            public double Factor { get; set; }

            public string BaseObjectId
            {
                get { throw new NotImplementedException(); }
            }

            public string Id { get; set; }

            public event System.Action<object> EventStatusChanged;

            public iStatus Status
            {
                get { throw new NotImplementedException(); }
            }

            public void handler_StatusItem_StatusChanged(object sender)
            {
                throw new NotImplementedException();
            }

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

            public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool AutoUpdate
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
            {
                get { throw new NotImplementedException(); }
            }

            public string TableName
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public int Index
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool ToDelete
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool Equals(iDataItem Item)
            {
                throw new NotImplementedException();
            }


            public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Returns the PrjGetBasePortStubTemplate built in the constructor, unless a caller has
            /// replaced the public _basePort field.
            /// </summary>
            public virtual IBaseIdObject GetBase()
            {
                return _basePort;
            }

            public event System.Action<object> Event_BindTableNameChanged;

            public event System.Action<object> Event_BindIndexChanged;

            public int BindIndex
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public string BindTableName
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }

            public bool ChangeOnlyOwnStatus
            {
                get { throw new NotImplementedException(); }
                set { throw new NotImplementedException(); }
            }
        }
        #endregion
    }

}
