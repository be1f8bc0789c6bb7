using System.ComponentModel;

namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels
{
    /// <summary>
    /// Basisklasse der ViewModels: meldet geänderte Properties an die gebundene View.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
