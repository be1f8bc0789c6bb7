/*
 * Wraps an IDataItemElement so its untyped Value can be read and written as T, with a "Value"
 * property-change notification after each write. The element remains the only storage. The test
 * fixture at the end checks the pass-through in both directions and that the event fires on set.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;
using System.ComponentModel;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
  public class TwoWayBindingItem<T> : TwoWayBindingValue<T>, ITwoWayBindingItem<T>
  {
    /// <summary>
    /// The wrapper keeps no copy of its own, so every read reflects the element's current value.
    /// </summary>
    private readonly IDataItemElement _Item;

    public TwoWayBindingItem( IDataItemElement dataItem )
    {
      _Item = dataItem;
    }

    public override T Value
    {
      // The cast throws InvalidCastException if the stored object is not a T; for value types the
      // boxed type must match exactly, so a boxed int read as long fails.
      get { return (T) _Item.Value; }
      set
      {
        // Elements that also implement IVerificationValue receive the value in VerificationValue
        // before Value itself is written.
        var vv = _Item as IVerificationValue;
        if ( vv != null )
          vv.VerificationValue = value;
        
        _Item.Value = value;
        // This is notified after the write, so handlers that read Value see the new value.
        OnPropertyChanged( "Value" );
      }
    }
  }

    [TestFixture]
    class Test_TwoWayBindingItem
    {
        /// <summary>
        /// The handler sets this flag; it is reset before subscribing so only a later set can turn
        /// it true.
        /// </summary>
        bool testOnPropertyChanged = false;

        #region Test_TwoWayBinding

        [Test]
        public void Test_TwoWayBinding()
        {
            DataItemElement item = new DataItemElement("test", 12);
            TwoWayBindingItem<int> cut = new TwoWayBindingItem<int>(item);

            Assert.AreEqual(item.Value, cut.Value, "Zuordnung des übergebenen DataItemElements fehlerhaft");

            testOnPropertyChanged = false;
            cut.PropertyChanged += new PropertyChangedEventHandler(cut_PropertyChanged);

            Assert.AreEqual(false, testOnPropertyChanged, "Eventtestspeicher nicht false");

            // This is the first write after subscribing, so the flag must flip here.
            cut.Value = 20;

            Assert.AreEqual(true, testOnPropertyChanged, "Eventtestspeicher wurde nicht auf true geändert");
            Assert.AreEqual(20, cut.Value, "Get oder Set von Value fehlerhaft");

            cut.Value = 5123;
            Assert.AreEqual(5123, cut.Value, "Get oder Set von Value fehlerhaft");
            Assert.AreEqual(item.Value, cut.Value, "Zuordnung des übergebenen DataItemElements fehlerhaft");
        }

        /// <summary>
        /// Prüft auf OnPropertyChanged
        /// </summary>
        void cut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            testOnPropertyChanged = true;
        }

        #endregion
    }
}
