/*
 * Builds an address configuration entry from one DataRow. Identity and owner handling are passed
 * to an inner BaseIdObject. The ADDRESS column is required and must hold a string, and an optional
 * GROUPPOS column supplies a position. The constructor checks in a fixed order: the base object
 * first, then whether ADDRESS is present, then its type. Each failure throws FE_ErrorException
 * with a code from an ErrorConfig built on an embedded error-text resource. The address is kept as
 * text and converted to an integer each time it is read. A nested NUnit fixture builds a one-row
 * table and checks every constructor error and each property value.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Data;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects.AppConfig
{
    public class ConfigAddress : IConfigAddress
    {

        #region DataMembers

        /// <summary>
        /// Loaded once per type from the executing assembly, and shared by every instance's
        /// ErrorConfig.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Every error this class raises is built from this config, so the tests expect errors
        /// tagged with the same 132.
        /// </summary>
        private ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 132);

        /// <summary>
        /// Receives the Id, Owner and Find calls, so this class does not parse ID itself.
        /// </summary>
        private IBaseIdObject baseIdObject;

        private String _Address;
        private Int32 _Position;
        #endregion

        #region Constructors

        /// <summary>
        /// Throws on the first failed check and does not construct partially. ADDRESS is read only
        /// after the base object succeeds.
        /// </summary>
        public ConfigAddress(IBaseIdObject owner, DataRow dataRow)
        {
            try
            {
                // A failure in the base object is rethrown as code 1 with the original error kept
                // as the inner error.
                baseIdObject = new BaseIdObject(owner, dataRow);

            }
            catch (FE_ErrorException e) { throw new FE_ErrorException(new Error(_pEC, 1, 1, e)); }

            // A missing column gives code 2 and a non-string value gives code 3. A DBNull cell
            // counts as non-string.
            if (dataRow.Table.Columns.Contains("ADDRESS"))
            {
                if (dataRow["ADDRESS"].GetType() == typeof(System.String))
                {
                    _Address = dataRow["ADDRESS"].ToString();
                }
                else { throw new FE_ErrorException(new Error(_pEC, 3, 1)); }
            }
            else { throw new FE_ErrorException(new Error(_pEC, 2, 1)); }

            // -1 means no position. It stays -1 when the column is absent, the cell is DBNull or
            // not a string, or the text does not parse. For example, "42" gives 42 and "x" gives
            // -1.
            _Position = -1;
            Int32 temp;
            if (dataRow.Table.Columns.Contains("GROUPPOS") && dataRow["GROUPPOS"].GetType() == typeof(String) && Int32.TryParse(dataRow["GROUPPOS"].ToString(), out temp))
            {
                _Position = temp;
            }
        }

        #endregion

        #region Properties

        public int Address
        {
            // Parsed on every read, so a non-numeric ADDRESS string passes construction and only
            // fails here. For example, "18" gives 18.
            get { return Convert.ToInt32(this._Address); }
        }
        public int Position
        {
            get { return this._Position; }
        }
        #endregion

        #region Methods
        public IBaseIdObject Find(string Id)
        {
            // Returns this wrapper rather than the inner object, so a match yields the
            // ConfigAddress itself. A miss yields null.
            if (baseIdObject.Find(Id) == null)
            {
                return null;
            }
            return this;
        }

        #endregion

        #region Interface

        public string Id
        {
            get { return baseIdObject.Id; }
        }

        public IBaseIdObject Owner
        {
            get { return baseIdObject.Owner; }
        }

        #endregion

        #region Test

        // Test für ConfigAddress
        [TestFixture]
        public class Test_ConfigAddress
        {
            // das zu testende Dataset generieren
            public DataSet generateDataSet()
            {
                DataSet dataset = new DataSet();
                DataTable table = new DataTable("ConfigAddress");
                table.Columns.Add("ID", typeof(String));
                table.Columns.Add("ADDRESS", typeof(String));
                // The ID and ADDRESS values satisfy both constructor checks, giving the baseline
                // valid row.
                table.Rows.Add(@"Cyvofen_Id_Object", "18");
                dataset.Tables.Add(table);
                return dataset;
            }

            [Test]
            public void Test_ConfigAddress_Constructor()
            {
                //richtiger Konstruktor
                DataSet configSignalDS = generateDataSet();
                Error expected;
                expected = new Error(1, 1, 132);
                // Runs the shared constructor test with code 1, the code used when base-object
                // creation is wrapped.
                Cyvofen.Core.Interfaces.BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Constructor(typeof(ConfigAddress), configSignalDS.Tables["ConfigAddress"].Rows[0], expected);

                //Spalte fehlt
                configSignalDS = generateDataSet();
                configSignalDS.Tables["ConfigAddress"].Columns.Remove("ADDRESS");
                bool exceptionCaught = false;
                try
                {
                    // Owner is null here. ID is still present, so only the ADDRESS check can fail.
                    ConfigAddress testObject = new ConfigAddress(null, configSignalDS.Tables["ConfigAddress"].Rows[0]);
                }
                catch (Exception exception)
                {
                    exceptionCaught = true;
                    FE_ErrorException exceptionFMSC = exception as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(exceptionFMSC, "Exception ist keine Cyvofen Exception");
                    // No inner error is expected, because the missing-column error is thrown
                    // directly.
                    ErrorTestFramework.TestErrorWithInnerError(exceptionFMSC.error, null, new Error(2, 1, 132));
                }
                Assert.IsTrue(exceptionCaught, "Exception erwartet wegen fehlender Spalte Address");

                //Datentyp nicht string, EXception erwartet
                configSignalDS = generateDataSet();
                configSignalDS.Tables["ConfigAddress"].Columns.Remove("ADDRESS");
                // The column is re-added as Int32, so the cell's runtime type is not String and
                // code 3 is expected.
                configSignalDS.Tables["ConfigAddress"].Columns.Add("ADDRESS", typeof(Int32));
                configSignalDS.Tables["ConfigAddress"].Rows[0]["ADDRESS"] = 1;
                exceptionCaught = false;
                try
                {
                    ConfigAddress testObject = new ConfigAddress(null, configSignalDS.Tables["ConfigAddress"].Rows[0]);
                }
                catch (Exception exception)
                {
                    exceptionCaught = true;

                    FE_ErrorException exceptionFMSC = exception as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(exceptionFMSC, "Exception ist keine Cyvofen Exception");
                    ErrorTestFramework.TestErrorWithInnerError(exceptionFMSC.error, null, new Error(3, 1, 132));
                }
                Assert.IsTrue(exceptionCaught, "Exception erwartet wegen falschem Datentyp in Spalte Address");
            }


            [Test]
            public void Test_ConfigAddress_Address()
            {
                ConfigAddress configAddress;
                DataSet dataset = generateDataSet();
                DataRow dataRow = dataset.Tables["ConfigAddress"].Rows[0];
                Int32[] addresses = { 0, 1, 65000 };
                foreach (Int32 address in addresses)
                {
                    // Written as text because the column is string-typed. The property must
                    // convert it back to the same integer.
                    dataRow["ADDRESS"] = address.ToString();
                    configAddress = new ConfigAddress(null, dataRow);
                    NUnit.Framework.Assert.AreEqual(address, configAddress.Address, "Die Address entspricht nicht der Address im Dataset");
                }
            }

            [Test]
            public void Test_ConfigAddress_OwnerIdProperty()
            {
                Cyvofen.Core.Interfaces.BaseIdObject.Test_BaseObjectId.SharedTest_BaseObjectId_IdAndOwner(typeof(ConfigAddress), generateDataSet().Tables["ConfigAddress"].Rows[0]);
            }

            [Test]
            public void Test_ConfigAddress_Find()
            {
                DataSet Appconfigds = generateDataSet();
                DataRow ConfigAddressdr = Appconfigds.Tables["ConfigAddress"].Rows[0];

                Cyvofen.Core.Interfaces.BaseIdObject.Test_BaseObjectId.SharedTest_BaseIdObject_Find(typeof(ConfigAddress), ConfigAddressdr);

            }

            [Test]
            public void Test_ConfigAddress_Position()
            {
                ConfigAddress configAddress;
                DataSet dataset = generateDataSet();

                //Position muss -1 zurückgeben, wenn eine nicht vorhandene Position angefordert wird
                configAddress = new ConfigAddress(null, dataset.Tables["ConfigAddress"].Rows[0]);
                NUnit.Framework.Assert.AreEqual(-1, configAddress.Position, "Ein fehlen der Spalte Position wurde nicht als -1 in der property zurückgegeben");

                // The new column fills the existing row with DBNull, which fails the string-type
                // test, so Position stays -1.
                dataset.Tables["ConfigAddress"].Columns.Add("GROUPPOS", typeof(String));
                configAddress = new ConfigAddress(null, dataset.Tables["ConfigAddress"].Rows[0]);
                NUnit.Framework.Assert.AreEqual(-1, configAddress.Position, "DBNull in der Spalte Position wurde nicht als -1 in der property zurückgegeben");

                //normaler Test Position
                DataRow dataRow = dataset.Tables["ConfigAddress"].Rows[0];
                Int32[] addresses = { 1, 42, 65000 };
                foreach (Int32 pos in addresses)
                {
                    // Each value round-trips through TryParse into Position.
                    dataRow["GROUPPOS"] = pos.ToString();
                    configAddress = new ConfigAddress(null, dataRow);
                    NUnit.Framework.Assert.AreEqual(pos, configAddress.Position, "Die Position entspricht nicht der Position im Dataset");
                }
            }

        }
        #endregion
    }
}
