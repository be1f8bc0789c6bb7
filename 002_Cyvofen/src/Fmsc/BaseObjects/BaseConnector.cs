/*
 * BaseConnector wraps one CONNECTOR DataRow. Its constructor validates each required column in a
 * fixed order and throws FE_ErrorException with error ids from class 93 and method id 1 at the
 * first fault. It also attaches the single matching POSITION row, any linked TEXT rows and a
 * pairing partner's ID. Most getters do not cache values: they re-read and convert the row on
 * every call, while Position, Texte and Pairing return what the constructor collected. Find
 * searches the connector, then its position, then its texts, and looks at children only when the
 * requested id starts with the connector's own Id.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Enums = Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.BaseObjects
{
	/// <summary>
	/// Diese Klasse erfüllt benötigte Login für einen Eingang/Ausgang
	/// </summary>
	public partial class BaseConnector
	{
		#region notwendige Variablen

		/// <summary>
		/// Returned by Owner; set once after the null checks.
		/// </summary>
		private readonly iBasePort _OwnerBasePort;
		/// <summary>
		/// Kept as a reference, so later edits to the row are visible through the getters.
		/// </summary>
		private readonly System.Data.DataRow _ConnectorRow;
		/// <summary>
		/// Error class 93 is the ClassID the tests assert. The texts come from the embedded
		/// ErrTxt_CallaTia.xml resource.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 93);
		/// <summary>
		/// Filled only with TEXT rows whose CONNECTOR_Id matches this connector's CONNECTOR_Id.
		/// </summary>
		private readonly System.Collections.Generic.List<BaseText> _Texts = new System.Collections.Generic.List<BaseText>();
		/// <summary>
		/// True only when ForceConnect was false and DEFAULT_VALUE parsed as a uint during
		/// construction. DefaultValue returns null otherwise.
		/// </summary>
		private bool _DefaultValueAbailable;
		/// <summary>
		/// Set once in the constructor. Construction fails unless exactly one POSITION row is
		/// found.
		/// </summary>
		private readonly iBasePosition _Position;
		/// <summary>
		/// Static, so it is initialized before any instance's _EC and the same stream object is
		/// handed to every instance's ErrorConfig.
		/// </summary>
		private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
		#endregion

		#region Variablen für Serielle Datenübertragung
		/// <summary>
		/// Stays null unless another CONNECTOR row shares this row's CONNECTOR_PAIR_Id.
		/// </summary>
		string _Paring;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// Konstrukter initialisiert BaseConnector mit Daten aus der DataSet-Row
		/// </summary>
		/// <param name="ownerBasePort"></param>
		/// <param name="connectorRow"></param>
		public BaseConnector(iBasePort ownerBasePort, System.Data.DataRow connectorRow)
		{
			#region Null Pointer Check
			// The guards use error ids 1 to 3 and run before any field is assigned.
			if (ownerBasePort == null)
			{
				throw new FE_ErrorException(new Error(_EC, 1, 1));
			}

			if (connectorRow == null)
			{
				throw new FE_ErrorException(new Error(_EC, 2, 1));
			}

			// Falsche Tabelle übergeben
			if (connectorRow.Table.TableName != "CONNECTOR")
			{
				throw new FE_ErrorException(new Error(_EC, 3, 1));
			}

			#endregion

			//Referenzen
			_OwnerBasePort = ownerBasePort;
			_ConnectorRow = connectorRow;

			//IDs
			int connectorDbId;
			#region Check Connector_ID
			// Check if ID-Tagpointer exists
			if (_ConnectorRow.Table.Columns.Contains("CONNECTOR_Id"))
			{
				// `is int` is false for DBNull and for any other type, so both raise error 6.
				if (_ConnectorRow["CONNECTOR_Id"] is int)
				{
					connectorDbId = (int) _ConnectorRow["CONNECTOR_Id"];
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 6, 1,
					                                      new System.Collections.Generic.List<string>
					                                      	{_ConnectorRow.Table.TableName, "CONNECTOR_Id", "int"}));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 5, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "CONNECTOR_Id"}));
			}
			#endregion

			#region Address
			string cString;
			// Each column check follows the same ladder: a missing column, a non-string value, an
			// empty string, an unparsable value, and then a range check each raise a distinct
			// error id.
			if (_ConnectorRow.Table.Columns.Contains("ADDRESS"))
			{
				if (_ConnectorRow["ADDRESS"] is string)
				{
					cString = _ConnectorRow["ADDRESS"] as string;

					if (cString == string.Empty)
					{
						throw new FE_ErrorException(new Error(_EC, 9, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ADDRESS" }));
					}
					int adr;
					// Parsed only for validation and then discarded, and Address converts again on
					// each read. "-1" parses and is then rejected as negative.
					if (!int.TryParse(cString, out adr))
					{
						throw new FE_ErrorException(new Error(_EC, 10, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ADDRESS", "string", "int"}));
					}


					if (adr < 0)
					{
						throw new FE_ErrorException(new Error(_EC, 11, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ADDRESS" }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 8, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ADDRESS", "string" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 7, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "ADDRESS"}));
			}

			#endregion

			#region DataDirection

			if (_ConnectorRow.Table.Columns.Contains("DIRECTION"))
			{
				if (_ConnectorRow["DIRECTION"] is string)
				{
					string cString1 = _ConnectorRow["DIRECTION"] as string;

					Enums.BaseConnectorDataDirection cInd;
					// ignoreCase is true, so "quelle" and "QUELLE" both pass.
					if (!System.Enum.TryParse(cString1, true, out cInd))
					{
						throw new FE_ErrorException(new Error(_EC, 14, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "DIRECTION", "string", typeof(Enums.BaseConnectorDataDirection).Name }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 13, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "DIRECTION", "string" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 12, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "DIRECTION"}));
			}
			#endregion

			#region DataType

			if (_ConnectorRow.Table.Columns.Contains("DATATYPE"))
			{
				if (_ConnectorRow["DATATYPE"] is string)
				{
					string cString1 = _ConnectorRow["DATATYPE"] as string;

					Enums.BaseConnectorDataType cInd;
					if (!System.Enum.TryParse(cString1, true, out cInd))
					{
						throw new FE_ErrorException(new Error(_EC, 17, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "DATATYPE", "string", typeof(Enums.BaseConnectorDataType).Name}));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 16, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "DATATYPE", "string"}));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 15, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName,"DATATYPE"}));
			}

			#endregion

			#region ConnectorHardwareType
			if (_ConnectorRow.Table.Columns.Contains("HARDWARE_TYPE"))
			{
				if (_ConnectorRow["HARDWARE_TYPE"] is string)
				{
					string cString1 = _ConnectorRow["HARDWARE_TYPE"] as string;

					Enums.ConnectorHardwareTyp hardwareType;

					// A failed parse raises error 31. The empty string is among the values that
					// fail.
					if (!System.Enum.TryParse(cString1, true, out hardwareType))
					{
						throw new FE_ErrorException(new Error(_EC, 31, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "HARDWARE_TYPE", "string", typeof(Enums.ConnectorHardwareTyp).Name }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 30, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "HARDWARE_TYPE", "string" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 29, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "HARDWARE_TYPE" }));
			}
			#endregion

			#region ForceConnect

			if (_ConnectorRow.Table.Columns.Contains("FORCE_CONNECT"))
			{
				if (_ConnectorRow["FORCE_CONNECT"] is string)
				{
					string fcString = _ConnectorRow["FORCE_CONNECT"] as string;

					bool fc;
					// bool.TryParse accepts "true" and "false" in any case and rejects text such
					// as "1".
					if (!bool.TryParse(fcString, out fc))
					{
						throw new FE_ErrorException(new Error(_EC, 20, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "FORCE_CONNECT", "string", "bool"}));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 19, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "FORCE_CONNECT", "string" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 18, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "FORCE_CONNECT" }));
			}

			#endregion

			#region ID

			// ID must be validated before PROCESS_TYPE, because the error raised there passes
			// this.Id.
			if (_ConnectorRow.Table.Columns.Contains("ID"))
			{
				if (_ConnectorRow["ID"] is string)
				{
					string idString = _ConnectorRow["ID"] as string;

					if (idString == string.Empty)
					{
						throw new FE_ErrorException(new Error(_EC, 23, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ID" }));
					}

					// The Id must start with Cyvofen_Id_ and end with a letter or digit. For
					// example "Cyvofen_Id_x" passes, while "Cyvofen_Id_" and "Cyvofen_Id_x-" fail.
					var idvalidator = new System.Text.RegularExpressions.Regex(@"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");

					if (!idvalidator.IsMatch(idString))
					{
						throw new FE_ErrorException(new Error(_EC, 24, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ID" }));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 22, 1, new System.Collections.Generic.List<string> { _ConnectorRow.Table.TableName, "ID", "string" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 21, 1, new System.Collections.Generic.List<string> {_ConnectorRow.Table.TableName, "ID"}));
			}

			#endregion


			#region Position_Select

			if (_ConnectorRow.Table.DataSet.Tables.Contains("POSITION"))
			{
				System.Data.DataTable positions = _ConnectorRow.Table.DataSet.Tables["POSITION"];
				if (positions.Columns.Contains("CONNECTOR_Id"))
				{
					// Uniqueness is checked before the search, so two POSITION rows linked to this
					// connector raise error 27 rather than the first one being taken.
					if (!BasePosition.IsPositionEntryUnique(positions, "CONNECTOR_Id", connectorDbId))
					{
						throw new FE_ErrorException(new Error(_EC, 27, 1,
						                                      new System.Collections.Generic.List<string>
						                                      	{"POSITION", "CONNECTOR_Id"}));
					}

					_Position = null;

					foreach (System.Data.DataRow posRow in positions.Rows)
					{
						// Rows whose CONNECTOR_Id is DBNull are skipped, and the loop stops at the
						// first match.
						if (posRow["CONNECTOR_Id"] is int && (int) posRow["CONNECTOR_Id"] == connectorDbId)
						{
							_Position = new BasePosition(this, posRow);
							break;
						}
					}

					if (_Position == null)
					{
						throw new FE_ErrorException(new Error(_EC, 28, 1,
						                                      new System.Collections.Generic.List<string>
						                                      	{"POSITION", "CONNECTOR_Id"}));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 26, 1, new System.Collections.Generic.List<string> { "POSITION", "CONNECTOR_Id" }));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 25, 1, "POSITION"));
			}

			#endregion

			#region Texts_Select

			// A missing TEXT table or CONNECTOR_Id column is not an error; the connector then has
			// no texts.
			if (_ConnectorRow.Table.DataSet.Tables.Contains("TEXT"))
			{
				System.Data.DataTable texts = _ConnectorRow.Table.DataSet.Tables["TEXT"];

				if (texts.Columns.Contains("CONNECTOR_Id"))
				{
					foreach (System.Data.DataRow textRow in texts.Rows)
					{
						object connId = textRow["CONNECTOR_Id"];

						if (connId is int && (int) connId == connectorDbId)
						{
							var text = new BaseText(this, textRow);
							_Texts.Add(text);
						}
					}
				}
				else
				{
					_Texts = new System.Collections.Generic.List<BaseText>();
				}
			}
			else
			{
				_Texts = new System.Collections.Generic.List<BaseText>();
			}

			#endregion

			#region neue Features


			#region IO_MASK

			// These checks read the constructor parameter, which refers to the same row as
			// _ConnectorRow, and their errors carry no parameter list.
			if (connectorRow.Table.Columns.Contains("IO_MASK"))
			{
				if (connectorRow["IO_MASK"] is string)
				{
					string maskString = connectorRow["IO_MASK"] as string;

					if (maskString != string.Empty)
					{
						int mask;
						if (!int.TryParse(maskString, out mask))
						{
							throw new FE_ErrorException(new Error(_EC, 40, 1));
						}
						else
						{
							if (mask < 0)
							{
								throw new FE_ErrorException(new Error(_EC, 41, 1));
							}
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 39, 1));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 38, 1));
				}
			}
			else
			{
				throw new FE_ErrorException(new Error(_EC, 37, 1));
			}

			#endregion

			#region DEFAULT_VALUE

			// This reads FORCE_CONNECT through the getter, so it must come after the FORCE_CONNECT
			// validation; otherwise bool.Parse could throw an exception other than
			// FE_ErrorException.
			if (!this.ForceConnect)
			{
				if (connectorRow.Table.Columns.Contains("DEFAULT_VALUE"))
				{
					if (connectorRow["DEFAULT_VALUE"] is string)
					{
						string defValue = connectorRow["DEFAULT_VALUE"] as string;

						if (defValue != string.Empty)
						{
							uint defVal;
							// uint.TryParse rejects negative text, so "-1" raises error 44, the
							// same error as an empty string.
							if (uint.TryParse(defValue, out defVal))
							{
								_DefaultValueAbailable = true;
							}
							else
							{
								throw new FE_ErrorException(new Error(_EC, 44, 1));
							}
						}
						else
						{
							throw new FE_ErrorException(new Error(_EC, 44, 1));
						}
					}
					else
					{
						throw new FE_ErrorException(new Error(_EC, 43, 1));
					}
				}
				else
				{
					throw new FE_ErrorException(new Error(_EC, 42, 1));
				}
			}

			#endregion

			#region ProcessType

			if (_ConnectorRow.Table.Columns.Contains("PROCESS_TYPE"))
			{
				// "as string" turns DBNull or any non-string into null. Such values skip the enum
				// check here; ProcessType reads DBNull as Normal.
				string processType = _ConnectorRow["PROCESS_TYPE"] as string;
				// A non-null value must name a BaseConnectorProcessType member, ignoring case, or
				// error 46 is raised.
				if (processType != null)
				{
					Enums.BaseConnectorProcessType processT;
					if (!System.Enum.TryParse(processType, true, out processT))
					{
						throw new FE_ErrorException(new Error(_EC, 46, 1, this.Id));

					}
				}
			}
			else
			{
				// Only a missing column is an error. DBNull is allowed.
				throw new FE_ErrorException(new Error(_EC, 45, 1, this.Id));
			}
			#endregion

			#region Pairing
			// wenn das pairingfeld nicht DBNull ist, Connector mit derselben PairingID und anderer ID raussuchen
			if (_ConnectorRow.Table.Columns.Contains("CONNECTOR_PAIR_Id") && _ConnectorRow["CONNECTOR_PAIR_Id"] !=System.DBNull.Value)
			{
				// The pairing value is cast directly to int.
				int pairingId = (int)_ConnectorRow["CONNECTOR_PAIR_Id"];
				// The loop does not break, so if several other rows share the pairing id, the last
				// one scanned wins.
				foreach (System.Data.DataRow row in _ConnectorRow.Table.Rows)
				{
					object rowPairingID = row["CONNECTOR_PAIR_Id"];
					object rowID = row["ID"];
					object myID = _ConnectorRow["ID"];

					if (rowPairingID != System.DBNull.Value
						&& (int)rowPairingID == pairingId && rowID != myID)
					{
						_Paring = System.Convert.ToString(row["ID"]);
					}
				}
			}
			#endregion


			#endregion

		}

		#endregion

		#region iBaseConnector Members

		public uint Address
		{
			get
			{
				// The constructor guarantees non-negative int text, so this conversion succeeds
				// for a row that has not been changed since construction.
				return System.Convert.ToUInt32(_ConnectorRow["ADDRESS"]);
			}
		}

		public Enums.BaseConnectorDataDirection DataDirection
		{
			get
			{
				// Enum.Parse runs on every call. If the row is later changed to an unknown name,
				// the call throws ArgumentException rather than FE_ErrorException.
				return
					(Enums.BaseConnectorDataDirection)
					System.Enum.Parse(typeof (Enums.BaseConnectorDataDirection), (string) _ConnectorRow["DIRECTION"], true);
			}
		}

		public Enums.BaseConnectorDataType DataType
		{
			get
			{
				return
					(Enums.BaseConnectorDataType)
					System.Enum.Parse(typeof (Enums.BaseConnectorDataType), (string) _ConnectorRow["DATATYPE"], true);
			}
		}

		public uint? DefaultValue
		{
			get
			{
				// The flag decides the result; the current text is parsed only when the flag is
				// set.
				if (_DefaultValueAbailable)
				{
					return uint.Parse((string) _ConnectorRow["DEFAULT_VALUE"]);
				}
				else
				{
					return null;
				}
			}
		}

		public bool ForceConnect
		{
			// Parsed from the row on each call, so it reflects later edits to FORCE_CONNECT.
			get { return bool.Parse((string) _ConnectorRow["FORCE_CONNECT"]); }
		}

		public string Id
		{
			get { return (string) _ConnectorRow["ID"]; }
		}

		public iBasePosition Position
		{
			get { return _Position; }
		}

		public Enums.BaseConnectorProcessType ProcessType
		{
			get
			{
				// A DBNull PROCESS_TYPE, which the constructor allows, reads as Normal.
				if (_ConnectorRow["PROCESS_TYPE"] == System.DBNull.Value)
				{
					return Enums.BaseConnectorProcessType.Normal;
				}
				return (Enums.BaseConnectorProcessType) System.Enum.
				                                        	Parse(typeof (Enums.BaseConnectorProcessType), (string) _ConnectorRow["PROCESS_TYPE"], true);
			}
		}

		public iBaseText[] Texte
		{
			// Each call returns a new array, so callers cannot add to or remove from the internal
			// list.
			get { return _Texts.ToArray(); }
		}

		public Enums.ConnectorHardwareTyp HardwareType
		{
			get
			{
				return (Enums.ConnectorHardwareTyp)System.Enum.Parse(typeof(Enums.ConnectorHardwareTyp), (string)_ConnectorRow["HARDWARE_TYPE"], true);
			}
		}

		#endregion

		#region IBaseIdObject Members

		public IBaseIdObject Owner
		{
			get { return _OwnerBasePort; }
		}

		/// <summary>
		/// Matches the connector's own Id first. Children are searched only when id starts with
		/// this Id, the position before the texts, and the first match stops the search.
		/// </summary>
		public IBaseIdObject Find(string id)
		{
			IBaseIdObject retObject = null;
			if (Id == id)
			{
				retObject = this;
			}
			else if (id.StartsWith(Id))
			{
				// The position is compared by Id; if that fails, its own Find searches below it.
				if (_Position.Id == id)
				{
					retObject = Position;
				}
				else
				{
					retObject = _Position.Find(id);
				}

				if (retObject == null)
				{
					// Each text is compared by Id, then asked to search below itself, and the loop
					// stops at the first non-null result.
					foreach (BaseText text in _Texts)
					{
						if (text.Id == id)
						{
							retObject = text;
						}
						else
						{
							retObject = text.Find(id);
						}

						if (retObject != null)
						{
							break;
						}
					}
				}
			}


			return retObject;
		}

		#endregion

		#region Getter der neuen Features

		public uint IO_Mask
		{
			get
			{
				// Converted from the row's current IO_MASK text on each call.
				return System.Convert.ToUInt32(_ConnectorRow["IO_MASK"]);
			}
		}

		// wird von Konstruktor initialisiert
		public string Pairing
		{
			// Fixed by the constructor; later edits to the pairing columns are not seen.
			get
			{
				return _Paring;
			}
		}


		#endregion

	}
}
