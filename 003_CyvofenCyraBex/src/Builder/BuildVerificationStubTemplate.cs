/*
 * Test double for IBuildVerification whose members all throw NotImplementedException, except
 * Modul_VerificationProjectDataModul, which returns whatever the public Test_Modul_PDM field
 * holds. Tests subclass it and override only the virtual members they need.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

using Cyvofen.CyraBex.Modules;

namespace Cyvofen.CyraBex.Builder
{
    public class BuildVerificationStubTemplate : IBuildVerification
    {
        public VerificationProjectDataModul Test_Modul_PDM;

        public virtual void AddModules(List<IModul> modules)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not virtual, so a subclass cannot replace it and any access to it throws.
        /// </summary>
        public List<IBuildError> BuildErrors
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool CanUpload()
        {
            throw new NotImplementedException();
        }

        public virtual IModul[] GetModules()
        {
            throw new NotImplementedException();
        }

        public virtual void BlockUpload()
        {
            throw new NotImplementedException();
        }

        public virtual VerificationProjectDataModul Modul_VerificationProjectDataModul
        {
            get { return Test_Modul_PDM; }
        }
    }
}
