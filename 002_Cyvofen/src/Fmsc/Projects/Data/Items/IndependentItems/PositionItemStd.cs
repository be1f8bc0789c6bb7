/*
 * Wraps two named data elements, X and Y, held in a shared observable collection, and exposes them
 * as an integer grid position. The constructor either appends new X and Y elements set to 0, or
 * finds existing ones by name. It raises a numbered error when the collection is null, when a new
 * item would duplicate a column, or when a loaded item lacks either column. After construction,
 * the X and Y properties read from the elements and write to both the element and a cached
 * GridPoint, which Position returns. A nested NUnit fixture checks each constructor error code and
 * runs shared position tests through a wrapper type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Test = NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Stellt den Standard Position Item Datentyp zur Verfügung.
    /// Dieses Item hält eine X/Y Koordinate.
    /// </summary>
    public class PositionItemStd : IPositionItem
    {
        #region Private Member
        /// <summary>
        /// References to elements inside the caller's collection, not copies of them, so writes to
        /// X and Y go directly into the collection's items.
        /// </summary>
        private IDataItemElement _DataItemElementX;
        private IDataItemElement _DataItemElementY;

        /// <summary>
        /// Cached point returned by Position; only the X and Y setters keep it in step, so element
        /// values changed directly through the collection do not reach it.
        /// </summary>
        private GridPoint _Position;

        /// <summary>
        /// Error configuration for this class; the tests expect errors built from it to report
        /// class ID 144. It reads the static errStream, which is initialized before any instance
        /// field.
        /// </summary>
        ErrorConfig _Ec = new ErrorConfig(errStream, "CallaTia", 144);

        #endregion Private Member

        /// <summary>
        /// Modus zum erstellen des Items.
        /// </summary>
        public enum EConstructorMode
        {
            /// <summary>
            /// Erstellt ein neuen Item.
            /// </summary>
            NewItem,
            /// <summary>
            /// Läd ein bestehendes Items.
            /// </summary>
            LoadItem
        }

        /// <summary>
        /// Konstruktor zum erstellen/laden des PositionItems.
        /// </summary>
        /// <param name="itemsCollection">Die Sammlung das das Item enhalten soll/die geladen wird.</param>
        /// <param name="mode">Modus mit welchem das Item erstellt werden soll.</param>
        public PositionItemStd(ObservableCollection<IDataItemElement> itemsCollection, EConstructorMode mode)
        {
            // Checked before the mode switch, so a null collection raises error 1 in either mode,
            // as the first two test cases confirm.
            if (itemsCollection == null)
            {
                throw new FE_NullPointerException(new Error(_Ec, 1, 1));
            }

            //Neues Item erstellen
            switch (mode)
            {
                // Rejects the collection if either column already exists, not only when both do,
                // so a collection holding just X or just Y also fails with error 3.
                case EConstructorMode.NewItem:
                    //Überprüfen ob das Item schon erstellt wurde.
                    if (columnExist(itemsCollection, ColumnNameX) ||
                        columnExist(itemsCollection, ColumnNameY))
                    {
                        throw new FE_ErrorException(new Error(_Ec, 3, 1));
                    }

                    //Position hinzufügen
                    _DataItemElementX = new DataItemElement(ColumnNameX, 0);
                    _DataItemElementY = new DataItemElement(ColumnNameY, 0);

                    // X is appended before Y, and both start with value 0.
                    itemsCollection.Add(_DataItemElementX);
                    itemsCollection.Add(_DataItemElementY);

                    _Position = new GridPoint();
                    break;
                // Both columns must be present; if either is missing, error 2 is raised before any
                // element is taken from the collection.
                case EConstructorMode.LoadItem:
                    //Überprüfen ob Daten vorhanden sind
                    if (columnExist(itemsCollection, ColumnNameX) &&
                        columnExist(itemsCollection, ColumnNameY))
                    {
                        //Element zurückgeben

                        _DataItemElementX = getColumn(itemsCollection, ColumnNameX);
                        // getColumn cannot return null here because columnExist has just found
                        // both names; if a name occurs twice, the first match is used.
                        _DataItemElementY = getColumn(itemsCollection, ColumnNameY);

                        // X and Y are read through the properties, so the cached point starts from
                        // the stored element values cast to int.
                        _Position = new GridPoint(X, Y);
                    }
                    else
                    {
                        throw new FE_ErrorException(new Error(_Ec, 2, 1));
                    }
                    break;
                // Any other mode value leaves the element fields and the cached point unassigned.
                default:
                    break;
            }
        }

        #region Properties
        /// <summary>
        /// Die X-Koordinate
        /// </summary>        
        public int X
        {
            get
            {
                // Reads the element rather than the cached point, so it reflects the stored value
                // even if the element was changed through the collection.
                return (int)_DataItemElementX.Value;
            }
            set
            {
                // Writes the element first, then the cache, which keeps Position and X in
                // agreement whenever the value is set through this property.
                _DataItemElementX.Value = value;
                _Position.X = value;
            }
        }

        /// <summary>
        /// Die Y-Koordinate
        /// </summary>        
        public int Y
        {
            get
            {
                return (int)_DataItemElementY.Value;
            }
            set
            {
                // Same order as the X setter: the element first, then the cache.
                _DataItemElementY.Value = value;
                _Position.Y = value;
            }
        }

        /// <summary>
        /// Zeigt die Position als GridPoint an.
        /// </summary>
        public GridPoint Position
        {
            get { return _Position; }
            // Goes through the X and Y setters so both elements and the cache are updated; for
            // example, assigning a point (3, 5) stores 3 and 5 in the elements and in the cached
            // point.
            set {X = value.X;Y = value.Y; }
        }
        #endregion Properties

        /// <summary>
        /// Scans the collection in order and compares names with string equality, which is ordinal
        /// and case-sensitive, so "x" would not match ColumnNameX. An empty collection yields
        /// false.
        /// </summary>
        private bool columnExist(ObservableCollection<IDataItemElement> itemsCollection, string columnName)
        {

            foreach (var item in itemsCollection)
            {
                if (item.Name == columnName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first element with the given name, or null when none matches; the
        /// constructor calls it only after columnExist has confirmed the name.
        /// </summary>
        private IDataItemElement getColumn(ObservableCollection<IDataItemElement> itemsCollection, string columnName)
        {
            foreach (var item in itemsCollection)
            {
                if (item.Name == columnName)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Pfad zu den Fehlerbeschreibungen in Englisch
        /// </summary>
        static Stream errStream = Assembly.GetExecutingAssembly().
            GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Name der X-Spalte.
        /// </summary>
        public static readonly string ColumnNameX = "X";
        /// <summary>
        /// Name der Y-Spalte.
        /// </summary>
        public static readonly string ColumnNameY = "Y";

        /// <summary>
        /// Each error case catches the exception and compares its class, method and error IDs; the
        /// exc flag then asserts that an exception was raised at all.
        /// </summary>
        [Test.TestFixture]
        private class Test_PositionItemStd
        {
            [Test.Test]
            public void TestConstructor()
            {
                bool exc = false;
                try
                {
                    // Null collection in load mode; the null check runs before the mode is
                    // considered, so error 1 is expected.
                    new PositionItemStd(null, EConstructorMode.LoadItem);
                }
                catch (Exception ex)
                {
                    exc = true;
                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");

                exc = false;
                try
                {
                    new PositionItemStd(null, EConstructorMode.NewItem);
                }
                catch (Exception ex)
                {
                    exc = true;
                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");

                ObservableCollection<IDataItemElement> exampleCollection = new ObservableCollection<IDataItemElement>();
                // Constructor mit einem nicht existiertem Item aufrufen.
                exampleCollection.Add(new DataItemElement(ColumnNameY, 0));
                // Only Y is present, and loading requires both columns, so error 2 is expected.
                exc = false;
                try
                {
                    new PositionItemStd(exampleCollection, EConstructorMode.LoadItem);
                }
                catch (Exception ex)
                {
                    exc = true;

                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");

                exampleCollection.Clear();
                exampleCollection.Add(new DataItemElement(ColumnNameX, 0));
                // Only X is present, which also yields error 2.
                exc = false;
                try
                {
                    new PositionItemStd(exampleCollection, EConstructorMode.LoadItem);
                }
                catch (Exception ex)
                {
                    exc = true;

                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");

                exampleCollection.Clear();
                // X is already present, so creating a new item must fail with error 3 instead of
                // adding a second X column.
                exampleCollection.Add(new DataItemElement(ColumnNameX, 0));
                exc = false;
                try
                {
                    new PositionItemStd(exampleCollection, EConstructorMode.NewItem);
                }
                catch (Exception ex)
                {
                    exc = true;

                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 3, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");

                exampleCollection.Clear();
                // Y alone also triggers error 3, because either existing column is enough to
                // reject a new item.
                exampleCollection.Add(new DataItemElement(ColumnNameY, 0));
                exc = false;
                try
                {
                    new PositionItemStd(exampleCollection, EConstructorMode.NewItem);
                }
                catch (Exception ex)
                {
                    exc = true;

                    Test.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");

                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 144, "Falsche Klassen Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Test.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 3, "Falsche Fehler Id");
                }
                Test.Assert.IsTrue(exc, "Keine Exception ausgelöst");
            }

            [Test.Test]
            public void TestNewPositionItem()
            {
                ObservableCollection<IDataItemElement> exampleCollection = new ObservableCollection<IDataItemElement>();

                // An empty collection is the valid starting state for a new item; the shared test
                // receives the wrapper type together with its constructor arguments.
                IPositionItem_Tests.SharedTestNewPositionItem(typeof(testClass), new object[] { exampleCollection, EConstructorMode.NewItem });
            }

            [Test.Test]
            public void TestLoadPositionItem()
            {
                ObservableCollection<IDataItemElement> exampleCollection = new ObservableCollection<IDataItemElement>();
                // Both columns exist with value 0, which is the precondition for load mode.
                exampleCollection.Add(new DataItemElement(ColumnNameX, 0));
                exampleCollection.Add(new DataItemElement(ColumnNameY, 0));

                IPositionItem_Tests.SharedTestLoadPositionItem(typeof(testClass), new object[] { exampleCollection, EConstructorMode.LoadItem }, null);
            }

            /// <summary>
            /// Wrapper that gives the shared tests a DataItem implementing IPositionItem,
            /// forwarding X, Y and Position to a PositionItemStd.
            /// </summary>
            private class testClass : DataItem, IPositionItem
            {
                private IPositionItem testPositionItem;

                public testClass(ObservableCollection<IDataItemElement> itemsCollection, EConstructorMode mode)
                {
                    // The collection is stored in the inherited _pItemsList, and that same
                    // instance is passed on, so the X and Y elements end up in the wrapper's own
                    // item list.
                    _pItemsList = itemsCollection;
                    testPositionItem = new PositionItemStd(_pItemsList, mode);
                }
                public int X
                {
                    get
                    {
                        return testPositionItem.X;
                    }
                    set
                    {
                        testPositionItem.X = value;
                    }
                }
                public int Y
                {
                    get
                    {
                        return testPositionItem.Y;
                    }
                    set
                    {
                        testPositionItem.Y = value;
                    }
                }
                public GridPoint Position
                {
                    get
                    {
                        return testPositionItem.Position;
                    }
                    set
                    {
                        testPositionItem.Position = value;
                    }
                }
            }
        }
    }
}
