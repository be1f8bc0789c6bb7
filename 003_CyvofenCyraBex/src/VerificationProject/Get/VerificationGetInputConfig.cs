using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Data;


namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Contains all functions to get an BindingInputObject from the project's sqlite database
    /// </summary>
    public class VerificationGetInputConfig : iProjectGetDeviceInitDataInput
    {
        private SQLiteConnection _DBConnection;
        private Core.Interfaces.ProjectInterfaces.IProjectCore _Prj;
        public VerificationGetInputConfig(SQLiteConnection connection, Core.Interfaces.ProjectInterfaces.IProjectCore prj)
        {
            this._DBConnection = connection;
            _Prj = prj;
        }

        #region iProjectGetDeviceInitDataInput Members

        /// <summary>
        /// returns BindingInputObjects for a BindTableName and a BindingIndex
        /// </summary>
        /// <param name="bindTableName"></param>
        /// <param name="bindIndex"></param>
        /// <returns></returns>
        public List<iInput> ByBinding(string bindTableName, int bindIndex)
        {
            List<iInput> inputs = new List<iInput>();
            if (SqliteExtensions.CheckTableExists(this._DBConnection, VerificationInput.Table_Name))
            {
                string cmd = "SELECT * FROM " + VerificationInput.Table_Name + " WHERE " + VerificationInput.Col_Name_BindTableName + "=@bindTableName " +
                    "AND " + VerificationInput.Col_Name_BindIndex + "=" + bindIndex;
                using (SQLiteCommand command = this._DBConnection.CreateCommand())
                {
                    command.CommandText = cmd;
                    command.Parameters.Add(new SQLiteParameter("@bindTableName", bindTableName ?? string.Empty));
                    using (SQLiteDataReader rd = command.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            iInput input = new VerificationInput(rd, _Prj);
                            inputs.Add(input);
                        }
                    }
                }
            }
            return inputs;
        }

        #endregion

        #region unit-tests

        //--------------------------------------------------------------------------
        // unit-tests

