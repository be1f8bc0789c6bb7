using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;


namespace Cyvofen.Core.Message
{
    #region Documentation
    /// <summary>
    /// Designed to maintain a database or repository of Message-Ids and messages.
    /// A message-Id is uniquely combined with a message.
    /// Data-tables are used to save meassages. Message-Ids are prefixed
    /// with patterns for distinct categorizing.
    /// </summary>
    /// <remarks>
    /// Supports handling of messages sorted by categories and uniquely available by message-ids.
    /// Design
    /// The main idea of this approach is simplifying the process of error tracking
    /// and debugging. It is possible to use this kind of error handling mechanism to
    /// prevent errors occure again.
    /// </remarks>
    #endregion
    
    [Serializable]
    public class Messages : iMessages
    {
        /// <summary>
        /// globally shared message instance
        /// </summary>
        public static iMessages Global;

        // message class id
        [NonSerialized]
        private ErrorConfig _EC =
          new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.FCoreLib.xml"),
                                                                                    "FCoreLib",
                                                                                    16);
        
        /// <summary>
        /// contains all messages in a dataset
        /// ever category inside its own datatable
        /// </summary>
        private DataSet _MessageDataSet;

        /// <summary>
        /// contains those language names supported by the message xml file
        /// key    : Cyvofen_Language_
        /// value  : multilanguage value
        /// </summary>
        private Dictionary<string, string> _LanguageNames = new Dictionary<string, string>();

        /// <summary>
        /// The pattern is not anchored, so it only needs to appear somewhere in the ID. Both the
        /// part after "Cyvofen_Id_" and the part after the separator need at least one letter or
        /// digit, so "Cyvofen_A_b" fails.
        /// </summary>
        private const string _MessageIdPattern = @"Cyvofen_Id_[A-Za-z0-9]+[_-][A-Za-z0-9]+";
        /// <summary>
        /// For "Cyvofen_Id_Builder_c" this matches "Cyvofen_Id_Builder", because the character
        /// class stops at the underscore. That match is the category.
        /// </summary>
        private const string _CategoryPattern = @"Cyvofen_Id_[A-Za-z0-9]+";


        #region Initialization

        /// <summary>
        /// initialize the core message class used to save messages
        /// </summary>
        public Messages()
        {
            this._MessageDataSet = new DataSet();
        }
        #endregion

        private void addData(Dictionary<string, string> dictMessages)
        {
            int      rowIdx = 0;
            string   msgId;
            string   msg;
            string   categoryName;

            foreach(var keyvalue in dictMessages)
            {
                ++rowIdx;
                msgId = keyvalue.Key;
                msg   = keyvalue.Value;

                // The ID is checked before its category is taken from it, so
                // getCategoryFromMessageId never gets an ID that has no category part.
                this.validateMessageIdFormat(msgId);

                categoryName = this.getCategoryFromMessageId(msgId);

                // Dann prüfen, ob Category vorhanden ist
                if (!this._MessageDataSet.Tables.Contains(categoryName))
                {
                    // Categories are created the first time an ID needs one, so the dataset only
                    // holds tables that have at least one message.
                    this.createCategoryTable(categoryName);
                }

                // Prüfung ob Message schon vorhanden ist
                if (this._MessageDataSet.Tables[categoryName].Rows.Find(msgId) == null)
                {
                    this.insertMessageToCategoryTable(msgId, msg, categoryName);  // dann neue Msg hinzufügen
                }
                else
                {
                    throw new FE_ErrorException(
                    new Error(this._EC, 1, 13, new string[]{msgId}));
                }
            } // foreach
        }


        /// <summary>
        /// adds messages from a semicolon separated text stream
        /// </summary>
        /// <param name="messageStream">stream containing the csv data</param>
        public void AddCSV(Stream messageStream)
        {
            try
            {
                var sr = new StreamReader(messageStream, Encoding.UTF8);
                var text = sr.ReadToEnd();

                string delimiter;

                // The delimiter is picked by the first pattern found, in this order. A text that
                // mixes line-break styles is split on one style only, and the other breaks stay
                // inside the fields.
                if (text.Contains("\r\n")) 
                    delimiter = "\r\n";
                else if (text.Contains("\n\r")) 
                    delimiter = "\n\r";
                else if (text.Contains("\n")) 
                    delimiter = "\n";
                else 
                    throw new NotImplementedException("Kein Trennzeichen erkannt");

                var lines = Regex.Split(text, delimiter);
                var headers = Regex.Split(lines[0], ";");
                
                if (headers.Contains("Message_Id") && headers.Contains("Message"))
                {
                    int msgIdPos = -1;
                    int msgPos = -1;
                    var colCount = headers.Count();
                    int i;

                    for (i = 0; i < colCount; i++)
                    {
                        if (headers[i].Equals("Message_Id")) msgIdPos = i;
                        if (headers[i].Equals("Message")) msgPos = i;
                    }

                    var dictMessages = new Dictionary<string, string>();
                    for (var row = 1; row < lines.Count(); row++)
                    {
                        // Empty lines, such as a blank line or the empty element that a trailing
                        // line break leaves after the split, are skipped here.
                        if (String.IsNullOrEmpty(lines[row])) continue;

                        var line = Regex.Split(lines[row], ";");

                        // A row with fewer fields than the header throws IndexOutOfRangeException
                        // here, which ends as error 999.
                        string key = line[msgIdPos];
                        string value = line[msgPos];
                        // The file format has no quoting, so a line break inside a message is
                        // written as the marker $CRLF$ and turned back into CR LF here.
                        value = value.Replace("$CRLF$", "\r\n");

                        dictMessages.Add(key, value);
                    }

                    // addData runs only after the whole file has parsed, so a parse error adds
                    // nothing. A bad ID or a duplicate found inside addData still leaves the
                    // earlier entries of this file in the dataset.
                    this.addData(dictMessages);
                }
                else
                {
                    throw new NotImplementedException();
                }

            }
            catch (Exception)
            {
                // Every failure in this method, including the NotImplementedException for a
                // missing line break or missing header, surfaces as this one error, so the
                // original cause is lost.
                throw new FE_ErrorException(new Error(this._EC, 1, 999));
            }            
        }



