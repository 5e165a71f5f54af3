using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;

namespace oblaDor.Validators
{
    public class IntegerValidator : Validator
    {
        private Type _BasicType;
        private long _LowerBound;
        private long _UpperBound;
        private bool _ZeroAllowed;
        private bool _IsZero;
        private bool _IsEmpty;
        private bool _IsEmptyAllowed;
        private object _IsEmptyMessage;
        private object _IsZeroMessage;
        private object _NotInRangeMessage;
        private object _IsDecimalMessage;
        private object _ContentsInvalidCharsMessage;
        private object _InValidateMessage;
        
        public delegate void ValidatingEventHandler();

        private ValidatingEventHandler ValidatingEvent;

        public event ValidatingEventHandler Validating {
            add {
                ValidatingEventHandler validatingEventHandler = ValidatingEvent;
                ValidatingEventHandler validatingEventHandler2;
                do {
                    validatingEventHandler2 = validatingEventHandler;
                    ValidatingEventHandler value2 = (ValidatingEventHandler)
                        Delegate.Combine(validatingEventHandler2, value);
                    validatingEventHandler = Interlocked.CompareExchange(ref ValidatingEvent,
                                                                         value2, validatingEventHandler2);
                } while ((object)validatingEventHandler != (object)validatingEventHandler2);
            }
            remove {
                ValidatingEventHandler validatingEventHandler = ValidatingEvent;
                ValidatingEventHandler validatingEventHandler2;
                do {
                    validatingEventHandler2 = validatingEventHandler;
                    ValidatingEventHandler value2 = (ValidatingEventHandler)
                        Delegate.Remove(validatingEventHandler2, value);
                    validatingEventHandler = Interlocked.CompareExchange(ref ValidatingEvent,
                                                                         value2, validatingEventHandler2);
                } while ((object)validatingEventHandler != (object)validatingEventHandler2);
            }
        }

        public delegate void ValidatedEventHandler();

        private ValidatedEventHandler ValidatedEvent;

        public event ValidatedEventHandler Validated {
            add {
                ValidatedEventHandler validatedEventHandler = ValidatedEvent;
                ValidatedEventHandler validatedEventHandler2;
                do {
                    validatedEventHandler2 = validatedEventHandler;
                    ValidatedEventHandler value2 = (ValidatedEventHandler)
                        Delegate.Combine(validatedEventHandler2, value);
                    validatedEventHandler = Interlocked.CompareExchange(ref ValidatedEvent,
                                                                        value2, validatedEventHandler2);
                } while ((object)validatedEventHandler != (object)validatedEventHandler2);
            }
            remove {
                ValidatedEventHandler validatedEventHandler = ValidatedEvent;
                ValidatedEventHandler validatedEventHandler2;
                do {
                    validatedEventHandler2 = validatedEventHandler;
                    ValidatedEventHandler value2 = (ValidatedEventHandler)
                        Delegate.Remove(validatedEventHandler2, value);
                    validatedEventHandler = Interlocked.CompareExchange(ref ValidatedEvent,
                                                                        value2, validatedEventHandler2);
                } while ((object)validatedEventHandler != (object)validatedEventHandler2);
            }
        }

        public delegate void InvalidatedEventHandler();

        private InvalidatedEventHandler InvalidatedEvent;

        public event InvalidatedEventHandler Invalidated {
            add {
                InvalidatedEventHandler invalidatedEventHandler = InvalidatedEvent;
                InvalidatedEventHandler invalidatedEventHandler2;
                do {
                    invalidatedEventHandler2 = invalidatedEventHandler;
                    InvalidatedEventHandler value2 = (InvalidatedEventHandler)
                        Delegate.Combine(invalidatedEventHandler2, value);
                    invalidatedEventHandler = Interlocked.CompareExchange(ref InvalidatedEvent,
                                                                          value2, invalidatedEventHandler2);
                } while ((object)invalidatedEventHandler != (object)invalidatedEventHandler2);
            }
            remove {
                InvalidatedEventHandler invalidatedEventHandler = InvalidatedEvent;
                InvalidatedEventHandler invalidatedEventHandler2;
                do {
                    invalidatedEventHandler2 = invalidatedEventHandler;
                    InvalidatedEventHandler value2 = (InvalidatedEventHandler)
                        Delegate.Remove(invalidatedEventHandler2, value);
                    invalidatedEventHandler = Interlocked.CompareExchange(ref InvalidatedEvent,
                                                                          value2, invalidatedEventHandler2);
                } while ((object)invalidatedEventHandler != (object)invalidatedEventHandler2);
            }
        }