#if DEBUG
        [NUnit.Framework.TestFixture]
        private class TestVerificationGetInputConfig
        {
            private void createTable(SQLiteConnection conn)
            {
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationInput.Table_Name +
                   " (RowIndex INTEGER PRIMARY KEY, " +
                   "BIND_TABLE_NAME TEXT, " +
                   "BIND_INDEX INTEGER, " +
                   "ID TEXT, " +
                   "INPUT_VOLTAGE INTEGER, " +
                   "ON_FILTER INTEGER, " +
                   "OFF_FILTER INTEGER, " +
                   "EXTERNAL_TEST_MODE INTEGER, " +
                   "TRIGGER_MODE INTEGER)";
                cmd.ExecuteNonQuery();
            }

            private void insertDataRow(SQLiteConnection con, int rowIndex, string bindTName, int bindIndex, string id, int voltage,
                                       int onFilter, int offFilter, int extTestMode, int triggerMode)
            {
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationInput.Table_Name +
                    " (RowIndex, BIND_TABLE_NAME, BIND_INDEX, ID, INPUT_VOLTAGE, ON_FILTER, OFF_FILTER, EXTERNAL_TEST_MODE, TRIGGER_MODE)" +
                    " VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX, @ID, @INPUT_VOLTAGE, @ON_FILTER, @OFF_FILTER, @EXTERNAL_TEST_MODE, @TRIGGER_MODE)";
                cmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTName));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                cmd.Parameters.Add(new SQLiteParameter("@ID", id));
                cmd.Parameters.Add(new SQLiteParameter("@INPUT_VOLTAGE", voltage));
                cmd.Parameters.Add(new SQLiteParameter("@ON_FILTER", onFilter));
                cmd.Parameters.Add(new SQLiteParameter("@OFF_FILTER", offFilter));
                cmd.Parameters.Add(new SQLiteParameter("@EXTERNAL_TEST_MODE", extTestMode));
                cmd.Parameters.Add(new SQLiteParameter("@TRIGGER_MODE", triggerMode));
                cmd.ExecuteNonQuery();
            }


            [NUnit.Framework.Test]
            public void ByBindingTest()
            {

                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();

                projectStub prjStub = new projectStub();
                getCoreStub getCoreStub = new getCoreStub();
                getBaseStub getBaseStub = new getBaseStub();
                prjStub.Test_GetCore = getCoreStub;
                getCoreStub.Test_BaseObject = getBaseStub;
                basePortStub basePortStub = new basePortStub();
                getBaseStub.Test_ById_ReturnValue = basePortStub;
                baseDeviceStub baseDevStub = new baseDeviceStub();
                basePortStub.Test_Owner = baseDevStub;

                baseDevStub.Test_InitValues = new List<iBaseInitValue>();
                baseDevStub.Test_InitValues.Add(
                new baseInitValueStub() { MinValue = 0, MaxValue = 123, Id = "Dev_M-A1+OffFilter" });
                baseDevStub.Test_InitValues.Add(new baseInitValueStub() { MinValue = 10, MaxValue = 13, Id = "Dev_M-A1+OnFilter" });

                VerificationGetInputConfig gtInput = new VerificationGetInputConfig(conn, prjStub);

                NUnit.Framework.Assert.AreEqual(0, gtInput.ByBinding("test", 1).Count, "Ergebnis falsch");

                createTable(conn);

                NUnit.Framework.Assert.AreEqual(0, gtInput.ByBinding("test", 1).Count, "Ergebnis falsch");

                string testBindTName = "bindTable";
                int testBindId = 4;
                string inputId = "Dev_M+C+I+A+1";

                insertDataRow(conn, 1, testBindTName, testBindId, inputId, (int)eIN_Voltage.Digital_24V, 10, 20, (int)eIN_ExternalTestMode.ExternalTestNotActive, (int)eIN_TriggerMode.RisingEdge);
                List<iInput> inputs = gtInput.ByBinding(testBindTName, testBindId);

                NUnit.Framework.Assert.AreEqual(1, inputs.Count, "Ergebnis falsch");
                iInput system = inputs[0];
                NUnit.Framework.Assert.AreEqual(inputId, system.Id);
                NUnit.Framework.Assert.AreEqual(eIN_Voltage.Digital_24V, system.InputVoltage.Value);
                NUnit.Framework.Assert.AreEqual(10, system.OnFilter.Value);
                NUnit.Framework.Assert.AreEqual(20, system.OffFilter.Value);
                NUnit.Framework.Assert.AreEqual(eIN_ExternalTestMode.ExternalTestNotActive, system.ExternalTestMode.Value);
                NUnit.Framework.Assert.AreEqual(eIN_TriggerMode.RisingEdge, system.TriggerMode.Value);
                NUnit.Framework.Assert.AreEqual(0, gtInput.ByBinding(testBindTName + "falsch", testBindId).Count, "Ergebnis falsch");
                NUnit.Framework.Assert.AreEqual(0, gtInput.ByBinding(testBindTName, testBindId + 2).Count, "Ergebnis falsch");


                //---------------------------

                testBindTName = "bindTable";
                testBindId = 5;
                string input2Id = "Dev_M+C+I+B+1";

                insertDataRow(conn, 2, testBindTName, testBindId, inputId, (int)eIN_Voltage.Digital_5V, 22, 100, (int)eIN_ExternalTestMode.TestWithOutput1, (int)eIN_TriggerMode.NotActive);
                inputs = gtInput.ByBinding(testBindTName, testBindId);

                NUnit.Framework.Assert.AreEqual(1, inputs.Count, "Ergebnis falsch");
                system = inputs[0];
                NUnit.Framework.Assert.AreEqual(inputId, system.Id);
                NUnit.Framework.Assert.AreEqual(eIN_Voltage.Digital_5V, system.InputVoltage.Value);
                NUnit.Framework.Assert.AreEqual(22, system.OnFilter.Value);
                NUnit.Framework.Assert.AreEqual(100, system.OffFilter.Value);
                NUnit.Framework.Assert.AreEqual(eIN_ExternalTestMode.TestWithOutput1, system.ExternalTestMode.Value);
                NUnit.Framework.Assert.AreEqual(eIN_TriggerMode.NotActive, system.TriggerMode.Value);

                insertDataRow(conn, 3, testBindTName, testBindId, input2Id, (int)eIN_Voltage.Digital_5V, 122, 1100, (int)eIN_ExternalTestMode.TestWithOutput2, (int)eIN_TriggerMode.FallingEdge);
                inputs = gtInput.ByBinding(testBindTName, testBindId);

                NUnit.Framework.Assert.AreEqual(2, inputs.Count, "Ergebnis falsch");

                system = inputs.FirstOrDefault(item => item.Id == inputId);
                NUnit.Framework.Assert.AreEqual(eIN_Voltage.Digital_5V, system.InputVoltage.Value);
                NUnit.Framework.Assert.AreEqual(22, system.OnFilter.Value);
                NUnit.Framework.Assert.AreEqual(100, system.OffFilter.Value);
                NUnit.Framework.Assert.AreEqual(eIN_ExternalTestMode.TestWithOutput1, system.ExternalTestMode.Value);
                NUnit.Framework.Assert.AreEqual(eIN_TriggerMode.NotActive, system.TriggerMode.Value);

                system = inputs.FirstOrDefault(item => item.Id == input2Id);
                NUnit.Framework.Assert.AreEqual(eIN_Voltage.Digital_5V, system.InputVoltage.Value);
                NUnit.Framework.Assert.AreEqual(122, system.OnFilter.Value);
                NUnit.Framework.Assert.AreEqual(1100, system.OffFilter.Value);
                NUnit.Framework.Assert.AreEqual(eIN_ExternalTestMode.TestWithOutput2, system.ExternalTestMode.Value);
                NUnit.Framework.Assert.AreEqual(eIN_TriggerMode.FallingEdge, system.TriggerMode.Value);
            }


            //-------------------------------------------
            // Stubs

            private class projectStub : ProjectCoreStubTemplateEmpty
            {
                public IProjectGetCore Test_GetCore = null;
                public override IProjectGetCore GetCore
                {
                    get { return Test_GetCore; }
                }

            }

            private class getCoreStub : ProjectGetCore_StubTemplateEmpty
            {
                public iProjectGetBaseObject Test_BaseObject = null;
                public override iProjectGetBaseObject BaseObject
                {
                    get { return Test_BaseObject; }
                }
            }

            private class getBaseStub : ProjectGetBaseObjectStubTemplateEmpty
            {
                public IBaseIdObject Test_ById_ReturnValue = null;
                public string Test_ById_Search = null;
                public override IBaseIdObject ById(string id)
                {
                    Test_ById_Search = id;
                    return Test_ById_ReturnValue;
                }
            }

            private class basePortStub : BasePortStubTemplateEmpty
            {
                public IBaseIdObject Test_Owner = null;
                public override IBaseIdObject Owner
                {
                    get
                    {
                        return Test_Owner;
                    }
                }
            }

            private class baseDeviceStub : BaseDeviceStubTemplateEmpty
            {
                public List<iBaseInitValue> Test_InitValues = null;
                public override iBaseInitValue[] InitValues
                {
                    get { return Test_InitValues.ToArray(); }
                }
            }

            private class baseInitValueStub : BaseInitValueStubTemplate { }

        }
#endif


        #endregion


        /// <summary>
        /// The items bound to the row of the given device.
        /// </summary>
        public List<iInput> ByBinding(iPassiveDevice myDevice)
        {
            return ByBinding(myDevice.TableName, myDevice.Index);
        }

        /// <summary>
        /// Returns null when the table is missing or no row has this index.
        /// </summary>
        public iInput ByIndex(int index)
        {
            iInput item = null;
            if (_DBConnection.CheckTableExists(VerificationInput.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationInput.Table_Name + " WHERE " + VerificationInput.Col_Name_Index + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationInput(rdr, _Prj);
                        }
                    }
                }
            }
            return item;
        }
    }
}