        /// <summary>
        /// adds messages to the default messages datatable
        /// </summary>
        public void Add(Stream messageStream)
        {
            // Read XML-Stream to temporary dataset
            DataSet tempDataSet = readInputStreamToTempDataset(messageStream);

            // Prüfen, daß zwei relevante Tabellen vorhanden sind "Cell" und "Data" 
            string[] requiredTableNames = { "Data", "Cell" };
            checkForRequiredDatatables(tempDataSet, requiredTableNames);
            
            // in Cell nach der Spalte Message_Id suchen können
            int posMessageId = findIndexOfColumn(tempDataSet, "Message_Id");
            // in Cell nach der Spalte Message suchen können
            int posMessage = findIndexOfColumn(tempDataSet, "Message");
            // Readin data from temporary dataset
            // key(Message_id) und value(Message) in das temp. ds mit den zwei notwenigen tabellen
            Dictionary<string, string> dictMessages = readMessagesFromTemporaryDataSet(tempDataSet, posMessageId, posMessage);
            // add data from temporary dataset to _MessageDataSet
            addData(dictMessages);
        }


        /// <summary>
        /// adds messages to the default messages datatable
        /// </summary>
        /// <param name="pathAndFileName">path and filename of xml datafile</param>
        /// <exception cref="FE_ErrorException">raised if file not exist of invalid parameter</exception>
        public void Add(string pathAndFileName)
        {
            // Empty and missing paths give the same error ID, so the caller cannot tell them
            // apart.
            if (pathAndFileName == null || pathAndFileName == String.Empty)
            {
                throw new FE_ErrorException(new Error(this._EC, 1, 1 ));
            }
            
            if (System.IO.File.Exists(pathAndFileName))
            {
                using (var fileStream = new FileStream(pathAndFileName, FileMode.Open, FileAccess.Read))
                {
                    this.Add(fileStream);
                    // Close inside using is redundant but harmless, since Dispose closes the
                    // stream again.
                    fileStream.Close();
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(this._EC, 1, 1 ));
            }
        }


        /// <summary>
        /// gets or sets the string containing the current language country-code
        /// </summary>
        public string CountryCode { get; set; }


        /// <summary>
        /// language values from xml file, assigned to its language name
        /// </summary>
        public Dictionary<string, string> LanguageNames
        {
            get { return this._LanguageNames; }
        }


        private void validateMessageIdFormat(string messageId)
        {
            var msgIdRegex = new Regex(_MessageIdPattern);
            if (!msgIdRegex.IsMatch(messageId))
            {
                throw new FE_ErrorException(new Error(this._EC,1,19,messageId));
            }
        }


        private void insertMessageToCategoryTable(string messageId, string message, string category)
        {
            try
            {
                var dataRow = this._MessageDataSet.Tables[category].NewRow();
                dataRow["Message_Id"] = messageId;
                dataRow["Message"]    = message;
                this._MessageDataSet.Tables[category].Rows.Add(dataRow);
            }
            catch (Exception ex)
            {
                throw new FE_ErrorException(new Error(this._EC, 1, 21, ex.Message));
            }
        }


        private void createCategoryTable(string category)
        {
            try
            {
                this._MessageDataSet.Tables.Add(category);

                this._MessageDataSet.Tables[category].Columns.Add("Message_Id");
                {
                    //setting primary key
                    var columnsPrimaryKey = new DataColumn[1];
                    columnsPrimaryKey[0] = this._MessageDataSet.Tables[category].Columns["Message_Id"];
                    // The key makes IDs unique per table and is what Rows.Find in addData and Get
                    // uses. Removing it makes Find throw.
                    this._MessageDataSet.Tables[category].PrimaryKey = columnsPrimaryKey;
                }

                this._MessageDataSet.Tables[category].Columns.Add("Message");
            } 
            catch (Exception ex)
            {
                throw new FE_ErrorException(new Error(this._EC, 1, 20, ex.Message));
            }
        }


