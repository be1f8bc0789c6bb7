/*
 * Wraps a base object's combination input as a persisted row of the PassiveCombinationInputs
 * table. Its connector data type is kept in a DATA_TYPE element next to the items that
 * PassiveBaseContent manages. It is built either from a live base object, which seeds the data
 * type from the first port's first connector, or from elements loaded from the database, which
 * must already contain a DATA_TYPE element. During a project update, UpdateHelperPre_All cascades
 * deletion to ports and bound texts, and UpdateHelperPost_This merges port status and pushes ports
 * and texts to the project according to the flags it receives. A nested NUnit fixture drives the
 * constructors, the DataType property and UpdateHelperPost_This against stubs that count project
 * updates and record status merges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System.Windows.Controls;

using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    /// <summary>
    /// Both constructors leave _pTableName equal to Table_Name. They also leave _ItemDataType
    /// pointing at an element held in _pItemsList, so reading or writing DataType works on the same
    /// element the base class keeps with its other items.
    /// </summary>
    public class PassiveCombinationInput : PassiveBaseContent, IPassiveCombinationInput
    {
        #region "..Variablen.."
        /// <summary>
        /// Stays null for inputs built from database elements. The update pass needs it non-null to
        /// reread the connector data type.
        /// </summary>
        private iBaseObject _BaseObject = null;
        #endregion

        #region "..Attribute.."
        /// <summary>
        /// Assigned to _pTableName by both constructors. ByBinding also uses it as the table key
        /// when finding texts bound to this row.
        /// </summary>
        public static readonly string Table_Name = "PassiveCombinationInputs";
        /// <summary>
        /// Used as the element name when a new instance is created, and as the name searched for
        /// among loaded elements. Both paths must agree on it, or the loading constructor throws.
        /// </summary>
        public static readonly string ColumnName_DataType = "DATA_TYPE";

        /// <summary>
        /// Refers to the same instance that sits in _pItemsList, not a copy. A value written
        /// through DataType is therefore seen by anything walking that list.
        /// </summary>
        private Items.DataItemElement _ItemDataType;
        #endregion

        #region "..Constructor.."
        // Zu verwenden wenn eine NEUE INSTANZ angelegt werden soll
        // Dieser Konstruktor verwendet den Konstruktor von PassiveBaseContent und initialisiert Atribute dieser Klasse
        // Ist für die richtige Daten-Hal-Hierachie und das Error-Management zuständig.
        // Zudem speichert er den Übergabe-Parameter auf die Klassenlokale Variable ab damit Sie Baseobject-Pointer für den Zugriff von außen zur Verfügung steht.
        public PassiveCombinationInput(iBaseObject baseObject) 
            : base(baseObject, typeof(Items.DataItemElement)) 
        {              
            _BaseObject = baseObject;
           
            // Requires the base object to have at least one port with at least one connector,
            // since both arrays are indexed at 0 without a check. The enum's ToString yields the
            // member name; for the test connector stub that is "Boolean".
            _ItemDataType = new Items.DataItemElement(ColumnName_DataType, _BaseObject.Ports[0].Connectors[0].DataType.ToString());

            // Adding the element to the base class's item list is what lets the database
            // constructor find it again later by its DATA_TYPE name.
            this._pItemsList.Add(_ItemDataType);
            
            this._pTableName = PassiveCombinationInput.Table_Name;
        }

        // Zu verwenden für Baseobjects welche aus einer DB geladen werden
        // Dieser Konstruktor verwendet den Konstruktor von PassiveBaseContent und initialisiert Atribute dieser Klasse
        // Ist für die richtige Daten-Hal-Hierachie und das Error-Management zuständig.        
        public PassiveCombinationInput(Items.DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject, typeof(Items.DataItemElement))
        {
            // The test fixture shows that the base constructor leaves the passed elements in
            // _pItemsList. The search stops at the first element named DATA_TYPE, so any later
            // duplicate is ignored.
            foreach (DataItemElement item in this._pItemsList)
            {
                if (item.Name == ColumnName_DataType)
                {
                    _ItemDataType = item;
                }

                // Checked after the name test, so the loop ends on the same pass that found the
                // element.
                if (_ItemDataType != null) break;
            }
            // A loaded row without a DATA_TYPE element is rejected here, and no half-initialised
            // input is returned.
            if (_ItemDataType == null) throw new NotImplementedException();

            this._pTableName = PassiveCombinationInput.Table_Name;
        }
        #endregion

        #region "..Properties.."
        #region "..Property ItemDataType.."
        /// <summary>
        /// Reads and writes _ItemDataType.Value directly with no conversion or validation. Any
        /// string can be stored, for example "dezimal" as in the second constructor test.
        /// </summary>
        public string DataType
        {
            get
            {
                // A null Value casts to null. A non-string Value would throw InvalidCastException
                // here.
                return (string)_ItemDataType.Value;
            }
            set
            {
                _ItemDataType.Value = value;                
            }
        }
        #endregion
        #endregion
        #region "..Update.."
        #region "..UpdateHelperPre_All.."        
        
        /// <summary>
        /// Runs before the update of this item and starts from an empty UpdateResult. On a deletion
        /// it cascades the deletion to dependent items and reports the removal through the result
        /// flags; otherwise the result it returns stays empty.
        /// </summary>
        public override IUpdateResult UpdateHelperPre_All()
        {   
            UpdateResult myResult=new UpdateResult();
            if (this.ToDelete)
            {
                // Reports this input as the one removed, so the caller can update its list of
                // combination inputs.
                myResult.AddedOrRemovedDeletedPassiveCombinationInputs = new List<IPassiveCombinationInput>() { this };
                List<iDataItem> itemsToDelte = new List<iDataItem>();
                // Gathers dependents in one list: the ports of this input plus every passive text
                // bound to this table and this row's Index.
                itemsToDelte.AddRange(Ports);
                itemsToDelte.AddRange(this._GebundenesProject.Get.PassiveText.ByBinding(this.TableName, Index));

                foreach (iDataItem o in itemsToDelte)
                {
                    // Flagging each item before handing it to the project makes the project treat
                    // the whole batch as deletions.
                    o.ToDelete = true;
                }
                // The project is not called at all when there are no ports and no bound texts.
                if (itemsToDelte.Count > 0)
                {
                    // One batch call covers all dependents; its result is merged into this pass's
                    // result, so its flags reach the caller.
                    myResult.Merge(_GebundenesProject.Update(itemsToDelte.ToArray(), false));
                }

                // Set only on the deletion path; a normal pass leaves the event flag false.
                myResult.FireEvent_CombinationInputListChanged = true;
            }

            // Only the row with Index 0 re-reads the data type from the base object's first
            // connector. This runs on every pass, including one that has just marked the input for
            // deletion. It needs _BaseObject, which only the new-instance constructor sets. An
            // input loaded from the database with Index 0 has no _BaseObject and keeps its stored
            // data type.
            if (Index == 0 && _BaseObject != null) DataType = _BaseObject.Ports[0].Connectors[0].DataType.ToString();
            // The returned result reflects only deletion work; the data type refresh above sets no
            // flag.
            return myResult;
        }                
        #endregion

        #region "..UpdateHelperPost_This.."
        /// <summary>
        /// Works on the myResult instance it receives and returns that same instance. Status
        /// merging depends on StatusChanged, text updates on NewItemAdded, and the port update runs
        /// when either flag is set.
        /// </summary>
        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            // Gucken ob bei den Ports der StatusString gemergt werden muß           
            if (myResult.StatusChanged)
            {
                // Each port's status is merged into this input's own Status. The fixture checks
                // that every port status is merged exactly once per call.
                foreach (iPassivePort port in this.Ports)
                {
                    Status.Merge(port.Status);
                }
            }
            // Möglicherweise gibt es neue Ports bzw. werden Ports in die DB geschrieben   
            if (myResult.NewItemAdded)
            {
                // Texts are written in their own batch and go before the ports. The merged result
                // can add flags to myResult, but it does not change which branches below run,
                // because the flags were already read.
                myResult.Merge(this._GebundenesProject.Update(Texts.ToArray(),false));
                myResult.FireEvent_CombinationInputListChanged = true;
                // Reports this input as added, together with the list-changed event flag.
                myResult.AddedOrRemovedDeletedPassiveCombinationInputs = new List<IPassiveCombinationInput>() { this };

            }

            // A single combined condition means the ports are pushed once, even when StatusChanged
            // and NewItemAdded are both set.
            if (myResult.StatusChanged || myResult.NewItemAdded)
            {                
                myResult.Merge(_GebundenesProject.Update(Ports.ToArray(),false));
            }

            return myResult;
        }       
        #endregion
      
        #endregion
        #region "..Klassen-Internen-Tests.."
        /// <summary>
        /// The fixture is nested so its tests can read the private fields _BaseObject,
        /// _ItemDataType, _pItemsList and _pTableName directly.
        /// </summary>
        [TestFixture]
        class PassiveCombinationInputTest
        {
            #region "..Klassen-lokale Prüfklassenen.."
            /// <summary>
            /// Builds Ports and Texts as fresh arrays from public lists, so each test sets up ports
            /// and texts just by adding to those lists.
            /// </summary>
            class BaseObjectStub : BaseObjectStubTemplate
            {
                public List<iBasePort> _Baseportlist = new List<iBasePort>();
                public List<iBaseText> _BaseTextList = new List<iBaseText>();

                public BaseObjectStub()
                {
                }

                public override iBasePort[] Ports
                {
                    get
                    {
                        return this._Baseportlist.ToArray();
                    }
                }

                public override iBaseText[] Texts
                {
                    get
                    {
                        return this._BaseTextList.ToArray();
                    }
                }
            }

            /// <summary>
            /// Each port stub gets exactly one connector, which matches what the new-instance
            /// constructor indexes at Ports[0].Connectors[0].
            /// </summary>
            class BasePortStub : BasePortStubTemplate
            {
                public BasePortStub()
                {
                    BaseConnectorStub[] Connector = { new BaseConnectorStub() };

                    this.Connectors = Connector;
                }           
            }

            class BaseConnectorStub : BaseConnectorStubTemplate
            {
                public BaseConnectorStub()
                {                 
                    // Fixes the connector type at Boolean, so the expected data type string in the
                    // constructor test is "Boolean".
                    this.DataType = Core.Interfaces.Enums.BaseConnectorDataType.Boolean;
                }
            }

            class BaseTextStub : BaseTextStubTemplate
            {
                public BaseTextStub()
                {   
                }
            }

            /// <summary>
            /// Records each project update instead of writing anything, and returns the same shared
            /// UpdateResult from every overload.
            /// </summary>
            class ProjectStub : ProjectStubTemplateEmpty
            {
                /// <summary>
                /// Collects items from both array overloads in call order, so a test can check
                /// which items reached the project and how often.
                /// </summary>
                public List<iDataItem> updateList = new List<iDataItem>();
                public int countUpdate = 0;
                /// <summary>
                /// Counts calls to both array overloads together. The overload with the noRecursion
                /// flag, which the production code uses, also increments it.
                /// </summary>
                public int countUpdateList = 0;
                public UpdateResult updateResultForUpdate = new UpdateResult();
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    countUpdate++;
                    return updateResultForUpdate;
                }
                public override IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    countUpdateList++;
                    foreach (iDataItem item in itemsToUpdate)
                    {
                        updateList.Add(item);
                    }
                    return updateResultForUpdate;
                }
                public override IUpdateResult Update(iDataItem[] itemsToUpdate, bool noRecursion)
                {
                    countUpdateList++;
                    foreach (iDataItem item in itemsToUpdate)
                    {
                        updateList.Add(item);
                    }
                    return updateResultForUpdate;
                }
            }

            /// <summary>
            /// Implements only Merge. Every other member throws NotSupportedException, so a test
            /// fails at once if the code under test touches anything besides Merge.
            /// </summary>
            class StatusStub : iStatus
            {
                public List<iStatus> TestStatusList = new List<iStatus>();
                public int MergeCount = 0;
                /// <summary>
                /// Keeps each merged status by reference, so the test can match it against each
                /// port's Status with ReferenceEquals.
                /// </summary>
                public void Merge(iStatus oldStatus)
                {
                    MergeCount++;
                    TestStatusList.Add(oldStatus);
                }

                public void ClearChangedFlags()
                {
                    throw new NotSupportedException();
                }

                public bool Contains(iStatus status)
                {
                    throw new NotSupportedException();
                }

                public string GetActualStatusString()
                {
                    throw new NotSupportedException();
                }

                public bool HasChanges
                {
                    get { throw new NotSupportedException(); }
                }

                public string NewStatusString
                {
                    get { throw new NotSupportedException(); }
                }

                public bool Status_ConnectionAllowed
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public bool Status_ConnectionNotAllowed
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public bool Status_Highlight
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public bool Status_Normal
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public bool Status_Select
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
            }
            #endregion

            #region "..TestCases.."
            /// <summary>
            /// Covers the new-instance constructor with a null argument and with a stub that has
            /// one port.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_Constructor_One()
            {
                #region "..Erstelle DataStub's und Interfaces.."
                BaseObjectStub baseObject=new BaseObjectStub();
                
                baseObject._Baseportlist.Add(new BasePortStub());
                ((BasePortStub)(baseObject._Baseportlist[0])).Id = "Cyvofen_Id_cut";
                #endregion

                PassiveCombinationInput cut;

                #region "..Testfall: Null...Constructor.."
                try
                {
                    // The test expects FE_ErrorException, so it must be raised before the
                    // constructor body dereferences the null base object.
                    cut = new PassiveCombinationInput(null);
                    Assert.Fail("Exception erwartet: null-Pointer auf Übergabe-Parameter > ungültig");
                }
                catch (FE_ErrorException ex)
                {// Exception wird erwartet!!!
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region "..Testfall: Normal...Constructor.."

                // A valid base object must leave the object reference stored and the table name
                // set.
                cut = new PassiveCombinationInput(baseObject);

                Assert.IsNotNull(cut._BaseObject, "Aufruf von PassiveCombinationInput > wurde Übergabe-Parameter klassen-lokal gesichert");
                Assert.AreEqual(PassiveCombinationInput.Table_Name, cut._pTableName, "Aufruf von PassiveCombinationInput > _pTableName flasch");
                
                #endregion
            }

            /// <summary>
            /// Covers the loading constructor. The element set holds DATA_TYPE, Id, Status and an
            /// Index of 0, which is enough for construction to succeed.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_Constructor_Two()
            {
                #region "..Erstelle DataStub's und Interfaces.."              
                // An empty DATA_TYPE value is enough, because the constructor only checks that an
                // element with that name exists.
                DataItemElement[] DataItemElementParam = {new DataItemElement(PassiveCombinationInput.ColumnName_DataType,""),
                                                   new DataItemElement(Id_Item.ColumnName_Id,""),
                                                   new DataItemElement(StatusItem.ColumnName_Status,""),
                                                   new DataItemElement(iDataItem_statics.ColumnName_Index,0)};

                ProjectStub projectStub = new ProjectStub();
                #endregion

                PassiveCombinationInput cut = new PassiveCombinationInput(DataItemElementParam, projectStub);
                Assert.AreEqual(PassiveCombinationInput.Table_Name, cut._pTableName, "Aufruf von PassiveCombinationInput > _pTableName falsch");
            }

            /// <summary>
            /// Checks that the new-instance constructor creates the DATA_TYPE element from the
            /// connector's type and adds that same element to _pItemsList.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_Attribute_ItemDataType_with_Constructor_One() 
            {
                #region "..Erstelle Baseobject.."
                BaseObjectStub baseObject = new BaseObjectStub();

                baseObject._Baseportlist.Add(new BasePortStub());
                ((BasePortStub)(baseObject._Baseportlist[0])).Id = "Cyvofen_Id_cut";
                #endregion

                #region "..Konstruiere ein PassiveCombinationInput mit diesem neune Baseobject.."
                PassiveCombinationInput cut = new PassiveCombinationInput(baseObject);
                #endregion

                #region "..Teste Attribut _ItemDataType und den Constructor von DataItemElement..."
                Assert.IsNotNull(cut._ItemDataType, "Attribute _ItemDataType > darf nicht null sein");
                Assert.IsInstanceOf(typeof(DataItemElement), cut._ItemDataType, "Attribute _ItemDataType > darf nicht null sein");
                Assert.AreEqual(PassiveCombinationInput.ColumnName_DataType, cut._ItemDataType.Name, "Attribute _ItemDataType > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                // Compares against the stub connector's own value, which is "Boolean", rather than
                // against a literal.
                Assert.AreEqual(baseObject.Ports[0].Connectors[0].DataType.ToString(), cut._ItemDataType.Value, "Attribute _ItemDataType > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                // Assert.Contains confirms that the field and the list share the element, which
                // DataType relies on.
                Assert.Contains(cut._ItemDataType, cut._pItemsList, "Attribute _ItemDataType > muss in der Liste _pItemsList vorhanden sein");
                #endregion
            }

            /// <summary>
            /// Checks that the loading constructor picks up the loaded element as is, with its
            /// stored value and no conversion.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_Attribute_ItemDataType_with_Constructor_Two()
            {
                #region "..Erstelle DataStub's und Interfaces DataType hat was anderes als 'd' enthalten.."
                DataItemElement[] DataItemElementParam = {new DataItemElement(PassiveCombinationInput.ColumnName_DataType,"dezimal"),
                                                   new DataItemElement(Id_Item.ColumnName_Id,""),
                                                   new DataItemElement(StatusItem.ColumnName_Status,""),
                                                   new DataItemElement(iDataItem_statics.ColumnName_Index,0)};

                ProjectStub projectStub = new ProjectStub();
                #endregion

                #region "..Konstruiere ein PassiveCombinationInput.."
                PassiveCombinationInput cut = new PassiveCombinationInput(DataItemElementParam, projectStub);
                #endregion

                #region "..Teste Attribut _ItemDataType und den Constructor von DataItemElement..."
                Assert.IsNotNull(cut._ItemDataType, "Attribute _ItemDataType > darf nicht null sein");
                Assert.IsInstanceOf(typeof(DataItemElement), cut._ItemDataType, "Attribute _ItemDataType > muss vom Typ DataItemElement sein");
                Assert.AreEqual(PassiveCombinationInput.ColumnName_DataType, cut._ItemDataType.Name, "Attribute _ItemDataType > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                // The stored string comes back unchanged even though it names no connector enum
                // member.
                Assert.AreEqual("dezimal", cut._ItemDataType.Value, "Attribute _ItemDataType > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                #endregion
            }

            /// <summary>
            /// Exercises DataType in both directions: writing the element and reading the property,
            /// then writing the property and reading the element.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_DataType()
            {
                List<string> DataTypeValues = new List<string>();
                DataTypeValues.Add("Boolean");
                DataTypeValues.Add("Decimal");

                BaseObjectStub baseObject = new BaseObjectStub();

                baseObject._Baseportlist.Add(new BasePortStub());
                ((BasePortStub)(baseObject._Baseportlist[0])).Id = "Cyvofen_Id_cut";

                PassiveCombinationInput cut = new PassiveCombinationInput (baseObject);
                foreach (string dt in DataTypeValues)
                {
                    // Writing straight to the element shows that the getter reads the shared
                    // element and not a cached copy.
                    cut._ItemDataType.Value = dt;
                    Assert.AreEqual(dt, cut.DataType, "Die Property-DataType liefert den falschen Wert");
                }

                foreach(string dt in DataTypeValues)
                {
                    // Setting the property must land in the same element, which is the one
                    // persisted through _pItemsList.
                    cut.DataType = dt;
                    Assert.AreEqual(dt, (string)cut._ItemDataType.Value, "Der gesetzte DataType wird nicht richtig klassen-lokal gesichert");
                }
            }

            /// <summary>
            /// Covers three branches of UpdateHelperPost_This: no flags set, StatusChanged only,
            /// and NewItemAdded only. It uses two ports and two texts, so the expected update
            /// counts are 2 and 4.
            /// </summary>
            [Test]
            public void Test_PassiveCombinationInput_UpdateHelperPost_This()
            {
                #region "..Erstelle DataStub's und Interfaces.."
                ProjectStub projectStub = new ProjectStub();

                BaseObjectStub baseObject = new BaseObjectStub();

                // Two base ports and two base texts are created here. The later counts assume the
                // input exposes one passive port and one passive text for each of them.
                baseObject._Baseportlist.Add(new BasePortStub());
                baseObject._Baseportlist.Add(new BasePortStub());
                baseObject._BaseTextList.Add(new BaseTextStub());
                baseObject._BaseTextList.Add(new BaseTextStub());
                ((BasePortStub)(baseObject._Baseportlist[0])).Id = "Cyvofen_Id_cut";
                ((BasePortStub)(baseObject._Baseportlist[1])).Id = "Cyvofen_Id_cut_1";
                ((BaseTextStub)(baseObject._BaseTextList[0])).Id = "Cyvofen_Id_cut";
                ((BaseTextStub)(baseObject._BaseTextList[1])).Id = "Cyvofen_Id_cut_1";
                PassiveCombinationInput cut = new PassiveCombinationInput(baseObject);
                // Project is assigned after construction, so the update calls in the method under
                // test reach the stub.
                cut.Project = projectStub;

                UpdateResult myResult = new UpdateResult();
                UpdateResult mergedResult = new UpdateResult();
                #endregion

                #region "..Testfall: Normales Update: Normale Werte: keine neuen Ports: -> kein Status-Merge mit Port und kein Update.."
                // With no flags set, no branch runs and the project must not be called at all.
                IUpdateResult resultToCheck = cut.UpdateHelperPost_This(myResult, mergedResult);
                Assert.AreEqual(0, projectStub.countUpdate, "Obwohl nicht zu updaten war wurde Update(iDataItem itemToUpdate) aufgerufen");
                Assert.AreEqual(0, projectStub.countUpdateList, "Obwohl nicht zu updaten war wurde Update(iDataItem[] itemsToUpdate) aufgerufen");
                Assert.AreSame(myResult, resultToCheck, "Es wird nicht das übergebene myresult zurückgegeben");
                // A freshly constructed result is used as the reference for "no flag was set".
                Assert.AreEqual(new UpdateResult(), myResult, "myreusult wurde fälschlicherweiße manipuliert");
                Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");
                #endregion

                #region "..Testfall: Normales Update: Normale Werte: _StatusString hat sich verändert: weshalb alle Port's gemergt werden müssen.."
                // Normale Settings wie bei diesem Update-Fumktionsaufruf
                myResult = new UpdateResult();
                mergedResult = new UpdateResult();

                // A new input and a new project stub are made for each case, because the stub's
                // counters and update list build up across calls.
                cut = new PassiveCombinationInput(baseObject);

                projectStub = new ProjectStub();
                cut.Project = projectStub;
                StatusStub StatusObj = new StatusStub();
                // Replacing _Status with the recording stub lets the test see exactly which port
                // statuses were merged.
                cut._Status = StatusObj;

                myResult.StatusChanged = true;
                resultToCheck = cut.UpdateHelperPost_This(myResult, mergedResult);
                UpdateResult myResultCheck = new UpdateResult();
                myResultCheck.StatusChanged = true;
                Assert.AreEqual(0, projectStub.countUpdate, "Obwohl keine Einzelupdate benutzt werden soll wurde Update(iDataItem itemToUpdate) aufgerufen");
                // StatusChanged alone skips the text branch, so the project sees exactly one
                // batch, containing the ports.
                Assert.AreEqual(1, projectStub.countUpdateList, "Update(iDataItem[] itemsToUpdate) muß einmal aufgerufen werden um die PassivePort gegen das Project upzudaten");
                Assert.AreSame(myResult, resultToCheck, "Es wird nicht das übergebene myresult zurückgegeben");
                Assert.AreEqual(myResultCheck, myResult, "myresult wurde fälschlicherweiße manipuliert");
                Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");
                // Two items are expected, one for each port; the texts must not be sent in this
                // case.
                Assert.AreEqual(2, projectStub.updateList.Count, "Es wurden zuviele oder zu wenige PassivePorts gegen das Project upgedated");
                // For every port, this checks both conditions: its Status was merged exactly once,
                // and the port itself was sent to the project exactly once.
                foreach (PassivePort port in cut.Ports)
                {
                    bool isChanged = false;
                    foreach (Status objS in StatusObj.TestStatusList)
                    {
                        if (Object.ReferenceEquals(objS, port.Status))
                        {
                            Assert.IsFalse(isChanged, "Ein PassivePort Status wurde mehrmals gemerged");
                            isChanged = true;
                        }
                    }
                    Assert.IsTrue(isChanged, "ein PassivePort Status wurde nicht gemerget");

                    bool update = false;
                    foreach (iDataItem item in projectStub.updateList)
                    {
                        if (Object.ReferenceEquals(port, item))
                        {
                            Assert.IsFalse(update, "Ein PassivePort wurde mehrmals upgedated");
                            update = true;
                        }
                    }
                    Assert.IsTrue(update, "ein PassivePort wurde nicht upgedated");
                }
                #endregion

                #region "..Testfall: Normales Update: Normale Werte: NewItemAdded hat sich verändert: weshalb ... Ports ... Texts ... gemergt werden müssen.."
                // Normale Settings wie bei diesem Update-Fumktionsaufruf
                myResult = new UpdateResult();
                mergedResult = new UpdateResult();

                cut = new PassiveCombinationInput(baseObject);

                projectStub = new ProjectStub();
                cut.Project = projectStub;
                StatusObj = new StatusStub();
                cut._Status = StatusObj;

                // Möglicherweise wurde ein neuer Port angelegt > Soll in die DB geschrieben werden.
                myResult.NewItemAdded = true;
                // NewItemAdded alone sends texts and then ports, but merges no statuses.
                resultToCheck = cut.UpdateHelperPost_This(myResult, mergedResult);
                myResultCheck = new UpdateResult();
                myResultCheck.NewItemAdded = true;
                // The expected result adds only the event flag to NewItemAdded; the shared stub
                // result merged in carries no flags.
                myResultCheck.FireEvent_CombinationInputListChanged = true;
                Assert.AreEqual(0, projectStub.countUpdate, "Obwohl keine Einzelupdate benutzt werden soll wurde Update(iDataItem itemToUpdate) aufgerufen");
                // Two batch calls are expected: one from the text branch and one from the combined
                // port branch.
                Assert.AreEqual(2, projectStub.countUpdateList, "Update(iDataItem[] itemsToUpdate) muß zweimal aufgerufen werden, einmal um die PassivePort gegen das Project upzudaten und zum zweiten mal um die PassiveTexts upzudaten");
                Assert.AreSame(myResult, resultToCheck, "Es wird nicht das übergebene myresult zurückgegeben");
                Assert.AreEqual(myResultCheck, myResult, "myresult wurde fälschlicherweiße manipuliert");
                Assert.AreEqual(new UpdateResult(), mergedResult, "mergedResult wurde fälschlicherweiße manipuliert");
                // 4 is the 2 texts plus the 2 ports, each sent once.
                Assert.AreEqual(4, projectStub.updateList.Count, "Es wurden zuviele oder zu wenige DataItems gegen das Project upgedated");

                foreach (PassivePort port in cut.Ports)
                {
                    bool update = false;
                    foreach (iDataItem item in projectStub.updateList)
                    {
                        if (Object.ReferenceEquals(port, item))
                        {
                            Assert.IsFalse(update, "Ein PassivePort wurde mehrmals upgedated");
                            update = true;
                        }
                    }
                    Assert.IsTrue(update, "ein PassivePort wurde nicht upgedated");
                }
                // Like the port check above, each text must appear in the recorded update list
                // exactly once, matched by reference.
                foreach (PassiveText port in cut.Texts)
                {
                    bool update = false;
                    foreach (iDataItem item in projectStub.updateList)
                    {
                        if (Object.ReferenceEquals(port, item))
                        {
                            Assert.IsFalse(update, "Ein PassiveText wurde mehrmals upgedated");
                            update = true;
                        }
                    }
                    Assert.IsTrue(update, "ein PassiveText wurde nicht upgedated");
                }
                #endregion
            }           
            #endregion            
        }
        #endregion
    }
}
