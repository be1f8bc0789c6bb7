/*
 * NUnit tests for BuildMain, which takes lists of IModul objects through AddModules and returns
 * the resulting set through GetModules and typed properties such as Modul_ProjectData. Each test
 * builds its input either from typed module classes or as plain Modul objects wrapped around byte
 * arrays. It then checks what BuildMain adds, drops, converts, reorders or rejects. The expected
 * ProjectIdModule is recomputed inside the test as a SHA-1 digest over the BinData of chosen
 * modules, so the modules and byte order fed to the hash are part of each expectation. Failures
 * surface as FE_ErrorException and are checked through ErrorTestFramework.TestError against an
 * Error triple.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NUnit.Framework;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Modules.InitData;
using System.Security.Cryptography;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Build
{
  /// <summary>
  /// Every test creates its own BuildMain, so no build state is shared between tests.
  /// </summary>
  [TestFixture]
  public class Test_BuildMain
  {
    /// <summary>
    /// Feeds three modules with mixed CPU1/CPU2 flags (false/true, false/false, true/true) and
    /// expects AddModules to leave CPU1 set and CPU2 cleared on every module it returns, whatever
    /// the input flags were.
    /// </summary>
    [Test]
    public void Test_add_setcpu1_2merker()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      // AddModuleNr runs before AddCRC on the same BinaryData, and only then is the array taken
      // for Modul; the ModulNumber property is set on the object separately afterwards.
      BinaryData bd = new BinaryData(new byte[] { 0x07, 0x05, 0x17, 0x06, 0x08, 0x03, 0x02, 0x05, 0x07, 0x58, 0x0F, 0x20, 0x0B, 0x8F, 0x22 });
      bd.AddModuleNr(115);
      bd.AddCRC();
      IModul m = new Modul(bd.ToByteArray());
      m.ModulNumber = 115;
      m.CPU1 = false;
      m.CPU2 = true;

      // bd is reassigned for each module, so no bytes carry over from the previous one.
      bd = new BinaryData(new byte[] { 0x07, 0x05, 0x2B, 0x06, 0x08, 0x03, 0x02, 0x05, 0x07, 0x1C, 0x0F, 0x20, 0x0B, 0x8F, 0x22 });
      bd.AddModuleNr(100);
      bd.AddCRC();
      IModul m1 = new Modul(bd.ToByteArray());
      m1.ModulNumber = 100;
      m1.CPU1 = false;
      m1.CPU2 = false;

      bd = new BinaryData(new byte[] { 0x07, 0x05, 0x2B, 0x06, 0x08, 0x03, 0x02, 0x05, 0x07, 0x1C, 0x0F, 0x20, 0x0B, 0x8F, 0x22 });
      bd.AddModuleNr(100);
      bd.AddCRC();
      IModul m2 = new Modul(bd.ToByteArray());
      m2.ModulNumber = 103;
      m2.CPU1 = true;
      m2.CPU2 = true;

      list.Add(m);
      list.Add(m1);
      list.Add(m2);

      bm.AddModules(list);

      // The loop covers every module GetModules returns, including any that BuildMain adds itself,
      // so those must carry the same flags too.
      foreach (IModul mod in bm.GetModules())
      {
        Assert.IsTrue(mod.CPU1, "CPU1 Merker nicht gesetzt");
        Assert.IsFalse(mod.CPU2, "CPU2 Merker nicht gelöscht");
      }

    }
    
    #region Test_AddModules
    /// <summary>
    /// Adds a ProjectDataModul in one AddModules call and a second one in a later call on the same
    /// BuildMain. The second call must throw FE_ErrorException with Error(1, 1, 214), so module
    /// numbers have to stay unique across calls, not just within one list.
    /// </summary>
    [Test]
    public void Test_AddModules_AddTheSameModuleNumberTwice()
    {
      IBuild bm = new BuildMain();
      List<IModul> list = new List<IModul>();
      IModul PD = new ProjectDataModul();
      IModul PSM = new PasswortSchutzModul();
      list.Add(PD);
      bm.AddModules(list);

      // A fresh list is built so the second call carries only the new module.
      list = new List<IModul>();
      IModul PD1 = new ProjectDataModul();
      list.Add(PD1);

      //Format Error: modules has the same number
      try
      {
        // PD1 is a different instance from PD but has the same number 115; the conflict is with
        // the module kept from the first call.
        bm.AddModules(list);
        Assert.Fail("FE_ErrorException erwartet: Modul doppelt");
      }
      catch (Exception e)
      {
        // The as cast yields null for any other exception type, and that null is what TestError
        // then receives.
        FE_ErrorException error = e as FE_ErrorException;
        ErrorTestFramework.TestError(error, new Error(1, 1, 214));
      }

    }
    /// <summary>
    /// Passes typed ProjectDataModul and PasswortSchutzModul instances and expects them back under
    /// numbers 115 and 100. It also expects a ProjectIdModule (106) and an empty ErrorModule (105)
    /// that BuildMain adds itself.
    /// </summary>
    [Test]
    public void Test_AddModules_AddPDModulePSModulePIDModuleStronglyTyped()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();
      ProjectDataModul PD = new ProjectDataModul();
      PasswortSchutzModul PSM = new PasswortSchutzModul();
      // The table holds 20 bytes, the length of a SHA-1 digest; the final assert requires its
      // ProjectHash to match the one BuildMain computes.
      BinaryData bdHash = new BinaryData(new byte[] { 0xb9, 0xa4, 0xcc, 0x3f, 0xb8, 0x21, 0xc9, 0xf1, 0x3a, 0xf0, 0xcf, 0xd5, 0xaa, 0xd5, 0x80, 0xae, 0x27, 0x8e, 0xa2, 0x86 });
      ProjectIdModule PIDMHash = new ProjectIdModule(bdHash.ToByteArray(), ProjectIdModule.SourceType.ProjectHash);

      list.Add(PD);

      list.Add(PSM);

      //hash = sha1(PSM + PD)
      SHA1Managed sha1 = new SHA1Managed();
      // The expected digest covers PSM's bytes followed by PD's, the reverse of their order in
      // list; a SHA-1 over a concatenation changes with that order.
      List<Byte> data = new List<byte>();
      data.AddRange(PSM.BinData);
      data.AddRange(PD.BinData);
      byte[] digest = sha1.ComputeHash(data.ToArray());
      ProjectIdModule PIDModule = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      bm.AddModules(list);

      IModul[] moduleList = bm.GetModules();

      // Lookup is by ModulNumber; each typed module passed in must come back equal to the object
      // given.
      Assert.AreEqual(PD, moduleList.FirstOrDefault(m => m.ModulNumber == 115), "ProjectDataModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(PSM, moduleList.FirstOrDefault(m => m.ModulNumber == 100), "PasswordSchutzModul wurde nicht in der Modulliste gefunden");
      
      ProjectIdModule pidm = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pidm); 
      // NUnit compares byte arrays element by element, so this checks the full serialized content,
      // not only the hash property.
      Assert.AreEqual(PIDModule.BinData, pidm.BinData, "Falsche BinData in ProjectIdModule");
      Assert.AreEqual(PIDModule.ProjectHash, pidm.ProjectHash, "Falschberechnete Hash in ProjectIdModule");

      // No ErrorModule was supplied, so this one must have been added by BuildMain, with no
      // entries since nothing failed.
      ErrorModule em = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");

      //zuletzt überprüfen, ob die Properties neugesetzt werden ?
      Assert.AreEqual(PD, bm.Modul_ProjectData, "Eigenschaft Modul_ProjectData wurde nicht gesetzt");
      Assert.AreEqual(PSM, bm.Modul_PasswortSchutz, "Eigenschaft Modul_PasswortSchutz wurde nicht gesetzt");
      // Modul_ProjectID must hold the same module that GetModules lists under 106.
      Assert.AreEqual(pidm, bm.Modul_ProjectID, "Eigenschaft Modul_ProjectID wurde nicht gesetzt");

      Assert.AreEqual(PIDMHash.ProjectHash, pidm.ProjectHash, "ProjectHash von neu-estellen ProjectIdModule muss gleich mit ProjectHash von hinzugefügten ProjectIdModule sein");

    }

    /// <summary>
    /// Same scenario, but every input is a plain Modul. BuildMain is expected to turn numbers 115,
    /// 100, 107, 120 and 106 into ProjectDataModul, PasswortSchutzModul, ProjectNameModule,
    /// ProjectVersionModul and ProjectIdModule with unchanged BinData. The test then swaps in a new
    /// version module and hash and runs a second build.
    /// </summary>
    [Test]
    public void Test_AddModules_AddPDModulePSModulePIDModuleGenericType()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();
      //wird benötigt um den Hash zu berechnen
      List<byte> hashList = new List<byte>();

      BinaryData bdPD = new BinaryData(new byte[] { 0x07, 0x05, 0x17, 0x06, 0x08, 0x03, 0x02, 0x05, 0x07, 0x58, 0x0F, 0x20, 0x0B, 0x8F, 0x22 });
      bdPD.AddModuleNr(115);
      bdPD.AddCRC();
      IModul mPD = new Modul(bdPD.ToByteArray());
      mPD.ModulNumber = 115;
      hashList.AddRange(mPD.BinData);
      list.Add(mPD);


      BinaryData bdPSM = new BinaryData(new byte[] { 0x07, 0x05, 0x2B, 0x06, 0x08, 0x03, 0x02, 0x05, 0x07, 0x1C, 0x0F, 0x20, 0x0B, 0x8F, 0x22 });
      bdPSM.AddModuleNr(100);
      bdPSM.AddCRC();
      IModul mPSM = new Modul(bdPSM.ToByteArray());
      mPSM.ModulNumber = 100;
      hashList.AddRange(mPSM.BinData);
      list.Add(mPSM);

      //ProjectName wird auch zum Hash gerechent
      ProjectNameModule pnm = new ProjectNameModule("testname");
      // The typed ProjectNameModule only produces bytes; the plain Modul wrapping them is what
      // gets added, so the conversion back to a typed class is what is tested.
      IModul mProjectName = new Modul(pnm.BinData);
      mProjectName.ModulNumber = 107;
      list.Add(mProjectName);
      hashList.AddRange(mProjectName.BinData);

      //ProjectVersion wird nicht zum Hash gerechent
      ProjectVersionModul pvm = new ProjectVersionModul(2, new System.Version(8, 6, 123, 4));
      IModul mProjectVersion = new Modul(pvm.BinData);
      mProjectVersion.ModulNumber = 120;
      list.Add(mProjectVersion);


      //neuen Hash sha1(PD + PSM, + PS);
      ProjectIdModule pidm = new ProjectIdModule(new SHA1Managed().ComputeHash(hashList.ToArray()), ProjectIdModule.SourceType.ProjectHash);
      // The supplied ProjectIdModule goes in as a plain Modul under 106. It is built from the same
      // bytes the check below hashes, so no wrong-hash error is expected.
      Modul mPID = new Modul(pidm.BinData, true);
      mPID.ModulNumber = 106;
      list.Add(mPID);

      //berechnung zum überprüfen
      SHA1Managed sha1 = new SHA1Managed();
      // This recomputes the digest independently from the same three modules in the same order as
      // hashList, giving the reference PIDModule.
      List<Byte> data = new List<byte>();
      data.AddRange(mPD.BinData);
      data.AddRange(mPSM.BinData);
      data.AddRange(mProjectName.BinData);

      byte[] digest = sha1.ComputeHash(data.ToArray());
      ProjectIdModule PIDModule = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      bm.AddModules(list);

      IModul[] moduleList = bm.GetModules();

      ProjectDataModul pdm = moduleList.FirstOrDefault(m => m.ModulNumber == 115) as ProjectDataModul;
      Assert.NotNull(pdm, "ProjectDataModul wurde nicht in der Modulliste gefunden");
      // as returns null if no conversion to the typed class took place, so NotNull fails before
      // the BinData comparison.
      Assert.AreEqual(mPD.BinData, pdm.BinData, "ProjectDataModul wurde nicht korrekt umwandeln");

      PasswortSchutzModul psm = moduleList.FirstOrDefault(m => m.ModulNumber == 100) as PasswortSchutzModul;
      Assert.NotNull(psm, "PasswordSchutzModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPSM.BinData, psm.BinData, "PasswordSchutzModul wurde nicht korrekt umwandeln");

      pidm = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pidm); //existiert ProjectIdModule?
      Assert.AreEqual(PIDModule.ProjectHash, pidm.ProjectHash, "Falschberechnete Hash in ProjectIdModule");
      Assert.AreEqual(PIDModule.BinData, pidm.BinData, "Falsche BinData in ProjectIdModule");

      ErrorModule em = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");

      //zuletzt überprüfen, ob die Properties neugesetzt werden ?
      //alle müssen gesetzt werden
      Assert.IsInstanceOf(typeof(ProjectDataModul), bm.Modul_ProjectData, "Eigenschaft Modul_ProjectData wurde nicht gesetzt");
      Assert.AreEqual(mPD.BinData, bm.Modul_ProjectData.BinData, "Eigenschaft Modul_ProjectData wurde nicht gesetzt");

      Assert.IsInstanceOf(typeof(PasswortSchutzModul), bm.Modul_PasswortSchutz, "Eigenschaft Modul_PasswortSchutz wurde nicht gesetzt");
      Assert.AreEqual(mPSM.BinData, bm.Modul_PasswortSchutz.BinData, "Falsche Bindaten in Passwortschutzmodul");

      Assert.AreEqual(pidm, bm.Modul_ProjectID, "Eigenschaft Modul_ProjectID wurde nicht gesetzt");

      // The returned ProjectIdModule must serialize to exactly the bytes of the supplied one,
      // meaning the supplied hash was accepted as is.
      Assert.AreEqual(mPID.BinData, pidm.BinData, "ProjectHash von neu-estellen ProjectIdModule muss gleich mit ProjectHash von hinzugefügten ProjectIdModule sein");

      Assert.IsTrue(moduleList.Any(m => m.ModulNumber == 107), "No ProjectNameModule in List");
      IModul projectNameMod = moduleList.First(m => m.ModulNumber == 107);
      Assert.IsInstanceOf(typeof(ProjectNameModule), projectNameMod, "ProjectNameModule ist nicht strong typed");

      Assert.IsTrue(moduleList.Any(m => m.ModulNumber == 120), "No ProjectNameModule in List");
      IModul pvMod = moduleList.First(m => m.ModulNumber == 120);
      Assert.IsInstanceOf(typeof(ProjectVersionModul), pvMod, "ProjectNameModule ist nicht strong typed");
      // AreSame demands the very instance from the module list, not an equal copy.
      Assert.AreSame(pvMod, bm.Modul_ProjectVersion, "Eigenschaft Modul_ProjectVersion wurde nicht gesetzt");

      //ProjectVersionModule und ProjectIdModule aus der Liste entfernen, und andere einfügen

      //1. Version entfernen
      int index120 = list.IndexOf(mProjectVersion);
      // Removing and reinserting at the recorded index keeps every other module in place, so only
      // the version module changes.
      list.Remove(mProjectVersion);

      //2. Neue Version einfügen
      pvm = new ProjectVersionModul(3, new System.Version(8, 6, 123, 4));
      // Only the first constructor argument differs from the earlier version module (3 instead of
      // 2); the version stays 8.6.123.4.
      mProjectVersion = new Modul(pvm.BinData);
      mProjectVersion.ModulNumber = 120;
      list.Insert(index120, mProjectVersion);

      //hasse muss neu berechnet werden
      hashList.Clear();

      // Unlike the first pass, this expected hash includes the version module's bytes after the
      // project name.
      hashList.AddRange(mPD.BinData);
      hashList.AddRange(mPSM.BinData);
      hashList.AddRange(mProjectName.BinData);
      hashList.AddRange(mProjectVersion.BinData);


      //3. neuen Hash sha1(PD + PSM, + PS);
      int index106 = list.IndexOf(mPID);
      // The old 106 module is replaced the same way, at its old position.
      list.Remove(mPID);

      //3.1 neuer HashModul einfügen
      pidm = new ProjectIdModule(new SHA1Managed().ComputeHash(hashList.ToArray()), ProjectIdModule.SourceType.ProjectHash);
      // mPID is rebuilt from the new hash, so the final BinData assert compares against the
      // updated module.
      mPID = new Modul(pidm.BinData, true);
      mPID.ModulNumber = 106;
      list.Insert(index106, mPID);

      //3.2 berechnung zum überprüfen
      hashList = new List<byte>();
      // hashList is rebuilt from the same four modules, so digest comes from a second, independent
      // concatenation.
      hashList.AddRange(mPD.BinData);
      hashList.AddRange(mPSM.BinData);
      hashList.AddRange(mProjectName.BinData);
      hashList.AddRange(mProjectVersion.BinData);



      // sha1 is the instance created for the first check, reused here.
      digest = sha1.ComputeHash(hashList.ToArray());
      PIDModule = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      // A fresh BuildMain is needed: adding the list to bm again would repeat 115 and the other
      // numbers, which the duplicate-number test expects to throw.
      bm = new BuildMain();
      bm.AddModules(list);

      moduleList = bm.GetModules();
      pdm = moduleList.FirstOrDefault(m => m.ModulNumber == 115) as ProjectDataModul;
      Assert.NotNull(pdm, "ProjectDataModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPD.BinData, pdm.BinData, "ProjectDataModul wurde nicht korrekt umwandeln");

      psm = moduleList.FirstOrDefault(m => m.ModulNumber == 100) as PasswortSchutzModul;
      Assert.NotNull(psm, "PasswordSchutzModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPSM.BinData, psm.BinData, "PasswordSchutzModul wurde nicht korrekt umwandeln");

      pidm = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pidm); //existiert ProjectIdModule?
      Assert.AreEqual(PIDModule.ProjectHash, pidm.ProjectHash, "Falschberechnete Hash in ProjectIdModule");
      Assert.AreEqual(PIDModule.BinData, pidm.BinData, "Falsche BinData in ProjectIdModule");

      em = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");

      Assert.IsInstanceOf(typeof(ProjectDataModul), bm.Modul_ProjectData, "Eigenschaft Modul_ProjectData wurde nicht gesetzt");
      Assert.AreEqual(mPD.BinData, bm.Modul_ProjectData.BinData, "Eigenschaft Modul_ProjectData wurde nicht gesetzt");

      Assert.IsInstanceOf(typeof(PasswortSchutzModul), bm.Modul_PasswortSchutz, "Eigenschaft Modul_PasswortSchutz wurde nicht gesetzt");
      Assert.AreEqual(mPSM.BinData, bm.Modul_PasswortSchutz.BinData, "Falsche Bindaten in Passwortschutzmodul");

      Assert.AreEqual(pidm, bm.Modul_ProjectID, "Eigenschaft Modul_ProjectID wurde nicht gesetzt");

      Assert.AreEqual(mPID.BinData, pidm.BinData, "ProjectHash von neu-estellen ProjectIdModule muss gleich mit ProjectHash von hinzugefügten ProjectIdModule sein");

      Assert.IsTrue(moduleList.Any(m => m.ModulNumber == 107), "No ProjectNameModule in List");
      projectNameMod = moduleList.First(m => m.ModulNumber == 107);
      Assert.IsInstanceOf(typeof(ProjectNameModule), projectNameMod, "ProjectNameModule ist nicht strong typed");

      Assert.IsTrue(moduleList.Any(m => m.ModulNumber == 120), "No ProjectNameModule in List");
      pvMod = moduleList.First(m => m.ModulNumber == 120);
      Assert.IsInstanceOf(typeof(ProjectVersionModul), pvMod, "ProjectNameModule ist nicht strong typed");
      // After the rebuild, Modul_ProjectVersion must again be the exact instance listed under 120.
      Assert.AreSame(pvMod, bm.Modul_ProjectVersion, "Eigenschaft Modul_ProjectVersion wurde nicht gesetzt");


    }
    /// <summary>
    /// Adds only modules that are hashed (104, 107, 115, 100, 500, 103) and expects a digest over
    /// all of them in list order. The result must hold the six inputs plus the generated 106 and
    /// 105, so 6 + 2 = 8 modules.
    /// </summary>
    [Test]
    public void Test_AddModules_AddOnlyHashedModules()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      IModul mPD = new ProjectDataModul();
      IModul mPSM = new PasswortSchutzModul();
      IModul mPN = new ProjectNameModule("testname");

      IModul m = null;
      BinaryData bd = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
      // Module 103 is a plain Modul and is expected back as the same object, not converted.
      bd.AddModuleNr(103);
      bd.AddCRC();
      m = new Modul(bd.ToByteArray());
      m.ModulNumber = 103;

      IModul mIDM = new InitDataModul();
      bd = new BinaryData(new byte[] { 0x02, 0x05, 0x03, 0x24, 0x12, 0x05, 0x48, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
      // Module 500 is another plain Modul, and its bytes also enter the expected hash.
      bd.AddModuleNr(500);
      bd.AddCRC();
      IModul m1 = new Modul(bd.ToByteArray());
      m1.ModulNumber = 500;

      list.Add(mIDM);
      list.Add(mPN);
      list.Add(mPD);
      list.Add(mPSM);

      list.Add(m1);
      list.Add(m);

      //hash = sha1(PD + PSM, + PS);
      SHA1Managed sha1 = new SHA1Managed();
      List<Byte> data = new List<byte>();
      data.AddRange(mIDM.BinData);
      data.AddRange(mPN.BinData);
      data.AddRange(mPD.BinData);
      data.AddRange(mPSM.BinData);
      data.AddRange(m1.BinData);
      data.AddRange(m.BinData);

      byte[] digest = sha1.ComputeHash(data.ToArray());
      ProjectIdModule pidm = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      bm.AddModules(list);

      IModul[] moduleList = bm.GetModules();

      //andere Module werden in der Modulliste noch einfügt
      Assert.AreEqual(list.Count + 2, moduleList.Length, "Falsche Anzahl von Moduls");

      //nur gehashte Module sind in der Liste
      Assert.AreEqual(mIDM, moduleList.FirstOrDefault(x => x.ModulNumber == 104), "InitDataModulCpu1 wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPN, moduleList.FirstOrDefault(x => x.ModulNumber == 107), "ProjectNameModule wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPD, moduleList.FirstOrDefault(x => x.ModulNumber == 115), "ProjectDataModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPSM, moduleList.FirstOrDefault(x => x.ModulNumber == 100), "PasswordSchutzModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(m, moduleList.FirstOrDefault(x => x.ModulNumber == 103), "ProgrammAblaufPlan wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(m1, moduleList.FirstOrDefault(x => x.ModulNumber == 500), "Module mit Nummer=500 wurde nicht in der Modulliste gefunden");

      ProjectIdModule pim = moduleList.FirstOrDefault(x => x.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pim);
      Assert.AreEqual(pidm.ProjectHash, pim.ProjectHash, "Falschberechnete Hash in ProjectIdModule");
      Assert.AreEqual(pidm.BinData, pim.BinData, "Falsche BinData in ProjectIdModule");

      ErrorModule em = moduleList.FirstOrDefault(x => x.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");

    }
    /// <summary>
    /// Mixes hashed modules with ones outside the hash: plain 499, an ErrorModule, a
    /// ProjectVersionModul and a HistoryModul. The expected count equals the input count of 9. The
    /// history module is dropped (-1) and ProjectIdModule 106 is added (+1). Only one 105 may
    /// remain.
    /// </summary>
    [Test]
    public void Test_AddModules_AddHashedAndNonHashedModules()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      IModul mPD = new ProjectDataModul();
      IModul mPSM = new PasswortSchutzModul();
      IModul mPN = new ProjectNameModule("testname");
      IModul m = null;
      IModul mPV = new ProjectVersionModul(1, new System.Version(0, 2, 3, 1235));

      BinaryData bd = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
      bd.AddModuleNr(103);
      bd.AddCRC();
      m = new Modul(bd.ToByteArray());
      m.ModulNumber = 103;

      IModul mIDM = new InitDataModul();
      IModul mHM = new HistoryModul();

      IModul mUM = new Modul();
      mUM.ModulNumber = 499;

      IModul mEM = new ErrorModule();

      //these module with numbers 104,107,115,100,103 represents the hash modules
      list.Add(m);
      list.Add(mHM);
      list.Add(mIDM);
      list.Add(mPN);
      list.Add(mPD);
      list.Add(mPSM);
      list.Add(mUM);
      list.Add(mEM);
      list.Add(mPV);

      //hash = sha1(PD + PSM, + PS);
      SHA1Managed sha1 = new SHA1Managed();
      // Only 103, 104, 107, 100 and 115 enter the expected digest, in that order; 499, 105, 120
      // and the history module do not.
      List<Byte> data = new List<byte>();
      data.AddRange(m.BinData);
      data.AddRange(mIDM.BinData);
      data.AddRange(mPN.BinData);
      data.AddRange(mPSM.BinData);
      data.AddRange(mPD.BinData);


      byte[] digest = sha1.ComputeHash(data.ToArray());
      ProjectIdModule pidm = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      bm.AddModules(list);

      IModul[] moduleList = bm.GetModules();

      Assert.AreEqual(list.Count, moduleList.Length, "Falsche Anzahl von Moduls");

      //die Module des hashes
      Assert.AreEqual(mIDM, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 104), "InitDataModulCpu1 wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPN, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 107), "ProjectNameModule wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPD, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 115), "ProjectDataModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPSM, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 100), "PasswordSchutzModul wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(m, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 103), "ProgrammAblaufPlan wurde nicht in der Modulliste gefunden");

      Assert.AreEqual(mUM, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 499), "UserMat wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPV, moduleList.FirstOrDefault(m1 => m1.ModulNumber == 120), "ProjectVersionsModul wurde nicht in der Modulliste gefunden");

      ProjectIdModule pim = moduleList.FirstOrDefault(m1 => m1.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pim);
      Assert.AreEqual(pidm.ProjectHash, pim.ProjectHash, "Falschberechnete Hash in ProjectIdModule");
      Assert.AreEqual(pidm.BinData, pim.BinData, "Falsche BinData in ProjectIdModule");

      ErrorModule em = moduleList.FirstOrDefault(m1 => m1.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");
      Assert.AreEqual(1, moduleList.Count(m1 => m1.ModulNumber == 105), "Nur ein ErrorModule zulässig");

      // Nothing may be listed under 113, the number this assert ties to the history module.
      Assert.IsNull(moduleList.FirstOrDefault(m1 => m1.ModulNumber == 113), "HistoryModule soll nicht zur Modulliste hinzugefügt werden");

    }
    /// <summary>
    /// Supplies a ProjectIdModule built from a fixed 20-byte table instead of the digest over PN
    /// and PD. AddModules must throw FE_ErrorException with Error(2, 1, 214), yet the modules must
    /// still be stored, with 106 holding the recomputed hash. The 4 inputs plus the added
    /// ErrorModule make 5.
    /// </summary>
    [Test]
    public void Test_AddModules_AddProjectIdModuleWithWrongHash()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      IModul mPD = new ProjectDataModul();
      IModul mPN = new ProjectNameModule("testname");

      BinaryData bdPID = new BinaryData(new byte[] { 0xb9, 0xa4, 0xcc, 0x3f, 0xb8, 0x21, 0xc9, 0xf1, 0x3a, 0xf0, 0xcf, 0xd5, 0xaa, 0xd5, 0x80, 0xae, 0x27, 0x8e, 0xa2, 0x86 });
      ProjectIdModule mPID = new ProjectIdModule(bdPID.ToByteArray(), ProjectIdModule.SourceType.ProjectHash);


      // Named mEM, but it is a plain Modul under 499, not an ErrorModule.
      IModul mEM = new Modul();
      mEM.ModulNumber = 499;


      list.Add(mPN);
      list.Add(mEM);
      list.Add(mPD);
      list.Add(mPID);


      //hash = sha1(PN + PD);
      SHA1Managed sha1 = new SHA1Managed();
      List<Byte> data = new List<byte>();
      data.AddRange(mPN.BinData);
      data.AddRange(mPD.BinData);
      byte[] digest = sha1.ComputeHash(data.ToArray());
      ProjectIdModule pidm = new ProjectIdModule(digest, ProjectIdModule.SourceType.ProjectHash);

      try
      {
        bm.AddModules(list);
        Assert.Fail("FE_ErrorException erwartet: ProjectIdModul mit falschen Hash wurde hinzugefügt");
      }
      catch (Exception e)
      {
        FE_ErrorException error = e as FE_ErrorException;
        ErrorTestFramework.TestError(error, new Error(2, 1, 214));

      }

      // These checks run after the caught exception, so AddModules must have stored the modules
      // despite throwing.
      IModul[] moduleList = bm.GetModules();

      Assert.AreEqual(list.Count + 1, moduleList.Length, "Falsche Anzahl von Moduls");
      Assert.AreEqual(mEM, moduleList.FirstOrDefault(m => m.ModulNumber == 499), "UserMat wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPN, moduleList.FirstOrDefault(m => m.ModulNumber == 107), "ProjectNameModule wurde nicht in der Modulliste gefunden");
      Assert.AreEqual(mPD, moduleList.FirstOrDefault(m => m.ModulNumber == 115), "ProjectDataModul wurde nicht in der Modulliste gefunden");

      ProjectIdModule pim = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;
      Assert.NotNull(pim); //existiert ProjectIdModule?
      // The returned 106 must carry the digest over PN then PD, not the supplied table.
      Assert.AreEqual(pidm.ProjectHash, pim.ProjectHash, "Falschberechnete Hash in ProjectIdModule");
      Assert.AreEqual(pidm.BinData, pim.BinData, "Falsche BinData in ProjectIdModule");

      ErrorModule em = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      Assert.NotNull(em); //existiert das ErrorModule ?
      Assert.AreEqual(0, em.ErrorEntries.Length, "ErrorModule soll leer sein");
      Assert.AreEqual(1, moduleList.Count(m => m.ModulNumber == 105), "Nur ein ErrorModule zulässig");

    }

    /// <summary>
    /// Puts the ErrorModule first in the input and expects it last in the output, with the other
    /// six modules kept in input order ahead of it. The 7 inputs plus the generated 106 give 8
    /// modules.
    /// </summary>
    [Test]
    public void Test_AddModules_VerifyModulesOrder()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      IModul mPD = new ProjectDataModul();
      IModul mPSM = new PasswortSchutzModul();
      IModul mPN = new ProjectNameModule("testname");
      IModul m = null;
      BinaryData bd = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
      bd.AddModuleNr(103);
      bd.AddCRC();
      m = new Modul(bd.ToByteArray());
      m.ModulNumber = 103;

      IModul mIDM = new InitDataModul();
      IModul mUM = new Modul();
      mUM.ModulNumber = 499;

      //Position EM 1. der Liste
      IModul mEM = new ErrorModule();



      //these module with numbers 104,107,115,100,103 represents the hash modules
      list.Add(mEM);
      list.Add(m);
      list.Add(mIDM);
      list.Add(mPN);
      list.Add(mPD);
      list.Add(mPSM);
      list.Add(mUM);


      //EM sollte am letztem stelle hinzugefügt werden
      bm.AddModules(list);

      IModul[] moduleList = bm.GetModules();

      Assert.AreEqual(list.Count + 1, moduleList.Length, "Falsche Anzahl von Moduls");

      // i starts at 1 to skip the ErrorModule at list[0], so list[i] maps to moduleList[i - 1]:
      // list[1] (103) must be moduleList[0], and so on. The loop checks output indices 0 to 5;
      // index 6 is not checked.
      for (int i = 1; i < list.Count; i++)
      {
        Assert.AreEqual(list[i].ModulNumber, moduleList[i - 1].ModulNumber, "Falsche Reihenfolge von Moduls");
      }

      // 105 must be the final entry, behind everything else, whatever its position in the input.
      Assert.AreEqual(105, moduleList.Last().ModulNumber, "ErrorModule soll am Ende sein");
    }

    /// <summary>
    /// Makes two AddModules calls on one BuildMain. The second, with the new number 115, must
    /// succeed and must replace the ErrorModule and ProjectIdModule from the first call with new
    /// instances.
    /// </summary>
    [Test]
    public void Test_AddModules_ErrorAndPIDModules_AlreadyExists()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      //E- und PID-Modul im Modul-Liste hinzufügen
      IModul mUM = new Modul();
      mUM.ModulNumber = 499;
      // A single plain module 499 is enough input for the first call to produce 105 and 106.
      list.Add(mUM);
      bm.AddModules(list);

      //E- und PID-Module überprüfen
      IModul[] moduleList = bm.GetModules();
      ErrorModule em = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      ProjectIdModule pid = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;

      list = new List<IModul>();
      IModul mPD = new ProjectDataModul();
      list.Add(mPD);
      bm.AddModules(list);

      moduleList = bm.GetModules();
      ErrorModule em2 = moduleList.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
      ProjectIdModule pid2 = moduleList.FirstOrDefault(m => m.ModulNumber == 106) as ProjectIdModule;

      // AreNotSame compares references, so a module with equal content but the same identity would
      // fail.
      Assert.AreNotSame(em, em2, "ErrorModule muss neu erstellt werden");
      Assert.AreNotSame(pid, pid2, "ProjectIdModule neu erstellt werden");

    }
    #endregion


    /// <summary>
    /// CanUpload must be false when no module numbered 103 has been added.
    /// </summary>
    [Test]
    public void Test_CanUploadWithoutPap()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();

      IModul mPD = new ProjectDataModul();
      list.Add(mPD);
      bm.AddModules(list);

      Assert.IsFalse(bm.CanUpload(), "Kein PAP gefunden > CanUpload soll false zurückgeben");
    }
    /// <summary>
    /// With only a module numbered 103 added, CanUpload must be true.
    /// </summary>
    [Test]
    public void Test_CanUploadWithPap()
    {
      BuildMain bm = new BuildMain();
      List<IModul> list = new List<IModul>();


      IModul m = null;
      BinaryData bd = new BinaryData(new byte[] { 0x01, 0x05, 0x17, 0x06, 0x08, 0x05, 0x02, 0x05, 0x07, 0x58, 0x5F, 0x20, 0x0B, 0x8F, 0x22 });
      // Only AddCRC is called here; the number 103 is set on the object alone, and that is enough
      // for CanUpload.
      bd.AddCRC();
      m = new Modul(bd.ToByteArray());
      m.ModulNumber = 103;
      list.Add(m);
      bm.AddModules(list);

      Assert.IsTrue(bm.CanUpload(), "CanUpload soll true zurückgeben");
    }

    /// <summary>
    /// Nested stub deriving from Modul_StubTemplate whose ModulNumber is a plain auto-property, so
    /// any value set on it is returned unchanged.
    /// </summary>
    class ModulStub : Modul_StubTemplate
    {
      public override UInt32 ModulNumber
      {
        get;
        set;
      }
    }
  }
}
