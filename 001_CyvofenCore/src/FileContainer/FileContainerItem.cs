using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Cyvofen.Core.Errorhandling;
using System.Reflection;
using System.Runtime.Serialization;


namespace Cyvofen.Core.FileContainer
{
	/// <summary>
	/// Basis-Implementierung für das Interface IFileContainerItem
	/// </summary>
	[Serializable]
	public class FileContainerItem : IFileContainerItem, ISerializable
	{
        #region Changed

        /// <summary>
        /// Tritt ein sobald sich irgendeine Eigenschaft dieses FileContainerItems inhaltlich ändert.
        /// </summary>
        public event FileContainerItemChanged_Delegate Changed;

        #endregion

		/// <summary>
		/// Speichert die selbst verwaltete Datei in einem MemoryStream.
		/// </summary>
		private Stream 	_FileInMemoryStream;

		/// <summary>
		/// Filename
		/// </summary>
		private string 	_Name;

		/// <summary>
		/// Datum der letzten kennzeichnenden Änderung, z.B. dieses Datum wurde von der Datei genommen.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Sobald sich das Datum in dieser Klasse ändert, wird das Changed-Event ausgelöst.
		/// </para>
		/// </remarks>
		private DateTime 	_Datum;

		/// <summary>
		/// Hashcode - berücksichtigt die Datei-Rohdaten.
		/// </summary>
		private byte[]		_Hash;

		/// <summary>
		/// FreieInformationen - können u.a. zum Verwalten der Datei benutzt werden.
		/// </summary>
		private string[]	_OptionaleInfo;

		/// <summary>
		/// Field initializers also run in the deserialization constructor, so _EC is available
		/// there for the hash-mismatch errors.
		/// </summary>
		[NonSerialized]
		private ErrorConfig _EC = new ErrorConfig(errStream, "FCoreLib", 72u);

		/// <summary>
		/// Standard-Konstruktor
        /// </summary>
		public FileContainerItem(Stream TheFileStream)
		{
			if (TheFileStream == null)
			{
				throw new FE_NullPointerException(new Error(_EC, 1, 1));
			}
			// aber wenn die Datei leer ist, ist das auch blöde :-)
			if ((int)TheFileStream.Length <= 0)
			{
				// Empty input is rejected as error 2. This check and the capacity below use Length
				// cast to int, so only its low 32 bits count.
				throw new FE_NullPointerException(new Error(_EC, 2, 1));
			}

			_FileInMemoryStream = new MemoryStream((int)TheFileStream.Length);
            try
            {
                // Copying starts at the source's current position, so the caller must rewind it
                // first. NotSupportedException becomes error 3, IOException error 4.
                TheFileStream.CopyTo(_FileInMemoryStream);
            }
            catch (NotSupportedException)
            {
                throw new FE_NullPointerException(new Error(_EC, 3, 1));
            }
            catch (IOException)
            {
                throw new FE_NullPointerException(new Error(_EC, 4, 1));
            }


			SHA512 hs = new SHA512Managed();
			_FileInMemoryStream.Position = 0;
			// Hashing leaves the copy positioned at its end; readers must rewind it, as
			// GetContainerItem does.
			_Hash = hs.ComputeHash(_FileInMemoryStream);
		}

		#region Eigenschaften
		/// <summary>
		/// Enthält den Inhalt der gecachten Datei, inklusive aller Schreibzugriffe.
		/// </summary>
		public Stream FileStream
		{
			get { return _FileInMemoryStream; }
			set 
			{ 
				// The new stream replaces the old one and Position is left at its end after
				// hashing. Later writes through the getter do not update Hash until the item is
				// serialized.
				_FileInMemoryStream = value;
				SHA512 hs = new SHA512Managed();
				_FileInMemoryStream.Position = 0;
				_Hash = hs.ComputeHash(_FileInMemoryStream);
                if (Changed != null)
                {
                    Changed(this);
                }
			}
		}

		/// <summary>
		/// Enthält den vereinfachten Namen der Datei, ohne Verzeichnisstruktur.
		/// </summary>
		public string Name
		{
			set
			{ 
				// Because the container hash is built from names, a rename changes the container's
				// hash.
				_Name = value;
                if (Changed != null)
                {
                    Changed(this);
                }
			}
			get	{ return _Name; }
		}

