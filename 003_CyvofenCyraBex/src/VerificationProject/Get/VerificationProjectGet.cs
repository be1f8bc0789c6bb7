/*
 * Gathers the read side of a verification project behind one object. The constructor builds one
 * reader per project area and hands most of them the shared SQLite connection. The read-only
 * properties then return those same instances for the object's whole lifetime. Two readers also
 * receive the object while it is still being built, and the base-object reader is fed from the
 * project's provider rather than the database. A derived main-project variant adds a
 * combination-project reader built from the project alone, and a nested NUnit fixture checks the
 * wiring on an empty in-memory database.
 */
using System;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Implements IProjectGetCore by delegation: it holds no query logic itself, and each property
    /// hands out the reader created for that area in the constructor.
    /// </summary>
    public class VerificationProjectGet : IProjectGetCore
    {
        /// <summary>
        /// Each field below is assigned exactly once, in the constructor, and never replaced, so
        /// callers always get the same reader instance for a given area.
        /// </summary>
        private iProjectGetPassiveAppModule _passiveAppModule;
        private iProjectGetPassiveDevice _passiveDevice;
        private iProjectGetActiveConnector _activeConnector;
        private iProjectGetActivePort _activePort;
        private iProjectGetPassivePort _passivePort;
        private iProjectGetPassiveCombinations _passiveCombination;
        private iProjectGetBaseObject _baseObject;
        private IProjectGetResources _resources;
        private IProjectGetAppConfigItem _appConfigItem;
        private IProjectGetDeviceInitDataSafetyOutputDelay _deviceInitDataSafetyOutputDelay;
        private iProjectGetDeviceInitDataInput _deviceInitDataInput;
        private iProjectGetDeviceInitDataFastSwitchOffElement _deviceInitDataFastSwitchOffElement;
        private iProjectGetDeviceInitDataEncoderCounter _deviceInitDataEncoderCounter;
        private IProjectGetDeviceInitDataOutputCouplingElement _deviceInitDataOutputCouplingElement;
        private IProjectGetDeviceConfigData _projectGetDeviceConfigData;

        /// <summary>
        /// Returns whether a table with exactly the given name exists on the connection, which must
        /// already be open. An empty schema yields false, and the comparison is ordinal, so a name
        /// differing only in case counts as absent.
        /// </summary>
        public static bool IsTablePresent(string tablename, SQLiteConnection dbConnection)
        {
            bool found = false;
            using (SQLiteCommand fmd = dbConnection.CreateCommand())
            {
                // sqlite_master holds one row per schema object; filtering on type='table' leaves
                // out indexes, views and triggers, so a view with the wanted name is not reported.
                fmd.CommandText = @"SELECT name FROM sqlite_master WHERE type='table' ORDER BY name";

                SQLiteDataReader r = fmd.ExecuteReader();
                // The found check stops reading as soon as a match is seen, so the remaining table
                // names are never fetched once the name has turned up.
                while (r.Read() && !found)
                {
                    // Column 0 is the name selected above; for example, with tables "A" and "B",
                    // asking for "B" reads "A", then "B", sets found and leaves the loop.
                    if ((string)r[0] == tablename)
                    {
                        found = true;
                    }
                }
            }
            return found;
        }

        #region Constructors
        /// <summary>
        /// The connection is shared by every database-backed reader, so it must stay open as long
        /// as this object is in use. prj is dereferenced for BaseObjectProvider, so it must not be
        /// null.
        /// </summary>
        public VerificationProjectGet(SQLiteConnection dbConnection, IProjectCore prj)
        {
            _passiveDevice = new VerificationGetPassiveDevice(dbConnection,prj);
            _appConfigItem = new VerificationGetAppConfigItem(dbConnection);
            _passiveAppModule = new VerificationGetPassiveApp(dbConnection);
            // This reader gets no connection; its data comes from the project's base-object
            // provider, so it reflects the project object and not the database file.
            _baseObject = new VerificationGetBaseObject(prj.BaseObjectProvider);
            // Receives this object before construction has finished. At this point only the
            // passive-device, app-config-item, passive-app and base-object fields are set;
            // anything it reads from the remaining properties during its own construction would be
            // null.
            _passivePort = new VerificationGetPassivePort(dbConnection,this);
            _resources = new VerificationGetResources(dbConnection);
            // Also receives this; by now the passive-port and resources readers exist as well, but
            // the active-port reader and the device init-data readers are still unassigned. Moving
            // lines in this constructor changes what these two readers can see.
            _activeConnector = new VerificationGetActiveConnector(dbConnection,this);
            _activePort = new VerificationGetActivePort(dbConnection, prj);
            _passiveCombination = new VerificationGetPassiveCombination(dbConnection);
            _deviceInitDataEncoderCounter = new VerificationGetEncoderCounterConfig(dbConnection, prj);
            _deviceInitDataFastSwitchOffElement = new VerificationGetFastSwitchOffConfig(dbConnection);
            _deviceInitDataInput = new VerificationGetInputConfig(dbConnection, prj);
            _deviceInitDataOutputCouplingElement = new VerificationGetSafetyOutputCoupling(dbConnection);
            _deviceInitDataSafetyOutputDelay = new VerificationGetSafetyOutConfig(dbConnection);
            // The device-config reader comes from another namespace, hence the fully qualified
            // type name; like the init-data readers it needs only the connection.
            _projectGetDeviceConfigData = new Cyvofen.Verification.VerificationProject.Get.VerificationGetDeviceConfigData(dbConnection);
        }
        #endregion

        /// <summary>
        /// These getters only return stored references and never create anything, so reading them
        /// is cheap and repeated reads yield the same object.
        /// </summary>
        public iProjectGetPassiveAppModule PassiveAppModul
        {
            get { return _passiveAppModule; }
        }

        public iProjectGetPassiveDevice PassiveDevice
        {
            get { return _passiveDevice; }
        }

        public iProjectGetActiveConnector ActiveConnector
        {
            get { return _activeConnector; }
        }

        public iProjectGetActivePort ActivePort
        {
            get { return _activePort; }
        }

        public iProjectGetPassivePort PassivePort
        {
            get { return _passivePort; }
        }

        public iProjectGetPassiveCombinations PassiveCombination
        {
            get { return _passiveCombination; }
        }

        public iProjectGetBaseObject BaseObject
        {
            get { return _baseObject; }
        }

        public IProjectGetResources Resources
        {
            get { return _resources; }
        }

        public IProjectGetAppConfigItem AppConfigItem
        {
            get { return _appConfigItem; }
        }

        public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
        {
            get { return _deviceInitDataSafetyOutputDelay; }
        }

        public iProjectGetDeviceInitDataInput DeviceInitDataInput
        {
            get { return _deviceInitDataInput; }
        }

        public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
        {
            get { return _deviceInitDataFastSwitchOffElement; }
        }

        public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
        {
            get { return _deviceInitDataEncoderCounter; }
        }

        public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
        {
            get { return _deviceInitDataOutputCouplingElement; }
        }

        public IProjectGetDeviceConfigData DeviceConfigData
        {
            get { return _projectGetDeviceConfigData; }
        }

        /// <summary>
        /// Covers only the wiring: the database it opens has no tables, so no reader query is
        /// exercised, just which concrete type lands behind each property of both classes.
        /// </summary>
        [TestFixture]
        class Test_VerificationProjectGet
        {
            [Test]
            public void Constructor_Test()
            {
                // An in-memory SQLite database lives only while this connection is open, which
                // keeps the check independent of any file on disk.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;"); // In-memory db for testing
                dbConnection.Open();

                // The stub stands in for the main project, since VerificationProjectGetMain needs
                // an IMainCore and the base class needs an IProjectCore.
                projectMainStub prj = new projectMainStub();

                // The main variant is checked first because it carries the extra
                // CombinationProject property, which the base-class block further down cannot
                // assert.
                VerificationProjectGetMain p = new VerificationProjectGetMain(dbConnection, prj);

                Assert.IsNotNull(p.PassiveDevice, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveDevice>(p.PassiveDevice, "Falsche klasse instanziert");

                Assert.IsNotNull(p.AppConfigItem, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetAppConfigItem>(p.AppConfigItem, "Falsche klasse instanziert");

                Assert.IsNotNull(p.CombinationProject, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetCombinationProject>(p.CombinationProject, "Falsche klasse instanziert");

                Assert.IsNotNull(p.PassiveAppModul, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveApp>(p.PassiveAppModul, "Falsche klasse instanziert");

                Assert.IsNotNull(p.ActiveConnector, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetActiveConnector>(p.ActiveConnector, "Falsche klasse instanziert");

                Assert.IsNotNull(p.ActivePort, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetActivePort>(p.ActivePort, "Falsche klasse instanziert");

                Assert.IsNotNull(p.PassivePort, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassivePort>(p.PassivePort, "Falsche klasse instanziert");

                Assert.IsNotNull(p.BaseObject, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetBaseObject>(p.BaseObject, "Falsche klasse instanziert");

                Assert.IsNotNull(p.Resources, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetResources>(p.Resources, "Falsche klasse instanziert");

                Assert.IsNotNull(p.PassiveCombination, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveCombination>(p.PassiveCombination, "Falsche klasse instanziert");

                Assert.IsNotNull(p.DeviceInitDataEncoderCounter, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetEncoderCounterConfig>(p.DeviceInitDataEncoderCounter, "Falsche klasse instanziert");

                Assert.IsNotNull(p.DeviceInitDataFastSwitchOffElement, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetFastSwitchOffConfig>(p.DeviceInitDataFastSwitchOffElement, "Falsche klasse instanziert");

                Assert.IsNotNull(p.DeviceInitDataInput, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetInputConfig>(p.DeviceInitDataInput, "Falsche klasse instanziert");

                Assert.IsNotNull(p.DeviceInitDataOutputCouplingElement, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetSafetyOutputCoupling>(p.DeviceInitDataOutputCouplingElement, "Falsche klasse instanziert");

                Assert.IsNotNull(p.DeviceInitDataSafetyOutputDelay, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetSafetyOutConfig>(p.DeviceInitDataSafetyOutputDelay, "Falsche klasse instanziert");


                // Same connection and stub again, now through the base class alone, to confirm it
                // fills every inherited property without the derived constructor.
                VerificationProjectGet vpg = new VerificationProjectGet(dbConnection, prj);

                Assert.IsNotNull(vpg.PassiveDevice, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveDevice>(vpg.PassiveDevice, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.AppConfigItem, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetAppConfigItem>(vpg.AppConfigItem, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.PassiveAppModul, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveApp>(vpg.PassiveAppModul, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.ActiveConnector, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetActiveConnector>(vpg.ActiveConnector, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.ActivePort, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetActivePort>(vpg.ActivePort, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.PassivePort, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassivePort>(vpg.PassivePort, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.BaseObject, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetBaseObject>(vpg.BaseObject, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.Resources, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetResources>(vpg.Resources, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.PassiveCombination, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetPassiveCombination>(vpg.PassiveCombination, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.DeviceInitDataEncoderCounter, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetEncoderCounterConfig>(vpg.DeviceInitDataEncoderCounter, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.DeviceInitDataFastSwitchOffElement, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetFastSwitchOffConfig>(vpg.DeviceInitDataFastSwitchOffElement, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.DeviceInitDataInput, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetInputConfig>(vpg.DeviceInitDataInput, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.DeviceInitDataOutputCouplingElement, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetSafetyOutputCoupling>(vpg.DeviceInitDataOutputCouplingElement, "Falsche klasse instanziert");

                Assert.IsNotNull(vpg.DeviceInitDataSafetyOutputDelay, "Darf nicht Null sein");
                Assert.IsInstanceOf<VerificationGetSafetyOutConfig>(vpg.DeviceInitDataSafetyOutputDelay, "Falsche klasse instanziert");
            } // Constructor_Test

            //Stub um Get Main Objekte zu prüfen
            private class projectMainStub : MainCoreStubTemplate
            {
                /// <summary>
                /// Backing collection for the overridden CombinationProjects; it starts empty and
                /// is public so a check could add projects before building the readers.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<ICombinationCore> _CombinationProjects = new System.Collections.ObjectModel.ObservableCollection<ICombinationCore>();
                public override System.Collections.ObjectModel.ObservableCollection<ICombinationCore> CombinationProjects
                {
                   get { return _CombinationProjects; }
                }

                /// <summary>
                /// Name is a plain field-backed override so the stub can be read and set without
                /// any further project behaviour.
                /// </summary>
                public string _Name = "";
                public override string Name
                {
                    get { return _Name; }
                    set { _Name = value; }
                }
            }
        }
    }

    /// <summary>
    /// Main-project variant: it inherits all readers and adds one for combination projects, so it
    /// needs the richer IMainCore instead of IProjectCore.
    /// </summary>
    public class VerificationProjectGetMain : VerificationProjectGet, IProjectGetMainCore
    {
        public VerificationProjectGetMain(SQLiteConnection dbConnection, IMainCore prj)
            : base(dbConnection, prj)
        {
            // Runs after the base constructor has finished, so every inherited reader already
            // exists when the combination-project reader is created; this reader gets only the
            // project, not the connection.
            CombinationProject = new VerificationGetCombinationProject(prj);
        }

        /// <summary>
        /// The private setter confines assignment to this class, and the constructor is the only
        /// place that assigns it.
        /// </summary>
        public iProjectGetCombinationProject CombinationProject { get; private set; }
    }
}
