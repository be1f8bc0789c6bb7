using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System;

namespace Cyvofen.CyraBex.Builder
{
  #region HandoverDataMemory
  /// <summary>
  /// Datenobjekt in dem die Daten eines Übergabemerkers 
  /// transportiert werden
  /// </summary>
  class HandoverDataMemory : IHandoverDataMemory
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="Address">Die Übergabeadresse</param>
    /// <param name="Memory">Die Nr des Übergabemerkers</param>
    /// <param name="Direction">Die Übergaberichtung</param>
    public HandoverDataMemory( int Address, uint Memory, DataDirection Direction)
    {
      // Values are stored unchecked, so zero or a negative address is kept as given; only the
      // constructor sets them, because the setters are private and the object stays fixed
      // afterwards.
      this.Memory = Memory;
      this.Address = Address;
      this.Direction = Direction;
    }

    /// <summary>
    /// Unit Test für diesen Datentyp
    /// </summary>
    [TestFixture]
    class Test_HandoverDataMemory
    {
      /// <summary>
      /// Test des Konstruktors
      /// </summary>
      [Test]
      public void Test_HandoverDataMemory_Test()
      {
        HandoverDataMemory res;

        // Two cases with swapped magnitudes and both directions catch an address and memory number
        // that get mixed up, which a single case with equal-looking values might miss.
        res = new HandoverDataMemory(1, 100, DataDirection.Receive);
        Assert.AreEqual(1, res.Address, "Falsche Address");
        // The expected 100 is an int while Memory is a uint; AreEqual compares numeric values
        // across types, so this holds.
        Assert.AreEqual(100, res.Memory, "Falsche Memory");
        Assert.AreEqual(DataDirection.Receive, res.Direction, "Falsche Direction");

        // Memory number 1 checks the low end of the uint range that the tests use.
        res = new HandoverDataMemory(6, 1, DataDirection.Transmit);
        Assert.AreEqual(6, res.Address, "Falsche Address");
        Assert.AreEqual(1, res.Memory, "Falsche Memory");
        Assert.AreEqual(DataDirection.Transmit, res.Direction, "Falsche Direction");

      }

    }
    #endregion
    /// <summary>
    /// Die Nummer des Übergabemerkers (gemeinsame Zuordnung in Master/Slave)
    /// </summary>
    public uint Memory { get; private set; }
    /// <summary>
    /// Die Übergaberichtung des Merkers
    /// Transmit = An den anderen
    /// Receive  = Vom anderen
    /// </summary>
    public DataDirection Direction { get; private set; }
    /// <summary>
    /// Die Übergabeadresse im IO-Tag
    /// </summary>
    public int Address { get; private set; }
  }
}
