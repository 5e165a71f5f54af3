using System;
using Microsoft.VisualBasic;
using System.Data;

namespace oblaDor.Validators
{
    /// <summary>
    /// Validiert primitive Decimal- oder Doubletypen (moeglich soll auch Integer sein)
    /// </summary>
    public class DecimalValidator : Validator
    {
        /// <summary>
        /// Basisdatentyp des zu pruefenden Wertes
        /// </summary>
        private Type _BasicType;

        /// <summary>
        /// Untere Grenze des Wertebereichs
        /// </summary>
        private double _LowerBound;

        /// <summary>
        /// Obere Grenze des WErtebereichs
        /// </summary>
        private double _UpperBound;

        /// <summary>
        /// Null zulaessig?
        /// </summary>
        private bool _ZeroAllowed;

        /// <summary>
        /// Ist der Wert Null?
        /// </summary>
        private bool _IsZero;

        /// <summary>
        /// Fehlermeldung, wenn Null nicht zulässig ist
        /// </summary>
        private object _IsZeroMessage;

        /// <summary>
        /// Ist der Wert leer?
        /// </summary>
        private bool _IsEmpty;

        /// <summary>
        /// Leer zulässig?
        /// </summary>
        private bool _IsEmptyAllowed;

        /// <summary>
        /// Fehlermeldung, wenn der Wert leer ist und nicht leer sein darf
        /// </summary>
        private object _IsEmptyMessage; // benutzerdefinierte Fehlermeldung bei Empty

        /// <summary>
        /// Minimale Anzahl an Nachkommastellen
        /// </summary>
        private byte _MinDecimalPlaces;

        /// <summary>
        /// Fehlermeldung, wenn die Mindestanzahl an Nachkommastellen überschritten wird
        /// </summary>
        private object _MinDecPlacesExceededMessage;

        /// <summary>
        /// Maximale Anzahl an Nachkommastellen
        /// </summary>
        private byte _MaxDecimalPlaces;

        /// <summary>
        /// Fehlermeldung, wenn die Höchstzahl an Nachkommastellen überschritten wird
        /// </summary>
        private object _MaxDecPlacesExceededMessage;

        /// <summary>
        /// Fehlermeldung, wenn der Wert außerhalb des zulässigen Bereichs liegt
        /// </summary>
        private object _NotInRangeMessage;

        /// <summary>
        /// Fehlermeldung, wenn der Wert Zeichen enthält, dies nicht für den Datentyp erlaubt, bzw. Nachkommastellen unzulässigerweise vorhanden sind
        /// </summary>
        private object _ContentsInvalidCharsMessage;

        /// <summary>
        /// Fehlermeldung, wenn der Wert OverflowException auslöst, was darauf schlißen lässt, dass der Wert außerhalb des zulässigen Bereichs liegt
        /// </summary>
        private object _InValidateMessage;

        /// <summary>
        /// Meldung, wenn der Wert nicht zulässig ist
        /// </summary>
        public override object InValidateMessage => _InValidateMessage;

        /// <summary>
        /// Delegat, der nach Löschen der Meldungen aber noch vor der Prüfung aufgerufen wird
        /// </summary>
        public delegate void ValidatingEventHandler();

        /// <summary>
        /// Event, das nach Löschen der Meldungen aber noch vor der Prüfung ausgelöst wird
        /// </summary>
        private ValidatingEventHandler ValidatingEvent;

        /// <summary>
        /// Event, das nach Löschen der Meldungen aber noch vor der Prüfung ausgelöst wird
        /// </summary>
        public event ValidatingEventHandler Validating
        {
            add { ValidatingEvent += value; }
            remove { ValidatingEvent -= value; }
        }

        /// <summary>
        /// Delegat, der ausgelöst wird, wenn der Wert gültig ist
        /// </summary>
        public delegate void ValidatedEventHandler();

        /// <summary>
        /// Event, das ausgelöst wird, wenn der Wert gültig ist
        /// </summary>
        private ValidatedEventHandler ValidatedEvent;

