/*
 * Holds one application configuration entry as a data item of the table "AppConfigItem". It is
 * made of an address, an unsigned value, a bind index and a bind table name, each kept as an
 * element that carries both a current value and a verification value. The parameterless
 * constructor builds these four elements with defaults. The loading constructor lets the base
 * class take the passed elements, then swaps the four matching ones for verification-value
 * elements seeded from the loaded values. Value and VerificationValue each change one half of
 * their element, while the other three setters write both halves at once, and a nested NUnit
 * fixture checks how the two halves move.
 */
using System;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;

using NUnit.Framework;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class AppConfigItem: DataItem, IAppConfigItem, iBindItem
    {
        /// <summary>
        /// Table name assigned to _pTableName by both constructors; the tests expect TableName to
        /// return exactly this string whichever constructor ran.
        /// </summary>
        public static readonly string Table_Name = "AppConfigItem";
        public static readonly string ColumnName_Address = "ADDRESS";
        public static readonly string ColumnName_Value = "VALUE";

        /// <summary>
        /// All four fields are also entries of _pItemsList, so the base class and the tests see the
        /// same element objects the properties change.
        /// </summary>
        protected DataItemElementVerificationValue _ItemAddress;
        protected DataItemElementVerificationValue _ItemValue;
        protected DataItemElementVerificationValue _ItemBindIndex;
        protected DataItemElementVerificationValue _ItemBindTableName;

        #region Constructors

        /// <summary>
        /// Starts from defaults: address 0, value 0u, bind index 0 and an empty bind table name;
        /// the verification halves start equal to these, as the tests read 0 back from
        /// VerificationValue after setting only Value.
        /// </summary>
        public AppConfigItem() : base()
        {
            _pTableName = Table_Name;
            _ItemAddress = new DataItemElementVerificationValue(ColumnName_Address, 0);
            // The default is 0u, an unsigned zero, matching the uint type of the Value property.
            _ItemValue = new DataItemElementVerificationValue(ColumnName_Value, 0u);
            _ItemBindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, 0);
            _ItemBindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, string.Empty);

            // Registering the fields in _pItemsList is what lets the tests find the VALUE element
            // by its column name.
            _pItemsList.Add(_ItemAddress);
            _pItemsList.Add(_ItemValue);
            _pItemsList.Add(_ItemBindIndex);
            _pItemsList.Add(_ItemBindTableName);
        }


        /// <summary>
        /// After the base constructor has run, _pItemsList is searched for ADDRESS, VALUE,
        /// BIND_INDEX and BIND_TABLE_NAME entries, which initElements must therefore supply.
        /// </summary>
        public AppConfigItem(DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject)
        {
            IDataItemElement foundAddress = null;
            IDataItemElement foundValue = null;
            IDataItemElement foundBindTableName = null;
            IDataItemElement foundBindIndex = null;

            _pTableName = Table_Name;
            //clear and replace items
            foreach (var item in _pItemsList)
            {
                if (item.Name == ColumnName_Address)
                {
                    foundAddress = item;
                }
                else if (item.Name == ColumnName_Value)
                {
                    foundValue = item;
                }
                else if (item.Name == BindItem.ColumnName_BindIndex)
                {
                    foundBindIndex = item;
                }
                else if (item.Name == BindItem.ColumnName_BindTableName)
                {
                    foundBindTableName = item;
                }

                // Until this check succeeds, a repeated column name replaces the earlier match in
                // its found variable.
                if (foundBindIndex != null && foundBindTableName != null && foundValue != null && foundAddress != null)
                {
                    //alle bereits gefunden, abbrechen
                    break;
                }
            }
            // Replacement happens only when all four are present; with any one missing, nothing is
            // removed and the fields stay null, which leads to the exception below.
            if (foundAddress != null && foundValue != null && foundBindIndex != null && foundBindTableName != null)
            {
                _pItemsList.Remove(foundAddress);
                _pItemsList.Remove(foundValue);
                _pItemsList.Remove(foundBindTableName);
                _pItemsList.Remove(foundBindIndex);

                // Each new element takes the loaded value as its starting point; the tests show
                // the verification half then also reads back the loaded value, e.g. 1245 for
                // VALUE, until VerificationValue is set.
                _ItemAddress = new DataItemElementVerificationValue(ColumnName_Address, foundAddress.Value);
                _ItemValue = new DataItemElementVerificationValue(ColumnName_Value, foundValue.Value);
                _ItemBindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, foundBindIndex.Value);
                _ItemBindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, foundBindTableName.Value);

                _pItemsList.Add(_ItemAddress);
                _pItemsList.Add(_ItemValue);
                _pItemsList.Add(_ItemBindIndex);
                _pItemsList.Add(_ItemBindTableName);
            }


            // The fields are assigned only in the block above, so this fires exactly when a column
            // was missing from the loaded elements.
            if (_ItemAddress == null || _ItemValue == null || _ItemBindIndex == null || _ItemBindTableName == null)
            {
                throw new NotImplementedException("Nicht alle Item gesetzt");
            }


        }

        #endregion Constructors

        #region public Properties

        /// <summary>
        /// Reads with an int unbox, so the stored object must be an int; the setter writes the
        /// verification half first and then the value, leaving both equal.
        /// </summary>
        public int Address
        {
            get
            {
                return (int)_ItemAddress.Value;
            }
            set
            {
                _ItemAddress.VerificationValue = value;
                _ItemAddress.Value = value;
            }
        }
        /// <summary>
        /// Unlike Address, the setter changes only the current value: after loading VALUE 1245 and
        /// setting 876, VerificationValue still reads 1245.
        /// </summary>
        public uint Value
        {
            get
            {
                // The stored value is converted rather than unboxed, so a loaded int such as the
                // test data's 1245 is read as well.
                return Convert.ToUInt32(_ItemValue.Value);
            }
            set
            {
                _ItemValue.Value = value;
            }
        }

        /// <summary>
        /// Counterpart of Value that touches only the verification half; Convert.ToUInt32 throws an
        /// OverflowException if the stored number is negative.
        /// </summary>
        public uint VerificationValue
        {
            get
            {
                return Convert.ToUInt32(_ItemValue.VerificationValue);
            }
            set
            {
                _ItemValue.VerificationValue = value;
            }
        }

        /// <summary>
        /// Same pattern as Address: int unbox on read, both halves set on write.
        /// </summary>
        public int BindIndex
        {
            get
            {
                return (int)_ItemBindIndex.Value;
            }
            set
            {
                _ItemBindIndex.VerificationValue = value;
                _ItemBindIndex.Value = value;
            }
        }
        /// <summary>
        /// Read with a plain string cast, so a null stored value comes back as null rather than
        /// failing.
        /// </summary>
        public string BindTableName
        {
            get
            {
                return (string)_ItemBindTableName.Value;
            }
            set
            {
                _ItemBindTableName.VerificationValue = value;
                _ItemBindTableName.Value = value;
            }
        }
        #endregion public Properties

        #region IDataItem implemetations

        /// <summary>
        /// Ignores mergedResult and returns a new UpdateResult, so no item-specific post-update
        /// work happens here.
        /// </summary>
        public override Cyvofen.Core.Interfaces.IUpdateResult UpdateHelperPost_All(Cyvofen.Core.Interfaces.IUpdateResult mergedResult)
        {
            var result = new UpdateResult();
            return result;
        }

        #endregion IDataItem implemetations

        /// <summary>
        /// Nested inside AppConfigItem so its tests can read the protected _pItemsList and pick out
        /// the VALUE element directly.
        /// </summary>
        [TestFixture]
        public class Test_AppConfigItem
        {
            private DataItemElement[] generateDataItemElements()
            {
                // A loadable row: an index, address 5, value 1245 and empty bind fields, covering
                // every column the loading constructor looks for.
                var elements = new DataItemElement[] 
                {
                    new DataItemElement(iDataItem_statics.ColumnName_Index, "Cyvofen_Id_test"),
                    new DataItemElement(AppConfigItem.ColumnName_Address, 5),
                    new DataItemElement(AppConfigItem.ColumnName_Value, 1245),

                    new DataItemElement(BindItem.ColumnName_BindTableName, string.Empty),
                    new DataItemElement(BindItem.ColumnName_BindIndex, 0)
                };
                return elements;
            }

            [Test]
            public void Test_AppConfigItem_TableName()
            {
                AppConfigItem cut = new AppConfigItem();
                Assert.AreEqual(cut.TableName, "AppConfigItem");

                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                var elements = generateDataItemElements();
                cut = new AppConfigItem(elements, project);
                Assert.AreEqual(cut.TableName, "AppConfigItem");

            }

            [Test]
            public void Test_AppConfigItem_Binding()
            {
                var project = new iDataItem_Tests.Project_iDataItem_Stub();
                AppConfigItem cut = new AppConfigItem();
                iDataItem_Tests.TestDataItemElement(cut, "BindIndex", BindItem.ColumnName_BindIndex, 0, new object[] { 8, 16, 32 });
                iDataItem_Tests.TestDataItemElement(cut, "BindTableName", BindItem.ColumnName_BindTableName, string.Empty, new object[] { "Table1", "secondTable" });
            }

            [Test]
            public void Test_AppConfigItem_Constructor()
            {
                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                var elements = generateDataItemElements();
                AppConfigItem cut = new AppConfigItem(elements, project);
                iDataItem_Tests.SharedTest_DataItemElement_ElementTakeover(cut, elements);
                iDataItem_Tests.TestDataItemElementAutoUpdate(cut, project);
            }

            [Test]
            public void Test_AppConfigItem_DatItem_Implementation()
            {
                AppConfigItem cut = new AppConfigItem();
                iDataItem_Tests.Test_iDataItem(cut, null);

                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                var elements = generateDataItemElements();
                cut = new AppConfigItem(elements, project);
                iDataItem_Tests.Test_iDataItem(cut, project);

            }

            [Test]
            public void Test_AppConfigItem_Address()
            {
                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                AppConfigItem cut = new AppConfigItem();
                iDataItem_Tests.TestDataItemElement(cut, "Address", AppConfigItem.ColumnName_Address, 0, new object[] { 8, 0, 468 });

                var elements = generateDataItemElements();
                cut = new AppConfigItem(elements, project);
                iDataItem_Tests.TestDataItemElement(cut, "Address", AppConfigItem.ColumnName_Address, 0, new object[] { 8, 0, 468 });

            }

            [Test]
            public void Test_AppConfigItem_Value()
            {
                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                AppConfigItem cut = new AppConfigItem();
                // testVal is the same object the Value property writes to, so assertions on it
                // show which half each setter changed.
                var testVal = cut._pItemsList.FirstOrDefault(item => item.Name == AppConfigItem.ColumnName_Value) as IVerificationValue;
                // Default item: Value goes to 154 and then 45 while VerificationValue stays at its
                // initial 0.
                cut.Value = (uint)154;
                Assert.AreEqual(154, testVal.Value, "DataItem Value falsch");
                Assert.AreEqual(0, testVal.VerificationValue, "DataItem VerificationValue falsch");
                cut.Value = (uint)45;
                Assert.AreEqual(45, testVal.Value, "DataItem Value falsch");
                Assert.AreEqual(0, testVal.VerificationValue, "DataItem VerificationValue falsch");

                var elements = generateDataItemElements();
                cut = new AppConfigItem(elements, project);
                testVal = cut._pItemsList.FirstOrDefault(item => item.Name == AppConfigItem.ColumnName_Value) as IVerificationValue;
                // Loaded item: the verification half keeps the loaded 1245 through both writes of
                // 876 and 9.
                cut.Value = (uint)876;
                Assert.AreEqual(876, testVal.Value, "DataItem Value falsch");
                Assert.AreEqual(1245, testVal.VerificationValue, "DataItem VerificationValue falsch");
                cut.Value = (uint)9;
                Assert.AreEqual(9, testVal.Value, "DataItem Value falsch");
                Assert.AreEqual(1245, testVal.VerificationValue, "DataItem VerificationValue falsch");
            }

            [Test]
            public void Test_AppConfigItem_ValueVerification()
            {
                iDataItem_Tests.Project_iDataItem_Stub project = new iDataItem_Tests.Project_iDataItem_Stub();
                AppConfigItem cut = new AppConfigItem();
                var testVal = cut._pItemsList.FirstOrDefault(item => item.Name == AppConfigItem.ColumnName_Value) as IVerificationValue;
                // Mirror of the Value test: setting VerificationValue to 154 leaves Value at 0,
                // and on the loaded item Value stays 1245 while the verification half changes to
                // 876 and then 9.
                cut.VerificationValue = (uint)154;
                Assert.AreEqual(154, testVal.VerificationValue, "DataItem VerificationValue falsch");
                Assert.AreEqual(0, testVal.Value, "DataItem Value falsch");
                cut.VerificationValue = (uint)45;
                Assert.AreEqual(45, testVal.VerificationValue, "DataItem VerificationValue falsch");
                Assert.AreEqual(0, testVal.Value, "DataItem Value falsch");

                var elements = generateDataItemElements();
                cut = new AppConfigItem(elements, project);
                testVal = cut._pItemsList.FirstOrDefault(item => item.Name == AppConfigItem.ColumnName_Value) as IVerificationValue;
                cut.VerificationValue = (uint)876;
                Assert.AreEqual(876, testVal.VerificationValue, "DataItem VerificationValue falsch");
                Assert.AreEqual(1245, testVal.Value, "DataItem Value falsch");
                cut.VerificationValue = (uint)9;
                Assert.AreEqual(9, testVal.VerificationValue, "DataItem VerificationValue falsch");
                Assert.AreEqual(1245, testVal.Value, "DataItem Value falsch");
            }
        }
    }
}
