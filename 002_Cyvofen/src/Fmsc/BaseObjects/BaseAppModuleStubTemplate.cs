using System;
using Cyvofen.Core.Interfaces;
using System.IO;
using LibModExec;


namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Leere Vorlage eines App-Modules für Tests.
    /// </summary>
    public class BaseAppModuleStubTemplate : iBaseObject, IBaseAppModule, IBaseAppSimulation
    {
        #region Implementation of IBaseAppModule

        /// <summary>
        /// Gibt an ob die Zieldaten AES verschlüsselt werden müssen.
        /// </summary>
        /// <value>Transfer AES encrypted.</value>
        public virtual bool AesEncrypted { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Anzahl fixer Eingänge
        /// </summary>
        /// <value>Anzahl fixer Eingänge.</value>
        public virtual uint AnzahlFixInputs { get { throw new NotImplementedException(); } }

        /// <summary>
        /// maximal mögliche Eingänge
        /// </summary>
        /// <value>Anzahl maximaler Eingänge.</value>
        public virtual uint AnzahlMaxInputs { get { throw new NotImplementedException(); } }

        /// <summary>
        /// App-Module verfügbar
        /// </summary>
        /// <value>The App-Module Availability.</value>
        public virtual eBaseAvailability Availability { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Binärdatei der Applikation
        /// </summary>
        /// <value>Name der Binärdatei.</value>
        public virtual string BinaryFile { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Binärdatei-Simulation der Applikation
        /// </summary>
        /// <value>Name der Binärdatei.</value>
        public virtual string BinaryFileSimulation { get { throw new NotImplementedException(); } }

        /// <summary>
        /// beinhaltet gerätespezifischen Eigenschaften des Modules
        /// </summary>
        /// <value>The gerät spezifische Eigenschaften eines Modules.</value>
        public virtual IBaseAppConfig Configuration { get { throw new NotImplementedException(); } }

        /// <summary>
        /// erzeugt für die Klasse die zugehörige Modul-Klasse
        /// </summary>
        /// <returns>Das Modul.</returns>
        public virtual IModul GenerateModul() { throw new NotImplementedException(); }

        /// <summary>
        /// Default Modul Nummer wenn Modul nicht im Projekt vorhanden ist
        /// </summary>
        /// <value>Die Modulnummer.</value>
        public virtual int ModuleNumber { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Alignment auf Pages notwendig
        /// </summary>
        /// <value>Alignment auf Pages notwendig.</value>
        public virtual bool PageAlign { get { throw new NotImplementedException(); } }

        /// <summary>
        /// angeforderte Ressourcen des Modules
        /// </summary>
        /// <value>The Ressourcenanforderungen für das Modul.</value>
        public virtual IBaseResourceRequest[] Resources { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Upload für CPU1 vorhanden
        /// </summary>
        /// <value>Transfer für CPU 1 vorhanden.</value>
        public virtual bool UploadCpu1 { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Upload für CPU2 vorhanden
        /// </summary>
        /// <value>Transfer für CPU 2 vorhanden.</value>
        public virtual bool UploadCpu2 { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Software version
        /// </summary>
        /// <value>The Software-Version.</value>
        public virtual string Version { get { throw new NotImplementedException(); } }

        #endregion

        #region Implementation of IBaseModul

        /// <summary>
        /// Gets the Ports.
        /// </summary>
        /// <value>The Ports.</value>
        public virtual iBasePort[] Ports { get { throw new NotImplementedException(); } }

        #endregion

        
        #region Implementation of IBaseIdObject

        /// <summary>
        /// Finds the specified id.
        /// </summary>
        /// <param name="Id">The id.</param>
        /// <returns>IBaseIdObject.</returns>
        public virtual IBaseIdObject Find(string Id)
        {
            // Each member of this template throws NotImplementedException until a derived stub
            // overrides it. A test therefore supplies only the members it needs, and any other
            // access fails at once instead of quietly returning null, zero or false. Find throws
            // for every id, including null or an empty string, so a lookup never falls back to
            // this object or its Owner unless the subclass implements that.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public virtual string Id { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public virtual IBaseIdObject Owner { get { throw new NotImplementedException(); } }
        #endregion

        #region Implementation of iBaseIcon

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public virtual iBaseImage Icon { get { throw new NotImplementedException(); } }
        #endregion

        #region Implementation of IBaseAppSimulation

        /// <summary>
        /// Gets the simulation appmod.
        /// </summary>
        /// <value>The simulation appmod.</value>
        public virtual AppModExec Simulation { get { throw new NotImplementedException(); } }
        #endregion

        #region Implementation of IBaseAppt

        /// <summary>
        /// Gets the Category.
        /// </summary>
        /// <value>The Category.</value>
        public virtual string Category { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the texts.
        /// </summary>
        /// <value>The texts.</value>
        public virtual iBaseText[] Texts { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the Typ.
        /// </summary>
        /// <value>The Typ.</value>
        public virtual string Typ { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the messages stream.
        /// </summary>
        /// <value>The messages stream.</value>
        public virtual Stream MessagesStream { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the messages stream CSV.
        /// </summary>
        /// <value>The messages stream CSV.</value>
        public virtual Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }

        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>iBasePort.</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public virtual iBasePort GetPort(string id)
        {
            // GetPort throws for any id, whether null, unknown or matching an entry in Ports. A
            // stub that overrides Ports but not GetPort will list ports that cannot be fetched by
            // id, so the two should be overridden together when a test resolves ports.
            throw new NotImplementedException();
        }

        /// <summary>
        /// sortierung
        /// </summary>
        /// <value>Die Sortierposition.</value>
        public virtual int SortPosition { get { throw new NotImplementedException(); } }
        #endregion

        /// <summary>
        /// Gets the CRC.
        /// </summary>
        /// <value>The CRC.</value>
        public byte[] Crc
        {
            // Unlike the other members, Crc is not virtual, so a derived stub cannot override it.
            // Reading it through this type always throws NotImplementedException. A subclass can
            // only hide it with new, and the hiding member is used only when the caller holds the
            // subclass type.
            get { throw new NotImplementedException(); }
        }
    }
}
