/*
 * These NUnit tests check that TwoWayBindingComboBoxItem exposes the enum value held in a
 * DataItemElement and maps a chosen WPF ComboBoxItem back to that enum value. Each test builds a
 * DataItemElement with a known member of a four-member test enum and wraps it. One test then
 * checks the item count. The other two pick items by position and by Uid, assign them to Value,
 * and compare EnumValue with the expected member and with the wrapped element.
 */
using System;
using System.Windows.Controls;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  /// <summary>
  /// RequiresSTA is needed because WPF controls such as ComboBoxItem must be created on a
  /// single-threaded apartment thread.
  /// </summary>
  [TestFixture, RequiresSTA]
  internal class TestTwoWayBindingComboBoxItem
  {
    /// <summary>
    /// The four members let the tests expect a count of 4 and use indexes 0 and 3 for the first and
    /// last items.
    /// </summary>
    enum e_TestEnumComboBox
    {
      test0,
      test1,
      test2,
      test3
    }

    [Test]
    public void Test_TwoWayBindingComboBoxItem()
    {
      var dataItemElement = new DataItemElement( "test", e_TestEnumComboBox.test1 );

      var enumComboBoxItem = new TwoWayBindingComboBoxItem<e_TestEnumComboBox>( dataItemElement );

      Assert.AreEqual( e_TestEnumComboBox.test1, enumComboBoxItem.EnumValue,
        "Fehlerhafte Zuordnung des übergebenen DataItemElements" );

      // Expecting item 0 to give test0 and item 3 to give test3 assumes the items follow enum
      // declaration order.
      enumComboBoxItem.Value = enumComboBoxItem.ComboBoxItems[ 0 ];

      Assert.AreEqual( e_TestEnumComboBox.test0, enumComboBoxItem.EnumValue, "Get oder Set von Value fehlerhaft" );

      enumComboBoxItem.Value = enumComboBoxItem.ComboBoxItems[ 3 ];

      Assert.AreEqual( e_TestEnumComboBox.test3, enumComboBoxItem.EnumValue, "Get oder Set von Value fehlerhaft" );

      // Confirms that the writes reached the wrapped DataItemElement, not only the wrapper.
      Assert.AreEqual( dataItemElement.Value, enumComboBoxItem.EnumValue,
        "Fehlerhafte Zuordnung des übergebenen DataItemElements" );
    }

    [Test]
    public void Test_ComboBoxItems()
    {
      var dataItemElement = new DataItemElement( "test", e_TestEnumComboBox.test0 );

      var enumComboBoxItem = new TwoWayBindingComboBoxItem<e_TestEnumComboBox>( dataItemElement );

      Assert.AreEqual( 4, enumComboBoxItem.ComboBoxItems.Count, "Falsche Anzahl von ComboBoxItems" );
    }

    [Test]
    public void Test_Value_EnumValue()
    {
      var dataItemElement = new DataItemElement( "test", e_TestEnumComboBox.test0 );

      var enumComboBoxItem = new TwoWayBindingComboBoxItem<e_TestEnumComboBox>( dataItemElement );

      // These stay null unless an item's Uid equals the member name, in which case the Uid reads
      // below throw NullReferenceException.
      ComboBoxItem compareItem0 = null;
      ComboBoxItem compareItem3 = null;

      // Items are found by Uid matching the enum name, so this test does not depend on item order.
      foreach ( ComboBoxItem comboBoxItem in enumComboBoxItem.ComboBoxItems )
      {
        if ( comboBoxItem.Uid == Enum.GetName( typeof( e_TestEnumComboBox ), e_TestEnumComboBox.test0 ) )
        {
          compareItem0 = comboBoxItem;
        }
        else if ( comboBoxItem.Uid == Enum.GetName( typeof( e_TestEnumComboBox ), e_TestEnumComboBox.test3 ) )
        {
          compareItem3 = comboBoxItem;
        }
      }

      enumComboBoxItem.Value = compareItem0;

      Assert.AreEqual( Enum.GetName( typeof( e_TestEnumComboBox ), enumComboBoxItem.EnumValue ), compareItem0.Uid,
        "Name des comboBoxItems wurde nicht in das EnumValue übernommen" );
      Assert.AreEqual( enumComboBoxItem.EnumValue, e_TestEnumComboBox.test0, "Falscher Enumwert" );

      enumComboBoxItem.Value = compareItem3;

      Assert.AreEqual( Enum.GetName( typeof( e_TestEnumComboBox ), enumComboBoxItem.EnumValue ), compareItem3.Uid,
        "Name des comboBoxItems wurde nicht in das EnumValue übernommen" );
      Assert.AreEqual( enumComboBoxItem.EnumValue, e_TestEnumComboBox.test3, "Falscher Enumwert" );
    }
  }
}
