/*
 * Builds the list of application modules for a build and pairs each distinct module number with a
 * sequential call number. Generate forwards to a replaceable static delegate, which defaults to
 * processGenerate. processGenerate first walks the passive app modules of the project, then those
 * of each combination project, resolving every entry through the project's base object provider. A
 * module number seen for the first time has its module generated and appended to the caller's
 * buildmodules collection. The resulting AppModuleCallList is built from the number-to-call
 * dictionary collected along the way.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Build
{
    public static class Generator_AppModuleList
    {
        public delegate AppModuleCallList Generate_AppModuleListDelegate(IProjectCore prj, ObservableCollection<IModul> buildmodules, BuildJobProgressChanged sendJobProgress);
        /// <summary>
        /// This static field is shared by all callers, so a delegate passed to
        /// OverrideGenerateImplementation replaces processGenerate for every later Generate call.
        /// </summary>
        private static Generate_AppModuleListDelegate _GenerateDelegate =new Generate_AppModuleListDelegate(processGenerate);
        public static void OverrideGenerateImplementation(Generate_AppModuleListDelegate generateDelegate) { _GenerateDelegate = generateDelegate; }
        public static AppModuleCallList Generate(IProjectCore prj, ObservableCollection<IModul> buildmodules, BuildJobProgressChanged sendJobProgress)
        {
            return _GenerateDelegate(prj, buildmodules, sendJobProgress);
        }

        private static AppModuleCallList processGenerate(IProjectCore prj, ObservableCollection<IModul> buildmodules, BuildJobProgressChanged sendJobProgress)
        {
            // modulliste bilden
            Dictionary<int, int> ApplModulesDic = new Dictionary<int, int>();
            int aggi = 0;
            // CallData is the next call number to hand out; it only advances when a new module
            // number is added, so it always equals the number of distinct modules found so far.
            int CallData = 0;

            List<IPassiveAppModule> notifyModules;

            IBaseAppModule data;
            IModul modul ;

            notifyModules = prj.GetCore.PassiveAppModul.All();


            // --- alle Module vom akutellem projekt
            foreach (IPassiveAppModule ModulPositionData in notifyModules)
            {
                data = (IBaseAppModule)(prj.BaseObjectProvider.Find(ModulPositionData.Id));
                // Duplicate module numbers are skipped. For example, numbers 5, 3, 5, 7 yield 5→0,
                // 3→1, 7→2, and only three modules are added to buildmodules.
                if (!ApplModulesDic.ContainsKey(data.ModuleNumber))
                {
                    modul = data.GenerateModul();
                    buildmodules.Add(modul);
                    ApplModulesDic.Add(data.ModuleNumber, CallData);
                    CallData++;
                }
                // aggi counts every entry, duplicates included, and keeps counting across the main
                // project and all combination projects.
                aggi++;
                if (sendJobProgress != null)
                    sendJobProgress((int)(aggi / (float)notifyModules.Count * 100F), "Verarbeiten von Applikationsmodul Nr " + data.ModuleNumber);
            }

            // --- alle Module der Ferne
            if (prj is IHaveCombinations)
            {
                // Combination modules go into the same dictionary, so a module number already used
                // by the main project is not generated again, and new numbers continue the call
                // numbering where the main project stopped.
                foreach (ICombinationCore cp in (prj as IHaveCombinations).CombinationProjects)
                {
                    notifyModules = cp.GetCore.PassiveAppModul.All();

                    foreach (IPassiveAppModule ModulPositionData in notifyModules)
                    {
                        data = (IBaseAppModule)(prj.BaseObjectProvider.Find(ModulPositionData.Id));
                        if (!ApplModulesDic.ContainsKey(data.ModuleNumber))
                        {
                            modul = data.GenerateModul();
                            buildmodules.Add(modul);
                            ApplModulesDic.Add(data.ModuleNumber, CallData);
                            CallData++;
                        }
                        aggi++;
                        if (sendJobProgress != null)
                            sendJobProgress((int)(aggi / (float)notifyModules.Count * 100F), "Verarbeiten von Applikationsmodul Nr " + data.ModuleNumber);
                    }
                }
            }

            AppModuleCallList AppModulCallList = new AppModuleCallList();

            // Each dictionary entry becomes one AppModulCallData of module number and call number.
            foreach (KeyValuePair<int, int> item in ApplModulesDic)
            {
                AppModulCallList.Add(new AppModulCallData(item.Key, item.Value));
            }

            return AppModulCallList;
        }
    }




    /// <summary>
    /// An immutable pair of module number and call number; both properties are set only in the
    /// constructor.
    /// </summary>
    public class AppModulCallData : IAppModulCallData
    {
        public AppModulCallData(int ModulNumber, int CallNumber)
        {
            this.ModulNumber = ModulNumber;
            this.CallNumber = CallNumber;
        }

        #region IAppModulCallData Member

        public int ModulNumber { get; private set; }
        public int CallNumber { get; private set; }

        #endregion

        [NUnit.Framework.TestFixture]
        class Test_AppModulCallData
        {
            [NUnit.Framework.Test]
            public void Test_AppModulCallData_ok()
            {
                AppModulCallData _SC = new AppModulCallData(10, 4);
                NUnit.Framework.Assert.AreEqual(_SC.ModulNumber, 10, "ModulNumber wurde nicht übernommen");
                NUnit.Framework.Assert.AreEqual(_SC.CallNumber, 4, "CallNumber wurde nicht übernommen");
                _SC = new AppModulCallData(1, 9);
                NUnit.Framework.Assert.AreEqual(_SC.ModulNumber, 1, "ModulNumber wurde nicht übernommen");
                NUnit.Framework.Assert.AreEqual(_SC.CallNumber, 9, "CallNumber wurde nicht übernommen");
            }

        }
    }
}
