/*
 * Keeps one port of a passive item (app module, device, combination, flag, combination input or
 * output) as a record of the PassivePorts table. Each column is a DataItemElement held in the
 * inherited _pItemsList and also in a typed field that the properties read and write. A port is
 * built either from a base port description, with defaults for name, extension, unit and factor,
 * or from the elements of a stored row, which are sorted into the fields and checked for
 * completeness. Active ports and texts are found through the bound project by binding (table name
 * and index). The update hooks cascade deletion, clear AppConfigCompleted on active ports linked
 * over a shared net when unit or factor changes (one hop into a combination project included), and
 * pull status from bound active ports. A nested NUnit fixture with local stubs tests both
 * constructors, the properties and that net walk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Xml.Linq;
using Cyvofen.Core.Errorhandling;
using System.Reflection;
using System.Collections.ObjectModel;
using NUnit.Framework;
using Cyvofen.Core;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Active.AppConfigs;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    /// <summary>
    /// Implementierung der PassivPort-Schnittstelle
    /// </summary>
    public class PassivePort : BindItem, iPassivePort
    {

        #region Static Member

        /// <summary>
        /// One manifest resource stream, opened when the type is first used and shared by every
        /// instance: each new port hands this same Stream to its own ErrorConfig.
        /// GetManifestResourceStream returns null when no resource of that name is embedded in the
        /// executing assembly.
        /// </summary>
        private static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region Table_Name

        /// <summary>
        /// Tabellen-Name für den Datenbankzugriff
        /// </summary>
        public static readonly string Table_Name = "PassivePorts";

        #endregion

        #region ColumnName defintions

        /// <summary>
        /// Datenbank-Spaltenname für die Id
        /// </summary>
        public static readonly string ColumnName_Id = "ID";

        /// <summary>
        /// Datenbank-Spaltenname für den Aktiv-Status
        /// </summary>
        public static readonly string ColumnName_Enable = "ENABLE";

        /// <summary>
        /// Datenbank-Spaltenname für den Multible-Aktiv-Status
        /// </summary>
        public static readonly string ColumnName_MultipleActiveAllowed = "MultipleActive";

        /// <summary>
        /// Datenbank-Spaltenname für den Port-Namen
        /// </summary>
        public static readonly string ColumnName_Name = "Name";

        /// <summary>
        /// Datenbank-Spaltenname für die Namens-Erweiterung
        /// </summary>
        public static readonly string ColumnName_NameExtension = "NAME_EXTENSION";

        /// <summary>
        /// Datenbank-Spaltenname für die physikalische Einheit
        /// </summary>
        public static readonly string ColumnName_Unit = "UNIT";

        /// <summary>
        /// Datenbank-Spaltenname für den Umrechnungsfaktor
        /// </summary>
        public static readonly string ColumnName_Factor = "FACTOR";

        #endregion

        #endregion

        #region Instance Member

        #region ErrorConfig

        /// <summary>
        /// Source for every exception thrown here, with class id 99. Judging by the fixture's
        /// assertions, new Error(_EC, a, b) carries a as the error id and b as the method id. The
        /// first constructor uses method 1 (error 1 for a null owner, error 2 for a null base
        /// port), the record constructor uses method 2 error 1, and FindText uses method 3 error 1.
        /// The tests compare these ids, so renumbering breaks them.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 99u);

        #endregion

        #region _ItemXX

        #region Enable

        /// <summary>
        /// Column ENABLE. Like every _ItemXX field it is the same object that sits in _pItemsList,
        /// so writing Value through the property changes the record the base class keeps; the tests
        /// rely on that two-way link. Being a verification-value element lets the Enable setter
        /// write VerificationValue along with Value.
        /// </summary>
        private DataItemElementVerificationValue _ItemEnable;

        #endregion

        #region MultipleActiveAllowed

        /// <summary>
        /// Column MultipleActive. It is only read, through IsMultipleActiveAllowed, which unboxes
        /// it as bool, so a stored non-bool value fails with InvalidCastException on read.
        /// </summary>
        private DataItemElement _ItemMultipleAllowed;

        #endregion

        #region Name

        /// <summary>
        /// Column Name, an empty string for a port built from a base port; the Name property casts
        /// its Value to string.
        /// </summary>
        private DataItemElement _ItemName;

        #endregion

        #region Id

        /// <summary>
        /// Column ID. The record constructor rebuilds it as a verification-value element; if the
        /// row has no ID column it stays null, because the completeness check after the scan does
        /// not include it.
        /// </summary>
        private DataItemElementVerificationValue _ItemId;

        #endregion

        #region NameExtension

        /// <summary>
        /// Column NAME_EXTENSION, empty for a new port and required by the record constructor.
        /// </summary>
        private DataItemElement _ItemNameExtension;

        #endregion

        #region Unit

        /// <summary>
        /// Column UNIT, the only column whose type the record constructor checks: a non-string
        /// value there throws error 1 of method 2 during the scan.
        /// </summary>
        private DataItemElement _ItemUnit;

        #endregion

        #region Factor

        /// <summary>
        /// Column FACTOR, 1.0 for a new port. The Factor getter unboxes with (double), so the
        /// stored value must be a boxed double; a boxed int 1 would throw InvalidCastException even
        /// though 1 converts to 1.0.
        /// </summary>
        private DataItemElementVerificationValue _ItemFactor;

        #endregion

        #endregion

        #region Owner
        /// <summary>
        /// Owning passive item. The first constructor sets it directly; for a record-built port it
        /// starts null and the Owner getter resolves it from BindTableName and BindIndex.
        /// </summary>
        private iPassiveBaseContent _Owner;

        #endregion

        #region ActivePorts

        /// <summary>
        /// Receives the list from the latest ActivePorts query; the getter overwrites it on every
        /// access instead of reusing it.
        /// </summary>
        private List<iActivePort> _ActivePorts;

        #endregion

        #region Texts

        /// <summary>
        /// Texts of this port: filled by the first constructor when the base port supplies a text
        /// array, otherwise null until the Texts getter loads them once from the project.
        /// </summary>
        private List<iPassiveText> _Texts;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor für einen (fast) neu generierten PassivePort; gebunden an den übergebenen PassiveAppModule-Objekt
        /// </summary>
        /// <param name="myOwner">Übergeordneter PassiveAppModule-Objekt, an welchem der PassivePort gebunden wird</param>
        /// <param name="myBasePort">Port-Objekt, aus dem der Inhalt des PassivePort ermittelt wird</param>
        public PassivePort(iPassiveBaseContent myOwner, iBasePort myBasePort)
            : base(typeof(DataItemElementVerificationValue))
        {
            if (myOwner == null)
            {
                throw new FE_ErrorException(new Error(_EC, 1u, 1u, new List<string>() { myBasePort.Id }));
            }
            if (myBasePort == null)
            {
                throw new FE_ErrorException(new Error(_EC, 2u, 1u, new List<string>() { myOwner.Id }));
            }

            // State is written only after both argument checks pass; storing the owner here means
            // Owner never has to look it up for this port.
            _Owner = myOwner;

            // TableName and Index form the binding that ActivePorts and Texts use to find this
            // port's children in the project.
            TableName = PassivePort.Table_Name;

            // Enable and Id are taken from the base port; each element is appended to _pItemsList
            // right after it is created, so the record holds the seven port columns next to the
            // elements the base class keeps.
            _ItemEnable = new DataItemElementVerificationValue(PassivePort.ColumnName_Enable, myBasePort.Enable);
            _pItemsList.Add(_ItemEnable);

            _ItemId = new DataItemElementVerificationValue(PassivePort.ColumnName_Id, myBasePort.Id);
            _pItemsList.Add(_ItemId);

            // Whether several active ports may bind at once comes from the base port; it is a
            // plain element because nothing here writes it after construction.
            _ItemMultipleAllowed = new DataItemElement(PassivePort.ColumnName_MultipleActiveAllowed, myBasePort.Multiple_Active);
            _pItemsList.Add(_ItemMultipleAllowed);

            // Name, extension and unit start as empty strings and factor as 1.0; the Name test
            // asserts the empty string and the Factor test asserts 1.0 for every newly built port.
            _ItemName = new DataItemElement(PassivePort.ColumnName_Name, string.Empty);
            _pItemsList.Add(_ItemName);

            _ItemNameExtension = new DataItemElement(PassivePort.ColumnName_NameExtension, string.Empty);
            _pItemsList.Add(_ItemNameExtension);

            _ItemUnit = new DataItemElement(PassivePort.ColumnName_Unit, string.Empty);
            _pItemsList.Add(_ItemUnit);

            _ItemFactor = new DataItemElementVerificationValue(PassivePort.ColumnName_Factor, 1.0);
            _pItemsList.Add(_ItemFactor);

            // With no text array on the base port, _Texts stays null and the Texts getter later
            // asks the project; with an empty array it becomes an empty list and the project is
            // never asked.
            if (myBasePort.Texts != null)
            {
                _Texts = new List<iPassiveText>();

                foreach (var item in myBasePort.Texts)
                {
                    // Only texts whose IsActive is false become PassiveText children of this port;
                    // e.g. a base port with id1 inactive and id2 active yields one text. The array
                    // is read once, so texts added to the base port afterwards are not seen by
                    // this port.
                    if (!item.IsActive)
                    {
                        _Texts.Add(new PassiveText(this, item));
                    }
                }
            }
        }

        /// <summary>
        /// Konstruktor für das Einlesen der Daten aus der DB-Tabelle
        /// </summary>
        /// <param name="initElements">DataItemElement-Array enthält alle Informationen über diesen Datensatz</param>
        public PassivePort(DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject, typeof(DataItemElementVerificationValue))
        {
            // DataItemsElements aussortieren, ermitteln und abspeichern
            DataItemElement iEnable = null;
            // Enable, Factor and Id are kept in locals because those three are replaced by
            // verification-value elements after the scan; the other four are plain elements stored
            // straight into their fields.
            DataItemElement iFactor = null;
            DataItemElement iId = null;

            // _pItemsList already holds the row's elements after the base constructor; the scan
            // matches them by exact column name, so elements with other names (index, bind
            // columns, status) are left untouched.
            foreach (DataItemElement item in _pItemsList)
            {
                if (item.Name == PassivePort.ColumnName_Enable)
                {
                    iEnable = item;
                }
                else if (item.Name == PassivePort.ColumnName_MultipleActiveAllowed)
                {
                    _ItemMultipleAllowed = item;
                }
                else if (item.Name == PassivePort.ColumnName_Name)
                {
                    _ItemName = item;
                }
                else if (item.Name == PassivePort.ColumnName_Id)
                {
                    iId = item;
                }
                else if (item.Name == PassivePort.ColumnName_NameExtension)
                {
                    _ItemNameExtension = item;
                }
                else if (item.Name == PassivePort.ColumnName_Unit)
                {
                    _ItemUnit = item;
                    // Unit is type-checked as soon as it is found, so a row whose UNIT is not a
                    // string throws here before the remaining columns are seen; a null value also
                    // fails the is-check.
                    if (!(_ItemUnit.Value is string))
                    {
                        throw new FE_ErrorException(new Error(_EC, 1u, 2u));
                    }
                }
                else if (item.Name == PassivePort.ColumnName_Factor)
                {
                    iFactor = item;
                }

                // wenn alle Elemente gefunden wurden, kann die Schleife abgebrochen werden
                if (iEnable != null && _ItemNameExtension != null && _ItemMultipleAllowed != null && _ItemName != null && _ItemUnit != null && iFactor != null && iId != null)
                {
                    // Stops early once all seven port columns are assigned; until then a repeated
                    // column name overwrites the earlier match.
                    break;
                }
            }

            // Replacing means removing the plain element and appending a new verification-value
            // element with the same name and value, so Id, Enable and Factor end up at the end of
            // _pItemsList in that order.
            if (iId != null)
            {
                _pItemsList.Remove(iId);
                _ItemId = new DataItemElementVerificationValue(PassivePort.ColumnName_Id, iId.Value);
                _pItemsList.Add(_ItemId);
            }

            // gefundenes Element in neue Liste werfen
            if (iEnable != null)
            {
                _ItemEnable = new DataItemElementVerificationValue(iEnable.Name, iEnable.Value);
                _pItemsList.Remove(iEnable);
                _pItemsList.Add(_ItemEnable);
            }
            if (iFactor != null)
            {
                _ItemFactor = new DataItemElementVerificationValue(iFactor.Name, iFactor.Value);
                _pItemsList.Remove(iFactor);
                _pItemsList.Add(_ItemFactor);
            }

            // Completeness check over the six required columns, Id excluded: any one missing
            // throws error 1 of method 2, which the Unit and Factor tests trigger by leaving those
            // columns out.
            if (_ItemEnable == null || _ItemMultipleAllowed == null || _ItemName == null || _ItemUnit == null || _ItemFactor == null || _ItemNameExtension == null)
            {
                throw new FE_ErrorException(new Error(_EC, 1u, 2u));
            }

            // TableName is set last, only for a record that passed every check.
            TableName = PassivePort.Table_Name;
        }

        /// <summary>
        /// Unit- und Datenbank-Tests
        /// </summary>
        [TestFixture()]
        class PassivePort_Test
        {
            /// <summary>
            /// Stub owner for the first constructor; the tests only need a non-null
            /// iPassiveBaseContent.
            /// </summary>
            private class PassiveBaseContentStub : PassiveBaseContentStubTemplate
            {
                public PassiveBaseContentStub()
                {

                }
            }

            private class BaseObjectStub : BaseObjectStubTemplate
            {
                public BaseObjectStub()
                {

                }
            }

            /// <summary>
            /// Base port stub with a settable Multiple_Active and a text list the tests fill
            /// directly; the parameterless form gives an empty Id.
            /// </summary>
            private class BasePortStub : BasePortStubTemplate
            {
                private string _ID;

                private bool _MultipleActive;

                public List<iBaseText> _TestTextList;

                public BasePortStub()
                {
                    _ID = string.Empty;
                    _TestTextList = new List<iBaseText>();
                }

                public BasePortStub(string id)
                {
                    _ID = id;
                    _TestTextList = new List<iBaseText>();
                }

                public override string Id
                {
                    get
                    {
                        return _ID;
                    }
                }

                public override bool Multiple_Active
                {
                    get
                    {
                        return _MultipleActive;
                    }
                    set
                    {
                        _MultipleActive = value;
                    }
                }

                /// <summary>
                /// Returns a new array on each read; a port built earlier keeps the texts it copied
                /// at construction, which is why the FindText test builds a second port.
                /// </summary>
                public override iBaseText[] Texts
                {
                    get
                    {
                        return _TestTextList.ToArray();
                    }
                }
            }

            /// <summary>
            /// Text stub with a fixed id; the FindText test sets IsActive to false so the
            /// constructor keeps it.
            /// </summary>
            private class BaseTextStub : BaseTextStubTemplate
            {
                private string _Id;

                public BaseTextStub(string id)
                {
                    _Id = id;
                }

                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }
            }

            /// <summary>
            /// Project stub for the record constructor; tests that need lookups attach a get stub
            /// through _Get.
            /// </summary>
            private class ProjectStub : ProjectStubTemplate
            {
                public ProjectStub()
                {

                }
            }

            #region Test-Daten-Aufbau-Methoden

            /// <summary>
            /// Builds a full row of eleven elements: index, bind index, bind table and status, plus
            /// the seven port columns. A non-null toReplace swaps out the element with the same
            /// name and appends the replacement, e.g. Factor 0.32 in place of 0.5; when no element
            /// has that name, Find yields null, Remove changes nothing and the row gains a twelfth
            /// element.
            /// </summary>
            private DataItemElement[] generatePassivePortItems(DataItemElement toReplace)
            {
                List<DataItemElement> generate = new List<DataItemElement>()
            {
                new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                new DataItemElement(PassivePort.ColumnName_Id, "Cyvofen_Id_Port_Test"),
                new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                new DataItemElement(BindItem.ColumnName_BindTableName, "TestTable"),
                new DataItemElement(PassivePort.ColumnName_Name, "NameDefinedByUser"),
                new DataItemElement(PassivePort.ColumnName_NameExtension, "NameExtension"),
                new DataItemElement(PassivePort.ColumnName_MultipleActiveAllowed, true),
                new DataItemElement(StatusItem.ColumnName_Status, string.Empty),
                new DataItemElement(PassivePort.ColumnName_Enable, true),
                new DataItemElement(PassivePort.ColumnName_Unit, "Cyvofen_Id_Port_UnitTest"),
                new DataItemElement(PassivePort.ColumnName_Factor, 0.5)
            };

                if (toReplace != null)
                {
                    var dataItemToRemove = generate.Find(item => item.Name == toReplace.Name);

                    generate.Remove(dataItemToRemove);

                    generate.Add(toReplace);
                }

                return generate.ToArray<DataItemElement>();
            }

            /// <summary>
            /// Same eleven-element row minus the element with the given name, used to show that a
            /// missing column throws; an unknown name removes nothing.
            /// </summary>
            private DataItemElement[] generatePassivePortItemsWithout(string name)
            {
                List<DataItemElement> generate = new List<DataItemElement>()
            {
                new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                new DataItemElement(PassivePort.ColumnName_Id, "Cyvofen_Id_Port_Test"),
                new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                new DataItemElement(BindItem.ColumnName_BindTableName, "TestTable"),
                new DataItemElement(PassivePort.ColumnName_Name, "NameDefinedByUser"),
                new DataItemElement(PassivePort.ColumnName_NameExtension, "NameExtension"),
                new DataItemElement(PassivePort.ColumnName_MultipleActiveAllowed, true),
                new DataItemElement(StatusItem.ColumnName_Status, string.Empty),
                new DataItemElement(PassivePort.ColumnName_Enable, true),
                new DataItemElement(PassivePort.ColumnName_Unit, "Cyvofen_Id_Port_UnitTest"),
                new DataItemElement(PassivePort.ColumnName_Factor, 0.5)
            };


                var dataItemToRemove = generate.Find(item => item.Name == name);

                generate.Remove(dataItemToRemove);

                return generate.ToArray<DataItemElement>();
            }
            #endregion

            #region TestConstructor_PassivePort

            /// <summary>
            /// Checks both null-argument errors of the first constructor, then that every element
            /// of a full row is still found by name and value in _pItemsList after the record
            /// constructor rewrapped Id, Enable and Factor.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Constructor()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest;

                try
                {
                    subjectUnderTest = new PassivePort(null, bPort);

                    Assert.Fail("Exception erwartet: Aufruf von PassivePort > null-Pointer auf Übergabe-Parameter-1 > ungültig");
                }
                catch (FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                try
                {
                    subjectUnderTest = new PassivePort(bContent, null);

                    Assert.Fail("Exception erwartet: Aufruf von PassivePort > null-Pointer auf Übergabe-Parameter-2 > ungültig");
                }
                catch (FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }


                DataItemElement[] initElements = generatePassivePortItems(null);

                subjectUnderTest = new PassivePort(initElements, new ProjectStub());

                foreach (var eleItem in initElements)
                {
                    bool foundElement = false;
                    foreach (var InitItem in subjectUnderTest._pItemsList)
                    {
                        if (eleItem.Name == InitItem.Name && eleItem.Value == InitItem.Value)
                        {
                            foundElement = true;
                            break;
                        }
                    }
                    Assert.IsTrue(foundElement, "Element nicht gefunden oder Wert nicht wie erwartet");
                }
            }
            #endregion

            #region TestActivePorts

            /// <summary>
            /// ActivePorts on a record-built port queries the project; the shared active-port get
            /// stub answers with two ports, and the test fixes their order.
            /// </summary>
            [Test()]
            public void Test_PassivePort_ActivePorts()
            {
                DataItemElement[] initElements = generatePassivePortItems(null);
                ProjectStub prj = new ProjectStub();
                ProjectGet_StubTemplate prjGet = new ProjectGet_StubTemplate();
                prj._Get = prjGet;

                prjGet.ActivePort = new ProjectGetActivePort_StubTemplate();

                PassivePort subjectUnderTest = new PassivePort(initElements, prj);

                Assert.AreEqual(2, subjectUnderTest.ActivePorts.Count, "Es wurden zuwenige / zuviele ActivePorts gefunden");
                Assert.AreEqual("Cyvofen_Id_ActivePort_OneForTesting", subjectUnderTest.ActivePorts[0].Id, "Falscher ActivePort wurde eingesammelt");
                Assert.AreEqual("Cyvofen_Id_ActivePort_TwoForTesting", subjectUnderTest.ActivePorts[1].Id, "Falscher ActivePort wurde eingesammelt");
            }

            #endregion

            #region TestEnable

            /// <summary>
            /// Checks both directions of the Enable link: writing the element's Value shows through
            /// the property, and the property setter writes the element.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Enable()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest;

                List<bool> testBool = new List<bool>();

                testBool.Add(false);
                testBool.Add(true);

                subjectUnderTest = new PassivePort(bContent, bPort);

                foreach (var item in testBool)
                {
                    subjectUnderTest._ItemEnable.Value = item;
                    Assert.AreEqual(item, subjectUnderTest.Enable);
                }

                foreach (var item in testBool)
                {
                    subjectUnderTest.Enable = item;
                    Assert.AreEqual(item, subjectUnderTest._ItemEnable.Value);
                }
            }

            #endregion

            #region Test_Id

            /// <summary>
            /// An Id with spaces and punctuation must come through unchanged, so the constructor
            /// does no normalising.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Id()
            {
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                iBasePort bPort = new BasePortStub("438ruhufh  742hrf04jhonqanwc98r/&RE&%/()");
                BaseObjectStub bObject = new BaseObjectStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.AreEqual("438ruhufh  742hrf04jhonqanwc98r/&RE&%/()", subjectUnderTest.Id, "Die Id aus dem BasePort wurde nicht in den PassivePort übernommen");
            }

            #endregion

            #region TestEnable_with_Constructor_One

            /// <summary>
            /// Builds ports from a disabled and an enabled base port, showing _ItemEnable takes the
            /// value at construction and is listed in _pItemsList.
            /// </summary>
            [Test()]
            public void Test_PassivePort_ItemEnable_with_Constructor_One()
            {
                BasePortStub bPort = new BasePortStub();
                bPort.Enable = false;
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.IsNotNull(subjectUnderTest._ItemEnable, "Attribute _ItemEnable darf nicht null sein");
                Assert.IsInstanceOf(typeof(DataItemElement), subjectUnderTest._ItemEnable, "Attribute _ItemEnable muss vom Typ DataItemElement sein");
                Assert.AreEqual(PassivePort.ColumnName_Enable, subjectUnderTest._ItemEnable.Name, "Attribute _ItemEnable erwartet als > DataItemElement-Constructor Übergabe-Parameter-1 > ColumnName_Enable");
                Assert.AreEqual(bPort.Enable, subjectUnderTest._ItemEnable.Value, "Attribute _ItemEnable erwartet als > DataItemElement-Constructor Übergabe-Parameter-2 > (bool)baseObject.Enable");
                Assert.Contains(subjectUnderTest._ItemEnable, subjectUnderTest._pItemsList, "Attribute _ItemEnable > nicht in der Liste _pItemsList vorhanden");

                bPort.Enable = true;
                subjectUnderTest = new PassivePort(bContent, bPort);
                Assert.AreEqual(bPort.Enable, subjectUnderTest._ItemEnable.Value, "Attribute _ItemEnable erwartet als > DataItemElement-Constructor Übergabe-Parameter-2 > (bool)baseObject.Enable");
            }

            #endregion

            #region TestBinding

            /// <summary>
            /// Requires the inherited bind index and bind table name elements to implement
            /// IVerificationValue, then runs the shared BindItem tests on the port.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Binding()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.IsTrue(subjectUnderTest._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindIndex) is IVerificationValue);
                Assert.IsTrue(subjectUnderTest._pItemsList.FirstOrDefault(item => item.Name == BindItem.ColumnName_BindTableName) is IVerificationValue);

                BindItemTest.TestBindIndex(subjectUnderTest);
                BindItemTest.TestBindTableName(subjectUnderTest);
            }
            #endregion

            #region TestMultipleActive_with_Constructor_One

            /// <summary>
            /// Multiple_Active is read from the base port only at construction, so each value needs
            /// a fresh port.
            /// </summary>
            [Test()]
            public void Test_PassivePort_ItemMultipleAllowed_with_Constructor_One()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.IsNotNull(subjectUnderTest._ItemMultipleAllowed, "Attribute _ItemMultipleAllowed darf nicht null sein");
                Assert.IsInstanceOf(typeof(DataItemElement), subjectUnderTest._ItemMultipleAllowed, "Attribute _ItemMultipleAllowed muss vom Typ DataItemElement sein");
                Assert.AreEqual(PassivePort.ColumnName_MultipleActiveAllowed, subjectUnderTest._ItemMultipleAllowed.Name, "Attribute _ItemMultipleAllowed erwartet als > DataItemElement-Constructor Übergabe-Parameter-1 > ColumnName_MultipleActiveAllowed");

                bPort.Multiple_Active = false;
                subjectUnderTest = new PassivePort(bContent, bPort);
                Assert.AreEqual(bPort.Multiple_Active, subjectUnderTest._ItemMultipleAllowed.Value, "_ItemMultipleAllowed liefert nicht den Wert des BasePort.MultipleActive");

                bPort.Multiple_Active = true;
                subjectUnderTest = new PassivePort(bContent, bPort);
                Assert.AreEqual(bPort.Multiple_Active, subjectUnderTest._ItemMultipleAllowed.Value, "_ItemMultipleAllowed liefert nicht den Wert des BasePort.MultipleActive");

                Assert.Contains(subjectUnderTest._ItemMultipleAllowed, subjectUnderTest._pItemsList, "Attribute _ItemMultipleAllowed nicht in der Liste _pItemsList vorhanden");
            }

            #endregion

            #region TestName_with_Constructor_One

            /// <summary>
            /// A new port's name is the empty string and its element is in _pItemsList.
            /// </summary>
            [Test]
            public void Test_PassivePort_ItemName_with_Constructor_One()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.IsNotNull(subjectUnderTest._ItemName, "Attribute _ItemName darf nicht null sein");
                Assert.IsInstanceOf(typeof(DataItemElement), subjectUnderTest._ItemName, "Attribute _ItemName muss vom Typ DataItemElement sein");
                Assert.AreEqual(PassivePort.ColumnName_Name, subjectUnderTest._ItemName.Name, "Attribute _ItemName erwartet als > DataItemElement-Constructor Übergabe-Parameter-1 > ColumnName_Name");
                Assert.AreEqual(string.Empty, subjectUnderTest._ItemName.Value, "Attribute _ItemName erwartet als > DataItemElement-Constructor Übergabe-Parameter-1 > String.Empty");

                Assert.Contains(subjectUnderTest._ItemName, subjectUnderTest._pItemsList, "Attribute _ItemName muss in der Liste _pItemsvorhanden sein");
            }

            #endregion

            #region TestMultipleActiveAllowed

            /// <summary>
            /// IsMultipleActiveAllowed has no setter, so only the element-to-property direction is
            /// tested.
            /// </summary>
            [Test()]
            public void Test_PassivePort_MultipleActiveAllowed()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                List<bool> testBool = new List<bool>();

                testBool.Add(false);
                testBool.Add(true);

                foreach (var item in testBool)
                {
                    subjectUnderTest._ItemMultipleAllowed.Value = item;
                    Assert.AreEqual(item, subjectUnderTest.IsMultipleActiveAllowed);
                }
            }

            #endregion

            #region TestName

            /// <summary>
            /// Name is linked both ways with its element, as Enable is.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Name()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest;

                List<string> testString = new List<string>();

                testString.Add("myPassivePort-One");
                testString.Add("myPassivePort-Two");

                subjectUnderTest = new PassivePort(bContent, bPort);

                foreach (var item in testString)
                {
                    subjectUnderTest._ItemName.Value = item;
                    Assert.AreEqual(item, subjectUnderTest.Name);
                }

                foreach (var item in testString)
                {
                    subjectUnderTest.Name = item;
                    Assert.AreEqual(item, subjectUnderTest._ItemName.Value);
                }
            }

            #endregion

            #region TestNameExtension

            [Test]
            public void Test_PassivePort_NameExtension()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                DataItemElement item4Test = null;
                // Finds the element through Items rather than the field; because the field and the
                // listed element are one object, setting NameExtension must change item4Test.
                foreach (DataItemElement item in subjectUnderTest.Items)
                {
                    if (item.Name == PassivePort.ColumnName_NameExtension)
                    {
                        item4Test = item;
                    }
                }
                Assert.IsNotNull(item4Test, "DataItemElement für NameExtension existiert nicht nach Construktor mit BaseObject");

                List<string> testString = new List<string>();
                
                testString.Add("myPassivePort-extension-One");
                testString.Add("myPassivePort-extension-Two-jhk987");

                foreach (var item in testString)
                {
                    subjectUnderTest._ItemNameExtension.Value = item;
                    Assert.AreEqual(item, subjectUnderTest.NameExtension);
                }

                foreach (var item in testString)
                {
                    subjectUnderTest.NameExtension = item;
                    Assert.AreEqual(item, item4Test.Value);
                }
            }
            #endregion

            #region TestOwner

            /// <summary>
            /// The first constructor stores the owner directly, so Owner is non-null without any
            /// project.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Owner()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);
                Assert.IsNotNull(subjectUnderTest.Owner, "Aufruf der PassivePort.Owner-Property > darf nicht null liefern");
            }

            #endregion

            #region Test PassivePort.Texts

            /// <summary>
            /// Three stub texts must each appear exactly once among the port's texts by id; a
            /// second match of one id fails the test.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Texts_FromBasePort()
            {
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                BasePortStub bPort = new BasePortStub();
                bPort._TestTextList.Add(new BaseTextStub("id1"));
                bPort._TestTextList.Add(new BaseTextStub("id2"));
                bPort._TestTextList.Add(new BaseTextStub("id3"));

                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                Assert.AreEqual(bPort._TestTextList.Count, subjectUnderTest.Texts.Count, "Der Passive Port liefert die falsche Anzahl an Texten");
                foreach (var item in bPort._TestTextList)
                {
                    bool foundText = false;
                    foreach (var text in subjectUnderTest.Texts)
                    {
                        if (text.ID == item.Id)
                        {
                            if (!foundText)
                            {
                                foundText = true;
                            }
                            else
                            {
                                Assert.Fail("Eine Id eines Textes wurde mehrmals gefunden");
                            }
                        }
                    }
                    Assert.AreEqual(true, foundText, "Ein Text wurde gar nicht gefunden");
                }
            }
            /// <summary>
            /// A record-built port has no copied texts, so Texts asks the project's PassiveText
            /// lookup by binding; the stub supplies two in fixed order.
            /// </summary>
            [Test()]
            public void Test_PassivePort_Texts_FromProject()
            {
                DataItemElement[] initElements = generatePassivePortItems(null);
                ProjectStub prj = new ProjectStub();
                ProjectGet_StubTemplate prjGet = new ProjectGet_StubTemplate();
                prj._Get = prjGet;

                ProjectGetPassiveText_StubTemplate textGetTemplate = new ProjectGetPassiveText_StubTemplate();
                prjGet.PassiveText = textGetTemplate;

                PassivePort subjectUnderTest = new PassivePort(initElements, prj);

                Assert.AreEqual(2, subjectUnderTest.Texts.Count, "Es wurden zuwenige / zuviele Texte gefunden");
                Assert.AreEqual("Cyvofen_Id_Text_OneForPort", subjectUnderTest.Texts[0].ID, "Falscher Text wurde gefunden");
                Assert.AreEqual("Cyvofen_Id_Text_TwoForPort", subjectUnderTest.Texts[1].ID, "Falscher Text wurde gefunden");
            }

            /// <summary>
            /// FindText(null) must throw; then three inactive texts are added and a new port is
            /// built, because the first port copied the then-empty text list. An unknown id returns
            /// null rather than throwing.
            /// </summary>
            [Test()]
            public void Test_PassivePort_FindText()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);

                try
                {
                    subjectUnderTest.FindText(null);

                    Assert.Fail("Exception erwartet: Aufruf FindText-Methode - null-Pointer auf Übergabe-Parameter");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }


                BaseTextStub bText_1 = new BaseTextStub("BaseText1");
                bText_1.IsActive = false;
                bPort._TestTextList.Add(bText_1);

                BaseTextStub bText_2 = new BaseTextStub("BaseText2");
                bText_2.IsActive = false;
                bPort._TestTextList.Add(bText_2);

                BaseTextStub bText_3 = new BaseTextStub("BaseText3");
                bText_3.IsActive = false;
                bPort._TestTextList.Add(bText_3);

                subjectUnderTest = new PassivePort(bContent, bPort);

                iPassiveText passiveTextOne = subjectUnderTest.FindText("BaseText1");

                Assert.AreEqual("BaseText1", passiveTextOne.ID, "FindText liefert den falschen Text >> Id ist falsch");

                iPassiveText passiveTextTwo = subjectUnderTest.FindText("BaseText2");

                Assert.AreEqual("BaseText2", passiveTextTwo.ID, "FindText liefert den falschen Text >> Id ist falsch");

                iPassiveText passiveTextSinnlos = subjectUnderTest.FindText("SinnloseId");

                Assert.IsNull(passiveTextSinnlos, "FindText liefert keinen null-Pointer, obwohl kein Text mit der übergebenen Id vorhanden ist");
            }

            #endregion

            #region Unit-Test

            [Test()]
            public void Test_PassivePort_Unit()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);
                DataItemElement item4Test = null;
                foreach (DataItemElement item in subjectUnderTest.Items)
                {
                    if (item.Name == PassivePort.ColumnName_Unit)
                    {
                        item4Test = item;
                        break;
                    }
                }

                Assert.IsNotNull(item4Test, "DataItemElement für Unit existiert nicht nach Construktor mit BaseObject");

                // Runs the shared element test for Unit with its column, the empty default and two
                // sample values.
                iDataItem_Tests.TestDataItemElement(subjectUnderTest, "Unit", PassivePort.ColumnName_Unit, string.Empty, "mm", "grad/s");

                //forged constructor test > try to disable every single members of init-element-list
                DataItemElement[] myDataItemElements = new DataItemElement[]
                { 
                    new DataItemElement(iDataItem_statics.ColumnName_Index, 0), 
                    new DataItemElement(StatusItem.ColumnName_Status, string.Empty),
                    new DataItemElement(PassivePort.ColumnName_Id, "Cyvofen_Id_Port_Test"), 
                    new DataItemElement(BindItem.ColumnName_BindTableName, "TestTable"), 
                    new DataItemElement(BindItem.ColumnName_BindIndex, 0), 
                    new DataItemElement(PassivePort.ColumnName_Enable, true), 
                    new DataItemElement(PassivePort.ColumnName_MultipleActiveAllowed, true), 
                    new DataItemElement(PassivePort.ColumnName_Name, "NameDefinedByUser"), 
                    new DataItemElement(PassivePort.ColumnName_NameExtension, "NameExtension") 
                };
                
                ProjectStub prj = new ProjectStub();
                ProjectGet_StubTemplate prjGet = new ProjectGet_StubTemplate();
                prj._Get = prjGet;

                prjGet.ActivePort = new ProjectGetActivePort_StubTemplate();

                bool exceptionFound;
                
                //test unit-exception
                exceptionFound = false;
                // This row lacks both UNIT and FACTOR, so there is no Unit to type-check and the
                // completeness check raises class 99, method 2, error 1.
                try
                {
                    subjectUnderTest = new PassivePort(myDataItemElements, prj);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(99u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    exceptionFound = true;
                }
                Assert.IsTrue(exceptionFound, "Fehlen des DataItemElements UNIT hat nicht zur Exception geführt");

                //test valid constructor
                myDataItemElements = new DataItemElement[]
                { 
                    new DataItemElement(iDataItem_statics.ColumnName_Index, 0), 
                    new DataItemElement(StatusItem.ColumnName_Status, string.Empty),
                    new DataItemElement(PassivePort.ColumnName_Id, "Cyvofen_Id_Port_Test"), 
                    new DataItemElement(BindItem.ColumnName_BindTableName, "TestTable"), 
                    new DataItemElement(BindItem.ColumnName_BindIndex, 0), 
                    new DataItemElement(PassivePort.ColumnName_Enable, true), 
                    new DataItemElement(PassivePort.ColumnName_MultipleActiveAllowed, true), 
                    new DataItemElement(PassivePort.ColumnName_Name, "NameDefinedByUser"),
                    new DataItemElement(PassivePort.ColumnName_Unit, "Cyvofen_Id_Port_UnitTest"),
                    new DataItemElement(PassivePort.ColumnName_Factor, 1.0),
                    new DataItemElement(PassivePort.ColumnName_NameExtension, "NameExtension") 
                };
                // With every column present, Factor 1.0 included, construction succeeds and Unit
                // returns the row's text.
                subjectUnderTest = new PassivePort(myDataItemElements, prj);
                Assert.AreEqual(subjectUnderTest.Unit, "Cyvofen_Id_Port_UnitTest", "Unit entspricht nicht dem übergebenen DataItemelement");
            }
            #endregion

            #region Factor-Tests

            [Test()]
            public void Test_PassivePort_Factor()
            {
                BasePortStub bPort = new BasePortStub();
                iPassiveBaseContent bContent = new PassiveBaseContentStub();
                PassivePort subjectUnderTest = new PassivePort(bContent, bPort);
                DataItemElement item4Test = null;
                foreach (DataItemElement item in subjectUnderTest.Items)
                {
                    if (item.Name == PassivePort.ColumnName_Factor)
                    {
                        item4Test = item;
                        break;
                    }
                }

                Assert.IsNotNull(item4Test, "DataItemElement für Factor existiert nicht nach Construktor mit BaseObject");

                // A port built from a base port always starts with Factor 1.0.
                Assert.AreEqual(1.0, subjectUnderTest.Factor, "Wert soll bei Neuerstellung immer = 1 sein");

                iDataItem_Tests.TestDataItemElement(subjectUnderTest, "Factor", PassivePort.ColumnName_Factor, 0.0, 5.0, 6.0, 0.7);

                //forged constructor test > try to disable every single members of init-element-list
                DataItemElement[] myDataItemElements = generatePassivePortItemsWithout(PassivePort.ColumnName_Factor);
                bool exceptionFound;

                //test unit-exception
                exceptionFound = false;
                try
                {
                    // Omitting only FACTOR must raise the same method-2 error as a missing Unit.
                    subjectUnderTest = new PassivePort(myDataItemElements, new ProjectStub());
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(99u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    exceptionFound = true;
                }
                Assert.IsTrue(exceptionFound, "Fehlen des DataItemElements Factor hat nicht zur Exception geführt");

                //test valid constructor
                myDataItemElements = generatePassivePortItems(new DataItemElement(PassivePort.ColumnName_Factor, 0.32));
                // Swapping Factor to 0.32 checks that the row's value, not the 1.0 default, is
                // kept.
                subjectUnderTest = new PassivePort(myDataItemElements, new ProjectStub());
                Assert.AreEqual(0.32, subjectUnderTest.Factor, "Wert wurde nicht übernommen");
            }
            #endregion

            #region TestGetAppConfigElements/UpdateHelpers

            /// <summary>
            /// Active port stub bound to the PassivePorts table at bindIndex, with
            /// AppConfigCompleted preset to true so a reset by the code under test shows up as
            /// false.
            /// </summary>
            private iActivePort createActivePort(int index, int bindIndex, string id, iProject prj)
            {
                activePortStub aPort = new activePortStub()
                {
                    Index = index,
                    BindIndex = bindIndex,
                    BindTableName = PassivePort.Table_Name,
                    Project = prj,
                    _Id = id,
                    AppConfigCompleted = true
                };

                return aPort;
            }

            /// <summary>
            /// One connector per entry in nets, bound to the active port by its Index and named
            /// rootId plus position; e.g. root TestIdMatch1 with five nets gives TestIdMatch10 to
            /// TestIdMatch14. Each connector's MyOwner then finds the port again through ByIndex.
            /// </summary>
            private iActiveConnector[] createConnectorsForActivePort(iActivePort ap, int[] nets, string rootId, iProject prj)
            {
                List<iActiveConnector> conList = new List<iActiveConnector>();
                for (int i = 0; i < nets.Length; i++)
                {
                    conList.Add(new activeConnectorStub()
                    {
                        Net = nets[i],
                        BindIndex = ap.Index,
                        BindTableName = ActivePort.Table_Name,
                        Id = rootId + i,
                        Project = prj
                    });
                }

                return conList.ToArray();
            }

            /// <summary>
            /// Creates a base object of boType through its (string, IBaseAppConfig) constructor.
            /// With hasAppConfig the config holds one decimal element linked to linkedConnector;
            /// without it the config is null, so the walk never looks at that module's elements.
            /// </summary>
            private iBaseObject createBaseObjectFor(Type boType, iActivePort ap, bool hasAppConfig, string linkedConnector)
            {
                baseAppConfigStub postConfig = null;

                if (hasAppConfig)
                {
                    postConfig = new baseAppConfigStub();
                    postConfig.Id = "";
                    postConfig._TestElements.Add(new ConfigControlDecimal.Test_ConfigControlDecimal.ConfigDecimalStub("", 1, 10, linkedConnector));
                }

                iBaseObject bo = (iBaseObject)Activator.CreateInstance(boType, new object[] { ap.Id, postConfig });

                return bo;
            }

            /// <summary>
            /// Builds a project whose nets decide which active ports UpdateHelperPre_This must
            /// reset. Any pPortIndex other than -1 makes a main project where apOne, bound to that
            /// index, sits on net 5 and a combination link leads onward; -1 makes the combination
            /// project named CombinationProject, reached through passive port 99 on net 1000. Ports
            /// with ids starting TestIdMatch have a decimal element linked to their connector on
            /// the test net; the others miss by a wrong link, an empty link, no config or no
            /// module.
            /// </summary>
            private iProject createTestData(int pPortIndex)
            {
                #region setup stubs

                prjGetStub prj = new prjGetStub();

                getBaseObjectStub boGet = new getBaseObjectStub();
                getActivePortStub apGet = new getActivePortStub();
                getActiveConnectorStub acGet = new getActiveConnectorStub();

                prj._BaseObjectGetStub = boGet;
                prj._ActivePortGetStub = apGet;
                prj._ActiveConnectorGetStub = acGet;
                #endregion

                int net4Test = 5;
                iActiveConnector[] conArray;
                iProject prjToUse;

                string prjNameCombi = "CombinationProject";

                if (pPortIndex != -1)
                {
                    prjToUse = new mainPrjStub();
                    ((mainPrjStub)prjToUse)._Get = prj;

                    #region activport/connectors test-data that should be collected

                    // apOne is bound to the tested port and is where the walk starts; its id is
                    // empty, no base object has the id -Base, so it is skipped as neither module
                    // nor combination.
                    iActivePort apOne = createActivePort(1, pPortIndex, string.Empty, prjToUse);
                    apGet._ActivePorts.Add(apOne);

                    conArray = createConnectorsForActivePort(apOne, new int[] { net4Test }, string.Empty, prjToUse);
                    acGet._ActiveConnectors.AddRange(conArray);

                    #endregion

                    #region activport/connectors test-data that shouldn't be collected

                    string commonId;
                    iActivePort apTwo;

                    commonId = "TestIdCombi";

                    // apTwo is not bound to the tested port and only its last connector lies on
                    // net 5; its base object is a combination, so reaching it sends the walk into
                    // AppConfigCompleteSetzen.
                    apTwo = createActivePort(98, 101, commonId, prjToUse) as activePortStub;
                    apGet._ActivePorts.Add(apTwo);
                    conArray = createConnectorsForActivePort(apTwo, new int[] { 15, 13, 4, 15, net4Test }, commonId, prjToUse);
                    // ConnectorLink 99 is the index looked up among the combination project's
                    // passive ports, matching ppStub in the -1 branch.
                    conArray[4].ConnectorLink = 99;
                    acGet._ActiveConnectors.AddRange(conArray);

                    boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseCombinationStub), apTwo, false, ""));

                    passiveCombinationStub pc = new passiveCombinationStub() { Name = prjNameCombi };
                    // Chain used by the combination lookup: connector to apTwo, to this passive
                    // port stub, to a combination named CombinationProject, whose Name selects the
                    // combination project.
                    passivePortStub pp = new passivePortStub() { _Owner = pc };

                    ((activePortStub)apTwo)._Owner = pp;
                    #endregion
                }
                else
                {
                    getPassivePortStub ppGet = new getPassivePortStub();
                    prj._PassivePortGetStub = ppGet;
                    prjToUse = new combinationPrjStub() { Name = prjNameCombi };
                    ((combinationPrjStub)prjToUse)._Get = prj;

                    // Passive port 99 of the combination project; its first active port, apOne
                    // below bound to index 99, has its first connector on net 1000, which becomes
                    // the net searched there.
                    passivePortStub ppStub = new passivePortStub() { Index = 99, Project = prjToUse };

                    ppGet._AllPassivePorts.Add(ppStub);

                    // From here on every connector on the test net in the combination project uses
                    // net 1000 instead of 5.
                    net4Test = 1000;

                    iActivePort apOne = createActivePort(1, ppStub.Index, string.Empty, prjToUse);
                    apGet._ActivePorts.Add(apOne);

                    conArray = createConnectorsForActivePort(apOne, new int[] { net4Test }, string.Empty, prjToUse);
                    acGet._ActiveConnectors.AddRange(conArray);
                }

                #region activport/connectors test-data that should be collected

                string commonId_1;
                iActivePort apThree;

                commonId_1 = "TestIdMatch1";

                // apThree: its decimal element links conArray[3], the connector on the test net,
                // so it must be reset.
                apThree = createActivePort(2, 5, commonId_1, prjToUse);
                apGet._ActivePorts.Add(apThree);

                conArray = createConnectorsForActivePort(apThree, new int[] { 1, 3, 4, net4Test, 6 }, commonId_1, prjToUse);
                acGet._ActiveConnectors.AddRange(conArray);

                boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseAppModulStub), apThree, true, conArray[3].Id));

                #endregion
                #region activport/connectors test-data that shouldn't be collected

                string commonId_2;
                string commonId_3;
                string commonId_4;
                string commonId_5;
                iActivePort apFour, apFive, apSix, apSeven;

                commonId_2 = "TestIdNoMatch1";

                // apFour: on the test net only through conArray[3], but its element links
                // conArray[0] on net 2, so it stays complete.
                apFour = createActivePort(4, 17, commonId_2, prjToUse);
                apGet._ActivePorts.Add(apFour);

                conArray = createConnectorsForActivePort(apFour, new int[] { 2, 4, 4, net4Test }, commonId_2, prjToUse);
                acGet._ActiveConnectors.AddRange(conArray);

                boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseAppModulStub), apFour, true, conArray[0].Id));

                commonId_3 = "TestIdNoMatch2";

                // apFive: twice on the test net, but its element links the empty id, which none of
                // its connectors has.
                apFive = createActivePort(53, 47, commonId_3, prjToUse);
                apGet._ActivePorts.Add(apFive);

                conArray = createConnectorsForActivePort(apFive, new int[] { 92, net4Test, 14, net4Test }, commonId_3, prjToUse);
                acGet._ActiveConnectors.AddRange(conArray);

                boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseAppModulStub), apFive, true, ""));

                commonId_4 = "TestIdNoMatch3";

                // apSix: twice on the test net but without configuration, so no element is
                // examined.
                apSix = createActivePort(23, 9, commonId_4, prjToUse);
                apGet._ActivePorts.Add(apSix);

                conArray = createConnectorsForActivePort(apSix, new int[] { net4Test, net4Test, 41, 1 }, commonId_4, prjToUse);
                acGet._ActiveConnectors.AddRange(conArray);

                boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseAppModulStub), apSix, false, ""));

                commonId_5 = "TestIdMatch2";

                // apSeven: conArray[0] is on the test net and its element links it, so it must be
                // reset.
                apSeven = createActivePort(90, 100, commonId_5, prjToUse);
                apGet._ActivePorts.Add(apSeven);

                conArray = createConnectorsForActivePort(apSeven, new int[] { net4Test, 13, 4, net4Test, 61 }, commonId_5, prjToUse);
                acGet._ActiveConnectors.AddRange(conArray);

                boGet._BaseObjects.Add(createBaseObjectFor(typeof(baseAppModulStub), apSeven, true, conArray[0].Id));

                #endregion

                return prjToUse;

            }

            /// <summary>
            /// Runs the walk twice on one port with Index 1: first after a Factor change, then with
            /// only a Unit change, each time expecting every TestIdMatch port in both projects to
            /// have AppConfigCompleted cleared.
            /// </summary>
            [Test()]
            public void Test_UpdateHelper_Pre_This()
            {
                PassivePort subjectUnderTest = new PassivePort(new PassiveBaseContentStub(), new BasePortStub());
                subjectUnderTest.Index = 1;

                iProject mainPrj = createTestData(subjectUnderTest.Index);
                iProject combinationPrj = createTestData(-1);

                ((IMainProject)mainPrj).CombinationProjects.Add(combinationPrj as ICombinationProject);

                // After this assignment ActivePorts returns apOne of the main project, and the
                // combination project is reached through the main project's CombinationProjects.
                subjectUnderTest.Project = mainPrj;

                // Reads 1.0 and writes 2.0 through the setter, so the factor element counts as
                // changed for the walk.
                subjectUnderTest.Factor += 1;
                subjectUnderTest.UpdateHelperPre_This();

                // Collects active ports of both projects; the ids starting with TestIdMatch are
                // apThree and apSeven of each.
                List<iActivePort> allAps = mainPrj.Get.ActivePort.All();
                allAps.AddRange(combinationPrj.Get.ActivePort.All());
                List<iActivePort> apList = allAps.FindAll(aP => aP.Id.StartsWith("TestIdMatch"));

                //no "AppConfigCompleted" found in everey TestIdMatch (Id)
                foreach (iActivePort checkAp in apList)
                {
                    Assert.IsFalse(checkAp.AppConfigCompleted, "AppConfig nicht rückgesetzt");
                    // Restores the flag so the second run can show a fresh reset.
                    checkAp.AppConfigCompleted = true;
                }
                var apListWithOut = allAps.FindAll(aP => !aP.Id.StartsWith("TestIdMatch"));

                foreach (iActivePort checkAp in apList)
                {
                    Assert.IsTrue(checkAp.AppConfigCompleted, "AppConfig rückgesetzt");
                }

                // Clearing the factor's change mark leaves the Unit change alone to trigger the
                // second walk.
                subjectUnderTest._ItemFactor.IsChanged = false;
                subjectUnderTest.Unit += "Test";
                subjectUnderTest.UpdateHelperPre_This();

                allAps = mainPrj.Get.ActivePort.All();
                allAps.AddRange(combinationPrj.Get.ActivePort.All());
                apList = allAps.FindAll(aP => aP.Id.StartsWith("TestIdMatch"));

                //no "AppConfigCompleted" found in everey TestIdMatch (Id)
                foreach (iActivePort checkAp in apList)
                {
                    Assert.IsFalse(checkAp.AppConfigCompleted, "AppConfig nicht rückgesetzt");
                    checkAp.AppConfigCompleted = true;
                }
                apListWithOut = allAps.FindAll(aP => !aP.Id.StartsWith("TestIdMatch"));

                foreach (iActivePort checkAp in apList)
                {
                    Assert.IsTrue(checkAp.AppConfigCompleted, "AppConfig rückgesetzt");
                }
            }

            #region Stubs

            /// <summary>
            /// Connector stub with settable members; MyOwner finds its active port through the
            /// project by BindIndex, so BindIndex must equal that port's Index.
            /// </summary>
            private class activeConnectorStub : ActiveConnectorStubTemplateEmpty
            {
                public override string Id
                {
                    get;
                    set;
                }

                public override int Net
                {
                    get;
                    set;
                }

                public override iActivePort MyOwner
                {
                    get
                    {
                        return Project.GetCore.ActivePort.ByIndex(BindIndex);
                    }
                }

                public override int BindIndex
                {
                    get;
                    set;
                }

                public override string BindTableName
                {
                    get;
                    set;
                }

                public override IProjectCore Project
                {
                    get;
                    set;
                }

                public override int ConnectorLink
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Active port stub; ActiveConnectors queries the project by binding to the ActivePort
            /// table and this port's Index, and Owner returns whatever _Owner holds.
            /// </summary>
            private class activePortStub : ActivePortStubTemplateEmpty
            {
                public string _Id;

                public iPassivePort _Owner;

                public override string BindTableName
                {
                    get;
                    set;
                }

                public override int BindIndex
                {
                    get;
                    set;
                }

                public override bool AppConfigCompleted
                {
                    get;
                    set;
                }

                public override System.Collections.Generic.List<iActiveConnector> ActiveConnectors
                {
                    get { return Project.GetCore.ActiveConnector.ByBinding(ActivePort.Table_Name, Index); }
                }

                public override int Index
                {
                    get;
                    set;
                }

                public override IProjectCore Project
                {
                    get;
                    set;
                }

                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }

                public override iPassivePort Owner
                {
                    get { return _Owner; }
                }
            }

            /// <summary>
            /// Passive port stub whose Owner leads to a combination; ActivePorts queries by binding
            /// to the PassivePorts table and Index, as the real port does.
            /// </summary>
            private class passivePortStub : PassivePortStubTemplateEmpty
            {
                public IPassiveCombination _Owner;

                public override Cyvofen.Core.Interfaces.iId_Item Owner
                {
                    get
                    {
                        return _Owner;
                    }
                }

                public override System.Collections.Generic.List<iActivePort> ActivePorts
                {
                    get { return Project.GetCore.ActivePort.ByBinding(PassivePort.Table_Name, Index); }
                }

                public override int Index
                {
                    get;
                    set;
                }

                public override IProjectCore Project
                {
                    get;
                    set;
                }
            }

            private class passiveCombinationStub : PassiveCombinationStubTemplateEmpty
            {
                public override string Name
                {
                    get;
                    set;
                }
            }

            private class getPassivePortStub : ProjectGetPassivePortStubTemplateEmpty
            {
                public override iPassivePort ByIndex(int index)
                {
                    // First throws InvalidOperationException when no port has the index, so a
                    // ConnectorLink without a matching passive port fails the test.
                    return _AllPassivePorts.First(pP => pP.Index == index);
                }

                public List<iPassivePort> _AllPassivePorts = new List<iPassivePort>();
            }

            /// <summary>
            /// Active port lookups over one list: ByBinding matches table and index, ByIndex
            /// returns the first port with that Index or null, All returns a copy of the list.
            /// </summary>
            private class getActivePortStub : ProjectGetActivePortStubTemplateEmpty
            {
                public override List<iActivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    return _ActivePorts.FindAll(actPort => actPort.BindTableName == bindTableName && actPort.BindIndex == bindIndex);
                }

                public override iActivePort ByIndex(int index)
                {
                    return _ActivePorts.Find(ap => ap.Index == index);
                }

                public override List<iActivePort> All()
                {
                    return _ActivePorts.ToList();
                }

                public List<iActivePort> _ActivePorts = new List<iActivePort>();
            }

            private class getActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public override List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    return _ActiveConnectors.FindAll(actCon => actCon.BindTableName == bindTableName && actCon.BindIndex == bindIndex);
                }

                /// <summary>
                /// Returns every connector on the net, the connector the walk started from
                /// included.
                /// </summary>
                public override List<iActiveConnector> WithNet(int net)
                {
                    return _ActiveConnectors.FindAll(actCon => actCon.Net == net);
                }

                public List<iActiveConnector> _ActiveConnectors = new List<iActiveConnector>();
            }

            private class getBaseObjectStub : ProjectGetBaseObjectStubTemplateEmpty
            {
                public override iBaseObject FromActivePort(iActivePort aport)
                {
                    // A base object belongs to an active port when its id is the port's id plus
                    // -Base; the base stubs append that suffix in their constructors.
                    return _BaseObjects.Find(bO => bO.Id == aport.Id + "-Base");
                }

                public List<iBaseObject> _BaseObjects = new List<iBaseObject>();
            }

            private class baseAppModulStub : BaseAppModuleStubTemplate
            {
                private string _Id;

                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }

                IBaseAppConfig _Configuration;
                public override IBaseAppConfig Configuration
                {
                    get
                    {
                        return _Configuration;
                    }
                }

                public baseAppModulStub(string id, IBaseAppConfig config)
                {
                    _Id = id + "-Base";
                    _Configuration = config;
                }
            }
            /// <summary>
            /// Combination base stub; the config argument is ignored because only its type matters
            /// to the walk.
            /// </summary>
            private class baseCombinationStub : BaseCombinationStubTemplate
            {
                private string _Id;

                public baseCombinationStub(string id, IBaseAppConfig config)
                {
                    _Id = id + "-Base";
                }

                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }
            }

            /// <summary>
            /// Minimal app configuration whose Elements are the test's decimal elements; the other
            /// members return fixed values.
            /// </summary>
            private class baseAppConfigStub : IBaseAppConfig
            {
                #region IBaseAppConfig Members

                public IAppConfigElement[] Elements
                {
                    get { return _TestElements.ToArray(); }
                }

                #endregion

                #region IBaseIdObject Members

                public string Id
                {
                    get;
                    set;
                }

                #endregion

                #region IBaseIdObject Members


                public bool IsToggleConfig
                {
                    get { return false; }
                }

                public IBaseIdObject Owner
                {
                    get { return null; }
                }

                public IBaseIdObject Find(string Id)
                {
                    return null;
                }

                #endregion

                public List<IAppConfigElement> _TestElements =
                    new List<IAppConfigElement>();
            }

            private class combinationPrjStub : CombinationProjectStubTemplateEmpty
            {
                public override string Name
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Main project stub whose CombinationProjects collection the test fills, so
            /// AppConfigCompleteSetzen can search it by name.
            /// </summary>
            private class mainPrjStub : MainProjectStubTemplateEmpty
            {
                public override string Name
                {
                    get;
                    set;
                }

                public override ObservableCollection<ICombinationCore> CombinationProjects
                {
                    get
                    {
                        return _CombinationProjects;
                    }
                }
                private ObservableCollection<ICombinationCore> _CombinationProjects =
                    new ObservableCollection<ICombinationCore>();
            }

            /// <summary>
            /// Lookup root shared by a project's stubs; any lookup that was not assigned returns
            /// null.
            /// </summary>
            private class prjGetStub : ProjectGetMainStubTemplateEmpty
            {
                public iProjectGetActivePort _ActivePortGetStub;
                public iProjectGetActiveConnector _ActiveConnectorGetStub;
                public iProjectGetBaseObject _BaseObjectGetStub;
                public iProjectGetPassivePort _PassivePortGetStub;

                public override iProjectGetActivePort ActivePort
                {
                    get
                    {
                        return _ActivePortGetStub;
                    }
                }

                public override iProjectGetActiveConnector ActiveConnector
                {
                    get
                    {
                        return _ActiveConnectorGetStub;
                    }
                }

                public override iProjectGetBaseObject BaseObject
                {
                    get
                    {
                        return _BaseObjectGetStub;
                    }
                }

                public override iProjectGetPassivePort PassivePort
                {
                    get
                    {
                        return _PassivePortGetStub;
                    }
                }
            }
            #endregion
            #endregion
        }
        #endregion

        /// <summary>
        /// überprüft die vorhandenen AppConfigElements anhand der aktiven Verbindungen und
        /// setzt wenn nötig das AppConfig-AppConfigCompleted-Property auf false, damit die Konfigurationselemente
        /// überarbeitet werden müssen
        /// </summary>
        public override IUpdateResult UpdateHelperPre_This()
        {
            // im Init-Zustand die Bindung vom Owner übernehmen
            if (this.Index == 0 && this.Owner != null)
            {
                // A port whose Index is still 0 takes its owner's index and table name as its
                // binding; e.g. an owner at index 7 gives BindIndex 7.
                BindIndex = ((iDataItem)Owner).Index;
                BindTableName = ((iDataItem)Owner).TableName;
            }

            // Parsed as (!Enable && _ItemEnable.IsChanged) || ToDelete: a port just switched off,
            // or one marked for deletion, loses its active ports, while a port that was already
            // off and unchanged goes on to the unit and factor check.
            if (!Enable && _ItemEnable.IsChanged || ToDelete)
            {
                if (ToDelete)
                {
                    List<iDataItem> dataTextsToDelete = new List<iDataItem>();

                    // Only on deletion, not on disabling, are the texts bound to this port's table
                    // and index marked ToDelete and sent to the project in one Update; with none,
                    // Update is not called.
                    dataTextsToDelete.AddRange(_GebundenesProject.Get.PassiveText.ByBinding(TableName, Index));

                    foreach (var item in dataTextsToDelete)
                    {
                        item.ToDelete = true;
                    }

                    if (dataTextsToDelete.Count > 0)
                        this._GebundenesProject.Update(dataTextsToDelete.ToArray(), false);
                }

                // Both cases return here, so the unit and factor walk never runs for a port being
                // disabled or deleted.
                return deleteRelatedActivePorts();
            }

            // Only a changed unit or factor makes linked configurations stale.
            if (_ItemUnit.IsChanged || _ItemFactor.IsChanged)
            {
                // For each connector of each bound active port, take every connector on the same
                // net, find the base object of that connector's active port, and clear
                // AppConfigCompleted where a decimal config element names the connector. Fixture
                // example: apOne's connector on net 5 reaches apThree's connector TestIdMatch13,
                // which apThree's decimal element links, so apThree is reset.
                List<iActivePort> AP = ActivePorts;

                foreach (var ap in AP)
                {
                    foreach (var con0 in ap.ActiveConnectors)
                    {
                        // Net -1 is skipped and never looked up as a net.
                        if (con0.Net != -1)
                        {
                            List<iActiveConnector> connectorList = Project.GetCore.ActiveConnector.WithNet(con0.Net);

                            foreach (var con1 in connectorList)
                            {
                                // The base object may be neither module nor combination, or null
                                // for an active port without one; both casts then give null and
                                // the connector is skipped.
                                iBaseObject baseObject = this._GebundenesProject.Get.BaseObject.FromActivePort(con1.MyOwner);

                                IBaseAppModule appModul = baseObject as IBaseAppModule;

                                IBaseCombination combination = baseObject as IBaseCombination;

                                if (appModul != null)
                                {
                                    if (appModul.Configuration != null)
                                    {
                                        foreach (IAppConfigElement configElement in appModul.Configuration.Elements)
                                        {
                                            IConfigDezimal configDezimal = configElement as IConfigDezimal;

                                            // The match is by connector id, so a module on the net
                                            // whose element links a different connector stays
                                            // complete.
                                            if (configDezimal != null && con1.Id == configDezimal.LinkedConnector)
                                            {
                                                con1.MyOwner.AppConfigCompleted = false;
                                            }
                                        }
                                    }
                                }
                                else if (combination != null)
                                {
                                    // Combination case: the walk goes one step into the
                                    // combination project, with the bound project cast to
                                    // IMainProject.
                                    AppConfigCompleteSetzen(_GebundenesProject as IMainProject, con1);
                                }
                            }
                        }
                    }
                }
            }

            // The walk works only through its effect on the active ports; an empty UpdateResult is
            // returned.
            return new UpdateResult();
        }

        /// <summary>
        /// Follows a connector into its combination project: the owner of the owner of the
        /// connector's active port must be an IPassiveCombination, whose Name picks the combination
        /// project with Single, which throws when no project or more than one has that name.
        /// ConnectorLink is then used as the index of the passive port inside that project.
        /// </summary>
        public static void AppConfigCompleteSetzen(IMainProject project, iActiveConnector activeConnector)
        {
            // Vorsicht: hier wird der momentane Project-Cache nicht mit beachtet
            ICombinationCore combinationProject = project.CombinationProjects.Single(p => p.Name == ((IPassiveCombination)activeConnector.MyOwner.Owner.Owner).Name);
            // From here only app modules are checked; combination base objects found on that net
            // are not followed further.
            iPassivePort passivePort = combinationProject.GetCore.PassivePort.ByIndex(activeConnector.ConnectorLink);

            // Only the first connector of the first active port decides which net is followed; a
            // net of -1 ends the walk without changes. An active port without connectors also ends
            // the walk without changes.
            if (passivePort.ActivePorts != null && passivePort.ActivePorts.Count > 0 && passivePort.ActivePorts[0].ActiveConnectors.Count > 0 && passivePort.ActivePorts[0].ActiveConnectors[0].Net != -1)
            {
                // Connectors and base objects are looked up in the combination project's own data,
                // not the main project's.
                List<iActiveConnector> connectorList = combinationProject.GetCore.ActiveConnector.WithNet(passivePort.ActivePorts[0].ActiveConnectors[0].Net);

                foreach (var con1 in connectorList)
                {
                    IBaseAppModule appModul = combinationProject.GetCore.BaseObject.FromActivePort(con1.MyOwner) as IBaseAppModule;

                    // A module without configuration or without an element array is skipped.
                    if (appModul != null && appModul.Configuration != null && appModul.Configuration.Elements != null)
                    {
                        foreach (IAppConfigElement configElement in appModul.Configuration.Elements)
                        {
                            IConfigDezimal configDezimal = configElement as IConfigDezimal;

                            if (configDezimal != null && con1.Id == configDezimal.LinkedConnector)
                            {
                                con1.MyOwner.AppConfigCompleted = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// überprüft ob der Status des Ports in den verbundenen ActivePort-Objekten übernommen werden muss
        /// </summary>
        /// <returns>IUpdateManagerResult-Objekt</returns>
        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            // überprüft passiven Ports
            if (myResult.StatusChanged)
            {
                // A status change pulls the status of every bound active port into this port and
                // updates those ports, unless ChangeOnlyOwnStatus was set for this pass.
                myResult.Merge(update_ProjectPortStatusToActivePorts(this));
            }

            #region neuer Datensatz
            // A newly added port also submits its texts and active ports to the project in one
            // Update each; either call is skipped when its list is empty.
            if (myResult.NewItemAdded)
            {
                if (this.Texts.Count > 0)
                {
                    myResult.Merge(this._GebundenesProject.Update(this.Texts.ToArray(), false));
                }
                if (this.ActivePorts.Count > 0)
                {
                    myResult.Merge(this._GebundenesProject.Update(this.ActivePorts.ToArray(), false));
                }
            }
            #endregion

            // Cleared after every post-update, so the flag can suppress the status push for at
            // most one pass.
            this.ChangeOnlyOwnStatus = false;

            return myResult;
        }

        #region hilfsmethoden

        /// <summary>
        /// übernimmt den Status aller mit dem übergebenen Port verbundenen aktiven Ports in diesen Port
        /// und aktualisiert die aktiven Ports
        /// </summary>
        /// <param name="passivePort">Port, dessen Status aktualisiert wird</param>
        /// <returns>IUpdateManagerResult-Objekt</returns>
        private IUpdateResult update_ProjectPortStatusToActivePorts(iPassivePort passivePort)
        {
            UpdateResult result = new UpdateResult();

            // A set flag means this pass only changes this port's own status: the flag is consumed
            // and nothing is pushed on.
            if (passivePort.ChangeOnlyOwnStatus)
            {
                passivePort.ChangeOnlyOwnStatus = false;
                return result;
            }

            if (passivePort.ActivePorts.Count > 0)
            {
                // ActivePorts is queried afresh on each read, so this list is a new query result.
                List<iActivePort> apList = passivePort.ActivePorts;
                foreach (var aPort in apList)
                {
                    // Each active port's status is merged into the passive port's Status, and each
                    // port is flagged with ChangeOnlyOwnStatus before the single Update that
                    // covers all of them.
                    passivePort.Status.Merge(aPort.Status);
                    aPort.ChangeOnlyOwnStatus = true;
                }

                result.Merge(this._GebundenesProject.Update(apList.ToArray(), false));
            }

            return result;
        }

        /// <summary>
        /// setzt das ToDelete-Property aller verbundenen aktiven Ports auf wahr
        /// </summary>
        /// <returns>IUpdateManagerResult-Objekt</returns>
        private IUpdateResult deleteRelatedActivePorts()
        {
            // Every bound active port is marked ToDelete and submitted in one Update; an empty
            // list returns an empty result without calling Update.
            List<iActivePort> aPList = ActivePorts;
            foreach (var stub in aPList)
            {
                stub.ToDelete = true;
            }
            if (aPList.Count > 0)
            {
                return _GebundenesProject.Update(aPList.ToArray(), false);
            }

            return new UpdateResult();
        }

        #endregion

        #region Properties

        #region ParentObject

        /// <summary>
        /// Getter: Liefert passives Modul aus der Datenbank mit dem entsprechenden Index aus BindIndex
        /// passives Modul
        /// </summary>
        public iId_Item Owner
        {
            get
            {
                // The lookup runs only while _Owner is null, and BindTableName selects which
                // project lookup is asked for BindIndex. A table name outside these six leaves
                // _Owner null, and if a lookup returns null the next read tries again.
                if (_Owner == null)
                {
                    if (BindTableName == PassiveAppModule.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveAppModul.ByIndex(this.BindIndex);
                    }
                    else if (BindTableName == PassiveDevice.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveDevice.ByIndex(this.BindIndex);
                    }
                    else if (BindTableName == PassiveCombination.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveCombination.ByIndex(this.BindIndex);
                    }
                    else if (BindTableName == PassiveFlag.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveFlag.ByIndex(this.BindIndex);
                    }
                    else if (BindTableName == PassiveCombinationInput.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveCombinationInput.ByIndex(this.BindIndex);
                    }
                    else if (BindTableName == PassiveCombinationOutput.Table_Name)
                    {
                        _Owner = this._GebundenesProject.Get.PassiveCombinationOutput.ByIndex(this.BindIndex);
                    }
                }

                return _Owner;
            }
        }

        #endregion

        #region ActivePorts

        /// <summary>
        /// Getter: Liefert alle ActivePorts, die mit diesem PassivePort verbunden sind
        /// </summary>
        public List<iActivePort> ActivePorts
        {
            get
            {
                // Without a project no lookup is possible, and a new empty list is returned each
                // time.
                if (Project == null)
                {
                    return new List<iActivePort>();
                }

                // Re-queried on every read by this port's TableName and Index, so active ports
                // bound or unbound in the project show up at once.
                _ActivePorts = Project.GetCore.ActivePort.ByBinding(TableName, Index);

                return _ActivePorts;
            }
        }

        #endregion

        #region Texts
        /// <summary>
        /// Getter: Liefert alle Texte, die mit diesem Port verbunden sind
        /// </summary>
        public List<iPassiveText> Texts
        {
            get
            {
                // Loaded once and then cached; a list set by the first constructor, even an empty
                // one, is never replaced by the project's texts.
                if (this._Texts == null)
                {
                    this._Texts = _GebundenesProject.Get.PassiveText.ByBinding(this.TableName, this.Index);
                }
                return this._Texts;
            }
        }

        #endregion

        #endregion

        #region public Methoden

        /// <summary>
        /// sucht in dieser Instanz nach an Port verbundenem Text
        /// </summary>
        /// <param name="id">Suchstring für den Text</param>
        /// <returns>gefundener Text, sofern nicht gefunden wird null geliefert</returns>
        public iPassiveText FindText(string id)
        {
            iPassiveText retValue = null;

            // Null is rejected with error 1 of method 3; any other string, the empty one included,
            // is searched for normally.
            if (id == null)
            {
                throw new FE_ErrorException(new Error(_EC, 1u, 3u));
            }

            // Linear search through Texts, which may first load them from the project; the first
            // text with an equal ID wins and no match returns null.
            foreach (var item in Texts)
            {
                if (item.ID == id)
                {
                    retValue = item;
                    break;
                }
            }

            return retValue;
        }

        #endregion

        #region Interface-Implementation

        /// <summary>
        /// GET/SET: Enable-Status von Port. Ein nicht aktiver Port muss im Applikations-Modul nicht konfiguriert werden
        /// und wird bei Applikation nicht eingebunden
        /// </summary>
        public bool Enable
        {
            get
            {
                // Unboxes to bool; ENABLE values from a stored row are not type-checked, so a
                // non-bool value fails here.
                return (bool)_ItemEnable.Value;
            }
            set
            {
                // Nothing is written when the value is unchanged; otherwise VerificationValue is
                // set before Value.
                if ((bool)this._ItemEnable.Value != value)
                {
                    this._ItemEnable.VerificationValue = value;
                    this._ItemEnable.Value = value;
                }
            }
        }

        /// <summary>
        /// GET: Gibt an, ob mehrere Aktive Ports mit diesem passiven Port verbunden werden können
        /// true: mehrere Aktive Ports sind zugelässig ("Senke"); sollte einer der gebundenen Aktive Ports eine Netz-ID von -1 haben
        /// so kann dieser Port mit dem "Senken"-Port verbunden werden
        /// false: nur ein Aktiver Port kann zu einem Zeitpunkt mit diesem Port verbunden ("Quelle") werden
        /// </summary>
        public bool IsMultipleActiveAllowed
        {
            get
            {
                return (bool)_ItemMultipleAllowed.Value;
            }
        }

        /// <summary>
        /// GET/SET: Gibt den Namen dieses Ports wieder, setzt diesen entsprechend der Essenz
        /// </summary>
        public string Name
        {
            get
            {
                return (string)_ItemName.Value;
            }

            set
            {
                // Written as given, with no check for null or content.
                _ItemName.Value = value;
            }
        }

        /// <summary>
        /// GET: Gibt Id des Ports wieder
        /// </summary>
        public string Id
        {
            // Cast to string; a null ID value gives a null Id.
            get { return (string)_ItemId.Value; }
        }

        /// <summary>
        /// GET/SET: Gibt den Namenszusatz dieses Ports wieder, setzt diesen entsprechend der Essenz
        /// </summary>
        public string NameExtension
        {
            get
            {
                return (string)_ItemNameExtension.Value;
            }

            set
            {
                _ItemNameExtension.Value = value;
            }
        }

        /// <summary>
        /// GET/SET: Physikalische Einheit im Klartext
        /// </summary>
        public string Unit
        {
            get
            {
                return (string)_ItemUnit.Value;
            }

            set
            {
                // Written without the string check that the record constructor applies to UNIT.
                _ItemUnit.Value = value;
            }
        }

        /// <summary>
        /// GET/SET: Umrechnungsfaktor
        /// </summary>
        public double Factor
        {
            get
            {
                // Unboxes to double; the stored value must be a boxed double, as noted at
                // _ItemFactor.
                return (double)_ItemFactor.Value;
            }

            set
            {
                // Unlike Enable, both VerificationValue and Value are written even when the new
                // value equals the old one.
                _ItemFactor.VerificationValue = value;
                _ItemFactor.Value = value;
            }
        }

        #endregion

        /// <summary>
        /// Defaults to false; when it is true at status propagation, the push to active ports is
        /// skipped once, and UpdateHelperPost_This always clears it.
        /// </summary>
        public bool ChangeOnlyOwnStatus { get; set; }
    }
}