		/// <summary>
		/// Datum der letzten kennzeichnenden Änderung, z.B. dieses Datum wurde von der Datei genommen.
		/// </summary>
		public DateTime Datum
		{
			set 
			{ 
				_Datum = value;
                if (Changed != null)
                {
                    Changed(this);
                }
			}
			get	{ return _Datum; }
		}

		/// <summary>
		/// Hash-Code über die Datei-Rohdaten.
		/// </summary>
		public byte[] Hash
		{
			get	{ return _Hash; }
		}

		/// <summary>
		/// Freie inoffizielle Verwertung der Eigenschaft - wird nicht intern verwendet
		/// </summary>
		public string[] OptionaleInfo
		{
			set 
			{ 
				_OptionaleInfo = value;
                if (Changed != null)
                {
                    Changed(this);
                }
			}
			get	{ return _OptionaleInfo; }
		}

		/// <summary>
		/// Die Eigenschaft size liefert reinweg die eigene Objektgröße in Byte.
		/// </summary>
		public long size
		{
			// Length of the held file data in bytes.
			get { return _FileInMemoryStream.Length; }
		}

		#endregion

		#region Serialisierung
		[NonSerialized]
		static private Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");
		/// <summary>
		/// Speziell implementierter Konstruktor für Serialisierungsvorgänge
		/// </summary>
		/// <param name="info">SerializationInfo - Austauschparameter für die Daten</param>
		/// <param name="stream">StreamingContext - Ausstauschparameter für die Zusatzinformationen</param>
		public FileContainerItem (SerializationInfo info, StreamingContext stream)
		{
			_Name = (string)info.GetValue("FileContainerItem.Name", typeof(string));
			_Datum = (DateTime)info.GetValue("FileContainerItem.Datum", typeof(DateTime));
			_Hash = (byte[])info.GetValue("FileContainerItem.Hash", typeof(byte[]));
			_OptionaleInfo = (string[])info.GetValue("FileContainerItem.OptionaleInfo", typeof(string[]));

			_FileInMemoryStream = (MemoryStream)info.GetValue("FileContainerItem.Stream", typeof(MemoryStream));
			SHA512 hs = new SHA512Managed();
			_FileInMemoryStream.Position = 0;
			byte[] hash1 = hs.ComputeHash(_FileInMemoryStream);
			// Both hashes must be 64 bytes, the SHA-512 size; otherwise error 1 of method 7.
			if (hash1.Length != 64 || _Hash.Length != 64)
			{
				throw new FE_HashMissmatchException(new Error(_EC, 1, 7,_Name));
			}
			for (int i=0; i<64; i++)
			{
				// Any differing byte means the stored data do not match the stored hash: error 2,
				// carrying the item name.
				if (_Hash[i] != hash1[i])
				{
					throw new FE_HashMissmatchException(new Error(_EC, 2, 7, _Name));
				}
			}
		}

		/// <summary>
		/// GetObjectData - ISerializable-Implementierungsmethode, nur für interne Nutzung.
		/// </summary>
		/// <param name="info">SerializationInfo - Austauschparameter für die Daten</param>
		/// <param name="stream">StreamingContext - Ausstauschparameter für die Zusatzinformationen</param>
		public void GetObjectData(SerializationInfo info, StreamingContext stream)
		{
			info.AddValue("FileContainerItem.Name", _Name, typeof(string));
			info.AddValue("FileContainerItem.Datum", _Datum, typeof(DateTime));
			SHA512 hs = new SHA512Managed();
			long pos = _FileInMemoryStream.Position;
			_FileInMemoryStream.Position = 0;
			// Rehash so the stored hash matches the current content, including writes made through
			// FileStream. The deserialization constructor checks the data against this value.
			_Hash = hs.ComputeHash(_FileInMemoryStream);
			// Restore the position so serializing does not move a reader's place in the stream.
			_FileInMemoryStream.Position = pos;
			info.AddValue("FileContainerItem.Hash", _Hash, typeof(byte[]));
			info.AddValue("FileContainerItem.OptionaleInfo", _OptionaleInfo, typeof(string[]));
			info.AddValue("FileContainerItem.Stream", _FileInMemoryStream, typeof(MemoryStream));
		}

		/// <summary>
		/// Fügt den Namen des einzelnen FileContainerItems
		/// dem übergebenen Stream hinzu.
		/// </summary>
		public void AddToStream(Stream stream)
		{
			// Only the name goes into the container hash; content, date and extra info do not.
			byte[] data = Tools.StringToByteArrayUnicode(_Name);
			stream.Write(data, 0, data.Length);
		}	

		#endregion
	}
}
