using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixnovia.Application.ELODatevCommunicator;
using Ixnovia.Application.ELODatevCommunicator.Global;
using Tests.Common;
using Xunit;

namespace Tests.Sql
{
    /// <summary>
    /// SQLCommunicator und Protocol gegen ELOs SQL-Server (Stand-in stubs/tds_server.py mit dem Schema-Skript ELO-Database.sql),
    /// so wie der Converter sie verbindet. Der Converter arbeitet mit einer frisch angelegten Anwendungsdatenbank.
    /// </summary>
    public sealed class SqlCommunicatorTests : IDisposable
    {
        private const string ExportID = "EXP-1";
        private readonly EloSqlServer _sqlServer = new EloSqlServer();
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ELODatevSql" + Guid.NewGuid().ToString("N"));
        private readonly Converter _converter = new Converter();

        public SqlCommunicatorTests()
        {
            Directory.CreateDirectory(_dataPath);
            AppDatabase.Write(_dataPath, _sqlServer);

            // Die Versionsprüfung der Anwendungsdatenbank liest "18.7.1" als deutsche Zahl (wie auf dem Rechner des Programms).
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(_converter.Init(_dataPath));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        public void Dispose()
        {
            _converter.Release();
            _sqlServer.Dispose();
            Directory.Delete(_dataPath, true);
        }

        private SqlConnection Open()
        {
            SqlConnection connection = _converter.SQLCommunicator.GetConnection();
            connection.Open();
            return connection;
        }

        private List<string> Query(string sql)
        {
            return _sqlServer.Query(sql);
        }

        /// <summary>Führt action aus, schließt dabei die Meldung des Messengers und liefert deren Überschrift (".. - Nr.:ID").</summary>
        private static string ShownMessage(Action action)
        {
            string caption = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text.Contains(" - Nr.:")).ToList())
                    {
                        caption = form.Text;
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return caption;
        }

        [Fact]
        public void TestConnectionAnswersMessage29()
        {
            bool result = false;

            string caption = ShownMessage(() => result = _converter.SQLCommunicator.TestConnection());

            Assert.True(result);
            Assert.EndsWith("Nr.:29", caption);
        }

        [Fact]
        public void TestConnectionWithAWrongPasswordAnswersMessage30()
        {
            _converter.Settings.SettingsRow.SQLServerPassword = "falsch";
            bool result = true;

            string caption = ShownMessage(() => result = _converter.SQLCommunicator.TestConnection());

            Assert.False(result);
            Assert.EndsWith("Nr.:30", caption);
        }

        [Fact]
        public void ReadBookingsReturnsTheUntransferredBookingsOfTheExportWithNullsFitted()
        {
            using (SqlConnection connection = Open())
            {
                _converter.SQLCommunicator.InsertTestBookings(connection, ExportID);
                new SqlCommand("UPDATE tabBookings SET BookingTransferredToDatev = 1 WHERE ID = 2; UPDATE tabBookings SET CurrencyCode = 'gbp' WHERE ID = 3", connection).ExecuteNonQuery();

                Assert.Equal(4, _converter.SQLCommunicator.ReadBookingsTableFromSQLServer(connection, ExportID));
            }

            Assert.Equal(new[] { 0, 3, 4, 5 }, _converter.Database.tabBookings.Select(b => b.ID).OrderBy(id => id));
            Database.tabBookingsRow booking = _converter.Database.tabBookings.Single(b => b.ID == 0);
            Assert.Equal(new DateTime(2017, 3, 23), booking.VoucherDate);
            Assert.Equal(12.34m, booking.Amount);
            Assert.Equal("Währung USD", booking.BookingText);
            Assert.Equal("", booking.VoucherNo2);
            Assert.Equal(DateTime.MinValue, booking.PerformanceDate);
            Assert.Equal(0m, booking.VATTaxrate);
            Assert.Equal(0, booking.L_L_Code);
            Assert.Equal("GBP", _converter.Database.tabBookings.Single(b => b.ID == 3).CurrencyCode);
        }

