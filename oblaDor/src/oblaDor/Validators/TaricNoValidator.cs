using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;
using Operators = Microsoft.VisualBasic.CompilerServices.Operators;

namespace oblaDor.Validators
{
    public class TaricNoValidator : Validator
    {
        public delegate void InvalidatedEventHandler();
        public delegate void ValidatedEventHandler();
        public delegate void ValidatingEventHandler();

        private Type _BasicType;
        private bool _IsEmpty;
        private bool _IsEmptyAllowed;
        private object _IsEmptyMessage;
        private object _InValidateMessage;
        
        public event ValidatingEventHandler Validating;
        public event ValidatedEventHandler Validated;
        public event InvalidatedEventHandler Invalidated;

        public TaricNoValidator(string Name) : base(Name)
        {
            _BasicType = null;
            _IsEmpty = false;
            _IsEmptyAllowed = false;
            _IsEmptyMessage = null;
            _InValidateMessage = null;
        }

        public bool EmptyAllowed
        {
            get { return _IsEmptyAllowed; }
            set { _IsEmptyAllowed = value; }
        }

        public bool IsEmpty
        {
            get { return _IsEmpty; }
        }

        public object IsEmptyMessage
        {
            get { return _IsEmptyMessage; }
            set { _IsEmptyMessage = RuntimeHelpers.GetObjectValue(value); }
        }

        public override object InValidateMessage
        {
            get { return _InValidateMessage; }
        }

        public override string ErrorText
        {
            get { return ""; }
        }

        public override bool Validate(object Value)
        {
            bool IsValid = false;
            bool Check = true;
            int Lange;
            if (GeneralMessage == null)
            {
                throw new ArgumentException(
                    "General-Message wurde nicht angegeben!");
            }
            _IsEmpty = false;
            _InValidateMessage = null;
            Validating?.Invoke();

            if (Bypasses != null & Value != null)
            {
                foreach (string ByPassValue in Bypasses)
                {
                    if (Operators.CompareString(Value.ToString(), ByPassValue, false) == 0)
                    {
                        IsValid = true;
                        Check = false;
                        break;
                    }
                }
            }

            if (Check)
            {
                if (Value.ToString().Trim().Length == 0)
                {
                    if (!_IsEmptyAllowed)
                    {
                        _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
                        IsValid = false;
                        Check = false;
                    }
                    else
                    {
                        IsValid = true;
                        Check = false;
                    }
                }
            }

            if (Check)
            {
                Lange = Value.ToString().Length;
                if (Lange != 8 & Lange != 10 & Lange != 11)
                {
                    Check = false;
                    IsValid = false;
                }

                if (Check)
                {
                    IsValid = true;
                    var Regex = new Regex("^[0-9]+$");
                    if (!Regex.Match(Value.ToString()).Success)
                    {
                        IsValid = false;
                    }
                }
            }

            if (!IsValid)
            {
                if (_InValidateMessage == null)
                {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
                }

                Invalidated?.Invoke();
            }
            else
            {
                _InValidateMessage = null;
                Validated?.Invoke();
            }

            return IsValid;
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException(
                "Validate für Details wird von diesem Validator nicht unterstützt");
        }

        public override Validator Clone()
        {
            return new TaricNoValidator(Name) { RelatedObjects = RelatedObjects, GeneralMessage = RuntimeHelpers.GetObjectValue(GeneralMessage), EmptyAllowed = EmptyAllowed, IsEmptyMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage) };
        }
    }
}
