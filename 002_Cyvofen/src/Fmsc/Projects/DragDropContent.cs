/*
 * Bundles what a drag-and-drop operation carries: a passive content object, an active port, and
 * facts about the target project, so later code can read them without holding the project itself.
 * The constructor runs a type test on the target project for each of three project kinds and
 * copies the name for the combination and simulation kinds. Those flags and names have no setters,
 * while the passive object, the active port and the combination port connection map can be
 * replaced at any time. A nested NUnit fixture builds stub projects of each kind and checks which
 * flags and names the constructor sets.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Interfaces;
using NUnit.Framework;
using Logging = Cyvofen.Core.Logging;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects
{
  public class DragDropContent
  {
    /// <summary>
    /// True when the target project passed to the constructor implements IMainProject. Each of the
    /// three flags comes from its own separate `is` test, so a project type that implements more
    /// than one of these interfaces would set more than one flag.
    /// </summary>
    bool _OnlyMainProject;
    bool _OnlyCombinationProject;
    /// <summary>
    /// Assigned only in the constructor and only when the target implements ICombinationProject.
    /// For every other target it stays null.
    /// </summary>
    string _CombinationName;
    bool _OnlySimulationProject;
    /// <summary>
    /// Assigned only in the constructor when the target implements ISimulatorProject, and null
    /// otherwise, in the same way as _CombinationName.
    /// </summary>
    string _SimulationName;
    /// <summary>
    /// The passive and active objects are stored exactly as given, and their property setters later
    /// overwrite them without any checks.
    /// </summary>
    iPassiveBaseContent _PassiveObject;
    iActivePort _ActiveObject;

    /// <summary>
    /// Shows the project kind at construction time. A flag is not recomputed if the project changes
    /// after the content is created.
    /// </summary>
    public bool OnlyMainProject
    {
      get
      {
        return _OnlyMainProject;
      }
    }

    public bool OnlyCombinationProject
    {
      get
      {
        return _OnlyCombinationProject;
      }
    }

    /// <summary>
    /// Null unless OnlyCombinationProject is true. The tests accept either null or empty for the
    /// other project kinds.
    /// </summary>
    public string CombinationName
    {
      get
      {
        return _CombinationName;
      }
    }

    public bool OnlySimulationProject
    {
      get
      {
        return _OnlySimulationProject;
      }
    }

    /// <summary>
    /// Null unless OnlySimulationProject is true. For a simulation target it holds the Name value
    /// read once in the constructor.
    /// </summary>
    public string SimulationName
    {
      get
      {
        return _SimulationName;
      }
    }

    /// <summary>
    /// Unlike the project flags, the passive object can be swapped after construction. The setter
    /// accepts any value, including null.
    /// </summary>
    public iPassiveBaseContent PassiveObject
    {
      get
      {
        return _PassiveObject;
      }

      set
      {
        _PassiveObject = value;
      }
    }

    /// <summary>
    /// Replaceable in the same way as PassiveObject. The setter stores the new port without any
    /// validation.
    /// </summary>
    public iActivePort ActiveObject
    {
      get
      {
        return _ActiveObject;
      }

      set
      {
        _ActiveObject = value;
      }
    }

    /// <summary>
    /// The target is only type-tested and read, never stored. If targetProject is null, each `is`
    /// test yields false, so all flags stay false and both names stay null. Name is read only
    /// inside the matching branches, so a null target does not throw. Example: a combination
    /// project named "combiprj1" gives OnlyCombinationProject true, CombinationName "combiprj1",
    /// the other two flags false and SimulationName null.
    /// </summary>
    public DragDropContent(iPassiveBaseContent passivObject, iActivePort activeObject, iProject targetProject) 
    {
      // For a main project, no name is captured. Only combination and simulation targets have
      // their Name read.
      _OnlyMainProject = targetProject is IMainProject;
      _OnlyCombinationProject = targetProject is ICombinationProject;
      if (_OnlyCombinationProject)
      {
        // The name is copied when the content is built, so renaming the project later does not
        // change CombinationName.
        _CombinationName = targetProject.Name;
      }
      _OnlySimulationProject = targetProject is ISimulatorProject;
      if (_OnlySimulationProject)
      {
        // Read under the same rule as the combination name. This is the only ISimulatorProject
        // member the constructor touches apart from the type test.
        _SimulationName = targetProject.Name;
      }
      // The constructor does no null checks, so the caller decides whether a missing passive
      // object or port is allowed.
      _PassiveObject = passivObject;
      _ActiveObject = activeObject;
    }

    #region class DragDropContentTest

    /// <summary>
    /// Each test builds a stub passive object, a stub port and a stub project of one kind. It then
    /// constructs a DragDropContent and checks every public property against what that kind should
    /// produce.
    /// </summary>
    [TestFixture]
    private class DragDropContentTest
    {
      #region Stub Interface

      /// <summary>
      /// Adds nothing to its template. It only gives the test a concrete instance whose identity
      /// PassiveObject must keep.
      /// </summary>
      private class PassiveBaseContentStub : PassiveBaseContentStubTemplate
      {
      }

      /// <summary>
      /// A bare concrete instance from its template, used only to check that ActiveObject returns
      /// what was passed in.
      /// </summary>
      private class ActivePortStub : ActivePortStubTemplate
      {
      }

      /// <summary>
      /// Overrides Name with a plain backing field, so the object initializer in the test actually
      /// stores the value it sets.
      /// </summary>
      private class MainProjectStub : MainProjectStubTemplateEmpty
      {
        private string name;
        public override string Name
        {
          get
          {
            return name;
          }

          set
          {
            name = value;
          }
        }
      }

      /// <summary>
      /// Needs a working Name because the constructor reads it for combination targets. The test
      /// compares that value against CombinationName.
      /// </summary>
      private class CombinationProjectStub : CombinationProjectStubTemplateEmpty
      {
        private string name;

        public override string Name
        {
          get
          {
            return name;
          }

          set
          {
            name = value;
          }
        }
      }

      /// <summary>
      /// Implements ISimulatorProject directly, and every member except Name throws
      /// NotImplementedException. Its test therefore passes only while the constructor uses nothing
      /// from a simulation project beyond the type test and Name. Reading any other member there
      /// would make the simulation test throw.
      /// </summary>
      private class SimulatorProjectStub : ISimulatorProject
      {
        private string name;

        public iBaseObjectProvider BaseObjectProvider
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public iBaseObjectProvider BaseObjectProviderCombinations
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public System.Collections.ObjectModel.ObservableCollection<DragDropContent> CombinationsToDrop
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public System.Collections.Generic.List<Core.Graphic.GridPoint> CrossingPoints
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public bool DebugActive
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public System.Windows.Size FieldSize
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public double FieldsizeMax
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public double FieldsizeMin
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public Get.iProjectGet Get
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public bool IsChanged
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public BaseObjects.iBaseLayout Layout
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public Logging.ILog Log
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public Core.Graphic.GridPoint MouseClickGridPosition
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        /// <summary>
        /// The only member of this stub backed by real storage. It feeds SimulationName through the
        /// constructor.
        /// </summary>
        public string Name
        {
          get
          {
            return name;
          }

          set
          {
            name = value;
          }
        }

        public System.Collections.Generic.List<ConnectionWithoutRoute> NoRouteList
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public IProjectDebug ProjectDebug
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public bool ReadOnly
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public IProjectResources Resources
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public bool RouterRunning
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public bool ShowConnections
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public bool ShowDebugData
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public bool ShowGridLines
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public Simulator.ISimulatorController SimuController
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        public bool ZoomActive
        {
          get
          {
            throw new System.NotImplementedException();
          }

          set
          {
            throw new System.NotImplementedException();
          }
        }

        public ProjectInterfaces.Get.IProjectGetCore GetCore
        {
          get
          {
            throw new System.NotImplementedException();
          }
        }

        /// <summary>
        /// These events exist only to satisfy the interface and are never raised by the stub.
        /// </summary>
        public event DelegateAppModuleListChanged EventAppModuleListChanged;
        public event DelegateCombinationInputListChanged EventCombinationInputListChanged;
        public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;
        public event DelegateDeviceNumberChanged EventDeviceNumberChanged;
        public event DelegateFieldSizeChanged EventFieldSizeChanged;
        public event DelegateItemDeleted EventItemDeleted;
        public event DelegateNewItemAdded EventNewItemAdded;
        public event System.Action<string> EventNewMessageForUser;
        public event DelegatePointBottomRightChanged EventPointBottomRightChanged;
        public event DelegateProjectIsChanged EventProjectIsChanged;
        public event DelegateProjectNameChanged EventProjectNameChanged;
        public event DelegateProjectRepaint EventProjectRepaint;
        public event System.Action<bool> EventReadOnlyModeChanged;
        public event DelegateRouterStatusChanged EventRouterStatusChanged;
        public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;
        public event DelegateValueChanged EventValueChanged;
        public event System.Action Event_UndoRequired;
        public event System.Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError;

        /// <summary>
        /// This and every method below throws, so no test path may call into project behaviour
        /// through the stub.
        /// </summary>
        public System.Data.DataTable AddNetSegmentsToRouterData(System.Data.DataTable work, int startNet, int targetNet, System.Windows.Rect searchArea)
        {
          throw new System.NotImplementedException();
        }

        public void CancelSelectionsExceptAppModules()
        {
          throw new System.NotImplementedException();
        }

        public void CancelSelectionsWithoutUpdate(System.Collections.Generic.List<iDataItem> itemsAlreadyInUpdate)
        {
          throw new System.NotImplementedException();
        }

        public void CancelSelectionsWithUpdate()
        {
          throw new System.NotImplementedException();
        }

        public void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly)
        {
          throw new System.NotImplementedException();
        }

        public UpdateResult DeletePassiveObject(Data.Items.Id_Item passiveObject)
        {
          throw new System.NotImplementedException();
        }

        public void DeleteSimulation()
        {
          throw new System.NotImplementedException();
        }

        public void Dispose()
        {
          throw new System.NotImplementedException();
        }

        public void Draw(System.Windows.Media.DrawingContext drawingContext, System.Windows.Rect areaToRepaint, System.Windows.Media.DrawingContext overviewContext = null, double? factor = default(double?))
        {
          throw new System.NotImplementedException();
        }

        public string GetBindedBaseTableName(string bindTableName, int bindIndex)
        {
          throw new System.NotImplementedException();
        }

        public Project.PageFormats GetCurrentPageFormatEnum()
        {
          throw new System.NotImplementedException();
        }

        public byte[] GetDataSetAsByteArray(bool withCRC)
        {
          throw new System.NotImplementedException();
        }

        public System.Windows.Point GetMax_X_Y_PosObjects()
        {
          throw new System.NotImplementedException();
        }

        public int GetNewAdress(string tableName, string columnName, int? maxValue)
        {
          throw new System.NotImplementedException();
        }

        public System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(System.Windows.Rect searchArea)
        {
          throw new System.NotImplementedException();
        }

        public bool IsMaxCombinationInputsCountReached()
        {
          throw new System.NotImplementedException();
        }

        public bool IsMaxCombinationOutputsCountReached()
        {
          throw new System.NotImplementedException();
        }

        public bool IsNewNetRequired(Data.Active.IActiveNetSegment toTest, out System.Collections.Generic.List<iActiveConnector> connectorsInStartPointCollection, out System.Collections.Generic.List<Data.Active.IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out System.Collections.Generic.List<iActiveConnector> connectorsInEndPointCollection, out System.Collections.Generic.List<Data.Active.IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource)
        {
          throw new System.NotImplementedException();
        }

        public void NewRoute(int targetNet)
        {
          throw new System.NotImplementedException();
        }

        public void NewRoute(Core.Graphic.GridPoint sourcePoint, int sourceNet, int targetNet)
        {
          throw new System.NotImplementedException();
        }

        public void NewRoute(Core.Graphic.GridPoint sourcePoint, int sourceNet, Core.Graphic.GridPoint targetPoint, int targetNet)
        {
          throw new System.NotImplementedException();
        }

        public System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages()
        {
          throw new System.NotImplementedException();
        }

        public void printCalculatePages(out int nbrRow, out int nbrCol)
        {
          throw new System.NotImplementedException();
        }

        public void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs)
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult ProcessResult(IUpdateResult result)
        {
          throw new System.NotImplementedException();
        }

        public bool RecoverData(out System.Collections.Generic.List<string> missingObjects)
        {
          throw new System.NotImplementedException();
        }

        public void SetPageFormat(Project.PageFormats format)
        {
          throw new System.NotImplementedException();
        }

        public void SetResourceMapping(int Index, int Mapping)
        {
          throw new System.NotImplementedException();
        }

        public void ShowDebugTable(string tableName)
        {
          throw new System.NotImplementedException();
        }

        public void SortCallPositions()
        {
          throw new System.NotImplementedException();
        }

        public void StartRouter()
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult Update(iDataItem itemToUpdate)
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult Update(iDataItem[] itemsToUpdate)
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult Update(iDataItem[] itemsToUpdate, bool processResults)
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult Update(iDataItem itemToUpdate, bool processResults)
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateAsync(iDataItem itemToUpdate)
        {
          throw new System.NotImplementedException();
        }

        public void UpdateBegin()
        {
          throw new System.NotImplementedException();
        }

        public IUpdateResult UpdateEnd()
        {
          throw new System.NotImplementedException();
        }

        public void CancelAllHighlight()
        {
          throw new System.NotImplementedException();
        }

        public void EnableUndo(ProjectInterfaces.Undo.IUndoAddData undo)
        {
          throw new System.NotImplementedException();
        }

        public System.Windows.Media.FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment)
        {
          throw new System.NotImplementedException();
        }

        public System.Windows.Media.FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, System.Windows.TextAlignment textAlignment)
        {
          throw new System.NotImplementedException();
        }
      }

      #endregion

      /// <summary>
      /// The [Test] attribute sits before the #region directive. Because region directives are
      /// ignored when compiling, the attribute still applies to the method declared after it.
      /// </summary>
      [Test]
      #region Test_DragDropContent_IsMainProject

      public void Test_DragDropContent_IsMainProject()
      {
        //Arrange
        var passiveBaseStub = new PassiveBaseContentStub();
        var activePortStub = new ActivePortStub();
        // The name is set, but the main-project branch never reads it. The test instead checks
        // that CombinationName and SimulationName stay unset.
        var mainProjectStub = new MainProjectStub() { Name = "mainprj1" };

        //Act
        var stub = new DragDropContent(passiveBaseStub, activePortStub, mainProjectStub);

        //Assert
        Assert.IsTrue(stub.OnlyMainProject, "Is a main project.");
        Assert.IsFalse(stub.OnlyCombinationProject, "Is not a combination project.");
        Assert.IsFalse(stub.OnlySimulationProject, "Is not a simulation project.");
        // Is.Null.Or.Empty accepts null, which is what the constructor leaves when it skips the
        // combination branch.
        Assert.That(stub.CombinationName, Is.Null.Or.Empty, "Combination project name is not empty");
        Assert.That(stub.SimulationName, Is.Null.Or.Empty, "Simulation project name is not empty");
        // Checks that the constructor kept the same passive instance it was given. The next line
        // does the same for the port.
        Assert.AreEqual(stub.PassiveObject, passiveBaseStub, "Not a passive object.");
        Assert.AreEqual(stub.ActiveObject, activePortStub, "Not an active object.");
      }

      #endregion
      #region Test_DragDropContent_IsCombinationProject

      [Test]
      public void Test_DragDropContent_IsCombinationProject()
      {
        //Arrange
        var passiveBaseStub = new PassiveBaseContentStub();
        var activePortStub = new ActivePortStub();
        // A name is set so that the CombinationName assertion below has a concrete value to
        // compare against.
        var combinationProjectStub = new CombinationProjectStub() { Name = "combiprj1" };

        //Act
        var stub = new DragDropContent(passiveBaseStub, activePortStub, combinationProjectStub);

        //Assert
        Assert.IsTrue(stub.OnlyCombinationProject, "Is a combination project.");
        Assert.IsFalse(stub.OnlyMainProject, "Is not a main project.");
        Assert.IsFalse(stub.OnlySimulationProject, "Is not a simulation project.");
        // Compares against the stub's own Name, which goes through the backing field in
        // CombinationProjectStub.
        Assert.AreEqual(stub.CombinationName, combinationProjectStub.Name, "Combination project name not correct.");
        Assert.That(stub.SimulationName, Is.Null.Or.Empty, "Simulation project name is not empty");
        Assert.AreEqual(stub.PassiveObject, passiveBaseStub, "Not a passive object.");
        Assert.AreEqual(stub.ActiveObject, activePortStub, "Not an active object.");
      }
      #endregion
      #region Test_DragDropContent_IsSimulationProject

      [Test]
      public void Test_DragDropContent_IsSimulationProject()
      {
        //Arrange
        var passiveBaseStub = new PassiveBaseContentStub();
        var activePortStub = new ActivePortStub();
        // Only the Name member of this stub works, which is all the constructor should read for a
        // simulation target.
        var simulationProjectStub = new SimulatorProjectStub() { Name = "simuprj1" };

        //Act
        var stub = new DragDropContent(passiveBaseStub, activePortStub, simulationProjectStub);

        //Assert
        Assert.IsTrue(stub.OnlySimulationProject, "Is a simulation project.");
        Assert.IsFalse(stub.OnlyMainProject, "Is not a main project.");
        Assert.IsFalse(stub.OnlyCombinationProject, "Is not a combination project.");
        // Confirms the name came across from the simulation stub, while CombinationName is
        // expected to stay null or empty.
        Assert.AreEqual(stub.SimulationName, simulationProjectStub.Name, "Simulation project name not correct.");
        Assert.That(stub.CombinationName, Is.Null.Or.Empty, "Combination project name is not empty");
        Assert.AreEqual(stub.PassiveObject, passiveBaseStub, "Not a passive object.");
        Assert.AreEqual(stub.ActiveObject, activePortStub, "Not an active object.");
      }
      #endregion
    }

    #endregion

    /// <summary>
    /// The constructor does not set this map, so it stays null until a caller assigns one. It maps
    /// integer keys to active connectors.
    /// </summary>
    private Dictionary<int, iActiveConnector> _CombinationPortConnections;
    /// <summary>
    /// The setter replaces the whole dictionary reference. Anyone who adds entries through the
    /// getter changes the same instance that every other holder of that reference sees.
    /// </summary>
    public Dictionary<int, iActiveConnector> CombinationPortConnections
    {
      get
      {
        return _CombinationPortConnections;
      }

      set
      {
        _CombinationPortConnections = value;
      }
    }
  }
}
