/*
 * Shows one on/off application configuration setting of an active port as a checkbox with header
 * and description text, and keeps that setting stored through the project core. The constructor
 * looks up the stored config item for the port and the config's address. If none exists, it
 * creates one from the config's default and saves it at once. It then loads the header and
 * description texts from the message catalogue. ValueToDatabase writes changes back through the
 * project and raises change notifications for both value properties. ValueFromDatabase queries the
 * project again on every read, so changes made elsewhere show up. Nested NUnit tests drive the
 * control with stub project, port, config and message objects that record every update in lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;

using NUnit.Framework;

using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    public partial class ConfigControlBinary : UserControl, IAppConfigViewElement, INotifyPropertyChanged
    {
        private string _HeaderText;
        private string _DescriptionText;
        /// <summary>
        /// Used both for lookups through GetCore and for saving through Update.
        /// </summary>
        private IProjectCore _Project;
        private iActivePort _OwnerPort;
        private IConfigBinary _BaseConfigBinary;
        /// <summary>
        /// The stored item behind the checkbox. ValueFromDatabase swaps in a fresh instance
        /// whenever the project returns one, so later writes go to the item the project currently
        /// holds.
        /// </summary>
        private IAppConfigItem _AppConfigItem;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            // With no subscribers this does nothing, so raising a notification before any binding
            // exists is harmless.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// UserControl welches die AppConfig_Version_2 Ports repräsentiert
        /// </summary>
        /// <param name="project"> FMSC Core</param>
        /// <param name="ownerPort">zugehöriger ActivePort für den AppConfig Port</param>
        /// <param name="baseConfigBinary"> AppConfig Port, dessen Wert dargestellt wird</param>
        /// <param name="messages">Texte für Header und Beschreibung</param>
        public ConfigControlBinary(IProjectCore project, iActivePort ownerPort, IConfigBinary baseConfigBinary, iMessages messages)
        {
            // Null here means nothing has been stored yet for this port and address.
            IAppConfigItem appConfigItem = project.GetCore.AppConfigItem.OfActivePortWithAddress(ownerPort, baseConfigBinary.Address);
            if (appConfigItem == null)
            {
                // Value and VerificationValue both come from the default; for example, a default
                // of true gives Value 1 and false gives 0. The tests expect both values to be
                // equal. BindIndex and BindTableName tie the item to the owning port, which later
                // lookups use.
                appConfigItem = new Items.AppConfigItem() { Address = baseConfigBinary.Address, Value = Convert.ToUInt32(baseConfigBinary.Default), VerificationValue = Tools.ConvertToUInt32(baseConfigBinary.Default), BindIndex = ownerPort.Index, BindTableName = ownerPort.TableName };
                // Saving at once means a control built for a missing item causes exactly one
                // Update, as the first test checks; an existing item causes none.
                project.Update(appConfigItem);
            }
            _Project = project;
            _OwnerPort = ownerPort;
            _BaseConfigBinary = baseConfigBinary;
            _AppConfigItem = appConfigItem;

            //Suchvorgang für den HeaderText erstellen
            string id = baseConfigBinary.Id;  //suchIDstring ist ID von appconfifgport + Angehängter Text = Id des zu ladenden headertext
            // Message ids are the config id plus a fixed suffix. For example,
            // "Cyvofen_Id_ConfigBinary" looks up "Cyvofen_Id_ConfigBinary-Header" and
            // "Cyvofen_Id_ConfigBinary-Description".
            _HeaderText = messages.Get(id + IdExtension_header);//sucht text im XML des appconfigports
             _DescriptionText = messages.Get(id + IdExtension_description); //sucht text im XML des appconfigports

            // The texts are set before this call because HeaderText and DescriptionText raise no
            // change notification. The tests expect them to appear in the header and checkbox text
            // elements created here.
            InitializeComponent();
        }



        /// <summary>
        /// Setzt den Wert auf den Standardwert zurück
        /// </summary>
        public void RestoreDefault()
        {
            // This goes through the ValueToDatabase setter, so it saves and notifies only when the
            // current value differs from the default.
            ValueToDatabase = _BaseConfigBinary.Default;
        }

        /// <summary>
        /// ConfigItem aktiv/inaktiv schalten
        /// </summary>
        /// <param name="isAllowed"></param>
        public void AllowUserInput(bool isAllowed)
        {
            // In WPF, disabling the control also disables its child elements, so the checkbox
            // can't be clicked.
            this.IsEnabled = isAllowed;
        }

        /// <summary>
        /// zeigt gültigen Status des Konfigüren von button
        /// </summary>
        public bool IsConfigValid
        {
            // A two-state value has no invalid setting, so this is constant; the tests assert it
            // stays true.
            get { return true; }
        }

        /// <summary>
        /// der Haderbereich des UserControls kann mit Text gefüllt werden
        /// </summary>
        public string HeaderText
        {
            get { return _HeaderText; }
            // Unlike the value properties, this setter raises no PropertyChanged, so listeners
            // aren't told of later changes.
            set
            {
                _HeaderText = value;
            }
        }

        /// <summary>
        /// Beschreibungstext der CheckBox
        /// </summary>
        public string DescriptionText
        {
            get { return _DescriptionText; }
            // As with HeaderText, no notification is raised here.
            set
            {
                _DescriptionText = value;
            }
        }

        /// <summary>
        /// gibt den ausgewählten Wert/Klickzustand als bool an DatenBank
        /// </summary>
        public bool? ValueToDatabase
        {
            get
            {
                // This reads the cached item rather than querying the project. Any nonzero value
                // maps to true (for example, 1 gives true and 0 gives false), so the getter never
                // returns null.
                return Convert.ToBoolean(_AppConfigItem.Value);
            }
            set
            {
                // Writing the same value again is skipped. A null value always counts as a change:
                // the bool? is boxed, so Convert.ToUInt32 on a null object gives 0 and the stored
                // value becomes 0. For example, stored 1 and new value false differ, so Value
                // becomes 0.
                if (Convert.ToBoolean(_AppConfigItem.Value) != value || value == null)
                {

                    _AppConfigItem.Value = Convert.ToUInt32(value);
                    _AppConfigItem.VerificationValue = Tools.ConvertToUInt32(value);
                    // The same item object is changed in place and then handed to the project to
                    // persist.
                    _Project.Update(_AppConfigItem);
                    OnPropertyChanged("ValueToDatabase");
                    // Notifying ValueFromDatabase makes its readers query the project again
                    // instead of keeping the old checkbox state.
                    OnPropertyChanged("ValueFromDatabase");  //Ergänzt, muss im GUI aktualisiert werden.
                }
            }

        }

        /// <summary>
        /// liest den aktuellen Wert aus der Datenbank.
        /// 
        /// wird die DB zwischendurch (oder gleich am 1. Start)  aktualisiert (z.B. durch Rücksetzen einer nachfolgenden Konfiguration)
        /// muss auch der Klickzustand der Checkboxen aktualisiert werden => Ausnutzen, dass die Daten erst gelesen werden,
        /// wenn der Wert abgerufen wird.
        /// </summary>
        public bool? ValueFromDatabase
        {
            get
            {
                // If the project holds no item for this port and address, the checkbox reads as
                // unchecked.
                bool? aktuellerKlickzustand = false;
                // This queries the project on every read, so a reset made elsewhere is picked up
                // the next time the value is read.
                IAppConfigItem aci = _Project.GetCore.AppConfigItem.OfActivePortWithAddress(_OwnerPort, _BaseConfigBinary.Address);
                if (aci != null)
                {
                    _AppConfigItem = aci;
                    // Any nonzero value counts as checked; a stored 2 reads as true, just as 1
                    // does.
                    aktuellerKlickzustand = (aci.Value == 0) ? false : true; ;
                }
                return aktuellerKlickzustand;
            }
        }

        #region Testing
        /// <summary>
        /// These tests cover construction with and without a stored item, the texts looked up for
        /// header and description, IsConfigValid and AllowUserInput.
        /// </summary>
        [TestFixture]
        public class Test_ConfigControlBinary
        {
            [Test]
            [RequiresSTA]
            public void Test_ConfigControlBinary_Constructor_NoDataPresent()
            {
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                string configItemId = "Cyvofen_Id_ConfigBinary"; //wenn die ID im Visible oder im Eval änderbar sein müsste muss diese verbunden werden
                ConfigBinaryStub configItem = new ConfigBinaryStub(configItemId, 0, false);
                // With an empty project and a default of false, the constructor must create and
                // save one item with value 0.
                ConfigControlBinary obj = new ConfigControlBinary(project, activePort, configItem, new MessagesStub("dummy"));
                Assert.AreEqual(1, project.Test_UpdatedItems.Count, "Anzahl von Updates falsch");
                Assert.IsInstanceOf<IAppConfigItem>(project.Test_UpdatedItems[0], "Falsches Objekt im Update");
                IAppConfigItem aci = project.Test_UpdatedItems[0] as IAppConfigItem;
                Assert.IsFalse(Convert.ToBoolean(aci.Value), "Startwert falsch");
                Assert.AreEqual(aci.Value, aci.VerificationValue, "Verificationswert falsch");

                bool? valueToDb = obj.ValueToDatabase;
                Assert.IsFalse((bool)valueToDb, "Wert falsch");
                bool? valueFromDb = obj.ValueFromDatabase;
                Assert.IsFalse((bool)valueFromDb, "Wert falsch");

                // Clearing both lists makes the project look empty again, so the second
                // constructor creates a new item from the changed default of true.
                configItem._defaultValue = true;
                project.Test_UpdatedItems.Clear();
                project.Test_AppConfigItems.Clear();

                obj = new ConfigControlBinary(project, activePort, configItem, new MessagesStub("dummy"));
                Assert.AreEqual(1, project.Test_UpdatedItems.Count, "Anzahl von Updates falsch");
                Assert.IsInstanceOf<IAppConfigItem>(project.Test_UpdatedItems[0], "Falsches Objekt im Update");
                aci = project.Test_UpdatedItems[0] as IAppConfigItem;
                Assert.IsTrue(Convert.ToBoolean(aci.Value), "Startwert falsch");
                Assert.AreEqual(aci.Value, aci.VerificationValue, "Verificationswert falsch");

                valueToDb = obj.ValueToDatabase;
                Assert.IsTrue((bool)valueToDb, "Wert falsch");
                Assert.IsTrue((bool)obj.ValueFromDatabase, "Wert falsch");
                Assert.IsTrue(obj.IsConfigValid, "Wert soll immer true sein");

                obj.AllowUserInput(false);
                Assert.IsFalse(obj.IsEnabled, "Enable nicht bedient");
                obj.AllowUserInput(true);
                Assert.IsTrue(obj.IsEnabled, "Enable nicht bedient");
            }

            [Test]
            [RequiresSTA]
            public void Test_ConfigControlBinary_Constructor_DataPresent()
            {
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                string configItemId = "Cyvofen_Id_ConfigBinary"; //wenn die ID im Visible oder im Eval änderbar sein müsste muss diese verbunden werden
                ConfigBinaryStub configItem = new ConfigBinaryStub(configItemId, 0, false);
                // This stored item is bound to the port's index, so the constructor finds it and
                // must not save anything.
                Items.AppConfigItem aci = new Items.AppConfigItem() { BindIndex = activePort.Index, BindTableName = activePort.TableName, Value = Convert.ToUInt32(true), VerificationValue = Convert.ToUInt32(true) };
                project.Test_AppConfigItems.Add(aci);
                ConfigControlBinary obj = new ConfigControlBinary(project, activePort, configItem, new MessagesStub("dummy"));
                Assert.AreEqual(0, project.Test_UpdatedItems.Count, "Anzahl von Updates falsch");

                bool? valueToDb = obj.ValueToDatabase;
                Assert.IsTrue((bool)valueToDb, "Wert falsch");
                bool? valueFromDb = obj.ValueFromDatabase;
                Assert.IsTrue((bool)valueFromDb, "Wert falsch");

                configItem._defaultValue = true;
                // The same instance stays in the stub's list, so the next control finds the
                // changed value 0. The new default of true is ignored because an item already
                // exists.
                aci.Value = Convert.ToUInt32(false);
                aci.VerificationValue = Convert.ToUInt32(false);
                obj = new ConfigControlBinary(project, activePort, configItem, new MessagesStub("dummy"));
                Assert.AreEqual(0, project.Test_UpdatedItems.Count, "Anzahl von Updates falsch");

                valueToDb = obj.ValueToDatabase;
                Assert.IsFalse((bool)valueToDb, "Wert falsch");
                Assert.IsFalse((bool)obj.ValueFromDatabase, "Wert falsch");
                Assert.IsTrue(obj.IsConfigValid, "Wert soll immer true sein");

                obj.AllowUserInput(false);
                Assert.IsFalse(obj.IsEnabled, "Enable nicht bedient");
                obj.AllowUserInput(true);
                Assert.IsTrue(obj.IsEnabled, "Enable nicht bedient");
            }

            /// <summary>
            /// Counts calls to HandlerValueChanged and keeps the sender, address and value from the
            /// last call.
            /// </summary>
            private class EventCatch
            {
                public object sender;
                public int address;
                public uint value;
                public int count;

                public void HandlerValueChanged(object sender, int address, uint value)
                {
                    count++;
                    this.sender = sender;
                    this.address = address;
                    this.value = value;
                }
            }

            [Test, RequiresSTA]
            public void Test_ConfigControlBinary_HeaderText()
            {
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                string configItemId = "Cyvofen_Id_ConfigBinary";
                ConfigBinaryStub configItem = new ConfigBinaryStub(configItemId, 0, false);

                // Each pass uses a fresh MessageStub that holds only the header id, so the
                // description lookup in that pass returns an empty string.
                string[] tests = { "ein header Text", "ahsjs", "123" };
                foreach (string text in tests)
                {
                    MessageStub messages = new MessageStub();
                    messages._ids.Add(configItemId + IdExtension_header, text);
                    ConfigControlBinary obj = new ConfigControlBinary(project, activePort, configItem, messages);
                    Assert.AreEqual(text, obj.header.Header, "Es wurde nicht der korrekte Text in den Header geladen");
                }
            }

            [Test, RequiresSTA]
            public void Test_ConfigControlBinary_DescriptionText()
            {
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                string configItemId = "Cyvofen_Id_ConfigBinary";
                ConfigBinaryStub configItem = new ConfigBinaryStub(configItemId, 0, false);

                string[] tests = { "beschreibung", "dsaklj", "789456" };
                foreach (string text in tests)
                {
                    MessageStub messages = new MessageStub();
                    // Only the description id is registered here, so the header lookup falls back
                    // to an empty string.
                    messages._ids.Add(configItemId + IdExtension_description, text);
                    ConfigControlBinary obj = new ConfigControlBinary(project, activePort, configItem, messages);
                    Assert.AreEqual(text, obj.checkBox_text.Text, "Es wurde nicht der korrekte Text in die CheckBox geladen");
                }
            }

            /// <summary>
            /// Fields are public so a test can change the default between constructions. Members
            /// the control never touches throw NotImplementedException.
            /// </summary>
            public class ConfigBinaryStub : IConfigBinary
            {
                public int _Address;
                public bool _defaultValue;
                public string _Id = "";
                public ConfigBinaryStub(string id, int address, bool defaultValue)
                {
                    _Id = id;
                    _Address = address;
                    _defaultValue = defaultValue;
                }

                public int Address
                {
                    get { return _Address; }
                }

                public int Position
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { return _Id; }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Default
                {
                    get { return _defaultValue; }
                }
            }

            private class MessageStub : iMessages
            {
                public void Add(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();
                }

                public string Get(string msgId)
                {
                    // Every requested id is recorded in order, including ids that have no text.
                    _abgefragteIds.Add(msgId);
                    string rueckgabeString = "";
                    // An unknown id makes the dictionary indexer throw, and the catch turns that
                    // into an empty string.
                    try
                    {
                        rueckgabeString = _ids[msgId];
                    }
                    catch
                    {
                        rueckgabeString = "";
                    }
                    return rueckgabeString;
                }

                public string InsertParameterToString(string sourceString, List<string> insertList)
                {
                    throw new NotImplementedException();
                }

                public void AddCSV(System.IO.Stream messageStream)
                {
                    throw new NotImplementedException();
                }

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

                public Dictionary<string, string> LanguageNames
                {
                    get { throw new NotImplementedException(); }
                }

                Dictionary<string, string> iMessages.LanguageNames
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Maps message ids to texts; tests fill it before building the control.
                /// </summary>
                public Dictionary<string, string> _ids = new Dictionary<string, string>();
                public List<string> _abgefragteIds = new List<string>();
            }

            private class ActivePortStub : ActivePortStubTemplate
            {
            }

            private class ProjectStub : ProjectCoreStubTemplate
            {
                /// <summary>
                /// Holds the stub that serves AppConfigItem lookups from Test_AppConfigItems.
                /// </summary>
                public IProjectGetCore MockGetCore;

                public List<IAppConfigItem> Test_AppConfigItems;
                /// <summary>
                /// Every item passed to Update, in call order.
                /// </summary>
                public List<iDataItem> Test_UpdatedItems;

                public ProjectStub()
                {
                    Test_UpdatedItems = new List<iDataItem>();
                    Test_AppConfigItems = new List<IAppConfigItem>();
                    // The get stub shares this very list instance, so clearing Test_AppConfigItems
                    // in a test also empties what lookups can find.
                    MockGetCore = new ProjectGetStub(Test_AppConfigItems);
                }

                public override IProjectGetCore GetCore
                {
                    get { return MockGetCore; }
                }

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    // Each update is recorded, and app config items are also added to the lookup
                    // list, so an item created by the constructor is found by later
                    // ValueFromDatabase reads. The returned update result is null.
                    Test_UpdatedItems.Add(itemToUpdate);
                    if (itemToUpdate is IAppConfigItem)
                    {
                        Test_AppConfigItems.Add((IAppConfigItem)itemToUpdate);
                    }
                    return null;
                }
            }

            private class ProjectGetStub : Get.ProjectGetStubTemplateEmpty
            {
                /// <summary>
                /// Returned by the AppConfigItem property so the control's lookups go to the shared
                /// list.
                /// </summary>
                public IProjectGetAppConfigItem MockAppConfigItem;

                public ProjectGetStub(List<IAppConfigItem> appConfigItems)
                {
                    MockAppConfigItem = new ProjectGetAppConfigItemStub(appConfigItems);
                }

                public override IProjectGetAppConfigItem AppConfigItem
                {
                    get { return MockAppConfigItem; }
                }
            }

            private class ProjectGetAppConfigItemStub : ProjectGetAppConfigItemStubTemplate
            {
                public List<IAppConfigItem> Test_AppConfigItems;

                public ProjectGetAppConfigItemStub(List<IAppConfigItem> appConfigItems)
                {
                    Test_AppConfigItems = appConfigItems;
                }

                /// <summary>
                /// This is a linear search that matches on port index and address only; the table
                /// name is not compared. The first match wins, and null is returned when nothing
                /// matches, which drives the constructor's create path.
                /// </summary>
                public override IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    foreach (IAppConfigItem item in Test_AppConfigItems)
                    {
                        if (item.BindIndex == activePort.Index && item.Address == address)
                        {
                            return item;
                        }
                    }
                    return null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Public so the tests can build the same message ids the constructor looks up.
        /// </summary>
        public static readonly string IdExtension_header = "-Header";
        public static readonly string IdExtension_description = "-Description";

    }
}
