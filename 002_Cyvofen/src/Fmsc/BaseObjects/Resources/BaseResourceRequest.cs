/*
 * Wraps one DataRow from a table named RESOURCE-REQUEST and exposes its columns as typed values.
 * The constructor checks the row once, in a fixed order, and throws on the first problem with an
 * Error built from a per-instance ErrorConfig. After that, the getters re-read and re-parse the
 * row's cells on every call, so they see edits made to the row after construction. TYP, IN and OUT
 * are required. UNIT_ID, FACTOR, X and Y are optional, but once any of them holds a value all four
 * columns must exist; that case sets HasText, and missing optional values read as -1, or null for
 * the unit id. A nested NUnit fixture builds small in-memory DataSets and checks the error ids and
 * the getter results.
 */
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System.Globalization;

namespace Cyvofen.Fmsc.BaseObjects.Resources
{
    /// <summary>
    /// Keeps no parsed copies of the column values, only the row reference and the HasText flag.
    /// The row must therefore keep TYP, IN and OUT in its table, because indexing a DataRow by a
    /// column name the table lacks throws an ArgumentException.
    /// </summary>
    public class BaseResourceRequest:IBaseResourceRequest 
    {
        /// <summary>
        /// Every getter except HasText reads from this row when it is called, not from values
        /// cached at construction.
        /// </summary>
        private DataRow _BaseResourceRequestRow;
        /// <summary>
        /// Set once in the constructor from the cell contents present at that moment; later edits
        /// to the row do not change it.
        /// </summary>
        private bool _HasText;
        /// <summary>
        /// Never assigned, so it stays null, and UnitId returns null when no unit id is present.
        /// </summary>
        private String _DefaultUnitId;
        /// <summary>
        /// X and Y accept negative numbers, so a cell holding "-1" reads the same as having no
        /// position at all.
        /// </summary>
        private int _DefaultX=-1;
        private int _DefaultY=-1;
        /// <summary>
        /// Returned as -1.0 under the same missing-or-DBNull rule as X and Y; a FACTOR cell holding
        /// "-1" cannot be told apart from it.
        /// </summary>
        private double _DefaultFactor=-1;
        /// <summary>
        /// Instance field initializers run before the constructor body, so this config already
        /// exists when the first null check throws. The 150u is the ClassID the tests expect on
        /// every error. Each new instance builds its own config from the embedded resource stream.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(typeof(ErrorConfig).Assembly.GetManifestResourceStream("Cyvofen.Core.FCoreLib.xml"), "FCoreLib", 150u);




        
        
