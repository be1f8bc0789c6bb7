/*
 * Builds an application configuration from one APPCONFIG DataRow by gathering the binary, decimal,
 * list and group rows in the same DataSet that carry its APPCONFIG_Id, wrapping each in its
 * element class and sorting them by Position. The constructor runs in a fixed order: it sets up id
 * and owner through BaseIdObject, rejects repeated ADDRESS values across the binary, decimal and
 * list tables, then builds the element list and counts the decimal elements that report IsSwitch.
 * Failures surface as FE_ErrorException carrying error 1 (id or owner), 2 (duplicate address) or 3
 * (switch rule), each made from the shared ErrorConfig. The nested NUnit fixture builds in-memory
 * DataSets to check these errors, the element order and Find.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using NUnit.Framework;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    public class BaseAppConfig : IBaseAppConfig, IBaseIdObject
    {
		public IAppConfigElement m_IAppConfigElement;

        /// <summary>
        /// Backs Id and Owner; it is assigned first in the constructor, so the id properties work
        /// only on a fully constructed object.
        /// </summary>
        private BaseIdObject standardIdObject;

        /// <summary>
        /// Filled and sorted only by createElementList; the default of null is why Find guards
        /// against it.
        /// </summary>
        private List<IAppConfigElement> _Elements;
        /// <summary>
        /// ToArray copies the list on every call, so callers cannot add or remove elements, though
        /// the element objects themselves are shared.
        /// </summary>
        public IAppConfigElement[] Elements
        {
            get
            {
                return _Elements.ToArray();
            }
        }

        /// <summary>
        /// Static, so the resource stream is fetched once when the type initializes, and every
        /// instance hands this same Stream object to its own ErrorConfig.
        /// </summary>
        static private Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Field initializers run before the constructor body, so this is ready when the first
        /// catch block builds error 1.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 140);

        /// <summary>
        /// Set only in the constructor, when at least one decimal element reports IsSwitch;
        /// construction then also demands exactly one switch and exactly one element overall.
        /// </summary>
        private bool _IsToggleConfig;
        public bool IsToggleConfig
        {
            get
            {
                return _IsToggleConfig;
            }
        }

        /// <summary>
        /// Order matters: the address check runs before any element constructor, so a duplicate
        /// address fails with error 2 even if an element row is also invalid.
        /// </summary>
        public BaseAppConfig(IBaseIdObject owner, DataRow dataRow, iFileContainer fileContainer)
        {
            try
            {
                this.standardIdObject = new BaseIdObject(owner, dataRow);
            }
            catch (FE_ErrorException fe)
            {
                // Wraps the BaseIdObject failure as error 1, keeping the original error as the
                // inner error.
                throw new FE_ErrorException(new Error(_EC, 1, 1, fe));
            }

            if(!addressesUnique(dataRow))
            {
                throw new FE_ErrorException(new Error(_EC, 2, 1));
            }            

            // Only decimal elements are counted as switches; binary, list and group elements never
            // raise this number.
            int numberSwitches = createElementList(fileContainer, owner, dataRow);
            if(numberSwitches > 0)
            {
                _IsToggleConfig = true;
                // Worked cases: one switch among two elements gives 1 and 2, so error 3; two
                // switches give 2, so error 3; one switch as the only element gives 1 and 1, so
                // construction succeeds with IsToggleConfig true.
                if(numberSwitches != 1 || _Elements.Count != 1)
                {
                    throw new FE_ErrorException(new Error(_EC, 3, 1));
                }
            }
        }

        #region IBaseIdObject Implementation
        public string Id { get { return standardIdObject.Id; } }
        public IBaseIdObject Owner { get { return standardIdObject.Owner; } }

        /// <summary>
        /// Searches one level only: this object first, then each direct element by its Id, in
        /// sorted order, returning the first match. Children inside a group are not visited here,
        /// and null comes back when nothing matches. The parameter name hides the property, so
        /// this.Id is needed to read the property.
        /// </summary>
        public IBaseIdObject Find(string Id)
        {
            if (this.Id == Id)
                return this;

            if (_Elements != null)
                foreach (IAppConfigElement aIBaseIdObject in _Elements)
                    if (((IBaseIdObject)aIBaseIdObject).Id == Id)
                        return aIBaseIdObject;

            return null;
        }
        #endregion

        /// <summary>
        /// Gathers ADDRESS values of the rows with the same APPCONFIG_Id from CONFIGBINARY,
        /// CONFIGDECIMAL and CONFIGLIST; CONFIGGROUP is not checked. With the test data the values
        /// are 18, 19, 24, 25 and 44, five distinct; copying 18 into the first decimal row gives
        /// five values but four distinct, so this returns false. Field&lt;string&gt; turns DBNull
        /// into null and Distinct treats nulls as equal, so two rows with no address also count as
        /// a duplicate.
        /// </summary>
        private bool addressesUnique(DataRow dataRow)
		{
			DataSet dataSet = dataRow.Table.DataSet;
			// The cast needs the column to hold a boxed int; DBNull or any other type throws here,
			// before any element is built.
			int AppConfig_Id = (int)dataRow["APPCONFIG_Id"];
			List<string> adressList = new List<string>();

			// A table missing from the DataSet adds no addresses instead of failing.
			if (dataSet.Tables.Contains("CONFIGBINARY"))
			{
				EnumerableRowCollection<string> configAdress = getColumnForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGBINARY"], "ADDRESS");
				adressList.AddRange(configAdress);
			}
			if (dataSet.Tables.Contains("CONFIGDECIMAL"))
			{
				EnumerableRowCollection<string> configAdress = getColumnForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGDECIMAL"], "ADDRESS");
				adressList.AddRange(configAdress);
			}
			if (dataSet.Tables.Contains("CONFIGLIST"))
			{
				EnumerableRowCollection<string> configAdress = getColumnForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGLIST"], "ADDRESS");
				adressList.AddRange(configAdress);
			}
			return (adressList.Count() == adressList.Distinct().Count());
		}

		/// <summary>
		/// Builds a deferred query that runs only when AddRange enumerates it. The column check
		/// sits inside the where clause, so a table without APPCONFIG_Id yields no rows, and rows
		/// whose APPCONFIG_Id is DBNull, such as group children in the test data, are skipped.
		/// </summary>
		private static EnumerableRowCollection<string> getColumnForConfigAppId(int configAppId, DataTable dataTable, string columnName)
		{
			EnumerableRowCollection<string> rowcollection = from row in dataTable.AsEnumerable() where dataTable.Columns.Contains("APPCONFIG_Id") && row["APPCONFIG_Id"] != DBNull.Value && (int)row["APPCONFIG_Id"] == configAppId select row.Field<string>(columnName);
			return rowcollection;
		}

        /// <summary>
        /// Reads the tables in a fixed order (binary, decimal, list, group), which sets the order
        /// before sorting and is the order the test query concatenates. Each element gets this
        /// configuration's owner, not this object, and only decimal and group elements receive the
        /// file container. Returns how many decimal elements report IsSwitch.
        /// </summary>
        private int createElementList(iFileContainer fileContainer, IBaseIdObject owner, DataRow dataRow)
        {
            int numberSwitches = 0;

            _Elements = new List<IAppConfigElement>();

            int AppConfig_Id = (int)dataRow["APPCONFIG_Id"];
            DataSet dataSet = dataRow.Table.DataSet;

            // Tables[name] returns null for a missing table, which getRowsForConfigAppId turns
            // into a null result that is skipped here.
            EnumerableRowCollection<DataRow> rowcollection = getRowsForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGBINARY"]);
            if (rowcollection != null)
            {
                foreach (DataRow row in rowcollection)
                {
                    ConfigBinary cb = new ConfigBinary(owner, row);
                    _Elements.Add(cb);
                }
            }

            rowcollection = getRowsForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGDECIMAL"]);
            if (rowcollection != null)
            {
                foreach (DataRow row in rowcollection)
                {
                    ConfigDezimal cd = new ConfigDezimal(owner, row, fileContainer);
                    if (cd.IsSwitch)
                    {
                        numberSwitches++;
                    }
                    _Elements.Add(cd);
                }
            }

            rowcollection = getRowsForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGLIST"]);
            if (rowcollection != null)
            {
                foreach (DataRow row in rowcollection)
                {
                    ConfigList cl = new ConfigList(owner, row);
                    _Elements.Add(cl);
                }
            }

            rowcollection = getRowsForConfigAppId(AppConfig_Id, dataSet.Tables["CONFIGGROUP"]);
            if (rowcollection != null)
            {
                foreach (DataRow row in rowcollection)
                {
                    ConfigGroup cg = new ConfigGroup(owner, row, fileContainer);
                    _Elements.Add(cg);
                }
            }

            // List.Sort is not stable, so elements with equal Position, including every -1, can
            // come out in any order relative to each other.
            _Elements.Sort(CompareIAppConfigElements);

            return numberSwitches;
        }

        /// <summary>
        /// Orders ascending by Position, with -1 placed after every other value. Example: positions
        /// 2, -1, 1 sort to 1, 2, -1. Two -1 values compare as equal.
        /// </summary>
        public int CompareIAppConfigElements(IAppConfigElement a, IAppConfigElement b)
        {
            if (a.Position == b.Position)
                return 0;
            else if (a.Position == -1)
                return 1;
            else if (b.Position == -1)
                return -1;
            else if (a.Position > b.Position)
                return 1;
            else
                return -1;
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the table is absent or lacks APPCONFIG_Id, so
        /// callers must check for null. Otherwise the query is deferred and skips DBNull ids.
        /// </summary>
        private static EnumerableRowCollection<DataRow> getRowsForConfigAppId(int configAppId, DataTable dataTable)
        {
            EnumerableRowCollection<DataRow> rows;            
            if (dataTable != null && dataTable.Columns.Contains("APPCONFIG_Id"))
            {
                rows = from row in dataTable.AsEnumerable() where row["APPCONFIG_Id"] != DBNull.Value && (int)row["APPCONFIG_Id"] == configAppId select row;
                return rows;
            }
            return null;
        }


#region Tests
		/// <summary>
		/// Nested in the class, so the tests sit beside the code and run against in-memory DataSets
		/// only.
		/// </summary>
		[TestFixture]
		public class Test_BaseAppConfig
        {

            // GenerateDataSet
            private DataSet generateDataSet()
            {
                // One APPCONFIG row with id 0. Rows whose APPCONFIG_Id is 0 are direct elements.
                // Rows with DBNull there and a CONFIGGROUP_Id set belong to a group and must not
                // appear in Elements. All ADDRESS values are distinct, so the unchanged set passes
                // the address check.
                System.Data.DataSet ds = new DataSet();

                DataTable dtCfg= new DataTable("APPCONFIG");
                dtCfg.Columns.Add("APPCONFIG_Id", typeof(int));
                dtCfg.Columns.Add("ID", typeof(string));
                dtCfg.Rows.Add(new object[] { 0, "Cyvofen_Id_Object-Cfg1" });
                ds.Tables.Add(dtCfg);

				DataTable dtCfgGroup = new DataTable("CONFIGGROUP");
                dtCfgGroup.Columns.Add("CONFIGGROUP_Id", typeof(int));
                dtCfgGroup.Columns.Add("ID", typeof(string));
                dtCfgGroup.Columns.Add("TRIGGER", typeof(string));
                dtCfgGroup.Columns.Add("GROUPPOS", typeof(string));
                dtCfgGroup.Columns.Add("APPCONFIG_Id", typeof(int));
				dtCfgGroup.Rows.Add(new object[] { 0, "Cyvofen_Id_Object-Cfg1-Group1", "Cyvofen_Id_Object-Cfg1-Group1-Binwert2", "5", 0});
				dtCfgGroup.Rows.Add(new object[] { 1, "Cyvofen_Id_Object-Cfg1-Group2", "Cyvofen_Id_Object-Cfg1-Group2-Binwert1", "4", 0 });
                ds.Tables.Add(dtCfgGroup);

				DataTable dtConfigBinary = new DataTable("CONFIGBINARY");
				dtConfigBinary.Columns.Add("ID", typeof(string));
				dtConfigBinary.Columns.Add("ADDRESS", typeof(string));
				dtConfigBinary.Columns.Add("DEFAULT", typeof(string));
				dtConfigBinary.Columns.Add("GROUPPOS", typeof(string));
				dtConfigBinary.Columns.Add("CONFIGGROUP_Id", typeof(int));
				dtConfigBinary.Columns.Add("APPCONFIG_Id", typeof(int));

				// The empty GROUPPOS fails int.TryParse in elementQuery, so this element is
				// expected among the unpositioned ones at the end.
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Binwert1", "18", "true", "", DBNull.Value, 0 });
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Binwert2", "19", "true", "1", DBNull.Value, 0 });
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-Binwert1", "20", "true", "", 0, DBNull.Value });
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-Binwert2", "21", "true", "4", 0, DBNull.Value });
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-Binwert3", "22", "true", "5", 0, DBNull.Value });
				dtConfigBinary.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group2-Binwert1", "23", "true", "3", 1, DBNull.Value });

				ds.Tables.Add(dtConfigBinary);

				DataTable dtConfigDecimal = new DataTable("CONFIGDECIMAL");
				dtConfigDecimal.Columns.Add("ID", typeof(string));
				dtConfigDecimal.Columns.Add("ADDRESS", typeof(string));
				dtConfigDecimal.Columns.Add("DEFAULT", typeof(string));
				dtConfigDecimal.Columns.Add("MAX", typeof(string));
				dtConfigDecimal.Columns.Add("MIN", typeof(string));
				dtConfigDecimal.Columns.Add("GROUPPOS", typeof(string));
				dtConfigDecimal.Columns.Add("CONFIGGROUP_Id", typeof(int));
				dtConfigDecimal.Columns.Add("APPCONFIG_Id", typeof(int));

				dtConfigDecimal.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-decimal1", "24", "100", "1000", "50", DBNull.Value, DBNull.Value, 0});
				dtConfigDecimal.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-decimal2", "25", "200", "1000", "50", "2", DBNull.Value, 0});
				dtConfigDecimal.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-decimal1", "26", "300", "1000", "50", "1", 0, DBNull.Value});
				dtConfigDecimal.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-decimal2", "27", "400", "1000", "50", "6", 0, DBNull.Value});
				dtConfigDecimal.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group2-decimal1", "28", "500", "1000", "50", "2", 1, DBNull.Value});

				ds.Tables.Add(dtConfigDecimal);

                DataTable dtConfigList = new DataTable("CONFIGLIST");
                dtConfigList.Columns.Add("CONFIGLIST_Id", typeof(int));
                dtConfigList.Columns.Add("ID", typeof(string));
                dtConfigList.Columns.Add("ADDRESS", typeof(string));
                dtConfigList.Columns.Add("DEFAULT", typeof(string));
                dtConfigList.Columns.Add("GROUPPOS", typeof(string));
                dtConfigList.Columns.Add("CONFIGGROUP_Id", typeof(int));
                dtConfigList.Columns.Add("APPCONFIG_Id", typeof(int));

				dtConfigList.Rows.Add(new object[] { 0, "Cyvofen_Id_Object-Cfg1-Group1-ConfigList1", "42", "Cyvofen_Id_ConfigList1-Element2", "2", 0, DBNull.Value});
				dtConfigList.Rows.Add(new object[] { 1, "Cyvofen_Id_Object-Cfg1-Group2-ConfigList1", "43", "Cyvofen_Id_ConfigList-Element1", DBNull.Value, 1, DBNull.Value});
				dtConfigList.Rows.Add(new object[] { 2, "Cyvofen_Id_Object-Cfg1-ConfigList1", "44", "Cyvofen_Id_ConfigList3-Element1", "3", DBNull.Value, 0});

				ds.Tables.Add(dtConfigList);

                DataTable dtConfigListElement = new DataTable("CONFIGLISTELEMENT");
                dtConfigListElement.Columns.Add("ID", typeof(string));
                dtConfigListElement.Columns.Add("VALUE", typeof(string));
                dtConfigListElement.Columns.Add("CONFIGLIST_Id", typeof(int));

				dtConfigListElement.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-ConfigList1-Element1", "10", 0 });
				dtConfigListElement.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-ConfigList1-Element2", "20", 0 });
				dtConfigListElement.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-ConfigList1-Element3", "30", 0 });
				dtConfigListElement.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-Group1-ConfigList2-Element1", "40", 1 });
				dtConfigListElement.Rows.Add(new object[] { "Cyvofen_Id_Object-Cfg1-ConfigList2-Element1", "50", 2 });

				ds.Tables.Add(dtConfigListElement);

                return ds;
            }

            [Test]
            public void Test_BaseAppConfig_Constructor()
            {
                // Expected direct order by GROUPPOS: Binwert2 (1), decimal2 (2), ConfigList1 (3),
                // Group2 (4), Group1 (5), then Binwert1 and decimal1 with no usable position.
                DataSet ds = generateDataSet();
                DataRow baseAppConfigRow = ds.Tables["APPCONFIG"].Rows[0];

				// The shared id test expects BaseIdObject failures to come back as error 1 with
				// this error source.
				BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Constructor(typeof(BaseAppConfig), baseAppConfigRow, new Error(1, 1, 140));

                // Gives the first decimal row the binary address 18, so the address check must
                // reject the row with error 2.
                ds.Tables["CONFIGDECIMAL"].Rows[0]["ADDRESS"] = ds.Tables["CONFIGBINARY"].Rows[0]["ADDRESS"];
                TestFehlerDoppelteAddresse(baseAppConfigRow);

                // A fresh DataSet so the earlier decimal change does not cause the second failure;
                // only the list-versus-binary clash is tested.
                ds = generateDataSet();
                baseAppConfigRow = ds.Tables["APPCONFIG"].Rows[0];
                ds.Tables["CONFIGLIST"].Rows[2]["ADDRESS"] = ds.Tables["CONFIGBINARY"].Rows[0]["ADDRESS"];
                TestFehlerDoppelteAddresse(baseAppConfigRow);

            }

            /// <summary>
            /// Passes when construction throws an FE_ErrorException whose error is 2 with no inner
            /// error, and fails if no exception is thrown at all.
            /// </summary>
            private void TestFehlerDoppelteAddresse(System.Data.DataRow dr)
            {
                bool exceptionOccured = false;
                try
                {
                    BaseAppConfig baseAppConfig = new BaseAppConfig(null, dr, null);

                }
                catch (Exception xcp)
                {
                    exceptionOccured = true;
                    FE_ErrorException fee = xcp as FE_ErrorException;
                    Assert.NotNull(fee, "Exception ist keine Cyvofen Exception");

                    ErrorTestFramework.TestErrorWithInnerError(fee.error, null, new Error(2, 1, 140));
                }
                Assert.IsTrue(exceptionOccured, "Exception erwartet wegen address duplicate");
            }

            /// <summary>
            /// Compares Elements position by position with the expected order, then checks that the
            /// array holds no extra elements.
            /// </summary>
            [Test]
            public void Test_BaseAppConfig_Elements()
            {
                DataSet ds = generateDataSet();
                DataRow baseAppConfigRow = ds.Tables["APPCONFIG"].Rows[0];
                BaseAppConfig configBaseApp = new BaseAppConfig(null, baseAppConfigRow, null);

                int elementNumber = 0;
                dynamic elements = elementQuery(ds, 0);

                foreach (dynamic item in elements)
                {
                    IAppConfigElement element = configBaseApp.Elements[elementNumber];
                    Assert.AreEqual(item.id, ((IBaseIdObject)element).Id, "Element an Stelle " + elementNumber + " entspricht nicht dem Erwarteten Element");
                    elementNumber++;


                }
                Assert.AreEqual(elementNumber, configBaseApp.Elements.Length, "Es sind zu viele Elemente im Array vorhanden");
            }

            /// <summary>
            /// Mirrors the selection in createElementList, but marks a missing or unparsable
            /// GROUPPOS as int.MaxValue, where the class's own sort puts -1 last. Returned as
            /// object because the items are of an anonymous type, so callers read them through
            /// dynamic.
            /// </summary>
            private object elementQuery(DataSet ds, int AppConfig_Id)
            {
                int tmp;
                var binaryConfigElements = from binary in ds.Tables["CONFIGBINARY"].AsEnumerable() 
                                           where binary["APPCONFIG_Id"] != DBNull.Value && (int)binary["APPCONFIG_Id"] == AppConfig_Id 
                                           select new { id = (string)binary["ID"], position = binary["GROUPPOS"] != DBNull.Value ? int.TryParse((string)binary["GROUPPOS"], out tmp) ? tmp : int.MaxValue : int.MaxValue }; 

                var decimalConfigElements = from d in ds.Tables["CONFIGDECIMAL"].AsEnumerable() where d["APPCONFIG_Id"] != DBNull.Value && (int)d["APPCONFIG_Id"] == AppConfig_Id select new { id = (string)d["ID"], position = d["GROUPPOS"] != DBNull.Value ? int.TryParse((string)d["GROUPPOS"], out tmp) ? tmp : int.MaxValue : int.MaxValue };                                         
                
                var listConfigElements = from l in ds.Tables["CONFIGLIST"].AsEnumerable() where l["APPCONFIG_Id"] != DBNull.Value && (int)l["APPCONFIG_Id"] == AppConfig_Id select new { id = (string)l["ID"], position = l["GROUPPOS"] != DBNull.Value ? int.TryParse((string)l["GROUPPOS"], out tmp) ? tmp : int.MaxValue : int.MaxValue };
                var groupConfigElements = from g in ds.Tables["CONFIGGROUP"].AsEnumerable() where g["APPCONFIG_Id"] != DBNull.Value && (int)g["APPCONFIG_Id"] == AppConfig_Id select new { id = (string)g["ID"], position = g["GROUPPOS"] != DBNull.Value ? int.TryParse((string)g["GROUPPOS"], out tmp) ? tmp : int.MaxValue : int.MaxValue };

                // Concatenates in the same table order as createElementList; OrderBy is stable, so
                // Binwert1 stays ahead of decimal1 at equal MaxValue.
                return binaryConfigElements.Concat(decimalConfigElements.Concat(listConfigElements.Concat(groupConfigElements))).OrderBy(p => p.position);


            }

			[Test]
			public void Test_BaseAppConfig_IdOwner()
			{
				DataSet ds = generateDataSet();
				DataRow drBaseConfig = ds.Tables["APPCONFIG"].Rows[0];
				BaseIdObject.Test_BaseObjectId.SharedTest_BaseObjectId_IdAndOwner(typeof(BaseAppConfig), drBaseConfig);
			}

			/// <summary>
			/// Every direct element id from the query must be found, and the object returned must
			/// carry that same id.
			/// </summary>
			[Test]
			public void Test_BaseAppConfig_Find()
			{
				DataSet ds = generateDataSet();
				DataRow drBaseConfig = ds.Tables["APPCONFIG"].Rows[0];
				var baseConfig = new BaseAppConfig(null, drBaseConfig, null);

				foreach (dynamic item in (dynamic)elementQuery(ds, 0))
				{
					IBaseIdObject findObj = baseConfig.Find(item.id);
					Assert.NotNull(findObj, "Element nicht gefunden");
					Assert.AreEqual((string)item.id, findObj.Id, "Falsches Element gefunden");
				}
			}

			/// <summary>
			/// Builds a richer DataSet from other fixtures and, when there is more than one decimal
			/// row, gives the first row default 1 inside a 0 to 1 range. Construction is then
			/// expected to fail with error 3.
			/// </summary>
			[Test]
			public void Test_IsSwitchConfigDecimal()
			{
				DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
				BaseAppModule.BaseAppModuleTest.extendTestDataSet(ds);
				ConfigDezimal.Test_ConfigDezimal.ExtendDataSet(ds);

				// The guards leave the data unchanged when the decimal table is missing or has one
				// row, in which case the expected exception and the assert below fail.
				if (ds.Tables.Contains("CONFIGDECIMAL"))
				{
					var configDecimal = ds.Tables["CONFIGDECIMAL"];
					if (configDecimal.Rows.Count > 1)
					{
						configDecimal.Rows[0]["DEFAULT"] = "1";
						configDecimal.Rows[0]["MIN"] = "0";
						configDecimal.Rows[0]["MAX"] = "1";
					}
				}
				var fileContainer = new Cyvofen.Core.FileContainer.FileContainerStubTemplateAdvanced(ds);

				DataRow baseAppConfigRow = ds.Tables["APPCONFIG"].Rows[0];

				bool exceptionOccured = false;
				try
				{
					BaseAppConfig configBaseApp = new BaseAppConfig(null, baseAppConfigRow, fileContainer);
				}
				catch (Exception xcp)
				{
					exceptionOccured = true;
					FE_ErrorException fee = xcp as FE_ErrorException;
					ErrorTestFramework.TestError(fee, new Error(3, 1, 140));
				}
				Assert.IsTrue(exceptionOccured, "Keine Exception ausgelöst");

				// After the SWITCHSTATE rows are cleared, the same row is expected to construct
				// without an exception.
				DataTable switchStates = ds.Tables["SWITCHSTATE"];
				switchStates.Clear();

				//Shouldnot throw an Exception now
				BaseAppConfig x = new BaseAppConfig(null, baseAppConfigRow, fileContainer);
			}
        }
#endregion
    }
}
