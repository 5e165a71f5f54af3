using System;
using System.Data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace oblaDor.Validators
{
    using Strings = Microsoft.VisualBasic.Strings;
    public class StringValidator : Validator
    {
        #region  Events 

        public delegate void ValidatingEventHandler();
        public event ValidatingEventHandler Validating;
        public delegate void ValidatedEventHandler();
        public event ValidatedEventHandler Validated;
        public delegate void InvalidatedEventHandler();
        public event InvalidatedEventHandler Invalidated;
        #endregion

        private char[] _AllowedChars;
        private int _MinLength;
        private int _MaxLength;
        private object _GeneralMessage;
        private object _InValidateMessage;
        private bool _ZeroAllowed;
        private bool _IsZero;
        private object _IsZeroMessage;
        private bool _IsEmpty;
        private object _IsEmptyMessage;
        private object _ContentsInvalidCharsMessage;
        private object _MinLengthExceededMessage;
        private object _MaxLengthExceededMessage;
        private string _ErrorText;
        private char[] _NotAllowedChars;
        public char[] AllowedChars
        {
            get
            {
                return _AllowedChars;
            }
            set
            {
                _AllowedChars = value;
            }
        }

        public char[] NotAllowedChars
        {
            get
            {
                return _NotAllowedChars;
            }
            set
            {
                _NotAllowedChars = value;
            }
        }

        public StringValidator(string Name) : base(Name)
        {
            _AllowedChars = null;
            _MinLength = 1;
            _MaxLength = -1;
            _GeneralMessage = null;
            _InValidateMessage = null;
            _ZeroAllowed = false;
            _IsZero = false;
            _IsZeroMessage = null;
            _IsEmpty = false;
            _IsEmptyMessage = null;
            _ContentsInvalidCharsMessage = null;
            _MinLengthExceededMessage = null;
            _MaxLengthExceededMessage = null;
            _ErrorText = "";
            _NotAllowedChars = null;
        }

        public int MaxLength
        {
            get
            {
                return _MaxLength;
            }
            set
            {
                if ((value > 0) | value == -1)
                {
                    if (value != -1)
                    {
                        if (value < _MinLength)
                        {
                            throw new ArgumentException("Die Maximallänge darf nicht kleiner als die Mindestlänge sein!");
                        }
                    }
                    _MaxLength = value;
                }
                else
                {
                    throw new ArgumentException("Die Maximallänge muss größer 0 oder -1 für unendlich sein!");
                }
            }
        }

        public int MinLength
        {
            get
            {
                return _MinLength;
            }
            set
            {
                if (value >= 0)
                {
                    if (_MaxLength != -1)
                    {
                        if (value > _MaxLength)
                        {
                            throw new ArgumentException("Die Mindestlänge darf nicht größer als die maximallänge sein!");
                        }
                    }
                    _MinLength = value;
                }
                else
                {
                    throw new ArgumentException("Die Mindestlänge muss größer oder gleich 0 sein!");
                }
            }
        }

        public bool ZeroAllowed
        {
            get
            {
                return _ZeroAllowed;
            }
            set
            {
                _ZeroAllowed = value;
            }
        }

        public bool IsZero
        {
            get
            {
                return _IsZero;
            }
        }

        public object IsZeroMessage
        {
            get
            {
                return _IsZeroMessage;
            }
            set
            {
                _IsZeroMessage = RuntimeHelpers.GetObjectValue(value);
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
                return _ErrorText;
            }
        }

        public object MinLengthExceededMessage
        {
            get
            {
                return _MinLengthExceededMessage;
            }
            set
            {
                _MinLengthExceededMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object MaxLengthExceededMessage
        {
            get
            {
                return _MaxLengthExceededMessage;
            }
            set
            {
                _MaxLengthExceededMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object ContentsInvalidCharsMessage
        {
            get
            {
                return _ContentsInvalidCharsMessage;
            }
            set
            {
                _ContentsInvalidCharsMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public override object InValidateMessage
        {
            get
            {
                return _InValidateMessage;
            }
        }

        public override bool Validate(object Value)
        {
            bool _Validated = false;
            bool DoValidate = true;
            if (GeneralMessage == null)
            {
                throw new System.ArgumentException("General-Message wurde nicht angegeben!");
            }

            if (_NotAllowedChars != null && _NotAllowedChars.Count() > 0 && _AllowedChars != null && _AllowedChars.Count() > 0)
            {
                throw new System.ArgumentException("Die gleichzeitige Angabe von erlaubten und nicht erlaubten Zeichen ist unzulässig!");
            }

            _IsZero = false;
            _IsEmpty = false;

            _InValidateMessage = null;

            if (Validating != null)
                Validating();

            if (Value.ToString().Trim().Length == 0)
            {
                _IsEmpty = true;
                if (_MinLength > 0)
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
            bool _Validated = true;
            string strVal = Value.ToString();
            _ErrorText = "";

            if (_Validated == true)
            {
                //Min-Länge prüfen
                if (strVal.Length < _MinLength)
                {
                    _Validated = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_MinLengthExceededMessage);
                }
            }

            if (_Validated == true)
            {
                //Max-Länge prüfen
                if (_MaxLength != -1 && strVal.Length > _MaxLength)
                {
                    _Validated = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_MaxLengthExceededMessage);
                }
            }

            if (_Validated == true)
            {
                if (ZeroAllowed == false)
                {
                    _IsZero = false;
                    decimal NumVal = -1;
                    if (decimal.TryParse(strVal, out NumVal))
                    {
                        if (decimal.Compare(NumVal, 0) == 0)
                        {
                            _IsZero = true;
                            if (_ZeroAllowed == false)
                            {
                                _Validated = false;
                                _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                            }
                        }
                    }
                }
            }

            if (_Validated == true)
            {
                if (CheckAllowedChars(strVal) == false)
                {
                    _Validated = false;
                }
            }

            if (_Validated == true)
            {
                if (CheckNotAllowedChars(strVal) == false)
                {
                    _Validated = false;
                }
            }

            return _Validated;
        }

        public override Validator Clone()
        {
            StringValidator Cloned = new StringValidator(Name);
            Cloned.RelatedObjects = RelatedObjects;
            Cloned.GeneralMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
            Cloned.AllowedChars = AllowedChars;
            Cloned.ContentsInvalidCharsMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
            Cloned.MaxLength = _MaxLength;
            Cloned._MaxLengthExceededMessage = RuntimeHelpers.GetObjectValue(_MaxLengthExceededMessage);
            Cloned.MinLength = _MinLength;
            Cloned._MinLengthExceededMessage = RuntimeHelpers.GetObjectValue(_MinLengthExceededMessage);
            Cloned.ZeroAllowed = ZeroAllowed;
            Cloned.IsZeroMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
            Cloned.IsEmptyMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
            return Cloned;
        }

        private bool CheckAllowedChars(string ValueToCheck)
        {
            bool _Validated = true;
            bool DoCheck = true;
            List<char> InvalidChars = null;

            if (ValueToCheck.Length == 0)
            {
                DoCheck = false;
            }

            if (DoCheck == true)
            {
                if (_AllowedChars == null || _AllowedChars.Length == 0)
                {
                    DoCheck = false;
                }
            }

            if (DoCheck == true)
            {
                InvalidChars = (from c in (from c in ValueToCheck
                                           where ((from a in _AllowedChars
                                                   where a == c
                                                   select a).ToList().Count == 0)
                                           select (c)).Distinct()
                                select (c)).ToList();
                if (InvalidChars == null || InvalidChars.Count == 0)
                {
                    DoCheck = false;
                }
            }

            if (DoCheck == true)
            {
                _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                _Validated = false;
                foreach (char c in InvalidChars)
                {
                    string InvalidCharDescription = GetInvalidCharDescription(c);
                    if (Operators.CompareString(InvalidCharDescription, "", false) != 0)
                    {
                        if (Operators.CompareString(_ErrorText, "", false) != 0)
                        {
                            _ErrorText += ",";
                        }
                        _ErrorText += InvalidCharDescription;
                    }
                }
            }

            return _Validated;
        }

        private bool CheckNotAllowedChars(string ValueToCheck)
        {
            bool _Validated = true;
            bool DoCheck = true;
            List<char> InvalidChars = null;

            if (ValueToCheck.Length == 0)
            {
                DoCheck = false;
            }

            if (DoCheck == true)
            {
                if (_NotAllowedChars == null || _NotAllowedChars.Length == 0)
                {
                    DoCheck = false;
                }
            }

            if (DoCheck == true)
            {
                InvalidChars = (from c in (from c in ValueToCheck
                                           where ((from a in _NotAllowedChars
                                                   where a == c
                                                   select a).ToList().Count > 0)
                                           select (c)).Distinct()
                                select (c)).ToList();
                if (InvalidChars == null || InvalidChars.Count == 0)
                {
                    DoCheck = false;
                }
            }

            if (DoCheck == true)
            {
                _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                _Validated = false;
                foreach (char c in InvalidChars)
                {
                    string InvalidCharDescription = GetInvalidCharDescription(c);
                    if (Operators.CompareString(InvalidCharDescription, "", false) != 0)
                    {
                        if (Operators.CompareString(_ErrorText, "", false) != 0)
                        {
                            _ErrorText += ",";
                        }
                        _ErrorText += InvalidCharDescription;
                    }
                }
            }

            return _Validated;
        }

        private string GetInvalidCharDescription(char InvalidChar)
        {
            string ReturnDescription = "";
            int AscVal = Strings.Asc(InvalidChar);
            if (AscVal == 32)
            {
                ReturnDescription = "LEER";
            }
            else if (AscVal < 20 || AscVal == 91 || AscVal == 92 || AscVal == 93 || AscVal == 94 || AscVal == 129 || AscVal == 141 || AscVal == 143 || AscVal == 144 || AscVal == 157 || AscVal == 160 || AscVal == 173)
            {
                ReturnDescription = "Code = " + Strings.Asc(InvalidChar).ToString();
            }
            else
            {
                ReturnDescription = Conversions.ToString(InvalidChar);
            }

            if (ReturnDescription.Length == 0)
            {
                throw new ApplicationException("Nicht behandeltes unzulässiges Zeichen!");
            }

            return ReturnDescription;
        }
    }
}
