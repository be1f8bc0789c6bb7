/*
 * Extends the two-way binding item so an enum-typed value can be bound together with the full set
 * of values its enum type defines.
 */
using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  public class TwoWayBindingEnumItem<T> : TwoWayBindingItem<T>, ITwoWayBindingEnumItem<T>
  {
    #region Constructors ************************************************

    public TwoWayBindingEnumItem( IDataItemElement dataItemElement )
      : base( dataItemElement )
    {
    }

    #endregion

    /// <summary>
    /// Each get builds a new array ordered by underlying value. T is not constrained to enums, so a
    /// non-enum T makes Enum.GetValues throw ArgumentException.
    /// </summary>
    public Array EnumValues
    {
      get { return Enum.GetValues( typeof( T ) ); }
    }
  }
}
