/*
 * Turns one module's description, stored as tables in a file container's data set, into a checked
 * module object, and can later build an IModul from its binary. The constructor does all the work:
 * it checks the single MODULE row column by column, finds the icon image, takes the optional
 * configuration and resource-request tables, and finally loads the simulation executor from the
 * simulation binary. Each explicit check that fails raises FE_ErrorException with its own code
 * from the error configuration. GenerateModul then rereads the binary named in the MODULE row and
 * copies the parsed flags onto the new Modul. A nested NUnit fixture builds test data sets and
 * drives each check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.BaseObjects.AppConfig;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.BaseObjects.Resources;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Read-only module description: the public properties return what the constructor stored, and
    /// no public member changes it afterwards. Serializable, so every field not flagged
    /// NonSerialized is part of its binary serialized form. The static errStream is opened once for
    /// the type from an embedded resource and handed to the ErrorConfig of every instance, and the
    /// _pEC field initializer runs before the base constructor, so error codes are usable
    /// throughout construction.
    /// </summary>
    [Serializable]
    public class BaseAppModule : BaseObject, IBaseAppModule, IBaseAppSimulation
    {
        /*********************************************************
         * Member
         ********************************************************/
        #region Field

        /// <summary>
        /// Defines, whether the data is encrpted wiith AES128 or not. The corresponding AES128-key is part of the FMSC-security
        /// </summary>
        private bool _AesEncrypted;

        /// <summary>
        /// Protected so a subclass can fill it; this class never writes it, so AnzahlFixInputs
        /// reports 0 unless a subclass assigns a value.
        /// </summary>
        protected uint _AnzahlFixInputs;


        /// <summary>
        /// Paired with _AnzahlFixInputs and exposed through AnzahlMaxInputs; this class likewise
        /// leaves it at 0.
        /// </summary>
        protected uint _AnzahlMaxInputs;

        /// <summary>
        /// Simulation executor created as the very last step of the constructor from the bytes of
        /// the simulation binary, and returned unchanged by Simulation.
        /// </summary>
        private LibModExec.AppModExec _AppModulExecuter;

        /// <summary>
        /// Parsed from the AVAILABILITY column with Enum.Parse, so the cell text must match a
        /// member name of eBaseAvailability.
        /// </summary>
        private eBaseAvailability _Availability;

        /// <summary>
        /// Name of the file which contains the serilized binary data
        /// </summary>
        private String _BinaryFile;

        /// <summary>
        /// Name of the file which contains the serialized simulation data
        /// </summary>
        private String _BinaryFileSimulation;

        /// <summary>
        /// Stays null when the data set has no APPCONFIG table, so Configuration can return null
        /// and callers must allow for that.
        /// </summary>
        private BaseAppConfig _Configuration;

        /// <summary>
        /// Set from the IMAGE row whose ID equals the icon id; construction fails with code 4 when
        /// no such row exists, so it is non-null on every constructed instance.
        /// </summary>
        private BaseImage _Icon;

        /// <summary>
        /// NonSerialized keeps this list out of the serialized state, so a deserialized instance
        /// holds null here; this class neither fills nor reads it.
        /// </summary>
        [NonSerialized]
        protected List<ModulOption> _ListModulOption;

        /// <summary>
        /// Unlike the list above it is not flagged NonSerialized, so it travels with the serialized
        /// object; this class neither fills nor reads it.
        /// </summary>
        protected ModulOption[] _List2ArrModulOption;

        /// <summary>
        /// Parsed as int from MODULE_NUMBER; its text form is attached to most later error
        /// messages, and GenerateModul converts it to uint for the Modul.
        /// </summary>
        private int _ModuleNumber;

        /// <summary>
        /// Parsed from PAGE_ALIGN and copied onto each Modul built by GenerateModul.
        /// </summary>
        private bool _PageAlign;

        /// <summary>
        /// Null when the RESOURCE-REQUEST table is missing, a zero-length array when the table has
        /// no rows, otherwise one request per row in table order.
        /// </summary>
        private IBaseResourceRequest[] _Resources;

        /// <summary>
        /// Parsed from UPLOAD_CPU1 and handed to Modul.CPU1 by GenerateModul.
        /// </summary>
        private bool _UploadCpu1;

        /// <summary>
        /// Parsed from UPLOAD_CPU2 and handed to Modul.CPU2 by GenerateModul.
        /// </summary>
        private bool _UploadCpu2;

        /// <summary>
        /// Holds only the part of the VERSION text before the first colon; the part after it is
        /// turned into Crc.
        /// </summary>
        private String _Version;

        /// <summary>
        /// Positionswert, der die Sortierreihenfolge in der Modulanzeige steuert 
        /// </summary>
        private int _SortPosition;

        #endregion



        /*********************************************************
         * Eigenschaften (Properties)
         ********************************************************/
        #region Properties

        #endregion

        #region StaticFields

        private static System.IO.Stream errStream =
                Assembly.GetExecutingAssembly().
                         GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #endregion

        /*********************************************************
         * Öffentliche Eigenschaften
         *********************************************************/
        #region _


        /// <summary>
        /// Defines, whether the Binary-Information is encrypted with AES-Key from FMSC-Library or not
        /// </summary>
        public bool AesEncrypted { get { return _AesEncrypted; } }

        /// <summary>
        /// Returns the protected field, which stays 0 unless a subclass sets it.
        /// </summary>
        public uint AnzahlFixInputs
        {
            get { return this._AnzahlFixInputs; }
        }

        /// <summary>
        /// Same as AnzahlFixInputs: returns the protected field, 0 unless a subclass sets it.
        /// </summary>
        public uint AnzahlMaxInputs
        {
            get { return this._AnzahlMaxInputs; }
        }

        /// <summary>
        /// Always one of the enum members that Enum.Parse accepted during construction.
        /// </summary>
        public eBaseAvailability Availability
        {
            get { return this._Availability; }
        }

        /// <summary>
        /// Container item name checked in the constructor to be non-empty and present in the
        /// container.
        /// </summary>
        public string BinaryFile
        {
            get { return this._BinaryFile; }
        }


        /// <summary>
        /// Container item name whose bytes were passed to the simulation executor during
        /// construction.
        /// </summary>
        public String BinaryFileSimulation
        {
            get { return this._BinaryFileSimulation; }
        }

        /// <summary>
        /// Exposes the concrete BaseAppConfig through its interface; null when the data set had no
        /// APPCONFIG table.
        /// </summary>
        public IBaseAppConfig Configuration
        {
            get { return this._Configuration; }
        }

        /// <summary>
        /// Exposes the BaseImage found for the icon id through the iBaseImage interface.
        /// </summary>
        public iBaseImage Icon
        {
            get { return this._Icon; }
        }

        /// <summary>
        /// Signed int as parsed; GenerateModul needs it non-negative for the uint conversion.
        /// </summary>
        public int ModuleNumber
        {
            get { return this._ModuleNumber; }
        }

        /// <summary>
        /// Value of PAGE_ALIGN, forwarded to Modul.PageAlign.
        /// </summary>
        public bool PageAlign
        {
            get { return this._PageAlign; }
        }

        /// <summary>
        /// Returns the stored array itself, so a caller writing into it changes what later callers
        /// see; null when no RESOURCE-REQUEST table existed.
        /// </summary>
        public IBaseResourceRequest[] Resources
        {
            get { return this._Resources; }
        }

        /// <summary>
        /// Four bytes produced by BitConverter from the hex number after the colon in VERSION; the
        /// setter is private and only the constructor assigns it. Byte order is the host's, so on a
        /// little-endian host the lowest byte comes first.
        /// </summary>
        public byte[] Crc
        {
            get; private set;
        }

        /// <summary>
        /// Builds a new Modul from the binary named in the MODULE row's BINARYFILE cell, then
        /// copies module number, CPU flags, encryption flag and page alignment onto it. Each call
        /// rereads the container item and returns a separate object.
        /// </summary>
        public IModul GenerateModul()
        {
            // Reads the file name from the same MODULE cell that the constructor stored in
            // _BinaryFile and proved to exist in the container.
            IFileContainerItem fci =
                this._pFileContainer.GetContainerItem( this._pDataSet.Tables["MODULE"].Rows[0]["BINARYFILE"] as String );

            // The item's stream may already have been read, so rewinding makes the read below
            // start at the first byte and fill the buffer from the beginning.
            fci.FileStream.Position = 0;
            // The buffer is sized to the whole stream, e.g. a 4096-byte item gives a 4096-element
            // array that the single Read call is asked to fill.
            Byte[] binData = new Byte[ fci.FileStream.Length ];
            fci.FileStream.Read( binData, 0, binData.Length );

            Modul modul = null;
            try
            {
                // The Modul constructor gets the raw bytes; whatever it throws is replaced by a
                // plain Exception whose text reports a wrong binary CRC together with the module
                // number.
                modul = new Modul( binData );
            }
            catch( Exception )
            {
                throw new Exception("Binärdaten CRC falsch in Modul " + this.ModuleNumber);
            }
            // Convert.ToUInt32 throws OverflowException for a negative module number, which
            // int.TryParse in the constructor would have let through.
            modul.ModulNumber = Convert.ToUInt32( this.ModuleNumber );
            modul.CPU1 = this.UploadCpu1;
            modul.CPU2 = this.UploadCpu2;
            // Tells the Modul whether the binary bytes are AES-encrypted, as read from the
            // AES_ENCRYPTED column.
            modul.EncryptedBinaryData = this.AesEncrypted;
            modul.PageAlign = this.PageAlign;

            return modul;
        }

        /// <summary>
        /// Never null on a constructed instance, because a failure while creating the executor
        /// aborts construction with code 38.
        /// </summary>
        public LibModExec.AppModExec Simulation
        {
            get { return this._AppModulExecuter; }
        }

        /// <summary>
        /// Value of UPLOAD_CPU1, forwarded to Modul.CPU1.
        /// </summary>
        public bool UploadCpu1
        {
            get { return this._UploadCpu1; }
        }


        /// <summary>
        /// Value of UPLOAD_CPU2, forwarded to Modul.CPU2.
        /// </summary>
        public bool UploadCpu2
        {
            get { return this._UploadCpu2; }
        }


        /// <summary>
        /// Version text without the CRC suffix, e.g. "1.2" for the cell "1.2:0x95d1c267".
        /// </summary>
        public String Version
        {
            get { return this._Version; }
        }

        /// <summary>
        /// Positionswert, der die Sortierreihenfolge in der Modulanzeige steuert 
        /// </summary>
        public int SortPosition
        {
            // 0 when the optional SORTPOSITION column is absent, otherwise the parsed int.
            get { return this._SortPosition; }
        }

        #endregion


        /*********************************************************
         * Konstruktor
         *********************************************************/
        #region Konstruktor

        /// <summary>
        /// Reads and checks the module description (table MODULE), the icon, the configuration,
        /// the resource requests and the simulation data of the module
        /// </summary>
        /// <param name="fileContainer">FileContainer with the module data</param>
        /// <param name="countryCode">Country code</param>
        public BaseAppModule( iFileContainer fileContainer, String countryCode )
            : base( fileContainer, countryCode )
        {
            // The base constructor has completed before this line, and _pEC was already set by its
            // field initializer; every check below reads the inherited _pDataSet and
            // _pFileContainer and stops at the first failure with its own error code.
            if( !this._pDataSet.Tables.Contains( "MODULE" ) )
                throw new FE_ErrorException( new Error( _pEC, 5, 1 ) );

            DataTable tabModule = this._pDataSet.Tables["MODULE"];
            // Exactly one module row is allowed: zero rows or two rows both end here with code 6,
            // which the constructor test provokes by adding a second row.
            if( tabModule.Rows.Count != 1 )
                throw new FE_ErrorException( new Error( _pEC, 6, 1 ) );
            DataRow rowModule = tabModule.Rows[0];

            // AES_ENCRYPTED
            if( !tabModule.Columns.Contains( "AES_ENCRYPTED" ) )
                throw new FE_ErrorException( new Error( _pEC, 7, 1 ) );
            // Comparing the runtime type first rejects DBNull and any non-string column type, so
            // the cast in the parse below cannot fail.
            if( rowModule["AES_ENCRYPTED"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 8, 1 ) );
            // bool.TryParse accepts "true" or "false" in any letter case and writes straight into
            // the field; text like "WrongBoolValue" ends with code 9.
            if( !bool.TryParse( (String)rowModule["AES_ENCRYPTED"], out this._AesEncrypted ) )
                throw new FE_ErrorException( new Error( _pEC, 9, 1 ) );

            // MODULE_NUMBER
            if( !tabModule.Columns.Contains( "MODULE_NUMBER" ) )
                throw new FE_ErrorException( new Error( _pEC, 10, 1 ) );
            // Same type check as above; the module number is not known yet, so errors up to this
            // point carry no module number.
            if( rowModule["MODULE_NUMBER"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 11, 1 ) );
            // int.TryParse also accepts a sign, so "-3" passes here; "500" gives 500,
            // "WrongIntValue" ends with code 12.
            if( !int.TryParse( (String)rowModule["MODULE_NUMBER"], out this._ModuleNumber ) )
                throw new FE_ErrorException( new Error( _pEC, 12, 1 ) );

            // Built only once the number is parsed, which is why the earlier checks report their
            // errors without it and the later MODULE checks pass it along.
            String moduleNumberText = this._ModuleNumber.ToString();

            // PAGE_ALIGN
            if( !tabModule.Columns.Contains( "PAGE_ALIGN" ) )
                throw new FE_ErrorException( new Error( _pEC, 13, 1, moduleNumberText ) );
            // PAGE_ALIGN follows the three-step pattern used for AES_ENCRYPTED: column present
            // (13), value is a string (14), text parses as bool (15).
            if( rowModule["PAGE_ALIGN"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 14, 1, moduleNumberText ) );
            if( !bool.TryParse( (String)rowModule["PAGE_ALIGN"], out this._PageAlign ) )
                throw new FE_ErrorException( new Error( _pEC, 15, 1, moduleNumberText ) );

            // UPLOAD_CPU1
            if( !tabModule.Columns.Contains( "UPLOAD_CPU1" ) )
                throw new FE_ErrorException( new Error( _pEC, 16, 1, moduleNumberText ) );
            // UPLOAD_CPU1 uses the same pattern with codes 16 to 18.
            if( rowModule["UPLOAD_CPU1"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 17, 1, moduleNumberText ) );
            if( !bool.TryParse( (String)rowModule["UPLOAD_CPU1"], out this._UploadCpu1 ) )
                throw new FE_ErrorException( new Error( _pEC, 18, 1, moduleNumberText ) );

            // UPLOAD_CPU2
            if( !tabModule.Columns.Contains( "UPLOAD_CPU2" ) )
                throw new FE_ErrorException( new Error( _pEC, 19, 1, moduleNumberText ) );
            // UPLOAD_CPU2 uses the same pattern with codes 19 to 21.
            if( rowModule["UPLOAD_CPU2"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 20, 1, moduleNumberText ) );
            if( !bool.TryParse( (String)rowModule["UPLOAD_CPU2"], out this._UploadCpu2 ) )
                throw new FE_ErrorException( new Error( _pEC, 21, 1, moduleNumberText ) );

            // VERSION (Format: <Version>:0x<CRC>)
            if( !tabModule.Columns.Contains( "VERSION" ) )
                throw new FE_ErrorException( new Error( _pEC, 22, 1, moduleNumberText ) );
            // VERSION must be a string before it is split; DBNull ends here with code 23.
            if( rowModule["VERSION"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 23, 1, moduleNumberText ) );

            // Holds the whole "<version>:0x<crc>" text for now; the split below overwrites the
            // field with only the version part.
            this._Version = rowModule["VERSION"] as String;
            String crcText = "";
            try
            {
                // Splits on every colon: "1.2:0x95d1c267" gives "1.2" and "0x95d1c267". Text
                // without a colon has one part, so reading index 1 throws and the catch turns it
                // into code 24; parts after a second colon are ignored.
                String[] versionParts = this._Version.Split( ':' );
                this._Version = versionParts[0];
                crcText = versionParts[1];
            }
            catch( Exception ex )
            {
                throw new FE_ErrorException( new Error( _pEC, 24, 1, new List<String> { moduleNumberText, ex.Message } ) );
            }

            // Requires "0x" plus exactly eight characters, ten in total; "1.2:56" leaves "56",
            // length 2, and stops here with code 39 before any conversion.
            if( crcText.Length != 10 || !crcText.StartsWith( "0x" ) )
                throw new FE_ErrorException( new Error( _pEC, 39, 1, new List<String> { moduleNumberText } ) );

            try
            {
                // Int32Converter reads the 0x prefix as hexadecimal; a non-hex digit throws and
                // becomes code 40. Values above int.MaxValue such as 0x95d1c267 are accepted and
                // land as a negative int with the same 32-bit pattern.
                int crcValue = (int)new Int32Converter().ConvertFromString( crcText );
                // GetBytes returns four bytes in host order; on a little-endian host 0x95d1c267
                // becomes 103, 194, 209, 149 (0x67, 0xC2, 0xD1, 0x95), the order the version test
                // checks.
                this.Crc = BitConverter.GetBytes( crcValue );
            }
            catch( Exception ex )
            {
                throw new FE_ErrorException( new Error( _pEC, 40, 1, new List<String> { moduleNumberText, ex.Message } ) );
            }

            // SORTPOSITION (optional)
            if( tabModule.Columns.Contains( "SORTPOSITION" ) )
            {
                // SORTPOSITION is the only optional MODULE column: when present it must be a
                // string (36) that int.TryParse accepts (37), e.g. "54321" gives 54321.
                if( rowModule["SORTPOSITION"].GetType() != typeof( String ) )
                    throw new FE_ErrorException( new Error( _pEC, 36, 1, moduleNumberText ) );
                if( !int.TryParse( (String)rowModule["SORTPOSITION"], out this._SortPosition ) )
                    throw new FE_ErrorException( new Error( _pEC, 37, 1, moduleNumberText ) );
            }
            else
            {
                // Missing column means position 0, which the sort-position test checks after
                // removing the column.
                this._SortPosition = 0;
            }

            // BINARYFILE
            if( !tabModule.Columns.Contains( "BINARYFILE" ) )
                throw new FE_ErrorException( new Error( _pEC, 25, 1, moduleNumberText ) );
            // BINARYFILE must exist (25) and be a string (26) before the name is stored.
            if( rowModule["BINARYFILE"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 26, 1, moduleNumberText ) );
            // An empty name fails with 27 before the container lookup, and a name the container
            // cannot resolve fails with 28; the item is only looked up here, its bytes are read
            // later by GenerateModul.
            this._BinaryFile = (String)rowModule["BINARYFILE"];
            if( this._BinaryFile == String.Empty )
                throw new FE_ErrorException( new Error( _pEC, 27, 1, moduleNumberText ) );
            if( this._pFileContainer.GetContainerItem( this._BinaryFile ) == null )
                throw new FE_ErrorException( new Error( _pEC, 28, 1, moduleNumberText ) );

            // BINARYFILE_SIMULATION
            if( !tabModule.Columns.Contains( "BINARYFILE_SIMULATION" ) )
                throw new FE_ErrorException( new Error( _pEC, 29, 1, moduleNumberText ) );
            // BINARYFILE_SIMULATION uses the same rules as BINARYFILE with codes 29 to 32; its
            // bytes are read at the end of the constructor.
            if( rowModule["BINARYFILE_SIMULATION"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 30, 1, moduleNumberText ) );
            this._BinaryFileSimulation = (String)rowModule["BINARYFILE_SIMULATION"];
            if( this._BinaryFileSimulation == String.Empty )
                throw new FE_ErrorException( new Error( _pEC, 31, 1, moduleNumberText ) );
            if( this._pFileContainer.GetContainerItem( this._BinaryFileSimulation ) == null )
                throw new FE_ErrorException( new Error( _pEC, 32, 1, moduleNumberText ) );

            // AVAILABILITY
            if( !tabModule.Columns.Contains( "AVAILABILITY" ) )
                throw new FE_ErrorException( new Error( _pEC, 33, 1, Id ) );
            // Availability errors pass the inherited Id to Error instead of the module number text
            // used by the other MODULE checks.
            if( rowModule["AVAILABILITY"].GetType() != typeof( String ) )
                throw new FE_ErrorException( new Error( _pEC, 34, 1, Id ) );
            try
            {
                // Enum.Parse here is case-sensitive, so the text must spell a member exactly as
                // its ToString does; an unknown name such as "Wrong-eBaseAvailability-Value"
                // throws and becomes code 35.
                this._Availability = (eBaseAvailability)Enum.Parse( typeof( eBaseAvailability ), (String)rowModule["AVAILABILITY"] );
            }
            catch( Exception )
            {
                throw new FE_ErrorException( new Error( _pEC, 35, 1, Id ) );
            }

            // Icon for the Available- and Passive-View
            if( !this._pDataSet.Tables.Contains( "IMAGE" ) )
                throw new FE_ErrorException( new Error( _pEC, 1, 1, new List<String> { "IMAGE" } ) );
            // The IMAGE table and its ID column are mandatory; a missing table gives code 1 and a
            // missing column code 2, each with the table or column names passed to Error.
            if( !this._pDataSet.Tables["IMAGE"].Columns.Contains( "ID" ) )
                throw new FE_ErrorException( new Error( _pEC, 2, 1, new List<String> { "IMAGE", "ID" } ) );

            // Every row's ID must be a string (code 3), not only the matching one, so a DBNull or
            // an int in any row stops construction even if the icon row itself is fine.
            foreach( DataRow rowImage in this._pDataSet.Tables["IMAGE"].Rows )
            {
                if( rowImage["ID"].GetType() != typeof( String ) )
                    throw new FE_ErrorException( new Error( _pEC, 3, 1, new List<String> { "IMAGE", "ID" } ) );

                // The loop does not stop at a match, so if several rows carry the icon id the last
                // of them becomes the icon.
                if( (String)rowImage["ID"] == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView" )
                    this._Icon = new BaseImage( this, rowImage, this._pFileContainer );
            }
            // No row with the icon id leaves _Icon null and raises code 4.
            if( this._Icon == null )
                throw new FE_ErrorException( new Error( _pEC, 4, 1, new List<String> { "IMAGE" } ) );

            // Configuration
            if( this._pDataSet.Tables.Contains( "APPCONFIG" ) )
                this._Configuration = new BaseAppConfig( this, this._pDataSet.Tables["APPCONFIG"].Rows[0], fileContainer );

            // Resource-Requests
            if( this._pDataSet.Tables.Contains( "RESOURCE-REQUEST" ) )
            {
                // Requests are built row by row in table order; what a malformed row does is
                // decided by BaseResourceRequest, and its exceptions pass through unwrapped. The
                // configuration above likewise takes only the first APPCONFIG row, so that table
                // needs at least one row when present.
                List<BaseResourceRequest> requests = new List<BaseResourceRequest>();
                foreach( DataRow rowRequest in this._pDataSet.Tables["RESOURCE-REQUEST"].Rows )
                    requests.Add( new BaseResourceRequest( rowRequest ) );
                // A table that exists but has no rows yields a zero-length array, not null.
                this._Resources = requests.ToArray();
            }

            // Simulation
            try
            {
                // Last step: the simulation item's bytes go to the executor, and any exception
                // from reading them or from the executor becomes code 38 with the module number
                // and the original message.
                this._AppModulExecuter = new LibModExec.AppModExec( this._pFileContainer.GetItemData( this._BinaryFileSimulation ) );
            }
            catch( Exception ex )
            {
                throw new FE_ErrorException( new Error( _pEC, 38, 1, new List<String> { moduleNumberText, ex.Message } ) );
            }
        }

        #endregion


        #region Error Messages

#endregion


#region Test-Class

        /// <summary>
        /// Nested NUnit fixture; most tests build the base data set with
        /// BaseObject.BaseObjectTest.GenerateTestDataSet, add module-specific tables, damage one
        /// cell, column or table, wrap the set in FileContainerStubTemplateAdvanced and construct
        /// the module. If construction wrongly succeeds, Assert.Fail throws an AssertionException
        /// that the same catch receives, and IsInstanceOf then fails because it is not an
        /// FE_ErrorException.
        /// </summary>
        [TestFixture]
        public class BaseAppModuleTest
        {
            /// <summary>
            /// Adds what the module constructor needs beyond the base set: the icon row in IMAGE
            /// and a small configuration spread over linked tables. Static and public, so it can be
            /// called without a fixture instance.
            /// </summary>
            public static void extendTestDataSet(DataSet testDataSet)
            {
                DataTable dTab = testDataSet.Tables["IMAGE"];
                // Carries the exact icon id that the constructor's IMAGE loop searches for; the
                // other values fill the remaining IMAGE columns in order.
                dTab.Rows.Add(new Object[] { "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "image_icon.png", "600", "400", "6", "4", 0 });

                // One APPCONFIG row with APPCONFIG_Id 0 and ID "Cyvofen_Id_BO-Cfg"; Rows.Add with
                // two values leaves OBJECT_Id at its default. The constructor passes this first
                // row to BaseAppConfig.
                DataTable tabConfig = new DataTable("APPCONFIG");
                tabConfig.Columns.Add("APPCONFIG_Id", typeof(int));
                tabConfig.Columns.Add("ID", typeof(String));
                tabConfig.Columns.Add("OBJECT_Id", typeof(int));
                tabConfig.Rows.Add(0, "Cyvofen_Id_BO-Cfg");
                testDataSet.Tables.Add(tabConfig);

                // Two binary entries both belong to APPCONFIG_Id 0; the first has DBNull as
                // CONFIGGROUP_Id, the second points to group 0 defined further down.
                DataTable tabCfgBin = new DataTable("CONFIGBINARY");
                tabCfgBin.Columns.Add("ID", typeof(String));
                tabCfgBin.Columns.Add("ADDRESS", typeof(String));
                tabCfgBin.Columns.Add("DEFAULT", typeof(String));
                tabCfgBin.Columns.Add("GROUPPOS", typeof(String));
                tabCfgBin.Columns.Add("CONFIGGROUP_Id", typeof(int));
                tabCfgBin.Columns.Add("APPCONFIG_Id", typeof(int));
                tabCfgBin.Rows.Add("Cyvofen_Id_BO-Cfg-Binwert1", "18", "true", "", DBNull.Value, 0);
                tabCfgBin.Rows.Add("Cyvofen_Id_BO-Cfg-Binwert2", "22", "true", "", 0, 0);
                testDataSet.Tables.Add(tabCfgBin);

                // Two decimal entries with default 345, maximum 1000 and minimum 200, again one
                // without a group and one in group 0.
                DataTable tabCfgDez = new DataTable("CONFIGDECIMAL");
                tabCfgDez.Columns.Add("ID", typeof(String));
                tabCfgDez.Columns.Add("ADDRESS", typeof(String));
                tabCfgDez.Columns.Add("DEFAULT", typeof(String));
                tabCfgDez.Columns.Add("MAX", typeof(String));
                tabCfgDez.Columns.Add("MIN", typeof(String));
                tabCfgDez.Columns.Add("CONFIGGROUP_Id", typeof(int));
                tabCfgDez.Columns.Add("APPCONFIG_Id", typeof(int));
                tabCfgDez.Rows.Add("Cyvofen_Id_BO-Cfg-Dezimal1", "19", "345", "1000", "200", DBNull.Value, 0);
                tabCfgDez.Rows.Add("Cyvofen_Id_BO-Cfg-Dezimal2", "21", "345", "1000", "200", 0, 0);
                testDataSet.Tables.Add(tabCfgDez);

                // One list with CONFIGLIST_Id 0 whose DEFAULT names its second element, defined in
                // CONFIGLISTELEMENT below.
                DataTable tabCfgLst = new DataTable("CONFIGLIST");
                tabCfgLst.Columns.Add("CONFIGLIST_Id", typeof(int));
                tabCfgLst.Columns.Add("ID", typeof(String));
                tabCfgLst.Columns.Add("GROUPPOS", typeof(String));
                tabCfgLst.Columns.Add("DEFAULT", typeof(String));
                tabCfgLst.Columns.Add("ADDRESS", typeof(String));
                tabCfgLst.Columns.Add("CONFIGGROUP_Id", typeof(int));
                tabCfgLst.Columns.Add("APPCONFIG_Id", typeof(int));
                tabCfgLst.Rows.Add(0, "Cyvofen_Id_BO-Cfg-List1", "2", "Cyvofen_Id_BO-Cfg-List1_Element2", "20", DBNull.Value, 0);
                testDataSet.Tables.Add(tabCfgLst);

                // Both elements refer back to list 0 through CONFIGLIST_Id, with values "356" and
                // "128".
                DataTable tabCfgLstElem = new DataTable("CONFIGLISTELEMENT");
                tabCfgLstElem.Columns.Add("ID", typeof(String));
                tabCfgLstElem.Columns.Add("VALUE", typeof(String));
                tabCfgLstElem.Columns.Add("CONFIGLIST_Id", typeof(int));
                tabCfgLstElem.Rows.Add("Cyvofen_Id_BO-Cfg-List1_Element1", "356", 0);
                tabCfgLstElem.Rows.Add("Cyvofen_Id_BO-Cfg-List1_Element2", "128", 0);
                testDataSet.Tables.Add(tabCfgLstElem);

                // The single group, CONFIGGROUP_Id 0, names the second binary entry in TRIGGER, an
                // entry that is itself a member of this group.
                DataTable tabCfgGrp = new DataTable("CONFIGGROUP");
                tabCfgGrp.Columns.Add("CONFIGGROUP_Id", typeof(int));
                tabCfgGrp.Columns.Add("ID", typeof(String));
                tabCfgGrp.Columns.Add("GROUPPOS", typeof(String));
                tabCfgGrp.Columns.Add("TRIGGER", typeof(String));
                tabCfgGrp.Columns.Add("APPCONFIG_Id", typeof(int));
                tabCfgGrp.Rows.Add(0, "Cyvofen_Id_BO-Cfg-Grp1", "5", "Cyvofen_Id_BO-Cfg-Binwert2", 0);
                testDataSet.Tables.Add(tabCfgGrp);
            }

            /// <summary>
            /// Adds two resource requests with TYP, IN and OUT as strings; their IN values 4 and 3
            /// differ, so testResources can match each row by IN alone.
            /// </summary>
            public void extendTestDataSetResourceRequests(DataSet testDataSet)
            {
                DataTable tabModuleResourceRequest = new DataTable("RESOURCE-REQUEST");
                tabModuleResourceRequest.Columns.Add("TYP", typeof(String));
                tabModuleResourceRequest.Columns.Add("IN", typeof(String));
                tabModuleResourceRequest.Columns.Add("OUT", typeof(String));
                tabModuleResourceRequest.Rows.Add("Memory", "4", "6");
                tabModuleResourceRequest.Rows.Add("Timer", "3", "3");
                testDataSet.Tables.Add(tabModuleResourceRequest);
            }

            /// <summary>
            /// Tests the Simulation-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_Simulation()
            {
                // Checks that a module built from valid test data exposes a simulation executor of
                // the expected type.
                String countryCode = "en";
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                FileContainerStubTemplateAdvanced fc = new FileContainerStubTemplateAdvanced(testDataSet);
                String tempMainDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) + "\\temp";
                // A constructor that returns at all has created the executor, so the assertions
                // only confirm it is non-null and an AppModExec.
                BaseAppModule AppModuleToCheck = new BaseAppModule(fc, countryCode);
                Assert.NotNull(AppModuleToCheck.Simulation, "Simulation-Property kann nicht null sein");
                Assert.IsInstanceOf(typeof(LibModExec.AppModExec), AppModuleToCheck.Simulation, "Simulation ist nicht von erwartetem Typ");
            }

            /// <summary>
            /// Tests the Configuration-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_AppConfig()
            {
                // Checks that Configuration reflects the APPCONFIG row added by extendTestDataSet.
                String countryCode = "en";
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                FileContainerStubTemplateAdvanced fc = new FileContainerStubTemplateAdvanced(testDataSet);
                String tempMainDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) + "\\temp";
                BaseAppModule tstAppModule = new BaseAppModule( fc, countryCode );
                // The configuration's Id must equal the ID cell of the first APPCONFIG row,
                // "Cyvofen_Id_BO-Cfg".
                Assert.AreEqual((string)testDataSet.Tables["APPCONFIG"].Rows[0]["ID"],tstAppModule.Configuration.Id,
                                "Es wurde nicht die korrekte AppConfig erstellt und zurückgegeben");
            }

            /// <summary>
            /// Tests the constructor of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_Constructor()
            {
                // Three failure cases for construction as a whole: null container, missing MODULE
                // table, and more than one MODULE row.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                String tempMainDir = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) + "\\temp";
                try
                {
                    // Only the type FE_ErrorException is asserted for a null container.
                    BaseAppModule tstAppModule = new BaseAppModule(null, countryCode);
                    Assert.Fail("Aufruf von BaseAppModule - null-Pointer auf Übergabe-Parameter");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // Check, if a sufficient DataSet is available as an input-attribute
                // Missing DataSet
                try
                {
                    // Removing the MODULE table must stop construction at the first check, code 5.
                    testDataSet.Tables.Remove("MODULE");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    BaseAppModule tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    // A second MODULE row makes Rows.Count 2, so construction must stop at the
                    // single-row check, code 6.
                    testDataSet.Tables["MODULE"].Rows.Add("true","501","true","true","true", "4", 0);
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    BaseAppModule tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > mehr als einen Eintrag (Zeilen) vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }
            }

            /// <summary>
            /// Check and test the AesEncrypted-Property
            /// </summary>
            [Test]
            public void Test_BaseAppModule_AesEncrypted()
            {
                // Walks the AES_ENCRYPTED check stage by stage: missing column, DBNull, unparsable
                // text, then both valid values.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                BaseAppModule tstAppModule = null;
                String tempMainDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\temp";

                // Check, if the element "AesEncrypted" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("AES_ENCRYPTED");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AES_ENCRYPTED > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                try
                {
                    // DBNull in the cell fails the string-type check with code 8.
                    testDataSet.Tables["MODULE"].Rows[0]["AES_ENCRYPTED"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AES_ENCRYPTED > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                try
                {
                    // Reuses the data set from the DBNull case; overwriting the cell replaces the
                    // DBNull, so only the bool parse can fail here.
                    testDataSet.Tables["MODULE"].Rows[0]["AES_ENCRYPTED"] = "WrongBoolValue";
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AES_ENCRYPTED > nicht konvertierbar in Typ-bool");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                // The positive cases reuse one data set and build a new stub and module after each
                // cell change, checking "false" and then "true".
                testDataSet.Tables["MODULE"].Rows[0]["AES_ENCRYPTED"] = "false";
                fc = new FileContainerStubTemplateAdvanced(testDataSet);
                tstAppModule = new BaseAppModule(fc, countryCode);
                Assert.IsFalse(tstAppModule.AesEncrypted, "AesEncrypted-Property liefert den falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["AES_ENCRYPTED"] = "true";
                fc = new FileContainerStubTemplateAdvanced(testDataSet);
                tstAppModule = new BaseAppModule(fc, countryCode);
                Assert.IsTrue(tstAppModule.AesEncrypted, "AesEncryped-Property liefert den falchen Wert");
            }

            /// <summary>
            /// Tests the BinaryFile-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_BinaryFile()
            {
                // Four failure stages mirror codes 25 to 28: missing column, DBNull, empty string,
                // and a name the container does not supply; then the stored name is compared.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;

                // Check, if the element "BinaryFile" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("BINARYFILE");
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE > nicht vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE > liefert keinen Wert vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE"] = String.Empty;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE > liefert string.empty");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    // A file name the stub does not provide must reach the container lookup and
                    // fail there.
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE"] = "NotAvailableBinaryFile.bin";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE > enthält einen Datei-Namen, welcher nicht im FileContainer vorhanden ist");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                // "BinaryFile.bin" is the BINARYFILE value of the base test data set, since
                // extendTestDataSet leaves the MODULE table untouched.
                Assert.AreEqual( "BinaryFile.bin", tstAppModule.BinaryFile );
            }

            /// <summary>
            /// Tests the BinaryFileSimulation-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_BinaryFileSimulation()
            {
                // Same four stages as the BinaryFile test, applied to BINARYFILE_SIMULATION with
                // codes 29 to 32.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;

                // Check, if the element "BinaryFileSimulation" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("BINARYFILE_SIMULATION");
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE_SIMULATION > nicht vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE_SIMULATION"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE_SIMULATION > liefert keinen Wert vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE_SIMULATION"] = String.Empty;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE_SIMULATION > liefert string.empty");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["BINARYFILE_SIMULATION"] = "NotAvailableBinaryFile.bin";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-BINARYFILE_SIMULATION > enthält einen Datei-Namen, welcher nicht im FileContainer vorhanden ist");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                // "BinaryFileSimulation.bin" is the base data set's value; the executor must have
                // accepted that item's bytes for construction to succeed.
                Assert.AreEqual( "BinaryFileSimulation.bin", tstAppModule.BinaryFileSimulation );
            }

            /// <summary>
            /// Tests the ModuleNumber-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_ModuleNumber()
            {
                // Walks the MODULE_NUMBER check: missing column, DBNull, non-numeric text, then
                // two valid numbers.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                BaseAppModule tstAppModule = null;

                // Check, if the element "ModuleNumber" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("MODULE_NUMBER");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-MODULE_NUMBER > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["MODULE_NUMBER"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-MODULE_NUMBER > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                try
                {
                    // Reuses the data set from the DBNull case and writes text that int.TryParse
                    // rejects, expecting code 12.
                    testDataSet.Tables["MODULE"].Rows[0]["MODULE_NUMBER"] = "WrongIntValue";
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tablle-MODULE > Spalte-MODULE_NUMBER > nicht konvertierbar in Typ-int");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                // "500" and then "631" must come back as the ints 500 and 631.
                testDataSet.Tables["MODULE"].Rows[0]["MODULE_NUMBER"] = "500";
                fc = new FileContainerStubTemplateAdvanced(testDataSet);
                tstAppModule = new BaseAppModule(fc, countryCode);
                Assert.AreEqual(500, tstAppModule.ModuleNumber, "ModuleNumber-Property liefert den falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["MODULE_NUMBER"] = "631";
                fc = new FileContainerStubTemplateAdvanced(testDataSet);
                tstAppModule = new BaseAppModule(fc, countryCode);
                Assert.AreEqual(631, tstAppModule.ModuleNumber, "ModuleNumber-Property liefert den falschen Wert");
            }

            /// <summary>
            /// Tests the PageAlign-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_PageAlign()
            {
                // Walks the PAGE_ALIGN check with codes 13 to 15, then both valid values.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                BaseAppModule tstAppModule = null;

                // Check, if the element "PageAlign" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("PAGE_ALIGN");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-PAGE_ALIGN > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["PAGE_ALIGN"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-PAGE_ALIGN > nicht vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                try
                {
                    // Reuses the data set from the DBNull case; only the bool parse can fail.
                    testDataSet.Tables["MODULE"].Rows[0]["PAGE_ALIGN"] = "WrongBoolValue";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-PAGE_ALIGN > nicht konvertierbar in Typ-bool");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                // "false" must give false and, after rebuilding, "true" must give true.
                testDataSet.Tables["MODULE"].Rows[0]["PAGE_ALIGN"] = "false";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsFalse(tstAppModule.PageAlign, "PageAlign-Property liefert falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["PAGE_ALIGN"] = "true";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsTrue( tstAppModule.PageAlign, "PageAlign-Property liefert falschen Wert" );
            }

            /// <summary>
            /// Tests the UploadCpu1-Property of the BaseAppModul-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_UploadCpu1()
            {
                // Walks the UPLOAD_CPU1 check with codes 16 to 18, then both valid values.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;

                // Check, if the element "UploadCpu1" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("UPLOAD_CPU1");
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU1 > nicht vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU1"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU1 > nicht vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                try
                {
                    // Reuses the data set from the DBNull case; only the bool parse can fail.
                    testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU1"] = "WrongBoolValue";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU1 > nicht konvertierbar in Typ-bool");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU1"] = "false";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsFalse(tstAppModule.UploadCpu1, "UploadCpu1-Property liefert den falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU1"] = "true";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsTrue(tstAppModule.UploadCpu1, "UploadCpu1-Property liefert den falschen Wert");
            }

            /// <summary>
            /// Tests the UploadCpu2-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_UploadCpu2()
            {
                // Walks the UPLOAD_CPU2 check with codes 19 to 21, then both valid values.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;

                // Check, if the element "UploadCpu2" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("UPLOAD_CPU2");
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU2 > nicht vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU2"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU2 > nicht vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                try
                {
                    // Reuses the data set from the DBNull case; only the bool parse can fail.
                    testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU2"] = "WrongBoolValue";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-UPLOAD_CPU2 > nicht konvertierbar in Typ-bool");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU2"] = "false";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsFalse(tstAppModule.UploadCpu2, "UploadCpu2-Property liefert den falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["UPLOAD_CPU2"] = "true";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.IsTrue(tstAppModule.UploadCpu2, "UploadCpu2-Property liefert den falschen Wert");
            }

            /// <summary>
            /// Tests the Version-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_Version_CRC()
            {
                // Covers both halves of VERSION: the version text and the four CRC bytes derived
                // from the hex suffix.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;

                // Check, if the element "Version" is available in the DataSet (MODULE)
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("VERSION");
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-VERSION > nicht vorhanden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["VERSION"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-VERSION > nicht vom Typ-string");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                try
                {
                    // "1.2:56" splits fine, but "56" has length 2 instead of 10, so construction
                    // stops at code 39.
                    testDataSet.Tables["MODULE"].Rows[0]["VERSION"] = "1.2:56";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-MODULE > Spalte-VERSION > entspricht nicht dem versionsformat");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErrorException erwartet" );
                }

                //Check output
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                // "0x95d1c267" yields the int with bits 0x95D1C267; little-endian bytes 0x67,
                // 0xC2, 0xD1, 0x95 are 103, 194, 209, 149, as asserted below.
                testDataSet.Tables["MODULE"].Rows[0]["VERSION"] = "1.2:0x95d1c267";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.AreEqual("1.2", tstAppModule.Version, "Version-Property liefert den falschen Wert");
                Assert.AreEqual(4, tstAppModule.Crc.Length, "Falsche Länge der CRC");
                Assert.AreEqual(103, tstAppModule.Crc[0], "Byte 1 falsch");
                Assert.AreEqual(194, tstAppModule.Crc[1], "Byte 2 falsch");
                Assert.AreEqual(209, tstAppModule.Crc[2], "Byte 3 falsch");
                Assert.AreEqual(149, tstAppModule.Crc[3], "Byte 4 falsch");

                // Second trace: "0x32a581d4" gives bytes 0xD4, 0x81, 0xA5, 0x32, that is 212, 129,
                // 165, 50, and the version part "14.222".
                testDataSet.Tables["MODULE"].Rows[0]["VERSION"] = "14.222:0x32a581d4";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.AreEqual("14.222", tstAppModule.Version, "Version-Property liefert den falschen Wert");
                Assert.AreEqual(4, tstAppModule.Crc.Length, "Falsche Länge der CRC");
                Assert.AreEqual(212, tstAppModule.Crc[0], "Byte 1 falsch");
                Assert.AreEqual(129, tstAppModule.Crc[1], "Byte 2 falsch");
                Assert.AreEqual(165, tstAppModule.Crc[2], "Byte 3 falsch");
                Assert.AreEqual(50, tstAppModule.Crc[3], "Byte 4 falsch");

            }

            /// <summary>
            /// Tests the Icon-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_Icon()
            {
                // Walks the IMAGE checks: missing table, missing ID column, DBNull ID, non-string
                // ID, no icon id, then a valid icon.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseAppModule tstAppModule = null;

                //Check for the generell availability of a Table IMAGE in the DataSet
                try
                {
                    // Without extendTestDataSet the configuration tables are absent, which the
                    // constructor allows, so each case must fail at the IMAGE checks.
                    testDataSet.Tables.Remove("IMAGE");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-IMAGE > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                //Check if the table-column "ID" is available in the DataSet
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }


                //Check for valid data in the Table-Column
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // A DBNull ID fails the per-row type check with code 3.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // Replacing ID by an int column makes the cell an Int32, which fails the same
                    // type check as DBNull.
                    testDataSet.Tables["IMAGE"].Columns.Remove("ID");
                    testDataSet.Tables["IMAGE"].Columns.Add("ID", typeof(int));
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = 0;
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                try
                {
                    // A string ID passes the type check; the test expects construction to fail
                    // once no row carries the icon id, which the constructor reports with code 4.
                    testDataSet.Tables["IMAGE"].Rows[0]["ID"] = "wrongImageIconId";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail("Tabelle-IMAGE > Spalte-ID > die gesuchte Id für das Icon wurde nicht gefunden");
                }
                catch( Exception ex )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), ex, "FE_ErroException erwartet" );
                }

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // extendTestDataSet supplies the icon row, so the module builds and Icon.Id equals
                // the searched id.
                extendTestDataSet( testDataSet );
                fc = new FileContainerStubTemplateAdvanced(testDataSet);
                tstAppModule = new BaseAppModule(fc, countryCode);
                Assert.IsNotNull(tstAppModule.Icon,"Das Icon für die Available & Passive-View konnte nicht gefunden werden");
                Assert.AreEqual(tstAppModule.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt");
            }


            /// <summary>
            /// Tests the Modul-ResourceRequest of the BaseAppModul-Class
            /// Only with activated Modul-ResourceRequest-Table and only if there are entries
            /// </summary>
            [Test]
            public void Test_BaseAppModule_ResourceRequest()
            {
                // Builds a module whose data set has a RESOURCE-REQUEST table and compares the
                // parsed requests with the table rows.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                extendTestDataSetResourceRequests( testDataSet );
                BaseAppModule tstAppModule = null;

                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                // The array length must equal the row count, 2 with
                // extendTestDataSetResourceRequests.
                Assert.AreEqual( testDataSet.Tables["RESOURCE-REQUEST"].Rows.Count, tstAppModule.Resources.Length, "Falsche Anzahl von Resourcen ermittelt " );
                testResources( testDataSet.Tables["RESOURCE-REQUEST"], tstAppModule.Resources );
            }

			/// <summary>
			/// Checks the table 'ResourceRequest' to the resource-list of the modul
			/// </summary>
			/// <param name="table">table ResourceRequest</param>
			/// <param name="requests">Information of the modul</param>
            private void testResources(DataTable table, IBaseResourceRequest[] requests)
            {

                // For each table row, scans the requests for one whose In equals the row's IN; a
                // row without a match fails the test. TYP and OUT are not compared.
                IBaseResourceRequest reqToTest = null;
                foreach( DataRow row in table.Rows )
                {
                    reqToTest = null;
                    foreach( IBaseResourceRequest req in requests )
                    {
                        // IN is stored as a string in the table, hence the parse; "4" matches the
                        // request whose In is 4.
                        if( int.Parse( row["IN"].ToString() ) == req.In )
                        {
                            reqToTest = req;
                            break;
                        }
                    }
                    Assert.IsNotNull( reqToTest, "Kein passender Request gefunden" );
                }
            
            }

            /// <summary>
            /// Tests the Availability-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_Availability()
            {
                // Walks the AVAILABILITY check with codes 33 to 35, then every enum member.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                BaseAppModule tstAppModule = null;

                //Check availability of "AVAILABILITY" in table "MODULE" in the DataSet
                try
                {
                    testDataSet.Tables["MODULE"].Columns.Remove("AVAILABILITY");
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AVAILABILITY > nicht vorhanden");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                //Check data of the availability element
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["AVAILABILITY"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AVAILABILITY > nicht vom Typ-string");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                try
                {
                    // Reuses the data set from the DBNull case with a name Enum.Parse cannot find,
                    // expecting code 35.
                    testDataSet.Tables["MODULE"].Rows[0]["AVAILABILITY"] = "Wrong-eBaseAvailability-Value";
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.Fail("Tabelle-MODULE > Spalte-AVAILABILITY > nicht konvertierbar in Typ-eBaseAvailability");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                //Check output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet(testDataSet);
                // Round-trips each enum member: its ToString name written into the cell must parse
                // back to the same value.
                foreach (eBaseAvailability eav in Enum.GetValues(typeof(eBaseAvailability)))
                {
                    testDataSet.Tables["MODULE"].Rows[0]["AVAILABILITY"] = eav.ToString();
                    fc = new FileContainerStubTemplateAdvanced(testDataSet);
                    tstAppModule = new BaseAppModule(fc, countryCode);
                    Assert.AreEqual(eav, tstAppModule.Availability, "Availability-Property liefert falschen Wert");
                }
            }

            /// <summary>
            /// Tests the SortPosition-Property of the BaseAppModule-Class
            /// </summary>
            [Test]
            public void Test_BaseAppModule_SortPosition()
            {
                // Covers the optional SORTPOSITION column: absent gives 0, bad values must raise
                // the exact codes 36 and 37, valid text gives its int.
                String countryCode = "en";
                FileContainerStubTemplateAdvanced fc = null;
                DataSet testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                BaseAppModule tstAppModule = null;
                Boolean expectionTriggered = false;

                // Check, if the element "SortPosition" is available in the DataSet (MODULE)
                testDataSet.Tables["MODULE"].Columns.Remove("SORTPOSITION");
                // With SORTPOSITION removed the module still builds, and SortPosition falls back
                // to 0.
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.AreEqual(0,tstAppModule.SortPosition, "SortPosition-Property liefert den falschen Wert");

                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                expectionTriggered = false;
                try
                {
                    testDataSet.Tables["MODULE"].Rows[0]["SORTPOSITION"] = DBNull.Value;
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail( "Tabelle-MODULE > Spalte-SORTPOSITION > nicht vom Typ-string" );
                }
                catch( Exception ex )
                {
                    expectionTriggered = true;
                    FE_ErrorException ex1 = ex as FE_ErrorException;
                    // The caught exception is compared with an expected Error carrying code 36,
                    // the constructor's code for a SORTPOSITION value that is not a string.
                    ErrorTestFramework.TestError( ex1, new Error( 36, 1, 36 ) );
                }
                Assert.IsTrue( expectionTriggered,"Keine exception ausgelöst");

                expectionTriggered = false;
                try
                {
                    // Reuses the data set from the DBNull case with text int.TryParse rejects.
                    testDataSet.Tables["MODULE"].Rows[0]["SORTPOSITION"] = "WrongIntValue";
                    fc = new FileContainerStubTemplateAdvanced( testDataSet );
                    tstAppModule = new BaseAppModule( fc, countryCode );
                    Assert.Fail( "Tabelle-MODULE > Spalte-SORTPOSITION > nicht konvertierbar in Typ-int" );
                }
                catch( Exception ex )
                {
                    expectionTriggered = true;
                    FE_ErrorException ex1 = ex as FE_ErrorException;
                    // Code 37 is the constructor's code for SORTPOSITION text that int.TryParse
                    // rejects.
                    ErrorTestFramework.TestError( ex1, new Error( 37, 1, 36 ) );
                }
                Assert.IsTrue( expectionTriggered, "Keine exception ausgelöst" );

                //Check for correct output of the property
                testDataSet = BaseObject.BaseObjectTest.GenerateTestDataSet();
                extendTestDataSet( testDataSet );
                // "3" and then "54321" must parse back to the ints 3 and 54321.
                testDataSet.Tables["MODULE"].Rows[0]["SORTPOSITION"] = "3";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.AreEqual(3, tstAppModule.SortPosition, "SortPosition-Property liefert den falschen Wert");

                testDataSet.Tables["MODULE"].Rows[0]["SORTPOSITION"] = "54321";
                fc = new FileContainerStubTemplateAdvanced( testDataSet );
                tstAppModule = new BaseAppModule( fc, countryCode );
                Assert.AreEqual( 54321, tstAppModule.SortPosition, "SortPosition-Property liefert den falschen Wert" );
            }
        }

#endregion

        /*********************************************************
         * geschützte Methoden (protected)
         *********************************************************/
        #region sonstige private Methoden

        #endregion


        /*********************************************************
         * private Methoden
         *********************************************************/
        #region private Methoden



        #endregion

        /*********************************************************
        * Ereignishandler
        *********************************************************/
        #region Ereignishandler



        #endregion
       
        #region Error-Deklaration / ErrorMessage-Deklaration

        /// <summary>
        /// Errorhandling
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 36);

        #endregion

    }
}
