/*
 * Adds port and text lists to the id item base, but both getters return null and RefreshPorts
 * throws. None of these members are virtual, so subclasses can only hide them.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public abstract class PassiveBaseContentStubTemplate : Id_ItemStubTemplate, iPassiveBaseContent
    {
        #region iPassiveBaseContent Members

        public List<iPassivePort> Ports
        {
            get { return null; }
        }

        public List<iPassiveText> Texts
        {
            get { return null; }
        }

        public void RefreshPorts()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
