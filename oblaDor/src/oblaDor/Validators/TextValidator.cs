using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace oblaDor.Validators
{
    public class TextValidator : Validator
    {
        #region events

        public delegate void ValidatingEventHandler();
        public event ValidatingEventHandler Validating;
        public delegate void ValidatedEventHandler();
        public event ValidatedEventHandler Validated;
        public delegate void InvalidatedEventHandler();
        public event InvalidatedEventHandler Invalidated;
        #endregion

        private string[] _AllowedWords;
        private bool _IsEmptyAllowed;
        private bool _IsEmpty;
        private object _IsEmptyMessage;
        private object _GeneralMessage;
        private object _InValidateMessage;
        private bool _CaseSensitive;
        private bool _ExactMatchNeeded;
        public bool EmptyAllowed
        {
            get
            {
                return _IsEmptyAllowed;
            }
            set
            {
                _IsEmptyAllowed = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _IsEmpty;
            }
        }

        public object IsEmptyMessage
        {
            get
            {
                return _IsEmptyMessage;
            }
            set
            {
                _IsEmptyMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public override string ErrorText
        {
            get
            {
                throw new System.NotSupportedException("Errortext wird von dieser Klasse nicht unterstützt");
            }
        }

        public string[] AllowedWords
        {
            get
            {
                return _AllowedWords;
            }
            set
            {
                _AllowedWords = value;
            }
        }

        public bool CaseSensitive
        {
            get
            {
                return _CaseSensitive;
            }
            set
            {
                _CaseSensitive = value;
            }
        }

        public bool ExactMatchNeeded
        {
            get
            {
                return _ExactMatchNeeded;
            }
            set
            {
                _ExactMatchNeeded = value;
            }
        }

        public override object InValidateMessage
        {
            get
            {
                return _InValidateMessage;
            }
        }

        public TextValidator(string Name) : base(Name)
        {
            _AllowedWords = null;
            _IsEmptyAllowed = false;
            _IsEmpty = false;
            _IsEmptyMessage = null;
            _GeneralMessage = null;
            _InValidateMessage = null;
            _CaseSensitive = false;
            _ExactMatchNeeded = true;
        }

        public override bool Validate(object Value)
        {
            bool _Validated = false;
            bool DoValidate = true;

            if (GeneralMessage == null)
            {
                throw new System.ArgumentException("General-Message wurde nicht angegeben!");
            }

            if (_AllowedWords == null || _AllowedWords.Length <= 0)
            {
                throw new System.ArgumentException("Keine Wörterliste für Vergleich angegeben (AllowedWords)");
            }

            _IsEmpty = false;
            _InValidateMessage = null;

            if (Validating != null)
                Validating();

            if (Value.ToString().Trim().Length == 0)
            {
                if (_IsEmptyAllowed == false)
                {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
                    _Validated = false;
                    DoValidate = false;
                }
                else
                {
                    _Validated = true;
                    DoValidate = false;
                }
            }

            if (DoValidate)
            {
                _Validated = ValidateValue(RuntimeHelpers.GetObjectValue(Value));
            }

            if (_Validated == false)
            {
                if (_InValidateMessage == null)
                {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
                }
                if (Invalidated != null)
                    Invalidated();
            }
            else
            {
                _InValidateMessage = null;
                if (Validated != null)
                    Validated();
            }

            return _Validated;
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new System.NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }

        private bool ValidateValue(object Value)
        {
            bool _Validated = false;
            string strVal = Value.ToString();
            if (_CaseSensitive == false)
            {
                strVal = strVal.ToUpper();
            }

            string[] strArray = AllowedWords;
            for (int i = 0; i < strArray.Length; i++)
            {
                string AllowedWord = strArray[i];

                if (this._CaseSensitive == false)
                {
                    AllowedWord = AllowedWord.ToUpper();
                }

                if (_ExactMatchNeeded == true)
                {
                    if (Operators.CompareString(AllowedWord, strVal, false) == 0)
                    {
                        _Validated = true;
                        break;
                    }
                }
                else
                {
                    if (strVal.Contains(AllowedWord) == true)
                    {
                        _Validated = true;
                        break;
                    }
                }
            }

            return _Validated;
        }

        public override Validator Clone()
        {
            TextValidator Cloned = new TextValidator(Name);
            Cloned.RelatedObjects = RelatedObjects;
            Cloned.AllowedWords = _AllowedWords;
            Cloned.GeneralMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
            Cloned.CaseSensitive = _CaseSensitive;
            Cloned.ExactMatchNeeded = _ExactMatchNeeded;
            Cloned.EmptyAllowed = this.EmptyAllowed;
            Cloned.IsEmptyMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
            return Cloned;
        }
    }
}
