/*
 * NUnit tests for the two CombinationProject constructors. One constructor takes a verification
 * combination directly. The other loads project data from a stream through a dataset converter and
 * matches the loaded combination name against a verification project's combinations. Setup
 * rebuilds every collaborator before each test and replaces the global ApplicationConfig.Instanz,
 * so no test sees another's objects. Failure tests run the constructor in a try block and hand the
 * caught exception to ErrorTestFramework with an expected Error; success tests read state back
 * through the nested subclass testCombinationProject.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NUnit.Framework;
using System.IO;
using System.Windows;
using System.Data;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects; 
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects
{
  [TestFixture]
  public class TestCombinationProject
  {
    #region testfixture setup
    /// <summary>
    /// Recreated in Setup before each test; the load tests configure _DatasetConverter and
    /// _VerificationPrj further before constructing.
    /// </summary>
    System.IO.MemoryStream _ProjectDataStream;
    BaseObjectProviderStub _BaseObjectProvider;
    iBaseLayout _Layout;
    Size _FieldSize;
    ILog _Log;
    VerificationMainStub _VerificationPrj;
    Modul_DataSet_ConverterStub _DatasetConverter;
    IMainProject _Owner;
    IVerificationCombination _VeriCombi;
    [SetUp]
    public void Setup()
    {
      _ProjectDataStream = new System.IO.MemoryStream();
      _BaseObjectProvider = new BaseObjectProviderStub();
      // An empty array means no base combination can be found, which the BaseCombinationNotFound
      // tests rely on; tests that need one assign a one-element array.
      _BaseObjectProvider.AllBaseObjects = new iBaseObject[0];
      _Layout = new BaseLayoutStub();
      _FieldSize = Size.Empty;
      _Log = new LogStub();
      _VerificationPrj = new VerificationMainStub();
      _DatasetConverter = new Modul_DataSet_ConverterStub();
      _Owner = new MainProjectStub();
      _VeriCombi = new VerificationCombinationProjectStub();

      // Replaces the process-wide configuration instance; the nested initializer adds the two
      // entries to the list appConfigStub already creates, so Entrys returns exactly these two.
      ApplicationConfig.Instanz = new appConfigStub()
      {
        Test_Entries=
        {
          new Entry("Workspace_PageHeightCurrent","15"),
          new Entry("Workspace_PageWidthCurrent","16")
        }
      };
    }

    #endregion

    /// <summary>
    /// Expects the non-loading constructor to reject a null owner with an FE_ErrorException
    /// carrying the given Error.
    /// </summary>
    [Test]
    public void Test_Konstruktor_OwnerNull()
    {
      try
      {
        new CombinationProject(null, _BaseObjectProvider, _Layout, _FieldSize, _Log, _VeriCombi);
        Assert.Fail("FE_ErrorException erwartet: Owner nicht gefunden");
      }
      catch (Exception ex)
      {
        FE_ErrorException fe_ex = ex as FE_ErrorException;
        ErrorTestFramework.TestError(fe_ex, new Error(1, 2, 218));
      }
    }
    /// <summary>
    /// Owner is set, but the provider from Setup holds no base objects, so the expected failure is
    /// the missing base combination.
    /// </summary>
    [Test]
    public void Test_Konstruktor_BaseCombinationNotFound()
    {
      try
      {
        new CombinationProject(_Owner, _BaseObjectProvider, _Layout, _FieldSize, _Log, _VeriCombi);
        Assert.Fail("FE_ErrorException erwartet: Keine BaseCombination");
      }
      catch (Exception ex)
      {
        FE_ErrorException fe_ex = ex as FE_ErrorException;
        ErrorTestFramework.TestError(fe_ex, new Error(2, 2, 218));
      }
    }
    [Test]
    public void Test_Konstruktor_CorrectParams()
    {
      BaseCombinationStub baseCombination = new BaseCombinationStub();
      // Provides exactly one base combination, which the constructor is expected to find and
      // store.
      _BaseObjectProvider.AllBaseObjects = new iBaseObject[] { baseCombination };

      testCombinationProject combProject = new testCombinationProject(_Owner, _BaseObjectProvider, _Layout, _FieldSize, _Log,_VeriCombi);

      Assert.AreEqual(_Owner, combProject.Owner, "Owner wurde nicht gesichert");
      Assert.AreEqual(baseCombination, combProject.BaseCombination, "BaseCombination wurde nicht gesichert");
      Assert.AreEqual(_VeriCombi, combProject.VerificationProject, "VerificationCombination wurde nicht gesichert");
      Assert.NotNull(combProject.Get, "Instanz von ProjectGet wurde nicht erstellt");
      Assert.AreEqual(typeof(ProjectGet), combProject.Get.GetType(), "ProjectGet Instanz is von falschen Typ");
      // The constructor is expected to create one empty settings row in the project dataset, read
      // here through TestGetDataSet.
      ProjectDataSet.SettingsDataTable table = combProject.TestGetDataSet.Settings;
      Assert.AreEqual(1, table.Rows.Count, "Neue leere Zeile in der SettingsRow soll erstellt werden");
    }
    #region mit Laden
    [Test]
    public void Test_Konstruktor_load_OwnerNull()
    {
      // Filled first because the testCombinationProject constructor calls ToList on this list
      // before the base constructor runs; a null list would throw ArgumentNullException instead of
      // the expected error.
      setupVerificationCombination(_VerificationPrj, "otherName");
      try
      {
        List<string> missingData;
        new testCombinationProject(null, _BaseObjectProvider, _Layout, _FieldSize, _Log, 4, _VerificationPrj, _ProjectDataStream, _DatasetConverter, out missingData);
        Assert.Fail("FE_ErrorException erwartet: Owner nicht gefunden");
      }
      catch (Exception ex)
      {
        FE_ErrorException fe_ex = ex as FE_ErrorException;
        ErrorTestFramework.TestError(fe_ex, new Error(2, 1, 218));
      }
    }
    [Test]
    public void Test_Konstruktor_load_BaseCombinationNotFound()
    {
      // The loaded name "otherName" matches a verification combination and the owner is set, but
      // the provider is still empty, so only the base combination is missing.
      setupVerificationCombination(_VerificationPrj, "otherName");
      _DatasetConverter.Test_CombiName = "otherName";
      try
      {
        List<string> missingData;
        new testCombinationProject(_Owner, _BaseObjectProvider, _Layout, _FieldSize, _Log, 4, _VerificationPrj, _ProjectDataStream, _DatasetConverter, out missingData);
        Assert.Fail("FE_ErrorException erwartet: Keine BaseCombination");
      }
      catch (Exception ex)
      {
        FE_ErrorException fe_ex = ex as FE_ErrorException;
        ErrorTestFramework.TestError(fe_ex, new Error(3, 1, 218));
      }
    }
    [Test]
    public void Test_Konstruktor_load_VerificationCombinationNotFound()
    {
      // The converter writes "combi1" into the settings name, while the verification project holds
      // only "veriCombi1" and "otherName", so no combination matches even though owner and base
      // combination are present.
      _DatasetConverter.Test_CombiName = "combi1";
      _DatasetConverter.Test_SetProjectData_Return = true;
      setupVerificationCombination(_VerificationPrj, "otherName");
      BaseCombinationStub baseCombination = new BaseCombinationStub();
      _BaseObjectProvider.AllBaseObjects = new iBaseObject[] { baseCombination };
      try
      {
        List<string> missingData;
        new testCombinationProject(_Owner, _BaseObjectProvider, _Layout, _FieldSize, _Log, 4, _VerificationPrj, _ProjectDataStream, _DatasetConverter, out missingData);
        Assert.Fail("FE_ErrorException erwartet: VerificationProject nicht gefunden");
      }
      catch (Exception ex)
      {
        FE_ErrorException fe_ex = ex as FE_ErrorException;
        ErrorTestFramework.TestError(fe_ex, new Error(1, 1, 218));
      }
    }
    /// <summary>
    /// Full load where the converter writes "combi1" and the verification project holds a
    /// combination of that name. RecoverData returns false with a null list, because its test
    /// fields keep their defaults, and the constructor is still expected to succeed.
    /// </summary>
    [Test]
    public void Test_Konstruktor_load_VerificationCombinationFound()
    {
      string combinationName="combi1";
      _DatasetConverter.Test_CombiName = combinationName;
      _DatasetConverter.Test_SetProjectData_Return = true;
      setupVerificationCombination(_VerificationPrj, combinationName);
      BaseCombinationStub baseCombination = new BaseCombinationStub();
      _BaseObjectProvider.AllBaseObjects = new iBaseObject[] { baseCombination };
      List<string> missingData;

      testCombinationProject combProject = new testCombinationProject(_Owner, _BaseObjectProvider, _Layout, _FieldSize, _Log, 8, _VerificationPrj, _ProjectDataStream, _DatasetConverter,out missingData);

      Assert.AreEqual(_Owner, combProject.Owner, "Owner wurde nicht gesichert");
      Assert.AreEqual(baseCombination, combProject.BaseCombination, "BaseCombination wurde nicht gesichert");
      DataSet set = _DatasetConverter.Test_ProjectDataset;
      Assert.NotNull(set, "ProjectDataset in IModul_DataSet_Converter muss gesetzt sein");
      Assert.AreEqual(typeof(ProjectDataSet),set.GetType(), "Dataset muss von Typ ProjectDataSet sein");
      // Reference equality shows that SetProjectData received the same stream that was passed to
      // the constructor.
      Assert.AreEqual(_ProjectDataStream, _DatasetConverter.Test_SetProjectData_MsDataset, "Die Methode SetProjectData in Modul_DataSet_Converter wurde nicht angerufen");
      // Looks up the matching combination by name so that AreSame can check the project holds that
      // exact instance.
      ICombinationCore combo = _VerificationPrj.CombinationProjects.FirstOrDefault(c => c.Name == combinationName);
      Assert.AreSame(combo, combProject.VerificationProject, "Verweis auf Verificationsprojekt im Combinationsprojekt wurde nicht gesetzt");
      Assert.NotNull(combProject.Get, "Instanz von ProjectGet wurde nicht erstellt");
      Assert.AreEqual(typeof(ProjectGet), combProject.Get.GetType(), "ProjectGet Instanz is von falschen Typ");
      Assert.IsTrue(combProject.Test_RecoverDataCorrectlyCalled, "Die Methode RecoverData wurde nicht angerufen");
      // Checks that loading leaves exactly one settings row.
      Assert.AreEqual(1, combProject.TestGetDataSet.Settings.Rows.Count, "zu viele Settings Zeilen");
    }
    #endregion
    /// <summary>
    /// Replaces the verification project's list with two fresh combinations: "veriCombi1" and a
    /// second named combiName, or "veriCombi2" when combiName is empty. For example, combiName
    /// "combi1" yields veriCombi1 and combi1.
    /// </summary>
    private void setupVerificationCombination(VerificationMainStub verificationPrj, string combiName = "")
    {
      verificationPrj.Test_CombinationProjects = new ObservableCollection<ICombinationCore>();
      VerificationCombinationProjectStub veriCombi = new VerificationCombinationProjectStub();
      veriCombi.Name = "veriCombi1";
      verificationPrj.Test_CombinationProjects.Add(veriCombi);
      veriCombi = new VerificationCombinationProjectStub();
      if (combiName != "")
        veriCombi.Name = combiName;
      else
        veriCombi.Name = "veriCombi2";
      verificationPrj.Test_CombinationProjects.Add(veriCombi);
    }
    /// <summary>
    /// Exposes the protected dataset and replaces RecoverData so tests can see that loading reached
    /// it.
    /// </summary>
    class testCombinationProject : CombinationProject
    {
      public bool Test_RecoverDataCorrectlyCalled;
      public bool Test_RecoverDataReturn;
      public List<string> Test_RecoverDataMissing;
      #region mit Laden
      /// <summary>
      /// Casts the verification project to IHaveCombinations and snapshots its combinations with
      /// ToList; later changes to Test_CombinationProjects do not reach the base constructor.
      /// </summary>
      public testCombinationProject(IMainProject owner, iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, ILog log, int version, IVerificationMain verificationPrj, MemoryStream projectDataStream, IModul_DataSet_Converter datasetConverter, out List<string> missingData)
        : base(owner, baseObjectProvider, layout, fieldSize, log, version, ((IHaveCombinations)verificationPrj).CombinationProjects.ToList(), projectDataStream, datasetConverter, out missingData)
      {
      }
      #endregion
      #region ohne Laden
      public testCombinationProject(IMainProject owner, iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, ILog log, IVerificationCombination verificationPrj) :
        base(owner, baseObjectProvider, layout, fieldSize, log, verificationPrj)
      {
      }
      #endregion
      /// <summary>
      /// Sets the flag only if Get is already assigned, so the flag also shows that ProjectGet
      /// existed before RecoverData ran; the out list and result come from the public test fields.
      /// </summary>
      public override bool RecoverData(out List<string> missingData)
      {
        if (Get != null) Test_RecoverDataCorrectlyCalled = true;
        missingData = Test_RecoverDataMissing;
        return Test_RecoverDataReturn;
      }
      /// <summary>
      /// Read-only access to the base class's _pProjectDataSet for row-count checks.
      /// </summary>
      public ProjectDataSet TestGetDataSet { get { return _pProjectDataSet; } }
    }
    class appConfigStub : AppConfigStubTemplateEmpty
    {
      /// <summary>
      /// Returns the live Test_Entries list, so entries added after construction are visible too.
      /// </summary>
      public override List<Entry> Entrys
      {
        get
        {
          return Test_Entries;
        }
      }
      /// <summary>
      /// Must be initialized here, because the nested collection initializer in Setup adds to this
      /// existing list rather than assigning a new one and would throw NullReferenceException on
      /// null.
      /// </summary>
      public List<Entry> Test_Entries = new List<Entry>();
    }

    class BaseObjectProviderStub : BaseObjectProviderStubTemplate
    {
      /// <summary>
      /// Auto-property override so tests can assign the base objects directly.
      /// </summary>
      public override iBaseObject[] AllBaseObjects
      {
        get;
        set;
      }
    }
    class BaseLayoutStub : BaseLayoutStubTemplate
    {
    }
    class VerificationMainStub : VerificationMainStubTemplateEmpty
    {
      public ObservableCollection<ICombinationCore> Test_CombinationProjects;
      /// <summary>
      /// Returns whatever list the test assigned, which stays null until
      /// setupVerificationCombination runs.
      /// </summary>
      public override ObservableCollection<ICombinationCore> CombinationProjects
      {
        get
        {
          return Test_CombinationProjects;
        }
      }
    }
    /// <summary>
    /// Every member throws NotImplementedException, so any logging call made during a test fails
    /// it; the two events are declared but never raised.
    /// </summary>
    class LogStub : ILog
    {
      #region ILog Members

      public bool IsProgramTerminationPending
      {
        get { throw new NotImplementedException(); }
      }
      public string[] Messages(Cyvofen.Core.Logging.LoggingLevel lvl)
      {
        throw new NotImplementedException();
      }
      public event Action Event_CrashDumpRequest;
      public event Cyvofen.Core.Logging.EventHandler_NewLoggingMessage Event_NewLoggingMessage;

      public void Add(object sender, string message, Cyvofen.Core.Logging.LoggingLevel level)
      {
        throw new NotImplementedException();
      }
      public void AddException(Exception e, bool programTermination)
      {
        throw new NotImplementedException();
      }
      public void Clear()
      {
        throw new NotImplementedException();
      }
      #endregion
    }
    /// <summary>
    /// Records what the constructor passes to the converter and writes a chosen combination name
    /// into the loaded settings.
    /// </summary>
    class Modul_DataSet_ConverterStub : Modul_DataSet_ConverterStubTemplate
    {
      public DataSet Test_ProjectDataset;
      public string Test_CombiName;
      public MemoryStream Test_SetProjectData_MsDataset;
      public bool Test_SetProjectData_Return;

      /// <summary>
      /// Depends on ConfigureDataset having run first: if Test_ProjectDataset is null or not a
      /// ProjectDataSet, the as-cast yields null and dataset.Settings throws
      /// NullReferenceException.
      /// </summary>
      public override bool SetProjectData(object sender, MemoryStream msDataSet)
      {
        ProjectDataSet dataset = Test_ProjectDataset as ProjectDataSet;
        // Adds a row only when Settings is empty; with one existing row, none is added and row 0
        // gets Test_CombiName, for example "combi1".
        if (dataset.Settings.Count == 0)
        {
          ProjectDataSet.SettingsRow set = dataset.Settings.NewSettingsRow();
          dataset.Settings.AddSettingsRow(set);
        }
        dataset.Settings[0].Name = Test_CombiName;
        Test_SetProjectData_MsDataset = msDataSet;
        return Test_SetProjectData_Return;
      }
      public override void ConfigureDataset(DataSet projectDataSet)
      {
        Test_ProjectDataset = projectDataSet;
      }
    }
    class VerificationCombinationProjectStub : VerificationCombinationStubTemplateEmpty
    {
      /// <summary>
      /// Settable name so setupVerificationCombination can label each combination.
      /// </summary>
      public override string Name { get; set; }
    }
    class MainProjectStub : MainProjectStubTemplateEmpty
    {
    }
    class BaseCombinationStub : BaseCombinationStubTemplate
    {
    }
  }
}
