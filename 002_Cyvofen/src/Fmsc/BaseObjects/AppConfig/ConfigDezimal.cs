/*
 * Reads one decimal configuration entry from a DataRow. It checks that DEFAULT, MIN and MAX exist
 * as string cells holding unsigned integers, and that LINKED_CONNECTOR, when filled, names a row
 * of the CONNECTOR table. When rows of a SWITCHSTATE table in the same DataSet point at this row's
 * position, the entry becomes a switch: each state's VALUE text becomes a dictionary key mapped to
 * an image built from the IMAGE row that points at that state's position. Each failed check in the
 * constructor throws FE_ErrorException with a numbered error from the class's ErrorConfig. The
 * nested NUnit fixture builds DataSets and drives the error codes and the success paths through
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NUnit.Framework;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Text.RegularExpressions;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.FileContainer;

namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    /// <summary>
    /// Stellt eine Dezimaleingabe bereit.
    /// </summary>
    public class ConfigDezimal : AppConfig.ConfigAddress, IConfigDezimal
    {
        /// <summary>
        /// Standardwert. Dieser Wert wird wenn angelegt. 
        /// </summary>
        private uint _Default;
        
        /// <summary>
        /// Maximal zulässiger Wert. 
        /// </summary>
        private uint _Max;
        
        /// <summary>
        /// Minimal zulässiger Wert.
        /// </summary>
        private uint _Min;

        /// <summary>
        /// Id des Steckers, der zusammen mit diesem Objekt funktioniert.
        /// Ein linked Connector hat den Wert null, wenn dieses Objekt nur für die Verschlüsselung zuständig ist.
        /// </summary>
        private string _LinkedConnector;

        /// <summary>
        /// Liste ob es sich um ein Schalter handelt und wenn ja welche Bilder ein Key entspricht.
        /// Wenn die Auflistung null ist (oder 0 Elemente), handelt es sich um keinen Schalter.
        /// Key ist die Schalterstellung, Bild ist ein iBaseImage, das aus einem Element der Tabelle Image erzeugt wird
        /// </summary>
        private Dictionary<string, iBaseImage> _SwitchStates;

        /// <summary>
        /// Stream mit den Fehlertexten der Bibliothek.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Error Config der dafür sorgt, dass die Fehlermeldungen der Klasse eine kennung und genau zugewiesene Meldungen erhalten.
        /// </summary>
        private ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia",134);

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ConfigDezimal"/> Klasse.
        /// </summary>
        /// <param name="owner">Besitzer des Objektes.</param>
        /// <param name="dataRow">Zeile um Werte des Objektes aus Dataset zu lesen.</param>
        public ConfigDezimal(IBaseIdObject owner, System.Data.DataRow dataRow, iFileContainer fileContainer)
            : base(owner, dataRow)
        {
            //DataRow wird überprüft
            if (dataRow.Table.Columns.Contains("DEFAULT"))
            {
                // Checks run in a fixed order, so a row with several defects reports only the
                // first one. A missing DEFAULT gives code 1, a missing MAX code 2 and a missing
                // MIN code 3.
                if (dataRow.Table.Columns.Contains("MAX"))
                {
                    if (dataRow.Table.Columns.Contains("MIN"))
                    {
                        // Cell types are checked in the order DEFAULT, MIN, MAX (codes 4, 5, 6),
                        // which is not the column order above. An int or DBNull cell fails here
                        // before any parsing.
                        if (dataRow["DEFAULT"].GetType() == typeof(string))
                        {
                            if (dataRow["MIN"].GetType() == typeof(string))
                            {
                                if (dataRow["MAX"].GetType() == typeof(string))
                                {
                                    uint Default;
                                    // UInt32.TryParse rejects negative, fractional and
                                    // out-of-range text, so "-55" gives code 7 while "0" and
                                    // "65000" are accepted.
                                    if (UInt32.TryParse(dataRow["DEFAULT"].ToString(), out Default))
                                        _Default = Default;
                                    else
                                        throw new FE_ErrorException(new Error(_pEC, 7, 1));
                                    uint Min;
                                    if (UInt32.TryParse(dataRow["MIN"].ToString(), out Min))
                                        _Min = Min;
                                    else
                                        throw new FE_ErrorException(new Error(_pEC, 8, 1));
                                    // No relation between MIN, MAX and DEFAULT is checked here, so
                                    // MIN 65000 with MAX 1000 is accepted. Only the switch branch
                                    // below constrains DEFAULT.
                                    uint Max;
                                    if (UInt32.TryParse(dataRow["MAX"].ToString(), out Max))
                                        _Max = Max;
                                    else
                                        throw new FE_ErrorException(new Error(_pEC, 9, 1));              
                                    // A missing column, a DBNull cell (whose text is empty) or an
                                    // empty string leaves _LinkedConnector null. Only non-empty
                                    // text is looked up.
                                    if (dataRow.Table.Columns.Contains("LINKED_CONNECTOR") && dataRow["LINKED_CONNECTOR"].ToString() != string.Empty)
                                    {
                                        if (islinkedConnectorReal(dataRow))
                                            _LinkedConnector = dataRow["LINKED_CONNECTOR"].ToString();
                                        else
                                            throw new FE_ErrorException(new Error(_pEC, 10, 1));
                                    }
                                }
                                else
                                    throw new FE_ErrorException(new Error(_pEC, 6, 1));
                            }
                            else
                                throw new FE_ErrorException(new Error(_pEC, 5, 1));
                        }
                        else
                            throw new FE_ErrorException(new Error(_pEC, 4, 1));
                    }
                    else
                        throw new FE_ErrorException(new Error(_pEC, 3, 1));
                }
                else
                    throw new FE_ErrorException(new Error(_pEC, 2, 1));
            }
            else
                throw new FE_ErrorException(new Error(_pEC, 1, 1));

            // The sibling tables are reached through the row's DataSet, so the row has to belong
            // to a table held in a DataSet.
            DataSet dataSet = dataRow.Table.DataSet;
            //Pürfung ob Zeilen für Schalter gesetz sind in der Tabelle SWITCHSTATE
            if (dataSet.Tables.Contains("SWITCHSTATE"))
            {
                DataTable switchStateTable = dataSet.Tables["SWITCHSTATE"];
                // Tables are linked by position, not by ID. A SWITCHSTATE row belongs to this
                // entry when its CONFIGDECIMAL_Id text equals this row's index in its own table,
                // e.g. 0 for the first CONFIGDECIMAL row.
                int SwitchCounter = 0;
                if (switchStateTable.Columns.Contains("CONFIGDECIMAL_Id"))
                {
                    int index = dataRow.Table.Rows.IndexOf(dataRow);
                    foreach (DataRow dRow in switchStateTable.Rows)
                    {
                        // The comparison is on text, so an int cell 0 and a string cell "0" both
                        // match index 0.
                        if (dRow["CONFIGDECIMAL_Id"].ToString() == index.ToString())
                            SwitchCounter++;
                    }

                }

                // Without a CONFIGDECIMAL_Id column the count stays zero and the entry is not a
                // switch, so the loop below, which reads that column without checking, is never
                // reached. fileContainer is only used past this point, so callers may pass null
                // when no switch states point at this row.
                if (SwitchCounter > 0)
                {
                    //Prüfung der Daten
                    _SwitchStates = new Dictionary<string, iBaseImage>();
                    // A switch needs at least two states of its own (code 11). Rows pointing at
                    // other entries are not counted.
                    if (SwitchCounter < 2 )
                    {
                        throw new FE_ErrorException(new Error(_pEC, 11, 1));
                    }
                    if (!switchStateTable.Columns.Contains("VALUE")) {
                        throw new FE_ErrorException(new Error(_pEC, 12, 1));
                    }
                    // ImageCounter adds up matching images over all states, so the check after the
                    // loop asks for two images in total, not one per state. _row is the position
                    // of the current row within the whole SWITCHSTATE table.
                    int ImageCounter = 0;
                    int _row = 0;
                    foreach (DataRow Row in dataSet.Tables["SWITCHSTATE"].Rows)
                    {
                        // Rows of other objects are skipped, but still count for the row position
                        // that links the images.
                        if (Row["CONFIGDECIMAL_Id"].ToString() != dataRow.Table.Rows.IndexOf(dataRow).ToString())
                        {
                            _row++;
                            continue;
                        }
                        // VALUE must be a string cell whose text parses as uint, otherwise code
                        // 13. A DBNull cell fails the type test.
                        uint Value = 0;
                        iBaseImage _BaseImage = null;

                        //Prüfung des Wertes des Key
                        if (Row["VALUE"].GetType() != typeof(string) || !uint.TryParse(Row["VALUE"].ToString(), out Value))
                        {
                            throw new FE_ErrorException(new Error(_pEC, 13, 1));
                        }
                        // The key is the cell text as written, not the parsed number, so "01" and
                        // "1" are different keys. The Min/Max lookup after the loop uses their
                        // plain decimal text. A repeated VALUE for the same entry makes
                        // Dictionary.Add throw ArgumentException instead of an FE_ErrorException.
                        string key = Row["VALUE"].ToString();
                        //Prüfen der Image Informationen, die für einen Switch nötig sind
                        if (!dataSet.Tables.Contains("IMAGE"))
                        { 
                            // The IMAGE table is required as soon as the entry is a switch (code
                            // 14); the check is repeated for each state.
                            throw new FE_ErrorException(new Error(_pEC, 14, 1));
                        }
                        DataTable ImageTable = dataSet.Tables["IMAGE"];
                        foreach (DataRow ImageRow in ImageTable.Rows)
                        {
                            // An image belongs to the state whose position in SWITCHSTATE equals
                            // its SWITCHSTATE_Id. For example, SWITCHSTATE_Id 1 ties it to the
                            // second SWITCHSTATE row, whichever entry that row points at.
                            if (ImageRow["SWITCHSTATE_Id"].ToString() == _row.ToString())
                            {
                                ImageCounter++;
                                Regex rRegEx = new Regex("^Cyvofen_Id_Image");

                                // The image ID must start with "Cyvofen_Id_Image", otherwise code
                                // 16 is thrown.
                                if (!rRegEx.IsMatch(ImageRow["ID"].ToString()))
                                {
                                    throw new FE_ErrorException(new Error(_pEC, 16, 1));
                                }
                                if (ImageRow["SWITCHSTATE_Id"].GetType() != typeof(System.DBNull))
                                {
                                    // SRC must name an item in the file container, otherwise code
                                    // 17. The BaseImage is then built from the same row and
                                    // container.
                                    IFileContainerItem containerItem = fileContainer.GetContainerItem(ImageRow["SRC"].ToString());
                                    if (containerItem == null)
                                    {
                                        throw new FE_ErrorException(new Error(_pEC, 17, 1));
                                    }

                                    // If several images point at one state, each is validated and
                                    // counted and the last one built is kept. A state with no
                                    // image is stored with a null value.
                                    _BaseImage = new BaseImage(this, ImageRow, fileContainer);
                                }

                            }
                        }
                        //Schreiben des Keys in die Schalterliste
                        _SwitchStates.Add(key, _BaseImage);
                        _row++;
                    }
                    // With two states and only one matching image, ImageCounter is 1 and code 15
                    // is thrown, even though one state does have its image.
                    if (ImageCounter < 2)
                    {
                        throw new FE_ErrorException(new Error(_pEC, 15, 1));
                    }
                    // DEFAULT must equal MIN or MAX, and both MIN and MAX must appear as keys.
                    // With keys "1" and "0", MIN 0, MAX 1 and DEFAULT 1 pass. DEFAULT 5 fails the
                    // first condition, and MAX 10 fails the second because "10" is not a key; both
                    // give code 18.
                    if ((_Default != _Min && _Default != _Max) || (!_SwitchStates.ContainsKey(_Min.ToString()) || !_SwitchStates.ContainsKey(_Max.ToString())))
                    {
                        throw new FE_ErrorException(new Error(_pEC, 18, 1));
                    }


                }
            }
        }

        #region Properties

        /// <summary>
        /// Standardwert. Dieser Wert wird wenn angelegt. 
        /// </summary>
        public uint Default { get { return _Default; } }
        
        /// <summary>
        /// Maximal zulässiger Wert. 
        /// </summary>
        public uint Max { get { return _Max; } }
        
        /// <summary>
        /// Minimal zulässiger Wert.
        /// </summary>
        public uint Min { get { return _Min; } }

        /// <summary>
        /// Handelt es sich um einen Schalter?
        /// </summary>
        public bool IsSwitch
        {
            get
            {
                bool gestellt = false;
                // True only when switch states were loaded. A match in SWITCHSTATE either yields
                // at least two entries or aborts construction, so a built object has either null
                // or two or more states.
                gestellt = _SwitchStates == null || _SwitchStates.Count == 0 ? false : true;
                return gestellt;

            }
        }

        /// <summary>
        /// Liste mit hinterlegten Bildern für die einzelnen Stellungen, die ein Switch annehmen kann
        /// </summary>
        public Dictionary<string, iBaseImage> SwitchStates
        {
            // Returns the field itself, not a copy, so callers that change the dictionary change
            // this object's states. It is null for non-switch entries.
            get { return _SwitchStates; }
        }

        #endregion

        #region iModuleConfigElement Members

        /// <summary>
        /// Id des Steckers, der zusammen mit diesem Objekt funktioniert.
        /// </summary>
        public string LinkedConnector
        {
            // Null when no LINKED_CONNECTOR text was given; otherwise an ID that was found in the
            // CONNECTOR table during construction.
            get { return _LinkedConnector; }
        }

        #endregion

        /// <summary>
        /// Überprüft ob der linked Connector reel ist.
        /// </summary>
        /// <param name="dataRow">Zeile aus der Appconfig</param>
        /// <returns>Gibt zurück ob der Linked Connector Real ist</returns>
        private bool islinkedConnectorReal(DataRow dataRow)
        {
            // Compares the LINKED_CONNECTOR text with the ID text of each CONNECTOR row and stops
            // at the first match. It expects a CONNECTOR table in the same DataSet. The
            // constructor calls it only for non-empty text, so the empty-string guard only returns
            // false early.
            string Linked_Connector = dataRow["LINKED_CONNECTOR"].ToString();
            DataSet dataSet = dataRow.Table.DataSet;

            if (Linked_Connector != string.Empty)
                foreach (DataRow dRow in dataSet.Tables["CONNECTOR"].Rows)
                {
                    if (dRow["ID"].ToString() == Linked_Connector) return true;
                }
            return false;
        }

        #region Testfälle

        /// <summary>
        /// The tests pass null as owner, and also as file container where no switch data exists.
        /// Expected errors are written as Error(code, 1, 134), with 134 being the number the class
        /// passes when it builds its ErrorConfig.
        /// </summary>
        [TestFixture]
        public class Test_ConfigDezimal
        {
            /// <summary>
            /// Erweitert ein Bestehendes Dataset um die Informationen nach dem Muster der AUfgabe 17
            /// </summary>
            /// <param name="dataSet"></param>
            /// <returns></returns>
            public static DataSet ExtendDataSet(DataSet dataSet)
            {
                // The IMAGE table is rebuilt because a column is added. The schema is cloned,
                // SWITCHSTATE_Id is appended, each existing row is copied column by column (its
                // new column stays DBNull), and the old table is swapped for the new one under the
                // same name.
                if (dataSet.Tables.Contains("IMAGE"))
                {
                    DataTable dtImageFalse = dataSet.Tables["IMAGE"];
                    DataTable dtImageNeu = dtImageFalse.Clone();
                    dtImageNeu.Columns.Add("SWITCHSTATE_Id", typeof(int));
                    foreach (DataRow r in dtImageFalse.Rows)
                    {
                        DataRow drNew = dtImageNeu.NewRow();
                        for (int i = 0; i < dtImageFalse.Columns.Count; i++)
                        {
                            drNew[i] = r[i];
                        }
                        dtImageNeu.Rows.Add(drNew);
                    }
                    // The three added images end with SWITCHSTATE_Id 0, 1 and 2. Positions 0 and 1
                    // match the two SWITCHSTATE rows built below, and 2 matches no state. Their
                    // SRC files must be found by the container stub, or construction fails with
                    // code 17.
                    dtImageNeu.Rows.Add("Cyvofen_Id_Image_ActivePort_SwitchImage1", "appConfigOverlay_toggleOn.png", "200", "400", "2", "4", System.DBNull.Value,0);
                    dtImageNeu.Rows.Add("Cyvofen_Id_Image_ActivePort_SwitchImage2", "appConfigOverlay_toggleOff.png", "200", "400", "2", "4", System.DBNull.Value, 1);
                    dtImageNeu.Rows.Add("Cyvofen_Id_Image_ActivePort_SwitchImage3", "image_icon.png", "200", "400", "2", "4", System.DBNull.Value, 2);
                    dataSet.Tables.Remove(dtImageFalse);
                    dataSet.Tables.Add(dtImageNeu);
                }

                DataTable dtSWITCHSTATE = new DataTable("SWITCHSTATE");
                dtSWITCHSTATE.Columns.Add("VALUE", typeof(string));
                dtSWITCHSTATE.Columns.Add("CONFIGDECIMAL_Id", typeof(int));
                // Both states point at CONFIGDECIMAL row 0. Row order decides the image link:
                // VALUE "1" gets the toggleOn image (position 0) and VALUE "0" gets toggleOff
                // (position 1).
                dtSWITCHSTATE.Rows.Add("1", 0);
                dtSWITCHSTATE.Rows.Add("0", 0);

                dataSet.Tables.Add(dtSWITCHSTATE);

                if (dataSet.Tables.Contains("CONFIGDECIMAL"))
                {
                    DataTable dtConfigDecimal = dataSet.Tables["CONFIGDECIMAL"];
                    // The values are only set when CONFIGDECIMAL has more than one row. With MIN 0
                    // and MAX 10 the entry still fails code 18, because "10" is not a state key;
                    // the toggle test relies on that before it switches to 1/0/1.
                    if (dtConfigDecimal.Rows.Count > 1)
                    {
                        dtConfigDecimal.Rows[0]["DEFAULT"] = "10";
                        dtConfigDecimal.Rows[0]["MIN"] = "0";
                        dtConfigDecimal.Rows[0]["MAX"] = "10";
                    }
                }

                return dataSet;
            }

            /// <summary>
            /// Builds a single CONFIGDECIMAL row and no SWITCHSTATE table, so constructions from it
            /// never enter the switch branch and can use a null file container.
            /// </summary>
            private DataSet GenerateDataSet()
            {
                DataSet dataSet = new DataSet();
                DataTable dt = new DataTable("CONFIGDECIMAL");
                dt.Columns.Add("ID", typeof(string));
                dt.Columns.Add("ADDRESS", typeof(string));
                dt.Columns.Add("DEFAULT", typeof(string));
                dt.Columns.Add("MAX", typeof(string));
                dt.Columns.Add("MIN", typeof(string));
                dt.Rows.Add("Cyvofen_Id_Object", "18", "345", "1000", "200");
                dataSet.Tables.Add(dt);
                return dataSet;
            }

            [Test]
            public void Test_ConfigDezimal_Constructor()
            {
                DataSet dataSet = GenerateDataSet();
                DataRow dr = dataSet.Tables["CONFIGDECIMAL"].Rows[0];

                // Each shared helper changes one column of the row and expects the listed code.
                // Missing columns map to codes 1 to 3 in the order DEFAULT, MAX, MIN.
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(typeof(ConfigDezimal), dr, "DEFAULT", new Error(1, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(typeof(ConfigDezimal), dr, "MAX", new Error(2, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(typeof(ConfigDezimal), dr, "MIN", new Error(3, 1, 134));

                // An int cell of 34 fails the string type check before parsing, giving codes 4 to
                // 6.
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnWithWrongDataType(typeof(ConfigDezimal), dr, "DEFAULT", typeof(int), (int)34, new Error(4, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnWithWrongDataType(typeof(ConfigDezimal), dr, "MIN", typeof(int), (int)34, new Error(5, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnWithWrongDataType(typeof(ConfigDezimal), dr, "MAX", typeof(int), (int)34, new Error(6, 1, 134));

                // Negative text passes the type check but fails the uint parse, giving codes 7 to
                // 9.
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_CellWithWrongData(typeof(ConfigDezimal), dr, "DEFAULT", "-55", new Error(7, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_CellWithWrongData(typeof(ConfigDezimal), dr, "MIN", "-1000", new Error(8, 1, 134));
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_CellWithWrongData(typeof(ConfigDezimal), dr, "MAX", "-2000", new Error(9, 1, 134));
            }

            [Test]
            public void Test_ConfigDezimal_Default()
            {
                ConfigDezimal cs;
                DataSet dataSet = GenerateDataSet();
                // The same row is reused for each value. 65000 is read back even though it is
                // above MAX 1000, because no range check applies outside switches.
                string[] array = { "234", "65000", "1" }; //Testwerte

                foreach (string a in array)
                {
                    dataSet.Tables["CONFIGDECIMAL"].Rows[0]["DEFAULT"] = a;

                    cs = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                    Assert.AreEqual(a.ToString(CultureInfo.InvariantCulture), cs.Default.ToString(CultureInfo.InvariantCulture), "Defaultwert entspricht nicht dem Defautlwert im Dataset");
                }
            }

            [Test]
            public void Test_ConfigDezimal_Min()
            {
                ConfigDezimal cs;
                DataSet dataSet = GenerateDataSet();
                // MIN values such as 65000 exceed MAX 1000 and are still accepted.
                string[] array = { "234", "65000", "1" }; //Testwerte

                foreach (string a in array)
                {
                    dataSet.Tables["CONFIGDECIMAL"].Rows[0]["MIN"] = a;

                    cs = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                    Assert.AreEqual(a.ToString(CultureInfo.InvariantCulture), cs.Min.ToString(CultureInfo.InvariantCulture), "Defaultwert entspricht nicht dem Defautlwert im Dataset");
                }
            }

            [Test]
            public void Test_ConfigDezimal_Max()
            {
                ConfigDezimal cs;
                DataSet dataSet = GenerateDataSet();
                // A MAX of 1 lies below MIN 200 and is still accepted.
                string[] array = { "234", "65000", "1" }; //Testwerte

                foreach (string a in array)
                {
                    dataSet.Tables["CONFIGDECIMAL"].Rows[0]["MAX"] = a;

                    cs = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                    Assert.AreEqual(a.ToString(CultureInfo.InvariantCulture), cs.Max.ToString(CultureInfo.InvariantCulture), "Defaultwert entspricht nicht dem Defautlwert im Dataset");
                }
            }

            [Test]
            public void Test_ConfigDezimal_LinkedConnector()
            {
                DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseAppModule.BaseAppModuleTest.extendTestDataSet(dataSet);
                // The new column is DBNull in each row, and DBNull reads as empty text, so the
                // first construction leaves LinkedConnector null.
                dataSet.Tables["CONFIGDECIMAL"].Columns.Add("LINKED_CONNECTOR", typeof(string));

                ConfigDezimal _cd = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                Assert.IsNull(_cd.LinkedConnector, "Nicht null");

                // An ID that appears in no CONNECTOR row gives code 10.
                dataSet.Tables["CONFIGDECIMAL"].Rows[0]["LINKED_CONNECTOR"] = "Cyvofen_Id_ungültig";

                bool ok = false;
                try
                {
                    _cd = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;
                    Assert.NotNull(feex, "Exception ist keine Cyvofen Exception");

                    ErrorTestFramework.TestErrorWithInnerError(feex.error, null, new Error(10, 1, 134));
                }

                Assert.IsTrue(ok, "Exception erwartet wegen fehlendem Linked Connector");

                // Each real connector ID is accepted and returned unchanged.
                foreach (DataRow dr in dataSet.Tables["CONNECTOR"].Rows)
                {
                    dataSet.Tables["CONFIGDECIMAL"].Rows[0]["LINKED_CONNECTOR"] = dr["ID"];
                    _cd = new ConfigDezimal(null, dataSet.Tables["CONFIGDECIMAL"].Rows[0], null);
                    Assert.AreEqual((string)dr["ID"], _cd.LinkedConnector, "Es wurde die falsche Id für den linked connector zurückgegeben");
                }
            }

            /// <summary>
            /// Testet die Schaltereigenschaften (IsSwitch, SwitchStates) am Konstruktor.
            /// </summary>
            [Test]
            public void TestConfigDezimalIsToggle()
            {
                DataSet dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseAppModule.BaseAppModuleTest.extendTestDataSet(dataSet);
                // Adds two switch states for CONFIGDECIMAL row 0, plus images at positions 0 to 2
                // and a file container stub over the same DataSet.
                dataSet = ConfigDezimal.Test_ConfigDezimal.ExtendDataSet(dataSet);
                FileContainerStubTemplateAdvanced fileContainer = new FileContainerStubTemplateAdvanced(dataSet);

                DataRow drConstructor = dataSet.Tables["CONFIGDECIMAL"].Rows[0];
                // Copies of both state rows are kept so each negative case can restore the table
                // afterwards.
                DataRow drB1 = dataSet.Tables["SWITCHSTATE"].Rows[0];
                //Tabelle kopieren damit sichergestellt ist, dass Spaltennamen immoer passen
                DataRow drB1Copy = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB1Copy.ItemArray = drB1.ItemArray.Clone() as object[];
                DataRow drB2 = dataSet.Tables["SWITCHSTATE"].Rows[1];
                //Tabelle kopieren damit sichergestellt ist, dass Spaltennamen immoer passen
                DataRow drB2Copy = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB2Copy.ItemArray = drB2.ItemArray.Clone() as object[];

                DataTable dtSwitchState = dataSet.Tables["SWITCHSTATE"];
                //Falsches Dataset Testen mit zu wenig SWITCHSTATE (Länge =1)
                drB1 = dtSwitchState.Rows[0];
                // With only one state left for entry 0, SwitchCounter is 1 and code 11 is
                // expected.
                dtSwitchState.Rows.Remove(drB1);
                bool ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(feex, new Error(11, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                //Zeile wiederherstellen
                drB1 = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB1.ItemArray = drB1Copy.ItemArray.Clone() as object[];
                // Inserting at position 0 restores the positions that link states to images.
                dtSwitchState.Rows.InsertAt(drB1, 0);

                //Falsches Dataset Testen mit zu wenig SWITCHSTATE (zweite Zeile fehlt)
                drB2 = dtSwitchState.Rows[1];
                // Removing the second state likewise leaves one matching row and code 11.
                dtSwitchState.Rows.Remove(drB2);
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(feex, new Error(11, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                drB2 = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB2.ItemArray = drB2Copy.ItemArray.Clone() as object[];
                // Adding at the end puts the state back at position 1.
                dtSwitchState.Rows.Add(drB2);

                //Falsches Dataset ohne Spalte VALUE
                DataTable dt = dtSwitchState.Clone();
                // dt was cloned first, so it keeps the original schema with VALUE and can replace
                // the altered table afterwards.
                dtSwitchState.Clear();
                // The two new rows fill only CONFIGDECIMAL_Id with 0, so two states match and the
                // missing VALUE column gives code 12.
                dtSwitchState.Columns.Remove("VALUE");
                dtSwitchState.Rows.Add(0);
                dtSwitchState.Rows.Add(0);
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(12, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");
                // The altered table is swapped out, and dt becomes the SWITCHSTATE table the
                // constructor finds.
                dataSet.Tables.Remove(dtSwitchState);
                dataSet.Tables.Add(dt);

                drB1 = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB1.ItemArray = drB1Copy.ItemArray.Clone() as object[];
                drB2 = dataSet.Tables["SWITCHSTATE"].NewRow();
                drB2.ItemArray = drB2Copy.ItemArray.Clone() as object[];
                // Both restored states point at entry 0 again.
                drB1["CONFIGDECIMAL_Id"] = 0;
                drB2["CONFIGDECIMAL_Id"] = 0;

                dt.Rows.Add(drB1);
                dt.Rows.Add(drB2);
                dtSwitchState.Columns.Add("VALUE");

                object val = drB1["VALUE"];
                // A DBNull VALUE is not a string cell, so code 13 is expected.
                drB1["VALUE"] = DBNull.Value;
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(13, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                drB1["VALUE"] = val;

                // A fresh DataSet and container are built, so the image and file checks start from
                // intact data.
                dataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseAppModule.BaseAppModuleTest.extendTestDataSet(dataSet);
                dataSet = ConfigDezimal.Test_ConfigDezimal.ExtendDataSet(dataSet);
                fileContainer = new FileContainerStubTemplateAdvanced(dataSet);
                drConstructor = dataSet.Tables["CONFIGDECIMAL"].Rows[0];
                DataTable dtImage = dataSet.Tables["IMAGE"];
                // Without an IMAGE table the switch entry fails with code 14.
                dataSet.Tables.Remove(dtImage);

                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(14, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                dataSet.Tables.Add(dtImage);

                DataRow drImage = null;
                // Finds the image for state position 0 by its SWITCHSTATE_Id, skipping DBNull
                // cells before the int cast.
                foreach (DataRow dRow in dtImage.Rows)
                {
                    if (dRow["SWITCHSTATE_Id"].GetType() != typeof(DBNull) && (int)dRow["SWITCHSTATE_Id"] == 0)
                    {
                        drImage = dRow;
                        break;
                    }
                }

                DataRow drImageCopy = dataSet.Tables["IMAGE"].NewRow();
                drImageCopy.ItemArray = drImage.ItemArray.Clone() as object[];
                // With this image gone, only one image matches either state, so ImageCounter is 1
                // and code 15 is expected.
                dtImage.Rows.Remove(drImage);

                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(15, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                // The detached row gets its values back and returns to the table.
                drImage.ItemArray = drImageCopy.ItemArray.Clone() as object[];
                dtImage.Rows.InsertAt(drImage, 0);

                DataRow drImage2 = null;
                foreach (DataRow dRow in dtImage.Rows)
                {
                    if (dRow["SWITCHSTATE_Id"].GetType() != typeof(DBNull) && (int)dRow["SWITCHSTATE_Id"] == 1)
                    {
                        drImage2 = dRow;
                        break;
                    }
                }

                drImageCopy = dataSet.Tables["IMAGE"].NewRow();
                drImageCopy.ItemArray = drImage2.ItemArray.Clone() as object[];
                // Removing the image of state position 1 also leaves one image in total and code
                // 15.
                dtImage.Rows.Remove(drImage2);

                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(15, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                drImage2.ItemArray = drImageCopy.ItemArray.Clone() as object[];
                dtImage.Rows.Add(drImage2);

                //Falsche Id im Image prüfen
                object id = drImage["ID"];
                // An ID without the Cyvofen_Id_Image prefix gives code 16; this check comes before
                // the container lookup.
                drImage["ID"] = "FalseId";
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(16, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                drImage["ID"] = id;

                id = drImage2["ID"];
                drImage2["ID"] = "FalseId";
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(16, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                drImage2["ID"] = id;

                //prüfung der switchstates pngs im Filecontainer

                IFileContainerItem item = fileContainer.GetContainerItem("appConfigOverlay_toggleOn.png");
                // Removing a switch image file from the container makes the SRC lookup return
                // nothing, giving code 17.
                fileContainer.Remove(item);
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(17, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                fileContainer.Add(item);

                item = fileContainer.GetContainerItem("appConfigOverlay_toggleOff.png");
                fileContainer.Remove(item);
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(17, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                fileContainer.Add(item);

                //min- max-Daten prüfen
                drConstructor["DEFAULT"] = "5";
                // DEFAULT 5 equals neither MIN 0 nor MAX 10 from ExtendDataSet, so code 18 is
                // expected.
                ok = false;
                try
                {
                    ConfigDezimal tonConstructor = new ConfigDezimal(null, drConstructor, fileContainer);
                }
                catch (Exception ex)
                {
                    ok = true;
                    FE_ErrorException feex = ex as FE_ErrorException;

                    ErrorTestFramework.TestError(feex, new Error(18, 1, 134));
                }
                Assert.IsTrue(ok, "Keine Exception trotz falscher daten");

                // With MIN 0 and MAX 1 both present as keys and DEFAULT equal to MAX, construction
                // succeeds.
                drConstructor["DEFAULT"] = "1";
                drConstructor["MIN"] = "0";
                drConstructor["MAX"] = "1";

                //prüfung der minmaxsettings auf switchstates
                ConfigDezimal cd1 = new ConfigDezimal(null, drConstructor, fileContainer);

                Assert.AreEqual(1u, cd1.Default, "Wert falsch");
                Assert.AreEqual(0u, cd1.Min, "Wert falsch");
                Assert.AreEqual(1u, cd1.Max, "Wert falsch");
                Assert.IsTrue(cd1.IsSwitch, "Eigenschaft falsch");
                Assert.AreEqual(2, cd1.SwitchStates.Count, "Switchstates Anzahl falsch");
                Assert.IsTrue(cd1.SwitchStates.ContainsKey("0"), "Key nicht gefunden");
                iBaseImage image;
                cd1.SwitchStates.TryGetValue("0", out image);
                // Key "0" comes from the SWITCHSTATE row at position 1, so it holds SwitchImage2;
                // key "1" at position 0 holds SwitchImage1.
                Assert.AreEqual("Cyvofen_Id_Image_ActivePort_SwitchImage2", image.Id, "Bild des switch falsch");
                Assert.IsTrue(cd1.SwitchStates.ContainsKey("1"), "Key nicht gefunden");
                cd1.SwitchStates.TryGetValue("1", out image);
                Assert.AreEqual("Cyvofen_Id_Image_ActivePort_SwitchImage1", image.Id, "Bild des switch falsch");
                


                // No SWITCHSTATE row points at index 1, so the second CONFIGDECIMAL row loads as a
                // plain decimal with null SwitchStates.
                drConstructor = dataSet.Tables["CONFIGDECIMAL"].Rows[1];

                uint def = Convert.ToUInt32(drConstructor["DEFAULT"]);
                uint min = Convert.ToUInt32(drConstructor["MIN"]);
                uint max = Convert.ToUInt32(drConstructor["MAX"]);
                
                cd1 = new ConfigDezimal(null, drConstructor, fileContainer);

                Assert.AreEqual(def, cd1.Default, "Wert falsch");
                Assert.AreEqual(min, cd1.Min, "Wert falsch");
                Assert.AreEqual(max, cd1.Max, "Wert falsch");
                Assert.IsFalse(cd1.IsSwitch, "Eigenschaft falsch");
                Assert.IsNull(cd1.SwitchStates, "keine SwitchStates erwartet");

            }
        }

        #endregion

    }
}
