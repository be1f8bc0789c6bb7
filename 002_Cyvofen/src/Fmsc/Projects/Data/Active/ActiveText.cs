/*
 * Wraps one text as a PositionItem whose nine values (fix position, formatted text, id, layout,
 * read-only, show trigger and its original, text and its original) are DataItemElement entries
 * kept in the base item list under the table "ActiveTexts". There are three ways to build one:
 * copy from an owner plus a base text, use empty defaults with a given alignment, or adopt stored
 * elements by matching their column names. The typed properties read and write those same element
 * objects, so every change lands in the item list. UpdateHelperPre_This rebuilds the formatted
 * text through the bound project when something has changed. While the index is zero it also moves
 * the text relative to its owner and picks the bind target. A nested NUnit fixture checks the
 * owner-based constructor.
 */
using System;
using System.Linq;
using System.Reflection;

using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Projects.Data.Items;

using System.Windows;
using System.Windows.Media;

using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Active
{
    /// <summary>
    /// Each _Item field below refers to the same DataItemElement instance that sits in _pItemsList,
    /// so a property setter changes the stored row value directly.
    /// </summary>
    public class ActiveText : PositionItem, iActiveText
    {
        #region Elements

        /// <summary>
        /// Both FIX_POSITION constants hold the same string. The constructors and the name matching
        /// use the private one, so the two must stay equal for stored rows to be recognised.
        /// </summary>
        private DataItemElement _ItemFixPosition;
        private static readonly string _ColumnName_FIX_POSITION = "FIX_POSITION";
        public static readonly string ColumnName_FIX_POSITION = "FIX_POSITION";

        private DataItemElement _ItemFormattedText;
        public static readonly string ColumnName_FORMATTEDTEXT = "FORMATTED_TEXT";

        private DataItemElement _ItemId;
        public static readonly string ColumnName_ID = "ID";

        private DataItemElement _ItemLayout;
        private static readonly string _ColumnName_LAYOUT = "LAYOUT";

        private DataItemElement _ItemReadOnly;
        public static readonly string ColumnName_READ_ONLY = "READ_ONLY";

        /// <summary>
        /// ShowTrigger holds a bool, while ShowTriggerOriginal below holds the string taken from
        /// the base text; the two are not interchangeable.
        /// </summary>
        private DataItemElement _ItemShowTrigger;
        private static readonly string _ColumnName_SHOW_TRIGGER = "SHOW_TRIGGER";

        private DataItemElement _ItemShowTriggerOriginal;
        private static readonly string _ColumnName_SHOW_TRIGGER_ORIGINAL = "SHOW_TRIGGER_ORIGINAL";

        private DataItemElement _ItemText;
        public static readonly string ColumnName_TEXT = "TEXT";

        private DataItemElement _ItemTextOriginal;
        public static readonly string ColumnName_TEXT_ORIGINAL = "TEXT_ORIGINAL";
        #endregion Elements

        #region Attribute
        /// <summary>
        /// Table name assigned by every constructor, through TableName in the first one and through
        /// _pTableName in the other two.
        /// </summary>
        public static readonly string Table_Name = "ActiveTexts";

        /// <summary>
        /// Fallback alignment, used only while FormattedText is still null; once a formatted text
        /// exists, its own alignment wins.
        /// </summary>
        private TextAlignment _Alignment;
        /// <summary>
        /// When non-null at the first update (index zero), the bind target is a connector with this
        /// id instead of the owner; it is cleared after that step.
        /// </summary>
        private string _BindedTo_ID;

        /// <summary>
        /// Stays null when the alignment or stored-element constructor is used, which skips the
        /// owner-relative step in UpdateHelperPre_This.
        /// </summary>
        private iHasActiveTexts _MyOwner;
        public iHasActiveTexts MyOwner 
        { 
            get { return _MyOwner; } 
        }

        #endregion Attribute


        #region Constructor/Destructor

        /// <summary>
        /// Static, so the embedded resource stream is opened once when the type is first
        /// initialised and shared by every instance's ErrorConfig.
        /// </summary>
        private static System.IO.Stream errStream =
            Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Error configuration that the null checks in the owner-based constructor use to build
        /// their errors.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 105);

        /// <summary>
        /// Copies every value from the base text into new elements and records the owner. Both
        /// arguments are required.
        /// </summary>
        public ActiveText(iHasActiveTexts myOwner, iBaseText myBaseText) : 
            base (typeof(DataItemElement))
        {
            // The checks run before any field is set, so a failed call leaves no half-built owner
            // link.
            if (myOwner == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }
            if (myBaseText == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));
            }
            _MyOwner = myOwner;

            // Goes through the TableName property, whereas the other constructors write
            // _pTableName directly.
            this.TableName = Table_Name;

            _ItemFixPosition = new DataItemElement(_ColumnName_FIX_POSITION, myBaseText.FixPosition);
            this._pItemsList.Add(_ItemFixPosition);


            // Starts as null; UpdateHelperPre_This fills it on the first update, because Index is
            // zero or the status reports changes.
            _ItemFormattedText = new DataItemElement(ColumnName_FORMATTEDTEXT, null);
            this._pItemsList.Add(_ItemFormattedText);

            _ItemId = new DataItemElement(ColumnName_ID, myBaseText.Id);
            this._pItemsList.Add(_ItemId);

            _ItemLayout = new DataItemElement(_ColumnName_LAYOUT, myBaseText.Layout);
            this._pItemsList.Add(_ItemLayout);


            _ItemReadOnly = new DataItemElement(ColumnName_READ_ONLY, myBaseText.ReadOnly);
            this._pItemsList.Add(_ItemReadOnly);

            // The current trigger starts false, while the original keeps the base text's
            // ShowTrigger value.
            _ItemShowTrigger = new DataItemElement(_ColumnName_SHOW_TRIGGER, false);
            this._pItemsList.Add(_ItemShowTrigger);

            _ItemShowTriggerOriginal = new DataItemElement(_ColumnName_SHOW_TRIGGER_ORIGINAL, myBaseText.ShowTrigger);
            this._pItemsList.Add(_ItemShowTriggerOriginal);

            // Text and TextOriginal both start from the base text's Text, so they are equal until
            // Text is edited.
            _ItemText = new DataItemElement(ColumnName_TEXT, myBaseText.Text);
            this._pItemsList.Add(_ItemText);

            _ItemTextOriginal = new DataItemElement(ColumnName_TEXT_ORIGINAL, myBaseText.Text);
            this._pItemsList.Add(_ItemTextOriginal);

            // Reads Position.Value, so the base text must supply a non-null Position. These
            // coordinates are relative to the owner until the first index-zero update adds the
            // owner's offset.
            this.X = myBaseText.Position.Value.X;
            this.Y = myBaseText.Position.Value.Y;

            _Alignment = myBaseText.Alignment;
        }

        /// <summary>
        /// Builds a text with no owner and no base text. Every string starts empty and both flags
        /// start false, except ShowTrigger, which starts true, unlike the owner-based constructor.
        /// </summary>
        public ActiveText(TextAlignment textAlignment) :
            base(typeof(DataItemElement))
        {
            _ItemFixPosition = new DataItemElement(_ColumnName_FIX_POSITION, false);
            _ItemFormattedText = new DataItemElement(ColumnName_FORMATTEDTEXT, null);
            _ItemId = new DataItemElement(ColumnName_ID, "");
            _ItemLayout = new DataItemElement(_ColumnName_LAYOUT, "");
            _ItemReadOnly = new DataItemElement(ColumnName_READ_ONLY, false);
            _ItemShowTrigger = new DataItemElement(_ColumnName_SHOW_TRIGGER, true);
            _ItemShowTriggerOriginal = new DataItemElement(_ColumnName_SHOW_TRIGGER_ORIGINAL, "");
            _ItemText = new DataItemElement(ColumnName_TEXT, "");
            _ItemTextOriginal = new DataItemElement(ColumnName_TEXT_ORIGINAL, "");

            // Elements are added in the same order as in the owner-based constructor, FIX_POSITION
            // first and TEXT_ORIGINAL last.
            this._pItemsList.Add(_ItemFixPosition);
            this._pItemsList.Add(_ItemFormattedText);
            this._pItemsList.Add(_ItemId);
            this._pItemsList.Add(_ItemLayout);
            this._pItemsList.Add(_ItemReadOnly);
            this._pItemsList.Add(_ItemShowTrigger);
            this._pItemsList.Add(_ItemShowTriggerOriginal);
            this._pItemsList.Add(_ItemText);
            this._pItemsList.Add(_ItemTextOriginal);

            // The alignment passed in becomes the fallback for generating the formatted text.
            this._pTableName = Table_Name;
            
            _Alignment = textAlignment;
        }

        /// <summary>
        /// The base constructor fills _pItemsList from initElements. This constructor then finds
        /// each of the nine elements by name. Extra elements with other names are kept in the list
        /// but not mapped to a field.
        /// </summary>
        public ActiveText(DataItemElement[] initElements, Project correspondingProject) :
            base(initElements, correspondingProject, typeof(DataItemElement))
        {
            foreach (DataItemElement element in this._pItemsList)
            {
                // Name checks use exact, case-sensitive string equality.
                if (element.Name == ColumnName_ID)
                {
                    _ItemId = element;
                }
                else if (element.Name == ColumnName_TEXT)
                {
                    _ItemText = element;
                }
                else if (element.Name == ColumnName_TEXT_ORIGINAL)
                {
                    _ItemTextOriginal = element;
                }
                else if (element.Name == _ColumnName_SHOW_TRIGGER)
                {
                    _ItemShowTrigger = element;
                }
                else if (element.Name == _ColumnName_SHOW_TRIGGER_ORIGINAL)
                {
                    _ItemShowTriggerOriginal = element;
                }
                else if (element.Name == ColumnName_READ_ONLY)
                {
                    _ItemReadOnly = element;
                }
                else if (element.Name == _ColumnName_FIX_POSITION)
                {
                    _ItemFixPosition = element;
                }
                else if (element.Name == _ColumnName_LAYOUT)
                {
                    _ItemLayout = element;
                }
                else if (element.Name == ColumnName_FORMATTEDTEXT)
                {
                    _ItemFormattedText = element;
                }

                // The scan stops once all nine fields are set. A duplicate name seen before that
                // point replaces the earlier match: if ID appears twice before LAYOUT, the second
                // ID is kept. Duplicates after the break are ignored.
                if (_ItemId != null && _ItemText != null && _ItemTextOriginal != null && _ItemShowTrigger != null &&
                    _ItemShowTriggerOriginal != null && _ItemReadOnly != null && _ItemFixPosition != null &&
                    _ItemLayout != null && _ItemFormattedText != null)
                {
                    break;
                }
            }
            // A missing name raises ArgumentException naming initElements, so a text built this
            // way always has all nine fields set.
            if (_ItemId == null || _ItemText == null || _ItemTextOriginal == null || _ItemShowTrigger == null ||
                _ItemShowTriggerOriginal == null || _ItemReadOnly == null ||
                _ItemFixPosition == null || _ItemLayout == null || _ItemFormattedText == null)
            {
                throw new ArgumentException("Not all data item elements of the active text were found.", "initElements");
            }
            // _MyOwner stays null here, and _Alignment keeps its default enum value, which is
            // Left.
            this._pTableName = Table_Name;

        }

        #endregion 


        #region Elements

        /// <summary>
        /// Casts with (String): a null value returns null, and a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public String ID
        {
            get { return (String) _ItemId.Value; }
            set { _ItemId.Value = value; }
        }

        public String Text
        {
            get { return (String) _ItemText.Value; }
            set { _ItemText.Value = value; }
        }

        public String Text_Original
        {
            get { return (String) _ItemTextOriginal.Value; }
            set { _ItemTextOriginal.Value = value; }
        }

        /// <summary>
        /// Unboxes directly, so a null or non-bool stored value throws instead of returning false
        /// as ReadOnly does.
        /// </summary>
        public bool ShowTrigger
        {
            get { return (Boolean) _ItemShowTrigger.Value; }
            set { _ItemShowTrigger.Value = value; }
        }

        /// <summary>
        /// A string, not a bool; the alignment constructor sets it to an empty string.
        /// </summary>
        public String ShowTriggerOriginal
        {
            get { return (String) _ItemShowTriggerOriginal.Value; }
            set { _ItemShowTriggerOriginal.Value = value; }
        }

        /// <summary>
        /// An ordinary property with no DataItemElement behind it, so it is not in _pItemsList and
        /// is not part of the stored row.
        /// </summary>
        public String ShowTrigger_Source { get; set; }

        public bool ReadOnly
        {
            // Yields false for a null or non-bool value, for example a stored value that is not a
            // Boolean.
            get { return (_ItemReadOnly.Value is Boolean && (Boolean) _ItemReadOnly.Value); }
            set { _ItemReadOnly.Value = value; }
        }


        public bool FixPosition
        {
            // Same guarded read as ReadOnly: anything but a boxed true gives false.
            get { return (_ItemFixPosition.Value is bool && (bool)_ItemFixPosition.Value); }
            set { _ItemFixPosition.Value = value; }
        }

        public String Layout
        {
            get { return (String) _ItemLayout.Value; }
            set { _ItemLayout.Value = value; }
        }

        /// <summary>
        /// Null until the first qualifying update has generated it; a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public FormattedText FormattedText
        {
            get { return (FormattedText) _ItemFormattedText.Value; }
            set { _ItemFormattedText.Value = value; }
        }

        #endregion Elements





        /// <summary>
        /// Regenerates the display text when needed and, while Index is zero, turns the
        /// owner-relative position into an absolute one and chooses the bind target. RepaintNeeded
        /// is set only when the text is regenerated.
        /// </summary>
        public override IUpdateResult UpdateHelperPre_This()
        {
            var res = new UpdateResult();

            // Regenerates when the status reports changes, when Index is zero, or when the text or
            // layout element itself changed. Other element changes alone do not trigger it.
            if (Status.HasChanges || this.Index == 0 || _ItemText.IsChanged || _ItemLayout.IsChanged)
            {
                TextAlignment alignment;
                // An existing formatted text carries its alignment forward. If the first pass used
                // Center from _Alignment, later passes keep Center from FormattedText even if
                // _Alignment differs.
                if (FormattedText != null)
                {
                    alignment = FormattedText.TextAlignment;
                }
                else
                {
                    alignment = _Alignment;
                }

                // An empty or null ID means there is no base object, so standard formatting is
                // used from the text, status and layout only.
                if (String.IsNullOrEmpty(this.ID))
                {
                    this.FormattedText = _GebundenesProject.GenerateStandardText(this.Text, this.Status, this.Layout, alignment);
                }
                else
                {
                    // The lookup result is cast with as, so an id that finds no object, or finds
                    // something that is not an iBaseText, passes null to GenerateFormattedText.
                    var tt = _GebundenesProject.BaseObjectProvider.Find(this.ID) as iBaseText;
                    this.FormattedText = _GebundenesProject.GenerateFormattedText(this.Text, this.Status, tt, alignment);
                }

                res.RepaintNeeded = true;
            }


            // Needs an owner, so texts from the other two constructors skip this block entirely.
            if (this.Index == 0 && MyOwner != null)
            {
                // Owners that are not PositionItems neither move the text nor set a bind target,
                // but _BindedTo_ID is still cleared below.
                if (MyOwner is PositionItem)
                {
                    //Owner relativer Text
                    this.X = this.X + ((PositionItem) MyOwner).X;
                    this.Y = this.Y + ((PositionItem) MyOwner).Y;

                    // With no connector id, the text binds to its owner's index and table.
                    if (_BindedTo_ID == null)
                    {
                        this.BindIndex = ((PositionItem) MyOwner).Index;
                        this.BindTableName = ((PositionItem) MyOwner).TableName;
                    }
                    else
                    {
                        // This branch casts the owner to ActivePort, so the owner must be one; any
                        // other PositionItem throws InvalidCastException here.
                        var activeConnectors = this.Project.GetCore.ActiveConnector.All();
                        foreach (var con in activeConnectors)
                        {
                            // Takes the first connector whose id matches and whose bind index
                            // equals the owner's index. If none matches, the bind fields stay as
                            // they were.
                            if (con.Id == _BindedTo_ID && con.BindIndex == ((ActivePort) (object) MyOwner).Index)
                            {
                                this.BindTableName = con.TableName;
                                this.BindIndex = con.Index;
                                break;
                            }
                        }
                    }
                }

                // Cleared so that a later index-zero pass binds to the owner instead of searching
                // connectors again.
                _BindedTo_ID = null;
            }

            return res;
        }


        #region Test

        /// <summary>
        /// Nested inside the class so the test can read private fields such as _pItemsList,
        /// _EC-built state and the _Item elements.
        /// </summary>
        [TestFixture]
        private class ActiveTextTest
        {
            [Test]
            public void Test_ActiveText_Constructor()
            {
                ActiveText text;
                var owner = new ActivePortStub();
                var baseText = new BaseTextStub();

                // A null owner must make the constructor throw; reaching Assert.Fail means it did
                // not.
                try
                {
                    text = new ActiveText(null, baseText);
                    Assert.Fail("Exception erwartet: ungültige null-Übergabe");
                }
                catch (FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // Same check for a null base text.
                try
                {
                    text = new ActiveText(owner, null);
                    Assert.Fail("Exception erwartet: ungültige null-Übergabe");
                }
                catch (FE_ErrorException ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                }

                // Valid arguments; the assertions below compare every element's name and value
                // with the stub and confirm that it is in _pItemsList.
                text = new ActiveText(owner, baseText);

                Assert.AreSame(owner, text.MyOwner, "Es wird der falsche Owner geliefert");
                Assert.AreEqual(ActiveText.Table_Name, text._pTableName, "Der DataItem-TableName wurde nicht/falsch gesetzt");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemFixPosition, "Attribute _ItemFixPosition > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemFixPosition, "Attribute _ItemFixPosition > darf nicht null sein");
                Assert.AreEqual(ActiveText._ColumnName_FIX_POSITION, text._ItemFixPosition.Name, "Attribute _ItemFixPosition > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.FixPosition, (bool) text._ItemFixPosition.Value, "Attribute _ItemFixPosition > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemFixPosition, text._pItemsList, "Attribute _ItemFixPosition > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemFormattedText, "Attribute _ItemFormattedText > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemFormattedText, "Attribute _ItemFormattedText > darf nicht null sein");
                Assert.AreEqual(ActiveText.ColumnName_FORMATTEDTEXT, text._ItemFormattedText.Name, "Attribute _ItemFormattedText > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(null, text._ItemFormattedText.Value, "Attribute _ItemFormattedText > DataItemElement-Constructor Überabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemFormattedText, text._pItemsList, "Attribute _ItemFormattedText > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemId, "Attribute _ItemId > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemId, "Attribute _ItemId > darf nicht null sein");
                Assert.AreEqual(ActiveText.ColumnName_ID, text._ItemId.Name, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.Id, (string) text._ItemId.Value, "Attribute _ItemId > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemId, text._pItemsList, "Attribute _ItemId > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemLayout, "Attribute _ItemLayout > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemLayout, "Attribute _ItemLayout > darf nicht null sein");
                Assert.AreEqual(ActiveText._ColumnName_LAYOUT, text._ItemLayout.Name, "Attribute _ItemLayout > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.Layout, (string) text._ItemLayout.Value, "Attribute _ItemLayout > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemLayout, text._pItemsList, "Attribute _ItemLayout > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemReadOnly, "Attribute _ItemReadOnly > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemReadOnly, "Attribute _ItemReadOnly > darf nicht null sein");
                Assert.AreEqual(ActiveText.ColumnName_READ_ONLY, text._ItemReadOnly.Name, "Attribute _ItemReadOnly > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.ReadOnly, (bool) text._ItemReadOnly.Value, "Attribute _ItemReadOnly > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemReadOnly, text._pItemsList, "Attribute _ItemReadOnly > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemShowTrigger, "Attribute _ItemShowTrigger > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemShowTrigger, "Attribute _ItemShowTrigger > darf nicht null sein");
                Assert.AreEqual(ActiveText._ColumnName_SHOW_TRIGGER, text._ItemShowTrigger.Name, "Attribute _ItemShowTrigger > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                // ShowTrigger is expected to start false whatever the base text holds.
                Assert.AreEqual(false, (bool) text._ItemShowTrigger.Value, "Attribute _ItemShowTrigger > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemShowTrigger, text._pItemsList, "Attribute _ItemShowTrigger > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemShowTriggerOriginal, "Attribute _ItemShowTriggerOriginal > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemShowTriggerOriginal, "Attribute _ItemShowTriggerOriginal > darf nicht null sein");
                Assert.AreEqual(ActiveText._ColumnName_SHOW_TRIGGER_ORIGINAL, text._ItemShowTriggerOriginal.Name, "Attribute _ItemShowTriggerOriginal > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                // The original trigger is compared as a string with the base text's ShowTrigger.
                Assert.AreEqual(baseText.ShowTrigger, (string) text._ItemShowTriggerOriginal.Value, "Attribute _ItemShowTriggerOriginal > DataItemElement-Constructor Überabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemShowTriggerOriginal, text._pItemsList, "Attribute _ItemShowTriggerOriginal > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemText, "Attribute _ItemText > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemText, "Attribute _ItemText > darf nicht null sein");
                Assert.AreEqual(ActiveText.ColumnName_TEXT, text._ItemText.Name, "Attribute _ItemText > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.Text, (string) text._ItemText.Value, "Attribute _ItemText > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemText, text._pItemsList, "Attribute _ItemText > muss in der Liste _pItemsList vorhanden sein");

                Assert.IsInstanceOf(typeof(DataItemElement), text._ItemTextOriginal, "Attribute _ItemTextOriginal > muss vom Typ DataItemElement sein");
                Assert.IsNotNull(text._ItemTextOriginal, "Attribute _ItemTextOriginal > darf nicht null sein");
                Assert.AreEqual(ActiveText.ColumnName_TEXT_ORIGINAL, text._ItemTextOriginal.Name, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-1 > falsch");
                Assert.AreEqual(baseText.Text, (string) text._ItemTextOriginal.Value, "Attribute _ItemTextOriginal > DataItemElement-Constructor Übergabe-Parameter-2 > falsch");
                Assert.Contains(text._ItemTextOriginal, text._pItemsList, "Attribute _ItemTextOriginal > muss in der Liste _pItemsList vorhanden sein");

                // The stub's position is (123, 432), so the text must report X = 123 and Y = 432
                // straight after construction.
                Assert.AreEqual(baseText.Position.Value.X, text.Position.X, "Der Position-X-Wert wurde nicht vom BaseText-Object übernommen");
                Assert.AreEqual(baseText.Position.Value.Y, text.Position.Y, "Der Position-Y-Wert wurde nicht vom BaseText-Object übernommen");

                Assert.IsInstanceOf(typeof(TextAlignment), text._Alignment, "Attribute _Alignment > muss vom Typ TextAlignment (Enum) sein");
                Assert.AreEqual(baseText.Alignment, text._Alignment, "Attribute _Alignment > wurde nicht vom BaseText-Object übernommen");
            }

            private class ActivePortStub : ActivePortStubTemplate
            {
            }

            /// <summary>
            /// Overrides only Position; every other base text value comes from
            /// BaseTextStubTemplate.
            /// </summary>
            private class BaseTextStub : BaseTextStubTemplate
            {
                public iBasePosition _Position;

                public BaseTextStub()
                {
                    _Position = new BasePositionStub();
                }

                public override iBasePosition Position
                {
                    get { return _Position; }
                }
            }

            private class BasePositionStub : BasePositionStubTemplate
            {
                public GridPoint _Value;

                public BasePositionStub()
                {
                    // Fixed coordinates that the position assertions compare against.
                    _Value = new GridPoint(123, 432);
                }

                public override GridPoint Value
                {
                    get { return _Value; }
                    set { _Value = value; }
                }
            }
        }

        #endregion Test

    }


}
