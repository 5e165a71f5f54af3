using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;

namespace oblaDor.Validators

{
    /// <summary>
    /// The <c> Validator</c> class
    /// </summary>
    public abstract class Validator
    {
        private ArrayList _RelatedObjects;
        private string _Name;
        private System.Type _BasicType;
        private object _GeneralMessage;
        private object _InvalidateMessage;
        private List<string> _Bypasses;
        public abstract string ErrorText { get; }
        public abstract object InValidateMessage { get; }

        public abstract bool Validate(object Value);
        public abstract bool Validate(object Value, DataRow DetailRow);

        public abstract Validator Clone();

        public Validator(string Name)
        {
            _BasicType = null;
            _GeneralMessage = null;
            _InvalidateMessage = null;
            _Bypasses = null;
            _Name = Name;
        }

        public string Name
        {
            get => _Name;
            set
            {
                if (value.Trim().Length > 0)
                {
                    _Name = value;
                }
                else
                {
                    throw new System.ArgumentException("Name ist leer.");
                }
            }
        }

        public ArrayList RelatedObjects
        {
            get => _RelatedObjects;
            set => _RelatedObjects = value;
        }

        public object GeneralMessage
        {
            get => _GeneralMessage;
            set => _GeneralMessage = RuntimeHelpers.GetObjectValue(value);
        }

        public List<string> Bypasses
        {
            get => _Bypasses;
            set => _Bypasses = value;
        }
    }
}
