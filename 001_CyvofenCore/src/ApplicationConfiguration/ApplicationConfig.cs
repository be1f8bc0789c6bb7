namespace Cyvofen.Core.ApplicationConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Application Config like an INI File in Windows or an Android prefes.xml
    /// Makes an XML file.
    /// </summary>
    public class ApplicationConfig : IApplicationConfig
    {
        /// <summary>
        /// Serialize with an Stream
        /// </summary>
        /// <param name="stream">StreamTarget</param>
        public void Serialize(Stream stream)
        {
            // XmlSerializer writes the public read-write and collection properties of this type,
            // so File is written as an element whenever it is not null.
            var x = new XmlSerializer(typeof(ApplicationConfig));
            x.Serialize(stream, this);
        }

        /// <summary>
        /// Singleton Instance.
        /// </summary>
        public static IApplicationConfig Instanz = null;

        /// <summary>
        /// Loads ApplicationConfig-Object from Stream.
        /// </summary>
        /// <param name="stream">Stream source</param>
        /// <returns>returns ApplicationConfig-Object.</returns>
        private static ApplicationConfig load(Stream stream)
        {
            // xml serializer
            var x = new XmlSerializer(typeof(ApplicationConfig));

            // set data fields
            return x.Deserialize(stream) as ApplicationConfig;
        }

        /// <summary>
        /// Loads Singleton Instance
        /// </summary>
        /// <param name="filename">Filename to Load</param>
        public static void Load(string filename)
        {
            // FileMode.Open throws if the file is missing. Instanz then keeps its previous value,
            // because it is assigned only after deserializing succeeds.
            using (var x = new FileStream(filename, FileMode.Open))
            {
                Instanz = load(x);
                // Set after reading so that Save writes back to the file just loaded, replacing
                // any File value that came from the XML.
                Instanz.File = filename;
            }
        }

        /// <summary>
        /// Save Config to file.
        /// File Property is used for the Targetlocation.
        /// </summary>
        public void Save()
        {
            // File must be set first, by Load or directly. FileMode.Create replaces an existing
            // file completely.
            using (FileStream x = new FileStream(this.File, FileMode.Create))
            {
                this.Serialize(x);
            }
        }

        /// <summary>
        /// Filename of Config
        /// </summary>
        [NonSerialized]
        private string _File;

        /// <summary>
        /// Filename of Config
        /// </summary>
        public string File
        {
            get {return _File;}
            set {_File = value;}
        }

        /// <summary>
        /// Application Entrys
        /// </summary>
        protected List<Entry> _Entries = new List<Entry>();

        /// <summary>
        /// Application Entrys
        /// </summary>
        public List<Entry> Entrys
        {
            // Getter only. When loading, XmlSerializer fills this list by calling Add on it, so
            // the list must never be null.
            get { return _Entries; }
        }
    }

}
