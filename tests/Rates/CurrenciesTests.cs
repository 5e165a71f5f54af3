using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Ixnovia.Application.ELODatevCommunicator;
using Ixnovia.Company.Datev.Communicator.Accounting;
using Tests.Common;
using Xunit;

namespace Tests.Rates
{
    /// <summary>
    /// ELO -> Datev: Fremdwährungsbuchungen mit den EZB-Kursen, die Currencies über den Proxy der Einstellungen
    /// (ProxyIP/ProxyPort = Stand-in rates_proxy.py) von www.bundesbank.de lädt; Kurse aus tests/data/rates.csv.
    /// </summary>
    public sealed class CurrenciesTests : IDisposable
    {
        private readonly StandIn _ratesProxy;
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "RatesTests" + Guid.NewGuid().ToString("N"));
        private readonly Converter _converter = new Converter();

        public CurrenciesTests()
        {
            // Der Test vertraut dem Zertifikat des Stand-ins (selbst ausgestellt für www.bundesbank.de).
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.Subject == "CN=www.bundesbank.de";
            Directory.CreateDirectory(_dataPath);
            AppDatabase.Write(_dataPath);
            bool initialized = false;
            InGerman(() => initialized = _converter.Init(_dataPath));
            Assert.True(initialized);
            _ratesProxy = new StandIn("rates_proxy.py", StandIn.DataFile("rates.csv"));
            _converter.Settings.SettingsRow.ProxyIP = "127.0.0.1";
            _converter.Settings.SettingsRow.ProxyPort = _ratesProxy.Port;
            _converter.Settings.SettingsRow.ProvideEZBExchangeRates = true;
        }

        [Fact]
        public void ForeignCurrencyAmountsAreConvertedWithTheRateOfTheVoucherDate()
        {
            var usdBooking = AddBooking(1, "USD", 1000m, new DateTime(2024, 1, 8));
            var gbpBooking = AddBooking(2, "GBP", -500m, new DateTime(2024, 1, 7)); // Sonntag: Kurs vom Freitag, 05.01.
            var usdRecord = new AccountingRecord { AdditionalInformation = new List<AdditionalInfo>() };
            var gbpRecord = new AccountingRecord { AdditionalInformation = new List<AdditionalInfo>() };

            InGerman(() =>
            {
                Assert.True(_converter.ELOToDatev.GetExchangeRates());
                Assert.True(_converter.ELOToDatev.SetBookingForeignCurrenciesValue(usdBooking, usdRecord));
                Assert.True(_converter.ELOToDatev.SetBookingForeignCurrenciesValue(gbpBooking, gbpRecord));
            });

            Assert.Equal(913.58m, usdRecord.Amount);        // 1000 / 1,0946 (08.01.2024)
            Assert.Equal(1.0946m, usdRecord.ExchangeRate);
            Assert.Equal(1000m, usdRecord.BaseTransactionAmount);
            Assert.Equal("USD", usdRecord.CurrencyCode);
            Assert.Equal(580.42m, gbpRecord.Amount);        // 500 / 0,86145 (05.01.2024)
            Assert.Equal(0.86145m, gbpRecord.ExchangeRate);
            Assert.Equal("EZB-Kurs vom 05.01.2024 1 € = 0,861450 GBP", gbpRecord.AdditionalInformation.Single().AdditionalInformationContent);
        }

        [Fact]
        public void UnknownCurrencyIsLoggedAndStopsTheTransfer()
        {
            AddBooking(1, "JPY", 1000m, new DateTime(2024, 1, 8));

            bool result = true;
            InGerman(() => result = _converter.ELOToDatev.GetExchangeRates());

            Assert.False(result);
            Assert.Contains(_converter.Database.tabProtocol, row => row.Status == (int)ProtocolStatus.StatusError
                && row.Text.Contains("Die Währungstabelle BBEX3.D.JPY.EUR.BB.AC.000 ist nicht vorhanden"));
        }

        private Ixnovia.Application.ELODatevCommunicator.Global.Database.tabBookingsRow AddBooking(int id, string currencyCode, decimal amount, DateTime voucherDate)
        {
            var row = _converter.Database.tabBookings.NewtabBookingsRow();
            row.ID = id;
            row.CurrencyCode = currencyCode;
            row.Amount = amount;
            row.VoucherDate = voucherDate;
            row.AddInfoELO_GUID = "GUID-" + id;
            _converter.Database.tabBookings.AddtabBookingsRow(row);
            return row;
        }

        // Das Programm erwartet deutsche Zahlen- und Datumsformate (Datenbankversion, Kurse und Daten der Bundesbank-Datei).
        private static void InGerman(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { action(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        public void Dispose()
        {
            _converter.Release();
            ServicePointManager.ServerCertificateValidationCallback = null;
            _ratesProxy.Dispose();
            try { Directory.Delete(_dataPath, true); } catch (IOException) { }
        }
    }
}
