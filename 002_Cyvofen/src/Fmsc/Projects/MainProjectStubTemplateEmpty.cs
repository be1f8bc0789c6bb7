// Test base class: implements IMainProject on top of ProjectStubTemplateEmpty, every member virtual and throwing, in the form of
// 001's *StubTemplateEmpty classes; a test stub derives from it and overrides only what it needs.
using System;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Abstract, so it cannot be created directly; a test subclass overrides only what it needs,
    /// and every other member throws, except the getters, which return _Get. Events are declared
    /// and never raised.
    /// </summary>
    public abstract class MainProjectStubTemplateEmpty : ProjectStubTemplateEmpty, IMainProject
    {
        /// <summary>
        /// Getters a test hands in; GetMain, Get and GetCore all return it (null until set), as in
        /// CombinationProjectStubTemplateEmpty.
        /// </summary>
        public global::Cyvofen.Fmsc.Projects.Get.IProjectGetMain _Get;

        /// <summary>
        /// Not part of IMainProject; test stubs of main projects override it like that of
        /// ProjectStubTemplate.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.iBaseObject BaseCombination { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }

        #region Cyvofen.Fmsc.Projects.IMainProject Members
        public virtual void RemoveCombinationProject(global::Cyvofen.Fmsc.Projects.ICombinationProject combinationProject) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Fmsc.Projects.CombinationProject NewCombination(string combinationName) { throw new NotImplementedException(); }
        public virtual void ImportCombination(global::Cyvofen.Fmsc.Projects.ICombinationProject combinationPrj) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Fmsc.Projects.Get.IProjectGetMain GetMain { get { return _Get; } }
        public virtual global::Cyvofen.Fmsc.Modules.ProjectData.IProjectDataModul GetDataSetModul() { throw new NotImplementedException(); }
        public virtual bool ShowDemoOverlay { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        #endregion

        #region Cyvofen.Fmsc.Projects.Interfaces.IProjectWithVerification Members
        public virtual global::Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore VerificationCore { get { throw new NotImplementedException(); } }
        #endregion

        #region Cyvofen.Fmsc.Projects.iProject Members (the rest comes from ProjectStubTemplateEmpty)
        public override global::Cyvofen.Fmsc.Projects.Get.iProjectGet Get { get { return _Get; } }
        public override global::Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore { get { return _Get; } }
        #endregion

        #region Cyvofen.Core.Interfaces.ProjectInterfaces.IMainCore Members
        public virtual global::Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore { get { throw new NotImplementedException(); } }
        #endregion

        #region Cyvofen.Core.Interfaces.ProjectInterfaces.IHaveCombinations Members
        public virtual global::System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore> CombinationProjects { get { throw new NotImplementedException(); } }
        #endregion

        #region Cyvofen.Fmsc.Projects.Interfaces.IHaveVerificationMain Members
        public virtual global::Cyvofen.Core.Interfaces.VerificationProjectInterfaces.IVerificationMain VerificationProject { get { throw new NotImplementedException(); } }
        #endregion
    }
}
