using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Ixnovia.Company.Datev.Communicator;
using Ixnovia.Company.Datev.Communicator.Accounting;
using Newtonsoft.Json.Linq;
using Communicator = Ixnovia.Company.Datev.Communicator.Communicator;
using Tests.Common;
using Xunit;

namespace Tests.Datev
{
    /// <summary>Ein Stand-in der DATEV-API (stubs/datev_api.py) für alle Tests dieser Klasse.</summary>
    public sealed class DatevApiFixture : IDisposable
    {
        public const string User = "datev";
        public const string Password = "geheim";
        public StandIn StandIn { get; } = new StandIn("datev_api.py", StandIn.DataFile("datev.json"), User, Password);
        public string BaseUrl => "http://127.0.0.1:" + StandIn.Port + "/datev/api/";
        public void Dispose() => StandIn.Dispose();
    }

    public class DatevApiTests : IClassFixture<DatevApiFixture>
    {
        private const string Client = "C-10001";
        private const string Year = "20240101";
        private static readonly DateTime NoDate = new DateTime(2000, 1, 1);
        private readonly DatevApiFixture _api;

        public DatevApiTests(DatevApiFixture api) { _api = api; }

        private Communicator NewCommunicator(string password = DatevApiFixture.Password)
            => new Communicator(DatevApiFixture.User, password, _api.BaseUrl) { TimeOut = 20 };

        [Fact]
        public void TestConnection_Ok()
        {
            Assert.Equal("OK", NewCommunicator().TestConnection());
        }

        [Fact]
        public void TestConnection_WrongPassword_ReturnsServerError()
        {
            string result = NewCommunicator("falsch").TestConnection();
            Assert.Contains("401", result);
            Assert.Contains("Benutzername oder Passwort ist falsch", result);
        }

        [Fact]
        public void ClientsAndFiscalYears()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<AccountingClient> clients = accounting.GetAccountingClients();
            Assert.Equal(new[] { 10001, 10002 }, clients.Select(c => c.Number));
            Assert.Equal("Muster GmbH", clients[0].Name);

            List<FiscalYear> years = accounting.GetFiscalYears(clients[0].Id);
            Assert.Equal(new[] { "20230101", "20240101" }, years.Select(y => y.Id));
            Assert.Equal(new DateTime(2024, 12, 31), years[1].End);
            Assert.Equal(4, years[1].AccountLength);
        }