        private string getCategoryFromMessageId(string messageId)
        {
            var categoryRegex = new Regex(_CategoryPattern);
            // Match returns an empty string when nothing matches. Get can pass such an ID, finds
            // no table with that name, and returns the NO_MSG text.
            string retCategory = categoryRegex.Match(messageId).Value; // kommt i.d.R. so was wie Cyvofen_Id_Category raus
            return retCategory;
        }


        /// <summary>
        /// Reads message(s) from temporary dataset and bring it to an dictionary
        /// </summary>
        /// <remarks>
        /// The xmlDataSet have to have following structure:
        /// one row: [Message_Id, Message]
        /// This can be placed anywhere in the "Data"-DataTable.
        /// Column "Data_Text": contains the data e.g. "Message_Id" or the message text
        /// It is not an requirement that the data columns follows each other. 
        /// They can have unused columns between them.
        /// For instance:
        /// ** ** Message_ID ** ** Message **
        /// </remarks>
        private Dictionary<string, string> readMessagesFromTemporaryDataSet(DataSet tempDataSet, int posMessageId, int posMessage)
        {
            var dict = new Dictionary<string, string>();
            string messageId = null;
            string message = null;
            // Datastruktur Daten aus den Tabellen Data&Cell
            // referenziert mit CellId
            // Ziehen der Tabellen aus dem DataSet, hinter dem Tooltipp (+) bekommt man anderen
            // namen, beispiel: "Cell (1)"
            DataTable tableCell = tempDataSet.Tables["Cell"];
            DataTable tableData = tempDataSet.Tables["Data"];

            int numOfMessageDataPerRow = this.getNumOfInputColumns(tableCell);
            var hasIndex = tableCell.Columns.Contains("Index");

            int lastRowId = 0; /// Speicherung der ausgelesenen RowId der vorherigen Zeile
            /// Speicherung der einzelnen Daten in einer Message
            var datasInUse = new List<int>();
            /// Gehe Alle Zeilen in der Tabelle Cell durch
            foreach (DataRow rowCell in tableCell.Rows)
            {
                /// Holen der RowId der nächsten Zeile
                var rowIdNext = Int32.Parse(rowCell["Row_Id"].ToString());
                // Cell rows come grouped by Row_Id, so a change of Row_Id means the previous row
                // is complete and its message can be built from the collected cell IDs.
                if (rowIdNext != lastRowId)
                {
                    /// Bei einem Zeilenwechsel die Nachricht der vorherigen Zeile zusammenbauen
                    messageId = this.getFieldFromTableData(tableData, datasInUse, posMessageId);
                    message = this.getFieldFromTableData(tableData,  datasInUse, posMessage);
                    
                    // lastRowId is still 0 while the header row is being closed, so the header
                    // row, "Message_Id" and "Message" itself, is never added as a message.
                    if (messageId != null && message != null && lastRowId != 0)
                    {
                        try
                        {
                            // A duplicate ID inside one stream is reported here with method 3. A
                            // duplicate against messages loaded earlier is caught later in
                            // addData.
                            dict.Add(messageId, message);
                        }
                        catch(ArgumentException) 
                        {
                            // Key ist schon vorhanden
                            throw new FE_ErrorException(new Error(this._EC, 3, 18, new List<string>(){messageId}));  
                        }
                    }

                   datasInUse.Clear();
               }

               
                    // Wenn das Feld Index innerhalb der Cell-Daten vorhanden ist
                if (hasIndex)
                {
                    var indexCurrent = rowCell["Index"].ToString();
                    if(indexCurrent.Length > 0)
                    {
                        var indexCurrentInt = Int32.Parse(indexCurrent);

                        // Index is 1-based and is set only on a cell that follows a skipped cell.
                        // With Message_Id at position 0, an Index of 2 means the cell after the ID
                        // was left out, so positions in this row no longer line up with the
                        // header.
                        if (indexCurrentInt - 1 == posMessageId + 1) // weil der index in der xml-datei bei 1 startet, und nicht bei 0!
                        {
                            throw new FE_ErrorException(new Error(this._EC, 1, 18));
                        }
                        if (indexCurrentInt - 1 == posMessage + 1)
                        {
                            throw new FE_ErrorException(new Error(this._EC, 2, 18));
                        }
                    }
                }
                
                /// Auslesen des Daten-Zell-Ids
                ///
                /// Ausgelesenes CellIds adden
                ///
                var cellIdCurrent = Int32.Parse(rowCell["Cell_Id"].ToString());
                // The list position of each cell ID is its column position in the row, as long as
                // no cell was skipped. getFieldFromTableData depends on that.
                datasInUse.Add(cellIdCurrent);

                // Row_Id is assumed never to go down. A row that comes back after another row is
                // treated as a new row.
                lastRowId = rowIdNext;
            } //foreach rows
            
            /// Verarbeitung der Nachricht der letzten Zeile
            messageId = this.getFieldFromTableData(tableData,  datasInUse, posMessageId);
            message   = this.getFieldFromTableData(tableData,  datasInUse, posMessage);
            
            if (messageId != null && message != null && lastRowId != 0)
            {
                // Unlike the call inside the loop, a duplicate here raises a raw
                // ArgumentException, not an FE_ErrorException.
                dict.Add(messageId, message);
            }

            return dict;
        }


