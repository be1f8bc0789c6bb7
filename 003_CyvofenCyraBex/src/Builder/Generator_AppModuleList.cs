/*
 * Builds the verification list of application modules. It walks the passive app modules of the
 * main project and then those of each combination project, resolving every one through the main
 * project's BaseObjectProvider. For each distinct ModuleNumber it generates one IModul into
 * buildmodules. It returns an AppModuleCallList that pairs each module number with the order in
 * which it was first seen. Generate runs through a replaceable static delegate, so tests can
 * substitute the whole implementation.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
	/// <summary>
	/// Generiert die AppModuleList im Verification Modul
	/// </summary>
	/// 
	public static class Generator_AppModuleList
	{
    //--------------------------------------------------
    #region Support Override
    public delegate AppModuleCallList Generate_AppModuleListDelegate(IMainCore prj, ObservableCollection<IModul> buildmodules,BuildJobProgressChanged sendJobProgress);
    /// <summary>
    /// A static field shared by every caller; it starts as processGenerate and keeps any override
    /// until OverrideGenerateImplementation is called again.
    /// </summary>
    static Generate_AppModuleListDelegate _GenerateDelegate = processGenerate;
    /// <summary>
    /// Ermöglicht es im UnitTest verschiedene Implementierungen für GenerateAppModuleList zu übergeben
    /// </summary>
    /// <param name="generateDelegate">Die zu verwendende Implementierung</param>
    public static void OverrideGenerateImplementation(Generate_AppModuleListDelegate generateDelegate)
    {
        // There is no null check; after passing null, the next Generate call throws a
        // NullReferenceException when invoking the delegate.
        _GenerateDelegate = generateDelegate;
    }
    #endregion
    //--------------------------------------------------
    public static AppModuleCallList Generate(IMainCore prj,ObservableCollection<IModul> buildmodules,BuildJobProgressChanged sendJobProgress)
    {
        return _GenerateDelegate(prj,buildmodules,sendJobProgress);
    }
    //--------------------------------------------------
    private static AppModuleCallList processGenerate (IMainCore prj,ObservableCollection<IModul> buildmodules,BuildJobProgressChanged sendJobProgress)
    {
        // Maps ModuleNumber to call number, where the call number counts the distinct numbers seen
        // before it; for example, numbers 7, 3, 7, 5 give 7→0, 3→1, 5→2.
        Dictionary<int, int> Modularray = new Dictionary<int, int>();

        int anz_Application_Modules = 0;
        // Counts every processed app module, duplicates included, and drives only the progress
        // percentage.
        int Appobjektcounterzahl = 0;

        List<IPassiveAppModule> ModulList = prj.GetCore.PassiveAppModul.All();

        foreach (IPassiveAppModule appModul in ModulList)
        {
            // The direct cast throws InvalidCastException if the object found for the id is not an
            // IBaseAppModule.
            IBaseAppModule thisModul = (IBaseAppModule)prj.BaseObjectProvider.Find(appModul.Id);
            // Only the first module carrying a given number generates an IModul; later modules
            // with the same number are counted for progress but add nothing.
            if (!Modularray.ContainsKey(thisModul.ModuleNumber))
            {
                IModul Modul = thisModul.GenerateModul();
                buildmodules.Add(Modul);
                Modularray.Add(thisModul.ModuleNumber, anz_Application_Modules);
                anz_Application_Modules++;
            }
            Appobjektcounterzahl++;

            if (sendJobProgress != null)
            {
                // The float division comes before the multiplication so the integer ratio does not
                // truncate to zero; for example, the 3rd of 4 modules reports 75.
                sendJobProgress((int)((float)(Appobjektcounterzahl) / ModulList.Count * 100), "Verarbeiten von Applikationsmodul Nr " + thisModul.ModuleNumber);
            }
        }

        // The cast requires prj to also implement IHaveCombinations, or it throws
        // InvalidCastException.
        foreach (ICombinationCore Combination in ((IHaveCombinations)prj).CombinationProjects)
        {
            ModulList = Combination.GetCore.PassiveAppModul.All();
            foreach (IPassiveAppModule appModul in ModulList)
            {
                // Ids from a combination are still resolved through the main project's provider,
                // so they must be known there.
                IBaseAppModule thisModul = (IBaseAppModule)prj.BaseObjectProvider.Find(appModul.Id);
                if (!Modularray.ContainsKey(thisModul.ModuleNumber))
                {
                    IModul Modul = thisModul.GenerateModul();
                    buildmodules.Add(Modul);
                    Modularray.Add(thisModul.ModuleNumber,anz_Application_Modules);
                    anz_Application_Modules++;
                }
                Appobjektcounterzahl++;
                if (sendJobProgress != null)
                {
                    sendJobProgress((int)((float)(Appobjektcounterzahl) / ModulList.Count * 100), "Verarbeiten von Applikationsmodul Nr " + thisModul.ModuleNumber);
                }
            }
        }

        AppModuleCallList appModuleCallList = new AppModuleCallList();
        // Produces one entry per distinct module number, whose CallNumber is that module's 0-based
        // position among the modules this call appended to buildmodules.
        foreach (KeyValuePair<int, int> calldata in Modularray)
        {
            appModuleCallList.Add(new AppModulCallData(calldata.Key, calldata.Value));
        }
        return appModuleCallList;
    }

	}

	/// <summary>
	/// An immutable pair with private setters, so the module and call numbers are fixed by the
	/// constructor.
	/// </summary>
	public class AppModulCallData : IAppModulCallData
	{
		public AppModulCallData (int ModulNumber, int CallNumber)
		{
			this.ModulNumber = ModulNumber;
			this.CallNumber = CallNumber;
		}
		public int ModulNumber{get;private set;}
		public int CallNumber{get;private set;}

        #region interne UnitTests
        /// <summary>
        /// Nested inside the class it tests, and checks with two value pairs that the constructor
        /// stores both numbers without swapping them.
        /// </summary>
        [NUnit.Framework.TestFixture]
		class Test_AppModulCallData
		{
            [NUnit.Framework.Test]
            public void Test_AppModulCallData_ok()
            {
                 AppModulCallData x = new AppModulCallData(10,4);
                 NUnit.Framework.Assert.AreEqual(x.ModulNumber, 10,"ModulNumber wurde nicht übernommen");
                 NUnit.Framework.Assert.AreEqual(x.CallNumber, 4,"CallNumber wurde nicht übernommen");

                x = new AppModulCallData(1, 9);
                NUnit.Framework.Assert.AreEqual(x.ModulNumber, 1, "ModulNumber wurde nicht übernommen");
                NUnit.Framework.Assert.AreEqual(x.CallNumber, 9, "CallNumber wurde nicht übernommen");
            }
        }

        #endregion
    }


}
