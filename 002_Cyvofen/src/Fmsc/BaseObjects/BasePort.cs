/*
 * Builds a port object from one PORT table row plus the CONNECTOR, TEXT, SIZE, BOUNDS and IMAGE
 * tables of the same DataSet. It checks each required table, column type and value, and throws a
 * numbered FE_ErrorException at the first check that fails. The constructor runs these sections in
 * a fixed order, and the image checks use the connectors collected before them. Other rows belong
 * to the port when their integer PORT_Id equals the port row's, either directly or, for
 * connectors, through a CONNECTOR_PAIR row. Find resolves IDs across the port and its children,
 * and a nested NUnit fixture breaks the test DataSet one item at a time to provoke each error.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using NUnit.Framework;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System;
using System.Reflection;
using System.Windows;
using System.Text.RegularExpressions;
using System.Linq;

namespace Cyvofen.Fmsc.BaseObjects
{
	/// <summary>
	/// A read-only port whose state is filled entirely in the constructor. Id, Category, Enable and
	/// Multiple_Active read the stored row on every call; all other properties return fields fixed
	/// at construction.
	/// </summary>
	public class BasePort : iBasePort
	{
		/// <summary>
		/// Error configuration shared by every Error built below. In each Error(_EC, a, b) call the
		/// first number is the error ID and the second, always 1 here, is the method ID. The tests
		/// read these back as ErrorID and MethodID, and read 96 back as ClassID.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 96);

		/// <summary>
		/// Static, so it is initialized before any instance field, and _EC can use it even though
		/// it is declared after _EC. The one stream object is shared by all instances of the class.
		/// </summary>
		private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

		#region Member
		private Cyvofen.Core.Graphic.GridRect _Bounds;
		private iFileContainer _FileContainer;
		private BaseImage _Icon;
		/// <summary>
		/// Filled only by the constructor's CONNECTOR section, in CONNECTOR table row order. The
		/// image section reads its count and first element, and the nested tests clear and refill
		/// it directly.
		/// </summary>
		private List<iBaseConnector> _Connectors = new List<iBaseConnector>();
		private BasePortImages _Images;
		private iBaseObject _OwnerBaseObject;
		/// <summary>
		/// The validated source row. It stays attached to its DataSet, so later edits to the row
		/// change what Id, Category, Enable and Multiple_Active return.
		/// </summary>
		private DataRow _PortRow;
		private GridSize _Size;
		/// <summary>
		/// Stays empty when the TEXT table or its PORT_Id column is absent; otherwise it holds one
		/// BaseText per matching TEXT row.
		/// </summary>
		private List<iBaseText> _Texts = new List<iBaseText>();
		/// <summary>
		/// True unless the PORT table has a VISIBLE column whose text parses to false.
		/// </summary>
		private bool _Visible;
		#endregion
		#region Properties
		public GridRect Bounds
		{
			// Set from the last BOUNDS row whose PORT_Id matches this port; if no row matches, it
			// keeps the field's default value.
			get { return _Bounds; }
		}
		public string Category
		{
			// Convert.ToString would turn DBNull into an empty string, but the constructor has
			// already required a non-empty string in this column.
			get { return Convert.ToString(_PortRow["CATEGORY"]); }
		}
		public iBaseConnector[] Connectors
		{
			// Returns a new array on each call, so callers cannot add to or remove from the
			// internal list.
			get { return _Connectors.ToArray(); }
		}
		public bool Enable
		{
			// Parses the stored text on every call. The constructor has already checked that the
			// text parses, so this throws only if the row was changed afterwards.
			get { return bool.Parse((string)_PortRow["ENABLE"]); }
		}
		public iBaseImage Icon
		{
			get { return _Icon; }
		}
		public string Id
		{
			get { return Convert.ToString(_PortRow["ID"]); }
		}
		public BasePortImages Images
		{
			get { return _Images; }
		}
		public bool Multiple_Active
		{
			// Same pattern as Enable: the value checked by the constructor is parsed again on
			// every read.
			get { return bool.Parse((string)_PortRow["MULTIPLE_ACTIVE"]); }
		}
		public IBaseIdObject Owner
		{
			get { return _OwnerBaseObject; }
		}
		public GridSize Size
		{
			// Taken from the first SIZE row whose PORT_Id matches; keeps the field default when
			// none does.
			get { return _Size; }
		}
		public Core.Interfaces.iBaseText[] Texts
		{
			// Array copy of the texts, in TEXT table row order.
			get { return _Texts.ToArray(); }
		}
		public bool Visible
		{
			get { return _Visible; }
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Validates and loads the port in sections: the arguments, then the PORT columns ID,
		/// PORT_Id, CATEGORY, MULTIPLE_ACTIVE and ENABLE, then connectors, texts, size, bounds,
		/// images and the optional VISIBLE column. Each failed check throws at once, so no partly
		/// built port reaches the caller. The PORT table must belong to a DataSet, because every
		/// later section reaches the other tables through Table.DataSet.
		/// </summary>
		public BasePort(iBaseObject ownerBaseObject, DataRow portRow, iFileContainer fileContainer)
		{
			// Prüfung auf "null" der Übergabeobjekte
			if (ownerBaseObject == null) throw new FE_ErrorException(new Error(_EC, 1, 1));
			if (portRow == null) throw new FE_ErrorException(new Error(_EC, 2, 1));
			// The table name must be exactly PORT. A row from any other table, such as POSITION in
			// the tests, is rejected with error 3, which carries both table names as parameters.
			if (portRow.Table.TableName != "PORT") throw new FE_ErrorException(
				new Error(_EC, 3, 1, new List<string>() { "PORT", portRow.Table.TableName }));
			// Error 44 reports a null file container. The container is used only later, when it is
			// handed to the BaseImage objects in the image section.
			if (fileContainer == null) throw new FE_ErrorException(new Error(_EC, 44, 1));

			// Übernehmen der Übergabe-Objekte
			_OwnerBaseObject = ownerBaseObject;
			// The row is stored before the column checks because every section below reads through
			// _PortRow.
			_PortRow = portRow;
			_FileContainer = fileContainer;

			// Prüfungen der "Kern-Informationen" aus der Haupttabelle PORT
			string portId;
			#region "ID"
			// The checks run from the outside in: column present (else error 13), value of type
			// string (else 12), non-empty (else 10), then the pattern (else 11). A DBNull value
			// fails the type check.
			if (_PortRow.Table.Columns.Contains("ID") == true)
			{
				if (_PortRow["ID"] is string)
				{
					portId = (string)_PortRow["ID"];
					if (portId == null || portId == string.Empty)
						throw new FE_ErrorException(new Error(_EC, 10, 1,
							new List<string>() { "PORT", "ID" }));
					// prüfen ob in der Id die vorgegebenen Muster sind    
					Regex regex = new Regex(@"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");
					// The pattern requires the fixed Id prefix, then any run of letters, digits,
					// '-', '.', '_' or '+', and it must end in a letter or digit. With P standing
					// for the prefix, P followed by Port-1 matches. P followed by Port- fails on
					// its last character, and P alone fails because at least one character must
					// follow it.
					if (regex.IsMatch(portId) == false) throw new FE_ErrorException(new Error(_EC, 11, 1,
						new List<string>() { portId, "PORT", "ID" }));//string sectionId kommt hier nicht in Frage, da die Id im RootDataSet bestimmt wird
				}
				else throw new FE_ErrorException(new Error(_EC, 12, 1,
					new List<string>() { "PORT", "ID", "string" }));
			}
			else throw new FE_ErrorException(new Error(_EC, 13, 1,
				new List<string>() { "PORT", "ID" }));
			#endregion

			// The integer key that links this port to its rows in the CONNECTOR, CONNECTOR_PAIR,
			// TEXT, SIZE, BOUNDS and IMAGE tables. The start value -1 is always replaced, or the
			// constructor throws before the key is used.
			int portIndex = -1;
			#region "PORT_Id"
			if (_PortRow.Table.Columns.Contains("PORT_Id") == true)
			{
				// The stored value itself must be an int. A column retyped to float, as in the
				// tests, holds DBNull in the existing rows and fails with error 5; a missing
				// column gives error 6.
				if (_PortRow["PORT_Id"] is int)
				{
					portIndex = (int)_PortRow["PORT_Id"];
				}
				else throw new FE_ErrorException(new Error(_EC, 5, 1,
					new List<string>() { "PORT", "PORT_Id", "int", portId }));
			}
			else throw new FE_ErrorException(new Error(_EC, 6, 1,
				new List<string>() { "PORT", "PORT_Id", portId }));
			#endregion

			#region "CATEGORY"
			if (_PortRow.Table.Columns.Contains("CATEGORY") == true)
			{
				if (_PortRow["CATEGORY"] is string)
				{
					string portCategory = (string)_PortRow["CATEGORY"];
					// CATEGORY goes through the same three steps as ID, without the pattern:
					// missing column gives 9, a non-string value 8, an empty string 7.
					if (portCategory == null || portCategory == string.Empty)
						throw new FE_ErrorException(new Error(_EC, 7, 1,
							new List<string>() { "PORT", "CATEGORY", portId }));
				}
				else throw new FE_ErrorException(new Error(_EC, 8, 1,
					new List<string>() { "PORT", "CATEGORY", "string", portId }));
			}
			else throw new FE_ErrorException(new Error(_EC, 9, 1, 
				new List<string>() { "PORT", "CATEGORY", portId }));
			#endregion

			#region "MULTIPLE_ACTIVE"
			if (_PortRow.Table.Columns.Contains("MULTIPLE_ACTIVE") == true)
			{
				if (_PortRow["MULTIPLE_ACTIVE"] is string)
				{
					// TryParse only validates here; the parsed value is discarded, and
					// Multiple_Active parses the text again when it is read. bool.TryParse accepts
					// True or False in any letter case, so 'true' passes while 'yes' or '1' raise
					// error 14.
					if (bool.TryParse((string)_PortRow["MULTIPLE_ACTIVE"], out bool sideEffct) == false)
						throw new FE_ErrorException(new Error(_EC, 14, 1,
							new List<string>() { portId, "PORT", "MULTIPLE_ACTIVE", "string", "bool" }));
				}
				else throw new FE_ErrorException(new Error(_EC, 15, 1, 
					new List<string>() { portId, "PORT", "MULTIPLE_ACTIVE", "string" }));
			}
			else throw new FE_ErrorException(new Error(_EC, 16, 1, 
				new List<string>() { portId, "PORT", "MULTIPLE_ACTIVE"}));
			#endregion

			#region "ENABLE"
			if (_PortRow.Table.Columns.Contains("ENABLE") == true)
			{
				if (_PortRow["ENABLE"] is string)
				{
					// The same check for ENABLE; its errors 50, 51 and 52 carry no parameter list,
					// unlike the ones above.
					if (bool.TryParse((string)_PortRow["ENABLE"], out bool enable) == false)
						throw new FE_ErrorException(new Error(_EC, 50, 1));
				}
				else throw new FE_ErrorException(new Error(_EC, 51, 1));
			}
			else throw new FE_ErrorException(new Error(_EC, 52, 1));
			#endregion

			#region "CONNECTOR"
			// Unlike TEXT, the CONNECTOR table is required. Its absence raises error 18, which the
			// connector test checks by number.
			if (_PortRow.Table.DataSet.Tables.Contains("CONNECTOR") == true)
			{
				DataTable tableConnector = _PortRow.Table.DataSet.Tables["CONNECTOR"];
				// ToTable(true, ID) yields one row per distinct ID value, so any repeated ID makes
				// this count smaller than the row count. For example, five rows with one ID used
				// twice give four distinct values and error 53. The check covers the whole table,
				// not just this port's rows.
				int count = tableConnector.DefaultView.ToTable(true, new string[] { "ID" }).Rows.Count;
				if (tableConnector.Rows.Count != count) throw new FE_ErrorException(new Error(_EC, 53, 1));
				// Error 17 needs both columns to be missing. One linking column is enough, since
				// rows are matched either directly by PORT_Id or indirectly through
				// CONNECTOR_PAIR_Id.
				if (tableConnector.Columns.Contains("PORT_Id") == false
				&& tableConnector.Columns.Contains("CONNECTOR_PAIR_Id") == false) throw new FE_ErrorException(
					new Error(_EC, 17, 1, new List<string>() { portId, "CONNECTOR", "PORT_Id" }));
				// Each row is first tried as a direct match. A row not matched directly, including
				// one whose PORT_Id is DBNull or names another port, falls through to the pair
				// lookup when the CONNECTOR_PAIR_Id column exists. Rows that match neither way are
				// skipped without an error.
				foreach (DataRow rowConnector in tableConnector.Rows)
				{
					//  Den "Id-Tag-Pointer auf die Port-Eigentümerschaft prüfen und lesen im Falle einergetrennten und getrennt Port_Id taggenden Tabelle                    
					if (tableConnector.Columns.Contains("PORT_Id") == true && rowConnector["PORT_Id"].GetType() == typeof(int) &&
						(int)rowConnector["PORT_Id"] == portIndex)
					{
						// aktuelle DataRow-Id dem port zuordnen ... neuen Connector instanziieren  
						BaseConnector baseConnector = new BaseConnector(this, rowConnector);
						// Connectors are collected in table order, and the image section below
						// relies on this list already being complete.
						_Connectors.Add(baseConnector);                        
					}
					else if (tableConnector.Columns.Contains("CONNECTOR_PAIR_Id") == true)
					{
						object connectorPairId = rowConnector["CONNECTOR_PAIR_Id"];
						// A DBNull pair ID, or a DataSet without a CONNECTOR_PAIR table, leaves
						// the row unassigned rather than raising an error.
						if (connectorPairId.GetType() == typeof(int) &&
							_PortRow.Table.DataSet.Tables.Contains("CONNECTOR_PAIR") == true)
						{
							DataTable tableConnectorPair = _PortRow.Table.DataSet.Tables["CONNECTOR_PAIR"];
							// The filter expression is built from the integer, for example
							// CONNECTOR_PAIR_Id=7. Only the first returned pair row is consulted,
							// and its PORT_Id is cast to int directly.
							DataRow[] rows = tableConnectorPair.Select(
								"CONNECTOR_PAIR_Id=" + (int)connectorPairId);
							if (rows.Length > 0 && (int)rows[0]["PORT_Id"] == portIndex)
							{
								// Wenn Spalte "PORT_Id" nicht besteht dann füge sie hinzu
								if (tableConnector.Columns.Contains("PORT_Id") == false)
									tableConnector.Columns.Add("PORT_Id");

								// schreibe den PORT_Id-Integer-Wert aus der CONNECTOR_PAIR-Tabelle in die CONNECTOR-Tabelle						
								rowConnector["PORT_Id"] = rows[0]["PORT_Id"];

								// aktuelle DataRow-Id des Connectors mit dem 
								BaseConnector baseConnector = new BaseConnector(this, rowConnector);
								_Connectors.Add(baseConnector);
							}
						}
					}
				}
			}
			else throw new FE_ErrorException(new Error(_EC, 18,1,
				new List<string>() { portId, "CONNECTOR" }));
			#endregion

			#region "TEXT" evaluieren

			// lade alle Bezeichnungstexte
			if (_PortRow.Table.DataSet.Tables.Contains("TEXT") == true)
			{
				DataTable tableText = _PortRow.Table.DataSet.Tables["TEXT"];
				// TEXT is optional: without the table or its PORT_Id column, the port simply has
				// no texts.
				if (tableText.Columns.Contains("PORT_Id") == true)
				{
					foreach (DataRow rowText in tableText.Rows)
					{
						object textPortId = rowText["PORT_Id"];
						// GetType on a DBNull value returns DBNull, so rows without a key fail the
						// int test instead of throwing on the cast; rows of other ports are
						// skipped.
						if (textPortId.GetType() == typeof(int) && (int)textPortId == portIndex)
						{
							BaseText iBaseText = new BaseText(this, rowText);
							_Texts.Add(iBaseText);
						}
					}
				}
				else
				{
					// Übernahme der Texttabelle ohne SECTION_Id  .. wird bei Sonderelement NodeJunctionPointModul gefordert und erlaubt
					_Texts = new List<iBaseText>();
				}
			}
			else
			{
				// Übernahme der Texttabelle ohne SECTION_Id  .. wird bei Sonderelementen NodeJunction gefordert und erlaubt
				_Texts = new List<iBaseText>();
			}

			#endregion

			#region "SIZE" evaluieren
			// SIZE is required. The column checks look at each column's declared DataType, so
			// HEIGHT and WIDTH must be string columns whose values are converted below, while
			// PORT_Id must be an int column. Errors 20 to 26 follow the order of these checks.
			if (_PortRow.Table.DataSet.Tables.Contains("SIZE"))
			{
				DataTable tableSize = _PortRow.Table.DataSet.Tables["SIZE"];
				if (tableSize.Columns.Contains("PORT_Id"))
				{
					if (tableSize.Columns["PORT_Id"].DataType == typeof(int))
					{
						if (tableSize.Columns.Contains("HEIGHT"))
						{
							if (tableSize.Columns["HEIGHT"].DataType == typeof(string))
							{
								if (tableSize.Columns.Contains("WIDTH"))
								{
									if (tableSize.Columns["WIDTH"].DataType == typeof(string))
									{
										foreach (DataRow rowSize in tableSize.Rows)
										{
											// The DBNull test comes first because casting DBNull
											// to int would throw; rows for other ports are passed
											// over.
											if (rowSize["PORT_Id"] is DBNull == false && (int)rowSize["PORT_Id"] == portIndex)
											{
												// HEIGHT is parsed before WIDTH, so when both hold
												// text that is not an integer, the HEIGHT error (27)
												// is the one reported.
												if (int.TryParse((string)rowSize["HEIGHT"], out int height) == false)
													throw new FE_ErrorException(new Error(_EC, 27, 1, new List<string>() {
                                                        portId,
                                                        "SIZE",
                                                        "HEIGHT",
                                                        "int"}));
												else
												{
													if (int.TryParse((string)rowSize["WIDTH"], out int width) == false)
														throw new FE_ErrorException(new Error(_EC, 28, 1, new List<string>() {
                                                            portId,
                                                            "SIZE",
                                                            "WIDTH",
                                                            "int" }));
													else
													{
														// GridSize takes the width first: a row with HEIGHT
														// 20 and WIDTH 40 gives GridSize(40, 20). The break
														// keeps the first matching row, so later rows for
														// the same port are never parsed.
														_Size = new GridSize(width, height);
														break;
													}
												}
											}
										}
									}
									else throw new FE_ErrorException(new Error(_EC, 25, 1, new List<string>() {
                                        portId,
                                        "SIZE",
                                        "WIDTH",
                                        "string"}));
								}
								else throw new FE_ErrorException(new Error(_EC, 26, 1, new List<string>() {
                                    portId,
                                    "SIZE",
                                    "WIDTH" }));
							}
							else throw new FE_ErrorException(new Error(_EC, 24, 1, new List<string>() {
                                portId,
                                "SIZE",
                                "HEIGHT",
                                "string" }));
						}
						else throw new FE_ErrorException(new Error(_EC, 23, 1, new List<string>() {
                            portId,
                            "SIZE",
                            "HEIGHT" }));
					}
					else throw new FE_ErrorException(new Error(_EC, 22, 1, new List<string>() {
                        portId,
                        "SIZE",
                        "PORT_Id",
                        "int" }));
				}
				else throw new FE_ErrorException(new Error(_EC, 21, 1, new List<string>() {
                        portId,
                        "SIZE",
                        "PORT_Id",
                        }));
			}
			else throw new FE_ErrorException(new Error(_EC, 20, 1, new List<string>() {
                        portId,
                        "SIZE" }));
			#endregion

			#region "BOUNDS" evaluieren

			// BOUNDS is required and checked like SIZE, except that all four columns are tested
			// for presence (errors 32 to 35) before any of their types are checked (36 to 39).
			if (_PortRow.Table.DataSet.Tables.Contains("BOUNDS") == true)
			{
				DataTable tableBounds = _PortRow.Table.DataSet.Tables["BOUNDS"];
				if (tableBounds.Columns.Contains("PORT_Id"))
				{
					if (tableBounds.Columns["PORT_Id"].DataType == typeof(int))
					{
						if (tableBounds.Columns.Contains("HEIGHT"))
						{
							if (tableBounds.Columns.Contains("WIDTH"))
							{
								if (tableBounds.Columns.Contains("X"))
								{
									if (tableBounds.Columns.Contains("Y"))
									{
										if (tableBounds.Columns["HEIGHT"].DataType == typeof(string))
										{
											if (tableBounds.Columns["WIDTH"].DataType == typeof(string))
											{
												if (tableBounds.Columns["X"].DataType == typeof(string))
												{
													if (tableBounds.Columns["Y"].DataType == typeof(string))
													{
														// There is no break here: every matching row is
														// parsed and overwrites _Bounds, so the last
														// matching row in table order wins. An unparsable
														// value in any matching row raises an error.
														foreach (DataRow rowBounds in tableBounds.Rows)
														{
															if (rowBounds["PORT_Id"] is DBNull == false && (int)rowBounds["PORT_Id"] == portIndex)
															{
																// Values are parsed in the order WIDTH, HEIGHT, X,
																// Y. This order decides which of errors 40 to 43 a
																// row with several bad values reports.
																if (int.TryParse((string)rowBounds["WIDTH"], out int width) == false)
																	throw new FE_ErrorException(new Error(_EC, 40, 1, new List<string>() {
                                                                        portId,
                                                                        "BOUNDS",
                                                                        "WIDTH",
                                                                        "int"}));
																else
																{
																	if (int.TryParse((string)rowBounds["HEIGHT"], out int height) == false)
																		throw new FE_ErrorException(new Error(_EC, 41, 1, new List<string>() {
                                                                            portId,
                                                                            "BOUNDS",
                                                                            "HEIGHT",
                                                                            "int"}));
																	else
																	{
																		if (int.TryParse((string)rowBounds["X"], out int x) == false)
																			throw new FE_ErrorException(new Error(_EC, 42, 1, new List<string>() {
                                                                                portId,
                                                                                "BOUNDS",
                                                                                "X",
                                                                                "int"}));
																		else
																		{
																			// GridRect receives x, y, width and height in that
																			// order: X 5, Y 10, WIDTH 40 and HEIGHT 20 give
																			// GridRect(5, 10, 40, 20).
																			if (int.TryParse((string)rowBounds["Y"], out int y) == false)
																				throw new FE_ErrorException(new Error(_EC, 43, 1, new List<string>() {
                                                                                    portId,
                                                                                    "BOUNDS",
                                                                                    "Y",
                                                                                    "int"}));
																			else
																				_Bounds = new GridRect(x, y, width, height);
																		}
																	}
																}
															}
														}
													}
													else throw new FE_ErrorException(new Error(_EC, 39, 1, new List<string>() {
                                                        portId,
                                                        "BOUNDS",
                                                        "Y",
                                                        "string"}));
												}
												else throw new FE_ErrorException(new Error(_EC, 38, 1, new List<string>() {
                                                    portId,
                                                    "BOUNDS",
                                                    "X",
                                                    "string"}));
											}
											else throw new FE_ErrorException(new Error(_EC, 37, 1, new List<string>() {
                                                portId,
                                                "BOUNDS",
                                                "WIDTH",
                                                "string"}));
										}
										else throw new FE_ErrorException(new Error(_EC, 36, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "HEIGHT",
                                            "string"}));
									}
									else throw new FE_ErrorException(new Error(_EC, 35, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "Y"}));
								}
								else throw new FE_ErrorException(new Error(_EC, 34, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "X"}));
							}
							else throw new FE_ErrorException(new Error(_EC, 33, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "WIDTH"}));
						}
						else throw new FE_ErrorException(new Error(_EC, 32, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "HEIGHT"}));
					}
					else throw new FE_ErrorException(new Error(_EC, 31, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "PORT_Id",
                                            "int"}));
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 30, 1, new List<string>() {
                                            portId,
                                            "BOUNDS",
                                            "PORT_Id"}));
				}
			}
			else throw new FE_ErrorException(new Error(_EC, 29, 1, new List<string>() {
                                            portId,
                                            "BOUNDS" }));
			#endregion

			#region "IMAGE" evaluieren
			// IMAGE is required. A missing table gives 45, a missing PORT_Id column 46, and a
			// missing ID column 48.
			if (_PortRow.Table.DataSet.Tables.Contains("IMAGE") == true)
			{
				DataTable tableImage = _PortRow.Table.DataSet.Tables["IMAGE"];
				if (tableImage.Columns.Contains("PORT_Id") == true)
				{
					if (tableImage.Columns.Contains("ID") == true)
					{
						// BaseImage-Collection  instanziieren
						_Images = new BasePortImages();

						// Computed once, before the loop, from the connectors loaded above, so the
						// connector section must run first. It is true only for an owner that is
						// an IBaseAppModule with exactly one connector whose DataDirection is
						// Quelle; in that case a SimulationSink image becomes mandatory.
						bool connectorDataDirectionIsInput =
							_OwnerBaseObject is IBaseAppModule &&
							_Connectors.Count == 1 &&
							_Connectors[0].DataDirection == BaseConnectorDataDirection.Quelle;

						foreach (DataRow rowImage in tableImage.Rows)
						{
							// Rows whose PORT_Id is not an int, or names another port, are skipped
							// without an error.
							if (rowImage["PORT_Id"].GetType() == typeof(int) && (int)rowImage["PORT_Id"] == portIndex)
							{
								// A non-string ID, for example DBNull, raises error 47, but only
								// for rows of this port that are reached before the loop ends
								// early.
								if (rowImage["ID"].GetType() == typeof(string))
								{
									// Six fixed IDs are recognized, each filling one slot; any
									// other ID on this port's rows is ignored. A second row with
									// the same recognized ID replaces the earlier image if the
									// loop has not stopped yet.
									if ((string)rowImage["ID"] == "Cyvofen_Id_Image_ActivePort_Background")
									{
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Images.Background = iBaseImage;
									}
									else if ((string)rowImage["ID"] == "Cyvofen_Id_Image_ActivePort_Overlay_Head")
									{
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Images.Head = iBaseImage;
									}
									else if ((string)rowImage["ID"] == "Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected")
									{
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Images.NotAllConnected = iBaseImage;
									}
									else if ((string)rowImage["ID"] == "Cyvofen_Id_Image_ActivePort_Overlay_DebugActive")
									{
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Images.DebugActive = iBaseImage;
									}
									else if ((string)rowImage["ID"] == "Cyvofen_Id_Image_ActivePort_Overlay_SimulationSink")
									{
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Images.SimulationSink = iBaseImage;
									}
									else if ((string)rowImage["ID"] == "Cyvofen_Id_Image_Icon_PassivePort")
									{
										// The passive-port icon goes into _Icon rather than into
										// the Images collection, but it is still required by the
										// checks below.
										BaseImage iBaseImage = new BaseImage(this, rowImage, _FileContainer);
										_Icon = iBaseImage;
									}
								}
								else throw new FE_ErrorException(new Error(_EC, 47, 1, new List<string>() {
                                        "IMAGE",
                                        "ID" }));
							}

							// Checked after every row: once all images required for this owner are
							// present, the rest of the table is not read. DebugActive counts only
							// for an IBaseCombination owner, and SimulationSink only when
							// connectorDataDirectionIsInput is true, as the negated clauses
							// express.
							if (_Icon != null &&
								_Images.Background != null &&
								_Images.Head != null &&
								_Images.NotAllConnected != null &&
								(!(_OwnerBaseObject is IBaseCombination) || // bedingte Zertifizierungsprüfung für IBaseCombination-DebugActive
								_Images.DebugActive != null) &&
								(!connectorDataDirectionIsInput || // bedingte Zertifizierungsprüfung für InputSimulationSink
								_Images.SimulationSink != null)) break; // wir haben alle Images schon eingelesen
						}
						// Zertifizierungsprüfung der vorgeschriebenen BaseItems
						if (_Icon == null ||
							_Images.Background == null ||
							_Images.Head == null ||
							_Images.NotAllConnected == null ||
							((_OwnerBaseObject is IBaseCombination) && _Images.DebugActive == null) ||
							(connectorDataDirectionIsInput && _Images.SimulationSink == null))
						{
							// Error 49 is the outer error, and each failed slot assigns Inner in
							// turn, so only the last failure in the order icon, background, head,
							// not-all-connected, simulation sink, debug active remains. For
							// example, with both the icon and the head missing, Inner holds error
							// 56.
							FE_ErrorException exception = new FE_ErrorException(new Error(_EC, 49, 1));
							if (_Icon == null) exception.error.Inner = new Error(_EC, 54, 1);
							if (_Images.Background == null) exception.error.Inner = new Error(_EC, 55, 1);
							if (_Images.Head == null) exception.error.Inner = new Error(_EC, 56, 1);
							if (_Images.NotAllConnected == null) exception.error.Inner = new Error(_EC, 57, 1);
							if (connectorDataDirectionIsInput && _Images.SimulationSink == null) exception.error.Inner = new Error(_EC, 61, 1);
							if (_OwnerBaseObject is IBaseCombination && _Images.DebugActive == null) exception.error.Inner = new Error(_EC, 60, 1);
							throw exception;
						}
					}
					else throw new FE_ErrorException(new Error(_EC, 48, 1, new List<string>() { 
						"IMAGE", 
						"ID" }));
				}
				else throw new FE_ErrorException(new Error(_EC, 46, 1, new List<string>() {
						"IMAGE", 
						"PORT_Id" }));
			}
			else throw new FE_ErrorException(new Error(_EC, 45, 1, new List<string>() {
						"IMAGE" }));
			#endregion

			#region "VISIBLE" mit Default-Value evaluieren
			// VISIBLE is the only optional PORT column; without it, the port is visible.
			if (_PortRow.Table.Columns.Contains("VISIBLE") == true)
			{
				if (_PortRow["VISIBLE"] is string)
				{
					// TryParse guards Parse, so an unparsable text raises error 59, while a
					// non-string value has already raised error 58. The tests store the bool false
					// into a string column, where it is kept as the text False and parses back to
					// false.
					if (bool.TryParse((string)_PortRow["VISIBLE"], out bool result) == true)
						_Visible = bool.Parse((string)_PortRow["VISIBLE"]);
					else
						throw new FE_ErrorException(new Error(_EC, 59, 1));
				}
				else throw new FE_ErrorException(new Error(_EC, 58, 1));
			}
			else
			{
				// Default-Value // Port ist  für die Anzeige standardmäßig nicht ausgeblendet
				_Visible = true;
			}
			#endregion
		}
		#endregion

		private int indexInBasePortTable
		{
			// Position of the stored row within its own table. DataRowCollection.IndexOf returns
			// -1 when the row is not in that collection.
			get { return _PortRow.Table.Rows.IndexOf(_PortRow); }
		}

		#region Public Methods
		// ist für bestimmte Anwendung zwingend erforderlich !!! Bitte nicht löschen !!!
		public IBaseIdObject Find(string id)
		{
			// Looks up an object by ID in this port and its children; an exact match returns the
			// port itself.
			IBaseIdObject returnValue = null;
			if (id == Id) return this;
			// Children are searched only when the ID begins with the port's ID, so unrelated IDs
			// return null without asking any child. The prefix test is plain string matching: with
			// Id P, both P-Text and P2 reach the children. A null id fails the equality test and
			// then reaches StartsWith, which throws.
			if (id.StartsWith(Id))
			{
				// Texts are searched before connectors, and the first non-null result is returned,
				// so if a text and a connector both answered, the text would win.
				foreach (iBaseText text in _Texts)
				{
					returnValue = text.Find(id);
					if (returnValue != null) return returnValue;
				}
				foreach (iBaseConnector connector in _Connectors)
				{
					returnValue = connector.Find(id);
					if (returnValue != null) return returnValue;
				}
			}
			// Null is also returned when the prefix matched but no child recognized the ID.
			return null;
		}
		#endregion
		#region Unit-Test
		/// <summary>
		/// Nested in BasePort so the tests can reach private members such as _Connectors, _Texts
		/// and _Images. Each test builds its data with GenerateTestDataSet and regenerates it after
		/// a step that altered it, unless the next step deliberately builds on that change.
		/// </summary>
		[TestFixture]
		private class BasePortTest
		{
			/// <summary>
			/// Covers the four argument checks and the PORT_Id column. Assert.Fail inside a try
			/// throws an exception that the catch also receives, so in these blocks it is the type
			/// assertion in the catch that fails the test when construction wrongly succeeds.
			/// </summary>
			[Test]
			public void Test_BasePort_Constructor()
			{
				// BasePort-Objekt      
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				// FileContainer-Stub-Objekt     
				FileContainerStubTemplateAdvanced stubFileContainer = null;

				// DataSet-Objekt
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// The container stub wraps the same DataSet, but BasePort reads its tables through
				// the port row and hands the container only to BaseImage.
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				#region Test 1 ... überprüfen der Übergabe-Parameter
				try
				{
					// übergebe null an Param-1
					new BasePort(null, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				try
				{
					// übergebe null an Param-2
					new BasePort(stubBaseObject, null, stubFileContainer);
					Assert.Fail("null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				try
				{
					// übergebe null an Param-3
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], null);
					Assert.Fail("null-Pointer auf Übergabe-Parameter-4 > FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				try
				{
					// A POSITION row fails the table-name check with error 3.
					new BasePort(stubBaseObject, dataSet.Tables["POSITION"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Übergabe einer DataRow einer falschen Table");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				#endregion

				#region Test 2 ... lesen der IDs aus der XML-Datei 
				try
				{
					// Removing PORT_Id triggers error 6; the DataSet is then regenerated because
					// the column is gone.
					dataSet.Tables["PORT"].Columns.Remove("PORT_Id");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-PORT_Id (TagPointer) > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("PORT_Id");
					// Re-adding PORT_Id as float leaves DBNull in the existing rows, which fails
					// the int test with error 5.
					dataSet.Tables["PORT"].Columns.Add("PORT_Id", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-PORT_Id (TagPointer) > nicht vom Typ-int");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				#endregion

			}


			/// <summary>
			/// Covers the BOUNDS table: absent (error 29), without PORT_Id (30), and with PORT_Id
			/// retyped to float, which fails the column DataType check (31).
			/// </summary>
			[Test]
			public void Test_BasePort_Bounds()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				#region Test 1 ... Tabelle BOUNDS
				try
				{
					dataSet.Tables.Remove("BOUNDS");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("PORT_Id");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-PORT_Id > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("PORT_Id");
					dataSet.Tables["BOUNDS"].Columns.Add("PORT_Id", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-PORT_Id > nicht vom Typ-int");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				#endregion
			}

			/// <summary>
			/// Each of the four bounds tests follows one pattern: remove the column, retype it to
			/// float, put non-numeric text into row 0, and finally compare a clean port's value
			/// with int.Parse of BOUNDS row 0.
			/// </summary>
			[Test]
			public void Test_BasePort_Bounds_Height()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port = null;
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("HEIGHT");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-HEIGHT > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("HEIGHT");
					dataSet.Tables["BOUNDS"].Columns.Add("HEIGHT", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tablelle-BOUNDS > Spalte-HEIGHT > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					// Only row 0 is changed, so the parse error arises only if row 0 carries the
					// first port's PORT_Id, since rows of other ports are not parsed.
					dataSet.Tables["BOUNDS"].Rows[0]["HEIGHT"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-HEIGHT > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["BOUNDS"].Rows[0]["HEIGHT"]);
				Assert.AreEqual(resultIntForValue, port.Bounds.Height,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Bounds aus dem BaseObject gelesen");
			}

			[Test]
			public void Test_BasePort_Bounds_Width()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port;
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("WIDTH");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-WIDTH > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("WIDTH");
					dataSet.Tables["BOUNDS"].Columns.Add("WIDTH", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-WIDTH > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Rows[0]["WIDTH"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-WIDTH > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["BOUNDS"].Rows[0]["WIDTH"]);
				Assert.AreEqual(resultIntForValue, port.Bounds.Width,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Bounds aus dem BaseObject gelesen");
			}

			[Test]
			public void Test_BasePort_Bounds_X()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				new MessagesStub("Test-Message");
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port;
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("X");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-X > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("X");
					dataSet.Tables["BOUNDS"].Columns.Add("X", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-X > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Rows[0]["X"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-X > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["BOUNDS"].Rows[0]["X"]);
				Assert.AreEqual(resultIntForValue, port.Bounds.X,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Bounds aus dem BaseObject gelesen");
			}

			[Test]
			public void Test_BasePort_Bounds_Y()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				new MessagesStub("Test-Message");
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port;
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("Y");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-Y > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Columns.Remove("Y");
					dataSet.Tables["BOUNDS"].Columns.Add("Y", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-Y > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["BOUNDS"].Rows[0]["Y"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-BOUNDS > Spalte-Y > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["BOUNDS"].Rows[0]["Y"]);
				Assert.AreEqual(resultIntForValue, port.Bounds.Y,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Bounds aus dem BaseObject gelesen");
			}

			/// <summary>
			/// The container stub here has no DataSet. The SIZE errors are raised before the image
			/// section, the only one that uses the container. The test covers SIZE absent (20),
			/// without PORT_Id (21), and PORT_Id typed float (22).
			/// </summary>
			[Test]
			public void Test_BasePort_Size()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced();
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();

				#region Test 1 ... Tabelle SIZE
				try
				{
					dataSet.Tables.Remove("SIZE");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("PORT_Id");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-PORT_Id > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("PORT_Id");
					dataSet.Tables["SIZE"].Columns.Add("PORT_Id", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-PORT_Id hat falschen Datentyp");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				#endregion
			}

			/// <summary>
			/// The same pattern for SIZE HEIGHT: errors 23, 24 and 27 in turn, then the parsed
			/// height of SIZE row 0 on a clean DataSet.
			/// </summary>
			[Test]
			public void Test_BasePort_Size_Height()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port;
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("HEIGHT");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-HEIGHT > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("HEIGHT");
					dataSet.Tables["SIZE"].Columns.Add("HEIGHT", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-HEIGHT > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					// Because SIZE stops at the first matching row, this raises the parse error
					// only when row 0 is the first SIZE row of the first port.
					dataSet.Tables["SIZE"].Rows[0]["HEIGHT"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-HEIGHT > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["SIZE"].Rows[0]["HEIGHT"]);
				Assert.AreEqual(resultIntForValue, port.Size.Height,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Height der Size aus dem BaseObject gelesen");
			}

			[Test]
			public void Test_BasePort_Size_Width()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				BasePort port;
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("WIDTH");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-WIDTH > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["SIZE"].Columns.Remove("WIDTH");
					dataSet.Tables["SIZE"].Columns.Add("WIDTH", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-WIDTH > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["SIZE"].Rows[0]["WIDTH"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception erwartet: Tabelle-SIZE > Spalte-WIDTH > liefert ungültigen int-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// The container built from the previous DataSet is reused with the regenerated
				// one; BasePort hands it only to BaseImage.
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				int resultIntForValue = int.Parse((string)dataSet.Tables["SIZE"].Rows[0]["WIDTH"]);
				Assert.AreEqual(resultIntForValue, port.Size.Width,
					"Fehler: diese beide Werte sollten gleich sein > es wurde nicht die richtige Bounds aus dem BaseObject gelesen");
			}

			/// <summary>
			/// A missing column, a float column and an empty value give errors 9, 8 and 7.
			/// </summary>
			[Test]
			public void Test_BasePort_Category()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("CATEGORY");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-CATEGORY > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("CATEGORY");
					dataSet.Tables["PORT"].Columns.Add("CATEGORY", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-CATEGORY > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Rows[0]["CATEGORY"] = string.Empty;
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-CATEGORY > liefert empty-String");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
			}

			/// <summary>
			/// The float step adds ID to the table whose ID column the first step removed, so it
			/// depends on running after that step. The pattern step reuses the DataSet from the
			/// empty-string step, in which the constructor threw before reading further.
			/// </summary>
			[Test]
			public void Test_BasePort_Id()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("ID");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ID > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				try
				{
					// A new float column holds DBNull in the existing rows, which fails the string
					// test with error 12.
					dataSet.Tables["PORT"].Columns.Add("ID", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ID > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Rows[0]["ID"] = string.Empty;
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ID > liefert empty-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				try
				{
					dataSet.Tables["PORT"].Rows[0]["ID"] = "ungültigeId";
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
			}

			/// <summary>
			/// The float step again builds on the removal before it; a float MULTIPLE_ACTIVE column
			/// holds DBNull, which fails the string test with error 15.
			/// </summary>
			[Test]
			public void Test_BasePort_MultipleActive()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("MULTIPLE_ACTIVE");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-MULTIPLE_ACTIVE > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_Exception erwartet");
				}
				try
				{
					dataSet.Tables["PORT"].Columns.Add("MULTIPLE_ACTIVE", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-MULTIPLE_ACTIVE > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Rows[0]["MULTIPLE_ACTIVE"] = "ungültig";
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-MULTIPLE_ACTIVE > liefert ungültigen Bool-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
			}

			/// <summary>
			/// The same three ENABLE cases, reported as errors 52, 51 and 50.
			/// </summary>
			[Test]
			public void Test_BasePort_Enable()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced();
				try
				{
					dataSet.Tables["PORT"].Columns.Remove("ENABLE");
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ENABLE > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_Exception erwartet");
				}
				try
				{
					dataSet.Tables["PORT"].Columns.Add("ENABLE", typeof(float));
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ENABLE > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["PORT"].Rows[0]["ENABLE"] = "ungültig";
					new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-ENABLE > liefert ungültigen Bool-Wert");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
			}


			/// <summary>
			/// Unlike the earlier tests, these cases record whether an exception occurred and then
			/// assert the exact ClassID, MethodID and ErrorID, so any other failure in the
			/// constructor is also reported.
			/// </summary>
			[Test]
			public void Test_BasePort_Connectors()
			{
				bool exceptionIlligeDaten;
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;

				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();

				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				#region Test 1 ... Prüfe Tabelle CONNECTOR                    
				exceptionIlligeDaten = false;
				BasePort port;
				try
				{
					dataSet.Tables.Remove("CONNECTOR");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				}
				catch (Exception e)
				{
					// überprüfe ob die ErrorId wirklich aus dem Konstruktor der Klasse BasePort stammt
					exceptionIlligeDaten = true;
					FE_ErrorException feExceptionException = e as FE_ErrorException;
					Assert.NotNull(feExceptionException, "Exception ist keine Cyvofen Exception");
					Assert.AreEqual(96u, feExceptionException.error.ClassID, "Error meldet falsche Class ID");
					Assert.AreEqual(1u, feExceptionException.error.MethodID, "Error meldet falsche Method ID");
					Assert.AreEqual(18u, feExceptionException.error.ErrorID, "Error meldet falsche Error ID");
				}
				Assert.IsTrue(exceptionIlligeDaten, "Exception erwartet : Tabelle-CONNECTOR > nicht vorhanden");
				#endregion

				#region Test 2              
				// bildet den Fall ab: CONNNECTOR_PAIR-Tabelle fehlt bestimmte Einträge                
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Drops the first two CONNECTOR rows and the PORT_Id column, so every remaining
				// row must be resolved through CONNECTOR_PAIR, and construction must succeed.
				dataSet.Tables["CONNECTOR"].Rows.RemoveAt(0);
				dataSet.Tables["CONNECTOR"].Rows.RemoveAt(0);
				dataSet.Tables["CONNECTOR"].Columns.Remove("PORT_Id");
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				#endregion

                #region Test 3               
                // bildet den Fall ab: CONNNECTOR_PAIR-Tabelle fehlt bestimmte Einträge                
                dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();                
                // Row 3 is removed before row 2 so that index 2 still points at the intended row.
                // Dropping CONNECTOR_PAIR_Id then leaves only direct PORT_Id matches.
                dataSet.Tables["CONNECTOR"].Rows.RemoveAt(3);
                dataSet.Tables["CONNECTOR"].Rows.RemoveAt(2);
                dataSet.Tables["CONNECTOR"].Columns.Remove("CONNECTOR_PAIR_Id");
                port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);               
                #endregion

                #region Test 4 ... Prüfe Tabelle CONNECTOR ... auf falsche Spaltenzusammensetzung                
                dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				exceptionIlligeDaten = false;
				try
				{
					// With both linking columns gone, the constructor raises error 17.
					dataSet.Tables["CONNECTOR"].Columns.Remove("PORT_Id");
					dataSet.Tables["CONNECTOR"].Columns.Remove("CONNECTOR_PAIR_Id");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				}
				catch (Exception e)
				{
					// überprüfe ob die ErrorId wirklich aus dem Konstruktor der Klasse BasePort stammt
					exceptionIlligeDaten = true;
					FE_ErrorException feExceptionException = e as FE_ErrorException;
					Assert.NotNull(feExceptionException, "Exception ist keine Cyvofen Exception");
					Assert.AreEqual(96u, feExceptionException.error.ClassID, "Error meldet falsche Class ID");
					Assert.AreEqual(1u, feExceptionException.error.MethodID, "Error meldet falsche Method ID");
					Assert.AreEqual(17u, feExceptionException.error.ErrorID, "Error meldet falsche Error ID");
				}
				Assert.IsTrue(exceptionIlligeDaten, "Exception erwartet: Tabelle-CONNECTOR > Spalte-PORT_Id und Spalte CONNECTION_PAIR_Id > nicht vorhanden");
				#endregion

				#region Test 5 ... Tabelle CONNECTOR > doppelte ID bewirkt eine Exception
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				// Adds a row whose ID copies row 0's ID, so the distinct count falls one short of
				// the row count and error 53 follows before any connector is built.
				dataSet.Tables["CONNECTOR"].Rows.Add(
					4, "66", "boolean", "0", "quelle", "true", "No_Hardware",
					(string)dataSet.Tables["CONNECTOR"].Rows[0]["ID"], "1", 0, DBNull.Value);
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				exceptionIlligeDaten = false;
				try
				{
					port = new BasePort(new BaseObjectStub(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				}
				catch (Exception e)
				{
					// überprüfe ob die ErrorId wirklich aus dem Konstruktor der Klasse BasePort stammt
					exceptionIlligeDaten = true;
					FE_ErrorException feExceptionException = e as FE_ErrorException;
					Assert.NotNull(feExceptionException, "Exception ist keine Cyvofen Exception");
					Assert.AreEqual(96u, feExceptionException.error.ClassID, "Error meldet falsche Class ID");
					Assert.AreEqual(1u, feExceptionException.error.MethodID, "Error meldet falsche Method ID");
					Assert.AreEqual(53u, feExceptionException.error.ErrorID, "Error meldet falsche Error ID");
				}
				Assert.IsTrue(exceptionIlligeDaten, "Exception erwartet");
				#endregion

				#region Test 6 ... Connectoren komplett aus Dataset eingelesen
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				// Four connectors are expected for the first port in the generated data.
				port = new BasePort(new BaseObjectStub(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				// Anzahl der verfügbaren Connectoren in diesem Port
				Assert.AreEqual(4, port.Connectors.Length, "Zuwenige oder zuviele Connectoren aus dem DataSet eingelesen");

				// Prüfung welche einzelnen Connectoren enthalten sind     
				bool found = false;
				foreach (DataRow rowConnector in dataSet.Tables["CONNECTOR"].Rows)
				{
					// ermittle den aktuell validierten PortIndex
					int portIndex = (int)dataSet.Tables["PORT"].Rows[0]["PORT_Id"];
					int connectorPortIndex = -1;
					// A DBNull PORT_Id becomes an empty string, which TryParse rejects, so the
					// expected owner is looked up through CONNECTOR_PAIR, as the constructor does.
					if (int.TryParse(rowConnector["PORT_Id"].ToString(), out connectorPortIndex) == false)
					{
						int pairId = (int)rowConnector["CONNECTOR_PAIR_Id"];
						DataRow[] rows = dataSet.Tables["CONNECTOR_PAIR"].Select("CONNECTOR_PAIR_Id=" + pairId);
						connectorPortIndex = (int)rows[0]["PORT_Id"];
					}

					// ist das der richtige Port
					if (connectorPortIndex == portIndex)
					{
						found = false;
						foreach (iBaseConnector connector in port.Connectors)
						{
							// A connector counts as found when its Id equals the row's ID text.
							if (connector.Id == (string)rowConnector["ID"])
							{
								found = true;
							}
						}
						Assert.IsTrue(found, "Es wurde die ID [" + (string)rowConnector["ID"] + "] nicht in der LIste der BaseConnectoren gefunden die der BasePort bereitstellt");
					}
				}
				#endregion            
			}

			/// <summary>
			/// A missing TEXT table or PORT_Id column must give zero texts and no exception; a
			/// clean DataSet must give two texts.
			/// </summary>
			[Test]
			public void Test_BasePort_Texts()
			{
				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				BasePort port;

				#region Test 1 ... Prüfung ob Tabelle nicht vorhanden > es wird davon ausgegangen das keine Textausgabe gefordert, also wird die Liste leer sein, aber auch darf nichts passieren
				try
				{
					dataSet.Tables.Remove("TEXT");
					port = new BasePort(new BaseObjectStub(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.AreEqual(0, port.Texts.Length,
						"Anzahl der verfügbaren Texte im Port, muss bei fehlender Tabelle TEXT null sein");
				}
				catch (Exception e)
				{
					Assert.Fail("Das fehlen der Tabelle TEXT darf nicht zu einer Exeption führen. Exception : " + e.Message);
				}
				#endregion

				#region Test 2 ... Prüfung ob Spalte PORT_Id fehlt > es wird davon ausgegangen das keine Textausgabe im Port gefordert, also wird die Liste leer sein, aber auch darf nichts passieren
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["TEXT"].Columns.Remove("PORT_Id");
					port = new BasePort(new BaseObjectStub(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.AreEqual(0, port.Texts.Length,
						"Anzahl der verfügbaren Texte im Connector, muss bei fehlender Spalte PORT_Id in Tabelle TEXT null sein");
				}
				catch (Exception e)
				{
					Assert.Fail("Eine fehlende Spalte PORT_Id in der Tabelle TEXT darf nicht zu einer Execption führen. Exception : " + e.Message);
				}
				#endregion

				#region Test 3 ... Texte komplett aus Dataset eingelesen
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(new BaseObjectStub(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.AreEqual(2, port.Texts.Length, "Zuviele oder zuwenig Texte aus dem Dataset eingelesen");

				// Prüfung welche einzelnen Texte enthalten sind
				bool found;

				foreach (DataRow rowText in dataSet.Tables["TEXT"].Rows)
				{
					if (rowText["PORT_Id"] == dataSet.Tables["PORT"].Rows[0]["PORT_Id"])
					{
						found = false;
						foreach (iBaseText iBaseText in port.Texts)
						{
							BaseText baseText = (BaseText)iBaseText;
							if (baseText.Id == (string)rowText["ID"])
							{
								found = true;
							}
						}
						Assert.IsTrue(found, "Falschen Text aus dem Dataset ermittelt. Der Text mit der ID " +
										(string)rowText["ID"] + " wurde nicht gefunden");
					}
				}
				#endregion
			}

			[Test]
			public void Test_BasePort_Find()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();
				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				BasePort basePort;

				// The connector and text IDs begin with the port ID, so Find searches the children
				// for them; noId does not begin with the port ID.
				string portId = "Cyvofen_Id_BasePortFake";
				string connectorId = "Cyvofen_Id_BasePortFake-SubElementConnector";
				string textId = "Cyvofen_Id_BasePortFake-SubElementText";
				string noId = "Cyvofen_Id_FakeObject";

				// Ids in dem DS ändern damit man unterscheiden kann ob die Hauptid oder eine der Unter-Id's behandelt wird
				dataSet.Tables["PORT"].Rows[0]["ID"] = portId;
				dataSet.Tables["CONNECTOR"].Rows[0]["ID"] = connectorId;
				dataSet.Tables["TEXT"].Rows[2]["ID"] = textId; // die erste Zeile ist auf den Owner gemappt

				// aktuelles BaseObject instanzieren mit laden der geänderten Ids aus dem DS
				basePort = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);

				Assert.AreSame(basePort, basePort.Find(portId),
					"Find-Methode liefert trotz gleicher Id keinen Verweis auf sich selbst");
				Assert.AreSame(((BasePort)basePort).Connectors[0], basePort.Find(connectorId),
					"Find-Methode liefert nicht das gesuchte Unter-Element");
				// Texts keep table order, so this expects TEXT row 2 to be the port's first text
				// row.
				Assert.AreSame(((BasePort)basePort).Texts[0], basePort.Find(textId),
					"Find-Methode liefert nicht das gesuchte Unter-Element");

				// Test das garnichts alles gefunden wird wenn die Id falsch ist
				Assert.IsNull(basePort.Find(noId),
					"Find-Methode liefert trotz falscher Id keinen Null-Verweis");

				// Test das wenn die ID nicht mit der des Owners beginnt der Unterlementme Pendant nicht aufgerufen wird
				basePort = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);

				// alle Elemente die in der Collection verwaltet werden entfernen
				basePort._Connectors.Clear();
				// mit einer eigenen Instanz einfügen
				BaseConnectorStub stubBaseConnector = new BaseConnectorStub();
				// Replacing the children with counting stubs shows whether Find consulted them at
				// all.
				basePort._Connectors.Add(stubBaseConnector);

				// alle Elemente die in der Collection verwaltet werden entfernen
				basePort._Texts.Clear();
				// mit einer eigenen Instanz einfügen
				BaseTextStub stubBaseText = new BaseTextStub();
				basePort._Texts.Add(stubBaseText);

				// jetzt sollte nichts gefunden werden
				basePort.Find(noId);

				// hier wird dann abgeprüft ob auch alles richtig durchlaufen wurde
				Assert.AreEqual(0, stubBaseConnector.Test_FindCounter, "Es wurden die Unterelemente abgefragt obwohl die ID klar angezeigt hat das es sich nicht um ein Element handelt das vom aktuellen Element gehalten wird");
				// A zero count means the prefix test rejected noId before any child was asked.
				Assert.AreEqual(0, stubBaseText.Test_Find_count, "Es wurden die Unterelemente abgefragt obwohl die ID klar angezeigt hat das es sich nicht um ein Element handelt das vom aktuellen Element gehalten wird");
			}

			[Test]
			public void Test_BasePort_Owner()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();
				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				// Owner must return the very object passed to the constructor.
				BasePort basePort = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.AreSame(stubBaseObject, basePort.Owner,
					"BasePort liefert den falschen Owner");
			}

			/// <summary>
			/// Covers IMAGE absent (45), without PORT_Id (46), without ID (48), and a DBNull ID in
			/// row 0 (47).
			/// </summary>
			[Test]
			public void Test_BasePort_Images()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				#region Test 1 ... Tabelle-Image

				BasePort port;
				try
				{
					dataSet.Tables.Remove("IMAGE");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Columns.Remove("PORT_Id");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-PORT_Id > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Columns.Remove("ID");
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				try
				{
					// A DBNull ID in row 0 raises error 47 only if row 0 belongs to the first port
					// and is read before the loop stops early.
					dataSet.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value;
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-ID > liefert keinen Wert vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}

				#endregion

				#region Test 3 ... Initial-Test - es müsse alle Bilder in die Collection BasePortImages geladen worden sein

				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.IsNotNull(port._Images, "Der _Images-Member muss im Konstruktor neu-instanziiert werden");

				try
				{
					// Renaming the background row leaves that slot empty, so the final check
					// raises error 49; rows 1 and 2 do the same for head and not-all-connected.
					dataSet.Tables["IMAGE"].Rows[0]["ID"] = "WrongActivePortBackgroundId";
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > kein Eintrag für das Image-ActivePort-Background vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Rows[1]["ID"] = "WrongActivePortOverlayHeadId";
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > kein Eintrag für das Image-ActivePort-OverlayHead vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Rows[2]["ID"] = "WrongActivePortOverlayNotAllConnectedId";
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > kein Eintrag für das Image-ActivePort-OverlayNotAllConnected vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					// With the DebugActive row renamed, a plain owner must still succeed, because
					// that image is required only for an IBaseCombination owner. The next block
					// repeats the change with a combination stub and expects an exception.
					dataSet.Tables["IMAGE"].Rows[3]["ID"] = "WrongActivePortOverlayDebugActiveId";
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				}
				catch (Exception)
				{
					Assert.Fail("Tabelle-IMAGE > kein Eintrag für das Image-ActivePort-OverlayDebugActive vorhanden aber owner ist keine BaseCombination");
				}
				try
				{
					dataSet.Tables["IMAGE"].Rows[3]["ID"] = "WrongActivePortOverlayDebugActiveId";
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(new BaseCombinationStubTemplate(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > kein Eintrag für das Image-ActivePort-OverlayDebugActive vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					// A combination owner on clean data must load all four active-port images with
					// their fixed IDs.
					port = new BasePort(new BaseCombinationStubTemplate(), dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.IsNotNull(port.Images, "Die Images-Property muss im Konstruktor gesetzt werden");
					Assert.IsNotNull(port.Images.Background);
					Assert.IsNotNull(port.Images.Head);
					Assert.IsNotNull(port.Images.NotAllConnected);
					Assert.IsNotNull(port.Images.DebugActive);
					Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Background", port.Images.Background.Id, "Die ActivePort-Image-Background-Id ist falsch");
					Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Overlay_Head", port.Images.Head.Id, "Die ActivePort-Image-Head-Id ist falsch");
					Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected", port.Images.NotAllConnected.Id, "Die ActivePort-Image-NotAllConnected-Id ist falsch");
					Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Overlay_DebugActive", port.Images.DebugActive.Id, "Die ActivePort-Image-DebugActive-Id ist falsch");
				}
				catch (Exception)
				{
					Assert.Fail("Es darf keine Exception ausgelöst werden");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.IsNotNull(port.Images, "Die Images-Property muss im Konstruktor gesetzt werden");
				Assert.IsNotNull(port.Images.Background);
				Assert.IsNotNull(port.Images.Head);
				Assert.IsNotNull(port.Images.NotAllConnected);
				Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Background", port.Images.Background.Id, "Die ActivePort-Image-Background-Id ist falsch");
				Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Overlay_Head", port.Images.Head.Id, "Die ActivePort-Image-Head-Id ist falsch");
				Assert.AreEqual("Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected", port.Images.NotAllConnected.Id, "Die ActivePort-Image-NotAllConnected-Id ist falsch");

				#endregion
			}

			/// <summary>
			/// Repeats the IMAGE table checks, then expects the passive-port icon ID on a clean
			/// DataSet.
			/// </summary>
			[Test]
			public void Test_BasePort_Icon()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();

				FileContainerStubTemplateAdvanced stubFileContainer = null;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();

				#region Test 1 ... Tabelle-Image

				BasePort port = null;
				try
				{
					dataSet.Tables.Remove("IMAGE");
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Columns.Remove("PORT_Id");
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-PORT_Id > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				try
				{
					dataSet.Tables["IMAGE"].Columns.Remove("ID");
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();

				#region Test ... Prüfung ob Exceptions bei ungültiger Image-ID propagiert werden
				try
				{
					dataSet.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value;
					stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
				}
				#endregion

				#endregion

				#region Test 2 ... Initial-Test

				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);

				Assert.IsNotNull(port.Icon, "Das Icon-Property wurde nicht im Konstruktor neu-instanziiert");
				Assert.AreEqual("Cyvofen_Id_Image_Icon_PassivePort", port.Icon.Id, "Die ActivePort-Icon-Id ist falsch");

				#endregion

			}

			[Test]
			public void Test_BasePort_Visible()
			{
				BaseObjectStub stubBaseObject = new BaseObjectStub();
				BasePort port;
				DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				FileContainerStubTemplateAdvanced stubFileContainer = new FileContainerStubTemplateAdvanced(dataSet);

				bool exceptionIlligeDaten = false;
				// The generated PORT table has no VISIBLE column, so the first port must be
				// visible by default.
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.True(port.Visible, "Default-Wert von VISIBLE-Property wurde nicht gesetzt");

				try
				{
					dataSet.Tables["PORT"].Columns.Add("VISIBLE", typeof(float));
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-VISIBLE > nicht vom Typ-string");
				}
				catch (Exception e)
				{
					exceptionIlligeDaten = true;
					FE_ErrorException feExceptionException = e as FE_ErrorException;
					// The expected Error is built from the numbers 58, 1 and 96 that the
					// constructor's error carries.
					ErrorTestFramework.TestError(feExceptionException, new Error(58, 1, 96));
				}
				Assert.IsTrue(exceptionIlligeDaten, "Keine exception ausgelöst");

				dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
				exceptionIlligeDaten = false;

				try
				{
					dataSet.Tables["PORT"].Columns.Add("VISIBLE", typeof(string));
					dataSet.Tables["PORT"].Rows[0]["VISIBLE"] = "ungültig";
					port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
					Assert.Fail("Exception: Tabelle-PORT > Spalte-VISIBLE > liefert ungültigen Bool-Wert");
				}
				catch (Exception e)
				{
					exceptionIlligeDaten = true;
					FE_ErrorException feExceptionException = e as FE_ErrorException;
					ErrorTestFramework.TestError(feExceptionException, new Error(59, 1, 96));
				}
				Assert.IsTrue(exceptionIlligeDaten, "Keine exception ausgelöst");

				// Assigning a bool to the string column stores its text, False or True, which the
				// constructor parses back.
				dataSet.Tables["PORT"].Rows[0]["VISIBLE"] = false;
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.False(port.Visible, "Default-Wert von VISIBLE-Property wurde nicht richtig gesetzt");

				dataSet.Tables["PORT"].Rows[0]["VISIBLE"] = true;
				port = new BasePort(stubBaseObject, dataSet.Tables["PORT"].Rows[0], stubFileContainer);
				Assert.True(port.Visible, "Default-Wert von VISIBLE-Property wurde nicht richtig gesetzt");
			}

			#region Test-Stub-Object
			/// <summary>
			/// Adds nothing to BaseObjectStubTemplate and serves as the plain owner in most tests.
			/// </summary>
			private class BaseObjectStub : BaseObjectStubTemplate
			{

			}
			/// <summary>
			/// Only Find works: it counts its calls and returns null. Every other member throws
			/// NotImplementedException, so BasePort.Find must touch nothing but Find on its
			/// connectors.
			/// </summary>
			private class BaseConnectorStub : iBaseConnector
			{
				public int Test_FindCounter;

				public BaseConnectorDataDirection DataDirection
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public BaseConnectorDataType DataType
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public bool ForceConnect
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iBasePosition Position
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iBaseText[] Texte
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public ConnectorHardwareTyp HardwareType
				{
					get
					{
						throw new NotImplementedException();
					}
				}
				public string Id
				{
					get
					{
						throw new NotImplementedException();
					}

				}
				public IBaseIdObject Owner
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IBaseIdObject Find(string Id)
				{
					Test_FindCounter++;
					return null;
				}

				public uint Address
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public uint? DefaultValue
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public uint IO_Mask
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string Pairing
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public BaseConnectorProcessType ProcessType
				{
					get
					{
						throw new NotImplementedException();
					}
				}
			}
			/// <summary>
			/// The same idea for texts: Find counts its calls in Test_Find_count and returns null,
			/// and every property throws.
			/// </summary>
			private class BaseTextStub : iBaseText
			{
				public int Test_Find_count;

				public bool IsActive
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public TextAlignment Alignment
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public bool FixPosition
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string Layout
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string ColorId
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string RatioId
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string StyleId
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public bool ReadOnly
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string ShowTrigger
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string Text
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iBasePosition Position
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public string Id
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IBaseIdObject Owner
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IBaseIdObject Find(string Id)
				{
					Test_Find_count++;
					return null;
				}
			}
			#endregion
		}
		#endregion
	}
}
