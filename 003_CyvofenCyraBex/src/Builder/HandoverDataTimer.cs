using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
  #region HandoverDataTimer
  /// <summary>
  /// Datenobjekt in dem die Daten eines Übergabetimers 
  /// transportiert werden
  /// </summary>
  class HandoverDataTimer : IHandoverDataTimer
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="Address">Die Übergabeadresse</param>
    /// <param name="Timer">Die Nr des Übergabetimers</param>
    /// <param name="Direction">Die Übergaberichtung</param>
    public HandoverDataTimer(int Address, uint Timer, DataDirection Direction)
    {
      // Values are stored unchecked, so zero or a negative address is kept as given; the private
      // setters leave the object unchanged after construction.
      this.Timer = Timer;
      this.Address = Address;
      this.Direction = Direction;
    }

    /// <summary>
    /// Unit Test für diesen Datentyp
    /// </summary>
    [TestFixture]
    class Test_HandoverDataTimer
    {
      /// <summary>
      /// Test des Konstruktors
      /// </summary>
      [Test]
      public void Test_HandoverDataTimer_Test()
      {
        HandoverDataTimer res;

        // Address 1 and timer 100 differ, so a swap of the two arguments inside the constructor
        // would fail the asserts.
        res = new HandoverDataTimer(1, 100, DataDirection.Receive);
        Assert.AreEqual(1, res.Address, "Falsche Address");
        // The int literal 100 matches the uint Timer because AreEqual compares numeric values
        // rather than exact types.
        Assert.AreEqual(100, res.Timer, "Falsche Timer");
        Assert.AreEqual(DataDirection.Receive, res.Direction, "Falsche Direction");

        // The second case flips the direction to Transmit, so a constructor that ignored Direction
        // would fail one of the two cases.
        res = new HandoverDataTimer(6, 1, DataDirection.Transmit);
        Assert.AreEqual(6, res.Address, "Falsche Address");
        Assert.AreEqual(1, res.Timer, "Falsche Timer");
        Assert.AreEqual(DataDirection.Transmit, res.Direction, "Falsche Direction");
      }

    }
    #endregion
    /// <summary>
    /// Die Nummer des Übergabetimers (gemeinsame Zuordnung in Master/Slave)
    /// </summary>
    public uint Timer { get; private set; }
    /// <summary>
    /// Die Übergaberichtung des Timers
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