        /// <summary>
        /// Event, das ausgelöst wird, wenn der Wert gültig ist
        /// </summary>
        public event ValidatedEventHandler Validated
        {
            add { ValidatedEvent += value; }
            remove { ValidatedEvent -= value; }
        }

        /// <summary>
        /// Delegat, der ausgelöst wird, wenn der Wert nicht gültig ist
        /// </summary>
        public delegate void InvalidatedEventHandler();

        /// <summary>
        /// Event, das ausgelöst wird, wenn der Wert nicht gültig ist
        /// </summary>
        private InvalidatedEventHandler InvalidatedEvent;

        /// <summary>
        /// Event, das ausgelöst wird, wenn der Wert nicht gültig ist
        /// </summary>
        public event InvalidatedEventHandler Invalidated
        {
            add { InvalidatedEvent += value; }
            remove { InvalidatedEvent -= value; }
        }

        public DecimalValidator(string Name) : base(Name)
        {
            _BasicType = null;
            _LowerBound = double.MinValue;
            _UpperBound = double.MaxValue;
            _ZeroAllowed = false;
            _IsZero = false;
            _IsZeroMessage = null;
            _IsEmpty = false;
            _IsEmptyAllowed = false;
            _IsEmptyMessage = null;
            _MinDecimalPlaces = 0;
            _MinDecPlacesExceededMessage = null;
            _MaxDecimalPlaces = 2;
            _MaxDecPlacesExceededMessage = null;
            _NotInRangeMessage = null;
            _ContentsInvalidCharsMessage = null;
            _InValidateMessage = null;
        }

        /// <summary>
        /// Angabe des .NET-Datentyps
        /// </summary>
        public System.Type BasicType
        {
            get
            {
                return _BasicType;
            }
            set
            {
                bool valid = false;
                // decimal
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value.Name, "Decimal", false) == 0)
                {
                    valid = true;
                    _BasicType = typeof(decimal);
                    _LowerBound = -7.922816251426434E+28;
                    _UpperBound = 7.922816251426434E+28;
                }

                // double
                if (Microsoft.VisualBasic.CompilerServices.Operators.CompareString(value.Name, "Double", false) == 0)
                {
                    valid = true;
                    _BasicType = typeof(double);
                    _LowerBound = double.MinValue;
                    _UpperBound = double.MaxValue;
                }

