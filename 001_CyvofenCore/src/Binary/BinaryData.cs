/*
 * Holds a growable byte image in one list and offers ways to fill it, pad it to 4-byte words, add
 * a trailer and read or patch single bytes. The image can come from a single byte, an array, a
 * list, a stream, a binary file or an Intel HEX file. Members that change the bytes call
 * OnEventBinaryDataChanged afterwards, except ResetBinData. That call first recomputes the cached
 * CRCist over every byte except the last eight, then raises EventBinaryDataChanged. The trailer
 * built by AddModuleNr followed by AddCRC is a 4-byte module number and then a 4-byte CRC, so the
 * two calls must run in that order; CRCsoll reads the last four bytes back. Equality compares
 * contents byte by byte, and the nested NUnit fixture checks each member, including the class,
 * member and error numbers each throw carries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

using Cyvofen.Core.Errorhandling;

using NUnit.Framework;

namespace Cyvofen.Core.Binary
{
	/// <summary>
	/// Enthält die Datenbits die zum Flashen des SCs benoetigt werden.
	/// </summary>
	public class BinaryData
	{
		/// <summary>
		/// Die Daten, die geflasht werden sollen.
		/// </summary>
		[NonSerialized] protected List<byte> _pBinaryData;

		/// <summary>
		/// Der CRC der ist-Daten.
		/// </summary>
		[NonSerialized] private UInt32 mCrcIst;

	    /// <summary>
	    /// Error configuration used by every throw in this instance, loaded from an embedded XML
	    /// resource and tagged with the BinaryData class id; each instance builds its own. In each
	    /// Error(this._EC, n, memberId, ...) call, n is the error number within that member and
	    /// memberId names the member; the tests read them back as ErrorID and MethodID.
	    /// </summary>
	    [NonSerialized] private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.FCoreLib.xml"), "FCoreLib", (uint)ErrorClassIdEnum.BinaryData);

		//Delegate and Event-Deklaration
		public delegate void DelegateBinaryDataChanged();
		/// <summary>
		/// Raised after each content change, once CRCist has been recomputed, so handlers already
		/// see the new CRC. Trim32Bit raises it once per padding byte through Add, and ResetBinData
		/// does not raise it at all.
		/// </summary>
		public event DelegateBinaryDataChanged EventBinaryDataChanged;


		/// <summary>
		/// Liefert den aktuellen CRC32 originalen Daten
		/// </summary>
		public UInt32 CRCist
		{
			// Returns the cached value rather than computing on read: calcCRC refreshes it only
			// inside OnEventBinaryDataChanged, so it matches the content as of the last raised
			// change.
			get { return this.mCrcIst; }
		}

		/// <summary>
		/// Liefert den CRC32 der in den BinaryData vorhanden ist.
		/// </summary>
		public UInt32 CRCsoll
		{
			// Rebuilds a UInt32 from the last four bytes, the slot AddCRC appends to and ResetCRC
			// overwrites, using BitConverter in machine byte order, the same order AddCRC wrote.
			// With fewer than four bytes the negative list index throws
			// ArgumentOutOfRangeException and the getter returns 0 instead, so 0 also stands for a
			// list too short to hold a trailer.
			get
			{
				Byte[] bytes = new Byte[4];
				try
				{
					// Example: with 16 bytes this reads indexes 12 to 15, the CRC slot that
					// follows the module number at indexes 8 to 11.
					bytes[0] = this._pBinaryData[this._pBinaryData.Count - 4];
					bytes[1] = this._pBinaryData[this._pBinaryData.Count - 3];
					bytes[2] = this._pBinaryData[this._pBinaryData.Count - 2];
					bytes[3] = this._pBinaryData[this._pBinaryData.Count - 1];
					return BitConverter.ToUInt32(bytes, 0);
				}
				catch (ArgumentOutOfRangeException ex)
				{
					return 0;
				}
			}
		}
		#region Constructors
		/// <summary>
		/// Standard-Construktor, der die BinaryData mit leeren Werten initialisert.
		/// </summary>
		public BinaryData()
		{
			// Starts empty without raising the change event, so CRCist keeps the field default 0.
			this._pBinaryData = new List<byte>();
		}

		/// <summary>
		/// Construktor, der die BinaryData mit dem übergebenen Byte initialisert.
		/// </summary>
		/// <param name="dataByte">Datenbyte welches die BinaryData enthalten sollen</param>
		public BinaryData(byte dataByte)
		{
			this._pBinaryData = new List<byte>();
			this._pBinaryData.Add(dataByte);

			// Raised from within the constructor, where no handler can be attached yet, so in
			// effect this only sets CRCist; one byte is below the 8-byte threshold, so it becomes
			// 0.
			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Construktor, der die BinaryData mit dem übergebenen Byte-Feld initialisert.
		/// </summary>
		/// <param name="byteArray">Datenbytes welche die BinaryData enthalten sollen</param>
		public BinaryData(byte[] byteArray)
		{
			// A null array is rejected before the list exists, as error 1 of this constructor.
			if (byteArray == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)ConstructorIdEnum.BinaryData_ByteArray));

			// A fresh list is filled byte by byte, so later writes to the caller's array do not
			// reach this object.
			this._pBinaryData = new List<byte>();

			foreach (byte databyte in byteArray)
			{
				this._pBinaryData.Add(databyte);
			}

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Construktor, der die BinaryData mit den übergebenen Datenbytes initialisert.
		/// </summary>
		/// <param name="byteList">Datenbytes welche die BinaryData enthalten sollen</param>
		public BinaryData(List<byte> byteList)
		{
			if (byteList == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)ConstructorIdEnum.BinaryData_ByteList));

			// As with the array overload, the bytes are copied into a new list instead of keeping
			// the caller's list.
			this._pBinaryData = new List<byte>();

			foreach (byte databyte in byteList)
			{
				this._pBinaryData.Add(databyte);
			}

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Construktor, der die BinaryData mit dem übergebenen Stream initialisert.
		/// </summary>
		/// <param name="stream">Eingabe-Stream</param> 
		public BinaryData(Stream stream)
		{
			if (stream == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)ConstructorIdEnum.BinaryData_Stream));
			// A stream that cannot be read, such as a closed MemoryStream in the tests, is error
			// 2.
			if (stream.CanRead != true) throw new FE_ErrorException(new Error(this._EC, 2, (uint)ConstructorIdEnum.BinaryData_Stream));

			this._pBinaryData = new List<byte>();

			// Rewinds before reading so the whole stream is taken even right after a caller wrote
			// into it; the tests write a MemoryStream and pass it without seeking. This needs a
			// seekable stream, unlike Add(Stream), which reads from the current position.
			stream.Position = 0;
			// ReadByte returns -1 at the end of the stream; every other result lies in 0 to 255,
			// so the byte cast below loses nothing.
			int newbyte = stream.ReadByte();
			while (newbyte > -1)
			{
				this._pBinaryData.Add((byte)newbyte);
				newbyte = stream.ReadByte();
			}

			this.OnEventBinaryDataChanged();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Hängt den übergebenen Byte-Wert an die BinaryData hinten an.
		/// </summary>
		/// <param name="dataByte">Datenbyte, welches an die BinaryData hinten angehängt werden soll</param>
		public void Add(byte dataByte)
		{
			// Each call appends and raises the change event once; Trim32Bit relies on this, so
			// padding n bytes means n events and n CRC recomputations.
			this._pBinaryData.Add(dataByte);

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt den übergebenen Datenbytes-Feld an die BinaryData hinten an.
		/// </summary>
		/// <param name="byteArray">Datenbytes, welche an die BinaryData hinten angehängt werden soll</param>
		public void Add(Byte[] byteArray)
		{
			if (byteArray == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_Add_ByteArray));

			foreach (byte databyte in byteArray)
			{
				this._pBinaryData.Add(databyte);
			}

			// The event is raised even for an empty array, when nothing was appended.
			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt den übergebenen Datenbytes-Feld an die BinaryData hinten an.
		/// </summary>
		/// <param name="byteArray">Datenbytes, welche an die BinaryData hinten angehängt werden soll</param>
		public void Add(Byte[] byteArray, uint startIndex, uint count)
		{
			// startIndex must point inside the array (error 2), so an empty array is always
			// rejected here, while a valid start with count 0 passes and appends nothing.
			if (byteArray == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount));
			if (startIndex >= byteArray.Length) throw new FE_IndexOutOfRangeException(new Error(this._EC, 2, (uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount));
			// The sum is widened to long so a huge count cannot wrap round and slip past the
			// check. Example with a 7-byte array: start 2 and count 5 give 7 and pass, count 6
			// gives 8 and is error 3.
			if ((long)startIndex + count > byteArray.Length) throw new FE_IndexOutOfRangeException(new Error(this._EC, 3, (uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount));

			// Once the checks pass, startIndex + count is at most the array length, so this uint
			// sum cannot overflow. Example: start 2, count 3 appends indexes 2, 3 and 4.
			for (uint i = startIndex; i < (startIndex + count); i++)
			{
				this._pBinaryData.Add(byteArray[i]);
			}

			// Raised once for the whole range, also when count is 0.
			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt die übergebenen Datenbytes an die BinaryData hinten an.
		/// </summary>
		/// <param name="byteList">Datenbytes, welche an die BinaryData hinten angehängt werden soll</param>
		public void Add(List<byte> byteList)
		{
			if (byteList == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_Add_ByteList));

			foreach (byte databyte in byteList)
			{
				this._pBinaryData.Add(databyte);
			}

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt die übergebenen Datenbytes an die BinaryData hinten an.
		/// </summary>
		/// <param name="inputStream">Stream, welche an die BinaryData hinten angehängt werden soll</param>
		public void Add(Stream inputStream)
		{
			if (inputStream == null) throw new FE_NullPointerException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_Add_Stream));
			if (inputStream.CanRead != true) throw new FE_ErrorException(new Error(this._EC, 2, (uint)MethodIdEnum.BinaryData_Add_Stream));

			// Reads from the stream's current position to its end without rewinding as the
			// constructor does; AddBinFile passes a freshly opened file, which starts at position
			// 0.
			while (true)
			{
				try
				{
					int newbyte = inputStream.ReadByte();
					if (newbyte == -1) break;
					this._pBinaryData.Add((byte)newbyte);
				}
				catch (Exception ex)
				{
					// Any read failure becomes error 3 of this method; bytes appended before the
					// failure stay in the list, and no change event is raised for them, so CRCist
					// still reflects the older content.
					throw new FE_ErrorException(new Error(this._EC, 3, (uint)MethodIdEnum.BinaryData_Add_Stream));
				}
			}

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt die Datenbytes aus der angegebenen Datei an die BinaryData hinten an.
		/// </summary>
		/// <param name="fileName">Dateiname</param>
		public void AddBinFile(string fileName)
		{
			try
			{
				// The using block closes the file on every path, including when Add throws.
				using (FileStream inputFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					this.Add(inputFile);
				}
			}
			catch (FileNotFoundException ex)
			{
				// A missing file maps to error 1 carrying the file name; other failures, such as a
				// missing directory, go on to the general handler below.
				throw new FE_FileNotFoundException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_AddBinFile, fileName));
			}
			catch (Exception ex)
			{
				// Everything else, including an FE_ErrorException thrown by Add(Stream), is
				// rewrapped as error 3 of AddBinFile with the file name and the original message
				// text; the inner error number is not carried over.
				List<String> pErrText = new List<string>();
				pErrText.Add(fileName);
				pErrText.Add(ex.Message);
				throw new FE_ErrorException(new Error(this._EC, 3, (uint)MethodIdEnum.BinaryData_AddBinFile, pErrText));
			}
		}

		/// <summary>
		/// Hängt den berechneten CRC an die BinaryData hinten am.
		/// </summary>
		public void AddCRC()
		{
			// Zero padding first puts the CRC on a word boundary. The CRC then covers every byte
			// except the last four, which hold the module number when AddModuleNr ran just before.
			this.Trim32Bit(0x0);
			CRC32 crcClass = new CRC32();
			// Example: 8 data bytes plus a module number make 12 bytes, the CRC covers the first
			// 8, and after the append the list holds 16.
			UInt32 crcCalc = crcClass.Calc(this._pBinaryData, this._pBinaryData.Count - 4);
			Byte[] crcArray = BitConverter.GetBytes(crcCalc);
			// AddRange writes to the list directly, so only the single event below fires for the
			// four CRC bytes.
			this._pBinaryData.AddRange(crcArray);

			this.OnEventBinaryDataChanged();
		}

		/// <summary>
		/// Hängt die übergebene ModuleNr an die BinaryData hinten an.
		/// </summary>
		/// <param name="moduleNr">ModuleNr, welche an die BinaryData hinten angehängt werden soll</param>
		public void AddModuleNr(UInt32 moduleNr)
		{
			// Padding first keeps the module number word-aligned: 9 data bytes get 3 zero bytes to
			// reach 12, and the 4 number bytes bring the list to 16.
			this.Trim32Bit(0x0);
			// BitConverter uses the machine byte order; CRCsoll and the tests decode with
			// BitConverter as well, so both sides agree.
			Byte[] moduleNrB = BitConverter.GetBytes(moduleNr);
			this._pBinaryData.AddRange(moduleNrB);

			this.OnEventBinaryDataChanged();
		}

		
		/// <summary>
		/// Liefert ein einzelnes Byte an der Stelle 'address' aus den BinaryData.
		/// </summary>
		/// <param name="address">Adresse des gewünschten Bytes.</param>
		public byte GetByte(uint address)
		{
			// address is unsigned, so only the upper bound needs checking. An out-of-range address
			// is error 1 with the address and the current length as error text, each formatted as
			// 0x plus eight hex digits, e.g. 5 becomes 0x00000005.
			if (address >= this._pBinaryData.Count) 
			{
				List<String> pErrText = new List<string>();
				pErrText.Add(String.Format("0x{0:X8}", address));
				pErrText.Add(String.Format("0x{0:X8}", this._pBinaryData.Count));
				throw new FE_IndexOutOfRangeException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_GetByte, pErrText));
			}
			return this._pBinaryData[(int)address];
		}

		/// <summary>
		/// Liefert ein Byte-Array mit der Länge 'size' aus der BinaryData.
		/// </summary>
		/// <param name="address">Anfangsadresse des gewünschten Byte-Arrays.</param>
		/// <param name="size">Anzahl der gewünschten bytes.</param>
		public byte[] GetBytes(uint address, uint size)
		{
			// The range ends before address + size. With 5 bytes, (2, 2) returns indexes 2 and 3,
			// while (5, 3) gives 8 > 5 and is error 1. Size 0 at address equal to the length
			// passes and returns an empty array. The error text holds the start address and the
			// length, not the size.
			if ((address + size) > this._pBinaryData.Count)
			{
				List<String> pErrText = new List<string>();
				pErrText.Add(String.Format("0x{0:X8}", address));
				pErrText.Add(String.Format("0x{0:X8}", this._pBinaryData.Count));
				throw new FE_IndexOutOfRangeException(new Error(this._EC, 1, (uint)MethodIdEnum.BinaryData_GetBytes, pErrText));
			}
			// A new array is returned each time, so callers may change it without touching the
			// stored bytes.
			byte[] buffByte = new byte[size];
			
			for(int i=0;i<size;i++)
				buffByte[i]=this._pBinaryData[(int)(address + i)];

			return buffByte;
		}

		/// <summary>
		/// Liest eine Intel-Hex-Datei an den Datensätzen ein.
		/// </summary>
		public void ReadIntelHexFile(string filename)
		{
			// Reading goes on while this is true; it is replaced by each addRecord result, so the
			// record processor decides when the loop stops.
			bool bIsEOF = true;

			try
			{
				// The reader wraps the raw file, and both are closed after the record loop below.
				FileStream hexFile = new FileStream(filename, FileMode.Open, FileAccess.Read);
				BinaryReader br = new BinaryReader(hexFile);
				HexRecord tmpREC;
				// Address window handed to the processor: 0x8000000 to 0x801FFFF inclusive, which
				// is 0x20000 = 131072 bytes.
				const uint LWRFLS_INTEL_BANK_START_ADDR = 0x8000000; //Startadresse für Celeon
				const uint LWRFLS_INTEL_BANK_END_ADDR = 0x801FFFF; //Endadresse für Celeon = Start + Lesebankgröße - 1
				// The processor is given this object's own list object by reference together with
				// the window bounds and 0x0, so anything it does to that list acts on the live
				// data of this instance.
				HexRecordProcessor processorOTP = new HexRecordProcessor(LWRFLS_INTEL_BANK_START_ADDR, LWRFLS_INTEL_BANK_END_ADDR, 0x0, this._pBinaryData); //Lesebank

				try
				{
					while(bIsEOF == true)
					{
						// Bytes before a record start are read and skipped one at a time, so line
						// breaks between records do not disturb parsing.
						byte startCode = br.ReadByte();
						// 0x3a is the ASCII colon that opens each Intel HEX record; every field
						// after it is written as two ASCII hex digits per byte.
						if (startCode == 0x3a)
						{
							tmpREC = new HexRecord();

							// Each field is read as raw ASCII characters and turned into a string
							// here before being parsed as hex.
							ASCIIEncoding converter = new ASCIIEncoding();

							// Fields are parsed in record order: length (2 digits), load offset
							// (4), record type (2), the data bytes, then the checksum. Example:
							// ':02001000ABCD76' gives RECLEN 2, LOADOFFSET 0x0010, RECTYP 0, DATA
							// 0xAB and 0xCD, CHECKSUM 0x76.
							tmpREC.RECLEN = byte.Parse(converter.GetString(br.ReadBytes(2)), System.Globalization.NumberStyles.AllowHexSpecifier);
							tmpREC.LOADOFFSET = UInt16.Parse(converter.GetString(br.ReadBytes(4)), System.Globalization.NumberStyles.AllowHexSpecifier);
							tmpREC.RECTYP = byte.Parse(converter.GetString(br.ReadBytes(2)), System.Globalization.NumberStyles.AllowHexSpecifier);
							tmpREC.DATA.Clear();
							// Counts down RECLEN times, reading two hex digits per data byte;
							// RECLEN 0 reads no data and goes straight to the checksum.
							for (int i = tmpREC.RECLEN; i > 0; i--)
							{
								tmpREC.DATA.Add(byte.Parse(converter.GetString(br.ReadBytes(2)), System.Globalization.NumberStyles.AllowHexSpecifier));
							}
							// The checksum is parsed and stored in the record with the other
							// fields before the record is handed to addRecord.
							tmpREC.CHECKSUM = byte.Parse(converter.GetString(br.ReadBytes(2)), System.Globalization.NumberStyles.AllowHexSpecifier);

							// The returned flag controls the loop: true keeps reading records,
							// false stops reading here.
							bIsEOF = processorOTP.addRecord(tmpREC);
						}
					}
				}
				catch (EndOfStreamException ex)
				{
			// EOF
				}

				// Reached both when addRecord stops the loop and when ReadByte hits the end of the
				// file, which throws EndOfStreamException. A short read in the middle of a record
				// works differently: ReadBytes returns fewer characters, Parse then fails, and the
				// failure leaves through the outer catch.
				br.Close();
				hexFile.Close();

				// One change event for the whole file, raised after all records were processed.
				this.OnEventBinaryDataChanged();
			}
			catch (Exception eEXCP)
			{
				// Every failure, including parse errors and file open errors, reaches the caller
				// as the same exception object.
				throw eEXCP;
			}
		}

		/// <summary>
		/// Löscht alle Daten der BinaryData
		/// </summary>
		public void ResetBinData()
		{
			// Swaps in a new empty list without raising the change event, so CRCist keeps the
			// value of the previous content until the next change.
			this._pBinaryData = new List<byte>();
		}

		/// <summary>
		/// Berechnet den CRC der BinaryData (ohne CRC am ende) neu.
		/// </summary>
		public void ResetCRC()
		{
			//Akutellen CRC berechnen
			CRC32 crcClass = new CRC32();
			// Recomputes the CRC over all bytes except the last eight, i.e. the module number and
			// the CRC slot, and overwrites the last four in place. The length is neither padded
			// nor checked, so an existing trailer must be present. Example: with 16 bytes the CRC
			// covers indexes 0 to 7.
			UInt32 crcCalc = crcClass.Calc(this._pBinaryData, this._pBinaryData.Count - 8);
			Byte[] crcArray = BitConverter.GetBytes(crcCalc);

			// i = 0 writes crcArray[3] to the last byte and i = 3 writes crcArray[0] to index
			// Count - 4, which is the same byte order AddCRC appends in. Writing the list directly
			// instead of through the indexer raises one event instead of four.
			for (int i = 0; i < 4; i++)
			{
				this._pBinaryData[this._pBinaryData.Count - 1 - i] = crcArray[3-i];
			}

			this.OnEventBinaryDataChanged();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Liefert die aktuelle Größe der BinaryData.
		/// </summary>
		public int Size
		{
			get { return this._pBinaryData.Count; }
		}

		/// <summary>
		/// Indexer, der die Datenbytes entsprechend ihrer Position aus den BinaryData liefert bzw. beschreibt.
		/// </summary>
		public byte this [int index]
		{
			get
			{
				// Negative index is error 1 and an index at or past the end is error 2; the setter
				// uses 3 and 4 for the same cases, so the tests can tell read failures from write
				// failures.
				if (index < 0) throw new FE_IndexOutOfRangeException(new Error(this._EC, 1, (uint)IndexerIdEnum.BinaryData_ThisByteArray));
				if (index >= this._pBinaryData.Count) throw new FE_IndexOutOfRangeException(new Error(this._EC, 2, (uint)IndexerIdEnum.BinaryData_ThisByteArray));
				return this._pBinaryData[index];
			}
			set
			{	
				if (index < 0) throw new FE_IndexOutOfRangeException(new Error(this._EC, 3, (uint)IndexerIdEnum.BinaryData_ThisByteArray));
				if (index >= this._pBinaryData.Count) throw new FE_IndexOutOfRangeException(new Error(this._EC, 4, (uint)IndexerIdEnum.BinaryData_ThisByteArray));
				this._pBinaryData[index] = value;

				// A single-byte patch raises the change event, so CRCist follows every indexed
				// write.
				this.OnEventBinaryDataChanged();
			}
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Liefert die gesamten BinaryData als Byte-Array. 
		/// </summary>
		/// <returns>Daten als Datenbytes-Feld</returns>
		public byte[] ToByteArray()
		{
			// List.ToArray returns a new array, so the caller cannot change the stored bytes
			// through it.
			return this._pBinaryData.ToArray();
		}


		/// <summary>
		/// Erweitert die Datenbytes-Länge an eine 32-Bit-Wortstrucktur.
		/// </summary>
		/// <param name="trimValue">Wert, der für Trim benutzt werden soll</param>
		public void Trim32Bit(byte trimValue)
		{
			//Check Anzahl der _pBinaryData.Count auf wortbreite
			int modValue = this._pBinaryData.Count % 4;
			// Example: 9 bytes give 9 % 4 = 1, so 3 bytes are added to reach 12; an empty list or
			// a length already divisible by 4 is left unchanged and raises no event.
			if (modValue != 0)
			{
				for (int i = 1; i <= (4 - modValue); i++)
				{
					// Goes through Add, so each padding byte raises its own change event and CRC
					// recomputation.
					this.Add(trimValue);
				}
			}
		}

		#endregion
		#region Protected Functions

		/// <summary>
		/// Protected-Methode, wird die Daten der BinaryData geaendert haben, wird aus dieser Methode das Event 'BinaryDataChanged' ausgeloest.
		/// </summary>
		protected void OnEventBinaryDataChanged()
		{
			// The order matters: CRCist is updated before the handlers run, so a handler reading
			// it sees the value for the new content.
			this.calcCRC();
			// With no subscribers the event field is null, hence the check before invoking it.
			if (EventBinaryDataChanged != null) EventBinaryDataChanged();
		} 
		#endregion

		#region Private Functions
		/// <summary>
		/// Berechnet den CRC der ist-Daten.
		/// </summary>
		private void calcCRC()
		{
			// Below 8 bytes there is no room for data ahead of a module number and a CRC, so
			// CRCist is 0. At exactly 8 bytes Calc is called with length 0.
			if (this._pBinaryData.Count >= 8)
			{
				CRC32 crcClass = new CRC32();
				// Passes an array copy with length Count - 8; example: 12 bytes give a CRC over
				// indexes 0 to 3.
				this.mCrcIst = crcClass.Calc(this._pBinaryData.ToArray(), this._pBinaryData.Count - 8);
			}
			else this.mCrcIst = 0;
		} 
		#endregion

		#region Operatoren

		/// <summary>
		/// ReferenceEquals covers both-null and same-instance without recursing into this operator,
		/// and the casts to object below do the same for the one-null test. Contents are then
		/// compared by length first and then byte by byte through the indexer.
		/// </summary>
		public static bool operator ==(BinaryData bd1, BinaryData bd2)
		{
			// If both are null, or both are same instance, return true.
			if (System.Object.ReferenceEquals(bd1, bd2))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)bd1 == null) || ((object)bd2 == null))
			{
				return false;
			}

			// Return true if the fields match:
			if (bd1.Size != bd2.Size) return false;
			for (int i = 0; i < bd1.Size; i++)
			{
				if (bd1[i] != bd2[i]) return false;
			}

			return true;
		}

		/// <summary>
		/// Mirror of operator ==: each step returns the negation of the matching step there, so the
		/// two operators always give opposite results.
		/// </summary>
		public static bool operator !=(BinaryData bd1, BinaryData bd2)
		{
			// If both are null, or both are same instance, return false.
			if (System.Object.ReferenceEquals(bd1, bd2))
			{
				return false;
			}

			// If one is null, but not both, return true.
			if (((object)bd1 == null) || ((object)bd2 == null))
			{
				return true;
			}

			// Return false if the fields match:
			if (bd1.Size != bd2.Size) return true;
			for (int i = 0; i < bd1.Size; i++)
			{
				if (bd1[i] != bd2[i]) return true;
			}

			return false;
		} 
		#endregion

		#region System-Overrides

		/// <summary>
		/// Uses the same content rule as operator ==; null or an object that is not a BinaryData
		/// gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			// If the passed object is null, return False
			if (obj == null)
			{
				return false;
			}

			// If the passed object is not BinaryData Class, return False
			BinaryData b = obj as BinaryData;
			// Casting to Object makes this a plain reference test instead of a call to the
			// overloaded == operator.
			if ((System.Object)b == null)
			{
				return false;
			}

			// Return true if the fields match:
			if (this.Size != b.Size) return false;
			for (int i = 0; i < b.Size; i++)
			{
				if (this[i] != b[i]) return false;
			}

			return true;
		}

		/// <summary>
		/// Typed overload with the same content rule, avoiding the as-cast; a null argument gives
		/// false.
		/// </summary>
		public bool Equals(BinaryData b)
		{
			// If the passed object is null, return False
			if ((System.Object)b == null)
			{
				return false;
			}

			// Return true if the fields match:
			if (this.Size != b.Size) return false;
			for (int i = 0; i < b.Size; i++)
			{
				if (this[i] != b[i]) return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		} 
		#endregion


		#region Unit-Tests
		// NUnit class 
		
		[TestFixture]
		/// <summary>
		/// Unit-Klasse für BinaryData.
		/// </summary>
		class TestBinaryData
		{
			/// <summary>
			/// Unit-Test für den Construktor BinaryData().
			/// </summary>
			[Test]
			public void Test_BinaryData_Constructor()
			{
				// The default constructor must yield a non-null, empty array.
				BinaryData binarydata = new BinaryData();

				// Soll-Wert
				// Prüfung Überladung mit leeren Wert der BinaryData
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.IsEmpty(binarydata.ToByteArray(), "Das Array darf keine Einträge besitzen");
			}

			/// <summary>
			/// Unit-Test für den Construktor BinaryData(Byte).
			/// </summary>
			[Test]
			public void Test_BinaryData_Constructor_Byte()
			{
				byte[] byteDataB = new byte[] { 0x00, 0x10, 0x20, 0x40, 0x50, 0x60 };
				BinaryData binarydata;

				// Soll-Wert
				foreach (byte byteB in byteDataB)
				{
					// Prüfung Überladung mit gültigen Wert der BinaryData
					binarydata = new BinaryData(byteB);
					// One byte is below the 8-byte threshold of calcCRC, so CRCist must be 0 for
					// every value tried.
					Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
					CollectionAssert.AreEqual(new byte[] { byteB }, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
					UInt32 crc = 0x00;
					Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				}
			}


			/// <summary>
			/// Unit-Test für den Construktor BinaryData(Byte[]).
			/// </summary>
			[Test]
			public void Test_BinaryData_Constructor_ByteArray()
			{
				BinaryData binarydata;

				// ErrorHandling-Test
				bool isOk=false;
				// The error tests follow one pattern: isOk becomes true only inside catch, so the
				// assert after the block fails when nothing was thrown. The constructor throws
				// FE_NullPointerException, so the IsInstanceOf check holds only if that type
				// derives from FE_ErrorException.
				try
				{
					binarydata = new BinaryData((byte[])null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)ConstructorIdEnum.BinaryData_ByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

				// Soll-Wert
				byte[] byteDataA = new byte[] { 0x00, 0x23, 0x40, 0x58, 0x80, 0xC7, 0xFF };
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				// 7 bytes are below the threshold, so CRCist must be 0.
				UInt32 crc = 0x00;
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");

				byteDataA = new byte[] { 0x00, 0x16, 0x23, 0x34, 0x40, 0x58, 0x64, 0x79, 0x80, 0x95, 0xC7, 0xFF };
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				CRC32 tmp = new CRC32();
				// 12 bytes: calcCRC covers 12 - 8 = 4 bytes, the same length the expected value is
				// computed over.
				crc = tmp.Calc(byteDataA, byteDataA.Length - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
			}

			/// <summary>
			/// Unit-Test für den Construktor BinaryData(List-Byte).
			/// </summary>
			[Test]
			public void Test_BinaryData_Constructor_ByteList()
			{
				BinaryData binarydata;

				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata = new BinaryData((List<byte>)null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)ConstructorIdEnum.BinaryData_ByteList, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

				// Soll-Wert
				List<byte> byteDataA = new List<byte>() { 0x00, 0x27, 0x33, 0x65, 0x80, 0xB9, 0xFF };
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				// 7 bytes again give 0.
				UInt32 crc = 0x00;
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");

				byteDataA = new List<byte>() { 0x00, 0x10, 0x27, 0x33, 0x47, 0x54, 0x65, 0x77, 0x80, 0x91, 0xAC, 0xB9, 0xFF };
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				CRC32 tmp = new CRC32();
				// 13 bytes give a CRC over the first 5.
				crc = tmp.Calc(byteDataA, byteDataA.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
			}

			/// <summary>
			/// Unit-Test für den Construktor BinaryData(Stream).
			/// </summary>
			[Test]
			public void Test_BinaryData_Constructor_Stream()
			{
				BinaryData binarydata;

				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata = new BinaryData((Stream)null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)ConstructorIdEnum.BinaryData_Stream, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");
				
				// A closed MemoryStream reports CanRead false, which must lead to error 2.
				Stream testStream = new MemoryStream();
				testStream.Close();
				isOk=false;
				try
				{
					binarydata = new BinaryData(testStream);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)ConstructorIdEnum.BinaryData_Stream, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Übergebener Stream can not read");
				
				// Soll-Wert
				byte[] byteDataA = new byte[] { 0x00, 0x27, 0x36, 0x51, 0x75, 0xFF };
				testStream = new MemoryStream();
				// Write leaves the position at the end of the stream; the constructor's rewind is
				// what makes all six bytes come back.
				testStream.Write(byteDataA, 0, byteDataA.Length);
				
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(testStream);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				UInt32 crc = 0x00;
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");

				byteDataA = new byte[] { 0x00, 0x13, 0x27, 0x36, 0x40, 0x51, 0x66, 0x75, 0x80, 0xA6, 0xFF };
				testStream = new MemoryStream();
				testStream.Write(byteDataA, 0, byteDataA.Length);
				
				// Prüfung Überladung mit gültigen Wert der BinaryData
				binarydata = new BinaryData(testStream);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				CRC32 tmp = new CRC32();
				// 11 bytes give a CRC over the first 3.
				crc = tmp.Calc(byteDataA, byteDataA.Length - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
			}

			/// <summary>
			/// Unit-Test für den Construktor Add(Byte).
			/// </summary>
			[Test]
			public void Test_BinaryData_Add_Byte()
			{
				byte[] byteDataB = new byte[] { 0x00, 0x19, 0x2E, 0x40, 0x54, 0x7C, 0x80, 0xA0, 0xFF };
				BinaryData binarydata;

				// Soll-Wert
				foreach (byte byteB in byteDataB)
				{
					// Prüfung Add mit gültigen Wert der BinaryData
					binarydata = new BinaryData();
					Boolean isEventBinaryDataChangedRaised = false;
					// The anonymous handler only sets a flag, which proves that Add raised the
					// event.
					binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
					binarydata.Add(byteB);
					Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
					CollectionAssert.AreEqual(new byte[] { byteB }, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
					UInt32 crc = 0x00;
					Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
					Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
				}
				// 8 bytes plus the one appended make 9, so CRCist covers only the first byte.
				byte[] byteDataA = new byte[] { 0x00, 0x18, 0x35, 0x40, 0x61, 0x80, 0xB4, 0xFF };
				foreach (byte byteB in byteDataB)
				{
					// Prüfung Add mit gültigen Wert der BinaryData
					binarydata = new BinaryData(byteDataA);
					Boolean isEventBinaryDataChangedRaised = false;
					binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
					binarydata.Add(byteB);
					Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
					List<byte> manDataBList = new List<byte>();
					manDataBList.AddRange(byteDataA);
					manDataBList.Add(byteB);
					CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
					CRC32 tmp = new CRC32();
					UInt32 crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
					Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
					Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
				}
			}

			/// <summary>
			/// Unit-Test für den Construktor Add(Byte[]).
			/// </summary>
			[Test]
			public void Test_BinaryData_Add_ByteArray()
			{
				
				// Soll-Wert
				BinaryData binarydata= new BinaryData();
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata.Add((byte[])null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

				byte[] byteDataA = new byte[] { 0x00, 0x24, 0x40, 0x67, 0x80, 0xA1, 0xC3, 0xFF };
				binarydata = new BinaryData();
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				UInt32 crc = 0x00;
				// Eight bytes reach the threshold, so calcCRC calls Calc with length 0; this
				// expects that call to give 0.
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");

				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				// Soll-Wert
				binarydata = new BinaryData(byteDataB);
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(byteDataA);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
				CRC32 tmp = new CRC32();
				// 5 + 8 = 13 bytes, so the CRC covers the first 5.
				crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
			}

			/// <summary>
			/// Unit-Test für den Construktor Add(Byte[]) mit Start und Count.
			/// </summary>
			[Test]
			public void Test_BinaryData_Add_ByteArray_WithStartIndexAndCount()
			{
				// Soll-Wert
				byte[] byteDataA = new byte[] { 0x00, 0x10, 0x20, 0x40, 0x60, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData();
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata.Add((byte[])null, 0, 1);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");
										
				// Soll-Wert
				binarydata = new BinaryData();
				// ErrorHandling-Test
				isOk=false;
				try
				{
					// A start index equal to the length (7) must fail the first range check, error
					// 2.
					binarydata.Add(byteDataA, (uint)byteDataA.Length, 1);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet: Übergabe-Parameter StartIndex = IndexOutOfRange");

				// Soll-Wert
				binarydata = new BinaryData();
				// ErrorHandling-Test
				isOk=false;
				try
				{
					// Count 8 on a 7-byte array gives 0 + 8 > 7, error 3.
					binarydata.Add(byteDataA, 0, (uint)(byteDataA.Length + 1));
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteArray_WithStartIndexAndCount, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(3, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet: Übergabe-Parameter Count = IndexOutOfRange");

				// Soll-Wert
				binarydata = new BinaryData();
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA, 0, (uint)byteDataA.Length);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				UInt32 crc = 0x00;
				// 7 bytes are below the threshold, so CRCist is 0.
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");

				binarydata = new BinaryData();
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				// Copies indexes 2 to 4, i.e. 0x20, 0x40 and 0x60.
				binarydata.Add(byteDataA, 2, 3);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				byte[] byteRefData = new byte[3];
				Array.Copy(byteDataA, 2, byteRefData, 0, 3);
				CollectionAssert.AreEqual(byteRefData, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				crc = 0x00;
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");


				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				// Soll-Wert
				binarydata = new BinaryData(byteDataB);
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA, 0, (uint)byteDataA.Length);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(byteDataA);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
				CRC32 tmp = new CRC32();
				// 5 + 7 = 12 bytes, so the CRC covers the first 4.
				crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");

				// Soll-Wert
				binarydata = new BinaryData(byteDataB);
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA, 2, 3);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				byteRefData = new byte[3];
				Array.Copy(byteDataA, 2, byteRefData, 0, 3);
				manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(byteRefData);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
				tmp = new CRC32();
				// 5 + 3 = 8 bytes, so both sides compute Calc with length 0.
				crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
			}

			/// <summary>
			/// Unit-Test für den Construktor Add(List-Byte).
			/// </summary>
			[Test]
			public void Test_BinaryData_Add_ByteList()
			{
				
				
				// Soll-Wert
				BinaryData binarydata = new BinaryData();
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata.Add((List<byte>)null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_ByteList, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

				List<byte> byteDataA = new List<byte>() { 0x00, 0x13, 0x28, 0x40, 0x65, 0x80, 0xFF };
				binarydata = new BinaryData();
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				UInt32 crc = 0x00;
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");

				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				// Soll-Wert
				binarydata = new BinaryData(byteDataB);
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(byteDataA);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(byteDataA);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
				CRC32 tmp = new CRC32();
				// 5 + 7 = 12 bytes, CRC over the first 4.
				crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
			}

			/// <summary>
			/// Unit-Test für den Construktor Add(Stream).
			/// </summary>
			[Test]
			public void Test_BinaryData_Add_Stream()
			{
				// Soll-Wert
				BinaryData binarydata = new BinaryData();
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					binarydata.Add((Stream)null);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_Stream, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1");

				Stream testStream = new MemoryStream();
				testStream.Close();
				binarydata = new BinaryData();
				isOk=false;
				try
				{
					// The closed stream must fail the CanRead check as error 2 of Add(Stream).
					binarydata.Add(testStream);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_Add_Stream, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_ErrorException erwartet: Übergebener Stream can not read");

				byte[] byteDataA = new byte[] { 0x00, 0x15, 0x32, 0x40, 0x80, 0xFF };
				// A MemoryStream built over the array starts at position 0, so Add(Stream), which
				// does not rewind, still reads all six bytes.
				testStream = new MemoryStream(byteDataA);
				binarydata = new BinaryData();
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				binarydata.Add(testStream);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Das Array besitzt nicht die richtigen Einträge");
				UInt32 crc = 0x00;
				// 6 bytes are below the threshold, so CRCist is 0.
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");

				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				// Soll-Wert
				binarydata = new BinaryData(byteDataB);
				isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				// A new stream is needed because the previous one was read to its end.
				testStream = new MemoryStream(byteDataA);
				binarydata.Add(testStream);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(byteDataA);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Das Array besitzt einen falschen Eintrag");
				CRC32 tmp = new CRC32();
				crc = tmp.Calc(manDataBList, manDataBList.Count - 8);
				Assert.AreEqual(crc, binarydata.CRCist, "Die CRC-32 liefert einen falsch berechneten Wert");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der Add-Methode ausgelöst");
			}

			/// <summary>
			/// Unit-Test für die Methode AddCRC().
			/// </summary>
			[Test]
			public void Test_BinaryData_AddCRC()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
				BinaryData binarydata = new BinaryData(byteDataB);
				UInt32 moduleNr = 1234;
				byte[] moduleNrB = BitConverter.GetBytes(moduleNr);
				binarydata.AddModuleNr(moduleNr);
				binarydata.AddCRC();
				CRC32 crc = new CRC32();
				// 8 data bytes need no padding, and AddCRC covers the data but not the module
				// number, hence Calc over byteDataB alone.
				UInt32 crcWert = crc.Calc(byteDataB, byteDataB.Length);
				byte[] crcB = BitConverter.GetBytes(crcWert);
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(moduleNrB);
				manDataBList.AddRange(crcB);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Die BinaryData liefert falsche Werte");

				byteDataB = new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90 };
				binarydata = new BinaryData(byteDataB);
				moduleNr = 4567;
				moduleNrB = BitConverter.GetBytes(moduleNr);
				binarydata.AddModuleNr(moduleNr);
				binarydata.AddCRC();
				// 9 data bytes were padded to 12 by AddModuleNr, so the expected CRC is built over
				// the same 12 padded bytes.
				List<byte> manDataBTrim32Bit = new List<byte>();
				trimData32Bit(byteDataB, manDataBTrim32Bit);
				crc = new CRC32();
				crcWert = crc.Calc(manDataBTrim32Bit, manDataBTrim32Bit.Count);
				crcB = BitConverter.GetBytes(crcWert);
				manDataBList = new List<byte>();
				trimData32Bit(byteDataB, manDataBList);
				manDataBList.AddRange(moduleNrB);
				manDataBList.AddRange(crcB);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Die BinaryData liefert falsche Werte");
			}


			/// <summary>
			/// Unit-Test für die Methode AddModuleNr(UInt32).
			/// </summary>
			[Test]
			public void Test_BinaryData_AddModuleNr()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				UInt32 moduleNr = 1234;
				byte[] moduleNrB = BitConverter.GetBytes(moduleNr);
				binarydata.AddModuleNr(moduleNr);
				List<byte> manDataBList = new List<byte>();
				manDataBList.AddRange(byteDataB);
				manDataBList.AddRange(moduleNrB);
				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Die BinaryData liefert falsche Werte");

				// Soll-Wert
				byteDataB = new byte[] { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0xFF };
				binarydata = new BinaryData(byteDataB);
				moduleNr = 5678;
				moduleNrB = BitConverter.GetBytes(moduleNr);
				binarydata.AddModuleNr(moduleNr);
				manDataBList = new List<byte>();
				// trimData32Bit reproduces the 3 zero bytes AddModuleNr adds after the 9 data
				// bytes.
				trimData32Bit(byteDataB, manDataBList);
				manDataBList.AddRange(moduleNrB);

				CollectionAssert.AreEqual(manDataBList, binarydata.ToByteArray(), "Die BinaryData liefert falsche Werte");
			}

			/// <summary>
			/// Unit-Test für den Indexer und die Methode GetByte(UInt).
			/// </summary>
			[Test]
			public void Test_BinaryData_GetByte()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					// An address equal to the length is the first invalid one and must be error 1.
					binarydata.GetByte((uint)byteDataB.Length);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_GetByte, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet");

				for (uint i = 0; i < byteDataB.Length; i++)
				{
					byte byteData = binarydata.GetByte(i);
					Assert.AreEqual((int)byteDataB[i], (int)byteData, "GetByte() liefert einen falschen Wert aus den BinaryData"); 
				}
			}

			/// <summary>
			/// Unit-Test für die Methode GetBytes(UInt).
			/// </summary>
			[Test]
			public void Test_BinaryData_GetBytes()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					// 5 + 3 = 8 exceeds the 5 stored bytes, so this must throw.
					binarydata.GetBytes(5, 3);
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)MethodIdEnum.BinaryData_GetBytes, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet");

				// Soll-Wert
				byte[] byteRefDataB = new byte[3];
				Array.Copy(byteDataB, 0, byteRefDataB, 0, 3);

				byte[] byteData = binarydata.GetBytes(0, 3);
				CollectionAssert.AreEqual(byteRefDataB, byteData, "GetBytes() liefert die falschen Werte aus den BinaryData");

				byteRefDataB = new byte[2];
				Array.Copy(byteDataB, 2, byteRefDataB, 0, 2);

				// Indexes 2 and 3 hold 0x40 and 0x80.
				byteData = binarydata.GetBytes(2, 2);
				CollectionAssert.AreEqual(byteRefDataB, byteData, "GetBytes() liefert die falschen Werte aus den BinaryData");
			}

			/// <summary>
			/// Unit-Test für die Methode ResetBinData().
			/// </summary>
			[Test]
			public void Test_BinaryData_ResetBinData()
			{
				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				binarydata.ResetBinData();
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				// After the reset the array must be empty but not null.
				CollectionAssert.IsEmpty(binarydata.ToByteArray(), "Das Array darf keine Einträge besitzen");
			}

			/// <summary>
			/// Unit-Test für die Methode ResetCRC().
			/// </summary>
			[Test]
			public void Test_BinaryData_ResetCRC()
			{
				byte[] byteDataB = new byte[] { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70 };
				BinaryData binarydata = new BinaryData(byteDataB);
				binarydata.AddModuleNr(1234);
				binarydata.AddCRC();
				byteDataB[0] = 0xAA;
				// Changes the first data byte in both the expected array and the object, which
				// leaves the stored CRC stale; the handler is attached afterwards so only the
				// event from ResetCRC counts.
				binarydata[0] = 0xAA;
				// Soll-Wert
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				
				binarydata.ResetCRC();
				CRC32 crc = new CRC32();
				// One-argument Calc over the 8 data bytes: with 16 bytes, ResetCRC covers 16 - 8 =
				// 8 bytes, the module number not included.
				UInt32 crcWert = crc.Calc(byteDataB);
				byte[] crcWertB = BitConverter.GetBytes(crcWert);
				byte[] moduleNrB = BitConverter.GetBytes((UInt32)1234);
				List<byte> byteDataBList = new List<byte>();
				byteDataBList.AddRange(byteDataB);
				byteDataBList.AddRange(moduleNrB);
				byteDataBList.AddRange(crcWertB);
				CollectionAssert.AreEqual(byteDataBList, binarydata.ToByteArray(), "Die BinaryData liefert falsche Werte");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht in der ResetCRC-Methode ausgelöst");
			}

			/// <summary>
			/// Unit-Test für die Property Size.
			/// </summary>
			[Test]
			public void Test_BinaryData_Size()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				Assert.IsNotNull(binarydata.ToByteArray(), "Das Array darf keinen Null-Pointer liefern");
				Assert.AreEqual(byteDataB.Length, binarydata.ToByteArray().Length, "Das Array liefert die falsche Anzahl an Einträgen");
			}

			/// <summary>
			/// Unit-Test für den Indexer This.
			/// </summary>
			[Test]
			public void Test_BinaryData_This()
			{
				// Soll-Wert
				byte[] byteDataB = new byte[] { 0x00, 0x10, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataB);
				// ErrorHandling-Test
				bool isOk=false;
				try
				{
					// Reading index -1 must be error 1 of the indexer.
					byte byteDataTmp = binarydata[-1];
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)IndexerIdEnum.BinaryData_ThisByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeExceptioin erwartet: Index < 0");

				// ErrorHandling-Test
				isOk=false;
				try
				{
					// Reading at the length must be error 2.
					byte byteDataTmp = binarydata[byteDataB.Length];
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)IndexerIdEnum.BinaryData_ThisByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet: Index >= Count");

				// Soll-Wert
				int index = 0;
				byte byteData = binarydata[index];
				Assert.AreEqual((int)byteDataB[index], (int)byteData, "Abfrage eines Daten-Byte mit This[index] liefert einen falschen Wert aus den BinaryData");

				// ErrorHandling-Test
				isOk=false;
				try
				{
					// Writing index -1 must be error 3, separate from the read case.
					binarydata[-1] = 0xAA;
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)IndexerIdEnum.BinaryData_ThisByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(3, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet: Index < 0");

				isOk=false;
				try
				{
					// Writing at the length must be error 4.
					binarydata[byteDataB.Length] = 0xAA;
				}
				catch (Exception ex)
				{
					Assert.IsInstanceOf(typeof(FE_IndexOutOfRangeException), ex, "FE_IndexOutOfRangeException erwartet");
					Assert.AreEqual((uint)ErrorClassIdEnum.BinaryData, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual((uint)IndexerIdEnum.BinaryData_ThisByteArray, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(4, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					isOk = true;
				}
				Assert.IsTrue(isOk,"FE_IndexOutOfRangeException erwartet: Index >= Count");

				// Soll-Wert
				Boolean isEventBinaryDataChangedRaised = false;
				binarydata.EventBinaryDataChanged += delegate { isEventBinaryDataChangedRaised = true; };
				index = 0;
				// A valid write must store the value and raise the change event.
				binarydata[index] = 0xAA;
				Assert.AreEqual(0xAA, (int)binarydata.ToByteArray()[index], "Setzen eines Daten-Byte mit This[index] schreibt einen falschen Wert in die BinaryData");
				Assert.IsTrue(isEventBinaryDataChangedRaised, "Das Event-BinaryDataChanged wurde nicht im Set-Accessor des Indexer ausgelöst");
			}

			/// <summary>
			/// Unit-Test für die Methode ToByteArray().
			/// </summary>
			[Test]
			public void Test_BinaryData_ToByteArray()
			{
				byte[] byteDataA = new byte[] { 0x00, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataA);
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "ToByteArray() liefert die falschen Werte aus den BinaryData");

				byteDataA = new byte[] { 0x10, 0x24, 0x37, 0x55, 0x76, 0xA1, 0xC8 };
				binarydata = new BinaryData(byteDataA);
				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "ToByteArray() liefert die falschen Werte aus den BinaryData");
			}

			/// <summary>
			/// Unit-Test für die Methode Trim32Bit().
			/// </summary>
			[Test]
			public void Test_BinaryData_Trim32Bit()
			{
				byte[] byteDataA = new byte[] { 0x00, 0x01, 0x08, 0x10, 0x20, 0x40, 0x80, 0xFF };
				BinaryData binarydata = new BinaryData(byteDataA);
				// 8 bytes are already word-aligned and must stay unchanged.
				binarydata.Trim32Bit(0);

				CollectionAssert.AreEqual(byteDataA, binarydata.ToByteArray(), "Trim32Bit() hat die BinaryData unzulässig geändert");

				byteDataA = new byte[] { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0 };
				binarydata = new BinaryData(byteDataA);
				// 11 bytes must grow to 12 with one zero byte.
				binarydata.Trim32Bit(0);

				List<byte> refByteList = new List<byte>();
				trimData32Bit(byteDataA, refByteList);

				CollectionAssert.AreEqual(refByteList, binarydata.ToByteArray(), "Trim32Bit() hat die BinaryData unzulässig geändert");

				byteDataA = new byte[] { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80, 0x90, 0xA0, 0xB0, 0xC0 };
				binarydata = new BinaryData(byteDataA);
				// 13 bytes must grow to 16 with three zero bytes.
				binarydata.Trim32Bit(0);

				refByteList = new List<byte>();
				trimData32Bit(byteDataA, refByteList);

				CollectionAssert.AreEqual(refByteList, binarydata.ToByteArray(), "Trim32Bit() hat die BinaryData unzulässig geändert");
			}

			/// <summary>
			/// Hilfe-Methode für die Unit-Tests: Erweitert ein Byte-Array auf 32-Bit-Struktur mit Inhalt 0x00
			/// </summary>
			/// <param name="dataBytes">Daten-Bytes die erweitert werdene sollen</param>
			/// <param name="refByteList">Referenz-Liste wo die erweiteten Daten abgelegt werden sollen</param>
			private void trimData32Bit(byte[] dataBytes, List<byte> refByteList)
			{
				// Output is produced only for lengths that are not multiples of 4: the data
				// followed by 4 minus the remainder zero bytes. For a multiple of 4 the list stays
				// empty, so the tests call it only with unaligned lengths.
				int modValue = dataBytes.Length % 4;
				if (modValue != 0)
				{
					int trimValue = 4 - modValue;
					refByteList.AddRange(dataBytes);
					// A new byte array is zero-filled, which matches the trim value 0 the tested
					// members use.
					refByteList.AddRange(new byte[trimValue]);
				}
			}
		}
		
		#endregion
	}
}
