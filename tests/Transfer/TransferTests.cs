using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Ixnovia.Application.ELODatevCommunicator;
using Ixnovia.Application.ELODatevCommunicator.Global;
using Ixnovia.Strings;
using Newtonsoft.Json.Linq;
using Tests.Common;
using Xunit;

namespace Tests.Transfer
{
    /// <summary>
    /// Die Übertragungen Datev -> ELO und ELO -> Datev gegen die Stand-ins (DATEV-API, ELOs SQL-Server, EZB-Kurse):
    /// hinter der Lizenzprüfung über den Converter, so wie Program.Main sie verbindet; der Start selbst als Prozess mit dem DAS-Stand-in.
    /// </summary>
    public sealed class TransferTests : IDisposable
    {
        private const string ExportID = "EXP-7";
        private readonly EloSqlServer _sqlServer = new EloSqlServer();
        private readonly StandIn _datev = new StandIn("datev_api.py", StandIn.DataFile("datev.json"), "datev", "geheim");
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ELODatevTransfer" + Guid.NewGuid().ToString("N"));
        private Converter _converter;

        public TransferTests()
        {
            Directory.CreateDirectory(_dataPath);
        }

        public void Dispose()
        {
            _converter?.Release();
            ServicePointManager.ServerCertificateValidationCallback = null;
            _datev.Dispose();
            _sqlServer.Dispose();
            Directory.Delete(_dataPath, true);
        }

        /// <summary>Anwendungsdatenbank mit den Einstellungen für die Stand-ins in folder.</summary>
        private void WriteDatabase(string folder, Action<Database.tabSettingsRow> change = null)
        {
            AppDatabase.Write(folder, _sqlServer, settings =>
            {
                settings.DatevAPIBaseURL = "http://127.0.0.1:" + _datev.Port + "/datev/api/";
                settings.DatevAPIUserName = "datev";
                settings.DatevAPIPassword = "geheim";
                settings.DatevBeraterNr = 455148;
                settings.MandantenNr = 10001;
                change?.Invoke(settings);
            });
        }

        /// <summary>Wie Program.Main nach der Lizenzprüfung: deutsche Formate, Converter.Init, Übertragung, Protokoll an ELO.</summary>
        private bool Transfer(Func<Converter, bool> transfer, string exportID, Action<Database.tabSettingsRow> change = null)
        {
            WriteDatabase(_dataPath, change);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                _converter = new Converter();
                Assert.True(_converter.Init(_dataPath));
                bool success = transfer(_converter);
                _converter.Protocol.WriteErrorLogToSqlServer(exportID);
                return success;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private List<string> Query(string sql)
        {
            return _sqlServer.Query(sql);
        }

        private void Execute(string sql)
        {
            _sqlServer.Execute(sql);
        }

        /// <summary>Die an den DATEV-Stand-in gebuchten Stapel.</summary>
        private JArray PostedSequences()
        {
            using (var web = new WebClient { Encoding = System.Text.Encoding.UTF8 })
            {
                web.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("datev:geheim"));
                return JArray.Parse(web.DownloadString("http://127.0.0.1:" + _datev.Port + "/datev/api/accounting/v1/clients/C-10001/fiscal-years/20240101/accounting-sequences"));
            }
        }

        private const string BookingColumns = "INSERT INTO tabBookings (ExportID, VoucherNo1, VoucherDate, Amount, CurrencyCode, Account, ContraAccount, BookingKey, BookingText, CostCenter, AddInfoELO_GUID, AddInfoVoucherNoComplete) VALUES ";

        /// <summary>Eine Kopie des gebauten Programms (ohne Anwendungsdatenbank).</summary>
        private string ProgramFolder()
        {
            string program = Path.Combine(_dataPath, "program");
            string built = Path.Combine(StandIn.RepoRoot, "ELODatevCommunicator", "bin", "Release", "net48");
            Directory.CreateDirectory(program);
            foreach (string file in Directory.GetFiles(built).Where(f => !Path.GetFileName(f).StartsWith("ELODatevCommunicator-Data")))
            {
                File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            }
            return program;
        }

        /// <summary>Start wie durch ELO: mono ELODatevCommunicator.exe arguments; liefert die Konsolenausgabe.</summary>
        private static string Start(string program, string arguments, out int exitCode)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(program, "ELODatevCommunicator.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["LANG"] = "de_DE.UTF-8";
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                exitCode = process.ExitCode;
                return output;
            }
        }

