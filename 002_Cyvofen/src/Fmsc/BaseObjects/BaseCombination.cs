namespace Cyvofen.Fmsc.BaseObjects
{
    using System;
    using System.Data;
    using System.IO;
    using System.Collections.Generic;
    using Core.Errorhandling;
    using Core.FileContainer;
    using Core.Interfaces;
    using System.Reflection;
    using NUnit.Framework;

    /// <summary>
    /// Darstellung der im Tabelle-Combination der Definitions-DataSet enthaltenen Objekte in Objektform.
    /// </summary>
    public class BaseCombination : BaseObject, IBaseCombination
    {
        /// <summary>
        /// Zuweisung der Configs für das lokale Errorhandling.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig( errStream, "CallaTia", 115 );
        /// <summary>
        /// Static initializers run before instance field initializers, so this stream is already
        /// set when _pEC is built even though it is declared below it; it is null if no resource of
        /// that name is embedded.
        /// </summary>
        private static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream( "Cyvofen.Fmsc.ErrTxt_CallaTia.xml" );

        /// <summary>
        /// Hilfsklasse f. lokale Tests.
        /// </summary>
        [TestFixture]
        private class BaseCombinationTest
        {
            /// <summary>
            /// Erweitert den übergebenen DataSet um eine gültigen Datensatz in der Tabelle-Image.
            /// </summary>
            /// <param name="testDataSet"></param>
            private void extendTestDataSet(DataSet testDataSet)
            {
                // Assumes GenerateTestDataSet supplies an IMAGE table whose columns are, in order,
                // Id, Name, Width, Height, the two frame counts and Frame_Offset; a different
                // column count or order makes Rows.Add throw or fill the wrong columns.
                DataTable dt = testDataSet.Tables[ "IMAGE" ];
                //das Icon für die Available&Passive-Ansicht
                dt.Rows.Add( new Object[] {
                    "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView",//Id
                    "image_icon.png",//Name
                    "600",//Width
                    "400",//Height
                    "6",//Num_Horizontal_Frames
                    "4",//Num_Vertical_Frames
                    0 } );//Frame_Offset])
            }
            
            /// <summary>
            /// Lokaler Test sota die Korrektheit der Icon-Property für ein Object des Typs "BaseCombination".
            /// </summary>
            [Test]
            public void Test_BaseCombination_Icon()
            {
                //Vorbereitung
                string countryCode = "en";
                // Declared outside the try blocks so each case can reassign it; every case builds
                // a new container from a fresh data set.
                FileContainerStubTemplateAdvanced fileContainer = null;
                // Each case below starts from a fresh data set because the previous case changed
                // the shared one.
                DataSet testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                BaseCombination testBaseCrossConnectorComplex = null;
                
                //- erzeugt es mtl. FE_ErrorException (da Tabelle-Image fehlt)
                try
                {
                    // Without an IMAGE table the constructor must fail with error 1.
                    testDataSet1.Tables.Remove( "IMAGE" );
                    //erzeuge neuen FC mit dem DataSet
                    fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                    testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                    // Reached only if the constructor did not throw; Assert.Fail raises its own
                    // exception, which the catch below then rejects as not being an
                    // FE_ErrorException.
                    Assert.Fail( "Tabelle-IMAGE > nicht vorhanden" );
                }
                catch ( Exception e )
                {
                    // Any other exception type, including a NullReferenceException from the base
                    // constructor, fails the test here.
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), e, "FE_ErrorException erwartet" );
                }

                //- erzeugt es mtl. FE_ErrorException (da Tabelle-IMAGE > Spalte-ID nicht vorhanden)
                testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // Without the ID column the constructor must fail with error 2.
                try
                {
                    // Removing ID leaves the table in place, so this checks the column check on
                    // its own.
                    testDataSet1.Tables[ "IMAGE" ].Columns.Remove( "ID" );
                    //erzeuge neuen FC mit dem DataSet
                    fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                    testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                    Assert.Fail( "Tabelle-IMAGE > Spalte-ID > nicht vorhanden" );
                }
                catch ( Exception e )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), e, "FE_ErrorException erwartet" );
                }

                //- erzeugt es mtl. FE_ErrorException (da Tabelle-IMAGE > Spalte-ID > Rows[0]["ID"] - DBNUll ist)
                testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // A DBNull id has a type other than string, so the constructor's type check raises
                // error 3.
                try
                {
                    // Assumes GenerateTestDataSet returns at least one row in IMAGE.
                    testDataSet1.Tables[ "IMAGE" ].Rows[ 0 ][ "ID" ] = DBNull.Value;
                    //erzeuge neuen FC mit dem DataSet
                    fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                    testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                    Assert.Fail( "Tabelle-IMAGE > Spalte-ID > ist vom Typ-DBNUll" );
                }
                catch ( Exception e )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), e, "FE_ErrorException erwartet" );
                }

                //- erzeugt es mtl. FE_ErrorException (da Tabelle-IMAGE > Spalte-ID nicht vom Typ-string ist (entspricht Layout.xsd)
                testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // The column is re-added as int, so every existing row gets DBNull and row 0 gets
                // the int 0; either way the first row read fails the string check.
                try
                {
                    testDataSet1.Tables[ "IMAGE" ].Columns.Remove( "ID" );
                    testDataSet1.Tables[ "IMAGE" ].Columns.Add( "ID" , typeof( int ) );
                    //sicherstellen, dass es mindestens eine int-Id gibt
                    testDataSet1.Tables[ "IMAGE" ].Rows[ 0 ][ "ID" ] = 0;
                    //erzeuge neuen FC mit dem DataSet
                    fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                    testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                    Assert.Fail( "Tabelle-IMAGE > Spalte-ID > ist nicht vom Typ-string" );
                }
                catch ( Exception e )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), e, "FE_ErrorException erwartet" );
                }


                //- erzeugt es mtl. FE_ErrorException (da die gesuchte Id für das Icon nicht gefunden werden konnte)
                testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // A string id that does not match the icon id passes the type check but leaves
                // _Icon null, so error 4 is expected, as long as no other row holds the icon id.
                try
                {
                    //Image.Id setzen
                    testDataSet1.Tables[ "IMAGE" ].Rows[ 0 ][ "ID" ] = "wrongImageIconId";
                    //erzeuge neuen FC mit dem DataSet
                    fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                    testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                    Assert.Fail( "Tabelle-IMAGE > Spalte-ID > die gesuchte Id für das Icon wurde nicht gefunden" );
                }
                catch ( Exception e )
                {
                    Assert.IsInstanceOf( typeof( FE_ErrorException ), e, "FE_ErroException erwartet" );
                }

                //- mit gültiger Icon-Id (erwarte Icon)
                testDataSet1 = BaseObject.BaseObjectTest.GenerateTestDataSet();
                // Adds a row with the exact icon id the constructor looks for; the existing rows
                // must still hold string ids or the type check throws first.
                extendTestDataSet( testDataSet1 );//fügt neue Zeile hinzu.
                fileContainer = new FileContainerStubTemplateAdvanced( testDataSet1 );
                testBaseCrossConnectorComplex = new BaseCombination( fileContainer, countryCode );
                // Icon is set in the constructor, so a null here means the matching row was not
                // found.
                Assert.IsNotNull( testBaseCrossConnectorComplex.Icon, "Das Icon für die Available & Passive-View konnte nicht gefunden werden" );
                Assert.AreEqual( testBaseCrossConnectorComplex.Icon.Id, "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView", "Es wurde höchstwahrscheinlich das falsche Icon ermittelt" );                
            }

        }//end-class-"BaseCombinationTest"

        /// <summary>
        /// Verweis auf das unter diversen Views der TrainCompositions als Icon dargestelltes Image
        /// </summary>
        public iBaseImage Icon
        {
            // Never null after construction, because the constructor throws when no icon row is
            // found.
            get { return _Icon; }
        }
        BaseImage _Icon;


        /// <summary>
        /// Constructor der Klasse.<br/>
        /// Ermittelt aus der Tabelle-IMAGE das Icon für die Available&amp;Passive-Ansicht. Fehlt die Tabelle, die Spalte-ID,
        /// ist eine Id nicht vom Typ-string oder wird kein Icon gefunden, wird eine FE_ErrorException geworfen.
        /// </summary>
        /// <param name="fileContainer"></param>
        /// <param name="countryCode"></param>
        public BaseCombination(iFileContainer fileContainer, string countryCode)
            : base(fileContainer, countryCode)
        {
            // Missing table, missing column, a non-string id and no matching row each throw an
            // FE_ErrorException with its own error number, 1 to 4, and the table and column names
            // as arguments.
            if (_pDataSet.Tables.Contains("IMAGE"))
            {
                if (_pDataSet.Tables["IMAGE"].Columns.Contains("ID"))
                {
                    BaseImage tmpBaseImage;
                    // Every row is checked, not just until the first match, so a non-string id in
                    // any row throws even after the icon was found.
                    foreach (DataRow row in _pDataSet.Tables["IMAGE"].Rows)
                    {
                        // An exact type test: DBNull, an int id, or any other non-string value
                        // hits error 3.
                        if (row["ID"].GetType() == typeof(string))
                        {
                            // Ordinal, case-sensitive comparison; if several rows have this id,
                            // the last one wins.
                            if ((string)row["ID"] == "Cyvofen_Id_Image_Icon_ForAvailableAndPassiveView")
                            {
                                tmpBaseImage = new BaseImage(this, row, this._pFileContainer);
                                _Icon = tmpBaseImage;
                            }
                        }
                        else
                        {
                            throw new FE_ErrorException( new Error ( _pEC, 3, 1, new List<string> { "IMAGE", "ID"}));
                        }
                    }
                    // Also true for an empty IMAGE table, which therefore fails with error 4.
                    if (_Icon == null)
                    {
                        throw new FE_ErrorException( new Error ( _pEC, 4, 1, new List<string> { "IMAGE" } ) ); //kein Icon für die AvailableAndPassive-View gefunden
                    }
                }
                else
                {
                    throw new FE_ErrorException( new Error ( _pEC,  2, 1, new List<string> { "IMAGE", "ID" } ) ); ;//Tabelle existiert, Spalte nicht... interessant
                }
            }
            else
            {
                throw new FE_ErrorException( new Error ( _pEC,  1, 1, new List<string> { "IMAGE" } ) );//Keine IMAGE-Tabelle vorhanden
            }
        }
    }
}
