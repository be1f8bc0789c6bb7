/*
 * Merges incoming modules into a persistent module list, hashing the binary data of selected
 * module numbers into a project identity and checking it against any supplied one. AddModules
 * first gathers bytes from modules already in the list and drops their 105 and 106 entries, then
 * walks the incoming list, wrapping raw modules of known numbers in their typed classes, adding
 * them with fixed CPU flags and appending hashed bytes in arrival order. The SHA-1 of those bytes
 * becomes the project id module, followed by an ErrorModule. The typed properties expose the kept
 * modules, and CanUpload depends on a 103 module plus the BlockUpload flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.InitData;


namespace Cyvofen.Fmsc.Build
{
    public class BuildMain : IBuildMain, IBuild
    {
        /// <summary>
        /// Static field initializers run before instance construction, so errStream is already
        /// loaded when this config is built.
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 214);

        /// <summary>
        /// Kept across AddModules calls, so each call starts from what earlier calls added.
        /// </summary>
        private IList<IModul> _Module = new List<IModul>();
        /// <summary>
        /// Starts as a fresh instance, so Modul_PasswortSchutz returns an object even before any
        /// 100 module arrives.
        /// </summary>
        private PasswortSchutzModul _PasswortSchutzModul = new PasswortSchutzModul();
        private ProjectDataModul _ProjectDataModul;
        private IInitDataModul _Modul_InitData;
        private ProjectIdModule _ProjectIdModule;
        private IProjectNameModule _Modul_ProjectName;
        private ProjectVersionModul _ProjectVersionModule;
        /// <summary>
        /// Set only by BlockUpload and never cleared here.
        /// </summary>
        private bool _UploadIsBlocked;
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region IBuild Members

        public void AddModules(List<IModul> modules)
        {
            ProjectIdModule modul_ProjectID = null;
            // Bytes are appended in order, existing modules first and then incoming ones, so
            // reordering modules changes the computed hash.
            List<byte> projectBinData = new List<byte>();

            // Existing 105 and 106 modules are collected here and removed afterwards, so incoming
            // modules of those numbers replace them instead of tripping the duplicate check.
            List<IModul> _DefaultUserView = new List<IModul>();

            foreach (IModul imodul in _Module)
            {
                // Existing 120 modules contribute their bytes here regardless of project version.
                if (imodul.ModulNumber >= 500 ||
                    (imodul.ModulNumber >= 301 && imodul.ModulNumber <= 316) ||
                    imodul.ModulNumber == 115 ||
                    imodul.ModulNumber == 100 ||
                    imodul.ModulNumber == 107 ||
                    imodul.ModulNumber == 103 ||
                    imodul.ModulNumber == 104 ||
                    imodul.ModulNumber == 120)
                {
                    projectBinData.AddRange(imodul.BinData);
                }
                else if (imodul.ModulNumber == 105 || imodul.ModulNumber == 106)
                {
                    _DefaultUserView.Add(imodul);
                }
            }

            // Removal happens in a second loop because changing _Module while enumerating it would
            // throw.
            foreach (IModul modul in _DefaultUserView)
            {
                _Module.Remove(modul);
            }

            foreach (IModul modul in modules)
            {
                // _Module grows inside this loop, so two incoming modules with the same number
                // also collide; 105 is exempt because it is never added. A throw leaves earlier
                // additions and the removals above in place.
                if (_Module.Any(m => m.ModulNumber == modul.ModulNumber) &&
                    modul.ModulNumber != 105)
                {
                    throw new FE_ErrorException(new Error(_EC, 1, 1));
                }

                // These numbers are added as they are and always hashed.
                if (modul.ModulNumber >= 500 ||
                    (modul.ModulNumber >= 301 && modul.ModulNumber <= 316) ||
                    modul.ModulNumber == 103)
                {
                    addModuleMitRichtigenCpuMerkern(_Module, modul);
                    projectBinData.AddRange(modul.BinData);
                }
                else if (modul.ModulNumber == 107)
                {
                    // Typed modules are kept as given; otherwise the raw BinData is wrapped in the
                    // concrete class, and the wrapper's BinData is what gets hashed.
                    if (modul is IProjectNameModule)
                    {
                        addModuleMitRichtigenCpuMerkern(_Module, modul);
                        this._Modul_ProjectName = (IProjectNameModule)modul;
                    }
                    else
                    {
                        this._Modul_ProjectName = new ProjectNameModule(modul.BinData);
                        addModuleMitRichtigenCpuMerkern(_Module, this._Modul_ProjectName);
                    }
                    projectBinData.AddRange(this._Modul_ProjectName.BinData);
                }
                else if (modul.ModulNumber == 104)
                {
                    if (modul is IInitDataModul)
                    {
                        addModuleMitRichtigenCpuMerkern(_Module, modul);
                        this._Modul_InitData = (IInitDataModul)modul;
                    }
                    else
                    {
                        this._Modul_InitData = new InitDataModul(modul.BinData);
                        addModuleMitRichtigenCpuMerkern(_Module, this._Modul_InitData);
                    }
                    // Cast to IModul to read BinData through the module interface.
                    projectBinData.AddRange(((IModul)this._Modul_InitData).BinData);
                }
                else if (modul.ModulNumber == 120)
                {
                    if (modul is ProjectVersionModul)
                    {
                        addModuleMitRichtigenCpuMerkern(_Module, modul);
                        _ProjectVersionModule = (ProjectVersionModul)modul;
                    }
                    else
                    {
                        _ProjectVersionModule = new ProjectVersionModul(modul.BinData);
                        addModuleMitRichtigenCpuMerkern(_Module, _ProjectVersionModule);
                    }
                    // Only the incoming module's own BinData is hashed, and only above version 2:
                    // version 2 adds nothing, version 3 adds the bytes.
                    if (_ProjectVersionModule.ProjectVersion > 2)
                    {
                        projectBinData.AddRange(modul.BinData);
                    }
                }
                else if (modul.ModulNumber == 115)
                {
                    if (modul is ProjectDataModul)
                    {
                        addModuleMitRichtigenCpuMerkern(_Module, modul);
                        projectBinData.AddRange(modul.BinData);
                        _ProjectDataModul = (ProjectDataModul)modul;
                    }
                    else
                    {
                        ProjectDataModul projectDataModul = new ProjectDataModul(modul.BinData);
                        addModuleMitRichtigenCpuMerkern(_Module, projectDataModul);
                        projectBinData.AddRange(projectDataModul.BinData);
                        _ProjectDataModul = projectDataModul;
                    }
                }
                else if (modul.ModulNumber == 100)
                {
                    if (modul is PasswortSchutzModul)
                    {
                        addModuleMitRichtigenCpuMerkern(_Module, modul);
                        projectBinData.AddRange(modul.BinData);
                        _PasswortSchutzModul = (PasswortSchutzModul)modul;
                    }
                    else
                    {
                        PasswortSchutzModul passwortSchutzModul = new PasswortSchutzModul(modul.BinData);
                        addModuleMitRichtigenCpuMerkern(_Module, passwortSchutzModul);
                        projectBinData.AddRange(passwortSchutzModul.BinData);
                        _PasswortSchutzModul = passwortSchutzModul;
                    }
                }
                else if (modul.ModulNumber == 106)
                {
                    // Held aside rather than added, since it is the expected hash checked after
                    // the loop; a later 106 overwrites an earlier one.
                    if (modul is ProjectIdModule)
                    {
                        modul_ProjectID = (ProjectIdModule)modul;
                    }
                    else
                    {
                        modul_ProjectID = new ProjectIdModule(modul.BinData, ProjectIdModule.SourceType.BinaryData);
                    }
                }
                else if (modul.ModulNumber != 113 && modul.ModulNumber != 105)
                {
                    addModuleMitRichtigenCpuMerkern(_Module, modul);
                }
            }

            // SHA-1 yields 20 bytes over the concatenated data, matching the loop bound below.
            ProjectIdModule modul_ProjectID_neu = new ProjectIdModule(new SHA1Managed().ComputeHash(projectBinData.ToArray()), ProjectIdModule.SourceType.ProjectHash);

            // Prüfen ob Modul.ProjectID schon vorhanden ist
            if (modul_ProjectID != null)
            {
                // Indexing requires the supplied ProjectHash to hold at least 20 bytes.
                for (int i = 0; i < 20; i++)
                {
                    if (modul_ProjectID_neu.ProjectHash[i] != modul_ProjectID.ProjectHash[i])
                    {
                        // On the first differing byte the computed id and an ErrorModule are still
                        // appended before throwing, so Modul_ProjectID reflects the recalculated
                        // hash.
                        addModuleMitRichtigenCpuMerkern(_Module, modul_ProjectID_neu);
                        _ProjectIdModule = modul_ProjectID_neu;
                        addModuleMitRichtigenCpuMerkern(_Module, new ErrorModule());
                        throw new FE_ErrorException(new Error(_EC, 2, 1));
                    }
                }
                // All 20 bytes matched, so the supplied module is kept.
                addModuleMitRichtigenCpuMerkern(_Module, modul_ProjectID);
                _ProjectIdModule = modul_ProjectID;
            }
            else
            {
                addModuleMitRichtigenCpuMerkern(_Module, modul_ProjectID_neu);
                _ProjectIdModule = modul_ProjectID_neu;
            }
            // The ErrorModule always closes the list on success.
            addModuleMitRichtigenCpuMerkern(_Module, new ErrorModule());
        }

        /// <summary>
        /// Every module added through here is forced to CPU1 true and CPU2 false, which also
        /// changes modules the caller passed in.
        /// </summary>
        private void addModuleMitRichtigenCpuMerkern(IList<IModul> liste, IModul modul)
        {
            modul.CPU1 = true;
            modul.CPU2 = false;
            liste.Add(modul);
        }

        public void BlockUpload()
        {
            _UploadIsBlocked = true;
        }

        public bool CanUpload()
        {
            // True only while a 103 module is present and BlockUpload has not been called.
            if (_Module.Any(m => m.ModulNumber == 103) &&
                !_UploadIsBlocked)
            {
                return true;
            }
            return false;
        }

        public IModul[] GetModules()
        {
            // Returns a new array, so changing it leaves _Module untouched, though the module
            // objects are shared.
            return _Module.ToArray();
        }

        #endregion

        #region IBuildMain Members

        public PasswortSchutzModul Modul_PasswortSchutz
        {
            get { return _PasswortSchutzModul; }
        }

        public IInitDataModul Modul_InitData
        {
            // Null until a 104 module has been added.
            get { return _Modul_InitData; }
        }

        public ProjectDataModul Modul_ProjectData
        {
            // Null until a 115 module has been added.
            get { return _ProjectDataModul; }
        }

        public IProjectIdModule Modul_ProjectID
        {
            // Set by AddModules in both the match and mismatch paths; null before the first call.
            get { return _ProjectIdModule; }
        }

        public IProjectNameModule Modul_ProjectName
        {
            // Null until a 107 module has been added.
            get { return _Modul_ProjectName; }
        }

        public ProjectVersionModul Modul_ProjectVersion
        {
            // Null until a 120 module has been added.
            get { return _ProjectVersionModule; }
        }

        /// <summary>
        /// Not assigned in this class, so it stays null unless a caller sets it.
        /// </summary>
        public List<IBuildError> BuildErrors { get; set; }

        #endregion
    }
}
