/*
 * Unit tests that pin down how BuildVerification.AddModules reshapes a module list and how
 * CanUpload answers. Each test builds a fresh BuildVerification, feeds it a small list of modules
 * identified by number, then inspects GetModules or the stored VerificationProjectDataModul.
 * Together they fix these rules: stored modules have CPU1 cleared and CPU2 set, 113 is dropped, a
 * 116 module is kept as a VerificationProjectDataModul, an empty ErrorModule ends the list, and a
 * repeated number throws error 1,1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.CyraBex.Builder;
using Cyvofen.CyraBex;
using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.Builder
{
    [TestFixture]
    public class Test_BuildVerification
    {
        [Test]
        public void Test_setCPU2flag()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mListe = new List<IModul>();
            // The bytes are only sample content. After AddCRC the same buffer is used for both
            // modules built below.
            BinaryData bdat = new BinaryData(new byte[]{0x1,0x5, 23, 6, 8, 5, 2, 5, 7, 88, 95, 32, 11, 143, 34 });
            bdat.AddCRC();
            IModul verPPmod = new Modules.Modul(bdat.ToByteArray());
            verPPmod.ModulNumber = 116;
            verPPmod.CPU1 = true;
            // The flags start in mixed states (both set here, only CPU1 on the 119 module), so the
            // loop proves that AddModules overwrites them.
            verPPmod.CPU2 = true;
            mListe.Add(verPPmod);
            verPPmod = new Modules.Modul(bdat.ToByteArray());
            verPPmod.ModulNumber = 119;
            verPPmod.CPU1 = true;
            verPPmod.CPU2 = false;
            mListe.Add(verPPmod);

            BV.AddModules(mListe);
            // GetModules also returns the appended ErrorModule, so the flag check covers it too.
            foreach (IModul mod in BV.GetModules())
            {                
                Assert.IsTrue(mod.CPU2,"CPU2 Merker nicht gesetzt");
                Assert.IsFalse(mod.CPU1, "CPU1 Merker nicht gelöscht");
            }
        }

        [Test]
        public void Test_AddModules_AddTheSameModuleNumberTwice()
        {
            IBuild BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul mod = new Modules.Modul();
            mod.ModulNumber = 499;
            mList.Add(mod);
            // The first call stores 499. The second call passes the list again with mod and mod2,
            // and mod alone already collides with the stored 499, so AddModules throws before it
            // reaches mod2.
            BV.AddModules(mList);
            IModul mod2 = new Modules.Modul();
            mod2.ModulNumber = 499;
            mList.Add(mod2);
            try
            {
                BV.AddModules(mList);
                Assert.Fail("FE_ErrorException erwartet: Modul doppelt");
            }
            catch (Exception e)
            {
                FE_ErrorException tE = e as FE_ErrorException;
                // Error 1,1 with 215 matches the ErrorConfig that BuildVerification builds for its
                // duplicate error.
                ErrorTestFramework.TestError(tE, new Error(1,1,215));
            }
        }

        [Test]
        public void Test_AddModules_AddPDModuleNotVerificationPDModule()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            BinaryData bDat = new BinaryData(new byte[] { 0x1, 0x5, 23, 6, 8, 5, 2, 5, 7, 88, 95, 32, 11, 143, 34 });
            bDat.AddCRC();
            IModul mod = new Modules.Modul(bDat.ToByteArray());
            // A plain Modul numbered 116, not a VerificationProjectDataModul, so AddModules must
            // wrap its BinData in a new instance.
            mod.ModulNumber = 116;
            mList.Add(mod);

            BV.AddModules(mList);
            Assert.NotNull(BV.Modul_VerificationProjectDataModul, "Eigenschaft Modul_VerificationProjectDataModul wurde nicht gesetzt");
            Assert.AreEqual(mod.BinData, BV.Modul_VerificationProjectDataModul.BinData, "BinarDaten von VerificationProjectDataModul wurde falsch gesetzt");
            IModul[] mArr = BV.GetModules();
            VerificationProjectDataModul vpm = mArr.FirstOrDefault(m => m.ModulNumber == 116) as VerificationProjectDataModul;
            Assert.NotNull(vpm);
            Assert.AreEqual(mod.BinData, vpm.BinData, "BinarDaten von VerificationProjectDataModul wurde falsch gesetzt");
            // The wrapper replaces the original rather than being added beside it, so the list
            // holds a single 116 module.
            Assert.AreEqual(1, mArr.Count(m => m.ModulNumber == 116), "Nur ein VerificationDataModul zulässig");
            ErrorModule errM = mArr.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
            Assert.NotNull(errM);
            // No ErrorModule was passed, so AddModules appended its own, and it starts with no
            // entries.
            Assert.AreEqual(0, errM.ErrorEntries.Length, "ErrorModule soll leer sein");
            Assert.AreEqual(1, mArr.Count(m => m.ModulNumber == 105), "Nur ein ErrorModule zulässig");
        }

        [Test]
        public void Test_AddModules_AddPDModuleIsVerificationPDModule()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            // No number is set on this module, so finding it by 116 below relies on the type
            // reporting that number itself.
            VerificationProjectDataModul mod = new VerificationProjectDataModul();
            mList.Add(mod);

            BV.AddModules(mList);
            // The equality check expects the very instance passed in to be kept, not a rebuilt
            // one.
            Assert.AreEqual(mod, BV.Modul_VerificationProjectDataModul, "VerificationProjectDataModul wurde falsch gesetzt");
            IModul[] mArr = BV.GetModules();
            VerificationProjectDataModul vpm = mArr.FirstOrDefault(m => m.ModulNumber == 116) as VerificationProjectDataModul;
            Assert.AreEqual(mod, vpm, "VerificationProjectDataModul wurde falsch gesetzt");
            ErrorModule errM = mArr.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
            Assert.NotNull(errM);
            Assert.AreEqual(0, errM.ErrorEntries.Length, "ErrorModule soll leer sein");
            Assert.AreEqual(1, mArr.Count(m => m.ModulNumber == 105), "Nur ein ErrorModule zulässig");
        }


        [Test]
        public void Test_AddModules_ManyModules()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul modU = new Modules.Modul();
            modU.ModulNumber = 499;
            VerificationProjectDataModul modVPD = new VerificationProjectDataModul();
            VerificationInitDataModul modVID = new VerificationInitDataModul();
            ErrorModule errM = new ErrorModule();
            mList.Add(modVPD);
            mList.Add(modU);
            mList.Add(modVID);
            mList.Add(errM);
            BV.AddModules(mList);
            Assert.AreEqual(modVPD, BV.Modul_VerificationProjectDataModul, "VerificationProjectDataModul wurde falsch gesetzt");
            IModul[] mArr = BV.GetModules();
            VerificationInitDataModul vid = mArr.FirstOrDefault(m => m.ModulNumber == 119) as VerificationInitDataModul;
            Assert.AreEqual(modVID, vid, "VerificationInitDataModul wurde falsch gesetzt");
            VerificationProjectDataModul vpm = mArr.FirstOrDefault(m => m.ModulNumber == 116) as VerificationProjectDataModul;
            Assert.AreEqual(modVPD, vpm, "VerificationProjectDataModul wurde falsch gesetzt");
            Assert.AreEqual(modU, mArr.FirstOrDefault(m => m.ModulNumber == 499), "UserMatModul wurde falsch gesetzt");
            ErrorModule eMod = mArr.FirstOrDefault(m => m.ModulNumber == 105) as ErrorModule;
            Assert.NotNull(eMod);
            Assert.AreEqual(0, eMod.ErrorEntries.Length, "ErrorModule soll leer sein");
            Assert.AreEqual(1, mArr.Count(m => m.ModulNumber == 105), "Nur ein ErrorModule zulässig");
            // Four modules passed in become four stored ones because the passed ErrorModule is
            // dropped and a new one is appended: in are VPD, 499, VID and errM; out are VPD, 499,
            // VID and the new ErrorModule.
            Assert.AreEqual(mList.Count, mArr.Length, "Falsche Anzahl der Module auf Modulliste");
        }

        [Test]
        public void Test_AddModules_VerifyModulesOrder()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul modU = new Modules.Modul();
            modU.ModulNumber = 499;
            VerificationProjectDataModul modVPD = new VerificationProjectDataModul();
            VerificationInitDataModul modVID = new VerificationInitDataModul();

            ErrorModule errM = new ErrorModule();
            // The ErrorModule is passed first on purpose: AddModules drops it and appends a new
            // one last.
            mList.Add(errM);
            mList.Add(modVPD);
            mList.Add(modU);
            mList.Add(modVID);
            
            BV.AddModules(mList);
            IModul[] mArr = BV.GetModules();
            //Die Module müssen in der gleichen Reihenfolge wie in der Liste hinzugefügt werden
            for (int i = 1; i < mList.Count; i++)
            {
                // Because the first entry is dropped, stored index i-1 must match passed index i.
                // For example, with i=1 the VerificationProjectDataModul must come first in
                // GetModules.
                Assert.AreEqual(mList[i].ModulNumber, mArr[i - 1].ModulNumber, "Falsche Reihenfolge von Moduls");
            }
            Assert.AreEqual(105, mArr.Last().ModulNumber, "ErrorModule soll am Ende sein");
        }

        [Test]
        public void Test_AddModules_MissingErrorModule()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul modU = new Modules.Modul();
            modU.ModulNumber = 499;
            VerificationProjectDataModul modVPD = new VerificationProjectDataModul();

            mList.Add(modVPD);
            mList.Add(modU);

            BV.AddModules(mList);
            IModul[] mArr = BV.GetModules();

            // No 105 is passed in, yet AddModules still appends one at the end.
            Assert.AreEqual(105, mArr.Last().ModulNumber, "ErrorModule soll am Ende der Liste sein");
        }

        [Test]
        public void Test_AddModules_HistoryModule()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul modU = new Modules.Modul();
            modU.ModulNumber = 499;
            VerificationProjectDataModul modVPD = new VerificationProjectDataModul();
            IModul modHis = new Modules.Modul();
            modHis.ModulNumber = 113;

            mList.Add(modVPD);
            mList.Add(modU);
            // The 113 module must be dropped without an error, while the other two are stored.
            mList.Add(modHis);

            BV.AddModules(mList);
            IModul[] mArr = BV.GetModules();

            Assert.IsFalse(mArr.Any(m=>m.ModulNumber==113),"HistoryModule darf nicht hizugefügt werden");
        }


        [Test]
        public void Test_CanUploadWithoutPap()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            VerificationProjectDataModul modVPD = new VerificationProjectDataModul();
            VerificationInitDataModul modVID = new VerificationInitDataModul();

            mList.Add(modVPD);
            mList.Add(modVID);

            BV.AddModules(mList);
            // No 118 module is among those passed, so CanUpload returns false even though upload
            // was never blocked.
            Assert.IsFalse(BV.CanUpload(),"Kein PAP gefunden > CanUpload soll false zurückgeben");
        }

        [Test]
        public void Test_CanUploadWithPap()
        {
            BuildVerification BV = new BuildVerification();
            List<IModul> mList = new List<IModul>();
            IModul IModPortAdrProt = null;
            
            BinaryData bDat = new BinaryData(new byte[] { 0x1, 0x5, 23, 6, 8, 5, 2, 5, 7, 88, 95, 32, 11, 143, 34 });
            bDat.AddCRC();
            IModPortAdrProt = new Modules.Modul(bDat.ToByteArray());
            // A stored 118 module is all CanUpload needs, as long as BlockUpload is not called.
            IModPortAdrProt.ModulNumber = 118;
            mList.Add(IModPortAdrProt);


            BV.AddModules(mList);
            Assert.IsTrue(BV.CanUpload(),"CanUpload soll true zurückgeben");
        }

        /// <summary>
        /// Overrides only ModulNumber of the throwing template, giving a module whose number can be
        /// set and read while every other member still throws.
        /// </summary>
        class ModulStub:Modul_StubTemplate
        {
            public override uint ModulNumber
            {
                get;
                set;
            }


        }

    }
}
