using System;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace oblaDor.Validators
{
	using Strings = Microsoft.VisualBasic.Strings;
		public class IBANValidator : Validator
		{
        private object _GeneralMessage = null;
        private object _InValidateMessage = null;
		private string _ErrorText = "";
		private bool _IsEmptyAllowed = true;
		private bool _IsEmpty = false;
		private object _IsEmptyMessage = null;

		public event ValidatingEventHandler Validating;
		public delegate void ValidatingEventHandler();
		public event ValidatedEventHandler Validated;
		public delegate void ValidatedEventHandler();
		public event InvalidatedEventHandler Invalidated;
		public delegate void InvalidatedEventHandler();
		
		public IBANValidator(string Name) : base(Name)
		{
		}

		public bool EmptyAllowed
		{
			 get {return _IsEmptyAllowed;}
			set {_IsEmptyAllowed = value;}
		}

		public bool IsEmpty
		{
			get {return _IsEmpty;}
		}


		public override string ErrorText
		{
			 get {return _ErrorText;}
		}

		public object IsEmptyMessage
		{
			get {return _IsEmptyMessage;}
			set {_IsEmptyMessage = value;}
		}

        public override object InValidateMessage
        {
            get { return _InValidateMessage; }
        }


        public override Validator Clone()
        {
            throw new NotSupportedException("Die Clone-Methode wird von diesem Validator nicht unterstützt");
        }

        public override bool Validate(object Value)
        {
            bool Ergebnis = true;
			bool Pruefen = true;
			string Wert = "";
			string Land = "";
			
			if (this.GeneralMessage == null)
			{throw new ArgumentException("General-Message wurde nicht angegeben!");}
			
			_IsEmpty =false;
            _InValidateMessage = null;
			Wert = Value.ToString().Trim();

			if (this.Validating != null) {this.Validating();}

			if (Wert.Length == 0)
			{
				if (_IsEmptyAllowed == false)
				{
					_InValidateMessage = this._IsEmptyMessage;
					Ergebnis = false;
					Pruefen = false;
				}
				else
				{
					Ergebnis = true;
					Pruefen = false;
				}
			}
			
			System.Text.RegularExpressions.Regex regex;
			regex = new System.Text.RegularExpressions.Regex(@"^[A-Z]{2}[0-9]{2}[0-9A-Z]{4}[0-9]{7}([0-9A-Z]?){0,16}$");
			if (Pruefen && !regex.IsMatch(Wert))
			{
				Ergebnis = false;
				Pruefen = false;
			}
			
			if (Pruefen)
			{
				try
				{
					Land = Wert.Substring(0, 2);
					string IBAN = Wert.Substring(2, (Wert.Length -2));
					if (IBAN.Contains("-"))
					{
						_ErrorText = "Ungültiges Zeichen - in IBAN.";
						Pruefen = false;
					}
					if (IBAN.Contains("+"))
					{
						_ErrorText = "Ungültiges Zeichen + in IBAN.";
						Pruefen = false;
					}
				}
				catch (Exception)
				{
					Ergebnis = false;
					Pruefen = false;
					_ErrorText = "Die IBAN ist nicht prüffähig.";
				}
			}
			if (Pruefen)
			{
				int IBANTest = ProofIBAN(Wert);
				int Laenge = CorrectIBANLength(Land);

				if (IBANTest != 1)
				{
					Ergebnis = false;
				}
				else if (Wert.Length != Laenge)
				{
					Ergebnis = false;
				}
				
				if (!Ergebnis)
				{
					_ErrorText = "Es handelt sich nicht um eine gültige IBAN.";
				}
			}
			return Ergebnis;
		}

		private int ProofIBAN(string IBAN)
		{
			string IBAN_Testing = "";
			int Modulo = 0;
			string PruefString;
			
			IBAN_Testing = Strings.Right(IBAN, (Strings.Len(IBAN) -4)) + Strings.Left(IBAN, 4);
			
			for (int i = 10; i <= 35; i++)
			{
				string Buchstabe = Strings.Chr((i + 55)).ToString();
				IBAN_Testing = Strings.Replace(IBAN_Testing, Buchstabe, i.ToString(), 1, -1, CompareMethod.Binary);
			}
			
			Modulo = 0;
			PruefString = "";
			for (int i = 0; i <= (IBAN_Testing.Length - 1); i++)
			{
				PruefString += (IBAN_Testing[i]);
				if ((PruefString.Length == 9) || (i == (IBAN_Testing.Length - 1)))
				{
					Modulo = (Convert.ToInt32(PruefString) % 97);
					PruefString = (Modulo).ToString();
				}
			}
			return Modulo;
		}

		private int CorrectIBANLength(string Land)
		{
			int Laenge = 0;

			switch (Land)
			{
				case "AL" :
					Laenge = 28;
					break;
				case "CY" :
					Laenge = 28;
					break;
				case "HU" :
					Laenge = 28;
					break;
				case "PL" :
					Laenge = 28;
					break;
				case "AZ" :
					Laenge = 28;
					break;
				case "BJ" :
					Laenge = 28;
					break;
				case "DO" :
					Laenge = 28;
					break;
				case "GT" :
					Laenge = 28;
					break;
				case "CI" :
					Laenge = 28;
					break;
				case "LB" :
					Laenge = 28;
					break;
				case "ML" :
					Laenge = 28;
					break;
				case "SN" :
					Laenge = 28;
					break;
				case "AD" :
					Laenge = 24;
					break;
				case "CZ" :
					Laenge = 24;
					break;
				case "MD" :
					Laenge = 24;
					break;
				case "RO" :
					Laenge = 24;
					break;
				case "SK" :
					Laenge = 24;
					break;
				case "ES" :
					Laenge = 24;
					break;
				case "SE" :
					Laenge = 24;
					break;
				case "DZ" :
					Laenge = 24;
					break;
				case "VG" :
					Laenge = 24;
					break;
				case "PK" :
					Laenge = 24;
					break;
				case "SA" :
					Laenge = 24;
					break;
				case "TN" :
					Laenge = 24;
					break;
				case "AT" :
					Laenge = 20;
					break;
				case "BA" :
					Laenge = 20;
					break;
				case "EE" :
					Laenge = 20;
					break;
				case "LT" :
					Laenge = 20;
					break;
				case "LU" :
					Laenge = 20;
					break;
				case "KZ" :
					Laenge = 20;
					break;
				case "BE" :
					Laenge = 16;
					break;
				case "BI" :
					Laenge = 16;
					break;
				case "BG" :
					Laenge = 22;
					break;
				case "GE" :
					Laenge = 22;
					break;
				case "DE" :
					Laenge = 22;
					break;
				case "IE" :
					Laenge = 22;
					break;
				case "ME" :
					Laenge = 22;
					break;
				case "RS" :
					Laenge = 22;
					break;
				case "GB" :
					Laenge = 22;
					break;
				case "BH" :
					Laenge = 22;
					break;
				case "HR" :
					Laenge = 21;
					break;
				case "LV" :
					Laenge = 21;
					break;
				case "LI" :
					Laenge = 21;
					break;
				case "CH" :
					Laenge = 21;
					break;
				case "CR" :
					Laenge = 21;
					break;
				case "DK" :
					Laenge = 18;
					break;
				case "FO" :
					Laenge = 18;
					break;
				case "FI" :
					Laenge = 18;
					break;
				case "GL" :
					Laenge = 18;
					break;
				case "NL" :
					Laenge = 18;
					break;
				case "FR" :
					Laenge = 27;
					break;
				case "GR" :
					Laenge = 27;
					break;
				case "IT" :
					Laenge = 27;
					break;
				case "MC" :
					Laenge = 27;
					break;
				case "SM" :
					Laenge = 27;
					break;
				case "BF" :
					Laenge = 27;
					break;
				case "CM" :
					Laenge = 27;
					break;
				case "CG" :
					Laenge = 27;
					break;
				case "EG" :
					Laenge = 27;
					break;
				case "GA" :
					Laenge = 27;
					break;
				case "MG" :
					Laenge = 27;
					break;
				case "MR" :
					Laenge = 27;
					break;
				case "GI" :
					Laenge = 23;
					break;
				case "IL" :
					Laenge = 23;
					break;
				case "AE" :
					Laenge = 23;
					break;
				case "IS" :
					Laenge = 26;
					break;
				case "IR" :
					Laenge = 26;
					break;
				case "TR" :
					Laenge = 26;
					break;
				case "MK" :
					Laenge = 19;
					break;
				case "SI" :
					Laenge = 19;
					break;
				case "MT" :
					Laenge = 31;
					break;
				case "NO" :
					Laenge = 15;
					break;
				case "PT" :
					Laenge = 25;
					break;
				case "AO" :
					Laenge = 25;
					break;
				case "CV" :
					Laenge = 25;
					break;
				case "MZ" :
					Laenge = 25;
					break;
				case "UA" :
					Laenge = 29;
					break;
				case "BR" :
					Laenge = 29;
					break;
				case "PS" :
					Laenge = 29;
					break;
				case "QA" :
					Laenge = 29;
					break;
				case "JO" :
					Laenge = 30;
					break;
				case "KW" :
					Laenge = 30;
					break;
				case "MU" :
					Laenge = 30;
					break;
				default:
					_ErrorText = "IBAN konnte keinem Land zugeordnet werden.";
					break;
			}
			return Laenge;
		}

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException("Validate für Details wird von diesem Validator nicht unterstützt");
        }
    }

}
