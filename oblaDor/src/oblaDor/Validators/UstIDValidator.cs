using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace oblaDor.Validators
{
    public class UstIDValidator : Validator
    {
        public delegate void ValidatingEventHandler();

        public delegate void ValidatedEventHandler();

        public delegate void InvalidatedEventHandler();

        private object _GeneralMessage;

        private object _InValidateMessage;

        private string _ErrorText;

        private bool _IsEmptyAllowed;

        private bool _IsEmpty;

        private object _IsEmptyMessage;

        private string _EUCountryCodeISO2;

        private event ValidatingEventHandler ValidatingEvent;

        private event ValidatedEventHandler ValidatedEvent;

        private event InvalidatedEventHandler InvalidatedEvent;

        public event ValidatingEventHandler Validating
        {
            add
            {
                ValidatingEvent = (ValidatingEventHandler)System.Delegate.Combine(ValidatingEvent, value);
            }
            remove
            {
                ValidatingEvent = (ValidatingEventHandler)System.Delegate.Remove(ValidatingEvent, value);
            }
        }

        public event ValidatedEventHandler Validated
        {
            add
            {
                ValidatedEvent = (ValidatedEventHandler)System.Delegate.Combine(ValidatedEvent, value);
            }
            remove
            {
                ValidatedEvent = (ValidatedEventHandler)System.Delegate.Remove(ValidatedEvent, value);
            }
        }

        public event InvalidatedEventHandler Invalidated
        {
            add
            {
                InvalidatedEvent = (InvalidatedEventHandler)System.Delegate.Combine(InvalidatedEvent, value);
            }
            remove
            {
                InvalidatedEvent = (InvalidatedEventHandler)System.Delegate.Remove(InvalidatedEvent, value);
            }
        }

        public UstIDValidator(string Name)
            : base(Name)
        {
            _GeneralMessage = null;
            _InValidateMessage = null;
            _ErrorText = "";
            _IsEmptyAllowed = true;
            _IsEmpty = false;
            _IsEmptyMessage = null;
            _EUCountryCodeISO2 = "";
        }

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

        public override string ErrorText
        {
            get
            {
                return _ErrorText;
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

        public override object InValidateMessage
        {
            get
            {
                return _InValidateMessage;
            }
        }

        public string EUCountryCodeISO2
        {
            get
            {
                return _EUCountryCodeISO2;
            }
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }

        public override bool Validate(object Value)
        {
            bool ReturnValue = true;
            bool ContinueVal = true;
            string UstIDMainValue = "";
            string UstIDCountry = "";
            string UstIDCompareValue = "";
            if (GeneralMessage == null)
            {
                throw new ArgumentException("General-Message wurde nicht angegeben!");
            }
            _IsEmpty = false;
            _InValidateMessage = null;
            ReturnValue = true;
            ContinueVal = true;
            UstIDMainValue = Value.ToString().Trim();
            ValidatingEvent?.Invoke();
            if (UstIDMainValue.Length == 0)
            {
                if (!_IsEmptyAllowed)
                {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(_IsEmptyMessage);
                    ReturnValue = false;
                    ContinueVal = false;
                }
                else
                {
                    ReturnValue = true;
                    ContinueVal = false;
                }
            }
            if (ContinueVal)
            {
                try
                {
                    UstIDCountry = UstIDMainValue.Substring(0, 2);
                    UstIDCompareValue = UstIDMainValue.Substring(2, checked(UstIDMainValue.Length - 2));
                    if (UstIDCompareValue.Contains("-"))
                    {
                        _ErrorText = "Ungültiges Zeichen - in USt-ID.";
                        ReturnValue = false;
                        ContinueVal = false;
                    }
                    if (UstIDCompareValue.Contains("+"))
                    {
                        _ErrorText = "Ungültiges Zeichen + in USt-ID.";
                        ReturnValue = false;
                        ContinueVal = false;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ReturnValue = false;
                    ContinueVal = false;
                    _ErrorText = "Die Ust-ID ist nicht prüffähig.";
                    ProjectData.ClearProjectError();
                }
            }
            if (ContinueVal)
            {
                switch (UstIDCountry)
                {
                    case "BE":
                        {
                            if (UstIDCompareValue.Length != 10)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'BE' + 10 Ziffern bestehen. Alte 9-stellige Nummern werden durch Voranstellen einer 0 ergänzt.";
                            }
                            break;
                        }
                    case "BG":
                        {
                            if (checked(UstIDCompareValue.Length < 9 | UstIDCompareValue.Length > 10))
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r2 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r2))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'BG' + 9 oder 10 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "DK":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r3 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r3))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'DK' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "DE":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r4 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r4))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'DE' + 9 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "EE":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r5 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r5))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'EE' + 9 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "FI":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r6 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r6))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'FI' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "FR":
                        {
                            if (UstIDCompareValue.Length != 11)
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue)
                            {
                                try
                                {
                                    long r7 = default(long);
                                    if (long.TryParse(UstIDCompareValue.Substring(2, 9), out r7))
                                    {
                                        if (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "0", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "9", false) > 0)
                                        {
                                            if (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "Z", false) > 0)
                                            {
                                                ReturnValue = false;
                                            }
                                        }
                                        if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "0", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "9", false) > 0) && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "Z", false) > 0))
                                        {
                                            ReturnValue = false;
                                        }
                                    }
                                    else
                                    {
                                        ReturnValue = false;
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    ProjectData.SetProjectError(ex2);
                                    ReturnValue = false;
                                    ProjectData.ClearProjectError();
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'FR' + 11 Ziffern bestehen. Die erste und/oder die zweite Stelle kann ein Buchstabe sein.";
                            }
                            break;
                        }
                    case "GR":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r13 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r13))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'GR' + 9 Ziffern bestehen (bis 2016).";
                            }
                            break;
                        }
                    case "EL":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r10 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r10))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'EL' + 9 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "IE":
                        {
                            if (UstIDCompareValue.Length != 8 & UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            if (UstIDCompareValue.Length == 8)
                            {
                                if (ReturnValue)
                                {
                                    if (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "0", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "9", false) > 0)
                                    {
                                        if (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(1, 1))), "Z", false) > 0)
                                        {
                                            ReturnValue = false;
                                        }
                                    }
                                }
                                try
                                {
                                    long r11 = default(long);
                                    if (!long.TryParse(UstIDCompareValue.Substring(2, 5), out r11))
                                    {
                                        ReturnValue = false;
                                    }
                                }
                                catch (Exception ex3)
                                {
                                    ProjectData.SetProjectError(ex3);
                                    ReturnValue = false;
                                    ProjectData.ClearProjectError();
                                }
                                if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(7, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(7, 1))), "Z", false) > 0))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (UstIDCompareValue.Length == 9)
                            {
                                try
                                {
                                    long r12 = default(long);
                                    if (!long.TryParse(UstIDCompareValue.Substring(0, 7), out r12))
                                    {
                                        ReturnValue = false;
                                    }
                                }
                                catch (Exception ex4)
                                {
                                    ProjectData.SetProjectError(ex4);
                                    ReturnValue = false;
                                    ProjectData.ClearProjectError();
                                }
                                if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(7, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(7, 1))), "W", false) > 0))
                                {
                                    ReturnValue = false;
                                }
                                if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "I", false) > 0))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'IE' + 8 Ziffern bestehen. Die zweite Stelle kann und die letzte Stelle muß ein Buchstabe sein\r\nODER die USt.-Ident.-Nr. muss aus 'IE' + 9 Ziffern bestehen. Die Stelle 1 bis 7 muss jeweils eine Ziffer sein, die Stelle 8 muss ein Buchstabe A- W sein, die Stelle 9 muss ein Buchstabe A - I sein.";
                            }
                            break;
                        }
                    case "IT":
                        {
                            if (UstIDCompareValue.Length != 11)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r8 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r8))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'IT' + 11 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "HR":
                        {
                            if (UstIDCompareValue.Length != 11)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r16 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r16))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'HR' + 11 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "LV":
                        {
                            if (UstIDCompareValue.Length != 11)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r14 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r14))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'LV' + 11 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "LT":
                        {
                            if (UstIDCompareValue.Length != 9 & UstIDCompareValue.Length != 12)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r15 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r15))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'LT' + 9 ODER 12 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "LU":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r17 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r17))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'LU' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "MT":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r18 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r18))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'MT' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "NL":
                        {
                            if (UstIDCompareValue.Length != 12)
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue)
                            {
                                long r9 = default(long);
                                if (!long.TryParse(UstIDCompareValue.Substring(0, 9), out r9))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (ReturnValue && !Operators.CompareString(UstIDCompareValue.Substring(9, 1), "B", false).Equals(0))
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue)
                            {
                                long r19 = default(long);
                                if (!long.TryParse(UstIDCompareValue.Substring(10, 2), out r19))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'NL' + 12 Ziffern bestehen. Die drittletzte Stelle muss ein 'B' sein.";
                            }
                            break;
                        }
                    case "AT":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue && !Operators.CompareString(UstIDCompareValue.Substring(0, 1), "U", false).Equals(0))
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue)
                            {
                                long r6 = default(long);
                                if (!long.TryParse(UstIDCompareValue.Substring(1, 8), out r6))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'AT' + 9 Ziffern bestehen. Die erste Stelle muss ein 'U' sein.";
                            }
                            break;
                        }
                    case "PL":
                        {
                            if (UstIDCompareValue.Length != 10)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r20 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r20))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'PL' + 10 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "PT":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r21 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r21))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'PT' + 9 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "RO":
                        {
                            if (checked(UstIDCompareValue.Length > 10 | UstIDCompareValue.Length < 3))
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r22 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r22))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (ReturnValue && Operators.CompareString(UstIDCompareValue.Substring(0, 1), "0", false).Equals(0))
                            {
                                ReturnValue = false;
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'RO' + max. 10 Ziffern bestehen. Ziffernfolge darf nicht mit 0 beginnen.";
                            }
                            break;
                        }
                    case "SE":
                        {
                            if (UstIDCompareValue.Length != 12)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r27 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r27))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (ReturnValue && !Operators.CompareString(UstIDCompareValue.Substring(checked(UstIDCompareValue.Length - 2), 2), "01", false).Equals(0))
                            {
                                ReturnValue = false;
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'SE' + 12 Ziffern bestehen. Die letzten beiden Ziffern müssen immer '01' sein.";
                            }
                            break;
                        }
                    case "SK":
                        {
                            if (UstIDCompareValue.Length != 10)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r28 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r28))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'SK' + 10 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "SI":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r29 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r29))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'SI' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "ES":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r26 = default(long);
                                if (!long.TryParse(UstIDCompareValue.Substring(1, 7), out r26))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "0", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "9", false) > 0) && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(0, 1))), "Z", false) > 0))
                            {
                                ReturnValue = false;
                            }
                            if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "0", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "9", false) > 0) && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "Z", false) > 0))
                            {
                                ReturnValue = false;
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'ES' + 9 Ziffern bestehen. Die erste UND die letzte Stelle bzw. die erste ODER die letzte Stelle kann ein Buchstabe sein.";
                            }
                            break;
                        }
                    case "CZ":
                        {
                            if (UstIDCompareValue.Length < 8 | UstIDCompareValue.Length > 10)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r23 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r23))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'CZ' + 8,9 oder 10 Ziffern bestehen. ";
                            }
                            break;
                        }
                    case "HU":
                        {
                            if (UstIDCompareValue.Length != 8)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r25 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r25))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'HU' + 8 Ziffern bestehen.";
                            }
                            break;
                        }
                    case "GB":
                        {
                            if (UstIDCompareValue.Length != 9 & UstIDCompareValue.Length != 12)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r13 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r13))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'GB' + 9 oder 12 Ziffern bestehen. ";
                            }
                            break;
                        }
                    case "XI":
                        {
                            if (UstIDCompareValue.Length != 9 & UstIDCompareValue.Length != 12)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r24 = default(long);
                                if (!long.TryParse(UstIDCompareValue, out r24))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'XI' + 9 oder 12 Ziffern bestehen. ";
                            }
                            break;
                        }
                    case "CY":
                        {
                            if (UstIDCompareValue.Length != 9)
                            {
                                ReturnValue = false;
                            }
                            else
                            {
                                long r3 = default(long);
                                if (!long.TryParse(UstIDCompareValue.Substring(0, 8), out r3))
                                {
                                    ReturnValue = false;
                                }
                            }
                            if (ReturnValue && (Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "A", false) < 0 | Operators.CompareString(Conversions.ToString(Conversions.ToChar(UstIDCompareValue.Substring(8, 1))), "Z", false) > 0))
                            {
                                ReturnValue = false;
                            }
                            if (!ReturnValue)
                            {
                                _ErrorText = "USt.-Ident.-Nr. muss aus 'CY' + 9 Ziffern bestehen. Die letzten Stelle muss ein Buchstabe sein.";
                            }
                            break;
                        }
                    default:
                        {
                            ReturnValue = false;
                            _ErrorText = "Ust-Ident-Nr. konnte keinen Land zugeordnet werden.";
                            break;
                        }
                }
            }
            if (!ReturnValue)
            {
                if (_InValidateMessage == null)
                {
                    _InValidateMessage = RuntimeHelpers.GetObjectValue(GeneralMessage);
                }
            }
            else
            {
                _EUCountryCodeISO2 = UstIDCountry;
            }
            return ReturnValue;
        }

        public override Validator Clone()
        {
            throw new NotSupportedException("Die Clone-Methode wird von diesem Validator nicht unterstützt");
        }
    }
}
