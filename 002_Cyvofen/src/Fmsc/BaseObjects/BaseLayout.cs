/*
 * Loads a layout description as a DataSet through the base class, checks its tables in the
 * constructor, and answers lookups of colors, ratios, styles, images and grid sizes by a textual
 * layout ID and an item ID. The public getters share one chain. getLayoutIndex turns the layout ID
 * into the integer LAYOUT_Id key. getIndex, or a direct scan of IMAGE or GRIDSIZE, finds the item
 * row that carries that key. getStandardValue or getValue then picks the text from the VALUE
 * table: either the row with no STATUS or the row whose STATUS matches. Several lookups unbox
 * columns directly and rely on the rows having passed the constructor's checks, so the checks and
 * the lookups have to change together. A nested NUnit fixture builds an in-memory file container
 * with sample tables and exercises both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Cyvofen;
using Cyvofen.Core;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyvofen.Core.Graphic;
using System.Windows.Media.Effects;
using NUnit.Framework;
using System.IO;

namespace Cyvofen.Fmsc.BaseObjects
{
	/// <summary>
	/// The base constructor runs before this constructor's body, so _pDataSet and _pFileContainer,
	/// which are inherited and used throughout, are already set when the table checks start.
	/// </summary>
	public class BaseLayout : BaseObject, iBaseLayout
	{
		#region init

		/// <summary>
		/// Static, so the manifest resource is opened once when the type is initialized, and that
		/// same Stream object is handed to the ErrorConfig of every BaseLayout instance.
		/// </summary>
		private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

		/// <summary>
		/// Every FE_ErrorException in this class is built from this config. The number pair passed
		/// with it picks the message, and the optional string list fills in names such as the
		/// table, column or ID involved. The second number is the same inside each method: 1 in the
		/// constructor, then 2 to 9 across the getters.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 112);

		/// <summary>
		/// Ein normaler Ctor um ein BaseLayout-Objekt zu erstellen
		/// </summary>
		/// <param name="fileContainer">Daten-Container von denen eine DataSet-Layout-Beschreibungsdatei geladen werden soll</param>
		/// <param name="countryCode">Länderkürzel für die Ortssuche im fileContainer</param>
		/// <exception cref="FE_ErrorException">Wird geworfen falls eine benötigte Tabelle oder Spalte fehlt oder ungültige Werte enthält</exception>
		public BaseLayout(iFileContainer fileContainer, string countryCode):base(fileContainer, countryCode)
		{
			#region error-checking on initialized variables (DataSet)

			#region test the table LAYOUT

			// Tables are checked in a fixed order, and the first failure throws, so a DataSet with
			// several problems reports only the earliest one. VALUE is checked before COLOR,
			// DOUBLE and STYLE because their row checks call getStandartValue, which reads VALUE.
			// LAYOUT comes first because getLayoutId scans it for every row of those three tables.
			if (_pDataSet.Tables.Contains("LAYOUT") == true)
			{
				if (_pDataSet.Tables["LAYOUT"].Columns.Contains("ID") == true)
				{
					// Every LAYOUT row is checked. Two rows with the same ID are not rejected;
					// getLayoutIndex then simply returns the LAYOUT_Id of the first one.
					foreach (DataRow wDR in _pDataSet.Tables["LAYOUT"].Rows)
					{
						String wValueId = (String)wDR["ID"];
						// An empty ID is reported with its own message before the pattern is
						// tried. The pattern alone would also reject it, because it needs the
						// prefix plus at least one trailing letter or digit.
						if (wValueId == null || wValueId == string.Empty)
						{
							throw new FE_ErrorException(new Error(_EC, 3, 1,
								new List<string> { "LAYOUT", "ID" }));
						}

						// An ID must start with "Cyvofen_Id_" and end with a letter or digit;
						// letters, digits and "-._+" may appear in between. For example,
						// "Cyvofen_Id_Layout_Test" passes, while "Cyvofen_Id_" and "ungültigeId"
						// fail.
						Regex wRE = new Regex("^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");
						// The match is case-sensitive, so "cyvofen_Id_Layout" fails just like an
						// ID without the prefix. The ID must also end on a letter or digit, so
						// "Cyvofen_Id_Layout_" fails too.
						if (wRE.IsMatch(wValueId) == false)
						{
							throw new FE_ErrorException(new Error(_EC, 4, 1));
						}
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 2, 1,
						new List<string> { "LAYOUT", "ID" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 1, 1,
					new List<string> { "LAYOUT" }));
			}

			#endregion

			#region test the table VALUE

			// Only the existence of VALUE and its VALUE_Text column is checked here. The STATUS
			// column and the COLOR_Id, DOUBLE_Id and STYLE_Id key columns are read later by
			// getStandartValue without any test, so they must exist whenever VALUE has rows.
			if (_pDataSet.Tables.Contains("VALUE") == true)
			{
				if (_pDataSet.Tables["VALUE"].Columns.Contains("VALUE_Text") == true)
				{
					foreach (DataRow wDR in _pDataSet.Tables["VALUE"].Rows)
					{
						Object wValueText = wDR["VALUE_Text"];
						// A DBNull cell is not a string, so an empty cell fails here. An empty
						// string does pass; an empty standard value is caught later, when the
						// COLOR, DOUBLE and STYLE checks look it up.
						if (wValueText == null || !(wValueText is string))
						{
							throw new FE_ErrorException(new Error(_EC, 28, 1));
						}
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 27, 1,
						new List<string> { "VALUE", "VALUE_Text" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 26, 1,
					new List<string> { "VALUE" }));
			}

			#endregion

			#region test the table COLOR

			// Each COLOR row must have an ID, must point to an existing LAYOUT row through
			// LAYOUT_Id, and must have a non-empty standard value in VALUE. LAYOUT_Id and ID have
			// to be present as columns before any row is inspected.
			if (_pDataSet.Tables.Contains("COLOR") == true)
			{
				if (_pDataSet.Tables["COLOR"].Columns.Contains("LAYOUT_Id") == true)
				{
					if (_pDataSet.Tables["COLOR"].Columns.Contains("ID") == true)
					{
						foreach (DataRow wDR in _pDataSet.Tables["COLOR"].Rows)
						{
							// A missing ID is tested with "is DBNull" before the string cast on
							// the next line, so an empty cell raises the layout error instead of
							// an invalid-cast exception.
							if (wDR["ID"] is DBNull)
							{
								throw new FE_ErrorException(new Error(_EC, 8, 1));
							}

							string wCOLOR_ID = (String)wDR["ID"];
							// The standard value is fetched before the layout check, so
							// getStandartValue also needs the row's own COLOR_Id key. Example with
							// the test data: the row with COLOR_Id 0 matches VALUE row 0 (COLOR_Id
							// 0, STATUS DBNull) and returns "#000001". The SELECT and HIGHLIGHT
							// rows for the same key are skipped because their STATUS is set.
							string wCOLOR_VALUE = getStandartValue(wDR);
							string wLAYOUT_ID = getLayoutId(wDR);

							// A null layout ID covers both a LAYOUT_Id that matches no LAYOUT row
							// and a DBNull LAYOUT_Id in this row. The color ID is passed along for
							// the message.
							if (wLAYOUT_ID == null)
							{
								throw new FE_ErrorException(new Error(_EC, 9, 1, new List<string> { wCOLOR_ID }));
							}
							// Null and empty mean two different things and get different messages.
							// Null means no VALUE row with this COLOR_Id has an empty STATUS;
							// empty means such a row exists but its text is "".
							if (wCOLOR_VALUE == null)
							{
								throw new FE_ErrorException(new Error(_EC, 10, 1, new List<string> { wLAYOUT_ID, wCOLOR_ID }));
							}
							if (wCOLOR_VALUE == String.Empty)
							{
								throw new FE_ErrorException(new Error(_EC, 11, 1, new List<string> { wLAYOUT_ID, wCOLOR_ID }));
							}
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 7, 1,
							new List<string> { "COLOR", "ID" }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 6, 1,
						new List<string> { "COLOR", "LAYOUT_Id" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 5, 1,
					new List<string> { "COLOR" }));
			}

			#endregion

			#region test the table DOUBLE

			// Applies the same three rules as the COLOR check to the DOUBLE table, which holds the
			// ratios. Its key column DOUBLE_Id links each row to VALUE, and the check uses its own
			// set of messages.
			if (_pDataSet.Tables.Contains("DOUBLE") == true)
			{
				if (_pDataSet.Tables["DOUBLE"].Columns.Contains("LAYOUT_Id") == true)
				{
					if (_pDataSet.Tables["DOUBLE"].Columns.Contains("ID") == true)
					{
						foreach (DataRow wDR in _pDataSet.Tables["DOUBLE"].Rows)
						{
							if (wDR["ID"] is DBNull)
							{
								throw new FE_ErrorException(new Error(_EC, 15, 1,
									new List<string> { "DOUBLE", "ID" }));
							}

							String wRatioId = (String)wDR["ID"];
							// With the test data, the row with DOUBLE_Id 0 finds VALUE row 3
							// (DOUBLE_Id 0, STATUS DBNull) and gets "0,25". The SELECT row "0,50"
							// and the HIGHLIGHT row "0,10" are not considered.
							String wRatioValue = getStandartValue(wDR);
							String wLayoutId = getLayoutId(wDR);

							if (wLayoutId == null)
							{
								throw new FE_ErrorException(new Error(_EC, 16, 1, new List<string> { wRatioId }));
							}
							if (wRatioValue == null)
							{
								throw new FE_ErrorException(new Error(_EC, 17, 1, new List<string> { wLayoutId, wRatioId }));
							}
							if (wRatioValue == String.Empty)
							{
								throw new FE_ErrorException(new Error(_EC, 18, 1, new List<string> { wLayoutId, wRatioId }));
							}
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 14, 1,
							new List<string> { "DOUBLE", "ID" }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 13, 1,
						new List<string> { "DOUBLE", "LAYOUT_Id" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 12, 1,
					new List<string> { "DOUBLE" }));
			}
			#endregion

			#region test the table STYLE

			// Applies the same rules again for STYLE. The one difference is that the layout is
			// resolved before the standard value is looked up.
			if (_pDataSet.Tables.Contains("STYLE") == true)
			{
				if (_pDataSet.Tables["STYLE"].Columns.Contains("LAYOUT_Id") == true)
				{
					if (_pDataSet.Tables["STYLE"].Columns.Contains("ID") == true)
					{
						foreach (DataRow wDR in _pDataSet.Tables["STYLE"].Rows)
						{
							if (wDR["ID"] is DBNull)
							{
								throw new FE_ErrorException(new Error(_EC, 22, 1,
									new List<string> { "STYLE", "ID" }));
							}

							String wStyleId = (String)wDR["ID"];
							// Because the layout is checked first here, a STYLE row with a DBNull
							// LAYOUT_Id is reported as a layout error before VALUE is searched at
							// all.
							String wLayoutId = getLayoutId(wDR);

							if (wLayoutId == null)
							{
								throw new FE_ErrorException(new Error(_EC, 23, 1, new List<string> { wStyleId }));
							}

							// Test data trace: STYLE_Id 0 finds VALUE row 6 with STATUS DBNull and
							// returns "Normal".
							String wStyleValue = getStandartValue(wDR);

							if (wStyleValue == null)
							{
								throw new FE_ErrorException(new Error(_EC, 24, 1, new List<string> { wLayoutId, wStyleId }));
							}
							if (wStyleValue == String.Empty)
							{
								throw new FE_ErrorException(new Error(_EC, 25, 1, new List<string> { wLayoutId, wStyleId }));
							}
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 21, 1,
							new List<string> { "STYLE", "ID" }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 20, 1,
						new List<string> { "STYLE", "LAYOUT_Id" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 19, 1,
					new List<string> { "STYLE" }));
			}
			#endregion

			#region test the table IMAGE

			// Only the table's existence is required. GetImage later unboxes LAYOUT_Id as int and
			// casts ID to string for every row it scans, so IMAGE rows need both columns, typed
			// that way.
			if (_pDataSet.Tables.Contains("IMAGE") == false)
			{
				throw new FE_ErrorException(new Error(_EC, 29, 1,
					new List<string> { "IMAGE" }));
			}

			#endregion

			#region test the gridsize (optional)

			// GRIDSIZE is optional: without the table, the constructor succeeds and the block is
			// skipped. GetGridSize, however, reads this table whenever it is called, so only
			// layouts that include it can answer grid-size requests.
			if (_pDataSet.Tables.Contains("GRIDSIZE") == true)
			{

				// All four columns are checked before any row is read, so the per-row indexers
				// below never hit a missing column.
				DataColumnCollection wDataColumnCollection = _pDataSet.Tables["GRIDSIZE"].Columns;

				if (wDataColumnCollection.Contains("LAYOUT_Id") == false)
				{
					throw new FE_ErrorException(new Error(_EC, 31, 1,
						new List<string> { "GRIDSIZE", "LAYOUT_Id" }));
				}

				if (wDataColumnCollection.Contains("ID") == false)
				{
					throw new FE_ErrorException(new Error(_EC, 32, 1,
						new List<string> { "GRIDSIZE", "ID" }));
				}

				if (wDataColumnCollection.Contains("HEIGHT") == false)
				{
					throw new FE_ErrorException(new Error(_EC, 33, 1,
						new List<string> { "GRIDSIZE", "HEIGHT" }));
				}

				if (wDataColumnCollection.Contains("WIDTH") == false)
				{
					throw new FE_ErrorException(new Error(_EC, 34, 1,
						new List<string> { "GRIDSIZE", "WIDTH" }));
				}

				foreach (DataRow wDR in _pDataSet.Tables["GRIDSIZE"].Rows)
				{
					// GetType must be exactly Int32. A DBNull cell reports DBNull, and a long
					// reports Int64, so both fail. This matches the (int) unboxing that
					// GetGridSize performs on the same column.
					if (wDR["LAYOUT_Id"].GetType() != typeof(int))
					{
						throw new FE_ErrorException(new Error(_EC, 35, 1,
							new List<string> { "GRIDSIZE", "LAYOUT_Id" }));
					}

					#region Check ID
					// Unlike LAYOUT IDs, GRIDSIZE IDs only need to be non-empty strings; no naming
					// pattern is applied.
					if (wDR["ID"].GetType() == typeof(string))
					{
						string wID = (String)wDR["ID"];

						if (wID == string.Empty)
						{
							throw new FE_ErrorException(new Error(_EC, 37, 1,
								new List<string> { "GRIDSIZE", "ID" }));
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 36, 1,
							new List<string> { "GRIDSIZE", "ID" }));
					}
					#endregion

					#region Check HEIGHT
					if (wDR["HEIGHT"].GetType() == typeof(string))
					{
						string wHeight = (String)wDR["HEIGHT"];

						int wHeightInt;

						// Int32.TryParse uses the current culture and the integer number style, so
						// "12", " 12 " and "-3" pass, while "", "1.5" and text fail. The parsed
						// number is thrown away; GetGridSize parses the same text again with
						// int.Parse, which follows the same rules, so rows that pass here also
						// parse there.
						if (Int32.TryParse(wHeight, out wHeightInt) == false)
						{
							throw new FE_ErrorException(new Error(_EC, 39, 1,
								new List<string> { "GRIDSIZE", "HEIGHT" }));
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 38, 1,
							new List<string> { "GRIDSIZE", "HEIGHT" }));
					}
					#endregion

					#region Check WIDTH
					// WIDTH follows the same type-then-parse rule as HEIGHT, with its own pair of
					// messages.
					if (wDR["WIDTH"].GetType() == typeof(string))
					{
						string wWidth = (String)wDR["WIDTH"];

						int wWidthInt;

						if (Int32.TryParse(wWidth, out wWidthInt) == false)
						{
							throw new FE_ErrorException(new Error(_EC, 41, 1,
								new List<string> { "GRIDSIZE", "WIDTH" }));
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 40, 1,
							new List<string> { "GRIDSIZE", "WIDTH" }));
					}
					#endregion
					
				}
			}
			#endregion

			#endregion
		}
		#endregion

		#region private getter

		/// <summary>
		/// Finds the standard value (the VALUE row with no STATUS) for a COLOR, DOUBLE or STYLE row
		/// during construction. It works with any DataRow whose table belongs to the DataSet,
		/// because it reaches VALUE through the row's own table rather than through _pDataSet.
		/// </summary>
		private string getStandartValue(DataRow dr)
		{
			// SELECTs the records depending on id needed
			// it is needed for searching the standard-value of the record

			string tableName = dr.Table.TableName;
			// The key column name comes from the table name: a COLOR row uses "COLOR_Id", and
			// VALUE has to hold a column with exactly that name, used as the link back.
			string idName = tableName + "_Id";
			// The key is read from the passed row without a DBNull test and is later unboxed as
			// Int32. The row's table therefore needs this key column, filled with an int.
			object idObject = dr[idName];
			Type typeOfIdObject = idObject.GetType();

			DataTable wValueDataTable = dr.Table.DataSet.Tables["VALUE"];

			foreach (DataRow wRow in wValueDataTable.Rows)
			{
				// A VALUE row matches when its key column is not DBNull, equals the row's key as
				// Int32, and has a DBNull STATUS. The STATUS column is read unconditionally here,
				// unlike in getStandardValue. The first match wins, so any later standard rows for
				// the same key are ignored.
				if ( (wRow[idName] is DBNull == false)
				  && (((Int32)wRow[idName]) == ((Int32)idObject))
				  && (wRow["STATUS"] is DBNull ))
				{				
					return (string)wRow["VALUE_Text"];
				}
			}

			// Null tells the constructor that no standard value exists, which it reports
			// separately from an empty text.
			return null;
		}

		/// <summary>
		/// Maps a child row's integer LAYOUT_Id back to the textual ID of its LAYOUT row. The
		/// constructor uses it to prove that every COLOR, DOUBLE and STYLE row belongs to an
		/// existing layout.
		/// </summary>
		private string getLayoutId(DataRow datarow)
		{
			DataTable wObjectTable = datarow.Table.DataSet.Tables["LAYOUT"];

			foreach (DataRow wRow in wObjectTable.Rows)
			{
				// Both cells have to be non-DBNull before they are unboxed, so a DBNull LAYOUT_Id
				// on either side never matches and leads to null. Test trace: LAYOUT_Id 0 returns
				// "Cyvofen_Id_Layout_Text_Standard".
				if (wRow["LAYOUT_Id"] is DBNull == false &&
					datarow["LAYOUT_Id"] is DBNull == false &&
					(Int32)wRow["LAYOUT_Id"] == (Int32)datarow["LAYOUT_Id"])
				{
					return (String)wRow["ID"];
				}
			}
			// Null is the constructor's signal for a layout error on the current row.
			return null;
		}

		/// <summary>
		/// Die Methode getLayoutIndex gibt den Index des Layout mit der im Prameter
		/// uebergebenen Id zurueck.
		/// </summary>
		/// <example>
		/// <code>
		/// if (getLayoutIndex("Cyvofen_Id_Layout_Test") == 0) {...}
		/// </code>
		/// </example>
		/// <param name="layoutId">Die Id des Layout</param>
		private int getLayoutIndex(string layoutId)
		{
			// A linear scan with string ==, which compares ordinally and is case-sensitive. The
			// first row whose ID equals layoutId gives its integer LAYOUT_Id, which is the key
			// every item table refers to. The constructor has already ensured that each LAYOUT row
			// has a non-empty, pattern-conforming ID.
			foreach (DataRow wRow in _pDataSet.Tables["LAYOUT"].Rows)
			{
				if ((String)wRow["ID"] == layoutId)
				{
					return (Int32)wRow["LAYOUT_Id"];
				}
			}
			// Every public getter compares the result against -1 and throws its own
			// layout-not-found error when it gets it.
			return -1; // it is error
		}

		/// <summary>
		/// Die getIndex-Methode liefert die Id einer angefragten Farbe, Ratio oder Style.
		/// </summary>
		/// <example>
		/// <code>
		/// getIndex("COLOR", "ID", 0, "TextColor");
		/// </code>
		/// </example>
		/// <param name="tableName">Angabe, in welcher Tabelle gesucht werden soll</param>
		/// <param name="idColumn">Id-Spalte in der gesucht wird</param>
		/// <param name="layoutIndex">Der Index der Nachschlage-Tabelle (z.B. ein gefragtes Layout)</param>
		/// <param name="colorId">Die Id des gesuchten Farbwertes</param>
		/// <returns>Id des Farbwertes, bzw. der Ratio, oder des Styles</returns>
		private int getIndex(string tableName, string idColumn, int layoutIndex, string colorId)
		{
			// Searches the item table named by tableName, not a fixed one, so COLOR, DOUBLE and
			// STYLE share this code. The result is read from the column named tableName plus
			// "_Id". Example: getIndex("DOUBLE", "ID", 0, "TextRatio") on the test data returns
			// the DOUBLE_Id 0.
			DataTable dataTable = _pDataSet.Tables[tableName];
			DataRowCollection rows = dataTable.Rows;

			foreach (DataRow row in rows)
			{
				// LAYOUT_Id is unboxed without a DBNull test. Rows of these three tables only get
				// here after the constructor's getLayoutId check, which rejects DBNull layout
				// keys. Both conditions must hold, so the same item ID can exist once per layout.
				if (((Int32)row["LAYOUT_Id"] == layoutIndex) &&
					((string)row[idColumn] == colorId))
				{
					return (Int32)row[tableName + "_Id"];
				}
			}
			// -1 makes the caller throw its item-not-found error, for example a color ID that the
			// layout does not contain.
			return -1; // it is error
		}

		/// <summary>
		/// getStandardValue returns the value of a spezific Id and it does not matter
		/// if the index belonged to a Color, Ratio or Style-index.
		/// </summary>
		/// <param name="targetTag">Color_Id, Ratio_Id or Style_Id</param>
		/// <param name="cIndex">The index itself (staring with int value 0)</param>
		/// <returns></returns>
		private string getStandardValue(string targetTag, int cIndex)
		{
			// Scans VALUE for rows whose key column (targetTag, such as "COLOR_Id") equals cIndex.
			// The "is Int32" test comes before the unboxing, so rows where the column is DBNull or
			// of another type are simply skipped.
			foreach (DataRow wRow in _pDataSet.Tables["VALUE"].Rows)
			{
				if ((wRow[targetTag] is DBNull == false) &&
					(wRow[targetTag] is Int32) &&
					((Int32)wRow[targetTag] == cIndex))
				{
					// If VALUE has no STATUS column, any row with text counts as the standard
					// value. If it has one, only rows with a DBNull STATUS count. The
					// constructor's getStandartValue, by contrast, always reads STATUS.
					if (_pDataSet.Tables["VALUE"].Columns.Contains("STATUS"))
					{
						// A row whose VALUE_Text is DBNull is skipped and the scan goes on. In the
						// GetColor test, after VALUE row 0's text is cleared, no other color row
						// has an empty STATUS, so the result is null and GetColor throws.
						if ((wRow["STATUS"] is DBNull) && (wRow["VALUE_Text"] is DBNull == false))
						{
							return (string)wRow["VALUE_Text"];
						}
					}
					else
					{
						if (wRow["VALUE_Text"] is DBNull == false)
						{
							return (string)wRow["VALUE_Text"];
						}
					}
				}
			}
			// Null is turned by each caller into its value-not-found error, which carries the
			// layout ID and item ID.
			return null;
		}

		/// <summary>
		/// getValue returns the value of a status (e.g. select or highlighted)
		/// </summary>
		/// <param name="targetTag">Color_Id, Ratio_Id or Style_Id</param>
		/// <param name="index">The index itself</param>
		/// <param name="status">Status-information</param>
		/// <returns></returns>
		private string getValue(string targetTag, int index, string status)
		{
			// Finds the VALUE row for one key and one status. The STATUS column must exist,
			// because it is read for every row whose key matches.
			foreach (DataRow wRow in _pDataSet.Tables["VALUE"].Rows)
			{
				if ((wRow[targetTag] is DBNull == false) &&
					(wRow[targetTag] is Int32) &&
					((Int32)wRow[targetTag] == index) &&
					(wRow["STATUS"] is DBNull == false) &&
					String.Equals((string)wRow["STATUS"], status, StringComparison.OrdinalIgnoreCase) &&
					(wRow["VALUE_Text"] is DBNull == false))
				{
					return (string)wRow["VALUE_Text"];
				}
			}
			return null;
		}

		#endregion

		#region calculated return values

		// a pen with color and size taken from the layout data
		public Pen Pen(PenNoRatioStatus status)
		{
			// The layout and item IDs are fixed, so the loaded data must contain a layout with
			// this ID and, under it, COLOR and DOUBLE rows with these item IDs. Otherwise the
			// getters throw FE_ErrorException.
			string wLayoutId = "Cyvofen_Id_Layout_PenNoRatio";
			string wColorId = "PenNoRatio-Color";
			string wSizeId = "PenNoRatio-Size";

			// Standard uses the row without STATUS. Any other member is passed by its enum name,
			// so VALUE needs STATUS texts "Allowed" or "NotAllowed", matched without regard to
			// case.
			Color wColor = status == PenNoRatioStatus.Standard ?
				GetColor(wLayoutId, wColorId) : GetColor(wLayoutId, wColorId, status.ToString());

			// In this variant the stored ratio is used directly as the pen thickness; no base size
			// is applied.
			double wFactor = status == PenNoRatioStatus.Standard ?
				GetRatio(wLayoutId, wSizeId) : GetRatio(wLayoutId, wSizeId, status.ToString());


			var brush = new SolidColorBrush(wColor);
			// Freezing makes the brush unmodifiable, so it can be shared with the returned Pen and
			// used across threads in WPF. The Pen itself stays unfrozen and can still be changed
			// by the caller.
			brush.Freeze();
			Pen wPen = new Pen(brush, wFactor);            
			return wPen;
		}

		public Pen PenWithRatio(PenWithRatioStatus status, double baseSize)
		{
			// Another fixed layout and fixed item IDs. The thickness here is relative and scales
			// with the caller's base size.
			string wLayoutId = "Cyvofen_Id_Layout_PenWithRatio";
			string wColorId = "PenWithRatio-Color";
			string wRatioId = "PenWithRatio-Ratio";


			// Status texts in VALUE must spell the enum member names exactly as declared, ignoring
			// case, for example "Hightlight" or "ActivePortBorderSelect", since status.ToString()
			// is what getValue compares against.
			Color wObjectColor = status == PenWithRatioStatus.Standard ?
				GetColor(wLayoutId, wColorId) : GetColor(wLayoutId, wColorId, status.ToString());

			double wRatio = status == PenWithRatioStatus.Standard ?
				GetRatio(wLayoutId, wRatioId) : GetRatio(wLayoutId, wRatioId, status.ToString());


			var brush = new SolidColorBrush(wObjectColor);
			brush.Freeze();
			// Thickness is baseSize times the stored ratio. Example: baseSize 4.0 and ratio 0.25
			// give a pen 1.0 wide; a SELECT ratio of 0.50 would give 2.0.
			Pen wPen = new Pen(brush, baseSize * wRatio);
			// the bold line has always the triangle-arrow

			wPen.EndLineCap = PenLineCap.Triangle;
			wPen.StartLineCap = PenLineCap.Triangle;

			return wPen;
		}

		public Typeface Typeface(string layoutId)
		{
			return null;
		}

		/// <summary>
		/// Ein Norm-GetColor um eine Farbe zu bekommen.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="colorId">Eintrag welche Farbe wird gesucht</param>
		/// <returns>die angeforderte Farbe</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn die Farbe nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public Color GetColor(string layoutId, string colorId)
		{
			// Arguments are checked before any table is touched, so null or empty input never
			// reaches the lookups. The layout ID is checked before the color ID, so when both are
			// bad, the layout error is the one reported.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 2));
			}

			if (colorId == null || colorId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 2));
			}

			// The lookup runs in three dependent steps (layout key, then color key, then VALUE
			// text). Each one needs the previous result, and each failing step has its own error.
			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				// The color ID is only searched within the resolved layout, so a color ID that
				// exists under a different layout is still reported as not found.
				int wColorIndex = getIndex("COLOR", "ID", wLayoutIndex, colorId);

				if (wColorIndex != -1)
				{
					// Only the row without STATUS counts here; SELECT or HIGHLIGHT rows for the
					// same color are never returned by the two-argument overload.
					string wColorValue = getStandardValue("COLOR_Id", wColorIndex);

					if (wColorValue != null)
					{
						// The stored text is parsed by the WPF ColorConverter. "#f7a900" from the
						// test data becomes an opaque color. Text the converter cannot parse
						// raises the converter's own exception, not an FE_ErrorException.
						Color wColor = (Color)ColorConverter.ConvertFromString(wColorValue);
						return wColor;
					}
					// The nested throws are ordered from the innermost step outwards: missing
					// value, then missing color ID, then missing layout.
					throw new FE_ErrorException(new Error(_EC, 3, 2, new List<string> { layoutId, colorId }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 2, new List<string> { colorId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 2, new List<string> { layoutId }));
		}

		/// <summary>
		/// Ein GetColor um eine Farbe zu bekommen. Hierbei kann zusätzlich noch der Status angegeben werden.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="colorId">Eintrag welche Farbe wird gesucht</param>
		/// <param name="status">Eintrag für welchen Status wird die Farbe gesucht</param>
		/// <returns>die angeforderte Farbe</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn die Farbe nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public Color GetColor(string layoutId, string colorId, string status)
		{
			// Same chain as the two-argument GetColor, but status must also be non-empty, and the
			// final step uses getValue instead of the standard value.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 3));
			}

			if (colorId == null || colorId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 3));
			}

			if (status == null || status == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 6, 3));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				int wColorIndex = getIndex("COLOR", "ID", wLayoutIndex, colorId);

				if (wColorIndex != -1)
				{
					// With the test data, status "SELECT" gives "#f7a900" and "HIGHLIGHT" gives
					// "#f500ff". A status that no row has, such as "wrongStatus", returns null and
					// leads to the throw below.
					string wColorValue = getValue("COLOR_Id", wColorIndex, status);

					if (wColorValue != null)
					{
						Color wColor = (Color)ColorConverter.ConvertFromString(wColorValue);
						return wColor;
					}
					// Unlike the two-argument overload, the status is added to the message
					// arguments.
					throw new FE_ErrorException(new Error(_EC, 3, 3, new List<string> { layoutId, colorId, status }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 3, new List<string> { colorId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 3, new List<string> { layoutId }));
		}

		/// <summary>
		/// Ein Norm-GetRatio um ein Verhältnis zu bekommen.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="ratioId">Eintrag welches Verhältnis wird gesucht</param>
		/// <returns>das angeforderte Verhältnis</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn das Verhältnis nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public double GetRatio(string layoutId, string ratioId)
		{
			// Follows the same chain as GetColor, but against the DOUBLE table and its DOUBLE_Id
			// key, and uses its own message numbers.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 4));
			}

			if (ratioId == null || ratioId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 4));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				int wRatioIndex = getIndex("DOUBLE", "ID", wLayoutIndex, ratioId);

				if (wRatioIndex != -1)
				{
					string wRatioValue = getStandardValue("DOUBLE_Id", wRatioIndex);

					if (wRatioValue != null)
					{
						// The text goes through Tools.StringToDoubleCultureIndependent. The test
						// data stores "0,25" with a comma, and Test_BaseLayout_GetRatio expects
						// 0.25 from it.
						double wRatio = Tools.StringToDoubleCultureIndependent(wRatioValue);
						return wRatio;
					}
					throw new FE_ErrorException(new Error(_EC, 3, 4, new List<string> { layoutId, ratioId }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 4, new List<string> { ratioId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 4, new List<string> { layoutId }));
		}

		/// <summary>
		/// Ein GetRatio um ein Verhältnis zu bekommen. Zusätzlich wird noch angegeben für welchen Status das Verhältnis gesucht wird.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="ratioId">Eintrag welches Verhältnis wird gesucht</param>
		/// <param name="status">Eintrag für welchen Status wird das Verhältnis gesucht</param>
		/// <returns>das angeforderte Verhältnis</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn das Verhältnis nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public double GetRatio(string layoutId, string ratioId, string status)
		{
			// The status overload of GetRatio. Like the color version, it requires all three
			// arguments to be non-empty before it searches.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 5));
			}

			if (ratioId == null || ratioId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 5));
			}

			if (status == null || status == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 6, 5));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				int wRatioIndex = getIndex("DOUBLE", "ID", wLayoutIndex, ratioId);

				if (wRatioIndex != -1)
				{
					// Test data trace: DOUBLE_Id 0 with "SELECT" finds VALUE row 4, "0,50"; with
					// "HIGHLIGHT" it finds row 5, "0,10".
					string wRatioValue = getValue("DOUBLE_Id", wRatioIndex, status);

					if (wRatioValue != null)
					{
						double wRatio = Tools.StringToDoubleCultureIndependent(wRatioValue);
						return wRatio;
					}
					throw new FE_ErrorException(new Error(_EC, 3, 5, new List<string> { layoutId, ratioId, status }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 5, new List<string> { ratioId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 5, new List<string> { layoutId }));
		}

		/// <summary>
		/// Ein Norm-GetStyle um einen Style zu bekommen.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="styleId">Eintrag welcher Style wird gesucht</param>
		/// <returns>der angeforderte Style</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn der Style nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public string GetStyle(string layoutId, string styleId)
		{
			// Same chain against the STYLE table, with STYLE_Id as the link to VALUE.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 6));
			}

			if (styleId == null || styleId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 6));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				int wStyleIndex = getIndex("STYLE", "ID", wLayoutIndex, styleId);

				if (wStyleIndex != -1)
				{
					string wStyleValue = getStandardValue("STYLE_Id", wStyleIndex);

					if (wStyleValue != null)
					{
						// Styles are returned as raw text ("Normal", "Bold" or "Italic" in the
						// test data). Interpreting the text is left to the caller.
						return wStyleValue;
					}
					throw new FE_ErrorException(new Error(_EC, 3, 6, new List<string> { layoutId, styleId }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 6, new List<string> { styleId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 6, new List<string> { layoutId }));
		}

		/// <summary>
		/// Ein GetStyle um einen Style zu bekommen. Zusätzlich wird noch angegeben für welchen Status der Style gesucht wird.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="styleId">Eintrag welcher Style wird gesucht</param>
		/// <param name="status">Eintrag für welchen Status wird der Style gesucht</param>
		/// <returns>der angeforderte Style</returns>
		/// <exception cref="FE_ErrorException">Wird geworfen wenn der Style nicht gefunden werden konnte oder wenn einer der Eingangsparameter null-pointer oder empty-String ist</exception>
		public string GetStyle(string layoutId, string styleId, string status)
		{

			// The status overload of GetStyle, requiring layout, style and status to be non-empty.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 4, 7));
			}

			if (styleId == null || styleId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 5, 7));
			}

			if (status == null || status == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 6, 7));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				int wStyleIndex = getIndex("STYLE", "ID", wLayoutIndex, styleId);

				if (wStyleIndex != -1)
				{
					// Status matching is case-insensitive, as in getValue. With the test data,
					// "SELECT" yields "Bold" and "HIGHLIGHT" yields "Italic".
					string wStyleValue = getValue("STYLE_Id", wStyleIndex, status);

					if (wStyleValue != null)
					{
						return wStyleValue;
					}
					// This message gets only the layout and style IDs; the status is not passed
					// along.
					throw new FE_ErrorException(new Error(_EC, 3, 7, new List<string> { layoutId, styleId }));
				}
				throw new FE_ErrorException(new Error(_EC, 2, 7, new List<string> { styleId }));
			}
			throw new FE_ErrorException(new Error(_EC, 1, 7, new List<string> { layoutId }));
		}

		/// <summary>
		/// Mit GetImage kann ein Bild aus den Layout-Daten heraus gesucht und angefordert werden.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="imageId">Eintrag für welches Bild wird gesucht</param>
		/// <returns>das angeforderte Bild</returns>
		public iBaseImage GetImage(string layoutId, string imageId)
		{
			// In this method the argument errors use the first two numbers, and the layout and
			// image errors come after them, so its numbering is not the same as in the color,
			// ratio and style getters.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 1, 8));
			}

			if (imageId == null || imageId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 2, 8));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				// IMAGE rows are scanned directly instead of through getIndex. A row matches on
				// the integer LAYOUT_Id and the exact (ordinal) image ID, and the first match is
				// returned.
				foreach (DataRow wRow in _pDataSet.Tables["IMAGE"].Rows)
				{
					if ((int)wRow["LAYOUT_Id"] == wLayoutIndex && (string)wRow["ID"] == imageId)
					{
						// The image object gets this layout, its own row and the file container. A
						// new BaseImage is built on every call; nothing is cached.
						BaseImage wImage = new BaseImage(this, wRow, _pFileContainer);
						return wImage;
					}
				}
				throw new FE_ErrorException(new Error(_EC, 4, 8, new List<string> { imageId }));
			}
			throw new FE_ErrorException(new Error(_EC, 3, 8, new List<string> { layoutId }));
		}

		/// <summary>
		/// Mit GetGridSize kann ein GridSize-Element aus den Layout-Daten heraus gesucht und angefordert werden.
		/// </summary>
		/// <param name="layoutId">Eintrag für welches Layout wird gesucht</param>
		/// <param name="gridSizeId">Eintrag für welches Element wird gesucht</param>
		/// <returns>das angeforderte Element</returns>
		public GridSize GetGridSize(string layoutId, string gridSizeId)
		{
			// Mirrors GetImage, with its own message numbers, for the GRIDSIZE table.
			if (layoutId == null || layoutId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 1, 9));
			}

			if (gridSizeId == null || gridSizeId == string.Empty)
			{
				throw new FE_ErrorException(new Error(_EC, 2, 9));
			}

			int wLayoutIndex = getLayoutIndex(layoutId);

			if (wLayoutIndex != -1)
			{
				// Reads GRIDSIZE without checking that it exists; the constructor allows the table
				// to be absent, so this method needs layouts that include it.
				foreach (DataRow wRow in _pDataSet.Tables["GRIDSIZE"].Rows)
				{
					if ((int)wRow["LAYOUT_Id"] == wLayoutIndex && (string)wRow["ID"] == gridSizeId)
					{
						// int.Parse follows the same integer rules as the constructor's TryParse,
						// so any row that passed construction parses here. Rows added or changed
						// afterwards are not rechecked.
						int wHeight = int.Parse((string)wRow["HEIGHT"]);
						int wWidth = int.Parse((string)wRow["WIDTH"]);

						// The constructor takes width first and height second, the reverse of the
						// order in which they are read.
						GridSize wGridSize = new GridSize(wWidth, wHeight);

						return wGridSize;
					}
				}
				throw new FE_ErrorException(new Error(_EC, 4, 9, new List<string> { gridSizeId }));
			}
			throw new FE_ErrorException(new Error(_EC, 3, 9, new List<string> { layoutId }));
		}

		#endregion
		
		#region Test

		/// <summary>
		/// Set of Nunit-Tests for &lt;BaseLayout&gt;
		/// </summary>
		[TestFixture]
		private class BaseLayoutTest
		{
			#region testsetup

			/// <summary>
			/// The file names tie the stub's items together: DataFiles.xml lists
			/// FakeBaseObjectFile.xml, and the IMAGE row's SRC names testImage.png. The IDs below
			/// must match the rows generateTestDataSet writes, and layoutId has to satisfy the
			/// constructor's ID pattern.
			/// </summary>
			private const string fileNameOfFakeBaseObject = "FakeBaseObjectFile.xml";
			private const string fileNameOfDataFilesXml = "DataFiles.xml";
			private const string fileNameOfFakeImage = "testImage.png";
			private const string layoutId = "Cyvofen_Id_Layout_Text_Standard";
			private const string colorId = "TextColor";
			private const string ratioId = "TextRatio";
			private const string styleId = "TextStyle";
			private const string imageId = "PortImage";
			private const string gridSizeId = "GridSize_ActiveConnectorPin";

			/// <summary>
			/// Original rebuilds both DataSets from scratch. Changed re-serializes the sets the
			/// test has just edited through the TestDataSet property.
			/// </summary>
			public enum eTestDataSet
			{
				#region Beschreibung
				Original,
				Changed,
				#endregion
			}

			/// <summary>
			/// Eine Test-Klasse die von FileContainerStubTemplateAdvanced erbt um damit
			/// die BaseLayout-Klasse abzutesten.
			/// </summary>
			private class FileContainerStub : FileContainerStubTemplateAdvanced
			{
				/// <summary>
				/// The stub keeps the DataSets it generated, so tests can edit them and then call
				/// GenerateFileContainerItems(Changed) to write the edits into the container items.
				/// </summary>
				private DataSet _DataFilesXMLDataSet;
				private DataSet _TestDataSet;

				/// <summary>
				/// A new stub always starts from freshly generated data. Tests create one per case
				/// because edits persist in the kept DataSets.
				/// </summary>
				public FileContainerStub()
				{
					GenerateFileContainerItems(eTestDataSet.Original);
				}

				/// <summary>
				/// Turns the two DataSets and a generated PNG into three in-memory items and
				/// replaces the container's contents with them.
				/// </summary>
				public void GenerateFileContainerItems(eTestDataSet kindOfTestDataSet)
				{
					DataSet wDataFilesXmlDataSet = null;
					DataSet wTestDataSet = null;

					// Only Original calls the generators; they also store the new sets in the
					// fields, so a later Changed call finds them.
					if (kindOfTestDataSet == eTestDataSet.Original)
					{
						wDataFilesXmlDataSet = generateDataFilesXmlDataSet();
						wTestDataSet = generateTestDataSet();
					}
					else
					{
						// Changed reuses the kept sets, edits included. Calling it before any
						// Original run would find the fields null, but the constructor always runs
						// Original first.
						wDataFilesXmlDataSet = _DataFilesXMLDataSet;
						wTestDataSet = _TestDataSet;
					}

					#region create a DataFiles-Table and make a item for the FileContainer 

					Stream wStream = new MemoryStream();
					wDataFilesXmlDataSet.WriteXml(wStream);
					// Rewinding lets whatever reads the item start at the first byte instead of at
					// the end the write left behind.
					wStream.Position = 0;

					IFileContainerItem wItem0 = new FileContainerItemStubTemplateAdvanced(wStream);
					wItem0.Name = fileNameOfDataFilesXml;

					#endregion

					#region create a testset and make a item for the FileContainer
					wStream = new MemoryStream();
					
					// Write XMLWithSchema to user a stream
					wTestDataSet.WriteXml(wStream, XmlWriteMode.WriteSchema);
					// WriteSchema embeds the XSD, so the typed columns such as the Int32 keys keep
					// their types when the stream is read back as a DataSet. The lookups unbox
					// those keys as Int32.
					wStream.Position = 0;

					IFileContainerItem wItem1 = new FileContainerItemStubTemplateAdvanced(wStream);
					wItem1.Name = fileNameOfFakeBaseObject;
					#endregion

					#region create a PNG-Image and write it to Stream
					wStream = new MemoryStream();
					// The PNG is encoded straight into this stream and then rewound, like the XML
					// items.
					generatePng((MemoryStream)wStream);
					wStream.Position = 0;

					IFileContainerItem wItem2 = new FileContainerItemStubTemplateAdvanced(wStream);
					wItem2.Name = fileNameOfFakeImage;
					#endregion

					// Clearing first makes a Changed run replace the items instead of appending
					// duplicates. The add order fixes the indexes the tests rely on: Items[2] is
					// the PNG that Test_BaseLayout_GetImage reads directly.
					Items.Clear();
					Add(wItem0);
					Add(wItem1);
					Add(wItem2);

				}

				public DataSet DataFilesXMLDataSet
				{
					get
					{
						return _DataFilesXMLDataSet;
					}
					set
					{
						_DataFilesXMLDataSet = value;
					}
				}

				/// <summary>
				/// Builds the file list: a FILE_LOAD table whose SRC rows name the container items
				/// to load. Here it has one row, which points at the test DataSet item.
				/// </summary>
				private DataSet generateDataFilesXmlDataSet()
				{
					_DataFilesXMLDataSet = new DataSet();

					#region create a table "FILE_LOAD" that contains source ("SRC") to all used FileContainerItems
					DataTable wTable_FILE_LOAD = new DataTable("FILE_LOAD");
					wTable_FILE_LOAD.Columns.Add("SRC", typeof(string));
					wTable_FILE_LOAD.Rows.Add(new object[] { fileNameOfFakeBaseObject });
					_DataFilesXMLDataSet.Tables.Add(wTable_FILE_LOAD);

					#endregion

					return _DataFilesXMLDataSet;
				}

				public DataSet TestDataSet
				{
					get
					{
						return _TestDataSet;
					}
					set
					{
						_TestDataSet = value;
					}
				}

				/// <summary>
				/// Builds one consistent layout in which every table refers to LAYOUT_Id 0 and each
				/// item ID has one standard value plus SELECT and HIGHLIGHT values. This is the
				/// smallest set that passes all constructor checks.
				/// </summary>
				private DataSet generateTestDataSet()
				{
					_TestDataSet = new DataSet();

					#region create the table for OBJECT

					// The OBJECT table is part of the sample data, but the BaseLayout constructor
					// never checks it.
					DataTable wTable_OBJECT = new DataTable("OBJECT");

					wTable_OBJECT.Columns.Add("TYP", typeof(string));
					wTable_OBJECT.Columns.Add("ID", typeof(string));
					wTable_OBJECT.Columns.Add("MULTIPLE", typeof(string));

					wTable_OBJECT.Rows.Add(new object[] { 
						"Layout", 
						"Cyvofen_Id_Layout_Test",
						"false"});

					_TestDataSet.Tables.Add(wTable_OBJECT);

					#endregion

					#region create the layout-table Layout_Text_Standard

					DataTable wTable_LAYOUT_Text_Standard = new DataTable("LAYOUT");

					wTable_LAYOUT_Text_Standard.Columns.Add("LAYOUT_Id", typeof(Int32));
					wTable_LAYOUT_Text_Standard.Columns.Add("ID", typeof(string));
					wTable_LAYOUT_Text_Standard.Columns.Add("OBJECT_Id", typeof(Int32));

					// The layout ID has to satisfy the constructor's "Cyvofen_Id_" pattern, and
					// its LAYOUT_Id of 0 is the key every other table refers to.
					wTable_LAYOUT_Text_Standard.Rows.Add(new object[] { 
						0,
						layoutId,
						0 });
					_TestDataSet.Tables.Add(wTable_LAYOUT_Text_Standard);

					#endregion

					#region create the table for all standard-Colors

					// COLOR_Id 0 is the key that VALUE's COLOR_Id column refers to, and LAYOUT_Id
					// 0 ties the row to the single layout.
					DataTable wColorTable = new DataTable("COLOR");

					wColorTable.Columns.Add("COLOR_Id", typeof(Int32));
					wColorTable.Columns.Add("ID", typeof(string));
					wColorTable.Columns.Add("LAYOUT_Id", typeof(Int32));

					wColorTable.Rows.Add(new object[] { 
						0, 
						colorId,
						0 });
						
					_TestDataSet.Tables.Add(wColorTable);

					#endregion

					#region create the Ratio-Table

					// Same shape as COLOR; DOUBLE_Id 0 links the ratio "TextRatio" to its three
					// VALUE rows.
					DataTable wRatioTable = new DataTable("DOUBLE");

					wRatioTable.Columns.Add("DOUBLE_Id", typeof(int));
					wRatioTable.Columns.Add("ID", typeof(string));
					wRatioTable.Columns.Add("LAYOUT_Id", typeof(int));

					wRatioTable.Rows.Add(new object[]{
						0,
						ratioId,
						0});

					_TestDataSet.Tables.Add(wRatioTable);
					#endregion

					#region create the Style-Table

					// Same shape again for STYLE, with STYLE_Id 0 as the link.
					DataTable wStyleTable = new DataTable("STYLE");

					wStyleTable.Columns.Add("STYLE_Id", typeof(Int32));
					wStyleTable.Columns.Add("ID", typeof(string));
					wStyleTable.Columns.Add("LAYOUT_Id", typeof(Int32));

					wStyleTable.Rows.Add(new object[]{
						0,
						styleId,
						0});

					_TestDataSet.Tables.Add(wStyleTable);

					#endregion

					#region create the Color-, Ratio- and Style-Value-Table

					// Row order matters to the tests, which address rows by index. Rows 0 to 2 are
					// the color values (standard, SELECT, HIGHLIGHT), rows 3 to 5 the ratios and
					// rows 6 to 8 the styles. In each row, exactly one of the three key columns is
					// set and the other two are DBNull.
					DataTable wValueTable = new DataTable("VALUE");

					wValueTable.Columns.Add("VALUE_Text", typeof(string));
					wValueTable.Columns.Add("STATUS", typeof(string));
					wValueTable.Columns.Add("COLOR_Id", typeof(int));
					wValueTable.Columns.Add("DOUBLE_Id", typeof(int));
					wValueTable.Columns.Add("STYLE_Id", typeof(int));

					#region stright color-value (standard color)
					// A DBNull STATUS marks this as the standard color; the constructor's COLOR
					// check and the two-argument GetColor both select it by that.
					wValueTable.Rows.Add(new object[]{
						"#000001",
						DBNull.Value,
						0,
						DBNull.Value,
						DBNull.Value });
					#endregion

					#region color-value if the object is selected
					wValueTable.Rows.Add(new object[]{
						"#f7a900",
						"SELECT",
						0,
						DBNull.Value,
						DBNull.Value });
					#endregion

					#region color-value if object has to be highlighted
					wValueTable.Rows.Add(new object[]{
						"#f500ff",
						"HIGHLIGHT",
						0,
						DBNull.Value,
						DBNull.Value });
					#endregion

					#region stright Ration-value (Standard Ratio)
					// The ratio is stored with a decimal comma; Test_BaseLayout_GetRatio expects
					// it to come out as 0.25.
					wValueTable.Rows.Add(new object[]{
						"0,25",
						DBNull.Value,
						DBNull.Value,
						0,
						DBNull.Value });
					#endregion

					#region ratio-value if the object is selected
					wValueTable.Rows.Add(new object[]{
						"0,50",
						"SELECT",
						DBNull.Value,
						0,
						DBNull.Value });
					#endregion

					#region ratio-value if object has to be highlighted
					wValueTable.Rows.Add(new object[]{
						"0,10",
						"HIGHLIGHT",
						DBNull.Value,
						0,
						DBNull.Value});
					#endregion

					#region stright style-value (Standard Style)
					wValueTable.Rows.Add(new object[]{
						"Normal",
						DBNull.Value,
						DBNull.Value,
						DBNull.Value,
						0});
					#endregion

					#region style-value if the object is selected
					wValueTable.Rows.Add(new object[]{
						"Bold",
						"SELECT",
						DBNull.Value,
						DBNull.Value,
						0});
					#endregion

					#region style-value if object has to be highlighted
					wValueTable.Rows.Add(new object[]{
						"Italic",
						"HIGHLIGHT",
						DBNull.Value,
						DBNull.Value,
						0});
					#endregion

					_TestDataSet.Tables.Add(wValueTable);


					#endregion

					#region create the table for the pictures

					// The size columns are stored as text. The constructor does not check them;
					// they are only read through the BaseImage built in GetImage.
					DataTable wImageTable = new DataTable("IMAGE");

					wImageTable.Columns.Add("ID", typeof(string));
					wImageTable.Columns.Add("SRC", typeof(string));
					wImageTable.Columns.Add("HEIGHT", typeof(string));
					wImageTable.Columns.Add("WIDTH", typeof(string));
					wImageTable.Columns.Add("GRID_HEIGHT", typeof(string));
					wImageTable.Columns.Add("GRID_WIDTH", typeof(string));
					wImageTable.Columns.Add("LAYOUT_Id", typeof(int));

					wImageTable.Rows.Add(new object[]{
						imageId,
						fileNameOfFakeImage,
						"25",
						"10",
						"6",
						"5",
						0});

					_TestDataSet.Tables.Add(wImageTable);

					#endregion

					#region create the table for the GridSizes

					// "1" and "1" pass the constructor's TryParse checks, and
					// Test_BaseLayout_GetGridSize expects a 1 by 1 GridSize from them.
					DataTable wGridSizeTable = new DataTable("GRIDSIZE");

					wGridSizeTable.Columns.Add("GRIDSIZE_Id", typeof(int));
					wGridSizeTable.Columns.Add("ID", typeof(string));
					wGridSizeTable.Columns.Add("HEIGHT", typeof(string));
					wGridSizeTable.Columns.Add("WIDTH", typeof(string));
					wGridSizeTable.Columns.Add("LAYOUT_Id", typeof(int));

					wGridSizeTable.Rows.Add(new object[]{
						0,
						gridSizeId,
						"1",
						"1",
						0});

					_TestDataSet.Tables.Add(wGridSizeTable);

					#endregion

					return _TestDataSet;
				}

				/// <summary>
				/// code found on the web at http://stackoverflow.com/questions/5740114/how-to-test-bitmapless-bitmapsource
				/// </summary>
				/// <param name="ms"></param>
				private void generatePng(MemoryStream ms)
				{
					// Makes a small valid PNG in memory so the image test does not need a file on
					// disk.
					int width = 128;
					int height = 128;
					// With Indexed8, each pixel is one byte, so one row of pixels takes exactly
					// width bytes.
					int stride = width;
					// The array is left zeroed, so every pixel uses palette entry 0.
					byte[] pixels = new byte[height * stride];

					// Indexed8 needs a palette; Halftone256 is a ready-made one with 256 entries.
					BitmapPalette myPalette = BitmapPalettes.Halftone256;

					BitmapSource image = BitmapSource.Create(
						width, height, 96, 96, PixelFormats.Indexed8, myPalette, pixels, stride);

					// Create a PNG encoder object
					PngBitmapEncoder png = new PngBitmapEncoder();
					// Use the saveInterlaced property if you want to make
					// an interlaced .png file
					png.Interlace = PngInterlaceOption.On;
					// The encoder takes a BitmapFrame, so the source is wrapped before being added
					// as the only frame.
					png.Frames.Add(BitmapFrame.Create(image)); // Take the BitmapSource

					png.Save(ms);
				}
			}

			#endregion

			#region Ctors

			#region Test-Ctor

			/// <summary>
			/// Test des normalen BaseLayout-Konstruktors.
			/// Der Konstruktor überprüft die Parameter auf null.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region fileContainer == null
				try
				{
					// Constructing without a container must fail with FE_ErrorException
					// specifically; any other exception type fails the IsInstanceOf assertion in
					// the catch.
					new BaseLayout(null, wCountryCode);

					Assert.Fail("Exception: ungültige null-Übergabe");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
			}

			/// <summary>
			/// Der Konstruktor überprüft die Tabelle LAYOUT auf null und Spalte-ID
			/// auf null, auf empty und auf Vollständigkeit.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_LayoutTable()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region test on __Table LAYOUT__ == null > fails, if the layout-table is missing
				try
				{
					// The first case edits the stub created above; every later case creates a new
					// stub, because the edit stays in the stub's kept DataSet.
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables.Remove("LAYOUT");

					// Changed writes the edited DataSet into the container item, so the BaseLayout
					// built next loads the broken data.
					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-LAYOUT > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN ID__ in Table LAYOUT == null > fails, if the column ID missed
				#region test on Table LAYOUT (missing Column ID) > fails if the layout-table is missing an ID-column
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["LAYOUT"].Columns.Remove("ID");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-LAYOUT > Spalte-ID > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN ID__ in Table LAYOUT == empty > fails, if the ID-column is empty 
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// An empty layout ID trips the empty-string check before the pattern is tried.
					wDataSet.Tables["LAYOUT"].Rows[0]["ID"] = string.Empty;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-LAYOUT > Spalte-ID > darf nicht 'null' oder 'empty' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN ID__ in Table LAYOUT (wrong values) > fails if the there are wrong formated entries
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["LAYOUT"].Rows[0]["ID"] = "ungültigeId";

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-LAYOUT > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion
			}

			/// <summary>
			/// Der Konstruktor überprüft die Tabelle COLOR auf null, Spalte-LAYOUT_Id
			/// auf null und gefüllt, Spalte-ID auf null und Vorerst auf Abhängigkeiten
			/// mit der Tabelle VALUE.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_ColorTable()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region test on __Table COLOR__ == null > fails, if the color-table is missing
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables.Remove("COLOR");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-COLOR > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table COLOR == null > fails, if the column LAYOUT_Id missed
				#region test on Table COLOR (missing Column LAYOUT_Id) > fails if the color-table is missing a LAYOUT_Id-column
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["COLOR"].Columns.Remove("LAYOUT_Id");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-COLOR > Spalte-LAYOUT_Id > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table COLOR == null > fails, if the LAYOUT_Id-column is null
				wFileContainer = new FileContainerStub();
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// getStandartValue does not read LAYOUT_Id, so it still returns "#000001";
					// getLayoutId then returns null for the DBNull key, and the constructor throws
					// its layout error for COLOR.
					wDataSet.Tables["COLOR"].Rows[0]["LAYOUT_Id"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);
					Assert.Fail("Exception: Tabelle-COLOR > Spalte-LAYOUT_Id > darf nicht 'null' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#endregion

				#region test on __Table COLUMN ID__ in Table COLOR == null > fails, if the ID-Column is missing
				#region test on Table COLOR > fails because the color-table is missing a ID-column
				wFileContainer = new FileContainerStub();

				try
				{

					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["COLOR"].Columns.Remove("ID");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-COLOR > Spalte-ID > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on Table COLOR (wrong values) > fails because the ID-column is null
				wFileContainer = new FileContainerStub();


				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// A DBNull color ID is caught by the "is DBNull" test before the string cast.
					wDataSet.Tables["COLOR"].Rows[0]["ID"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-COLOR > Spalte-ID > darf nicht 'null' oder 'empty' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion
			}

			/// <summary>
			/// Der Konstruktor überprüft die Tabelle RATIO auf null, Spalte-LAYOUT_Id auf
			/// null und gefüllt, Spalte-ID auf null und Vorerst auf Abhängigkeiten mit der
			/// Tabelle VALUE.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_RatioTable()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region test on __Table RATIO__ == null > fails, if the ratio-table is missing
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables.Remove("DOUBLE");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-RATIO > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table RATIO == null > fails, if the LAYOUT_Id-column is missing
				wFileContainer = new FileContainerStub();
				#region test on Table RATIO (missing Column LAYOUT_Id) > fails because the ratio-table is missing a LAYOUT_Id-column
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["DOUBLE"].Columns.Remove("LAYOUT_Id");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-RATIO > Spalte-LAYOUT_Id > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table RATIO == null > fails, if the LAYOUT_Id-column is null
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// The ratio table is named DOUBLE in the data, although the messages call it
					// RATIO. A DBNull LAYOUT_Id here ends in the same getLayoutId null path as for
					// COLOR.
					wDataSet.Tables["DOUBLE"].Rows[0]["LAYOUT_Id"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-RATIO > Spalte-LAYOUT_Id > darf nicht 'null' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#endregion

				#region test on __Table COLUMN ID__ in Table RATIO == null > fails, if the ID-column is missing
				#region test on Table RATIO > fails because the ratio-table is missing a ID-column
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["DOUBLE"].Columns.Remove("ID");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-RATIO > Spalte-ID > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on Table RATIO (wrong values) > fails because the ID-column is null
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["DOUBLE"].Rows[0]["ID"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-RATIO > Spalte-ID > darf nicht 'null' oder 'empty' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion
			}

			/// <summary>
			/// Der Konstruktor überprüft die Tabelle STYLE auf null, Spalte-LAYOUT_Id auf
			/// null und gefüllt, Spalte-ID auf null und Vorerst auf Abhängigkeiten mit der
			/// Tabelle VALUE.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_StyleTable()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region test on __Table STYLE__ == null > fails, if the style-table is missing
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables.Remove("STYLE");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-STYLE > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table STYLE == null > fails, if the LAYOUT_Id-column is missing
				wFileContainer = new FileContainerStub();
				#region test on Table STYLE (missing Column LAYOUT_Id) > fails because the style-table is missing a LAYOUT_Id-column
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["STYLE"].Columns.Remove("LAYOUT_Id");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-STYLE > Spalte-LAYOUT_Id > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN LAYOUT_Id__ in Table STYLE == null > fails, if the LAYOUT_Id-column is null
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// In the STYLE check the layout is resolved first, so this case fails before
					// VALUE is searched.
					wDataSet.Tables["STYLE"].Rows[0]["LAYOUT_Id"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-STYLE > Spalte-LAYOUT_Id > darf nicht 'null' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#endregion

				#region test on __Table COLUMN ID__ in Table STYLE == null > fails, if the ID-column is missing
				wFileContainer = new FileContainerStub();
				#region test on Table STYLE > fails because the style-table is missing a ID-column
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["STYLE"].Columns.Remove("ID");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-STYLE > Spalte-ID > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on Table STYLE (wrong values) > fails because the ID-column is null
				wFileContainer = new FileContainerStub();

				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["STYLE"].Rows[0]["ID"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-STYLE > Spalte-ID > darf nicht 'null' oder 'empty' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion
			}

			/// <summary>
			/// The constructor checks the table "GRIDSIZE" for the columns LAYOUT_Id, ID,
			/// HEIGHT and WIDTH
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_GridSizeTable()
			{
				string wCountryCode = "en";

				// Checks if the constructor raises an Exception if no Table 
				// "GRIDSIZE" is contained in the DataSet. 
				// The excpected result is: No Exception
				{
					FileContainerStub wFileContainer = new FileContainerStub();

					try
					{
						DataSet wDataSet = wFileContainer.TestDataSet;
						// The only case in this fixture that expects success: without GRIDSIZE,
						// construction has to complete, and any exception fails the test.
						wDataSet.Tables.Remove("GRIDSIZE");

						wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

						new BaseLayout(wFileContainer, wCountryCode);
					}
					catch (Exception)
					{
						Assert.Fail("Tabelle-GRIDSIZE optional");
					}
				}
				
				// Checks the column "LAYOUT_Id"
				{
					// Checks if the contructor raises an Exception if the column 
					// "LAYOUT_Id" is missing 
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Columns.Remove("LAYOUT_Id");

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-LAYOUT_Id > nicht vorhanden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks the column "LAYOUT_Id" for DbNull value 
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();
						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// A DBNull cell reports type DBNull, so the exact Int32 type test
							// rejects it.
							wDataSet.Tables["GRIDSIZE"].Rows[0]["LAYOUT_Id"] = DBNull.Value;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-LAYOUT_Id > darf nicht DBNull liefern");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}

				// Checks the column "ID"
				{
					// Checks if the contructor raises an Exception if the column 
					// "ID" is missing 
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Columns.Remove("ID");

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-ID > nicht vorhanden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks the columns "ID" for DbNull value 
					// The excpected result is: FE_ErrorException
					{

						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// DBNull fails the string-type test; the next case feeds an empty
							// string, which passes the type test and fails the emptiness test
							// instead.
							wDataSet.Tables["GRIDSIZE"].Rows[0]["ID"] = DBNull.Value;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-ID > darf nicht DBNull liefern");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks the column "ID" for empty value 
					// The excpected result is: FE_ErrorException
					{

						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Rows[0]["ID"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-ID > darf nicht string.empty liefern");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}

				// Checks the column "HEIGHT"
				{
					// Checks if the contructor raises an Exception if the column 
					// "HEIGHT" is missing 
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Columns.Remove("HEIGHT");

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-HEIGHT > nicht vorhanden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks the columns "HEIGHT" for DbNull value 
					// The excpected result is: FE_ErrorException
					{

						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Rows[0]["HEIGHT"] = DBNull.Value;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-HEIGHT > darf nicht DBNull liefern");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks if the column "HEIGHT" can be parsed to an int value
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// An empty string passes the string-type test but fails
							// Int32.TryParse, so this case reaches the parse error rather than the
							// type error.
							wDataSet.Tables["GRIDSIZE"].Rows[0]["HEIGHT"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-HEIGHT > nicht konvertierbar in Typ-int");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}

				// Checks the column "WIDTH"
				{
					// Checks if the contructor raises an Exception if the column 
					// "WIDTH" is missing 
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Columns.Remove("WIDTH");

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-WIDTH > nicht vorhanden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks the columns "WIDTH" for DbNull value 
					// The excpected result is: FE_ErrorException
					{

						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Rows[0]["WIDTH"] = DBNull.Value;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-WIDTH > darf nicht DBNull liefern");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks if the column "WIDTH" can be parsed to an int value
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["GRIDSIZE"].Rows[0]["WIDTH"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Tabelle-GRIDSIZE > Spalte-WIDTH > nicht konvertierbar in Typ-int");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}
			}

			/// <summary>
			/// Test des normalen BaseLayout-(nicht Test-)Konstruktors.
			/// Der Konstruktor überprüft die Tabelle VALUE auf Vorhandensein und
			/// die Spalte VALUE_Text auf Vorhandensein und null.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_ValueTable()
			{
				string wCountryCode = "en";
				FileContainerStub wFileContainer = new FileContainerStub();

				#region test on __Table VALUE__ == null > fails, if the value-table is missing 
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables.Remove("VALUE");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-VALUE > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region test on __Table COLUMN VALUE_Text__ in Table VALUE == null > fails, if the VALUE_Text-column is missing 
				wFileContainer = new FileContainerStub();

				// test on Table VALUE (missing Column VALUE_Text) > fails because the 
				// value-table is missing a VALUE_Text-column
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					wDataSet.Tables["VALUE"].Columns.Remove("VALUE_Text");

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-VALUE > Spalte-VALUE_Text > nicht vorhanden");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				
				#region test on __Table COLUMN VALUE_Text__ in Table VALUE == null > fails, if the VALUE_Text-column is null
				wFileContainer = new FileContainerStub();
				// test on Table VALUE > fails because the VALUE_Text-column is null
				try
				{
					DataSet wDataSet = wFileContainer.TestDataSet;
					// VALUE row 0 is the standard color. Its DBNull text fails the VALUE_Text type
					// check, which runs before the COLOR checks.
					wDataSet.Tables["VALUE"].Rows[0]["VALUE_Text"] = DBNull.Value;

					wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

					new BaseLayout(wFileContainer, wCountryCode);

					Assert.Fail("Exception: Tabelle-VALUE > Spalte-VALUE_Text > darf nicht 'null' liefern");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// The constructor checks the table "IMAGE" for existence.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_ImageTable()
			{
				string wCountryCode = "en";

				// Checks if the contructor raises an Exception if the table 
				// "IMAGE" is missing 
				// The excpected result is: FE_ErrorException
				{
					FileContainerStub wFileContainer = new FileContainerStub();

					try
					{
						DataSet wDataSet = wFileContainer.TestDataSet;
						wDataSet.Tables.Remove("IMAGE");

						wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);

						new BaseLayout(wFileContainer, wCountryCode);

						Assert.Fail("Exception erwartet: Tabelle-IMAGE > nicht vorhanden");
					}
					catch (Exception exception)
					{
						Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
					}
				}
			}

			/// <summary>
			/// Der Konstruktor überprüft die Abhängigkeiten mit der Tabelle VALUE. 
			/// Nämlich auf das vorhandensein eines COLOR-Standard-Wertes auf
			/// ein Ratio-Standard-Wert auf einem Styl-Standard-Wert.
			/// </summary>
			[Test]
			public void Test_BaseLayout_Constructor_DependencesBetweenTables()
			{
				string wCountryCode = "en";

				#region PreSets to run this test
				/**
				 * all ids are setted within the Testbench
				 **/
				#endregion

				// Testest the existence of a standard-color in a color-table able
				// to take many different colors
				{
					// Checks if the constructor raises an Exception because the a specified
					// color in the color-table can't be found
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// An empty string passes the VALUE check, but when the COLOR row looks
							// up its standard value it gets "", and the constructor raises the
							// empty-value error.
							wDataSet.Tables["VALUE"].Rows[0]["VALUE_Text"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet: COLOR-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks if the constructor raises an Exception because the a specified
					// color in the color-table can't be found
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// Without row 0, only the SELECT and HIGHLIGHT color rows remain, so
							// getStandartValue finds no row with a DBNull STATUS and returns null.
							wDataSet.Tables["VALUE"].Rows.Remove(wDataSet.Tables["VALUE"].Rows[0]);

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet: COLOR-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}

				// Testest the existence of a standard-ratio in a ratio-table able
				// to take many different ratios
				{
					// Checks if the constructor raises an Exception because the a specified
					// ratio in the ratio-table can't be found
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// Row 3 is the standard ratio, so this hits the DOUBLE empty-value
							// error, in the same way row 0 did for COLOR.
							wDataSet.Tables["VALUE"].Rows[3]["VALUE_Text"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet: RATIO-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks if the constructor raises an Exception because the a specified
					// ratio in the ratio-table can't be found
					// The excpected result is: FE_ErrorException
					{
						FileContainerStub wFileContainer = new FileContainerStub();

						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							// Removing the standard ratio leaves only status rows for DOUBLE_Id 0,
							// so no standard value is found.
							wDataSet.Tables["VALUE"].Rows.Remove(wDataSet.Tables["VALUE"].Rows[3]);

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet: RATIO-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}

				// Testest the existence of a standard-style in a style-table able
				// to take many different styles
				{
					// Both style cases share this stub. Row 6 is emptied first and then removed;
					// because the removal drops the emptied row, the second case still fails only
					// because the standard style is missing.
					FileContainerStub wFileContainer = new FileContainerStub();

					// Checks if the constructor raises an Exception because the a specified
					// style in the style-table can't be found
					// The excpected result is: FE_ErrorException
					{
						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["VALUE"].Rows[6]["VALUE_Text"] = string.Empty;

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet: STYLE-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}

					// Checks if the constructor raises an Exception because the a specified
					// style in the style-table can't be found (same file container as above)
					// The excpected result is: FE_ErrorException
					{
						try
						{
							DataSet wDataSet = wFileContainer.TestDataSet;
							wDataSet.Tables["VALUE"].Rows.Remove(wDataSet.Tables["VALUE"].Rows[6]);

							wFileContainer.GenerateFileContainerItems(eTestDataSet.Changed);
							new BaseLayout(wFileContainer, wCountryCode);

							Assert.Fail("Exception erwartet : STYLE-Standard-Wert konnte nicht gefunden werden");
						}
						catch (Exception exception)
						{
							Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
						}
					}
				}
			}

			#endregion

			#endregion

			#region GetColor
			[Test]
			/// <summary>
			/// Test der GetColor-Methode bei ungueltigem Eintrag.
			/// </summary>
			public void Test_BaseLayout_GetColor_WithTwoInvalidParameters()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);
				#region Parameter-1 FileSource = null
				try
				{
					wReader.GetColor(null, colorId);

					Assert.Fail("Abfrage einer COLOR mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 FileSource = String.Empty
				try
				{
					wReader.GetColor(string.Empty, colorId);

					Assert.Fail("Abfrage einer COLOR mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = null
				try
				{
					wReader.GetColor(layoutId, null);

					Assert.Fail("Abfrage einer COLOR mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = String.Empty
				try
				{
					wReader.GetColor(layoutId, string.Empty);

					Assert.Fail("Abfrage einer COLOR mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetColor("wrongLayoutId", colorId);

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandener Layout-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong colorId
				try
				{
					wReader.GetColor(layoutId, "wrongColorId");

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandener COLOR-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetColor-Methode bei ungueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetColor_WithThreeInvalidParameters()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				#region Parameter-1 FileSource = null
				try
				{
					wReader.GetColor(null, colorId, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 FileSource = String.Empty
				try
				{
					wReader.GetColor(string.Empty, colorId, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = null
				try
				{
					wReader.GetColor(layoutId, null, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = String.Empty
				try
				{
					wReader.GetColor(layoutId, string.Empty, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-3 Status = null
				try
				{
					wReader.GetColor(layoutId, colorId, null);

					Assert.Fail("Abfrage einer COLOR mit null-Pointer auf Übergabe-Parameter-3 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-3 Status = String.Empty
				try
				{
					wReader.GetColor(layoutId, colorId, string.Empty);

					Assert.Fail("Abfrage einer COLOR mit empty-String auf Übergabe-Parameter-3 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetColor("wrongLayoutId", colorId, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandener Layout-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong colorId
				try
				{
					wReader.GetColor(layoutId, "wrongColorId", "SELECT");

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandener COLOR-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong Stauts
				try
				{
					wReader.GetColor(layoutId, colorId, "wrongStatus");

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandenem STATUS-Eintrag > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetColor-Methode bei gueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetColor()
			{
				string wCountryCode = "en";

				#region wrong COLOR in STANDARD-STATUS

				#region Norm Call with empty VALUE_Text in STANDARD-STATUS
				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				try
				{
					// The edit goes directly into the constructed layout's DataSet, bypassing the
					// constructor's checks. getStandardValue then skips row 0 for its DBNull text,
					// finds no other standard color, and GetColor throws.
					wReader._pDataSet.Tables["VALUE"].Rows[0]["VALUE_Text"] = DBNull.Value;
					wReader.GetColor(layoutId, colorId);

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandenem COLOR-Value > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region COLOR status-Call with empty VALUE_Text in STANDARD-STATUS
				try
				{
					// Row 1 is the SELECT color. getValue needs non-null text, so the status
					// lookup finds nothing.
					wReader._pDataSet.Tables["VALUE"].Rows[1]["VALUE_Text"] = DBNull.Value;
					wReader.GetColor(layoutId, colorId, "SELECT");

					Assert.Fail("Abfrage einer COLOR mit nicht vorhandenem COLOR-Value > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion

				#region reset wrong tested data

				// A fresh stub and layout undo the direct edits above before the values are
				// compared.
				wFileContainer = new FileContainerStub();
				wReader = new BaseLayout(wFileContainer, wCountryCode);

				#endregion

				#region correct data test
				#region COLOR Norm-Call
				// The expected color is parsed with the same ColorConverter the getter uses, so
				// the comparison checks the lookup rather than the parsing.
				Color wColor_Standard = (Color)ColorConverter.ConvertFromString("#000001");
				Color wColor_standard = wReader.GetColor(layoutId, colorId);
				Assert.AreEqual(wColor_Standard, wColor_standard, "GetColor liefert den falschen Farben-Wert");
				#endregion

				#region COLOR status-Call (5th call)
				Color wColor_Select = (Color)ColorConverter.ConvertFromString("#f7a900");
				// The status is matched without regard to case; this call uses the exact "SELECT"
				// spelling from the test data.
				Color wColor_select = wReader.GetColor(layoutId, colorId, "SELECT");
				Assert.AreEqual(wColor_Select, wColor_select, "GetColor liefert den falschen Farben-Wert");
				#endregion

				#region COLOR status-Call
				Color wColor_Highlight = (Color)ColorConverter.ConvertFromString("#f500ff");
				Color wColor_highlight = wReader.GetColor(layoutId, colorId, "HIGHLIGHT");
				Assert.AreEqual(wColor_Highlight, wColor_highlight, "GetColor liefert den falschen Farben-Wert");
				#endregion
				#endregion
			}

			#endregion

			#region GetRatio

			[Test]
			/// <summary>
			/// Test der GetRatio-Methode bei ungueltigem Eintrag.
			/// </summary>
			public void Test_BaseLayout_GetRatio_WithTwoInvalidParameters()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);
				#region Parameter-1 FileSource = null
				try
				{
					wReader.GetRatio(null, ratioId);

					Assert.Fail("Abfrage einer RATIO mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 FileSource = String.Empty
				try
				{
					wReader.GetRatio(string.Empty, ratioId);

					Assert.Fail("Abfrage einer RATIO mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = null
				try
				{
					wReader.GetRatio(layoutId, null);

					Assert.Fail("Abfrage einer RATIO mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = String.Empty
				try
				{
					wReader.GetRatio(layoutId, string.Empty);

					Assert.Fail("Abfrage einer RATIO mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetRatio("wrongLayoutId", ratioId);

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener Layout-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong RatioId
				try
				{
					wReader.GetRatio(layoutId, "wrongRatioId");

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener RATIO-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetRatio-Methode bei ungueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetRatio_WithThreeInvalidParameters()
			{

				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				#region Parameter-1 FileSource = null
				try
				{
					wReader.GetRatio(null, ratioId, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 FileSource = String.Empty
				try
				{
					wReader.GetRatio(string.Empty, ratioId, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = null
				try
				{
					wReader.GetRatio(layoutId, null, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = String.Empty
				try
				{
					wReader.GetRatio(layoutId, string.Empty, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-3 Status = null
				try
				{
					wReader.GetRatio(layoutId, ratioId, null);

					Assert.Fail("Abfrage einer RATIO mit null-Pointer auf Übergabe-Parameter-3 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-3 Status = String.Empty
				try
				{
					wReader.GetRatio(layoutId, ratioId, string.Empty);

					Assert.Fail("Abfrage einer RATIO mit empty-String auf Übergabe-Parameter-3 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetRatio("wrongLayoutId", ratioId, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener Layout-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong RatioId
				try
				{
					wReader.GetRatio(layoutId, "wrongRatioId", "SELECT");

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener RATIO-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong Stauts
				try
				{
					wReader.GetRatio(layoutId, ratioId, "wrongStatus");

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandenem STATUS-Eintrag > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetRatio-Methode bei gueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetRatio()
			{
				string wCountryCode = "en";

				#region wrong RATIO in STANDARD-STATUS

				#region Norm Call with empty VALUE_Text in STANDARD-STATUS
				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				try
				{
					// Row 3 is the standard ratio; with DBNull text, getStandardValue skips it and
					// GetRatio throws.
					wReader._pDataSet.Tables["VALUE"].Rows[3]["VALUE_Text"] = DBNull.Value;
					wReader.GetRatio(layoutId, ratioId);

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener RATIO-Value > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region RATIO status-Call with empty VALUE_Text in STANDARD-STATUS
				try
				{
					wReader._pDataSet.Tables["VALUE"].Rows[4]["VALUE_Text"] = DBNull.Value;
					wReader.GetRatio(layoutId, ratioId, "SELECT");

					Assert.Fail("Abfrage einer RATIO mit nicht vorhandener RATIO-Value > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion
				#endregion

				#region reset wrong tested data

				wFileContainer = new FileContainerStub();
				wReader = new BaseLayout(wFileContainer, wCountryCode);

				#endregion

				#region correct data test
				#region RATIO Norm-Call
				// The expected values are compared exactly. They equal the stored "0,25", "0,50"
				// and "0,10" only if the conversion treats the comma as the decimal separator.
				double wRatio_Standard = 0.25;
				double wRatio_standard = wReader.GetRatio(layoutId, ratioId);
				Assert.AreEqual((double)wRatio_Standard, (double)wRatio_standard, "GetRatio liefert den falschen Ratio-Wert");
				#endregion

				#region RATIO status-Call (5th call)
				double wRatio_Select = 0.50;
				double wRatio_select = wReader.GetRatio(layoutId, ratioId, "SELECT");
				Assert.AreEqual((double)wRatio_Select, (double)wRatio_select, "GetRatio liefert den falschen Ratio-Wert");
				#endregion

				#region RATIO status-Call
				double wRatio_Highlight = 0.10;
				double wRatio_highlight = wReader.GetRatio(layoutId, ratioId, "HIGHLIGHT");
				Assert.AreEqual((double)wRatio_Highlight, (double)wRatio_highlight, "GetRatio liefert den falschen Ratio-Wert");
				#endregion
				#endregion
			}

			#endregion

			#region GetStyle

			[Test]
			/// <summary>
			/// Test der GetStyle-Methode bei ungueltigem Eintrag.
			/// </summary>
			public void Test_BaseLayout_GetStyle_WithTwoInvalidParameters()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);
				#region Parameter-1 FileSource = null
				try
				{
					wReader.GetStyle(null, styleId);

					Assert.Fail("Abfrage eines STYLE mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 FileSource = String.Empty
				try
				{
					wReader.GetStyle(string.Empty, styleId);

					Assert.Fail("Abfrage eines STYLE mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = null
				try
				{
					wReader.GetStyle(layoutId, null);

					Assert.Fail("Abfrage eines STYLE mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 ObjectType = String.Empty
				try
				{
					wReader.GetStyle(layoutId, string.Empty);

					Assert.Fail("Abfrage eines STYLE mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetStyle("wrongLayoutId", styleId);

					Assert.Fail("Abfrage eines STYLE mit nicht vorhandener Layout-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong StyleId
				try
				{
					wReader.GetStyle(layoutId, "wrongStyleId");

					Assert.Fail("Abfrage eines STYLE mit nicht vorhandener STYLE-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetStyle-Methode bei ungueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetStyle_WithThreeInvalidParameters()
			{
			}

			/// <summary>
			/// Test der GetStyle-Methode bei gueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetStyle()
			{
			}

			#endregion

			#region GetImage
			/// <summary>
			/// Test der GetImage-Methode bei gueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetImage()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				// The image is found through layout ID, image ID and the IMAGE row's LAYOUT_Id 0.
				// The following assertions check that the right row and source file name were
				// picked.
				iBaseImage wImage = wReader.GetImage(layoutId, imageId);

				Assert.IsNotNull(wImage, 
					"Null-Pointer > es wurde kein BaseImage mit der angegebenen ImageId gefunden > Fehler");
				Assert.AreEqual(imageId, ((IBaseIdObject)wImage).Id, 
					"Die Ids unterscheiden sich > falsches Bild ???");
				Assert.AreEqual(fileNameOfFakeImage, wImage.SourceFileName, 
					"Die FileNames unterscheiden sich > falsches Bild ???");

				BitmapImage wBmpImage = new BitmapImage();
				wBmpImage.BeginInit();
				wBmpImage.DecodePixelHeight = Convert.ToInt32(wImage.Size.Height);
				wBmpImage.DecodePixelWidth = Convert.ToInt32(wImage.Size.Width);
				// Items[2] is the PNG because GenerateFileContainerItems adds it third. The raw
				// stream is decoded independently to get reference pixel sizes at the image's
				// reported Size.
				wBmpImage.StreamSource = wFileContainer.Items[2].FileStream;
				wBmpImage.EndInit();

				WriteableBitmap wVerificationBmp = new WriteableBitmap(wBmpImage);
				// Both bitmaps are requested at the same size, so matching pixel height and width
				// show that BaseImage decoded the same source at the requested size.
				WriteableBitmap wBmp = wImage.Image(wImage.Size);

				Assert.AreEqual(wVerificationBmp.PixelHeight, wBmp.PixelHeight,
					"Die PixelHeight unterscheiden sich > falsches Bild ???");
				Assert.AreEqual(wVerificationBmp.PixelWidth, wBmp.PixelWidth,
					"Die PixelWidth unterscheiden sich > falsches Bild ???");
			}

			#endregion
			#region GetGridSize

			[Test]
			/// <summary>
			/// Test der GetGridSize-Methode bei ungueltigem Eintrag.
			/// </summary>
			public void Test_BaseLayout_GetGridSize_WithTwoInvalidParameters()
			{
				string wCountryCode = "en";

				FileContainerStub wFileContainer = new FileContainerStub();
				BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

				#region Parameter-1 LAYOUT = null
				try
				{
					wReader.GetGridSize(null, gridSizeId);

					Assert.Fail("Abfrage einer GridSize mit null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-1 LAYOUT = String.Empty
				try
				{
					wReader.GetGridSize(string.Empty, gridSizeId);

					Assert.Fail("Abfrage einer GridSize mit empty-String auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 GridSize = null
				try
				{
					wReader.GetGridSize(layoutId, null);

					Assert.Fail("Abfrage einer GridSize mit null-Pointer auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region Parameter-2 GridSize = String.Empty
				try
				{
					wReader.GetGridSize(layoutId, string.Empty);

					Assert.Fail("Abfrage einer GridSize mit empty-String auf Übergabe-Parameter-2 > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong layoutId
				try
				{
					wReader.GetGridSize("wrongLayoutId", gridSizeId);

					Assert.Fail("Abfrage einer GridSize mit nicht vorhandener LAYOUT-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

				#region wrong GridSizeId
				try
				{
					wReader.GetGridSize(layoutId, "wrongGridSizeId");

					Assert.Fail("Abfrage einer GridSize mit nicht vorhandener GridSize-Id > FE_ErrorException erwartet");
				}
				catch (Exception exception)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), exception, "FE_ErrorException erwartet");
				}
				#endregion

			}

			/// <summary>
			/// Test der GetGridSize-Methode bei gueltigem Eintrag.
			/// </summary>
			[Test]
			public void Test_BaseLayout_GetGridSize()
			{
				String wCountryCode = "en";

				// Test 1: the layout gets created from the test data
				{
					FileContainerStub wFileContainer = new FileContainerStub();
					// This block only checks that construction succeeds with the GRIDSIZE table
					// present.
					BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);
				}

				// Test 2: Data gets verified against the expected data
				{
					FileContainerStub wFileContainer = new FileContainerStub();
					BaseLayout wReader = new BaseLayout(wFileContainer, wCountryCode);

					// The expected values match the "1" and "1" stored in the test GRIDSIZE row;
					// height and width are compared separately.
					GridSize wGridSizeExpected = new GridSize(1, 1);

					GridSize wGridSize = wReader.GetGridSize(layoutId, gridSizeId);

					Assert.AreEqual(wGridSizeExpected.Height, wGridSize.Height, "GetGridSize liefert den falschen GridSize.Height-Wert");
					Assert.AreEqual(wGridSizeExpected.Width, wGridSize.Width, "GetGridSize liefert den falschen GridSize.Width-Wert");
				}
			}

			#endregion
		}

		#endregion

		#region Pens

		#region PenWithRatio
		/// <summary>
		/// Any member other than Standard is used by name as the STATUS text in VALUE, so renaming
		/// a member also changes which data rows it matches.
		/// </summary>
		public enum PenWithRatioStatus { Standard, Selected, Hightlight, 
			NoSource, DebugStandard, DebugBoolTrue, DebugBoolFalse,
			CrossingPointBorder, ActivePortBorderSelect, ActivePortBorderHighlight };
		
		#endregion

		#region PenNoRatio
		/// <summary>
		/// Used by Pen: Standard takes the value without STATUS, and "Allowed" or "NotAllowed" are
		/// looked up by their enum names.
		/// </summary>
		public enum PenNoRatioStatus { Standard, Allowed, NotAllowed };

		#endregion


		#endregion
	}
}
