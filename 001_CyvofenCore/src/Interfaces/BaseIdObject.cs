/*
 * Builds an object whose identity is a non-empty string read from the "ID" column of a DataRow,
 * and keeps the owner reference passed in with it. The constructor checks the row in a fixed
 * order. On the first failed check it throws FE_ErrorException carrying a numbered Error built
 * from the shared _pEC. Find answers only for the object's own Id. The nested NUnit fixture has
 * public static shared tests that take the class to test as a Type. Each one fills a constructor
 * argument array with the owner at index 0, the row at index 1 and null in every further slot. It
 * creates the instance through Activator.CreateInstance and reads the FE_ErrorException from the
 * wrapping exception's InnerException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Reflection;


namespace Cyvofen.Core.Interfaces
{
    public class BaseIdObject : IBaseIdObject
    {
        #region ErrorConfig

        /// <summary>
        /// Static, so the manifest resource is opened once when the type is initialised, and that
        /// same Stream object goes to the ErrorConfig of every instance.
        /// </summary>
        private static System.IO.Stream errStream =
                 System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");

        /// <summary>
        /// Instance field initialisers run before the constructor body, so _pEC is ready for the
        /// checks that open the constructor. The shared tests build expected errors as Error(n, 1,
        /// 130), which uses the same 130.
        /// </summary>
        protected Cyvofen.Core.Errorhandling.ErrorConfig _pEC =
                 new Cyvofen.Core.Errorhandling.ErrorConfig(
                     errStream,
                     "FCoreLib", 
                     130);

        #endregion

        #region IBaseIdObject Members

        /// <summary>
        /// Set only in the constructor from the row's "ID" cell and exposed read-only, so the Id
        /// never changes after construction.
        /// </summary>
        private string _Id;
        public string Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// Stored exactly as passed to the constructor without any check; the Find test constructs
        /// with a null owner.
        /// </summary>
        private IBaseIdObject _Owner;
        public IBaseIdObject Owner
        {
            get { return _Owner; }
        }

        #endregion

        /// <summary>
        /// The order of the checks matters. The column must exist before it is indexed, DBNull must
        /// be caught before the type test, and the string casts are only valid after it. The error
        /// numbers are: null row 1, no "ID" column 2, non-string value 3, empty string 4, DBNull 5,
        /// each with a second argument of 1.
        /// </summary>
        public BaseIdObject(IBaseIdObject owner, DataRow dataRow)
        {
            #region Exception analysise

            if (dataRow == null)
                throw new Cyvofen.Core.Errorhandling.FE_ErrorException(
                            new Cyvofen.Core.Errorhandling.Error(_pEC, 1, 1));

            if (!dataRow.Table.Columns.Contains("ID"))
                throw new Cyvofen.Core.Errorhandling.FE_ErrorException(
                            new Cyvofen.Core.Errorhandling.Error(_pEC, 2, 1));

            // Checked before the type test; otherwise a DBNull cell would be reported as wrong
            // type (3) instead of 5.
            if (dataRow["ID"] is System.DBNull)
                throw new Cyvofen.Core.Errorhandling.FE_ErrorException(
                            new Cyvofen.Core.Errorhandling.Error(_pEC, 5, 1));

            // Exact type comparison: an int column holding 1 fails here with error 3. Only after
            // this check are the (string) casts below sure to succeed.
            if (dataRow["ID"].GetType() != typeof(string))
                throw new Cyvofen.Core.Errorhandling.FE_ErrorException(
                            new Cyvofen.Core.Errorhandling.Error(_pEC, 3, 1));

            // Only the exact empty string is rejected; a value such as " " passes.
            if ((string)dataRow["ID"] == string.Empty)                                
                throw new Cyvofen.Core.Errorhandling.FE_ErrorException(
                            new Cyvofen.Core.Errorhandling.Error(_pEC, 4, 1));

            #endregion

            this._Owner = owner;

            // Only the string is copied; the row itself is not kept, so later edits to the row do
            // not change Id.
            this._Id = (string)dataRow["ID"];
        }

        /// <summary>
        /// Uses string == (ordinal, case-sensitive) against the stored Id and returns this instance
        /// or null. Because the stored Id is never empty or null, Find(null) and Find("") return
        /// null.
        /// </summary>
        public IBaseIdObject Find(string Id)
        {
            if (Id == this._Id)
            {
                return this;
            }
            else
            {
                return null;
            }
        }


        #region NUnit Tests

        #region Test für abstrakte Klasse

        /// <summary>
        /// Tests zur Überprüfung der Klasse
        /// </summary>
        [NUnit.Framework.TestFixture()]
        public class Test_BaseObjectId
        {
            /// <summary>
            /// Testkonstruktor der eine vorinitialisierte Datatable zurückliefert
            /// </summary>
            public DataSet generateDataSet()
            {
                //Dataset zum Testen erstellen
                DataSet ds = new DataSet();
                // One table "TestTable" with a single string "ID" column and one row whose ID is
                // "Cyvofen_Id_Object"; the shared tests locate rows by this table name.
                DataTable dt = new DataTable("TestTable"); 
                dt.Columns.Add("ID", typeof(string));
                dt.Rows.Add("Cyvofen_Id_Object");
                ds.Tables.Add(dt);
                
                return ds;
            }

            #region Test for public string Id (read) public Owner(read)

            /// <summary>
            /// Runs the shared Id/Owner test against BaseIdObject itself, using the generated row.
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_BaseObjectId_IdAndOwner()
            {
                DataRow dr = generateDataSet().Tables["TestTable"].Rows[0];
                SharedTest_BaseObjectId_IdAndOwner(typeof(BaseIdObject), dr);
            }

            /// <summary>
            /// Other classes can reuse this by passing their own Type and a valid row. The first
            /// public constructor must take the owner first and the DataRow second; any further
            /// parameters receive null. The caller's row is edited in place and its ID restored at
            /// the end.
            /// </summary>
            public static void SharedTest_BaseObjectId_IdAndOwner(Type testClassType, DataRow dr)
            {
                IBaseIdObject bio;
                int parameterCount;
                // The argument array is sized from the first public constructor's parameter count,
                // so derived constructors with extra parameters still get the right number of
                // arguments.
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                System.Collections.Generic.List<string> testIDs = new System.Collections.Generic.List<string>();
                testIDs.Add("Cyvofen_Id_Test1");
                testIDs.Add("Cyvofen_Id_Test2");
                string OriginalRowID = (string)dr["ID"];

                #region ID und Owner

                foreach (string testID in testIDs)
                {
                    // A new stub each pass, so the AreSame check below proves this pass's owner
                    // was stored and not an earlier one.
                    aobj[0] = new BaseIdObjectStub();
                    aobj[1] = dr;
                    for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                    {
                        aobj[nullIndex] = null;
                    }

                    // The test ID is written into the caller's row before construction; on the
                    // first pass "Cyvofen_Id_Test1" must come back as Id.
                    dr["ID"] = testID;
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);

                    NUnit.Framework.Assert.AreEqual(
                        testID,
                        bio.Id,
                        "Die zurückgegebene Id entspricht nicht der Id im Dataset");
                    // AreSame checks reference identity, not equality; the stub's members throw,
                    // so it is never compared by value.
                    NUnit.Framework.Assert.AreSame(
                        aobj[0], bio.Owner,
                        "Der zurückgegebene Owner enstspricht nicht dem übergebenen Owner");
                }

                // Puts back the ID read before the loop, so the caller's row ends as it started.
                dr["ID"] = OriginalRowID;

                #endregion
            }

            #endregion

            #region Test for public BaseIdObject(IBaseIdObject owner, DataRow dataRow)

            /// <summary>
            /// Test der allgemein gültigen Exceptions des Konstruktors dieser Klasse
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_BaseIdObject_Constructor()
            {
                DataSet ds = this.generateDataSet();
                BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Constructor(
                    typeof(BaseIdObject),
                    ds.Tables["TestTable"].Rows[0],
                    null);
            }

            /// <summary>
            /// Realisiert die Test der allgemein gültigen Exceptions die der Konstruktor von Klassen abhängig von BaseIdObject enthallten muss
            /// </summary>
            public static void SharedTest_BaseIdObject_Constructor(
                Type testClassType, DataRow dr, Cyvofen.Core.Errorhandling.Error error)
            {
                // Works on a copy of the whole DataSet so that removing or retyping columns leaves
                // the caller's table untouched. The row index and table name are kept to find the
                // matching row in each copy.
                DataSet ds = dr.Table.DataSet.Copy();
                int indexOf = dr.Table.Rows.IndexOf(dr);
                string tableName = dr.Table.TableName;
                bool exceptionOccured = false;
                IBaseIdObject bio;

                // The owner slot holds a stub, and every other slot starts null. This makes the
                // first case pass a null DataRow.
                BaseIdObjectStub bos = new BaseIdObjectStub();
                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                aobj[0] = bos;
                for (int nullIndex = 1; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                #region Exceptions

                #region ArgumentNullException

                try
                {
                    // Activator.CreateInstance wraps an exception thrown by the constructor in a
                    // TargetInvocationException, so the catch reads InnerException.
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                    
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;

                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    // Hands the caller's error and the expected base error 1 (null row) to the
                    // test framework; BaseIdObject's own test passes null as the caller's error.
                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, error, new Cyvofen.Core.Errorhandling.Error(1, 1, 130));
                }

                // Without this flag check, a constructor that accepted the input silently would
                // let the case pass.
                NUnit.Framework.Assert.IsTrue(exceptionOccured,
                    "Exception erwartet wegen null übergabe als Datarow");
                #endregion

                #region Spalte ID im Dataset vorhanden

                exceptionOccured = false;
                // The "ID" column is removed from the copy so the row reaches the constructor
                // without it, which must produce error 2.
                ds.Tables[tableName].Columns.Remove("ID");
                ds.Tables[tableName].Columns.Add("irgendeineSpalte");
                aobj[1] = ds.Tables[tableName].Rows[indexOf];
                try
                {
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;

                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, error, new Cyvofen.Core.Errorhandling.Error(2, 1, 130));
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured,
                "Exception erwartet wegen fehlender ID Spalte");
                #endregion

                #region Spalte ID vorhanden aber falscher Datentyp
                // A fresh copy is needed because the previous case removed "ID" from the earlier
                // copy.
                ds = dr.Table.DataSet.Copy();
                ds.Tables[tableName].Columns.Remove("ID");
                // An int "ID" column holding 1 gets past the DBNull check and fails the exact
                // string type check, giving error 3.
                ds.Tables[tableName].Columns.Add("ID", typeof(int));
                ds.Tables[tableName].Rows[indexOf]["ID"] = 1;
                aobj[1] = ds.Tables[tableName].Rows[indexOf];

                exceptionOccured = false;
                try
                {
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, error, new Cyvofen.Core.Errorhandling.Error(3, 1, 130));
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured,
                "Exception erwartet wegen falschem Datentyp in ID Spalte");

                #endregion

                #region Leere ID übergeben

                ds = dr.Table.DataSet.Copy();
                // The column stays a string but holds "", which passes checks 1, 2, 5 and 3 and
                // must fail with error 4.
                ds.Tables[tableName].Rows[indexOf]["ID"] = string.Empty;
                aobj[1] = ds.Tables[tableName].Rows[indexOf];

                exceptionOccured = false;
                try
                {
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, error, new Cyvofen.Core.Errorhandling.Error(4, 1, 130));
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured,
                "Exception erwartet wegen leerem String in ID Spalte");
                #endregion

                #region ID mit DBNull vorhanden
                ds = dr.Table.DataSet.Copy();
                // DBNull is tested before the type check in the constructor, so this must give
                // error 5, not 3.
                ds.Tables[tableName].Rows[indexOf]["ID"] = System.DBNull.Value;
                aobj[1] = ds.Tables[tableName].Rows[indexOf];

                exceptionOccured = false;
                try
                {
                    bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, error, new Cyvofen.Core.Errorhandling.Error(5, 1, 130));
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured,
                "Exception erwartet wegen DBNUll in ID Spalte");
                #endregion

                #endregion
            }

            #endregion
            #region Test for public IBaseIdObject Find(string Id)
            /// <summary>
            /// Runs the shared Find test against BaseIdObject with the unmodified generated row.
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_BaseIdObject_Find()
            {
                DataSet ds = generateDataSet();
                DataRow dr = ds.Tables["TestTable"].Rows[0];
                SharedTest_BaseIdObject_Find(typeof(BaseIdObject), dr);
            }

            public static void SharedTest_BaseIdObject_Find(
                Type testClassType, DataRow dr)
            {
                // The row's current ID is the value Find must match; the row is not modified here.
                string originalRowID = (string)dr["ID"];
                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                // A null owner is passed on purpose; the constructor does not check the owner.
                aobj[0] = null;
                aobj[1] = dr;
                for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                IBaseIdObject bio  = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);

                // A matching Id must return the very same instance, checked by reference.
                NUnit.Framework.Assert.AreSame(
                    bio,
                    bio.Find(originalRowID),
                    "Find hat trotz gültiger Id nicht die richtige Rückgabe geliefert");

                // Appending a suffix guarantees an Id that differs from the stored one, for which
                // Find must return null.
                NUnit.Framework.Assert.IsNull(
                    bio.Find(originalRowID + "+asdjalsjd98ur"),
                    "Find hat trotz falscher Id ein gültiges Ergebniss geliefert");
            }

            #endregion


            #region geerbte abstrake Tests für alle Klassen

            /// <summary>
            /// Testet ob ein Fehler geworfen wird, wenn man als DataRow eine DataRow ohne die Spalte testColumn übergibt.
            /// </summary>
            public static void SharedTest_DataRow_ColumnMissing(Type testClassType, DataRow dr, string testColumn, Cyvofen.Core.Errorhandling.Error erwarteterError)
            {
                //Originalinformationen zum wiederherstellen aufsammeln
                DataSet ds = dr.Table.DataSet.Copy();
                // The row index and table name let the test pick the corresponding row in the
                // copied DataSet.
                int indexOf = dr.Table.Rows.IndexOf(dr);
                string tableName = dr.Table.TableName;

                //Testdataset vorbereiten
                ds.Tables[tableName].Columns.Remove(testColumn);

                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                aobj[0] = null;
                // Passes the copied row, which now lacks testColumn; the caller's row still has
                // it.
                aobj[1] = ds.Tables[tableName].Rows[indexOf];
                for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                //Test ausführen
                bool exceptionOccured = false;
                try
                {
                    IBaseIdObject bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    // No outer error is given here, only the error the caller expects for the
                    // missing column.
                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, null, erwarteterError);
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured, "trotz fehlender Spalte " + testColumn + " wurde keine Exception ausgelößt");
            }

            /// <summary>
            /// Testet ob ein Fehler geworfen wird, wenn man als DataRow eine DataRow aus der falschen Tabelle vom richtigen Typ übergibt.
            /// </summary>
            public static void SharedTest_DataRow_WrongTableName(Type testClassType, DataRow dr, Cyvofen.Core.Errorhandling.Error erwarteterError)
            {
                //Originalinformationen zum wiederherstellen aufsammeln
                DataSet ds = dr.Table.DataSet.Copy();
                int indexOf = dr.Table.Rows.IndexOf(dr);
                string tableName = dr.Table.TableName;

                //Testdataset vorbereiten

                DataTable dtWrongTable = ds.Tables[tableName];
                // Only the table name changes in the copy; columns and data stay valid, so the
                // constructor of the tested class must reject the row by its table name.
                // BaseIdObject's own constructor does not look at the table name.
                dtWrongTable.TableName = tableName + "invalid";

                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];

                aobj[0] = null;
                // The row is fetched under the new name, at the same index as the original row.
                aobj[1] = ds.Tables[dtWrongTable.TableName].Rows[indexOf];
                for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                //Test ausführen
                bool exceptionOccured = false;
                try
                {
                    IBaseIdObject bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, null, erwarteterError);
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured, "trotz falschem Tabellennamens wurde keine Exception ausgelößt");
            }

            /// <summary>
            /// Testet ob in einer Spalte einen falschen Datentypen einen Fehler liefert
            /// </summary>
            public static void SharedTest_DataRow_ColumnWithWrongDataType(Type testClassType, DataRow dr, string testColumn, Type wrongType, object wrongData, Cyvofen.Core.Errorhandling.Error erwarteterError)
            {
                //Originalinformationen zum wiederherstellen aufsammeln
                DataSet ds = dr.Table.DataSet.Copy();
                int indexOf = dr.Table.Rows.IndexOf(dr);
                string tableName = dr.Table.TableName;

                //Testdataset vorbereiten
                ds.Tables[tableName].Columns.Remove(testColumn);
                // Re-adding testColumn with wrongType and then writing wrongData into it. For
                // example, an int column holding 1 puts a value of the wrong type into a column
                // that is otherwise present.
                ds.Tables[tableName].Columns.Add(testColumn, wrongType);
                ds.Tables[tableName].Rows[indexOf][testColumn] = wrongData;

                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                aobj[0] = null;
                aobj[1] = ds.Tables[tableName].Rows[indexOf];
                for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                //Test ausführen
                bool exceptionOccured = false;
                try
                {
                    IBaseIdObject bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, null, erwarteterError);
                }

                NUnit.Framework.Assert.IsTrue(exceptionOccured, "trotz falschem Datentyp in Spalte " + testColumn + " wurde keine Exception ausgelößt");
            }

            /// <summary>
            /// Testet ob ein Fehler geworfen wird, wenn man in einer Zelle faslche Daten übergibt
            /// </summary>
            public static void SharedTest_DataRow_CellWithWrongData(Type testClassType, DataRow dr, string testColumn, object wrongData, Cyvofen.Core.Errorhandling.Error erwarteterError)
            {
                //Originalinformationen zum wiederherstellen aufsammeln
                DataSet ds = dr.Table.DataSet.Copy();
                int indexOf = dr.Table.Rows.IndexOf(dr);
                string tableName = dr.Table.TableName;

                //Testdataset vorbereiten
                ds.Tables[tableName].Rows[indexOf][testColumn] = wrongData;

                int parameterCount;
                parameterCount = testClassType.GetConstructors()[0].GetParameters().Count();
                object[] aobj = new object[parameterCount];
                aobj[0] = null;
                // The row comes from the copy, where only the testColumn cell was overwritten with
                // wrongData.
                aobj[1] = ds.Tables[tableName].Rows[indexOf];
                for (int nullIndex = 2; nullIndex < aobj.Length; nullIndex++)
                {
                    aobj[nullIndex] = null;
                }
                //Test ausführen
                bool exceptionOccured = false;
                try
                {
                    IBaseIdObject bio = (IBaseIdObject)Activator.CreateInstance(testClassType, aobj);
                }
                catch (Exception ex)
                {
                    exceptionOccured = true;
                    Errorhandling.FE_ErrorException feex = ex.InnerException as Errorhandling.FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    Cyvofen.Core.Errorhandling.ErrorTestFramework.TestErrorWithInnerError(feex.error, null, erwarteterError);
                }

                // The failure text speaks of a wrong data type, although this case writes wrong
                // data into a correctly typed cell.
                NUnit.Framework.Assert.IsTrue(exceptionOccured, "trotz falschem Datentyp in Spalte " + testColumn + " wurde keine Exception ausgelößt");
            }


            #endregion geerbte abstrake Tests für alle Klassen 

            #region Szenario-Stub für abstrakte Basisklasse

            ///<summary>
            ///Stubklasse zum testen von BaseIdObject
            ///</summary>
            public class BaseIdObjectStub : IBaseIdObject
            {
                #region IBaseIdObject Members

                /// <summary>
                /// Every member of the stub throws NotImplementedException. It serves only as an
                /// owner reference: BaseIdObject stores it without reading it, and the tests
                /// compare it by identity.
                /// </summary>
                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            #endregion
        }
        #endregion

        #endregion
    }
}
