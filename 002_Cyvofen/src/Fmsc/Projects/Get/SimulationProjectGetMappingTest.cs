/*
 * Tests that SimulationProjectGetMapping reads the simulation mapping table of a ProjectDataSet
 * correctly. Each test builds the same three-row data set, wraps it with a stub project in a
 * SimulationProjectGetMapping, and calls one query method. The expected rows are taken straight
 * from the table, filtered by LINQ where needed. The returned items are then compared field by
 * field and position by position, so the query must keep the table's row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Get
{
    [TestFixture]
    public class SimulationPRojectGetMappingTest
    {
        /// <summary>
        /// A parameterless subclass of ProjectStubTemplate, so each test can create the project
        /// object that SimulationProjectGetMapping's constructor takes alongside the data set.
        /// </summary>
        private class ProjectStub : ProjectStubTemplate
        {
            public ProjectStub()
                : base()
            {
            }
        }

        /// <summary>
        /// Builds a data set holding one mapping table with rows (main 4, simulation 2, port),
        /// (main 5, simulation 3, port) and (main 4, simulation 2, device); the queries are
        /// expected to run against this data.
        /// </summary>
        private ProjectDataSet generateDataSet()
        {
            ProjectDataSet dataSet = new ProjectDataSet();
            Data.Tables.SimulationProjectMappingTable tab = new Data.Tables.SimulationProjectMappingTable();
            Data.Tables.SimulationProjectMappingRow row = tab.NewSimulationProjectMappingRow();
            row.MAIN_INDEX = 4;
            row.SIMULATION_INDEX = 2;
            row.MAPPED_TABLENAME = Data.Passive.PassivePort.Table_Name;
            tab.Add(row);
            row = tab.NewSimulationProjectMappingRow();
            row.MAIN_INDEX = 5;
            row.SIMULATION_INDEX = 3;
            row.MAPPED_TABLENAME = Data.Passive.PassivePort.Table_Name;
            tab.Add(row);
            row = tab.NewSimulationProjectMappingRow();
            // Same index pair as the first row but for the device table, so only a filter that
            // also checks the table name can tell the two rows apart.
            row.MAIN_INDEX = 4;
            row.SIMULATION_INDEX = 2;
            row.MAPPED_TABLENAME = Data.Passive.PassiveDevice.Table_Name;
            tab.Add(row);
            // The table must be added to the data set, since the getter and the tests reach it
            // only through dataSet.Tables by name.
            dataSet.Tables.Add(tab);
            return dataSet;
        }
        
        [Test]
        public void TestAll()
        {
            ProjectStub project = new ProjectStub();
            ProjectDataSet dataSet = generateDataSet();
            SimulationProjectGetMapping get = new SimulationProjectGetMapping(dataSet, project);
            List<ISimulationMappingItem> lst = get.All();
            // The tests read the table back from the data set under the name
            // SimulationMappingItem.Table_Name, so they rely on the mapping table being stored
            // under that name.
            Assert.AreEqual(dataSet.Tables[SimulationMappingItem.Table_Name].Rows.Count, lst.Count, "Falsche Anzahl der Zeilen gefunden");
            // Compares by index, so All must return the items in the same order as the table rows,
            // not only the same set.
            for (int i = 0; i < dataSet.Tables[SimulationMappingItem.Table_Name].Rows.Count; i++)
            {
                Data.Tables.SimulationProjectMappingRow row = dataSet.Tables[SimulationMappingItem.Table_Name].Rows[i] as Data.Tables.SimulationProjectMappingRow;
                Assert.AreEqual(row.MAIN_INDEX, lst[i].MainIndex, "Werte sind nicht gleich");
                Assert.AreEqual(row.SIMULATION_INDEX, lst[i].SimulationIndex, "Werte sind nicht gleich");
                Assert.AreEqual(row.MAPPED_TABLENAME, lst[i].MappedTableName, "Werte sind nicht gleich");
            }
        }

        [Test]
        public void TestByTableAndMainIndex()
        {
            ProjectStub project = new ProjectStub();
            ProjectDataSet dataSet = generateDataSet();
            string tableName = Data.Passive.PassivePort.Table_Name;
            // With the port table and main index 5, only the second row (5, 3, port) matches, so
            // one item is expected.
            int idx = 5;
            SimulationProjectGetMapping get = new SimulationProjectGetMapping(dataSet, project);
            List<ISimulationMappingItem> lst = get.ByTableAndMainIndex(tableName, idx);
            // The expected result is computed independently from the table with the same two
            // conditions, so the test follows the data without hard-coded counts.
            var rows = (dataSet.Tables[SimulationMappingItem.Table_Name] as Data.Tables.SimulationProjectMappingTable).Where((m)=>m.MAPPED_TABLENAME == tableName && m.MAIN_INDEX == idx);
            Assert.AreEqual(rows.Count(), lst.Count, "Falsche Anzahl der Zeilen gefunden");
            for (int i = 0; i < rows.Count(); i++)
            {
                Assert.AreEqual(rows.ElementAt(i).MAIN_INDEX, lst[i].MainIndex, "Werte sind nicht gleich");
                Assert.AreEqual(rows.ElementAt(i).SIMULATION_INDEX, lst[i].SimulationIndex, "Werte sind nicht gleich");
                Assert.AreEqual(rows.ElementAt(i).MAPPED_TABLENAME, lst[i].MappedTableName, "Werte sind nicht gleich");
            }
        }

        [Test]
        public void TestByTableAndSimuIndex()
        {
            ProjectStub project = new ProjectStub();
            ProjectDataSet dataSet = generateDataSet();
            string tableName = Data.Passive.PassiveDevice.Table_Name;
            // With the device table and simulation index 2, only the third row matches. The first
            // row also has simulation index 2 but belongs to the port table, so a query that
            // ignored the table name would return two items.
            int idx = 2;
            SimulationProjectGetMapping get = new SimulationProjectGetMapping(dataSet, project);
            List<ISimulationMappingItem> lst = get.ByTableAndSimuIndex(tableName, idx);
            var rows = (dataSet.Tables[SimulationMappingItem.Table_Name] as Data.Tables.SimulationProjectMappingTable).Where((m) => m.MAPPED_TABLENAME == tableName && m.SIMULATION_INDEX == idx);
            Assert.AreEqual(rows.Count(), lst.Count, "Falsche Anzahl der Zeilen gefunden");
            for (int i = 0; i < rows.Count(); i++)
            {
                Assert.AreEqual(rows.ElementAt(i).MAIN_INDEX, lst[i].MainIndex, "Werte sind nicht gleich");
                Assert.AreEqual(rows.ElementAt(i).SIMULATION_INDEX, lst[i].SimulationIndex, "Werte sind nicht gleich");
                Assert.AreEqual(rows.ElementAt(i).MAPPED_TABLENAME, lst[i].MappedTableName, "Werte sind nicht gleich");
            }
        }
    }
}
