using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Rules;
using Cyvofen.FMSCStudio;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The program as a full key starts it, for the tests that drive the project model: the catalogue is loaded
    /// once from the built program (004's output folder: ZalraTix.exe.config and data\) the way SplashScreen
    /// loads it, and each ProjectFolder is created as FMSCStudioWindow creates it, with a stand-in for the dialogs alone.
    /// </summary>
    internal static class ProgramSession
    {
        public static readonly string ProgramFolder;
        public static readonly BaseObjectProvider Main, Combination, Simulator;
        public static readonly BaseLayout Layout;

        static ProgramSession()
        {
            // tests/bin/<configuration>/<framework> -> 004_CyvofenFMSCStudio/bin/<configuration>/<framework>
            string testFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            ProgramFolder = Path.Combine(SourceTree.Root, "004_CyvofenFMSCStudio", testFolder.Substring(Path.Combine(SourceTree.Root, "tests").Length + 1));

            // settings, the user configuration (a copy, as the start copies it) and the messages
            Messages.Global = new Messages();
            Log.Global = new Log(LoggingLevel.APP_FLOW);
            string config = Path.GetTempFileName();
            File.Copy(setting("editableConfig"), config, true);
            ApplicationConfig.Load(config);
            Messages.Global.CountryCode = "en";
            using (FileStream fs = File.OpenRead(Path.Combine(setting("PathMessages"), "Messages_en.csv")))
                Messages.Global.AddCSV(fs);

            string cc = Messages.Global.CountryCode;
            RulesCollection rulesMain = rules("pathRules");
            Main = new BaseObjectProvider(Messages.Global, rulesMain);
            Combination = new BaseObjectProvider(Messages.Global, rulesMain);
            Simulator = new BaseObjectProvider(Messages.Global, rules("pathRulesSimulator"));
            Layout = new BaseLayout(FileContainer.Open(setting("fileLayout1")), cc);
            foreach (IBaseAppModule module in new AppModuleLoader().Load(setting("pathAppModule"), cc))
                foreach (BaseObjectProvider provider in new[] { Main, Combination, Simulator })
                    provider.Add((iBaseObject)module);
            BaseCombination combination = new BaseCombination(FileContainer.Open(setting("fileCombination")), cc);
            Main.Add(combination);
            Combination.Add(combination);
            DeviceLoader devices = new DeviceLoader();
            foreach (BaseObjectProvider provider in new[] { Main, Simulator })
            {
                foreach (iBaseDeviceMaster master in devices.LoadMaster(setting(provider == Main ? "pathMasterDevice" : "pathSimulatorMasterDevice"), cc))
                    provider.Add((iBaseObject)master);
                foreach (IBaseDevice device in devices.Load(setting(provider == Main ? "pathDevice" : "pathSimulatorDevice"), cc))
                    provider.Add((iBaseObject)device);
            }
            Main.Add(new BaseFlag(FileContainer.Open(setting("fileFlag")), cc));
            AccessManagement.Create();
            BaseObjectLoader<BaseCombinationInput> inputs = new BaseObjectLoader<BaseCombinationInput>();
            inputs.Load(setting("pathCombinationInput"), setting("fileCombinationInput", false), cc);
            BaseObjectLoader<BaseCombinationOutput> outputs = new BaseObjectLoader<BaseCombinationOutput>();
            outputs.Load(setting("pathCombinationOutput"), setting("fileCombinationOutput", false), cc);
            foreach (iBaseObject obj in inputs.BaseObjectList.Cast<iBaseObject>().Concat(outputs.BaseObjectList.Cast<iBaseObject>()))
                Combination.Add(obj);
            Main.NewMasterDeviceSet(-1);
        }

        /// <summary>An appSetting of ZalraTix.exe.config; a path is taken below the program folder.</summary>
        private static string setting(string key, bool isPath = true)
        {
            string value = XDocument.Load(Path.Combine(ProgramFolder, "ZalraTix.exe.config")).Root.Element("appSettings")
                .Elements("add").Single(e => (string)e.Attribute("key") == key).Attribute("value").Value;
            return isPath ? Path.Combine(ProgramFolder, value.Replace('\\', '/')) : value;
        }

        private static RulesCollection rules(string key)
        {
            using (FileStream fs = File.OpenRead(setting(key)))
                return RulesCollection.ReadStream(fs);
        }

        /// <summary>The ProjectFolder of FMSCStudioWindow for a full key, with the given dialogs or the program's own dialog stub.</summary>
        public static ProjectFolder NewProjectFolder(IDialogService dialogs = null)
        {
            return new ProjectFolder(Main, Combination, Simulator, Layout, Log.Global, new Size(10, 10), false,
                dialogs ?? new DialogServiceStub(), new FileStreamWrap());
        }

        /// <summary>The shipped master added to the project, as a drop of the device list adds it.</summary>
        public static PassiveDevice AddMaster(IMainProject project)
        {
            PassiveDevice master = new PassiveDevice(Main.AllBaseObjects.OfType<iBaseDeviceMaster>().Cast<iBaseObject>().First());
            project.Update(master);
            return master;
        }

        /// <summary>A group of the device configuration ("A" or "B"), as InputControl opens it: new inputs and encoder/counter.</summary>
        public static IInputGroup OpenInputGroup(PassiveDevice device, string group)
        {
            return (IInputGroup)Activator.CreateInstance(typeof(InputControl).Assembly.GetType(typeof(InputControl).Namespace + ".DeviceConfigGroup"),
                device.Id + "+Inputs+" + group, device, new Cyvofen.Core.MVVM.DialogService());
        }

        /// <summary>
        /// ActiveViewControl.connect: the connectors whose ids end so are joined if allowed one way or the other,
        /// then routed; the refusal's message, or null.
        /// </summary>
        public static string Connect(iProject project, string startEnd, string targetEnd)
        {
            return Connect(project, project.Get.ActiveConnector.All().Single(c => c.Id.EndsWith(startEnd)),
                project.Get.ActiveConnector.All().Single(c => c.Id.EndsWith(targetEnd)));
        }

        /// <summary>ActiveViewControl.connect on the two connectors given.</summary>
        public static string Connect(iProject project, iActiveConnector start, iActiveConnector target)
        {
            string message;
            if (!LogicDecision.IsConnectionAllowed(start, target, out message) && !LogicDecision.IsConnectionAllowed(target, start, out message))
                return message;
            project.NewRoute(start.Position, start.Net, target.Position, target.Net);
            project.StartRouter();
            WaitForRouter(project);
            return null;
        }

        /// <summary>Waits until the router has handed back its routes (through the thread's SynchronizationContext).</summary>
        public static void WaitForRouter(iProject project)
        {
            for (int i = 0; i < 1000 && project.RouterRunning; i++)
                Thread.Sleep(10);
            Assert.IsFalse(project.RouterRunning, "the router did not finish");
        }
    }
}