        /// <summary>
        /// The check order decides which error id wins when a row has several problems: null, table
        /// name, TYP, IN, OUT, then the cell types of UNIT_ID, FACTOR, X and Y, and only then the
        /// set of text columns. For example, a row whose TYP and IN columns are both missing fails
        /// with 3. A float-typed UNIT_ID fails with 18 before checks 14 to 16 are reached. Every
        /// Error here passes 1u right after the error id, and the tests read it back as MethodID.
        /// </summary>
        public BaseResourceRequest(DataRow baseResourceRequestRow)
        {
            // Checked before anything touches the row; otherwise reading Table on a null reference
            // would throw a plain NullReferenceException instead of error 1.
            if (baseResourceRequestRow == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1u, 1u));   
            }
            // The comparison is exact and case-sensitive, so a table named "Resource-Request"
            // fails with error 2.
            if (!baseResourceRequestRow.Table.TableName.Equals("RESOURCE-REQUEST"))
            {
                throw new FE_ErrorException(new Error(_EC, 2u, 1u));   
            }
            // Stored before the column checks, but every failed check throws, so a constructed
            // object only ever holds a row that passed all of them.
            _BaseResourceRequestRow = baseResourceRequestRow;
           //TYP Feld existiert
           if (baseResourceRequestRow.Table.Columns.Contains("TYP"))
           {
               //Spalte TYP ist vom richtigen Datentyp:
               if (baseResourceRequestRow["TYP"] is string)
               {
                   //TYP ist entweder Memory,Inout oder Timer
                   ResourceType result;
                   // This overload of Enum.TryParse is case-sensitive, so "memory" fails with
                   // error 5 while "Memory" passes. The parsed value is discarded, and Typ parses
                   // the cell again on each call.
                   bool sucess =Enum.TryParse<ResourceType>((string)baseResourceRequestRow["TYP"],out result);
                   if (!sucess)
                   {
                       throw new FE_ErrorException(new Error(_EC, 5u, 1u,new List<String>() { "RESOURCE-REQUEST", "TYP", "string","ResourceType"}));
                   }
               }
               else
               {
                   // Any stored type other than string lands here, and so does a DBNull cell even
                   // in a string column. A float TYP column that was just added holds DBNull in
                   // existing rows and gives error 4.
                   throw new FE_ErrorException(new Error(_EC, 4u, 1u,new List<String>() {"RESOURCE-REQUEST", "TYP", "string"}));
               }
           }
           else
           {
               throw new FE_ErrorException(new Error(_EC, 3u, 1u,new List<String>() {"RESOURCE-REQUEST", "TYP"}));
           }

            
            //IN Spalte der Request-Tabelle überprüfen
           //IN Feld existiert
           if (baseResourceRequestRow.Table.Columns.Contains("IN"))
           {
               //Spalte IN ist vom datentyp string
               if (baseResourceRequestRow["IN"] is string)
               {
                   //Wert der Spalte IN muss in eine ganze Zahl umgewandelt werden können
                   int result;
                   // int.TryParse with default settings accepts surrounding whitespace and a
                   // leading sign under the current culture. "4" gives 4, while "4.0" or an empty
                   // string fails with error 8.
                   bool sucess = int.TryParse((string)baseResourceRequestRow["IN"],out result);
                   if (!sucess)
                   {
                       throw new FE_ErrorException(new Error(_EC, 8u, 1u, new List<String>() { "RESOURCE-REQUEST", "IN", "string","int" }));
                   }if(result<0){
                       // Zero is allowed and only negative values are rejected, so "-1" parses but
                       // then fails here with error 9.
                       throw new FE_ErrorException(new Error(_EC, 9u, 1u,new List<String>() { "RESOURCE-REQUEST","IN"}));
                   }
               }
               else
               {
                   throw new FE_ErrorException(new Error(_EC, 7u, 1u, new List<String>() { "RESOURCE-REQUEST", "IN", "string" }));
               }
           }
           else
           {
               throw new FE_ErrorException(new Error(_EC, 6u, 1u, new List<String>() {"RESOURCE-REQUEST", "IN"}));
           }

            
            //OUT Spalte der Request-Tabelle überprüfen
           //OUT Feld existiert
           if (baseResourceRequestRow.Table.Columns.Contains("OUT"))
           { //Spalte OUT ist vom datentyp string
               // OUT goes through the same four steps as IN with error ids 10 to 13: missing
               // column, non-string cell, unparsable text, negative value.
               if (baseResourceRequestRow["OUT"] is string)
               {
                   //Wert der Spalte OUT muss in eine ganze Zahl umgewandelt werden können
                   int result;
                   bool success = int.TryParse((string)baseResourceRequestRow["OUT"],out result);
                   if (!success)
                   {
                       throw new FE_ErrorException(new Error(_EC, 12u, 1u, new List<String>() { "RESOURCE-REQUEST", "OUT", "string", "int" }));
                   }
                   if (result < 0)
                   {
                       throw new FE_ErrorException(new Error(_EC, 13u, 1u, new List<String>() { "RESOURCE-REQUEST", "OUT" }));
                   }
               }
               else
               {
                   throw new FE_ErrorException(new Error(_EC, 11u, 1u, new List<String>() { "RESOURCE-REQUEST", "OUT", "string" }));
               }
           }
           else
           {
               throw new FE_ErrorException(new Error(_EC, 10u, 1u, new List<String>() {"RESOURCE-REQUEST", "OUT"}));
           }


           // Only the cell type is checked here, and DBNull is allowed. The Contains test comes
           // first because indexing a row by a column name the table lacks throws an
           // ArgumentException.
           if (baseResourceRequestRow.Table.Columns.Contains("UNIT_ID") && !(baseResourceRequestRow["UNIT_ID"] is DBNull) && !(baseResourceRequestRow["UNIT_ID"] is string))
           {
               throw new FE_ErrorException(new Error(_EC, 18u, 1u, new List<String>() { "RESOURCE-REQUEST", "UNIT_ID", "string" }));
           }
          