        [Fact]
        public void Start_TransferWithIncompleteSettings_IsRefusedWithMessage34_AndChangesNothing()
        {
            string program = ProgramFolder();
            // Die Einstellungen einer neuen Anwendungsdatenbank
            AppDatabase.Write(program);
            Execute(BookingColumns + "('" + ExportID + "','RE-1','2024-01-15',119.00,'',70000,4000,0,'Text','','G1','')");

            int exitCode;
            string output = Start(program, "ELOToDatev " + ExportID + " 2024", out exitCode);

            Assert.Equal(1, exitCode);
            Assert.Contains("Text               : Die Einstellungen sind unvollständig oder fehlerhaft", output);
            Assert.Equal(new[] { "1|False" }, Query("SELECT ID, BookingTransferredToDatev FROM tabBookings"));
            Assert.Empty(Query("SELECT ID FROM tabProtocol"));
        }

        [Fact]
        public void Start_TransferWithoutValidLicence_IsRefusedWithTheLicenceText_AndChangesNothing()
        {
            string program = ProgramFolder();
            WriteDatabase(program);
            // Lizenzdatei eines Kunden, den der Lizenzserver (DAS-Stand-in) ablehnt.
            File.WriteAllText(Path.Combine(program, "ELODatevCommunicator.LIC"), Stringfunctions.EncryptString(new Converter().DecryptKey, "Muster GmbH;4711") + "\r\n");
            Execute(BookingColumns + "('" + ExportID + "','RE-1','2024-01-15',119.00,'',70000,4000,0,'Text','','G1','')");

            string output;
            int exitCode;
            using (var das = new StandIn("das_service.py"))
            {
                string config = Path.Combine(program, "ELODatevCommunicator.exe.config");
                File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config), "http://127\\.0\\.0\\.1:\\d+/", "http://127.0.0.1:" + das.Port + "/"));
                output = Start(program, "DatevToELO 2024", out exitCode);
            }

            Assert.Equal(1, exitCode);
            Assert.Contains("Der in der Lizenzdatei angegebene Kunde ist bei ixnovia nicht bekannt.", output);
            Assert.Contains("Kunden-Nr.:4711", output);
            Assert.Equal(new[] { "1|False" }, Query("SELECT ID, BookingTransferredToDatev FROM tabBookings"));
            Assert.Empty(Query("SELECT ID FROM tabProtocol"));
            Assert.Empty(Query("SELECT ID FROM tabImpersonalAccounts"));
            Assert.Empty(PostedSequences());
        }

        [Fact]
        public void DatevToELO_FillsTheELOTablesWithinTheRangesOfTheSettings()
        {
            Execute("INSERT INTO tabCreditors (CreditorNo, Name) VALUES (79999, 'Alter Kreditor')");

            Assert.True(Transfer(c => c.DatevToELO.TransferDatevToELO(2024), "", s =>
            {
                s.CreditorsRanges = "70000-79999";
                s.DebtorsRanges = "10000-19999";
                s.ImpersonalAccountsLowerBound = 4000;
                s.ImpersonalAccountsUpperBound = 4020;
                s.ProvideCostCenters = true;
            }));

            Assert.Equal(new[] { "4000|Sachkonto 4000", "4010|Sachkonto 4010", "4020|Sachkonto 4020" }, Query("SELECT AccountNo, Description FROM tabImpersonalAccounts ORDER BY AccountNo"));
            // Kreditor 70001 nur mit Postfachanschrift
            Assert.Equal(new[] { "70000|Lieferant Eins GmbH|ATU12345678|10|||", "70001|Lieferant Zwei OHG|||PF 1234|90001|Nürnberg" }, Query("SELECT CreditorNo, Name, TaxID, RegularPaymentCondition, Street, PostalCode, City FROM tabCreditors ORDER BY CreditorNo"));
            // Adresse zum Stichtag (Ende des Wirtschaftsjahres 2024)
            Assert.Equal(new[] { "10000|Kunde Alpha GmbH|DE123456789|Neue Straße 2|90403|Nürnberg|DE", "10001|Kunde Beta KG|||||" }, Query("SELECT DebitorNo, Name, TaxID, Street, PostalCode, City, Country FROM tabDebitors ORDER BY DebitorNo"));
            // nur offene Posten mit Belegfeld 1 im Kreditorenbereich, je Konto und Belegfeld zusammengefasst
            Assert.Equal(new[] { "70000|RE-100|03/01/2024 00:00:00" }, Query("SELECT CreditorNo, DocumentField1, DueToDate FROM tabAccountsPayableDueDates"));
            Assert.Equal(new[] { "3|19 % Umsatzsteuer|20070101|M|19.0000", "9|19 % Vorsteuer|20070101|V|19.0000" }, Query("SELECT TaxKeyNumber, Description, ValidityDate, TaxType, TaxRate FROM tabBookingKeys ORDER BY TaxKeyNumber"));
            Assert.Equal(new[] { "10|30 Tage netto", "11|14 Tage 2 % Skonto, 30 Tage netto" }, Query("SELECT Number, Description FROM tabPaymentConditions ORDER BY Number"));
            Assert.Equal(new[] { "100|Verwaltung|Frau Meier", "200|Vertrieb|Herr Huber" }, Query("SELECT Number, Description, Liable FROM tabCostCenters ORDER BY Number"));
            Assert.Equal(12, Query("SELECT ID FROM tabDatev_L_L_Codes").Count);
        }

        [Theory]
        [InlineData(false, 10009, 2024, "ClientID zu Mandanten-Nr. 10009 konnte nicht ermittelt werden!")]
        [InlineData(false, 10001, 2030, "FiscalYearID zu ClientID C-10001 für WJ 2030 konnte nicht ermittelt werden.")]
        [InlineData(true, 10001, 2030, "FiscalYearID zu ClientID C-10001 für WJ 2030 konnte nicht ermittelt werden.")]
        public void UnknownClientOrFiscalYear_IsLoggedAsError_AndNothingIsTransferred(bool eloToDatev, int clientNo, int year, string error)
        {
            Execute(BookingColumns + "('" + ExportID + "','RE-1','2024-01-15',119.00,'',70000,4000,0,'Text','','G1','')");

            Assert.False(Transfer(c => eloToDatev ? c.ELOToDatev.TransferELOToDatev(ExportID, year) : c.DatevToELO.TransferDatevToELO(year),
                                  ExportID, s => s.MandantenNr = clientNo));

            Assert.Contains("2|" + error, Query("SELECT Status, Text FROM tabProtocol"));
            Assert.Empty(Query("SELECT ID FROM tabImpersonalAccounts"));
            Assert.Empty(Query("SELECT ID FROM tabBookings WHERE BookingTransferredToDatev = 1"));
            Assert.Empty(PostedSequences());
        }

        [Fact]
        public void ELOToDatev_PostsOneSequencePerMonth_ConvertsForeignCurrency_FlagsTheBookings_AndWritesTheProtocol()
        {
            Execute(BookingColumns +
                    "('" + ExportID + "','RE-100','2024-01-15',119.00,'EUR',70000,4000,9,'Büromaterial','100','G1','RE-100/2024')," +
                    "('" + ExportID + "','RE 101#','2024-01-20',-50.00,'',70001,420,0,'Gutschrift','','G2','')," +
                    "('" + ExportID + "','US-1','2024-01-07',1000.00,'usd',70000,4020,0,'Lizenz USA','','G3','')," +
                    "('" + ExportID + "','RE-102','2024-02-03',238.00,'EUR',70000,4030,9,'Februar','','G4','')," +
                    "('EXP-8','RE-103','2024-02-04',10.00,'EUR',70000,4030,9,'anderer Export','','G5','')");
            using (var rates = new StandIn("rates_proxy.py", StandIn.DataFile("rates.csv")))
            {
                // Der Test vertraut dem Zertifikat des Kurs-Stand-ins (selbst ausgestellt für www.bundesbank.de).
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.Subject == "CN=www.bundesbank.de";

                Assert.True(Transfer(c => c.ELOToDatev.TransferELOToDatev(ExportID, 2024), ExportID, s =>
                {
                    s.ProvideEZBExchangeRates = true;
                    s.ProxyIP = "127.0.0.1";
                    s.ProxyPort = rates.Port;
                }));
            }

            JArray sequences = PostedSequences();
            Assert.Equal(new[] { "2024-01-07|2024-01-20", "2024-02-03|2024-02-03" }, sequences.Select(s => ((DateTime)s["date_from"]).ToString("yyyy-MM-dd") + "|" + ((DateTime)s["date_to"]).ToString("yyyy-MM-dd")));
            Assert.Equal(new[] { "2024-01-15|700000000|40000000|119|S|9|RE-100|Büromaterial|100|",
                                 "2024-01-20|700010000|4200000|50|H||RE101|Gutschrift||",
                                 "2024-01-07|700000000|40200000|915.67|S||US-1|Lizenz USA||USD 1000 1.0921" },
                         sequences[0]["accounting_records"].Select(Record));
            Assert.Equal(new[] { "2024-02-03|700000000|40300000|238|S|9|RE-102|Februar||" }, sequences[1]["accounting_records"].Select(Record));
            Assert.Equal(new[] { "Belegnummer:RE-100/2024", "ELO_GUID:G1" }, sequences[0]["accounting_records"][0]["additional_information"].Select(Info));
            // Sonntag, 07.01.2024: Kurs vom Freitag
            Assert.Equal(new[] { "Wechselkurs:EZB-Kurs vom 05.01.2024 1 € = 1,092100 USD", "ELO_GUID:G3" }, sequences[0]["accounting_records"][2]["additional_information"].Select(Info));

            Assert.Equal(new[] { "1|True", "2|True", "3|True", "4|True", "5|False" }, Query("SELECT ID, BookingTransferredToDatev FROM tabBookings ORDER BY ID"));
            // Kontenklasse 0 (Konto 420) je Buchung und als Summe, dann das Ende der Bearbeitung
            Assert.Equal(new[] { "EXP-7|3|2|G2", "EXP-7|3|0| ", "EXP-7|3|0| " }, Query("SELECT ExportID, Status, BookingID, ELO_GUID FROM tabProtocol ORDER BY ID"));
        }

        private static string Record(JToken r)
        {
            string currency = r["currency_code"] == null ? "" : r["currency_code"] + " " + r["base_transaction_amount"] + " " + r["exchange_rate"];
            return string.Join("|", ((DateTime)r["date"]).ToString("yyyy-MM-dd"), r["account_number"], r["contra_account_number"], r["amount"], r["debit_credit_identifier"],
                               r["accounting_transaction_key"], r["document_field1"], r["posting_description"], r["kost1_cost_center_id"], currency);
        }

        private static string Info(JToken info)
        {
            return info["additional_information_type"] + ":" + info["additional_information_content"];
        }

        [Fact]
        public void InvalidBookings_AreLoggedWithTheirIDs_AndNothingIsPosted()
        {
            Execute(BookingColumns +
                    "('" + ExportID + "','RE-1','2024-01-15',0,'',70000,4000,0,'Betrag 0','','G1','')," +
                    "('" + ExportID + "','RE-2','2023-12-31',10.00,'',70000,4000,0,'Vorjahr','','G2','')," +
                    "('" + ExportID + "','RE-3','2024-01-15',10.00,'',70000,4000,0,'" + new string('x', 61) + "','','G3','')," +
                    "('" + ExportID + "','RE-4','2024-01-08',10.00,'USD',70000,4000,0,'Dollar','','G4','')," +
                    "('" + ExportID + "','RE-5','2024-01-15',10.00,'',70000,4000,0,'gültig','','G5','')");

            Assert.False(Transfer(c => c.ELOToDatev.TransferELOToDatev(ExportID, 2024), ExportID));

            List<string> errors = Query("SELECT BookingID, ELO_GUID, Text FROM tabProtocol WHERE Status = 2 AND BookingID > 0 ORDER BY BookingID");
            Assert.Equal(new[] { "1|G1", "2|G2", "3|G3", "4|G4" }, errors.Select(e => string.Join("|", e.Split('|').Take(2))));
            Assert.Contains("Der Buchunugsbetrag  darf nicht 0 sein.", errors[0]);
            Assert.Contains("liegt nicht im Wirtschaftsjahr (01.01.2024 - 31.12.2024)", errors[1]);
            Assert.Contains("Buchungstext zu lang. Max. 60 Zeichen erlaubt.", errors[2]);
            Assert.Contains("Fremdwährungsunterstützung ist nicht aktiv.", errors[3]);
            Assert.Empty(PostedSequences());
            Assert.Empty(Query("SELECT ID FROM tabBookings WHERE BookingTransferredToDatev = 1"));
        }
    }
}