        [Fact]
        public void CreditorsInAccountRange()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<Creditor> creditors = accounting.GetCreditors(Client, Year, NoDate, NoDate,
                accounting.GetTechnicalAccountNo(70000, 4), accounting.GetTechnicalAccountNo(79999, 4), true);
            Assert.Equal(new[] { 70000, 70001 }, creditors.Select(c => accounting.GetRealAccountNo(c.AccountNumber, 4)));
            Assert.Equal(10, creditors[0].AccountingInformation.TermOfPaymentId);
            Assert.Equal(5000, creditors[0].AccountingInformation.CreditLimit);
        }

        [Fact]
        public void DebitorsModifiedSince_AtReferenceDate()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<Debitor> debitors = accounting.GetDebitors(Client, Year, new DateTime(2023, 5, 1), new DateTime(2024, 1, 1), true);
            Assert.Equal(new[] { "D1", "D3" }, debitors.Select(d => d.Id));
            Assert.Equal("Alte Straße 1", Assert.Single(debitors[0].Addresses).Street);
        }

        [Fact]
        public void OpenItems_OnlyCleared()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<AccountsPayable> payables = accounting.GetAccountsPayable(Client, Year, 0, 0, false, true);
            Assert.Equal("P3", Assert.Single(payables).Id);
            Assert.True(payables[0].IsCleared);
            List<AccountsReceivable> receivables = accounting.GetAccountsReceivable(Client, Year, 0, 0, false, true);
            Assert.Equal("R2", Assert.Single(receivables).Id);
        }

        [Fact]
        public void AccountsPayable_CondensedInRange()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<AccountsPayable> payables = accounting.GetAccountsPayable(Client, Year, 700000000, 799990000, true, false);
            Assert.Equal(new[] { "RE-100", "RE-200" }, payables.Select(p => p.DocumentField1));
            Assert.All(payables, p => Assert.True(p.IsCondensed));
            Assert.Equal(690m, payables[0].OpenBalanceOfItem);
            Assert.Equal(new DateTime(2024, 3, 1), payables[0].DueDate);
        }

        [Fact]
        public void LedgerAccounts_MoreThanOnePage()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            accounting.PageSize = 25;
            List<GeneralLedgerAccount> accounts = accounting.GetLedgerAccounts(Client, Year);
            Assert.Equal(30, accounts.Select(a => a.Id).Distinct().Count());
            Assert.Equal(4290, accounting.GetRealAccountNo(accounts.Last().AccountNumber, 4));
        }

        [Fact]
        public void TransactionKeysAndTermsOfPayment()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            List<AccountingTransactionKey> keys = accounting.GetAccountingTransactionKeys(Client, Year);
            Assert.Equal(new[] { 9, 3 }, keys.Select(k => k.Number));
            Assert.Equal(19m, keys[0].TaxRate);

            TermOfPayment term = accounting.GetTermOfPayments(Client, Year).Single(t => t.Id == "11");
            Assert.Equal(2m, term.CashDiscount1Percentage);
            Assert.Equal(14, term.DueInDays.CashDiscount1Days);
            Assert.Equal(30, term.DueInDays.DueInDays);
        }

        [Fact]
        public void CostSystemsAndCostCenters()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            CostSystem system = Assert.Single(accounting.GetCostSystems(Client, Year));
            Assert.True(system.IsActivatedForPostings);
            List<CostCenter> centers = accounting.GetCostCenters(Client, Year, system.Id);
            Assert.Equal(new[] { "Verwaltung", "Vertrieb" }, centers.Select(c => c.LongName));
        }

        private static AccountingRecord Record(DateTime date, int account, decimal amount, string debitCredit)
        {
            return new AccountingRecord { Date = date, AccountNumber = account, ContraAccountNumber = 700000000, Amount = amount, DebitCreditIdentifier = debitCredit, Tag = new object() };
        }

        [Fact]
        public void PostAccountingSequence_IsStored()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            var usd = Record(new DateTime(2024, 2, 5), 42000000, 108.25m, "S");
            usd.CurrencyCode = "USD"; usd.ExchangeRate = 1.0825m; usd.BaseTransactionAmount = 100m;
            usd.AdditionalInformation = new List<AdditionalInfo> { new AdditionalInfo { AdditionalInformationType = "ELO_GUID", AdditionalInformationContent = "(ABC)" } };
            var sequence = new AccountingSequence
            {
                Description = "Stapel-Test", DateFrom = new DateTime(2024, 2, 1), DateTo = new DateTime(2024, 2, 29),
                AccountingRecords = new List<AccountingRecord> { Record(new DateTime(2024, 2, 1), 42100000, 119.00m, "H"), usd },
            };
            accounting.PostAccountingSequence(Client, Year, sequence);

            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(DatevApiFixture.User + ":" + DatevApiFixture.Password));
                web.Encoding = Encoding.UTF8;
                JArray stored = JArray.Parse(web.DownloadString(_api.BaseUrl + "accounting/v1/clients/" + Client + "/fiscal-years/" + Year + "/accounting-sequences"));
                JToken posted = stored.Single(s => (string)s["description"] == "Stapel-Test");
                var records = (JArray)posted["accounting_records"];
                Assert.Equal(new[] { 42100000, 42000000 }, records.Select(r => (int)r["account_number"]));
                Assert.Equal(new[] { 119.00m, 108.25m }, records.Select(r => (decimal)r["amount"]));
                Assert.Equal("H", (string)records[0]["debit_credit_identifier"]);
                Assert.Equal(100m, (decimal)records[1]["base_transaction_amount"]);
                Assert.Equal("ELO_GUID", (string)records[1]["additional_information"][0]["additional_information_type"]);
                Assert.Null(records[0]["Tag"]);
                Assert.Null(records[0]["currency_code"]);
            }
        }

        [Fact]
        public void PostOutsideFiscalYear_ThrowsServerError()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            var sequence = new AccountingSequence { AccountingRecords = new List<AccountingRecord> { Record(new DateTime(2023, 12, 31), 42000000, 1m, "S") } };
            var ex = Assert.Throws<ApplicationException>(() => accounting.PostAccountingSequence(Client, Year, sequence));
            Assert.Contains("liegt nicht im Wirtschaftsjahr", ex.Message);
        }

        [Fact]
        public void RealAndTechnicalAccountNumbers()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            Assert.Equal(12000000, accounting.GetTechnicalAccountNo(1200, 4));
            Assert.Equal(1200, accounting.GetRealAccountNo(12000000, 4));
            Assert.Equal(700010000, accounting.GetTechnicalAccountNo(70001, 4));
            Assert.Equal(70001, accounting.GetRealAccountNo(700010000, 4));
        }

        [Fact]
        public void PageSizeBounds()
        {
            var accounting = NewCommunicator().AccountingCommunicator;
            accounting.PageSize = 25;
            accounting.PageSize = 1000;
            var ex = Assert.Throws<ApplicationException>(() => accounting.PageSize = 10);
            Assert.Equal("Die Seitengröße für API-Daten muss zwischen 25 und 1000 liegen.", ex.Message);
            Assert.Throws<ApplicationException>(() => accounting.PageSize = 1001);
            Assert.Equal(1000, accounting.PageSize);
        }

        [Fact]
        public void ProcessAndApiActionEvents()
        {
            Communicator communicator = NewCommunicator();
            var events = new List<string>();
            var actions = new List<string>();
            communicator.ProcessInit += (s, e) => events.Add("Init " + e.Maximum);
            communicator.ProcessProgress += (s, e) => events.Add("Progress " + e.Step);
            communicator.ProcessComplete += (s, e) => events.Add("Complete");
            communicator.ProcessFailed += (s, e) => events.Add("Failed");
            communicator.APIAction += (s, e) => actions.Add(e.Action);
            communicator.EnableAPIActionEvents = true;
            communicator.AccountingCommunicator.PageSize = 25;

            communicator.AccountingCommunicator.GetLedgerAccounts(Client, Year);

            Assert.Equal(new[] { "Init 2", "Progress 1", "Progress 1", "Progress 1", "Progress 2", "Complete" }, events);
            Assert.Equal(4, actions.Count);
            Assert.StartsWith("GET ", actions[0]);
            Assert.Contains("general-ledger-accounts/?top=25&skip=0", actions[0]);
            Assert.Contains("skip=25", actions[2]);
            Assert.StartsWith("200 ", actions[3]);
            Assert.Contains("Sachkonto 4290", actions[3]);
        }

        [Fact]
        public void FailedCall_RaisesProcessFailed_WithoutApiActionsWhenDisabled()
        {
            Communicator communicator = NewCommunicator();
            var events = new List<string>();
            communicator.ProcessComplete += (s, e) => events.Add("Complete");
            communicator.ProcessFailed += (s, e) => events.Add("Failed");
            communicator.APIAction += (s, e) => events.Add("APIAction");

            var ex = Assert.Throws<ApplicationException>(() => communicator.AccountingCommunicator.GetFiscalYears("C-99999"));
            Assert.Contains("404", ex.Message);
            Assert.Contains("nicht gefunden", ex.Message);
            Assert.Equal(new[] { "Failed" }, events);
        }
    }
}
