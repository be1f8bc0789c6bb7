/*
 * Builds a combination-output object whose icon comes from the IMAGE table of the data set held by
 * the base class. It picks the row whose ID equals the fixed Available-and-Passive-View icon
 * identifier and wraps that row in a BaseImage. The data-taking constructor checks, in order, the
 * table, the ID column, the type of every row's ID and the presence of a match. Each failed check
 * throws FE_ErrorException with its own error number, so an instance built that way always has a
 * non-null Icon. A nested NUnit fixture builds a fresh test data set for each failure case and for
 * the success case.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.BaseObjects;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseCombinationOutput : BaseObject, iBaseIcon
    {
        #region error-handling
        /// <summary>
        /// Static, so it is resolved once for the type and shared by every instance;
        /// GetManifestResourceStream returns null if no resource with this name is embedded in the
        /// executing assembly.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Instance field initializers run before the base constructor call, so this configuration
        /// is ready for every throw in the constructor body; each Error below pairs it with a
        /// number from 1 to 4 and the names of the table or column concerned.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 122);
        #endregion

        #region constructor
        /// <summary>
        /// Runs none of the IMAGE checks and never assigns _Icon, so Icon returns null on instances
        /// created this way.
        /// </summary>
        public BaseCombinationOutput() : base() { }
        public BaseCombinationOutput(iFileContainer filecontainer, string countryCode)
            : base(filecontainer, countryCode)
        {
            // The checks nest from outer to inner: a missing table gives error 1, a missing ID
            // column error 2, a non-string ID in any row error 3, and no matching row error 4.
            if (this._pDataSet.Tables.Contains("IMAGE"))
            {
                if (this._pDataSet.Tables["IMAGE"].Columns.Contains("ID"))
                {
                    foreach (DataRow row in this._pDataSet.Tables["IMAGE"].Rows)
                    {
                        // Exact type comparison: DBNull.Value or an Int32 from an int column fails
                        // it and aborts construction, even if a matching row was already found
                        // earlier in the loop.
                        if (row["ID"].GetType() == typeof(string))
                        {
                            // The loop does not stop at a match, so if several rows carry this ID
                            // the BaseImage built from the last one is kept.
                            if ((string)row["ID"] == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView")
                            {
                                BaseImage image = new BaseImage(this, row, this._pFileContainer);
                                this._Icon = image;
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(this._pEC, 3, 1, new System.Collections.Generic.List<string>() { "IMAGE", "ID" }));
                        }
                    }
                    // Also reached when the table has zero rows, because the loop then never
                    // assigns the icon.
                    if (this._Icon == null)
                    {
                        throw new FE_ErrorException(new Error(this._pEC, 4, 1, new System.Collections.Generic.List<string>() { "IMAGE" }));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(this._pEC, 2, 1, new System.Collections.Generic.List<string>() { "IMAGE", "ID" }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(this._pEC, 1, 1, new System.Collections.Generic.List<string>() { "IMAGE" }));
            }
        }
        #endregion

        #region properties
        #region Icon
        private BaseImage _Icon;
        /// <summary>
        /// Exposes the stored BaseImage through its interface type and has no setter, so the icon
        /// can only be set by the constructor.
        /// </summary>
        public iBaseImage Icon
        {
            get { return this._Icon; }
        }
        #endregion
        #endregion

        #region UnitTest
        /// <summary>
        /// Each failure case expects the constructor to throw. Assert.Fail sits inside the try, so
        /// if construction succeeds its assertion exception is caught below, and IsInstanceOf then
        /// fails the test because that exception is not an FE_ErrorException.
        /// </summary>
        [TestFixture]
        private class BaseCombinationTest
        {
            #region extendTestDataSet
            /// <summary>
            /// Erweitert das TestDataSet, eben um das, was notwendig ist um eine BaseCombinationOutput-Object testen zu können.
            /// </summary>
            private void extendTestDataSet(DataSet testDataSet)
            {
                DataTable imageTable = testDataSet.Tables["IMAGE"];
                // The values follow the column order of the generated IMAGE table, with the ID
                // first; without this row the success case would hit error 4.
                imageTable.Rows.Add(new object[] { "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "image_icon.png", "600", "400", "6", "4", 0 });
            }
            #endregion

            /// <summary>
            /// Testmethode für die Initialisierung.
            /// </summary>
            [Test]
            public void Test_BaseCombination_Icon()
            {
                #region Vorbereitung
                string countryCode = "en";
                FileContainerStubTemplateAdvanced testFileContainer = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseCombinationOutput testCombinationOutput = null;
                #endregion

                #region Beschaffen der CombinationOutput mittels Icon

                #region Tabelle-IMAGE wurde nicht gefunden
                //Beschaffen CombinationOutput mittels Icon, wenn Tabelle "IMAGE" nicht, vorhanden
                try
                {
                    // Removing the whole table triggers the outermost check, error 1.
                    testDataSet.Tables.Remove("IMAGE");
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle wurde nicht gefunden
                //Beschaffen CombinationOutput mittels Icon, wenn Spalte "ID" nicht, vorhanden
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // The previous case mutated the data set, so each case starts from a newly
                // generated one to hit exactly one check.
                try
                {
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der Tabelle IMAGE hat den Typ-DBNull
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Relies on the generated IMAGE table having at least one row; DBNull is not a
                    // string, so error 3 is expected.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value;
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle ist nicht vom Typ-string
                //Beschaffen CombinationOutput mittels Icon, wenn die Spalte ID nicht vom Typ-string ist
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    testDataSet.Tables["IMAGE"].Columns.Add("ID", typeof(int));
                    // Columns.Add appends a new int column named ID, so row 0's ID now holds an
                    // Int32 and fails the string type check with error 3.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = 0;
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle > das gesuchte Icon wurde nicht gefunden
                //Beschaffen CombinationOutput mittels Icon, wenn die ID des Icons nicht in der IMAGE-Tabelle gefunden wird
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Expects error 4, which holds only while no other generated row already
                    // carries the icon ID.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = "wrongImageIconId";
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > die gesuchte Id für das Icon wurde nicht gefunden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErroException erwartet");
                }
                #endregion

                #region normale Ausführung
                //Beschaffen des Icon für die "Available & Passive View"
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                testCombinationOutput = new BaseCombinationOutput(testFileContainer, countryCode);
                Assert.IsNotNull(testCombinationOutput.Icon, "Das Icon für die Available & Passive-View konnte nicht gefunden werden");
                // Checks that the icon was chosen by its ID and not just that some image row was
                // wrapped.
                Assert.AreEqual(testCombinationOutput.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt");
                #endregion
                #endregion
            }

        }
        #endregion
    }
}
