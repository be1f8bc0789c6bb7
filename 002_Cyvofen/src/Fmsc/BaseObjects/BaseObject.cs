/*
 * Builds one object description from the tables of a file container's DataSet and rejects any
 * content that breaks its rules, each failure carrying its own error number. The constructor first
 * picks a message stream by country code, falling back to English. It then reads TYP, ID, MULTIPLE
 * and CATEGORY from the first OBJECT row and checks that IDs are unique in CONNECTOR, POSITION,
 * PORT and TEXT. Last, it collects the PORT and TEXT rows whose OBJECT_Id is 0 into BasePort and
 * BaseText children. Find and GetPort later search the id tree built this way. A nested NUnit
 * fixture builds one valid DataSet and breaks one rule per case, checking the error that results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;
using System.Data;
using System.Text.RegularExpressions;
using Cyvofen.Core.Wrappers;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.FileContainer;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Abstract, so only derived types are created. Construction validates everything at once:
    /// after the two-argument constructor returns, Id matches the required pattern, Typ is a
    /// non-empty string, Category is never null, and Ports and Texts are each either null or
    /// non-empty.
    /// </summary>
    public abstract class BaseObject : BaseLoadFileContainer, iBaseObject, IBaseIdObject
    {
        #region declarations

        /// <summary>
        /// Error catalogue shared by every exception this class throws. The 75 given here is the
        /// class id that the tests read back as error.ClassID. The second argument of each
        /// Error(...) is the error id and the third is the method id: 1 for the constructor and 2
        /// for loadMessages.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml"), "CallaTia", 75);
        private IAppSettingsReader _AppSettingsReaderX = new AppSettingsReaderWrap();

        /// <summary>
        /// Backing value for Category. The field is public, so outside code can overwrite it after
        /// construction. The constructor sets it to the cell's string or to string.Empty, so it is
        /// never null once a two-argument constructor completes.
        /// </summary>
        public string _Category;

        /// <summary>
        /// Holds the value of the OBJECT table's ID cell. It is set only after that value matches
        /// the id pattern, so Find can compare against it directly.
        /// </summary>
        protected string _Id;
        private bool _Multiple;
        private string _Typ;
        /// <summary>
        /// Stays null when the DataSet has no PORT table. Otherwise it holds at least one BasePort,
        /// because an empty result throws error 20. Derived classes can reach the list directly
        /// because it is protected.
        /// </summary>
        protected List<BasePort> _Ports;
        /// <summary>
        /// At most one of this and _MessagesStream is set by loadMessages. A .csv message file
        /// fills this one and a .xml file fills the other. Both stay null for BaseLayout instances.
        /// </summary>
        private Stream _MessagesStreamCSV;
        private Stream _MessagesStream;
        /// <summary>
        /// Follows the same rule as _Ports, applied to TEXT rows: null when the table is absent,
        /// otherwise non-empty, because an empty result throws error 23.
        /// </summary>
        protected List<BaseText> _Texts;

        #endregion

        #region ClassProperties

        /// <summary>
        /// Returns null for every instance of this class.
        /// </summary>
        public IBaseIdObject Owner => null;
        public string Category { get { return _Category; } }
        public string Id { get { return _Id; } }
        public bool Multiple { get { return _Multiple; } }
        public string Typ { get { return _Typ; } }
        #endregion

        #region iBaseObjectProperties 

        /// <summary>
        /// Each call gives a fresh array copied from the list, so a caller that changes the array
        /// does not change _Ports. A null result means the DataSet had no PORT table. An empty
        /// array cannot occur once construction has succeeded.
        /// </summary>
        public iBasePort[] Ports { get { if (_Ports != null) { return _Ports.ToArray(); } else { return null; } } }
        public Stream MessagesStreamCSV { get { return _MessagesStreamCSV; } }
        public Stream MessagesStream { get { return _MessagesStream; } }
        /// <summary>
        /// Follows the same contract as Ports: a new array each call, null only when the TEXT table
        /// was absent, and never empty after a successful two-argument construction.
        /// </summary>
        public iBaseText[] Texts { get { if (_Texts != null) { return _Texts.ToArray(); } else { return null; } } }

        #endregion

        #region constructors

        /// <summary>
        /// Leaves every field at its default: Id, Typ and Category are null, Multiple is false,
        /// Ports and Texts are null, and no message stream is set.
        /// </summary>
        public BaseObject() : base() { }// do not implement any code here !

        /// <summary>
        /// The steps run in a fixed order and the first broken rule throws. The order is: argument
        /// checks, message file lookup, the OBJECT row, ID uniqueness in CONNECTOR and POSITION,
        /// then PORT and TEXT collection. Because the message lookup comes first, a container with
        /// no usable message file fails with error 13 (method 2) before any table is looked at.
        /// </summary>
        public BaseObject(iFileContainer fileContainer, string countryCode) : base(fileContainer)
        {
            if (fileContainer == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }
            if (countryCode == null || countryCode == string.Empty)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }

            // Runs before any table is read, so the message stream choice does not depend on the
            // DataSet's content.
            this.loadMessages(countryCode);

            // OBJECT is required; without it the else branch at the end throws error 3. Inside,
            // the columns are checked in the order TYP, ID, MULTIPLE, CATEGORY, and the first
            // failure decides the error number.
            if (_pDataSet.Tables.Contains("OBJECT"))
            {
                //Test Column TYP
                if (_pDataSet.Tables["OBJECT"].Columns.Contains("TYP"))
                {
                    // Only the first row of OBJECT is read; further rows are ignored. The table is
                    // expected to hold at least one row.
                    object typ = _pDataSet.Tables["OBJECT"].Rows[0]["TYP"];
                    // A cell left empty in the DataSet holds DBNull.Value, not null, so it fails
                    // this type test and yields error 5. An empty string passes the type test but
                    // then yields error 6. A missing column yields error 4.
                    if (typ.GetType() == typeof(string))
                    {
                        if ((string)typ != string.Empty)
                        {
                            this._Typ = (string)typ;
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(_EC, 6, 1));
                        }
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_EC, 5, 1));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 4, 1));
                }

                //Test Column ID
                if (_pDataSet.Tables["OBJECT"].Columns.Contains("ID"))
                {
                    // The ID checks follow the same ladder as TYP with their own numbers: column
                    // missing gives 7, a non-string such as DBNull gives 8, an empty string gives
                    // 9, and a pattern mismatch gives 10.
                    object Id = _pDataSet.Tables["OBJECT"].Rows[0]["ID"];
                    if (Id.GetType() == typeof(string))
                    {
                        if ((string)Id != string.Empty)
                        {
                            // The id must start with "Cyvofen_Id_" and must end with a letter or
                            // digit, with at least one character after the prefix. For example,
                            // "Cyvofen_Id_BO" and "Cyvofen_Id_Layout_Test1" pass, while
                            // "Cyvofen_Id_", "Cyvofen_Id_A-" and "ungültigeId" fail with error 10.
                            Regex regex = new Regex(@"^(Cyvofen_Id_[-A-Za-z0-9._+]{0,}[A-Za-z0-9]$)");
                            // On a match the cell is read again and stored, so the stored Id is
                            // exactly the text that matched the pattern.
                            if (regex.IsMatch((string)Id)) { this._Id = (string)_pDataSet.Tables["OBJECT"].Rows[0]["ID"]; }
                            else
                            {
                                throw new FE_ErrorException(new Error(_EC, 10, 1));
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(_EC, 9, 1));
                        }
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_EC, 8, 1));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 7, 1));
                }

                // Test Column MULTIPLE
                if (_pDataSet.Tables["OBJECT"].Columns.Contains("MULTIPLE"))
                {
                    // MULTIPLE is optional. When the column is absent, _Multiple keeps its default
                    // false. When the column is present, DBNull gives error 12, an empty string
                    // gives 13 and an unparsable value gives 14.
                    object multi = _pDataSet.Tables["OBJECT"].Rows[0]["MULTIPLE"];
                    if (multi.GetType() == typeof(string))
                    {
                        if ((string)multi != string.Empty)
                        {
                            // Boolean.TryParse accepts "true" or "false" in any letter case, with
                            // surrounding white space allowed. So "False" and " true " pass, while
                            // "WrongBoolValue", "1" and "yes" fail with error 14.
                            if (Boolean.TryParse((string)_pDataSet.Tables["OBJECT"].Rows[0]["MULTIPLE"], out bool m))
                            {
                                this._Multiple = m;
                            }
                            else
                            {
                                throw new FE_ErrorException(new Error(_EC, 14, 1));
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(_EC, 13, 1));
                        }
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_EC, 12, 1));
                    }
                }

                //Test Column Category
                if (_pDataSet.Tables["OBJECT"].Columns.Contains("CATEGORY"))
                {
                    // Unlike TYP and ID, an empty string is accepted here and stored as is. Only a
                    // non-string value such as DBNull is rejected, with error 15.
                    object category = _pDataSet.Tables["OBJECT"].Rows[0]["CATEGORY"];
                    if (category.GetType() == typeof(string))
                    {
                        this._Category = (string)category;
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_EC, 15, 1));
                    }
                }
                else
                {
                    // A missing CATEGORY column is not an error; Category then reads as
                    // string.Empty, the same as an explicitly empty cell.
                    this._Category = string.Empty;
                }
            }
            else
            {
                // Error 3 is reached only after loadMessages has succeeded, so a missing OBJECT
                // table surfaces only when a message file was found.
                throw new FE_ErrorException(new Error(_EC, 3, 1));
            }
            // The uniqueness checks for CONNECTOR and POSITION run only when both the table and
            // its ID column exist; a missing table or column is silently accepted. Duplicates give
            // error 16 for CONNECTOR and error 17 for POSITION. Because CONNECTOR is checked
            // first, a DataSet with duplicates in both reports 16.
            if (_pDataSet.Tables.Contains("CONNECTOR") && _pDataSet.Tables["CONNECTOR"].Columns.Contains("ID"))
            {
                if (!uniqueIdsInColumn(_pDataSet.Tables["CONNECTOR"], "ID"))
                {
                    throw new FE_ErrorException(new Error(_EC, 16, 1));
                }
            }
            if (_pDataSet.Tables.Contains("POSITION") && _pDataSet.Tables["POSITION"].Columns.Contains("ID"))
            {
                if (!uniqueIdsInColumn(_pDataSet.Tables["POSITION"], "ID"))
                {
                    throw new FE_ErrorException(new Error(_EC, 17, 1));
                }
            }
            // A PORT table without an OBJECT_Id column fails with error 18. If the column is
            // present, uniqueness of ID is checked over every PORT row, including rows that belong
            // to other objects. Only after that check are ports collected.
            if (_pDataSet.Tables.Contains("PORT"))
            {
                if (_pDataSet.Tables["PORT"].Columns.Contains("OBJECT_Id"))
                {
                    if (!uniqueIdsInColumn(_pDataSet.Tables["PORT"], "ID"))
                    {
                        throw new FE_ErrorException(new Error(_EC, 19, 1));
                    }
                    // The list is created before the loop so that the count check below can tell
                    // that no row matched, which is a different case from the table being absent,
                    // where the list stays null.
                    this._Ports = new List<BasePort>();
                    foreach (DataRow r in this._pDataSet.Tables["PORT"].Rows)
                    {
                        // Only rows whose OBJECT_Id is the integer 0 become ports of this object.
                        // A DBNull cell fails the Int32 type test and is skipped without error, as
                        // is any other integer value. For example, rows with OBJECT_Id 0, 0 and 1
                        // yield two ports.
                        object ObjectId = r["OBJECT_Id"];
                        if (ObjectId.GetType() == typeof(Int32))
                        {
                            if ((int)ObjectId == 0)
                            {
                                // Each BasePort receives this object as its parent, the source row
                                // and the inherited file container. Ports are created in table row
                                // order, so Ports[0] comes from the first matching row.
                                BasePort bp = new BasePort(this, r, this._pFileContainer);
                                this._Ports.Add(bp);
                            }
                        }
                    }
                    // A PORT table that has the OBJECT_Id column but no row for object 0 is
                    // rejected with error 20 rather than being left as an empty list.
                    if (this._Ports.Count == 0)
                    {
                        throw new FE_ErrorException(new Error(_EC, 20, 1));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 18, 1));
                }
            }
            else
            {
                // Null rather than an empty list marks an object that has no PORT table at all,
                // and the Ports property passes this null through.
                this._Ports = null;
            }

            // TEXT follows the same steps as PORT, with its own numbers: a missing OBJECT_Id
            // column gives 21, duplicate IDs give 22 and no row for object 0 gives 23. BaseText is
            // given only the parent and the row, not the file container.
            if (_pDataSet.Tables.Contains("TEXT"))
            {
                if (_pDataSet.Tables["TEXT"].Columns.Contains("OBJECT_Id"))
                {
                    if (!uniqueIdsInColumn(_pDataSet.Tables["TEXT"], "ID"))
                    {
                        throw new FE_ErrorException(new Error(_EC, 22, 1));
                    }
                    this._Texts = new List<BaseText>();
                    foreach (DataRow r in this._pDataSet.Tables["TEXT"].Rows)
                    {
                        object ObjectId = r["OBJECT_Id"];
                        // In the test DataSet only the two TEXT rows with OBJECT_Id 0 pass this
                        // filter; the rows tied to connectors or ports carry DBNull here and are
                        // skipped.
                        if (ObjectId.GetType() == typeof(Int32))
                        {
                            if ((int)ObjectId == 0)
                            {
                                BaseText bt = new BaseText(this, r);
                                this._Texts.Add(bt);
                            }
                        }
                    }
                    if (this._Texts.Count == 0)
                    {
                        throw new FE_ErrorException(new Error(_EC, 23, 1));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_EC, 21, 1));
                }
            }
            else
            {
                this._Texts = null;
            }
        }

        #endregion

        #region iBaseObject Methods	

        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void InitBaseObjectProperties() { }

        /// <summary>
        /// Searches depth first in a fixed order: this object's own Id, then each port's subtree in
        /// list order, then each text's subtree in list order. The first non-null hit is returned,
        /// so if a port and a text share an id, the port wins. Null is returned when nothing
        /// matches or when both lists are null.
        /// </summary>
        public IBaseIdObject Find(string id)
        {
            if (id == this.Id)
            {
                return this;
            }
            else
            {
                // A null list, caused by a missing table, is skipped, so Find works on objects
                // without ports or texts.
                if (this._Ports != null)
                {
                    foreach (iBasePort bPort in this._Ports)
                    {
                        IBaseIdObject findPortObject;
                        if ((findPortObject = bPort.Find(id)) != null)
                        {
                            return findPortObject;
                        }
                    }
                }
                if (this._Texts != null)
                {
                    foreach (iBaseText bText in this._Texts)
                    {
                        IBaseIdObject findTextObject;
                        if ((findTextObject = bText.Find(id)) != null)
                        {
                            return findTextObject;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tries up to four container entries in a fixed order and keeps the stream of the first
        /// entry that exists and has a non-null FileStream. The order is Messages_{code}.xml,
        /// Messages_{code}.csv, Messages_en.xml, Messages_en.csv. For "de" with only
        /// Messages_en.xml present, the first two lookups miss and _MessagesStream gets the English
        /// XML stream.
        /// </summary>
        private void loadMessages(string countryCode)
        {
            // Repeats the constructor's argument check under method id 2, so a null or empty code
            // is also rejected if this method is called from another path.
            if (countryCode == null || countryCode == string.Empty)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 2));
            }
            // For a BaseLayout instance nothing is looked up and both stream fields stay null, so
            // a layout needs no message file in its container.
            if (!(this is BaseLayout))
            {
                {
                    string messageFileXmlShort = "Messages_";
                    string messageFileExtensionXml = ".xml";
                    string messageFileExtensionCsv = ".csv";
                    string countryShortDefaultLanguageEnglish = "en";
                    // Names are built by plain concatenation, so the country code is used exactly
                    // as given; "EN" looks up Messages_EN.xml, not Messages_en.xml.
                    string messages = messageFileXmlShort + countryCode + messageFileExtensionXml;
                    
                    IFileContainerItem item = this._pFileContainer.GetContainerItem(messages);
                    // An entry that exists but has no stream counts the same as a missing entry
                    // and moves the search on to the next candidate.
                    if (item == null || item.FileStream == null)
                    {
                        messages = messageFileXmlShort + countryCode + messageFileExtensionCsv;

                        item = this._pFileContainer.GetContainerItem(messages);
                        if (item == null || item.FileStream == null)
                        {
                            // When the requested code is already "en", the two English lookups
                            // repeat the first two, so an "en" object without either English file
                            // still ends at error 13.
                            messages = messageFileXmlShort + countryShortDefaultLanguageEnglish + messageFileExtensionXml;
                            
                            item = this._pFileContainer.GetContainerItem(messages);
                            if (item == null || item.FileStream == null)
                            {
                                messages = messageFileXmlShort + countryShortDefaultLanguageEnglish + messageFileExtensionCsv;

                                item = this._pFileContainer.GetContainerItem(messages);
                                if (item == null || item.FileStream == null)
                                {
                                    // Error 13 with method id 2 marks that no candidate was
                                    // usable. The constructor uses error 13 with method id 1 for
                                    // an empty MULTIPLE cell, so the method id is what tells these
                                    // apart.
                                    throw new FE_ErrorException(new Error(_EC, 13, 2));
                                }
                                else
                                {
                                    // Exactly one of the two stream fields is assigned on success:
                                    // the .csv branches fill _MessagesStreamCSV and the .xml
                                    // branches fill _MessagesStream.
                                    this._MessagesStreamCSV = item.FileStream;
                                }
                            }
                            else
                            {
                                this._MessagesStream = item.FileStream;
                            }
                        }
                        else
                        {
                            this._MessagesStreamCSV = item.FileStream;
                        }
                    }
                    else
                    {
                        this._MessagesStream = item.FileStream;
                    }
                }
            }
        }


        /// <summary>
        /// get a port by its id.
        /// </summary>
        /// <param name="id">id of the port to find</param>
        /// <returns>the port with the id or null if there is no port with the id</returns>
        public iBasePort GetPort(string id)
        {
            // Returns null both when the object has no PORT table and when no port has the given
            // id.
            iBasePort actPort = null;
            if (this._Ports == null)
            {
                return actPort;
            }
            // Searches the ports in list order with ordinal string equality and stops at the first
            // match. Unlike Find, only the ports' own ids are compared, not their children.
            foreach (BasePort port in this._Ports)
            {
                if (port.Id == id)
                {
                    actPort = port;
                    break;
                }
            }
            return actPort;
        }

        /// <summary>
        /// checks if ids in a table are unique. 
        /// </summary>
        /// <param name="table">the table to check</param>
        /// <param name="columnName">the column to check</param>
        /// <returns>true if ids are unique in the table</returns>
        private bool uniqueIdsInColumn(DataTable table, string columnName)
        {
            // DefaultView.ToTable(true, column) returns one row per distinct value of the column.
            // If that count equals the table's row count, no value repeats. For example, PORT IDs
            // "A" and "A" give 1 distinct value against 2 rows, so the result is false. Two DBNull
            // IDs also count as a single distinct value and so as duplicates.
            int uniqueIds = table.DefaultView.ToTable(true, columnName).Rows.Count;
            if (table.Rows.Count == uniqueIds)
            {
                return true;
            }
            return false;
        }

        #endregion

        //--------------------------------------------------------------------------
        #region TEST CLASS
        [TestFixture]
        public class BaseObjectTest
        {
            /// <summary>
            /// Test generate a TestDataSet with valid content for BaseObject
            /// </summary>
            /// <returns>A TestDataSet with valid content for BaseObject</returns>
            public static DataSet GenerateTestDataSet()
            {
                // Valid baseline for the tests. It holds one object with id "Cyvofen_Id_BO", two
                // ports owned by object 0, eight connectors, and six texts, of which rows 4 and 5
                // belong to the object. Each test changes a fresh copy and expects one specific
                // error.
                DataSet ds = new DataSet();
                // The OBJECT row passes every constructor check: a non-empty TYP, an ID matching
                // the id pattern, MULTIPLE parsable as false, and a non-empty CATEGORY. Each test
                // breaks exactly one of these values.
                DataTable tOBJECT = new DataTable("OBJECT");
                tOBJECT.Columns.Add("OBJECT_Id", typeof(int));
                tOBJECT.Columns.Add("TYP", typeof(string));
                tOBJECT.Columns.Add("ID", typeof(string));
                tOBJECT.Columns.Add("MULTIPLE", typeof(string));
                tOBJECT.Columns.Add("CATEGORY", typeof(string));
                tOBJECT.Rows.Add(new object[] { 0, "Test-Type", "Cyvofen_Id_BO", "false", "Test-Category" });
                ds.Tables.Add(tOBJECT);

                // BaseObject's own constructor reads no BOUNDS column; these rows are keyed by
                // PORT_Id 0 and 1, matching the two PORT rows below.
                DataTable tBOUNDS = new System.Data.DataTable("BOUNDS");
                tBOUNDS.Columns.Add("HEIGHT", typeof(string));
                tBOUNDS.Columns.Add("WIDTH", typeof(string));
                tBOUNDS.Columns.Add("X", typeof(string));
                tBOUNDS.Columns.Add("Y", typeof(string));
                tBOUNDS.Columns.Add("PORT_Id", typeof(int));
                tBOUNDS.Rows.Add(new object[] { "10", "7", "25", "68", 0 });
                tBOUNDS.Rows.Add(new object[] { "16", "10", "76", "55", 1 });
                ds.Tables.Add(tBOUNDS);

                // Both ports carry OBJECT_Id 0 and distinct IDs, so the constructor builds two
                // BasePort children in this row order. Test_BaseObject_Ports relies on that order
                // when it compares Ports[0].Id with the first row's ID.
                DataTable tPORT = new DataTable("PORT");
                tPORT.Columns.Add("PORT_Id", typeof(int));
                tPORT.Columns.Add("CATEGORY", typeof(string));
                tPORT.Columns.Add("ID", typeof(string));
                tPORT.Columns.Add("MULTIPLE_ACTIVE", typeof(string));
                tPORT.Columns.Add("ENABLE", typeof(string));
                tPORT.Columns.Add("NAME", typeof(string));
                tPORT.Columns.Add("OBJECT_Id", typeof(int));
                tPORT.Rows.Add(new object[] { 0, "Categorie1", "Cyvofen_Id_BO-Port1", "true", "true", "Cyvofen_Id_PassiveText_Name_Port_Pin1", 0 });
                tPORT.Rows.Add(new object[] { 1, "Categorie1", "Cyvofen_Id_BO-Port2", "true", "true", "Cyvofen_Id_PassiveText_Name_Port_Pin1", 0 });
                ds.Tables.Add(tPORT);

                // All eight connector IDs differ, so error 16 is raised only when a test copies
                // one ID over another. Each row fills exactly one of PORT_Id and CONNECTOR_PAIR_Id
                // and sets the other to DBNull.
                DataTable tCONNECTOR = new DataTable("CONNECTOR");
                tCONNECTOR.Columns.Add("CONNECTOR_Id", typeof(int));
                tCONNECTOR.Columns.Add("ADDRESS", typeof(string));
                tCONNECTOR.Columns.Add("DATATYPE", typeof(string));
                tCONNECTOR.Columns.Add("DEFAULT_VALUE", typeof(string));
                tCONNECTOR.Columns.Add("DIRECTION", typeof(string));
                tCONNECTOR.Columns.Add("FORCE_CONNECT", typeof(string));
                tCONNECTOR.Columns.Add("HARDWARE_TYPE", typeof(string));
                tCONNECTOR.Columns.Add("ID", typeof(string));
                tCONNECTOR.Columns.Add("IO_MASK", typeof(string));
                tCONNECTOR.Columns.Add("PROCESS_TYPE", typeof(string));
                tCONNECTOR.Columns.Add("PORT_Id", typeof(int));
                tCONNECTOR.Columns.Add("CONNECTOR_PAIR_Id", typeof(int));
                tCONNECTOR.Rows.Add(new object[] { 0, "66", "boolean", "0", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port1-Connector0", "1", "Normal", 0, DBNull.Value });
                tCONNECTOR.Rows.Add(new object[] { 1, "67", "boolean", "0", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port1-Connector1", "1", "Normal", 0, DBNull.Value });
                tCONNECTOR.Rows.Add(new object[] { 2, "68", "boolean", "1", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port1-Connector2", "1", "Normal", DBNull.Value, 0 });
                tCONNECTOR.Rows.Add(new object[] { 3, "69", "boolean", "1", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port1-Connector3", "1", "Normal", DBNull.Value, 0 });
                tCONNECTOR.Rows.Add(new object[] { 4, "70", "boolean", "1", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port2-Connector0", "1", "Normal", 1, DBNull.Value });
                tCONNECTOR.Rows.Add(new object[] { 5, "71", "boolean", "0", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port2-Connector1", "1", "Normal", 1, DBNull.Value });
                tCONNECTOR.Rows.Add(new object[] { 6, "72", "boolean", "1", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port2-Connector2", "1", "Normal", DBNull.Value, 1 });
                tCONNECTOR.Rows.Add(new object[] { 7, "73", "boolean", "0", "quelle", "true", "No_Hardware", "Cyvofen_Id_BO-Port2-Connector3", "1", "Normal", DBNull.Value, 1 });
                ds.Tables.Add(tCONNECTOR);

                // Two pair rows, one per port, which the CONNECTOR rows above refer to through
                // CONNECTOR_PAIR_Id 0 and 1.
                DataTable tCONNECTOR_PAIR = new DataTable("CONNECTOR_PAIR");
                tCONNECTOR_PAIR.Columns.Add("CONNECTOR_PAIR_Id", typeof(int));
                tCONNECTOR_PAIR.Columns.Add("PORT_Id", typeof(int));
                tCONNECTOR_PAIR.Rows.Add(new object[] { 0, 0 });
                tCONNECTOR_PAIR.Rows.Add(new object[] { 1, 1 });
                ds.Tables.Add(tCONNECTOR_PAIR);

                // The five image IDs repeat once for each PORT_Id. BaseObject's constructor
                // performs no uniqueness check on IMAGE, so the repeats raise no error here.
                DataTable tIMAGE = new DataTable("IMAGE");
                tIMAGE.Columns.Add("ID", typeof(string));
                tIMAGE.Columns.Add("SRC", typeof(string));
                tIMAGE.Columns.Add("HEIGHT", typeof(string));
                tIMAGE.Columns.Add("WIDTH", typeof(string));
                tIMAGE.Columns.Add("GRID_HEIGHT", typeof(string));
                tIMAGE.Columns.Add("GRID_WIDTH", typeof(string));
                tIMAGE.Columns.Add("PORT_Id", typeof(int));
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Background", "background.png", "600", "400", "6", "4", 0 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_Head", "overlay_head.png", "600", "400", "6", "4", 0 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected", "overlay_not_all_connected.png", "600", "400", "6", "4", 0 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_DebugActive", "overlay_debug_active.png", "600", "400", "6", "4", 0 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_Icon_PassivePort", "image_icon.png", "600", "400", "6", "4", 0 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Background", "background.png", "600", "400", "6", "4", 1 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_Head", "overlay_head.png", "600", "400", "6", "4", 1 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_NotAllConnected", "overlay_not_all_connected.png", "600", "400", "6", "4", 1 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_ActivePort_Overlay_DebugActive", "overlay_debug_active.png", "600", "400", "6", "4", 1 });
                tIMAGE.Rows.Add(new object[] { "Cyvofen_Id_Image_Icon_PassivePort", "image_icon.png", "600", "400", "6", "4", 1 });
                ds.Tables.Add(tIMAGE);

                // Twelve layout rows, four per TEXT_Id value. They are not read by BaseObject's
                // constructor itself.
                DataTable tLAYOUTPROPERTY = new DataTable("LAYOUTPROPERTY");
                tLAYOUTPROPERTY.Columns.Add("LAYOUTPROPERTY_Id", typeof(int));
                tLAYOUTPROPERTY.Columns.Add("NAME", typeof(string));
                tLAYOUTPROPERTY.Columns.Add("TARGET", typeof(string));
                tLAYOUTPROPERTY.Columns.Add("TEXT_Id", typeof(int));
                tLAYOUTPROPERTY.Rows.Add(new object[] { 0, "FontColor", "FontColorLayoutId", 0 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 1, "FontStyle", "FontStyleLayoutId", 0 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 2, "FontName", "FontNameLayoutId", 0 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 3, "Ratio", "RatioLayoutId", 0 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 4, "FontColor", "FontColorLayoutId", 1 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 5, "FontStyle", "FontStyleLayoutId", 1 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 6, "FontName", "FontNameLayoutId", 1 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 7, "Ratio", "RatioLayoutId", 1 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 8, "FontColor", "FontColorLayoutId", 3 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 9, "FontStyle", "FontStyleLayoutId", 3 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 10, "FontName", "FontNameLayoutId", 3 });
                tLAYOUTPROPERTY.Rows.Add(new object[] { 11, "Ratio", "RatioLayoutId", 3 });
                ds.Tables.Add(tLAYOUTPROPERTY);

                // The MODULE table sits beside OBJECT under OBJECT_Id 0; the constructor shown
                // here reads none of its columns.
                DataTable tMODULE = new DataTable("MODULE");
                tMODULE.Columns.Add("AES_ENCRYPTED", typeof(string));
                tMODULE.Columns.Add("AVAILABILITY", typeof(string));
                tMODULE.Columns.Add("BINARYFILE", typeof(string));
                tMODULE.Columns.Add("BINARYFILE_SIMULATION", typeof(string));
                tMODULE.Columns.Add("MODULE_NUMBER", typeof(string));
                tMODULE.Columns.Add("PAGE_ALIGN", typeof(string));
                tMODULE.Columns.Add("UPLOAD_CPU1", typeof(string));
                tMODULE.Columns.Add("UPLOAD_CPU2", typeof(string));
                tMODULE.Columns.Add("VERSION", typeof(string));
                tMODULE.Columns.Add("SORTPOSITION", typeof(string));
                tMODULE.Columns.Add("OBJECT_Id", typeof(int));
                tMODULE.Rows.Add(new object[] { "false", eBaseAvailability.Useable, "BinaryFile.bin", "BinaryFileSimulation.bin", "500", "true", "true", "true", "1.0:0x4563c210", "2", 0 });
                ds.Tables.Add(tMODULE);

                // All twelve position IDs differ, which the constructor checks with error 17. Rows
                // refer either to a connector or to a text, and leave the other link as DBNull.
                DataTable tPosition = new DataTable("POSITION");
                tPosition.Columns.Add("X", typeof(string));
                tPosition.Columns.Add("Y", typeof(string));
                tPosition.Columns.Add("ID", typeof(string));
                tPosition.Columns.Add("CONNECTOR_Id", typeof(int));
                tPosition.Columns.Add("TEXT_Id", typeof(int));
                tPosition.Rows.Add(new object[] { "+65", "-1", "Cyvofen_Id_BO-Port1-Connector0-Position", 0, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+67", "-1", "Cyvofen_Id_BO-Port1-Connector1-Position", 1, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+48", "-1", "Cyvofen_Id_BO-Port1-Connector2-Position", 2, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+97", "-1", "Cyvofen_Id_BO-Port1-Connector3-Position", 3, DBNull.Value });
                tPosition.Rows.Add(new object[] { "-12", "+26", "Cyvofen_Id_Position_Text0", DBNull.Value, 0 });
                tPosition.Rows.Add(new object[] { "+85", "+3", "Cyvofen_Id_Position_Text1", DBNull.Value, 1 });
                tPosition.Rows.Add(new object[] { "+10", "+5", "Cyvofen_Id_Position_Text2", DBNull.Value, 2 });
                tPosition.Rows.Add(new object[] { "+14", "+28", "Cyvofen_Id_Position_Text3", DBNull.Value, 3 });
                tPosition.Rows.Add(new object[] { "+65", "-1", "Cyvofen_Id_BO-Port2-Connector0-Position", 4, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+67", "-1", "Cyvofen_Id_BO-Port2-Connector1-Position", 5, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+48", "-1", "Cyvofen_Id_BO-Port2-Connector2-Position", 6, DBNull.Value });
                tPosition.Rows.Add(new object[] { "+97", "-1", "Cyvofen_Id_BO-Port2-Connector3-Position", 7, DBNull.Value });
                ds.Tables.Add(tPosition);

                // Sizes keyed by PORT_Id 0 and 1, one row per port.
                DataTable tSIZE = new DataTable("SIZE");
                tSIZE.Columns.Add("HEIGHT", typeof(string));
                tSIZE.Columns.Add("WIDTH", typeof(string));
                tSIZE.Columns.Add("PORT_Id", typeof(int));
                tSIZE.Rows.Add(new object[] { "10", "5", 0 });
                tSIZE.Rows.Add(new object[] { "16", "8", 1 });
                ds.Tables.Add(tSIZE);

                // Each TEXT row links to exactly one owner column, leaving the other two as
                // DBNull. Since the constructor keeps only rows whose OBJECT_Id is an Int32 0, the
                // DBNull rows are skipped and Texts has length 2.
                DataTable tTEXT = new DataTable("TEXT");
                tTEXT.Columns.Add("TEXT_Id", typeof(int));
                tTEXT.Columns.Add("ACTIVE", typeof(string));
                tTEXT.Columns.Add("ALIGN", typeof(string));
                tTEXT.Columns.Add("COLOR_ID", typeof(string));
                tTEXT.Columns.Add("FIX_POSITION", typeof(string));
                tTEXT.Columns.Add("ID", typeof(string));
                tTEXT.Columns.Add("LAYOUT", typeof(string));
                tTEXT.Columns.Add("RATIO_ID", typeof(string));
                tTEXT.Columns.Add("READ_ONLY", typeof(string));
                tTEXT.Columns.Add("SHOW_TRIGGER", typeof(string));
                tTEXT.Columns.Add("STYLE_ID", typeof(string));
                tTEXT.Columns.Add("CONNECTOR_Id", typeof(int));
                tTEXT.Columns.Add("PORT_Id", typeof(int));
                tTEXT.Columns.Add("OBJECT_Id", typeof(int));
                tTEXT.Rows.Add(new object[] { 0, "true", "right", "TestColorId", "true", "Cyvofen_Id_BO-Port1-Connector0-Text0", "Cyvofen_Layout", "TestRatioId", "false", "ActiveText_Connector0", "TestStyleId", 0, DBNull.Value, DBNull.Value });
                tTEXT.Rows.Add(new object[] { 1, "true", "right", "TestColorId", "true", "Cyvofen_Id_BO-Port1-Connector0-Text1", "Cyvofen_Layout", "TestRatioId", "false", "ActiveText_Connector0der zweite", "TestStyleId", 0, DBNull.Value, DBNull.Value });
                tTEXT.Rows.Add(new object[] { 2, "true", "right", "TestColorId", "true", "Cyvofen_Id_Text1", "Cyvofen_Layout", "TestRatioId", "false", "ActiveText_Port0", "TestStyleId", DBNull.Value, 0, DBNull.Value });
                tTEXT.Rows.Add(new object[] { 3, "true", "right", "TestColorId", "true", "Cyvofen_Id_Text2", "Cyvofen_Layout", "TestRatioId", "false", "ActiveText_Port0", "TestStyleId", DBNull.Value, 0, DBNull.Value });
                tTEXT.Rows.Add(new object[] { 4, "false", "left", "TestColorId", "true", "Cyvofen_Id_Text3", "Cyvofen_Layout", "TestRatioId", "true", "PassiveText_Object0", "TestStyleId", DBNull.Value, DBNull.Value, 0 });
                tTEXT.Rows.Add(new object[] { 5, "false", "right", "TestColorId", "true", "Cyvofen_Id_Text4", "Cyvofen_Layout", "TestRatioId", "true", "PassiveText_Object0", "TestStyleId", DBNull.Value, DBNull.Value, 0 });
                ds.Tables.Add(tTEXT);

                // Initial values belong to OBJECT_Id 0; BaseObject's constructor does not inspect
                // this table.
                DataTable tInitvalue = new DataTable("INITVALUE");
                tInitvalue.Columns.Add("ID", typeof(string));
                tInitvalue.Columns.Add("DEFAULT", typeof(string));
                tInitvalue.Columns.Add("MINVALUE", typeof(string));
                tInitvalue.Columns.Add("MAXVALUE", typeof(string));
                tInitvalue.Columns.Add("OBJECT_Id", typeof(int));
                tInitvalue.Rows.Add(new object[] { "Cyvofen_Id_BO-Port1-Initvalue1", "26", "1", "50", 0 });
                tInitvalue.Rows.Add(new object[] { "Cyvofen_Id_BO-Port1-Initvalue2", "28", "11", "30", 0 });
                ds.Tables.Add(tInitvalue);

                // Each call builds a new, independent DataSet, so a test can change one copy
                // without affecting the next case that calls this method again.
                return ds;
            }

            #region BaseStubClasses

            /// <summary>
            /// Instance class of the Stub to test the BaseObject class
            /// </summary>
            private class BaseObjectStub : BaseObject
            {
                /// <summary>
                /// Instance class of the Stub to test the BaseObject class
                /// </summary>
                public BaseObjectStub() : base() { }

                /// <summary>
                /// Constructor to support language loading based on por countryCode
                /// </summary>
                /// <param name="fileContainer">The container use to load language text ID's from.</param>
                /// <param name="countryCode">The two characters code„en“/„de“ of the language </param>
                public BaseObjectStub(iFileContainer fileContainer, string countryCode) : base(fileContainer, countryCode) { }
            }

            /// <summary>
            /// Derives from BaseLayoutStubTemplate. The multilanguage tests expect its
            /// MessagesStream to be null, which is what loadMessages leaves when the instance is a
            /// BaseLayout.
            /// </summary>
            private class BaseLayoutStub : BaseLayoutStubTemplate
            {
                public BaseLayoutStub(iFileContainer fileContainer, String countryCode) : base(fileContainer, countryCode) { }
            }

            #endregion

            #region Testmethods

            /// <summary>
            /// Test the constructor of the BaseObject class
            /// </summary>
            [Test()]
            public void Test_BaseObject_Constructor()
            {
                // Note that Assert.Fail throws an NUnit AssertionException, which the catch
                // (Exception) below also catches. The IsInstanceOf check then fails on it, so an
                // unexpected success still makes the test fail.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();

                try
                {
                    // A null container is passed; the test expects an FE_ErrorException to come
                    // out of construction.
                    BaseObjectStub nodi3 = new BaseObjectStub(null, countryCode);
                    Assert.Fail("null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                // With OBJECT removed and the English message file present in the stub container,
                // construction gets past loadMessages and fails at the OBJECT check, with error 3.
                try
                {
                    ds.Tables.Remove("OBJECT");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }
            }

            /// <summary>
            /// Test the constructor of the BaseObject class
            /// </summary>
            [Test()]
            public void Test_BaseObject_Constructor_erweiterterKonstruktor()
            {
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();

                // Repeats the null-container case of Test_BaseObject_Constructor with the same
                // expectation.
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(null, countryCode);
                    Assert.Fail("null-Pointer auf Übergabe-Parameter-1 > FE_ErrorException erwartet");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                try
                {
                    // Same as the earlier case: OBJECT is removed, so construction is expected to
                    // stop with an FE_ErrorException.
                    ds.Tables.Remove("OBJECT");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }
            }

            /// <summary>
            /// Each block regenerates the DataSet and duplicates one ID in a single table, then
            /// checks the exact error. Class 75 and method 1 identify the constructor; the error
            /// ids are 19 for PORT, 16 for CONNECTOR, 17 for POSITION and 22 for TEXT.
            /// </summary>
            [Test()]
            public void Test_BaseObject_Constructor_DuplicateIds()
            {
                string countryCode = "en";
                DataSet ds = GenerateTestDataSet();

                // Copying row 0's ID into row 1 leaves 2 rows with 1 distinct value, so
                // uniqueIdsInColumn returns false for PORT. CONNECTOR and POSITION are still
                // unique, so the first check to fail is PORT's, with error 19.
                ds.Tables["PORT"].Rows[1]["ID"] = ds.Tables["PORT"].Rows[0]["ID"];
                FileContainerStubTemplateAdvanced filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // A flag is used instead of Assert.Fail inside the try, so that an assertion
                // failure is not swallowed by the catch. The flag is asserted after the catch.
                bool exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    // The as-cast yields null for any other exception type, so the NotNull
                    // assertion reports a wrong exception type before the id fields are read.
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(19, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der Port Tabelle hat nicht zur exception geführt");

                // CONNECTOR is checked before POSITION and PORT, so duplicating a connector ID is
                // reported as error 16 even though later tables are valid.
                ds = GenerateTestDataSet();
                ds.Tables["CONNECTOR"].Rows[1]["ID"] = ds.Tables["CONNECTOR"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(16, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der Connector Tabelle hat nicht zur exception geführt");

                // POSITION is checked right after CONNECTOR; with connectors unique, the duplicate
                // here yields error 17.
                ds = GenerateTestDataSet();
                ds.Tables["POSITION"].Rows[1]["ID"] = ds.Tables["POSITION"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(17, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der POSITION Tabelle hat nicht zur exception geführt");

                // TEXT is checked last, after PORT collection has succeeded, so the duplicate TEXT
                // ID gives error 22 and no earlier number.
                ds = GenerateTestDataSet();
                ds.Tables["TEXT"].Rows[1]["ID"] = ds.Tables["TEXT"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(22, feXcp.error.ErrorID, "Error meldet falsche Error ID");

                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der TEXT Tabelle hat nicht zur exception geführt");
            }

            /// <summary>
            /// Test the erweiterter constructor of the BaseObject class to check if unique ids are available in tables that need unique ids 
            /// </summary>
            [Test()]
            public void Test_BaseObject_Constructor_DuplicateIds_erweiterterKonstruktor()
            {
                // Runs the same four duplicate-ID cases as
                // Test_BaseObject_Constructor_DuplicateIds, with the same expected class, method
                // and error ids.
                string countryCode = "en";
                DataSet ds = GenerateTestDataSet();

                // A duplicate PORT ID is expected to give error 19 with method id 1.
                ds.Tables["PORT"].Rows[1]["ID"] = ds.Tables["PORT"].Rows[0]["ID"];
                FileContainerStubTemplateAdvanced filecontainer = new FileContainerStubTemplateAdvanced(ds);
                bool exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(19, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der Port Tabelle hat nicht zur exception geführt");

                ds = GenerateTestDataSet();
                // A duplicate CONNECTOR ID is expected to give error 16.
                ds.Tables["CONNECTOR"].Rows[1]["ID"] = ds.Tables["CONNECTOR"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(16, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der Connector Tabelle hat nicht zur exception geführt");

                ds = GenerateTestDataSet();
                // A duplicate POSITION ID is expected to give error 17.
                ds.Tables["POSITION"].Rows[1]["ID"] = ds.Tables["POSITION"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(17, feXcp.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der POSITION Tabelle hat nicht zur exception geführt");

                ds = GenerateTestDataSet();
                // A duplicate TEXT ID is expected to give error 22.
                ds.Tables["TEXT"].Rows[1]["ID"] = ds.Tables["TEXT"].Rows[0]["ID"];
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                exception = false;
                try
                {
                    BaseObjectStub nodi3 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exception = true;
                    FE_ErrorException feXcp = xcp as FE_ErrorException;
                    Assert.NotNull(feXcp, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(75, feXcp.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(1, feXcp.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(22, feXcp.error.ErrorID, "Error meldet falsche Error ID");

                }
                Assert.IsTrue(exception, "Doppelt vorhandene Id in der TEXT Tabelle hat nicht zur exception geführt");
            }

            /// <summary>
            /// Test the correct handling of the ports during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Ports()
            {
                // Covers the three PORT outcomes: a missing table gives null Ports, a missing
                // OBJECT_Id column or no row for object 0 raises an error, and a valid table gives
                // one port per matching row.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi4 = null;

                //Tabelle-PORT > nicht vorhanden > Ports-Property = null setzen
                ds.Tables.Remove("PORT");
                // The PORT table was removed just before this, so the constructor takes the else
                // branch and Ports reads as null instead of throwing.
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNull(nodi4.Ports, "Tabelle-PORT > nicht vorhanden > Ports-Property = null setzen");

                //Tabelle-PORT > Spalte-OBJECT_Id > nicht vorhanden
                ds = GenerateTestDataSet();
                try
                {
                    // Dropping OBJECT_Id while keeping the table triggers error 18 before any port
                    // is built.
                    ds.Tables["PORT"].Columns.Remove("OBJECT_Id");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-PORT > Spalte-OBJECT_Id > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-PORT > es darf kein PORT gefunden werden, da der Verweis OBJECT_Id nicht passt
                ds = GenerateTestDataSet();
                try
                {
                    // With both rows moved to object 1, the uniqueness check still passes because
                    // the IDs are distinct, but no row matches OBJECT_Id 0. The empty list then
                    // triggers error 20.
                    ds.Tables["PORT"].Rows[0]["OBJECT_Id"] = 1;
                    ds.Tables["PORT"].Rows[1]["OBJECT_Id"] = 1;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-PORT > es darf kein PORT gefunden werden, da der Verweis OBJECT_Id nicht passt");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Ports-Property liefert korrekte Anzahl Ports
                ds = GenerateTestDataSet();
                // In the unmodified DataSet every PORT row belongs to object 0, so the expected
                // port count equals the table's row count, which is 2.
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNotNull(nodi4.Ports, "Ports-Property liefert null-Pointer");
                Assert.AreEqual(ds.Tables["PORT"].Rows.Count, nodi4.Ports.Length, "Ports.Length liefert falsche Anzahl an Ports");
                Assert.AreEqual((string)ds.Tables["PORT"].Rows[0]["ID"], ((IBaseIdObject)nodi4.Ports[0]).Id, "Es befindet sich ein falscher Port in der Liste");
            }

            /// <summary>
            /// Test the correct handling of the ports during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Ports_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Ports case by case with the same expectations.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi4 = null;

                //Tabelle-PORT > nicht vorhanden > Ports-Property = null setzen
                ds.Tables.Remove("PORT");
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNull(nodi4.Ports, "Tabelle-PORT > nicht vorhanden > Ports-Property = null setzen");

                //Tabelle-PORT > Spalte-OBJECT_Id > nicht vorhanden
                ds = GenerateTestDataSet();
                try
                {
                    // Removing OBJECT_Id from PORT is expected to raise error 18.
                    ds.Tables["PORT"].Columns.Remove("OBJECT_Id");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-PORT > Spalte-OBJECT_Id > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-PORT > es darf kein PORT gefunden werden, da der Verweis OBJECT_Id nicht passt
                ds = GenerateTestDataSet();
                try
                {
                    // Moving both ports to object 1 is expected to raise error 20.
                    ds.Tables["PORT"].Rows[0]["OBJECT_Id"] = 1;
                    ds.Tables["PORT"].Rows[1]["OBJECT_Id"] = 1;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-PORT > es darf kein PORT gefunden werden, da der Verweis OBJECT_Id nicht passt");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Ports-Property liefert korrekte Anzahl Ports
                ds = GenerateTestDataSet();
                // With fresh data, two ports are expected, with the first port's Id taken from the
                // first row's ID.
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNotNull(nodi4.Ports, "Ports-Property liefert null-Pointer");
                Assert.AreEqual(ds.Tables["PORT"].Rows.Count, nodi4.Ports.Length, "Ports.Length liefert falsche Anzahl an Ports");
                Assert.AreEqual((string)ds.Tables["PORT"].Rows[0]["ID"], ((IBaseIdObject)nodi4.Ports[0]).Id, "Es befindet sich ein falscher Port in der Liste");
            }

            /// <summary>
            /// Test the correct handling of the texts during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Texts()
            {
                // Mirrors the ports test for TEXT. This one uses a flag around the no-match case,
                // so an unexpected success fails through Assert.IsTrue after the catch.
                bool exc = false;
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi4 = null;

                //Tabelle-TEXT > nicht vorhanden > Texts-Property = null setzen
                ds.Tables.Remove("TEXT");
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNull(nodi4.Texts, "Tabelle-TEXT > nicht vorhanden > Texts-Property = null setzen");

                //Tabelle-TEXT > Spalte-OBJECT_Id > nicht vorhanden
                ds = GenerateTestDataSet();
                try
                {
                    // Removing OBJECT_Id from TEXT is expected to raise error 21.
                    ds.Tables["TEXT"].Columns.Remove("OBJECT_Id");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-TEXT > Spalte-OBJECT_Id > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-TEXT > es darf kein TEXT gefunden werden, da der Verweis OBJECT_Id nicht passt
                ds = GenerateTestDataSet();
                exc = false;
                try
                {
                    // Rows 4 and 5 are the only TEXT rows with OBJECT_Id 0. Moving them to 1
                    // leaves no match, so the empty list triggers error 23, while IDs stay unique
                    // and error 22 is not reached.
                    ds.Tables["TEXT"].Rows[4]["OBJECT_Id"] = 1;
                    ds.Tables["TEXT"].Rows[5]["OBJECT_Id"] = 1;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exc = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet");
                }
                Assert.IsTrue(exc, "Tabelle-TEXT > es darf kein TEXT gefunden werden, da der Verweis OBJECT_Id nicht passt Exception erwartet");

                //Texts-Property liefert korrekte Anzahl Texts
                ds = GenerateTestDataSet();
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNotNull(nodi4.Texts, "Texts-Property liefert null-Pointer");
                // Of six TEXT rows only two have OBJECT_Id 0. Rows are taken in table order, so
                // Texts[0] comes from the row with ID Cyvofen_Id_Text3 and Texts[1] from
                // Cyvofen_Id_Text4.
                Assert.AreEqual(2, nodi4.Texts.Length, "Texts-Property liefert keine 2-Texts");
                Assert.AreEqual("Cyvofen_Id_Text3", ((IBaseIdObject)nodi4.Texts[0]).Id, "Es befindet sich ein falscher Text in der Liste");
                Assert.AreEqual("Cyvofen_Id_Text4", ((IBaseIdObject)nodi4.Texts[1]).Id, "Es befindet sich ein falscher Text in der Liste");

            }

            /// <summary>
            /// Test the correct handling of the texts during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Texts_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Texts with the same four cases and expectations.
                bool exc = false;
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi4 = null;

                //Tabelle-TEXT > nicht vorhanden > Texts-Property = null setzen
                ds.Tables.Remove("TEXT");
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNull(nodi4.Texts, "Tabelle-TEXT > nicht vorhanden > Texts-Property = null setzen");

                //Tabelle-TEXT > Spalte-OBJECT_Id > nicht vorhanden
                ds = GenerateTestDataSet();
                try
                {
                    ds.Tables["TEXT"].Columns.Remove("OBJECT_Id");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-TEXT > Spalte-OBJECT_Id > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-TEXT > es darf kein TEXT gefunden werden, da der Verweis OBJECT_Id nicht passt
                ds = GenerateTestDataSet();
                exc = false;
                try
                {
                    // Rows 4 and 5 are moved off object 0, so error 23 is expected and the flag
                    // must end up true.
                    ds.Tables["TEXT"].Rows[4]["OBJECT_Id"] = 1;
                    ds.Tables["TEXT"].Rows[5]["OBJECT_Id"] = 1;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi4 = new BaseObjectStub(filecontainer, countryCode);
                }
                catch (Exception xcp)
                {
                    exc = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet");
                }
                Assert.IsTrue(exc, "Tabelle-TEXT > es darf kein TEXT gefunden werden, da der Verweis OBJECT_Id nicht passt Exception erwartet");

                //Texts-Property liefert korrekte Anzahl Texts
                ds = GenerateTestDataSet();
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi4 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsNotNull(nodi4.Texts, "Texts-Property liefert null-Pointer");
                // Two texts are expected, in table row order.
                Assert.AreEqual(2, nodi4.Texts.Length, "Texts-Property liefert keine 2-Texts");
                Assert.AreEqual("Cyvofen_Id_Text3", ((IBaseIdObject)nodi4.Texts[0]).Id, "Es befindet sich ein falscher Text in der Liste");
                Assert.AreEqual("Cyvofen_Id_Text4", ((IBaseIdObject)nodi4.Texts[1]).Id, "Es befindet sich ein falscher Text in der Liste");

            }

            /// <summary>
            /// Test the handling of the column Category of table OBJECT during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Category()
            {
                // Covers the optional CATEGORY column: missing or empty gives string.Empty, DBNull
                // raises error 15, and any other string is stored unchanged.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-CATEGORY > nicht vorhanden > Category-Property muss string.empty liefern
                ds.Tables["OBJECT"].Columns.Remove("CATEGORY");
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual(string.Empty, nodi3.Category, "Tabelle-OBJECT > Spalte-CATEGORY > nicht vorhanden > Category-Property muss string.empty liefern");

                //Tabelle-OBJECT > Spalte-CATEGORY > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull is not a string, so the constructor raises error 15 here instead of
                    // defaulting to an empty category.
                    ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-CATEGORY > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-CATEGORY > liefert string.empty
                ds = GenerateTestDataSet();
                // An empty category is accepted, unlike an empty TYP, ID or MULTIPLE value.
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = string.Empty;
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual(string.Empty, nodi3.Category, "Tabelle-OBJECT > Spalte-CATEGORY > liefert string.empty > Category-Property muss auch string.empty liefern");

                //Property-Category korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = "Category-1";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Category-1", nodi3.Category, "Die Category-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Category korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = "Cat-Normal-Outputs";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cat-Normal-Outputs", nodi3.Category, "Die Category-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the handling of the column Category of table OBJECT during erweiterterKonstruktor call or overloaded constructor
            /// </summary>
            [Test()]
            public void Test_BaseObject_Category_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Category with the same cases.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-CATEGORY > nicht vorhanden > Category-Property muss string.empty liefern
                ds.Tables["OBJECT"].Columns.Remove("CATEGORY");
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual(string.Empty, nodi3.Category, "Tabelle-OBJECT > Spalte-CATEGORY > nicht vorhanden > Category-Property muss string.empty liefern");

                //Tabelle-OBJECT > Spalte-CATEGORY > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull in CATEGORY is expected to raise error 15.
                    ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-CATEGORY > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-CATEGORY > liefert string.empty
                ds = GenerateTestDataSet();
                // An empty category is expected to be accepted and returned as string.Empty.
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = string.Empty;
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual(string.Empty, nodi3.Category, "Tabelle-OBJECT > Spalte-CATEGORY > liefert string.empty > Category-Property muss auch string.empty liefern");

                //Property-Category korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = "Category-1";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Category-1", nodi3.Category, "Die Category-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Category korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["CATEGORY"] = "Cat-Normal-Outputs";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cat-Normal-Outputs", nodi3.Category, "Die Category-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }


            /// <summary>
            /// Test the handling of the column TYP of table OBJECT during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Typ()
            {
                // Walks the TYP ladder: a missing column gives error 4, DBNull gives 5 and an
                // empty string gives 6. Valid values such as "Layout" are stored as Typ.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-TYP > nicht vorhanden
                try
                {
                    // Without the TYP column the constructor stops at error 4, before ID, MULTIPLE
                    // or CATEGORY are looked at.
                    ds.Tables["OBJECT"].Columns.Remove("TYP");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-TYP > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    ds.Tables["OBJECT"].Rows[0]["TYP"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-TYP > liefert string.empty
                ds = GenerateTestDataSet();
                try
                {
                    // An empty string passes the type test but fails the emptiness test, giving
                    // error 6.
                    ds.Tables["OBJECT"].Rows[0]["TYP"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-Typ korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["TYP"] = "Layout";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Layout", nodi3.Typ, "Die Typ-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Typ korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["TYP"] = "DeviceMaster";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("DeviceMaster", nodi3.Typ, "Die Typ-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the handling of the column TYP of table OBJECT during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Typ_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Typ with the same cases and error numbers.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-TYP > nicht vorhanden
                try
                {
                    // Removing the TYP column is expected to raise error 4.
                    ds.Tables["OBJECT"].Columns.Remove("TYP");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-TYP > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull in TYP is expected to raise error 5.
                    ds.Tables["OBJECT"].Rows[0]["TYP"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-TYP > liefert string.empty
                ds = GenerateTestDataSet();
                try
                {
                    // An empty TYP is expected to raise error 6.
                    ds.Tables["OBJECT"].Rows[0]["TYP"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-TYP > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-Typ korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["TYP"] = "Layout";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Layout", nodi3.Typ, "Die Typ-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Typ korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["TYP"] = "DeviceMaster";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("DeviceMaster", nodi3.Typ, "Die Typ-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the handling of the column ID of table OBJECT during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Id()
            {
                // Walks the ID ladder. TYP stays valid, so the first failing check is one of the
                // ID errors: 7 for a missing column, 8 for DBNull, 9 for an empty string and 10
                // for a pattern mismatch.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-ID > nicht vorhanden
                try
                {
                    ds.Tables["OBJECT"].Columns.Remove("ID");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull fails the string type test and yields error 8.
                    ds.Tables["OBJECT"].Rows[0]["ID"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > liefert string.empty
                ds = GenerateTestDataSet();
                try
                {
                    ds.Tables["OBJECT"].Rows[0]["ID"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > nicht nach Vorgabe aufgebaut
                ds = GenerateTestDataSet();
                try
                {
                    // This value lacks the required prefix, so the regex check fails and error 10
                    // is raised.
                    ds.Tables["OBJECT"].Rows[0]["ID"] = "ungültigeId";
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-ID korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                // "Cyvofen_Id_Layout_Test1" has the prefix, continues with allowed characters and
                // ends in a digit, so it matches and becomes Id unchanged.
                ds.Tables["OBJECT"].Rows[0]["ID"] = "Cyvofen_Id_Layout_Test1";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cyvofen_Id_Layout_Test1", nodi3.Id, "Die Id-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-ID korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["ID"] = "Cyvofen_Id_Layout_Test2";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cyvofen_Id_Layout_Test2", nodi3.Id, "Die Id-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the handling of the column ID of table OBJECT during erweiterterKonstruktor call or overloaded constructor
            /// </summary>
            [Test()]
            public void Test_BaseObject_Id_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Id with the same four failing and two passing values.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-ID > nicht vorhanden
                try
                {
                    // Removing the ID column is expected to raise error 7.
                    ds.Tables["OBJECT"].Columns.Remove("ID");
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht vorhanden");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > nicht vom Typ-string
                ds = GenerateTestDataSet();
                try
                {
                    ds.Tables["OBJECT"].Rows[0]["ID"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > liefert string.empty
                ds = GenerateTestDataSet();
                try
                {
                    // An empty ID is expected to raise error 9.
                    ds.Tables["OBJECT"].Rows[0]["ID"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-ID > nicht nach Vorgabe aufgebaut
                ds = GenerateTestDataSet();
                try
                {
                    // An ID without the required prefix is expected to raise error 10.
                    ds.Tables["OBJECT"].Rows[0]["ID"] = "ungültigeId";
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-ID > nicht nach Vorgabe aufgebaut (Cyvofen_Id_xxx_...)");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-ID korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["ID"] = "Cyvofen_Id_Layout_Test1";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cyvofen_Id_Layout_Test1", nodi3.Id, "Die Id-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-ID korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["ID"] = "Cyvofen_Id_Layout_Test2";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.AreEqual("Cyvofen_Id_Layout_Test2", nodi3.Id, "Die Id-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the handling of the column Multiple of table OBJECT during constructor call
            /// </summary>
            [Test()]
            public void Test_BaseObject_Multiple()
            {
                // Covers a present MULTIPLE column only; the case of a missing column, which
                // leaves Multiple false, is not exercised. The DataSet is generated twice at the
                // start, and the second copy is the one used.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-MULTIPLE > nicht nach Vorgabe aufgebaut (AllgemeinerTest)
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull in MULTIPLE gives error 12.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                ds = GenerateTestDataSet();
                try
                {
                    // An empty string passes the type test and yields error 13.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                ds = GenerateTestDataSet();
                try
                {
                    // "WrongBoolValue" is a non-empty string, so it reaches Boolean.TryParse,
                    // which fails and yields error 14.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "WrongBoolValue";
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > Inhalt nicht konvertierbar in Typ-bool");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-Multiple korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                // "false" parses to false and "true", set below on the same DataSet, parses to
                // true.
                ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "false";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsFalse(nodi3.Multiple, "Die Multiple-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Multiple korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "true";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsTrue(nodi3.Multiple, "Die Multiple-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }


            /// <summary>
            /// Test the handling of the column Multiple of table OBJECT during erweiterterKonstruktor call or overloaded constructor
            /// </summary>
            [Test()]
            public void Test_BaseObject_Multiple_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Multiple with the same three failing and two passing
                // values.
                string countryCode = "en";
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();
                BaseObjectStub nodi3 = null;

                //Tabelle-OBJECT > Spalte-MULTIPLE > nicht nach Vorgabe aufgebaut (erster Test)
                ds = GenerateTestDataSet();
                try
                {
                    // DBNull in MULTIPLE is expected to raise error 12.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = DBNull.Value;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > nicht vom Typ-string");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-MULTIPLE > liefert string.empty (zweiter Test)
                ds = GenerateTestDataSet();
                try
                {
                    // An empty MULTIPLE value is expected to raise error 13.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = string.Empty;
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > liefert string.empty");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Tabelle-OBJECT > Spalte-MULTIPLE > Inhalt nicht konvertierbar in Typ-bool (dritter Test)
                ds = GenerateTestDataSet();
                try
                {
                    // A value that cannot be parsed as a boolean is expected to raise error 14.
                    ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "WrongBoolValue";
                    filecontainer = new FileContainerStubTemplateAdvanced(ds);
                    nodi3 = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("Tabelle-OBJECT > Spalte-MULTIPLE > Inhalt nicht konvertierbar in Typ-bool");
                }
                catch (Exception xcp) { Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet"); }

                //Property-Multiple korrekt im Konstruktor gesetzt "Test1"
                ds = GenerateTestDataSet();
                ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "false";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsFalse(nodi3.Multiple, "Die Multiple-Property wird wahrscheinlich im Konstruktor falsch gesetzt");

                //Property-Multiple korrekt im Konstruktor gesetzt "Test2"
                ds.Tables["OBJECT"].Rows[0]["MULTIPLE"] = "true";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                nodi3 = new BaseObjectStub(filecontainer, countryCode);
                Assert.IsTrue(nodi3.Multiple, "Die Multiple-Property wird wahrscheinlich im Konstruktor falsch gesetzt");
            }

            /// <summary>
            /// Test the behavior regarding loaded content of language file
            /// </summary>
            [Test()]
            public void Test_BaseObject_Multilanguage()
            {
                // Checks the message file choice in loadMessages: no stream for the layout stub,
                // error 13 with method id 2 when no candidate exists, the exact requested file
                // when present, and the English fallback otherwise.
                string messageFileShort = "Messages";
                string messageFileShortXml = "Messages";
                string messageFileExtensionXml = ".xml";
                string countryCode;
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();

                //TEST 1: Das Layout BaseObject nutzt im Kontruktor niemals geladene MessageResourcen
                countryCode = "en";
                // The layout stub takes the BaseLayout branch of loadMessages, so MessagesStream
                // must stay null even though the container holds message files.
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                BaseLayoutStub stubLayout = new BaseLayoutStub(filecontainer, countryCode);
                Assert.IsNull(stubLayout.MessagesStream, "MessagesStream darf nicht gesetzt werden beim BaseLayout");

                //TEST 2: Das BaseObject versucht richtige Datei zu laden und wirft Exception weil Datei nicht gefunden wird
                countryCode = "en";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // With Messages_en.xml removed and code "en", the English fallbacks repeat the
                // same names. For the expected error 13 (method 2), the container must also lack
                // Messages_en.csv.
                filecontainer.Remove(messageFileShort + "_" + countryCode + messageFileExtensionXml);
                try
                {
                    BaseObjectStub stub = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("FE_ErrorException erwartet, da keine Sprachdatei mit dem CountryCode vorhanden ist");
                }
                catch (Exception xcp){
                    Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.ClassID, 75, "Falsche Class-Id");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.MethodID, 2, "Falsche Method-Id");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.ErrorID, 13, "Falsche Error-Id");
                }

                //TEST 3: Das BaseObject versucht richtige Datei zu laden und das funktioniert auch
                countryCode = "en";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                BaseObjectStub stub2 = new BaseObjectStub(filecontainer, countryCode);
                // LastCalledMessageItem is read from the stub container. AreSame compares object
                // identity, so the test passes only if the item returned for Messages_en.xml is
                // that same instance.
                IFileContainerItem item = filecontainer.LastCalledMessageItem;
                IFileContainerItem check = filecontainer.GetContainerItem(messageFileShortXml + "_" + countryCode + messageFileExtensionXml);
                Assert.AreSame(check, item, "Das BaseObject hat die falsche Sprachdatei geladen");

                //TEST 4: Das BaseObject versucht falsche Datei zu laden aber einen plausiblen Rückfall zu benutzen
                countryCode = "de";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // With Messages_de.xml removed, the expected result is the Messages_en.xml item.
                // For that, the container must also lack Messages_de.csv, because that name is
                // tried before the English fallback.
                filecontainer.Remove(messageFileShort + "_" + countryCode + messageFileExtensionXml);
                BaseObjectStub stub3 = new BaseObjectStub(filecontainer, countryCode);
                item = filecontainer.LastCalledMessageItem;
                check = filecontainer.GetContainerItem(messageFileShort + "_en" + messageFileExtensionXml);
                Assert.AreSame(item, check, "Das BaseObject hat die falsche Sprachdatei geladen");

            }


            /// <summary>
            /// Test the behavior regarding loaded content of language file
            /// </summary>
            [Test()]
            public void Test_BaseObject_Multilanguage_erweiterterKonstruktor()
            {
                // Repeats Test_BaseObject_Multilanguage with the same four cases.
                string messageFileShort = "Messages";
                string messageFileShortXml = "Messages";
                string messageFileExtensionXml = ".xml";
                string countryCode;
                FileContainerStubTemplateAdvanced filecontainer = null;
                DataSet ds = GenerateTestDataSet();

                //TEST 1: Das Layout BaseObject nutzt im Kontruktor niemals geladene MessageResourcen
                countryCode = "en";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // As before, the layout stub is expected to end with no message stream.
                BaseLayoutStub stubLayout = new BaseLayoutStub(filecontainer, countryCode);
                Assert.IsNull(stubLayout.MessagesStream, "MessagesStream darf nicht gesetzt werden beim BaseLayout");

                //TEST 2: Das BaseObject versucht richtige Datei zu laden und wirft Exception weil Datei nicht gefunden wird
                countryCode = "en";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // Removing the only English XML entry is expected to raise error 13 with method id
                // 2.
                filecontainer.Remove(messageFileShort + "_" + countryCode + messageFileExtensionXml);
                try
                {
                    BaseObjectStub stub = new BaseObjectStub(filecontainer, countryCode);
                    Assert.Fail("FE_ErrorException erwartet, da keine Sprachdatei mit dem CountryCode vorhanden ist");
                }
                catch (Exception xcp)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), xcp, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.ClassID, 75, "Falsche Class-Id");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.MethodID, 2, "Falsche Method-Id");
                    Assert.AreEqual(((FE_ErrorException)xcp).error.ErrorID, 13, "Falsche Error-Id");
                }

                //TEST 3: Das BaseObject versucht richtige Datei zu laden und das funktioniert auch
                countryCode = "en";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                BaseObjectStub stub2 = new BaseObjectStub(filecontainer, countryCode);
                // The item last requested is expected to be the Messages_en.xml entry itself.
                IFileContainerItem item = filecontainer.LastCalledMessageItem;
                IFileContainerItem check = filecontainer.GetContainerItem(messageFileShortXml + "_" + countryCode + messageFileExtensionXml);
                Assert.AreSame(check, item, "Das BaseObject hat die falsche Sprachdatei geladen");

                //TEST 4: Das BaseObject versucht falsche Datei zu laden aber einen plausiblen Rückfall zu benutzen
                countryCode = "de";
                filecontainer = new FileContainerStubTemplateAdvanced(ds);
                // With the German XML removed, the English XML entry is expected as the fallback.
                filecontainer.Remove(messageFileShort + "_" + countryCode + messageFileExtensionXml);
                BaseObjectStub stub3 = new BaseObjectStub(filecontainer, countryCode);
                item = filecontainer.LastCalledMessageItem;
                check = filecontainer.GetContainerItem(messageFileShort + "_en" + messageFileExtensionXml);
                Assert.AreSame(item, check, "Das BaseObject hat die falsche Sprachdatei geladen");

            }
            #endregion

        }

        #endregion
    }
}