           // A missing column or a DBNull cell passes. A string must parse as a double, and any
           // other stored type gives error 19.
           if (baseResourceRequestRow.Table.Columns.Contains("FACTOR"))
           {
               if (baseResourceRequestRow["FACTOR"] is string)
               {
                   double res;
                   // The parsed value is thrown away; Factor parses the cell again on each call
                   // through the one-argument form of the same helper.
                   if (!Tools.StringToDoubleCultureIndependent((string)baseResourceRequestRow["FACTOR"], out res))
                   {
                       throw new FE_ErrorException(new Error(_EC, 20u, 1u, new List<String>() { "RESOURCE-REQUEST", "FACTOR", "string", "double" }));
                   }
               }
               else if(!(baseResourceRequestRow["FACTOR"] is DBNull))
               {
                    throw new FE_ErrorException(new Error(_EC, 19u, 1u, new List<String>() { "RESOURCE-REQUEST", "FACTOR", "string"}));
               } 
           }
           
           
            //X Spalte überprüfen
           if (baseResourceRequestRow.Table.Columns.Contains("X"))
           {
               // X may hold any int, negatives included, unlike IN and OUT. "-15" passes here and
               // X later returns -15.
               if (baseResourceRequestRow["X"] is string)
               {
                   int result;
                   if (!int.TryParse((string)baseResourceRequestRow["X"], out result))
                   {
                       throw new FE_ErrorException(new Error(_EC, 22u, 1u, new List<String>() { "RESOURCE-REQUEST", "X", "string", "int" }));
                   }
               }
               else if (!(baseResourceRequestRow["X"] is DBNull))
               {
                   throw new FE_ErrorException(new Error(_EC, 21u, 1u, new List<String>() { "RESOURCE-REQUEST", "X", "string" }));
               } 
           }
           //Y Spalte überprüfen
           if (baseResourceRequestRow.Table.Columns.Contains("Y"))
           {
               // Y mirrors X, with error 24 for unparsable text and 23 for a non-string,
               // non-DBNull cell.
               if (baseResourceRequestRow["Y"] is string)
               {
                    int result;
                    if (!int.TryParse((string)baseResourceRequestRow["Y"], out result))
                    {
                        throw new FE_ErrorException(new Error(_EC, 24u, 1u, new List<String>() { "RESOURCE-REQUEST", "Y", "string", "int" }));
                    }
               }
               else if (!(baseResourceRequestRow["Y"] is DBNull))
               {
                    throw new FE_ErrorException(new Error(_EC, 23u, 1u, new List<String>() { "RESOURCE-REQUEST", "Y", "string" }));
               }
           }

            
            //Existieren Text Spalten?
           if (textColumnsExist(_BaseResourceRequestRow))
           {
               //Anzeunhmen alle 4 Spalten würden existieren
               if (!baseResourceRequestRow.Table.Columns.Contains("UNIT_ID"))
               {
                   // Reached only when at least one of the four optional cells holds a value. For
                   // example, a table whose only optional column is X holding "3" fails here,
                   // because UNIT_ID is missing.
                   throw new FE_ErrorException(new Error(_EC, 14u, 1u));
               }
               if (!baseResourceRequestRow.Table.Columns.Contains("FACTOR"))
               {
                  // Checked after UNIT_ID, so a table lacking both columns reports 14, never 15.
                  throw new FE_ErrorException(new Error(_EC, 15u, 1u));
               }
               // X and Y share error 16, so the id does not tell which of the two columns is
               // missing.
               if(!(baseResourceRequestRow.Table.Columns.Contains("X") && baseResourceRequestRow.Table.Columns.Contains("Y")))
               {
                   throw new FE_ErrorException(new Error(_EC, 16u, 1u));
               }

               
                // HasText needs all four columns to exist, not every cell to be filled. A row with
                // X "10" and a DBNull UNIT_ID gets true here while UnitId still returns null.
                _HasText=true;
           }
           else
           {
               // Also taken when all four optional columns exist but every cell is DBNull, since
               // textColumnsExist counts only non-DBNull cells.
               _HasText = false;
           }
        }
        public ResourceType Typ
        {
            get
            {
                // Re-parses the TYP cell on every call, so it follows later edits to the row. The
                // constructor's check covered only the value present then, and Enum.Parse throws
                // if the cell has since changed to a name that is not a ResourceType member.
                return (ResourceType)Enum.Parse(typeof(ResourceType),(string)_BaseResourceRequestRow["TYP"]);
            }
        }
        public int Out
        {
            get
            {
                // Parsed from the OUT cell on each call, so an edit to the cell after construction
                // shows up as the new number.
                return int.Parse((string)_BaseResourceRequestRow["OUT"]);
            }
        }
        public int In
        {
            get
            {
                // Same live read as Out, taken from the IN column.
                return int.Parse((string)_BaseResourceRequestRow["IN"]);
            }
        }
        public int X 
        {
            get
            {
                // A missing X column or a DBNull X cell both take the -1 default.
                if (_BaseResourceRequestRow.Table.Columns.Contains("X") && !(_BaseResourceRequestRow["X"] is DBNull))
                {
                    // int.Parse uses the current culture. The cast assumes the cell is still a
                    // string, which the constructor ensured only for the value present at
                    // construction.
                    return int.Parse((string)_BaseResourceRequestRow["X"]);
                }
                else
                {
                    return _DefaultX;
                }
            }
        }
        public int Y 
        {
            get
            {
                // Same as X: the -1 default applies when the Y column does not exist or is DBNull.
                if (_BaseResourceRequestRow.Table.Columns.Contains("Y") && !(_BaseResourceRequestRow["Y"] is DBNull))
                {
                    // Parsed like X; row 0 of the filled test table gives 15 here.
                    return int.Parse((string)_BaseResourceRequestRow["Y"]);
                }
                else
                {
                    return _DefaultY;
                }
            }
        }
        public String UnitId 
        {
            get
            {
               // When the column exists and is not DBNull, the cell is cast to string. Otherwise null
               // is returned, as the no-text test expects.
               if (_BaseResourceRequestRow.Table.Columns.Contains("UNIT_ID") && !(_BaseResourceRequestRow["UNIT_ID"] is DBNull))
                {
                    // Returns the cell text exactly as stored, without trimming or other changes.
                    return (string)_BaseResourceRequestRow["UNIT_ID"];
                }
                else
                {
                return _DefaultUnitId;
                }
            }
        }
        public Double Factor 
        {
            get
            {
                // Same missing-or-DBNull rule as X and Y; row 0 of the filled test table holds
                // "0.5" and reads as 0.5.
                if (_BaseResourceRequestRow.Table.Columns.Contains("FACTOR") && !(_BaseResourceRequestRow["FACTOR"] is DBNull))
                {
                    return Tools.StringToDoubleCultureIndependent((string)_BaseResourceRequestRow["FACTOR"]);
                }
                else
                {
                    // Gives -1.0, which satisfies the no-text test's comparison with -1.
                    return _DefaultFactor;
                }
            }
        }
        public bool HasText
        {
            get
            {
                // Returns the flag fixed at construction rather than checking the row again.
                return _HasText;
            }
        }
        /// <summary>
        /// Returns true when at least one of FACTOR, UNIT_ID, X and Y exists with a non-DBNull
        /// cell; whether the other columns exist is checked afterwards by the constructor. Each
        /// Contains test comes before the indexer, so a missing column is skipped rather than
        /// throwing. For example, UNIT_ID "a", FACTOR DBNull and no X or Y column give a count of 1
        /// and true.
        /// </summary>
        private bool textColumnsExist(DataRow baseResourceRequestRow)
        {
            int counter=0;
            //mindestens eine Spalte muss etwas nicht leeres enthalten, wenn eine Positionsspalte etf. existiert
            //FACTOR Spalte
            if (baseResourceRequestRow.Table.Columns.Contains("FACTOR") && !(baseResourceRequestRow["FACTOR"] is DBNull))
            {
                    counter++;
            }
            //UNIT_ID Spalte 
            if (baseResourceRequestRow.Table.Columns.Contains("UNIT_ID") && !(baseResourceRequestRow["UNIT_ID"] is DBNull))
            {
                counter++;
            }
               
            //X Spalte
            if (baseResourceRequestRow.Table.Columns.Contains("X") && !(baseResourceRequestRow["X"] is DBNull))
            {
                counter++;
            }
            //Y Spalte
            if (baseResourceRequestRow.Table.Columns.Contains("Y") && !(baseResourceRequestRow["Y"] is DBNull))
            {
               counter++;
            }
            // Any count from 1 to 4 gives true; the exact count is not used.
            if (counter > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #region Tests
        /// <summary>
        /// Nested inside the class under test. Each test builds its own DataSet, so edits made by
        /// one test do not carry over into another.
        /// </summary>
        [TestFixture]
        class Test_BaseResourceRequest
        {
            /// <summary>
            /// Builds a RESOURCE-REQUEST table with only the required TYP, IN and OUT string
            /// columns, so both rows give HasText false. It also adds a second table named Wrong
            /// for the table-name check.
            /// </summary>
            private DataSet generateTestDataSet()
            {
                DataSet testDataSet = new DataSet();

                //Tabelle
                DataTable row1 = new DataTable("RESOURCE-REQUEST");
                row1.Columns.Add("TYP", typeof(string));
                row1.Columns.Add("IN", typeof(string));
                row1.Columns.Add("OUT", typeof(string));
                // Most tests use row 0: Memory with IN 4 and OUT 6. Row 1 is Timer with 3 and 3.
                row1.Rows.Add("Memory", "4", "6");
                row1.Rows.Add("Timer", "3", "3");
                testDataSet.Tables.Add(row1);

                //falsche Tabelle
                DataTable wrongTable = new DataTable("Wrong");
                wrongTable.Columns.Add("Column-1", typeof(string));
                wrongTable.Columns.Add("Column-2", typeof(string));
                wrongTable.Rows.Add("bla-bla-bla", "hi-hi-hi");
                testDataSet.Tables.Add(wrongTable);

                return testDataSet;
            }
            /// <summary>
            /// Same layout as generateTestDataSet plus the four optional string columns, all
            /// filled, so both rows pass validation with HasText true.
            /// </summary>
            private DataSet generateTestDataSetTextInfo()
            {
                DataSet testDataSet = new DataSet();

                //Tabelle
                DataTable row1 = new DataTable("RESOURCE-REQUEST");
                row1.Columns.Add("TYP", typeof(string));
                row1.Columns.Add("IN", typeof(string));
                row1.Columns.Add("OUT", typeof(string));
                row1.Columns.Add("UNIT_ID", typeof(string));
                row1.Columns.Add("FACTOR", typeof(string));
                row1.Columns.Add("X", typeof(string));
                row1.Columns.Add("Y", typeof(string));

                // Row 0 has factor 0.5 and position 10,15. Row 1 has factor 1.5 and position 2,8;
                // the getter tests compare against these through invariant-culture parses.
                row1.Rows.Add("Memory", "4", "6", "Cyvofen_Id_ResUNit", "0.5","10","15");
                row1.Rows.Add("Timer", "8", "7", "Cyvofen_Id_aTimer", "1.5","2","8");
                testDataSet.Tables.Add(row1);

                //falsche Tabelle
                DataTable wrongTable = new DataTable("Wrong");
                wrongTable.Columns.Add("Column-1", typeof(string));
                wrongTable.Columns.Add("Column-2", typeof(string));
                wrongTable.Rows.Add("bla-bla-bla", "hi-hi-hi");
                testDataSet.Tables.Add(wrongTable);

                return testDataSet;
            }
            /// <summary>
            /// Uses row 0 of the minimal table, where none of the optional columns exist, so every
            /// optional getter must fall back to its default.
            /// </summary>
            [Test]
            public void Test_BaseResourceRequest_Constructor_Notext()
            {
                DataSet resourceRequest = generateTestDataSet();

                BaseResourceRequest rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);

                Assert.IsFalse(rr.HasText, "Es wird ein Text gemeldet obwohl keiner vorhanden ist");
                Assert.IsNull(rr.UnitId, "Es wurde keine UnitId gesetzt daher wurde NUll erwartet");
                Assert.AreEqual(-1, rr.X, "Es wurde keine Position gesetzt daher wird -1 erwartet");
                Assert.AreEqual(-1, rr.Y, "Es wurde keine Position gesetzt daher wird -1 erwartet");
                Assert.AreEqual(-1, rr.Factor, "Es wurde keine Factor gesetzt daher wird -1 erwartet");

            }
            /// <summary>
            /// Uses row 0 of the filled table, where all four optional cells hold values.
            /// </summary>
            [Test]
            public void Test_BaseResourceRequest_Constructor_Text()
            {
                DataSet resourceRequest = generateTestDataSetTextInfo();

                BaseResourceRequest rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);

                Assert.IsTrue(rr.HasText, "Es wird kein Text gemeldet obwohl einer vorhanden ist");
                Assert.IsNotNull(rr.UnitId, "Es wurde eine UnitId gesetzt daher wurde nicht NUll erwartet");
            }
            /// <summary>
            /// Each block removes one optional column from an otherwise filled table. The remaining
            /// filled cells keep textColumnsExist true, so the constructor reaches the column
            /// checks and must throw 14, 15, 16 and 16 in turn.
            /// </summary>
            [Test]
            public void Test_BaseResourceRequest_Constructor_TextError()
            {
                bool check = false;
                DataSet resourceRequest = generateTestDataSetTextInfo();
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("UNIT_ID");
                try
                {

                    new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                }
                catch (Exception e)
                {
                    check = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                    Assert.AreEqual(14u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
                }
                // The check flag makes a missing exception fail with this message; the asserts
                // inside the catch run only when something was thrown.
                Assert.IsTrue(check, "Fehlende Exception: Trotz vorhandensein von Text Spalten fehlt die UnitId Spalte");
                check = false;
                resourceRequest = generateTestDataSetTextInfo();
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("FACTOR");
                try
                {

                    new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                }
                catch (Exception e)
                {
                    check = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                    Assert.AreEqual(15u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
                }
                Assert.IsTrue(check, "Fehlende Exception: Trotz vorhandensein von Text Spalten fehlt die Factor Spalte");
                check = false;
                resourceRequest = generateTestDataSetTextInfo();
                // Y is still present after X is removed, but the combined X-and-Y check still
                // throws 16.
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("X");
                try
                {

                    new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                }
                catch (Exception e)
                {
                    check = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                    Assert.AreEqual(16u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
                }
                Assert.IsTrue(check, "Fehlende Exception: Trotz vorhandensein von Text Spalten fehlt die X Spalte");
                check = false;
                resourceRequest = generateTestDataSetTextInfo();
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("Y");
                try
                {

                    new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                }
                catch (Exception e)
                {
                    check = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                    Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                    Assert.AreEqual(16u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
                }
                Assert.IsTrue(check, "Fehlende Exception: Trotz vorhandensein von Text Spalten fehlt die Y Spalte");
            }
            /// <summary>
            /// Checks the two earliest constructor failures: a null row, and a row from the table
            /// named Wrong.
            /// </summary>
            [Test]
            public void Test_BaseResourceRequest_Constructor() 
            { DataSet resourceRequest = generateTestDataSet();
                  //Übergabeparameter==null
            try
            {
                  new BaseResourceRequest(null);
                  Assert.Fail("Fehlende Exception: null-Pointer auf Übergabe-Parameter-1");   
            }
            catch(Exception e){
                  Assert.IsInstanceOf(typeof(FE_ErrorException),e,"FE_ErrorException erwartet");
                  Assert.AreEqual(150u,((FE_ErrorException)e).error.ClassID,"Falsche Class-Id gesetzt");
                  Assert.AreEqual(1u,((FE_ErrorException)e).error.MethodID,"Falsche Method-Id gesetzt");
                  Assert.AreEqual(1u,((FE_ErrorException)e).error.ErrorID,"Falsche Error-Id gesetzt");
                    }

             //Übergabeparameter gehört zur falschen Table
            try
            {
                // Row 0 of Wrong is not null, so the null check passes and the table-name check
                // throws error 2.
                new BaseResourceRequest(resourceRequest.Tables["Wrong"].Rows[0]);
                Assert.Fail("Fehlende Exception: die Übergebene DataRow gehört nicht zur Tabelle-ResourceRequest");
            }
            catch(Exception e){
                Assert.IsInstanceOf(typeof(FE_ErrorException),e,"FE_ErrorException erwartet");
                Assert.AreEqual(150u,((FE_ErrorException)e).error.ClassID,"Falsche Class-Id gesetzt");
                Assert.AreEqual(1u,((FE_ErrorException)e).error.MethodID,"Falsche Method-Id gesetzt");
                Assert.AreEqual(2u,((FE_ErrorException)e).error.ErrorID,"Falsche Error-Id gesetzt");
            }
        }
        /// <summary>
        /// Works through the TYP checks in constructor order. The first two cases share one
        /// DataSet, and a fresh one is built afterwards.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_Typ()
        {
            DataSet resourceRequest = generateTestDataSet();
            BaseResourceRequest rr;

            //Übergabeparameter
            //Spalte TYP existiert nicht
            try
            {
                //Tabelle bedingung entfernen
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("TYP");
                // IN and OUT are still valid, so the only failure is the missing TYP column, error
                // 3.
                rr=new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-TYP > nicht vorhanden");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(3u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            //Spalte TYP existiert 
            try
            {
                //Tabelle Typ Bedingung TYP ist kein string
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("TYP", typeof(float));
                // The TYP column added back is float-typed, and existing rows get DBNull in it, so
                // the is-string test fails with error 4.
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);

                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-TYP > nicht vom Typ-string");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(4u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            resourceRequest = generateTestDataSet();
            //TYP ist nicht in enum ResourceType zu parsen
            try
            {
                //Spalte TYP ist string
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["TYP"]="NoEnumResourceTypeValue";
                // The column is a string again, so the value reaches Enum.TryParse and fails there
                // with error 5.
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-TYP > nicht konvertierbar in enum-ResourceType");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(5u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }


            //getter Methode    return: von der spalte TYP- ohne Änderung
            resourceRequest = generateTestDataSet();
            // Edits made after construction show up in Typ because the getter reads the row on
            // each call.
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["TYP"]="Memory";
            Assert.AreEqual(ResourceType.Memory,rr.Typ,"Es wurde der falsche Typ geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["TYP"]="Timer";
            Assert.AreEqual(ResourceType.Timer,rr.Typ,"Es wurde der falsche Typ geliefert");

        }
        /// <summary>
        /// Same sequence as the TYP test, applied to IN, plus the negative-value case.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_In()
        {
            DataSet resourceRequest = generateTestDataSet();
            BaseResourceRequest rr;

            //Übergabeparameter
            //Spalte IN existiert nicht
            try
            {
                //Tabelle bedingung entfernen
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("IN");
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-IN > nicht vorhanden");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(6u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            //Spalte IN existiert 
            try
            {
                //Tabelle Typ Bedingung IN ist kein string
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("IN", typeof(float));
                // A float IN column added to rows that already exist holds DBNull, giving error 7.
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);

                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-IN > nicht vom Typ-string");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(7u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            resourceRequest = generateTestDataSet();
            //IN ist nicht in int  zu parsen
            try
            {
                //Spalte IN ist string
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["IN"] = "NoIntValue";
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-IN > kann nicht in Typ-int konvertiert werden");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(8u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            // >>-1 int aber negativ
            try
            {
                //Spalte IN hat negativen Wert
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["IN"] = "-1";
                // Overwrites the "NoIntValue" left by the previous block; "-1" parses as an int
                // and then fails the non-negative check with error 9.
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-IN > darf keinen negativen Wert liefern");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(9u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
     

            //getter Methode    return: von der spalte IN- ohne Änderung
            resourceRequest = generateTestDataSet();
            // After construction the cell is changed to "6" and then "4", and In must return each
            // new value.
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["IN"] = "6";
            Assert.AreEqual(6, rr.In, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["IN"] = "4";
            Assert.AreEqual(4, rr.In, "Es wurde der falsche Wert geliefert");

        }
        /// <summary>
        /// Mirror of the IN test on the OUT column, expecting error ids 10 to 13.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_Out()
        {
            DataSet resourceRequest = generateTestDataSet();
            BaseResourceRequest rr;

            //Übergabeparameter
            //Spalte OUT existiert nicht
            try
            {
                //Tabelle bedingung entfernen
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("OUT");
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-OUT > nicht vorhanden");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(10u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            //Spalte OUT existiert 
            try
            {
                //Tabelle Typ Bedingung OUT ist kein string
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("OUT", typeof(float));
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);

                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-OUT > nicht vom Typ-string");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(11u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            resourceRequest = generateTestDataSet();
            //OUT ist nicht in int  zu parsen
            try
            {
                //Spalte OUT ist string
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["OUT"] = "NoIntValue";
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-OUT > kann nicht in Typ-int konvertiert werden");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(12u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            // >>-1 int aber negativ
            try
            {
                //Spalte OUT hat negativen Wert
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["OUT"] = "-1";
                // OUT still holds "NoIntValue" from the block above; it is overwritten with "-1",
                // giving error 13.
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
                Assert.Fail("Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-OUT > darf keinen negativen Wert liefern");
            }
            catch (Exception e)
            {
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(13u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }


            //getter Methode    return: von der spalte OUT- ohne Änderung
            resourceRequest = generateTestDataSet();
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["OUT"] = "8";
            Assert.AreEqual(8, rr.Out, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["OUT"] = "3";
            Assert.AreEqual(3, rr.Out, "Es wurde der falsche Wert geliefert");
        }
        /// <summary>
        /// Covers only the type error 18 and the getter; a missing UNIT_ID column is covered by the
        /// text-error test.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_UnitId()
        {
            bool checks = false;
            DataSet resourceRequest = generateTestDataSetTextInfo();
            BaseResourceRequest rr;

            //Übergabeparameter
            //Spalte UnitId existiert 
            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("UNIT_ID");
                // The float column gets 4 in row 0, so the cell is neither string nor DBNull. The
                // constructor throws 18 before the text column checks run.
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("UNIT_ID", typeof(float));
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["UNIT_ID"] = (float)4;
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                checks = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(18u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            Assert.IsTrue(checks,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-UNIT_ID > nicht vom Typ-string");
            checks = false;
            resourceRequest = generateTestDataSetTextInfo();
            // The getter returns whatever string the row holds when it is called, as the two edits
            // below show.
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["UNIT_ID"] = "Cyvofen_Id-Test1";
            Assert.AreEqual("Cyvofen_Id-Test1", rr.UnitId, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["UNIT_ID"] = "Cyvofen_Id_Test2";
            Assert.AreEqual("Cyvofen_Id_Test2", rr.UnitId, "Es wurde der falsche Wert geliefert");
            // Row 1 is wrapped after row 0 was edited; its own UNIT_ID is unchanged and is read
            // directly.
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]);
            Assert.AreEqual((string)resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]["UNIT_ID"], rr.UnitId, "Falsche UnitId");
        }
        /// <summary>
        /// Covers errors 19 and 20 and the live Factor getter on a filled table.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_Factor()
        {
            //Übergabeparameter
            //Spalte Factor existiert Spalte  != string
            bool check = false;
            DataSet resourceRequest = generateTestDataSetTextInfo();
            BaseResourceRequest rr;
            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("FACTOR");
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("FACTOR", typeof(float));
                // A float 4 is neither string nor DBNull, so error 19 is thrown before any parse
                // attempt.
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["FACTOR"] = (float)4;
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(19u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-IN > nicht vom Typ-string");
            check = false;
            resourceRequest = generateTestDataSetTextInfo();
            try
            {
                // A string cell that cannot be parsed as a double gives error 20.
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["FACTOR"] = "NoDoubleValue";
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(20u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-FACTOR > kann nicht in Typ-double konvertiert werden");

            check = false;
            resourceRequest = generateTestDataSetTextInfo();
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            // The expected values are written with a dot, the form this test expects the
            // culture-independent helper to accept.
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["FACTOR"] = "-12.568";
            Assert.AreEqual(-12.568, rr.Factor, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["FACTOR"] = "5.123";
            Assert.AreEqual(5.123, rr.Factor, "Es wurde der falsche Wert geliefert");

            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]);
            // Row 1 holds "1.5", so the expected value is its invariant-culture parse, 1.5.
            Assert.AreEqual(Double.Parse((string)resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]["FACTOR"],CultureInfo.InvariantCulture), rr.Factor, "Falscher Factor");

        }
        /// <summary>
        /// Covers errors 21 and 22 and the live X getter, including negative values, which the
        /// constructor accepts for positions.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_X()
        {
            //Übergabeparameter
            //Spalte X existiert Spalte  != string
            bool check = false;
            DataSet resourceRequest = generateTestDataSetTextInfo();
            BaseResourceRequest rr;
            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("X");
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("X", typeof(float));
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["X"] = (float)4;
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(21u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-X > nicht vom Typ-string");
            check = false;
            resourceRequest = generateTestDataSetTextInfo();
            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["X"] = "NoIntValue";
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(22u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }

            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-X > kann nicht in Typ-int konvertiert werden");

            resourceRequest = generateTestDataSetTextInfo();
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            // Negative positions are valid, so -15 comes back unchanged.
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["X"] = "-15";
            Assert.AreEqual(-15, rr.X, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["X"] = "789";
            Assert.AreEqual(789, rr.X, "Es wurde der falsche Wert geliefert");

            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]);
            // Row 1 holds "2", so X must return 2.
            Assert.AreEqual(int.Parse((string)resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]["X"], CultureInfo.InvariantCulture), rr.X, "Falscher X Wert");

        }
        /// <summary>
        /// Mirror of the X test on the Y column, expecting errors 23 and 24.
        /// </summary>
        [Test]
        public void Test_BaseResourceRequest_Y()
        {
            //Übergabeparameter
            //Spalte Y existiert Spalte  != string
            bool check = false;
            DataSet resourceRequest = generateTestDataSetTextInfo();
            BaseResourceRequest rr;

            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Remove("Y");
                resourceRequest.Tables["RESOURCE-REQUEST"].Columns.Add("Y", typeof(float));
                // A float 4 in row 0 fails the string test with error 23.
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["Y"] = (float)4;
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(23u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-X > nicht vom Typ-string");
            check = false;
            resourceRequest = generateTestDataSetTextInfo();
            try
            {
                resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["Y"] = "NoIntValue";
                rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            }
            catch (Exception e)
            {
                check = true;
                Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                Assert.AreEqual(150u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-Id gesetzt");
                Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-Id gesetzt");
                Assert.AreEqual(24u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-Id gesetzt");
            }
            Assert.IsTrue(check,"Fehlende Exception: Tabelle-RESOURCE-REQUEST > Spalte-Y > kann nicht in Typ-int konvertiert werden");

            resourceRequest = generateTestDataSetTextInfo();
            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]);
            // Y accepts negatives too; -78 and then 681 are read from the row after construction.
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["Y"] = "-78";
            Assert.AreEqual(-78, rr.Y, "Es wurde der falsche Wert geliefert");
            resourceRequest.Tables["RESOURCE-REQUEST"].Rows[0]["Y"] = "681";
            Assert.AreEqual(681, rr.Y, "Es wurde der falsche Wert geliefert");

            rr = new BaseResourceRequest(resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]);
            // Row 1 holds "8", so Y must return 8.
            Assert.AreEqual(int.Parse((string)resourceRequest.Tables["RESOURCE-REQUEST"].Rows[1]["Y"],CultureInfo.InvariantCulture), rr.Y, "Falscher Y Wert");
        }
    }
        #endregion
    }

}
