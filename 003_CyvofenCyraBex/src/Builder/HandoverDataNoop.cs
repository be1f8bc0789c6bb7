using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
  #region HandoverDataNoop
  /// <summary>
  /// Datenobjekt in dem die Daten eines Übergabenichts
  /// transportiert werden
  /// </summary>
  class HandoverDataNoop : IHandoverDataNoop
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="Address">Die Übergabeadresse</param>
    /// <param name="Direction">Die Übergaberichtung</param>
    public HandoverDataNoop( int Address, DataDirection Direction)
    {
      // Carries only a position and direction with no signal number, so the interface slot stays
      // occupied without a flag, timer or connector.
      this.Address = Address;
      this.Direction = Direction;
    }

    /// <summary>
    /// Unit Test für diesen Datentyp
    /// </summary>
    [TestFixture]
    class Test_HandoverDataNoop
    {
      /// <summary>
      /// Test des Konstruktors
      /// </summary>
      [Test]
      public void TestHandoverDataNoop_Test()
      {
        HandoverDataNoop res;

        // Only Address and Direction exist on this type, so these two asserts cover its whole
        // state.
        res = new HandoverDataNoop(1, DataDirection.Receive);
        Assert.AreEqual(1, res.Address, "Falsche Address");
        Assert.AreEqual(DataDirection.Receive, res.Direction, "Falsche Direction");

        // Switching to Transmit with a different address shows that neither value is fixed by the
        // constructor.
        res = new HandoverDataNoop(6, DataDirection.Transmit);
        Assert.AreEqual(6, res.Address, "Falsche Address");
        Assert.AreEqual(DataDirection.Transmit, res.Direction, "Falsche Direction");

      }

    }
    #endregion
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
