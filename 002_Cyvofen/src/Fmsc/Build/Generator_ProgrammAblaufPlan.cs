/*
 * Builds the binary program flow module (number 103) for a project and collects the build errors
 * that decide whether the module is produced. processGenerate first assigns resource mappings,
 * then fills three byte sections in a fixed order: device input loads, application module calls
 * and device output stores, followed by a FlowEnd marker. Net, flag and app-module checks add
 * their errors to the same list. Each step is called through a static delegate field that defaults
 * to the real method here and can be reassigned. Mapping must run before the port sections,
 * because those write each net's Mapping value into the output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Build
{
  public partial class Generator_ProgrammAblaufPlan
  {

    /// <summary>
    /// The error texts come from a resource embedded in the executing assembly; this stream is
    /// handed to the shared ErrorConfig below.
    /// </summary>
    private static Stream errStream =
      Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

    protected static ErrorConfig _pEC =
      new ErrorConfig(errStream, "CallaTia", 232);

    // generate mapping
    //  - according to resourcetype
    //  - virtual then externel 

    //zuerst deviceports: 
    //  input zuerst dann output


    private delegate void ProcessDevicePortsDelegate(IProjectCore project, List<byte> bindata
      , BuildErrorList buildErrorList, BuildJobProgressChanged sendJobProgress);
    /// <summary>
    /// These static fields start out pointing at the real implementations. Reassigning one changes
    /// what processGenerate calls for every later build, because the fields are shared static
    /// state.
    /// </summary>
    private static ProcessDevicePortsDelegate _Process_DevicePortsInput_Dependency = Process_DevicePortsInput;
    private static ProcessDevicePortsDelegate _Process_DevicePortsOutput_Dependency = Process_DevicePortsOutput;

    private delegate void Generate_ResourceMappingDelegate(IProjectCore project);
    private static Generate_ResourceMappingDelegate _Generate_ResourceMapping_Dependency = Generate_ResourceMapping;


    public delegate IModul Generate_ProgrammAblaufPlanDelegate(IProjectCore project, AppModuleCallList appModuleCallList, out BuildErrorList buildErrorList, BuildJobProgressChanged sendJobProgress);
    /// <summary>
    /// Generate always goes through this field, so a delegate passed to
    /// OverrideGenerateImplementation replaces processGenerate for all callers until it is
    /// overridden again.
    /// </summary>
    private static Generate_ProgrammAblaufPlanDelegate _GenerateDelegate = processGenerate;
    public static void OverrideGenerateImplementation(Generate_ProgrammAblaufPlanDelegate generateDelegate)
    {
      _GenerateDelegate = generateDelegate;
    }

    public static IModul Generate(
      IProjectCore project,
      AppModuleCallList appModuleCallList,
      out BuildErrorList buildErrorList,
      BuildJobProgressChanged sendJobProgress)
    {
      return _GenerateDelegate(project, appModuleCallList, out buildErrorList, sendJobProgress);
    }

    private delegate BuildErrorList CheckNetsDelegate(IProjectCore project);
    private static CheckNetsDelegate _CheckNetsDependency = checkNets;

    private delegate BuildErrorList CheckFlagsDelegate(IProjectCore project);
    private static CheckFlagsDelegate _CheckFlagsDependency = checkFlags;

    private delegate BuildErrorList CheckAppModulesDelegate(IProjectCore project);
    private static CheckAppModulesDelegate _CheckAppModulesDependency = checkAppModules;

    private delegate void Generate_AppModuleCallsDelegate(IProjectCore project,
      List<byte> bindata,
      BuildErrorList buildErrorList,
      AppModuleCallList appModuleCallList);
    private static Generate_AppModuleCallsDelegate _Generate_AppModuleCallsDependency = Generate_AppModuleCalls.Generate;

    private static readonly string Message_ID_Progress_VerarbeiteDeviceInputs =
      "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteDeviceInputs";
    private static readonly string Message_ID_Progress_VerarbeiteAppModule =
      "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteAppModule";
    private static readonly string Message_ID_Progress_VerarbeiteDeviceOutputs =
      "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteDeviceOutputs";
    private static readonly string Message_ID_Progress_BeendePapGenerierung =
      "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_BeendePapGenerierung";

    /// <summary>
    /// Runs the pipeline and returns null when any blocking error was collected; buildErrorList is
    /// always assigned, even when no module is returned.
    /// </summary>
    private static IModul processGenerate(
      IProjectCore project,
      AppModuleCallList appModuleCallList,
      out BuildErrorList buildErrorList,
      BuildJobProgressChanged sendJobProgress)
    {
      buildErrorList = new BuildErrorList();
      BinaryData bindata = new BinaryData();

      // process_DevicePorts reads Resources.ByIndex(net).Mapping, so the mapping has to be
      // assigned before either port section is written.
      _Generate_ResourceMapping_Dependency(project);

      if (sendJobProgress != null)
      {
        // Progress is reported at fixed points (5, 25, 80, 100). The port steps receive a null
        // callback, so they report nothing themselves.
        sendJobProgress(5, Message_ID_Progress_VerarbeiteDeviceInputs);
      }

      List<byte> bindataSection = new List<byte>();
      _Process_DevicePortsInput_Dependency(project, bindataSection, buildErrorList, null);

      if (sendJobProgress != null)
      {
        sendJobProgress(25, Message_ID_Progress_VerarbeiteAppModule);
      }

      // Each finished section is appended before a fresh list is started, so the module bytes keep
      // the order inputs, app module calls, outputs.
      bindata.Add(bindataSection);
      bindataSection = new List<byte>();
      _Generate_AppModuleCallsDependency(project, bindataSection, buildErrorList, appModuleCallList);

      if (sendJobProgress != null)
      {
        sendJobProgress(80, Message_ID_Progress_VerarbeiteDeviceOutputs);
      }

      bindata.Add(bindataSection);
      bindataSection = new List<byte>();
      _Process_DevicePortsOutput_Dependency(project, bindataSection, buildErrorList, null);
      // checkNets returns null instead of an empty list when it finds nothing, hence the null
      // checks on all three check results.
      BuildErrorList buildErrors = _CheckNetsDependency(project);

      if (buildErrors != null)
      {
        buildErrorList.AddRange(buildErrors);
      }

      BuildErrorList flagErrors = _CheckFlagsDependency(project);

      if (flagErrors != null)
      {
        buildErrorList.AddRange(flagErrors);
      }

      BuildErrorList appmodErrors = _CheckAppModulesDependency(project);

      if (appmodErrors != null)
      {
        buildErrorList.AddRange(appmodErrors);
      }

      if (sendJobProgress != null)
      {
        sendJobProgress(100, Message_ID_Progress_BeendePapGenerierung);
      }

      bindata.Add(bindataSection);
      bindata.Add((byte)BuildStatus.FlowEnd);


      IModul m = null;

      // A module is built when nothing blocking was reported. For example, two warnings still
      // produce a module, but one error that is not a warning makes the method return null.
      if (buildErrorList.Count == 0 || buildErrorList.TrueForAll(be => be.IsWarning))
      {
        // Module number 103 is written into the byte data and also set on the resulting Modul
        // object.
        bindata.AddModuleNr(103);
        bindata.AddCRC();
        m = new Modul(bindata.ToByteArray());
        m.ModulNumber = 103;
      }

      return m;
    }


    static void Process_DevicePortsInput(IProjectCore project, List<byte> bindata
      , BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
    {
      // Inputs are the connectors with direction Quelle; Process_DevicePortsOutput uses Senke.
      process_DevicePorts(project, bindata, buildErrorList
        , sendChanged, Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection.Quelle);
    }

    static void Process_DevicePortsOutput(IProjectCore project, List<byte> bindata
      , BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
    {
      process_DevicePorts(project, bindata, buildErrorList
        , sendChanged, Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection.Senke);
    }

    private static void process_DevicePorts(IProjectCore project, List<byte> bindata
      , BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged, BaseConnectorDataDirection direction)
    {
      // Devices are visited in ascending number, and the position in that sorted order, not the
      // device number, is written as the device byte. For example, used devices {7, 3} become {3,
      // 7}, so device 3 is written as 0 and device 7 as 1.
      int[] uniqueDeviceNr = project.GetCore.PassiveDevice.UsedDeviceNr;


      int deviceRessourceID;
      uint interfaceID;
      uint bitnr;

      int progressCount = 0;

      if (sendChanged != null)
      {
        // The total is only needed to compute percentages, so it is read only when a callback is
        // given.
        progressCount = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;
      }

      int count = 1;
      Array.Sort(uniqueDeviceNr);
      for (int index = 0; index < uniqueDeviceNr.Length; index++)
      {
        var nr = uniqueDeviceNr[index];

        if (direction == BaseConnectorDataDirection.Quelle)
        {
          // Only the input direction brackets each device's records with
          // FlowStart_Input/FlowEnd_Input and the device index; output records have no bracket.
          bindata.Add((byte)BuildStatus.FlowStart_Input);
          bindata.Add((byte)index);
        }

        List<iActivePort> actPortsWithSameDevNr = project.GetCore.ActivePort.ByDeviceNumber(nr);

        foreach (iActivePort ap in actPortsWithSameDevNr)
        {
          List<iActiveConnector> actConnectors = ap.ActiveConnectors;

          foreach (iActiveConnector ac in actConnectors)
          {
            iBaseConnector baseConn = project.GetCore.BaseObject.ById(ac.Id) as iBaseConnector;

            // Connectors of the other direction, and ids that are not base connectors, produce no
            // bytes but still advance the progress counter below.
            if (baseConn != null && baseConn.DataDirection == direction)
            {
              //check if the devicePort is connected
              if (ac.Net > -1)
              {
                // A net of -1 means the port is not connected and is reported as an error;
                // otherwise the net's mapped resource number is written.
                deviceRessourceID = project.GetCore.Resources.ByIndex(ac.Net).Mapping;

                interfaceID = baseConn.Address;
                bitnr = baseConn.IO_Mask;

                // Each record is opcode, device index, interface address, an optional mask byte,
                // then the 16-bit mapping from BitConverter in host byte order. For example,
                // output index 1, address 4, mask 8 and mapping 10 give StoreMasked,1,4,8,10,0 on
                // a little-endian host.
                if (bitnr > 0)
                {
                  //Bitzugriff
                  if (direction == BaseConnectorDataDirection.Quelle)
                  {
                    bindata.Add((byte)BuildStatus.LoadMasked);
                  }
                  else
                  {
                    bindata.Add((byte)BuildStatus.StoreMasked);
                  }
                }
                else
                {
                  if (direction == BaseConnectorDataDirection.Quelle)
                  {
                    bindata.Add((byte)BuildStatus.Load);
                  }
                  else
                  {
                    // An unmasked output uses Set for the Normal process type and SetEvent for any
                    // other type.
                    if (baseConn.ProcessType == BaseConnectorProcessType.Normal)
                    {
                      bindata.Add((byte)BuildStatus.Set);
                    }
                    else
                    {
                      bindata.Add((byte)BuildStatus.SetEvent);
                    }
                  }
                }

                bindata.Add((byte)index);
                // The byte casts keep only the low 8 bits, so an address of 300 would be written
                // as 44.
                bindata.Add((byte)interfaceID);

                if (bitnr > 0)
                {
                  bindata.Add((byte)bitnr);
                }

                bindata.AddRange(BitConverter.GetBytes((ushort)deviceRessourceID));
              }
              else
              {
                buildErrorList.Add(new BuildError(ac.Id, @"Cyvofen_Id_BuildError_DevicePort_NotConnected",
                                                                         ac.TableName,
                                                                         ac.Index,
                                                                         project));
              }
            }

            //send progress
            if (sendChanged != null)
            {
              // This is the share of connectors handled so far: for example, the 3rd of 12
              // connectors reports 25.
              int percent = (int)(((float)count / (float)progressCount) * 100);
              sendChanged(percent, ac.Id);
              count++;
            }
          }
        }

        if (direction == BaseConnectorDataDirection.Quelle)
        {
          bindata.Add((byte)BuildStatus.FlowEnd_Input);
          bindata.Add((byte)index);
        }
      }
    }

    //mapping virtual: 0,1,2,3,4...
    //mapping externel: 0,1,2,3,4...
    public static void Generate_ResourceMapping(IProjectCore project)
    {
      // Memory and Timer resources are numbered in separate sequences, in the order of
      // Resources.All, and other types get no mapping. For example, [Memory, Timer, Memory] map to
      // 0, 0 and 1.
      Cyvofen.Core.Interfaces.IResourceItem[] res = project.GetCore.Resources.All;
      int counterVirtual = 0;
      int counterExternel = 0;

      foreach (Cyvofen.Core.Interfaces.IResourceItem item in res)
      {
        if (item.Type == ResourceType.Memory)
        {
          project.SetResourceMapping(item.Index, counterExternel);
          counterExternel = counterExternel + 1;
        }
        else if (item.Type == ResourceType.Timer)
        {
          project.SetResourceMapping(item.Index, counterVirtual);
          counterVirtual = counterVirtual + 1;
        }
      }
    }

    /// <summary>
    /// Looks at every active connector whose base object's owner's owner is a flag. It reports
    /// connectors that are not connected, and connected ones whose net is still -1. It then groups
    /// the active ports by passive port index. The list is returned even when it is empty.
    /// </summary>
    static BuildErrorList checkFlags(IProjectCore project)
    {
      BuildErrorList list = new BuildErrorList();

      List<iActiveConnector> all =
        project.GetCore.ActiveConnector.All();

      //nach flags zeigenden ActivePorts suchen

      Dictionary<int, List<iActivePort>> dict = new Dictionary<int, List<iActivePort>>();

      foreach (var item in all)
      {
        IBaseIdObject bi = project.BaseObjectProvider.Find(item.Id);
        IBaseIdObject flag = bi.Owner.Owner;


        if (flag is IBaseFlag)
        {
          iActivePort ap = item.MyOwner;
          iPassivePort pp = ap.Owner;

          if (dict.ContainsKey(pp.Index))
          {
            // A port is added once per flag connector, so one port with two flag connectors
            // already gives a count of 2 and is not reported as used once.
            dict[pp.Index].Add(ap);
          }
          else
          {
            dict.Add(pp.Index, new List<iActivePort>() { ap });
          }

          if (item.Connected == false)
          {
            BuildError be = new BuildError(item.Id, @"Cyvofen_Id_BuildError_CheckFlags_NotConnected",
            item.TableName,
            item.Index,
            project);

            list.Add(be);
          }
          else if (item.Net == -1)
          {
            BuildError be = new BuildError(item.Id, @"Cyvofen_Id_BuildError_NetAndConnectedMissmatch",
            item.TableName,
            item.Index,
            project);

            list.Add(be);
          }

        }
      }

      foreach (var item in dict)
      {
        if (item.Value.Count == 1)
        {
          // A passive flag port referenced by only a single active port entry is reported, with an
          // extra true argument passed to BuildError.
          BuildError be = new BuildError(item.Value[0].Id, @"Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce",
          item.Value[0].TableName,
          item.Value[0].Index,
          project, true);

          list.Add(be);
        }
      }

      return list;
    }


    /// <summary>
    /// Reports a main project that has no active ports. For a main core, it also checks each
    /// combination project for not being referenced and for being empty.
    /// </summary>
    static BuildErrorList checkAppModules(IProjectCore project)
    {
      BuildErrorList list = new BuildErrorList();

      if (project.GetCore.ActivePort.All().Count == 0)
      {
        BuildError be = new BuildError(string.Empty, @"Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject",
            string.Empty,
            0,
            project);
        list.Add(be);

      }

      //nochmal in combinationprojekten suchen
      IMainCore mainC = project as IMainCore;

      if (mainC != null)
      {
        // This cast is not checked, so it requires every IMainCore project to also implement
        // IHaveCombinations.
        var combiProjc = ((IHaveCombinations)mainC).CombinationProjects;

        foreach (var item in combiProjc)
        {
          List<iActivePort> act = project.GetCore.ActivePort.OfCombinationProject(item.Name);

          //zeigen aktivePorts vom Main auf dieses combi projekt
          if (act.Count == 0)
          {
            BuildError be = new BuildError(string.Empty, @"Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed",
            string.Empty,
            0,
            item);
            list.Add(be);
          }


          if (item.GetCore.ActivePort.All().Count == 0)
          {
            BuildError be = new BuildError(string.Empty, @"Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject",
            string.Empty,
            0,
            item);
            list.Add(be);

            // An empty combination project is reported once for itself and once more for each
            // main-project port that points at it.
            foreach (var a in act)
            {
              be = new BuildError(a.Id, @"Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject",
              a.TableName,
              a.Index,
              mainC);

              list.Add(be);
            }
          }
        }
      }

      return list;
    }

    public static BuildErrorList CheckNets(IProjectCore project)
    {
      // Public callers also go through the delegate, so a replaced net check applies here too.
      return _CheckNetsDependency(project);
    }

    /// <summary>
    /// Every net that is not bound (BindIndex 0 or an empty BindTableName) must have exactly one
    /// source connector. For example, a net with two source connectors gives MoreSources, and a net
    /// with no connectors gives NoConnectors.
    /// </summary>
    static BuildErrorList checkNets(IProjectCore project)
    {
      BuildErrorList list = new BuildErrorList();

      Cyvofen.Core.Interfaces.IResourceItem[] resList = project.GetCore.Resources.All;

      if (resList != null && resList.Length > 0)
      {
        //prüfen das jedes nicht gebundene Net mindestens 1 SourceConnector hat 
        foreach (Cyvofen.Core.Interfaces.IResourceItem item in resList)
        {
          if (item.BindIndex == 0 || item.BindTableName == string.Empty)
          {
            List<iActiveConnector> actConns = project.GetCore.ActiveConnector.WithNet(item.Index);

            if (actConns != null && actConns.Count > 0)
            {
              int count = actConns.FindAll(actCon => actCon.Is_Source == true).Count;

              if (count == 0)
              {
                list.Add(new BuildError(null, @"Cyvofen_Id_BuildError_CheckNets_NoSource", ResourceItem.Table_Name,
                item.Index, project));

              }
              else if (count > 1)
              {
                list.Add(new BuildError(null, @"Cyvofen_Id_BuildError_CheckNets_MoreSources", ResourceItem.Table_Name,
                item.Index, project));
              }
            }
            else
            {
              list.Add(new BuildError(null, @"Cyvofen_Id_BuildError_CheckNets_NoConnectors", ResourceItem.Table_Name,
                item.Index, project));
            }
          }
        }
      }


      if (list.Count == 0)
      {
        // Null signals that no errors were found, which processGenerate checks before merging.
        list = null;
      }

      return list;
    }
  }
}
