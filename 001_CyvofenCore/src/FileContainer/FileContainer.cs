using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Cryptography;
using System.Security.Permissions;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using NUnit.Framework;
using System.Reflection;


namespace Cyvofen.Core.FileContainer
{
	/// <summary>
	/// Die Klasse FileContainer kann beliebige Dateien in einem Container speichern, der dann als Gesamtheit
	/// an ein beliebiges Ziel geschickt werden kann.
	/// Die Tiefe des Speichers ist unabhängig von der Verzeichnistiefe der einzelnen Dateien.
	/// </summary>
	[Serializable()]
	public class FileContainer : iFileContainer, ISerializable
	{
		/// <summary>
		/// Enthält alle einzelnen Dateien, die im Container gespeichert sind.
		/// </summary>
		[NonSerialized]
		private List<IFileContainerItem> _ItemsList;

		/// <summary>
		/// Hashcode für den gesemten Contaioner
		/// </summary>
		byte[] _Hash;

		/// <summary>
		/// Zwischenspeicher der Items während der Deserialisierung
		/// </summary>
		private FileContainerItem[] fci_array;

		/// <summary>
		/// Class id 148 is what the tests expect in every error raised here. errStream is static
		/// and so is initialized before this field, also in the deserialization constructor.
		/// </summary>
		private ErrorConfig _EC = new ErrorConfig(errStream, "CymeTro", 148u);

		private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");

		/// <summary>
		/// Delegate für das Ereignis HashChanged
		/// </summary>
		/// <param name="hash">Der neue Hashcode des Containers</param>
		public delegate void HashChangedDelegate(byte[] hash);

		/// <summary>
		/// Standard-Konstruktor
		/// </summary>
		public FileContainer()
		{
			_ItemsList = new List<IFileContainerItem>();
			// 64 bytes, the SHA-512 length, until the first Add replaces it via CalcHash.
			_Hash = new byte[64];
		}

		#region statische Methoden

		/// <summary>
		/// Die statische Methode Open dient zum Laden von FileContainern aus Dateien.
		/// </summary>
		/// <param name="Filename">Bezeichnung der zu öffnenden Datei.</param>
		/// <returns>iFileContainer - also der neue Container</returns>
		public static iFileContainer Open(string Filename)
		{
			iFileContainer ret =null;
			SoapFormatter sf = new SoapFormatter();
			sf.Binder = new SerializationBinderCoreLib();
			using (FileStream fs = File.OpenRead(Filename))
			{
				// Throws InvalidCastException if the file holds an object that is not an
				// iFileContainer. File and formatter exceptions pass through unchanged.
				ret = (iFileContainer)sf.Deserialize(fs);

			}
			return ret;
		}

		#endregion

		#region Changed

		/// <summary>
		/// Wird geworfen sobald sich der Hascode des gesamten Containers ändert
		/// <seealso cref="Hash"/>
		/// </summary>
		public event HashChangedDelegate HashChanged;

		#endregion

		#region Zugriff auf Items
		/// <summary>
		/// Der Zugriff erfolgt über eine Liste von iFileContainerItems, damit eine andere Implementierung
		/// des FileContainerItems ermöglicht wird.
		/// ACHTUNG: Die Änderung der gelieferten Liste hat KEINEN EINFLUSS auf die interne Datenhaltung!
		/// Änderungen sind im Wesentlichen am Inhalt der iFileContainerItems möglich. 
		/// </summary>
		public List<IFileContainerItem> Items
		{
			get
			{
				// Only the list is copied; the items are shared. Changing an item still raises its
				// Changed and recomputes the container hash.
				return new List<IFileContainerItem>(_ItemsList);
			}
		}

		#endregion

		#region Hash-Eigenschaft
		/// <summary>
		/// Die öffentliche Hash-Eigenschaft des gesamten Containers.
		/// </summary>
		public byte[] Hash
		{
			// A value set here lasts only until the next Add, Remove or item change recomputes the
			// hash. Setting it does not raise HashChanged.
			set { this._Hash = value; }
			get { return this._Hash; }
		}
		#endregion

		#region Add

		/// <summary>
		/// Die add-Methode fügt das mitgelieferte FileContainerItem dem FileContainer hinzu.
		/// </summary>
		/// <param name="newFile">iFileContainerItem der Datei, die hinzugefügt werden soll.</param>
		public void Add(IFileContainerItem newFile)
		{
			_ItemsList.Add(newFile);
			// From here on, every property change of the item recalculates the container hash.
			// Adding the same item twice subscribes twice and hashes its name twice.
			newFile.Changed += itemIsChanged;
			CalcHash();
		}

