/*
 * Supplies stub implementations of project, getter, port, connector and base-object interfaces for
 * tests of the flag check. A ProjectStub hands out _Get through GetCore. A ProjectGetStub hands
 * out whatever active-connector getter its constructor received, and that getter returns its
 * public _All list of ActiveConnectorStub instances tied to port owners. BaseObjectProviderStub
 * logs every id passed to Find and resolves it against its public _baseIdObjects list; its other
 * methods and properties throw NotImplementedException, so any unexpected use fails the test. Most
 * stubs take their owner, id and index through the constructor, and tests fill the public lists
 * before running the code under test.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using NUnit.Framework;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.BaseObjects;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {
        public partial class Test_CheckFlags
        { 
            
            public partial class ProjectStub : ProjectCoreStubTemplateEmpty
            {
                /// <summary>
                /// Returns _Get, so code reaching the project's getters sees whatever object is
                /// stored there.
                /// </summary>
                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get { return _Get; }
                }

                /// <summary>
                /// Settable, so a test can place a BaseObjectProviderStub on the project.
                /// </summary>
                public override iBaseObjectProvider BaseObjectProvider
                {
                    get;
                    set;
                }

            }
            
            /// <summary>
            /// Overrides only ActiveConnector; every other getter member comes from the empty
            /// template.
            /// </summary>
            public class ProjectGetStub : ProjectGetCore_StubTemplateEmpty
            {
                iProjectGetActiveConnector _activeConnector;

                /// <summary>
                /// The argument is not checked; a null passed here is returned as it is by
                /// ActiveConnector.
                /// </summary>
                public ProjectGetStub(iProjectGetActiveConnector activeConnector)
                    : base()
                {
                    this._activeConnector = activeConnector;
                }

                public override iProjectGetActiveConnector ActiveConnector
                {
                    get { return _activeConnector; }
                }




            }

            public class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                /// <summary>
                /// Public so a test can add connectors directly; All() returns this same instance
                /// on every call rather than a copy, so entries added later are also seen.
                /// </summary>
                public List<iActiveConnector> _All = new List<iActiveConnector>();
                public override List<iActiveConnector> All()
                {
                    return _All;
                }
            }

            /// <summary>
            /// Passive port whose Index a test sets freely; it serves as the owner of
            /// activePortStub.
            /// </summary>
            private class passivePortStub : PassivePortStubTemplateEmpty
            {
                public override int Index
                {
                    get;
                    set;
                }
            }

            private class activePortStub : ActivePortStubTemplateEmpty
            {
                iPassivePort _Owner;
                string _Id;

                /// <summary>
                /// Owner, index and id are stored once; afterwards only Index has a setter.
                /// </summary>
                public activePortStub(iPassivePort pp, int index, string id) 
                    : base()
                {
                    _Owner = pp;
                    this.Index = index;
                    _Id = id;
                }

                public override iPassivePort Owner
                {
                    get { return _Owner; }
                }

                public override string Id
                {
                    get { return _Id; }
                }

                public override int Index
                {
                    get;
                    set;
                }

                /// <summary>
                /// The getter always returns the fixed name TestActivePort; a value that is set
                /// goes to the base but is never read back through this getter.
                /// </summary>
                public override string TableName
                {
                    get
                    {
                        return "TestActivePort";
                    }
                    set
                    {
                        base.TableName = value;
                    }
                }

                

            }

            /// <summary>
            /// Connector whose owner port is fixed at construction; id, net, table name, index and
            /// connection state are settable properties initialised by the constructor.
            /// </summary>
            public class ActiveConnectorStub : ActiveConnectorStubTemplate
            {
                iActivePort _MyOwner;

                public ActiveConnectorStub(iActivePort owner, bool connected, string id, int net, string tableName, int index)
                    : base()
                {
                    _MyOwner = owner;
                    this.Id = id;
                    this.Net = net;
                    this.TableName = tableName;
                    this.Index = index;
                    this.Connected = connected;
                }

                public override iActivePort MyOwner
                {
                    get { return _MyOwner; }
                }

                public override string Id { get; set; }

                public override int Net { get; set; }

                public override string TableName { get; set; }

                public override int Index { get; set; }

                public override bool Connected { get; set; }
            }

            /// <summary>
            /// Base-object provider for tests that only need lookup by id; every method and
            /// property except Find throws NotImplementedException.
            /// </summary>
            public class BaseObjectProviderStub : iBaseObjectProvider
            {
                /// <summary>
                /// Objects that Find can return; a test adds them before running the check.
                /// </summary>
                public List<IBaseIdObject> _baseIdObjects = new List<IBaseIdObject>();
                /// <summary>
                /// Each id passed to Find is appended here in call order, duplicates included, so a
                /// test can assert which ids were looked up.
                /// </summary>
                public List<string> _idQuerys = new List<string>();

                public void Add(iBaseObject newBaseObject)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject[] AllBaseObjects
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseObject[] AllowedBaseObjects
                {
                    get { throw new NotImplementedException(); }
                }

                public byte MaxSlaveCount
                {
                    get 
                    { 
                        throw new NotImplementedException(); 
                    }
                    private set
                    {
                        throw new NotImplementedException();
                    }
                }

                public iBaseDeviceMaster CurrentMasterDevice
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Needed by the interface; nothing in this class raises it.
                /// </summary>
                public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

                public IBaseIdObject Find(string baseObjectID)
                {
                    // The id is logged before the search, so lookups that miss are recorded as
                    // well.
                    _idQuerys.Add(baseObjectID);
                    // Returns the first object whose Id is equal by string ==, or null when none
                    // matches, as List.Find does for reference types.
                    return _baseIdObjects.Find(delegate (IBaseIdObject x)
                    {
                        return (x.Id == baseObjectID);
                    }
                    ); ;
                }

                public void NewMasterDeviceSet(int MasterDeviceUID)
                {
                    throw new NotImplementedException();
                }

                public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
                {
                    throw new NotImplementedException();
                }

                public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
                {
                    throw new NotImplementedException();
                }
            }
        /// <summary>
        /// Connector with a fixed owner object and id; everything else comes from the empty
        /// template.
        /// </summary>
        public class BaseConnectorStub : BaseConnectorStubTemplateEmpty
            {
                IBaseIdObject _owner;
                string _id;

                public BaseConnectorStub(IBaseIdObject owner, string id) : base()
                {
                    _owner = owner;
                    _id = id;
                }

                public override IBaseIdObject Owner
                {
                    get { return _owner; }
                }

                public override string Id
                {
                    get { return _id; }
                }
            }

            /// <summary>
            /// Port that only reports the owner given to its constructor.
            /// </summary>
            public class BasePortStub : BasePortStubTemplateEmpty
            {
                IBaseIdObject _owner;

                public BasePortStub(IBaseIdObject owner)
                    : base()
                {
                    _owner = owner;
                }

                public override IBaseIdObject Owner
                {
                    get { return _owner; }
                }
            }

            /// <summary>
            /// Adds no members; its instances behave exactly as BaseFlagStubTemplateEmpty defines.
            /// </summary>
            public class BaseFlagStub : BaseFlagStubTemplateEmpty
            {

            }
            

            /// <summary>
            /// Adds nothing to BaseAppModuleStubTemplate, and BaseDeviceStub below likewise adds
            /// nothing to its template.
            /// </summary>
            public class BaseAppModuleStub : BaseAppModuleStubTemplate
            {
               
            }

            public class BaseDeviceStub : BaseDeviceStubTemplate
            {
             

            }
    }
    }
}
