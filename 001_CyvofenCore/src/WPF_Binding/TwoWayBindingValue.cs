using System.ComponentModel;
using System.Windows;
using NUnit.Framework;

namespace Cyvofen.Core.WPF_Binding
{
    /// <summary>
    /// An generic two way binding value, to bind to WPF-GUIelements
    /// </summary>

    #region TwoWayBindingValue
    public class TwoWayBindingValue<T> : INotifyPropertyChanged
    {

        #region protected fiels

        /// <summary>
        /// Gets and Sets the Value.
        /// </summary>
        protected T _Value;
        #endregion

        #region Events

        /// <summary>
        /// Event wich is entered into the WPF binding architecture.
        /// <see cref="INotifyPropertyChanged"/>  documentation for further information.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        protected void OnPropertyChanged(string property)
        {
            // The delegate is read twice, so a handler removed on another thread between the test
            // and the call can cause a NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// This property is virtual so derived values can validate or convert, but an override has
        /// to raise OnPropertyChanged with the name "Value" to keep bindings updated.
        /// </summary>
        public virtual T Value // The Value to be bindet to the WPF GUI
        {
            get { return _Value; }
            set
            {
                // The change is announced even when the new value equals the old one.
                this._Value = value;
                this.OnPropertyChanged("Value");
            }
        }
    }
    #endregion

    /// <summary>
    /// Tests for <see cref="TwoWayBindingValue{T}"/>.
    /// </summary>
    [TestFixture]
    class Test_TwoWayBindingValue
    {
        public Test_TwoWayBindingValue() {}

        #region private Testmemebers

        private bool testOnPropertyChanged;

        #endregion

        #region public Testmethods

        [Test]
        public void Test_TwoWayBinding()
        {
            TwoWayBindingValue<int> cut = new TwoWayBindingValue<int>();

            // The flag is reset before subscribing so that only the assignment below can set it to
            // true.
            this.testOnPropertyChanged = false;
            cut.PropertyChanged += cut_PropertyChanged;
            Assert.AreEqual(false, this.testOnPropertyChanged, "Eventtestspeicher nicht false");
            
            cut.Value = 20;
            Assert.AreEqual(true, this.testOnPropertyChanged, "Eventtestspeicher wurde nicht auf true geändert");
            Assert.AreEqual(20, cut.Value, "Get oder Set von Value fehlerhaft");

            cut.Value = 5123;
            Assert.AreEqual(5123, cut.Value, "Get oder Set von Value fehlerhaft");
        }

        #endregion

        #region privat Testmethods

        private void cut_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.testOnPropertyChanged = true;
        }
        #endregion
    }
}
