/*
 * Implements IRulesCollection with two virtual properties whose getters and setters throw
 * NotImplementedException. A derived class must override whichever of DeviceRules and
 * AppModuleCategories it uses.
 */
using System;

namespace Cyvofen.Fmsc.Rules
{
    public class RulesCollectionStubTemplateEmpty : IRulesCollection
    {
        public virtual DeviceUsageRule[] DeviceRules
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

        public virtual ModuleCategory[] AppModuleCategories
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
    }
}
