/*
 * Collects the modules for a verification build and decides whether the result may be uploaded.
 * AddModules filters and rewrites the incoming modules into a private list, keeps the module
 * numbered 116 as a VerificationProjectDataModul, and makes sure an ErrorModule closes the list.
 * GetModules hands out that list as a new array. CanUpload reads the same list together with a
 * flag that BlockUpload sets and nothing here clears.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.CyraBex.Modules;

namespace Cyvofen.CyraBex.Builder
{
    public class BuildVerification:IBuildVerification
    {
        /// <summary>
        /// Error definitions come from an embedded XML resource. The 215 given here reappears in
        /// the tests' expected new Error(1,1,215).
        /// </summary>
        ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Oblatra.ErrTxt_CyraBex.xml"), "CyraBex", 215);
        List<IModul> _ModuleList = new List<IModul>();
        bool _UploadIsBlocked=false;
        #region Public
        public VerificationProjectDataModul Modul_VerificationProjectDataModul
        {
            get;
            private set;
        }

        /// <summary>
        /// Never assigned in this class, so it stays null until a caller sets it.
        /// </summary>
        public List<IBuildError> BuildErrors
        {
            get;
            set;
        }
        
        public void AddModules(List<IModul> modules)
        {
            foreach (IModul modul in modules)
            {
                // Duplicates are checked against modules already stored, including those from
                // earlier calls, and number 105 is exempt. Since 105 and 113 are never stored from
                // input, they can repeat freely. Example: a second call that passes 499 again
                // throws error 1,1.
                if (_ModuleList.Any(m => ((m.ModulNumber == modul.ModulNumber) && (modul.ModulNumber != 105))))
                {
                    throw new FE_ErrorException(new Error(_EC, 1, 1));
                }
                // A 116 module is always stored as a VerificationProjectDataModul. A plain module
                // is rebuilt from its BinData, and an instance of the right type is kept as it is.
                if (modul.ModulNumber == 116)
                {
                    if (!(modul is VerificationProjectDataModul))
                    {
                        Modul_VerificationProjectDataModul = new VerificationProjectDataModul(modul.BinData);
                    }
                    else
                    {
                        Modul_VerificationProjectDataModul = modul as VerificationProjectDataModul;
                    }
                    
                    Modul_VerificationProjectDataModul.CPU1 = false;
                    Modul_VerificationProjectDataModul.CPU2 = true;
                    _ModuleList.Add(Modul_VerificationProjectDataModul);
                }
                else
                {
                    // Incoming 105 and 113 modules are dropped. Every module that is stored gets
                    // CPU1 cleared and CPU2 set.
                    if ((modul.ModulNumber != 105) && (modul.ModulNumber != 113))
                    {
                        modul.CPU1 = false;
                        modul.CPU2 = true;
                        _ModuleList.Add(modul);
                    }
                }
            }
            // An ErrorModule is appended only when none is stored yet, so on the first call it
            // lands last and is a new empty instance, never one that was passed in.
            if(_ModuleList.Any(m=>m.ModulNumber==105)==false)
            {
                ErrorModule errMod = new ErrorModule();
                errMod.CPU1 = false;
                errMod.CPU2 = true;
                _ModuleList.Add(errMod);
            }
            
        }

        public void BlockUpload()
        {
            _UploadIsBlocked = true;
        }

        public bool CanUpload()
        {
            // True only when a 118 module is stored and BlockUpload was never called. Before any
            // AddModules call it returns false.
            if (_ModuleList.Any(m=>m.ModulNumber==118) && _UploadIsBlocked==false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public IModul[] GetModules()
        {
            return _ModuleList.ToArray();
        }

        #endregion
    }
}
