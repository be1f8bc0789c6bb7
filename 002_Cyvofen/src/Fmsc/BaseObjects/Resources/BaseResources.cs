/*
 * Wraps one row of a table named RESOURCE and exposes its ID, QUANTITY and TYPE cells through
 * iBaseResources, together with the device master that owns it. The constructor checks its input
 * in a fixed order: owner, row, table name, and then, for each column, that it exists, holds a
 * string and has a valid value. It throws on the first check that fails, with an Error built from
 * the shared ErrorConfig and an ErrIds code. Id, Quantity and Type read the stored row again on
 * each access and parse its text, so edits to the row after construction show through without the
 * checks being repeated. A nested NUnit fixture builds in-memory DataSets and asserts the class,
 * method and error ids of each failure, and that the properties return the row's current values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects.Resources
{
    /// <summary>
    /// Keeps no copies of the field values; the stored row is the only data source, so the caller
    /// keeps ownership of it and its current contents decide what the properties return.
    /// </summary>
    public class BaseResources : iBaseResources, IBaseIdObject
    {

#region parent and datarow_fields

        /// <summary>
        /// Set only by the constructor and non-null once it returns; the Owner property casts it on
        /// each read.
        /// </summary>
        private iBaseDeviceMaster _Owner = null;

        /// <summary>
        /// Reference to the caller's row, not a copy; ID, QUANTITY and TYPE are read from it each
        /// time a property is called.
        /// </summary>
        private DataRow _BaseResourceRow = null;

#endregion
#region Error-Handling

        /// <summary>
        /// Opened once, when the type initializes, from a resource embedded in the executing
        /// assembly; each instance's ErrorConfig is built from this same stream object.
        /// </summary>
        private static System.IO.Stream errStream =
            System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        
        /// <summary>
        /// Instance field initializer, so it runs before the constructor body and the very first
        /// null checks can already build Error objects from it.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 103);

        /// <summary>
        /// The tests compare each thrown error's ClassID with this value, which matches the 103
        /// handed to _EC.
        /// </summary>
        private const uint ErrClassId = 103;

        /// <summary>
        /// Only the constructor reports errors, so there is one method id and each Error thrown
        /// below carries CONST.
        /// </summary>
        private enum ErrMethId : uint
        {
            CONST = 1
        }

        /// <summary>
        /// Each value is the ErrorID of one failure; the tests assert these numbers exactly, so
        /// changing one means changing the matching test expectation as well.
        /// </summary>
        private enum ErrIds : uint
        {
            CONST_NULL_PTR_EXCEPTION = 1,
            CONST_TABLE_ROW_PARAM = 2,
            ERR_BASERESOURCE_WRONG_ROW = 3,
            ERR_ID_COLUMN_IS_MISSING = 4,
            ERR_ID_WRONG_COLUMN_TYPE = 5,
            ERR_ID_NOT_NULL_OR_EMPTY = 6,
            ERR_ID_STRING_NOT_CONFORM = 7,
            ERR_QUANTITY_COLUMN_IS_MISSING = 8,
            ERR_QUANTITY_WRONG_COLUMN_TYPE = 9,
            ERR_QUANTITY_INVALID_DATA = 10,
            ERR_QUANTITY_NOT_NEGATIVE = 11,
            ERR_TYPE_COLUMN_IS_MISSING = 12,
            ERR_TYPE_WRONG_COLUMN_TYPE = 13,
            ERR_TYPE_INVALID_DATA = 14
        }
        
#endregion
#region Constructor 

        /// <summary>
        /// The first failing check throws and ends construction, so only one error is ever
        /// reported; a row with the ID column missing and a negative QUANTITY yields just
        /// ERR_ID_COLUMN_IS_MISSING. Owner and row are stored only after the table-name check, and
        /// the column checks follow in the order ID, QUANTITY, TYPE.
        /// </summary>
        public BaseResources(iBaseDeviceMaster owner, DataRow baseResourceRow)
        {
            // ist owner null
            if (owner == null)
            {
                // Null arguments raise FE_NullPointerException; every later check raises
                // FE_ErrorException.
                throw new FE_NullPointerException(new Error(_EC, (uint)ErrIds.CONST_NULL_PTR_EXCEPTION, (uint)ErrMethId.CONST));
            }

            // ist baseResourceRow-Row null
            if (baseResourceRow == null)
            {
                throw new FE_NullPointerException(new Error(_EC, (uint)ErrIds.CONST_TABLE_ROW_PARAM, (uint)ErrMethId.CONST));
            }

            // ist baseResourceRow.Table zugehörig der korrekten Tabelle
            if (baseResourceRow.Table.TableName != "RESOURCE")
            {
                // Reached when the table name differs from RESOURCE under an ordinal,
                // case-sensitive string comparison; only the name is compared here, and the
                // columns are checked below.
                throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_BASERESOURCE_WRONG_ROW, (uint)ErrMethId.CONST));
            }

            // Stored before the column checks; if one of those throws, the partly built object is
            // never returned, so nothing reads these fields.
            _Owner = owner;
            _BaseResourceRow = baseResourceRow;

            // existiert Spalte ID
            if (_BaseResourceRow.Table.Columns.Contains("ID"))
            {
                // ist ID-Feld vom geforderten Type
                if (_BaseResourceRow["ID"] is string)
                {
                    // The is-string test above rejects DBNull.Value, which is what an unset cell
                    // holds, so an empty cell ends in the wrong-type branch rather than in the
                    // empty check below.
                    string tmpId = (string)_BaseResourceRow["ID"];

                    // ist ID-Feld nicht NULL oder Empty
                    if (tmpId == null || tmpId == string.Empty)
                    {
                        // The extra strings name the table and column and travel with the error
                        // code inside the Error.
                        throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_ID_NOT_NULL_OR_EMPTY, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "ID" }));
                    }

                    // The ID must start with "Cyvofen_Id_", may then contain letters, digits, '-',
                    // '.', '_' or '+', and must end in a letter or digit. For example,
                    // "Cyvofen_Id_X1" passes, "Cyvofen_Id_X_" fails, and "Cyvofen_Id_" alone fails
                    // because at least one closing character is required.
                    Regex cyvofenIdRegEx = new Regex("^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");

                    // ist der übergebene Wert konform zu regulärer Ausdruck für Id-Strings
                    if (!cyvofenIdRegEx.IsMatch(tmpId))
                    {
                        // The pattern above rejects the test value "ungültigeId" because it does
                        // not start with the Cyvofen_Id_ prefix.
                        throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_ID_STRING_NOT_CONFORM, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "ID" }));
                    }
                }
                else
                {
                    // Reached for any cell that is not a string, including DBNull from an unset
                    // value and a boxed float from a column of that type.
                    throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_ID_WRONG_COLUMN_TYPE, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "ID", "string" }));
                }
            }
            else
            {
                // Columns.Contains looks the column up by name; the tests reach this branch by
                // removing the ID column.
                throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_ID_COLUMN_IS_MISSING, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "ID" }));
            }


            // existiert Spalte QUANTITY
            if (_BaseResourceRow.Table.Columns.Contains("QUANTITY"))
            {
                // ist QUANTITY-Feld vom geforderten Type
                if (_BaseResourceRow["QUANTITY"] is string)
                {
                    // Holds the parsed number only for the range check; it is not kept, because
                    // the Quantity property parses the row again.
                    int retIntVal = 0;

                    // int.TryParse returns false for text, for an empty string and for values
                    // beyond Int32 range such as "3000000000"; each of these is reported as
                    // ERR_QUANTITY_INVALID_DATA, while "15" yields 15 and continues.
                    if (!int.TryParse((string)_BaseResourceRow["QUANTITY"], out retIntVal))
                    {
                        throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_QUANTITY_INVALID_DATA, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "QUANTITY", "string", "int" }));
                    }
                    // Zero passes, so the accepted range is 0 to Int32.MaxValue; "-1" parses to -1
                    // and is rejected here.
                    if (retIntVal < 0)
                    {
                        throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_QUANTITY_NOT_NEGATIVE, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "QUANTITY" }));
                    }
                }
                else
                {
                    // A cell that holds DBNull or a non-string value gets here, before any parsing
                    // is tried.
                    throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_QUANTITY_WRONG_COLUMN_TYPE, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "QUANTITY", "string" }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_QUANTITY_COLUMN_IS_MISSING, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "QUANTITY" }));
            }


            // existiert Spalte TYPE
            if (_BaseResourceRow.Table.Columns.Contains("TYPE"))
            {
                // ist TYPE-Feld vom geforderten Type
                if (_BaseResourceRow["TYPE"] is string)
                {
                    // Out value only; the Type property parses the row's text again each time.
                    ResourceType retResourceTypeVal;

                    // This overload matches member names case-sensitively; it also accepts numeric
                    // strings, and these pass without being compared against the defined members.
                    if (!Enum.TryParse<ResourceType>((string)_BaseResourceRow["TYPE"], out retResourceTypeVal))
                    {
                        throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_TYPE_INVALID_DATA, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "TYPE", "string", "ResourceType" }));
                    }
                }
                else
                {
                    // Same wrong-type rule as for ID and QUANTITY: DBNull and non-string cells end
                    // up here.
                    throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_TYPE_WRONG_COLUMN_TYPE, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "TYPE", "string" }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, (uint)ErrIds.ERR_TYPE_COLUMN_IS_MISSING, (uint)ErrMethId.CONST, new List<string>() { "RESOURCE", "TYPE" }));
            }
        
        }
        
#endregion
#region iBaseResources-Member

        /// <summary>
        /// Returns the ID cell's current text, even when it was changed after construction.
        /// </summary>
        public string Id
        {
            // Convert.ToString needs no cast, so a non-string value set later comes back as text
            // instead of throwing.
            get { return Convert.ToString(_BaseResourceRow["ID"]); }
        }

        public IBaseIdObject Owner
        {
            // Explicit cast on each read; an owner that implements only iBaseDeviceMaster makes
            // this getter throw InvalidCastException.
            get { return (IBaseIdObject)_Owner; }
        }

        public IBaseIdObject Find(string Id)
        {
            throw new NotImplementedException();
        }

        public int Quantity
        {
            // Parses the cell's current text; if it is changed later to non-numeric text,
            // int.Parse throws FormatException, and a non-string value makes the cast throw
            // InvalidCastException.
            get { return int.Parse((string)_BaseResourceRow["QUANTITY"]); }
        }

        public ResourceType Type
        {
            // Enum.Parse uses the same matching rules as the constructor's TryParse, so a value
            // that passed there parses here as long as the row is unchanged.
            get { return (ResourceType)Enum.Parse(typeof(ResourceType), (string)_BaseResourceRow["TYPE"]); }
        }
        #endregion
        #region UnitTest

        /// <summary>
        /// Unit test class for the Cyvofen.Fmsc.BaseObjects.Resources.BaseResources
        /// </summary>
        [TestFixture]
        private class TEST_BaseResources
        {
            // ===============================================================
            // DataRow-Stubs
            private DataSet generateTestDataSet()
            {
                // Each call builds a new DataSet, so a test that removes columns or edits cells
                // starts again from valid data by calling this again.
                DataSet testdata = new DataSet();

                // Tabelle-RESOURCE
                DataTable tRESOURCE = new DataTable("RESOURCE");

                tRESOURCE.Columns.Add("ID", typeof(string));
                tRESOURCE.Columns.Add("QUANTITY", typeof(string));
                tRESOURCE.Columns.Add("TYPE", typeof(string));

                // The tests construct from this row successfully: the ID matches the pattern, "15"
                // parses to 15 and "Memory" parses as a ResourceType.
                tRESOURCE.Rows.Add("Cyvofen_Id_TestBaseObject_Resources_Memory", "15", "Memory");

                testdata.Tables.Add(tRESOURCE);

                // Tabelle-Wrong
                DataTable tWrong = new DataTable("Wrong");

                // Eigenschaften für die Daten-Tabelle
                tWrong.Columns.Add("Column-1", typeof(string));
                tWrong.Columns.Add("Column-2", typeof(string));
                // Test-Zeile 1 für die Tabelle
                tWrong.Rows.Add("bla-bla-bla", "hi-hi-hi");

                // The second table lets test 3 pass a row whose table is not named RESOURCE.
                testdata.Tables.Add(tWrong);


                return testdata;
            }

            // ===============================================================
            // Stub.Test-Objekte

            private class BaseDeviceMaster_Stub : iBaseDeviceMaster
            {
                /// <summary>
                /// The constructor only stores the owner and never reads Resources, so an explicit
                /// implementation that throws is enough for these tests.
                /// </summary>
                iBaseResources[] iBaseDeviceMaster.Resources
                {
                    get { throw new NotImplementedException(); }
                }


            }

            // ===============================================================
            // Testcircle - BaseResources Constructor

            /// <summary>
            /// Unit test for constructor BaseResources()
            /// </summary>
            [Test]
            public void Test_BaseResources_Constructor()
            {
                BaseDeviceMaster_Stub owner = new BaseDeviceMaster_Stub();
                DataSet testdata = generateTestDataSet();

                BaseResources target = null; ;

                // 1.)
                // ist owner "null", dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    // If nothing is thrown, Assert.Fail raises NUnit's AssertionException inside
                    // the try; the catch below receives it and IsInstanceOf then fails, so the
                    // test fails either way.
                    target = new BaseResources(null, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    // ClassID, MethodID and ErrorID together identify the failing check; here they
                    // must be 103, CONST and CONST_NULL_PTR_EXCEPTION.
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.CONST_NULL_PTR_EXCEPTION, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }

                // 2.)
                // ist rowcfg "null", dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    target = new BaseResources(owner, null);
                    Assert.Fail(@"Null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.CONST_TABLE_ROW_PARAM, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }

                // 3.)
                // ist "baseResourceRow-Row" zugehörig, dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    // The row from the Wrong table fails the table-name check before any column is
                    // examined.
                    target = new BaseResources(owner, testdata.Tables["Wrong"].Rows[0]);
                    Assert.Fail(@"Die übergebene DataRow gehört nicht zur Tabelle-Resources");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_BASERESOURCE_WRONG_ROW, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }

                // Annahme die Tabelle wäre korrekt aufgebaut und übergeben, dann sollten die
                // beiden übergebenen Instanzen gespeichert sein
                DataRow rowcfg = testdata.Tables["RESOURCE"].Rows[0];
                // Valid row, so construction succeeds; being nested, the fixture can read the
                // private fields directly.
                target = new BaseResources(owner, rowcfg);
                // AreSame checks reference identity, confirming that the arguments are stored as
                // given rather than copied.
                Assert.AreSame(owner, target._Owner, "Der Übergabe-Parameter-1 wurde nicht klassen-lokal gespeichert");
                Assert.AreSame(rowcfg, target._BaseResourceRow, "Der Übergabe-Parameter-2 wurde nicht klassen-lokal gespeichert");

                // 4.)
                // ist die Spalte ID vorhanden, dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    // Fresh DataSet, because Columns.Remove changes the table in place.
                    testdata = generateTestDataSet();
                    testdata.Tables["RESOURCE"].Columns.Remove("ID");

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_ID_COLUMN_IS_MISSING, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 4a.)
                // Typ der Spalte-ID prüfen
                try
                {
                    // Continues on the table from step 4: the re-added float column holds
                    // DBNull.Value in the existing row, so the is-string test fails with the
                    // wrong-type error.
                    testdata.Tables["RESOURCE"].Columns.Add("ID", typeof(float));

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-ID > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_ID_WRONG_COLUMN_TYPE, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Errror-Id gesetzt");
                }


                // 5a.)
                // Wert der Spalte-ID prüfen
                testdata = generateTestDataSet();
                try
                {
                    // An empty string passes the is-string test and is caught by the empty check
                    // before the pattern is tried.
                    testdata.Tables["RESOURCE"].Rows[0]["ID"] = "";

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-ID > liefert emtpy-String");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_ID_NOT_NULL_OR_EMPTY, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }

                // 5b.)
                // Wert der Spalte-ID prüfen
                try
                {
                    // Same DataSet as step 5a with only the ID replaced; this value has the right
                    // type but does not match the pattern.
                    testdata.Tables["RESOURCE"].Rows[0]["ID"] = "ungültigeId";

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_ID_STRING_NOT_CONFORM, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }



                // 6.)
                // ist die Spalte QUANTITY vorhanden, dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    testdata = generateTestDataSet();
                    // ID stays valid, so its checks pass and the QUANTITY presence check is the
                    // first to fail.
                    testdata.Tables["RESOURCE"].Columns.Remove("QUANTITY");

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-QUANTITY > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_QUANTITY_COLUMN_IS_MISSING, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Errror-Id gesetzt");
                }


                // 6a.)
                // Typ der Spalte-QUANTITY prüfen
                try
                {
                    // As in step 4a, the new column leaves DBNull.Value in the existing row, which
                    // is not a string.
                    testdata.Tables["RESOURCE"].Columns.Add("QUANTITY", typeof(float));

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-QUANTITY > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_QUANTITY_WRONG_COLUMN_TYPE, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 7a.)
                // Wert der Spalte QUANTITY ist nicht konvertierbar
                testdata = generateTestDataSet();
                try
                {
                    // A string that int.TryParse cannot read, so the type check passes and the
                    // parse check fails.
                    testdata.Tables["RESOURCE"].Rows[0]["QUANTITY"] = "NoInt32Value";

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-QUANTITY > nicht konvertierbar in Typ-Int32");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_QUANTITY_INVALID_DATA, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 7b.)
                // Wert der Spalte QUANTITY ist nicht "NichtNegativ"
                try
                {
                    // Same DataSet as step 7a with only QUANTITY replaced; "-1" parses and is then
                    // rejected by the range check.
                    testdata.Tables["RESOURCE"].Rows[0]["QUANTITY"] = "-1";

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-QUANTITY > kein positiver Wert");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_QUANTITY_NOT_NEGATIVE, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 8.)
                // ist die Spalte TYPE vorhanden, dann wird irgendeine Exception (Cyvofen) erwartet
                // für Response-Test
                try
                {
                    testdata = generateTestDataSet();
                    // ID and QUANTITY stay valid, so TYPE presence is the first check to fail.
                    testdata.Tables["RESOURCE"].Columns.Remove("TYPE");

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-TYPE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_TYPE_COLUMN_IS_MISSING, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 8a.)
                // Typ der Spalte-TYPE prüfen
                try
                {
                    // A float column again leaves DBNull.Value in the existing row, giving the
                    // TYPE wrong-type error.
                    testdata.Tables["RESOURCE"].Columns.Add("TYPE", typeof(float));

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-TYPE > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_TYPE_WRONG_COLUMN_TYPE, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }


                // 9a.)
                // Wert der Spalte TYPE ist nicht konvertierbar
                testdata = generateTestDataSet();
                try
                {
                    // Not a ResourceType name or number, so Enum.TryParse returns false.
                    testdata.Tables["RESOURCE"].Rows[0]["TYPE"] = "NoCorrectEnumValue";

                    target = new BaseResources(owner, testdata.Tables["RESOURCE"].Rows[0]);
                    Assert.Fail(@"Fehlende Exception: Tabelle-RESOURCE > Spalte-TYPE > nicht konvertierbar in enum-ResourceType");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, @"FE_ErrorException erwartet");
                    Assert.AreEqual(ErrClassId, ((FE_ErrorException)ex).error.ClassID, @"Falsche Class-Id gesetzt");
                    Assert.AreEqual((uint)ErrMethId.CONST, ((FE_ErrorException)ex).error.MethodID, @"Falsche Method-Id gesetzt");
                    Assert.AreEqual((uint)ErrIds.ERR_TYPE_INVALID_DATA, ((FE_ErrorException)ex).error.ErrorID, @"Falsche Error-Id gesetzt");
                }

            }


            // ===============================================================
            // Testcircle - BaseResources Member Id

            /// <summary>
            /// Unit test for the property Id
            /// </summary>
            [Test]
            public void Test_BaseResources_Id()
            {

                // 2.)
                // Die Übergebenen Werte für den Parameter "Id" wirken sich nicht auf den Instanzwert aus, sondern wird aus dem Argument-Wert des
                // Konstruktors für "DataRow"-Feld "ID" zurückgegeben, daher gilt für die nachfolgenden Tests "Response-Test"
                List<string> testValues = new List<string>() { "Cyvofen_Id_BaseObject_Test_Resources_Memory", "Cyvofen_Id_BaseObject_Test_Resources_Timer" };

                // The object is built once and the row is edited afterwards; Id reads the cell on
                // each call, so each new value is returned without the constructor checks running
                // again.
                BaseDeviceMaster_Stub owner = new BaseDeviceMaster_Stub();
                DataSet testdata = generateTestDataSet();

                // es werden nur DataRows übergeben, deren 2. Spalte den Typen string hat und nicht NULL oder Empty ist
                DataRow rowcfg = testdata.Tables["RESOURCE"].Rows[0];
                // ein leerer String ist nicht zulässig (da geprüft wird ob == null oder string.Empty-en)
                // hier muss ein korrekter String zugewiesen werden

                BaseResources target = new BaseResources(owner, rowcfg);

                // mit den unterschiedlichen Werten die Prüfung durchführen
                foreach (string testValue in testValues)
                {
                    rowcfg["ID"] = testValue;

                    // Both test values also match the ID pattern, though no check runs on these
                    // edits.
                    Assert.AreEqual(testValue, target.Id, @"BaseResources gibt nicht die Id, welche im DataSet steht zurück");
                }
            }


            // ===============================================================
            // Testcircle - BaseResources Member Type

            /// <summary>
            /// Unit test for the property Type
            /// </summary>
            [Test]
            public void Test_BaseResources_Type()
            {

                // 2.)
                // Die Übergebenen Werte für den Parameter "TYPE" wirken sich nicht auf den Instanzwert aus, sondern wird aus dem Argument-Wert des
                // Konstruktors für "DataRow"-Feld "Type" zurückgegeben, daher gilt für die nachfolgenden Tests "Response-Test"
                List<string> testValues = new List<string>() { ((ResourceType)0).ToString(), ((ResourceType)1).ToString() };

                BaseDeviceMaster_Stub owner = new BaseDeviceMaster_Stub();
                DataSet testdata = generateTestDataSet();

                // es werden nur DataRows übergeben, deren 2. Spalte den Typen string hat und nicht NULL oder Empty ist
                DataRow rowcfg = testdata.Tables["RESOURCE"].Rows[0];
                // ein leerer String ist nicht zulässig (da geprüft wird ob == null oder string.Empty-en)
                // hier muss ein korrekter String zugewiesen werden

                BaseResources target = new BaseResources(owner, rowcfg);

                // mit den unterschiedlichen Werten die Prüfung durchführen
                foreach (string testValue in testValues)
                {
                    rowcfg["TYPE"] = testValue;

                    // Compared as strings, because the expected values are enum names.
                    Assert.AreEqual(testValue, target.Type.ToString(), @"BaseResources gibt nicht den Type, welcher im DataSet steht zurück");
                }
            }



            // ===============================================================
            // Testcircle - BaseResources Member Quantity

            /// <summary>
            /// Unit test for the property Quantity
            /// </summary>
            [Test]
            public void Test_BaseResources_Quantity()
            {

                // 2.)
                // Die Übergebenen Werte für den Parameter "ValueX" wirken sich nicht auf den Instanzwert aus, sondern wird aus dem Argument-Wert des
                // Konstruktors für "DataRow"-Feld "Quantity" zurückgegeben, daher gilt für die nachfolgenden Tests "Response-Test"
                List<KeyValuePair<string, int>> testValues = new List<KeyValuePair<string, int>>();
                testValues.Add(new KeyValuePair<string, int>("1", 1));
                // 429496729 is well inside Int32 range (maximum 2147483647), and "0" covers the
                // lower bound of the range check.
                testValues.Add(new KeyValuePair<string, int>("429496729", 429496729));
                testValues.Add(new KeyValuePair<string, int>("987", 987));
                testValues.Add(new KeyValuePair<string, int>("0", 0));

                BaseDeviceMaster_Stub owner = new BaseDeviceMaster_Stub();
                DataSet testdata = generateTestDataSet();

                // es werden nur DataRows übergeben, deren QUANTITY den Typen string hat und nicht  NULL oder EMPTY ist,
                // sowie nicht negativ sind
                DataRow rowcfg = testdata.Tables["RESOURCE"].Rows[0];
                // 0 ist ein gültiger Wert
               

                BaseResources target = new BaseResources(owner, rowcfg);
                

                // mit den unterschiedlichen Werten die Prüfung durchführen
                foreach (KeyValuePair<string, int> testValue in testValues)
                {
                    rowcfg["QUANTITY"] = testValue.Key;
                    // Rebuilt for each value, so the constructor's validation runs on it as well
                    // as the property.
                    target = new BaseResources(owner, rowcfg);

                    Assert.AreEqual(testValue.Value, target.Quantity, @"Quantity entspricht nicht dem Wert im Dataset");
                }


                // mit invaliden Daten
                List<string> invalidTestValues = new List<string>() { "abcde", "-12", "" };

                // mit den unterschiedlichen Werten die Prüfung durchführen
                foreach (string testValue in invalidTestValues)
                {
                    // "abcde" and the empty string fail TryParse (ERR_QUANTITY_INVALID_DATA) and
                    // "-12" fails the range check (ERR_QUANTITY_NOT_NEGATIVE); only the exception
                    // type is asserted here.
                    try
                    {
                        rowcfg["QUANTITY"] = testValue;
                        target = new BaseResources(owner, rowcfg);
                        Assert.Fail(@"Ein ungültiger String führte nicht zur Exception");
                    }
                    catch (Exception ex)
                    {
                        Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom Typ Cyvofen Exception");
                    }
                }
            }


        }
        #endregion

    }
}
