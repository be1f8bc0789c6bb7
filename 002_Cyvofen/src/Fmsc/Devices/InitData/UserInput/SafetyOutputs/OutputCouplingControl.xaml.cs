using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Message;

#if NUNIT_TEST
using NUnit.Framework;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Projects.Get;
#endif

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
    public partial class OutputCouplingControl : UserControl
    {
        /// <summary>
        /// Stream der eingebetteten Fehlertext-Ressource
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Fehlerbeschreibungsobjekt für das assign-Kommando
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 135);

        #region Events

        /// <summary>
        /// Definition des <see cref="EventHandler_OutputCouplingControl_HasChanges"/>-Delegaten. Der Delegat wird gefeuert, falls sich Inhalte von eingeblendeten OutputCouplingElement-Controls ändern.
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public delegate void EventHandler_OutputCouplingControl_HasChanges(object sender);
        /// <summary>
        /// gibt an, ob sich Inhalte von eingeblendeten OutputCouplingElement-Controls ändern.
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public event EventHandler_OutputCouplingControl_HasChanges Event_HasChanges;

        /// <summary>
        /// Delegat mit Sender-Parameter
        /// </summary>
        private delegate void voidSenderDelegate(object sender);

        /// <summary>
        /// Es wird der Delegat mit und ohne Übergabewert angesprochen/gefeuert.
        /// <list type="bullet">
        /// <listheader>
        /// <description>siehe auch:</description>
        /// </listheader>
        /// <item>
        /// <description>siehe -> <see cref="EventHandler_OutputCouplingControl_HasChanges"/></description>
        /// </item>
        /// <item>
        /// <description>siehe -> <see cref="Event_HasChanges"/></description>
        /// </item>
        /// </list>
        /// </summary>
        /// Übergabewert: -
        /// Rückgabewert: -
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        private void handler_OutputCouplingControl_HasChanges(object sender)
        {
            // falls Eventnachvollzieher vorhanden sind...
            if (Event_HasChanges != null)
                Event_HasChanges(this); // ... Event ans Main feuern
        }

        /// <summary>
        /// Status, ob ein übergebener Methoden-Zeiger zur Behandlung des <see cref="Event_HasChanges"/>-Events bereits durch den Delegaten verwendet wird.
        /// </summary>
        /// <param name="prospectiveHandler">zur Prüfung übergebener Methoden-Zeiger</param>
        /// <returns>
        /// true   -> übergebener Methoden-Zeiger bereits vorhanden<br />
        /// false -> übergebener Methoden-Zeiger bisher noch nicht vorhanden
        /// </returns>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            return ((Event_HasChanges != null) && (prospectiveHandler != null) &&
                Event_HasChanges.GetInvocationList().AsParallel().Any(
                    delegate(Delegate existingHandler)
                    {
                        return existingHandler.Method.Equals(prospectiveHandler.Method);
                    }
                    ));
        }

        #endregion

        #region Variables

        private iPassiveDevice _MyPassiveDevice = null;
        private iProject _Project = null;
        private string _Id = null;
        private ObservableCollection<OutputCouplingElement> _Elements = null;

        #endregion

        #region Structs

        /// <summary>
        /// Zeichenketten der erweiterten Identifikations-IDs des Komponentenkontrolllfensters
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public struct Id_Extensions
        {
            public static readonly string OutputCouplingElement = "+OutputCouplingElement";

        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialisiert die Klasse <see cref="OutputCouplingControl"/>.<para />
        /// Anhand des übergebenen <paramref name="id"/> und des übergebenen Geräteparameters <paramref name="passiveDevice"/> werden die zu <see cref="OutputCouplingControl"/> gehörigen Werte der Klasse <see cref="Elements"/> zugewiesen.
        /// <list type="bullet">
        /// <listheader>
        /// <description>siehe auch:</description>
        /// </listheader>
        /// <item>
        /// <description>siehe -> <see cref="Elements"/></description>
        /// </item>
        /// <item>
        /// <description>siehe -> <see cref="Id"/></description>
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="id">Id des Elementes</param>
        /// <param name="passiveDevice">Passives Gerät des Datenmodells</param>
        /// <returns>-</returns>
        /// <exception cref="FE_NullPointerException">siehe -> <see cref="OutputCouplingControl.OutputCouplingControl(string, iPassiveDevice)"/></exception>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public OutputCouplingControl(string id, iPassiveDevice passiveDevice)
        {
            if ((id == null) || (id == string.Empty))
                throw new FE_NullPointerException(new Error(_EC, 1, 1));

            this._Id = id;
            if (passiveDevice == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));

            this._MyPassiveDevice = passiveDevice;
            if (passiveDevice.Project != null)
                _Project = (passiveDevice.Project as iProject);

            var tmp0 = _Project.Get.DeviceInitDataOutputCouplingElement.ByBinding(
                passiveDevice.TableName,
                passiveDevice.Index);

            if (tmp0 != null)
            {
                _Elements = new ObservableCollection<OutputCouplingElement>();
                foreach (var item in tmp0)
                {
                    _Elements.Insert(item.ViewPosition, new OutputCouplingElement(item));
                    item.Event_HasChanges += new EventHandler_OutputCouplingElement_HasChanges(
                        handler_OutputCouplingControl_HasChanges);
                    item.Event_DeleteElement += new EventHandler_OutputCouplingElement_DeleteButtonClicked(
                        handler_DeleteElement);
                } // Ende von: foreach (var item in tmp0)
            } // Ende von: if (tmp0 != null)

            InitializeComponent();

        } // Ende von: public OutputCouplingControl(string id, iPassiveDevice passiveDevice)

        #endregion

        #region Properties

        /// <summary>
        /// Eindeutiger Name
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public string Id
        {
            get
            {
                return _Id;
            } // Ende von: get
        } // Ende von: public string Id

        /// <summary>
        /// Liste der untergeordneten OutputCouplingControl-Elemente
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        public ObservableCollection<OutputCouplingElement> Elements
        {
            get
            {
                return _Elements;
            } // Ende von: get
        } // Ende von: public ObservableCollection<OutputCouplingElement> Elements

        #endregion

        #region Methoden

        /// <summary>
        /// Methode zur Erstellung einer neuen OutputCouplingControl-Ausgangskopplung.<br />
        /// Die benötigten Informationen werden internen Klasseneigenschaften, welche im Konstruktor initialisiert wurden, entnommen.
        /// <list type="bullet">
        /// <listheader>
        /// <description>siehe auch:</description>
        /// </listheader>
        /// <item>
        /// <description>siehe -> <see cref="OutputCouplingControl.OutputCouplingControl(string, iPassiveDevice)"/></description>
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="sender">-</param>
        /// <param name="e">-</param>
        /// <returns>-</returns>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>

        private void handler_NewElement(object sender, RoutedEventArgs e)
        {
            IOutputCouplingElement newElement;

            // Wurden bereits Elemente angelegt?
            if (_Elements == null)
                _Elements = new ObservableCollection<OutputCouplingElement>();

            // Grundgerüst des neuen Elementes an Datenmodell anbinden, ...
            newElement = new OutputCoupling_VM(
                _Id + OutputCouplingControl.Id_Extensions.OutputCouplingElement,
                _MyPassiveDevice
                );
            // Position in View setzen
            newElement.ViewPosition = _Elements.Count;

            // View des Element erzeugen am Ende "anhängen"...
            _Elements.Add(new OutputCouplingElement(newElement));

            // HasChanges-Event verbinden
            newElement.Event_HasChanges += new EventHandler_OutputCouplingElement_HasChanges(
                handler_OutputCouplingControl_HasChanges);
            // DeleteElement-Event verbinden
            newElement.Event_DeleteElement += new EventHandler_OutputCouplingElement_DeleteButtonClicked(
                handler_DeleteElement);

            handler_OutputCouplingControl_HasChanges(this);

        } // Ende von: private void handler_NewElement(object sender, RoutedEventArgs e)

        /// <summary>
        /// Methode zum Entfernen des von der Aufrufenden Instanz übergebenen Objektes.<para />
        /// Dabei wird die Gesamtzahl der verbliebenen <see cref="Elements"/> sowie deren <see cref="IOutputCouplingElement.ViewPosition"/> wieder korrigiert.
        /// <list type="number">
        /// <listheader>
        /// <description>Aktion bei Übergabe von:</description>
        /// </listheader>
        /// <item>
        /// <description>Übergabe eines IOutputCouplingElement-Objektes: Löscht das OutputCouplingElement</description>
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="sender">Object</param>
        /// <returns>-</returns>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        private void handler_DeleteElement(object sender)
        {
            if (sender is IOutputCouplingElement)
            {
                var elementToDelete = (IOutputCouplingElement)sender;
                // finde das Element in "Elements", dessen ViewModel dem zu löschenden Element entspricht
                OutputCouplingElement tmp0 = Elements.First(
                    ui => ui.ViewModel == elementToDelete);
                this._Elements.Remove(tmp0);

                foreach (OutputCouplingElement element in Elements)
                {
                    if (element.ViewModel.ViewPosition > (elementToDelete.ViewPosition)
                        && element.ViewModel.ViewPosition > 0)
                        element.ViewModel.ViewPosition -= 1;
                } // Ende von: foreach (OutputCouplingElement element in Elements)

                elementToDelete.ToDelete = true;
                _Project.Update(elementToDelete);

                handler_OutputCouplingControl_HasChanges(this);
            } // Ende von: if (sender is IOutputCouplingElement)

        } // Ende von: private void handler_DeleteElement(object sender)

        #endregion

        #region Unit-Testklasse

