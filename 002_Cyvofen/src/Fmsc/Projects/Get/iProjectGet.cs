/*
 * Bundles one project's query accessors behind a single Get entry point on top of the core get
 * interface. Each property hands out the lookup interface for one item kind.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für das Projekt.
    /// </summary>
    public interface iProjectGet : IProjectGetCore
    {
        /// <summary>
        /// Looks up raw project data entries by table and index or by binding.
        /// </summary>
        iProjectGetProjectDataItem ProjectDataItem { get; }

        iProjectGetPassiveCombinationInput PassiveCombinationInput { get; }

        iProjectGetPassiveCombinationOutput PassiveCombinationOutput { get; }

        iProjectGetActiveText ActiveText { get; }

        iProjectGetPassiveText PassiveText { get; }

        iProjectGetProjectObject ProjectObjectItem { get; }

        iProjectGetPassiveFlag PassiveFlag { get; }

        /// <summary>
        /// Queries active net segments by index, net, status, grid point or area.
        /// </summary>
        IProjectGetActiveNetSegment ActiveNetSegment { get; }
    }
}
