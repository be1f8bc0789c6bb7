/*
 * Wraps one row of the IMAGE table together with the file container that holds the image file. It
 * exposes the row's id, file name, pixel size and grid size, and produces decoded bitmaps on
 * request. The constructor validates everything up front: the table name, each of the six columns,
 * string-typed cells, integer-parseable dimensions, and that the container yields a non-null
 * stream for the SRC name. Because of that, the getters can cast and parse without checks of their
 * own. Getters read the held DataRow on every access rather than copying values, so later edits to
 * that row show through. Image(size) decodes the container stream at the requested pixel size and
 * caches the result until a different size is asked for, while ImageStream hands out the container
 * stream undecoded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Reflection;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// An instance can only be obtained after every constructor check has passed. That is what lets
    /// each getter assume the columns exist and hold strings that parse as Int32.
    /// </summary>
    public class BaseImage : iBaseImage
    {
        #region ErrTxt
        // Error Configuration
        #endregion
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 113);

        //-----------------------------------------------------
        #region constructors
        /// <summary>
        /// Konstruktor erzeugt neue <code>BaseImage</code>-Objekt basierend auf der übergebenen Datenquelle
        /// </summary>
        /// <param name="ownerBaseObject">
        /// <paramref name="ownerBaseObject">āsein</paramref> ist das <code>IBaseIdObject</code>-Objekt, welches dieses Bild enthätl
        /// </param>
        /// <param name="baseImageRow">
        /// <paramref name="baseImageRow">āsein</paramref> ist eine Datenzeile der <code>IMAGE</code> Tabelle
        /// </param>
        /// <param name="filecontainer">Container, aus dem die Bilddatei gelesen wird</param>
        /// <exception cref="Cyvofen.Core.Errorhandling.FE_NullPointerException">
        /// Fehler wenn der Parameter <paramref name="ownerBaseObject">ownerBaseObject</paramref>, <paramref name="baseImageRow">baseImageRow</paramref> oder <paramref name="filecontainer">filecontainer</paramref> den Wert <code>null</code> hat
        /// </exception>
        /// <exception cref="Cyvofen.Core.Errorhandling.FE_ErrorException">
        /// <list type="bullet">
        /// <item>
        /// <description>
        /// Fehler wenn folgende zulässige Spalten in <paramref name="baseImageRow">baseImageRow</paramref> fehlen:
        /// <list type="bullet">
        /// <item><description>ID</description></item>
        /// <item><description>SRC</description></item>
        /// <item><description>WIDTH</description></item>
        /// <item><description>HEIGHT</description></item>
        /// <item><description>GRID_WIDTH</description></item>
        /// <item><description>GRID_HEIGHT</description></item>
        /// </list>
        /// </description>
        /// </item>
        /// <item>
        /// <description>Fehler wenn folgende Spalten nicht den zulässigen .Net-Datentyp haben: <code>string</code></description>
        /// <list type="bullet">
        /// <item><description>ID</description></item>
        /// <item><description>SRC</description></item>
        /// </list>
        /// </item>
        /// <item>
        /// <description>Fehler wenn folgende Spalten nicht den zulässigen .Net-Datentyp haben: <code>string</code></description>
        /// <list type="bullet">
        /// <item><description>WIDTH</description></item>
        /// <item><description>HEIGHT</description></item>
        /// <item><description>GRID_WIDTH</description></item>
        /// <item><description>GRID_HEIGHT</description></item>
        /// </list>
        /// <description>(<see cref="System.Int32.TryParse(string, out int)"/> muss erfolgreich sein)</description>
        /// </item>
        /// <item>
        /// <description>Fehler wenn die Tabelle nicht <code>IMAGE</code> heißt</description>
        /// </item>
        /// <item>
        /// <description>Bilddatei konnte nicht aus dem Container geöffnet werden</description>
        /// </item>
        /// </list>
        /// </exception>
        /// <remarks><seealso cref="BaseImage.Id"/><seealso cref="BaseImage.SourceFileName"/><seealso cref="BaseImage.Size"/><seealso cref="BaseImage.GridSize"/><seealso cref="BaseImage.Owner"/></remarks>
        public BaseImage(IBaseIdObject ownerBaseObject, DataRow baseImageRow, iFileContainer filecontainer)
        {
            // The checks run in a fixed order and the first failure wins: owner, row, table name,
            // then container. Because the table name is checked before the container, a row from
            // another table passed together with a null container reports error 20, not error 3.
            if (ownerBaseObject == null)
            {
                #region ErrTxt
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
                #endregion
            }
            if (baseImageRow == null)
            {
                #region ErrTxt
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
                #endregion
            }
            // The table name must equal IMAGE exactly; string inequality here is ordinal and
            // case-sensitive, so a table named Image is rejected. The literal is used, not
            // TABLE_NAME.
            if (baseImageRow.Table.TableName != "IMAGE")
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 20, 1));
                #endregion
            }
            if (filecontainer == null)
            {
                #region ErrTxt
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
                #endregion
            }

            // These must be assigned before the SRC block below, which reads _BaseImageRow and
            // _FileContainer rather than the parameters. If any later check throws, the partly
            // filled object is never handed to a caller.
            _Owner = ownerBaseObject;
            _BaseImageRow = baseImageRow;
            _FileContainer = filecontainer;

            // Every column check has the same shape: a missing column and a wrongly typed cell get
            // separate error numbers. The type test looks at the runtime type of the cell value,
            // not at the column's DataType, so a DBNull cell in a string column fails just like an
            // int value.
            if (baseImageRow.Table.Columns.Contains("ID"))
            {
                System.Type columnType = baseImageRow["ID"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 5, 1));
                    #endregion
                }
            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 4, 1));
                #endregion
            }
            if (baseImageRow.Table.Columns.Contains("WIDTH"))
            {
                System.Type columnType = baseImageRow["WIDTH"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 9, 1));
                    #endregion
                }

                // Only parseability is tested, with the current culture's Int32 rules and the
                // result discarded. Values like " 12 ", "0" or "-5" pass, while "1bcd", an empty
                // string or a number above Int32.MaxValue fails with error 10.
                int dummy; // nur für TryParse
                // The cast cannot fail here because the runtime type was confirmed as string just
                // above.
                if (!Int32.TryParse((string)baseImageRow["WIDTH"], out dummy))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 10, 1));
                    #endregion
                }

            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 8, 1));
                #endregion
            }
            // Same pattern as WIDTH, with error 11 for a missing column, 12 for a non-string cell
            // and 13 for unparseable text.
            if (baseImageRow.Table.Columns.Contains("HEIGHT"))
            {
                System.Type columnType = baseImageRow["HEIGHT"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 12, 1));
                    #endregion
                }

                int dummy; // nur für TryParse
                if (!Int32.TryParse((string)baseImageRow["HEIGHT"], out dummy))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 13, 1));
                    #endregion
                }

            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 11, 1));
                #endregion
            }
            // Same pattern again for the grid width, errors 14 to 16.
            if (baseImageRow.Table.Columns.Contains("GRID_WIDTH"))
            {
                System.Type columnType = baseImageRow["GRID_WIDTH"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 15, 1));
                    #endregion
                }

                int dummy; // nur für TryParse
                if (!Int32.TryParse((string)baseImageRow["GRID_WIDTH"], out dummy))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 16, 1));
                    #endregion
                }

            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 14, 1));
                #endregion
            }
            // Same pattern for the grid height, errors 17 to 19.
            if (baseImageRow.Table.Columns.Contains("GRID_HEIGHT"))
            {
                System.Type columnType = baseImageRow["GRID_HEIGHT"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 18, 1));
                    #endregion
                }

                int dummy; // nur für TryParse
                if (!Int32.TryParse((string)baseImageRow["GRID_HEIGHT"], out dummy))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 19, 1));
                    #endregion
                }

            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 17, 1));
                #endregion
            }
            // SRC is checked last. A row that lacks it must therefore pass every dimension check
            // before it can report error 6.
            if (baseImageRow.Table.Columns.Contains("SRC"))
            {
                System.Type columnType = baseImageRow["SRC"].GetType();
                if (columnType != typeof(string))
                {
                    #region ErrTxt
                    throw new FE_ErrorException(new Error(_EC, 7, 1));
                    #endregion
                }

                // Prüfen ob Bilddatei vorhanden sein kann

                string FileName = "";
                // Errors 22 and 23 are thrown inside this try, so the catch below wraps them.
                // Callers see error 21 carrying the inner message and the file name, never 22 or
                // 23 on their own. Any exception raised by the container is wrapped the same way.
                try
                {
                    FileName = Convert.ToString(_BaseImageRow["SRC"]);

                    // prüfe Datei
                    IFileContainerItem fid = null;
                    // The container must return an item for the name, and that item must expose a
                    // non-null stream. Neither the stream content nor its format is examined here,
                    // so data that is not a decodable image only fails later, inside Image(size).
                    if ((fid = _FileContainer.GetContainerItem(FileName)) != null)
                    {
                        if (fid.FileStream == null)
                        {
                            #region ErrTxt
                            throw new FE_NullPointerException(new Error(_EC, 23, 1));
                            #endregion
                        }
                    }
                    else
                    {
                        #region ErrTxt
                        throw new FE_NullPointerException(new Error(_EC, 22, 1));
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    #region ErrTxt
                    // Error 21: Bilddatei {1} kann nicht geöffnet werden mit der systemmeldung: {0}
                    throw new FE_ErrorException(new Error(_EC, 21, 1, new string[] { ex.Message, FileName }));
                    #endregion
                }

            }
            else
            {
                #region ErrTxt
                throw new FE_ErrorException(new Error(_EC, 6, 1));
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// Kept as given, with no copy; all data getters below are served from _BaseImageRow.
        /// </summary>
        private IBaseIdObject _Owner;
        /// <summary>
        /// Held by reference, so getters always reflect the row's current values. A value edited
        /// after construction is not checked again.
        /// </summary>
        private DataRow _BaseImageRow;
        private iFileContainer _FileContainer;
        /// <summary>
        /// Last decoded bitmap. It stays null until Image(size) first runs and is replaced whenever
        /// a different pixel size is requested.
        /// </summary>
        private WriteableBitmap _Image;

        //-----------------------------------------------------
        #region iBaseImage Member
        /// <summary>
        /// Die Id aus der Datenquelle
        /// </summary>
        public string Id
        {
            // DataRow prüfen ist im Konstruktor enthalten
            get { return Convert.ToString(_BaseImageRow["ID"]); }
        }

        /// <summary>
        /// Das übergeordnete <code>IBaseIdObject</code>-Objekt
        /// </summary>
        public IBaseIdObject Owner
        {
            get { return _Owner; }
        }

        /// <summary>
        /// Dateiname der Bilddatei aus der Datenquelle
        /// </summary>
        public string SourceFileName
        {
            // Read live from the row, so Image and ImageStream ask the container for the current
            // SRC value. If SRC was changed after construction, that name was never checked for
            // existence.
            get { return Convert.ToString(_BaseImageRow["SRC"]); }
        }

        /// <summary>
        /// Die Größe des Bildes aus der Datenquelle
        /// </summary>
        public Size Size
        {
            get
            {
                // Int32.Parse relies on the constructor having seen parseable text; if the row is
                // later edited to non-numeric text, this throws FormatException. Example: WIDTH
                // "10" and HEIGHT "25" give Size(10, 25). System.Windows.Size rejects negative
                // sizes with ArgumentException, so "-5" passes construction but fails here.
                int height = Int32.Parse((string)this._BaseImageRow["HEIGHT"]);
                int width = Int32.Parse((string)this._BaseImageRow["WIDTH"]);
                Size size = new Size(width, height);
                return size;
            }
        }

        /// <summary>
        /// Die Rastergröße des Bildes aus der Datenquelle
        /// </summary>
        public GridSize GridSize
        {
            get
            {
                // Parsed the same way as Size, from the grid columns. GRID_WIDTH "5" and
                // GRID_HEIGHT "6" yield a GridSize built from (5, 6); width is passed first
                // although height is parsed first.
                int height = Int32.Parse((string)this._BaseImageRow["GRID_HEIGHT"]);
                int width = Int32.Parse((string)this._BaseImageRow["GRID_WIDTH"]);
                return new GridSize(width, height);
            }
        }

        /// <summary>
        /// Bild aus der Datenquelle in der geforderten Größe rastern
        /// </summary>
        /// <param name="size">die geforderte Größe</param>
        /// <returns>gerastertes Bild, wenn keine Parameter Änderungen der größe vorliegen das bereits vorhandene Bild</returns>
        public WriteableBitmap Image(Size size)
        {
            // nur laden, wenn notwendig
            if ((this._Image == null) || (this._Image.PixelHeight != size.Height) || (this._Image.PixelWidth != size.Width))
            {
                // Stream aus der Datenquelle
                Stream stream = _FileContainer.GetItemData(SourceFileName);
                // Daten aus einem Stream lesen
                BitmapImage rasterImageSource = new BitmapImage();
                // The decode settings below only take effect when set between BeginInit and
                // EndInit; decoding happens at EndInit.
                rasterImageSource.BeginInit();
                // Convert.ToInt32 rounds to nearest with halves to even, so 40.5 becomes 40. The
                // cache test above compares the unrounded size with the integer pixel dimensions,
                // so a non-integral size never matches and the image is decoded again on every
                // call. Setting both dimensions scales to exactly that box without keeping the
                // aspect ratio: the 128x128 test PNG at 150x200 comes out 150 wide and 200 high.
                rasterImageSource.DecodePixelHeight = Convert.ToInt32(size.Height);
                rasterImageSource.DecodePixelWidth = Convert.ToInt32(size.Width);
                rasterImageSource.StreamSource = stream;
                // OnLoad decodes the whole image during EndInit, so the resulting bitmap no longer
                // depends on the stream afterwards.
                rasterImageSource.CacheOption = BitmapCacheOption.OnLoad;
                rasterImageSource.EndInit();
                // The WriteableBitmap is what the cache holds and what every call with the same
                // size returns. Pixel changes a caller makes to it therefore appear in later
                // results until another size forces a new decode.
                _Image = new WriteableBitmap(rasterImageSource);
            }
            // Returns the cached instance itself, not a copy.
            return this._Image;
        }

        /// <summary>
        /// Abruf des Bildes als Stream
        /// </summary>
        /// <remarks>Entspricht dem nicht gerasterten Bild</remarks>
        public Stream ImageStream
        {
            get
            {
                // Comes straight from the container, with no decoding and no repositioning. With
                // the test stub, it is the very stream object the item holds, as the last test
                // asserts.
                Stream stream = _FileContainer.GetItemData(SourceFileName);
                return stream;
            }
        }

        /// <summary>
        /// Suche nach einem untergeordneten BaseObject
        /// </summary>
        /// <param name="id"><paramref name="id">āsein</paramref> ist die id nach der gesucht werden soll</param>
        /// <returns>Element mit der angegebenen Id, Falls kein Eintrag mit der Angegebenen Id gefunden wird wird der Wert <code>null</code>zurückgegeben</returns>
        /// <remarks><seealso cref="BaseImage.Id"/></remarks>
        public IBaseIdObject Find(string id)
        {
            // An image has no children, so only its own Id is compared, using ordinal string
            // equality. Id is a non-null string after construction, so Find(null) returns null.
            IBaseIdObject mybase = null;
            if (this.Id == id)
            {
                mybase = this;
            }

            return mybase;
        }
        #endregion

        #region ErrTxt
        // Stream für Fehlertexte
        #endregion
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>Name of the image table and of its id column, as checked in the constructor.</summary>
        public const string TABLE_NAME = "IMAGE";
        /// <summary>
        /// The constructor compares against string literals, so changing these constants alone does
        /// not change which rows it accepts.
        /// </summary>
        public const string COLUMNNAME_ID = "ID";

        //-----------------------------------------------------
        #region NUnit-Tests
        [NUnit.Framework.TestFixture]
        private class Test_BaseImage
        {
            #region Hilfsklassen

            /// <summary>
            /// Item stub in which only FileStream works and every other member throws
            /// NotImplementedException. The tests therefore pass only while BaseImage touches
            /// nothing on the item except FileStream.
            /// </summary>
            private class FileContainerItemStub : IFileContainerItem
            {
                public void AddToStream(Stream stream)
                {
                    throw new NotImplementedException();
                }

                public event FileContainerItemChanged_Delegate Changed;

                public DateTime Datum
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Auto-property the tests fill with the generated PNG stream. It is what the
                /// constructor's null check sees and what GetItemData returns.
                /// </summary>
                public System.IO.Stream FileStream
                {
                    get;
                    set;
                }

                public byte[] Hash
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public string[] OptionaleInfo
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public long size
                {
                    get { throw new NotImplementedException(); }
                }

                public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Container stub that returns one preset item whatever name is asked for. It records
            /// the last requested name so tests can check which SRC value reached the container.
            /// </summary>
            private class FileContainerStub : iFileContainer
            {
                public IFileContainerItem TEST_GetItem_Item;
                public string TEST_GetItem_FileName;

                public void Add(IFileContainerItem newFile)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Overwrites the recorded name on every call, so after several lookups only the
                /// last name remains.
                /// </summary>
                public IFileContainerItem GetContainerItem(string FileName)
                {
                    TEST_GetItem_FileName = FileName;
                    return TEST_GetItem_Item;
                }

                public byte[] Hash
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public event FileContainer.HashChangedDelegate HashChanged;

                public System.Collections.Generic.List<IFileContainerItem> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public void Remove(IFileContainerItem item)
                {
                    throw new NotImplementedException();
                }

                public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                {
                    throw new NotImplementedException();
                }

                public void ExtractFiles(List<string> fileNames, string destinationPath)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Goes through GetContainerItem, so it also records the name and returns the
                /// preset item's stream object itself rather than a new stream.
                /// </summary>
                public Stream GetItemData(string fileName)
                {
                    return GetContainerItem(fileName).FileStream;
                }
            }
            #endregion

            /// <summary>
            /// Encodes a 128x128 image into the given stream as an interlaced PNG, giving the tests
            /// real image data to decode at any requested size.
            /// </summary>
            private void generatePng(System.IO.MemoryStream ms)
            {
                // schreibe irgendein Bild in den Stream
                // Define parameters used to create the BitmapSource.
                int width = 128;
                int height = 128;
                // Indexed8 uses one byte per pixel, so a row is exactly width bytes. The buffer
                // holds 128 x 128 = 16384 bytes, all zero, so every pixel uses palette index 0.
                int stride = width;
                byte[] pixels = new byte[height * stride];

                // Indexed8 needs a palette; Halftone256 supplies the entries that the index bytes
                // refer to.
                System.Windows.Media.Imaging.BitmapPalette myPalette = System.Windows.Media.Imaging.BitmapPalettes.Halftone256;

                // Create the BitmapSource
                System.Windows.Media.Imaging.BitmapSource bitmapSource =
                    System.Windows.Media.Imaging.BitmapSource.Create(width, height,
                    96, 96, PixelFormats.Indexed8, myPalette, pixels, stride);

                System.Windows.Media.Imaging.PngBitmapEncoder pngBitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                pngBitmapEncoder.Interlace = System.Windows.Media.Imaging.PngInterlaceOption.On;

                // add frame
                pngBitmapEncoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapSource));
                // Save leaves the stream positioned after the written data; nothing here moves it
                // back.
                pngBitmapEncoder.Save(ms);
            }

            /// <summary>
            /// A fresh single-row IMAGE table with every column typed string, the shape the
            /// constructor accepts. Tests call it again whenever they need to undo their own edits.
            /// </summary>
            private DataTable generateDataTable()
            {
                return new DataTable("IMAGE")
                {
                    Columns = 
                    {
                        {"ID",                  typeof(string)},
                        {"SRC",                 typeof(string)},
                        {"WIDTH",               typeof(string)},
                        {"HEIGHT",              typeof(string)},
                        {"GRID_WIDTH",          typeof(string)},
                        {"GRID_HEIGHT",         typeof(string)}
                    },
                    Rows = 
                    {
                        {   "Cyvofen_Id_Test_Image",
                            "testfile.png",
                            "10", "25", // in der Bilddatei hinterlegt sind 128x128
                            "5", "6"
                        }
                    }
                };
            }


            #region Test_Constructor_DataRow
            /// <summary>
            /// Breaks one column at a time and expects FE_ErrorException each time. For dimension
            /// columns the order is a non-numeric value, then a removed column, then the column
            /// re-added as int. A re-added column holds DBNull in the existing row, so that case
            /// fails the runtime type test rather than seeing an int.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Constructor_DataRow_Fehldatenerkennung()
            {
                bool b_Exception = false;

                var fileContainer = new FileContainerStub();
                FileContainerItemStub fileContainerItem = new FileContainerItemStub();
                fileContainer.TEST_GetItem_Item = fileContainerItem;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                generatePng(ms);
                fileContainerItem.FileStream = ms;

                // ID - Column check
                DataTable dt = generateDataTable();
                // Only ID is removed and the other columns stay valid, so the exception must come
                // from the missing-column branch, error 4.
                dt.Columns.Remove("ID");
                b_Exception = false;
                try
                {
                    // Any non-null owner passes the first check; the constructor does not look at
                    // the owner's content.
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    // Any other exception type, such as an InvalidCastException escaping an
                    // unchecked cast, would fail this assertion even though an exception occurred.
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der ID Spalte hat nicht zur Exception geführt");

                // Re-adding ID as int leaves DBNull in row 0, which reaches the type branch, error
                // 5.
                dt.Columns.Add("ID", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der ID Spalte hat nicht zur Exception geführt");

                // SRC - Column check
                dt = generateDataTable();
                // With SRC gone, the five other columns are still valid. The exception can only
                // come from the final SRC branch, after all dimension checks have passed.
                dt.Columns.Remove("SRC");
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der SRC Spalte hat nicht zur Exception geführt");

                // The new SRC cell is DBNull, so the type test raises error 7 before the container
                // is consulted.
                dt.Columns.Add("SRC", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der SRC Spalte hat nicht zur Exception geführt");

                // WIDTH - Column check
                dt = generateDataTable();
                // "1bcd" is a string, so it passes the type test and fails only the TryParse step,
                // error 10.
                dt.Rows[0]["WIDTH"] = "1bcd";
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein nicht in int konvertierbarer String in der WIDTH Spalte hat nicht zur Exception geführt");

                // Continues on the same table, still holding the bad WIDTH value. Removing the
                // column switches the failure to the missing-column branch, error 8.
                dt.Columns.Remove("WIDTH");
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der WIDTH Spalte hat nicht zur Exception geführt");

                // The re-added column holds DBNull, which reaches the type branch, error 9.
                dt.Columns.Add("WIDTH", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der WIDTH Spalte hat nicht zur Exception geführt");

                // HEIGHT - Column check
                dt = generateDataTable();
                // Same sequence for HEIGHT on a fresh table: parse failure, then missing column,
                // then wrong type.
                dt.Rows[0]["HEIGHT"] = "1bcd";
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein nicht in int konvertierbarer String in der HEIGHT Spalte hat nicht zur Exception geführt");

                dt.Columns.Remove("HEIGHT");
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der HEIGHT Spalte hat nicht zur Exception geführt");

                dt.Columns.Add("HEIGHT", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der HEIGHT Spalte hat nicht zur Exception geführt");

                // GRID_WIDTH - Column check
                dt = generateDataTable();
                // Same sequence for GRID_WIDTH, errors 16, 14 and 15.
                dt.Rows[0]["GRID_WIDTH"] = "1bcd";
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein nicht in int konvertierbarer String in der GRID_WIDTH Spalte hat nicht zur Exception geführt");

                dt.Columns.Remove("GRID_WIDTH");
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der GRID_WIDTH Spalte hat nicht zur Exception geführt");

                dt.Columns.Add("GRID_WIDTH", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der GRID_WIDTH Spalte hat nicht zur Exception geführt");

                // GRID_HEIGHT - Column check
                dt = generateDataTable();
                // Same sequence for GRID_HEIGHT, errors 19, 17 and 18.
                dt.Rows[0]["GRID_HEIGHT"] = "1bcd";
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein nicht in int konvertierbarer String in der GRID_HEIGHT Spalte hat nicht zur Exception geführt");

                dt.Columns.Remove("GRID_HEIGHT");
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein fehlen der GRID_HEIGHT Spalte hat nicht zur Exception geführt");

                dt.Columns.Add("GRID_HEIGHT", typeof(int));
                b_Exception = false;
                try
                {
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "Exception ist nicht vom typ Cyvofen Exception");
                    b_Exception = true;
                }
                NUnit.Framework.Assert.True(b_Exception, "Ein falscher Datentyp in der GRID_HEIGHT Spalte hat nicht zur Exception geführt");
            }
            #endregion

            /// <summary>
            /// Builds one BaseImage per row and checks that every getter returns that row's values
            /// and that Owner is the instance passed in. The stub container ignores the differing
            /// SRC names and returns the same PNG stream each time.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Daten_aus_ImageRow_und_owner()
            {
                var fileContainer = new FileContainerStub();
                FileContainerItemStub fileContainerItem = new FileContainerItemStub();
                fileContainer.TEST_GetItem_Item = fileContainerItem;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                generatePng(ms);
                fileContainerItem.FileStream = ms;

                DataTable dt = generateDataTable();
                // Extra rows cover other values, including a grid height of "0", which is accepted
                // because only parseability is checked.
                dt.Rows.Add("Cyvofen_Id_Test_Image2", "andereBilddatei.png", "990", "68", "38", "0");
                dt.Rows.Add("Cyvofen_Id_Test_Image_dritteId", "komischesBild.png", "543", "1", "24", "8");
                foreach (var row in dt.Rows)
                {
                    var myBaseObject = new BaseObjectStubTemplate();
                    var myBI = new BaseImage(myBaseObject, (DataRow)row, fileContainer);
                    NUnit.Framework.Assert.AreEqual(((DataRow)row)["ID"], myBI.Id, "Id enstpricht nicht der Id in der DataRow");
                    NUnit.Framework.Assert.AreEqual(((DataRow)row)["SRC"], myBI.SourceFileName, "SourceFileName enstpricht nicht der SRC in der DataRow");
                    // Size.Width is a double; NUnit compares it numerically with the parsed int.
                    NUnit.Framework.Assert.AreEqual(int.Parse((string)((DataRow)row)["WIDTH"]), myBI.Size.Width, "Width enstpricht nicht der Width in der DataRow");
                    NUnit.Framework.Assert.AreEqual(int.Parse((string)((DataRow)row)["HEIGHT"]), myBI.Size.Height, "Height enstpricht nicht der Height in der DataRow");
                    NUnit.Framework.Assert.AreEqual(int.Parse((string)((DataRow)row)["GRID_WIDTH"]), myBI.GridSize.Width, "GridSize.Width enstpricht nicht der GRID_WIDTH in der DataRow");
                    NUnit.Framework.Assert.AreEqual(int.Parse((string)((DataRow)row)["GRID_HEIGHT"]), myBI.GridSize.Height, "GridSize.Height enstpricht nicht der GRID_HEIGHT in der DataRow");
                    NUnit.Framework.Assert.AreSame(myBaseObject, myBI.Owner, "Der Owner stimmt nicht mit dem übergebenen Owner überein");
                }

            }

            /// <summary>
            /// First checks that the constructor asks the container for exactly the SRC value. It
            /// then compares Image(size) pixel for pixel with a bitmap decoded directly from the
            /// same PNG at the same size.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Abfrage_des_Bildes()
            {
                var fileContainer = new FileContainerStub();
                FileContainerItemStub fileContainerItem = new FileContainerItemStub();
                fileContainer.TEST_GetItem_Item = fileContainerItem;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                generatePng(ms);
                fileContainerItem.FileStream = ms;

                // Dateinamen
                DataTable dt = generateDataTable();
                // Includes a name without extension; the constructor passes the name through
                // unchanged and never checks its form.
                string[] fileNames = new string[] { "dfasdlfj.png", "testfile.png", "myfile"};
                foreach (var filename in fileNames)
                {
                    // The shared row is edited before each construction. The recorded name comes
                    // from the constructor's own container lookup.
                    dt.Rows[0]["SRC"] = filename;
                    new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                    NUnit.Framework.Assert.AreEqual(filename, fileContainer.TEST_GetItem_FileName, "Es wurde der falsche Filename vom Fileconatiner abgerufen");
                }

                // Dimensionen
                dt = generateDataTable(); // auf temp-Datei zurücksetzen
                // The row's WIDTH and HEIGHT of 10 and 25 play no part in Image; only the
                // requested size sets the decode dimensions.
                var myBaseImage = new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                // The second size differs from the first, so the second Image call misses the
                // cache and decodes again.
                System.Windows.Size[] sizes = new System.Windows.Size[] {
                    new Size(150, 200),
                    new Size(40, 60)
                };
                foreach (var size in sizes)
                {
                    // abzugleichendes Soll-Bild laden (aus dem Speicher)
                    // Daten aus einem Stream lesen
                    var bi = new System.Windows.Media.Imaging.BitmapImage();
                    bi.BeginInit();
                    bi.DecodePixelHeight = Convert.ToInt32(size.Height);
                    bi.DecodePixelWidth = Convert.ToInt32(size.Width);
                    // Reads the same MemoryStream object that the stub hands to BaseImage, so
                    // expected and actual come from identical bytes.
                    bi.StreamSource = ms;
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.EndInit();
                    var soll_wbmp = new WriteableBitmap(bi);

                    // Despite its name, this is the row stride in bytes: pixel width times bytes
                    // per pixel. A 150-wide bitmap in a 32-bit format gives 600.
                    var soll_byte_per_Pixel = soll_wbmp.PixelWidth * (soll_wbmp.Format.BitsPerPixel / 8);
                    // Stride is the number of bytes required for each row of pixels, so for 32 bpp, this would be _image.PixelWidth * 4.
                    var soll_bytes = soll_byte_per_Pixel * soll_wbmp.PixelHeight;
                    var soll_data = new Int32[soll_bytes];
                    soll_wbmp.CopyPixels(soll_data, soll_byte_per_Pixel, 0);

                    // ist Bild laden
                    var ist_wbmp = myBaseImage.Image(size);
                    // Computed the same way as for the expected bitmap, so both buffers share one
                    // layout.
                    var ist_byte_per_Pixel = ist_wbmp.PixelWidth * (ist_wbmp.Format.BitsPerPixel / 8);
                    var ist_bytes = ist_byte_per_Pixel * ist_wbmp.PixelHeight;
                    var ist_data = new Int32[ist_bytes];
                    ist_wbmp.CopyPixels(ist_data, ist_byte_per_Pixel, 0);

                    // Stride and total size are compared first, so the element loop below only
                    // compares buffers of the same layout.
                    NUnit.Framework.Assert.AreEqual(soll_byte_per_Pixel, ist_byte_per_Pixel, "Bytes per pixel vom soll und ist bild differieren");
                    NUnit.Framework.Assert.AreEqual(soll_bytes, ist_bytes, "Bitmapgrößen der soll und ist Bilder differieren");
                    for(int i=0; i< ist_bytes;i++)
                    {
                        NUnit.Framework.Assert.AreEqual(soll_data[i], ist_data[i], "Bilddaten von soll und ist Bild differieren");
                    }
                }
            }

            /// <summary>
            /// For two ids in turn, Find must return the same instance for its own id and null for
            /// a different one.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Find()
            {
                var fileContainer = new FileContainerStub();
                FileContainerItemStub fileContainerItem = new FileContainerItemStub();
                fileContainer.TEST_GetItem_Item = fileContainerItem;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                generatePng(ms);
                fileContainerItem.FileStream = ms;

                DataTable dt = generateDataTable();
                BaseImage bi;
                string[] ids1 = new string[] { "Cyvofen_Id_Test_dkjsfh874rbskd", "Cyvofen_Id_Test_dfsadj4rz9_kfdjlsajf498_4rt8394h" };
                string[] ids2 = new string[] { "Cyvofen_Id_Test_hgsd89rsiujkn", "Cyvofen_Id_Test_mgtksl7f84zuhrfj_dkjfn948rhur-dfa498fuin-fkna984jfi" };
                for (int i = 0; i < 2; i++)
                {
                    // The row is edited before construction. Because Id is read from the row on
                    // each access, each new instance reports the value set here.
                    dt.Rows[0]["ID"] = ids1[i];
                    bi = new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);
                    NUnit.Framework.Assert.AreSame(bi, bi.Find(ids1[i]), "Es wurde die falsche Instanz zurückgegeben");
                    NUnit.Framework.Assert.Null(bi.Find(ids2[i]), "Es wurde trotz falscher Id nicht null  zurückgegeben");
                }
            }

            /// <summary>
            /// Checks object identity: ImageStream must return the very stream object the container
            /// item holds, not a copy or a decoded form.
            /// </summary>
            [NUnit.Framework.Test]

            public void Test_BaseImage_ImageStream()
            {
                var fileContainer = new FileContainerStub();
                FileContainerItemStub fileContainerItem = new FileContainerItemStub();
                fileContainer.TEST_GetItem_Item = fileContainerItem;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                generatePng(ms);
                fileContainerItem.FileStream = ms;

                DataTable dt = generateDataTable();
                var myBaseImage = new BaseImage(new BaseObjectStubTemplate(), dt.Rows[0], fileContainer);

                NUnit.Framework.Assert.AreSame(ms, myBaseImage.ImageStream, "Es wird nicht der Stream aus dem FileContainer zurückgegeben");
            }

        }
        #endregion
    }
}
