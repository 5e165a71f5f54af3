using System;
using oblaDor.Validators;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>die Validatoren, wie die Einstellungen sie verwenden (Meldungsnummern als Meldungen).</summary>
    public class ValidatorsTests : OblaDorTest
    {
        [Fact]
        public void IBAN_ChecksDigitsLengthAndCountry()
        {
            var v = new IBANValidator("IBAN") { GeneralMessage = 1, EmptyAllowed = false, IsEmptyMessage = 2 };
            Assert.True(v.Validate("DE89370400440532013000"));
            Assert.True(v.Validate(" GB82WEST12345698765432 "));
            Assert.False(v.Validate("DE88370400440532013000")); // Prüfziffer falsch
            Assert.Equal("Es handelt sich nicht um eine gültige IBAN.", v.ErrorText);
            Assert.False(v.Validate("AT71370400440532013000")); // Prüfziffer stimmt, Länge für AT (20) nicht
            Assert.False(v.Validate("de89370400440532013000"));
            Assert.False(v.Validate(""));
            Assert.Equal(2, v.InValidateMessage);
            Assert.Throws<ArgumentException>(() => new IBANValidator("ohne Meldung").Validate("DE89370400440532013000"));
        }

        [Fact]
        public void TaricNo_EightTenOrElevenDigits()
        {
            var v = new TaricNoValidator("TARIC") { GeneralMessage = 1, IsEmptyMessage = 2, Bypasses = new System.Collections.Generic.List<string> { "-" } };
            Assert.True(v.Validate("84713000"));
            Assert.True(v.Validate("8471300000"));
            Assert.True(v.Validate("84713000001"));
            Assert.True(v.Validate("-"));
            Assert.False(v.Validate("847130000"));
            Assert.Equal(1, v.InValidateMessage);
            Assert.False(v.Validate("ABCDEFGH"));
            Assert.False(v.Validate("8471X300A0"));
            Assert.False(v.Validate(" "));
            Assert.Equal(2, v.InValidateMessage);
        }

        [Fact]
        public void UstID_RulesPerCountry()
        {
            var v = new UstIDValidator("UStID") { GeneralMessage = 1 };
            Assert.True(v.Validate("DE123456789"));
            Assert.Equal("DE", v.EUCountryCodeISO2);
            Assert.True(v.Validate("ATU12345678"));
            Assert.False(v.Validate("AT123456789"));
            Assert.Equal("USt.-Ident.-Nr. muss aus 'AT' + 9 Ziffern bestehen. Die erste Stelle muss ein 'U' sein.", v.ErrorText);
            Assert.False(v.Validate("DE12345678"));
            Assert.Equal("USt.-Ident.-Nr. muss aus 'DE' + 9 Ziffern bestehen.", v.ErrorText);
            Assert.False(v.Validate("DE-12345678"));
            Assert.Equal("Ungültiges Zeichen - in USt-ID.", v.ErrorText);
            Assert.False(v.Validate("US123456789"));
            Assert.Equal("Ust-Ident-Nr. konnte keinen Land zugeordnet werden.", v.ErrorText);
            Assert.Equal(1, v.InValidateMessage);
        }

        [Fact]
        public void Integer_RangeZeroDecimalsAndInvalidChars()
        {
            var v = new IntegerValidator("DatevBeraterNr") { BasicType = typeof(int), GeneralMessage = 6, LowerBound = 1001, UpperBound = 99999999, IsEmptyMessage = 1, IsZeroMessage = 2, NotInRangeMessage = 3, ContentsInvalidCharsMessage = 4 };
            Assert.True(v.Validate("12345"));
            Assert.Null(v.InValidateMessage);
            Assert.False(v.Validate("1000"));
            Assert.Equal(3, v.InValidateMessage);
            Assert.False(v.Validate("99999999999")); // Überlauf von Int32
            Assert.Equal(3, v.InValidateMessage);
            Assert.False(v.Validate("0"));
            Assert.True(v.IsZero);
            Assert.Equal(2, v.InValidateMessage);
            Assert.False(v.Validate("12,5"));
            Assert.Equal(4, v.InValidateMessage);
            Assert.False(v.Validate(""));
            Assert.Equal(1, v.InValidateMessage);
            Assert.Throws<ArgumentException>(() => v.BasicType = typeof(string));
            Assert.Throws<InvalidOperationException>(() => new IntegerValidator("ohne Typ") { GeneralMessage = 6 }.Validate("1"));
        }

        [Fact]
        public void Decimal_DecimalPlacesAndZero()
        {
            var v = new DecimalValidator("Betrag") { BasicType = typeof(decimal), GeneralMessage = 1, MaxDecimalPlaces = 2, IsZeroMessage = 2, MaxDecPlacesExceededMessage = 3 };
            Assert.True(v.Validate("1234,56"));
            Assert.False(v.Validate("12,345"));
            Assert.Equal(3, v.InValidateMessage);
            Assert.False(v.Validate("0,00"));
            Assert.Equal(2, v.InValidateMessage);
            Assert.False(v.Validate("12a"));
            Assert.Equal(1, v.InValidateMessage);
        }

        [Fact]
        public void String_LengthAndForbiddenChars()
        {
            var v = new StringValidator("Kürzel") { GeneralMessage = 1, MaxLength = 6, MinLength = 2, NotAllowedChars = new[] { ';', ' ' }, MinLengthExceededMessage = 2, MaxLengthExceededMessage = 3, ContentsInvalidCharsMessage = 4 };
            Assert.True(v.Validate("AB-12"));
            Assert.False(v.Validate("a; b"));
            Assert.Equal(4, v.InValidateMessage);
            Assert.Equal(";,LEER", v.ErrorText);
            Assert.False(v.Validate("A"));
            Assert.Equal(2, v.InValidateMessage);
            Assert.False(v.Validate("ABCDEFG"));
            Assert.Equal(3, v.InValidateMessage);
            Assert.False(v.Validate("00"));
            Assert.True(v.IsZero);
            Assert.Throws<ArgumentException>(() => v.MaxLength = 1);
            v.AllowedChars = new[] { 'A' };
            Assert.Throws<ArgumentException>(() => v.Validate("AA"));
        }

        [Fact]
        public void Text_AllowedWords()
        {
            var v = new TextValidator("Seite") { GeneralMessage = 1, AllowedWords = new[] { "Soll", "Haben" } };
            Assert.True(v.Validate("soll"));
            Assert.False(v.Validate("Sollwert"));
            v.ExactMatchNeeded = false;
            Assert.True(v.Validate("Sollwert"));
            v.CaseSensitive = true;
            Assert.False(v.Validate("sollwert"));
            Assert.Equal(1, v.InValidateMessage);
            Assert.Throws<ArgumentException>(() => new TextValidator("leer") { GeneralMessage = 1 }.Validate("x"));
        }

        [Fact]
        public void Path_MustExist()
        {
            var v = new PathValidator("Datenpfad") { GeneralMessage = 1 };
            Assert.True(v.Validate(Dir));
            Assert.False(v.Validate(Dir + "-fehlt"));
            Assert.Equal(1, v.InValidateMessage);
            Assert.False(v.Validate(""));
            v.EmptyAllowed = true;
            Assert.True(v.Validate(""));
            Assert.True(v.IsEmpty);
        }
    }
}