                if (!valid)
                {
                    throw new ArgumentException("Datentyp wird nicht unterstützt.\r\nDer Validator unterstützt nur Byte, int16, int32 und int64");
                }
            }
        }

        /// <summary>
        /// Untere Grenze des Wertebereichs
        /// </summary>
        public double LowerBound
        {
            get
            {
                return _LowerBound;
            }
            set
            {
                _LowerBound = value;
            }
        }

        /// <summary>
        /// Obere Grenze des Wertebereichs
        /// </summary>
        public double UpperBound
        {
            get
            {
                return _UpperBound;
            }
            set
            {
                _UpperBound = value;
            }
        }

        /// <summary>
        /// Null zulaessig?
        /// </summary>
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

        /// <summary>
        /// Ist der Wert Null?
        /// </summary>
        public bool IsZero
        {
            get
            {
                return _IsZero;
            }
        }

        /// <summary>
        /// Fehlermeldung, wenn Null nicht zulässig ist
        /// </summary>
        public object IsZeroMessage
        {
            get
            {
                return _IsZeroMessage;
            }
            set
            {
                _IsZeroMessage = value;
            }
        }

        /// <summary>
        /// Leer zulaessig?
        /// </summary>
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

        /// <summary>
        /// Ist der Wert leer?
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _IsEmpty;
            }
        }

        /// <summary>
        /// Fehlermeldung, wenn der Wert leer ist und nicht leer sein darf
        /// </summary>
        public object IsEmptyMessage
        {
            get
            {
                return _IsEmptyMessage;
            }
            set
            {
                _IsEmptyMessage = value;
            }
        }

        /// <summary>
        /// Minimale Anzahl an Nachkommastellen
        /// </summary>
        public byte MinDecimalPlaces
        {
            get
            {
                return _MinDecimalPlaces;
            }
            set
            {
                if (value >= 0)
                {
                    if (_MinDecimalPlaces > _MaxDecimalPlaces)
                    {
                        throw new ArgumentException("MinDecimalPlaces darf nicht größer als MaxDecimalPlaces sein!");
                    }
                    _MinDecimalPlaces = value;
                }
                else
                {
                    throw new ArgumentException("MinDecimalPlaces muss ein Wert größer oder gleich 0 sein.");
                }
            }
        }

        /// <summary>
        /// Fehlermeldung, wenn die Mindestanzahl an Nachkommastellen überschritten wird
        /// </summary>
        public object MinDecPlacesExceededMessage
        {
            get
            {
                return _MinDecPlacesExceededMessage;
            }
            set
            {
                _MinDecPlacesExceededMessage = value;
            }
        }

        /// <summary>
        /// Maximale Anzahl an Nachkommastellen
        /// </summary>
        public byte MaxDecimalPlaces
        {
            get
            {
                return _MaxDecimalPlaces;
            }
            set
            {
                if (value >= 0)
                {
                    if (_MaxDecimalPlaces < _MinDecimalPlaces)
                    {
                        throw new ArgumentException("MaxDecimalPlaces darf nicht kleiner als MinDecimalPlaces sein!");
                    }
                    _MaxDecimalPlaces = value;
                }
                else
                {
                    throw new ArgumentException("MaxDecimalPlaces muss ein Wert größer oder gleich 0 sein.");
                }
            }
        }

        /// <summary>
        /// Fehlermeldung, wenn die Höchstzahl an Nachkommastellen überschritten wird
        /// </summary>
        public object MaxDecPlacesExceededMessage
        {
            get
            {
                return _MaxDecPlacesExceededMessage;
            }
            set
            {
                _MaxDecPlacesExceededMessage = value;
            }
        }

        public override string ErrorText
        {
            get
            {
                return "";
            }
        }

        public override bool Validate(object Value)
        {
            bool valid;
            bool ok;
            valid = false;
            ok = true;

            if (_BasicType == null)
            {
                throw new InvalidOperationException("Basisdatentyp wurde noch nicht festgelegt.");
            }

            if (GeneralMessage == null)
            {
                throw new ArgumentException("General-Message wurde nicht angegeben!");
            }

            _IsZero = false;
            _IsEmpty = false;
            _InValidateMessage = null;
            ValidatingEvent?.Invoke();

            if (Value.ToString().Trim().Length == 0)
            {
                if (!_IsEmptyAllowed)
                {
                    _InValidateMessage = _IsEmptyMessage;
                    valid = false;
                    ok = false;
                }
                else
                {
                    valid = true;
                    ok = false;
                }
            }

            if (ok)
            {
                valid = ValidateValue(Value);
            }

            if (!valid)
            {
                if (_InValidateMessage == null)
                {
                    _InValidateMessage = GeneralMessage;
                }
                InvalidatedEvent?.Invoke();
            }
            else
            {
                _InValidateMessage = null;
                ValidatedEvent?.Invoke();
            }

            return valid;
        }

        public override bool Validate(object Value, System.Data.DataRow DetailRow)
        {
            throw new System.NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }

        private bool ValidateValue(object Value)
        {
            bool valid = true;

            if (_BasicType == typeof(double))
            {
                valid = ValidateDoubleValue(Value);
            }

            if (_BasicType == typeof(decimal))
            {
                valid = ValidateDecimalValue(Value);
            }

            return valid;
        }

        private bool ValidateDoubleValue(object Value)
        {
            bool valid = true;
            double tempValue = default;
            bool ok = true;

            try
            {
                tempValue = Convert.ToDouble(Value);
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                // Overflow weist immer auf Verletzung des Wertebereich hin
                if (ex is OverflowException)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }
                else
                {
                    _InValidateMessage = _ContentsInvalidCharsMessage;
                    valid = false;
                }
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }

            if (valid)
            {
                if (ZeroAllowed == false && tempValue == 0)
                {
                    _IsZero = true;
                    _InValidateMessage = _IsZeroMessage;
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0)
                {
                    ok = false;
                    _IsZero = true;
                }
            }

            if (ok)
            {
                if (valid &&
                    tempValue < LowerBound)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }
                if (valid &&
                    tempValue > UpperBound)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }

                // Nachkommstellen prüfen
                if (valid)
                {
                    string doubleValue = tempValue.ToString().Trim();
                    int dotPosition = doubleValue.IndexOf(",");
                    if (dotPosition != -1)
                    {
                        string decPlaces = doubleValue.Substring(dotPosition + 1, doubleValue.Length - dotPosition - 1);
                        if (decPlaces.Length < _MinDecimalPlaces)
                        {
                            valid = false;
                            _InValidateMessage = _MinDecPlacesExceededMessage;
                        }
                        if (decPlaces.Length > _MaxDecimalPlaces)
                        {
                            valid = false;
                            _InValidateMessage = _MaxDecPlacesExceededMessage;
                        }
                    }
                    else
                    {
                        if (_MinDecimalPlaces > 0)
                        {
                            valid = false;
                            _InValidateMessage = _MinDecPlacesExceededMessage;
                        }
                    }
                }
            }

            return valid;
        }

        private bool ValidateDecimalValue(object Value)
        {
            bool valid = true;
            decimal tempValue = default;
            bool ok = true;

            try
            {
                tempValue = Convert.ToDecimal(Value);
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                // Overflow weist immer auf Verletzung des Wertebereich hin
                if (ex is OverflowException)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }
                else
                {
                    _InValidateMessage = _ContentsInvalidCharsMessage;
                    valid = false;
                }
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }

            if (valid)
            {
                if (ZeroAllowed == false && tempValue == 0)
                {
                    _IsZero = true;
                    _InValidateMessage = _IsZeroMessage;
                    valid = false;
                }
                if (ZeroAllowed && tempValue == 0)
                {
                    _IsZero = true;
                    ok = false;
                }
            }

            if (ok)
            {
                if (valid &&
                    Convert.ToDouble(tempValue) < LowerBound)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }
                if (valid &&
                    Convert.ToDouble(tempValue) > UpperBound)
                {
                    valid = false;
                    _InValidateMessage = _NotInRangeMessage;
                }

                // Nachkommstellen prüfen
                if (valid)
                {
                    string doubleValue = tempValue.ToString().Trim();
                    int dotPosition = doubleValue.IndexOf(",");
                    if (dotPosition != -1)
                    {
                        string decPlaces = doubleValue.Substring(dotPosition + 1, doubleValue.Length - dotPosition - 1);
                        if (decPlaces.Length < _MinDecimalPlaces)
                        {
                            valid = false;
                            _InValidateMessage = _MinDecPlacesExceededMessage;
                        }
                        if (decPlaces.Length > _MaxDecimalPlaces)
                        {
                            valid = false;
                            _InValidateMessage = _MaxDecPlacesExceededMessage;
                        }
                    }
                    else
                    {
                        if (_MinDecimalPlaces > 0)
                        {
                            valid = false;
                            _InValidateMessage = _MinDecPlacesExceededMessage;
                        }
                    }
                }
            }

            return valid;
        }

        public override Validator Clone()
        {
            var objClone = new DecimalValidator(Name);
            objClone.RelatedObjects = RelatedObjects;
            objClone.GeneralMessage = GeneralMessage;

            objClone.BasicType = _BasicType; // _-Variable notwendig, da keine Setteraktivitaeten notwendig sind
            objClone.ZeroAllowed = ZeroAllowed;
            objClone.IsZeroMessage = _IsZeroMessage;
            objClone.EmptyAllowed = EmptyAllowed;
            objClone.IsEmptyMessage = _IsEmptyMessage;
            objClone.LowerBound = _LowerBound;
            objClone.UpperBound = _UpperBound;
            objClone.MaxDecimalPlaces = _MaxDecimalPlaces;
            objClone._MaxDecPlacesExceededMessage = _MaxDecPlacesExceededMessage;
            objClone._MinDecimalPlaces = _MinDecimalPlaces;
            objClone._MinDecPlacesExceededMessage = _MinDecPlacesExceededMessage;
            return objClone;
        }
    }
}
