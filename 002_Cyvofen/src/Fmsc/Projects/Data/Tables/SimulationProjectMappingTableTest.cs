/*
 * NUnit tests for SimulationProjectMappingTable. They check the constructed schema: the table
 * name, an auto-incrementing int key seeded and stepped by 1 that is the sole primary key, and
 * three further columns with their data types. They also check that rows can be created through
 * both factory methods, added, read back by position and removed. Each test builds its own fresh
 * table, so the tests share no state and can run in any order.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;
using System.Data;
using System.Linq;

namespace Cyvofen.Fmsc.Projects.Data.Tables
{
    /// <summary>
    /// Die TestKlasse um die Funktionalität der Tabelle mit der Zuordnungstabelle zu testen.
    /// </summary>
    [TestFixture]
    public class SimulationProjectMappingTableTest
    {

        /// <summary>
        /// Testet ob der Konstruktor der Tabelle richtig funktioniert und diese Werte enthält die für die korrekte
        /// Funktionalität nötig sind
        /// </summary>
        [Test]
        public void ContructorTest()
        {
            // The table is held as a plain DataTable so that the schema is read through the base
            // DataTable API (TableName, Columns, PrimaryKey) rather than through typed accessors.
            DataTable table = new SimulationProjectMappingTable();

            Assert.AreEqual(SimulationMappingItem.Table_Name, table.TableName, "Falsche Name der Tabelle");

            // The key column is looked up by the shared index column name from iDataItem_statics,
            // not by a mapping-specific constant. The DataColumnCollection indexer yields null for
            // an unknown name, hence the NotNull check before any property is read.
            DataColumn pkColumn = table.Columns[iDataItem_statics.ColumnName_Index];
            Assert.NotNull(pkColumn, "Spalte Index in der Mapping-Tabelle ist falsch konfiguriert");
            Assert.AreEqual(typeof(int), pkColumn.DataType, "Falsche Datentyp in der Spalte");
            Assert.IsTrue(pkColumn.AutoIncrement, "Spalte Index in der Mapping-Tabelle ist falsch konfiguriert");
            // AutoIncrementSeed and AutoIncrementStep are long properties, so the expected values
            // are written as 1L. Seed 1 and step 1 mean the first added row gets key 1, the second
            // gets 2, and so on.
            Assert.AreEqual(1L, pkColumn.AutoIncrementSeed, "Spalte Index in der Mapping-Tabelle ist falsch konfiguriert");
            Assert.AreEqual(1L, pkColumn.AutoIncrementStep, "Spalte Index in der Mapping-Tabelle ist falsch konfiguriert");

            Assert.IsTrue(table.Columns.Contains(SimulationMappingItem.ColumnName_MAIN_INDEX), "Mapping Tabelle ist nicht komplett");
            Assert.IsTrue(table.Columns.Contains(SimulationMappingItem.ColumnName_SIMULATION_INDEX), "Mapping Tabelle ist nicht komplett");
            Assert.IsTrue(table.Columns.Contains(SimulationMappingItem.ColumnName_MAPPED_TABLENAME), "Mapping Tabelle ist nicht komplett");

            Assert.AreEqual(typeof(int), table.Columns[SimulationMappingItem.ColumnName_MAIN_INDEX].DataType, "Falsche Datentyp in der Spalte");
            Assert.AreEqual(typeof(int), table.Columns[SimulationMappingItem.ColumnName_SIMULATION_INDEX].DataType, "Falsche Datentyp in der Spalte");
            Assert.AreEqual(typeof(string), table.Columns[SimulationMappingItem.ColumnName_MAPPED_TABLENAME].DataType, "Falsche Datentyp in der Spalte");

            // Contains here is the LINQ extension over the DataColumn[] returned by PrimaryKey.
            // Together with the length check below, the key must consist of exactly the index
            // column and nothing else.
            Assert.IsTrue(table.PrimaryKey.Contains(pkColumn), "PrimaryKey wurde falsch gesetzt");
            Assert.AreEqual(1, table.PrimaryKey.Length, "PrimaryKey wurde falsch gesetzt");
        }

        /// <summary>
        /// Testet ob man eine neue Zeile holen kann
        /// </summary>
        [Test]
        public void NewRowTest()
        {
            SimulationProjectMappingTable table = new SimulationProjectMappingTable();

            SimulationProjectMappingRow row = table.NewSimulationProjectMappingRow();
            Assert.NotNull(row, "Neue Reihe wurde nicht erstellt");

            // GetNewRow's result is assigned to the same typed variable, so it must yield a
            // SimulationProjectMappingRow just like the named factory method.
            row = table.GetNewRow();
            Assert.NotNull(row, "Neue Reihe wurde nicht erstellt");
        }

        /// <summary>
        /// Testet ob man eine neue Zeile hinzufügen und auslesen kann
        /// </summary>
        [Test]
        public void AddGetSingleRowTest()
        {
            SimulationProjectMappingTable table = new SimulationProjectMappingTable();

            SimulationProjectMappingRow rowIn = table.NewSimulationProjectMappingRow();
            rowIn.MAIN_INDEX = 4;
            rowIn.SIMULATION_INDEX = 22;
            rowIn.MAPPED_TABLENAME = "somename";

            // The row only counts toward Rows after Add, which is what the count check below
            // relies on.
            table.Add(rowIn);

            Assert.AreEqual(1, table.Rows.Count, "Zeile wurde nicht hinzugefügt");

            // The indexer reads by position in Rows order, not by the MAIN_INDEX value.
            SimulationProjectMappingRow rowOut = table[0];

            Assert.AreEqual(rowIn.MAIN_INDEX, rowOut.MAIN_INDEX, "Falschen Wert in der gelesenen Zeile");
            Assert.AreEqual(rowIn.SIMULATION_INDEX, rowOut.SIMULATION_INDEX, "Falschen Wert in der gelesenen Zeile");
            Assert.AreEqual(rowIn.MAPPED_TABLENAME, rowOut.MAPPED_TABLENAME, "Falschen Wert in der gelesenen Zeile");
        }

        /// <summary>
        /// Testet ob man mehrere Zeilen hinzufuegen und auslesen kann
        /// </summary>
        [Test]
        public void AddGetTwoRowTest()
        {
            SimulationProjectMappingTable table = new SimulationProjectMappingTable();

            SimulationProjectMappingRow rowIn = table.NewSimulationProjectMappingRow();
            rowIn.MAIN_INDEX = 4;
            rowIn.SIMULATION_INDEX = 22;
            rowIn.MAPPED_TABLENAME = "somename";

            SimulationProjectMappingRow rowIn2 = table.NewSimulationProjectMappingRow();
            rowIn2.MAIN_INDEX = 43;
            rowIn2.SIMULATION_INDEX = 15;
            rowIn2.MAPPED_TABLENAME = "somename2";
            
            // The add order fixes the positions: rowIn lands at 0 and rowIn2 at 1. The distinct
            // values (4/22 against 43/15) make a swapped order fail the checks below.
            table.Add(rowIn);
            table.Add(rowIn2);

            Assert.AreEqual(2, table.Rows.Count, "Zeile wurde nicht hinzugefügt");

            SimulationProjectMappingRow rowOut = table[0];

            Assert.AreEqual(rowIn.MAIN_INDEX, rowOut.MAIN_INDEX, "Falschen Wert in der gelesenen Reihe");
            Assert.AreEqual(rowIn.SIMULATION_INDEX, rowOut.SIMULATION_INDEX, "Falschen Wert in der gelesenen Reihe");
            Assert.AreEqual(rowIn.MAPPED_TABLENAME, rowOut.MAPPED_TABLENAME, "Falschen Wert in der gelesenen Reihe");

            rowOut = table[1];
            Assert.AreEqual(rowIn2.MAIN_INDEX, rowOut.MAIN_INDEX, "Falschen Wert in der gelesenen Reihe");
            Assert.AreEqual(rowIn2.SIMULATION_INDEX, rowOut.SIMULATION_INDEX, "Falschen Wert in der gelesenen Reihe");
            Assert.AreEqual(rowIn2.MAPPED_TABLENAME, rowOut.MAPPED_TABLENAME, "Falschen Wert in der gelesenen Reihe");
        }

        /// <summary>
        /// Testet ob man eine Zeile aus der Tabelle entfernen kann
        /// </summary>
        [Test]
        public void AddRemoveRowTest()
        {
            SimulationProjectMappingTable table = new SimulationProjectMappingTable();

            // The column values are left unset because this test only depends on row identity, not
            // on content.
            SimulationProjectMappingRow rowIn = table.NewSimulationProjectMappingRow();
            SimulationProjectMappingRow rowIn2 = table.NewSimulationProjectMappingRow();

            table.Add(rowIn);
            table.Add(rowIn2);

            // Removing the first of two rows checks that Remove drops only the given row: rowIn
            // must be gone while rowIn2 stays in the table.
            table.Remove(rowIn);

            Assert.IsFalse(table.Contains(rowIn), "Die Zeile wurde nicht korrekt geloscht");
            Assert.IsTrue(table.Contains(rowIn2), "Die Zeile wurde nicht korrekt geloscht");
        }
    }
}
