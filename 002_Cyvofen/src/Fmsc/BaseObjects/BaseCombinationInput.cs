/*
 * Builds an input-combination object on top of BaseObject and requires the project data set to
 * hold one specific icon image. The constructor walks the image table, wraps the row whose ID
 * matches the fixed icon id in a BaseImage, and exposes it through Icon. Each missing piece
 * becomes an FE_ErrorException built from an error configuration loaded from an embedded XML
 * resource: the table, the ID column, a string-typed ID, or a matching row. A nested NUnit fixture
 * breaks the data set in each of these ways, checks for the exception, and then checks the success
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;

#region UnitTests
using NUnit.Framework;
#endregion UnitTests

namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseCombinationInput : BaseObject, iBaseIcon
    {
        /// <summary>
        /// The stream is static, so the first use of the type obtains it once and every instance's
        /// ErrorConfig below is built from that same stream object.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Field initializers run before the base constructor, so the error configuration is ready
        /// before any check in the constructor body can throw.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 121);

        /// <summary>
        /// Stays null after the parameterless constructor; the other constructor either sets it or
        /// throws.
        /// </summary>
        private BaseImage _Icon;

        /// <summary>
        /// Performs no icon lookup, so Icon returns null for objects built this way.
        /// </summary>
        public BaseCombinationInput()
        { }

        /// <summary>
        /// Relies on the base constructor to fill _pDataSet from the file container before the
        /// checks below read it.
        /// </summary>
        public BaseCombinationInput(iFileContainer filecontainer, string countryCode)
            : base(filecontainer, countryCode)
        {

            // The checks are nested from coarse to fine so each failure gets its own error number:
            // 1 for no image table, 2 for no ID column, 3 for an ID that is not a string, and 4
            // for no row with the icon id.
            if (_pDataSet.Tables.Contains(BaseImage.TABLE_NAME))
            {
                if (_pDataSet.Tables[BaseImage.TABLE_NAME].Columns.Contains(BaseImage.COLUMNNAME_ID))
                {
                    foreach (DataRow dr in _pDataSet.Tables[BaseImage.TABLE_NAME].Rows)
                    {
                        // The type check runs on every row, so a DBNull or non-string ID anywhere
                        // in the table throws error 3, even after the icon row has been found.
                        if (dr[BaseImage.COLUMNNAME_ID].GetType() == typeof(string))
                        {
                            if ((string)dr[BaseImage.COLUMNNAME_ID] == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView")
                            {
                                // If several rows carry the icon id, each one creates a BaseImage
                                // and the last one in table order is kept.
                                BaseImage b = new BaseImage(this, dr, _pFileContainer);

                                _Icon = b;
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(
                                new Error(_pEC, 3, 1, new List<string>() { BaseImage.TABLE_NAME, BaseImage.COLUMNNAME_ID }));
                        }
                    }
                    // Reached only after every row passed the string check, so this error means
                    // the icon id never occurred.
                    if (_Icon == null)
                    {
                        throw new FE_ErrorException(
                            new Error(_pEC, 4, 1, new List<string>() { BaseImage.TABLE_NAME }));
                    }
                }
                else
                {
                    throw new FE_ErrorException(
                        new Error(_pEC, 2, 1, new List<string>() { BaseImage.TABLE_NAME,BaseImage.COLUMNNAME_ID}));
                }
            }
            else
            {
                throw new FE_ErrorException(
                    new Error(_pEC, 1, 1));
            }
        }

        #region iBaseCombination Members

        /// <summary>
        /// Returns the stored BaseImage through the iBaseImage interface; it is null only after the
        /// parameterless constructor.
        /// </summary>
        public iBaseImage Icon
        {
            get { return _Icon; }
        }

        #endregion

        #region UnitTests

        [TestFixture]
        private class BaseCombinationTest
        {
            /// <summary>
            /// Adds the row the constructor looks for. Only the success case calls this, so the
            /// negative cases run against a data set without this row.
            /// </summary>
            private void extendTestDataSet(DataSet testDataSet)
            {
                // DataTable:IMAGE
                DataTable dataTable_Image = testDataSet.Tables[BaseImage.TABLE_NAME];
                {
                    //  IMAGE-Icon--id                      IMAGE--Active__Icon      200x160-ImagePixel      6x4[cm]             Format       Text
                    dataTable_Image.Rows.Add("Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "image_icon.png", "600", "400", "6", "4", 0);
                }
            }

            [Test]
            public void Test_BaseCombination_Icon()
            {
                string countrycode = "en";
                FileContainerStubTemplateAdvanced fileContainer1 = null;
                // Each case regenerates the data set because the previous case removed or altered
                // part of it.
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                
                // BaseCombination dataSet Test ohne DataSetErweiterung....
                BaseCombinationInput baseCombi = null;
                // IMAGE-Tabelle nicht vorhanden
                try
                {
                    testDataSet.Tables.Remove(BaseImage.TABLE_NAME);
                    fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                    baseCombi = new BaseCombinationInput(fileContainer1, countrycode);
                    // Assert.Fail throws an NUnit AssertionException that the catch below also
                    // receives. IsInstanceOf then fails on it, so a constructor that does not
                    // throw still fails the test.
                    Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // IMAGE-Spalte ID in IMAGE-Tabelle nicht vorhanden
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    testDataSet.Tables[BaseImage.TABLE_NAME].Columns.Remove(BaseImage.COLUMNNAME_ID);
                    fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                    baseCombi = new BaseCombinationInput(fileContainer1, countrycode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // IMAGE-Wert in Spalte ID in IMAGE-Tabelle DBNull
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // DBNull is not a string, so this row triggers error 3 in the type check.
                    testDataSet.Tables[BaseImage.TABLE_NAME].Rows[0][BaseImage.COLUMNNAME_ID] = DBNull.Value;
                    fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                    baseCombi = new BaseCombinationInput(fileContainer1, countrycode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // IMAGE-Wert in Spalte ID in IMAGE-Tabelle nicht typ id
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Replacing the column with an int column leaves DBNull in every existing row
                    // and an int in row 0; both fail the string check.
                    testDataSet.Tables[BaseImage.TABLE_NAME].Columns.Remove(BaseImage.COLUMNNAME_ID);
                    testDataSet.Tables[BaseImage.TABLE_NAME].Columns.Add(BaseImage.COLUMNNAME_ID, typeof(int));

                    testDataSet.Tables[BaseImage.TABLE_NAME].Rows[0][BaseImage.COLUMNNAME_ID] = 0;
                    fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                    baseCombi = new BaseCombinationInput(fileContainer1, countrycode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                // IMAGE-Wert in Spalte ID in IMAGE-Tabelle wrongImageIconId.
                // ergibt error: "FE_ErrorException" -> da keine Abo-Id mit dem Wert vorhanden war
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Overwrites row 0 only, so error 4 follows as long as no other row of the
                    // generated set carries the icon id.
                    testDataSet.Tables[BaseImage.TABLE_NAME].Rows[0][BaseImage.COLUMNNAME_ID] = "wrongImageIconId";
                    fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                    baseCombi = new BaseCombinationInput(fileContainer1, countrycode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > die gesuchte Id für das Icon wurde nicht gefunden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErroException erwartet");
                }
                // IMAGE-Wert in Spalte ID in IMAGE-Tabelle korrekt
                // ergibt kein error
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                fileContainer1 = new FileContainerStubTemplateAdvanced(testDataSet);
                baseCombi = new BaseCombinationInput(fileContainer1, countrycode);

                // Tests
                Assert.IsNotNull(baseCombi.Icon, "Das Icon für die Available & Passive-View konnte nicht gefunden werden");
                // Comparing the Id confirms that the matching row was wrapped, not just any image
                // row.
                Assert.AreEqual(baseCombi.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt");
            }
        }
        #endregion UnitTests
    }
}
