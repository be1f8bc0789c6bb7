/*
 * Test stubs for the ProjectFolder fixture, covering build verification, project resources and
 * hash confirmation. Each stub overrides only what the tests use and takes its values from public
 * Test_ fields, so the test decides what ProjectFolder sees.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.CyraBex.Builder;
using System.Windows;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        public partial class Test_ProjectFolder
        {

            partial class BuildVerificationStub : BuildVerificationStubTemplate
            {
                //this behaviour is from ProjectFolder and can be overwritten for testing purposes
                public override CyraBex.Modules.VerificationProjectDataModul Modul_VerificationProjectDataModul
                {
                    get
                    {
                        // An explicitly set Test_Modul_PDM takes priority. Otherwise the first
                        // VerificationProjectDataModul in Test_GetModules_Return is used, and the
                        // result is null when there is none.
                        return (Test_Modul_PDM != null) ? Test_Modul_PDM : Test_GetModules_Return.FirstOrDefault(m => m is CyraBex.Modules.VerificationProjectDataModul) as CyraBex.Modules.VerificationProjectDataModul;
                    }
                }
            }

            class ProjectResourcesStub : ProjectResourcesStubTemplate
            {
                /// <summary>
                /// ProjectResourceChangedEvent
                /// </summary>
                public override event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;

                public override ResourceStatus GetResourceStatus
                {
                    get { return Test_ResourceStatus; }
                }
                /// <summary>
                /// Holds the enum's zero value until a test assigns a status.
                /// </summary>
                public ResourceStatus Test_ResourceStatus = default(ResourceStatus);
            }

            class ShowAndConfirmHashViewStub : HashAnzeigeStubTemplateEmpty
            {
                public bool isShowCalled;
                public override void Showdialog()
                {
                    // Only records that the dialog was requested, so tests can assert on it
                    // without opening a window.
                    isShowCalled = true;
                }
            }

            class ShowAndConfirmHashStub : ShowAndConfirmHashTemplateEmpty
            {

            }
        }
    }
}
