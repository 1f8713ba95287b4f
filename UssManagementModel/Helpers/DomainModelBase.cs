using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace UssManagement.Helpers
{
    /// <summary>
    /// Base class of the models: notifies about changed properties
    /// </summary>
    public abstract class DomainModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and notifies about the change
        /// </summary>
        /// <returns>True if the value has changed</returns>
        protected virtual bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
