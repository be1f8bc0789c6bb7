/*
 * Keeps a registry of base objects (devices, app modules and plain objects) and works out, from an
 * injected rules collection, which of them are allowed for the currently selected master device;
 * the class also carries its own NUnit fixture. Objects enter through Add, which rejects an Id
 * already held by the same provider and registers the object's message stream only when no other
 * provider holds that Id yet. NewMasterDeviceSet rebuilds the allowed list through
 * copyAllowedObjects, which also sets CurrentMasterDevice and MaxSlaveCount, then passes the same
 * master UID on to every other constructed provider through the static _Instances list and raises
 * EventAllowedBaseObjectsChanged. IsAppModuleAllowed and IsDeviceAllowed answer single questions
 * directly from the device rules without reading either object list. The rules-collection members
 * are passed through to the injected rules object.
 */
namespace Cyvofen.Fmsc.BaseObjects
{
    using Cyvofen.Core.Errorhandling;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Message;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Reflection;
    using NUnit.Framework;

    /// <summary>
    /// 
    /// </summary>
    public class BaseObjectProvider : iBaseObjectProvider, Fmsc.Rules.IRulesCollection
    {
        #region Fields

        /// <summary>
        /// 
        /// </summary>
        private iMessages _MessageObject;

        /// <summary>
        /// 
        /// </summary>
        private Fmsc.Rules.IRulesCollection _Rules;

        /// <summary>
        /// 
        /// </summary>
        private iBaseDeviceMaster _CurrentMasterDevice;

        #endregion

        /// <summary>
        /// Eventhandler für geänderte erlaubte BaseObjects
        /// </summary>
        public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;


        /// <summary>
        /// Schickt die aktuell verfügbaren Anwendungsmodule an alle Eventhandler raus
        /// </summary>
        /// <param name="sender">Quelle des Events (dieses Objekt)</param>
        /// <param name="allowedBaseObjects">Aktuell verfügbare Anwendungsmodule</param>
        private void OnEventAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
        {
            // The null-conditional invoke makes raising the event a no-op when nobody has
            // subscribed; every handler receives the same array instance passed in by the caller.
            EventAllowedBaseObjectsChanged?.Invoke(sender, allowedBaseObjects);
        }

        /// <summary>
        /// 
        /// </summary>
        private Core.Errorhandling.ErrorConfig _EC = new Core.Errorhandling.ErrorConfig(errStream, "CallaTia", 219);

        /// <summary>
        /// 
        /// </summary>
        private List<iBaseObject> _ListeAllerBaseObjects = new List<iBaseObject>();

        /// <summary>
        /// 
        /// </summary>
        private List<iBaseObject> _ListeAktuellErlaubterBaseObjects = new List<iBaseObject>();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="messageObject"></param>
        /// <param name="rules"></param>
        public BaseObjectProvider(
            Core.Message.iMessages messageObject,
            Fmsc.Rules.IRulesCollection rules)
        {
            // The message sink is used only by Add, to register the message stream of each object
            // whose Id is new across all providers.
            this._MessageObject = messageObject;
            // Every provider registers itself in the static _Instances list shared by the whole
            // class: Add uses it to look for an Id held by another provider, and
            // NewMasterDeviceSet uses it to pass a master change on to the others. Nothing in the
            // class removes an entry, so every provider ever constructed keeps taking part; the
            // tests clear or replace the list to isolate themselves.
            _Instances.Add(this);
            // Only the reference is stored, so later changes to the rules object are seen by the
            // next NewMasterDeviceSet, IsAppModuleAllowed or IsDeviceAllowed call.
            this._Rules = rules;
        }

        #region Interfaces

