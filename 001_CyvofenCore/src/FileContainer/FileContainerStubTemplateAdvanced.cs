/*
 * Holds an in-memory set of named file items built from data sets and generated bytes, for tests
 * that read files from a container. The DataSet constructor builds a DataFiles data set and a
 * Messages data set, stores the test data set, and then turns them into XML, HTML, PNG and binary
 * items. Lookups reset each stream to the start and remember the last message and help file asked
 * for. ExtractFiles only records its arguments, and the Hash and serialization members throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;

namespace Cyvofen.Core.FileContainer
{
    /// <summary>
    /// Stub, für realitätsfernes Testen.
    /// Enthält keine Implementierungen der Methoden
    /// </summary>
    public class FileContainerStubTemplateAdvanced : iFileContainer, ISerializable
    {
        /// <summary>
        /// The names of every item that generateFileContainerItems creates, so tests can ask for
        /// the same names.
        /// </summary>
        public struct TestFileNames
        {
            public const string BaseObjectXml = "BaseObject.xml";
            public const string DataFilesXml = "DataFiles.xml";
            public const string MsgGermanXml = "Messages_de.xml";
            public const string MsgEnglishXml = "Messages_en.xml";
            /// <summary>
            /// Names that begin with "Help_" are the ones GetContainerItem records as the last help
            /// item.
            /// </summary>
            public const string HelpGermanHtml = "Help_Cyvofen_Id_AppModule_500_de.html";
            public const string HelpEnglishHtml = "Help_Cyvofen_Id_Dev_0_en.html";
            public const string HelpFranceHtml = "Help_Cyvofen_Id_Combination_fr.html";
            /// <summary>
            /// These begin with "HelpImg_", which does not start with "Help_", so looking them up
            /// leaves LastCalledHelpItem unchanged.
            /// </summary>
            public const string HelpImageDe1 = "HelpImg_Cyvofen_Id_AppModule_500_ImageDe1.jpg";
            public const string HelpImageDe2 = "HelpImg_Cyvofen_Id_AppModule_500_ImageDe2.jpg";
            public const string HelpImageEn1 = "HelpImg_Cyvofen_Id_Dev_0_Image2.jpg";

            public const string ImageBackground = "background.png";
            public const string ImageOverlayHead = "overlay_head.png";
            public const string ImageOverlayNotAllConnected = "overlay_not_all_connected.png";
            public const string ImageOverlayDebugActive = "overlay_debug_active.png";
            public const string ImageOverlaySelected = "overlay_selected.png";
            public const string ImageAppConfigOverlay_Toggle_On = "appConfigOverlay_toggleOn.png";
            public const string ImageAppConfigOverlay_Toggle_Off = "appConfigOverlay_toggleOff.png";
            public const string ImageIcon = "image_icon.png";

            public const string BinaryFile = "BinaryFile.bin";
            public const string BinaryFileSimulation = "BinaryFileSimulation.bin";
        }
        
        public event FileContainer.HashChangedDelegate HashChanged;

        /// <summary>
        /// Set by GetContainerItem whenever a name starting with "Messages_" is found, so a test
        /// can see which language file was read last.
        /// </summary>
        public IFileContainerItem LastCalledMessageItem = null;

        public IFileContainerItem LastCalledHelpItem = null;

        /// <summary>
        /// Add and Remove go through the Items property, so they work on whatever list the setter
        /// last put here.
        /// </summary>
        List<IFileContainerItem> _Items = null;

        /// <summary>
        /// These three fields are filled only by ExtractFiles, so a test can check the call without
        /// any files being written.
        /// </summary>
        public bool IsExtractFilesCalled = false;
        public List<string> ExtractFiles_fileNames = null;
        public string ExtractFiles_destinationPath = null;

        /// <summary>
        /// All three stay null with the parameterless constructor and are set only by the DataSet
        /// constructor or the property setters.
        /// </summary>
        DataSet _DataFilesDataSet = null;
        DataSet _TestDataSet = null;
        DataSet _MessagesDataSet = null;

        /// <summary>
        /// Creates a blank instance of the container.
        /// </summary>
        public FileContainerStubTemplateAdvanced()
        {
            // The blank container starts with an empty list, so every lookup returns null until
            // items are added.
            _Items = new List<IFileContainerItem>();
        }

        /// <summary>
        /// Creates a instance of the container.
        /// </summary>
        /// <param name="testDataSet">The containing data</param>
        public FileContainerStubTemplateAdvanced(DataSet testDataSet)
        {
            _Items = new List<IFileContainerItem>();

            // Both generate methods assign their field and also return it, so these assignments
            // store the same object again.
            _DataFilesDataSet = generateDataFilesDataSet();
            _MessagesDataSet = generateMessagesDataSet();
            _TestDataSet = testDataSet;
            // Must run last, because it serializes the three data sets set just above.
            generateFileContainerItems();
        }

        public List<IFileContainerItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        /// <summary>
        /// The name must match an item, because the result of GetContainerItem is used without a
        /// check.
        /// </summary>
        public Stream GetItemData(string fileName)
        {
            return GetContainerItem(fileName).FileStream;
        }

        /// <summary>
        /// Looks for an exact, case-sensitive match of the name and returns the first such item;
        /// when nothing matches it returns null.
        /// </summary>
        public IFileContainerItem GetContainerItem(string fileName)
        {
            foreach (IFileContainerItem c in _Items)
            {
                // Each successful lookup moves the item's stream back to position 0, so repeated
                // reads of the same item start at the beginning.
                if (string.Equals(fileName,c.Name))
                {
                    // reset stream
                    c.FileStream.Position = 0;

                    // Save last called language
                    if (fileName.StartsWith("Messages_"))
                    {
                        LastCalledMessageItem = c;
                    }
                    // Save last called help
                    else if (fileName.StartsWith("Help_"))
                    {
                        LastCalledHelpItem = c;
                    }

                    return c;
                }
            }

            return null;
        }

        public void Add(IFileContainerItem newItem)
        {
            Items.Add(newItem);
        }

        public void Remove(IFileContainerItem item)
        {
            Items.Remove(item);
        }

        /// <summary>
        /// Removes only the first item with a matching name.
        /// </summary>
        public void Remove(string fileName)
        {
            foreach (IFileContainerItem item in Items)
            {
                if (string.Equals(fileName, item.Name))
                {
                    Items.Remove(item);
                    // The loop stops right after the removal, so the enumerator never moves on
                    // over the changed list.
                    break;
                }
            }
        }

        public void ExtractFiles(List<string> fileNames, string destinationPath)
        {
            IsExtractFilesCalled = true;
            // Keeps the caller's list object itself, so later changes the caller makes to that
            // list show up in this field.
            ExtractFiles_fileNames = fileNames;
            ExtractFiles_destinationPath = destinationPath;
        }

        /// <summary>
        /// There is no hash support here: both get and set throw NotSupportedException.
        /// </summary>
        public byte[] Hash
        {
            get
            {
                throw new System.NotSupportedException();
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Clears the list and then adds 17 items in a fixed order, one per TestFileNames constant.
        /// Each item wraps a new MemoryStream that is filled first and then moved back to position
        /// 0, so it is ready to read.
        /// </summary>
        private void generateFileContainerItems()
        {
            IFileContainerItem newItem = null;
            MemoryStream stream = null;

            // Clear
            Items.Clear();

            // DataFiles.xml
            stream = new MemoryStream();
            // Written without a schema, unlike BaseObject.xml and the message files below, which
            // use XmlWriteMode.WriteSchema.
            DataFilesDataSet.WriteXml(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.DataFilesXml;
            Add(newItem);

            // BaseObject.xml
            stream = new MemoryStream();
            // With the DataSet constructor, the test data set passed in becomes the content of
            // BaseObject.xml.
            TestDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.BaseObjectXml;
            Add(newItem);

            // Messages_de.xml
            stream = new MemoryStream();
            // Messages_de.xml and Messages_en.xml below are both filled from MessagesDataSet.
            MessagesDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.MsgGermanXml;
            Add(newItem);

            // Messages_en.xml
            stream = new MemoryStream();
            MessagesDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.MsgEnglishXml;
            Add(newItem);           
            
            // HTML Help
            stream = new MemoryStream();
            // The three help HTML files, like the two .bin files, hold the same 100 generated
            // bytes and no HTML.
            generateFile(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpGermanHtml;
            Add(newItem);

            // HTML Help            
            stream = new MemoryStream();
            generateFile(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpEnglishHtml;
            Add(newItem);

            // HTML Help            
            stream = new MemoryStream();
            generateFile(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpFranceHtml;
            Add(newItem);
            
            // Help-Image          
            stream = new MemoryStream();
            // Each help image and UI image gets its own encoded 128×128 PNG, built fresh by
            // generatePng.
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpImageDe1;
            Add(newItem);

            // Help-Image
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpImageDe2;
            Add(newItem);

            // Help-Image
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.HelpImageEn1;
            Add(newItem);

            // background.png          
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageBackground;
            Add(newItem);

            // overlay_head.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageOverlayHead;
            Add(newItem);

            // (overlay_not_all_connected.png)
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageOverlayNotAllConnected;
            Add(newItem); 
            
            // overlay_debug_active.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageOverlayDebugActive;
            Add(newItem);

            // overlay_selected.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageOverlaySelected;
            Add(newItem);

            // appConfigOverlay_toggleOn.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageAppConfigOverlay_Toggle_On;
            Add(newItem);

            // appConfigOverlay_toggleOff.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageAppConfigOverlay_Toggle_Off;
            Add(newItem);

            // image_icon.png
            stream = new MemoryStream();
            generatePng(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.ImageIcon;
            Add(newItem);
            
            // BinaryFile.bin         
            stream = new MemoryStream();
            generateFile(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.BinaryFile;
            Add(newItem);
            
            // BinaryFileSimulation.bin  
            stream = new MemoryStream();
            generateFile(stream);
            stream.Position = 0;
            newItem = new FileContainerItemStubTemplateAdvanced(stream);
            newItem.Name = TestFileNames.BinaryFileSimulation;
            Add(newItem);
        }

        public DataSet DataFilesDataSet
        {
            get { return _DataFilesDataSet; }
            set { _DataFilesDataSet = value; }
        }

        /// <summary>
        /// Builds a FILE_LOAD table with one SRC row that names BaseObject.xml, which is also the
        /// name of an item created from the test data set.
        /// </summary>
        private DataSet generateDataFilesDataSet()
        {
            _DataFilesDataSet = new DataSet();

            // DataFiles.xml > FILE_LOAD
            DataTable fileLoadTable = new DataTable("FILE_LOAD");
            fileLoadTable.Columns.Add("SRC", typeof(string));
            fileLoadTable.Rows.Add(new object[] { TestFileNames.BaseObjectXml });
            _DataFilesDataSet.Tables.Add(fileLoadTable);

            return _DataFilesDataSet;
        }

        public DataSet TestDataSet
        {
            get { return _TestDataSet; }
            set { _TestDataSet = value; }
        }

        public DataSet MessagesDataSet
        {
            get { return _MessagesDataSet; }
            set { _MessagesDataSet = value; }
        }

        /// <summary>
        /// Builds three tables that are linked only by columns with matching names. Cell maps
        /// Cell_Id to Row_Id, Data holds the text for each Cell_Id, and Row maps Row_Id to
        /// Table_Id.
        /// </summary>
        private DataSet generateMessagesDataSet()
        {

            // create messages DataSet
            _MessagesDataSet = new DataSet();

            // Cell
            DataTable cell = new DataTable("Cell");
            cell.Columns.Add("Cell_Id", typeof(int));
            cell.Columns.Add("Row_Id", typeof(int));
            // Cells 0 to 2 belong to row 0 and cells 3 to 5 to row 1, so each row has three cells.
            cell.Rows.Add(new object[] { 0, 0 });
            cell.Rows.Add(new object[] { 1, 0 });
            cell.Rows.Add(new object[] { 2, 0 });
            cell.Rows.Add(new object[] { 3, 1 });
            cell.Rows.Add(new object[] { 4, 1 });
            cell.Rows.Add(new object[] { 5, 1 });
            _MessagesDataSet.Tables.Add(cell);
            DataTable data = new DataTable("Data");
            data.Columns.Add("Type", typeof(string));
            data.Columns.Add("Data_Text", typeof(string));
            data.Columns.Add("Cell_Id", typeof(int));
            // Row 0 holds header texts and row 1 a message entry. For example, Cell_Id 4 maps to
            // Row_Id 1 in Cell, and its text is "Test-Message".
            data.Rows.Add(new object[] { "String", "Message_Id", 0 });
            data.Rows.Add(new object[] { "String", "Message", 1 });
            data.Rows.Add(new object[] { "String", "Beschreibung", 2 });
            data.Rows.Add(new object[] { "String", "Cyvofen_Id_Test", 3 });
            data.Rows.Add(new object[] { "String", "Test-Message", 4 });
            data.Rows.Add(new object[] { "String", "Irgendeine Message zum Testen", 5 });
            _MessagesDataSet.Tables.Add(data);
            DataTable row = new DataTable("Row");
            row.Columns.Add("Row_Id", typeof(int));
            row.Columns.Add("Table_Id", typeof(int));
            // Both rows map to Table_Id 0, so the cells form one table with two rows.
            row.Rows.Add(new object[] { 0, 0 });
            row.Rows.Add(new object[] { 1, 0 });
            _MessagesDataSet.Tables.Add(row);

            return _MessagesDataSet;
        }

        #region Generate Some Files

        /// <summary>
        /// Generates a dummy png
        /// </summary>
        /// <param name="ms">Stream</param>
        private void generatePng(MemoryStream ms)
        {
            int width = 128;
            int height = 128;
            // Indexed8 uses one byte per pixel, so a row is exactly width bytes long and the
            // buffer holds 128 × 128 = 16384 bytes.
            int stride = width;
            // The new array is all zeros, so every pixel uses palette index 0.
            byte[] pixels = new byte[height * stride];

            BitmapPalette palette = BitmapPalettes.Halftone256;

            //Creates a new empty image with the pre-defined palette
            BitmapSource image = BitmapSource.Create(
              width,
              height,
              96,
              96,
              System.Windows.Media.PixelFormats.Indexed8,
              palette,
              pixels,
              stride);

            // Write to ms
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            // Turns on interlacing for the encoded PNG. The encoder writes starting at the
            // stream's current position, and the caller resets that position afterwards.
            encoder.Interlace = PngInterlaceOption.On;
            encoder.Frames.Add(BitmapFrame.Create(image));
            encoder.Save(ms);
        }

        /// <summary>
        /// Generates a dummy generic file
        /// </summary>
        /// <param name="ms">Stream</param>
        private void generateFile(MemoryStream ms)
        {
            // Writes the bytes 0 to 99 in order, giving a 100-byte stream whose byte at offset n
            // is n.
            for (int i = 0; i < 100; i++)
            {
                ms.WriteByte(Convert.ToByte(i));
            }
        }

        #endregion Generate Some Files
    }
}