        private List<Database.tabBookingsRow> ReadAndMarkTransferred(SqlConnection connection, params int[] ids)
        {
            _converter.SQLCommunicator.InsertTestBookings(connection, ExportID);
            _converter.SQLCommunicator.ReadBookingsTableFromSQLServer(connection, ExportID);
            List<Database.tabBookingsRow> bookings = _converter.Database.tabBookings.Where(b => ids.Contains(b.ID)).ToList();
            bookings.ForEach(b => b.BookingTransferredToDatev = true);
            return bookings;
        }

        [Fact]
        public void SetTransferredToDatevFlagFlagsExactlyTheGivenBookings()
        {
            using (SqlConnection connection = Open())
            {
                _converter.SQLCommunicator.SetTransferredToDatevFlag(connection, ExportID, "Vorlauf 05/2017", ReadAndMarkTransferred(connection, 3, 5));
            }

            Assert.Equal(new[] { "3", "5" }, Query("SELECT ID FROM tabBookings WHERE BookingTransferredToDatev = 1 ORDER BY ID"));
        }

        [Fact]
        public void SetTransferredToDatevFlagThrowsWhenABookingIsMissing()
        {
            using (SqlConnection connection = Open())
            {
                List<Database.tabBookingsRow> bookings = ReadAndMarkTransferred(connection, 3, 4);
                new SqlCommand("DELETE FROM tabBookings WHERE ID = 4", connection).ExecuteNonQuery();

                Assert.Throws<DBConcurrencyException>(() => _converter.SQLCommunicator.SetTransferredToDatevFlag(connection, ExportID, "Vorlauf 05/2017", bookings));
            }
        }

        [Fact]
        public void WriteTableToSqlServerWritesTheKeyColumnsWhenAsked()
        {
            using (SqlConnection connection = Open())
            {
                Assert.True(_converter.SQLCommunicator.WriteTableToSqlServer(_converter.Database.tabDatev_L_L_Codes, "tabDatev_L_L_Codes", connection, false));
            }

            Assert.Equal(12, Query("SELECT ID FROM tabDatev_L_L_Codes").Count);
            Assert.Equal(new[] { "0|01/01/0001 00:00:00|Keine" }, Query("SELECT ID, ValidFrom, Description FROM tabDatev_L_L_Codes WHERE ID = 0"));
            Assert.Equal(new[] { "Gebäudereinigung (Nr. 8)" }, Query("SELECT Description FROM tabDatev_L_L_Codes WHERE ID = 10"));
        }

        [Fact]
        public void WriteTableToSqlServerLeavesTheKeysToTheServerWhenExcluded()
        {
            foreach (int id in new[] { 41, 42 })
            {
                Database.tabImpersonalAccountsRow account = _converter.Database.tabImpersonalAccounts.NewtabImpersonalAccountsRow();
                account.ID = id;
                account.AccountNo = id * 100;
                account.Description = "Konto " + id;
                account.TaxType = "V";
                account.AutomaticFunction = "";
                account.CurrentAmount = 1.5m;
                _converter.Database.tabImpersonalAccounts.AddtabImpersonalAccountsRow(account);
            }

            using (SqlConnection connection = Open())
            {
                Assert.True(_converter.SQLCommunicator.WriteTableToSqlServer(_converter.Database.tabImpersonalAccounts, "dbo.tabImpersonalAccounts", connection, true));
            }

            Assert.Equal(new[] { "1|4100|Konto 41|V|1.50", "2|4200|Konto 42|V|1.50" },
                         Query("SELECT ID, AccountNo, Description, TaxType, CurrentAmount FROM tabImpersonalAccounts ORDER BY ID"));
        }

