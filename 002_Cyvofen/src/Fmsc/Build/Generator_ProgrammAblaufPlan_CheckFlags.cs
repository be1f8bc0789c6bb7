/*
 * Runs Generate on an empty project stub with every pipeline step replaced by a stub, so only the
 * flag check's effect on the result is observed. The test checks that the flag check is called
 * exactly once, receives the same project object, and that its errors reach the returned list.
 * Because the dependency fields are static, the stubs stay assigned after the test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Build.Errors;

namespace Cyvofen.Fmsc.Build
{
  public partial class Generator_ProgrammAblaufPlan
  {
    [TestFixture]
    public partial class Test_CheckFlags
    {

      static CheckNetsDelegate orgCheckNets;
      static ProcessDevicePortsDelegate orgProcessDeviceInputDelegate;
      static ProcessDevicePortsDelegate orgProcessDeviceOutputDelegate;
      static Generate_ResourceMappingDelegate orgGenerate_ResourceMapping;
      static Generate_AppModuleCallsDelegate orgGenerateAppMod;
      static CheckAppModulesDelegate orgCheckApps;
      static BuildJobProgressChanged orgProgressChanged;

      [Test]
      public void Test_CheckFlagsIsCalled()
      {
        BuildErrorList errorList = null;
        BuildJobProgressChanged changedMethod;

        int callCounter = 0;
        IProjectCore prj;

        ProjectCoreStubTemplateEmpty pctEmpty;


        // Returning null exercises the branch where net errors are skipped.
        _CheckNetsDependency = (IProjectCore project) =>
          {
            return null;
          };

        // The input stub fails the test if processGenerate passes no error list, and it adds one
        // error of its own to that list.
        _Process_DevicePortsInput_Dependency = (IProjectCore project, List<byte> bindata,
          BuildErrorList list, BuildJobProgressChanged changed) =>
          {
            Assert.IsNotNull(list, "BuildErrorList darf nicht null sein");
            list.Add(new BuildError("r", "r1", "r2", 0, project));
          };

        _Process_DevicePortsOutput_Dependency = (IProjectCore project, List<byte> bindata,
        BuildErrorList list, BuildJobProgressChanged changed) =>
        {
        };

        _Generate_ResourceMapping_Dependency = (IProjectCore project) =>
        {
        };

        _Generate_AppModuleCallsDependency = (IProjectCore project,
            List<byte> bindata,
            BuildErrorList buildErrorList,
            AppModuleCallList appModuleCallList) =>
            {
            };

        _CheckAppModulesDependency = (IProjectCore project) =>
          {
            return null;
          };

        changedMethod = (int percent, string id) =>
          {
          };

        prj = null;

        pctEmpty = new ProjectCoreStubTemplateEmpty();

        // Counts the calls, records the project it received, and returns two errors to be merged
        // into the result.
        _CheckFlagsDependency = (IProjectCore project) =>
          {
            callCounter++;
            prj = project;

            BuildErrorList list2 = new BuildErrorList();
            list2.Add(new BuildError("hallo", "flag", "flags", 3, project));
            list2.Add(new BuildError("hallo2", "flag2", "flags2", 12, project));

            return list2;
          };

        // A null call list is accepted because the app module stub ignores it. The non-null
        // progress callback makes all four progress reports run.
        Generate(pctEmpty, null, out errorList, changedMethod);

        Assert.AreEqual(1, callCounter, "Falsche Anzahl Aufrufe von _CheckFalgsDependency während Generate");
        Assert.AreEqual(2, errorList.Count, "Falsche Anzahl an Fehlern");
        Assert.AreSame(pctEmpty, prj, "es wurde nicht mit dem korrekten projekt gearbeitet");
      }
    }
  }
}
