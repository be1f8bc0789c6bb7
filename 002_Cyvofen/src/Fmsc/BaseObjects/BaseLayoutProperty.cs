/*
 * Wraps one row of a LAYOUTPROPERTY DataTable and exposes its NAME and TARGET columns as strings.
 * The row is checked once, when the object is built. The constructor checks in a fixed order: a
 * null row, then the table name, then NAME and TARGET, each for presence, string type and a
 * non-empty value. At the first failure it throws FE_ErrorException with an Error built from the
 * error configuration. The properties read the row live, so the checks describe the row only as it
 * was at construction. The nested NUnit fixture builds a small DataSet and drives each failure
 * branch, plus one valid row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using System.Data;
using NUnit.Framework;
using System.Reflection;


namespace Cyvofen.Fmsc.BaseObjects
{
	public class BaseLayoutProperty : iBaseLayoutProperty
	{
		/// <summary>
		/// The wrapped row is held by reference, so later edits to the row show through Name and
		/// Target.
		/// </summary>
		DataRow _LayoutPropertyRow;
		/// <summary>
		/// Because this field is static, the resource stream is opened once per type and the same
		/// stream object is handed to the ErrorConfig of every instance.
		/// </summary>
		static System.IO.Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
		/// <summary>
		/// The field initializer runs before the constructor body, so even the first null check can
		/// build its error from this configuration.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 95);

		public BaseLayoutProperty(DataRow layoutPropertyRow)
		{
			// This is error code 1, and it is checked first because every later step dereferences
			// the row.
			if (layoutPropertyRow == null){
				throw new FE_ErrorException(new Error(_EC, 1, 1, new List<string> { "LAYOUTPROPERTY" }));
			}
			// Only rows whose table is named exactly LAYOUTPROPERTY are accepted, using a
			// case-sensitive comparison; a row from the test's WrongTable ends here with code 2.
			if (layoutPropertyRow.Table.TableName != "LAYOUTPROPERTY"){
				throw new FE_ErrorException(new Error(_EC, 2, 1, "LAYOUTPROPERTY"));
			}
			_LayoutPropertyRow = layoutPropertyRow;
			// NAME is checked for presence (code 3), then string type (code 4), then emptiness
			// (code 5); the first failing step throws, so TARGET is never examined when NAME
			// fails.
			if (_LayoutPropertyRow.Table.Columns.Contains("NAME")){
				// A DBNull cell is not a string, so an unset NAME fails here with code 4 and never
				// reaches the empty check; for example, a row with NAME = DBNull.Value throws code
				// 4.
				if (_LayoutPropertyRow["NAME"] is string){
					string name = (string)_LayoutPropertyRow["NAME"];
					if (name == null || name == String.Empty){
						throw new FE_ErrorException(new Error(_EC, 5, 1, new List<string> { "LAYOUTPROPERTY", "NAME"}));
					}
				} else {
					throw new FE_ErrorException(new Error(_EC, 4, 1, new List<string> { "LAYOUTPROPERTY", "NAME", "string" }));
				}
			} else {
				throw new FE_ErrorException(new Error(_EC, 3, 1, new List<string>{ "LAYOUTPROPERTY", "NAME"}));
			}
			// TARGET goes through the same three steps, with codes 6 (missing column), 7 (not a
			// string, including DBNull) and 8 (empty string).
			if (_LayoutPropertyRow.Table.Columns.Contains("TARGET")){
				if (_LayoutPropertyRow["TARGET"] is string){
					string name = (string)_LayoutPropertyRow["TARGET"];
					if (name == null || name == String.Empty){
						throw new FE_ErrorException(new Error(_EC, 8, 1, new List<string> { "LAYOUTPROPERTY", "TARGET" }));
					}
				}
				else{
					throw new FE_ErrorException(new Error(_EC, 7, 1, new List<string> { "LAYOUTPROPERTY", "TARGET","string" }));
				}
			}
			else{
				throw new FE_ErrorException(new Error(_EC, 6, 1, new List<string> { "LAYOUTPROPERTY", "TARGET" }));
			}
		}
		/// <summary>
		/// The value is cast on every read; construction ensured a non-empty string, but if NAME is
		/// later set to DBNull the cast throws InvalidCastException.
		/// </summary>
		public string Name
		{
			get { return (string)_LayoutPropertyRow["NAME"]; }
		}
		/// <summary>
		/// This reads the row live in the same way as Name, so it reflects any later change to
		/// TARGET.
		/// </summary>
		public string Target
		{
			get { return (string)_LayoutPropertyRow["TARGET"]; }
		}
		[TestFixture]
		class BaseLayoutPropertyTest
		{
			/// <summary>
			/// Returns a DataSet whose LAYOUTPROPERTY table has one all-DBNull row, so each test
			/// must fill NAME and TARGET itself, plus a WrongTable row used to reach the table-name
			/// check.
			/// </summary>
			private DataSet generateTestDataSet()
			{
				DataSet table = new DataSet();
				DataTable testTable = new DataTable("LAYOUTPROPERTY");
				testTable.Columns.Add("NAME", typeof(string));
				testTable.Columns.Add("TARGET", typeof(string));
				testTable.Columns.Add("TEXT_Id", typeof(int));
				testTable.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value);
				table.Tables.Add(testTable);
				DataTable wrongTable = new DataTable("WrongTable");
				wrongTable.Columns.Add("Column1" , typeof(string));
				wrongTable.Columns.Add("Column2" , typeof(string));
				wrongTable.Rows.Add("1", "2");
				table.Tables.Add(wrongTable);
				return table;
			}
			#region Konstruktorentests
			[Test]
			public void Test_BaseLayoutProperty_Constructor()
			{
				DataSet testTable = this.generateTestDataSet();
				try
				{
					BaseLayoutProperty lp = new BaseLayoutProperty(null);
					Assert.Fail("Exception: Null-Pointer Übergabe > ungültig");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
				try
				{
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["WrongTable"].Rows[0]);
					Assert.Fail("Exception: Übergabe einer DataRow einer falschen DataTable");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
			}
			#endregion
			#region Methodentests
			[Test]
			public void Test_Name_Property()
			{
				DataSet testTable = this.generateTestDataSet();
				testTable.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = "TestName";
				testTable.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = "TestTarget";
				try
				{
					// Both steps share one data set, in order: NAME is removed, then re-added as
					// float; the re-added column gives the existing row DBNull, so the second
					// attempt fails the string-type check.
					testTable.Tables["LAYOUTPROPERTY"].Columns.Remove("NAME");
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-NAME > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
				try
				{
					testTable.Tables["LAYOUTPROPERTY"].Columns.Add("NAME", typeof(float));
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-NAME > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
				// A fresh data set restores the string NAME column, so an empty string passes the
				// type check and fails the emptiness check with code 5.
				testTable = this.generateTestDataSet();
				try
				{
					testTable.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = "";
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-NAME > liefert null oder empty");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
			}
			[Test]
			public void Test_Target_Property()
			{
				DataSet testTable = this.generateTestDataSet();
				testTable.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = "TestName";
				testTable.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = "TestTarget";
				try
				{
					// NAME still holds TestName here, so each attempt gets past the NAME checks
					// and fails on TARGET: first as a missing column (code 6), then as a DBNull
					// float column (code 7).
					testTable.Tables["LAYOUTPROPERTY"].Columns.Remove("TARGET");
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-TARGET > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
				try
				{
					testTable.Tables["LAYOUTPROPERTY"].Columns.Add("TARGET", typeof(float));
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-TARGET > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
				testTable = this.generateTestDataSet();
				try
				{
					testTable.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = "";
					BaseLayoutProperty lp = new BaseLayoutProperty(testTable.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Exception: Tabelle-LAYOUTPROPERTY > Spalte-TARGET > liefert null oder empty");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf<FE_ErrorException>(ex, "FE_ErrorException erwartet");
				}
			}
			#endregion
			#region Konstruktortest
			[Test]
			public void Test_KonstruktorKorrekteÜbergaben()
			{
				string expectedName = "sdlkfj489uz394gjeriug498gftu";
				string expectedTarget = "kjsafklasdjf89432r032jiojf32jr";

				DataSet testDataset = this.generateTestDataSet();
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = expectedName;
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = expectedTarget;
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TEXT_Id"] = 0;
				// A row with both strings set passes every check; the constructor never reads
				// TEXT_Id.
				BaseLayoutProperty baseObject = new BaseLayoutProperty(testDataset.Tables["LAYOUTPROPERTY"].Rows[0]);
				Assert.AreEqual(expectedName, baseObject.Name, "Die Rückgabe von Name entspricht nicht dem im Konstruktorübergebenen Wert");
				Assert.AreEqual(expectedTarget, baseObject.Target, "Die Rückgabe von Name entspricht nicht dem im Konstruktor übergebenen Wert");
			}

			[Test]
			public void TestKonstruktorFalscheÜbgergaben()
			{
				try
				{
					BaseLayoutProperty baseObject = new BaseLayoutProperty(null);
					Assert.Fail("Null übergaben an den Konstruktor haben nicht zur exception geführt");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf<FE_ErrorException>(e, "Fehler ist nicht von type Cyvofen Errorexception");
				}
			}

			[Test]
			public void TestKonstruktorFalscheName()
			{
				string expectedTarget = "kjsafklasdjf89432r032jiojf32jr";
				DataSet testDataset = this.generateTestDataSet();
				// DBNull in NAME fails the type check with code 4 before TARGET is looked at.
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = DBNull.Value;
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = expectedTarget;
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TEXT_Id"] = 0;


				try
				{
					BaseLayoutProperty baseObject = new BaseLayoutProperty(testDataset.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Null übergabe des Namens an den Konstruktor haben nicht zur exception geführt");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf<FE_ErrorException>(e, "Fehler ist nicht von type Cyvofen Errorexception");
				}
			}

			[Test]
			public void TestKonstruktorFalschesTarget()
			{
				string expectedName = "sdlkfj489uz394gjeriug498gftu";
				DataSet testDataset = this.generateTestDataSet();
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["NAME"] = expectedName;
				// NAME is valid here, so the DBNull TARGET fails its type check with code 7.
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TARGET"] = DBNull.Value;
				testDataset.Tables["LAYOUTPROPERTY"].Rows[0]["TEXT_Id"] = 0;
				try
				{
					BaseLayoutProperty baseObject = new BaseLayoutProperty(testDataset.Tables["LAYOUTPROPERTY"].Rows[0]);
					Assert.Fail("Null übergabe des Targets an den Konstruktor haben nicht zur exception geführt");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf<FE_ErrorException>(e, "Fehler ist nicht von type Cyvofen Errorexception");
				}
			}

			#endregion
		}
	}
}
