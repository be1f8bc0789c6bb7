/*
 * Keeps all data of a verification project in a private in-memory SQLite database that the
 * constructor opens and seeds with a one-row Settings table holding the project name. Data items
 * reach the database through InsertToDataBase or Update. Both turn each element implementing
 * IVerificationValue into a typed column and a literal value, create the item's table on demand
 * and clear each stored value's change flag. Update also deletes rows. Once EnableUndo has handed
 * an undo store the same connection, Update records before and after row snapshots for it. Other
 * members read bind chains, set resource mappings, drop tables, export every table as a DataSet or
 * byte array, and are exercised by the nested NUnit fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyvofen.Core.Errorhandling;
using System.Data;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using Cyvofen.CyraBex;
using System.Reflection;
using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Interfaces;
using Cyvofen.CyraBex.VerificationProject.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using System.Globalization;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject
{
	/// <summary>
	/// Abstrakte Klasse für die verschiedenen Projekttypen
	/// </summary>
	public abstract class VerificationProject : IVerificationProject
	{
		/// <summary>
		/// Name of the integer primary key column in Settings and in every table built by
		/// InsertToDataBase and Update. Because it is INTEGER PRIMARY KEY, SQLite hands out its
		/// value as the rowid when an insert leaves it out.
		/// </summary>
		public const string ColumnIndex = "RowIndex";
		/// <summary>
		/// Column that SetResourceMapping writes. SQLite matches identifiers without regard to
		/// case, so a table declaring MAPPING is matched as well.
		/// </summary>
		private const string ColumnMapping = "Mapping";
		/// <summary>
		/// resetData compares table names against this value to decide whether Settings survives.
		/// </summary>
		public const string TableNameSettings = "Settings";

		#region members
		/// <summary>
		/// Column the Name getter reads and the tests compare against.
		/// </summary>
		public const string SettingsColumnProjectName = "Name";
		public const string SettingsColumnIsCombination = "IsCombination";

		/// <summary>
		/// Verbindung zur Datenbank
		/// </summary>
		protected SQLiteConnection _DbConnection;

		/// <summary>
		/// Speicher für die Undo Funktionalität
		/// </summary>
		private IUndoAddData _Undo;

		/// <summary>
		/// Aktiviert Undo feature
		/// </summary>
		private bool _IsUndoEnable;
		/// <summary>
		/// zentrales Fehlerhandling
		/// </summary>
		ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Oblatra.ErrTxt_CyraBex.xml"),
												"CyraBex", 212);

		#endregion members
		#region constructors

		/// <summary>
		/// Standard Konstruktor
		/// </summary>
		public VerificationProject(iBaseObjectProvider baseObjectProvider)
		{
			// Verbindung zur Datenbank herstellen
			_DbConnection = new SQLiteConnection("Data Source=" + ":memory:;Version=3;New=True;");
			// The connection has to be open before the statements below run. With ":memory:" the
			// whole database exists only while this connection lives, so closing it discards the
			// project.
			_DbConnection.Open();

			// Settings gets only the RowIndex and Name columns.
			_DbConnection.ExecuteNonQuery("create table Settings (RowIndex INTEGER, Name TEXT)");
			// Seeds the single row, RowIndex 1 with an empty name, that the Name getter reads and
			// the setter's UPDATE targets. A new project therefore reports "" as its name.
			_DbConnection.ExecuteNonQuery("insert into Settings (RowIndex,Name) values(1,'') ");

			// The provider is only stored here. The database does not depend on it.
			BaseObjectProvider = baseObjectProvider;
		}
		#endregion constructors

		#region properties

		/// <summary>
		/// Bezeichnung/Name des aktuellen Projektes
		/// </summary>
		public string Name
		{
			set
			{
				// Null is written as an empty string, and each single quote is doubled so the text
				// stays one SQL literal: it's becomes 'it''s'. Only row 1 is changed, so Settings
				// keeps exactly one row, which Name_Test checks after two renames.
				_ = _DbConnection.ExecuteNonQuery("update Settings set Name='" + (value ?? "").Replace("'", "''") + "' where RowIndex=1");
			}
			get
			{
				using SQLiteDataReader rd = _DbConnection.ExecuteReader("select Name from Settings");
				_ = rd.Read();
				return (string)rd[SettingsColumnProjectName];
			}
		}
		#endregion properties

		#region methods
		/// <summary>
		/// Follows a chain of bindings to the table where it ends. It looks up row bindIndex in
		/// bindTableName. If that table has both bind columns named by VerificationActiveConnector,
		/// it recurses into the table and index stored in them. Otherwise it returns the current
		/// table name. For example, if A row 4 points to B and 7, and B has no bind columns but has
		/// a row 7, the result is "B". A missing table or a missing row yields null.
		/// </summary>
		public string GetBindedBaseTableName(string bindTableName, int bindIndex)
		{
			if (_DbConnection.CheckTableExists(bindTableName))
			{
				//Tabelle auslesen
				string query = "SELECT * FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";
				using SQLiteDataReader rd = _DbConnection.ExecuteReader(query);
				// Only the first matching row is looked at, because both branches below return
				// from inside the loop. The using declaration disposes the reader on return.
				while (rd.Read())
				{
					//prüfen ob noch eine weitere Bindung existiert
					int bindTest = 0;
					// Counts how many of the two bind column names occur among this table's
					// columns. It checks column names only, not the values stored in them.
					for (int i = 0; i < rd.FieldCount; i++)
					{
						if (rd.GetName(i) == VerificationActiveConnector.Col_Name_BindTableName)
						{
							bindTest++;
							continue;
						}
						if (rd.GetName(i) == VerificationActiveConnector.Col_Name_BindIndex)
						{
							bindTest++;
							continue;
						}
					}

					// Both bind columns exist, so the row's own values name the next table and
					// RowIndex to visit.
					if (bindTest == 2)
					{
						return GetBindedBaseTableName(Convert.ToString(rd[VerificationActiveConnector.Col_Name_BindTableName]),
							Convert.ToInt32(rd[VerificationActiveConnector.Col_Name_BindIndex]));
					}

					// The table has no bind columns, so the chain ends here.
					return bindTableName;
				}
			}

			// Reached when the table does not exist or has no row with the requested RowIndex.
			return null;
		}

		/// <summary>
		/// Writes each item as a new row with an explicit RowIndex. Every item first gets CREATE
		/// TABLE IF NOT EXISTS. The columns of a table therefore come from the first item that
		/// creates it, and later items with other columns are not added to the schema.
		/// </summary>
		public void InsertToDataBase(iDataItem[] dataItemsToInsert)
		{
			foreach (iDataItem item in dataItemsToInsert)
			{
				// Every column after RowIndex is appended with a leading " , ", so the statement's
				// shape depends on RowIndex being written first.
				string createTable = "CREATE TABLE IF NOT EXISTS " + item.TableName + " ( " + ColumnIndex + " INTEGER PRIMARY KEY";
				string updateData = "INSERT INTO " + item.TableName;
				string insertColumnName = " (";
				string insertValues = " VALUES( ";
				bool isVerificationValue = false;

				foreach (IDataItemElement el in item.Items)
				{
					// The element carrying the row index supplies the value for RowIndex. Its
					// column and value join the two lists without a separator. The lists only read
					// correctly when this element comes before the verification values.
					if (el.Name == iDataItem_statics.ColumnName_Index)
					{
						insertColumnName += ColumnIndex;
						// Unboxing with (int) requires the element's Value to be a boxed int.
						insertValues += (int)el.Value;
						continue;
					}

					// Only elements implementing IVerificationValue become columns. Any other
					// element is ignored.
					if (el is IVerificationValue)
					{
						isVerificationValue = true;
						createTable += " , ";
						insertColumnName += " , ";
						insertValues += " , ";
						insertColumnName += ((IVerificationValue)el).Name;

						// Picks the SQL column type and literal from the runtime type of the
						// value: string to TEXT, bool to BOOLEAN, enum to INTEGER, double to REAL,
						// and anything else to INTEGER. In each branch the change flag is cleared,
						// because the value now matches what is stored.
						if (((IVerificationValue)el).VerificationValue is String)
						{
							createTable += ((IVerificationValue)el).Name + " TEXT";
							// Single quotes are doubled so the string stays one literal. Null is
							// not a string here, so a null value falls through to the last branch.
							insertValues += "'" + ((string)((IVerificationValue)el).VerificationValue).Replace("'", "''") + "'";
							((IVerificationValue)el).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)el).VerificationValue is Boolean)
						{
							createTable += el.Name + " BOOLEAN";
							// true and false are stored as 1 and 0.
							insertValues += Convert.ToInt32(((IVerificationValue)el).VerificationValue);
							((IVerificationValue)el).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)el).VerificationValue is Enum)
						{
							createTable += el.Name + " INTEGER";
							// A boxed enum unboxes to int only if its underlying type is int.
							// Otherwise the cast throws InvalidCastException.
							insertValues += (int)((IVerificationValue)el).VerificationValue;
							((IVerificationValue)el).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)el).VerificationValue is double)
						{
							createTable += el.Name + " REAL";
							// The "r" format with the invariant culture writes a dot as decimal
							// separator and enough digits to read back the same double: 0.1
							// becomes "0.1", never "0,1".
							insertValues += ((double)((IVerificationValue)el).VerificationValue).ToString("r", CultureInfo.InvariantCulture);
							((IVerificationValue)el).VerificationValueIsChanged = false;
						}
						else
						{
							createTable += el.Name + " INTEGER";
							// The value is appended through its ToString. For example, 112u
							// becomes 112 and 0xFFFFFFFF becomes 4294967295.
							insertValues += ((IVerificationValue)el).VerificationValue;
							((IVerificationValue)el).VerificationValueIsChanged = false;
						}
					}
				}

				// An item without verification values is skipped; later items are still
				// processed.
				if (!isVerificationValue)
				{
					continue;
				}

				// Both statements are finished only after every element has been seen.
				createTable += " )";
				updateData = updateData + insertColumnName + ") " + insertValues + ")";

				// The table has to exist before the INSERT runs, so creation comes first.
				_ = _DbConnection.ExecuteNonQuery(createTable);
				_ = _DbConnection.ExecuteNonQuery(updateData);
			}
		}

		/// <summary>
		/// Führt DatenbankOperation durch, UpdateItem dient hierbei als Platzhalter und muss um die passenden Felder und Werte des
		/// Items erweitert werden
		/// </summary>
		/// <param name="itemToUpdate">Item mit Tabellenname, Index, Löschkennzeichen und den zu aktualisierenden Spalteneinträgen</param>
		public IUpdateResult Update(iDataItem itemToUpdate)
		{
			// The first column is appended without a separator (see isFirstInstertElement), so the
			// list starts with a comma here.
			string createTable = "CREATE TABLE IF NOT EXISTS " + itemToUpdate.TableName + " ( " + ColumnIndex + " INTEGER PRIMARY KEY,";
			string updateData = "UPDATE " + itemToUpdate.TableName + " SET ";
			// Used only by the UPDATE statement. Inserts leave RowIndex for SQLite to assign, and
			// the delete builds its own condition.
			string where = " WHERE " + ColumnIndex + "=" + itemToUpdate.Index;
			string insertNew = "INSERT INTO " + itemToUpdate.TableName;
			string insertColumnName = " (";
			string insertValues = " VALUES( ";
			// Set to false once the first column is appended. Every later column is preceded by "
			// , " in all four statements.
			bool isFirstInstertElement = true;
			// Becomes true as soon as any element is a verification value, even one that is not
			// collected. This decides between returning early and touching the database.
			bool isVerificationValues = false;
			// Becomes true when at least one value is collected. For an existing row, this decides
			// whether the UPDATE runs.
			bool isChanged = false;

			// Daten sammeln
			foreach (IDataItemElement columnItem in itemToUpdate.Items)
			{
				if (columnItem is IVerificationValue)
				{
					isVerificationValues = true;
					// Index 0 means a new row, so every verification value is collected. For an
					// existing row only values whose change flag is set are collected. In
					// Update_Test, column2_string has its flag cleared before the update, so its
					// stored "TestString3" survives while the other two columns change.
					if (itemToUpdate.Index == 0 ||
						((IVerificationValue)columnItem).VerificationValueIsChanged)
					{
						isChanged = true;
						if (!isFirstInstertElement)
						{
							createTable += " , ";
							insertColumnName += " , ";
							insertValues += " , ";
							updateData += " , ";
						}

						isFirstInstertElement = false;
						// The same column name feeds the CREATE, INSERT and UPDATE parts, so the
						// three statements list the columns in the same order.
						insertColumnName += ((IDataItemElement)columnItem).Name;

						// Same type mapping as InsertToDataBase, with a matching SET clause added
						// for the UPDATE. Each collected value has its change flag cleared here,
						// before it is known whether the item will be inserted, updated or
						// deleted.
						if (((IVerificationValue)columnItem).VerificationValue is String)
						{
							createTable += ((IDataItemElement)columnItem).Name + " TEXT";
							insertValues += "'" + ((string)((IVerificationValue)columnItem).VerificationValue).Replace("'", "''") + "'";
							updateData = updateData + ((IDataItemElement)columnItem).Name + " = '" + ((string)((IVerificationValue)columnItem).VerificationValue).Replace("'", "''") + "'";
							((IVerificationValue)columnItem).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)columnItem).VerificationValue is Boolean)
						{
							createTable += columnItem.Name + " BOOLEAN";
							insertValues += Convert.ToInt32(((IVerificationValue)columnItem).VerificationValue);
							updateData = updateData + ((IDataItemElement)columnItem).Name + " = " + Convert.ToInt32(((IVerificationValue)columnItem).VerificationValue);
							((IVerificationValue)columnItem).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)columnItem).VerificationValue is Enum)
						{
							createTable += columnItem.Name + " INTEGER";
							insertValues += (int)((IVerificationValue)columnItem).VerificationValue;
							updateData = updateData + ((IDataItemElement)columnItem).Name + " = " + ((int)((IVerificationValue)columnItem).VerificationValue);
							((IVerificationValue)columnItem).VerificationValueIsChanged = false;
						}
						else if (((IVerificationValue)columnItem).VerificationValue is double)
						{
							createTable += columnItem.Name + " REAL";
							insertValues += ((double)((IVerificationValue)columnItem).VerificationValue).ToString("r", CultureInfo.InvariantCulture);
							updateData = updateData + ((IDataItemElement)columnItem).Name + " = " + ((double)((IVerificationValue)columnItem).VerificationValue).ToString("r", CultureInfo.InvariantCulture);
							((IVerificationValue)columnItem).VerificationValueIsChanged = false;
						}
						else
						{
							createTable += columnItem.Name + " INTEGER";
							insertValues += ((IVerificationValue)columnItem).VerificationValue;
							updateData = updateData + ((IDataItemElement)columnItem).Name + " = " + ((IVerificationValue)columnItem).VerificationValue;
							((IVerificationValue)columnItem).VerificationValueIsChanged = false;
						}

					}
				}
			}

			// An item without any verification value touches no table. Update_Test checks that
			// only Settings exists afterwards, and a delete request on such an item does nothing.
			if (!isVerificationValues)
			{
				return null;
			}

			// Querys ausführen
			if (itemToUpdate.ToDelete)
			{
				// Undo Daten setzen
				if (_IsUndoEnable)
				{
					// When undo is enabled, the row is read before it disappears so that the
					// deletion can be recorded.
					string query = "SELECT * FROM " + itemToUpdate.TableName + " WHERE " + ColumnIndex + "='" + itemToUpdate.Index + "'";
					SQLiteDataReader rd = _DbConnection.ExecuteReader(query);
					VerificationUndoData undoValue = new VerificationUndoData(itemToUpdate.Index, itemToUpdate.TableName, rd);
					_Undo.ElementDeleted(undoValue);
				}

				// Deletion is keyed only on the item's Index. The collected values and the built
				// statements are not used.
				string deleteQuery = "DELETE FROM " + itemToUpdate.TableName + "  WHERE " + ColumnIndex + "=" + itemToUpdate.Index;
				_ = _DbConnection.ExecuteNonQuery(deleteQuery);
				return null;
			}

			// The INSERT and UPDATE statements are completed here, after the delete branch has had
			// its chance to return.
			createTable += " )";
			insertNew = insertNew + insertColumnName + ") " + insertValues + ")";
			updateData += where;

			// A new row: the table is created if needed, then the row is inserted without
			// RowIndex, so SQLite assigns one above the largest existing key. In Update_Test the
			// rows get 1 and then 2. After row 1 is deleted, the next insert gets 3. The assigned
			// number is not written back to the item.
			if (itemToUpdate.Index == 0)
			{
				// Create table if not exists
				_ = _DbConnection.ExecuteNonQuery(createTable);

				// Insert Query ausführen
				_ = _DbConnection.ExecuteNonQuery(insertNew);

				// Undo Daten setzen
				if (_IsUndoEnable)
				{
					// Because RowIndex is the rowid, the last inserted rowid is the new row's
					// RowIndex. That is what lets the snapshot find the row just added.
					long rowId = _DbConnection.LastInsertRowId;
					string query = "SELECT * FROM " + itemToUpdate.TableName + " WHERE " + ColumnIndex + "='" + rowId + "'";
					SQLiteDataReader rd = _DbConnection.ExecuteReader(query);
					VerificationUndoData undoValue = new VerificationUndoData(itemToUpdate.Index, itemToUpdate.TableName, rd);
					_Undo.ElementAdded(undoValue);
				}
			}
			else if (isChanged)
			{
				if (_IsUndoEnable)
				{
					// The before-snapshot has to be read before the UPDATE runs and the
					// after-snapshot after it. Both go to the undo store as one change.
					string query = "SELECT * FROM " + itemToUpdate.TableName + " WHERE " + ColumnIndex + "='" + itemToUpdate.Index + "'";
					SQLiteDataReader rd = _DbConnection.ExecuteReader(query);
					VerificationUndoData undoValuePre = new VerificationUndoData(itemToUpdate.Index, itemToUpdate.TableName, rd);

					_ = _DbConnection.ExecuteNonQuery(updateData);

					rd = _DbConnection.ExecuteReader(query);
					VerificationUndoData undoValuePost = new VerificationUndoData(itemToUpdate.Index, itemToUpdate.TableName, rd);
					_Undo.ElementChanged(undoValuePre, undoValuePost);
				}
				else
				{
					_ = _DbConnection.ExecuteNonQuery(updateData);
				}
			}

			// Every path of this method returns null.
			return null;
		}

		/// <summary>
		/// BaseObjectProviderCombination wird ausschließlich in einem Kombinationsprojekt gesetzt.
		/// </summary>
		public iBaseObjectProvider BaseObjectProviderCombination
		{
			// Stays null unless set from outside. Nothing in this class sets it.
			get; set;
		}

		/// <summary>
		/// BaseObjectProvider wird in einem Standardprojekt und Kombinationsprojekt gesetzt.
		/// </summary>
		public iBaseObjectProvider BaseObjectProvider
		{
			// Set by the constructor.
			get; set;
		}

		/// <summary>
		/// Setzt den Mapping der übergebenen Resource
		/// </summary>
		/// <param name="Index">RowIndex der Resource</param>
		/// <param name="Mapping">neuer Mapping</param>
		public void SetResourceMapping(int Index, int Mapping)
		{
			// If the resource table does not exist yet, the call returns without error, as the
			// first call in SetResourceMapping_Test shows.
			if (!VerificationProjectGet.IsTablePresent(VerificationResource.Table_Name, _DbConnection))
			{
				return;
			}

			string updateData = "UPDATE " + VerificationResource.Table_Name + " SET ";
			updateData += ColumnMapping + " = " + Mapping;
			// A RowIndex with no matching row makes the UPDATE change nothing and raises no error,
			// as the calls with 12 in the test show.
			updateData += " WHERE " + ColumnIndex + "=" + Index;

			_ = _DbConnection.ExecuteNonQuery(updateData);
		}

		/// <summary>
		/// Konvertiert das Project in einen Byte-Array.
		/// </summary>
		/// <param name="withCRC">Ob eine Prüfsumme über die Daten gebildet sein soll oder nicht.</param>
		/// <returns>Konvertierte Projekt</returns>
		public virtual byte[] GetDataSetAsByteArray(bool withCRC)
		{
			// Hands the live connection to the converter, which produces the bytes. Subclasses may
			// override this to serialize differently.
			Cyvofen.CyraBex.Modules.ModulDatasetConverter conv = new Cyvofen.CyraBex.Modules.ModulDatasetConverter(_DbConnection, 0);
			return conv.GetProjectData(withCRC);
		}

		public void ResetData()
		{
			// Drops every table except Settings, so the project name is kept.
			resetData(false);
		}

		public void EnableUndo(IUndoAddData undo)
		{
			// A null store is ignored, which leaves the earlier undo state in place.
			if (undo != null)
			{
				_IsUndoEnable = true;
				// The store gets this project's connection, so the snapshots it receives refer to
				// the same database.
				undo.SetDataSetConnection(_DbConnection);
				_Undo = undo;
			}
		}
		#endregion publicmethods
		#region internalmethods

		/// <summary>
		/// With withSettings set to false, Settings is kept and every other table is dropped. With
		/// true, Settings is dropped as well.
		/// </summary>
		private void resetData(bool withSettings)
		{
			bool delete = true;

			// The names are collected into a list, and their reader is closed, before any DROP
			// statement runs against the same connection.
			foreach (string tableName in getAllTableNames())
			{
				delete = true;
				switch (tableName)
				{
					case TableNameSettings:
						if (!withSettings)
						{
							delete = false;
						}
						break;
				}
				if (delete)
				{
					_ = _DbConnection.ExecuteNonQuery("DROP TABLE IF EXISTS " + tableName);
				}
			}
		}

		/// <summary>
		/// Liefert alle Tabellen als DataSet zurück
		/// </summary>
		/// <returns>Tabellen als DataSet</returns>
		public DataSet GetDataAsDataSet()
		{
			// Produces one DataTable per database table, in the name order that getAllTableNames
			// returns. Settings is included.
			DataSet ds = new DataSet();
			List<string> tableList = getAllTableNames();

			foreach (string tableName in tableList)
			{
				ds.Tables.Add(getDataTable(tableName));
			}

			return ds;
		}

		/// <summary>
		/// Liefert die Namen aller Tabellen aus der Datenbank zurück.
		/// </summary>
		/// <returns>Liste mit den Tabellennamen</returns>
		private List<string> getAllTableNames()
		{
			// Reads the user tables from sqlite_master, sorted by name.
			List<string> list = new List<string>();

			//alle Tabellen auslesen
			using (SQLiteDataReader rdTabName = _DbConnection.ExecuteReader("SELECT name FROM sqlite_master WHERE type='table' ORDER BY name"))
			{
				while (rdTabName.Read())
				{
					list.Add((string)rdTabName[0]);
				}
			}

			return list;
		}

		/// <summary>
		/// Liefert den Datenbankeintrag zu der jeweiligen Tabelle zurück.
		/// </summary>
		/// <param name="table">jeweilige Tabelle</param>
		/// <returns>Datenbankeintrag</returns>
		private DataTable getDataTable(string table)
		{
			// Loads the whole table through a reader. Any failure is written to the console and
			// turns into a null result.
			string query = "select * from " + table;
			try
			{
				DataTable dt = new DataTable();
				using (SQLiteDataReader rd = _DbConnection.ExecuteReader(query))
				{
					dt.Load(rd);
					return dt;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				return null;
			}
		}
		#endregion internalmethods

		#region GetSetInformations
		/// <summary>
		/// Schnittstelle zum Get-Memberobjekt
		/// </summary>
		public abstract IProjectGetCore GetCore { get; }
		#endregion GetSetInformations

		#region UnitTests
		/// <summary>
		/// Nested inside the class so the tests can reach the protected connection of a
		/// VerificationMainProject directly.
		/// </summary>
		[TestFixture]
		class Test_VerificationProject
		{
			/// <summary>
			/// An empty subclass of the stub template, used only as the provider argument of the
			/// constructor.
			/// </summary>
			private class bop : BaseObjectProviderStubTemplate
			{

			}

			/// <summary>
			/// A test element that the update code treats as a verification value. The constructor
			/// sets the backing field directly, so a new stub starts with its change flag false.
			/// Assigning VerificationValue later sets the flag. The IDataItemElement members it
			/// does not need throw NotSupportedException.
			/// </summary>
			private class verificationItemElementStub : IVerificationValue
			{
				public verificationItemElementStub(string columnName, object value)
				{
					Name = columnName;
					_VerificationValue = value;
				}

				#region IVerificationValue Members

				private object _VerificationValue;

				public object VerificationValue
				{
					set
					{
						_VerificationValue = value;
						VerificationValueIsChanged = true;
					}
					get { return _VerificationValue; }
				}

				public bool VerificationValueIsChanged { set; get; }

				public event Action<object> Event_ValueChanged;

				#endregion

				#region IDataItemElement Members

				public object InitialValue
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public bool IsChanged
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public bool IsEventHandlerRegistered(Delegate prospectiveHandler)
				{
					throw new NotSupportedException();
				}

				public bool IsNew
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public string Name { set; get; }

				public object Value
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}
				#endregion
			}

			/// <summary>
			/// A plain element that is not an IVerificationValue, so InsertToDataBase and Update
			/// skip it. Its Name is never set.
			/// </summary>
			private class dataItemElementStub : IDataItemElement
			{

				#region IDataItemElement Members

				public event Action<object> Event_ValueChanged;

				public object InitialValue
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public bool IsChanged
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public bool IsEventHandlerRegistered(Delegate prospectiveHandler)
				{
					throw new NotSupportedException();
				}

				public bool IsNew
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public string Name { set; get; }

				private object _Value;
				public object Value
				{
					set
					{
						_Value = value;
						IsChanged = true;
					}
					get { return _Value; }
				}

				#endregion
			}

			/// <summary>
			/// A test item: table name, index and elements come from the constructor, and ToDelete
			/// starts false. Members that Update does not use throw NotSupportedException.
			/// </summary>
			private class dataItemStub : iDataItem
			{
				public ObservableCollection<IDataItemElement> _Items = new ObservableCollection<IDataItemElement>();

				public dataItemStub(string tablename, int index, IDataItemElement[] elements)
				{
					TableName = tablename;
					Index = index;
					foreach (IDataItemElement el in elements)
						_Items.Add(el);
				}

				#region iDataItem Members

				public IUpdateResult UpdateHelperPre_All()
				{
					throw new NotSupportedException();
				}

				public IUpdateResult UpdateHelperPre_This()
				{
					throw new NotSupportedException();
				}

				public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
				{
					throw new NotSupportedException();
				}

				public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
				{
					throw new NotSupportedException();
				}

				public void GetHelper()
				{
					throw new NotSupportedException();
				}

				public IProjectCore Project
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public bool AutoUpdate
				{
					set
					{
						throw new NotSupportedException();
					}
					get { throw new NotSupportedException(); }
				}

				public ObservableCollection<IDataItemElement> Items
				{
					get { return _Items; }
				}

				public string TableName { set; get; }

				public int Index { set; get; }

				public bool ToDelete { set; get; }

				public bool Equals(iDataItem Item)
				{
					throw new NotSupportedException();
				}
				#endregion

				#region iDataItem_statics Members
				public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
				{
					throw new NotSupportedException();
				}
				#endregion
			}

			#region Konstruktor
			/// <summary>
			/// Checks that the connection is open, that the database lives in memory (its
			/// DataSource is empty), that Settings has a row, and that the provider is stored.
			/// </summary>
			[Test]
			public void Konstruktor_Test()
			{
				bop bObjProvider = new bop();
				VerificationMainProject toTest = new VerificationMainProject(bObjProvider);

				Assert.IsNotNull(toTest._DbConnection, "Keine Datenbankverbindung");
				Assert.AreEqual(System.Data.ConnectionState.Open.ToString(), toTest._DbConnection.State.ToString(), "Datenbankverbindung nicht geöffnet");
				Assert.IsTrue(toTest._DbConnection.DataSource == "", "Datenbank wurde nicht im Ram erstellt");

				//testen ob Tabelle Settings vorhanden ist
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					cmd.CommandText = @"SELECT * FROM Settings";
					SQLiteDataReader rd = cmd.ExecuteReader();
					bool readRows = false;

					while (rd.Read())
					{
						readRows = true;
					}
					Assert.IsTrue(readRows, "Tabelle Settings nicht gefunden");
				}
				Assert.IsNotNull(toTest.BaseObjectProvider, "Property darf nicht null sein");
				Assert.AreSame(bObjProvider, toTest.BaseObjectProvider, "Falsches Objekt");
			}
			#endregion Konstruktor
			#region Property_Name
			[Test()]
			public void Name_Test()
			{
				VerificationMainProject toTest = new VerificationMainProject(new bop());
				// The seeded row makes the first read return "".
				Assert.AreEqual("", toTest.Name, "Name ist zu beginn kein leerer String");

				//Datenbankoperation: Name aus Datenbank holen
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					cmd.CommandText = @"UPDATE Settings SET Name = 'Test' WHERE RowIndex = 1";
					_ = cmd.ExecuteNonQuery();
				}
				Assert.AreEqual("Test", toTest.Name, "Name ist nicht aus der Datenbank geladen worden");

				//Datenbankoperation: Name in Datenbank setzen
				toTest.Name = "TestName";

				// After each rename the test also checks that Settings still holds exactly one
				// row.
				Assert.AreEqual("TestName", toTest.Name, "Name ist falsch");

				//testen ob nur eine Zeile in der Tabelle Settings

				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					cmd.CommandText = @"SELECT * FROM Settings";
					SQLiteDataReader rd = cmd.ExecuteReader();
					var readRows = false;

					while (rd.Read())
					{
						Assert.IsFalse(readRows, "Es wird erwartet das nur eine Zeile in der Tabelle ist");
						readRows = true;
						Assert.AreEqual("TestName", rd[SettingsColumnProjectName], "Name ist falsch");
					}

					Assert.IsTrue(readRows, "Keine oder flasche Daten aus der Datenbank");
				}

				toTest.Name = "AndererName";

				Assert.AreEqual("AndererName", toTest.Name, "Name ist falsch");

				//testen ob nur eine Zeile in der Tabelle Settings

				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					cmd.CommandText = @"SELECT * FROM Settings";
					SQLiteDataReader rd = cmd.ExecuteReader();
					var readRows = false;

					while (rd.Read())
					{
						Assert.IsFalse(readRows, "Es wird erwartet das nur eine Zeile in der Tabelle ist");
						readRows = true;
						Assert.AreEqual("AndererName", rd[SettingsColumnProjectName], "Name ist falsch");
					}

					Assert.IsTrue(readRows, "Keine oder flasche Daten aus der Datenbank");
				}
			}
			#endregion Property_Name

			#region Property_CombinationProjects
			[Test()]
			public void CombinationProjects_Test()
			{
				VerificationMainProject toTest = new VerificationMainProject(new bop());
				// A new project starts with an empty, non-null list of combination projects.
				Assert.IsNotNull(toTest.CombinationProjects, "Liste der Kombinationsprojekte NULL");

				Assert.AreEqual(0, toTest.CombinationProjects.Count, "Liste nicht leer");
			}
			#endregion Property_CombinationProjects

			#region Method_Update
			[Test()]
			public void Update_Test()
			{
				VerificationMainProject toTest = new VerificationMainProject(new bop());
				// An item of two plain elements: nothing to store, so no table may be created.
				dataItemStub itemToUpdate = new dataItemStub("TestTable", 0, new IDataItemElement[] { new dataItemElementStub(), new dataItemElementStub() });

				// Die Items enthalten keines vom Typ IVerificationValue
				// Das Update sollte daher entsprechend zurück springen 
				_ = toTest.Update(itemToUpdate);

				// Prüfung ob Prüftabelle angelegt wurde.
				// Wenn eine Tabelle angelegt wurde liegt ein Fehler 
				// vor, da die Items nichts vom Typ IVerificationValue 
				//enthalten
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT name FROM sqlite_master WHERE type='table'";
					using (SQLiteDataReader rd = cmd.ExecuteReader())
					{
						while (rd.Read())
						{
							string val = rd.GetString(0);
							if (val != TableNameSettings)
							{
								Assert.Fail("Es sollte keine weitere Tabelle existieren");
							}
						}
					}
				}
				//------------------------------------------------------
				//neue Werte für Update
				itemToUpdate = new dataItemStub("TestTable", 3, new IDataItemElement[] { new dataItemElementStub(), new dataItemElementStub() });
				// A delete request for an item without verification values returns before any
				// DELETE is issued, even though TestTable does not exist.
				itemToUpdate.ToDelete = true;
				_ = toTest.Update(itemToUpdate);
				//------------------------------------------------------
				itemToUpdate = new dataItemStub("TestTable1", 0,
															  new IDataItemElement[] { new dataItemElementStub(),
																					   new verificationItemElementStub("column1_int", 12),
																					   new dataItemElementStub(),
																					   new verificationItemElementStub("column2_uint", 0x0u),
																					   new verificationItemElementStub("column3_string", "TestString1"),
																					   new verificationItemElementStub("column4_bool", true)});
				((IVerificationValue)itemToUpdate.Items[3]).VerificationValue = 112u;
				// New row: all four verification values are inserted. The two plain elements are
				// ignored.
				_ = toTest.Update(itemToUpdate);

				// prüfen ob Index noch der gleiche ist
				Assert.AreEqual(0, itemToUpdate.Index, "Index wurde geändert");
				Assert.AreEqual(12, ((IVerificationValue)itemToUpdate.Items[1]).VerificationValue, "column1_int wurde geändert");
				Assert.AreEqual((uint)112, ((IVerificationValue)itemToUpdate.Items[3]).VerificationValue, "column2_uint wurde geändert");
				Assert.AreEqual("TestString1", ((IVerificationValue)itemToUpdate.Items[4]).VerificationValue, "column3_sting wurde geändert");
				Assert.AreEqual(true, ((IVerificationValue)itemToUpdate.Items[5]).VerificationValue, "column4_bool wurde geändert");

				Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[1]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");
				Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[3]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");
				Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[4]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");
				Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[5]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");

				//testen ob ein Eintrag hinzugefügt wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(1, dt.Rows.Count, "Falsche Anzahl an Datensätzen");
					// Five columns: RowIndex plus the four verification values.
					Assert.AreEqual(5, dt.Columns.Count, "Falsche Anzahl an Spalten");
					Assert.AreEqual(1, dt.Rows[0][ColumnIndex], "Spalte Index ist falsch");
					Assert.AreEqual(12, dt.Rows[0]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual((uint)112, dt.Rows[0]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual("TestString1", dt.Rows[0]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual(true, dt.Rows[0]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
				}

				dataItemStub secondItem = new dataItemStub("TestTable1", 0, new IDataItemElement[]{ new dataItemElementStub(),
																						 new verificationItemElementStub("column1_int", 20),
																						 new dataItemElementStub(),
																						 new verificationItemElementStub("column2_uint", 0xFFFFFFFF),
																						 new verificationItemElementStub("column3_string", "TestString2"),
																						 new verificationItemElementStub("column4_bool", false)});
				// A second new row in the same table receives RowIndex 2.
				_ = toTest.Update(secondItem);

				//testen ob ein Eintrag hinzugefügt wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(2, dt.Rows.Count, "Falsche Anzahl an Datensätzen");

					for (var index = 0; index < 2; ++index)
					{
						Assert.AreEqual(index == 0 ? 1 : 2, dt.Rows[index][ColumnIndex], "Spalte Index ist falsch");
						Assert.AreEqual(index == 0 ? 12 : 20, dt.Rows[index]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
						// -1 converted to uint at run time is 0xFFFFFFFF, the value the second
						// item stored.
						Assert.AreEqual((uint)(index == 0 ? 112 : -1), dt.Rows[index]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual(index == 0 ? "TestString1" : "TestString2", dt.Rows[index]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((index == 0 ? 1 : 0) == 1 ? true : false, dt.Rows[index]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
					}
				}

				itemToUpdate.Index = 1;
				itemToUpdate.ToDelete = true;
				// The first item is reused to delete row 1. Its flags were cleared by the insert,
				// so no value is collected, but it still holds verification values and so reaches
				// the delete.
				_ = toTest.Update(itemToUpdate);

				//testen ob ein Eintrag gelöscht wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(1, dt.Rows.Count, "Falsche Anzahl an Datensätzen");
					Assert.AreEqual(2, dt.Rows[0][ColumnIndex], "Spalte Index ist falsch");
					Assert.AreEqual(20, dt.Rows[0]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual(0xFFFFFFFF, dt.Rows[0]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual("TestString2", dt.Rows[0]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual(false, dt.Rows[0]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
				}

				itemToUpdate.Index = 0;
				itemToUpdate.ToDelete = false;
				// Index 0 again inserts a fresh row. The largest key is 2, so SQLite assigns 3.
				_ = toTest.Update(itemToUpdate);

				//testen ob Update gespeichert wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(2, dt.Rows.Count, "Falsche Anzahl an Datensätzen");

					for (var index = 0; index < 2; ++index)
					{
						Assert.AreEqual(index == 1 ? 3 : 2, dt.Rows[index][ColumnIndex], "Spalte Index ist falsch");
						Assert.AreEqual(index == 1 ? 12 : 20, dt.Rows[index]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((uint)(index == 1 ? 112 : -1), dt.Rows[index]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual(index == 1 ? "TestString1" : "TestString2", dt.Rows[index]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((index == 1 ? 1 : 0) == 1 ? true : false, dt.Rows[index]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
					}
				}

				itemToUpdate = new dataItemStub("TestTable2", 0, new IDataItemElement[]{ new dataItemElementStub(),
																						 new dataItemElementStub(),
																						 new verificationItemElementStub("column1_int", -567),
																						 new verificationItemElementStub("column2_string", "TestString3"),
																						 new verificationItemElementStub("column3_enum", eTestEnum.Second)});
				// A new table whose enum column stores eTestEnum.Second as 1.
				_ = toTest.Update(itemToUpdate);

				//prüfen ob Index noch der gleiche ist
				Assert.AreEqual(0, itemToUpdate.Index, "Index wurde geändert");
				Assert.AreEqual(-567, ((IVerificationValue)itemToUpdate.Items[2]).VerificationValue, "column1_int wurde geändert");
				Assert.AreEqual("TestString3", ((IVerificationValue)itemToUpdate.Items[3]).VerificationValue, "column2_string wurde geändert");
				Assert.AreEqual(eTestEnum.Second, ((IVerificationValue)itemToUpdate.Items[4]).VerificationValue, "column3_enum wurde geändert");

				//testen ob ein Eintrag hinzugefügt wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable2";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(1, dt.Rows.Count, "Falsche Anzahl an Datensätzen");
					Assert.AreEqual(4, dt.Columns.Count, "Falsche Anzahl an Spalten");
					Assert.AreEqual(1, dt.Rows[0][ColumnIndex], "Spalte Index ist falsch");
					Assert.AreEqual(-567, dt.Rows[0]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual("TestString3", dt.Rows[0]["column2_string"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual(1, dt.Rows[0]["column3_enum"], "Spalte nicht vorhanden oder Daten falsch");
				}

				//testen ob Tabelle vorhanden ist
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(2, dt.Rows.Count, "Falsche Anzahl an Datensätzen");

					for (var index = 0; index < 2; ++index)
					{
						Assert.AreEqual(index == 1 ? 3 : 2, dt.Rows[index][ColumnIndex], "Spalte Index ist falsch");
						Assert.AreEqual(index == 1 ? 12 : 20, dt.Rows[index]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((uint)(index == 1 ? 112 : -1), dt.Rows[index]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual(index == 1 ? "TestString1" : "TestString2", dt.Rows[index]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((index == 1 ? 1 : 0) == 1 ? true : false, dt.Rows[index]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
					}
				}

				// Updates row 1 of TestTable2. column1_int and column3_enum carry a set change
				// flag. The string's flag is cleared by hand, so its new text is not written.
				itemToUpdate.Index = 1;
				((IVerificationValue)itemToUpdate.Items[2]).VerificationValue = 170;
				((IVerificationValue)itemToUpdate.Items[3]).VerificationValue = "neuer string";
				((IVerificationValue)itemToUpdate.Items[3]).VerificationValueIsChanged = false;
				((IVerificationValue)itemToUpdate.Items[4]).VerificationValue = eTestEnum.First;
				_ = toTest.Update(itemToUpdate);

				//testen ob Update gespeichert wurde
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable2";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					//prüfen ob VerificationValueIsChanged wirklich entfernt wurde
					Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[2]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");
					Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[3]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");
					Assert.IsFalse(((IVerificationValue)itemToUpdate.Items[4]).VerificationValueIsChanged, "VerificationValueIsChanged nicht gelöscht");

					Assert.AreEqual(1, dt.Rows.Count, "Falsche Anzahl an Datensätzen");
					Assert.AreEqual(1, dt.Rows[0][ColumnIndex], "Spalte Index ist falsch");
					Assert.AreEqual(170, dt.Rows[0]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
					// eTestEnum.First is stored as 0.
					Assert.AreEqual(0, dt.Rows[0]["column3_enum"], "Spalte nicht vorhanden oder Daten falsch");
					Assert.AreEqual("TestString3", dt.Rows[0]["column2_string"], "Spalte nicht vorhanden oder Daten falsch");
				}

				//testen ob Tabelle vorhanden ist
				using (SQLiteCommand cmd = toTest._DbConnection.CreateCommand())
				{
					DataTable dt = new DataTable();
					cmd.CommandText = @"SELECT * FROM TestTable1";
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					_ = da.Fill(dt);

					Assert.AreEqual(2, dt.Rows.Count, "Falsche Anzahl an Datensätzen");

					for (var index = 0; index < 2; ++index)
					{
						Assert.AreEqual(index == 1 ? 3 : 2, dt.Rows[index][ColumnIndex], "Spalte Index ist falsch");
						Assert.AreEqual(index == 1 ? 12 : 20, dt.Rows[index]["column1_int"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((uint)(index == 1 ? 112 : -1), dt.Rows[index]["column2_uint"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual(index == 1 ? "TestString1" : "TestString2", dt.Rows[index]["column3_string"], "Spalte nicht vorhanden oder Daten falsch");
						Assert.AreEqual((index == 1 ? 1 : 0) == 1 ? true : false, dt.Rows[index]["column4_bool"], "Spalte nicht vorhanden oder Daten falsch");
					}
				}
			}

			/// <summary>
			/// Counts every row of the table in count. It returns all field values of the rows
			/// whose first column equals index, or null when the table does not exist.
			/// </summary>
			public List<object> getData(SQLiteConnection conn, string tableName, int index, out int count)
			{
				count = 0;
				List<object> list = new List<object>();

				if (conn.CheckTableExists(tableName))
				{
					string query = "SELECT * FROM " + tableName;
					SQLiteCommand cmd = new SQLiteCommand(query, conn);
					SQLiteDataReader rd = cmd.ExecuteReader();

					while (rd.Read())
					{
						count += 1;

						if (Convert.ToInt32(rd[0]) == index)
						{
							for (var i = 0; i < rd.FieldCount; ++i)
							{
								list.Add(rd[i]);
							}
						}
					}
					return list;
				}
				else
				{
					return null;
				}
			}

			/// <summary>
			/// Creates a table with columns column_0, column_1 and so on, typed from the given
			/// values (string to TEXT, bool to BOOLEAN, anything else to INTEGER). It then inserts
			/// one row, passing the values as parameters.
			/// </summary>
			private void addData(SQLiteConnection conn, string tableName, List<object> columns)
			{
				SQLiteCommand cmd = conn.CreateCommand();
				string query = "CREATE TABLE IF NOT EXISTS " + tableName + " (";
				string columnName = "column_";
				for (var columnCount = 0; columnCount < columns.Count; ++columnCount)
				{
					if (columns[columnCount] is string)
					{
						query += columnName + columnCount + " TEXT";
					}
					else if (columns[columnCount] is Boolean)
					{
						query += columnName + columnCount + " BOOLEAN";
					}
					else
					{
						query += columnName + columnCount + " INTEGER";
					}

					if ((columnCount + 1) == columns.Count)
					{
						query += ")";
					}
					else
					{
						query += ", ";
					}
				}

				cmd.CommandText = query;
				_ = cmd.ExecuteNonQuery();

				cmd = conn.CreateCommand();
				query = "INSERT into " + tableName + " (";
				string value = "VALUES(";
				for (var columnCount = 0; columnCount < columns.Count; ++columnCount)
				{
					query += columnName + columnCount;
					value += "@" + columnName + columnCount;
					cmd.Parameters.Add(new SQLiteParameter("@" + columnName + columnCount, columns[columnCount]));

					if ((columnCount + 1) == columns.Count)
					{
						query += ") ";
						value += ")";
					}
					else
					{
						query += ", ";
						value += ", ";
					}
				}
				query += value;

				cmd.CommandText = query;
				_ = cmd.ExecuteNonQuery();
			}
			#endregion Method_Update
			#region GetMember_Test
			[Test]
			public void Get_Test()
			{
				VerificationMainProject toTest = new VerificationMainProject(new bop());
				// GetCore has to be backed by VerificationProjectGet.
				Assert.IsNotNull(toTest.GetCore, "Get darf nicht Null sein");
				Assert.IsInstanceOf(typeof(VerificationProjectGet), toTest.GetCore, "Erwartete Implementierung nicht genutzt");
			}
			#endregion GetMember_Test
			#region SetMember_Test
			/// <summary>
			/// Creates the resource table with fixed upper-case column names and inserts one row
			/// through parameters.
			/// </summary>
			private void insertResource(SQLiteConnection conn, int rowIndex, int typ, int mapping, int address, int address_out, string bindTableName, int bindIndex)
			{
				SQLiteCommand cmd = conn.CreateCommand();
				cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationResource.Table_Name + " (RowIndex INTEGER PRIMARY KEY, TYP INTEGER, MAPPING INTEGER, ADDRESS INTEGER, ADDRESS_OUT INTEGER, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)";
				_ = cmd.ExecuteNonQuery();

				cmd = conn.CreateCommand();
				cmd.CommandText = "INSERT into " + VerificationResource.Table_Name + " (RowIndex, TYP, MAPPING, ADDRESS, ADDRESS_OUT, BIND_TABLE_NAME, BIND_INDEX) VALUES(@RowIndex, @TYP, @MAPPING, @ADDRESS, @ADDRESS_OUT, @BIND_TABLE_NAME, @BIND_INDEX)";
				cmd.Parameters.Add(new SQLiteParameter("@RowIndex", (object)rowIndex));
				cmd.Parameters.Add(new SQLiteParameter("@TYP", (object)typ));
				cmd.Parameters.Add(new SQLiteParameter("@MAPPING", (object)mapping));
				cmd.Parameters.Add(new SQLiteParameter("@ADDRESS", (object)address));
				cmd.Parameters.Add(new SQLiteParameter("@ADDRESS_OUT", (object)address_out));
				cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", (object)bindTableName));
				cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", (object)bindIndex));
				_ = cmd.ExecuteNonQuery();
			}

			[Test]
			public void SetResourceMapping_Test()
			{
				VerificationMainProject toTest = new VerificationMainProject(new bop());

				// The resource table does not exist yet, so the call has to return quietly.
				toTest.SetResourceMapping(12, 2);   //Eintrag sollte nicht vorhanden sein
				insertResource(toTest._DbConnection, 3 /*rowIndex*/, 0 /*Typ*/, 0 /*mapping*/, -1 /*address*/, -1 /*address_out*/, "" /*bindTableName*/, -1 /*bindIndex*/);
				toTest.SetResourceMapping(3, 1);

				IResourceItem res = toTest.GetCore.Resources.ByIndex(3);
				Assert.AreEqual(1, res.Mapping, "Mapping wurde nicht geändert");

				insertResource(toTest._DbConnection, 5 /*rowIndex*/, 0 /*Typ*/, 0 /*mapping*/, -1 /*address*/, -1 /*address_out*/, "" /*bindTableName*/, -1 /*bindIndex*/);
				insertResource(toTest._DbConnection, 9 /*rowIndex*/, 0 /*Typ*/, 0 /*mapping*/, -1 /*address*/, -1 /*address_out*/, "" /*bindTableName*/, -1 /*bindIndex*/);

				// Only row 3 may change. Rows 5 and 9 keep mapping 0.
				toTest.SetResourceMapping(3, 11);

				res = toTest.GetCore.Resources.ByIndex(3);
				Assert.AreEqual(11, res.Mapping, "Mapping wurde nicht geändert");

				res = toTest.GetCore.Resources.ByIndex(5);
				Assert.AreEqual(0, res.Mapping, "Mapping wurde geändert");

				res = toTest.GetCore.Resources.ByIndex(9);
				Assert.AreEqual(0, res.Mapping, "Mapping wurde geändert");

				// Row 12 does not exist, so no mapping may change.
				toTest.SetResourceMapping(12, 2);   //Eintrag sollte nicht vorhanden sein

				res = toTest.GetCore.Resources.ByIndex(3);
				Assert.AreEqual(11, res.Mapping, "Mapping wurde geändert");

				res = toTest.GetCore.Resources.ByIndex(5);
				Assert.AreEqual(0, res.Mapping, "Mapping wurde geändert");

				res = toTest.GetCore.Resources.ByIndex(9);
				Assert.AreEqual(0, res.Mapping, "Mapping wurde geändert");
			}
			#endregion SetMember_Test
			#region DataHelper
			private enum testEnum
			{
				TestValue1,
				TestValue2,
				TestValue3
			}

			/// <summary>
			/// Declared order gives First 0, Second 1 and Third 2, which are the integers the enum
			/// column tests expect.
			/// </summary>
			private enum eTestEnum
			{
				First,
				Second,
				Third
			}
			#endregion DataHelper
		}
		#endregion UnitTests
	}
}
