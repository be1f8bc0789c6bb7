using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using System.IO;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.CyraBex.Modules;
using Cyvofen.CyraBex.VerificationProject.Get;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.VerificationProject
{
   /// <summary>
   /// Diese Klasse ist für Die Funktionalität einer Verification im Hauptproject zusändig
   /// </summary>
   public class VerificationMainProject : VerificationProject, IVerificationMain, IHaveCombinations
   {
      /// <summary>
      /// Instanz von IProjectGetCore verantwortlich für Datenbank spezifische Abfragen
      /// </summary>
      private IProjectGetMainCore _Get;

      /// <summary>
      /// Interne Variable von <see cref="IProjectCore.CombinationProjects"/> Eigenschaft
      /// </summary>
      protected ObservableCollection<ICombinationCore> _CombinationProjects = new ObservableCollection<ICombinationCore>();

      /// <summary>
      /// Initialisiert eine neue Instanz von der Klasse <see cref="VerificationMainProject"/>. Diese Konstruktor ist für die Verification im Hauptproject vorgesehen
      /// </summary>
      /// <param name="baseObjectProvider">Instanz der aktuellen BaseObjectProvider</param>
      public VerificationMainProject(iBaseObjectProvider baseObjectProvider)
         : base(baseObjectProvider)
      {
         // This constructor starts with no combination projects; the list stays empty until one is
         // added.
         _Get = new VerificationProjectGetMain(_DbConnection, this); 
      }

      /// <summary>
      /// Initialisiert eine neue Instanz von der Klasse <see cref="Cyvofen.CyraBex.VerificationProject.VerificationMainProject"/> im Verifikation im Hauptproject generiert werden
      /// </summary>
      /// <param name="baseObjectprovider">Instanz der aktuellen BaseObjectProvider</param>
      /// <param name="verificationPDM">Das Datenmodul aus wird die Einzelne Datensätze geladen</param>
      /// <param name="projectVersion">Aktuelle Versionsnummer des Projekts</param>
      public VerificationMainProject(iBaseObjectProvider baseObjectprovider, iBaseObjectProvider baseObjectProviderCombinations, IVerificationProjectDataModul verificationPDM, int projectVersion)
         : base(baseObjectprovider)
      {
         // One object serves both GetCore and GetMainCore, so both views use the same connection.
         _Get = new VerificationProjectGetMain(_DbConnection, this);
         MemoryStream msDataSet = verificationPDM.Decompress();
         ModulDatasetConverter converter = new ModulDatasetConverter(_DbConnection, projectVersion);
         // The main project's dataset comes first in the stream, and each following block is one
         // combination project. This matches the order GetDataSetModul writes them in.
         converter.SetProjectData(this, msDataSet);
         // Each block is read while more than 4 bytes remain, so a trailing remainder of 4 bytes
         // or fewer is not read as a project. If a converter leaves the position unchanged, this
         // loop never ends.
         while (msDataSet.Position + 4 < msDataSet.Length)
         {
            // Each combination gets the second provider, not the main one, and continues reading
            // from the position the previous read left behind.
            VerificationCombinationProject verifiCombi = new VerificationCombinationProject(baseObjectProviderCombinations, msDataSet, converter);            
            _CombinationProjects.Add(verifiCombi);
         }
      }

      /// <summary>Gibt eine Liste mit Verifikation in der Combinationen</summary>
      public ObservableCollection<ICombinationCore> CombinationProjects
      {
         get { return _CombinationProjects; }
      }

      /// <summary>
      /// Gibt die Instanz vom IProjectGetMain, die getkapselte Datenbankabfragen enthält, die für der Klasse VerificationMainProject spezifisch sind
      /// </summary>
      public IProjectGetMainCore GetMainCore
      {
         get { return _Get; }
      }

      /// <summary>Gibt die Instanz von den IProjectGetCore VerificationProjectGet Klasse die alle Datenbankabfragen kapselt</summary>
      public override IProjectGetCore GetCore
      {
         get { return _Get; }
      }

      /// <inheritdoc/>
      public IVerificationProjectDataModul GetDataSetModul()
      {
         List<byte> csvContent = new List<byte>();
         // false: the main dataset is packed without a checksum, and the combinations below are
         // packed the same way.
         csvContent.AddRange(GetDataSetAsByteArray(false)); // Projekt Datenbank

         // The bytes are appended in list order with no separator added here, so any framing must
         // come from GetDataSetAsByteArray itself. The load constructor depends on this order.
         foreach (ICombinationCore projectCore in _CombinationProjects) // Datenbank von evt. vorhandene Verification Combination Project's
         {
            // Entries that are not IVerificationCombination are skipped, so they are neither saved
            // nor restored.
            IVerificationCombination tmpCombi = projectCore as IVerificationCombination;
            if (tmpCombi != null)
            {
               csvContent.AddRange(tmpCombi.GetDataSetAsByteArray(false));
            }
         }
         // Goes through the virtual factory so tests can inject a data module and capture the
         // bytes passed to Compress.
         IVerificationProjectDataModul verificationPDM = createVPDM();
         verificationPDM.Compress(csvContent.ToArray());
         return verificationPDM;
      }

      /// <summary>
      /// Generiert und gibt ein <see cref="Cyvofen.CyraBex.Modules.VerificationProjectDataModul"/>
      /// </summary>
      /// <returns>Das Instance von <see cref="Cyvofen.CyraBex.Modules.VerificationProjectDataModul"/></returns>
      protected virtual IVerificationProjectDataModul createVPDM()
      {
         return new VerificationProjectDataModul();
      }
      
} // end class VerificationMainProject

   /// <summary>
   /// Diese Klasse testet die Funktionalität von <see cref="VerificationMainProject"/> Klasse
   /// </summary>
   [TestFixture]
   public class TestVerificationMainProject
   {
      /// <summary>
      /// Testet den Konstructor zum laden eines bestehenden Projects
      /// </summary>
      [Test]
      public void Test_Konstruktor_load()
      {
         BaseObjectProviderStub objProvider = new BaseObjectProviderStub();
         BaseObjectProviderStub objProvider2 = new BaseObjectProviderStub();

         // Verification Combination aus Liste generieren
         string[] verificationCombiNames = { "vcombi1", "vcombi2" };
         // Verification Combination's auf MemoryStream schreiben
         MemoryStream msDataContent = createVeriCombiAsMemoryStream(objProvider , verificationCombiNames);
         // VerificationProjectDataModul erzeigen und MemoryStream enthaltende Verification Combination's diesem Modul übergeben
         VerificationProjectDataModul verificationPDM = new VerificationProjectDataModul(msDataContent);

         // Version 1 and two different providers let the test check that combinations get the
         // second provider.
         VerificationMainProject verifi = new VerificationMainProject(objProvider , objProvider2 , verificationPDM , 1);

         //prüfen ob basis Eigenschaft gesetzt wurden
         Assert.AreSame(objProvider, verifi.BaseObjectProvider, "Falsche BaseObjectProvider wurde an Base Konstruktor übergeben");
         //Prüfen dass die IprojectGetCore erzeugt wurde
         Assert.NotNull(verifi.GetCore, "Instanz von ProjectGet wurde nicht erstellt");
         Assert.NotNull(verifi.GetMainCore, "Instanz von ProjectGet wurde nicht erstellt");
         Assert.IsInstanceOf<VerificationProjectGetMain>(verifi.GetCore, "ProjectGet Instanz is von falschen Typ");
         //prüfen die Anzahl der Verification Combination's
         Assert.AreEqual(verificationCombiNames.Length, verifi.CombinationProjects.Count, "Falsche Anzahl der VerificationCombinations wurde erstellt");
         //prüfen die erzeugte Verification Combination's
         for (int i = 0; i < verifi.CombinationProjects.Count; i++)
         {
            IVerificationCombination iCombi = (IVerificationCombination) verifi.CombinationProjects[i];
            Assert.AreSame(objProvider2, iCombi.BaseObjectProvider, "Falsche BaseObjectProvider Eigenschaft in der VerificationCombination");
         }
      }

      /// <summary>
      /// Test für die Methode <see cref="IVerificationProject.GetDataSetModul()"/>
      /// </summary>
      [Test]
      public void Test_GetDataSetModule()
      {
         BaseObjectProviderStub objProvider = new BaseObjectProviderStub();

         testVerificationMainProject verifi = new testVerificationMainProject(objProvider);
         //binary Daten Liste
         ObservableCollection<ICombinationCore> combiList = new ObservableCollection<ICombinationCore>();
         VerificationCombinationProjectStub combi1 = new VerificationCombinationProjectStub();
         VerificationCombinationProjectStub combi2 = new VerificationCombinationProjectStub();
         combiList.Add(combi1);
         combiList.Add(combi2);
         verifi.Test_SetCombinationProjects(combiList);
         // array für daten der Base Projekt
         byte[] Binary_array_base_project = { 1, 2, 3, 4, 7, 2, 9, 0 };
         // array für daten der Verification Combination 1
         byte[] Binary_array_combi1 = { 5, 6, 7, 3 };
         // array für daten der Verification Combination 2
         byte[] Binary_array_combi2 = { 9, 3, 8, 1 };
         // das erwartete Ergebnis, Daten aus den oben erstellten array's sammeln
         BinaryData expected_result_data = new BinaryData();
         expected_result_data.Add(Binary_array_base_project);
         expected_result_data.Add(Binary_array_combi1);
         expected_result_data.Add(Binary_array_combi2);

         verifi.Test_GetDataSetAsByteArray_Return = Binary_array_base_project;
         combi1.Test_GetDataSetAsByteArray_Return = Binary_array_combi1;
         combi2.Test_GetDataSetAsByteArray_Return = Binary_array_combi2;

         // VerificationProjectDataModul Instanz
         VerificationProjectDataModuleStub testVPDM = new VerificationProjectDataModuleStub();
         verifi.Test_createVPDM_Return = testVPDM;

         // generieren und holen VerificationProjectDataModule
         IVerificationProjectDataModul actual = verifi.GetDataSetModul();

         // prüfen
         Assert.IsFalse(verifi.Test_GetDataSetAsByteArray_Param, "Falsches Wert von Parameter in der Methode GetDataSetAsByteArray");
         Assert.IsFalse(combi1.Test_GetDataSetAsByteArray_Param , "Falsches Wert von Parameter in der Methode GetDataSetAsByteArray");
         Assert.IsFalse(combi2.Test_GetDataSetAsByteArray_Param , "Falsches Wert von Parameter in der Methode GetDataSetAsByteArray");
         // The expected bytes are built with BinaryData.Add, but GetDataSetModul concatenates the
         // stub arrays directly. The assertion holds only if BinaryData.Add adds no extra framing.
         Assert.AreEqual(expected_result_data.ToByteArray(), testVPDM.Test_Compress_Param, "Falsche Wert der Binärdaten");
         Assert.AreEqual(testVPDM, actual, "Die Methode wurde falschen Wert züruckgegeben");
      }

      private MemoryStream createVeriCombiAsMemoryStream(iBaseObjectProvider baseObjectProvider, string[] combiNames)
      {
         BinaryData tmpBinaryData = new BinaryData();
         for (int i = 0; i < combiNames.Length; i++)
         {
            VerificationCombinationProject tmpCombi = new VerificationCombinationProject(baseObjectProvider);
            tmpCombi.Name = combiNames[i];
            tmpBinaryData.Add(tmpCombi.GetDataSetAsByteArray(false));
         }
         MemoryStream data = new MemoryStream(tmpBinaryData.ToByteArray());
         // SetLength to the current length does not change the stream; the position stays at 0 for
         // reading.
         data.SetLength(data.Length);
         return data;
      }

      /// <summary> Testklasse nur für cover der Abstrakte Methoden in Basisklasse </summary>
      private class testVerificationMainProject : VerificationMainProject
      {
         /// <inheritdoc/> 
         public testVerificationMainProject(iBaseObjectProvider baseObjectProvider)
            : base(baseObjectProvider)
         {
         }

         /// <summary>
         /// Wert für test. Ist der übergebene Inhalt für VerificationMainProject.GetDataSetAsByteArray
         /// </summary>
         public byte[] Test_GetDataSetAsByteArray_Return;
         /// <summary>
         /// Wert für test. Ist den zurückgegeben Inhalt für VerificationMainProject.createVPDM
         /// </summary>
         public IVerificationProjectDataModul Test_createVPDM_Return;
         /// <summary>
         /// Wert für test. ist der übergebene Inhalt für VerificationMainProject.GetDataSetAsByteArray
         /// </summary>
         public bool Test_GetDataSetAsByteArray_Param = true;

         /// <inheritdoc/>
         public override byte[] GetDataSetAsByteArray(bool withCRC)
         {
            Test_GetDataSetAsByteArray_Param = withCRC;
            return Test_GetDataSetAsByteArray_Return;
         }

         /// <summary>Setzt die interne Liste der <see cref="IProjectCore.CombinationProjects"/></summary>
         /// <param name="combiList">Der Liste mit der alle Combinationen</param>
         public void Test_SetCombinationProjects(ObservableCollection<ICombinationCore> combiList)
         {
            // Replaces the list reference itself, so the project's CombinationProjects returns
            // this list from now on.
            _CombinationProjects = combiList;
         }

         /// <inheritdoc/>
         protected override IVerificationProjectDataModul createVPDM()
         {
            return Test_createVPDM_Return;
         }
      } // end class testVerificationMainProject

      /// <summary>Stub implementation von IBaseObjectProvider</summary>
      private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
      {
      } // end  class BaseObjectProviderStub

      /// <summary>Dies is eine typspezifische Stub Implementation von IModulDataSetConverter</summary>
      private class ModulDataSetConverterStub : ModulDatasetConverterStubTemplate
      {
         /// <summary>
         /// Enthält der Wert des Übergebene MemoryStream aus der Methode SetProjectData
         /// </summary>
         public MemoryStream Test_SetProjectData_MsDataset;
         /// <summary>
         /// Enthält der Anzahl der aufrufen der Methode SetProjectData
         /// </summary>
         public int Test_SetProjectData_CallCount;
         /// <summary>
         /// Enthält der Wert der MemoryStream Position nach ausführen der Methode SetProjectData
         /// </summary>
         public long[] Test_SetProjectData_Position;
         /// <summary>
         /// Enthält der Wert des Übergebene Datenbankverbindung aus der Methode ConfigureDataset
         /// </summary>
         public SQLiteConnection Test_DatasetConnection;

         /// <inheritdoc/>
         public override bool SetProjectData(object sender, MemoryStream msDataSet)
         {
            Test_SetProjectData_MsDataset = msDataSet;
            // Simulates a converter that moves the read position, for example to 10 and then 20.
            // This drives the loop in the load constructor. The positions array must have one
            // entry for each call.
            msDataSet.Position = Test_SetProjectData_Position[Test_SetProjectData_CallCount];
            Test_SetProjectData_CallCount++;
            return false;
         }

         /// <inheritdoc/> 
         public override void ConfigureDataset(SQLiteConnection conn)
         {
            Test_DatasetConnection = conn;
         }
      } // end class ModulDataSetConverterStub

      /// <summary>Dies is eine typspezifische Stub Implementation von IVerificationCombination</summary>
      private class VerificationCombinationProjectStub : VerificationCombinationStubTemplateEmpty
      {
         /// <summary>
         /// Enthält der Wert von Eigenschaft VerificationCombinationProject.GetDataSetAsByteArray nachdem die Methode angerufen wurde
         /// </summary>
         public byte[] Test_GetDataSetAsByteArray_Return;
         /// <summary>
         /// Enthält der Wert des Übergebene withCRC aus der Methode VerificationCombinationProject.GetDataSetAsByteArray
         /// </summary>
         public bool Test_GetDataSetAsByteArray_Param = true;

         /// <inheritdoc/>
         public override byte[] GetDataSetAsByteArray(bool withCRC)
         {
            Test_GetDataSetAsByteArray_Param = withCRC;
            return Test_GetDataSetAsByteArray_Return;
         }
      } // end class VerificationCombinationProjectStub

      /// <summary>Dies is eine typspezifische Stub Implementation von IVerificationProjectDataModul</summary>
      private class VerificationProjectDataModuleStub : VerificationProjectDataModulStubTemplateEmpty
      {
         /// <summary>
         /// Enthält der Wert des Übergebene Daten aus der Methode VerificationProjectDataModule.Compress
         /// </summary>
         public byte[] Test_Compress_Param;

         /// <inheritdoc/>
         public override void Compress(byte[] data)
         {
            Test_Compress_Param = data;
         }
      } // end class VerificationProjectDataModuleStub
   } // end class TestVerificationMainProject

} // end namespace Cyvofen.CyraBex.VerificationProject
