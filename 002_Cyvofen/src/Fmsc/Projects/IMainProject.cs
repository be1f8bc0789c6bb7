/*
 * A main project combines verification, update, disposal and combination handling: it creates,
 * imports and removes combination projects, exposes its getters and project data module, and
 * toggles a demo overlay.
 */
using System;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Modules.ProjectData;

namespace Cyvofen.Fmsc.Projects
{
    public interface IMainProject : IProjectWithVerification, iProject, iUpdateData, IDisposable, IMainCore, IProjectCore, IHaveCombinations, IHaveVerificationMain
    {
        void RemoveCombinationProject(ICombinationProject combinationProject);
        CombinationProject NewCombination(string combinationName);
        void ImportCombination(ICombinationProject combinationPrj);
        IProjectGetMain GetMain { get; }
        IProjectDataModul GetDataSetModul();

        bool ShowDemoOverlay { get; set; }
    }
}
