/*
 * Drives application startup behind a splash window. The constructor loads the editable
 * configuration, copying the shipped default into the per-version user data folder on first run.
 * It then sets up messages and language and settles the product key, opening a dialog if needed,
 * before running startApp on a background MTA thread. startApp fills three BaseObjectProvider
 * instances with rules, layout, modules, combinations, devices and flags, reporting progress
 * through SplashScreenProgressCallback, which hands UI updates to the dispatcher. startAppFinished
 * opens the transfer tool or main window on the UI thread; in build-only mode it builds the main
 * window on an STA thread and then exits the process.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.MainWindow.ProductKey;
using Cyvofen.FMSCStudio.TransferTool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core;
using Cyvofen.Core.Message;
using System.Reflection;
using System.IO;
using Cyvofen.Core.Logging;
using System.Threading;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Rules;
using System.Resources;
using Cyvofen.Core.FileContainer;
using System.Windows.Threading;


namespace Cyvofen.FMSCStudio.SplashScreen
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Severity given to every Error that startApp creates when a loading section fails.
        /// </summary>
        private const uint StartupErrorSeverity = 5;
        /// <summary>
        /// Severity given to the Errors that initializeMessages throws.
        /// </summary>
        private const uint MessageErrorSeverity = 2;

        /// <summary>
        /// When true, the splash is never shown, progress updates are skipped, the constructor
        /// blocks until loading ends, and the process exits once the main window has been built.
        /// </summary>
        private bool _buildonly = false;
        /// <summary>
        /// Built from an embedded XML resource of this assembly; every Error created in this class
        /// refers to it together with a numeric code.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 146);
        /// <summary>
        /// Stored unchanged by the constructor and handed to FMSCStudioWindow in both normal and
        /// build-only mode.
        /// </summary>
        private string _filename = "";
        /// <summary>
        /// Starts as Invalid and is settled by the key check in the constructor before the loader
        /// thread starts, which later reads it to choose the devices and the window.
        /// </summary>
        private KeyType _pKeyType = KeyType.Invalid;
        private FMSCStudioApp _TheFMSCStudioApp;
        /// <summary>
        /// Captured at construction on the UI thread so that the loader thread can marshal window
        /// work back onto it.
        /// </summary>
        private Dispatcher _Dispatcher = System.Windows.Application.Current.Dispatcher;
        /// <summary>
        /// Assigned only in build-only mode, by createMainWindow.
        /// </summary>
        private FMSCStudioWindow _MainWindow = null;

        /// <summary>
        /// The steps run in a fixed order: the configuration loads first because initializeMessages
        /// and the key check both read ApplicationConfig.Instanz, and the loader thread starts last
        /// so that _pKeyType is already final when startApp reads it.
        /// </summary>
        public SplashScreen(string filename, bool buildonly, string key, FMSCStudioApp theFMSCStudioApp)
        {
            this._filename = filename;
            this._buildonly = buildonly;
            this._TheFMSCStudioApp = theFMSCStudioApp;
            InitializeComponent();

            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            labelVersion.Content = v.ToString();

            // The image is replaced only when the file exists under the base directory, so a
            // missing file is silently ignored.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data\\Layout\\FMSCStudioSplash.png"))
            {
                Uri url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "data\\Layout\\FMSCStudioSplash.png", UriKind.RelativeOrAbsolute);
                SplashImage.Source = BitmapFrame.Create(url);
            }

            // In build-only mode the window object exists but is never shown.
            if (!this._buildonly)
                this.Show();

            // Init Message and Logging
            Messages.Global = new Messages();
            // The global message and log objects are created before any step that can report
            // errors through them.
            Log.Global = new Log(LoggingLevel.APP_FLOW);

            AppSettingsReaderWrap cr = null;
            String fileConfig;

            #region Init App Config

            try
            {
                cr = new AppSettingsReaderWrap();
                // Only the file name after the last backslash of the setting is kept and appended
                // to the user data folder; for example, a setting of config\app.xml yields the
                // folder path followed by app.xml.
                fileConfig = Tools.UserDataFolderByVersion(Assembly.GetExecutingAssembly()) + ((String)cr.GetValue("editableConfig", typeof(String))).Split('\\').Last();

                // The shipped default is copied only when no user copy exists, so an edited user
                // copy is never overwritten on later starts.
                if (!File.Exists(fileConfig))
                {
                    // copy startup config file to userdata
                    String sourceconfigFileName = (String)cr.GetValue("editableConfig", typeof(String));
                    sourceconfigFileName = AppDomain.CurrentDomain.BaseDirectory + sourceconfigFileName;
                    File.Copy(sourceconfigFileName, fileConfig);
                }

                ApplicationConfig.Load(fileConfig);
            }
            catch (Exception ex)
            {
                // The failure goes to StartupException.Handling with code 20 and the build-only
                // flag; the code here goes on to the next step after the handler returns.
                StartupException.Handling(ex, "startApp:initialize appconfig " + ex.Message, 20, this._buildonly);
            }
            #endregion

            // First progress update, made on the UI thread because the constructor runs there.
            SplashScreenProgressCallback("Loading", 0);

            // Every configured path below is appended to this base directory by plain string
            // concatenation.
            string appPath = AppDomain.CurrentDomain.BaseDirectory;

            #region Init Message and Log System

            try
            {
                cr = new AppSettingsReaderWrap();
                string msgPath = (String)cr.GetValue("PathMessages", typeof(String));
                msgPath = appPath + msgPath;
                
                // initializeMessages throws FE_ErrorException when the config is null, the folder
                // holds no files, no usable language is found or the chosen file has another
                // extension; the catch below reports it with code 1.
                initializeMessages(ApplicationConfig.Instanz, msgPath);
            }
            catch (Exception ex)
            {
                StartupException.Handling(ex, "startApp:initialize message system", 1,this._buildonly);
            }

            #endregion

            //Authentification
            #region Check Key
            _pKeyType = KeyType.Invalid;

            // When the configuration has no ProductKey entry, an empty one is added and saved, so
            // the later FindIndex for storing a dialog key always finds it.
            if (String.IsNullOrEmpty(key)) // kein key per Parameter übergeben
            {
                //Authentification
                IApplicationConfig ac = ApplicationConfig.Instanz;
                if (ac.Entrys.Exists(e => e.Key == "ProductKey"))
                {
                    key = ac.Entrys.Find(e => e.Key == "ProductKey").Value;
                }
                else
                {
                    ac.Entrys.Add(new Entry("ProductKey", ""));
                    ac.Save();
                    key = "";
                }

                // VerifyKey maps a key string to a KeyType, and the checks below treat Invalid as
                // the only rejected result.
                ProductKeyValidation pkg = new ProductKeyValidation();
                _pKeyType = pkg.VerifyKey(key);
                // A DemoUse key (also the empty key) is accepted by VerifyKey but still opens the dialog,
                // just like an unknown key. Only the other key types continue without asking.
                if (_pKeyType == KeyType.Invalid || _pKeyType == KeyType.DemoUse)
                {
                    // Dialog
                    ProductKey_VM vm = new ProductKey_VM(null, Messages.Global);
                    ProductKeyGui dlg = new ProductKeyGui(vm);
                    // Only an accepted dialog returns true; cancelling or closing it ends the
                    // process with exit code 22.
                    bool? result = dlg.ShowDialog();
                    if (result == true)
                    {
                        // The key typed into the dialog is verified once; an invalid entry ends
                        // the process at once, with no second attempt.
                        _pKeyType = pkg.VerifyKey(vm.Key);
                        if (_pKeyType == KeyType.Invalid)
                        {
                            // Code 22 is the exit code for every product key failure in this
                            // constructor.
                            Environment.Exit(22);
                        }
                        else
                        {
                            //store product key to userfolder/applicationconfiguration.xml
                            int index = ac.Entrys.FindIndex(e => e.Key == "ProductKey");
                            // Only a key that passed verification overwrites the stored entry, and
                            // it is saved right away so the next start skips the dialog.
                            ac.Entrys[index].Value = vm.Key;
                            ac.Save();
                        }
                    }
                    else
                    {
                        Environment.Exit(22);
                    }
                }

            }
            else
            {
                // A key passed as a parameter is verified but never stored in the configuration. A
                // DemoUse key given this way continues without the dialog.
                ProductKeyValidation pkg = new ProductKeyValidation();
                // The parameter key is verified with the same validation as a stored key.
                _pKeyType = pkg.VerifyKey(key);
                if (_pKeyType == KeyType.Invalid)
                {
                    // An invalid parameter key ends the process without offering the dialog.
                    Environment.Exit(22);
                }
                // The entry the product key menu changes is added empty when missing.
                IApplicationConfig ac = ApplicationConfig.Instanz;
                if (!ac.Entrys.Exists(e => e.Key == "ProductKey"))
                {
                    ac.Entrys.Add(new Entry("ProductKey", ""));
                    ac.Save();
                }
            }
            #endregion

            // Loading runs off the UI thread so the splash window can keep repainting; as a
            // background thread it does not keep the process alive on its own.
            Thread t = new Thread(new ThreadStart(startApp));
            t.SetApartmentState(ApartmentState.MTA);
            t.IsBackground = true;
            t.Start();
            if (buildonly)
            {
                // In build-only mode the constructor waits here until startApp, including its
                // handoff to startAppFinished, has returned.
                t.Join();
            }
        }

        /// <summary>
        /// Runs on the loader thread. Each section loads from a path in the application settings
        /// inside its own try block, so a failing section is reported and the later sections still
        /// run. Progress moves from 10 to 100 as the sections finish.
        /// </summary>
        private void startApp()
        {
            string path;
            IBaseDevice[] ports;

            string appPath = AppDomain.CurrentDomain.BaseDirectory;

            AppSettingsReaderWrap cr = null;

            #region Rules
            // Stays null when reading fails, and the null value is still handed to the providers
            // below.
            RulesCollection rules = null;
            try
            {
                cr = new AppSettingsReaderWrap();
                string rulesPath = (String)cr.GetValue("pathRules", typeof(String));
                rulesPath = appPath + rulesPath;
                // FileShare.Read lets other readers open the rules file while it is being read.
                using (FileStream fs = new FileStream(rulesPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    rules = RulesCollection.ReadStream(fs);
                }
            }
            #region catch
            catch (Exception ex)
            {
                StartupException.Handling(ex, "startApp: error loading rules", 15, this._buildonly);
            }
            #endregion

            // The simulator rules are read from their own setting and are used only by the
            // simulator provider.
            RulesCollection rules_sim = null;
            try
            {
                // Reuses the settings reader created in the block above.
                string rulesPath_sim = (String)cr.GetValue("pathRulesSimulator", typeof(String));
                rulesPath_sim = appPath + rulesPath_sim;
                using (FileStream fs = new FileStream(rulesPath_sim, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    rules_sim = RulesCollection.ReadStream(fs);
                }
            }
            #region catch
            catch (Exception ex)
            {
                StartupException.Handling(ex, "startApp: error loading rules simulator", 15, this._buildonly);
            }
            #endregion

            #endregion
            // init Baseobjects
            BaseObjectProvider provider = new BaseObjectProvider(Messages.Global, rules);
            // The three providers fill differently: provider gets modules, the combination,
            // devices and the flag; provider_toolDevices gets modules, the combination and
            // combination inputs and outputs; the simulator provider gets modules and simulator
            // devices.
            BaseObjectProvider provider_toolDevices = new BaseObjectProvider(Messages.Global, rules);
            // Unlike the other two providers, this one is built with the simulator rules.
            BaseObjectProvider provider_toolDevices_Simulator = new BaseObjectProvider(Messages.Global, rules_sim);

            SplashScreenProgressCallback("Loading", 10);

            // Stays null when the layout fails to load and is still passed on to the window.
            BaseLayout belayout = null;
            {
                #region BaseLayout
                try
                {
                    path = (String)cr.GetValue("fileLayout1", typeof(String));
                    path = appPath + path;

                    // The layout file is opened through FileContainer and read for the country
                    // code that initializeMessages chose.
                    belayout = new BaseLayout(FileContainer.Open(path), Messages.Global.CountryCode);
                }
                #region catch
                catch (Exception ex)
                {
                    // Each catch in startApp wraps the failure in a new Error with a
                    // section-specific code and, when the exception is an FE_ErrorException,
                    // chains its error as Inner so the original detail is kept.
                    Error error = new Error(this._EC, 1, StartupErrorSeverity);

                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    if (ex_fe != null)
                    {
                        error.Inner = ex_fe.error;
                    }
                    StartupException.Handling(new FE_ErrorException(error), "startApp:initialize base Layout", 3, this._buildonly);
                }
                #endregion
                #endregion

                SplashScreenProgressCallback("Loading", 20);

                #region basevehicle
                AppModuleLoader loader = new AppModuleLoader();
                try
                {
                    path = (String)cr.GetValue("pathAppModule", typeof(String));
                    path = appPath + path;

                    // Modules are loaded for the current country code, and the same instances are
                    // added to all three providers.
                    IBaseAppModule[] baseobjects = loader.Load(path, Messages.Global.CountryCode);

                    foreach (IBaseAppModule baseobject in baseobjects)
                    {
                        provider.Add(baseobject as iBaseObject);
                        provider_toolDevices.Add(baseobject as iBaseObject);
                        provider_toolDevices_Simulator.Add(baseobject as iBaseObject);
                    }                        
                    
                }
                catch (Exception ex)
                {
                    Error error = new Error(this._EC, 2, StartupErrorSeverity);

                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    if (ex_fe != null)
                    {
                        error.Inner = ex_fe.error;
                    }
                    StartupException.Handling(new FE_ErrorException(error), "startApp:initialize BaseObjectProviderMain", 4, this._buildonly);
                }
                #endregion

                SplashScreenProgressCallback("Loading", 40);

                #region combinations
                try
                {
                    path = (String)cr.GetValue("fileCombination", typeof(String));
                    path = appPath + path;

                    // The combination goes only to the main and tool-device providers, not to the
                    // simulator provider.
                    BaseCombination combi = new BaseCombination(FileContainer.Open(path), Messages.Global.CountryCode);
                    provider.Add(combi);

                    provider_toolDevices.Add(combi);

                }
                #region catch
                catch (Exception ex)
                {
                    Error error = new Error(this._EC, 5, StartupErrorSeverity);

                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    if (ex_fe != null)
                    {
                        error.Inner = ex_fe.error;
                    }
                    StartupException.Handling(new FE_ErrorException(error), "startApp:initialize BaseCombination", 5, this._buildonly);
                }
                #endregion
                #endregion
            }

            SplashScreenProgressCallback("Loading", 60);

            #region Master Devices
            try
            {
                path = (String)cr.GetValue("pathMasterDevice", typeof(String));
                path = appPath + path;

                DeviceLoader loaderDevice = new DeviceLoader();
                iBaseDeviceMaster[] baseobjects;


                // All master devices are loaded for every key type; the key type only decides
                // which of them are added.
                baseobjects = loaderDevice.LoadMaster(path, Messages.Global.CountryCode);

                // For StarterKit only the single eco master device is added, with no port
                // devices. Any key type not listed here adds no devices.
                if (this._pKeyType == KeyType.Full ||
                    this._pKeyType == KeyType.Admin ||
                    this._pKeyType == KeyType.DemoUse ||
                    this._pKeyType == KeyType.Transfer)
                {
                    foreach (iBaseDeviceMaster baseobject in baseobjects)
                    {
                        provider.Add(baseobject as iBaseObject);
                    }

                    // Port devices are loaded and added only for the key types in this branch.
                    path = (String)cr.GetValue("pathDevice", typeof(String));
                    path = appPath + path;

                    ports = loaderDevice.Load(path, Messages.Global.CountryCode);

                    foreach (IBaseDevice port in ports)
                    {
                        provider.Add(port as iBaseObject);
                    }

                }
                else if (_pKeyType == KeyType.StarterKit)
                {
                    // The id is compared without regard to case; if no master matches, StarterKit
                    // gets no device at all. A master that is not an IBaseDevice throws on this
                    // cast, and the catch below reports it with code 3.
                    iBaseDeviceMaster dev_master_eco = baseobjects.FirstOrDefault(d => ((IBaseDevice)d).Id.Equals("cyvofen_id_dev_0_fmsc_master_eco", StringComparison.InvariantCultureIgnoreCase));
                    if (dev_master_eco != null)
                    {
                        provider.Add(dev_master_eco as iBaseObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Error error = new Error(this._EC, 3, StartupErrorSeverity);

                FE_ErrorException ex_fe = ex as FE_ErrorException;
                if (ex_fe != null)
                {
                    error.Inner = ex_fe.error;
                }
                StartupException.Handling(new FE_ErrorException(error), "startApp:initialize Devices", 8, this._buildonly);
            }
            #endregion

            #region Simulator Devices
            {
                {
                    // Simulator devices are loaded for every key type, unlike the master devices
                    // above.
                    SplashScreenProgressCallback("Loading", 65);

                    try
                    {
                        path = (String)cr.GetValue("pathSimulatorMasterDevice", typeof(String));
                        path = appPath + path;
                        DeviceLoader loaderDevice = new DeviceLoader();

                        iBaseDeviceMaster[] devMasters_Simolator;

                        devMasters_Simolator = loaderDevice.LoadMaster(path, Messages.Global.CountryCode);

                        foreach (iBaseDeviceMaster devMaster in devMasters_Simolator)
                        {
                            // A direct cast, so an object that is not a BaseDevice throws and is
                            // reported by this section's catch.
                            BaseDevice dev = (BaseDevice)devMaster;

                            provider_toolDevices_Simulator.Add(dev);
                        }

                        path = (String)cr.GetValue("pathSimulatorDevice", typeof(String));
                        path = appPath + path;

                        // Both simulator device lists are read with the same DeviceLoader
                        // instance.
                        IBaseDevice[] devs_Simulator = loaderDevice.Load(path, Messages.Global.CountryCode);
                        foreach (IBaseDevice dev in devs_Simulator)
                        {
                            BaseDevice bd = (BaseDevice)dev;
                            provider_toolDevices_Simulator.Add(bd);
                        }
                    }
                    #region catch
                    catch (Exception ex)
                    {
                        Error error = new Error(this._EC, 5, StartupErrorSeverity);
                        FE_ErrorException ex_fe = ex as FE_ErrorException;
                        if (ex_fe != null)
                        {
                            error.Inner = ex_fe.error;
                        }
                        StartupException.Handling(new FE_ErrorException(error), "startApp:initialize Devices Simu", 8, this._buildonly);
                    }
                    #endregion
                }
            #endregion

                SplashScreenProgressCallback("Loading", 70);
                #region Flags
                try
                {
                    path = (String)cr.GetValue("fileFlag", typeof(String));
                    path = appPath + path;

                    // The flag is read for the current country code and added only to the main
                    // provider.
                    IBaseFlag flag = new BaseFlag(FileContainer.Open(path), Messages.Global.CountryCode);

                    provider.Add(flag);
                }
                #region catch
                catch (Exception ex)
                {
                    Error error = new Error(this._EC, 4, StartupErrorSeverity);

                    FE_ErrorException ex_fe = ex as FE_ErrorException;
                    if (ex_fe != null)
                    {
                        error.Inner = ex_fe.error;
                    }
                    StartupException.Handling(new FE_ErrorException(error), "startApp:initialize Devices", 8, this._buildonly);
                }
                #endregion
                #endregion

                AccessManagement.Create();

                SplashScreenProgressCallback("Loading", 75);
                #region Combination Inputs
                // The loader takes the base-relative directory and the file name from two separate
                // settings.
                BaseObjectLoader<BaseCombinationInput> loaderBaseCombinationInputs =
                    new BaseObjectLoader<BaseCombinationInput>();

                try
                {
                    string path_combinationInputs = (String)cr.GetValue("pathCombinationInput", typeof(String));
                    string pathoverride_combinationInputs = appPath + path_combinationInputs;
                    string pathfile_compinationInput = (String)cr.GetValue("fileCombinationInput", typeof(String));
                    loaderBaseCombinationInputs.Load(pathoverride_combinationInputs, pathfile_compinationInput, Messages.Global.CountryCode);

                    // Loaded combination inputs are added only to the tool-device provider.
                    foreach (BaseCombinationInput combination in loaderBaseCombinationInputs.BaseObjectList)
                    {
                        provider_toolDevices.Add(combination);
                    }
                }
                catch (Exception ex)
                {
                    StartupException.Handling(ex, "startApp:initializeBaseCombinationInputs", 10, this._buildonly);
                }
                #endregion

                SplashScreenProgressCallback("Loading", 80);
                #region Combination Outputs
                BaseObjectLoader<BaseCombinationOutput> loaderBaseCombinationOutput =
                    new BaseObjectLoader<BaseCombinationOutput>();

                try
                {
                    string path_combinationOutput = (String)cr.GetValue("pathCombinationOutput", typeof(String));
                    string pathoverride_combinationOutput = appPath + path_combinationOutput;
                    string pathfile_compinationOutput = (String)cr.GetValue("fileCombinationOutput", typeof(String));
                    loaderBaseCombinationOutput.Load(pathoverride_combinationOutput, pathfile_compinationOutput, Messages.Global.CountryCode);

                    // Loaded combination outputs are added only to the tool-device provider.
                    foreach (BaseCombinationOutput combination in loaderBaseCombinationOutput.BaseObjectList)
                    {
                        provider_toolDevices.Add(combination);
                    }
                }
                catch (Exception ex)
                {
                    StartupException.Handling(ex, "startApp:initializeBaseCombinationInputs", 14, this._buildonly);
                }
                #endregion

                // This runs only after all objects have been added.
                provider.NewMasterDeviceSet(-1);
            }

            // Final progress update before the objects are handed over.
            SplashScreenProgressCallback("Finished", 100);

            // The array order is fixed (0 main provider, 1 tool-device provider, 2 simulator
            // provider, 3 layout), and startAppFinished and createMainWindow unpack it by these
            // positions.
            startAppFinished(new object[] { provider, provider_toolDevices, provider_toolDevices_Simulator, belayout });
        }

        /// <summary>
        /// First called on the loader thread. In normal mode it calls itself again through the
        /// dispatcher, and Invoke blocks the loader thread until the window is shown. The array is
        /// wrapped in a new object array so that it arrives as one argument instead of being spread
        /// into the parameters.
        /// </summary>
        private void startAppFinished(object[] olist)
        {
            if (this._buildonly)
            {
                // The window is built on a new STA thread because WPF windows require STA and the
                // loader thread is MTA.
                Thread t = new Thread(createMainWindow);
                t.SetApartmentState(ApartmentState.STA);
                t.Start(olist);
            }
            else
            {
                if (_Dispatcher.CheckAccess())
                {
                    BaseObjectProvider provider = olist[0] as BaseObjectProvider;
                    BaseObjectProvider provider_toolDevices = olist[1] as BaseObjectProvider;
                    BaseObjectProvider provider_toolDevices_Simulator = olist[2] as BaseObjectProvider;
                    BaseLayout baseLayout = olist[3] as BaseLayout;

                    // A Transfer key opens the transfer tool instead of the main editor window.
                    if (_pKeyType == KeyType.Transfer)
                    {
                        TransferToolVM vm = new TransferToolVM(this._pKeyType, provider, provider_toolDevices, provider_toolDevices_Simulator, baseLayout);
                        TransferToolGui window = new TransferToolGui(vm);
                        // Loaded hides the splash and Closed closes it, so the splash stays open
                        // but hidden for as long as the opened window lives.
                        window.Loaded += mainWindow_Loaded;
                        window.Closed += mainWindow_Closed;
                        window.Show();
                    }
                    else
                    {
                        FMSCStudioWindow window = new FMSCStudioWindow(_filename, _pKeyType, _buildonly, provider,
                            provider_toolDevices, provider_toolDevices_Simulator, baseLayout);
                        window.Loaded += mainWindow_Loaded;
                        window.Closed += mainWindow_Closed;
                        window.Show();
                    }
                }
                else
                {
                    _Dispatcher.Invoke(new SplashScreenData(startAppFinished), DispatcherPriority.Normal, new object[]{olist});
                }
            }
        }

        /// <summary>
        /// Runs only in build-only mode, on the STA thread started by startAppFinished.
        /// </summary>
        private void createMainWindow(object o)
        {
            // Unpacks the array by the same fixed positions that startApp uses.
            object[] olist = o as object[];
            BaseObjectProvider provider = olist[0] as BaseObjectProvider;
            BaseObjectProvider provider_toolDevices = olist[1] as BaseObjectProvider;
            BaseObjectProvider provider_toolDevices_Simulator = olist[2] as BaseObjectProvider;
            BaseLayout baseLayout = olist[3] as BaseLayout;
            // The main window is constructed with the build-only flag set and is never shown.
            this._MainWindow = new FMSCStudioWindow(_filename, _pKeyType, _buildonly, provider,
                            provider_toolDevices, provider_toolDevices_Simulator, baseLayout);
            // Ends the whole process with exit code 0 once the window has been constructed.
            Environment.Exit(0);
        }


        /// <summary>
        /// Follows the usual dispatcher pattern: it hides the splash when already on the UI thread,
        /// and otherwise calls itself again synchronously through the dispatcher.
        /// </summary>
        void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_Dispatcher.CheckAccess())
            {
                this.Hide();
            }
            else
            {
                _Dispatcher.Invoke(new RoutedEventHandler(mainWindow_Loaded), DispatcherPriority.Normal, new object[] { sender, e });
            }
        }

        void mainWindow_Closed(object sender, EventArgs e)
        {
            if (_Dispatcher.CheckAccess())
            {
                // Closing the opened window closes the splash window with it.
                this.Close();
            }
            else
            {
                _Dispatcher.Invoke(new RoutedEventHandler(mainWindow_Closed), DispatcherPriority.Normal, new object[] { sender, e });
            }
        }

        /// <summary>
        /// Takes a progress value from 0 to 100 and a label text. Does nothing in build-only mode;
        /// from the loader thread it calls itself again through the window's dispatcher and waits
        /// for the update.
        /// </summary>
        void SplashScreenProgressCallback(string message, int progress)
        {
            if (!this._buildonly)
            {
                if (this.Dispatcher.CheckAccess())
                {
                    this.ProgressBarWork.Value = progress;
                    this.LabelWork.Content = message;
                }
                else
                {
                    this.Dispatcher.Invoke(new SplashScreenProgress(SplashScreenProgressCallback), DispatcherPriority.Normal, new object[] { message, progress });
                }
            }
        }

        /// <summary>
        /// Registers every .xml and .csv file in the folder by the language code in its name, picks
        /// the configured language or falls back to en, and loads that one file into
        /// Messages.Global. Each failure throws FE_ErrorException with codes 1 to 3 and leaves
        /// handling to the caller.
        /// </summary>
        void initializeMessages(IApplicationConfig applicationConfig, string msgFilesPath)
        {
            if (applicationConfig == null)
            {
                throw new FE_ErrorException(new Error(this._EC, 1, MessageErrorSeverity));
            }

            string fileExt = ".xml";
            string fileExt2 = ".csv";

            // Throws when the folder does not exist; the constructor's catch reports that failure.
            string[] messageFiles = Directory.GetFiles(msgFilesPath);

            if (messageFiles.Count() == 0)
            {
                throw new FE_ErrorException(new Error(this._EC, 2, MessageErrorSeverity));
            }

            //get language names
            foreach (string msgFile in messageFiles)
            {
                // This suffix check is case-sensitive, while the extension check further down
                // ignores case.
                if (msgFile.EndsWith(fileExt) || msgFile.EndsWith(fileExt2))
                {
                    // Filename = messages_en.xml
                    //extract language

                    String fileName = System.IO.Path.GetFileNameWithoutExtension(msgFile);
                    int posDelim = fileName.LastIndexOf("_");
                    // Example: messages_en.xml gives messages_en, the underscore sits at index 8,
                    // and removing the first 9 characters leaves en. A name without an underscore
                    // gives -1, so Remove(0, 0) keeps the whole name.
                    String countryCode = fileName.Remove(0, posDelim + 1);

                    Messages.Global.LanguageNames.Add(countryCode, msgFile);
                }
            }

            if (!applicationConfig.Entrys.Exists(e => e.Key == "Language"))
            {
                //try to set language to system language
                System.Globalization.CultureInfo currCult = System.Globalization.CultureInfo.InstalledUICulture;
                // On first run the language is taken from the installed UI culture's two-letter
                // name, for example de, and saved at once.
                applicationConfig.Entrys.Add(new Cyvofen.Core.ApplicationConfiguration.Entry("Language", currCult.TwoLetterISOLanguageName));
                applicationConfig.Save();
            }

            string lang = applicationConfig.Entrys.Find(e => e.Key == "Language").Value;

            // A stored language with no matching file falls back to en for this run only; the
            // stored entry is not changed.
            if (Messages.Global.LanguageNames.ContainsKey(lang))
            {
                Messages.Global.CountryCode = lang;
            }
            else
            {
                if (Messages.Global.LanguageNames.ContainsKey("en"))
                {
                    //default = lang => en
                    Messages.Global.CountryCode = "en";
                }
                else
                {
                    // Neither the stored language nor en has a file, so no messages can be loaded.
                    throw new FE_ErrorException(new Error(this._EC, 3, MessageErrorSeverity));
                }
            }
            //load message file
            String pathMessageFile = String.Empty;

            // The lookup always succeeds because CountryCode was only set to a key that the checks
            // above found.
            Messages.Global.LanguageNames.TryGetValue(Messages.Global.CountryCode, out pathMessageFile);

            FileStream fileStream = new FileStream(pathMessageFile, FileMode.Open, FileAccess.Read);
            // The extension decides the reader: XML files go to Add and CSV files to AddCSV, both
            // through the same open stream.
            if (System.IO.Path.GetExtension(pathMessageFile).Equals(fileExt, StringComparison.InvariantCultureIgnoreCase))
            {
                Messages.Global.Add(fileStream);
            }
            else if (System.IO.Path.GetExtension(pathMessageFile).Equals(fileExt2, StringComparison.InvariantCultureIgnoreCase))
            {
                Messages.Global.AddCSV(fileStream);
            }
            else
            {
                throw new FE_ErrorException(new Error(_EC, 2, MessageErrorSeverity));
            }

            fileStream.Close();
        }
    }
}
