using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Test base for the passive-text lookup: every member throws NotImplementedException until a
    /// derived class overrides it.
    /// </summary>
    public abstract class ProjectGetPassiveText_StubTemplateEmpty : iProjectGetPassiveText
    {
        public virtual iPassiveText ByIndex(int index)
        {
            throw new System.NotImplementedException();
        }

        public virtual List<iPassiveText> All()
        {
            throw new System.NotImplementedException();
        }

        public virtual List<iPassiveText> ByBinding(string bindTableName, int bindIndex)
        {
            throw new System.NotImplementedException();
        }

        public virtual iPassiveText ByBindingAndMessageId(string bindTableName, int bindIndex, string messageId)
        {
            throw new System.NotImplementedException();
        }
    }
}
