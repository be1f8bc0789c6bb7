using System;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.InitData
{
	/// <summary>
	/// The fixture tests the abstract binding behaviour through a minimal subclass, so no concrete
	/// data item is needed.
	/// </summary>
	[TestFixture]
	public class IDM_BindItemTest
	{	/// <summary>
		/// abgeleitete Instanz von IDM_BindItem
		/// </summary>
		class IDM_BindItemInstance : IDM_BindItem
		{
			/// <summary>
			/// This forwards to the parameterless base constructor, which must create the
			/// BIND_INDEX and BIND_TABLE_NAME elements itself.
			/// </summary>
			public IDM_BindItemInstance() : base() { }
			/// <summary>
			/// This forwards to the element-array constructor, so the tests exercise the base
			/// class's column checks unchanged.
			/// </summary>
			public IDM_BindItemInstance(DataItemElement[] initElements, Project correspondingProject) : base(initElements, correspondingProject) { }

			#region NotImplemented
			/// <summary>
			/// GetRawData is abstract in the base and must be overridden. These tests never call
			/// it, so returning null has no effect on them.
			/// </summary>
			public override byte[] GetRawData()
			{
				return null;
			}
			#endregion
		}

		/// <summary>
		/// Instantiiert einen IDM_BindItem mit dem leeren Konstruktor
		/// Prüft, ob die bindItems_... korrekt initialisiert wurden
		/// </summary>
		[Test]
		public void InstanziereNeuesBindItem_LeererKonstruktor()
		{
			IDM_BindItemInstance cut = new IDM_BindItemInstance();

			// The duplicate check runs first. If duplicates were present, the search loop below
			// would silently keep the last match.
			iDataItem_Tests.TestForDuplicateDataItemElements(cut);

			IDataItemElement indexElement = null;
			IDataItemElement tableNameElement = null;
			// pItemsList wird bei jeder Erstellung einer IDM Instanz mit allen DataItemElementen aufgefüllt
			foreach (IDataItemElement dItem in cut.Items)
			{
				// When names repeat, the last matching element is kept, which is why the duplicate
				// check comes first.
				if (dItem.Name == IDM_BindItem.ColumnName_BindIndex) indexElement = dItem;
				if (dItem.Name == IDM_BindItem.ColumnName_BindTableName) tableNameElement = dItem;
			}

			Assert.IsNotNull(indexElement, "DataItemElement BIND_INDEX nicht gefunden");
			Assert.IsNotNull(tableNameElement, "DataItemElement BIND_TABLE_NAME nicht gefunden");

			// The type checks come before the casts below. A wrongly typed value then fails with a
			// message instead of an InvalidCastException.
			Assert.IsInstanceOf<int>(indexElement.Value, "DataItemElement Bind Index hat keine Value vom Typ Int");
			Assert.IsInstanceOf<String>(tableNameElement.Value, "DataItemElement Bind Index hat keine Value vom Typ Int");
			// Defaults after the empty constructor are index 0 and an empty table name, never
			// null.
			Assert.AreEqual(0, (int)indexElement.Value, "Initial value für BindIndex nicht korrekt");
			Assert.AreEqual("", (string)tableNameElement.Value, "Initial value für BindTableName nicht korrekt");
		}

		/// <summary>
		/// Voraussetzung: InstanziereNeuesBindItem passed
		/// sowie iDataItem_Tests.cs: TestBindIndex
		/// 
		/// Rufe BindItemTest.cs: TestBindIndex mit dem in 
		/// InstanziereNeuesBindItem_LeererKonstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void Test_BindIndex_LeererKonstruktor()
		{
			IDM_BindItemInstance cut = new IDM_BindItemInstance();
			// The shared check in BindItemTest is reused so that both constructors are held to the
			// same rules.
			BindItemTest.TestBindIndex(cut);
		}

		/// <summary>
		/// Voraussetzung: InstanziereNeuesBindItem passed
		/// 
		/// Rufe BindItemTest.cs: TestBindTableName mit dem in 
		/// InstanziereNeuesBindItem_LeererKonstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void Test_BindTableName_LeererKonstruktor()
		{
			IDM_BindItemInstance cut = new IDM_BindItemInstance();
			BindItemTest.TestBindTableName(cut);
		}

		/// <summary>
		/// Voraussetzung: InstanziereNeuesBindItem passed
		/// 
		/// Rufe BindItemTest.cs: TestBindIndexChangedEvent mit dem in 
		/// InstanziereNeuesBindItem_LeererKonstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void TestEvent_BindIndex_LeererKonstruktor()
		{
			IDM_BindItemInstance cut = new IDM_BindItemInstance();
			BindItemTest.TestBindIndexChangedEvent(cut);
		}

		/// <summary>
		/// Voraussetzung: InstanziereNeuesBindItem passed
		/// 
		/// Rufe BindItemTest.cs: TestBindTableNameChangedEvent mit dem in 
		/// InstanziereNeuesBindItem_LeererKonstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void TestEvent_BindTableName_LeererKonstruktor()
		{
			IDM_BindItemInstance cut = new IDM_BindItemInstance();
			BindItemTest.TestBindTableNameChangedEvent(cut);
		}

		/// <summary>
		/// Testet die Verhaltenswesie
		///	1. auf eine Missing Column der die Instanz zuzuordnende Tabelle
		///	2. auf eine Missing Column der den assoziierten Table der zugeordneten Tabelle
		/// </summary>
		[Test]
		public void Konstruktor2_BindIndexMisssing()
		{
			try
			{
				// The array has no BIND_INDEX column, so the base constructor is expected to
				// reject it.
				DataItemElement[] input = new DataItemElement[]{
					new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
					new DataItemElement(IDM_BindItem.ColumnName_BindTableName, 0)
				};

				// Passing null for the project shows that the column check does not need a
				// project.
				IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);

				// This line is reached only if no exception was thrown. Assert.Fail raises NUnit's
				// own exception, which the catch below then rejects because it is not an
				// FE_ErrorException.
				Assert.Fail("Exception erwartet, BindIndex fehlt");
			}
			catch (Exception ex)
			{
				// Requiring FE_ErrorException rules out incidental failures such as a
				// NullReferenceException or InvalidCastException.
				Assert.IsInstanceOf<FE_ErrorException>(ex, "Exception ist keine Cyvofen Exception");
			}
		}

		/// <summary>
		/// Testet die Verhaltenswesie
		///	1. auf eine Missing Column der die Instanz zuzuordnende Tabelle
		///	2. auf eine Missing Column der den assoziierten Table der zugeordneten Tabelle
		/// </summary>
		[Test]
		public void Konstruktor2_BindTableNameMisssing()
		{
			try
			{
				DataItemElement[] input = new DataItemElement[]{
					new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
					new DataItemElement(IDM_BindItem.ColumnName_BindIndex, 0)
				};

				IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);

				Assert.Fail("Exception erwartet, BIND_TABLE_NAME fehlt");
			}
			catch (Exception ex)
			{
				Assert.IsInstanceOf<FE_ErrorException>(ex, "Exception ist keine Cyvofen Exception");
			}
		}

		/// <summary>
		/// Voraussetzung: Konstruktor2_BindIndexMissing passed
		/// 
		/// Rufe BindItemTest.cs: TestBindIndex mit einem mit dem 
		/// vollständigen Konstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void Test_BindIndex_Konstruktor2()
		{
			// These are the minimal complete inputs: INDEX, BIND_INDEX and BIND_TABLE_NAME, with
			// the same defaults the empty constructor produces.
			DataItemElement[] input = new DataItemElement[]{
				new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindIndex, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindTableName, "")
			};

			// A null project is accepted when all required columns are present.
			IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);
			BindItemTest.TestBindIndex(cut);
		}

		/// <summary>
		/// Voraussetzung: Konstruktor2_BindIndexMissing passed
		/// 
		/// Rufe BindItemTest.cs: TestBindTableName mit einem mit dem 
		/// vollständigen Konstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void Test_BindTableName_Konstruktor2()
		{
			DataItemElement[] input = new DataItemElement[]{
				new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindIndex, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindTableName, "")
			};

			IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);
			BindItemTest.TestBindTableName(cut);
		}

		/// <summary>
		/// Voraussetzung: Konstruktor2_BindIndexMissing passed
		/// 
		/// Rufe BindItemTest.cs: TestBindIndexChangedEvent mit einem mit dem 
		/// vollständigen Konstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void TestEvent_BindIndex_Konstruktor2()
		{
			DataItemElement[] input = new DataItemElement[]{
				new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindIndex, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindTableName, "")
			};

			IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);
			BindItemTest.TestBindIndexChangedEvent(cut);
		}

		/// <summary>
		/// Voraussetzung: Konstruktor2_BindIndexMissing passed
		/// 
		/// Rufe BindItemTest.cs: TestBindTableNameChangedEvent mit einem mit dem 
		/// vollständigen Konstruktor erstellten obj auf
		/// </summary>
		[Test]
		public void TestEvent_BindTableName_Konstruktor2()
		{
			DataItemElement[] input = new DataItemElement[]{
				new DataItemElement(IDM_BindItem.ColumnName_Index, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindIndex, 0),
				new DataItemElement(IDM_BindItem.ColumnName_BindTableName, "")
			};

			IDM_BindItemInstance cut = new IDM_BindItemInstance(input, null);
			BindItemTest.TestBindTableNameChangedEvent(cut);
		}
	}
}
