/*
 * Builds a flag object whose icon is taken from the IMAGE table of the base class's data set,
 * together with a freely settable MerkerNummer. The only constructor validates the table, its ID
 * column, the type of every row's ID and whether a row with the fixed Available-and-Passive-View
 * icon ID exists. It throws FE_ErrorException with a separate error number for each failure, so
 * every BaseFlag that is created holds a non-null Icon. A nested NUnit fixture covers each failure
 * path with a fresh data set, then the successful lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseFlag : BaseObject, IBaseFlag
    {
        #region error-handling
        /// <summary>
        /// Shared by all instances because it is static; GetManifestResourceStream gives null if
        /// the named resource is not embedded.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// As an instance field initializer this runs before the base constructor, so it is
        /// available when the constructor body throws; the error numbers 1 to 4 below are each
        /// paired with it.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 116);
        #endregion

        #region constructor
        public BaseFlag(iFileContainer fileContainer, string countryCode)
            : base(fileContainer, countryCode)
        {
            // Order of checks: no IMAGE table gives error 1, no ID column error 2, any row whose
            // ID is not a string error 3, and no row matching the icon ID error 4.
            if (this._pDataSet.Tables.Contains("IMAGE"))
            {
                if (this._pDataSet.Tables["IMAGE"].Columns.Contains("ID"))
                {
                    foreach (DataRow row in this._pDataSet.Tables["IMAGE"].Rows)
                    {
                        // A DBNull or numeric ID in any row throws immediately, even after a
                        // matching row has already been wrapped.
                        if (row["ID"].GetType() == typeof(string))
                        {
                            // The scan continues after a match, so with duplicate IDs the last
                            // matching row supplies the icon.
                            if ((string)row["ID"] == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView")
                            {
                                BaseImage image = new BaseImage(this, row, this._pFileContainer);
                                this._Icon = image;
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(this._pEC, 3, 1, new System.Collections.Generic.List<string>(){"IMAGE", "ID"}));
                        }
                    }
                    // An empty IMAGE table ends up here too, since no row was ever examined.
                    if (this._Icon == null)
                    {
                        throw new FE_ErrorException(new Error(this._pEC, 4, 1, new System.Collections.Generic.List<string>(){"IMAGE"}));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(this._pEC, 2, 1, new System.Collections.Generic.List<string>(){"IMAGE", "ID"}));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(this._pEC, 1, 1, new System.Collections.Generic.List<string>(){"IMAGE"}));
            }
        }
        #endregion

        #region properties
        #region Icon
        private BaseImage _Icon;
        /// <summary>
        /// Read-only view of the BaseImage chosen in the constructor, returned as its interface
        /// type.
        /// </summary>
        public iBaseImage Icon
        {
            get { return this._Icon; }
        }
        #endregion

        #region MerkerNummer
        private int _MerkerNummer;
        /// <summary>
        /// Plain stored value that the constructor never assigns, so it stays 0 until a caller sets
        /// it.
        /// </summary>
        public int MerkerNummer
        {
            get { return _MerkerNummer; }
            set { _MerkerNummer = value; }
        }
        #endregion
        #endregion

        #region UnitTest
        /// <summary>
        /// Every failure case puts Assert.Fail inside the try; if no exception is thrown, the catch
        /// receives the assertion's own exception and IsInstanceOf fails because it expects
        /// FE_ErrorException.
        /// </summary>
        [TestFixture]
        private class BaseFlagTest
        {
            #region extendTestDataSet
            /// <summary>
            /// Erweitert das TestDataSet, eben um das, was notwendig ist um eine BaseFlag-Object testen zu können.
            /// </summary>
            private void extendTestDataSet(DataSet testDataSet)
            {
                DataTable imageTable = testDataSet.Tables["IMAGE"];
                // The row values must match the column order of the generated IMAGE table, with
                // the ID first; adding this row is what makes the success case find the icon.
                imageTable.Rows.Add(new object[] { "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "image_icon.png", "600", "400", "6", "4", 0 });
            }
            #endregion

            /// <summary>
            /// Testmethode für die Initialisierung.
            /// </summary>
            [Test]
            public void Test_BaseFlag_Icon()
            {
                #region Vorbereitung
                string countryCode = "en";
                FileContainerStubTemplateAdvanced testFileContainer = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseFlag testFlag = null;
                #endregion


                #region Beschaffen des Flags mittels Icon

                #region Tabelle-IMAGE wurde nicht gefunden
                //Beschaffen des Flags mittels Icon, wenn Tabelle "IMAGE" nicht, vorhanden
                try
                {
                    // With the table gone, the outermost check fails with error 1.
                    testDataSet.Tables.Remove("IMAGE");
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testFlag = new BaseFlag(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle wurde nicht gefunden
                //Beschaffen des Flags mittels Icon, wenn Spalte "ID" nicht, vorhanden
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // A new data set is generated because the previous case removed the table from the
                // old one.
                try
                {
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testFlag = new BaseFlag(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle ist NULL
                //Beschaffen des Flags mittels Icon, wenn die Spalte ID in der IMAGE table vom Typ-DBNull ist
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Assumes the generated table has a row 0; a DBNull ID is not a string and
                    // leads to error 3.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value;
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testFlag = new BaseFlag(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region Spalte-ID in der IMAGE-Tabelle ist nicht vom Typ-string
                //Beschaffen des Flags mittels Icon, wenn die Spalte ID in der IMAGE table nicht vom Typ-string ist
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    testDataSet.Tables["IMAGE"].Columns.Add("ID", typeof(int));
                    // The re-added ID column is int-typed and sits at the end, so row 0 now
                    // carries an Int32 ID and fails the string check with error 3.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = 0;
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testFlag = new BaseFlag(testFileContainer, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }
                #endregion

                #region das gesuchte Icon wurde nicht gefunden
                //Beschaffen des Flags mittels Icon, wenn die ID des Icons nicht in der IMAGE Tabelle gefunden wird
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Error 4 is expected, which holds only if no other generated row has the icon
                    // ID.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = "wrongImageIconId";
                    testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                    // Testen
                    testFlag = new BaseFlag(testFileContainer, countryCode);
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
                // Adds the one row whose ID matches, so the constructor finds an icon and throws
                // nothing.
                extendTestDataSet(testDataSet);
                testFileContainer = new FileContainerStubTemplateAdvanced(testDataSet);
                testFlag = new BaseFlag(testFileContainer, countryCode);
                Assert.IsNotNull(testFlag.Icon, "Das Icon für die Available & Passive-View konnte nicht gefunden werden");
                // Confirms that the icon's Id is the fixed identifier, so the right row was
                // selected.
                Assert.AreEqual(testFlag.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt");
                #endregion
                #endregion
            }

            }
            #endregion
    }
}
