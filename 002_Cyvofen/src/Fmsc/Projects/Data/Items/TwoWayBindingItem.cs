using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  public class TwoWayBindingItem<T> : TwoWayBindingValue<T>, ITwoWayBindingItem<T>
  {
    private readonly IDataItemElement _Item;

    public TwoWayBindingItem( IDataItemElement dataItem )
    {
      _Item = dataItem;
    }

    /// <summary>
    /// Reads and writes go straight to the data item, which is the only store of the value.
    /// </summary>
    public override T Value
    {
      get { return (T) _Item.Value; }
      set
      {
        // Items that also carry a verification copy get it set before the value itself.
        var vv = _Item as IVerificationValue;
        if ( vv != null )
          vv.VerificationValue = value;
        
        _Item.Value = value;
        // Raised after both writes, so bound controls read the new value.
        OnPropertyChanged( "Value" );
      }
    }
  }
}
