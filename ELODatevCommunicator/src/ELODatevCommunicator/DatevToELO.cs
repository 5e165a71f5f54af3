/*
 * Pulls accounting master data for one client and fiscal year from the Datev accounting
 * communicator into the converter's typed dataset tables, then writes those tables to SQL Server.
 * TransferDatevToELO runs a fixed sequence: resolve the client ID and fiscal year, fill ledger
 * accounts, fill creditors and their open-item due dates per configured range, fill debtors,
 * booking keys, payment terms and optionally cost centers, save the dataset, then call
 * WriteTablesToSql. Each Fill method turns Datev objects into new rows, replaces DBNull strings
 * with empty strings through EliminateNullValues, adds and accepts the row, and logs to
 * Converter.Protocol. One success flag gates every later step, although some steps' results are
 * never folded into it. WriteTablesToSql opens one connection and hands each non-empty table to
 * SQLCommunicator.WriteTableToSqlServer in turn, skipping the remaining writes after the first one
 * that fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Ixnovia.Company.Datev.Communicator.Accounting;
using Ixnovia.Strings;
using static Ixnovia.Application.ELODatevCommunicator.Global.Database;

namespace Ixnovia.Application.ELODatevCommunicator
{
    /// <summary>
    /// Klasse DatevToELO. Diese Klasse beinhaltet die Methoden zur Datenübertragung von Datev zu ELO.
    /// </summary>
    internal class DatevToELO
    {
        #region Variablen
        /// <summary>
        /// Variable _accountingCommunicator zur Beinhaltung der Instanz der bereitgestellten Accounting-Funktionen im AKD-Core.
        /// </summary>
        private Ixnovia.Company.Datev.Communicator.Accounting.Communicator _accountingCommunicator;
        #endregion Variablen

        #region Konstruktoren
        /// <summary>
        /// Konstruktor DatevToELO. (Default). Dieser Konstruktor wird definitionsgemäß mit Parametern aufgerufen.
        /// </summary>
        /// <param name="converter">converter.</param>
        internal DatevToELO(Converter converter)
        {
            // Converter is assigned first because the next line reads the communicator through
            // this property. Every later method reaches settings, dataset, protocol and SQL access
            // through this same instance.
            Converter = converter;
            // Caches the accounting communicator once. All Get... list calls go through this
            // field, while account-number conversions are called through
            // Converter.DatevCommunicator.AccountingCommunicator directly, which is the same
            // object.
            _accountingCommunicator = Converter.DatevCommunicator.AccountingCommunicator;
            // With extended logging on in the settings, API action events are switched on for the
            // Datev communicator. With it off, the flag is left as it was and is not reset to
            // false.
            if (converter.Settings.SettingsRow.ExtendedLog)
            {
                // Set on the DatevCommunicator, not on the cached accounting communicator.
                Converter.DatevCommunicator.EnableAPIActionEvents = true;
            }

            // The configured page size is set on the shared communicator before any list call, so
            // every fetch made through this instance uses it.
            _accountingCommunicator.PageSize = converter.Settings.SettingsRow.DatevAPIPageSize;
        }
        #endregion Konstruktoren

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether konverter.
        /// </summary>
        internal Converter Converter { get; private set; }
        #endregion Properties

        /// <summary>
        /// Method TransferDatevToELO.
        /// </summary>
        /// <param name="fiscalYear">fiscalYear.</param>
        /// <returns>A bool.</returns>
        internal bool TransferDatevToELO(int fiscalYear)
        {
            // One flag carries the outcome through the whole sequence. Once a counted step sets it
            // false, every later block, including saving and the SQL write, is skipped and false
            // is returned.
            bool success = true;

            //#################################
            //# Einstelliungen
            //#################################
            int beraterNr = this.Converter.Settings.SettingsRow.DatevBeraterNr;
            // beraterNr is only used for the fiscal-year lookup, and mandantenNr only to resolve
            // clientID.
            int mandantenNr = this.Converter.Settings.SettingsRow.MandantenNr;
            // Stays null unless the client ID was found and GetFiscalYear returned a year. The
            // later blocks dereference it only behind the success flag, which guarantees it is set
            // there.
            Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear datevFiscalYear = null;
            // The range strings are parsed up front into (from, to) pairs, one pair per range. The
            // loops below only run when the raw setting is not the literal "0", so that value
            // turns off both the creditor step and the payables step instead of producing a range.
            var creditorsRanges = Stringfunctions.DetermineNumberRanges(this.Converter.Settings.SettingsRow.CreditorsRanges);
            // Parsed the same way as the creditor ranges. A raw setting of "0" skips the debtor
            // fill and, in WriteTablesToSql, the debtor write.
            var debtorRanges = Stringfunctions.DetermineNumberRanges(this.Converter.Settings.SettingsRow.DebtorsRanges);

            // Datenset initialisieren.
            Converter.Clear(Converter.ClearLevels.Protocol, false);
            // Both Clear calls run before any Datev request, so the fill methods add rows onto
            // whatever state these calls leave behind.
            Converter.Clear(Converter.ClearLevels.GetTables, true);

            //#################################
            //# Datev-Client-ID bestimmen
            //#################################
            string clientID = this.Converter.DatevGeneral.GetClientID(mandantenNr);
            // An empty client ID marks the lookup as failed. Every later step then skips and the
            // method returns false without filling any table.
            if (clientID.Length == 0)
            {
                success = false;
            }

            // Starts empty. It is only read in blocks guarded by success, and success can only
            // still be true there if the fiscal year was found and this ID was set from it.
            string datevFiscalYearID = "";
            if (success)
            {
                // Geschäftsjahr abrufen.
                datevFiscalYear = this.Converter.DatevGeneral.GetFiscalYear(beraterNr, clientID, fiscalYear);

                // A null result from GetFiscalYear stops the run. Otherwise the year's ID is kept
                // as a string for the booking-key, payment-term and cost-center calls.
                if (datevFiscalYear != null)
                {
                    datevFiscalYearID = datevFiscalYear.Id;
                }
                else
                {
                    success = false;
                }
            }

            // Sachkonten abrufen.
            // Datev-Sachkonten in tabImpersonalAccounts übertragen.
            if (success)
            {
                // Ledger accounts are the first fill whose result counts. If Datev returns none,
                // success turns false and everything after it, including the SQL write, is
                // skipped. The fiscal year's AccountLength is passed so the account numbers can be
                // converted.
                success = this.FillImpersonalAccountsTable(clientID, datevFiscalYear.Id, datevFiscalYear.AccountLength);
            }

            // Kreditorenkonten abrufen.
            if (success && Converter.Settings.SettingsRow.CreditorsRanges !="0")
            {
                // Each configured range triggers its own request, and rows accumulate in
                // tabCreditors across ranges. The bool each call returns is not assigned to
                // success, so an unset or empty range logs an error but does not stop the run.
                foreach (Tuple<int, int> creditorsRange in creditorsRanges)
                {
                    this.FillCreditorsTable(clientID, datevFiscalYear, creditorsRange.Item1, creditorsRange.Item2);
                }
            }

            // Offene Kredioren abrufen
            if (success && Converter.Settings.SettingsRow.CreditorsRanges !="0")
            {
                // Runs only after every creditor range has been processed, over the same ranges.
                foreach (Tuple<int, int> creditorsRange in creditorsRanges)
                {
                    // Due-date rows also accumulate across ranges. The return value is not
                    // assigned to success, so a range with no qualifying open items only produces
                    // the error log entry.
                    this.FillAccountsPayableDueDates(clientID, datevFiscalYear, creditorsRange.Item1, creditorsRange.Item2);
                }
            }

            // Debitorenkonten abrufen.
            if (success && Converter.Settings.SettingsRow.DebtorsRanges != "0")
            {
                // Debtor ranges are handled like creditor ranges: one request per pair, rows
                // accumulate in tabDebitors, and the result does not affect success.
                foreach (Tuple<int, int> debtorRange in debtorRanges)
                {
                    this.FillDebitorsTable(clientID, datevFiscalYear, debtorRange.Item1, debtorRange.Item2);
                }
            }

            // Buchungsschlüssel abrufen.
            // Datev-AccountingTransactionKeys in tabBookingKeys übertragen.
            if (success)
            {
                // Booking keys do count. An empty key list makes success false and skips payment
                // terms, cost centers, saving and the SQL write. This call uses the fiscal year ID
                // string captured above instead of the FiscalYear object.
                success = this.FillBookingKeysTable(clientID, datevFiscalYearID);
            }

            // Zahlungskonditionen abrufen.
            // Datev-TermOfPayments in tabPaymentConditions übertragen.
            if (success)
            {
                // Payment terms are fetched, but the result is not assigned to success, so an
                // empty list only produces the error entry inside FillPaymentConditionsTable.
                this.FillPaymentConditionsTable(clientID, datevFiscalYearID);
            }

            // Kostenstellen abrufen.
            if (success && Converter.Settings.SettingsRow.ProvideCostCenters)
            {
                // Runs only when ProvideCostCenters is set. A cost system that cannot be
                // determined, or an empty cost-center list, then fails the whole run.
                success = FillCostCentersTable(clientID, datevFiscalYearID);
            }

            // Änderungen im Datenset akzeptieren.
            if (success)
            {
                // The dataset is saved through the converter before the SQL write starts, so it is
                // saved even when the write that follows fails.
                Converter.SaveConverterDataSet();
            }

            if (success)
            {
                // The SQL transfer is the last step, and its result becomes the method's return
                // value.
                success = WriteTablesToSql();
            }

            return success;
        }

        /// <summary>
        /// Method FillCreditorsTable.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="datevFiscalYear">datevFiscalYear.</param>
        /// <returns>A bool.</returns>
        private bool FillCreditorsTable(string clientID, Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear datevFiscalYear, int creditorsFrom, int creditorsTo)
        {
            // Set true only when Datev returned at least one creditor for this range. An unset
            // bound or an empty result both leave it false and lead to the error log entry.
            bool success = false;
            // A fixed lower date is passed to GetCreditors together with the reference date. It is
            // not derived from the fiscal year.
            var creditorDefaultFromDate = Convert.ToDateTime("01.01.2010 00:00:00");
            // The reference date is today for the current or a later fiscal year, and the fiscal
            // year's end date for a year that ended in an earlier calendar year (see
            // GetReferenceDate).
            DateTime referenceDate = this.GetReferenceDate(datevFiscalYear.End);

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Kreditorenkonten für FiscalYearID " + datevFiscalYear.Id + ", Stichtag = " + referenceDate.ToString("dd.MM.yyyy"));

            // Kreditorenkonten abrufen.
            List<Creditor> datevCreditors = null;
            // Both bounds must be non-zero. A range with either bound 0 fetches nothing and leaves
            // datevCreditors null.
            if(creditorsFrom != 0 && creditorsTo != 0)
            {
                // The configured bounds are converted to the communicator's technical numbering
                // using the fiscal year's account length before the query. GetRealAccountNo is
                // applied to each returned AccountNumber below, so the stored rows use the
                // configured numbering again.
                creditorsFrom = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(creditorsFrom, datevFiscalYear.AccountLength);
                creditorsTo = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(creditorsTo, datevFiscalYear.AccountLength);

                // Logs the converted technical bounds, not the configured ones.
                this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Kreditorenkonten " + creditorsFrom.ToString() + " bis " + creditorsTo.ToString());
                datevCreditors = this._accountingCommunicator.GetCreditors(clientID, datevFiscalYear.Id, referenceDate,
                                                                           creditorDefaultFromDate, creditorsFrom, creditorsTo, true);
            }
            else
            {
                this.Converter.Protocol.AddExtendedLogEntry("Kontenbereich Kreditoren von / Kreditoren bis wurde nicht angegeben. Es wurden keine Debitoren abgerufen!");
            }

            // A null result and an empty list are treated alike: no rows are added and success
            // stays false.
            if (datevCreditors != null && datevCreditors.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevCreditors.Count.ToString() + " Kreditorenkonten aus Datev eingelesen.");

                foreach (Creditor datevCreditor in datevCreditors)
                {
                    // One new row per returned creditor. Nothing checks for duplicates, so
                    // overlapping ranges add a creditor once for each range that returns it.
                    tabCreditorsRow newCreditorsRow = this.Converter.Database.tabCreditors.NewtabCreditorsRow();
                    // Converts the technical account number back with the same AccountLength that
                    // was used to convert the range bounds.
                    newCreditorsRow.CreditorNo = Converter.DatevCommunicator.AccountingCommunicator.GetRealAccountNo(datevCreditor.AccountNumber, datevFiscalYear.AccountLength);
                    newCreditorsRow.Name = datevCreditor.Caption;

                    // UStId-Nr. & Ländercodebestimmung.
                    if (datevCreditor.EuVatIdNumber != null)
                    {
                        // TaxID is the trimmed country code followed by the trimmed number; for
                        // example, country code " DE" and number "123 " give "DE123". When
                        // EuVatIdNumber is null the column is left for EliminateNullValues.
                        newCreditorsRow.TaxID = datevCreditor.EuVatIdCountryCode.Trim() + datevCreditor.EuVatIdNumber.Trim();
                    }

                    // Zahlungskondition
                    if (datevCreditor.AccountingInformation != null)
                    {
                        // The term-of-payment ID is stored as text. It is skipped when
                        // AccountingInformation is null, and the column then becomes "" in
                        // EliminateNullValues.
                        newCreditorsRow.RegularPaymentCondition = datevCreditor.AccountingInformation.TermOfPaymentId.ToString();
                    }

                    // Address fields are filled before EliminateNullValues, so any address column
                    // the search leaves unset ends up as "" rather than DBNull.
                    FillCreditorsAdress(newCreditorsRow, datevCreditor);
                    this.EliminateNullValues(newCreditorsRow);
                    // The row is added and then accepted, so it sits in the table in Unchanged
                    // state rather than Added.
                    this.Converter.Database.tabCreditors.AddtabCreditorsRow(newCreditorsRow);
                    newCreditorsRow.AcceptChanges();
                }

                // Reached only when the list was non-empty; each creditor in it has been added by
                // now.
                success = true;
            }

            if (success)
            {
                // The logged count covers the whole table, so with several ranges it includes
                // creditors added for earlier ranges.
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " +
                                                      this.Converter.Database.tabCreditors.Count.ToString() +
                                                      " Kreditorenkonten eingelesen");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Aus Datev konnten keine Kreditorenkonten eingelesen werden.");
            }

            // The closing entry is written whether or not creditors were found.
            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Kreditorenkonten für FiscalYearID " + datevFiscalYear.Id + " abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method FillCreditorsAdress.
        /// </summary>
        /// <param name="creditorsRow">creditorsRow.</param>
        /// <param name="creditor">creditor.</param>
        private void FillCreditorsAdress(tabCreditorsRow creditorsRow, Creditor creditor)
        {
            // With no addresses at all the row's address columns are not touched here; they become
            // "" later in EliminateNullValues.
            if (creditor != null && creditor.Addresses != null && creditor.Addresses.Count > 0)
            {
                // Three passes in fixed priority: not_specified first, then street_address, then
                // post_office_box_address. AddressType is lower-cased before it is compared.
                for (int addressTypeIndex = 0; addressTypeIndex < 3; addressTypeIndex++)
                {
                    // Adressen je nach Typ filtern.
                    List<Address> datevAddresses = null;
                    // Each pass only selects the list for its type. An index outside 0 to 2 cannot
                    // occur because of the loop bounds.
                    switch (addressTypeIndex)
                    {
                        case 0:
                            datevAddresses = creditor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "not_specified").ToList();
                            break;

                        case 1:
                            datevAddresses = creditor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "street_address").ToList();
                            break;

                        case 2:
                            datevAddresses = creditor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "post_office_box_address").ToList();
                            break;
                    }

                    // A type with no matching address skips the pass and leaves the fields from
                    // any earlier pass in place.
                    if (datevAddresses != null && datevAddresses.Count > 0)
                    {
                        // Only the first address of each type is used. All four fields are
                        // overwritten, so a later pass also replaces the postal code, city and
                        // country taken from an earlier one.
                        Address datevAddress = datevAddresses[0];
                        // Strasse.
                        creditorsRow.Street = datevAddress.Street;
                        // PLZ.
                        creditorsRow.PostalCode = datevAddress.PostalCode;
                        // Stadt.
                        creditorsRow.City = datevAddress.City;
                        // Ländercode.
                        creditorsRow.Country = datevAddress.CountryCode;

                        // Postfachanschrift übernehmen falls keien anderen Werte vorhanden und bereitgestellt wird.
                        if (creditorsRow.Street.Length == 0 && !string.IsNullOrEmpty(datevAddress.PostOfficeBox))
                        {
                            // A post-office box stands in for an empty street; for example, box
                            // "12" gives Street "PF 12".
                            creditorsRow.Street = "PF " + datevAddress.PostOfficeBox;
                        }

                        // A non-empty Street ends the search; otherwise the next type is tried.
                        // For example, a not_specified address with an empty street and no box
                        // leaves Street "", so a street_address entry, if one exists, overwrites
                        // all four fields.
                        if (creditorsRow.Street.Length > 0)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Methode FillAccountsPayableDueDates
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="datevFiscalYear">datevFiscalYear.</param>
        /// <param name="accountTo">Bis Kontonummer.</param>
        /// <param name="accountFrom">Von Kontonummer.</param>
        /// <returns>A bool.</returns>
        private bool FillAccountsPayableDueDates(string clientID, Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear datevFiscalYear,  int accountFrom, int accountTo)
        {
            // Set true once at least one open item survives the filter, even if the range then
            // adds only a few rows because of duplicates.
            bool success = false;

            this.Converter.Protocol.AddExtendedLogEntry("Start einlesen der offenen Eingangsrechnungen zur Erzeugung einer Fälligkeitsliste für Client-ID " + clientID);

            // Unlike the creditor and debtor fills, there is no zero check here. Both bounds are
            // converted and queried as they are.
            accountFrom = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(accountFrom, datevFiscalYear.AccountLength);
            accountTo = Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(accountTo, datevFiscalYear.AccountLength);

            // Fetches the payable items of the converted account range in one call. They are
            // filtered and reduced in memory below.
            var datevAccountsPayableReferences = _accountingCommunicator.GetAccountsPayable(clientID, datevFiscalYear.Id, accountFrom, accountTo, true, false);
            // Keeps items with a non-blank DocumentField1 and a non-zero open balance. It then
            // sorts by account, DocumentField1 and date, so items of the same document sit next to
            // each other with the earliest date first. The loop below depends on this order.
            datevAccountsPayableReferences = datevAccountsPayableReferences
                                                       .Where( accountPayable => accountPayable.DocumentField1.Trim().Length > 0 && accountPayable.OpenBalanceOfItem != 0 )
                                                       .OrderBy( accountPayable => accountPayable.AccountNumber )
                                                       .ThenBy( accountPayable => accountPayable.DocumentField1 )
                                                       .ThenBy( accountPayable => accountPayable.Date )
                                                       .ToList();

            // An empty filtered list leaves success false and writes no rows.
            if (datevAccountsPayableReferences.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevAccountsPayableReferences.Count.ToString() + " kreditorische offene Posten aus Datev eingelesen.");

                // These start values never match the first item, because the filter removed blank
                // DocumentField1 values, so the first item always produces a row.
                int lastAccountNumber = 0;
                string lastDocumentField1 = "";

                // Walks the sorted list once and compares each item only with the previous pair
                // written.
                foreach (var datevAccountsPayable in datevAccountsPayableReferences)
                {
                    // Only the first item of each (account, DocumentField1) run is written. For
                    // example, items (70001, "R1", earlier), (70001, "R1", later) and (70001,
                    // "R2") give two rows: R1 with its earlier date and due data, and R2.
                    if(datevAccountsPayable.AccountNumber != lastAccountNumber || datevAccountsPayable.DocumentField1 != lastDocumentField1)
                    {
                        tabAccountsPayableDueDatesRow newDueDatesRow = this.Converter.Database.tabAccountsPayableDueDates.NewtabAccountsPayableDueDatesRow();
                        // Uses GetRealAccountNo with the fiscal year's account length, so
                        // CreditorNo matches the numbering stored in tabCreditors.
                        newDueDatesRow.CreditorNo = Converter.DatevCommunicator.AccountingCommunicator.GetRealAccountNo(datevAccountsPayable.AccountNumber, datevFiscalYear.AccountLength);
                        newDueDatesRow.DocumentField1 = datevAccountsPayable.DocumentField1;
                        newDueDatesRow.Date = datevAccountsPayable.Date;
                        // Due date and due days come from that earliest item only; later items of
                        // the same document are ignored.
                        newDueDatesRow.DueToDate = datevAccountsPayable.DueDate;
                        newDueDatesRow.DueToDays = datevAccountsPayable.DueDays;
                        this.EliminateNullValues(newDueDatesRow);
                        this.Converter.Database.tabAccountsPayableDueDates.AddtabAccountsPayableDueDatesRow(newDueDatesRow);
                        // Added and accepted right away, like the other fill methods.
                        newDueDatesRow.AcceptChanges();

                        // Remembers the pair just written so that the following items of the same
                        // document are skipped.
                        lastAccountNumber = datevAccountsPayable.AccountNumber;
                        lastDocumentField1 = datevAccountsPayable.DocumentField1;
                    }
                }

                success = true;
            }

            if (success)
            {
                // The count covers the whole table, including rows from ranges processed earlier.
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " + this.Converter.Database.tabAccountsPayableDueDates.Count.ToString() + " fällige offene Eingangsrechnungen eingelesen");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Aus Datev konnten offenen Eingangsrechnungen eingelesen werden.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der offenen Eingangsrechnungen für FiscalYearID " + datevFiscalYear.Id + " abgeschlossen.");

            return success;

        }

        /// <summary>
        /// Method FillDebitorsTable.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="datevFiscalYear">Geschäftsjahr.</param>
        /// <param name="debitorsFrom">Von Debitorennummer.</param>
        /// <param name="debitorsTo">Bis Debitorennummer.</param>
        /// <returns>A bool.</returns>
        private bool FillDebitorsTable(string clientID, Ixnovia.Company.Datev.Communicator.Accounting.FiscalYear datevFiscalYear, int debitorsFrom, int debitorsTo)
        {
            // Same contract as FillCreditorsTable: true only when at least one debtor was returned
            // for this range.
            bool success = false;
            // A fixed lower date is passed to GetDebitors together with the reference date. It is
            // not derived from the fiscal year.
            var debitorDefaultFromDate = Convert.ToDateTime("01.01.2010 00:00:00");
            // Uses the same reference-date rule as creditors.
            DateTime referenceDate = this.GetReferenceDate(datevFiscalYear.End);

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Debitorenkonten für FiscalYearID " + datevFiscalYear.Id + ", Stichtag = " + referenceDate.ToString("dd.MM.yyyy"));

            // Debitorenkonten abrufen.
            List<Debitor> datevDebitors = null;
            // Both bounds must be non-zero. Otherwise nothing is fetched and datevDebitors stays
            // null.
            if (debitorsFrom != 0 && debitorsTo != 0)
            {
                // Bounds are converted to technical numbers with the fiscal year's account length
                // before the query.
                debitorsFrom = this.Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(debitorsFrom, datevFiscalYear.AccountLength) ;
                debitorsTo = this.Converter.DatevCommunicator.AccountingCommunicator.GetTechnicalAccountNo(debitorsTo, datevFiscalYear.AccountLength);
                this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Debitorenkonten von " + debitorsFrom.ToString() + " bis " + debitorsTo.ToString());

                // The debtors for the converted bounds are requested in one call.
                datevDebitors = this._accountingCommunicator.GetDebitors(clientID, datevFiscalYear.Id, referenceDate, debitorDefaultFromDate, debitorsFrom, debitorsTo, true);
            }

            else
            {
                this.Converter.Protocol.AddExtendedLogEntry("Kontenbereich Debitoren von / Debitoren bis wurde nicht angegeben. Es wurden keine Debitoren abgerufen!");
            }

            // A null result and an empty list are treated alike.
            if (datevDebitors != null && datevDebitors.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevDebitors.Count.ToString() + " Debitorenkonten aus Datev eingelesen.");

                // Datev-Debitoren in tabDebitors übertragen.
                foreach (Debitor datevDebitor in datevDebitors)
                {
                    // DebitorNo is derived differently from CreditorNo: the first AccountLength+1
                    // characters of the trimmed AccountNumber text are parsed. For example,
                    // AccountLength 4 and AccountNumber 123450000 give "12345", i.e. 12345. A
                    // shorter number makes Substring throw ArgumentOutOfRangeException.
                    tabDebitorsRow newDebitorsRow = this.Converter.Database.tabDebitors.NewtabDebitorsRow();
                    // Debitornummer setzen.
                    newDebitorsRow.DebitorNo = Convert.ToInt32(datevDebitor.AccountNumber.ToString().Trim().Substring(0, (datevFiscalYear.AccountLength+1)));
                    // Debitorname setzen.
                    newDebitorsRow.Name = datevDebitor.Caption;
                    // Debitor UmsatzsteuerId und Ländercode setzen.
                    if (datevDebitor.EuVatIdNumber != null)
                    {
                        // Same TaxID rule as creditors: the trimmed country code followed by the
                        // trimmed number, used only when EuVatIdNumber is not null.
                        newDebitorsRow.TaxID = datevDebitor.EuVatIdCountryCode.Trim() + datevDebitor.EuVatIdNumber.Trim();
                    }
                    // Default Zahlungskondition.
                    if (datevDebitor.AccountingInformation != null)
                    {
                        // The term-of-payment ID is stored as text when AccountingInformation is
                        // present.
                        newDebitorsRow.RegularPaymentCondition = datevDebitor.AccountingInformation.TermOfPaymentId.ToString();
                    }
                    // Adresse.
                    FillDebitorsAdress(newDebitorsRow, datevDebitor);
                    // Runs after the address fill, so address columns left unset become "".
                    this.EliminateNullValues(newDebitorsRow);
                    this.Converter.Database.tabDebitors.AddtabDebitorsRow(newDebitorsRow);
                    // The row is accepted right after it is added, so it ends up Unchanged like
                    // all other filled rows.
                    newDebitorsRow.AcceptChanges();
                }

                success = true;
            }

            if (success)
            {
                // The count covers the whole tabDebitors table, including rows from earlier
                // ranges.
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " +
                                                      this.Converter.Database.tabDebitors.Count.ToString() +
                                                      " Debitorenkonten eingelesen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Aus Datev konnten keine Debitorenkonten eingelesen werden.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Debitorenkonten für FiscalYearID " + datevFiscalYear.Id + " abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method FillDebitorsAdress.
        /// </summary>
        /// <param name="debitorsRow">debitorsRow.</param>
        /// <param name="debitor">debitor.</param>
        private void FillDebitorsAdress(tabDebitorsRow debitorsRow, Debitor debitor)
        {
            // Same three-pass search as FillCreditorsAdress, writing into a debtors row: the first
            // address of each type in the order not_specified, street_address,
            // post_office_box_address, stopping once Street is non-empty.
            if (debitor != null && debitor.Addresses != null && debitor.Addresses.Count > 0)
            {
                // The loop bounds fix the order of the address types.
                for (int addressTypeIndex = 0; addressTypeIndex < 3; addressTypeIndex++)
                {
                    // Adressen je nach Typ filtern.
                    List<Address> datevAddresses = null;
                    switch (addressTypeIndex)
                    {
                        case 0:
                            datevAddresses = debitor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "not_specified").ToList();
                            break;

                        case 1:
                            datevAddresses = debitor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "street_address").ToList();
                            break;

                        case 2:
                            datevAddresses = debitor.Addresses
                                                  .Where(a => a.AddressType.ToLower() == "post_office_box_address").ToList();
                            break;
                    }

                    if (datevAddresses != null && datevAddresses.Count > 0)
                    {
                        // Only the first address of the type is used, and all four fields are
                        // overwritten on each matching pass.
                        Address datevAddress = datevAddresses[0];
                        // Strasse.
                        debitorsRow.Street = datevAddress.Street;
                        // PLZ.
                        debitorsRow.PostalCode = datevAddress.PostalCode;
                        // Stadt.
                        debitorsRow.City = datevAddress.City;
                        // Ländercode.
                        debitorsRow.Country = datevAddress.CountryCode;

                        // Postfachanschrift übernehmen falls keien anderen Werte vorhanden und bereitgestellt wird.
                        if (debitorsRow.Street.Length == 0 && !string.IsNullOrEmpty(datevAddress.PostOfficeBox))
                        {
                            // An empty street is replaced by "PF " plus the box number when a box
                            // is present.
                            debitorsRow.Street = "PF " + datevAddress.PostOfficeBox;
                        }

                        // A non-empty Street stops the search; later types are not consulted.
                        if (debitorsRow.Street.Length > 0)
                        {
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Method GetReferenceDate.
        /// </summary>
        /// <param name="fiscalYearEnd">Geschäftsjahr Ende</param>
        /// <returns>Datum.</returns>
        private DateTime GetReferenceDate(DateTime fiscalYearEnd)
        {
            // Bestimmung des Stichtags
            // Default: Aktuelles Datum.
            DateTime referenceDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            // Falls es sich bei dem aktuellen Geschäftsjahr nicht um das aktuelle Geschäftsjahr handelt, wird der Stichtag auf den Geschäftsjahrendetermietert.
            if (fiscalYearEnd.Year < DateTime.Now.Year)
            {
                // Only a fiscal year ending in an earlier calendar year than today's moves the
                // reference date to its end date. A year ending in the current or a later calendar
                // year keeps today's date with the time set to midnight.
                referenceDate = fiscalYearEnd;
            }

            return referenceDate;
        }

        /// <summary>
        /// Method EliminateNullValues.
        /// </summary>
        /// <param name="row">row.</param>
        private void EliminateNullValues(DataRow row)
        {
            // Checks every column of the row's table, not only the columns the caller set.
            foreach (DataColumn column in row.Table.Columns)
            {
                // Only writable string columns holding DBNull are changed. Numeric, date and
                // read-only columns keep their values, DBNull included.
                if (!column.ReadOnly && column.DataType == typeof(string) && row.IsNull(column))
                {
                    // The typed row then reads "" instead of throwing on DBNull, and the empty
                    // string is what the SQL write later receives.
                    row[column] = "";
                }
            }
        }

        /// <summary>
        /// Method FillImpersonalAccountsTable.
        /// </summary>
        /// <param name="clientID">ClientID.</param>
        /// <param name="fiscalYearID">Geschäftsjahr.</param>
        /// <param name="impersonalAccountsLen">impersonalAccountsLen.</param>
        /// <returns>Erfolg.</returns>
        private bool FillImpersonalAccountsTable(string clientID, string fiscalYearID, int impersonalAccountsLen)
        {
            // Set true when Datev returned any ledger account at all, even if none of them fall
            // inside the configured bounds.
            bool success = false;

            // Sachkonten abrufen.
            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Sachkonten für FiscalYearID " + fiscalYearID);
            // All ledger accounts of the fiscal year are requested in one call and filtered in
            // memory.
            var datevGeneralLedgerAccounts = this._accountingCommunicator.GetLedgerAccounts(
                clientID, fiscalYearID);

            if (datevGeneralLedgerAccounts != null && datevGeneralLedgerAccounts.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevGeneralLedgerAccounts.Count.ToString() +
                                                      " Sachkonten aus Datev eingelesen.");
                // Datev-Sachkonten in tabImpersonalAccounts konverieren.
                foreach (GeneralLedgerAccount datevGeneralLedgerAccount in datevGeneralLedgerAccounts)
                {
                    // The account number is converted back with the account length passed in,
                    // which the caller takes from the fiscal year, before the range check.
                    int accountNo = this.Converter.DatevCommunicator.AccountingCommunicator.GetRealAccountNo(datevGeneralLedgerAccount.AccountNumber, impersonalAccountsLen);
                    // Prüfen ob das Konto im eingestellten Kontenbereich liegt.
                    if (accountNo >= this.Converter.Settings.SettingsRow.ImpersonalAccountsLowerBound && accountNo <= this.Converter.Settings.SettingsRow.ImpersonalAccountsUpperBound)
                    {
                        // Reached only for accounts inside the inclusive settings bounds. With
                        // lower 1000 and upper 1999, account 1999 is kept and 2000 is skipped.
                        tabImpersonalAccountsRow newImpersonalAccount = this.Converter.Database.tabImpersonalAccounts.NewtabImpersonalAccountsRow();
                        // Konto setzen.
                        newImpersonalAccount.AccountNo = accountNo;

                        // Steuer-Typ setzen.
                        SetImpersonalAccountTaxType(newImpersonalAccount, datevGeneralLedgerAccount);

                        // Automatik-Typ setzen.
                        SetImpersonalAccountAutomaticType(newImpersonalAccount, datevGeneralLedgerAccount);

                        // Bezeichnung setzen.
                        newImpersonalAccount.Description = datevGeneralLedgerAccount.Caption;
                        // Betrag setzen auf Default zurück.
                        newImpersonalAccount.CurrentAmount = 0.0m;
                        // Alle Nullvalues ermitteln und auf Default "" setzen.
                        this.EliminateNullValues(newImpersonalAccount);
                        // Tax type and automatic type are set first; either setter may throw an
                        // ApplicationException for a code it cannot map, which ends the whole
                        // transfer.
                        this.Converter.Database.tabImpersonalAccounts.AddtabImpersonalAccountsRow(newImpersonalAccount);
                        // Accepted right after adding, like the other tables.
                        newImpersonalAccount.AcceptChanges();
                    }
                }
                // Counts only the accounts that passed the range check.
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabImpersonalAccounts.Count.ToString() +
                                                      " Sachkonten in Konverter übernommen.");
                // An empty filtered table still counts as success here. WriteTablesToSql then
                // skips the ledger write because of its Count > 0 check.
                success = true;
            }

            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " +
                                                      this.Converter.Database.tabImpersonalAccounts.Count.ToString() +
                                                      " Sachkonten eingelesen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Aus Datev konnten keine Sachkonten eingelesen werden.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Sachkonten für FiscalYearID " + fiscalYearID + " abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method SetTaxType.
        /// </summary>
        /// <param name="impersonalAccountsRow">impersonalAccountsRow.</param>
        /// <param name="impersonalAccount">impersonalAccount.</param>
        private void SetImpersonalAccountTaxType(tabImpersonalAccountsRow impersonalAccountsRow, GeneralLedgerAccount impersonalAccount)
        {
            // Stays "" unless a mapping below sets it.
            string automaticFunctionString = "";

            // DIFA compatibility selects a fixed short-code mapping; otherwise the raw number is
            // stored.
            if (this.Converter.Settings.SettingsRow.DIFACompatible)
            {
                // Maps 0 to "", 1 to "KU", 3 to "V" and 8 to "M". No other AdditionalFunction
                // value is accepted.
                switch (impersonalAccount.AdditionalFunction)
                {
                    case 0:
                        automaticFunctionString = "";
                        break;
                    case 1:
                        automaticFunctionString = "KU";
                        break;
                    case 3:
                        automaticFunctionString = "V";
                        break;
                    case 8:
                        automaticFunctionString = "M";
                        break;
                    default:
                        // Any other value throws an ApplicationException. Nothing in this class
                        // catches it outside the SQL write, so TransferDatevToELO ends with the
                        // exception instead of returning false.
                        throw new ApplicationException("Funktion DatevToELO.SetTaxType: Addtionalfunction " + impersonalAccount.AdditionalFunction + " konnte nicht in DIFA-Wert umgeschlüsselt werden.");
                }
            }
            else
            {
                // Without DIFA compatibility the number is stored as text; for example, 3 becomes
                // "3".
                automaticFunctionString = impersonalAccount.AdditionalFunction.ToString();
            }

            // The result goes into TaxType, even though the local variable name refers to the
            // automatic function.
            impersonalAccountsRow.TaxType = automaticFunctionString;
        }

        /// <summary>
        /// Method SetAutomaticType.
        /// </summary>
        /// <param name="impersonalAccountsRow">impersonalAccountsRow.</param>
        /// <param name="impersonalAccount">impersonalAccount.</param>
        private void SetImpersonalAccountAutomaticType(tabImpersonalAccountsRow impersonalAccountsRow, GeneralLedgerAccount impersonalAccount)
        {
            // Stays "" for main functions that carry no automatic flag.
            string automaticFunctionString = "";

            // Same switch between the DIFA mapping and the raw value as
            // SetImpersonalAccountTaxType, applied here to MainFunction.
            if (this.Converter.Settings.SettingsRow.DIFACompatible)
            {
                // Maps 1 to "AV" and 2 to "AM". The values 0, 3, 4, 6 and 7 leave "". Any other
                // value throws.
                switch (impersonalAccount.MainFunction)
                {
                    // These five values fall through to break and keep the empty default.
                    case 0:
                    case 3:
                    case 4:
                    case 6:
                    case 7:
                        //Kein automatisches Kennzeichen.
                        break;
                    case 1:
                        automaticFunctionString = "AV";
                        break;
                    case 2:
                        automaticFunctionString = "AM";
                        break;
                    default:
                        // The message includes the account number, so the failing ledger account
                        // can be found in the log.
                        throw new ApplicationException("Methode DatevToElo.SetAutomaticType :Unbekannte Hauptfunktion " +
                                                       impersonalAccount.MainFunction + " für Konto " +
                                                       impersonalAccount.AccountNumber);
                }
            }
            else
            {
                // Without DIFA compatibility the main function number is stored as text.
                automaticFunctionString = impersonalAccount.MainFunction.ToString();
            }

            impersonalAccountsRow.AutomaticFunction = automaticFunctionString;
        }
        /// <summary>
        /// Method FillBookingKeysTable.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="fiscalYearID">fiscalYearID.</param>
        /// <returns>A bool.</returns>
        private bool FillBookingKeysTable(string clientID, string fiscalYearID)
        {
            // True only when Datev returned at least one booking key. The caller then feeds this
            // result into the run's success flag.
            bool success = false;
            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Buchungsschlüssel (AccountingTransactionKeys) für FiscalYearID " + fiscalYearID);

            // Keys are fetched for the fiscal year ID string, not the FiscalYear object.
            List<AccountingTransactionKey> datevAccountingTransactionKeys =
                    this._accountingCommunicator.GetAccountingTransactionKeys(clientID, fiscalYearID);
            if (datevAccountingTransactionKeys != null && datevAccountingTransactionKeys.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevAccountingTransactionKeys.Count.ToString() +
                                                      " Buchungsschlüssel aus Datev eingelesen.");

                // Datev-AccountingTransactionKeys in tabBookingKeys konverieren.
                foreach (AccountingTransactionKey datevAccountingTransactionKey in datevAccountingTransactionKeys)
                {
                    // Each key gets one row, with no filtering or duplicate check.
                    tabBookingKeysRow newBookingKeyRow = this.Converter.Database.tabBookingKeys.NewtabBookingKeysRow();
                    // Number setzen.
                    newBookingKeyRow.TaxKeyNumber = datevAccountingTransactionKey.Number;
                    // Caption setzen.
                    newBookingKeyRow.Description = datevAccountingTransactionKey.Caption;
                    // Gültigkeitsdatum.
                    newBookingKeyRow.ValidityDate = 0;

                    // ValidityDate stays 0 unless DIFA compatibility is on. ValidFrom below is
                    // filled in both modes.
                    if(this.Converter.Settings.SettingsRow.DIFACompatible)
                    {
                        // Packs the start date into a YYYYMMDD integer; for example, day 5 of
                        // month 3 of year Y gives Y*10000 + 305.
                        newBookingKeyRow.ValidityDate = datevAccountingTransactionKey.DateFrom.Year * 10000 + datevAccountingTransactionKey.DateFrom.Month * 100 + datevAccountingTransactionKey.DateFrom.Day;
                    }

                    // The start date is also kept as a date value, independent of the DIFA
                    // setting.
                    newBookingKeyRow.ValidFrom = datevAccountingTransactionKey.DateFrom;
                    // Steuer-Typ ermitteln.
                    SetBookingKeyTaxType(newBookingKeyRow, datevAccountingTransactionKey);
                    // Steuerrate.
                    newBookingKeyRow.TaxRate = datevAccountingTransactionKey.TaxRate;
                    // Runs after the tax type and rate are set, so only columns still DBNull are
                    // replaced.
                    this.EliminateNullValues(newBookingKeyRow);
                    this.Converter.Database.tabBookingKeys.AddtabBookingKeysRow(newBookingKeyRow);
                    newBookingKeyRow.AcceptChanges();
                }

                success = true;
            }

            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " +
                                                      this.Converter.Database.tabBookingKeys.Count.ToString() +
                                                      " Buchungsschlüssel übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Aus Datev konnten keine Buchungsschlüssel abgerufen werden.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Buchungsschlüssel für FiscalYearID " + fiscalYearID + " abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method SetBookingKeyTaxType.
        /// </summary>
        /// <param name="bookingKeysRow">Zeile BookingKeys.</param>
        /// <param name="accountingTransactionKey">AccountingTransactionKey.</param>
        private void SetBookingKeyTaxType(tabBookingKeysRow bookingKeysRow, AccountingTransactionKey accountingTransactionKey)
        {
            // Stays "" for keys without a tax function.
            string bookingKeyTaxType = "";

            if (this.Converter.Settings.SettingsRow.DIFACompatible)
            {
                // Compared in lower case, so "VAT" and "vat" both map to "M". The non-DIFA branch
                // stores the text unchanged, case included.
                switch (accountingTransactionKey.AdditionalFunction.ToLower())
                {
                    // A key without a tax function keeps "".
                    case "not_specified":
                        // Steuerkennzeichen auf Default = "" setzen.
                        break;
                    // Input-tax keys map to "V".
                    case "input_tax":
                        bookingKeyTaxType = "V";
                        break;
                    // VAT keys map to "M".
                    case "vat":
                        bookingKeyTaxType = "M";
                        break;
                    // Any other text throws an ApplicationException, which ends the transfer the
                    // same way as the ledger-account mappings do.
                    default:
                        throw new ApplicationException("DatevToElo.SetBookingKeyTaxType: Unbekannter Buchungsschlüssel: " + accountingTransactionKey.AdditionalFunction);
                }
            }
            else
            {
                // Without DIFA compatibility the Datev text is copied as it is.
                bookingKeyTaxType = accountingTransactionKey.AdditionalFunction;
            }

            // Always assigns a value, so TaxType is never DBNull by the time EliminateNullValues
            // runs.
            bookingKeysRow.TaxType = bookingKeyTaxType;
        }

        /// <summary>
        /// Method FillPaymentConditionsTable.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="fiscalYearID">fiscalYearID.</param>
        /// <returns>A bool.</returns>
        private bool FillPaymentConditionsTable(string clientID, string fiscalYearID)
        {
            // True only when at least one term of payment was returned. The caller logs on failure
            // but does not stop the run.
            bool success = false;

            this.Converter.Protocol.AddExtendedLogEntry("Start Einlesen der Zahlungskonditionen der Datev-Fiscal-YearID " + fiscalYearID);

            // Terms of payment are fetched for the fiscal year ID.
            List<TermOfPayment> datevTermOfPayments =
                    this._accountingCommunicator.GetTermOfPayments(clientID, fiscalYearID);
            // A null result and an empty list are treated alike.
            if (datevTermOfPayments != null && datevTermOfPayments.Count > 0)
            {
                this.Converter.Protocol.AddExtendedLogEntry(datevTermOfPayments.Count.ToString() +
                                                      " Zahlungskonditionen aus Datev eingelesen.");
                // Datev-TermOfPayments in tabPaymentConditions übertragen.
                foreach (TermOfPayment datevTermOfPayment in datevTermOfPayments)
                {
                    // Number is Convert.ToInt32 of the term's Id. An Id that cannot be converted
                    // throws, so each returned Id must be numeric.
                    tabPaymentConditionsRow newPaymentConditionRow =
                            this.Converter.Database.tabPaymentConditions.NewtabPaymentConditionsRow();
                    // Beschreibung setzen.
                    newPaymentConditionRow.Description = datevTermOfPayment.Caption;
                    // Nummer setzen.
                    newPaymentConditionRow.Number = Convert.ToInt32(datevTermOfPayment.Id);
                    // Default "" für Null-Values setzen.
                    this.EliminateNullValues(newPaymentConditionRow);
                    // Added and then accepted, like every other filled row.
                    this.Converter.Database.tabPaymentConditions.AddtabPaymentConditionsRow(newPaymentConditionRow);
                    newPaymentConditionRow.AcceptChanges();
                }

                success = true;
            }

            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev wurden " +
                                                      this.Converter.Database.tabPaymentConditions.Count.ToString() +
                                                      " Zahlungskonditionen abgerufen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Aus Datev konnten keine Zahlungskonditionen abgerufen werden.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Einlesen der Zahlungskonditionen für FiscalYearID " + fiscalYearID + " abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method FillCostCentersTable.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="fiscalYearID">fiscalYearID.</param>
        /// <returns>A bool.</returns>
        private bool FillCostCentersTable(string clientID, string fiscalYearID)
        {
            // Only set true after every cost center has been copied.
            bool success = false;
            // Despite its name, this flag also turns false when the cost-center request returns
            // nothing, so it gates both the request and the copy loop.
            bool costSystemIDOk = true;
            // Stays null when the cost system could not be determined; the loop below runs only
            // when the flag confirms it was filled.
            List<CostCenter> datevCostCenters = null;

            this.Converter.Protocol.AddExtendedLogEntry("Start Einlesen der Kostenstellen der Datev-Fiscal-YearID " + fiscalYearID);

            // Bestimmung der Cost-SystemID.
            string costSystemID = this.GetCostSystemID(clientID, fiscalYearID);
            // Cost-SystemID ermittelt?
            if (costSystemID == "")
            {
                // GetCostSystemID has already logged the specific reason; this entry records that
                // the cost-center step cannot continue.
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Kostsystem-ID konnte nicht ermittelt werden!");
                costSystemIDOk = false;
            }
            else
            {
                // Get CostCenters.
                this.Converter.Protocol.AddExtendedLogEntry("Ermittelte Kostsystem-ID: " + costSystemID);
            }

            // Keine Validierungsfehler festgestellt? -> Weiter mit Methodenaufruf.
            if (costSystemIDOk)
            {
                this.Converter.Protocol.AddExtendedLogEntry("Abrufen der Kostenstellen für Kostsystem-ID: " + costSystemID);
                // Cost centers are requested for the single cost system determined above.
                datevCostCenters =
                        this._accountingCommunicator.GetCostCenters(clientID, fiscalYearID, costSystemID);
                // A null result and an empty list both count as failure and skip the copy loop.
                if (datevCostCenters == null || datevCostCenters.Count == 0)
                {
                    this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                                  "Aus Datev konnten keine Kostenstellen abgerufen werden.");
                    costSystemIDOk = false;
                }
            }

            if (costSystemIDOk)
            {
                // Safe to iterate: this branch is reached only when the request above returned a
                // non-empty list.
                foreach (CostCenter datevCostCenter in datevCostCenters)
                {
                    // The fields are copied one to one from the Datev cost center.
                    tabCostCentersRow newCostCenterRow = this.Converter.Database.tabCostCenters.NewtabCostCentersRow();
                    // Nummer setzen.
                    newCostCenterRow.Number = datevCostCenter.Id;
                    // Langbeschreibund setzen.      
                    newCostCenterRow.Description = datevCostCenter.LongName;
                    // Kurzbeschreibung setzen.
                    newCostCenterRow.ShortDescription = datevCostCenter.ShortName;
                    // Verantwortlicher.
                    newCostCenterRow.Liable = datevCostCenter.Responsible;
                    // Unlike the other fill methods, the row is added before EliminateNullValues
                    // runs. It is still accepted only after the nulls are replaced.
                    this.Converter.Database.tabCostCenters.AddtabCostCentersRow(newCostCenterRow);
                    this.EliminateNullValues(newCostCenterRow);
                    newCostCenterRow.AcceptChanges();
                }

                // The count covers the whole tabCostCenters table.
                this.Converter.Protocol.AddExtendedLogEntry("Aus Datev konnten " +
                                                      this.Converter.Database.tabCostCenters.Count.ToString() +
                                                      " Kostenstellen abgerufen werden.");
                success = true;
            }

            // Logged on both success and failure.
            this.Converter.Protocol.AddExtendedLogEntry("Ende Abruf der Kostenstellen aus Datev-Rewe.");

            return success;
        }

        /// <summary>
        /// Method GetCostSystemID.
        /// </summary>
        /// <param name="clientID">clientID.</param>
        /// <param name="fiscalYearID">fiscalYearID.</param>
        /// <returns> Kostsystem-ID.</returns>
        private string GetCostSystemID(string clientID, string fiscalYearID)
        {
            // The result stays "" on every failure path; the caller treats "" as an undetermined
            // cost system.
            string costSystemID = "";
            // The configured ID is trimmed, so a setting of only spaces counts as "not
            // configured".
            string requiredCostSystemID = this.Converter.Settings.SettingsRow.CostSystemID.Trim();
            bool isProcessing = true;
            // All cost systems of the fiscal year are requested once and evaluated in memory by
            // the cases below.
            List<CostSystem> datevCostSystems = this._accountingCommunicator.GetCostSystems(clientID, fiscalYearID);

            // Prüfung ob Kostsytem- IDs zur Verfügung stehen.
            if (datevCostSystems != null && datevCostSystems.Count == 0)
            {
                // An empty list stops the search at once, with no candidates to list.
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "In Datev-Rewe sind keine Kostenstellensysteme vorhanden.");
                isProcessing = false;
            }

            // Cost-System- anhand konkreter Angabe einer Cost-SystemID prüfen.
            if (isProcessing && datevCostSystems != null && datevCostSystems.Count > 0 && requiredCostSystemID != "")
            {
                // With an ID configured, it must match exactly one cost system; zero matches log
                // an error and return "". Either way no further case is tried.
                if (datevCostSystems.Where(c => c.Id == requiredCostSystemID).Count() == 1)
                {
                    costSystemID = requiredCostSystemID;
                }
                else
                {
                    this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Die in den Einstellungen hinterlegte Cost-SystemID "
                                                        + requiredCostSystemID + " in Datev-Rewe nicht vorhanden.");
                }

                // Ends processing here, so a configured but unknown ID never falls back to the
                // single-system case.
                isProcessing = false;
            }

            // Falls keine CostSystemID angegeben ist aber nur eine von Datev bereitgestellt wird, nutze diese.
            if (isProcessing && datevCostSystems != null && datevCostSystems.Count == 1 && requiredCostSystemID == "")
            {
                // With no ID configured and exactly one cost system available, that system is used
                // automatically.
                costSystemID = datevCostSystems[0].Id;
                isProcessing = false;
            }

            // Kann CostSystemID nicht bestimmt werden, liefere alle bereitgestellten Costsystem-IDs.
            if (isProcessing)
            {
                // Reached when several cost systems exist and none is configured. The log entry
                // lists the name, number and ID of each one so the correct ID can be entered in
                // the settings.
                string message = "Die KostsystemID konnte nicht ermittelt werden." + Environment.NewLine +
                                 "Bitte hinterlegen Sie in den Einstellungen eine gültige Kostenstellensystem-ID." +
                                 Environment.NewLine + "In Datev vorhandene Kostsysteme:" + Environment.NewLine;
                foreach (CostSystem datevCostSystem in datevCostSystems)
                {
                    message = message + "Kostsystem-Name: " + datevCostSystem.ShortName + Environment.NewLine +
                              "Kostsystem-Nummer: " + datevCostSystem.Number + Environment.NewLine + "Kostsystem-ID " + datevCostSystem.Id + Environment.NewLine;
                }

                // The whole list goes into one error entry, and "" is returned.
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, message);
            }

            return costSystemID;
        }

        /// <summary>
        /// Method WriteTablesToSql.
        /// </summary>
        /// <returns>A bool.</returns>
        private bool WriteTablesToSql()
        {
            // Starts true so that a run with no tables to write still reports success.
            bool success = true;
            this.Converter.Protocol.AddExtendedLogEntry("Start Datenübertragung Datev -> ELO.");

            // The using block disposes the connection after the finally block has closed it.
            using (var sqlConnection = this.Converter.SQLCommunicator.GetConnection())
            {
                // A null connection is logged as a failure and no write is attempted.
                if (sqlConnection == null)
                {
                    this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                                        "Es konnte keine Verbindung zum SQL-Server aufgebaut werden.");
                    success = false;
                }
                else
                {
                    try
                    {
                        // One connection is opened and shared by all write methods below; none of
                        // them opens its own.
                        sqlConnection.Open();
                        // Accepts any pending changes across the whole dataset, so every table is
                        // in Unchanged state before it is handed to the writer.
                        this.Converter.Database.AcceptChanges();

                        // Only non-empty tables are written. An empty ledger table leaves success
                        // true and the next writes still run.
                        if (this.Converter.Database.tabImpersonalAccounts.Count > 0)
                        {
                            success = WriteImpersonalAccountsToSQL(sqlConnection);

                        }

                        // Creditors and their due dates are written together. Due dates follow
                        // only after the creditor write succeeded, and neither is written when
                        // CreditorsRanges is "0" or tabCreditors is empty, even if due-date rows
                        // exist.
                        if (success && this.Converter.Settings.SettingsRow.CreditorsRanges !="0" && this.Converter.Database.tabCreditors.Count > 0)
                        {

                            success = WriteCreditorsToSql(sqlConnection);

                            if (success == true)
                            {
                                success = WriteAccountsPayablesDueDatesToSql(sqlConnection);
                            }
                        }

                        // The debtor write is skipped for a "0" range setting or an empty table,
                        // just as in the fill stage.
                        if (success && this.Converter.Settings.SettingsRow.DebtorsRanges != "0" && this.Converter.Database.tabDebitors.Count > 0)
                        {
                            success = WriteDebitorsToSql(sqlConnection);
                        }

                        // Booking keys are written only when present.
                        if (success && this.Converter.Database.tabBookingKeys.Count > 0)
                        {
                            success = WriteBookingKeysToSql(sqlConnection);
                        }

                        // Cost centers need both the setting and rows, mirroring the condition in
                        // TransferDatevToELO.
                        if (success      &&
                            this.Converter.Settings.SettingsRow.ProvideCostCenters &&
                            this.Converter.Database.tabCostCenters.Count > 0)
                        {
                            success = WriteCostCentersToSql(sqlConnection);
                        }

                        // Payment conditions are written only when rows exist.
                        if (success && this.Converter.Database.tabPaymentConditions.Count > 0)
                        {
                            success = WritePaymentConditionsToSql(sqlConnection);
                        }

                        // The L_L codes table is written whenever all earlier writes succeeded.
                        // There is no row-count check here, unlike the other tables.
                        if (success)
                        {
                            // Unlike every other table, this write passes false as the last
                            // argument to WriteTableToSqlServer.
                            success = WriteDatev_L_L_CodesToSQL(sqlConnection);
                        }
                    }
                    catch (Exception)
                    {
                        // Exceptions from any write are rethrown as they are. The finally block
                        // closes the connection before the exception leaves the method.
                        throw;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }
            }

            // Logged after the connection is closed, whatever the result.
            this.Converter.Protocol.AddExtendedLogEntry("Ende Datenübertragung Datev -> ELO.");

            return success;
        }

        /// <summary>
        /// Method WriteImpersonalAccountsToSQL.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteImpersonalAccountsToSQL(SqlConnection sqlConnection)
        {
            // Sends the whole tabImpersonalAccounts table to dbo.tabImpersonalAccounts over the
            // open connection passed in. The bool from WriteTableToSqlServer is returned and gates
            // the remaining writes in WriteTablesToSql.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Sachkonten an den ELO-SQL-Server.");
            // Übertrag der Sachkonten an SQL-ELO.
            bool success = this.Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabImpersonalAccounts,
                                                                          "dbo.tabImpersonalAccounts", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabImpersonalAccounts.Count.ToString() +
                                                      " Sachkonten übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung der Sachhkonten an ELO fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der Sachkonten an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WriteCreditorsToSql.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteCreditorsToSql(SqlConnection sqlConnection)
        {
            // Same pattern for tabCreditors to dbo.tabCreditors. A false result also stops the
            // due-date write that depends on it.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Kreditoren an den ELO-SQL-Server.");
            // Übertrag der Kreditoren an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabCreditors, "dbo.tabCreditors", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabCreditors.Count.ToString() + " Kreditoren übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung der Kreditoren an ELO fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der Kreditoren an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Methode WriteAccountsPayablesDueDatesToSql
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteAccountsPayablesDueDatesToSql(SqlConnection sqlConnection)
        {
            // Writes the reduced due-date list, one row per creditor and document, to
            // dbo.tabAccountsPayableDueDates. It runs only after the creditor write succeeded.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Fälligkeitsliste offene Eingangsrechnungen an den ELO-SQL-Server.");
            // Übertrag der Fälligkeitsliste an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabAccountsPayableDueDates, "dbo.tabAccountsPayableDueDates", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabAccountsPayableDueDates.Count.ToString() + " offene Eingangsrechnungen übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung der offenen Eingangsrechnungen an ELO fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der offenen Eingangsrechnungen an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WriteDebitorsToSql.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteDebitorsToSql(SqlConnection sqlConnection)
        {
            // Writes tabDebitors over the shared connection. The target name is passed without a
            // schema prefix, exactly as written here.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Debitoren an den ELO-SQL-Server.");

            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabDebitors, "tabDebitors", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabDebitors.Count.ToString() + " Debitoren übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung der Debitoren an ELO fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der Debitoren an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WriteBookingKeysToSql.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteBookingKeysToSql(SqlConnection sqlConnection)
        {
            // Writes tabBookingKeys over the shared connection. A failure stops the cost-center,
            // payment-condition and L_L code writes.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Buchungsschlüssel an den ELO-SQL-Server.");

            // Übertrag der Buchungsschlüssel an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabBookingKeys, "tabBookingKeys", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabBookingKeys.Count.ToString() +
                                                      " Buchungsschlüssel übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der Buchungsschlüssel an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WriteCostCentersToSql.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteCostCentersToSql(SqlConnection sqlConnection)
        {
            // Writes tabCostCenters. It is reached only when ProvideCostCenters is set and rows
            // exist.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Kostenstellen an den ELO-SQL-Server.");

            // Übertrag der Kostenstellen an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabCostCenters, "tabCostCenters", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabCostCenters.Count.ToString() +
                                                      " Kostenstellen übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry(
                "Übertragung der Kostenstellen an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WritePaymentConditionsToSql.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WritePaymentConditionsToSql(SqlConnection sqlConnection)
        {
            // Writes tabPaymentConditions. Its result decides whether the final L_L code write
            // runs.
            this.Converter.Protocol.AddExtendedLogEntry("Start übertragen der Zahlungskonditionen an den ELO-SQL-Server.");

            // Übertrag der Zahlungskonditionen an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabPaymentConditions,
                                                                     "tabPaymentConditions", sqlConnection, true);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabPaymentConditions.Count.ToString() +
                                                      " Zahlungskonditionen übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry(
                "Übertragung der Zahlungskonditionen an ELO abgeschlossen.");

            return success;
        }

        /// <summary>
        /// Method WriteDatev_L_L_CodesToSQL.
        /// </summary>
        /// <param name="sqlConnection">sqlConnection.</param>
        /// <returns>A bool.</returns>
        private bool WriteDatev_L_L_CodesToSQL(SqlConnection sqlConnection)
        {
            // The start of this step is logged through AddLogEntry with StatusOk, where the other
            // write steps use AddExtendedLogEntry.
            this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusOk, "Start übertragen der 13b-Code (L+L) an den ELO-SQL-Server.");

            // Übertrag der 13b-Codes an den SQL-ELO-Server.
            bool success = Converter.SQLCommunicator.WriteTableToSqlServer(this.Converter.Database.tabDatev_L_L_Codes,
                                                                     "tabDatev_L_L_Codes", sqlConnection, false);
            if (success)
            {
                this.Converter.Protocol.AddExtendedLogEntry(this.Converter.Database.tabDatev_L_L_Codes.Count.ToString() +
                                                      " 13b-Codes übertragen.");
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError,
                                              "Übertragung der 13b-Codes fehlgeschlagen.");
            }

            this.Converter.Protocol.AddExtendedLogEntry("Übertragung der 13b - Codes an ELO abgeschlossen.");

            return success;
        }
    }
}