        public IntegerValidator(string Name) : base(Name)
        {
            _BasicType = null;
            _LowerBound = long.MinValue;
            _UpperBound = long.MaxValue;
            _ZeroAllowed = false;
            _IsZero = false;
            _IsEmpty = false;
            _IsEmptyAllowed = false;
            _IsEmptyMessage = null;
            _IsZeroMessage = null;
            _NotInRangeMessage = null;
            _IsDecimalMessage = null;
            _ContentsInvalidCharsMessage = null;
            _InValidateMessage = null;
        }

        public Type BasicType {
            get { return _BasicType; }
            set {
                bool valid = false;
                if (Operators.CompareString(value.Name, "Byte", false) == 0) {
                    valid = true;
                    _BasicType = typeof(byte);
                    _LowerBound = byte.MinValue;
                    _UpperBound = byte.MaxValue;
                }
                if (Operators.CompareString(value.Name, "Int16", false) == 0) {
                    valid = true;
                    _BasicType = typeof(short);
                    _LowerBound = short.MinValue;
                    _UpperBound = short.MaxValue;
                }
                if (Operators.CompareString(value.Name, "Int32", false) == 0) {
                    valid = true;
                    _BasicType = typeof(int);
                    _LowerBound = int.MinValue;
                    _UpperBound = int.MaxValue;
                }
                if (Operators.CompareString(value.Name, "Int64", false) == 0) {
                    valid = true;
                    _BasicType = typeof(long);
                    _LowerBound = long.MinValue;
                    _UpperBound = long.MaxValue;
                }
                if (!valid) {
                    throw new ArgumentException("Datentyp wird nicht unterstützt.\r\nDer Validator unterstützt nur Byte, int16, int32 und int64");
                }
            }
        }

        public long LowerBound {
            get { return _LowerBound; }
            set { _LowerBound = value; }
        }

        public long UpperBound {
            get { return _UpperBound; }
            set { _UpperBound = value; }
        }

        public bool ZeroAllowed {
            get {
                return _ZeroAllowed;
            }
            set {
                _ZeroAllowed = value;
            }
        }

        public bool IsZero {
            get {
                return _IsZero;
            }
        }

