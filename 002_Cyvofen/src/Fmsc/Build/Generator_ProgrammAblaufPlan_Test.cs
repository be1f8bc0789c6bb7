/*
 * NUnit tests for Generator_ProgrammAblaufPlan.checkAppModules, which receives a main project and
 * returns a BuildErrorList. Each test wires a MainProjectStub to a ProjectGetStub and a
 * ProjectGetActivePortStub, and adds one CombinationProjectStub named "Comb" with its own stub
 * chain. The checker can therefore reach ports only through GetCore.ActivePort. The port stubs
 * record whether All and OfCombinationProject were called and which combination name was passed,
 * and every test asserts these calls before comparing the returned errors. The cases vary three
 * inputs: whether the main project has ports, whether the combination has ports, and whether the
 * main project has ports belonging to the combination.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyvofen;
using Cyvofen.Fmsc;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.Projects;

using NUnit.Framework;

namespace Cyvofen.Fmsc.Build {
  public partial class Generator_ProgrammAblaufPlan {    
    #region Test_CheckAppModules
    [TestFixture]
    public partial class Test_CheckAppModules {
      /// <summary>
      /// Case: both projects have two ports each, but the main project places none of the
      /// combination's ports, because OfCombinationProject returns its default empty list. Exactly
      /// one CombinationNotUsed error is expected; it points at the combination project and has an
      /// empty Id, an empty table name and index 0.
      /// </summary>
      [Test]
      public void Test_CheckAppModules_TestCase_3_() {
        string combinationName = "Comb";

        // The combination's ports are plain default stubs and only their count matters: two
        // entries make the combination non-empty, so no EmptyCombinationProject error is expected.
        ProjectGetActivePortStub combinationActivePortStub = new ProjectGetActivePortStub();
        combinationActivePortStub.MockAll.Add(new ActivePortStub());
        combinationActivePortStub.MockAll.Add(new ActivePortStub());
        ProjectGetStub combinationCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = combinationActivePortStub };
        CombinationProjectStub combinationProjectStub = new CombinationProjectStub() { Name = combinationName, MockGetCore = combinationCoreProjectGetStub };

        // The type matches what the CombinationProjects property returns; the single entry means
        // the checker should look up exactly one combination name.
        ObservableCollection<ICombinationCore> mainCombinationCoresCollection = new ObservableCollection<ICombinationCore>();
        mainCombinationCoresCollection.Add(combinationProjectStub);

        // MockOfCombinationProject is left at its initial empty list here, and that empty result
        // is what leads to the expected CombinationNotUsed error.
        ProjectGetActivePortStub mainActivePortStub = new ProjectGetActivePortStub();        
        mainActivePortStub.MockAll.Add(new ActivePortStub());
        mainActivePortStub.MockAll.Add(new ActivePortStub());
        ProjectGetStub mainCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = mainActivePortStub };
        MainProjectStub mainProjectStub = new MainProjectStub() { MockGetCore = mainCoreProjectGetStub, MockCombinationProjects = mainCombinationCoresCollection };

        // Built only to hold the expected field values. The returned error is compared field by
        // field and its Project by reference, so an equal but different project object would fail.
        IBuildError expectedBuildError = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed", string.Empty, 0, combinationProjectStub);

        BuildErrorList errors = null;
        errors = Generator_ProgrammAblaufPlan.checkAppModules(mainProjectStub);

        Assert.IsTrue(mainActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.IsTrue(mainProjectStub.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");
        Assert.IsTrue(mainActivePortStub.IsMethodCalled_OfCombinationProject, "Die Methode MainProject.Get.ActivePort.OfCombinationProject() wurde nicht aufgerufen");
        // SearchedCombinationName holds only the last name passed in, so with one combination this
        // checks that its Name was the string used for the lookup.
        Assert.AreEqual(combinationName, mainActivePortStub.SearchedCombinationName, "Es wurde nach dem falschen CombinationName gefragt");
        Assert.IsTrue(combinationActivePortStub.IsMethodCalled_All, "Die Methode CombinationProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.AreEqual(1, errors.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
        Assert.AreEqual(expectedBuildError.Id, errors[0].Id, "Falsche BuildError.Id");
        Assert.AreEqual(expectedBuildError.MessageId, errors[0].MessageId, "Falsche BuildError.MessageId");
        Assert.AreEqual(expectedBuildError.ObjectTableName, errors[0].ObjectTableName, "Falscher BuildError.ObjectTableName");
        Assert.AreEqual(expectedBuildError.ObjectIndex, errors[0].ObjectIndex, "Falscher BuildError.ObjectIndex");
        // AreSame rather than AreEqual: the error must reference the very stub instance that was
        // placed in the collection.
        Assert.AreSame(expectedBuildError.Project, errors[0].Project, "Falsches Project referenziert");        
      }

      /// <summary>
      /// Case: no project has any port. Three errors are expected in a fixed order:
      /// EmptyMainProject for the main project, then CombinationNotUsed and EmptyCombinationProject
      /// for the combination. The loop compares by index, so reporting them in another order breaks
      /// this test.
      /// </summary>
      [Test]
      public void Test_CheckAppModules_TestCase_4_() {
        string combinationName = "Comb";

        // No ports are added, so All() returns an empty list for both projects and
        // OfCombinationProject returns an empty list too.
        ProjectGetActivePortStub combinationActivePortStub = new ProjectGetActivePortStub();
        ProjectGetStub combinationCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = combinationActivePortStub };
        CombinationProjectStub combinationProjectStub = new CombinationProjectStub() { Name = combinationName, MockGetCore = combinationCoreProjectGetStub };

        ObservableCollection<ICombinationCore> mainCombinationCoresCollection = new ObservableCollection<ICombinationCore>();
        mainCombinationCoresCollection.Add(combinationProjectStub);

        ProjectGetActivePortStub mainActivePortStub = new ProjectGetActivePortStub();        
        ProjectGetStub mainCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = mainActivePortStub };
        MainProjectStub mainProjectStub = new MainProjectStub() { MockGetCore = mainCoreProjectGetStub, MockCombinationProjects = mainCombinationCoresCollection };

        // The expected list order mirrors the required output order, which the index-wise loop
        // below checks.
        IBuildError expectedBuildError1 = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject", string.Empty, 0, mainProjectStub);
        IBuildError expectedBuildError2 = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed", string.Empty, 0, combinationProjectStub);
        IBuildError expectedBuildError3 = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", string.Empty, 0, combinationProjectStub);

        BuildErrorList expectedErrors = new BuildErrorList();
        expectedErrors.Add(expectedBuildError1);
        expectedErrors.Add(expectedBuildError2);
        expectedErrors.Add(expectedBuildError3);

        BuildErrorList errors = null;
        errors = Generator_ProgrammAblaufPlan.checkAppModules(mainProjectStub);

        Assert.IsTrue(mainActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.IsTrue(mainProjectStub.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");
        Assert.IsTrue(mainActivePortStub.IsMethodCalled_OfCombinationProject, "Die Methode MainProject.Get.ActivePort.OfCombinationProject() wurde nicht aufgerufen");
        Assert.AreEqual(combinationName, mainActivePortStub.SearchedCombinationName, "Es wurde nach dem falschen CombinationName gefragt");
        Assert.IsTrue(combinationActivePortStub.IsMethodCalled_All, "Die Methode CombinationProject.Get.ActivePort.All() wurde nicht aufgerufen");
        // Checked before the loop, so a result of the wrong length fails here with a count message
        // before the loop indexes into errors.
        Assert.AreEqual(expectedErrors.Count, errors.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
        for (int errorIndex = 0; errorIndex < expectedErrors.Count; errorIndex++) {
          Assert.AreEqual(expectedErrors[errorIndex].Id, errors[errorIndex].Id, "Falsche BuildErrorId");
          Assert.AreEqual(expectedErrors[errorIndex].MessageId, errors[errorIndex].MessageId, "Falsche BuildError.MessageId");
          Assert.AreEqual(expectedErrors[errorIndex].ObjectTableName, errors[errorIndex].ObjectTableName, "Falscher BuildError.ObjectTableName");
          Assert.AreEqual(expectedErrors[errorIndex].ObjectIndex, errors[errorIndex].ObjectIndex, "Falscher BuildError.ObjectIndex");
          Assert.AreSame(expectedErrors[errorIndex].Project, errors[errorIndex].Project, "Falsches Project referenziert");
        }
      }

      /// <summary>
      /// Case: the combination has no ports while the main project holds four, two of which belong
      /// to the combination (indexes 3 and 4). Expected first is one EmptyCombinationProject error
      /// for the combination itself. Then comes one error per placed port, carrying that port's Id,
      /// TableName and Index and referencing the main project, all with the same
      /// EmptyCombinationProject message id.
      /// </summary>
      [Test]
      public void Test_CheckAppModules_TestCase_5_() {
        string combinationName = "Comb";
        string activePortId = "Cyvofen_Id_Combination-Port";
        string activePortTableName = "ActivePorts";

        ProjectGetActivePortStub combinationActivePortStub = new ProjectGetActivePortStub();
        ProjectGetStub combinationCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = combinationActivePortStub };
        CombinationProjectStub combinationProjectStub = new CombinationProjectStub() { Name = combinationName, MockGetCore = combinationCoreProjectGetStub };

        ObservableCollection<ICombinationCore> mainCombinationCoresCollection = new ObservableCollection<ICombinationCore>();
        mainCombinationCoresCollection.Add(combinationProjectStub);

        // The first two ports are anonymous fillers that make All() non-empty, so no
        // EmptyMainProject error is expected.
        ProjectGetActivePortStub mainActivePortStub = new ProjectGetActivePortStub();
        mainActivePortStub.MockAll.Add(new ActivePortStub());
        mainActivePortStub.MockAll.Add(new ActivePortStub());        
        // Both ports share one Id and one table name; only MockIndex (3 vs 4) tells their errors
        // apart, so the index assertions are what verify the per-port order.
        ActivePortStub mainActivePortStub1 = new ActivePortStub() { MockId = activePortId, MockTableName = activePortTableName, MockIndex = 3, MockX = 23, MockY = 48 };
        ActivePortStub mainActivePortStub2 = new ActivePortStub() { MockId = activePortId, MockTableName = activePortTableName, MockIndex = 4, MockX = 34, MockY = 56 };
        mainActivePortStub.MockAll.Add(mainActivePortStub1);
        mainActivePortStub.MockAll.Add(mainActivePortStub2);
        // The same instances go into both lists, modelling ports that are among the main project's
        // ports and are also attributed to the combination.
        mainActivePortStub.MockOfCombinationProject.Add(mainActivePortStub1);
        mainActivePortStub.MockOfCombinationProject.Add(mainActivePortStub2);

        ProjectGetStub mainCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = mainActivePortStub };
        MainProjectStub mainProjectStub = new MainProjectStub() { MockGetCore = mainCoreProjectGetStub, MockCombinationProjects = mainCombinationCoresCollection };


        IBuildError expectedBuildError1 = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", string.Empty, 0, combinationProjectStub);
        // Expected order: the combination-level error first, then the port errors in the order
        // OfCombinationProject returned them, index 3 before index 4.
        IBuildError expectedBuildError2 = new BuildError(activePortId, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", activePortTableName, 3, mainProjectStub);
        IBuildError expectedBuildError3 = new BuildError(activePortId, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", activePortTableName, 4, mainProjectStub);

        BuildErrorList expectedErrors = new BuildErrorList();
        expectedErrors.Add(expectedBuildError1);
        expectedErrors.Add(expectedBuildError2);
        expectedErrors.Add(expectedBuildError3);

        BuildErrorList errors = null;
        errors = Generator_ProgrammAblaufPlan.checkAppModules(mainProjectStub);

        Assert.IsTrue(mainActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.IsTrue(mainProjectStub.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");
        Assert.IsTrue(mainActivePortStub.IsMethodCalled_OfCombinationProject, "Die Methode MainProject.Get.ActivePort.OfCombinationProject() wurde nicht aufgerufen");
        Assert.AreEqual(combinationName, mainActivePortStub.SearchedCombinationName, "Es wurde nach dem falschen CombinationName gefragt");
        Assert.IsTrue(combinationActivePortStub.IsMethodCalled_All, "Die Methode CombinationProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.AreEqual(expectedErrors.Count, errors.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
        for (int errorIndex = 0; errorIndex < expectedErrors.Count; errorIndex++) {
          Assert.AreEqual(expectedErrors[errorIndex].Id, errors[errorIndex].Id,  "Falsche BuildError-Id gesetzt");
          Assert.AreEqual(expectedErrors[errorIndex].MessageId, errors[errorIndex].MessageId,  "Falsche BuildError-MessageId gesetzt");
          Assert.AreEqual(expectedErrors[errorIndex].ObjectTableName, errors[errorIndex].ObjectTableName,  "Falscher BuildError-ObjectTableName gesetzt");
          Assert.AreEqual(expectedErrors[errorIndex].ObjectIndex, errors[errorIndex].ObjectIndex,  "Falscher BuildError-ObjectIndex gesetzt");          
          Assert.AreSame(expectedErrors[errorIndex].Project, errors[errorIndex].Project, "Falsches Project referenziert");
        }
      }

      /// <summary>
      /// Case: both projects have ports and the main project places one port of the combination, so
      /// none of the three error kinds applies. The result must be an empty list, not null, since
      /// errors.Count is read.
      /// </summary>
      [Test]
      public void Test_CheckAppModules_NoBuildErrorsAvailable() {
        string combinationName = "Comb";

        ProjectGetActivePortStub combinationActivePortStub = new ProjectGetActivePortStub();
        combinationActivePortStub.MockAll.Add(new ActivePortStub());
        combinationActivePortStub.MockAll.Add(new ActivePortStub());
        ProjectGetStub combinationCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = combinationActivePortStub };
        CombinationProjectStub combinationProjectStub = new CombinationProjectStub() { Name = combinationName, MockGetCore = combinationCoreProjectGetStub };

        ObservableCollection<ICombinationCore> mainCombinationCoresCollection = new ObservableCollection<ICombinationCore>();
        mainCombinationCoresCollection.Add(combinationProjectStub);

        ProjectGetActivePortStub mainActivePortStub = new ProjectGetActivePortStub();
        mainActivePortStub.MockAll.Add(new ActivePortStub());
        mainActivePortStub.MockAll.Add(new ActivePortStub());        
        // Replaces the initial empty list with a fresh one; the single port added to it is enough
        // to make the combination count as used.
        mainActivePortStub.MockOfCombinationProject = new List<iActivePort>();
        mainActivePortStub.MockOfCombinationProject.Add(new ActivePortStub());

        ProjectGetStub mainCoreProjectGetStub = new ProjectGetStub() { MockGetActivePort = mainActivePortStub };
        MainProjectStub mainProjectStub = new MainProjectStub() { MockGetCore = mainCoreProjectGetStub, MockCombinationProjects = mainCombinationCoresCollection };

        BuildErrorList errors = null;
        errors = Generator_ProgrammAblaufPlan.checkAppModules(mainProjectStub);

        Assert.IsTrue(mainActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.IsTrue(mainProjectStub.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");
        Assert.IsTrue(mainActivePortStub.IsMethodCalled_OfCombinationProject, "Die Methode MainProject.Get.ActivePort.OfCombinationProject() wurde nicht aufgerufen");
        Assert.AreEqual(combinationName, mainActivePortStub.SearchedCombinationName, "Es wurde nach dem falschen CombinationName gefragt");
        Assert.IsTrue(combinationActivePortStub.IsMethodCalled_All, "Die Methode CombinationProject.Get.ActivePort.All() wurde nicht aufgerufen");
        Assert.AreEqual(0, errors.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
      }

      #region Stub-Klassen
      /// <summary>
      /// Main project double that returns preset values and flags whether CombinationProjects was
      /// read; it overrides only CombinationProjects and GetCore of its template base.
      /// </summary>
      public class MainProjectStub : MainProjectStubTemplateEmpty {
        //Normale Variablen für die übergebenen Mockwerte der Properties        
        public ObservableCollection<ICombinationCore> MockCombinationProjects = new ObservableCollection<ICombinationCore>();
        
        //Variablen für Property-Aufruf-Observer
        public bool IsPropertyCalled_CombinationProjects = false;
        
        //Formale Implementierungen aller Properties
        public override ObservableCollection<ICombinationCore> CombinationProjects {
          // The getter sets the flag on every read, so the flag shows that at least one access
          // happened, not how many.
          get {
            IsPropertyCalled_CombinationProjects = true;
            return MockCombinationProjects;
          }
        }

        //Variablen zur Eigenschaftsabfrage
        public IProjectGetCore MockGetCore = null;
        /// <summary>
        /// Returns whatever was assigned, null by default; every test assigns a ProjectGetStub so
        /// that the checker can reach ActivePort.
        /// </summary>
        public override IProjectGetCore GetCore { get { return MockGetCore; } }
      }
      
      /// <summary>
      /// Core accessor double: both properties hand back the assigned stubs unchanged, or null when
      /// nothing was assigned.
      /// </summary>
      public class ProjectGetStub : ProjectGetCore_StubTemplateEmpty {
        public iProjectGetActivePort MockGetActivePort = null;
        public iProjectGetCombinationProject MockGetCombinationProject = null;

        public override iProjectGetActivePort ActivePort { get { return MockGetActivePort; } }
        public override iProjectGetCombinationProject CombinationProject { get { return MockGetCombinationProject; } }        
      }

      /// <summary>
      /// Port query double used for both the main and the combination project; each instance
      /// answers from its own lists and keeps its own call flags.
      /// </summary>
      public class ProjectGetActivePortStub : ProjectGetActivePortStubTemplateEmpty {
        //Normale Variablen für die Übergabewerte der Funktionsaufrufe
        public List<iActivePort> MockAll = new List<iActivePort>();
        /// <summary>
        /// Returned for every OfCombinationProject call whatever the name, so with several
        /// combinations each lookup would see the same ports.
        /// </summary>
        public List<iActivePort> MockOfCombinationProject = new List<iActivePort>();
        /// <summary>
        /// Overwritten on each OfCombinationProject call, so it keeps only the last combination
        /// name asked for.
        /// </summary>
        public String          SearchedCombinationName = null;

        //Variablen für die Funktionsaufrufverfolgung
        public bool IsMethodCalled_All = false;
        public bool IsMethodCalled_OfCombinationProject = false;

        //Formale Implementierungen aller Funktionen
        public override List<iActivePort> All() {
          // Returns the list itself, not a copy, so any change the caller makes to the result
          // would also show up in MockAll.
          IsMethodCalled_All = true;
          return MockAll;
        }

        public override List<iActivePort> OfCombinationProject(string combinationName) {
          IsMethodCalled_OfCombinationProject = true;
          SearchedCombinationName = combinationName;
          return MockOfCombinationProject;
        }
      }
      
      /// <summary>
      /// Port double with fixed values; by default it has an empty Id and table name and zero index
      /// and coordinates.
      /// </summary>
      public class ActivePortStub : ActivePortStubTemplateEmpty {
        //Normale Variablen für die Übergabewerte der Funktionsaufrufe
        public string MockId = string.Empty;
        public string MockTableName = string.Empty;
        public int    MockIndex = 0,
                      MockX = 0,
                      MockY = 0;

        //Formale Implementierung aller Variablen in Interface iActivePort
        public override string Id        { get { return MockId; } }
        /// <summary>
        /// The setters are empty, so assignments made by the code under test are discarded and the
        /// getters keep returning the Mock values.
        /// </summary>
        public override string TableName { get { return MockTableName; } set {} }
        public override int    Index     { get { return MockIndex; }     set {} }
        public override int    X         { get { return MockX; }         set {} }
        public override int    Y         { get { return MockY; }         set {} }
      }
      
      /// <summary>
      /// Combination double whose Name is a plain auto-property; the tests set it to "Comb", and
      /// the main port stub later records that value as the searched name.
      /// </summary>
      public class CombinationProjectStub : CombinationProjectStubTemplateEmpty {
        //Formale Implementierung der Property Name
        public override string Name { get; set; }

        //Variablen zur Eigenschaftsabfrage
        public IProjectGetCore MockGetCore = null;
        /// <summary>
        /// Gives the checker this combination's own port query stub, separate from the one behind
        /// the main project.
        /// </summary>
        public override IProjectGetCore GetCore { get { return MockGetCore; } }
      }
      #endregion Stub-Klassen
    }
    #endregion Test_CheckAppModules

  }
}
