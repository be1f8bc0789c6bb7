/*
 * Test doubles for the ProjectFolder tests: a module stub, a ProjectFolder subclass whose
 * overridable steps either record their arguments and return preset values or pass through to the
 * base class, and a main project stub backed by public fields. A test sets the public Test_*
 * fields and override flags on testProjectFolder before calling a public ProjectFolder method. The
 * base code then calls the overridden steps, and the test reads back the fields those steps
 * recorded. Several overrides call each other through virtual dispatch, so one flag can shape the
 * results of other steps. All state lives in plain public fields with no locking or reset, so each
 * test needs a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using Microsoft.Win32;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.CyraBex.Builder;
using Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using NUnit.Framework;
using Cyvofen.Core;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// Module double whose flag and number properties are plain settable auto-properties,
            /// so a test can give each instance its own module number and CPU assignment.
            /// </summary>
            private class ModulStub : Cyvofen.Fmsc.Modules.Modul_StubTemplate
            {
                public override uint ModulNumber
                {
                    get;
                    set;
                }
                public override bool CPU1
                {
                    get;
                    set;
                }
                public override bool CPU2
                {
                    get;
                    set;
                }
                /// <summary>
                /// Read-only for callers; the bytes come from Test_BinData, which stays null until
                /// a test assigns it.
                /// </summary>
                public override byte[] BinData
                {
                    get 
                    {
                        return Test_BinData;
                    }
                }
                public override bool PageAlign
                {
                    get;
                    set;
                }
                public override bool EncryptedBinaryData
                {
                    get;
                    set;
                }

                /// <summary>
                /// Backing array for BinData, returned as the same reference, so later changes to
                /// the array show through BinData.
                /// </summary>
                public byte[] Test_BinData;
            }

            /// <summary>
            /// ProjectFolder subclass for tests: each override either records its arguments and
            /// returns preset fields, or defers to the base implementation depending on its
            /// Test_*_Override flag. Some overrides have no flag and always replace the base
            /// behaviour.
            /// </summary>
            private class testProjectFolder : ProjectFolder
            {
                /// <summary>
                /// Becomes CanUpload on the BuildMainStub made by createBuilds; it is read only
                /// when Test_OverrideCreateBuilds is true.
                /// </summary>
                public bool Test_OverrideCreateCanUploadReturn = false;
                /// <summary>
                /// True by default, so unless a test turns it off, every build created through
                /// createBuilds is a stub and the real build code is not reached.
                /// </summary>
                public bool Test_OverrideCreateBuilds = true;
                public List<IModul> Test_CreateBuildModulesMain;
                public List<IModul> Test_CreateBuildModulesVerification;
                /// <summary>
                /// True by default: IsSaved then reads and writes only Test_IsSaved_Value, which
                /// starts false, and the base saved state is left alone.
                /// </summary>
                public Boolean Test_IsSaved_Override = true;
                public Boolean Test_IsSaved_Value;
               
                public bool Test_CheckAppModules_Override;
                public BuildErrorList Test_CheckAppModules_ErrorList;

                public bool Test_getDataSetModuleMainPrj_Override = false;
                public Cyvofen.Core.Interfaces.IModul Test_getDataSetModuleMainPrj_RetVal;

                public bool Test_getNameModule_Override = false;
                public Cyvofen.Core.Interfaces.IModul Test_getNameModule_RetVal;

                /// <summary>
                /// When the override is on, each GetProgramVersion call adds one to the count,
                /// including the call made while generate_MainModule builds its save-module list.
                /// </summary>
                public bool Test_getProgramVersion_override;
                public Version Test_getProgramVersion_result;
                public int Test_getProgramVersion_callCount = 0;

                public bool Test_saveAsAndLoadAgain_Override;
                public string Test_saveAsAndLoadAgain_return;
                public string Test_saveAsAndLoadAgain_dateiname;
                public Cyvofen.Core.Interfaces.IModul[] Test_saveAsAndLoadAgain_modulesCPU1;
                public Cyvofen.Core.Interfaces.IModul[] Test_saveAsAndLoadAgain_modulesCPU2;

                /// <summary>
                /// The count adds up over calls, while the message, title and button fields keep
                /// only the last call's values.
                /// </summary>
                public int Test_showMessageBoxWith3Buttons_calls = 0;
                public string Test_showMessageBoxWith3Buttons_message;
                public string Test_showMessageBoxWith3Buttons_titel;
                public string Test_showMessageBoxWith3Buttons_button1;
                public string Test_showMessageBoxWith3Buttons_button2;
                public string Test_showMessageBoxWith3Buttons_button3;
                public MessageBox3ButtonsResult Test_showMessageBoxWith3Buttons_result;

                /// <summary>
                /// Every overridden LoadFromFile call appends its filename here, so a test can
                /// check both the order and the number of load requests.
                /// </summary>
                public bool Test_LoadFromFile_Override = false;
                public List<String> Test_LoadFromFile_filename = new List<string>();
                public String Test_LoadFromFile_result;

                public bool Test_selectSavePath_Override = false;
                public List<String> Test_selectSavePath_filename = new List<string>();
                /// <summary>
                /// With the override on and no value set, SelectSavePath returns an empty string
                /// instead of a chosen path.
                /// </summary>
                public String Test_selectSavePath_return = "";

                /// <summary>
                /// StreamRead has no pass-through flag; these fields fully decide what it hands
                /// back.
                /// </summary>
                public bool Test_streamRead_Called;
                public bool Test_streamRead_ThrowsException;
                public Stream Test_streamRead_Inputstream;
                public List<Cyvofen.Core.Interfaces.IModul> Test_streamRead_cpu1Module;
                public List<Cyvofen.Core.Interfaces.IModul> Test_streamRead_cpu2Module;

                public bool Test_streamWrite_Override;
                public int Test_streamWrite_CallCount = 0;
                /// <summary>
                /// Collects the modules from every overridden StreamWrite call in order; it is
                /// never cleared here, so two writes of three modules leave six entries.
                /// </summary>
                public List<Cyvofen.Core.Interfaces.IModul> Test_streamWrite_Modules = new List<Cyvofen.Core.Interfaces.IModul>();

                public bool Test_load_Override;
                public bool Test_load_Called;
                public bool Test_load_RetVal;
                public IBuildMain Test_load_cpu1Module;
                public IBuildVerification Test_load_cpu2Module;
                public bool Test_load_isAdmin;

                public bool Test_recreateMainProject_Called = false;
                public bool Test_recreateMainProject_Exception = false;
                public IMainProject Test_recreateMainProject_Return;
                public iBaseObjectProvider Test_recreateMainProject_Bop;
                public iBaseLayout Test_recreateMainProject_Bol;
                public System.Windows.Size Test_recreateMainProject_Size;
                public ILog Test_recreateMainProject_Log;
                public IProjectDataModul Test_recreateMainProject_mainPDM;
                public IVerificationProjectDataModul Test_recreateMainProject_verificationPDM;
                public iBaseObjectProvider Test_recreateMainProject_BopCombi;
                public int Test_recreateMainProject_PVersion;
                /// <summary>
                /// Handed out as RecreateMainProject's missing-object list itself, not a copy, so a
                /// test can fill it beforehand and compare the reference afterwards.
                /// </summary>
                public List<String> Test_recreateMainProject_MissingBo = new List<string>();

                public bool Test_attachMainProject_Called;
                public IMainProject Test_attachMainProject_Project;
                /// <summary>
                /// True by default, so attaching only sets MainProject, and the base attach logic
                /// and the protection module argument are skipped.
                /// </summary>
                public Boolean Test_attachMainProject_Override = true;

                public Boolean Test_detachMainProject_Called;
                public IMainProject Test_detachMainProject_Project;
                /// <summary>
                /// True by default, so detaching sets MainProject to null whatever project is
                /// passed in.
                /// </summary>
                public Boolean Test_detachMainProject_Override = true;

                /// <summary>
                /// Captured inputs and configured outputs for generate_MainModule and
                /// generate_VerificationModule. The two list and error-list inputs must be set
                /// before those methods run, because AddRange throws on a null collection.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Test_generate_MainModule_Project;
                public Cyvofen.Core.Interfaces.BuildErrorList Test_generate_MainModule_ErrorList;
                public List<Cyvofen.Core.Interfaces.IModul> Test_generate_MainModule_ModuleList;
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Test_generate_VerificationModule_Project;
                public Cyvofen.Core.Interfaces.BuildErrorList Test_generate_VerificationModule_ErrorList;
                public List<Cyvofen.Core.Interfaces.IModul> Test_generate_VerificationModule_ModuleList;

                public Cyvofen.FMSCStudio.UsbTransfer_Gui.IUsbDeviceSelectionGui Test_createUsbDeviceSelectionGui_Returns;
                public bool Test_createUsbDeviceSelectionGui_Called = false;

                public Cyvofen.FMSCStudio.UsbTransfer_Gui.IUsbTransferProgressGui Test_createUsbTransferProgressGui_Returns;
                public IConnectedDevice Test_createUsbTransferProgressGui_Device;
                public bool Test_createUsbTransferProgressGui_Called = false;

                public iProject Test_createProjectNameInputWindow_mainProject;
                public ITextInputWindow Test_createProjectNameInputWindow_Return;
                public bool Test_createProjectNameInputWindow_Called = false;

                public IHashAnzeige Test_ShowAndConfirmHashView;

                public IShowAndConfirmHash Test_UsedViewModel;
                public IShowAndConfirmHash Test_ShowAndConfirmHashViewModel;

                public IBuildMain Test_ShowAndConfirmHashView_UsedMainBuild;
                public IConnectedDevice Test_ShowAndConfirmHashView_UsedDevice;

                /// <summary>
                /// Passes every dependency straight to ProjectFolder, so the base constructor's own
                /// setup still runs for this test subclass.
                /// </summary>
                public testProjectFolder(
                    iBaseObjectProvider BaseObjectsMain,
                    iBaseObjectProvider BaseObjectsCombination,
                    iBaseObjectProvider BaseObjectsSimulator,
                    iBaseLayout layout,
                    ILog logbook,
                    System.Windows.Size initialSize,
                    bool isAdmin,
                    IDialogService dialogService,
                    IFileStreamWrap fileStreamWrapper)
                    : base(BaseObjectsMain, BaseObjectsCombination, BaseObjectsSimulator, layout, logbook, initialSize, isAdmin, dialogService, fileStreamWrapper)
                { }

                /// <summary>
                /// In override mode, keeps the incoming module lists and wraps them in stubs: the
                /// main stub reports the preset CanUpload value, and each stub's GetModules returns
                /// an array snapshot of its list. ToArray on a null list would throw, so both lists
                /// must be non-null in this mode.
                /// </summary>
                protected override void createBuilds(List<IModul> main, List<IModul> verification, out IBuildMain mainBuild, out IBuildVerification verificationBuild) 
                {
                    if (Test_OverrideCreateBuilds)
                    {
                        Test_CreateBuildModulesMain = main;
                        Test_CreateBuildModulesVerification = verification;

                        var bMainStub = new BuildMainStub();
                        bMainStub.Test_CanUpload_Returns = Test_OverrideCreateCanUploadReturn;
                        bMainStub.Test_GetModules_Return = main.ToArray();
                        mainBuild = bMainStub;

                        BuildVerificationStub bVeriStub = new BuildVerificationStub();
                        bVeriStub.Test_GetModules_Return = verification.ToArray();
                        verificationBuild = bVeriStub;
                    }
                    else
                    {
                        base.createBuilds(main, verification, out mainBuild, out verificationBuild);
                    }
                }
                /// <summary>
                /// When Test_IsSaved_Override is on, the getter and setter both use
                /// Test_IsSaved_Value: setting true and then reading gives true without touching
                /// base state. With the flag off, both go to the base property.
                /// </summary>
                public override Boolean IsSaved
                {
                    get 
                    {
                        if (Test_IsSaved_Override)
                        {
                            return Test_IsSaved_Value;
                        }
                        return base.IsSaved;
                    }
                    set 
                    {
                        if (Test_IsSaved_Override)
                        {
                            Test_IsSaved_Value = value;
                        }
                        else
                        {
                            base.IsSaved = value;
                        }
                    }
                }
                /// <summary>
                /// With the override on, the preset error list is returned as is, including null if
                /// none was set.
                /// </summary>
                public override Cyvofen.Core.Interfaces.BuildErrorList CheckAppModules()
                {
                    if (Test_CheckAppModules_Override)
                    {
                        return Test_CheckAppModules_ErrorList;
                    }
                    else
                    {
                        return base.CheckAppModules();
                    }
                }
                /// <summary>
                /// Also consulted by generate_MainModule below, so this override decides the first
                /// entry of the save-module list.
                /// </summary>
                protected override Cyvofen.Core.Interfaces.IModul GetDataSetModuleMainPrj()
                {
                    if (Test_getDataSetModuleMainPrj_Override)
                    {
                        return Test_getDataSetModuleMainPrj_RetVal;
                    }
                    else
                    {
                        return base.GetDataSetModuleMainPrj();
                    }
                }
                /// <summary>
                /// Also consulted by generate_MainModule below, so this override decides the third
                /// entry of the save-module list.
                /// </summary>
                protected override Cyvofen.Core.Interfaces.IModul GetNameModule()
                {
                    if (Test_getNameModule_Override)
                    {
                        return Test_getNameModule_RetVal;
                    }
                    else
                    {
                        return base.GetNameModule();
                    }
                }
                /// <summary>
                /// The count is only incremented in override mode; base calls are not counted.
                /// </summary>
                public override Version GetProgramVersion()
                {
                    if (Test_getProgramVersion_override)
                    {
                        Test_getProgramVersion_callCount++;

                        return Test_getProgramVersion_result;
                    }
                    else
                    {
                        return base.GetProgramVersion();
                    }
                }
                /// <summary>
                /// In override mode, records the target filename and both CPU module arrays, then
                /// returns the preset string in place of the path the base would produce.
                /// </summary>
                protected override string SaveAsAndLoadAgain(string dateiname, Cyvofen.Core.Interfaces.IModul[] modulesCpu1, Cyvofen.Core.Interfaces.IModul[] modulesCpu2)
                {
                    if (Test_saveAsAndLoadAgain_Override)
                    {
                        Test_saveAsAndLoadAgain_dateiname = dateiname;
                        Test_saveAsAndLoadAgain_modulesCPU1 = modulesCpu1;
                        Test_saveAsAndLoadAgain_modulesCPU2 = modulesCpu2;

                        return Test_saveAsAndLoadAgain_return;
                    }
                    else
                    {
                        return base.SaveAsAndLoadAgain(dateiname, modulesCpu1, modulesCpu2);
                    }
                }
                /// <summary>
                /// Always replaces the dialog, whatever flags are set: it records the arguments and
                /// returns the preset result, so no window opens during a test.
                /// </summary>
                protected override MessageBox3ButtonsResult ShowMessageBoxWith3Buttons(string message, string titel, string button1, string button2, string button3)
                {
                    Test_showMessageBoxWith3Buttons_calls++;
                    Test_showMessageBoxWith3Buttons_message = message;
                    Test_showMessageBoxWith3Buttons_titel = titel;
                    Test_showMessageBoxWith3Buttons_button1 = button1;
                    Test_showMessageBoxWith3Buttons_button2 = button2;
                    Test_showMessageBoxWith3Buttons_button3 = button3;

                    return Test_showMessageBoxWith3Buttons_result;
                }
                /// <summary>
                /// Always returns null, so any code path that uses the device manager gets null
                /// during tests.
                /// </summary>
                protected override IConnectedDeviceManager CreateConnectedDeviceManager(ILog log)
                {
                    return null;
                }
                public override string LoadFromFile(string filename)
                {
                    if (Test_LoadFromFile_Override)
                    {
                        Test_LoadFromFile_filename.Add(filename);

                        return Test_LoadFromFile_result;
                    }
                    else
                    {
                        return base.LoadFromFile(filename);
                    }
                }
                /// <summary>
                /// Records each requested filename and returns Test_selectSavePath_return instead
                /// of showing a save dialog.
                /// </summary>
                protected override String SelectSavePath(string filename)
                {
                    if (Test_selectSavePath_Override)
                    {
                        Test_selectSavePath_filename.Add(filename);

                        return Test_selectSavePath_return;
                    }
                    else
                    {
                        return base.SelectSavePath(filename);
                    }
                }
                /// <summary>
                /// Always replaces the base reader. The simulator data is always null, and the
                /// stream and preset module lists are stored and handed out before the optional
                /// throw. A test can therefore see Test_streamRead_Called as true even when
                /// FE_InvalidDataException is raised.
                /// </summary>
                protected override void StreamRead(Stream inputStream, out List<IModul> cpu1Module, out List<IModul> cpu2Module, out SimulatorDataModul[] simu)
                {
                    simu = null;

                    Test_streamRead_Inputstream = inputStream;
                    cpu1Module = Test_streamRead_cpu1Module;
                    cpu2Module = Test_streamRead_cpu2Module;

                    Test_streamRead_Called = true;

                    if (Test_streamRead_ThrowsException)
                    {
                        throw new FE_InvalidDataException(new Error(new ErrorConfig(), 1, 3));
                    }

                    // Repeats the assignments above on the normal return path; the values are the
                    // same preset fields.
                    Test_streamRead_Inputstream = inputStream;
                    cpu1Module = Test_streamRead_cpu1Module;
                    cpu2Module = Test_streamRead_cpu2Module;
                }
                /// <summary>
                /// In override mode the output stream is never written to; the method only counts
                /// the call and collects the modules.
                /// </summary>
                protected override void StreamWrite(IModul[] modules, Stream outputStream)
                {
                    if (Test_streamWrite_Override)
                    {
                        Test_streamWrite_CallCount++;
                        Test_streamWrite_Modules.AddRange(modules);
                    }
                    else
                    {
                        base.StreamWrite(modules, outputStream);
                    }
                }
                /// <summary>
                /// In override mode the simulator data is not recorded; only the two builds, the
                /// admin flag and the fact of the call are kept.
                /// </summary>
                protected override bool Load(IBuildMain cpu1Module, IBuildVerification cpu2Module, SimulatorDataModul[] simu, bool isAdmin)
                {
                    if (Test_load_Override)
                    {
                        Test_load_Called = true;
                        Test_load_cpu1Module = cpu1Module;
                        Test_load_cpu2Module = cpu2Module;
                        Test_load_isAdmin = isAdmin;

                        return Test_load_RetVal;
                    }
                    else
                    {
                        return base.Load(cpu1Module, cpu2Module, simu, isAdmin);
                    }
                }

                /// <summary>
                /// Always a stub. The out parameter and every argument are recorded before the
                /// optional throw, so after a test makes it raise a plain Exception, it can still
                /// check what the caller passed in.
                /// </summary>
                protected override IMainProject RecreateMainProject(iBaseObjectProvider baseObjectProvider,
                                                             iBaseLayout layout, System.Windows.Size fieldSize, ILog log,
                                                             IProjectDataModul mainDataPdm, IVerificationProjectDataModul verificationDataPdm,
                                                             iBaseObjectProvider baseObjectProviderCombinations, int projectVersion, out List<string> missingObj)
                {
                    missingObj = Test_recreateMainProject_MissingBo;
                    Test_recreateMainProject_Called = true;
                    Test_recreateMainProject_Bop = baseObjectProvider;
                    Test_recreateMainProject_Bol = layout;
                    Test_recreateMainProject_Size = fieldSize;
                    Test_recreateMainProject_Log = log;
                    Test_recreateMainProject_mainPDM = mainDataPdm;
                    Test_recreateMainProject_verificationPDM = verificationDataPdm;
                    Test_recreateMainProject_BopCombi = baseObjectProviderCombinations;
                    Test_recreateMainProject_PVersion = projectVersion;

                    if (Test_recreateMainProject_Exception)
                        throw new Exception();

                    // May be null if the test set no return project; callers then receive a null
                    // main project.
                    return Test_recreateMainProject_Return;
                }

                /// <summary>
                /// Records the project before branching, so the call is visible whichever path
                /// runs.
                /// </summary>
                protected override void AttachMainProject(IMainProject project, PasswortSchutzModul psm)
                {
                    Test_attachMainProject_Called = true;
                    Test_attachMainProject_Project = project;

                    if (Test_attachMainProject_Override)
                    {
                        MainProject = project;
                    }
                    else
                    {
                        base.AttachMainProject(project, psm);
                    }
                }

                protected override void DetachMainProject(IMainProject project)
                {
                    Test_detachMainProject_Called = true;
                    Test_detachMainProject_Project = project;

                    if (Test_detachMainProject_Override)
                    {
                        MainProject = null;
                    }
                    else
                    {
                        base.DetachMainProject(project);
                    }
                }
                /// <summary>
                /// Always a stub. It makes fresh error and module lists filled from the
                /// Test_generate_MainModule_* inputs, so later changes by the caller do not alter
                /// the configured lists.
                /// </summary>
                protected override void generate_MainModule(IProjectCore project, out BuildErrorList buildErrorList, out List<IModul> createdModuleList,
                    out List<IModul> createdSaveModuleList)
                {
                    Test_generate_MainModule_Project = project;

                    buildErrorList = new BuildErrorList();
                    buildErrorList.AddRange(Test_generate_MainModule_ErrorList);

                    createdModuleList = new List<IModul>();
                    createdModuleList.AddRange(Test_generate_MainModule_ModuleList);

                    // Four entries in this order: data-set module, protection module, name module,
                    // version module. The first, third and the version come through this class's
                    // overrides, so their flags decide the contents, and null entries are possible
                    // when the overrides return null.
                    createdSaveModuleList = new List<IModul>
                            {
                                GetDataSetModuleMainPrj(),
                                PasswortSchutzModule,
                                GetNameModule(),
                                new ProjectVersionModul(ProjectVersion, GetProgramVersion())
                            };
                }

                /// <summary>
                /// Appends the configured errors and modules to the lists it is given, so its
                /// output joins whatever generate_MainModule put there earlier.
                /// </summary>
                protected override void generate_VerificationModule(IMainCore project, BuildErrorList buildErrorList, List<IModul> createdModuleList)
                {
                    Test_generate_VerificationModule_Project = project;
                    buildErrorList.AddRange(Test_generate_VerificationModule_ErrorList);
                    createdModuleList.AddRange(Test_generate_VerificationModule_ModuleList);
                }

                /// <summary>
                /// Ignores the action, devices, manager and folder, and only flags the call before
                /// returning the preset GUI.
                /// </summary>
                protected override IUsbDeviceSelectionGui CreateUsbDeviceSelectionGui(UsbActions usbAction, IBaseDevice[] baseDevices, IConnectedDeviceManager deviceManager, IProjectFolder projectFolder)
                {
                    Test_createUsbDeviceSelectionGui_Called = true;

                    return Test_createUsbDeviceSelectionGui_Returns;
                }

                /// <summary>
                /// Keeps the device so a test can check which connected device the progress view
                /// was created for.
                /// </summary>
                protected override IUsbTransferProgressGui CreateUsbTransferProgressGui(IConnectedDevice device)
                {
                    Test_createUsbTransferProgressGui_Called = true;
                    Test_createUsbTransferProgressGui_Device = device;

                    return Test_createUsbTransferProgressGui_Returns;
                }

                /// <summary>
                /// Records the project the name prompt was meant for and returns the preset input
                /// window in place of a real one.
                /// </summary>
                protected override ITextInputWindow CreateSimuProjectNameInputWindow(iProject prj)
                {
                    Test_createProjectNameInputWindow_Called = true;
                    Test_createProjectNameInputWindow_mainProject = prj;

                    return Test_createProjectNameInputWindow_Return;
                }

                /// <summary>
                /// Captures the view model that the base passes along, which lets a test confirm it
                /// is the one returned by CreateShowAndConfirmHashViewModel.
                /// </summary>
                protected override IHashAnzeige CreateShowAndConfirmHashView(IShowAndConfirmHash vmodel)
                {
                    Test_UsedViewModel = vmodel;
                    return Test_ShowAndConfirmHashView;
                }

                /// <summary>
                /// Captures the main build and device used for hash confirmation, and returns the
                /// preset view model.
                /// </summary>
                protected override IShowAndConfirmHash CreateShowAndConfirmHashViewModel(IBuildMain bMain, IConnectedDevice cDev)
                {
                    Test_ShowAndConfirmHashView_UsedDevice = cDev;
                    Test_ShowAndConfirmHashView_UsedMainBuild = bMain;

                    return Test_ShowAndConfirmHashViewModel;
                }

                /// <summary>
                /// State for the Build override: call flag, preset build results, failure switch
                /// with message, and the project name seen when the build began.
                /// </summary>
                public bool Test_Build_Called = false;
                public IBuildMain Test_Build_BuildMain;
                public IBuildVerification Test_Build_BuildVerification;
                public bool Test_Build_Override = false;
                public bool Test_Build_Exception = false;
                public string Test_Build_Exception_Message;
                public string Test_Build_Project_Name;
                /// <summary>
                /// Reads MainProject.Name first, so MainProject must be set, for example through
                /// AttachMainProject, or this throws NullReferenceException. The failure check
                /// comes before the override, so a failing build leaves _buildMain and
                /// _buildVerification as they were.
                /// </summary>
                public override void Build()
                {
                    Test_Build_Called = true;
                    Test_Build_Project_Name = MainProject.Name;

                    if (Test_Build_Exception)
                    {
                        throw new IgnoreException(Test_Build_Exception_Message);
                    }

                    if (Test_Build_Override)
                    {
                        // Puts the preset builds straight into the base build fields, with no
                        // build or module checks.
                        _buildMain = Test_Build_BuildMain;
                        _buildVerification = Test_Build_BuildVerification;
                    }
                    else
                    {
                        base.Build();
                    }
                }

                public bool Test_SaveToFile_Override = false;
                public bool Test_SaveToFile_Called = false;
                public string Test_SaveToFile_Filename;
                public bool Test_SaveToFile_Exception;
                public bool Test_SaveToFile_IsSavedResult;
                /// <summary>
                /// In override mode, IsSaved is set first, through the IsSaved override above, and
                /// stays changed even when the method then throws FE_ErrorException.
                /// </summary>
                public override void SaveToFile(string filename)
                {
                    if (Test_SaveToFile_Override)
                    {
                        IsSaved = Test_SaveToFile_IsSavedResult;
                        Test_SaveToFile_Called = true;
                        Test_SaveToFile_Filename = filename;
                        if (Test_SaveToFile_Exception)
                        {
                            throw new FE_ErrorException(new Error(ErrorConfig, 1, 5));
                        }
                    }
                    else
                    {
                        base.SaveToFile(filename);
                    }
                }

                /// <summary>
                /// With the override on, import only records the call. Test_import_ThrowsException
                /// sets Test_import_Exception_Thrown and the method still returns normally.
                /// </summary>
                public bool Test_import_Override = false;
                public bool Test_import_Called = false;
                public bool Test_import_ThrowsException = false;
                public bool Test_import_Exception_Thrown = false;
                protected override void Import(List<IModul> cpu1Module, List<IModul> cpu2Module)
                {
                    if (Test_import_Override)
                    {
                        Test_import_Called = true;
                        if (Test_import_ThrowsException)
                        {
                            Test_import_Exception_Thrown = true;
                        }
                    }
                    else
                    {
                        base.Import(cpu1Module, cpu2Module);
                    }
                }

                /// <summary>
                /// Records the target stream and combination project passed to Export and returns
                /// Test_export_Result in place of the base outcome.
                /// </summary>
                public bool Test_export_Override = false;
                public bool Test_export_Called = false;
                public bool Test_export_Result;
               
                
                public Stream Test_export_Target;
                public ICombinationProject Test_CombiToExport;
               
                /// <summary>
                /// In override mode the target stream is only stored, never written to.
                /// </summary>
                protected override bool Export(Stream target, ICombinationProject combiToExport)
                {
                    if (Test_export_Override)
                    {
                        Test_export_Called = true;
                        Test_export_Target = target;
                        Test_CombiToExport = combiToExport;
                        return Test_export_Result;
                    }
                    else
                    {
                       return base.Export(target, combiToExport);
                    }
                }

                /// <summary>
                /// Captured inputs and configured outcome for RecreateCombinationProject; the log
                /// argument is not captured.
                /// </summary>
                public bool Test_recreateCombinationProject_Override = false;
                public bool Test_recreateCombinationProject_Called = false;
                public bool Test_recreateCombinationProject_Fails;
                public ICombinationProject Test_recreateCombinationProject_Result;
                public IMainProject Test_MainPrj;
                public iBaseObjectProvider Test_BaseObjectProviderCombination;
                public IProjectDataModul Test_PrjDataModul;
                public IVerificationProjectDataModul Test_VerifPrjDataModul;
                public int Test_ProjectVersion;
                public List<String> Test_recreateCombinationProject_OverrideMissing = new List<string>();
               
                /// <summary>
                /// In override mode, records the main project, providers, data modules and version.
                /// It then returns null when Test_recreateCombinationProject_Fails is set, and
                /// otherwise a new CombinationProjectStub named "Test_CombinationProject". The
                /// returned object is also kept in Test_recreateCombinationProject_Result for
                /// reference comparison.
                /// </summary>
                protected override ICombinationProject RecreateCombinationProject(IMainProject mainprj, iBaseObjectProvider baseObjectProviderCombination, ILog log, IProjectDataModul prjDataModul, IVerificationProjectDataModul verifPrjDataModul, int projectVersion, out List<string> missingObjects)
                {
                    if (Test_recreateCombinationProject_Override)
                    {
                        Test_recreateCombinationProject_Called = true;

                        Test_MainPrj = mainprj;
                        Test_BaseObjectProviderCombination = baseObjectProviderCombination;
                        Test_PrjDataModul = prjDataModul;
                        Test_VerifPrjDataModul = verifPrjDataModul;
                        Test_ProjectVersion = projectVersion;

                        if (Test_recreateCombinationProject_Fails)
                        {
                            Test_recreateCombinationProject_Result = null;
                        }
                        else
                        {
                            Test_recreateCombinationProject_Result = new CombinationProjectStub { Name = "Test_CombinationProject" };
                        }

                        // Assigned after the result is chosen, and the same configured list is
                        // handed out in both the failure and the success case.
                        missingObjects = Test_recreateCombinationProject_OverrideMissing;

                        return Test_recreateCombinationProject_Result;
                    }
                    else
                    {
                        return base.RecreateCombinationProject(mainprj, baseObjectProviderCombination, log, prjDataModul, verifPrjDataModul, projectVersion, out missingObjects);
                    }
                }
            }

            /// <summary>
            /// Main project double on the empty template: property getters read public Test_*
            /// fields, some properties are plain auto-properties, and Dispose only records that it
            /// ran.
            /// </summary>
            private class MainProjectStub : MainProjectStubTemplateEmpty,IMainProjectReadOnlyAccess
            {
                public IUndoAddData Test_UndoClass;
                /// <summary>
                /// Declared to satisfy the override but never raised here, so handlers that tests
                /// attach will not fire from this stub.
                /// </summary>
                public override event DelegateProjectIsChanged EventProjectIsChanged;

                /// <summary>
                /// Keeps the undo object instead of enabling anything, so a test can check what
                /// undo target the folder gave the project.
                /// </summary>
                public override void EnableUndo(IUndoAddData undo)
                {
                    Test_UndoClass = undo;
                }

                public IVerificationMain Test_VerificationProject;

                public override IVerificationMain VerificationProject
                {
                    get { return Test_VerificationProject; }
                }

                /// <summary>
                /// Returns the same object as VerificationProject, so the two views of the
                /// verification project cannot differ in this stub.
                /// </summary>
                public override IProjectCore VerificationCore
                {
                    get { return Test_VerificationProject; }
                }

                public override ObservableCollection<ICombinationCore> CombinationProjects
                {
                    get { return Test_CombinationProjects; }
                }

                /// <summary>
                /// Created empty per instance, and CombinationProjects returns this same
                /// collection, so tests can add combinations directly and the folder sees them.
                /// </summary>
                public ObservableCollection<ICombinationCore> Test_CombinationProjects = new ObservableCollection<ICombinationCore>();

                public ILog Test_Log;

                public override ILog Log
                {
                    get
                    {
                        return Test_Log;
                    }
                }
                public override iBaseObjectProvider BaseObjectProvider
                {
                    get;
                    set;
                }
                public override iBaseObjectProvider BaseObjectProviderCombinations
                {
                    get;
                    set;
                }
                public iBaseLayout Test_Layout;

                public override iBaseLayout Layout
                {
                    get { return Test_Layout; }
                }
                public override System.Windows.Size FieldSize
                {
                    get;
                    set;
                }
                public bool Test_Dispose_Called = false;

                /// <summary>
                /// Only sets the flag; nothing is released, and the stub stays usable after
                /// disposal.
                /// </summary>
                public override void Dispose()
                {
                    Test_Dispose_Called = true;
                }

                public IProjectDataModul Test_GetDataSetModul_Return;
                public override IProjectDataModul GetDataSetModul()
                {
                    return Test_GetDataSetModul_Return;
                }

                public override string Name
                {
                    get;
                    set;
                }

                public override iBaseObject BaseCombination
                {
                    get;
                    set;
                }
                public IProjectResources Test_Resources;
                public override IProjectResources Resources
                {
                    get { return Test_Resources; }
                }
                /// <summary>
                /// One ProjectGetStub serves both Get and GetCore, so anything set on Test_Get
                /// shows up through either accessor.
                /// </summary>
                public ProjectGetStub Test_Get = new ProjectGetStub();
                public override iProjectGet Get
                {
                    get { return Test_Get; }
                }

                public override IProjectGetCore GetCore
                {
                    get { return Test_Get; }
                }
            }
        }
    }
}
