using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  /// <summary>
  /// Binds an enum value held by a DataItemElement to a ComboBox: one ComboBoxItem per enum member,
  /// its Uid being the member's name. Selecting an item writes that member to the element.
  /// </summary>
  public class TwoWayBindingComboBoxItem<T> : ITwoWayBindingComboBoxItem<T>, INotifyPropertyChanged
  {
    private readonly IDataItemElement _Item;
    private readonly List<ComboBoxItem> _ComboBoxItems = new List<ComboBoxItem>();

    public event PropertyChangedEventHandler PropertyChanged;

    public TwoWayBindingComboBoxItem( IDataItemElement dataItemElement )
    {
      _Item = dataItemElement;
      // Enum.GetNames orders the members by value, so the list follows the enum.
      foreach ( string name in Enum.GetNames( typeof( T ) ) )
      {
        _ComboBoxItems.Add( new ComboBoxItem() { Uid = name, Content = name } );
      }
    }

    public List<ComboBoxItem> ComboBoxItems
    {
      get { return _ComboBoxItems; }
    }

    public T EnumValue
    {
      get { return (T) _Item.Value; }
    }

    /// <summary>
    /// The ComboBoxItem of the current value; setting one writes its member to the element (and
    /// to the verification copy, where the element has one).
    /// </summary>
    public ComboBoxItem Value
    {
      get { return _ComboBoxItems.Find( item => item.Uid == Enum.GetName( typeof( T ), _Item.Value ) ); }
      set
      {
        T newValue = (T) Enum.Parse( typeof( T ), value.Uid );
        var vv = _Item as IVerificationValue;
        if ( vv != null )
          vv.VerificationValue = newValue;

        _Item.Value = newValue;
        OnPropertyChanged( "Value" );
        OnPropertyChanged( "EnumValue" );
      }
    }

    private void OnPropertyChanged( string property )
    {
      if ( PropertyChanged != null )
        PropertyChanged( this, new PropertyChangedEventArgs( property ) );
    }
  }
}
