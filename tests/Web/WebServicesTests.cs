using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Threading;
using oblaDor.Web;
using Tests.Common;
using Xunit;

namespace Tests.Web
{
    /// <summary>
    /// oblaDor.Web.WebServices (Lizenzprüfung, Mandanten-ID, Abrechnungsdaten) gegen den DAS-Stand-in stubs/das_service.py.
    /// Der Proxy IxnoviaRequest liest seine Adresse aus appSettings (Schlüssel oblaDor_de_ixnovia_das_IxnoviaRequest).
    /// </summary>
    public sealed class WebServicesTests : IDisposable
    {
        private const string DasUrlKey = "oblaDor_de_ixnovia_das_IxnoviaRequest";
        private readonly StandIn _das = new StandIn("das_service.py");
        private readonly WebServices _webServices;

        public WebServicesTests()
        {
            try
            {
                SetDasUrl("http://127.0.0.1:" + _das.Port + "/IxnoviaRequest.asmx");
                _webServices = new WebServices(4711, "ELODATEV", "1.0.0", "dasuser", "daspasswort", null, 10000);
            }
            catch
            {
                _das.Dispose(); // xunit ruft Dispose nicht auf, wenn der Konstruktor scheitert
                throw;
            }
        }

        public void Dispose() => _das.Dispose();

        /// <summary>
        /// Trägt die Adresse zur Laufzeit in ConfigurationManager.AppSettings ein (im Programm steht sie in dessen .config).
        /// Unter Mono übernimmt System.Web die Konfiguration, sobald der erste Proxy entsteht, und liest dann in einer
        /// Test-AppDomain nicht mehr Tests.dll.config; danach bleibt die appSettings-Sammlung dieselbe und wird hier beschrieben.
        /// </summary>
        private static void SetDasUrl(string url)
        {
            new oblaDor.de.ixnovia.das.IxnoviaRequest().Dispose();
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(appSettings, false);
            appSettings[DasUrlKey] = url;
            Assert.Equal(url, new oblaDor.de.ixnovia.das.IxnoviaRequest().Url);
        }

        [Fact]
        public void LicenceServerReportsTheCustomerUnknown()
        {
            WebServices.AuthentificateCustomerResult result = _webServices.AuthentificateCustomer();

            Assert.False(result.OK);
            Assert.True(result.UnKnown);
            Assert.False(result.ValidToDateExceeded);
        }

        [Fact]
        public void GetNewMandateIDReturnsTheNumbersOfTheService()
        {
            Assert.Equal(25, _webServices.GetNewMandateID());
            Assert.Equal(26, _webServices.GetNewMandateID());
        }

        [Fact]
        public void BillingDataWrittenIsReadBackForItsMonth()
        {
            int mandateID = _webServices.GetNewMandateID();
            // GetBillingInfo bildet die Monatsgrenzen aus deutschen Datumsangaben (01.MM.JJJJ), wie auf dem Rechner des Programms.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                _webServices.WriteBillingInfo(new List<BillingInfo>
                {
                    new BillingInfo(mandateID, 7, 2024, 2, new DateTime(2024, 2, 1), 1, 12),
                    new BillingInfo(mandateID, 8, 2024, 2, new DateTime(2024, 2, 29), 2, 5),
                });
                _webServices.WriteBillingInfo(new List<BillingInfo> { new BillingInfo(mandateID, 7, 2024, 3, new DateTime(2024, 3, 1), 1, 3) });

                List<BillingInfo> february = _webServices.GetBillingInfo(2024, 2, mandateID, -1);
                List<BillingInfo> ofObject8 = _webServices.GetBillingInfo(2024, 2, mandateID, 8);

                Assert.Equal(2, february.Count);
                AssertBilling(february[0], mandateID, 7, 2024, 2, new DateTime(2024, 2, 1), 1, 12);
                AssertBilling(february[1], mandateID, 8, 2024, 2, new DateTime(2024, 2, 29), 2, 5);
                AssertBilling(Assert.Single(ofObject8), mandateID, 8, 2024, 2, new DateTime(2024, 2, 29), 2, 5);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BillingDataOfDifferentMonthsIsRefusedBeforeSending()
        {
            var ex = Assert.Throws<ApplicationException>(() => _webServices.WriteBillingInfo(new List<BillingInfo>
            {
                new BillingInfo(25, 7, 2024, 2, new DateTime(2024, 2, 1), 1, 12),
                new BillingInfo(25, 7, 2024, 3, new DateTime(2024, 3, 1), 1, 3),
            }));

            Assert.Equal("Abrechungsdaten haben unterschiedliche Monate", ex.Message);
        }

        private static void AssertBilling(BillingInfo billing, int mandateID, int sourceObjectID, int year, int month, DateTime bookingDate, int bookingTypeID, int bookings)
        {
            Assert.Equal(mandateID, billing.MandateID);
            Assert.Equal(sourceObjectID, billing.SourceObjectID);
            Assert.Equal(year, billing.BillingYear);
            Assert.Equal(month, billing.BillingMonth);
            Assert.Equal(bookingDate, billing.BookingDate);
            Assert.Equal(bookingTypeID, billing.BookingTypeID);
            Assert.Equal(bookings, billing.BillingBookings);
        }
    }
}
