/*
 * Builds one configuration group from a CONFIGGROUP row in a DataSet: its trigger is a
 * CONFIGBINARY row, and its elements are the CONFIGBINARY, CONFIGDECIMAL and CONFIGLIST rows that
 * share its CONFIGGROUP_Id. The constructor checks the row in a fixed order, raising a numbered
 * FE_ErrorException for the first failed check. It then fills the trigger, the group's own
 * position and a sorted element list. All row lookups go through getRowsForSelectedGroup, which
 * filters a table by CONFIGGROUP_Id. The nested NUnit fixture builds a small DataSet and checks
 * the error codes, trigger, element order, Find and Position against it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.FileContainer;
using System.Data;
using NUnit.Framework;
namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    /// <summary>
    /// Id and Owner come from a wrapped BaseIdObject. Trigger, Position and Elements are set once
    /// by the constructor and are not changed afterwards.
    /// </summary>
    public class ConfigGroup : IConfigGroup
    {
        /// <summary>
        /// Static, so the manifest resource stream is opened once for the type and shared by the
        /// ErrorConfig of every instance.
        /// </summary>
        private static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Every error this class raises is built from this config, so codes 1 to 5 below are read
        /// against it; the tests expect errors with the same 139 as third argument.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 139);

        /// <summary>
        /// The fileContainer is passed only to ConfigDezimal elements; the tests pass null for both
        /// owner and fileContainer.
        /// </summary>
        public ConfigGroup(IBaseIdObject owner, DataRow dataRow, iFileContainer fileContainer)
        {
            try
            {
                // A failure in the base object is rethrown as error 1 with the original exception
                // as the inner error, so callers see one error source.
                standartBaseIdObject = new BaseIdObject(owner, dataRow);
            }
            catch (FE_ErrorException err)
            {
                throw new FE_ErrorException(new Error(_EC, 1, 1
                    , err));
            }
            // The checks run in this order and the first failure wins: table name (3), TRIGGER
            // column (2), trigger row in this group (4), trigger is binary (5). The later checks
            // read CONFIGGROUP_Id and TRIGGER, so they depend on the earlier ones passing.
            if (dataRow.Table.TableName == "CONFIGGROUP")
            {
                if (dataRow.Table.Columns.Contains("TRIGGER"))
                {
                    // A trigger id that exists only in CONFIGDECIMAL, or in CONFIGBINARY under
                    // another group or none, fails here with error 4; the constructor test expects
                    // error 4 for a decimal trigger.
                    if (triggerBelongsToGroup(dataRow))
                    {
                        if (triggerIsBinary(dataRow))
                        {
                            // setTrigger runs before createElementList; the trigger is kept out of
                            // _Elements, so it appears only through the Trigger property.
                            setTrigger(owner, dataRow);
                            setPosition(owner, dataRow);
                            createElementList(fileContainer, owner, dataRow);
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(_EC, 5, 1));
                        }
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_EC, 4, 1));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 2, 1));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, 3, 1));
            }
        }

        //###################################### Properties und Methods ###########################################
        public IConfigBinary Trigger
        {
            // Holds the first CONFIGBINARY row of this group whose ID equals the TRIGGER value.
            get { return _Trigger; }
        }

        public int Position
        {
            get { return _Position; }
        }

        public IAppConfigElement[] Elements
        {
            // ToArray returns a new array on each call, so changing it does not change the group;
            // the element objects inside are the same instances, which the Find test relies on.
            get { return _Elements.ToArray(); }
        }

        public string Id
        {
            get
            {
                return standartBaseIdObject.Id;
            }
        }

        public bool Invert
        {
            get
            {
                // Always false for a group.
                return false;
            }
        }

        public IBaseIdObject Owner
        {
            get
            {
                return standartBaseIdObject.Owner;
            }
        }

        /// <summary>
        /// Looks first at the group's own Id, then at the elements in sorted order, returning the
        /// first match. The trigger is not in _Elements, so its Id gives null here unless it equals
        /// the group Id.
        /// </summary>
        public IBaseIdObject Find(string Id)
        {
            if (this.Id == Id)
            {
                return this;
            }
            else if (_Elements != null)
            {
                foreach (IAppConfigElement element in _Elements)
                {
                    if (element.Id == Id)
                        return element;
                }
            }
            return null;
        }

        //###################################### Felder ##########################################################

        private BaseIdObject standartBaseIdObject;
        public IAppConfigElement m_IAppConfigElement;
        public ConfigBinary m_ConfigBinary;

        private ConfigBinary _Trigger; 
        /// <summary>
        /// Filled by createElementList with every non-trigger element of the group, then sorted by
        /// Position.
        /// </summary>
        private List<IAppConfigElement> _Elements;
        /// <summary>
        /// -1 means no usable GROUPPOS on the group row.
        /// </summary>
        private int _Position;

        //###################################### Subroutines ##########################################################
        private bool triggerIsBinary(DataRow dataRow)
        {            
            // Both casts throw if CONFIGGROUP_Id is not an int or TRIGGER is not a string, for
            // example DBNull.
            int selectedGroup = (int)dataRow["CONFIGGROUP_Id"];
            string triggerId = (string)dataRow["TRIGGER"];
            DataSet ds = dataRow.Table.DataSet;
            // Returns true as soon as one binary row of this group has the trigger's ID.
            EnumerableRowCollection<DataRow> configGroupElements = getRowsForSelectedGroup(selectedGroup, ds.Tables["CONFIGBINARY"]);

                foreach (DataRow row in configGroupElements)
                {
                    if ((string)row["ID"] == triggerId)
                    {
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// Finds CONFIGBINARY rows in the same group as the group row and with an ID equal to its
        /// TRIGGER, and returns true on the first such row.
        /// </summary>
        private bool triggerBelongsToGroup(DataRow dataRow)
        {
            {
                int selectedGroup = (int)dataRow["CONFIGGROUP_Id"];
                string triggerId = (string)dataRow["TRIGGER"];
                DataSet ds = dataRow.Table.DataSet;
                // Rows with a DBNull CONFIGGROUP_Id are excluded before the int cast, so
                // unassigned binaries never match. With the test data, group 0 with trigger
                // Group1-Binwert2 matches the row with CONFIGGROUP_Id 0.
                var configGroupElements = from row in ds.Tables["CONFIGBINARY"].AsEnumerable()
                                          where (row["CONFIGGROUP_Id"] != DBNull.Value && (int)row["CONFIGGROUP_Id"] == selectedGroup)
                                                                && (string)row["ID"] == triggerId
                                          select row;

                foreach (DataRow row in configGroupElements)
                {
                    // A row can only reach here after the where clause cast its CONFIGGROUP_Id to
                    // int, so the first row from the query returns true.
                    if (row["CONFIGGROUP_Id"].GetType() == typeof(int))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// GROUPPOS is optional on the group row. A missing column, DBNull or text that does not
        /// parse as an int leaves _Position at -1; for example "42" gives 42 and "abc" gives -1.
        /// </summary>
        private void setPosition(IBaseIdObject owner, DataRow dataRow)
        {
            _Position = -1;
            if (dataRow.Table.Columns.Contains("GROUPPOS") && dataRow["GROUPPOS"] != DBNull.Value)
            {
                int pos;
                // The cast to string assumes GROUPPOS holds text, as in the tests, where the
                // column is added with typeof(string).
                if (int.TryParse((string)dataRow["GROUPPOS"], out pos))
                {
                    _Position = pos;
                }
            }
        }

        /// <summary>
        /// Only the first binary row with a matching ID is used; the loop stops there, so a
        /// duplicate ID in the same group is ignored.
        /// </summary>
        private void setTrigger(IBaseIdObject owner, DataRow dataRow)
        {
            int selectedGroup = (int)dataRow["CONFIGGROUP_Id"];
            string triggerId = (string)dataRow["TRIGGER"];
            DataSet ds = dataRow.Table.DataSet;
            EnumerableRowCollection<DataRow> configGroupElements = getRowsForSelectedGroup(selectedGroup, ds.Tables["CONFIGBINARY"]);

                foreach (DataRow row in configGroupElements)
                {
                    if ((string)row["ID"] == triggerId)
                    {
                        _Trigger = new ConfigBinary(owner, row);
                        break;
                    }
                }
        }

        /// <summary>
        /// Collects the group's elements from three tables in turn (binaries, decimals, lists),
        /// then sorts them. A table that is missing or has no CONFIGGROUP_Id column yields null
        /// from getRowsForSelectedGroup and is skipped.
        /// </summary>
        private void createElementList(iFileContainer fileContainer, IBaseIdObject owner, DataRow dataRow)
        {
            // A new list on each call, so the list holds only rows of the current group.
            _Elements = new List<IAppConfigElement>();
            int selectedGroup = (int)dataRow["CONFIGGROUP_Id"];
            string triggerId = (string)dataRow["TRIGGER"];
            DataSet ds = dataRow.Table.DataSet;
            EnumerableRowCollection<DataRow> configGroupElements; 
            #region Add all ConfigBinaries for this group
            //Query Linq-To-Datasets
            configGroupElements = getRowsForSelectedGroup(selectedGroup, ds.Tables["CONFIGBINARY"]);
            if (configGroupElements != null)
            {
                foreach (DataRow row in configGroupElements)
                {
                    // The trigger row is excluded so it is not both Trigger and an element; for
                    // group 0 of the test data this drops Group1-Binwert2 and keeps Binwert1 and
                    // Binwert3.
                    if ((string)row["ID"] != triggerId)
                    {
                        ConfigBinary cb = new ConfigBinary(owner, row);
                        _Elements.Add(cb);
                    }
                }
            }
            #endregion
            #region Add all ConfigDecimals for this group
            //Query Linq-To-Datasets
            {
                configGroupElements = getRowsForSelectedGroup(selectedGroup, ds.Tables["CONFIGDECIMAL"]);
                if (configGroupElements != null)
                {
                    foreach (DataRow row in configGroupElements)
                    {
                        // Decimals are the only elements that take the fileContainer.
                        ConfigDezimal cb = new ConfigDezimal(owner, row, fileContainer);
                        _Elements.Add(cb);
                    }
                }
            }
            #endregion
            #region Add all configlist elements for this group
            {
                configGroupElements = getRowsForSelectedGroup(selectedGroup, ds.Tables["CONFIGLIST"]);
                if (configGroupElements != null)
                {
                    foreach (DataRow row in configGroupElements)
                    {
                        ConfigList cList = new ConfigList(owner, row);
                        _Elements.Add(cList);
                    }
                }
            }
            #endregion
            #region Sorting
            // List.Sort is not stable, so elements with equal Position, for example two with -1,
            // may end up in any order relative to each other.
            _Elements.Sort(CompareIAppConfigElements);
            #endregion

        }

        /// <summary>
        /// Sorts ascending by Position, with -1 after every other value. Example: positions 4, -1,
        /// 1 sort to 1, 4, -1. Two elements with the same position, including two with -1, compare
        /// as equal.
        /// </summary>
        public int CompareIAppConfigElements(IAppConfigElement a, IAppConfigElement b)
        {
            if (a.Position == b.Position)
            {
                return 0;
            }
            else if (a.Position == -1)
            {
                // a has no position, b has one, so a goes after b.
                return 1;
            }
            else if (b.Position == -1)
            {
                return -1;
            }
            else if (a.Position > b.Position)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        #region
        /// <summary>
        /// Returns a deferred LINQ query, so the table is read again each time the result is
        /// enumerated. Returns null when the table is absent or has no CONFIGGROUP_Id column, so
        /// callers must check for null before looping.
        /// </summary>
        private static EnumerableRowCollection<DataRow> getRowsForSelectedGroup(int selectedGroup, DataTable dataTable)
        {
            EnumerableRowCollection<DataRow> allRows;
            if (dataTable != null && dataTable.Columns.Contains("CONFIGGROUP_Id"))
            {
                // The DBNull test comes before the int cast; rows with no group are skipped
                // instead of throwing.
                allRows = from row in dataTable.AsEnumerable()
                          where row["CONFIGGROUP_Id"] != DBNull.Value 
                                    && (int)row["CONFIGGROUP_Id"] == selectedGroup
                          select row;
                return allRows;
            }
            return null;
        }
        #endregion

        #region Tests
        /// <summary>
        /// Each test builds its own DataSet through generateDataSet, because some tests change rows
        /// or add columns.
        /// </summary>
        [TestFixture]
        public class Test_ConfigGroup
        {
            /// <summary>
            /// generiert ein Dataset mit einigen, hoffentlich, aussagekrätigen Werten.
            /// <para/>
            /// Jedes mal aufs Neue, so dass sich die angewendete Funktion nichts veräntert und 
            /// somit beeinflußt.
            /// </summary>
            /// <returns></returns>
            private DataSet generateDataSet()
            {
                DataSet testDataSet = new DataSet();
                #region DataTables anlegen
                // Datatable für die CONFIGGROUPS anlegen
                DataTable configgroups = new DataTable("CONFIGGROUP");
                configgroups.Columns.Add("CONFIGGROUP_Id", typeof(int));
                configgroups.Columns.Add("ID", typeof(string));
                configgroups.Columns.Add("TRIGGER", typeof(string));
                // Three groups with ids 0, 1 and 2; each TRIGGER names a CONFIGBINARY row of the
                // same group.
                configgroups.Rows.Add(0, "Cyvofen_Id_Object-Group1", "Cyvofen_Id_Object-Group1-Binwert2");
                configgroups.Rows.Add(1, "Cyvofen_Id_Object-Group2", "Cyvofen_Id_Object-Group2-Binwert1");
                configgroups.Rows.Add(2, "Cyvofen_Id_aGroup2", "Cyvofen_Id_somebinaryvalue");
                testDataSet.Tables.Add(configgroups);

                // Datatable für die CONFIGBINARIES anlegen
                DataTable configbinarys = new DataTable("CONFIGBINARY");
                configbinarys.Columns.Add("ID", typeof(string));
                configbinarys.Columns.Add("ADDRESS", typeof(string));
                configbinarys.Columns.Add("DEFAULT", typeof(string));
                configbinarys.Columns.Add("GROUPPOS", typeof(string));
                configbinarys.Columns.Add("CONFIGGROUP_Id", typeof(int));
                // The first binary has no group and serves as an invalid trigger. Empty GROUPPOS
                // strings do not parse as ints.
                configbinarys.Rows.Add("Cyvofen_Id_Object-gehoertzukeinergroup", "18", "true", "", DBNull.Value);
                configbinarys.Rows.Add("Cyvofen_Id_Object-Group1-Binwert1", "18", "true", "", (int)0);
                configbinarys.Rows.Add("Cyvofen_Id_Object-Group1-Binwert2", "18", "true", "4", (int)0);
                configbinarys.Rows.Add("Cyvofen_Id_Object-Group1-Binwert3", "18", "true", "5", (int)0);
                configbinarys.Rows.Add("Cyvofen_Id_Object-Group2-Binwert1", "18", "true", "3", (int)1);
                configbinarys.Rows.Add("Cyvofen_Id_somebinaryvalue", "18", "true", "1", 2);
                configbinarys.Rows.Add("Cyvofen_Id_someotherbinaryvalue", "18", "true", "2", 2);
                testDataSet.Tables.Add(configbinarys);

                // Datatable für die CONFIGDECIMAL anlegen
                DataTable configdecimals = new DataTable("CONFIGDECIMAL");
                configdecimals.Columns.Add("ID", typeof(string));
                configdecimals.Columns.Add("ADDRESS", typeof(string));
                configdecimals.Columns.Add("DEFAULT", typeof(string));
                configdecimals.Columns.Add("MAX", typeof(string));
                configdecimals.Columns.Add("MIN", typeof(string));
                configdecimals.Columns.Add("GROUPPOS", typeof(string));
                configdecimals.Columns.Add("CONFIGGROUP_Id", typeof(int));
                configdecimals.Rows.Add("Cyvofen_Id_Object_dezimalgehoertnirgendsdazu", "18", "345", "1000", "200", "", DBNull.Value);
                configdecimals.Rows.Add("Cyvofen_Id_Object-Group1-decimal1", "18", "345", "1000", "200", "1", (int)0);
                configdecimals.Rows.Add("Cyvofen_Id_Object-Group1-decimal2", "18", "345", "1000", "200", "6", (int)0);
                configdecimals.Rows.Add("Cyvofen_Id_Object-Group2-decimal1", "18", "345", "1000", "200", "2", (int)1);
                testDataSet.Tables.Add(configdecimals);

                // Datatable für die CONFIGLIST anlegen
                DataTable configlist = new DataTable("CONFIGLIST");
                configlist.Columns.Add("CONFIGLIST_Id", typeof(int));
                configlist.Columns.Add("ID", typeof(string));
                configlist.Columns.Add("ADDRESS", typeof(string));
                configlist.Columns.Add("DEFAULT", typeof(string));
                configlist.Columns.Add("GROUPPOS", typeof(string));
                configlist.Columns.Add("CONFIGGROUP_Id", typeof(int));
                configlist.Rows.Add((int)0, "Cyvofen_Id_Object-Group1-ConfigList1", "42", "Cyvofen_Id_ConfigList1-Element2", "2", (int)0);
                // DBNull GROUPPOS on these list rows tests elements with no position; the last row
                // has no group, so no group collects it.
                configlist.Rows.Add((int)1, "Cyvofen_Id_Object-Group2-ConfigList1", "43", "Cyvofen_Id_ConfigList-Element1", DBNull.Value, (int)1);
                configlist.Rows.Add((int)2, "Cyvofen_Id_Object-ConfigList3", "44", "Cyvofen_Id_ConfigList3-Element1", DBNull.Value, DBNull.Value);
                testDataSet.Tables.Add(configlist);

                // Datatable für die CONFIGLISTELEMENTE anlegen
                DataTable configListEelement = new DataTable("CONFIGLISTELEMENT");
                configListEelement.Columns.Add("ID", typeof(string));
                configListEelement.Columns.Add("VALUE", typeof(string));
                configListEelement.Columns.Add("CONFIGLIST_Id", typeof(int));
                configListEelement.Rows.Add("Cyvofen_Id_Object-Group1-ConfigList1-Element1", "10", (int)0);
                configListEelement.Rows.Add("Cyvofen_Id_Object-Group1-ConfigList1-Element2", "20", (int)0);
                configListEelement.Rows.Add("Cyvofen_Id_Object-Group1-ConfigList1-Element3", "30", (int)0);
                configListEelement.Rows.Add("Cyvofen_Id_Object-Group1-ConfigList2-Element1", "40", (int)1);
                configListEelement.Rows.Add("Cyvofen_Id_Object-ConfigList2-Element1", "50", (int)2);
                testDataSet.Tables.Add(configListEelement);
                #endregion
                return testDataSet;
            }
            #region Konstruktor
            /// <summary>
            /// testet alle Standartfälle eines Konstruktors
            /// </summary>
            [Test]
            public void Test_ConfigGroup_Constructor()
            {
                DataSet testDataSet = generateDataSet();
                DataRow row = testDataSet.Tables["CONFIGGROUP"].Rows[0];

                // The shared helpers get the error each case should produce: 3 for a wrong table
                // name, 1 for a failing base object, 2 for a missing TRIGGER column.
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_WrongTableName(typeof(ConfigGroup), row
                                            , new Error(3, 1, 139));
                BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Constructor(typeof(ConfigGroup), row
                            , new Error(1, 1, 139));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(typeof(ConfigGroup), row, "TRIGGER"
                             , new Error(2, 1, 139));
                //Häng es an einer Gruppe auf, die nicht zu der Group gehört, so dass er Exception schmeissen muss
                {
                    // Changing the TRIGGER cell also changes row, since row is Rows[0] of the same
                    // table.
                    testDataSet.Tables["CONFIGGROUP"].Rows[0]["TRIGGER"] = "Cyvofen_Id_Object-gehoertzukeinergroup";
                    bool ex = false;
                    try
                    {
                        new ConfigGroup(null, row, null);
                    }
                    catch (Exception e)
                    {
                        ex = true;
                        FE_ErrorException fe = e as FE_ErrorException;
                        Assert.NotNull(fe, "Exception ist keine Cyvofen Exception");
                        ErrorTestFramework.TestErrorWithInnerError(fe.error
                                    , null, new Error(4, 1, 139));
                    }
                    Assert.IsTrue(ex, "trotz in der Group nicht vorhandenem Trigger wurde keine Exception ausgelößt");
                }
                //Häng es an einer Groupe mit einem ConfigDecimal, so dass es eine Exception schmeissen muss
                {
                    // The decimal is in group 0 but not in CONFIGBINARY, so the group check fails
                    // first and error 4, not 5, is expected.
                    testDataSet.Tables["CONFIGGROUP"].Rows[0]["TRIGGER"] = "Cyvofen_Id_Object-Group1-decimal1";
                    bool ex = false;
                    try
                    {
                        new ConfigGroup(null, row, null);
                    }
                    catch (Exception e)
                    {
                        ex = true;
                        FE_ErrorException fe = e as FE_ErrorException;
                        Assert.NotNull(fe, "Exception ist keine Cyvofen Exception");
                        ErrorTestFramework.TestErrorWithInnerError(fe.error
                                    , null, new Error(4, 1, 139));
                    }
                    Assert.IsTrue(ex, "obwohl Trigger nicht vom Typ ConfigBinary ist wurde keine Exception ausgelößt");
                }
                #region Test der Reihenfolge
                // A fresh DataSet undoes the TRIGGER changes above; all three groups must build
                // without an exception.
                testDataSet = generateDataSet();
                ConfigGroup tmp = new ConfigGroup(null, testDataSet.Tables["CONFIGGROUP"].Rows[0], null);
                tmp = new ConfigGroup(null, testDataSet.Tables["CONFIGGROUP"].Rows[1], null);
                tmp = new ConfigGroup(null, testDataSet.Tables["CONFIGGROUP"].Rows[2], null);
                #endregion
            }
            /// <summary>
            /// Rebuilds the expected element order with stable OrderBy. Non-trigger binaries,
            /// decimals and lists of the group are concatenated, and a missing or unparsable
            /// GROUPPOS becomes int.MaxValue, so such elements go last, as -1 does in
            /// CompareIAppConfigElements. For group 0 this gives decimal1 (1), ConfigList1 (2),
            /// Binwert3 (5), decimal2 (6), Binwert1.
            /// </summary>
            private dynamic elementQuery(DataSet ds, int selectedGroup, String triggerId)
            {
                int tmp = 0;
                // The shared tmp variable is only an out target; each TryParse result is read at
                // once in the same expression.
                var result = ds.Tables["CONFIGBINARY"].AsEnumerable().Where<DataRow>(b => (b["CONFIGGROUP_Id"] != DBNull.Value 
                                    && (int)b["CONFIGGROUP_Id"] == selectedGroup) && (string)b["ID"] != triggerId).Select(b => new
                                {
                                    id = (string)b["ID"],
                                    //hier wird die Select-List-Ordnung durchgeführt: Je niedriger wert, desto weiter nach vorne kommet das Element
                                    groupPos = b["GROUPPOS"] != DBNull.Value ? int.TryParse((string)b["GROUPPOS"], out tmp) ? tmp : int.MaxValue
                                                                                : int.MaxValue
                                }).Concat(ds.Tables["CONFIGDECIMAL"].AsEnumerable().Where<DataRow>(d => d["CONFIGGROUP_Id"] != DBNull.Value 
                                     && (int)d["CONFIGGROUP_Id"] == selectedGroup)
                                     .Select(d => new
                                {
                                    id = (string)d["ID"],
                                    groupPos = d["GROUPPOS"] != DBNull.Value ? int.TryParse((string)d["GROUPPOS"], out tmp) ? tmp : int.MaxValue
                                                                                : int.MaxValue
                                })).Concat(ds.Tables["CONFIGLIST"].AsEnumerable()
                                                    .Where<DataRow>(l => l["CONFIGGROUP_Id"] != DBNull.Value 
                                                        && (int)l["CONFIGGROUP_Id"] == selectedGroup)
                                                    .Select(l => new
                                {
                                    id = (string)l["ID"],
                                    groupPos = l["GROUPPOS"] != DBNull.Value ? int.TryParse((string)l["GROUPPOS"], out tmp) ? tmp : int.MaxValue
                                                                                : int.MaxValue
                                }));
                // Returned as dynamic because the element type is anonymous; callers read id
                // through dynamic binding.
                result = result.OrderBy(p => p.groupPos);
                return result;
            }
            [Test]
            public void Test_ConfigGroup_Elements()
            {
                DataSet testDataSet = generateDataSet();

                // hier bin ich der Function nun so weit gefolgt, dass ich die Ids der Elements überprüfe, die der Enumeratoren zurückgibt
                // oh man, dafür "ganz leicht" durch die Sortierung hier einen dynanischen anonymen typen "rekonstruieren" mit id und ein konstanter schlüssel für die CONFIGGROUP und TRIGGER
                // dann identifiziere ich die Group und das besondere
                foreach (DataRow dbrow in testDataSet.Tables["CONFIGGROUP"].Rows)
                {
                    // Builds each of the three test groups and compares its Elements, position by
                    // position, with elementQuery.
                    ConfigGroup cg = new ConfigGroup(null, dbrow, null);
                    int selectedGroup = (int)dbrow["CONFIGGROUP_Id"];
                    string triggerId = (string)dbrow["TRIGGER"];
                    int arrpos = 0;
                    // und jetzt hier muss ich gegen die Eenumeratoren testen:
                    foreach (dynamic p in elementQuery(testDataSet, selectedGroup, triggerId))
                    {
                        // Elements is called again on each pass, so a new array is created each
                        // time, with the same element order.
                        Assert.AreEqual(p.id, cg.Elements[arrpos].Id
                                        , "Die Id des elements an Arrayposition " + arrpos + " entsricht nicht dem erwarteten Element");
                        arrpos++;
                    }
                    // Checks the count after the loop, so extra elements in the group fail even
                    // when every expected one matched.
                    Assert.AreEqual(arrpos, cg.Elements.Length, "Zuviele Elemente in der ElementListe");
                }
            }
            [Test]
            public void Test_ConfigGroup_Trigger()
            {
                DataSet testDataSet = generateDataSet();
                foreach (DataRow dbrow in testDataSet.Tables["CONFIGGROUP"].Rows)
                {
                    ConfigGroup cg = new ConfigGroup(null, dbrow, null);
                    // Trigger Id must equal the TRIGGER value, for example Group1-Binwert2 for
                    // group 0.
                    Assert.AreEqual((string)dbrow["TRIGGER"], cg.Trigger.Id, "Trigger hat nicht die im Dataset angegebene Id");
                }
            }
            [Test]
            public void Test_ConfigGroup_Find()
            {
                DataSet testDataSet = generateDataSet();
                DataRow row = testDataSet.Tables["CONFIGGROUP"].Rows[0];
                // generische Tests
                BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Find(typeof(ConfigGroup), row);

                ConfigGroup cg = new ConfigGroup(null, row, null);
                int selectedGroup = (int)row["CONFIGGROUP_Id"];
                string triggerId = (string)row["TRIGGER"];
                int arrpos = 0;
                foreach (dynamic p in elementQuery(testDataSet, selectedGroup, triggerId))
                {
                    // AreSame checks reference identity, so Find must return the same element
                    // object that Elements holds, not an equal copy.
                    Assert.AreSame(cg.Elements[arrpos], cg.Find(p.id));
                    arrpos++;
                }
            }
            #endregion
            [Test]
            public void Test_ConfigGroup_Position()
            {
                DataSet testDataSet = generateDataSet();
                ConfigGroup cg;
                // Testfall für die Column überhaupt nicht vorhanden
                cg = new ConfigGroup(null, testDataSet.Tables["CONFIGGROUP"].Rows[0], null);
                // The CONFIGGROUP table from generateDataSet has no GROUPPOS column, so Position
                // must be -1.
                Assert.AreEqual(-1, cg.Position, "Ein fehlen der Spalte Position wurde nicht als -1 in der property zurückgegeben");
                // testfall, wenn column vorhanden, aber Field leer ist
                testDataSet.Tables["CONFIGGROUP"].Columns.Add("GROUPPOS", typeof(string));
                // The new column is DBNull in every existing row, which must also give -1.
                cg = new ConfigGroup(null, testDataSet.Tables["CONFIGGROUP"].Rows[0], null);
                Assert.AreEqual(-1, cg.Position, "DBNull in der Spalte Position wurde nicht als -1 in der property zurückgegeben");
                DataRow row = testDataSet.Tables["CONFIGGROUP"].Rows[0];
                // Each value is stored as text, as setPosition expects, and read back unchanged,
                // up to 65000.
                foreach (int i in new int[] { 1, 42, 65000 })
                {
                    row["GROUPPOS"] = i.ToString();
                    cg = new ConfigGroup(null, row, null);
                    Assert.AreEqual(i, cg.Position, "Die Position entspricht nicht der Position im Dataset");
                }
            }
        }
        #endregion

    }
}
