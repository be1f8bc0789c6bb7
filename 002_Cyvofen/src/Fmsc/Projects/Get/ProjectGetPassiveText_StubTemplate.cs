using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Test double for the passive-text lookup: ByBinding returns two texts bound to the asked
    /// item, "Cyvofen_Id_Text_OneForPort" and "Cyvofen_Id_Text_TwoForPort" in that order; every
    /// other member throws NotImplementedException until a derived class overrides it.
    /// </summary>
    public class ProjectGetPassiveText_StubTemplate : iProjectGetPassiveText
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
            var texts = new List<iPassiveText>();
            foreach (string id in new string[] { "Cyvofen_Id_Text_OneForPort", "Cyvofen_Id_Text_TwoForPort" })
            {
                texts.Add(new PassiveText() { ID = id, BindTableName = bindTableName, BindIndex = bindIndex });
            }
            return texts;
        }

        public virtual iPassiveText ByBindingAndMessageId(string bindTableName, int bindIndex, string messageId)
        {
            throw new System.NotImplementedException();
        }
    }
}
