/*
 * Wraps one row of an INITVALUE table as an integer setting with an ID, a default and a min/max
 * range. The constructor checks the row step by step and throws FE_ErrorException with its own
 * code at the first failure. It checks the table name, then for each of ID, DEFAULT, MINVALUE and
 * MAXVALUE that the column exists, holds a string and (for the numbers) parses as Int32, then that
 * MINVALUE <= DEFAULT <= MAXVALUE. Only a row that passes every check is kept, and the properties
 * then read and parse that same row on each access. A nested NUnit fixture builds in-memory
 * DataSets and drives each rejection path and the read-back of valid values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using NUnit.Framework;

using Cyvofen.Core.Errorhandling;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Cyvofen.Core.Graphic;
using System.IO;
using System.Xml.XPath;
using Errorhandling = Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.BaseObjects
{
	public class BaseInitValue : Cyvofen.Core.Interfaces.iBaseInitValue
	{
		/// <summary>
		/// The validated row itself, held by reference rather than as copied values; every property
		/// reads it live, so a later edit to the row shows through without being checked again.
		/// </summary>
		private DataRow _DataRow;

		/// <summary>
		/// Error settings used by every throw in the constructor; the error codes 1 to 15 passed
		/// alongside it follow the order of the checks. It is built from the static errStream,
		/// which is initialised before any instance exists.
		/// </summary>
		private Errorhandling.ErrorConfig _EC = new Errorhandling.ErrorConfig(errStream, "CallaTia", 98);


        #region Constructor, Destructor
        /// <summary>
        /// Accepts only a row that passes every check below; on the first failure it throws and no
        /// object is produced. Example: a row ("Cyvofen_Id_X", "5", "1", "10") passes, while the
        /// same row with MINVALUE "10" fails at the range check with code 15.
        /// </summary>
        public BaseInitValue(DataRow initValue)
        {
            // A null row is refused first, since every later check dereferences initValue.
            if (initValue == null) { throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 1, 1)); }
            // check incoming 'initValue'-DataRow
            if (initValue.Table.TableName != "INITVALUE")
            {
                // incoming 'initValue'-DataRow not from tabel 'INITVALUE'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 2, 1));
            }
            // Each column's presence is checked before it is indexed, because indexing a missing
            // column name would raise a framework exception instead of an FE_ErrorException.
            if (!initValue.Table.Columns.Contains("ID"))
            {
                // tabel 'INITVALUE' does not contain a column 'ID'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 3, 1));
            }
            // The 'is string' test also rejects DBNull, so an empty cell fails here with code 4
            // rather than at the pattern check.
            if (!(initValue["ID"] is string))
            {
                // column 'ID' results not from type string
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 4, 1));
            }
            // The ID must start with "Cyvofen_Id_" and end in a letter or digit, with only
            // letters, digits and "-._+" in between. So "Cyvofen_Id_InitValue+Value1" passes,
            // while "ungültige_ID", an empty string and a bare "Cyvofen_Id_" are rejected.
            if (!System.Text.RegularExpressions.Regex.IsMatch((string)initValue["ID"], @"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)"))
            {
                // column 'ID' results not after pattern 'Cyvofen_Id_A+B+C'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 5, 1, new List<string>() { (string)initValue["ID"] }));
            }

            // DEFAULT, MINVALUE and MAXVALUE each follow the same three steps (column present,
            // value a string, value parsable as Int32), with codes 6-8, 9-11 and 12-14 in turn.
            if (!initValue.Table.Columns.Contains("DEFAULT"))
            {
                // tabel 'INITVALUE' does not contain a column 'DEFAULT'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 6, 1));
            }
            if (!(initValue["DEFAULT"] is string))
            {
                // column 'DEFAULT' results not from type string
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 7, 1));
            }
            Int32 defaultValue;
            // TryParse fails on an empty string, on non-digits and on values outside the Int32
            // range such as "3000000000", and each of these gives code 8.
            if (!Int32.TryParse((string)initValue["DEFAULT"], out defaultValue))
            {
                // column 'DEFAULT' results not from type int (parsable)
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 8, 1));
            }

            if (!initValue.Table.Columns.Contains("MINVALUE"))
            {
                // tabel 'INITVALUE' does not contain a column 'MINVALUE'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 9, 1));
            }
            if (!(initValue["MINVALUE"] is string))
            {
                // column 'MINVALUE' results not from type string
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 10, 1));
            }
            Int32 minValue;
            if (!Int32.TryParse((string)initValue["MINVALUE"], out minValue))
            {
                // column 'MINVALUE' results not from type int (parsable)
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 11, 1));
            }

            if (!initValue.Table.Columns.Contains("MAXVALUE"))
            {
                // tabel 'INITVALUE' does not contain a column 'MAXVALUE'
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 12, 1));
            }
            if (!(initValue["MAXVALUE"] is string))
            {
                // column 'MAXVALUE' results not from type string
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 13, 1));
            }
            Int32 maxValue;
            if (!Int32.TryParse((string)initValue["MAXVALUE"], out maxValue))
            {
                // column 'MAXVALUE' results not from type int (parsable)
                throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 14, 1));
            }

            // check MinValue <= Default <= MaxValue
            if (minValue > defaultValue || defaultValue > maxValue) { throw new Errorhandling.FE_ErrorException(new Errorhandling.Error(_EC, 15, 1)); }

            // Reached only after all fifteen checks, including the range check above: min 1,
            // default 5, max 100 passes, while min 10 with default 5 gives code 15. Storing the
            // row last means a rejected row never becomes the object's state.
            _DataRow = initValue;
        }


		#endregion Constructor, Destructor


		#region Properties

		// id
		public string Id
		{
			// The cast holds because the constructor proved this cell is a string matching the ID
			// pattern.
			get { return (string)this._DataRow["ID"]; }
		}

        // Default
        public Int32 Default 
        { 
            // Parses the stored text on every read instead of keeping the value parsed in the
            // constructor, so the result follows the row's current content.
            get { return Int32.Parse((string)this._DataRow["DEFAULT"]); }
        }

        // MinValue
        public Int32 MinValue
        {
            // Same live parse as Default; at construction the constructor ensured MinValue <=
            // Default.
            get { return Int32.Parse((string)this._DataRow["MINVALUE"]); }
        }

        // MaxValue
        public Int32 MaxValue
        {
            // Same live parse; at construction MaxValue was at least Default and so at least
            // MinValue.
            get { return Int32.Parse((string)this._DataRow["MAXVALUE"]); }
        }


        #endregion Properties

        #region ErrorConfig
        /// <summary>
        /// Static, so it is set once for the type from the embedded resource before _EC is built
        /// for the first instance; every BaseInitValue passes this same stream object to its
        /// ErrorConfig.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        #endregion

        #region UnitTest
        /// <summary>
        /// Nested inside the class it tests, with its own DataSets built per test.
        /// </summary>
        [TestFixture]
        private class BaseInitValueTest
        {
            #region Member
            /// <summary>
            /// Names for a decoy table whose columns share nothing with INITVALUE, used to trigger
            /// the table-name rejection.
            /// </summary>
            private const string WRONG_TABLE = "WRONG_TABLE";
            private const string WRONG_COLUMN1 = "WRONG_COLUMN1";
            private const string WRONG_COLUMN2 = "WRONG_COLUMN2";
            #endregion Member

            #region Method

            /// <summary>
            /// Builds a fresh DataSet on every call, and tests call it again before each case
            /// because they mutate columns and cells in place. Both INITVALUE rows are valid (range
            /// 1..10 with defaults 1 and 2), so each case starts from a passing row and breaks one
            /// thing.
            /// </summary>
            private DataSet generateTestDataSet()
            {
                // generate & return a test-DataSet for testing purpose
                DataSet retVal = new DataSet();

                // create a test table wrong table with logging table definition
                DataTable t1 = new DataTable(WRONG_TABLE);
                t1.Columns.Add(WRONG_COLUMN1, typeof(string));
                t1.Columns.Add(WRONG_COLUMN2, typeof(string));
                t1.Rows.Add("1", "2");
                retVal.Tables.Add(t1);

                // create the INITVALUE configuration (tabel 'INITVALUE')
                DataTable t2 = new DataTable("INITVALUE");
                t2.Columns.Add("ID", typeof(string));
                t2.Columns.Add("DEFAULT", typeof(string));
                t2.Columns.Add("MINVALUE", typeof(string));
                t2.Columns.Add("MAXVALUE", typeof(string));
                t2.Rows.Add(new object[] { "Cyvofen_Id_InitValue+Value1", "1", "1", "10" });
                t2.Rows.Add(new object[] { "Cyvofen_Id_InitValue+Value2", "2", "1", "10" });
                retVal.Tables.Add(t2);

                return retVal;
            }
            #endregion Method

            #region Unit-Test: Constructor

            /// <summary>
            /// This test catches only FE_ErrorException, so the exception raised by Assert.Fail is
            /// not swallowed and a missing throw fails the test.
            /// </summary>
            [Test]
            public void Test_BaseInitValue_Constructor()
            {
                // 
                // testing the constructor 'BaseInitValue(DataRow initConfiguration)'
                // 
                DataSet ds1 = generateTestDataSet();

                // check for wrong argument 'null'                
                try
                {
                    // Expects code 1 from the null check.
                    BaseInitValue bio = new BaseInitValue(null);
                    Assert.Fail("Exception erwartet: ungültige null-Übergabe");
                }
                catch (Errorhandling.FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // check for wrong argument 'wrong table'
                try
                {
                    // The WRONG_TABLE row fails the table-name check (code 2) before any column is
                    // looked at.
                    BaseInitValue bio = new BaseInitValue(ds1.Tables[WRONG_TABLE].Rows[0]);
                    Assert.Fail("Exception erwartet: Übergabe einer DataRow einer falschen Tabelle");
                }
                catch (Errorhandling.FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
            }
            #endregion Unit-Test: Constructor


            #region Unit-Test: 'Id'

            /// <summary>
            /// This and the later tests catch Exception, which also catches the exception raised by
            /// Assert.Fail; the IsInstanceOf that follows then fails, so a missing throw is still
            /// reported.
            /// </summary>
            [Test]
            public void Test_Id()
            {
                // 
                // test member 'Id'
                //

                BaseInitValue bio;
                List<string> idList = new List<string>();
                idList.Add("Cyvofen_Id_Object1");
                idList.Add("Cyvofen_Id_Object2+SubObject");
                idList.Add("Cyvofen_Id_Object3+SubObject+SubSubObject");

                DataSet ds = generateTestDataSet();

                // test wrong configuration: ID column not present.
                try
                {
                    // Removes ID from the table schema; row 0 stays, so the constructor passes the
                    // table-name check and stops at code 3.
                    ds.Tables["INITVALUE"].Columns.Remove("ID"); // no 'ID'-column at all
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // Testen: Id not type 'string'
                ds = generateTestDataSet();
                try
                {
                    ds.Tables["INITVALUE"].Columns.Remove("ID"); // 'ID'-column removed
                    // The re-added int column leaves DBNull in the existing rows, so the 'is
                    // string' check fails with code 4.
                    ds.Tables["INITVALUE"].Columns.Add("ID", typeof(int));   // 'ID'-column with type 'int' added
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-ID > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // test wrong configuration: Id is empty string
                ds = generateTestDataSet();
                // An empty ID is still a string, so it gets past code 4 and is refused by the
                // pattern with code 5.
                try { ds.Tables["INITVALUE"].Rows[0]["ID"] = ""; bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]); Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-ID > liefert empty-string"); }
                catch (Exception ex)
                { Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet"); }

                // test wrong configuration:  'ID' doesn't match regEx-pattern
                try
                {
                    // Reuses the row from the previous case; this value lacks the Cyvofen_Id_
                    // prefix and also contains a character outside the allowed set.
                    ds.Tables["INITVALUE"].Rows[0]["ID"] = "ungültige_ID";
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_XXX+YYY+...)");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // settings: verify if settings are saved in 'idList' are readable form CLASS
                ds = generateTestDataSet();
                // Each listed ID fits the pattern; the same row is overwritten and wrapped again
                // on each iteration, with its other cells still valid.
                foreach (string id in idList)
                {
                    // save config
                    ds.Tables["INITVALUE"].Rows[0]["ID"] = id;
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);

                    // read config
                    Assert.AreEqual(id, bio.Id, "Fehler: gesetzte Id entspricht nicht der rückgelesenen Id");
                }
            }
            #endregion Unit-Test: 'Id'

            #region Unit-Test: 'Default'

            [Test]
            public void Test_Default()
            {
                // 
                // test member 'Default'
                //

                BaseInitValue bio;
                // Each pair is the input text and the Int32 that the Default property should
                // return for it.
                List<KeyValuePair<string, int>> validDefaults = new List<KeyValuePair<string, int>>();
                validDefaults.Add(new KeyValuePair<string, int>("123", 123));
                validDefaults.Add(new KeyValuePair<string, int>("2", 2));
                validDefaults.Add(new KeyValuePair<string, int>("42", 42));
                validDefaults.Add(new KeyValuePair<string, int>("7894", 7894));

                DataSet ds = generateTestDataSet();

                // test wrong configuration: Default column not present.
                try
                {
                    // Removing DEFAULT leaves ID valid, so the constructor gets as far as code 6.
                    ds.Tables["INITVALUE"].Columns.Remove("DEFAULT"); // no 'DEFAULT'-column at all
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-DEFAULT > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // Testen: Default not type 'string'
                ds = generateTestDataSet();
                try
                {
                    ds.Tables["INITVALUE"].Columns.Remove("DEFAULT"); // 'DEFAULT'-column removed
                    ds.Tables["INITVALUE"].Columns.Add("DEFAULT", typeof(int));   // 'DEFAULT'-column with type 'int' added
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-DEFAULT > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // test wrong configuration: Default is empty string
                ds = generateTestDataSet();
                // An empty string passes the type check but not TryParse, giving code 8.
                try { ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = ""; bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]); Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-DEFAULT > liefert empty-string"); }
                catch (Exception ex)
                { Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet"); }

                // test wrong configuration: Default is no valid int
                ds = generateTestDataSet();
                try { ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = "ungültiger int-Wert"; bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]); Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-DEFAULT > liefert keinen int-Wert"); }
                catch (Exception ex)
                { Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException"); }

                // settings: verify if settings are saved in 'validDefaults' are readable form CLASS
                foreach (KeyValuePair<string, int> defaultSetting in validDefaults)
                {
                    // save config
                    ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = defaultSetting.Key;
                    // The range is widened before each case, since with the generated range 1..10
                    // the defaults 123, 42 and 7894 would fail the range check with code 15.
                    ds.Tables["INITVALUE"].Rows[0]["MINVALUE"] = "1";
                    ds.Tables["INITVALUE"].Rows[0]["MAXVALUE"] = "100000";
                    bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);

                    // read config
                    Assert.AreEqual(defaultSetting.Value, bio.Default, "Fehler: gesetzter Default entspricht nicht dem rückgelesenen Value");
                }

                // since MinValue & MaxValue will be tested by a dedicated test-method it's assumed here
                // that the settings for MinValue and MaxValue are set corretly (case: valid Default-Value)
            }
            #endregion Unit-Test: 'Default'

            #region Unit-Test: 'MinValue', 'MaxValue'

            /// <summary>
            /// Covers missing and unparsable MINVALUE and MAXVALUE, then the three ways the range
            /// check can fail.
            /// </summary>
            [Test]
            public void Test_MinMaxValues()
            {
                // 
                // test member 'MinValue' & 'MaxValue'
                //

                DataSet ds = generateTestDataSet();

                // test wrong configuration: MinValue column not present.
                try
                {
                    // ID and DEFAULT in row 0 are valid, so the first failing check is the
                    // MINVALUE presence test (code 9).
                    ds.Tables["INITVALUE"].Columns.Remove("MINVALUE"); // no 'MINVALUE'-column at all
                    BaseInitValue bio = new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-MinValue > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // test wrong configuration: MinValue is no valid int
                ds = generateTestDataSet();
                try { ds.Tables["INITVALUE"].Rows[0]["MINVALUE"] = "ungültiger int-Wert"; new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]); Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-MinValue > liefert keinen int-Wert"); }
                catch (Exception ex)
                { Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException"); }

                
                
                // test wrong configuration: MaxValue column not present.
                ds = generateTestDataSet();
                try
                {
                    // Code 12 is expected, since by this point MINVALUE has been parsed from the
                    // freshly generated row.
                    ds.Tables["INITVALUE"].Columns.Remove("MAXVALUE"); // no 'MAXVALUE'-column at all
                    new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-MaxValue > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // test wrong configuration: MaxValue is no valid int
                ds = generateTestDataSet();
                try { ds.Tables["INITVALUE"].Rows[0]["MAXVALUE"] = "ungültiger int-Wert"; new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]); Assert.Fail("Exception erwartet: Tabelle-INITVALUE > Spalte-MaxValue > liefert keinen int-Wert"); }
                catch (Exception ex)
                { Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException"); }

                // test MinValue over MaxValue, Default over MaxValue and Default under MinValue
                ds = generateTestDataSet();
                try 
                {
                    // Min above max is rejected through the default, because no value can lie
                    // between 100 and 1; here 100 > 5 trips the first half of the range condition.
                    ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = "5";
                    ds.Tables["INITVALUE"].Rows[0]["MINVALUE"] = "100";
                    ds.Tables["INITVALUE"].Rows[0]["MAXVALUE"] = "1";
                    new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > 'MinValue > MaxValue'");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                ds = generateTestDataSet();
                try
                {
                    // Default 500 above max 100 trips the second half of the range condition.
                    ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = "500";
                    ds.Tables["INITVALUE"].Rows[0]["MINVALUE"] = "1";
                    ds.Tables["INITVALUE"].Rows[0]["MAXVALUE"] = "100";
                    new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > 'Default > MaxValue'");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                ds = generateTestDataSet();
                try
                {
                    // Default 5 below min 10 trips the first half of the range condition.
                    ds.Tables["INITVALUE"].Rows[0]["DEFAULT"] = "5";
                    ds.Tables["INITVALUE"].Rows[0]["MINVALUE"] = "10";
                    ds.Tables["INITVALUE"].Rows[0]["MAXVALUE"] = "100";
                    new BaseInitValue(ds.Tables["INITVALUE"].Rows[0]);
                    Assert.Fail("Exception erwartet: Tabelle-INITVALUE > 'Default < MinValue'");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

            }
            #endregion Unit-Test: 'MinValue'
        }
        #endregion
    }
}