        [Fact]
        public void WriteTableToSqlServerLogsAFailedTransfer()
        {
            bool result;
            using (SqlConnection connection = Open())
            {
                // ohne ihre Schlüsselspalte ID fehlt den 13b-Codes die Pflichtspalte
                result = _converter.SQLCommunicator.WriteTableToSqlServer(_converter.Database.tabDatev_L_L_Codes, "tabDatev_L_L_Codes", connection, true);
            }

            Assert.False(result);
            Database.tabProtocolRow entry = _converter.Database.tabProtocol.Single();
            Assert.Equal((int)ProtocolStatus.StatusError, entry.Status);
            Assert.Contains("tabDatev_L_L_Codes", entry.Text);
            Assert.Empty(Query("SELECT ID FROM tabDatev_L_L_Codes"));
        }

        [Fact]
        public void ClearWithSqlTablesEmptiesTheMasterDataTablesOfTheSettings()
        {
            using (SqlConnection connection = Open())
            {
                _converter.SQLCommunicator.WriteTableToSqlServer(_converter.Database.tabDatev_L_L_Codes, "tabDatev_L_L_Codes", connection, false);
                new SqlCommand("INSERT INTO tabImpersonalAccounts (AccountNo) VALUES (4400); INSERT INTO tabCreditors (CreditorNo) VALUES (70000)", connection).ExecuteNonQuery();
            }

            // Voreinstellung: Kreditorenbereich "0", die Kreditoren in ELO bleiben
            _converter.Clear(Converter.ClearLevels.GetTables, true);

            Assert.Empty(Query("SELECT ID FROM tabDatev_L_L_Codes"));
            Assert.Empty(Query("SELECT ID FROM tabImpersonalAccounts"));
            Assert.Equal(new[] { "70000" }, Query("SELECT CreditorNo FROM tabCreditors"));
        }

        [Fact]
        public void WriteErrorLogToSqlServerWritesTheProtocolWithTheExportID()
        {
            _converter.Protocol.AddLogEntry(17, "GUID-17", ProtocolStatus.StatusOK_KK0, "Der Buchungssatz spricht mindestens ein Konto der Kontenklasse 0 an!");
            _converter.Protocol.AddLogEntry(ProtocolStatus.StatusOk, "Vorlauf übertragen");

            Assert.Equal(ProtocolStatus.StatusOK_KK0, _converter.Protocol.WriteErrorLogToSqlServer(ExportID));

            Assert.Equal(new[] { "EXP-1|3|17|GUID-17", "EXP-1|1|0| ", "EXP-1|3|0| " },
                         Query("SELECT ExportID, Status, BookingID, ELO_GUID FROM tabProtocol ORDER BY ID"));
            Assert.Equal(new[] { "Bearbeitung beendet!" }, Query("SELECT Text FROM tabProtocol WHERE ID = 3"));
        }

        [Theory]
        [InlineData(true, true, true, (int)ProtocolStatus.StatusError_KK0)]
        [InlineData(true, true, false, (int)ProtocolStatus.StatusError)]
        [InlineData(false, false, true, (int)ProtocolStatus.StatusOk)]
        [InlineData(false, false, false, (int)ProtocolStatus.NONE)]
        public void WriteErrorLogToSqlServerReturnsTheStatusOfTheRules(bool logK0Bookings, bool error, bool k0Booking, int expected)
        {
            _converter.Settings.SettingsRow.LogK0Bookings = logK0Bookings;
            if (error)
            {
                _converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Fehler");
            }
            if (k0Booking)
            {
                _converter.Protocol.AddLogEntry(ProtocolStatus.StatusOK_KK0, "Kontenklasse 0");
            }

            int entries = (error ? 1 : 0) + (k0Booking ? 1 : 0);

            Assert.Equal((ProtocolStatus)expected, _converter.Protocol.WriteErrorLogToSqlServer(ExportID));
            Assert.Equal(entries == 0 ? 0 : entries + 1, Query("SELECT ID FROM tabProtocol").Count);
        }
    }
}
