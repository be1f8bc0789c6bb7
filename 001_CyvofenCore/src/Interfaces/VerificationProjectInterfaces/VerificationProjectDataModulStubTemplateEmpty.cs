/*
 * Abstract test-double base for IVerificationProjectDataModul, covering compression, the CPU
 * flags, the module number, the checksum and stream output; each member throws
 * NotImplementedException.
 */
namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
	using System;
	using System.IO;
	public abstract class VerificationProjectDataModulStubTemplateEmpty : IVerificationProjectDataModul
	{
		public virtual void Compress(byte[] data)
		{
			throw new NotImplementedException(); 
		}
		
		public virtual System.IO.MemoryStream Decompress()
		{
			throw new NotImplementedException(); 
		}
		
		/// <summary>
		/// BinData, EncryptedBinaryData, PageAlign, CRC and ToStream are not virtual, so only
		/// Compress, Decompress, CPU1, CPU2 and ModulNumber can be overridden; the rest throw in
		/// subclasses unless hidden or re-implemented through the interface.
		/// </summary>
		public byte[] BinData
		{
			get { throw new NotImplementedException(); } 
		}
		
		public virtual bool CPU1
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual bool CPU2
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public bool EncryptedBinaryData
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public virtual uint ModulNumber
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public bool PageAlign
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); } 
		}
		
		public uint CRC
		{
			get { throw new NotImplementedException(); } 
		}
		
		public void ToStream(Stream targetstream)
		{
			throw new NotImplementedException(); 
		}
	}

}
