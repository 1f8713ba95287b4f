using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UssManagement.Localization;

namespace UssManagement.Helpers
{
    /// <summary>
    /// Model that tracks its unsaved changes and its validation errors
    /// </summary>
    public abstract class EditableObject<T> : DomainModelBase where T : EditableObject<T>
    {
        /// <summary>
        /// Accepted values of the changed properties, by property name
        /// </summary>
        private readonly Dictionary<string, object> _acceptedValues = new Dictionary<string, object>();

        /// <summary>
        /// Validation errors, by property name
        /// </summary>
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        internal bool IsUntracked { get; set; }

        public bool IsDirty
        {
            get { return _acceptedValues.Count != 0; }
        }

        public bool IsValid
        {
            get { return _errors.Count == 0; }
        }

        protected int ErrorsCount
        {
            get { return _errors.Count; }
        }

        protected override bool SetProperty<TValue>(ref TValue field, TValue value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }

            if (IsUntracked || (_acceptedValues.ContainsKey(propertyName) && Equals(_acceptedValues[propertyName], value)))
            {
                _acceptedValues.Remove(propertyName);
            }
            else if (!_acceptedValues.ContainsKey(propertyName))
            {
                _acceptedValues[propertyName] = field;
            }

            return base.SetProperty(ref field, value, propertyName);
        }

        /// <summary>
        /// Makes the current values the accepted ones
        /// </summary>
        public void AcceptChanges()
        {
            _acceptedValues.Clear();
        }

        /// <summary>
        /// Restores the accepted values
        /// </summary>
        public void RejectChanges()
        {
            using (UntrackedContext<T>.Untrack((T)this))
            {
                foreach (var acceptedValue in _acceptedValues.ToList())
                {
                    GetType().GetProperty(acceptedValue.Key).SetValue(this, acceptedValue.Value);
                }
            }

            _acceptedValues.Clear();
        }

        protected void AddError(string propertyName, string error)
        {
            _errors[propertyName] = error;
        }

        protected void RemoveError(string propertyName)
        {
            _errors.Remove(propertyName);
        }

        protected bool ErrorExists(string propertyName)
        {
            return _errors.ContainsKey(propertyName);
        }

        /// <summary>
        /// Checks that the text is a number of the type TValue between min and max
        /// </summary>
        /// <returns>Error text, or empty if the value is valid</returns>
        protected string ValidateIntegralProperty<TValue>(string propertyName, TValue minValue, TValue maxValue, string currentValue) where TValue : IConvertible
        {
            var error = string.Empty;
            decimal value;

            if (string.IsNullOrEmpty(currentValue) || currentValue.Any(c => c < '0' || c > '9'))
            {
                error = Strings.validationNotValidCharacter;
            }
            else if (!decimal.TryParse(currentValue, out value) || value < minValue.ToDecimal(null) || value > maxValue.ToDecimal(null))
            {
                error = Strings.validationOutOfRange;
            }

            if (error.Length == 0)
            {
                RemoveError(propertyName);
            }
            else
            {
                AddError(propertyName, error);
            }

            OnPropertyChanged("IsValid");
            return error;
        }
    }

    /// <summary>
    /// Scope in which the values set on a model become its accepted values
    /// </summary>
    public sealed class UntrackedContext<T> : IDisposable where T : EditableObject<T>
    {
        private readonly T _model;
        private readonly bool _wasUntracked;

        private UntrackedContext(T model)
        {
            _model = model;
            _wasUntracked = model.IsUntracked;
            model.IsUntracked = true;
        }

        public static UntrackedContext<T> Untrack(T model)
        {
            return new UntrackedContext<T>(model);
        }

        public void Dispose()
        {
            _model.IsUntracked = _wasUntracked;
        }
    }
}
