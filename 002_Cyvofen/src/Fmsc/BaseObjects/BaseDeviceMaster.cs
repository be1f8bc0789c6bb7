/*
 * Extends the device object with a list of resources. The BaseDevice constructor runs every image,
 * init-value and USB-action check first; then each RESOURCE row, if that table exists, becomes a
 * BaseResources object in table order. The nested test builds such a table with a Memory row and a
 * Timer row and checks count, order, quantity and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using NUnit.Framework;

using Cyvofen.Fmsc.BaseObjects.Resources;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseDeviceMaster : BaseDevice, iBaseDeviceMaster
    {
        /// <summary>
        /// Never null after construction; it is empty when the data set has no RESOURCE table.
        /// </summary>
        private List<BaseResources> _Resources = null;
        public BaseDeviceMaster(Core.FileContainer.iFileContainer filecontainer, string countryCode) : base(filecontainer, countryCode)
        {
            _Resources = new List<BaseResources>();
            if (_pDataSet.Tables.Contains("RESOURCE"))
            {
                foreach (DataRow dr in _pDataSet.Tables["RESOURCE"].Rows)
                {
                    // Row order is kept, so Resources[i] matches the i-th RESOURCE row. A failure
                    // in BaseResources is not wrapped here and ends construction.
                    BaseResources br = new BaseResources(this, dr);
                    _Resources.Add(br);
                }
            }
        }
        /// <summary>
        /// Copies the list into a new array on each call.
        /// </summary>
        public iBaseResources[] Resources { get { return _Resources.ToArray(); } }

        #region UNIT-TESTS
        [TestFixture()]
        public class Test_BaseDeviceMaster
        {
            /// <summary>
            /// Adds a RESOURCE table with two rows, both with OBJECT_Id 0.
            /// </summary>
            void extendTestDataSet(DataSet testDataSet)
            {
                // resources
                DataTable dtResource = new DataTable("RESOURCE");
                dtResource.Columns.Add("ID", typeof(string));
                dtResource.Columns.Add("QUANTITY", typeof(string));
                dtResource.Columns.Add("TYPE", typeof(string));
                dtResource.Columns.Add("OBJECT_Id", typeof(int));
                // Quantities are strings in the table, but the test expects the ints 201 and 60.
                // Type "Memory" must map to ResourceType.Memory.
                dtResource.Rows.Add(new object[] { "Cyvofen_Id_BaseDeviceMaster_Resources_Memory", "201", "Memory", 0 });
                dtResource.Rows.Add(new object[] { "Cyvofen_Id_BaseDeviceMaster_Resources_Timer", "60", "Timer", 0 });
                testDataSet.Tables.Add(dtResource);
            }
            #region ResourceTest
            [Test()]
            public void Test_BaseDeviceMaster_Resources()
            {
                string culture = "en";

                DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseDevice.BaseDeviceTest.extendTestDataSet(ds); // nur für einen korrekten BaseDevice-Aufruf benötgt
                extendTestDataSet(ds);

                BaseDeviceMaster bdm = null;

                bdm = new BaseDeviceMaster(new Core.FileContainer.FileContainerStubTemplateAdvanced(ds), culture);

                // Index 0 is the Memory row because the rows are added in that order in
                // extendTestDataSet.
                Assert.AreEqual(2, bdm.Resources.Count(), "Es wurden nicht so viele Resourcen wie erwartet zurückgegeben");
                Assert.AreEqual(201, bdm.Resources[0].Quantity, "Quantity der Resource 0 stimmt nicht");
                Assert.AreEqual(ResourceType.Memory, bdm.Resources[0].Type, "Type der Resource 0 stimmt nicht");
                Assert.AreEqual(60, bdm.Resources[1].Quantity, "Quantity der Resource 1 stimmt nicht");
                Assert.AreEqual(ResourceType.Timer, bdm.Resources[1].Type, "Type der Resource 1 stimmt nicht");
            }
            #endregion
        }
        #endregion
    }
}
