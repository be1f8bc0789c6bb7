/*
 * Klasse zum Darstellen von einem PassiveText
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Windows;

using NUnit.Framework;

using Cyvofen.Fmsc.Projects.Data.Items;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;



namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    /// <summary>
    /// PassiveText is one row of the "PassiveTexts" table, made of five columns: bind index, bind
    /// table name, ID, text and original text. Each column is a DataItemElement that is registered
    /// in the inherited _pItemsList and read or written through a typed property. There are three
    /// ways to build one. The default constructor gives blank values. The owner/base-text
    /// constructor binds the text to an owner item and copies the base text's ID and text into the
    /// original-text column. The third constructor adopts stored elements by column name and throws
    /// if any column is missing. Before an update, a text built from an owner copies the owner's
    /// current index and table name again while its own Index is still 0. The nested NUnit fixture
    /// checks each constructor's elements, their names, values and list membership, and the
    /// property round trips.
    /// </summary>
    public class PassiveText : DataItem, iPassiveText
    {
        /* Standard-ErrorHandling --> Lib: CyvofenCoreLib  -->  Klasse: PassiveText */
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

		/// <summary>
		/// Every constructor assigns this name to _pTableName as its last step, so each instance
		/// reports this table whichever constructor built it.
		/// </summary>
		public static readonly string Table_Name = "PassiveTexts";

        /// <summary>
        /// These names are used twice: as the Name given to each DataItemElement the class creates,
        /// and as the keys the third constructor matches incoming elements against. If one of them
        /// is renamed, stored elements carrying the old name no longer match, and that constructor
        /// throws.
        /// </summary>
        private static string _ColumnName_BindIndex = "BIND_INDEX";
        private static string _ColumnName_BindTableName = "BIND_TABLE_NAME";
        private static string ColumnName_ID = "ID";
		/// <summary>
		/// Unlike the bind and ID column names, the two text column names are public, so code
		/// outside the class can name these columns.
		/// </summary>
		public static string ColumnName_TEXT = "TEXT";
		public static string ColumnName_TEXT_ORIGINAL = "TEXT_ORIGINAL";



        /// <summary>
        /// Each of these fields refers to the same object that was added to _pItemsList. Setting a
        /// property therefore changes the entry held in that list, not a separate copy.
        /// </summary>
        private DataItemElement _ItemBindIndex;
        private DataItemElement _ItemBindTableName;
        private DataItemElement _ItemID;
		private DataItemElement _ItemText;
		private DataItemElement _ItemTextOriginal;



        /// <summary>
        /// Only the owner/base-text constructor sets these two fields. Instances from the other two
        /// constructors keep them null, and UpdateHelperPre_This checks _MyOwner for null before it
        /// reads the owner.
        /// </summary>
        private iDataItem _MyOwner;
        private iBaseText _MyBaseText;


        /// <summary>
        /// This instance field initializer runs before any constructor body, and in C# also before
        /// the base constructor call. _pEC is therefore ready when the null checks and the
        /// initialization check throw. Each instance creates its own ErrorConfig from the one
        /// static stream.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 97);



		/// <summary>
		/// Builds a blank row. BIND_INDEX starts at 0 and the four string columns start as empty
		/// strings. No owner or base text is stored, so UpdateHelperPre_This never refreshes the
		/// binding for an instance built this way.
		/// </summary>
		public PassiveText()
        {
            _ItemBindIndex = new DataItemElement(_ColumnName_BindIndex, 0);
            _ItemBindTableName = new DataItemElement(_ColumnName_BindTableName, "");
            _ItemID = new DataItemElement(ColumnName_ID, "");
			_ItemText = new DataItemElement(ColumnName_TEXT, "");
			_ItemTextOriginal = new DataItemElement(ColumnName_TEXT_ORIGINAL, "");

            // The elements go into _pItemsList in the same order the owner/base-text constructor
            // uses: bind index, bind table name, ID, text, original text.
            _pItemsList.Add(_ItemBindIndex);
            _pItemsList.Add(_ItemBindTableName);
            _pItemsList.Add(_ItemID);
			_pItemsList.Add(_ItemText);
			_pItemsList.Add(_ItemTextOriginal);

			_pTableName = Table_Name;
        }
        
     


        /// <summary>
        /// Both arguments are checked before anything is stored or created, so a null argument
        /// throws before any element is added to _pItemsList. The owner supplies the binding (its
        /// Index and TableName). The base text supplies the ID and the original text.
        /// </summary>
        public PassiveText(iDataItem myOwner, iBaseText myBaseText)
        {
            if (myOwner == null)
            {
                throw new FE_ErrorException(new Error(_pEC, 1, 1)); // ungueltiger null Parameter-1 uebergeben
            }

            if (myBaseText == null)
            {
                throw new FE_ErrorException(new Error(_pEC, 2, 1));  // ungueltiger null Parameter-2 uebergeben
            }


            // Both references are kept so that UpdateHelperPre_This can read the owner's Index and
            // TableName again later.
            this._MyOwner = myOwner;
            this._MyBaseText = myBaseText;

            // The owner's values are read only once here. A later change to the owner shows up in
            // these elements only when UpdateHelperPre_This copies it again.
            _ItemBindIndex = new DataItemElement(_ColumnName_BindIndex, _MyOwner.Index);
            _pItemsList.Add(_ItemBindIndex);

            _ItemBindTableName = new DataItemElement(_ColumnName_BindTableName, _MyOwner.TableName);
            _pItemsList.Add(_ItemBindTableName);

			// The ID and the original text are taken from the base text as they are at this
			// moment. A null Id or Text is stored as is; the tests with untouched stubs do exactly
			// that.
			_ItemID = new DataItemElement(ColumnName_ID, _MyBaseText.Id);
			_pItemsList.Add(_ItemID);

			// TEXT starts empty even though the base text is available. It gets content only
			// through the Text setter.
			_ItemText = new DataItemElement(ColumnName_TEXT, "");
			_pItemsList.Add(_ItemText);

			_ItemTextOriginal = new DataItemElement(ColumnName_TEXT_ORIGINAL, _MyBaseText.Text);
			_pItemsList.Add(_ItemTextOriginal);

			_pTableName = Table_Name;
        }


        /// <summary>
        /// Rebuilds a row from stored elements. The loop walks the _pItemsList left by the base
        /// constructor and keeps, for each of the five column names, the element carrying that
        /// name. For the test array (Index, BIND_INDEX 5, BIND_TABLE_NAME "TestTable", ID, TEXT,
        /// TEXT_ORIGINAL), the Index element matches no name and is skipped, and the other five
        /// fill the fields.
        /// </summary>
        public PassiveText(DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject)
        {
            // Names are compared with string ==, which is exact and case-sensitive. If a name
            // appears twice before all five fields are set, the later element replaces the earlier
            // one.
            foreach (DataItemElement item in this._pItemsList)
            {
                if (item.Name == _ColumnName_BindTableName)
                {
                    this._ItemBindTableName = item;
                }

                else if (item.Name == _ColumnName_BindIndex)
                {
                    this._ItemBindIndex = item;
                }

                else if (item.Name == ColumnName_TEXT)
                {
                    this._ItemText = item;
                }

                else if (item.Name == ColumnName_TEXT_ORIGINAL)
                {
                    this._ItemTextOriginal = item;
                }

                else if (item.Name == ColumnName_ID)
                {
                    this._ItemID = item;
                }

                // The loop stops as soon as all five fields are set, so elements after that point,
                // duplicates included, are never looked at. In the test array this happens at the
                // sixth and last element.
                if (_ItemBindTableName != null && _ItemBindIndex != null && _ItemText != null && _ItemTextOriginal != null && _ItemID != null)
                {
                    break;
                }
            }


            // A missing column throws here. Without this check the field would stay null, and the
            // matching property getter would fail with a NullReferenceException the first time it
            // is used.
            if (_ItemBindTableName == null || _ItemBindIndex == null || _ItemText == null || _ItemTextOriginal == null || _ItemID == null)
            {
                throw new FE_NullPointerException(new Error(_pEC, 1, 2)); // Probleme bei der Initialisierung aufgetreten
            }

			// The table name is set only after the check, so a row that failed the check never
			// gets this far.
			_pTableName = Table_Name;
        }



    /********************************************************/

        public override IUpdateResult UpdateHelperPre_This()
        {
            // A new UpdateResult is returned and nothing is added to it. The method's only effect
            // is the binding refresh below.
            IUpdateResult exitValue = new UpdateResult();

            // The refresh runs only while this text's own Index is still 0 and an owner is known.
            // Example: the owner had Index 0 when this text was built and now has Index 12. This
            // call sets BindIndex to 12, together with the owner's current TableName.
            if (Index == 0 && _MyOwner != null) // wenn ein Update ausgefuehrt wird, bevor die DB den index ermittelt hat...
            {
                // The values are written through the properties, so they land in the same elements
                // that _pItemsList holds.
                BindIndex = _MyOwner.Index;
                BindTableName = _MyOwner.TableName;
            }

            return exitValue;
        }



        /********************************************************/

        /********************************************************/
        /******************* get & set Methoden *****************/
        /********************************************************/
        public int BindIndex
        {
            get
            {
                // The getter casts the stored value to int, so it works only while the element
                // holds a value that this cast accepts. The default constructor stores 0.
                return (int)_ItemBindIndex.Value;
            }

            set
            {
                // The setter writes straight into the element with no checks. UpdateHelperPre_This
                // relies on this setter to refresh the binding.
                _ItemBindIndex.Value = value;
            }
        }


        public string BindTableName
        {
            get
            {
                // This is a reference cast, so a null value in the element is returned as null
                // without an exception.
                return (string)_ItemBindTableName.Value;
            }

            set
            {
                _ItemBindTableName.Value = value;
            }
        }


        public string ID
        {
            get
            {
                // After the owner/base-text constructor, this returns the base text's Id as it was
                // at construction time, even if the base text has changed since.
                return (string)_ItemID.Value;
            }

            set
            {
                _ItemID.Value = value;
            }
        }


        public string Text
        {
            get
            {
                // TEXT is the one column that neither the default constructor nor the
                // owner/base-text constructor fills from outside. This setter is how it gets
                // content.
                return (string)_ItemText.Value;
            }

            set
            {
                _ItemText.Value = value;
            }
        }


        public string Text_Original
        {
            get
            {
                // The owner/base-text constructor fills this from the base text, but the setter
                // still allows it to be overwritten.
                return (string)_ItemTextOriginal.Value;
            }

            set
            {
                _ItemTextOriginal.Value = value;
            }
        }


        /*****************************************************************
         ***********************  NUNit-TEST - CLASS *********************
         *****************************************************************/

        [TestFixture]
        private class PassiveTextTest
        {
            /// <summary>
            /// Used as the owner for the second constructor. The tests set Index and TableName on
            /// it directly, and Id reads and writes the public _ID field.
            /// </summary>
            private class Id_ItemStub : Id_ItemStubTemplate
            {
                public string _ID;

                public override string Id
                {
                    get
                    {
                        return this._ID;
                    }

                    set
                    {
                        this._ID = value;
                    }
                }
            }


            /// <summary>
            /// Used as the base text. Id and Text are read-only and return the public fields, which
            /// the tests set directly. If the tests leave them untouched, both are null, and the
            /// second constructor then stores null for ID and TEXT_ORIGINAL.
            /// </summary>
            private class BaseTextStub : BaseTextStubTemplate
            {
                public string _ID;
                public string _Text;


                public override string Id
                {
                    get
                    {
                        return this._ID;
                    }
                }


                public override string Text
                {
                    get
                    {
                        return this._Text;
                    }
                }
            }


            /// <summary>
            /// An empty subclass whose only job is to provide a project argument for the third
            /// constructor.
            /// </summary>
            private class ProjectStub : ProjectStubTemplate { }




            /// <summary>
            /// The helper checks the element's presence, type and name. The two asserts after it
            /// check the default value 0 and that the element is in _pItemsList.
            /// </summary>
            [Test]
            public void Test_PassiveText_Attribute_ItemBindIndex_with_Constructor_Standard()
            {
                var cut = new PassiveText();
                test_PassiveText_Attribute_ItemBindIndex(cut);
                Assert.AreEqual(0, (int)cut._ItemBindIndex.Value, "Attribute _ItemBindIndex > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemBindIndex, cut._pItemsList, "Attribute _ItemBindIndex > nicht in der Liste _pItemsList vorhanden");
            }


            /// <summary>
            /// The default constructor must leave the bind table name as an empty string, not null,
            /// and the element must be in _pItemsList.
            /// </summary>
            [Test]
            public void Test_PassiveText_Attribute_ItemBindTableName_with_Constructor_Standard()
            {
                var cut = new PassiveText();
                test_PassiveText_Attribute_ItemBindTableName(cut);
                Assert.AreEqual(String.Empty, (String)cut._ItemBindTableName.Value, "Attribute _ItemBindTableName > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemBindTableName, cut._pItemsList, "Attribute _ItemBindTableName > muss in der Liste _pItemsList vorhanden sein");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemId_with_Constructor_Standard()
            {
                var cut = new PassiveText();
                test_PassiveText_Attribute_ItemId(cut);
                Assert.AreEqual(String.Empty, (String)cut._ItemID.Value, "Attribute _ItemId > DataItemElement-Constructor Überabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemID, cut._pItemsList, "Attribute _ItemId > nicht in der Liste _pItemsList vorhanden");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemText_with_Constructor_Standard()
            {
                var cut = new PassiveText();
                test_PassiveText_Attribute_ItemText(cut);
                Assert.AreEqual(String.Empty, (String)cut._ItemText.Value, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemText, cut._pItemsList, "Attribute _ItemId > muss in der Liste _pItemsList vorhanden sein");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemTextOriginal_with_Constructor_Standard()
            {
                var cut = new PassiveText();
                test_PassiveText_Attribute_ItemTextOriginal(cut);
                Assert.AreEqual(String.Empty, (String)cut._ItemTextOriginal.Value, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemTextOriginal, cut._pItemsList, "Attribute _ItemTextOriginal > nicht in der Liste _pItemsList vorhanden sein");
            }






            /// <summary>
            /// Each null argument must throw FE_ErrorException. If no exception is thrown,
            /// Assert.Fail raises NUnit's assertion exception, which the FE_ErrorException catch
            /// does not catch, so the test fails.
            /// </summary>
            [Test]
            public void Test_PassiveText_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                var stub_Id_Item = new Id_ItemStub();
                PassiveText cut;


                try
                {
                    cut = new PassiveText(null, stub_BaseText);
                    Assert.Fail("Exception erwartet: null-Pointer auf Übergabe-Parameter-1 > ungültig");
                }
                catch (FE_ErrorException e)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(e, "FE_ErrorException erwartet");
                }


                try
                {
                    cut = new PassiveText(stub_Id_Item, null);
                    Assert.Fail("Exception erwartet: null-Pointer auf Übergabe-Parameter-2 > ungültig");
                }
                catch (FE_ErrorException e)
                {
                    Assert.IsInstanceOf<FE_ErrorException>(e, "FE_ErrorException erwartet");
                }


                // The last two constructions check that both arguments were stored in their
                // fields.
                cut = new PassiveText(stub_Id_Item, stub_BaseText);
                Assert.IsNotNull(cut._MyOwner, "Aufruf von PassiveText > Übergabe-Parameter-1 wurde nicht klassen-lokal gesichert");

                cut = new PassiveText(stub_Id_Item, stub_BaseText);
                Assert.IsNotNull(cut._MyBaseText, "Aufruf von PassiveText > Übergabe-Parameter-2 wurde nicht klassen-lokal gesichert");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemBindIndex_with_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();
                // 99 differs from the default 0, so a match shows the value came from the owner.
                stub_Id_Item.Index = 99;

                var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                test_PassiveText_Attribute_ItemBindIndex(cut);
                Assert.AreEqual(stub_Id_Item.Index, (int)cut._ItemBindIndex.Value, "Attribute _ItemBindIndex > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemBindIndex, cut._pItemsList, "Attribute _ItemBindIndex > nicht in der Liste _pItemsList vorhanden");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemBindTableName_with_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                test_PassiveText_Attribute_ItemBindTableName(cut);
                // The expected value is whatever TableName the fresh stub reports. The test checks
                // only that the value passes through unchanged.
                Assert.AreEqual(stub_Id_Item.TableName, (String)cut._ItemBindTableName.Value, "Attribute _ItemBindTableName > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemId_with_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                test_PassiveText_Attribute_ItemId(cut);
                // The stub's _ID was never set, so this compares null with null. It still confirms
                // the value is copied from the base text.
                Assert.AreEqual(cut._MyBaseText.Id, (String)cut._ItemID.Value, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemID, cut._pItemsList, "Attribute _ItemId > nicht in der Liste _pItemsList vorhanden");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemText_with_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                test_PassiveText_Attribute_ItemText(cut);
                Assert.AreEqual(String.Empty, (String)cut._ItemText.Value, "Attribute _ItemText > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemText, cut._pItemsList, "Attribute _ItemText > nicht in der Liste _pItemsList vorhanden sein");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemTextOriginal_with_Constructor_Two()
            {
                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                test_PassiveText_Attribute_ItemTextOriginal(cut);
                // The stub's _Text is also unset here, so TEXT_ORIGINAL must equal the base text's
                // null Text.
                Assert.AreEqual(cut._MyBaseText.Text, (String)cut._ItemTextOriginal.Value, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(cut._ItemTextOriginal, cut._pItemsList, "Attribute _ItemTextOriginal > muss in der Liste _pItemsList vorhanden sein");
            }




            [Test]
            public void Test_PassiveText_Attribute_ItemBindIndex_with_Constructor_Three()
            {
                // The array holds one element per column, plus the Index element, which the
                // constructor's loop matches with no name and skips.
                DataItemElement[] stub_Init = { 
                                              new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                                              new DataItemElement(_ColumnName_BindIndex, 5),
                                              new DataItemElement(_ColumnName_BindTableName, "TestTable"),
                                              new DataItemElement(ColumnName_ID, "Cyvofen_Id_Test+Sub"),
                                              new DataItemElement(ColumnName_TEXT, String.Empty),
											  new DataItemElement(ColumnName_TEXT_ORIGINAL, "TestText")
                                              };
                ProjectStub stub_Project = new ProjectStub();

                var cut = new PassiveText(stub_Init, stub_Project);
                test_PassiveText_Attribute_ItemBindIndex(cut);
                // 5 is the value given to the BIND_INDEX element in the array, so the adopted
                // element must be that exact one.
                Assert.AreEqual(5, (int)cut._ItemBindIndex.Value, "Attribute _ItemBindIndex > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemBindTableName_with_Constructor_Three()
            {
                DataItemElement[] stub_Init = { 
                                              new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                                              new DataItemElement(_ColumnName_BindIndex, 5),
                                              new DataItemElement(_ColumnName_BindTableName, "TestTable"),
                                              new DataItemElement(ColumnName_ID, "Cyvofen_Id_Test+Sub"),
                                              new DataItemElement(ColumnName_TEXT, String.Empty),
											  new DataItemElement(ColumnName_TEXT_ORIGINAL, "TestText")
                                              };
                ProjectStub stub_Project = new ProjectStub();

                var cut = new PassiveText(stub_Init, stub_Project);
                test_PassiveText_Attribute_ItemBindTableName(cut);
                Assert.AreEqual("TestTable", (String)cut._ItemBindTableName.Value, "Attribute _ItemBindTableName > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemId_with_Constructor_Three()
            {
                DataItemElement[] stub_Init = { 
                                              new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                                              new DataItemElement(_ColumnName_BindIndex, 5),
                                              new DataItemElement(_ColumnName_BindTableName, "TestTable"),
                                              new DataItemElement(ColumnName_ID, "Cyvofen_Id_Test+Sub"),
                                              new DataItemElement(ColumnName_TEXT, String.Empty),
											  new DataItemElement(ColumnName_TEXT_ORIGINAL, "TestText")
                                              };
                ProjectStub stub_Project = new ProjectStub();

                var cut = new PassiveText(stub_Init, stub_Project);
                test_PassiveText_Attribute_ItemId(cut);
                Assert.AreEqual("Cyvofen_Id_Test+Sub", (String)cut._ItemID.Value, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemText_with_Constructor_Three()
            {
                DataItemElement[] stub_Init = { 
                                              new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                                              new DataItemElement(_ColumnName_BindIndex, 5),
                                              new DataItemElement(_ColumnName_BindTableName, "TestTable"),
                                              new DataItemElement(ColumnName_ID, "Cyvofen_Id_Test+Sub"),
                                              new DataItemElement(ColumnName_TEXT, String.Empty),
											  new DataItemElement(ColumnName_TEXT_ORIGINAL, "TestText")
                                              };
                ProjectStub stub_Project = new ProjectStub();

                var cut = new PassiveText(stub_Init, stub_Project);
                test_PassiveText_Attribute_ItemText(cut);
                // TEXT was given String.Empty in the array, so the adopted element must still hold
                // it.
                Assert.AreEqual(String.Empty, (String)cut._ItemText.Value, "Attribute _Item Text > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }


            [Test]
            public void Test_PassiveText_Attribute_ItemTextOriginal_with_Constructor_Three()
            {
                DataItemElement[] stub_Init = { 
                                              new DataItemElement(iDataItem_statics.ColumnName_Index, 0),
                                              new DataItemElement(_ColumnName_BindIndex, 5),
                                              new DataItemElement(_ColumnName_BindTableName, "TestTable"),
                                              new DataItemElement(ColumnName_ID, "Cyvofen_Id_Test+Sub"),
                                              new DataItemElement(ColumnName_TEXT, String.Empty),
											  new DataItemElement(ColumnName_TEXT_ORIGINAL, "TestText")
                                              };
                ProjectStub stub_Project = new ProjectStub();

                var cut = new PassiveText(stub_Init, stub_Project);
                test_PassiveText_Attribute_ItemTextOriginal(cut);
                Assert.AreEqual("TestText", (String)cut._ItemTextOriginal.Value, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
            }





            [Test]
            public void Test_PassiveText_BindIndex()
            {
                // Values 5, 8 and 33 are each passed through a new instance's owner and then
                // through the setter of one shared instance.
                List<int> stubList_Int = new List<int>();
                stubList_Int.Add(5);
                stubList_Int.Add(8);
                stubList_Int.Add(33);

                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();


                foreach (int currentValue in stubList_Int)
                {
                    stub_Id_Item.Index = currentValue;
                    // A new instance is built for each value because the owner's Index is read
                    // only in the constructor.
                    var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                    Assert.AreEqual(currentValue, cut.BindIndex, "Der Index des Owners entspricht nicht dem BindIndex des PassiveText");
                }


                // One instance is reused, and each set overwrites the previous value: 5, then 8,
                // then 33 must each be read back directly from the element.
                var cut2 = new PassiveText(stub_Id_Item, stub_BaseText);

                foreach (int currentValue in stubList_Int)
                {
                    cut2.BindIndex = currentValue;
                    Assert.AreEqual(currentValue, (int)cut2._ItemBindIndex.Value, "Der gesetzte BindIndex wird nicht richtig klassen-lokal gesichert");
                }                
            }



            [Test]
            public void Test_PassiveText_BindTableName()
            {
                List<String> stubList_Strings = new List<string>();
                stubList_Strings.Add("TableName123");
                stubList_Strings.Add("TableNameAbC");
                stubList_Strings.Add("TableNameTest");

                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                foreach (String currentValue in stubList_Strings)
                {
                    // Changing the owner's TableName before each construction shows that the
                    // constructor copies whatever value the owner holds at that moment.
                    stub_Id_Item.TableName = currentValue;
                    var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                    Assert.AreEqual(currentValue, cut.BindTableName, "Der TableName des Owners entspricht nicht dem BindTableName des PassiveText");
                }


                var cut2 = new PassiveText(stub_Id_Item, stub_BaseText);

                foreach (String currentValue in stubList_Strings)
                {
                    cut2.BindTableName = currentValue;
                    Assert.AreEqual(currentValue, (String)cut2._ItemBindTableName.Value, "Der gesetzte BindTableName wird nicht richtig klassen-lokal gesichtert");
                }               
            }



            [Test]
            public void Test_PassiveText_Id()
            {
                List<String> stubList_Strings = new List<string>();
                stubList_Strings.Add("Cyvofen_Id_TestId_erste_Test+Ideines_Subitems+zweitesSubitem");
                stubList_Strings.Add("Cyvofen_Id_TestId_2222222_Test+Ideines2_Subitems2+2zweitesSubitem2");

                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                foreach (String currentValue in stubList_Strings)
                {
                    // Only the base text's _ID changes between iterations. Each new instance must
                    // report it through the ID property.
                    stub_BaseText._ID = currentValue;
                    var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                    Assert.AreEqual(currentValue, cut.ID, "Die ID die der PassiveText meldet entspricht nicht der ID des BaseText Objekts");
                }


                var cut2 = new PassiveText(stub_Id_Item, stub_BaseText);

                foreach (String currentValue in stubList_Strings)
                {
                    // The ID setter must put each string into _ItemID itself, the same element
                    // that is held in _pItemsList.
                    cut2.ID = currentValue;
                    Assert.AreEqual(currentValue, (String)cut2._ItemID.Value, "Die gesetzte ID wird nicht richtig klassen-lokal gesichert");
                }
            }



            [Test]
            public void Test_PassiveText_TextOriginal()
            {
                List<String> stub_Texts = new List<string>();
                stub_Texts.Add("MEssageFromthebase Object ");
                stub_Texts.Add("dfasdkjfasoid984uf q8u4fuidjfgan7 486zrvjhyy 8sf");
                stub_Texts.Add("afnr 7894hu3nerf uvxc 98743uimvcj 97zugfdj 987z5u4htr h 587587huhf rn qp4r89f");

                var stub_BaseText = new BaseTextStub();
                Id_ItemStub stub_Id_Item = new Id_ItemStub();

                foreach (String currentValue in stub_Texts)
                {
                    // The text is set on the base text before construction, because TEXT_ORIGINAL
                    // is copied only by the constructor.
                    stub_BaseText._Text = currentValue;
                    var cut = new PassiveText(stub_Id_Item, stub_BaseText);
                    Assert.AreEqual(currentValue, cut.Text_Original, "Der Text den der PassivePort liefert entspricht nicht dem Text aus dem BaseText");
                }
            }



            /* Test Methoden-Kapsel uWert */

            private void test_PassiveText_Attribute_ItemBindIndex(PassiveText cut)
            {
                // These checks are shared by all constructor variants: the element exists, has the
                // right type and carries its column name. Each caller checks the value, since the
                // expected value depends on the constructor.
                Assert.IsNotNull(cut._ItemBindIndex, "Attribute _ItemBindIndex > darf nicht null sein");
                Assert.IsInstanceOf<DataItemElement>(cut._ItemBindIndex, "Attribute _ItemBindIndex > muss vom Typ DataItemElement sein");
                Assert.AreEqual(_ColumnName_BindIndex, cut._ItemBindIndex.Name, "Attribute _ItemBindIndex > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
            }


            private void test_PassiveText_Attribute_ItemBindTableName(PassiveText cut)
            {
                // The bind table name element must carry BIND_TABLE_NAME, the name the third
                // constructor matches on.
                Assert.IsNotNull(cut._ItemBindTableName, "Attribute _ItemBindTableName > darf nicht null sein");
                Assert.IsInstanceOf<DataItemElement>(cut._ItemBindTableName, "Attribute _ItemBindTableName > muss vom Typ DataItemElement sein");
                Assert.AreEqual(_ColumnName_BindTableName, cut._ItemBindTableName.Name, "Attribute _ItemBindTableName > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
            }


            private void test_PassiveText_Attribute_ItemId(PassiveText cut)
            {
                // The ID element must carry the ID column name. A wrong name would stop the third
                // constructor from adopting a stored ID.
                Assert.IsNotNull(cut._ItemID, "Attribute _ItemId > darf nicht null sein");
                Assert.IsInstanceOf<DataItemElement>(cut._ItemID, "Attribute _ItemId > muss vom Typ DataItemElement sein");
                Assert.AreEqual(ColumnName_ID, cut._ItemID.Name, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
            }


            private void test_PassiveText_Attribute_ItemText(PassiveText cut)
            {
                // TEXT is checked the same way, against its public column-name constant.
                Assert.IsNotNull(cut._ItemText, "Attribute _ItemId > darf nicht null sein");
                Assert.IsInstanceOf<DataItemElement>(cut._ItemText, "Attribute _ItemId > muss vom Typ DataItemElement sein");
                Assert.AreEqual(ColumnName_TEXT, cut._ItemText.Name, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
            }


			private void test_PassiveText_Attribute_ItemTextOriginal(PassiveText cut)
			{
				// Same checks for TEXT_ORIGINAL, using its public column-name constant.
				Assert.IsNotNull(cut._ItemTextOriginal, "Attribute _ItemTextOriginal > darf nicht null sein");
				Assert.IsInstanceOf<DataItemElement>(cut._ItemTextOriginal, "Attribute _ItemTextOriginal > muss vom Typ DataItemElement sein");
				Assert.AreEqual(ColumnName_TEXT_ORIGINAL, cut._ItemTextOriginal.Name, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
			}
        }
    }
}
