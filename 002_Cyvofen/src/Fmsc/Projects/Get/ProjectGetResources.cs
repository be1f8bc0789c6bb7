/*
 * Reads resource rows from a project's data set and turns them into resource items bound to that
 * project. Every lookup takes the lock on the Resources table before reading and releases it in a
 * finally block, so a failing row conversion cannot leave the table locked. Each row is first
 * converted to data item elements; rows whose conversion yields null are skipped, so a result can
 * hold fewer items than there are matching rows. A request for another combination's global
 * resources is passed on to that combination's own resources getter. A nested NUnit fixture builds
 * a small table and checks each lookup field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using NUnit.Framework;
using System.Windows.Forms;


namespace Cyvofen.Fmsc.Projects.Get{
    /// <summary>
    /// Answers resource queries over one project's data set; both fields are set once in the
    /// constructor and shared by every query, and each item built is handed the same project.
    /// </summary>
    internal  class ProjectGetResources : IProjectGetResources{


        private ProjectDataSet _ProjectDataSet;
        private iProject _Project;

        public ProjectGetResources(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }


        /// <summary>
        /// Builds a new array on every read by converting the rows in table order. The lock is
        /// taken before the try, so if GetLock itself fails no release is attempted.
        /// </summary>
        public IResourceItem[] All
        {
            get
            {
                List<IResourceItem> ret = new List<IResourceItem>();
                ProjectGet.GetLock(_ProjectDataSet.Resources);
                try
                {


                    foreach (ProjectDataSet.ResourcesRow row in _ProjectDataSet.Resources.Rows)
                    {
                        // A null result means the row cannot be represented as an item; that row
                        // is left out instead of failing the whole call.
                        DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (DIEs != null)
                        {
                            ResourceItem newItem = new ResourceItem(DIEs, _Project);
                            ret.Add(newItem);
                        }
                    }
                }
                finally
                {
                    ProjectGet.ReleaseLock(_ProjectDataSet.Resources);
                }

                return ret.ToArray();

            }
        }

        /// <summary>
        /// Counts rows whose TYP, cast to ResourceType, equals resType. Only the raw rows are read
        /// and no items are built, so a row whose conversion would yield null is still counted here
        /// but is missing from All.
        /// </summary>
        public int CountOfType(ResourceType resType)
        {
            int count = 0;
            ProjectGet.GetLock(_ProjectDataSet.Resources);
            try
            {
                count = _ProjectDataSet.Resources.Count(res => (ResourceType)res.TYP == resType);
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.Resources);
            }
            return count;
        }

        /// <summary>
        /// Returns an item for the first row where table name, bind index and address all match.
        /// With the test data, Connector/4/5 selects the third row while ActivePort/4/5 would
        /// select the first, so the table name alone tells them apart. Returns null when nothing
        /// matches or when the matching row cannot be converted.
        /// </summary>
        public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
        {
            IResourceItem ret = null;
            ProjectGet.GetLock(_ProjectDataSet.Resources);
            try
            {
                var query = from resource in _ProjectDataSet.Resources.AsEnumerable()
                            where resource.BIND_TABLE_NAME == BindTableName &&
                            resource.BIND_INDEX == BindIndex &&
                            resource.ADDRESS == Address
                            select resource;
                // Count walks the query once and First walks it again; both passes run while the
                // lock is held.
                if (query.Count() > 0)
                {
                    DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(query.First());
                    if (DIEs != null)
                    {
                        ret = new ResourceItem(DIEs, _Project);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.Resources);
            }
            return ret;
        }

        /// <summary>
        /// Collects every row matching table name, bind index and type, in table order; an empty
        /// array, never null, means that no row matched.
        /// </summary>
        public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
        {
            List<IResourceItem> ret = new List<IResourceItem>();
            ProjectGet.GetLock(_ProjectDataSet.Resources);
            try
            {
                var query = from resource in _ProjectDataSet.Resources.AsEnumerable()
                            where resource.BIND_TABLE_NAME == BindTableName &&
                            resource.BIND_INDEX == BindIndex &&
                            (ResourceType)resource.TYP == Type
                            select resource;
                // A row is converted and wrapped only after it passes the filter, so rows that do
                // not match are never converted.
                foreach (ProjectDataSet.ResourcesRow row in query)
                {
                    DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (DIEs != null)
                    {
                        ResourceItem newItem = new ResourceItem(DIEs, _Project);
                        ret.Add(newItem);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.Resources);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Finds the row whose INDEX equals Index; if several rows share that value only the first
        /// in table order is used, and null is returned when none matches.
        /// </summary>
        public IResourceItem ByIndex(int Index)
        {
            IResourceItem ret = null;
            ProjectGet.GetLock(_ProjectDataSet.Resources);
            try
            {
                var query = from resource in _ProjectDataSet.Resources.AsEnumerable()
                            where resource.INDEX == Index
                            select resource;
                if (query.Count() > 0)
                {
                    DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(query.First());
                    if (DIEs != null)
                    {
                        ret = new ResourceItem(DIEs, _Project);
                    }
                }
            }
            finally
            {
               ProjectGet. ReleaseLock(_ProjectDataSet.Resources);
            }
            return ret;
        }

        /// <summary>
        /// Returns items for all rows not flagged INTERNAL, but only when this getter's project has
        /// the requested name; otherwise the call is handed to the combination with that name.
        /// </summary>
        public IResourceItem[] AllGlobalOfCombination(string combinationName)
        {
            if (_Project.Name != combinationName)
            {
                IMainCore par;
                // A combination project reaches the main core through its Owner; any other project
                // is cast to the main core directly.
                if (_Project is ICombinationProject)
                {
                    par = ((ICombinationProject)_Project).Owner;
                }
                else
                {
                    par = _Project as IMainCore;
                }
                // Looks up the combination by name through the main core and returns whatever its
                // resources getter yields for the same name; this project's own table is not read
                // in that case.
                IProjectCore comb = par.GetMainCore.CombinationProject.ByName(combinationName);
                return comb.GetCore.Resources.AllGlobalOfCombination(combinationName);
            }

            List<IResourceItem> ret = new List<IResourceItem>();
            ProjectGet.GetLock(_ProjectDataSet.Resources);
            try
            {

                foreach (ProjectDataSet.ResourcesRow row in _ProjectDataSet.Resources.Rows)
                {
                    // Rows flagged INTERNAL are left out; all other rows go through the same
                    // conversion as in All.
                    if (!row.INTERNAL)
                    {
                        DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (DIEs != null)
                        {
                            ResourceItem newItem = new ResourceItem(DIEs, _Project);
                            ret.Add(newItem);
                        }
                    }
                }
            }
            finally
            {
               ProjectGet. ReleaseLock(_ProjectDataSet.Resources);
            }

            return ret.ToArray();


        }


        

        /// <summary>
        /// NUnit fixture that runs each query against rows from generateDataSet and compares the
        /// returned item fields with the row fields.
        /// </summary>
        [TestFixture]
        private class Test_ProjectGetResources
        {

            /// <summary>
            /// Builds eight rows: two Timer rows at bind index 4 and address 5 that differ in table
            /// name, a Memory row at ActivePort bind index 6, a Memory row with no binding set, and
            /// two Timer and two Memory rows at ActivePort bind index 10. Row order matters because
            /// the address test selects rows 1 and 2 by position.
            /// </summary>
            private ProjectDataSet generateDataSet()
            {
                ProjectDataSet ret = new ProjectDataSet();
                ProjectDataSet.ResourcesRow row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Timer;
                row.ADDRESS = 5;
                row.ADDRESS_OUT = 10;
                row.BIND_INDEX = 4;
                row.BIND_TABLE_NAME = "ActivePort";

                ret.Resources.AddResourcesRow(row);


                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Memory;
                row.ADDRESS = 9;
                row.ADDRESS_OUT = 1;
                row.BIND_INDEX = 6;
                row.MAPPING = 17;
                row.BIND_TABLE_NAME = "ActivePort";
                ret.Resources.AddResourcesRow(row);

                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Timer;
                row.ADDRESS = 5;
                row.BIND_INDEX = 4;
                row.BIND_TABLE_NAME = "Connector";
                ret.Resources.AddResourcesRow(row);

                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Memory;
                row.ADDRESS = 9;
                ret.Resources.AddResourcesRow(row);
   
                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Timer;
                row.ADDRESS = 1;
                row.ADDRESS_OUT = 2;
                row.BIND_INDEX = 10;
                row.BIND_TABLE_NAME = "ActivePort";
                ret.Resources.AddResourcesRow(row);

                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Timer;
                row.ADDRESS = 3;
                row.ADDRESS_OUT = 4;
                row.BIND_INDEX = 10;
                row.BIND_TABLE_NAME = "ActivePort";
                ret.Resources.AddResourcesRow(row);

                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Memory;
                row.ADDRESS = 5;
                row.ADDRESS_OUT = 6;
                row.BIND_INDEX = 10;
                row.MAPPING = 17;
                row.BIND_TABLE_NAME = "ActivePort";
                ret.Resources.AddResourcesRow(row);

                row = ret.Resources.NewResourcesRow();
                row.TYP = ResourceType.Memory;
                row.ADDRESS = 7;
                row.ADDRESS_OUT = 8;
                row.BIND_INDEX = 10;
                row.BIND_TABLE_NAME = "ActivePort";
                ret.Resources.AddResourcesRow(row);


                return ret;
            }

            [ Test]
            public void Test_ProjectGetResources_All()
            {
                ProjectMainStub project     = new ProjectMainStub();
                ProjectDataSet  dataSet     = generateDataSet();
                ProjectGetResources test    = new ProjectGetResources(dataSet, project);

                IResourceItem [] itemArray  = test.All;

                // All must return one item per row, which also requires every row in this data to
                // convert to non-null elements.
                Assert.AreEqual(dataSet.Resources.Rows.Count, itemArray.Count(), "Falsche Anzahl von Resourcen zurückgegeben");

                // Items are matched to rows through INDEX, so the check does not depend on the
                // order of the returned array.
                foreach (ProjectDataSet.ResourcesRow row in dataSet.Resources )
                {
                    bool found = false;
                    foreach (IResourceItem item in itemArray)
                    {
                        if (item.Index == row.INDEX)
                        {
                            helperCheckItemAndRow(item, row);
                            found = true;
                        }
                    }
                    Assert.IsTrue(found, "Eintrag nicht gefunden");
                    
                }
            }
            [ Test]
            public void Test_ProjectGetResources_ByBindingAndType()
            {
                // For ActivePort and bind index 10, rows 4 and 5 are Timer and rows 6 and 7 are
                // Memory, so each of the two calls below should return two items.
                int bindindex = 10;
                string bindtablename = "ActivePort";
                ProjectMainStub project     = new ProjectMainStub();
                ProjectDataSet dataSet      = generateDataSet();
                ProjectGetResources test    = new ProjectGetResources(dataSet, project);

                IResourceItem [] itemArray  = test.ByBindingAndType(bindtablename, bindindex, ResourceType.Timer);

                int found = 0;
                foreach (ProjectDataSet.ResourcesRow row in dataSet.Resources)
                {
                    if( row.BIND_TABLE_NAME == bindtablename &&
                        row.BIND_INDEX == bindindex &&
                        (int)row.TYP == (int)ResourceType.Timer
                        )
                    {
                        foreach (IResourceItem item in itemArray)
                        {
                            if (item.Index == row.INDEX)
                            {
                                helperCheckItemAndRow(item, row);
                                found++;
                            }
                        }
                    }
                }
                // Compares the number of rows matched by hand with the returned length, so any
                // extra item from another binding or type fails the test.
                Assert.AreEqual(found, itemArray.Length, "Falsche Anzahl von ergebnissen gefunden");

                itemArray = test.ByBindingAndType(bindtablename, bindindex, ResourceType.Memory);
                found = 0;
                foreach (ProjectDataSet.ResourcesRow row in dataSet.Resources)
                {
                    if( row.BIND_TABLE_NAME == bindtablename &&
                        row.BIND_INDEX == bindindex &&
                        (int)row.TYP == (int)ResourceType.Memory
                        )
                    {
                        foreach (IResourceItem item in itemArray)
                        {
                            if (item.Index == row.INDEX)
                            {
                                helperCheckItemAndRow(item, row);
                            	found++;
                            }
                        }
                    }
                }
                Assert.AreEqual(found, itemArray.Length, "Falsche Anzahl von ergebnissen gefunden");
            }

            [ Test]
            public void Test_ProjectGetResources_ByBindingAndAddress()
            {
                ProjectMainStub project = new ProjectMainStub();
                ProjectDataSet dataSet = generateDataSet();
                ProjectGetResources test = new ProjectGetResources(dataSet, project);
                
                //[1]
                int Address = 9;
                // Row 1 is the only row with address 9 and bind index 6 under ActivePort; row 3
                // also has address 9 but no binding.
                int BindingIndex = 6;
                IResourceItem item = test.ByBindingAndAddress("ActivePort", BindingIndex, Address);
                helperCheckItemAndRow(item, dataSet.Resources[1]);

                //[2]
                Address = 5;
                // Row 2 is chosen over row 0, which also has address 5 and bind index 4, because
                // only row 2 carries the table name Connector.
                BindingIndex = 4;
                item = test.ByBindingAndAddress("Connector", BindingIndex, Address);
                helperCheckItemAndRow(item, dataSet.Resources[2]);

                //Not found
                Address = 6;
                BindingIndex = 1;
                // No row uses the table name ActiveText, so the lookup must return null.
                item = test.ByBindingAndAddress("ActiveText", BindingIndex, Address);
                Assert.IsNull(item, "result ist nicht null obwohl kein Objekt gefunden werden kann");
                


            }
            [Test]
            public void Test_ProjectGetResources_ByIndex()
            {
                ProjectMainStub project = new ProjectMainStub();
                ProjectDataSet dataSet = generateDataSet();
                ProjectGetResources test = new ProjectGetResources(dataSet, project);

                // Looks up every row by its own INDEX and expects the item to carry the same field
                // values.
                foreach(ProjectDataSet.ResourcesRow row in dataSet.Resources) 
                {
                    IResourceItem item = test.ByIndex(row.INDEX);
                    helperCheckItemAndRow(item, row);
                }

            }

            /// <summary>
            /// Compares every field the item exposes with the row it was built from, so a field
            /// mapped wrongly in ResourceItem fails with its own message.
            /// </summary>
            private void helperCheckItemAndRow(IResourceItem item, ProjectDataSet.ResourcesRow row)
            {
                Assert.AreEqual(row.INDEX, item.Index, "Falscher Index");
                Assert.AreEqual(row.ADDRESS, item.Address, "Falsche Address");
                Assert.AreEqual(row.ADDRESS_OUT, item.AddressOut, "Falsche Address");
                Assert.AreEqual(row.BIND_INDEX, item.BindIndex, "Falscher BindIndex");
                Assert.AreEqual(row.BIND_TABLE_NAME, item.BindTableName, "Falscher BindTableName");
                Assert.AreEqual(row.MAPPING, item.Mapping, "Falsches Mapping");
                Assert.AreEqual(row.TYP, item.Type, "Falscher Typ");
                
                
            }


            /// <summary>
            /// Empty stub project; in these tests it is only handed to the item constructors.
            /// </summary>
            private class ProjectMainStub : MainProjectStubTemplateEmpty
            {
                 
                  
            }


        }



    }
}
