/*
 * Orders DataItems by CallPosition so that a call list runs in ascending call order. It accepts
 * PassiveAppModule and PassiveCombination items in any mix, and compares positions across the two
 * types as well as within each type. If A's position is lower it returns -1, if the positions are
 * equal it returns 0, and otherwise it returns 1.
 */
using System.Collections.Generic;

using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects
{
    public class CallPosition_Comparer : Comparer<DataItem>
    {
        #region IComparer Members

        /// <summary>
        /// A pair that includes any other type, or a null, matches none of the four branches and
        /// reaches the final return 1, so it is reported as greater whichever argument order is
        /// used.
        /// </summary>
        public override int Compare(DataItem projectAppModule_A, DataItem projectAppModule_B)
        {
            // Example: CallPosition 3 against 5 gives -1; 5 against 5 gives 0; 7 against 5 fails
            // both inner tests and falls through to return 1.
            if (projectAppModule_A is Data.Passive.PassiveAppModule && projectAppModule_B is Data.Passive.PassiveAppModule)
            {
                // Sortiert die Aufrufliste bei zwei AppModulen
                if (((Data.Passive.PassiveAppModule)projectAppModule_A).CallPosition < ((Data.Passive.PassiveAppModule)projectAppModule_B).CallPosition)
                {
                    return -1;
                }
                else if (((Data.Passive.PassiveAppModule)projectAppModule_A).CallPosition == ((Data.Passive.PassiveAppModule)projectAppModule_B).CallPosition)
                {
                    return 0;
                }
            }
            else if (projectAppModule_A is Data.Passive.PassiveAppModule && projectAppModule_B is Data.Passive.PassiveCombination)
            {
                // Sortiert die Aufrufliste bei einem AppModul und einer Kombination
                if (((Data.Passive.PassiveAppModule)projectAppModule_A).CallPosition < ((Data.Passive.PassiveCombination)projectAppModule_B).CallPosition)
                {
                    return -1;
                }
                else if (((Data.Passive.PassiveAppModule)projectAppModule_A).CallPosition == ((Data.Passive.PassiveCombination)projectAppModule_B).CallPosition)
                {
                    return 0;
                }
            }
            else if (projectAppModule_A is Data.Passive.PassiveCombination && projectAppModule_B is Data.Passive.PassiveAppModule)
            {
                 // Sortiert die Aufrufliste bei einer Kombination und einem AppModul
               if (((Data.Passive.PassiveCombination)projectAppModule_A).CallPosition < ((Data.Passive.PassiveAppModule)projectAppModule_B).CallPosition)
                {
                    return -1;
                }
                else if (((Data.Passive.PassiveCombination)projectAppModule_A).CallPosition == ((Data.Passive.PassiveAppModule)projectAppModule_B).CallPosition)
                {
                    return 0;
                }
            }
            else if (projectAppModule_A is Data.Passive.PassiveCombination && projectAppModule_B is Data.Passive.PassiveCombination)
            {
                // Sortiert die Aufrufliste bei zwei Kombinationen
                if (((Data.Passive.PassiveCombination)projectAppModule_A).CallPosition < ((Data.Passive.PassiveCombination)projectAppModule_B).CallPosition)
                {
                    return -1;
                }
                else if (((Data.Passive.PassiveCombination)projectAppModule_A).CallPosition == ((Data.Passive.PassiveCombination)projectAppModule_B).CallPosition)
                {
                    return 0;
                }
            }

            // Reached when A's position is higher than B's, or when the types match none of the
            // four cases.
            return 1;
        }

        #endregion
    }
}