		private void itemIsChanged(Object sender)
		{
			CalcHash();
		}
		#endregion

		#region Remove

		/// <summary>
		/// Die Remove-Methode entfernt einen FileContainterItem aus dem aktuellen Container.
		/// </summary>
		/// <param name="item">Der zu löschende IFileContainerItem</param>
		public void Remove(IFileContainerItem item)
		{

			// An item not in the list is ignored, but CalcHash still runs and HashChanged still
			// fires.
			_ItemsList.Remove(item);
			CalcHash();
		}
		#endregion

		#region Datei / Dateien holen

		/// <summary>
		/// GetItemData liefert ein FileContainerItems anhand seines Namens aus dem FileContainer zurück.
		/// Name muss exakt gleich sein (genaue Groß-/Kleinschreibung), falls der Name nicht eindeutig ist, wird
		/// das erste Vorkommen des FileContainerItems zurückgeliefert.
		/// </summary>
		/// <param name="fileName">Der Name des zurückzuliefernden FileContainerItems (genaue Groß-/Kleinschreibung)</param>
		/// <returns>Ein iFileContainerItem, falls vorhanden, ansonsten null.</returns>
		public IFileContainerItem GetContainerItem(string fileName)
		{
			IFileContainerItem ret;
			foreach (IFileContainerItem item in _ItemsList)
			{
				// Ordinal, case-sensitive match; a null fileName matches an item whose Name is
				// null. With duplicate names the first one added wins.
				if (string.Equals(fileName, item.Name))
				{
					// Rewinds the item's shared stream so the caller reads from the start. This
					// also moves the position for anyone else holding that stream.
					item.FileStream.Position = 0;
					ret = item as IFileContainerItem;
					return ret;
				}

			}
			return null;
		}

		/// <summary>
		/// GetItemData liefert ein FileContainerItems anhand seines Namens aus dem FileContainer zurück.
		/// Name muss exakt gleich sein (genaue Groß-/Kleinschreibung), falls der Name nicht eindeutig ist, wird
		/// das erste Vorkommen des FileContainerItems zurückgeliefert.
		/// </summary>
		/// <param name="fileName">Der Name des zurückzuliefernden FileContainerItems (genaue Groß-/Kleinschreibung)</param>
		/// <returns>Ein MemoryStream mit den gewünschten Daten, falls vorhanden, ansonsten null.</returns>
		public Stream GetItemData(string fileName)
		{
            MemoryStream ret = null;

			foreach(IFileContainerItem item in _ItemsList)
			{
				if (string.Equals(fileName, item.Name)) 
				{
					// Locks on the item while its position is moved and the data copied. The
					// caller gets its own copy at position 0 and cannot alter the item's content
					// through it; the result is null if no name matches.
					lock (item)
					{
						item.FileStream.Position = 0;
						ret = new MemoryStream();
                        item.FileStream.CopyTo(ret);
                        ret.Position = 0;
						break;
					}

				}
			}
			return ret;
		}

		#endregion
		#region CalcHash
		/// <summary>
		/// Erzeugen des Hash-Codes des gesamten Containers
		/// </summary>
		void CalcHash()
		{
			// Add order matters: the same items added in another order give a different hash.
			Stream HashStream = new MemoryStream();
			foreach (IFileContainerItem fcitem in _ItemsList)
			{
				// Item bekommt einen Stream mitgeliefert, in den die particulare Hash-Funktion läuft
				fcitem.AddToStream(HashStream);
			}

			// Hash der ganzen Seuppe kalkulieren... 
			SHA512 hs = new SHA512Managed();
			HashStream.Position = 0;
			// The container hash covers only what each item's AddToStream writes. For
			// FileContainerItem that is its name, so two containers with the same names in the
			// same order hash alike whatever their content. With no items this is the SHA-512 of
			// zero bytes.
			_Hash = hs.ComputeHash(HashStream);

           
			// Event auslösen
            if (HashChanged != null)
            {
                // HashChanged fires on every recalculation, also when the value comes out
                // unchanged. Examples are a content-only change or removing an item that is not in
                // the list.
                HashChanged(_Hash);
            }
		}

		#endregion

