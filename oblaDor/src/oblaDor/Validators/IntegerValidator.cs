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
                bool flag = false;
                if (Operators.CompareString(value.Name, "Byte", false) == 0) {
                    flag = true;
                    _BasicType = typeof(byte);
                    _LowerBound = 0L;
                    _UpperBound = 255L;
                }
                if (Operators.CompareString(value.Name, "Int16", false) == 0) {
                    flag = true;
                    _BasicType = typeof(short);
                    _LowerBound = -32768L;
                    _UpperBound = 32767L;
                }
                if (Operators.CompareString(value.Name, "Int32", false) == 0) {
                    flag = true;
                    _BasicType = typeof(int);
                    _LowerBound = -2147483648L;
                    _UpperBound = 2147483647L;
                }
                if (Operators.CompareString(value.Name, "Int64", false) == 0) {
                    flag = true;
                    _BasicType = typeof(long);
                    _LowerBound = long.MinValue;
                    _UpperBound = long.MaxValue;
                }
                if (!flag) {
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
            bool flag = false;
            bool flag2 = true;
            if ((object)_BasicType == null) {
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
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag) {
                if (Value.ToString().Trim().Length == 0) {
                    if (!_IsEmptyAllowed) {
                        _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
                        flag = false;
                        flag2 = false;
                    } else {
                        flag = true;
                        flag2 = false;
                    }
                }
                if (flag2) {
                    flag = ValidateValue(RuntimeHelpers.GetObjectValue(Value));
                }
                if (!flag) {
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
            return flag;
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }

        private bool ValidateValue(object Value)
        {
            bool flag = true;
            if (_BasicType == typeof(byte)) {
                flag = ValidateByteValue(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(short)) {
                flag = ValidateInt16Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(int)) {
                flag = ValidateInt32Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (_BasicType == typeof(long)) {
                flag = ValidateInt64Value(RuntimeHelpers.GetObjectValue(Value));
            }
            if (flag && decimal.Compare(Convert.ToDecimal(Convert.ToInt64(RuntimeHelpers.GetObjectValue(Value))),
                    Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value))) !=
                0) {
                flag = false;
                _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsDecimalMessage);
            }
            return flag;
        }

        private bool ValidateByteValue(object Value)
        {
            bool flag = true;
            byte b = 0;
            bool flag2 = true;
            try {
                b = Convert.ToByte(RuntimeHelpers.GetObjectValue(Value));
            } catch (Exception ex) {
                Exception ex2 = ex;
                flag = false;
                if (ex2 is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (flag) {
                if (!ZeroAllowed && (int)b == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    flag = false;
                }
                if (ZeroAllowed && (int)b == 0) {
                    _IsZero = true;
                    flag2 = false;
                }
            }
            if (flag2) {
                if (flag && (long)b < _LowerBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (flag && (long)b > _UpperBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return flag;
        }

        private bool ValidateInt16Value(object Value)
        {
            bool flag = true;
            short num = 0;
            bool flag2 = true;
            try {
                num = Convert.ToInt16(RuntimeHelpers.GetObjectValue(Value));
                decimal num2 = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal num3 = Convert.ToDecimal(Convert.ToInt16(num2));
                if (decimal.Compare(num2, num3) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                Exception ex2 = ex;
                flag = false;
                if (ex2 is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (flag) {
                if (!ZeroAllowed && (int)num == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    flag = false;
                }
                if (ZeroAllowed && (int)num == 0) {
                    _IsZero = true;
                    flag2 = false;
                }
            }
            if (flag2) {
                if (flag && (long)num < _LowerBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (flag && (long)num > _UpperBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return flag;
        }

        private bool ValidateInt32Value(object Value)
        {
            bool flag = true;
            int num = 0;
            bool flag2 = true;
            try {
                num = Convert.ToInt32(RuntimeHelpers.GetObjectValue(Value));
                decimal num2 = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal num3 = Convert.ToDecimal(Convert.ToInt32(num2));
                if (decimal.Compare(num2, num3) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                Exception ex2 = ex;
                flag = false;
                if (ex2 is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (flag) {
                if (!ZeroAllowed && num == 0) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    flag = false;
                }
                if (ZeroAllowed && num == 0) {
                    _IsZero = true;
                    flag2 = false;
                }
            }
            if (flag2) {
                if (flag && (long)num < _LowerBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (flag && (long)num > _UpperBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return flag;
        }

        private bool ValidateInt64Value(object Value)
        {
            bool flag = true;
            long num = 0L;
            bool flag2 = true;
            try {
                num = Convert.ToInt64(RuntimeHelpers.GetObjectValue(Value));
                decimal num2 = Convert.ToDecimal(RuntimeHelpers.GetObjectValue(Value));
                decimal num3 = Convert.ToDecimal(Convert.ToInt64(num2));
                if (decimal.Compare(num2, num3) != 0) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            } catch (Exception ex) {
                Exception ex2 = ex;
                flag = false;
                if (ex2 is OverflowException) {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                } else {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_ContentsInvalidCharsMessage);
                }
            }
            if (flag) {
                if (!ZeroAllowed && num == 0L) {
                    _IsZero = true;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsZeroMessage);
                    flag = false;
                }
                if (ZeroAllowed && num == 0L) {
                    _IsZero = true;
                    flag2 = false;
                }
            }
            if (flag2) {
                if (flag && num < _LowerBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
                if (flag && num > _UpperBound) {
                    flag = false;
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_NotInRangeMessage);
                }
            }
            return flag;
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
