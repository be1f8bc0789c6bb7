/*
 * Names a list of IAppModulCallData entries; all behavior comes from List.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public class AppModuleCallList : List<IAppModulCallData>
    {
    }
}