        #region ExtractFiles
        /// <summary>
        /// Extrahiert alle in fileNames enthaltenen Dateien in den Ordner destinationPath
        /// </summary>
        /// <param name="fileNames">Auflistung der zu extrahierenden Dateien.</param>
        /// <param name="destinationPath">Ordnername in dem die Dateien gespeichert werden sollen.</param>
        public void ExtractFiles(List<string> fileNames, string destinationPath)
        {
            // Errors here use method id 2 with error ids 1 to 5; the tests check class id 148,
            // method id 2 and ids 1 to 3.
            if (fileNames == null)
            {
                throw new FE_ErrorException(new Error(_EC, 1, 2 ));
            }
            if (destinationPath == null)
            {
                throw new FE_ErrorException(new Error(_EC, 2, 2 ));
            }
            if (destinationPath == string.Empty)
            {
                throw new FE_ErrorException(new Error(_EC, 3, 2 ));
            }

            if (!Directory.Exists(destinationPath))
            {
                try
                {
                    Directory.CreateDirectory(destinationPath);
                }
                catch(Exception)
                {
                    // Any failure to create the folder becomes error 4.
                    throw new FE_ErrorException(new Error(_EC, 4, 2 ));
                }
            }

            IFileContainerItem fi;
            FileStream fs;

            // Names without a matching item, or whose item has no stream, are skipped silently.
            // The first failure stops the loop, and files written before it stay on disk.
            foreach (string file in fileNames)
            {
                fi = GetContainerItem(file);
                if (fi != null && fi.FileStream != null)
                {
                    try
                    {
                        // The resolved target must lie inside the destination folder. Example:
                        // destination "C:\out" and name "..\x.txt" resolve to "C:\x.txt", which
                        // does not start with "C:\out\", so error 5 is raised. TrimEnd lets
                        // "C:\out\" behave the same as "C:\out".
                        string target = Path.GetFullPath(destinationPath + "\\" + file);
                        if (!target.StartsWith(Path.GetFullPath(destinationPath).TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                        {
                            throw new FE_ErrorException(new Error(_EC, 5, 2 ));
                        }
                        // Only the file is created, not folders. A name like "sub\a.txt" needs
                        // "sub" to exist already, otherwise the create fails and ends as error 5.
                        fs = File.Create (target);
                        fi.FileStream.Position = 0;
                        fi.FileStream.CopyTo(fs);
                        fs.Close();
                    }
                    catch (Exception)
                    {
                        // Every failure inside the try, including the path check above, reaches
                        // the caller as error 5.
                        throw new FE_ErrorException(new Error(_EC, 5, 2 ));
                    }
                }
            }
        }
        #endregion

        #region ISerializable Members
        /// <summary>
		/// GetObjectData - ISerializable-Implementierungsmethode, nur für interne Nutzung.
		/// </summary>
		/// <param name="info">SerializationInfo - Austauschparameter für die Daten</param>
		/// <param name="context">StreamingContext - Ausstauschparameter für die Zusatzinformationen</param>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The array is typed FileContainerItem[], so every item must be a FileContainerItem or
			// a subclass. Any other IFileContainerItem makes the copy throw and the container
			// cannot be written. Only the items are stored; the hash and HashChanged subscribers
			// are not.
			FileContainerItem[] sharr = new FileContainerItem[_ItemsList.Count];
			_ItemsList.CopyTo(sharr);
			info.AddValue("FileContainer.ItemsList", sharr, typeof(FileContainerItem[]));
		}

		/// <summary>
		/// Speziell implementierter Konstruktor für Serialisierungsvorgänge
		/// </summary>
		/// <param name="info">Serialisierungsparameter</param>
		/// <param name="context">Kontext der Serialisierung</param>
		public FileContainer(SerializationInfo info, StreamingContext context)
		{
			// The array's elements may not be fully restored yet when this constructor runs. Items
			// are only parked here; the list is built in DeserializedFinisher.
			fci_array = (FileContainerItem []) info.GetValue("FileContainer.ItemsList", typeof(FileContainerItem[]));
		}

		/// <summary>
		/// Wird nach erfolgreichem Serialisieren aufgerufen -
		/// verteilen der Daten auf die Datenstrukturen
		/// </summary>
		/// <remarks>
		/// Erzeugen der Liste.
		/// </remarks>
		/// <param name="sc">StreamingContext</param>
		[OnDeserialized]
		public void DeserializedFinisher(StreamingContext sc)
		{
			_ItemsList = new List<IFileContainerItem>();

			foreach(FileContainerItem item in fci_array)
			{
				_ItemsList.Add(item);
				// Change subscriptions are not stored, so they are set up again here for later
				// item changes to recompute the hash.
				item.Changed += itemIsChanged;
			}
			fci_array = null;
			// The hash is never stored, so it is rebuilt here. HashChanged has no subscribers at
			// this point because handlers are not serialized either.
			CalcHash();
		}

#endregion

        #region Tests

		[TestFixture]
		public class FileContainerTest
		{
			/// <summary>
			/// Testdaten für Dateinamen
			/// </summary>
			public struct TestFileNames
			{
				public const string FileName1 = "FileName1";
				public const string FileName2 = "FileName2";
				public const string FileName3 = "FileName3";
				public const string FileName4 = "FileName4";
				public const string FileName5 = "FileName5";
			}

			/// <summary>
			/// Generiert 100 Byte daten in einen Stream.
			/// </summary>
			void generateFile(MemoryStream ms)
			{
				for (int i = 0; i < 100; i++)
				{
					// Bytes 0 to 99, so every test item has identical content and they differ only
					// by name.
					ms.WriteByte( Convert.ToByte(i) );
				}
			}

			/// <summary>
			/// Erzeugt 5 IFileContainerItems
			/// </summary>
			/// <returns>IFileContainerItems</returns>
			List<IFileContainerItem> generateFileContainerItems()
			{
				List<IFileContainerItem> liste = new List<IFileContainerItem>();

				IFileContainerItem fcItem = null;

				MemoryStream ms1 = null;

				ms1 = new MemoryStream();
				generateFile(ms1);
				ms1.Position = 0;
				fcItem = new FileContainerItemStubTemplateAdvanced (ms1);
				fcItem.Name = TestFileNames.FileName1;
				liste.Add(fcItem);

				ms1 = new MemoryStream();
				generateFile(ms1);
				ms1.Position = 0;
				fcItem = new FileContainerItemStubTemplateAdvanced (ms1);
				fcItem.Name = TestFileNames.FileName2;
				liste.Add(fcItem);

				ms1 = new MemoryStream();
				generateFile(ms1);
				ms1.Position = 0;
				fcItem = new FileContainerItemStubTemplateAdvanced (ms1);
				fcItem.Name = TestFileNames.FileName3;
				liste.Add(fcItem);

				ms1 = new MemoryStream();
				generateFile(ms1);
				ms1.Position = 0;
				fcItem = new FileContainerItemStubTemplateAdvanced (ms1);
				fcItem.Name = TestFileNames.FileName4;
				liste.Add(fcItem);

				ms1 = new MemoryStream();
				generateFile(ms1);
				ms1.Position = 0;
				fcItem = new FileContainerItemStubTemplateAdvanced (ms1);
				fcItem.Name = TestFileNames.FileName5;
				liste.Add(fcItem);

				return liste;
			}

			#region Test_FileContainer_ExtractFiles
			[Test]
			public void Test_FileContainer_ExtractFiles()
			{
				FileContainer fc;
// file == null
				try
				{
					fc = new FileContainer();
					fc.ExtractFiles(null, "Path");
					Assert.Fail("FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
					Assert.AreEqual((e as FE_ErrorException).error.ClassID, 148u, "Falsche Class-Id");
					Assert.AreEqual((e as FE_ErrorException).error.MethodID, 2u, "Falsche Method-Id");
					Assert.AreEqual((e as FE_ErrorException).error.ErrorID, 1u, "Falsche Error-Id");
				}
// destPah == null
				try
				{
					fc = new FileContainer();
					fc.ExtractFiles(new List<string>(), null);
					Assert.Fail("FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
					Assert.AreEqual((e as FE_ErrorException).error.ClassID, 148u, "Falsche Class-Id");
					Assert.AreEqual((e as FE_ErrorException).error.MethodID, 2u, "Falsche Method-Id");
					Assert.AreEqual((e as FE_ErrorException).error.ErrorID, 2u, "Falsche Error-Id");
				}
// destPah == ""
				try
				{
					fc = new FileContainer();
					fc.ExtractFiles(new List<string>(), string.Empty);
					Assert.Fail("FE_ErrorException erwartet");
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
					Assert.AreEqual((e as FE_ErrorException).error.ClassID, 148u, "Falsche Class-Id");
					Assert.AreEqual((e as FE_ErrorException).error.MethodID, 2u, "Falsche Method-Id");
					Assert.AreEqual((e as FE_ErrorException).error.ErrorID, 3u, "Falsche Error-Id");
				}
			}
			#endregion
		}
		#endregion

	}
}