        private string getFieldFromTableData(DataTable tableData, List<int> cellIds, int positionOfField)
        {
            string ret = null;
            int theCellId = -1;

            try 
            {            
                // A row with fewer cells than positionOfField + 1 lands here, e.g. a row holding
                // only an ID when the message is expected at position 1.
                theCellId = cellIds.ElementAt(positionOfField);
            }
            catch (ArgumentOutOfRangeException) 
            {
                // ermittlung von Data_id über cellIds[posMessageId(bzw posMessage)] ist daneben gegangen...
                throw new FE_ErrorException(new Error(this._EC, 1, 23));  
            }

            // This finds a row only because readInputStreamToTempDataset made Cell_Id the primary
            // key of Data. A null result means the cell has no Data_Text entry.
            var rowTemp = tableData.Rows.Find(theCellId);
            
            if (rowTemp != null)
            {
                ret = rowTemp["Data_Text"].ToString();
            }
            return ret;
        }


        /// <summary>
        /// Counts the leading cells with Row_Id 0, which gives the number of header columns. It
        /// relies on the same ordering as findIndexOfColumn.
        /// </summary>
        private int getNumOfInputColumns(DataTable tableCell)
        {
            int ret = 0;
            foreach(DataRow rowTmp in tableCell.Rows)
            {
                int rowIdTmp = Int32.Parse(rowTmp["Row_Id"].ToString());
                if(rowIdTmp > 0)
                {
                    break;
                }
                ret++;
            }
            return ret;
        }


        /// <summary>
        /// Returns the Cell_Id of the header cell whose text equals headerName. That ID can serve
        /// as a column position only because the header row is row 0 and its Cell_Ids count up from
        /// 0.
        /// </summary>
        private int findIndexOfColumn(DataSet tempDataSet, string headerName)
        {
            DataTable tableCell = tempDataSet.Tables["Cell"]; 
            DataTable tableData = tempDataSet.Tables["Data"]; 

            var maximalCellId = -1;
            foreach (DataRow rowTmp in tableCell.Rows)
            {
                try
                {
                    // The loop assumes the rows of row 0 come first in Cell, since it stops at the
                    // first row with a higher Row_Id.
                    int rowIdTemp = Int32.Parse(rowTmp["Row_Id"].ToString());

                    /// nur alle Cell-Id in Reihe 0 durchgehen
                    if (rowIdTemp > 0)
                        break;

                    int cellIdTmp = Int32.Parse(rowTmp["Cell_Id"].ToString());

                    /// maximale zellId zum "auszählen" der größtmöglichen Zelle auf einer Zeile
                    if (maximalCellId < cellIdTmp)
                        maximalCellId = cellIdTmp;
                }
                catch (Exception exc)
                {
                    throw new FE_ErrorException(new Error(this._EC, 1, 17, exc.Message));
                }
            }

            foreach (DataRow rowTmp in tableData.Rows)
            {
                try 
                {
                    int cellIdTmp = Int32.Parse(rowTmp["Cell_Id"].ToString());

                    // The search ends once Cell_Id passes the largest header cell, so only
                    // header-row text can match. This relies on Data being ordered by Cell_Id.
                    if (cellIdTmp > maximalCellId) // Bei der Tabelle "Data" ist die Reihe B nicht bekannt, dort wird bis zur länge der A-Reihe durchgegangen
                    {
                        break;
                    }

                    string tempDataText = rowTmp["Data_Text"].ToString();
                    if (headerName == tempDataText)
                    {
                        return cellIdTmp;
                    }
                }
                catch (Exception exc) 
                {
                    throw new FE_ErrorException(new Error(this._EC, 2, 17, exc.Message));
                }
            }
            // Nach dem Durchsuchen ist kein entsprechender Index gefunden worden
            throw new FE_ErrorException(new Error(this._EC, 3, 17));
        }


        private void checkForRequiredDatatables(DataSet tempDataSet, string[] tableNames)
        {
            foreach(string name in tableNames.ToArray())
            {
                if (tempDataSet.Tables.Contains(name) == false)
                {
                    throw new FE_ErrorException(new Error(this._EC, 2, 10));
                }
            }
        }


