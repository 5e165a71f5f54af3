using System;
using System.Collections.Generic;
using Xunit;
using Strings = oblaDor.Strings;

namespace Tests.OblaDor
{
    /// <summary>oblaDor.Strings.</summary>
    public class StringsTests : OblaDorTest
    {
        private static readonly byte[] Key = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32 };

        [Fact]
        public void EncryptDecrypt_RoundTripWithFreshIV()
        {
            string first = Strings.EncryptString(Key, "Passwort äöü 123");
            Assert.NotEqual(first, Strings.EncryptString(Key, "Passwort äöü 123"));
            Assert.Equal("Passwort äöü 123", Strings.DecryptString(Key, first));
            Assert.Equal("fgh4", Strings.EncryptStringSimple("abcZ")); // um 5 verschoben, am Ende des Zeichenvorrats umlaufend
            Assert.Equal("Hallo Welt 12:30.", Strings.DecryptStringSimple(Strings.EncryptStringSimple("Hallo Welt 12:30.")));
        }

        [Theory]
        [InlineData("5", "5.3.2024")]
        [InlineData("15", "15.3.2024")]
        [InlineData("45", "4.5.2024")]          // kein 45. März: Tag und Monat
        [InlineData("105", "1.05.2024")]
        [InlineData("1503", "15.03.2024")]
        [InlineData("1513", "1.5.13")]           // kein 13. Monat: Tag, Monat, Jahr
        [InlineData("150324", "15.03.24")]
        [InlineData("15032024", "15.03.2024")]
        [InlineData("31,4", "31.4.2024")]    // kein Datum: nur zerlegt
        [InlineData("15.03.2024", "15.03.2024")]
        [InlineData("12345", "")]
        [InlineData("12x", "")]
        public void NormalizeDate_FillsDefaults(string entry, string expected)
        {
            Assert.Equal(expected, Strings.NormalizeDate(entry, 3, 2024));
        }

        [Fact]
        public void NormalizeDate_RejectsInvalidDefaults()
        {
            Assert.Throws<Strings.NormalizeDateFailedException>(() => Strings.NormalizeDate("5", 13, 2024));
            var ex = Assert.Throws<Strings.NormalizeDateFailedException>(() => Strings.NormalizeDate("5", 3, 1899));
            Assert.StartsWith("Das angegebene Jahr 1899 ist ungültig.", ex.Message);
            Assert.Equal("5." + DateTime.Now.Month + "." + DateTime.Now.Year, Strings.NormalizeDate("5"));
        }

        [Fact]
        public void SplitReplaceAndNames()
        {
            Assert.Equal(new List<string> { "a", "b", "c" }, Strings.Split(" a ;b,,c", new[] { ";", ",", "" }, false, true, true));
            Assert.Equal(new List<string> { "a", ";;", "b" }, Strings.Split("a;;b", new[] { ";", ";;" }, true, true, true));
            Assert.Null(Strings.Split("  ", new[] { ";" }, false, true, true));
            Assert.Equal("Meier AG & Co., Müller AG & Co.", Strings.ReplaceCaseUnsensitive("ag", "AG & Co.", "Meier ag, Müller Ag"));
            Assert.Equal("Meier gmbh", Strings.ReplaceCaseUnsensitive("GMBH", "GmbH", "Meier gmbh"));
            Assert.Equal("meier", Strings.GetNativeWindowsUserName(@"DOMAENE\meier"));
            Assert.Equal(new List<string> { "info@firma.de" }, Strings.GetMailAdresses("Mail an info@firma.de oder x@y bitte"));
            Assert.Equal(0, Strings.NameComparer("Müller Bau GmbH", "müllerbau gmbh", 3));
            Assert.Equal(4, Strings.NameComparer("Müller Bau GmbH", "Müller Holz GmbH", 3));
        }
    }
}
