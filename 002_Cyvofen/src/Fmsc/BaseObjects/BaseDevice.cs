/*
 * Builds a device object from a file container's data set. The constructor checks the IMAGE table
 * and turns the row with the fixed icon ID into the device icon. It then collects INITVALUE rows
 * whose OBJECT_Id is 0 and wraps the USBACTIONS table. Each missing table, missing column or wrong
 * ID type stops construction with an FE_ErrorException whose error comes from an ErrorConfig with
 * class ID 114, so a device object only exists once every check has passed. The nested NUnit
 * fixture builds a data set with the BaseObject test helper, adds the icon row and a USBACTIONS
 * table, and removes or corrupts single pieces to drive each error path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using NUnit.Framework;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects
{
    public class BaseDevice : BaseObjects.BaseObject, IBaseDevice
    {
        /// <summary>
        /// The embedded error-text resource is opened once for the type, and this one stream is
        /// passed to the _pEC of every instance.
        /// </summary>
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// BaseDevice-Konstruktor
        /// </summary>
        /// <param name="countryCode">Zwei Buchstaben Ländercode wie 'en', 'de' etc.</param>
        public BaseDevice(iFileContainer fileContainer, string countryCode)
            : base(fileContainer, countryCode)
        {
            // Derived field initializers run before the base constructor, so _pEC is already set
            // here. The checks run outside-in, all with method ID 1: a missing IMAGE table is
            // error 1, a missing ID column error 2, a non-string ID error 3, no icon row error 4,
            // a failing icon image error 6, and a missing USBACTIONS table error 5.
            if (_pDataSet.Tables.Contains("IMAGE"))
            {
                if (_pDataSet.Tables["IMAGE"].Columns.Contains("ID"))
                {
                    DataTable dt;
                    // Every row is checked, so a row whose ID is DBNull or any other non-string
                    // value stops construction with error 3, even if the icon row was already
                    // found.
                    foreach (DataRow dr in _pDataSet.Tables["IMAGE"].Rows)
                    {
                        if (dr["ID"].GetType() == typeof(string))
                        {
                            string Id = (string)dr["ID"];
                            // Only this exact ID becomes the icon; if several rows carry it, the
                            // last one processed overwrites _Icon.
                            if (Id == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView")
                            {
                                try
                                {
                                    // BaseImage may throw. The catch reports the row's SRC and ID
                                    // as error 6 and keeps an FE inner error, so the image's own
                                    // reason is not lost.
                                    BaseImage biOut = new BaseImage(this, dr, _pFileContainer);
                                    this._Icon = biOut;
                                }
                                catch (Exception e)
                                {
                                    Error error = new Error(_pEC, 6, 1, new string[] { (string)dr["SRC"], (string)dr["ID"] });
                                    if (e is FE_ErrorException)
                                        error.Inner = ((FE_ErrorException)e).error;
                                    throw new FE_ErrorException(error);
                                }
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException(new Error(_pEC, 3, 1,
                                new List<string>() { "IMAGE", "ID" }));
                        }
                        // The list is recreated for every IMAGE row, so after the loop it holds
                        // only the rows gathered on the final pass. With at least one IMAGE row it
                        // is never null afterwards, and InitValues depends on that.
                        _InitValues = new List<iBaseInitValue>();
                        // dr.Table.DataSet is _pDataSet itself. INITVALUE is optional; without it
                        // the list stays empty.
                        if (dr.Table.DataSet.Tables.Contains("INITVALUE"))
                        {
                            dt = dr.Table.DataSet.Tables["INITVALUE"];
                            if (dt.Columns.Contains("OBJECT_Id"))
                            {
                                foreach (DataRow drInitValue in dt.Rows)
                                {
                                    // OBJECT_Id must hold a boxed int. The unboxing cast throws
                                    // InvalidCastException for DBNull or any other type, and that
                                    // exception is not turned into an FE error here.
                                    if ((int)drInitValue["OBJECT_Id"] == 0)
                                        _InitValues.Add(new BaseInitValue(drInitValue));
                                }
                            }
                            else
                            {
                                // Uses the same error number 4 as the missing-icon case, but its
                                // arguments are the device Id and the table and column names.
                                throw new FE_ErrorException(new Error(_pEC, 4, 1,
                                    new List<string>() { this.Id, "INITVALUE", "OBJECT_Id" }));
                            }
                        }
                    }
                    // Also reached when IMAGE has no rows at all, because the loop then never sets
                    // _Icon.
                    if (_Icon == null)
                    {
                        throw new FE_ErrorException(new Error(_pEC, 4, 1, new List<string>() { "IMAGE" }));
                    }
                }
                else
                {
                    throw new FE_ErrorException(new Error(_pEC, 2, 1,
                        new List<string>() { "IMAGE", "ID" }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_pEC, 1, 1, new List<string>() { "IMAGE" }));
            }
            // USBACTIONS is checked only after all image checks, so a data set missing both
            // reports the image error.
            if (!_pDataSet.Tables.Contains("USBACTIONS"))
            {
                throw new FE_ErrorException(new Error(_pEC, 5, 1));
            }
            _UsbActions = new BaseUsbActions(_pDataSet.Tables["USBACTIONS"]);
        }

        #region private vars
        /// <summary>
        /// Das Default-Icon-Image
        /// </summary>
        private BaseImage _Icon = null;
        /// <summary>
        /// USB-Action-Definitionen
        /// </summary>
        private IBaseUsbActions _UsbActions = null;
        /// <summary>
        /// Filled in the constructor with the INITVALUE rows whose OBJECT_Id is 0.
        /// </summary>
        private List<iBaseInitValue> _InitValues = null;
        #endregion
        #region public props
        public iBaseImage Icon { get { return _Icon; } }
        /// <summary>
        /// Returns a new array on each call, so callers cannot change the internal list.
        /// </summary>
        public iBaseInitValue[] InitValues { get { return _InitValues.ToArray(); } }
        public IBaseUsbActions UsbActions { get { return _UsbActions; } }
        /// <summary>
        /// Device files carry no AVAILABILITY column (only app modules do), so a loaded device is usable.
        /// </summary>
        public eBaseAvailability Availability { get { return eBaseAvailability.Useable; } }
        #endregion
        
        // EC
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 114);

        #region Nunit-TestCases
        [TestFixture]
        public class BaseDeviceTest
        {
            /// <summary>
            /// Adds what BaseDevice needs beyond the generated BaseObject data: an IMAGE row with
            /// the icon ID, whose seven values must fit the IMAGE columns of the generated set, and
            /// a USBACTIONS table with one row. It is public, and the BaseDeviceMaster test calls
            /// it as well.
            /// </summary>
            public static void extendTestDataSet(DataSet testDataSet)
            {
                // image table
                DataTable dtImage = testDataSet.Tables["IMAGE"];
                dtImage.Rows.Add(
                    new object[] {
                        "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "image_icon.png", "600", "400", "6", "4", 0
                    });
                // USB Icon im img Ordner wird hier vorrausgesetzt wegen Bildgröße testen
                // usbactions table
                DataTable dtUsbActions = new DataTable("USBACTIONS");
                dtUsbActions.Columns.Add("DEVICE_UNIQUE_ID", typeof(string));
                dtUsbActions.Columns.Add("CAN_ERASE_USER_AREA", typeof(string));
                dtUsbActions.Columns.Add("CAN_LIVE_DEBUG_STREAM", typeof(string));
                dtUsbActions.Columns.Add("CAN_OPEN_PROJECT", typeof(string));
                dtUsbActions.Columns.Add("CAN_READ_ERROR_LOG", typeof(string));
                dtUsbActions.Columns.Add("CAN_READ_HISTORY_LOG", typeof(string));
                dtUsbActions.Columns.Add("CAN_SAVE_PROJECT", typeof(string));
                dtUsbActions.Columns.Add("OBJECT_Id", typeof(int));
                testDataSet.Tables.Add(dtUsbActions);
                dtUsbActions.Rows.Add(new object[]{
                    "012345", "false", "false", "false", "false", "false", "false", 0
                });
            }
            #region Icon
            [Test]
            public void Test_BaseDevice_Icon()
            {
                string culture = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseDevice bd = null;
                #region reaction
                // Each negative case starts from a fresh data set. If no exception occurs, the
                // AssertionException from Assert.Fail is caught too and then fails the type check,
                // so a missing exception still fails the test.
                try
                {
                    ds.Tables.Remove("IMAGE");
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                    Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    ds.Tables["IMAGE"].Columns.Remove("ID");
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // DBNull is not a string, so the constructor reaches error 3.
                    ds.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value; ;
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Replacing the column with an int column makes the ID a boxed int, which is
                    // also error 3.
                    ds.Tables["IMAGE"].Columns.Remove("ID");
                    ds.Tables["IMAGE"].Columns.Add("ID", typeof(int));
                    ds.Tables["IMAGE"].Rows[0]["ID"] = 0;
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                }
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // The extended icon row is not added in this case, and row 0 now carries a
                    // different ID, so the icon search cannot succeed.
                    ds.Tables["IMAGE"].Rows[0]["ID"] = "wrongImageIconId";
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > die gesuchte Id für das Icon wurde nicht gefunden");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErroException erwartet");
                }
                #endregion
                // Positive case: the extended set supplies both the icon row and the USBACTIONS
                // table.
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(ds);
                fc = new FileContainerStubTemplateAdvanced(ds);
                bd = new BaseDevice(fc, culture);
                Assert.IsNotNull(bd.Icon, "Das Icon für die Available & Passive-View konnte nicht gefunden werden");
                Assert.AreEqual(bd.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt");
            }
            #endregion
            #region UsbActions
            [Test]
            public void Test_BaseDevice_UsbActions()
            {
                string culture = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(ds);
                BaseDevice bd = null;
                // Records that the catch ran, because here the construction call is not followed
                // by Assert.Fail.
                bool thrown = false;
                try
                {
                    ds.Tables.Remove("USBACTIONS");
                    fc = new FileContainerStubTemplateAdvanced(ds);
                    bd = new BaseDevice(fc, culture);
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    // 114 is the class ID given to ErrorConfig; 1 and 5 come from Error(_pEC, 5,
                    // 1) in the constructor.
                    Assert.AreEqual(114, ((FE_ErrorException)e).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(5, ((FE_ErrorException)e).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    thrown = true;
                }
                Assert.IsTrue(thrown, "FE_ErrorException erwartet: Aufruf von BaseDevice > Tabelle-USBACTIONS > nicht vorhanden");
                ds = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(ds);
                fc = new FileContainerStubTemplateAdvanced(ds);
                bd = new BaseDevice(fc, culture);
                Assert.IsNotNull(bd.UsbActions, "Die UsbActions-Property muss im Konstruktor instanziiert werden");
            }
            #endregion
        }
        #endregion
    }

}