        private DataSet readInputStreamToTempDataset(Stream messageStream)
        {
            var tempDS = new DataSet("TempDataSet");
            try
            {
                // The stream is rewound so that one just written to, e.g. a MemoryStream after
                // WriteXml, is read from its start. A stream that cannot seek fails here with
                // error 15.
                messageStream.Position = 0;
                tempDS.ReadXml(messageStream);
                // Basis
                // => Neue DataSet erstellen die aus dem Inputstrom befüllt wird
                //       (Funktionieren der der Methode müssen die Table `Data` und `Cell`
                //        mit (Spalten:`Cell_Id`,`Data_Text`) bzw. (Spalten:`Cell_Id`,`Row_Id`)

                // erstmal die Primary keys für die dataSets
                {
                    var dataPkCols = new DataColumn[1];
                    // Without these keys, Rows.Find in getFieldFromTableData cannot look up by
                    // Cell_Id. A missing table gives a NullReferenceException, reported as error
                    // 15, before checkForRequiredDatatables runs.
                    dataPkCols[0] = tempDS.Tables["Data"].Columns["Cell_Id"];
                    tempDS.Tables["Data"].PrimaryKey = dataPkCols;
                }

                {
                    var cellPkCols = new DataColumn[1];
                    cellPkCols[0] = tempDS.Tables["Cell"].Columns["Cell_Id"];
                    tempDS.Tables["Cell"].PrimaryKey = cellPkCols;
                }
            }
            catch (Exception exc)
            {
                throw new FE_ErrorException(new Error(this._EC, 1, 15, exc.Message));
            }
            return tempDS;
        }

        /// <summary>
        /// get the message by message id
        /// the result depends on the language, so the right categoryfile have to be read first
        /// message-id format: categoryname_idname_msg   (Cyvofen_Id_MessageIdCat_MessageIdName)
        /// </summary>
        /// <param name="msgId">string containing the message id</param>
        /// <remarks>message-id format: categoryname_idname_msg   (Cyvofen_Id_MessageIdCat_MessageIdName)</remarks>
        public string Get(string msgId)
        {
            string retVal;

            // An unknown ID does not throw. The caller gets "NO_MSG " plus the ID, e.g. "NO_MSG
            // Cyvofen_Id_A_x".
            retVal = "NO_MSG "+msgId;
            string category = this.getCategoryFromMessageId(msgId);
            if (this._MessageDataSet.Tables.Contains(category)) {
                DataRow row = this._MessageDataSet.Tables[category].Rows.Find(msgId);
                if (row != null) {
                    retVal = (string)row["Message"];
                }
            }

            return retVal;
        }


        /// <summary>
        /// replace ticks with messageparameters
        /// </summary>
        /// <param name="sourceString"> Message with Params</param>
        /// <param name="insertList">Ersetzung der Platzhalter(Params) mit den übergebenen Strings</param>
        /// <returns>the message with all placeholders replaced</returns>
        /// <exception cref="FE_ErrorException">throw exception if number of parameters are wrong</exception>
        public string InsertParameterToString(string sourceString, List<string> insertList)
        {
            // Placeholders are replaced in list order, %0 first. Every list entry must have a
            // placeholder, or error 1 is thrown. Example: four entries and the text "Hallo %0 geht
            // %1 dir %3 %2 ?" give "Hallo Test geht es dir heute gut ?".
            for (int i = 0; i < insertList.Count; i++)
            {
                // Wenn Ersetzungswunsch  mit der Message konsistent ist 
                if (Regex.IsMatch(sourceString, "%" + i))
                {
                    //  sourcString vorher wird neu rausgehauen mit der 1. RegEx und der entsprechen Stelle mit der
                    //  übergebenen message in der Liste ersetzt
                    sourceString = Regex.Replace(sourceString, "%" + i, insertList[i]);
                }
                else     
                {
                    // Fehler, versucht einen Platzhalter zu ersetzen, der nicht definiert ist
                    throw new FE_ErrorException(new Error(this._EC,1,10));
                }
            }

            // Wenn nach den ersetzungen noch variable Werttwünsche da sind
            if (Regex.IsMatch(sourceString,"%[0-9]"))  // bestehen nach Inster Noch welche,....
            {
                // exception noch mehr Message als auch einsetzung vorhanden....
                throw new FE_ErrorException(new Error(_EC, 2, 10)); 
            }
            else // Satz Validiert Rückgabe des neuen Strings
            {
                return sourceString;
            }
        }


