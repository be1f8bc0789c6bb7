using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    /// <summary>
    /// Objekt für eine Liste von Elementen (z.B. in einer Combobox) mit einem Standard-Element
    /// </summary>
    public class ConfigList : ConfigAddress, IConfigList
    {
        /// <summary>
        /// Standard-Element im ConfigList
        /// </summary>
        private string _Default;

        /// <summary>
        /// Liste der Elemente
        /// </summary>
        private IConfigListElement[] _Elements;


        /// <summary>
        /// vorbereitetes Fehler-Objekt mit Filestream, ClassId (hierachynummer des Programmes)
        /// und des Fehlernumerierungskonzeptes
        /// des AppConfig Programmes
        /// </summary>
        private readonly ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 138);

        /// <summary>
        /// Datenstrom mit den Fehlertexten aus den eingebetteten Ressourcen
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Der Konstruktor für ein Objekt in der AppConfig
        /// </summary>
        /// <param name="owner">das Objekt unter dem das zu erzeugende Objekt 
        /// hierarchisch liegen soll</param>
        /// <param name="dataRow">Die Datenstruktur aus der das Objekt gebaut werden soll</param>
        /// <exception cref="Cyvofen.Core.Errorhandling.FE_ErrorException">
        /// </exception>
        public ConfigList(IBaseIdObject owner, DataRow dataRow)
            : base(owner, dataRow)
        {
      
            // The DEFAULT column is required; a table without it fails with error 1 before any
            // element is read.
            if (dataRow.Table.Columns.Contains("DEFAULT"))
            {
                // The type check runs on the cell value, so a DBNull cell also fails with error 2,
                // and a non-string column such as int fails even when its text looks valid.
                if (dataRow["DEFAULT"].GetType() == typeof(string))
                {
                    _Default   = dataRow["DEFAULT"].ToString();
                }
                else
                {
                    // Error 2 of class 138, which the constructor test expects for a DEFAULT
                    // column of type int.
                    throw new FE_ErrorException(new Error(_pEC, 2));    
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_pEC, 1));
            }
            

            // Elements are built only after DEFAULT has been checked, so a bad DEFAULT never
            // leaves a list with half-built elements.
            createElementsArray(owner, dataRow);
        }

        /// <summary>
        /// Collects every CONFIGLISTELEMENT row whose CONFIGLIST_Id matches this list's
        /// CONFIGLIST_Id, in table order. Zero matches give an empty array, not null.
        /// </summary>
        private void createElementsArray(IBaseIdObject owner, DataRow dataRow)
        {
            // die Id der Configliste, für deren Element die Recherche in der Configlistelementtabelle 
            // gehen soll 
            int configListId =(int)(dataRow["CONFIGLIST_Id"]);

            // The element table is looked up in the same DataSet as the list row, so both tables
            // have to be merged into one DataSet beforehand.
            DataTable dataTable = dataRow.Table.DataSet.Tables["CONFIGLISTELEMENT"];

            // The cast to int assumes a non-null int column; a DBNull or a differently typed
            // CONFIGLIST_Id throws here, and not as an FE_ErrorException.
            var rows = (from element in dataTable.AsEnumerable()
                where (int)element["CONFIGLIST_Id"] == configListId
                select element);
            
            // The query is lazy, so Count and the foreach below each walk the table once; the
            // array is sized from the first pass.
            var rowCount = rows.Count();
            // Elements are created with the same owner as this list, not with the list itself as
            // owner.
            _Elements = new ConfigListElement[rowCount];


            int counter = 0;
            ConfigListElement tmp;
            foreach (var row in rows)
            {
                // Any failure while building one element propagates and aborts the whole list
                // constructor.
                tmp = new ConfigListElement(owner,row);
                _Elements[counter] = tmp;
                counter++;
            }
        }

        /// <summary>
        /// Holds the raw DEFAULT text. It is never checked against the element Ids, so it may name
        /// an element that is not in Elements.
        /// </summary>
        public string Default
        {
            get { return _Default; }
        }

        public IConfigListElement[] Elements
        {
            get { return _Elements; }
        }

        #region Meta-Test
        /// <summary>
        /// Tests nested in the production class, run by NUnit against hand-built DataSets.
        /// </summary>
        [NUnit.Framework.TestFixtureAttribute]
        public class Test_ConfigList
        {
            /// <summary>
            /// Konstruktor testen mit fehlerhaften DataRows
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigList_Constructor()
            {
                var dc = generateDataSet();

                DataRow dr = dc.Tables["CONFIGLIST"].Rows[0];

                //wenn die Spalten im Dataset nicht mehr existieren muss ein Fehler geworfen werden

                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(
                    typeof(ConfigList), dr, "DEFAULT", 
                    new Error(1, 1, 138));
                
                // Sets DEFAULT to an int column to trigger error 2; the error numbers here must
                // match those thrown in the constructor.
                BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnWithWrongDataType(
                    typeof(ConfigList), dr, "DEFAULT", typeof(int), 1, 
                    new Error(2, 1, 138));
            }

            /// <summary>
            /// Test ob die Liste der ConfigList mit den Element im im Elementarray enthalten sind
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigList_ListElements()
            {
                var dc = generateDataSet();

                // The lists are built with a null owner, which the constructor accepts here.
                foreach (DataRow dr1 in dc.Tables["CONFIGLIST"].Rows)
                {
                    int itemCount = 0;

                    DataRow dr = dr1;
                    var testee = new ConfigList(null,dr);

                    // The expected elements are recomputed with the same filter the constructor
                    // uses.
                    var configListRows = (from element in dc.Tables["CONFIGLISTELEMENT"].AsEnumerable()
                                        where (int)element["CONFIGLIST_Id"] == (int)dr["CONFIGLIST_Id"]
                                         select element);

                    foreach (DataRow drElement in configListRows)
                    {
                        // itemCount is reset for every expected row and stops counting at the
                        // match, so after the loop it holds the position of the last expected
                        // element plus one, not a total.
                        itemCount = 0;

                        bool elementFoundInArray = false;
                            foreach (var element in testee.Elements)
                            {
                                var element2 = (ConfigListElement)(element);
                                
                            itemCount++;
                            
                            if (element2.Id == (string)drElement["ID"])
                                {
                                    elementFoundInArray = true;
                                    break;

                                }

                            }
                        // Every expected Id must be present in Elements; order is not checked.
                        NUnit.Framework.Assert.IsTrue(elementFoundInArray, "ConfigListElement " + (string)drElement["ID"] + " wurde nicht in Elementliste gefunden");
                    }

                    //Es muss genau soviele Elemente zurückgeben wie auch in der Datenbank im Backen
                    NUnit.Framework.Assert.AreEqual(itemCount,testee.Elements.Count(), "Es wurden zuviele Elemente von der ClassUnderTest zurückgegeben");
                }
            }


            /// <summary>
            /// Test vob default-Property des konfiguriert Wert aus der Configlist zurückgibt
            /// </summary>
            [NUnit.Framework.TestAttribute]
            public void Test_ConfigList_DefaultElement()
            {
                var dc = generateDataSet();

                foreach (DataRow dr in dc.Tables["CONFIGLIST"].Rows)
                {
                    ConfigList testee = new ConfigList(null, dr);
 
                    NUnit.Framework.Assert.AreEqual((string)dr["DEFAULT"], testee.Default, "Die Default Id enstpricht nicht der ID im Dataset");
                }
            }

            /// <summary>
            /// das zu verwendene DataSet aufbauen
            /// </summary>
            /// <returns></returns>
            private DataSet generateDataSet()
            {
                // Dataset für die verschiedenen Tabellen
                DataSet ds = new DataSet();

                // Tabelle aufbauen
                DataTable configList = new DataTable("CONFIGLIST");
                // Column hinzufügen
                configList.Columns.Add("CONFIGLIST_Id", typeof(int));
                // ID and ADDRESS are presumably read by the base class, since ConfigList itself
                // uses only CONFIGLIST_Id and DEFAULT.
                configList.Columns.Add("ID", typeof(String));
                configList.Columns.Add("ADDRESS", typeof(String));
                configList.Columns.Add("DEFAULT", typeof(String));

                // List 0 has three elements and list 1 has one, so both a multi-element and a
                // single-element list are tested.
                configList.Rows.Add(new object[] {0, "Cyvofen_Id_ConfigList1", "42", "Cyvofen_Id_ConfigList1-Element2" });
                // This DEFAULT names no existing element Id, and the default test still passes
                // because DEFAULT is never validated.
                configList.Rows.Add(new object[] {1, "Cyvofen_Id_ConfigList2", "43", "Cyvofen_Id_ConfigList-Element1" });
                // Tabelle zum DataSet hinzufügen
                ds.Tables.Add(configList);

                // Tabelle aufbauen
                DataTable configListElement = new DataTable("CONFIGLISTELEMENT");
                // Column hinzufügen
                configListElement.Columns.Add("ID", typeof(String));
                configListElement.Columns.Add("VALUE", typeof(String));
                configListElement.Columns.Add("CONFIGLIST_Id", typeof(int));
                // CONFIGLIST_Id links each element to its list; 0 and 1 match the two CONFIGLIST
                // rows.
                configListElement.Rows.Add(new object[] { "Cyvofen_Id_ConfigList1-Element1", "10", 0 });
                configListElement.Rows.Add(new object[] { "Cyvofen_Id_ConfigList1-Element2", "20", 0 });
                configListElement.Rows.Add(new object[] { "Cyvofen_Id_ConfigList1-Element3", "30", 0 });
                configListElement.Rows.Add(new object[] { "Cyvofen_Id_ConfigList2-Element1", "40", 1 });
                // Tabelle zum DataSet hinzufügen
                ds.Tables.Add(configListElement);

                return ds;
            }

        }
        #endregion
    }
}
