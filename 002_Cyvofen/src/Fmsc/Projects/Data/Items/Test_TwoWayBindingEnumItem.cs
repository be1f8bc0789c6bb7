/*
 * These NUnit tests check that TwoWayBindingEnumItem reads and writes its enum value through the
 * wrapped DataItemElement. They also check that EnumValues lists every member of the enum at the
 * expected index.
 */
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  [TestFixture]
  internal class Test_TwoWayBindingEnumItem
  {
    private enum e_TestEnum
    {
      test_0,
      test_1,
      test_2,
      test_3
    }

    [Test]
    public void Test_TwoWayBindingEnum()
    {
      var dataItemElement = new DataItemElement( "test", e_TestEnum.test_1 );

      var enumItem = new TwoWayBindingEnumItem<e_TestEnum>( dataItemElement );

      // The initial value must come from the element, which was built with test_1.
      Assert.AreEqual( e_TestEnum.test_1, enumItem.Value,
        "Fehlerhafte Zuordnung des übergebenen DataItemElements" );

      enumItem.Value = e_TestEnum.test_0;

      Assert.AreEqual( e_TestEnum.test_0, enumItem.Value, "Get oder Set von Value fehlerhaft" );

      enumItem.Value = e_TestEnum.test_3;

      Assert.AreEqual( e_TestEnum.test_3, enumItem.Value, "Get oder Set von Value fehlerhaft" );

      // The element itself must now hold test_3, so the setter passed the value through.
      Assert.AreEqual( dataItemElement.Value, enumItem.Value,
        "Fehlerhafte Zuordnung des übergebenen DataItemElements" );
    }

    [Test]
    public void Test_EnumValues()
    {
      var dataItemElement = new DataItemElement( "test", e_TestEnum.test_0 );

      var enumItem = new TwoWayBindingEnumItem<e_TestEnum>( dataItemElement );

      // Enum.GetValues sorts by underlying value, and with default numbering 0 to 3 index i holds
      // test_i.
      Assert.AreEqual( e_TestEnum.test_0, enumItem.EnumValues.GetValue( 0 ), "Falscher Enumwert" );
      Assert.AreNotEqual( e_TestEnum.test_0, enumItem.EnumValues.GetValue( 3 ), "Falscher Enumwert" );
      Assert.AreEqual( e_TestEnum.test_3, enumItem.EnumValues.GetValue( 3 ), "Falscher Enumwert" );
      Assert.AreEqual( e_TestEnum.test_2, enumItem.EnumValues.GetValue( 2 ), "Falscher Enumwert" );
      Assert.AreEqual( e_TestEnum.test_1, enumItem.EnumValues.GetValue( 1 ), "Falscher Enumwert" );

      Assert.AreEqual( 4, enumItem.EnumValues.Length, "Enum stimmt nicht überein" );
    }
  }
}