        #region UnitTest TestClass_Messages 
        [TestFixture]
        private class TestClass_Messages
        {
            // return DataSet containing messages
            // /// define position where one ignore column is.
            // /// dataset is used to test add(Stream) function
            private static DataSet generateTestDataSet(string[] messages, int columns, int missingColumn)
            {
                // generate testdata
                DataSet myDS = new DataSet();

                { /// Datatable Cell erstellen
                    var myDTCell = new DataTable("Cell");
                    myDTCell.Columns.Add("Cell_Id", typeof(int));
                    myDTCell.Columns.Add("Row_Id", typeof(int));
                    if (missingColumn != -1)
                    {
                        myDTCell.Columns.Add("Index", typeof(int));
                    }
                    myDS.Tables.Add(myDTCell);
                }

                {   /// Datatable Data erstellen
                    var myDTData1 = new DataTable("Data");
                    myDTData1.Columns.Add("Data_Text", typeof(string));
                    myDTData1.Columns.Add("Cell_Id", typeof(int));
                    myDS.Tables.Add(myDTData1);
                }

                int rowId=0;
                int colId=0;
                for (int data = 0; data < messages.Count(); data++)
                {
                    if (missingColumn == data)
                    {
                        colId++;
                        if (colId == columns)    // vorheriger Wert = Columns-1
                        {
                            colId = 0;
                            rowId++;
                            // dann wird keine Spalte Index hinzugefügt
                            myDS.Tables["Cell"].Rows.Add( data, rowId );
                        }
                        else if(colId + 1 <= columns)
                        {
                            // wurde schon um eins hoch gezählt
                            myDS.Tables["Cell"].Rows.Add( data, rowId, colId+1 );
                        }
                        else
                        {
                            // dann wird keine Spalte Index hinzugefügt
                            // es wird auch keine Zähler für die Spalten hoch gezählt
                            myDS.Tables["Cell"].Rows.Add( data, rowId );
                        }
                    }
                    else
                    {
                        myDS.Tables["Cell"].Rows.Add( data, rowId);  // kein Index in der Cell Tabelle
                    }

                    myDS.Tables["Data"].Rows.Add( messages[data], data );

                    colId++;
                    if (colId == columns)    // vorheriger Wert = Columns-1
                    {
                        colId = 0;
                        rowId++;
                    }
                }
                
                return myDS;
            }

            [Test()]
            public void Test_Messages()
            {
                /// erstelle zwei MessagesClassen
                var ms = new Messages();
                // A second instance checks that messages added to one instance are not seen by
                // another.
                var msStatic = new Messages();  // _MessageDataSet darf nicht statisch sein, daher getrennte Instanzen

                // Wenn Datenset immer anders organisiert wird, muß der Test Angepasst  werden
                string[] myDSRaw = new string[]{ "Message_Id", "Message", "Dummy", "Dummy",
                                                  "Cyvofen_Id_A_a", "message_a", "Dummy", "Dummy"};

                // Erstellen der Testdatei
                DataSet myDS = generateTestDataSet(myDSRaw, 4, -1); /// Anzahl der Felder bleibt gleich, in der Message_Id Spalte ist kein Fehler

                MemoryStream myDSStream = new MemoryStream();
                myDS.WriteXml(myDSStream);

                /// Hinzufügen in die Datenklasse
                ms.Add(myDSStream);

                // Soll im Datenset vorhanden sein
                string myMessageOut = ms.Get("Cyvofen_Id_A_a");
                Assert.AreEqual("message_a", myMessageOut, "Message wurde nicht hinzugefügt");
                
                //§§ Pruefung der Statik - 
                myMessageOut = msStatic.Get("Cyvofen_Id_A_a");
                // Soll nicht im static vorhanden sein
                Assert.AreEqual("NO_MSG Cyvofen_Id_A_a", myMessageOut, "Message gefunden, DataSet darf nicht statisch sein");
            }


