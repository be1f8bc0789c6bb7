namespace Cyvofen.Fmsc.BaseObjects
{
    using Cyvofen.Core.Errorhandling;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Graphic;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using NUnit.Framework;

    /// <summary>
    ///  Klasse BasePosition
    /// </summary>
    public class BasePosition : iBasePosition
    {
        #region Attribute
        /// <summary>
        /// Der Strean mit den Textdefinitionen des Tracefile-Eintrages.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Referenz auf aktuellen Owner
        /// </summary>
        private IBaseIdObject _Owner;

        /// <summary>
        /// Referenz auf DATA_TABLE und POSITION_ROW
        /// </summary>
        private DataRow _PositionRow;
        #endregion // Attribute

        #region ErrorHandling
        /// <summary>
        /// Error Meldungen
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 94u);
        #endregion // ErrorHandling

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="BasePosition" /> class.
        /// </summary>
        /// <param name="owner">current Owner.</param>
        /// <param name="positionRow">current position row.</param>
        public BasePosition(IBaseIdObject owner, DataRow positionRow)
        {
            // IBaseIdObject owner muss vorhanden sein
            if (owner == null)
            {
                // Fehlermeldung > 9, INVALID_OWNER_REF
                throw (new FE_ErrorException(new Error(this._EC, 9u, 1u)));
            }

            // DataRow positionRow muss vorhanden sein
            if (positionRow == null)
            {
                // Fehlermeldung > 1, INVALID_TABLE_ROW
                throw (new FE_ErrorException(new Error(this._EC, 1u, 1u)));
            }

            // Tabelle der DataRow muss 'position' heissen
            if (positionRow.Table.TableName != "POSITION")
            {
                // Fehlermeldung > 2, MISSING_POSITION_TAG
                throw (new FE_ErrorException(new Error(this._EC, 2u, 1u)));
            }

            // Alle PreReadinessTestChecks ok > Parameter übernehmen
            this._Owner = owner;
            // The fields are set before the column checks, but a failed check throws out of the
            // constructor, so no instance with an unchecked row reaches the caller.
            this._PositionRow = positionRow;

            // Ist Spalte 'X' in der Positionstable enthalten
            if (this._PositionRow.Table.Columns.Contains("X"))
            {
                // dann Typ von POINT_X muss "$string" sein
                if (this._PositionRow["X"] is string)
                {
                    // 'TryParse' testet den Wert, OHNE Exception bei falschem Format
                    int posTestInt;

                    // int.TryParse uses the default integer style and the current culture, so
                    // "65000", "-1" and " 10 " with surrounding blanks pass, while "1.5", "" and
                    // "3000000000", which is beyond the int range, fail and raise code 5.
                    if (!int.TryParse((string)this._PositionRow["X"], out posTestInt))
                    {
                        // Fehlermeldung > POSITION_X_WRONG_FORMAT_NOT_INT
                        // String muss sich in int wandeln lassen
                        throw new FE_ErrorException(new Error(this._EC, 5u, 1u, new List<string>() { "POSITION", "X", "string", "int" })); 
                    }
                }
                else
                {
                    // Fehlermeldung > POSITION_X_WRONG_FORMAT_NOT_STRING
                    throw new FE_ErrorException(new Error(this._EC, 4u, 1u, new List<string>() { "POSITION", "X", "string" })); 
                }
            }
            else
            {
                // Fehlermeldung > POSITION_X_MISSING
                throw new FE_ErrorException(new Error(this._EC, 3u, 1u, new List<string>() { "POSITION", "X" })); 
            }
            
            // Ist Spalte 'Y' in der Positionstable enthalten
            if (this._PositionRow.Table.Columns.Contains("Y"))
            {
                // dann Typ von POINT_Y muss "$string" sein
                if (this._PositionRow["Y"] is string)
                {
                    // 'TryParse' testet den Wert, OHNE Exception bei falschem Format
                    int posTestInt;

                    // Same rule as for X. A non-integer Y raises code 8, so every X error is
                    // reported before any Y error.
                    if (!int.TryParse((string)this._PositionRow["Y"], out posTestInt))
                    {
                        // Fehlermeldung > POSITION_Y_WRONG_FORMAT_NOT_INT
                        // String muss sich in int wandeln lassen
                        throw new FE_ErrorException(new Error(this._EC, 8u, 1u, new List<string>() { "POSITION", "Y", "string", "int" })); 
                    }
                }
                else
                {
                    // Fehlermeldung > POSITION_Y_WRONG_FORMAT_NOT_STRING
                    throw new FE_ErrorException(new Error(this._EC, 7u, 1u, new List<string>() { "POSITION", "Y", "string" })); 
                }
            }
            else
            {
                // Fehlermeldung > POSITION_Y_MISSING
                throw new FE_ErrorException(new Error(this._EC, 6u, 1u, new List<string>() { "POSITION", "Y" })); 
            }

            // Ist Spalte 'Id' in der Positionstable enthalten
            if (this._PositionRow.Table.Columns.Contains("ID"))
            {
                // A DBNull value is not a string, so an ID cell left unset raises code 11 rather
                // than the empty-text code 12.
                if (this._PositionRow["ID"] is string)
                {
                    string strId = (string)this._PositionRow["ID"];

                    // Empty text gets its own code 12 before the pattern test, which would
                    // otherwise report it as code 13.
                    if ((strId == null) || (strId == string.Empty))
                    {
                        throw new FE_ErrorException(new Error(this._EC, 12u, 1u, new List<string>() { "POSITION", "ID" }));
                    }

                    // Regex: Muss mit 'Cyvofen_Id_' beginnen
                    // Danach bliebiger Text, der mit einem anderen Char als dem Punkt endet
                    Regex rCheckId = new Regex(@"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");
                    // The ID needs the prefix plus at least one closing letter or digit.
                    // "Cyvofen_Id_A" and "Cyvofen_Id_a.b" match. "Cyvofen_Id_" and "Cyvofen_Id_A."
                    // do not, and neither does any text with a blank or another character outside
                    // the set.
                    if (!rCheckId.IsMatch(strId))
                    {
                        throw new FE_ErrorException(new Error(this._EC, 13u, 1u, new List<string>() { "POSITION", "ID" }));
                    }
                }
                else
                {
                    // Fehlermeldung > POSITION_Id_WRONG_FORMAT
                    throw new FE_ErrorException(new Error(this._EC, 11u, 1u, new List<string>() { "POSITION", "ID", "string" }));
                }
            }
            else
            {
                // Fehlermeldung > POSITION_Id_MISSING
                throw new FE_ErrorException(new Error(this._EC, 10u, 1u, new List<string>() { "POSITION", "ID" }));
            }
        }
        #endregion // constructors

        #region properties
        /// <summary>
        /// Liefert die Koordinaten
        /// </summary>
        /// <value>Gibt die Koordinaten als Point zurück</value>
        /// <exception cref="FE_ErrorException">Fehler aus einer Operation</exception>
        public GridPoint Value
        {
            // The row is read again on every call, so a value written to the row after
            // construction reaches this getter without passing the constructor checks.
            // Convert.ToInt32 parses text with the current culture, the same as the TryParse in
            // the constructor.
            get
            {
                // hole die X,Y Werte aus der DATA_TABLE und POSITION_ROW
                int resX = Convert.ToInt32(this._PositionRow["X"]);
                // For row 1 of the test data, "65000" and "-1" give the point (65000, -1).
                int resY = Convert.ToInt32(this._PositionRow["Y"]);

                // erstelle einen neuen Punkt
                return new GridPoint(resX, resY);
            }
        }

        /// <summary>
        /// Liefert die Id des POSITION Elementes
        /// </summary>
        /// <value>Gibt die Id des POSITION Elementes als string zurück</value>
        /// <exception cref="FE_ErrorException">Fehler aus einer Operation</exception>
        public string Id
        {
            get
            {
                // Convert.ToString returns the stored ID text, which the constructor has checked
                // against the prefix pattern.
                return Convert.ToString(this._PositionRow["ID"]);
            }
        }

        /// <summary>
        /// Liefert den Owner des POSITION-Elementes
        /// </summary>
        /// <value>Gibt eine Referenz auf den Owner des POSITION-Elementes zurück</value>
        /// <exception cref="FE_ErrorException">Fehler aus einer Operation</exception>
        public IBaseIdObject Owner
        {
            get
            {
                return this._Owner;
            }
        }
        #endregion // properties

        #region methods
        /// <summary>
        /// Prüft, ob der Eintrag mit tagPointer in der Spalte column 
        /// in der POSITION-Table eindeutig (unique) ist
        /// </summary>
        /// <param name="positionTable">Tabelle mit Positionsangaben</param>
        /// <param name="column">Spalte mit Referenz auf die Position</param>
        /// <param name="tagPointer">Position</param>
        /// <returns>Eindeutigkeit der Position</returns>
        public static bool IsPositionEntryUnique(DataTable positionTable, string column, int tagPointer)
        {
            // The result starts as true, so an empty table or a tagPointer that never occurs
            // counts as unique.
            bool positionTagUnique = true;

            // Speichere alle positions auf die getagPointerd wird
            List<int> tagPointers = new List<int>();

            //  gehe alle Zeilen der POSITION-Table durch
            foreach (DataRow dataRow in positionTable.Rows) 
            {
                // Only cells that hold a boxed int are counted. A string "5", a long 5 or DBNull
                // never matches, even when it holds the same number.
                if (dataRow[column] is int && (int)dataRow[column] == tagPointer)
                {
                    // Füge die Position zu der List hinzu, wenn sie mit dem übergebenen tagPointer übereinstimmt
                    tagPointers.Add(tagPointer);
                }
            }
            
            // Wenn die Position mehr als einmal vorkommt, so kann sie nicht unique sein
            if (tagPointers.Count > 1)
            {
                // One hit still counts as unique, and only two or more make the entry non-unique.
                // For example, hits in rows 0 and 3 give Count 2 and the result false.
                positionTagUnique = false;
            }

            // Only the count of hits matters here. The list stores the same tagPointer value for
            // each hit.
            return positionTagUnique;
        }
        #endregion
        #region methoden(IAbtsId-haltig)
        /// <summary>
        /// Liefert eine Referenz auf ein POSITION-Element anhand der übergebenen Id
        /// </summary>
        /// <param name="id">ID nach welcher gesucht werden soll</param>
        /// <returns>Gibt eine Referenz auf ein POSITION-Element anhand der übergebenen Id zurück</returns>
        /// <exception cref="FE_ErrorException">Fehler aus einer Operation</exception>
        public IBaseIdObject Find(string id)
        {
            // Die aktuelle Position Id mit der übergebenen vergleichen
            IBaseIdObject res = null;

            // Wenn die Ids übereinstimmen, hole das aktuelle Objekt
            if (this.Id == id)
            {
                // The comparison is an exact, case-sensitive string match. "cyvofen_id_firstid"
                // does not find "Cyvofen_Id_FirstId".
                res = this;
            }

            // null means that this single position does not carry the requested ID. No other
            // object is searched.
            return res;
        }
        #endregion

        #region TestRegion
        /// <summary>
        /// Test Klasse für BasePosition
        /// </summary>
        [TestFixture]
        private class BasePositionTest
        {
            #region PrivateTestHilfsklassen
            /// <summary>
            /// Stub class für iBaseIdObject
            /// </summary>
            private class BaseIdObjectStub : IBaseIdObject
            {
                /// <summary>
                /// Gibt einen leeren string zurück
                /// </summary>
                /// 
                /// <value>Gibt einen leeren string zurück</value>
                public string Id
                {
                    // The stub returns an empty Id. Owner checks in the constructor only test for
                    // null, so any stub instance is accepted.
                    get { return ""; }
                }

                /// <summary>
                /// Gibt eine null-Referenz zurück
                /// </summary>
                /// 
                /// <value>Gibt eine null-Referenz zurück</value>
                public IBaseIdObject Owner
                {
                    // The stub has no owner of its own, so any owner chain ends here.
                    get { return null; }
                }

                /// <summary>
                /// Gibt eine null-Referenz zurück
                /// </summary>
                /// <param name="Id">Id nach welcher gesucht werden wird</param>
                /// <returns>Gibt eine null-Referenz zurück</returns>
                public IBaseIdObject Find(string Id)
                {
                    // Always null, so tests never depend on a search through the owner.
                    return null;
                }
            }
            #endregion

            #region generateTestDataSet
            /// <summary>
            /// Methode generateTestDataSet um eine Test-DataTable vom Typ POSITIION zu generieren
            /// </summary>
            /// <returns>Gibt eine Testtabelle vom Typ POSITION zurück</returns>
            private DataSet generateTestDataSet()
            {
                // A fresh DataSet per test, because several tests change columns and rows in
                // place.
                DataSet testDS = new DataSet();

                // Erzeuge eine TestDataTable mit dem Namen 'POSITION'
                DataTable positionTable = new DataTable("POSITION");

                // Füge Datencolumns hinzu
                positionTable.Columns.Add("X", typeof(string));
                // All three columns are typed as string, which is what the constructor requires
                // for X, Y and ID.
                positionTable.Columns.Add("Y", typeof(string));
                // Every ID below matches the prefix pattern, and all IDs are distinct, which the
                // Find test relies on.
                positionTable.Columns.Add("ID", typeof(string));

                // Füge Datenzeilen hinzu
                positionTable.Rows.Add(new object[] { "10", "20", "Cyvofen_Id_FirstId" });
                // Row 1 covers a value above the 16-bit range and a negative value, both of which
                // must still parse as int.
                positionTable.Rows.Add(new object[] { "65000", "-1", "Cyvofen_Id_SecondId" });
                // Rows 2 and 3 share the same coordinates but have different IDs. Coordinates
                // alone do not identify an entry.
                positionTable.Rows.Add(new object[] { "0", "0", "Cyvofen_Id_ThirdId" });
                positionTable.Rows.Add(new object[] { "0", "0", "Cyvofen_Id_FourthId" });

                // The table name must stay "POSITION", because the constructor rejects rows from
                // any other table.
                testDS.Tables.Add(positionTable);

                // Erzeuge eine TestDataTable mit dem Namen 'Wrong'
                DataTable testTable = new DataTable("Wrong");

                // Füge Datencolumns hinzu
                testTable.Columns.Add("Column1", typeof(string));
                // This table deliberately lacks X, Y and ID. Its name alone is enough to make the
                // constructor throw code 2.
                testTable.Columns.Add("Column2", typeof(string));

                // Füge Datenzeilen hinzu
                testTable.Rows.Add(new object[] { "1", "2" });

                // Both tables live in the same DataSet, so tests can fetch either one by name.
                testDS.Tables.Add(testTable);

                // The caller owns the returned DataSet and may change it freely.
                return testDS;
            }
            #endregion
            #region testMethodIdProperty
            /// <summary>
            /// Testmethode Test_BasePositon_Id
            /// </summary>
            [Test]
            public void Test_BasePositon_Id()
            {
                // Every row of the test data must construct without error. Any invalid row would
                // make this test throw.
                DataSet testDS = this.generateTestDataSet();

                // Each row checks that Id returns the stored text unchanged.
                foreach (DataRow dataRow in testDS.Tables["POSITION"].Rows)
                {
                    // Erzeuge die Referenz auf eine Position
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), dataRow);

                    // Teste ob der erzeugt Id String mit der im DataRow beschriebenen String übereinstimmt.
                    // Wenn nicht einzeln prüfen
                    Assert.AreEqual((string)dataRow["ID"], actBasePos.Id, "BaseProperty liefert falsche Id");
                }
            }
            #endregion
            #region testMethodOwnerProperty
            /// <summary>
            /// Testmethode Test_BasePosition_Owner
            /// </summary>
            [Test]
            public void Test_BasePosition_Owner()
            {
                // All owners share row 0, so only owner identity varies between the instances.
                DataSet testDS = this.generateTestDataSet();

                // Erzeuge eine Liste von BaseObjektOwnern
                List<IBaseIdObject> testIdList = new List<IBaseIdObject>();
                // Three separate stub instances, so AreSame can show that each position keeps
                // exactly the owner it was given.
                testIdList.Add(new BaseIdObjectStub());
                testIdList.Add(new BaseIdObjectStub());
                testIdList.Add(new BaseIdObjectStub());

                // A new BasePosition is created over the same row for each owner. A row is not
                // bound to one instance.
                foreach (IBaseIdObject dataObject in testIdList)
                {
                    // Erzeuge die Referenz auf eine Position
                    BasePosition actBasePos = new BasePosition(dataObject, testDS.Tables["POSITION"].Rows[0]);

                    // Teste ob das aggregierte Objekt dem Owner entspricht
                    // Wenn nicht einzeln prüfen
                    Assert.AreSame(dataObject, actBasePos.Owner, "BasePosition meldet nicht den korrekten Owner");
                }
            }   
            #endregion
            #region testMethodFind
            /// <summary>
            /// Testmethode Test_BasePositon_Find
            /// </summary>
            [Test]
            public void Test_BasePositon_Find()
            {
                // Each position is compared against every ID in the table, including its own.
                DataSet testDS = this.generateTestDataSet();

                // Iteriere über die Positions
                foreach (DataRow dataRow in testDS.Tables["POSITION"].Rows)
                {
                    // Erzeuge die Referenz auf eine Position
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), dataRow);

                    // Prüfe ob alle Ids korrekt durchsucht werden lassen
                    // Iteriere von den Positions
                    foreach (DataRow positionRow in testDS.Tables["POSITION"].Rows)
                    {
                        // Wenn die gesuchte Zeile entspricht, muss die eigene Referenz geliefert werden
                        // Wenn die gesuchte Zeile nicht der aktuellen Zeile entspricht, muss null geliefert werden
                        if ((string)positionRow["ID"] == (string)dataRow["ID"])
                        {
                            // Find must return the same reference, not an equal copy.
                            Assert.AreSame(actBasePos, actBasePos.Find((string)positionRow["ID"]), "BasePosition gibt bei gesuchter eigener Id nicht einen verweis auf sich selbst zurück");
                        }
                        else
                        {
                            // This relies on the test IDs being distinct. A duplicate ID would
                            // make Find return the instance here.
                            Assert.AreEqual(null, actBasePos.Find((string)positionRow["ID"]), "BasePosition gibt trotz falscher Id nicht null zurück");
                        } 
                    }
                }
            }
            #endregion
            #region testConstructorParameter
            /// <summary>
            /// Testmethode Test_BasePosition_Constructor
            /// </summary>
            [Test]
            public void Test_BasePosition_Constructor()
            {
                // Each failure case runs against the unchanged data, because these checks do not
                // modify the table.
                DataSet testDS = this.generateTestDataSet();

                // RowReference ungültig
                try
                {
                    // A null row with a valid owner must raise FE_ErrorException, code 1.
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), null);
                    Assert.Fail("Exception: Null-Pointer Übergabe > ungültig");
                }
                catch (Exception ex)
                {
                    // Assert.Fail itself throws an NUnit exception. The type check here is what
                    // makes a missing exception fail the test.
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // Owner fehlt
                try
                {
                    // A null owner is checked before the row, so it raises code 9 even though the
                    // row is valid.
                    BasePosition actBasePos = new BasePosition(null, testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Fehlende Exception: Null-Pointer Übergabe > ungültig");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // Falsche Tabelle in positionRow > muss aus der Tabelle POSITION stammen
                try
                {
                    // A row from a table not named "POSITION" is rejected before any column is
                    // inspected.
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["Wrong"].Rows[0]);
                    Assert.Fail("Exception: Übergabe einer DataRow einer falschen Tabelle");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }
            }
            #endregion
            #region testXTagParameter
            /// <summary>
            /// Testmethode Test_BasePosition_X
            /// </summary>
            [Test]
            public void Test_BasePosition_X()
            {
                DataSet testDS = this.generateTestDataSet();

                // X Spalte der Tabelle POSITION entfernen > muss vorhanden sein
                try
                {
                    // Without column X the constructor must stop at the first column check, code
                    // 3.
                    testDS.Tables["POSITION"].Columns.Remove("X");

                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-X > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // Datentyp X in POSITION geändert > Typ muss string sein
                try
                {
                    // The new float column is appended after Y and ID. Existing rows get DBNull
                    // there, which is not a string, so code 4 is expected.
                    testDS.Tables["POSITION"].Columns.Add("X", typeof(float));

                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-X > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // Datentyp X in POSITION zwar string aber, kein int-Wert > muss ein int-Wert sein
                testDS = this.generateTestDataSet();

                // The DataSet was rebuilt just before, so X is again a string column here and only
                // the content differs.
                try
                {
                    // "ungültig" is a string that int.TryParse rejects, so the constructor raises
                    // code 5.
                    testDS.Tables["POSITION"].Rows[0]["X"] = "ungültig";

                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-X > liefert keinen int-Wert");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }
            }
            #endregion
            #region testYTagParameter
            /// <summary>
            /// Testmethode Test_BasePosition_Y
            /// </summary>
            [Test]
            public void Test_BasePosition_Y()
            {
                // The Y tests repeat the X cases. X stays valid, so the checks get past X and
                // reach Y.
                DataSet testDS = this.generateTestDataSet();

                // Y Spalte der Tabelle POSITION entfernen > muss vorhanden sein
                try
                {
                    // Without column Y, X still passes first, and code 6 is raised.
                    testDS.Tables["POSITION"].Columns.Remove("Y");
                        
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-Y > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // Datentyp Y in POSITION geändert > Typ muss string sein
                try
                {
                    // As with X, the re-added column holds DBNull for existing rows, so code 7 is
                    // expected.
                    testDS.Tables["POSITION"].Columns.Add("Y", typeof(float));
                        
                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-Y > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }

                // The DataSet is rebuilt because the previous case left Y as a float column.
                testDS = this.generateTestDataSet();

                // Datentyp Y in POSITION zwar string aber, kein int-Wert > muss ein int-Wert sein
                try
                {
                    // X in row 0 stays "10", so the failure can only come from Y, code 8.
                    testDS.Tables["POSITION"].Rows[0]["Y"] = "ungültig";

                    BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);
                    Assert.Fail("Exception: Tabelle-POSITION > Spalte-Y > liefert keinen int-Wert");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
                }
            }
            #endregion
            #region testProjectCoordinates
            /// <summary>
            /// Testmethode Test_BasePosition_Row_0
            /// </summary>
            [Test]
            public void Test_BasePosition_Row_0()
            {
                DataSet testDS = this.generateTestDataSet();

                // Erzeuge eine Referenz auf die Projekteigenschaften hinter Row 0
                BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[0]);

                // Gerettete Werte müssen mit den Testwerten übereinstimmen
                Assert.AreEqual(10, actBasePos.Value.X, "X Position entspricht nicht der X Position im Dataset");
                // Each access to Value parses the row again. Both asserts read the same unchanged
                // row.
                Assert.AreEqual(20, actBasePos.Value.Y, "Y Position entspricht nicht der Y Position im Dataset");
            }

            /// <summary>
            /// Testmethode Test_BasePosition_Row_1
            /// </summary>
            [Test]
            public void Test_BasePosition_Row_1()
            {
                DataSet testDS = this.generateTestDataSet();

                // Erzeuge eine Referenz auf die Projekteigenschaften hinter Row 1
                BasePosition actBasePos = new BasePosition(new BaseIdObjectStub(), testDS.Tables["POSITION"].Rows[1]);

                // Gerettete Werte müssen mit den Testwerten übereinstimmen
                Assert.AreEqual(65000, actBasePos.Value.X, "X Position entspricht nicht der X Position im Dataset");
                // Checks that the negative value survives the round trip from string to int.
                Assert.AreEqual(-1, actBasePos.Value.Y, "Y Position entspricht nicht der Y Position im Dataset");
            }
            #endregion
        }
        #endregion
    }
}
