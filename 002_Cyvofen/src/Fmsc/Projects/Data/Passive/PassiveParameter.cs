/*
 * Passive content built only from loaded data elements and a project; it adds no columns,
 * properties or update steps of its own.
 */
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    public class PassiveParameter : PassiveBaseContent
    {
        public PassiveParameter(DataItemElement[] initElements, Project correspondingProject)
            : base(initElements, correspondingProject, typeof(DataItemElement))
        {
                       
        }
    }
}
