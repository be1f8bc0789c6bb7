/*
 * Shows one configuration list as a WPF user control, lets the user pick one of its elements, and
 * stores the pick as an app config item for the owning port and the list's address. The
 * constructor either loads the stored item and selects the matching element without writing, or
 * builds a new item and selects the default or first element through the SelectedItem setter,
 * which writes it at once. Every later change of selection passes through that setter. The setter
 * writes Value and VerificationValue to the project, reads the item back and exposes the element
 * matching the read-back value as ValueFromDataBase. Header and description texts come from the
 * messages object by list id plus fixed suffixes. Nested NUnit tests drive the control with stubs
 * whose update list also backs the lookup, so writes are visible to the read-back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.IO;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    /// <summary>
    /// Interaction-Logik für ConfigControlList.xaml
    /// </summary>
    public partial class ConfigControlList : UserControl, INotifyPropertyChanged, IAppConfigViewElement
    {
        /// <summary>
        /// Der dieser Klasse zugeordnete Wert im Messages-File entspricht seinem Id-Wert + der hier hinterlegten Endung
        /// </summary>
        public static readonly string IdExtension_header = "-Header";
        /// <summary>
        /// Suffix appended to the list id to find the description text, used the same way as the
        /// header suffix.
        /// </summary>
        public static readonly string IdExtension_description = "-Description";

        /// <summary>
        /// Currently chosen element. The SelectedItem setter compares it by reference, so assigning
        /// the same element again writes nothing.
        /// </summary>
        private IConfigListElement _SelectedItem;
        private string _HeaderText;
        private string _DescriptionText;
        /// <summary>
        /// Record holding the chosen value for this port and address: either the one found in the
        /// project or one built in the constructor. The nested tests read it directly.
        /// </summary>
        private IAppConfigItem _AppConfigItem;
        private IConfigList _ConfigListBase;
        /// <summary>
        /// Display text of the element whose value the project returned at load time or after the
        /// last write. It reflects what the project holds, not only what was just selected.
        /// </summary>
        private string _ValueFromDataBase;
        private IProjectCore _Project;
        /// <summary>
        /// Port used again for the read-back lookup in the SelectedItem setter.
        /// </summary>
        private iActivePort _ActivePort;

        public ConfigControlList(IProjectCore project, iActivePort ownerPort, IConfigList configList, iMessages messages)
        {
            _ActivePort = ownerPort;
            _Project = project;
            _ConfigListBase = configList;
            // Messages must be set on every element before any element's ToString is called, which
            // happens further down when the stored or read-back element is turned into
            // ValueFromDataBase.
            foreach (IConfigListElement element in _ConfigListBase.Elements)
            {
                element.Messages = messages; // Der Konstruktor der ConfigListElemente ist öffentlich, die Message-Property muss aber von außen gesetzt werden
            }
            
            // Looks up an existing item for this port at the list's address. Null means nothing is
            // stored yet, and a new item is built.
            IAppConfigItem config = project.GetCore.AppConfigItem.OfActivePortWithAddress(ownerPort, configList.Address);
            if (config == null)
            {
                IConfigListElement firstElement;
                // Only a null Default falls back to the first element. A non-null Default must
                // match the Id of some element or First throws, and an empty element list makes
                // the index fallback throw as well.
                if (_ConfigListBase.Default != null)
                {
                    firstElement = _ConfigListBase.Elements.Where(element => element.Id == _ConfigListBase.Default).First();
                }
                else
                {
                    firstElement = _ConfigListBase.Elements[0];
                }
                // The new item is tied to the port by its index and table name. It holds no chosen
                // value until the SelectedItem setter below fills it.
                _AppConfigItem = new AppConfigItem
                {
                    Address = configList.Address,
                    BindIndex = ownerPort.Index,
                    BindTableName = ownerPort.TableName
                };
                // Goes through the property setter. _SelectedItem is still null here, so the
                // setter always runs, writing the default value to the project and filling
                // ValueFromDataBase. Assigning the field instead would leave the new item unsaved.
                SelectedItem = firstElement;
            }
            else
            {
                _AppConfigItem = config;
                // Matches by the stored number as a decimal string: a stored Value of 20 selects
                // the element whose Value is "20". The field is set directly, so loading does not
                // write back. With no matching element First throws, and with duplicate values the
                // first in list order wins.
                _SelectedItem = configList.Elements.Where(element => element.Value == _AppConfigItem.Value.ToString()).First<IConfigListElement>();
                // At load time the stored element itself gives the displayed database value,
                // because no write and read-back takes place.
                _ValueFromDataBase = SelectedItem.ToString();
            }
            // The message id is the list id plus the suffix, for example "Cyvofen_Id_ConfigList"
            // gives "Cyvofen_Id_ConfigList-Header".
            _HeaderText = messages.Get(configList.Id + ConfigControlList.IdExtension_header);
            _DescriptionText =  messages.Get(configList.Id + ConfigControlList.IdExtension_description);
            // Runs after all fields are set, so the elements created here find the header,
            // description and selection already in place. PropertyChanged raised earlier in the
            // constructor reaches no XAML binding, since none exists yet.
            this.InitializeComponent();
        }

        #region INotifyPropertyChanged (Event and Method)
        public event Action<object, bool> ErrorChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached. The names
        /// passed in must match the public property names for bindings to refresh.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
        #endregion INotifyPropertyChanged (Event and Method)

        #region Method

        /// <summary>
        /// Wird von dieser Klasse nicht aufgerufen sondern muss von außen
        /// durch einen anderen Programmteil aufgerufen werden.
        /// </summary>
        public void RestoreDefault()
        {
            // With a null Default nothing changes. Otherwise the default element goes through the
            // SelectedItem setter, so it is written to the project only if it differs from the
            // current selection. A Default with no matching Id makes First throw.
            if (_ConfigListBase.Default != null)
            {
                this.SelectedItem = _ConfigListBase.Elements.Where(element => element.Id == _ConfigListBase.Default).First();
            }
        }
        #endregion Method

        #region Implementierung Interface IAppConfigViewElement
        /// <summary>
        /// Die Verwendung der Methode ist nötig um für ConfigControlList die Clear Connected
        /// Funktion zu erfüllen
        /// Im Prinzip muss hier IsEnabled gemäß dem übergebenem Wert gesetzt werden. Muss mann aber auf jeden
        /// Fall ergänzen, wenn man im XAML das Attribut IsEnabled nicht direkt auf das Attribut hier bindet
        /// </summary>
        /// <param name="isAllowed"></param>
        public void AllowUserInput(bool isAllowed)
        {
            // Sets the control's own IsEnabled, which WPF passes down to the child elements, so
            // the list inside follows it.
            this.IsEnabled = isAllowed;
        }


        public bool IsConfigValid
        {
            get
            {
                // Always returns true, so this control never reports an invalid configuration.
                return true;
            }
        }
        #endregion Implementierung Interface IAppConfigViewElement

        #region Property
        /// <summary>
        /// Exposes the list's elements in their given order for the view to show. Each element
        /// already carries the messages object set in the constructor.
        /// </summary>
        public IConfigListElement[] ItemsArray
        {
            get
            {
                return _ConfigListBase.Elements;
            }
        }
        public IConfigListElement SelectedItem
        {
            get
            {
                return _SelectedItem;
            }

            set
            {
                IConfigListElement configItemFromDb;
                // Reference comparison: assigning the element that is already selected skips the
                // whole write and read-back.
                if (value != _SelectedItem)
                {
                    _SelectedItem = value;
                    // Announced before the write and read-back. If one of those steps throws, the
                    // new selection stays in place without a stored value.
                    OnPropertyChanged("SelectedItem");
                    // Hole den aktuellen Wert der an Adresse und für den bestätigten Schalterzustand hinterlegt ist und setze ihn
                    // Die Werte werden schon hier im RadioButton und nicht erst im NVM_Window gesetzt, da die Werte
                    // im DataBase nicht auf einen Schlag, sondern eins ums andern gesetzt wird. Audurch stimmt aber der
                    // VerificationValue hier nicht mehr mit dem konfigurierten Wert (hier) überein. Es muss also hier schon
                    // entsprechende umkonfiguriert werden
                    _AppConfigItem.VerificationValue = Tools.ConvertToUInt32(this.SelectedItem.Value);
                    // Value is the element's Value string parsed as an unsigned 32-bit number, so
                    // "300" gives 300. A string that is not a non-negative number in that range
                    // makes Convert throw.
                    _AppConfigItem.Value = Convert.ToUInt32(this.SelectedItem.Value);
                    // Hands the item to the project. The read-back below depends on this making
                    // the item findable by port and address.
                    _Project.Update(_AppConfigItem);
                    // Reads the item back from the project instead of using the local object, so
                    // ValueFromDataBase shows what the project holds.
                    IAppConfigItem configItem = _Project.GetCore.AppConfigItem.OfActivePortWithAddress(_ActivePort, _AppConfigItem.Address); 
                    // Finds the element whose Value equals the stored number as text, so a stored
                    // 20 matches "20". The next line expects both a read-back item and a matching
                    // element to exist.
                    configItemFromDb = _ConfigListBase.Elements.FirstOrDefault(item => item.Value == configItem.Value.ToString());
                    _ValueFromDataBase = configItemFromDb.ToString();
                    OnPropertyChanged("ValueFromDataBase");
                }
            }
        }

        public string HeaderText
        {
            get
            {
                return _HeaderText;
            }
        }

        public string DescriptionText
        {
            get
            {
                return _DescriptionText;
            }
        }

        /// <summary>
        /// Text of the element matching the last value read from the project. The SelectedItem
        /// setter announces changes to it by name.
        /// </summary>
        public string ValueFromDataBase
        {
            get
            {
                return _ValueFromDataBase;
            }
        }
        #endregion Property


        #region NUNit Test
        /// <summary>
        /// The tests are nested inside the control so they can read the private _AppConfigItem
        /// field. Each one needs an STA thread because it builds a WPF control.
        /// </summary>
        [TestFixture]
        public class Test_ConfigControlList
        {
            #region MessageStub
            /// <summary>
            /// Implements iMessages from a dictionary. Get records every requested id and returns
            /// an empty text for unknown ones. The other members throw, so a test fails if the
            /// control calls them.
            /// </summary>
            private class MessageStub : iMessages
            {
                #region Felder
                /// <summary>
                /// Map from id to text that tests fill before building the control.
                /// </summary>
                public Dictionary<string, string> _ids = new Dictionary<string, string>();
                /// <summary>
                /// Every id passed to Get, in call order.
                /// </summary>
                public List<string> _abgefragteIds = new List<string>();
                #endregion Felder

                #region Implementierung iMessages
                public void Add(Stream messageStream)
                {
                    throw new NotImplementedException();
                }

                public void Add(string pathAndFileName)
                {
                    throw new NotImplementedException();
                }

                public string Get(string msgId)
                {
                    _abgefragteIds.Add(msgId);
                    string returnVal = "";
                    // Any lookup failure, such as a missing key, gives an empty text rather than
                    // an exception.
                    try
                    {
                        returnVal = _ids[msgId];
                    }
                    catch
                    {
                        returnVal = "";
                    }
                    return returnVal;
                }

                public string InsertParameterToString(string sourceString, List<string> insertList)
                {
                    throw new NotImplementedException();
                }
                public void AddCSV(Stream messageStream)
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
                #endregion Implementierung iMessages
            }
            #endregion MessageStub

            #region Mocks der Interfaces (Stubs)

            /// <summary>
            /// IConfigList backed by public fields, so tests can change the id, address, default
            /// and elements between constructions. Owner, Find and Position throw if called.
            /// </summary>
            public class ConfigListStub : IConfigList
            {
                #region Fields
                public string Test_Id = "";
                public int Test_Address;
                public string Test_Default = "";
                public List<IConfigListElement> Test_Elements = new List<IConfigListElement>();
                #endregion Fields

                #region Stub
                public ConfigListStub(string id, int address, string Default)
                {
                    Test_Id = id;
                    Test_Address = address;
                    Test_Default = Default;
                }
                #endregion Stub

                public string Default
                {
                    get
                    {
                        return Test_Default;
                    }
                }

                /// <summary>
                /// Builds a new array from the list on each call. The elements are the same
                /// objects, so reference checks against Test_Elements hold.
                /// </summary>
                public IConfigListElement[] Elements
                {
                    get
                    {
                        return Test_Elements.ToArray();
                    }
                }

                public int Address
                {
                    get
                    {
                        return Test_Address;
                    }
                }

                public string Id
                {
                    get
                    {
                        return Test_Id;
                    }
                }
                public IBaseIdObject Owner { get { throw new NotImplementedException(); } }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
                public int Position { get { throw new NotImplementedException(); } }
            }

            /// <summary>
            /// Element with a fixed id and number. ToString fails the test if Messages was not set,
            /// which checks that the control assigns messages before it displays an element.
            /// </summary>
            public class ConfigListElementMock : IConfigListElement
            {
                #region Fields
                public string TEST_Id = "";
                public uint TEST_Value = 0;
                public string Test_ToString = string.Empty;
                #endregion Fields
                #region Stubs
                public ConfigListElementMock(string id, uint value, iMessages messages)
                {
                    TEST_Id = id;
                    TEST_Value = value;
                    Messages = messages;
                }
                #endregion Stubs

                public string Value
                {
                    get
                    {
                        // Decimal text of the number: 4000 gives "4000". This is what the control
                        // compares with stored values and parses back.
                        return TEST_Value.ToString();
                    }
                }

                public iMessages Messages { get; set; }

                public string Id
                {
                    get
                    {
                        return TEST_Id;
                    }
                }

                public IBaseIdObject Owner { get { throw new NotImplementedException(); } }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public override string ToString()
                {
                    Assert.NotNull(Messages, "Kein gültiges Message Object vor Aufruf von ToString gesetzt");
                    // Returns an empty text unless a test sets Test_ToString.
                    return Test_ToString;
                }
            }
            #endregion Mocks der Interfaces (Stubs)

            #region Helper Objekte
            /// <summary>
            /// Project whose Update appends each app config item to a list shared with the lookup
            /// stub, so a write is visible to the control's read-back. Update returns null.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplate
            {
                #region Felder
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore MockGetCore;
                #endregion Felder

                #region Stub
                /// <summary>
                /// Shared store, passed to ProjectGetStub and from there to the lookup stub.
                /// </summary>
                List<IAppConfigItem> appConfigItems = new List<IAppConfigItem>();
                public ProjectStub()
                {
                    MockGetCore = new ProjectGetStub(appConfigItems);
                }
                #endregion Stub

                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return MockGetCore;
                    }
                }

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    // Items that are not app config items are ignored. Repeated updates can append
                    // the same object several times, and the lookup returns the first match, which
                    // is that same object.
                    if (itemToUpdate is IAppConfigItem)
                    {
                        appConfigItems.Add( itemToUpdate as IAppConfigItem);
                    }
                    return null;
                }
                
            }

            private class ProjectGetStub : ProjectGetStubTemplateEmpty
            {
                #region Felder
                public IProjectGetAppConfigItem MockAppConfigItem;
                #endregion Felder

                #region Stub
                public ProjectGetStub( List<IAppConfigItem> appConfigItems)
                {
                    // Passes the shared list on, so AppConfigItem lookups see what
                    // ProjectStub.Update stored.
                    MockAppConfigItem = new ProjectGetAppConfigItemStub(appConfigItems);
                }
                #endregion Stub


                public override IProjectGetAppConfigItem AppConfigItem
                {
                    get { return MockAppConfigItem; }
                }
            }
            private class ProjectGetAppConfigItemStub : ProjectGetAppConfigItemStubTemplate
            {
                #region Stub

                private List<IAppConfigItem> _appConfigItems = null;
                public ProjectGetAppConfigItemStub(List<IAppConfigItem> appConfigItems)
                {
                    _appConfigItems = appConfigItems;
                }
                #endregion Stub

               

                /// <summary>
                /// Ignores the port and returns the first stored item with the requested address.
                /// It returns null when there is none, which sends the control's constructor down
                /// the new-item path.
                /// </summary>
                public override IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    if (_appConfigItems == null)
                    {
                        return null;
                    }
                    foreach(IAppConfigItem item in _appConfigItems)
                    {
                        if(item.Address == address)
                        {
                            return item;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Adds nothing to ActivePortStubTemplate. The lookup stub never reads the port.
            /// </summary>
            private class ActivePortStub : ActivePortStubTemplate
            {
                #region Stub
                public ActivePortStub()
                {
                }
                #endregion Stub
            }
            #endregion Helper Objekte

            #region Tests
            #region Controls
            /// <summary>
            /// Anzahl/Reihenfolge der im Combo-Box eingeblenden Elemente
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_ComboBoxList_Default()
            {
                ConfigControlList _sutConfigControlList = null;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item1");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 20, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 300, null));

                MessageStub messages = new MessageStub();

                // Each pass uses a new project, so no item is stored yet and the constructor
                // selects the element named by Default. The combo box must show that same object.
                foreach (ConfigListElementMock element in configList.Test_Elements)
                {
                    configList.Test_Default = element.Id;
                    _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                new ActivePortStub(),
                                                                configList,
                                                                messages);

                    Assert.AreSame(element, _sutConfigControlList.ComboBox.SelectedItem, "Das aktuell selektierte Element ist nich das Element das durch Default angewählt ist");
                    Assert.IsTrue(_sutConfigControlList.IsConfigValid, "Wert soll immer true sein");
                }
                // After the loop Default names the third element, so selecting the first and then
                // calling RestoreDefault must switch back to the third.
                _sutConfigControlList.SelectedItem = configList.Test_Elements[0];
                Assert.AreSame(configList.Test_Elements[0], _sutConfigControlList.ComboBox.SelectedItem, "Setzen des Mode fehlgeschlagen");

                _sutConfigControlList.RestoreDefault();
                Assert.AreSame(configList.Test_Elements[2], _sutConfigControlList.ComboBox.SelectedItem, "Default nicht gesetzt");
                Assert.IsTrue(_sutConfigControlList.IsConfigValid, "Wert soll immer true sein");

                // Enabled
                _sutConfigControlList.AllowUserInput(false);
                Assert.IsFalse(_sutConfigControlList.IsEnabled, "Enable nicht bedient");

                _sutConfigControlList.AllowUserInput(true);
                Assert.IsTrue(_sutConfigControlList.IsEnabled, "Enable nicht bedient");

            }

            /// <summary>
            /// Test des Auslöseverhaltens des ComboBoxes 
            /// Beim Auslösen wird ein Wert in der Datenbank hinterlegt, der hier überprüft wird
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_ComboBox_Change()
            {
                ConfigControlList _sutConfigControlList;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item3");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 20, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 300, null));

                MessageStub messages = new MessageStub();
                _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                new ActivePortStub(),
                                                                configList,
                                                                messages);

                // The default is the third element, so the first pass already changes the
                // selection. Setting the combo box selection must reach the SelectedItem setter
                // through the binding: picking the second element stores Value 20 and
                // VerificationValue 20.
                foreach (ConfigListElementMock element in configList.Test_Elements)
                {
                    _sutConfigControlList.ComboBox.SelectedItem = element;
                    Assert.AreEqual(element.Value, _sutConfigControlList._AppConfigItem.Value.ToString(), "Die Value entspricht nicht der ausgewählten Value");
                    Assert.AreEqual(element.Value, _sutConfigControlList._AppConfigItem.VerificationValue.ToString(), "Die VerificationValue entspricht nicht der ausgewählten Value");
                }
            }
            #endregion Controls

            #region Eigenschaften
            /// <summary>
            /// Test der Addressenübergabe
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_Address()
            {
                ConfigControlList _sutConfigControlList;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item1");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 20, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 300, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item4", 4000, null));

                MessageStub messages = new MessageStub();
                // The second, third and fourth elements get addresses 1, 2 and 3 in turn.
                int Adresse = 1;
                foreach (ConfigListElementMock element in configList.Test_Elements)
                {
                    if (element.Id != "Cyvofen_Id_ConfigList-Item1")  // Das erste Element stimmt mit der Default überein
                    {
                        // demzufolge wird es nicht ausgelöst und das Datenbankobjekt nicht angelegt
                        // aus diesem Grund ist hier immer eine NEUANLAGE erforderlich

                        configList.Test_Address = Adresse;

                        _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                    new ActivePortStub(),
                                                                    configList,
                                                                    messages);

                        Assert.AreEqual(Adresse, _sutConfigControlList._AppConfigItem.Address, "Die von der Class under Test gelieferte Addresse ist falsch");
                        // Selecting an element other than the default writes the item. Its address
                        // must stay the one given at construction.
                        _sutConfigControlList.ComboBox.SelectedItem = element;
                        Assert.AreEqual(Adresse, _sutConfigControlList._AppConfigItem.Address, "Die neue Address enstpricht nicht der Address des Objekts");
                        Adresse++;
                    }
                }
            }

            /// <summary>
            /// Test des Message Object
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_Messages()
            {
                ConfigControlList _sutConfigControlList;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item1");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 20, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 300, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item4", 4000, null));

                MessageStub messages = new MessageStub();
                _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                new ActivePortStub(),
                                                                configList,
                                                                messages);
                // Every element must carry the very messages object passed to the constructor.
                foreach (IConfigListElement element in _sutConfigControlList.ItemsArray)
                {
                    Assert.AreSame(messages, element.Messages, "Es wurde nicht das korrekte Message Objekt an die ConfigListElements übergeben");
                }
            }
            #endregion Eigenschaften

            #region Message Texte
            /// <summary>
            /// Text im Messages Objekt
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_HeaderText()
            {
                ConfigControlList _sutConfigControlList;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item1");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 2, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 3, null));

                MessageStub messages = new MessageStub();

                foreach (string header in new string[] { "Test Text für den Header", "Noch ein Text für den Header" })
                {
                    // Only the header id "Cyvofen_Id_ConfigList-Header" is mapped, so the
                    // description lookup returns an empty text.
                    messages._ids.Clear();
                    messages._ids.Add("Cyvofen_Id_ConfigList" + ConfigControlList.IdExtension_header, header);
                    _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                new ActivePortStub(),
                                                                configList,
                                                                messages);

                    Assert.AreEqual(header, _sutConfigControlList.HeaderText, "Die Property-HeaderText liefert den falschen Text");
                    // Checks that the group box in the XAML shows the property value, which
                    // requires the binding to read it.
                    Assert.AreEqual(header, _sutConfigControlList.HeaderGroupBox.Header, "Im XAML wird die Property-HeaderGroupBox.Header nicht an die Property-HeaderText gebunden");
                }
            }

            /// <summary>
            /// Text im Messages Objekt 
            /// </summary>
            [Test,RequiresSTA]
            public void Test_ConfigControlList_DescriptionText()
            {
                ConfigControlList _sutConfigControlList;

                ConfigListStub configList = new ConfigListStub("Cyvofen_Id_ConfigList", 1, "Cyvofen_Id_ConfigList-Item1");
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item1", 1, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item2", 2, null));
                configList.Test_Elements.Add(new ConfigListElementMock("Cyvofen_Id_ConfigList-Item3", 3, null));

                MessageStub messages = new MessageStub();

                foreach (string description in new string[] { "Test Text für die Description", "Noch ein Text für die Description" })
                {
                    messages._ids.Clear();
                    // Only the description id is mapped here, so the header text is empty in this
                    // test.
                    messages._ids.Add("Cyvofen_Id_ConfigList" + ConfigControlList.IdExtension_description, description);
                    _sutConfigControlList = new ConfigControlList(new ProjectStub(),
                                                                new ActivePortStub(),
                                                                configList,
                                                                messages);

                    Assert.AreEqual(description, _sutConfigControlList.DescriptionText, "Die Property-DecriptionText liefert den falschen Text");
                    // Checks that the text block in the XAML shows the property value, which
                    // requires the binding to read it.
                    Assert.AreEqual(description, _sutConfigControlList.DescriptionTextBlock.Text, "Im XAML wird die Property-DescriptionTextBlock.Text nicht an die Property-DescriptionText gebunden");
                }
            }
            #endregion Message Texte

            #endregion Tests
        }
        #endregion NUNit Test

    }
}
