using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.InitData;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.InitData
{
    [TestFixture]
    class IDM_ByteGroupTest
    {
        /// <summary>
        /// Instanz eines IDM_ByteGroup werden im leeren Konstruktor erstellt
        /// Es wird geprüft, ob das DataItemElement ByteList bereits vorhanden ist
        /// und ob der entsprechende Wert vom korretken Typ ist.
        /// Außerdem wird der Property ByteList einmal gesetzt und und geholt
        /// die beiden Objekte werden miteinander verglichen
        /// </summary>
        [Test]
        public void Test_LK_DataItemElementUndZuweisung()
        {
            // The empty constructor must create BYTE_LIST by itself.
            IDM_ByteGroup cut = new IDM_ByteGroup();
            Test_DataItemElementUndZuweisung(cut);
        }

        /// <summary>
        /// Instanz eines IDM_ByteGroup werden im vollständigen Konstruktor erstellt
        /// Es wird geprüft, ob das DataItemElement ByteList bereits vorhanden ist
        /// und ob der entsprechende Wert vom korretken Typ ist.
        /// Außerdem wird der Property ByteList einmal gesetzt und und geholt
        /// die beiden Objekte werden miteinander verglichen, ebenso wie der Name des Zugehörigen 
        /// DataItemElements und des angegeben Namens
        /// </summary>
        [Test]
        public void Test_PK_DataItemElementUndZuweisung()
        {
            // Every column the base requires is given next to BYTE_LIST. Leaving one out would
            // make the base constructor throw before this class runs.
            IDM_ByteGroup cut = new IDM_ByteGroup(new DataItemElement[] { 
                new DataItemElement("INDEX", 0), 
                new DataItemElement("BIND_INDEX", 0),
                new DataItemElement("BIND_TABLE_NAME", ""),
                new DataItemElement(IDM_ByteGroup.ColumnName_ByteList, new List<byte>())}, 
                null);

            Test_DataItemElementUndZuweisung(cut);
        }

        /// <summary>
        /// This helper is shared by both constructor tests and is not itself marked as a test.
        /// </summary>
        public void Test_DataItemElementUndZuweisung(IDM_ByteGroup cut) {
            DataItemElement byteListElement = null;
            
            // pItemsList wird bei jeder Erstellung einer IDM Instanz mit allen DataItemElementen aufgefüllt
            foreach (DataItemElement dItem in cut.Items)
            {
                // The lookup goes through Items, so it confirms that the element was registered in
                // the item list and not only stored in the field.
                if (dItem.Name == IDM_ByteGroup.ColumnName_ByteList) byteListElement = dItem;
            }

            Assert.IsNotNull(byteListElement, "DataItemElemnt für die ByteListe wurde nicht gefunden");
            Assert.IsInstanceOf<List<byte>>(byteListElement.Value, "DataItemElement Value von ByteList hat falschen Datentyp");

            {
                List<byte> testValue = new List<byte>();
                // Replacing the element's value, not mutating the list, checks that ByteList reads
                // the element on every access instead of caching a reference.
                byteListElement.Value = testValue;

                // AreSame demands reference identity, so a getter that returned a copy would fail
                // here.
                Assert.AreSame(testValue, cut.ByteList, "Get Methode für Byte List zeigt nicht auf die Value des zugehörigen DataItemElements");
                // TableName is checked here because both constructors override it after the base
                // has run.
                Assert.AreEqual(IDM_ByteGroup.TableName_ByteGroup, cut.TableName, "Falscher Table Name gesetzt");
            }
        }

        /// <summary>
        /// Instanz eines IDM_ByteGroup werden im leeren Konstruktor erstellt
        /// Es wird geprüft, ob bei einem leeren Konstruktor die Funktionsweise von GetRawData korrekt ist
        /// Hierzu wird die ByteListe erweitert und die Rückgabe von GetRawData mit der gesetzten Values verglichen
        /// </summary>
        [Test]
        public void Test_LK_GetRawData()
        {
            IDM_ByteGroup cut = new IDM_ByteGroup();
            Test_GetRawData(cut);
        }

        /// <summary>
        /// Test_GetRawData mit vollständigem Konstruktor
        /// IDM_ByteGroup.cs
        /// 	GetRawData()
        /// </summary>
        [Test]
        public void Test_PK_GetRawData()
        {
            IDM_ByteGroup cut = new IDM_ByteGroup(new DataItemElement[] { 
                new DataItemElement("INDEX", 0), 
                new DataItemElement("BIND_INDEX", 0),
                new DataItemElement("BIND_TABLE_NAME", ""),
                new DataItemElement(IDM_ByteGroup.ColumnName_ByteList, new List<byte>())}, 
                null);

            Test_GetRawData(cut);
        }

        public void Test_GetRawData(IDM_ByteGroup cut)
        {
            // The sample mixes low values, high values near 255 and alternating bit patterns. Sign
            // or truncation errors in the conversion would then show up at a specific position.
            byte[] stdVal = new byte[] { 1, 2, 3, 0xFF, 0xFE, 250, 0x55, 0xAA };
            // Writing through ByteList relies on the getter returning the live list held by the
            // element.
            cut.ByteList.AddRange(stdVal);

            byte[] returnVal = cut.GetRawData();

            Assert.AreEqual(stdVal.Length, returnVal.Length, "Die Länge der Rückgabe von GetRawData Stimmt nicht!");

            // Each byte is cast to int so that a mismatch is reported with its numeric value and
            // its position.
            for (int i = 0; i < returnVal.Length; i++)
                Assert.AreEqual((int)stdVal[i], (int)returnVal[i],
                    "Die Rückgabe von GetRawData stimmt an Position " + i + " nicht mit dem Testarray überein");
        }

        /// <summary>
        /// Test_EmptyListCreated Abschnitt LeererKonstruktor
        /// IDM_ByteGroup.cs
        /// 	Properties
        /// 		ByteList
        /// </summary>
        [Test]
        public void Test_LK_EmptyListCreated()
        {
            IDM_ByteGroup cut = new IDM_ByteGroup();

            // An empty group must give an empty list, never null, so callers can add bytes right
            // away.
            Assert.IsInstanceOf<List<byte>>(cut.ByteList, "ByteList hat nicht den korrekten Typ");
            Assert.AreEqual(0, cut.ByteList.Count, "ByteList ist nicht leer");
        }

        /// <summary>
        /// Test_EmptyListCreated Abschnitt vollständiger Konstruktor
        /// IDM_ByteGroup.cs
        /// 	Properties
        /// 		ByteList
        /// </summary>
        [Test]
        public void Test_PK_EmptyListCreated()
        {
            IDM_ByteGroup cut = new IDM_ByteGroup(new DataItemElement[] { 
                new DataItemElement("INDEX", 0), 
                new DataItemElement("BIND_INDEX", 0),
                new DataItemElement("BIND_TABLE_NAME", ""),
                new DataItemElement(IDM_ByteGroup.ColumnName_ByteList, new List<byte>())}, 
                null );

            Assert.IsInstanceOf<List<byte>>(cut.ByteList, "ByteList hat nicht den korrekten Typ");
            Assert.AreEqual(0, cut.ByteList.Count, "ByteList ist nicht leer");
        }

        /// <summary>
        /// Daten ohne DataItemElement für die ByteListe
        /// </summary>
        [Test]
        public void Test_PK_UnvollständigeÜbergaben()
        {
            try
            {
                // BYTE_LIST is missing, but every base column is present. The failure therefore
                // has to come from this class's own check, not from the base.
                IDM_ByteGroup cut = new IDM_ByteGroup(new DataItemElement[] { 
                new DataItemElement("INDEX", 0), 
                new DataItemElement("BIND_INDEX", 0),
                new DataItemElement("BIND_TABLE_NAME", "")}, 
                null);

                Assert.Fail("Es wurde eine Exception erwartet, der Konstruktor wurde ohne das DataItemElement für die ByteListe aufgerufen");
            }
            catch (Exception ex)
            {
                Assert.IsInstanceOf<FE_ErrorException>(ex, "Exception ist nicht vom Typ Cyvofen Exception");
                // This tells the deliberate FE_ErrorException apart from a null-pointer variant.
                // It catches the case where the missing element is dereferenced instead of
                // reported.
                Assert.IsNotInstanceOf<FE_NullPointerException>(ex, "Exception darf keinen Null Pointer melden");
            }
        }
    }
}
