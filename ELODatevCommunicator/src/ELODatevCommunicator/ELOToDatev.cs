/*
 * Moves bookings exported from ELO into Datev accounting in one run. TransferELOToDatev drives a
 * chain of stages: read the bookings for an export ID from SQL Server into
 * Converter.Database.tabBookings, check them against the Datev fiscal year, download exchange
 * rates if needed, turn each row into an accounting record, group the records into one sequence
 * per calendar month, and post each sequence. Most stages log to Converter.Protocol and report
 * failure as false or null, and each later stage runs only while the result flag is still true.
 * The stages share tabBookings, the tabYearVorlaufCounterMapping counter table and
 * CurrenciesExchangeRates, which GetExchangeRates fills and SetBookingForeignCurrenciesValue
 * reads, so rates must be downloaded before any records are built. Each record keeps its source
 * row in Tag so the posting step can flag that row as transferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ixnovia.Application.ELODatevCommunicator
{
    /// <summary>
    /// Does all its work through the Converter passed in, which supplies settings, protocol, data
    /// set tables and the SQL and Datev communicators.
    /// </summary>
    internal class ELOToDatev
    {
        internal ELOToDatev(Converter converter)
        {
            Converter = converter;
            // Rates stay null until GetExchangeRates succeeds, so a run without foreign currencies
            // never touches them.
            CurrenciesExchangeRates = null;
        }

        internal Converter Converter { get; private set; }
        /// <summary>
        /// Keyed by currency code and looked up with the booking's CurrencyCode exactly as stored
        /// in the row.
        /// </summary>
        private Dictionary<String, ExchangeRates> CurrenciesExchangeRates { get; set; }

        /// <summary>
        /// Returns true only if every checked stage succeeded. The posting stage returns nothing
        /// and can throw, and exceptions from posting or record building leave this method without
        /// the closing log entry.
        /// </summary>
        internal bool TransferELOToDatev(String exportID, int fiscalYear)
        {
            bool result = true;
            // Both numbers come from the single settings row. The client number is resolved to a
            // Datev client ID, and the other number is needed with that ID to find the fiscal
            // year.
            int DatevBeraterNr = Converter.Settings.SettingsRow.DatevBeraterNr;
            int DatevMandantenNr = Converter.Settings.SettingsRow.MandantenNr;

            Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear datevFiscalYear = null;
            List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord> datevAccountingRecords = null;
            List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence> datevAccountingSequenceList = null;

            // Protocol and set tables are cleared first so that entries and rows from an earlier
            // run don't mix into this one.
            Converter.Clear(Converter.ClearLevels.Protocol, false);
            Converter.Clear(Converter.ClearLevels.SetTables, true);

            Converter.Protocol.AddExtendedLogEntry("Start Datenübertragung ELO -> Datev.");

            String clientID = Converter.DatevGeneral.GetClientID(DatevMandantenNr);
            // An empty client ID stops the run before anything is read from SQL Server.
            if (clientID.Length == 0)
            {
                result = false;
            }

            String fiscalYearID = "";
            int impersonalAccountsLength = 0;
            if (result)
            {
                // A null result means Datev has no matching fiscal year for this client. Its Id is
                // used later for posting, and AccountLength is the digit count of impersonal
                // accounts.
                datevFiscalYear = Converter.DatevGeneral.GetFiscalYear(DatevBeraterNr, clientID, fiscalYear);

                if (datevFiscalYear != null)
                {
                    fiscalYearID = datevFiscalYear.Id;
                    impersonalAccountsLength = datevFiscalYear.AccountLength;
                }
                else
                {
                    result = false;
                }
            }

            if (result)
            {
                // Must run before validation, because every later stage reads the rows this call
                // puts into tabBookings.
                result = GetBookingsFromELO(exportID);
            }

            if (result)
            {
                // One invalid row fails the whole run, so nothing is posted from a partly valid
                // export.
                result = ValidateBookings(datevFiscalYear);
            }

            // Rates are only downloaded when the setting is on and some row has a non-EUR code. If
            // the setting is off, validation has already rejected foreign-currency rows, so record
            // building never needs the rates.
            if (result && Converter.Settings.SettingsRow.ProvideEZBExchangeRates && HasForeignCurrenciesBookings())
            {
                result = GetExchangeRates();
            }

            if (result)
            {
                datevAccountingRecords = GetDatevAccountingRecords(datevFiscalYear.AccountLength);
                if (datevAccountingRecords == null || datevAccountingRecords.Count() == 0)
                {
                    result = false;
                }
            }

            if (result)
            {
                // Grouping depends on the year and month sort order that GetDatevAccountingRecords
                // applies.
                datevAccountingSequenceList = GetDatevAccountingSequences(datevAccountingRecords);
                if (datevAccountingSequenceList == null || datevAccountingSequenceList.Count == 0)
                {
                    result = false;
                }
            }

            if (result)
            {
                // The converter data set is saved before the first sequence is posted; the
                // transfer flags and sequence counters set while posting are changed in memory
                // afterwards.
                Converter.SaveConverterDataSet();
            }        

            if (result)
            {
                // The outcome is not folded into result. A failed sequence throws out of this call
                // instead.
                WriteDatevAccountingSequences(datevAccountingSequenceList, clientID, fiscalYearID, exportID, impersonalAccountsLength);
            }

            Converter.Protocol.AddExtendedLogEntry("Ende Datenübertragung ELO -> Datev.");

            return result;
        }

        /// <summary>
        /// Opens a connection of its own, lets SQLCommunicator fill tabBookings for the export ID,
        /// and returns true only if at least one row was read. Exceptions are logged and turned
        /// into false, and the connection is closed in every case.
        /// </summary>
        private bool GetBookingsFromELO(String exportID)
        {
            bool result = false;

            Converter.Protocol.AddExtendedLogEntry("Start Abrufen der Buchungen aus ELO (ELO-ExportID = " + exportID + ")");

            System.Data.SqlClient.SqlConnection sqlConnection = Converter.SQLCommunicator.GetConnection();

            if (sqlConnection == null)
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Es konnte keine Verbindung zum SQL-Server aufgebaut werden.");
            }
            else
            {
                try
                {
                    sqlConnection.Open();
                    int BookingCount = Converter.SQLCommunicator.ReadBookingsTableFromSQLServer(sqlConnection, exportID);
                    // A count of zero or less both count as failure.
                    if (BookingCount > 0)
                    {
                        Converter.Protocol.AddExtendedLogEntry("Vom ELO-SQL Server konnten " + BookingCount.ToString() + " Buchungen abgerufen werden.");
                        result = true;
                    }
                    else
                    {
                        Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Vom ELO-SQL Server konnten keine Buchungen abgerufen werden.");
                    }
                }
                catch (Exception ex)
                {
                    Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Converter.SQLCommunicator.ReadBookingsTableFromSQLServer: Fehler beim Abruf der Buchungen aus dem ELO-SQL-Server:" + Environment.NewLine + ex.Message);
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            Converter.Protocol.AddExtendedLogEntry("Ende Abrufen der Buchungen aus ELO");
            return result;
        }

        /// <summary>
        /// Codes are trimmed first, so blank codes count as euro. For example, "USD " gives true,
        /// while "EUR" or only spaces give false.
        /// </summary>
        private bool HasForeignCurrenciesBookings()
        {
            return this.Converter.Database.tabBookings.Where((tabBookingsRow) => { return tabBookingsRow.CurrencyCode.Trim().Length > 0 && tabBookingsRow.CurrencyCode.Trim() != "EUR"; }).Count() > 0;
        }

        /// <summary>
        /// Runs every check on every row and gathers all messages for one row into one log entry
        /// tagged with its ID and ELO GUID. errorCount counts invalid rows, not single errors, and
        /// result turns false on the first invalid row while checking goes on.
        /// </summary>
        private bool ValidateBookings(Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear fiscalYear)
        {
            bool result = true;
            String fiscalYearBegin = fiscalYear.Begin.ToString("dd.MM.yyyy");
            String fiscalYearEnd = fiscalYear.End.ToString("dd.MM.yyyy");
            String logEntry;
            int errorCount = 0;

            Converter.Protocol.AddExtendedLogEntry("Start validieren der eingelesenen Buchungen (" + Converter.Database.tabBookings.Count.ToString() + " Buchungen)");

            foreach (Global.Database.tabBookingsRow tabBookingsRow in Converter.Database.tabBookings)
            {
                bool bookingInvalid = false;
                logEntry = "Die Buchungs-Position mit der ID: " + tabBookingsRow.ID.ToString() + " weist folgende Fehler auf :";

                if (tabBookingsRow.Amount == 0)
                {
                    logEntry += Environment.NewLine + "Der Buchunugsbetrag  darf nicht 0 sein.";
                    bookingInvalid = true;
                }

                // Both bounds are inclusive and the full DateTime is compared. An unset voucher
                // date (default DateTime) falls before Begin, which is why the message also covers
                // a missing date.
                if (tabBookingsRow.VoucherDate < fiscalYear.Begin || tabBookingsRow.VoucherDate > fiscalYear.End)
                {
                    logEntry += Environment.NewLine + "Das Belegdatum wurde nicht angegeben oder liegt nicht im Wirtschaftsjahr (" + fiscalYearBegin + " - " + fiscalYearEnd + ")";
                    bookingInvalid = true;
                }

                // Length is measured after removing every character other than digits, letters and
                // $%&*+-/, the same filter used when DocumentField1 is built, so the limit applies
                // to the value actually sent. For example, "AB 123.456-78901" becomes
                // "AB123456-78901", which has 13 characters and fails.
                if (tabBookingsRow.VoucherNo1.Length > 0 && Regex.Replace(tabBookingsRow.VoucherNo1, @"[^0-9a-zA-Z$%&*+\-/]", "").Length > 12)
                {
                    logEntry += Environment.NewLine + "Belegfeld 1 zu lang. Max. 12 Zeichen erlaubt.";
                    bookingInvalid = true;
                }

                // Text and cost center lengths are checked untrimmed, exactly as they will be
                // sent.
                if (tabBookingsRow.BookingText.Length > 60)
                {
                    logEntry += Environment.NewLine + "Buchungstext zu lang. Max. 60 Zeichen erlaubt.";
                    bookingInvalid = true;
                }

                if (tabBookingsRow.CostCenter.Length > 8)
                {
                    logEntry += Environment.NewLine + "KOST1 1 zu lang. Max. 8 Zeichen erlaubt.";
                    bookingInvalid = true;
                }

                // Unlike HasForeignCurrenciesBookings, the code is not trimmed here, so "EUR " is
                // treated as a foreign currency by these checks.
                if (tabBookingsRow.CurrencyCode.Length > 0 && tabBookingsRow.CurrencyCode != "EUR")
                {
                    bool currencyIsValid = true;
                    if (!Converter.Settings.SettingsRow.ProvideEZBExchangeRates)
                    {
                        logEntry += Environment.NewLine + "Fremdwährungsunterstützung ist nicht aktiv. Buchungen in Fremdwährung nicht erlaubt.";
                        currencyIsValid = false;
                        bookingInvalid = true;
                    }

                    // The booking's code must match a tabCurrencies row exactly, including case.
                    if (currencyIsValid && !Converter.Database.tabCurrencies.Any((tabCurrenciesRow) => { return tabCurrenciesRow.CurrencyCode == tabBookingsRow.CurrencyCode; }))
                    {
                        logEntry += Environment.NewLine + "Die Währung " + tabBookingsRow.CurrencyCode + " wurde nicht für den EZB-Kursabruf aktiviert.";
                        currencyIsValid = false;
                        bookingInvalid = true;
                    }

                    if (currencyIsValid)
                    {
                        // Vouchers dated today or later are rejected, because no exchange rate
                        // exists yet for those days.
                        if (tabBookingsRow.VoucherDate.Date >= DateTime.Now.Date)
                        {
                            logEntry += Environment.NewLine + "Ein Beleg mit Fremdwährung darf nicht vom aktuellen Tag stammen, da hierfür keine Wechselkurse abgerufen werden können.";
                            currencyIsValid = false;
                            bookingInvalid = true;
                        }
                    }
                }

                if (bookingInvalid)
                {
                    Converter.Protocol.AddLogEntry(tabBookingsRow.ID, tabBookingsRow.AddInfoELO_GUID, ProtocolStatus.StatusError, logEntry);
                    errorCount++;
                    result = false;
                }
            }

            if (result)
            {
                Converter.Protocol.AddExtendedLogEntry("Die validierten Buchungssätze sind fehlerfrei.");
            }
            else
            {
                Converter.Protocol.AddExtendedLogEntry("Die validierten Buchungssätze sind fehlerhaft. " + errorCount.ToString() + " Fehler festgestellt.");
            }

            Converter.Protocol.AddExtendedLogEntry("Ende validieren der eingelesenen Buchungen");

            return result;
        }

        /// <summary>
        /// For each sequence: open the connection, set the header and running number, post to
        /// Datev, mark the rows transferred, write the flag back to SQL Server and accept the table
        /// changes. On any exception the counter changes of that sequence are rolled back and the
        /// exception is rethrown, which stops the remaining sequences. Sequences posted before that
        /// stay posted and flagged.
        /// </summary>
        private void WriteDatevAccountingSequences(List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence> accountingSequences, String clientID, String fiscalYearID, String exportID, int impersonalAccountsLength)
        {
            int transferredAccountingRecordsCount = 0;
            int bookingsHavingKontenKlasse0 = 0;
            // Highest account number of account class 0. For example, an account length of 4 gives
            // 10^3 - 1 = 999, so accounts up to 999 count.
            int limitKontenKlasse0 = (int)Math.Pow(10, impersonalAccountsLength - 1) - 1;

            Converter.Protocol.AddExtendedLogEntry("Start Übertragen der Datev-Buchungsstapel an Datev-Rewe");
            // Accepting changes here makes RejectChanges in the catch undo only the counter
            // increment of the sequence that failed.
            Converter.Database.tabYearVorlaufCounterMapping.AcceptChanges();
            Converter.Database.tabBookings.AcceptChanges();

            System.Data.SqlClient.SqlConnection sqlConnection = Converter.SQLCommunicator.GetConnection();

            if (sqlConnection == null)
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Es konnte keine Verbindung zum SQL-Server aufgebaut werden.");
            }
            else
            {
                foreach (Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence accountingSequence in accountingSequences)
                {
                    try
                    {
                        // The connection is opened and closed once per sequence, inside the try,
                        // so the finally always closes it.
                        sqlConnection.Open();
                        // Takes the next running number for the year. The catch below rejects this
                        // increment if the sequence fails.
                        SetAccountingSequenceHeaderInfos(accountingSequence);

                        // Posting comes before the SQL flag update. A failure after this call
                        // leaves the sequence in Datev while its rows are not flagged, and the
                        // error message tells the user to check the batches in Datev.
                        Converter.DatevCommunicator.AccountingCommunicator.PostAccountingSequence(clientID, fiscalYearID, accountingSequence);

                        List<Global.Database.tabBookingsRow> transferredBookings = new List<Global.Database.tabBookingsRow>();
                        foreach (Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord accountingRecord in accountingSequence.AccountingRecords)
                        {
                            // Tag was set to the source row in GetDatevAccountingRecord.
                            Global.Database.tabBookingsRow tabBookingsRow = accountingRecord.Tag as Global.Database.tabBookingsRow;
                            tabBookingsRow.BookingTransferredToDatev = true;
                            transferredBookings.Add(tabBookingsRow);
                            // A record counts once even if both its account and its contra account
                            // are in class 0.
                            if (tabBookingsRow.Account <= limitKontenKlasse0 || tabBookingsRow.ContraAccount <= limitKontenKlasse0)
                            {
                                Converter.Protocol.AddLogEntry(tabBookingsRow.ID, tabBookingsRow.AddInfoELO_GUID, ProtocolStatus.StatusOK_KK0, "Der Buchungssatz spricht mindestens ein Konto der Kontenklasse 0 an!");
                                bookingsHavingKontenKlasse0++;
                            }
                        }

                        // The sequence description is passed along with the rows so the flag
                        // update can record which batch carried them.
                        Converter.SQLCommunicator.SetTransferredToDatevFlag(sqlConnection, exportID, accountingSequence.Description, transferredBookings);

                        Converter.Database.tabBookings.AcceptChanges();
                        Converter.Database.tabYearVorlaufCounterMapping.AcceptChanges();

                        transferredAccountingRecordsCount += transferredBookings.Count;
                    }
                    catch (Exception)
                    {
                        // The rethrow ends the loop and carries the error out of
                        // TransferELOToDatev.
                        Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Fehler bei der Übermittlung des Vorlaufes " + accountingSequence.Description + Environment.NewLine + "Bitte überprüfen Sie unbedingt die Buchungsstapel in Datev-Rewe!!");
                        Converter.Database.tabYearVorlaufCounterMapping.RejectChanges();
                        throw;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }

            // The summary needs LogK0Bookings, but the entries for each record above are written
            // whatever that setting is.
            if (Converter.Settings.SettingsRow.LogK0Bookings && bookingsHavingKontenKlasse0 > 0)
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusOK_KK0, bookingsHavingKontenKlasse0.ToString() + " Buchungen mit Berührung der Kontenklasse 0 (= Konten <= " + limitKontenKlasse0.ToString() + ") an Datev übertragen");
            }

            // The count is the whole list, even when no connection was made and no records were
            // transferred.
            Converter.Protocol.AddExtendedLogEntry(accountingSequences.Count.ToString() + " Vorläufe mit insgesamt " + transferredAccountingRecordsCount.ToString() + " Buchungen an Datev-Rewe übertragen.");
            Converter.Protocol.AddExtendedLogEntry("Ende Übertragen der Datev-Buchungsstapel an Datev-Rewe");
        }

        /// <summary>
        /// Makes a single pass and opens a new sequence whenever a record's month or year differs
        /// from the previous record's. That only gives one sequence per month if the input is
        /// sorted: January, January, February, January would give three sequences. The zero start
        /// values force a new sequence for the first record, because no date has month 0. No
        /// sequences at all gives null plus an error entry.
        /// </summary>
        private List<Company.Datev.Communicator.Accounting.AccountingSequence> GetDatevAccountingSequences(List<Company.Datev.Communicator.Accounting.AccountingRecord> accountingRecords)
        {
            List<Company.Datev.Communicator.Accounting.AccountingSequence> datevAccountingSequenceList = new List<Company.Datev.Communicator.Accounting.AccountingSequence>();
            Converter.Protocol.AddExtendedLogEntry("Start Zusammenfassung der Datev-Accounting-Records in AccountingSequences");
            int compMonat = 0;
            int compJahr = 0;
            Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence accountingSequence = null;

            Converter.Database.tabYearVorlaufCounterMapping.AcceptChanges();
            foreach (Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord accountingRecord in accountingRecords)
            {
                if (compMonat != accountingRecord.Date.Month || compJahr != accountingRecord.Date.Year)
                {
                    accountingSequence = new Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence();
                    accountingSequence.AccountingRecords = new List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord>();
                    datevAccountingSequenceList.Add(accountingSequence);
                    compMonat = accountingRecord.Date.Month;
                    compJahr = accountingRecord.Date.Year;
                }

                accountingSequence.AccountingRecords.Add(accountingRecord);
            }

            if (datevAccountingSequenceList.Count == 0)
            {
                datevAccountingSequenceList = null;
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Aus den Buchungen konnten keine Buchungsstapel erzeugt werden!");
            }

            Converter.Protocol.AddExtendedLogEntry("Ende Zusammenfassung der Datev-Accounting-Records in AccountingSequences");

            return datevAccountingSequenceList;
        }

        /// <summary>
        /// Checks the rule that a sequence stays inside one month and throws if its records span
        /// more than one. It then fills in the header fields. The Description joins a fixed prefix,
        /// the month as MM/yyyy and the next running number for that year. In the format, "/" is
        /// the culture's date separator, so a German culture prints a dot there.
        /// </summary>
        private void SetAccountingSequenceHeaderInfos(Ixnovia.Company.Datev.Communicator.Accounting.AccountingSequence accountingSequence)
        {
            DateTime minVoucherDate = accountingSequence.AccountingRecords.Select((accountingRecord) => { return accountingRecord.Date; }).Min();
            DateTime maxVoucherDate = accountingSequence.AccountingRecords.Select((accountingRecord) => { return accountingRecord.Date; }).Max();

            if ((minVoucherDate.Month != maxVoucherDate.Month) || (minVoucherDate.Year != maxVoucherDate.Year))
            {
                throw new System.ApplicationException("Buchungen des Buchungsstapels vom " + minVoucherDate.ToString("dd.MM.yyyy") + " bis " + maxVoucherDate.ToString("dd.MM.yyyy") + " liegen nicht im selben Monat!");
            }

            // The running number is kept per calendar year of the voucher dates, not per Datev
            // fiscal year.
            int year = minVoucherDate.Year;

            accountingSequence.ApplicationInformation = "ixnoviaELODatev";
            accountingSequence.Description = "ixnoviaELODatev_ER_" + minVoucherDate.ToString("MM/yyyy") + "_" + GetNextAccountingSequenceNo(year).ToString();
            accountingSequence.DateFrom = minVoucherDate;
            accountingSequence.DateTo = maxVoucherDate;
            // Whether the batch is committed in Datev follows the EstablishBookingsInDatev
            // setting.
            accountingSequence.IsCommitted = Converter.Settings.SettingsRow.EstablishBookingsInDatev;
        }

        /// <summary>
        /// Finds the counter row for the year, creating one with 0 if none exists, then increments
        /// it and returns the new value, so the first batch of a year gets 1. If there are several
        /// rows for a year, only the first is used. The change stays pending until the writer
        /// accepts or rejects it.
        /// </summary>
        private int GetNextAccountingSequenceNo(int year)
        {
            List<Global.Database.tabYearVorlaufCounterMappingRow> foundMappings = Converter.Database.tabYearVorlaufCounterMapping.Where((currentMapping) => { return currentMapping.FiscalYear == year; }).ToList();
            Global.Database.tabYearVorlaufCounterMappingRow foundMapping = null;

            if (foundMappings != null && foundMappings.Count > 0)
            {
                foundMapping = foundMappings[0];
            }
            else
            {
                foundMapping = Converter.Database.tabYearVorlaufCounterMapping.AddtabYearVorlaufCounterMappingRow(year, 0);
            }

            foundMapping.VorlaufCounter++;

            return foundMapping.VorlaufCounter;
        }

        private List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord> GetDatevAccountingRecords(int impersonalAccountsLength)
        {
            List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord> datevAccountingRecords = new List<Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord>();
            Converter.Protocol.AddExtendedLogEntry("Start umwandeln der Tabellenzeilen tabBooking in Datev-Buchungssatzobjekte");
            if (Converter.Database.tabBookings.Count > 0)
            {
                // Sorts by year, then month, which GetDatevAccountingSequences needs. Within a
                // month rows are sorted by ELO GUID, so rows of the same document sit next to each
                // other. OrderBy is stable, so ties keep their table order.
                Global.Database.tabBookingsRow[] bookingsRows = Converter.Database.tabBookings.OrderBy((bookingRow) => { return bookingRow.VoucherDate.Year; })
                                                                       .ThenBy((bookingRow) => { return bookingRow.VoucherDate.Month; })
                                                                       .ThenBy((bookingRow) => { return bookingRow.AddInfoELO_GUID; }).ToArray();

                foreach (Global.Database.tabBookingsRow tabBookingsRow in bookingsRows)
                {
                    Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord datevAccountingRecord = GetDatevAccountingRecord(tabBookingsRow, impersonalAccountsLength);
                    datevAccountingRecords.Add(datevAccountingRecord);
                }
            }

            if (datevAccountingRecords.Count > 0)
            {
                Converter.Protocol.AddExtendedLogEntry("Aus den tabBookings-Tabellenzeilen wurden " + datevAccountingRecords.Count.ToString() + " Datev-Buchungsobjekte erzeugt");
            }
            else
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Aus den Buchungszeilen konnten keine Datev-Buchungsobjekte erzeugt werden!");
                // An empty result becomes null, and the caller treats null as failure.
                datevAccountingRecords = null;
            }

            Converter.Protocol.AddExtendedLogEntry("Ende umwandeln der Tabellenzeilen tabBooking in Datev-Buchungssatzobjekte");
            return datevAccountingRecords;
        }

        /// <summary>
        /// Copies one booking row into a Datev accounting record. Optional fields are only set when
        /// the row has a non-empty or non-zero value, and the source row is kept in Tag.
        /// </summary>
        private Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord GetDatevAccountingRecord(Global.Database.tabBookingsRow tabBookingsRow, int impersonalAccountsLength)
        {
            Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord accountingRecord = new Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord();

            accountingRecord.AdditionalInformation = new List<Company.Datev.Communicator.Accounting.AdditionalInfo>();

            // The sign becomes the debit/credit flag: -120.50 gives Amount 120.50 with "H", and a
            // positive amount gives "S". Zero never gets here, because validation rejects it.
            accountingRecord.Amount = Math.Abs(tabBookingsRow.Amount);
            accountingRecord.DebitCreditIdentifier = "S";
            if (tabBookingsRow.Amount < 0)
            {
                accountingRecord.DebitCreditIdentifier = "H";
            }

            if (tabBookingsRow.CurrencyCode.Length > 0 && tabBookingsRow.CurrencyCode != "EUR")
            {
                // For foreign currencies this replaces Amount with the converted value. A missing
                // rate throws, and the caller does not catch it.
                if (!SetBookingForeignCurrenciesValue(tabBookingsRow, accountingRecord))
                {
                    throw new System.ApplicationException("Wechselkurs für Buchung mit ID = " + tabBookingsRow.ID.ToString() + " konnte nicht ermittelt werden.");
                }
            }

            // A BookingKey of 0 means no key, so the field is left unset.
            if (tabBookingsRow.BookingKey != 0)
            {
                accountingRecord.AccountingTransactionKey = tabBookingsRow.BookingKey;
            }

            // Both account numbers are converted using the fiscal year's account length.
            accountingRecord.AccountNumber = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(tabBookingsRow.Account, impersonalAccountsLength);
            accountingRecord.ContraAccountNumber = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(tabBookingsRow.ContraAccount, impersonalAccountsLength);

            if (tabBookingsRow.L_L_Code != 0)
            {
                accountingRecord.CasesRelatedToGoodsAndServices = tabBookingsRow.L_L_Code;
                // The rate is multiplied by 100 and converted with Convert.ToInt32, which rounds
                // halves to even. This only happens when there is an L_L_Code and the rate is
                // positive.
                if (tabBookingsRow.VATTaxrate > 0)
                {
                    accountingRecord.AdditionalFunctionsForGoodsAndServices = Convert.ToInt32(tabBookingsRow.VATTaxrate * 100);
                }
            }

            // An unset date leaves the record's date untouched, although validation already
            // rejects rows without a voucher date.
            if (tabBookingsRow.VoucherDate != default(DateTime))
            {
                accountingRecord.Date = tabBookingsRow.VoucherDate;
            }

            if (tabBookingsRow.PerformanceDate != default(DateTime))
            {
                accountingRecord.DeliveryDate = tabBookingsRow.PerformanceDate;
            }

            // Same character filter as in ValidateBookings, so at most 12 characters reach
            // DocumentField1.
            String voucher1 = Regex.Replace(tabBookingsRow.VoucherNo1, @"[^0-9a-zA-Z$%&*+\-/]", "");
            if (voucher1.Length > 0)
            {
                accountingRecord.DocumentField1 = voucher1;
            }

            // The full voucher number, the full text and the ELO GUID each go along as a separate
            // additional info entry next to the regular fields.
            if (tabBookingsRow.AddInfoVoucherNoComplete.Length > 0)
            {
                Ixnovia.Company.Datev.Communicator.Accounting.AdditionalInfo info = new Company.Datev.Communicator.Accounting.AdditionalInfo();
                info.AdditionalInformationType = "Belegnummer";
                info.AdditionalInformationContent = tabBookingsRow.AddInfoVoucherNoComplete;
                accountingRecord.AdditionalInformation.Add(info);
            }

            if (tabBookingsRow.VoucherNo2.Length > 0)
            {
                accountingRecord.DocumentField2 = tabBookingsRow.VoucherNo2;
            }


            if (tabBookingsRow.BookingText.Length > 0)
            {
                accountingRecord.PostingDescription = tabBookingsRow.BookingText;
            }

            if (tabBookingsRow.AddInfoBookingTextComplete.Length > 0)
            {
                Ixnovia.Company.Datev.Communicator.Accounting.AdditionalInfo info = new Company.Datev.Communicator.Accounting.AdditionalInfo();
                info.AdditionalInformationType = "Buchungstext";
                info.AdditionalInformationContent = tabBookingsRow.AddInfoBookingTextComplete;
                accountingRecord.AdditionalInformation.Add(info);
            }

            if (tabBookingsRow.CostCenter.Length > 0)
            {
                accountingRecord.Kost1CostCenterId = tabBookingsRow.CostCenter;
            }

            if (tabBookingsRow.AddInfoELO_GUID.Length > 0)
            {
                Ixnovia.Company.Datev.Communicator.Accounting.AdditionalInfo info = new Company.Datev.Communicator.Accounting.AdditionalInfo();
                info.AdditionalInformationType = "ELO_GUID";
                info.AdditionalInformationContent = tabBookingsRow.AddInfoELO_GUID;
                accountingRecord.AdditionalInformation.Add(info);
            }

            // The writer reads this back to flag the row as transferred and to check its accounts.
            accountingRecord.Tag = tabBookingsRow;

            // An empty list is replaced by null, so no empty collection is sent. A rate entry
            // added earlier counts as content here.
            if (accountingRecord.AdditionalInformation.Count == 0)
            {
                accountingRecord.AdditionalInformation = null;
            }

            return accountingRecord;
        }

        /// <summary>
        /// Looks up the rate for the voucher day in the downloaded rates and rewrites the record's
        /// amount fields. It returns false and logs when the currency or the day has no rate.
        /// Amount becomes |amount| / (Rate × Dimension), rounded to 2 places with
        /// MidpointRounding.ToEven. For example, 110 with Rate 1.1 and Dimension 1 gives 100.00,
        /// while BaseTransactionAmount keeps 110.
        /// </summary>
        internal bool SetBookingForeignCurrenciesValue(Global.Database.tabBookingsRow tabBookingsRow, Ixnovia.Company.Datev.Communicator.Accounting.AccountingRecord accountingRecord)
        {
            bool result = true;

            ExchangeRate currentExchangeRate = null;
            ExchangeRates exchangeRates;

            CurrenciesExchangeRates.TryGetValue(tabBookingsRow.CurrencyCode, out exchangeRates);

            if (exchangeRates == null || exchangeRates.Count == 0)
            {
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "EZB-Wechselkurse für Währung " + tabBookingsRow.CurrencyCode.Trim() + " nicht vorhanden!");
                result = false;
            }
            else
            {
                // Only the date part of the voucher date is used for the lookup. A null result
                // means no rate for that day.
                currentExchangeRate = exchangeRates.GetExchangeRate(tabBookingsRow.VoucherDate.Date);

                if (currentExchangeRate == null)
                {
                    Converter.Protocol.AddLogEntry(tabBookingsRow.ID, tabBookingsRow.AddInfoELO_GUID, ProtocolStatus.StatusError, "Wechselkurs für " + tabBookingsRow.CurrencyCode + " für den" + tabBookingsRow.VoucherDate.ToString("dd.MM.yyyy") + " nicht vorhanden");
                    result = false;
                }
            }

            if (result)
            {
                decimal euroValue = Math.Abs(tabBookingsRow.Amount);
                decimal foreignCurrencyValue = euroValue / (currentExchangeRate.Rate * currentExchangeRate.Dimension);
                // ToEven rounds a midpoint to the even neighbor, so 2.345 becomes 2.34 and 2.355
                // becomes 2.36.
                accountingRecord.Amount = Math.Round(foreignCurrencyValue, 2, MidpointRounding.ToEven);
                accountingRecord.BaseTransactionAmount = euroValue;
                accountingRecord.CurrencyCode = tabBookingsRow.CurrencyCode;
                accountingRecord.ExchangeRate = currentExchangeRate.Rate;

                Ixnovia.Company.Datev.Communicator.Accounting.AdditionalInfo exchangeRateAdditionalInfo = new Company.Datev.Communicator.Accounting.AdditionalInfo();
                exchangeRateAdditionalInfo.AdditionalInformationType = "Wechselkurs";
                // The text records the rate's day and the rate with six decimals, followed by the
                // currency code.
                exchangeRateAdditionalInfo.AdditionalInformationContent = "EZB-Kurs vom " + currentExchangeRate.Day.ToString("dd.MM.yyyy") + " 1 € = " + currentExchangeRate.Rate.ToString("#######0.000000 " + tabBookingsRow.CurrencyCode);
                accountingRecord.AdditionalInformation.Add(exchangeRateAdditionalInfo);
            }

            return result;
        }

        /// <summary>
        /// Builds the list of needed currencies, downloads their rates through Converter.Currencies
        /// with the configured proxy, and stores them in CurrenciesExchangeRates. Every failure,
        /// whether an empty list, an empty download or any exception, is logged and returned as
        /// false rather than thrown.
        /// </summary>
        internal bool GetExchangeRates()
        {
            bool result = true;
            Converter.Protocol.AddExtendedLogEntry("Start herunterladen Wechselkurse");

            List<String> neededCurrencies = NeededCurrencies();
            // The list is empty when no row has a code other than EUR.
            if (neededCurrencies == null || neededCurrencies.Count == 0)
            {
                result = false;
                Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "In tabCurrencies wurden keine Währungen zum Download aktiviert!");
            }

            if (result)
            {
                // Cleared before the download, so a failure leaves no rates from an earlier call
                // behind.
                CurrenciesExchangeRates = null;
                String log = "";
                foreach (String currentCurrency in neededCurrencies)
                {
                    log += Environment.NewLine + currentCurrency;
                }
                Converter.Protocol.AddExtendedLogEntry("Ermittlung der EZB-Kurse erfolgt für folgende Währungen:" + log);

                try
                {
                    CurrenciesExchangeRates = Converter.Currencies.DownloadCurrencyExchangeRates(neededCurrencies, Converter.Settings.GetProxy());
                    if (CurrenciesExchangeRates == null || CurrenciesExchangeRates.Count == 0)
                    {
                        result = false;
                        Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Die Währungen konnten nicht heruntergeladen werden - Ursache unbekannt!");
                    }
                    else
                    {
                        Converter.Protocol.AddExtendedLogEntry("Insgesamt wurden " + ExchangeRatesTotalCount().ToString() + " Wechselkursinformationen vom EZB-Server abgerufen.");
                    }
                }
                catch (ExchangeRatesFileDownloadException exrdex)
                {
                    result = false;
                    Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Fehler beim herunterladen einer EZB-Kurstabelle:" + Environment.NewLine + exrdex.Message);
                }
                catch (ExchangeRatesFileContentException exrfcex)
                {
                    result = false;
                    Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Fehler beim auslesen einer EZB-Kurstabelle:" + Environment.NewLine + exrfcex.Message);
                }
                catch (Exception ex)
                {
                    result = false;
                    Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Unerwarteter Fehler beim herunterladen der EZB-Kurstabellen:" + Environment.NewLine + ex.Message);
                }
            }


            Converter.Protocol.AddExtendedLogEntry("Herunterladen der Wechselkurse abgeschlossen.");

            return result;
        }

        internal List<String> NeededCurrencies()
        {
            List<String> currencies;

            // Codes are upper-cased, trimmed and de-duplicated, so "usd" and "USD " give the
            // single entry "USD".
            currencies = Converter.Database.tabBookings.Where((tabBookingsRow) => { return tabBookingsRow.CurrencyCode.Length > 0 && tabBookingsRow.CurrencyCode.Trim().ToUpper() != "EUR"; }).Select((tabBookingsRow) => { return tabBookingsRow.CurrencyCode.ToUpper().Trim(); }).Distinct().ToList();
            return currencies;
        }

        /// <summary>
        /// Adds up the number of rates across all currencies and gives 0 while no rates have been
        /// downloaded.
        /// </summary>
        private int ExchangeRatesTotalCount()
        {
            int result = 0;
            if (CurrenciesExchangeRates != null)
            {
                foreach (String currentCurrency in CurrenciesExchangeRates.Keys)
                {
                    result += CurrenciesExchangeRates[currentCurrency].Count;
                }
            }
            return result;
        }
    }
}