            [Test()]
            public void Test_Add_Stream()
            {
                var messageClass = new Messages();
               
                string[] testdataRaw1 = new string[]{ "Message_Id", "Message", "Dummy", "Dummy",
                                                      "Cyvofen_Id_A_a", "message_a", "Dummy", "Dummy", 
                                                      "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                                      "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                                      "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                DataSet testDataset1 = generateTestDataSet(testdataRaw1, 4, -1);

                MemoryStream streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);

                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception)
                {
                    Assert.Fail("Es darf keine Exception geben");
                }
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Count == 3, "Es wurden zu viele oder zu wenige Kategorien erstellt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_A"), "DataTable für die Kategorie Cyvofen_Id_A fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_B"), "DataTable für die Kategorie Cyvofen_Id_B fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_C"), "DataTable für die Kategorie Cyvofen_Id_C fehlt" );
                Assert.AreEqual( "message_a", messageClass.Get("Cyvofen_Id_A_a"), "Message nicht gefunden" );
                Assert.AreEqual( "message_b", messageClass.Get("Cyvofen_Id_A_b"), "Message nicht gefunden" );
                Assert.AreEqual( "message_c", messageClass.Get("Cyvofen_Id_B_c"), "Message nicht gefunden" );
                Assert.AreEqual( "message_d", messageClass.Get("Cyvofen_Id_C_d"), "Message nicht gefunden" );

                // Prüfung ob ein Message-Key doppelt vorkommen darf
                // =>  Dürfen nicht !!!
                //     return zurückgeworfen
                try
                {
                    // The stream was already read to its end, but Add rewinds it, so the same
                    // messages are added again and the duplicate check fires.
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da es doppelte Cyvofen_Ids gibt");
                }


                // =============================================================
                // 2.) Tested den Stream, der kein `Data`-table hat
                // ==> Exception Erwartet
                messageClass = new Messages();
                testDataset1 = generateTestDataSet(testdataRaw1, 4, -1);
                testDataset1.Tables.Remove("Data");
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);

                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da im Stream Daten der Tabelle >Data< fehlen");
                }


                // =============================================================
                // 3.) Tested den Stream, der kein `Cell`-table hat
                // ==> Exception Erwartet
                messageClass = new Messages();
                testDataset1 = generateTestDataSet(testdataRaw1, 4, -1);
                testDataset1.Tables.Remove("Cell");
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);

                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da im Stream Daten der Tabelle >Cell< fehlen");
                }


                // =============================================================
                // 4.) Tested den Stream, der zusätzliche Spalten zwischen den Datenspalten hat
                // ==> Kein Exception erwartet
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Dummy", "Message_Id", "Dummy", "Message", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_a", "Dummy", "message_a", "Dummy", "Dummy", 
                                             "Cyvofen_Id_A_b", "Dummy", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "Dummy", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "Dummy", "message_d", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 5, -1);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);

                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception)
                {
                    Assert.Fail("Es darf keine Exception geben");
                }
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Count == 3, "Es wurden zu viele oder zu wenige Kategorien erstellt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_A"), "DataTable für die Kategorie Cyvofen_Id_A fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_B"), "DataTable für die Kategorie Cyvofen_Id_B fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_C"), "DataTable für die Kategorie Cyvofen_Id_C fehlt" );
                Assert.AreEqual( "message_a", messageClass.Get("Cyvofen_Id_A_a"), "Message nicht gefunden" );
                Assert.AreEqual( "message_b", messageClass.Get("Cyvofen_Id_A_b"), "Message nicht gefunden" );
                Assert.AreEqual( "message_c", messageClass.Get("Cyvofen_Id_B_c"), "Message nicht gefunden" );
                Assert.AreEqual( "message_d", messageClass.Get("Cyvofen_Id_C_d"), "Message nicht gefunden" );


                // =============================================================
                // 5.) Tested den Stream, der en feld zwischendrin hat
                // ==> Kein Exception erwartet
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message_Id", "Message", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_a", "message_a", "Dummy", 
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_Builder_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, 7);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);

                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception)
                {
                    Assert.Fail("Es darf keine Exception geben");
                }
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Count == 3, "Es wurden zu viele oder zu wenige Kategorien erstellt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_A"), "DataTable für die Kategorie Cyvofen_Id_A fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_Builder"), "DataTable für die Kategorie Cyvofen_Id_B fehlt" );
                Assert.IsTrue( messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_C"), "DataTable für die Kategorie Cyvofen_Id_C fehlt" );
                Assert.AreEqual( "message_a", messageClass.Get("Cyvofen_Id_A_a"), "Message nicht gefunden" );
                Assert.AreEqual( "message_b", messageClass.Get("Cyvofen_Id_A_b"), "Message nicht gefunden" );
                Assert.AreEqual( "message_c", messageClass.Get("Cyvofen_Id_Builder_c"), "Message nicht gefunden" );
                Assert.AreEqual( "message_d", messageClass.Get("Cyvofen_Id_C_d"), "Message nicht gefunden" );



                // =============================================================
                // 6.)  Tested den Stream, der kein Message_Id
                // ==> Exception erwartet (Exception vom Typ>FE_ErrorException<)
                // dann fehlt der index
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message", "Dummy", "Dummy", 
                                             "Cyvofen_Id_A_a", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, 0);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);
                
                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da eine Message fehlt");
                }


                // =============================================================
                // 7.)  Tested den Stream, der kein Message
                // ==> Exception erwartet (Exception vom Typ>FE_ErrorException<)
                // dann fehlt der index
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message_Id", "Dummy", "Dummy", 
                                             "Cyvofen_Id_A_a", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, 1);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);
                
                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da eine Message fehlt");
                }


                // =============================================================
                // 8.)  Tested den Stream, Die Messagefelder mit mehr Daten sind
                // ==> Exception erwartet (Exception vom Typ>FE_ErrorException<)
                // dann fehlt der index
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message_Id", "Message", "Dummy", "Dummy", 
                                             "Cyvofen_Id_A_a", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, 5);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);
                
                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da eine Message fehlt");
                }


                // =============================================================
                // 9.)  Tested den Stream, Die Messagefeld mit weniger Daten sind
                // ==> Exception erwartet (Exception vom Typ>FE_ErrorException<)
                // dann fehlt der index
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message_Id", "Message", "Dummy", "Dummy", 
                                             "message_a", "Dummy", "Dummy", 
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, 4);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);
                
                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da eine Id fehlt");
                }



                // =============================================================
                // 10.)  Tested den Stream, Die Messagefeld kein valides Message Id feld sind
                // ==> Exception erwartet (Exception vom Typ>FE_ErrorException<)
                messageClass = new Messages();
                testdataRaw1 = new string[]{ "Message_Id", "Message", "Dummy", "Dummy", 
                                             "Cyvofen_A_b", "message_a", "Dummy", "Dummy",
                                             "Cyvofen_Id_A_b", "message_b", "Dummy", "Dummy",
                                             "Cyvofen_Id_B_c", "message_c", "Dummy", "Dummy",
                                             "Cyvofen_Id_C_d", "message_d", "Dummy", "Dummy"};
                testDataset1 = generateTestDataSet(testdataRaw1, 4, -1);
                streamMessageFile1 = new MemoryStream();
                testDataset1.WriteXml(streamMessageFile1);
                
                try
                {
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da eine Id fehlt");
                }
            }



            [Test()]
            public void Test_Add_CSV()
            {
                var messageClass = new Messages();
               
                string testdataRaw1;

                testdataRaw1 =  "Message_Id;Message;Beschreibung\n" +
                                "Cyvofen_Id_A_a;message_a$CRLF$hallo du;Dummy\n" +
                                "Cyvofen_Id_A_b;message_b;Dummy\n" +
                                "Cyvofen_Id_B_c;message_c;Dummy\n" +
                                "Cyvofen_Id_C_d;message_d;Dummy";



                MemoryStream streamMessageFile1 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(testdataRaw1??""));

                try
                {
                    messageClass.AddCSV(streamMessageFile1);
                }
                catch (Exception)
                {
                    Assert.Fail("Es darf keine Exception geben");
                }
                Assert.IsTrue(messageClass._MessageDataSet.Tables.Count == 3, "Es wurden zu viele oder zu wenige Kategorien erstellt");
                Assert.IsTrue(messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_A"), "DataTable für die Kategorie Cyvofen_Id_A fehlt");
                Assert.IsTrue(messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_B"), "DataTable für die Kategorie Cyvofen_Id_B fehlt");
                Assert.IsTrue(messageClass._MessageDataSet.Tables.Contains("Cyvofen_Id_C"), "DataTable für die Kategorie Cyvofen_Id_C fehlt");

                Assert.AreEqual("message_a\r\nhallo du", messageClass.Get("Cyvofen_Id_A_a"), "Message nicht gefunden");
                Assert.AreEqual("message_b", messageClass.Get("Cyvofen_Id_A_b"), "Message nicht gefunden");
                Assert.AreEqual("message_c", messageClass.Get("Cyvofen_Id_B_c"), "Message nicht gefunden");
                Assert.AreEqual("message_d", messageClass.Get("Cyvofen_Id_C_d"), "Message nicht gefunden");

                // Prüfung ob ein Message-Key doppelt vorkommen darf
                // =>  Dürfen nicht !!!
                //     return zurückgeworfen
                try
                {
                    // This calls Add, not AddCSV, on the CSV stream, so the exception caught here
                    // comes from the XML parse, not from the duplicate check.
                    messageClass.Add(streamMessageFile1);
                }
                catch (Exception exc)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), exc, "FE_ErrorException erwartet da es doppelte Cyvofen_Ids gibt");
                }
            }


            [Test()]
            public void Test_Add_FileName()
            {
                Messages messageClass;

                // test string.Empty
                try
                {
                    messageClass = new Messages();
                    messageClass.Add(string.Empty);
                    Assert.Fail("FE_ErrorException erwartet - Übergabe-Parameter war String.Empty");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // test file not exist
                try
                {
                    messageClass = new Messages();
                    messageClass.Add("NotExistingFile");
                    Assert.Fail("FE_ErrorException erwartet - Keine Datei mit übergebenem Namen vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
            }


            [Test()]
            public void Test_InsertParameterToString()
            {

                var messageClass = new Messages();

                // Einfügemessage aller Messages erstellen
                string message = "Hallo %0 geht %1 dir %3 %2 ?";
                var messageSet = new List<string>();
                messageSet.Add("Test");
                messageSet.Add("es");
                messageSet.Add("gut");
                messageSet.Add("heute");
                
                // richtige Verarbeitung
                Assert.AreEqual("Hallo Test geht es dir heute gut ?", messageClass.InsertParameterToString(message, messageSet), "Meldung falsch");
                
                // =======================
                // zu viele nachrichten
                messageSet.Add("Eine Meldung zu viel");

                try
                {
                    messageClass.InsertParameterToString(message, messageSet);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    // Class ID 16 comes from the ErrorConfig made in the _EC field, and method 10
                    // is the number this method uses for its errors.
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 16, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 10, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1, "Falsche Fehler Id");
                    
                }

                // =======================
                // zu wenig nachrichten
                messageSet.RemoveAt(0);
                messageSet.RemoveAt(0);
                try
                {
                    messageClass.InsertParameterToString(message, messageSet);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 16, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 10, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2, "Falsche Fehler Id");
                }
            }
        } // clss TestClass_Messages
        #endregion
    }  // class Messages
}  // nmsp
