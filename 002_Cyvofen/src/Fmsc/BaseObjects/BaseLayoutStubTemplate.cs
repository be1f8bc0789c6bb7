namespace Cyvofen.Fmsc.BaseObjects
{
    using System;
    using System.IO;
    using System.Windows.Media;
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces;

    /// <summary>
    /// Basis-Klasse für alle FMS-Layoutdefintionen. Von dieser Klasse erbende Objekte müssen zwingend mit den in einer
    /// "xxxLayout.xsd"-datei definierten Informationen entsprechen.
    /// <remarks>Implementierung von "BaseLayoutStub" ist eine "Stubklasse" und DARF NUR IM CODE FÜR MS-TESTER-&-MOQ-Zwecke
    /// GENUTZT WERDEN!</remarks>
    /// </summary>
    public class BaseLayoutStubTemplate : iBaseLayout
	{
        /// <summary>
        /// Konstruktor mit Container-Objekt und Länderkennung; in der Stubklasse ohne Wirkung.
        /// </summary>
        /// <param name="fileContainer">Untergeordnetes Container-Objekt</param>
        /// <param name="countryCode">eindeutige Id des darstellenden FMS-Typs</param>
        public BaseLayoutStubTemplate( Cyvofen.Core.FileContainer.iFileContainer fileContainer, string countryCode ) {}

        /// <summary>
        /// Parameter-less Konstruktor
        /// </summary>
        public BaseLayoutStubTemplate(){}


        /// <summary>
        /// Bounds und Boundaries, welche die darstellende Gridgröße des FMS-Typs angeben
        /// </summary>
		public virtual GridRect	Bounds { get { throw new NotImplementedException(); } }

        /// <summary>
        /// String mit der im "FmsTypes.xml" definierten FMS-Kategorie
        /// </summary>
		public virtual string Category { get{ throw new NotImplementedException(); } }

        /// <summary>
        /// Eindeutige Id eines FMS-Typs innerhalb eines TC
        /// </summary>
		public virtual string Id { get{ throw new NotImplementedException(); } }

        /// <summary>
        /// "iBasePort"-Array mit den im Layout definierten "iBasePort"-Objekten
        /// </summary>
		public virtual iBasePort[] Ports { get{ throw new NotImplementedException(); } }

        /// <summary>
        /// "iBaseText"-Array mit den im Layout definierten Texten 
        /// </summary>
		public virtual iBaseText[] Texts
        {
			// Every getter and method here throws NotImplementedException, so a test that touches
			// a member not overridden in a subclass or mock fails with that exception rather than
			// getting default data.
			get { throw new NotImplementedException(); }
		}

        /// <summary>
        /// String mit der im "FmsTypes.xml" definierten Typ-Id
        /// </summary>
		public virtual string Typ { get { throw new NotImplementedException(); } }

        /// <summary>
        /// System-relevanter Handle einer im dataXXX-Order befindlichen "*.csv"-Datei. Hilfsatei für Test.
        /// </summary>
		public virtual Stream MessagesStream { get; set; }

        /// <summary>
        /// Pfad-&-Dateiname der im "layout_&_data_XXX"-Ordner befindlichen "tech_xxx_de.htm"-Datei
        /// <remarks>"xxxLayout.xsd"-Datei</remarks>
        /// </summary>
		public string HelpFileName { get; set; }

        /// <summary>
        /// true = im dataXXX-Order beffindliche csv-Datei vorhanden
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
		public virtual bool IsFileExisting( string fileName ) { throw new NotImplementedException(); }

        /// <summary>
        /// Hilfefunktion. Läd die übergebenen csv-Datei in den Cache
        /// </summary>
        /// <param name="fileName"></param>
        public virtual void LoadFile( string fileName ) { throw new NotImplementedException(); }

		/// <summary>
		/// Like the other virtual members, this only throws; a test needing file streams must
		/// override it.
		/// </summary>
		public virtual Stream	Get_File( string fileName ) { throw new NotImplementedException(); }

        /// <summary>
        /// Not virtual, so a subclass cannot replace it and any read of it always throws.
        /// </summary>
        public Stream MessagesStreamCSV { get { throw new NotImplementedException(); } }
        
		//bereitstellos theoretische ohne Tabelle Controls, trotzdem muss Beschriftung über Texte manipulierbar sein
		public virtual string GetMessage(string id) { throw new NotImplementedException(); }

        /// <summary>
        /// The one lookup that does not throw: it always returns null, so callers under test see
        /// every port id as missing.
        /// </summary>
        public virtual iBasePort GetPort( string id ) { return null; ; }

		/// <summary>
		/// Both overloads throw; the second differs only by also taking a port number.
		/// </summary>
		public virtual GridPoint Get_Position( string id ) { throw new NotImplementedException(); }
		public virtual GridPoint Get_Position( string id, int port_Id ) { throw new NotImplementedException(); }

		/// <summary>
		/// Throws unless overridden, so code walking up the owner chain cannot be tested against
		/// this stub as it stands.
		/// </summary>
		public virtual IBaseIdObject Owner { get{ throw new NotImplementedException(); } }

		/// <summary>
		/// Throws for every id unless overridden.
		/// </summary>
		public virtual IBaseIdObject Find( string Id ) { throw new NotImplementedException(); }

		/// <summary>
		/// The overload with status takes a status name in addition to layout and color id; both
		/// throw here.
		/// </summary>
		public virtual System.Windows.Media.Color GetColor(string layoutId, string colorId) { throw new NotImplementedException(); }
		public virtual System.Windows.Media.Color GetColor(string layoutId, string colorId, string status) { throw new NotImplementedException(); }

		/// <summary>
		/// Both ratio overloads throw; they follow the same layoutId, id, optional status pattern
		/// as colors and styles.
		/// </summary>
		public virtual double GetRatio(string layoutId, string ratioId) { throw new NotImplementedException(); }
		public virtual double GetRatio(string layoutId, string ratioId, string status) { throw new NotImplementedException(); }

		/// <summary>
		/// Both style overloads throw unless overridden.
		/// </summary>
		public virtual string GetStyle(string layoutId, string styleId) { throw new NotImplementedException(); }
		public virtual string GetStyle(string layoutId, string styleId, string status) { throw new NotImplementedException(); }

		/// <summary>
		/// Throws; tests that need layout images must supply them another way.
		/// </summary>
		public virtual iBaseImage GetImage(string layoutId, string imageId) { throw new NotImplementedException(); }

		/// <summary>
		/// Throws unless overridden.
		/// </summary>
		public virtual GridSize GetGridSize(string layoutId, string gridSizeId) { throw new NotImplementedException(); }

		/// <summary>
		/// Takes a status that has no ratio; the ratio variant below also takes a base size.
		/// </summary>
		public virtual System.Windows.Media.Pen Pen(BaseLayout.PenNoRatioStatus status) { throw new NotImplementedException(); }

		/// <summary>
		/// Throws unless overridden.
		/// </summary>
		public virtual System.Windows.Media.Pen PenWithRatio(BaseLayout.PenWithRatioStatus status, double baseSize) { throw new NotImplementedException(); }

		/// <summary>
		/// Not virtual, so it cannot be replaced in a subclass and always throws.
		/// </summary>
		public Typeface Typeface(string layoutId) { throw new NotImplementedException(); }
    }
}