        public object IsZeroMessage {
            get {
                return _IsZeroMessage;
            }
            set {
                _IsZeroMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public bool EmptyAllowed {
            get {
                return _IsEmptyAllowed;
            }
            set {
                _IsEmptyAllowed = value;
            }
        }

        public bool IsEmpty {
            get {
                return _IsEmpty;
            }
        }

        public object IsEmptyMessage {
            get {
                return _IsEmptyMessage;
            }
            set {
                _IsEmptyMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object NotInRangeMessage {
            get {
                return _NotInRangeMessage;
            }
            set {
                _NotInRangeMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object DecimalMessage {
            get {
                return _IsDecimalMessage;
            }
            set {
                _IsDecimalMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public object ContentsInvalidCharsMessage {
            get {
                return _ContentsInvalidCharsMessage;
            }
            set {
                _ContentsInvalidCharsMessage = RuntimeHelpers.GetObjectValue(value);
            }
        }

        public override object InValidateMessage {
            get {
                return _InValidateMessage;
            }
        }

        public override string ErrorText {
            get {
                return "";
            }
        }

        public override bool Validate(object Value)
        {
            bool valid = false;
            bool ok = true;
            if (_BasicType == null) {
                throw new InvalidOperationException("Basisdatentyp wurde noch nicht festgelegt.");
            }
            if (GeneralMessage == null) {
                throw new ArgumentException("General-Message wurde nicht angegeben!");
            }
            _IsZero = false;
            _IsEmpty = false;
            _InValidateMessage = null;
            ValidatingEventHandler validatingEvent = ValidatingEvent;
            if (validatingEvent != null) {
                validatingEvent();
            }
            if (Bypasses != null & Value != null) {
                foreach (string byPass in Bypasses) {
                    if (Operators.CompareString(Value.ToString(), byPass, false) == 0) {
                        valid = true;
                        break;
                    }
                }
            }
            if (!valid) {
                if (Value.ToString().Trim().Length == 0) {
                    if (!_IsEmptyAllowed) {
                        _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
                        valid = false;
                        ok = false;
                    } else {
                        valid = true;
                        ok = false;
                    }
                }
                if (ok) {
                    valid = ValidateValue(RuntimeHelpers.GetObjectValue(Value));
                }
                if (!valid) {
                    if (_InValidateMessage == null) {
                        _InValidateMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
                    }
                    InvalidatedEventHandler invalidatedEvent = InvalidatedEvent;
                    if (invalidatedEvent != null) {
                        invalidatedEvent();
                    }
                } else {
                    _InValidateMessage = null;
                    ValidatedEventHandler validatedEvent = ValidatedEvent;
                    if (validatedEvent != null) {
                        validatedEvent();
                    }
                }
            }
            return valid;
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }

        private bool ValidateValue(object Value)
        {
            bool valid = true;
            if (_BasicType == typeof(byte)) {
                valid = ValidateByteValue(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(short)) {
                valid = ValidateInt16Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(int)) {
                valid = ValidateInt32Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(long)) {
                valid = ValidateInt64Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (valid && decimal.Compare(Convert.ToDecimal(Convert.ToInt64(RuntimeHelpers.GetObjectValue(Value))),
                    Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value))) !=
                0) {
                valid = false;
                _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsDecimalMessage);
            }
            return valid;
        }

        private bool ValidateByteValue(object Value)
        {
            bool valid = true;
            byte tempValue = 0;
            bool ok = true;
            try {
                tempValue = Convert.ToByte(RuntimeHelpers.GetObjectValue(Value));
            } catch (Exception ex) {
                valid = false;
                if (ex is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (valid) {
                if (!ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    ok = false;
                }
            }
            if (ok) {
                if (valid && tempValue < _LowerBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (valid && tempValue > _UpperBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return valid;
        }

        private bool ValidateInt16Value(object Value)
        {
            bool valid = true;
            short tempValue = 0;
            bool ok = true;
            try {
                tempValue = Convert.ToInt16(RuntimeHelpers.GetObjectValue(Value));
                decimal decimalValue = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal roundedValue = Convert.ToDecimal(Convert.ToInt16(decimalValue));
                if (decimal.Compare(decimalValue, roundedValue) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                valid = false;
                if (ex is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (valid) {
                if (!ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    ok = false;
                }
            }
            if (ok) {
                if (valid && tempValue < _LowerBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (valid && tempValue > _UpperBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return valid;
        }

        private bool ValidateInt32Value(object Value)
        {
            bool valid = true;
            int tempValue = 0;
            bool ok = true;
            try {
                tempValue = Convert.ToInt32(RuntimeHelpers.GetObjectValue(Value));
                decimal decimalValue = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal roundedValue = Convert.ToDecimal(Convert.ToInt32(decimalValue));
                if (decimal.Compare(decimalValue, roundedValue) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                valid = false;
                if (ex is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (valid) {
                if (!ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0) {
                    _IsZero = true;
                    ok = false;
                }
            }
            if (ok) {
                if (valid && tempValue < _LowerBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (valid && tempValue > _UpperBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return valid;
        }

        private bool ValidateInt64Value(object Value)
        {
            bool valid = true;
            long tempValue = 0L;
            bool ok = true;
            try {
                tempValue = Convert.ToInt64(RuntimeHelpers.GetObjectValue(Value));
                decimal decimalValue = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal roundedValue = Convert.ToDecimal(Convert.ToInt64(decimalValue));
                if (decimal.Compare(decimalValue, roundedValue) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                valid = false;
                if (ex is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (valid) {
                if (!ZeroAllowed && tempValue == 0L) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0L) {
                    _IsZero = true;
                    ok = false;
                }
            }
            if (ok) {
                if (valid && tempValue < _LowerBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (valid && tempValue > _UpperBound) {
                    valid = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return valid;
        }

        public override Validator Clone()
        {
            return new IntegerValidator(Name) {
                RelatedObjects = RelatedObjects,
                GeneralMessage = RuntimeHelpers.GetObjectValue(GeneralMessage),
                BasicType = _BasicType,
                EmptyAllowed = EmptyAllowed,
                ZeroAllowed = ZeroAllowed,
                IsZeroMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage),
                IsEmptyMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage),
                LowerBound = _LowerBound,
                UpperBound = _UpperBound
            };
        }
    }
}