#if NUNIT_TEST
        /// <summary>
        /// Unit-Testklasse
        /// </summary>
        /// <version>0.0.0.1</version>
        /// <since>0.0.0.1</since>
        [RequiresSTAAttribute]
        [TestFixture]
        private class TestClassOutputCouplingControl
        {
            #region StubClassen

            public class PassiveDeviceStub : iPassiveDevice
            {
                public PassiveDeviceStub(string id)
                {
                    Ports = new System.Collections.Generic.List<iPassivePort>();
                    Id = id;
                    Project = new ProjectStubTemplate();
                    TableName = Cyvofen.Fmsc.Projects.Data.Passive.PassiveDevice.Table_Name;
                    Ports.Add(new PassivePortStub(id + "-AI1") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-AEncoderCounter") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI1") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI2") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI3") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI4") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI5") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BI6") { Owner = this });
                    Ports.Add(new PassivePortStub(id + "-BEncoderCounter") { Owner = this });
                }
                  
                public int DeviceNr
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

                public System.Collections.Generic.List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get;
                    set;
                }

                public event Action<object> EventStatusChanged;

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
                    get;
                    set;
                }

                public bool AutoUpdate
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

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get;
                    set;
                }

                public int Index
                {
                    get;
                    set;
                }

                public bool ToDelete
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

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public virtual IBaseIdObject GetBase()
                {
                    return null;
                }


                public System.Collections.Generic.List<iPassivePort> Ports { get; set; }

                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }
            }

            public class BasePortStub : iBasePort
            {
                public BasePortStub(string basePortId)
                {
                    Id = basePortId;
                }

                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iBaseConnector[] Connectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridRect Bounds
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridSize Size
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get;
                    set;
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Visible
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            public class PassivePortStub : iPassivePort
            {
                public iBasePort _basePort;

                public PassivePortStub(string id)
                {
                    Id = id;
                    _basePort = new BasePortStub(id);
                }

                public Cyvofen.Core.Interfaces.iId_Item Owner
                {
                    get;
                    set;
                }

                public System.Collections.Generic.List<iPassiveText> Texts
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iPassiveText FindText(string id)
                {
                    throw new System.NotImplementedException();
                }

                public System.Collections.Generic.List<iActivePort> ActivePorts
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool Enable
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public string NameExtension
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public string Unit
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public double Factor
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public string BaseObjectId
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public string Id
                {
                    get;
                    set;
                }

                public event Action<object> EventStatusChanged;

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
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool AutoUpdate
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

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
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

                public int Index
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

                public bool ToDelete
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

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public virtual IBaseIdObject GetBase()
                {
                    return _basePort;
                }

                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                public int BindIndex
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

                public string BindTableName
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

                public bool ChangeOnlyOwnStatus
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
            }

            #endregion

            #region Variablen

            /// <summary>
            /// gibt an, ob die Behandlung für das Event des <see cref="OutputCouplingControl"/>-Objektes <see cref="OutputCouplingControl.Event_HasChanges"/> ausgelöst wurde
            /// </summary>
            private bool eventHasChangesTest;

            #endregion

            #region Testmethoden

            /// <summary>
            /// Test-Methode: Konstruktor <see cref="OutputCouplingControl(string, iPassiveDevice)"/>
            /// </summary>
            /// <version>0.0.0.1</version>
            /// <since>0.0.0.1</since>
            [Test]
            public void Test_OutputCouplingControl()
            {
                PassiveDeviceStub pd = new PassiveDeviceStub("Cyvofen_Id_cut");
                var testUOutputs = (pd.Project as iProject).Get.DeviceInitDataOutputCouplingElement;
                var testDB = ((ProjectGetDeviceInitDataOutputCouplingElementStubTemplate)testUOutputs)._OutputCouplingElementsList;
                testDB.Clear();

                OutputCouplingControl cut = null;
                try
                {
                    cut = new OutputCouplingControl(null, pd);
                    Assert.Fail("FE_ErrorException erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 135, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1, "Falsche Fehler Id");
                }

                try
                {
                    cut = new OutputCouplingControl("Test", null);
                    Assert.Fail("FE_ErrorException erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 135, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2, "Falsche Fehler Id");
                }

                cut = new OutputCouplingControl("Cyvofen_Id_cut" + DeviceType0_Config.Id_Extensions.OutputCouplingControl, pd);
                Assert.AreEqual("Cyvofen_Id_cut" + DeviceType0_Config.Id_Extensions.OutputCouplingControl, cut.Id, "Übergebene Id wurde nicht übernommen");

                Assert.AreEqual(0, cut.Elements.Count, "Da keine OutputCoupling-Elemente im Dataset vorhanden sind muss die Liste leer sein");

                pd.Index = 12;
                OutputCouplingElementStubTemplate oclistTest_element1 = new OutputCouplingElementStubTemplate();
                oclistTest_element1.BindTableName = pd.TableName;
                oclistTest_element1.BindIndex = pd.Index;
                oclistTest_element1.Index = 1;
                oclistTest_element1.ViewPosition = 2;
                OutputCouplingElementStubTemplate oclistTest_element2 = new OutputCouplingElementStubTemplate();
                oclistTest_element2.BindTableName = pd.TableName;
                oclistTest_element2.BindIndex = pd.Index;
                oclistTest_element2.Index = 2;
                oclistTest_element1.ViewPosition = 1;
                OutputCouplingElementStubTemplate oclistTest_element3 = new OutputCouplingElementStubTemplate();
                oclistTest_element3.BindTableName = pd.TableName;
                oclistTest_element3.BindIndex = pd.Index;
                oclistTest_element3.Index = 3;
                oclistTest_element1.ViewPosition = 0;

                testDB.Add(oclistTest_element1);
                testDB.Add(oclistTest_element2);
                testDB.Add(oclistTest_element3);

                cut = new OutputCouplingControl("Cyvofen_Id_cut" + DeviceType0_Config.Id_Extensions.OutputCouplingControl, pd);
                Assert.AreEqual(3, cut.Elements.Count, "Die im DataSet vorhandenen OutputCoupling Elemente wurden nicht geladen und der Liste hinzugefügt");

                Assert.IsNotNull(cut.Elements.FirstOrDefault(ele => ele.ViewModel == oclistTest_element1),
                    "OutputCouplingElementStubTemplate nicht gefunden");
                Assert.IsNotNull(cut.Elements.FirstOrDefault(ele => ele.ViewModel == oclistTest_element2),
                    "OutputCouplingElementStubTemplate nicht gefunden");
                Assert.IsNotNull(cut.Elements.FirstOrDefault(ele => ele.ViewModel == oclistTest_element3),
                    "OutputCouplingElementStubTemplate nicht gefunden");

                Assert.AreEqual(cut.Elements.Count, 3, "geladene Elemente wurden nicht der View hinzugefügt");
                Assert.AreEqual(cut.Elements[0].ViewModel, oclistTest_element3, "Element an der Falschen stelle in der GUI");
                Assert.AreEqual(cut.Elements[1].ViewModel, oclistTest_element2, "Element an der Falschen stelle in der GUI");
                Assert.AreEqual(cut.Elements[2].ViewModel, oclistTest_element1, "Element an der Falschen stelle in der GUI");

                Assert.IsTrue(oclistTest_element1.IsEventHasChangesHandlerRegistered(
                    new voidSenderDelegate(cut.handler_OutputCouplingControl_HasChanges)));
                Assert.IsTrue(oclistTest_element2.IsEventHasChangesHandlerRegistered(
                    new voidSenderDelegate(cut.handler_OutputCouplingControl_HasChanges)));
                Assert.IsTrue(oclistTest_element3.IsEventHasChangesHandlerRegistered(
                    new voidSenderDelegate(cut.handler_OutputCouplingControl_HasChanges)));
                Assert.IsTrue(oclistTest_element1.IsEventDeleteElementHandlerRegistered(
                    new voidSenderDelegate(cut.handler_DeleteElement)));
                Assert.IsTrue(oclistTest_element2.IsEventDeleteElementHandlerRegistered(
                    new voidSenderDelegate(cut.handler_DeleteElement)));
                Assert.IsTrue(oclistTest_element3.IsEventDeleteElementHandlerRegistered(
                    new voidSenderDelegate(cut.handler_DeleteElement)));
            }
            
            /// <summary>
            /// Test-Methode: Property <see cref="OutputCouplingControl.Elements"/>
            /// </summary>
            /// <version>0.0.0.1</version>
            /// <since>0.0.0.1</since>
            [Test]
            public void Test_Elements()
            {
                OutputCouplingControl cut = new OutputCouplingControl(
                    "Cyvofen_Id_cut" + DeviceType0_Config.Id_Extensions.OutputCouplingControl,
                    new PassiveDeviceStub("Cyvofen_Id_cut")
                    );

                Assert.AreNotEqual(null, cut.Elements, "Liste darf nicht null sein");
            }
            
            /// <summary>
            /// Test-Methode: <see cref="OutputCouplingControl.InitializeComponent()"/>
            /// Test-Methode: <see cref="OutputCouplingControl.OutputCouplingControl(string, iPassiveDevice)"/>
            /// Test-Methode: <see cref="OutputCouplingControl.handler_NewElement" />
            /// </summary>
            /// <version>0.0.0.1</version>
            /// <since>0.0.0.1</since>
            [Test]
            public void Test_Handler_NewElement()
            {
                string id = "Cyvofen_Id_cut";
                OutputCouplingControl cut = null;

                #region No ports existing
                cut = new OutputCouplingControl(
                    id + DeviceType0_Config.Id_Extensions.OutputCouplingControl,
                    new PassiveDeviceStub(id)
                    );
                int countref = cut.Elements.Count;
                cut.Event_HasChanges += new OutputCouplingControl.EventHandler_OutputCouplingControl_HasChanges(cut_Event_HasChanges);
                this.eventHasChangesTest = false;
                Messages.Global = new MessagesStub("mes1");
                cut.handler_NewElement(null, null);
                Assert.AreEqual(countref + 1, cut.Elements.Count, "Kein neues Element hinzugefügt");
                Assert.AreEqual(
                    id + DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement,
                    cut.Elements[cut.Elements.Count - 1].ViewModel.Id,
                    "Neues OutputCouplingElement hat eine falsche ID");

                Assert.IsTrue(cut.Elements[cut.Elements.Count - 1].ViewModel.IsEventHasChangesHandlerRegistered(
                    new voidSenderDelegate(cut.handler_OutputCouplingControl_HasChanges)));
                Assert.IsTrue(cut.Elements[cut.Elements.Count - 1].ViewModel.IsEventDeleteElementHandlerRegistered(
                    new voidSenderDelegate(cut.handler_DeleteElement)));

                Assert.IsTrue(this.eventHasChangesTest, "Event nicht ausgelöst");
                #endregion
                
                #region Test mehrere zum Test hinzufügen
                cut.handler_NewElement(null, null);
                Assert.AreEqual(countref + 2, cut.Elements.Count, "Kein neues Element hinzugefügt");

                cut.handler_NewElement(null, null);
                for (int i = 0; i < cut.Elements.Count; i++)
                {
                    Assert.AreEqual(i,
                        cut.Elements[i].ViewModel.ViewPosition,
                        "ViewPosition entspricht nicht der Position in der Liste");
                }
                Assert.AreEqual(
                    cut.Elements.Count,
                    countref + 3,
                    "neue Elemente wurden nicht der View hinzugefügt");

                
                #endregion
            }

            /// <summary>
            /// Event-HasChanges Test Handler für <see cref="eventHasChangesTest"/>
            /// </summary>
            /// <param name="sender">-</param>
            /// <version>0.0.0.1</version>
            /// <since>0.0.0.1</since>
            private void cut_Event_HasChanges(object sender)
            {
                this.eventHasChangesTest = true;
            }

            /// <summary>
            /// Test-Methode: <see cref="OutputCouplingControl.handler_DeleteElement"/>
            /// </summary>
            /// <version>0.0.0.1</version>
            /// <since>0.0.0.1</since>
            [Test]
            public void Test_Handler_DeleteElement()
            {
                Messages.Global = new MessagesStub("mes1");

                OutputCouplingControl cut = new OutputCouplingControl(
                    "Cyvofen_Id_cut" + DeviceType0_Config.Id_Extensions.OutputCouplingControl,
                    new PassiveDeviceStub("Cyvofen_Id_cut")
                    );
                cut.Event_HasChanges += new OutputCouplingControl.EventHandler_OutputCouplingControl_HasChanges(cut_Event_HasChanges);

                cut.handler_NewElement(null, null);
                cut.handler_NewElement(null, null);
                cut.handler_NewElement(null, null);
                for (int i = 0; i < cut.Elements.Count; i++)
                {
                    Assert.AreEqual(i,
                        cut.Elements[i].ViewModel.ViewPosition,
                        "ViewPosition entspricht nicht der Position in der Liste");
                }

                IOutputCouplingElement itemRm = cut.Elements[1].ViewModel;

                this.eventHasChangesTest = false;
                cut.handler_DeleteElement(itemRm);
                Assert.IsTrue(this.eventHasChangesTest, "Event nicht ausgelöst");
                Assert.AreEqual(2, cut.Elements.Count, "Element wurde nicht gelöscht");
                Assert.IsNull(cut.Elements.FirstOrDefault(ele => ele.ViewModel == itemRm),
                    "Element immernoch in der Liste, eventuell falsches entfernt");
                for (int i = 0; i < cut.Elements.Count; i++)
                {
                    Assert.AreEqual(i,
                        cut.Elements[i].ViewModel.ViewPosition,
                        "ViewPosition wurde durch Handler_DeleteElement nicht angepasst");
                }
            }

            #endregion
        } // Ende von: TestClassOutputCouplingControl

#endif

        #endregion

    } // Ende von: public partial class OutputCouplingControl : UserControl

} // Ende von: namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
