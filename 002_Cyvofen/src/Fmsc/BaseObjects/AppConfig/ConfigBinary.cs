/*
 * Extends the address entry with a required boolean DEFAULT column read from the same DataRow. The
 * base constructor runs first, so identity and ADDRESS errors tagged 132 are raised before any
 * DEFAULT check. This class then raises its own codes from a separate ErrorConfig on the same
 * embedded resource. The nested fixture covers a non-string column, an unparsable string, a
 * missing column and both valid values.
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
    public class ConfigBinary : ConfigAddress, IConfigBinary
    {
        #region DataMembers

        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Separate from the base class's private config. DEFAULT errors are tagged 133, while
        /// address errors keep 132.
        /// </summary>
        private ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 133);

        private Boolean _Default;

        #endregion

        #region Constructors

        /// <summary>
        /// Codes: 3 for a missing DEFAULT column, 1 for a non-string cell (DBNull included), 2 for
        /// a string that Boolean.TryParse rejects.
        /// </summary>
        public ConfigBinary(IBaseIdObject owner, DataRow dataRow)
            : base(owner, dataRow)
        {
            if (dataRow.Table.Columns.Contains("DEFAULT"))
            {
                if (dataRow["DEFAULT"].GetType() == typeof(System.String))
                {

                    Boolean def = false;
                    // TryParse accepts "true" or "false" in any letter case, with surrounding
                    // whitespace allowed. For example, "True" gives true and "yes" gives code 2.
                    if (Boolean.TryParse(dataRow["DEFAULT"].ToString(), out def))
                    {
                        this._Default = def;
                    }
                    else { throw new FE_ErrorException(new Error(_pEC, 2, 1)); }
                }
                else { throw new FE_ErrorException(new Error(_pEC, 1, 1)); }

            }
            else { throw new FE_ErrorException(new Error(_pEC, 3, 1)); }
        }

        #endregion

        #region Properties

        public Boolean Default
        {
            get { return this._Default; }
        }

        #endregion

        #region Test
        [TestFixture]
        public class Test_ConfigBinary
        {
            /// <summary>
            /// generiert ein Dataset mit der passenden Struktur im Konstruktor
            /// </summary>
            /// <returns>DataSet</returns>
            private DataSet GenerateDataSet()
            {
                DataSet Appconfigds = new DataSet();
                DataTable AppConfigdt = new DataTable("CONFIGBINARY");
                AppConfigdt.Columns.Add("ID", typeof(String));
                AppConfigdt.Columns.Add("ADDRESS", typeof(String));
                AppConfigdt.Columns.Add("DEFAULT", typeof(String));
                // A valid row for both constructors: ADDRESS "18" passes the base checks and
                // "true" parses.
                AppConfigdt.Rows.Add(@"Cyvofen_Id_Object", "18", "true");
                Appconfigds.Tables.Add(AppConfigdt);
                return Appconfigds;
            }

            [Test]
            public void Test_ConfigBinary_Construktor()
            {

                //falsche Datentype für Values
                DataSet Appconfigds = GenerateDataSet();
                Appconfigds.Tables["CONFIGBINARY"].Columns.Remove("DEFAULT");
                Appconfigds.Tables["CONFIGBINARY"].Columns.Add("DEFAULT", typeof(Boolean));
                // Rows[0] now holds DBNull in DEFAULT after the column swap, so a second row
                // carrying a real Boolean is added and tested instead.
                Appconfigds.Tables["CONFIGBINARY"].Rows.Add(@"Cyvofen_Id_Object", "18", true);

                bool exceptionCaught = false;
                try
                {
                    // The base checks pass, so the only failure left is DEFAULT's non-string type.
                    ConfigBinary testObject = new ConfigBinary(null, Appconfigds.Tables["CONFIGBINARY"].Rows[1]);
                }
                catch (Exception exception)
                {
                    exceptionCaught = true;

                    FE_ErrorException exceptionFMSC = exception as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(exceptionFMSC, "Exception ist keine Cyvofen Exception");
                    ErrorTestFramework.TestErrorWithInnerError(exceptionFMSC.error, null, new Error(1, 1, 133));
                }
                Assert.IsTrue(exceptionCaught, "Ein falscher Datentyp in der Spalte Default hat nicht zur exception geführt");

                //Wert der nicht konvertiert werden kann
                Appconfigds = GenerateDataSet();
                // Still a string, so the type check passes and the parse step raises code 2.
                Appconfigds.Tables["CONFIGBINARY"].Rows[0]["DEFAULT"] = "notParsable";
                exceptionCaught = false;
                try
                {
                    ConfigBinary testObject = new ConfigBinary(null, Appconfigds.Tables["CONFIGBINARY"].Rows[0]);
                }
                catch (Exception exception)
                {
                    exceptionCaught = true;

                    FE_ErrorException exceptionFMSC = exception as FE_ErrorException;
                    NUnit.Framework.Assert.NotNull(exceptionFMSC, "Exception ist keine Cyvofen Exception");
                    ErrorTestFramework.TestErrorWithInnerError(exceptionFMSC.error, null, new Error(2, 1, 133));
                }
                Assert.IsTrue(exceptionCaught, "Ein falscher String in der Spalte Default hat nicht zur exception geführt");

                //fehlende Spalten
                Appconfigds = GenerateDataSet();
                // The shared helper removes DEFAULT and expects code 3 tagged with 133.
                Cyvofen.Core.Interfaces.BaseIdObject.Test_BaseObjectId.SharedTest_DataRow_ColumnMissing(typeof(ConfigBinary), Appconfigds.Tables["CONFIGBINARY"].Rows[0], "DEFAULT", new Error(3, 1, 133));

            }

            [Test]
            public void Test_ConfigBinary_Default()
            {
                String[] _default = { "true", "false" };
                DataSet Appconfigds = GenerateDataSet();
                ConfigBinary configBinary;
                foreach (String def in _default)
                {
                    Appconfigds.Tables["CONFIGBINARY"].Rows[0]["DEFAULT"] = def;
                    configBinary = new ConfigBinary(null, Appconfigds.Tables["CONFIGBINARY"].Rows[0]);
                    // Boolean.Parse on the same text gives the expected value the property must
                    // match.
                    NUnit.Framework.Assert.AreEqual(Boolean.Parse(def), configBinary.Default, "Defaultwert enstpricht nicht dem Wert im Dataset");
                }
            }
        }
        #endregion
    }
}
