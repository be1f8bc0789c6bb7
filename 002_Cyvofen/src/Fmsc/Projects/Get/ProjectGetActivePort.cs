/*
 * Answers read-only queries about the rows of a ProjectDataSet's ActivePorts table, returning
 * rectangles, row indexes or iActivePort objects built through ByIndex or straight from row
 * elements. Every query locks each table it reads through ProjectGet and releases the lock in a
 * finally block, so a failing row read still frees it. Geometric queries add each row's BOUNDS
 * offsets to its X/Y position. Binding queries follow BIND_TABLE_NAME/BIND_INDEX links from
 * devices, modules or combinations through PassivePorts to ActivePorts. Queries that lock several
 * tables wait a bounded time and throw TimeoutException if they fail, and a nested NUnit fixture
 * checks ordering and collision results on a small dataset.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Cyvofen.Core;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Keeps no cached rows: each call reads the current table contents, so edits made between
    /// calls show up in the next result, which the collision test relies on when it moves ports and
    /// changes the field size.
    /// </summary>
    public class ProjectGetActivePort : iProjectGetActivePort
    {
        /// <summary>
        /// Its table objects double as the lock keys handed to ProjectGet, so the table read and
        /// the lock taken are always the same object.
        /// </summary>
        private ProjectDataSet _ProjectDataSet;
        /// <summary>
        /// Supplies FieldSize for turning grid bounds into real coordinates and is passed to every
        /// ActivePort created here.
        /// </summary>
        private iProject _Project;

        public ProjectGetActivePort(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        public int Count()
        {
            return _ProjectDataSet.ActivePorts.Count;
        }

        /// <summary>
        /// Returns, in table order, the bounds of each port that meet targetArea, in the row's own
        /// units with no FieldSize scaling, unlike IsCollisionWithActivePort.
        /// </summary>
        public Rect[] BoundsInArea(Rect targetArea)
        {
            var result = new List<Rect>();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow activePort in _ProjectDataSet.ActivePorts)
                {
                    // WPF's Rect.IntersectsWith counts rectangles that only share an edge as
                    // intersecting. Trimming 0.1 from width and height drops a target that only
                    // touches the port's right or bottom edge: bounds at X 0 with width 10 become
                    // 0..9.9, so an area starting at X 10 no longer matches. The returned
                    // rectangle is the trimmed one, and a stored width or height below 0.1 gives a
                    // negative size, which the Rect constructor rejects with ArgumentException.
                    var bounds = new Rect(
                                        activePort.BOUNDS_X + activePort.X,
                                        activePort.BOUNDS_Y + activePort.Y,
                                        activePort.BOUNDS_WIDTH - 0.1,
                                        activePort.BOUNDS_HEIGHT - 0.1);
                    if (bounds.IntersectsWith(targetArea))
                    {
                        result.Add(bounds);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Returns the INDEX of each port whose bounds, scaled to real coordinates by the project's
        /// current FieldSize, intersect area; an empty list means no collision.
        /// </summary>
        public List<int> IsCollisionWithActivePort(Rect area)
        {
            var activePortIds = new List<int>();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow activePort in _ProjectDataSet.ActivePorts)
                {
                    // The grid rectangle uses the untrimmed bounds. GetRealRect converts it with
                    // FieldSize, so the same grid data meets different areas as the field size
                    // changes, which the tests below exercise.
                    GridRect rect = new GridRect(activePort.BOUNDS_X + activePort.X, activePort.BOUNDS_Y + activePort.Y, activePort.BOUNDS_WIDTH, activePort.BOUNDS_HEIGHT);

                    Rect bounds = rect.GetRealRect(_Project.FieldSize);
                    if (bounds.IntersectsWith(area))
                        activePortIds.Add(activePort.INDEX);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return activePortIds;
        }

        /// <summary>
        /// Builds one iActivePort per row, in table order, through ByIndex while the lock is held;
        /// when ByIndex finds no elements for an index it returns null, and that null is added to
        /// the list as it is.
        /// </summary>
        public List<iActivePort> All()
        {
            var result = new List<iActivePort>();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                for (int i = 0; i < _ProjectDataSet.ActivePorts.Count; i++)
                {
                    iActivePort ia = ByIndex((_ProjectDataSet.ActivePorts[i].INDEX));
                    result.Add(ia);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result;
        }

        /// <summary>
        /// Returns the first row whose X/Y/WIDTH/HEIGHT cell rectangle contains point, or null if
        /// none does. The test is half-open: a port at X 2 with WIDTH 3 covers X 2, 3 and 4 but not
        /// 5.
        /// </summary>
        public iActivePort AtGridPoint(GridPoint point)
        {
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow Row in _ProjectDataSet.ActivePorts.Rows)
                {
                    if (Row.X <= point.X && Row.X + Row.WIDTH > point .X
                      && Row.Y <= point.Y && Row.Y + Row.HEIGHT > point.Y)
                    {
                        // Returning from inside try still runs the finally block, so the lock is
                        // released on this path too.
                        return ByIndex(Row.INDEX);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return null;
        }

        /// <summary>
        /// Returns the position-offset BOUNDS rectangle of the last row containing testPoint, since
        /// later matches overwrite earlier ones. With no match it returns a zero-sized Rect at 0,0,
        /// not Rect.Empty as the int overload does.
        /// </summary>
        public Rect BoundsAtGridPoint(GridPoint testPoint)
        {
            Rect result = new Rect();
            Rect targetArea = new Rect();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow activePort in _ProjectDataSet.ActivePorts.Rows)
                {
                    // Rect is a struct, so one instance is reused for every row and the assignment
                    // below copies it; later iterations leave a stored result unchanged.
                    targetArea.X = activePort.X + activePort.BOUNDS_X;
                    targetArea.Width = activePort.BOUNDS_WIDTH;
                    targetArea.Y = activePort.Y + activePort.BOUNDS_Y;
                    targetArea.Height = activePort.BOUNDS_HEIGHT;

                    // Same half-open containment as AtGridPoint but against BOUNDS; Right and
                    // Bottom are X + Width and Y + Height.
                    if (testPoint.X >= targetArea.X && testPoint.X < targetArea.Right &&
                        testPoint.Y >= targetArea.Y && testPoint.Y < targetArea.Bottom)
                    {
                        result = targetArea;
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result;
        }

        /// <summary>
        /// Collects the ports whose binding points at row bindIndex of table bindTableName, each
        /// rebuilt through ByIndex, in table order.
        /// </summary>
        public List<iActivePort> ByBinding(string bindTableName, int bindIndex)
        {
            var result = new List<iActivePort>();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
            // Where is deferred, so the table is only read by the foreach below, still inside the
            // lock.
            EnumerableRowCollection<ProjectDataSet.ActivePortsRow> rows = _ProjectDataSet.ActivePorts.AsEnumerable().Where(activePort => activePort.BIND_TABLE_NAME == bindTableName && activePort.BIND_INDEX == bindIndex);
            foreach (ProjectDataSet.ActivePortsRow row in rows)
            {
                iActivePort activePort = ByIndex(row.INDEX);
                result.Add(activePort);
            }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result;
        }

        /// <summary>
        /// Takes no lock itself; the callers in this class already hold the ActivePorts lock when
        /// they call it. Returns null when ProjectGet finds no elements for the index, otherwise an
        /// ActivePort tagged with this table's name and the given index.
        /// </summary>
        public iActivePort ByIndex(int index)
        {
            iActivePort result = null;
            Data.Items.DataItemElement[] elements = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.ActivePorts, Convert.ToInt32(index));
            if (elements != null)
            {
                result = new ActivePort(elements, _Project)
                         {
                             TableName = _ProjectDataSet.ActivePorts.TableName,
                             Index = index
                         };
            }
            return result;
        }

        /// <summary>
        /// Follows the chain from combinations with the given NAME, to the passive ports bound to
        /// each of them, to the active ports bound to each passive port, and returns the active
        /// ports in that nested order. If several combinations share the name, all of them
        /// contribute.
        /// </summary>
        public List<iActivePort> OfCombinationProject(string combinationName)
        {
            var activePortList = new List<iActivePort>();
            object[] objs = {_ProjectDataSet.PassiveCombinations, _ProjectDataSet.PassivePorts, _ProjectDataSet.ActivePorts};

            // All three tables are locked together because the chain reads each of them. If
            // TryGetLocks can't obtain them within the 10000 timeout, the method throws
            // TimeoutException carrying its own name and reads nothing.
            if (!ProjectGet.TryGetLocks(objs, 10000))
            {
                throw new TimeoutException("OfCombinationProject");
            }

            try
            {
                EnumerableRowCollection<ProjectDataSet.PassiveCombinationsRow> passiveCombinations = _ProjectDataSet.PassiveCombinations.AsEnumerable().Where(
                    combination => combination.NAME == combinationName);
                foreach (ProjectDataSet.PassiveCombinationsRow passiveCombination in passiveCombinations)
                {
                    EnumerableRowCollection<ProjectDataSet.PassivePortsRow> passivePorts =
                        _ProjectDataSet.PassivePorts.AsEnumerable().Where(
                            passivePort =>
                            passivePort.BIND_INDEX == passiveCombination.INDEX
                            && passivePort.BIND_TABLE_NAME ==
                            _ProjectDataSet.PassiveCombinations.TableName);
                    foreach (ProjectDataSet.PassivePortsRow passivePort in passivePorts)
                    {
                        EnumerableRowCollection<ProjectDataSet.ActivePortsRow> activePorts =
                            _ProjectDataSet.ActivePorts.AsEnumerable().Where(
                                activePort =>
                                activePort.BIND_INDEX == passivePort.INDEX
                                && activePort.BIND_TABLE_NAME == passivePort.Table.TableName);
                        foreach (ProjectDataSet.ActivePortsRow activePort in activePorts)
                        {
                            // These ports are built straight from the row's elements; TableName
                            // and Index are not assigned here, unlike in ByIndex.
                            Data.Items.DataItemElement[] elements = ProjectGet.GetDataItemElementsFromDataRow(activePort);
                            if (elements != null)
                            {
                                activePortList.Add(
                                    new ActivePort(elements, _Project));
                            }
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLocks(objs);
            }

            return activePortList;
        }

        /// <summary>
        /// Wraps each row in a Status and keeps the ports whose status Contains the given one. Rows
        /// and the typed indexer are both addressed by position i, so they refer to the same row.
        /// </summary>
        public List<iActivePort> WithStatus(iStatus status)
        {
            var result = new List<iActivePort>();
            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                for (int i = 0; i < _ProjectDataSet.ActivePorts.Count; i++)
                {
                    var otherStatus = new Status(_ProjectDataSet.ActivePorts.Rows[i]);
                    if (otherStatus.Contains(status))
                    {
                        result.Add(ByIndex((_ProjectDataSet.ActivePorts[i].INDEX)));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result;
        }

        /// <summary>
        /// Integer-coordinate variant of the GridPoint overload with the same last-match rule, but
        /// an unmatched point yields Rect.Empty, which callers can detect with IsEmpty.
        /// </summary>
        public Rect BoundsAtGridPoint(int x, int y)
        {
            Rect result = Rect.Empty;
            Rect rect = new Rect();

            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow row in _ProjectDataSet.ActivePorts.Rows)
                {
                    rect.X = row.X + row.BOUNDS_X;
                    rect.Width = row.BOUNDS_WIDTH;
                    rect.Y = row.Y + row.BOUNDS_Y;
                    rect.Height = row.BOUNDS_HEIGHT;

                    if (x >= rect.X && x < rect.Right &&
                        y >= rect.Y && y < rect.Bottom)
                    {
                        result = rect;
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return result;
        }

        /// <summary>
        /// Maps a device number to the active ports reachable through that device's passive ports.
        /// Only the first PassiveDevices row with the number is used, and an unknown number returns
        /// an empty list without error.
        /// </summary>
        public List<iActivePort> ByDeviceNumber(int deviceNumber)
        {
            var activePortList = new List<iActivePort>();
            object[] lockObjs = new object []
                          {
                              _ProjectDataSet.PassiveDevices,
                              _ProjectDataSet.PassivePorts,
                              _ProjectDataSet.ActivePorts
                          };

            if (!ProjectGet.TryGetLocks(lockObjs, 10000))
            {
                throw new TimeoutException("ByDeviceNumber");
            }

            try
            {
                ProjectDataSet.PassiveDevicesRow pDevice =
                    _ProjectDataSet.PassiveDevices.FirstOrDefault(row => row.DEVICE_NR == deviceNumber);

                if (pDevice != null)
                {
                    // Parallel.ForEach adds from several threads at once, so a ConcurrentBag
                    // gathers the matching passive port indexes. Its order is unspecified, which
                    // does not matter because the bag is only used for membership tests.
                    var pPortIndexes = new ConcurrentBag<int>();
                    Parallel.ForEach(_ProjectDataSet.PassivePorts, row =>
                                                                       {
                                                                           if (row.BIND_INDEX == pDevice.INDEX &&
                                                                               row.BIND_TABLE_NAME ==
                                                                               pDevice.Table.TableName)
                                                                           {
                                                                               pPortIndexes.Add(row.INDEX);
                                                                           }
                                                                       });

                    // Results follow ActivePorts table order, not bag order, and include only
                    // ports whose binding names the PassivePorts table. The test expects device 0
                    // to yield activeport1 and then activeport2, the order in which they were
                    // added.
                    foreach (
                        ProjectDataSet.ActivePortsRow activePort in
                            _ProjectDataSet.ActivePorts.Where(
                                activePort =>
                                pPortIndexes.Contains(activePort.BIND_INDEX) &&
                                activePort.BIND_TABLE_NAME ==
                                _ProjectDataSet.PassivePorts.TableName))
                    {
                        Data.Items.DataItemElement[] elements = ProjectGet.GetDataItemElementsFromDataRow(activePort);
                        if (elements != null)
                        {
                            // Only TableName is set here; Index is not assigned.
                            var aPort = new ActivePort(elements, _Project) {TableName = _ProjectDataSet.ActivePorts.TableName};
                            activePortList.Add(aPort);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLocks(lockObjs);
            }

            return activePortList;
        }

        /// <summary>
        /// Returns, for every passive module and combination taken in CallPosition order, the first
        /// active port bound to each of its passive ports. Items with equal CallPosition keep
        /// modules ahead of combinations, because OrderBy is stable and modules come first in the
        /// Concat.
        /// </summary>
        public List<iActivePort> OfAppModulesAndCombinations()
        {
            var activePortList = new List<iActivePort>();

            object[] objLock = new object[]
                               {
                                   _ProjectDataSet.PassiveCombinations,
                                   _ProjectDataSet.PassiveModules,
                                   _ProjectDataSet.PassivePorts,
                                   _ProjectDataSet.ActivePorts
                               };

            if (!ProjectGet.TryGetLocks(objLock, 10000))
            {
                throw new TimeoutException("OfAppModulesAndCombinations");
            }

            // These queries are deferred, so nothing is read until the foreach inside try, after
            // the locks are held. The inner sorts only decide the order among ties in the final
            // sort.
            var modulesAsItem = from passiveModule
                                in _ProjectDataSet.PassiveModules.AsEnumerable().OrderBy(passiveModule => passiveModule.CallPosition)
                                select new
                                           {
                                               // Modules and combinations are projected to one
                                               // shape so they can be merged and sorted together;
                                               // TableName keeps apart items from the two tables
                                               // that share an INDEX.
                                               INDEX = passiveModule.INDEX,
                                               TableName = passiveModule.Table.TableName,
                                               CallPosition = passiveModule.CallPosition
                                           };

            var combinationsAsItem = from passiveCombination
                                        in _ProjectDataSet.PassiveCombinations.AsEnumerable().OrderBy(passiveCombination => passiveCombination.CallPosition)
                                     select new
                                                {
                                                    INDEX = passiveCombination.INDEX,
                                                    TableName = passiveCombination.Table.TableName,
                                                    CallPosition = passiveCombination.CallPosition
                                                };

            var passiveItems = modulesAsItem.Concat(combinationsAsItem).OrderBy(el => el.CallPosition);

            try
            {
                foreach (var item in passiveItems)
                {
                    // Passive ports of the current item, matched on both table name and index.
                    var PassivePortsINDEXes = from passivePort
                                                  in _ProjectDataSet.PassivePorts.AsEnumerable().Where(
                                                      passivePort =>
                                                      passivePort.BIND_TABLE_NAME == item.TableName &&
                                                      passivePort.BIND_INDEX == item.INDEX)
                                              select passivePort.INDEX;

                    foreach (var index in PassivePortsINDEXes)
                    {
                        var actIndexes = from activePort 
                                            in _ProjectDataSet.ActivePorts.AsEnumerable().Where(activePort => activePort.BIND_TABLE_NAME == _ProjectDataSet.PassivePorts.TableName 
                                                                                                              && activePort.BIND_INDEX == index)
                                         select activePort.INDEX;

                        // Only the first active port bound to a passive port is taken, even when
                        // several are bound to it, and passive ports with none are skipped. First
                        // re-runs the query, still under the locks.
                        if (actIndexes != null && actIndexes.Any())
                        {
                            iActivePort aPort = ByIndex(actIndexes.First());
                            activePortList.Add(aPort);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLocks(objLock);
            }

            return activePortList;
        }

        #region Test

        /// <summary>
        /// Nested NUnit fixture that runs the binding and collision queries against an in-memory
        /// dataset.
        /// </summary>
        [TestFixture]
        private class Test_ProjectGetActivePort
        {
            /// <summary>
            /// Stub whose FieldSize can be changed between calls; it starts at 5 by 5.
            /// </summary>
            private class ProjectStub : ProjectStubTemplateEmpty
            {
                public Size _FileSize = new Size(5.0d, 5.0d);

                public override Size FieldSize
                {
                    get { return _FileSize; }
                    set { _FileSize = value; }
                }
            }

            /// <summary>
            /// Builds two devices, three modules, one combination, six passive ports and seven
            /// active ports, and binds every active port to the PassivePorts table. The expected
            /// results depend on the INDEX values the tables assign as rows are added.
            /// </summary>
            private ProjectDataSet generateProjectDataSet()
            {
                var myProj = new ProjectDataSet();

                #region Devices

                ProjectDataSet.PassiveDevicesRow masterDevice = myProj.PassiveDevices.NewPassiveDevicesRow();
                masterDevice.ID = "Cyvofen_Id_dev_master";
                masterDevice.DEVICE_NR = 0;
                myProj.PassiveDevices.AddPassiveDevicesRow(masterDevice);

                ProjectDataSet.PassiveDevicesRow slaveDevice = myProj.PassiveDevices.NewPassiveDevicesRow();
                slaveDevice.ID = "Cyvofen_Id_dev_slave";
                slaveDevice.DEVICE_NR = 2;
                myProj.PassiveDevices.AddPassiveDevicesRow(slaveDevice);

                #endregion Devices

                #region AppModule and Combinations

                ProjectDataSet.PassiveModulesRow module = myProj.PassiveModules.NewPassiveModulesRow();
                module.ID = "Cyvofen_Id_AppModul";
                module.CallPosition = 4;
                myProj.PassiveModules.AddPassiveModulesRow(module);

                ProjectDataSet.PassiveModulesRow second_module = myProj.PassiveModules.NewPassiveModulesRow();
                second_module.ID = "Cyvofen_Id_AppModul_second";
                second_module.CallPosition = 1;
                myProj.PassiveModules.AddPassiveModulesRow(second_module);

                ProjectDataSet.PassiveModulesRow third_module = myProj.PassiveModules.NewPassiveModulesRow();
                third_module.ID = "Cyvofen_Id_AppModul_third";
                third_module.CallPosition = 3;
                myProj.PassiveModules.AddPassiveModulesRow(third_module);

                ProjectDataSet.PassiveCombinationsRow combination = myProj.PassiveCombinations.NewPassiveCombinationsRow();
                combination.ID = "Cyvofen_Id_Kombination";
                combination.CallPosition = 2;
                myProj.PassiveCombinations.AddPassiveCombinationsRow(combination);

                #endregion AppModule and Combinations

                #region PassivePorts of Devices / Combinations / AppModules

                ProjectDataSet.PassivePortsRow pPortOfMaster = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfMaster.BIND_TABLE_NAME = masterDevice.Table.TableName;
                pPortOfMaster.BIND_INDEX = 1;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfMaster);

                ProjectDataSet.PassivePortsRow pPortOfFirstModule = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfFirstModule.BIND_TABLE_NAME = module.Table.TableName;
                pPortOfFirstModule.BIND_INDEX = 1;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfFirstModule);

                ProjectDataSet.PassivePortsRow pPortOfMasterSec = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfMasterSec.BIND_TABLE_NAME = masterDevice.Table.TableName;
                pPortOfMasterSec.BIND_INDEX = 2;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfMasterSec);

                ProjectDataSet.PassivePortsRow pPortOfSecondModule = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfSecondModule.BIND_TABLE_NAME = module.Table.TableName;
                pPortOfSecondModule.BIND_INDEX = 3;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfSecondModule);

                ProjectDataSet.PassivePortsRow pPortOfFirstModuleSec = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfFirstModuleSec.BIND_TABLE_NAME = module.Table.TableName;
                pPortOfFirstModuleSec.BIND_INDEX = 2;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfFirstModuleSec);

                ProjectDataSet.PassivePortsRow pPortOfCombination = myProj.PassivePorts.NewPassivePortsRow();
                pPortOfCombination.BIND_TABLE_NAME = combination.Table.TableName;
                pPortOfCombination.BIND_INDEX = 1;
                myProj.PassivePorts.AddPassivePortsRow(pPortOfCombination);

                #endregion PassivePorts of Devices / Combinations / AppModules

                #region ActivePorts

                ProjectDataSet.ActivePortsRow activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 1;
                activePort.ID = "Cyvofen_Id_dev_master-activeport1";
                myProj.ActivePorts.AddActivePortsRow(activePort);

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 1;
                activePort.ID = "Cyvofen_Id_dev_master-activeport2";
                myProj.ActivePorts.AddActivePortsRow(activePort);

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 3;
                activePort.ID = "Cyvofen_Id_dev_slave-ActivePort1";
                myProj.ActivePorts.AddActivePortsRow(activePort);

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 2;
                activePort.ID = "Cyvofen_Id_AppModul1_CallPos4";
                myProj.ActivePorts.AddActivePortsRow(activePort);

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 6;
                myProj.ActivePorts.AddActivePortsRow(activePort);
                // Setting ID after the row is added still updates the table, since the added row
                // object is the one the table holds.
                activePort.ID = "Cyvofen_Id_Combination1_CallPos2";

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 5;
                myProj.ActivePorts.AddActivePortsRow(activePort);
                activePort.ID = "Cyvofen_Id_AppModul2_CallPos1";

                activePort = myProj.ActivePorts.NewActivePortsRow();
                activePort.BIND_TABLE_NAME = pPortOfMaster.Table.TableName;
                activePort.BIND_INDEX = 4;
                myProj.ActivePorts.AddActivePortsRow(activePort);
                activePort.ID = "Cyvofen_Id_AppModul3_CallPos3";

                #endregion ActivePorts

                return myProj;
            }

            /// <summary>
            /// Device 0 must give two ports in table order, device 1 matches no PassiveDevices row
            /// and gives none, and device 2 gives the slave port.
            /// </summary>
            [Test]
            public void Test_ProjectGetActivePort_ByDeviceNumber()
            {
                ProjectDataSet myProj = generateProjectDataSet();
                var projectStub = new ProjectStub();

                var activePortGet = new ProjectGetActivePort(myProj, projectStub);

                List<iActivePort> result = activePortGet.ByDeviceNumber(0);
                Assert.AreEqual(2, result.Count, "Es wurde nicht die richtige Anzahl von ActivePorts gefunden");
                Assert.AreEqual("Cyvofen_Id_dev_master-activeport1", result[0].Id, "Es wurde der falsche ActivePort zurückgegeben");
                Assert.AreEqual("Cyvofen_Id_dev_master-activeport2", result[1].Id, "Es wurde der falsche ActivePort zurückgegeben");

                result = activePortGet.ByDeviceNumber(1);
                Assert.AreEqual(0, result.Count, "Es wurde nicht die richtige Anzahl von ActivePorts gefunden");

                result = activePortGet.ByDeviceNumber(2);
                Assert.AreEqual("Cyvofen_Id_dev_slave-ActivePort1", result[0].Id, "Es wurde der falsche ActivePort zurückgegeben");
            }

            [Test]
            public void Test_ProjectGetActivePort_OfAppModulesAndCombinations()
            {
                ProjectDataSet myProj = generateProjectDataSet();
                var projectStub = new ProjectStub();

                var activePortGet = new ProjectGetActivePort(myProj, projectStub);

                // The expected order follows CallPosition: AppModul2 at 1, the combination at 2,
                // AppModul3 at 3 and AppModul1 at 4, whatever order the rows were added in.
                List<iActivePort> result = activePortGet.OfAppModulesAndCombinations();
                Assert.AreEqual(4, result.Count, "Es wurde nicht die richtige Anzahl von ActivePorts gefunden");
                Assert.AreEqual("Cyvofen_Id_AppModul1_CallPos4", result[3].Id, "Es wurde der falsche ActivePort zurückgegeben");
                Assert.AreEqual("Cyvofen_Id_Combination1_CallPos2", result[1].Id, "Es wurde der falsche ActivePort zurückgegeben");
                Assert.AreEqual("Cyvofen_Id_AppModul2_CallPos1", result[0].Id, "Es wurde der falsche ActivePort zurückgegeben");
                Assert.AreEqual("Cyvofen_Id_AppModul3_CallPos3", result[2].Id, "Es wurde der falsche ActivePort zurückgegeben");
            }

            [Test]
            public void Test_IsCollisionWithActivePort()
            {
                ProjectDataSet myProj = generateProjectDataSet();
                var projectStub = new ProjectStub();

                var activePortGet = new ProjectGetActivePort(myProj, projectStub);

                // All seven ports get the same grid rectangle: origin X + BOUNDS_X = 0 and Y +
                // BOUNDS_Y = 0, size 10 by 20 cells.
                foreach (ProjectDataSet.ActivePortsRow port in myProj.ActivePorts)
                {
                    port.X = 1;
                    port.Y = 1;
                    port.BOUNDS_X = -1;
                    port.BOUNDS_Y = -1;
                    port.BOUNDS_WIDTH = 10;
                    port.BOUNDS_HEIGHT = 20;
                }

                projectStub.FieldSize = new Size(10d, 10d);

                //kein collision
                var area = new Rect(91, 20, 30, 40);
                // With field size 10 the test expects an area starting at x 91 to miss every port
                // and one starting at 90 to hit all seven.
                List<int> result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(0, result.Count, "Falsche Anzahl an Kollisionen gefunden");

                area = new Rect(90, 20, 30, 40);
                result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(7, result.Count, "Falsche Anzahl an Kollisionen gefunden");

                // Halving the field size shrinks the real rectangles, so the area at x 90 now
                // misses; along y the edge lies between 95 and 96.
                projectStub.FieldSize = new Size(5d, 5d);
                result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(0, result.Count, "Falsche Anzahl an Kollisionen gefunden");

                area = new Rect(30, 95, 30, 40);
                result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(7, result.Count, "Falsche Anzahl an Kollisionen gefunden");

                //kein kollision
                area = new Rect(30, 96, 30, 40);
                result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(0, result.Count, "Falsche Anzahl an Kollisionen gefunden");

                //2 kollisionen
                myProj.ActivePorts[3].Y += 1;
                myProj.ActivePorts[5].Y += 1;
                area = new Rect(30, 96, 30, 40);
                result = activePortGet.IsCollisionWithActivePort(area);
                Assert.AreEqual(2, result.Count, "Falsche Anzahl an Kollisionen gefunden");
                Assert.IsTrue(result.Contains(myProj.ActivePorts[3].INDEX), "Falsches Ergebnis");
                Assert.IsTrue(result.Contains(myProj.ActivePorts[5].INDEX), "Falsches Ergebnis");
            }
        }

        #endregion Test
    }
}
