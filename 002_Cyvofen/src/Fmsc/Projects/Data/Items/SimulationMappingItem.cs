/*
 * Represents one row of the SimulationMappings table: the name of a mapped table, an index from a
 * main table and an index in a simulation table. Each is held as a plain DataItemElement in the
 * base class's _pItemsList. The load constructor keeps the loaded elements themselves in its
 * fields instead of re-wrapping them, so the properties read and write the same elements the base
 * list holds. A load missing any of the three columns raises FE_NullPointerException, built from
 * the ErrorConfig in _pEC. The NUnit tests below cover default construction, construction from
 * values, and loading from an element array with a stub project.
 */
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using System.Linq;
using System.Collections.ObjectModel;
using System;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class SimulationMappingItem : DataItem
        ,ISimulationMappingItem
        {
        #region Table and ColumnNames
        /// <summary>
        /// Tablle der Datenbank.
        /// </summary>
        public static readonly string Table_Name = "SimulationMappings";

        /// <summary>
        /// Spaltenname des getribten Formulares
        /// </summary>
        public static string ColumnName_MAPPED_TABLENAME = "MAPPED_TABLE_NAME";
        /// <summary>
        /// Spaltenname des Formulares in dem sich der referenzierte Datensatz befindet.
        /// </summary>
        public static string ColumnName_MAIN_INDEX = "MAIN_INDEX";
        /// <summary>
        /// Spaltenname des getribten Formulares
        /// </summary>
        public static string ColumnName_SIMULATION_INDEX = "SIMULATION_INDEX";
        #endregion

        #region Private Attribute
        private DataItemElement _ItemMappedTableName;
        private DataItemElement _ItemMainIndex;
        private DataItemElement _ItemSimulationIndex;

        /// <summary>
        /// Every instance reads its own ErrorConfig from an XML resource embedded in the executing
        /// assembly, looked up by manifest name; the load constructor builds its error object from
        /// it.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml"),
            "CallaTia", 208);
        #endregion

        #region Constructors
        public SimulationMappingItem(string mapTableName, int mainIndex, int simulationIndex) : base()
        {
            _ItemMappedTableName = new DataItemElement(ColumnName_MAPPED_TABLENAME, mapTableName);
            _ItemMainIndex = new DataItemElement(ColumnName_MAIN_INDEX, mainIndex);
            _ItemSimulationIndex = new DataItemElement(ColumnName_SIMULATION_INDEX, simulationIndex);
            _pItemsList.Add(_ItemMappedTableName);
            _pItemsList.Add(_ItemMainIndex);
            _pItemsList.Add(_ItemSimulationIndex);

            _pTableName = Table_Name;
        }

        /// <summary>
        /// Chains to the value constructor, so a default item has MainIndex 0, SimulationIndex 0
        /// and an empty MappedTableName, as TestNewItemEmpty asserts.
        /// </summary>
        public SimulationMappingItem() : this("", 0, 0)
        {
        }

        /// <summary>
        /// Konstruktor für einen neuen DataItem anhand vorhandener Elemente.
        /// </summary>
        /// <param name="initElements">Zu verwendende Elemente</param>
        /// <param name="correspondingProject">Eltern- Projekt</param>
        public SimulationMappingItem(DataItemElement[] initElements, iProject correspondingProject) : base(initElements, correspondingProject)
        {
            // Elements initialisieren
            foreach (DataItemElement tmp in _pItemsList)
            {
                // Loaded elements are matched by Name, so their order in the array does not
                // matter. Elements for other columns, such as the index column in the load test,
                // are passed over here.
                if (tmp.Name == ColumnName_MAPPED_TABLENAME)
                {
                    _ItemMappedTableName = tmp;
                }
                else if (tmp.Name == ColumnName_MAIN_INDEX)
                {
                    _ItemMainIndex = tmp;
                }
                else if (tmp.Name == ColumnName_SIMULATION_INDEX)
                {
                    _ItemSimulationIndex = tmp;
                }
                // Leaves the loop once all three elements are found.
                if (_ItemMappedTableName != null && _ItemMainIndex != null && _ItemSimulationIndex != null)
                {
                    break;
                }
            }

            // Any column absent from the loaded elements leaves its field null and aborts
            // construction here.
            if (_ItemMappedTableName == null || _ItemMainIndex == null || _ItemSimulationIndex == null)
            {
                throw new FE_NullPointerException(new Error(_pEC, 1, 1));
            }
            _pTableName = Table_Name;
        }
        #endregion

        #region Properties
        public int MainIndex
        {
            // These are unboxing casts: MAIN_INDEX and SIMULATION_INDEX must hold boxed ints, or
            // the getters throw. The string cast on MAPPED_TABLE_NAME passes a null through
            // unchanged.
            get { return (int)_ItemMainIndex.Value; }
            // Setters write straight into the element object, so the new value is seen by anything
            // else holding that same element from _pItemsList.
            set { _ItemMainIndex.Value = value; }
        }

        public int SimulationIndex
        {
            get { return (int)_ItemSimulationIndex.Value; }
            set { _ItemSimulationIndex.Value = value; }
        }

        public string MappedTableName
        {
            get { return (string)_ItemMappedTableName.Value; }
            set { _ItemMappedTableName.Value = value; }
        }
        #endregion

    }

    #region Unit Tests
    /// <summary>
    /// This fixture sits at namespace level beside SimulationMappingItem, not nested inside it as
    /// in the other item classes.
    /// </summary>
    [TestFixture]
    public class SimulationMappingItemTest
    {

        [Test]
        public void TestNewItemEmpty()
        {
            SimulationMappingItem cut = new SimulationMappingItem();

            Assert.AreEqual(0, cut.MainIndex, "Falscher Initwert");
            Assert.AreEqual(0, cut.SimulationIndex, "Falscher Initwert");
            Assert.AreEqual("", cut.MappedTableName, "Falscher Initwert");

            // Each call hands iDataItem_Tests.TestDataItemElement the item, a property name, the
            // matching column constant, the value asserted above and two further sample values.
            iDataItem_Tests.TestDataItemElement(cut, "MainIndex", SimulationMappingItem.ColumnName_MAIN_INDEX, 0, new object[] { 3, 99 });
            iDataItem_Tests.TestDataItemElement(cut, "SimulationIndex", SimulationMappingItem.ColumnName_SIMULATION_INDEX, 0, new object[] { 53, 843 });
            iDataItem_Tests.TestDataItemElement(cut, "MappedTableName", SimulationMappingItem.ColumnName_MAPPED_TABLENAME, "", new object[] { "sometable", "othertable" });
        }

        [Test]
        public void TestNewItemWithValues()
        {
            string initTableName = "SomeTableName";
            int initMainIndex = 5;
            int initSimIndex = 93;

            SimulationMappingItem cut = new SimulationMappingItem(initTableName, initMainIndex, initSimIndex);

            Assert.AreEqual(initMainIndex, cut.MainIndex, "Falscher Initwert");
            Assert.AreEqual(initSimIndex, cut.SimulationIndex, "Falscher Initwert");
            Assert.AreEqual(initTableName, cut.MappedTableName, "Falscher Initwert");


            iDataItem_Tests.TestDataItemElement(cut, "MainIndex", SimulationMappingItem.ColumnName_MAIN_INDEX, 0, new object[] { 3, 99 });
            iDataItem_Tests.TestDataItemElement(cut, "SimulationIndex", SimulationMappingItem.ColumnName_SIMULATION_INDEX, 0, new object[] { 53, 843 });
            iDataItem_Tests.TestDataItemElement(cut, "MappedTableName", SimulationMappingItem.ColumnName_MAPPED_TABLENAME, "", new object[] { "sometable", "othertable" });
        }


        [Test]
        public void TestLoadItemWithValues()
        {
            string initTableName = "SomeTableName";
            int initMainIndex = 52;
            int initSimIndex = 3;
            
            // The stub serves as the iProject that the load constructor passes on to its base.
            iProject project = new ProjectStub();

            // The elements are listed in a different order from the value constructor and include
            // the index column, so the test exercises the name-based lookup.
            DataItemElement[] initElements = new ObservableCollection<DataItemElement>()
                {
                    new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
                    new DataItemElement(SimulationMappingItem.ColumnName_MAIN_INDEX, initMainIndex),
                    new DataItemElement(SimulationMappingItem.ColumnName_SIMULATION_INDEX, initSimIndex),
                    new DataItemElement(SimulationMappingItem.ColumnName_MAPPED_TABLENAME, initTableName)
                }.ToArray();

            SimulationMappingItem cut = new SimulationMappingItem(initElements, project);

            Assert.AreEqual(initMainIndex, cut.MainIndex, "Falscher Initwert");
            Assert.AreEqual(initSimIndex, cut.SimulationIndex, "Falscher Initwert");
            Assert.AreEqual(initTableName, cut.MappedTableName, "Falscher Initwert");
        }
    }

    /// <summary>
    /// An empty subclass of ProjectStubTemplate that gives the load test a concrete iProject to
    /// pass in.
    /// </summary>
    internal class ProjectStub : ProjectStubTemplate
    {
        public ProjectStub()
        {
        }
    }
    #endregion
}
