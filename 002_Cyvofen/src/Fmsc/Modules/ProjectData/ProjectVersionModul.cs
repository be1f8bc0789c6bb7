/*
 * Stores a project version number and a program Version as five Int32 values in the platform's
 * byte order: project version, then Major, Minor, Build and Revision, followed by the module
 * number and a CRC. An instance can be built from values, where each setter call rebuilds the
 * binary data. It can also be read back from bytes, bytes with a CRC flag, or a stream; in those
 * cases the base constructor fills _BinData and readBinData parses it at fixed offsets. The test
 * fixture round-trips one version through all three read paths.
 */
using System;
using System.IO;
using Cyvofen.Core.Binary;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.ProjectData
{
   public class ProjectVersionModul : Modul
   {
	   private Version _ProgramVersion;
	   private Int32 _ProjectVersion;

	   /// <summary>
	   /// A null ProgramVersion makes generateBinData throw a NullReferenceException when it reads
	   /// Major.
	   /// </summary>
	   public ProjectVersionModul(Int32 ProjectVersion, Version ProgramVersion)
	   {
		   this._ProgramVersion=ProgramVersion;
		   this._ProjectVersion=ProjectVersion;
		   this._Modulnr=(UInt32)ItemTypeIDs.ProjectVersion;
		   generateBinData();
	   }
	   /// <summary>
	   /// The base constructor fills _BinData first. readBinData then parses it, and _Modulnr is
	   /// assigned after the parse.
	   /// </summary>
	   public ProjectVersionModul(Byte[] binData)
		   : base(binData)
	   {
		   readBinData();
		   this._Modulnr=(UInt32)ItemTypeIDs.ProjectVersion;
	   }
	   public ProjectVersionModul(Byte[] binData,Boolean crcTest)
		   : base(binData,crcTest)
	   {
		   readBinData();
		   this._Modulnr=(UInt32)ItemTypeIDs.ProjectVersion;
	   }

	   public ProjectVersionModul(Stream modulstream):base(modulstream)
	   {
		   readBinData();
		   this._Modulnr=(UInt32)ItemTypeIDs.ProjectVersion;
	   }

	   #region Get/Set

	   public Version ProgramVersion
	   {
		   get { return this._ProgramVersion;}
		   // The setters regenerate _BinData, so a change is reflected in BinData.
		   set { this._ProgramVersion=value; generateBinData(); }
	   }
	   public Int32 ProjectVersion
	   {
		   get { return this._ProjectVersion;}
		   set { this._ProjectVersion=value; generateBinData(); }
	   }

	   #endregion Get/Set

	   /// <summary>
	   /// Replaces the old data and rebuilds it from both fields, so the module number and CRC are
	   /// appended again on each call.
	   /// </summary>
	   private void generateBinData()
	   {
		   this._BinData=new BinaryData();
		   foreach(Byte value in BitConverter.GetBytes(_ProjectVersion))
		   {
			   this._BinData.Add(value);
		   }
		   foreach(Byte value in BitConverter.GetBytes(_ProgramVersion.Major))
		   {
			   this._BinData.Add(value);
		   }
		   foreach(Byte value in BitConverter.GetBytes(_ProgramVersion.Minor))
		   {
			   this._BinData.Add(value);
		   }
		   foreach(Byte value in BitConverter.GetBytes(_ProgramVersion.Build))
		   {
			   this._BinData.Add(value);
		   }
		   // Revision is -1 for a Version built with fewer than four parts. It is stored as is,
		   // and read back as a Version with fewer parts.
		   foreach(Byte value in BitConverter.GetBytes(_ProgramVersion.Revision))
		   {
			   this._BinData.Add(value);
		   }
		   this._BinData.AddModuleNr((UInt32)ItemTypeIDs.ProjectVersion);
		   this._BinData.AddCRC();
	   }
	   private void readBinData()
	   {
		   // Offsets 0, 4, 8, 12 and 16 follow the write order in generateBinData.
		   _ProjectVersion=BitConverter.ToInt32(_BinData.GetBytes(0u,4u),0);
		   Int32 major = BitConverter.ToInt32(_BinData.GetBytes(4u,4u),0);
		   Int32 minor = BitConverter.ToInt32(_BinData.GetBytes(8u,4u),0);
		   Int32 Build = BitConverter.ToInt32(_BinData.GetBytes(12u,4u),0);
		   Int32 Revision = BitConverter.ToInt32(_BinData.GetBytes(16u,4u),0);

		   // Example: Version(1,2) is written with Build and Revision as -1, so it is rebuilt as
		   // Version(1,2). Version(1,2,3) has only Revision as -1, so it is rebuilt with three
		   // parts.
		   if(Build<0)
			   _ProgramVersion=new Version(major,minor);
		   else if(Revision<0)
			   _ProgramVersion=new Version(major,minor,Build);
		   else
			   _ProgramVersion=new Version(major,minor,Build,Revision);
	   }
   }

   [TestFixture]
   class ProjectVersionModulTests
   {
	   [Test]
	   public void Test_newProjectVersionModule()
	   {
		   Int32 projectVersion = 12;

		   Version expectedVersion = new Version(2,5,87,689);

		   ProjectVersionModul cut = new ProjectVersionModul(projectVersion,expectedVersion);

		   // 28 bytes are the 20 value bytes plus the module number and the CRC.
		   Assert.AreEqual(28,cut.BinData.Length,"Falsche BinDaten Länge");
		   Assert.AreEqual(projectVersion,cut.ProjectVersion,"Falsche Projectversion gesetzt");
		   Assert.AreEqual(expectedVersion.ToString(),cut.ProgramVersion.ToString(),"Falsche ProgrammVersion gesetzt");


		   ProjectVersionModul valRead = new ProjectVersionModul(cut.BinData);
		   Assert.AreEqual(28,valRead.BinData.Length,"Falsche BinDaten Länge");
		   Assert.AreEqual(projectVersion,valRead.ProjectVersion,"Falsche Projectversion gesetzt");
		   Assert.AreEqual(expectedVersion.ToString(),valRead.ProgramVersion.ToString(),"Falsche ProgrammVersion gesetzt");

		   ProjectVersionModul valRead2 = new ProjectVersionModul(cut.BinData,true);
		   Assert.AreEqual(28,valRead.BinData.Length,"Falsche BinDaten Länge");
		   Assert.AreEqual(projectVersion,valRead2.ProjectVersion,"Falsche Projectversion gesetzt");
		   Assert.AreEqual(expectedVersion.ToString(),valRead2.ProgramVersion.ToString(),"Falsche ProgrammVersion gesetzt");

		   // ToStream writes at the stream's current position, so the stream is rewound before the
		   // module is read back.
		   MemoryStream stream = new MemoryStream();
		   cut.ToStream(stream);
		   stream.Position = 0;
		   ProjectVersionModul valRead3 = new ProjectVersionModul(stream);
		   Assert.AreEqual(28,valRead3.BinData.Length,"Falsche BinDaten Länge");
		   Assert.AreEqual(projectVersion,valRead3.ProjectVersion,"Falsche Projectversion gesetzt");
		   Assert.AreEqual(expectedVersion.ToString(),valRead3.ProgramVersion.ToString(),"Falsche ProgrammVersion gesetzt");
	   }
   }
}
