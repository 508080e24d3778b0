using System.Collections.Generic;
using System.Linq;
using BrideLor.Validations;

namespace BrideLor.ViewModels
{
    /// <summary>
    /// A value with its validation rules. Validate runs every rule on Value and keeps the messages
    /// of the rules that failed in Errors, which the views bind (the first error is shown).
    /// </summary>
    public class ValidatableObject<T> : ViewModelBase, IValidity
    {
        readonly List<IValidationRule<T>> _validations;
        List<string> _errors;
        T _value;
        bool _isValid;

        public ValidatableObject()
        {
            _isValid = true;
            _errors = new List<string>();
            _validations = new List<IValidationRule<T>>();
        }

        public List<IValidationRule<T>> Validations => _validations;

        public List<string> Errors
        {
            get { return _errors; }
            set
            {
                _errors = value;
                OnPropertyChanged();
            }
        }

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged();
            }
        }

        public bool Validate()
        {
            Errors = _validations.Where(rule => !rule.Check(Value))
                                 .Select(rule => rule.ValidationMessage)
                                 .ToList();
            IsValid = !Errors.Any();

            return IsValid;
        }
    }
}
