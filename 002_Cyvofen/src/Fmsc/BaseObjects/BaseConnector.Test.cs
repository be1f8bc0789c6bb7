/*
 * NUnit tests that build BaseConnector objects from the DataSet returned by
 * BaseObject.BaseObjectTest.GenerateTestDataSet, and check both how each CONNECTOR column is
 * rejected and how it is read. Most tests first damage the DataSet by dropping a column, re-adding
 * it as float, or writing a bad value, and expect the constructor to throw FE_ErrorException. They
 * then regenerate the DataSet and compare the getters with the row. The getters re-read the
 * DataRow on every call, so several tests build one connector and then change the row under it.
 * BasePortStub supplies the owner port that the constructor requires.
 */
using System;
using System.Data;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Enums = Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects
{
	public partial class BaseConnector : iBaseConnector, IBaseIdObject, iBaseCallData
	{
		/// <summary>
		/// The fixture is nested inside the partial BaseConnector, so it compiles as part of the
		/// class it tests.
		/// </summary>
		[TestFixture]
		private class BaseConnectorTest
		{
			[Test]
			public void Test_BaseConnector_Constructor()
			{
				// The constructor rejects a null owner, so every test needs a BasePortStub
				// instance even when ownership plays no part.
				var bpstub = new BasePortStub();

				Exception excep;

				// Changes to this DataSet persist, so later sections call GenerateTestDataSet
				// again when they need an undamaged copy.
				var ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				// Each try expects the constructor to throw. If it returns, Assert.Fail throws an
				// AssertionException, the catch below receives it, and IsInstanceOf rejects it, so
				// the test still fails.
				try
				{
					// The owner is checked before the row, so this raises error 1 even though the
					// row itself is valid.
					new BaseConnector(null, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Exception: Null-Pointer auf iBasePort > ungültige Übergabe");
				}
				catch (Exception ex)
				{
					excep = ex;
					Assert.IsInstanceOf(typeof (FE_ErrorException), excep, "FE_ErrorException erwartet");
				}

				try
				{
					// A null row reaches the second guard and raises error 2.
					new BaseConnector(bpstub, null);
					Assert.Fail("Exception: Null-Pointer auf DataRow > ungültige Übergabe");
				}
				catch (Exception ex)
				{
					excep = ex;
					Assert.IsInstanceOf(typeof (FE_ErrorException), excep, "FE_ErrorException erwartet");
				}

				try
				{
					// A row from POSITION fails the table-name check against "CONNECTOR" and
					// raises error 3.
					new BaseConnector(bpstub, ds.Tables["POSITION"].Rows[0]);
					Assert.Fail("Exception: Übergabe einer DataRow einer falschen Tabelle");
				}
				catch (Exception ex)
				{
					excep = ex;
					Assert.IsInstanceOf(typeof (FE_ErrorException), excep, "FE_ErrorException erwartet");
				}

				try
				{
					// Without the CONNECTOR_Id column the constructor raises error 5. The removal
					// stays in ds, which is why the next section regenerates it.
					ds.Tables["CONNECTOR"].Columns.Remove("CONNECTOR_Id");
					new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Exception: Tabelle-CONNECTOR > Spalte-CONNECTOR_Id (TagPointer) > nicht vorhanden");
				}
				catch (Exception ex)
				{
					excep = ex;
					Assert.IsInstanceOf(typeof (FE_ErrorException), excep, "FE_ErrorException erwartet");
				}

				// -----------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					ds.Tables["CONNECTOR"].Columns.Remove("CONNECTOR_Id");
					// A column added to a table that already has rows holds DBNull in those rows.
					// The `is int` test fails on DBNull, so this expects error 6 rather than a
					// conversion error.
					ds.Tables["CONNECTOR"].Columns.Add("CONNECTOR_Id", typeof (float));
					new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Exception: Tabelle-CONNECTOR > Spalte-CONNECTOR_Id (TagPointer) > nicht vom Typ-int");
				}
				catch (Exception ex)
				{
					excep = ex;
					Assert.IsInstanceOf(typeof (FE_ErrorException), excep, "FE_ErrorException erwartet");
				}
			}

			[Test]
			public void Test_BaseConnector_Owner()
			{
				var bpstub = new BasePortStub();

				var ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Built from a valid first row, so the constructor must succeed here.
				var connector = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				// AreSame checks reference identity: Owner must return the very port object passed
				// in, not an equal copy.
				Assert.AreSame(bpstub, connector.Owner, "BaseConnector gibt den falschen Owner zurück");
			}

			[Test]
			public void Test_BaseConnector_Find()
			{
				var bpstub = new BasePortStub();

				var ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				// Every CONNECTOR row in the test DataSet must pass constructor validation,
				// otherwise this loop throws before any assertion.
				foreach (DataRow connRow in ds.Tables["CONNECTOR"].Rows)
				{
					// The first Find call uses the connector's own Id and must return the
					// connector itself. The later calls rely on child Ids starting with that Id,
					// because Find searches children only under that prefix.
					var connector = new BaseConnector(bpstub, connRow);

					//testen auf die eigene Id
					IBaseIdObject foundObject = connector.Find((string) connRow["ID"]);
					Assert.IsNotNull(foundObject,
					                 "Find Methode hat den Verwies auf das eigene Objekt " + (string) connRow["ID"] +
					                 " von Connector nicht gefunden -> Null reference");
					Assert.AreSame(connector, foundObject, "Find Mehtode hat das falsche Objekt bei der abfrage der Id des aktuellen Objekts zurückgegeben");

					//testen auf Textunterobjekte
					var textRows =
						ds.Tables["TEXT"].AsEnumerable().Where(
							text => text["CONNECTOR_Id"] is int && (int) text["CONNECTOR_Id"] == (int) connRow["CONNECTOR_Id"]);

					// BaseText objects are created by the constructor and not by the test, so the
					// test compares only the Id of the found object.
					foreach (var textRow in textRows)
					{
						foundObject = connector.Find((string) textRow["ID"]);
						Assert.IsNotNull(foundObject,
						                 "Find Methode hat Das Text Unterobjekt " + (string) textRow["ID"] +
						                 " von Connector nicht gefunden -> Null reference");
						Assert.AreEqual((string) textRow["ID"], foundObject.Id, "Find Funktion hat ein Objekt mit der falschen Id geliefert.");
					}

					//testen auf die Positionsobjektreferenz
					var pos_rows =
						ds.Tables["POSITION"].AsEnumerable().Where(pos => pos["CONNECTOR_Id"] is int && (int) pos["CONNECTOR_Id"] == (int) connRow["CONNECTOR_Id"]);

					// For each POSITION row linked to this connector, Find must reach the position
					// either by its Id or through the position's own Find.
					foreach (var pos_row in pos_rows)
					{
						if (pos_row["CONNECTOR_Id"] is int)
						{
							foundObject = connector.Find((string) pos_row["ID"]);
							Assert.NotNull(
								foundObject,
								"Find hat einen Nullpointer anstatt der Position von Connector geliefert");
							Assert.AreEqual((string)pos_row["ID"], foundObject.Id,
							                "Find hat die Falsche Position von Connector geliefert");
						}
					}
				}

				//-----------------------------------------------------------------------

				string searchId = "Cyvofen_Id_Test_ConnectorFail-Position1";
				// The first POSITION row is renamed before the connector is built, so the position
				// object carries the new Id. This Id is expected not to start with the connector's
				// Id, so Find never looks at children and returns null.
				ds.Tables["POSITION"].Rows[0]["ID"] = searchId;

				var conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				IBaseIdObject obj = conn.Find(searchId);

				Assert.IsNull(obj, "Find Methode hat trotz falscher Id des üergeprdneten Objektes ein Subobjekt gefunden");

				searchId = "Cyvofen_Id_Test_ConnectorFail-Text1";
				// The same check for a TEXT row: the renamed child exists, but the prefix test in
				// Find blocks the search.
				ds.Tables["TEXT"].Rows[1]["ID"] = searchId;

				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				obj = conn.Find(searchId);

				Assert.IsNull(obj, "Find Methode hat trotz falscher Id des üergeprdneten Objektes ein Subobjekt gefunden");

				// An Id matching neither the connector nor any child prefix must give null.
				searchId = "Cyvofen_Id_Test_ConnectorFail";

				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				obj = conn.Find(searchId);

				Assert.IsNull(obj, "Find Methode hat trotz falscher Id ein Objekt gefunden");
			}

			[Test]
			public void Test_BaseConnector_Address()
			{
				var msgs = new MessagesStub();

				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				// Dropping ADDRESS raises error 7. The next block reuses this damaged table.
				try
				{
					ds.Tables["CONNECTOR"].Columns.Remove("ADDRESS");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ADDRESS > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					// The re-added float column holds DBNull, which is not a string, so error 8 is
					// expected.
					ds.Tables["CONNECTOR"].Columns.Add("ADDRESS", typeof (float));
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ADDRESS > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// An empty string passes the type check and raises error 9 before any parsing.
					ds.Tables["CONNECTOR"].Rows[0]["ADDRESS"] = "";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ADDRESS > liefert emtpy-String");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					// A non-numeric string fails int.TryParse and raises error 10.
					ds.Tables["CONNECTOR"].Rows[0]["ADDRESS"] = "ungültig";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ADDRESS > liefert keinen int-Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					// "-1" parses as an int but is negative, so error 11 is expected.
					ds.Tables["CONNECTOR"].Rows[0]["ADDRESS"] = "-1";
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ADDRESS > liefert einen neg. Wert > ungültig");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Keys are expected uint results and values are the stored strings. For example
				// "65500" goes through Convert.ToUInt32 to 65500. AreEqual compares int and uint
				// by numeric value.
				var testeDaten = new System.Collections.Generic.Dictionary<int, string>
				                 	{
				                 		{0, "0"},
				                 		{1, "1"},
				                 		{65500, "65500"},
				                 		{55, "55"}
				                 	};

				// Built once. Each loop round rewrites ADDRESS on the same row, and the getter
				// sees the new text because it reads the row on every call.
				conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);

				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["ADDRESS"] = td.Value;
					Assert.AreEqual(td.Key, conn.Address,
					                "von der Klasse generierte Address stimmt nicht mit der Address im Dataset überein");
				}
			}

			[Test]
			public void Test_BaseConnector_DataDirection()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// Missing DIRECTION raises error 12, and the float column added next raises
					// error 13.
					ds.Tables["CONNECTOR"].Columns.Remove("DIRECTION");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DIRECTION > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Columns.Add("DIRECTION", typeof (float));
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DIRECTION > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// A string that names no BaseConnectorDataDirection member fails Enum.TryParse
					// and raises error 14.
					ds.Tables["CONNECTOR"].Rows[0]["DIRECTION"] = "ungültig";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DIRECTION > liefert keinen enum-BaseConnectorDataDirection Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// The constructor and the getter both parse with ignoreCase set to true, so each
				// spelling must map to the same member.
				var testeDaten = new System.Collections.Generic.Dictionary<string, Enums.
				                                                   	BaseConnectorDataDirection>
				                 	{
				                 		{"quelle", Enums.BaseConnectorDataDirection.Quelle},
				                 		{"senke", Enums.BaseConnectorDataDirection.Senke},
				                 		{"Quelle", Enums.BaseConnectorDataDirection.Quelle},
				                 		{"Senke", Enums.BaseConnectorDataDirection.Senke},
				                 		{"QUELLE", Enums.BaseConnectorDataDirection.Quelle},
				                 		{"SENKE", Enums.BaseConnectorDataDirection.Senke}
				                 	};
				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["DIRECTION"] = td.Key;
					// A new connector is built for each spelling, so the constructor's own
					// TryParse is also exercised for every case variant.
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(td.Value, conn.DataDirection,
					                "von der Klasse zurückgegebene DataDirection stimmt nicht mit der DataDirection im Dataset überein");
				}
			}

			[Test]
			public void Test_BaseConnector_DataType()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// DATATYPE follows the same pattern: missing raises 15, non-string raises 16,
					// and an unknown name raises 17.
					ds.Tables["CONNECTOR"].Columns.Remove("DATATYPE");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DATATYPE > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Columns.Add("DATATYPE", typeof (float));
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DATATYPE > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					ds.Tables["CONNECTOR"].Rows[0]["DATATYPE"] = "ungültig";
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DATATYPE > liefert keinen enum-BaseConnectorDataType Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Four members, each in lower, mixed and upper case. All are accepted because
				// parsing ignores case.
				var testeDaten = new System.Collections.Generic.Dictionary<string, Enums.BaseConnectorDataType>
				                 	{
				                 		{"boolean", Enums.BaseConnectorDataType.Boolean},
				                 		{"Boolean", Enums.BaseConnectorDataType.Boolean},
				                 		{"BOOLEAN", Enums.BaseConnectorDataType.Boolean},
				                 		{"decimal", Enums.BaseConnectorDataType.Decimal},
				                 		{"Decimal", Enums.BaseConnectorDataType.Decimal},
				                 		{"DECIMAL", Enums.BaseConnectorDataType.Decimal},
				                 		{"signeddecimal", Enums.BaseConnectorDataType.SignedDecimal},
				                 		{"SignedDecimal", Enums.BaseConnectorDataType.SignedDecimal},
				                 		{"SIGNEDDECIMAL", Enums.BaseConnectorDataType.SignedDecimal},
				                 		{"message", Enums.BaseConnectorDataType.Message},
				                 		{"Message", Enums.BaseConnectorDataType.Message},
				                 		{"MESSAGE", Enums.BaseConnectorDataType.Message}
				                 	};

				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["DATATYPE"] = td.Key;
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(td.Value, conn.DataType,
					                "von der Klasse generierter DataType stimmt nicht mit dem DataType im Dataset überein");
				}
			}

			[Test]
			public void Test_BaseConnector_ForceConnect()
			{
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// FORCE_CONNECT: missing raises error 18 and a non-string value raises error
					// 19.
					ds.Tables["CONNECTOR"].Columns.Remove("FORCE_CONNECT");
					new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-FORCE_CONNECT > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Columns.Add("FORCE_CONNECT", typeof (float));
					new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-FORCE_CONNECT > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// bool.TryParse accepts only true or false in any case, so "ungültig" raises
					// error 20.
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "ungültig";
					new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-FORCE_CONNECT > liefert keinen Bool-Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Two connectors on different rows get opposite values in each round, which shows
				// that each getter reads its own row.
				var testeDaten = new System.Collections.Generic.List<bool> {true, false, true, false, false, true, true, true};
				var conn1 = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
				var conn2 = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[1]);

				foreach (var td in testeDaten)
				{
					// A bool is written into a column the constructor requires to hold strings.
					// The assertion expects bool.Parse in the getter to read it back as the same
					// value.
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = td;
					ds.Tables["CONNECTOR"].Rows[1]["FORCE_CONNECT"] = !td;
					Assert.AreEqual(td, conn1.ForceConnect,
					                "Wert für ForceConnect entspricht nicht dem Wert im Dataset");
					Assert.AreEqual(!td, conn2.ForceConnect,
					                "Wert für ForceConnect entspricht nicht dem Wert im Dataset");
				}
			}

			[Test]
			public void Test_BaseConnector_ProcessType()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				//testen auf nicht vorhandenes ProcessType
				var exeptionswurfgeglueckt = false;

				try
				{
					// A missing PROCESS_TYPE raises error 45. The error's parameter is this.Id,
					// which the constructor has already validated by this point.
					ds.Tables["CONNECTOR"].Columns.Remove("PROCESS_TYPE");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
				}

				catch (Exception ex)
				{
					exeptionswurfgeglueckt = true;
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					// The ErrorID, MethodID and ClassID fields match the arguments of `new
					// Error(_EC, 45, 1)` and the class id of _EC.
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class ID");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method ID");
					Assert.AreEqual(45, ((FE_ErrorException)ex).error.ErrorID, "Falsche Method ID");
				}

				Assert.True(exeptionswurfgeglueckt, "Fehlende Exception: Tabelle-CONNECTOR > Spalte-PROCESS_TYPE > nicht vorhanden");

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				//testen auf ungültiges PROCESSTYPE
				exeptionswurfgeglueckt = false;

				try
				{
					// "normahl" is a non-empty string that fails Enum.TryParse, so error 46 is
					// expected.
					ds.Tables["CONNECTOR"].Rows[0]["PROCESS_TYPE"] = "normahl";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
				}

				catch (Exception ex)
				{
					exeptionswurfgeglueckt = true;
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class ID");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method ID");
					Assert.AreEqual(46, ((FE_ErrorException)ex).error.ErrorID, "Falsche Method ID");
				}



				// Case variants of both members must parse the same way. A DBNull value, which is
				// not covered here, would read as Normal.
				System.Collections.Generic.Dictionary<string, Enums.BaseConnectorProcessType> testeDaten = new System.Collections.Generic.Dictionary<string, Enums.BaseConnectorProcessType>
					{
						{"Normal", Enums.BaseConnectorProcessType.Normal},
						{"Reset", Enums.BaseConnectorProcessType.Reset},
						{"NORMAL", Enums.BaseConnectorProcessType.Normal},
						{"RESET", Enums.BaseConnectorProcessType.Reset},
						{"normal", Enums.BaseConnectorProcessType.Normal},
						{"reset", Enums.BaseConnectorProcessType.Reset}
					};

				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["PROCESS_TYPE"] = td.Key;
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(td.Value, conn.ProcessType,
																"Es wurde der falsche Hardwaretyp zurückgegeben. Der zurückgegebene Hardwaretyp entspricht nicht dem Typ der im Dataset angegeben ist");

				}
			}

			/// <summary>
			/// Checks ID: it must exist, be a string, be non-empty, and match the pattern that
			/// begins with Cyvofen_Id_.
			/// </summary>
			[Test]
			public void Test_BaseConnector_ID()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// ID checks: missing raises 21, and the float column raises 22 because DBNull
					// is not a string.
					ds.Tables["CONNECTOR"].Columns.Remove("ID");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ID > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Columns.Add("ID", typeof (float));
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ID > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// An empty Id is rejected as error 23 before the regex is applied.
					ds.Tables["CONNECTOR"].Rows[0]["ID"] = "";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ID > liefert empty-String");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					// No Cyvofen_Id_ prefix, so the pattern fails and error 24 is raised.
					ds.Tables["CONNECTOR"].Rows[0]["ID"] = "ungültigeId";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------
				System.Collections.Generic.List<string> testeDaten = new System.Collections.Generic.List<string>
				                                                                 	{
				                                                                 		"Cyvofen_Id_ersteTestID",
				                                                                 		"Cyvofen_Id_klcjvsahd8_f4u98ru9845_hjf",
				                                                                 		"Cyvofen_Id_x"
				                                                                 	};
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// conn1 is built once on row 0. Inside the loop its Id follows every rewrite of
				// the row, while conn is rebuilt so each Id also passes the constructor's regex.
				var conn1 = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
				foreach (string td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["ID"] = td;
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(td, conn.Id,
					                "von der Klasse zurückgegebene ID stimmt nicht mit der ID im Dataset überein");
					Assert.AreEqual(td, conn1.Id,
					                "von der Klasse zurückgegebene ID stimmt nicht mit der ID im Dataset überein");
				}
			}

			[Test]
			public void Test_BaseConnector_HardwareType()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// HARDWARE_TYPE: missing raises 29 and non-string raises 30.
					ds.Tables["CONNECTOR"].Columns.Remove("HARDWARE_TYPE");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-HARDWARETYP > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Columns.Add("HARDWARE_TYPE", typeof (float));
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-HARDWARETYP > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				//testen auf ungültige Werte
				System.Collections.Generic.List<string> testeDatenFalsch = new System.Collections.Generic.List<string> {"", "x"};

				// Both "" and "x" fail Enum.TryParse on ConnectorHardwareTyp and raise error 31.
				foreach (var falscheDaten in testeDatenFalsch)
				{
					try
					{
						ds.Tables["CONNECTOR"].Rows[0]["HARDWARE_TYPE"] = falscheDaten;
						conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
						Assert.Fail("Ungültiger Wert in HardwareTyp führte nicht zur Exception!");
					}
					catch (FE_ErrorException ex)
					{
						Assert.IsInstanceOf(typeof (FE_ErrorException),ex , "FE_ErrorException erwartet");
					}
				}

				//testen auf gültige Werte
				System.Collections.Generic.Dictionary<string, Enums.ConnectorHardwareTyp> testeDatenRichtig = new System.Collections.Generic.Dictionary<string, Enums.ConnectorHardwareTyp>
					{
						{"NO_HARDWARE", Enums.ConnectorHardwareTyp.NO_HARDWARE},
						{"A_HARDWARE", Enums.ConnectorHardwareTyp.A_HARDWARE},
						{"B_HARDWARE", Enums.ConnectorHardwareTyp.B_HARDWARE},
						{"no_hardware", Enums.ConnectorHardwareTyp.NO_HARDWARE},
						{"a_hardware", Enums.ConnectorHardwareTyp.A_HARDWARE},
						{"b_hardware", Enums.ConnectorHardwareTyp.B_HARDWARE}
					};

				// Upper- and lower-case names must both resolve, because parsing ignores case.
				foreach (var richtigeDaten in testeDatenRichtig)
				{
					ds.Tables["CONNECTOR"].Rows[0]["HARDWARE_TYPE"] = richtigeDaten.Key;
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(richtigeDaten.Value, conn.HardwareType,
					                "Es wurde der falsche Hardwaretyp zurückgegeben. Der zurückgegebene Hardwaretyp entspricht nicht dem Typ der im Dataset angegeben ist");
				}
			}

			[Test]
			public void Test_BaseConnector_Position()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// Without a POSITION table the constructor raises error 25, because a
					// connector needs exactly one position.
					ds.Tables.Remove("POSITION");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-POSITION > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// A POSITION table without CONNECTOR_Id raises error 26.
					ds.Tables["POSITION"].Columns.Remove("CONNECTOR_Id");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-POSITION > Spalte-CONNECTOR_Id > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException");
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// Per the failure text, this adds a second POSITION row linked to the same
					// connector. IsPositionEntryUnique then rejects the set, which raises error
					// 27.
					ds.Tables["POSITION"].Rows.Add("Cyvofen_Id_Test_Connector1+Position1", "65", "-1", 0, DBNull.Value);
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-POSITION > mehrere Position-Einträge mit denselben TagPointer vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// The first POSITION row is relinked to id 2, and the first connector is then
					// expected to find no position, which raises error 28.
					ds.Tables["POSITION"].Rows[0]["CONNECTOR_Id"] = 2;
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-POSITION > kein passender Position-Eintrag vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Rows 0 and 1 get the same values in opposite order. In round 0, for example, row
				// 0 holds X=1, Y=2 and row 1 holds X=-1, Y=-2. Only row 0's values are asserted,
				// so the connector must have chosen its own POSITION row and not merely the first
				// row with coordinates.
				var testeDatenX = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
				var testeDatenY = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
				testeDatenX.Add(new System.Collections.Generic.KeyValuePair<int, string>(1, "1"));
				testeDatenY.Add(new System.Collections.Generic.KeyValuePair<int, string>(2, "2"));
				testeDatenX.Add(new System.Collections.Generic.KeyValuePair<int, string>(65001, "65001"));
				testeDatenY.Add(new System.Collections.Generic.KeyValuePair<int, string>(65002, "65002"));
				testeDatenX.Add(new System.Collections.Generic.KeyValuePair<int, string>(-65001, "-65001"));
				testeDatenY.Add(new System.Collections.Generic.KeyValuePair<int, string>(-65002, "-65002"));
				testeDatenX.Add(new System.Collections.Generic.KeyValuePair<int, string>(-1, "-1"));
				testeDatenY.Add(new System.Collections.Generic.KeyValuePair<int, string>(-2, "-2"));
				var testeDatenX1 = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
				var testeDatenY1 = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
				testeDatenX1.Add(new System.Collections.Generic.KeyValuePair<int, string>(-1, "-1"));
				testeDatenY1.Add(new System.Collections.Generic.KeyValuePair<int, string>(-2, "-2"));
				testeDatenX1.Add(new System.Collections.Generic.KeyValuePair<int, string>(-65001, "-65001"));
				testeDatenY1.Add(new System.Collections.Generic.KeyValuePair<int, string>(-65002, "-65002"));
				testeDatenX1.Add(new System.Collections.Generic.KeyValuePair<int, string>(65001, "65001"));
				testeDatenY1.Add(new System.Collections.Generic.KeyValuePair<int, string>(65002, "65002"));
				testeDatenX1.Add(new System.Collections.Generic.KeyValuePair<int, string>(1, "1"));
				testeDatenY1.Add(new System.Collections.Generic.KeyValuePair<int, string>(2, "2"));

				// These guard the indexing below, which reads all four lists with the same index.
				Assert.AreEqual(testeDatenX.Count, testeDatenY.Count, "interner Testfehler, testarrays haben unterschiedliche Größe");
				Assert.AreEqual(testeDatenX1.Count, testeDatenY1.Count, "interner Testfehler, testarrays haben unterschiedliche Größe");
				Assert.AreEqual(testeDatenX.Count, testeDatenX1.Count, "interner Testfehler, testarrays haben unterschiedliche Größe");
				for (var i = 0; i < testeDatenX.Count; i++)
				{
					ds.Tables["POSITION"].Rows[0]["X"] = testeDatenX[i].Value;
					ds.Tables["POSITION"].Rows[0]["Y"] = testeDatenY[i].Value;
					ds.Tables["POSITION"].Rows[1]["X"] = testeDatenX1[i].Value;
					ds.Tables["POSITION"].Rows[1]["Y"] = testeDatenY1[i].Value;
					// The connector is rebuilt each round because the position object is created
					// in the constructor.
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					var td = testeDatenX[i];
					Assert.AreEqual(td.Key, conn.Position.Value.X,
					                "Von der Klasse zurückgegebene X Position stimmt nicht mit der X Position im Dataset überein");
					Assert.AreEqual(testeDatenY[i].Key, conn.Position.Value.Y,
					                "Von der Klasse zurückgegebene Y Position stimmt nicht mit der Y Position im Dataset überein");
				}
			}

			[Test]
			public void Test_BaseConnector_BaseTexts()
			{
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// A missing TEXT table is allowed: Texte must be empty and no exception may
					// occur, and the catch turns any exception into a failure.
					ds.Tables.Remove("TEXT");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(0, conn.Texte.Length,
					                "Anzahl der verfügbaren Texte im Connector muß bei fehlender Tabelle TEXT null sein");
				}
				catch (Exception ex)
				{
					Assert.Fail("Das fehlen der Tabelle TEXT darf nicht zu einer Exeption führen. Exception : " + ex.Message);
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// A TEXT table without CONNECTOR_Id is treated the same way as a missing
					// table.
					ds.Tables["TEXT"].Columns.Remove("CONNECTOR_Id");
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.AreEqual(0, conn.Texte.Length,
					                "Anzahl der verfügbaren Texte im Connector muß bei fehlender Spalte CONNECTOR_Id in Tabelle TEXT null sein");
				}
				catch (Exception ex)
				{
					Assert.Fail("Eine fehlende Spalte CONNECTOR_Id in der Tabelle TEXT darf nicht zu einer Execption führen. Exception : " +
					            ex.Message);
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				// The generated DataSet links exactly two TEXT rows to the first connector.
				Assert.AreEqual(2, conn.Texte.Length, "Zuviele oder zuwenig Texte aus dem Dataset eingelesen");

				foreach (DataRow role in ds.Tables["TEXT"].Rows)
				{
					// Only TEXT rows whose CONNECTOR_Id is non-null and equals the first
					// connector's CONNECTOR_Id are checked, and each must appear in Texte by Id.
					if (ds.Tables["CONNECTOR"].Rows[0]["CONNECTOR_Id"] != DBNull.Value && role["CONNECTOR_Id"] != DBNull.Value &&
					    (int) role["CONNECTOR_Id"] == (int) ds.Tables["CONNECTOR"].Rows[0]["CONNECTOR_Id"])
					{
						var isFound = false;

						foreach (iBaseText text in conn.Texte)
						{
							var baseText = (BaseText) text;
							if ((string) role["ID"] == baseText.Id)
							{
								isFound = true;
							}
						}

						Assert.IsTrue(isFound, "Der Text mit der Id " + (string) role["ID"] + "wurde nicht in der Texteauflistung gefunden");
					}
				}
			}
		
			[Test]
			public void Test_BaseConnector_IO_Mask()
			{
				var portStub = new BasePortStub();
				BaseConnector conn;

				var ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// IO_MASK: missing raises error 37.
					ds.Tables["CONNECTOR"].Columns.Remove("IO_MASK");
					conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-IO_MASK > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// DBNull is not a string, which raises error 38.
					ds.Tables["CONNECTOR"].Rows[0]["IO_MASK"] = DBNull.Value;
					conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-IO_MASK > liefert keinen Wert vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				try
				{
					// An empty string raises error 39. The two blocks below reuse this row without
					// regenerating it.
					ds.Tables["CONNECTOR"].Rows[0]["IO_MASK"] = string.Empty;
					conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-IO_MASK > liefert emtpy-String");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					// A non-numeric string raises error 40, and "-1" below raises error 41.
					ds.Tables["CONNECTOR"].Rows[0]["IO_MASK"] = "ungültiger Int-Wert";
					conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-IO_MASK > liefert keinen int-Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				try
				{
					ds.Tables["CONNECTOR"].Rows[0]["IO_MASK"] = "-1";
					conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-IO_MASK > liefert einen neg. Wert > ungültig");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				var testeDaten = new System.Collections.Generic.Dictionary<int, string>
				                 	{
				                 		{0, "0"},
				                 		{1, "1"},
				                 		{65500, "65500"},
				                 		{55, "55"}
				                 	};

				// Built once. The getter converts the current IO_MASK text on each call, so "55"
				// reads as 55.
				conn = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[0]);

				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["IO_MASK"] = td.Value;
					Assert.AreEqual(td.Key, conn.IO_Mask,
					                "Die von der Klasse generierte IO_Mask stimmt nicht mit der im DataSet überein");
				}
			}

			[Test]
			public void Test_BaseConnector_Pairing()
			{
				var portStub = new BasePortStub();
				var ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				// no Pairing:
				var connStandart = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[1]);
				// Port with Pairing:
				var connPairingA = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[2]);
				// Port with Pairing:
				var connPairingB = new BaseConnector(portStub, ds.Tables["CONNECTOR"].Rows[3]);

				Assert.AreEqual((string) ds.Tables["CONNECTOR"].Rows[2]["ID"], connPairingB.Pairing, "Es wird nicht die ID des Pairingspartners geliefert");
				Assert.AreEqual((string) ds.Tables["CONNECTOR"].Rows[3]["ID"], connPairingA.Pairing, "Es wird nicht die ID des Pairingspartners geliefert");
				Assert.Null(connStandart.Pairing, "Pairing liefert trotz nicht vorhandeme pairing nicht null");
			}

			/// <summary>
			/// Tests Liest von der Datenbank das Feld DefaultValue aus (bsp. f. AnalogInput 14Bit) 
			/// </summary>
			[Test]
			public void Test_BaseConnector_DefaultValue()
			{
				var msgs = new MessagesStub();
				BaseConnector conn;
				var bpstub = new BasePortStub();
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				//erste FAlsche Daten übergabe mit Force-connect auf false
				try
				{
					// The DEFAULT_VALUE checks run only when ForceConnect is false, so
					// FORCE_CONNECT is forced to "false" before each construction. A missing
					// column raises error 42.
					ds.Tables["CONNECTOR"].Columns.Remove("DEFAULT_VALUE");
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DEFAULT_VALUE > nicht vorhanden");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-Id");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-Id");
					Assert.AreEqual(42, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-Id");

				}

				// zweite Falsche Datenübergabe mit ForceConnect false, aber die default_Value Spalte enthält Datenquatsch
				try
				{
					// The column is re-added as float, so the row holds DBNull, which is not a
					// string and raises error 43.
					ds.Tables["CONNECTOR"].Columns.Add("DEFAULT_VALUE", typeof (float));
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DEFAULT_VALUE > nicht vom Typ-string");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-Id");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-Id");
					Assert.AreEqual(43, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-Id");
				}

				// -------------------------------------------------------------------------

				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();

				//testen auf ungültige Werte

				//Leerer Feldwert
				try
				{
					// An empty string raises error 44.
					ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = "";
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DEFAULT_VALUE > liefert emtpy-String");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-Id");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-Id");
					Assert.AreEqual(44, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-Id");
				}

				//Falscher Feldwert
				try
				{
					// Both non-numeric text and "-1" below fail uint.TryParse and raise error 44.
					ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = "ungültig";
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
					conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DEFAULT_VALUE > liefert keinen UInt32-Wert");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-Id");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-Id");
					Assert.AreEqual(44, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-Id");

				}

				try
				{
					ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = "-1";
					ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
					conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);
					Assert.Fail("Fehlende Exception: Tabelle-CONNECTOR > Spalte-DEFAULT_VALUE > liefert einen neg. Wert > ungültig");
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual(93, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-Id");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-Id");
					Assert.AreEqual(44, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-Id");

				}

				//Testen auf erlaubte Kominationen
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// With ForceConnect true the DEFAULT_VALUE block is skipped, so even a missing
				// column is accepted and DefaultValue returns null.
				ds.Tables["CONNECTOR"].Columns.Remove("DEFAULT_VALUE");
				ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "true";

				//ohne Spalte DEFAULT_VALUE
				conn = new BaseConnector(bpstub,ds.Tables["CONNECTOR"].Rows[0]);
				Assert.IsNull(conn.DefaultValue, "DefaultValue gibt nicht null zurück");
				
				//testet DBNull.Value bei ForceConnect true
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// DBNull is also accepted when ForceConnect is true.
				ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = DBNull.Value;
				ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "true";

				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				Assert.IsNull(conn.DefaultValue, "DefaultValue gibt nicht null zurück");


				//Testen auf auf -values
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Negative text passes when ForceConnect is true, because it is never parsed.
				ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = "-123";
				ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "true";

				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				Assert.IsNull(conn.DefaultValue, "DefaultValue gibt nicht null zurück");


				//Testen optarmal DefaultValue vorhanden
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Even a valid "1" yields null. The availability flag is set only when
				// ForceConnect is false and the value parses.
				ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = "1";
				ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "true";

				conn = new BaseConnector(bpstub, ds.Tables["CONNECTOR"].Rows[0]);

				Assert.IsNull(conn.DefaultValue, "DefaultValue gibt nicht null zurück");
				
				//Testen auf erlaubte Werte
				ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				var testeDaten = new System.Collections.Generic.Dictionary<int, string>
				                 	{
				                 		{0, "0"},
				                 		{5, "5"},
				                 		{138, "138"},
				                 		{47, "47"}
				                 	};

				// ForceConnect is false here, so the construction sets the availability flag. The
				// getter then parses the current text on each call, for example "138" as 138.
				ds.Tables["CONNECTOR"].Rows[0]["FORCE_CONNECT"] = "false";
				conn = new BaseConnector(new BasePortStub(), ds.Tables["CONNECTOR"].Rows[0]);

				foreach (var td in testeDaten)
				{
					ds.Tables["CONNECTOR"].Rows[0]["DEFAULT_VALUE"] = td.Value;
					Assert.AreEqual(td.Key, conn.DefaultValue.Value,
					                "BaseConnector hat DefaultValue einen falschen Wert geliefert");
				}

			}

			// ---------------------------------------------------------------------------
			// ----------------------------------Stubs------------------------------------
			// ---------------------------------------------------------------------------
			private class BasePortStub : BasePortStubTemplate
			{}

			/// <summary>
			/// Get echoes the message id back, and every other member throws NotSupportedException,
			/// so a code path that needs more than Get fails with that exception.
			/// </summary>
			private class MessagesStub : iMessages
			{
				#region iMessages Member

				public string Get(string msgId)
				{
					return msgId;
				}

				public void Add(System.IO.Stream messageStream)
				{
					throw new NotSupportedException();
				}

				public void Add(string messageFileName)
				{
					throw new NotSupportedException();
				}

				public string CountryCode
				{
					get
					{
						throw new NotSupportedException();
					}
					set
					{
						throw new NotSupportedException();
					}
				}

				public string InsertParameterToString(string sourceString, System.Collections.Generic.List<string> insertList)
				{
					throw new NotSupportedException();
				}


				public System.Collections.Generic.Dictionary<string, string> LanguageNames
				{
					get { throw new NotSupportedException(); }
				}
				public void AddCSV(System.IO.Stream messageStream)
				{
					throw new NotSupportedException();
				}

				#endregion
			}
		}
	}
}