        /// <summary>
        /// 
        /// </summary>
        public byte MaxSlaveCount { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public iBaseObject[] AllowedBaseObjects
        {
            get
            {
                // Returns a new array on each call, so callers cannot change the provider's list
                // through it. It is empty until the first NewMasterDeviceSet and afterwards
                // reflects the last copyAllowedObjects run, not later Add calls.
                return this._ListeAktuellErlaubterBaseObjects.ToArray();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public iBaseDeviceMaster CurrentMasterDevice
        {
            get
            {
                // Null until NewMasterDeviceSet is called with a UID; it is reset to null by a
                // call with -1 and also stays null when no master-type object in the list carries
                // that UID.
                return this._CurrentMasterDevice;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Rules.ModuleCategory[] AppModuleCategories
        {
            get
            {
                // Read straight from the injected rules object on every access.
                return _Rules.AppModuleCategories;
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public Rules.DeviceUsageRule[] DeviceRules
        {
            get
            {
                // Read straight from the injected rules object on every access;
                // copyAllowedObjects, IsAppModuleAllowed and IsDeviceAllowed all search this
                // array.
                return _Rules.DeviceRules;
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public iBaseObject[] AllBaseObjects
        {
            get
            {
                // Copy of every added object in insertion order, including objects that are not
                // currently allowed.
                return this._ListeAllerBaseObjects.ToArray();
            }
        }
        #endregion

        #region Interface public methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="newBaseObject"></param>
        public void Add(iBaseObject newBaseObject)
        {
            // Duplicate check within this provider only, comparing Ids with string equality. A hit
            // throws FE_ErrorException with method id 1, error id 1 and the Id as parameter, plus
            // class id 219 from _EC, before anything is registered or added, so the provider is
            // left unchanged.
            foreach (iBaseObject baseObject in this._ListeAllerBaseObjects)
            {
                if (baseObject.Id == newBaseObject.Id)
                {
                    throw new Core.Errorhandling.FE_ErrorException(new Error(this._EC, 1, 1, newBaseObject.Id));
                }
            }

            // Message texts are registered only the first time an Id shows up among all providers.
            // This provider was just checked, so a hit here means another provider already holds
            // the Id and already registered its messages. The object itself is still added below
            // either way.
            if (!this.istIdInAnderenInstanzenVorhanden(newBaseObject.Id))
            {
                // A non-null MessagesStream is preferred; only when it is null is
                // MessagesStreamCSV handed to AddCSV, whatever its value.
                if (newBaseObject.MessagesStream != null)
                {
                    this._MessageObject.Add(newBaseObject.MessagesStream);
                }
                else
                {
                    this._MessageObject.AddCSV(newBaseObject.MessagesStreamCSV);
                }
            }
            
            // Appending keeps insertion order, which Find and copyAllowedObjects both follow. The
            // allowed list is not recomputed here, so a newly added object shows in
            // AllowedBaseObjects only after the next NewMasterDeviceSet.
            this._ListeAllerBaseObjects.Add(newBaseObject);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool istIdInAnderenInstanzenVorhanden(string id)
        {
            // Scans every registered provider, this one included, through their AllBaseObjects
            // copies and stops at the first match, so the cost grows with the total number of
            // objects across all providers.
            foreach (BaseObjectProvider instance in BaseObjectProvider._Instances)
            {
                foreach (iBaseObject bo in instance.AllBaseObjects)
                {
                    if (bo.Id == id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="baseObjectID"></param>
        /// <returns></returns>
        public IBaseIdObject Find(string baseObjectID)
        {
            // Zuerst feststellen, ob Suchparam gültig - Performance!
            IBaseIdObject tmpObj = null;
            // The id is split on hyphens; baseObjectID must not be null, since Split is called on
            // it. For example "AB-3" gives ["AB", "3"] with top "AB", while an id without a hyphen
            // gives a single element, the whole string.
            string[] tmpSplit = baseObjectID.Split('-');
            string top = tmpSplit[0];
            // An empty or whitespace first segment, as in "" or "-3", returns null without asking
            // any object.
            if (string.IsNullOrWhiteSpace(top))
            {
                return null;
            }

            // Objects are asked in insertion order and the first non-null answer wins, so with two
            // matching objects the earlier one decides.
            foreach (IBaseIdObject bo in this._ListeAllerBaseObjects)
            {
                // weiter absteigen
                if (tmpSplit.Length < 2)
                {
                    // Without a hyphen there is no prefix to narrow the search, so every object is
                    // asked to resolve the full id.
                    if ((tmpObj = bo.Find(baseObjectID)) == null)
                    {
                        continue;
                    }

                    return tmpObj;
                }
                else if (bo.Id.StartsWith(top))
                {
                    // With a hyphen only objects whose Id starts with the first segment are asked,
                    // still with the full id. StartsWith(string) is a culture-sensitive prefix
                    // test, so top "AB" also selects an object with Id "ABC".
                    if ((tmpObj = bo.Find(baseObjectID)) != null)
                    {
                        return tmpObj;
                    }
                }
            }

            // Reached when the list is empty, when no prefix matches or when every asked object
            // returned null.
            return null;
        }

        /// <summary>
        /// Kopiert die aktuell erlaubten Objekte raus. Mehrere Clients können diese Methode direkt weiterführen
        /// </summary>
        /// <param name="MasterDeviceUID">Eindeutige ID des Gerätes</param>
        private void copyAllowedObjects(
            int MasterDeviceUID,
            Fmsc.Rules.IRulesCollection rules,
            List<iBaseObject> listeAllerBaseObjects,
            out List<iBaseObject> listeAktuellErlaubterBaseObjects)
        {
            // Schnelle Liste erstellen um jedesmal einen Cast des typs zu sparen... oder so
            IEnumerable<IBaseDevice> onlyDevices = listeAllerBaseObjects.OfType<IBaseDevice>();
            // The result is built in a fresh list and handed to the out parameter only at the end,
            // so an exception part-way leaves the caller's list as it was; _CurrentMasterDevice
            // and MaxSlaveCount may already have been changed by then.
            List<iBaseObject> tmpList = new List<iBaseObject>();

            // Module numbers to exclude; duplicates do no harm because the list is only queried
            // with Contains.
            List<int> appBlacklist = new List<int>();

            // OfType is deferred, so apps is re-filtered from the full object list each time
            // traverse enumerates it.
            IEnumerable<IBaseAppModule> apps = listeAllerBaseObjects.OfType<IBaseAppModule>();

            // -1 is the "no master" case: there are no slaves and the blacklist becomes the union
            // of all rules.
            if (MasterDeviceUID == -1)
            {
                // Wenn Master -1, dann ist nichts in der Liste vorhanden
                this._CurrentMasterDevice = null;

                // MaxSlaves auf NULL setzen
                this.MaxSlaveCount = 0;

                // A module blocked by any master is blocked here. With the test rules (master 1
                // blocks 503 and 504, master 9 blocks 505, 1001 and 1002) the union is {503, 504,
                // 505, 1001, 1002}, leaving 501 and 502 from the test categories.
                foreach (Fmsc.Rules.DeviceUsageRule dUR in rules.DeviceRules)
                {
                    foreach (int moduleNumber in dUR.AppModulesBlacklist)
                    {
                        appBlacklist.Add(moduleNumber);
                    }
                }

                // Every master-type object in the list is offered while no master is chosen; no
                // slave devices are added in this branch.
                IEnumerable<iBaseDeviceMaster> onlyMaster = listeAllerBaseObjects.OfType<iBaseDeviceMaster>();

                // Alle gefundenen Master ebenfalls, falls noch gesteckt
                foreach (iBaseDeviceMaster tmpDev in onlyMaster)
                {
                    tmpList.Add((iBaseObject)tmpDev);
                }
            }
            else
            {
                // Erst mal das Master BaseObject holen
                this._CurrentMasterDevice = listeAllerBaseObjects.Find((iBaseObject bo) => bo is iBaseDeviceMaster && ((IBaseDevice)bo).UsbActions.DeviceUniqueId == MasterDeviceUID) as iBaseDeviceMaster;

                // _CurrentMasterDevice was just set to the first master-type object whose
                // UsbActions.DeviceUniqueId equals the UID, or to null. The lambda casts each
                // master to IBaseDevice, so a master object must also implement that interface.
                Rules.DeviceUsageRule devRule;

                // First throws InvalidOperationException when no rule exists for this UID, unlike
                // the FirstOrDefault lookups in IsAppModuleAllowed and IsDeviceAllowed.
                // Convert.ToByte then throws OverflowException for a MaxSlaves outside 0 to 255;
                // the test rules give 2 for master 1 and 12 for master 9.
                devRule = rules.DeviceRules.First(r => r.MasterDeviceUID == MasterDeviceUID);

                // MaxSlaves für momentanes Gerät setzen
                this.MaxSlaveCount = Convert.ToByte(devRule.MaxSlaves);

                // Only the selected master's own blacklist applies here, so a module blocked by
                // some other master stays allowed.
                foreach (int moduleNumber in devRule.AppModulesBlacklist)
                {
                    appBlacklist.Add(moduleNumber);
                }

                // Slaves are added in the order the rule lists them, each resolved to the first
                // device with that unique id. A UID with no matching device is skipped, and the
                // master object itself is added only if its own UID appears in the list.
                foreach (int devuid in devRule.AllowedSlaveDeviceUIDs)
                {
                    // DeviceUniqueId is unsigned and devuid signed, so both are compared as long;
                    // a negative UID in the rule never matches any device.
                    IBaseDevice tmp = onlyDevices.FirstOrDefault(sl => sl.UsbActions.DeviceUniqueId == devuid);
                    if (tmp != null)
                    {
                        tmpList.Add((iBaseObject)tmp);
                    }
                }
            }

            // Alle möglichen Regeln durchgehen und einsammeln.
            Action<Rules.ModuleCategory> traverse = null;
            // traverse is declared as null first so that the lambda can call itself for
            // subcategories.
            traverse = (Rules.ModuleCategory category) =>
                {
                    IEnumerable<IBaseAppModule> tmpApps;
                    // Regeln nach unten durchwandern
                    foreach (int moduleNr in category.Modules)
                    {
                        // The blacklist is checked per module number, so one entry excludes every
                        // app carrying that number.
                        if (!appBlacklist.Contains(moduleNr))
                        {
                            // All apps with the number are taken, not just the first; several
                            // objects may share a module number and differ in availability.
                            tmpApps = apps.Where((IBaseAppModule app) => { return app.ModuleNumber == moduleNr; });

                            foreach (IBaseAppModule app in tmpApps)
                            {
                                // Only Useable apps pass. In the tests module 501 exists once as
                                // Useable and once as Blocked, and only the Useable object ends up
                                // in the result.
                                if (app.Availability == eBaseAvailability.Useable)
                                {
                                    tmpList.Add(app as iBaseObject);
                                }
                            }
                        }
                    }

                    // Depth-first walk: a category's own modules come before those of its
                    // subcategories, so the result holds the devices first and then the apps in
                    // category order.
                    foreach (Rules.ModuleCategory category2 in category.SubCategorys)
                    {
                        traverse(category2);
                    }

                    return;
                };
            // Top-level categories are walked in array order; an empty array yields no apps,
            // leaving only the devices picked above.
            foreach (Rules.ModuleCategory category in rules.AppModuleCategories)
            {
                traverse(category);
            }

            // The out assignment replaces the caller's list reference; NewMasterDeviceSet passes
            // its field, so the field then points to this new list.
            listeAktuellErlaubterBaseObjects = tmpList;
        }

        /// <summary>
        /// Static, so the embedded error-text resource is opened once and shared by every
        /// provider's ErrorConfig. Static initializers run before the first instance is built, so
        /// _EC's initializer already sees the stream.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// 
        /// </summary>
        /// <param name="MasterDeviceUID"></param>
        public void NewMasterDeviceSet(int MasterDeviceUID)
        {
            // This provider's own allowed list, master and MaxSlaveCount are rebuilt first from
            // its own objects and rules.
            this.copyAllowedObjects(
                MasterDeviceUID,
                this._Rules,
                this._ListeAllerBaseObjects,
                out this._ListeAktuellErlaubterBaseObjects);

            // Wenn noch kein Thread und kein Pointer auf eigene Instanz eingetragen
            if (BaseObjectProvider._NewDeviceSetStartInstance == null)
            {
                // The static field marks which provider started the change. Only a call that finds
                // it null passes the UID on, so the nested calls made below recompute and raise
                // their events but do not pass the UID on again, and the fan-out cannot recurse.
                BaseObjectProvider._NewDeviceSetStartInstance = this;

                // Alle anderen Instanzen updaten
                foreach (BaseObjectProvider instance in BaseObjectProvider._Instances)
                {
                    // The starting provider has already recomputed, so it is skipped.
                    if (!ReferenceEquals(this, instance))
                    {
                        // Each other provider recomputes from its own object list and rules with
                        // the same UID; a provider whose rules lack that UID makes First throw
                        // inside this loop.
                        instance.NewMasterDeviceSet(MasterDeviceUID);
                    }
                }

                // Cleared so that the next change, started from any provider, can fan out again.
                // The event call after this block fires for nested and starting calls alike, so
                // the other providers raise theirs first and the starting provider raises its own
                // last, with a fresh array copy.
                BaseObjectProvider._NewDeviceSetStartInstance = null;
            }

            // Event nach allen Instanzen feuern an.
            this.OnEventAllowedBaseObjectsChanged(this, this._ListeAktuellErlaubterBaseObjects.ToArray());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="masterDevice"></param>
        /// <param name="module"></param>
        /// <returns></returns>
        public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule module)
        {
            // The rule is found by the master's USB unique id; masterDevice and its UsbActions
            // must not be null.
            Rules.DeviceUsageRule pdRule = this._Rules.DeviceRules.FirstOrDefault(dR => dR.MasterDeviceUID == masterDevice.UsbActions.DeviceUniqueId);

            // Rules not found, module not allowed
            if (pdRule == null)
            {
                // Without a rule for this master every module counts as not allowed.
                return false;
            }

            // Only the blacklist is consulted; module categories, availability and whether the
            // module is in the object list play no part. For master 1 in the tests, 502 is allowed
            // and 504 is not.
            if (!pdRule.AppModulesBlacklist.Contains(module.ModuleNumber))
            {
                return true;
            }

            // Module number is on this master's blacklist.
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="MasterDeviceUID"></param>
        /// <param name="DeviceUID"></param>
        /// <returns></returns>
        public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
        {
            // Same lookup as IsAppModuleAllowed, but keyed by the plain UID argument instead of a
            // device object.
            Rules.DeviceUsageRule pdRule = this._Rules.DeviceRules.FirstOrDefault(dR => dR.MasterDeviceUID == MasterDeviceUID);

            // Rules not found, module not allowed
            if (pdRule == null)
            {
                // No rule for this master means no slave device is allowed.
                return false;
            }

            // Plain membership test in the rule's slave list; the object list is not checked, so a
            // UID can be allowed even if no such device was added.
            if (!pdRule.AllowedSlaveDeviceUIDs.Contains((int)DeviceUID))
            {
                return false;
            }

            // UID is listed as an allowed slave of this master.
            return true;
        }

		#endregion

        /// <summary>
        /// 
        /// </summary>
        private static List<BaseObjectProvider> _Instances = new List<BaseObjectProvider>();

        /// <summary>
        /// Merker für geänderte Objekte
        /// </summary>
        private static BaseObjectProvider _NewDeviceSetStartInstance = null;
        
		#region Tests

        /// <summary>
        /// Nested in the provider, so the fixture can reach private members such as
        /// _ListeAllerBaseObjects, _Instances and copyAllowedObjects.
        /// </summary>
        [TestFixture]
        public class Test_BaseObjectProvider
        {
            /// <summary>
            /// 
            /// </summary>
            private class MessageStub : iMessages
            {
                /// <summary>
                /// Only Add(Stream) does work in this stub; every other member throws, so a test
                /// using it fails if Add takes the CSV path or anything reads messages.
                /// </summary>
                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();

                }

                /// <summary>
                /// 
                /// </summary>
                /// <param name="msgId"></param>
                /// <returns></returns>
                public string Get(string msgId)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// 
                /// </summary>
                /// <param name="sourceString"></param>
                /// <param name="insertList"></param>
                /// <returns></returns>
                public string InsertParameterToString(string sourceString, List<string> insertList)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Streams handed to Add, in call order, for the Add test to compare by reference.
                /// </summary>
                public List<Stream> test_streams = new List<Stream>();

                public void Add(Stream messageStream)
                {
                    // Records instead of parsing, so empty MemoryStreams serve as markers.
                    this.test_streams.Add(messageStream);
                }

                public void AddCSV(Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// 
                /// </summary>
                public string CountryCode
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
                /// 
                /// </summary>
                public Dictionary<string, string> LanguageNames
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private class BaseObjectStub : BaseObjectStubTemplate
            {
                /// <summary>
                /// A non-null value here makes the provider's Add take the stream path.
                /// </summary>
                public Stream test_messageStream;

                public override Stream MessagesStream
                {
                    get
                    {
                        return this.test_messageStream;
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private class BaseAppModuleStub : BaseAppModuleStubTemplate
            {
                /// <summary>
                /// 
                /// </summary>
                public int TestModuleNumber;

                /// <summary>
                /// Modulnummer des Anwendungsmoduls
                /// </summary>
                public override int ModuleNumber
                {
                    get
                    {
                        // Lets each test pick the module number an app reports.
                        return TestModuleNumber;
                    }
                }
                /// <summary>
                /// 
                /// </summary>
                public eBaseAvailability _Availability;
                /// <summary>
                /// Momentane Verfügbarkeit des Anwendungsmoduls
                /// </summary>
                public override eBaseAvailability Availability
                {
                    get
                    {
                        // Lets each test pick the availability that copyAllowedObjects filters on.
                        return _Availability;
                    }
                }
            }

            private class BaseDeviceStub : BaseDeviceStubTemplate
            {
                /// <summary>
                /// 
                /// </summary>
                public override IBaseUsbActions UsbActions
                {
                    // Settable so tests can attach a BaseUsbActionsStub carrying the device UID.
                    get;
                    set;
                }               
            }

            /// <summary>
            /// 
            /// </summary>
            private class BaseUsbActionsStub : BaseUsbActionsStubTemplateEmpty
            {
                /// <summary>
                /// UID read by copyAllowedObjects, IsAppModuleAllowed and IsDeviceAllowed through
                /// DeviceUniqueId.
                /// </summary>
                public uint TestDeviceUniqueId;

                /// <summary>
                /// 
                /// </summary>
                public override uint DeviceUniqueId
                {
                    get
                    {
                        return TestDeviceUniqueId;
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            public class handler_test_Cut_EventAllowedBaseObjectsChanged_Data
            {
                /// <summary>
                /// Provider that raised the recorded event.
                /// </summary>
                public iBaseObjectProvider Sender;

                /// <summary>
                /// Array the event delivered, kept so its content can be compared later by
                /// reference.
                /// </summary>
                public iBaseObject[] AllowedBaseObjects;
            }

            /// <summary>
            /// 
            /// </summary>
            [TestAttribute]
            public void Test_BaseObjectProvider_IsAppModuleAllowed()
            {
                // IsAppModuleAllowed reads only DeviceRules, so the objects and categories set up
                // here have no effect on the result.
                List<iBaseObject> liste_alleBaseObjects = new List<iBaseObject>();
                Fmsc.Rules.RulesCollection rules = new Fmsc.Rules.RulesCollection();
                rules.AppModuleCategories = new Rules.ModuleCategory[]
                {
                    new Rules.ModuleCategory
                    {
                        MessageId = "TestId",
                        Modules = new int[]{501,502,503,504,505,1001,1002,1003},
                        SubCategorys = new Rules.ModuleCategory[0]
                    }
                };

                // Apps 501 to 1003, one per number and with default availability.
                BaseAppModuleStub app = new BaseAppModuleStub{TestModuleNumber=501};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=502};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=503};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=504};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=505};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1001};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1002};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1003};
                liste_alleBaseObjects.Add(app);

                {
                    // Devices with UIDs 2 to 7 go into the list.
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 2 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 3 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 4 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 5 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 6 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 7 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 8 }
                    };
                }

                {
                    // Plain base objects that are neither devices nor app modules.
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }


                List<Fmsc.Rules.DeviceUsageRule> tmpList = new List<Fmsc.Rules.DeviceUsageRule>();
                // Master 1 blocks 503 and 504 and allows slaves 4, 5 and 6; master 9 blocks 505,
                // 1001 and 1002 and allows slave 7.
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule { MasterDeviceUID = 1, AppModulesBlacklist = new int[] { 503, 504 }, AllowedSlaveDeviceUIDs = new int[] { 4, 5, 6 } });
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule { MasterDeviceUID = 9, AppModulesBlacklist = new int[] { 505, 1001, 1002 }, AllowedSlaveDeviceUIDs = new int[] { 7 } });
                rules.DeviceRules = tmpList.ToArray();

                // The real message class is used here; constructing also adds this provider to the
                // static _Instances list.
                BaseObjectProvider test_Cut = new BaseObjectProvider(new Messages(), rules);

                handler_test_Cut_EventAllowedBaseObjectsChanged_List.Clear();
                // Setting the list field directly bypasses Add, so there is no duplicate check and
                // no message registration.
                test_Cut._ListeAllerBaseObjects = liste_alleBaseObjects;

                BaseDeviceStub device = new BaseDeviceStub();
                BaseUsbActionsStub usbAction = new BaseUsbActionsStub();
                BaseAppModuleStub module = new BaseAppModuleStub();
                device.UsbActions = usbAction;
                // UID 0 has no rule, so the first assertion expects false whatever the module is.
                usbAction.TestDeviceUniqueId = 0;
                module.TestModuleNumber = 502;


                // Wenn Kein Master vorhanden, alle module verboten
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module), "Keine Devicerules für Dev 0");
                // UID 1 has a rule and 502 is not in {503, 504}, so the next assertion expects
                // true.
                usbAction.TestDeviceUniqueId = 1;
                module.TestModuleNumber = 502;
                // Wenn Master vorhanden, von diesem Module erlaubt
                Assert.IsTrue(test_Cut.IsAppModuleAllowed(device, module));
                // Wenn Master vorhanden, von diesem Module nicht erlaubt
                usbAction.TestDeviceUniqueId = 1;
                module.TestModuleNumber = 504;
                // 504 is on master 1's blacklist.
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module));

                // Richtigen Device / Modul Bezug suchen
                usbAction.TestDeviceUniqueId = 0;
                module.TestModuleNumber = 503;
                // No rule for UID 0, so 503 is not allowed either.
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module));
                usbAction.TestDeviceUniqueId = 9;
                module.TestModuleNumber = 1001;
                // 1001 is on master 9's blacklist.
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module));
                usbAction.TestDeviceUniqueId = 9;
                module.TestModuleNumber = 504;
                // 504 is blocked only by master 1, so it is allowed under master 9.
                Assert.IsTrue(test_Cut.IsAppModuleAllowed(device, module));
                usbAction.TestDeviceUniqueId = 1;
                module.TestModuleNumber = 1001;
                // 1001 is blocked only by master 9, so it is allowed under master 1.
                Assert.IsTrue(test_Cut.IsAppModuleAllowed(device, module));

                // Richtige Kombis als verboten erkennen
                usbAction.TestDeviceUniqueId = 22;
                module.TestModuleNumber = 1001;
                // UID 22 has no rule, so modules are refused regardless of number.
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module));
                usbAction.TestDeviceUniqueId = 22;
                module.TestModuleNumber = 502;
                // Same with a module that master 1 would allow.
                Assert.IsFalse(test_Cut.IsAppModuleAllowed(device, module));
            }

            /// <summary>
            /// 
            /// </summary>
            [TestAttribute]
            public void Test_BaseObjectProvider_IsDeviceAllowed()
            {
                // IsDeviceAllowed reads only DeviceRules; the object list built below is not
                // consulted.
                List<iBaseObject> liste_alleBaseObjects = new List<iBaseObject>();
                Fmsc.Rules.RulesCollection rules = new Fmsc.Rules.RulesCollection();

                BaseAppModuleStub app = new BaseAppModuleStub{TestModuleNumber=501};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=502};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=503};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=504};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=505};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1001};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1002};
                liste_alleBaseObjects.Add(app);
                app = new BaseAppModuleStub{TestModuleNumber=1003};
                liste_alleBaseObjects.Add(app);

                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 2 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 3 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 4 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 5 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 6 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 7 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 8 }
                    };
                }

                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }


                List<Fmsc.Rules.DeviceUsageRule> tmpList = new List<Fmsc.Rules.DeviceUsageRule>();
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 1, AppModulesBlacklist=new int[]{503,504}, AllowedSlaveDeviceUIDs=new int[]{4,5,6}});
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 9, AppModulesBlacklist=new int[]{505,1001,1002}, AllowedSlaveDeviceUIDs=new int[]{7}});
                // Same two rules as in the IsAppModuleAllowed test.
                rules.DeviceRules = tmpList.ToArray();

                BaseObjectProvider test_Cut = new BaseObjectProvider(new Messages(), rules);

                handler_test_Cut_EventAllowedBaseObjectsChanged_List.Clear();
                test_Cut._ListeAllerBaseObjects = liste_alleBaseObjects;


                // 4 is in master 1's slave list {4, 5, 6}.
                Assert.IsTrue(test_Cut.IsDeviceAllowed(1,4));
                // The master's own UID is not in its slave list, so it is not allowed as a slave.
                Assert.IsFalse(test_Cut.IsDeviceAllowed(1,1));
                // 7 is master 9's only allowed slave.
                Assert.IsTrue(test_Cut.IsDeviceAllowed(9,7));
                // Device was not found in Devicelist, so it ist not allowed
                Assert.IsFalse(test_Cut.IsDeviceAllowed(2,9));
            }

            /// <summary>
            /// Kept on the fixture instance, so every test that checks events clears it first.
            /// </summary>
            List<handler_test_Cut_EventAllowedBaseObjectsChanged_Data> handler_test_Cut_EventAllowedBaseObjectsChanged_List = new List<handler_test_Cut_EventAllowedBaseObjectsChanged_Data>();
        
            /// <summary>
            /// 
            /// </summary>
            [TestAttribute]
            public void Test_BaseObjectProvider_NewMasterDeviceSet()
            {
                // Each app or device is added to the full list and to every expectation list it
                // should appear in. Master 1 blocks 503 and 505, master 9 blocks 504, 1001 and
                // 1002, and no master blocks the union of both.
                List<iBaseObject> liste_alleBaseObjects = new List<iBaseObject>();
                List<iBaseObject> liste_aktuellerlaubterBaseObjects_master1 = new List<iBaseObject>();
                List<iBaseObject> liste_aktuellerlaubterBaseObjects_master9 = new List<iBaseObject>();
                List<iBaseObject> liste_aktuellerlaubterBaseObjects_masterkeines = new List<iBaseObject>();
                Fmsc.Rules.RulesCollection rules = new Fmsc.Rules.RulesCollection();
                rules.AppModuleCategories = new Rules.ModuleCategory[]
                {
                    new Rules.ModuleCategory
                    {
                        MessageId = "TestId",
                        Modules = new int[]{501,502,503,504,505,1001,1002,1003},
                        SubCategorys = new Rules.ModuleCategory[0]
                    }
                };

                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 501, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                    liste_aktuellerlaubterBaseObjects_master9.Add(app);
                    liste_aktuellerlaubterBaseObjects_masterkeines.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 501, _Availability = eBaseAvailability.Blocked }; // Module darf nicht in den Usableobjects sein
                    liste_alleBaseObjects.Add(app);
                }
                {
                    // Outdated is not Useable, so this 502 belongs to no expectation list.
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 502, _Availability = eBaseAvailability.Outdated };
                    liste_alleBaseObjects.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 502, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                    liste_aktuellerlaubterBaseObjects_master9.Add(app);
                    liste_aktuellerlaubterBaseObjects_masterkeines.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 503, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master9.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 504, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 505, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master9.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 1001, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 1002, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                }
                {
                    BaseAppModuleStub app = new BaseAppModuleStub{ TestModuleNumber = 1003, _Availability = eBaseAvailability.Useable };
                    liste_alleBaseObjects.Add(app);
                    liste_aktuellerlaubterBaseObjects_master1.Add(app);
                    liste_aktuellerlaubterBaseObjects_master9.Add(app);
                    liste_aktuellerlaubterBaseObjects_masterkeines.Add(app);
                }

                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 2 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 3 }
                    };
                    liste_alleBaseObjects.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 4 }
                    };
                    // Devices 4, 5 and 6 are expected only under master 1.
                    liste_alleBaseObjects.Add(dev);
                    liste_aktuellerlaubterBaseObjects_master1.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 5 }
                    };
                    liste_alleBaseObjects.Add(dev);
                    liste_aktuellerlaubterBaseObjects_master1.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 6 }
                    };
                    liste_alleBaseObjects.Add(dev);
                    liste_aktuellerlaubterBaseObjects_master1.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 7 }
                    };
                    // Device 7 is expected only under master 9.
                    liste_alleBaseObjects.Add(dev);
                    liste_aktuellerlaubterBaseObjects_master9.Add(dev);
                }
                {
                    BaseDeviceStub dev = new BaseDeviceStub
                    {
                        UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 8 }
                    };
                    // Device 8 is in the list but in no rule's slave list, so it is never allowed.
                    liste_alleBaseObjects.Add(dev);
                }

                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }
                {
                    BaseObjectStub bo = new BaseObjectStub();
                    liste_alleBaseObjects.Add(bo);
                }


                List<Fmsc.Rules.DeviceUsageRule> tmpList = new List<Fmsc.Rules.DeviceUsageRule>();
                // MaxSlaves differs per master, so MaxSlaveCount shows which rule was used.
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 1, AppModulesBlacklist=new int[]{503,505}, AllowedSlaveDeviceUIDs=new int[]{4,5,6}, MaxSlaves=2});
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 9, AppModulesBlacklist=new int[]{504,1001,1002}, AllowedSlaveDeviceUIDs=new int[]{7}, MaxSlaves=12});
                rules.DeviceRules = tmpList.ToArray();

                // Emptying the static list ensures that only the two providers created here take
                // part in the fan-out.
                BaseObjectProvider._Instances.Clear();
                BaseObjectProvider test_Cut = new BaseObjectProvider(new Messages(), rules);

                handler_test_Cut_EventAllowedBaseObjectsChanged_List.Clear();
                // Only test_Cut is subscribed, so events raised by instance2 during the fan-out
                // are not recorded.
                test_Cut.EventAllowedBaseObjectsChanged += new DelegateBaseObjectProviderAllowedBaseObjectsChanged(handler_test_Cut_EventAllowedBaseObjectsChanged);
                test_Cut._ListeAllerBaseObjects = liste_alleBaseObjects;

                BaseObjectProvider instance2 = new BaseObjectProvider(new Messages(), rules);

                // instance2 shares the same object list and receives the master change only
                // through the fan-out from test_Cut.
                instance2._ListeAllerBaseObjects = liste_alleBaseObjects;

                // NewMasterDeviceSet aufrufen MasterDeviceUID = 1
                test_Cut.NewMasterDeviceSet(1);

                // Rule for master 1 has MaxSlaves 2.
                Assert.AreEqual(2, test_Cut.MaxSlaveCount);
                // Soll dann liste_aktuellerlaubterBaseObjects_master1 entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_master1, test_Cut.AllowedBaseObjects);
                // Soll dann liste_aktuellerlaubterBaseObjects_master1 entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_master1, instance2.AllowedBaseObjects);

                // Event testen
                CheckEvent(1, test_Cut.AllowedBaseObjects);

                // NewMasterDeviceSet aufrufen MasterDeviceUID = 9
                test_Cut.NewMasterDeviceSet(9);

                // Rule for master 9 has MaxSlaves 12; the event list was not cleared, so two
                // events are expected in total.
                Assert.AreEqual(12, test_Cut.MaxSlaveCount);
                // Soll dann liste_aktuellerlaubterBaseObjects_master9 entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_master9, test_Cut.AllowedBaseObjects);
                // Soll dann liste_aktuellerlaubterBaseObjects_master9 entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_master9, instance2.AllowedBaseObjects);
                // Event testen
                CheckEvent(2, test_Cut.AllowedBaseObjects);

                // NewMasterDeviceSet aufrufen MasterDeviceUID = -1
                this.handler_test_Cut_EventAllowedBaseObjectsChanged_List.Clear();
                // Clearing first means exactly one event is expected from this call.
                test_Cut.NewMasterDeviceSet(-1);

                // The no-master branch sets MaxSlaveCount to 0.
                Assert.AreEqual(0, test_Cut.MaxSlaveCount);
                // Soll dann liste_aktuellerlaubterBaseObjects_keines entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_masterkeines, test_Cut.AllowedBaseObjects);
                // Soll dann liste_aktuellerlaubterBaseObjects_keines entsprechen
                CheckLists(liste_aktuellerlaubterBaseObjects_masterkeines, instance2.AllowedBaseObjects);
                // Event testen
                CheckEvent(1, test_Cut.AllowedBaseObjects);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="anzahlEvents"></param>
            /// <param name="array"></param>
            private void CheckEvent(int anzahlEvents, iBaseObject[] array)
            {
                // The count of recorded events must match; the latest one is then compared
                // position by position by reference with AllowedBaseObjects, which works because
                // both arrays are copies of the same list.
                Assert.AreEqual(anzahlEvents, this.handler_test_Cut_EventAllowedBaseObjectsChanged_List.Count, "Falsche Anzahl von Events");
                Assert.AreEqual(array.Length, this.handler_test_Cut_EventAllowedBaseObjectsChanged_List[anzahlEvents - 1].AllowedBaseObjects.Length, "Falsche Anzahl von BaseObjects im Array");

                for (int i = 0; i < array.Length; i++)
                {
                    Assert.AreSame(array[i], this.handler_test_Cut_EventAllowedBaseObjectsChanged_List[anzahlEvents - 1].AllowedBaseObjects[i], "Array inhalte sind nicht gleich");
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="allowedBaseObjects"></param>
            private void handler_test_Cut_EventAllowedBaseObjectsChanged(iBaseObjectProvider sender, iBaseObject[] allowedBaseObjects)
            {
                // One entry per raised event, in the order the events fire.
                this.handler_test_Cut_EventAllowedBaseObjectsChanged_List.Add(new handler_test_Cut_EventAllowedBaseObjectsChanged_Data { Sender = sender, AllowedBaseObjects = allowedBaseObjects });
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="list"></param>
            /// <param name="array"></param>
            private void CheckLists(List<iBaseObject> list, iBaseObject[] array)
            {
                // Order-insensitive comparison: the lengths must match, then each expected object
                // must occur in the array by reference.
                Assert.AreEqual(list.Count, array.Length, "Falsche Anzahl von Elementen");

                for (int i = 0; i < list.Count; i++)
                {
                    bool found = false;

                    // Bounded by list.Count, which equals the array length once the first
                    // assertion has passed.
                    for (int a = 0; a < list.Count; a++)
                    {
                        if (ReferenceEquals(list[i], array[a]))
                        {
                            // The same reference found twice in the array fails the test.
                            Assert.IsFalse(found, "Objekt doppelt vorhanden");
                            found = true;
                        }   
                    }

                    // Every expected object must be present somewhere in the array.
                    Assert.IsTrue(found, "Objekt an stelle " + i.ToString() + " nicht in beiden listen vorhanden");
                }
            }

            /// <summary>
            /// 
            /// </summary>
            [TestAttribute]
            public void Test_BaseObjectProvider_CopyAllowedObjects()
            {
                // Calls the private copyAllowedObjects directly with a local list and rules, so no
                // event and no fan-out take part.
                List<iBaseObject> liste_alleBaseObjects = new List<iBaseObject>();
                Fmsc.Rules.RulesCollection rules = new Fmsc.Rules.RulesCollection();
                // 1003 is in no category here, so it is never allowed even though it is Useable.
                rules.AppModuleCategories = new Rules.ModuleCategory[]
                {
                    new Rules.ModuleCategory
                    {
                        MessageId = "TestId",
                        Modules = new int[]{501,502,503,504,505,1001,1002},
                        SubCategorys = new Rules.ModuleCategory[0]
                    }
                };

                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 501, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 501, _Availability = eBaseAvailability.Blocked });

                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 502, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 502, _Availability = eBaseAvailability.Outdated });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 503, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 504, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 505, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 1001, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 1002, _Availability = eBaseAvailability.Useable });
                liste_alleBaseObjects.Add(new BaseAppModuleStub { TestModuleNumber = 1003, _Availability = eBaseAvailability.Useable });

                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 2 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 3 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 4 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 5 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 6 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 7 } });
                liste_alleBaseObjects.Add(new BaseDeviceStub { UsbActions = new BaseUsbActionsStub { TestDeviceUniqueId = 8 } });

                List<Fmsc.Rules.DeviceUsageRule> tmpList = new List<Fmsc.Rules.DeviceUsageRule>();
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 1, AppModulesBlacklist=new int[]{503,504}, AllowedSlaveDeviceUIDs=new int[]{4,5,6}});
                tmpList.Add(new Fmsc.Rules.DeviceUsageRule{MasterDeviceUID = 9, AppModulesBlacklist=new int[]{505,1001,1002}, AllowedSlaveDeviceUIDs=new int[]{7}});
                rules.DeviceRules = tmpList.ToArray();

                // [0] holds expected module numbers, [1] expected device UIDs. With -1 the
                // blacklist is {503, 504, 505, 1001, 1002}, leaving the Useable 501 and 502; no
                // device is a master type, so no device is expected.
                List<List<int>> tmpExpectedResultMaster_minus1 = new List<List<int>> { new List<int> { 501, 502 }, new List<int>() };
                // Master 1 blocks 503 and 504, leaving 501, 502, 505, 1001 and 1002, plus its
                // slaves 4, 5 and 6.
                List<List<int>> tmpExpectedResultMaster_1 = new List<List<int>> { new List<int> { 501, 502, 505, 1001, 1002 }, new List<int> { 4, 5, 6 } };
                // Master 9 blocks 505, 1001 and 1002, leaving 501, 502, 503 and 504, plus slave 7.
                List<List<int>> tmpExpectedResultMaster_9 = new List<List<int>> { new List<int> { 501, 502, 503, 504 }, new List<int> { 7 } };
                List<iBaseObject> listeAktuellErlaubterBaseObjects;

                // Needed as the receiver for the private method; the lists and rules come from the
                // arguments.
                BaseObjectProvider test_Cut = new BaseObjectProvider(new Messages(), rules);

                // Test Master = -1
                test_Cut.copyAllowedObjects(-1, rules, liste_alleBaseObjects, out listeAktuellErlaubterBaseObjects);
                // The out variable is reassigned by each call, so each check sees only that call's
                // result.
                this.checkExpectedResult(listeAktuellErlaubterBaseObjects, tmpExpectedResultMaster_minus1);

                // Test Master = 1
                test_Cut.copyAllowedObjects(1, rules, liste_alleBaseObjects, out listeAktuellErlaubterBaseObjects);
                this.checkExpectedResult(listeAktuellErlaubterBaseObjects, tmpExpectedResultMaster_1);

                // Test Master = 9
                test_Cut.copyAllowedObjects(9, rules, liste_alleBaseObjects, out listeAktuellErlaubterBaseObjects);
                this.checkExpectedResult(listeAktuellErlaubterBaseObjects, tmpExpectedResultMaster_9);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="listeAktuellErlaubterBaseObjects"></param>
            /// <param name="expectedResult"></param>
            public void checkExpectedResult(
                List<iBaseObject> listeAktuellErlaubterBaseObjects,
                List<List<int>> expectedResult)
            {
                // The total must equal the expected module count plus the expected device count,
                // so an extra or missing object fails here.
                Assert.AreEqual(
                    expectedResult[0].Count + expectedResult[1].Count,
                    listeAktuellErlaubterBaseObjects.Count);

                IBaseAppModule app;
                IBaseDevice dev;
                // alle gefundenen BaseObjects auswerten
                foreach (iBaseObject bo in listeAktuellErlaubterBaseObjects)
                {
                    // An object is checked against module numbers if it is an app, and against
                    // device UIDs if it is a device.
                    app = bo as IBaseAppModule;
                    dev = bo as IBaseDevice;

                    if (app != null)
                    {
                        bool tmpFound = false;

                        // The app's module number must appear in the expected module list.
                        foreach (int moduleNumber in expectedResult[0])
                        {
                            if (app.ModuleNumber == moduleNumber)
                            {
                                if (tmpFound)
                                {
                                    Assert.Fail("ModuleNummer doppelt");
                                }
                                tmpFound = true;
                                break;
                            }
                        }
                        if (!tmpFound)
                        {
                            Assert.Fail("ModuleNummer " + app.ModuleNumber + " nicht gefunden ");
                        }
                    }

                    if (dev != null)
                    {
                        bool tmpFound = false;

                        // The device's UID must appear in the expected UID list.
                        foreach (int deviceUID in expectedResult[1])
                        {
                            if (dev.UsbActions.DeviceUniqueId == deviceUID)
                            {
                                if (tmpFound)
                                {
                                    Assert.Fail("DeviceUID doppelt");
                                }
                                tmpFound = true;
                                break;
                            }
                        }
                        if (!tmpFound)
                        {
                            Assert.Fail("DeviceUID " + dev.UsbActions.DeviceUniqueId + " nicht gefunden ");
                        }
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            [TestAttribute]
            public void Test_BaseObjectProvider_Add()
            {
                // Two stubs show which provider's message sink received streams.
                MessageStub messageStub1 = new MessageStub();
                MessageStub messageStub2 = new MessageStub();
                BaseObjectStub baseObjectStub1 = new BaseObjectStub();
                baseObjectStub1.Id = "Cyvofen_Id_bo1";
                BaseObjectStub baseObjectStub2 = new BaseObjectStub();
                baseObjectStub1.Id = "Cyvofen_Id_bo2";

                // A fresh static list means that only test_Cut1 and test_Cut2 are searched for Ids
                // held by another provider.
                BaseObjectProvider._Instances = new List<BaseObjectProvider>();
                BaseObjectProvider test_Cut1 = new BaseObjectProvider(messageStub1, new Fmsc.Rules.RulesCollection());
                BaseObjectProvider test_Cut2 = new BaseObjectProvider(messageStub2, new Fmsc.Rules.RulesCollection()); ;
                // Distinct MemoryStreams act as markers compared by reference.
                Stream tmpStream1 = new MemoryStream();
                Stream tmpStream2 = new MemoryStream();
                baseObjectStub1.test_messageStream = tmpStream1;
                baseObjectStub2.test_messageStream = tmpStream2;

                // The first add into an empty registry registers the object's stream with
                // messageStub1.
                test_Cut1.Add(baseObjectStub1);
                Assert.AreEqual(1, test_Cut1.AllBaseObjects.Length, "Nicht korrekte Anzahl von BaseObjects");
                Assert.AreSame(baseObjectStub1, test_Cut1.AllBaseObjects[0], "Nicht das korrekte BaseObject");
                Assert.AreEqual(1, messageStub1.test_streams.Count, "Falsche Anzahl von Streams an message übergeben");
                Assert.AreSame(tmpStream1, messageStub1.test_streams[0], "Falscher Stream übergeben");
                // The second add is expected to register the second stream as well, after the
                // first.
                test_Cut1.Add(baseObjectStub2);
                Assert.AreEqual(2, test_Cut1.AllBaseObjects.Length, "Nicht korrekte Anzahl von BaseObjects");
                Assert.AreSame(baseObjectStub1, test_Cut1.AllBaseObjects[0], "Nicht das korrekte BaseObject");
                Assert.AreSame(baseObjectStub2, test_Cut1.AllBaseObjects[1], "Nicht das korrekte BaseObject");
                Assert.AreEqual(2, messageStub1.test_streams.Count, "Falsche Anzahl von Streams an message übergeben");
                Assert.AreSame(tmpStream1, messageStub1.test_streams[0], "Falscher Stream übergeben");
                Assert.AreSame(tmpStream2, messageStub1.test_streams[1], "Falscher Stream übergeben");
                try
                {
                    // Adding the same object again to the same provider hits the duplicate-Id
                    // check and throws before any list or stream changes.
                    test_Cut1.Add(baseObjectStub2);
                }
                catch(Exception e)
                {
                    FE_ErrorException fe = e as FE_ErrorException;
                    if (fe == null)
                    {
                        Assert.Fail("keine Cyvofen Exception");
                    }
                    else
                    {
                        // Test To Error ID
                        Assert.AreEqual(1, fe.error.ErrorID);
                        // Method id 1, matching the value used in Add.
                        Assert.AreEqual(1, fe.error.MethodID);
                        // Class id 219 comes from the ErrorConfig built in _EC.
                        Assert.AreEqual(219, fe.error.ClassID);
                    }
                }
                // test_Cut2 is empty, so its own duplicate check passes, but test_Cut1 already
                // holds the Id, so no stream reaches messageStub2 and the count stays 0.
                test_Cut2.Add(baseObjectStub2);
                Assert.AreEqual(1, test_Cut2.AllBaseObjects.Length, "Nicht korrekte Anzahl von BaseObjects");
                Assert.AreSame(baseObjectStub2, test_Cut2.AllBaseObjects[0], "Nicht das korrekte BaseObject");
                Assert.AreEqual(0, messageStub2.test_streams.Count, "Falsche Anzahl von Streams an message übergeben");
            }
        }

		#endregion
    }
}
