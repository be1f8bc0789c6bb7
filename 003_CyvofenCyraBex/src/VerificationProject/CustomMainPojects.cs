using System.Data.SQLite;
using System.IO;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;

using Cyvofen.CyraBex.Modules;
using Cyvofen.CyraBex.VerificationProject.Get;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject
{
   /// <summary>
   /// Diese Klasse ist für Die Funktionalität einer Verification im Hauptproject zusändig
   /// </summary>
   public class VerificationCombinationProject : VerificationProject, IVerificationCombination
   {
      /// <summary>
      /// Instanz von IProjectGetCore verantwortlich für Datenbank spezifische Abfragen
      /// </summary>
      private IProjectGetCore _Get;

      /// <summary>
      /// Initialisiert eine neue Instanz von der Klasse <see cref="VerificationCombinationProject"/>. Diese Konstruktor ist für die Verification im Hauptproject vorgesehen
      /// </summary>
      /// <param name="baseObjectProvider">Instanz der aktuellen BaseObjectProvider</param>
      public VerificationCombinationProject(iBaseObjectProvider baseObjectProvider)
         : base(baseObjectProvider)
      {
         // Only this constructor leaves the SQLite database empty; the Get object is bound to the
         // connection inherited from the base class, so it must be created after the base
         // constructor has run.
         _Get = new VerificationProjectGet(_DbConnection, this);
      }

      /// <summary>
      /// Initialisiert eine neue Instanz von der Klasse <see cref="VerificationCombinationProject"/>. Diese Konstruktor ist für die Verification im Hauptproject vorgesehen
      /// </summary>
      /// <param name="baseObjectProvider">Instanz der aktuellen BaseObjectProvider</param>
      public VerificationCombinationProject(iBaseObjectProvider baseObjectProvider, MemoryStream data, IModulDatasetConverter datasetConverter)
         : base(baseObjectProvider)
      {
         // The Get object is created before the converter fills the database, so it reads from the
         // same connection the rows are written into.
         _Get = new VerificationProjectGet(_DbConnection, this);
         // ConfigureDataset has to run before SetProjectData, because SetProjectData writes into
         // the connection that ConfigureDataset hands to the converter.
         datasetConverter.ConfigureDataset(_DbConnection);
         // The stream is not rewound here: the caller owns the position and may pass one stream
         // holding several packed datasets, one after another.
         datasetConverter.SetProjectData(this, data);
      }


      /// <summary>
      /// Initialisiert eine neue Instanz von der Klasse <see cref="VerificationProject"/> im Verifikation im Hauptproject generiert werden
      /// </summary>
      /// <param name="baseObjectProvider">Instanz der aktuellen BaseObjectProvider</param>
      /// <param name="dataModul">Das Datenmodul aus wird die Einzelne Datensätze geladen</param>
      /// <param name="version">Aktuell Versionsnummer des Projekts</param>
      public VerificationCombinationProject(iBaseObjectProvider baseObjectProvider, IVerificationProjectDataModul dataModul, int version)
         : base(baseObjectProvider)
      {
         // The converter is built with the connection and version directly, so no separate
         // ConfigureDataset call is needed here.
         _Get = new VerificationProjectGet(_DbConnection, this);
         // The data module stores the dataset compressed; Decompress returns a new stream that
         // this constructor owns.
         MemoryStream msDataSet = dataModul.Decompress();
         ModulDatasetConverter converter = new ModulDatasetConverter(_DbConnection, version);
         // The result of SetProjectData, true on error, is ignored, so a failed load still yields
         // a project object.
         converter.SetProjectData(this, msDataSet);
      }

      /// <summary>
      /// Gibt die Instanz vom IProjectGetCore
      /// </summary>
      public override IProjectGetCore GetCore
      {
         get { return _Get; }
      }
   }

   /// <summary>
   /// Diese Klasse testet die Funktionalität von <see cref="VerificationCombinationProject"/> Klasse
   /// </summary>
   [TestFixture]
   public class TestVerificationCombinationProject
   {
      /// <summary>
      /// Testet den Konstruktor für einen Neuen Project
      /// </summary>
      [Test]
      public void Test_Konstruktor()
      {
         BaseObjectProviderStub objProvider1 = new BaseObjectProviderStub();
         VerificationCombinationProject verifi = new VerificationCombinationProject(objProvider1);

         // prüfen ob BaseObjectProvider im Konstruktor übergeben wurde
         Assert.AreSame(objProvider1, verifi.BaseObjectProvider, "Falsche BaseObjectProvider wurde an Base Konstruktor übergeben");
         //Prüfen dass die IprojectGetCore erzeugt wurde
         Assert.NotNull(verifi.GetCore, "Instanz von ProjectGet wurde nicht erstellt");
         Assert.IsInstanceOf<VerificationProjectGet>(verifi.GetCore, "ProjectGet Instanz is von falschen Typ");
      }

      /// <summary>
      /// Testet den Konstructor zum laden eines bestehenden Projects
      /// </summary>
      [Test]
      public void Test_Konstruktor_load()
      {
         BaseObjectProviderStub objProvider = new BaseObjectProviderStub();
         MemoryStream msDataSet = new MemoryStream();
         ModulDatasetConverterStub converter = new ModulDatasetConverterStub();

         // The stub only records the arguments it receives. An empty stream is enough because
         // nothing is parsed.
         VerificationCombinationProject verifi = new VerificationCombinationProject(objProvider, msDataSet, converter);

         //prüfen ob basis Eigenschaft gesetzt wurden
         Assert.AreSame(objProvider, verifi.BaseObjectProvider, "Falsche BaseObjectProvider wurde an Base Konstruktor übergeben");
         // This proves that ConfigureDataset received a connection. It does not prove the
         // connection is the project's own.
         SQLiteConnection conn = converter.Test_DatasetConnection;
         Assert.NotNull(conn, "ProjectDataset in IModul_DataSet_Converter muss gesetzt sein");
         Assert.AreEqual(msDataSet, converter.Test_SetProjectData_MsDataset, "Die Methode SetProjectData in Modul_DataSet_Converter wurde nicht angerufen");
         //Prüfen dass die IprojectGetCore erzeugt wurde
         Assert.NotNull(verifi.GetCore, "Instanz von ProjectGet wurde nicht erstellt");
         Assert.IsInstanceOf<VerificationProjectGet>(verifi.GetCore, "ProjectGet Instanz is von falschen Typ");
      }

   } // end class TestVerificatioNCombinationProject

   /// <summary>Stub Implementation von IBaseObjectProvider</summary>
   internal class BaseObjectProviderStub : BaseObjectProviderStubTemplate
   {
   }

   /// <summary>Dies is eine typspezifische Stub Implementation von IModulDatasetConverter</summary>
   internal class ModulDatasetConverterStub : ModulDatasetConverterStubTemplate
   {
      /// <summary>
      /// Enthält der Wert des Übergebene MemoryStream aus der Methode SetProjectData
      /// </summary>
      public MemoryStream Test_SetProjectData_MsDataset;
      /// <summary>
      /// Enthält der Wert des Übergebene Datenbankverbindung aus der Methode ConfigureDataset
      /// </summary>
      public SQLiteConnection Test_DatasetConnection;

      /// <inheritdoc/>
      public override bool SetProjectData(object sender, MemoryStream msDataSet)
      {
         Test_SetProjectData_MsDataset = msDataSet;
         return false;
      }

      /// <inheritdoc/>
      public override void ConfigureDataset(SQLiteConnection conn)
      {
         Test_DatasetConnection = conn;
      }
   } // end class ModulDatasetConverterStub
}
