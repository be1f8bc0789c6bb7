/*
 * Builds a WPF panel for one configuration group: a binary trigger control on top and, below it,
 * one editing control per group element, chosen by the element's interface (binary, decimal or
 * list). The trigger's database value decides whether the element controls accept input. When the
 * trigger raises a change for "ValueFromDataBase", each element is re-enabled or disabled, and is
 * first reset to its default when the value is false. The constructor fills _Elements, and the
 * change handler reads it, so the handler only reaches controls the constructor has already added.
 * A nested NUnit fixture builds the group from stubs of the config group, message lookup, project
 * and port, and checks the panel contents and the trigger coupling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cyvofen.Core.Interfaces;

using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.ComponentModel;
using NUnit.Framework;

using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Projects.Data.Active.AppConfigs
{
    public partial class ConfigControlGroup : UserControl
    {
        /// <summary>
        /// Element controls in the same order as configGroup.Elements and as the children of
        /// ElementStackPanel; the change handler walks this list, and the tests compare it index by
        /// index with the panel.
        /// </summary>
        private List<IAppConfigViewElement> _Elements = new List<IAppConfigViewElement>();

        /// <summary>
        /// Binary control for the group's trigger; its ValueFromDatabase is the one switch read
        /// both at construction and in the change handler.
        /// </summary>
        private ConfigControlBinary _Trigger;

        /// <summary>
        /// Every control receives the same project, port and message source, so the trigger and the
        /// elements read and write through the same services.
        /// </summary>
        public ConfigControlGroup(ProjectInterfaces.IProjectCore project, iActivePort ownerPort, IConfigGroup configGroup, Cyvofen.Core.Message.iMessages messages)
        {
            // The trigger control is created before InitializeComponent, so it already exists when
            // it is added to TriggerStackPanel below.
            _Trigger = new ConfigControlBinary(project, ownerPort, configGroup.Trigger, messages);
            // Subscribing before any element exists reaches no element: the handler iterates
            // _Elements, which stays empty until the loop below fills it.
            _Trigger.PropertyChanged += new PropertyChangedEventHandler(handler_Trigger_PropertyChanged);

            InitializeComponent();
            // TriggerStackPanel comes from the XAML and is only available after
            // InitializeComponent has run; the trigger is its single child.
            TriggerStackPanel.Children.Add(_Trigger);

            // ConfigControls der Elemente erstellen
            IAppConfigViewElement tempControl;

            foreach (IAppConfigElement element in configGroup.Elements)
            {
                // Cleared for each element so every pass starts without the previous element's
                // control.
                tempControl = null;
                // The type tests run in a fixed order, so an element implementing several of these
                // interfaces gets the control of the first match: binary, then decimal, then list.
                if (element is IConfigBinary)
                {
                    tempControl = new ConfigControlBinary(project, ownerPort, (IConfigBinary)element,messages);
                }
                else if (element is IConfigDezimal)
                {
                    tempControl = new ConfigControlDecimal(project, ownerPort, (IConfigDezimal)element, messages);
                }
                else if (element is IConfigList)
                {
                    tempControl = new ConfigControlList(project, ownerPort, (IConfigList)element, messages);
                }

                // New controls start enabled or disabled according to the trigger's current
                // database value; for example, a trigger read as false leaves all three test
                // elements disabled.
                tempControl.AllowUserInput(_Trigger.ValueFromDatabase.Value);
                _Elements.Add(tempControl);
                // The cast to UserControl means every view element type must also derive from
                // UserControl to be placed on the panel.
                ElementStackPanel.Children.Add((UserControl)tempControl);
            }
        }

        /// <summary>
        /// Runs on every PropertyChanged of the trigger control; only the one property name tested
        /// below leads to any work.
        /// </summary>
        void handler_Trigger_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The name is compared as an exact, case-sensitive string, and this comparison is the
            // only link between the trigger's notification and the elements.
            if (e.PropertyName == "ValueFromDataBase")
            {
                foreach (IAppConfigViewElement element in _Elements)
                {
                    // Defaults are restored before input is blocked, so a disabled element ends up
                    // holding its default value.
                    if (!_Trigger.ValueFromDatabase.Value)
                    {
                        element.RestoreDefault();
                    }
                    // For a true trigger the elements are only re-enabled; their current values
                    // are kept.
                    element.AllowUserInput((bool)_Trigger.ValueFromDatabase);
                }
            }
        }


        /// <summary>
        /// RequiresSTA runs these tests on a single-threaded apartment thread, which WPF controls
        /// need in order to be created.
        /// </summary>
        [RequiresSTA]
        [TestFixture]
        public class Test_ConfigControlGroup
        {

            /// <summary>
            /// Builds a group whose trigger carries the given value and whose elements are one
            /// binary, one decimal and one list with two entries, so each branch of the
            /// constructor's type tests is taken once.
            /// </summary>
            private ConfigControlGroup.Test_ConfigControlGroup.ConfigGroupStub generateConfigGroupStub(bool triggerValue)
            {
                ConfigControlGroup.Test_ConfigControlGroup.MessageStub messages = new ConfigControlGroup.Test_ConfigControlGroup.MessageStub();

                ConfigControlList.Test_ConfigControlList.ConfigListStub listStub = new ConfigControlList.Test_ConfigControlList.ConfigListStub("Cyvofen_Id-c-g-l", 6, "Cyvofen_Id_c-g-l-e1");
                listStub.Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_c-g-l-e1", 1, null));
                listStub.Test_Elements.Add(new ConfigControlList.Test_ConfigControlList.ConfigListElementMock("Cyvofen_Id_c-g-l-e2", 2, null));

                return new ConfigGroupStub
                {
                    Test_Trigger = new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen-Id_c-g-bin0", 5, triggerValue),
                    Test_Elements =
                    {
                        new ConfigControlBinary.Test_ConfigControlBinary.ConfigBinaryStub("Cyvofen-Id_c-g-bin1", 10, true),
                        new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("Cyvofen-Id_c-g-dec1", 7,20, null),
                        listStub
                    }
                };
            }

            /// <summary>
            /// Checks that the constructor produced one control per element, in order, with the
            /// same objects in _Elements and in the panel, and that each is enabled exactly when
            /// the trigger is true.
            /// </summary>
            [Test]
            public void Test_ConfigControlGroup_Elements()
            {
                ConfigControlGroup.Test_ConfigControlGroup.MessageStub messages = new ConfigControlGroup.Test_ConfigControlGroup.MessageStub();

                ConfigGroupStub configGroup = generateConfigGroupStub(true);

                ConfigControlGroup controlGroup = new ConfigControlGroup(new ProjectStub(), new ActivePortStub(), configGroup, messages);

                Assert.AreEqual(configGroup.Elements.Count(), controlGroup._Elements.Count(), "Die Liste von Elementen hat nicht die erwartete Länge");
                Assert.AreEqual(configGroup.Elements.Count(), controlGroup.ElementStackPanel.Children.Count, "Das UI element das die Mitglieder der Gruppe anzeigen soll hat nicht die erwartete Anzahl von Children");

                IConfigAddress address;
                IAppConfigViewElement nextPanelElment;
                IAppConfigViewElement nextControl;
                // The stub is built with a true trigger, so every element is expected to be
                // enabled in the loop below.
                Assert.IsTrue((bool)controlGroup._Trigger.ValueFromDatabase, "Trigger falsch");

                for (int i = 0; i < configGroup.Elements.Count(); i++)
                {
                    // The stub's Elements returns a fresh array on each access, so indexing it on
                    // each pass gives the same element as long as Test_Elements is not changed.
                    address = (IConfigAddress)configGroup.Elements[i];
                    nextPanelElment = (IAppConfigViewElement)controlGroup.ElementStackPanel.Children[i];
                    nextControl = controlGroup._Elements[i];
                    Assert.AreEqual(controlGroup._Trigger.ValueFromDatabase.Value, ((UserControl)nextControl).IsEnabled, "Änderbarkeit ist falsch");

                    if (address is IConfigBinary)
                    {
                        Assert.IsInstanceOf(typeof(ConfigControlBinary), nextControl, "Falscher Elementtyp an Postion " + i + " im Elements Array");
                        Assert.AreSame(nextControl, nextPanelElment, "Element Liste und ElementStackPanel enthalten unterschiedliche Objekte");
                        // The expected empty text equals what MessageStub.Get returns for every id
                        // here, since its _ids dictionary is never filled.
                        Assert.AreEqual("", nextControl.DescriptionText, "Element an falscher Position " + i);
                    }
                }
            }

            /// <summary>
            /// Verifies that the trigger is the only child of TriggerStackPanel and is the very
            /// object held in _Trigger; the expected empty HeaderText matches the same empty
            /// message lookup.
            /// </summary>
            [Test]
            public void Test_ConfigControlGroup_Trigger()
            {
                ConfigControlGroup.Test_ConfigControlGroup.MessageStub messages = new ConfigControlGroup.Test_ConfigControlGroup.MessageStub();

                ConfigGroupStub configGroup = generateConfigGroupStub(true);

                ConfigControlGroup controlGroup = new ConfigControlGroup(new ProjectStub(), new ActivePortStub(), configGroup, messages);

                IConfigAddress address = configGroup.Trigger;

                Assert.AreEqual(1, controlGroup.TriggerStackPanel.Children.Count, "Es gibt nicht genau ein ConfigControlBinary UserControl in den Trigger children");
                Assert.IsInstanceOf(typeof(ConfigControlBinary), controlGroup.TriggerStackPanel.Children[0], "Das Trigger Child Element ist kein ConfigControlBinary");
                Assert.AreSame(controlGroup.TriggerStackPanel.Children[0], controlGroup._Trigger, "Das Trigger Control wird nicht correkt durch die Trigger Property zurückgegeben");
                Assert.AreEqual("", ((ConfigControlBinary)controlGroup.TriggerStackPanel.Children[0]).HeaderText, "Das Triggerelement ist nicht das erwartete Element");
            }

            /// <summary>
            /// Exercises the change handler: each pass asserts that all element controls follow the
            /// trigger's current database value, then writes the inverse through ValueToDatabase,
            /// so the second pass checks the state after one write.
            /// </summary>
            [Test]
            public void Test_ConfigControlGroup_Trigger_triggers_Elements()
            {
                ConfigControlGroup.Test_ConfigControlGroup.MessageStub messages = new ConfigControlGroup.Test_ConfigControlGroup.MessageStub();

                ConfigGroupStub configGroup = generateConfigGroupStub(true);

                ConfigControlGroup controlGroup = new ConfigControlGroup(new ProjectStub(), new ActivePortStub(), configGroup, messages);


                bool expected;


                //TESTING TRIGGER TRUE
                expected = (bool)controlGroup._Trigger.ValueFromDatabase;
                Assert.IsTrue(expected);

                // sollte 2 mal wechseln
                for (int i = 0; i < 2; i++)
                {
                    expected = (bool)controlGroup._Trigger.ValueFromDatabase;
                    // foreach casts each view element to UIElement, so a view element type that is
                    // not a UIElement would throw here.
                    foreach (UIElement element in controlGroup._Elements)
                    {
                        Assert.AreEqual(expected, element.IsEnabled, "ein Element wurde nicht mit dem Trigger en-/diabled");
                    }
                    expected = !expected;
                    controlGroup._Trigger.ValueToDatabase = (expected);
                }

                //TESTING TRIGGER FALSE
                configGroup = generateConfigGroupStub(false);
                // A new group and control are needed to start from a false trigger, where the
                // constructor must already leave every element disabled.
                controlGroup = new ConfigControlGroup(new ProjectStub(), new ActivePortStub(), configGroup, messages);

                expected = (bool)controlGroup._Trigger.ValueFromDatabase;
                Assert.IsFalse(expected);
                // sollte 2 mal wechseln
                for (int i = 0; i < 2; i++)
                {
                    expected = (bool)controlGroup._Trigger.ValueFromDatabase;
                    foreach (UIElement element in controlGroup._Elements)
                    {
                        Assert.AreEqual(expected, element.IsEnabled, "ein Element wurde nicht mit dem Trigger en-/diabled");
                    }
                    expected = !expected;
                    controlGroup._Trigger.ValueToDatabase = (expected);
                }
            }


            /// <summary>
            /// Message source that records every requested id in _abgefragteIds and answers from
            /// _ids; every other member throws NotImplementedException, so any code path using one
            /// of them fails the test.
            /// </summary>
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
                public Dictionary<string, string> _ids = new Dictionary<string, string>();
                public List<string> _abgefragteIds = new List<string>();
                public string Get(string msgId)
                {
                    _abgefragteIds.Add(msgId);
                    string result = "";
                    // A missing key makes the dictionary indexer throw KeyNotFoundException; the
                    // catch turns that into an empty string.
                    try
                    {
                        result = _ids[msgId];
                    }
                    catch
                    {
                        result = "";
                    }
                    return result;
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
            }

            /// <summary>
            /// Exposes the public Test_ fields through the IConfigGroup properties; Position, Id,
            /// Owner and Find throw, so the control under test must not use them.
            /// </summary>
            public class ConfigGroupStub : IConfigGroup
            {
                public IConfigBinary Test_Trigger;
                public List<IAppConfigElement> Test_Elements = new List<IAppConfigElement>();
                public bool Test_Invert;

                public IConfigBinary Trigger
                {
                    get { return Test_Trigger; }
                }

                public IAppConfigElement[] Elements
                {
                    // ToArray copies the list on each call, so callers cannot add to the group
                    // through the returned array.
                    get { return Test_Elements.ToArray(); }
                }

                public bool Invert
                {
                    get { return Test_Invert; }
                }

                public int Position
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Project stub that shares its appConfigItems list with the app-config lookup stub, so
            /// items passed to Update can later be found by address through GetCore.
            /// </summary>
            private class ProjectStub : Cyvofen.Core.Interfaces.ProjectInterfaces.ProjectCoreStubTemplate
            {

                public ProjectInterfaces.Get.IProjectGetCore MockGetCore;
                List<IAppConfigItem> appConfigItems = new List<IAppConfigItem>();
                public ProjectStub()
                {
                    MockGetCore = new ConfigControlGroup.Test_ConfigControlGroup.ProjectGetStub(appConfigItems);
                }

                public override ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return this.MockGetCore;
                    }
                }

                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    //itemToUpdate als appConfigItem speichern, damit es mit "OfActivePortWithAddress" gefunden werden kann.
                    IAppConfigItem storeItem = itemToUpdate as IAppConfigItem;
                    // Items of any other type are ignored, and the method returns null in every
                    // case, so callers never get an update result.
                    if (storeItem != null)
                    {
                        this.appConfigItems.Add(storeItem);
                    }
                    return null;
                }
            }

            /// <summary>
            /// Passes the shared list on to ProjectGetAppConfigItemStub; AppConfigItem is the only
            /// member of the get core this stub overrides.
            /// </summary>
            private class ProjectGetStub : ProjectGetStubTemplateEmpty
            {
                public Cyvofen.Core.Interfaces.IProjectGetAppConfigItem MockAppConfigItem;

                public ProjectGetStub(List<IAppConfigItem> appConfigItems)
                {
                    MockAppConfigItem = new ConfigControlGroup.Test_ConfigControlGroup.ProjectGetAppConfigItemStub(appConfigItems);
                }

                public override Cyvofen.Core.Interfaces.IProjectGetAppConfigItem AppConfigItem
                {
                    get
                    {
                        return this.MockAppConfigItem;
                    }
                }
            }

            private class ProjectGetAppConfigItemStub : Cyvofen.Core.Interfaces.ProjectGetAppConfigItemStubTemplate
            {
                List<IAppConfigItem> _appConfigItems;

                public ProjectGetAppConfigItemStub(List<IAppConfigItem> appConfigItems)
                {
                    _appConfigItems = appConfigItems;
                }

                /// <summary>
                /// Ignores activePort and returns the first stored item with the given address, or
                /// null when the list is null or holds no match. Update only appends, so after two
                /// updates for one address the earlier item is still the one returned.
                /// </summary>
                public override IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    if (_appConfigItems == null)
                    {
                        return null;
                    }
                    foreach (IAppConfigItem i in _appConfigItems)
                    {
                        if (i.Address == address)
                        {
                            return i;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Adds nothing to ActivePortStubTemplate; it only serves as the port handed to the
            /// controls.
            /// </summary>
            private class ActivePortStub : Cyvofen.Core.Interfaces.ActivePortStubTemplate
            {
            }
        }
    }
}
