using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System;

namespace Cyvofen.CyraBex.Builder
{
  #region HandoverDataConnector
  /// <summary>
  /// Datenobjekt in dem die Daten eines Übergabeconnectors 
  /// transportiert werden
  /// </summary>
  class HandoverDataConnector : IHandoverDataConnector
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="Address">Die Übergabeadresse</param>
    /// <param name="Memory">Die Nr des Übergabemerkers</param>
    /// <param name="Direction">Die Übergaberichtung</param>
    /// <param name="Inverted">Ist das Signal gedreht?</param>
    public HandoverDataConnector( int Address, uint Memory, DataDirection Direction, bool Inverted)
    {
      // Same layout as the memory handover data plus the Inverted flag; nothing is validated, and
      // the private setters fix all four values at construction.
      this.Memory = Memory;
      this.Address = Address;
      this.Direction = Direction;
      // Inverted is only carried here; this class never applies it to any signal value.
      this.Inverted = Inverted;
    }

    /// <summary>
    /// Unit Test für diesen Datentyp
    /// </summary>
    [TestFixture]
    class Test_HandoverDataConnector
    {
      /// <summary>
      /// Test des Konstruktors
      /// </summary>
      [Test]
      public void TestHandoverDataConnector_Test()
      {
        HandoverDataConnector res;

        // Inverted is true here and false in the second case, so a constructor that dropped the
        // flag and left it at its default false would still be caught.
        res = new HandoverDataConnector(1, 100, DataDirection.Receive, true);
        Assert.AreEqual(1, res.Address, "Falsche Address");
        // The int 100 compares equal to the uint Memory because AreEqual compares numeric values.
        Assert.AreEqual(100, res.Memory, "Falsche Memory");
        Assert.AreEqual(DataDirection.Receive, res.Direction, "Falsche Direction");
        Assert.AreEqual(true, res.Inverted, "Inverted falsch gesetzt");

        // Both directions and both flag values are used, each once, to cover every stored field
        // with a differing value.
        res = new HandoverDataConnector(6, 1, DataDirection.Transmit, false);
        Assert.AreEqual(6, res.Address, "Falsche Address");
        Assert.AreEqual(1, res.Memory, "Falsche Memory");
        Assert.AreEqual(DataDirection.Transmit, res.Direction, "Falsche Direction");
        Assert.AreEqual(false, res.Inverted, "Inverted falsch gesetzt");
      }

    }
    #endregion
    /// <summary>
    /// Die Nummer des Übergabemerkers (gemeinsame Zuordnung in Master/Slave)
    /// </summary>
    public uint Memory { get; private set; }
    /// <summary>
    /// Die Übergaberichtung des Connector
    /// Transmit = An den anderen
    /// Receive  = Vom anderen
    /// </summary>
    public DataDirection Direction { get; private set; }
    /// <summary>
    /// Die Übergabeadresse im IO-Tag
    /// </summary>
    public int Address { get; private set; }

    /// <summary>
    /// Ist der Connector verdreht?
    /// </summary>
    public bool Inverted { get; private set; }
  }
}
